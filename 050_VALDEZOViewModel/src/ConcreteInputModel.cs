/*
 * Links the concrete selection in the UI to the position model. ConcreteInputModel holds the
 * current ConcreteSelectionViewModel and announces when it is replaced.
 * ConcreteInputPositionController subscribes weakly to that selection's Input changes and copies
 * Input into the target position's Material.Concrete. The copy runs when the model, the target or
 * the selection is replaced, and whenever Input changes on the current selection.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FentaVan.Formula;
using FentaVan.WPF.Controls;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;

namespace VALDEZO.ViewModel
{
    public sealed class ConcreteInputModel : AbstractControlViewModel
    {
        #region Private Fields

        private ConcreteSelectionViewModel m_concreteSelection;

        /// <summary>
        /// Created once and reused for every notification instead of allocating new arguments per
        /// change.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_concreteSelectionArgs =
            new PropertyChangedEventArgs("ConcreteSelection");
        #endregion

        #region Constructor

        public ConcreteInputModel()
        { }

        #endregion

        #region Public Properties
        public ConcreteSelectionViewModel ConcreteSelection
        {
            get { return m_concreteSelection; }
            set
            {
                // Reference comparison, so only assigning a different selection instance raises
                // the notification that the controller reacts to.
                if (!ReferenceEquals(m_concreteSelection, value))
                {
                    m_concreteSelection = value;
                    firePropertyChangedEvent(m_concreteSelectionArgs);
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Reapplies the localized caption to the current selection; does nothing before a
        /// selection has been assigned.
        /// </summary>
        internal void RefreshLanguage()
        {
            if (ConcreteSelection != null)
            {
                ConcreteSelection.Description = MaterialResource.Concrete;
            }
        }

        #endregion
    }

    internal sealed class ConcreteInputPositionController : AbstractModelPropertySynchronisationController<ConcreteInputModel, IPosition>
    {
        #region Constructor

        public ConcreteInputPositionController(AbstractModelProvider<ConcreteInputModel> sourceProvider, AbstractModelProvider<IPosition> targetProvider)
            : base(sourceProvider, targetProvider)
        { }

        #endregion

        #region AbstractModelPropertySynchronisationController<ConcreteInputModel, IPosition> Members

        protected override void OnModelChanged()
        {
            if (Model.ConcreteSelection != null)
            {
                // Weak listener for Input changes, so the selection's subscription does not keep
                // this controller alive.
                PropertyChangedEventManager.AddListener(Model.ConcreteSelection, this, "Input");
            }

            // Pushes the new model's current concrete to the target immediately, without waiting
            // for a change event.
            OnConcreteChanged(Model.ConcreteSelection, EventArgs.Empty);
            
            base.OnModelChanged();
        }

        protected override void OnTargetChanged()
        {
            // A new target position receives the concrete already selected in the model.
            OnConcreteChanged(Model.ConcreteSelection, EventArgs.Empty);

            base.OnTargetChanged();
        }

        #endregion

        #region AbstractWeakEventController Members

        protected override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                var args = (PropertyChangedEventArgs)e;

                // Only events from the current selection are handled here; all others go to the
                // base implementation.
                if (ReferenceEquals(Model.ConcreteSelection, sender))
                {
                    OnConcreteChanged(Model.ConcreteSelection, args);

                    return true;
                }

            }

            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        #endregion

        #region Private Methods

        protected override void OnSourceChanged(ConcreteInputModel sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "ConcreteSelection")
            {
                // A replaced selection gets its own Input listener before its value is copied
                // across.
                PropertyChangedEventManager.AddListener(Model.ConcreteSelection, this, "Input");

                OnConcreteChanged(Model.ConcreteSelection, args);
            }
        }

        private void OnConcreteChanged(ConcreteSelectionViewModel sender, EventArgs args)
        {
            // Skips the copy while no target position or no selection exists.
            if (Target != null && sender != null)
            {
                Target.Material.Concrete = sender.Input;
            }
        }
        #endregion
    }
}
