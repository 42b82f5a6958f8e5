using SellaVia.Measurement;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Rail bending check under the ETAD design code; it has the EOTA flexural members but no
    /// per-load maximum moment list.
    /// </summary>
    public interface IBendingResistanceChannelProofETAD : IBendingResistanceChannelProof
    {
        #region Properties

        /// <summary>
        /// Momentenwiderstand einer Schiene unter Berücksichtigung der Fließgelenktheorie
        /// </summary>
        PointMoment MRk_s_flex { get; }

        /// <summary>
        /// design moment of the rail of the anchor channel according to the plastic hinge theory
        /// </summary>
        PointMoment MRd_s_flex { get; }


        /// <summary>
        /// Utilization of the plastic hinge bending check, read against MRd_s_flex.
        /// </summary>
        double BetaM_flex { get; }

        /// <summary>
        /// partial safety factor for flexural failure of the channel
        /// </summary>
        double Gamma_Ms_flex { get; }

        #endregion Properties
    }
}
