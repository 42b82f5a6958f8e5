/*
 * Shows the merged-printing wizard as a window bound to a view model built from the caller's
 * parameter. Next and Back hand navigation to that view model, and OK closes with a true result,
 * which MergedPrintingService.Show requires before it starts printing.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia;
using SellaVia.Log;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace VALDEZO.MergedPrinting
{
    /// <summary>
    /// Interaktionslogik für MergedPrintingWizard.xaml
    /// </summary>
    public partial class MergedPrintingWizard : Window
    {
        private MergedPrintingWizardViewModel viewModel;

        public MergedPrintingWizard(object parameter)
        {
            InitializeComponent();
            // The view model is created after InitializeComponent and then set as DataContext, so
            // the XAML bindings resolve against it.
            viewModel = new MergedPrintingWizardViewModel(parameter);
            this.DataContext = viewModel;
           
            
        }


        /// <summary>
        /// Objects that are not a MergedPrintingWizard are ignored.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var owner = obj as MergedPrintingWizard;
            if (owner != null)
                owner.OnPropertyChanged(args);
        }

        /// <summary>
        /// event for BUTTON NEXT CLICK
        /// </summary>
        private void OnbtnNextClicked(object sender, RoutedEventArgs e)
        {
            viewModel.navigateNext();
        }
        /// <summary>
        /// event for BUTTON BACK click
        /// </summary>
        private void OnbtnBackClicked(object sender, RoutedEventArgs e)
        {
            viewModel.navigateBack();
        }

        /// <summary>
        /// event for BUTTON OK CLICK
        /// </summary>
        private void OnbtnOkClicked(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true makes ShowDialog return true, so the service goes on to
            // print.
            DialogResult = true;
            Close();
        }
    }
}
