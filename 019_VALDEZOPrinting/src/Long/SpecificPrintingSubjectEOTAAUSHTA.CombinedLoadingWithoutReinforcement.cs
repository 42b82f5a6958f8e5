/*
 * Prints the combined tension and shear verification for the most heavily loaded anchor of the
 * selected rail. It writes a heading with the clause reference, the load position and the two
 * interaction inequalities, then draws a series of seven-column tables through PageFrame: tension
 * resistances, shear in y, shear in x, and one interaction check for the c11 case. When edge c21
 * or c22 exists, it repeats the shear and interaction tables for whichever of those edges has the
 * higher utilization. Every table is built only after CheckPagination and a one-row step back of
 * PageFrame.Row, and it is drawn before the next one starts, so the shared row cursor sets the
 * order of output.
 */
using System;
using System.Drawing;
using FentaVan.Printing.Table;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using SellaVia.Measurement;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
        /// <summary>
        /// Writes its output straight into PageFrame at the current row and returns nothing. It
        /// returns early, with nothing printed, when the governing anchor has no
        /// combined-interaction result. It also stops after the c11 group when neither edge c21 nor
        /// edge c22 is present.
        /// </summary>
        protected void PrintCombinedLoading_Without_Reinforcement(Graphics g)
        {
            const string AS_CLAUSE = "AS 5216, Clause 8.2.2";
            // The rail proof is cast to the EOTA proof interface to reach the anchor totals.
            // MaxLoadedAnchor is the single anchor whose values fill every table below.
            var maxAnchor = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
            // Without an interaction result there is nothing to report, so the whole section,
            // heading included, is skipped.
            if (maxAnchor.Nc_p_sp_Vc_cp_Interaction == null) return;
            // Subtracting 2 * 1 matches the table width of ClientBound.Width - 2 used for every
            // table below. Each of the seven columns takes 14 % of that width, so 98 % is used.
            // For example, a width of 180 gives clientWidth 178 and columns of 24.92 each, which
            // leaves about 3.56 unused.
            var clientWidth = PageFrame.ClientBound.Width - 2 * 1;
            var colums = new[] { 0.14 * clientWidth, 0.14 * clientWidth, 0.14 * clientWidth, 0.14 * clientWidth, 0.14 * clientWidth, 0.14 * clientWidth, 0.14 * clientWidth };
            // The cast uses "as", so the code relies on the interaction proof being an
            // IAnchorProofEOTA. eota_concrete, read next, is the source for every table value in
            // the method.
            var proof = maxAnchor.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA;
            var eota_concrete = proof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete;

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"));
            // The leading TAB tag sets the x position for the clause text at ClientBound.Width
            // minus distanceToRightEdge, so the reference is printed on its own row near the right
            // edge.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - this.distanceToRightEdge}/>{AS_CLAUSE}");

            // The load position is the x of the first point load plus the proof's dx offset, both
            // read in _linearUnit and wrapped back into a Linear. For example, x = 100 and dx = 25
            // give 125 in that unit. The code reads Pointloads[0], so at least one point load must
            // exist.
            var Ed_a_x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.dx.get_Value(_linearUnit), _linearUnit);

            // Index is zero-based and is shown one-based. The trailing flag is true only when the
            // combined Beta is strictly below MaxStressUtilization.
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {maxAnchor.Nc_p_sp_Vc_cp_Interaction.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {Ed_a_x.ToString(_linearUnit)}", eota_concrete.Beta < ProgramProperties.MaxStressUtilization);
            // The test is strictly greater than, so a Beta exactly equal to the limit prints no
            // red warning. At that value the flag on the row above is also false.
            if (eota_concrete.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }
            // Keeps each formula together with the row before it, so an inequality does not start
            // alone at the bottom of a page.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"\left(\frac{N^\star_a }{\phi_i N_{R,i}}\right)^{1,5} + \left(\frac{V^\star_{a, y} }{\phi_i V_{Rk, y, i}}\right)^{1,5} + \left(\frac{V^\star_{a, x} }{\phi_i V_{Rk, x,i}}\right)^{1,5} \le 1");

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRow(g, $"{ResultResource.Or}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"\left(\frac{N^\star_a }{\phi_i N_{Rk,i}}\right) + \left(\frac{V^\star_{a, y} }{\phi_i V_{Rk, y,i}}\right) + \left(\frac{V^\star_{a, x} }{\phi_i V_{Rk, x,i}}\right) \le 1,2");

            // Five rows are reserved before the table so its header and body are not split across
            // a page break.
            CheckPagination(5);
            // The table starts 1.5 units above the current Y, has one body row, and shares the
            // column widths computed above. This construction is repeated identically for every
            // later table.
            Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
            // Frames around the whole header row are switched off. Each header cell later gets
            // only a bottom frame through FrameCell, which draws a rule under the header.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Cell contents are assigned only when the current row lies on the page PageFrame is
            // printing. Otherwise the table is drawn with empty cells. Every table in this method
            // uses the same guard.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N^\\star_a {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Mc}}N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\phi_{{Mc}}N_{{Rk,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"\\phi_{{Mc}}N_{{Rk,sp}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\phi_{{Mc}}N_{{Rk,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Mc}}N_{{Rk}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\frac{N^\star_a}{\phi_{Mc}N_{Rk}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Body cells get no frame, so only the bottom rules of the header remain visible.
                for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                table.Cells[0, 0].Content = new ValueCell(eota_concrete.TensionAnchorProof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(eota_concrete.TensionAnchorProof.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(eota_concrete.TensionAnchorProof.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The splitting resistance is optional, and a missing Nsp result is shown as N/A
                // rather than a value.
                table.Cells[0, 3].Content = new ValueCell(eota_concrete.TensionAnchorProof.Nsp == null ? "N/A" : eota_concrete.TensionAnchorProof.Nsp.NRd_sp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The cb column has four outcomes. With no Ncb result it shows N/A. When both edge
                // components c1 and c2 have a non-NaN basic value it shows the smaller design
                // value. When only one is valid it shows that one. When both are NaN the cell is
                // left empty.
                if (eota_concrete.TensionAnchorProof?.Ncb == null)
                {
                    table.Cells[0, 4].Content = new ValueCell("N/A", PageFrame.Font);
                }
                else if (!double.IsNaN(eota_concrete.TensionAnchorProof.Ncb.N0Rk_cb_c1.ValueSI) && !double.IsNaN(eota_concrete.TensionAnchorProof.Ncb.N0Rk_cb_c2.ValueSI))
                {
                    table.Cells[0, 4].Content = new ValueCell($"{Math.Min(eota_concrete.TensionAnchorProof.Ncb.NRd_cb_c1.get_Value(_pointloadUnit), eota_concrete.TensionAnchorProof.Ncb.NRd_cb_c2.get_Value(_pointloadUnit)):0.00}", PageFrame.Font);
                }
                else if (!double.IsNaN(eota_concrete.TensionAnchorProof.Ncb.N0Rk_cb_c1.ValueSI))
                {
                    table.Cells[0, 4].Content = new ValueCell($"{eota_concrete.TensionAnchorProof.Ncb.NRd_cb_c1.get_Value(_pointloadUnit):0.00}", PageFrame.Font);
                }
                else if (!double.IsNaN(eota_concrete.TensionAnchorProof.Ncb.N0Rk_cb_c2.ValueSI))
                {
                    table.Cells[0, 4].Content = new ValueCell($"{eota_concrete.TensionAnchorProof.Ncb.NRd_cb_c2.get_Value(_pointloadUnit):0.00}", PageFrame.Font);
                }
                // The governing resistance is the smallest of NRd_p, NRd_c and, when present,
                // NRd_sp. The cb value shown in column 4 takes no part in it. For example, NRd_c =
                // 20, NRd_p = 15 and NRd_sp = 18 give 15.
                var NRd_c0 = eota_concrete.TensionAnchorProof.NRd_p < eota_concrete.TensionAnchorProof.NRd_c ? eota_concrete.TensionAnchorProof.NRd_p : eota_concrete.TensionAnchorProof.NRd_c;
                if (eota_concrete.TensionAnchorProof.Nsp != null && eota_concrete.TensionAnchorProof.Nsp.NRd_sp < NRd_c0) NRd_c0 = eota_concrete.TensionAnchorProof.Nsp.NRd_sp;
                table.Cells[0, 5].Content = new ValueCell(NRd_c0.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                // The ratio column shows the largest of the pull-out, cone and, when present,
                // splitting utilizations. For example, 0.42, 0.55 and 0.61 give 0.61. The cell is
                // formatted through GetStressText.
                var beta_N_c0 = (eota_concrete.TensionAnchorProof.Beta_N_p > eota_concrete.TensionAnchorProof.Beta_N_c ? eota_concrete.TensionAnchorProof.Beta_N_p : eota_concrete.TensionAnchorProof.Beta_N_c);
                if (eota_concrete.TensionAnchorProof.Nsp != null && eota_concrete.TensionAnchorProof.Nsp.Beta > beta_N_c0) beta_N_c0 = (eota_concrete.TensionAnchorProof.Nsp.Beta);
                table.Cells[0, 6].Content = new FormatCell(GetStressText(beta_N_c0), PageFrame.Font);

            }
            // Drawing advances PageFrame past the table, so the next output starts below it.
            table.Draw(g, PageFrame);
            // The edge label is printed only when edge c11 exists. The tables that follow are
            // drawn in either case.
            if (eota_concrete.ShearAnchorProof.HasEdgeC11)
            {
                CheckPagination(6);
                PageFrame.OutTextRowf(g, $"{ResultResource.Edge} {V("c", "11")}");
                PageFrame.OutTextRow(false);
            }

            // Steps the row cursor back by one before the pagination check. The next table's top,
            // Current.Y - 1.5, then sits one row higher, directly under the previous output. Each
            // later table repeats this step.
            PageFrame.Row--;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V^\\star_{{a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 3 and 4 stay blank in the shear tables because shear has only two
                // failure modes to list, against four in the tension table.
                table.HeaderCells[3].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\frac{V^\star_{a,y}}{\phi_{Mc} V_{Rk,y}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                table.Cells[0, 0].Content = new ValueCell(eota_concrete.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(eota_concrete.ShearAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The pry-out resistance prints as N/A when Beta_V_c is below 0.0001, meaning the
                // edge utilization is effectively zero.
                table.Cells[0, 2].Content = new ValueCell(eota_concrete.ShearAnchorProof.Beta_V_c < 0.0001 ? "N/A" : eota_concrete.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // With a supplementary-reinforcement result present, the governing shear
                // resistance is always VRd_cp. Otherwise it is the smaller of VRd_cp and VRd_c.
                // For example, VRd_cp = 30 and VRd_c = 22 without reinforcement give 22.
                var VRd_c0 = eota_concrete.ShearAnchorProof.SupplementaryReinforcement != null || eota_concrete.ShearAnchorProof.VRd_cp < eota_concrete.ShearAnchorProof.VRd_c ? eota_concrete.ShearAnchorProof.VRd_cp : eota_concrete.ShearAnchorProof.VRd_c;
                table.Cells[0, 5].Content = new ValueCell(VRd_c0.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                // The ratio follows the same rule as the resistance above: Beta_V_cp when
                // reinforcement is present, otherwise the larger of the two betas. This keeps the
                // ratio consistent with the resistance shown in column 5.
                var beta_V_c0 = eota_concrete.ShearAnchorProof.SupplementaryReinforcement != null || eota_concrete.ShearAnchorProof.Beta_V_cp > eota_concrete.ShearAnchorProof.Beta_V_c ? eota_concrete.ShearAnchorProof.Beta_V_cp : eota_concrete.ShearAnchorProof.Beta_V_c;
                table.Cells[0, 6].Content = new FormatCell(GetStressText(beta_V_c0), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V^\\star_{{a,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\frac{V^\star_{a,x}}{\phi_{Mc}V_{Rk,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                // All x-direction values depend on the optional Vcp_x and Vc90_x results. Each one
                // missing turns its own cells into N/A. Columns 1 and 2 are assigned out of order,
                // but each goes to its own fixed index.
                table.Cells[0, 0].Content = new ValueCell(eota_concrete.Vcp_x == null ? "N/A" : eota_concrete.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(eota_concrete.Vcp_x == null ? "N/A" : eota_concrete.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(eota_concrete.Vc90_x == null ? "N/A" : eota_concrete.Vc90_x.VRdc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                // The governing x resistance starts from VRd_cp_x and is lowered to VRdc_x90 when
                // that is smaller. If Vcp_x is missing, column 5 shows N/A even when Vc90_x has a
                // value.
                Pointload VRdc_x90 = eota_concrete.Vcp_x != null ? eota_concrete.Vcp_x.VRd_cp_x : null;
                if (eota_concrete.Vc90_x != null && VRdc_x90 != null && VRdc_x90 > eota_concrete.Vc90_x.VRdc_x90)
                    VRdc_x90 = eota_concrete.Vc90_x.VRdc_x90;

                table.Cells[0, 5].Content = new ValueCell(VRdc_x90 != null ? VRdc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat, false) : "N/A", PageFrame.Font);

                // The ratio is the larger of the two x betas, with a missing result counted as 0.
                // If both are missing or both are zero, the value is not positive and the cell
                // shows N/A.
                double beta_Vx = eota_concrete.Vcp_x != null ? eota_concrete.Vcp_x.Beta : 0;
                beta_Vx = eota_concrete.Vc90_x != null && eota_concrete.Vc90_x.Beta > beta_Vx ? eota_concrete.Vc90_x.Beta : beta_Vx;

                table.Cells[0, 6].Content = new FormatCell(beta_Vx > 0 ? GetStressText(beta_Vx) : "N/A", PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            // Chooses the interaction form shown for c11. The linear form with limit 1.2 is shown
            // only when its beta is a number and its utilization is strictly lower than that of
            // the 1.5-power form. For example, utilizations of 0.80 linear and 0.85 power select
            // the linear table. A NaN linear beta, or equal utilizations, select the 1.5-power
            // table.
            var VRd_c0x1 = !double.IsNaN(eota_concrete.Beta_comp_c11_HAL_Exp_1) && eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_1 < eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_15;
            if (!VRd_c0x1)
            {
                PageFrame.Row--;
                CheckPagination(5);
                table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;

                // Failure is judged on the utilization, not on the raw sum. When it is exceeded,
                // the value cells switch from plain 0.00 formatting to GetStressText.
                var isFailed = eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_15 > ProgramProperties.MaxStressUtilization;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    table.HeaderCells[0].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\left(\frac{N^\star_a}{\phi_i N_{Rk,i}}\right)^{1.5}+\left(\frac{V^\star_{a,y}}{\phi_i V_{Rk,y,i}}\right)^{1.5}+\left(\frac{V^\star_{a,x}}{\phi_i V_{Rk,x,i}}\right)^{1.5}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The limit is printed both in the header and in the body row, as 1.0
                    // formatted with N1.
                    table.HeaderCells[5].Content = new ValueCell((1).ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[6].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                    // Column 2 holds the raw interaction sum, column 4 the comparison sign against
                    // MaxStressUtilization, and column 6 the utilization β.
                    table.Cells[0, 2].Content = new FormatCell(isFailed == false ? eota_concrete.Beta_comp_c11_HAL_Exp_15.ToString("0.00") : GetStressText(eota_concrete.Beta_comp_c11_HAL_Exp_15), PageFrame.Font);
                    table.Cells[0, 4].Content = new ValueCell(getCompareSign(eota_concrete.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                    table.Cells[0, 5].Content = new ValueCell((1).ToString("N1"), PageFrame.Font);
                    table.Cells[0, 6].Content = new FormatCell(isFailed == false ? eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_15.ToString("0.00") : GetStressText(eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_15), PageFrame.Font);
                }

                table.Draw(g, PageFrame);
            }

            if (VRd_c0x1)
            {
                PageFrame.Row--;
                CheckPagination(5);
                table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;

                // Failure is judged on the utilization of the linear form against the plain
                // MaxStressUtilization, while the sign and the formatted sum below compare the raw
                // sum with 1.2 times that limit.
                var isFailed = eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_1 > ProgramProperties.MaxStressUtilization;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    table.HeaderCells[0].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\left(\frac{N^\star_a}{\phi_i N_{Rk,i}}\right)+\left(\frac{V^\star_{a,y}}{\phi_i V_{Rk,y,i}}\right)+\left(\frac{V^\star_{a,x}}{\phi_i V_{Rk,x,i}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[5].Content = new ValueCell((1.2).ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[6].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                    // GetStressText receives the scaled limit MaxStressUtilization * 1.2 here, so
                    // the sum is judged against 1.2 instead of 1. For example, with a limit of 1.0
                    // a sum of 1.15 still falls within it.
                    table.Cells[0, 2].Content = new FormatCell(isFailed == false ? eota_concrete.Beta_comp_c11_HAL_Exp_1.ToString("0.00") : GetStressText(eota_concrete.Beta_comp_c11_HAL_Exp_1, ProgramProperties.MaxStressUtilization * 1.2), PageFrame.Font);
                    table.Cells[0, 4].Content = new ValueCell(getCompareSign(eota_concrete.Beta_comp_c11_HAL_Exp_1, ProgramProperties.MaxStressUtilization * 1.2), PageFrame.Font);
                    table.Cells[0, 5].Content = new ValueCell((1.2).ToString("N1"), PageFrame.Font);
                    table.Cells[0, 6].Content = new FormatCell(isFailed == false ? eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_1.ToString("0.00") : GetStressText(eota_concrete.Utilization_Beta_comp_c11_HAL_Exp_1), PageFrame.Font);
                }

                table.Draw(g, PageFrame);
            }

            // With no c21 and no c22 edge, the section ends after the c11 group.
            if (!eota_concrete.ShearAnchorProof.HasEdgeC21 && !eota_concrete.ShearAnchorProof.HasEdgeC22)
                return;

            // Picks the edge group to report. c21 is chosen when it is the only edge present, or
            // when both are present and its utilization is at least that of c22, so a tie goes to
            // c21. For example, utilizations of 0.7 for c21 and 0.9 for c22 select c22.
            var middleMaxUtilizationIsC21 = eota_concrete.ShearAnchorProof.HasEdgeC21 && !eota_concrete.ShearAnchorProof.HasEdgeC22 || eota_concrete.ShearAnchorProof.HasEdgeC21 && eota_concrete.ShearAnchorProof.HasEdgeC22 && eota_concrete.Utilization_Beta_comp_c21_HAL >= eota_concrete.Utilization_Beta_comp_c22_HAL;
            // This flag and the previous one are mutually exclusive. At least one of them is true,
            // because the early return above guarantees that one of the edges exists.
            var middleMaxUtilizationIsC22 = eota_concrete.ShearAnchorProof.HasEdgeC22 && !middleMaxUtilizationIsC21;

            // The c21/c22 label is printed only when edge c11 also exists, mirroring the c11 label
            // above.
            if (eota_concrete.ShearAnchorProof.HasEdgeC11)
            {
                CheckPagination(6);
                PageFrame.OutTextRowf(g, $"{ResultResource.Edge} {V("c", middleMaxUtilizationIsC21 ? "21" : "22")}");
                PageFrame.OutTextRow(false);
            }

            PageFrame.Row--;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V^\\star_{{a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\frac{V^\star_{a,y}}{\phi_{ Mc } V_{Rk,y}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                table.Cells[0, 0].Content = new ValueCell(eota_concrete.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The pry-out resistance here is printed without the N/A check used in the c11
                // shear table.
                table.Cells[0, 2].Content = new ValueCell(eota_concrete.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The concrete-edge column uses the result for shear parallel to the edge. It
                // shows N/A when that result is missing.
                table.Cells[0, 1].Content = new ValueCell(eota_concrete.ShearParallelToEdgeAnchorProof == null ? "N/A" : eota_concrete.ShearParallelToEdgeAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                // The governing y resistance is VRd_cp when there is no parallel-edge result,
                // otherwise the smaller of VRd_cp and the parallel-edge VRd_c. For example, 30 and
                // 18 give 18.
                Pointload VRd_c0y = eota_concrete.ShearParallelToEdgeAnchorProof == null || eota_concrete.ShearAnchorProof.VRd_cp < eota_concrete.ShearParallelToEdgeAnchorProof.VRd_c ? eota_concrete.ShearAnchorProof.VRd_cp : eota_concrete.ShearParallelToEdgeAnchorProof.VRd_c;
                table.Cells[0, 5].Content = new ValueCell(VRd_c0y.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                // The ratio is Beta_V_cp when there is no parallel-edge result, otherwise the
                // larger of Beta_V_cp and the parallel-edge Beta_V_c.
                var beta_V_c0y = eota_concrete.ShearParallelToEdgeAnchorProof == null || eota_concrete.ShearAnchorProof.Beta_V_cp > eota_concrete.ShearParallelToEdgeAnchorProof.Beta_V_c ? eota_concrete.ShearAnchorProof.Beta_V_cp : eota_concrete.ShearParallelToEdgeAnchorProof.Beta_V_c;
                table.Cells[0, 6].Content = new FormatCell(GetStressText(beta_V_c0y), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V^\\star_{{a,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Mc}}V_{{Rk,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\frac{V^\star_{a,x}}{\phi_{Mc}V_{Rk,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                table.Cells[0, 0].Content = new ValueCell(eota_concrete.Vcp_x == null ? "N/A" : eota_concrete.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(eota_concrete.Vcp_x == null ? "N/A" : eota_concrete.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // This table matches the earlier x table but takes its concrete-edge resistance
                // from Vc_x instead of Vc90_x, for both column 1 and the minimum in column 5.
                table.Cells[0, 1].Content = new ValueCell(eota_concrete.Vc_x == null ? "N/A" : eota_concrete.Vc_x.VRd_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                // As in the c11 x table, a missing Vcp_x gives N/A in column 5 even when Vc_x has
                // a value.
                Pointload VRd_c0x = eota_concrete.Vcp_x != null ? eota_concrete.Vcp_x.VRd_cp_x : null;
                if (eota_concrete.Vc_x != null && VRd_c0x != null && VRd_c0x > eota_concrete.Vc_x.VRd_c_xx)
                    VRd_c0x = eota_concrete.Vc_x.VRd_c_xx;

                table.Cells[0, 5].Content = new ValueCell(VRd_c0x != null ? VRd_c0x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false) : "N/A", PageFrame.Font);

                // The ratio is the larger of the Vcp_x and Vc_x betas, with a missing one counted
                // as 0. A result that is not positive prints N/A.
                double beta_Vxx = eota_concrete.Vcp_x != null ? eota_concrete.Vcp_x.Beta : 0;
                beta_Vxx = eota_concrete.Vc_x != null && eota_concrete.Vc_x.Beta > beta_Vxx ? eota_concrete.Vc_x.Beta : beta_Vxx;

                table.Cells[0, 6].Content = new FormatCell(beta_Vxx > 0 ? GetStressText(beta_Vxx) : "N/A", PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            var VRd_c0y1 = middleMaxUtilizationIsC21 && !double.IsNaN(eota_concrete.Beta_comp_c21_HAL_Exp_1) && eota_concrete.Utilization_Beta_comp_c21_HAL_Exp_1 < eota_concrete.Utilization_Beta_comp_c21_HAL_Exp_15 || middleMaxUtilizationIsC22 && !double.IsNaN(eota_concrete.Beta_comp_c22_HAL_Exp_1) && eota_concrete.Utilization_Beta_comp_c22_HAL_Exp_1 < eota_concrete.Utilization_Beta_comp_c22_HAL_Exp_15;
            if (!VRd_c0y1)
            {
                PageFrame.Row--;
                CheckPagination(5);
                table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                // The failure flag reads the 1.5-power utilization of the chosen edge only.
                var isFailed = middleMaxUtilizationIsC21 && eota_concrete.Utilization_Beta_comp_c21_HAL_Exp_15 > ProgramProperties.MaxStressUtilization || middleMaxUtilizationIsC22 && eota_concrete.Utilization_Beta_comp_c22_HAL_Exp_15 > ProgramProperties.MaxStressUtilization;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    table.HeaderCells[0].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\left(\frac{N^\star_a}{\phi_i N_{Rk,i}}\right)^{1.5}+\left(\frac{V^\star_{a,y}}{\phi_{i}V_{Rk,y,i}}\right)^{1.5}+\left(\frac{V^\star_{a,x}}{\phi_i V_{Rk,x,i}}\right)^{1.5}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[5].Content = new ValueCell((1.0).ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[6].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                    // The local variable is reused, first for the raw sum of the chosen edge and
                    // later for its utilization. Both are doubles formatted the same way.
                    var text = middleMaxUtilizationIsC21 ? eota_concrete.Beta_comp_c21_HAL_Exp_15 : eota_concrete.Beta_comp_c22_HAL_Exp_15;
                    table.Cells[0, 2].Content = new FormatCell(isFailed == false ? text.ToString("0.00") : GetStressText(text), PageFrame.Font);
                    table.Cells[0, 4].Content = new ValueCell(getCompareSign(text, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                    table.Cells[0, 5].Content = new ValueCell((1).ToString("N1"), PageFrame.Font);
                    // Switches the same variable to the utilization of the chosen edge for column
                    // 6.
                    text = middleMaxUtilizationIsC21 ? eota_concrete.Utilization_Beta_comp_c21_HAL_Exp_15 : eota_concrete.Utilization_Beta_comp_c22_HAL_Exp_15;
                    table.Cells[0, 6].Content = new FormatCell(isFailed == false ? text.ToString("0.00") : GetStressText(text), PageFrame.Font);

                }
                table.Draw(g, PageFrame);
            }

            if (VRd_c0y1)
            {
                PageFrame.Row--;
                CheckPagination(5);
                table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colums) { EmptyLinesUnderTheTable = emptyLinesUnderTheTable };
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                // Failure is judged on the linear utilization of the chosen edge against the plain
                // MaxStressUtilization.
                var isFailed = middleMaxUtilizationIsC21 && eota_concrete.Utilization_Beta_comp_c21_HAL_Exp_1 > ProgramProperties.MaxStressUtilization || middleMaxUtilizationIsC22 && eota_concrete.Utilization_Beta_comp_c22_HAL_Exp_1 > ProgramProperties.MaxStressUtilization;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    table.HeaderCells[0].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[1].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell(@"\left(\frac{N^\star_a}{\phi_i N_{Rk,i}}\right)+\left(\frac{V^\star_{a,y}}{\phi_i V_{Rk,y,i}}\right)+\left(\frac{V^\star_{a,x}}{\phi_i V_{Rk,x,i}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[3].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[5].Content = new ValueCell((1.2).ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[6].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int i = 0; i < table.Colums; i++) table.Cells[0, i].IsDrawCellFrame = false;
                    var text = middleMaxUtilizationIsC21 ? eota_concrete.Beta_comp_c21_HAL_Exp_1 : eota_concrete.Beta_comp_c22_HAL_Exp_1;
                    table.Cells[0, 2].Content = new FormatCell(isFailed == false ? text.ToString("0.00") : GetStressText(text), PageFrame.Font);
                    // The comparison sign uses the limit scaled by 1.2, while the formatted sum in
                    // column 2 calls GetStressText without that scaled limit, unlike the c11
                    // linear table.
                    table.Cells[0, 4].Content = new ValueCell(getCompareSign(text, ProgramProperties.MaxStressUtilization * 1.2), PageFrame.Font);
                    table.Cells[0, 5].Content = new ValueCell((1.2).ToString("N1"), PageFrame.Font);
                    text = middleMaxUtilizationIsC21 ? eota_concrete.Utilization_Beta_comp_c21_HAL_Exp_1 : eota_concrete.Utilization_Beta_comp_c22_HAL_Exp_1;
                    table.Cells[0, 6].Content = new FormatCell(isFailed == false ? text.ToString("0.00") : GetStressText(text), PageFrame.Font);
                }
                table.Draw(g, PageFrame);
            }
        }
    }
}
