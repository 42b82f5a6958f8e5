/*
 * Holds the seismic results of one bolt at one load point: settable utilization ratios and
 * displacement quantities. The displacements are get-only Linear instances created with the
 * object, so callers set their values in place rather than replacing them. Delta_N_DLS and
 * Delta_V_DLS are the values used to rank entries for category C2.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class SeismicDeformationsPerBolt :
        ISeismicDeformationsPerBolt
    {
        public double Beta_N_eq { get; set; }

        public Linear Delta_N_eq_DLS { get; }
            = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();

        public double Beta_Vy_eq { get; set; }

        public Linear Delta_Vy_eq_DLS { get; }
            = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();

        public double Beta_Vx_eq { get; set; }

        public Linear Delta_Vx_eq_DLS { get; }
            = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();

        public Linear Delta_N_DLS { get; } 
            = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear Delta_Vy_DLS { get; } 
            = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();

        public Linear Delta_Vx_DLS { get; } 
            = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();

        /// <summary>
        /// GetMaxSeismicDeformations_V orders matching entries by this value in millimetres.
        /// </summary>
        public Linear Delta_V_DLS { get; }
            = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
    }
}
