/*
 * Prints two report sections, tension pull-out and shear pry-out, for the anchor proofs taken from
 * MaxLoadedAnchor of the selected rail's proof. Both methods follow one path: read the rail proof,
 * pick the relevant anchor proof, return early when it is missing or not an IAnchorProofEOTA, then
 * write a heading with a clause reference, a load-position line, a red warning when utilization is
 * exceeded, a chain of LaTeX formulas and one-row value tables. They share the PageFrame cursor
 * and the unit, format and table-layout fields of the base class. Each output call advances
 * PageFrame.Row, so the order of calls fixes the page layout. The pry-out method ends by calling
 * PrintConcretePryOutFailure_x.
 */
using System.Drawing;
using System.Linq;
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using VALDEZO.Printing.Long;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {

        /// <summary>
        /// Writes the pull-out section: a heading, the position line, three formulas, then two
        /// tables. The first table holds resistance, factors, load, comparison sign and
        /// utilization. The second holds the C12/15 base value, f_ck and psi_c. Nothing is printed
        /// when there is no suitable anchor proof.
        /// </summary>
        protected override void PrintPulloutFailure(Graphics g)
        {
            // Each explicit cast throws an InvalidCastException if the selected rail's proof, or
            // its AnchorProofTotal, is not of the cast type, so this method assumes the rail was
            // calculated with these proof types.
            var proofTotal = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
            var anchorProof = proofTotal.N_cp;
            // This early return happens before any output, so the section is left out entirely. No
            // heading or empty table is printed.
            if (anchorProof is null || !(anchorProof.Proof is IAnchorProofEOTA))
                return;
            // The table is 2 units narrower than the client area, which matches the left offset of
            // +1 used when the tables are placed. The eight shares add up to 0.94, so with width
            // 180 the columns are 28.8, 21.6 four times, 10.8 for the sign and 21.6 twice.
            double width = PageFrame.ClientBound.Width - 2f;
            double[] cellWidths = new double[8]
            { 0.16*width, 0.12 * width, 0.12 * width, 0.12 * width, 0.12 * width, 0.06 * width, 0.12 * width, 0.12 * width };
            // The `as` cast cannot give null here, because the type test above has already
            // returned for any other proof type.
            var eotaProof = anchorProof.Proof as IAnchorProofEOTA;
            // withsp refers to the same object as eotaProof.MaxProofs.N_p, which the position and
            // warning lines below read directly.
            var withsp = eotaProof.MaxProofs.N_p;
            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.PullOutFailure}"));
            // The tab stop puts the clause reference distanceToRightEdge in from the right side of
            // the client area.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.4"}");
            PageFrame.OutTextRow();
            // The printed position is the x of the first point load, read in the display unit,
            // plus the anchor's dx offset in the same unit. For example, a load at 500 with dx =
            // 125 prints x = 625. Only Pointloads[0] is read.
            Linear x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + eotaProof.MaxProofs.N_p.dx.get_Value(_linearUnit), _linearUnit);
            // The final flag is true only while utilization is strictly below
            // MaxStressUtilization. At exactly the limit, the flag is false and the red line below
            // is not printed either.
            PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {anchorProof.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}", eotaProof.MaxProofs.N_p.Beta_N_p < ProgramProperties.MaxStressUtilization);
            // The warning is drawn at the current X on the same row, so it sits after the position
            // text rather than on a new line.
            if (eotaProof.MaxProofs.N_p.Beta_N_p > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, System.Drawing.Color.Red);
            // CheckPagination is called before each block of rows. It is passed 2 ahead of each
            // formula row and 5 ahead of each table.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N^a_{Ed} \\le N_{Rd,p,eq} = \\frac{N_{Rk,p,eq} }{ \\gamma_{Mp}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Rk,p,eq}=\\alpha_{seis} \\cdot N_{Rk,p}");
            CheckPagination(2);

            PageFrame.OutTextRow(true);
            // The false argument together with the tab stop _tabs[2] on the next call puts the
            // psi_c definition beside the N_Rk,p formula.
            PageFrame.Formulas.OutTextRow(g, "N_{Rk,p} = N_{Rk,p,C12/15} \\cdot \\psi_c", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "\\psi_c = \\frac{f_{ck}}{12}");
            CheckPagination(5);
            // Each table is one data row deep. It starts 1.5 above the current Y and is split
            // across columns by cellWidths.
            Table table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Headers and values are filled in only when the current row still lies on the current
            // page. Otherwise the table is drawn with its contents left unset.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"N_{{Rk,p,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"\\gamma_{{Mc}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"N_{{Rd,p,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell($"\\beta=\\frac{{N^a_{{Ed}}}}{{N_{{Rd,p,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
 
                // Data-row frames are switched off, so the only lines drawn are the bottom frames
                // set on the header cells.
                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(withsp.NRk_p.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell($"{withsp.Alpha_eq.ToString($"0.00")}", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(withsp.NRk_p.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell($"{withsp.GammaM_cp.ToString($"0.00")}", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(withsp.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison sign is worked out from SI values, so the result does not depend
                // on the display unit chosen for the table.
                table.Cells[0, 5].Content = new FormatCell(getCompareSign(withsp.NaEd.ValueSI, withsp.NRd_p.ValueSI), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(withsp.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // In this section utilization is printed as a plain two-decimal number. The
                // pry-out table passes it through GetStressText instead.
                table.Cells[0, 7].Content = new ValueCell(withsp.Beta_N_p.ToString($"0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            // Moves the row counter back one line before the second table takes its position from
            // PageFrame.Current.Y.
            PageFrame.Row -= 1;
            CheckPagination(5);
            // The second table reuses the eight column widths and the same setup steps as the
            // first.
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,p,C12/15}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Replacing "²" with "^2]" both turns the square into a LaTeX exponent and closes
                // the bracket. A symbol such as N/mm² gives "[N/mm^2]", but a symbol without "²"
                // would leave the bracket open.
                table.HeaderCells[1].Content = new LaTeXCell($"f_{{ck}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\psi_c", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 3 to 7 get empty headers, and their data cells are never set. Only the
                // first three columns carry values.
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(withsp.NRk_pC12_15.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell($"{withsp.fck_cyl.ToString(SellaVia.Measurement.Distributedload.N_mm2, false)}", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(withsp.Psi_c.ToString($"0.00"), PageFrame.Font);

            }
            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Writes the shear pry-out section in the same way as the pull-out section. It takes the
        /// V_cp anchor proof and prints two formulas and two tables, then hands off to
        /// PrintConcretePryOutFailure_x, which adds further output after these tables.
        /// </summary>
        protected override void PrintConcretePryOutFailure(Graphics g)
        {
            var proofTotal = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
            var anchorProof = proofTotal.V_cp;
            if (anchorProof is null || !(anchorProof.Proof is IAnchorProofEOTA))
                return;
            // Nine columns share the width, with the narrow 0.04 column holding the comparison
            // sign. The shares add up to 0.88, so with width 180 the columns are 21.6, 14.4, 14.4,
            // 21.6, 14.4, 21.6, 7.2, 21.6 and 21.6.
            double width = PageFrame.ClientBound.Width - 2f;
            double[] cellWidths = new double[9]
{ 0.12 * width, 0.08 * width, 0.08 * width, 0.12 * width, 0.08 * width, 0.12 * width, 0.04 * width, 0.12 * width, 0.12 * width};
            var eotaProof = anchorProof.Proof as IAnchorProofEOTA;
            var withsp = eotaProof.MaxProofs.V_cp;
            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcretePryOutFailure}"));
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.2.4"}");
            PageFrame.OutTextRow();
            // The position is built as in the pull-out section, but from the dx of the V_cp proof,
            // so the two sections can show different x for their anchors.
            Linear x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + eotaProof.MaxProofs.V_cp.dx.get_Value(_linearUnit), _linearUnit);
            // Strictly-below test as in the pull-out line. A utilization equal to
            // MaxStressUtilization gives neither the flag nor the red warning.
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {anchorProof.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}", withsp.Beta_V_cp < ProgramProperties.MaxStressUtilization);
            if (withsp.Beta_V_cp > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, System.Drawing.Color.Red);
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V^a_{Ed,y} \\le V_{Rd,cp,y,eq} = \\frac{V_{Rk,cp,y,eq} }{ \\gamma_{Mc}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V_{Rk,cp,y,eq} = \\alpha_{gap} \\cdot \\alpha_{eq} \\cdot V_{Rk,cp,y}");
            // Unlike the pull-out section, 5 rows are checked straight after the second formula,
            // because the table follows without another formula block.
            CheckPagination(5);
            Table table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V_{{Rk,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\alpha_{{gap}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"V_{{Rk,cp,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\gamma_{{Mc}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell($"V_{{Rd,cp,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell($"\\beta=\\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,cp,y,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(withsp.V0Rk_cp_y_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell($"{withsp.Alpha_gap.ToString($"0.00")}", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell($"{withsp.Alpha_eq.ToString($"0.00")}", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(withsp.VRk_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell($"{withsp.GammaM_c.ToString($"0.00")}", PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(withsp.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The sign compares VaEd with VRd_cp in SI units, and VRd_cp is the value printed
                // in the next column.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(withsp.VaEd.ValueSI, withsp.VRd_cp.ValueSI), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell(withsp.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // GetStressText formats utilization here, while the pull-out table uses
                // ToString("0.00").
                table.Cells[0, 8].Content = new FormatCell(GetStressText(withsp.Beta_V_cp), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            // The second pry-out table is laid out with nine equal column shares of 0.14 each.
            cellWidths = new double[9]
{ 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width};
            // Steps the row back one line, as after the first pull-out table, before the next
            // table is positioned.
            PageFrame.Row -= 1;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // The same page test decides whether this table gets its headers and values.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"k_8", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"N^0_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"\\psi_{{ch,s,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\psi_{{ch,e,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell($"\\psi_{{ch,c,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell($"\\psi_{{re,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell($"{withsp.K8.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(withsp.NRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(withsp.N0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The psi factors are read from the nested NRkc_ShearAnchorProof object rather
                // than from withsp itself.
                table.Cells[0, 3].Content = new ValueCell($"{withsp.NRkc_ShearAnchorProof.Psi_ch_sN.ToString($"0.00")}", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell($"{withsp.NRkc_ShearAnchorProof.Psi_ch_eN.ToString($"0.00")}", PageFrame.Font);
                // Edge distance c_2,1 is shown only when the geometry has edge E1, and "N/A" is
                // printed otherwise. c_2,2 follows the same rule with EdgeE2.
                table.Cells[0, 5].Content = new ValueCell(Position.Geometry.EdgeE1 ? withsp.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(Position.Geometry.EdgeE2 ? withsp.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell($"{withsp.NRkc_ShearAnchorProof.Psi_ch_cN.ToString($"0.00")}", PageFrame.Font);
                table.Cells[0, 8].Content = new ValueCell($"{withsp.NRkc_ShearAnchorProof.Psi_reN.ToString($"0.00")}", PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            // Runs after both y tables have been drawn, so its output follows them in the page
            // flow.
            PrintConcretePryOutFailure_x(g);
        }


    }

}
