/*
 * Prints the concrete blowout failure part of the tension proof for the most loaded anchor of the
 * selected rail. It reads the rail's proof and stops early when the blowout proof is missing or of
 * another kind. Otherwise it writes a heading, a red warning when utilization is over the program
 * limit, and the formula set as LaTeX rows, then a table of base input values. After that it
 * prints up to two result groups, one for the c1 (parallel to the edge) case and one for the c2
 * (perpendicular) case. Each group is a resistance table followed by a factor table, and a group
 * is skipped when its basic resistance is NaN. All output moves the shared PageFrame cursor, so
 * the order of the calls sets the page layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

using SellaVia;
using SellaVia.Contact;
using SellaVia.Log;
using SellaVia.Measurement;

using FentaVan.Extensions;
using FentaVan.Printing;
using FentaVan.Printing.Table;

using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using Object = System.Object;
using File = System.IO.File;
using Path = System.IO.Path;
using Pen = System.Drawing.Pen;



namespace VALDEZO.Printing.Long 
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Overrides the base class hook. The g parameter is only the drawing target for text rows,
        /// formulas and tables. Row position, page and bounds are read from PageFrame at each step.
        /// </summary>
        protected override void PrintConcreteBlowoutFailure(Graphics g)
        {
            // The direct cast throws if the rail proof does not implement IRailProofEOTA. Only the
            // anchor chosen as MaxLoadedAnchor is reported.
            var c = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
            // Nothing is printed, not even the heading, when no blowout proof exists or it is not
            // an EOTA anchor proof. This guard is also what makes the cast below safe.
            if (c.N_cb == null || !(c.N_cb.Proof is IAnchorProofEOTA)) return;

            // The 2-unit reduction matches the table width passed to every Table constructor
            // below, so the columns fit that width.
            double clientBoundWidth = PageFrame.ClientBound.Width - 2f;
            // Holds absolute column widths rather than fractions. The seven equal columns take
            // 0.98 of the width. For a client width of 502, each column is 0.14 × 500 = 70 and the
            // total is 490. All five tables share this array, so their columns line up vertically.
            double[] cellWidthRatios = {
                                           0.14 * clientBoundWidth,
                                           0.14 * clientBoundWidth,
                                           0.14 * clientBoundWidth,
                                           0.14 * clientBoundWidth,
                                           0.14 * clientBoundWidth,
                                           0.14 * clientBoundWidth,
                                           0.14 * clientBoundWidth,
                                       };

            var maxLoadedProof = (IAnchorProofEOTA)c.N_cb.Proof;
            // nc holds every value shown below: the inputs, the c1 and c2 resistances, the psi
            // factors and the utilizations.
            var nc = maxLoadedProof.MaxProofs.N_cb.Ncb;
            PageFrame.OutTextRow();

            PageFrame.OutTextRowf(g, B(string.Format("{0} - {1}", ResultResource.TensionLoad, ResultResource.ConcreteBlowoutFailure)), false);
            // The </TAB/x/> markup places the reference text at a fixed distance from the right
            // edge of the client area.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge,
                "EN 1992-4, 7.4.1.7"));
            PageFrame.OutTextRow();

            // The check is strictly greater than the limit, so a utilization exactly equal to
            // MaxStressUtilization gets no warning.
            if (nc.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                    string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled),
                    true, Color.Red);
            }

            // Each formula block is preceded by CheckPagination with a row count: 2 before
            // formulas, 5 before tables. The OutTextRow(true) calls add the spacing rows between
            // blocks.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N^a_{Ed} \le N_{Rd,cb}=\frac{N_{Rk,cb}}{\gamma_{Mc}}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,cb}=N^0_{Rk,cb} \cdot \psi_{ch,s,Nb} \cdot \psi_{ch,c,Nb} \cdot \psi_{ch,h,Nb}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N^0_{Rk,cb}=k_5 \cdot c_1 \cdot \sqrt{A_h} \cdot \sqrt{f_{ck}}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.OutTextRow(true);

            // This formula and the s_cr,Nb definition on the next line share a row. The definition
            // is placed at tab stop _tabs[2].
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,s,Nb}=\frac{1}{1+\sum_{i=1}^{n_{ch,N}} [ \left ( 1-\frac{S_i}{S_{cr,Nb}} \right )^{1.5} \cdot \frac{N_i}{N_0}  ]}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "s_{cr,Nb}=4c_1");
            PageFrame.OutTextRow(true);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // As with the spacing factor, the c_cr,Nb definition goes at _tabs[2] next to the edge
            // factor formula.
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, c, Nb} =\left ( \frac{c_2}{c_{cr,Nb}}  \right )^{0.5}\le1", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "c_{cr,Nb}=s_{cr,Nb}/2=2c_{1}");
            PageFrame.OutTextRow(true);
            PageFrame.OutTextRow(true);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The f definition printed beside this formula gives the limit used in the height
            // factor.
            PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,h,Nb}=\frac{h_{ef+f}}{4c_1}\le \frac{2c_1+f}{4c_1}\le1", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], "f=h-h_{ef}\\le 2c_1");
            PageFrame.OutTextRow(true);

            // Five rows are requested before the table, as before every table below.
            CheckPagination(5);

            // This is a one-row table placed 1.5 above the current Y and inset by 1 from the left
            // bound. It uses the shared column widths.
            Table t = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidthRatios);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

            // Frames are turned off for all header cells. Each header's content then gets a bottom
            // frame only, which draws a rule under the headers.
            t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;

            // Header and value contents are filled only when the current row is on the current
            // page. Otherwise t.Draw below still runs, but with empty cells.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new LaTeXCell(@"k_5", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The unit symbol's "²" becomes LaTeX "^2]", which also closes the bracket. For
                // example, "N/mm²" gives "{f}_{ck} [N/mm^2]".
                t.HeaderCells[1].Content = new LaTeXCell(@"{f}_{ck} [" + Distributedload.N_mm2.Symbol.Replace("²", "^2]"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new LaTeXCell(@"A_h [" + Distributedload.N_mm2.Symbol.Replace("²", "^2]"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"h" + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new LaTeXCell(@"h_{ef}" + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[5].Content = new LaTeXCell(@"f " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The seventh column has an empty header, and its value cell is never filled.
                t.HeaderCells[6].Content = new LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Value row frames are turned off so that only the rule under the header shows.
                for (int i = 0; i < t.Colums; i++)
                {
                    t.Cells[0, i].IsDrawCellFrame = false;
                }

                t.Cells[0, 0].Content   = new ValueCell(nc.k5.ToString(),                              PageFrame.Font);
                // An empty string is used when the formatted fck comes back null.
                t.Cells[0, 1].Content   = new ValueCell(nc.fck.ToString(Distributedload.N_mm2)       ?? "", PageFrame.Font);
                t.Cells[0, 2].Content   = new ValueCell(nc.Ah.ToString(Surface.mm2, "0.00"),           PageFrame.Font);
                t.Cells[0, 3].Content   = new FormatCell(nc.h.ToString(_linearUnit, _mainLinearUnitFormat),PageFrame.Font);
                t.Cells[0, 4].Content   = new ValueCell(nc.hef.ToString(_linearUnit, _mainLinearUnitFormat),PageFrame.Font);
                t.Cells[0, 5].Content    = new FormatCell(nc.f.ToString(_linearUnit, _mainLinearUnitFormat),PageFrame.Font);
            }

            // After drawing, two rows are left blank before the next block.
            t.Draw(g, PageFrame);
            PageFrame.OutTextRow(2);

            // A NaN basic resistance for the c1 case means that case has no result. Its text line
            // and both tables are then left out.
            if (!double.IsNaN(nc.N0Rk_cb_c1.get_Value(_pointloadUnit)))
            {
                // The position shown is the x of the first point load plus the blowout proof's dx
                // offset, both in _linearUnit. With x = 150 and dx = -50 the printed value is 100.
                // At least one point load must exist.
                Linear dx = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + maxLoadedProof.MaxProofs.N_cb.dx.get_Value(_linearUnit), _linearUnit);

                // The trailing flag is true when Beta_N_c is below MaxStressUtilization. It is
                // passed to OutTextRowf along with the anchor number (index + 1) and the position
                // text.
                PageFrame.OutTextRowf(g, string.Format("{0} {1}, {2} {3} = {4}, </TAB/{5}/>{6}",
                                                           ResultResource.Anchor, 
                                                           (c.N_cb.Index + 1),
                                                           ResultResource.loadPosition, 
                                                           V("x", "cb,1"), 
                                                           dx.ToString(_linearUnit), 
                                                           _tabs[2], 
                                                           ResultResource.AnchorChannelParallelToTheEdge),
                    (maxLoadedProof.MaxProofs.N_cb.Beta_N_c < ProgramProperties.MaxStressUtilization));
                

                CheckPagination(5);
                // This second table compares N^a_Ed with N_Rd,cb for the c1 case. Its third column
                // stays empty, both in the header and in the row.
                t = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidthRatios);
                t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

                t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t.HeaderHeight = tableRowHeight;
                t.RowHeight = tableRowHeight;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    t.HeaderCells[0].Content = new LaTeXCell(@"N_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[3].Content = new LaTeXCell(@"N^a_{Ed} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[5].Content = new LaTeXCell(@"N_{Rd,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[6].Content = new LaTeXCell(@"\frac{N^a_{Ed}}{N_{Rd,cb}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int i = 0; i < t.Colums; i++)
                    {
                        t.Cells[0, i].IsDrawCellFrame = false;
                    }

                    // The row values match the headers: N_Rk,cb, gamma_Mc, N^a_Ed, the compare
                    // sign, N_Rd,cb and the utilization.
                    t.Cells[0, 0].Content  = new ValueCell(nc.NRk_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    t.Cells[0, 1].Content  = new ValueCell(nc.Gamma_Mc.ToString("0.00"),                                      PageFrame.Font);
                    t.Cells[0, 3].Content  = new ValueCell(nc.Na_Ed.ToString(_pointloadUnit, _mainPointloadUnitFormat),       PageFrame.Font);
                    // Both sides are compared in SI units, so the chosen display unit cannot
                    // change which sign is shown.
                    t.Cells[0, 4].Content  = new FormatCell(getCompareSign(nc.Na_Ed.ValueSI, nc.NRd_cb_c1.ValueSI),               PageFrame.Font);
                    t.Cells[0, 5].Content  = new ValueCell(nc.NRd_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat),  PageFrame.Font);
                    // The utilization column shows Beta_c1, formatted by GetStressText.
                    t.Cells[0, 6].Content  = new FormatCell(GetStressText(nc.Beta_c1),                                        PageFrame.Font);
                }

                t.Draw(g, PageFrame);

                CheckPagination(5);
                // This third table lists c1, the basic resistance and the psi factors from the
                // formulas above.
                t = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidthRatios);
                t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

                t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t.HeaderHeight = tableRowHeight;
                t.RowHeight = tableRowHeight;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    t.HeaderCells[0].Content = new LaTeXCell(@"c_1 " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[1].Content = new LaTeXCell(@"N^0_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,s,Nb}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[3].Content = new LaTeXCell(@"c_{2,1} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[4].Content = new LaTeXCell(@"c_{2,2} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ ch, c, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[6].Content = new LaTeXCell(@"\psi_{ ch, h, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // Both edge distances fall back to the LaTeX text ">2c_1" when they are NaN,
                    // negative, or more than twice c1. Both sides of that test use the same
                    // display unit. With c1 = 100, c21 = 250 shows ">2c_1" and c21 = 150 shows the
                    // formatted 150.
                    string c21 = double.IsNaN(nc.c21.ValueSI) || nc.c21.ValueSI < 0 || nc.c21.get_Value(_linearUnit) > 2 * nc.c1.get_Value(_linearUnit) ? ">2c_1" : nc.c21.ToString(_linearUnit, _mainLinearUnitFormat);
                    string c22 = double.IsNaN(nc.c22.ValueSI) || nc.c22.ValueSI < 0 || nc.c22.get_Value(_linearUnit) > 2 * nc.c1.get_Value(_linearUnit) ? ">2c_1" : nc.c22.ToString(_linearUnit, _mainLinearUnitFormat);

                    for (int i = 0; i < t.Colums; i++)
                    {
                        t.Cells[0, i].IsDrawCellFrame = false;
                    }

                    t.Cells[0, 0].Content  = new ValueCell(nc.c1.ToString(_linearUnit, _mainLinearUnitFormat),              PageFrame.Font);
                    t.Cells[0, 1].Content  = new ValueCell(nc.N0Rk_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    t.Cells[0, 2].Content  = new ValueCell(nc.Psi_ch_s_Nb_c1.ToString("0.00"),                               PageFrame.Font);
                    // LaTeXCell is used here so that the ">2c_1" fallback renders with a
                    // subscript. A number renders as plain text.
                    t.Cells[0, 3].Content  = new LaTeXCell(c21,                                                              PageFrame.Font);
                    t.Cells[0, 4].Content  = new LaTeXCell(c22,                                                              PageFrame.Font);
                    t.Cells[0, 5].Content  = new ValueCell(nc.Psi_ch_c_Nb_c1.ToString("0.00"),                               PageFrame.Font);
                    t.Cells[0, 6].Content  = new ValueCell(nc.Psi_ch_h_Nb_c1.ToString("0.00"),                               PageFrame.Font);
                }

                t.Draw(g, PageFrame);
                // The two blank rows separate this group from the perpendicular group, or close
                // the section.
                PageFrame.OutTextRow(2);
            }



            // The c2 group is tested on its own, so both groups are printed when both resistances
            // are numbers. It mirrors the c1 group with c1 and c2 swapped and uses the c2 values
            // of nc.
            if (!double.IsNaN(nc.N0Rk_cb_c2.get_Value(_pointloadUnit)))
            {
                // This is the same position formula as in the c1 group: the first point load's x
                // plus the blowout dx.
                Linear dx = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + maxLoadedProof.MaxProofs.N_cb.dx.get_Value(_linearUnit), _linearUnit);

                // The text and flag match the c1 group except that the closing label names the
                // perpendicular case.
                PageFrame.OutTextRowf(g, string.Format("{0} {1}, {2} {3} = {4}, </TAB/{5}/>{6}",
                                                           ResultResource.Anchor, 
                                                           (c.N_cb.Index + 1),
                                                           ResultResource.loadPosition, 
                                                           V("x", "cb,1"), 
                                                           dx.ToString(_linearUnit), 
                                                           _tabs[2], 
                                                           ResultResource.AnchorChannelPerpendicularToTheEdge),
                    (maxLoadedProof.MaxProofs.N_cb.Beta_N_c < ProgramProperties.MaxStressUtilization));

                CheckPagination(5);
                // This resistance table uses NRk_cb_c2, NRd_cb_c2 and Beta_c2. Its layout and
                // empty third column are the same as in the c1 table.
                t = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidthRatios);
                t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

                t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t.HeaderHeight = tableRowHeight;
                t.RowHeight = tableRowHeight;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    t.HeaderCells[0].Content = new LaTeXCell(@"N_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[3].Content = new LaTeXCell(@"N^a_{Ed} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[5].Content = new LaTeXCell(@"N_{Rd,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[6].Content = new LaTeXCell(@"\frac{N^a_{Ed}}{N_{Rd,cb}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int i = 0; i < t.Colums; i++)
                    {
                        t.Cells[0, i].IsDrawCellFrame = false;
                    }

                    t.Cells[0, 0].Content  = new ValueCell(nc.NRk_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat),  PageFrame.Font);
                    t.Cells[0, 1].Content  = new ValueCell(nc.Gamma_Mc.ToString("0.00"),                                       PageFrame.Font);
                    t.Cells[0, 3].Content  = new ValueCell(nc.Na_Ed.ToString(_pointloadUnit, _mainPointloadUnitFormat),        PageFrame.Font);
                    // The sign again compares SI values, here against the c2 design resistance.
                    t.Cells[0, 4].Content  = new FormatCell(getCompareSign(nc.Na_Ed.ValueSI, nc.NRd_cb_c2.ValueSI),                PageFrame.Font);
                    t.Cells[0, 5].Content  = new ValueCell(nc.NRd_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat),   PageFrame.Font);
                    t.Cells[0, 6].Content  = new FormatCell(GetStressText(nc.Beta_c2),                                         PageFrame.Font);
                }

                t.Draw(g, PageFrame);

                CheckPagination(5);
                // This factor table puts c2 in the first column and the c1 side distances in
                // columns four and five.
                t = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cellWidthRatios);
                t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

                t.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                t.HeaderHeight = tableRowHeight;
                t.RowHeight = tableRowHeight;

                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    t.HeaderCells[0].Content = new LaTeXCell(@"c_2 " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[1].Content = new LaTeXCell(@"N^0_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,s,Nb}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[3].Content = new LaTeXCell(@"c_{1,1} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[4].Content = new LaTeXCell(@"c_{1,2} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ ch, c, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    t.HeaderCells[6].Content = new LaTeXCell(@"\psi_{ ch, h, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // Here the threshold is twice c2. Values that are NaN, negative or larger
                    // print ">2c_2".
                    string c11 = double.IsNaN(nc.c11.ValueSI) || nc.c11.ValueSI < 0 || nc.c11.get_Value(_linearUnit) > 2 * nc.c2.get_Value(_linearUnit) ? ">2c_2" : nc.c11.ToString(_linearUnit, _mainLinearUnitFormat);
                    string c12 = double.IsNaN(nc.c12.ValueSI) || nc.c12.ValueSI < 0 || nc.c12.get_Value(_linearUnit) > 2 * nc.c2.get_Value(_linearUnit) ? ">2c_2" : nc.c12.ToString(_linearUnit, _mainLinearUnitFormat);

                    for (int i = 0; i < t.Colums; i++)
                    {
                        t.Cells[0, i].IsDrawCellFrame = false;
                    }

                    // Each value sits under the header of the same index. The psi factors use two
                    // decimals, and lengths use the main linear format.
                    t.Cells[0, 0].Content   = new ValueCell(nc.c2.ToString(_linearUnit, _mainLinearUnitFormat),                PageFrame.Font);
                    t.Cells[0, 1].Content   = new ValueCell(nc.N0Rk_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat),  PageFrame.Font);
                    t.Cells[0, 2].Content   = new ValueCell(nc.Psi_ch_s_Nb_c2.ToString("0.00"),                                 PageFrame.Font);
                    t.Cells[0, 3].Content   = new LaTeXCell(c11,                                                                PageFrame.Font);
                    t.Cells[0, 4].Content   = new LaTeXCell(c12,                                                                PageFrame.Font);
                    t.Cells[0, 5].Content   = new ValueCell(nc.Psi_ch_c_Nb_c2.ToString("0.00"),                                 PageFrame.Font);
                    t.Cells[0, 6].Content   = new ValueCell(nc.Psi_ch_h_Nb_c2.ToString("0.00"),                                 PageFrame.Font);
                }

                t.Draw(g, PageFrame);
                // Two blank rows end the section after the last table drawn.
                PageFrame.OutTextRow(2);
            }
        }
    }
}
