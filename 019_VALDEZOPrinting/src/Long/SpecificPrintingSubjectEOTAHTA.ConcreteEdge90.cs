/*
 * Prints the report block for concrete edge failure under shear load parallel to the edge (the
 * V_c_90 proof) of the most loaded anchor on the selected rail. It first prints a heading line
 * with the load position, plus a red note when utilization exceeds the allowed maximum. It then
 * writes the governing formulas as LaTeX rows and ends with four single-row tables, each of seven
 * equal columns, that list the values used in those formulas. Every formula and table is preceded
 * by a CheckPagination call. Table cells are filled only while the current row still lies on the
 * page being drawn.
 */
using System;
using System.Linq;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        protected override void PrintConcreteEdge90Failure(System.Drawing.Graphics g)
        {
            IAnchorMaxProofsEOTATotal maxLoadedAnchor = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // Returns without printing anything when there is no V_c_90 result or its proof is not
            // an IAnchorProofEOTA; the unchecked cast further down relies on this guard.
            if (maxLoadedAnchor.V_c_90 == null || !(maxLoadedAnchor.V_c_90.Proof is IAnchorProofEOTA)) return;

            // Calculate method table width
            double sumTableWidth = PageFrame.ClientBound.Width - 2;
            // Seven columns of 14% each cover 98% of the reduced width. For example, a client
            // width of 182 gives sumTableWidth 180, each column 25.2, and a total of 176.4. The
            // same array is reused for all four tables so their columns line up.
            var widthsProof = new double[] { 0.14 * sumTableWidth, 0.14 * sumTableWidth, 0.14 * sumTableWidth, 0.14 * sumTableWidth, 0.14 * sumTableWidth, 0.14 * sumTableWidth, 0.14 * sumTableWidth };

            // All values printed below come from this single shear proof object of the governing
            // anchor.
            IShearAnchorProofEOTA maxProofs = ((IAnchorProofEOTA)maxLoadedAnchor.V_c_90.Proof).MaxProofs.V_c_90;

            PageFrame.OutTextRow(false);
            // Adds the proof's dx offset to the x coordinate of the first point load, with both
            // read in _linearUnit. For example, x = 100 and dx = 35 give 135. This assumes at
            // least one point load exists.
            var loadPosition = new Linear((Position.Loads.Pointloads[0].x[_linearUnit] + maxProofs.dx.Value(_linearUnit)), _linearUnit);
            // Index is zero-based, so it is shown with +1. The trailing flag is true only when
            // Beta_V_c is strictly below MaxStressUtilization.
            PageFrame.OutTextRowf(g, string.Format(
                 "{0}, {1}, {2} {3}, {4} {5} = {6}",
                 Resources.ResultResource.ShearLoad,
                 Resources.ResultResource.ParallelToEdge,
                 Resources.ResultResource.Anchor,
                 maxLoadedAnchor.V_c_90.Index + 1,
                 Resources.ResultResource.loadPosition,
                 V("x", "cb,1"),
                 loadPosition.ToString(_linearUnit)
                 ), (maxProofs.Beta_V_c < ProgramProperties.MaxStressUtilization));
            // This uses a strict greater-than. When Beta_V_c equals the limit exactly, the flag
            // above is false and no red note is printed either.
            if (maxProofs.Beta_V_c > ProgramProperties.MaxStressUtilization)
            {
                // Adds a bold red line stating that the proof is not fulfilled, written at the
                // current X position and row.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format(
                    "  </BOLD/{0}/>", Resources.ResultResource.ProofOfTheChannelIsNotFulfilled), true, System.Drawing.Color.Red);
            }

            // Each formula is preceded by a pagination check for two rows, which matches the blank
            // row plus formula row written right after it.
            this.CheckPagination(2);
            PageFrame.OutTextRow();
            // Top-level check: the design shear load must not exceed the characteristic resistance
            // divided by the partial factor γMc. The first table prints these quantities.
            PageFrame.Formulas.OutTextRow(g, "V^a_{Ed,y} \\le V_{Rd,c,y} = \\frac{V_{Rk,c,y} }{ \\gamma_{Mc}}");
            this.CheckPagination(2);
            PageFrame.OutTextRow();
            // The characteristic resistance is the basic value times five ψ factors. Their numeric
            // values appear in the third and fourth tables.
            PageFrame.Formulas.OutTextRow(g, "V_{Rk,c,y} = V^0_{Rk,c,y} \\cdot \\psi_{ch,s,V} \\cdot \\psi_{ch,c,V} \\cdot \\psi_{ch,h,V} \\cdot \\psi_{ch,90^{\\circ},V} \\cdot \\psi_{re,V}");
            this.CheckPagination(2);
            PageFrame.OutTextRow();
            PageFrame.Formulas.OutTextRow(g, "V^{0}_{Rk,c,y}=k_{12} \\cdot \\sqrt {f_{ck}} \\cdot c_{2}^{4/3}");
            this.CheckPagination(2);
            PageFrame.OutTextRow();
            // The formula shows ψ_ch,s,V as the literal 1.0, formatted with "0.0". The third table
            // instead prints the computed Psi_ch_sV from the proof.
            PageFrame.Formulas.OutTextRow(g, "\\psi_{ch,s,V}=" + 1.0.ToString("0.0"));
            this.CheckPagination(2);
            // Two blank rows are written here because the next formula is followed by a second,
            // indented row that defines c_cr,V.
            PageFrame.OutTextRow(2);
            // The false argument is passed on the first row of each two-row formula. The
            // definition on the next row is placed at tab stop _tabs[2].
            PageFrame.Formulas.OutTextRow(g, "\\psi_{ch, c, V} = \\left(\\frac{c_2 }{ c_{cr, V}}\\right)^{0,5} \\le 1 ",false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "c_{cr,V}=2 \\cdot c_{2} + b_{ch}");
            this.CheckPagination(2);
            PageFrame.OutTextRow(2);
            PageFrame.Formulas.OutTextRow(g, "\\psi_{ch, h, V} = \\left(\\frac{h }{ h_{cr,V}}\\right)^{0,5} \\le 1 ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "h_{cr,V}=2 \\cdot c_{2} + 2 \\cdot h_{ch}");
            // Reserves five rows before each table so that the header and data row are not split
            // across a page.
            this.CheckPagination(5);
            // The table is inset by 1 on each side, matching sumTableWidth, and its top is 1.5
            // above the current Y. It has one data row.
            var table = new FentaVan.Printing.Table.Table(
                    PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    widthsProof)
            {EmptyLinesUnderTheTable = emptyLinesUnderTheTable};

            // Header frames are switched off here; the headers filled below get only a bottom line
            // through FrameCell.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Content is set only when the current row maps to the page being printed. Otherwise
            // Draw still runs, but on an empty table.
            if (this.PageFrame.Page == this.PageFrame.PageOfRow(this.PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("V_{Rk,c,y} " + _pointloadUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("\\gamma_{Mc}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("V^a_{Ed,y} " + _pointloadUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("V_{Rd,c,y} " + _pointloadUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("\\beta=\\frac{V^a_{Ed,y}}{V_{Rd,c,y}}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                // Removes all frames from the single data row so that only the header underline is
                // visible.
                for (int colProof = 0; colProof < table.Colums; colProof++) table.Cells[0, colProof].IsDrawCellFrame = false;
                // Column 2 of the data row gets no content, matching its empty header, so column 3
                // leaves a gap from γMc.
                table.Cells[0, 0].Content = new ValueCell(maxProofs.VRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(maxProofs.GammaM_c.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(maxProofs.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison sign is chosen from the SI values of the design load and the
                // design resistance, so the display unit does not affect it.
                table.Cells[0, 4].Content = new FormatCell(getCompareSign(maxProofs.VaEd.ValueSI, maxProofs.VRd_c.ValueSI), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(maxProofs.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The utilization β is formatted by GetStressText rather than with a fixed number
                // format.
                table.Cells[0, 6].Content = new FormatCell(GetStressText(maxProofs.Beta_V_c), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            // Moves the row cursor back by one after drawing, so the next table starts one row
            // higher than where Draw left off.
            --PageFrame.Row;

            this.CheckPagination(5);
            table = new FentaVan.Printing.Table.Table(
                    PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    widthsProof)
            {EmptyLinesUnderTheTable = emptyLinesUnderTheTable};

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (this.PageFrame.Page == this.PageFrame.PageOfRow(this.PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("k_{12}", PageFrame.Font)
                { FrameCell=EFrameCell.bottom };
                // The unit is built by replacing "²" in the N/mm² symbol with "^2]", which makes
                // it a LaTeX superscript and closes the bracket. A symbol "N/mm²" yields "f_{ck}
                // [N/mm^2]".
                table.HeaderCells[1].Content = new LaTeXCell("f_{ck} [" + Distributedload.N_mm2.Symbol.Replace("²", "^2]"), PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("c_{2} \\," + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("V^0_{Rk,c} " + _pointloadUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("s " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("b_{ch} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                // The seventh column of this table is left blank in both the header and the data
                // row.
                table.HeaderCells[6].Content = new LaTeXCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                for (int colProof = 0; colProof < table.Colums; colProof++) table.Cells[0, colProof].IsDrawCellFrame = false;
                table.Cells[0, 0].Content = new ValueCell(maxProofs.k12.ToString("0.00"), PageFrame.Font);
                // fck_cyl is always shown in N/mm², independent of the user's chosen linear or
                // load units.
                table.Cells[0, 1].Content = new ValueCell(maxProofs.fck_cyl.ToString(Distributedload.N_mm2,false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(maxProofs.c1_.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(maxProofs.V0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(maxProofs.s.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(maxProofs.bch.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(string.Empty, PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            --PageFrame.Row;

            this.CheckPagination(5);
            table = new FentaVan.Printing.Table.Table(
                    PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    widthsProof)
            {EmptyLinesUnderTheTable = emptyLinesUnderTheTable};

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (this.PageFrame.Page == this.PageFrame.PageOfRow(this.PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("\\psi_{ch,s,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("c_{1,1} \\," + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("c_{1,2} \\," + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("c_{cr,V} \\," + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("\\psi_{ch,c,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("h " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("h_{ch} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                for (int colProof = 0; colProof < table.Colums; colProof++) table.Cells[0, colProof].IsDrawCellFrame = false;
                table.Cells[0, 0].Content = new ValueCell(maxProofs.Psi_ch_sV.ToString("0.00"), PageFrame.Font);
                // The c_{1,1} and c_{1,2} columns show c21 and c22 only when the geometry flags
                // EdgeC11 and EdgeC12 are set. Otherwise they show the text "N/A".
                table.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeC11 ? maxProofs.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeC12 ? maxProofs.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                // These columns print c_cr,V and ψ_ch,c,V from the proof, the values behind the
                // two-row formula that defines them above.
                table.Cells[0, 3].Content = new ValueCell(maxProofs.C_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(maxProofs.Psi_ch_cV.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(maxProofs.h.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(maxProofs.hch.ToString(_linearUnit, false), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            --PageFrame.Row;

            this.CheckPagination(5);
            table = new FentaVan.Printing.Table.Table(
                    PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    widthsProof)
            {EmptyLinesUnderTheTable = emptyLinesUnderTheTable};

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (this.PageFrame.Page == this.PageFrame.PageOfRow(this.PageFrame.Row))
            {
                // This last table holds the remaining factors: h_cr,V, ψ_ch,h,V, ψ_ch,90°,V and
                // ψ_re,V. Its last three columns are empty.
                table.HeaderCells[0].Content = new LaTeXCell("h_{cr,V} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("\\psi_{ch,h,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("\\psi_{ch,90^{\\circ},V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("\\psi_{re,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                // Data cells 4 to 6 are never assigned, so they stay empty under the blank
                // headers.
                for (int colProof = 0; colProof < table.Colums; colProof++) table.Cells[0, colProof].IsDrawCellFrame = false;
                table.Cells[0, 0].Content = new ValueCell(maxProofs.H_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(maxProofs.Psi_ch_hV.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(maxProofs.Psi_ch_90V.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(maxProofs.Psi_reV.ToString("0.00"), PageFrame.Font);
            }
            // Unlike the first three tables, this final one is not followed by a row step back, so
            // its EmptyLinesUnderTheTable spacing stays in place before whatever is printed next.
            table.Draw(g, PageFrame);
        }
    }
}
