using FentaVan.Extensions;
using VALDEZO.BusinessModel;
using VALDEZO.Contracts;
using System;
using System.ComponentModel;
using System.Linq;

namespace VALDEZO.ViewModel
{
    /// <summary>
    /// Keeps the bolt material combo box consistent with the chosen channel material: when the
    /// channel material changes, a matching bolt material is selected unless an allowed one is
    /// already chosen.
    /// </summary>
    public sealed class RailMaterialBoltMaterialSynchronizer
    {
        readonly ComboBoxViewModel<ERailMaterial> m_cbxRailMaterial;
        readonly ComboBoxViewModel<EBoltMaterial> m_cbxBoltMaterial;
        readonly PropertyChangedListener<ComboBoxViewModel<ERailMaterial>> m_railMaterialListener;

        public RailMaterialBoltMaterialSynchronizer(ComboBoxViewModel<ERailMaterial> railMaterial, ComboBoxViewModel<EBoltMaterial> boltMaterial)
        {
            m_cbxRailMaterial = railMaterial.ThrowIfNull("railMaterial");
            m_cbxBoltMaterial = boltMaterial.ThrowIfNull("boltMaterial");

            // The listener is held in a field so it lives as long as this synchronizer and keeps
            // receiving SelectedItem changes.
            m_railMaterialListener = new PropertyChangedListener<ComboBoxViewModel<ERailMaterial>>(m_cbxRailMaterial, true);
            m_railMaterialListener.RegisterCallback("SelectedItem", this.OnRailMaterialChanged);
        }

        public ComboBoxViewModel<ERailMaterial> RailMaterial
        {
            get { return m_cbxRailMaterial; }
        }

        public ComboBoxViewModel<EBoltMaterial> BoltMaterial
        {
            get { return m_cbxBoltMaterial; }
        }


        void OnRailMaterialChanged(ComboBoxViewModel<ERailMaterial> sender, PropertyChangedEventArgs args)
        {
            switch (sender.ThrowIfNull("sender").SelectedItem)
            {
                case ERailMaterial.D4: // Für Schiene D4 werden die A2-Schrauben zur Auswahl gestellt
                    // A2 and no material are both accepted for a D4 channel; any other bolt
                    // material is replaced by A2.
                    setBoltMaterialIfNot(EBoltMaterial.A2, EBoltMaterial.A2, EBoltMaterial.None);
                    break;
                case ERailMaterial.A2: // Für Schiene A2 (angezeigt als nichtrostender Stahl A4) werden die A4-Schrauben zur Auswahl gestellt
                    setBoltMaterialIfNot(EBoltMaterial.A4, EBoltMaterial.A4);
                    break;
                case ERailMaterial.HCR: // Für Schiene HCR werden die HCR-Schrauben zur Auswahl gestellt
                    setBoltMaterialIfNot(EBoltMaterial.HCR, EBoltMaterial.HCR);
                    break;
                case ERailMaterial.A4: // Für Schiene A4 werden die A4-Schrauben zur Auswahl gestellt
                    setBoltMaterialIfNot(EBoltMaterial.A4, EBoltMaterial.A4);
                    break;
            }
        }

        /// <summary>
        /// newValue is set only when the current selection is not one of ifNotValues; a null list
        /// always overwrites. A user's valid choice therefore survives repeated channel material
        /// changes.
        /// </summary>
        void setBoltMaterialIfNot(EBoltMaterial newValue, params EBoltMaterial[] ifNotValues)
        {
            if (this.BoltMaterial == null)
                throw new InvalidOperationException();

            var shouldSet = true;
            if (ifNotValues != null)
                shouldSet = !ifNotValues.Contains(this.BoltMaterial.SelectedItem);

            if (shouldSet)
                this.BoltMaterial.SelectedItem = newValue;
        }
    }
}
