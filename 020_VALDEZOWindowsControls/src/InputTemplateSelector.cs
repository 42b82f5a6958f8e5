/*
 * Picks a DataTemplate by view model type, looking it up by key from the container's resources;
 * null items and any other type get null, which leaves the default template in place.
 */
using VALDEZO.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace VALDEZO.Windows.Controls
{
    public class InputTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                var view = (FrameworkElement)container;

                if(item is TabInputControlViewModel)
                {
                    // FindResource throws if the key cannot be found.
                    return (DataTemplate)view.FindResource("TabInputControlTemplate");
                }

                if (item is OverviewInputControlViewModel)
                {
                    return (DataTemplate)view.FindResource("OverviewInputControlTemplate");
                }
            }

            return null;
        }
    }
}
