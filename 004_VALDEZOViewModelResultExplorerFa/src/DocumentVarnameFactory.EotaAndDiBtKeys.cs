/*
 * Supplies constant key strings, grouped into three nested static classes of the partial
 * DocumentVarnameFactory: EotaKeys, EotaAusKeys and DiBtKeys. The classes hold only const string
 * fields, with no methods and no state, so callers read a key by its qualified name, for example
 * DocumentVarnameFactory.EotaKeys.NRd_a. In the two Eota classes nearly every value comes from
 * nameof and equals the constant's own identifier. A few values are written out as literals, and
 * DiBtKeys writes all of its values as formula-style texts such as "F_z,d". EotaAusKeys repeats a
 * subset of EotaKeys, with the same text for every shared name.
 */
using FentaVan.Documents;
using FentaVan.Extensions;
using SellaVia.Common;
using SellaVia.Measurement;

namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents
{
    /// <summary>
    /// Fabrik für VarName-Dokumente
    /// </summary>
    public static partial class DocumentVarnameFactory
    {
        /// <summary>
        /// Key set with the widest coverage in this file. Its entries come in families that share a
        /// stem: a base value such as NRk_c, an _eq partner for many of the resistance values, and
        /// _x, _xx, 90 or _red variants. Because the fields are const, their texts are compiled
        /// into every caller, so a changed value reaches code in other assemblies only after those
        /// assemblies are rebuilt.
        /// </summary>
        public static class EotaKeys
        {
            /// <summary>
            /// nameof(a) turns into the text "a" at compile time, so the key is the identifier
            /// itself. Renaming this constant, by hand or through a refactoring tool, also changes
            /// the key text that callers store and compare, so any key already persisted under the
            /// old name would no longer match.
            /// </summary>
            public const string a = nameof(a);
            public const string Ah = nameof(Ah);
            public const string a_max = nameof(a_max);
            public const string As = nameof(As);
            public const string A0c_V_xx = nameof(A0c_V_xx);
            public const string Ac_V_xx = nameof(Ac_V_xx);
            public const string A0cv90 = nameof(A0cv90);
            public const string Acv90 = nameof(Acv90);
            /// <summary>
            /// The order of these fields has no effect on their values, since every constant stands
            /// alone, so new keys can go anywhere in the class; the file keeps related stems next
            /// to one another.
            /// </summary>
            public const string Beta_NM2_redV2 = nameof(Beta_NM2_redV2);
            public const string Beta_NMk13_Vk13 = nameof(Beta_NMk13_Vk13);
            public const string Beta_NM = nameof(Beta_NM);
            public const string BetaM_flex = nameof(BetaM_flex);
            public const string BetaN_BetaA = nameof(BetaN_BetaA);
            public const string BetaN_BetaV = nameof(BetaN_BetaV);
            public const string BetaN_BetaV_a = nameof(BetaN_BetaV_a);
            /// <summary>
            /// The _12 and _15 pairs differ only in their suffix. The Vx_12 key below keeps its
            /// underscore because it comes from nameof.
            /// </summary>
            public const string BetaNcpsp_Vccp_12 = nameof(BetaNcpsp_Vccp_12);
            public const string BetaNcpsp_Vccp_Vx_12 = nameof(BetaNcpsp_Vccp_Vx_12);
            public const string BetaNcpsp_Vccp_15 = nameof(BetaNcpsp_Vccp_15);
            /// <summary>
            /// This literal drops the underscore before 15, so the key reads "BetaNcpsp_Vccp_Vx15"
            /// while the identifier reads BetaNcpsp_Vccp_Vx_15. Unlike the nameof entries, renaming
            /// this constant leaves its text unchanged, and searching the code for the identifier's
            /// spelling will not find places that use the raw key text.
            /// </summary>
            public const string BetaNcpsp_Vccp_Vx_15 = "BetaNcpsp_Vccp_Vx15";
            public const string BetaNd_s = nameof(BetaNd_s);
            public const string BetaNds2_BetaVds2 = nameof(BetaNds2_BetaVds2);
            /// <summary>
            /// BetaNds_BetaVds appears only in EotaKeys; EotaAusKeys keeps BetaNds2_BetaVds2 but
            /// not this one.
            /// </summary>
            public const string BetaNds_BetaVds = nameof(BetaNds_BetaVds);
            public const string BetaNRd_s_l = nameof(BetaNRd_s_l);
            public const string BetaNV = nameof(BetaNV);
            public const string BetaVd_s = nameof(BetaVd_s);
            public const string BetaV_a = nameof(BetaV_a);
            public const string BetaV_re = nameof(BetaV_re);
            public const string BetaVRd_s_l = nameof(BetaVRd_s_l);
            public const string BetaN_v_s_l = nameof(BetaN_v_s_l);
            /// <summary>
            /// The key text "BetaN_v_s_lLesserBetaVsc_x" shares no spelling with the identifier, so
            /// only the literal decides what callers receive. Renaming the field is free, but
            /// changing the literal changes the key.
            /// </summary>
            public const string Beta_NslMk13_Vslk13LesserBetaVsl_x = "BetaN_v_s_lLesserBetaVsc_x";
            public const string BetaV_s_l_x = nameof(BetaV_s_l_x);
            public const string BetaNsac_k14_BetaVsac_k14 = nameof(BetaNsac_k14_BetaVsac_k14);
            /// <summary>
            /// BetaNsac_BetaVsac exists only here. The numbered _1, _2 and k14 variants that
            /// surround it are present in both Eota classes.
            /// </summary>
            public const string BetaNsac_BetaVsac = nameof(BetaNsac_BetaVsac);
            public const string BetaNsac_2_BetaVsac_2 = nameof(BetaNsac_2_BetaVsac_2);
            public const string BetaNsac_1_BetaVsac_1 = nameof(BetaNsac_1_BetaVsac_1);
            /// <summary>
            /// This combined max key has no counterpart in EotaAusKeys, so code that handles both
            /// key sets cannot read it through EotaAusKeys.
            /// </summary>
            public const string maxBetaNsl_BetaMflex_BetaVsly_BetaVslx = nameof(maxBetaNsl_BetaMflex_BetaVsly_BetaVslx);
            public const string BetaXs = nameof(BetaXs);
            public const string cc = nameof(cc);
            public const string ca2 = nameof(ca2);
            public const string c1_red = nameof(c1_red);
            public const string d = nameof(d);
            public const string ds = nameof(ds);
            public const string dsL = nameof(dsL);
            public const string e_max = nameof(e_max);
            public const string es = nameof(es);
            public const string es_z_1 = nameof(es_z_1);
            public const string Fck = nameof(Fck);
            public const string fyk = nameof(fyk);
            public const string Gamma_Ms_flex = nameof(Gamma_Ms_flex);
            public const string Gamma_Mss_N = nameof(Gamma_Mss_N);
            public const string Gamma_Mss_V = nameof(Gamma_Mss_V);
            public const string GammaM_c = nameof(GammaM_c);
            public const string GammaM_cp = nameof(GammaM_cp);
            public const string GammaM_s_a = nameof(GammaM_s_a);
            public const string GammaM_s_a_x = nameof(GammaM_s_a_x);
            public const string GammaM_sc = nameof(GammaM_sc);
            public const string GammaM_sc_x = nameof(GammaM_sc_x);
            public const string GammaMs_l = nameof(GammaMs_l);
            public const string GammaInst = nameof(GammaInst);
            public const string GammaMs_re = nameof(GammaMs_re);
            public const string h = nameof(h);
            public const string hef = nameof(hef);
            public const string K12 = nameof(K12);
            public const string k13 = nameof(k13);
            /// <summary>
            /// k14 is defined only in EotaKeys. EotaAusKeys has k13 and the composite
            /// BetaNsac_k14_BetaVsac_k14 key, but no standalone k14.
            /// </summary>
            public const string k14 = nameof(k14);
            public const string K5 = nameof(K5);
            public const string K8 = nameof(K8);
            public const string K9 = nameof(K9);
            public const string M0Rkss = nameof(M0Rkss);
            public const string maxMEd = nameof(maxMEd);
            public const string MchEd = nameof(MchEd);
            public const string min_s_s = nameof(min_s_s);
            public const string MRd_s_flex = nameof(MRd_s_flex);
            /// <summary>
            /// The two _eq keys for the flexural moment values exist only in EotaKeys. EotaAusKeys
            /// has no _eq constant at all.
            /// </summary>
            public const string MRd_s_flex_eq = nameof(MRd_s_flex_eq);
            public const string MRk_s_flex = nameof(MRk_s_flex);
            public const string MRk_s_flex_eq = nameof(MRk_s_flex_eq);
            public const string MRkss = nameof(MRkss);
            public const string AlphaM = nameof(AlphaM);
            public const string la = nameof(la);
            public const string n_eff = nameof(n_eff);
            /// <summary>
            /// Many base keys from here on are followed by a matching _eq key whose text is the
            /// base text plus "_eq", for example "N0Rk" and "N0Rk_eq". Because both come from
            /// nameof, renaming one side without the other breaks that textual pairing.
            /// </summary>
            public const string N0Rk = nameof(N0Rk);
            public const string N0Rk_eq = nameof(N0Rk_eq);
            public const string N0Rk_c = nameof(N0Rk_c);
            public const string N0Rk_c_eq = nameof(N0Rk_c_eq);
            /// <summary>
            /// The c1 and c2 entries come in parallel quadruples for N0Rk, NRk and NRd: base c1,
            /// base c2, then the _eq form of each.
            /// </summary>
            public const string N0Rk_cb_c1 = nameof(N0Rk_cb_c1);
            public const string N0Rk_cb_c2 = nameof(N0Rk_cb_c2);
            public const string N0Rk_cb_c1_eq = nameof(N0Rk_cb_c1_eq);
            public const string N0Rk_cb_c2_eq = nameof(N0Rk_cb_c2_eq);
            public const string N0Rk_s_l = nameof(N0Rk_s_l);
            public const string N0Rk_s_l_eq = nameof(N0Rk_s_l_eq);
            public const string NaEd = nameof(NaEd);
            public const string Nd = nameof(Nd);
            public const string NhEd_re = nameof(NhEd_re);
            public const string NRd_a = nameof(NRd_a);
            public const string NRd_a_eq = nameof(NRd_a_eq);
            public const string NRd_cb_c1 = nameof(NRd_cb_c1);
            public const string NRd_cb_c2 = nameof(NRd_cb_c2);
            public const string NRd_cb_c1_eq = nameof(NRd_cb_c1_eq);
            public const string NRd_cb_c2_eq = nameof(NRd_cb_c2_eq);
            public const string NRd_re = nameof(NRd_re);
            public const string NRd_re_eq = nameof(NRd_re_eq);
            public const string NRk_a = nameof(NRk_a);
            public const string NRk_a_eq = nameof(NRk_a_eq);
            public const string NRk_cb_c1 = nameof(NRk_cb_c1);
            public const string NRk_cb_c2 = nameof(NRk_cb_c2);
            public const string NRk_cb_c1_eq = nameof(NRk_cb_c1_eq);
            public const string NRk_cb_c2_eq = nameof(NRk_cb_c2_eq);
            public const string NRk_re = nameof(NRk_re);
            public const string NRk_re_eq = nameof(NRk_re_eq);
            public const string NRd_c = nameof(NRd_c);
            public const string NRd_c_eq = nameof(NRd_c_eq);
            public const string NRd_p = nameof(NRd_p);
            public const string NRd_p_eq = nameof(NRd_p_eq);
            public const string NRd_s_l = nameof(NRd_s_l);
            public const string NRd_s_l_eq = nameof(NRd_s_l_eq);
            public const string NRd_s_s = nameof(NRd_s_s);
            public const string NRd_s_s_eq = nameof(NRd_s_s_eq);
            public const string NRd_sa = nameof(NRd_sa);
            public const string NRd_sa_eq = nameof(NRd_sa_eq);
            public const string NRd_sc = nameof(NRd_sc);
            public const string NRd_sc_eq = nameof(NRd_sc_eq);
            public const string NRd_sp = nameof(NRd_sp);
            public const string NRd_sp_eq = nameof(NRd_sp_eq);
            public const string NRk_c = nameof(NRk_c);
            public const string NRk_c_eq = nameof(NRk_c_eq);
            public const string NRk_c_x = nameof(NRk_c_x);
            public const string NRk_c_x_eq = nameof(NRk_c_x_eq);
            public const string NRk_p = nameof(NRk_p);
            public const string NRk_p_eq = nameof(NRk_p_eq);
            public const string NRk_s_l = nameof(NRk_s_l);
            public const string NRk_s_l_eq = nameof(NRk_s_l_eq);
            /// <summary>
            /// NRk_s_s stands without an _eq partner here, while its neighbours NRk_s_l and NRk_sa
            /// each have one.
            /// </summary>
            public const string NRk_s_s = nameof(NRk_s_s);
            public const string NRk_sa = nameof(NRk_sa);
            public const string NRk_sa_eq = nameof(NRk_sa_eq);
            public const string NRk_sc = nameof(NRk_sc);
            public const string NRk_sc_eq = nameof(NRk_sc_eq);
            public const string NRk_sp = nameof(NRk_sp);
            public const string NRk_sp_eq = nameof(NRk_sp_eq);
            /// <summary>
            /// The Psi block is identical in both Eota classes, name for name and text for text, so
            /// a Psi key read through either class yields the same string.
            /// </summary>
            public const string Psi_1N = nameof(Psi_1N);
            public const string Psi_sV = nameof(Psi_sV);
            public const string Psi_hV = nameof(Psi_hV);
            public const string Psi_sv90 = nameof(Psi_sv90);
            public const string Psi_ch_90V = nameof(Psi_ch_90V);
            public const string Psi_hV90 = nameof(Psi_hV90);
            public const string Psi_ecV = nameof(Psi_ecV);
            public const string Psi_ch_c_Nb_c1 = nameof(Psi_ch_c_Nb_c1);
            public const string Psi_ch_c_Nb_c2 = nameof(Psi_ch_c_Nb_c2);
            public const string Psi_ch_c_Nsp = nameof(Psi_ch_c_Nsp);
            public const string Psi_ch_cN = nameof(Psi_ch_cN);
            public const string Psi_ch_cV = nameof(Psi_ch_cV);
            public const string Psi_ch_e_Nsp = nameof(Psi_ch_e_Nsp);
            public const string Psi_ch_eN = nameof(Psi_ch_eN);
            public const string Psi_ch_h_Nb_c1 = nameof(Psi_ch_h_Nb_c1);
            public const string Psi_ch_h_Nb_c2 = nameof(Psi_ch_h_Nb_c2);
            public const string Psi_ch_hV = nameof(Psi_ch_hV);
            public const string Psi_ch_s_Nb_c1 = nameof(Psi_ch_s_Nb_c1);
            public const string Psi_ch_s_Nb_c2 = nameof(Psi_ch_s_Nb_c2);
            public const string Psi_ch_s_Nsp = nameof(Psi_ch_s_Nsp);
            public const string Psi_ch_sN = nameof(Psi_ch_sN);
            public const string Psi_ch_sV = nameof(Psi_ch_sV);
            public const string Psi_hsp = nameof(Psi_hsp);
            public const string Psi_reN = nameof(Psi_reN);
            public const string Psi_reV = nameof(Psi_reV);
            public const string Psi_ucr_N = nameof(Psi_ucr_N);
            public const string Psi_cN_x = nameof(Psi_cN_x);
            public const string Psi_eN_x = nameof(Psi_eN_x);
            public const string Psi_sN_x = nameof(Psi_sN_x);
            /// <summary>
            /// red_VRd_s_l puts the red prefix at the front, whereas VRd_sa_red and VRd_sc_red
            /// further down put it at the end. Since each text is the identifier verbatim, both
            /// spellings must be used exactly as written.
            /// </summary>
            public const string red_VRd_s_l = nameof(red_VRd_s_l);
            public const string s_1N = nameof(s_1N);
            public const string s_cbo = nameof(s_cbo);
            public const string s_cbol = nameof(s_cbol);
            public const string s_cbor = nameof(s_cbor);
            public const string V0Rk_c = nameof(V0Rk_c);
            public const string V0Rk_c_eq = nameof(V0Rk_c_eq);
            public const string V0Rk_c_x = nameof(V0Rk_c_x);
            public const string V0Rk_c_x_eq = nameof(V0Rk_c_x_eq);
            /// <summary>
            /// The 90 family drops the underscore between c and x in V0Rkc_x90, VRkc_x90 and
            /// VRdc_x90, unlike V0Rk_c_x above. Each text follows its own identifier.
            /// </summary>
            public const string V0Rkc_x90 = nameof(V0Rkc_x90);
            public const string VRkc_x90 = nameof(VRkc_x90);
            public const string VRdc_x90 = nameof(VRdc_x90);
            public const string V0Rkc_x90_eq = nameof(V0Rkc_x90_eq);
            public const string VRkc_x90_eq = nameof(VRkc_x90_eq);
            public const string VRdc_x90_eq = nameof(VRdc_x90_eq);
            public const string VaEd = nameof(VaEd);
            public const string VaEd_x = nameof(VaEd_x);
            public const string Vd = nameof(Vd);
            /// <summary>
            /// The identifier Vdy maps to the literal "Vd_y", which differs from its name. VbEd_y
            /// below comes from nameof, so the two y-suffixed keys are spelled by different rules.
            /// </summary>
            public const string Vdy = "Vd_y";
            public const string VbEd = nameof(VbEd);
            public const string VbEd_x = nameof(VbEd_x);
            public const string VbEd_y = nameof(VbEd_y);
            public const string VRd_c = nameof(VRd_c);
            public const string VRd_c_eq = nameof(VRd_c_eq);
            public const string VRd_c_xx = nameof(VRd_c_xx);
            public const string VRd_c_xx_eq = nameof(VRd_c_xx_eq);
            public const string VRd_c90 = nameof(VRd_c90);
            public const string VRd_c90_eq = nameof(VRd_c90_eq);
            public const string VRd_cp = nameof(VRd_cp);
            public const string VRd_cp_eq = nameof(VRd_cp_eq);
            public const string VRd_cp_x = nameof(VRd_cp_x);
            public const string VRd_cp_x_eq = nameof(VRd_cp_x_eq);
            public const string VRd_s_l = nameof(VRd_s_l);
            public const string VRd_s_l_eq = nameof(VRd_s_l_eq);
            public const string VRd_s_l_x = nameof(VRd_s_l_x);
            public const string VRd_s_l_x_eq = nameof(VRd_s_l_x_eq);
            public const string VRd_s_s = nameof(VRd_s_s);
            public const string VRd_s_s_eq = nameof(VRd_s_s_eq);
            public const string VRd_sa = nameof(VRd_sa);
            public const string VRd_sa_eq = nameof(VRd_sa_eq);
            public const string VRd_sa_x = nameof(VRd_sa_x);
            public const string VRd_sa_x_eq = nameof(VRd_sa_x_eq);
            /// <summary>
            /// VRd_sa_red and VRd_sc_red have no _eq partner, unlike their VRd_sa and VRd_sc
            /// neighbours.
            /// </summary>
            public const string VRd_sa_red = nameof(VRd_sa_red);
            public const string VRd_sc = nameof(VRd_sc);
            public const string VRd_sc_eq = nameof(VRd_sc_eq);
            public const string VRd_sc_x = nameof(VRd_sc_x);
            public const string VRd_sc_x_eq = nameof(VRd_sc_x_eq);
            public const string VRd_sc_red = nameof(VRd_sc_red);
            public const string VRk_c = nameof(VRk_c);
            public const string VRk_c_eq = nameof(VRk_c_eq);
            public const string VRk_c_xx = nameof(VRk_c_xx);
            public const string VRk_c_xx_eq = nameof(VRk_c_xx_eq);
            public const string VRk_cp = nameof(VRk_cp);
            public const string VRk_cp_eq = nameof(VRk_cp_eq);
            public const string VRk_cp_x = nameof(VRk_cp_x);
            public const string VRk_cp_x_eq = nameof(VRk_cp_x_eq);
            public const string VRk_s_l = nameof(VRk_s_l);
            public const string VRk_s_l_eq = nameof(VRk_s_l_eq);
            public const string VRk_s_l_x = nameof(VRk_s_l_x);
            public const string VRk_s_l_x_eq = nameof(VRk_s_l_x_eq);
            public const string VRk_sa = nameof(VRk_sa);
            public const string VRk_sa_eq = nameof(VRk_sa_eq);
            public const string VRk_sa_x = nameof(VRk_sa_x);
            public const string VRk_sa_x_eq = nameof(VRk_sa_x_eq);
            public const string VRk_sc = nameof(VRk_sc);
            public const string VRk_sc_eq = nameof(VRk_sc_eq);
            public const string VRk_sc_x = nameof(VRk_sc_x);
            public const string VRk_sc_x_eq = nameof(VRk_sc_x_eq);
            /// <summary>
            /// The closing group from z to Phi_re_Sum_Nstj is repeated unchanged in EotaAusKeys.
            /// </summary>
            public const string z = nameof(z);
            public const string k1 = nameof(k1);
            public const string k2 = nameof(k2);
            public const string k3 = nameof(k3);
            public const string Lsyt = nameof(Lsyt);
            public const string n_re = nameof(n_re);
            public const string Sum_Lst = nameof(Sum_Lst);
            public const string Sum_Nstj = nameof(Sum_Nstj);
            public const string Phi_re = nameof(Phi_re);
            public const string N_re = nameof(N_re);
            /// <summary>
            /// Phi_re_Sum_Nstj is a single key of its own; its text is the full identifier, not a
            /// value joined at runtime from Phi_re and Sum_Nstj.
            /// </summary>
            public const string Phi_re_Sum_Nstj = nameof(Phi_re_Sum_Nstj);
        }
        /// <summary>
        /// Second Eota key set. Every name it declares also exists in EotaKeys, in the same order,
        /// and resolves to the same text, including the three literal values. It leaves out all _eq
        /// keys and a few others, such as k14 and BetaNsac_BetaVsac. Because equal names give equal
        /// strings, a key read from this class cannot be told apart from the EotaKeys key of the
        /// same name once it is stored as text.
        /// </summary>
        public static class EotaAusKeys
        {
            public const string a = nameof(a);
            public const string Ah = nameof(Ah);
            public const string a_max = nameof(a_max);
            public const string As = nameof(As);
            public const string A0c_V_xx = nameof(A0c_V_xx);
            public const string Ac_V_xx = nameof(Ac_V_xx);
            public const string A0cv90 = nameof(A0cv90);
            public const string Acv90 = nameof(Acv90);
            public const string Beta_NM2_redV2 = nameof(Beta_NM2_redV2);
            public const string Beta_NMk13_Vk13 = nameof(Beta_NMk13_Vk13);
            public const string Beta_NM = nameof(Beta_NM);
            public const string BetaM_flex = nameof(BetaM_flex);
            public const string BetaN_BetaA = nameof(BetaN_BetaA);
            public const string BetaN_BetaV = nameof(BetaN_BetaV);
            public const string BetaN_BetaV_a = nameof(BetaN_BetaV_a);
            public const string BetaNcpsp_Vccp_12 = nameof(BetaNcpsp_Vccp_12);
            public const string BetaNcpsp_Vccp_Vx_12 = nameof(BetaNcpsp_Vccp_Vx_12);
            public const string BetaNcpsp_Vccp_15 = nameof(BetaNcpsp_Vccp_15);
            /// <summary>
            /// This literal matches the EotaKeys constant of the same name; changing one without
            /// the other makes the two classes give different texts for the same name.
            /// </summary>
            public const string BetaNcpsp_Vccp_Vx_15 = "BetaNcpsp_Vccp_Vx15";
            public const string BetaNd_s = nameof(BetaNd_s);
            public const string BetaNds2_BetaVds2 = nameof(BetaNds2_BetaVds2);
            public const string BetaNRd_s_l = nameof(BetaNRd_s_l);
            public const string BetaNV = nameof(BetaNV);
            public const string BetaVd_s = nameof(BetaVd_s);
            public const string BetaV_a = nameof(BetaV_a);
            public const string BetaV_re = nameof(BetaV_re);
            public const string BetaVRd_s_l = nameof(BetaVRd_s_l);
            public const string BetaN_v_s_l = nameof(BetaN_v_s_l);
            /// <summary>
            /// This is the same literal as in EotaKeys, so the two must be kept in step by hand.
            /// nameof does not tie them together.
            /// </summary>
            public const string Beta_NslMk13_Vslk13LesserBetaVsl_x = "BetaN_v_s_lLesserBetaVsc_x";
            public const string BetaV_s_l_x = nameof(BetaV_s_l_x);
            public const string BetaNsac_k14_BetaVsac_k14 = nameof(BetaNsac_k14_BetaVsac_k14);
            /// <summary>
            /// BetaNsac_BetaVsac is skipped here, so the numbered variants are the only BetaNsac
            /// pair keys this class offers.
            /// </summary>
            public const string BetaNsac_2_BetaVsac_2 = nameof(BetaNsac_2_BetaVsac_2);
            public const string BetaNsac_1_BetaVsac_1 = nameof(BetaNsac_1_BetaVsac_1);
            public const string BetaXs = nameof(BetaXs);
            public const string cc = nameof(cc);
            public const string ca2 = nameof(ca2);
            public const string c1_red = nameof(c1_red);
            public const string d = nameof(d);
            public const string ds = nameof(ds);
            public const string dsL = nameof(dsL);
            public const string e_max = nameof(e_max);
            public const string es = nameof(es);
            public const string es_z_1 = nameof(es_z_1);
            public const string Fck = nameof(Fck);
            public const string fyk = nameof(fyk);
            public const string Gamma_Ms_flex = nameof(Gamma_Ms_flex);
            public const string Gamma_Mss_N = nameof(Gamma_Mss_N);
            public const string Gamma_Mss_V = nameof(Gamma_Mss_V);
            public const string GammaM_c = nameof(GammaM_c);
            public const string GammaM_cp = nameof(GammaM_cp);
            public const string GammaM_s_a = nameof(GammaM_s_a);
            public const string GammaM_s_a_x = nameof(GammaM_s_a_x);
            public const string GammaM_sc = nameof(GammaM_sc);
            public const string GammaM_sc_x = nameof(GammaM_sc_x);
            public const string GammaMs_l = nameof(GammaMs_l);
            public const string GammaInst = nameof(GammaInst);
            public const string GammaMs_re = nameof(GammaMs_re);
            public const string h = nameof(h);
            public const string hef = nameof(hef);
            public const string K12 = nameof(K12);
            public const string k13 = nameof(k13);
            /// <summary>
            /// The class jumps from k13 to K5, with no k14 constant between them.
            /// </summary>
            public const string K5 = nameof(K5);
            public const string K8 = nameof(K8);
            public const string K9 = nameof(K9);
            public const string M0Rkss = nameof(M0Rkss);
            public const string maxMEd = nameof(maxMEd);
            public const string MchEd = nameof(MchEd);
            public const string min_s_s = nameof(min_s_s);
            /// <summary>
            /// MRd_s_flex and MRk_s_flex appear without _eq partners, as does every other
            /// resistance key in this class.
            /// </summary>
            public const string MRd_s_flex = nameof(MRd_s_flex);
            public const string MRk_s_flex = nameof(MRk_s_flex);
            public const string MRkss = nameof(MRkss);
            public const string AlphaM = nameof(AlphaM);
            public const string la = nameof(la);
            public const string n_eff = nameof(n_eff);
            /// <summary>
            /// Only the base forms of N0Rk and its c, cb and s_l variants are declared here. Code
            /// that needs an _eq text must take it from EotaKeys.
            /// </summary>
            public const string N0Rk = nameof(N0Rk);
            public const string N0Rk_c = nameof(N0Rk_c);
            public const string N0Rk_cb_c1 = nameof(N0Rk_cb_c1);
            public const string N0Rk_cb_c2 = nameof(N0Rk_cb_c2);
            public const string N0Rk_s_l = nameof(N0Rk_s_l);
            public const string NaEd = nameof(NaEd);
            public const string Nd = nameof(Nd);
            public const string NhEd_re = nameof(NhEd_re);
            public const string NRd_a = nameof(NRd_a);
            public const string NRd_cb_c1 = nameof(NRd_cb_c1);
            public const string NRd_cb_c2 = nameof(NRd_cb_c2);
            public const string NRd_re = nameof(NRd_re);
            public const string NRk_a = nameof(NRk_a);
            public const string NRk_cb_c1 = nameof(NRk_cb_c1);
            public const string NRk_cb_c2 = nameof(NRk_cb_c2);
            public const string NRk_re = nameof(NRk_re);
            public const string NRd_c = nameof(NRd_c);
            public const string NRd_p = nameof(NRd_p);
            public const string NRd_s_l = nameof(NRd_s_l);
            public const string NRd_s_s = nameof(NRd_s_s);
            public const string NRd_sa = nameof(NRd_sa);
            public const string NRd_sc = nameof(NRd_sc);
            public const string NRd_sp = nameof(NRd_sp);
            public const string NRk_c = nameof(NRk_c);
            public const string NRk_c_x = nameof(NRk_c_x);
            public const string NRk_p = nameof(NRk_p);
            public const string NRk_s_l = nameof(NRk_s_l);
            public const string NRk_s_s = nameof(NRk_s_s);
            public const string NRk_sa = nameof(NRk_sa);
            public const string NRk_sc = nameof(NRk_sc);
            public const string NRk_sp = nameof(NRk_sp);
            public const string Psi_1N = nameof(Psi_1N);
            public const string Psi_sV = nameof(Psi_sV);
            public const string Psi_hV = nameof(Psi_hV);
            public const string Psi_sv90 = nameof(Psi_sv90);
            public const string Psi_ch_90V = nameof(Psi_ch_90V);
            public const string Psi_hV90 = nameof(Psi_hV90);
            public const string Psi_ecV = nameof(Psi_ecV);
            public const string Psi_ch_c_Nb_c1 = nameof(Psi_ch_c_Nb_c1);
            public const string Psi_ch_c_Nb_c2 = nameof(Psi_ch_c_Nb_c2);
            public const string Psi_ch_c_Nsp = nameof(Psi_ch_c_Nsp);
            public const string Psi_ch_cN = nameof(Psi_ch_cN);
            public const string Psi_ch_cV = nameof(Psi_ch_cV);
            public const string Psi_ch_e_Nsp = nameof(Psi_ch_e_Nsp);
            public const string Psi_ch_eN = nameof(Psi_ch_eN);
            public const string Psi_ch_h_Nb_c1 = nameof(Psi_ch_h_Nb_c1);
            public const string Psi_ch_h_Nb_c2 = nameof(Psi_ch_h_Nb_c2);
            public const string Psi_ch_hV = nameof(Psi_ch_hV);
            public const string Psi_ch_s_Nb_c1 = nameof(Psi_ch_s_Nb_c1);
            public const string Psi_ch_s_Nb_c2 = nameof(Psi_ch_s_Nb_c2);
            public const string Psi_ch_s_Nsp = nameof(Psi_ch_s_Nsp);
            public const string Psi_ch_sN = nameof(Psi_ch_sN);
            public const string Psi_ch_sV = nameof(Psi_ch_sV);
            public const string Psi_hsp = nameof(Psi_hsp);
            public const string Psi_reN = nameof(Psi_reN);
            public const string Psi_reV = nameof(Psi_reV);
            public const string Psi_ucr_N = nameof(Psi_ucr_N);
            public const string Psi_cN_x = nameof(Psi_cN_x);
            public const string Psi_eN_x = nameof(Psi_eN_x);
            public const string Psi_sN_x = nameof(Psi_sN_x);
            public const string red_VRd_s_l = nameof(red_VRd_s_l);
            public const string s_1N = nameof(s_1N);
            public const string s_cbo = nameof(s_cbo);
            public const string s_cbol = nameof(s_cbol);
            public const string s_cbor = nameof(s_cbor);
            public const string V0Rk_c = nameof(V0Rk_c);
            public const string V0Rk_c_x = nameof(V0Rk_c_x);
            public const string V0Rkc_x90 = nameof(V0Rkc_x90);
            public const string VRkc_x90 = nameof(VRkc_x90);
            public const string VRdc_x90 = nameof(VRdc_x90);
            public const string VaEd = nameof(VaEd);
            public const string VaEd_x = nameof(VaEd_x);
            public const string Vd = nameof(Vd);
            /// <summary>
            /// This is the same "Vd_y" literal as in EotaKeys, so both classes yield an identical
            /// Vdy key.
            /// </summary>
            public const string Vdy = "Vd_y";
            public const string VbEd = nameof(VbEd);
            public const string VbEd_x = nameof(VbEd_x);
            public const string VbEd_y = nameof(VbEd_y);
            public const string VRd_c = nameof(VRd_c);
            public const string VRd_c_xx = nameof(VRd_c_xx);
            public const string VRd_c90 = nameof(VRd_c90);
            public const string VRd_cp = nameof(VRd_cp);
            public const string VRd_cp_x = nameof(VRd_cp_x);
            public const string VRd_s_l = nameof(VRd_s_l);
            public const string VRd_s_l_x = nameof(VRd_s_l_x);
            public const string VRd_s_s = nameof(VRd_s_s);
            public const string VRd_sa = nameof(VRd_sa);
            public const string VRd_sa_x = nameof(VRd_sa_x);
            public const string VRd_sa_red = nameof(VRd_sa_red);
            public const string VRd_sc = nameof(VRd_sc);
            public const string VRd_sc_x = nameof(VRd_sc_x);
            public const string VRd_sc_red = nameof(VRd_sc_red);
            public const string VRk_c = nameof(VRk_c);
            public const string VRk_c_xx = nameof(VRk_c_xx);
            public const string VRk_cp = nameof(VRk_cp);
            public const string VRk_cp_x = nameof(VRk_cp_x);
            public const string VRk_s_l = nameof(VRk_s_l);
            public const string VRk_s_l_x = nameof(VRk_s_l_x);
            public const string VRk_sa = nameof(VRk_sa);
            public const string VRk_sa_x = nameof(VRk_sa_x);
            public const string VRk_sc = nameof(VRk_sc);
            public const string VRk_sc_x = nameof(VRk_sc_x);
            /// <summary>
            /// The z to Phi_re_Sum_Nstj group matches the tail of EotaKeys one for one.
            /// </summary>
            public const string z = nameof(z);
            public const string k1 = nameof(k1);
            public const string k2 = nameof(k2);
            public const string k3 = nameof(k3);
            public const string Lsyt = nameof(Lsyt);
            public const string n_re = nameof(n_re);
            public const string Sum_Lst = nameof(Sum_Lst);
            public const string Sum_Nstj = nameof(Sum_Nstj);
            public const string Phi_re = nameof(Phi_re);
            public const string N_re = nameof(N_re);
            public const string Phi_re_Sum_Nstj = nameof(Phi_re_Sum_Nstj);
        }
        /// <summary>
        /// Key set whose values are written as formula-style literals rather than derived from
        /// identifiers. Some names also occur in the Eota classes with different text: DiBtKeys.Nd
        /// is "F_z,d", while EotaKeys.Nd is "Nd". Callers therefore get different keys depending on
        /// which class they qualify a name with.
        /// </summary>
        public static class DiBtKeys
        {
            /// <summary>
            /// F_z,d
            /// </summary>
            public const string Nd = "F_z,d";

            /// <summary>
            /// F_y,d
            /// </summary>
            public const string Vd = "F_y,d";

            /// <summary>
            /// Nxd, Vd and Nd differ only in the letter after "F_", that is x, y and z. The comma
            /// before d is part of the key text, so code that builds or splits these keys must keep
            /// it.
            /// </summary>
            public const string Nxd = "F_x,d";
            /// <summary>
            /// dN maps to "d_N", so the underscore sits inside the key text even though the
            /// identifier has none.
            /// </summary>
            public const string dN = "d_N";
            /// <summary>
            /// "angle" is the only all-lowercase value in DiBtKeys. Whether other case forms match
            /// it depends on the comparison the consumer uses.
            /// </summary>
            public const string Angle = "angle";
            /// <summary>
            /// FEd and FRd keep the same underscore style as MEd, MRd and NRd further down: a
            /// letter, an underscore, then the rest.
            /// </summary>
            public const string FEd = "F_Ed";
            public const string FRd = "F_Rd";
            /// <summary>
            /// The zul_ prefix appears on two keys, "zul_dN" here and "zul_FFR" below. Each pairs
            /// with a plain key of the same stem ("d_N", "F_FR").
            /// </summary>
            public const string ZuldN = "zul_dN";
            /// <summary>
            /// The beta_ keys follow one rule: "beta_" plus the text of a related key with its own
            /// underscore removed. For example, "F_Rd" becomes "beta_FRd" and "d_N" becomes
            /// "beta_dN".
            /// </summary>
            public const string betaFRd = "beta_FRd";
            /// <summary>
            /// The two max keys are spelled differently: "F_Ed,max" uses a comma before max, while
            /// "d_Nmax" joins max on directly. A key built by appending a fixed suffix would match
            /// only one of them.
            /// </summary>
            public const string FEdmax = "F_Ed,max";
            public const string dNmax = "d_Nmax";
            /// <summary>
            /// betadN pairs with dN and dNmax through its "beta_dN" text, in the same way betaFRd
            /// pairs with FRd.
            /// </summary>
            public const string betadN = "beta_dN";
            /// <summary>
            /// The M_Ed, M_Rd and N_Rd texts use the same letter-underscore-subscript form as F_Ed
            /// and F_Rd above.
            /// </summary>
            public const string MEd = "M_Ed";
            public const string MRd = "M_Rd";
            public const string NRd = "N_Rd";
            /// <summary>
            /// betaMRd and betaNEd apply the beta_ rule to M_Rd and to N_Ed. No N_Ed key is
            /// declared in this class.
            /// </summary>
            public const string betaMRd = "beta_MRd";
            public const string betaNEd = "beta_NEd";
            /// <summary>
            /// FFR maps to "F_FR" and is the stem of the last three keys, which give its plain,
            /// zul_ and beta_ forms.
            /// </summary>
            public const string FFR = "F_FR";
            public const string zulFFR = "zul_FFR";
            public const string betaFFR = "beta_FFR";
        }
    }
}
