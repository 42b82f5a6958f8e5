/*
 * Shows the validation service's message list. The service is held in a dependency property, and
 * when it changes, OnServiceChanged moves the MessageListChanged subscription from the old service
 * to the new one and announces Messages, which the binding then reads back from the service.
 * OnLoaded fills the property from the base service, and Dispose clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using VALDEZO.Contracts;
using SellaVia.Common;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Provides data and functionality of <see cref="VALDEZO.View.ValidationListControl"/>.
    /// </summary>
    public class ValidationListControlViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationListControlViewModel"/> class.
        /// </summary>
        public ValidationListControlViewModel()
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the messages as a <see cref="IEnumerable{T}"/> of <see cref="IValidationMessage"/>.
        /// </summary>
        public IEnumerable<IValidationMessage> Messages
        {
            get
            {
                // Without a service the result is null, not an empty sequence.
                if (ValidationService == null)
                {
                    return null;
                }
                return ValidationService.MessageList;
            }
        }

        /// <summary>
        /// Registered with ViewModelBase.OnServiceChanged as the change callback; the override
        /// below acts only when args.Property is this property.
        /// </summary>
        public static DependencyProperty ValidationServiceProperty
            = AHTAObject.Register<IValidationService, ValidationListControlViewModel>(
                nameof(ValidationService), null, ViewModelBase.OnServiceChanged);

        public override IValidationService ValidationService
        {
            [DebuggerStepThrough]
            get => AHTAObject.GetValue<IValidationService>(this, ValidationServiceProperty);

            [DebuggerStepThrough]
            protected set => AHTAObject.SetValue<IValidationService>(this, ValidationServiceProperty, value);
        }

        protected internal override void OnLoaded()
        {
            // Assigning the base value to the overriding property stores it in the dependency
            // property, which starts the change handling and the subscription to its messages.
            ValidationService = base.ValidationService;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    // Setting null through the dependency property lets OnServiceChanged
                    // unsubscribe from the old service.
                    ValidationService = null;
                }
                m_isDisposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region ViewModel protected methods

        protected override void OnServiceChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property == ValidationServiceProperty)
            {
                if (args.OldValue != null)
                {
                    ((IValidationService)args.OldValue).MessageListChanged -= OnMessageListChanged;
                }
                if (args.NewValue != null)
                {
                    ((IValidationService)args.NewValue).MessageListChanged += OnMessageListChanged;
                }

                // Raised on every service change, including a change to null, so the list rebinds
                // to the new service's messages or to null.
                firePropertyChangedEvent(nameof(Messages));
            }
        }

        protected internal override void OnCultureChanged()
        {
            // Asks the service to refresh its messages after a culture change; nothing happens
            // while there is no service.
            if (ValidationService != null)
            {
                ValidationService.Refresh();
            }
        }

        #endregion

        #region private methods

        private void OnMessageListChanged(object sender, EventArgs e)
        {
            firePropertyChangedEvent(nameof(Messages));
        }

        #endregion

        #region field

        private bool m_isDisposed;

        #endregion
    }
}
