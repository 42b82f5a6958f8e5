// Stand-in for Telerik UI for WPF (commercial, not served): the routed event arguments and handler
// of Telerik's menus. Telerik keeps them in Telerik.Windows; the callers (001 MenuPage) import only
// Telerik.Windows.Controls, so they live here.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;

    /// <summary>
    /// Data of a Telerik routed event.
    /// </summary>
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>Initializes the data of <paramref name="routedEvent"/> raised by <paramref name="source"/>.</summary>
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        /// <inheritdoc />
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((RadRoutedEventHandler)genericHandler)(genericTarget, this);
        }
    }

    /// <summary>
    /// Handles a Telerik routed event.
    /// </summary>
    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}
