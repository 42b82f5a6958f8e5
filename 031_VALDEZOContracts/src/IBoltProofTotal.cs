using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Gesamtschraubennachweis, welche durch diverse Schraubennachweise charakterisiert wird
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProofTotal : IProof
    {

        /// <summary>
        /// type cast of proof type
        /// </summary>
        T getAs<T>() where T : IBoltProofTotal;
    }
}
