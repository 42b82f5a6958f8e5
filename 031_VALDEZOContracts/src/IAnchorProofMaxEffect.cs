using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Beschreibt die Maximalauslastung für 
    /// </summary>
    public interface IAnchorProofMaxEffect
    {
        /// <summary>
        /// x-Koordinate 
        /// </summary>
        Linear dx { get; }
    }
}
