/*
 * Wraps a document and its header for a detail view, raising a change event with a cached argument
 * whenever either actually changes; viewing mode and zoom are passed straight through to
 * FlowDocumentController.
 */
using System.ComponentModel;
using System.Windows.Controls;
using FentaVan.Documents.Model;
using FentaVan.WPF.Controls;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class ProofDetailViewModel : AbstractViewModel, IDocumentViewModel
    {
        private static readonly PropertyChangedEventArgs m_headerArgs = new PropertyChangedEventArgs("HeaderText");
        private static readonly PropertyChangedEventArgs m_documentArgs = new PropertyChangedEventArgs("Document");
        private Document m_document;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string m_header = string.Empty;

        /// <value>The structured <see cref="Document" /> enclosed by the view model.</value>
        public Document Document
        {
            get { return m_document; }
            set
            {
                // Reference comparison; reassigning the same document raises nothing.
                if (m_document != value)
                {
                    m_document = value;
                    firePropertyChangedEvent(m_documentArgs);
                }
            }
        }

        public string HeaderText
        {
            get { return m_header; }
            set
            {
                // Ordinal comparison that treats null and empty as different, so switching between
                // them still notifies.
                if (!string.Equals(m_header, value))
                {
                    m_header = value;
                    firePropertyChangedEvent(m_headerArgs);
                }
            }
        }

        public FlowDocumentReaderViewingMode ViewingMode
        {
            // No change event is raised by this property itself.
            get { return FlowDocumentController.ViewingMode; }
            set { FlowDocumentController.ViewingMode = value; }
        }

        public double Zoom
        {
            get { return FlowDocumentController.Zoom; }
            set { FlowDocumentController.Zoom = value; }
        }
    }
}
