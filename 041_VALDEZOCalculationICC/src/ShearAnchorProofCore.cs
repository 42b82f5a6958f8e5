/*
 * Builds the shear proof for one anchor of a rail from tabulated kernel values and the concrete
 * geometry. Proof first fills the steel and pry-out entries, then runs CalculationVcb and
 * CalculationVcb90 in turn on the same result object. The edge-breakout steps call the helper
 * factors Psi_sV, Psi_coV and Psi_hV. As a side effect, those helpers write the critical spacing
 * and edge distance into the s_cr_V and c_cr_V fields, so the values stored on the Vcb proof
 * depend on which helpers ran last. When the rail's validation proof carries a message with ID 4,
 * the pry-out Ncb and both breakout capacities are set to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation.ICC
{
    internal class ShearAnchorProofCore
    {
        private IValueKernelICC valueKernel;
        IApplicationService applicationService;
        /// <summary>
        /// Shared with the helper methods: Psi_coV writes c_cr_V and Psi_sV writes s_cr_V, and
        /// CalculationVcb copies whatever they last wrote onto its proof.
        /// </summary>
        private double c_cr_V;
        private double s_cr_V;

        /// <summary>
        /// Resolves the ICC value kernel once through the application's IValueService; every
        /// tabulated factor below is looked up from it by profile name and material.
        /// </summary>
        public ShearAnchorProofCore(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
        }
        #region Allgemein
        /// <summary>
        /// Fills the result in a fixed order: steel shear and steel-connection values, pry-out,
        /// edge breakout, then perpendicular edge breakout. anchorShearLoads and anchorPositions
        /// are indexed in parallel, and anchorIndex selects the anchor under proof.
        /// </summary>
        public IShearAnchorProofICC Proof(IPosition pos, IRail rail, ECrackedConcreteType crackedConcrete, INcbICC NcbWithVaj, double fc, double h, double hef, double c1, double c21, double c22, double alpha_p, double psi_reV, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex, EConcreteEdgeFailureType concreteEdgeFailureType, double lambdaA)
        {
            // True when the rail has no validation proof or its message list holds no entry with
            // ID 4; when false, the pry-out Ncb and both breakout capacities below are set to 0.
            bool IS_AXIAL_FORCE = (rail.Proof.getAs<IRailProofICC>().ValidationProof == null || !rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Where(n => n.ID == 4).Any()) ? true : false;

            ShearAnchorProof result = new ShearAnchorProof();
            // Keeps the signed load here, while the component checks below store its absolute
            // value.
            result.Va_ua.setValue(Pointload.N, anchorShearLoads[anchorIndex]);

            result.Vsa.Vua.setValue(Pointload.N, Math.Abs(anchorShearLoads[anchorIndex]));
            result.Vsa.Vsa.setValue(Pointload.N, valueKernel.getVsa(rail.Profile.Name, rail.Properties.Material).getValue(Pointload.N));
            result.Vsa.Vsa_red.setValue(Pointload.N, valueKernel.getVsaRed(rail.Profile.Name, rail.Properties.Material).getValue(Pointload.N));
            result.Vsa.Nsa.setValue(Pointload.N, valueKernel.getNsa(rail.Profile.Name, rail.Properties.Material).getValue(Pointload.N));
            ((VsaProof)result.Vsa).Phi_Vsa = valueKernel.getPhiVsa(rail.Profile.Name, rail.Properties.Material);

            result.Vsc.Vua.setValue(Pointload.N, Math.Abs(anchorShearLoads[anchorIndex]));
            result.Vsc.Vsc.setValue(Pointload.N, valueKernel.getVsc(rail.Profile.Name, rail.Properties.Material).getValue(Pointload.N));
            result.Vsc.Vsc_red.setValue(Pointload.N, valueKernel.getVscRed(rail.Profile.Name, rail.Properties.Material).getValue(Pointload.N));
            result.Vsc.Nsc.setValue(Pointload.N, valueKernel.getNsc(rail.Profile.Name, rail.Properties.Material).getValue(Pointload.N));
            ((VscProof)result.Vsc).Phi_Vsc = valueKernel.getPhiVsc(rail.Profile.Name, rail.Properties.Material);

            // Pry-out is checked only for profiles whose name lacks " R"; for the others the Vcp
            // entry is removed by setting it to null.
            if (!rail.Profile.Name.Contains(" R"))
            {

                VcpProof VcpTemp = result.Vcp as VcpProof;
                VcpTemp.Vua.setValue(Pointload.N, Math.Abs(anchorShearLoads[anchorIndex]));
                VcpTemp.kcp = valueKernel.getKp(rail.Profile.Name, rail.Properties.Material);
                VcpTemp.Phi_Vcp = valueKernel.getPhiVc(rail.Profile.Name, rail.Properties.Material);
                // Pry-out reuses the tension breakout values passed in, copying Nb, Ncb and the
                // psi factors instead of recomputing them.
                VcpTemp.Nb.setValue(Pointload.N, NcbWithVaj.Nb.getValue(Pointload.N));
                VcpTemp.Ncb.setValue(Pointload.N, IS_AXIAL_FORCE?NcbWithVaj.Ncb.getValue(Pointload.N): 0);

                VcpTemp.NcbValues = NcbWithVaj;
                VcpTemp.Psi_cN = NcbWithVaj.Psi_cN;
                VcpTemp.Psi_coN = NcbWithVaj.Psi_coN;
                VcpTemp.Psi_cpN = NcbWithVaj.Psi_cpN;
                VcpTemp.Psi_edN = NcbWithVaj.Psi_edN;
                // This takes the tension-side Psi_sN from the passed values, not the shear-side
                // Psi_sV method below.
                VcpTemp.Psi_sV = NcbWithVaj.Psi_sN;
            }
            else
            {
                result.Vcp = null;
            }
            // CalculationVcb runs first; CalculationVcb90 only adds a Vcb90 entry for end anchors
            // at a rail edge and otherwise leaves that entry as it was.
            CalculationVcb(rail, crackedConcrete, NcbWithVaj, fc, h, hef, c1, c21, c22, alpha_p, psi_reV, anchorPositions, anchorShearLoads, anchorIndex, concreteEdgeFailureType, result,lambdaA);
            CalculationVcb90(pos, rail, crackedConcrete, NcbWithVaj, fc, h, hef, c1, c21, c22, alpha_p, psi_reV, anchorPositions, anchorShearLoads, anchorIndex, concreteEdgeFailureType, result,lambdaA);
            
            return result;
        }

        /// <summary>
        /// Group factor for shear: neighbours within the window add their positive load share
        /// weighted by (1 - dist/s_cr_V)^1.5, and the result is 1/(1 + sum). Example: c1 = 100, bch
        /// = 30 gives s_cr_V = 460; one neighbour 230 away carrying the same load adds 0.5^1.5 ≈
        /// 0.354, so the factor is about 0.739.
        /// </summary>
        public double Psi_sV(double bch, double c1, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex)
        {
            // A zero load returns 1 before s_cr_V is set, which also avoids dividing by that load
            // below; the s_cr_V field then keeps its previous value.
            if (anchorShearLoads[anchorIndex] == 0)
            {
                return 1;
            }
            s_cr_V = 4 * c1 + 2 * bch;

            int indexMin = -1, indexMax = -1;
            for (int i = 0; i < anchorPositions.Count; i++)
            {


                // The first index whose position lies no more than s_cr_V below the proved anchor
                // starts the window; the search stops there.
                if (anchorPositions[anchorIndex] - anchorPositions[i] <= s_cr_V)
                {
                    indexMin = i; indexMax = i; break;
                }
            }

            // Extends the window to the last later index lying no more than s_cr_V above the
            // proved anchor.
            for (int i = indexMin + 1; i < anchorPositions.Count; i++)
            {

                if (anchorPositions[i] - anchorPositions[anchorIndex] <= s_cr_V)
                {
                    indexMax = i;
                }
            }
            double sum = 0;
            double shearLoadNormalized = anchorShearLoads[anchorIndex];
            for (int i = indexMin; i <= indexMax; i++)
            {
                if (i != anchorIndex)
                {

                    double dist = Math.Abs((anchorPositions[i] - anchorPositions[anchorIndex]));
                    // Negative neighbour loads contribute nothing through Math.Max; each load is
                    // divided by the proved anchor's own load, so heavier neighbours lower the
                    // factor.
                    sum += (Math.Pow(1 - dist / s_cr_V, 1.5)) * Math.Max(anchorShearLoads[i], 0)/shearLoadNormalized;
                }
            }
            return (1 / (1 + sum));
        }

        /// <summary>
        /// Edge factor for one side edge: 1 when c2 exceeds c_cr_V = 2*c1 + bch, else
        /// sqrt(c2/c_cr_V) capped at 1. Example: c1 = 100, bch = 30 gives c_cr_V = 230, and c2 =
        /// 115 gives sqrt(0.5) ≈ 0.707.
        /// </summary>
        public double Psi_coV(double bch, double c1, double c2)
        {
            c_cr_V = 2 * c1 + bch;
            if (c2 > c_cr_V)
            {
                return 1;
            }
            return Math.Min(Math.Sqrt(c2 / c_cr_V), 1);
        }
        /// <summary>
        /// Multiplies the factors of both side edges; both calls write the same 2*c1 + bch into
        /// c_cr_V.
        /// </summary>
        public double Psi_coV(double bch, double c1, double c21, double c22)
        {
            double Vc21 = Psi_coV(bch, c1, c21);
            double Vc22 = Psi_coV(bch, c1, c22);
            return Vc21 * Vc22;
        }
        /// <summary>
        /// Thickness factor: (h / h_cr_V)^beta1 with h_cr_V = 2*c1 + 2*hch, capped at 1. Example:
        /// c1 = 100, hch = 20 gives h_cr_V = 240; h = 120 with beta1 = 0.5 gives about 0.707.
        /// </summary>
        public double Psi_hV(double hch, double c1, double h, double beta1)
        {
            double h_cr_V = 2 * c1 + 2 * hch;
            return Math.Min(Math.Pow(h / h_cr_V, beta1), 1);
        }
        #endregion
        #region Vcb

        private void CalculationVcb(IRail rail, ECrackedConcreteType crackedConcrete, INcbICC NcbWithVaj, double fc, double h, double hef, double c1, double c21, double c22, double alpha_p, double psi_reV, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex, EConcreteEdgeFailureType concreteEdgeFailureType, ShearAnchorProof shearProof,double lambdaA)
        {
            // A negative edge distance or negative shear load drops the Vcb entry by setting it to
            // null and skips the calculation.
            if (c1 < 0 || anchorShearLoads[anchorIndex] < 0)
            {
                shearProof.Vcb = null;
                return;
            }
            bool IS_AXIAL_FORCE = (rail.Proof.getAs<IRailProofICC>().ValidationProof == null || !rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Where(n => n.ID == 4).Any()) ? true : false;

            VcbProof VcbTemp = shearProof.Vcb as VcbProof;
            // Clears the shared fields so C_cr_V and S_cr_V at the end report values from this
            // call's helpers; S_cr_V stays 0 when the anchor load is zero.
            c_cr_V = 0;
            s_cr_V = 0;

            VcbTemp.Vua.setValue(Pointload.N, anchorShearLoads[anchorIndex]);
            VcbTemp.Phi_Vcb = valueKernel.getPhiVc(rail.Profile.Name, rail.Properties.Material);
         
            double lambda = valueKernel.getLambdaVb(rail.Profile.Name, rail.Properties.Material);//lambda_b
            double alpha = valueKernel.getAlphaChV(rail.Profile.Name,rail.Properties.Material);
            double bch = rail.Properties.Bch.getValue(Linear.mm);
            double hch = rail.Properties.Hch.getValue(Linear.mm);
            if (!(c1 < 0))
            {
                // This local shadows the s_cr_V field; it only serves the edge-distance reduction
                // check and is not the value stored on the proof.
                double s_cr_V = 4 * c1 + 2 * bch; 
                double max_edge_dist = .5 * s_cr_V;
                double concrete_thickness = 2*c1+2*hch;
                // When both side edges lie within half of s_cr_V and the member is no thicker than
                // 2*c1 + 2*hch, c1 is reduced to the larger of (max side edge - bch)/2 and (h -
                // 2*hch)/2. Example: c1 = 100, bch = 30, hch = 20 gives limits 230 and 240; with
                // c21 = 150, c22 = 200 and h = 200, c1 becomes max(85, 80) = 85.
                if (Math.Max(c21, c22) <= max_edge_dist && h <= concrete_thickness)
                {
                    c1 = Math.Max((Math.Max(c21, c22) - bch) / 2, (h - 2 * hch) / 2);
                }
            }
          
            else
            {
                c1 = 10 * hef;
            }
            // Basic breakout strength grows with c1^(4/3) and the square root of fc, with fc
            // capped at 58.6075; all later factors use the possibly reduced c1.
            VcbTemp.Vb.setValue(Pointload.N, lambdaA*lambda * alpha * Math.Sqrt(Math.Min(fc, 58.6075)) * Math.Pow(c1, 4.0 / 3));
            VcbTemp.Psi_sV = Psi_sV(bch, c1, anchorPositions, anchorShearLoads, anchorIndex);
            VcbTemp.Psi_coV = Psi_coV(bch, c1, c21, c22);

            // Cracked concrete chooses 1.2 or 1.4 by edge failure type and 1 otherwise;
            // non-cracked concrete gets 1.4; any other value leaves Psi_cV as it was.
            switch (crackedConcrete) {
                case ECrackedConcreteType.Cracked:
                    switch (concreteEdgeFailureType) {
                        case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement: VcbTemp.Psi_cV = 1.2; break;
                        case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance: VcbTemp.Psi_cV = 1.4; break;
                        default: VcbTemp.Psi_cV = 1; break;
                    }
                    break;
                case ECrackedConcreteType.NonCracked: VcbTemp.Psi_cV = 1.4; break;
                default: break;
            }
         
            double beta1 = valueKernel.getBeta1(rail.Profile.Name, rail.Properties.Material);
            VcbTemp.h_cr_V.setValue(Linear.mm, 2 * c1 + 2 * hch);
            VcbTemp.Psi_hV = Psi_hV(hch, c1, h, beta1);

            // Vcb is the product of Vb and the four factors, or 0 when IS_AXIAL_FORCE is false.
            VcbTemp.Vcb.setValue(Pointload.N, IS_AXIAL_FORCE? VcbTemp.Vb.getValue(Pointload.N) * VcbTemp.Psi_sV * VcbTemp.Psi_coV * VcbTemp.Psi_cV * VcbTemp.Psi_hV : 0 );
            // These are the fields written by Psi_coV and Psi_sV, computed from the reduced c1.
            VcbTemp.C_cr_V.setValue(Linear.mm, c_cr_V);
            VcbTemp.S_cr_V.setValue(Linear.mm, s_cr_V);
        }

        #endregion
        #region Vcb90
        private void CalculationVcb90(IPosition pos, IRail rail, ECrackedConcreteType crackedConcrete, INcbICC NcbWithVaj, double fc, double h, double hef, double c1, double c21, double c22, double alpha_p, double psi_reV, List<double> anchorPositions, List<double> anchorShearLoads, int anchorIndex, EConcreteEdgeFailureType concreteEdgeFailureType, ShearAnchorProof shearProof, double lambdaA)
        {
            // Continues only for the first anchor when the E1 edge exists, or the last anchor when
            // the E2 edge exists; otherwise shearProof.Vcb90 stays as it was.
            if(anchorIndex != 0 || !pos.Geometry.EdgeE1)
            {
                if (anchorIndex != rail.Anchors.Count - 1 || !pos.Geometry.EdgeE2)
                {
                    return;
                }
            }
         
            int index = anchorIndex;
            Vcb90Proof Vcb90 = new Vcb90Proof();
            bool IS_AXIAL_FORCE = (rail.Proof.getAs<IRailProofICC>().ValidationProof == null || !rail.Proof.getAs<IRailProofICC>().ValidationProof.MessageList.Where(n => n.ID == 4).Any()) ? true : false;

            // c1 is rebuilt from the rail end geometry. It stays -1 when the chosen branch has no
            // edge, as for a single anchor with only E2 set, and then falls to 10*hef below.
            c1 = -1;
            if (index == 0)
            {
                if (pos.Geometry.EdgeE1)
                {
                    // Distance to the E1 edge is e1 plus the first anchor's x position along the
                    // rail.
                    c1 = pos.Geometry.e1[Linear.mm] + rail.Anchors[index].x.getValue(Linear.mm);

                }
                
            }
            else
            {
                if (pos.Geometry.EdgeE2)
                {
                    // Distance to the E2 edge is e2 plus the rail length minus the last anchor's x
                    // position.
                    c1 = pos.Geometry.e2[Linear.mm] + rail.Properties.Length.getValue(Linear.mm) - rail.Anchors[index].x.getValue(Linear.mm);

                }

            }


            Vcb90.ca2.setValue(Linear.mm, c1);
            // Sides without an edge get a very large distance, so Psi_coV returns 1 for them and
            // the c1 reduction condition fails.
            c21 = 1.7976931348623156E+305;
            c22 = 1.7976931348623156E+305;
            if (pos.Geometry.EdgeC11)
            {
                c21 = pos.Geometry.c11[Linear.mm];
            }
            if (pos.Geometry.EdgeC12)
            {
                c22 = pos.Geometry.c12[Linear.mm];
            }
            Vcb90.Vua.setValue(Pointload.N, Math.Abs(anchorShearLoads[anchorIndex]));





            Vcb90.Phi_Vcb = valueKernel.getPhiVc(rail.Profile.Name, rail.Properties.Material);

            double lambda = valueKernel.getLambdaVb(rail.Profile.Name, rail.Properties.Material);//lambda_b
            double alpha = valueKernel.getAlphaChV(rail.Profile.Name,rail.Properties.Material);
            double bch = rail.Properties.Bch.getValue(Linear.mm);
            double hch = rail.Properties.Hch.getValue(Linear.mm);

            // Computed from the unreduced c1 and stored as S_cr_V; its half serves as the
            // reduction limit and is stored as C_cr_V.
            double s_cr_V = 4 * c1 + 2 * bch;
            double max_edge_dist = .5 * s_cr_V;



            // Same reduction rule as in CalculationVcb, with the thickness limit written as 2*(c1
            // + hch).
            if (!(c1 < 0))
            {
                double concrete_thickness = 2*(c1+ hch);
                if (Math.Max(c21, c22) <= max_edge_dist && h <= concrete_thickness)
                {
                    c1 = Math.Max((Math.Max(c21, c22) - bch) / 2, (h - 2 * hch) / 2);
                }
            }
            else
            {
                c1 = 10 * hef;
            }
            Vcb90.Vb.setValue(Pointload.N, lambdaA * lambda * alpha * Math.Sqrt(Math.Min(fc, 58.6075)) * Math.Pow(c1, 4.0 / 3));

            Vcb90.Psi_coV = Psi_coV(bch, c1, c21, c22);


            switch (crackedConcrete) {
                case ECrackedConcreteType.Cracked:
                    switch (concreteEdgeFailureType) {
                        case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement: Vcb90.Psi_cV = 1.2; break;
                        case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance: Vcb90.Psi_cV = 1.4; break;
                        default: Vcb90.Psi_cV = 1; break;
                    }
                    break;
                case ECrackedConcreteType.NonCracked: Vcb90.Psi_cV = 1.4; break;
                default: break;
            }

            double beta1 = valueKernel.getBeta1(rail.Profile.Name, rail.Properties.Material);


            Vcb90.h_cr_V.setValue(Linear.mm, 2 * c1 + 2 * hch);
            Vcb90.Psi_hV = Psi_hV(hch, c1, h, beta1);


            // Vcb90 uses a fixed 2.5 in place of the group factor, and is 0 when IS_AXIAL_FORCE is
            // false.
            Vcb90.Vcb90.setValue(Pointload.N, IS_AXIAL_FORCE? Vcb90.Vb.getValue(Pointload.N) * 2.5 * Vcb90.Psi_coV * Vcb90.Psi_cV * Vcb90.Psi_hV:0 );
            Vcb90.S_cr_V.setValue(Linear.mm, s_cr_V);
            Vcb90.C_cr_V.setValue(Linear.mm, max_edge_dist);


            // A new Vcb90Proof replaces whatever entry the result held.
            shearProof.Vcb90 = Vcb90;
        }
        #endregion
    }
}
