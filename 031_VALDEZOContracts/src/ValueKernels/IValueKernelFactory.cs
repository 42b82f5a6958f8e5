using System.Collections.Generic;

namespace VALDEZO.Contracts.ValueKernels
{
    /// <summary>
    /// Defines an Interface getter for kernels
    /// </summary>
    public interface IValueKernelFactory
    {
        /// <summary>
        /// creates Kernels
        /// </summary>
        IEnumerable<IValueKernel> createKernels(IApplicationService serviceContainer);
    }
}
