/*
 * Provides the shared base for result views that build XAML flow-document text in one
 * StringBuilder. A derived view calls InitFlowDocument to clear the buffer and open the root
 * element, appends content with the Write helpers, calls ExitFlowDocument, then reads the buffer.
 * The helpers insert text unescaped, and ReplaceXAMLSigns covers text that may contain markup
 * characters. RailLocationIndex selects which calculation variation a derived view reports on.
 */
using System;
using VALDEZO.Services;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public abstract class ResultViewModelBase : ViewModelBase
    {
        /// <summary>
        /// -1 until a caller assigns a location.
        /// </summary>
        private int railLocationIndex = -1;

        protected ResultViewModelBase() : base()
        {
        }

        /// <summary>
        /// Each derived view supplies its own title.
        /// </summary>
        public abstract string HeaderText { get; }

        public int RailLocationIndex
        {
            get { return railLocationIndex; }
            set { railLocationIndex = value; }
        }

        private double railLength = 0.0;

        public double RailLength
        {
            get { return railLength; }
            set { railLength = value; }
        }


        #region WriteLine

        protected void WriteLine()
        {
            WriteLine(string.Empty);
        }

        /// <summary>
        /// Appends the text and a CRLF verbatim, with no paragraph wrapping, so callers pass
        /// complete markup.
        /// </summary>
        protected void WriteLine(string text)
        {
            sb.Append(text);
            sb.Append("\r\n");
        }

        protected void Write(string text)
        {
            sb.Append(text);
        }
        #endregion

        /// <summary>
        /// Same layout as WriteFLine but with a warning icon placed before the coloured span in the
        /// same paragraph.
        /// </summary>
        protected void WriteWarningFLine(string text, string color, bool bold)
        {
            sb.Append("<Paragraph>");
            sb.Append("<InlineUIContainer BaselineAlignment=\"TextBottom\">");
            sb.Append(string.Format("<Image Source={0} Margin=\"0,0,10,0\" Width=\"14\"/>", "\"/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Warning.ico\""));
            sb.Append("</InlineUIContainer >");
            sb.Append(string.Format("<Span Foreground=\"{0}\">", color));
            if (bold)
            {
                sb.Append("<Bold>");
            }
            sb.Append(text);

            if (bold)
            {
                sb.Append("</Bold>");
            }
            sb.Append("</Span>");
            sb.Append("</Paragraph>");
        }
        #region WriteFLine

        protected void WriteFLine()
        {
            WriteFLine(string.Empty);
        }

        protected void WriteFLine(string text)
        {
            WriteFLine(text, "Black", false);
        }

        /// <summary>
        /// Wraps text in a paragraph and a coloured span, adding bold tags when asked; the colour
        /// string goes straight into the Foreground attribute, so it must be a value XAML accepts.
        /// </summary>
        protected void WriteFLine(string text, string color, bool isBold = false)
        {
            sb.Append("<Paragraph>");
            sb.Append(string.Format("<Span Foreground=\"{0}\">", color));
            if (isBold)
            {
                sb.Append("<Bold>");
            }
            sb.Append(text);

            if (isBold)
            {
                sb.Append("</Bold>");
            }
            sb.Append("</Span>");
            sb.Append("</Paragraph>");
        }

        /// <summary>
        /// Null entries are skipped; an empty or null list still yields the header paragraph.
        /// </summary>
        protected void WriteFTextBlock(string header, List<string> lines = null)
        {
            sb.Append("<Paragraph>");
            sb.Append("<Underline><Bold>");
            sb.Append(header);
            sb.Append("</Bold></Underline>");
            sb.Append("<LineBreak/>");
            if (lines != null)
            {
                foreach (string line in lines)
                {
                    if (line != null)
                    {
                        sb.Append(line);
                        sb.Append("<LineBreak/>");
                    }
                }
            }
            // Strips the last "<LineBreak/>" (12 characters) so the paragraph does not end in a
            // blank line; with no lines written it removes the one after the header.
            sb.Remove(sb.Length - 12, 12);
            sb.Append("</Paragraph>");
        }

        /// <summary>
        /// Variant that preserves whitespace and colours lines by position: for example,
        /// coloredLines {1} with color "Red" wraps only the second line in a red bold span.
        /// </summary>
        protected void WriteFTextBlock(string header, List<string> lines, List<int> coloredLines, string color)
        {
            sb.Append("<Paragraph xml:space=\"preserve\">");
            sb.Append("<Underline><Bold>");
            sb.Append(header);
            sb.Append("</Bold></Underline>");
            sb.Append("<LineBreak/>");
            if (lines != null)
            {
                foreach (string line in lines)
                {
                    if (coloredLines.Contains(lines.IndexOf(line)))
                    {
                        sb.Append($"<Span Foreground=\"{color}\"><Bold>");
                    }
                    sb.Append(line);
                    if (coloredLines.Contains(lines.IndexOf(line)))
                    {
                        sb.Append($"</Bold></Span>");
                    }
                    sb.Append("<LineBreak/>");
                }
            }
            sb.Remove(sb.Length - 12, 12);
            sb.Append("</Paragraph>");
        }


        /// <summary>
        /// Shared output buffer for all helpers; its contents persist between builds until
        /// InitFlowDocument clears it.
        /// </summary>
        protected StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Startet die Ausgabe als Flowdocument
        /// </summary>
        protected void InitFlowDocument()
        {
            sb.Length = 0;
            sb.Append("<FlowDocument PagePadding=\"10\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"  FontFamily=\"Arial\" FontSize=\"12\">");
        }

        /// <summary>
        /// Beendet die Ausgabe als FlowDocument
        /// </summary>
        protected void ExitFlowDocument()
        {
            sb.Append("</FlowDocument>");
        }

        /// <summary>
        /// XAML Zeichen absichern
        /// </summary>
        protected string ReplaceXAMLSigns(string line)
        {
            // Ampersands are replaced first so the entities added next are not escaped a second
            // time; for example "a<b" becomes "a&lt;b" rather than "a&amp;lt;b".
            line = line.Replace("&", SymbolCodes.And);
            line = line.Replace("<", SymbolCodes.LessThan);
            line = line.Replace(">", SymbolCodes.GreaterThan);
            // Double quotes become &quot; despite the target's name.
            line = line.Replace("\"", SymbolCodes.Backslash);

            return line;
        }

        /// <summary>
        /// Returns the markup rather than appending it, so the result can be embedded in a line
        /// passed to a Write helper.
        /// </summary>
        protected string Subscript(string text)
        {
            return string.Format("<Run FontFamily=\"Palatino Linotype\" FontSize=\"18\" Typography.Variants=\"Subscript\">{0}</Run>", text);
        }

        protected string Superscript(string text)
        {
            return string.Format("<Run FontFamily=\"Palatino Linotype\" FontSize=\"18\" Typography.Variants=\"Superscript\">{0}</Run>", text);
        }

        #endregion
    }

    /// <summary>
    /// Statische Symbolcodes
    /// </summary>
    static class SymbolCodes
    {
        /// <summary>
        /// Character entity strings meant to be inserted into the generated XAML as literal
        /// symbols.
        /// </summary>
        public static string aplha = "&#945;";
        public static string beta = "&#946;";
        public static string gamma = "\t&#947;";
        public static string delta = "&#948;";
        public static string epsilon = "&#949;";

        public static string GreaterThan = "&gt;";
        public static string LessThan = "&lt;";
        public static string Backslash = "&quot;";
        public static string And = "&amp;";
        public static string Bullet = "&#8226;";
        public static string phi = "&#934;";
        public static string lambda = "&#955;";
        public static string psi = "&#968;";
        public static string pointOperator = "&#8901;";
    }
}
