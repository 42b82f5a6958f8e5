namespace VALDEZO.Web.Calculation
{
    /// <summary>
    /// Results of a calculated position as the web calculation services return them: the chosen
    /// rail and bolt and the rail's embedment values in mm.
    /// </summary>
    public abstract class CalculationResponse
    {
        /// <summary>
        /// Name of the design code (IDesignCode.Name).
        /// </summary>
        public string DesignCode { get; set; }

        public bool IsSuccessful { get; set; }

        /// <summary>
        /// Name of the selected rail, null when none is selected.
        /// </summary>
        public string SelectedRail { get; set; }

        /// <summary>
        /// Name of the selected bolt, null when none is selected.
        /// </summary>
        public string SelectedBolt { get; set; }

        /// <summary>
        /// Effective embedment depth of the selected rail; NaN without a rail.
        /// </summary>
        public double Hef { get; set; }

        /// <summary>
        /// Minimum component thickness for the selected rail; NaN without a rail.
        /// </summary>
        public double Hmin { get; set; }
    }
}
