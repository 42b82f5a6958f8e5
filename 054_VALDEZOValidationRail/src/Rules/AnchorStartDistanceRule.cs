/*
 * Checks the anchor start distance of each rail via ViolatesAnchorStartDistance and returns an
 * error message or null. It applies whenever ContainsRails accepts the provider.
 */
using System;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Validation.Extensions;
using VALDEZO.Validation.Resources;

namespace VALDEZO.Validation.Rail.Rules
{
  internal class AnchorStartDistanceRule : AbstractRailProviderValidationRule
	{
    public AnchorStartDistanceRule(IServiceProvider serviceProvider) : base(serviceProvider) { }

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
      if (provider.Rails.All(rail => rail.ViolatesAnchorStartDistance())) {
        return new ValidationMessage(
          EValidationMessageID.RailAnchorStartDistance,
          EValidationMessageType.Error,
          EtaDResource.AnchorDistanceValidationStart
        );
      }

      // SINGLE Validierung
      if (provider.Rails.Any(rail => rail.ViolatesAnchorStartDistance())) {
        return new ValidationMessage(
          EValidationMessageID.RailAnchorStartDistance,
          EValidationMessageType.Error,
          EtaDResource.AnchorDistanceValidationStart
        );
      }

      return null;
    }
  }
}
