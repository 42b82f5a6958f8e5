/*
 * Adds one read-only Beta per ICC check. Unlike the EOTA and ETAD rates it has sb, sb90 and cb90
 * entries and no DeltaN or supplementary-reinforcement members.
 */
namespace VALDEZO.Contracts
{
    public interface IRailOccupancyRateICC : IRailOccupancyRate
    {
        double Beta_N_p { get; }
        double Beta_N_sc { get; }
        double Beta_N_sa { get; }
        double Beta_N_cb { get; }
        double Beta_N_sb { get; }
        double Beta_N_sb90 { get; }
        double Beta_V_cp { get; }
        double Beta_V_sc { get; }
        double Beta_V_sa { get; }
        double Beta_V_cb { get; }
        double Beta_V_cb90 { get; }
        double Beta_NsaNsc_VsaVsc_VsaxVscxInteraction { get; }
        double Beta_Nnc_Vncy_VncxInteraction { get; }
    }
}
