/*
 * Rail settings: profile, type, rolled type and material enums, a profile name, and measurement
 * properties for length, manual hNom and angle. Edits raise change notifications before and after,
 * and the object serializes through IDataXMLValues.
 */
using SellaVia.Data;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IPositionRail : INotifyPropertyChanging,
        INotifyPropertyChanged,
        IDataXMLValues
    {
        #region Properties

        bool IsCustomRail { get; set; }

        ICustomRailProperties CustomRailProperties { get; }

        ERailProfileType RailProfileType { get; set; }
        ERailType RailType { get; set; }
        ERolledType RolledType { get; set; }
        ERailMaterial Material { get; set; }
        string Profil { get; set; }
        IMeasurementProperty<SellaVia.Measurement.Linear> Length { get; }
        /// <summary>
        /// Each Is... flag pairs with a value (ManualhNom, CustomAnchorCount,
        /// CustomRailProperties), and the interface does not say whether that value counts while
        /// the flag is false.
        /// </summary>
        bool IsManualhNom { get; set; }
        IMeasurementProperty<SellaVia.Measurement.Linear> ManualhNom { get; }
        IMeasurementProperty<SellaVia.Measurement.Degree> Angle {  get; }
        bool IsStandardLength { get; set; }
        bool IsCustomAnchorCount { get; set; }
        int CustomAnchorCount { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gibt an ob die Schieneneigenschaften identisch sind.
        /// </summary>
        /// <param name="obj">Zu prüfendes Schienenobjekt.</param>
        /// <returns>True wenn Schieneneigenschaften gleich sind..</returns>
        bool Equals(IPositionRail obj);

        #endregion
    }
}
