/*
 * Builds the dialog in code: a bold header at the top, one Ok button at the bottom, and the
 * statement text scrolling in between.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SellaVia.SoftReg.Auto.Windows;

namespace SellaVia.SoftReg.Auto.Class
{
    /// <summary>
    /// The privacy statement shipped with the program, shown when the web site cannot be reached.
    /// </summary>
    public class DataPrivacyWindow : Window
    {
        public DataPrivacyWindow()
        {
            // The binding resolves against the DataContext, so the caller has to set one that has
            // a Title property.
            SetBinding(TitleProperty, new Binding("Title"));
            Width = 640;
            Height = 560;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var ok = Layout.Button("Ok", null);
            // Ok is both the default and the cancel button, so Enter and Escape both press it.
            ok.IsDefault = true;
            ok.IsCancel = true;

            var panel = new DockPanel { Margin = new Thickness(8) };
            var header = Layout.Text("Header");
            header.FontWeight = FontWeights.Bold;
            DockPanel.SetDock(header, Dock.Top);
            var buttons = Layout.Buttons(ok);
            DockPanel.SetDock(buttons, Dock.Bottom);
            // DockPanel fills the remaining space with its last child, so the scroll viewer must
            // be added after the docked header and buttons.
            panel.Children.Add(header);
            panel.Children.Add(buttons);
            panel.Children.Add(new ScrollViewer { Content = Layout.Text("Statement") });
            Content = panel;
        }
    }
}
