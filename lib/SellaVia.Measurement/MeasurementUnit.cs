using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// A unit of some measurement type: name, symbol and the linear conversion to the type's base
    /// unit (value in base unit = value in unit * Numerator / Denominator).
    /// </summary>
    [Serializable]
    public abstract class MeasurementUnit
    {
        private readonly string m_name;
        private readonly string m_symbol;
        private readonly double m_numerator;
        private readonly double m_denominator;

        protected MeasurementUnit(string name, string symbol, double numerator, double denominator)
        {
            m_name = name;
            m_symbol = symbol;
            m_numerator = numerator;
            m_denominator = denominator;
        }

        /// <summary>Full name of the unit, e.g. "Millimeter".</summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>Symbol shown after values, e.g. "mm".</summary>
        public string Symbol
        {
            get { return m_symbol; }
        }

        /// <summary>Converts a value in this unit to the base unit.</summary>
        public double ToBaseunit(double value)
        {
            return value * m_numerator / m_denominator;
        }

        /// <summary>Converts a value in the base unit to this unit.</summary>
        public double FromBaseunit(double value)
        {
            return value * m_denominator / m_numerator;
        }

        /// <summary>Units are equal when they are of the same unit type and have the same name.</summary>
        public override bool Equals(object obj)
        {
            MeasurementUnit other = obj as MeasurementUnit;
            return other != null && other.GetType() == GetType() && other.m_name == m_name;
        }

        public override int GetHashCode()
        {
            return m_name.GetHashCode();
        }

        public override string ToString()
        {
            return m_symbol;
        }

        public static bool operator ==(MeasurementUnit left, MeasurementUnit right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementUnit left, MeasurementUnit right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Units of distributed loads, reachable as MeasurementUnit.Distributedload.N_mm2.
        /// </summary>
        public static class Distributedload
        {
            public static MeasurementUnit<SellaVia.Measurement.Distributedload> N_mm2
            {
                get { return SellaVia.Measurement.Distributedload.N_mm2; }
            }
        }
    }
}
