/*
 * Edits a custom rail: the base channel profile chosen from a list and the effective embedment
 * depth hef, shown in the current main linear unit. Callers supply Properties, Profiles and
 * MeasurementService. The profile list is wrapped in its default collection view, whose current
 * item is kept in step with Properties.BaseProfile in both directions. Selecting an item writes
 * its name into Properties, and a BaseProfile change on Properties moves the view's current item.
 * Other changes on Properties are relayed as PropertyChanged, with hef renamed to Hef. Properties
 * must be set before Profiles, because the Profiles setter reads Properties.BaseProfile.
 */
using FentaVan.Formula;
using SellaVia.Measurement;
using VALDEZO.BusinessModel.Synchronisation;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace VALDEZO.ViewModel
{
    public class CustomRailInputViewModel : ViewModelBase, IMeasurementServiceListener
    {
        IMeasurementService m_measurementService;
        IEnumerable<IRailProfile> m_profiles;
        ICollectionView m_baseProfiles;
        ICustomRailProperties m_properties;
        /// <summary>
        /// One instance, created with the view model and never replaced; HefOperand always returns
        /// this same object.
        /// </summary>
        readonly VarnameOperand m_hefOperand = new VarnameOperand { Name = "h", Index = "ef" };

        public string CustomRail_Header { get { return RailResource.CustomRail; } }
        public string Preselection_Description { get { return RailResource.PreselectionOfChannelProfile; } }
        public string Hef_Description { get { return RailResource.EffEmbedmentDepth; } }

        /// <summary>
        /// Wraps the main unit's symbol in brackets, so a symbol of mm gives "[mm]"; empty while no
        /// measurement service is attached.
        /// </summary>
        public string MainLinearUnit
        {
            get
            {
                if (MeasurementService == null)
                    return string.Empty;
                else
                    return string.Format("[{0}]", ((MeasurementUnit)MeasurementService.MainLinearUnit).Symbol);
            }
        }

        public string BaseProfile
        {
            get { return this.Properties.BaseProfile; }
            set { this.Properties.BaseProfile = value; }
        }

        public ICollectionView BaseProfiles
        {
            get { return m_baseProfiles; }
            // Moves the CurrentChanged handler from the old view to the new one, so only the view
            // held now can write a selection into Properties.
            protected set
            {
                if (value != m_baseProfiles)
                {
                    if (m_baseProfiles != null)
                        m_baseProfiles.CurrentChanged -= OnBaseProfileChanged;

                    m_baseProfiles = value;

                    if (m_baseProfiles != null)
                        m_baseProfiles.CurrentChanged += OnBaseProfileChanged;

                    firePropertyChangedEvent("BaseProfiles");
                }
            }
        }
        public VarnameOperand HefOperand
        {
            get { return m_hefOperand; }
        }

        /// <summary>
        /// Text of hef converted to the main linear unit; empty when either Properties or the
        /// measurement service is missing.
        /// </summary>
        public string Hef
        {
            get
            {
                if (this.Properties == null)
                    return string.Empty;
                else if (MeasurementService == null)
                    return string.Empty;
                else 
                    return this.Properties.hef.ToString(MeasurementService.MainLinearUnit);
            }
            set
            {
                double v = 0.0;
                // Text that does not parse is ignored and hef keeps its value. A parsed number is
                // stored in the main linear unit, so "12.5" sets hef to 12.5 of that unit whatever
                // unit hef used before.
                if (double.TryParse(value, out v))
                    this.Properties.hef[MeasurementService.MainLinearUnit] = v;
            }
        }

        /// <summary>
        /// Moves the PropertyChanged handler to the new object and selects its base profile in the
        /// current view. The empty name then tells bindings that every property may have changed,
        /// since BaseProfile and Hef both read from this object.
        /// </summary>
        public ICustomRailProperties Properties 
        { 
            get { return m_properties; }
            set 
            {
                if (value != m_properties)
                {
                    if (m_properties != null)
                        m_properties.PropertyChanged -= OnPropertiesChanged;

                    m_properties = value;

                    if (m_properties != null)
                    {
                        m_properties.PropertyChanged += OnPropertiesChanged;
                        updateRailProfile(m_baseProfiles, value.BaseProfile);
                    }

                    firePropertyChangedEvent(string.Empty);
                }
            }
        }
        
        public IEnumerable<IRailProfile> Profiles 
        {
            get { return m_profiles; }
            set
            {
                if (value != m_profiles)
                {
                    m_profiles = value;
                    firePropertyChangedEvent("Profiles");
                    // The view is positioned before BaseProfiles is assigned, so a newly created
                    // view's selection does not run OnBaseProfileChanged and write the name back
                    // into Properties.
                    var view = CollectionViewSource.GetDefaultView(value);
                    updateRailProfile(view, this.Properties.BaseProfile);
                    this.BaseProfiles = view;
                }
            }
        }

        /// <summary>
        /// Detaches from the old service and attaches to the new one, so unit callbacks come only
        /// from the service in use. MainLinearUnit is raised as well, because its text depends on
        /// which service is set.
        /// </summary>
        public IMeasurementService MeasurementService 
        {
            get { return m_measurementService; }
            set 
            {
                if (value != m_measurementService)
                {
                    if (m_measurementService != null)
                        m_measurementService.detach(this);

                    m_measurementService = value;

                    if (m_measurementService != null)
                        m_measurementService.attach(this);

                    firePropertyChangedEvent("MeasurementService");
                    firePropertyChangedEvent("MainLinearUnit");
                }
            }
        }

        /// <summary>
        /// Only a change of the main linear unit matters here. Hef and the unit label are both
        /// re-raised so that they display in the new unit.
        /// </summary>
        public void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            if (string.Equals(propertyName, "MainLinearUnit"))
            {
                this.firePropertyChangedEvent("Hef");
                this.firePropertyChangedEvent("MainLinearUnit");
            }
        }

        void OnPropertiesChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "BaseProfile": updateRailProfile(m_baseProfiles, this.Properties.BaseProfile); break;
                case "hef": this.firePropertyChangedEvent("Hef"); break;
                default: this.firePropertyChangedEvent(e.PropertyName); break;
            }
        }

        /// <summary>
        /// A null current item, meaning nothing is selected, leaves BaseProfile as it is. Any
        /// selected item must be an IRailProfile.
        /// </summary>
        void OnBaseProfileChanged(object sender, EventArgs e)
        {
            if (m_baseProfiles.CurrentItem != null)
                this.Properties.BaseProfile = ((IRailProfile)m_baseProfiles.CurrentItem).Name;
        }

        /// <summary>
        /// Makes the profile whose Name equals profileName the current item. If nothing matches,
        /// FirstOrDefault yields null and the view ends up with no current item. A null view is
        /// ignored.
        /// </summary>
        protected void updateRailProfile(ICollectionView view, string profileName)
        {
            if (view != null)
            {
                view.MoveCurrentTo(
                    view.SourceCollection
                        .Cast<IRailProfile>()
                        .Where(p => string.Equals(p.Name, profileName))
                        .FirstOrDefault());
            }
        }

    }
}
