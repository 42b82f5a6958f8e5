using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

namespace SellaVia
{
    /// <summary>
    /// Printing canvas: lays text out in rows of HeightRow millimetres inside ClientBound and
    /// counts rows across pages, so a subject can draw all its content for every page and only
    /// the rows of the current Page are drawn. What is drawn is kept per page (Pages) and goes to
    /// the graphics when one is given (printer, preview, EMF); RenderPdf writes the kept pages.
    /// </summary>
    public class PageFrame
    {
        /// <summary>Height of the header band above ClientBound, millimetres.</summary>
        private const float HeaderHeight = 22f;

        /// <summary>Height of the footer band below ClientBound, millimetres.</summary>
        private const float FooterHeight = 8f;

        private readonly Dictionary<int, PageContent> m_pages = new Dictionary<int, PageContent>();
        private Print_PHYSICAL m_printer = new Print_PHYSICAL();
        private PageFont m_font = new PageFont("Arial", 9f, false, false, false);
        private Font m_gdiFont;
        private float m_x;
        private float m_rowHeight;

        public PageFrame()
        {
            Row = 1;
            Page = 1;
            Formulas = new PageFormulas(this);
            m_rowHeight = RowHeightOf(m_font);
            Init(m_printer);
        }

        #region Layout

        /// <summary>Text area of every page, millimetres.</summary>
        public RectangleF ClientBound { get; set; }

        /// <summary>Running row over all pages, starting at 1.</summary>
        public int Row { get; set; }

        /// <summary>Page being drawn now, starting at 1.</summary>
        public int Page { get; set; }

        /// <summary>
        /// Height of one row, millimetres, from the font given to Init; a font set later (a
        /// shrunk table, a title) does not move the rows.
        /// </summary>
        public float HeightRow => m_rowHeight;

        /// <summary>Rows that fit into ClientBound.</summary>
        public int RowsPerPage => Math.Max(1, (int)(ClientBound.Height / HeightRow));

        /// <summary>Row of Row within its page, starting at 1.</summary>
        public int RowOfPage => (Math.Max(Row, 1) - 1) % RowsPerPage + 1;

        /// <summary>Writing position: top left of the current row, moved right by unfinished text.</summary>
        public PointF Current => new PointF(ClientBound.Left + m_x, ClientBound.Top + (RowOfPage - 1) * HeightRow);

        /// <summary>Font of the following text.</summary>
        public Font Font
        {
            get { return m_gdiFont ?? (m_gdiFont = ToGdiFont(m_font)); }
            set
            {
                m_gdiFont = value;
                m_font = ToPageFont(value);
            }
        }

        /// <summary>Formula (LaTeX) output in rows.</summary>
        public PageFormulas Formulas { get; }

        public int PageOfRow(int row)
        {
            return (Math.Max(row, 1) - 1) / RowsPerPage + 1;
        }

        public int get_PageOfRow(int row)
        {
            return PageOfRow(row);
        }

        /// <summary>Rows left on the page of Row, the current row included.</summary>
        public int RowDistanceToPageEnd()
        {
            return RowsPerPage - RowOfPage + 1;
        }

        /// <summary>Moves Row to the first row of the next page unless it already is a first row.</summary>
        public void NewPage()
        {
            m_x = 0;
            if (RowOfPage > 1)
                Row = PageOfRow(Row) * RowsPerPage + 1;
        }

        /// <summary>Sets Row to the first row of its page that starts at or below y.</summary>
        public void SetRowAtCurrentY(double y)
        {
            m_x = 0;
            int first = (PageOfRow(Row) - 1) * RowsPerPage + 1;
            Row = first + Math.Max(0, (int)Math.Ceiling((y - ClientBound.Top) / HeightRow - 0.001));
        }

        /// <summary>Takes paper and margins from the printer; the header and footer bands stay outside ClientBound.</summary>
        public void Init(Print_PHYSICAL printer)
        {
            m_printer = printer;
            var m = printer.Margins;
            ClientBound = new RectangleF(m.Left, m.Top + HeaderHeight,
                printer.PaperWidth - m.Left - m.Right,
                printer.PaperHeight - m.Top - m.Bottom - HeaderHeight - FooterHeight);
        }

        public void Init(Print_PHYSICAL printer, Font font)
        {
            Font = font;
            m_rowHeight = RowHeightOf(m_font);
            Init(printer);
        }

        #endregion

