/*
 * Adapts a typed AbstractCommand<T> to the untyped ICommand by holding the argument in Parameter.
 * CanExecute and Execute ignore the object the caller passes and forward the stored value instead.
 * CanExecuteChanged is raised, with this wrapper as sender, when Parameter is assigned and
 * whenever the wrapped command raises its own.
 */
using SellaVia.Common;
using System;

namespace VALDEZO.Windows.Docking.Commands
{
    internal sealed class ParameterCommand<T> : ICommand
    {
        #region fields

        private readonly AbstractCommand<T> m_command;
        
        private T m_parameter;

        #endregion

        #region constructors

        public ParameterCommand(AbstractCommand<T> command)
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

        public T Parameter
        {
            get { return m_parameter; }
            set
            {
                m_parameter = value;
                fireCanExecuteChanged();
            }
        }

        #endregion

        #region ICommand implementation

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return m_command.CanExecute(Parameter);
        }

        public void Execute(object parameter)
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
            // Copying the delegate to a local first means a handler removed between the null test
            // and the call cannot cause a null invocation.
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
