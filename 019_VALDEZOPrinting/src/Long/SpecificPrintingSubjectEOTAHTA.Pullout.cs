/*
 * Prints the pull-out failure proof for tension load on the most loaded anchor of the selected
 * rail. The section is printed only when that anchor has an EOTA anchor proof. It writes a heading
 * with the standard reference, the load position and a failure note when the utilization is over
 * the limit. Then come the design formulas and two seven-column tables built the same way: a
 * pagination check, a table placed at the current Y, and cell content filled when the page matches
 * the current row's page. The first table holds the resistance check and the second the C12/15
 * concrete-strength adjustment.
 */
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        protected override void PrintPulloutFailure(Graphics g)
        {
            // The cast chain throws InvalidCastException if the rail proof or its total is not of
            // the expected EOTA types, so it must be the EOTA variant.
            IAnchorMaxProofsEOTATotal maxNcp = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)(object)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
            if (maxNcp.N_cp == null)
                return;
            if (!(maxNcp.N_cp.Proof is IAnchorProofEOTA))
                return;
            // Usable width is the client width less 2, the same width given to both tables. The
            // fractions add up to 0.88 of it: with alle = 180, six columns are 21.6 and one is
            // 28.8, 158.4 in total.
            double alle = (PageFrame.ClientBound.Width - 2f);
            double[] columnCapacityWidths = new double[]
            {
                (0.12 )*alle,
                (0.16 )*alle,
                (0.12 )*alle,
                (0.12 )*alle,
                (0.12 )*alle,
                (0.12 )*alle,
                (0.12 )*alle,

            };
            var proof1 = ((maxNcp.N_cp.Proof as IAnchorProofEOTA));
            var pullout = proof1.MaxProofs.N_p;
            PageFrame.OutTextRow(false);
           PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.PullOutFailure}"), false);
           PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width- distanceToRightEdge}/>{"EN 1992-4, 7.4.1.4"}");
            PageFrame.OutTextRow(false);
            // The printed load position is the first point load's x plus the pull-out proof's dx,
            // both read in _linearUnit. It needs at least one point load.
            var slabThicknessMeasurement = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof1.MaxProofs.N_p.dx[_linearUnit], _linearUnit);
            // The final flag is true only when the utilization is strictly below
            // ProgramProperties.MaxStressUtilization.
            PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {maxNcp.N_cp.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {slabThicknessMeasurement.ToString(_linearUnit)}", proof1.MaxProofs.N_p.Beta_N_p < ProgramProperties.MaxStressUtilization);
            // The red note appears only when the utilization is strictly above the limit. At
            // exactly the limit, neither the flag on the row above nor this note is set.
            if (proof1.MaxProofs.N_p.Beta_N_p > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            // Each formula line is preceded by a pagination check for two rows.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N^a_{Ed} \\le N_{Rd,p} = \\frac{N_{Rk,p} }{ \\gamma_{Mp}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The characteristic resistance scales the C12/15 value by psi_c = f_ck / 12. For
            // example, f_ck = 30 gives psi_c = 2.5.
            PageFrame.Formulas.OutTextRow(g, "N_{Rk,p} = N_{Rk,p,C12/15} \\cdot \\psi_c", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "\\psi_c = \\frac{f_{ck}}{12}");

            CheckPagination(5);
            var table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnCapacityWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Header and row content are set only when the current row lies on the current page.
            // Otherwise the table is drawn with its default empty cells.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\gamma_{{Mc}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 2 stays blank as a spacer between the partial factor and the design load.
                table.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\beta=\\frac{{N^a_{{Ed}}}}{{N_{{Rd,p}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int col = 0; col < table.Colums; col++)
                    table.Cells[0, col].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell(pullout.NRk_p.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(pullout.GammaM_cp.ToString("0.00"), PageFrame.Font);

                table.Cells[0, 3].Content = new ValueCell(pullout.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat,false), PageFrame.Font);
                // The comparison sign is chosen from SI values, so the display unit cannot affect
                // the result.
                table.Cells[0, 4].Content = new FormatCell($"{getCompareSign(pullout.NaEd.ValueSI, pullout.NRd_p.ValueSI)}", PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(pullout.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);


                table.Cells[0, 6].Content = new ValueCell(pullout.Beta_N_p.ToString("0.00"), PageFrame.Font);

            }
            table.Draw(g, PageFrame);
            // Steps back one row after the first table, so the second table starts one row higher.
            // The second table has no such step.
            PageFrame.Row -= 1;

            CheckPagination(5);
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnCapacityWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,p,C12/15}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The closing bracket comes from the replacement, so a symbol such as "N/mm²"
                // becomes "[N/mm^2]". A symbol without "²" would leave the bracket open.
                table.HeaderCells[1].Content = new LaTeXCell($"f_{{ck}} [{Distributedload.N_mm2.Symbol.Replace("²","^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\psi_c", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };


                for (int col = 0; col < table.Colums; col++)
                    table.Cells[0, col].IsDrawCellFrame = false;

                // Only columns 0 to 2 get values. Columns 3 to 6 stay empty, matching their blank
                // headers.
                table.Cells[0, 0].Content = new ValueCell(pullout.NRk_pC12_15.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(pullout.fck_cyl.ToString(Distributedload.N_mm2, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(pullout.Psi_c.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

        }

    }
}
