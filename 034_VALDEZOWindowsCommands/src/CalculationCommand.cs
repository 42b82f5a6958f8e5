/*
 * Enables and starts the calculation from the UI. CanExecute allows a run only when the
 * calculation service exists and is idle, and the validation service either reports success or is
 * switched off. The command hands itself to the calculation service's attach. It also subscribes
 * to the validation service's message list. It relays each started, calculated, cleared or
 * validation-list notification as CanExecuteChanged, so bound controls re-query. Execute first
 * moves keyboard focus off a focused text box, then queues the start on the dispatcher.
 */
using System;
using System.Windows.Input;
using VALDEZO.Services;
using VALDEZO.Contracts;

namespace VALDEZO.Windows.Commands
{
    internal class CalculationCommand : ICommand, ICalculationCalculatedListener, ICalculationServiceListener, ICalculationStartedListener, ICalculationClearedListener
    {
        #region Fields

        private ICalculationService m_calculationService;
        private IValidationService m_validationService;

        #endregion Fields

        #region Ctors

        internal CalculationCommand()
        {
            // Either service may be missing. Each is null-checked here and again in CanExecute,
            // which then returns false.
            m_calculationService = ApplicationServices.getService<ICalculationService>();

            if (m_calculationService != null)
                m_calculationService.attach(this);

            m_validationService = ApplicationServices.getService<IValidationService>();

            if (m_validationService != null)
                m_validationService.MessageListChanged += m_validationService_MessageListChanged;
        }

        #endregion Ctors

        #region Properties

        private bool ValidationServiceOk { get; set; }
        #endregion Properties

        #region Methods

        private void m_validationService_MessageListChanged(object sender, EventArgs e)
        {
            if (this.CanExecuteChanged != null)
                this.CanExecuteChanged(this, EventArgs.Empty);
        }

        #region ICommand Members

        /// <summary>
        /// Example: with the service idle, validation IsSuccess false and Enabled false gives true.
        /// The same state with Enabled true gives false.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return m_calculationService != null && !m_calculationService.IsBusy
                && m_validationService != null && (m_validationService.IsSuccess || !m_validationService.Enabled);
        }

        public void Execute(object parameter)
        {
            // move focus to the next textbox
            System.Windows.UIElement uie = System.Windows.Input.Keyboard.FocusedElement as System.Windows.UIElement;
            if (uie != null && uie is System.Windows.Controls.TextBox)
            {
                // MoveFocus takes a TraversalRequest as its argument.
                TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);

                uie.MoveFocus(request);
            }

            // The start runs later on the UI dispatcher, after the focus change and whatever it
            // sets off. CanExecute is evaluated again at that moment, so a state change in between
            // drops the start without notice.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                new Action(() => { if (CanExecute(parameter)) m_calculationService.Start(); }));
        }

        /// <summary>
        /// The started, calculated and cleared callbacks pass on the caller's sender, not this
        /// command, as the sender of CanExecuteChanged.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            if (this.CanExecuteChanged != null)
                this.CanExecuteChanged(sender, EventArgs.Empty);
        }

        public void OnStarted(object sender, EventArgs e)
        {
            if (this.CanExecuteChanged != null)
                this.CanExecuteChanged(sender, EventArgs.Empty);
        }

        public void OnCleared(object sender, EventArgs e)
        {
            if (this.CanExecuteChanged != null)
                this.CanExecuteChanged(sender, EventArgs.Empty);
        }

        public event EventHandler CanExecuteChanged;

        #endregion ICommand Members

        #endregion Methods
    }
}
