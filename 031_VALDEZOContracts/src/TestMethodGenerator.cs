using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Writes the source of a test method for a web calculation: the request as an object
    /// initializer, the call of the calculation, and one assertion per value of the expected
    /// response. Numbers are written under the invariant culture.
    /// </summary>
    public static class TestMethodGenerator
    {
        private const string IndentText = "    ";

        /// <summary>
        /// Returns the test method methodName, each line indented by indentLevel steps of four
        /// spaces. The test class supplies Calculate(request), which returns the actual response.
        /// </summary>
        public static string CreateTestMethod(string methodName, object request, object response, int indentLevel)
        {
            string indent = Indent(indentLevel);
            string bodyIndent = Indent(indentLevel + 1);
            var sb = new StringBuilder();
            sb.AppendLine(indent + "[TestMethod]");
            sb.AppendLine(indent + "public void " + methodName + "()");
            sb.AppendLine(indent + "{");
            sb.AppendLine(bodyIndent + "var request = " + Literal(request, indentLevel + 1) + ";");
            sb.AppendLine();
            sb.AppendLine(bodyIndent + "var response = Calculate(request);");
            sb.AppendLine();
            AppendAsserts(sb, response, "response", bodyIndent);
            sb.AppendLine(indent + "}");
            return sb.ToString();
        }

        /// <summary>
        /// The C# expression that makes value: literals for numbers, strings, bools and enum
        /// values, an initializer for lists and objects (settable properties, by name) whose lines
        /// are indented from indentLevel on.
        /// </summary>
        private static string Literal(object value, int indentLevel)
        {
            if (value == null)
                return "null";
            if (value is string text)
                return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
            if (value is bool flag)
                return flag ? "true" : "false";
            if (value is double number)
                return Number(number);
            if (value is System.Enum)
                return EnumLiteral((System.Enum)value);
            if (value.GetType().IsPrimitive || value is decimal)
                return Convert.ToString(value, CultureInfo.InvariantCulture);

            var sb = new StringBuilder();
            string indent = Indent(indentLevel);
            string innerIndent = Indent(indentLevel + 1);
            sb.AppendLine("new " + TypeName(value.GetType()));
            sb.AppendLine(indent + "{");
            if (value is IList list)
            {
                foreach (object item in list)
                    sb.AppendLine(innerIndent + Literal(item, indentLevel + 1) + ",");
            }
            else
            {
                foreach (PropertyInfo pi in Properties(value).Where(n => n.CanWrite && n.GetSetMethod() != null))
                    sb.AppendLine(innerIndent + pi.Name + " = " + Literal(pi.GetValue(value), indentLevel + 1) + ",");
            }

            sb.Append(indent + "}");
            return sb.ToString();
        }

        /// <summary>
        /// Asserts each readable property of obj under path: doubles within 0.0001 (NaN by
        /// double.IsNaN), lists by count and then element by element, other objects property by
        /// property.
        /// </summary>
        private static void AppendAsserts(StringBuilder sb, object obj, string path, string indent)
        {
            if (obj == null)
            {
                sb.AppendLine(indent + "Assert.IsNull(" + path + ");");
                return;
            }

            foreach (PropertyInfo pi in Properties(obj))
                AppendAssert(sb, pi.GetValue(obj), path + "." + pi.Name, indent);
        }

        private static void AppendAssert(StringBuilder sb, object value, string path, string indent)
        {
            if (value == null)
                sb.AppendLine(indent + "Assert.IsNull(" + path + ");");
            else if (value is double number && double.IsNaN(number))
                sb.AppendLine(indent + "Assert.IsTrue(double.IsNaN(" + path + "));");
            else if (value is double finite && !double.IsInfinity(finite))
                sb.AppendLine(indent + "Assert.AreEqual(" + Number(finite) + ", " + path + ", 0.0001);");
            else if (value is string || value is System.Enum || value.GetType().IsPrimitive || value is decimal)
                sb.AppendLine(indent + "Assert.AreEqual(" + Literal(value, 0) + ", " + path + ");");
            else if (value is IList list)
            {
                sb.AppendLine(indent + "Assert.AreEqual(" + list.Count + ", " + path + ".Count);");
                for (int i = 0; i < list.Count; i++)
                    AppendAssert(sb, list[i], path + "[" + i + "]", indent);
            }
            else
                AppendAsserts(sb, value, path, indent);
        }

        /// <summary>
        /// Public instance properties without indexers, sorted by name so the output stays the same
        /// from run to run.
        /// </summary>
        private static PropertyInfo[] Properties(object obj)
        {
            return obj.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(n => n.CanRead && n.GetIndexParameters().Length == 0)
                .OrderBy(n => n.Name)
                .ToArray();
        }

        private static string Number(double value)
        {
            if (double.IsNaN(value))
                return "double.NaN";
            if (double.IsPositiveInfinity(value))
                return "double.PositiveInfinity";
            if (double.IsNegativeInfinity(value))
                return "double.NegativeInfinity";
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// EType.Member; a combination of flags as EType.A | EType.B, an undefined value as a cast.
        /// </summary>
        private static string EnumLiteral(System.Enum value)
        {
            string typeName = value.GetType().Name;
            string text = value.ToString();
            if (text.Length > 0 && (char.IsDigit(text[0]) || text[0] == '-'))
                return "(" + typeName + ")" + text;
            return string.Join(" | ", text.Split(new[] { ", " }, StringSplitOptions.None).Select(n => typeName + "." + n));
        }

        /// <summary>
        /// The type's C# name without namespace; generic types with their arguments (List&lt;Load&gt;).
        /// </summary>
        private static string TypeName(Type type)
        {
            if (!type.IsGenericType)
                return type.Name;
            return type.Name.Substring(0, type.Name.IndexOf('`')) + "<" + string.Join(", ", type.GetGenericArguments().Select(TypeName)) + ">";
        }

        private static string Indent(int level)
        {
            return string.Concat(Enumerable.Repeat(IndentText, level));
        }
    }
}
