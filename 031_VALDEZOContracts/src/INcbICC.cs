using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// The doc comments cite the equation numbers of the referenced standard, in two editions.
    /// </summary>
    public interface INcbICC : IProof
    {
        /// <summary>
        /// This holds the result of this check.
        /// </summary>
        double Beta { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        double mod_seis { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Nua { get; }
        /// <summary>
        /// A&N 2015 [5]5.6 (40)*/ [4]5.3 (30)*
        /// </summary>
        Pointload Ncb { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Phi_x_Ncb { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        double Phi_Ncb { get; }
        /// <summary>
        /// Charakteristischer Wert des Widerstands des Ankers gegen verhindertes Ausbrechen.
        /// A&N 2015 [5]5.5 (34)*/ [4]5.3 (24)*
        /// </summary>
        Pointload Nb { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (34)*/ [4]5.3 (24)*
        /// </summary>
        double Psi_sN { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (35+36)*/ [4]5.3 (25+26)*
        /// </summary>
        double Psi_edN { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (35+36)*/ [4]5.3 (25+26)*
        /// </summary>
        double Psi_coN { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (35+36)*/ [4]5.3 (25+26)*
        /// </summary>
        double Psi_cN { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (35+36)*/ [4]5.3 (25+26)*
        /// </summary>
        double Psi_cpN { get; }

        /// <summary>
        /// Verarbeitungsgröße
        /// </summary>
        Linear S_cr_N { get; }

        /// <summary>
        /// Verarbeitungsgröße
        /// </summary>
        Linear C_cr_N { get; }
    }
}
