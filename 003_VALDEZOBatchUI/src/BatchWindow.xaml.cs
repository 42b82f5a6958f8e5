/*
 * Hosts the batch window. When it is built with an IBatchCore, it binds a BatchWindowViewModel
 * that wraps that core. The close button cancels any batch still running before the window closes.
 */
using System.Windows;
using System.Windows.Controls;
using VALDEZO.Batch.UI.ViewModels;
using VALDEZO.Contracts;

namespace VALDEZO.Batch.UI
{
    /// <summary>
    /// Interaction logic for BatchWindow.xaml
    /// </summary>
    public partial class BatchWindow : Window
    {
        public BatchWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The core reaches the close handler only through this view model, by way of its BatchCore
        /// property.
        /// </summary>
        public BatchWindow(IBatchCore batchCore)
            : this()
        {
            this.DataContext =new BatchWindowViewModel(batchCore);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // If DataContext is not a BatchWindowViewModel, the as-cast gives null and the window
            // closes without cancelling anything.
            var dataContext = this.DataContext as BatchWindowViewModel;
            var batchCore = dataContext != null ? dataContext.BatchCore : null;

            // Cancel is called only while the core reports IsBusy, so closing after the batch has
            // finished just closes the window.
            if(batchCore != null && batchCore.IsBusy)
            {
                batchCore.Cancel();
            }

            this.Close();
        }

    }
}
