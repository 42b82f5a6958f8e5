/*
 * Implements IVariantCalculation by returning the variantType field through a read-only property.
 * The parameterless constructor leaves that field at its default value.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    /*
     * Implementierung der Berechnungsvarianten
     * Hier im Namespace: VALDEZO.Calculation.EOTA
     */
    class VariantCalculation : IVariantCalculation
    {
        ECalculationVariantType variantType;
        public VariantCalculation() { }
        public ECalculationVariantType VariantType
        {
            get { return variantType; }
        }
    }
}
