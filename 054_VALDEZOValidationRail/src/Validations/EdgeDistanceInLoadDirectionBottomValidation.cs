/*
 * Binds EdgeDistanceInLoadDirectionBottomRule, which compares c12 with each rail's C_min, into the
 * validation base; the rule is created on the first read of Rule.
 */
using System;
using VALDEZO.Validation.Rail.Rules;

namespace VALDEZO.Validation.Rail.Validations
{
  internal class EdgeDistanceInLoadDirectionBottomValidation : AbstractValidationRuleProvider
	{
    public EdgeDistanceInLoadDirectionBottomValidation(IServiceProvider serviceProvider) : base(serviceProvider) { }
    protected override IRailProviderValidationRule createRule(IServiceProvider serviceProvider) { return new EdgeDistanceInLoadDirectionBottomRule(serviceProvider); }
	}
}
