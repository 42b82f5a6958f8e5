/*
 * Docking factory whose tool windows, the windows that floating panes open in, are not
 * transparent.
 */
using System.Windows.Media;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.Navigation;

namespace VALDEZO.Windows.Host.Factories
{
    public class NonTrasparentWindowsGeneratedItemsFactory : DefaultGeneratedItemsFactory
    {
        public override ToolWindow CreateToolWindow()
        {
            // The base class creates the window; only its interop settings are changed here.
            ToolWindow toolWindow = base.CreateToolWindow();
            // Turning transparency off and giving a light gray opaque background means the clip
            // mask with 3-unit corners shapes the window instead of alpha blending.
            RadWindowInteropHelper.SetAllowTransparency(toolWindow, false);
            RadWindowInteropHelper.SetClipMaskCornerRadius(toolWindow, new System.Windows.CornerRadius(3));
            RadWindowInteropHelper.SetOpaqueWindowBackground(toolWindow, Brushes.LightGray);
            
            return toolWindow;
        }

    }
}
