using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SellaVia.Measurement
{
    /// <summary>
    /// A measurement of type <typeparamref name="TMeasure"/> with units <typeparamref name="TUnit"/>:
    /// reading and writing in a unit, conversion, arithmetic, comparison and formatting. The value
    /// is kept in the base unit (<see cref="MeasurementBase.ValueSI"/>).
    /// </summary>
    [Serializable]
    public abstract class MeasurementBase<TMeasure, TUnit> : MeasurementBase, IComparable
        where TMeasure : MeasurementBase, new()
        where TUnit : MeasurementUnit<TMeasure>
    {
        /// <summary>Format used by ToString(unit) when no format is given.</summary>
        public const string DefaultFormat = "0.##";

        protected MeasurementBase()
        {
        }

        protected MeasurementBase(double value, TUnit unit)
        {
            ValueSI = unit.ToBaseunit(value);
        }

        #region Units

        /// <summary>
        /// The units of <typeparamref name="TMeasure"/> are static members of that class; this runs
        /// its static initialisation so that they are registered.
        /// </summary>
        private static void ensureUnits()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TMeasure).TypeHandle);
        }

        /// <summary>All units of the measurement type, in the order they are declared.</summary>
        public static TUnit[] GetUnits()
        {
            ensureUnits();
            lock (MeasurementUnit<TMeasure>.Units)
            {
                return MeasurementUnit<TMeasure>.Units.OfType<TUnit>().ToArray();
            }
        }

        /// <summary>The symbols of all units of the measurement type.</summary>
        public static string[] GetUnitSymbols()
        {
            return GetUnits().Select(n => n.Symbol).ToArray();
        }

        /// <summary>The unit with the given symbol, or null when there is none.</summary>
        public static TUnit GetUnit(string symbol)
        {
            return GetUnits().FirstOrDefault(n => n.Symbol == symbol);
        }

        /// <summary>Converts <paramref name="value"/> from one unit into another.</summary>
        public static double Convert(double value, TUnit fromUnit, TUnit toUnit)
        {
            return toUnit.FromBaseunit(fromUnit.ToBaseunit(value));
        }

        #endregion

        #region Create

        /// <summary>Creates a measurement with the value 0.</summary>
        public static TMeasure Create()
        {
            return new TMeasure();
        }

        /// <summary>Creates a measurement with the value given in the base unit.</summary>
        public static TMeasure Create(double valueSI)
        {
            TMeasure result = new TMeasure();
            result.ValueSI = valueSI;
            return result;
        }

        /// <summary>Creates a measurement with the value given in <paramref name="unit"/>.</summary>
        public static TMeasure Create(double value, TUnit unit)
        {
            return Create(unit.ToBaseunit(value));
        }

        /// <summary>Creates a measurement with the value given in <paramref name="unit"/>.</summary>
        public static TMeasure CreateInUnit(double value, TUnit unit)
        {
            return Create(value, unit);
        }

        #endregion

        #region Value in a unit

        /// <summary>The value expressed in <paramref name="unit"/>.</summary>
        public double this[TUnit unit]
        {
            get { return unit.FromBaseunit(ValueSI); }
            set { ValueSI = unit.ToBaseunit(value); }
        }

        /// <summary>The value expressed in <paramref name="unit"/>.</summary>
        public double Value(TUnit unit)
        {
            return this[unit];
        }

        /// <summary>Sets the value given in <paramref name="unit"/>.</summary>
        public void Value(TUnit unit, double value)
        {
            this[unit] = value;
        }

        /// <summary>The value expressed in <paramref name="unit"/>.</summary>
        public double get_Value(TUnit unit)
        {
            return this[unit];
        }

        /// <summary>Sets the value given in <paramref name="unit"/>.</summary>
        public void set_Value(TUnit unit, double value)
        {
            this[unit] = value;
        }

        /// <summary>The value expressed in the unit with the symbol <paramref name="unitSymbol"/>.</summary>
        public double Value(string unitSymbol)
        {
            return this[GetUnit(unitSymbol)];
        }

        /// <summary>The value expressed in the unit with the symbol <paramref name="unitSymbol"/>.</summary>
        public double get_Value(string unitSymbol)
        {
            return this[GetUnit(unitSymbol)];
        }

        /// <summary>The value expressed in <paramref name="unit"/>.</summary>
        public double getValue(TUnit unit)
        {
            return this[unit];
        }

        /// <summary>Sets the value given in <paramref name="unit"/>.</summary>
        public void setValue(TUnit unit, double value)
        {
            this[unit] = value;
        }

        /// <summary>The value expressed in <paramref name="unit"/>.</summary>
        public double ValueInUnit(TUnit unit)
        {
            return this[unit];
        }

        #endregion

        #region Formatting

        /// <summary>The value in <paramref name="unit"/> with the default format, followed by the unit symbol.</summary>
        public string ToString(TUnit unit)
        {
            return ToString(unit, DefaultFormat, true);
        }

        /// <summary>The value in <paramref name="unit"/> with the default format, with or without the unit symbol.</summary>
        public string ToString(TUnit unit, bool withSymbol)
        {
            return ToString(unit, DefaultFormat, withSymbol);
        }

        /// <summary>The value in <paramref name="unit"/> with the given .NET number format, without the unit symbol.</summary>
        public string ToString(TUnit unit, string format)
        {
            return ToString(unit, format, false);
        }

        /// <summary>
        /// The value in <paramref name="unit"/> with the given .NET number format (current culture);
        /// the symbol follows after one space when <paramref name="withSymbol"/> is true.
        /// </summary>
        public string ToString(TUnit unit, string format, bool withSymbol)
        {
            string text = this[unit].ToString(format, CultureInfo.CurrentCulture);
            return withSymbol ? text + " " + unit.Symbol : text;
        }

        /// <summary>The value in the first unit of the type, followed by its symbol.</summary>
        public override string ToString()
        {
            TUnit[] units = GetUnits();
            return units.Length > 0 ? ToString(units[0]) : ValueSI.ToString(CultureInfo.CurrentCulture);
        }

        #endregion

        #region Equality and comparison

        /// <summary>Equal when of the same type with the same base value.</summary>
        public override bool Equals(object obj)
        {
            MeasurementBase other = obj as MeasurementBase;
            return other != null && other.GetType() == GetType() && ValueSI.Equals(other.ValueSI);
        }

        public override int GetHashCode()
        {
            return ValueSI.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return ValueSI.CompareTo(((MeasurementBase)obj).ValueSI);
        }

        public static bool operator ==(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return !Equals(left, right);
        }

        public static bool operator <(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return left.ValueSI < right.ValueSI;
        }

        public static bool operator >(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return left.ValueSI > right.ValueSI;
        }

        public static bool operator <=(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return left.ValueSI <= right.ValueSI;
        }

        public static bool operator >=(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return left.ValueSI >= right.ValueSI;
        }

        #endregion

        #region Arithmetic

        public static TMeasure operator +(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return Create(left.ValueSI + right.ValueSI);
        }

        public static TMeasure operator -(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return Create(left.ValueSI - right.ValueSI);
        }

        public static TMeasure operator -(MeasurementBase<TMeasure, TUnit> value)
        {
            return Create(-value.ValueSI);
        }

        public static TMeasure operator *(MeasurementBase<TMeasure, TUnit> left, double right)
        {
            return Create(left.ValueSI * right);
        }

        public static TMeasure operator *(double left, MeasurementBase<TMeasure, TUnit> right)
        {
            return Create(left * right.ValueSI);
        }

        public static TMeasure operator /(MeasurementBase<TMeasure, TUnit> left, double right)
        {
            return Create(left.ValueSI / right);
        }

        /// <summary>The ratio of two measurements of the same type.</summary>
        public static double operator /(MeasurementBase<TMeasure, TUnit> left, MeasurementBase<TMeasure, TUnit> right)
        {
            return left.ValueSI / right.ValueSI;
        }

        #endregion
    }
}
