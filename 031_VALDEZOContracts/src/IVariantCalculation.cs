/*
 * Defines a calculation that reports which ECalculationVariantType it is.
 */
namespace VALDEZO.Contracts
{
    public interface IVariantCalculation
    {
        ECalculationVariantType VariantType { get; }
    }
}
