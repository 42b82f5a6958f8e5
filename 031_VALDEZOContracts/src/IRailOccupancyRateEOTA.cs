/*
 * Adds to IRailOccupancyRate one read-only double per EOTA check, each named Beta_ followed by the
 * check, including interaction, DeltaN and supplementary-reinforcement entries.
 */
namespace VALDEZO.Contracts
{
    public interface IRailOccupancyRateEOTA : IRailOccupancyRate
    {
        double Beta_N_p { get; }
        double Beta_N_sa { get; }
        double Beta_N_sc { get; }
        double Beta_N_c { get; }
        double Beta_N_sp { get; }
        double Beta_N_cb { get; }
        double Beta_V_cp { get; }
        double Beta_V_sa { get; }
        double Beta_V_sc { get; }
        double Beta_V_c { get; }
        /// <summary>
        /// Interaction members are values in their own right; nothing here derives them from the
        /// single Beta values they name.
        /// </summary>
        double Beta_Nsac_Vsac_Interaction { get; }
        double Beta_Nc_p_sp_Vc_cp_Interaction { get; }
        double Beta_V_c_90 { get; }
        double Beta_Nc_Vc90_Interaction { get; }
        double Beta_N_fi_a { get; }
        double Beta_V_fi_a { get; }
        double Beta_N_V_fi_a_Interaction { get; }
        double Beta_DeltaN { get; }
        double Beta_SupplementaryReinforcement { get; }
    }
}
