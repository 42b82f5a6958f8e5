// Stand-in for Telerik UI for WPF (commercial, not served): the RibbonView elements of 001's
// MenuPage.xaml (view, backstage, tabs, groups and buttons). The ribbon is a tab control with one
// tab page per RadRibbonTab; groups lay their buttons out in a row; drop-down buttons show their
// DropDownContent in a popup under the button.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;

    /// <summary>
    /// The ribbon: a row of tabs, each holding groups of buttons.
    /// </summary>
    public class RadRibbonView : TabControl
    {
        /// <summary>Identifies the <see cref="Backstage"/> property.</summary>
        public static readonly DependencyProperty BackstageProperty = DependencyProperty.Register(
            "Backstage", typeof(RadRibbonBackstage), typeof(RadRibbonView), new PropertyMetadata(null));

        /// <summary>Gets or sets the backstage (the application menu page).</summary>
        public RadRibbonBackstage Backstage
        {
            get { return (RadRibbonBackstage)this.GetValue(BackstageProperty); }
            set { this.SetValue(BackstageProperty, value); }
        }
    }

    /// <summary>
    /// The backstage of a ribbon.
    /// </summary>
    public class RadRibbonBackstage : ContentControl
    {
    }

    /// <summary>
    /// A tab of the ribbon.
    /// </summary>
    [ContentProperty("Items")]
    public class RadRibbonTab : TabItem
    {
        /// <summary>Initializes a tab whose groups are laid out in a row.</summary>
        public RadRibbonTab()
        {
            this.Content = new StackPanel { Orientation = Orientation.Horizontal };
        }

        /// <summary>Gets the groups of the tab.</summary>
        public UIElementCollection Items
        {
            get { return ((StackPanel)this.Content).Children; }
        }
    }

    /// <summary>
    /// A group of buttons in a ribbon tab.
    /// </summary>
    public class RadRibbonGroup : HeaderedItemsControl
    {
        /// <summary>Initializes a group that lays its buttons out in a row.</summary>
        public RadRibbonGroup()
        {
            this.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(StackPanel)) { });
            this.ItemsPanel.VisualTree.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        }
    }

    /// <summary>
    /// A ribbon button.
    /// </summary>
    public class RadRibbonButton : Button
    {
    }

    /// <summary>
    /// A ribbon button that stays pressed.
    /// </summary>
    public class RadRibbonToggleButton : ToggleButton
    {
    }

    /// <summary>
    /// A ribbon button that stays pressed until another one is chosen (the caller sets IsChecked).
    /// </summary>
    public class RadRibbonRadioButton : RadRibbonToggleButton
    {
    }

    /// <summary>
    /// A ribbon button that opens <see cref="DropDownContent"/> under itself.
    /// </summary>
    public class RadRibbonDropDownButton : RadRibbonButton
    {
        /// <summary>Identifies the <see cref="DropDownContent"/> property.</summary>
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            "DropDownContent", typeof(object), typeof(RadRibbonDropDownButton), new PropertyMetadata(null, OnDropDownContentChanged));

        private readonly Popup m_popup;

        /// <summary>Whether a click anywhere on the button opens the drop-down.</summary>
        private readonly bool m_opensOnClick;

        /// <summary>Initializes a button with an empty drop-down.</summary>
        public RadRibbonDropDownButton()
            : this(true)
        {
        }

        /// <summary>Initializes a button with an empty drop-down that a click opens or not.</summary>
        protected RadRibbonDropDownButton(bool opensOnClick)
        {
            this.m_opensOnClick = opensOnClick;
            this.m_popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false, Child = new ContentControl() };
        }

        /// <summary>Gets or sets what the drop-down shows.</summary>
        public object DropDownContent
        {
            get { return this.GetValue(DropDownContentProperty); }
            set { this.SetValue(DropDownContentProperty, value); }
        }

        /// <summary>Opens the drop-down.</summary>
        protected void OpenDropDown()
        {
            if (this.DropDownContent != null)
            {
                this.m_popup.IsOpen = true;
            }
        }

        /// <inheritdoc />
        protected override void OnClick()
        {
            base.OnClick();
            if (this.m_opensOnClick)
            {
                this.OpenDropDown();
            }
        }

        private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContentControl)((RadRibbonDropDownButton)d).m_popup.Child).Content = e.NewValue;
        }
    }

    /// <summary>
    /// A ribbon button with a drop-down part: a click on its right edge opens
    /// <see cref="RadRibbonDropDownButton.DropDownContent"/>, any other click raises Click.
    /// </summary>
    public class RadRibbonSplitButton : RadRibbonDropDownButton
    {
        /// <summary>Width of the drop-down part at the right edge.</summary>
        private const double DropDownPartWidth = 14;

        /// <summary>Initializes a split button with an empty drop-down.</summary>
        public RadRibbonSplitButton()
            : base(false)
        {
        }

        /// <inheritdoc />
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.GetPosition(this).X >= this.ActualWidth - DropDownPartWidth)
            {
                this.OpenDropDown();
                e.Handled = true;
                return;
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
