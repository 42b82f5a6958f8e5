/*
 * Extends the common rail occupancy rate with settable ICC ratios for tension, shear and their
 * interactions. The seismic design flag is fixed when the object is constructed.
 */
using VALDEZO.Calculation.Common;
using VALDEZO.Contracts;

namespace VALDEZO.Calculation.ICC
{
	internal class RailOccupancyRateICC : RailOccupancyRate, IRailOccupancyRateICC
	{
		/// <summary>
		/// Erstellt eine neue Instanz der RailOccupancyRateICC-Klasse.
		/// </summary>
		/// <param name="isSeismicDesign">Ist Erdbebenzulassung.</param>
		public RailOccupancyRateICC(bool isSeismicDesign)
		{
			// The setter is private, so only this constructor sets the seismic flag.
			IsSeismicDesign = isSeismicDesign;
		}

		public double Beta_N_p { get; set; }

		public double Beta_N_sc { get; set; }

		public double Beta_N_sa { get; set; }

		public double Beta_N_cb { get; set; }

		public double Beta_N_sb { get; set; }

		public double Beta_N_sb90 { get; set; }

		public double Beta_V_cp { get; set; }

		public double Beta_V_sc { get; set; }

		public double Beta_V_sa { get; set; }

		public double Beta_V_cb { get; set; }

		public double Beta_V_cb90 { get; set; }

		public double Beta_NsaNsc_VsaVsc_VsaxVscxInteraction { get; set; }

		public double Beta_Nnc_Vncy_VncxInteraction { get; set; }

		public bool IsSeismicDesign { get; private set; }
	}
}
