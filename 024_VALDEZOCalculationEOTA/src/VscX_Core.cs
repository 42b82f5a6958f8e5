/*
 * Runs the Vsc_x check for one rail, following the same steps as the Vsa_x check. The design load
 * is the absolute sum of the point loads' N components, divided by at most three anchors. The
 * characteristic resistance is the kernel's seismic value times the alpha factors under seismic
 * loading, and the kernel's getVsc_x value otherwise. It is divided by a fixed partial factor, and
 * a new Vsc_xProof holding the shared Beta is written to every anchor's MaxProofs.Vsc_x.
 */
using System;
using System.Linq;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Calculation.Common;
using SellaVia.Measurement;

namespace VALDEZO.Calculation.EOTA
{
    class VscX_Core
    {
        private IValueKernelEOTA valueKernel;
        private IApplicationService applicationService;
        public VscX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelEOTA>();
        }
        public void Proof(IRail rail, ICalculationModel model)
        {
            var position = applicationService.GetService<IViewController>().Model as IPosition;
            int anchorsCount = Math.Min(3,rail.Anchors.Count);
            var NEd = (model.Pointloads.Count > 0) ? 
                Math.Abs((model.Pointloads.Sum(n => n.Nxd[Pointload.N])) / anchorsCount) : 0.0;
            // A design load at or below 0.0001, or NaN, leaves the existing Vsc_x proofs
            // unchanged.
            if (!(Math.Abs(NEd) > 0.0001))
                return;
            double alpha_eq = 1.0;
            double alpha_gap = (position.Common.Loading.Loading == ELoading.Seismic && 
                position.Common.Loading.ImpactOfAnnularGap) ? 0.5 : 1.0;
            // Unlike the profile table in VsaX_Core, this factor is 1.8 for every profile and
            // material.
            double GammaM_sc =1.8;
            // Despite its name, this variable holds the value from getV0Rk_sc_x_eq. It is 0.0
            // outside seismic loading.
            double VsaEOTA_0Rk_x_eq = (position.Common.Loading.Loading == ELoading.Seismic) ?
                this.valueKernel.getV0Rk_sc_x_eq(rail.Profile.Name, rail.Properties.Material, position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse) : 0.0;
            var VRksc_x = (position.Common.Loading.Loading == ELoading.Seismic) ?
                VsaEOTA_0Rk_x_eq * alpha_eq * alpha_gap :
                    valueKernel.getVsc_x(rail.Profile.Name, 
                rail.Properties.Material, rail, position.Common.Loading.PerformanceCategory, position.Common.Loading.IntendedUse);            
            // Example: VRksc_x 18 divided by 1.8 gives 10; with NEd 4, every anchor's Beta is 0.4.
            var VRdsc_x = VRksc_x / GammaM_sc;
            double[] BetaValues = new double[rail.Anchors.Count];
            for (int i = 0; i < rail.Anchors.Count; i++) 
            {
                BetaValues[i] = NEd / VRdsc_x;
            }
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Each call replaces the anchor's Vsc_x proof instead of keeping the larger one.
                var vsc_proof = new Vsc_xProof();
                (rail.Anchors[i].Proof as IAnchorProofEOTA).MaxProofs.Vsc_x = vsc_proof;
                vsc_proof.nax = anchorsCount;
                vsc_proof.Beta = BetaValues[i];
                vsc_proof.VRksc_x.Value(Pointload.N, VRksc_x);
                vsc_proof.VRdsc_x.Value(Pointload.N, VRdsc_x);
                vsc_proof.VaEd_x.Value(Pointload.N, NEd);
                vsc_proof.GammaMsc_x = GammaM_sc;
                vsc_proof.Alpha_gap = alpha_gap;
                vsc_proof.V0Rksc_x_eq.Value(Pointload.N, VsaEOTA_0Rk_x_eq);
            }
        }

    }
}
