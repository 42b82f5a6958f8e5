/*
 * Holds one bolt's three force values as Pointload measurements, each created empty by the
 * measurement factory and never replaced after construction.
 */
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    class BoltingForces : IBoltingForces
    {
        public Pointload Vx { get; } = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
        public Pointload Vy { get; } = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
        public Pointload N { get; } = MeasurementBase<Pointload, MeasurementUnit<Pointload>>.Create();
    }
}
