namespace VALDEZO.Contracts
{
    /// <summary>
    /// Calculation variant for the European (EOTA) design code.
    /// </summary>
    public interface ICalculationEOTA : ICalculationVariant
    {
    }
}
