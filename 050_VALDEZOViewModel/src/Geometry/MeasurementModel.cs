/*
 * Observable holder for the linear unit settings that the geometry inputs format with: the unit
 * object, its bracketed label, the number of decimal digits and a rounding value.
 * MeasurementController fills it. Each setter raises PropertyChanged only when the new value
 * differs, using cached event args.
 */
using FentaVan.WPF.Controls;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VALDEZO.ViewModel.Geometry
{
    public class MeasurementModel : AbstractViewModel
    {
        private static readonly PropertyChangedEventArgs m_unitArgs = new PropertyChangedEventArgs(nameof(Unit));
        private static readonly PropertyChangedEventArgs m_displayUnitArgs = new PropertyChangedEventArgs(nameof(DisplayUnit));
        private static readonly PropertyChangedEventArgs m_digitsArgs = new PropertyChangedEventArgs(nameof(Digits));
        private static readonly PropertyChangedEventArgs m_roundingValueArgs = new PropertyChangedEventArgs(nameof(RoundingValue));
        /// <summary>
        /// Unit starts null, DisplayUnit empty, Digits 0 and RoundingValue 1.0 until
        /// MeasurementController's first update.
        /// </summary>
        private SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Linear> m_unit;
        private int m_digits;
        private string m_displayUnit = string.Empty;
        private double m_roundingValue = 1.0;

        public MeasurementModel()
        {
        }

        public SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Linear> Unit
        {
            get { return m_unit; }
            set
            {
                // Unit is compared with object.Equals, so whether a different instance of the same
                // unit raises an event depends on how MeasurementUnit overrides Equals.
                if (!Equals(m_unit, value))
                {
                    m_unit = value;
                    firePropertyChangedEvent(m_unitArgs);
                }
            }
        }

        public string DisplayUnit
        {
            get { return m_displayUnit; }
            set
            {
                if (!Equals(m_displayUnit, value))
                {
                    m_displayUnit = value;
                    firePropertyChangedEvent(m_displayUnitArgs);
                }
            }
        }

        public int Digits
        {
            get { return m_digits; }
            set
            {
                if (!Equals(m_digits, value))
                {
                    m_digits = value;
                    firePropertyChangedEvent(m_digitsArgs);
                }
            }
        }

        public double RoundingValue
        {
            get { return m_roundingValue; }
            set
            {
                // Boxed double comparison treats NaN as equal to NaN, so assigning NaN twice
                // raises one event.
                if (!Equals(m_roundingValue, value))
                {
                    m_roundingValue = value;
                    firePropertyChangedEvent(m_roundingValueArgs);
                }
            }
        }
    }
}
