/*
 * Hosts a view model built from the constructor's parameter as its DataContext, and forwards the
 * select-all and deselect-all routed events to that view model, which keeps the selection state.
 */
using System.Windows;
using System.Windows.Controls;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.MergedPrinting.Services;

namespace VALDEZO.MergedPrinting
{
    /// <summary>
    /// Interaction logic for PositionTreeViewControl.xaml
    /// </summary>
    public partial class PositionTreeViewControl : UserControl
    {
        private PositionTreeViewControlViewModel viewModel;
        public PositionTreeViewControl(object parameter)
        {
            this.InitializeComponent();
            viewModel = new PositionTreeViewControlViewModel(parameter);
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Static property-change callback: it forwards the change only when the sender is a
        /// PositionTreeViewControl and ignores any other object.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is PositionTreeViewControl)
            {
                ((PositionTreeViewControl)obj).OnPropertyChanged(args);
            }
        }

        /// <summary>
        /// Both handlers only delegate, so the selection logic stays in the view model.
        /// </summary>
        void selectAll(object sender, RoutedEventArgs e)
        {
            viewModel.selectAll();
        }
        void deselectAll(object sender, RoutedEventArgs e)
        {
            viewModel.deselektAll();
        }
    }
}
