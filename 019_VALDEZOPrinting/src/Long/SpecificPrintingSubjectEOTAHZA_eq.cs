/*
 * Prints the steel tension and shear proofs for a fastening into a paged report through PageFrame.
 * Each printing method asks the total proof for the index of the bolt with the highest utilisation
 * and uses that bolt's proof in place of the one passed in. It returns without printing when the
 * relevant value is zero. Otherwise it writes a heading with the bolt number, the EN 1992-4 clause
 * set at a tab near the right edge, a red warning when utilisation is over the program limit,
 * LaTeX formula rows and one-row value tables. CheckPagination is called with a row count before
 * each formula or table block.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using FentaVan.Printing;
using SellaVia;
using VALDEZO.Contracts;
using SellaVia.Contact;
using SellaVia.Measurement;
using FentaVan.Printing.Table;
using VALDEZO.Printing.TableCells;
using VALDEZO.Printing.Resources;
using SellaVia.ViewGraphic;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Offset from the right edge of the client area for the tab that holds the standard
        /// clause. With a client width of 180 the clause starts at 135.
        /// </summary>
        protected double distanceToRightEdge = 45;

        /// <summary>
        /// Hands all arguments to the base class and adds no state of its own.
        /// </summary>
        public SpecificPrintingSubjectEOTAHZA_eq(IServiceProvider serviceContainer,
            PageFrame pageFrame, IPrintOption printOptions)
            : base(serviceContainer, pageFrame, printOptions)
        {
        }

        /// <summary>
        /// The proof argument is overwritten before use, so what the caller passes has no effect.
        /// The printed proof is always the one for the bolt with the largest tension utilisation.
        /// </summary>
        protected override void PrintSteelProofs_TensionLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            var bolt = _calculationService.SelectedBolt;
            // The index is zero-based. It selects the entry in BoltProofsPerLoad and is shown as
            // idx + 1, so index 0 prints as screw 1.
            var idx = totalProof.GetMaxBeta_Nss_BoltIndex(bolt);
            var boltProof = totalProof.BoltProofsPerLoad[idx];
            proof = boltProof.GetBoltProof(bolt);

            // A tension load of exactly zero in SI units prints nothing at all, not even the
            // heading.
            if (proof.Nd.ValueSI == 0)
            {
                return;
            }

            var width = PageFrame.ClientBound.Width - 2;
            // Nine columns, one per header cell below. The narrow 0.06 column holds only the
            // comparison sign.
            var widths = new double[] { 0.12 * width, 0.12 * width, 0.12 * width, 0.12 * width, 0.12 * width, 0.12 * width, 0.06 * width, 0.12 * width, 0.18 * width };

            PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {idx + 1}", false);
            // The TAB tag moves the clause text to the client width minus distanceToRightEdge on
            // the same output row.
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>{"EN 1992-4, 7.4.1.3"}");

            // The warning appears only when utilisation is strictly above the limit. A value equal
            // to the limit prints no warning.
            if (proof.BetaNd_s > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
            }

            // Asks for room for two rows: the empty row and the formula row that follows.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // Braces are doubled because the string is interpolated. "N^{{cb}}" reaches the LaTeX
            // renderer as "N^{cb}".
            PageFrame.Formulas.OutTextRow(g, $"N^{{cb}}_{{Ed}} \\le N_{{Rd,s,eq}} = \\frac{{N_{{Rk,s,eq}}}} {{ \\gamma_{{Ms}}}}, N_{{Rk,s,eq}}=\\alpha_{{eq}}\\cdot N^0_{{Rk,s,eq}}");

            CheckPagination(5);
            // The table is inset by 1 on each side to match the width used for the column widths.
            // It starts 1.5 above the current Y and has a single data row.
            var table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            // Header cell frames are switched off here. Each header's content then draws only a
            // bottom line through FrameCell.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Headers and values are filled only when the current row lies on the current page.
            // Otherwise the table is drawn with its cells unset.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("N^0_{Rk,s,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 2 has an empty header, and data cell [0,2] is never assigned, so the
                // whole column stays blank.
                table.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("N_{Rk,s,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\gamma_{{Ms}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("N^{cb}_{Ed} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell("N_{Rd,s,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell("\\beta=\\frac{N^{cb}_{Ed}}{N_{Rd,s,eq}}" + $"", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int iColumn = 0; iColumn < table.Colums; iColumn++)
                {
                    table.Cells[0, iColumn].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell($"{proof.N0Rks_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell($"{proof.Alpha_eq.ToString("0.00")}", PageFrame.Font);
                // Unlike the other columns, this value is read from the bolt's EOTA values and not
                // from the proof.
                table.Cells[0, 3].Content = new ValueCell($"{proof.Bolt.ValuesAs<IBoltValuesEOTA>().NRkss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell($"{proof.Gamma_MsN.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell($"{proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The sign is chosen from the SI values, so the comparison does not depend on the
                // display unit.
                table.Cells[0, 6].Content = new FormatCell($"{getCompareSign(proof.Nd.ValueSI, proof.NRdss.ValueSI)}", PageFrame.Font);
                table.Cells[0, 7].Content = new FormatCell($"{proof.NRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // GetStressText turns the utilisation ratio into the text shown under the beta
                // formula.
                table.Cells[0, 8].Content = new FormatCell($"{GetStressText(proof.BetaNd_s)}", PageFrame.Font);
            }

            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Stand-off fixings go to the lever-arm variant. Both branches receive the same arguments.
        /// </summary>
        protected override void PrintSteelProofs_ShearLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            if (Position.Bolt.IsStandOffFixing)
                PrintSteelProofs_ShearLoad_with_Levelarm(g, totalProof, proof);
            else
                PrintSteelProofs_ShearLoad_without_Levelarm(g, totalProof, proof);
        }

        /// <summary>
        /// Picks the bolt with the highest shear utilisation, as the tension method does. It then
        /// prints three formula blocks and two seven-column tables that share the same widths. The
        /// first table builds the characteristic resistance V_Rk,s,M from the moment values. The
        /// second compares the design shear with V_Rd,s,M.
        /// </summary>
        protected void PrintSteelProofs_ShearLoad_with_Levelarm(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            var bolt = _calculationService.SelectedBolt;
            var idx = totalProof.GetMaxBeta_Vss_BoltIndex(bolt);
            var boltProof = totalProof.BoltProofsPerLoad[idx];
            proof = boltProof.GetBoltProof(bolt);

            // The guard checks the shear utilisation, not the load as the tension method does. A
            // utilisation of exactly zero prints nothing.
            if (proof.BetaVd_s == 0)
            {
                return;
            }

            double width = PageFrame.ClientBound.Width - 2;
            // Both tables below use these seven widths.
            double[] widths = new double[] { 0.12 * width, 0.16 * width, 0.12 * width, 0.12 * width, 0.12 * width, 0.12 * width, 0.12 * width };

            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumShearLoadWithLeverArmBolt}: {ResultResource.Screw} {idx + 1}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>{"EN 1992-4, 7.4.2.3.2"}");

            if (proof.BetaVd_s > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
            }

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"V^{{cb}}_{{Ed}} \\le V_{{Rd,s,M}} =\\frac{{V_{{Rk, s, M}}}}{{\\gamma_{{Ms}}}}");
            PageFrame.OutTextRow(false);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // Four braces in the interpolated string become two in the output. The inner pair
            // groups the whole superscripted symbol so that ^2 applies to it.
            PageFrame.Formulas.OutTextRow(g, $"V^{{cb}}_{{Ed}}=\\sqrt{{{{V^{{cb}}_{{Ed,y}}}}^2 + {{V^{{cb}}_{{Ed,x}}}}^2}}");
            PageFrame.OutTextRow(false);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"V_{{Rk,s,M}} = \\frac{{\\alpha_M\\cdot M_{{Rk,s}}}}{{l_a}}", false);
            // This row is placed at tab _tabs[2]. The reduction by the tension ratio means M0 =
            // 100 and N/N_Rd,s = 0.4 give M_Rk,s = 60.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], $"M_{{Rk,s}} = M^0_{{Rk,s}} \\cdot (1 - \\frac{{N^{{cb}}_{{Ed}}}}{{N_{{Rd,s}}}})");

            CheckPagination(5);
            var table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Moment columns use the point-moment unit and format, and the lever arm uses the
                // linear unit. All other columns use the point-load unit.
                table.HeaderCells[0].Content = new LaTeXCell($"M^0_{{Rk,s}} " + _pointMomentUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("N^{cb}_{Ed} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("\\frac{N^{cb}_{Ed}}{N_{Rd,s}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("M_{Rk,s} " + _pointMomentUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("\\alpha_M", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("l_a " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("V_{Rk,s,M} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int iColumn = 0; iColumn < table.Colums; iColumn++)
                {
                    table.Cells[0, iColumn].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell($"{proof.M0Rks.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell($"{proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The tension ratio column shows BetaNd_s, formatted like the utilisation in the
                // tension table.
                table.Cells[0, 2].Content = new FormatCell($"{GetStressText(proof.BetaNd_s)}", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell($"{proof.MRkss.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell($"{proof.AlphaM.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell($"{proof.la.ToString(_linearUnit, _mainLinearUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell($"{proof.VRksM.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
            }

            table.Draw(g, PageFrame);

            // The second table is built only after the first is drawn, so it starts at the Y
            // position that the first one left. It checks pagination again.
            CheckPagination(5);
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Gamma_MsV is the shear partial factor. The tension table uses Gamma_MsN instead.
                table.HeaderCells[0].Content = new LaTeXCell($"\\gamma_{{Ms}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("V^{cb}_{Ed,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("V^{cb}_{Ed,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("V^{cb}_{Ed} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("V_{Rd,s,M} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("\\beta=\\frac{V^{cb}_{Ed}} {V_{Rd,s,M}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int iColumn = 0; iColumn < table.Colums; iColumn++)
                {
                    table.Cells[0, iColumn].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell($"{proof.Gamma_MsV.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell($"{proof.Vd_y.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell($"{proof.Vd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The resultant is read from the proof and not computed here. Following the
                // printed formula, components of 3 and 4 give 5.
                table.Cells[0, 3].Content = new ValueCell($"{proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // As in the tension table, the sign compares SI values of the resultant load and
                // the design resistance.
                table.Cells[0, 4].Content = new FormatCell($"{getCompareSign(proof.VbEd.ValueSI, proof.VRdss.ValueSI)}", PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell($"{proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat)}", PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell($"{GetStressText(proof.BetaVd_s)}", PageFrame.Font);
            }

            table.Draw(g, PageFrame);
        }
    }
}
