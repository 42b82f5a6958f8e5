/*
 * Checks local flexure of channel lips for every bolt diameter and every point load, writing
 * resistances and spacing reductions into proof objects attached to the rail. Proof stores the
 * position and model in fields, picks the partial factor from the loading type and creates the
 * total proof, then calls checkLips once per diameter; checkLips reads those fields, so it only
 * works after Proof has set them. Characteristic resistances come from the EOTA value kernel and
 * are divided by the partial factor, and for shear along the channel also by the installation
 * factor from Gamma_Inst. They are then reduced by a factor Psi_1 when neighbouring loads lie
 * closer than twice the channel width Bch.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using System;
using System.Collections.Generic;


namespace VALDEZO.Calculation.EOTA.Strategies
{
    internal class LocalFlexureOfChannelLipsStrategy : ILocalFlexureOfChannelLipsStrategy
    {
        private IApplicationService applicationService;
        private VALDEZO.Contracts.ICalculationService CalculationService;
        private ICalculationModel calculationModel;
        private IPosition position;
        /// <summary>
        /// Partial factor for lip resistances; Proof overwrites it with 1.6 for accidental loading
        /// and 1.8 otherwise before any check runs.
        /// </summary>
        private double gammaMs_l = 1.8;

        public LocalFlexureOfChannelLipsStrategy(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            CalculationService = applicationService.GetService<VALDEZO.Contracts.ICalculationService>();
        }
        public void Proof(IPosition position, IRail rail, IEnumerable<Linear> boltsDiameter, ICalculationModel model)
        {
            // A pending cancellation returns before anything is assigned, so the rail proof keeps
            // whatever lips proof it already had.
            if (this.CalculationService.CancellationPending)
                return;
            this.position = position;         
            this.calculationModel = model;
            this.gammaMs_l = position.Common.Loading.Loading == ELoading.Accidential ? 1.6 : 1.8;
            LocalFlexureOfLipsProofTotal lipsProof = new LocalFlexureOfLipsProofTotal();
            ((IRailProofEOTA)rail.Proof).LocalFlexureOfLipsProofTotal = lipsProof;
            foreach (Linear nDiameter in boltsDiameter)
                this.checkLips(rail, nDiameter, lipsProof);
            lipsProof.SetIsSuccessful();
        }

        #region HelpFunctions
        /// <summary>
        /// Maps the profile name to an installation factor, treating HCR as cold rolled; unlisted
        /// names give 1.2. Several profiles return NaN when not cold rolled, and that NaN then
        /// carries into VRdsl_x and VRdsl_x_eq through the division in checkLips.
        /// </summary>
        internal double Gamma_Inst(string profileType, ERailMaterial railMaterial)
        {          
            bool coldRolled = railMaterial == ERailMaterial.HCR;

            switch (profileType)
            {
                case "29/20":
                    return coldRolled ? 1 : Double.NaN;
                case "38/23":
                    return coldRolled ? 1.2 : 1.2;
                case "41/27":
                    return coldRolled ? 1.2 : Double.NaN;
                case "53/34":
                    return coldRolled ? 1.2 : 1.4;
                case "64/44":
                    return coldRolled ? 1.2 : 1;
                case "41/22":
                    return coldRolled ? 1.2 : 1.2;
                case "29/20 PS":
                    return coldRolled ? 1 : Double.NaN;
                case "38/23 PS":
                    return 1.2;
                case "41/27 PS":
                    return coldRolled ? 1.2 : Double.NaN;
                case "53/34 PS":
                    return coldRolled ? 1.2 : 1.4;
                case "64/44 PS":
                    return coldRolled ? 1.2 : 1;
                default:
                    return 1.2;
            }
        }

        private void checkLips(IRail rail, Linear boltsDiameter, LocalFlexureOfLipsProofTotal lipsProof)
        {
            // The design code and loading type for the per-load proof object come from the
            // position passed to Proof.
            IPosition viewPosition = this.position;

            // Without point loads the method returns before the per-diameter list is cleared, so
            // nothing is written for this diameter.
            if (this.calculationModel.Pointloads.Count == 0)
                return;
            IValueKernelEOTA kernel = this.applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();
            // The diameter is truncated to whole millimetres for the kernel lookup, e.g. 12.7 mm
            // becomes 12.
            double prov_min_s = kernel.getSmin_s((int)boltsDiameter[Linear.mm]);
            // Reference spacing s_1 is twice the channel width; Psi_1 below compares neighbour
            // spacings against it, e.g. Bch 20 mm gives s_1 = 40 mm.
            double prov_s_1 = 2 * rail.Properties.Bch[Linear.mm];
            double prov_s_cbor;
            double N0Rk_s_l = kernel.getN0Rk_s_l(rail.Profile.Name, rail.Properties.Material, position.Common.Loading.IntendedUse);//N_Rk,s,l
            double NRd_s_l = N0Rk_s_l / this.gammaMs_l;//N_Rd,s,l
            double V0Rk_s_l = kernel.getV0Rk_s_l(rail.Profile.Name, rail.Properties.Material, position.Common.Loading.IntendedUse);//V_Rk,s,l
            double VRd_s_l = V0Rk_s_l / this.gammaMs_l;//V_Rd,s,l
            double GammaInst = this.Gamma_Inst(rail.Profile.Name, rail.Properties.Material);
            double VRksl_x = kernel.getVRksl_x(rail.Profile.Name, rail.Properties.Material, boltsDiameter, rail, position.Common.Loading.IntendedUse);
            // Shear along the channel is divided by both factors, e.g. 3600 N with GammaInst 1.2
            // and gammaMs_l 1.8 gives 3600 / 2.16 = 1666.7 N.
            double VRdsl_x = VRksl_x / (GammaInst * this.gammaMs_l);            
            double Alpha_gap = 1.0;
            // Halves the seismic shear resistances when the annular gap is to be considered;
            // Alpha_gap stays 1.0, so multiplying by it leaves values unchanged.
            double impactOfGap = (position.Common.Loading.Loading == ELoading.Seismic && position.Common.Loading.ImpactOfAnnularGap) ? 0.5 : 1;

            double N0Rk_s_l_eq = kernel.getN0Rk_s_l_eq(rail.Profile.Name, rail.Properties.Material, position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse);//N_Rk,s,l,eq
            double NRk_s_l_eq = N0Rk_s_l_eq * Alpha_gap;//N_Rk,s,l,eq(red)
            double NRd_s_l_eq = NRk_s_l_eq / this.gammaMs_l;//N_Rd,s,l,eq(red)
            double V0Rksl_y_eq = kernel.getV0Rksl_y_eq(rail.Profile.Name, rail.Properties.Material, position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse);//V_Rk,s,l,y,eq
            // Example: V0Rksl_y_eq 10000 N with the gap factor 0.5 gives 5000 N here and 5000 /
            // 1.8 = 2777.8 N as design value.
            double VRksl_y_eq = V0Rksl_y_eq * Alpha_gap * impactOfGap;//V_Rk,s,l,y,eq(red)
            double VRdsl_y_eq = VRksl_y_eq / this.gammaMs_l;//V_Rd,s,l,y,eq(red)
            double V0Rksl_x_eq = kernel.getV0Rksl_x_eq(rail.Profile.Name, rail.Properties.Material, boltsDiameter, position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse);//V_Rk,s,l,x,eq
            double VRksl_x_eq = V0Rksl_x_eq * Alpha_gap * impactOfGap;//V_Rk,s,l,x,eq(red)
            double VRdsl_x_eq = VRksl_x_eq / (GammaInst * this.gammaMs_l);//V_Rd,s,l,x,eq(red)

            // Clearing the list leaves exactly one entry per point load, added in load order, so
            // entry i matches Pointloads[i].
            IList<ILocalFlexureOfLipsBoltProofEOTA> lipsBoltProofs = lipsProof.GetProofOfDiameter(boltsDiameter);
            lipsBoltProofs.Clear();
            List<IRailMaxMperLoad> mPerLoads = null;
            IBendingResistanceChannelProofEOTA bendingProof = null;
            // The bending proof is optional; without it MchEd and MRd_s_flex are set to 0 below.
            if (((IRailProofEOTA)rail.Proof).BendingResistance != null)
            {
                bendingProof = ((IRailProofEOTA)rail.Proof).BendingResistance;
                mPerLoads = bendingProof.MaxMperLoads;
            }


            for (int i = 0; i < this.calculationModel.Pointloads.Count; i++)
            {
                double prov_s_bcor = double.MaxValue;
                double prov_s_bcol = double.MaxValue;
                // The EOTAAUS design code gets the AUS proof type; other codes get the base type,
                // told whether loading is seismic and given the current partial factor.
                LocalFlexureOfLipsBoltProofEOTA lipsProofDiameter = viewPosition.Common.DesignCode == EDesignCode.EOTAAUS ? new LocalFlexureOfLipsBoltProofEOTAAUS() : new LocalFlexureOfLipsBoltProofEOTA(viewPosition.Common.Loading.Loading == ELoading.Seismic, gammaMs_l);
                lipsBoltProofs.Add(lipsProofDiameter);

                // Loads are stored as magnitudes, so the sign of an action does not change the
                // check.
                lipsProofDiameter.Nd[Pointload.kN] = Math.Abs(this.calculationModel.Pointloads[i].Nd[Pointload.kN]);
                lipsProofDiameter.Vd[Pointload.kN] = Math.Abs(this.calculationModel.Pointloads[i].Vd[Pointload.kN]);
                lipsProofDiameter.Vcb_Ed_x[Pointload.kN] = Math.Abs(this.calculationModel.Pointloads[i].Nxd[Pointload.kN]);

                if (position.Common.Loading.Loading == ELoading.Seismic)
                {
                    lipsProofDiameter.Alpha_gap = impactOfGap;
                    lipsProofDiameter.N0Rk_s_l_eq[Pointload.N] = N0Rk_s_l_eq;//N_Rk,s,l,eq
                    lipsProofDiameter.NRk_s_l_eq[Pointload.N] = NRk_s_l_eq;//N_Rk,s,l,eq(red)
                    lipsProofDiameter.NRd_s_l_eq[Pointload.N] = NRd_s_l_eq;//N_Rd,s,l,eq(red)
                    lipsProofDiameter.V0Rksl_y_eq[Pointload.N] = V0Rksl_y_eq;//V_Rk,s,l,y,eq
                    lipsProofDiameter.VRksl_y_eq[Pointload.N] = VRksl_y_eq;//V_Rk,s,l,y,eq(red)
                    lipsProofDiameter.VRdsl_y_eq[Pointload.N] = VRdsl_y_eq;//V_Rd,s,l,y,eq(red)
                    lipsProofDiameter.V0Rksl_x_eq[Pointload.N] = V0Rksl_x_eq;//V_Rk,s,l,x,eq
                    lipsProofDiameter.VRksl_x_eq[Pointload.N] = VRksl_x_eq;//V_Rk,s,l,x,eq(red)
                    lipsProofDiameter.VRdsl_x_eq[Pointload.N] = VRdsl_x_eq;//V_Rd,s,l,x,eq(red)
                }


                // These unreduced values remain as the result when there is only one point load;
                // with neighbours, NRk, NRd, VRk, VRd and red_VRd_s_l are overwritten once Psi_1
                // is known.
                lipsProofDiameter.min_s_s[Linear.mm] = prov_min_s;
                lipsProofDiameter.N0Rk_s_l[Pointload.N] = N0Rk_s_l;//N_Rk,s,l
                lipsProofDiameter.NRk_s_l[Pointload.N] = N0Rk_s_l;//N_Rk,s,l(red)
                lipsProofDiameter.NRd_s_l[Pointload.N] = NRd_s_l;//N_Rd,s,l(red)
                lipsProofDiameter.V0Rk_s_l[Pointload.N] = V0Rk_s_l;//V_Rk,s,l
                lipsProofDiameter.VRk_s_l[Pointload.N] = V0Rk_s_l;//V_Rk,s,l(red)
                lipsProofDiameter.VRd_s_l[Pointload.N] = VRd_s_l;//V_Rd,s,l(red)
                lipsProofDiameter.VRksl_x[Pointload.N] = VRksl_x;//V_Rk,s,l(x)
                lipsProofDiameter.VRdsl_x[Pointload.N] = VRdsl_x;//V_Rd,s,l(x)
                // The reduced resistance is the smaller of the tension and shear design
                // resistances.
                lipsProofDiameter.red_VRd_s_l[Pointload.N] = Math.Min(NRd_s_l, VRd_s_l);//VRd,s,l(red)


                lipsProofDiameter.s_1[Linear.mm] = prov_s_1;
                lipsProofDiameter.Psi_1N = 1.0;
                lipsProofDiameter.Psi_1V = 1.0;
                lipsProofDiameter.BoltDiameter[Linear.mm] = boltsDiameter[Linear.mm];
                lipsProofDiameter.x[Linear.mm] = this.calculationModel.Pointloads[i].x[Linear.mm];
                lipsProofDiameter.GammaInst = GammaInst;

                // MaxMperLoads is read by the same index i as the point loads, so it needs at
                // least one entry per load in the same order; its dx is added to the recorded
                // position x.
                lipsProofDiameter.MchEd.ValueSI = (mPerLoads != null && mPerLoads[i].maxMEd != null) ? mPerLoads[i].maxMEd.ValueSI : 0;
                lipsProofDiameter.x[Linear.mm] = lipsProofDiameter.x[Linear.mm] + (mPerLoads != null && mPerLoads[i].maxMEd != null ? mPerLoads[i].dx[Linear.mm] : 0);
                lipsProofDiameter.MRd_s_flex.ValueSI = (bendingProof != null && bendingProof.MRd_s_flex != null) ? bendingProof.MRd_s_flex.ValueSI : 0;

                // A single load has no neighbour, so Psi_1 stays 1.0; return ends the method,
                // which is also the end of the loop in this case.
                if (this.calculationModel.Pointloads.Count == 1)
                    return;
                double Psi_1 = 0.0;
                // First load: only the right spacing counts. Example with s_1 40 mm and the next
                // load 20 mm away: Psi_1 = 0.5 * (1 + 20/40) = 0.75; spacings of 40 mm or more
                // give 1.0.
                if (i == 0)
                {
                    // Spacings are differences of x, so they are positive only when the point
                    // loads are ordered by ascending x.
                    prov_s_cbor = (this.calculationModel.Pointloads[i + 1].x[Linear.mm] - this.calculationModel.Pointloads[i].x[Linear.mm] + lipsProofDiameter.s_1[Linear.mm]) / 2.0;
                    prov_s_bcor = this.calculationModel.Pointloads[i + 1].x[Linear.mm] - this.calculationModel.Pointloads[i].x[Linear.mm];
                    lipsProofDiameter.s_cbor[Linear.mm] = prov_s_bcor;
                    Psi_1 = Math.Min(1.0, 0.5 * (1.0 + prov_s_bcor / prov_s_1));
                }
                else if (i == this.calculationModel.Pointloads.Count - 1)
                {
                    // The last load mirrors the first, using only the left spacing.
                    prov_s_cbor = (this.calculationModel.Pointloads[i].x[Linear.mm] - this.calculationModel.Pointloads[i - 1].x[Linear.mm] + lipsProofDiameter.s_1[Linear.mm]) / 2.0;
                    prov_s_bcol = this.calculationModel.Pointloads[i].x[Linear.mm] - this.calculationModel.Pointloads[i - 1].x[Linear.mm];
                    lipsProofDiameter.s_cbol[Linear.mm] = prov_s_bcol;
                    Psi_1 = Math.Min(1.0, 0.5 * (prov_s_bcol / prov_s_1 + 1.0));
                }
                else
                {
                    // Inner load: each side spacing is capped at s_1 before averaging. Example
                    // with s_1 40 mm, 20 mm to the left and 60 mm to the right: 0.5 * (20/40 +
                    // 40/40) = 0.75.
                    prov_s_cbor = (this.calculationModel.Pointloads[i + 1].x[Linear.mm] - this.calculationModel.Pointloads[i - 1].x[Linear.mm]) / 2.0;
                    prov_s_bcol = this.calculationModel.Pointloads[i].x[Linear.mm] - this.calculationModel.Pointloads[i - 1].x[Linear.mm];
                    prov_s_bcor = this.calculationModel.Pointloads[i + 1].x[Linear.mm] - this.calculationModel.Pointloads[i].x[Linear.mm];
                    lipsProofDiameter.s_cbol[Linear.mm] = prov_s_bcol;
                    lipsProofDiameter.s_cbor[Linear.mm] = prov_s_bcor;
                    Psi_1 = Math.Min(1.0, 0.5 * (Math.Min(prov_s_bcol, prov_s_1) / prov_s_1 + Math.Min(prov_s_bcor, prov_s_1) / prov_s_1));
                }
                // BoltDistance is the tributary length: half the span between both neighbours, or,
                // for an end load, half of its spacing plus s_1.
                lipsProofDiameter.BoltDistance[Linear.mm] = prov_s_cbor;
                lipsProofDiameter.Psi_1N = Psi_1;
                lipsProofDiameter.Psi_1V = Psi_1;

                // Psi_1 is at most 1, so whenever the base resistance is not negative the Min
                // yields Psi_1 times that resistance.
                double NRk_s_l_eq2 = Math.Min(Psi_1 * N0Rk_s_l, N0Rk_s_l);
                NRd_s_l = NRk_s_l_eq2 / this.gammaMs_l;
                double VRk_s_l_eq = Math.Min(Psi_1 * V0Rk_s_l, V0Rk_s_l);
                VRd_s_l = VRk_s_l_eq / this.gammaMs_l;
                lipsProofDiameter.NRk_s_l[Pointload.N] = NRk_s_l_eq2;
                lipsProofDiameter.NRd_s_l[Pointload.N] = NRd_s_l;
                lipsProofDiameter.VRk_s_l[Pointload.N] = VRk_s_l_eq;
                lipsProofDiameter.VRd_s_l[Pointload.N] = VRd_s_l;
                lipsProofDiameter.red_VRd_s_l[Pointload.N] = Math.Min(NRd_s_l, VRd_s_l);

                if (position.Common.Loading.Loading == ELoading.Seismic)
                {
                    // Seismic tension and y-shear values are scaled from the unreduced values
                    // computed before the loop; the x-direction seismic values keep their unscaled
                    // result.
                    double Psi_1Seismic = Math.Min(Psi_1, 1.0);
                    lipsProofDiameter.NRk_s_l_eq[Pointload.N] = NRk_s_l_eq * Psi_1Seismic;//N_Rk,s,l,eq(red)
                    lipsProofDiameter.NRd_s_l_eq[Pointload.N] = NRd_s_l_eq * Psi_1Seismic;//N_Rd,s,l,eq(red)
                    lipsProofDiameter.VRksl_y_eq[Pointload.N] = VRksl_y_eq * Psi_1Seismic;//V_Rk,s,l,y,eq(red)
                    lipsProofDiameter.VRdsl_y_eq[Pointload.N] = VRdsl_y_eq * Psi_1Seismic;//V_Rd,s,l,y,eq(red)
                }

            }
        }
        #endregion
    }
}
