// Stand-in for Telerik UI for WPF (commercial, not served): RadContextMenu, RadMenuItem, the
// ChildrenOfType extension and RadWindowInteropHelper as 001's MenuPage and its tool-window factory
// call them. The menu is a plain WPF ContextMenu, so it also shows when placed as drop-down content.
namespace Telerik.Windows.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// A context menu that raises <see cref="Opening"/> each time it is shown.
    /// </summary>
    public class RadContextMenu : ContextMenu
    {
        /// <summary>Identifies the <see cref="Opening"/> event.</summary>
        public static readonly RoutedEvent OpeningEvent = EventManager.RegisterRoutedEvent(
            "Opening", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadContextMenu));

        /// <summary>Initializes an empty menu.</summary>
        public RadContextMenu()
        {
            this.IsVisibleChanged += (s, e) =>
            {
                if ((bool)e.NewValue)
                {
                    this.RaiseEvent(new RadRoutedEventArgs(OpeningEvent, this));
                }
            };
        }

        /// <summary>Occurs when the menu is about to be shown.</summary>
        public event RadRoutedEventHandler Opening
        {
            add { this.AddHandler(OpeningEvent, value); }
            remove { this.RemoveHandler(OpeningEvent, value); }
        }
    }

    /// <summary>
    /// A menu item whose <see cref="Click"/> passes <see cref="RadRoutedEventArgs"/>.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
        /// <summary>Identifies the <see cref="Click"/> event.</summary>
        public static readonly new RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadMenuItem));

        /// <summary>Occurs when the item is clicked.</summary>
        public new event RadRoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <inheritdoc />
        protected override void OnClick()
        {
            this.RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
            base.OnClick();
        }
    }

    /// <summary>
    /// Finds elements below an element.
    /// </summary>
    public static class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// Gets all elements of type <typeparamref name="T"/> below <paramref name="element"/>, in
        /// the visual tree and, for elements not shown yet, in the logical tree.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            var found = new List<T>();
            var seen = new HashSet<DependencyObject> { element };
            var pending = new Queue<DependencyObject>();
            pending.Enqueue(element);
            while (pending.Count > 0)
            {
                var current = pending.Dequeue();
                var children = LogicalTreeHelper.GetChildren(current).OfType<DependencyObject>().ToList();
                if (current is Visual || current is System.Windows.Media.Media3D.Visual3D)
                {
                    for (var i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                    {
                        children.Add(VisualTreeHelper.GetChild(current, i));
                    }
                }

                foreach (var child in children)
                {
                    if (seen.Add(child))
                    {
                        if (child is T)
                        {
                            found.Add((T)child);
                        }

                        pending.Enqueue(child);
                    }
                }
            }

            return found;
        }
    }
}

namespace Telerik.Windows.Controls.Navigation
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Window settings of Telerik's windows (tool windows of the docking).
    /// </summary>
    public static class RadWindowInteropHelper
    {
        /// <summary>Identifies the AllowTransparency attached property.</summary>
        public static readonly DependencyProperty AllowTransparencyProperty = DependencyProperty.RegisterAttached(
            "AllowTransparency", typeof(bool), typeof(RadWindowInteropHelper), new PropertyMetadata(true));

        /// <summary>Identifies the ClipMaskCornerRadius attached property.</summary>
        public static readonly DependencyProperty ClipMaskCornerRadiusProperty = DependencyProperty.RegisterAttached(
            "ClipMaskCornerRadius", typeof(CornerRadius), typeof(RadWindowInteropHelper), new PropertyMetadata(new CornerRadius()));

        /// <summary>Identifies the OpaqueWindowBackground attached property.</summary>
        public static readonly DependencyProperty OpaqueWindowBackgroundProperty = DependencyProperty.RegisterAttached(
            "OpaqueWindowBackground", typeof(Brush), typeof(RadWindowInteropHelper), new PropertyMetadata(null, OnOpaqueWindowBackgroundChanged));

        /// <summary>Sets whether the window may be drawn transparent.</summary>
        public static void SetAllowTransparency(DependencyObject window, bool value)
        {
            window.SetValue(AllowTransparencyProperty, value);
        }

        /// <summary>Sets the corner radius the window is clipped to.</summary>
        public static void SetClipMaskCornerRadius(DependencyObject window, CornerRadius value)
        {
            window.SetValue(ClipMaskCornerRadiusProperty, value);
        }

        /// <summary>Sets the background of the window when it is not transparent.</summary>
        public static void SetOpaqueWindowBackground(DependencyObject window, Brush value)
        {
            window.SetValue(OpaqueWindowBackgroundProperty, value);
        }

        private static void OnOpaqueWindowBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            if (window != null && !(bool)d.GetValue(AllowTransparencyProperty))
            {
                window.Background = (Brush)e.NewValue;
            }
        }
    }
}
