using System.ComponentModel;

using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Bracket load made of three forces and three moments, each with its own unit.
    /// </summary>
    public interface IBracketLoad : INotifyPropertyChanged
    {
        /// <summary>
        /// Horizontal load, distance direction
        /// </summary>
        IMeasurementProperty<Pointload> Fx { get; }

        /// <summary>
        /// Shear force, length direction
        /// </summary>
        IMeasurementProperty<Pointload> Fy { get; }

        /// <summary>
        /// Normal force
        /// </summary>
        IMeasurementProperty<Pointload> Fz { get; }

        /// <summary>
        /// Moment, distance direction.
        /// </summary>
        IMeasurementProperty<PointMoment> Mx { get; }

        /// <summary>
        /// Moment, length direction.
        /// </summary>
        IMeasurementProperty<PointMoment> My { get; }

        /// <summary>
        /// Moment, shear direction.
        /// </summary>
        IMeasurementProperty<PointMoment> Mz { get; }
    }
}
