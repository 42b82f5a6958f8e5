/*
 * Computes per-anchor utilization ratios of the summed longitudinal load against the Vsc_x
 * resistance and phi factor from the value kernel, both chosen by profile name and material. The
 * load is |ΣNxd| in N shared over min(3, anchors). Below 0.0001 N, Proof returns without writing
 * proofs. Both ratios are the same for every anchor, and each anchor's MaxProofs.Vsc_x is replaced
 * by a new Vsc_xProof.
 */
using System.Linq;
using System;

using VALDEZO.Contracts.ValueKernels;
using VALDEZO.Contracts;

using SellaVia.Measurement;
using SellaVia.Common;

namespace VALDEZO.Calculation.ICC
{
    internal class VscX_Core
    {
        #region Felder und Eigenschaften

        private IValueKernelICC valueKernel;
        private IApplicationService applicationService;

        #endregion Felder und Eigenschaften

        #region Konstruktoren

        public VscX_Core(IApplicationService applicationService)
        {
            this.applicationService = applicationService;
            this.valueKernel = applicationService.GetService<IValueService>().GetKernel<IValueKernelICC>();
        }
        #endregion Konstruktoren

        #region Methoden

        public void Proof(IRail rail, ICalculationModel model)
        {
            IPosition positionBase = ((IController)this.applicationService.GetService<VALDEZO.Contracts.IViewController>()).Model as IPosition;

            // Berechne Maximal-Quer-Kraft 
            int nax = Math.Min(3, rail.Anchors.Count);
            double vua = (model.Pointloads.Count > 0) ? Math.Abs(model.Pointloads.Sum(n => n.Nxd[Pointload.N]) / nax) : 0.0000;

            // Wenn es keine Last gibt, mache nichts
            if (Math.Abs(vua) < 0.0001) { return; }

            double vsc = valueKernel.getVsc_x(rail.Profile.Name, rail.Properties.Material)[Pointload.N];
            double phiVscStr = valueKernel.getPhiVsc(rail.Profile.Name, rail.Properties.Material);

            double[] b_vsc_x1 = new double[rail.Anchors.Count];  // Anker 1, 2
            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                // Every entry gets the same value, since nothing in the formula depends on i.
                b_vsc_x1[i] = vua / (phiVscStr * vsc);
            }
            // Anchors beyond the first two carry nax/(nax-1) times the share; with nax = 2 that
            // doubles the ratio, e.g. 0.4 becomes 0.8.
            double b_vsc_x2 = nax * vua / ((nax - 1) * phiVscStr * vsc); // Anker 3, .....

            for (int i = 0; i < rail.Anchors.Count; i++)
            {
                Vsc_xProof proof = new Vsc_xProof();
                (rail.Anchors[i].Proof as IAnchorProofICC).MaxProofs.Vsc_x = proof;

                proof.nax = nax;
                proof.Beta_Vsc_x1 = b_vsc_x1[i];
                proof.Beta_Vsc_x2 = b_vsc_x2;
                proof.Phi_Vsc_x = phiVscStr;
                proof.Vsc_x[Pointload.N] = vsc;
                proof.Vua_x[Pointload.N] = vua;
            }
        }

        #endregion Methoden
    }
}
