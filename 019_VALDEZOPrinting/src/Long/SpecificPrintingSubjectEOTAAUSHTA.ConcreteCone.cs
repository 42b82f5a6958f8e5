/*
 * Prints the tension concrete cone failure check for the most loaded anchor of the selected rail.
 * It prints a heading, the load position and the governing formulas, then three one-row tables of
 * values taken from that anchor's EOTA proof. Nothing is printed when the anchor has no N_c result
 * or that result is not an IAnchorProofEOTA. Every table uses the same _widthParts layout. Before
 * each table is built the output row is checked against the page, and after each Draw the row is
 * stepped back by one.
 */
using System;
using System.Drawing;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using FentaVan.Printing.Table;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
        protected override void PrintConcreteConeFailure(Graphics g)
        {
            // The anchor comes from the rail proof viewed as IRailProofEOTA; its N_c member
            // carries both the anchor Index and the proof whose values fill the tables.
            var maxLoadedAnchor = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;

            // This guard returns before any output, so no heading or blank row appears when the
            // check does not apply.
            if (maxLoadedAnchor.N_c == null || !(maxLoadedAnchor.N_c.Proof is IAnchorProofEOTA))
                return;

            // The table width is the client width minus 2, matching the tables placed at
            // ClientBound.Left + 1. That leaves one unit of margin on each side.
            double tableWidth = PageFrame.ClientBound.Width - 2;
            // There are seven column widths, one per table column. The fractions add up to 0.74 of
            // tableWidth; for example, 98 gives 11.76 for each 0.12 column.
            double[] _widthParts = new double[] { 0.12 * tableWidth, 0.12 * tableWidth, 0.12 * tableWidth, 0.08 * tableWidth, 0.06 * tableWidth, 0.12 * tableWidth, 0.12 * tableWidth };

            // The proof values come from MaxProofs.N_c, which is not necessarily the same object
            // as maxLoadedAnchor.N_c.Proof itself.
            var proof = (maxLoadedAnchor.N_c.Proof as IAnchorProofEOTA).MaxProofs.N_c;

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.ConcreteConeFailure}"), false);
            // The clause reference is tabbed to ClientBound.Width minus distanceToRightEdge, which
            // places it near the right edge.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>AS 5216, Clause 6.3.3");
            PageFrame.OutTextRow(false);

            // The load position is the x of the first point load plus the proof's dx, both read in
            // _linearUnit. For example, 500 + 120 gives 620. This needs at least one entry in
            // Pointloads.
            var load = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.dx.get_Value(_linearUnit), _linearUnit);
            // The anchor number is Index + 1, so index 0 prints as anchor 1. The flag is true only
            // when Beta_N_c is strictly below the limit.
            PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {maxLoadedAnchor.N_c.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {load.ToString(_linearUnit)}", proof.Beta_N_c < ProgramProperties.MaxStressUtilization);

            // This test uses a strict greater-than, so a Beta_N_c exactly equal to
            // MaxStressUtilization gets neither a true flag above nor the red message.
            if (proof.Beta_N_c > ProgramProperties.MaxStressUtilization)
            {
                // The message is written at the current X on the same Row, in bold red.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The design condition says the design tension must not exceed φMc times the
            // characteristic resistance.
            PageFrame.Formulas.OutTextRow(g, $"N^\\star_a \\le \\phi_{{Mc}}N_{{Rk,c}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The characteristic resistance is the basic value multiplied by the four ψ factors
            // printed below.
            PageFrame.Formulas.OutTextRow(g, $"N_{{Rk,c}} = N^0_{{Rk,c}} \\cdot \\psi_{{ch,s,N}} \\cdot \\psi_{{ch,e,N}} \\cdot \\psi_{{ch,c,N}} \\cdot \\psi_{{re,N}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"N^0_{{Rk, c}} = k_1 \\cdot \\sqrt{{f'_{{c}}}} \\cdot h_{{ef}}^{{1,5}}");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            // After the formula, the critical spacing is printed at _tabs[2]. The commas in the
            // LaTeX text are decimal commas.
            PageFrame.Formulas.OutTextRow(g, $"\\psi_{{ch,s,N}}=\\frac {{1}} {{1 + \\sum_{{i=1}}^{{n_{{ch,N}}}} \\left [  {{\\left ( 1- \\frac {{s_{{i}}}} {{s_{{cr,N}}}} \\right ) }}^{{1,5}} \\cdot \\frac {{N_{{i}}}} {{N_{{0}}}} \\right ]}}", false);
            // For example, h_ef = 180 gives 2·(2.8 − 1.3)·180 = 540, which equals the 3·h_ef lower
            // bound.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], $"s_{{cr,N}} = 2 \\cdot\\left(2, 8 - 1, 3 \\cdot \\frac {{h_{{ef}} }}{{ 180}}\\right) \\cdot h_{{ef}} \\geq 3 \\cdot h_{{ef}}");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, $"\\psi_{{ch, e, N}} = \\left(\\frac{{c_1 }}{{ c_{{cr, N}}}}\\right)^{{0,5}} \\le 1 ", false);
            // With s_cr,N = 540, this gives c_cr,N = 270.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], $"c_{{cr,N}} = 0,5 \\cdot s_{{cr,N}}");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, $"\\psi_{{ch, c, N}} = \\left(\\frac{{c_2 }}{{ c_{{cr, N}}}}\\right)^{{0,5}} \\le 1");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            // For example, h_ef = 100 gives 0.5 + 0.5 = 1.0, which is already at the cap.
            PageFrame.Formulas.OutTextRow(g, $"\\psi_{{re,N}} = 0,5 + \\frac{{h_{{ef}} }}{{200}} \\le 1");

            // More rows are reserved here than for a formula because a header plus a value row
            // follows.
            CheckPagination(5);

            // The table is placed 1.5 above Current.Y and has a single data row.
            Table t1 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, _widthParts);
            t1.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            // Header cell frames are turned off; each header instead gets only a bottom line
            // through FrameCell.
            t1.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t1.HeaderHeight = tableRowHeight;
            t1.RowHeight = tableRowHeight;

            // Headers and values are filled only when the current row still lies on the current
            // page. Otherwise the table is drawn with its cells unset.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t1.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Mc}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[3].Content = new LaTeXCell($"N^\\star_a {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Mc}}N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[6].Content = new LaTeXCell("\\beta=\\frac{N^\\star_a}{\\phi_{Mc}N_{Rk,c}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < t1.Colums; ++i)
                {
                    t1.Cells[0, i].IsDrawCellFrame = false;
                }

                t1.Cells[0, 0].Content = new ValueCell($"{proof.NRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // φMc is shown as the reciprocal of GammaM_cp, for example 1/1.50.
                t1.Cells[0, 1].Content = new ValueCell($"1/{proof.GammaM_cp.ToString("0.00")}", PageFrame.Font);
                t1.Cells[0, 3].Content = new ValueCell($"{proof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The comparison sign is chosen from the SI values of the design tension and the
                // design resistance.
                t1.Cells[0, 4].Content = new FormatCell($"{getCompareSign(proof.NaEd.ValueSI, proof.NRd_c.ValueSI)}", PageFrame.Font);
                t1.Cells[0, 5].Content = new ValueCell($"{proof.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The last column shows the utilization text built from Beta_N_c.
                t1.Cells[0, 6].Content = new FormatCell($"{GetStressText(proof.Beta_N_c)}", PageFrame.Font);
            }
            t1.Draw(g, PageFrame);

            // After each Draw the row is moved back by one before the next table is positioned
            // from Current.Y.
            PageFrame.Row -= 1;
            CheckPagination(5);

            // The second table lists the basic resistance inputs and the spacing factor ψch,s,N.
            t1 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, _widthParts);
            t1.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            t1.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t1.HeaderHeight = tableRowHeight;
            t1.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t1.HeaderCells[0].Content = new LaTeXCell($"k_1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[1].Content = new LaTeXCell($"{{f}}'_c [{Distributedload.MPa.Symbol}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[2].Content = new LaTeXCell($"h_{{ef}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[3].Content = new LaTeXCell($"N^0_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[4].Content = new LaTeXCell($"s {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[5].Content = new LaTeXCell($"s_{{cr,N}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[6].Content = new LaTeXCell($"\\psi_{{ch,s,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < t1.Colums; ++i)
                {
                    t1.Cells[0, i].IsDrawCellFrame = false;
                }
                t1.Cells[0, 0].Content = new ValueCell($"{proof.k1.ToString("0.00")}", PageFrame.Font);
                t1.Cells[0, 1].Content = new ValueCell($"{proof.fck_cyl.ToString(Distributedload.N_mm2, false)}", PageFrame.Font);
                t1.Cells[0, 2].Content = new ValueCell($"{proof.Hef.ToString(_linearUnit, false)}", PageFrame.Font);
                t1.Cells[0, 3].Content = new ValueCell($"{proof.N0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The spacing s is the x of the rail's second anchor minus the x of its first. For
                // example, 250 − 100 gives 150. This needs at least two anchors.
                var distance = Linear.Create(_calculationService.SelectedRail.Anchors[1].x.get_Value(_linearUnit) - _calculationService.SelectedRail.Anchors[0].x.get_Value(_linearUnit), _linearUnit);
                t1.Cells[0, 4].Content = new ValueCell($"{distance.ToString(_linearUnit, false)}", PageFrame.Font);
                t1.Cells[0, 5].Content = new ValueCell($"{proof.S_cr_N.ToString(_linearUnit, false)}", PageFrame.Font);
                t1.Cells[0, 6].Content = new ValueCell($"{proof.Psi_ch_sN.ToString("0.00")}", PageFrame.Font);
            }
            t1.Draw(g, PageFrame);

            PageFrame.Row -= 1;
            CheckPagination(5);
            // The third table lists the edge distances and the ψch,e,N, ψch,c,N and ψre,N factors.
            t1 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, _widthParts);
            t1.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            t1.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t1.HeaderHeight = tableRowHeight;
            t1.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t1.HeaderCells[0].Content = new LaTeXCell($"c_{{cr,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[1].Content = new LaTeXCell($"c_1 [{_linearUnit.Symbol}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[2].Content = new LaTeXCell($"\\psi_{{ch,e,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[3].Content = new LaTeXCell($"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[4].Content = new LaTeXCell($"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[5].Content = new LaTeXCell($"\\psi_{{ch,c,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t1.HeaderCells[6].Content = new LaTeXCell($"\\psi_{{re,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < t1.Colums; ++i)
                {
                    t1.Cells[0, i].IsDrawCellFrame = false;
                }

                t1.Cells[0, 0].Content = new ValueCell($"{proof.C_cr_N.ToString(_linearUnit, false)}", PageFrame.Font);
                t1.Cells[0, 1].Content = new ValueCell($"{proof.c1.ToString(_linearUnit, false)}", PageFrame.Font);
                t1.Cells[0, 2].Content = new ValueCell($"{proof.Psi_ch_eN.ToString("0.00")}", PageFrame.Font);
                // Each c2 distance is shown only when its edge flag in Position.Geometry is set;
                // otherwise the cell reads "N/A".
                t1.Cells[0, 3].Content = new ValueCell($"{(Position.Geometry.EdgeE1 ? proof.c21.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
                t1.Cells[0, 4].Content = new ValueCell($"{(Position.Geometry.EdgeE2 ? proof.c22.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
                t1.Cells[0, 5].Content = new ValueCell($"{proof.Psi_ch_cN.ToString("0.00")}", PageFrame.Font);
                t1.Cells[0, 6].Content = new ValueCell($"{proof.Psi_reN.ToString("0.00")}", PageFrame.Font);
            }
            // Drawing this last table ends the section, and no further row adjustment follows.
            t1.Draw(g, PageFrame);
        }
    }
}
