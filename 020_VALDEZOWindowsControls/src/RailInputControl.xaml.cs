/*
 * Connects this control's focus events to the view model's focus commands, so the view model
 * learns which bound property the user entered or left. The rail handlers accept any
 * FrameworkElement whose DataContext implements IFocusableCommandProvider and find the bound
 * property through GetContentBindingProperty. The geometry handlers accept only the SellaVia
 * TextBox whose DataContext is a GeometryInputControlViewModel and always read the Text binding.
 * Each handler passes the binding's path string as the command parameter, and the command does the
 * work.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using FentaVan.Bindings;
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.ViewModel;
using VALDEZO.Windows.Commands;
using SellaVia.WPF.Controlls;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// RailInputControl.xaml에 대한 상호 작용 논리
    /// </summary>
	public partial class RailInputControl : InputControlBase<RailInputControlViewModel>
	{
		/// <summary>
		/// Passes false to the InputControlBase constructor and then loads the XAML, which attaches
		/// the focus handlers below.
		/// </summary>
		public RailInputControl() :
			base(false)
		{
			InitializeComponent();
		}

        private void OnRailGotFocus(object sender, RoutedEventArgs e)
        {
            // Senders that are not FrameworkElements are ignored, so no command runs for them.
            FrameworkElement content = sender as FrameworkElement;
            if (content != null)
            {
                IFocusableCommandProvider provider = content.DataContext as IFocusableCommandProvider;
                // The path is the property name in the element's binding. For example, a TextBox
                // whose Text is bound to "Span" yields "Span", because GetContentBindingProperty
                // picks TextProperty for it. The path is read before the provider check, so it is
                // looked up even when no provider is present.
                var path = content.GetBindingExpression(GetContentBindingProperty(content)).ParentBinding.Path.Path;
                if (provider != null)
                {
                    provider.GotFocusCommand.Execute(path);
                }
                
                // Selecting all text after the command has run lets a typed value replace the old
                // one at once. Other element types keep their state.
                if(content is System.Windows.Controls.TextBox)
                {
                    (content as System.Windows.Controls.TextBox).SelectAll();
                }
            }
        }
        private void OnRailLostFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement content = sender as FrameworkElement;
            if (content != null)
            {
                IFocusableCommandProvider provider = content.DataContext as IFocusableCommandProvider;
                // This finds the path in the same way as the got-focus handler, so each got-focus
                // path can be matched with the lost-focus path for the same element.
                var path = content.GetBindingExpression(GetContentBindingProperty(content)).ParentBinding.Path.Path;
                if (provider != null)
                {
                    provider.LostFocusCommand.Execute(path);
                }
            }
        }

        private void OnGeometryGotFocus(object sender, RoutedEventArgs e)
        {
            SellaVia.WPF.Controlls.TextBox content = sender as SellaVia.WPF.Controlls.TextBox;
            if (content != null)
            {
                GeometryInputControlViewModel provider = content.DataContext as GeometryInputControlViewModel;
                // The WPF TextBox.TextProperty is used to find the binding on the SellaVia
                // TextBox. If Text has no binding, the expression is null and no command runs.
                var expression = BindingOperations.GetBindingExpression(content, System.Windows.Controls.TextBox.TextProperty);
                if (expression != null)
                {
                    var path = expression.ParentBinding.Path.Path;
                    if (provider != null)
                    {
                        provider.GotFocusCommand.Execute(path);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors OnGeometryGotFocus but runs LostFocusCommand. Unlike the rail handler, it does
        /// not select the text on focus.
        /// </summary>
        private void OnGeometryLostFocus(object sender, RoutedEventArgs e)
        {
            SellaVia.WPF.Controlls.TextBox content = sender as SellaVia.WPF.Controlls.TextBox;
            if (content != null)
            {
                GeometryInputControlViewModel provider = content.DataContext as GeometryInputControlViewModel;
                var expression = BindingOperations.GetBindingExpression(content, System.Windows.Controls.TextBox.TextProperty);
                if (expression != null)
                {
                    var path = expression.ParentBinding.Path.Path;
                    if (provider != null)
                    {
                        provider.LostFocusCommand.Execute(path);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the property whose binding names the element's value: Text for TextBoxes,
        /// SelectedItem for either ComboBox type, and Content for presenters and content controls.
        /// Checks go from the most specific to the general, and the first type match wins. A null
        /// control or any other element type falls back to DataContextProperty.
        /// </summary>
        DependencyProperty GetContentBindingProperty(FrameworkElement control)
        {
            var type = control == null ? typeof(FrameworkElement) : control.GetType();

            if (typeof(System.Windows.Controls.TextBox).IsAssignableFrom(type))
            {
                return System.Windows.Controls.TextBox.TextProperty;
            }

            if (typeof(System.Windows.Controls.ComboBox).IsAssignableFrom(type))
            {
                return System.Windows.Controls.ComboBox.SelectedItemProperty;
            }

            if (typeof(SellaVia.WPF.Controlls.ComboBox).IsAssignableFrom(type))
            {
                return SellaVia.WPF.Controlls.ComboBox.SelectedItemProperty;
            }

            if (typeof(System.Windows.Controls.ContentPresenter).IsAssignableFrom(type))
            {
                return System.Windows.Controls.ContentPresenter.ContentProperty;
            }

            if (typeof(System.Windows.Controls.ContentControl).IsAssignableFrom(type))
            {
                return System.Windows.Controls.ContentControl.ContentProperty;
            }

            return FrameworkElement.DataContextProperty;
        }
     }
}
