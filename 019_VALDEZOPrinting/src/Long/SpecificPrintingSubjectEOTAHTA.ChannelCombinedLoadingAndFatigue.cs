/*
 * Prints two report sections for the selected rail's EOTA proof: the combined-loading check of the
 * channel lips and, when fatigue is the chosen additional load proof, the fatigue check. The
 * combined-loading part picks the screw with the largest interaction utilization for the selected
 * bolt diameter. It then writes a heading, references and the governing formula, followed by three
 * one-row tables: axial and moment, the two shear directions, and the interaction result. The
 * fatigue part prints a label line and a value line for the screw with the largest tension range,
 * then the design code text. Both methods write through the shared PageFrame cursor, so call order
 * sets the layout.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using FentaVan.Extensions;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        #region IPrinting Member
        /// <summary>
        /// Prints nothing at all when the governing screw has a zero Beta_x; otherwise it prints
        /// the heading block and then the three tables in sequence, each positioned from the cursor
        /// the previous one left.
        /// </summary>
        protected virtual void PrintChannelProofs_CombinedLoading(Graphics g)
        {
            // The lip proof holds one entry per screw for a given diameter, so proofs is looked up
            // with the selected bolt diameter.
            ILocalFlexureOfLipsProofTotalEOTA Proof = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            var proofs = Proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            // Two units are taken off to match the table width, which is ClientBound.Width - 2
            // placed at Left + 1, leaving one unit on each side.
            double printWidth = PageFrame.ClientBound.Width - 2;
            // Seven columns at 0.14 each use 0.98 of the print width; with a print width of 200
            // each column is 28, totalling 196.
            double[] CellWidths = new double[] { 0.14 * printWidth, 0.14 * printWidth, 0.14 * printWidth, 0.14 * printWidth,
                    0.14 * printWidth, 0.14 * printWidth, 0.14 * printWidth };
            // Returns a zero-based index into proofs, which is why the report shows sumIndex + 1
            // as the screw number.
            int sumIndex = Proof.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            var sumProof = proofs[sumIndex];

            // A zero Beta_x on the governing screw skips the whole section, before even the blank
            // separator row is written.
            if (sumProof.Beta_x == 0)
            {
                return;
            }
            PageFrame.OutTextRow(false);
            // Pagination is checked before the first heading line, so the heading block is not
            // split after it has started.
            CheckPagination(9);
            PageFrame.OutTextRowf(g, B(string.Format("{0}", ResultResource.LipsCombined)), false);
            // Both references are tabbed to a fixed offset from the right edge, so they line up in
            // one column.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "EOTA TR 047, B.6.3.1.3"));
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "CEN/TR 17080, 7.3.1.4"));
            // The screw number is shown one-based, and x is formatted in the report's linear unit
            // and format.
            PageFrame.OutTextRowf(g, string.Format("{0} {1}, {2} {3} = {4}", 
                ResultResource.Screw, sumIndex + 1, ResultResource.loadPosition, V("x", "cb,1"), sumProof.x.ToString(_linearUnit, _mainLinearUnitFormat)));
            
            // The warning appears only when Beta_x is strictly above MaxStressUtilization; a value
            // equal to the limit passes.
            if (sumProof.Beta_x > VALDEZO.Contracts.ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            
            // The three tables below print, in turn, the terms on the left, the shear term on the
            // right and the resulting betas of this inequality.
            PageFrame.Formulas.OutTextRow(g, @"max \left ( \frac {N^{cb} _{Ed}} {N_{Rd,s,l}}; \frac {M^{ch}_{Ed}} {M_{Rd,s,flex}} \right )^{k_{13}} + \left ( \frac {V^{cb} _{Ed,y}} {V_{Rd,s,l,y }} \right )^{k_{13}} \leq \left ( 1-\frac {V^{cb} _{Ed,x}} {V_{Rd,s,l,x }} \right )^{k_{13}}");
            PageFrame.OutTextRow(false);
            // The format "0" prints k13 as a whole number, so a fractional exponent such as 1.5
            // would show as 2.
            PageFrame.Formulas.OutTextRow(g, "k_{13} = " + sumProof.k13.ToString("0"));

            CheckPagination(5);

            // One data row with seven columns, drawn from 1.5 above the current cursor height.
            Table table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, CellWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header cell frames are switched off; the only line drawn is the bottom frame that
            // each header cell sets through FrameCell.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Headers and values are filled only while the current page equals the page of the
            // current row; otherwise the table is drawn with its contents left unset.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,s,l}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"\frac{N^{cb}_{Ed}}{N_{Rd,s,l}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"M^{{ch}}_{{Ed}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"M_{{Rd,s,flex}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\frac{M^{ch}_{Ed}}{M_{Rd,s,flex}}", PageFrame.Font) { FrameCell = EFrameCell.bottom }; 
                // The seventh column stays empty in this table.
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Frames are removed from every cell of the single data row, so only the header
                // underline is visible.
                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(sumProof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(sumProof.NRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Utilization ratios are printed with two decimals; for example, 0.8456 shows as
                // 0.85.
                table.Cells[0, 2].Content = new ValueCell(sumProof.BetaNRd_s_l.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(sumProof.MchEd.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(sumProof.MRd_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false) ,PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(sumProof.BetaMRds_flex.ToString("0.00"), PageFrame.Font);
            }
            // Drawing moves PageFrame.Current, and the next table reads its top from that
            // position.
            table.Draw(g, PageFrame);
            CheckPagination(5);

            // The second table reuses the seven-column widths and the same setup steps as the
            // first.
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, CellWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // red_VRd Part
                table.HeaderCells[0].Content = new LaTeXCell($"V^{{cb}}_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                                
                // IsVRd_Red switches the y-shear resistance to its reduced form; the same flag
                // picks the values at the cells below, so headers and numbers stay matched.
                if (sumProof.IsVRd_Red)
                {
                    table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,s,l,y,red}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\frac{V^{cb}_{Ed,y}}{V_{Rd,s,l,y,red}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                else
                {
                    table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\frac{V^{cb}_{Ed,y}}{V_{Rd,s,l,y}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                
                // Vsl_x Part
                table.HeaderCells[3].Content = new LaTeXCell($"V^{{cb}}_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The x-shear columns do not depend on IsVRd_Red; they always use VRdsl_x.
                table.HeaderCells[4].Content = new LaTeXCell($"V_{{Rd,s,l,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\frac{V^{cb}_{Ed,x}}{V_{Rd,s,l,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom }; 
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(sumProof.Vd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Must test the same flag as the header branch above; otherwise a reduced header
                // would sit over an unreduced value.
                if (sumProof.IsVRd_Red)
                {
                    table.Cells[0, 1].Content = new ValueCell(sumProof.red_VRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(sumProof.Beta_redVRd_s_l.ToString("0.00"), PageFrame.Font);
                }
                else
                {
                    table.Cells[0, 1].Content = new ValueCell(sumProof.VRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(sumProof.BetaVRd_s_l.ToString("0.00"), PageFrame.Font);
                }
                table.Cells[0, 3].Content = new ValueCell(sumProof.Vcb_Ed_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(sumProof.VRdsl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(sumProof.BetaVsl_x.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            // Interaction
            CellWidths = new double[] { 0.42 * printWidth, 0.14 * printWidth, 0.28 * printWidth, 0.14 * printWidth };
            
            // Four columns at 0.42, 0.14, 0.28 and 0.14 again total 0.98; the wide first column
            // holds the long left-hand expression.
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, CellWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // The left-hand side is shown with the reduced y-shear resistance only when the
                // values came from the reduced branch.
                if (sumProof.IsVRd_Red)
                {
                    table.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^{cb} _{Ed}} {N_{Rd,s,l}}; \frac {M^{ch}_{Ed}} {M_{Rd,s,flex}} \right )^{k_{13}} + \left ( \frac {V^{cb} _{Ed,y}} {V_{Rd,s,l,y,red }} \right )^{k_{13}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                else
                {
                    table.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^{cb} _{Ed}} {N_{Rd,s,l}}; \frac {M^{ch}_{Ed}} {M_{Rd,s,flex}} \right )^{k_{13}} + \left ( \frac {V^{cb} _{Ed,y}} {V_{Rd,s,l,y }} \right )^{k_{13}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                // Column 1 carries only the inequality sign in its header; its data cell is not
                // set.
                table.HeaderCells[1].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"\left ( 1-\frac {V^{cb} _{Ed,x}} {V_{Rd,s,l,x }} \right )^{k_{13}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                // Each beta is passed to GetStressText together with the limit, which decides how
                // the number is presented against MaxStressUtilization.
                table.Cells[0, 0].Content = new FormatCell(GetStressText(sumProof.Beta_NMk13_Vk13, VALDEZO.Contracts.ProgramProperties.MaxStressUtilization), PageFrame.Font);
                table.Cells[0, 2].Content = new FormatCell(GetStressText(sumProof.Beta_xsl, VALDEZO.Contracts.ProgramProperties.MaxStressUtilization), PageFrame.Font);
                // This is the same Beta_x that decided the early return and the red warning above.
                table.Cells[0, 3].Content = new FormatCell(GetStressText(sumProof.Beta_x, VALDEZO.Contracts.ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Runs only for fatigue loading, and prints just the heading when the fatigue total has no
        /// selected proof.
        /// </summary>
        protected virtual void PrintChannelProofs_Fatigue(Graphics g)
        {
            // Any other additional load proof skips the section without writing blank rows.
            if (Position.Loads.AdditionalLoadProof != EAdditionalLoadProof.FatigueLoading)
            {
                return;
            }

            // Two blank rows separate this section from the previous one before pagination is
            // checked for the block.
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRow(false);
            CheckPagination(12);
            PageFrame.OutTextRowf(g, B(string.Format("{0}", ResultResource.FatigueLoading)));
            var proofTotal = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).FatigueLoadingRailProofTotal;
            var proof = proofTotal.SelectedProof;
            // With no selected proof, only the heading is printed.
            if (proof != null)
            {
                // The index comes from the proof total for the selected diameter and is shown
                // one-based.
                int sumIndex = proofTotal.GetMaxBeta_deltaN_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", 
                    ResultResource.maxScrewTensionLoad, ResultResource.Screw, sumIndex + 1), 
                    proof.IsSuccessful);

                if (!proof.IsSuccessful)
                {
                    // Written at the current X on the same row, so the warning follows the screw
                    // line instead of starting a new one.
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("    </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
                }

                // Three labels: the tension range with its unit, the resistance to that range, and
                // their ratio.
                PrintDescriptionLine(g, new List<string>()
                        {
                            V(S("D"),"Nd") + " " + _pointloadUnitSymbol,
                            V(S("D"),"NRd,l"),
                            V(S("b") + S("D"),"NRd,l")
                        }, null);
                // Values follow the label order; the ratio turns red only when it is above
                // MaxStressUtilization, and "0.###" prints 1.23456 as 1.235 and 0.8 as 0.8.
                PrintValueLine(g, new List<string>()
                        {
                            proof.DeltaNd.ToString(_pointloadUnit, false),
                            proof.DeltaNRd_l.ToString(_pointloadUnit, false),
                            C(proof.BetaDeltaNRd_l.ToString("0.###"), proof.BetaDeltaNRd_l > VALDEZO.Contracts.ProgramProperties.MaxStressUtilization ? "Red" : "Black")
                        }, null);
                PageFrame.OutTextRow(false);

                // Stays empty when the design code service finds no entry, so the text below then
                // ends with the resource string alone.
                string designCode = "";
                var dc = ServiceContainer.GetService<IDesignCodeService>()[Position.Common.DesignCode];
                if (dc != null)
                {
                    designCode = dc.Name;
                }
                // Printed as multi-row text, so a long sentence wraps over several lines.
                PageFrame.OutTextMultiRowf(g, ResultResource.MeasurementBasedOnGeneralTechnicalApproval + designCode);
            }
        }

        #endregion
    }
}
