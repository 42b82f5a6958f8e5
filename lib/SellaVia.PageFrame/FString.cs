using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace SellaVia
{
    /// <summary>
    /// Formatted string: plain text with tags of the form &lt;/NAME+ARG/content/&gt;. BOLD,
    /// ITA and UNL write content bold, italic and underlined, TOP and BOT raise and lower it
    /// (exponent, index), NAME+ARG joins two styles, TAB moves to content millimetres from the
    /// tab origin, COLOR/Name colours the text up to the next COLOR tag (COLOR+Name only its
    /// content).
    /// </summary>
    public class FString
    {
        private static readonly Regex Tag = new Regex(@"</ *(\w*)(\+(\w*))? */?([^/]*)/>");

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
        /// Splits text into runs and places them from x; measure gives a run's width in the
        /// same units as x.
        /// </summary>
        internal static List<PageText> Layout(string text, PageFont font, Color color, float x, float y, float tabOrigin,
            Func<string, PageFont, float> measure, out float width)
        {
            var items = new List<PageText>();
            float cx = x;
            int pos = 0;
            var current = color;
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
                    default:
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
                            }
                        }
                        cx = AddRun(items, content, runFont, current, cx, runY, measure);
                        break;
                }
                pos = m.Index + m.Length;
            }
            cx = AddRun(items, text.Substring(pos), font, current, cx, y, measure);
            width = cx - x;
            return items;
        }

        private static float AddRun(List<PageText> items, string run, PageFont font, Color color, float x, float y,
            Func<string, PageFont, float> measure)
        {
            if (run.Length == 0)
                return x;
            items.Add(new PageText { X = x, Y = y, Text = run, Font = font, Color = color });
            return x + measure(run, font);
        }
    }
}
