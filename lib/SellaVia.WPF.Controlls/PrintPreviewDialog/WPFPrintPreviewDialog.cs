using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace SellaVia.WPF.Controlls.PrintPreviewDialog
{
    /// <summary>
    /// WPF window that previews a WinForms PrintDocument, with print and zoom buttons. Zoom is
    /// the preview scale (1 = 100 %) and holds the user's last zoom when the window closes.
    /// </summary>
    public class WPFPrintPreviewDialog : Window
    {
        private const double ZoomStep = 1.25;

        private readonly System.Windows.Forms.PrintPreviewControl m_preview;

        public WPFPrintPreviewDialog()
        {
            Width = 900;
            Height = 1000;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            m_preview = new System.Windows.Forms.PrintPreviewControl { AutoZoom = false, Zoom = 1 };

            ToolBar toolBar = new ToolBar();
            toolBar.Items.Add(createButton("Print", (s, e) => print()));
            toolBar.Items.Add(createButton("+", (s, e) => Zoom = Zoom * ZoomStep));
            toolBar.Items.Add(createButton("-", (s, e) => Zoom = Zoom / ZoomStep));
            toolBar.Items.Add(createButton("Close", (s, e) => Close()));

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(toolBar, Dock.Top);
            panel.Children.Add(toolBar);
            panel.Children.Add(new WindowsFormsHost { Child = m_preview });
            Content = panel;
        }

        public PrintDocument Document
        {
            get { return m_preview.Document; }
            set { m_preview.Document = value; }
        }

        public double Zoom
        {
            get { return m_preview.Zoom; }
            set { m_preview.Zoom = value; }
        }

        private static Button createButton(string text, RoutedEventHandler click)
        {
            Button button = new Button { Content = text, MinWidth = 40 };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Prints through the printer dialog; the page count starts again for the printer.
        /// </summary>
        private void print()
        {
            System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog { Document = Document, UseEXDialog = true };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                Document.Print();
        }
    }
}
