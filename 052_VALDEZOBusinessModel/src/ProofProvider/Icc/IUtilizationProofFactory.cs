using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Icc
{
    /// <summary>
    /// Converts symbols to specific IUtilizationProof objects.
    /// </summary>
    internal interface IUtilizationProofFactory
    {
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Np“ utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Np();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Ncb“ utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Ncb();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Nsa“ utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Nsa();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Nsc“ utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Nsc();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vcp” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vcp();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vcpx” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vcp_x();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vsa” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vsa();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vsax” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vsa_x();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vsc” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vsc();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vscx” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vsc_x();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vcb” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vcb();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vcbx” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vcb_x();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vcbx1” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vcb_x1();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance Vcb90” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vcb90();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance NncVncyVncx_Interaction” utilization
        /// proof. It pairs the NncVncyVncxInteraction symbol with its result for the R_n4 to R_n7
        /// check. The documented rule is that the sum of Rni/abc stays at or below 1.0. Rni is
        /// capped at 1.7 times its theoretical value for anchors with two bolts, and at 2 times for
        /// their contribution to moment. So a theoretical Rni of 5 may count as at most 8.5, or 10
        /// for the moment contribution. This proof covers the combined check only. Its single parts
        /// come from the separate Ncb, Vcb and Vcb_x proofs above.
        /// </summary>
        IUtilizationProof GetProof_NncVncyVncxInteraction();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance NsaNsc_VsaVsc_VsaxVscx_Interaction” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction();
        /// <summary>
        /// Gets the “USUtilizationOverProof AnchorResistance BendingResistance” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_BendingResistance();
        /// <summary>
        /// Gets the “USUtilizationOverProof NslMslVsl_Interaction” utilization proof.
        /// </summary>
        IUtilizationProof GetUtilizationOfProof_Nsl_Msl_VslInteraction();
        /// <summary>
        /// Gets the “USUtilizationOverProof Nsl" utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Nsl();
        /// <summary>
        /// Gets the “USUtilizationOverProof Vsl” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vsl();
        /// <summary>
        /// Gets the “USUtilizationOverProof Vslx” utilization proof.
        /// </summary>

        IUtilizationProof GetProof_Vsl_x();
        /// <summary>
        /// Gets the “USUtilizationOverProof NslVsl” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_NslVslInteraction();
        /// <summary>
        /// Gets the “USUtilizationOverProof MuMsflexVslInteraction” utilization proof.
        /// </summary>

        IUtilizationProof GetProof_MuMsflexVslInteraction();
        /// <summary>
        /// Gets the “USUtilizationOverProof Nss” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Nss();
        /// <summary>
        /// Gets the “USUtilizationOverProof Vss” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_Vss();
        /// <summary>
        /// Gets the “USUtilizationOverProof VssM” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_VssM();
        /// <summary>
        /// Gets the “USUtilizationOverProof NssVssInteraction” utilization proof.
        /// </summary>
        IUtilizationProof GetProof_NssVssInteraction();
    }
}
