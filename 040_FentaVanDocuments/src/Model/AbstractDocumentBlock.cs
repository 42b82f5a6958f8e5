/*
 * Marks document elements usable as top-level blocks; adds only the IDocumentBlock interface.
 */
namespace FentaVan.Documents.Model
{
    public abstract class AbstractDocumentBlock : AbstractDocumentElement, IDocumentBlock
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AbstractDocumentBlock()
            : base()
        {

        }

        #endregion
    }
}
