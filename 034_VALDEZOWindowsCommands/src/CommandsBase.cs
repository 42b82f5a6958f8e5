using System.Windows.Input;
using System;
using System.ComponentModel;

namespace VALDEZO.Windows.Commands
{
    /// <summary>
    /// defines a generic command, that performs its actions with the help of callback delegates
    /// </summary>
    public class ActionCommand : ICommand, INotifyPropertyChanged
    {
        private Action<object> action;
        private CanExecuteDelegate canExecute;
        /// <summary>
        /// Starts true, so a command without a CanExecute callback is enabled until Enabled is set.
        /// </summary>
        private bool enabled = true;
        private string displayText = string.Empty;

        /// <summary>
        /// callback delegate for the ICommand.ExecuteChanged event
        /// </summary>
        /// <param name="parameter">user defined parameter</param>
        /// <returns>true if the command can be executed, false otherweise</returns>
        public delegate bool CanExecuteDelegate(object parameter);

        #region Ctors

        /// <summary>
        /// Without a callback, CanExecute just reports Enabled.
        /// </summary>
        public ActionCommand(Action<object> action)
            : this(action, null)
        { }

        public ActionCommand(Action<object> action, CanExecuteDelegate canExecute)
        {
            this.action = action;
            this.canExecute = canExecute;
        }

        #endregion Ctors

        #region Properties

        /// <summary>
        /// Gets/sets a display text that may can be used to display in the Header of menus
        /// </summary>
        public string DisplayText
        {
            get { return displayText; }
            set
            {
                // PropertyChanged is raised only on an actual change, so assigning the same text
                // again does not refresh menus.
                if (displayText != value)
                {
                    displayText = value;
                    firePropertyChanged("DisplayText");
                }
            }
        }

        /// <summary>
        /// usually called by the window (to disable a command if a menu is deactivated or the like)
        /// use CanExecute if you must know if the command can be executed
        /// </summary>
        public bool Enabled
        {
            get { return this.enabled; }

            set
            {
                // Always raises CanExecuteChanged, even when the value is unchanged. When a
                // callback exists, the next CanExecute overwrites this value with the callback
                // result.
                this.enabled = value;

                // fire ExecuteChanged
                if (CanExecuteChanged != null)
                {
                    this.CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion Properties

        #region Methods

        #region ICommand Members

        /// <summary>
        /// With a callback, the result is cached in enabled, and CanExecuteChanged is raised from
        /// inside this call whenever the cached value flips.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // use callback to determine the state
            if (this.canExecute != null)
            {
                bool oldenabled = this.enabled;

                this.enabled = this.canExecute(parameter);

                // notify that the state have changed !
                if (oldenabled != this.enabled)
                {
                    if (this.CanExecuteChanged != null)
                    {
                        this.CanExecuteChanged(this, EventArgs.Empty);
                    }
                }
            }
            return this.enabled;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// A null action makes Execute a no-op.
        /// </summary>
        public void Execute(object parameter)
        {
            if (this.action != null)
            {
                this.action(parameter);
            }
        }

        #endregion ICommand Members

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void firePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion PropertyChanged

        #endregion Methods
    }

    /// <summary>
    /// base class for commands that notify about changes of their executable state
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        #region Ctors

        public CommandBase()
        { }

        #endregion Ctors

        #region ICommand Members

        public event EventHandler CanExecuteChanged;

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        #endregion ICommand Members

        #region Helper

        /// <summary>
        /// Derived classes call this whenever an input of their CanExecute changes; nothing here
        /// polls.
        /// </summary>
        protected void fireCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        #endregion Helper
    }
}
