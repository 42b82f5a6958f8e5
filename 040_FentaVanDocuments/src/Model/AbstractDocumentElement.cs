/*
 * Base for the document model's elements. It holds the Foreground color shared by spans and blocks
 * and reports changes through the inherited firePropertyChangedEvent.
 */
using FentaVan.WPF.Controls;
using System.ComponentModel;
using System.Drawing;

namespace FentaVan.Documents.Model
{
    public abstract class AbstractDocumentElement : AbstractViewModel, IDocumentElement
    {
        #region fields
        /// <summary>
        /// Created once and reused for every notification, so setting Foreground allocates no new
        /// event args.
        /// </summary>
        private static readonly PropertyChangedEventArgs m_foregroundArgs = new PropertyChangedEventArgs("Foreground");

        private Color m_foreground = Color.Black;
        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AbstractDocumentElement()
            : base()
        {

        }

        #endregion

        #region properties
        public Color Foreground
        {
            set
            {
                // Notifies only on a real change; assigning the same color again does nothing.
                if (!object.Equals(m_foreground, value))
                {
                    m_foreground = value;
                    firePropertyChangedEvent(m_foregroundArgs);
                }
            }
            get { return m_foreground; }
        }
        #endregion
    }
}
