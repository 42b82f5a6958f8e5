using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Proof of local bending of the rail lips at one bolt, in the EOTA variant.
    /// </summary>
    public interface ILocalFlexureOfLipsBoltProofEOTA : IProof
    {
        double Beta { get; }

        Linear x { get; }
        Linear BoltDiameter { get; }
        Linear BoltDistance { get; }
        /// <summary>
        /// Tells whether the bolt spacing BoltDistance meets the required minimum.
        /// </summary>
        bool IsBoltDistanceSuccessful { get; }

        /// <summary>
        /// Bemessungswert der einwirkenden Zugkraft am Anschluss
        /// </summary>
        Pointload Nd { get; }
        /// <summary>
        /// Bemessungswert der einwirkenden Querkraft auf den Anschluss
        /// </summary>
        Pointload Vd { get; }

        Pointload N0Rk_s_l { get; }
        Pointload NRk_s_l { get; }
        Pointload NRd_s_l { get; }
        Pointload VRk_s_l { get; }
        Pointload VRd_s_l { get; }
        Linear s_1 { get; }
        Linear min_s_s { get; }
        Linear s_cbol { get; }
        Linear s_cbor { get; }

        double BetaNRd_s_l { get; }
        double BetaVRd_s_l { get; }
        double BetaMRds_flex { get; }
        /// <summary>
        /// Ausnutzung der Tragfähigkeit bezogen auf den Grenzwert für die Interaktion N-V
        /// </summary>
        double Beta_redVRd_s_l { get; }
        /// <summary>
        /// Summe von Anteilen der Ausnutzung für die Addition der Interaktion N und M
        /// </summary>
        double Beta_NM { get; }
        /// <summary>
        /// Summe von Anteilen der Ausnutzung für die Addition der Interaktion Nk13-Vk13
        /// </summary>
        double Beta_NMk13_Vk13 { get; }
        /// <summary>
        /// Summe von Anteilen der Ausnutzung für die Addition der Interaktion N-redV
        /// </summary>
        double Beta_NM2_redV2 { get; }
        /// <summary>
        /// Ausnutzung der Tragfähigkeit bezogen auf den Grenzwert für die Interaktion aller Kräfte (weist die größten Ausnutzungen aus). Sollte ein Nachweis überhaupt nicht durchgeführt werden, steht hier 0
        /// </summary>
        double Beta_Interaction { get; }

        double GammaMs_l { get; }

        double Psi_1N { get; }
        double Psi_1V { get; }

        Pointload V0Rk_s_l { get; }
        Pointload red_VRd_s_l { get; }

        PointMoment MchEd { get; }
        PointMoment MRd_s_flex { get; }

        double k13 { get; }
        Pointload Vcb_Ed_x { get; }
        Pointload VRksl_x { get; }
        Pointload VRdsl_x { get; }
        double Beta_x { get; }
        double BetaVsl_x { get; }
        double Beta_Vy { get; }
        double Beta_xsl { get; }
        double Beta_NVsl { get; }

        double GammaInst { get; }
        bool IsVRd_Red { get; }

        /// <summary>
        /// Reduction factors for seismic action and for the annular gap.
        /// </summary>
        double Alpha_eq { get; }

        double Alpha_gap { get; }

        /// <summary>
        /// The _eq values are the resistances under seismic action.
        /// </summary>
        Pointload N0Rk_s_l_eq { get; }
        Pointload NRk_s_l_eq { get; }
        Pointload NRd_s_l_eq { get; }
        Pointload V0Rksl_y_eq { get; }
        Pointload VRksl_y_eq { get; }
        Pointload VRdsl_y_eq { get; }
        Pointload V0Rksl_x_eq { get; }
        Pointload VRksl_x_eq { get; }
        Pointload VRdsl_x_eq { get; }



    }
}
