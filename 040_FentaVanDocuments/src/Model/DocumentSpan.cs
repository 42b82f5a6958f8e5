/*
 * One run of text with its own font and formatting, the leaf element that a paragraph holds. Each
 * property setter compares the new value to the stored one. Only on a difference does it store the
 * value and call firePropertyChangedEvent with a cached static args object, so repeated
 * assignments of the same value stay silent. The text may contain line breaks, since the AddLine
 * helpers append Environment.NewLine to it. The font family here is a plain string, unlike the WPF
 * FontFamily on Document.
 */
using FentaVan.WPF.Controls;
using System.ComponentModel;
using System.Drawing;

namespace FentaVan.Documents.Model
{
    public class DocumentSpan : AbstractDocumentElement, IDocumentElement
    {
        #region fields
        /// <summary>
        /// Shared by all instances; each string has to match its property's name, since that name
        /// is what the notification carries.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_textArgs = new PropertyChangedEventArgs("Text");
        private static readonly PropertyChangedEventArgs m_fontFamilyArgs = new PropertyChangedEventArgs("FontFamily");
        private static readonly PropertyChangedEventArgs m_fontSizeArgs = new PropertyChangedEventArgs("FontSize");
        private static readonly PropertyChangedEventArgs m_isBoldArgs = new PropertyChangedEventArgs("IsBold");
        private static readonly PropertyChangedEventArgs m_isUnderlineArgs = new PropertyChangedEventArgs("IsUnderline");
        private static readonly PropertyChangedEventArgs m_isItalicArgs = new PropertyChangedEventArgs("IsItalic");
        private static readonly PropertyChangedEventArgs m_isSuperscriptArgs = new PropertyChangedEventArgs("IsSuperscript");
        private static readonly PropertyChangedEventArgs m_isSubscriptArgs = new PropertyChangedEventArgs("IsSubscript");

        private bool m_isBold;
        private bool m_isUnderline;
        private bool m_isItalic;
        private bool m_isSuperscript;
        private bool m_isSubscript;
        /// <summary>
        /// Starts empty rather than null, so a fresh span reads as empty text; assigning null is
        /// still accepted and stored.
        /// </summary>
        private string m_text = string.Empty;
        /// <summary>
        /// These defaults differ from Document's Arial at 12, and nothing here ties a span's font
        /// to the document's.
        /// </summary>
        private string m_fontFamily = "Segoe UI";
        private double m_fontSize = 12;
        #endregion


        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentSpan()
            : base()
        {

        }

        #endregion

        #region properties
        public string Text
        {
            set
            {
                // string.Equals is ordinal and case-sensitive, so changing "abc" to "ABC" fires,
                // and null versus "" also counts as a change.
                if (!string.Equals(m_text, value))
                {
                    m_text = value;
                    firePropertyChangedEvent(m_textArgs);
                }
            }
            get { return m_text; }
        }

        public string FontFamily
        {
            set
            {
                if (!string.Equals(m_fontFamily, value))
                {
                    m_fontFamily = value;
                    firePropertyChangedEvent(m_fontFamilyArgs);
                }
            }
            get { return m_fontFamily; }
        }

        public double FontSize
        {
            set
            {
                // object.Equals boxes both doubles and uses Double.Equals, which treats NaN as
                // equal to NaN, so setting NaN twice notifies only once.
                if (!object.Equals(m_fontSize, value))
                {
                    m_fontSize = value;
                    firePropertyChangedEvent(m_fontSizeArgs);
                }
            }
            get { return m_fontSize; }
        }

        public bool IsBold
        {
            set
            {
                // Booleans compare by value, so only a flip between true and false notifies.
                if (!object.Equals(m_isBold, value))
                {
                    m_isBold = value;
                    firePropertyChangedEvent(m_isBoldArgs);
                }
            }
            get { return m_isBold; }
        }

        public bool IsUnderline
        {
            set
            {
                if (!object.Equals(m_isUnderline, value))
                {
                    m_isUnderline = value;
                    firePropertyChangedEvent(m_isUnderlineArgs);
                }
            }
            get { return m_isUnderline; }
        }

        public bool IsItalic
        {
            set
            {
                if (!object.Equals(m_isItalic, value))
                {
                    m_isItalic = value;
                    firePropertyChangedEvent(m_isItalicArgs);
                }
            }
            get { return m_isItalic; }
        }

        public bool IsSuperscript
        {
            set
            {
                // Superscript and subscript are independent flags; setting one does not clear the
                // other.
                if (!object.Equals(m_isSuperscript, value))
                {
                    m_isSuperscript = value;
                    firePropertyChangedEvent(m_isSuperscriptArgs);
                }
            }
            get { return m_isSuperscript; }
        }

        public bool IsSubscript
        {
            set
            {
                if (!object.Equals(m_isSubscript, value))
                {
                    m_isSubscript = value;
                    firePropertyChangedEvent(m_isSubscriptArgs);
                }
            }
            get { return m_isSubscript; }
        }
        #endregion

    }
}
