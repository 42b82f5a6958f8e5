/*
 * Gives the file pattern and label that name an export format.
 */
namespace FentaVan.Printing
{
    public interface IFileExporter
    {
        string Extension { get; }
        string Description { get; }
    }
}
