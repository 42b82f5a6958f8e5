using System.ComponentModel;
namespace VALDEZO.Contracts
{
    /// <summary>
    /// Schnittstelle für Messungseigenschaften, die in fester Einheit angegeben werden
    /// </summary>
    [TypeConverter(typeof(MeasurementPropertyConverter))]
    public interface IMeasurementProperty : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Wert der Messung in SI-Einheit
        /// </summary>
        double ValueSI { get; set; }
    }
}
