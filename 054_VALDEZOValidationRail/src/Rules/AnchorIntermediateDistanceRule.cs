/*
 * Checks the anchor intermediate distance of each rail via ViolatesAnchorIntermediateDistance and
 * returns an error message or null. It applies whenever ContainsRails accepts the provider.
 */
using System;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Validation.Extensions;
using VALDEZO.Validation.Resources;

namespace VALDEZO.Validation.Rail.Rules
{
  internal class AnchorIntermediateDistanceRule : AbstractRailProviderValidationRule
	{
    public AnchorIntermediateDistanceRule(IServiceProvider serviceProvider) : base(serviceProvider) { }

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
      if (provider.Rails.All(rail => rail.ViolatesAnchorIntermediateDistance())) {
        return new ValidationMessage(
          EValidationMessageID.RailAnchorInsideDistance,
          EValidationMessageType.Error,
          EtaDResource.AnchorDistanceValidationIntermediate
        );
      }

      // SINGLE Validierung
      if (provider.Rails.Any(rail => rail.ViolatesAnchorIntermediateDistance())) {
        return new ValidationMessage(
          EValidationMessageID.RailAnchorInsideDistance,
          EValidationMessageType.Error,
          EtaDResource.AnchorDistanceValidationIntermediate
        );
      }

      return null;
    }
  }
}
