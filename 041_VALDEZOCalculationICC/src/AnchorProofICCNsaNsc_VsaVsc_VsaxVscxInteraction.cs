/*
 * Combines an anchor's tension utilizations (Nsa, Nsc) and shear utilizations (Vsa, Vsc and the
 * x-direction Vsa_x, Vsc_x) into one interaction utilization. It works it out two ways: block 1
 * uses the full shear proofs and block 2 the reduced ones. Nothing is cached: every read of Beta
 * re-runs Refresh_BetaValues, which sets Beta_N first, then both block calculations, then picks
 * the decisive block. The Beta_* and AlphaExponent_* properties and DecisiveBlock are only current
 * after Beta or IsSuccessful has been read.
 */
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;
using System.Linq;
using VALDEZO.Contracts.ValueKernels;
using System.Windows.Forms;

namespace VALDEZO.Calculation.ICC
{
    internal class AnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction : IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction
    {
        private bool isSeismic;

        public int DecisiveBlock { get; private set; } = 1;
        public AnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction(ITensionAnchorProofICC tensionAnchorProof, IShearAnchorProofICC shearAnchorProof, IVsa_xICC vsa_x, IVsc_xICC vsc_x, bool isSeismic)
        {
            TensionAnchorProof = tensionAnchorProof;
            ShearAnchorProof = shearAnchorProof;
            Vsa_x = vsa_x;
            Vsc_x = vsc_x;
            this.isSeismic = isSeismic;
        }

        public double AlphaExponent_NV1 { get; private set; }
        public double AlphaExponent_NV2 { get; private set; }
        public double Beta_N { get; private set; }
        public double Beta_V1 { get; private set; }
        public double Beta_V2 { get; private set; }
        public double Beta_NV1 { get; private set; }
        public double Beta_NV2 { get; private set; }
        double beta;
        public double Beta
        {
            get
            {
                // Each read recalculates from the current proof objects and, as a side effect,
                // updates the block properties and DecisiveBlock.
                Refresh_BetaValues();
                return beta;
            }
        }
        public IShearAnchorProofICC ShearAnchorProof { get; private set; }
        public ITensionAnchorProofICC TensionAnchorProof { get; private set; }
        public IVsa_xICC Vsa_x { get; private set; }
        public IVsc_xICC Vsc_x { get; private set; }
        public bool IsSuccessful
        {
            get
            {
                // Beta is read twice here, so the whole calculation runs twice; passing needs 0 ≤
                // Beta < MaxStressUtilization.
                return Beta < ProgramProperties.MaxStressUtilization && Beta >= 0;
            }
        }

        public Linear dx
        {
            get
            {
                // TensionAnchorProof must also implement IAnchorProofMaxEffect, otherwise this
                // cast throws.
                return ((IAnchorProofMaxEffect)TensionAnchorProof).dx;
            }
        }
        private void Refresh_BetaValues()
        {
            // Must run before the two block refreshes, which read Beta_N.
            Beta_N = Math.Max(TensionAnchorProof.Nsa.Beta, TensionAnchorProof.Nsc.Beta);

            Refresh_BetaValues_EST1008();
            Refresh_BetaValues_redVsac();

            // Block 1 decides only when both its shear part and its interaction sum are below the
            // limit; otherwise block 2 is used, whatever its size.
            if (Beta_V1 < ProgramProperties.MaxStressUtilization && Beta_NV1 < ProgramProperties.MaxStressUtilization)
            {
                beta = Beta_NV1;
                DecisiveBlock = 1;
            }
            else
            {
                beta = Beta_NV2;
                DecisiveBlock = 2;
            }
        }
        private void Refresh_BetaValues_EST1008()
        {
            // Exponent 2 when the weaker shear resistance does not exceed the weaker tension
            // resistance, else 1; e.g. Vsa=10, Vsc=12, Nsa=15, Nsc=20 gives 10 ≤ 15, so 2.
            double AlphaExponent = Math.Min(ShearAnchorProof.Vsa.Vsa.ValueSI, ShearAnchorProof.Vsc.Vsc.ValueSI) <= Math.Min(TensionAnchorProof.Nsa.Nsa.ValueSI, TensionAnchorProof.Nsc.Nsc.ValueSI) ? 2 : 1;
            // A missing x-direction proof counts as zero utilization.
            double Beta_Vsa_x = Vsa_x?.Beta ?? 0;
            double Beta_Vsc_x = Vsc_x?.Beta ?? 0;

            AlphaExponent_NV1 = AlphaExponent;
            Beta_V1 = Math.Max(ShearAnchorProof.Vsa.Beta, ShearAnchorProof.Vsc.Beta);

            //Check Betawert of Vsa, Vsc = 0
            double notZeroValue = 0.0001;
            // When exactly one of the three terms is above the 0.0001 threshold, the interaction
            // is reported as 0 rather than as that single term.
            if (Beta_N > notZeroValue && Beta_V1 < notZeroValue && Math.Max(Beta_Vsa_x, Beta_Vsc_x) < notZeroValue ||
                Beta_N < notZeroValue && Beta_V1 > notZeroValue && Math.Max(Beta_Vsa_x, Beta_Vsc_x) < notZeroValue ||
                Beta_N < notZeroValue && Beta_V1 < notZeroValue && Math.Max(Beta_Vsa_x, Beta_Vsc_x) > notZeroValue)
                Beta_NV1 = 0;
            else
                Beta_NV1 = Math.Pow(Beta_N, AlphaExponent) + Math.Pow(Beta_V1, AlphaExponent) + Math.Pow(Math.Max(Beta_Vsa_x, Beta_Vsc_x), 2);
        }
        private void Refresh_BetaValues_redVsac()
        {
            // Compares a difference against 0.0001 rather than using ≤, so a reduced shear
            // resistance above the tension one by less than 0.0001 still gives exponent 2.
            double AlphaExponent = Math.Min(ShearAnchorProof.Vsa.Vsa_red.ValueSI, ShearAnchorProof.Vsc.Vsc_red.ValueSI) - Math.Min(TensionAnchorProof.Nsa.Nsa.ValueSI, TensionAnchorProof.Nsc.Nsc.ValueSI) < 0.0001 ? 2 : 1;
           
            double Beta_Vsa_x = Vsa_x?.Beta ?? 0;
            double Beta_Vsc_x = Vsc_x?.Beta ?? 0;

            AlphaExponent_NV2 = AlphaExponent;
            // Same scheme as block 1, but built from the reduced shear utilizations.
            Beta_V2 = Math.Max(ShearAnchorProof.Vsa.Beta_Vsa_red, ShearAnchorProof.Vsc.Beta_Vsc_red);

            //Check Betawert of Vsa_red, Vsc_red = 0
            double notZeroValue = 0.0001;
            if(Beta_N > notZeroValue && Beta_V2 < notZeroValue && Math.Max(Beta_Vsa_x, Beta_Vsc_x) < notZeroValue ||
                Beta_N < notZeroValue && Beta_V2 > notZeroValue && Math.Max(Beta_Vsa_x, Beta_Vsc_x) < notZeroValue ||
                Beta_N < notZeroValue && Beta_V2 < notZeroValue && Math.Max(Beta_Vsa_x, Beta_Vsc_x) > notZeroValue)
                Beta_NV2 = 0;
            else
                Beta_NV2 = Math.Pow(Beta_N, AlphaExponent) + Math.Pow(Beta_V2, AlphaExponent) + Math.Pow(Math.Max(Beta_Vsa_x, Beta_Vsc_x), 2);
        }
    }
}
