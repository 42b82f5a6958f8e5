/*
 * Checks the c11 edge distance of a position against the per-rail minimum from get_C_min, but only
 * for positions whose geometry has EdgeC11 set.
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
    internal class EdgeDistanceInLoadDirectionTopRule : AbstractCMinValidationRule
    {
        #region Ctor

        public EdgeDistanceInLoadDirectionTopRule(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #endregion Ctor

        #region Public Methods

        public override bool Applies(IRailProvider provider, IPosition position)
        {
            return ContainsRails(provider) && position != null && position.Geometry.EdgeC11;
        }

        public override IValidationMessage Validate(IRailProvider provider, IPosition position)
        {
            // Callers must check Applies first; otherwise this throws InvalidOperationException.
            if (!Applies(provider, position))
            {
                throw new InvalidOperationException();
            }

            IMeasurementService measurementService = m_serviceProvider.GetService<IMeasurementService>();

            // Lazy query selecting rails whose minimum in millimetres exceeds c11. Count and Min
            // each enumerate it again, so get_C_min runs for every rail on each pass.
            var minOffenders = provider.Rails
                .Select(rail => new { rail, min = get_C_min(rail, position) })
                .Where(e => position.Geometry.c11[Linear.mm] < e.min.Value(Linear.mm))
                .Select(e => e.min);

            int minOffendersCount = minOffenders.Count();
            if (minOffendersCount > 0)
            {
                int railsCount = provider.Rails.Count();

                // The offender count cannot exceed the rail count as long as Rails yields the same
                // items on each enumeration; the throw guards that.
                if (minOffendersCount > railsCount)
                {
                    throw new InvalidOperationException();
                }

                // Error when only some rails fall short, Warning when every rail does. Example:
                // with three rails, two offenders give Error and three give Warning.
                EValidationMessageType validationMessageType = EValidationMessageType.Error;
                if (minOffendersCount == railsCount)
                {
                    validationMessageType = EValidationMessageType.Warning;
                }

                // The message quotes the smallest offending minimum, formatted in the main linear
                // unit.
                return new ValidationMessage(EValidationMessageID.C11FloorBreak, validationMessageType, string.Format(EtaDResource.HasToBeAtLeast12Format, EtaDResource.EdgeDistanceInLoadDirection, minOffenders.Min().ToString(measurementService.MainLinearUnit, false), measurementService.MainLinearUnit.Symbol));
            }
            return null;
        }

        #endregion Public Methods
    }
}
