/*
 * Provides fixed string keys under two nested static classes, EtaKeys and IccKeys, inside the
 * partial DocumentVarnameFactory. Callers refer to a variable through a member name and receive
 * the string stored in that constant. Each member is a compile-time const, so the C# compiler
 * copies its value into every referencing assembly. Changing a value therefore needs those
 * assemblies to be rebuilt, or they keep the old string. Most members hold a value equal to their
 * own name, but several do not, and those are marked where they occur.
 */
namespace VALDEZO.ViewModel.ResultExplorer.Factories.Documents
{
    public static partial class DocumentVarnameFactory
    {
        /// <summary>
        /// Holds the EtaKeys string constants in one flat, static, non-instantiable class with no
        /// behaviour. A new key is added as another public const string. The C# compiler accepts
        /// two members with the same value, so a clash is not caught when building. If keys are
        /// used as case labels in one switch, equal values fail to compile there.
        /// </summary>
        public static class EtaKeys
        {       
            /// <summary>
            /// The member names differ in case from one another, as with a, K12 and k13. The string
            /// values keep exactly the same casing as the names, so code that compares with the
            /// default ordinal string equality must match that casing.
            /// </summary>
            public const string a = "a";
            public const string a_max = "a_max";
            /// <summary>
            /// These seven Alfa_ members do not store their own names. Each value swaps the Alfa_
            /// prefix for Psi_ch_, so Alfa_cN yields "Psi_ch_cN". Renaming the C# member leaves the
            /// key unchanged, and editing the value changes the key without touching callers'
            /// source.
            /// </summary>
            public const string Alfa_90V = "Psi_ch_90V";
            public const string Alfa_cN = "Psi_ch_cN";
            public const string Alfa_cV = "Psi_ch_cV";
            public const string Alfa_eN = "Psi_ch_eN";
            public const string Alfa_hV = "Psi_ch_hV";
            public const string Alfa_sN = "Psi_ch_sN";
            public const string Alfa_sV = "Psi_ch_sV";
            public const string As = "As";    
            /// <summary>
            /// The Beta members that join two names with an underscore are single keys, not pairs.
            /// For example, BetaN_BetaV is one string, "BetaN_BetaV", and nothing here splits it
            /// into two parts.
            /// </summary>
            public const string Beta_NM2_redV2 = "Beta_NM2_redV2";
            public const string Beta_NMk13_Vk13 = "Beta_NMk13_Vk13";
            public const string Beta_NM = "Beta_NM";     
            public const string BetaDeltaNRda = "BetaDeltaNRda";     
            public const string BetaDeltaNRdl = "BetaDeltaNRdl";
            public const string BetaM_flex = "BetaM_flex";
            public const string BetaN_BetaA = "BetaN_BetaA";
            public const string BetaN_BetaV = "BetaN_BetaV";
            public const string BetaN_BetaV_re = "BetaN_BetaV_re";   
            public const string BetaNc15_BetaVc15 = "BetaNc15_BetaVc15";
            public const string BetaNc_BetaVc12 = "BetaNc_BetaVc12";
            public const string BetaNc15_BetaVcp15 = "BetaNc15_BetaVcp15";
            public const string BetaNc_BetaVcp12 = "BetaNc_BetaVcp12";
            /// <summary>
            /// The suffix variants stand as separate keys with their own values. BetaNd_s and
            /// BetaVd_s are two distinct strings, as are BetaN_BetaV and BetaN_BetaV_re, so a
            /// caller must pick the exact member it needs.
            /// </summary>
            public const string BetaNd_s = "BetaNd_s";  
            public const string BetaNds2_BetaVds2 = "BetaNds2_BetaVds2";
            public const string BetaNRd_fi_a = "BetaNRd_fi_a";
            public const string BetaNRd_fi_l = "BetaNRd_fi_l";
            public const string BetaNRd_fi_a2_BetaVRd_fi_a2 = "BetaNRd_fi_a2_BetaVRd_fi_a2";
            public const string BetaNRd_fi_l2_BetaVRd_fi_l2 = "BetaNRd_fi_l2_BetaVRd_fi_l2";
            public const string BetaNRd_s_l = "BetaNRd_s_l";
            public const string BetaNsc2_BetaVsc2 = "BetaNsc2_BetaVsc2";
            public const string BetaNV = "BetaNV";  
            public const string BetaVd_s = "BetaVd_s";
            public const string BetaV_re = "BetaV_re";
            public const string BetaVRd_fi_a = "BetaVRd_fi_a";
            public const string BetaVRd_fi_l = "BetaVRd_fi_l";
            public const string BetaVRd_s_l = "BetaVRd_s_l";  
            public const string cc = "cc";
            public const string d = "d";  
            public const string DeltaNaEd = "DeltaNaEd";
            public const string DeltaNEd = "DeltaNEd";
            public const string DeltaNRda = "DeltaNRda";
            public const string DeltaNRdl = "DeltaNRdl";   
            public const string ds = "ds";
            public const string dsL = "dsL";
            public const string e_max = "e_max";
            public const string es = "es";
            public const string es_z_1 = "es_z_1";
            public const string fyk = "fyk";
            /// <summary>
            /// The Gamma members all keep their names as values. The Gamma_ and GammaM_ spellings
            /// differ, so "Gamma_Mss_N" and "GammaM_sc" are unrelated strings with no shared
            /// prefix.
            /// </summary>
            public const string Gamma_Ms_flex = "Gamma_Ms_flex";
            public const string Gamma_Mss_N = "Gamma_Mss_N";
            public const string Gamma_Mss_V = "Gamma_Mss_V";
            public const string GammaM_c = "GammaM_c";
            public const string GammaM_cp = "GammaM_cp";
            public const string GammaM_s_a = "GammaM_s_a";
            public const string GammaM_sc = "GammaM_sc";
            public const string GammaMs_l = "GammaMs_l";
            public const string GammaMs_re = "GammaMs_re";
            public const string K12 = "K12";
            public const string k13 = "k13";
            public const string K5 = "K5";   
            public const string M0Rkss = "M0Rkss";
            public const string maxMEd = "maxMEd";
            public const string MchEd = "MchEd";
            public const string Min_BetaNc_BetaVc = "Min_BetaNc_BetaVc";
            public const string Min_BetaNc_BetaVcp = "Min_BetaNc_BetaVcp";  
            public const string min_s_s = "min_s_s";
            public const string MRd_s_flex = "MRd_s_flex";
            public const string MRk_s_flex = "MRk_s_flex";
            public const string MRkss = "MRkss";   
            public const string AlphaM = "AlphaM";
            public const string la = "la";
            public const string n_eff = "n_eff";
            public const string N0Rk = "N0Rk";
            public const string N0Rk_c = "N0Rk_c";
            public const string NaEd = "NaEd";
            public const string Nd = "Nd";
            public const string NhEd_re = "NhEd_re";         
            public const string NRd_a = "NRd_a";
            public const string NRd_c = "NRd_c";
            /// <summary>
            /// NRd_cp maps to "NRd_p", without the c. So the member name and the emitted key
            /// differ, and a lookup written with the literal "NRd_cp" would not match this
            /// constant.
            /// </summary>
            public const string NRd_cp = "NRd_p";
            public const string NRd_fi_a = "NRd_fi_a";
            public const string NRd_fi_l = "NRd_fi_l";
            public const string NRd_l = "NRd_l";
            public const string NRd_s_l = "NRd_s_l";
            public const string NRd_s_s = "NRd_s_s";
            public const string NRd_sa = "NRd_sa";
            public const string NRd_sc = "NRd_sc";
            public const string NRd_sp = "NRd_sp";
            public const string NRk_c = "NRk_c";
            /// <summary>
            /// NRk_cp likewise maps to "NRk_p". By contrast, VRd_cp and VRk_cp further down keep
            /// "cp" in their values, so the N and V forms are not symmetric in the strings they
            /// produce.
            /// </summary>
            public const string NRk_cp = "NRk_p";
            public const string NRk_s_l = "NRk_s_l";
            public const string NRk_s_s = "NRk_s_s";
            public const string NRk_sa = "NRk_sa";
            public const string NRk_sc = "NRk_sc";
            public const string NRk_sp = "NRk_sp";  
            public const string Psi_1N = "Psi_1N";
            public const string Psi_hsp = "Psi_hsp";
            public const string Psi_reN = "Psi_reN";
            public const string Psi_reV = "Psi_reV";
            public const string Psi_ucr_N = "Psi_ucr_N";         
            public const string red_VRd_s_l = "red_VRd_s_l";     
            public const string s_1N = "s_1N";
            public const string s_slb = "s_slb";
            public const string s_sl = "s_sl";
            public const string s_sr = "s_sr";     
            public const string V0Rk_c = "V0Rk_c";
            public const string Vad = "Vad";
            public const string VaEd = "VaEd";
            public const string Vd = "Vd";
            public const string VRd_c = "VRd_c";
            public const string VRd_c90 = "VRd_c90";
            public const string VRd_cp = "VRd_cp";
            public const string VRd_fi_a = "VRd_fi_a";
            public const string VRd_fi_l = "VRd_fi_l";
            public const string VRd_s_l = "VRd_s_l";
            public const string VRd_s_s = "VRd_s_s";
            public const string VRd_sa = "VRd_sa";
            /// <summary>
            /// The _red members are keys of their own, so "VRd_sa_red" is a separate string from
            /// "VRd_sa". Code that handles both needs one constant for each.
            /// </summary>
            public const string VRd_sa_red = "VRd_sa_red";
            public const string VRd_sc = "VRd_sc";
            public const string VRd_sc_red = "VRd_sc_red";
            public const string VRd_re = "VRd_re";     
            public const string VRk_c = "VRk_c";
            public const string VRk_c_re = "VRk_c_re";
            public const string VRk_c_re_max = "VRk_c_re_max";
            public const string VRk_c_hook = "VRk_c_hook";
            public const string VRk_c_bond = "VRk_c_bond";
            public const string VRk_cp = "VRk_cp";
            public const string VRk_s_l = "VRk_s_l";
            public const string VRk_sa = "VRk_sa";
            public const string VRk_sc = "VRk_sc";
            public const string VRk_re = "VRk_re";    
            /// <summary>
            /// z is the last EtaKeys member. The closing brace of the class is followed by a
            /// semicolon, which C# allows after a type declaration and which has no effect.
            /// </summary>
            public const string z = "z";
        };

