using System;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.Windows.Controls.Extensions
{
    /// <summary>
    /// Visual tree helpers for the controls.
    /// </summary>
    public static class UIHelpers
    {
        /// <summary>
        /// First descendant of root, depth-first in child order, that the predicate accepts; null
        /// if none does. The root itself is not tested.
        /// </summary>
        public static DependencyObject FindVisualDescendant(DependencyObject root, Predicate<DependencyObject> match)
        {
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                if (match(child))
                {
                    return child;
                }
                DependencyObject descendant = FindVisualDescendant(child, match);
                if (descendant != null)
                {
                    return descendant;
                }
            }
            return null;
        }
    }
}
