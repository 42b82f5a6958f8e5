/*
 * Exposes an attached IsEnabled flag that adds or removes a TextBoxValueTypeOfBehavior in the
 * element's Interaction behaviors collection. This lets a plain property setter, such as one in a
 * style, switch that behavior on and off.
 */
using Microsoft.Xaml.Behaviors;
using System.Linq;
using System.Windows;

namespace VALDEZO.Windows.Controls.Behaviors
{
    public class TextBoxValueTypeOfStyleBehavior : DependencyObject
    {
        
        public static DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(TextBoxValueTypeOfStyleBehavior), new FrameworkPropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject uie)
        {
            return (bool)uie.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject uie, bool value)
        {
            uie.SetValue(IsEnabledProperty, value);
        }
        
        private static void OnIsEnabledChanged(DependencyObject dpo, DependencyPropertyChangedEventArgs e)
        {
            // Values set on anything that is not a UIElement are ignored.
            UIElement element = dpo as UIElement;
            if (element != null)
            {
                var behaviors = Interaction.GetBehaviors(element);
                // Only an exact type match is found, so a subclass instance already in the
                // collection is neither removed nor counted.
                var valueOfDifferentTypeBehavior = behaviors.FirstOrDefault(b => b.GetType() == typeof(SellaVia.WPF.Controlls.Behaviors.TextBoxValueTypeOfBehavior)) as SellaVia.WPF.Controlls.Behaviors.TextBoxValueTypeOfBehavior;

                // A behavior is added only when none exists and removed only when one does, so
                // repeated sets leave at most one instance.
                if (((bool)e.NewValue == false) && (valueOfDifferentTypeBehavior != null))
                {
                    behaviors.Remove(valueOfDifferentTypeBehavior);
                }
                else if (((bool)e.NewValue == true) && (valueOfDifferentTypeBehavior == null))
                {
                    behaviors.Add(new SellaVia.WPF.Controlls.Behaviors.TextBoxValueTypeOfBehavior() { HandlePreviewKeyDown = false });
                }
            }
        }
    }
}
