/*
 * Checks one bolt diameter of a rail against a fatigue load range. The constructor copies the load
 * range, the position and the diameter into its own values and reads the fatigue resistance from
 * the ETA value kernel. The getters derive the utilization from those copies, and nothing changes
 * after construction.
 */
using System;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Contracts.ValueKernels;

namespace VALDEZO.Calculation
{
	internal class FatigueLoadingRailProof : IFatigueLoadingRailProof
	{
		private Pointload _deltaNd;
		private Linear _x;
		private Linear boltDiameter;
		private Pointload _deltaNRd_l;

		public FatigueLoadingRailProof(IValueService valueService, IPosition position, IRail rail, Linear boltDiameter, Pointload deltaNd, Linear x)
		{
			_deltaNd = Pointload.Create();
			_x = Linear.Create();
			this.boltDiameter = Linear.Create();
			_deltaNRd_l = Pointload.Create();
			_deltaNd.ValueSI = deltaNd.ValueSI;
			_x[Linear.mm] = x[Linear.mm];
			this.boltDiameter[Linear.mm] = boltDiameter[Linear.mm];
			// The steel flag is true for every material other than A2 and D4, and it selects which
			// resistance the kernel returns.
			bool isBeamOfSteel = position.Rail.Material != ERailMaterial.A2 && position.Rail.Material != ERailMaterial.D4;
			_deltaNRd_l[Pointload.N] = valueService.GetKernel<IValueKernelETA>().getDeltaNRd_l(rail.Profile.Name, boltDiameter[Linear.mm], isBeamOfSteel);
		}
		public bool IsSuccessful
		{
			get
			{
				return BetaDeltaNRd_l < ProgramProperties.MaxStressUtilization;
			}
		}
		public double BetaDeltaNRd_l
		{
			get
			{
				// The sign of the load range is dropped. For example, ΔNd = -3 kN and ΔNRd,l = 6
				// kN give 3000 / 6000 = 0.5.
				return System.Math.Abs(_deltaNd.ValueSI) / _deltaNRd_l.ValueSI;
			}
		}
		public Linear BoltDiameter
		{
			get
			{
				return boltDiameter;
			}
		}
		public Pointload DeltaNRd_l
		{
			get
			{
				return _deltaNRd_l;
			}
		}
		public Pointload DeltaNd
		{
			get
			{
				return _deltaNd;
			}
		}
		public Linear x
		{
			get
			{
				return _x;
			}
		}
	}
}
