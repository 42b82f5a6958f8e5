/*
 * Fills and updates a ProfileFilterModel from a position model: the profile type choices, the rail
 * material, the hot and cold rolled flags with their images, and the current rail profile in a
 * selection view. RebuildTarget builds new profile type and material view models whenever the
 * model or the target is replaced. OnSourceChanged then updates only the parts that depend on the
 * source property that changed. Which profile types are offered depends on the design code, and a
 * new design code refreshes that filter, recomputes the materials and may reset the rolled type.
 * The rolled type is read as bit flags through checkBit.
 */
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Rail;
using VALDEZO.Windows.Commands;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace VALDEZO.ViewModel
{
    public sealed partial class PositionProfileFilterController : AbstractModelPropertySynchronisationController<IPosition, ProfileFilterModel>
    {
        #region Private Fields

        /// <summary>
        /// Resource paths of the rolled-profile images. UpdateRolledImageSources picks the smooth
        /// or toothed pair according to the profile type.
        /// </summary>
        private const string TOOTH_HOT_SOURCE = "/VALDEZO.Windows.Commands;component/Images/Rail/HotRailTooth.png";
        private const string SMOOTH_HOT_SOURCE = "/VALDEZO.Windows.Commands;component/Images/Rail/HotRailSmooth.png";
        private const string TOOTH_COLD_SOURCE = "/VALDEZO.Windows.Commands;component/Images/Rail/ColdRailTooth.png";
        private const string SMOOTH_COLD_SOURCE = "/VALDEZO.Windows.Commands;component/Images/Rail/ColdRailSmooth.png";
        /// <summary>
        /// Created on first use and then reused, so every rebuilt ProfileTypeViewModel gets the
        /// same collection instance.
        /// </summary>
        private ObservableCollection<ERailProfileType> m_railProfileTypes;

        #endregion

        #region Constructors

        public PositionProfileFilterController(AbstractModelProvider<IPosition> sourceProvider, AbstractModelProvider<ProfileFilterModel> targetProvider)
            : base(sourceProvider, targetProvider)
        {
            if (CommandProvider.cmdCultureChange is NotifyPropertyChanged)
            {
                PropertyChangedEventManager.AddListener((NotifyPropertyChanged)CommandProvider.cmdCultureChange, this, "CurrentUICulture");
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Setting the view also selects the profile named by the model's rail. With no model, the
        /// view is stored but nothing is selected. Target must be set for both get and set.
        /// </summary>
        public System.ComponentModel.ICollectionView ProfileSelectionView
        {
            get { return this.Target.ProfileSelection.Input; }
            set
            {
                this.Target.ProfileSelection.Input = value;
                SelectRailProfile(value);
            }
        }

        #endregion

        #region Protected Overrides

        protected override void OnModelChanged()
        {
            this.RebuildTarget();
            base.OnModelChanged();
        }

        protected override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (typeof(PropertyChangedEventManager).IsAssignableFrom(managerType))
            {
                if (sender == CommandProvider.cmdCultureChange && this.Target != null)
                {
                    // The target rebuilds its localized texts before the event is reported as
                    // handled.
                    this.Target.RefreshLanguage();
                    return true;
                }
            }

            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        protected override void OnTargetChanged()
        {
            // The rolled type is reset before the rebuild, so the hot and cold flags built there
            // read the value after the reset.
            if (this.Model != null)
                SetRailRolledType();
            this.RebuildTarget();
            base.OnTargetChanged();
        }

        void SetRailRolledType()
        {
            // Under ETACN the rolled type is forced to the enum's default value; other design
            // codes keep their rolled type. Requires a non-null Model.
            if (this.Model.Common.DesignCode == EDesignCode.ETACN ||
                this.Model.Common.DesignCode == EDesignCode.ETACN ||
                this.Model.Common.DesignCode == EDesignCode.ETACN)
            {
                this.Model.Rail.RolledType = default(ERolledType);
            }
        }

        protected override void OnSourceChanged(IPosition sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "Common.DesignCode":
                    // Refresh runs OnProfileTypeFilter again under the new design code. The
                    // profile type and hot/cold inputs are then hidden.
                    this.Target.ProfileType.Input.View.Refresh();
                    this.Target.Material.Input.Items = this.RebuildRailMaterial();
                    SetRailRolledType();
                    this.Target.ProfileType.IsVisible = false;
                    this.Target.IsHotProfile.IsVisible = false;
                    this.Target.IsColdProfile.IsVisible = false;
                    this.UpdateRolledImages();
                    break;
                case "Rail.RolledType":
                    // Each flag is true when its bit is set in RolledType, so a value that holds
                    // both bits checks both boxes.
                    this.Target.IsHotProfile.Input = checkBit((int)this.Model.Rail.RolledType, (int)ERolledType.Hot);
                    this.Target.IsColdProfile.Input = checkBit((int)this.Model.Rail.RolledType, (int)ERolledType.Cold);
                    this.UpdateRolledImages();
                    break;
                case "Rail.RailProfileType": 
                    // The image pair follows the new profile type, and the material choices are
                    // recomputed for it.
                    this.UpdateRolledImageSources();
                    this.Target.Material.Input.Items = this.RebuildRailMaterial();
                    break;
                // Selects again, in the current view, the profile whose name matches the model's
                // rail profile.
                case "Rail.Profile": this.SelectRailProfile(this.ProfileSelectionView); break;
            }
        }

        #endregion

        #region Methods

        private void RebuildTarget()
        {
            // Does nothing until both Model and Target exist. Every call creates new input view
            // models, each preselected from the model's rail.
            if (this.Model != null && this.Target != null)
            {
                this.Target.ProfileType.Input = new ProfileTypeViewModel
                {
                    Items = this.RebuildProfileTypes(),
                    SelectedItem = this.Model.Rail.RailProfileType
                };
                var view = this.Target.ProfileType.Input.View;

                // The filter decides each item from the design code at the time it runs, and it
                // runs again on every View.Refresh.
                view.Filter += this.OnProfileTypeFilter;

                this.Target.ProfileType.IsVisible = false;

                this.Target.Material.Input = new MaterialViewModel
                {
                    Items = this.RebuildRailMaterial(),
                    SelectedItem = this.Model.Rail.Material
                };

                this.Target.IsHotProfile.Input = checkBit((int)this.Model.Rail.RolledType, (int)ERolledType.Hot);
                this.Target.IsHotProfile.IsVisible = false;
                this.Target.IsColdProfile.Input = checkBit((int)this.Model.Rail.RolledType, (int)ERolledType.Cold);
                this.Target.IsColdProfile.IsVisible = false;
                this.UpdateRolledImages();
            }
        }

        /// <summary>
        /// The list is built once and reused, in the order Smooth, Toothed (the former "no profile
        /// type" entry is Smooth).
        /// </summary>
        private ObservableCollection<ERailProfileType> RebuildProfileTypes()
        {
            if (this.m_railProfileTypes == null)
            {
                this.m_railProfileTypes = new ObservableCollection<ERailProfileType>();
                this.m_railProfileTypes.Add(ERailProfileType.Smooth);
                this.m_railProfileTypes.Add(ERailProfileType.Toothed);
            }
            return this.m_railProfileTypes;
        }

        private bool OnProfileTypeFilter(object item)
        {
            var model = this.Model;
            // Items arrive wrapped in ComboBoxItemViewModel, so the enum value is read from
            // Content. An item of any other type makes the cast throw.
            switch (((ComboBoxItemViewModel<ERailProfileType>)item).Content)
            {
                // Toothed only for DiBt; Smooth (which stands for "no profile type" under ETACN)
                // for all the remaining codes.
                case ERailProfileType.Smooth: return !object.Equals(model.Common.DesignCode, EDesignCode.DiBt);
                case ERailProfileType.Toothed: return object.Equals(model.Common.DesignCode, EDesignCode.DiBt);
                default: return !object.Equals(model.Common.DesignCode, EDesignCode.DiBt) && !object.Equals(model.Common.DesignCode, EDesignCode.ETACN) && !object.Equals(model.Common.DesignCode, EDesignCode.ETACN) && !object.Equals(model.Common.DesignCode, EDesignCode.ETACN);
            }
        }

        private void UpdateRolledImages()
        {
            // The image sources are refreshed from the profile type before their visibility is
            // set.
            UpdateRolledImageSources();

            this.Target.HotProfileImage.IsVisible = checkBit((int)this.Model.Rail.RolledType, (int)ERolledType.Hot) && false;
            this.Target.ColdProfileImage.IsVisible = checkBit((int)this.Model.Rail.RolledType, (int)ERolledType.Cold) && false;
        }

        private void UpdateRolledImageSources()
        {
            // Any profile type other than Smooth gets the toothed images.
            this.Target.HotProfileImage.Source = this.Model.Rail.RailProfileType == ERailProfileType.Smooth ? SMOOTH_HOT_SOURCE : TOOTH_HOT_SOURCE;
            this.Target.ColdProfileImage.Source = this.Model.Rail.RailProfileType == ERailProfileType.Smooth ? SMOOTH_COLD_SOURCE : TOOTH_COLD_SOURCE;
        }

        private void SelectRailProfile(ICollectionView view)
        {
            // Selection is skipped while no model is present.
            if (this.Model != null)
                SelectRailProfile(view.ThrowIfNull("view"), this.Model.Rail.Profil);
        }

        private void SelectRailProfile(ICollectionView view, string profileName)
        {
            // If no profile matches the name, MoveCurrentTo receives null and the view ends up
            // with no current item. Every source item must be an IRailProfile, or Cast throws.
            view.MoveCurrentTo(
                view.SourceCollection
                    .Cast<IRailProfile>()
                    .Where(p => string.Equals(p.Name, profileName))
                    .FirstOrDefault());
        }

        private bool checkBit(int value, int bit)
        {
            // True when every bit of bit is set in value. For value 3 and bit 2, 3 | 2 = 3 equals
            // value, so the result is true. For value 1 and bit 2, 1 | 2 = 3 differs, so it is
            // false. For bit 0 the result is always true.
            return value == (value | bit);
        }

        #endregion
    }
}
