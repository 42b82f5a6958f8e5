/*
 * Prints the pull-out failure check for the most heavily tensioned anchor of the selected rail as
 * one section of the printed proof report. It reads that anchor's pull-out proof values and writes
 * a heading with a clause reference, then a line locating the load. A red warning follows when
 * utilization exceeds the configured maximum, then the governing inequality and the resistance
 * formula. Two seven-column tables come next: one compares design load with factored resistance
 * and shows the ratio, and one lists the inputs of the resistance formula.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using FentaVan.Printing.Table;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
        protected override void PrintPulloutFailure(Graphics g)
        {
            var maxTensionedAnchor = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // Nothing is printed when the anchor has no N_cp result or when its proof is not an
            // EOTA anchor proof, so the cast below cannot yield null.
            if (maxTensionedAnchor.N_cp == null || !(maxTensionedAnchor.N_cp.Proof is IAnchorProofEOTA)) { return; }

            // Two units narrower than the client area, matching the table width used below. The
            // column fractions add up to 0.69 of this width.
            var pdfx = PageFrame.ClientBound.Width - 2;
            var columnWidth =
                new[]
                {
                0.12*pdfx,
                0.12*pdfx,
                0.12*pdfx,
                0.08*pdfx,
                0.01*pdfx,
                0.12*pdfx,
                0.12*pdfx
                };
            var proof = maxTensionedAnchor.N_cp.Proof as IAnchorProofEOTA;
            var maxProofs = proof.MaxProofs.N_p;

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(string.Format("{0} - {1}",
                ResultResource.TensionLoad, ResultResource.PullOutFailure)), false);


            // The tab position puts the clause reference at distanceToRightEdge from the right
            // edge of the client area.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge,
                "AS 5216, Clause 6.3.4"));
            PageFrame.OutTextRow(false);
            // The load position is the x of the first point load plus the proof's dx offset, both
            // read in _linearUnit. This assumes at least one point load exists.
            var Xbmd = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.MaxProofs.N_p.dx.get_Value(_linearUnit), _linearUnit);

            // The anchor number is printed 1-based. The last argument is true only while the
            // utilization is below the configured maximum.
            PageFrame.OutTextRowf(g,
                $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {maxTensionedAnchor.N_cp.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {Xbmd.ToString(_linearUnit)}", proof.MaxProofs.N_p.Beta_N_p < ProgramProperties.MaxStressUtilization);

            // At exactly the maximum, neither this warning nor the flag above applies.
            if (proof.MaxProofs.N_p.Beta_N_p > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                    $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            // Each formula needs two rows, so pagination is checked before each one.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N^\\star_a \\le \\phi_{Mc}N_{Rk,p}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Rk,p} = k_2 \\cdot A_h \\cdot f'_{c}");

            //START Table

            CheckPagination(5);
            // The table starts 1.5 above the current Y and has a single data row.
            var table = new Table(PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, columnWidth)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Headers and values are filled only when the current row still lies on the current
            // page.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("\\phi_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 2 stays blank in the first table and only spaces the layout.
                table.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"N^\\star_a {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Mc}}N_{{Rk,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("\\beta=\\frac{N^\\star_a}{\\phi_{Mc}N_{Rk,p}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < table.Colums; j++) table.Cells[0, j].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell(maxProofs.NRk_p.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The factor is shown as a reciprocal, so a GammaM_cp of 1.5 prints as "1/1.50".
                table.Cells[0, 1].Content = new ValueCell($"1/{maxProofs.GammaM_cp.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(maxProofs.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The sign cell is chosen by comparing design load and design resistance in SI
                // values, not in the printed units.
                table.Cells[0, 4].Content = new FormatCell(getCompareSign(maxProofs.NaEd.ValueSI, maxProofs.NRd_p.ValueSI), PageFrame.Font);
                // Resistance cells are built with FormatCell, while the plain values use
                // ValueCell.
                table.Cells[0, 5].Content = new FormatCell(maxProofs.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(maxProofs.Beta_N_p.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            //END Table

            //START Table

            PageFrame.Row -= 1;
            CheckPagination(5);
            // The second table reuses the same column widths, so its inputs line up under the
            // first table's columns.
            table = new Table(PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, columnWidth)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"k_{{2}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The unit symbol's superscript two is rewritten as LaTeX "^2" because this header
                // is rendered as LaTeX.
                table.HeaderCells[1].Content = new LaTeXCell($"A_h [{Surface.mm2.Symbol.Replace("²", "^2")}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"f'_c [{Distributedload.MPa.Symbol}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 3 to 6 of the input table carry no values and get empty headers.
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < table.Colums; j++) table.Cells[0, j].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell(maxProofs.k2.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(maxProofs.Ah.ToString(Surface.mm2, false), PageFrame.Font);
                // Concrete strength is printed from fck_cyl in MPa, matching the header unit.
                table.Cells[0, 2].Content = new ValueCell(maxProofs.fck_cyl.ToString(Distributedload.MPa), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }
    }
}
