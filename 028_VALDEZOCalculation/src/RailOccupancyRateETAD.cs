/*
 * Stores a set of double values for a rail on top of the inherited RailOccupancyRate members and
 * exposes them through IRailOccupancyRateETAD; it adds no calculation of its own.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts.ValueKernels;
using SellaVia.Log;

namespace VALDEZO.Calculation
{
    class RailOccupancyRateETAD : RailOccupancyRate, IRailOccupancyRateETAD
    {
        /// <summary>
        /// Each Beta property is a plain read-write double with no range check, so whatever a
        /// caller assigns, including NaN or negative values, is kept as is.
        /// </summary>
        public double Beta_N_cp { get; set; }
        public double Beta_N_sc { get; set; }
        public double Beta_N_c { get; set; }
        /// <summary>
        /// 剪切压
        /// </summary>
        public double Beta_V_cp { get; set; }
        /// <summary>
        /// 剪切钢
        /// </summary>
        public double Beta_V_sc { get; set; }
        /// <summary>
        /// 剪切混
        /// </summary>
        public double Beta_V_c { get; set; }
        /// <summary>
        /// The interaction values are stored separately and are not derived here from the single
        /// values.
        /// </summary>
        public double Beta_Nc_Vcp_Interaction { get; set; }
        public double Beta_Nc_Vc_Interaction { get; set; }
        public double Beta_Nsc_Vsc_Interaction { get; set; }
        /// <summary>
        /// 剪切混_90°
        /// </summary>
        public double Beta_V_c_90 { get; set; }
        public double Beta_Nc_Vc90_Interaction { get; set; }
        public double Beta_N_fi_a { get; set; }
        public double Beta_V_fi_a { get; set; }
        public double Beta_N_V_fi_a_Interaction { get; set; }
        public double Beta_DeltaN { get; set; }
        public double Beta_SupplementaryReinforcement { get; set; }
    }
}
