/*
 * Provides an attached IsEnabled property that links a Selector to an IMultiSelectCollectionView
 * used as its ItemsSource, so several selectors share one selection. Turning the property on or
 * off registers or unregisters the selector with its current source. While the property is on, a
 * change of ItemsSource moves the registration from the old source to the new one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FentaVan.WPF.Controls.MultiSelect
{
    public static class MultiSelect
    {
        public static readonly DependencyProperty IsEnabledProperty = 
            DependencyProperty.RegisterAttached(
                "IsEnabled",
                typeof(bool),
                typeof(MultiSelect),
                new UIPropertyMetadata(IsEnabledChanged));

        static MultiSelect()
        {
            // Hooking ItemsSource for the Selector type makes ItemsSourceChanged run for selectors
            // whether or not IsEnabled is set, so the handler itself checks the flag.
            ItemsControl.ItemsSourceProperty.OverrideMetadata(
                typeof(Selector), new FrameworkPropertyMetadata(ItemsSourceChanged));
        }

        public static bool GetIsEnabled(Selector target)
        {
            return (bool)target.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(Selector target, bool value)
        {
            target.SetValue(IsEnabledProperty, value);
        }

        private static void IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Selector selector = sender as Selector;
            IMultiSelectCollectionView view = selector.ItemsSource as IMultiSelectCollectionView;

            if (selector != null && view != null)
            {
                // True registers the selector with its current source and false unregisters it. A
                // source that is not an IMultiSelectCollectionView is ignored.
                if ((bool)e.NewValue == true)
                {
                    view.AddControl(selector);
                }
                else
                {
                    view.RemoveControl(selector);
                }
            }
        }

        private static void ItemsSourceChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Selector selector = sender as Selector;
            
            if (GetIsEnabled(selector))
            {
                IMultiSelectCollectionView oldView = e.OldValue as IMultiSelectCollectionView;
                IMultiSelectCollectionView newView = e.NewValue as IMultiSelectCollectionView;

                // The old source is left before the new one is joined, so the selector does not
                // stay registered with the source it no longer shows.
                if (oldView != null)
                {
                    oldView.RemoveControl(selector);
                }
                
                if (newView != null)
                {
                    newView.AddControl(selector);
                }
            }
        }
    }
}
