/*
 * Hands out an IExporter for any object; that exporter then writes to the given file name.
 */
using SellaVia.Common;

namespace VALDEZO.Contracts
{
    public interface IExportService : IService
    {
        IExporter GetExporter(object obj);
    }

    public interface IExporter
    {
        void ExportTo(string fileName);
    }
}
