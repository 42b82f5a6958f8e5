/*
 * Formats a double for display, rounded to Digit decimal places with the current UI culture's
 * number format, and parses edited text back through MeasurementConverter using Unit. Unit and
 * Digit are dependency properties, so they can be bound or set in XAML; their change callbacks do
 * nothing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls
{
    [ValueConversion( typeof( double ), typeof( string ) )]
    internal class DoubleToStringConverter : AFreezableValueConverter
    {
        public static readonly DependencyProperty UnitProperty = Register<MeasurementUnit<Linear>, DoubleToStringConverter>
            ( "Unit", null, ( obj, e )  =>
            {
            } );

        /// <summary>
        /// Digit defaults to 0 and must stay between 0 and 15, the range Math.Round accepts for
        /// decimal places.
        /// </summary>
        public static readonly DependencyProperty DigitProperty = Register<int, DoubleToStringConverter>
            ( "Digit", 0, ( obj, e )  =>
            {
            } );

        #region creator

        public DoubleToStringConverter()
        {
        }

        #endregion creator

        #region protected

        public MeasurementUnit<Linear> Unit
        {
            [DebuggerStepThrough]
            get
            {
                return (MeasurementUnit<Linear>)GetValue( UnitProperty );
            }

            [DebuggerStepThrough]
            set
            {
                SetValue( UnitProperty, value );
            }
        }

        public int Digit
        {
            [DebuggerStepThrough]
            get
            {
                return (int)GetValue( DigitProperty );
            }

            [DebuggerStepThrough]
            set
            {
                SetValue( DigitProperty, value );
            }
        }

        public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if ( value is double )
            {
                // Midpoints round to even, so with Digit 0 a value of 2.5 shows "2" and 3.5 shows
                // "4"; the culture argument is ignored in favour of CurrentUICulture.
                return Math.Round( (double)value, Digit, MidpointRounding.ToEven ).ToString( CultureInfo.CurrentUICulture.NumberFormat );
            }

            // Anything that is not a double, including null, displays as an empty string.
            return string.Empty;
        }

        public override object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if ( value is string )
            {
                var res = 0d;

                if ( MeasurementConverter.TryParse( (string)value, Unit, out res ) )
                {
                    return res;
                }
            }

            // Non-string input and text that fails to parse both yield 0 instead of signalling an
            // error.
            return 0d;
        }

        #endregion protected
    }
}
