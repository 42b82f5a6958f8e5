/*
 * Declares one getter per proof, all returning the common IUtilizationProof type, so callers can
 * handle every proof the same way whatever its kind. The set follows IProofResolver's names, with
 * the differences noted below.
 */
using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Eota
{
    public interface IUtilizationProofFactory
    {
        IUtilizationProof GetAnchorProof_DeltaNRda();

        IUtilizationProof GetAnchorProof_Nc();

        IUtilizationProof GetAnchorProof_Ncp();

        IUtilizationProof GetAnchorProof_Nsp();

        IUtilizationProof GetAnchorProof_Ncb();

        IUtilizationProof GetAnchorProof_Nc_p_sp_Vc_cp_Interaction();

        IUtilizationProof GetAnchorProof_Nfia();

        IUtilizationProof GetAnchorProof_NfiaVfiaInteraction();

        IUtilizationProof GetAnchorProof_Nsc();

        IUtilizationProof GetAnchorProof_NsacVsacInteraction();

        IUtilizationProof GetAnchorProof_Vc();

        /// <summary>
        /// The _x variants sit beside their base anchor proofs here, while IProofResolver exposes
        /// them as GetProof_ methods with their own interfaces.
        /// </summary>
        IUtilizationProof GetAnchorProof_Vc_x();

        IUtilizationProof GetAnchorProof_Vc90();

        IUtilizationProof GetAnchorProof_Vc90_x();

        IUtilizationProof GetAnchorProof_Vcp();

        IUtilizationProof GetAnchorProof_Vcp_x();

        IUtilizationProof GetAnchorProof_Vfia();

        IUtilizationProof GetAnchorProof_Vsc();

        /// <summary>
        /// No Vsa_x getter exists here, unlike in IProofResolver.
        /// </summary>
        IUtilizationProof GetAnchorProof_Vsc_x();

        IUtilizationProof GetBoltProof_Nss();

        IUtilizationProof GetBoltProof_NssVssInteraction();

        IUtilizationProof GetBoltProof_Vss();

        IUtilizationProof GetLipsProof_Nsl();

        IUtilizationProof GetLipsProof_NslVslInteraction();

        IUtilizationProof GetLipsProof_Vsl();

        IUtilizationProof GetLipsProof_Vslx();

        IUtilizationProof GetRailProof_DeltaNRdl();

        IUtilizationProof GetRailProof_Mflex();

        IUtilizationProof GetRailProof_Nfil();

        IUtilizationProof GetRailProof_NfilVfilInteraction();

        IUtilizationProof GetRailProof_Vfil();

        /// <summary>
        /// Reinforcement comes as three proofs here, VrdRe, NrdRe and NrdA, matching
        /// ISymbolResolver's reinforcement operands other than the interaction one, where
        /// IProofResolver has a single GetReinforcementProof.
        /// </summary>
        IUtilizationProof GetReinforcementProof_VrdRe();

        IUtilizationProof GetReinforcementProof_NrdRe();

        IUtilizationProof GetReinforcementProof_NrdA();
    }
}
