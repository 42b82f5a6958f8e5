/*
 * Runs the local flexure of channel lips proof: for every bolt diameter it builds one bolt proof
 * per point load of the calculation model and files them under that diameter in a proof total
 * attached to the rail. Proof stores the model in a field before calling checkLips, which reads it
 * from there, so that order is required. Resistances and factors come from the ICC value kernel,
 * keyed by profile name and material. Spacings come from the point load positions, and
 * Calculate_PsiNsl weighs each load against its neighbours.
 */
using System;
using System.Collections.Generic;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation.ICC.Strategies
{
    class LocalFlexureOfChannelLipsStrategy : ILocalFlexureOfChannelLipsStrategy
    {
        #region Fields
        private IApplicationService applicationService;
        private ICalculationService calculationService;
        /// <summary>
        /// Set by each Proof call and read by checkLips and Calculate_PsiNsl.
        /// </summary>
        private ICalculationModel calculationModel;
        #endregion Fields

        public LocalFlexureOfChannelLipsStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.calculationService = applicationService.GetService<ICalculationService>();
        }

        public void Proof(IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            // A cancelled calculation leaves the rail's previous lips proof untouched.
            if (calculationService.IsCancelled)
                return;

            this.calculationModel = model;

            // A new total replaces any earlier one on the rail, so reruns start clean.
            LocalFlexureOfLipsProofTotal lipsProof = new LocalFlexureOfLipsProofTotal();
            
            ((IRailProofICC)(object)rail.Proof).LocalFlexureOfLipsProofTotal = lipsProof;

            foreach (Linear item in boltsDiameter)
            {
                checkLips(rail, item, lipsProof);
            }

            // Runs after every diameter has been checked, so the overall result covers all of
            // them.
            lipsProof.SetIsSuccessful();
        }

        private void checkLips(IRail rail, Linear boltsDiameter, LocalFlexureOfLipsProofTotal lipsProof)
        {
            VALDEZO.Contracts.IViewController viewController = applicationService.GetService<VALDEZO.Contracts.IViewController>();
            // The inspection interval and the seismic flag are read from this position.
            IPosition position = viewController.Model as IPosition;

            // Without point loads nothing is computed, and the list for this diameter is neither
            // cleared nor filled.
            if (this.calculationModel.Pointloads.Count == 0)
                return;

            IValueKernelICC iccKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
            Pointload Nsl = iccKernel.getNsl(rail.Profile.Name, rail.Properties.Material);
            double phi_Nsl = iccKernel.getPhiNsl(rail.Profile.Name, rail.Properties.Material);
            Pointload Vsl = iccKernel.getVsl(rail.Profile.Name, rail.Properties.Material);
            Pointload Vsl_red = iccKernel.getVslRed(rail.Profile.Name, rail.Properties.Material);
            Pointload Vsl_x = iccKernel.getVsl_x(rail.Profile.Name, rail.Properties.Material);
            double phi_Vsl = iccKernel.getPhiVsl(rail.Profile.Name, rail.Properties.Material);
            // Continuous inspection reuses the kernel factor; any other interval uses the fixed
            // factor.
            double phi_Vsl_x = position.Common.InspectionInterval == EInspectionInterval.Continuous ? phi_Vsl : 0.65;
            double lambda_Vsl = iccKernel.getLambdaVsl(rail.Profile.Name, rail.Properties.Material);

            double bchMm = rail.Properties.Bch.get_Value(Linear.mm);
            double bchMm_Doubled = 2*bchMm;

            // Chosen by profile name, with "R" and "TA" variants grouped with their base profile;
            // any unlisted name gets the default.
            double d_pot = 0;
            switch (rail.Profile.Name)
            {
                case "28/15":
                    d_pot = 12;
                    break;
                case "38/17":
                    d_pot = 16;
                    break;
                case "40/22":
                case "40/22 R":
                case "40/22 TA":
                    d_pot = 16;
                    break;
                case "50/30":
                case "50/30 R":
                case "50/30 TA":
                    d_pot = 20;
                    break;
                case "52/34":
                case "52/34 R":
                case "52/34 TA":
                    d_pot = 20;
                    break;
                case "55/42":
                case "55/42 R":
                case "55/42 TA":
                    d_pot = 24;
                    break;
                case "72/48":
                    d_pot = 30;
                    break;
                default:
                    d_pot = 30;
                    break;
            }

            IList<ILocalFlexureOfLipsBoltProofICC> proofOfDiameter = lipsProof.GetProofOfDiameter(boltsDiameter);
            // Clearing first means repeated checks of the same diameter replace its entries
            // instead of appending.
            proofOfDiameter.Clear();

            List<IRailMaxMperLoad> mperLoads = null;
            IBendingResistanceChannelProofICC bendingResistanceProof = null;

            // Bending results are optional; without them Mu_flex and Phi_x_Msflex are stored as
            // zero.
            if (rail.Proof.getAs<IRailProofICC>().BendingResistance != null)
            {
                bendingResistanceProof = rail.Proof.getAs<IRailProofICC>().BendingResistance;
                mperLoads = bendingResistanceProof.MaxMperLoads;
            }

            for (int i = 0; i < calculationModel.Pointloads.Count; i++)
            {
                double s_sl = Double.MaxValue;
                double s_sr = Double.MaxValue;
                // One bolt proof per point load, added in the same order as the loads.
                LocalFlexureOfLipsBoltProof bolt = new LocalFlexureOfLipsBoltProof(position.DesignCodeOptions.Icc.IsSeismicDesign);
                proofOfDiameter.Add(bolt);
                // Load components are stored as magnitudes, so their signs do not matter here.
                bolt.Nua.set_Value(Pointload.kN, Math.Abs(calculationModel.Pointloads[i].Nd.kN));
                bolt.Vua.set_Value(Pointload.kN, Math.Abs(calculationModel.Pointloads[i].Vd.kN));
                bolt.Vua_x.set_Value(Pointload.kN, Math.Abs(calculationModel.Pointloads[i].Nxd.kN));
                bolt.Nsl.set_Value(Pointload.N, Nsl[Pointload.N]);
                bolt.Vsl.set_Value(Pointload.N, Vsl[Pointload.N]);
                bolt.Vsl_x.set_Value(Pointload.N, Vsl_x[Pointload.N]);
                bolt.Vsl_red.set_Value(Pointload.N, Vsl_red[Pointload.N]);
                bolt.Phi_Nsl = phi_Nsl;
                bolt.Phi_Vsl = phi_Vsl;
                bolt.Phi_Vsl_x = phi_Vsl_x;
                bolt.Lambda_Vsl = lambda_Vsl;
                bolt.Psi_Nsl = Calculate_PsiNsl(this.calculationModel, i, bchMm);//Continuo Load Factor
                // Minimum spacing is 8/3 of the bolt diameter, e.g. 12 mm gives 32 mm.
                bolt.min_s_s.set_Value(Linear.mm, 8d/3*boltsDiameter[Linear.mm]);
                bolt.bch.set_Value(Linear.mm, bchMm);
                bolt.BoltDiameter.set_Value(Linear.mm, boltsDiameter[Linear.mm]);
                bolt.x.set_Value(Linear.mm, calculationModel.Pointloads[i].x.mm);
                ((MeasurementBase)bolt.Mu_flex).ValueSI = ((mperLoads != null && mperLoads[i].maxMEd != null) ? mperLoads[i].maxMEd.ValueSI : 0.0);
                ((MeasurementBase)bolt.Phi_x_Msflex).ValueSI = ((bendingResistanceProof != null && bendingResistanceProof.Phi_x_Msflex != null) ? bendingResistanceProof.Phi_x_Msflex.ValueSI : 0.0);

                // A single load has no neighbour, so its spacing values are left unset.
                if (this.calculationModel.Pointloads.Count == 1)
                {
                    continue;
                }

                double s;
                if (i == 0) // Begin of the series
                {
                    // At an end, half the gap to the neighbour plus one bch beyond the end, e.g.
                    // loads at 0 and 200 mm with bch 30 give s = (200 + 60) / 2 = 130, and s_chb =
                    // 130 - 16 / 2 = 122 for d_pot 16.
                    s = (calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i].x[Linear.mm] + bchMm_Doubled) / 2;
                    s_sr = calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i].x[Linear.mm];
                    bolt.s_sr.set_Value(Linear.mm, s_sr);
                    bolt.s_chb.set_Value(Linear.mm, s - d_pot / 2);
                }
                else if (i == calculationModel.Pointloads.Count - 1)   // End of the series
                {
                    // Mirrors the first-load case, using the gap to the previous load.
                    s = (calculationModel.Pointloads[i].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm] + bchMm_Doubled) / 2;
                    s_sl = calculationModel.Pointloads[i].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm];
                    bolt.s_sl.set_Value(Linear.mm, s_sl);
                    bolt.s_chb.set_Value(Linear.mm, s - d_pot / 2);
                }
                else	// Inner part of the series
                {
                    // Half the distance between both neighbours, e.g. loads at 0, 200 and 500 mm
                    // give s = 250 for the middle one.
                    s = (calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm]) / 2;
                    s_sl = calculationModel.Pointloads[i].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm];
                    s_sr = calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i].x[Linear.mm];
                    bolt.s_sl.set_Value(Linear.mm, s_sl);
                    bolt.s_sr.set_Value(Linear.mm, s_sr);
                    // Inner loads subtract the full d_pot, the ends only half of it, e.g. 250 - 16
                    // = 234.
                    bolt.s_chb.set_Value(Linear.mm, s - d_pot);
                }
                bolt.BoltDistance.set_Value(Linear.mm, s);
            }
        }

        /// <summary>
        /// Returns the reciprocal of the sum of the neighbours' Nd, each taken relative to this
        /// load's Nd and weighted by distance.
        /// </summary>
        private double Calculate_PsiNsl(ICalculationModel calculationModel, int index, double bch)
        {
            double weightedSum = 0;
            double weight = 0;
            // A zero Nd would divide by zero below, so the factor is 1.
            if (((IMeasurementProperty)calculationModel.Pointloads[index].Nd).ValueSI == 0)
                return 1;

            for (int j = 0; j < calculationModel.Pointloads.Count; j++)
            {
                // Weight falls from 1 at the same position to 0 at 2·bch or more, e.g. bch 30 and
                // a gap of 30 mm give (1 - 30/60)² = 0.25.
                weight = Math.Pow(1 - Math.Min(Math.Abs(calculationModel.Pointloads[index].x[Linear.mm] - calculationModel.Pointloads[j].x[Linear.mm]), 2 * bch) / (2 * bch), 2);
                weightedSum += weight * ((IMeasurementProperty)calculationModel.Pointloads[j].Nd).ValueSI / ((IMeasurementProperty)calculationModel.Pointloads[index].Nd).ValueSI;
            }
            // The load itself always adds 1, so two equal loads 30 mm apart with bch 30 give 1 /
            // (1 + 0.25) = 0.8.
            return 1/weightedSum;
        }
    }
}
