/*
 * Prints the channel-lip part of a rail's local flexure proof for the selected bolt diameter, as
 * up to three report blocks: tension, shear, and combined tension and shear. Each method reads the
 * per-bolt proof list for the selected bolt's diameter and picks the bolt that the proof total
 * reports as most utilized for its case. It then writes a heading row, adds a bold red note when
 * that bolt's utilization exceeds ProgramProperties.MaxStressUtilization, and draws a one-row,
 * nine-column table under it. All three methods share the PageFrame row cursor, the same column
 * split and the unit and format fields, so each leaves the cursor where the next block can
 * continue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FentaVan.Formula;
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectICCBase
        : ASpecificPrintingSubjectBase
    {
        protected virtual void printTableNsl(Graphics g)
        {
            // The cast throws InvalidCastException if the selected rail's proof is not an
            // IRailProofICC.
            ILocalFlexureOfLipsProofTotalICC t = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            // The per-bolt proofs for the selected bolt's diameter; the index returned by the
            // proof total below is used directly as a position in this list.
            IList<ILocalFlexureOfLipsBoltProofICC> closeSubjectBolds = t.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            double width = PageFrame.ClientBound.Width - 2;
            // The nine fractions sum to 1.00, so the columns fill the table width exactly; for a
            // width of 180, the first column is 21.6 and the narrow comparison-sign column is 3.6.
            // The width minus 2 matches the table drawn at ClientBound.Left + 1, leaving one unit
            // on each side.
            double[] widths = new double[] { 0.12 * width, 0.16 * width, 0.12 * width, 0.12 * width, 0.10 * width, 0.15 * width, 0.02 * width, 0.12 * width, 0.09 * width };

            // With no bolts of this diameter, nothing is printed, not even the blank separator
            // row.
            if (closeSubjectBolds.Count > 0)
            {
                PageFrame.OutTextRow();

                // Asks for 12 rows before the section heading; the combined block asks for 5.
                CheckPagination(12);
                PageFrame.OutTextRowf(g, B($"{ResultResource.AnchorChannel}, {ResultResource.ChannelLips}"));

                // The index is zero-based for list access and is shown with + 1, so index 0 prints
                // as screw 1.
                int index_beta_N = t.GetMaxBeta_Nsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                var beta_N_max = closeSubjectBolds[index_beta_N];
                // The trailing flag is true only while utilization is strictly below the limit.
                PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {index_beta_N + 1}", beta_N_max.BetaNsl < ProgramProperties.MaxStressUtilization);
                // The test is strict, so a utilization exactly equal to the limit clears the
                // heading flag but adds no red note.
                if (beta_N_max.BetaNsl > ProgramProperties.MaxStressUtilization)
                {
                    // The note is drawn on the current row at the current X position rather than
                    // through the row-advancing overload used for the heading.
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                // Steps the row cursor back one line before the table is placed relative to
                // PageFrame.Current.Y.
                PageFrame.Row = PageFrame.Row - 1;


                // One content row; the top edge sits 1.5 above the current Y position.
                Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
                // Header frames are turned off as a whole, and each header cell then gets only a
                // bottom rule through FrameCell.
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;

                //header rows
                table.HeaderCells[0].Content = new FormatCell(V("N", "", "sl") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell(V(Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(V(Psi, "sl"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 3 and 4 stay blank in the tension table, and their content cells below
                // are never filled.
                table.HeaderCells[3].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(V(Psi, "sl") + Dot + V(Phi, string.Empty) + Dot + V("N", "sl") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 6 carries the comparison sign between the factored resistance and the
                // applied load.
                table.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new FormatCell(V("N", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new FormatCell(Beta_N.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // content rows
                for (int column = 0; column < table.Colums; column++)
                {
                    // Clears the frame on every cell of the single content row, so only the
                    // header's bottom rules are drawn.
                    table.Cells[0, column].IsDrawCellFrame = false;
                }
                
                table.Cells[0, 0].Content = new ValueCell(beta_N_max.Nsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(beta_N_max.Phi_Nsl.ToString(m_phiFormatString), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(beta_N_max.Psi_Nsl.ToString(m_psiFormatString), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(beta_N_max.Phi_x_Psi_x_Nsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Both values are read in the same display unit before comparing, so the printed
                // sign agrees with the numbers shown in columns 5 and 7.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(beta_N_max.Phi_x_Psi_x_Nsl.get_Value(_pointloadUnit), beta_N_max.Nua.get_Value(_pointloadUnit)), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell(beta_N_max.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Utilization goes through GetStressText rather than a plain number format.
                table.Cells[0, 8].Content = new FormatCell(GetStressText(beta_N_max.BetaNsl), PageFrame.Font);

                table.Draw(g, PageFrame);
                // Moves the cursor back one row after drawing, as at the start of the table.
                PageFrame.Row = PageFrame.Row - 1;
            }
        }

        protected virtual void printTableVsl_V1(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC lWst = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            IList<ILocalFlexureOfLipsBoltProofICC> lWsts = lWst.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            double width = PageFrame.ClientBound.Width - 2;
            double[] widths = new double[] { 0.12 * width, 0.16 * width, 0.12 * width, 0.12 * width, 0.10 * width, 0.15 * width, 0.02 * width, 0.12 * width, 0.09 * width };

            // Unlike the tension block, no blank row or pagination check precedes this heading, so
            // it follows straight on from whatever was printed before.
            if (lWsts.Count > 0)
            {
                // Picks the bolt with the largest shear utilization, which can be a different bolt
                // from the one chosen in the tension table.
                int index_beta_V_1 = lWst.GetMaxBeta_Vsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                var beta_V_1_max = lWsts[index_beta_V_1];
                // The heading flag uses BetaVsl_1, the same value that is printed in the last
                // column and tested for the red note.
                PageFrame.OutTextRowf(g, $"{ResultResource.MaximumShearloadBolt}: {ResultResource.Screw} {index_beta_V_1 + 1},V{D("sl")} {ResultResource.AccordingToESR1008}", beta_V_1_max.BetaVsl_1 < ProgramProperties.MaxStressUtilization);
                if (beta_V_1_max.BetaVsl_1 > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                PageFrame.Row = PageFrame.Row - 1;

                Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;

                //header rows
                table.HeaderCells[0].Content = new FormatCell(V("V", "", "sl") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell(V(Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 2 to 4 are blank for shear, because there is no Psi factor here, only
                // Phi.
                table.HeaderCells[2].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(V(Phi, string.Empty) + Dot + V("V", "sl") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new FormatCell(V("V", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new FormatCell(Beta_V.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // content rows
                for (int column = 0; column < table.Colums; column++)
                {
                    table.Cells[0, column].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(beta_V_1_max.Vsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(beta_V_1_max.Phi_Vsl.ToString(m_phiFormatString), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(beta_V_1_max.Phi_x_Vsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Compares Phi_x_Vsl with Vua in the display unit, matching the values in columns
                // 5 and 7.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(beta_V_1_max.Phi_x_Vsl.get_Value(_pointloadUnit), beta_V_1_max.Vua.get_Value(_pointloadUnit)), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell(beta_V_1_max.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Shows BetaVsl_1, the value tied to the ESR-1008 wording in the heading.
                table.Cells[0, 8].Content = new FormatCell(GetStressText(beta_V_1_max.BetaVsl_1), PageFrame.Font);

                table.Draw(g, PageFrame);
                PageFrame.Row = PageFrame.Row - 1;
            }
        }

        protected virtual void printTableNslVsl_V1(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC t = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            IList<ILocalFlexureOfLipsBoltProofICC> closeSubjectBolds = t.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            double width = PageFrame.ClientBound.Width - 2;
            double[] widths = new double[] { 0.12 * width, 0.16 * width, 0.12 * width, 0.12 * width, 0.10 * width, 0.15 * width, 0.02 * width, 0.12 * width, 0.09 * width };

            if (closeSubjectBolds.Count > 0)
            {
                // The bolt chosen here comes from the interaction result and can differ from the
                // bolts chosen for tension or shear alone.
                int index_beta_NV = t.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                var beta_NV_max = closeSubjectBolds[index_beta_NV];
                // The block is printed only when the two resistances differ by at least 0.001 in
                // SI units; for example, Nsl = 12.0 and Vsl = 12.0005 gives a difference of
                // 0.0005, and the whole combined block is skipped.
                if (Math.Abs(beta_NV_max.Nsl.ValueSI - beta_NV_max.Vsl.ValueSI) >= 0.001)
                {
                    CheckPagination(5);
                    // The heading flag and the red-note test both use BetaNV1, the same value
                    // shown in columns 5 and 8.
                    PageFrame.OutTextRowf(g, $"{ResultResource.CombinedLoading}, {ResultResource.mostUnfavourableScrew}: {index_beta_NV + 1}, V{D("sl")} {ResultResource.AccordingToESR1008}", beta_NV_max.BetaNV1 < ProgramProperties.MaxStressUtilization);
                    if (beta_NV_max.BetaNV1 > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }

                    PageFrame.Row = PageFrame.Row - 1;

                    Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
                    table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

                    table.HeaderHeight = tableRowHeight;
                    table.RowHeight = tableRowHeight;

                    //header rows
                    table.HeaderCells[0].Content = new FormatCell(V("N", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The header shows the ratio being reported: the applied tension over the
                    // factored channel-lip tension resistance.
                    table.HeaderCells[1].Content = new FormatCell(Beta_N.ToPrintableString() + "=" + V("N", "b", "ua") + "/" + V(Phi, string.Empty) + V("N", "sl"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new FormatCell(V("V", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new FormatCell(Beta_V.ToPrintableString() + "=" + V("V", "b", "ua") + "/" + V(Phi, string.Empty) + V("V", "sl"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[4].Content = new FormatCell(S("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // States the interaction rule printed in column 5: each single-action ratio is
                    // raised to the exponent shown in column 4, and the two results are added.
                    table.HeaderCells[5].Content = new FormatCell(Beta_NV.ToPrintableString() + "=" + Beta_N.ToPrintableString() + TS("a") + "+" + Beta_V.ToPrintableString() + TS("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The fixed interaction limit of 1.0 is printed both here and in content
                    // column 7.
                    table.HeaderCells[7].Content = new FormatCell(1.ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[8].Content = new FormatCell(Beta_NV.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // content rows
                    for (int column = 0; column < table.Colums; column++)
                    {
                        table.Cells[0, column].IsDrawCellFrame = false;
                    }

                    table.Cells[0, 0].Content = new ValueCell(beta_NV_max.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // The ratios in columns 1 and 3 use m_betaFormatString, while the combined
                    // value in columns 5 and 8 goes through GetStressText.
                    table.Cells[0, 1].Content = new ValueCell(beta_NV_max.BetaNsl.ToString(m_betaFormatString), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(beta_NV_max.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // Uses BetaVsl here, while the shear block above reports BetaVsl_1.
                    table.Cells[0, 3].Content = new ValueCell(beta_NV_max.BetaVsl.ToString(m_betaFormatString), PageFrame.Font);
                    // The "0" format rounds the exponent to a whole number, so 1.5 prints as 2.
                    table.Cells[0, 4].Content = new FormatCell(beta_NV_max.ExponentAlpha_V1.ToString("0"), PageFrame.Font);
                    table.Cells[0, 5].Content = new FormatCell(GetStressText(beta_NV_max.BetaNV1), PageFrame.Font);
                    // The sign compares BetaNV1 with the fixed 1.0 shown beside it, not with
                    // ProgramProperties.MaxStressUtilization, which the heading flag uses.
                    table.Cells[0, 6].Content = new FormatCell(getCompareSign(beta_NV_max.BetaNV1, 1.0), PageFrame.Font);
                    table.Cells[0, 7].Content = new FormatCell(1.ToString("0.0"), PageFrame.Font);
                    // Repeats the combined utilization from column 5 in the last column, which in
                    // the other two tables holds the utilization.
                    table.Cells[0, 8].Content = new FormatCell(GetStressText(beta_NV_max.BetaNV1), PageFrame.Font);

                    table.Draw(g, PageFrame);
                    // Steps the row cursor back one line after drawing, only on the path where the
                    // table was printed.
                    PageFrame.Row = PageFrame.Row - 1;
                }
            }
        }

    }
}
