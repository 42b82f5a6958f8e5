/*
 * EOTA proof provider with one parameterless getter per utilization proof, so any inputs come from
 * the provider's own state. Getters are grouped by prefix into anchor, lips, rail and bolt proofs,
 * and GetDecisiveProof comes from IProofProvider.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IProofProviderEota : IProofProvider
    {
        /// <summary>
        /// The anchor Vsc, Vc, Vcp and Vc90 getters each have a separate _x form, which returns its
        /// own proof and not a variant of the same one.
        /// </summary>
        IUtilizationProof GetUtilizationOfAnchorProof_Nsc();
        IUtilizationProof GetUtilizationOfAnchorProof_Vsc();
        IUtilizationProof GetUtilizationOfAnchorProof_Vsc_x();
        IUtilizationProof GetUtilizationOfAnchorProof_NsacVsacInteraction();
        IUtilizationProof GetUtilizationOfLipsProof_Nsl();
        IUtilizationProof GetUtilizationOfLipsProof_Vsl();
        /// <summary>
        /// The lips getter is spelled Vslx, without the underscore that the anchor _x getters use.
        /// </summary>
        IUtilizationProof GetUtilizationOfLipsProof_Vslx();
        IUtilizationProof GetUtilizationOfLipsProof_NslVslInteraction();
        IUtilizationProof GetUtilizationOfRailProof_Mflex();
        IUtilizationProof GetUtilizationOfBoltProof_Nss();
        IUtilizationProof GetUtilizationOfBoltProof_Vss();
        IUtilizationProof GetUtilizationOfBoltProof_NssVssInteraction();
        IUtilizationProof GetUtilizationOfAnchorProof_Ncp();
        IUtilizationProof GetUtilizationOfAnchorProof_Nc();
        IUtilizationProof GetUtilizationOfAnchorProof_Nsp();
        IUtilizationProof GetUtilizationOfAnchorProof_Ncb();
        IUtilizationProof GetUtilizationOfAnchorProof_Vc();
        IUtilizationProof GetUtilizationOfAnchorProof_Vc_x();
        IUtilizationProof GetUtilizationOfAnchorProof_Vcp();
        IUtilizationProof GetUtilizationOfAnchorProof_Vcp_x();
        IUtilizationProof GetUtilizationOfAnchorProof_Vc90();
        IUtilizationProof GetUtilizationOfAnchorProof_Vc90_x();
        IUtilizationProof GetUtilizationOfAnchorProof_Nc_p_sp_Vc_cp_Interaction();
        IUtilizationProof GetUtilizationOfAnchorProof_Nfia();
        IUtilizationProof GetUtilizationOfAnchorProof_Vfia();
        IUtilizationProof GetUtilizationOfAnchorProof_NfiaVfiaInteraction();
        IUtilizationProof GetUtilizationOfRailProof_Nfil();
        IUtilizationProof GetUtilizationOfRailProof_Vfil();
        IUtilizationProof GetUtilizationOfRailProof_NfilVfilInteraction();        
        IUtilizationProof GetUtilizationOfAnchorProof_DeltaNRda();
        IUtilizationProof GetUtilizationOfRailProof_DeltaNRdl();

        /// <summary>
        /// This is the only getter that returns an IEnumerable, so it may yield zero or several
        /// proofs rather than exactly one.
        /// </summary>
        IEnumerable<IUtilizationProof> GetUtilizationsOfReinforcementProof();
    }
}
