using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Repräsentiert ein Schraubennachweis
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IBoltProof : IProof
    {

        /// <summary>
        /// Wertet aus, ob alle dazugehörigen Belastungen dieses Nachweises erfüllt sind
        /// </summary>
        bool IsCalculationSuccessful { get; }

        /// <summary>
        /// Ermittelt die anliegende senkrechte Kräfte
        /// </summary>
        Linear x { get; }

        /// <summary>
        /// Ermittelt die gewünschte <see cref="IBolt"/>
        /// </summary>
        IBolt Bolt { get; }

        /// <summary>
        /// Ermittelt das Validierungsnachweis der Schraube zur Berücksichtigung aller standardisierten Vorgaben 
        /// an die Schrauben
        /// </summary>
        IBoltValidationProof ValidationProof { get; }
    }
}
