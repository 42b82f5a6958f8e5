/*
 * Groups ICC bolt proofs by load and exposes the selected proof, its index and diameter, and the
 * smallest and largest diameters for which the proof succeeds.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Gesamtschraubennachweis, welche durch diverse Schraubennachweise charakterisiert wird
    /// </summary>
    public interface IBoltProofTotalICC: IBoltProofTotal
    {
        IList<IBoltProofsPerLoadICC> BoltProofsPerLoad { get; }

        IBoltProofICC SelectedBoltProof { get; }
        int SelectedBoltProofIndex { get; }

        Linear SelectedBoltProofDiameter { get; }

        Linear MinBoltDiameterforProofIsSuccessful { get; }
        Linear MaxBoltDiameterforProofIsSuccessful { get; }
        void SetSelectedBoltProof(IBolt bolt);
        /// <summary>
        /// Each GetMaxBeta_* method returns an index for the given bolt, one each for the Nss, Vss,
        /// combined and Mss ratios.
        /// </summary>
        int GetMaxBeta_Nss_BoltIndex(IBolt bolt);
        int GetMaxBeta_Vss_BoltIndex(IBolt bolt);
        int GetMaxBeta_Nss_Vss_Interaction_BoltIndex(IBolt bolt);
        /// <summary>
        /// The Mss variant has no counterpart in the EOTA or ETAD totals.
        /// </summary>
        int GetMaxBeta_Mss_BoltIndex(IBolt bolt);
    }
}
