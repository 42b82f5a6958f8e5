/*
 * Creates four value kernels that share one application service container, and returns them in a
 * fixed order as a read-only collection.
 */
using VALDEZO.Contracts; 
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Project.ValueKernels;
using System.Collections.Generic; 

namespace VALDEZO.Project
{
    class ValueKernelFactory : IValueKernelFactory
    {
        public IEnumerable<IValueKernel> createKernels(IApplicationService serviceContainer)
        {
            // AsReadOnly wraps the list, so the returned collection refuses any attempt to add or
            // remove kernels.
            var kernels = new List<IValueKernel>()
            {
                new ValueKernelDIBt(serviceContainer),
                new ValueKernelETA(serviceContainer),
                new ValueKernelICC(serviceContainer),
                new ValueKernelEOTA(serviceContainer)
            }.AsReadOnly();

            return kernels; 
        }
    }
}
