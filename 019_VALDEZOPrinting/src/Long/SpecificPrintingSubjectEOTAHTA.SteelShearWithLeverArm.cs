/*
 * Prints the steel proof for shear with lever arm for the bolt selected in the calculation
 * service. It uses the load entry picked by GetMaxBeta_Vss_BoltIndex and returns without output
 * when that entry's shear utilization is zero. Otherwise it writes a heading with the EN 1992-4
 * reference, an optional red warning and three formula blocks, then two single-row tables. The
 * first table shows how V_Rk,s,M is derived from the moment and the lever arm; the second compares
 * the design shear with V_Rd,s,M and shows the utilization. Each block is preceded by a
 * CheckPagination call with the number of rows it needs.
 */
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Formulas;
using SellaVia.Globalization;
using SellaVia.ViewGraphic;
using VALDEZO.Contracts;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
      
        /// <summary>
        /// The incoming proof argument is never read, because it is reassigned from totalProof
        /// before any use.
        /// </summary>
        protected void PrintSteelProofs_ShearLoad_with_Levelarm(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            var bolt = _calculationService.SelectedBolt;


            // The result is a zero-based index into BoltProofsPerLoad; the heading prints it
            // one-based, so index 2 appears as screw 3.
            var boltindex = totalProof.GetMaxBeta_Vss_BoltIndex(bolt);

            proof = (totalProof.BoltProofsPerLoad[boltindex]).GetBoltProof(bolt);

            // A zero utilization ends the method before anything is written, so neither the
            // heading nor the tables appear for this bolt.
            if (proof.BetaVd_s == 0)
            {
                return;
            }

            var widthAvailable = PageFrame.ClientBound.Width - 2.0f; //2.0f ist die double spaltenlinie.

            // The seven shares add up to 0.88, leaving 12% of the width unassigned; with a client
            // width of 100, widthAvailable is 98, six columns get 11.76 and the second gets 15.68.
            var columnwidths = new double[] { 0.12 * widthAvailable,
                                            0.16 * widthAvailable,
                                            0.12 * widthAvailable,
                                            0.12 * widthAvailable,
                                            0.12 * widthAvailable,
                                            0.12 * widthAvailable,
                                            0.12 * widthAvailable, };

            PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", Resources.ResultResource.MaximumShearLoadWithLeverArmBolt, Resources.ResultResource.Screw,boltindex + 1));
            // The TAB tag places the standard reference at distanceToRightEdge inside the right
            // border of the client area.
            PageFrame.OutTextRowf(g, "</TAB/" + (PageFrame.ClientBound.Width - distanceToRightEdge) + "/>" + "EN 1992-4, 7.4.2.3.2");

            // The comparison is strict, so a utilization exactly equal to MaxStressUtilization
            // prints no warning.
            if (proof.BetaVd_s > ProgramProperties.MaxStressUtilization)
            {
               PageFrame.OutTextRowf(g, "</BOLD/" + Resources.ResultResource.ProofOfTheBoltIsNotFulfilled + "/>",
                    true,
                    Color.Red);
            }

            // Each formula is checked for room for two rows, then wrapped in OutTextRow(true) and
            // OutTextRow(false) calls.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V^{cb}_{Ed} \\le V_{Rd,s,M} =\\frac{V_{Rk, s, M}}{\\gamma_{Ms}}");
            PageFrame.OutTextRow(false);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V^{cb}_{Ed}=\\sqrt{{V^{cb}_{Ed,y}}^2 + {V^{cb}_{Ed,x}}^2}");
            PageFrame.OutTextRow(false);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V_{Rk,s,M} = \\frac{\\alpha_M\\cdot M_{Rk,s}}{l_a}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "M_{Rk,s} = M^0_{Rk,s} \\cdot (1 - \\frac{N^{cb}_{Ed}}{N_{Rd,s}})");

            CheckPagination(5);
            // The table starts 1 unit in from the left and 1.5 above the current Y, is 2 units
            // narrower than the client area to match the double line, and has a single data row.
            var table = new Table(PageFrame.ClientBound.Left + 1.0f, PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2.0f, 1, columnwidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            // Header frames are switched off here; the visible bottom rule under each header comes
            // from FrameCell on the cell contents set below.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);


            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
          

            // Headers and values are filled only when the current row lies on the current page;
            // otherwise the table is still drawn, but with empty cells.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new TableCells.LaTeXCell(string.Format("M^0_{{Rk,s}} {0}", _pointMomentUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[1].Content = new TableCells.LaTeXCell(string.Format("N^{{cb}}_{{Ed}} {0}",_pointloadUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new TableCells.LaTeXCell("\\frac{N^{cb}_{Ed}}{N_{Rd,s}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[3].Content = new TableCells.LaTeXCell(string.Format("M_{{Rk,s}} {0}", _pointMomentUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new TableCells.LaTeXCell("\\alpha_M", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new TableCells.LaTeXCell(string.Format("l_a {0}",_linearUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[6].Content = new TableCells.LaTeXCell(string.Format("V_{{Rk,s,M}} {0}", _pointloadUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };


                // Switches off the frame of every cell in the single data row, so only the header
                // rules are drawn.
                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                // The columns follow the formulas printed above: with M0 = 100 Nm and a ratio of
                // 0.25, M_Rk,s = 100 · (1 − 0.25) = 75 Nm, and with alpha_M = 2 and l_a = 0.05 m,
                // V_Rk,s,M = 2 · 75 / 0.05 = 3000 N.
                table.Cells[0, 0].Content = new TableCells.ValueCell((proof.M0Rks).ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new TableCells.ValueCell((proof.Nd).ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new TableCells.FormatCell(GetStressText(proof.BetaNd_s), PageFrame.Font);
                table.Cells[0, 3].Content = new TableCells.ValueCell((proof.MRkss).ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                // AlphaM is dimensionless, so it is printed with a fixed two-decimal format
                // instead of a unit conversion.
                table.Cells[0, 4].Content = new TableCells.ValueCell(proof.AlphaM.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new TableCells.FormatCell((proof.la).ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 6].Content = new TableCells.ValueCell((proof.VRksM).ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            }

            table.Draw(g, PageFrame);

            // The second table is set up like the first but positioned at the Y value reached
            // after the first table was drawn.
            CheckPagination(5);

            table = new Table(PageFrame.ClientBound.Left + 1.0f,
                                                PageFrame.Current.Y - 1.5,
                                                PageFrame.ClientBound.Width - 2.0f, 1, columnwidths);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new TableCells.LaTeXCell("\\gamma_{Ms}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[1].Content = new TableCells.LaTeXCell(string.Format("V^{{cb}}_{{Ed,y}} {0}",_pointloadUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new TableCells.LaTeXCell(string.Format("V^{{cb}}_{{Ed,x}} {0}",_pointloadUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[3].Content = new TableCells.LaTeXCell(string.Format("V^{{cb}}_{{Ed}} {0}",_pointloadUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new TableCells.LaTeXCell("\\le", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new TableCells.LaTeXCell(string.Format("V_{{Rd,s,M}} {0}", _pointloadUnitSymbol), PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };
                table.HeaderCells[6].Content = new TableCells.LaTeXCell("\\beta=\\frac{V^{cb}_{Ed}} {V_{Rd,s,M}}", PageFrame.Font) { FrameCell = TableCells.EFrameCell.bottom };


                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                // Row values follow V_Ed = sqrt(Vy² + Vx²) and beta = V_Ed / V_Rd,s,M; for
                // example, Vy = 3 kN and Vx = 4 kN give V_Ed = 5 kN, and with V_Rd,s,M = 10 kN
                // beta is 0.5.
                table.Cells[0, 0].Content = new TableCells.ValueCell(proof.Gamma_MsV.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new TableCells.ValueCell((proof.Vd_y).ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new TableCells.ValueCell((proof.Vd_x).ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new TableCells.ValueCell((proof.VbEd).ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison sign is chosen from SI values, so it does not depend on the
                // display unit.
                table.Cells[0, 4].Content = new TableCells.FormatCell(getCompareSign(proof.VbEd.ValueSI, proof.VRdss.ValueSI), PageFrame.Font);
                table.Cells[0, 5].Content = new TableCells.FormatCell(proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // BetaVd_s is the same utilization that is tested against MaxStressUtilization for
                // the red warning above.
                table.Cells[0, 6].Content = new TableCells.FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font);
       
            }

            table.Draw(g, PageFrame);

        }




    }

}
