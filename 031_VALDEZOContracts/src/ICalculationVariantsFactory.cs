/*
 * Builds a list of calculation variants for a given position.
 */
using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    public interface ICalculationVariantsFactory
    {
        List<ICalculationVariant> CreatesCalculationVariant(IPosition position);
    }
}
