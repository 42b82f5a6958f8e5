using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// This proof covers two edge cases, c1 and c2, each with its own characteristic and design
    /// resistances.
    /// </summary>
    public interface INcbEOTA : IProof
    {
        double Beta { get; }
        double k5 { get; }
        Distributedload fck { get; }
        Surface Ah { get; }
        Linear h { get; }
        Linear hef { get; }
        Linear f { get; }
        Pointload Na_Ed { get; }
        double Gamma_Mc { get; }

        #region Randabstandsversagen c1
        /// <summary>
        /// These members belong to the case at edge c1. c21 and c22 below are the edge distances
        /// across it.
        /// </summary>
        double Alpha_eq { get; }
        double Beta_c1 { get; }
        Pointload NRk_cb_c1 { get; }
        Pointload NRd_cb_c1 { get; }
        Pointload N0Rk_cb_c1 { get; }
        double Psi_ch_s_Nb_c1 { get; }
        double Psi_ch_c_Nb_c1 { get; }
        double Psi_ch_h_Nb_c1 { get; }

        /// <summary>
        /// Der Randabstand, der für den kritischen Rand zwischen den Ankern angesetzt wird
        /// </summary>
        Linear c1 { get; }
        /// <summary>
        /// These are the edge distances across c1, in both directions.
        /// </summary>
        Linear c21 { get; }
        Linear c22 { get; }
        #endregion

        #region Randabstandsversagen c2
        double Beta_c2 { get; }
        Pointload NRk_cb_c2 { get; }
        Pointload NRd_cb_c2 { get; }
        Pointload N0Rk_cb_c2 { get; }
        double Psi_ch_s_Nb_c2 { get; }
        double Psi_ch_c_Nb_c2 { get; }
        double Psi_ch_h_Nb_c2 { get; }

        /// <summary>
        /// Der Randabstand, der für den kritischen Rand des Ankergrundrisses angesetzt wird
        /// </summary>
        Linear c2 { get; }
        /// <summary>
        /// These are the edge distances across c2, in both directions.
        /// </summary>
        Linear c11 { get; }
        Linear c12 { get; }
        #endregion
    }
}
