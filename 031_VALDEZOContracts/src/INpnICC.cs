using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Pullout check for one anchor; the comments reference the standard's equations.
    /// </summary>
    public interface INpnICC : IProof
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
        /// A&N 2015 [5]5.6; 5.11*/ [4]5.3; 5.9*
        /// </summary>
        Pointload Npn { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Phi_x_Npn { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        double Phi_pn { get; }
        /// <summary>
        /// A&N 2015 [5]5.11 (60)*/ [4]5.9 (49)*
        /// </summary>
        double Psi_cp { get; }
        /// <summary>
        /// A&N 2015 [5]5.11 (40)*/ [4]5.9 (36)*
        /// </summary>
        Pointload Np { get; }
        /// <summary>
        /// A&N 2015 [5]5.11 (38)*/ [4]5.9 (34)*
        /// </summary>
        Surface Abrg { get; }
        /// <summary>
        ///  A&N 2015 [5]5.11*/ [4]5.9*
        /// </summary>
        Distributedload fc { get; }
    }
}
