/*
 * Non-generic counterpart of ParameterCommand<T>: wraps any ICommand and passes it the stored
 * object Parameter. The System.Windows.Input.ICommand members are implemented explicitly and
 * ignore their argument, so WPF bindings always use Parameter. Code that holds this class directly
 * calls the parameterless CanExecute and Execute instead. Setting Parameter, and every
 * CanExecuteChanged from the wrapped command, re-raises CanExecuteChanged with this object as
 * sender.
 */
using SellaVia.Common;
using System;

namespace VALDEZO.Windows.Docking.Commands
{
    internal class ParameterCommand : ICommand
    {
        #region fields

        private readonly ICommand m_command;
        
        private object m_parameter;

        #endregion

        #region constructors

        public ParameterCommand(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            m_command = command;
            m_command.CanExecuteChanged += OnCommandCanExecuteChanged;
        }

        #endregion

        #region properties

        public object Parameter
        {
            get { return m_parameter; }
            set
            {
                // Raises on every set, even with the same value, so bound controls re-query
                // CanExecute for the new argument.
                m_parameter = value;
                fireCanExecuteChanged();
            }
        }

        #endregion

        #region ICommand implementation

        public event EventHandler CanExecuteChanged;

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
            return m_command.CanExecute(Parameter);
        }

        public void Execute()
        {
            m_command.Execute(Parameter);
        }

        #endregion

        #region private methods

        private void OnCommandCanExecuteChanged(object sender, EventArgs e)
        {
            fireCanExecuteChanged();
        }

        private void fireCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
