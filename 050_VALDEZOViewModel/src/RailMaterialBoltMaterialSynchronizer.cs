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
                case ERailMaterial.D4: // Für Rail 16Mo3 werden die Q/T Schrauben zur Auswahl gestellt
                    // Q_T and BLANK are both accepted for 16Mo3; only any other bolt material is
                    // replaced by Q_T.
                    setBoltMaterialIfNot(EBoltMaterial.A2, EBoltMaterial.A2, EBoltMaterial.None);
                    break;
                case ERailMaterial.A2: // Für Rail Schmideberg werden die 6D Schrauben zur Auswahl gestellt
                    setBoltMaterialIfNot(EBoltMaterial.A4, EBoltMaterial.A4);
                    break;
                case ERailMaterial.HCR: // Für Rail Crossley werden die 4.6 ZE Schrauben zur Auswahl gestellt
                    setBoltMaterialIfNot(EBoltMaterial.GV, EBoltMaterial.GV);
                    break;
                case ERailMaterial.A4: // Für Rail Crossley Spezial werden die 13Mo4 ZE Schrauben zur Auswahl gestellt
                    setBoltMaterialIfNot(EBoltMaterial.HCR, EBoltMaterial.HCR);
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

            var b = true;
            if (ifNotValues != null)
                b = !ifNotValues.Contains(this.BoltMaterial.SelectedItem);

            if (b)
                this.BoltMaterial.SelectedItem = newValue;
        }
    }
}
