/*
 * Switches the current thread's formatting and UI culture to a given CultureInfo. It raises a
 * property-change notification after setting each one, so bindings refresh, and stores the culture
 * name in the settings under Culture/CurrentCulture. It then reports the change through
 * CanExecuteChanged and through Executed, which carries the new and the previous culture. The
 * object-typed ICommand members cast their parameter and forward to the CultureInfo overloads.
 */
using SellaVia.WPF.Controlls;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Input;
using SellaVia;

namespace VALDEZO.Windows.Commands
{
    /// <summary>
    /// Changes the language (culture) for the currently binded messages and resources
    /// </summary>
    internal class LanguageChangeCommand : NotifyPropertyChanged, ILanguageChangeCommand
    {
        #region Fields

        /// <summary>
        /// Cached event args, reused on every change instead of allocating new ones.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_currentCultureArgs = new PropertyChangedEventArgs("CurrentCulture");
        private static readonly PropertyChangedEventArgs m_currentUiCultureArgs = new PropertyChangedEventArgs("CurrentUICulture");

        #endregion

        #region Ctors

        public LanguageChangeCommand()
        {
        }

        #endregion

        #region ICommand members

        public bool CanExecute(object parameter)
        {
            // A parameter that is not a CultureInfo casts to null, so CanExecute returns false and
            // Execute does nothing.
            return CanExecute(parameter as CultureInfo);
        }

        public void Execute(object parameter)
        {
            Execute(parameter as CultureInfo);
        }

        #endregion

        #region Events

        public event LanguageChangeEventHandler Executed;

        public event EventHandler CanExecuteChanged;

        #endregion

        #region ILanguageChange members

        public bool CanExecute(CultureInfo parameter)
        {
            // True if either culture differs. Example: formatting culture de-DE, UI culture en-US
            // and a de-DE parameter still runs, which brings the UI culture in line.
            return (parameter != null) && (!CurrentCulture.Equals(parameter) || !CurrentUICulture.Equals(parameter));
        }

        public void Execute(CultureInfo parameter)
        {
            if (CanExecute(parameter))
            {
                // Only the formatting culture is kept as the old value for Executed; the previous
                // UI culture is not reported.
                CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;

                Thread.CurrentThread.CurrentCulture = parameter;
                firePropertyChanged(m_currentCultureArgs);
                Thread.CurrentThread.CurrentUICulture = parameter;
                firePropertyChanged(m_currentUiCultureArgs);

                Setting.SetValue("Culture", "CurrentCulture", parameter.Name);

                if (CanExecuteChanged != null) CanExecuteChanged(this, EventArgs.Empty);
                if (Executed != null) Executed(this, Thread.CurrentThread.CurrentCulture, oldCulture);
            }
        }

        public CultureInfo CurrentCulture
        {
            get { return Thread.CurrentThread.CurrentCulture; }
        }

        public CultureInfo CurrentUICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }

        #endregion
    }
}
