using System;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// @deprecated, obsolet, but compatible
    /// </summary>
    public interface IMergedPrintingService : IService
    {
        /// <summary>
        /// The progress events bracket a print run: ProgressStart comes first, then
        /// ProgressChanged, then ProgressEnd.
        /// </summary>
        event NotifyInformationEventHandler InformationChanged;
        event EventHandler ProgressStart;
        event ProgressChangedEventHandler ProgressChanged;
        event EventHandler ProgressEnd;
        event EventHandler Finished;

        /// <summary>
        /// Druckvorgang starten.
        /// Ersatz für print(object parameter) und preview(object parameter).
        /// </summary>
        /// <param name="withPreview">true: Druckvorschau | false: druckt</param>
        /// <param name="paramter">Druckauftrag</param>
        void Show(bool withPreview, object paramter);

        /// <summary>
        /// Schiest einen noch laufenden Druckvorgang ab.
        /// </summary>
        void CancelProgress();
    }

}
