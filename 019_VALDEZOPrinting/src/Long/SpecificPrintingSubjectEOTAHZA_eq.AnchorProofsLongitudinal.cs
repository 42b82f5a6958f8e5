/*
 * Prints the longitudinal (x-direction) seismic steel shear checks of the most loaded anchor of an
 * anchor channel into a long worksheet. Each method reads the selected rail's proof as an EOTA
 * rail proof, takes its most loaded anchor and that anchor's EOTA proof, and returns without
 * printing when the needed entries are missing or the utilization is zero. One method prints a
 * one-row summary table of both steel checks. The other prints a heading, the normative
 * references, the formulas, an optional failure warning and a one-row result table. Both move the
 * shared PageFrame row cursor and rely on CheckPagination to reserve rows before drawing.
 */
using SellaVia;
using SellaVia.Contact;
using SellaVia.Formulas;
using SellaVia.ViewGraphic;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHZA_eq
    {
        // New method for printing long Worksheets for VsaEOTA* and VscEOTA*
        protected void PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(Graphics g)
        {
            // The getAs result is dereferenced directly, so the selected rail's proof is expected
            // to be an EOTA rail proof here.
            var maxproofs = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // Nothing is printed when the anchor has no interaction entry or its proof is not the
            // EOTA kind.
            if (maxproofs.Nsac_Vsac_Interaction == null || !(maxproofs.Nsac_Vsac_Interaction.Proof is IAnchorProofEOTA))
                return;
            var maxproofs_Vs = (maxproofs.Nsac_Vsac_Interaction.Proof as IAnchorProofEOTA).MaxProofs.Nsac_Vsac_Interaction;
            // The null-conditional chain also returns when maxproofs_Vs itself is null. The
            // threshold suppresses negligible results: betas of 0 and 0.000005 give a maximum
            // below 0.00001, so no table is printed.
            if (maxproofs_Vs?.AnchorRail.Vsa_x == null || maxproofs_Vs?.AnchorRail.Vsc_x == null || Math.Max(maxproofs_Vs.AnchorRail.Vsa_x.Beta, maxproofs_Vs.AnchorRail.Vsc_x.Beta) < 0.00001)
                return;

            // Subtracting 2 leaves a margin of 1 on each side, matching the table built at Left +
            // 1 with width minus 2.
            var widthCell = PageFrame.ClientBound.Width - 2;

            // Table for VaEdx and Max Stress Utilization
            var tableHeightColumns = new double[] { widthCell * 0.12D, widthCell * 0.12D, widthCell * 0.12D, widthCell * 0.36D };
            // Stepping the row back by one places the table directly under the previous output,
            // before CheckPagination reserves 5 rows.
            PageFrame.Row = PageFrame.Row - 1;
            CheckPagination(5);
            // The table starts 1.5 above the current Y position and has one data row.
            var table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1.0F, PageFrame.Current.Y - 1.5d, (PageFrame.ClientBound.Width - (2.0F)), 1, tableHeightColumns);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Headers and values are only filled when the cursor row lies on the current page;
            // otherwise the table is drawn without content.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("V^a_{Ed,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("V_{Rd,s,a,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("V_{Rd,s,c,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The doubled braces are string.Format escapes and become single LaTeX braces; no
                // format arguments are supplied.
                table.HeaderCells[3].Content = new LaTeXCell((string.Format(@"max\left(\frac{{V ^ a_{{Ed,x}}}}{{V_{{Rd,s,a,x,eq}}}}" + ";" + @"\frac{{V ^ a_{{Ed,x}}}}{{V_{{Rd,s,c,x,eq}}}}\right)")), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Cell frames are switched off, so only the bottom frame set on the header cells
                // is drawn.
                for (int c = 0; c < table.Colums; c++)
                {
                    table.Cells[0, c].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(maxproofs_Vs.AnchorRail.Vsa_x == null ? "N/A" : maxproofs_Vs.AnchorRail.Vsa_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(maxproofs_Vs.AnchorRail.Vsa_x == null ? "N/A" : maxproofs_Vs.AnchorRail.Vsa_x.VRdsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(maxproofs_Vs.AnchorRail.Vsc_x == null ? "N/A" : maxproofs_Vs.AnchorRail.Vsc_x.VRdsc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // This is the same maximum of the two betas that the guard above tested, shown
                // with two decimals.
                table.Cells[0, 3].Content = new ValueCell(maxproofs_Vs.AnchorRail.Vsa_x == null ? "N/A" : Math.Max(maxproofs_Vs.AnchorRail.Vsa_x.Beta, maxproofs_Vs.AnchorRail.Vsc_x.Beta).ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }

        protected void PrintAnchor_ConnectionAnchorChannel_Vsa_x(Graphics g)
        {
            var maxproofs = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            var widthCell = PageFrame.ClientBound.Width - 2;
            // The nine widths add up to 88% of the usable width; the 4% column only holds the
            // comparison sign.
            var tableHeightColumns = new double[] { widthCell * 0.12D, widthCell * 0.08D, widthCell * 0.08D, widthCell * 0.12D,
                                                    widthCell * 0.08D, widthCell * 0.12D, widthCell * 0.04D, widthCell * 0.12D, widthCell * 0.12D };
            if (maxproofs.Vsa_x == null || !(maxproofs.Vsa_x.Proof is IAnchorProofEOTA))
                return;
            var maxproofs_Vs = (maxproofs.Vsa_x.Proof as IAnchorProofEOTA).MaxProofs.Vsa_x;
            var proof2go = maxproofs_Vs;
            // Index is zero-based, so an anchor with Index 0 is printed as "Anchor 1".
            var anchornumber = maxproofs.Vsa_x.Index + 1;
            // Unlike the combined table, only an exactly zero utilization is skipped here.
            if (proof2go.Beta == 0)
                return;

            // A blank row separates this block from the previous one before 6 rows are reserved
            // for heading, references and formulas.
            PageFrame.OutTextRow(false);
            CheckPagination(6);

            PageFrame.OutTextRowf(g, string.Format("{0} {1}, {2} {3}",
                ResultResource.ShearLoad, ResultResource.Longitudinal, ResultResource.Anchor, anchornumber));

            // Eurocode and any other possible normative References
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", (PageFrame.ClientBound.Width - distanceToRightEdge), "EOTA TR 047, B.6.2.2.2.2"));
            // The TAB tag positions each reference at the usable width minus distanceToRightEdge,
            // so it sits near the right edge.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", (PageFrame.ClientBound.Width - distanceToRightEdge), "CEN/TR 17080, 7.2.2.2.2"));

            CheckPagination(2);
            // When pagination has just started a new page, a blank row keeps the same gap at the
            // top of that page.
            if (PageFrame.RowOfPage == 1)
                PageFrame.OutTextRow(true);

            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,x} \le V_{Rd,s,a,x,eq} = \frac{V_{Rk,s,a,x,eq}}{\gamma_{Ms}}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"V_{Rk,s,a,x,eq}=\alpha_{gap} \cdot \alpha_{seis} \cdot V^0_{Rk,s,a,x,eq}");

            // The warning appears only when beta is strictly above the limit; a beta equal to the
            // limit prints no warning.
            if (proof2go.Beta > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>",
                    ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);

            // Table for VRk and Max Stress Utilization
            CheckPagination(5);
            var table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1.0F, PageFrame.Current.Y - 1.5d, (PageFrame.ClientBound.Width - (2.0F)), 1, tableHeightColumns);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // As in the combined table, content is only written when the cursor row is on the
            // current page.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {

                table.HeaderCells[0].Content = new LaTeXCell("V^0_{Rk,s,a,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\alpha_{gap}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"V_{Rk,s,a,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"\gamma_{Ms}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"V^a_{Ed,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell(@"V_{Rd,s,a,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,s,a,x,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int c = 0; c < table.Colums; c++)
                {
                    table.Cells[0, c].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(maxproofs_Vs.V0Rksa_x_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(maxproofs_Vs.Alpha_gap.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(maxproofs_Vs.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(maxproofs_Vs.VRksa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(maxproofs_Vs.GammaMsa_x.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(maxproofs_Vs.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The sign is chosen from the SI values, so the displayed unit does not affect the
                // comparison.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(maxproofs_Vs.VaEd_x.ValueSI, maxproofs_Vs.VRdsa_x.ValueSI), PageFrame.Font);
                table.Cells[0, 7].Content = new FormatCell(maxproofs_Vs.VRdsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // GetStressText formats beta against the same MaxStressUtilization limit that
                // decides the warning above.
                table.Cells[0, 8].Content = new FormatCell(GetStressText(maxproofs_Vs.Beta, ProgramProperties.MaxStressUtilization), PageFrame.Font);
             }
             table.Draw(g, PageFrame);
        }
    }
}
