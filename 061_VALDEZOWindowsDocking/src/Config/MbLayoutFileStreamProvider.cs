/*
 * Opens the Mb.Layout.xml file whose path MbLayoutFileProvider computes.
 */
namespace VALDEZO.Windows.Docking.Config
{
    internal class MbLayoutFileStreamProvider : AbstractFileStreamProvider
    {
        public MbLayoutFileStreamProvider() : base(new MbLayoutFileProvider().ConfigFilePath)
        {
        }
    }
}
