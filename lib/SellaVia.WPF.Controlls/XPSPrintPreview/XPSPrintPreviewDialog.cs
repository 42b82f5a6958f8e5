using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SellaVia.WPF.Controlls.XPSPrintPreview
{
    /// <summary>
    /// Window that shows a fixed (XPS) document in a document viewer, which can also print it.
    /// </summary>
    public class XPSPrintPreviewDialog : Window
    {
        private readonly DocumentViewer m_viewer = new DocumentViewer();

        public XPSPrintPreviewDialog()
        {
            Width = 900;
            Height = 1000;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = m_viewer;
        }

        public IDocumentPaginatorSource Document
        {
            get { return m_viewer.Document; }
            set { m_viewer.Document = value; }
        }
    }
}
