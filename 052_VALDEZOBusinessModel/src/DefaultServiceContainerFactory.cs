/*
 * Creates ServiceContainer instances, either standalone or chained to a parent provider that
 * answers lookups the container cannot resolve itself.
 */
using System;
using System.ComponentModel.Design;

namespace VALDEZO.BusinessModel
{
  public class DefaultServiceContainerFactory : IServiceContainerFactory
  {
    #region IServiceContainerProvider Members

    public IServiceContainer CreateContainer()
    {
      return new ServiceContainer();
    }

    public IServiceContainer CreateContainer( IServiceProvider provider )
    {
      return new ServiceContainer( provider );
    }

    #endregion
  }
}
