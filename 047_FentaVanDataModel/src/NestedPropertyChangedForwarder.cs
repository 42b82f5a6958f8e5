using System.ComponentModel;
using System.Linq;
using FentaVan.Extensions;

namespace FentaVan.DataModel
{
    /// <summary>
    /// Defines the <see cref="NestedPropertyChangedForwarder" />
    /// </summary>
    public static class NestedPropertyChangedForwarder
    {
        /// <summary>
        /// The ConcatPropertyChanging
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance">The instance<see cref="T"/></param>
        /// <param name="fireCallback">The fireCallback<see cref="System.Action{PropertyChangingEventArgs}"/></param>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="PropertyChangingEventArgs"/></param>
        public static void ConcatPropertyChanging<T>(T instance, System.Action<PropertyChangingEventArgs> fireCallback, object sender, PropertyChangingEventArgs args)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<T>(() => instance);
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<System.Action<PropertyChangingEventArgs>>(() => fireCallback);
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<object>(() => sender);
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<PropertyChangingEventArgs>(() => args);
#pragma warning restore CS0618 // Type or member is obsolete

            // Name of the public property of T that currently holds sender, or an empty string
            // when none does.
            var propName = GetPropertyNameByReflection(instance, sender);
            // Example: if instance.Address holds sender and args names "Street", the forwarded
            // name is "Address.Street". With no matching property it becomes ".Street".
            var newargs = new PropertyChangingEventArgs(string.Format("{0}.{1}", propName, args.PropertyName));
            fireCallback(newargs);
        }

        /// <summary>
        /// The ConcatPropertyChanged
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance">The instance<see cref="T"/></param>
        /// <param name="fireCallback">The fireCallback<see cref="System.Action{PropertyChangedEventArgs}"/></param>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="args">The args<see cref="PropertyChangedEventArgs"/></param>
        public static void ConcatPropertyChanged<T>(T instance, System.Action<PropertyChangedEventArgs> fireCallback, object sender, PropertyChangedEventArgs args)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<T>(() => instance);
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<System.Action<PropertyChangedEventArgs>>(() => fireCallback);
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<object>(() => sender);
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<PropertyChangedEventArgs>(() => args);
#pragma warning restore CS0618 // Type or member is obsolete

            // Find the property on the enclosing object at runtime by reflection
            var propName = GetPropertyNameByReflection(instance, sender);

            // Create a new Property changed event args for the enclosing instance by concatenating
            // the name of the enclosing property with the sending property
            var newargs = new PropertyChangedEventArgs(string.Format("{0}.{1}", propName, args.PropertyName));

            // Only the new, prefixed args reach the callback. The original property name is not
            // forwarded on its own.
            fireCallback(newargs);
        }

        /// <summary>
        /// The GetPropertyNameByReflection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance">The instance<see cref="T"/></param>
        /// <param name="value">The value<see cref="object"/></param>
        /// <returns>The <see cref="string"/></returns>
        private static string GetPropertyNameByReflection<T>(T instance, object value)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<T>(() => instance);
            FentaVan.Extensions.GuardExtensions.ThrowIfNull<object>(() => value);
#pragma warning restore CS0618 // Type or member is obsolete

            // Compare readable public properties by checking
            // for reference equality on the properties
            var prop = typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                                .Where(p => p.CanRead)
                                .Where(p => p.GetGetMethod(true) != null)
                                .Where(p => p.PropertyType.IsAssignableFrom(value.GetType()))
                                .Where(p => p.GetIndexParameters().Length == 0)
                                .Where(p => p.GetValue(instance, null) == value).SingleOrDefault();

            // The lookup uses the static type T, so properties declared only on a derived runtime
            // type are never considered. Each call reads every public readable non-indexed property whose type
            // accepts the sender and compares the results by reference. Two properties holding the
            // same object make SingleOrDefault throw InvalidOperationException. A sender held only
            // in a field yields an empty name.
            return null != prop ? prop.Name : string.Empty;
        }
    }
}
