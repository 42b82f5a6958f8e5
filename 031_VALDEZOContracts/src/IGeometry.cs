/*
 * Component geometry: thickness, back cover, six edge flags with matching Linear distances, and
 * rail pair settings. Measured values are get-only IMeasurementProperty objects; flags are
 * settable bools.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IGeometry : INotifyPropertyChanging, INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Linear> ComponentThickness { get; }
        /// <summary>
        /// Each Edge flag has a same-named lowercase distance below, such as EdgeC11 and c11. The
        /// flags are declared in a different order from the distances.
        /// </summary>
        bool EdgeC21 { get; set; }
        bool EdgeC22 { get; set; }
        bool EdgeE1 { get; set; }
        bool EdgeE2 { get; set; }
        bool EdgeC11 { get; set; }
        bool EdgeC12 { get; set; }

        IMeasurementProperty<Linear> c11 { get; }
        IMeasurementProperty<Linear> c12 { get; }
        IMeasurementProperty<Linear> c21 { get; }
        IMeasurementProperty<Linear> c22 { get; }
        IMeasurementProperty<Linear> e1 { get;}
        IMeasurementProperty<Linear> e2 { get;}

        bool RailPairUsed { get; set; }
        IMeasurementProperty<Linear> RailPairMargin { get; }

        IMeasurementProperty<Linear> ConcreteCoverBack { get; }
        /// <summary>
        /// Typed Equals overload, as in IFireProtection and ILoads.
        /// </summary>
        bool Equals(IGeometry obj);
    }
}
