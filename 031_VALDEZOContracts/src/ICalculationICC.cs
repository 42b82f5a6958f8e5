namespace VALDEZO.Contracts
{
    /// <summary>
    /// Calculation variant for the ICC design code.
    /// </summary>
    public interface ICalculationICC : ICalculationVariant
    {
    }
}
