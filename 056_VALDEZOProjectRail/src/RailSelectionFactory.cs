/*
 * Creates a new RailSelection each time the service host asks for one.
 */
using VALDEZO.Contracts;
using SellaVia.Common;

namespace VALDEZO.Project.Rail
{  
  public class RailSelectionFactory : IServiceFactory
  {
    public SellaVia.Common.IService CreateService()
    {
      return new RailSelection();
    }
  }
}
