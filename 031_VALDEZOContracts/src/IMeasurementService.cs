/*
 * Central display-unit settings, with one MeasurementUnit property per kind of quantity, plus
 * formatting through IMeasurementFormatProvider. Unit changes can be observed through
 * PropertyChanged or through attached IMeasurementServiceListener objects.
 * MainLinearUnitRoundingValue has no setter.
 */
using SellaVia.Measurement;
using SellaVia.Common;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Enthält einheitliche Angaben für alle Messwerte.
    /// </summary>
    public interface IMeasurementService : IMeasurementBaseService,
        IAttachableService<IMeasurementServiceListener>, IService,
        IMeasurementFormatProvider, INotifyPropertyChanged
    {
        #region Properties
        MeasurementUnit<Linear> MainLinearUnit { get; set; }
        double MainLinearUnitRoundingValue { get; }
        MeasurementUnit<Lineload> MainLineloadUnit { get; set; }
        MeasurementUnit<Pointload> MainPointloadUnit { get; set; }
        MeasurementUnit<Linear> RailLinearUnit { get; set; }
        MeasurementUnit<Linear> BoltLinearUnit { get; set; }
        MeasurementUnit<PointMoment> MainPointMomentUnit { get; set; }
        MeasurementUnit<Surface> MainSurfaceUnit { get; set; }
        #endregion
    }
}
