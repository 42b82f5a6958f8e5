/*
 * Checks one anchor against combined tension (Nnc), shear along y (VncY) and shear along x (VncX).
 * It does this by comparing each demand with a governing design capacity. The constructor stores
 * the tension proof, the shear proof and the x-direction proofs. It then derives the three
 * governing capacities and the x shear demand once, and every Beta property reads those stored
 * values. Each capacity is the smallest available candidate, or null when there is none, and a
 * null capacity removes its term from every sum. Beta takes the lower of two summed ratio forms
 * and records which exponent won in AlphaExponent.
 */
using System;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
    class AnchorProofICCNnc_Vncy_VncxInteraction : IAnchorProofICCNnc_Vncy_VncxInteraction
    {
        #region Constructor, $32-F
        /// <summary>
        /// The setters below read the stored proofs, so those proofs must be assigned before the
        /// three Set calls run.
        /// </summary>
        public AnchorProofICCNnc_Vncy_VncxInteraction(ITensionAnchorProofICC tensionAnchorProof, IShearAnchorProofICC shearAnchorProof,
            IVcb_xICC vcb_x, IVcb_x1ICC vcb_x1, IVcp_xICC vcp_x, bool isSeismic)
        {
            TensionAnchorProof = tensionAnchorProof;
            ShearAnchorProof = shearAnchorProof;

            // ShearParallelToEdgeAnchorProof stays null unless the shear proof carries a Vcb90
            // result; in that case it refers to the same shear proof object.
            if (shearAnchorProof.Vcb90 is not null)
                ShearParallelToEdgeAnchorProof = shearAnchorProof;

            Vcb_x = vcb_x;
            Vcb_x1 = vcb_x1;
            Vcp_x = vcp_x;
            SetPhi_x_Nnc();
            SetPhi_x_Vncy();

            SetVa_uax_AND_Phi_x_Vncx();

            // AlphaExponent is 1.0 until Beta is read, because only the Beta getter changes it
            // afterwards.
            AlphaExponent = 1.0;
        }
        #endregion Constructor

        #region Property: Beta, $32-G
        /// <summary>
        /// Both sums are recomputed on every read, and reading Beta overwrites AlphaExponent.
        /// Example: ratios 0.6, 0.6 and 0 give 1.2/1.2 = 1.0 for the linear form and 2·0.6^(5/3) ≈
        /// 0.854 for the other, so Beta is 0.854 and the exponent is 5/3. A tie goes to the 5/3
        /// form.
        /// </summary>
        public double Beta
        {
            get
            {
                if (this.Beta_Alpha_1 < this.Beta_Alpha_5_Div_3)
                {
                    this.AlphaExponent = 1.0;
                    return this.Beta_Alpha_1;
                }
                else
                {
                    this.AlphaExponent = 1.0 + 2.0 / 3.0;
                    return this.Beta_Alpha_5_Div_3;
                }
            }
        }
        #endregion Property: Beta

        #region Property: Beta_Alpha_1, $32-J
        private double Beta_Alpha_1
        {
            get
            {
                // Each term is |demand| / capacity with exponent 1. The term becomes 0 when its
                // capacity is null, so a missing failure mode adds nothing.
                double beta =
                    (this.Phi_x_Nnc is not null ? Math.Pow(Math.Abs(this.Na_ua.ValueSI) / this.Phi_x_Nnc.ValueSI, 1/*Alpha*/) : 0)
                    + (this.Phi_x_VncY is not null ? Math.Pow(Math.Abs(this.Va_uaY.ValueSI) / this.Phi_x_VncY.ValueSI, 1/*Alpha*/) : 0)
                    + (this.Phi_x_VncX is not null ? Math.Pow(Math.Abs(this.Va_uaX.ValueSI) / this.Phi_x_VncX.ValueSI, 1/*Alpha*/) : 0);

                // Only the linear sum is divided by 1.2, so a linear total of 1.2 counts as 1.0.
                return beta / bracket;
            }
        }

        private const double bracket = 1.2;
        #endregion Property: Beta_Alpha_1

        #region Property: Beta_Alpha_5_Div_3, $32-J
        private double Beta_Alpha_5_Div_3
        {
            get
            {
                const double alpha = 5.0 / 3.0;
                // These are the same three ratios as the linear form, raised to 5/3 and left
                // undivided.
                double beta =
                    (Phi_x_Nnc is not null ? Math.Pow(Math.Abs(Na_ua.ValueSI) / Phi_x_Nnc.ValueSI, alpha) : 0)
                    + (Phi_x_VncY is not null ? Math.Pow(Math.Abs(Va_uaY.ValueSI) / Phi_x_VncY.ValueSI, alpha) : 0)
                    + (Phi_x_VncX is not null ? Math.Pow(Math.Abs(Va_uaX.ValueSI) / Phi_x_VncX.ValueSI, alpha) : 0);

                return beta;
            }
        }
        #endregion Property: Beta_Alpha_5_Div_3

        #region Property: Beta_Nnc, $32-J
        /// <summary>
        /// This is the single tension ratio, the same term that feeds both Beta sums, and it is 0
        /// when no tension capacity was found.
        /// </summary>
        public double Beta_Nnc
        {
            get
            {
                return this.Phi_x_Nnc == null ? 0 : Math.Abs(this.Na_ua.ValueSI) / this.Phi_x_Nnc.ValueSI;
            }
        }
        #endregion Property: Beta_Nnc

        #region Property: Beta_VncY, $32-J
        public double Beta_VncY
        {
            get
            {
                return this.Phi_x_VncY == null ? 0 : Math.Abs(this.Va_uaY.ValueSI) / this.Phi_x_VncY.ValueSI;
            }
        }
        #endregion Property: Beta_VncY

        #region Property: Beta_VncX, $32-J
        public double Beta_VncX
        {
            get
            {
                return this.Phi_x_VncX == null ? 0 : Math.Abs(this.Va_uaX.ValueSI) / this.Phi_x_VncX.ValueSI;
            }
        }
        #endregion Property: Beta_VncX

        #region Property: IsSuccessful, $32-G
        /// <summary>
        /// Beta is read twice here, and each read recomputes both sums and resets AlphaExponent.
        /// The check passes only for 0 ≤ Beta &lt; ProgramProperties.MaxStressUtilization.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                return this.Beta < ProgramProperties.MaxStressUtilization && this.Beta >= 0;
            }
        }
        #endregion Property: IsSuccessful

        #region Property: dx, $32-E
        public Linear dx
        {
            get
            {
                return this.TensionAnchorProof.dx;
            }
        }
        #endregion Property: dx

        #region Property: AlphaExponent, $32-D
        public double AlphaExponent { get; private set; }
        #endregion Property: AlphaExponent

        #region Property: ShearAnchorProof, $32-H
        private IShearAnchorProofICC ShearAnchorProof { get; set; }
        #endregion Property: ShearAnchorProof

        #region Property: ShearParallelToEdgeAnchorProof, $32-A
        private IShearAnchorProofICC ShearParallelToEdgeAnchorProof { get; set; }
        #endregion Property: ShearParallelToEdgeAnchorProof

        #region Property: TensionAnchorProof, $32-D
        private ITensionAnchorProofICC TensionAnchorProof { get; set; }
        #endregion Property: TensionAnchorProof

        #region Property: Vcb_x, $32-D
        private IVcb_xICC Vcb_x { get; set; }
        #endregion Property: Vcb_x

        #region Property: Vcb_x1, $32-D
        private IVcb_x1ICC Vcb_x1 { get; set; }
        #endregion Property: Vcb_x1

        #region Property: Vcp_x, $32-D
        private IVcp_xICC Vcp_x { get; set; }
        #endregion Property: Vcp_x

        #region Property: Na_ua, $32-J
        /// <summary>
        /// Tension demand comes straight from the tension proof, and the y shear demand comes from
        /// the shear proof.
        /// </summary>
        public Pointload Na_ua
        {
            get
            {
                return this.TensionAnchorProof.Na_ua;
            }
        }
        #endregion Property: Na_ua

        #region Property: Va_uaY, $32-J
        public Pointload Va_uaY
        {
            get
            {
                return this.ShearAnchorProof.Va_ua;
            }
        }
        #endregion Property: Va_uaY

        #region Property: Va_uaX, $32-J
        /// <summary>
        /// The Pointload object is created once and never replaced; SetVa_uax_AND_Phi_x_Vncx writes
        /// into its ValueSI in place.
        /// </summary>
        public Pointload Va_uaX { get; private set; } = Pointload.Create();
        #endregion Property: Va_uaX

        #region Property: Phi_x_Nnc, $32-D
        /// <summary>
        /// The result is the smallest of the Ncb, Npn, Nsb and Nsb90 capacities that exist, or null
        /// when none exist. When Ncb and Npn are equal, Npn is taken.
        /// </summary>
        private void SetPhi_x_Nnc()
        {
            this.Phi_x_Nnc = null;
            if (this.TensionAnchorProof?.Ncb?.Phi_x_Ncb != null && this.TensionAnchorProof?.Npn?.Phi_x_Npn != null)
            {
                if (this.TensionAnchorProof.Ncb.Phi_x_Ncb.ValueSI < this.TensionAnchorProof.Npn.Phi_x_Npn.ValueSI)
                    this.Phi_x_Nnc = this.TensionAnchorProof.Ncb.Phi_x_Ncb;
                else
                    this.Phi_x_Nnc = this.TensionAnchorProof.Npn.Phi_x_Npn;
            }
            else
            {
                // At most one of these two can assign, because the case where both exist was
                // handled above.
                if (this.TensionAnchorProof?.Ncb?.Phi_x_Ncb != null)
                    this.Phi_x_Nnc = this.TensionAnchorProof.Ncb.Phi_x_Ncb;

                if (this.TensionAnchorProof?.Npn?.Phi_x_Npn != null)
                    this.Phi_x_Nnc = this.TensionAnchorProof.Npn.Phi_x_Npn;
            }

            // Nsb and Nsb90 replace the current value only when no value exists yet or when they
            // are strictly smaller.
            if (this.TensionAnchorProof?.Nsb?.Phi_x_Nsb != null
                && (this.Phi_x_Nnc == null || this.TensionAnchorProof.Nsb.Phi_x_Nsb.ValueSI < this.Phi_x_Nnc.ValueSI))
                this.Phi_x_Nnc = this.TensionAnchorProof.Nsb.Phi_x_Nsb;

            if (this.TensionAnchorProof?.Nsb90?.Phi_x_Nsb != null)
                if (this.Phi_x_Nnc == null || this.TensionAnchorProof.Nsb90.Phi_x_Nsb.ValueSI < this.Phi_x_Nnc.ValueSI)
                    this.Phi_x_Nnc = this.TensionAnchorProof.Nsb90.Phi_x_Nsb;
        }
        #endregion Property: Phi_x_Nnc

        #region Property: Phi_x_VncY, $32-D
        /// <summary>
        /// This follows the same minimum rule as the tension capacity, using Vcb and Vcp first and
        /// then the Vcb90 result.
        /// </summary>
        private void SetPhi_x_Vncy()
        {
            this.Phi_x_VncY = null;
            if (this.ShearAnchorProof?.Vcb?.Phi_x_Vcb != null && this.ShearAnchorProof?.Vcp?.Phi_x_Vcp != null)
            {
                if (this.ShearAnchorProof.Vcb.Phi_x_Vcb.ValueSI < this.ShearAnchorProof.Vcp.Phi_x_Vcp.ValueSI)
                    this.Phi_x_VncY = this.ShearAnchorProof.Vcb.Phi_x_Vcb;
                else
                    this.Phi_x_VncY = this.ShearAnchorProof.Vcp.Phi_x_Vcp;
            }
            else
            {
                if (this.ShearAnchorProof?.Vcb?.Phi_x_Vcb != null)
                    this.Phi_x_VncY = this.ShearAnchorProof.Vcb.Phi_x_Vcb;

                if (this.ShearAnchorProof?.Vcp?.Phi_x_Vcp != null)
                    this.Phi_x_VncY = this.ShearAnchorProof.Vcp.Phi_x_Vcp;
            }

            // The guard tests the Vcb90 member of the Vcb90 result, but the comparison and
            // assignment use its Phi_x_Vcb90 capacity.
            if (this.ShearAnchorProof?.Vcb90?.Vcb90 != null)
                if (this.Phi_x_VncY == null || this.ShearAnchorProof.Vcb90.Phi_x_Vcb90.ValueSI < this.Phi_x_VncY.ValueSI)
                    this.Phi_x_VncY = this.ShearAnchorProof.Vcb90.Phi_x_Vcb90;
        }
        #endregion Property: Phi_x_Vncy

        #region Property: Va_uax, $32-D, $32-J
        public Pointload Phi_x_Nnc { get; private set; }

        public Pointload Phi_x_VncY { get; private set; }

        public Pointload Phi_x_VncX { get; private set; }

        /// <summary>
        /// The x shear demand keeps the source value with the largest magnitude, sign included. A
        /// source replaces it only if strictly larger, so earlier sources win ties. Example:
        /// starting from 0 with values −3, 2 and 5, it goes to −3, stays at −3, then becomes 5.
        /// </summary>
        private void SetVa_uax_AND_Phi_x_Vncx()
        {
            this.Phi_x_VncX = null;
            if (this.Vcb_x != null && Math.Abs(this.Vcb_x.Vua_x.ValueSI) > Math.Abs(this.Va_uaX.ValueSI))
                this.Va_uaX.ValueSI = this.Vcb_x.Vua_x.ValueSI;

            if (this.Vcb_x1 != null && Math.Abs(this.Vcb_x1.Vua_x.ValueSI) > Math.Abs(this.Va_uaX.ValueSI))
                this.Va_uaX.ValueSI = this.Vcb_x1.Vua_x.ValueSI;

            if (this.Vcp_x != null && Math.Abs(this.Vcp_x.Vua_x.ValueSI) > Math.Abs(this.Va_uaX.ValueSI))
                this.Va_uaX.ValueSI = this.Vcp_x.Vua_x.ValueSI;

            // Vcb_x and Vcp_x are combined by the minimum rule, with Vcp_x taken on a tie. Vcb_x1
            // then replaces the result only if it is strictly smaller or no value exists yet.
            if (this.Vcb_x?.Phi_cV_x_Vcb_x != null && this.Vcp_x?.Phi_x_Vcp_x != null)
            {
                if (this.Vcb_x.Phi_cV_x_Vcb_x.ValueSI < this.Vcp_x.Phi_x_Vcp_x.ValueSI)
                    this.Phi_x_VncX = this.Vcb_x.Phi_cV_x_Vcb_x;
                else
                    this.Phi_x_VncX = this.Vcp_x.Phi_x_Vcp_x;
            }
            else
            {
                if (this.Vcb_x?.Phi_cV_x_Vcb_x != null)
                    this.Phi_x_VncX = this.Vcb_x.Phi_cV_x_Vcb_x;

                if (this.Vcp_x?.Phi_x_Vcp_x != null)
                    this.Phi_x_VncX = this.Vcp_x.Phi_x_Vcp_x;
            }

            if (this.Vcb_x1?.Phi_cV_x_Vcb_x1 != null)
                if (this.Phi_x_VncX == null || this.Vcb_x1.Phi_cV_x_Vcb_x1.ValueSI < this.Phi_x_VncX.ValueSI)
                    this.Phi_x_VncX = this.Vcb_x1.Phi_cV_x_Vcb_x1;
        }
        #endregion Property: Va_uax
    }
}
