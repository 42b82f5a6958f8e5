/*
 * Factory that returns a new PartsListService on every CreateService call, typed as IService.
 */
using SellaVia.Common;
using SellaVia.Contact;
using SellaVia.Data;
using VALDEZO.Contracts;

namespace VALDEZO.PartsList
{
    public class PartsListServiceFactory : IServiceFactory
    {
        public SellaVia.Common.IService CreateService()
        {
            return new PartsListService();
        }
    }
}
