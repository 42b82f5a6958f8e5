namespace VALDEZO.Windows.Docking.Config
{
    internal class DefaultLayoutFileStreamProvider : AbstractFileStreamProvider
    {
        /// <summary>
        /// Reads the layout saved under local application data in the VALDEZO folder.
        /// </summary>
        public DefaultLayoutFileStreamProvider() : base(new LocalAppDataConfigFileProvider().ConfigFilePath)
        {
        }
    }
}