        /// <summary>
        /// Holds the IccKeys string constants, in the same const-string form as EtaKeys. Being a
        /// separate nested class, it has its own member names, but values are not kept apart. A
        /// string equal to one in EtaKeys is the same key to any code that compares by value.
        /// </summary>
        public static class IccKeys
        {
            /// <summary>
            /// The C_cr and S_cr members come in N and V forms, with Nb forms near the end of the
            /// class. All of them store their own names as values.
            /// </summary>
            public const string C_cr_V = "C_cr_V";
            public const string C_cr_N = "C_cr_N";
            public const string kcp = "kcp";
            public const string Lambda_Vcb = "Lambda_Vcb";
            public const string Lambda_Vsc = "Lambda_Vsc";
            public const string Lambda_Vsa = "Lambda_Vsa";
            public const string Nb = "Nb";
            public const string Ncb = "Ncb";
            public const string Ncb_x = "Ncb_x";
            public const string Np = "Np";
            public const string Npn = "Npn";
            public const string Nsc = "Nsc";
            public const string Nsa = "Nsa";
            public const string Nua = "Nua";
            public const string Phi_Ncb = "Phi_Ncb";
            public const string Phi_Npn = "Phi_Npn";
            public const string Phi_Nsc = "Phi_Nsc";
            public const string Phi_Nsa = "Phi_Nsa";
            public const string Phi_Vcb = "Phi_Vcb";
            public const string Phi_Vcp = "Phi_Vcp";
            public const string Phi_cN = "Phi_cN";
            public const string Phi_Vsc = "Phi_Vsc";
            public const string Phi_Vsc_x = "Phi_Vsc_x";
            public const string Phi_Vsa = "Phi_Vsa";
            public const string Phi_Vsa_x = "Phi_Vsa_x";
            /// <summary>
            /// The Phi_x_ members are distinct strings from their Phi_ counterparts, so Phi_x_Ncb
            /// gives "Phi_x_Ncb" while Phi_Ncb gives "Phi_Ncb". The _x_075 suffix is part of the
            /// literal key, not a value to be parsed.
            /// </summary>
            public const string Phi_x_Ncb = "Phi_x_Ncb";
            public const string Phi_x_Ncb_x_075 = "Phi_x_Ncb_x_075";
            public const string Phi_x_Npn = "Phi_x_Npn";
            public const string Phi_x_Npn_x_075 = "Phi_x_Npn_x_075";
            public const string Phi_x_Nsc = "Phi_x_Nsc";
            public const string Phi_x_Nsa = "Phi_x_Nsa";
            public const string Phi_x_Vcb = "Phi_x_Vcb";
            public const string Phi_x_Vcb_x = "Phi_x_Vcb_x";
            public const string Phi_x_Vcb_x1 = "Phi_x_Vcb_x1";
            public const string Phi_x_Vcb90 = "Phi_x_Vcb90";
            public const string Phi_x_Vcp = "Phi_x_Vcp";
            public const string Phi_x_Vcp_x = "Phi_x_Vcp_x";
            public const string Phi_x_Vsc = "Phi_x_Vsc";
            public const string Phi_x_Vsc_x = "Phi_x_Vsc_x";
            public const string Phi_x_Vsa = "Phi_x_Vsa";
            public const string Phi_x_Vsa_x = "Phi_x_Vsa_x";
            public const string Phi_x_Vsc_red = "Phi_x_Vsc_red";
            public const string Phi_x_Vsa_red = "Phi_x_Vsa_red";
            public const string Psi_cN = "Psi_cN";
            public const string Psi_sN_x = "Psi_sN_x";
            public const string Psi_coN = "Psi_coN";
            public const string Psi_coV = "Psi_coV";
            public const string Psi_cP = "Psi_cP";
            public const string Psi_cpN = "Psi_cpN";
            public const string Psi_cV = "Psi_cV";
            public const string Phi_cV = "Phi_cV";
            public const string Psi_edV = "Psi_edV";
            public const string Psi_edN = "Psi_edN";
            public const string Psi_hV = "Psi_hV";
            public const string Psi_sN = "Psi_sN";
            public const string Psi_sV = "Psi_sV";
            public const string S_cr_N = "S_cr_N";
            public const string S_cr_V = "S_cr_V";
            public const string AVc = "AVc";
            public const string AVc_x1 = "AVc_x1";
            public const string AVco = "AVco";
            public const string AVco_x1 = "AVco_x1";
            public const string Ca1_red = "Ca1_red";
            public const string Ca2_red = "Ca2_red";
            public const string Vb = "Vb";
            public const string Vb_x = "Vb_x";
            public const string Vb_x1 = "Vb_x1";
            public const string Vcb = "Vcb";
            public const string Vcb_x = "Vcb_x";
            public const string Vcb_x1 = "Vcb_x1";
            public const string Vcb90 = "Vcb90";
            public const string Vcp = "Vcp";
            public const string Vcp_x = "Vcp_x";
            public const string Vsc = "Vsc";
            public const string Vsc_x = "Vsc_x";
            public const string Vsa = "Vsa";
            public const string Vsa_x = "Vsa_x";
            public const string Vsc_red = "Vsc_red";
            public const string Vsa_red = "Vsa_red";
            public const string Vua = "Vua";
            public const string Vua_x = "Vua_x";
            /// <summary>
            /// These Beta members join two names into one key, as in EtaKeys, and each stores its
            /// own name as its value.
            /// </summary>
            public const string BetaNcb_BetaVcp = "BetaNcb_BetaVcp";
            /// <summary>
            /// IccKeys.BetaNsc2_BetaVsc2 and EtaKeys.BetaNsc2_BetaVsc2 hold the same string,
            /// "BetaNsc2_BetaVsc2". Any store keyed by the string value sees both as a single
            /// entry.
            /// </summary>
            public const string BetaNsc2_BetaVsc2 = "BetaNsc2_BetaVsc2";
            public const string BetaNsa2_BetaVsa2 = "BetaNsa2_BetaVsa2";
            public const string BetaNsc2_BetaVsc_red2 = "BetaNsc2_BetaVsc_red2";
            public const string BetaNsa2_BetaVsa_red2 = "BetaNsa2_BetaVsa_red2";
            public const string BetaNsc_BetaVsc = "BetaNsc_BetaVsc";
            public const string BetaNsa_BetaVsa = "BetaNsa_BetaVsa";
            public const string BetaNcb_BetaVcb = "BetaNcb_BetaVcb";
            public const string BetaNcb_BetaVcb90 = "BetaNcb_BetaVcb90";
            public const string Phi_x_Nnc = "Phi_x_Nnc";
            /// <summary>
            /// Phi_x_VncY and the next member have a V in the member name but an N in the value. So
            /// Phi_x_VncY yields "Phi_x_NncY" and Phi_x_VncX yields "Phi_x_NncX".
            /// </summary>
            public const string Phi_x_VncY = "Phi_x_NncY";
            public const string Phi_x_VncX = "Phi_x_NncX";
            public const string N0sb = "N0sb";
            public const string Nsb = "Nsb";
            /// <summary>
            /// Phi_x_Nc stores "Phi_Nc", without the x_ segment, unlike the Phi_x_Nsb and Phi_x_Nnc
            /// members around it. Searching for the literal "Phi_x_Nc" will not find this key.
            /// </summary>
            public const string Phi_x_Nc = "Phi_Nc";
            public const string Phi_Nsb = "Phi_Nsb";
            public const string Phi_x_Nsb = "Phi_x_Nsb";
            public const string Phi_x_Nsb_x_075 = "Phi_x_Nsb_x_075";
            /// <summary>
            /// The trailing Psi_, S_cr_ and C_cr_ members ending in Nb are keys separate from their
            /// N forms. Psi_cNb gives "Psi_cNb", which differs from the "Psi_cN" key declared
            /// earlier in this class.
            /// </summary>
            public const string Psi_cNb = "Psi_cNb";
            public const string Psi_coNb = "Psi_coNb";
            public const string Psi_gNb = "Psi_gNb";
            public const string Psi_hNb = "Psi_hNb";
            public const string Psi_sNb = "Psi_sNb";
            public const string S_cr_Nb = "S_cr_Nb";
            public const string C_cr_Nb = "C_cr_Nb";
        }
    }
}
