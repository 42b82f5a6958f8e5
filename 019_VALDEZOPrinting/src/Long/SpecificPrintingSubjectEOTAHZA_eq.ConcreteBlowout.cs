/*
 * Prints the concrete blowout failure check under tension for the most loaded anchor of the
 * selected rail. It pulls the anchor's EOTA proof from the rail proof, then writes a heading with
 * the EN 1992-4 clause. A red warning follows if utilization is over the program limit. Next come
 * the chain of design formulas as LaTeX rows and an input-value table. After that there are up to
 * two result blocks, one per edge direction, each with a resistance/utilization table and a
 * reduction-factor table. Each table reuses the same column widths and is built at the current
 * cursor position after a pagination check.
 */
using System;
using System.Drawing;
using System.Linq;
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Formulas;
using SellaVia.Globalization;
using SellaVia.Log;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Writes nothing unless the most loaded anchor has an N_cb result whose proof implements
        /// IAnchorProofEOTA; every table below reads from that proof's MaxProofs.N_cb.Ncb record.
        /// </summary>
        protected override void PrintConcreteBlowoutFailure(Graphics g)
        {

            // The rail proof is converted with getAs<IRailProofEOTA>() and its AnchorProofTotal
            // supplies the anchor that carries the highest load; the whole section describes only
            // that anchor.
            var ncb_max = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // Both guards return before anything is printed, so the section is either written
            // completely (heading, formulas, tables) or not at all.
            if (ncb_max.N_cb == null) return;
            if (!(ncb_max.N_cb.Proof is IAnchorProofEOTA)) return;

            // The 2-unit reduction matches the table width passed to every Table constructor below
            // (ClientBound.Width - 2).
            double totalWidth = PageFrame.ClientBound.Width - 2f;
            // Eight equal columns of 0.14 × totalWidth; for example, totalWidth = 180 gives 25.2
            // per column. The shared widths keep the columns of all tables in this section
            // aligned.
            double[] colWidths = new double[] {0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth}; // column width

            var aep = ncb_max.N_cb.Proof as IAnchorProofEOTA;
            // aep keeps the full proof (used for dx and Beta_N_c), while aep_maxLoaded is the Ncb
            // record holding the values, factors and utilizations printed in the tables.
            var aep_maxLoaded = aep.MaxProofs.N_cb.Ncb;

            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, B($"{(string) ResultResource.TensionLoad} - {ResultResource.ConcreteBlowoutFailure}"));
            // The TAB tag moves the clause reference to ClientBound.Width - distanceToRightEdge,
            // so it sits near the right margin on the heading's next row.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.7"}");
            PageFrame.OutTextRow();

            // The warning appears only when Beta is strictly greater than
            // ProgramProperties.MaxStressUtilization; a utilization exactly at the limit prints no
            // warning.
            if (aep_maxLoaded.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g,
                    PageFrame.Current.X,
                    PageFrame.Row,
                    $"  </BOLD/{(string) ResultResource.ProofOfTheChannelIsNotFulfilled}/>",
                    true,
                    Color.Red);
            }
            // Each formula below is preceded by CheckPagination with a row count and followed by
            // OutTextRow(true), so the formulas are laid out one per row with the same spacing.
            CheckPagination (2);
            PageFrame.OutTextRow(true);

            // The formulas go from the verification N_Ed ≤ N_Rd,cb,eq down through each factor.
            // The table columns below follow the same symbols, so changing a symbol here means
            // changing the matching header too.
            PageFrame.Formulas.OutTextRow(g, @"N^a_{Ed} \le N_{Rd,cb,eq}=\frac{N_{Rk,cb,eq}}{\gamma_{Mc}}");
            CheckPagination (2);
            PageFrame.OutTextRow(true);

            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,cb,eq}=\alpha_{eq} \cdot N_{Rk,cb}");
            CheckPagination (2);
            PageFrame.OutTextRow(true);

            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,cb}=N^0_{Rk,cb} \cdot \psi_{ch,s,Nb} \cdot \psi_{ch,c,Nb} \cdot \psi_{ch,h,Nb}");
            CheckPagination (2);
            PageFrame.OutTextRow(true);

            PageFrame.Formulas.OutTextRow(g, @"N^0_{Rk,cb}=k_5 \cdot c_1 \cdot \sqrt{A_h} \cdot \sqrt{f_{ck}}");
            CheckPagination (2);
            PageFrame.OutTextRow(true);

            PageFrame.OutTextRow(true);

            // Passing false here, then placing the companion definition at _tabs[2] and only then
            // calling OutTextRow(true), puts the factor formula and its definition on one printed
            // line. The next two factor formulas use the same pattern.
            PageFrame.Formulas.OutTextRow(
                g,
                @"\psi_{ch,s,Nb}=\frac{1}{1+\sum_{i=1}^{n_{ch,N}} [ \left ( 1-\frac{S_i}{S_{cr,Nb}} \right )^{1.5} \cdot \frac{N_i}{N_0}  ]}",
                false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"s_{cr,Nb}=4c_1");
            PageFrame.OutTextRow(true);
            CheckPagination(2);

            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(
                g,
                @"\psi_{ch, c, Nb} =\left ( \frac{c_2}{c_{cr,Nb}}  \right )^{0.5}\le1",
                false);
            // With c1 = 100, s_cr,Nb = 400 and c_cr,Nb = 200; an edge distance c2 = 50 gives psi =
            // (50/200)^0.5 = 0.5, and any c2 ≥ 200 caps psi at 1.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"c_{cr,Nb}=s_{cr,Nb}/2=2c_{1}");
            PageFrame.OutTextRow(true);

            PageFrame.OutTextRow(true);
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(
                g,
                @"\psi_{ch,h,Nb}=\frac{h_{ef+f}}{4c_1}\le \frac{2c_1+f}{4c_1}\le1",
                false);
            // Example: h = 200 and h_ef = 150 give f = 50, which must not exceed 2c1.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"f=h-h_{ef}\le 2c_1");
            PageFrame.OutTextRow(true);

            // A larger count than before the formulas is requested here, ahead of the one-row
            // table.
            CheckPagination(5);
            // One-row table anchored 1 unit right of the client area's left edge and 1.5 units
            // above the current Y, spanning the same width as the other tables in this method.
            FentaVan.Printing.Table.Table tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                PageFrame.Current.Y - 1.5,
                PageFrame.ClientBound.Width - 2,
                1,
                colWidths);
            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header cell frames are turned off; the header cells below draw only a bottom line
            // through FrameCell = EFrameCell.bottom.
            tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;
            // Cell contents are assigned only when the current row lies on the current page;
            // otherwise the table is still drawn below but without these contents.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell(@"k_5", PageFrame.Font) {FrameCell = EFrameCell.bottom};
                // The format string opens "[" and Replace swaps "²" for "^2]". So a symbol such as
                // "N/mm²" becomes "[N/mm^2]" in LaTeX, and the replacement also closes the
                // bracket.
                tab.HeaderCells[1].Content = new LaTeXCell($@"{{f}}_{{ck}} [{Distributedload.N_mm2.Symbol.Replace("²","^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom};
                tab.HeaderCells[2].Content = new LaTeXCell($@"A_h [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom};
                tab.HeaderCells[3].Content = new LaTeXCell($@"h{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom};
                tab.HeaderCells[4].Content = new LaTeXCell($@"h_{{ef}}{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom};
                tab.HeaderCells[5].Content = new LaTeXCell($@"f {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom};
                // Column 6 gets an empty header and column 7 none, because this table only uses
                // six value columns.
                tab.HeaderCells[6].Content = new LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom};

                // Data-row frames are switched off so only the header's bottom lines separate
                // header from values.
                for (int col = 0; col < tab.Colums; col++)
                    tab.Cells[0, col].IsDrawCellFrame = false;

                // k5 is printed with plain ToString, while the measured values are converted to
                // their units: fck in N/mm², Ah in mm² with two decimals, and h, h_ef and f in the
                // report's linear unit and format.
                tab.Cells[0, 0].Content = new ValueCell(aep_maxLoaded.k5.ToString(), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(aep_maxLoaded.fck.ToString(Distributedload.N_mm2, false) ?? "", PageFrame.Font);
                tab.Cells[0, 2].Content = new ValueCell(aep_maxLoaded.Ah.ToString(Surface.mm2, "0.00", false), PageFrame.Font);
                tab.Cells[0, 3].Content = new FormatCell((string) aep_maxLoaded.h.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 4].Content = new ValueCell((string) aep_maxLoaded.hef.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 5].Content = new FormatCell((string) aep_maxLoaded.f.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
            }

            // Drawn whether or not the page guard filled it; OutTextRow(2) then leaves a gap
            // before the next block.
            tab.Draw(g, PageFrame);
            PageFrame.OutTextRow(2);

            // The edge-parallel block (edge distance c1) is printed only when N0Rk_cb_c1 converts
            // to a number in the point-load unit; a NaN value skips the whole block.
            if (!double.IsNaN(aep_maxLoaded.N0Rk_cb_c1.get_Value(_pointloadUnit)))
            {
                // Load position = x of the first point load plus the proof's dx offset, both in
                // _linearUnit; e.g. x = 300 and dx = 25 give 325.
                var x = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(
                    Position.Loads.Pointloads[0].x[_linearUnit] + aep.MaxProofs.N_cb.dx.get_Value(_linearUnit),
                    _linearUnit);
                // Anchor numbers are shown 1-based (Index + 1). The last argument is true only
                // when Beta_N_c is below ProgramProperties.MaxStressUtilization.
                PageFrame.OutTextRowf(g,
                    $"{ResultResource.Anchor} {ncb_max.N_cb.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}, </TAB/{_tabs[2]}/>{ResultResource.AnchorChannelParallelToTheEdge}",
                    aep.MaxProofs.N_cb.Beta_N_c < ProgramProperties.MaxStressUtilization);

                // Second table: resistance, seismic reduction, partial factor, acting load,
                // comparison sign and utilization, using all eight columns.
                CheckPagination(5);
                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content =
                        new LaTeXCell($@"N_{{Rk,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[1].Content = new LaTeXCell(@"\alpha_{eq}", PageFrame.Font)
                        { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[2].Content = new LaTeXCell($@"N_{{Rk,cb,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                        { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content =
                        new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[4].Content =
                        new LaTeXCell($@"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new LaTeXCell(@"\le", PageFrame.Font)
                        { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[6].Content =
                        new LaTeXCell($@"N_{{Rd,cb,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[7].Content =
                        new LaTeXCell(@"\beta=\frac{N^a_{Ed}}{N_{Rd,cb,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;
                    // Column 0 is filled from N0Rk_cb_c1, and column 2 from NRk_cb_c1, which sits
                    // under the N_Rk,cb,eq header.
                    tab.Cells[0, 0].Content = new ValueCell((string) aep_maxLoaded.N0Rk_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                        PageFrame.Font);
                    // Alpha_eq and Gamma_Mc are plain numbers printed with two decimals; the
                    // others are converted to the point-load unit and format.
                    tab.Cells[0, 1].Content = new ValueCell(aep_maxLoaded.Alpha_eq.ToString("0.00"),
                        PageFrame.Font);
                    tab.Cells[0, 2].Content = new ValueCell((string) aep_maxLoaded.NRk_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                        PageFrame.Font);
                    tab.Cells[0, 3].Content = new ValueCell(aep_maxLoaded.Gamma_Mc.ToString("0.00"),
                        PageFrame.Font);
                    tab.Cells[0, 4].Content = new ValueCell((string)aep_maxLoaded.Na_Ed.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                        PageFrame.Font);
                    // The comparison sign comes from getCompareSign on the SI values of N_Ed and
                    // N_Rd,cb, so it compares in a common unit whatever the display unit is.
                    tab.Cells[0, 5].Content = new FormatCell(getCompareSign(aep_maxLoaded.Na_Ed.ValueSI, aep_maxLoaded.NRd_cb_c1.ValueSI),
                        PageFrame.Font);
                    tab.Cells[0, 6].Content = new ValueCell((string)aep_maxLoaded.NRd_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // Utilization text for the c1 direction is formatted by GetStressText from
                    // Beta_c1.
                    tab.Cells[0, 7].Content = new FormatCell(GetStressText(aep_maxLoaded.Beta_c1),PageFrame.Font);
                }

                tab.Draw(g, PageFrame);
                // Third table: edge distance c1, basic resistance and the three psi factors for
                // the edge-parallel case.
                CheckPagination(5);
                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new LaTeXCell($@"c_1 {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[1].Content = new LaTeXCell($@"N^0_{{Rk,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,s,Nb}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[4].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ ch, c, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[6].Content = new LaTeXCell(@"\psi_{ ch, h, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // c2,1 is replaced by the LaTeX text ">2c_1" when it is NaN, negative, or more
                    // than 2·c1 in display units. For example, c1 = 100 and c21 = 250 print
                    // ">2c_1", while c21 = 150 prints the number. Beyond 2c1 = c_cr,Nb the
                    // psi_ch,c,Nb formula is capped at 1.
                    string c21 = double.IsNaN(aep_maxLoaded.c21.ValueSI) || aep_maxLoaded.c21.ValueSI < 0 ||
                                 aep_maxLoaded.c21.get_Value(_linearUnit) >
                                 2 * aep_maxLoaded.c1.get_Value(_linearUnit)
                        ? ">2c_1"
                        : aep_maxLoaded.c21.ToString(_linearUnit, _mainLinearUnitFormat, false);
                    // Same rule for the second side distance c2,2, checked against the same 2·c1
                    // limit.
                    string c22 = double.IsNaN(aep_maxLoaded.c22.ValueSI) || aep_maxLoaded.c22.ValueSI < 0 ||
                                 aep_maxLoaded.c22.get_Value(_linearUnit) >
                                 2 * aep_maxLoaded.c1.get_Value(_linearUnit)
                        ? ">2c_1"
                        : aep_maxLoaded.c22.ToString(_linearUnit, _mainLinearUnitFormat, false);

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;
                    tab.Cells[0, 0].Content =
                        new ValueCell((string)aep_maxLoaded.c1.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                    tab.Cells[0, 1].Content = new ValueCell((string) aep_maxLoaded.N0Rk_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                        PageFrame.Font);
                    tab.Cells[0, 2].Content = new ValueCell(aep_maxLoaded.Psi_ch_s_Nb_c1.ToString("0.00"),
                        PageFrame.Font);
                    // LaTeXCell is used for these two columns so that the ">2c_1" placeholder
                    // renders as a formula; plain numbers pass through unchanged.
                    tab.Cells[0, 3].Content = new LaTeXCell(c21, PageFrame.Font);
                    tab.Cells[0, 4].Content =
                        new LaTeXCell(c22, PageFrame.Font);
                    // The psi_ch,c,Nb and psi_ch,h,Nb factors for the c1 case are printed with two
                    // decimals, as is psi_ch,s,Nb.
                    tab.Cells[0, 5].Content = new ValueCell(aep_maxLoaded.Psi_ch_c_Nb_c1.ToString("0.00"),
                        PageFrame.Font);
                    tab.Cells[0, 6].Content = new ValueCell(aep_maxLoaded.Psi_ch_h_Nb_c1.ToString("0.00"),
                        PageFrame.Font);
                }
                // The gap printed after this table ends the edge-parallel block before the
                // perpendicular one.
                tab.Draw(g, PageFrame);
                PageFrame.OutTextRow(2);
            }

            // The edge-perpendicular block mirrors the one above with c1 and c2 swapped, using the
            // _c2 values and Beta_c2; it is skipped when N0Rk_cb_c2 is NaN.
            if (!double.IsNaN(aep_maxLoaded.N0Rk_cb_c2.get_Value(_pointloadUnit)))
            {
                // Position and anchor label are computed the same way as in the parallel block,
                // from the first point load and the proof's dx.
                var x = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(
                    Position.Loads.Pointloads[0].x[_linearUnit] + aep.MaxProofs.N_cb.dx.get_Value(_linearUnit),
                    _linearUnit);
                PageFrame.OutTextRowf(g,
                    $"{ResultResource.Anchor} {ncb_max.N_cb.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {x.ToString(_linearUnit)}, </TAB/{_tabs[2]}/>{ResultResource.AnchorChannelPerpendicularToTheEdge}",
                    aep.MaxProofs.N_cb.Beta_N_c < ProgramProperties.MaxStressUtilization);
                // Resistance and utilization table for the c2 direction, with the same
                // eight-column layout as the c1 table.
                CheckPagination(5);
                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new LaTeXCell($@"N_{{Rk,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[1].Content = new LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[2].Content =
                        new LaTeXCell($@"N_{{Rk,cb,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[4].Content =
                        new LaTeXCell($@"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[6].Content =
                        new LaTeXCell($@"N_{{Rd,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[7].Content =
                        new LaTeXCell(@"\frac{N^a_{Ed}}{N_{Rd,cb}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;
                    tab.Cells[0, 0].Content =
                        new ValueCell((string) aep_maxLoaded.N0Rk_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    tab.Cells[0, 1].Content = new ValueCell(aep_maxLoaded.Alpha_eq.ToString("0.00"),
                        PageFrame.Font);
                    tab.Cells[0, 2].Content =
                        new ValueCell((string) aep_maxLoaded.NRk_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    tab.Cells[0, 3].Content = new ValueCell(aep_maxLoaded.Gamma_Mc.ToString("0.00"),
                        PageFrame.Font);
                    tab.Cells[0, 4].Content =
                        new ValueCell((string) aep_maxLoaded.Na_Ed.ToString(_pointloadUnit,_mainPointloadUnitFormat, false), PageFrame.Font);
                    // Sign and utilization compare N_Ed with NRd_cb_c2 in SI units, matching the
                    // c2 values in the neighbouring columns.
                    tab.Cells[0, 5].Content = new FormatCell(getCompareSign(aep_maxLoaded.Na_Ed.ValueSI, aep_maxLoaded.NRd_cb_c2.ValueSI),
                        PageFrame.Font);
                    tab.Cells[0, 6].Content = new ValueCell((string) aep_maxLoaded.NRd_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                        PageFrame.Font);
                    tab.Cells[0, 7].Content = new FormatCell(GetStressText(aep_maxLoaded.Beta_c2), PageFrame.Font);
                }
                tab.Draw(g, PageFrame);

                // Factor table for the c2 direction: c2, basic resistance, and the psi factors
                // with the side distances c1,1 and c1,2.
                CheckPagination(5);
                tab = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                    PageFrame.Current.Y - 1.5,
                    PageFrame.ClientBound.Width - 2,
                    1,
                    colWidths);
                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;
                if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new LaTeXCell($@"c_2 {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[1].Content = new LaTeXCell($@"N^0_{{Rk,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,s,Nb}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[3].Content = new LaTeXCell($@"c_{{1,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom  };
                    tab.HeaderCells[4].Content = new LaTeXCell($@"c_{{1,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ ch, c, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    tab.HeaderCells[6].Content = new LaTeXCell(@"\psi_{ ch, h, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // c1,1 is shown as ">2c_2" when it is NaN, negative, or more than twice c2 in
                    // display units; e.g. c2 = 80 and c11 = 170 print the placeholder.
                    string c11 = double.IsNaN(aep_maxLoaded.c11.ValueSI) || aep_maxLoaded.c11.ValueSI < 0 ||
                                 aep_maxLoaded.c11.get_Value(_linearUnit) >
                                 2 * aep_maxLoaded.c2.get_Value(_linearUnit)
                        ? ">2c_2"
                        : aep_maxLoaded.c11.ToString(_linearUnit, _mainLinearUnitFormat, false);
                    // Same test for c1,2, also against 2·c2.
                    string c12 = double.IsNaN(aep_maxLoaded.c12.ValueSI) || aep_maxLoaded.c12.ValueSI < 0 ||
                                 aep_maxLoaded.c12.get_Value(_linearUnit) >
                                 2 * aep_maxLoaded.c2.get_Value(_linearUnit)
                        ? ">2c_2"
                        : aep_maxLoaded.c12.ToString(_linearUnit, _mainLinearUnitFormat, false);

                    for (int col = 0; col < tab.Colums; col++)
                        tab.Cells[0, col].IsDrawCellFrame = false;
                    // Column 0 holds c2, which in this block plays the role c1 plays in the
                    // parallel block.
                    tab.Cells[0, 0].Content =
                        new ValueCell((string) aep_maxLoaded.c2.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                    tab.Cells[0, 1].Content = new ValueCell((string) aep_maxLoaded.N0Rk_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat, false),
                        PageFrame.Font);
                    tab.Cells[0, 2].Content = new ValueCell(aep_maxLoaded.Psi_ch_s_Nb_c2.ToString("0.00"),
                        PageFrame.Font);
                    tab.Cells[0, 3].Content =
                        new LaTeXCell(c11, PageFrame.Font);
                    tab.Cells[0, 4].Content =
                        new LaTeXCell(c12, PageFrame.Font);
                    tab.Cells[0, 5].Content = new ValueCell(aep_maxLoaded.Psi_ch_c_Nb_c2.ToString("0.00"),
                        PageFrame.Font);
                    tab.Cells[0, 6].Content = new ValueCell(aep_maxLoaded.Psi_ch_h_Nb_c2.ToString("0.00"),
                        PageFrame.Font);
                }
                // No gap is printed between the two c2 tables, as in the c1 block, and the final
                // OutTextRow(2) separates this section from what follows.
                tab.Draw(g, PageFrame);

                PageFrame.OutTextRow(2);
            }
        }
    }
}
