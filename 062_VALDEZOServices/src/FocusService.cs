/*
 * Relays focus changes. Focus and UnFocus raise GotFocus or LostFocus with the given object as
 * sender and the property name in the event arguments, and report true. A per-object table of
 * property flags is cleared whenever the attached view controller reports a change of its "IModel"
 * property. Reassigning the ViewController property moves the PropertyChanged subscription from
 * the old controller to the new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Design = VALDEZO.Contracts;
using MB = SellaVia.Common;

namespace VALDEZO.Services
{
    internal class FocusService : Design.IFocusService
    {
        private Design.IViewController m_viewController;

        #region Constructor
        public FocusService()
        {
            this.Values = new Dictionary<object, Dictionary<string, bool>>();
        }
        #endregion


        #region Public Interface
        #region IService Members

        public string Name { get { return this.GetType().FullName; } }

        #endregion


        #region IFocusService Members

        /// <summary>
        /// Result is always true; it does not depend on whether any handler is attached.
        /// </summary>
        public Boolean Focus(Object obj, String propertyName)
        {
            var retVal = true;
            fireGotFocusEvent(obj, propertyName);
            return retVal;
        }

        /// <summary>
        /// Not supported; every call throws.
        /// </summary>
        public Boolean? GetStatus(Object obj, String propertyName)
        {
            throw new NotSupportedException();
        }

        public Boolean UnFocus(Object obj, String propertyName)
        {
            var retVal = true;
            fireLostFocusEvent(obj, propertyName);
            return retVal;
        }

        public event PropertyChangedEventHandler GotFocus;
        public event PropertyChangedEventHandler LostFocus;

        #endregion


        #region object helper Members

        /// <summary>
        /// Equality by full type name, as used by ApplicationServices to skip duplicate service
        /// types.
        /// </summary>
        public override bool Equals(object obj)
        {
            Design.IService d = obj as Design.IService;
            return (d != null) && String.Equals(this.Name, d.Name);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion


        #region IDisposable Members

        public void Dispose()
        { }

        #endregion

        #endregion


        #region interne Funktionen

        /// <summary>
        /// Keyed by the focused object, then by property name; emptied on model changes.
        /// </summary>
        private Dictionary<object, Dictionary<string, bool>> Values { get; set; }

        private Design.IViewController ViewController
        {
            get { return m_viewController; }
            // Assigning the current value does nothing, which avoids a second subscription.
            // Otherwise the old controller is unsubscribed before the new one is subscribed, so at
            // most one controller is listened to.
            set
            {
                if (value != this.ViewController)
                {
                    if (this.ViewController != null)
                    {
                        this.ViewController.PropertyChanged -= this.OnPropertyChanged;
                    }

                    m_viewController = value;

                    if (this.ViewController != null)
                    {
                        this.ViewController.PropertyChanged += this.OnPropertyChanged;
                    }
                }
            }
        }

        private void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Exact, case-sensitive comparison: only a change of "IModel" clears the table.
            if (String.Equals(e.PropertyName, "IModel"))
            {
                this.Values.Clear();
            }
        }

        private void fireGotFocusEvent(Object obj, String propertyName)
        {
            // Raising an event with no subscribers would throw NullReferenceException, hence the
            // check.
            if (GotFocus != null)
            {
                GotFocus(obj, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void fireLostFocusEvent(Object obj, String propertyName)
        {
            if (LostFocus != null)
            {
                LostFocus(obj, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion


        #region IService Members

        public void OnApplicationServiceLoadFinished(Design.IApplicationService sender)
        { }

        #endregion
    }
}
