/*
 * Creates a new BoltSelection, which gets its selection source only after load.
 */
using SellaVia.Common;

namespace VALDEZO.Project.Bolt
{
    public class BoltSelectionFactory : IServiceFactory
    {

        public IService CreateService()
        {
            return new BoltSelection();
        }
    }
}
