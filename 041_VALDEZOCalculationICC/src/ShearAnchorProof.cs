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
        /// Only the Vsc result decides the overall outcome; the other checks are not combined in.
        /// </summary>
        public bool IsSuccessful => Vsc.IsSuccessful;

        public Linear dx { get; private set; }
    }
}
