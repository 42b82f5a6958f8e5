/*
 * The EOTA tension-shear interaction gives an overall Beta plus separate concrete and anchor-rail
 * breakdowns, each with its own Beta.
 */
namespace VALDEZO.Contracts
{
    /// <summary>
    /// CEN/TS 1992-4
    /// N * V Interaction
    /// </summary>
    public interface IAnchorProofEOTATensionShearInteraction : IProof, IAnchorProofMaxEffect
    {
        double Beta { get; }

        IAnchorProofEOTA_Interaction_Concrete Concrete { get; }
        IAnchorProofEOTA_Interaction_AnchorRail AnchorRail { get; }
    }
}