        #region Page data

        public bool WaterMarkVisible { get; set; }

        public string WaterMarkText { get; set; }

        /// <summary>Maker's address, printed in the footer.</summary>
        public string TextDALNONO_LANLADEX { get; set; }

        public IStructureProject Data_Project { get; set; }

        public Bitmap LogoBitmap { get; set; }

        /// <summary>Extra text printed in the header under the object text.</summary>
        public string AddInfo { get; set; }

        public bool ColorBlackWhite { get; set; }

        /// <summary>What was drawn on each page so far, by page number.</summary>
        public IReadOnlyList<PageContent> Pages => m_pages.Values.OrderBy(p => p.Number).ToList();

        #endregion

        #region Text

        /// <summary>Ends the current row; at the top of a page only when topSpace is set.</summary>
        public void OutTextRow(bool topSpace = false)
        {
            OutTextRow(1, topSpace);
        }

        public void OutTextRow(int rows, bool topSpace = false)
        {
            m_x = 0;
            for (int i = 0; i < rows; i++)
            {
                if (RowOfPage == 1 && !topSpace)
                    continue;
                Row++;
            }
        }

        /// <summary>Writes plain text from the left edge; without nextRow the row stays open behind it.</summary>
        public void OutTextRow(Graphics g, string text, bool nextRow = true)
        {
            if (IsRowOnPage(Row))
                Record(g, new PageText { X = ClientBound.Left, Y = Current.Y, Text = text, Font = m_font, Color = Color.Black });
            if (nextRow)
            {
                m_x = 0;
                Row++;
            }
            else
                m_x = Measure(text ?? string.Empty, m_font);
        }

        /// <summary>
        /// Writes formatted text at Current; without nextRow the row stays open behind it. isBold
        /// and underlined add their style to the frame's font for this text.
        /// </summary>
        public void OutTextRowf(Graphics g, string text, bool nextRow = true, Color? color = null, bool isBold = false, bool underlined = false)
        {
            OutTextRowf(g, Current.X, Row, text, nextRow, color, isBold, underlined);
        }

        /// <summary>Writes formatted text at x on row; with nextRow the row after it becomes Row.</summary>
        public void OutTextRowf(Graphics g, float x, int row, string text, bool nextRow = true, Color? color = null, bool isBold = false, bool underlined = false)
        {
            var font = new PageFont(m_font.Family, m_font.Size, m_font.Bold || isBold, m_font.Italic, m_font.Underline || underlined);
            OutTextRowf(g, x, row, text, nextRow, color ?? Color.Black, font);
        }

        internal void OutTextRowf(Graphics g, float x, int row, string text, bool nextRow, Color color, PageFont font)
        {
            Row = row;
            float y = Current.Y;
            var items = FString.Layout(text, font, color, x, y, ClientBound.Left, Measure, out float width);
            if (IsRowOnPage(row))
                foreach (var item in items)
                    Record(g, item);
            if (nextRow)
            {
                m_x = 0;
                Row = row + 1;
            }
            else
                m_x = x + width - ClientBound.Left;
        }

        /// <summary>Writes formatted text wrapped at the width of ClientBound, each line put into format.</summary>
        public void OutTextMultiRowf(Graphics g, string text, string format = "{0}")
        {
            foreach (var line in Wrap(text ?? string.Empty, format))
                OutTextRowf(g, ClientBound.Left, Row, string.Format(format, line));
        }

        /// <summary>Size of formatted text in millimetres.</summary>
        public SizeF MeasureString(Graphics g, string text)
        {
            FString.Layout(text, m_font, Color.Black, 0, 0, 0, Measure, out float width);
            return new SizeF(width, HeightRow);
        }

