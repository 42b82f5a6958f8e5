/*
 * Writes a value through reflection by checking whether the member is a field or a property. Any
 * other kind of member throws NotSupportedException.
 */
using System;
using System.Reflection;

namespace FentaVan.Extensions.Reflection
{
    public static class MemberInfoExtensions
    {
        /// <summary>
        /// Writes <paramref name="value"/> to the field or property <paramref name="member"/> of <paramref name="target"/>.
        /// </summary>
        public static void SetValue(this MemberInfo member, object target, object value, BindingFlags flags)
        {
            FieldInfo field = member as FieldInfo;
            if (field != null)
            {
                // A null binder and null culture make reflection use its defaults.
                field.SetValue(target, value, flags, null, null);
                return;
            }

            PropertyInfo property = member as PropertyInfo;
            if (property != null)
            {
                // A null index array treats the property as one without an index.
                property.SetValue(target, value, flags, null, null, null);
                return;
            }

            throw new NotSupportedException("Only fields and properties can be set.");
        }
    }
}
