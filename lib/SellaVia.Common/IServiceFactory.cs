namespace SellaVia.Common
{
    /// <summary>
    /// Factory named in configuration; the application services create it and ask it for its service.
    /// </summary>
    public interface IServiceFactory
    {
        IService CreateService();
    }
}
