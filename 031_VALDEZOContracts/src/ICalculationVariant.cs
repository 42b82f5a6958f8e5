/*
 * A calculation core that also exposes its IVariantCalculation.
 */
using SellaVia.Data;

namespace VALDEZO.Contracts
{
    public interface ICalculationVariant : ICalculationCore
    {
        IVariantCalculation VariantCalculation { get; }
    }
}
