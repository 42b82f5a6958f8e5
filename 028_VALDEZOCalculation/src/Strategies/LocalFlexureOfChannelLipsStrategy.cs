/*
 * Checks, for each bolt diameter, the local flexure resistance of the channel lips at every point
 * load of the calculation model, and stores the results on the rail's ETAD proof. Proof creates
 * one total result object, attaches it to the rail, runs checkLips once per diameter and then lets
 * the total evaluate success. checkLips reads profile and diameter values from the ETA value
 * kernel and reduces the tension resistance at each load by how close its neighbours sit.
 * checkLips reads the model that Proof stores in a field.
 */
using SellaVia.Measurement;
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.Calculation.Strategies
{
    /// <summary>
    /// Proof of local flexure of channel lips.
    /// </summary>
    class LocalFlexureOfChannelLipsStrategy : ILocalFlexureOfChannelLipsStrategy
    {
        #region Variables
        IApplicationService applicationService;
        ICalculationModel calculationModel;

        /// <summary>
        /// Partial safety factor that turns characteristic lip resistances into design values, e.g.
        /// 900 N / 1.8 = 500 N.
        /// </summary>
        double gammaMs_l = 1.8;
        #endregion Variables

        #region Constructors
        public LocalFlexureOfChannelLipsStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
        }
        #endregion Constructors

        #region Methods
        public void Proof(IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            // A pending cancellation returns before anything is assigned, so the rail keeps its
            // previous lip proof.
            if (CalculationService.CancellationPending)
            {
                return;
            }
            calculationModel = model;

            // The cast requires the rail's proof to implement IRailProofETAD; the total is
            // attached before any diameter is checked, so the rail holds it even when checkLips
            // returns early.
            LocalFlexureOfLipsProofTotal localFlexureOfLipsProofTotal = new LocalFlexureOfLipsProofTotal();
            ((IRailProofETAD)rail.Proof).LocalFlexureOfLipsProofTotal = localFlexureOfLipsProofTotal;
            foreach (Linear d in boltsDiameter)
            {
                checkLips(rail, d, localFlexureOfLipsProofTotal);
            }
            // Success is evaluated only after every diameter has filled its list.
            localFlexureOfLipsProofTotal.SetIsSuccessful();
        }

        void checkLips(IRail rail, Linear boltsDiameter, LocalFlexureOfLipsProofTotal lipsProof)
        {            
            _ = applicationService.GetService<IViewController>().Model;
            // Without point loads, the list for this diameter is neither fetched nor cleared.
            if (calculationModel.Pointloads.Count == 0) { return; }
            int i;
            IValueKernelETA valueKernelETA = applicationService.GetService<IValueService>().GetKernel<IValueKernelETA>();

            // The diameter in millimetres is truncated to an int for the minimum spacing lookup.
            double min_s_s = valueKernelETA.getSmin_s((int)boltsDiameter[Linear.mm]);
            double NRk_s_l = valueKernelETA.getNRk_s_l(rail.Profile.Name);
            double NRd_s_l = NRk_s_l / gammaMs_l;
            double VRk_s_l = valueKernelETA.getVRk_s_l(rail.Profile.Name);
            double VRd_s_l = VRk_s_l / gammaMs_l;
            double NRk_s_c = valueKernelETA.getNRk_s_c(rail.Profile.Name);
            double s_slb = valueKernelETA.getSslb(rail.Profile.Name);
            double BoltDistance;

            // Unreduced characteristic tension resistance; NRk_s_l is overwritten for each load,
            // so every reduction starts from this value.
            double NRk_s_l_tmp = NRk_s_l;

            IList<ILocalFlexureOfLipsBoltProofETAD> proof = lipsProof.GetProofOfDiameter(boltsDiameter);
            // Entries already stored for this diameter are dropped before the new ones are added.
            proof.Clear();

            for (i = 0; i < calculationModel.Pointloads.Count; i++)
            {
                // A side with no neighbour stays at Double.MaxValue, which the reduction clamps to
                // s_slb, so that side counts as unreduced.
                double s_sl = Double.MaxValue;
                double s_sr = Double.MaxValue;
                LocalFlexureOfLipsBoltProof boltProof = new LocalFlexureOfLipsBoltProof();
                proof.Add(boltProof);

                // Loads are stored as magnitudes in kN, while resistances are stored in N.
                boltProof.Nd[Pointload.kN] = Math.Abs(calculationModel.Pointloads[i].Nd[Pointload.kN]);
                boltProof.Vd[Pointload.kN] = Math.Abs(calculationModel.Pointloads[i].Vd[Pointload.kN]);
                boltProof.min_s_s[Linear.mm] = min_s_s;
                boltProof.NRk_s_l[Pointload.N] = NRk_s_l;
                boltProof.NRd_s_l[Pointload.N] = NRd_s_l;
                boltProof.VRk_s_l[Pointload.N] = VRk_s_l;
                boltProof.VRd_s_l[Pointload.N] = VRd_s_l;
                boltProof.NRk_s_c[Pointload.N] = NRk_s_c;
                boltProof.s_slb[Linear.mm] = s_slb;
                boltProof.BoltDiameter[Linear.mm] = boltsDiameter[Linear.mm];
                boltProof.x[Linear.mm] = calculationModel.Pointloads[i].x[Linear.mm];

                // With a single point load the method ends after recording it, so its entry keeps
                // the unreduced resistances and has no spacing or bolt distance.
                if (calculationModel.Pointloads.Count == 1) { return; }

                if (i == 0)
                {
                    // End bolts take half of the gap to their one neighbour plus s_slb, with gaps
                    // taken in list order; e.g. a 200 mm gap and s_slb 100 mm give (200 + 100) / 2
                    // = 150 mm.
                    BoltDistance = (calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i].x[Linear.mm] + boltProof.s_slb[Linear.mm]) / 2;
                    s_sr = calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i].x[Linear.mm];
                    boltProof.s_sr[Linear.mm] = s_sr;
                }
                else if (i == calculationModel.Pointloads.Count - 1)
                {
                    BoltDistance = (calculationModel.Pointloads[i].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm] + boltProof.s_slb[Linear.mm]) / 2;
                    s_sl = calculationModel.Pointloads[i].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm];
                    boltProof.s_sl[Linear.mm] = s_sl;
                }
                else
                {
                    // Interior bolts take half the span between both neighbours, e.g. neighbours
                    // at 0 and 300 mm give 150 mm.
                    BoltDistance = (calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm]) / 2;
                    s_sl = calculationModel.Pointloads[i].x[Linear.mm] - calculationModel.Pointloads[i - 1].x[Linear.mm];
                    s_sr = calculationModel.Pointloads[i + 1].x[Linear.mm] - calculationModel.Pointloads[i].x[Linear.mm];
                    boltProof.s_sl[Linear.mm] = s_sl;
                    boltProof.s_sr[Linear.mm] = s_sr;
                }
                boltProof.BoltDistance[Linear.mm] = BoltDistance;
                // Each side contributes min(gap, s_slb) / s_slb, the two are averaged and the
                // result is capped at the unreduced value; e.g. s_slb 100 mm, s_sl 50 mm and s_sr
                // 200 mm give 0.5 × (0.5 + 1) = 0.75 of NRk_s_l_tmp.
                NRk_s_l = Math.Min(0.5 * (Math.Min(s_sl, s_slb) / s_slb + Math.Min(s_sr, s_slb) / s_slb) * NRk_s_l_tmp, NRk_s_l_tmp);
                NRd_s_l = NRk_s_l / gammaMs_l;

                boltProof.NRk_s_l[Pointload.N] = NRk_s_l;
                boltProof.NRd_s_l[Pointload.N] = NRd_s_l;
            }
        }
        #endregion Methods
    }
}
