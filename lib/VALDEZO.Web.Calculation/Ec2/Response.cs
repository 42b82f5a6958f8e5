namespace VALDEZO.Web.Calculation.Ec2
{
    /// <summary>
    /// Response of the EN 1992-4 (ETA, Germany) web calculation.
    /// </summary>
    public class Response : CalculationResponse
    {
    }
}
