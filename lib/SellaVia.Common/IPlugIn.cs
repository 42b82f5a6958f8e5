namespace SellaVia.Common
{
    /// <summary>
    /// A plug-in loaded from the configuration; Activate starts it with the application services.
    /// </summary>
    public interface IPlugIn
    {
        void Activate(IApplicationServices services);
        void DeActivate();
    }
}
