using System.Drawing;
using System.Linq;

using FentaVan.Printing;
using FentaVan.Printing.Table;

using SellaVia;


using VALDEZO.Contracts;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAAUSHTA:SpecificPrintingSubjectEOTAAUSBase
    {

        #region shear load with lever arm; Bemessung Abscheren/Hebelarm nach „AS“

        protected void PrintSteelProofs_ShearLoad_with_Levelarm(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            //Calculationsheet 13-2 + 13-3 (Steel) Shear load with lever arm (modified)

            var bolt = _calculationService.SelectedBolt;

            // The returned index selects the per-load entry, and its value plus one is printed in
            // the heading, so it must be a valid index into BoltProofsPerLoad.
            var boltIndex = totalProof.GetMaxBeta_Vss_BoltIndex(bolt);
            // The proof passed in by the caller is discarded; everything below reads this
            // looked-up proof.
            proof = totalProof.BoltProofsPerLoad[boltIndex].GetBoltProof(bolt);

            // A utilization of exactly zero prints nothing at all: no heading, formulas or tables.
            if (proof.BetaVd_s == 0) return;

            // Two units narrower than the client area, matching the table width passed to the
            // Table constructor below.
            var con = (double)(PageFrame.ClientBound.Width - 2);
            // Eight columns whose fractions sum to 0.81 of con. For example, a client width of 502
            // gives con 500 and widths 60, 60, 60, 60, 40, 5, 60, 60.
            double[] tableWidths = new[] { 0.12 * con, 0.12 * con, 0.12 * con, 0.12 * con, 0.08 * con, 0.01 * con, 0.12 * con, 0.12 * con }; // TableCell config 

            // The bolt number is shown 1-based, so index 0 prints as bolt 1.
            PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", Resources.ResultResource.MaximumShearLoadWithLeverArmBolt, Resources.ResultResource.Screw, boltIndex + 1), false);
            // The tab tag places the clause reference distanceToRightEdge units short of the right
            // edge of the client area.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "AS 5216, Clause 7.3.2.1"));

            // The check is strictly greater than, so a utilization equal to MaxStressUtilization
            // prints no warning.
            if (proof.BetaVd_s > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", Resources.ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
            }

            // first print proof, before anything else
            CheckPagination(2);
            // Each formula is preceded by a two-row pagination check and bracketed by
            // OutTextRow(true) and OutTextRow(false).
            PageFrame.OutTextRow(true);

            //tatsächlich vorhandener Wert : V^\star {cb} \le \phi_{Ms} \cdot V_{Rk,s,M}
            PageFrame.Formulas.OutTextRow(g, @"V^\star{cb} \le \phi_{Ms} V_{Rk,s,M} ");

            // Closes the bracket around the comparison formula.
            PageFrame.OutTextRow(false);

            //Richtungsabhängiger Wert
            CheckPagination(2);
            // The formula that follows shows the combined shear as the root of the summed squares
            // of its y and x parts.
            PageFrame.OutTextRow(true);

            //Richtungsabhängiger Wert : V^\star =[{(V^\star_{cb,y})}^2 + {(V^\star_{cb,x})}^2]^{0.5}
            PageFrame.Formulas.OutTextRow(g, @"V^\star=[{(V^\star_{cb,y})}^2 + {(V^\star_{cb,x})}^2]^{0.5}");

            // Closes the bracket around the combined-shear formula.
            PageFrame.OutTextRow(false);

            //Definition grenze Anwendung mit Hebelarm
            CheckPagination(2);
            // The formula that follows shows how the lever-arm resistance is derived from the
            // bending resistance and l_a.
            PageFrame.OutTextRow(true);

            //Definition grenze Anwendung mit Hebelarm : V_{Rk,s,M} = \frac{\alpha_M\cdot M_{Rk,s}}{l_a}
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,s,M} = \frac{\alpha_M\cdot M_{Rk,s}}{l_a}");

            // Closes the bracket around the lever-arm resistance formula.
            PageFrame.OutTextRow(false);

            //Formel 11.5.3a
            CheckPagination(2);
            // The formula that follows shows the bending resistance reduced by the axial load
            // ratio.
            PageFrame.OutTextRow(true);

            //Formel 11.5.3a : M_{Rk,s} = M^0_{Rk,s} \cdot (1 - \frac{N^\star}{\phi_{Ms} N_{Rk,s}})
            PageFrame.Formulas.OutTextRow(g, @"M_{Rk,s} = M^0_{Rk,s} \cdot (1 - \frac{N^\star}{\phi_{Ms} N_{Rk,s}})");

            // Closes the bracket around the bending resistance formula.
            PageFrame.OutTextRow(false);

            // then print table
            CheckPagination(5);
            // One data row, positioned 1.5 units above the current print position and one unit in
            // from the left edge.
            var table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5,
                        PageFrame.ClientBound.Width - 2f, 1, tableWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            // Header frames are switched off here; each header cell then draws only a bottom line
            // through its EFrameCell.bottom content.
            table.HeaderCells.ToList<FentaVan.Printing.Table.ICell>().ForEach((FentaVan.Printing.Table.ICell n) => { n.IsDrawCellFrame = false; });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Headers and values are filled only when the current row lies on the current page;
            // otherwise the table is drawn with its default cells.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new Printing.TableCells.LaTeXCell(@"V_{Rk,s,M}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[1].Content = new Printing.TableCells.LaTeXCell(@"\phi_{Ms}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new Printing.TableCells.LaTeXCell(@"V^\star_{cb,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[3].Content = new Printing.TableCells.LaTeXCell(@"V^\star_{cb,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new Printing.TableCells.LaTeXCell(@"V^\star_{cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new Printing.TableCells.LaTeXCell(@"\le", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[6].Content = new Printing.TableCells.LaTeXCell(@"\phi_{Ms}V_{Rk,s,M} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[7].Content = new Printing.TableCells.LaTeXCell(@"\beta=\frac{V^\star_{cb}} {\phi_{Ms}V_{Rk,s,M}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };

                // Removes the frames from every cell of the single data row.
                for (int x = 0; x < table.Colums; x++)
                {
                    table.Cells[0, x].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new Printing.TableCells.ValueCell(proof.VRksM.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Shown as a reciprocal of GammaMss with two decimals, so a GammaMss of 1.25
                // prints as "1/1.25".
                table.Cells[0, 1].Content = new Printing.TableCells.ValueCell("1/" + proof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaMss.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new Printing.TableCells.ValueCell(proof.Vd_y.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new Printing.TableCells.ValueCell(proof.Vd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new Printing.TableCells.ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The sign is chosen from the SI values of the design shear and the design
                // resistance, independent of the display unit.
                table.Cells[0, 5].Content = new Printing.TableCells.FormatCell(getCompareSign(proof.VbEd.ValueSI, proof.VRdss.ValueSI), PageFrame.Font);
                // Unlike the neighbouring value cells, this ToString call omits the third
                // argument.
                table.Cells[0, 6].Content = new Printing.TableCells.FormatCell(proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Column 7 shows the utilization BetaVd_s, the same value tested against
                // MaxStressUtilization above.
                table.Cells[0, 7].Content = new Printing.TableCells.FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font);
            }
            // Drawing advances PageFrame.Current.Y, which the second table uses as its starting
            // position.
            table.Draw(g, PageFrame);

            // now second part of the table
            CheckPagination(5);
            // A new table with the same column widths, so its columns line up under the first
            // table.
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5,
                        PageFrame.ClientBound.Width - 2f, 1, tableWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            table.HeaderCells.ToList<FentaVan.Printing.Table.ICell>().ForEach((FentaVan.Printing.Table.ICell n) => { n.IsDrawCellFrame = false; });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Same page check as for the first table.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // The headers of this table list the inputs of the bending resistance formula and
                // the lever arm.
                table.HeaderCells[0].Content = new Printing.TableCells.LaTeXCell(@"M^0_{Rk,s} " + _pointMomentUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[1].Content = new Printing.TableCells.LaTeXCell(@"N^\star " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new Printing.TableCells.LaTeXCell(@"\frac{N^\star}{\phi_{Ms}N_{Rk,s}}", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[3].Content = new Printing.TableCells.LaTeXCell(@"M_{Rk,s} " + _pointMomentUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new Printing.TableCells.LaTeXCell(@"\alpha_M", PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new Printing.TableCells.LaTeXCell(@"l_a " + _linearUnitSymbol, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                // The last two columns stay empty here; only six data cells are filled below.
                table.HeaderCells[6].Content = new Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[7].Content = new Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = Printing.TableCells.EFrameCell.bottom };

                for (int x = 0; x < table.Colums; x++)
                {
                    table.Cells[0, x].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new Printing.TableCells.ValueCell(proof.M0Rks.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new Printing.TableCells.ValueCell(proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The ratio column prints BetaNd_s through GetStressText rather than a value with
                // a unit.
                table.Cells[0, 2].Content = new Printing.TableCells.FormatCell(GetStressText(proof.BetaNd_s), PageFrame.Font);
                table.Cells[0, 3].Content = new Printing.TableCells.ValueCell(proof.MRkss.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                // AlphaM is printed unitless with two decimals.
                table.Cells[0, 4].Content = new Printing.TableCells.ValueCell(proof.AlphaM.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new Printing.TableCells.FormatCell(proof.la.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);

            }
            // Draws the second table after the first, completing the lever-arm shear block.
            table.Draw(g, PageFrame);
        }


        #endregion shear load with lever arm

    }
}
