/*
 * Service factory returning a new RailProviderValidationService on each CreateService call.
 */
using SellaVia.Common;

namespace VALDEZO.Validation.Rail
{
  public class RailProviderValidationServiceFactory : IServiceFactory
	{
    public IService CreateService() {
      return new RailProviderValidationService();
    }
  }
}
