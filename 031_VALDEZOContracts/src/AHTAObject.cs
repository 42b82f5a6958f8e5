/*
 * Base for WPF dependency objects whose properties can be read and written from any thread, and
 * whose property-change callbacks reach one overridable instance method. A derived class registers
 * its properties with Register or RegisterReadOnly and passes the static OnPropertyChanged as the
 * callback. WPF then calls that callback with the changed object, and the callback forwards to the
 * abstract instance override. Reads and writes go through the generic GetValue and SetValue
 * helpers. These run directly on the object's dispatcher thread and otherwise hand the same call
 * to that thread synchronously.
 */
using SellaVia.Measurement;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;

namespace VALDEZO.Contracts
{
    public abstract class AHTAObject : DependencyObject
    {
        protected abstract void OnPropertyChanged(DependencyPropertyChangedEventArgs args);

        public AHTAObject()
        {
        }

#pragma warning disable 4014

        /// <summary>
        /// Casts to AHTAObject, so it may serve as the callback only for properties whose owner
        /// instances derive from this class.
        /// </summary>
        [DebuggerStepThrough]
        protected static void OnPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((AHTAObject)obj).OnPropertyChanged(args);
        }

        /// <summary>
        /// Reads this object's value of dp, from any thread.
        /// </summary>
        [DebuggerStepThrough]
        protected T GetValue<T>(DependencyProperty dp)
        {
            return GetValue<T>(this, dp);
        }

        /// <summary>
        /// Sets this object's value of dp, from any thread.
        /// </summary>
        [DebuggerStepThrough]
        protected void SetValue<T>(DependencyProperty dp, T value)
        {
            SetValue<T>(this, dp, value);
        }

        /// <summary>
        /// Sets this object's value of a read-only property through its key, from any thread.
        /// </summary>
        [DebuggerStepThrough]
        protected void SetValue<T>(DependencyPropertyKey dpk, T value)
        {
            SetValue<T>(this, dpk, value);
        }

        [DebuggerStepThrough]
        protected static T GetValue<T>(DependencyObject obj, DependencyProperty dp)
        {
            // When another thread calls, Invoke blocks until the owning thread runs this same
            // method, where CheckAccess then succeeds. The cast unboxes, so T must be exactly the
            // stored type; for example, reading a double property as int throws.
            return (obj.CheckAccess()) ? (T)obj.GetValue(dp) : (T)obj.Dispatcher.Invoke(DispatcherPriority.Normal, new Func<DependencyObject, DependencyProperty, T>(GetValue<T>), obj, dp);
        }

        [DebuggerStepThrough]
        protected static void SetValue<T>(DependencyObject obj, DependencyProperty dp, T value)
        {
            if (obj.CheckAccess())
            {
                obj.SetValue(dp, value);
            }
            else
            {
                obj.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<DependencyObject, DependencyProperty, T>(SetValue<T>), obj, dp, value);
            }
        }

        [DebuggerStepThrough]
        protected static void SetValue<T>(DependencyObject obj, DependencyPropertyKey dpk, T value)
        {
            if (obj.CheckAccess())
            {
                obj.SetValue(dpk, value);
            }
            else
            {
                obj.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<DependencyObject, DependencyPropertyKey, T>(SetValue<T>), obj, dpk, value);
            }
        }

#pragma warning restore 4014

        public static DependencyProperty Register<PropertyType, OwnerType>(string propertyName, PropertyType defaultValue, PropertyChangedCallback callback)
                                          where OwnerType : DependencyObject
        {
            return DependencyProperty.Register(propertyName, typeof(PropertyType), typeof(OwnerType), new PropertyMetadata(defaultValue, callback));
        }

        public static DependencyPropertyKey RegisterReadOnly<PropertyType, OwnerType>(string propertyName, PropertyType defaultValue, PropertyChangedCallback callback)
                                          where OwnerType : DependencyObject
        {
            // Returns the key, which the key overload of SetValue needs to write the value;
            // readers use the key's DependencyProperty instead.
            return DependencyProperty.RegisterReadOnly(propertyName, typeof(PropertyType), typeof(OwnerType), new PropertyMetadata(defaultValue, callback));
        }
    }
}
