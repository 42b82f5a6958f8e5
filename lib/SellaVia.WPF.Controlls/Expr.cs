using System;
using System.Linq.Expressions;

namespace SellaVia.WPF.Controlls
{
    /// <summary>
    /// Names a property by a lambda, for the binding collection: Expr.Property(() => Position.Common.DesignCode).
    /// </summary>
    public static class Expr
    {
        public static Expression<Func<T>> Property<T>(Expression<Func<T>> property)
        {
            return property;
        }
    }
}
