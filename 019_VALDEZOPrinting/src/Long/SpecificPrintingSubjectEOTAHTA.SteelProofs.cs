/*
 * Prints the steel-failure checks for the bolts in the report: tension, shear, and the combined
 * tension-shear interaction. Each print method ignores the proof it is given. It picks the
 * governing bolt index for the selected bolt from the total proof and prints that bolt's proof
 * instead. Output is skipped when a key value is zero. Otherwise the method writes a heading with
 * the 1-based screw number and the clause reference tabbed to the right, and a red warning when
 * utilisation exceeds ProgramProperties.MaxStressUtilization. It then writes LaTeX formula rows
 * and one-row tables. The shear entry point branches on stand-off fixing, and the branch without a
 * lever arm ends by printing the combined check.
 */
using System;
using System.Linq;
using System.Drawing;
using SellaVia;
using FentaVan.Printing.Table;
using VALDEZO.Contracts;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Offset from the right edge of the client area where the clause reference is tabbed. With
        /// a client width of 180, the reference starts at 135.
        /// </summary>
        protected double distanceToRightEdge = 45;

        /// <summary>
        /// Adds no state of its own; every argument goes straight to the base constructor.
        /// </summary>
        public SpecificPrintingSubjectEOTAHTA(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions) : base(serviceContainer, pageFrame, printOptions)
        {
        }

        /// <summary>
        /// The proof parameter is overwritten below. The printed values therefore come from the
        /// bolt with the largest tension utilisation for the selected bolt, not from what the
        /// caller passed.
        /// </summary>
        protected override void PrintSteelProofs_TensionLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            var bolt = _calculationService.SelectedBolt;
            // A zero-based index into BoltProofsPerLoad. The heading shows it 1-based, so index 2
            // prints as screw 3.
            var index = totalProof.GetMaxBeta_Nss_BoltIndex(bolt);
            proof = totalProof.BoltProofsPerLoad[index].GetBoltProof(bolt);

            // A design tension of exactly zero suppresses the whole block, heading included.
            if (proof.Nd.ValueSI == 0) { return; }
            var cul = PageFrame.ClientBound.Width - 2;
            // The seven widths add up to 0.88 of cul: six columns at 0.12 and the γMs column at
            // 0.16. For cul = 180 this gives 21.6 and 28.8 wide columns, totalling 158.4. Column 2
            // gets an empty header and no data, so it acts as a spacer.
            var widths = new double[] { 0.12 * cul, 0.16 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul};
            PageFrame.OutTextRowf(g, $"{VALDEZO.Printing.Resources.ResultResource.maxScrewTensionLoad}: {VALDEZO.Printing.Resources.ResultResource.Screw} {index + 1}", false);
            // The TAB tag starts the clause text at the client width minus distanceToRightEdge.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.3"}");
            // The test is strictly greater, so a utilisation equal to the limit prints no warning.
            if (proof.BetaNd_s > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{Printing.Resources.ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
            }
            // Pagination is checked before the blank row and formula are written, so any page
            // break happens before the block starts rather than inside it.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N^{cb}_{Ed} \\le N_{Rd,s} = \\frac{N_{Rk,s}} { \\gamma_{Ms}}");
            CheckPagination(5);

            // The table is inset by 1 on the left and made 2 narrower, matching cul. It starts 1.5
            // above the current Y and has a single data row.
            var t = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1F, this.PageFrame.Current.Y - 1.5, (float)(PageFrame.ClientBound.Width - 2), 1, widths);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            // Header and data contents are assigned only when the page being rendered is the page
            // of the current row. Otherwise a table with the same geometry but no contents is
            // passed to Draw, which runs in both cases.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = (new Printing.TableCells.LaTeXCell($"N_{{Rk,s}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[1].Content = (new Printing.TableCells.LaTeXCell($"\\gamma_{{Ms}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[2].Content = (new Printing.TableCells.ValueCell(string.Empty, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[3].Content = (new Printing.TableCells.LaTeXCell($"N^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[4].Content = (new Printing.TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[5].Content = (new Printing.TableCells.LaTeXCell($"N_{{Rd,s}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[6].Content = (new Printing.TableCells.LaTeXCell($"\\beta=\\frac{{N^{{cb}}_{{Ed}}}}{{N_{{Rd,s}}}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                // The data row has frames switched off, and the header cells carry only a bottom
                // frame. This leaves a single rule under the header.
                for (int i = 0; i < t.Colums; i++)
                {
                    t.Cells[0, i].IsDrawCellFrame = false;
                }
                // NRk,s comes from the bolt's EOTA values rather than from the proof. It is
                // formatted in the current point-load unit without a unit suffix, because the unit
                // sits in the header.
                t.Cells[0, 0].Content = (new Printing.TableCells.ValueCell(proof.Bolt.ValuesAs<IBoltValuesEOTA>().NRkss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                t.Cells[0, 1].Content = (new Printing.TableCells.ValueCell(proof.Gamma_MsN.ToString("0.00"), PageFrame.Font));
                t.Cells[0, 3].Content = (new Printing.TableCells.ValueCell(proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                // Compares the SI values of load and resistance, so the sign does not depend on
                // the display unit.
                t.Cells[0, 4].Content = (new Printing.TableCells.FormatCell(getCompareSign(proof.Nd.ValueSI, proof.NRdss.ValueSI), PageFrame.Font));
                // The resistance uses the two-argument ToString overload and a FormatCell, unlike
                // the value cells to its left.
                t.Cells[0, 5].Content = (new Printing.TableCells.FormatCell(proof.NRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font));
                // Shows the same BetaNd_s that decided the red warning above.
                t.Cells[0, 6].Content = (new Printing.TableCells.FormatCell(GetStressText(proof.BetaNd_s), PageFrame.Font));
            }
            t.Draw(g, PageFrame);
        }
        /// <summary>
        /// Stand-off fixings go to the lever-arm variant and return straight away. In the code
        /// shown here, only the variant without a lever arm goes on to print the combined check.
        /// </summary>
        protected override void PrintSteelProofs_ShearLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            if (Position.Bolt.IsStandOffFixing)
            {
                PrintSteelProofs_ShearLoad_with_Levelarm(g, totalProof, proof);
                return;
            }
            PrintSteelProofs_ShearLoad_without_Levelarm(g, totalProof, proof);
        }

        /// <summary>
        /// Follows the tension method, but ranks bolts by shear utilisation and prints an extra
        /// formula for the resultant shear.
        /// </summary>
        protected void PrintSteelProofs_ShearLoad_without_Levelarm(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            var bolt = _calculationService.SelectedBolt;
            var index = totalProof.GetMaxBeta_Vss_BoltIndex(bolt);
            proof = totalProof.BoltProofsPerLoad[index].GetBoltProof(bolt);

            // This test is on utilisation, whereas tension tests the design load. Returning here
            // also skips the combined check, which is only called at the end of this method.
            if (proof.BetaVd_s == 0) { return; }
            var cul = PageFrame.ClientBound.Width - 2;
            // Eight columns at 0.12 use 0.96 of cul. For cul = 180 each column is 21.6 wide,
            // totalling 172.8.
            var widths = new double[] { 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul };
            PageFrame.OutTextRowf(g, $"{VALDEZO.Printing.Resources.ResultResource.MaximumShearLoadWithoutLeverArmBolt}: {VALDEZO.Printing.Resources.ResultResource.Screw} {index + 1}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.2.3.1"}");
            if (proof.BetaVd_s > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{Printing.Resources.ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
            }
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V^{cb}_{Ed} \\le V_{Rd,s} = \\frac{V_{Rk,s}}{\\gamma_{Ms}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // Relates the y and x components in columns 2 and 3 to the resultant in column 4.
            PageFrame.Formulas.OutTextRow(g, "V^{cb}_{Ed}=\\sqrt{(V^{cb}_{Ed,y})^2+(V^{cb}_{Ed,x})^2}");
            CheckPagination(5);

            var t = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1F, this.PageFrame.Current.Y - 1.5, (float)(PageFrame.ClientBound.Width - 2), 1, widths);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = (new Printing.TableCells.LaTeXCell($"V_{{Rk,s}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[1].Content = (new Printing.TableCells.LaTeXCell($"\\gamma_{{Ms}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[2].Content = (new Printing.TableCells.LaTeXCell($"V^{{cb}}_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[3].Content = (new Printing.TableCells.LaTeXCell($"V^{{cb}}_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[4].Content = (new Printing.TableCells.LaTeXCell($"V^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[5].Content = (new Printing.TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[6].Content = (new Printing.TableCells.LaTeXCell($"V_{{Rd,s}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[7].Content = (new Printing.TableCells.LaTeXCell($"\\beta=\\frac{{V^{{cb}}_{{Ed}}}}{{V_{{Rd,s}}}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });

                for (int i = 0; i < t.Colums; i++)
                {
                    t.Cells[0, i].IsDrawCellFrame = false;
                }
                t.Cells[0, 0].Content = (new Printing.TableCells.ValueCell(proof.Bolt.ValuesAs<IBoltValuesEOTA>().VRkss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                t.Cells[0, 1].Content = (new Printing.TableCells.ValueCell(proof.Gamma_MsV.ToString("0.00"), PageFrame.Font));
                t.Cells[0, 2].Content = (new Printing.TableCells.ValueCell(proof.Vd_y.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                t.Cells[0, 3].Content = (new Printing.TableCells.ValueCell(proof.Vd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                t.Cells[0, 4].Content = (new Printing.TableCells.ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                // The sign compares the resultant VbEd, not either component, with the resistance.
                t.Cells[0, 5].Content = (new Printing.TableCells.FormatCell(getCompareSign(proof.VbEd.ValueSI, proof.VRdss.ValueSI), PageFrame.Font));
                t.Cells[0, 6].Content = (new Printing.TableCells.FormatCell( proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font));
                t.Cells[0, 7].Content = (new Printing.TableCells.FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font));
            }
            t.Draw(g, PageFrame);

            // Passes the shear proof, but the combined method replaces it with the proof chosen by
            // its own interaction ranking.
            PrintSteelProofs_ShearLoad_CombinedLoading(g, totalProof, proof);
        }
        /// <summary>
        /// Prints the interaction check as two tables. The first lists the separate tension and
        /// shear ratios; the second lists their combined sum and the final β.
        /// </summary>
        protected void PrintSteelProofs_ShearLoad_CombinedLoading(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            var bolt = _calculationService.SelectedBolt;
            // The bolt index is taken from the combined ranking, so the combined check shows the
            // bolt with the highest combined utilisation. That bolt need not be the one shown in
            // the shear table above it.
            var index = totalProof.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(bolt);
            proof = totalProof.BoltProofsPerLoad[index].GetBoltProof(bolt);


            // A zero combined value suppresses the heading, the formula and both tables.
            if (proof.Sqrt_BetaNds2_BetaVds2 == 0) { return; }
            var cul = PageFrame.ClientBound.Width - 2;
            PageFrame.OutTextRowf(g, $"{VALDEZO.Printing.Resources.ResultResource.CombinedLoading}: {VALDEZO.Printing.Resources.ResultResource.Screw} {index + 1}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.3.1"}");
            // The warning tests Sqrt_BetaNds2_BetaVds2, the same value printed as β in the last
            // column of the second table.
            if (proof.Sqrt_BetaNds2_BetaVds2 > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{Printing.Resources.ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
            }
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "\\left (\\frac {N^{cb}_{Ed}} {N_{Rd,s}} \\right )^{2} +\\left (\\frac {V^{cb}_{Ed}} {V_{Rd,s}} \\right )^{2} \\le 1");
            // Requests room for the first table. The second table makes its own request after the
            // first is drawn.
            CheckPagination(5);

            // Six columns at 0.166 cover 0.996 of cul. For cul = 180 that is about 29.9 each.
            var widths = new double[] {0.166 *cul, 0.166 *cul, 0.166 *cul, 0.166 *cul, 0.166 *cul, 0.166 *cul };
            var t = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1F, this.PageFrame.Current.Y - 1.5, (float)(PageFrame.ClientBound.Width - 2), 1, widths);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = (new Printing.TableCells.LaTeXCell($"N^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[1].Content = (new Printing.TableCells.LaTeXCell($"N_{{Rd,s}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[2].Content = (new Printing.TableCells.LaTeXCell($"\\frac{{N^{{cb}}_{{Ed}}}}{{N_{{Rd,s}}}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[3].Content = (new Printing.TableCells.LaTeXCell($"V^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[4].Content = (new Printing.TableCells.LaTeXCell($"V_{{Rd,s}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[5].Content = (new Printing.TableCells.LaTeXCell($"\\frac {{V^{{cb}}_{{Ed}}}} {{V_{{Rd,s}}}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });

                for (int i = 0; i < t.Colums; i++)
                {
                    t.Cells[0, i].IsDrawCellFrame = false;
                }
                t.Cells[0, 0].Content = (new Printing.TableCells.ValueCell(proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                t.Cells[0, 1].Content = (new Printing.TableCells.ValueCell(proof.NRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                // The ratios reuse BetaNd_s and BetaVd_s from the proof chosen here. When the
                // governing bolts differ, they can differ from the values in the tension and shear
                // tables.
                t.Cells[0, 2].Content = (new Printing.TableCells.FormatCell(GetStressText(proof.BetaNd_s), PageFrame.Font));
                t.Cells[0, 3].Content = (new Printing.TableCells.ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font));
                t.Cells[0, 4].Content = (new Printing.TableCells.FormatCell(proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font));
                t.Cells[0, 5].Content = (new Printing.TableCells.FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font));
            }
            t.Draw(g, PageFrame);

            CheckPagination(5);
            // Reuses the tension table's column layout, with the wider second column.
            widths = new double[] { 0.12 * cul, 0.16 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul, 0.12 * cul };
            // The same FentaVan Table type as above, resolved through the using directive.
            t = new Table(PageFrame.ClientBound.Left + 1F, this.PageFrame.Current.Y - 1.5, (float)(PageFrame.ClientBound.Width - 2), 1, widths);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // The first three header cells are left blank so the expression lines up under
                // column 3.
                t.HeaderCells[0].Content = (new Printing.TableCells.FormatCell(string.Empty, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[1].Content = (new Printing.TableCells.FormatCell(string.Empty, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[2].Content = (new Printing.TableCells.FormatCell(string.Empty, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[3].Content = (new Printing.TableCells.LaTeXCell("\\left (\\frac {N^{cb}_{Ed}} {N_{Rd,s}} \\right )^{2} +\\left (\\frac {V^{cb}_{Ed}} {V_{Rd,s}} \\right )^{2}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[4].Content = (new Printing.TableCells.LaTeXCell($"\\le", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                // The N1 format depends on the current culture, so the limit prints as 1.0 or 1,0.
                t.HeaderCells[5].Content = (new Printing.TableCells.ValueCell(1.ToString("N1"), PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                t.HeaderCells[6].Content = (new Printing.TableCells.LaTeXCell("\\beta", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom });
                for (int i = 0; i < t.Colums; i++)
                {
                    t.Cells[0, i].IsDrawCellFrame = false;
                }
                t.Cells[0, 3].Content = (new Printing.TableCells.FormatCell(GetStressText(proof.BetaNds2_BetaVds2), PageFrame.Font));
                // The sign compares the sum value with MaxStressUtilization, while the limit
                // column to its right always prints the fixed 1.0.
                t.Cells[0, 4].Content = (new Printing.TableCells.FormatCell(getCompareSign(proof.BetaNds2_BetaVds2, ProgramProperties.MaxStressUtilization), PageFrame.Font));
                t.Cells[0, 5].Content = (new Printing.TableCells.ValueCell(1.ToString("N1"), PageFrame.Font));
                // The β column holds Sqrt_BetaNds2_BetaVds2, the same value that decides the red
                // warning at the top of this method.
                t.Cells[0, 6].Content = (new Printing.TableCells.FormatCell(GetStressText(proof.Sqrt_BetaNds2_BetaVds2), PageFrame.Font));
            }
            t.Draw(g, PageFrame);
        }
    }
}
