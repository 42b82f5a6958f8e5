namespace VALDEZO.Contracts
{
    /// <summary>
    /// Calculation variant for the Australian EOTA design code; it is an EOTA calculation as well.
    /// </summary>
    public interface ICalculationEOTAAUS : ICalculationEOTA
    {
    }
}
