/*
 * Bolt settings: Linear measurement properties, enum material and strength class, flags and a
 * double degree of restraint. Edits raise change notifications before and after, and the object
 * serializes through IDataXMLValues.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IPositionBolt : INotifyPropertyChanging,
        INotifyPropertyChanged,
        IDataXMLValues
    {
        #region Properties

        /// <summary>
        /// Measurement properties have no setter, so a value is changed inside the returned
        /// IMeasurementProperty rather than by replacing it.
        /// </summary>
        IMeasurementProperty<SellaVia.Measurement.Linear> Diameter { get; }
        IMeasurementProperty<SellaVia.Measurement.Linear> Length { get; }
        /// <summary>
        /// The flag and ClampingLength below are independent members; how the flag affects the
        /// length is left to implementations.
        /// </summary>
        bool IsClampingLength { get; set; }
        IMeasurementProperty<SellaVia.Measurement.Linear> ClampingLength { get; }
        EBoltMaterial Material { get; set; }
        EBoltStrengthClass StrengthClass { get; set; }
        bool IsStandOffFixing { get; set; }
        IMeasurementProperty<SellaVia.Measurement.Linear> LeverArm { get; }
        double DegreeOfRestraint { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Gibt an ob die Bolteigenschaften identisch sind.
        /// </summary>
        /// <param name="obj">Zu prüfendes Boltobjekt.</param>
        /// <returns>True wenn Bolteigenschaften gleich sind..</returns>
        bool Equals(IPositionBolt obj);

        #endregion
    }
}
