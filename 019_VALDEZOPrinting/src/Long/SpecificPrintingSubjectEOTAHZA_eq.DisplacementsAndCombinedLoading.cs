/*
 * Prints two report sections for an EOTA-based rail position: seismic displacement tables and the
 * combined tension/shear loading proof. The displacement part reads the selected rail and bolt
 * from the calculation service, fetches the C2 seismic deformations for that bolt, and draws them
 * as two eight-column tables, one for tension and one for shear, onto the shared PageFrame. The
 * combined-loading part inspects the most loaded anchor's interaction proof and hands printing to
 * either the with-reinforcement or the without-reinforcement method. Everything is drawn at
 * PageFrame's current position, so pagination is checked before each table is created.
 */
using System;
using System.Linq;
using System.Drawing;
using VALDEZO.Contracts;
using FentaVan.Printing.Table;
using SellaVia.Measurement;


namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {

        protected override void PrintDisplacements(Graphics g)
        {
            // Displacement tables are printed only for seismic loading in performance category
            // C2. Every other case prints nothing.
            if (Position.Common.Loading.Loading.Equals(ELoading.Seismic))
            {
                if (Position.Common.Loading.PerformanceCategory.Equals(EPerformanceCategory.C2))
                {
                    // The null-conditional makes both values null when _calculationService is
                    // null, so the return below also covers a missing service.
                    IRail selectedRail = _calculationService?.SelectedRail;
                    IBolt selectedBolt = _calculationService?.SelectedBolt;

                    if (selectedRail == null || selectedBolt == null)
                        return;

                    // Both deformation sets come from the same C2 deformation object and are taken
                    // for the selected bolt: sdN feeds the tension table and sdV the shear table.
                    ISeismicDeformationsPerBolt sdN = ((IRailProofEOTA)selectedRail.Proof).SeismicDeformationsForCategoryC2.GetMaxSeismicDeformations_N(selectedBolt);
                    ISeismicDeformationsPerBolt sdV = ((IRailProofEOTA)selectedRail.Proof).SeismicDeformationsForCategoryC2.GetMaxSeismicDeformations_V(selectedBolt);

                    // The table is two units narrower than the client area and starts one unit in
                    // from its left edge, leaving a one-unit margin on each side.
                    double schirm = PageFrame.ClientBound.Width - 2;
                    // Six columns get 14% and columns 5 and 6 get 4%, so the widths sum to 92% of
                    // schirm. With a width of 200, schirm is 198, giving 27.72 and 7.92 per column
                    // and 182.16 in total.
                    double[] columnWidths = new double[8];
                    columnWidths[0] = schirm * 14 / 100;
                    columnWidths[1] = schirm * 14 / 100;
                    columnWidths[2] = schirm * 14 / 100;
                    columnWidths[3] = schirm * 14 / 100;
                    columnWidths[4] = schirm * 14 / 100;
                    columnWidths[5] = schirm * 4 / 100;
                    columnWidths[6] = schirm * 4 / 100;
                    columnWidths[7] = schirm * 14 / 100;

                    // Writes a blank line, the bold section heading, then another blank line
                    // before the first table.
                    PageFrame.OutTextRow(false);
                    PageFrame.OutTextRowf(g, B($"{VALDEZO.Printing.Resources.ResultResource.Displacements}"));
                    PageFrame.OutTextRow(false);

                    // Pagination is checked before the table is constructed, so the Current.Y read
                    // on the next line already reflects any page break. The table is placed 1.5
                    // units above that position.
                    CheckPagination(5);
                    Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths);
                    table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                    // Header cell frames are switched off; the header cells set below draw only a
                    // bottom border through FrameCell.
                    table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    table.HeaderHeight = tableRowHeight;
                    table.RowHeight = tableRowHeight;

                    // Appends one decimal digit to the main unit format: "0.0" becomes "0.00",
                    // while "0" becomes "0.0".
                    string format = _mainLinearUnitFormat + (_mainLinearUnitFormat.Contains(".") ? "0" : ".0");

                    // Headers and values are filled only while the current row still belongs to
                    // the current page. Otherwise the table is drawn with its cells left unset.
                    if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                    {
                        // Only columns 0, 1 and 7 carry content. Columns 2 to 6 get empty LaTeX
                        // cells so the headers keep their layout and bottom border.
                        table.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell($"\\delta_{{N,eq(DLS))}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\frac{N_{Ed}}{N_{Rd,eq}}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[7].Content = new VALDEZO.Printing.TableCells.LaTeXCell($"\\delta_{{N(DLS))}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };

                        // Turns off the frames of the single body row so that only the header's
                        // bottom border is visible.
                        for (int j = 0; j < table.Colums; j++)
                            table.Cells[0, j].IsDrawCellFrame = false;

                        table.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(sdN.Delta_N_eq_DLS.ToString(_linearUnit, format, false), PageFrame.Font);
                        // The ratio is a plain number, printed with two decimals and no unit,
                        // unlike the displacements, which are converted with _linearUnit.
                        table.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(sdN.Beta_N_eq.ToString("0.00"), PageFrame.Font);
                        // The last column uses a FormatCell, whereas the other value columns use
                        // ValueCell.
                        table.Cells[0, 7].Content = new VALDEZO.Printing.TableCells.FormatCell(sdN.Delta_N_DLS.ToString(_linearUnit, format, false), PageFrame.Font);
                    }

                    table.Draw(g, PageFrame);

                    // Drawing the tension table moves PageFrame forward, so a new table for shear
                    // is built at the new position, using the same widths and row heights.
                    CheckPagination(5);
                    table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, columnWidths);
                    table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                    table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    table.HeaderHeight = tableRowHeight;
                    table.RowHeight = tableRowHeight;

                    if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                    {
                        // The shear table uses columns 0 to 3 for the y and x
                        // displacement-and-ratio pairs and column 7 for the total. Columns 4 to 6
                        // stay empty.
                        table.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell($"\\delta_{{V,y,eq(DLS))}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\frac{V_{Ed,y}}{V_{Rd,y,eq}}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell($"\\delta_{{V,x,eq(DLS))}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\frac{V_{Ed,x}}{V_{Rd,x,eq}}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                        table.HeaderCells[7].Content = new VALDEZO.Printing.TableCells.LaTeXCell($"\\delta_{{V(DLS))}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };

                        for (int j = 0; j < table.Colums; j++)
                            table.Cells[0, j].IsDrawCellFrame = false;

                        // Column 0 and column 2 hold the y and x displacements in the main linear
                        // unit. Columns 1 and 3 hold their ratios.
                        table.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(sdV.Delta_Vy_eq_DLS.ToString(_linearUnit, format, false), PageFrame.Font);
                        table.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(sdV.Beta_Vy_eq.ToString("0.00"), PageFrame.Font);
                        table.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(sdV.Delta_Vx_eq_DLS.ToString(_linearUnit, format, false), PageFrame.Font);
                        table.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell(sdV.Beta_Vx_eq.ToString("0.00"), PageFrame.Font);
                        table.Cells[0, 7].Content = new VALDEZO.Printing.TableCells.FormatCell(sdV.Delta_V_DLS.ToString(_linearUnit, format, false), PageFrame.Font);
                    }

                    table.Draw(g, PageFrame);
                }
            }
        }

        /// <summary>
        /// Decides how the combined loading proof is printed for the most loaded anchor of the
        /// selected rail.
        /// </summary>
        protected override void PrintCombinedLoading(Graphics g)

        {
            // Reaches the most loaded anchor through casts of the rail proof to the EOTA
            // interfaces. A proof of another type makes the cast throw.
            IAnchorMaxProofsEOTATotal mla = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)this._calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;

            // When the anchor has no combined tension/shear interaction proof, nothing is printed.
            if (mla.Nc_p_sp_Vc_cp_Interaction == null)
                return;

            // The supplementary reinforcement is read from the shear anchor proof of the
            // interaction's own proof. A null value selects the layout without reinforcement, and
            // the method returns so that only one variant is printed.
            if ((mla.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA).MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete.ShearAnchorProof.SupplementaryReinforcement == null)
            {
                PrintCombinedLoading_Without_Reinforcement(g);
                return;
            }

            // Reached only when supplementary reinforcement is present.
            PrintCombinedLoading_With_Reinforcement(g);

        }
    }
}
