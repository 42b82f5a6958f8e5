/*
 * Builds paragraph content. Each method creates one DocumentSpan, appends it to the paragraph's
 * Elements and returns it, so the caller can adjust it further. The AddLine overloads only append
 * Environment.NewLine to the text and pass it to the matching AddSpan, so a line break lives
 * inside the span's text rather than as a separate element.
 */
using FentaVan.Documents.Model;
using System;
using System.Drawing;

namespace FentaVan.Documents.Extensions
{
    public static class ParagraphExtensions
    {
        #region method
        public static DocumentSpan AddLine(this Paragraph paragraph)
        {
            // Yields a span whose text is only the newline, which gives an empty line.
            return AddSpan(paragraph, string.Format("{0}{1}", string.Empty, Environment.NewLine));
        }

        public static DocumentSpan AddLine(this Paragraph paragraph, string text)
        {
            // string.Format turns a null text into empty, so AddLine(p, null) also gives a
            // newline-only span, while "Hi" gives "Hi" followed by the newline.
            return AddSpan(paragraph, string.Format("{0}{1}", text, Environment.NewLine));
        }

        public static DocumentSpan AddLine(this Paragraph paragraph, string text, Color foreground, bool isBold = false, bool isUnderline =false, 
            bool isItalic = false, bool isSuperscript = false, bool isSubscript = false)
        {
            return AddSpan(paragraph, string.Format("{0}{1}", text, Environment.NewLine), foreground, isBold, isUnderline, isItalic, isSuperscript, isSubscript);
        }

        public static DocumentSpan AddSpan(this Paragraph paragraph, string text)
        {
            // The check runs before any span is built, so a null paragraph throws without creating
            // anything.
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }

            DocumentSpan retVal = new DocumentSpan()
            {
                Text = text
            };
            paragraph.Elements.Add(retVal);
            return retVal;
        }

        public static DocumentSpan AddSpan(this Paragraph paragraph, string text, Color foreground, bool isBold = false, bool isUnderline = false,
            bool isItalic = false, bool isSuperscript = false, bool isSubscript = false)
        {
            if (paragraph == null)
            {
                throw new ArgumentNullException("paragraph");
            }

            // The initializer sets the formatting on the new span, replacing its defaults of black
            // and every flag false.
            DocumentSpan retVal = new DocumentSpan()
            {
                Text = text,
                Foreground = foreground,
                IsBold = isBold,
                IsUnderline = isUnderline,
                IsItalic = isItalic,
                IsSuperscript = isSuperscript,
                IsSubscript = isSubscript
            };
            paragraph.Elements.Add(retVal);
            return retVal;
        }
        #endregion
    }
}
