/*
 * Adds a set of EOTA utilization ratios to the shared rail occupancy rate, covering tension,
 * shear, interaction, fire, DeltaN and supplementary reinforcement values. All are plain settable
 * doubles with no logic and read 0 until assigned.
 */
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.EOTA
{
    internal class RailOccupancyRateEOTA:
        RailOccupancyRate, IRailOccupancyRateEOTA
    {
        /// <summary>
        /// The constructor adds no state beyond the base class.
        /// </summary>
        public RailOccupancyRateEOTA() { }
        public double Beta_N_p { get; set; }

        public double Beta_N_sa { get; set; }

        public double Beta_N_sc { get; set; }

        public double Beta_N_c { get; set; }
        public double Beta_N_sp { get; set; }

        public double Beta_N_cb { get; set; }

        public double Beta_V_cp { get; set; }

        public double Beta_V_sc { get; set; }

        public double Beta_V_sa { get; set; }

        public double Beta_V_c { get; set; }

        public double Beta_Nsac_Vsac_Interaction { get; set; }

        public double Beta_Nc_p_sp_Vc_cp_Interaction { get; set; }

        public double Beta_V_c_90 { get; set; }

        public double Beta_Nc_Vc90_Interaction { get; set; }

        public double Beta_N_fi_a { get; set; }

        public double Beta_V_fi_a { get; set; }

        public double Beta_N_V_fi_a_Interaction { get; set; }

        public double Beta_DeltaN { get; set; }

        public double Beta_SupplementaryReinforcement { get; set; }
    }
}
