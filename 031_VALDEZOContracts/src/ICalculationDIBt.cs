namespace VALDEZO.Contracts
{
    /// <summary>
    /// Calculation variant for the German DIBt approval.
    /// </summary>
    public interface ICalculationDIBt : ICalculationVariant
    {
    }
}
