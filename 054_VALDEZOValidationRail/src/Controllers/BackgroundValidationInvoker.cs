/*
 * Keeps a set of validation rule providers up to date with the current position and rails, and
 * re-runs them whenever either changes. Setting PositionProvider or RailProvider hooks weak
 * property-change listeners and pushes the provider's Model or Rails into Position or Rails. Those
 * setters hook further listeners and call Validate. ReceiveWeakEvent routes each notification back
 * into the same setters, so every path ends in Validate. Validate runs each rule provider on its
 * own task, stores IsActive and Message on the provider, and blocks until all of them have
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using FentaVan.Extensions;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.Validation.Rail.Validations;

namespace VALDEZO.Validation.Rail.Controllers
{
    /// <summary>
    /// Weak event managers hold this listener weakly, so subscriptions do not keep it alive. Each
    /// setter below pairs AddListener on the new source with RemoveListener on the old one.
    /// </summary>
    internal sealed class BackgroundValidationInvoker : IWeakEventListener
    {
        #region Private fields

        /// <summary>
        /// Rule providers run by Validate. This is null after the parameterless constructor, and
        /// Validate treats null as an empty list.
        /// </summary>
        private readonly IEnumerable<AbstractValidationRuleProvider> m_validations;

        private PositionProvider m_positionProvider;
        private IRailProvider m_railProvider;

        private IEnumerable<IRail> m_rails;
        private IPosition m_position;

        #endregion Private fields

        #region Ctor

        /// <summary>
        /// With this constructor m_validations stays null, so Validate never starts any tasks.
        /// </summary>
        public BackgroundValidationInvoker()
        {
        }

        public BackgroundValidationInvoker(IServiceProvider serviceProvider)
        {
            serviceProvider.ThrowIfNull(nameof(serviceProvider));

            // Rule providers are fetched before the two providers are assigned because each
            // assignment ends in Validate. PositionProvider is set first, so its pass sees a null
            // RailProvider and rules that check ContainsRails report inactive. They are evaluated
            // again once RailProvider is set.
            m_validations = serviceProvider.GetService<IEnumerable<AbstractValidationRuleProvider>>();
            PositionProvider = serviceProvider.GetService<PositionProvider>();
            RailProvider = serviceProvider.GetService<IRailProvider>();
        }

        #endregion Ctor

        #region Public properties

        public PositionProvider PositionProvider
        {
            get
            {
                return m_positionProvider;
            }
            set
            {
                // Reference comparison: reassigning the same provider neither re-subscribes nor
                // revalidates.
                if (m_positionProvider != value)
                {
                    if (m_positionProvider != null)
                    {
                        PropertyChangedEventManager.RemoveListener(m_positionProvider, this, nameof(PositionProvider.Model));
                    }
                    m_positionProvider = value;
                    if (m_positionProvider != null)
                    {
                        // A change raised with an empty property name also reaches this listener,
                        // which is why ReceiveWeakEvent accepts "" as well as Model.
                        PropertyChangedEventManager.AddListener(m_positionProvider, this, nameof(PositionProvider.Model));
                    }
                    // Pushing the new Model into Position unsubscribes the old position and
                    // validates if the new one is not null.
                    Position = value == null ? null : value.Model;
                }
            }
        }

        public IRailProvider RailProvider
        {
            get
            {
                return m_railProvider;
            }
            set
            {
                if (m_railProvider != value)
                {
                    if (m_railProvider != null)
                    {
                        PropertyChangedEventManager.RemoveListener(m_railProvider, this, nameof(IRailProvider.Rails));
                    }
                    m_railProvider = value;
                    if (m_railProvider != null)
                    {
                        PropertyChangedEventManager.AddListener(m_railProvider, this, nameof(IRailProvider.Rails));
                    }
                    // The Rails setter validates even when the new value is null.
                    Rails = value == null ? null : value.Rails;
                }
            }
        }

        public IPosition Position
        {
            get
            {
                return m_position;
            }
            set
            {
                if (m_position != value)
                {
                    if (m_position != null)
                    {
                        // string.Empty subscribes to every property of the position, so any edit
                        // to the position triggers Validate.
                        PropertyChangedEventManager.RemoveListener(m_position, this, string.Empty);
                    }
                    m_position = value;
                    if (m_position != null)
                    {
                        PropertyChangedEventManager.AddListener(m_position, this, string.Empty);
                        // Validation runs only for a non-null position. Clearing Position leaves
                        // the last IsActive and Message values on the rule providers.
                        Validate();
                    }
                }
            }
        }

        public IEnumerable<IRail> Rails
        {
            get
            {
                return m_rails;
            }
            set
            {
                if (m_rails != value)
                {
                    // Collection changes are only listened for when the sequence implements
                    // INotifyCollectionChanged.
                    if (m_rails != null && m_rails is INotifyCollectionChanged)
                    {
                        CollectionChangedEventManager.RemoveListener((INotifyCollectionChanged)m_rails, this);
                    }
                    m_rails = value;
                    if (m_rails != null && m_rails is INotifyCollectionChanged)
                    {
                        CollectionChangedEventManager.AddListener((INotifyCollectionChanged)m_rails, this);
                    }
                    Validate();
                }
            }
        }

        #endregion Public properties

        #region Interface - IWeakEventListener

        /// <summary>
        /// Returns true for notifications it handled and false otherwise. Position notifications
        /// for any property revalidate directly. Provider notifications reassign Position or Rails,
        /// whose setters validate only if the value actually changed.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                PropertyChangedEventArgs propertyChangedArgs = (PropertyChangedEventArgs)e;
                if (sender == m_position)
                {
                    Validate();
                    return true;
                }
                else if (sender == m_positionProvider)
                {
                    // Provider notifications for other property names fall out of the switch to
                    // the final false.
                    switch (propertyChangedArgs.PropertyName)
                    {
                        case "":
                        case nameof(PositionProvider.Model):
                            Position = m_positionProvider.Model;
                            return true;
                    }
                }
                else if (sender == m_railProvider)
                {
                    switch (propertyChangedArgs.PropertyName)
                    {
                        case "":
                        case nameof(IRailProvider.Rails):
                            Rails = m_railProvider.Rails;
                            return true;
                    }
                }
                else if (sender != null && m_position == null && typeof(IPosition).IsAssignableFrom(sender.GetType()))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Interface - IWeakEventListener

        #region Internal Methods

        /// <summary>
        /// Blocks the calling thread until every rule provider has been evaluated. The list is
        /// copied first, so the injected sequence is enumerated once, on this thread.
        /// </summary>
        internal void Validate()
        {
            List<AbstractValidationRuleProvider> validations = (m_validations ?? Enumerable.Empty<AbstractValidationRuleProvider>()).ToList();
            // Captured here and reapplied inside each task because thread-pool threads carry their
            // own culture. This keeps resource strings and number formatting in the caller's
            // culture.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            CultureInfo currentUiCulture = Thread.CurrentThread.CurrentUICulture;

            // Each task receives its provider as the state argument rather than through the
            // closure. RailProvider and PositionProvider.Model are read when the task runs, not
            // when it is queued.
            Task[] validationTasks = validations.ConvertAll(v => Task.Factory.StartNew((taskParameter) =>
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentUiCulture;

                AbstractValidationRuleProvider validationRuleProvider = (AbstractValidationRuleProvider)taskParameter;
                bool isActive = validationRuleProvider.Rule.Applies(RailProvider, PositionProvider.Model);
                validationRuleProvider.IsActive = isActive;
                // An inactive rule gets a null Message, so it contributes no message.
                validationRuleProvider.Message = isActive ? validationRuleProvider.Rule.Validate(RailProvider, PositionProvider.Model) : null;
            }, v)).ToArray();

            // ContinueWhenAll throws ArgumentException on an empty task array, hence the guard.
            // The continuation does not observe the tasks, so an exception thrown by a rule is not
            // rethrown by Wait. That provider keeps the values it had before the failing call.
            if (validationTasks.Count() > 0)
            {
                Task.Factory.ContinueWhenAll(validationTasks, t => { return; }).Wait();
            }
        }

        #endregion Internal Methods
    }
}
