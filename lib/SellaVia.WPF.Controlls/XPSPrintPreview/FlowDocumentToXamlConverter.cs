using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;

namespace SellaVia.WPF.Controlls.XPSPrintPreview
{
    /// <summary>
    /// Converts between the XAML text of a FlowDocument and the FlowDocument itself.
    /// </summary>
    [ValueConversion(typeof(string), typeof(FlowDocument))]
    public class FlowDocumentToXamlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string xaml = value as string;
            // A null, non-string or empty value gives a new empty document. Other text must parse
            // to a FlowDocument, or the cast throws.
            return string.IsNullOrEmpty(xaml) ? new FlowDocument() : (FlowDocument)XamlReader.Parse(xaml);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a FlowDocument, or the cast throws.
            return XamlWriter.Save((FlowDocument)value);
        }
    }
}
