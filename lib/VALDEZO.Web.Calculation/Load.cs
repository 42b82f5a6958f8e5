namespace VALDEZO.Web.Calculation
{
    /// <summary>
    /// One design point load on the rail: position s in mm, forces in kN.
    /// </summary>
    public class Load
    {
        public double S { get; set; }

        public double Nd { get; set; }

        public double Vd { get; set; }

        public double DeltaN { get; set; }
    }
}
