using System;
using System.ComponentModel;

using FentaVan.WPF.Controls;

using SellaVia.Measurement;

namespace VALDEZO.ViewModel.ResultExplorer
{
	/// <summary>
	///   Stellt den Grad der Ausnutzung einer Schiene an einer Stelle bereit.
	/// </summary>
	public sealed class RailOccupancyDataViewModel : AbstractViewModel
	{
		/// <summary>
		/// Event args are cached statically so that each setter raises notifications without
		/// allocating new ones.
		/// </summary>
		private static readonly PropertyChangedEventArgs m_dxArgs = new PropertyChangedEventArgs("Dx");
		private static readonly PropertyChangedEventArgs m_dxFormatArgs = new PropertyChangedEventArgs("DxFormat");
		private static readonly PropertyChangedEventArgs m_dxUnitArgs = new PropertyChangedEventArgs("DxUnit");
		private static readonly PropertyChangedEventArgs m_occupancyArgs = new PropertyChangedEventArgs("Occupancy");

		private double m_dx;
		private string m_dxUnit = String.Empty;
		private double m_occupancy;

		/// <summary>
		///   Initialisiert eine Instanz der <see cref="RailOccupancyDataViewModel"/>-Klasse.
		/// </summary>
		public RailOccupancyDataViewModel()
		{
		}

		/// <summary>
		///   Holt oder setzt den Abstand der Abbildung zum Anfang der Schiene.
		/// </summary>
		public double Dx
		{
			get
			{
				return m_dx;
			}
			set
			{
				// Equals on the boxed doubles treats NaN as equal to NaN, so setting NaN again
				// does not raise events.
				if (!Equals(m_dx, value))
				{
					m_dx = value;
					firePropertyChangedEvent(m_dxArgs);
					// DxFormat depends on Dx, so it is notified as well so bound formatted text
					// refreshes.
					firePropertyChangedEvent(m_dxFormatArgs);
				}
			}
		}

		/// <summary>
		///   Holt den Abstand der Abbildung zum Anfang der Schiene als formatierte
		///   Zeichenfolge.
		/// </summary>
		public string DxFormat
		{
			get
			{
				// Formatting needs a unit symbol; it starts as empty, so reading before DxUnit is
				// set throws. A null DxUnit would make Trim throw instead.
				if (String.IsNullOrEmpty(m_dxUnit.Trim()))
				{
					throw new InvalidOperationException("Maßeinheit nicht gesetzt.");
				}

				// The symbol must be one Linear.GetUnit recognizes; the value is formatted in that
				// same unit.
				MeasurementUnit<Linear> dxUnit = Linear.GetUnit(m_dxUnit);
				Linear dx = Linear.Create(m_dx, dxUnit);
				return dx.ToString(dxUnit, false);
			}
		}

		/// <summary>
		///   Holt oder setzt das Kürzel der Maßeinheit des Abstands der
		///   Abbildung zum Anfang der Schiene.
		/// </summary>
		public String DxUnit
		{
			get
			{
				return m_dxUnit;
			}
			set
			{
				if (!String.Equals(m_dxUnit, value))
				{
					m_dxUnit = value;
					firePropertyChangedEvent(m_dxUnitArgs);
					// Changing the unit changes the formatted text, so DxFormat is notified too.
					firePropertyChangedEvent(m_dxFormatArgs);
				}
			}
		}

		/// <summary>
		///   Holt oder setzt den Grad der Ausnutzung der Schiene an der durch den Abstand
		///   bestimmten Stelle.
		/// </summary>
		public double Occupancy
		{
			get
			{
				return m_occupancy;
			}
			set
			{
				if (!Equals(m_occupancy, value))
				{
					m_occupancy = value;
					firePropertyChangedEvent(m_occupancyArgs);
				}
			}
		}
	} // class
} // namespace
