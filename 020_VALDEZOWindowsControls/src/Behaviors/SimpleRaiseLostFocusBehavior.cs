/*
 * Raises a LostFocus routed event on the element each time it loses keyboard focus, even when the
 * keyboard event was already handled, so LostFocus listeners run on every such loss.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;

namespace VALDEZO.Windows.Controls.Behaviors
{
    public class SimpleRaiseLostFocusBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            // Passing true as the last argument also delivers LostKeyboardFocus events that were
            // already marked handled.
            AssociatedObject.AddHandler(
                UIElement.LostKeyboardFocusEvent, new RoutedEventHandler(OnLostKeyboardFocus), true);

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.RemoveHandler(
                UIElement.LostKeyboardFocusEvent, new RoutedEventHandler(OnLostKeyboardFocus));

            base.OnDetaching();
        }

        private void OnLostKeyboardFocus(object sender, RoutedEventArgs args)
        {
            ((UIElement)sender).RaiseEvent(new RoutedEventArgs(UIElement.LostFocusEvent));
        }
    }
}
