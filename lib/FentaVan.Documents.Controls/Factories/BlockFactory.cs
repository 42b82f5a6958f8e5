/*
 * Only Model.Paragraph blocks and DocumentSpan elements are turned into WPF elements. Any other
 * type throws NotSupportedException with its full type name. CreateBlock builds the paragraph and
 * then calls CreateInline for each element, so one unsupported element makes the whole paragraph
 * fail. Colours from System.Drawing are copied into WPF solid brushes channel by channel.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using FentaVan.Documents.Model;

namespace FentaVan.Documents.Controls.Factories
{
    /// <summary>
    /// Turns the blocks of a report document into WPF FlowDocument blocks: a paragraph becomes a
    /// paragraph whose spans are runs with the span's text and formatting.
    /// </summary>
    public class BlockFactory
    {
        public Block CreateBlock(IDocumentBlock block)
        {
            Model.Paragraph paragraph = block as Model.Paragraph;
            if (paragraph == null)
                throw new NotSupportedException(block.GetType().FullName);

            System.Windows.Documents.Paragraph result = new System.Windows.Documents.Paragraph
            {
                Foreground = CreateBrush(paragraph.Foreground)
            };
            // Inlines are added in the order of paragraph.Elements, so the text keeps its order.
            foreach (IDocumentElement element in paragraph.Elements)
                result.Inlines.Add(CreateInline(element));
            return result;
        }

        public Inline CreateInline(IDocumentElement element)
        {
            DocumentSpan span = element as DocumentSpan;
            if (span == null)
                throw new NotSupportedException(element.GetType().FullName);

            Run run = new Run(span.Text)
            {
                Foreground = CreateBrush(span.Foreground),
                FontFamily = new FontFamily(span.FontFamily),
                FontSize = span.FontSize,
                FontWeight = span.IsBold ? FontWeights.Bold : FontWeights.Normal,
                FontStyle = span.IsItalic ? FontStyles.Italic : FontStyles.Normal
            };
            // Underline is set only when requested, otherwise the run keeps no decoration.
            if (span.IsUnderline)
                run.TextDecorations = TextDecorations.Underline;
            // When a span is marked both superscript and subscript, superscript wins.
            if (span.IsSuperscript)
                run.BaselineAlignment = BaselineAlignment.Superscript;
            else if (span.IsSubscript)
                run.BaselineAlignment = BaselineAlignment.Subscript;
            return run;
        }

        private static Brush CreateBrush(System.Drawing.Color color)
        {
            // All four channels are copied, alpha included. For example, A=128, R=255, G=0, B=0
            // gives a half-transparent red brush.
            return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }
    }
}
