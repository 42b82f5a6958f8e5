/*
 * Prints the shear-load concrete-edge-failure section for the most loaded anchor of the selected
 * rail's EOTA proof. It writes a heading with the standard reference, then the load position line,
 * then a red warning when the proof fails. Next come the design formulas as LaTeX rows and four
 * seven-column tables of the governing values. All output runs through PageFrame's row cursor,
 * with CheckPagination called before each block. The four tables share one column-width array, and
 * their cells are filled only when the cursor's row lies on the page being drawn.
 */
using System;
using System.Drawing;
using System.Linq;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;
using HTP = FentaVan.Printing.Table;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {

        /// <summary>
        /// Draws nothing and returns early if any of these is missing: a rail proof of type
        /// IRailProofEOTA, a shear proof V_c on the most loaded anchor, or an IAnchorProofEOTA
        /// behind that V_c proof.
        /// </summary>
        protected override void PrintConcreteEdgeFailure(Graphics g)
        {
            // The `as` cast yields null for any other proof type, and the null-conditional then
            // makes maxLoadedAnchor null, which the guard below catches.
            var maxLoadedAnchor = (_calculationService.SelectedRail.Proof as IRailProofEOTA)?.AnchorProofTotal.
                MaxLoadedAnchor;
            // This guard is what makes the later unchecked cast and the MaxProofs accesses
            // non-null for the rest of the method.
            if (maxLoadedAnchor?.V_c == null ||
                !(maxLoadedAnchor.V_c.Proof is IAnchorProofEOTA proofEOTA)) return;

            // Despite its name, this is the table width: the client width minus 2, the same width
            // passed to every table constructor below.
            var ballHeight = PageFrame.ClientBound.Width - 2;
            // Seven equal columns of 14% each fill 98% of the table width. For example, a client
            // width of 102 gives 100, so each column is 14 and the total is 98.
            var tableWidths = new double[]
            {
                0.14 * ballHeight,
                0.14 * ballHeight,
                0.14 * ballHeight,
                0.14 * ballHeight,
                0.14 * ballHeight,
                0.14 * ballHeight,
                0.14 * ballHeight
            };

            // This cannot be null here, because the guard above already matched the same
            // expression against IAnchorProofEOTA.
            var eotaProof = maxLoadedAnchor.V_c.Proof as IAnchorProofEOTA;

            // Governing shear proof, used for the values in tables 1, 3 and 4; table 2 reads the
            // same object through eotaProof.MaxProofs.V_c.
            var shearMaxProost = eotaProof.MaxProofs.V_c;
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{VALDEZO.Printing.Resources.ResultResource.ShearLoad} - {VALDEZO.Printing.Resources.ResultResource.ConcreteEdgeFailure}"), false);
            // The TAB tag places the standard reference at ClientBound.Width -
            // distanceToRightEdge, so it sits near the right edge of the heading row.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.2.5"}");
            
            PageFrame.OutTextRow(false);

            // Load position is the first point load's x plus the governing proof's offset dx, both
            // read in _linearUnit and wrapped back into a Linear. For example, x = 200 mm and dx =
            // 50 mm gives 250 mm. Pointloads must hold at least one entry.
            var vc_temp = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + eotaProof.MaxProofs.V_c.dx[_linearUnit]
                , _linearUnit);
            // The anchor index is printed one-based, so Index 0 appears as anchor 1. The last
            // argument is true only when the utilization Beta_V_c is below
            // ProgramProperties.MaxStressUtilization.
            PageFrame.OutTextRowf(g, $"{VALDEZO.Printing.Resources.ResultResource.ShearLoad}, {VALDEZO.Printing.Resources.ResultResource.Anchor} {maxLoadedAnchor.V_c.Index+1}, {VALDEZO.Printing.Resources.ResultResource.loadPosition} {V("x", "cb,1")} = {vc_temp.ToString(_linearUnit)}", shearMaxProost.Beta_V_c < ProgramProperties.MaxStressUtilization);

            // The warning is printed only when there is no supplementary reinforcement and the
            // utilization exceeds the limit. It is drawn in bold red at the frame's current X and
            // row.
            if (eotaProof.MaxProofs.V_c.SupplementaryReinforcement == null &&
                eotaProof.MaxProofs.V_c.Beta_V_c > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                    $"  </BOLD/{VALDEZO.Printing.Resources.ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
                    true, Color.Red);

            CheckPagination(2);
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRow(false);

            // Doubled backslashes in the C# string become single LaTeX backslashes, and the
            // decimal commas (0,5 and 1,5) are printed as written.
            PageFrame.Formulas.OutTextRow(g, "V^a_{Ed,y} \\le V_{Rd,c,y} = \\frac{V_{Rk,c,y} }{ \\gamma_{Mc}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g,
                "V_{Rk,c,y} = V^0_{Rk,c,y} \\cdot \\psi_{ch,s,V} \\cdot \\psi_{ch,c,V} \\cdot \\psi_{ch,h,N} \\cdot \\psi_{re,V}");
            CheckPagination(2); 
            PageFrame.OutTextRow(true);
          
            PageFrame.Formulas.OutTextRow(g, "V^0_{Rk, c, y} = k_{12} \\cdot \\sqrt{f_{ck}} \\cdot c_1^{4 / 3}");
            CheckPagination(2);

            // Advances two rows before each psi factor, leaving space for the taller fraction
            // formulas.
            PageFrame.OutTextRow(2, true);
            // This call passes false, and the next call writes the s_cr,V definition at tab stop
            // _tabs[2], so the definition follows the factor formula.
            PageFrame.Formulas.OutTextRow(g,
                "\\psi_{ch,s,V}=\\frac {1} {1 + \\sum_{i=1}^{n_{ch,V}} \\left [  {\\left ( 1- \\frac {s_{i}} {s_{cr,V}} \\right ) }^{1,5} \\cdot \\frac {V_{i}} {V_{0}} \\right ]}",
                false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2],
                "s_{cr,V} = 4 \\cdot c_1 + 2 \\cdot b_{ch}");
           

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g,
                "\\psi_{ch, c, V} = \\left(\\frac{c_2 }{ c_{cr, V}}\\right)^{0,5} \\le 1 ",false);

            PageFrame.Formulas.OutTextRow(g, _tabs[2],
                "c_{cr,V} = 0,5 \\cdot s_{cr,V}");

            CheckPagination(2);
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g,
                "\\psi_{ch, h, V} = \\left(\\frac{h}{h_{cr,V}}\\right)^{0,5} \\le 1  ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2],
                "h_{cr,V} = 2 \\cdot c_1 + 2 \\cdot h_{ch}");


            // Asks for room for five rows before each table, which covers the header, the single
            // data row and the empty lines below.
            CheckPagination(5);
            // The table is one row high and starts one unit in from the left edge, 1.5 above the
            // current Y; its width matches the base used for tableWidths.
            var tabel = new HTP.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tabel.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // ToList is needed because ForEach is defined on List and not on the header cell
            // collection; it removes the frame from every header cell.
            tabel.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tabel.HeaderHeight = tableRowHeight;
            tabel.RowHeight = tableRowHeight;

            // Headers and values are set only when the cursor's row is on the current page.
            // Otherwise Draw still runs on a table whose cells keep their default content.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Units go into the headers through _pointloadUnitSymbol, and the value cells
                // below are formatted with false as the third argument.
                tabel.HeaderCells[0].Content = new LaTeXCell($"V_{{Rk,c,y}} {_pointloadUnitSymbol}",
                    PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel.HeaderCells[1].Content = new LaTeXCell("\\gamma_{Mc}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel.HeaderCells[3].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}",
                    PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,c,y}} {_pointloadUnitSymbol}",
                    PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel.HeaderCells[6].Content = new LaTeXCell($"\\beta=\\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,c,y}}}}",
                   PageFrame.Font)
                { FrameCell = EFrameCell.bottom };


                // The frame is turned off on every cell of the single data row, so only the bottom
                // frames of the header cells are drawn.
                for (var i = 0; i < tabel.Colums; i++)
                {
                    tabel.Cells[0, i].IsDrawCellFrame = false;
                }

                tabel.Cells[0, 0].Content = new ValueCell(shearMaxProost.VRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tabel.Cells[0, 1].Content = new ValueCell(shearMaxProost.GammaM_c.ToString("0.00"), PageFrame.Font);
                tabel.Cells[0, 3].Content = new ValueCell(shearMaxProost.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The relation sign comes from getCompareSign on the SI values of VaEd and VRd_c,
                // so the displayed unit does not affect the comparison.
                tabel.Cells[0, 4].Content = new FormatCell(getCompareSign(shearMaxProost.VaEd.ValueSI, shearMaxProost.VRd_c.ValueSI), PageFrame.Font);
                tabel.Cells[0, 5].Content = new ValueCell(shearMaxProost.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The utilization is shown only without supplementary reinforcement; with
                // reinforcement the cell reads "N/A", which matches the warning rule above.
                tabel.Cells[0, 6].Content = new FormatCell(shearMaxProost.SupplementaryReinforcement == null ? GetStressText(shearMaxProost.Beta_V_c) : "N/A", PageFrame.Font);
            }

            tabel.Draw(g, PageFrame);
            // Moves the row cursor back one row after Draw, so the next table starts one row
            // higher than Draw alone would leave it and the tables stack closely.
            PageFrame.Row -= 1;

            CheckPagination(5);
            var tabel2 = new HTP.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tabel2.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tabel2.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tabel2.HeaderHeight = tableRowHeight;
            tabel2.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tabel2.HeaderCells[0].Content = new LaTeXCell("k_{12}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                // Replacing "²" with "^2]" turns a symbol such as "N/mm²" into a LaTeX superscript
                // and closes the bracket opened before it.
                tabel2.HeaderCells[1].Content = new LaTeXCell(
                    $"f_{{ck}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel2.HeaderCells[2].Content = new LaTeXCell("c_1 " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel2.HeaderCells[3].Content = new LaTeXCell("V^0_{Rk,c} " + _pointloadUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel2.HeaderCells[4].Content = new LaTeXCell("s " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel2.HeaderCells[5].Content = new LaTeXCell("b_{ch} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel2.HeaderCells[6].Content = new LaTeXCell("s_{cr,V} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };


                for (var i = 0; i < tabel2.Colums; i++)
                {
                    tabel2.Cells[0, i].IsDrawCellFrame = false;
                }

                tabel2.Cells[0, 0].Content = new ValueCell(eotaProof.MaxProofs.V_c.k12.ToString("0.00"), PageFrame.Font);
                // f_ck is always printed in N/mm², whatever the user's load unit, to match the
                // fixed unit in its header.
                tabel2.Cells[0, 1].Content = new ValueCell(eotaProof.MaxProofs.V_c.fck_cyl.ToString(Distributedload.N_mm2, false), PageFrame.Font);
                tabel2.Cells[0, 2].Content = new ValueCell(eotaProof.MaxProofs.V_c.c1_.ToString(_linearUnit, false), PageFrame.Font);
                tabel2.Cells[0, 3].Content = new ValueCell(eotaProof.MaxProofs.V_c.V0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tabel2.Cells[0, 4].Content = new ValueCell(eotaProof.MaxProofs.V_c.s.ToString(_linearUnit, false), PageFrame.Font);
                tabel2.Cells[0, 5].Content = new ValueCell(eotaProof.MaxProofs.V_c.bch.ToString(_linearUnit, false), PageFrame.Font);
                tabel2.Cells[0, 6].Content = new ValueCell(eotaProof.MaxProofs.V_c.S_cr_V.ToString(_linearUnit, false), PageFrame.Font);
            }

            tabel2.Draw(g, PageFrame);
            PageFrame.Row -= 1;
            CheckPagination(5);

            var tabel3 = new HTP.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tabel3.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tabel3.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tabel3.HeaderHeight = tableRowHeight;
            tabel3.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tabel3.HeaderCells[0].Content = new LaTeXCell("\\psi_{ch,s,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel3.HeaderCells[1].Content = new LaTeXCell("c_{2,1} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel3.HeaderCells[2].Content = new LaTeXCell("c_{2,2} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel3.HeaderCells[3].Content = new LaTeXCell("c_{cr,V} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel3.HeaderCells[4].Content = new LaTeXCell("\\psi_{ch,c,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel3.HeaderCells[5].Content = new LaTeXCell("h " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel3.HeaderCells[6].Content = new LaTeXCell("h_{ch} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };


                for (var i = 0; i < tabel3.Colums; i++)
                {
                    tabel3.Cells[0, i].IsDrawCellFrame = false;
                }

                // The psi factors are dimensionless and printed with two decimals, like k_12, γ_Mc
                // and ψ_re,V.
                tabel3.Cells[0, 0].Content = new ValueCell(shearMaxProost.Psi_ch_sV.ToString("0.00"), PageFrame.Font);
                // The edge distances c21 and c22 are printed only when the geometry has edge E1 or
                // E2 respectively; otherwise the cell shows "N/A".
                tabel3.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeE1 ? shearMaxProost.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                tabel3.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeE2 ? shearMaxProost.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                tabel3.Cells[0, 3].Content = new ValueCell(shearMaxProost.C_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                tabel3.Cells[0, 4].Content = new ValueCell(shearMaxProost.Psi_ch_cV.ToString("0.00"), PageFrame.Font);
                tabel3.Cells[0, 5].Content = new ValueCell(shearMaxProost.h.ToString(_linearUnit, false), PageFrame.Font);
                tabel3.Cells[0, 6].Content = new ValueCell(shearMaxProost.hch.ToString(_linearUnit, false), PageFrame.Font);
            }

            tabel3.Draw(g, PageFrame);
            PageFrame.Row -= 1;
            CheckPagination(5);

            var tabel4 = new HTP.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2, 1, tableWidths);
            tabel4.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tabel4.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tabel4.HeaderHeight = tableRowHeight;
            tabel4.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tabel4.HeaderCells[0].Content = new LaTeXCell("h_{cr,V} " + _linearUnitSymbol, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel4.HeaderCells[1].Content = new LaTeXCell("\\psi_{ch,h,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel4.HeaderCells[2].Content = new LaTeXCell("\\psi_{re,V}", PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                // The last four header cells are left empty, and their data cells are never set,
                // so the final table fills only three columns.
                tabel4.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel4.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel4.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };
                tabel4.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font)
                { FrameCell = EFrameCell.bottom };


                for (var i = 0; i < tabel4.Colums; i++)
                {
                    tabel4.Cells[0, i].IsDrawCellFrame = false;
                }

                tabel4.Cells[0, 0].Content = new ValueCell(shearMaxProost.H_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                tabel4.Cells[0, 1].Content = new ValueCell(shearMaxProost.Psi_ch_hV.ToString("0.00"), PageFrame.Font);
                tabel4.Cells[0, 2].Content = new ValueCell(shearMaxProost.Psi_reV.ToString("0.00"), PageFrame.Font);
            }

            // No row step-back follows this last table, so the cursor stays where Draw leaves it
            // for whatever the caller prints next.
            tabel4.Draw(g, PageFrame);
        }

    }
}
