/*
 * Service with a single Show entry point that takes an untyped parameter.
 */
namespace VALDEZO.Contracts
{
    public interface IPARTcommunityExportService : IService
    {
        void Show(object parameter);
    }
}
