/*
 * Code-behind for the summary page: it wires page loading and view selection to a
 * SummaryPageViewModel, restricts a start-number box to digits, shows one shared tooltip
 * describing a status icon, and exports the service's current parts list to an .xlsx file.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALDEZO.PARTcommunity;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System.Windows.Input;

namespace VALDEZO.PartsList
{
	/// <summary>
	/// Interaktionslogik für SummaryPage.xaml
	/// </summary>
	public partial class SummaryPage : UserControl
	{
        #region fields

        private SummaryPageViewModel _viewModel;
        private ToolTip _tooltip;
        #endregion

        public SummaryPage()
		{
			InitializeComponent();
            _viewModel = new SummaryPageViewModel();

            // The view model, not this control, handles loading and view changes, and it is also
            // the binding source.
            this.Loaded += _viewModel.OnLoaded;
            _views.SelectionChanged += _viewModel.OnViewChanged;

            this.DataContext = _viewModel;

            _tooltip = new ToolTip();

        }

        private void SideStartNumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var allDigits = true;

            foreach (char c in e.Text)
            {
                allDigits &= char.IsDigit(c);
            }

            // Any non-digit character rejects the whole input. char.IsDigit also accepts other
            // Unicode decimal digits, and empty text passes.
            e.Handled = !allDigits;
        }

        private void _statusIcon_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender.GetType().Equals(typeof(System.Windows.Controls.Image)))
            {
                // One tooltip serves all icons. Returning while it is open stops its content from
                // being rewritten on every mouse move.
                if (_tooltip.IsOpen) return;

                // The icon file name in the image source picks the text; if none of the names
                // matches, the previous text stays.
                if (((System.Windows.Controls.Image)sender).Source.ToString().Contains("OK.ico"))
                {
                    _tooltip.Content = "Calculation successfull";
                }
                if (((System.Windows.Controls.Image)sender).Source.ToString().Contains("Warning.ico"))
                {
                    _tooltip.Content = "Position not yet calculated";
                }
                if (((System.Windows.Controls.Image)sender).Source.ToString().Contains("Error.ico"))
                {
                    _tooltip.Content = "Calculation contains errors";
                }
                _tooltip.IsOpen = true;
            }
        }

        private void _statusIcon_MouseLeave(object sender, MouseEventArgs e)
        {
            _tooltip.IsOpen = false;
        }

        /// <summary>
        /// Writes the list shown here (the parts list service's last list) to an Excel file through
        /// the export service.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            IExportService exportService = ApplicationServices.getService<IExportService>();
            IPartsListService partsListService = ApplicationServices.getService<IPartsListService>();
            // Nothing happens when either service or a current list is missing.
            if (exportService == null || partsListService == null || partsListService.PartsList == null)
                return;

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" };
            // ShowDialog returns a nullable bool, and only an explicit true goes on to the export.
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    exportService.GetExporter(partsListService.PartsList).ExportTo(dialog.FileName);
                }
                catch (Exception ex)
                {
                    // Export failures are shown to the user in a message box rather than passed
                    // up.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
