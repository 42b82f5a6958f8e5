/*
 * Presents one measured quantity in four synchronized forms: the model's SI value, a local SI
 * copy, the value in the selected unit, and the editable text. configureBindings chains them as
 * Model.ValueSI, ValueSI, ValueUnit and then ValueInput. Unit conversion sits between the SI value
 * and the unit value, and number formatting sits between the unit value and the text. Changes to
 * Unit or NumberFormat push a recomputed ValueUnit or ValueInput one way. Digits, when set, rounds
 * values on their way back to SI, and each setter raises PropertyChanged only on a real change,
 * using cached event args.
 */
using FentaVan.Bindings;
using FentaVan.Windows.ViewModels;
using FentaVan.WPF.Controls;
using SellaVia.Measurement;
using SellaVia.WPF.Controlls;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FentaVan.Extensions;

namespace VALDEZO.ViewModel
{
    public class MeasurementViewModel : AbstractBindableViewModel
	{
        /// <summary>
        /// Event args are built once per property and reused by every setter instead of being
        /// allocated on each change.
        /// </summary>
        private readonly static PropertyChangedEventArgs m_modelArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.Model);
        private readonly static PropertyChangedEventArgs m_unitArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.Unit);
        private readonly static PropertyChangedEventArgs m_symbolArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.Symbol);
        private readonly static PropertyChangedEventArgs m_valueSIArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.ValueSI);
        private readonly static PropertyChangedEventArgs m_valueUnitArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.ValueUnit);
        private readonly static PropertyChangedEventArgs m_valueInputArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.ValueInput);
        private readonly static PropertyChangedEventArgs m_valueTypeArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.ValueType);
        private readonly static PropertyChangedEventArgs m_numberFormatArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.NumberFormat);
        private readonly static PropertyChangedEventArgs m_digitsArgs = EventExtensions.CreatePropertyChangedArgs<MeasurementViewModel>(o => o.Digits);

        /// <summary>
        /// NaN marks a value that has not been computed yet; ValueSI and ValueUnit start there
        /// until a binding supplies a number.
        /// </summary>
        private const double UNSET_VALUE = double.NaN;
        private Contracts.IMeasurementProperty m_model = null;
        private MeasurementUnit m_unit = null;
        private string m_symbol = null;
        private double m_valueSI = UNSET_VALUE;
        private double m_valueUnit = UNSET_VALUE;
        private string m_valueInput = null;
        private string m_numberFormat = null;
        private int? m_digits = null;
        private ValueTypeOf m_valueType = ValueTypeOf.POSITIVE_DECIMAL;
        /// <summary>
        /// True only while ValueUnit raises its change event; ConvertTextToScalarUnit reads it to
        /// tell text being rewritten from a new ValueUnit apart from text the user typed.
        /// </summary>
        private bool m_isValueUnitChanging = false;

        public MeasurementViewModel()
        {
            configureBindings();
        }

        /// <summary>
        /// The model is stored before configureBindings runs, so the bindings are set up with a
        /// model already in place; the parameterless constructor leaves Model null.
        /// </summary>
        public MeasurementViewModel(Contracts.IMeasurementProperty property)
        {
            m_model = GuardExtensions
                .ThrowIfNull(() => property);
            configureBindings();
        }

        public Contracts.IMeasurementProperty Model 
        { 
            get => m_model; 
            set
            {
                if (m_model != value)
                {
                    m_model = value;
                    firePropertyChangedEvent(m_modelArgs);
                }
            } 
        }

        public MeasurementUnit Unit
        { 
            get => m_unit;
            set
            {
                if (m_unit != value)
                {
                    m_unit = value;
                    firePropertyChangedEvent(m_unitArgs);
                }
            }
        }

        public string Symbol
        {
            get => m_symbol;
            set
            {
                if (!String.Equals(m_symbol, value))
                {
                    m_symbol = value;
                    firePropertyChangedEvent(m_symbolArgs);
                }
            }
        }

        public double ValueSI 
        {
            get => m_valueSI;
            set
            {
                // Object.Equals on the boxed doubles treats NaN as equal to NaN, so assigning NaN
                // while the value is already unset raises no event, whereas a != test would fire
                // on every such assignment.
                if (!Object.Equals(m_valueSI, value))
                {
                    m_valueSI = value;
                    firePropertyChangedEvent(m_valueSIArgs);
                }
            }
        }

        public double ValueUnit
        {
            get => m_valueUnit;
            set
            {
                if (!Object.Equals(m_valueUnit, value))
                {
                    // The flag brackets the notification so that anything the event triggers
                    // synchronously, such as the text binding parsing ValueInput back, runs with
                    // it set.
                    m_isValueUnitChanging = true;
                    m_valueUnit = value;
                    firePropertyChangedEvent(m_valueUnitArgs);
                    m_isValueUnitChanging = false;
                }
            }
        }

        public string ValueInput 
        {
            get => m_valueInput;
            set
            {
                if (!String.Equals(m_valueInput, value))
                {
                    m_valueInput = value;
                    firePropertyChangedEvent(m_valueInputArgs);
                }
            }
        }

        public ValueTypeOf ValueType
        {
            get => m_valueType;
            set
            {
                if (!Object.Equals(m_valueType, value))
                {
                    m_valueType = value;
                    firePropertyChangedEvent(m_valueTypeArgs);
                }
            }
        }

        public string NumberFormat
        {
            get => m_numberFormat;
            set
            {
                if (!String.Equals(m_numberFormat, value))
                {
                    m_numberFormat = value;
                    firePropertyChangedEvent(m_numberFormatArgs);
                }
            }
        }

        public int? Digits
        {
            get => m_digits;
            set
            {
                if (!Object.Equals(m_digits, value))
                {
                    m_digits = value;
                    firePropertyChangedEvent(m_digitsArgs);
                }
            }
        }

        private void configureBindings()
        {
            // Head of the chain: the model's SI value and the local SI copy are kept in step in
            // both directions, and every later link derives from ValueSI.
            m_bindings.AddTwoWay(() => Model.ValueSI, () => ValueSI, 0.0);

            // SI to unit value goes through ConvertValueSiToScalarValue, and the way back goes
            // through ConvertScalarValueToValueSi, which also rounds to Digits; both yield NaN
            // while Unit is null.
            m_bindings.AddTwoWay(
                () => ValueSI,
                () => ValueUnit,
                v => ConvertValueSiToScalarValue(v, Unit),
                v => ConvertScalarValueToValueSi(v, Unit),
                0.0);

            // When Unit changes, ValueUnit is recomputed from the unchanged ValueSI, so switching
            // unit changes the shown number but not the stored quantity; with no Model it becomes
            // NaN.
            m_bindings.AddOneWay(
                () => Unit,
                () => ValueUnit,
                unit => Model == null ? Double.NaN : ConvertValueSiToScalarValue(ValueSI, unit),
                0.0);

            // Toward the text, the value is formatted with NumberFormat; parsing back goes through
            // ConvertTextToScalarUnit, which rounds only during real user edits.
            m_bindings.AddTwoWay(
                () => ValueUnit,
                () => ValueInput,
                v => ConvertScalarUnitToText(v, NumberFormat),
                ConvertTextToScalarUnit);


            // A new format re-renders the current ValueUnit without touching either numeric value.
            m_bindings.AddOneWay(
                () => NumberFormat,
                () => ValueInput,
                f => ConvertScalarUnitToText(ValueUnit, f));
        }

        protected virtual double ConvertValueSiToScalarValue(double value, MeasurementUnit unit)
        {
            if (unit == null)
            {
                return Double.NaN;
            }
            return Unit.FromBaseunit(value);
        }

        protected virtual double ConvertScalarValueToValueSi(double value, MeasurementUnit unit)
        {
            if (unit == null)
            {
                return Double.NaN;
            }
            var retVal = Unit.ToBaseunit(value);
            // Rounding happens on the SI value with banker's rounding: with Digits 2, an SI result
            // of 0.125 becomes 0.12, and with Digits 0, 2.5 becomes 2.
            if (Digits.HasValue)
            {
                retVal = Math.Round(retVal, Digits.Value, MidpointRounding.ToEven);
            }
            return retVal;
        }

        protected virtual string  ConvertScalarUnitToText(double value, string format)
        {
            // A blank or whitespace format falls back to the default ToString, which gives the
            // culture's NaN symbol for an unset value; both forms use the current culture.
            return string.IsNullOrWhiteSpace(format) ? value.ToString() : value.ToString(format);
        }

        protected virtual double ConvertTextToScalarUnit(string value)
        {
            // Parsing uses the current culture; text that does not parse, including null or empty
            // text, yields 0 rather than NaN.
            if (Double.TryParse(value, out double retVal))
            {                
                if (m_isValueUnitChanging) // Ziel: Das Ausgangsniveau der Eingabe wahren. Problem Runden im Editfield --> Lösung: Währrend des Setzen der Ausgabe keine Rundung, nur im eigentlichen Editvorgang.
                {
                    // Returning the current ValueUnit makes the parse a no-op, so rewriting the
                    // text from a new ValueUnit cannot feed a re-parsed, possibly rounded, number
                    // back.
                    return ValueUnit;
                }
                TryRoundScalarValue(ref retVal);
                return retVal;
            }
            return 0;
        }

        protected virtual bool TryRoundScalarValue(ref double value)
        {
            // Rounds through the base unit so that Digits always counts decimals of the SI value;
            // returns false and leaves value untouched when Digits or Unit is missing. Example,
            // for a unit whose ToBaseunit divides by 1000 and Digits 4: 12.36 becomes 0.01236,
            // rounds to 0.0124, and FromBaseunit gives back about 12.4.
            if (Digits.HasValue && Unit != null)
            {
                // Basiseinheitswert in ganze Zahl in Bezug zur Dezimalstelle verschieben. Diesen runden. {und alles hinter der Komma auf 0 setzen}. Basiseinheitswert in Bezug zur Dezimalstelle verschieben. Zurueckrechnen auf Anzeigeeinheitswert
                var valueBase = Unit.ToBaseunit(value);

                valueBase = Math.Round(valueBase, Digits.Value, MidpointRounding.ToEven);
                value = Unit.FromBaseunit(valueBase);
                return true;
            }
            return false;
        }
    }
}
