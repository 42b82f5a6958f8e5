/*
 * Root of the document model. It holds the ordered top-level blocks plus a document-wide WPF
 * FontFamily and FontSize, and notifies when any of these properties is replaced. Items added to
 * or removed from Blocks are reported by the ObservableCollection itself, not by this class.
 */
using FentaVan.WPF.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace FentaVan.Documents.Model
{
    public class Document : AbstractViewModel
    {
        #region fields
        private static readonly PropertyChangedEventArgs m_blocksArgs = new PropertyChangedEventArgs("Blocks");
        private static readonly PropertyChangedEventArgs m_FontFamilyArgs = new PropertyChangedEventArgs("FontFamily");
        private static readonly PropertyChangedEventArgs m_FontSizeArgs = new PropertyChangedEventArgs("FontSize");

        private ObservableCollection<IDocumentBlock> m_blocks;
        private FontFamily m_FontFamily = new FontFamily("Arial");
        private double m_FontSize = 12;
        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Document()
            : base()
        {
            // Goes through the setter so Blocks is non-null right after construction; the
            // notification fires before any outside handler can be attached.
            Blocks = new ObservableCollection<IDocumentBlock>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Document(IEnumerable<IDocumentBlock> blocks)
            : base()
        {
            // The collection copies the given items, so later changes to the source sequence are
            // not seen; a null sequence makes the ObservableCollection constructor throw
            // ArgumentNullException.
            Blocks = new ObservableCollection<IDocumentBlock>(blocks);
        }

        #endregion

        #region properties
        public ObservableCollection<IDocumentBlock> Blocks
        {
            set
            {
                // Compares references: the same instance fires nothing, while a different
                // collection fires even if it holds the same items.
                if (m_blocks != value)
                {
                    m_blocks = value;
                    firePropertyChangedEvent(m_blocksArgs);
                }
            }
            get { return m_blocks; }
        }

        public FontFamily FontFamily
        {
            set
            {
                if (m_FontFamily != value)
                {
                    m_FontFamily = value;
                    firePropertyChangedEvent(m_FontFamilyArgs);
                }
            }
            get { return m_FontFamily; }
        }

        public double FontSize
        {
            set
            {
                // Uses !=, so assigning double.NaN fires every time because NaN never equals
                // itself; DocumentSpan.FontSize uses object.Equals instead.
                if (m_FontSize != value)
                {
                    m_FontSize = value;
                    firePropertyChangedEvent(m_FontSizeArgs);
                }
            }
            get { return m_FontSize; }
        }
        #endregion
    }
}
