namespace VALDEZO.Contracts.ValueKernels
{
    /// <summary>
    /// Base of the design-code value kernels that the value service looks up by type.
    /// </summary>
    public interface IValueKernel
    {
    }
}