        private IEnumerable<string> Wrap(string text, string format)
        {
            foreach (var paragraph in text.Replace("\r", "").Split('\n'))
            {
                string line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    string next = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && MeasureString(null, string.Format(format, next)).Width > ClientBound.Width)
                    {
                        yield return line;
                        next = word;
                    }
                    line = next;
                }
                yield return line;
            }
        }

        #endregion

        #region Lines and images

        /// <summary>
        /// Draws a line of width millimetres across ClientBound in the middle of the current row
        /// and ends the row; a separator may be dotted or coloured.
        /// </summary>
        public void LineRow(Graphics g, float width = 0.25f, DashStyle dashStyle = DashStyle.Solid, Color? color = null)
        {
            LineRow(g, ClientBound.Left, ClientBound.Right, true, width, dashStyle, color ?? Color.Black);
        }

        public void LineRow(Graphics g, float left, float right, bool nextRow)
        {
            LineRow(g, left, right, nextRow, 0.25f, DashStyle.Solid, Color.Black);
        }

        private void LineRow(Graphics g, float left, float right, bool nextRow, float width, DashStyle dashStyle, Color color)
        {
            float y = Current.Y + HeightRow / 2;
            if (IsRowOnPage(Row))
                Record(g, new PageLine { X1 = left, Y1 = y, X2 = right, Y2 = y, Width = width, Color = color, Dash = dashStyle });
            if (nextRow)
            {
                m_x = 0;
                Row++;
            }
        }

        /// <summary>Draws a line on the current page.</summary>
        public void DrawLine(Graphics g, float width, float x1, float y1, float x2, float y2)
        {
            Record(g, new PageLine { X1 = x1, Y1 = y1, X2 = x2, Y2 = y2, Width = width, Color = Color.Black });
        }

        /// <summary>Draws image into rect on the current page; keepRatio fits it without distortion.</summary>
        public void DrawImage(Graphics g, Image image, RectangleF rect, bool keepRatio)
        {
            if (keepRatio && image.Width > 0 && image.Height > 0)
            {
                float scale = Math.Min(rect.Width / image.Width, rect.Height / image.Height);
                rect = new RectangleF(rect.X, rect.Y, image.Width * scale, image.Height * scale);
            }
            using (var stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                Record(g, new PageImage { Bounds = rect, Png = stream.ToArray() });
            }
        }

        /// <summary>
        /// Starts the current Page anew with its frame: header with logo, project and object
        /// text, footer with page text and address, and the watermark when visible. The subject
        /// then lays out its content from row 1 again. g is drawn on in millimetres (turned for a
        /// landscape sheet as the subject is) and left in its own units.
        /// </summary>
        public void Draw(Graphics g, string pageText, string objectText)
        {
            m_pages.Remove(Page);
            Row = 1;
            m_x = 0;
            var state = g?.Save();
            if (g != null)
            {
                g.PageUnit = GraphicsUnit.Millimeter;
                g.PageScale = 1;
                if (m_printer.PrintDocument != null && m_printer.PrintDocument.DefaultPageSettings.Landscape)
                    m_printer.Drive270(ref g);
            }
            var m = m_printer.Margins;
            float left = m.Left, right = m_printer.PaperWidth - m.Right;
            float top = m.Top, bottom = ClientBound.Bottom + FooterHeight;
            var black = Color.Black;
            Record(g, new PageRectangle { Bounds = new RectangleF(left, top, right - left, bottom - top), Width = 0.25f, Color = black });
            DrawLine(g, 0.25f, left, ClientBound.Top - 1, right, ClientBound.Top - 1);
            DrawLine(g, 0.25f, left, ClientBound.Bottom + 1, right, ClientBound.Bottom + 1);
            if (LogoBitmap != null)
                DrawImage(g, LogoBitmap, new RectangleF(right - 40, top + 2, 38, HeaderHeight - 5), true);
            float y = top + 2;
            var bold = m_font.With(m_font.Size, true);
            if (Data_Project != null)
            {
                Record(g, new PageText { X = left + 2, Y = y, Text = Data_Project.PrNr, Font = bold, Color = black });
                for (int i = 0; i < 3; i++)
                    Record(g, new PageText { X = left + 2, Y = y + (i + 1) * HeightRow, Text = Data_Project.get_BP(i), Font = m_font, Color = black });
            }
            Record(g, new PageText { X = left + (right - left) / 2, Y = y, Text = objectText, Font = bold, Color = black });
            Record(g, new PageText { X = left + (right - left) / 2, Y = y + HeightRow, Text = AddInfo, Font = m_font, Color = black });
            Record(g, new PageText { X = left + 2, Y = ClientBound.Bottom + 2, Text = TextDALNONO_LANLADEX, Font = m_font, Color = black });
            Record(g, new PageText { X = right - 2 - Measure(pageText ?? string.Empty, m_font), Y = ClientBound.Bottom + 2, Text = pageText, Font = m_font, Color = black });
            if (WaterMarkVisible && !string.IsNullOrEmpty(WaterMarkText))
            {
                var mark = m_font.With(m_font.Size * 3, true);
                // A text given with line breaks is written line under line.
                var lines = WaterMarkText.Replace("\r", "").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    float x = ClientBound.Left + (ClientBound.Width - Measure(lines[i], mark)) / 2;
                    Record(g, new PageText { X = x, Y = ClientBound.Top + ClientBound.Height / 2 + i * RowHeightOf(mark), Text = lines[i], Font = mark, Color = ColorBlackWhite ? Color.LightGray : Color.LightPink });
                }
            }
            if (g != null)
                g.Restore(state);
        }

        #endregion

        #region Output

        /// <summary>Draws a kept page onto g (millimetre units), e.g. for a printer or an EMF file.</summary>
        public void RenderPage(Graphics g, int page)
        {
            if (!m_pages.TryGetValue(page, out var content))
                return;
            g.PageUnit = GraphicsUnit.Millimeter;
            g.PageScale = 1;
            foreach (var item in content.Items)
                DrawGdi(g, item);
        }

        /// <summary>Writes the kept pages as one PDF.</summary>
        public void RenderPdf(Stream stream)
        {
            PdfPageRenderer.Save(Pages, stream);
        }

        #endregion

        #region Internals

        internal bool IsRowOnPage(int row)
        {
            return PageOfRow(row) == Page;
        }

        internal PageFont PageFont => m_font;

        /// <summary>Ends text written up to right: the next row, or the row stays open behind it.</summary>
        internal void EndText(float right, bool nextRow)
        {
            if (nextRow)
            {
                m_x = 0;
                Row++;
            }
            else
                m_x = right - ClientBound.Left;
        }

        private static float RowHeightOf(PageFont font)
        {
            return font.Size * 25.4f / 72f * 1.5f;
        }

        /// <summary>Keeps item on the current page and draws it onto g if there is one.</summary>
        internal void Record(Graphics g, PageItem item)
        {
            if (item is PageText text && string.IsNullOrEmpty(text.Text))
                return;
            if (!m_pages.TryGetValue(Page, out var content))
                m_pages[Page] = content = new PageContent(Page, new SizeF(m_printer.PaperWidth, m_printer.PaperHeight));
            content.Items.Add(item);
            if (g != null)
                DrawGdi(g, item);
        }

        /// <summary>Text width in millimetres, measured device-independently.</summary>
        internal static float Measure(string text, PageFont font)
        {
            return PdfPageRenderer.MeasureWidth(text, font);
        }

        internal static PageFont ToPageFont(Font font)
        {
            return new PageFont(font.Name, font.SizeInPoints, font.Bold, font.Italic, font.Underline);
        }

        internal static Font ToGdiFont(PageFont font)
        {
            var style = (font.Bold ? FontStyle.Bold : FontStyle.Regular) | (font.Italic ? FontStyle.Italic : FontStyle.Regular)
                | (font.Underline ? FontStyle.Underline : FontStyle.Regular);
            return new Font(font.Family, font.Size, style, GraphicsUnit.Point);
        }

        internal static float MeasureGdi(Graphics g, string text, PageFont font)
        {
            using (var gdiFont = ToGdiFont(font))
                return g.MeasureString(text, gdiFont, PointF.Empty, StringFormat.GenericTypographic).Width;
        }

        internal static void DrawGdi(Graphics g, PageItem item)
        {
            switch (item)
            {
                case PageText t:
                    using (var font = ToGdiFont(t.Font))
                    using (var brush = new SolidBrush(t.Color))
                        g.DrawString(t.Text, font, brush, t.X, t.Y, StringFormat.GenericTypographic);
                    break;
                case PageLine l:
                    using (var pen = new Pen(l.Color, l.Width) { DashStyle = l.Dash })
                        g.DrawLine(pen, l.X1, l.Y1, l.X2, l.Y2);
                    break;
                case PageRectangle r:
                    if (r.Fill)
                        using (var brush = new SolidBrush(r.Color))
                            g.FillRectangle(brush, r.Bounds);
                    else
                        using (var pen = new Pen(r.Color, r.Width))
                            g.DrawRectangle(pen, r.Bounds.X, r.Bounds.Y, r.Bounds.Width, r.Bounds.Height);
                    break;
                case PageImage i:
                    using (var stream = new MemoryStream(i.Png))
                    using (var image = Image.FromStream(stream))
                        g.DrawImage(image, i.Bounds);
                    break;
            }
        }

        #endregion
    }
}
