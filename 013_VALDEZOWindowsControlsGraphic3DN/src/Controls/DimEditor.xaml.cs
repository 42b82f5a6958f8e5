/*
 * A small dialog that opens at a caller-supplied screen point and starts with all of its
 * DimensionLineText content selected. Escape and Cancel close it, and Return triggers the OK
 * button's click handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VALDEZO.Windows.Controls.Graphic3D.New.Controls
{
    /// <summary>
    /// Interaction logic for DimEditor.xaml
    /// </summary>
    public partial class DimEditor : Window
    {
        Point locationPt;

        public DimEditor()
        {
            InitializeComponent();
            // Focus and selection wait for the first render, so typing at once replaces the whole
            // existing text.
            ContentRendered += (s, e) =>
                {
                    DimensionLineText.Focus();
                    DimensionLineText.SelectAll();
                };
        }

        public Point Location
        {
            get { return locationPt; }
            set { locationPt = value; }
        }

        /// <summary>
        /// Location is read only here, once, so it must be set before the window is shown.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Top = locationPt.Y;
            this.Left = locationPt.X;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
                this.Close();

            // Raising ClickEvent on OkButton runs the same handler as a mouse click.
            if (e.Key == System.Windows.Input.Key.Return)
                OkButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }
    }
}
