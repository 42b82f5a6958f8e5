using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SellaVia.WPF.Controlls
{
    /// <summary>
    /// Text box of the input pages.
    /// </summary>
    public class TextBox : System.Windows.Controls.TextBox
    {
    }

    /// <summary>
    /// Combo box of the input pages.
    /// </summary>
    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }

    /// <summary>
    /// Text block that shows Text followed by Index as a subscript (e.g. d with index s).
    /// </summary>
    public class IndexTextBlock : TextBlock
    {
        public static readonly DependencyProperty BaseTextProperty =
            DependencyProperty.Register("BaseText", typeof(string), typeof(IndexTextBlock), new PropertyMetadata(string.Empty, OnPartChanged));

        public static readonly DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(string), typeof(IndexTextBlock), new PropertyMetadata(string.Empty, OnPartChanged));

        public string BaseText
        {
            get { return (string)GetValue(BaseTextProperty); }
            set { SetValue(BaseTextProperty, value); }
        }

        public string Index
        {
            get { return (string)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        private static void OnPartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IndexTextBlock block = (IndexTextBlock)d;
            block.Inlines.Clear();
            block.Inlines.Add(new Run(block.BaseText));
            block.Inlines.Add(new Run(block.Index) { BaselineAlignment = BaselineAlignment.Subscript, FontSize = block.FontSize * 0.75 });
        }
    }

    /// <summary>
    /// Button with a drop-down menu: a click runs the button's command, DropDown opens below it
    /// on the context-menu gesture.
    /// </summary>
    public class SplitButton : Button
    {
        public static readonly DependencyProperty DropDownProperty =
            DependencyProperty.Register("DropDown", typeof(ContextMenu), typeof(SplitButton), new PropertyMetadata(null, OnDropDownChanged));

        public ContextMenu DropDown
        {
            get { return (ContextMenu)GetValue(DropDownProperty); }
            set { SetValue(DropDownProperty, value); }
        }

        private static void OnDropDownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SplitButton button = (SplitButton)d;
            ContextMenu menu = (ContextMenu)e.NewValue;
            if (menu != null)
            {
                menu.PlacementTarget = button;
                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            }
            button.ContextMenu = menu;
        }
    }
}
