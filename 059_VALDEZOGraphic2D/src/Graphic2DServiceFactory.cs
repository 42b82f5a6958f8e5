/*
 * Creates a new Graphic2DService on each CreateService call.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Graphic2D
{
    class Graphic2DServiceFactory : SellaVia.Common.IServiceFactory
    {
        public SellaVia.Common.IService CreateService()
        {
            return new Graphic2DService();
        }
    }
}
