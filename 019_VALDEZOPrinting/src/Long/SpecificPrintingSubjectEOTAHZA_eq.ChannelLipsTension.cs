/*
 * Prints, onto a report page, the tension check for local bending of the channel lips at the screw
 * with the highest utilisation for the selected bolt diameter. The method writes a heading, and
 * stops there when that utilisation is zero. Otherwise it writes the governing rows and formulas,
 * then two one-row tables: first the characteristic resistance and its factors, then design load
 * against design resistance with the utilisation. Every block writes through the shared PageFrame
 * cursor and is preceded by a CheckPagination call.
 */
using System.Drawing;
using System.Linq;
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {
        #region Fields

        #endregion

        #region Methods

        /// <summary>
        /// Overridable so a derived subject can print this proof differently; g is the surface
        /// every PageFrame and table call draws onto.
        /// </summary>
        protected virtual void PrintChannelProofs_LipsTension(Graphics g)
        {
            // Casting through object lets the compiler accept any Proof type, so the cast to
            // IRailProofEOTA is only checked at run time and throws InvalidCastException if Proof
            // does not implement it.
            var proof = ((IRailProofEOTA)(object)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            var pls = proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            // Same width as the tables drawn later (ClientBound.Width - 2), so the column widths
            // below are fractions of the actual table width.
            var width = PageFrame.ClientBound.Width - 2f;

            // Seven columns, one per header cell; both tables reuse these widths so their columns
            // line up vertically.
            var columWidths = new double[]
                {
                    0.166 * width,
                    0.166 * width,
                    0.166 * width,
                    0.166 * width,
                    0.106 * width,
                    0.166 * width,
                    0.226 * width
                };

            PageFrame.OutTextRow(false);
            // The argument grows with the block that follows: 8 here, 2 before each formula and 5
            // before each table.
            CheckPagination(8);

            var maxBetaBoltIndex = proof.GetMaxBeta_Nsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            var pl = pls[maxBetaBoltIndex];

            PageFrame.OutTextRowf(g, B($"{ResultResource.ChannelLipsFailure}"));
            // A utilisation of exactly zero leaves only the heading, with no formulas or tables.
            if (pl.BetaNRd_s_l == 0)
                return;

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {maxBetaBoltIndex + 1}", false);
            // The tab position is measured from the left, so the standard reference ends up
            // distanceToRightEdge short of the right border.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.3 (2)"}");

            // Only a strict excess over the limit prints the red line; a utilisation equal to the
            // limit does not.
            if (pl.BetaNRd_s_l > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N^{cb}_{Ed}\\le N_{Rd,s,l,eq} = \\frac{N_{Rk,s,l,eq}}{\\gamma_{Ms,l}}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Rk,s,l,eq}=\\alpha_{eq} \\cdot N^{0} _{Rk,s,l,eq} \\cdot \\psi_{l,N}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "\\psi_{l,N}=0,5\\cdot\\left(1+\\frac{s_{cbo}}{s_{l,N}}\\right)\\le 1");

            CheckPagination(5);
            // A one-row table placed 1.5 above the current cursor Y and inset by 1 from the left
            // edge of the client area.
            var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            // Header cell frames are switched off; each header content instead draws only its
            // bottom edge through FrameCell.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Headers and values are filled only when the current row lies on the current page;
            // otherwise the table is drawn with empty cells.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N^0_{{Rk,s,l,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"s_{{l,N}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell("\\psi_{l,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell("\\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"N_{{Rk,s,l,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("\\gamma_{Ms,l}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int col = 0; col < table.Colums; col++)
                {
                    table.Cells[0, col].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(pl.N0Rk_s_l_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(pl.s_1.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(pl.Psi_1N.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new FormatCell(pl.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(pl.NRk_s_l_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(pl.GammaMs_l.ToString("0.00"), PageFrame.Font);

            }
            table.Draw(g, PageFrame);


            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // The first three columns stay blank so the comparison sits under columns 3 to 6
                // of the table above.
                table.HeaderCells[0].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"N^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd,s,l,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell("\\beta=\\frac{N^{cb}_{Ed}}{N_{Rd,s,l,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int col = 0; col < table.Colums; col++)
                {
                    table.Cells[0, col].IsDrawCellFrame = false;
                }

                table.Cells[0, 3].Content = new ValueCell(pl.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The comparison uses SI values, so the displayed unit and format cannot change
                // which sign is chosen.
                table.Cells[0, 4].Content = new FormatCell(getCompareSign(pl.Nd.ValueSI, pl.NRd_s_l_eq.ValueSI), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(pl.NRd_s_l_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Utilisation text is produced from beta and the same limit that triggers the red
                // failure line above.
                table.Cells[0, 6].Content = new FormatCell(GetStressText(pl.BetaNRd_s_l, ProgramProperties.MaxStressUtilization), PageFrame.Font);


            }
            table.Draw(g, PageFrame);
        }
        #endregion
    }
}
