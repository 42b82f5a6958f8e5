/*
 * Provides the view model for the options dialog, which holds a check box state for the CSV
 * reporting service. The constructor reads the service's current Enabled flag into a local field.
 * The bound property changes only that field. OK writes the field back to the service, so nothing
 * reaches the service until OK runs.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia.ExcelReport.Contracts;

namespace VALDEZO.Extended
{
    /// <summary>
    /// Exported under the view-model contract so that PlusService.DialogViewModel receives it
    /// during Compose.
    /// </summary>
    [Export(CompositionPoints.CompositionPoints.ViewModel, typeof(IViewModel))]
    class PlusOptionsViewModel : IViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        VALDEZO.Contracts.ICSVReportingService csvReportingService;
        private bool csvProtocol_IsChecked;


        public PlusOptionsViewModel()
        {
            csvReportingService = ApplicationServices.getService<VALDEZO.Contracts.ICSVReportingService>();
            // The field's interface is cast to the SellaVia interface to reach Enabled, so the
            // service object must implement both interfaces or the cast throws. A missing service
            // leaves the box unchecked.
            csvProtocol_IsChecked = (
                csvReportingService != null && ((SellaVia.ExcelReport.Contracts.ICSVReportingService)csvReportingService).Enabled);
        }


        [ImportMany(ExtensionPoints.ExtensionPoints.Options, typeof(IOption))]
        public IEnumerable<IOption> Options { get; set; }

        /// <summary>
        /// Setting this changes only the local field, and it raises no PropertyChanged.
        /// </summary>
        public bool CSVProtocol_IsChecked
        {
            get { return csvProtocol_IsChecked; }
            set { csvProtocol_IsChecked = value; }
        }

        public void Dispose()
        {
        }

        private void firePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// When no service was found at construction, the checked state is dropped.
        /// </summary>
        public void OK()
        {
            if (csvReportingService != null)
                ((SellaVia.ExcelReport.Contracts.ICSVReportingService)csvReportingService).Enabled = csvProtocol_IsChecked;
        }
    }
}
