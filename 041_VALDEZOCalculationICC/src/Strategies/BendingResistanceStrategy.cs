/*
 * Finds the largest bending moment in the rail between neighbouring anchors while the group of
 * point loads is shifted along the rail, and the largest moment under each single load. Proof
 * stores a new BendingResistanceChannelProof with the profile's flexural resistance on the rail.
 * It gets the list of offsets from the base class, and for each offset and each field between
 * anchors j and j+1 it collects the loads lying in that field. GetMaxM and SetMaxMperLoad both
 * treat a field as a simply supported span carrying only those loads. The first returns the peak
 * moment and its position; the second raises per-load maxima.
 */
using SellaVia.Common;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Linq;

namespace VALDEZO.Calculation.ICC.Strategies
{
    internal class BendingResistanceStrategy : VALDEZO.Calculation.Common.Strategies.MovementLoadsStrategyBase, IBendingResistanceStrategy
    {
        public BendingResistanceStrategy(IApplicationService applicationService) : base(applicationService)
        {
        }

        public void Proof(IRail rail, ICalculationModel model)
        {
            if (this.calculationService.IsCancelled == true)
            {
                return;
            }
            var position = this.applicationService.GetService<VALDEZO.Contracts.IViewController>().Model as IPosition;
            var valueKernel = this.applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
            // The proof starts at zero moment and is attached to the rail before the point-load
            // check, so a rail without point loads still carries it with maxMEd 0.
            var bendingResistanceProof = new BendingResistanceChannelProof();
            bendingResistanceProof.dx.Value_mm = 0;
            bendingResistanceProof.Field = 0;
            bendingResistanceProof.maxMEd.Value_kNm = 0d;
            bendingResistanceProof.Msflex.Value_Nm = valueKernel.getMsflex(((IProfile)rail.Profile).Name, position.Rail.Material).Value_Nm;
            bendingResistanceProof.Phi_Msflex = valueKernel.getPhiMsflex(((IProfile)rail.Profile).Name, position.Rail.Material);
            ((IRailProofICC)rail.Proof).BendingResistance = bendingResistanceProof;
            System.Collections.Generic.List<double> dxs;
            if (model.Pointloads.Count > 0)
            {
                // The shift left is limited by the gap between the first load and the first
                // anchor, and the shift right by the gap between the last anchor and the last
                // load. Both are also capped by maxLoadMovement.
                var leftMovement = Math.Min(this.maxLoadMovement, model.Pointloads[0].x.Value_mm - rail.Anchors[0].x.Value_mm);
                var rightMovement = Math.Min(this.maxLoadMovement, rail.Anchors[rail.Anchors.Count - 1].x.Value_mm - model.Pointloads[model.Pointloads.Count - 1].x.Value_mm);
                dxs = this.getDxList(leftMovement, rightMovement);
                for (var i = 0; i < model.Pointloads.Count; i++)
                {
                    // One per-load record for every point load, matched later by reference in
                    // SetMaxMperLoad.
                    bendingResistanceProof.MaxMperLoads.Add(new VALDEZO.Calculation.Common.RailMaxMperLoad(model.Pointloads[i]));
                }
            }
            else
            {
                return;
            }
            var loadsInField = new System.Collections.Generic.List<IDesignLoad>();
            for (var i = 0; i < dxs.Count; i++)
            {
                for (var j = 0; j < rail.Anchors.Count - 1; j++)
                {
                    loadsInField.Clear();
                    for (var k = 0; k < model.Pointloads.Count; k++)
                    {
                        // The break below relies on point loads being sorted by x: once a shifted
                        // load is past anchor j+1, all later ones are too. Both bounds are
                        // inclusive, so a load exactly on an anchor falls in both neighbouring
                        // fields.
                        var pos = model.Pointloads[k].x.Value_mm + dxs[i];
                        if (pos >= rail.Anchors[j].x.Value_mm)
                        {
                            if (pos <= rail.Anchors[j + 1].x.Value_mm)
                            {
                                loadsInField.Add(model.Pointloads[k]);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    if (loadsInField.Count > 0)
                    {
                        // Only a moment above the stored one replaces it, so ties keep the first
                        // dx and field found.
                        var m = this.GetMaxM(rail, loadsInField, dxs[i], j, out var xMax);
                        if (m > bendingResistanceProof.maxMEd.Value_kNm)
                        {
                            bendingResistanceProof.maxMEd.Value_kNm = m;
                            bendingResistanceProof.dx.Value_mm = dxs[i];
                            bendingResistanceProof.Field = j;
                            bendingResistanceProof.xMax.Value_m = xMax;
                        }
                        SetMaxMperLoad(rail, loadsInField, dxs[i], j, bendingResistanceProof.MaxMperLoads);
                    }
                }
            }
        }

        /// <summary>
        /// Support reactions of a simple span: R2 = Σ N·a / l and R1 = ΣN − R2, with a the shifted
        /// distance from anchor j. Walking the loads, the peak sits under the first load where the
        /// running shear changes sign; if none does, load 0 is used. Example: l = 2 m, 10 kN at 0.5
        /// m gives R2 = 2.5, R1 = 7.5, a sign change at load 0, and M = 7.5 × 0.5 = 3.75 kNm.
        /// </summary>
        private double GetMaxM(VALDEZO.Contracts.IRail rail, System.Collections.Generic.List<IDesignLoad> loads, double dx, int fieldNumber, out double xMax)
        {
            var s1 = rail.Anchors[fieldNumber].x.Value_m;
            var l = rail.Anchors[fieldNumber + 1].x.Value_m - s1;
            // dx arrives in mm while positions are read in metres.
            dx = dx / 1000d;
            var sumN = 0d;
            var sumNL = 0d;
            for (var i = 0; i < loads.Count; i++)
            {
                sumN = sumN + loads[i].Nd.Value_kN;
                sumNL = sumNL + loads[i].Nd.Value_kN * (loads[i].x.Value_m + dx - s1);
            }
            var R2 = sumNL / l;
            var R1 = sumN - R2;
            var sumr = R1;
            var maxIndex = -1;
            if (loads.Count > 0)
            {
                maxIndex = 0;
            }
            for (var i = 0; i < loads.Count; i++)
            {
                if (Math.Sign(sumr) != Math.Sign(sumr - loads[i].Nd.Value_kN))
                {
                    maxIndex = i;
                    break;
                }
                sumr = sumr - loads[i].Nd.Value_kN;
            }
            xMax = loads[maxIndex].x.Value_m + dx - s1;
            var result = R1 * (loads[maxIndex].x.Value_m + dx - s1);
            for (var i = 0; i < maxIndex; i++)
            {
                // The distances between loads need no dx, because every load is shifted by the
                // same amount.
                result = result - loads[i].Nd.Value_kN * (loads[maxIndex].x.Value_m - loads[i].x.Value_m);
            }
            return result;
        }

        /// <summary>
        /// Same span reactions as GetMaxM, but the moment is computed under every load. Each load's
        /// record is raised when this moment is larger, together with the offset in metres.
        /// </summary>
        private void SetMaxMperLoad(VALDEZO.Contracts.IRail rail, System.Collections.Generic.List<IDesignLoad> loads, double dx, int fieldNumber, System.Collections.Generic.List<IRailMaxMperLoad> maxMperLoads)
        {
            var s1 = rail.Anchors[fieldNumber].x.Value_m;
            var l = rail.Anchors[fieldNumber + 1].x.Value_m - s1;
            dx = dx / 1000d;
            var sumN = 0d;
            var sumNL = 0d;
            for (var i = 0; i < loads.Count; i++)
            {
                sumN = sumN + loads[i].Nd.Value_kN;
                sumNL = sumNL + loads[i].Nd.Value_kN * (loads[i].x.Value_m + dx - s1);
            }
            var R2 = sumNL / l;
            var R1 = sumN - R2;
            for (var i = 0; i < loads.Count; i++)
            {
                var mi = R1 * (loads[i].x.Value_m + dx - s1);
                for (var j = 0; j < i; j++)
                {
                    mi = mi - loads[j].Nd.Value_kN * (loads[i].x.Value_m - loads[j].x.Value_m);
                }
                // Records are matched by reference to the load object; each one exists because
                // Proof creates a record per point load.
                var maxMperLoad = maxMperLoads.Where(n => (object)n.Load == loads[i]).FirstOrDefault();
                if (maxMperLoad.maxMEd.Value_kNm < mi)
                {
                    maxMperLoad.maxMEd.Value_kNm = mi;
                    maxMperLoad.dx.Value_m = dx;
                }
            }
        }
    }
}
