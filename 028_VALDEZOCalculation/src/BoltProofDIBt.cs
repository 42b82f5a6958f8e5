/*
 * Checks one bolt against one design load. The constructor forms the resultant design force and
 * its angle, and looks up the bolt's shear and moment resistance from tables keyed by profile name
 * and rounded diameter. It then reduces the axial resistance when a lever arm adds a moment. For
 * characteristic loads it also computes a fire-case force and its table limit. The Beta properties
 * divide action by resistance on each read, and success needs all four ratios below
 * ProgramProperties.MaxStressUtilization plus the validation proof built last in the constructor.
 */
using System;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Validation;

namespace VALDEZO.Calculation {
	public class BoltProofDIBt : IBoltProofDIBt {
		IBolt bolt;
		IDesignLoad load;
		Linear _x;
		Pointload _FRd = Pointload.Create ();
		Pointload _NRd = Pointload.Create ();
		PointMoment _MRd = PointMoment.Create ();
		PointMoment _MEd = PointMoment.Create ();
		Pointload _FEd = Pointload.Create ();
		Degree _Angle = Degree.Create ();
		IBoltValidationProof boltValidationProof;
		Pointload _FFR = Pointload.Create ();
		Pointload _zulFFR = Pointload.Create ();
		EFireResistance _FireResistance = EFireResistance.None;

		public BoltProofDIBt () {
		}

		public BoltProofDIBt (IApplicationService applicationService, IPosition position, IBolt bolt, Linear x, IDesignLoad load) {
			_MRd = PointMoment.Create ();
			_FRd = Pointload.Create ();
			_NRd = Pointload.Create ();
			_MEd = PointMoment.Create ();
			_FEd = Pointload.Create ();
			_Angle = Degree.Create ();
			_FFR = Pointload.Create ();
			_zulFFR = Pointload.Create ();
			_FireResistance = EFireResistance.None;
			_x = x;
			this.bolt = bolt;
			this.load = load;
			// Resultant is the vector length of the three components, e.g. Nd=3, Nxd=0, Vd=4 gives
			// 5 kN.
			this._FEd [Pointload.kN] = Math.Sqrt (Math.Pow (load.Nd [Pointload.kN], 2) + Math.Pow (load.Nxd [Pointload.kN], 2) + Math.Pow (load.Vd [Pointload.kN], 2));
			// Angle is measured from the Nxd direction, so Nxd=0 gives π/2; an all-zero load gives
			// 0/0 and so NaN.
			this._Angle [Degree.RAD] = Math.Acos (load.Nxd [Pointload.kN] / Math.Sqrt (Math.Pow (load.Nd [Pointload.kN], 2) + Math.Pow (load.Vd [Pointload.kN], 2) + Math.Pow (load.Nxd [Pointload.kN], 2)));

			this._FRd [Pointload.kN] = GetFRd (bolt);
			this._MRd [PointMoment.Nm] = GetMRd (bolt);
			// MEd stays zero unless the bolt is a stand-off fixing with a lever arm above 0.001
			// mm; then BetaMRd is 0 and NRd equals FRd.
			if (position.Bolt.IsStandOffFixing && position.Bolt.LeverArm [Linear.mm] > 0.001) {
				// E.g. restraint 1, lever arm 0.05 m and Vd+Nxd = 2 kN give 0.1 kNm.
				this._MEd [PointMoment.kNm] = (1.0 / position.Bolt.DegreeOfRestraint) * position.Bolt.LeverArm [Linear.m] * (load.Vd[Pointload.kN] + load.Nxd[Pointload.kN]);
			}
			// Axial resistance falls linearly with moment utilisation and is clamped at zero once
			// MEd reaches MRd.
			this._NRd [Pointload.kN] = Math.Max (0, _FRd [Pointload.kN] * (1 - _MEd / _MRd));


			// Only characteristic loads carry the permanent and variable parts the fire check
			// needs; GetzulFFR also records the fire resistance that BetaFFR reads.
			if (load is ICharacteristicLoad l) {
				_zulFFR [Pointload.kN] = GetzulFFR (position, bolt, l);
				// Permanent and variable parts are summed per direction before the resultant is
				// formed.
				_FFR [Pointload.kN] = Math.Sqrt (Math.Pow (l.Nkg [Pointload.kN] + l.Nkq [Pointload.kN], 2) + Math.Pow (l.Nxkg [Pointload.kN] + l.Nxkq [Pointload.kN], 2) + Math.Pow (l.Vkg [Pointload.kN] + l.Vkq [Pointload.kN], 2));
			} else {
				_zulFFR [Pointload.kN] = 0.0;
			}

			boltValidationProof = new BoltValidationProofDIBt (applicationService, position, bolt, x);
		}

		#region IProof implementation
		public bool IsSuccessful {
			get {
				return this.IsCalculationSuccessful && boltValidationProof.IsSuccessful;
			}
		}
		#endregion

		public double Beta {
			get {
				// Governing utilisation is the largest of the four ratios.
				return Math.Max (Math.Max (Math.Max(this.BetaFRd, this.BetaMRd),this.BetaNEd), this.BetaFFR);
			}
		}
		public Degree AngleBeta {
			get {
				return this._Angle;
			}
		}
		public double BetaFRd {
			get {
				return this._FEd / _FRd;
			}
		}

