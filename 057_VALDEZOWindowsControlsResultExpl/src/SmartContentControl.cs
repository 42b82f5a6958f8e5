/*
 * A ContentControl that raises a bubbling ContentChanged routed event whenever its Content
 * changes. The static constructor hooks a callback into the Content property metadata for this
 * type, and that callback raises the event so ancestors can react to content swaps.
 */
using System.Windows.Controls;
using System.Windows;

namespace VALDEZO.Windows.Controls.ResultExplorer
{
    public class SmartContentControl : ContentControl
    {
        public static readonly RoutedEvent ContentChangedEvent =
               EventManager.RegisterRoutedEvent("ContentChanged", RoutingStrategy.Bubble,
               typeof(RoutedEventHandler), typeof(SmartContentControl));

        public event RoutedEventHandler ContentChanged
        {
            add { AddHandler(ContentChangedEvent, value); }
            remove { RemoveHandler(ContentChangedEvent, value); }
        }

        static SmartContentControl()
        {
            // Overriding the metadata affects only this type and its subclasses, so plain
            // ContentControls raise no such event.
            ContentProperty.OverrideMetadata(typeof(SmartContentControl), new FrameworkPropertyMetadata(ContentPropertyChangedCallback));
        }

        private static void ContentPropertyChangedCallback(DependencyObject _object, DependencyPropertyChangedEventArgs _eventArgs)
        {
            //raise the routed event, much like registering an event handler
            var parent = (SmartContentControl)_object;
            var routedEventArgs = new RoutedEventArgs(ContentChangedEvent);
            // The event is raised on the control itself and bubbles up from there through its
            // ancestors.
            parent.RaiseEvent(routedEventArgs);


        }
    }
}
