using VALDEZO.Contracts;

namespace VALDEZO.Web.Calculation.As5216.Converters
{
    /// <summary>
    /// Builds the As5216 request from a position.
    /// </summary>
    public static class RequestConverter
    {
        public static Request ToRequest(IPosition position, double maxStressUtilization)
        {
            return PositionConverter.ToRequest<Request>(position, maxStressUtilization);
        }
    }
}
