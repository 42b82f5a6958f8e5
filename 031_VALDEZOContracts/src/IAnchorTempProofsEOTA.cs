/*
 * The intermediate EOTA proof set behind IAnchorProofEOTA.TempProofs: the loads NaEd and VaEd,
 * settable tension, shear, edge-parallel, fire and fatigue proofs, and the interaction, with dx
 * coming from IAnchorProofMaxEffect.
 */
using SellaVia.Measurement;
namespace VALDEZO.Contracts
{
    /// <summary>
    /// CEN/TS 1992-4
    /// </summary>
    public interface IAnchorTempProofsEOTA : IProof, IAnchorProofMaxEffect
    {
        Pointload NaEd { get; }
        Pointload VaEd { get; }

        ITensionAnchorProofEOTA TensionAnchorProof { get; set; }
        IShearAnchorProofEOTA ShearAnchorProof { get; set; }
        IShearAnchorProofEOTA ShearParallelToEdgeAnchorProof { get; set; }
        IFireExposureAnchorProof FireExposureAnchorProof { get; set; }
        IFatigueLoadingAnchorProof FatigueLoadingAnchorProof { get; set; }

        IAnchorProofEOTATensionShearInteraction Interaction { get; set; }
    }
}
