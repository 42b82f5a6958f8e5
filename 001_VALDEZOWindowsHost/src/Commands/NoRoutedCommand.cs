/*
 * An ICommand whose behaviour comes from two settable delegates rather than from command routing.
 * Whatever assigns ExecuteDelegate and CanExecuteDelegate decides what the command does, and that
 * can change at any time.
 */
using System;
using System.Windows.Input;

namespace VALDEZO.Windows.Host.Commands
{
    public class NoRoutedCommand : ICommand
    {
        private Action<object> _executeDelegate;
        private Func<object, bool> _canExecuteDelegate;

        public NoRoutedCommand()
        {
        }

        public Action<object> ExecuteDelegate
        {
            get { return _executeDelegate; }
            set { this._executeDelegate = value; }
        }

        public Func<object, bool> CanExecuteDelegate
        {
            get { return _canExecuteDelegate; }
            set { this._canExecuteDelegate = value; }
        }

        /// <summary>
        /// With no execute delegate, the call does nothing and raises no error.
        /// </summary>
        public void Execute(object parameter)
        {
            if (_executeDelegate != null)
            {
                _executeDelegate(parameter);
            }
        }

        /// <summary>
        /// With no CanExecuteDelegate the command always counts as enabled.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _canExecuteDelegate == null ? true : _canExecuteDelegate(parameter);
        }

        /// <summary>
        /// Subscriptions are passed to CommandManager.RequerySuggested, so WPF asks CanExecute
        /// again whenever it suggests a requery, for example after input.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
