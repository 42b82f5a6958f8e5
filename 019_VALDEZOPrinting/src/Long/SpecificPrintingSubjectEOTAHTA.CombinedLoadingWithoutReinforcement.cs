/*
 * Prints the combined tension and shear interaction check for the anchor that the selected rail's
 * proof reports as most loaded for the Nc_p_sp_Vc_cp interaction. It writes a heading, code
 * references and the anchor position, then draws a chain of one-row, seven-column tables. The
 * first group is for edge c11: tension resistances, shear in y, shear in x and the interaction
 * sum. If an edge c21 or c22 exists, a second group follows with shear in y, shear in x and the
 * sum for the chosen edge. Every table is built the same way. PageFrame.Row is stepped back
 * (except before the first table), CheckPagination is called, the table is placed at the current
 * Y, its cells are filled only when the current row lies on the page being printed, and then it is
 * drawn. Each interaction sum is shown either with exponent 1.5 against 1.0 or with exponent 1
 * against 1.2, depending on which form gives the lower utilization.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        protected void PrintCombinedLoading_Without_Reinforcement(Graphics g)
        {
            // The rail proof is cast to IRailProofEOTA. MaxLoadedAnchor gives, per check, an entry
            // that carries the anchor's Index and its Proof. Only the Nc_p_sp_Vc_cp interaction
            // entry is used below.
            IAnchorMaxProofsEOTATotal maxAnchorProofs = (_calculationService.SelectedRail.Proof as IRailProofEOTA).AnchorProofTotal.MaxLoadedAnchor;
            // Without an interaction result the method returns before writing anything, not even
            // the heading.
            if (maxAnchorProofs.Nc_p_sp_Vc_cp_Interaction == null)
                return;

            // Two units are taken off so the columns match the table width passed to each Table
            // constructor, which is also ClientBound.Width - 2.
            double w = PageFrame.ClientBound.Width - 2;

            // Seven equal columns of 14% add up to 98% of w. For example, w = 180 gives seven
            // columns of 25.2, a total of 176.4. Every table in this method reuses these widths,
            // so their columns line up.
            double[] colWidths = new double[] { 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w };

            // The concrete interaction part of this anchor's proof is the single source for all
            // values in the tables below.
            IAnchorProofEOTA maxAnchorProof = maxAnchorProofs.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA;
            IAnchorProofEOTA_Interaction_Concrete proofConcrete = maxAnchorProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete;

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"));
            // The </TAB/x/> tag puts the reference text at a tab stop distanceToRightEdge in from
            // the right of the client area. This is the same for each reference row.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.3"}");
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EOTA TR 047, B.6.2.2.4.2"}");
            // The load position is the x of the first point load plus the interaction proof's dx
            // offset, both read in _linearUnit. For example, a load at 1.20 and dx 0.15 give 1.35.
            // Only Pointloads[0] is used.
            var loadPosX = Position.Loads.Pointloads[0].x[_linearUnit] + maxAnchorProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.dx.get_Value(_linearUnit);
            var loadPositition = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(loadPosX, _linearUnit);
            // The anchor number is printed 1-based, so Index 0 appears as anchor 1.
            PageFrame.OutTextRowf(g, $"{ResultResource.Anchor} {maxAnchorProofs.Nc_p_sp_Vc_cp_Interaction.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {loadPositition.ToString(_linearUnit)}");
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"CEN/TR 17080, 7.3.1.5"}");
            // A red bold warning row is written above the tables when the overall Beta exceeds
            // MaxStressUtilization. For example, with a limit of 1.0, a Beta of 1.05 prints it and
            // 1.00 does not.
            if (proofConcrete.Beta > ProgramProperties.MaxStressUtilization)
            { PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red); }
            // Five rows are requested before the table is created, so the table's Y position is
            // read after any page change this call makes.
            CheckPagination(5);

            // The table is inset by one unit from the left and starts 1.5 above the current Y. It
            // has exactly one data row, so Cells[0, col] is the only row filled.
            FentaVan.Printing.Table.Table tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header cells get no frame of their own. The only line under a header comes from
            // FrameCell = EFrameCell.bottom on each header content.
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            // Content is set only when the current row falls on the page now being printed.
            // Otherwise the table is still drawn, but with no content set.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[2].Content = new LaTeXCell($"N_{{Rd,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[3].Content = new LaTeXCell($"N_{{Rd,sp}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[4].Content = new LaTeXCell($"N_{{Rd,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The last header is the utilization ratio of design tension load to the governing
                // resistance in column 5.
                tab.HeaderCells[6].Content = new LaTeXCell($"\\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // The data row is drawn without cell frames, matching the frameless headers.
                for (int col = 0; col < tab.Colums; col++)
                    tab.Cells[0, col].IsDrawCellFrame = false;

                tab.Cells[0, 0].Content = new ValueCell(proofConcrete.TensionAnchorProof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(proofConcrete.TensionAnchorProof.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                tab.Cells[0, 2].Content = new ValueCell(proofConcrete.TensionAnchorProof.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // A null Nsp means no splitting result, so the cell shows N/A. The same null test
                // is repeated before Nsp is used for NRd and Beta_N.
                tab.Cells[0, 3].Content = new ValueCell(proofConcrete.TensionAnchorProof.Nsp == null ? "N/A" : proofConcrete.TensionAnchorProof.Nsp.NRd_sp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // The cone value in column 4 is chosen case by case. A null Ncb prints N/A. When
                // both characteristic values N0Rk_cb_c1 and N0Rk_cb_c2 are numbers, the smaller of
                // the two design values is shown. When only one is a number, that edge's design
                // value is shown. When both are NaN, no content is set and the cell stays blank.
                // For example, c1 = 12.4 and c2 = 9.8 print 9.80. These values are formatted with
                // "0.00", not _mainPointloadUnitFormat.
                if (proofConcrete.TensionAnchorProof?.Ncb == null)
                    tab.Cells[0, 4].Content = new ValueCell($"N/A", PageFrame.Font);
                else if (!double.IsNaN(proofConcrete.TensionAnchorProof.Ncb.N0Rk_cb_c1.ValueSI) && !double.IsNaN(proofConcrete.TensionAnchorProof.Ncb.N0Rk_cb_c2.ValueSI))
                    tab.Cells[0, 4].Content = new ValueCell($"{Math.Min(proofConcrete.TensionAnchorProof.Ncb.NRd_cb_c1.get_Value(_pointloadUnit), proofConcrete.TensionAnchorProof.Ncb.NRd_cb_c2.get_Value(_pointloadUnit)).ToString("0.00")}", PageFrame.Font);
                else if (!double.IsNaN(proofConcrete.TensionAnchorProof.Ncb.N0Rk_cb_c1.ValueSI))
                    tab.Cells[0, 4].Content = new ValueCell($"{proofConcrete.TensionAnchorProof.Ncb.NRd_cb_c1.get_Value(_pointloadUnit).ToString("0.00")}", PageFrame.Font);
                else if (!double.IsNaN(proofConcrete.TensionAnchorProof.Ncb.N0Rk_cb_c2.ValueSI))
                    tab.Cells[0, 4].Content = new ValueCell($"{proofConcrete.TensionAnchorProof.Ncb.NRd_cb_c2.get_Value(_pointloadUnit).ToString("0.00")}", PageFrame.Font);

                // NRd is the smallest of NRd_p, NRd_c and, if present, NRd_sp. The cone value in
                // column 4 is not part of this minimum. For example, p = 20, c = 15 and sp = 18
                // give 15.
                Pointload NRd = (proofConcrete.TensionAnchorProof.NRd_p < proofConcrete.TensionAnchorProof.NRd_c) ? proofConcrete.TensionAnchorProof.NRd_p : proofConcrete.TensionAnchorProof.NRd_c;
                if (proofConcrete.TensionAnchorProof.Nsp != null && proofConcrete.TensionAnchorProof.Nsp.NRd_sp < NRd)
                    NRd = proofConcrete.TensionAnchorProof.Nsp.NRd_sp;
                tab.Cells[0, 5].Content = new ValueCell(NRd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // Beta_N is the largest of Beta_N_p, Beta_N_c and, if present, the splitting Beta.
                // For example, 0.40, 0.60 and 0.55 give 0.60. It is the tension term whose ratio
                // appears in the sum tables.
                double Beta_N = proofConcrete.TensionAnchorProof.Beta_N_p > proofConcrete.TensionAnchorProof.Beta_N_c ? proofConcrete.TensionAnchorProof.Beta_N_p : proofConcrete.TensionAnchorProof.Beta_N_c;
                if (proofConcrete.TensionAnchorProof.Nsp != null && proofConcrete.TensionAnchorProof.Nsp.Beta > Beta_N)
                    Beta_N = proofConcrete.TensionAnchorProof.Nsp.Beta;

                tab.Cells[0, 6].Content = new FormatCell(GetStressText(Beta_N), PageFrame.Font);
            }
            tab.Draw(g, PageFrame);

            // The edge c11 label and an empty row are written only when the shear proof reports
            // that edge. Six rows are requested before these two lines.
            if (proofConcrete.ShearAnchorProof.HasEdgeC11)
            {
                CheckPagination(6);

                PageFrame.OutTextRowf(g, ResultResource.Edge + " " + V("c", "11"));
                PageFrame.OutTextRow();
            }

            // Stepping the row back by one pulls the next table up one row, toward the previous
            // table and the empty lines left under it.
            PageFrame.Row--;
            CheckPagination(5);

            tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Shear tables leave columns 3 and 4 empty, so the minimum and the ratio stay in
                // columns 5 and 6, as in the tension table.
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,y}}}}{{ V_{{Rd,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int col = 0; col < tab.Colums; col++)
                    tab.Cells[0, col].IsDrawCellFrame = false;

                tab.Cells[0, 0].Content = new ValueCell(proofConcrete.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(proofConcrete.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // A Beta_V_c below 0.0001 is treated as no concrete edge result, so the cell shows
                // N/A instead of VRd_c.
                tab.Cells[0, 2].Content = new ValueCell(proofConcrete.ShearAnchorProof.Beta_V_c < 0.0001 ? "N/A" : proofConcrete.ShearAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // The || binds tighter than ?:, so with supplementary reinforcement VRd_cp is
                // always taken. Without it the smaller of VRd_cp and VRd_c is taken. For example,
                // cp = 10 and c = 8 give 8 without reinforcement and 10 with it.
                Pointload VRd = proofConcrete.ShearAnchorProof.SupplementaryReinforcement != null || proofConcrete.ShearAnchorProof.VRd_cp < proofConcrete.ShearAnchorProof.VRd_c ? proofConcrete.ShearAnchorProof.VRd_cp : proofConcrete.ShearAnchorProof.VRd_c;
                tab.Cells[0, 5].Content = new ValueCell(VRd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // The same rule picks Beta_V. With reinforcement Beta_V_cp is taken; without it,
                // the larger of Beta_V_cp and Beta_V_c.
                double Beta_V = proofConcrete.ShearAnchorProof.SupplementaryReinforcement != null || proofConcrete.ShearAnchorProof.Beta_V_cp > proofConcrete.ShearAnchorProof.Beta_V_c ? proofConcrete.ShearAnchorProof.Beta_V_cp : proofConcrete.ShearAnchorProof.Beta_V_c;

                tab.Cells[0, 6].Content = new FormatCell(GetStressText(Beta_V), PageFrame.Font);
            }
            tab.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,x,90^{{\\circ}}}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int col = 0; col < tab.Colums; col++)
                    tab.Cells[0, col].IsDrawCellFrame = false;

                // The x-direction values come from two optional sub-proofs. Each missing one
                // prints N/A in its own cells.
                tab.Cells[0, 0].Content = new ValueCell(proofConcrete.Vcp_x == null ? "N/A" : proofConcrete.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(proofConcrete.Vcp_x == null ? "N/A" : proofConcrete.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                tab.Cells[0, 2].Content = new ValueCell(proofConcrete.Vc90_x == null ? "N/A" : proofConcrete.Vc90_x.VRdc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // VRd starts as the pryout resistance and is null when Vcp_x is null. It is
                // lowered to VRdc_x90 only when both sub-proofs exist. So a present Vc90_x with a
                // null Vcp_x still prints N/A in column 5.
                Pointload VRd = proofConcrete.Vcp_x?.VRd_cp_x;
                if (proofConcrete.Vc90_x != null && VRd != null && VRd > proofConcrete.Vc90_x.VRdc_x90)
                    VRd = proofConcrete.Vc90_x.VRdc_x90;

                tab.Cells[0, 5].Content = new ValueCell(VRd != null ? VRd.ToString(_pointloadUnit, _mainPointloadUnitFormat) : "N/A", PageFrame.Font);

                // Beta_V is the larger of the two sub-proof Betas, where a missing one counts as
                // 0. For example, a null Vcp_x and a Vc90_x.Beta of 0.30 give 0.30. A final 0
                // prints N/A.
                double Beta_V = proofConcrete.Vcp_x != null ? proofConcrete.Vcp_x.Beta : 0;
                Beta_V = proofConcrete.Vc90_x != null && proofConcrete.Vc90_x.Beta > Beta_V ? proofConcrete.Vc90_x.Beta : Beta_V;

                tab.Cells[0, 6].Content = new FormatCell((Beta_V > 0 ? GetStressText(Beta_V) : "N/A"), PageFrame.Font);
            }
            tab.Draw(g, PageFrame);

            // The linear form is used only when the exponent-1 sum is a number and its utilization
            // is below that of the 1.5 form. For example, utilizations of 0.70 (exp 1) and 0.80
            // (exp 1.5) select the linear table, while a NaN sum selects the 1.5 table. The two
            // blocks below test opposite conditions, so exactly one of them is drawn.
            Boolean useBetaCheck1 = !double.IsNaN(proofConcrete.Beta_comp_c11_HAL_Exp_1) && proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_1 < proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_15;

            if (!useBetaCheck1)
            {
                PageFrame.Row--;
                CheckPagination(5);

                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;

                StringFormat sf = new StringFormat()
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near,
                };

                // The utilization, not the raw sum, is compared with MaxStressUtilization. The
                // result decides whether cells 2 and 6 go through GetStressText or are printed
                // plainly with "0.00".
                Boolean Check15 = proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_15 > ProgramProperties.MaxStressUtilization;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // In the sum tables, column 2 carries the formula, column 4 the comparison
                    // sign, column 5 the limit and column 6 β. Columns 0, 1 and 3 stay empty.
                    tab.HeaderCells[2].Content = new LaTeXCell($"\\left(\\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}\\right)^{{1.5}}+\\left(\\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,y}}}}\\right)^{{1.5}}+\\left(\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x,90^{{\\circ}}}}}}\\right)^{{1.5}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[6].Content = new LaTeXCell("\\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;

                    tab.Cells[0, 2].Content = new FormatCell(Check15 ? GetStressText(proofConcrete.Beta_comp_c11_HAL_Exp_15) : proofConcrete.Beta_comp_c11_HAL_Exp_15.ToString("0.00"), PageFrame.Font);
                    // The sign compares the 1.5-power sum with MaxStressUtilization itself, the
                    // same limit that column 5 prints as 1.0.
                    tab.Cells[0, 4].Content = new ValueCell(getCompareSign(proofConcrete.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                    tab.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);
                    tab.Cells[0, 6].Content = new FormatCell(Check15 ? GetStressText(proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_15) : proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_15.ToString("0.00"), PageFrame.Font);
                }
                tab.Draw(g, PageFrame);
            }

            if (useBetaCheck1)
            {
                PageFrame.Row--;
                CheckPagination(5);

                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;

                // As in the 1.5 form, the flag is based on the utilization against the unscaled
                // MaxStressUtilization.
                Boolean Check12 = proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_1 > ProgramProperties.MaxStressUtilization;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[2].Content = new LaTeXCell($"\\left(\\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}\\right)+\\left(\\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,y}}}}\\right)+\\left(\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x,90^{{\\circ}}}}}}\\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new ValueCell(1.2.ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[6].Content = new LaTeXCell("\\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;

                    // For the linear form the limit is scaled by 1.20. For example, a
                    // MaxStressUtilization of 1.0 gives 1.2, so a sum of 1.10 still compares as
                    // within the limit. Only the sum cell and the sign use the scaled limit; the
                    // utilization in column 6 uses GetStressText's one-argument form.
                    tab.Cells[0, 2].Content = new FormatCell(Check12 ? GetStressText(proofConcrete.Beta_comp_c11_HAL_Exp_1, ProgramProperties.MaxStressUtilization * 1.20) : proofConcrete.Beta_comp_c11_HAL_Exp_1.ToString("0.00"), PageFrame.Font);
                    tab.Cells[0, 4].Content = new ValueCell(getCompareSign(proofConcrete.Beta_comp_c11_HAL_Exp_1, ProgramProperties.MaxStressUtilization * 1.20), PageFrame.Font);
                    tab.Cells[0, 5].Content = new ValueCell(1.20.ToString("N1"), PageFrame.Font);
                    tab.Cells[0, 6].Content = new FormatCell(Check12 ? GetStressText(proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_1) : proofConcrete.Utilization_Beta_comp_c11_HAL_Exp_1.ToString("0.00"), PageFrame.Font);
                }
                tab.Draw(g, PageFrame);
            }

            // With neither edge c21 nor c22, the method ends after the c11 group.
            if (!proofConcrete.ShearAnchorProof.HasEdgeC21 && !proofConcrete.ShearAnchorProof.HasEdgeC22)
                return;

            // C21 is chosen when only c21 exists, or when both exist and c21's utilization is at
            // least c22's, so ties go to c21. C22 is chosen otherwise when c22 exists. Because the
            // return above guarantees at least one edge, exactly one of the two flags is true from
            // here on.
            Boolean C21 = proofConcrete.ShearAnchorProof.HasEdgeC21 && !proofConcrete.ShearAnchorProof.HasEdgeC22 ||
                proofConcrete.ShearAnchorProof.HasEdgeC21 && proofConcrete.ShearAnchorProof.HasEdgeC22 && proofConcrete.Utilization_Beta_comp_c21_HAL >= proofConcrete.Utilization_Beta_comp_c22_HAL;
            Boolean C22 = proofConcrete.ShearAnchorProof.HasEdgeC22 && !C21;

            // The label for the second group depends on HasEdgeC11, not on C21 or C22. Without a
            // c11 edge, the second group is printed without a label.
            if (proofConcrete.ShearAnchorProof.HasEdgeC11)
            {
                CheckPagination(6);

                PageFrame.OutTextRowf(g, ResultResource.Edge + " " + V("c", (C21 ? "21" : "22")));
                PageFrame.OutTextRow();
            }

            PageFrame.Row--;
            CheckPagination(5);

            tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // In this group the concrete edge resistance in y is the 90° value from
                // ShearParallelToEdgeAnchorProof, not the VRd_c of the first group.
                tab.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,y,90^{{\\circ}}}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,y}}}}{{ V_{{Rd,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int col = 0; col < tab.Colums; col++)
                    tab.Cells[0, col].IsDrawCellFrame = false;

                tab.Cells[0, 0].Content = new ValueCell(proofConcrete.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(proofConcrete.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // A null parallel-to-edge proof prints N/A here, and then VRd falls back to VRd_cp
                // alone.
                tab.Cells[0, 2].Content = new ValueCell(proofConcrete.ShearParallelToEdgeAnchorProof == null ? "N/A" : proofConcrete.ShearParallelToEdgeAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // VRd is VRd_cp when no parallel-edge proof exists; otherwise it is the smaller of
                // VRd_cp and that proof's VRd_c.
                Pointload VRd = proofConcrete.ShearParallelToEdgeAnchorProof == null || (proofConcrete.ShearAnchorProof.VRd_cp < proofConcrete.ShearParallelToEdgeAnchorProof.VRd_c)
                    ? proofConcrete.ShearAnchorProof.VRd_cp : proofConcrete.ShearParallelToEdgeAnchorProof.VRd_c;

                tab.Cells[0, 5].Content = new ValueCell(VRd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // Beta_V follows the same pattern, taking the larger Beta, or Beta_V_cp alone when
                // the parallel-edge proof is null.
                double Beta_V = proofConcrete.ShearParallelToEdgeAnchorProof == null || (proofConcrete.ShearAnchorProof.Beta_V_cp > proofConcrete.ShearParallelToEdgeAnchorProof.Beta_V_c)
                     ? proofConcrete.ShearAnchorProof.Beta_V_cp : proofConcrete.ShearParallelToEdgeAnchorProof.Beta_V_c;

                tab.Cells[0, 6].Content = new FormatCell(GetStressText(Beta_V), PageFrame.Font);
            }
            tab.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tab.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int col = 0; col < tab.Colums; col++)
                    tab.Cells[0, col].IsDrawCellFrame = false;

                tab.Cells[0, 0].Content = new ValueCell(proofConcrete.Vcp_x == null ? "N/A" : proofConcrete.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(proofConcrete.Vcp_x == null ? "N/A" : proofConcrete.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The x-direction concrete value here comes from Vc_x (VRd_c_xx), where the c11
                // group used Vc90_x.
                tab.Cells[0, 2].Content = new ValueCell(proofConcrete.Vc_x == null ? "N/A" : proofConcrete.Vc_x.VRd_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                // This follows the same minimum rule as the c11 x table. A null Vcp_x leaves VRd
                // null and prints N/A, even when Vc_x is present.
                Pointload VRd = proofConcrete.Vcp_x?.VRd_cp_x;
                if (proofConcrete.Vc_x != null && VRd != null && VRd > proofConcrete.Vc_x.VRd_c_xx)
                    VRd = proofConcrete.Vc_x.VRd_c_xx;

                tab.Cells[0, 5].Content = new ValueCell(VRd != null ? VRd.ToString(_pointloadUnit, _mainPointloadUnitFormat) : "N/A", PageFrame.Font);

                double Beta_V = proofConcrete.Vcp_x != null ? proofConcrete.Vcp_x.Beta : 0;
                Beta_V = proofConcrete.Vc_x != null && proofConcrete.Vc_x.Beta > Beta_V ? proofConcrete.Vc_x.Beta : Beta_V;

                tab.Cells[0, 6].Content = new FormatCell((Beta_V > 0 ? GetStressText(Beta_V) : "N/A"), PageFrame.Font);
            }
            tab.Draw(g, PageFrame);

            // The form is chosen per selected edge. Only the sums of the edge flagged by C21 or
            // C22 are compared, using the same NaN and lower-utilization rule as for c11.
            Boolean useBetaCheck21 = (C21 && !double.IsNaN(proofConcrete.Beta_comp_c21_HAL_Exp_1) && proofConcrete.Utilization_Beta_comp_c21_HAL_Exp_1 < proofConcrete.Utilization_Beta_comp_c21_HAL_Exp_15) ||
                (C22 && !double.IsNaN(proofConcrete.Beta_comp_c22_HAL_Exp_1) && proofConcrete.Utilization_Beta_comp_c22_HAL_Exp_1 < proofConcrete.Utilization_Beta_comp_c22_HAL_Exp_15);

            if (!useBetaCheck21)
            {
                PageFrame.Row--;
                CheckPagination(5);

                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;

                StringFormat sf = new StringFormat()
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near,
                };

                // Only the utilization of the selected edge's 1.5-power sum is tested against
                // MaxStressUtilization.
                Boolean Check15 = (C21 && proofConcrete.Utilization_Beta_comp_c21_HAL_Exp_15 > ProgramProperties.MaxStressUtilization) ||
                    (C22 && proofConcrete.Utilization_Beta_comp_c22_HAL_Exp_15 > ProgramProperties.MaxStressUtilization);

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[2].Content = new LaTeXCell($"\\left(\\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}\\right)^{{1.5}}+\\left(\\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,y,90^{{\\circ}}}}}}\\right)^{{1.5}}+\\left(\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x}}}}\\right)^{{1.5}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[6].Content = new LaTeXCell("\\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;

                    // The sum and its utilization are both read from the same selected edge, so
                    // columns 2, 4 and 6 describe one edge.
                    Double Beta_comp_Exp_15 = C21 ? proofConcrete.Beta_comp_c21_HAL_Exp_15 : proofConcrete.Beta_comp_c22_HAL_Exp_15;
                    tab.Cells[0, 2].Content = new FormatCell(Check15 ? GetStressText(Beta_comp_Exp_15) : Beta_comp_Exp_15.ToString("0.00"), PageFrame.Font);
                    tab.Cells[0, 4].Content = new ValueCell(getCompareSign(Beta_comp_Exp_15, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                    tab.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);

                    Double Utilization_Beta_comp_Exp_15 = C21 ? proofConcrete.Utilization_Beta_comp_c21_HAL_Exp_15 : proofConcrete.Utilization_Beta_comp_c22_HAL_Exp_15;
                    tab.Cells[0, 6].Content = new FormatCell(Check15 ? GetStressText(Utilization_Beta_comp_Exp_15) : Utilization_Beta_comp_Exp_15.ToString("0.00"), PageFrame.Font);
                }
                tab.Draw(g, PageFrame);
            }

            if (useBetaCheck21)
            {
                PageFrame.Row--;
                CheckPagination(5);

                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;

                StringFormat sf = new StringFormat()
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near,
                };

                // Only the selected edge's linear-form utilization is tested, again against the
                // unscaled MaxStressUtilization.
                Boolean Check12 = (C21 && proofConcrete.Utilization_Beta_comp_c21_HAL_Exp_1 > ProgramProperties.MaxStressUtilization) ||
                    (C22 && proofConcrete.Utilization_Beta_comp_c22_HAL_Exp_1 > ProgramProperties.MaxStressUtilization);

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[2].Content = new LaTeXCell($"\\left(\\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}\\right)+\\left(\\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,y,90^{{\\circ}}}}}}\\right)+\\left(\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x}}}}\\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new ValueCell(1.20.ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[6].Content = new LaTeXCell("\\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;

                    // As in the c11 linear table, the sum and the sign use MaxStressUtilization *
                    // 1.20, while column 5 prints the limit as 1.2.
                    Double Beta_comp_Exp_1 = C21 ? proofConcrete.Beta_comp_c21_HAL_Exp_1 : proofConcrete.Beta_comp_c22_HAL_Exp_1;
                    tab.Cells[0, 2].Content = new FormatCell(Check12 ? GetStressText(Beta_comp_Exp_1, ProgramProperties.MaxStressUtilization * 1.20) : Beta_comp_Exp_1.ToString("0.00"), PageFrame.Font);
                    tab.Cells[0, 4].Content = new ValueCell(getCompareSign(Beta_comp_Exp_1, ProgramProperties.MaxStressUtilization * 1.20), PageFrame.Font);
                    tab.Cells[0, 5].Content = new ValueCell(1.20.ToString("N1"), PageFrame.Font);

                    Double Utilization_Beta_comp_Exp_1 = C21 ? proofConcrete.Utilization_Beta_comp_c21_HAL_Exp_1 : proofConcrete.Utilization_Beta_comp_c22_HAL_Exp_1;
                    tab.Cells[0, 6].Content = new FormatCell(Check12 ? GetStressText(Utilization_Beta_comp_Exp_1) : Utilization_Beta_comp_Exp_1.ToString("0.00"), PageFrame.Font);
                }
                tab.Draw(g, PageFrame);
            }
        }
    }
}
