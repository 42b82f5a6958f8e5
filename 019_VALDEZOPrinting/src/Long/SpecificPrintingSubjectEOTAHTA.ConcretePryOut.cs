/*
 * Prints the concrete pry-out check for shear load on the most heavily loaded anchor of the
 * selected rail. It writes a heading with the standard clause, the anchor and its load position, a
 * red warning when the utilization exceeds the allowed limit, two formulas, and two one-row tables
 * of values. All data comes from the maximal V_cp proof of that anchor. Rows are written one after
 * another into PageFrame, with CheckPagination called before each block. Table cells are filled
 * only when the current row's page is the current page.
 */
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        protected override void PrintConcretePryOutFailure(Graphics g)
        {
            // Takes the governing anchor from the rail's total anchor proof; getAs views the rail
            // proof through the EOTA rail interface.
            var load = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;

            // Prints nothing at all when there is no pry-out result, or when its proof is not an
            // EOTA anchor proof, so the cast below cannot yield null.
            if (load.V_cp == null || !(load.V_cp.Proof is IAnchorProofEOTA))
            {
                return;
            }

            // Matches the table width passed to Table below. Eight columns at 0.12 use 96% of it,
            // and the seven columns at 0.14 later use 98%.
            var w = PageFrame.ClientBound.Width - 2f;
            var cells = new double[] { 0.12 * w, 0.12 * w, 0.12 * w, 0.12 * w, 0.12 * w, 0.12 * w, 0.12 * w, 0.12 * w };

            var a = load.V_cp.Proof as IAnchorProofEOTA;
            var maxProof = a.MaxProofs.V_cp;

            // The load position is the x of the first point load plus the governing proof's dx
            // offset, both in _linearUnit; for example, x = 100 and dx = 25 print 125. Pointloads
            // must hold at least one entry.
            double v = Position.Loads.Pointloads[0].x[_linearUnit] + a.MaxProofs.V_cp.dx.get_Value(_linearUnit);

            this.PageFrame.OutTextRow(false);
            this.PageFrame.OutTextRowf(g, B($"{ResultResource.ShearLoad} - {ResultResource.ConcretePryOutFailure}"), false);
            this.PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.2.4"}");
            this.PageFrame.OutTextRow(false);
            // The boolean argument is true only when Beta_V_cp is strictly below the limit. At
            // exactly the limit it is false, yet the warning below is not printed either, because
            // that test is strictly greater.
            this.PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {load.V_cp.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {Linear.Create(v, _linearUnit).ToString(_linearUnit)}", maxProof.Beta_V_cp < ProgramProperties.MaxStressUtilization);

            if (maxProof.Beta_V_cp > ProgramProperties.MaxStressUtilization)
            {
                // The warning is written in bold red on the same row, at the current X position.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, System.Drawing.Color.Red);
            }

            // Each formula needs the rows for the blank line and the formula itself, so pagination
            // is checked for two rows first.
            CheckPagination(2);
            this.PageFrame.OutTextRow(true);
            // Doubled braces in these interpolated strings produce literal LaTeX braces, so
            // "V_{{Rk,cp,y}}" is emitted as "V_{Rk,cp,y}".
            PageFrame.Formulas.OutTextRow(g, $"V^a_{{Ed,y}} \\le V_{{Rd,cp,y}} = \\frac{{V_{{Rk,cp,y}} }}{{ \\gamma_{{Mc}}}}");

            CheckPagination(2);
            this.PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"V_{{Rk,cp,y}} = k_8 \\cdot N_{{Rk,c}}");

            // Asks for five rows ahead of the first table.
            CheckPagination(5);

            // One data row, placed 1.5 above the current Y and inset by one unit from the left
            // edge.
            var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, cells);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header frames are switched off; each header cell instead gets a bottom line through
            // FrameCell.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Headers and values are assigned only if the current row still lies on the current
            // page. Otherwise the table is drawn without this content.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"k_8", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[1].Content = new LaTeXCell($"N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[2].Content = new LaTeXCell($"V_{{Rk,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[3].Content = new LaTeXCell($"\\gamma_{{Mc}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[4].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[5].Content = new LaTeXCell($"\\le", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[6].Content = new LaTeXCell($"V_{{Rd,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[7].Content = new LaTeXCell($"\\beta=\\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,cp,y}}}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                // The data row also draws no frame, so only the header's bottom lines are visible.
                for (var col = 0; col < table.Colums; col++)
                {
                    table.Cells[0, col].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell($"{maxProof.K8.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell($"{maxProof.NRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell($"{maxProof.VRk_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell($"{maxProof.GammaM_c.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell($"{maxProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // getCompareSign compares the SI values of the design load and the resistance to
                // pick the sign shown between them.
                table.Cells[0, 5].Content = new FormatCell(getCompareSign(maxProof.VaEd.ValueSI, maxProof.VRd_cp.ValueSI), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell($"{maxProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // GetStressText formats the utilization Beta_V_cp; the header above labels it as
                // the ratio of design load to design resistance.
                table.Cells[0, 7].Content = new FormatCell(GetStressText(maxProof.Beta_V_cp), PageFrame.Font);
            }

            table.Draw(g, PageFrame);

            // The second table has seven equal columns at 0.14 of w.
            cells = new double[] { 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w };
            // Moves the row counter back by one before the second table is placed, so it starts
            // one row higher than it otherwise would.
            PageFrame.Row -= 1;
            CheckPagination(5);

            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, cells);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N^0_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[1].Content = new LaTeXCell($"\\psi_{{ch,s,N}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[2].Content = new LaTeXCell($"\\psi_{{ch,e,N}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[3].Content = new LaTeXCell($"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[4].Content = new LaTeXCell($"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[5].Content = new LaTeXCell($"\\psi_{{ch,c,N}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                table.HeaderCells[6].Content = new LaTeXCell($"\\psi_{{re,N}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom,
                };

                for (var col = 0; col < table.Colums; col++)
                {
                    table.Cells[0, col].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell($"{maxProof.N0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false)}", PageFrame.Font);
                // The psi factors come from the NRkc shear anchor proof, and each is printed with
                // two decimals.
                table.Cells[0, 1].Content = new ValueCell($"{maxProof.NRkc_ShearAnchorProof.Psi_ch_sN.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell($"{maxProof.NRkc_ShearAnchorProof.Psi_ch_eN.ToString("0.00")}", PageFrame.Font);
                // The edge distance c21 is printed only when the geometry has edge E1; otherwise
                // "N/A" is shown. c22 below follows the same rule with E2.
                table.Cells[0, 3].Content = new ValueCell($"{(Position.Geometry.EdgeE1 ? maxProof.c21.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell($"{(Position.Geometry.EdgeE2 ? maxProof.c22.ToString(_linearUnit, false) : "N/A")}", PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell($"{maxProof.NRkc_ShearAnchorProof.Psi_ch_cN.ToString("0.00")}", PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell($"{maxProof.NRkc_ShearAnchorProof.Psi_reN.ToString("0.00")}", PageFrame.Font);
            }

            table.Draw(g, PageFrame);



        }
    }
}
