using FentaVan.Formula;

namespace VALDEZO.BusinessModel.ProofProvider.Icc
{
    /// <summary>
    /// Provides Symbols for Contracts.UtilizationProof objects.
    /// </summary>
    internal interface ISymbolResolver
    {
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Np.
        /// </summary>
        IOperand Np { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Ncb.
        /// </summary>
        IOperand Ncb { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Nsb.
        /// </summary>
        IOperand Nsb { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Ncb,x.
        /// </summary>
        IOperand Ncb_x { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Nsa,i.
        /// </summary>
        IOperand Nsa { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Nsc,i.
        /// </summary>
        IOperand Nsc { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vcp,i.
        /// </summary>
        IOperand Vcp { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vcp,ix.
        /// </summary>
        IOperand Vcp_x { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vsa,i.
        /// </summary>
        IOperand Vsa { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vsa,ix.
        /// </summary>
        IOperand Vsa_x { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vsc,i.
        /// </summary>
        IOperand Vsc { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vsc,ix.
        /// </summary>
        IOperand Vsc_x { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vcb,i.
        /// </summary>
        IOperand Vcb { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vcb,ix.
        /// </summary>
        IOperand Vcb_x { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vcb,ix1.
        /// </summary>
        IOperand Vcb_x1 { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof value of Vcb90.
        /// </summary>
        IOperand Vcb90 { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof interaction of Ncb and Vcp.
        /// </summary>
        IOperand NcbVcpInteraction { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof interaction of Ncb.,x and Vcb,x1.
        /// </summary>
        IOperand NcbVcbInteraction { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof symbol for the combined interaction of Nnc, Vncy and
        /// Vncx. It is the symbol shown for the R_n4 to R_n7 check that
        /// IProofResolver.GetProof_Nnc_Vncy_VncxInteraction exposes. Unlike Np, Ncb or Vcb90, it
        /// stands for one combined check rather than a single resistance. The documented rule is
        /// that the sum of Rni/abc stays at or below 1.0. Each Rni is capped at 1.7 times its
        /// theoretical value for anchors with two bolts. It is capped at 2 times its theoretical
        /// value for their contribution to moment. For a theoretical Rni of 10, the cap is 17, or
        /// 20 for the moment contribution. Keep it paired with GetProof_NncVncyVncxInteraction in
        /// IUtilizationProofFactory. A rename on one side only would leave that proof without the
        /// matching symbol.
        /// </summary>
        IOperand NncVncyVncxInteraction { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof interaction of Ncb and Vcb90.
        /// </summary>
        IOperand NcbVcb90Interaction { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof interaction of Nsa and Vsa.
        /// </summary>
        IOperand NsaVsaInteraction { get; }
        /// <summary>
        /// Gets the AnchorUtilizationOverProof interaction of Nsc and Vsc.
        /// </summary>
        IOperand NscVscInteraction { get; }
        /// <summary>
        /// Gets the LipsUtilizationOverBoltProof interaction of μMsflex and Vsl.
        /// </summary>
        IOperand MuMsflexVslInteraction { get; }
        /// <summary>
        /// Gets the Resistance value of NsaNsc_VsaVsc_VsaxVscxInteraction.
        /// </summary>
        IOperand NsaNsc_VsaVsc_VsaxVscxInteraction { get; }
        /// <summary>
        /// Gets the Resistance value of BendingResistance.
        /// </summary>
        IOperand BendingResistance { get; }
        /// <summary>
        /// Gets the LipsUtilizationOverBoltProof resistance value of NslMslVslInteraction.
        /// </summary>
        IOperand NslMslVslInteraction { get; }
        /// <summary>
        /// Gets the LipsUtilizationOverBoltProof resistance value of Nsl.
        /// </summary>
        IOperand Nsl { get; }
        /// <summary>
        /// Gets the LipsUtilizationOverBoltProof resistance value of Vsl.
        /// </summary>
        IOperand Vsl { get; }
        /// <summary>
        /// Gets the LipsUtilizationOverBoltProof resistance value of Vslx.
        /// </summary>
        IOperand Vsl_x { get; }
        /// <summary>
        /// Gets the LipsUtilizationOverBoltProof interaction of NslVslInteraction.
        /// </summary>
        IOperand NslVslInteraction { get; }
        /// <summary>
        /// Gets the BoltUtilizationOverProof resistance value of Nss.
        /// </summary>
        IOperand Nss { get; }
        /// <summary>
        /// Gets the BoltUtilizationOverProof resistance value of Vss.
        /// </summary>
        IOperand Vss { get; }
        /// <summary>
        /// Gets the BoltUtilizationOverProof resistance value of VssM.
        /// </summary>
        IOperand VssM { get; }
        /// <summary>
        /// Gets the BoltUtilizationOverProof resistance value of NssVssInteraction.
        /// </summary>
        IOperand NssVssInteraction { get; }
    }
}
