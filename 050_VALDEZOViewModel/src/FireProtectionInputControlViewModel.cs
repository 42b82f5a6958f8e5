/*
 * Backs the fire protection input panel. The constructor fills two fixed option lists, and index
 * properties translate a list position to and from the enum values stored on
 * Position.FireProtection. Changing the resistance also refreshes the exposure field's visibility,
 * which is true only when the resistance is not None. While loaded, the view model is attached to
 * the ViewController. ModelPropertyChanged re-raises the derived properties when an IModel change
 * arrives.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using SellaVia.Common;

using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
    public class FireProtectionInputControlViewModel : ViewModelBase, IView
    {
        private ObservableCollection<EFireResistance> m_FireResistanceCollection = new ObservableCollection<EFireResistance>();
        private ObservableCollection<EFireExposure> m_FireExposureCollection = new ObservableCollection<EFireExposure>();

        public FireProtectionInputControlViewModel()
            : base()
        {
            fillFireResistanceCollection();
            fillFireExposureCollection();
        }

        #region FireProtection
        public String FireProtection_Header => Resources.FireProtectionResource.FireProtection;

        public String FireResistance_Description => Resources.FireProtectionResource.FireResistance;

        public ObservableCollection<EFireResistance> FireResistance_List => m_FireResistanceCollection;

        public int FireResistance_Index
        {
            // IndexOf returns -1 when the stored resistance is not one of the three listed values.
            get { return m_FireResistanceCollection.IndexOf(Position.FireProtection.FireResistance); }
            set
            {
                // Positions rejected by isValidIndex are ignored without any event. For example,
                // index 1 stores F90, because the list order is None, F90, F60.
                if (isValidIndex(value, m_FireResistanceCollection))
                {
                    Position.FireProtection.FireResistance = m_FireResistanceCollection[value];

                    firePropertyChangedEvent("FireResistance_Index");
                    // Visibility is derived from the resistance, so it has to be re-raised
                    // whenever the resistance changes.
                    firePropertyChangedEvent("FireExposure_Visibility");
                }
            }
        }

        public String FireExposure_Description => Resources.FireProtectionResource.FireExposure;

        public ObservableCollection<EFireExposure> FireExposure_List => m_FireExposureCollection;

        public int FireExposure_Index
        {
            get { return m_FireExposureCollection.IndexOf(Position.FireProtection.FireExposure); }
            set
            {
                if(isValidIndex(value, m_FireExposureCollection))
                {
                    // Following the fill order, index 0 maps to ThreeSidedFireExposure, 1 to
                    // OneSidedFireExposure and 2 to FourSidedFireExposure.
                    Position.FireProtection.FireExposure = m_FireExposureCollection[value];

                    firePropertyChangedEvent("FireExposure_Index");
                }
            }
        }

        public Boolean FireExposure_Visibility => Position.FireProtection.FireResistance != EFireResistance.None;

        public String Width_Description => Resources.FireProtectionResource.Width;

        #endregion

        #region IView member
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the IModel notification is handled. All three derived values read Position, so
            // they are refreshed together.
            if (e.PropertyName == "IModel")
            {
                firePropertyChangedEvent(nameof(FireExposure_Visibility));

                firePropertyChangedEvent(nameof(FireResistance_Index));
                firePropertyChangedEvent(nameof(FireExposure_Index));
            }
        }
        #endregion

        #region Hanlde methods
        protected internal override void OnLoaded()
        {
            // Attaching here and detaching on unload keeps the registration paired with the view's
            // loaded lifetime; both steps are skipped when there is no controller.
            if (this.ViewController != null)
                this.ViewController.Attach(this);
        }

        protected internal override void OnUnLoaded()
        {
            if (this.ViewController != null)
                this.ViewController.Detach(this);
        }

        private void fillFireResistanceCollection()
        {
            // Clearing first means a repeated fill does not duplicate entries. The Add order fixes
            // the index each value gets, which the index properties rely on.
            m_FireResistanceCollection.Clear();

            m_FireResistanceCollection.Add(EFireResistance.None);
            m_FireResistanceCollection.Add(EFireResistance.F90);
            m_FireResistanceCollection.Add(EFireResistance.F60);
        }

        private void fillFireExposureCollection()
        {
            m_FireExposureCollection.Clear();

            m_FireExposureCollection.Add(EFireExposure.ThreeSidedFireExposure);
            m_FireExposureCollection.Add(EFireExposure.OneSidedFireExposure);
            m_FireExposureCollection.Add(EFireExposure.FourSidedFireExposure);
        }
        #endregion
    }
}
