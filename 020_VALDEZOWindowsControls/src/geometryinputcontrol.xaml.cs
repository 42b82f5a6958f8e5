/*
 * Geometry input view that tells its view model which bound field gains or loses focus. Both
 * handlers read the binding on the text box's Text property and pass the binding path, e.g.
 * "Width", to the view model's GotFocusCommand or LostFocusCommand. Nothing happens unless the
 * sender is a SellaVia TextBox, its Text is bound, and its DataContext is a
 * GeometryInputControlViewModel.
 */
using System.Windows.Controls;
using System.Windows;
using SellaVia.WPF.Controlls;
using VALDEZO.ViewModel;
using System.Windows.Data;


namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Interaction logic for GeometryInputControl.xaml
    /// </summary>
    public partial class GeometryInputControl : InputControlBase<VALDEZO.ViewModel.GeometryInputControlViewModel>
    {
        public GeometryInputControl()
        {
            InitializeComponent();
        }

        private void OnGeometryGotFocus(object sender, RoutedEventArgs e)
        {
            SellaVia.WPF.Controlls.TextBox txBox = sender as SellaVia.WPF.Controlls.TextBox;
            if (txBox != null)
            {
                GeometryInputControlViewModel vm = txBox.DataContext as GeometryInputControlViewModel;
                // The binding is looked up on the standard TextBox.Text property;
                // ParentBinding.Path.Path is the path as written, so a nested binding gives e.g.
                // "Anchor.Depth".
                BindingExpression exp = BindingOperations.GetBindingExpression(txBox, System.Windows.Controls.TextBox.TextProperty);
                if (exp != null)
                {
                    string bindingPath = exp.ParentBinding.Path.Path;
                    if (vm != null)
                    {
                        vm.GotFocusCommand.Execute(bindingPath);
                    }
                }
            }
        }

        private void OnGeometryLostFocus(object sender, RoutedEventArgs e)
        {
            SellaVia.WPF.Controlls.TextBox txBox = sender as SellaVia.WPF.Controlls.TextBox;
            if (txBox != null)
            {
                GeometryInputControlViewModel vm = txBox.DataContext as GeometryInputControlViewModel;

                // The lookup matches OnGeometryGotFocus, so the same path string reaches the view
                // model on focus loss as on focus gain.
                BindingExpression exp = BindingOperations.GetBindingExpression(txBox, System.Windows.Controls.TextBox.TextProperty);
                if (exp != null)
                {
                    string bindingPath = exp.ParentBinding.Path.Path;
                    if (vm != null)
                    {
                        vm.LostFocusCommand.Execute(bindingPath);
                    }
                }
            }
        }
    }
}
