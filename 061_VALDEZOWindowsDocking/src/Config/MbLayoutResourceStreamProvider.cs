/*
 * Supplies the embedded Mb.Layout.xml layout resource from this assembly's manifest resources.
 */
namespace VALDEZO.Windows.Docking.Config
{
    internal class MbLayoutResourceStreamProvider : AbstractResourceStreamProvider
    {
        #region constructors

        public MbLayoutResourceStreamProvider() : base("VALDEZO.Windows.Docking.Config.Mb.Layout.xml")
        {
        }

        #endregion
    }
}
