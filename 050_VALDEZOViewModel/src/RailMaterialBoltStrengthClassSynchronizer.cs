/*
 * Keeps a bolt strength class choice consistent with a rail material choice. The constructor takes
 * both combo boxes, checks them for null, and registers a callback for SelectedItem changes on the
 * rail material. When the rail material becomes D4, HCR or A4, the bolt strength class is replaced
 * by the matching class, unless it already holds one that is accepted for that material. Any other
 * rail material leaves the bolt choice untouched.
 */
using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.ViewModel
{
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
            // The sender is the rail material combo box. Only its new SelectedItem decides which
            // class applies.
            switch (sender.ThrowIfNull("sender").SelectedItem)
            {
                case ERailMaterial.D4: // Für Schiene D4 werden die Schrauben 8.8 zur Auswahl gestellt
                    setBoltStrengthClassIfNot(EBoltStrengthClass.BSC8_8, EBoltStrengthClass.BSC8_8, EBoltStrengthClass.BSC8_8);
                    break;
                case ERailMaterial.HCR: // Für Schiene HCR werden die Schrauben HCR-50 zur Auswahl gestellt
                    setBoltStrengthClassIfNot(EBoltStrengthClass.BSCHCR_50, EBoltStrengthClass.BSCHCR_50);
                    break;
                case ERailMaterial.A4: // Für Schiene A4 werden die Schrauben A4-50 und A4-70 zur Auswahl gestellt
                    // A4-70 is also accepted for an A4 channel; any other class becomes A4-50.
                    setBoltStrengthClassIfNot(EBoltStrengthClass.BSCA4_50, EBoltStrengthClass.BSCA4_50, EBoltStrengthClass.BSCA4_70);
                    break;
            }
        }

        /// <summary>
        /// Sets newValue only when the current selection is none of ifNotValues. For an A4 rail, a
        /// current A4-70 stays, while 8.8 becomes A4-50. Passing no accepted values gives an empty
        /// array, so newValue is then always set.
        /// </summary>
        void setBoltStrengthClassIfNot(EBoltStrengthClass newValue, params EBoltStrengthClass[] ifNotValues)
        {
            if (this.BoltStrengthClass == null)
                throw new InvalidOperationException();

            var shouldSet = true;
            if (ifNotValues != null)
                shouldSet = !ifNotValues.Contains(this.BoltStrengthClass.SelectedItem);

            if (shouldSet)
                this.BoltStrengthClass.SelectedItem = newValue;
        }
    }
}
