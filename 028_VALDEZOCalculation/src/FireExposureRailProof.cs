/*
 * Checks one bolt diameter of a rail under fire exposure. The constructor copies the design
 * tension, shear and position, maps the fire class of the position to a mounting case, and reads
 * the fire resistances for tension and shear from the ETA value kernel. The getters derive the
 * tension, shear and combined utilizations from these copies.
 */
using System;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation
{
	internal class FireExposureRailProof : IFireExposureRailProof
	{
		private Pointload _Nd;
		private Pointload _Nxd;
		private Pointload _Vd;
		private Linear _x;
		private Pointload _NRd_fi_l;
		private Pointload _VRd_fi_l;
		private Linear boltDiameter;

		public FireExposureRailProof(IValueService valueService, IPosition position, IRail rail, Linear boltDiameter, Pointload nd, Pointload nxd, Pointload vd, Linear x)
		{
			_Nd = Pointload.Create();
			_Nxd = Pointload.Create();
			_Vd = Pointload.Create();
			_x = Linear.Create();
			_NRd_fi_l = Pointload.Create();
			_VRd_fi_l = Pointload.Create();
			this.boltDiameter = Linear.Create();
			_Nd.ValueSI = nd.ValueSI;
			_Nxd.ValueSI = nxd.ValueSI;
			_Vd.ValueSI = vd.ValueSI;
			_x[Linear.mm] = x[Linear.mm];
			this.boltDiameter[Linear.mm] = boltDiameter[Linear.mm];
			string mountingCase = string.Empty;
			// Only the R60 and R90 settings set a mounting case.
			switch (position.Loads.AdditionalLoadProof)
			{
				case EAdditionalLoadProof.FireExposureR60:
					mountingCase = "R60";
					break;
				case EAdditionalLoadProof.FireExposureR90:
					mountingCase = "R90";
					break;
			}
			IValueKernelETA kernel = valueService.GetKernel<IValueKernelETA>();
			_NRd_fi_l[Pointload.N] = kernel.getNRd_fi_l(rail.Profile.Name, boltDiameter[Linear.mm], mountingCase);
			_VRd_fi_l[Pointload.N] = kernel.getVRd_fi_l(rail.Profile.Name, boltDiameter[Linear.mm], mountingCase);
		}
		public bool IsSuccessful
		{
			get
			{
				// The proof passes only when tension, shear and their combination each stay below
				// the utilization limit.
				return BetaNRd_fi_l  < ProgramProperties.MaxStressUtilization && BetaVRd_fi_l< ProgramProperties.MaxStressUtilization && BetaNdfil2_BetaVdfil2< ProgramProperties.MaxStressUtilization;
			}
		}
		public Linear x
		{
			get
			{
				return _x;
			}
		}
		public Linear BoltDiameter
		{
			get
			{
				return boltDiameter;
			}
		}
		public double BetaNRd_fi_l
		{
			get
			{
				// The sign of the design tension is dropped before dividing by the resistance.
				return System.Math.Abs(_Nd.ValueSI) / NRd_fi_l.ValueSI;
			}
		}
		public double BetaNdfil2_BetaVdfil2
		{
			get
			{
				// The combined check is the sum of squares; for example, βN = 0.6 and βV = 0.7
				// give 0.36 + 0.49 = 0.85.
				return System.Math.Pow(BetaNRd_fi_l, 2) + System.Math.Pow(BetaVRd_fi_l, 2);
			}
		}
		public double BetaVRd_fi_l
		{
			get
			{
				return System.Math.Abs(_Vd.ValueSI) / VRd_fi_l.ValueSI;
			}
		}
		public Pointload NRd_fi_l
		{
			get
			{
				return _NRd_fi_l;
			}
		}
		public Pointload Nd
		{
			get
			{
				return _Nd;
			}
		}
		public Pointload VRd_fi_l
		{
			get
			{
				return _VRd_fi_l;
			}
		}
		public Pointload Vd
		{
			get
			{
				return _Vd;
			}
		}
	}
}
