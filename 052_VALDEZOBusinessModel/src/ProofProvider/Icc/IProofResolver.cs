using VALDEZO.Contracts;

namespace VALDEZO.BusinessModel.ProofProvider.Icc
{
    /// <summary>
    /// Provides appropriate utilization proofs for the BCR plugin.
    /// </summary>
    internal interface IProofResolver
    {
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Np.
        /// </summary>
        /// <example>
        /// Np =〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        INpnICC GetProof_Np();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Ncb resolver.
        /// </summary>
        /// <example>
        /// Ncb =〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        INcbICC GetProof_Ncb();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Nsa resolver.
        /// </summary>
        /// <returns>The resolver.</returns>
        INsaICC GetProof_Nsa();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Nsc.
        /// <example>
        /// Nsc =〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        /// </summary>
        INscICC GetProof_Nsc();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vcp.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// ∑( Vcp,i) =      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVcpICC GetProof_Vcp();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vcpx.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// (Vcp,x)^1.5=      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVcp_xICC GetProof_Vcp_x();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vsa.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// ∑( Vsa,i) =      〖 ≤ 1.0〗_(AISC 360-16)
        ///</example>
        IVsaICC GetProof_Vsa();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vsax.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// (Vsa,x)^1.5=      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVsa_xICC GetProof_Vsa_x();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vsc.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// ∑( Vsc,i) =      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVscICC GetProof_Vsc();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vscx.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// (Vsc,x)^1.5=      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVsc_xICC GetProof_Vsc_x();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vcb.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// ∑(Vcb,i)=      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVcbICC GetProof_Vcb();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vcbx.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// (Vcb,x)^1.5=      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVcb_xICC GetProof_Vcb_x();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Vcbx1.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// (Vcb,x1 )^1.5=      〖 ≤ 1.0〗_(AISC 360-16)
        /// </example>
        IVcb_x1ICC GetProof_Vcb_x1();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof 90° edge distance.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// 〖(Vcb,90)〗^1.5=      〖 ≤ 1.0〗_(AISC  360-16)
        /// </example>
        IVcb90ICC GetProof_Vcb90();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Nsa, Nsc, Vsa, Vsc interaction.
        /// </summary>
        /// <returns>The resolver.</returns>
        ///   <example>
        /// ∑(Rni/abc) ≤ 1.0 〖_(AISC 360-16)〗
        ///
        /// Rni_max = 1.7 Rni_theoretical for Anchors with 2 Bolts
        /// Rni_max = 2 Rni_theoretical for Contribution to moment of Anchors with 2 Bolts
        ///
        /// R_n1-R_n3=  max.〖(〖{((√((N_sa/φN_sa )^2+(N_sc/φN_sc )^2 )),〗@((V_sa/φV_sa )^2+(V_sc/φV_sc )^2 )^1.5)}┤)〗≤1.0    〖_(AISC 360-   16)〗
        /// </example>
        IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction GetProof_NsaNsc_VsaVsc_VsaxVscxInteraction();
        /// <summary>
        /// Gets the AnchorUtilizationOverProof Nnc, Vncy and Vncx interaction.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// ∑(R_ni⁄abc ) ≤ 1.0 〖_(AISC 360-16)〗
        ///
        /// Rni_max = 1.7 Rni_theoretical for Anchors with 2 Bolts
        /// Rni_max = 2 Rni_theoretical for Contribution to moment of Anchors with 2 Bolts
        ///
        /// R_n4-R_n7=      〖 ≤ 1.0〗_(AISC 360-    16)
        /// </example>
        IAnchorProofICCNnc_Vncy_VncxInteraction GetProof_Nnc_Vncy_VncxInteraction();
        /// <summary>
        /// Gets the Bending Resistance BendingResistance resolver.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// 〖M_flex^+  -〗⁡0.6 〖(Nsl〗-f'l bl )(°Uplift-Width of Base Plate)
        /// -〖0.3* Vsl* 〗⁡(b_l-d_c)≤0
        /// </example>
        IBendingResistanceChannelProofICC GetProof_BendingResistance();
        /// <summary>
        /// Gets the LocalFlexureOfLips BoltProof Nsl, Msflex and Vsl interaction.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// ∑(R_ni⁄abc ) ≤ 1.0 〖_(AISC 360-16)〗
        ///
        /// Rni_max = 1.7 Rni_theoretical for Anchors with 2 Bolts
        /// Rni_max = 2 Rni_theoretical for Contribution to moment of Anchors with 2 Bolts
        ///
        /// R_n8-R_n10=  max.〖(〖{((√((N_sl/φN_sl )^2+(M_sflex/φM_sflex )^2 )),〗@((V_sl/φV_sl )^2 )^1.5)}┤)  〗    〖_(AISC 360-   16)〗≤1.0
        /// </example>
        ILocalFlexureOfLipsBoltProofICC GetProof_NslMslVslInteraction();
        /// <summary>
        /// Gets the LocalFlexureOfLips BoltProof Nsl.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// R_n8=      〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        ILocalFlexureOfLipsBoltProofICC GetProof_Nsl();
        /// <summary>
        /// Gets the LocalFlexureOfLips BoltProof Vsl.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// R_n9=      〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        ILocalFlexureOfLipsBoltProofICC GetProof_Vsl();
        /// <summary>
        /// Gets the LocalFlexureOfLips BoltProof Vslx.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// (R_n9 )^1.5=      〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        ILocalFlexureOfLipsBoltProofICC GetProof_Vsl_x();
        /// <summary>
        /// Gets the LocalFlexureOfLips BoltProof NslVslInteraction.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// ∑(R_ni⁄abc ) ≤ 1.0 〖_(AISC 360-16)〗
        ///
        /// Rni_max = 1.7 Rni_theoretical for Anchors with 2 Bolts
        /// Rni_max = 2 Rni_theoretical for Contribution to moment of Anchors with 2 Bolts
        ///
        /// R_n8-R_n9=  max.〖(〖{(N_sl/φN_sl ),〗@(V_sl/φV_sl )^1.5)}┤)〗    〖_(AISC 360-   16)〗≤1.0
        /// </example>
        ILocalFlexureOfLipsBoltProofICC GetProof_NslVslInteraction();
        /// <summary>
        /// Gets the LocalFlexureOfLips BoltProof MuMsflexVslInteraction.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// R_n9=      〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        ILocalFlexureOfLipsBoltProofICC GetProof_MuMsflexVslInteraction();
        /// <summary>
        /// Gets the Bolt BoltProof Nss.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// R_n10=      〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        IBoltProofICC GetProof_Nss();
        /// <summary>
        /// Gets the Bolt BoltProof Vss.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// R_n11=      〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        IBoltProofICC GetProof_Vss();
        /// <summary>
        /// Gets the Bolt BoltProof VssM.
        /// </summary>
        /// <returns>The resolver.</returns>
        /// <example>
        /// R_n12=      〖 ≤ 1.0〗_(AISC 360-   16)
        /// </example>
        IBoltProofICC GetProof_VssM();
        /// <summary>
        /// Gets the Bolt BoltProof NssVssInteraction.
        /// </summary>
        /// <returns>The resolver.</returns>
        ///  <example>
        /// ∑(R_ni⁄abc ) ≤ 1.0 〖_(AISC 360-16)〗
        ///
        /// Rni_max = 1.7 Rni_theoretical for Anchors with 2 Bolts
        /// Rni_max = 2 Rni_theoretical for Contribution to moment of Anchors with 2 Bolts
        ///
        /// R_n10-R_n11=  max.〖(〖{((N_ss/φN_ss )^2),〗@((V_ss/φV_ss )^1.5)}┤)〗    〖_(AISC 360-   16)〗≤1.0
        /// </example>
        IBoltProofICC GetProof_NssVssInteraction();
    }
}
