/*
 * Warns when a position's component thickness is below the smallest minimum thickness the value
 * service reports across all rails.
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
    internal class MinComponentThicknessRule : AbstractRailProviderValidationRule
    {
        #region Ctor

        public MinComponentThicknessRule(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #endregion Ctor

        #region Public Methods

        public override bool Applies(IRailProvider provider, IPosition position)
        {
            return ContainsRails(provider) && position != null;
        }

        public override IValidationMessage Validate(IRailProvider provider, IPosition position)
        {
            // Throws InvalidOperationException when Applies is false, so callers check Applies
            // first.
            if (!Applies(provider, position))
            {
                throw new InvalidOperationException();
            }

            // Taking the minimum over rails means the warning appears only when the thickness is
            // below every rail's minimum. Example: rail minimums of 100 and 120 mm give 100, so a
            // thickness of 110 mm passes.
            Linear h_inst_min = provider.Rails.Min(rail => m_serviceProvider.GetService<IValueService>().ValidationValueProvider.GetMinimumComponentThickness(rail, position));

            IMeasurementService measurementService = m_serviceProvider.GetService<IMeasurementService>();

            // Both sides are compared in millimetres, so the units the values are stored in do not
            // matter.
            if (position.Geometry.ComponentThickness[Linear.mm] < h_inst_min.Value(Linear.mm))
            {
                return new ValidationMessage(EValidationMessageID.ComponentThicknessFloorBreak, EValidationMessageType.Warning, string.Format(EtaDResource.HasToBeAtLeast12Format, EtaDResource.ComponentThickness, h_inst_min.ToString(measurementService.MainLinearUnit, false), measurementService.MainLinearUnit.Symbol));
            }

            return null;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Returns a fixed number for each listed profile name, for example 90 for "40/22" and 52
        /// for "30/10". Any other profile sums hef and the first anchor's head height, both in
        /// millimetres, so that rail must have at least one anchor.
        /// </summary>
        protected double get_h_inst(IRail rail)
        {
            switch (rail.Profile.Name)
            {
                case "72/48":
                    return 195;

                case "72/49":
                    return 195;

                case "55/42":
                    return 185;

                case "52/34":
                    return 165;

                case "54/33":
                    return 165;

                case "50/30":
                    return 100;

                case "49/30":
                    return 100;

                case "40/22":
                    return 90;

                case "40/25":
                    return 90;

                case "38/17":
                    return 85;

                case "30/10":
                    return 52;

                case "30/20":
                    return 86;

                case "28/15":
                    return 50;

                default:
                    return rail.Properties.hef[Linear.mm] + rail.Anchors[0].Properties.Geometry.HeadHeight.Value(Linear.mm);
            }
        }

        #endregion Protected Methods
    }
}
