/*
 * Contract for document elements: a settable System.Drawing foreground color.
 */
using System.Drawing;

namespace FentaVan.Documents.Model
{
    public interface IDocumentElement
    {
        Color Foreground { get; set; }
    }
}
