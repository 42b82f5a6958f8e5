/*
 * Prints the report section for the concrete edge failure check under longitudinal shear at the
 * governing anchor. It reads the anchor proof chosen by the calculation service, and leaves the
 * page untouched when there is no EOTA-type proof or its utilization Beta is zero. Otherwise it
 * prints a heading with the load position and the rule reference, then an optional red warning and
 * the chain of design formulas. Four one-row tables follow, each of which lists the values for one
 * stage of that chain. Every block asks CheckPagination for room first, and each table fills its
 * cells only when its row falls on the page being rendered.
 */
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Linq;


namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Overrides the base printer's hook for this section, drawing into the supplied Graphics
        /// through PageFrame and the tables built here. It returns early, without writing any row,
        /// when the governing anchor has no longitudinal concrete edge result.
        /// </summary>
        protected override void PrintConcreteEdgeFailure_longitudinalLoad(System.Drawing.Graphics g)
        {
            // Takes the anchor with the highest load from the EOTA rail proof of the rail the
            // calculation service has selected; its Vc_x entry holds the longitudinal concrete
            // edge result.
            var maxVc_x = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // Skips the section when no anchor carries a Vc_x result or when that result is not an
            // EOTA anchor proof, so the cast below never sees a foreign proof type.
            if (maxVc_x.Vc_x == null || !(maxVc_x.Vc_x.Proof is IAnchorProofEOTA))
                return;

            // Table geometry: each table spans the client width minus 2, starting 1 unit in from
            // the left edge, and every column gets 14% of that width. For example, a width of 180
            // gives totalWidth 178 and columns of 24.92.
            double totalWidth = PageFrame.ClientBound.Width - 2;
            double[] colWidths = new double[] { 0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth,
                    0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth, 0.14 * totalWidth,
                    0.14 * totalWidth, 0.14 * totalWidth };

            var prf = maxVc_x.Vc_x.Proof as IAnchorProofEOTA;
            // The rest of the method reads every factor from this IVc_xEOTA view of the maximum
            // Vc_x proof.
            var vc_x = prf.MaxProofs.Vc_x as IVc_xEOTA;

            // A Beta of exactly zero is taken as no utilization to report, so nothing, not even
            // the blank row, is printed.
            if (vc_x.Beta == 0)
                return;

            PageFrame.OutTextRow(false);

            // The printed position is the x of the first point load plus the proof's offset dx,
            // both in _linearUnit. For example, a load at 500 mm with dx 150 mm gives x = 650 mm.
            // Pointloads must hold at least one load.
            var x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + prf.MaxProofs.Vc_x.dx.get_Value(_linearUnit), _linearUnit);

            // The heading shows the anchor number 1-based, so Index 0 prints as anchor 1.
            PageFrame.OutTextRowf(g, string.Format("{0} {1}, {2} {3}, {4} {5} = {6}",
                ResultResource.ShearLoad, ResultResource.Longitudinal,
                ResultResource.Anchor, maxVc_x.Vc_x.Index + 1,
                ResultResource.loadPosition, V("x", "cb,1"), x.ToString(_linearUnit)), false);

            // Right-aligns the code reference at a tab placed distanceToRightEdge in from the
            // right edge of the client area.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "EOTA TR 047, B.6.2.2.4.2"));

            // Adds a bold red "not fulfilled" line only when Beta exceeds the configured maximum
            // utilization. For example, with a limit of 1.0, a Beta of 1.05 prints it and 1.00
            // does not.
            if (vc_x.Beta > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, System.Drawing.Color.Red);

            // Each formula block asks for two rows of room before its blank spacer row and
            // formula, so a formula is not left apart from its spacing.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // Top-level check: the design shear must not exceed the characteristic resistance
            // divided by the partial factor γMc.
            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,x} \le V_{Rd,c,x,eq} = \frac{V_{Rk,c,x,eq} }{ \gamma_{Mc}}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The seismic resistance is the static resistance scaled by αgap and αeq, which appear
            // in the first table.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,x,eq}=\alpha_{gap} \cdot \alpha_{eq} \cdot V_{Rk,c,x}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The static resistance is scaled by the area ratio and the ψ factors listed in the
            // third and fourth tables.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,x} = V^0_{Rk,c,x} \cdot \frac{A_{c,V} }{ A^0_{c,V}} \cdot \psi_{s,V} \cdot \psi_{h,V,} \cdot \psi_{re,V}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // Passing false keeps this row open, so the next call places the α and β exponent
            // definitions beside it at tab stop _tabs[2].
            PageFrame.Formulas.OutTextRow(g, @"V^{0}_{Rk,c,x}=k_{9} \cdot d_{a} ^{\alpha} \cdot l_{f} ^{\beta} \cdot \sqrt{f_{ck}} \cdot c_{2}^{1,5}   ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"\alpha = 0,1 \cdot \left( \frac {l_{f}} {c_{2}} \right)^{0,5}  \beta = 0,1 \cdot \left( \frac {d_{a}} {c_{2}} \right)^{0,2}");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // As above, the false argument lets the projected area A_c,V follow on the same row at
            // tab stop _tabs[1].
            PageFrame.Formulas.OutTextRow(g, @"A_{c,V}^{0}=4,5 \cdot c_{2}^{2}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[1], @"A_{c,V} =\left [ { \left( min(c_{1,1}; \, 1,5 \cdot  c_{2} \right)  +  min \left( c_{1,2}; \, 1,5 \cdot  c_{2} \right) }  \right ]\cdot  min \left( h; \, 1,5 \cdot  c_{2} \right)");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{s,V} = 0,7+0,3 \cdot \frac {c_{1}} {1,5 \cdot c_{2}} \leq 1");

            // Extra spacer row between the ψs,V and ψh,V formulas.
            PageFrame.OutTextRow(true);

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{h,V} = \left( \frac {1,5 \cdot c_{2}} {h} \right)^{0,5} \geq 1");

            // Each table asks for five rows of room before it is placed at the current Y, raised
            // by 1.5.
            CheckPagination(5);
            Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            // Tables share one setup: unframed header cells, a fixed header and row height, and
            // the configured number of empty lines below.
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Cells are filled only when the current row lies on the page now being rendered.
            // Otherwise the table is drawn with no content set.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell(@"V_{Rk,c,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\alpha_{gap}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"\alpha_{eq}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"V_{Rk,c,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"V^a_{Ed,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell(@"V_{Rd,c,x,eq} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,c,x,eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom};

                // Data cells have no frame; only the header cells get a bottom rule through
                // FrameCell.
                for (int j = 0; j < table.Colums; j++)
                    table.Cells[0, j].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell((vc_x.V0Rk_c_x_eq).ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(vc_x.Alpha_gap.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(vc_x.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell((vc_x.VRk_c_xx).ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell((vc_x.GammaM_c).ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell((vc_x.VaEd_x).ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The comparison sign is chosen from the SI values of the design load and the
                // design resistance, so the display unit does not affect it.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(vc_x.VaEd_x.ValueSI, vc_x.VRd_c_xx.ValueSI), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell((vc_x.VRd_c_xx).ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // GetStressText formats Beta, the ratio of design load to design resistance shown
                // in the header.
                table.Cells[0, 8].Content = new FormatCell((GetStressText(vc_x.Beta)), PageFrame.Font);
            }
            // Draw advances the frame's row position. Stepping Row back by one afterwards pulls
            // the next table up by one row.
            table.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            // Second table: the inputs to the basic resistance, namely k9, lf, da, the edge
            // distance, the exponents α and β, and fck.
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell(@"k_9", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"l_f " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"d_a " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"c_{2} \," + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"\alpha", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Builds the fck unit label from the N/mm² symbol by replacing "²" with "^2]",
                // which closes the bracket opened after f_{ck}. A symbol of N/mm² gives f_{ck}
                // [N/mm^2].
                table.HeaderCells[6].Content = new LaTeXCell(@"f_{ck} [" + Distributedload.N_mm2.Symbol.Replace("²", "^2]"), PageFrame.Font) { FrameCell = EFrameCell.bottom};

                for (int j = 0; j < table.Colums; j++)
                    table.Cells[0, j].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell(vc_x.k9.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell((vc_x.lf).ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell((vc_x.da).ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell((vc_x.c1).ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(vc_x.Alfa_xx.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(vc_x.Beta_xx.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell((vc_x.fck_cyl).ToString(Distributedload.N_mm2), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            // Third table: the basic resistance, the side edge distances, the member thickness h,
            // both projected areas and ψs,V.
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell(@"V^0_{Rk,c,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"c_{1,1} \," + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"c_{1,2} \," + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"h " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"A_{c,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"A^0_{c,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\psi_{s,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < table.Colums; j++)
                    table.Cells[0, j].IsDrawCellFrame = false;

                table.Cells[0, 0].Content = new ValueCell(vc_x.V0Rkc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The side edge distances c11 and c12 appear only when the geometry flags that
                // edge as present; otherwise the cell reads N/A.
                table.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeC11 ? Position.Geometry.c11.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeC12 ? Position.Geometry.c12.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell((vc_x.h).ToString(_linearUnit), PageFrame.Font);
                // Areas are always printed in mm², whatever unit is chosen for lengths.
                table.Cells[0, 4].Content = new ValueCell((vc_x.Ac_V_xx).ToString(Surface.mm2), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell((vc_x.A0c_V_xx).ToString(Surface.mm2), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(vc_x.Psi_sV.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            // Fourth table: only ψh,V and ψre,V. The remaining header cells get empty content so
            // they still carry the bottom rule.
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, colWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell(@"\psi_{h,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\psi_{re,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom};
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom};
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom};
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom};
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom};

                for (int j = 0; j < table.Colums; j++)
                    table.Cells[0, j].IsDrawCellFrame = false;

                // Only the first two data cells receive values; the rest keep whatever content the
                // table starts with.
                table.Cells[0, 0].Content = new ValueCell(vc_x.Psi_hV.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(vc_x.Psi_reV.ToString("0.00"), PageFrame.Font);
            }
            // Draws the last table without stepping Row back, since nothing else follows in this
            // section.
            table.Draw(g, PageFrame);
        }
    }
}
