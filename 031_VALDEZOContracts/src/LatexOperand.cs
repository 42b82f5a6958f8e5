/*
 * Formula operand that adds only a settable LaTeX string to its base.
 */
using FentaVan.Formula;

namespace VALDEZO.Contracts
{
    public class LatexOperand : AOperandBase, FentaVan.Formula.IOperand
    {
        public LatexOperand()
        {
        }

        public string LatexString { get; set; }
    }
}
