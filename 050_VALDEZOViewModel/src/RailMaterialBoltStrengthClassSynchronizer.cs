using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Older variant that matches the bolt strength class instead of the bolt material; same
    /// pattern as RailMaterialBoltMaterialSynchronizer.
    /// </summary>
    [Obsolete("Es soll das Material, nicht die Festigkeitsklasse synchronisiert werden.")]
    sealed class RailMaterialBoltStrengthClassSynchronizer
    {
        readonly ComboBoxViewModel<ERailMaterial> m_cbxRailMaterial;
        readonly ComboBoxViewModel<EBoltStrengthClass> m_cbxBoltStrengthClass;
        readonly PropertyChangedListener<ComboBoxViewModel<ERailMaterial>> m_railMaterialListener;

        public RailMaterialBoltStrengthClassSynchronizer(ComboBoxViewModel<ERailMaterial> railMaterial, ComboBoxViewModel<EBoltStrengthClass> boltMaterial)
        {
            m_cbxRailMaterial = railMaterial.ThrowIfNull("railMaterial");
            m_cbxBoltStrengthClass = boltMaterial.ThrowIfNull("boltMaterial");

            m_railMaterialListener = new PropertyChangedListener<ComboBoxViewModel<ERailMaterial>>(m_cbxRailMaterial, true);
            m_railMaterialListener.RegisterCallback("SelectedItem", this.OnRailMaterialChanged);
        }

        public ComboBoxViewModel<ERailMaterial> RailMaterial
        {
            get { return m_cbxRailMaterial; }
        }

        public ComboBoxViewModel<EBoltStrengthClass> BoltStrengthClass
        {
            get { return m_cbxBoltStrengthClass; }
        }


        void OnRailMaterialChanged(ComboBoxViewModel<ERailMaterial> sender, PropertyChangedEventArgs args)
        {
            switch (sender.ThrowIfNull("sender").SelectedItem)
            {
                case ERailMaterial.D4: // Für Rail 16Mo3 werden die Q/T Schrauben zur Auswahl gestellt
                    // Rail8 counts as acceptable next to Q_T, so it is not replaced.
                    setBoltStrengthClassIfNot(EBoltStrengthClass.BSC8_8, EBoltStrengthClass.BSC8_8, EBoltStrengthClass.BSC8_8);
                    break;
                case ERailMaterial.HCR: // Für Rail Crossley werden die 4.6 ZE Schrauben zur Auswahl gestellt
                    // G520 is also accepted for Crossley; any other class becomes G460.
                    setBoltStrengthClassIfNot(EBoltStrengthClass.BSC4_6, EBoltStrengthClass.BSC4_6, EBoltStrengthClass.BSC8_8);
                    break;
                case ERailMaterial.A4: // Für Rail Crossley Spezial werden die 13Mo4 ZE Schrauben zur Auswahl gestellt
                    setBoltStrengthClassIfNot(EBoltStrengthClass.BSC8_8, EBoltStrengthClass.BSC8_8);
                    break;
            }
        }

        /// <summary>
        /// Sets newValue only when the current class is not in ifNotValues; with a null list it
        /// always sets. Throws if no strength class combo box exists.
        /// </summary>
        void setBoltStrengthClassIfNot(EBoltStrengthClass newValue, params EBoltStrengthClass[] ifNotValues)
        {
            if (this.BoltStrengthClass == null)
                throw new InvalidOperationException();

            var b = true;
            if (ifNotValues != null)
                b = !ifNotValues.Contains(this.BoltStrengthClass.SelectedItem);

            if (b)
                this.BoltStrengthClass.SelectedItem = newValue;
        }
    }
}
