namespace VALDEZO.Contracts
{
    /// <summary>
    /// Base of the listeners that attach to the calculation service.
    /// </summary>
    public interface ICalculationServiceListener : IServiceListener
    {
    }
}
