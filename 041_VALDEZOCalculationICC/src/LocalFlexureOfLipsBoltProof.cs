/*
 * Holds the loads, resistances, spacings and utilization ratios for one bolt region, checked for
 * tension, shear parallel to and against the connection plane, and local lip flexure. Callers fill
 * the Pointload and Linear values through the returned objects and set the Phi and Lambda factors,
 * and the ratio properties are then computed from those inputs. Reading Beta or BetaInteraction
 * runs Refresh_BetaValues, which recomputes the interaction sums and picks between the full shear
 * Vsl and the reduced shear Vsl_red. The interaction properties BetaNV1, BetaNslVsl,
 * BetaNslVslVsl_x and BetaMsflexVslVsl_x only reflect the current inputs after Beta or
 * BetaInteraction has been read. IsSuccessful combines the spacing check with Beta against
 * ProgramProperties.MaxStressUtilization.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using System;

namespace VALDEZO.Calculation.ICC
{
	/// <summary>
	/// Nachweis eines einzelnen Schraubenbereiches.
	/// </summary>
	internal class LocalFlexureOfLipsBoltProof : ILocalFlexureOfLipsBoltProofICC
	{
		#region Fields

		private Pointload nua;
		private Pointload vua;
		private Pointload vua_x;
		private Pointload nsl;
		private Pointload vsl;
		private Pointload vsl_x;
		private Pointload vsl_red;
		private double phi_nsl;
		private double phi_vsl;
		private double phi_vsl_x;
		private double lambda_sl;

		private Linear b_ch;
		private Linear schb;
		private Linear min_ss;
		private Linear ssl;
		private Linear ssr;
		private Linear boltDiameter;
		private Linear boltDistance;
		private Linear _x;

		private bool isSeismicDesign;

		#endregion Fields

		#region Constructor

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public LocalFlexureOfLipsBoltProof(bool isSeismicDesign)
		{
			nua = Pointload.Create();
			vua = Pointload.Create();
			vua_x = Pointload.Create();

			nsl = Pointload.Create();
			vsl = Pointload.Create();
			vsl_x = Pointload.Create();
			vsl_red = Pointload.Create();

			b_ch = Linear.Create();
			schb = Linear.Create();
			min_ss = Linear.Create();
			ssl = Linear.Create();
			ssr = Linear.Create();
			boltDiameter = Linear.Create();
			boltDistance = Linear.Create();
			_x = Linear.Create();

			boltDistance[Linear.mm] = -1;
			schb[Linear.mm] = -1;
			// Side spacings start at double.MaxValue so they pass the >= comparison in
			// IsBoltDistanceSuccessful until real spacings are assigned.
			ssl.ValueSI = double.MaxValue;
			ssr.ValueSI = double.MaxValue;

			Mu_flex = PointMoment.Create();
			Phi_x_Msflex = PointMoment.Create();

			this.isSeismicDesign = isSeismicDesign;
		}

		#endregion Constructor

		internal Linear bch => b_ch;

		public double Beta
		{
			get
			{
				// Recomputed on every read, so the value always matches the current loads and
				// factors.
				Refresh_BetaValues();
				return m_Beta;
			}
		}

		public double BetaInteraction
		{
			get
			{
				Refresh_BetaValues();
				return m_BetaInteraction;
			}
		}

		/// <summary>
		/// Pointload division yields a plain ratio, e.g. Nua 10 kN with Phi 0.75, Nsl 20 kN and Psi
		/// 1 gives 10 / 15 = 0.667.
		/// </summary>
		public double BetaNsl => Math.Abs(Nua / Phi_x_Psi_x_Nsl);

		double ILocalFlexureOfLipsBoltProofICC.BetaNsl2Vsl2 => m_BetaNslVslVsl_x;

		public double BetaNslVsl => m_BetaNslVslVsl_x;

		public double BetaNslVslVsl_x => m_BetaNslVslVsl_x;

		public double BetaMsflexVslVsl_x => m_BetaMsflexVslVsl_x;

		/// <summary>
		/// Lambda_Vsl, Phi_Vsl and Vsl form the denominator and must be set before this is read.
		/// </summary>
		public double BetaVsl => Math.Abs(Vua / (lambda_sl * Phi_Vsl * Vsl));

		public double BetaVsl_x
		{
			get
			{
				// A counter-plane shear below 0.001 in SI units counts as zero, so no division by
				// Vsl_x happens when that direction is unloaded.
				if (Math.Abs(Vua_x.ValueSI) < 0.001)
					return 0;
				else
					return Math.Abs(Vua_x / (Phi_Vsl_x * Vsl_x));
			}
		}

		/// <summary>
		/// Unlike BetaVsl this keeps the sign of Vua, because it has no Math.Abs.
		/// </summary>
		public double BetaVsl_red => Vua / (lambda_sl * Phi_Vsl * Vsl_red);

		/// <summary>
		/// Rechnerischer Schraubendurchmesser.
		/// </summary>
		public Linear BoltDiameter => boltDiameter;

		public Linear BoltDistance => boltDistance;

		/// <summary>
		/// Prüft, ob die Schraubenabstände eingehalten werden.
		/// </summary>
		public bool IsBoltDistanceSuccessful => s_sl.Value(Linear.mm) >= min_s_s.Value(Linear.mm) &&
												s_sr.Value(Linear.mm) >= min_s_s.Value(Linear.mm);

		public double Lambda_Vsl { get => lambda_sl; internal set => lambda_sl = value; }

		/// <summary>
		/// Zugkraft (nicht-rissbewehrt).
		/// </summary>
		public Pointload Nsl => nsl;

		/// <summary>
		/// Bemessungszugkraft der einzelnen Schraube.
		/// </summary>
		public Pointload Nua => nua;

		/// <summary>
		/// Phi * Psi * Nsl.
		/// </summary>
		public Pointload Phi_x_Psi_x_Nsl => Phi_Nsl * Nsl * Psi_Nsl;

		/// <summary>
		/// Psi * Nsl.
		/// </summary>
		public Pointload Psi_x_Nsl => Nsl * Psi_Nsl;

		/// <summary>
		/// Abminderungsfaktor Phi_3
		/// </summary>
		public double Phi_Nsl { get => phi_nsl; internal set => phi_nsl = value; }

		public double Phi_Vsl { get => phi_vsl; internal set => phi_vsl = value; }

		public double Phi_Vsl_x { get => phi_vsl_x; internal set => phi_vsl_x = value; }

		public Pointload Phi_x_Vsl => Phi_Vsl * Vsl;

		public Pointload Phi_x_Vsl_x => Phi_Vsl_x * Vsl_x;

		public Pointload Phi_x_Vsl_red => Phi_Vsl * Vsl_red;

		/// <summary>
		/// Querkraft parallel zur Anschlussebene.
		/// </summary>
		public Pointload Vsl => vsl;

		/// <summary>
		/// Querkraft entgegengesetzt zur Anschlussebene.
		/// </summary>
		public Pointload Vsl_x => vsl_x;

		/// <summary>
		/// Querkraft (ohne Lastverzeichnung) Vsl.
		/// </summary>
		public Pointload Vsl_red => vsl_red;

		/// <summary>
		/// Bemessungsquerkraft parallel zur Anschlussebene.
		/// </summary>
		public Pointload Vua => vua;

		/// <summary>
		/// Bemessungsquerkraft entgegengesetzt zur Anschlussebene.
		/// </summary>
		public Pointload Vua_x => vua_x;

		public Linear min_s_s => min_ss;

		public Linear s_chb => schb;

		public Linear s_sl => ssl;

		public Linear s_sr => ssr;

		public Linear x => _x;

		public PointMoment Mu_flex { get; private set; }

		public PointMoment Phi_x_Msflex { get; private set; }

		/// <summary>
		/// Returns 0 when there is no tension, no flexure moment or no flexure resistance, which
		/// also avoids dividing by a zero resistance.
		/// </summary>
		public double BetaMuflexMsflex =>
			Nua.ValueSI == 0 || Mu_flex.ValueSI == 0 || Phi_x_Msflex.ValueSI == 0 ?
				0 :
				Mu_flex / Phi_x_Msflex;

		double ILocalFlexureOfLipsBoltProofICC.BetaMuflexMsflex2_VuaVsl2 => m_BetaMsflexVslVsl_x;

		double ILocalFlexureOfLipsBoltProofICC.BetaMuflexMsflex_VuaVsl => m_BetaMsflexVslVsl_x;

		public double BetaVsl_1 => BetaVsl;

		public double BetaVsl_2 => BetaVsl_red;

		public double BetaNV1 { get; private set; }

		public double BetaMsflexV1 { get; private set; }

		public double ExponentAlpha_V1 { get; private set; }

		public double BetaNV2 { get; private set; }

		public double BetaMsflexV2 { get; private set; }

		public double ExponentAlpha_V2 { get; private set; }

		public bool IsSuccessful => IsBoltDistanceSuccessful && Beta < ProgramProperties.MaxStressUtilization;

		public double ExponentAlpha => m_ExponentAlpha;

		/// <summary>
		/// Psi_3
		/// </summary>
		public double Psi_Nsl { get; set; }


		private double m_ExponentAlpha;
		private double m_BetaNslVslVsl_x;
		private double m_BetaMsflexVslVsl_x;
		private double m_Beta;
		private double m_BetaInteraction;

		/// <summary>
		/// Exponent alpha is 2 when Vsl does not exceed Nsl by at least 0.0001 in SI units,
		/// otherwise 1; variant 1 uses the full shear Vsl and variant 2 the reduced shear Vsl_red.
		/// The shear against the plane always enters squared.
		/// </summary>
		private void Refresh_BetaValues()
		{
			//Ausnutzungsgrad
			ExponentAlpha_V1 = Vsl.ValueSI - Nsl.ValueSI < 0.0001 ? 2 : 1;
			// Example with alpha 2: BetaNsl 0.5, BetaVsl 0.6 and BetaVsl_x 0 give 0.25 + 0.36 + 0
			// = 0.61.
			BetaNV1 = Math.Pow(BetaNsl, ExponentAlpha_V1) +
							  Math.Pow(BetaVsl_1, ExponentAlpha_V1) +
							  Math.Pow(BetaVsl_x, 2);
			BetaMsflexV1 = Math.Pow(BetaMuflexMsflex, ExponentAlpha_V1) +
								 Math.Pow(BetaVsl_1, ExponentAlpha_V1) +
								 Math.Pow(BetaVsl_x, 2);

			// Same exponent rule as variant 1, with Vsl_red compared against Nsl.
			ExponentAlpha_V2 = Vsl_red.ValueSI - Nsl.ValueSI < 0.0001 ? 2 : 1;
			BetaNV2 = Math.Pow(BetaNsl, ExponentAlpha_V2) +
								Math.Pow(BetaVsl_2, ExponentAlpha_V2) +
								Math.Pow(BetaVsl_x, 2);
			BetaMsflexV2 = Math.Pow(BetaMuflexMsflex, ExponentAlpha_V2) +
								   Math.Pow(BetaVsl_2, ExponentAlpha_V2) +
								   Math.Pow(BetaVsl_x, 2);

			// Ratios below epsilon count as unloaded when deciding whether only one load type
			// acts.
			double epsilon = 1e-4;

			// Nur Zug ODER nur Querkraft parallel ODER nur Querkraft entgegengesetzt.
			if ((BetaNsl > epsilon && BetaVsl < epsilon && BetaVsl_x < epsilon) ||
				(BetaNsl < epsilon && BetaVsl > epsilon && BetaVsl_x < epsilon) ||
				(BetaNsl < epsilon && BetaVsl < epsilon && BetaVsl_x > epsilon))
			{
				// With a single load type there is no interaction, so every interaction value is
				// zeroed and Beta is the largest single ratio.
				m_ExponentAlpha = 2;
				m_BetaNslVslVsl_x = 0;
				m_BetaMsflexVslVsl_x = 0;

				ExponentAlpha_V1 = 2;
				BetaNV1 = 0;
				BetaMsflexV1 = 0;

				ExponentAlpha_V2 = 2;
				BetaNV2 = 0;
				BetaMsflexV2 = 0;

				m_BetaInteraction = 0;
				m_Beta = Math.Max(Math.Max(BetaNsl, BetaVsl_1), BetaVsl_x);
			}
			// Falls alle Ausnutzungsgrade unter der maximalen Ausnutzung liegen.
			else if (BetaVsl_1 < ProgramProperties.MaxStressUtilization &&
					 BetaNV1 < ProgramProperties.MaxStressUtilization &&
					 BetaMsflexV1 < ProgramProperties.MaxStressUtilization)
			{
				// Variant 1 is kept only while the shear ratio and both interaction sums stay
				// below the maximum utilization; Beta is then the largest of the single ratios and
				// the interaction sums.
				m_Beta = Math.Max(Math.Max(BetaNsl, BetaVsl_1), BetaVsl_x);
				m_BetaInteraction = Math.Max(BetaNV1, BetaMsflexV1);
				m_Beta = Math.Max(m_Beta, m_BetaInteraction);

				m_BetaNslVslVsl_x = BetaNV1;
				m_BetaMsflexVslVsl_x = BetaMsflexV1;
				m_ExponentAlpha = ExponentAlpha_V1;
			}
			else
			{
				// Otherwise the reduced-shear variant 2 is used, even if its values also exceed
				// the maximum utilization.
				m_Beta = Math.Max(Math.Max(BetaNsl, BetaVsl_2), BetaVsl_x);
				m_BetaInteraction = Math.Max(BetaNV2, BetaMsflexV2);
				m_Beta = Math.Max(m_Beta, m_BetaInteraction);

				m_BetaNslVslVsl_x = BetaNV2;
				m_BetaMsflexVslVsl_x = BetaMsflexV2;
				m_ExponentAlpha = ExponentAlpha_V2;
			}
		}
	}
}
