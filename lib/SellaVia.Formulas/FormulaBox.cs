using System;
using System.Collections.Generic;

namespace SellaVia.Formulas
{
    /// <summary>
    /// A laid out piece of a formula: size above and below the baseline and what to draw,
    /// relative to its left end on the baseline.
    /// </summary>
    internal class FormulaBox
    {
        private readonly List<Action<IFormulaCanvas, float, float>> m_Parts = new List<Action<IFormulaCanvas, float, float>>();

        public float Width { get; set; }

        public float Ascent { get; set; }

        public float Descent { get; set; }

        public float Height
        {
            get { return Ascent + Descent; }
        }

        /// <summary>Adds a drawing step; it gets the left end and baseline of this box.</summary>
        public void Add(Action<IFormulaCanvas, float, float> part)
        {
            m_Parts.Add(part);
        }

        /// <summary>Appends box to the right, shifted up by rise.</summary>
        public void Append(FormulaBox box, float rise)
        {
            float offset = Width;
            Add((canvas, x, y) => box.Draw(canvas, x + offset, y - rise));
            Width += box.Width;
            Ascent = Math.Max(Ascent, box.Ascent + rise);
            Descent = Math.Max(Descent, box.Descent - rise);
        }

        public void Draw(IFormulaCanvas canvas, float x, float baseline)
        {
            foreach (var part in m_Parts)
            {
                part(canvas, x, baseline);
            }
        }
    }
}
