using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// This check holds only the load, the nominal resistance, and the factor and its product.
    /// </summary>
    public interface INscICC : IProof
    {
        double Beta { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Nua { get; }
        /// <summary>
        /// A&N 2015 [5]5.5 (34)*/ [4]5.3 (24)*
        /// </summary>
        Pointload Nsc { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        Pointload Phi_x_Nsc { get; }
        /// <summary>
        /// A&N 2015 [5]*/ [4]*
        /// </summary>
        double Phi_Nsc { get; }
    }
}
