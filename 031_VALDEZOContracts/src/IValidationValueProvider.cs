/*
 * Supplies a minimum component thickness as a Linear for a given rail and position.
 */
using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    public interface IValidationValueProvider
    {
        Linear GetMinimumComponentThickness(IRail rail, IPosition position);
    }
}
