/*
 * Supplies the reporting service to the host: each CreateService call returns a new
 * CSVReportingService instance.
 */
namespace VALDEZO.ExcelReport
{
    using SellaVia.Common;

    public class ExcelReportFactory : IServiceFactory
    {
        public ExcelReportFactory()
        { }

        #region IServiceFactory
        public IService CreateService()
        {
            return new CSVReportingService();
        }
        #endregion
    }
}
