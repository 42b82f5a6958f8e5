/*
 * Computes two utilization ratios for each anchor of a rail, comparing the summed longitudinal
 * load against a resistance and a factor that the value kernel looks up by profile name and
 * material. The load is the absolute sum of Nxd in N divided by at most three anchors. With no
 * load, Proof returns before touching the anchors. Otherwise every anchor gets a new Vsa_xProof
 * holding the same numbers.
 */
using System.Linq;
using System;

using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Contracts;

using SellaVia.Measurement;
using SellaVia.Common;

namespace VALDEZO.Calculation.ICC
{
    internal class VsaX_Core
    {
        #region Felder und Eigenschaften

        private IValueKernelICC valueKernel;
        private IApplicationService applicationService;
        #endregion Felder und Eigenschaften

        #region Konstruktoren

        public VsaX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
        }

        #endregion Konstruktoren

        #region Methoden

        public void Proof(IRail rail, ICalculationModel model)
        {
            IPosition positionBase = ((IController)this.applicationService.GetService<VALDEZO.Contracts.IViewController>()).Model as IPosition;

            int nax = Math.Min(3, rail.Anchors.Count);
            // The load per anchor uses the magnitude of the sum, so opposite loads cancel before
            // the ratio is formed.
            double vua = (model.Pointloads.Count > 0) ? Math.Abs(model.Pointloads.Sum(n => n.Nxd[Pointload.N]) / nax) : 0.0000;

            // Wenn es keine Last gibt, mache nichts
            if (Math.Abs(vua) < 0.0001) { return; }

            double vsa = valueKernel.getVsa_x(rail.Profile.Name, rail.Properties.Material)[Pointload.N];
            double phiVsaStr = valueKernel.getPhiVsc(rail.Profile.Name, rail.Properties.Material);

            double[] b_vsa_x1 = new double[rail.Anchors.Count];  // Anker 1, 2
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                b_vsa_x1[i] = vua / (phiVsaStr * vsa);
            }
            // This ratio scales the load by nax/(nax-1); e.g. nax = 3, vua = 1000 N, phi = 0.75,
            // vsa = 4000 N gives 1000/3000 ≈ 0.33 for the first ratio and 3000/6000 = 0.5 here.
            double b_vsa_x2 = nax * vua / ((nax - 1) * phiVsaStr * vsa); // Anker 3, .....

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Vsa_xProof proof = new Vsa_xProof();
                (rail.Anchors[i].Proof as IAnchorProofICC).MaxProofs.Vsa_x = proof;

                proof.nax = nax;
                proof.Beta_Vsa_x1 = b_vsa_x1[i];
                proof.Beta_Vsa_x2 = b_vsa_x2;
                proof.Phi_Vsa_x = phiVsaStr;
                proof.Vsa_x[Pointload.N] = vsa;
                proof.Vua_x[Pointload.N] = vua;
            }
        }

        #endregion Methoden
    }
}
