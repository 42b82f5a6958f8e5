/*
 * Binds RailPairMarginRule into the validation base; createRule runs on the first read of Rule,
 * with the provider given to the constructor.
 */
using System;
using VALDEZO.Validation.Rail.Rules;

namespace VALDEZO.Validation.Rail.Validations
{
  internal class RailPairMarginValidation : AbstractValidationRuleProvider
	{
    public RailPairMarginValidation(IServiceProvider serviceProvider) : base(serviceProvider) { }
    protected override IRailProviderValidationRule createRule(IServiceProvider serviceProvider) { return new RailPairMarginRule(serviceProvider); }
	}
}
