/*
 * Prints the concrete cone failure check for the most heavily loaded anchor of the selected rail
 * in the long printout. It takes the anchor's concrete cone proof and writes a heading, the load
 * position, the governing formulas and three one-row tables of input values and results, all
 * through the shared PageFrame cursor. Each table is built at the current Y and drawn, and then
 * the row counter moves so the next block starts below it. Nothing is printed when the rail has no
 * concrete cone result.
 */
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        #region Failure

        /// <summary>
        /// Leaves output untouched when the governing anchor has no concrete cone proof, so callers
        /// can call it for every rail.
        /// </summary>
        protected override void PrintConcreteConeFailure(Graphics g)
        {
            // Takes the anchor with the highest load from the rail's total anchor proof; its N_c
            // entry holds the governing concrete cone result and the anchor index.
            IAnchorMaxProofsEOTATotal anchorMaxProofsEOTATotal = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            var anchorProofEOTA = anchorMaxProofsEOTATotal.N_c?.Proof as IAnchorProofEOTA;

            // Stops if either the N_c entry is missing or its proof is not an EOTA anchor proof,
            // because every later line reads from maxProof.
            if (anchorMaxProofsEOTATotal.N_c is null || anchorProofEOTA is null)
                return;

            // The usable width is the client width less 2, which matches the table width and the
            // left offset of 1 used below, so a one-unit margin is left on each side.
            double maxX = PageFrame.ClientBound.Width - 2;
            // There are seven columns, each 14 % of maxX, so they fill 98 % of the table width;
            // e.g. maxX = 180 gives 25.2 per column.
            double[] relativeWidthPercentages = {
                1d * 0.14 * maxX,
                1d * 0.14 * maxX,
                1d * 0.14 * maxX,
                1d * 0.14 * maxX,
                1d * 0.14 * maxX,
                1d * 0.14 * maxX,
                1d * 0.14 * maxX,
            };

            var maxProof = anchorProofEOTA.MaxProofs.N_c;

            #region ConcreteConeFailure (Beton-Ausbruchwiderstand "N_(Rk,c)")

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.ConcreteConeFailure}"), false);
            // The TAB tag places the standard reference at a fixed distance from the right edge of
            // the client area, on the same row as the heading.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.5"}");
            PageFrame.OutTextRow(false);

            // The position of the load is the x of the first point load plus the dx of the
            // governing proof, both read in the linear unit; e.g. 500 mm + 120 mm = 620 mm. This
            // needs at least one point load.
            Linear tensionLoadPosition = Linear.Create(
                Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.dx.get_Value(this._linearUnit), _linearUnit);

            // The anchor index is zero-based, so 1 is added for display. The last argument is true
            // only while the utilization is below the limit.
            PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {anchorMaxProofsEOTATotal.N_c.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {tensionLoadPosition.ToString(_linearUnit)}", maxProof.Beta_N_c < ProgramProperties.MaxStressUtilization);

            // A red bold note is added on the same row when utilization exceeds the allowed
            // maximum.
            if (maxProof.Beta_N_c > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The check prints first, then the characteristic resistance as the basic value times
            // the four psi factors, then the basic value itself.
            PageFrame.Formulas.OutTextRow(g, @"N^a_{Ed} \le N_{Rd,c} = \frac{N_{Rk,c}}{ \gamma_{Mc}}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,c} = N^0_{Rk,c} \cdot \psi_{ch,s,N} \cdot \psi_{ch,e,N} \cdot \psi_{ch,c,N} \cdot \psi_{re,N}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N^0_{Rk, c} = k_1 \cdot \sqrt{f_{ck}} \cdot h_{ef}^{1,5}");

            CheckPagination(2);

            #endregion

            #region Geometry for concrete cone

            PageFrame.OutTextRow(2, true);
            // The spacing factor and its critical spacing s_cr,N are written on one row; the
            // second formula starts at _tabs[2].
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,s,N}=\frac {1} {1 + \sum_{i=1}^{n_{ch,N}} \left [  {\left ( 1- \frac {s_{i}} {s_{cr,N}} \right ) }^{1,5} \cdot \frac {N_{i}} {N_{0}} \right ]}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"s_{cr,N} = 2 \cdot\left(2, 8 - 1, 3 \cdot \frac {h_{ef} }{ 180}\right) \cdot h_{ef} \geq 3 \cdot h_{ef}");
            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            // The edge factors for c1 and c2 both use c_cr,N, which is half of s_cr,N; e.g. s_cr,N
            // = 300 mm gives c_cr,N = 150 mm.
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, e, N} = \left(\frac{c_1 }{ c_{cr, N}}\right)^{0,5} \le 1 ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"c_{cr,N} = 0,5 \cdot s_{cr,N}");
            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, c, N} = \left(\frac{c_2 }{ c_{cr, N}}\right)^{0,5} \le 1");
            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{re,N} = 0,5 + \frac{h_{ef} }{200} \le 1");
            #endregion

            #region (Table) ConcreteConeFailure (Beton-Ausbruchwiderstand "N_(Rk,c)")

            CheckPagination(5);

            // The first table compares the characteristic resistance, gamma_Mc, the design load
            // and the design resistance. Its single data row is filled as row 0.
            var tableValdezoConeFailure = new global::FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, relativeWidthPercentages);
            tableValdezoConeFailure.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableValdezoConeFailure.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tableValdezoConeFailure.HeaderHeight = tableRowHeight;
            tableValdezoConeFailure.RowHeight = tableRowHeight;

            // Cells are filled only when the current page is the page of the current row.
            // Otherwise the table is drawn with its default empty cells.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tableValdezoConeFailure.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[1].Content = new LaTeXCell($@"\gamma_{{Mc}}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                // Column 2 is a spacer: its header is empty and its data cell is never set.
                tableValdezoConeFailure.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[3].Content = new LaTeXCell($"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[5].Content = new LaTeXCell($@"N_{{Rd,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[6].Content = new LaTeXCell($@"\beta=\frac{{N^a_{{Ed}}}}{{N_{{Rd,c}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Frames are turned off for the data cells, so the only line drawn is the bottom
                // frame under each header cell.
                for (int i = 0; i < tableValdezoConeFailure.Colums; i++)
                    tableValdezoConeFailure.Cells[0, i].IsDrawCellFrame = false;

                tableValdezoConeFailure.Cells[0, 0].Content = new ValueCell(maxProof.NRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 1].Content = new ValueCell(maxProof.GammaM_c.ToString("0.00"), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 3].Content = new ValueCell(maxProof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison sign comes from the SI values of the design load and the design
                // resistance, so the unit chosen for display does not affect it.
                tableValdezoConeFailure.Cells[0, 4].Content = new FormatCell(getCompareSign(maxProof.NaEd.ValueSI, maxProof.NRd_c.ValueSI), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 5].Content = new ValueCell(maxProof.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 6].Content = new FormatCell(GetStressText(maxProof.Beta_N_c), PageFrame.Font);
            }

            tableValdezoConeFailure.Draw(g, PageFrame);
            // The row is stepped back by one so the next block starts one row higher after the
            // table.
            PageFrame.Row -= 1;

            #endregion

            #region (Table) Hef

            CheckPagination(5);

            // The variable is reused for a new table; the previous one has already been drawn and
            // is not touched again.
            tableValdezoConeFailure = new global::FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, relativeWidthPercentages);
            tableValdezoConeFailure.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableValdezoConeFailure.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tableValdezoConeFailure.HeaderHeight = tableRowHeight;
            tableValdezoConeFailure.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tableValdezoConeFailure.HeaderCells[0].Content = new LaTeXCell($@"k_1", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                // The superscript "²" in the N/mm² symbol is replaced with "^2]" so LaTeX renders
                // it as an exponent, which also closes the bracket opened before the symbol.
                tableValdezoConeFailure.HeaderCells[1].Content = new LaTeXCell($"f_{{ck}} [{SellaVia.Measurement.Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[2].Content = new LaTeXCell($@"h_{{ef}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[3].Content = new LaTeXCell($@"N^0_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[4].Content = new LaTeXCell($@"s {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[5].Content = new LaTeXCell($@"s_{{cr,N}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[6].Content = new LaTeXCell($@"\psi_{{ch,s,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < tableValdezoConeFailure.Colums; i++)
                    tableValdezoConeFailure.Cells[0, i].IsDrawCellFrame = false;

                tableValdezoConeFailure.Cells[0, 0].Content = new ValueCell(maxProof.k1.ToString("0.00"), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 1].Content = new ValueCell(maxProof.fck_cyl.ToString(SellaVia.Measurement.Distributedload.N_mm2, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 2].Content = new ValueCell(maxProof.Hef.ToString(_linearUnit, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 3].Content = new ValueCell(maxProof.N0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Spacing s is the x of the second anchor minus the x of the first, so the rail
                // needs at least two anchors; e.g. anchors at 150 and 400 mm give s = 250 mm. The
                // anchors are read from the rail, not from the proof.
                var dif = Linear.Create(_calculationService.SelectedRail.Anchors[1].x.get_Value(_linearUnit) - _calculationService.SelectedRail.Anchors[0].x.get_Value(_linearUnit), _linearUnit);
                tableValdezoConeFailure.Cells[0, 4].Content = new ValueCell(dif.ToString(_linearUnit, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 5].Content = new ValueCell(maxProof.S_cr_N.ToString(_linearUnit, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 6].Content = new ValueCell(maxProof.Psi_ch_sN.ToString("0.00"), PageFrame.Font);
            }

            tableValdezoConeFailure.Draw(g, PageFrame);
            PageFrame.Row -= 1;

            #endregion

            #region (Table) Geometry

            CheckPagination(5);

            // The third table lists the edge distances and the remaining psi factors. It uses the
            // same layout and the same fill rule as the two tables above it.
            tableValdezoConeFailure = new global::FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, relativeWidthPercentages);
            tableValdezoConeFailure.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableValdezoConeFailure.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tableValdezoConeFailure.HeaderHeight = tableRowHeight;
            tableValdezoConeFailure.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tableValdezoConeFailure.HeaderCells[0].Content = new LaTeXCell($@"c_{{cr,N}}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[1].Content = new LaTeXCell($"c_1 [{_linearUnit.Symbol}]", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[2].Content = new LaTeXCell($@"\psi_{{ch,e,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[3].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[4].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[5].Content = new LaTeXCell($@"\psi_{{ch,c,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableValdezoConeFailure.HeaderCells[6].Content = new LaTeXCell($@"\psi_{{re,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < tableValdezoConeFailure.Colums; i++)
                    tableValdezoConeFailure.Cells[0, i].IsDrawCellFrame = false;

                tableValdezoConeFailure.Cells[0, 0].Content = new ValueCell(maxProof.C_cr_N.ToString(_linearUnit, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 1].Content = new ValueCell(maxProof.c1.ToString(_linearUnit, false), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 2].Content = new ValueCell(maxProof.Psi_ch_eN.ToString("0.00"), PageFrame.Font);
                // c2,1 and c2,2 are printed only when the geometry flags edge E1 or edge E2.
                // Otherwise the cell shows "N/A" even though the proof values exist.
                tableValdezoConeFailure.Cells[0, 3].Content = new ValueCell(Position.Geometry.EdgeE1 ? maxProof.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 4].Content = new ValueCell(Position.Geometry.EdgeE2 ? maxProof.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 5].Content = new ValueCell(maxProof.Psi_ch_cN.ToString("0.00"), PageFrame.Font);
                tableValdezoConeFailure.Cells[0, 6].Content = new ValueCell(maxProof.Psi_reN.ToString("0.00"), PageFrame.Font);
            }

            // The row is not stepped back after this last table, so the table's empty lines stay
            // below it.
            tableValdezoConeFailure.Draw(g, PageFrame);

            #endregion
        }

        #endregion
    }
}
