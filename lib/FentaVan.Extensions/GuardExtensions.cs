using System;
using System.Linq.Expressions;

namespace FentaVan.Extensions
{
    /// <summary>
    /// Argument checks that hand the checked value back, so a check and an assignment are one statement.
    /// </summary>
    public static class GuardExtensions
    {
        /// <summary>
        /// Returns <paramref name="value"/>; throws <see cref="ArgumentNullException"/> naming
        /// <paramref name="paramName"/> when it is null.
        /// </summary>
        public static T ThrowIfNull<T>(this T value, string paramName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(paramName);
            }
            return value;
        }

        /// <summary>
        /// Evaluates <c>() =&gt; parameter</c> and returns its value; throws
        /// <see cref="ArgumentNullException"/> named after the member the expression reads when it is null.
        /// Compiles the expression on every call.
        /// </summary>
        [Obsolete("Compiles the expression on every call; use value.ThrowIfNull(nameof(value)).")]
        public static T ThrowIfNull<T>(Expression<Func<T>> parameter)
        {
            T value = parameter.Compile().Invoke();
            if (value == null)
            {
                throw new ArgumentNullException(parameter.GetMemberName());
            }
            return value;
        }
    }
}
