using System;

namespace SellaVia.Measurement
{
    /// <summary>
    /// Base of all measurements: the value is held in the base (SI) unit of the measurement type.
    /// </summary>
    [Serializable]
    public abstract class MeasurementBase
    {
        private double m_valueSI;

        /// <summary>
        /// The value in the base unit of the type (m, N, N·m, N/m², m², rad, ...).
        /// </summary>
        public double ValueSI
        {
            get { return m_valueSI; }
            set { m_valueSI = value; }
        }

        /// <summary>
        /// True when no value is set (NaN).
        /// </summary>
        public bool IsNull()
        {
            return double.IsNaN(m_valueSI);
        }
    }
}
