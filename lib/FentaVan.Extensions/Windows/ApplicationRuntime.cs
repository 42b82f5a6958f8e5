namespace FentaVan.Extensions.Windows
{
    /// <summary>
    /// Runtime levels of the application services.
    /// </summary>
    public static class ApplicationRuntime
    {
        /// <summary>
        /// The level of the running application's own services (the shared instance); further runtimes count up from it.
        /// </summary>
        public const int Runtime = 0;
    }
}
