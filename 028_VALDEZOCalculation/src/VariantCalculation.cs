/*
 * Exposes a read-only variant type that the constructor never sets, so VariantType keeps the
 * enum's default value.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation
{
    class VariantCalculation : IVariantCalculation
    {
        private ECalculationVariantType variantType;

        #region Constructor
        public VariantCalculation()
        {
        }
        #endregion

        #region Properties
        public ECalculationVariantType VariantType => variantType;
        #endregion
    }
}
