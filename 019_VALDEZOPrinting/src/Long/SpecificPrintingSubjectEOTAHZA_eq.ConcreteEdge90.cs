/*
 * Prints the concrete edge failure proof for shear load parallel to the edge (the 90° case) of the
 * most loaded anchor on the selected rail. It first prints a heading with the load position, plus
 * a red warning when the utilization exceeds the limit. Next come the chain of LaTeX formulas for
 * the design resistance. Last, four one-row tables list the intermediate values taken from a
 * single proof object `m`. Before each printed block the method calls CheckPagination and then
 * advances PageFrame's row position, and each table is filled only if the current row still lies
 * on the current page.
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
    internal partial class SpecificPrintingSubjectEOTAHZA_eq:SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Reads every value from the V_c_90 proof of the anchor reported as MaxLoadedAnchor and
        /// calculates nothing itself; it returns early and prints nothing when that proof is
        /// missing or of another proof type.
        /// </summary>
        protected override void PrintConcreteEdge90Failure(Graphics g)
        {
            // These are hard casts, so an InvalidCastException is thrown if the selected rail's
            // proof or its AnchorProofTotal is not of the EOTA types named here.
            IAnchorMaxProofsEOTATotal maxanchor = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
            // This guard makes the `as` cast below non-null, so `m` can be used without further
            // checks.
            if (maxanchor.V_c_90 == null || !(maxanchor.V_c_90.Proof is IAnchorProofEOTA))
                return;
            // Subtracting 2 matches the table width used below. Each of the nine columns gets 14 %
            // of it, so w = 100 gives columns of 14. The same array is reused for all four tables.
            double w = PageFrame.ClientBound.Width - 2;
            double[] widths = { 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w };

            // `m` holds every number printed in the rest of the method: forces, factors, lengths
            // and the utilization Beta_V_c.
            var m = (maxanchor.V_c_90.Proof as IAnchorProofEOTA).MaxProofs.V_c_90;
            PageFrame.OutTextRow();
            // The printed load position is the first point load's x plus the anchor's offset dx,
            // both in _linearUnit. For example, 500 + 150 gives x = 650. Pointloads must contain
            // at least one entry.
            Linear x = SellaVia.Measurement.Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + m.dx.Value(_linearUnit), _linearUnit);
            // The boolean argument is true when Beta_V_c is strictly below MaxStressUtilization.
            PageFrame.OutTextRowf(g, $@"{ResultResource.ShearLoad}, {ResultResource.ParallelToEdge}, {ResultResource.Anchor} {maxanchor.V_c_90.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}",
                                            m.Beta_V_c < ProgramProperties.MaxStressUtilization);
            // The test is strict. With a limit of 1.0 and a beta of exactly 1.0, the heading flag
            // above is false and no red line is printed either.
            if (m.Beta_V_c > ProgramProperties.MaxStressUtilization) // Wenn Nachweis nicht eingehalten ist.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $@"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

            // Each formula block first reserves room with CheckPagination, then prints a row with
            // the true flag, then prints the formula. The formulas appear in derivation order,
            // from the design check down to the basic resistance.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,y} \le V_{Rd,c,y,eq} = \frac{V_{Rk,c,y,eq} }{ \gamma_{Mc}}");


            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,y,eq} = \alpha_{gap} \cdot \alpha_{eq} \cdot V_{Rk,c,y}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,y} = V^0_{Rk,c,y} \cdot \psi_{ch,s,V} \cdot \psi_{ch,c,V} \cdot \psi_{ch,h,V} \cdot \psi_{ch,90^{\circ},V} \cdot \psi_{re,V}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^{0}_{Rk,c,y}=k_{12} \cdot \sqrt {f_{ck}} \cdot c_{2}^{4/3}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // ψ_ch,s,V is printed here as the fixed value 1.0 using format "0.0". The third table
            // shows m.Psi_ch_sV instead.
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,s,V}=" + 1.ToString("0.0"));

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            // The false flag is passed here, and the auxiliary definition of c_cr,V then follows
            // at tab stop _tabs[2]. The same pattern repeats for h_cr,V.
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, c, V} = \left(\frac{c_2 }{ c_{cr, V}}\right)^{0,5} \le 1 ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"c_{cr,V}=2 \cdot c_{2} + b_{ch}");
            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, h, V} = \left(\frac{h }{ h_{cr,V}}\right)^{0,5} \le 1 ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"h_{cr,V}=2 \cdot c_{2} + 2 \cdot h_{ch}");


            // Tables reserve five rows instead of two. Each one starts 1.5 above the current Y, is
            // inset by 1 on the left, is 2 narrower than the client area and holds one data row.
            CheckPagination(5);
            Table t = new Table(PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2,
                1,
                widths);

            // The header frames are switched off first. The bottom frame is then given back per
            // cell through FrameCell = EFrameCell.bottom, which leaves a single rule under the
            // headers.
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            // Headers and values are assigned only if the current row is on the current page.
            // Otherwise the table is drawn with empty cells.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new LaTeXCell(@"V_{Rk,c,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[1].Content = new LaTeXCell(@"\alpha_{gap}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"V_{Rk,c,y, eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[5].Content = new LaTeXCell(@"V^a_{Ed,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[6].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[7].Content = new LaTeXCell(@"V_{Rd,c,y,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[8].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,y}}{V_{Rd,c,y,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The single data row (row 0) is drawn without cell frames, in every column.
                for (int n = 0; n < t.Colums; n++)
                {
                    var cell = t.Cells[0, n];
                    cell.IsDrawCellFrame = false;
                }
                t.Cells[0, 0].Content = new ValueCell(m.V0Rk_c_y_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                t.Cells[0, 1].Content = new ValueCell(m.Alpha_gap.ToString("0.00"), PageFrame.Font);
                t.Cells[0, 2].Content = new ValueCell(m.Alpha_eq.ToString("0.00"), PageFrame.Font);
                t.Cells[0, 3].Content = new ValueCell(m.VRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                t.Cells[0, 4].Content = new ValueCell(m.GammaM_c.ToString("0.00"), PageFrame.Font);
                t.Cells[0, 5].Content = new ValueCell(m.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison sign is chosen from the SI values of VaEd and VRd_c, so the
                // display unit cannot change which sign appears.
                t.Cells[0, 6].Content = new FormatCell(getCompareSign(m.VaEd.ValueSI, m.VRd_c.ValueSI), PageFrame.Font);
                t.Cells[0, 7].Content = new ValueCell(m.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // GetStressText formats the utilization Beta_V_c, which is the value the heading
                // and the warning test against MaxStressUtilization.
                t.Cells[0, 8].Content = new FormatCell(GetStressText( m.Beta_V_c), PageFrame.Font);
            }
            t.Draw(g, PageFrame);
            // After each of the first three tables the row counter is stepped back by one. This
            // pulls the next table up. The last table leaves Row as Draw set it.
            PageFrame.Row -= 1;

            CheckPagination(5);
            // The second table shows the inputs of V^0_Rk,c,y and the geometry. It sets content
            // for the first seven columns only.
            t = new Table(PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
               PageFrame.ClientBound.Width - 2,
                1,
                widths);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new LaTeXCell("k_{12}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The N/mm² unit symbol is turned into LaTeX by replacing "²" with "^2]", which
                // also closes the bracket opened before it. "N/mm²" becomes "f_{ck} [N/mm^2]".
                t.HeaderCells[1].Content = new LaTeXCell("f_{ck} [" + ((MeasurementUnit)Distributedload.N_mm2).Symbol.Replace("²", "^2]"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new LaTeXCell(@"c_{2} \," + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"V^0_{Rk,c} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new LaTeXCell(@"s " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[5].Content = new LaTeXCell(@"b_{ch} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 6 gets an empty header and an empty value in this table.
                t.HeaderCells[6].Content = new LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int n = 0; n < t.Colums; n++)
                {
                    var cell = t.Cells[0, n];
                    cell.IsDrawCellFrame = false;
                }

                t.Cells[0, 0].Content = new ValueCell(m.k12.ToString("0.00"), PageFrame.Font);
                // fck_cyl is always printed in N/mm², matching the fixed unit in its header, while
                // lengths follow _linearUnit and forces follow _pointloadUnit.
                t.Cells[0, 1].Content = new ValueCell(m.fck_cyl.ToString(Distributedload.N_mm2, false), PageFrame.Font);
                t.Cells[0, 2].Content = new ValueCell(m.c1_.ToString(_linearUnit, false), PageFrame.Font);
                t.Cells[0, 3].Content = new ValueCell(m.V0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                t.Cells[0, 4].Content = new ValueCell(m.s.ToString(_linearUnit, false), PageFrame.Font);
                t.Cells[0, 5].Content = new ValueCell(m.bch.ToString(_linearUnit, false), PageFrame.Font);
                t.Cells[0, 6].Content = new ValueCell(string.Empty, PageFrame.Font);
            }
            t.Draw(g, PageFrame);
            PageFrame.Row -= 1;

            CheckPagination(5);
            // The third table holds the edge-distance and member-thickness factors for the
            // ψ_ch,c,V and ψ_ch,h,V formulas.
            t = new Table(PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2,
                1,
                widths);

            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new LaTeXCell(@"\psi_{ch,s,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[1].Content = new LaTeXCell(@"c_{1,1} \," + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new LaTeXCell(@"c_{1,2} \," + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"c_{cr,V} \," + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new LaTeXCell(@"\psi_{ch,c,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[5].Content = new LaTeXCell(@"h " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[6].Content = new LaTeXCell(@"h_{ch} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int n = 0; n < t.Colums; n++)
                {
                    var cell = t.Cells[0, n];
                    cell.IsDrawCellFrame = false;
                }
                t.Cells[0, 0].Content = new ValueCell(m.Psi_ch_sV.ToString("0.00"), PageFrame.Font);
                // The c_{1,1} and c_{1,2} columns show m.c21 and m.c22 only when the geometry
                // flags EdgeC11 and EdgeC12 are set. Otherwise the cell reads "N/A".
                t.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeC11 ? m.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                t.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeC12 ? m.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                t.Cells[0, 3].Content = new ValueCell(m.C_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                t.Cells[0, 4].Content = new ValueCell(m.Psi_ch_cV.ToString("0.00"), PageFrame.Font);
                t.Cells[0, 5].Content = new ValueCell(m.h.ToString(_linearUnit, false), PageFrame.Font);
                t.Cells[0, 6].Content = new ValueCell(m.hch.ToString(_linearUnit, false), PageFrame.Font);
            }
            t.Draw(g, PageFrame);
            PageFrame.Row -= 1;

            CheckPagination(5);
            // The fourth table completes the factor list with h_cr,V, ψ_ch,h,V, ψ_ch,90°,V and
            // ψ_re,V. Header columns 4 to 6 are empty FormatCells, and no data cells are set past
            // column 3.
            t = new Table(PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
               PageFrame.ClientBound.Width - 2,
                1,
                widths);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new LaTeXCell(@"h_{cr,V} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[1].Content = new LaTeXCell(@"\psi_{ch,h,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,90^{\circ},V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"\psi_{re,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int n = 0; n < t.Colums; n++)
                {
                    var cell = t.Cells[0, n];
                    cell.IsDrawCellFrame = false;
                }
                t.Cells[0, 0].Content = new ValueCell(m.H_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                t.Cells[0, 1].Content = new ValueCell(m.Psi_ch_hV.ToString("0.00"), PageFrame.Font);
                t.Cells[0, 2].Content = new ValueCell(m.Psi_ch_90V.ToString("0.00"), PageFrame.Font);
                t.Cells[0, 3].Content = new ValueCell(m.Psi_reV.ToString("0.00"), PageFrame.Font);
            }
            // Row is not stepped back after this final table, so any following output starts below
            // the spacing Draw adds via EmptyLinesUnderTheTable.
            t.Draw(g, PageFrame);
        }
       
    }
}
