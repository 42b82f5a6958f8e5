/*
 * Warns when rails have no bolts according to IsBoltsEmpty. The rule applies whenever rails exist,
 * whatever the position is, including null.
 */
using System;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation.Extensions;
using VALDEZO.Validation.Rail.Properties;

namespace VALDEZO.Validation.Rail.Rules
{
    internal class SupportsBoltsRule : AbstractRailProviderValidationRule
    {
        #region Ctor

        public SupportsBoltsRule(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #endregion Ctor

        #region Public Methods

        public override bool Applies(IRailProvider provider, IPosition position)
        {
            return ContainsRails(provider);
        }

        public override IValidationMessage Validate(IRailProvider provider, IPosition position)
        {
            if (!Applies(provider, position))
            {
                throw new InvalidOperationException();
            }

            // Both checks return the same warning. The result is therefore a warning if at least
            // one rail is empty, and null only when every rail has bolts.
            if (provider.Rails.All(rail => rail.IsBoltsEmpty()))
            {
                return new ValidationMessage(EValidationMessageID.RailBoltsEmpty, EValidationMessageType.Warning, Properties.Resources.NoMatchingBolts);
            }

            if (provider.Rails.Any(rail => rail.IsBoltsEmpty()))
            {
                return new ValidationMessage(EValidationMessageID.RailBoltsEmpty, EValidationMessageType.Warning, Properties.Resources.NoMatchingBolts);
            }
            return null;
        }

        #endregion Public Methods
    }
}
