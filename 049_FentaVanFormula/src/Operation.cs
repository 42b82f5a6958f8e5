/*
 * Stores an operation's operands and operator as auto-properties, plus a HasEnclosingMarks flag.
 */
namespace FentaVan.Formula
{
	public class Operation : AOperandBase, IOperation
	{
		public IOperand Operand1 { get; set; }

		public string Operator { get; set; }

		public IOperand Operand2 { get; set; }

		public bool HasEnclosingMarks { get; set; }
	}
}
