/*
 * Saves the calculation result as a PDF file chosen in a save dialog, first running the
 * calculation when none is flagged as present. The constructor gets both services from
 * ApplicationServices and attaches itself to the calculation service. OnCalculated and OnCleared
 * then keep IsCalculated current and raise CanExecuteChanged.
 */
using Microsoft.Win32;
using System;
using SellaVia;
using System.Windows.Input;
using VALDEZO.Contracts;
using VALDEZO.Services;
using SellaVia.Data;

namespace VALDEZO.Windows.Commands
{
    internal class SinglePdfPrintCommand : ICommand, ICalculationCalculatedListener, ICalculationServiceListener, ICalculationClearedListener
    {
        protected readonly IPrintingService m_printingService;
        protected readonly ICalculationService m_calculationService;

        public SinglePdfPrintCommand()
        {
            m_printingService = ApplicationServices.getService<IPrintingService>();
            m_calculationService = ApplicationServices.getService<ICalculationService>();

            m_calculationService.attach(this);
        }

        /// <summary>
        /// Set true by OnCalculated and false by OnCleared; it decides whether Execute triggers a
        /// calculation first.
        /// </summary>
        public bool IsCalculated { get; set; }

        public bool CanExecute(object parameter)
        {
            // Ignores IsCalculated, because Execute calculates on demand.
            return m_printingService != null && m_calculationService != null;
        }

        public void Execute(object parameter)
        {
            if (m_printingService != null)
            {
                if (!IsCalculated)
                {
                    // Runs before the dialog, so the result exists by the time PrintPdf is called.
                    CommandProvider.cmdCalculation.Execute(null);
                }
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
                // ShowDialog returns a nullable bool; only an explicit true prints, so a cancel
                // (false) or null writes nothing.
                if (saveFileDialog.ShowDialog() == true)
                {
                    m_printingService.PrintPdf(EPrintSubject.Result, saveFileDialog.FileName);
                }
            }
        }

        public event EventHandler CanExecuteChanged;

        public void OnCalculated(object sender, IResults result)
        {
            IsCalculated = true;
            fireCanExecuteChanged();
        }

        public void OnCleared(object sender, EventArgs e)
        {
            IsCalculated = false;
            fireCanExecuteChanged();
        }

        protected void fireCanExecuteChanged()
        {
            // Copying to a local first means a handler removed after the null check cannot cause a
            // null invocation.
            var handler = CanExecuteChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
