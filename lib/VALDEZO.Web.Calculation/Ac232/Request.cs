namespace VALDEZO.Web.Calculation.Ac232
{
    /// <summary>
    /// Request to the ICC-ES AC232 (ICC design codes) web calculation.
    /// </summary>
    public class Request : CalculationRequest
    {
    }
}
