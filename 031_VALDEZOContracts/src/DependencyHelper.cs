/*
 * Detects once, in a static constructor, whether code runs in a designer, by reading the default
 * value of the WPF design-mode property's metadata for FrameworkElement.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace VALDEZO.Contracts
{
    public abstract class DependencyHelper
    {
        static DependencyHelper()
        {
            DependencyPropertyDescriptor dependencyDescriptor = DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement));
            IsDesignMode = (bool)dependencyDescriptor.Metadata.DefaultValue;
        }

        public static bool IsDesignMode { get; private set; }
    }
}
