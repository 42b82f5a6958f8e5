/*
 * Keeps a CustomRailInputViewModel in step with a position model. Whenever the model or the target
 * is replaced, RebuildTarget passes the position's custom rail properties to the view model, sets
 * its visibility and, if a factory service was given, refills the profile list. The target is
 * shown only for a custom rail under the ETACN or ETAAUS design codes, and this is checked again
 * when either of those source properties changes. Each profile list starts with one shared
 * automatic entry, followed by the factory's profiles sorted by name.
 */
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Rail;
using VALDEZO.Windows.Commands;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace VALDEZO.ViewModel
{
    sealed class PositionCustomRailInputController : AbstractModelPropertySynchronisationController<IPosition, CustomRailInputViewModel>
    {
        /// <summary>
        /// Shared by all instances and always first in the list. Union also drops any factory
        /// profile that equals it under default equality.
        /// </summary>
        static readonly IRailProfile m_autoProfile = new AutoRailProfileViewModel();

        readonly IFactoryService m_factoryService;

        public PositionCustomRailInputController(
            AbstractModelProvider<IPosition> sourceProvider,
            AbstractModelProvider<CustomRailInputViewModel> targetProvider)
            : base(sourceProvider, targetProvider)
        {
            // Registers through the weak event manager for CurrentUICulture changes on the culture
            // command, so that command does not keep this controller alive.
            if (CommandProvider.cmdCultureChange is NotifyPropertyChanged)
            {
                PropertyChangedEventManager.AddListener((NotifyPropertyChanged)CommandProvider.cmdCultureChange, this, "CurrentUICulture");
            }
        }

        /// <summary>
        /// Only this overload stores a factory and subscribes to its profile changes, so only then
        /// are profiles filled. It builds the target right away.
        /// </summary>
        [Obsolete("Andere Möglichkeit finden, um die Schienenprofile zu erfassen")]
        public PositionCustomRailInputController(
            AbstractModelProvider<IPosition> sourceProvider,
            AbstractModelProvider<CustomRailInputViewModel> targetProvider,
            IFactoryService factoryService)
            : this(sourceProvider, targetProvider)
        {
            m_factoryService = factoryService;
            factoryService.RailProfilesChanged += OnProfilesChanged;
            RebuildTarget();
        }

        protected override void OnModelChanged()
        {
            RebuildTarget();
            base.OnModelChanged();
        }

        protected override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                // While a target exists, a culture change is reported as handled with no further
                // action. Other events go to the base class.
                if (sender == CommandProvider.cmdCultureChange && this.Target != null)
                {
                    return true;
                }
            }

            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        protected override void OnTargetChanged()
        {
            RebuildTarget();
            base.OnTargetChanged();
        }

        protected override void OnSourceChanged(IPosition sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "Common.DesignCode": setVisibility(); break;
                case "Rail.IsCustomRail": setVisibility(); break;
            }
        }

        void RebuildTarget()
        {
            if (this.Model != null && this.Target != null)
            {
                // Properties must be assigned before Profiles, because the view model's Profiles
                // setter reads Properties.BaseProfile to choose the current item.
                this.Target.Properties = this.Model.Rail.CustomRailProperties;

                setVisibility();
                if (this.m_factoryService != null)
                    this.OnProfilesChanged(this, EventArgs.Empty);
            }
        }

        void setVisibility()
        {
            // Collapsed unless the rail is custom and the design code is one of those listed
            // below.
            var visibility = Visibility.Collapsed;
            if (this.Model.Rail.IsCustomRail)
            {
                if (this.Model.Common.DesignCode == EDesignCode.ETACN ||
                    this.Model.Common.DesignCode == EDesignCode.ETACN ||
                    this.Model.Common.DesignCode == EDesignCode.ETACN ||
                    this.Model.Common.DesignCode == EDesignCode.ETAAUS)
                {
                    visibility = Visibility.Visible;
                }
            }

            this.Target.Visibility = visibility;
        }

        private void OnProfilesChanged(object sender, EventArgs e)
        {
            // Union returns a new sequence on each call, so the reference always differs. The view
            // model therefore rebuilds its collection view and selects the base profile again.
            this.Target.Profiles = new[] { m_autoProfile }.Union(m_factoryService.createRailProfiles().OrderBy(railProfile => railProfile.Name));
        }
    }
}
