namespace VALDEZO.Web.Calculation.As5216
{
    /// <summary>
    /// Response of the AS 5216 (EOTA Australia) web calculation.
    /// </summary>
    public class Response : CalculationResponse
    {
    }
}
