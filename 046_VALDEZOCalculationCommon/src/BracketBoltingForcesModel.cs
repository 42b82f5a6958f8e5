/*
 * Holds the input for a bracket bolting-force calculation: three Pointload, three PointMoment and
 * four Linear measurements, two coordinate lists and two Distributedload values. Every property is
 * get-only, so callers cannot swap the objects; they fill the coordinate lists in place and work
 * on the measurement instances created here.
 */
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Common
{
    public class BracketBoltingForcesModel : IBracketBoltingForcesModel
    {
        public Pointload Fx { get; } = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
        public Pointload Fy { get; } = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
        public Pointload Fz { get; } = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
        public PointMoment Mx { get; } = MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.Create();
        public PointMoment My { get; } = MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.Create();
        public PointMoment Mz { get; } = MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.Create();
        public Linear ex { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear ey { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public Linear ez { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
        public List<Vector2D> BoltCoordinates { get; } = new List<Vector2D>();
        public List<Vector2D> ConcreteContactAreaCoordinates { get; } = new List<Vector2D>();
        /// <summary>
        /// Only these two measurements start with a value, 210000 and 30000 in N/mm2; every other
        /// measurement is created through Create() without a value.
        /// </summary>
        public Distributedload Es { get; } = MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>.Create(210000, Distributedload.N_mm2);
        public Distributedload Ec { get; } = MeasurementBase<Distributedload, MeasurementUnit<Distributedload>>.Create(30000, Distributedload.N_mm2);
        public Linear BoltDiameter { get; } = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
    }
}
