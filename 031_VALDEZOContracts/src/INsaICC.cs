using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Steel-strength check; it holds only the load, the nominal resistance, and the factor and its
    /// product.
    /// </summary>
    public interface INsaICC : IProof
    {
        double Beta { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Nua { get; }
        /// <summary>
        /// A&N 2015 [5]5.3 (15)*/ [4]5.2 (15)*
        /// </summary>
        Pointload Nsa { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Phi_x_Nsa { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        double Phi_Nsa { get; }
    }
}
