/*
 * Prints the anchor section of an anchor-channel result report. It reads the most heavily loaded
 * anchor entries from the selected rail's EOTA proof. For tension and for y-direction shear it
 * prints the same block: a heading with the anchor number and absolute x position, a clause
 * reference, a red note when utilization exceeds the limit, a formula, and a one-row, six-column
 * table. Printing of x-direction shear and of the concrete cone part is handed to two other
 * methods. Last comes the combined-loading block, which prints a tension table, a y-shear table,
 * the x-shear part and a summary table in that order. Every step writes at the shared PageFrame
 * row cursor, and each block calls CheckPagination with a row count before it prints.
 */
using FentaVan;
using FentaVan.Extensions;
using FentaVan.Printing;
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
    partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {

        // zapisuje sformatovaný kotev ProofEOTA
        protected override void PrintAnchor_ConnectionAnchorChannel(System.Drawing.Graphics g)
        {
            // Blank row that separates this section from whatever was printed before it.
            PageFrame.OutTextRow(false);
            // The explicit cast throws if the selected rail's Proof does not implement
            // IRailProofEOTA. MaxLoadedAnchor holds one entry per proof type, and each entry
            // carries the governing Proof and a zero-based anchor Index.
            var anchorMaxProofsEOTATotal = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
            // Two units are subtracted because every table below is placed at ClientBound.Left + 1
            // with width ClientBound.Width - 2, which leaves one unit on each side.
            float textWidth = PageFrame.ClientBound.Width - 2;
            // The six fractions add up to 0.82 of the text width, and the third column (N^a_Ed) is
            // the widest. With textWidth 100 the widths are 12, 12, 22, 12, 12 and 12.
            double[] tableColumnWidthsEOTA = new double[] { 0.12 * textWidth, 0.12 * textWidth, 0.22 * textWidth, 0.12 * textWidth, 0.12 * textWidth, 0.12 * textWidth };


            // Page-break check before the bold section heading and the first tension block.
            CheckPagination(6);
            //
            // tension load
            //
            PageFrame.OutTextRowf(g, B(string.Format("{0}", ResultResource.Anchor)));

            // The `is` test rejects both a null Proof and a Proof of another type, so the whole
            // tension block is skipped in those cases.
            if (anchorMaxProofsEOTATotal.N_sa != null && anchorMaxProofsEOTATotal.N_sa.Proof is IAnchorProofEOTA) // N_sa
            {
                // After the `is` check, the `as` cast here cannot yield null.
                var proof = (anchorMaxProofsEOTATotal.N_sa.Proof as IAnchorProofEOTA).MaxProofs.N_sa;
                var anchorProof = proof;
                // Index is zero-based and the report numbers anchors from one, so index 0 prints
                // as anchor 1.
                var nt = anchorMaxProofsEOTATotal.N_sa.Index + 1;


                PageFrame.OutTextRow(false);
                //absolute_position_x_anchor
                var absolute_position_x_anchor = Linear.Create(this.Position.Loads.Pointloads[0].x[this._linearUnit] + anchorProof.dx.get_Value(_linearUnit), this._linearUnit);
                // The absolute position printed here is the first point load's x in _linearUnit
                // plus the anchor's dx offset. For example, a load at 1.20 m with dx = -0.15 m
                // prints 1.05 m. This relies on Pointloads containing at least one element.
                PageFrame.OutTextRowf(g,
                    string.Format(
                        "{0}, {1} {2}, {3} {4} = {5}",
                        ResultResource.TensionLoad,
                        ResultResource.Anchor,
                        nt,
                        ResultResource.loadPosition,
                        V("x", "cb,1"),
                        absolute_position_x_anchor.ToString(_linearUnit)
                        ),
                    false);
                // The TAB markup places the clause reference at ClientBound.Width -
                // distanceToRightEdge, which lines it up near the right margin.
                PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", this.PageFrame.ClientBound.Width - this.distanceToRightEdge,
                        "EN 1992-4, 7.4.1.3 "));

                // The comparison is strictly greater than. With a limit of 1.0, a beta of exactly
                // 1.0 prints no warning, while 1.01 prints the bold red "not fulfilled" line.
                if (anchorProof.Beta_N_sa > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g,
                       string.Format(
                           "</BOLD/{0}/>",
                           ResultResource.ProofOfTheChannelIsNotFulfilled),
                       true, Color.Red);
                }

                CheckPagination(2);
                PageFrame.OutTextRow(true);
                // The displayed formula is the check that the table below fills with numbers, and
                // it is printed after a blank row.
                PageFrame.Formulas.OutTextRow(g, @"N^a_{Ed}  \le N_{Rd,s,a}  = \frac{N_{Rk,s,a}} {\gamma_{Ms}}");

                CheckPagination(5);
                // The table starts 1.5 units above the current Y so that it sits close under the
                // formula. It has a single data row and uses the six widths computed above.
                FentaVan.Printing.Table.Table t_sa = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2, 1, tableColumnWidthsEOTA);
                t_sa.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                t_sa.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t_sa.HeaderHeight = tableRowHeight;
                t_sa.RowHeight = tableRowHeight;
                // Header and cell content are set only when the current page equals the page of
                // the current row. When the two differ, Draw receives the table without the
                // content assigned here.
                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    // Every header cell gets only a bottom frame, while the header cell frames
                    // were switched off just above. Together these give a single rule under the
                    // header row.
                    t_sa.HeaderCells[0].Content = new LaTeXCell($@"N_{{Rk,s,a}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[1].Content = new LaTeXCell($@"\gamma_{{Ms}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[2].Content = new LaTeXCell($@"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[3].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    t_sa.HeaderCells[4].Content = new LaTeXCell($@"N_{{Rd,s,a}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[5].Content = new LaTeXCell($@"\beta=\frac{{N^a_{{Ed}}}}{{N_{{Rd,s,a}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // Frames are removed from every data-row cell, so the numbers print without
                    // borders.
                    for (int j = 0; j < t_sa.Colums; j++)
                        t_sa.Cells[0, j].IsDrawCellFrame = false;
                    t_sa.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(anchorProof.NRk_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
                    t_sa.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(anchorProof.GammaM_sa.ToString("0.00"), PageFrame.Font);
                    t_sa.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(anchorProof.NaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
                    // Both sides are compared as SI values, so the chosen sign does not depend on
                    // the display unit of either quantity.
                    t_sa.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.FormatCell(getCompareSign(anchorProof.NaEd.ValueSI, anchorProof.NRd_sa.ValueSI).ToString(), PageFrame.Font);
                    t_sa.Cells[0, 4].Content = new VALDEZO.Printing.TableCells.FormatCell(anchorProof.NRd_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
                    // GetStressText formats the utilization beta against the configured maximum,
                    // the same limit used for the red warning above.
                    t_sa.Cells[0, 5].Content = new VALDEZO.Printing.TableCells.FormatCell(this.GetStressText(anchorProof.Beta_N_sa, ProgramProperties.MaxStressUtilization), PageFrame.Font);


                }
                // The table is drawn whether or not content was assigned in the page check above.
                t_sa.Draw(g, PageFrame);
            }
            //
            // shear load y direction
            //
            if (anchorMaxProofsEOTATotal.V_sa != null && anchorMaxProofsEOTATotal.V_sa.Proof is IAnchorProofEOTA) // vzisknout V_sa
            {

                // Same entry and type guard as the tension block, but here the y-direction shear
                // proof is taken from MaxProofs.
                var proofV_sa = (anchorMaxProofsEOTATotal.V_sa.Proof as IAnchorProofEOTA).MaxProofs.V_sa;
                PageFrame.OutTextRow(false);



                // The page-break check comes before the heading here, whereas the tension block
                // prints its blank row after its own check.
                CheckPagination(6);
                // anchorProof and proofV_sa refer to the same object. The heading and the warning
                // use one name and the table cells use the other.
                var anchorProof = proofV_sa;
                var nt = anchorMaxProofsEOTATotal.V_sa.Index + 1;
                //absolute_position_x_anchor
                var absolute_position_x_anchor = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProof.dx.get_Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g,
                    string.Format(
                        "{0}, {1} {2}, {3} {4} = {5}",
                        ResultResource.ShearLoad,
                        ResultResource.Anchor,
                        nt,
                        ResultResource.loadPosition,
                        V("x", "cb,1"),
                        absolute_position_x_anchor.ToString(_linearUnit)
                        ),
                    false);
                PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", this.PageFrame.ClientBound.Width - this.distanceToRightEdge,
                    "EN 1992-4, 7.4.2.3.1"));

                // Same strict-greater rule as for tension, applied to Beta_V_sa.
                if (anchorProof.Beta_V_sa > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g,
                       string.Format(
                           "</BOLD/{0}/>",
                           ResultResource.ProofOfTheChannelIsNotFulfilled),
                       true, Color.Red);
                }

                CheckPagination(2);
                PageFrame.OutTextRow(true);
                // The y subscript separates this check from the x-direction shear printed by the
                // delegated method further down.
                PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,y}\le V_{Rd,s,a,y} = \frac{V_{Rk,s,a,y}}{\gamma_{Ms}}");

                CheckPagination(5);

                // Same layout as the tension table (six columns, one row, placed under the
                // formula) with shear quantities in place of tension ones.
                FentaVan.Printing.Table.Table t_sa = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2, 1, tableColumnWidthsEOTA);
                t_sa.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                t_sa.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t_sa.HeaderHeight = tableRowHeight;
                t_sa.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    t_sa.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,s,a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[1].Content = new LaTeXCell($@"\gamma_{{Ms}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[2].Content = new LaTeXCell($@"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[3].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    t_sa.HeaderCells[4].Content = new LaTeXCell($@"V_{{Rd,s,a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[5].Content = new LaTeXCell($@"\beta=\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,a,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int j = 0; j < t_sa.Colums; j++)
                        t_sa.Cells[0, j].IsDrawCellFrame = false;
                    // The cell order matches the header: characteristic resistance, partial
                    // factor, design load, comparison sign, design resistance, utilization.
                    t_sa.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(proofV_sa.VRk_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
                    t_sa.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(proofV_sa.GammaM_sa.ToString("0.00"), PageFrame.Font);
                    t_sa.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(proofV_sa.VaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
                    // As in the tension table, the sign is chosen from SI values of the design
                    // load and the design resistance.
                    t_sa.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.FormatCell(getCompareSign(proofV_sa.VaEd.ValueSI, proofV_sa.VRd_sa.ValueSI).ToString(), PageFrame.Font);
                    t_sa.Cells[0, 4].Content = new VALDEZO.Printing.TableCells.FormatCell(proofV_sa.VRd_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
                    t_sa.Cells[0, 5].Content = new VALDEZO.Printing.TableCells.FormatCell(this.GetStressText(proofV_sa.Beta_V_sa, ProgramProperties.MaxStressUtilization), PageFrame.Font);



                }
                t_sa.Draw(g, PageFrame);
            }
            //
            // shear load x direction
            //
            PrintAnchor_ConnectionAnchorChannel_Vsa_x(g);
            //
            // concrete cone failure
            //
            PrintConnectionAnchorChannel(g);

            // proof of tension and shear interaction (bz a bx) AnchorProofEOTATensionShearInteraction 
            if (anchorMaxProofsEOTATotal.Nsac_Vsac_Interaction != null)
            {
                // Only the entry is null-checked here. The block requires Proof to implement
                // IAnchorProofEOTA, because the result of the `as` cast is dereferenced directly.
                var proof = (anchorMaxProofsEOTATotal.Nsac_Vsac_Interaction.Proof as IAnchorProofEOTA).MaxProofs.Nsac_Vsac_Interaction;
                // Switches to four columns for the interaction tables, with widths summing to 0.72
                // of the text width. The last column is three times wider so that the
                // max-of-two-fractions header fits.
                tableColumnWidthsEOTA = new double[] { 0.12 * textWidth, 0.12 * textWidth, 0.12 * textWidth, 0.36 * textWidth };

                PageFrame.OutTextRow(false);

                // The row count requested here is larger than in the other blocks because a
                // heading, two references, the position line, the formula and the k14 line all
                // follow before the first table.
                CheckPagination(19);
                PageFrame.OutTextRowf(g, B(string.Format("{0}", ResultResource.CombinedLoading)), false);
                PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", this.PageFrame.ClientBound.Width - this.distanceToRightEdge,
                    "EOTA TR 047, B.6.2.2.2.2"));
                PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", this.PageFrame.ClientBound.Width - this.distanceToRightEdge,
                    "CEN/TR 17080, 7.3.1.3"));
                // Same one-based anchor numbering as above, taken from the interaction entry's own
                // Index.
                var nt = anchorMaxProofsEOTATotal.Nsac_Vsac_Interaction.Index + 1;
                //absolute_position_x_anchor
                var absolute_position_x_anchor = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.dx.get_Value(_linearUnit), _linearUnit);
                // The heading line uses the same absolute-position rule: first point load x plus
                // this proof's dx.
                PageFrame.OutTextRowf(g, string.Format(
                    "{0} {1}, {2} {3} = {4}",
                    ResultResource.Anchor,
                    nt,
                    ResultResource.loadPosition,
                    V("x", "cb,1"),
                    absolute_position_x_anchor.ToString(_linearUnit)));

                CheckPagination(2);
                PageFrame.OutTextRow(true);
                // Each bracket takes the larger of the two ratios for one load direction and
                // raises it to k14. The tension and y-shear terms are summed on the left, and the
                // right side is one minus the x-direction maximum, also raised to k14.
                PageFrame.Formulas.OutTextRow(g,
                    "max \\left ( \\frac {N^{a} _{Ed}} {N_{Rd,s,a}}; \\frac {N^{a}_{Ed}} {N_{Rd,s,c}} \\right )^{k_{14}} + max \\left ( \\frac {V^{a} _{Ed,y}} {V_{Rd,s,a,y}}; \\frac {V^{a}_{Ed,y}} {V_{Rd,s,c,y}} \\right )^{k_{14}}  \\leq \\left ( 1-max \\left ( \\frac {V^{a} _{Ed,x}} {V_{Rd,s,a,x}}; \\frac {V^{a}_{Ed,x}} {V_{Rd,s,c,x}} \\right ) \\right )^{k_{14}}");
                PageFrame.OutTextRow(false);
                // The "0.#" format drops a trailing zero, so a k14 of 2 prints as 2 and 1.5 prints
                // as 1.5.
                PageFrame.Formulas.OutTextRow(g, $"k_{{14}}={proof.AnchorRail.k14.ToString("0.#")}");
                // The warning here tests the interaction's own Beta, not the per-direction betas
                // shown in the tables.
                if (proof.AnchorRail.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g,
                       string.Format(
                           "</BOLD/{0}/>",
                           ResultResource.ProofOfTheChannelIsNotFulfilled),
                       true, Color.Red);
                }



                #region table Nsac

                CheckPagination(5);

                // First of three interaction tables: the tension design load, both tension
                // resistances, and the governing ratio.
                FentaVan.Printing.Table.Table t_sa = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2, 1, tableColumnWidthsEOTA);
                t_sa.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                t_sa.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t_sa.HeaderHeight = tableRowHeight;
                t_sa.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    t_sa.HeaderCells[0].Content = new LaTeXCell($@"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                    t_sa.HeaderCells[1].Content = new LaTeXCell($@"N_{{Rd,s,a}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[2].Content = new LaTeXCell($@"N_{{Rd,s,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[3].Content = new LaTeXCell($@"max\left(\frac{{N ^ a_{{Ed}}}}{{N_{{Rd,s,a}}}};\frac{{N ^ a_{{Ed}}}}{{N_{{Rd,s,c}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                    for (int j = 0; j < t_sa.Colums; j++)
                        t_sa.Cells[0, j].IsDrawCellFrame = false;

                    t_sa.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.TensionAnchorProof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    t_sa.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.TensionAnchorProof.NRd_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    t_sa.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.TensionAnchorProof.NRd_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // The value shown is the larger of the two tension utilizations. For example,
                    // 0.42 and 0.57 print as 0.57.
                    t_sa.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell((Math.Max(proof.AnchorRail.TensionAnchorProof.Beta_N_sa, proof.AnchorRail.TensionAnchorProof.Beta_N_sc)).ToString("0.00"), PageFrame.Font);


                }
                t_sa.Draw(g, PageFrame);
                #endregion

                // Moving the row cursor back one row before the page check pulls the next table
                // one row closer to the table just drawn.
                PageFrame.Row -= 1;
                CheckPagination(5);

                #region Shear y
                // Second interaction table, for y-direction shear. It reuses the four column
                // widths and the same placement rules.
                t_sa = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2, 1, tableColumnWidthsEOTA);
                t_sa.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                t_sa.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t_sa.HeaderHeight = tableRowHeight;
                t_sa.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    t_sa.HeaderCells[0].Content = new LaTeXCell($@"V^a_{{ Ed,y }} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                    t_sa.HeaderCells[1].Content = new LaTeXCell($@"V_{{Rd,s,a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[2].Content = new LaTeXCell($@"V_{{Rd,s,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // IsVRd_Red picks the reduced-resistance labels. The same flag picks
                    // Beta_V_sa_2 and Beta_V_sc_2 for the value cell further down, so the header
                    // and the number always describe the same pair.
                    if (proof.AnchorRail.IsVRd_Red)
                        t_sa.HeaderCells[3].Content = new LaTeXCell($@"max\left(\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,a,y,red}}}};\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,c,y,red}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    else
                        t_sa.HeaderCells[3].Content = new LaTeXCell($@"max\left(\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,a,y}}}};\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,c,y}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                    for (int j = 0; j < t_sa.Colums; j++)
                        t_sa.Cells[0, j].IsDrawCellFrame = false;

                    t_sa.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    t_sa.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.ShearAnchorProof.VRd_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    t_sa.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.ShearAnchorProof.VRd_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // The larger of the two y-shear utilizations is printed, taken from the
                    // reduced pair when IsVRd_Red is set.
                    if (proof.AnchorRail.IsVRd_Red)
                        t_sa.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell((Math.Max(proof.AnchorRail.ShearAnchorProof.Beta_V_sa_2, proof.AnchorRail.ShearAnchorProof.Beta_V_sc_2)).ToString("0.00"), PageFrame.Font);
                    else
                        t_sa.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell((Math.Max(proof.AnchorRail.ShearAnchorProof.Beta_V_sa, proof.AnchorRail.ShearAnchorProof.Beta_V_sc)).ToString("0.00"), PageFrame.Font);

                }
                t_sa.Draw(g, PageFrame);
                #endregion
                //
                // shear load x direction
                //
                PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(g);
                // The summary table uses four new widths that add up to the full text width. The
                // first column takes 55% for the long left-hand expression.
                tableColumnWidthsEOTA = new double[] { 0.55 * textWidth, 0.1 * textWidth, 0.25 * textWidth, 0.1 * textWidth };
                // Same one-row step back as before the y-shear table, so the summary sits close to
                // the x-shear output above it.
                PageFrame.Row -= 1;
                CheckPagination(6);
                //rail check summary
                t_sa = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2, 1, tableColumnWidthsEOTA);
                t_sa.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                t_sa.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t_sa.HeaderHeight = tableRowHeight;
                t_sa.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    // A fixed 8-point Arial font is used only for the first header cell, which
                    // holds the longest expression. The other header cells keep PageFrame.Font.
                    var font = new Font("Arial", 8f);
                    // The same IsVRd_Red choice as in the y-shear table keeps the reduced labels
                    // consistent across both tables.
                    if (proof.AnchorRail.IsVRd_Red)
                        t_sa.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^{a} _{Ed}} {N_{Rd,s,a}}; \frac {N^{a}_{Ed}} {N_{Rd,s,c}} \right )^{k_{14}} + max \left ( \frac {V^{a} _{Ed,y}} {V_{Rd,s,a,y,red}}; \frac {V^{a}_{Ed,y}} {V_{Rd,s,c,y,red}} \right )^{k_{14}}", font) { FrameCell = EFrameCell.bottom };
                    else
                        t_sa.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^{a} _{Ed}} {N_{Rd,s,a}}; \frac {N^{a}_{Ed}} {N_{Rd,s,c}} \right )^{k_{14}} + max \left ( \frac {V^{a} _{Ed,y}} {V_{Rd,s,a,y}}; \frac {V^{a}_{Ed,y}} {V_{Rd,s,c,y}} \right )^{k_{14}}", font) { FrameCell = EFrameCell.bottom };


                    t_sa.HeaderCells[1].Content = new LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[2].Content = new LaTeXCell($@"\left ( 1-max \left ( \frac {{V^{{a}} _{{Ed,x}}}} {{V_{{Rd,s,a,x}}}}; \frac {{V^{{a}}_{{Ed,x}}}} {{V_{{Rd,s,c,x}}}} \right ) \right )^{{k_{{14}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t_sa.HeaderCells[3].Content = new LaTeXCell($@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int j = 0; j < t_sa.Colums; j++)
                        t_sa.Cells[0, j].IsDrawCellFrame = false;
                    // BetaNsac_BetaVsac_k14 is the left-hand sum of the two powered maxima,
                    // formatted to two decimals.
                    t_sa.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.BetaNsac_BetaVsac_k14.ToString("0.00"), PageFrame.Font);
                    // The sign compares the left-hand sum with the right-hand (1 - max)^k14 value,
                    // both as plain numbers.
                    t_sa.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.FormatCell(getCompareSign(proof.AnchorRail.BetaNsac_BetaVsac_k14, proof.AnchorRail.Beta_X_sac_k14).ToString(), PageFrame.Font);

                    t_sa.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.Beta_X_sac_k14.ToString("0.00"), PageFrame.Font);
                    // The last column prints Beta_X_sac, a separate value from both sides of the
                    // inequality.
                    t_sa.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.AnchorRail.Beta_X_sac.ToString("0.00"), PageFrame.Font);
                }
                // Drawing the summary table closes the combined-loading block, which is the last
                // output of this method.
                t_sa.Draw(g, PageFrame);
            }



        }

    }
}
