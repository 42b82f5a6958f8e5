/*
 * Checks the anchor end distance of each rail via ViolatesAnchorEndDistance and returns an error
 * message or null. It applies whenever ContainsRails accepts the provider.
 */
using System;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Validation.Extensions;
using VALDEZO.Validation.Resources;

namespace VALDEZO.Validation.Rail.Rules
{
  internal class AnchorEndDistanceRule : AbstractRailProviderValidationRule
	{
    public AnchorEndDistanceRule(IServiceProvider serviceProvider) : base(serviceProvider) { }

    // IAbstractValidationRule

    // Prüft Applies
    // ----------------------------
    public override bool Applies(IRailProvider provider, IPosition position) {
      return ContainsRails(provider);
    }

    // Prüft Regel
    // ----------------------------
    public override IValidationMessage Validate(IRailProvider provider, IPosition position) {
      // Validate may only be called when Applies is true; otherwise it throws.
      if (!Applies(provider, position)) {
        throw new InvalidOperationException();
      }

      // Alles FALSCH?
      if (provider.Rails.All(rail => rail.ViolatesAnchorEndDistance())) {
        return new ValidationMessage(
          EValidationMessageID.RailAnchorEndDistance,
          EValidationMessageType.Error,
          EtaDResource.AnchorDistanceValidationEnd
        );
      }

      // SINGLE Validierung
      if(provider.Rails.Any(rail => rail.ViolatesAnchorEndDistance())) {
        return new ValidationMessage(
          EValidationMessageID.RailAnchorEndDistance,
          EValidationMessageType.Error,
          EtaDResource.AnchorDistanceValidationEnd
        );
      }

      return null;
    }
  }
}
