namespace VALDEZO.Contracts
{
    /// <summary>
    /// The CSV calculation protocol as an application service.
    /// </summary>
    public interface ICSVReportingService : IService, SellaVia.ExcelReport.Contracts.ICSVReportingService
    {
    }
}
