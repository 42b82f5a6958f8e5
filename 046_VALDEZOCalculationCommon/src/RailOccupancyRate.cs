/*
 * A proof that passes only while Beta stays strictly below ProgramProperties.MaxStressUtilization,
 * so a Beta equal to the limit fails.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.Common
{
    public class RailOccupancyRate : IRailOccupancyRate, IProof
    {
        public RailOccupancyRate()
        {
            dx = new Linear();
        }
        public Linear dx { get; private set; }
        public bool IsSuccessful { get { return Beta < ProgramProperties.MaxStressUtilization ;} }
        public double Beta { get; set; }
    }
}
