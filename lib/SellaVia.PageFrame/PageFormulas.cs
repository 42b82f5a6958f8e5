using System.Drawing;
using SellaVia.Formulas;

namespace SellaVia
{
    /// <summary>
    /// Formula output of a page frame: LaTeX typeset by SellaVia.Formulas in the frame's font
    /// family, vertically centred on its row, kept on the page like text (so it reaches the
    /// graphics and the PDF alike).
    /// </summary>
    public class PageFormulas
    {
        private static readonly FormulasFactoryForWinForms s_factory = new FormulasFactoryForWinForms();

        private readonly PageFrame m_frame;

        internal PageFormulas(PageFrame frame)
        {
            m_frame = frame;
            PenWidth = 0.01;
            Scale = 3.25;
        }

        /// <summary>Line width of fraction bars and roots, millimetres.</summary>
        public double PenWidth { get; set; }

        /// <summary>Font height of formulas, millimetres (3.25 sits with a 9 pt text font).</summary>
        public double Scale { get; set; }

        /// <summary>
        /// Writes latex at Current; without nextRow the row stays open behind it. scale sizes this
        /// formula on top of Scale (a long formula shrunk to the page width).
        /// </summary>
        public void OutTextRow(Graphics g, string latex, bool nextRow = true, double scale = 1)
        {
            Write(g, m_frame.Current.X, latex, nextRow, Scale * scale);
        }

        /// <summary>Writes latex at x on the page, as PageFrame.OutTextRowf's x (Current.X for the open row).</summary>
        public void OutTextRow(Graphics g, double x, string latex, bool nextRow = true)
        {
            Write(g, (float)x, latex, nextRow, Scale);
        }

        private void Write(Graphics g, float x, string latex, bool nextRow, double scale)
        {
            var canvas = new PageCanvas(m_frame, g, m_frame.PageFont.Family, (float)PenWidth);
            float width = s_factory.GetBounds(canvas, latex, scale).Width;
            if (m_frame.IsRowOnPage(m_frame.Row))
                s_factory.Draw(canvas, latex, scale, x, m_frame.Current.Y + m_frame.HeightRow / 2);
            m_frame.EndText(x + width, nextRow);
        }

        /// <summary>Formula canvas that keeps what is drawn on the frame's current page.</summary>
        private class PageCanvas : IFormulaCanvas
        {
            private readonly PageFrame m_frame;
            private readonly Graphics m_graphics;
            private readonly string m_family;
            private readonly float m_penWidth;

            public PageCanvas(PageFrame frame, Graphics g, string family, float penWidth)
            {
                m_frame = frame;
                m_graphics = g;
                m_family = family;
                m_penWidth = penWidth;
            }

            public float MeasureWidth(string text, float size, bool italic)
            {
                return PageFrame.Measure(text, Font(size, italic));
            }

            public float Ascent(float size, bool italic)
            {
                return PdfPageRenderer.Ascent(Font(size, italic));
            }

            public float Descent(float size, bool italic)
            {
                return PdfPageRenderer.Descent(Font(size, italic));
            }

            public void DrawText(string text, float size, bool italic, float x, float baseline)
            {
                m_frame.Record(m_graphics, new PageText { X = x, Y = baseline - Ascent(size, italic), Text = text, Font = Font(size, italic), Color = Color.Black });
            }

            public void DrawLines(PointF[] points)
            {
                for (int i = 1; i < points.Length; i++)
                    m_frame.Record(m_graphics, new PageLine { X1 = points[i - 1].X, Y1 = points[i - 1].Y, X2 = points[i].X, Y2 = points[i].Y, Width = m_penWidth, Color = Color.Black });
            }

            // Sizes come in millimetres, page fonts are given in points.
            private PageFont Font(float size, bool italic)
            {
                return new PageFont(m_family, size * 72f / 25.4f, false, italic, false);
            }
        }
    }
}
