using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert die geometrischen Eigenschaften der gewünschten Grundplattengröße, geometrische Parameter
    /// auf Grundlage von UPAT - ANHANG C.
    /// </summary>
    public interface IBoltGeometry3 : IBoltGeometry
    {
        /// <summary>
        /// Dicke der Grundplatte
        /// </summary>
        Linear B1 { get; }

        /// <summary>
        /// Breite der Grundplatte
        /// </summary>
        Linear B2 { get; }

        /// <summary>
        /// Lochdurchmesser der Grundplatte
        /// </summary>
        Linear B3 { get; }

        /// <summary>
        /// Abstand der Lochmitte der Grundplatte zur Schaftmitte der Schraube
        /// </summary>
        Linear K { get; }
    }
}
