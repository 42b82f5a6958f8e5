/*
 * Checks concrete edge breakout in the x1 direction for every anchor on a rail, driven by the
 * absolute total Nxd load. The method derives an equivalent shaft diameter and an effective edge
 * distance cc. It slides a window of up to three consecutive anchors along the rail and computes
 * each window's area, edge factor and capacity. It spreads each window's capacity over its anchors
 * and reduces these shares to one capacity per anchor. It then writes a new Vcb_x1ICC proof onto
 * each anchor. It returns without writing anything when the load is negligible or neither C11 nor
 * C12 edge is set.
 */
using SellaVia.Common;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Linq;

namespace VALDEZO.Calculation.ICC
{
    internal class VcbX1_Core
    {
        IValueKernelICC valueKernel;
        IApplicationService applicationService;
        public VcbX1_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
        }

        public void Proof(IRail rail, ICalculationModel model)
        {
            // Material and geometry come from the view controller's model, which must be an
            // IPosition.
            IPosition position = (((IController)applicationService.GetService<VALDEZO.Contracts.IViewController>()).Model as IPosition);

            double d0 = 0;
            if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryI tempF)
            {
                double wf = tempF.Width[Linear.mm];
                double sd = tempF.ShaftDepth[Linear.mm];
                d0 = Math.Pow((wf * Math.Pow(sd, 3) / 12) * 64 / Math.PI, 0.25);
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryR tempR)
            {
                d0 = tempR.ShaftDiameter[Linear.mm];
            }
            else if (rail.Anchors[0].Properties.Geometry is IAnchorGeometryB6 tempB6)
            {
                d0 = tempB6.ShaftDiameter[Linear.mm];
            }
            double hef = valueKernel.getHef(rail, rail.Properties.Material)[Linear.mm];
            double fck = Convert.ToDouble(position.Material.Concrete) * 0.006895;
            double ARed = rail.Name.Contains("HZA-R") ? 8 * d0 : Math.Min(hef, 8 * d0);
            // E.g. hef=180 gives max(2·1.5·180, 540) = 540, so the default edge and end distances
            // below are 270.
            double wCR = Math.Max(2 * (2.8 - 1.3 * hef / 180) * hef, 3 * hef);
            if (rail.Name.Contains("HZA-R"))
            {
                wCR = Math.Max(2 * (2.8 - 10.4 * d0 / 180) * 8 * d0, 24 * d0);
            }
            // These half-width defaults stay in effect for any edge whose flag is not set.
            double c11 = 0.5 * wCR, c12 = 0.5 * wCR, e11 = 0.5 * wCR, e12 = 0.5 * wCR;
            if (position.Geometry.EdgeE1)
            {
                e11 = position.Geometry.e1[Linear.mm];
            }
            if (position.Geometry.EdgeE2)
            {
                e12 = position.Geometry.e2[Linear.mm];
            }

            int numOfAnchorGroup = Math.Min(3, rail.Anchors.Count);
            // The load is spread over one window; e.g. Nxd summing to −9000 N on a five-anchor
            // rail gives 9000/3 = 3000 N.
            double dNd = Math.Abs(model.Pointloads.Sum(n => n.Nxd[Pointload.N]) / numOfAnchorGroup);
            // Returning here leaves any Vcb_x1 proofs already on the anchors untouched.
            if (!(Math.Abs(dNd) > 0.0001 && (position.Geometry.EdgeC11 || position.Geometry.EdgeC12)))
            {
                return;
            }

            if (position.Geometry.EdgeC11)
            {
                c11 = position.Geometry.c11[Linear.mm];
            }

            if (position.Geometry.EdgeC12)
            {
                c12 = position.Geometry.c12[Linear.mm];
            }

            // With both edges set, the nearer one governs; with one set, that one; the case with
            // neither has already returned.
            double cc = Math.Min(c11, c12);
            if (position.Geometry.EdgeC11 && !position.Geometry.EdgeC12)
            {
                cc = c11;
            }
            else if (!position.Geometry.EdgeC11 && position.Geometry.EdgeC12)
            {
                cc = c12;
            }


            double t = position.Geometry.ComponentThickness[Linear.mm];

            double lambda = position.Material.ConcreteWeight == EConcreteWeight.Normal ? 1 : position.Material.ModificationFactorLambda;

            // The first factor is capped at 3.7.
            double Vb_x1 = Math.Min(3.7, 0.6 * Math.Pow(ARed / d0, 0.2) * Math.Sqrt(d0)) * lambda * Math.Sqrt(fck) * Math.Pow(cc, 1.5);
            // Number of window positions; e.g. five anchors with windows of three give windows
            // 0–2, 1–3 and 2–4.
            int numberOfBreakGroup = Math.Max(rail.Anchors.Count - numOfAnchorGroup + 1, 1);
            double AVco_x1 = 4.5 * Math.Pow(cc, 2);
            double[] AVc_x1 = new double[numberOfBreakGroup];
            double[] AVc_x1_n = new double[rail.Anchors.Count];
            // Needs at least two anchors; the spacing of the first pair is used for every window.
            double S = rail.Anchors[1].x[Linear.mm] - rail.Anchors[0].x[Linear.mm];
            for (int i = 0; i < numberOfBreakGroup; i++)
            {
                // Width is the left projection (capped at 1.5·cc) plus the inner spacings (each
                // capped at 3·cc) plus the right projection to the rail end; height is capped at
                // 1.5·cc and t.
                AVc_x1[i] = (Math.Min(1.5 * cc, e11 + rail.Anchors[i].x[Linear.mm]) + (numOfAnchorGroup - 1) * Math.Min(3 * cc, S) + Math.Min(1.5 * cc, e12 + rail.Properties.Length[Linear.mm] - rail.Anchors[i + numOfAnchorGroup - 1].x[Linear.mm])) * Math.Min(1.5 * cc, t);
            }

