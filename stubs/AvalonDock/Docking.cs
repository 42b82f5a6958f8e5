// Stand-in for AvalonDock 1.x (docking library, not served): a docking manager whose contents are
// shown and hidden in place; panes are plain WPF layout, nothing floats or docks.
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>
    /// Hosts the panes of a page and shows or hides their contents.
    /// </summary>
    public class DockingManager : ContentControl
    {
        /// <summary>
        /// Makes the content visible.
        /// </summary>
        public void Show(DockableContent content)
        {
            content.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Takes the content out of the layout.
        /// </summary>
        public void Hide(DockableContent content)
        {
            content.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// A pane that holds dockable contents side by side.
    /// </summary>
    public class DockablePane : StackPanel
    {
    }

    /// <summary>
    /// A titled content in a pane.
    /// </summary>
    public class DockableContent : HeaderedContentControl
    {
        public string Title
        {
            get { return Header as string; }
            set { Header = value; }
        }
    }
}
