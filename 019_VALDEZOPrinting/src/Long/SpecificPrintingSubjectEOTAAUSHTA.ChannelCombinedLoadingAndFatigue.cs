/*
 * Prints two channel result sections into the paged report: a combined-loading check on the
 * channel lips and a fatigue-loading check. Both methods cast the selected rail's proof to
 * IRailProofEOTA and use the selected bolt diameter from _calculationService. They write text
 * rows, LaTeX formulas and one-row tables through PageFrame, calling CheckPagination with a row
 * count before each block. The combined-loading section prints nothing when Beta_x of the chosen
 * bolt proof is zero. The fatigue section prints only when fatigue loading is the selected
 * additional load proof.
 */
using FentaVan.Extensions;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;
using VALDEZO.Printing.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using FentaVan.Printing;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {

        /// <summary>
        /// Prints a heading, the clause reference, the load position, the interaction formula and
        /// three one-row tables (normal force and moment, the two shear directions, the final
        /// interaction) for one bolt proof.
        /// </summary>
        protected virtual void PrintChannelProofs_CombinedLoading(Graphics g)
        {
            // The cast throws InvalidCastException when the selected rail's proof does not
            // implement IRailProofEOTA.
            var localFlexureOfLipsProofTotal = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            var proofs = localFlexureOfLipsProofTotal.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            // Matches the table width of ClientBound.Width - 2 used by every table below. For
            // example, width 200 gives six columns of 20, 28, 28, 20, 28 and 28, which covers 76%
            // of the table.
            double width = PageFrame.ClientBound.Width - 2;
            double[] widths = new double[] { 0.1 * width, 0.14 * width, 0.14 * width, 0.1 * width, 0.14 * width, 0.14 * width };
            
            int idxBeta_Nsl_Vsl_Interaction = localFlexureOfLipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);

            var localFlexureOfLipsBoltProof = proofs[idxBeta_Nsl_Vsl_Interaction];

            // Returning here skips the whole section, including the separator row below.
            if (localFlexureOfLipsBoltProof.Beta_x == 0)
                return;

            // new row bacause in case of proof with combined loading, two proofs are printed on the same page and must be separated with two rows
            PageFrame.OutTextRow();

            CheckPagination(9);
            PageFrame.OutTextRowf(g, B($"{ResultResource.LipsCombined}"));

            // The TAB tag places the clause reference at the client width minus
            // distanceToRightEdge, on the same row.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - this.distanceToRightEdge}/>{"AS 5216, Clause 8.1.2.3"}");
            PageFrame.OutTextRow();

            PageFrame.OutTextRowf(g, $"{ResultResource.Screw} {idxBeta_Nsl_Vsl_Interaction + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {localFlexureOfLipsBoltProof.x.ToString(_linearUnit, _mainLinearUnitFormat)}");

            // The comparison is strictly greater, so a utilization exactly equal to
            // MaxStressUtilization prints no warning.
            if (localFlexureOfLipsBoltProof.Beta_x > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            CheckPagination(2);
            PageFrame.OutTextRow(true);

            PageFrame.Formulas.OutTextRow(g, @"max \left ( \frac {N^\star_{cb}} {\phi_{Ms,l} N_{Rk,s,l}}; \frac {M^\star} {\phi_{Ms, flex} M_{Rk,s,flex}} \right )^{k_{13}} + \left ( \frac {V^\star_{cb,y}} {\phi_{Ms,l} V_{Rk,s,l,y }} \right )^{k_{13}} \leq 1-\left(\frac {V^\star_{cb,x}} {\phi_{Ms,l,x} V_{Rk,s,l,x }} \right )^{2}");
            PageFrame.OutTextRow();
            // The "0" format prints k13 with no decimal places.
            PageFrame.Formulas.OutTextRow(g, $"k_{{13}} = {localFlexureOfLipsBoltProof.k13.ToString("0")}");

            CheckPagination(5);
            // Each table is placed one unit in from the left edge and 1.5 units above the current
            // Y, with a single data row.
            var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            // Turns off header frames so only the bottom frame set through EFrameCell.bottom on
            // each header cell is drawn.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Header and cell contents are assigned only when the current page equals the page of
            // the current row. Otherwise Draw still runs, but with the table's default cells.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N^\\star_{{cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Ms,l}} N_{{Rk,s,l}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"\frac{N^\star_{cb}}{\phi_{Ms,l} N_{Rk,s,l}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"M^\\star {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"\phi_{{Ms, flex}} M_{{Rk,s,flex}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\frac{M^\star}{\phi_{Ms,flex} M_{Rk,s,flex}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Colums is the table's column count (six here). The loop turns off frames on
                // every data cell in row 0.
                for (int c = 0; c < table.Colums; c++)
                {
                    table.Cells[0, c].IsDrawCellFrame = false;
                }

                // Columns 0–2 hold the normal force, its resistance and their ratio. Columns 3–5
                // hold the same three values for the moment.
                table.Cells[0, 0].Content = new ValueCell(localFlexureOfLipsBoltProof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(localFlexureOfLipsBoltProof.NRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(localFlexureOfLipsBoltProof.BetaNRd_s_l.ToString("0.00"), PageFrame.Font);

                table.Cells[0, 3].Content = new ValueCell(localFlexureOfLipsBoltProof.MchEd.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(localFlexureOfLipsBoltProof.MRd_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(localFlexureOfLipsBoltProof.BetaMRds_flex.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            CheckPagination(5);
            // The second table reuses the six-column widths and the same header and row settings.
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V^\\star_{{cb,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                if (localFlexureOfLipsBoltProof.IsVRd_Red)
                {
                    table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Ms,l}} V_{{Rk,s,l,y,red}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\frac{V^\star_{cb,y}}{\phi_{Ms,l}V_{Rk,s,l,y,red}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                else
                {
                    table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Ms,l}} V_{{Rk,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\frac{V^\star_{cb,y}}{\phi_{Ms,l}V_{Rk,s,l,y}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                
                table.HeaderCells[3].Content = new LaTeXCell($"V^\\star_{{cb,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"\phi_{{Ms,l}}V_{{Rk,s,l,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\frac{V^\star_{cb,x}}{\phi_{Ms,l} V_{Rk,s,l,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int c = 0; c < table.Colums; c++)
                {
                    table.Cells[0, c].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(localFlexureOfLipsBoltProof.Vd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                if (localFlexureOfLipsBoltProof.IsVRd_Red)
                {
                    table.Cells[0, 1].Content = new ValueCell(localFlexureOfLipsBoltProof.red_VRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(localFlexureOfLipsBoltProof.Beta_redVRd_s_l.ToString("0.00"), PageFrame.Font);
                }
                else
                {
                    table.Cells[0, 1].Content = new ValueCell(localFlexureOfLipsBoltProof.VRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(localFlexureOfLipsBoltProof.BetaVRd_s_l.ToString("0.00"), PageFrame.Font);
                }
                
                table.Cells[0, 3].Content = new ValueCell(localFlexureOfLipsBoltProof.Vcb_Ed_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(localFlexureOfLipsBoltProof.VRdsl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(localFlexureOfLipsBoltProof.BetaVsl_x.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);            

            // lips combined - table 3
            widths = new double[] { 0.6*width, 0.1 * width, 0.14 * width, 0.14 * width };

            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // The scale is applied only to this table's header LaTeX cells.
            double scale = 3;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {

                // Same IsVRd_Red choice as the second table, so the left side names the reduced or
                // unreduced y-shear resistance consistently.
                if (localFlexureOfLipsBoltProof.IsVRd_Red)
                {
                    table.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^\star_{cb}} {\phi_{Ms,l}N_{Rk,s,l}}; \frac {M^\star} {\phi_{Ms,flex}M_{Rk,s,flex}} \right )^{k_{13}} + \left ( \frac {V^\star_{cb,y}} {\phi_{Ms,l}V_{Rk,s,l,y,red }} \right )^{k_{13}}", PageFrame.Font) { FrameCell = EFrameCell.bottom, scale = scale };
                }
                else
                {
                    table.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^\star_{cb}} {\phi_{Ms,l}N_{Rk,s,l}}; \frac {M^\star} {\phi_{Ms,flex}M_{Rk,s,flex}} \right )^{k_{13}} + \left ( \frac {V^\star_{cb,y}} {\phi_{Ms,l}V_{Rk,s,l,y }} \right )^{k_{13}}", PageFrame.Font) { FrameCell = EFrameCell.bottom, scale = scale };
                }

                // Column 1 carries only the ≤ sign in the header. No data content is assigned to
                // cell [0,1] below.
                table.HeaderCells[1].Content = new LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom, scale = scale };
                table.HeaderCells[2].Content = new LaTeXCell(@"1-\left ( \frac {V^\star_{cb,x}} {\phi_{Ms,l,x}V_{Rk,s,l,x }} \right )^2", PageFrame.Font) { FrameCell = EFrameCell.bottom, scale = scale };
                table.HeaderCells[3].Content = new LaTeXCell($"\\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom, scale = scale };

                for (int c = 0; c < table.Colums; c++)
                {
                    table.Cells[0, c].IsDrawCellFrame = false;

                }

                // Each utilization value is passed to GetStressText together with
                // MaxStressUtilization, for the left side, the right side and β.
                table.Cells[0, 0].Content = new FormatCell(this.GetStressText(localFlexureOfLipsBoltProof.Beta_NMk13_Vk13, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                table.Cells[0, 2].Content = new FormatCell(this.GetStressText(localFlexureOfLipsBoltProof.Beta_xsl, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                table.Cells[0, 3].Content = new FormatCell(this.GetStressText(localFlexureOfLipsBoltProof.Beta_x, ProgramProperties.MaxStressUtilization), PageFrame.Font);

            }
            table.Draw(g, PageFrame);
        }



        /// <summary>
        /// Prints the fatigue-loading section for the bolt index returned for the selected
        /// diameter, with its values, a failure warning and the design-code basis line.
        /// </summary>
        protected virtual void PrintChannelProofs_Fatigue(Graphics g)
        {
            // Any additional load proof other than FatigueLoading leaves the section out entirely.
            if (!(Position.Loads.AdditionalLoadProof == EAdditionalLoadProof.FatigueLoading))
                return;


            // Two blank rows separate this section from the preceding output.
            PageFrame.OutTextRow();
            PageFrame.OutTextRow();
            CheckPagination(12);
            PageFrame.OutTextRowf(g, B($"{ResultResource.FatigueLoading}"));


            IFatigueLoadingRailProofTotal fatigueLoadingRailProofTotal = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).FatigueLoadingRailProofTotal;
            var prooffatigue = fatigueLoadingRailProofTotal.SelectedProof;
            if (prooffatigue == null)
                return;

            // Zero-based bolt index, printed one-based on the next line.
            int idx = fatigueLoadingRailProofTotal.GetMaxBeta_deltaN_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {idx + 1}", prooffatigue.IsSuccessful);


            if (!(prooffatigue.IsSuccessful))
            {
                // Written at the current X on the same row, so the red warning follows the screw
                // text.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            // Three column labels whose positions match the three values printed by PrintValueLine
            // on the next line.
            PrintDescriptionLine(g, new List<string>() { V(S("D"), "Nd") + " " + _pointloadUnitSymbol, V(S("D"), "NRd,l"), V(S("b") + S("D"), "NRd,l") });
            // The ratio uses "0.###", so at most three decimals are shown; for example, 0.8125
            // prints as "0.813". It is coloured Red only when strictly above MaxStressUtilization.
            PrintValueLine(g, new List<string>() { prooffatigue.DeltaNd.ToString(_pointloadUnit, false), prooffatigue.DeltaNRd_l.ToString(_pointloadUnit, false), C(prooffatigue.BetaDeltaNRd_l.ToString("0.###"), prooffatigue.BetaDeltaNRd_l > ProgramProperties.MaxStressUtilization ? "Red" : "Black") });
            PageFrame.OutTextRow();
            // Stays empty when the design-code lookup returns null, so the closing line then ends
            // right after the resource text.
            string code = "";
            // Looks up the position's design code through the IDesignCodeService indexer to append
            // its Name to the basis text.
            IDesignCode designCode = ServiceContainer.GetService<IDesignCodeService>()[Position.Common.DesignCode];
            if (designCode != null) code = designCode.Name;
            PageFrame.OutTextMultiRowf(g, $"{ResultResource.MeasurementBasedOnGeneralTechnicalApproval}{code}");
        }
    }
}
