using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert die geometrischen Eigenschaften der gewünschten Grundplattengröße, geometrische Parameter 
    /// auf Grundlage von EOTA TR 047 Anhang A
    /// </summary>
    public interface IBoltGeometry2 : IBoltGeometry
    {
        /// <summary>
        /// Parameters as named in EOTA TR 047 Annex A.
        /// </summary>
        Linear B1 { get; }
        Linear B2 { get; }
        Linear K { get; }
    }
}
