/*
 * Tender service with no behavior beyond naming itself; disposal and the load-finished
 * notification are both empty.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Tender
{
    internal class TenderService : ITenderService
    {
        public string Name => GetType().FullName;

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }
    }
}
