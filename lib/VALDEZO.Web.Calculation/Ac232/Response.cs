namespace VALDEZO.Web.Calculation.Ac232
{
    /// <summary>
    /// Response of the ICC-ES AC232 (ICC design codes) web calculation.
    /// </summary>
    public class Response : CalculationResponse
    {
    }
}
