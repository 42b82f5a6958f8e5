using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Eta
{
    /// <summary>
    /// Provides UtilizationProof objects, combining symbols with functions.
    /// </summary>
    internal interface IUtilizationProofFactory
    {
        /// <summary>
        /// Gets the Anchor UtilizationProof Vsc parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Vsc();
        /// <summary>
        /// Gets the Anchor UtilizationProof Nsc parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Nsc();
        /// <summary>
        /// Gets the Anchor UtilizationProof NscVscInteraction parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_NscVscInteraction();
        /// <summary>
        /// Gets the Anchor UtilizationProof Nfia parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Nfia();
        /// <summary>
        /// Gets the Anchor UtilizationProof Vfia parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Vfia();
        /// <summary>
        /// Gets the Anchor UtilizationProof NfiaVfiaInteraction parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_NfiaVfiaInteraction();
        /// <summary>
        /// Gets the Anchor UtilizationProof Ncp parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Ncp();
        /// <summary>
        /// Gets the Anchor UtilizationProof NcVcInteraction parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_NcVcInteraction();
        /// <summary>
        /// Gets the Anchor UtilizationProof Vcp parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Vcp();
        /// <summary>
        /// Gets the Anchor UtilizationProof NcVcpInteraction parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_NcVcpInteraction();
        /// <summary>
        /// Gets the Anchor UtilizationProof Vc parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Vc();
        /// <summary>
        /// Gets the Anchor UtilizationProof Nc parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Nc();
        /// <summary>
        /// Gets the Anchor UtilizationProof Vc90 parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_Vc90();
        /// <summary>
        /// Gets the Anchor UtilizationProof NcVc90Interaction parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_NcVc90Interaction();
        /// <summary>
        /// Gets the Anchor UtilizationProof DeltaNRda parameter.
        /// </summary>
        IUtilizationProof GetAnchorProof_DeltaNRda();
        /// <summary>
        /// Gets the Bolt UtilizationProof Nss parameter.
        /// </summary>
        IUtilizationProof GetBoltProof_Nss();
        /// <summary>
        /// Gets the Bolt UtilizationProof Vss parameter.
        /// </summary>
        IUtilizationProof GetBoltProof_Vss();
        /// <summary>
        /// Gets the Bolt UtilizationProof NssVssInteraction parameter.
        /// </summary>
        IUtilizationProof GetBoltProof_NssVssInteraction();
        /// <summary>
        /// Gets the Lips UtilizationProof Nsl parameter.
        /// </summary>
        IUtilizationProof GetLipsProof_Nsl();
        /// <summary>
        /// Gets the Lips UtilizationProof Vsl parameter.
        /// </summary>
        IUtilizationProof GetLipsProof_Vsl();
        /// <summary>
        /// Gets the Lips UtilizationProof NslVslInteraction parameter.
        /// </summary>
        IUtilizationProof GetLipsProof_NslVslInteraction();
        /// <summary>
        /// Gets the Rail UtilizationProof DeltaNRdl parameter.
        /// </summary>
        IUtilizationProof GetRailProof_DeltaNRdl();
        /// <summary>
        /// Gets the Rail UtilizationProof Mflex parameter.
        /// </summary>
        IUtilizationProof GetRailProof_Mflex();
        /// <summary>
        /// Gets the Rail UtilizationProof Nfil parameter.
        /// </summary>
        IUtilizationProof GetRailProof_Nfil();
        /// <summary>
        /// Gets the Rail UtilizationProof Vfil parameter.
        /// </summary>
        IUtilizationProof GetRailProof_Vfil();
        /// <summary>
        /// Gets the Rail UtilizationProof NfilVfilInteraction parameter.
        /// </summary>
        IUtilizationProof GetRailProof_NfilVfilInteraction();
        /// <summary>
        /// Gets the Reinforcement UtilizationProof VrdRe values.
        /// </summary>
        IUtilizationProof GetReinforcementProof_VrdRe();
        /// <summary>
        /// Gets the Reinforcement UtilizationProof NrdRe values.
        /// </summary>
        IUtilizationProof GetReinforcementProof_NrdRe();
        /// <summary>
        /// Gets the Reinforcement UtilizationProof NrdA.
        /// </summary>
        IUtilizationProof GetReinforcementProof_NrdA();

    }
}
