/*
 * Tool tip view model that lists the messages of the active validations in a validation context.
 * Assigning a context removes the weak listeners from the previous context's validations. It then
 * registers listeners for the IsActive and Message properties of each validation in the new
 * context. Any such change, or a change with an empty property name, recomputes IsVisible and
 * announces a new Validations sequence. IsVisible is true only while at least one active
 * validation carries a non-null message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FentaVan.WPF.Controls;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail.Selection.ViewModel.Entry
{
    internal class EntryToolTips : AbstractViewModel, IWeakEventListener
    {
        #region Fields

        private static readonly PropertyChangedEventArgs m_isVisibleArgs = new PropertyChangedEventArgs("IsVisible");
        private static readonly PropertyChangedEventArgs m_validationsArgs = new PropertyChangedEventArgs("Validations");

        private static readonly PropertyChangedEventArgs m_validationContextArgs =
            new PropertyChangedEventArgs("ValidationContext");

        private IValidationContext m_validationContext;

        private bool m_isVisible;

        #endregion Fields

        #region Constructors

        public EntryToolTips()
        {
        }

        #endregion Constructors

        #region Properties

        public bool IsVisible
        {
            get { return m_isVisible; }
            set
            {
                if (m_isVisible != value)
                {
                    m_isVisible = value;
                    firePropertyChangedEvent(m_isVisibleArgs);
                }
            }
        }

        public IEnumerable<IValidationMessage> Validations
        {
            get
            {
                // Without a context the list is empty, which makes IsVisible false.
                if (m_validationContext == null)
                    return new IValidationMessage[0];
                // This is a lazy query over the context. Each enumeration re-reads IsActive and
                // Message, so bound views see current values after a Validations notification.
                return m_validationContext.Where(
                    validation => validation.IsActive)
                    .Where(validation => validation.Message != null)
                    .Select(validation => validation.Message);
            }
        }

        public IValidationContext ValidationContext
        {
            get { return m_validationContext; }
            set
            {
                if (m_validationContext != value)
                {
                    if (m_validationContext != null)
                    {
                        // ToList takes a snapshot of the context. Only the validations present at
                        // assignment time get listeners, and those same ones have them removed
                        // here.
                        m_validationContext.ToList().ForEach(
                            validation =>
                            {
                                PropertyChangedEventManager.RemoveListener(validation, this, "IsActive");
                                PropertyChangedEventManager.RemoveListener(validation, this, "Message");
                            });
                    }
                    m_validationContext = value;
                    if (m_validationContext != null)
                    {
                        m_validationContext.ToList().ForEach(
                            validation =>
                            {
                                PropertyChangedEventManager.AddListener(validation, this, "IsActive");
                                PropertyChangedEventManager.AddListener(validation, this, "Message");
                            });
                    }
                    // Visibility is updated before the notifications, so listeners to
                    // ValidationContext and Validations already see the matching IsVisible.
                    SetIsVisible();
                    firePropertyChangedEvent(m_validationContextArgs);
                    firePropertyChangedEvent(m_validationsArgs);
                }
            }
        }

        #endregion Properties

        #region Methods

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof (PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                switch (((PropertyChangedEventArgs) e).PropertyName)
                {
                    // An empty property name means all properties changed, so it is handled like
                    // IsActive or Message.
                    case "":
                    case "IsActive":
                    case "Message":
                        SetIsVisible();
                        firePropertyChangedEvent(m_validationsArgs);
                        return true;
                }
            }
            return false;
        }

        private void SetIsVisible()
        {
            // Count() enumerates the whole filtered query. For example, three validations, two of
            // them active but one with a null message, give a count of 1 and IsVisible true.
            IsVisible = Validations.Count() > 0;
        }

        #endregion Methods
    }
}
