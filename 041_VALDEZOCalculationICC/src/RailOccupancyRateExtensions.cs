/*
 * Collects utilization ratios (Beta) for a rail into a RailOccupancyRateICC.
 * SetOccupancyRateAnchor merges one tension proof and one shear proof into per-mode maxima, so
 * repeated calls only raise the stored values. It also adds the two interaction checks when their
 * conditions hold. SetBeta then reduces all thirteen stored ratios to one governing Beta. Because
 * SetBeta reads the stored components, it reflects only anchors merged before it is called.
 */
using System;
using System.Linq;
using FentaVan.Extensions;
using SellaVia.Math;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
    static class RailOccupancyRateExtensions
    {
        /// <summary>
        /// The overall Beta is the largest of the thirteen component ratios, and the order of the
        /// Max calls does not change the result.
        /// </summary>
        public static void SetBeta(this RailOccupancyRateICC occupancyRate)
        {
            occupancyRate.ThrowIfNull(nameof(occupancyRate));

            // Resetting to 0 first drops any earlier total, and it means negative component ratios
            // can never lower the result below 0.
            occupancyRate.Beta = 0;

            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_p);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_sc);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_sa);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_cb);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_sb);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_N_sb90);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_cp);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_sc);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_sa);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_cb);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_V_cb90);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_NsaNsc_VsaVsc_VsaxVscxInteraction);
            occupancyRate.Beta = Math.Max(occupancyRate.Beta, occupancyRate.Beta_Nnc_Vncy_VncxInteraction);
        }

        /// <summary>
        /// Each component is combined with Math.Max, so this method never lowers a stored value.
        /// Either proof may be null, which skips its section. rail is dereferenced only inside the
        /// sections whose proof exists.
        /// </summary>
        public static void SetOccupancyRateAnchor(this RailOccupancyRateICC occupancyRate, IRail rail, ITensionAnchorProofICC tensionProof, IShearAnchorProofICC shearProof, IAnchorMaxProofsICC maxProofs)
        {
            occupancyRate.ThrowIfNull(nameof(occupancyRate));

            #region Tension

            if (tensionProof is not null)
            {
                // For profiles whose name contains " R", the Npn, Ncb and Vcp ratios are never
                // recorded, so they stay at whatever value they already had.
                if (tensionProof.Npn is not null && rail.Profile.Name.Contains(" R") is false)
                    occupancyRate.Beta_N_p = Math.Max(occupancyRate.Beta_N_p, tensionProof.Npn.Beta);

                if (tensionProof.Nsc is not null)
                    occupancyRate.Beta_N_sc = Math.Max(occupancyRate.Beta_N_sc, tensionProof.Nsc.Beta);

                if (tensionProof.Nsa is not null)
                    occupancyRate.Beta_N_sa = Math.Max(occupancyRate.Beta_N_sa, tensionProof.Nsa.Beta);

                if (tensionProof.Ncb is not null && rail.Profile.Name.Contains(" R") is false)
                    occupancyRate.Beta_N_cb = Math.Max(occupancyRate.Beta_N_cb, tensionProof.Ncb.Beta);

                if (tensionProof.Nsb is not null)
                    occupancyRate.Beta_N_sb = Math.Max(occupancyRate.Beta_N_sb, tensionProof.Nsb.Beta);

                if (tensionProof.Nsb90 is not null)
                    occupancyRate.Beta_N_sb90 = Math.Max(occupancyRate.Beta_N_sb90, tensionProof.Nsb90.Beta);
            }

            #endregion

            #region Shear

            if (shearProof is not null)
            {
                if (shearProof.Vcp is not null && rail.Profile.Name.Contains(" R") is false)
                    occupancyRate.Beta_V_cp = Math.Max(occupancyRate.Beta_V_cp, shearProof.Vcp.Beta);

                if (shearProof.Vsc is not null)
                    occupancyRate.Beta_V_sc = Math.Max(occupancyRate.Beta_V_sc, shearProof.Vsc.Beta);

                if (shearProof.Vsa is not null)
                    occupancyRate.Beta_V_sa = Math.Max(occupancyRate.Beta_V_sa, shearProof.Vsa.Beta);

                if (shearProof.Vcb is not null)
                    occupancyRate.Beta_V_cb = Math.Max(occupancyRate.Beta_V_cb, shearProof.Vcb.Beta);

                if (shearProof.Vcb90 is not null)
                    occupancyRate.Beta_V_cb90 = Math.Max(occupancyRate.Beta_V_cb90, shearProof.Vcb90.Beta);
            }

            #endregion

            #region NsaNsc + VsaVsc + VsaxVscx

            // The interaction needs both proofs with their Nsa/Nsc/Vsa/Vsc members; without them
            // it is left out. maxProofs is dereferenced directly. The interaction is
            // only evaluated when at least two of the paired actions exceed the 0.0001 threshold.
            if (tensionProof?.Nsa is not null && tensionProof.Nsc is not null && shearProof?.Vsa is not null && shearProof.Vsc is not null
                && ((tensionProof.Nsa.Beta > 0.0001 && shearProof.Vsa.Beta > 0.0001)
                || (tensionProof.Nsa.Beta > 0.0001 && maxProofs.Vsa_x is not null && maxProofs.Vsa_x.Beta > 0.0001)
                || (shearProof.Vsa.Beta > 0.0001 && maxProofs.Vsa_x is not null && maxProofs.Vsa_x.Beta > 0.0001)
                || (tensionProof.Nsc.Beta > 0.0001 && shearProof.Vsc.Beta > 0.0001)
                || (tensionProof.Nsc.Beta > 0.0001 && maxProofs.Vsc_x is not null && maxProofs.Vsc_x.Beta > 0.0001)
                || (shearProof.Vsc.Beta > 0.0001 && maxProofs.Vsc_x is not null && maxProofs.Vsc_x.Beta > 0.0001)))
            {
                // Only the Beta of this interaction object is kept, and it is merged by maximum
                // like the single-mode ratios.
                AnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction anchorProof =
                    new AnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction(tensionProof, shearProof, maxProofs.Vsa_x, maxProofs.Vsc_x, occupancyRate.IsSeismicDesign);

                occupancyRate.Beta_NsaNsc_VsaVsc_VsaxVscxInteraction = Math.Max(occupancyRate.Beta_NsaNsc_VsaVsc_VsaxVscxInteraction, anchorProof.Beta);
            }

            #endregion


            #region Nnc + Vncy + Vncx

            // This interaction needs both proofs; without one of them it is left out.
            if (tensionProof is null || shearProof is null)
                return;

            // maxProofs is dereferenced here whenever both proofs exist, and it supplies the
            // x-direction proofs that determine Va_uaX and the VncX capacity.
            AnchorProofICCNnc_Vncy_VncxInteraction anchorProofICCNnc_VncY_VncXInteraction
                = new AnchorProofICCNnc_Vncy_VncxInteraction(tensionProof, shearProof, maxProofs.Vcb_x, maxProofs.Vcb_x1, maxProofs.Vcp_x, occupancyRate.IsSeismicDesign);

            // && binds tighter than ||, so all three clauses are pairs. The interaction counts
            // only when at least two of the demands Na_ua, Va_uaY and Va_uaX are non-zero; for
            // example, pure tension with no shear is skipped.
            if (anchorProofICCNnc_VncY_VncXInteraction.Na_ua.ValueSI != 0 && anchorProofICCNnc_VncY_VncXInteraction.Va_uaY.ValueSI != 0
                || (anchorProofICCNnc_VncY_VncXInteraction.Na_ua.ValueSI != 0 && anchorProofICCNnc_VncY_VncXInteraction.Va_uaX.ValueSI != 0)
                || (anchorProofICCNnc_VncY_VncXInteraction.Va_uaY.ValueSI != 0 && anchorProofICCNnc_VncY_VncXInteraction.Va_uaX.ValueSI != 0))
            {
                // Reading Beta here also sets AlphaExponent on the interaction object, but only
                // the Beta value is kept.
                occupancyRate.Beta_Nnc_Vncy_VncxInteraction = Math.Max(occupancyRate.Beta_Nnc_Vncy_VncxInteraction, anchorProofICCNnc_VncY_VncXInteraction.Beta);
            }

            #endregion Nnc + Vncy + Vncx

        }
    }
}
