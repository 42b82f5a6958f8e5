/*
 * Fatigue proof results for a rail, in three levels. The total holds one per-load entry for each
 * load. Each per-load entry holds a list of single proofs, with GetProofPerDiameter to find one by
 * bolt diameter. Both upper levels keep a selected proof and offer SetSelectedProofPerDiameter to
 * change it by diameter. The total also reports the minimum and maximum successful bolt diameters.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IFatigueLoadingRailProof : IProof
    {
        Linear x { get; }
        Pointload DeltaNd { get; }
        Pointload DeltaNRd_l { get; }
        Linear BoltDiameter { get; }
        double BetaDeltaNRd_l { get; }
    }

    public interface IFatigueLoadingRailProofTotal : IProof
    {
        IList<IFatigueLoadingRailProofsPerLoad> ProofsPerLoad { get; }
        IFatigueLoadingRailProof SelectedProof { get; }
        int SelectedProofIndex { get; }
        Linear SelectedProofDiameter { get; }
        Linear MinBoltDiameterforProofIsSuccessful { get; }
        Linear MaxBoltDiameterforProofIsSuccessful { get; }
        void SetSelectedProofPerDiameter(Linear diameter);
        /// <summary>
        /// Returns an int index for a given diameter, not a proof object.
        /// </summary>
        int GetMaxBeta_deltaN_BoltIndex(Linear diameter);
    }
    public interface IFatigueLoadingRailProofsPerLoad : IProof
    {
        IFatigueLoadingRailProof SelectedProof { get; }
        Linear x { get; }
        IList<IFatigueLoadingRailProof> Proofs { get; }
        IFatigueLoadingRailProof GetProofPerDiameter(Linear diameter);
        void SetSelectedProofPerDiameter(Linear diameter);
    }

   
}
