namespace VALDEZO.Web.Calculation.Ec2
{
    /// <summary>
    /// Request to the EN 1992-4 (ETA, Germany) web calculation; it carries the fatigue factor
    /// beside the loads' Delta_N.
    /// </summary>
    public class Request : CalculationRequest
    {
        /// <summary>
        /// Partial factor for fatigue loading (ILoads.Gamma_fat).
        /// </summary>
        public double GammaFat { get; set; }
    }
}
