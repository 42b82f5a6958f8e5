using System;

namespace FentaVan.Extensions
{
    /// <summary>
    /// Null-propagating helpers on any object.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// <paramref name="evaluator"/> applied to <paramref name="o"/>, or null when <paramref name="o"/> is null.
        /// </summary>
        public static TResult With<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator)
            where TInput : class
            where TResult : class
        {
            if (o == null)
            {
                return null;
            }
            return evaluator(o);
        }

        /// <summary>
        /// The object as <typeparamref name="T"/>, or null when it is not one.
        /// </summary>
        public static T As<T>(this object o) where T : class
        {
            return o as T;
        }
    }
}
