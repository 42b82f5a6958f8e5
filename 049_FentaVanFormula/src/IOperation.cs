/*
 * Describes a formula node of two operands joined by an operator string, which can itself serve as
 * an operand.
 */
namespace FentaVan.Formula
{
	public interface IOperation : IOperand
	{
		IOperand Operand1 { get; set; }
		string Operator { get; set; }
		IOperand Operand2 { get; set; }
	}
}