		public Pointload FEd {
			get {
				return _FEd;
			}
		}
		public Pointload FRd {
			get {
				return _FRd;
			}
		}
		public IDesignLoad Load {
			get {
				return this.load;
			}
		}
		public IBolt Bolt {
			get {
				return this.bolt;
			}
		}
		/// <summary>
		/// Each ratio must be strictly below the limit; for BetaNEd, a zero NRd gives an infinite
		/// or NaN ratio, and both fail the comparison.
		/// </summary>
		public bool IsCalculationSuccessful {
			get {
				return 
					this.BetaFRd < ProgramProperties.MaxStressUtilization &&
					this.BetaMRd < ProgramProperties.MaxStressUtilization &&
					this.BetaNEd < ProgramProperties.MaxStressUtilization &&
					this.BetaFFR < ProgramProperties.MaxStressUtilization;
			}
		}

		public IBoltValidationProof ValidationProof {
			get {
				return boltValidationProof;
			}
		}

		public Linear x {
			get {
				return _x;
			}
		}

		public double BetaMRd {
			get {
				return _MEd / _MRd;
			}
		}
		public PointMoment MEd {
			get {
				return _MEd;
			}
		}
		public PointMoment MRd {
			get {
				return _MRd;
			}
		}

		public double BetaNEd {
			get {
				return this.load.Nd [Pointload.kN] / _NRd [Pointload.kN]; 
			}
		}
		public Pointload NRd {
			get {
				return _NRd;
			}
		}

		/// <summary>
		/// Returns 0 while the fire resistance is None, so non-characteristic loads, which never
		/// call GetzulFFR, never fail this check.
		/// </summary>
		public double BetaFFR {
			get {
				if (_FireResistance == EFireResistance.None) {
					return 0;
				}
				return _FFR.ValueSI / _zulFFR.ValueSI;
			}
		}

		public Pointload FFR {
			get {
				return _FFR;
			}
		}

		public Pointload zulFFR {
			get {
				return _zulFFR;
			}
		}

		/// <summary>
		/// Shear resistance in kN, chosen by whether the bolt name contains "FV" or "GV", then by
		/// profile name, then by diameter rounded to whole mm; unlisted combinations give 0.
		/// </summary>
		public double GetFRd (IBolt bolt) {
			var d = (int)Math.Round (bolt.Geometry.Diameter [Linear.mm], 0);
			if (bolt.Name.Contains ("FV") || bolt.Name.Contains ("GV")) {
				switch (bolt.Profile.Name) {
				case "29/20":
                    return d == 12 ? 27.2 : 0;
				case "38/23":
				case "41/22":
					return d == 12 ? 27.2 : d==16 ? 50.5 : 0;
				case "53/34":
					return d == 16 ? 50.5 : d==20 ? 79 : 0;
				case "64/44":
					return d == 20 ? 79 : d == 24 ? 113.7 : 0;
				}
			} else {
				switch (bolt.Profile.Name) {
				case "29/20":
					return 0;
				case "38/23":
					return d == 12 ? 0 : d == 16 ? 33 : 0;
				case "41/22":
					return d == 12 ? 13 : d == 16 ? 24.2 : 0;
				case "53/34":
					return d == 16 ? 33 : d == 20 ? 51.5 : 0;
				case "64/44":
					return d == 20 ? 51.5 : d == 24 ? 54.3 : 0;
				}
			}
			return 0;
		}

		/// <summary>
		/// Uses the same keys as GetFRd, and the constructor stores the result in Nm.
		/// </summary>
		public double GetMRd (IBolt bolt) {
			var d = (int)Math.Round (bolt.Geometry.Diameter [Linear.mm],0);
			if (bolt.Name.Contains ("FV") || bolt.Name.Contains ("GV")) {
				switch (bolt.Profile.Name) {
				case "29/20":
                    return d == 12 ? 61.2 : 0;
				case "38/23":
				case "41/22":
					return d == 12 ? 61.2 : d==16 ? 155.4 : 0;
				case "53/34":
					return d == 16 ? 155.4 : d==20 ? 303 : 0;
				case "64/44":
					return d == 20 ? 303 : d == 24 ? 524 : 0;
				}
			} else {
				switch (bolt.Profile.Name) {
				case "29/20":
					return 0;
				case "38/23":
					return d == 12 ? 0 : d == 16 ? 116.6 : 0;
				case "41/22":
					return d == 12 ? 21.4 : d == 16 ? 54.3 : 0;
				case "53/34":
					return d == 16 ? 116.6 : d == 20 ? 227.2 : 0;
				case "64/44":
					return d == 20 ? 227.2 : d == 24 ? 218.7 : 0;
				}
			}
			return 0;
		}
	
		/// <summary>
		/// Returns the limit in kN only when all three horizontal components are below 0.001 kN;
		/// diameters 9, 11 or unlisted, or any horizontal load, give 0.
		/// </summary>
		public double GetzulFFR (IPosition position, IBolt bolt, ICharacteristicLoad load) {
			_FireResistance = position.FireProtection.FireResistance;
			if (load.Nxd [Pointload.kN] < 0.001 && load.Nxkg [Pointload.kN] < 0.001 && load.Nxkq [Pointload.kN] < 0.001) {
				switch ((int)Math.Round (bolt.Geometry.Diameter [Linear.mm], 0)){
				case 9: 
				case 11:
					break;
				case 8:
					// Diameter 8 gets the lower limit 0.5 only for F90; any other fire resistance
					// gives 0.7.
					if (position.FireProtection.FireResistance == EFireResistance.F90) {
						return 0.5;
					} else {
						return 0.7;
					}
				case 10:
					return 1.3;
				case 12:
					return 1.8;
				case 16:
					return 4.0;
				case 20:
					return 4.0;
				}
			} 
			return 0;
		}
	}
}
