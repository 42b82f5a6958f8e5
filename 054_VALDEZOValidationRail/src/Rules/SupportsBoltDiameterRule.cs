/*
 * Warns when rails do not support the bolt diameter of the position. The class is marked Obsolete.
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
    [Obsolete("Da die Schrauben in der Schiene nicht mehr nur vom Durchmesser abhängig sind, sondern durch die Positionsdaten gefiltert werden, kann womöglich kein Schraubendurchmesser gefunden werden")]
    internal class SupportsBoltDiameterRule : AbstractRailProviderValidationRule
    {
        #region Ctor

        public SupportsBoltDiameterRule(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        #endregion Ctor

        #region Public Methods

        public override bool Applies(IRailProvider provider, IPosition position)
        {
            // A diameter that reads as NaN in millimetres keeps the rule from applying.
            return ContainsRails(provider) && position != null && !double.IsNaN(position.Bolt.Diameter[Linear.mm]);
        }

        public override IValidationMessage Validate(IRailProvider provider, IPosition position)
        {
            if (!Applies(provider, position))
            {
                throw new InvalidOperationException();
            }

            // The diameter is rebuilt as a millimetre Linear before it is passed to
            // SupportsBoltDiameter.
            Linear diameter = Linear.Create(position.Bolt.Diameter[Linear.mm], Linear.mm);

            // The same warning is returned whether no rail or only some rails support the
            // diameter, so null comes back only when every rail supports it. It reuses the
            // RailBoltsEmpty ID with fixed text rather than a resource string.
            if (provider.Rails.All(rail => !rail.SupportsBoltDiameter(diameter)))
            {
                return new ValidationMessage(EValidationMessageID.RailBoltsEmpty, EValidationMessageType.Warning, string.Format("Unterstützt den gewählten Schraubendurchmesser nicht."));
            }

            if (provider.Rails.Any(rail => !rail.SupportsBoltDiameter(diameter)))
            {
                return new ValidationMessage(EValidationMessageID.RailBoltsEmpty, EValidationMessageType.Warning, string.Format("Unterstützt den gewählten Schraubendurchmesser nicht."));
            }

            return null;
        }
    }

    #endregion Public Methods
}
