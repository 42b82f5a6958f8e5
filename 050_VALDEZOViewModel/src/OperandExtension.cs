/*
 * Turns a variable-name wrapper into a formula operand with the same name and index, passing null
 * through.
 */
using FentaVan.Formula;
using VALDEZO.Contracts;

namespace VALDEZO.ViewModel
{
	public static class OperandExtension
	{
		public static IOperand AsOperand(this IVarNameWrapper wrapper)
		{
			if (wrapper is null)
				return null;

			return new VarnameOperand
			{
				Name = wrapper.Name,
				Index = wrapper.Index
			};
		}
	}
}
