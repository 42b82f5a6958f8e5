/*
 * Holds the result of a bending check: a resistance moment Msflex scaled by the factor Phi_Msflex,
 * the largest design moment maxMEd, and related positions. Beta is the utilisation maxMEd /
 * (Phi_Msflex · Msflex), and IsSuccessful compares it with the program-wide limit. Msflex, maxMEd,
 * dx and xMax have no setters, so the same instances are returned on every read.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System.Collections.Generic;

namespace VALDEZO.Calculation.ICC
{
    internal class BendingResistanceChannelProof : IBendingResistanceChannelProofICC
    {
        private PointMoment msflex = PointMoment.Create();
        private PointMoment _maxMEd = PointMoment.Create();
        private Linear _dx = Linear.Create();
        private Linear _xMax = Linear.Create();
        private List<IRailMaxMperLoad> maxMperLoads = new List<IRailMaxMperLoad>();

        public BendingResistanceChannelProof()
        {
        }

        public double Beta
        {
            get
            {
                // A zero factored resistance would make the ratio undefined, so -1 is returned
                // instead, which IsSuccessful treats as failed. Example: maxMEd 8 kNm over 0.9 ·
                // 20 kNm gives Beta 0.444.
                if (Phi_x_Msflex.Value(PointMoment.Nm) == 0)
                    return -1;
                return maxMEd / Phi_x_Msflex;
            }
        }

        public PointMoment Msflex { get { return msflex; } }

        public double Phi_Msflex { get; internal set; }

        public PointMoment Phi_x_Msflex { get { return Phi_Msflex * Msflex; } }

        public int Field { get; internal set; }

        public Linear dx { get { return _dx; } }
        public PointMoment maxMEd { get { return _maxMEd; } }
        public Linear xMax { get { return _xMax; } }

        public bool IsSuccessful
        {
            get
            {
                return Beta >= 0d && Beta < ProgramProperties.MaxStressUtilization;
            }
        }

        public List<IRailMaxMperLoad> MaxMperLoads { get { return maxMperLoads; } }
    }
}
