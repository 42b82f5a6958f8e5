using VALDEZO.Contracts;
using VALDEZO.PARTcommunity;

namespace VALDEZO.PartsList
{
    /// <summary>
    /// Shows the parts list wizard. The wizard pages are those of the PARTcommunity export, so the
    /// ticked positions and the last built list are held by its service.
    /// </summary>
    internal class PartsListService : IPartsListService
    {
        private IApplicationService applicationService;

        public string Name
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// The list the summary page built last; null before the wizard has shown it.
        /// </summary>
        public IPartsList PartsList
        {
            get { return ExportService?.PartsListy; }
        }

        private PARTcommunityExportService ExportService
        {
            get { return applicationService?.GetService<IPARTcommunityExportService>() as PARTcommunityExportService; }
        }

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            applicationService = sender;
        }

        /// <summary>
        /// Clears the previous selection; the tree page then adds the checked positions again.
        /// </summary>
        public void Show(object parameter)
        {
            ExportService.Positions.Clear();

            PartsListWizard wizard = new PartsListWizard(parameter);
            wizard.ShowDialog();
        }
    }
}
