/*
 * Abstracts how IServiceContainer instances are made, either with no argument or from a given
 * IServiceProvider.
 */
using System;
using System.ComponentModel.Design;

namespace VALDEZO.BusinessModel
{
    public interface IServiceContainerFactory
    {
        IServiceContainer CreateContainer();

        IServiceContainer CreateContainer(IServiceProvider provider);
    }
}
