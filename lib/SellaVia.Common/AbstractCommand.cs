using System;
using System.Windows.Input;

namespace SellaVia.Common
{
    /// <summary>
    /// A command with a typed parameter; the untyped calls cast the parameter to T.
    /// CanExecuteChanged follows the WPF requery.
    /// </summary>
    public abstract class AbstractCommand<T> : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public abstract bool CanExecute(T parameter);

        public abstract void Execute(T parameter);

        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            return CanExecute((T)parameter);
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }
    }
}
