/*
 * Binds SupportsBoltDiameterRule into the validation base. The Obsolete attribute makes the
 * compiler warn wherever this class is referenced and points to SupportsBoltDiameterRule.
 */
using System;
using VALDEZO.Validation.Rail.Rules;

namespace VALDEZO.Validation.Rail.Validations
{
  [Obsolete("Siehe SupportsBoltDiameterRule")]
  internal class SupportsBoltDiameterValidation : AbstractValidationRuleProvider
	{
    public SupportsBoltDiameterValidation(IServiceProvider serviceProvider) : base(serviceProvider) { }
    protected override IRailProviderValidationRule createRule(IServiceProvider serviceProvider) { return new SupportsBoltDiameterRule(serviceProvider); }
	}
}
