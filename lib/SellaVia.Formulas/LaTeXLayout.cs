/*
 * Turns a LaTeX string into a tree of formula boxes by recursive descent over one shared cursor.
 * Layout sets the text and position, ParseList collects items into a row, and ParseItem and
 * ParseCommand each consume one item and advance m_Pos. The builders Text, Fraction and Root
 * measure through the canvas and attach drawing closures. Nothing is drawn here; the returned box
 * draws itself later. Because the cursor lives in fields, one instance parses one string at a
 * time, and each Layout call restarts it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace SellaVia.Formulas
{
    /// <summary>
    /// Lays out the LaTeX subset of the printed formulas: letters (italic), numbers and operators,
    /// groups {..}, sub- and superscripts, \frac, \sqrt, \text/\mathrm, \left/\right, spaces and
    /// the Greek letters and symbols below. An unknown command is written as its name.
    /// </summary>
    internal class LaTeXLayout
    {
        /// <summary>
        /// Command names without the backslash, mapped to the text written for them; the
        /// single-character entries let escaped braces, percent and similar signs print as
        /// themselves.
        /// </summary>
        private static readonly Dictionary<string, string> m_Symbols = new Dictionary<string, string>
        {
            { "alpha", "α" }, { "beta", "β" }, { "gamma", "γ" }, { "delta", "δ" }, { "epsilon", "ε" }, { "varepsilon", "ε" },
            { "zeta", "ζ" }, { "eta", "η" }, { "theta", "θ" }, { "iota", "ι" }, { "kappa", "κ" }, { "lambda", "λ" },
            { "mu", "μ" }, { "nu", "ν" }, { "xi", "ξ" }, { "pi", "π" }, { "rho", "ρ" }, { "sigma", "σ" }, { "tau", "τ" },
            { "upsilon", "υ" }, { "phi", "φ" }, { "varphi", "φ" }, { "chi", "χ" }, { "psi", "ψ" }, { "omega", "ω" },
            { "Gamma", "Γ" }, { "Delta", "Δ" }, { "Theta", "Θ" }, { "Lambda", "Λ" }, { "Xi", "Ξ" }, { "Pi", "Π" },
            { "Sigma", "Σ" }, { "Phi", "Φ" }, { "Psi", "Ψ" }, { "Omega", "Ω" },
            { "le", "≤" }, { "leq", "≤" }, { "ge", "≥" }, { "geq", "≥" }, { "neq", "≠" }, { "ne", "≠" }, { "approx", "≈" },
            { "cdot", "·" }, { "times", "×" }, { "div", "÷" }, { "pm", "±" }, { "mp", "∓" }, { "star", "⋆" }, { "ast", "∗" },
            { "infty", "∞" }, { "sum", "Σ" }, { "prod", "Π" }, { "partial", "∂" }, { "circ", "°" }, { "degree", "°" },
            { "rightarrow", "→" }, { "to", "→" }, { "Rightarrow", "⇒" }, { "leftarrow", "←" }, { "cdots", "⋯" }, { "ldots", "…" },
            { "max", "max" }, { "min", "min" }, { "sin", "sin" }, { "cos", "cos" }, { "tan", "tan" }, { "ln", "ln" }, { "log", "log" },
            { "%", "%" }, { "{", "{" }, { "}", "}" }, { "_", "_" }, { "&", "&" }, { "#", "#" }, { "$", "$" },
        };

        /// <summary>
        /// Space commands with their width as a fraction of the font size; the negative entry pulls
        /// the next item left.
        /// </summary>
        private static readonly Dictionary<string, float> m_Spaces = new Dictionary<string, float>
        {
            { ",", 0.17f }, { ":", 0.22f }, { ";", 0.28f }, { " ", 0.33f }, { "quad", 1f }, { "qquad", 2f }, { "!", -0.17f },
        };

        private readonly IFormulaCanvas m_Canvas;
        private string m_Text;
        private int m_Pos;

        public LaTeXLayout(IFormulaCanvas canvas)
        {
            m_Canvas = canvas;
        }

        /// <summary>Lays out latex at font height size.</summary>
        public FormulaBox Layout(string latex, float size)
        {
            m_Text = latex;
            m_Pos = 0;
            // '\0' as the closing character means the row runs to the end of the text.
            return ParseList(size, '\0');
        }

        /// <summary>Lays out items up to the end or the closing character.</summary>
        private FormulaBox ParseList(float size, char close)
        {
            FormulaBox row = new FormulaBox();
            FormulaBox last = null;
            while (m_Pos < m_Text.Length && m_Text[m_Pos] != close)
            {
                char c = m_Text[m_Pos];
                // A script is one item at 70 % of the size, raised 0.45 × size for ^ or lowered
                // 0.2 × size for _; at size 10 the 2 in x^2 is 7 high and sits 4.5 above the
                // baseline. It is appended after whatever the row already holds.
                if (c == '^' || c == '_')
                {
                    m_Pos++;
                    FormulaBox script = ParseItem(size * 0.7f, false);
                    float rise = c == '^' ? size * 0.45f : -size * 0.2f;
                    row.Append(script, rise);
                    last = script;
                    continue;
                }
                last = ParseItem(size, true);
                // Whitespace in a row yields null and is skipped, so only space commands add room.
                if (last != null)
                {
                    row.Append(last, 0f);
                }
            }
            // Consumes the closing brace; an unclosed group simply ends with the text.
            if (close != '\0' && m_Pos < m_Text.Length)
            {
                m_Pos++;
            }
            return row;
        }

        /// <summary>Lays out one item: a group, a command or a character.</summary>
        private FormulaBox ParseItem(float size, bool allowSpace)
        {
            if (m_Pos >= m_Text.Length)
            {
                return new FormulaBox();
            }
            char c = m_Text[m_Pos];
            if (c == '{')
            {
                m_Pos++;
                return ParseList(size, '}');
            }
            if (c == '\\')
            {
                return ParseCommand(size);
            }
            m_Pos++;
            if (char.IsWhiteSpace(c))
            {
                // In a row whitespace is dropped; where one item is required (a script or a
                // command argument) it is skipped and the next item is taken, so x^ 2 still raises
                // the 2.
                return allowSpace ? null : ParseItem(size, false);
            }
            if (char.IsDigit(c) || c == '.' || c == ',')
            {
                StringBuilder number = new StringBuilder(c.ToString());
                // Only in a row do further digits, points and commas join the number, so 3,25
                // becomes one upright box, while a script such as ^23 takes just the 2 and the 3
                // follows at full size.
                while (allowSpace && m_Pos < m_Text.Length && (char.IsDigit(m_Text[m_Pos]) || m_Text[m_Pos] == '.' || m_Text[m_Pos] == ','))
                {
                    number.Append(m_Text[m_Pos++]);
                }
                return Text(number.ToString(), size, false);
            }
            if (c == '=' || c == '<' || c == '>' || c == '+' || c == '-')
            {
                // Relations, plus and minus get a space on each side, and the hyphen is replaced
                // by the minus sign.
                return Text(c == '-' ? " − " : " " + c + " ", size, false);
            }
            // Letters are set in italic, any other single character upright.
            return Text(c.ToString(), size, char.IsLetter(c));
        }

        private FormulaBox ParseCommand(float size)
        {
            m_Pos++;
            int start = m_Pos;
            while (m_Pos < m_Text.Length && char.IsLetter(m_Text[m_Pos]))
            {
                m_Pos++;
            }
            // No letters follow the backslash, so the command is the single next character, as in
            // \, or \{. A backslash at the very end gives an empty name, which falls through to an
            // empty text box.
            if (m_Pos == start && m_Pos < m_Text.Length)
            {
                m_Pos++;
            }
            string name = m_Text.Substring(start, m_Pos - start);

            float space;
            if (m_Spaces.TryGetValue(name, out space))
            {
                // E.g. \quad at size 10 gives a blank box 10 wide.
                return new FormulaBox { Width = space * size };
            }
            switch (name)
            {
                case "frac":
                case "dfrac":
                case "tfrac":
                    // Numerator and denominator are read in this order, at 85 % of the size, from
                    // the two items that follow.
                    return Fraction(ParseItem(size * 0.85f, false), ParseItem(size * 0.85f, false), size);
                case "sqrt":
                    return Root(ParseItem(size, false), size);
                case "text":
                case "mathrm":
                case "textrm":
                case "mbox":
                case "operatorname":
                    // The argument is taken as raw text and written upright without further
                    // parsing.
                    return Text(ReadGroupText(), size, false);
                case "left":
                case "right":
                case "big":
                case "Big":
                    return ParseDelimiter(size);
                case "mathit":
                case "mathbf":
                case "boldsymbol":
                case "mathbb":
                case "mathcal":
                case "displaystyle":
                    // These style commands add nothing; their argument is then laid out by the row
                    // as ordinary items.
                    return new FormulaBox();
            }
            string symbol;
            // Any other name is written upright as its symbol or, if unknown, as its own letters.
            return Text(m_Symbols.TryGetValue(name, out symbol) ? symbol : name, size, false);
        }

        private FormulaBox ParseDelimiter(float size)
        {
            // Skips whitespace so \left ( works; the delimiter is set at the current size and not
            // stretched to its contents.
            while (m_Pos < m_Text.Length && char.IsWhiteSpace(m_Text[m_Pos]))
            {
                m_Pos++;
            }
            if (m_Pos >= m_Text.Length)
            {
                return new FormulaBox();
            }
            if (m_Text[m_Pos] == '\\')
            {
                return ParseCommand(size);
            }
            char c = m_Text[m_Pos++];
            // A point is the empty delimiter of \left. and \right.
            return c == '.' ? new FormulaBox() : Text(c.ToString(), size, false);
        }

        /// <summary>Returns the raw text of the next {..} group or character.</summary>
        private string ReadGroupText()
        {
            if (m_Pos >= m_Text.Length)
            {
                return string.Empty;
            }
            if (m_Text[m_Pos] != '{')
            {
                return m_Text[m_Pos++].ToString();
            }
            // Counts nested braces so \text{a{b}c} returns a{b}c; without a closing brace the rest
            // of the text is returned.
            int depth = 0;
            int start = ++m_Pos;
            while (m_Pos < m_Text.Length && (m_Text[m_Pos] != '}' || depth > 0))
            {
                depth += m_Text[m_Pos] == '{' ? 1 : m_Text[m_Pos] == '}' ? -1 : 0;
                m_Pos++;
            }
            string text = m_Text.Substring(start, m_Pos - start);
            if (m_Pos < m_Text.Length)
            {
                m_Pos++;
            }
            return text;
        }

        private FormulaBox Text(string text, float size, bool italic)
        {
            float ascent = m_Canvas.Ascent(size, italic);
            float descent = m_Canvas.Descent(size, italic);
            float width = m_Canvas.MeasureWidth(text, size, italic);

            FormulaBox box = new FormulaBox { Width = width, Ascent = ascent, Descent = descent };
            // The closure keeps the text, size and style for the later draw at the box's origin.
            box.Add((canvas, x, y) => canvas.DrawText(text, size, italic, x, y));
            return box;
        }

        private static FormulaBox Fraction(FormulaBox numerator, FormulaBox denominator, float size)
        {
            // The bar sits 0.3 × size above the baseline, with a gap of 0.12 × size to each part
            // and 0.1 × size of overhang per side. At size 10 with parts 6 and 8 wide, the box is
            // 10 wide and the numerator is centred 2 in from the left. The descent never drops
            // below zero, so a shallow denominator leaves no depth.
            float axis = size * 0.3f;
            float gap = size * 0.12f;
            float margin = size * 0.1f;
            float width = Math.Max(numerator.Width, denominator.Width) + 2 * margin;

            FormulaBox box = new FormulaBox
            {
                Width = width,
                Ascent = axis + gap + numerator.Height,
                Descent = Math.Max(0f, gap + denominator.Height - axis),
            };
            box.Add((canvas, x, y) =>
            {
                canvas.DrawLines(new[] { new PointF(x, y - axis), new PointF(x + width, y - axis) });
                // The numerator's baseline lies its descent above the gap over the bar, and the
                // denominator's lies its ascent below the gap under it.
                numerator.Draw(canvas, x + (width - numerator.Width) / 2, y - axis - gap - numerator.Descent);
                denominator.Draw(canvas, x + (width - denominator.Width) / 2, y - axis + gap + denominator.Ascent);
            });
            return box;
        }

        private static FormulaBox Root(FormulaBox radicand, float size)
        {
            // The sign is 0.5 × size wide, and the overbar lies 0.1 × size above the radicand and
            // runs 0.1 × size past it; at size 10 a radicand 8 wide gives a box 5 + 8 + 1 = 14
            // wide.
            float sign = size * 0.5f;
            float gap = size * 0.1f;
            FormulaBox box = new FormulaBox
            {
                Width = sign + radicand.Width + gap,
                Ascent = radicand.Ascent + gap,
                Descent = radicand.Descent,
            };
            box.Add((canvas, x, y) =>
            {
                float top = y - radicand.Ascent - gap;
                float bottom = y + radicand.Descent;
                // One polyline: the short tick, the stroke down to the bottom, the long stroke up
                // to the top and the overbar across the radicand.
                canvas.DrawLines(new[]
                {
                    new PointF(x, bottom - sign * 0.5f),
                    new PointF(x + sign * 0.3f, bottom - sign * 0.6f),
                    new PointF(x + sign * 0.6f, bottom),
                    new PointF(x + sign, top),
                    new PointF(x + sign + radicand.Width + gap, top),
                });
                radicand.Draw(canvas, x + sign, y);
            });
            return box;
        }
    }
}
