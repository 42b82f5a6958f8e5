/*
 * Has the same shape as the EOTA rate but a different set of checks. It has Beta_N_cp instead of
 * Beta_N_p and lacks the sa, sp and cb members, while it splits the concrete interactions into
 * Nc_Vcp and Nc_Vc.
 */
namespace VALDEZO.Contracts
{
    public interface IRailOccupancyRateETAD : IRailOccupancyRate
    {
        double Beta_N_cp { get; }
        double Beta_N_sc { get; }
        double Beta_N_c { get; }
        double Beta_V_cp { get; }
        double Beta_V_sc { get; }
        double Beta_V_c { get; }
        double Beta_Nc_Vcp_Interaction { get; }
        double Beta_Nc_Vc_Interaction { get; }
        double Beta_Nsc_Vsc_Interaction { get; }
        double Beta_V_c_90 { get; }
        double Beta_Nc_Vc90_Interaction { get; }
        double Beta_N_fi_a { get; }
        double Beta_V_fi_a { get; }
        double Beta_N_V_fi_a_Interaction { get; }
        double Beta_DeltaN { get; }
        double Beta_SupplementaryReinforcement { get; }
    }
}
