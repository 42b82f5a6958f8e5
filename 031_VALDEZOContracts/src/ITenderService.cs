namespace VALDEZO.Contracts
{
    /// <summary>
    /// Service of the tender texts.
    /// </summary>
    public interface ITenderService : IService
    {
    }
}
