using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
    /// <summary>
    /// Shear anchor proof
    /// </summary>
    internal class ShearAnchorProof : IShearAnchorProofICC
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ShearAnchorProof()
        {
            Vsc = new VscProof();
            Vsa = new VsaProof();
            Vcp = new VcpProof();
            Vcb = new VcbProof();
            dx = Linear.Create();
        }
        public IVscICC Vsc { get; private set; }
        public IVsaICC Vsa { get; private set; }
        public IVcpICC Vcp { get; internal set; }
        public IVcbICC Vcb { get; internal set; }
        /// <summary>
        /// Not created in the constructor, so this stays null until assigned.
        /// </summary>
        public IVcb90ICC Vcb90 { get; internal set; }

        /// <summary>
        /// Backing field exposed read-only through Va_ua; the instance is created once and never
        /// replaced here.
        /// </summary>
        Pointload vua = Pointload.Create();

        public Pointload Va_ua => vua;

        /// <summary>
        /// The overall outcome succeeds only when the Vsc, Vsa, Vcp, Vcb and Vcb90 checks all
        /// succeed; a check that is not present (null) is left out.
        /// </summary>
        public bool IsSuccessful => Vsc.IsSuccessful && Vsa.IsSuccessful && (Vcp == null || Vcp.IsSuccessful) && (Vcb == null || Vcb.IsSuccessful) && (Vcb90 == null || Vcb90.IsSuccessful);

        public Linear dx { get; private set; }
    }
}
