namespace FentaVan.Documents.Model
{
    /// <summary>
    /// A block of a document (a paragraph, a table): what Document.Blocks holds.
    /// </summary>
    public interface IDocumentBlock : IDocumentElement
    {
    }
}
