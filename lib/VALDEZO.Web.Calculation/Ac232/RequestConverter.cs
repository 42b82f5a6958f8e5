using VALDEZO.Contracts;

namespace VALDEZO.Web.Calculation.Ac232.Converters
{
    /// <summary>
    /// Builds the Ac232 request from a position.
    /// </summary>
    public static class RequestConverter
    {
        public static Request ToRequest(IPosition position, double maxStressUtilization)
        {
            return PositionConverter.ToRequest<Request>(position, maxStressUtilization);
        }
    }
}
