/*
 * Draws a seven-column grid of bracket loads with a name row, a unit row, and then one row per
 * bracket. Each bracket row shows three forces in the main point-load unit and three moments in
 * the main moment unit. print draws the grid only when the frame's current row lies on the
 * requested page. It always advances the row position by the table's height, so later content
 * lands in the same place on every page pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FentaVan.Extensions;
using FentaVan.Printing.Table;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;

namespace VALDEZO.Printing
{
    internal class BracketLoadTable
    {
        private double m_width;
        private double m_columnWidth;
        private PageFrameFormatProvider m_formatProvider;

        /// <summary>
        /// Null brackets or measurementService throw through ThrowIfNull.
        /// </summary>
        public BracketLoadTable(ICollection<IBracket> brackets, IMeasurementService measurementService, double width)
        {
            Brackets = brackets.ThrowIfNull("brackets");
            MeasurementService = measurementService.ThrowIfNull("measurementService");
            m_width = width;
            m_columnWidth = width / 7.0;
            m_formatProvider = new PageFrameFormatProvider();
        }

        ICollection<IBracket> Brackets { get; set; }
        IMeasurementService MeasurementService { get; set; }
        
        /// <summary>
        /// Two header rows plus one row per bracket; for example, three brackets give 5 rows.
        /// </summary>
        internal int Rows { get { return Brackets.Count + 2; } }
        Table Table { get; set; }

        public void print(PageFrame pageFrame, Graphics g, int page)
        {
            pageFrame.ThrowIfNull("pageFrame");
            g.ThrowIfNull("g");

            // Only the page holding the current row draws the grid; the row advance below runs on
            // every call.
            if (pageFrame.PageOfRow(pageFrame.Row) == page)
            {
                Table = new Table();
                initTable(pageFrame);
                printTable(g);
                
            }
            
            // With 3 brackets Rows is 5, so Y moves down by 1 + 6 = 7 row heights.
            pageFrame.SetRowAtCurrentY(pageFrame.Current.Y + pageFrame.HeightRow + pageFrame.HeightRow * (Rows + 1));
            pageFrame.OutTextRow(false);
        }


        void initTable(PageFrame pageFrame)
        {
            Table.Font = pageFrame.Font;
            var width = pageFrame.ClientBound.Width - 1;
            // The grid starts at the current Y and spans the client width minus one, with seven
            // columns and one row height per row.
            Table.Init(pageFrame.ClientBound.Left, pageFrame.Current.Y, width, pageFrame.HeightRow * Rows, 7, Rows);
            // The name row gets double height, and the first two rows are the fixed header rows.
            Table.set_RowHeight(0, pageFrame.HeightRow * 2);
            Table.FixedRows = 2;
            Table.LineWidth = 0.25f;
        }

        private void printTable(System.Drawing.Graphics g)
        {
            string unit = string.Format("[{0}]", MeasurementService.MainPointloadUnit.Symbol);
            Table.Draw(g);
            // 첫번째 열 제목 쓰기.
            Table.fTextMatrix(ref g, 0, 0, "Bracket");
            // Cells are addressed as (row, column): row 0 holds the quantity name and row 1 its
            // unit in brackets.
            Table.fTextMatrix(ref g, 0, 1, m_formatProvider.Var("F" , "x"));
            Table.fTextMatrix(ref g, 1, 1, unit);
            Table.fTextMatrix(ref g, 0, 2, m_formatProvider.Var("F" , "y"));
            Table.fTextMatrix(ref g, 1, 2, unit);
            Table.fTextMatrix(ref g, 0, 3, m_formatProvider.Var("F" , "z"));
            Table.fTextMatrix(ref g, 1, 3, unit);

            unit = string.Format("[{0}]", MeasurementService.MainPointMomentUnit.Symbol);
            Table.fTextMatrix(ref g, 0, 4, m_formatProvider.Var("M" , "x"));
            Table.fTextMatrix(ref g, 1, 4, unit);
            Table.fTextMatrix(ref g, 0, 5, m_formatProvider.Var("M" , "y"));
            Table.fTextMatrix(ref g, 1, 5, unit);
            Table.fTextMatrix(ref g, 0, 6, m_formatProvider.Var("M" , "z"));
            Table.fTextMatrix(ref g, 1, 6, unit);

            // 나머지 데이터 쓰기.
            foreach (var item in Brackets)
            {
                // Bracket numbers are 1-based positions in the collection, and data starts after
                // the two header rows, so the third bracket is labeled 3 and goes in table row 4.
                var bracketIndex = Brackets.ToList().IndexOf(item) + 1;
                var bracketName = bracketIndex.ToString();
                Table.fTextMatrix(ref g, bracketIndex + 1, 0, bracketName);

                Table.fTextMatrix(ref g, bracketIndex + 1, 1, item.Load.Fx.ToString(MeasurementService.MainPointloadUnit, false));
                Table.fTextMatrix(ref g, bracketIndex + 1, 2, item.Load.Fy.ToString(MeasurementService.MainPointloadUnit, false));
                Table.fTextMatrix(ref g, bracketIndex + 1, 3, item.Load.Fz.ToString(MeasurementService.MainPointloadUnit, false));
                Table.fTextMatrix(ref g, bracketIndex + 1, 4, item.Load.Mx.ToString(MeasurementService.MainPointMomentUnit, false));
                Table.fTextMatrix(ref g, bracketIndex + 1, 5, item.Load.My.ToString(MeasurementService.MainPointMomentUnit, false));
                Table.fTextMatrix(ref g, bracketIndex + 1, 6, item.Load.Mz.ToString(MeasurementService.MainPointMomentUnit, false));

            }
        }
    }
}
