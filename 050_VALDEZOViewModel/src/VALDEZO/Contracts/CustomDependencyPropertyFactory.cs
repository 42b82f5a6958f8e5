/*
 * Declares delegate types for dependency-property change callbacks and for typed value getters and
 * setters.
 */
using System.Windows;

namespace VALDEZO.Contracts
{
    internal delegate void PropertyChangedDelegate(DependencyPropertyChangedEventArgs args);
    internal delegate T GetValueDelegate<T>(DependencyObject obj, DependencyProperty dp);
    internal delegate void SetValueDelegate<T>(DependencyObject obj, DependencyProperty dp, T value);
}
