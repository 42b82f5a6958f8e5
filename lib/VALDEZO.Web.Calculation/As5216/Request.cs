namespace VALDEZO.Web.Calculation.As5216
{
    /// <summary>
    /// Request to the AS 5216 (EOTA Australia) web calculation.
    /// </summary>
    public class Request : CalculationRequest
    {
    }
}
