/*
 * Maps validation message types to icons: the note, warning and error images are loaded once from
 * pack URIs in the static constructor and shared by all instances. Convert picks one per type,
 * with Error and any unlisted type getting the error icon, and ConvertBack maps an icon back by
 * reference.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using VALDEZO.Contracts;

namespace VALDEZO.Windows.Controls
{
    internal class ValidationTypeToImageSourceConverter : IValueConverter
    {
        #region member

        private static readonly ImageSource ERROR;
        private static readonly ImageSource WARNING;
        private static readonly ImageSource NOTE;

        static ValidationTypeToImageSourceConverter()
        {
            // The readonly fields are still null when the static constructor runs, so the load
            // always happens, once per AppDomain.
            if ( ERROR == null || WARNING == null || NOTE == null )
            {
                // A failure is swallowed: the icon that failed and any assigned after it stay
                // null, and Convert then returns null for those types.
                try
                {
                    ERROR = (ImageSource)new ImageSourceConverter().ConvertFromString( @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Validation/error.png" );
                    WARNING = (ImageSource)new ImageSourceConverter().ConvertFromString( @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Validation/alert.png" );
                    NOTE = (ImageSource)new ImageSourceConverter().ConvertFromString( @"pack://application:,,,/VALDEZO.Windows.Commands;component/Images/Validation/note.png" );
                }
                catch ( Exception )
                {
                }
            }
        }

        #endregion member

        #region IValueConverter Members

        /// <inheritdoc />
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            switch ( (EValidationMessageType)value )
            {
            case EValidationMessageType.Note:
                return NOTE;

            case EValidationMessageType.Warning:
                return WARNING;

            default:
                return ERROR;
            }
        }

        /// <inheritdoc />
        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if ( value == NOTE )
            {
                return EValidationMessageType.Note;
            }

            if ( value == WARNING )
            {
                return EValidationMessageType.Warning;
            }

            // Anything that is not the note or warning icon instance, the error icon included,
            // maps back to Error.
            return EValidationMessageType.Error;
        }

        #endregion IValueConverter Members
    }
}
