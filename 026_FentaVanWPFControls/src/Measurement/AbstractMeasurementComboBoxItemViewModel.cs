using SellaVia.Measurement;
using System.ComponentModel;

namespace FentaVan.WPF.Controls.Measurement
{
    /// <summary>
    /// View model объекта MeasurementComboBoxItem, который умеет отображать
    /// элементы с разными формматами отображения.
    /// </summary>
    public abstract class AbstractMeasurementComboBoxItemViewModel : AbstractComboBoxItemViewModel
    {
        /// <summary>
        /// Получает в разных единицах отображения одинаковые значения.
        /// </summary>
        public abstract string DisplayText
        { get; }

        /// <summary>
        /// Получает основной элемент.
        /// </summary>
        public new MeasurementBase Content
        {
            // The base content is cast to MeasurementBase; content of any other non-null type
            // throws on read.
            get { return (MeasurementBase)base.Content;  }
            set
            {
                base.Content = value;
            }
        }

        /// <summary>
        /// Получает единицы измерения.
        /// </summary>
        public MeasurementUnit Unit
        {
            get { return m_unit;  }
            set 
            {
                // Assigning the same unit raises nothing.
                if (m_unit != value)
                {
                    m_unit = value;
                    // An empty property name tells WPF that every property changed, so
                    // DisplayText, which depends on Unit, is read again too.
                    firePropertyChangedEvent(m_unitArgs);
                }
            }
        }
        /// <summary>
        /// A single args instance is shared by all items because it is never modified.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_unitArgs = new PropertyChangedEventArgs(string.Empty);
        private MeasurementUnit m_unit;
    }

    /// <summary>
    /// View model объекта MeasurementComboBoxItem  с типом измерения, 
    /// который умеет отображать элементы с разными формматами отображения.
    /// </summary>
    /// <remarks>Не работает напрямую с полем Content, для него соответствующее
    /// свойство генерик-типа.</remarks>
    public class MeasurementComboBoxItemViewModel<MeasurementType> : AbstractMeasurementComboBoxItemViewModel
        where MeasurementType : MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>, new()
    {
        /// <summary>
        /// Получает основной элемент.
        /// </summary>
        public new MeasurementType Content
        {
            get { return (MeasurementType)base.Content; }
            set
            {
                base.Content = value;
            }
        }

        /// <summary>
        /// Получает единицы измерения.
        /// </summary>
        public new MeasurementUnit<MeasurementType> Unit
        {
            // The base Unit is cast back to the generic unit type; a unit of another measurement
            // type throws on read.
            get { return (MeasurementUnit<MeasurementType>)base.Unit; }
            set
            {
                base.Unit = value;
            }
        }

        #region AbstractMeasurementComboBoxItemViewModel members

        /// <summary>
        /// Получает в разных единицах отображения одинаковые значения.
        /// </summary>
        public override string DisplayText
        {
            // This is recomputed on each read. Bindings refresh it through the empty-name
            // notification raised by Unit changes.
            get { return Content.Value(Unit).ToString(); }
        }

        #endregion
    }
}
