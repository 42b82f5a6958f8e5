/*
 * Prints the concrete edge failure check under shear load for the most heavily loaded anchor of
 * the selected rail. It reads the EOTA proof results, prints a heading with a clause reference,
 * the load position and a red notice when the check fails, and then the governing formulas as
 * LaTeX rows. It ends with four one-row tables of inputs and results. Each block is preceded by a
 * CheckPagination call with a row count, and every output call advances the shared PageFrame row
 * counter, so the order of the steps sets the layout.
 */
using VALDEZO.Contracts;
using VALDEZO.Printing.Properties;
using VALDEZO.Printing.TableCells;
using System;
using System.Linq;
using System.Drawing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
        protected override void PrintConcreteEdgeFailure(Graphics g)
        {
            // The cast to IRailProofEOTA throws InvalidCastException if the selected rail's proof
            // is of another type. MaxLoadedAnchor supplies the anchor whose results are printed.
            IAnchorMaxProofsEOTATotal maxAnchor = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;

            // Returns without printing anything when there is no concrete edge shear result, or
            // when it is not an IAnchorProofEOTA. This keeps the null-sensitive code below from
            // running.
            if (maxAnchor.V_c is null || !(maxAnchor.V_c.Proof is IAnchorProofEOTA))
                return;

            // Table width
            var tableWidth = PageFrame.ClientBound.Width - 2;
            // Seven columns, each 12% of the table width, so the tables span 84% of it. For
            // example, a client width of 202 gives tableWidth 200, columns of 24 and a total of
            // 168.
            double[] colWidth = new double[] { 0.12 * tableWidth, 0.12 * tableWidth, 0.12 * tableWidth, 0.12 * tableWidth, 0.12 * tableWidth, 0.12 * tableWidth, 0.12 * tableWidth };

            IAnchorProofEOTA maxAnchorLC = maxAnchor.V_c.Proof as IAnchorProofEOTA;
            // All four tables read from this single V_c proof record.
            IShearAnchorProofEOTA maxProofs = maxAnchorLC.MaxProofs.V_c;


            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcreteEdgeFailure}"));
            // The clause reference is placed at a tab stop distanceToRightEdge in from the right
            // edge of the client area.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.1.3"}");
            PageFrame.OutTextRow();

            // The load position is the x of the first point load plus the proof's dx offset, both
            // in _linearUnit. For example, 150 mm + 25 mm prints 175 mm. This requires at least
            // one point load.
            var V0 = Linear.Create(Position.Loads.Pointloads[0].x[this._linearUnit] + maxAnchorLC.MaxProofs.V_c.dx.Value(this._linearUnit),
                this._linearUnit);

            // The third argument is true only when Beta_V_c is strictly below
            // MaxStressUtilization, so a value equal to the limit passes false.
            PageFrame.OutTextRowf(g,
                $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {maxAnchor.V_c.Index + 1}, {ResultResource.loadPosition} " +
                $"{V("x", "cb,1")} = {V0.ToString(_linearUnit)}",
                maxProofs.Beta_V_c < ProgramProperties.MaxStressUtilization);
            // The failure notice needs two conditions: no supplementary reinforcement and a
            // utilization strictly above the limit. A utilization exactly at the limit prints no
            // notice.
            if (maxAnchorLC.MaxProofs.V_c.SupplementaryReinforcement == null && maxAnchorLC.MaxProofs.V_c.Beta_V_c > ProgramProperties.MaxStressUtilization)
            {
                // The notice is bold and red and is written at the frame's current X and row.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, System.Drawing.Color.Red);
            }
            CheckPagination(2);
            PageFrame.OutTextRow();
            PageFrame.OutTextRow();

            PageFrame.Formulas.OutTextRow(g, $@"V^\star_{{a,y}} \le \phi_{{Mc}}V_{{Rk,c,y}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,y} = V^0_{Rk,c,y} \cdot \psi_{ch,s,V} \cdot \psi_{ch,c,V} \cdot \psi_{ch,h,N} \cdot \psi_{re,V}");
            
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^0_{Rk, c, y} = k_{12} \cdot \sqrt{f'_c} \cdot c_1^{4 / 3}");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            // The exponent is written as 1,5 with a decimal comma, as in the other formulas. The
            // definition of s_cr,V follows at the _tabs[2] position.
            PageFrame.Formulas.OutTextRow(g, $@"\psi_{{ch,s,V}}=\frac {{1}} {{1 + \sum_{{i=1}}^{{n_{{ch,V}}}} \left [  {{\left ( 1- \frac {{s_{{i}}}} {{s_{{cr,V}}}} \right ) }}^{{1,5}} \cdot \frac {{V_{{i}}}} {{V_{{0}}}} \right ]}}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"s_{cr,V} = 4 \cdot c_1 + 2 \cdot b_{ch}");
            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, c, V} = \left(\frac{c_2 }{ c_{cr, V}}\right)^{0,5} \le 1 ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"c_{cr,V} = 0,5 \cdot s_{cr,V}");
            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, h, V} = \left(\frac{h}{h_{cr,V}}\right)^{0,5} \le 1  ", false);
            // This is not a verbatim string, so the LaTeX backslashes are escaped as \\.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "h_{cr,V} = 2 \\cdot c_1 + 2 \\cdot h_{ch}");
            CheckPagination(5);


            // The table is placed one unit in from the left client edge and 1.5 above the current
            // Y. It has one data row and uses the shared column widths.
            var tableV = new Table(PageFrame.ClientBound.Left + 1.0F, PageFrame.Current.Y - 1.5, tableWidth, 1, colWidth);
            tableV.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header cells get no frame of their own. Each header instead sets FrameCell to
            // bottom, which gives a single underline.
            tableV.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            tableV.HeaderHeight = tableRowHeight;
            tableV.RowHeight = tableRowHeight;
            // Header and data contents are assigned only when the current row lies on the page
            // being drawn. Otherwise Draw still runs, but on empty cells.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableV.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableV.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Mc}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 2 is left blank as a spacer between the resistance part and the
                // comparison part.
                tableV.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableV.HeaderCells[3].Content = new LaTeXCell($@"V^\star_{{a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableV.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableV.HeaderCells[5].Content = new LaTeXCell($@"\phi_{{Mc}}V_{{Rk,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableV.HeaderCells[6].Content = new LaTeXCell($@"\beta=\frac{{V^\star_{{a,y}}}}{{\phi_{{Mc}}V_{{Rk,c,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < tableV.Colums; j++) tableV.Cells[0, j].IsDrawCellFrame = false;
                tableV.Cells[0, 0].Content = new ValueCell($"{maxProofs.VRk_c.ToString(this._pointloadUnit, this._mainPointloadUnitFormat)}", PageFrame.Font);
                // The partial factor is printed as a reciprocal. For example, GammaM_c 1.5 prints
                // "1/1.50".
                tableV.Cells[0, 1].Content = new ValueCell($"1/{ maxProofs.GammaM_c.ToString("0.00")}", PageFrame.Font);
                tableV.Cells[0, 3].Content = new ValueCell($"{maxProofs.VaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat)}", PageFrame.Font);
                // The comparison sign is chosen from the SI values of the design load and the
                // design resistance, so display units do not affect it.
                tableV.Cells[0, 4].Content = new FormatCell($"{getCompareSign(maxProofs.VaEd.ValueSI, maxProofs.VRd_c.ValueSI)}", PageFrame.Font);
                tableV.Cells[0, 5].Content = new ValueCell($"{maxProofs.VRd_c.ToString(this._pointloadUnit, this._mainPointloadUnitFormat)}", PageFrame.Font);
                // The utilization is printed only without supplementary reinforcement. With
                // reinforcement the cell reads "N/A".
                tableV.Cells[0, 6].Content = new FormatCell(maxProofs.SupplementaryReinforcement == null ? GetStressText(maxProofs.Beta_V_c) : "N/A", PageFrame.Font);
            }
            tableV.Draw(g, PageFrame);
            // After drawing, the row counter steps back by one, so the next block starts one row
            // higher than where Draw left it.
            PageFrame.Row -= 1;
            CheckPagination(5);


            // The second table lists the inputs of the basic resistance V0Rk_c and of the spacing
            // factor: k12, f'c, c1, s, b_ch and s_cr,V.
            var tableC = new Table(PageFrame.ClientBound.Left + 1.0F, PageFrame.Current.Y - 1.5, tableWidth, 1, colWidth);
            tableC.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableC.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            tableC.HeaderHeight = tableRowHeight;
            tableC.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableC.HeaderCells[0].Content = new LaTeXCell($@"k_{{12}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The header shows MPa while the value below is formatted in N/mm². The two units
                // have the same magnitude.
                tableC.HeaderCells[1].Content = new LaTeXCell($@"f'_c [{SellaVia.Measurement.Distributedload.MPa.Symbol}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC.HeaderCells[2].Content = new LaTeXCell($@"c_1 {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC.HeaderCells[3].Content = new LaTeXCell($@"V^0_{{Rk,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC.HeaderCells[4].Content = new LaTeXCell($@"s {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC.HeaderCells[5].Content = new LaTeXCell($@"b_{{ch}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC.HeaderCells[6].Content = new LaTeXCell($@"s_{{cr,V}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < tableC.Colums; j++) tableC.Cells[0, j].IsDrawCellFrame = false;
                tableC.Cells[0, 0].Content = new ValueCell($"{maxProofs.k12.ToString("0.00")}", PageFrame.Font);
                // The cylinder strength fck_cyl is shown here under the label f'c.
                tableC.Cells[0, 1].Content = new ValueCell($"{maxProofs.fck_cyl.ToString(SellaVia.Measurement.Distributedload.N_mm2)}", PageFrame.Font);
                tableC.Cells[0, 2].Content = new ValueCell($"{maxProofs.c1_.ToString(this._linearUnit)}", PageFrame.Font);
                tableC.Cells[0, 3].Content = new ValueCell($"{maxProofs.V0Rk_c.ToString(this._pointloadUnit, this._mainPointloadUnitFormat)}", PageFrame.Font);
                tableC.Cells[0, 4].Content = new ValueCell($"{maxProofs.s.ToString(this._linearUnit)}", PageFrame.Font);
                tableC.Cells[0, 5].Content = new ValueCell($"{maxProofs.bch.ToString(this._linearUnit)}", PageFrame.Font);
                tableC.Cells[0, 6].Content = new ValueCell($"{maxProofs.S_cr_V.ToString(this._linearUnit)}", PageFrame.Font);
            }
            tableC.Draw(g, PageFrame);
            PageFrame.Row -= 1;
            CheckPagination(5);

            // The third table holds the spacing and corner factors, both edge distances, and the
            // height inputs.
            var tableC1 = new Table(PageFrame.ClientBound.Left + 1.0F, PageFrame.Current.Y - 1.5, tableWidth, 1, colWidth);
            tableC1.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableC1.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            tableC1.HeaderHeight = tableRowHeight;
            tableC1.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableC1.HeaderCells[0].Content = new LaTeXCell($@"\psi_{{ch,s,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC1.HeaderCells[1].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC1.HeaderCells[2].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC1.HeaderCells[3].Content = new LaTeXCell($@"c_{{cr,V}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC1.HeaderCells[4].Content = new LaTeXCell($@"\psi_{{ch,c,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC1.HeaderCells[5].Content = new LaTeXCell($@"h {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC1.HeaderCells[6].Content = new LaTeXCell($@"h_{{ch}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < tableC1.Colums; j++) tableC1.Cells[0, j].IsDrawCellFrame = false;
                tableC1.Cells[0, 0].Content = new ValueCell($"{maxProofs.Psi_ch_sV.ToString("0.00")}", PageFrame.Font);
                // c2,1 and c2,2 are printed only when the geometry flags edge E1 or E2
                // respectively. Otherwise the cell reads "N/A".
                tableC1.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeE1 ? $"{maxProofs.c21.ToString(this._linearUnit)}" : "N/A", PageFrame.Font);
                tableC1.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeE2 ? $"{maxProofs.c22.ToString(this._linearUnit)}" : "N/A", PageFrame.Font);
                tableC1.Cells[0, 3].Content = new ValueCell($"{maxProofs.C_cr_V.ToString(this._linearUnit)}", PageFrame.Font);
                tableC1.Cells[0, 4].Content = new ValueCell($"{maxProofs.Psi_ch_cV.ToString("0.00")}", PageFrame.Font);
                tableC1.Cells[0, 5].Content = new ValueCell($"{maxProofs.h.ToString(this._linearUnit)}", PageFrame.Font);
                tableC1.Cells[0, 6].Content = new ValueCell($"{maxProofs.hch.ToString(this._linearUnit)}", PageFrame.Font);
            }
            tableC1.Draw(g, PageFrame);
            PageFrame.Row -= 1;
            CheckPagination(5);

            // The last table fills only three columns and leaves the remaining four with empty
            // headers and no data.
            var tableC2 = new Table(PageFrame.ClientBound.Left + 1.0F, PageFrame.Current.Y - 1.5, tableWidth, 1, colWidth);
            tableC2.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableC2.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            tableC2.HeaderHeight = tableRowHeight;
            tableC2.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableC2.HeaderCells[0].Content = new LaTeXCell($@"h_{{cr,V}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC2.HeaderCells[1].Content = new LaTeXCell($@"\psi_{{ch,h,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC2.HeaderCells[2].Content = new LaTeXCell($@"\psi_{{re,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC2.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC2.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC2.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableC2.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < tableC2.Colums; j++) tableC2.Cells[0, j].IsDrawCellFrame = false;
                tableC2.Cells[0, 0].Content = new ValueCell($"{maxProofs.H_cr_V.ToString(this._linearUnit)}", PageFrame.Font);
                tableC2.Cells[0, 1].Content = new ValueCell($"{maxProofs.Psi_ch_hV.ToString("0.00")}", PageFrame.Font);
                // Psi_reV is printed with two decimals, like the other factors.
                tableC2.Cells[0, 2].Content = new ValueCell($"{maxProofs.Psi_reV.ToString("0.00")}", PageFrame.Font);
            }
            // This is the final block, so the row step-back and pagination check used after the
            // earlier tables are not repeated.
            tableC2.Draw(g, PageFrame);

        }
    }
}
