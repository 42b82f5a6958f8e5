namespace FentaVan.Formula
{
    /// <summary>
    /// A part of a formula: a variable name (VarnameOperand), an operation of two operands
    /// (IOperation) or a LaTeX text. Printing dispatches on the concrete type.
    /// </summary>
    public interface IOperand
    {
    }
}
