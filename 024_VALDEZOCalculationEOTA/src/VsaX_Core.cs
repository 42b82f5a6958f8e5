/*
 * Runs the Vsa_x check for one rail. It adds up the N components of the model's point loads and
 * shares them over at most three anchors to get a design load. It takes a characteristic
 * resistance from the EOTA value kernel and divides it by a partial factor that depends on profile
 * and material. The result goes into a new Vsa_xProof on every anchor's MaxProofs. Under seismic
 * loading the resistance is the kernel's seismic value times alpha_eq and alpha_gap; otherwise it
 * is the kernel's normal Vsa_x value. The position is read from the view controller's model on
 * each call.
 */
using System;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Calculation.Common;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class VsaX_Core
    {
        private IValueKernelEOTA valueKernel;
        private IApplicationService applicationService;
        public VsaX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();
        }
        /// <summary>
        /// Looks up the factor by exact profile-name match, with A4 material choosing the first
        /// branch. For example, "41/22" gives 1.48 for A4 and 1.5 otherwise. Some profiles return
        /// NaN for non-A4 material; that NaN flows through VRdsa_x into every Beta. Names not in
        /// the list get 1.8.
        /// </summary>
        internal double GammaM_sa(string profileType, ERailMaterial railMaterial)
        {
            bool isStainlessSteel = (railMaterial==ERailMaterial.A4);
            switch (profileType)
            {
                case "53/34 PS":
                    return 1.32;
                case "29/20":
                    return (isStainlessSteel)?1.48:double.NaN;
                case "38/23":
                    return (isStainlessSteel)?1.48:1.48;
                case "41/27":
                    return (isStainlessSteel)?1.5:double.NaN;
                case "53/34":
                    return (isStainlessSteel)?1.39:1.39;
                case "64/44":
                    return (isStainlessSteel)?1.5:1.5;
                case "41/22":
                    return (isStainlessSteel)?1.48:1.5;
                case "29/20 PS":
                    return (isStainlessSteel)?1.5:double.NaN;
                case "38/23 PS":
                    return (isStainlessSteel)?1.5:1.5;
                case "41/27 PS":
                    return (isStainlessSteel)?1.32:double.NaN;
                case "64/44 PS":
                    return (isStainlessSteel)?1.32:1.32;
                default:
                    return 1.8;
            }
        }
        public void Proof(IRail rail,  ICalculationModel model)
        {
            var position = applicationService.GetService<IViewController>().Model as IPosition;
            // No more than three anchors share the load. For example, five anchors still give a
            // divisor of 3.
            int anchorsCount = Math.Min(3,rail.Anchors.Count);
            // The sum is taken before the absolute value, so opposite signs cancel. For example,
            // point loads of N 4 and 5 with two anchors give |9 / 2| = 4.5.
            var NEd = (model.Pointloads.Count > 0) ? 
                Math.Abs((model.Pointloads.Sum(n => n.Nxd[Pointload.N])) / anchorsCount) : 0.0;
            // The negated test also returns on NaN. When it returns, any Vsa_x proofs already on
            // the anchors are left untouched.
            if (!(Math.Abs(NEd) > 0.0001))
                return;
            double alpha_eq = 1.0;
            // The factor is halved only when loading is seismic and the annular-gap impact flag is
            // set.
            double alpha_gap = (position.Common.Loading.Loading == ELoading.Seismic && 
                position.Common.Loading.ImpactOfAnnularGap) ? 0.5 : 1.0;
            double GammaM_sa = this.GammaM_sa(rail.Profile.Name, rail.Properties.Material);
            // Outside seismic loading this value is 0.0, but it is still written into each proof's
            // V0Rksa_x_eq.
            double VsaEOTA_0Rk_x_eq = (position.Common.Loading.Loading == ELoading.Seismic) ?
                this.valueKernel.getV0Rk_sa_x_eq(rail.Profile.Name, rail.Properties.Material, position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse) : 0.0;
            // Seismic example: a seismic value of 10 with alpha_gap 0.5 gives VRksa_x 5.
            var VRksa_x = (position.Common.Loading.Loading == ELoading.Seismic) ?
                VsaEOTA_0Rk_x_eq * alpha_eq * alpha_gap :
                    valueKernel.getVsa_x(rail.Profile.Name, 
                rail.Properties.Material, rail, position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse);            
            // Example: VRksa_x 20 and GammaM_sa 1.5 give 13.33; with NEd 4.5, Beta is about
            // 0.3375.
            var VRdsa_x = VRksa_x / GammaM_sa;
            double[] BetaValues = new double[rail.Anchors.Count];
            // Every anchor, including those past the first three, gets the same Beta.
            for (int i = 0; i < rail.Anchors.Count; i++) 
            {
                BetaValues[i] = NEd / VRdsa_x;
            }
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Each call puts a new instance into MaxProofs.Vsa_x, replacing any earlier one
                // instead of keeping the maximum.
                var vsa_proof = new Vsa_xProof();
                (rail.Anchors[i].Proof as IAnchorProofEOTA).MaxProofs.Vsa_x = vsa_proof;
                // nax stores the divisor used for NEd, not the full anchor count.
                vsa_proof.nax = anchorsCount;
                vsa_proof.Beta = BetaValues[i];
                vsa_proof.VRksa_x.Value(Pointload.N, VRksa_x);
                vsa_proof.VRdsa_x.Value(Pointload.N, VRdsa_x);
                vsa_proof.VaEd_x.Value(Pointload.N, NEd);
                vsa_proof.GammaMsa_x = GammaM_sa;
                vsa_proof.Alpha_gap = alpha_gap;
                vsa_proof.V0Rksa_x_eq.Value(Pointload.N,VsaEOTA_0Rk_x_eq);
            }
        }
    }
}
