/*
 * Builds the combo-box view models for bolt choices by filling each list from an enum. Each method
 * creates its view model, then copies every member of the enum into a new ObservableCollection in
 * declaration order. The collection is then assigned to Items, so the list order follows the
 * enum's order.
 */
using System.Collections.ObjectModel;
using System;

namespace VALDEZO.ViewModel.Bolt
{
    /// <summary>
    /// Erstellung der ViewModels für die Kombinationsboxen der verschiedenen Dübelklassen.
    /// </summary>
    internal sealed class BoltViewModelFactory
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public BoltViewModelFactory()
        {
        }

        /// <summary>
        /// Erstellt die Combobox für die verschiedenen Schraubenklassen.
        /// </summary>
        /// <returns>View-Model der Combobox.</returns>
        public StrengthClassViewModel CreateStrengthClassComboBox()
        {
            var viewModel = new StrengthClassViewModel();
            var collectionBoltClass = new ObservableCollection<Contracts.EBoltStrengthClass>();

            foreach(Contracts.EBoltStrengthClass value in Enum.GetValues(typeof(Contracts.EBoltStrengthClass)))
            {
                collectionBoltClass.Add(value);
            }

            viewModel.Items = collectionBoltClass;

            return viewModel;
        }

        public MaterialViewModel CreateMaterialComboBox()
        {
            var viewModel = new MaterialViewModel();

            var collectionMaterial = new ObservableCollection<Contracts.EBoltMaterial>();

            foreach (Contracts.EBoltMaterial value in Enum.GetValues(typeof(Contracts.EBoltMaterial)))
            {
                collectionMaterial.Add(value);
            }

            // A2 is removed after the loop, so the other materials keep their enum order.
            // MaterialViewModel still maps A2 to a text, but A2 is never offered as a choice here.
            collectionMaterial.Remove(Contracts.EBoltMaterial.A2);

            viewModel.Items = collectionMaterial;

            return viewModel;
        }
    }
}
