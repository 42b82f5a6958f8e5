using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Side-face check; compared with INsb90ICC, it adds Psi_s_Nb and Psi_g_Nb.
    /// </summary>
    public interface INsbICC : IProof
    {
        double Beta { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Nua { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (34)*/ [4]5.3 (24)*
        /// </summary>
        Pointload Nsb { get; }
        /// <summary>
        /// A&N 2015 [5]5.6 (34)*/ [4]5.3 (24)*
        /// </summary>
        Pointload N0sb { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (35+36)*/ [4]5.3 (25+26)*
        /// </summary>
        double Psi_c_Nb { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (35+36)*/ [4]5.3 (25+26)*
        /// </summary>
        double Psi_h_Nb { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (35+36)*/ [4]5.3 (25+26)*
        /// </summary>
        double Psi_co_Nb { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (37)*/ [4]5.3 (27)*
        /// </summary>
        double Psi_s_Nb { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (38)*/ [4]5.3 (28)*
        /// </summary>
        double Psi_g_Nb { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Linear s_cr_Nb { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Linear c_cr_Nb { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        double mod_seis { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Phi_x_Nsb { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        double Phi_Nc { get; }
    }
}
