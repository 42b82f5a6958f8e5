/*
 * Creates a new RailProvider each time the service host asks for one.
 */
using SellaVia.Common;
using VALDEZO.Contracts;

namespace VALDEZO.Project.Rail
{  
  public class RailProviderFactory : IServiceFactory
  {
    public SellaVia.Common.IService CreateService()
    {
      return new RailProvider();
    }
  }
}
