/*
 * Supplies the embedded Docking.xml layout resource, the same one the fallback layout command
 * loads.
 */
namespace VALDEZO.Windows.Docking.Config
{
    internal class DefaultLayoutResourceStreamProvider : AbstractResourceStreamProvider
    {
        #region constructors

        public DefaultLayoutResourceStreamProvider() : base("VALDEZO.Windows.Docking.Config.Docking.xml")
        {
        }

        #endregion
    }
}
