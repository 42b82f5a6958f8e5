/*
 * Forwards kernel creation to the ValueKernelFactory built in the constructor, so it works before
 * OnApplicationServiceLoadFinished runs.
 */
using System.Collections.Generic;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Contracts;

namespace VALDEZO.Project
{
    internal partial class FactoryService : IValueKernelFactory
    {
        public IEnumerable<IValueKernel> createKernels(IApplicationService serviceContainer)
        {
            return ValueKernelFactory.createKernels(serviceContainer);
        }
    }
}
