using System;
using System.Collections.Generic;

namespace SellaVia.Measurement
{
    /// <summary>
    /// A unit of the measurement type <typeparamref name="T"/>. Every unit created registers itself
    /// in the list of units of its type (see <see cref="MeasurementBase{TMeasure, TUnit}.GetUnits"/>).
    /// </summary>
    [Serializable]
    public class MeasurementUnit<T> : MeasurementUnit
        where T : MeasurementBase
    {
        private static readonly List<MeasurementUnit<T>> s_units = new List<MeasurementUnit<T>>();

        /// <summary>
        /// Creates a unit where one unit equals <paramref name="numerator"/> / <paramref name="denominator"/>
        /// base units.
        /// </summary>
        public MeasurementUnit(string name, string symbol, double numerator, double denominator)
            : base(name, symbol, numerator, denominator)
        {
            lock (s_units)
            {
                s_units.Add(this);
            }
        }

        /// <summary>
        /// Registered units in the order of their creation.
        /// </summary>
        internal static List<MeasurementUnit<T>> Units
        {
            get { return s_units; }
        }

        /// <summary>Converts a value in this unit into <paramref name="targetUnit"/>.</summary>
        public double Convert(double value, MeasurementUnit<T> targetUnit)
        {
            return targetUnit.FromBaseunit(ToBaseunit(value));
        }

        /// <summary>Creates a measurement with the value given in this unit.</summary>
        public T Create(double value)
        {
            T result = Activator.CreateInstance<T>();
            result.ValueSI = ToBaseunit(value);
            return result;
        }
    }
}
