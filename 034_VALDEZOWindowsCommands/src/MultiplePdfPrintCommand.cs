/*
 * Opens the PDF printing service. The command is enabled only while that service exists and the
 * data element service's root component holds a non-empty list. It tracks no changes of its own
 * and relays every CommandManager.RequerySuggested as its CanExecuteChanged.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Windows.Input;

namespace VALDEZO.Windows.Commands
{
    internal class MultiplePdfPrintCommand : ICommand
    {
        #region Fields

        protected readonly IPdfPrintingService m_pdfPrintingService;

        #endregion Fields

        #region Ctors

        public MultiplePdfPrintCommand()
        {
            m_pdfPrintingService = ApplicationServices.getService<IPdfPrintingService>();

            CommandManager.RequerySuggested += OnRequerySuggested;
        }

        #endregion Ctors

        #region ICommand members

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // The data element service is looked up again on each call rather than cached, and
            // each link of the chain down to the list is null-checked.
            IDataElementService dataElementService = ApplicationServices.getService<IDataElementService>();

            return (m_pdfPrintingService != null && dataElementService != null
                && dataElementService.Root != null && dataElementService.Root.RootComponent != null
                && dataElementService.Root.RootComponent.List != null && dataElementService.Root.RootComponent.List.Count > 0);
        }

        public void Execute(object parameter)
        {
            // Execute does not repeat the list check; it only guards against a missing printing
            // service.
            if (m_pdfPrintingService != null)
            {
                m_pdfPrintingService.Show();
            }
        }

        #endregion ICommand members

        #region Helper

        protected void fireCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnRequerySuggested(object sender, EventArgs e)
        {
            fireCanExecuteChanged();
        }

        #endregion Helper
    }
}
