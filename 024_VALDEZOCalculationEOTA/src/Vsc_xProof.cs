/*
 * Holds the result of the Vsc_x check under IVsc_xEOTA. The constructor creates every measurement
 * member. VscX_Core writes the values through Value calls and internal setters. IsSuccessful
 * compares Beta strictly against ProgramProperties.MaxStressUtilization.
 */
using VALDEZO.Contracts;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class Vsc_xProof : IVsc_xEOTA
    {
        public Vsc_xProof()
        {
            VaEd_x = Pointload.Create();
            VRksc_x = Pointload.Create();
            VRdsc_x = Pointload.Create();
            V0Rksc_x_eq = Pointload.Create();
            dx = Linear.Create();
        }
        /// <summary>
        /// Beta is an auto-property that starts at 0.0, unlike the -1.0 start in Vsa_xProof.
        /// </summary>
        public double Beta { get; set; }
        public Pointload VaEd_x { get; private set; }
        public Pointload VRdsc_x { get; private set; }
        public Pointload VRksc_x { get; private set; }
        public double GammaMsc_x { get; internal set; }
        public int nax { get; internal set; }
        public bool IsSuccessful
        {
            get { return Beta < ProgramProperties.MaxStressUtilization; }
        }
        public Linear dx{ get; private set; }
        public double Alpha_eq
        {
            get => 1.0;
        }
        public double Alpha_gap { get; internal set; }
        public Pointload V0Rksc_x_eq{ get; private set; }
    }
}
