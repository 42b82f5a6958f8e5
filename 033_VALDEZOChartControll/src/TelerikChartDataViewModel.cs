/*
 * Holds one chart point for binding: Dx is the horizontal value, Value the vertical one, and
 * DxFormat renders Dx as text in the unit named by DxUnit. Each setter stores a value only when it
 * differs from the current one. It then raises a change notification through the base class using
 * a cached PropertyChangedEventArgs. Setting DxUnit also announces DxFormat, since that text
 * depends on the unit.
 */
using FentaVan.WPF.Controls;
using SellaVia.Measurement;
using Telerik.Windows.Controls.ChartView;

namespace VALDEZO.ChartControll
{
    public class TelerikChartDataViewModel : AbstractViewModel
    {
		#region constructor

		public TelerikChartDataViewModel()
		{

		}
        #endregion


        #region properties

        private double m_dx;
        /// <summary>
        /// Static, so every instance and every notification reuses the same args object.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_dxArgs = new System.ComponentModel.PropertyChangedEventArgs(nameof(Dx));

        /// <summary>
        /// Gets/sets <see cref="double"/> Dx
        /// </summary>
        public double Dx
        {
            set
            {
                // object.Equals on doubles treats NaN as equal to NaN, so assigning NaN twice
                // raises only one notification.
                if (!object.Equals(this.m_dx, value))
                {
                    this.m_dx = value;
                    base.firePropertyChangedEvent(TelerikChartDataViewModel.m_dxArgs);
                }
            }

            get
            {
                return this.m_dx;
            }
        }

        string m_dxUnit = string.Empty;
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_dxFormatArgs = new System.ComponentModel.PropertyChangedEventArgs(nameof(DxFormat));

        public string DxFormat
        {
            get
            {
                // The unit starts empty, so reading DxFormat before DxUnit holds a non-blank name
                // throws InvalidOperationException.
                if (string.IsNullOrEmpty(m_dxUnit.Trim()))
                {
                    throw new System.InvalidOperationException("Maßeinheit nicht gesetzt.");
                }

                // Looks up the unit by its name, builds a linear measurement of m_dx in it, and
                // formats that measurement in the same unit.
                var unit = MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnit(m_dxUnit);
                return (MeasurementBase < Linear, MeasurementUnit < Linear >>.Create(m_dx, unit)).ToString(unit, false);
            }
        }

        private string m_yAxis = string.Empty;
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_yAxisArgs = new System.ComponentModel.PropertyChangedEventArgs(nameof(YAxis));
        public string YAxis => "Y Acchse";
        


        /// <summary>
        /// Gets/sets <see cref="string"/> DxUnit
        /// </summary>
        public string DxUnit
        {
            set
            {
                // Uses an ordinal comparison, and a change raises both DxUnit and DxFormat.
                if(!string.Equals(this.m_dxUnit, value))
                {
                    this.m_dxUnit = value;
                    base.firePropertyChangedEvent(TelerikChartDataViewModel.m_dxUnitArgs);
                    base.firePropertyChangedEvent(TelerikChartDataViewModel.m_dxFormatArgs);
                }                
            }

            get
            {
                return this.m_dxUnit;
            }
        }

        /// <summary>
        /// Declared after its use in the DxUnit setter; static fields are initialized before any
        /// instance exists, so the setter never sees it null.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_dxUnitArgs = new System.ComponentModel.PropertyChangedEventArgs(nameof(DxUnit));
        private double m_value;
        private static readonly System.ComponentModel.PropertyChangedEventArgs m_valueArgs = new System.ComponentModel.PropertyChangedEventArgs(nameof(Value));

        /// <summary>
        /// Gets/sets <see cref="double"/> Value
        /// </summary>
        public double Value
        {
            set
            {
                if (!object.Equals(this.m_value, value))
                {
                    this.m_value = value;
                    base.firePropertyChangedEvent(TelerikChartDataViewModel.m_valueArgs);
                }
            }

            get
            {
                return this.m_value;
            }
        }
        #endregion
    }
}
