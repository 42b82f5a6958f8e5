/*
 * Extends IProofProvider with getters that take no arguments, each returning the IUtilizationProof
 * of one named check on anchors, lips, rail or bolts. Because no getter takes input, an
 * implementation has to hold all state the checks are computed from before any getter is called.
 * Interaction checks sit beside the single checks they join, such as NslVslInteraction next to Nsl
 * and Vsl.
 */
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface IProofProviderEta : IProofProvider
    {
        IUtilizationProof GetUtilizationOfAnchorProof_Nsc();
        IUtilizationProof GetUtilizationOfAnchorProof_Vsc();
        IUtilizationProof GetUtilizationOfAnchorProof_NscVscInteraction();
        IUtilizationProof GetUtilizationOfLipsProof_Nsl();
        IUtilizationProof GetUtilizationOfLipsProof_Vsl();
        IUtilizationProof GetUtilizationOfLipsProof_NslVslInteraction();
        IUtilizationProof GetUtilizationOfRailProof_Mflex();
        IUtilizationProof GetUtilizationOfBoltProof_Nss();
        IUtilizationProof GetUtilizationOfBoltProof_Vss();
        IUtilizationProof GetUtilizationOfBoltProof_NssVssInteraction();
        /// <summary>
        /// The anchor getters are not contiguous: the Nc, Vc and fia groups come after the bolt
        /// checks. Find them all by name prefix, not by position.
        /// </summary>
        IUtilizationProof GetUtilizationOfAnchorProof_Ncp();
        IUtilizationProof GetUtilizationOfAnchorProof_Nc();
        IUtilizationProof GetUtilizationOfAnchorProof_Vc();
        IUtilizationProof GetUtilizationOfAnchorProof_Vcp();
        IUtilizationProof GetUtilizationOfAnchorProof_Vc90();
        IUtilizationProof GetUtilizationOfAnchorProof_NcVcInteraction();
        IUtilizationProof GetUtilizationOfAnchorProof_NcVcpInteraction();
        IUtilizationProof GetUtilizationOfAnchorProof_NcVc90Interaction();
        IUtilizationProof GetUtilizationOfAnchorProof_Nfia();
        IUtilizationProof GetUtilizationOfAnchorProof_Vfia();
        IUtilizationProof GetUtilizationOfAnchorProof_NfiaVfiaInteraction();
        IUtilizationProof GetUtilizationOfRailProof_Nfil();
        IUtilizationProof GetUtilizationOfRailProof_Vfil();
        IUtilizationProof GetUtilizationOfRailProof_NfilVfilInteraction();
        IUtilizationProof GetUtilizationOfAnchorProof_DeltaNRda();
        IUtilizationProof GetUtilizationOfRailProof_DeltaNRdl();
        /// <summary>
        /// Only reinforcement returns a sequence instead of a single proof, so callers have to
        /// handle any number of entries, including none.
        /// </summary>
        IEnumerable<IUtilizationProof> GetUtilizationsOfReinforcementProof();
    }
}
