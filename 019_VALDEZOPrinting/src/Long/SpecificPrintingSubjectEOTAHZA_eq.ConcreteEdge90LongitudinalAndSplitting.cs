/*
 * Prints a report section checking concrete edge failure for a longitudinal shear load parallel to
 * the edge, for the most loaded anchor of the selected rail. The longitudinal method reads the
 * anchor's EOTA proof and stops early if that proof or its utilisation is missing. Otherwise it
 * writes heading, references and load position, then three formulas, then four one-row value
 * tables. Each table is built the same way: reserve rows, place it at the current Y, fill cells
 * only when the current row lies on the page being printed, draw it, then step the row cursor
 * back. The splitting override prints nothing.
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
    internal partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {

        /// <summary>
        /// Output goes through the shared PageFrame row cursor, so headings, formulas and tables
        /// appear in the order written here.
        /// </summary>
        protected override void PrintConcreteEdge90Failure_longitudinalLoad(System.Drawing.Graphics g)
        {
            // A direct cast, so a rail proof that is not IRailProofEOTA throws instead of skipping
            // the section.
            var maxAnchor = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
            // Nothing is printed when the anchor has no Vc90_x result or its proof is not the EOTA
            // kind; the later "as" cast relies on this check.
            if (maxAnchor.Vc90_x is null || !(maxAnchor.Vc90_x.Proof is IAnchorProofEOTA)) return;

            // Two units narrower than the client area, matching the tables below, which start one
            // unit in from the left edge.
            double pointloadWidth = PageFrame.ClientBound.Width - 2;
            // Nine columns, one per header cell used by the widest table; tables with fewer
            // headings still use all nine.
            double[] tableWidths = new double[] { .14 * pointloadWidth, .14 * pointloadWidth, .14 * pointloadWidth, .14 * pointloadWidth, .14 * pointloadWidth, .14 * pointloadWidth, .14 * pointloadWidth, .14 * pointloadWidth, .14 * pointloadWidth };
            IAnchorProofEOTA anchorProof = maxAnchor.Vc90_x.Proof as IAnchorProofEOTA;
            // Holds every value shown in the section's tables.
            IVc90_xEOTA prop = anchorProof.MaxProofs.Vc90_x;

            // A zero utilisation means the check did not apply; the test comes before any output
            // so no blank row or heading is left behind.
            if (prop.Beta == 0)
            {
                return;
            }
            PageFrame.OutTextRow(false);
            // Load position is the first point load's x plus the proof's dx, both in _linearUnit,
            // so x = 100 and dx = -20 print 80; at least one point load must exist.
            var x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProof.MaxProofs.Vc90_x.dx[_linearUnit], _linearUnit);
            // The anchor index is stored zero-based and shown one-based, so Index 0 prints as
            // anchor 1.
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad} {ResultResource.Longitudinal}, {ResultResource.ParallelToEdge}, {ResultResource.Anchor} {maxAnchor.Vc90_x.Index+1}");
            // The TAB tag places the reference at distanceToRightEdge from the right border of the
            // client area.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>EOTA TR 047, B.6.2.2.4.2");
            //Rk,c,x,eq=a gap * aeq * VRk,c,x
            //VRk,c,x = (2*) V0Rk,cx * (Ac,V/A0 c,V) * (psi s,V) * (psi h,V) * (1/(na)) * (psi re,V)
            PageFrame.OutTextRowf(g, $"{ResultResource.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>CEN/TR 17080, 7.2.2.4.3");

            // Blank row between the heading block and the failure note or formulas.
            PageFrame.OutTextRow(false);

            // Only a utilisation strictly above the allowed maximum adds the red failure line; a
            // value equal to it passes.
            if (prop.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            //Table 1
            //Vedx <= Vrd,c,x,eq = Vrk,c,x,eq/gammaMc
            CheckPagination(2);
            // When reserving rows moved output to a new page, an extra blank row is written before
            // the first formula.
            if (PageFrame.RowOfPage == 1)
                PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,x} \le V_{Rd,c,x,eq} = \frac{V_{Rk,c,x,eq} }{ \gamma_{Mc}}");
            // Blank row after the formula before the next pagination check.
            PageFrame.OutTextRow(true);

            //Vrk,c,eq = alphagap * alphaeq * Vrk,c,x
            CheckPagination(2);
            // Shows the reduction of the characteristic resistance by the gap and seismic factors.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,x,eq} =\alpha_{gap} \cdot \alpha_{eq} \cdot V_{Rk,c,x}");
            PageFrame.OutTextRow(true);

            //Vrk,c,x = (2*) V0Rk,cx * (Ac,V/A0 c,V) * (psi s,V) * (psi h,V) * (1/(na)) * (psi re,V)
            CheckPagination(2);
            // Here the blank row comes before the formula, giving extra space above the main
            // resistance expression.
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,x} = 2 \cdot V^0_{Rk,c,x} \cdot \frac{A_{c,V} }{ A^0_{c,V}} \cdot \psi_{s,V} \cdot \psi_{h,V} \cdot \psi_{ch}, \cdot \psi_{re,V} \cdot \frac1 { n_a}");
            // Five rows reserved so header, value row and trailing empty lines stay on one page.
            CheckPagination(5);
            // Placed 1.5 above the current Y with a single data row; widths come from tableWidths.
            var tableA = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tableA.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header frames are switched off; only the bottom line set per cell below is drawn.
            tableA.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tableA.HeaderHeight = tableRowHeight;
            tableA.RowHeight = tableRowHeight;

            // Cells are filled only when the current row belongs to the page being printed; Draw
            // runs in both cases.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableA.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[1].Content = new LaTeXCell($@"\alpha_{{gap}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[2].Content = new LaTeXCell($@"\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[3].Content = new LaTeXCell($@"V_{{Rk,c,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[4].Content = new LaTeXCell($@"\gamma_{{Mc}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[5].Content = new LaTeXCell($@"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[6].Content = new LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[7].Content = new LaTeXCell($@"V_{{Rd,c,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[8].Content = new LaTeXCell($@"\beta=\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,c,x,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Value-row frames are also switched off so only the header underline shows.
                for (int i = 0; i < tableA.Colums; i++)
                    tableA.Cells[0, i].IsDrawCellFrame = false;
                tableA.Cells[0, 0].Content = new ValueCell($"{prop.V0Rkc_x90_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                tableA.Cells[0, 1].Content = new ValueCell($"{prop.Alpha_gap.ToString("0.00")}", PageFrame.Font);
                tableA.Cells[0, 2].Content = new ValueCell($"{prop.Alpha_eq.ToString("0.00")}", PageFrame.Font);
                tableA.Cells[0, 3].Content = new ValueCell($"{prop.VRkc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                tableA.Cells[0, 4].Content = new ValueCell($"{prop.GammaM_c.ToString("0.00")}", PageFrame.Font);
                tableA.Cells[0, 5].Content = new ValueCell($"{prop.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The comparison sign is chosen from SI values, so the display units do not affect
                // it.
                tableA.Cells[0, 6].Content = new FormatCell(getCompareSign(prop.VaEd_x.ValueSI, prop.VRdc_x90.ValueSI), PageFrame.Font);
                tableA.Cells[0, 7].Content = new ValueCell($"{prop.VRdc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // GetStressText formats the utilisation shown in the last column.
                tableA.Cells[0, 8].Content = new FormatCell(GetStressText(prop.Beta), PageFrame.Font);
            }
            tableA.Draw(g, PageFrame);
            // Steps the row cursor back one row before the next table is reserved and placed.
            PageFrame.Row -= 1;

            //k9
            CheckPagination(5);
            // Second table: inputs for k9 and the material values, built with the same setup as
            // the first.
            tableA = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tableA.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableA.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tableA.HeaderHeight = tableRowHeight;
            tableA.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableA.HeaderCells[0].Content = new LaTeXCell($@"k_9", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[1].Content = new LaTeXCell($@"l_f {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[2].Content = new LaTeXCell($@"d_a {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[3].Content = new LaTeXCell($@"c_1 {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[4].Content = new LaTeXCell($@"\alpha", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[5].Content = new LaTeXCell($@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The unit symbol's "²" is replaced by "^2]" so LaTeX renders a superscript and
                // closes the bracket opened before it.
                tableA.HeaderCells[6].Content = new LaTeXCell($@"f_{{ck}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                for (int i = 0; i < tableA.Colums; i++)
                    tableA.Cells[0, i].IsDrawCellFrame = false;
                tableA.Cells[0, 0].Content = new ValueCell($"{prop.k9.ToString("0.00")}", PageFrame.Font);
                // Lengths print in _linearUnit without the unit symbol, which already appears in
                // the header.
                tableA.Cells[0, 1].Content = new ValueCell($"{prop.lf.ToString(_linearUnit, false)}", PageFrame.Font);
                tableA.Cells[0, 2].Content = new ValueCell($"{prop.da.ToString(_linearUnit, false)}", PageFrame.Font);
                tableA.Cells[0, 3].Content = new ValueCell($"{prop.c1.ToString(_linearUnit, false)}", PageFrame.Font);
                tableA.Cells[0, 4].Content = new ValueCell($"{prop.Alfa_xx.ToString("0.00")}", PageFrame.Font);
                tableA.Cells[0, 5].Content = new ValueCell($"{prop.Beta_xx.ToString("0.00")}", PageFrame.Font);
                // Concrete strength always prints in N/mm², matching the header built above.
                tableA.Cells[0, 6].Content = new ValueCell($"{prop.fck_cyl.ToString(Distributedload.N_mm2, false)}", PageFrame.Font);
            }
            tableA.Draw(g, PageFrame);

            //V0Rkc_x 
            PageFrame.Row -= 1;
            CheckPagination(5);

            // Third table: basic resistance and the geometry terms of the area and spacing
            // factors.
            tableA = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tableA.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableA.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tableA.HeaderHeight = tableRowHeight;
            tableA.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableA.HeaderCells[0].Content = new LaTeXCell($@"V^0_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[1].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[2].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[3].Content = new LaTeXCell($@"h {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[4].Content = new LaTeXCell($@"A_{{c,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[5].Content = new LaTeXCell($@"A^0_{{c,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[6].Content = new LaTeXCell($@"\psi_{{s,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < tableA.Colums; i++)
                    tableA.Cells[0, i].IsDrawCellFrame = false;
                tableA.Cells[0, 0].Content = new ValueCell($"{prop.V0Rkc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // Edge distances print only when that edge exists in the geometry; otherwise "N/A"
                // keeps the column filled.
                tableA.Cells[0, 1].Content = new ValueCell($"{(Position.Geometry.EdgeE1 ? prop.c21.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
                tableA.Cells[0, 2].Content = new ValueCell($"{(Position.Geometry.EdgeE2 ? prop.c22.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
                tableA.Cells[0, 3].Content = new ValueCell($"{prop.h.ToString(_linearUnit, false)}", PageFrame.Font);
                // Areas always print in mm², independent of _linearUnit.
                tableA.Cells[0, 4].Content = new ValueCell($"{prop.Acv90.ToString(Surface.mm2, false)}", PageFrame.Font);
                tableA.Cells[0, 5].Content = new ValueCell($"{prop.A0cv90.ToString(Surface.mm2, false)}", PageFrame.Font);
                // Two decimals, as for every dimensionless factor in these tables.
                tableA.Cells[0, 6].Content = new ValueCell($"{prop.Psi_sv90.ToString("0.00")}", PageFrame.Font);
            }
            tableA.Draw(g, PageFrame);

            //VR,kc
            PageFrame.Row -= 1;
            CheckPagination(5);
            // Fourth table: the two remaining factors of the resistance formula.
            tableA = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tableA.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableA.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tableA.HeaderHeight = tableRowHeight;
            tableA.RowHeight = tableRowHeight;


            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tableA.HeaderCells[0].Content = new LaTeXCell($@"\psi_{{h,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[1].Content = new LaTeXCell($@"\psi_{{re,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Empty header cells still carry the bottom frame so the underline spans the
                // unused columns.
                tableA.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableA.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < tableA.Colums; i++)
                    tableA.Cells[0, i].IsDrawCellFrame = false;
                tableA.Cells[0, 0].Content = new ValueCell($"{prop.Psi_hV90.ToString("0.00")}", PageFrame.Font);
                tableA.Cells[0, 1].Content = new ValueCell($"{prop.Psi_reV.ToString("0.00")}", PageFrame.Font);
            }
            // No row step follows this last table, so whatever prints next keeps the normal
            // spacing.
            tableA.Draw(g, PageFrame);
        }

        /// <summary>
        /// Empty override, so this subject writes nothing for concrete splitting failure.
        /// </summary>
        protected override void PrintConcreteSplittingFailure(System.Drawing.Graphics g)
        {
        }
    }
}
