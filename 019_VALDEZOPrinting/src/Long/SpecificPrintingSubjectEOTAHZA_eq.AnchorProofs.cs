/*
 * Prints the anchor part of the long EOTA result report for the selected rail, always for the most
 * highly loaded anchor. It prints the tension and shear steel proofs, calls two other methods for
 * the x-direction shear and connection output, and then prints the combined-loading interaction.
 * Each proof block follows the same order: a pagination check, a heading with the anchor's 1-based
 * number and absolute load position, a code reference at the right tab, a red warning when
 * utilization exceeds ProgramProperties.MaxStressUtilization, LaTeX formulas, and then a one-row
 * table. Every block moves the shared PageFrame row cursor, so the call order sets where each
 * block lands on the page.
 */
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;
using VALDEZO.Printing.Resources;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
	/// <summary>Printing SpecificPrintingSubjectEOTAHZA_eq
	/// </summary>
	internal partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
	{                
		#region Protected Methods

		/// <summary>
		/// Writes the anchor section as a sequence of blocks, each optional on its own input. The
		/// sections for anchor steel tension, anchor steel shear and combined loading appear only
		/// when their proof data is present. The two calls in between always run.
		/// </summary>
		protected override void PrintAnchor_ConnectionAnchorChannel(Graphics g)
        {

            // Anchor and connection channel
            PageFrame.OutTextRow(false);
            // The chain of casts requires the selected rail's Proof to implement IRailProofEOTA
            // and its AnchorProofTotal to be the generic total over IAnchorMaxProofsEOTATotal.
            // Otherwise an explicit cast throws InvalidCastException before anything of the
            // section is printed.
            IAnchorMaxProofsEOTATotal p = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
            // Client width less 2 matches the table width of Width - 2 placed at Left + 1, so
            // every table is inset one unit on each side.
            double maxWidth = PageFrame.ClientBound.Width - 2;
            // These are absolute column widths, not factors, because each entry is already
            // multiplied by maxWidth. Seven columns at 0.12 plus one sign column at 0.06 use 0.90
            // of the width. For example, maxWidth 180 gives 21.6 per value column and 10.8 for the
            // sign.
            double[] columnWidthFactors = new double[] { 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.06 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth };

            // The counts passed to CheckPagination across this method follow the block that comes
            // next: 6 before a heading block, 2 before formulas, 5 before a table and 19 before
            // the whole combined-loading section.
            CheckPagination(6);
            PageFrame.OutTextRowf(g, B($"{ResultResource.Anchor}"));

            #region EN 1992-4, 7.4.1

            // The tension block prints only when N_sa exists and its Proof is an IAnchorProofEOTA.
            // Any other case skips the block without output.
            if (p.N_sa != null && p.N_sa.Proof is IAnchorProofEOTA proofEOTA)
            {
                ITensionAnchorProofEOTA proof = proofEOTA.MaxProofs.N_sa;

                // Index is zero-based, so adding 1 gives the printed anchor number. For example,
                // Index 2 prints as Anchor 3.
                int nr = p.N_sa.Index + 1;
                PageFrame.OutTextRow(false);
                // The absolute x position is the first point load's x plus the anchor's dx offset,
                // both read in _linearUnit. For example, a point load at 1.20 m with dx 0.15 m
                // prints 1.35 m. Pointloads must hold at least one entry, or indexing it throws.
                Linear dxm = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.dx.get_Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {nr}, {ResultResource.loadPosition} {V("x", "cb,1")} = {dxm.ToString(_linearUnit)}", false);
                // The code reference is placed at the tab ClientBound.Width - distanceToRightEdge,
                // so it lines up near the right edge on the same logical row as the heading.
                PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.3 "}");
                // The check uses strict greater-than, so a beta exactly equal to the limit gets no
                // warning. The utilization cell in the table is formatted against the same limit.
                if (proof.Beta_N_sa > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                CheckPagination(2);
                PageFrame.OutTextRow(true);
                // The first formula states the design check. The second, indented by _tabs[2],
                // shows how the characteristic resistance is built from alpha_eq and the basic
                // value, matching the table columns.
                PageFrame.Formulas.OutTextRow(g, @"N^a_{Ed}  \le N_{Rd,s,a,eq}  = \frac{N_{Rk,s,a,eq}} {\gamma_{Ms}}", false);
                PageFrame.Formulas.OutTextRow(g, _tabs[2], @"N_{Rk,s,a,eq}=\alpha_{eq} \cdot N^0_{Rk,s,a,eq}");
                CheckPagination(5);
                // A single-row table is started 1.5 above the current Y position, using the column
                // widths chosen above.
                FentaVan.Printing.Table.Table table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidthFactors);
                table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                // Frames are switched off on all header cells. Each header cell then gets only a
                // bottom frame, which draws an underline beneath the header row.
                table.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                // Header and value cells are filled only when the page of the current row equals
                // PageFrame.Page. Draw is called outside this check, so it runs whether or not the
                // cells were filled.
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    //Head
                    table.HeaderCells[0].Content = new TableCells.LaTeXCell($@"N^0_{{Rk,s,a,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new TableCells.LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new TableCells.LaTeXCell($@"N_{{Rk,s,a,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new TableCells.LaTeXCell($@"\gamma_{{Ms}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[4].Content = new TableCells.LaTeXCell($@"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[5].Content = new TableCells.LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[6].Content = new TableCells.LaTeXCell($@"N_{{Rd,s,a,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[7].Content = new TableCells.LaTeXCell($@"\beta=\frac{{N^a_{{Ed}}}}{{N_{{Rd,s,a,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // Frames are turned off on the single value row, so the header underline is
                    // the only line drawn in the table.
                    for (int colm = 0; colm < table.Colums; colm++)
                    {
                        table.Cells[0, colm].IsDrawCellFrame = false;
                    }

                    //Cells
                    //Values
                    table.Cells[0, 0].Content = new ValueCell(proof.N0Rk_sa_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 1].Content = new ValueCell($"{proof.Alpha_eq.ToString("0.00")}", PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(proof.NRk_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 3].Content = new ValueCell($"{proof.GammaM_sa.ToString("0.00")}", PageFrame.Font);
                    table.Cells[0, 4].Content = new ValueCell(proof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // The comparison sign is chosen from the SI values, so it does not depend on
                    // the display unit or on how the printed numbers are rounded.
                    table.Cells[0, 5].Content = new FormatCell(getCompareSign(proof.NaEd.ValueSI, proof.NRd_sa.ValueSI), PageFrame.Font);
                    table.Cells[0, 6].Content = new FormatCell(proof.NRd_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // The utilization column passes beta together with the warning limit to
                    // GetStressText, so the text can be judged against the same threshold as the
                    // red warning.
                    table.Cells[0, 7].Content = new FormatCell(GetStressText(proof.Beta_N_sa, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                }
                table.Draw(g, PageFrame);
            }

            // The nine-column shear layout adds a column for alpha_gap and narrows the sign column
            // to 0.04. The widths use 0.88 of maxWidth.
            columnWidthFactors = new double[] { 0.12 * maxWidth, 0.08 * maxWidth, 0.08 * maxWidth, 0.12 * maxWidth, 0.08 * maxWidth, 0.12 * maxWidth, 0.04 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth };

            // As with tension, the shear block prints only when V_sa exists and its Proof is an
            // IAnchorProofEOTA.
            if (p.V_sa != null && p.V_sa.Proof is IAnchorProofEOTA proofEOTA2)
            {
                IShearAnchorProofEOTA proof = proofEOTA2.MaxProofs.V_sa;

                // Here the blank row comes before the pagination check, the reverse of the tension
                // block's order. The position and numbering logic that follows is the same.
                PageFrame.OutTextRow(false);
                CheckPagination(6);
                Linear dxm = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.dx.get_Value(_linearUnit), _linearUnit);
                int nr = p.V_sa.Index + 1;
                PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {nr}, {ResultResource.loadPosition} {V("x", "cb,1")} = {dxm.ToString(_linearUnit)}", false);
                PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.2.3.1"}");
                // The shear warning depends only on Beta_V_sa, with the same strict comparison as
                // for tension.
                if (proof.Beta_V_sa > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                CheckPagination(2);
                PageFrame.OutTextRow(true);
                PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,y}\le V_{Rd,s,a,y,eq} = \frac{V_{Rk,s,a,y,eq}}{\gamma_{Ms}}", false);
                // The shear resistance includes both alpha_gap and alpha_eq, which appear in table
                // columns 1 and 2.
                PageFrame.Formulas.OutTextRow(g, _tabs[2], @"V_{Rk,sa,y,eq}=\alpha_{gap}\cdot \alpha_{eq} \cdot V^0_{Rk,sa,y,eq}");
                CheckPagination(5);
                FentaVan.Printing.Table.Table table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidthFactors);
                table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                table.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    //Head
                    table.HeaderCells[0].Content = new TableCells.LaTeXCell($@"V^0_{{Rk,s,a,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new TableCells.LaTeXCell(@"\alpha_{gap}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new TableCells.LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new TableCells.LaTeXCell($@"V_{{Rk,s,a,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[4].Content = new TableCells.LaTeXCell($@"\gamma_{{Ms}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[5].Content = new TableCells.LaTeXCell($@"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[6].Content = new TableCells.LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[7].Content = new TableCells.LaTeXCell($@"V_{{Rd,s,a,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[8].Content = new TableCells.LaTeXCell($@"\beta=\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,a,y,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int colm = 0; colm < table.Colums; colm++)
                    {
                        table.Cells[0, colm].IsDrawCellFrame = false;
                    }

                    //Cells
                    //Values
                    table.Cells[0, 0].Content = new ValueCell(proof.V0Rk_sa_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 1].Content = new ValueCell($"{proof.Alpha_gap.ToString("0.00")}", PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell($"{proof.Alpha_eq.ToString("0.00")}", PageFrame.Font);
                    table.Cells[0, 3].Content = new ValueCell(proof.VRk_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 4].Content = new ValueCell($"{proof.GammaM_sa.ToString("0.00")}", PageFrame.Font);
                    table.Cells[0, 5].Content = new ValueCell(proof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 6].Content = new FormatCell(getCompareSign(proof.VaEd.ValueSI, proof.VRd_sa.ValueSI), PageFrame.Font);
                    table.Cells[0, 7].Content = new FormatCell(proof.VRd_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 8].Content = new FormatCell(GetStressText(proof.Beta_V_sa, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                }
                table.Draw(g, PageFrame);
            }

            // These two calls place the x-direction shear output and the connection output between
            // the anchor shear proof and the combined loading. Moving them changes the order of
            // the report.
            PrintAnchor_ConnectionAnchorChannel_Vsa_x(g);
            PrintConnectionAnchorChannel(g);

            #endregion

            // The combined-loading section, with its three tables and the call for its x-direction
            // part, prints only when an interaction result exists.
            if (p.Nsac_Vsac_Interaction != null)
            {
                IAnchorProofEOTATensionShearInteraction proof = (p.Nsac_Vsac_Interaction.Proof as IAnchorProofEOTA).MaxProofs.Nsac_Vsac_Interaction;

                // The layout has three force columns at 0.12 and a wide 0.36 column for the
                // max-ratio header formula, 0.72 of maxWidth in total.
                columnWidthFactors = new double[] { 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.36 * maxWidth };

                PageFrame.OutTextRow(false);
                // The count 19 is passed once before the section, which holds a heading, two
                // references, the anchor line, the overall formula and three tables.
                CheckPagination(19);
                PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"), false);
                // Each of the two references gets its own row at the same right tab.
                PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EOTA TR 047, B.6.2.2.2.2"}");
                PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"CEN/TR 17080, 7.3.1.3"}");
                int nr = p.Nsac_Vsac_Interaction.Index + 1;
                Linear dxm = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.dx.get_Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{ResultResource.Anchor} {nr}, {ResultResource.loadPosition} {V("x", "cb,1")} = {dxm.ToString(_linearUnit)}");

                CheckPagination(2);
                PageFrame.OutTextRow(true);
                // The overall interaction criterion is printed once. The tables below show the
                // tension term, the shear term and then the total.
                PageFrame.Formulas.OutTextRow(g, @"max \left ( \frac {N^{a} _{Ed}} {N_{Rd,s,a,eq}}; \frac {N^{a}_{Ed}} {N_{Rd,s,c,eq}} \right ) + max \left ( \frac {V^{a} _{Ed,y}} {V_{Rd,s,a,y,eq}}; \frac {V^{a}_{Ed,y}} {V_{Rd,s,a,y,eq}} \right )  +  max \left ( \frac {V^{a} _{Ed,x}} {V_{Rd,s,c,x,eq}}; \frac {V^{a}_{Ed,x}} {V_{Rd,s,c,x,eq}} \right ) \leq 1");
                PageFrame.OutTextRow(false);
                // The warning here depends on AnchorRail.Beta, not on any value shown in the
                // tables below.
                if (proof.AnchorRail.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                CheckPagination(5);
                FentaVan.Printing.Table.Table table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidthFactors);
                table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                table.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    //Head
                    table.HeaderCells[0].Content = new TableCells.LaTeXCell($@"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new TableCells.LaTeXCell($@"N_{{Rd,s,a,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new TableCells.LaTeXCell($@"N_{{Rd,s,c,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new TableCells.LaTeXCell($@"max\left(\frac{{N ^ a_{{Ed}}}}{{N_{{Rd,s,a,eq}}}};\frac{{N ^ a_{{Ed}}}}{{N_{{Rd,s,c,eq}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int colm = 0; colm < table.Colums; colm++)
                    {
                        table.Cells[0, colm].IsDrawCellFrame = false;
                    }

                    //Cells
                    //Values
                    table.Cells[0, 0].Content = new ValueCell(proof.AnchorRail.TensionAnchorProof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 1].Content = new ValueCell(proof.AnchorRail.TensionAnchorProof.NRd_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(proof.AnchorRail.TensionAnchorProof.NRd_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // The tension term is the larger of the anchor and channel steel ratios. For
                    // example, Beta_N_sa 0.45 and Beta_N_sc 0.62 print as "0.62".
                    table.Cells[0, 3].Content = new ValueCell(Math.Max(proof.AnchorRail.TensionAnchorProof.Beta_N_sa, proof.AnchorRail.TensionAnchorProof.Beta_N_sc).ToString("0.00"), PageFrame.Font);
                }
                table.Draw(g, PageFrame);

                // The row cursor steps back by one before the next table is created, so that table
                // starts one row higher than where the previous Draw left the cursor.
                PageFrame.Row -= 1;
                CheckPagination(5);
                table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidthFactors);
                table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                table.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    //Head
                    table.HeaderCells[0].Content = new TableCells.LaTeXCell($@"V^a_{{ Ed,y }} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new TableCells.LaTeXCell($@"V_{{Rd,s,a,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new TableCells.LaTeXCell($@"V_{{Rd,s,c,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // IsVRd_Red switches this header to the reduced-resistance labels. The value
                    // in column 3 further down tests the same flag, so the label and the number
                    // always agree.
                    if (proof.AnchorRail.IsVRd_Red)
                    {
                        table.HeaderCells[3].Content = new TableCells.LaTeXCell($@"max\left(\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,a,y,red}}}};\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,c,y,red}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    }
                    else
                    {
                        table.HeaderCells[3].Content = new TableCells.LaTeXCell($@"max\left(\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,a,y,eq}}}};\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,s,c,y,eq}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    }

                    for (int colm = 0; colm < table.Colums; colm++)
                    {
                        table.Cells[0, colm].IsDrawCellFrame = false;
                    }

                    //Cells
                    //Values
                    table.Cells[0, 0].Content = new ValueCell(proof.AnchorRail.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 1].Content = new ValueCell(proof.AnchorRail.ShearAnchorProof.VRd_sa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(proof.AnchorRail.ShearAnchorProof.VRd_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    if (proof.AnchorRail.IsVRd_Red)
                    {
                        // In the reduced case the shear term uses the _2 betas instead of
                        // Beta_V_sa and Beta_V_sc.
                        table.Cells[0, 3].Content = new ValueCell(Math.Max(proof.AnchorRail.ShearAnchorProof.Beta_V_sa_2, proof.AnchorRail.ShearAnchorProof.Beta_V_sc_2).ToString("0.00"), PageFrame.Font);
                    }
                    else
                    {
                        table.Cells[0, 3].Content = new ValueCell(Math.Max(proof.AnchorRail.ShearAnchorProof.Beta_V_sa, proof.AnchorRail.ShearAnchorProof.Beta_V_sc).ToString("0.00"), PageFrame.Font);
                    }
                }
                table.Draw(g, PageFrame);

                // The x-direction part of the combined loading is printed between the shear table
                // and the total table.
                PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(g);

                // The final layout has one wide 0.55 column for the long sum formula, followed by
                // narrow columns for the sign, the limit and beta, 0.65 of maxWidth in total.
                columnWidthFactors = new double[] { 0.55 * maxWidth, 0.02 * maxWidth, 0.04 * maxWidth, 0.04 * maxWidth };

                // The row cursor again steps back one row before the total table, as it does
                // before the shear table.
                PageFrame.Row -= 1;
                CheckPagination(6);
                table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidthFactors);
                table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                table.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    // An 8-point Arial font is used only for the long sum-formula header so that
                    // it fits the 0.55 column. The other headers keep PageFrame.Font.
                    Font labelFont = new Font("Arial", 8);
                    //Head
                    if (proof.AnchorRail.IsVRd_Red)
                    {
                        // The reduced form raises each max ratio to the power k14 and has two
                        // terms. The eq form in the else branch sums three terms without an
                        // exponent.
                        table.HeaderCells[0].Content = new TableCells.LaTeXCell($@"max \left ( \frac {{N^{{a}} _{{Ed}}}} {{N_{{Rd,s,a}}}}; \frac {{N^{{a}}_{{Ed}}}} {{N_{{Rd,s,c}}}} \right )^{{k_{{14}}}} + max \left ( \frac {{V^{{a}} _{{Ed,y}}}} {{V_{{Rd,s,a,y,red}}}}; \frac {{V^{{a}}_{{Ed,y}}}} {{V_{{Rd,s,c,y,red}}}} \right )^{{k_{{14}}}}", labelFont) { FrameCell = EFrameCell.bottom };
                    }
                    else
                    {
                        table.HeaderCells[0].Content = new TableCells.LaTeXCell($@"max \left ( \frac {{N^{{a}} _{{Ed}}}} {{N_{{Rd,s,a,eq}}}}; \frac {{N^{{a}}_{{Ed}}}} {{N_{{Rd,s,c,eq}}}} \right ) + max \left ( \frac {{V^{{a}} _{{Ed,y}}}} {{V_{{Rd,s,a,y,eq}}}}; \frac {{V^{{a}}_{{Ed,y}}}} {{V_{{Rd,s,a,y,eq}}}} \right ) + max \left ( \frac {{V^{{a}} _{{Ed,x}}}} {{V_{{Rd,s,c,x,eq}}}}; \frac {{V^{{a}}_{{Ed,x}}}} {{V_{{Rd,s,c,x,eq}}}} \right )", labelFont) { FrameCell = EFrameCell.bottom };
                    }
                    table.HeaderCells[1].Content = new TableCells.LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The header shows the constant 1, while the value beneath it is
                    // Beta_X_sac_k14.
                    table.HeaderCells[2].Content = new TableCells.LaTeXCell($@"1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new TableCells.LaTeXCell($@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int colm = 0; colm < table.Colums; colm++)
                    {
                        table.Cells[0, colm].IsDrawCellFrame = false;
                    }

                    //Cells
                    //Values
                    table.Cells[0, 0].Content = new ValueCell(proof.AnchorRail.BetaNsac_BetaVsac_Beta_x.ToString("0.00"), PageFrame.Font);
                    // The sign compares the total against Beta_X_sac_k14. The status text two
                    // cells later judges the same total against
                    // ProgramProperties.MaxStressUtilization instead.
                    table.Cells[0, 1].Content = new FormatCell(getCompareSign(proof.AnchorRail.BetaNsac_BetaVsac_Beta_x, proof.AnchorRail.Beta_X_sac_k14), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(proof.AnchorRail.Beta_X_sac_k14.ToString("0.00"), PageFrame.Font);
                    table.Cells[0, 3].Content = new FormatCell(GetStressText(proof.AnchorRail.BetaNsac_BetaVsac_Beta_x, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                }
                table.Draw(g, PageFrame);
            }
        }
        #endregion Protected Methods
    }
}
