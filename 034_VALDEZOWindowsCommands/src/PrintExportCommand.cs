/*
 * Saves the calculation result, through the printing service, as an image file chosen in a save
 * dialog. It registers with the calculation service as a listener. A calculated notification sets
 * IsCalculated and a cleared one resets it, each raising CanExecuteChanged. When no result is
 * marked as calculated, Execute first triggers the calculation command and then shows the dialog.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using Microsoft.Win32;
using System;
using System.Windows.Input;

namespace VALDEZO.Windows.Commands
{
    /// <summary>
    /// Print command.
    /// </summary>
    internal class PrintExportCommand : ICommand, ICalculationCalculatedListener, ICalculationServiceListener, ICalculationClearedListener
    {
        #region Fields

        protected readonly IPrintingService m_printingService;
        protected readonly ICalculationService m_calculationService;

        #endregion Fields

        #region Ctors

        public PrintExportCommand()
        {
            m_printingService = ApplicationServices.getService<IPrintingService>();
            m_calculationService = ApplicationServices.getService<ICalculationService>();
            m_calculationService.attach(this);
        }

        #endregion Ctors

        #region Properties

        /// <summary>
        /// Starts false; in this code only the listener callbacks change it.
        /// </summary>
        public bool IsCalculated { get; set; }

        #endregion Properties

        #region ICommand members

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // Does not depend on IsCalculated; the command stays enabled whenever both services
            // are present.
            return m_printingService != null && m_calculationService != null;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked. 
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            if (m_printingService != null)
            {
                // cmdCalculation queues its start on the dispatcher, and only if its own
                // CanExecute allows it. So no calculation has finished when this call returns.
                if (!IsCalculated)
                    CommandProvider.cmdCalculation.Execute(null);


                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // Offers four image types. The printing service receives only the chosen path, not
                // the selected filter index.
                saveFileDialog.Filter = "PNG files (*.png)|*.png|JPG files (*.jpg)|*.jpg|GIF files (*.gif)|*.gif|EMF files (*.emf)|*.emf";
                // ShowDialog returns a nullable bool; a null result counts as cancel, as does
                // false.
                if (saveFileDialog.ShowDialog().GetValueOrDefault())
                {
                    m_printingService.PrintImage(EPrintSubject.Result, saveFileDialog.FileName);
                }
            }
        }

        #endregion

        #region ICalculationCalculatedListener members

        public void OnCalculated(object sender, IResults result)
        {
            IsCalculated = true;
            fireCanExecuteChanged();
        }

        #endregion ICalculationCalculatedListener members

        #region ICalculationServiceListener members

        /// <summary>
        /// Resets the flag so the next export triggers a calculation again.
        /// </summary>
        public void OnCleared(object sender, EventArgs e)
        {
            IsCalculated = false;
            fireCanExecuteChanged();
        }

        #endregion ICalculationServiceListener members

        #region Helper

        protected void fireCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion Helper


    }
}
