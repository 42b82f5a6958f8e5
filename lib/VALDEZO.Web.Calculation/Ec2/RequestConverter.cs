/*
 * Fills the shared request fields from the position, then adds the fatigue partial factor that
 * only the Ec2 request carries.
 */
using VALDEZO.Contracts;

namespace VALDEZO.Web.Calculation.Ec2.Converters
{
    /// <summary>
    /// Builds the Ec2 request from a position.
    /// </summary>
    public static class RequestConverter
    {
        public static Request ToRequest(IPosition position, double maxStressUtilization)
        {
            var request = PositionConverter.ToRequest<Request>(position, maxStressUtilization);
            // Set after the shared conversion, because that conversion only fills the base request
            // fields.
            request.GammaFat = position.Loads.Gamma_fat;
            return request;
        }
    }
}
