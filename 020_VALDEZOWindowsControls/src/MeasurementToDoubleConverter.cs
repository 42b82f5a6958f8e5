/*
 * Shows a measurement as a plain number in the unit held by the Unit dependency property, for
 * example to bind it to a numeric field. The object-level Convert and ConvertBack check the input
 * type and that Unit is set, then delegate to the typed virtual overloads; otherwise they return
 * DependencyProperty.UnsetValue so the binding falls back instead of failing. Writing back needs a
 * subclass, because the typed ConvertBack here throws.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;

using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls
{
    [ValueConversion( typeof( MeasurementBase ), typeof( double ) )]
    internal class MeasurementToDoubleConverter<T> : AFreezableValueConverter where T : MeasurementBase, new()
    {
        public static readonly DependencyProperty UnitProperty = Register<MeasurementUnit<T>, MeasurementToDoubleConverter<T>>
            ( "Unit", null, ( obj, e )  =>
            {
            } );

        public MeasurementToDoubleConverter()
        {
        }

        public MeasurementUnit<T> Unit
        {
            [DebuggerStepThrough]
            get
            {
                return (MeasurementUnit<T>)GetValue( UnitProperty );
            }

            [DebuggerStepThrough]
            set
            {
                SetValue( UnitProperty, value );
            }
        }

        public override object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if ( value != null && value is MeasurementBase<T, MeasurementUnit<T>> && Unit != null )
            {
                return Convert( (MeasurementBase<T, MeasurementUnit<T>>)value );
            }

            return DependencyProperty.UnsetValue;
        }

        public override object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if ( value is double && Unit != null )
            {
                return ConvertBack( (double)value );
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Freezable creates fresh instances through this when cloning, so each concrete subclass
        /// overrides it to return its own type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new MeasurementToDoubleConverter<T>();
        }

        public virtual double Convert( MeasurementBase<T, MeasurementUnit<T>> value )
        {
            // The number is the measurement expressed in Unit; the object-level Convert reaches
            // this only after Unit has been checked non-null.
            return value.Value( Unit );
        }

        public virtual MeasurementBase<T, MeasurementUnit<T>> ConvertBack( double value )
        {
            throw new NotSupportedException();
        }
    }
}
