/*
 * Exposes a got-focus and a lost-focus command that pass their command parameter to a focus
 * service as a sender and a property name. The constructor creates both commands and sets the
 * default conversions: the sender is the parameter itself, and the name is the parameter's
 * ToString(). Both commands do nothing until FocusService is set and while the parameter is null.
 */
using System;
using System.Windows.Input;
using VALDEZO.Contracts;
using FentaVan.Extensions;
using System.ComponentModel;

namespace VALDEZO.Windows.Commands
{
    public interface IFocusableCommandProvider
    {
        ICommand GotFocusCommand { get; }
        ICommand LostFocusCommand { get; }
    }
    public sealed class FocusServiceCommandProvider : NotifyPropertyChanged, IFocusableCommandProvider
    {
        #region member variables

        private IFocusService m_focusService;

        private readonly ICommand m_gotFocusCommand;
        private readonly ICommand m_lostFocusCommand;

        /// <summary>
        /// Created once and shared by all instances, so each FocusService change reuses the same
        /// event args instead of allocating new ones.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_focusServiceArgs = EventExtensions.CreatePropertyChangedArgs<FocusServiceCommandProvider>(o => o.FocusService);

        #endregion

        #region Constructor

        public FocusServiceCommandProvider()
        {
            m_gotFocusCommand = new ActionCommand(ExecuteGotFocus);
            m_lostFocusCommand = new ActionCommand(ExecuteLostFocus);
            // These are only defaults; callers can replace either delegate to pull the sender or
            // name out of a richer parameter.
            GetSenderOverride = p => { return p; };
            GetPropertyNameOverride = p =>
            {
                return p.ToString();
            };
        }

        #endregion

        #region Properties

        public ICommand GotFocusCommand { get { return m_gotFocusCommand; } }
        public ICommand LostFocusCommand { get { return m_lostFocusCommand; } }

        public Func<object, object> GetSenderOverride { get; set; }

        public Func<object, string> GetPropertyNameOverride { get; set; }

        public IFocusService FocusService
        {
            get { return m_focusService; }
            set
            {
                // Interface operands compare by reference here, so assigning the same instance
                // again raises no change notification.
                if (m_focusService != value)
                {
                    m_focusService = value;
                    firePropertyChanged(m_focusServiceArgs);
                }
            }
        }

        #endregion
        #region Commandmethods

        private void ExecuteGotFocus(object parameter)
        {
            if (parameter != null && FocusService != null)
            {
                // With the defaults, a string parameter "Width" becomes Focus("Width", "Width").
                FocusService.Focus(GetSenderOverride(parameter), GetPropertyNameOverride(parameter));
            }
        }

        private void ExecuteLostFocus(object parameter)
        {
            if (parameter != null && FocusService != null)
            {
                FocusService.UnFocus(GetSenderOverride(parameter), GetPropertyNameOverride(parameter));
            }
        }
        #endregion
    }
}
