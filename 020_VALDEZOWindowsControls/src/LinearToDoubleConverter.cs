/*
 * Specializes the measurement-to-number converter for Linear values and adds the reverse step,
 * building a measurement from the edited number in the configured Unit.
 */
using System;
using System.Windows;
using System.Windows.Data;

using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.ViewModel;

namespace VALDEZO.Windows.Controls
{
    [ValueConversion( typeof( Linear ), typeof( double ) )]
    internal class LinearToDoubleConverter : MeasurementToDoubleConverter<Linear>
    {
        public LinearToDoubleConverter() : base()
        {
        }

        /// <summary>
        /// Freezable clones are made through this, so returning the derived type keeps clones able
        /// to convert back.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new LinearToDoubleConverter();
        }

        public override double Convert( MeasurementBase<Linear, MeasurementUnit<Linear>> value )
        {
            return base.Convert( value );
        }

        public override MeasurementBase<Linear, MeasurementUnit<Linear>> ConvertBack( double value )
        {
            return MeasurementBase<Linear, MeasurementUnit<Linear>>.Create( value, Unit );
        }
    }
}
