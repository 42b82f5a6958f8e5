/*
 * A contract for a view model that holds a list of measurements, the unit used to display them and
 * the selected measurement. Changes are reported through INotifyPropertyChanged. The type
 * parameter only has to derive from MeasurementBase.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SellaVia.Measurement;

namespace FentaVan.WPF.Controls.Measurement
{
    public interface IMeasurementCollectionViewModel<MeasurementType> : IViewModel, INotifyPropertyChanged
        where MeasurementType : MeasurementBase
    {
        /// <summary>
        /// Коллекция элементов.
        /// </summary>
        IEnumerable<MeasurementType> Items { get; set; }

        /// <summary>
        /// Единицы измерения.
        /// </summary>
        MeasurementUnit<MeasurementType> Unit { get; set; }

        /// <summary>
        /// Выбранный элемент.
        /// </summary>
        MeasurementType SelectedItem { get; set; }
    }
}