            double[] Psi_edV = new double[numberOfBreakGroup];
            double[] Psi_edV_n = new double[rail.Anchors.Count];
            for (int i = 0; i < numberOfBreakGroup; i++)
            {
                // Uses the smaller end projection relative to 1.5·cc; 1 when both ends reach
                // 1.5·cc.
                Psi_edV[i] = Math.Min(1, 0.7 + 0.3 * Math.Min(Math.Min(1.5 * cc, e11 + rail.Anchors[i].x[Linear.mm]), e12 + rail.Properties.Length[Linear.mm] - rail.Anchors[i + numOfAnchorGroup - 1].x[Linear.mm]) / (1.5 * cc));
            }

            // At least 1; grows only when the member is thinner than 1.5·cc.
            double Psi_hV = Math.Max(1, Math.Sqrt(1.5 * cc / t));

            double Psi_cV = 1;
            // Enum values not listed keep the factor at 1.
            switch (position.Material.CrackedConcrete)
            {
                case ECrackedConcreteType.Cracked:
                    switch (position.Material.ConcreteEdgeFailureType)
                    {
                        case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                            Psi_cV = 1;
                            break;
                        case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                            Psi_cV = 1.2;
                            break;
                        case EConcreteEdgeFailureType.CalculatedReinforcement:
                            Psi_cV = 1.4;
                            break;
                        case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                            Psi_cV = 1.4;
                            break;
                        default:
                            break;
                    }
                    break;
                case ECrackedConcreteType.NonCracked:
                    Psi_cV = 1.4;
                    break;
                default:
                    break;
            }

            double[] Vcb_x1 = new double[numberOfBreakGroup];
            for (int i = 0; i < numberOfBreakGroup; i++)
            {
                Vcb_x1[i] = 2 * Vb_x1 * AVc_x1[i] / AVco_x1 * Psi_edV[i] * Psi_hV * Psi_cV;
            }

            double[,] Vcb_x1_All = new double[numberOfBreakGroup, rail.Anchors.Count];

            for (int i = 0; i < numberOfBreakGroup; i++)
            {
                for (int j = 0; j < numOfAnchorGroup; j++)
                {
                    // Each window's capacity is shared equally by its anchors; cells outside the
                    // window stay 0.
                    Vcb_x1_All[i, i + j] = Vcb_x1[i] / numOfAnchorGroup;

                }
            }

            // The first pass takes each anchor's largest share and records the area and edge
            // factor of the window that gave it.
            double[] Vcb_x1_max = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                for (int j = 0; j < numberOfBreakGroup; j++)
                {
                    if (Vcb_x1_max[i] < Vcb_x1_All[j, i])
                    {
                        AVc_x1_n[i] = AVc_x1[j];
                        Psi_edV_n[i] = Psi_edV[j];
                    }
                    Vcb_x1_max[i] = Math.Max(Vcb_x1_max[i], Vcb_x1_All[j, i]);

                }
            }

            // The second pass starts from that maximum and keeps lowering it over the nonzero
            // shares, so each anchor ends with its smallest nonzero share.
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                for (int j = 0; j < numberOfBreakGroup; j++)
                {
                    if (Vcb_x1_All[j, i] != 0)
                    {
                        if (Vcb_x1_max[i] < Vcb_x1_All[j, i])
                        {
                            AVc_x1_n[i] = AVc_x1[j];
                            Psi_edV_n[i] = Psi_edV[j];
                        }
                        Vcb_x1_max[i] = Math.Min(Vcb_x1_max[i], Vcb_x1_All[j, i]);
                    }

                }
            }
            double phi_cV = 0.7;

            double[] Vcb_x1_Beton_n = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Vcb_x1_Beton_n[i] = phi_cV * Vcb_x1_max[i];
            }
            double[] Beta_c_betonkantenbruch = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // A zero capacity gives an infinite utilization through floating-point division
                // rather than an exception.
                Beta_c_betonkantenbruch[i] = dNd / Vcb_x1_Beton_n[i];
            }

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // A new proof is created on each run and replaces the anchor's previous Vcb_x1.
                Vcb_x1ICC proof = new Vcb_x1ICC();

                (rail.Anchors[i].Proof as IAnchorProofICC).MaxProofs.Vcb_x1 = proof;

                proof.Beta = Beta_c_betonkantenbruch[i];
                proof.AVc_x1[Surface.mm2] = AVc_x1_n[i];
                proof.AVco_x1[Surface.mm2] = AVco_x1;
                proof.ca1_red[Linear.mm] = cc;
                proof.Phi_cV = phi_cV;
                proof.Phi_cV_x_Vcb_x1[Pointload.N] = Vcb_x1_Beton_n[i];
                proof.Psi_cV = Psi_cV;
                proof.Psi_edV = Psi_edV_n[i];
                proof.Psi_hV = Psi_hV;
                proof.Vb_x1[Pointload.N] = Vb_x1;
                proof.Vcb_x1[Pointload.N] = Vcb_x1_max[i];
                proof.Vua_x[Pointload.N] = dNd;
            }
        }
    }
}
