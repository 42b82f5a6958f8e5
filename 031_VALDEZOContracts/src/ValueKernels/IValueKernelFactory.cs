using System.Collections.Generic;
using FentaVan.DataModel.Kernel;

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
