/*
 * Defines a service that gives typed access to value kernels and exposes the validation value
 * provider.
 */
using VALDEZO.Contracts.ValueKernels;
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    public interface IValueService : IService
    {
        /// <summary>
        /// KernelType must implement IValueKernel, so callers ask by interface, for example
        /// GetKernel&lt;IValueKernelDIBt&gt;().
        /// </summary>
        KernelType GetKernel<KernelType>() where KernelType : IValueKernel;
        IValidationValueProvider ValidationValueProvider { get; }
    }
}
