/*
 * An ICC shear anchor proof that exposes Va_ua and gives each resistance check its own typed
 * object: Vsc, Vsa, Vcp, Vcb and Vcb90.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IShearAnchorProofICC : IProof, IAnchorProofMaxEffect
    {
        Pointload Va_ua { get; }

        IVscICC Vsc { get; }

        IVsaICC Vsa { get; }

        IVcpICC Vcp { get; }

        IVcbICC Vcb { get; }

        IVcb90ICC Vcb90 { get; }
    }
}
