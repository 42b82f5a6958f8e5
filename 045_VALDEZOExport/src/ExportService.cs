using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Export.Excel;

namespace VALDEZO.Export
{
    /// <summary>
    /// Creates the export service; each call returns a new instance.
    /// </summary>
    public class ExportServiceFactory : IServiceFactory
    {
        public SellaVia.Common.IService CreateService()
        {
            return new ExportService();
        }
    }

    /// <summary>
    /// Hands out the Excel exporter that fits an object: a parts list is exported by
    /// PartsListsExporter; other objects have none.
    /// </summary>
    internal class ExportService : IExportService
    {
        public string Name
        {
            get { return GetType().Name; }
        }

        public IExporter GetExporter(object obj)
        {
            if (obj is IPartsList)
                return new PartsListsExporter((IPartsList)obj);

            return null;
        }

        public void Dispose()
        {
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
        }
    }
}
