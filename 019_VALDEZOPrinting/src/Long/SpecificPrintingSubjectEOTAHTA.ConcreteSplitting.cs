/*
 * Prints the concrete splitting failure check for the anchor that the selected rail's proof marks
 * as most loaded. It reads the splitting result (`sp`) from that anchor's EOTA proof and writes a
 * heading and the code reference. Next it writes a load line, with a bold red warning when
 * utilization is too high, followed by the design formulas. It ends with three seven-column,
 * one-row tables of the inputs, factors and result. Before each block, `CheckPagination` is called
 * with a row count, and all output moves down through `PageFrame`.
 */
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {

        /// <summary>
        /// Writes nothing, not even the heading, when there is no EOTA splitting proof or when
        /// `NRk_c` is missing or below 0.00001 in `_pointloadUnit`.
        /// </summary>
        protected override void PrintConcreteSplittingFailure(Graphics g)
        {
            // Only the rail's most loaded anchor is reported here, not each anchor.
            IAnchorMaxProofsEOTATotal maxAnchorProof = (_calculationService.
                SelectedRail.Proof as IRailProofEOTA).AnchorProofTotal.MaxLoadedAnchor;

            // A missing splitting entry ends the section silently, and so does one whose proof is
            // not an `IAnchorProofEOTA`.
            if (maxAnchorProof.N_sp == null || !(maxAnchorProof.N_sp.Proof is IAnchorProofEOTA))
                return;

            // The width is 2 units less than the client area, and each table starts 1 unit right
            // of the left bound, so there is a 1-unit margin on each side.
            double tableWidth = PageFrame.ClientBound.Width - 2f;
            // The seven columns each take 14% of `tableWidth`, 98% in total; with `tableWidth`
            // 180, each column is 25.2 wide and 3.6 stays unused at the right.
            var widthPerRow = new double[] { 0.14 * tableWidth, 0.14 * tableWidth, 0.14 * tableWidth, 0.14 * tableWidth, 0.14 * tableWidth, 0.14 * tableWidth, 0.14 * tableWidth };
            IAnchorProofEOTA anchorResultEOTA0 = maxAnchorProof.N_sp.Proof as IAnchorProofEOTA;
            // `sp` supplies every value printed in the three tables below.
            INspEOTA sp = anchorResultEOTA0.MaxProofs.N_sp.Nsp;

            //not calculated
            if (sp.NRk_c == null || sp.NRk_c.Value(_pointloadUnit) < 0.00001)
                return;
            // The blank row separates this section from the previous output.
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(ResultResource.TensionLoad + " - " + GeneralResource.ConcreteSplittingFailure), false);
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>EN 1992-4, 7.4.1.6");
            PageFrame.OutTextRow(false);
            // The printed load position is the first point load's `x` plus the splitting proof's
            // offset `dx`, both in `_linearUnit`; a load at 100 with `dx` 25 gives 125.
            Linear l1 = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorResultEOTA0.MaxProofs.N_sp.dx.Value(_linearUnit),
                _linearUnit);
            //t12
            PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {maxAnchorProof.N_sp.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {l1.ToString(_linearUnit)}", sp.Beta < ProgramProperties.MaxStressUtilization);
            // Beta exactly equal to `MaxStressUtilization` gives no red warning, and the previous
            // line is then passed false as well.
            if (sp.Beta > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

            // Each formula block first checks that its rows fit, then advances a row and renders
            // the LaTeX text.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N^a_{Ed} \le N_{Rd,sp} = \frac{N_{Rk,sp} }{ \gamma_{Mc}}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,sp} = N^0_{Rk} \cdot \psi_{ch,s,N} \cdot \psi_{ch,e,N} \cdot \psi_{ch,c,N} \cdot \psi_{re,N} \cdot \psi_{h,sp}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N^0_{Rk} = min(N^0_{Rk, c}; N_{Rk,p})");

            CheckPagination(2);
            // Formulas with fractions are given two rows instead of one.
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,s,N} = \frac{1 }{ (1 +\sum{i = 1}^{nch,N}[(1 - \frac{s_i }{ s_{cr, sp}})^{1, 5} \cdot \frac{N_i }{ N_0}])} ", false);
            // `s_{cr,sp}` is written at tab `_tabs[2]` beside the `psi_{ch,s,N}` formula; that
            // formula was output with false as its last argument.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"s_{cr,sp} = 2 \cdot c_{cr,sp}");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, e, N} = \left(\frac{c_1 }{ c_{cr, sp}}\right)^{0,5} \le 1");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,c,N} = \left(\frac{c_2 }{ c_{cr, sp}}\right)^{0,5} \le 1");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{re,N} = 0,5 + \frac{h_{ef} }{ 200} \le 1");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{h,sp} = \left(\frac{h }{ h_{min}}\right)^{2 / 3} \le max(1; ((h_{ef} + c_{cr, sp}) / h_{min})^{2 / 3}) \le 2");

            //F1, F24
            CheckPagination(5);
            // The table is placed 1 unit in from the left bound and 1.5 above the current Y, with
            // a single data row.
            var table1 = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widthPerRow);
            table1.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header cells drop their own frame; each header content instead gets a bottom line
            // through `FrameCell`.
            table1.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table1.HeaderHeight = tableRowHeight;
            table1.RowHeight = tableRowHeight;

            // Contents are filled only when the current row is on the current page. Otherwise
            // `Draw` still runs on a table with no content.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table1.HeaderCells[0].Content = new LaTeXCell(@"N_{Rk,sp} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 2 and 3 stay blank, so resistance values stay on the left and load,
                // resistance and utilization on the right.
                table1.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[4].Content = new LaTeXCell(@"N^a_{Ed} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[5].Content = new LaTeXCell(@"N_{Rd,sp} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[6].Content = new LaTeXCell(@"\beta=\frac{N^a_{Ed}}{N_{Rd,sp}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Data cells are drawn without frames, leaving the header's bottom line as the
                // only rule.
                for (int column = 0; column < table1.Colums; column++)
                    table1.Cells[0, column].IsDrawCellFrame = false;
                table1.Cells[0, 0].Content = new ValueCell(sp.NRk_sp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The partial factor is a plain number with two decimals, while forces use the
                // point-load unit and format.
                table1.Cells[0, 1].Content = new ValueCell(sp.GammaM_c.ToString("0.00"), PageFrame.Font);
                table1.Cells[0, 4].Content = new ValueCell(sp.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table1.Cells[0, 5].Content = new ValueCell(sp.NRd_sp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Beta is shown through `GetStressText` rather than a fixed number format.
                table1.Cells[0, 6].Content = new FormatCell(GetStressText(sp.Beta), PageFrame.Font);
            }

            table1.Draw(g, PageFrame);
            // Moving back one row makes the next table start one row higher than `Draw` left the
            // cursor.
            PageFrame.Row -= 1;

            //F2, F3, F4
            CheckPagination(5);
            // Same layout as the first table, showing the characteristic resistance, spacing and
            // edge factors.
            var table2 = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widthPerRow);
            table2.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table2.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table2.HeaderHeight = tableRowHeight;
            table2.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table2.HeaderCells[0].Content = new LaTeXCell(@"N^0_{Rk,c} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table2.HeaderCells[1].Content = new LaTeXCell(@"s " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table2.HeaderCells[2].Content = new LaTeXCell(@"s_{cr,sp} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table2.HeaderCells[3].Content = new LaTeXCell(@"\psi_{ch,s,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table2.HeaderCells[4].Content = new LaTeXCell(@"c_{cr,sp} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table2.HeaderCells[5].Content = new LaTeXCell(@"c_1 " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table2.HeaderCells[6].Content = new LaTeXCell(@"\psi_{ch,e,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int column = 0; column < table2.Colums; column++)
                    table2.Cells[0, column].IsDrawCellFrame = false;

                table2.Cells[0, 0].Content = new ValueCell(sp.NRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // `s` is the x of anchor 1 minus the x of anchor 0; anchors at 50 and 300 give
                // 250. The rail needs at least two anchors, and the sign follows their order.
                var s = Linear.Create(_calculationService.SelectedRail.Anchors[1].x.Value(_linearUnit) - _calculationService.SelectedRail.Anchors[0].x.Value(_linearUnit), _linearUnit);
                table2.Cells[0, 1].Content = new ValueCell(s.ToString(_linearUnit), PageFrame.Font);
                table2.Cells[0, 2].Content = new ValueCell(sp.s_cr.ToString(_linearUnit), PageFrame.Font);
                table2.Cells[0, 3].Content = new ValueCell(sp.Psi_ch_sN.ToString("0.00"), PageFrame.Font);
                table2.Cells[0, 4].Content = new ValueCell(sp.c_cr.ToString(_linearUnit), PageFrame.Font);
                table2.Cells[0, 5].Content = new ValueCell(sp.c1.ToString(_linearUnit), PageFrame.Font);
                table2.Cells[0, 6].Content = new ValueCell(sp.Psi_ch_eN.ToString("0.00"), PageFrame.Font);
            }

            table2.Draw(g, PageFrame);
            PageFrame.Row -= 1;

            //F5, F6
            CheckPagination(5);
            // Same layout again, showing the corner, reinforcement and member-thickness factors.
            var table3 = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widthPerRow);
            table3.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table3.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table3.HeaderHeight = tableRowHeight;
            table3.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table3.HeaderCells[0].Content = new LaTeXCell(@"c_{2,1} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table3.HeaderCells[1].Content = new LaTeXCell(@"c_{2,2} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table3.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,c,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table3.HeaderCells[3].Content = new LaTeXCell(@"\psi_{re,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table3.HeaderCells[4].Content = new LaTeXCell(@"h " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table3.HeaderCells[5].Content = new LaTeXCell(@"h_{min} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table3.HeaderCells[6].Content = new LaTeXCell(@"\psi_{h,sp}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int column = 0; column < table3.Colums; column++)
                    table3.Cells[0, column].IsDrawCellFrame = false;

                // Each corner distance is printed only when its edge flag `EdgeE1` or `EdgeE2` is
                // set, otherwise "N/A".
                table3.Cells[0, 0].Content = new ValueCell(Position.Geometry.EdgeE1 ? sp.c21.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table3.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeE2 ? sp.c22.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table3.Cells[0, 2].Content = new ValueCell(sp.Psi_ch_cN.ToString("0.00"), PageFrame.Font);
                table3.Cells[0, 3].Content = new ValueCell(sp.Psi_re.ToString("0.00"), PageFrame.Font);
                table3.Cells[0, 4].Content = new ValueCell(sp.h.ToString(_linearUnit), PageFrame.Font);
                table3.Cells[0, 5].Content = new ValueCell(sp.h_min.ToString(_linearUnit), PageFrame.Font);
                table3.Cells[0, 6].Content = new ValueCell(sp.Psi_h_sp.ToString("0.00"), PageFrame.Font);
            }

            // This final table is not followed by a row step back, so the spacing set by
            // `emptyLinesUnderTheTable` stays below the section.
            table3.Draw(g, PageFrame);
        }
    }
}
