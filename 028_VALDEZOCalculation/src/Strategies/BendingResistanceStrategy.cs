/*
 * Finds the largest bending moment a channel rail sees under a moving group of point loads and
 * pairs it with the rail's design flexural resistance. Proof builds the proof record, attaches it
 * to the rail's proof right away, then tries each load offset from getDxList on each field between
 * neighbouring anchors. For every field that holds at least one shifted load, GetMaxM treats the
 * field as a simply supported span and returns its peak moment. The largest moment is kept
 * together with the offset, field index and position that produced it.
 */
using SellaVia.Measurement;
using VALDEZO.Calculation.Common;
using VALDEZO.Calculation.Common.Strategies;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;

namespace VALDEZO.Calculation.Strategies
{
    internal class BendingResistanceStrategy : MovementLoadsStrategyBase, IBendingResistanceStrategy
    {
        #region Constructor

        public BendingResistanceStrategy(IApplicationService applicationService)
            : base(applicationService)
        {
        }

        #endregion Constructor

        #region IBendingResistanceStrategy implementation

        public void Proof(IRail rail, ICalculationModel model)
        {
            // Abbruch?
            if(CalculationService.CancellationPending)
                return;

            IPosition position = applicationService.GetService<IViewController>().Model as IPosition;
            IValueService valueService = applicationService.GetService<IValueService>();

            // Details
            BendingResistanceChannelProof BendingResistanceChannelProof = new BendingResistanceChannelProof();
            // The zero start values mean any positive moment found later replaces them. If the
            // model has no point loads, the method returns after attaching this proof, so the
            // record keeps these zeros.
            BendingResistanceChannelProof.dx[Linear.mm] = 0;
            BendingResistanceChannelProof.Field = 0;
            BendingResistanceChannelProof.maxMEd[PointMoment.kNm] = 0;
            BendingResistanceChannelProof.MRk_s_flex[PointMoment.Nm] = valueService.GetKernel<IValueKernelETA>().getMRk_s_flex(rail.Profile.Name, position.Rail.Material);
            BendingResistanceChannelProof.Gamma_Ms_flex = 1.15;
            // MRk is stored in Nm and read back in kNm before it is divided by the partial factor.
            // For example, 1150 Nm becomes 1.15 kNm and gives an MRd of 1.0 kNm.
            BendingResistanceChannelProof.MRd_s_flex[PointMoment.kNm] = BendingResistanceChannelProof.MRk_s_flex[PointMoment.kNm] / BendingResistanceChannelProof.Gamma_Ms_flex;

            ((IRailProofETAD)rail.Proof).BendingResistance = BendingResistanceChannelProof;

            //Min-Max Überstand
            List<double> dxs;
            if (model.Pointloads.Count > 0)
            {
                // Both limits are in mm and capped at maxLoadMovement. dxLow is the gap from the
                // first anchor to the first load, and dxHigh is the gap from the last load to the
                // last anchor.
                double dxLow = Math.Min(maxLoadMovement, model.Pointloads[0].x[Linear.mm] - rail.Anchors[0].x[Linear.mm]);
                double dxHigh = Math.Min(maxLoadMovement, rail.Anchors[rail.Anchors.Count - 1].x[Linear.mm] - model.Pointloads[model.Pointloads.Count - 1].x[Linear.mm]);
                dxs = getDxList(dxLow, dxHigh);
            }
            else
                return;

            List<IDesignLoad> stationaryLoads = new List<IDesignLoad>();

            // Each offset is paired with each field, so a rail with n anchors is checked over n−1
            // fields per offset.
            for (int dx = 0; dx < dxs.Count; dx++)
            {
                for (int field = 0; field < rail.Anchors.Count - 1; field++)
                {
                    stationaryLoads.Clear();
                    for (int i = 0; i < model.Pointloads.Count; i++)
                    {
                        double distance = model.Pointloads[i].x[Linear.mm] + dxs[dx];
                        // A load belongs to the field when its shifted position lies on or between
                        // the field's two anchors. The break relies on Pointloads being ordered by
                        // x, because no load after the first one past the field's end is checked.
                        if (distance >= rail.Anchors[field].x[Linear.mm])
                        {
                            if (distance <= rail.Anchors[field + 1].x[Linear.mm])
                                stationaryLoads.Add(model.Pointloads[i]);
                            else
                                break;
                        }
                    }

                    if (stationaryLoads.Count > 0)
                    {
                        double x;
                        double N_d_1 = GetMaxM(rail, stationaryLoads, dxs[dx], field, out x);
                        // The comparison is strict, so on a tie the earlier offset and field are
                        // kept.
                        if (N_d_1 > BendingResistanceChannelProof.maxMEd[PointMoment.kNm])
                        {
                            BendingResistanceChannelProof.maxMEd[PointMoment.kNm] = N_d_1;
                            BendingResistanceChannelProof.dx[Linear.mm] = dxs[dx];
                            BendingResistanceChannelProof.Field = field;
                            // xMax is in metres and is measured from the field's first anchor.
                            BendingResistanceChannelProof.xMax[Linear.m] = x;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the peak moment by walking the shear from the field's first anchor. Example: a
        /// 4 m span with one 10 kN load at 1 m gives a moment sum of 10, reactions of 2.5 and 7.5,
        /// and a result of 7.5 kNm at xMax = 1 m.
        /// </summary>
        private double GetMaxM(IRail rail, List<IDesignLoad> loads, double dx, int fieldNumber, out double xMax)
        {
            // min,max x-Koordinaten
            double minx = rail.Anchors[fieldNumber].x[Linear.m];
            // This is the span length, not the end coordinate.
            double maxx = rail.Anchors[fieldNumber + 1].x[Linear.m] - minx;

            dx /= 1000; // von Millimeter zu Metern

            // Auflagerkraefte
            double loadSum = 0;
            double xmLoadSum = 0;
            for (int index = 0; index < loads.Count; index++)
            {
                loadSum += loads[index].Nd[Pointload.kN];
                xmLoadSum += loads[index].Nd[Pointload.kN] * ((loads[index].x[Linear.m] + dx) - minx);
            }
            // Taking moments about the field's first anchor gives the reaction at its second
            // anchor. The remainder, Rb, is the reaction at the first anchor, and the shear walk
            // starts from it.
            double Ra = xmLoadSum / maxx;
            double Rb = loadSum - Ra;
            double N = Rb;

            // Nmax finden
            int maxIndex = -1;
            if (loads.Count > 0)
                maxIndex = 0;
            for (int index = 0; index < loads.Count; index++)
            {
                // The peak lies at the load where the shear changes sign, and Math.Sign(0) = 0
                // also counts as a change. If the sign never changes, maxIndex stays 0.
                if (Math.Sign(N) != Math.Sign(N - loads[index].Nd[Pointload.kN]))
                {
                    maxIndex = index;
                    break;
                }
                N -= loads[index].Nd[Pointload.kN];
            }

            // Moment
            xMax = loads[maxIndex].x[Linear.m] + dx - minx;
            // dx cancels in the load-to-load distances below, so it is added only to the lever arm
            // from the first anchor.
            double result = Rb * (loads[maxIndex].x[Linear.m] + dx - minx);
            for (int index = 0; index < maxIndex; index++)
                result -= loads[index].Nd[Pointload.kN] * (loads[maxIndex].x[Linear.m] - loads[index].x[Linear.m]);

            return result;
        }

        #endregion IBendingResistanceStrategy implementation
    }
}
