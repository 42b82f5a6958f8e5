using System.ComponentModel;

using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Base geometry of a bracket; each value is a measurement property that carries its own unit.
    /// </summary>
    public interface IBracketGeometry : INotifyPropertyChanged
	{
        /// <summary>
        /// Web height.
        /// </summary>
        IMeasurementProperty<Linear> Height { get; }

        /// <summary>
        /// Web width.
        /// </summary>
        IMeasurementProperty<Linear> Width { get; }

        /// <summary>
        /// Thickness t
        /// </summary>
        IMeasurementProperty<Linear> Thickness { get; }

        /// <summary>
        /// Number of bolts.
        /// </summary>
        int NumberOfBolts { get; set; }

        /// <summary>
        /// Distance between each bolt.
        /// </summary>
        IMeasurementProperty<Linear> BoltSpacing { get; }
	}

    /// <summary>
    /// Front-end bracket geometry, which adds distances to the channel and to the load.
    /// </summary>
    public interface IBracketGeometryFrontEnd : IBracketGeometry, INotifyPropertyChanged
    {
        /// <summary>
        /// Distance from the bracket to the top of the channel.
        /// </summary>
        IMeasurementProperty<Linear> DistanceBracketTopChannel { get; }

        /// <summary>
        /// Rail channel spacing e
        /// </summary>
        IMeasurementProperty<Linear> WebSpacing { get; }

        /// <summary>
        /// Distance from top of the channel to the load.
        /// </summary>
        IMeasurementProperty<Linear> DistanceBracketTopLoad { get; }

        /// <summary>
        /// Distance of the concrete-surface to the load.
        /// </summary>
        IMeasurementProperty<Linear> DistanceConcreteSurfaceLoad { get; }
    }

    /// <summary>
    /// Upstand bracket geometry, which adds the positions of the loads.
    /// </summary>
    public interface IBracketGeometryUpstand : IBracketGeometry, INotifyPropertyChanged
    {
        /// <summary>
        /// Protrusion of the front.
        /// </summary>
        IMeasurementProperty<Linear> FrontProtrusion { get; }

        /// <summary>
        /// Length direction.
        /// </summary>    
        IMeasurementProperty<Linear> Length { get; }

        /// <summary>
        /// Lever arm of the Fy load.
        /// </summary>
        IMeasurementProperty<Linear> zFy { get; }

        // single load
        IMeasurementProperty<Linear> zFx { get; }
    }
}
