/*
 * Searches an element's visual tree for the first FrameworkElement whose Name equals a given
 * string. It walks the tree depth-first with an explicit stack instead of recursion, so deep trees
 * do not grow the call stack; a null root or no match gives null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.Windows.Controls.Extensions
{
    /// <summary>
    /// FrameElement Extention
    /// </summary>
    public static class FrameworkElementExtension
    {
        /// <summary>
        /// Suchen nach Control mit dem Namen
        /// </summary>
        /// <param name="root">Elternobjekt</param>
        /// <param name="name">Name des gesuchten Objektes</param>
        /// <returns>Objekt</returns>
        public static FrameworkElement FindByName(this FrameworkElement root, string name)
        {
            if (root == null)
            {
                return null;
            }
            // The root is tested first, so a root whose Name matches is returned before any child
            // is visited.
            var stack = new Stack<FrameworkElement>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var element = stack.Pop();
                // Ordinal comparison, case-sensitive. Name defaults to an empty string, so
                // searching for "" returns the root when the root has no name.
                if (element.Name == name)
                {
                    return element;
                }

                int count = VisualTreeHelper.GetChildrenCount(element);
                // Children are pushed in order, so the last child is popped and searched first.
                for (int i = 0; i < count; i++)
                {
                    var child = VisualTreeHelper.GetChild(element, i);
                    // Children that are not FrameworkElements are skipped together with their
                    // entire subtrees.
                    if (child is FrameworkElement)
                    {
                        stack.Push((FrameworkElement)child);
                    }
                }
            }
            return null;
        }

    }
}
