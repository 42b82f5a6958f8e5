/*
 * Prints the channel lip shear check for the selected rail and bolt diameter in two parts,
 * transverse (y) and then longitudinal (x). Each part picks the bolt with the highest utilisation
 * for that direction from the same proof list. It then writes a heading with the bolt number and
 * clause reference, a red note when the limit is exceeded, and the formulas, followed by one-row
 * tables. All output goes through the shared PageFrame cursor, so the order of text rows, formula
 * rows and tables is the order they appear on the page, with CheckPagination called before each
 * block. Units, number formats, tab stops and row heights come from fields shared with the rest of
 * the class.
 */
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    /// <summary>
    /// This class implements the base class for print subjects based on EOTA TR 47, which are anchored in HZA.
    /// </summary>
    internal partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {

        #region Methods

        /// <summary>
        /// Takes only the Graphics to draw on; the rail, the bolt and the proof data are read from
        /// _calculationService, and the rail proof is cast to IRailProofEOTA, so a rail proof of
        /// another type makes the cast throw.
        /// </summary>
        protected virtual void PrintChannelProofs_LipsShear(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalEOTA flexure = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            // The proof list is fetched for the selected bolt diameter, and both bolt-index
            // lookups below use the same diameter so that the returned indices point into this
            // list.
            IList<ILocalFlexureOfLipsBoltProofEOTA> proofs = flexure.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            // Two is subtracted to match the table width of ClientBound.Width - 2 used below, so
            // column widths are fractions of the real table width; with a width of 180, each 0.166
            // column is 29.88 wide.
            double width = PageFrame.ClientBound.Width - 2;
            double[] columWidths = new double[] {
                0.166 * width,
                0.166 * width,
                0.166 * width,
                0.166 * width,
                0.166 * width,
                0.106 * width,
                0.166 * width,
                0.226 * width};

            // The index is zero-based and is used both to pick the proof and, plus one, as the
            // bolt number shown in the heading, so index 0 prints as bolt 1.
            int boltMaxIndex = flexure.GetMaxBeta_Vsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            ILocalFlexureOfLipsBoltProofEOTA boltMax = proofs[boltMaxIndex];

            FentaVan.Printing.Table.Table table;
            // A zero utilisation for the most loaded bolt is taken to mean the transverse lip
            // check does not apply, so only the transverse part is skipped.
            if (boltMax.BetaVRd_s_l != 0d)
            {

            PageFrame.OutTextRow(false);
            this.CheckPagination(8);
            // Heading naming the bolt with the highest transverse shear utilisation, followed by
            // the clause reference on the next row.
            PageFrame.OutTextRowf(g, String.Format("{0}: {1} {2}", Resources.ResultResource.MaximumShearloadBolt, Resources.ResultResource.Screw, boltMaxIndex + 1), false);
            // The TAB markup places the clause text at ClientBound.Width - distanceToRightEdge,
            // aligning it near the right margin.
            PageFrame.OutTextRowf(g, String.Format("</TAB/{0}/>{1}", this.PageFrame.ClientBound.Width - this.distanceToRightEdge, "EN 1992-4, 7.4.2.3.1 (2)"));

            // The comparison is strict, so a utilisation exactly equal to MaxStressUtilization
            // does not print the red not-fulfilled note.
            if (boltMax.BetaVRd_s_l > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, String.Format("</BOLD/{0}/>", Resources.ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            this.CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V^{cb}_{Ed,y}\\le V_{Rd,s,l,y,eq} = \\frac{V_{Rk,s,l,y,eq}}{\\gamma_{Ms,l}}");
            this.CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V_{Rk,s,l,y,eq}=\\alpha_{gap} \\cdot \\alpha_{eq} \\cdot V^{0}_{Rk,s,l,y,eq} \\cdot \\psi_{l,V}", false);
            PageFrame.Formulas.OutTextRow(g, this._tabs[2], "\\psi_{l,V}=0,5\\cdot\\left(1+\\frac{s_{cbo}}{s_{l,V}}\\right)\\le 1");

            this.CheckPagination(5);
            // The one-row table starts at ClientBound.Left + 1 and 1.5 above the current Y, so it
            // begins slightly above the cursor row within the client area.
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columWidths);
            table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
            // Frames are switched off for every header cell; each cell filled below then sets only
            // a bottom frame through FrameCell, giving a single rule under the headings.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Header and value cells are filled only when the current page is the page of the
            // current row; otherwise the table is drawn with empty cells.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("V^0_{Rk,s,l,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("s_{l,V} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("\\psi_{l,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("\\alpha_{gap}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("\\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 5 has an empty header, and its value cell is never filled, so in this
                // table it stays blank between the alpha values and the characteristic resistance.
                table.HeaderCells[5].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("V_{Rk,s,l,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell("\\gamma_{Ms,l}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                // Forces and lengths are converted to the display units with the main formats,
                // while dimensionless factors are written with two decimals, so 0.8 prints as
                // "0.80".
                table.Cells[0, 0].Content = new ValueCell(boltMax.V0Rksl_y_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(boltMax.s_1.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(boltMax.Psi_1V.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new FormatCell(boltMax.Alpha_gap.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(boltMax.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(boltMax.VRksl_y_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 7].Content = new FormatCell(boltMax.GammaMs_l.ToString("0.00"), PageFrame.Font);
            }

            table.Draw(g, PageFrame);

            // The second table reuses the same column widths, so its comparison columns sit under
            // columns 4 to 7 of the first table while columns 0 to 3 stay empty.
            this.CheckPagination(5);
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columWidths);
            table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            table.HeaderCells[0].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[1].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[3].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[4].Content = new LaTeXCell("V^{cb}_{Ed,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[5].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[6].Content = new LaTeXCell("V_{Rd,s,l,y,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[7].Content = new LaTeXCell("\\beta = \\frac {V^{cb}_{Ed,y}}  {V_{Rd,s,l,y,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

            for (int i = 0; i < table.Colums; i++)
            {
                table.Cells[0, i].IsDrawCellFrame = false;
            }

            table.Cells[0, 4].Content = new ValueCell(boltMax.Vd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            // Both values are passed in SI, so the comparison sign does not depend on the chosen
            // display unit.
            table.Cells[0, 5].Content = new FormatCell(getCompareSign(boltMax.Vd.ValueSI, boltMax.VRdsl_y_eq.ValueSI), PageFrame.Font);
            table.Cells[0, 6].Content = new FormatCell(boltMax.VRdsl_y_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            // The utilisation text is built against MaxStressUtilization, the same limit that
            // decides the red note above.
            table.Cells[0, 7].Content = new FormatCell(GetStressText(boltMax.BetaVRd_s_l, ProgramProperties.MaxStressUtilization), PageFrame.Font);

            table.Draw(g, PageFrame);
            }

            // The longitudinal part looks up its own bolt, so boltMax may now refer to a different
            // bolt than in the transverse part.
            boltMaxIndex = flexure.GetMaxBeta_Vsl_x_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            boltMax = proofs[boltMaxIndex];
            // A zero longitudinal utilisation ends the section here; the transverse part above is
            // handled on its own.
            if (boltMax.BetaVsl_x == 0d)
            {
                return;
            }

            // The longitudinal table uses eleven columns, matching the eleven header and value
            // cells filled below.
            width = PageFrame.ClientBound.Width - 2;
            columWidths = new double[] {
                0.1 * width,
                0.04 * width,
                0.04 * width,
                0.1 * width,
                0.05 * width,
                0.05 * width,
                0.05 * width,
                0.08 * width,
                0.04 * width,
                0.1 * width,
                0.1 * width};


            PageFrame.OutTextRow(false);
            this.CheckPagination(8);
            // The longitudinal heading adds the direction word between the label and the bolt
            // number, again numbering bolts from one.
            PageFrame.OutTextRowf(g, String.Format("{0} {1}: {2} {3}", Resources.ResultResource.MaximumShearloadBolt, Resources.ResultResource.Longitudinal, Resources.ResultResource.Screw, boltMaxIndex + 1), false);
            PageFrame.OutTextRowf(g, String.Format("</TAB/{0}/>{1}", this.PageFrame.ClientBound.Width - this.distanceToRightEdge, "EOTA TR 047, B.6.2.2.2.4"));

            if (boltMax.BetaVsl_x > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, String.Format("</BOLD/{0}/>", Resources.ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            // A second clause reference is written on its own row, right-aligned like the first.
            PageFrame.OutTextRowf(g, String.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - this.distanceToRightEdge, "CEN/TR 17080, 7.2.2.2.4"));
            this.CheckPagination(2);
            // The extra row is written only when the cursor is on the first row of a page.
            if (PageFrame.RowOfPage == 1)
            {
                PageFrame.OutTextRow(true);
            }

            // The first formula row is written without the trailing flag that the next call
            // receives, so the design resistance and the characteristic resistance share this
            // layout with the second formula at tab stop 2.
            PageFrame.Formulas.OutTextRow(g, "V^{cb}_{Ed,x} \\le V_{Rd,s,l,x,eq} = \\frac{V_{Rk,s,l,x,eq}}{\\gamma_{Ms,l}}", false);
            PageFrame.Formulas.OutTextRow(g, this._tabs[2], "V_{Rk,s,l,x,eq}=\\alpha_{gap}\\cdot\\alpha_{eq}\\cdot V^0_{Rk,s,l,x,eq}");
            this.CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The installation factor formula is written after its own pagination check and row,
            // since the table shows γ_inst and the product separately.
            PageFrame.Formulas.OutTextRow(g, "\\gamma_{Ms,l,x} = \\gamma_{inst} \\cdot \\gamma_{Ms,l}");

            this.CheckPagination(5);
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columWidths);
            table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // The same page test as in the transverse table applies here: if it fails, the
            // eleven-column table is drawn without content.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("V^0_{Rk,s,l,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell("\\alpha_{gap}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("\\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("V_{Rk,s,l,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("\\gamma_{Ms,l}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("\\gamma_{inst}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("\\gamma_{Ms,l,x}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell("V^{cb}_{Ed,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[9].Content = new LaTeXCell("V_{Rd,s,l,x,eq}" + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[10].Content = new LaTeXCell("\\beta=\\frac{V^{cb}_{Ed,x}}{V_{Rd,s,l,x,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(boltMax.V0Rksl_x_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(boltMax.Alpha_gap.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(boltMax.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(boltMax.VRksl_x_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(boltMax.GammaMs_l.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(boltMax.GammaInst.ToString("0.00"), PageFrame.Font);
                // The combined factor is computed here as GammaMs_l × GammaInst rather than read
                // from the proof; for example 1.8 × 1.2 prints as "2.16".
                table.Cells[0, 6].Content = new ValueCell((boltMax.GammaMs_l * boltMax.GammaInst).ToString("0.00"), PageFrame.Font);
                table.Cells[0, 7].Content = new FormatCell(boltMax.Vcb_Ed_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // As in the transverse comparison, SI values decide the sign between the
                // longitudinal design shear and its resistance.
                table.Cells[0, 8].Content = new FormatCell(getCompareSign(boltMax.Vcb_Ed_x.ValueSI, boltMax.VRdsl_x_eq.ValueSI), PageFrame.Font);
                table.Cells[0, 9].Content = new FormatCell(boltMax.VRdsl_x_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 10].Content = new FormatCell(GetStressText(boltMax.BetaVsl_x, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }

            // The table is drawn last, after the heading and formulas, and this call ends the
            // method when the longitudinal part is not skipped.
            table.Draw(g, PageFrame);
        }

        #endregion Methods
    }
}
