/*
 * Gives subclasses the minimum distance C_min for a rail at a position, in millimetres. The rail's
 * own CMin is the default; under the DiBt design code it is replaced by a per-profile table value
 * chosen by whether a rail pair is used, and multiplied by 1.3 when the material is not reinforced
 * concrete.
 */
using System;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation.Rail.Validations;

namespace VALDEZO.Validation.Rail.Rules
{
  internal abstract class AbstractCMinValidationRule : AbstractRailProviderValidationRule
	{
		public AbstractCMinValidationRule(IServiceProvider serviceProvider) : base(serviceProvider) { }

    // Acquire
    // ----------------------------
    protected Linear get_C_min(IRail rail, IPosition position) {
      // Example: DiBt, single rail, profile 38/23, non-reinforced material gives 150 × 1.3 = 195
      // mm.
      var result = rail.Properties.CMin[Linear.mm];

      if (position.Common.DesignCode == EDesignCode.DiBt) {
        // Bauart ist DIBt, da kann sich die minimale
        // Component Distanz ändern.
        result = position.Geometry.RailPairUsed ? get_C_min_dibt_Pair(rail.Profile.Name) : get_C_min_dibt_Single(rail.Profile.Name);

        if (!position.Material.IsReinforcedConcrete) {
          result = result * 1.3;
        }
      }

      return Linear.Create(result, Linear.mm);
    }
    private double get_C_min_dibt_Single(string profileName) {
      switch (profileName) {
        case "29/20":
          return 100;

        case "38/23":
          return 150;

        case "53/34":
          return 200;

        case "41/22":
          return 100;

        case "64/44":
          return 250;

        // Unlisted profiles yield NaN, which stays NaN after the 1.3 factor; any < comparison
        // against NaN is false.
        default:
          return double.NaN;
      }
    }
    private double get_C_min_dibt_Pair(string profileName) {
      switch (profileName) {
        case "29/20":
          return 140;

        case "38/23":
          return 225;

        case "53/34":
          return 200;

        case "41/22":
          return 100;

        case "64/44":
          return 250;

        default:
          return double.NaN;
      }
    }
  }
}
