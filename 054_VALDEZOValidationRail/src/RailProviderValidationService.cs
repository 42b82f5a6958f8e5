/*
 * Hands out validation contexts: GetValidation builds a new RailProviderValidationContext on every
 * call, and Name reports the full type name.
 */
using VALDEZO.Contracts;
using VALDEZO.Validation.Rail.Providers;

namespace VALDEZO.Validation.Rail
{
  internal class RailProviderValidationService : IRailProviderValidationService
	{
    public string Name => GetType().FullName;
    public void Dispose() { }

    public void OnApplicationServiceLoadFinished(IApplicationService sender) { }

    public IValidationContext GetValidation(IRailProvider railProvider, IApplicationService serviceContainer) {
      return new RailProviderValidationContext(railProvider, serviceContainer);
    }
	}
}
