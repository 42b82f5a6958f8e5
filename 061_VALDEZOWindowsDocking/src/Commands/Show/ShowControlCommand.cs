/*
 * Public command that reveals the docking pane showing one fixed control, by delegating to
 * ShowDockingWindowByContentCommand with the control given at construction. The argument passed
 * through the WPF ICommand members is ignored, and the stored control is always used.
 */
using SellaVia.Common;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace VALDEZO.Windows.Docking.Commands.Show
{
    public sealed class ShowControlCommand : ICommand
    {
        #region fields

        private readonly ShowDockingWindowByContentCommand m_command;
        private readonly Control m_commandParameter;

        /// <summary>
        /// Lets callers see which control this command targets.
        /// </summary>
        public Control Control
        {
            get { return m_commandParameter; }
        }

        #endregion

        #region constructors

        public ShowControlCommand(RadDocking RadDocking, Control control)
        {
            // RadDocking is not checked here; the wrapped command's constructor throws on null.
            m_command = new ShowDockingWindowByContentCommand(RadDocking);
            m_commandParameter = control;
        }

        #endregion

        #region ICommand implementation

        public event System.EventHandler CanExecuteChanged;

        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            Execute();
        }

        #endregion

        #region public methods

        public bool CanExecute()
        {
            return m_command.CanExecute(m_commandParameter);
        }

        public void Execute()
        {
            m_command.Execute(m_commandParameter);
        }

        #endregion
    }
}
