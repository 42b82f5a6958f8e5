/*
 * Defines one callback that receives the service container as an IServiceProvider.
 */
using System;

namespace SellaVia.Services
{
    public interface IDelayLoadService
    {
        void OnContainerLoadFinished(IServiceProvider container);
    }
}
