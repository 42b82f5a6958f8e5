/*
 * Shows a list row's one-based position: given a ListViewItem container it finds the owning
 * ListView and returns the container's index plus one as text, or an empty string when the item
 * has no ListView owner.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace VALDEZO.Windows.Controls
{
    /// <summary>
    /// Scope list index
    /// </summary>
    public class IndexConverter : IValueConverter
    {
        public object Convert( object value, Type TargetType, object parameter, CultureInfo culture )
        {
            var container = (ListViewItem)value;

            var itemsControl = (System.Windows.DependencyObject)ItemsControl.ItemsControlFromItemContainer( container ) as ListView;

            if ( itemsControl != null )
            {
                // A container the generator does not know gives index -1, which displays as "0".
                return ( itemsControl.ItemContainerGenerator.IndexFromContainer( (DependencyObject)container ) + 1 ).ToString();
            }

            return string.Empty;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException();
        }
    }
}
