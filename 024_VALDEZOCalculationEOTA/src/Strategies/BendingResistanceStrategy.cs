/*
 * Checks the bending resistance of a channel rail. It first derives the design moment resistance
 * from kernel values for the rail's profile and material. It then shifts the point-load group
 * along the rail and, for every shift and every field between neighbouring anchors, computes the
 * largest moment of a simply supported span. The proof object is attached to the rail before the
 * search, so the loops fill in the object the rail already holds: the highest moment with its
 * shift, field and position, plus a running maximum for each load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;

namespace VALDEZO.Calculation.EOTA.Strategies
{
    internal class BendingResistanceStrategy:MovementLoadsStrategyBase, IBendingResistanceStrategy
    {
        ICalculationService CalculationService;
        public BendingResistanceStrategy(IApplicationService applicationService):base(applicationService)
        {
            CalculationService = applicationService.GetService<ICalculationService>();
        }

        public void Proof(IRail rail, ICalculationModel model)
        {
            // When cancellation is pending, the method returns before anything is written, so the
            // rail keeps its previous bending proof.
            if (CalculationService.CancellationPending) { return; }
            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;
            IValueKernelEOTA kernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();

            BendingResistanceChannelProof proof = new BendingResistanceChannelProof();
            proof.dx[Linear.mm] = 0;
            proof.Field = 0;
            proof.Alpha_eq = 1;
            proof.maxMEd[PointMoment.kNm] = 0;
            proof.M0Rk_s_flex_eq[PointMoment.Nm] = kernel.getM0Rk_s_flex_eq(rail.Profile.Name, rail.Properties.Material,
                position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse);
            // Under seismic loading, the characteristic resistance is the same seismic kernel
            // value as above. Otherwise the non-seismic value is used, which does not depend on
            // the performance category.
            proof.MRk_s_flex[PointMoment.Nm] = position.Common.Loading.Loading == ELoading.Seismic ? kernel.getM0Rk_s_flex_eq(rail.Profile.Name, rail.Properties.Material,
                position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse) :
                kernel.getMRk_s_flex(rail.Profile.Name, rail.Properties.Material, position.Common.Loading.IntendedUse);
            // The partial factor is 1 for accidental loading and 1.15 otherwise. For example, a
            // characteristic 2 kNm gives 2 / 1.15 ≈ 1.74 kNm design resistance.
            proof.Gamma_Ms_flex = position.Common.Loading.Loading == ELoading.Accidential ? 1 : 1.15;
            proof.MRd_s_flex[PointMoment.kNm] = proof.MRk_s_flex[PointMoment.kNm] / proof.Gamma_Ms_flex;

            (rail.Proof as IRailProofEOTA).BendingResistance = proof as IBendingResistanceChannelProofEOTA;

            double maxM;
            List<double> dxList;
            if (model.Pointloads.Count > 0)
            {
                // The group may move left by at most maxLoadMovement and not past the first
                // anchor. For example, a limit of 100 mm with the first load 60 mm right of the
                // first anchor gives 60.
                double maxMovementAnchorLeft = Math.Min(maxLoadMovement, model.Pointloads[0].x[Linear.mm] - rail.Anchors[0].x[Linear.mm]);

                double maxMovementAnchorRight = Math.Min(maxLoadMovement, rail.Anchors[rail.Anchors.Count-1].x[Linear.mm] - 
                    model.Pointloads[model.Pointloads.Count-1].x[Linear.mm]);

                dxList = getDxList(maxMovementAnchorLeft, maxMovementAnchorRight);
                for (int n = 0; n < model.Pointloads.Count; n++)
                {
                    proof.MaxMperLoads.Add(new RailMaxMperLoad(model.Pointloads[n]));
                }
            }
            else { return; }

                 List<IDesignLoad> loads = new List<IDesignLoad>();
            // For each shift and field, collects the loads whose shifted position lies between the
            // field's two anchors, inclusive. A load exactly on an anchor therefore counts for
            // both neighbouring fields.
            for (int h = 0; h < dxList.Count; h++)
            {
                for (int i = 0; i < rail.Anchors.Count - 1; i++)
                {
                    loads.Clear();
                    for (int l = 0; l < model.Pointloads.Count; l++)
                    {
                        double x = model.Pointloads[l].x[Linear.mm] + dxList[h];
                        if (x >= rail.Anchors[i].x[Linear.mm])
                        {
                            if (x <= rail.Anchors[i + 1].x[Linear.mm])
                            {
                                loads.Add(model.Pointloads[l]);
                            }
                            else
                            {
                                // Stops at the first load beyond the right anchor, which relies on
                                // the point loads being ordered by ascending x.
                                break;
                            }
                        }
                    }
                    if (loads.Count > 0)
                    {
                        maxM = GetMaxM(rail, loads, dxList[h], i, out double xMax);
                        if (maxM > proof.maxMEd[PointMoment.kNm])
                        {
                            proof.maxMEd[PointMoment.kNm] = maxM;
                            proof.dx[Linear.mm] = dxList[h];
                            proof.Field = i;
                            proof.xMax[Linear.m] = xMax;
                        }
                        SetMaxMperLoad(rail, loads, dxList[h], i, proof.MaxMperLoads);
                       
                    }
                }
            }
        }
        /// <summary>
        /// Treats the field as a simply supported beam: the right reaction is the sum of load times
        /// distance from the left anchor, divided by the span, and the left reaction is the
        /// remainder. Forces are in kN and lengths in metres, giving kNm; dx arrives in
        /// millimetres.
        /// </summary>
        private double GetMaxM(IRail rail, List<IDesignLoad> loads, double dx, int fieldNumber, out double xMax)
        {
            double leftBearingPoint = rail.Anchors[fieldNumber].x[Linear.m];
            double span = rail.Anchors[fieldNumber + 1].x[Linear.m] - leftBearingPoint;

            dx /= 1000;
            double sum = 0;
            double sumX = 0;
            for (int i = 0; i < loads.Count; i++)
            {
                sum += loads[i].Nd[Pointload.kN];
                sumX += loads[i].Nd[Pointload.kN] * (loads[i].x[Linear.m] + dx - leftBearingPoint);
            }
            double fieldBearingReactionForce = sumX / span;
            double leftBearingReactionForce = sum - fieldBearingReactionForce;
            double force = leftBearingReactionForce;
            int ind = -1;
            if (loads.Count > 0)
            { ind = 0; }
            // The maximum sits under the load where the shear, starting at the left reaction and
            // reduced by each load, changes sign. For example, span 1 m and 10 kN at 0.4 m give 6
            // kN left; 6 − 10 changes sign, so the moment is 6 × 0.4 = 2.4 kNm. Without a sign
            // change, the first load is used.
            for (int i = 0; i < loads.Count; i++)
            {
                if (Math.Sign(force) != Math.Sign(force - loads[i].Nd[Pointload.kN]))
                {
                    ind = i;
                    break;
                }
                force -= loads[i].Nd[Pointload.kN];
            }
            xMax = loads[ind].x[Linear.m] + dx - leftBearingPoint;
            double maxM = leftBearingReactionForce*(loads[ind].x[Linear.m] + dx - leftBearingPoint);
            // Subtracts the moment of each load left of the governing one. dx is omitted because
            // it cancels in the distance between two shifted loads.
            for (int i = 0; i < ind; i++)
            {
                maxM -= loads[i].Nd[Pointload.kN] * (loads[ind].x[Linear.m] - loads[i].x[Linear.m]);
            }
            return maxM;
        }
        /// <summary>
        /// Repeats the reaction calculation of GetMaxM, then evaluates the moment under every load
        /// in the field and keeps it in that load's entry when it is larger.
        /// </summary>
        private void SetMaxMperLoad(IRail rail, List<IDesignLoad> loads, double dx, int fieldNumber, List<IRailMaxMperLoad> maxMperLoads)
        {
            double leftBearingPoint = rail.Anchors[fieldNumber].x[Linear.m];
            double span = rail.Anchors[fieldNumber + 1].x[Linear.m] - leftBearingPoint;

            dx /= 1000;
            double sum = 0;
            double sumX = 0;
            for (int i = 0; i < loads.Count; i++)
            {
                sum += loads[i].Nd[Pointload.kN];
                sumX += loads[i].Nd[Pointload.kN] * (loads[i].x[Linear.m] + dx - leftBearingPoint);
            }
            double fieldBearingReactionForce = sumX / span;
            double leftBearingReactionForce = sum - fieldBearingReactionForce;

            for (int i = 0; i < loads.Count; i++)
            {
                double x = loads[i].x[Linear.m];
                double maxM = leftBearingReactionForce * (loads[i].x[Linear.m] + dx - leftBearingPoint);
                for (int j = 0; j < i; j++)
                {
                    maxM -= loads[j].Nd[Pointload.kN] * (loads[i].x[Linear.m] - loads[j].x[Linear.m]);
                }
                // Proof created one entry per point load, so the entry is matched here by
                // reference to the load.
                IRailMaxMperLoad maxMperLoad = maxMperLoads.Where(n => n.Load == loads[i]).FirstOrDefault();
                if (maxMperLoad.maxMEd[PointMoment.kNm] < maxM)
                {
                    maxMperLoad.maxMEd[PointMoment.kNm] = maxM;
                    // Stored in metres, since dx was converted above.
                    maxMperLoad.dx[Linear.m] = dx;
                }
            }
        }
    }
}
