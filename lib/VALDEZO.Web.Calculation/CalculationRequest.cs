using System.Collections.Generic;

namespace VALDEZO.Web.Calculation
{
    /// <summary>
    /// Inputs of a position as the web calculation services take them: plain values in mm and kN,
    /// enum values by name.
    /// </summary>
    public abstract class CalculationRequest
    {
        public string Name { get; set; }

        /// <summary>
        /// Utilization up to which a proof counts as met (ProgramProperties.MaxStressUtilization).
        /// </summary>
        public double MaxStressUtilization { get; set; }

        public string DesignCode { get; set; }

        public string Concrete { get; set; }

        public string CrackedConcrete { get; set; }

        public double ComponentThickness { get; set; }

        public double C11 { get; set; }

        public double C12 { get; set; }

        public double E1 { get; set; }

        public double E2 { get; set; }

        public string RailProfile { get; set; }

        public string RailMaterial { get; set; }

        public double RailLength { get; set; }

        public double BoltDiameter { get; set; }

        public string BoltStrengthClass { get; set; }

        public string LoadType { get; set; }

        public List<Load> Loads { get; set; } = new List<Load>();
    }
}
