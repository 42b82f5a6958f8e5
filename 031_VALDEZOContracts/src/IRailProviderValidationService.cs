/*
 * Builds an IValidationContext for a rail provider and takes the application service as an
 * explicit argument.
 */
namespace VALDEZO.Contracts
{
    public interface IRailProviderValidationService : IService
    {
        IValidationContext GetValidation(IRailProvider railProvider, IApplicationService serviceContainer);
    }
}
