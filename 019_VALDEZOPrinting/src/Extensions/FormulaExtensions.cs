/*
 * Turns formula operands into printable strings. A generic entry point dispatches on the type
 * argument to overloads for variable names, operations and LaTeX operands. When the type argument
 * matches none of them, it falls back to reflection on the runtime type. Variable names print as
 * the name with a subscripted index, operations recurse into both operands, and LaTeX operands are
 * wrapped in Latex tags.
 */
using System;
using System.Linq;
using FentaVan.Extensions;
using FentaVan.Formula;
using VALDEZO.Contracts;

namespace VALDEZO.Printing.Extensions
{
  public static class FormulaExtensions
  {
    public static string ToPrintableString<T>(this T operand) where T : IOperand
    {
      // These checks test the static type argument T, not the runtime type of operand; the runtime
      // type is only considered further down.
      if (typeof(VarnameOperand).IsAssignableFrom(typeof(T)))
        return ToPrintableString((VarnameOperand)(object)operand);
      if (typeof(Operation).IsAssignableFrom(typeof(T)))
        return ToPrintableString((Operation)(object)operand);
      if (typeof(LatexOperand).IsAssignableFrom(typeof(T)))
        return ToPrintableString((LatexOperand)(object)operand);
      // When the runtime type differs from T, the generic overload (one type parameter, one
      // parameter of that type) is located by reflection and invoked again with the runtime type.
      // This lets an operand typed as IOperand reach its concrete overload. A null operand, or one
      // whose runtime type equals T, reaches the exception. An exception thrown inside Invoke
      // arrives wrapped in TargetInvocationException.
      if (operand != null && !Equals(operand.GetType(), typeof(T)))
        return (string)typeof(FormulaExtensions).GetMethods().Where(m => m.Name == "ToPrintableString" && m.IsStatic && m.IsGenericMethodDefinition)
          .Select(m => new { m, typeParams = m.GetGenericArguments() })
          .Select(c => new { c, normalParams = c.m.GetParameters() })
          .Where(c => c.c.typeParams.Length == 1 &&
                      c.normalParams.Length == 1 &&
                      c.c.typeParams.Single() == c.normalParams.Single().ParameterType)
          .Select(c => c.c.m)
          .Single().MakeGenericMethod(operand.GetType()).Invoke(null, new object[] { operand });
        
      throw new NotSupportedException("The operand type is not supported.");
    }

    public static string ToPrintableString(this VarnameOperand operand)
    {
      operand.ThrowIfNull(nameof(operand));
      // A name of v with an index of 1 gives v</BOT/1/>.
      return operand.Name.ToVar(operand.Index);
    }

    public static string ToPrintableString(this Operation operation)
    {
      operation.ThrowIfNull(nameof(operation));
      // Both operands go back through ToPrintableString, so nested operations print recursively.
      // Parentheses are added only when this operation has enclosing marks, e.g. a + b prints as
      // (a + b).
      return operation.HasEnclosingMarks 
        ? $"({operation.Operand1.ToPrintableString()} {operation.Operator} {operation.Operand2.ToPrintableString()})" 
        : $"{operation.Operand1.ToPrintableString()} {operation.Operator} {operation.Operand2.ToPrintableString()}";
    }

    public static string ToPrintableString(this LatexOperand operation)
    {
      operation.ThrowIfNull(nameof(operation));
      return $"<Latex>{operation.LatexString}</Latex>";
    }

  }
}
