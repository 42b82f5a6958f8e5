using SellaVia.Measurement;
using System.Collections.Generic;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Rail bending check under the EOTA design code; all moments are per rail, and the _flex
    /// members belong to the plastic hinge check.
    /// </summary>
    public interface IBendingResistanceChannelProofEOTA : IBendingResistanceChannelProof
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

        /// <summary>
        /// Liste aller maximalen Einzellasten
        /// </summary>
        List<IRailMaxMperLoad> MaxMperLoads { get; }


        /// <summary>
        /// Characteristic rail moment resistance used in the _eq check.
        /// </summary>
        PointMoment M0Rk_s_flex_eq { get; }

        /// <summary>
        /// Factor of the _eq check; its rule is set by the implementing calculation.
        /// </summary>
        double Alpha_eq { get; }
        #endregion Properties
    }
}
