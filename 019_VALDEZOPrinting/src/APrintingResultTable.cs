/*
 * Prints a result table that a subclass builds as blocks of preformatted string rows during
 * construction, one block per printBlock call on a PageFrame. On the first print, column positions
 * are measured across every block so that columns line up between blocks. If the widest layout
 * overflows the page, the frame font shrinks in 0.1 steps until it fits. A null row prints as a
 * separator line, a short row prints as one concatenated headline, and any other row is placed
 * cell by cell at the measured tab stops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Printing
{
    internal abstract class APrintingResultTable
    {
        /// <summary>
        /// Left x offset of each column; all zero until setColumnStarts runs, and index 0 is never
        /// set to anything but 0.
        /// </summary>
        protected double[] m_columnStarts;
        protected PageFrameFormatProvider m_formatProvider;

        protected APrintingResultTable(IApplicationService serviceContainer, int columnCount)
        {
            ColumnCount = columnCount;
            m_formatProvider = new PageFrameFormatProvider();
            m_columnStarts = new double[columnCount];
            m_columnStarts.Initialize();
            Blocks = new List<IList<string[]>>();

            // Subclasses fill Blocks here, inside the base constructor, so fields that a subclass
            // assigns in its own constructor body are not yet set when setContent runs.
            setContent(serviceContainer);
        }

        protected abstract void setContent(IApplicationService serviceContainer);


        protected int ColumnCount { get; private set; }

        /// <summary>
        /// Each block is a list of rows, and each row is an array of cell strings.
        /// </summary>
        public IList<IList<string[]>> Blocks { get; private set; }

        #region Format



        /// <summary>
        /// These helpers delegate to the format provider so that subclasses can compose markup
        /// inline; F instead formats a number with the current culture.
        /// </summary>
        protected string B(string value)
        {
            return m_formatProvider.Bold(value);
        }


        protected string U(string value)
        {
            return m_formatProvider.Underline(value);
        }

        protected string F(double value, string format)
        {
            return value.ToString(format);
        }


        protected string I(string value)
        {
            return m_formatProvider.Italic(value);
        }

        protected string D(string value)
        {
            return m_formatProvider.Down(value);
        }

        protected string T(string value)
        {
            return m_formatProvider.Top(value);
        }


        protected string T(double tab)
        {
            return m_formatProvider.Tab(tab);
        }


        protected string T(string value, double tab)
        {
            return m_formatProvider.Tab(value, tab);
        }


        protected string S(string value)
        {
            return m_formatProvider.Symbol(value);
        }


        protected string R(string value, int e)
        {
            return m_formatProvider.Root(value, e);
        }


        protected string V(string n, string i)
        {
            return m_formatProvider.Var(n, i);
        }


        protected string C(string v, string c)
        {
            return m_formatProvider.Color(v, c);
        }

        #endregion

        public virtual void printBlock(PageFrame pageFrame, Graphics g, int blockIndex)
        {
            if (Blocks == null) throw new InvalidOperationException("Blocks == null");
            if (Blocks.Count <= blockIndex) throw new IndexOutOfRangeException();

            // Column 1 starting at 0 means nothing has been measured yet, so the first call
            // measures every block and later calls reuse the result; this needs ColumnCount of at
            // least 2.
            if (m_columnStarts[1] == 0)
            {
                foreach (var block in Blocks)
                {
                    setColumnStarts(pageFrame, g, block);
                }
            }

            foreach (var row in Blocks[blockIndex])
            {
                if (isHeadline(row))
                {

                    string line = string.Empty;
                    foreach (var element in row)
                    {
                        line += element;
                    }

                    pageFrame.OutTextRowf(g, line);
                    continue;
                }


                // isHeadline is false for null, so null rows reach this separator case.
                if (row == null)
                {
                    pageFrame.LineRow(g);
                    continue;
                }




                printRow(pageFrame, g, row);
            }
        }

        protected virtual bool isHeadline(string[] row)
        {
            return row != null && row.Length < ColumnCount;
        }

        protected virtual void printRow(PageFrame pageFrame, Graphics g, string[] row)
        {
            for (int c = 0; c < row.Length; c++)
            {
                // Each cell goes to its column's tab stop, and true is passed only with the last
                // cell.
                pageFrame.OutTextRowf(g, T(row[c], m_columnStarts[c]), (c + 1) == row.Length);
            }
        }

        /// <summary>
        /// For each column, keeps the widest cell plus five spaces of padding, and the furthest
        /// point where the previous cell ends, as maxima over all rows and earlier calls.
        /// </summary>
        internal virtual void setColumnStarts(PageFrame pageFrame, Graphics g, IEnumerable<string[]> rows)
        {
            int cols = m_columnStarts.Length;
            var columnWidth = new double[cols];
            columnWidth.Initialize();


            bool exceedPageWidth = true;

            var defaultFontsize = pageFrame.Font.Size;
            var fontsize = pageFrame.Font.Size;

            while (exceedPageWidth)
            {
                // After the size has been reduced, earlier measurements are discarded so that the
                // retry starts from zero.
                if (fontsize != defaultFontsize)
                {
                    for (var i = 0; i < m_columnStarts.Length; i++)
                    {
                        columnWidth[i] = 0;
                        m_columnStarts[i] = 0;
                    }
                }

                // The frame keeps the font set here, so later printing uses the last size tried,
                // which is the one that fit.
                pageFrame.Font = getFont(pageFrame.Font, fontsize);

                foreach (var row in rows)
                {
                    if (row == null || isHeadline(row)) continue;

                    double x = pageFrame.MeasureString(g, row[0]).Width;
                    for (int c = 1; c < row.Length; c++)
                    {
                        double w = pageFrame.MeasureString(g, row[c]).Width + pageFrame.MeasureString(g, "     ").Width;
                        columnWidth[c] = Math.Max(columnWidth[c], w);
                        // Example: a first cell 40 wide and padding of 10 give x = 40; a 30-wide
                        // second cell makes columnWidth[1] = 40 and start[1] = 40, so the next
                        // column starts at 80 or later.
                        m_columnStarts[c] = Math.Max(m_columnStarts[c], x);
                        x = m_columnStarts[c] + columnWidth[c];
                    }
                }

                // The layout fits once the last column's start plus its width is within the client
                // width.
                exceedPageWidth = pageFrame.ClientBound.Width < m_columnStarts[cols - 1] + columnWidth[cols - 1];
                fontsize = fontsize - 0.1f;
            }
        }

        /// <summary>
        /// Only the family and size carry over to the new font; a null font is returned as null.
        /// </summary>
        protected Font getFont(Font font, float size)
        {
            if (font == null) return null;

            return new Font(font.FontFamily, size);
        }

        /// <summary>
        /// Numbers get two decimals; a Linear, Pointload or PointMoment value is converted only
        /// when the next cell holds a matching unit, otherwise it falls through to ToString; units
        /// give their symbol, and null gives an empty string.
        /// </summary>
        protected virtual string getString(object[] row, int index)
        {
            if (row[index] is double)
                return ((double)row[index]).ToString("0.00");


            if (row[index] is Linear && row[index + 1] is MeasurementUnit<Linear>)
                return ((Linear)row[index]).Value((MeasurementUnit<Linear>)row[index + 1]).ToString("0.00");
            if (row[index] is IMeasurementProperty<Linear> && row[index + 1] is MeasurementUnit<Linear>)
                return ((IMeasurementProperty<Linear>)row[index])[(MeasurementUnit<Linear>)row[index + 1]].ToString("0.00");

            if (row[index] is Pointload && row[index + 1] is MeasurementUnit<Pointload>)
                return ((Pointload)row[index]).Value((MeasurementUnit<Pointload>)row[index + 1]).ToString("0.00");
            if (row[index] is IMeasurementProperty<Pointload> && row[index + 1] is MeasurementUnit<Pointload>)
                return ((IMeasurementProperty<Pointload>)row[index])[(MeasurementUnit<Pointload>)row[index + 1]].ToString("0.00");

            if (row[index] is PointMoment && row[index + 1] is MeasurementUnit<PointMoment>)
                return ((PointMoment)row[index]).Value((MeasurementUnit<PointMoment>)row[index + 1]).ToString("0.00");
            if (row[index] is IMeasurementProperty<PointMoment> && row[index + 1] is MeasurementUnit<PointMoment>)
                return ((IMeasurementProperty<PointMoment>)row[index])[(MeasurementUnit<PointMoment>)row[index + 1]].ToString("0.00");

            if (row[index] is MeasurementUnit)
                return ((MeasurementUnit)row[index]).Symbol;
            if (row[index] != null)
                return row[index].ToString();

            return string.Empty;
        }
    }
}
