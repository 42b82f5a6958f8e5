/*
 * A formula operand holding a variable Name and an Index, both as strings.
 */
using System;

namespace FentaVan.Formula
{
	public class VarnameOperand : AOperandBase, IOperand
	{
		public string Name { get; set; }

		public string Index { get; set; }
	}
}
