/*
 * Static helpers that build preconfigured view models. They cover an input that pairs a header
 * with content, headers with a description, a variable operand and either a symbol or a
 * measurement unit, combo boxes, and two-way text fields with conversions in both directions. Each
 * call constructs and initializes a new instance, and nothing is cached between calls.
 */
using FentaVan.Extensions;
using FentaVan.Formula;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALDEZO.ViewModel
{
    static class ViewModelFactory
    {
        public static InputViewModel<HeaderType, ContentType> CreateInput<HeaderType, ContentType>(Func<HeaderType>? headerCreator, Func<ContentType>? contentCreator)
        {
            GuardExtensions.ThrowIfNull(() => headerCreator);
            GuardExtensions.ThrowIfNull(() => contentCreator);

            // Both creators are called once, here, so Header and Content hold their results, not
            // the functions.
            return new InputViewModel<HeaderType, ContentType>()
            {
                Header = headerCreator!()!,
                Content = contentCreator!()!
            };
        }

        /// <summary>
        /// Apart from the description, every argument defaults to an empty string, so an operand is
        /// always created, even without a variable name.
        /// </summary>
        public static HeaderViewModel CreateHeader(string description, string symbol = "", string varName = "", string varIndex = "")
        {
            return new HeaderViewModel()
            {
                Description = description,
                Operand = new VarnameOperand() { Name = varName, Index = varIndex },
                Symbol = symbol
            };
        }

        public static HeaderViewModel CreateHeader(string description, MeasurementUnit unit, string varName = "", string varIndex = "")
        {
            return new HeaderViewModel()
            {
                Description = description,
                Operand = new VarnameOperand() { Name = varName, Index = varIndex },
                Unit = unit
            };
        }

        public static ComboBoxViewModelV2<T> CreateComboBox<T>(Func<T, string> itemTextProvider, IEnumerable<T>? items = null, T? selectedItem = default)
        {
            // Only an enum type with no items given is filled with all values from Enum.GetValues.
            // An explicit sequence, even an empty one, is used as passed.
            if (typeof(T).IsEnum && items == null)
            {
                items = Enum.GetValues(typeof(T)).Cast<T>();
            }

            return new ComboBoxViewModelV2<T>(itemTextProvider)
            {
                Items = items,
                SelectedItem = selectedItem
            };
        }

        public static TwoWayTextViewModel<ValueType> CreateTwoWayText<ValueType>(Func<string, ValueType>? forwardConverter = null, Func<ValueType, string>? reverseConverter = null)
        {
            if (forwardConverter == null)
            {
                forwardConverter = (Func<string, ValueType>)OutSource.DefaultConverter<string, ValueType>;
            }

            // The default reverse converter calls ToString on the value, so it expects a non-null
            // value.
            if (reverseConverter == null)
            {
                reverseConverter = (ValueType v) => { return v!.ToString()!; };
            }

            return new TwoWayTextViewModel<ValueType>(forwardConverter, reverseConverter);
        }

    }
}
