using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace SellaVia
{
    /// <summary>
    /// Formatted string: plain text with tags of the form &lt;/NAME+ARG/content/&gt;. BOLD,
    /// ITA and UNL write content bold, italic and underlined, TOP and BOT raise and lower it
    /// (exponent, index), SYM writes it in the symbol font's letters (b is beta, #163 is the
    /// less-or-equal sign), NAME+ARG joins two styles, TAB moves to content millimetres from the
    /// tab origin, COLOR/Name colours the text up to the next COLOR tag (COLOR+Name only its
    /// content), SQR/n/ opens a root of degree n over the text up to SQR/E/. Any other name is a
    /// font (Segoe_UI_Symbol_Bold: family Segoe UI Symbol, bold) whose content may give
    /// characters by number (#8678).
    /// </summary>
    public class FString
    {
        private static readonly Regex Tag = new Regex(@"</ *(\w*)(\+(\w*))? */?([^/]*)/>");

        private static readonly Regex CharacterNumber = new Regex(@"#(\d+)");

        /// <summary>Letters A to Z and a to z of the symbol font.</summary>
        private const string SymbolUpper = "ΑΒΧΔΕΦΓΗΙϑΚΛΜΝΟΠΘΡΣΤΥςΩΞΨΖ";
        private const string SymbolLower = "αβχδεφγηιϕκλμνοπθρστυϖωξψζ";

        /// <summary>Signs of the symbol font from character 161 on.</summary>
        private const string SymbolSigns = "ϒ′≤⁄∞ƒ♣♦♥♠↔←↑→↓°±″≥×∝∂•÷≠≡≈…";

        /// <summary>How y is read: top (Near), middle (Center) or bottom (Far) of the line.</summary>
        public StringAlignment VerticalAlignment { get; set; } = StringAlignment.Near;

        /// <summary>Width of the text drawn last, in the graphics' page units.</summary>
        public double TextWidth { get; private set; }

        /// <summary>Draws text at x, y onto g; tabs count from x.</summary>
        public void Draw(string text, Graphics g, Font font, Brush brush, float x, float y)
        {
            var color = brush is SolidBrush solid ? solid.Color : Color.Black;
            var pageFont = PageFrame.ToPageFont(font);
            float height = font.GetHeight(g);
            if (VerticalAlignment == StringAlignment.Center)
                y -= height / 2;
            else if (VerticalAlignment == StringAlignment.Far)
                y -= height;
            var items = Layout(text, pageFont, color, x, y, x, (s, f) => PageFrame.MeasureGdi(g, s, f), out float width);
            TextWidth = width;
            foreach (var item in items)
                PageFrame.DrawGdi(g, item);
        }

        /// <summary>
        /// Splits text into runs (and the lines of roots) and places them from x; measure gives a
        /// run's width in the same units as x.
        /// </summary>
        internal static List<PageItem> Layout(string text, PageFont font, Color color, float x, float y, float tabOrigin,
            Func<string, PageFont, float> measure, out float width)
        {
            var items = new List<PageItem>();
            float cx = x;
            int pos = 0;
            var current = color;
            float? rootStart = null;
            text = text ?? string.Empty;
            foreach (Match m in Tag.Matches(text))
            {
                cx = AddRun(items, text.Substring(pos, m.Index - pos), font, current, cx, y, measure);
                string name = m.Groups[1].Value.ToUpperInvariant();
                string arg = m.Groups[3].Value.ToUpperInvariant();
                string content = m.Groups[4].Value;
                switch (name)
                {
                    case "TAB":
                        // Both </TAB/20/> and </TAB[20]/> are written.
                        string tabText = content.Trim().Trim('[', ']');
                        if (float.TryParse(tabText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out float tab)
                            || float.TryParse(tabText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out tab))
                            cx = Math.Max(cx, tabOrigin + tab);
                        break;
                    case "COLOR":
                        if (arg.Length > 0)
                        {
                            var argColor = Color.FromName(m.Groups[3].Value);
                            cx = AddRun(items, content, font, argColor.IsKnownColor ? argColor : current, cx, y, measure);
                        }
                        else
                        {
                            // </COLOR/Red/> colours the text after it up to </COLOR/>.
                            var named = Color.FromName(content.Trim());
                            current = content.Trim().Length == 0 || !named.IsKnownColor ? color : named;
                        }
                        break;
                    case "SQR":
                        cx = AddRoot(items, content.Trim(), font, current, cx, y, measure, ref rootStart);
                        break;
                    case "BOLD":
                    case "ITA":
                    case "UNL":
                    case "TOP":
                    case "BOT":
                    case "SYM":
                        // A tag may join two styles, e.g. BOLD+BOT.
                        var runFont = font;
                        float runY = y;
                        foreach (var style in new[] { name, arg })
                        {
                            switch (style)
                            {
                                case "BOLD":
                                    runFont = new PageFont(runFont.Family, runFont.Size, true, runFont.Italic, runFont.Underline);
                                    break;
                                case "ITA":
                                    runFont = new PageFont(runFont.Family, runFont.Size, runFont.Bold, true, runFont.Underline);
                                    break;
                                case "UNL":
                                    runFont = new PageFont(runFont.Family, runFont.Size, runFont.Bold, runFont.Italic, true);
                                    break;
                                case "TOP":
                                    runFont = runFont.With(font.Size * 0.7f, runFont.Bold);
                                    runY = y - font.Size * 0.1f;
                                    break;
                                case "BOT":
                                    runFont = runFont.With(font.Size * 0.7f, runFont.Bold);
                                    runY = y + font.Size * 0.15f;
                                    break;
                                case "SYM":
                                    content = Symbol(content);
                                    break;
                            }
                        }
                        cx = AddRun(items, content, runFont, current, cx, runY, measure);
                        break;
                    default:
                        // A font tag: the name's parts are the family, a last part Bold or Italic
                        // its style.
                        var parts = new List<string>(m.Groups[1].Value.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries));
                        bool bold = font.Bold, italic = font.Italic;
                        while (parts.Count > 1 && (parts[parts.Count - 1].Equals("Bold", StringComparison.OrdinalIgnoreCase)
                            || parts[parts.Count - 1].Equals("Italic", StringComparison.OrdinalIgnoreCase)))
                        {
                            bold |= parts[parts.Count - 1].Equals("Bold", StringComparison.OrdinalIgnoreCase);
                            italic |= parts[parts.Count - 1].Equals("Italic", StringComparison.OrdinalIgnoreCase);
                            parts.RemoveAt(parts.Count - 1);
                        }
                        var tagFont = parts.Count == 0 ? font : new PageFont(string.Join(" ", parts), font.Size, bold, italic, font.Underline);
                        cx = AddRun(items, Characters(content, false), tagFont, current, cx, y, measure);
                        break;
                }
                pos = m.Index + m.Length;
            }
            cx = AddRun(items, text.Substring(pos), font, current, cx, y, measure);
            width = cx - x;
            return items;
        }

        /// <summary>Text of a SYM tag: symbol font letters and #n as the characters they stand for.</summary>
        private static string Symbol(string content)
        {
            var text = new System.Text.StringBuilder();
            foreach (char c in Characters(content, true))
            {
                if (c >= 'A' && c <= 'Z')
                    text.Append(SymbolUpper[c - 'A']);
                else if (c >= 'a' && c <= 'z')
                    text.Append(SymbolLower[c - 'a']);
                else if (c >= 161 && c < 161 + SymbolSigns.Length)
                    text.Append(SymbolSigns[c - 161]);
                else
                    text.Append(c);
            }
            return text.ToString();
        }

        /// <summary>Replaces each #n by character n; in the symbol font n is its own code (below 256).</summary>
        private static string Characters(string content, bool symbolFont)
        {
            return CharacterNumber.Replace(content, n =>
            {
                int code = int.Parse(n.Groups[1].Value);
                return symbolFont && code > 255 ? n.Value : char.ConvertFromUtf32(code);
            });
        }

        /// <summary>
        /// SQR/n/ draws the root sign (with degree n unless 2) at x; SQR/E/ draws the bar over the
        /// text written since.
        /// </summary>
        private static float AddRoot(List<PageItem> items, string content, PageFont font, Color color, float x, float y,
            Func<string, PageFont, float> measure, ref float? rootStart)
        {
            float size = font.Size * 25.4f / 72f;
            // Above raised text (TOP lifts it by a tenth of the font size).
            float top = y - font.Size * 0.1f;
            float lineWidth = size * 0.05f;
            if (content.Equals("E", StringComparison.OrdinalIgnoreCase))
            {
                if (rootStart.HasValue)
                    items.Add(new PageLine { X1 = rootStart.Value, Y1 = top, X2 = x, Y2 = top, Width = lineWidth, Color = color });
                rootStart = null;
                return x;
            }
            if (content.Length > 0 && content != "2")
                x = AddRun(items, content, font.With(font.Size * 0.5f, font.Bold), color, x, top, measure);
            float sign = size * 0.5f, bottom = y + size;
            var points = new[]
            {
                new PointF(x, y + size * 0.65f),
                new PointF(x + sign * 0.3f, y + size * 0.55f),
                new PointF(x + sign * 0.6f, bottom),
                new PointF(x + sign, top),
            };
            for (int i = 1; i < points.Length; i++)
                items.Add(new PageLine { X1 = points[i - 1].X, Y1 = points[i - 1].Y, X2 = points[i].X, Y2 = points[i].Y, Width = lineWidth, Color = color });
            rootStart = x + sign;
            return x + sign;
        }

        private static float AddRun(List<PageItem> items, string run, PageFont font, Color color, float x, float y,
            Func<string, PageFont, float> measure)
        {
            if (run.Length == 0)
                return x;
            items.Add(new PageText { X = x, Y = y, Text = run, Font = font, Color = color });
            return x + measure(run, font);
        }
    }
}
