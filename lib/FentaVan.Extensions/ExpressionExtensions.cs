using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace FentaVan.Extensions
{
    /// <summary>
    /// Names read from lambda expressions.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// The name of the member the lambda body reads (<c>o =&gt; o.Name</c> gives "Name"); a conversion
        /// around the member, as for value types boxed to object, is skipped.
        /// </summary>
        public static string GetMemberName(this LambdaExpression expression)
        {
            Expression body = expression.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            MemberExpression member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not read a member.", nameof(expression));
            }
            return member.Member.Name;
        }

        /// <summary>
        /// The same as <see cref="EventExtensions.CreatePropertyChangedArgs{T}"/>, called on the expression.
        /// </summary>
        public static PropertyChangedEventArgs CreatePropertyChangedArgs<T>(this Expression<Func<T, object>> property)
        {
            return EventExtensions.CreatePropertyChangedArgs(property);
        }
    }
}
