using System.Collections.Generic;
using FentaVan.Extensions;
using FentaVan.Formula;
using Xunit;

namespace VALDEZO.Tests.Common
{
    /// <summary>
    /// Proof symbols are formula trees of IOperand: operations nest as operands, and printing and
    /// description lookup walk them by concrete type.
    /// </summary>
    public class FormulaOperandTests
    {
        private static void CollectVarnames(IOperand operand, List<string> names)
        {
            var operation = operand.ThrowIfNull(nameof(operand)).As<IOperation>();
            if (operation != null)
            {
                CollectVarnames(operation.Operand1, names);
                CollectVarnames(operation.Operand2, names);
                return;
            }
            var varname = operand.As<VarnameOperand>();
            names.Add(varname.Name + "_" + varname.Index);
        }

        [Fact]
        public void NestedInteractionSymbol_IsWalkedThroughItsOperands()
        {
            IOperand beta = new Operation
            {
                Operand1 = new VarnameOperand { Name = "b", Index = "N" },
                Operator = "+",
                Operand2 = new Operation
                {
                    Operand1 = new VarnameOperand { Name = "b", Index = "V" },
                    Operator = "*",
                    Operand2 = new VarnameOperand { Name = "k", Index = "a" },
                    HasEnclosingMarks = true
                }
            };
            var names = new List<string>();

            CollectVarnames(beta, names);

            Assert.Equal(new[] { "b_N", "b_V", "k_a" }, names);
        }

        [Fact]
        public void OperationWithMissingOperand_StopsTheWalk()
        {
            IOperand incomplete = new Operation { Operand1 = new VarnameOperand { Name = "N", Index = "Rd,c" }, Operator = "-" };

            var e = Assert.Throws<System.ArgumentNullException>(() => CollectVarnames(incomplete, new List<string>()));
            Assert.Equal("operand", e.ParamName);
        }
    }
}
