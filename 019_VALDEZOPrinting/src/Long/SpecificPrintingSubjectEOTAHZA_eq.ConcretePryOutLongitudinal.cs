/*
 * Prints the longitudinal concrete pry-out shear check for the most heavily loaded anchor of the
 * selected rail. The output is a heading line, two formula lines and two one-row tables. The
 * method reads that anchor's Vcp_x proof from the calculation service and returns early, printing
 * nothing, when there is no EOTA anchor proof or its utilisation Beta is zero. It then writes
 * everything through PageFrame, calling CheckPagination before each block so a block is not split
 * across pages. Table content is set only when the current page is the page the row falls on;
 * otherwise the table is drawn without the content set here.
 */
using System;
using System.Linq;
using System.Drawing;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using System.IO;
using VALDEZO.Services;
using FentaVan.Printing.Table;
using VALDEZO.Printing.TableCells;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Long
{
    ///\addtogroup PrintingGroup
    ///\{

    ///\ingroup PrintingGroupLong
    ///\{

    /// <summary>
    /// SpecificPrintingSubjectEOTAHZA_eq subject for printing
    /// </summary>
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {
        private void PrintConcretePryOutFailure_x(Graphics g)
        {
            // The selected rail's proof must implement IRailProofEOTA, because this direct cast
            // throws InvalidCastException for any other type.
            IAnchorMaxProofsEOTATotal anchMax = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;

            // Without an x-direction pry-out proof of the EOTA anchor type, nothing is printed,
            // not even the leading blank row.
            if (anchMax.Vcp_x == null || !(anchMax.Vcp_x.Proof is IAnchorProofEOTA))
            {
                return;
            }

            // Leaves one unit on each side, which matches the tables' left offset of +1 and width
            // of -2.
            double width = PageFrame.ClientBound.Width - 2f;

            // Nine columns whose fractions add up to 0.88 of the width. For example, with a width
            // of 180 the columns are 21.6, 14.4, 14.4, 21.6, 14.4, 21.6, 7.2, 21.6 and 21.6.
            double[] widths = new double[] { 0.12 * width, 0.08 * width, 0.08 * width, 0.12 * width, 0.08 * width, 0.12 * width, 0.04 * width, 0.12 * width, 0.12 * width };

            IAnchorProofEOTA anchProof = anchMax.Vcp_x.Proof as IAnchorProofEOTA;
            IVcp_xEOTA Vcp_x = anchProof.MaxProofs.Vcp_x;

            // A Beta of zero means no utilisation, so the whole block is skipped.
            if (Vcp_x.Beta == 0)
            {
                return;
            }

            PageFrame.OutTextRow(false);

            // Adds the anchor offset dx to the first point load's x, with both read in _linearUnit
            // first. For example, a load at 100 and dx of 25 give a position of 125.
            Linear x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchProof.MaxProofs.Vcp_x.dx[_linearUnit], _linearUnit);

            // The final argument is true only when Beta is strictly below MaxStressUtilization.
            PageFrame.OutTextRowf(g, String.Format("{0} {1}, {2} {3}, {4} {5} = {6}",
                ResultResource.ShearLoad, ResultResource.Longitudinal, ResultResource.Anchor, anchMax.Vcp_x.Index + 1, ResultResource.loadPosition,
                V("x", "cb,1"),
                x.ToString(_linearUnit)), Vcp_x.Beta < ProgramProperties.MaxStressUtilization);

            // When Beta equals the limit exactly, neither strict comparison holds: the heading
            // flag is false and no red note is printed.
            if (Vcp_x.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, String.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            // Reserves two rows so the blank line and the formula stay together on one page.
            CheckPagination(2);

            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,x} \le V_{Rd,cp,x,eq} = \frac{V_{Rk,cp,x,eq} }{ \gamma_{Mc}}");

            CheckPagination(2);

            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,cp,x,eq} = \alpha_{gap} \cdot \alpha_{eq} \cdot V_{Rk,cp,x}");

            // Reserves five rows for the header, the value row and the space beneath the table
            // before the table is placed at the current Y.
            CheckPagination(5);
            Table table1 = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
            // Header cells carry no full frame; each header cell instead gets only a bottom line
            // through FrameCell.
            table1.HeaderCells.ToList().ForEach((ICell n) => n.IsDrawCellFrame = false);

            table1.HeaderHeight = tableRowHeight;
            table1.RowHeight = tableRowHeight;

            // Fills the table only if the current row still lies on the page being drawn. This
            // avoids writing content for a row that has moved to another page.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table1.HeaderCells[0].Content = new LaTeXCell(String.Format(@"V_{{Rk,cp,x}} {0}", _pointloadUnitSymbol), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[1].Content = new LaTeXCell(@"\alpha_{gap}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[2].Content = new LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[3].Content = new LaTeXCell(String.Format(@"V_{{Rk,cp,x,eq}} {0}", _pointloadUnitSymbol), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[4].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[5].Content = new LaTeXCell(String.Format(@"V^a_{{Ed,x}} {0}", _pointloadUnitSymbol), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[6].Content = new LaTeXCell(String.Format(@"\le"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[7].Content = new LaTeXCell(String.Format(@"V_{{Rd,cp,x,eq}} {0}", _pointloadUnitSymbol), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[8].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,cp,x,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Clears the frames of the single data row, so only the header's bottom lines are
                // drawn.
                for (int j = 0; j < table1.Colums; j++)
                {
                    table1.Cells[0, j].IsDrawCellFrame = false;
                }

                table1.Cells[0, 0].Content = new ValueCell(Vcp_x.V0Rk_cp_x_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table1.Cells[0, 1].Content = new ValueCell(Vcp_x.Alpha_gap.ToString("0.00"), PageFrame.Font);
                table1.Cells[0, 2].Content = new ValueCell(Vcp_x.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table1.Cells[0, 3].Content = new ValueCell(Vcp_x.VRk_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table1.Cells[0, 4].Content = new ValueCell(Vcp_x.GammaM_c.ToString("0.00"), PageFrame.Font);
                table1.Cells[0, 5].Content = new ValueCell(Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison sign is worked out from SI values, so the chosen display unit
                // cannot change which sign appears.
                table1.Cells[0, 6].Content = new FormatCell(getCompareSign(Vcp_x.VaEd_x.ValueSI, Vcp_x.VRd_cp_x.ValueSI), PageFrame.Font);
                table1.Cells[0, 7].Content = new ValueCell(Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table1.Cells[0, 8].Content = new FormatCell(GetStressText(Vcp_x.Beta, null), PageFrame.Font);
            }

            table1.Draw(g, PageFrame);

            // Seven equal columns at 0.14 each take up 0.98 of the width.
            widths = new double[] { 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width };

            // Steps back one row so the second table starts one row higher, closer beneath the
            // first table.
            PageFrame.Row -= 1;
            // Pagination is checked again after the row change, since the second table needs the
            // same five rows.
            CheckPagination(5);
            table1 = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
            table1.HeaderCells.ToList().ForEach((ICell n) => n.IsDrawCellFrame = false);

            table1.HeaderHeight = tableRowHeight;
            table1.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table1.HeaderCells[0].Content = new LaTeXCell(String.Format(@"N^0_{{Rk,c}} {0}", _pointloadUnitSymbol), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[1].Content = new LaTeXCell(@"\psi_{ch,s,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,e,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[3].Content = new LaTeXCell(String.Format(@"c_{{2,1}} {0}", _linearUnitSymbol), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[4].Content = new LaTeXCell(String.Format(@"c_{{2,2}} {0}", _linearUnitSymbol), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ch,c,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table1.HeaderCells[6].Content = new LaTeXCell(@"\psi_{re,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < table1.Colums; j++)
                {
                    table1.Cells[0, j].IsDrawCellFrame = false;
                }

                table1.Cells[0, 0].Content = new ValueCell(Vcp_x.N0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table1.Cells[0, 1].Content = new ValueCell(Vcp_x.Psi_sN_x.ToString("0.00"), PageFrame.Font);
                table1.Cells[0, 2].Content = new ValueCell(Vcp_x.Psi_eN_x.ToString("0.00"), PageFrame.Font);
                // The edge distances c21 and c22 are printed only when the geometry has edge E1 or
                // E2 respectively; otherwise the cell shows "N/A".
                table1.Cells[0, 3].Content = new ValueCell(Position.Geometry.EdgeE1 ? Vcp_x.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table1.Cells[0, 4].Content = new ValueCell(Position.Geometry.EdgeE2 ? Vcp_x.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table1.Cells[0, 5].Content = new ValueCell(Vcp_x.Psi_cN_x.ToString("0.00"), PageFrame.Font);
                table1.Cells[0, 6].Content = new ValueCell(Vcp_x.Psi_reV.ToString("0.00"), PageFrame.Font);
            }

            // Drawing happens even when the page test failed, in the same way as for the first
            // table.
            table1.Draw(g, PageFrame);
        }
    }
    ///\}
    ///\}
}
