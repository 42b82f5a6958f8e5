/*
 * Holds one measurement value with a fixed property name and raises PropertyChanging and
 * PropertyChanged, through the NotifyPropertyChanged base, when a write changes it. Every setter,
 * whether by SI value, unit, unit symbol or a shortcut such as mm, ends in the ValueSI setter or
 * the unit indexer. Both of these compare first, then fire Changing, write, and fire Changed with
 * the old and new values; equal writes raise nothing. Reads and most ToString overloads pass
 * through to the wrapped value.
 */
using SellaVia.Measurement;
using System;
using System.Diagnostics;
using System.Linq.Expressions;

namespace VALDEZO.Contracts
{
    /// <summary>
    /// Kapselt ein <see cref="MeasurementBase"/> zusammen mit dem Namen der Eigenschaft
    /// </summary>
    [Serializable, DebuggerDisplay("{m_value}")]
    public class MeasurementProperty<MeasurementType> : NotifyPropertyChanged, IMeasurementProperty<MeasurementType>
                                                      where MeasurementType : MeasurementBase, new()
    {
        #region Fields

        private MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> m_value = null;

        /// <summary>
        /// Name put into every event raised here, whichever member was written.
        /// </summary>
        private string propertyName = string.Empty;

        #endregion Fields

        #region Ctor

        public MeasurementProperty(string propertyName)
        {
            this.propertyName = propertyName;
            // Casts through object, so MeasurementType must derive from
            // MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> or construction
            // throws InvalidCastException; the start value is whatever the parameterless
            // constructor gives.
            m_value = (MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>)(object)new MeasurementType();
        }

        #endregion Ctor

        #region Properties

        public double ValueSI
        {
            get
            {
                return m_value.ValueSI;
            }

            set
            {
                // Exact double comparison: writing 1.0 over 1.0 raises nothing, while writing
                // 1.0000001 over 1.0 raises both events.
                if (value != m_value.ValueSI)
                {
                    firePropertyChanging(propertyName);
                    double oldValue = m_value.ValueSI;
                    double newValue = value;

                    m_value.ValueSI = value;
                    firePropertyChanged(propertyName, oldValue, newValue);
                }
            }
        }

        public double this[MeasurementUnit<MeasurementType> unit]
        {
            get
            {
                return m_value[unit];
            }

            set
            {
                if (!object.Equals(m_value[unit], value))
                {
                    firePropertyChanging(propertyName);
                    // Old and new values are reported in the unit written, not in SI; for example,
                    // a write through mm reports millimetres.
                    double oldValue = m_value[unit];
                    double newValue = value;

                    m_value[unit] = value;
                    firePropertyChanged(propertyName, oldValue, newValue);
                }
            }
        }

        public double this[string unitSymbol]
        {
            get { return this[MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>.GetUnit(unitSymbol)]; }
            set { this[MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>.GetUnit(unitSymbol)] = value; }
        }

        /// <summary>
        /// Each shortcut resolves its symbol on every call, whatever MeasurementType is; which
        /// symbols resolve depends on the units that measurement type defines.
        /// </summary>
        public double mm { get { return this["mm"]; } set { this["mm"] = value; } }
        public double m { get { return this["m"]; } set { this["m"] = value; } }
        public double kN { get { return this["kN"]; } set { this["kN"] = value; } }
        public double N { get { return this["N"]; } set { this["N"] = value; } }
        public double kNm { get { return this["kNm"]; } set { this["kNm"] = value; } }
        public double Value_mm { get { return mm; } set { mm = value; } }
        public double Value_m { get { return m; } set { m = value; } }
        public double Value_kN { get { return kN; } set { kN = value; } }

        #endregion Properties

        #region Methods

        public double Value(MeasurementUnit<MeasurementType> unit)
        {
            return this[unit];
        }

        public string ToString(MeasurementUnit<MeasurementType> unit)
        {
            return m_value.ToString(unit);
        }

        public string ToString(MeasurementUnit<MeasurementType> unit, bool isUnitVisible)
        {
            return m_value.ToString(unit, isUnitVisible);
        }

        /// <summary>
        /// Unlike the other overloads, this one formats here: it writes the value in unit with
        /// format under the current culture and adds a space and the symbol when isUnitVisible. For
        /// example, 12.345 with "0.0" gives "12.3 mm".
        /// </summary>
        public string ToString(MeasurementUnit<MeasurementType> unit, string format, bool isUnitVisible)
        {
            return ((double)m_value[unit]).ToString(format) + ((isUnitVisible == true) ? $" {unit.Symbol}" : string.Empty);
        }

        #endregion Methods
    }
}
