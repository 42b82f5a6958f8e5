/*
 * Describes one reinforcement setting. It raises change notifications before and after edits and
 * takes part in XML value handling through IDataXMLValues. Type, GammaMs and FykIsEditable are
 * settable, while Diameter, Fyk and TFix are read-only measurement properties.
 */
using SellaVia.Data;
using SellaVia.Data.Xml.Settings;
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IReinforcement : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        EReinforcementType Type { get; set; }
        IMeasurementProperty<Linear> Diameter { get; }
        IMeasurementProperty<Distributedload> Fyk { get; }
        double GammaMs { get; set; }
        bool FykIsEditable { get; set; }
        IMeasurementProperty<Linear> TFix { get; }
        /// <summary>
        /// This overload takes an IReinforcement and does not replace object.Equals. Code that uses
        /// default equality, such as most collections, still calls the object overload.
        /// </summary>
        bool Equals(IReinforcement obj);
    }
}
