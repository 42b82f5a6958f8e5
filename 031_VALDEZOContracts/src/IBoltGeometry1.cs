using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert die geometrischen Eigenschaften der gewünschten <see cref="IBolt"/>-Form, geometrische 
    /// Parameter auf Grundlage von DIN 18800 - Anhang A.2 Tabelle A2
    /// </summary>
    public interface IBoltGeometry1 : IBoltGeometry
    {
        /// <summary>
        /// Parameters as named in the DIN 18800 table cited above.
        /// </summary>
        Linear B1 { get; }
        Linear B2 { get; }
        Linear K { get; }
    }
}
