/*
 * Holds the result of the Vsa_x check under IVsa_xEOTA. VsaX_Core fills it in through the internal
 * setters and the Value writes on its Pointloads. The constructor creates every measurement
 * member, so none are null. IsSuccessful compares Beta strictly against
 * ProgramProperties.MaxStressUtilization.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class Vsa_xProof : IVsa_xEOTA
    {
        /// <summary>
        /// Beta starts at -1.0, so a proof that is never filled in reports success whenever the
        /// limit is above -1.
        /// </summary>
        double beta = -1.0;
        public Vsa_xProof()
        {
            VaEd_x = Pointload.Create();
            VRdsa_x = Pointload.Create();
            VRksa_x = Pointload.Create();
            V0Rksa_x_eq = Pointload.Create();
            dx = Linear.Create();
        }
        public Linear dx { get; private set; }
        public double Beta
        {
            get { return beta; }
            set { beta = value; }
        }
        public Pointload VaEd_x { get; private set; }
        public Pointload VRdsa_x { get; private set; }
        public Pointload VRksa_x { get; private set; }
        public double GammaMsa_x { get; internal set; }
        public int nax { get; internal set; }
        public bool IsSuccessful
        {
            get { return Beta < ProgramProperties.MaxStressUtilization; }
        }

        public double Alpha_eq
        {
            // Always 1.0; the gap factor is stored separately in Alpha_gap.
            get => 1.0;
        }

        public double Alpha_gap { get; internal set; }
        public Pointload V0Rksa_x_eq{ get; private set; }
    }
}
