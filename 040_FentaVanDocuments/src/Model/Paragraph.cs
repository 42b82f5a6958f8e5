/*
 * A block holding an ordered list of inline elements, such as DocumentSpans added through the
 * ParagraphExtensions helpers. Its base is also an AbstractDocumentElement, so by type a Paragraph
 * fits both Document.Blocks and another paragraph's Elements.
 */
using FentaVan.WPF.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FentaVan.Documents.Model
{
    public class Paragraph : AbstractDocumentBlock
    {
        #region fields
        private static readonly PropertyChangedEventArgs m_elementsArgs = new PropertyChangedEventArgs("Elements");

        private ObservableCollection<IDocumentElement> m_elements;
        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Paragraph()
            : base()
        {
            // Set through the setter so Elements starts non-null; the AddSpan helpers add to it
            // directly.
            Elements = new ObservableCollection<IDocumentElement>();
        }

        #endregion

        #region properties
        public ObservableCollection<IDocumentElement> Elements
        {
            set
            {
                if (m_elements != value)
                {
                    m_elements = value;
                    firePropertyChangedEvent(m_elementsArgs);
                }
            }
            get { return m_elements; }
        }
        #endregion
    }
}
