/*
 * Prints the concrete edge failure check under shear for the most heavily loaded anchor of the
 * selected rail into a paged report. The output is a heading with the norm reference, the load
 * position, the chain of design formulas rendered as LaTeX, and four one-row tables of
 * intermediate and final values. All values come from the proof stored on
 * _calculationService.SelectedRail, and everything is written through PageFrame, whose Row cursor
 * moves forward as rows and tables are emitted. CheckPagination runs before each block with the
 * number of rows that block needs. A table's cells are filled only when its starting row lies on
 * the current page; otherwise the table is drawn empty.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using FentaVan.Printing.Table;
using VALDEZO.Services;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {

        /// <summary>
        /// Prints nothing when no concrete edge shear proof of the expected type exists. Otherwise
        /// it writes heading, formulas and tables in a fixed order, because each step places its
        /// output at the current PageFrame.Row.
        /// </summary>
        protected override void PrintConcreteEdgeFailure(Graphics g)
        {
            // The cast assumes the selected rail's proof implements IRailProofEOTA; any other
            // proof type throws InvalidCastException here instead of returning quietly.
            IAnchorMaxProofsEOTATotal anchorMaxProofs = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
            // Guard: with no V_c entry, or a proof that is not IAnchorProofEOTA, the method
            // returns before writing any row.
            if (anchorMaxProofs.V_c == null || !(anchorMaxProofs.V_c.Proof is IAnchorProofEOTA))
                return;

            // The width is reduced by 2 to match the table width and the +1 left offset used in
            // every Table constructor below.
            var width = PageFrame.ClientBound.Width - 2;
            // Nine columns, each 0.14 of the width (a width of 180 gives 25.2 per column). All
            // four tables reuse this array, so their columns line up under each other.
            var chs = new[] { 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width, 0.14 * width };

            // The as-cast cannot yield null here because the guard above already checked the type.
            var maxProof = anchorMaxProofs.V_c.Proof as IAnchorProofEOTA;
            // anchorProof is the concrete edge shear result inside the max proof. Every value
            // printed in the tables and the utilization check is read from it.
            var anchorProof = maxProof.MaxProofs.V_c;

            // Blank row to separate this section from the previous output.
            PageFrame.OutTextRow(false);
            // Kopfzeile
            PageFrame.OutTextRowf(g, B(string.Format("{0} - {1}", ResultResource.ShearLoad, ResultResource.ConcreteEdgeFailure)), false);
            // The TAB tag positions the norm reference distanceToRightEdge in from the right edge
            // of the client area.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "EN 1992-4, 7.4.2.5"));
            PageFrame.OutTextRow(false);

            // Load position is the x of the first point load plus the anchor's dx, both read in
            // _linearUnit (100 mm plus 25 mm gives 125 mm). The row that follows numbers the
            // anchor one-based, so Index 0 prints as anchor 1.
            Linear distToMaxAnchorLine = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.V_c.dx.get_Value(_linearUnit), _linearUnit);

            // Belastungslage
            PageFrame.OutTextRowf(g,
                string.Format("{0}, {1} {2}, {3} {4} = {5}", ResultResource.ShearLoad, ResultResource.Anchor, anchorMaxProofs.V_c.Index + 1, ResultResource.loadPosition, V("x", "cb,1"), distToMaxAnchorLine.ToString(_linearUnit)),
                (anchorProof.Beta_V_c < VALDEZO.Contracts.ProgramProperties.MaxStressUtilization));

            // The red warning appears only without supplementary reinforcement and when Beta_V_c
            // strictly exceeds MaxStressUtilization. A value equal to the limit prints no warning.
            // With reinforcement there is never a warning, and the beta cell shows N/A instead.
            if (maxProof.MaxProofs.V_c.SupplementaryReinforcement == null)
            {
                if (maxProof.MaxProofs.V_c.Beta_V_c > VALDEZO.Contracts.ProgramProperties.MaxStressUtilization)
                {
                    // Written at the current X and Row in bold red, so it follows the load
                    // position text.
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, "  </BOLD/" + ResultResource.ProofOfTheChannelIsNotFulfilled + "/>", true, System.Drawing.Color.Red);
                }
            }
            // Reserve room for the next two rows before the formula block starts.
            CheckPagination(2);

            // -------------------------------------Proof Concrete edge failure----------------------------------------------

            PageFrame.OutTextRow(false);
            // Second blank row, so two empty rows separate the header from the formulas.
            PageFrame.OutTextRow(false);

            // The formula chain runs from the design check down to the basic value, one formula
            // per step. Each step is preceded by a pagination check, so a formula is not split
            // from its row.
            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,y} \le V_{Rd,c,y,eq} = \frac{V_{Rk,c,y,eq} }{ \gamma_{Mc}}");

            CheckPagination(2);

            PageFrame.OutTextRow(true);
            // Design resistance including the gap and seismic factors, whose values appear in the
            // first table.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,y,eq} = \alpha_{gap} \cdot \alpha_{eq} \cdot V_{Rk,c,y}");

            CheckPagination(2);

            PageFrame.OutTextRow(true);
            // Characteristic resistance as the basic value times the four psi factors listed in
            // the following formulas and tables.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,y} = V^0_{Rk,c,y} \cdot \psi_{ch,s,V} \cdot \psi_{ch,c,V} \cdot \psi_{ch,h,N} \cdot \psi_{re,V}");

            CheckPagination(2);

            PageFrame.OutTextRow(true);
            // Basic resistance from k12, fck and c1; the second table prints these inputs next to
            // the resulting value.
            PageFrame.Formulas.OutTextRow(g, @"V^0_{Rk, c, y} = k_{12} \cdot \sqrt{f_{ck}} \cdot c_1^{4 / 3}");

            CheckPagination(2);

            // The two following calls print the main formula and its auxiliary definition as one
            // group.
            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,s,V}=\frac {1} {1 + \sum_{i=1}^{n_{ch,V}} \left [  {\left ( 1- \frac {s_{i}} {s_{cr,V}} \right ) }^{1,5} \cdot \frac {V_{i}} {V_{0}} \right ]}", false);
            // The auxiliary definition of s_cr,V is written at tab position _tabs[2].
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"s_{cr,V} = 4 \cdot c_1 + 2 \cdot b_{ch}");

            CheckPagination(2);

            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, c, V} = \left(\frac{c_2 }{ c_{cr, V}}\right)^{0,5} \le 1 ", false);
            // c_cr,V is half of s_cr,V, so it depends on both c1 and b_ch.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"c_{cr,V} = 0,5 \cdot s_{cr,V}");

            CheckPagination(2);

            PageFrame.OutTextRow(2, true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, h, V} = \left(\frac{h}{h_{cr,V}}\right)^{0,5} \le 1  ", false);
            // h_cr,V grows with both the edge distance c1 and the channel height h_ch.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"h_{cr,V} = 2 \cdot c_1 + 2 \cdot h_{ch}");

            // Five rows are reserved for a table, more than for a formula, to keep header and
            // value row together.
            CheckPagination(5);
            // Placed 1.5 above the current Y with one data row. The same construction is repeated
            // for each of the four tables.
            Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, chs);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;


            // Header cell frames are turned off. Only the bottom line set through FrameCell on
            // each header's content remains, which underlines the headers.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Cells are filled only if the table's starting row is on the current page; otherwise
            // it is drawn without content.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {

                table.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"V_{Rk,c,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\alpha_{gap}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"V_{Rk,c,y,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"V^a_{Ed,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\le", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[7].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"V_{Rd,c,y,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[8].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\beta=\frac{V^a_{Ed,y}}{V_{Rd,c,y,eq}}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };

                // Frames are switched off for every cell of the value row, so only the header
                // underline is visible.
                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                // Forces use _pointloadUnit with _mainPointloadUnitFormat; dimensionless factors
                // print with two decimals.
                table.Cells[0, 0].Content = new ValueCell(anchorProof.V0Rk_c_y_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(anchorProof.Alpha_gap.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(anchorProof.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(anchorProof.VRk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(anchorProof.GammaM_c.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(anchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The compare sign is computed from the SI values, so the chosen display unit does
                // not affect it.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(anchorProof.VaEd.ValueSI, anchorProof.VRd_c.ValueSI), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell(anchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // With supplementary reinforcement, N/A replaces the utilization, matching the
                // skipped red warning above.
                table.Cells[0, 8].Content = new FormatCell((anchorProof.SupplementaryReinforcement == null) ? GetStressText(anchorProof.Beta_V_c) : @"N/A", PageFrame.Font);

            }

            table.Draw(g, PageFrame);
            // Moves the cursor back one row after drawing, so the next table starts closer to this
            // one.
            PageFrame.Row -= 1;

            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, chs);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;


            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {

                table.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"k_{12}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                // The N/mm² symbol becomes LaTeX by replacing "²" with "^2]", which also closes
                // the bracket; N/mm² yields "f_{ck} [N/mm^2]".
                table.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"f_{ck} [" + Distributedload.N_mm2.Symbol.Replace("²", "^2]"), PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"c_1 " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell("V^0_{Rk,c} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"s " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"b_{ch} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"s_{cr,V} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };


                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell((anchorProof.k12).ToString("0.00"), PageFrame.Font);
                // fck is always shown in N/mm², regardless of the unit chosen for lengths and
                // forces.
                table.Cells[0, 1].Content = new ValueCell(anchorProof.fck_cyl.ToString(Distributedload.N_mm2, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(anchorProof.c1_.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(anchorProof.V0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell((anchorProof.s).ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(anchorProof.bch.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(anchorProof.S_cr_V.ToString(_linearUnit, false), PageFrame.Font);
            }

            table.Draw(g, PageFrame);
            PageFrame.Row -= 1;

            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, chs);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;


            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\psi_{ch,s,V}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                // c_{2,1} and c_{2,2} are the lateral edge distances on either side, and their
                // values below depend on which edges exist.
                table.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"c_{2,1} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"c_{2,2} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"c_{cr,V} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\psi_{ch,c,V}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"h " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"h_{ch} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };


                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(anchorProof.Psi_ch_sV.ToString("0.00"), PageFrame.Font);
                // The value appears only when edge E1 exists in the geometry; otherwise N/A is
                // shown. c_{2,2} follows the same rule with edge E2.
                table.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeE1 ? anchorProof.c21.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeE2 ? anchorProof.c22.ToString(_linearUnit, false) : "N/A", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(anchorProof.C_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(anchorProof.Psi_ch_cV.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(anchorProof.h.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(anchorProof.hch.ToString(_linearUnit, false), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            // Same backward step as after the earlier tables, keeping the third and fourth tables
            // close together.
            PageFrame.Row -= 1;

            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, chs);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;


            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"h_{cr,V} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\psi_{ch,h,V}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell(@"\psi_{re,V}", PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                // Empty cells fill the remaining header slots so the bottom underline continues
                // across those columns.
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };


                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(anchorProof.H_cr_V.ToString(_linearUnit, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(anchorProof.Psi_ch_hV.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(anchorProof.Psi_reV.ToString("0.00"), PageFrame.Font);
            }
            // The last table has no backward row step, so the empty lines set through
            // EmptyLinesUnderTheTable separate it from the next section.
            table.Draw(g, PageFrame);


        }

    }
}
