/*
 * Reports when the rail pair margin of a position is below the per-rail minimum from get_A_min. It
 * applies only when rails are present, a rail pair is used and the design code is DiBt.
 */
using System;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation.Extensions;
using VALDEZO.Validation.Resources;

namespace VALDEZO.Validation.Rail.Rules
{
    internal class RailPairMarginRule : AbstractRailProviderValidationRule
    {
        #region Ctor

        public RailPairMarginRule(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #endregion Ctor

        #region Public Methods

        public override bool Applies(IRailProvider provider, IPosition position)
        {
            return ContainsRails(provider) && position != null && position.Geometry.RailPairUsed && position.Common.DesignCode == EDesignCode.DiBt;
        }

        public override IValidationMessage Validate(IRailProvider provider, IPosition position)
        {
            // Throws InvalidOperationException when Applies is false, so callers check Applies
            // first.
            if (!Applies(provider, position))
            {
                throw new InvalidOperationException();
            }

            IMeasurementService measurementService = m_serviceProvider.GetService<IMeasurementService>();
            // A rail offends when its minimum exceeds the position's margin in millimetres. A NaN
            // minimum never satisfies the comparison, so rails with unlisted profiles never
            // offend. The query is lazy, and Count and Min each enumerate it again.
            var minOffenders = provider.Rails
                .Select(rail => new { rail, min = get_A_min(rail, position.Material.IsReinforcedConcrete) })
                .Where(e => position.Geometry.RailPairMargin[Linear.mm] < e.min)
                .Select(e => Linear.Create(e.min, Linear.mm));

            int minOffendersCount = minOffenders.Count();
            if (minOffendersCount > 0)
            {
                int railsCount = provider.Rails.Count();

                if (minOffendersCount > railsCount)
                {
                    throw new InvalidOperationException();
                }

                // Error when only some rails offend, Warning when all of them do. Example: one
                // offender out of two rails gives Error.
                EValidationMessageType validationMessageType = EValidationMessageType.Error;
                if (minOffendersCount == railsCount)
                {
                    validationMessageType = EValidationMessageType.Warning;
                }

                // The message quotes the smallest offending minimum, converted to the main linear
                // unit.
                return new ValidationMessage(EValidationMessageID.RailpairDistanceFloorBreak, validationMessageType, string.Format(EtaDResource.HasToBeAtLeast12Format, EtaDResource.RailpairDistance, minOffenders.Min().ToString(measurementService.MainLinearUnit, false), measurementService.MainLinearUnit.Symbol));
            }
            return null;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Looks up a base value by profile name; "53/34" and "64/44" share 400. Unlisted profiles
        /// return NaN at once and skip the increase below.
        /// </summary>
        protected double get_A_min(IRail rail, bool isReinforcedConcrete)
        {
            double aMin;
            switch (rail.Profile.Name)
            {
                case "29/20":
                    aMin = 125;
                    break;

                case "38/23":
                    aMin = 150;
                    break;

                case "53/34":
                case "64/44":
                    aMin = 400;
                    break;

                case "41/22":
                    aMin = 100;
                    break;

                default:
                    return double.NaN;
            }

            // Outside reinforced concrete the base rises by 30 percent: "29/20" goes from 125 to
            // 162.5 and "41/22" from 100 to 130.
            if (!isReinforcedConcrete)
            {
                aMin += aMin * 0.30;
            }

            return aMin;
        }

        #endregion Protected Methods
    }
}
