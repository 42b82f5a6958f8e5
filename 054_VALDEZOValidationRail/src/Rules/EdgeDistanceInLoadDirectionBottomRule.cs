/*
 * Compares the edge distance c12 in load direction with each rail's C_min from the base class. If
 * some rails need more than c12, the result is a warning; if all do, it is an error. The message
 * quotes the smallest required distance among the failing rails, in the main linear unit.
 */
using System;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation.Resources;

namespace VALDEZO.Validation.Rail.Rules
{
  internal class EdgeDistanceInLoadDirectionBottomRule : AbstractCMinValidationRule
	{
    public EdgeDistanceInLoadDirectionBottomRule(IServiceProvider serviceProvider) : base(serviceProvider) { }

    // IAbstractValidationRule

    // Applies
    // ----------------------------
    public override bool Applies(IRailProvider provider, IPosition position) {
      // position is null-checked before its Geometry is read, and the rule applies only when
      // EdgeC12 is set.
      return ContainsRails(provider) && position != null && position.Geometry.EdgeC12;
    }

    // Rule
    // ----------------------------
    public override IValidationMessage Validate(IRailProvider provider, IPosition position) {
      if (!Applies(provider, position)) {
        throw new InvalidOperationException();
      }

      var measurementService = m_serviceProvider.GetService<IMeasurementService>();

      // The query is deferred, so Count and Min each enumerate it again and recompute get_C_min.
      // Example: c12 = 120 mm with rails needing 150 and 100 mm; one of two rails fails, so the
      // result is a warning quoting 150.
      var wrongBottoms = provider.Rails.Select(rail => new { rail, min = get_C_min(rail, position) }).Where(e => position.Geometry.c12[Linear.mm] < e.min[Linear.mm]);
      var max = wrongBottoms.Select(e => e.min);
      var wrongBottomsCount = max.Count();

      if (wrongBottomsCount > 0) {
        int railCount = provider.Rails.Count();
        if (wrongBottomsCount > railCount) {
          throw new InvalidOperationException();
        }

        EValidationMessageType type = EValidationMessageType.Warning;
        if (wrongBottomsCount == railCount) {
          type = EValidationMessageType.Error;
        }

        return new ValidationMessage(
          EValidationMessageID.C12FloorBreak,
          type,
          string.Format(
            EtaDResource.HasToBeAtLeast12Format,
            EtaDResource.EdgeDistanceInLoadDirection,
            max.Min().ToString(measurementService.MainLinearUnit, false), // Geschütztes Format mit 12 Wert
            measurementService.MainLinearUnit.Symbol
          )
        );
      }
      return null;
    }
  }
}
