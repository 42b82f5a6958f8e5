/*
 * Colours validation messages by type: warnings blue, errors red, and notes or any other type
 * black.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls
{
    internal class ValidationTypeToBrushConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // The unboxing cast throws for null or values that are not EValidationMessageType.
            switch ( (EValidationMessageType)value )
            {
            case EValidationMessageType.Warning:
                return Brushes.Blue;

            case EValidationMessageType.Error:
                return Brushes.Red;

            default:
                return Brushes.Black;
            }
        }

        /// <inheritdoc />
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // Converting back compares brush references and recognizes only Red as Error and
            // Yellow as Warning; every other brush, including the Blue and Black that Convert
            // produces, gives Note.
            if ( value == Brushes.Red )
            {
                return EValidationMessageType.Error;
            }

            if ( value == Brushes.Yellow )
            {
                return EValidationMessageType.Warning;
            }

            return EValidationMessageType.Note;
        }
    }
}
