/*
 * Pairs one design load with a Linear dx and a PointMoment maxMEd. Both are created empty in the
 * constructor and can be reassigned only inside this class.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    public class RailMaxMperLoad : IRailMaxMperLoad
    {
        public RailMaxMperLoad(IDesignLoad load ) 
        {
            Load = load;
            dx = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create();
            maxMEd = MeasurementBase<PointMoment, MeasurementUnit<PointMoment>>.Create();
        }

        public Linear dx { get; private set; }
        public IDesignLoad Load { get; private set; }
        public PointMoment maxMEd { get; private set; }
    }
}
