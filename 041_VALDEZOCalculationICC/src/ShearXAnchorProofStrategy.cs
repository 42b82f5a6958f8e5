using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation.ICC
{
	/// <summary>The shear x-anchor proof strategy. Containes all sub-proofs for shear x-direction loads.</summary>
	internal class ShearXAnchorProofStrategy
	{
		private IApplicationService applicationService;

		public ShearXAnchorProofStrategy(IApplicationService applicationService)
		{
			this.applicationService = applicationService;
		}

		/// <summary>Performs the Shear x-anchor Proof.</summary>
		/// <param name="rail">The rail with all anchor placements.</param>
		/// <param name="model">The design load container, including the pointloads.</param>
		public void Proof(IRail rail, ICalculationModel model)
		{
            // Pryout is skipped for profiles whose name contains " R"; every other check always
            // runs, in this order.
            if(!rail.Profile.Name.Contains(" R"))
            {
                VcpX_Core VcpX_core = new VcpX_Core(applicationService);
                VcpX_core.Proof(rail, model);
            }

            // Each core writes its own results onto the anchors' proof objects, so this order
            // decides which results exist when a later core runs.
            VcbX_Core VcbX_core = new VcbX_Core(applicationService);
            VcbX_core.Proof(rail, model);

            VcbX1_Core VcbX1_core = new VcbX1_Core(applicationService);
            VcbX1_core.Proof(rail, model);

            VscX_Core VscX_core = new VscX_Core(applicationService);
            VscX_core.Proof(rail, model);

            VsaX_Core VsaX_core = new VsaX_Core(applicationService);
            VsaX_core.Proof(rail, model);
		}
	}
}
