/*
 * A file exporter that also writes a sequence of page images to a path.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FentaVan.Printing.GDI
{
    public interface IFileExportCommand : IFileExporter
    {
        void Export( string destination, IEnumerable<Image> pages );
    }
}
