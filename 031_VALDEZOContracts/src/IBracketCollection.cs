using FentaVan.DataModel;
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Collection of brackets that creates each new bracket from a fixture type.
    /// </summary>
    public interface IBracketCollection : IElementCollection<IBracket>
    {
        /// <summary>
        /// Adds a new element called "Bracket" with fixture type.
        /// </summary>
        /// <returns></returns>
        IBracket AddNew(EFixture bracketType);

        /// <summary>
        /// Adds a new element called "Bracket" with fixture type.
        /// </summary>
        /// <returns></returns>
        IBracket AddNew(EFixture bracketType, MeasurementUnit<Linear> unit);
    }
}
