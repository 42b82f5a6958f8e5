using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Proof of local bending of the rail lips at one bolt, in the ETAD variant.
    /// </summary>
    public interface ILocalFlexureOfLipsBoltProofETAD : IProof
    {

        Linear x { get; }
        Linear BoltDiameter { get; }
        Linear BoltDistance { get; }
        bool IsBoltDistanceSuccessful { get; }

        /// <summary>
        /// Bemessungswert der einwirkenden Zugkraft am Anschluss
        /// </summary>
        Pointload Nd { get; }
        /// <summary>
        /// Bemessungswert der einwirkenden Querkraft auf den Anschluss
        /// </summary>
        Pointload Vd { get; }

        Pointload NRk_s_l { get; }
        Pointload NRd_s_l { get; }
        Pointload NRk_s_c { get; }
        Pointload VRk_s_l { get; }
        Pointload VRd_s_l { get; }
        Linear s_slb { get; }
        Linear min_s_s { get; }
        Linear s_sl { get; }   // minimale Randabstand der Schraube zu allen Kanten des Schienenprofils
        Linear s_sr { get; }   // minimale Randabstand zur Hinterschnittkante

        double BetaNRd_s_l { get; }
        double BetaVRd_s_l { get; }

        /// <summary>
        /// The interaction value of the N and V proofs of the lip.
        /// </summary>
        double inter_s_l { get; }

        double GammaMs_l { get; }
    }
}
