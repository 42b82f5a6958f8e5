/*
 * Read-only results of one bolt's local lip-flexure proof for ICC. Lengths are Linear, forces
 * Pointload, moments PointMoment, and Beta and Phi factors plain doubles. As an IProof it also
 * carries IsSuccessful.
 */
using SellaVia.Measurement;
using System.ComponentModel;

namespace VALDEZO.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface ILocalFlexureOfLipsBoltProofICC : IProof
    {
        Linear x { get; }
        Linear BoltDiameter { get; }
        Linear BoltDistance { get; }
        /// <summary>
        /// This is a separate flag from the inherited IsSuccessful, and nothing in the interface
        /// ties the two together.
        /// </summary>
        bool IsBoltDistanceSuccessful { get; }
        Pointload Nua { get; }
        Pointload Vua { get; }
        Pointload Vua_x { get; }
        Pointload Nsl { get; }
        Pointload Phi_x_Psi_x_Nsl { get; }
        Pointload Psi_x_Nsl { get; }
        double Phi_Nsl { get; }
        double Lambda_Vsl { get; }
        Pointload Vsl { get; }
        Pointload Vsl_x { get; }
        Pointload Vsl_red { get; }
        Pointload Phi_x_Vsl { get; }
        Pointload Phi_x_Vsl_x { get; }
        Pointload Phi_x_Vsl_red { get; }
        double Phi_Vsl { get; }
        double Phi_Vsl_x { get; }
        Linear s_chb { get; }
        Linear min_s_s { get; }
        Linear s_sl { get; }
        Linear s_sr { get; }
        double Beta { get; }
        double BetaNsl { get; }
        double BetaVsl { get; }
        double BetaVsl_x { get; }
        double BetaVsl_red { get; }
        double BetaNslVslVsl_x { get; }
        double BetaMsflexVslVsl_x { get; }
        double BetaNslVsl { get; }
        double BetaMuflexMsflex { get; }
        double BetaInteraction { get; }

        #region DEBUG
        /// <summary>
        /// Members from here to the region end are ordinary interface members and exist in every
        /// build, because a #region only groups code and does not compile it out.
        /// </summary>
        double Psi_Nsl { get; }
        PointMoment Mu_flex { get; }
        PointMoment Phi_x_Msflex { get; }
        double ExponentAlpha { get; }
        double BetaVsl_1 { get; }
        double BetaVsl_2 { get; }
        double BetaNV1 { get; }
        double BetaNV2 { get; }
        double BetaMsflexV1 { get; }
        double BetaMsflexV2 { get; }
        double ExponentAlpha_V1 { get; }
        double ExponentAlpha_V2 { get; }

        /// <summary>
        /// These three Obsolete members are still part of the contract, so every implementation
        /// must still supply them.
        /// </summary>
        [System.Obsolete("Diesen Werte nicht mehr verwenden!")]
        double BetaNsl2Vsl2 { get; }
        [System.Obsolete("Diesen Werte nicht mehr verwenden!")]
        double BetaMuflexMsflex2_VuaVsl2 { get; }
        [System.Obsolete("Diesen Werte nicht mehr verwenden!")]
        double BetaMuflexMsflex_VuaVsl { get; }
        #endregion
    }
}
