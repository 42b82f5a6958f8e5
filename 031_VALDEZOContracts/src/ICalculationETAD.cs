namespace VALDEZO.Contracts
{
    /// <summary>
    /// Calculation variant for the ETAD design code (ETACN too).
    /// </summary>
    public interface ICalculationETAD : ICalculationVariant
    {
    }
}
