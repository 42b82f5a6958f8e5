/*
 * Prints the tension concrete cone failure check for the most heavily loaded anchor of the
 * selected rail as part of a long report page. It reads the rail's EOTA proof, takes that anchor's
 * N_c result and writes a heading with the load position and utilisation, then the chain of LaTeX
 * formulas from N^a_Ed ≤ N_Rd,c,eq down to the ψ factors. Three eight-column value tables follow,
 * each built the same way. All output goes through the shared PageFrame cursor (Row, Page,
 * Current), and CheckPagination runs before each block so a block's rows move to a new page
 * together.
 */
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {
	    protected override void PrintConcreteConeFailure(Graphics g)
        {
            // The rail proof is cast with getAs to the EOTA interface, and its anchor total gives
            // the anchor with the highest load, whose N_c entry carries the concrete cone data.
            var maxLoadedAnchor = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            var nca = maxLoadedAnchor.N_c;

            // If the anchor has no N_c result, or its proof is not an IAnchorProofEOTA, nothing is
            // printed for this check.
            if (nca == null) return;
            var eotaProofAnchor = nca.Proof as IAnchorProofEOTA;
            if (eotaProofAnchor == null) return;

            // Two units are taken off the client width; the tables start at Left + 1, so this
            // leaves one unit of margin on each side.
            var width = PageFrame.ClientBound.Width - 2.0f;
            var tableColumnWidthList = new double[] { 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width };

            var n = eotaProofAnchor.MaxProofs.N_c;

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{Printing.Resources.ResultResource.TensionLoad} - {Printing.Resources.ResultResource.ConcreteConeFailure}"), false);
	        // The TAB directive places the standard reference at the client width minus
	        // distanceToRightEdge, so it lines up near the right edge of the row.
	        PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.5"}");
	        PageFrame.OutTextRow(false);
            // The position is the first point load's x plus the anchor's dx offset, both read in
            // _linearUnit; for example, a load at 100 with dx = 25 prints x_cb,1 = 125.
            var posX = Linear.Create(Position.Loads.Pointloads.First().x[_linearUnit] + n.dx.get_Value(_linearUnit), _linearUnit);

            // The anchor index is shown 1-based. The boolean is true only while Beta_N_c is below
            // the utilisation limit.
            PageFrame.OutTextRowf(g, $"{Printing.Resources.ResultResource.TensionLoad}, {Printing.Resources.ResultResource.Anchor} {nca.Index + 1}, {Printing.Resources.ResultResource.loadPosition} {V("x", "cb,1")} = {posX.ToString(_linearUnit)}",
                n.Beta_N_c < ProgramProperties.MaxStressUtilization);

            // When the limit is exceeded, a bold red "not fulfilled" note is written on the same
            // row at the current X; a value exactly at the limit gets neither the true flag nor
            // the note.
            if (n.Beta_N_c > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{Printing.Resources.ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            // Each formula block asks for two rows of room first, so the blank row and its formula
            // are not split across pages.
            CheckPagination(2);
            PageFrame.OutTextRow();
            PageFrame.Formulas.OutTextRow(g, @"N^a_{Ed} \le N_{Rd,c,eq} = \frac{N_{Rk,c,eq}}{ \gamma_{Mc}}");

            CheckPagination(2);
            PageFrame.OutTextRow();
            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,c,eq} =\alpha_{eq} \cdot N_{Rk,c}");

            CheckPagination(2);
            PageFrame.OutTextRow();
            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,c} = N^0_{Rk,c} \cdot \psi_{ch,s,N} \cdot \psi_{ch,e,N} \cdot \psi_{ch,c,N} \cdot \psi_{re,N}");

	        CheckPagination(2);
	        PageFrame.OutTextRow();
	        PageFrame.Formulas.OutTextRow(g, @"N^0_{Rk, c} = k_1 \cdot \sqrt{f_{ck}} \cdot h_{ef}^{1,5}");

            CheckPagination(2);
            PageFrame.OutTextRow(2);
            // Passing false keeps the cursor on this row, so s_cr,N is written beside ψ_ch,s,N at
            // tab stop _tabs[2] instead of on its own line.
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,s,N}=\frac {1} {1 + \sum_{i=1}^{n_{ch,N}} \left [  {\left ( 1- \frac {s_{i}} {s_{cr,N}} \right ) }^{1,5} \cdot \frac {N_{i}} {N_{0}} \right ]}", false);
	        PageFrame.Formulas.OutTextRow(g, _tabs[2], @"s_{cr,N} = 2 \cdot\left(2, 8 - 1, 3 \cdot \frac {h_{ef} }{ 180}\right) \cdot h_{ef} \geq 3 \cdot h_{ef}");

            CheckPagination(2);
            PageFrame.OutTextRow(2);
            // Same layout as above: c_cr,N is written on the ψ_ch,e,N row at _tabs[2].
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, e, N} = \left(\frac{c_1 }{ c_{cr, N}}\right)^{0,5} \le 1 ", false);
	        PageFrame.Formulas.OutTextRow(g, _tabs[2], @"c_{cr,N} = 0,5 \cdot s_{cr,N}");

            CheckPagination(2);
            PageFrame.OutTextRow(2);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, c, N} = \left(\frac{c_2 }{ c_{cr, N}}\right)^{0,5} \le 1");

	        CheckPagination(2);
	        PageFrame.OutTextRow(2);
	        PageFrame.Formulas.OutTextRow(g, @"\psi_{re,N} = 0,5 + \frac{h_{ef} }{200} \le 1");


	        // Five rows are reserved for each table (header, value row and the spacing under it)
	        // before it is laid out at the current Y, raised by 1.5.
	        CheckPagination(5);

            var table = new Table(PageFrame.ClientBound.Left + 1.0f, PageFrame.Current.Y - 1.5, width, 1, tableColumnWidthList);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(cell => cell.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Cell content is filled only when the current row falls on the page being rendered.
            // Otherwise the table is still drawn without content, so it takes up the same space in
            // the layout.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {

                table.HeaderCells[0].Content = new LaTeXCell($@"N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"N_{{Rk,c,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"\gamma_{{Mc}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($@"N_{{Rd,c,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell(@"\beta=\frac{N^a_{Ed}}{N_{Rd,c,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Only the single value row's frames are switched off; header cells keep the
                // bottom line set through FrameCell.
                for (int i = 0; i < table.Colums; i++)
                    table.Cells[0, i].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell(n.NRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(n.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(n.NRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(n.GammaM_cp.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(n.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison sign is chosen from the SI values of N^a_Ed and N_Rd,c,eq, so the
                // result does not depend on the display unit.
                table.Cells[0, 5].Content = new FormatCell(getCompareSign(n.NaEd.ValueSI, n.NRd_c.ValueSI), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(n.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // GetStressText formats the utilisation β shown in the last column.
                table.Cells[0, 7].Content = new FormatCell(GetStressText(n.Beta_N_c), PageFrame.Font);

            }

            table.Draw(g, PageFrame);

	        // Stepping the row back by one pulls the next table up, so it sits closer to the
	        // previous one than EmptyLinesUnderTheTable alone would leave.
	        PageFrame.Row -= 1;
	        CheckPagination(5);

	        // The second table shows the inputs of N^0_Rk,c and the spacing factor ψ_ch,s,N, using
	        // the same layout as the first.
	        table = new Table(PageFrame.ClientBound.Left + 1.0f, PageFrame.Current.Y - 1.5, width, 1, tableColumnWidthList);
	        table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
	        table.HeaderCells.ToList().ForEach(cell => cell.IsDrawCellFrame = false);
	        table.HeaderHeight = tableRowHeight;
	        table.RowHeight = tableRowHeight;

	        if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
	        {
		        table.HeaderCells[0].Content = new LaTeXCell($@"k_1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
		        // The unit symbol's "²" is replaced with "^2]", which closes the bracket opened
		        // before it; a symbol such as N/mm² becomes [N/mm^2] in the LaTeX header.
		        table.HeaderCells[1].Content = new LaTeXCell($@"f_{{ck}} [{SellaVia.Measurement.Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
		        table.HeaderCells[2].Content = new LaTeXCell($@"h_{{ef}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
		        table.HeaderCells[3].Content = new LaTeXCell($@"N^0_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
		        table.HeaderCells[4].Content = new LaTeXCell($@"s {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
		        table.HeaderCells[5].Content = new LaTeXCell($@"s_{{cr,N}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
		        table.HeaderCells[6].Content = new LaTeXCell($@"\psi_{{ch,s,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

		        for (int i = 0; i < table.Colums; i++)
			        table.Cells[0, i].IsDrawCellFrame = false;

		        table.Cells[0, 0].Content = new ValueCell(n.k1.ToString("0.00"), PageFrame.Font);
		        table.Cells[0, 1].Content = new ValueCell(n.fck_cyl.ToString(SellaVia.Measurement.Distributedload.N_mm2, false), PageFrame.Font);
		        table.Cells[0, 2].Content = new ValueCell(n.Hef.ToString(_linearUnit, false), PageFrame.Font);
		        table.Cells[0, 3].Content = new ValueCell(n.N0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

		        // The spacing s is the distance between the first two anchors of the rail, for
		        // example 250 − 50 = 200. This assumes the rail has at least two anchors, since
		        // Anchors[1] is read directly.
		        var tablePosX2 = Linear.Create(_calculationService.SelectedRail.Anchors[1].x.get_Value(_linearUnit) - _calculationService.SelectedRail.Anchors[0].x.get_Value(_linearUnit), _linearUnit);

		        table.Cells[0, 4].Content = new ValueCell(tablePosX2.ToString(_linearUnit, false), PageFrame.Font);
		        table.Cells[0, 5].Content = new ValueCell(n.S_cr_N.ToString(_linearUnit, false), PageFrame.Font);
		        table.Cells[0, 6].Content = new ValueCell(n.Psi_ch_sN.ToString("0.00"), PageFrame.Font);
	        }

	        table.Draw(g, PageFrame);

	        PageFrame.Row -= 1;
	        CheckPagination(5);

            // The third table holds the edge distances and the edge, corner and reinforcement
            // factors.
            table = new Table(PageFrame.ClientBound.Left + 1.0f, PageFrame.Current.Y - 1.5, width, 1, tableColumnWidthList);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(cell => cell.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($@"c_{{cr,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Here the unit is written in brackets from _linearUnit.Symbol, not from the
                // preformatted _linearUnitSymbol used by the other headers.
                table.HeaderCells[1].Content = new LaTeXCell($@"c_1 [{_linearUnit.Symbol}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"\psi_{{ch,e,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($@"\psi_{{ch,c,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($@"\psi_{{re,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                    table.Cells[0, i].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell(n.C_cr_N.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(n.c1.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(n.Psi_ch_eN.ToString("0.00"), PageFrame.Font);
                // The corner distances c_2,1 and c_2,2 are shown only when the geometry has edge
                // E1 or E2 respectively; otherwise the cell reads N/A.
                table.Cells[0, 3].Content = new ValueCell(Position.Geometry.EdgeE1 ? n.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(Position.Geometry.EdgeE2 ? n.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(n.Psi_ch_cN.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(n.Psi_reN.ToString("0.00"), PageFrame.Font);
            }

            // The last table is drawn without the one-row step back, so its
            // EmptyLinesUnderTheTable spacing stays before whatever the report prints next.
            table.Draw(g, PageFrame);
        }
    }
}
