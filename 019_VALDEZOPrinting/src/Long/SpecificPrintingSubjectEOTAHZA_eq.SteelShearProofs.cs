/*
 * Prints two steel-failure checks for one bolt in the seismic (eq) part of a long report: shear
 * without lever arm, then combined tension and shear. PrintSteelProofs_ShearLoad_without_Levelarm
 * picks the bolt proof with the highest shear utilization, prints its heading, standard clause,
 * formulas and two one-row tables, and then hands over to
 * PrintSteelProofs_ShearLoad_CombinedLoading. That method picks its own bolt again, by the linear
 * interaction value, and prints a formula and two more tables. Both methods read the bolt chosen
 * in _calculationService and write through the shared PageFrame cursor, so output goes strictly in
 * call order.
 */
using System.Drawing;
using System.Linq;
using FentaVan.Printing.Table;
using VALDEZO.Printing.TableCells;
using VALDEZO.Printing.Resources;


using SellaVia.Measurement;

using VALDEZO.Contracts;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHZA_eq: SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Prints steel shear resistance for the load case whose bolt proof has the largest shear
        /// utilization, and then the combined check; the proof argument is replaced by the proof
        /// looked up here.
        /// </summary>
        protected void PrintSteelProofs_ShearLoad_without_Levelarm(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            var selectedBolt = _calculationService.SelectedBolt;
            // Returns an index into BoltProofsPerLoad, which the next line uses to fetch that load
            // case's proof for the selected bolt.
            var boltindex = totalProof.GetMaxBeta_Vss_BoltIndex(selectedBolt);
            proof = totalProof.BoltProofsPerLoad[boltindex].GetBoltProof(selectedBolt);
            // A zero shear utilization ends the method here, so the combined-loading section
            // called at the end is skipped as well.
            if (proof.BetaVd_s == 0) return;

            // Table width is the client width less 2, matching the tables placed at Left + 1
            // below.
            var totalWidth = PageFrame.ClientBound.Width - 2f;
            double[] inputTableColumWidth = new double[] { totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.06d, totalWidth * 0.12d, totalWidth * 0.18d };
            // The zero-based index is shown one-based: index 2 prints as bolt 3.
            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumShearLoadWithoutLeverArmBolt}: {ResultResource.Screw} {boltindex + 1}");
            // The TAB markup moves the text to distanceToRightEdge short of the client width,
            // where the clause reference is printed.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.2.3.1"}");

            // Only a value strictly above MaxStressUtilization adds the bold red failure line; a
            // value equal to the limit passes.
            if (proof.BetaVd_s > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
            // Each block first calls CheckPagination with a row count: 2 before a blank row and a
            // formula, 5 before a table.
            CheckPagination(2);
            PageFrame.OutTextRow();
            PageFrame.Formulas.OutTextRow(g, @"V^{cb}_{Ed} \le V_{Rd,s,eq} = \frac{V_{Rk,s,eq}}{\gamma_{Ms}}, V_{Rk,s,eq}=\alpha_{gap}\cdot \alpha_{eq}\cdot V^0_{Rk,s,eq}");

            CheckPagination(2);
            PageFrame.OutTextRow();
            PageFrame.Formulas.OutTextRow(g, @"V^{cb}_{Ed}=\sqrt{(V^{cb}_{Ed,y})^2+(V^{cb}_{Ed,x})^2}");

            CheckPagination(5);
            // A one-row table is placed 1.5 above the current Y and uses the nine column widths,
            // though only the first three columns get content.
            Table inputTable = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2f, 1, inputTableColumWidth);
            inputTable.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            inputTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            inputTable.HeaderHeight = tableRowHeight;
            inputTable.RowHeight = tableRowHeight;
            // Cells are filled only when the current row lies on the page being drawn; otherwise
            // Draw runs on a table that has no header or value content.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // Doubled braces in the interpolated strings produce the single LaTeX braces, and
                // the unit symbol is appended to each force header.
                inputTable.HeaderCells[0].Content = new LaTeXCell($"V^{{cb}}_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                inputTable.HeaderCells[1].Content = new LaTeXCell($"V^{{cb}}_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                inputTable.HeaderCells[2].Content = new LaTeXCell($"V^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int i = 0; i < inputTable.Colums; i++)
                    inputTable.Cells[0, i].IsDrawCellFrame = false;
                // Force values go through ToString with _pointloadUnit and
                // _mainPointloadUnitFormat, so they print in the report's chosen force unit.
                inputTable.Cells[0, 0].Content = new ValueCell(proof.Vd_y.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                inputTable.Cells[0, 1].Content = new ValueCell(proof.Vd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                inputTable.Cells[0, 2].Content = new ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            }
            // Drawing the input table moves PageFrame.Current.Y, which the output table then uses
            // as its top.
            inputTable.Draw(g, PageFrame);
            CheckPagination(5);
            Table outputTable = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2f, 1, inputTableColumWidth);
            outputTable.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            outputTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            outputTable.HeaderHeight = tableRowHeight;
            outputTable.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                outputTable.HeaderCells[0].Content = new LaTeXCell($"V^0_{{Rk,s,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[1].Content = new LaTeXCell($@"\alpha_{{gap}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[2].Content = new LaTeXCell($@"\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[3].Content = new LaTeXCell($"V_{{Rk,s,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[4].Content = new LaTeXCell($@"\gamma_{{Ms}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[5].Content = new LaTeXCell($"V^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[6].Content = new LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[7].Content = new LaTeXCell($"V_{{Rd,s,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[8].Content = new LaTeXCell($@"\beta=\frac{{V^{{cb}}_{{Ed}}}}{{V_{{Rd,s,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < outputTable.Colums; i++)
                    outputTable.Cells[0, i].IsDrawCellFrame = false;
                outputTable.Cells[0, 0].Content = new ValueCell(proof.V0Rks_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Dimensionless factors use a fixed two-decimal format, so 0.5 prints as 0.50.
                outputTable.Cells[0, 1].Content = new ValueCell(proof.Alpha_gap.ToString("0.00"), PageFrame.Font);
                outputTable.Cells[0, 2].Content = new ValueCell(proof.Alpha_eq.ToString("0.00"), PageFrame.Font);
                outputTable.Cells[0, 3].Content = new ValueCell(proof.VRksM.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                outputTable.Cells[0, 4].Content = new ValueCell(proof.Gamma_MsV.ToString("0.00"), PageFrame.Font);
                outputTable.Cells[0, 5].Content = new ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The sign is found from SI values, so the display unit and rounding of the
                // neighbouring cells do not change it.
                outputTable.Cells[0, 6].Content = new FormatCell(getCompareSign(proof.VbEd.ValueSI, proof.VRdss.ValueSI), PageFrame.Font);
                outputTable.Cells[0, 7].Content = new FormatCell(proof.VRdss.ToString(_pointloadUnit, this._mainPointloadUnitFormat), PageFrame.Font);
                // Column 8 shows the utilization that gated the method and set the red failure
                // line.
                outputTable.Cells[0, 8].Content = new FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font);
            }
            outputTable.Draw(g, PageFrame);
            // Combined loading always follows directly after the shear tables, on the same
            // PageFrame cursor position.
            PrintSteelProofs_ShearLoad_CombinedLoading(g, totalProof, proof);
        }


        /// <summary>
        /// Prints the tension/shear interaction for the bolt with the highest linear interaction
        /// value BetaNds_BetaVds_eq.
        /// </summary>
        protected void PrintSteelProofs_ShearLoad_CombinedLoading(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            // The bolt index here is found independently of the shear method, so this section may
            // name a different load case than the one above.
            var selectedBolt = _calculationService.SelectedBolt;
            // Projects every load case to its index and linear interaction value, sorts descending
            // and takes the first; OrderByDescending is stable, so ties keep the lower index, and
            // an empty BoltProofsPerLoad makes First throw InvalidOperationException.
            var boltindex = totalProof.BoltProofsPerLoad
                .Select((p, i) => new { Index = i, Beta = p.GetBoltProof(selectedBolt).BetaNds_BetaVds_eq })
                .OrderByDescending(x => x.Beta)
                .First().Index;
            proof = totalProof.BoltProofsPerLoad[boltindex].GetBoltProof(selectedBolt);
            // The section is left out when Sqrt_BetaNds2_BetaVds2 is zero.
            if (proof.Sqrt_BetaNds2_BetaVds2 == 0) return;
            var totalWidth = PageFrame.ClientBound.Width - 2f;
            PageFrame.OutTextRowf(g, $"{ResultResource.CombinedLoading}: {ResultResource.Screw} {boltindex + 1}");
            // Same right-tab placement as the shear section, with the clause reference for the
            // interaction check.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.3.1"}");

            // The fail flag uses the linear interaction value BetaNds_BetaVds_eq, which the table
            // below prints.
            if (proof.BetaNds_BetaVds_eq > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
            // Reserves two rows for the blank line and the interaction formula.
            CheckPagination(2);
            PageFrame.OutTextRow();


            // The printed formula is the linear sum of the tension and shear ratios, checked
            // against 1.
            PageFrame.Formulas.OutTextRow(g, @"\frac {N^{cb}_{Ed}} {N_{Rd,s,eq}} + \frac {V^{cb}_{Ed}} {V_{Rd,s,eq}} \le 1");


            CheckPagination(5);
            // Six columns of 0.166 each take almost the whole width, about one sixth per column.
            double[] inputTableColumWidth = new double[] { totalWidth * 0.166d, totalWidth * 0.166d, totalWidth * 0.166d, totalWidth * 0.166d, totalWidth * 0.166d, totalWidth * 0.166d };
            // The first table lists the tension and shear demands, their resistances and each
            // ratio.
            Table inputTable = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2f, 1, inputTableColumWidth);
            inputTable.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            inputTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            inputTable.HeaderHeight = tableRowHeight;
            inputTable.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // The tension half uses Nd and NRdss, the shear half VbEd and VRdss, each followed
                // by its utilization.
                inputTable.HeaderCells[0].Content = new LaTeXCell($"N^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                inputTable.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,s,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                inputTable.HeaderCells[2].Content = new LaTeXCell($@"\frac{{N^{{cb}}_{{Ed}}}}{{N_{{Rd,s,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                inputTable.HeaderCells[3].Content = new LaTeXCell($"V^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                inputTable.HeaderCells[4].Content = new LaTeXCell($"V_{{Rd,s}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                inputTable.HeaderCells[5].Content = new LaTeXCell($@"\frac {{V^{{cb}}_{{Ed}}}} {{V_{{Rd,s,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int i = 0; i < inputTable.Colums; i++)
                    inputTable.Cells[0, i].IsDrawCellFrame = false;
                inputTable.Cells[0, 0].Content = new ValueCell(proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                inputTable.Cells[0, 1].Content = new ValueCell(proof.NRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Ratio cells use GetStressText on BetaNd_s and BetaVd_s instead of dividing the
                // printed values, so they show the stored utilizations.
                inputTable.Cells[0, 2].Content = new FormatCell(GetStressText(proof.BetaNd_s), PageFrame.Font);
                inputTable.Cells[0, 3].Content = new ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                inputTable.Cells[0, 4].Content = new FormatCell(proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                inputTable.Cells[0, 5].Content = new FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font);
            }
            inputTable.Draw(g, PageFrame);
            CheckPagination(5);
            // Seven columns, with the second wider at 0.16 than the rest at 0.12.
            double[] outputTableColumWidth = new double[] { totalWidth * 0.12d, totalWidth * 0.16d, totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.12d, totalWidth * 0.12d, };
            Table outputTable = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5f, PageFrame.ClientBound.Width - 2f, 1, outputTableColumWidth);
            outputTable.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            outputTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            outputTable.HeaderHeight = tableRowHeight;
            outputTable.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // The first three header cells are empty FormatCells, and their data cells are not
                // set, so the sum appears from column 3 onward.
                outputTable.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[3].Content = new LaTeXCell(@"\frac {N^{cb}_{Ed}} {N_{Rd,s,eq}} +\frac {V^{cb}_{Ed}} {V_{Rd,s,eq}} ", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The limit is printed as 1 with one decimal through N1, for example 1.0 with a
                // dot decimal separator.
                outputTable.HeaderCells[5].Content = new ValueCell(1.ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                outputTable.HeaderCells[6].Content = new LaTeXCell($@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < outputTable.Colums; i++)
                    outputTable.Cells[0, i].IsDrawCellFrame = false;
                // Column 3 holds the summed ratio, the value that set the red failure line.
                outputTable.Cells[0, 3].Content = new FormatCell(GetStressText(proof.BetaNds_BetaVds_eq), PageFrame.Font);
                // The comparison sign is taken against ProgramProperties.MaxStressUtilization.
                outputTable.Cells[0, 4].Content = new FormatCell(getCompareSign(proof.BetaNds_BetaVds_eq, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                outputTable.Cells[0, 5].Content = new ValueCell(1.ToString("N1"), PageFrame.Font);
                // The beta column shows the same linear interaction value as column 3.
                outputTable.Cells[0, 6].Content = new FormatCell(GetStressText(proof.BetaNds_BetaVds_eq), PageFrame.Font);
            }
            // Drawing this table leaves PageFrame.Current.Y below it for whatever the caller
            // prints next.
            outputTable.Draw(g, PageFrame);
        }
    }
}
