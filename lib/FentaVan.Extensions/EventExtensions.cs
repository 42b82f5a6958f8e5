using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace FentaVan.Extensions
{
    /// <summary>
    /// Property change arguments named after a property given as a lambda, so a rename keeps them right.
    /// Plain static methods, so that <c>using static</c> makes them callable by name.
    /// </summary>
    public static class EventExtensions
    {
        /// <summary>
        /// <c>CreatePropertyChangedArgs&lt;Foo&gt;(o =&gt; o.Bar)</c> gives args for "Bar".
        /// </summary>
        public static PropertyChangedEventArgs CreatePropertyChangedArgs<T>(Expression<Func<T, object>> property)
        {
            return new PropertyChangedEventArgs(property.GetMemberName());
        }

        public static PropertyChangingEventArgs CreatePropertyChangingArgs<T>(Expression<Func<T, object>> property)
        {
            return new PropertyChangingEventArgs(property.GetMemberName());
        }
    }
}
