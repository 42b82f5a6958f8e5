/*
 * Fire exposure proof results for a rail, in the same three levels as the fatigue proofs. The
 * total holds per-load entries, each with a list of single proofs searchable by bolt diameter.
 * Both levels can set their selected proof by diameter. A single proof carries acting and
 * resisting N and V Pointloads, the bolt diameter, and three double Beta values.
 */
using SellaVia.Measurement;
using System.Collections.Generic;


namespace VALDEZO.Contracts
{
    public interface IFireExposureRailProof : IProof
    {
        Linear x { get; }
        Pointload Nd { get; }
        Pointload Vd { get; }
        Pointload NRd_fi_l { get; }
        Pointload VRd_fi_l { get; }
        Linear BoltDiameter { get; }
        double BetaNRd_fi_l { get; }
        double BetaVRd_fi_l { get; }
        double BetaNdfil2_BetaVdfil2 { get; }
    }

    public interface IFireExposureRailProofTotal : IProof
    {
        IList<IFireExposureRailProofsPerLoad> ProofsPerLoad { get; }
        IFireExposureRailProof SelectedProof { get; }
        int SelectedProofIndex { get; }
        Linear SelectedProofDiameter { get; }
        Linear MinBoltDiameterforProofIsSuccessful { get; }
        Linear MaxBoltDiameterforProofIsSuccessful { get; }
        void SetSelectedProofPerDiameter(Linear diameter);
        /// <summary>
        /// There are three index getters here, one for the N Beta, one for the V Beta and one for
        /// their interaction, each taking a diameter; the fatigue total has a single such getter.
        /// </summary>
        int GetMaxBeta_Nfil_BoltIndex(Linear diameter);
        int GetMaxBeta_Vfil_BoltIndex(Linear diameter);
        int GetMaxBeta_Nfil_Vfil_Interaction_BoltIndex(Linear diameter);
    }

    public interface IFireExposureRailProofsPerLoad : IProof
    {
        IFireExposureRailProof SelectedProof { get; }
        Linear x { get; }
        IList<IFireExposureRailProof> Proofs { get; }
        IFireExposureRailProof GetProofPerDiameter(Linear diameter);
        void SetSelectedProofPerDiameter(Linear diameter);
    }
}
