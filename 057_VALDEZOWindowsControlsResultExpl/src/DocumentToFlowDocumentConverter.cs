/*
 * Turns a Document model into a WPF FlowDocument for display through data binding, converting each
 * model block in turn with a BlockFactory; the conversion only runs one way.
 */
using FentaVan.Documents.Controls.Factories;
using FentaVan.Documents.Model;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Documents;

namespace VALDEZO.Windows.Controls.ResultExplorer
{
    [ValueConversion(typeof(FentaVan.Documents.Model.Document), typeof(FlowDocument))]
    public class DocumentToFlowDocumentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Document doc = (Document)value;
            System.Windows.Documents.FlowDocument newFlowDoc = new FlowDocument();

            BlockFactory factory = new BlockFactory();
            // Blocks are added in the model's order, so the FlowDocument keeps the source
            // sequence, and an empty model gives an empty FlowDocument.
            foreach (IDocumentBlock block in doc.Blocks)
                newFlowDoc.Blocks.Add(factory.CreateBlock(block));

            return newFlowDoc;
        }

        public object ConvertBack(object value, Type targetType,
                        object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotSupportedException();
        }

    }

}
