/*
 * A rule reports whether it applies to the rails and a position, then validates them into a
 * message.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Validation.Rail.Rules
{
    public interface IRailProviderValidationRule
    {
        #region Methods

        bool Applies(IRailProvider provider, IPosition position);

        IValidationMessage Validate(IRailProvider provider, IPosition position);

        #endregion Methods
    }
}
