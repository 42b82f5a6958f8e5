/*
 * Creates WPF controls in code. Each control is bound by a property path to whatever DataContext
 * it inherits, so the windows compose them with Stack, Row and Buttons without XAML. A mistyped
 * path does not throw: WPF only reports the failed binding and leaves the control empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SellaVia.SoftReg.Auto.Windows
{
    /// <summary>
    /// Builds the plain controls of the registration windows, bound to their view models by path.
    /// </summary>
    internal static class Layout
    {
        public static TextBlock Text(string path)
        {
            var text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4) };
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            return text;
        }

        /// <summary>
        /// Read-only boxes bind OneWay, so the source property may be getter-only. Editable boxes
        /// bind TwoWay with PropertyChanged, so every keystroke is written to the source at once
        /// and not on losing focus. UserDataWindow relies on this when it tests the e-mail in its
        /// Click handler.
        /// </summary>
        public static TextBox Input(string path, bool readOnly = false)
        {
            var box = new TextBox { Margin = new Thickness(4), IsReadOnly = readOnly, MinWidth = 200 };
            box.SetBinding(TextBox.TextProperty, new Binding(path) { Mode = readOnly ? BindingMode.OneWay : BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return box;
        }

        public static CheckBox Check(string textPath, string checkedPath)
        {
            var box = new CheckBox { Margin = new Thickness(4) };
            box.SetBinding(ContentControl.ContentProperty, new Binding(textPath));
            box.SetBinding(ToggleButton_IsChecked, new Binding(checkedPath) { Mode = BindingMode.TwoWay });
            return box;
        }

        /// <summary>
        /// A null commandPath binds no command, and the caller acts through Click alone, as
        /// UserDataWindow does.
        /// </summary>
        public static Button Button(string textPath, string commandPath)
        {
            var button = new Button { Margin = new Thickness(4), Padding = new Thickness(12, 2, 12, 2), MinWidth = 80 };
            button.SetBinding(ContentControl.ContentProperty, new Binding(textPath));
            if (commandPath != null)
                button.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, new Binding(commandPath));
            return button;
        }

        /// <summary>A label and its input side by side.</summary>
        public static Grid Row(string labelPath, UIElement input)
        {
            // The label column is fixed at 160 and the input takes the rest. The label stays in
            // column 0 by default, and only the input needs Grid.SetColumn.
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(160) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            var label = Text(labelPath);
            grid.Children.Add(label);
            Grid.SetColumn(input, 1);
            grid.Children.Add(input);
            return grid;
        }

        public static StackPanel Buttons(params UIElement[] buttons)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            foreach (var button in buttons)
                panel.Children.Add(button);
            return panel;
        }

        public static StackPanel Stack(params UIElement[] children)
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            foreach (var child in children)
                panel.Children.Add(child);
            return panel;
        }

        /// <summary>
        /// Read by Check; as a static readonly field it is set before any static method of this
        /// class runs.
        /// </summary>
        private static readonly DependencyProperty ToggleButton_IsChecked = System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty;
    }
}
