using System.Drawing;

namespace SellaVia
{
    /// <summary>
    /// Formula output of a page frame. The LaTeX source is written as it stands, in the frame's
    /// rows; no typesetting engine is at hand.
    /// </summary>
    public class PageFormulas
    {
        private readonly PageFrame m_frame;

        internal PageFormulas(PageFrame frame)
        {
            m_frame = frame;
            PenWidth = 0.01;
            Scale = 1;
        }

        /// <summary>Line width of fraction bars and roots, millimetres.</summary>
        public double PenWidth { get; set; }

        /// <summary>Size factor of formulas against the frame's font.</summary>
        public double Scale { get; set; }

        /// <summary>
        /// Writes latex at Current; without nextRow the row stays open behind it. scale sizes this
        /// formula on top of Scale (a long formula shrunk to the page width).
        /// </summary>
        public void OutTextRow(Graphics g, string latex, bool nextRow = true, double scale = 1)
        {
            var font = m_frame.PageFont;
            m_frame.OutTextRowf(g, m_frame.Current.X, m_frame.Row, Plain(latex), nextRow, Color.Black, font.With((float)(font.Size * Scale * scale), font.Bold));
        }

        /// <summary>Writes latex at x millimetres from the left of ClientBound.</summary>
        public void OutTextRow(Graphics g, double x, string latex, bool nextRow = true)
        {
            m_frame.OutTextRowf(g, m_frame.ClientBound.Left + (float)x, m_frame.Row, Plain(latex), nextRow, Color.Black);
        }

        // The source's own slashes would read as FString tags.
        private static string Plain(string latex)
        {
            return (latex ?? string.Empty).Replace("</", "< /");
        }
    }
}
