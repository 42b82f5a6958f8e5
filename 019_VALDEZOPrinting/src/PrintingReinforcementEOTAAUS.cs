/*
 * Writes the AUS supplementary reinforcement section into the shared page frame. It prints a
 * heading with the maximum bar spacing, then the steel check, then the development length, and
 * finally the lap length when the proof has a lap splice. Each block is a formula row followed by
 * a one-row table built by CreateTable and labelled by SetHeader. Every call advances the page
 * frame's row cursor, so the order of the calls is the order on paper. The units and formats come
 * from the inherited fields.
 */
using System;
using System.Drawing;
using System.Linq;
using FentaVan.Printing.Table;
using SellaVia;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing
{
    /// <summary>
    /// Prints the supplementary reinforcement check of the AUS design code for the most loaded
    /// anchor of a rail: tie force against the steel resistance, then the development and lap
    /// lengths of the bars.
    /// </summary>
    internal class PrintingReinforcementEOTAAUS : PrintingReinforcementEOTA
    {
        public PrintingReinforcementEOTAAUS(PageFrame pageFrame, IServiceProvider serviceContainer)
            : base(pageFrame, serviceContainer)
        {
        }

        /// <summary>
        /// Prints nothing unless the rail's most loaded anchor has a supplementary reinforcement
        /// anchor whose proof holds an AUS reinforcement.
        /// </summary>
        public new void Print(Graphics g, int page, IRail rail)
        {
            // The null-conditional chain yields null for a missing rail, for a proof of another
            // kind, or for no reinforcement anchor; none of these throws.
            var anchor = ((rail?.Proof as IRailProofEOTA)?.AnchorProofTotal as IAnchorProofTotalEOTA)?.MaxLoadedAnchor?.SupplementaryReinforcement;
            // Casting to the AUS interface means reinforcement of any other kind ends the method
            // here, without printing.
            var reinforcement = (anchor?.Proof as IAnchorProofEOTA)?.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementEOTAAUS;
            if (reinforcement == null)
            {
                return;
            }

            PageFrame.OutTextRow();
            // A new page is started when fewer than 16 rows remain, so the section does not begin
            // at the foot of a page.
            if (PageFrame.RowDistanceToPageEnd() < 16)
                PageFrame.NewPage();

            PageFrame.OutTextRowf(g, $"{U(ResultResource.SupplementaryReinforcementForShearLoads)}");
            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumCenterDistanceOfAdditionalReinforcement}:</TAB/{90}/>{V("s", "re")} = {reinforcement.s_re.ToString(_linearUnit, _mainLinearUnitFormat, true)}");
            PageFrame.OutTextRow();

            PageFrame.OutTextRowf(g, $"{ResultResource.SupplementaryReinforcementSteelFailure}");
            PageFrame.OutTextRow();
            // The counts passed to CheckPagination grow with what follows: 2 before a single
            // formula, 5 before a table and 8 before a heading with a formula.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // In an interpolated string, doubled braces become single ones, so "N_{{re}}" reaches
            // the LaTeX renderer as "N_{re}".
            PageFrame.Formulas.OutTextRow(g, $"N_{{re}}\\le \\phi_{{re}} \\cdot \\sum_{{j=1}}^{{n_{{re}}}} N_{{st,j}}");
            PageFrame.OutTextRow();

            CheckPagination(5);
            var table = CreateTable();
            // Headers and values are set only when the current row lies on the page being printed;
            // Draw runs in both cases.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // Seven headers are needed, one per column made by CreateTable, because SetHeader
                // indexes one header per column.
                SetHeader(table, $"n_{{re}}", $"\\sum L_{{st}} {_linearUnitSymbol}", $"\\sum N_{{st,j}} {_pointloadUnitSymbol}", $"\\phi_{{re}}", $"N_{{re}} {_pointloadUnitSymbol}", $"\\phi_{{re}} \\cdot \\sum N_{{st,j}} {_pointloadUnitSymbol}", $"\\beta_{{re}}");
                table.Cells[0, 0].Content = new ValueCell(reinforcement.n_re.ToString(), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(reinforcement.Sum_Lst.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(reinforcement.Sum_Nstj.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(reinforcement.Phi_re.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(reinforcement.Nre.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(reinforcement.Phi_re_Sum_Nstj.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(GetStressText(reinforcement.Beta_re), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            PageFrame.OutTextRow();

            CheckPagination(8);
            PageFrame.OutTextRowf(g, $"{ResultResource.SupplementaryReinforcementAnchorBreak}");
            PageFrame.OutTextRow();
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"L_{{sy.t}}= max(\\frac{{0.5 \\cdot k_1 \\cdot k_3 \\cdot f_{{sy}} \\cdot d_b}}{{k_2 \\cdot \\sqrt{{f'_c}}}}; 0.058 \\cdot f_{{sy}} \\cdot k_1 \\cdot d_b)");
            PageFrame.OutTextRow();

            CheckPagination(5);
            table = CreateTable();
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // This table has only five values, so the last two headers are empty strings that
                // fill the remaining columns.
                SetHeader(table, $"k_1", $"k_2", $"k_3", $"c_d {_linearUnitSymbol}", $"L_{{sy.t}} {_linearUnitSymbol}", $"", $"");
                // "0.0##" shows one to three decimals: 1 prints as "1.0" and 0.7254 as "0.725".
                table.Cells[0, 0].Content = new ValueCell(reinforcement.k1.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(reinforcement.k2.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(reinforcement.k3.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(reinforcement.cd.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(reinforcement.Lsyt.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            PageFrame.OutTextRow();

            var lapSplice = reinforcement.LapSplice;
            // The lap splice is optional; without it the section ends after the development-length
            // table.
            if (lapSplice == null)
            {
                return;
            }

            PageFrame.OutTextRowf(g, $"{ResultResource.AnchorageOutsideTheBreakoutBodyLapSplice}");
            PageFrame.OutTextRow();
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"L_{{sy.t.lap}}= k_7 \\cdot L_{{sy.t}}");
            PageFrame.OutTextRow();

            CheckPagination(5);
            table = CreateTable();
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                SetHeader(table, $"k_1", $"k_2", $"k_3", $"k_7", $"0.058 \\cdot f_{{sy}} \\cdot k_1 \\cdot d_b {_linearUnitSymbol}", $"k_7 \\cdot L_{{sy.t}} {_linearUnitSymbol}", $"L_{{sy.t.lap}} {_linearUnitSymbol}");
                table.Cells[0, 0].Content = new ValueCell(lapSplice.k1.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(lapSplice.k2.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(lapSplice.k3.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(lapSplice.k7.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(lapSplice.fsyk1db0058.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(lapSplice.k705k1k3fsydb_Div_k2Sqrtfc.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(lapSplice.Lsyt_lap.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            PageFrame.OutTextRow();
        }

        /// <summary>
        /// A one-row table of seven equal columns under the current row, frames drawn by the
        /// header contents only.
        /// </summary>
        private Table CreateTable()
        {
            // The seven columns take 0.14 each, 98% of the width in total. For a client width of
            // 502, wp is 500, each column is 70 and 490 is used.
            double wp = PageFrame.ClientBound.Width - 2;
            var widths = Enumerable.Repeat(wp * 0.14, 7).ToArray();
            // The table is placed 1 unit in from the left edge, 1.5 above the current Y, with a
            // single body row.
            var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            return table;
        }

        /// <summary>
        /// Loops over table.Colums, so headers must hold at least that many strings and any extras
        /// are ignored. The body cells lose their frames here, not in CreateTable.
        /// </summary>
        private void SetHeader(Table table, params string[] headers)
        {
            for (int j = 0; j < table.Colums; j++)
            {
                table.HeaderCells[j].Content = new LaTeXCell(headers[j], PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.Cells[0, j].IsDrawCellFrame = false;
            }
        }
    }
}
