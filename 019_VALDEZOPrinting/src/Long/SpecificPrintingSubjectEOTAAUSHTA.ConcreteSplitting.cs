/*
 * Prints the concrete splitting failure check under tension for the anchor with the highest load:
 * a heading and clause reference, the load position, the governing formulas, and then three
 * one-row tables of intermediate values. The method returns before printing anything if that
 * anchor has no splitting result of the EOTA proof type, or if NRk_c is missing or close to zero.
 * Pagination is checked before each formula block and before each table. Each table shares one
 * column-width array, and its content is set only when the current page matches the page of the
 * current row. PageFrame.Row is stepped back one row between consecutive tables.
 */
using System.Linq;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
        #region PrintSplittingFailure

        /// <summary>
        /// Reads the governing anchor from the selected rail's proof with a direct cast to
        /// IRailProofEOTA, so a proof of another type throws InvalidCastException instead of
        /// returning. All printed values come from the splitting proof of that single anchor, plus
        /// the first point load and the first two rail anchors.
        /// </summary>
        protected override void PrintConcreteSplittingFailure(System.Drawing.Graphics g)
        {
            // Verankerung mit der höchsten Beanspruchung //
            VALDEZO.Contracts.IAnchorMaxProofsEOTATotal anchorWithHighestHoldingForce = ((VALDEZO.Contracts.IRailProofEOTA)this._calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;

            // Beanspruchung und Tragwiderstand einer Verankerung aus Ergebnismenge lesen //
            if (anchorWithHighestHoldingForce.N_sp == null || !(anchorWithHighestHoldingForce.N_sp.Proof is VALDEZO.Contracts.IAnchorProofEOTA))
                return;

            // Print col widths //
            double width = this.PageFrame.ClientBound.Width - 2;
            // Seven column widths as fractions of the usable width. The fractions sum to 0.74, so
            // the columns do not fill the whole table. For a width of 100, the columns are 12, 12,
            // 12, 8, 6, 12 and 12, which totals 74. The same base width minus 2 is passed as the
            // table width below.
            double[] widths = new double[] { width * 0.12, width * 0.12, width * 0.12, width * 0.08, width * 0.06, width * 0.12, width * 0.12 };

            // Ergebnismenge einer Verankerung //
            VALDEZO.Contracts.IAnchorProofEOTA anchorProof = anchorWithHighestHoldingForce.N_sp.Proof as Contracts.IAnchorProofEOTA;

            // Maßgebender Nachweiswert für Verankerung aus Ergebnismenge lesen //
            VALDEZO.Contracts.INspEOTA proof = anchorProof.MaxProofs.N_sp.Nsp;

            // The null check runs first, so get_Value is never called on a null NRk_c. The 0.00001
            // threshold is compared in _pointloadUnit, so its physical size depends on that unit.
            // A zero or negative characteristic resistance suppresses the whole section.
            if (proof.NRk_c == null || proof.NRk_c.get_Value(this._pointloadUnit) < 0.00001)
                return;


            // ----- NRk,sp ----- //

            this.PageFrame.OutTextRow(false);
            // The heading joins the tension-load and concrete-splitting resource texts with " - "
            // and passes the result through B.
            this.PageFrame.OutTextRowf(g, B(string.Format("{0} - {1}", VALDEZO.Printing.Resources.ResultResource.TensionLoad, VALDEZO.Printing.Resources.GeneralResource.ConcreteSplittingFailure)), false);
            // The clause reference is placed with a tab marker at the client width minus
            // distanceToRightEdge, so it is right-aligned on the same layout for every section
            // using that field.
            this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", this.PageFrame.ClientBound.Width - this.distanceToRightEdge, "AS 5216, Clause 6.3.5"));

            // ---> N*a
            this.PageFrame.OutTextRow(false);
            // The load position is the x of the first point load plus the dx offset of the
            // governing splitting proof, both read in _linearUnit and rewrapped as a linear
            // measurement. For example, x = 100 mm and dx = 25 mm give 125 mm. At least one point
            // load must exist.
            var Nodxc = SellaVia.Measurement.MeasurementBase<SellaVia.Measurement.Linear, SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Linear>>.Create(this.Position.Loads.Pointloads[0].x[this._linearUnit] + anchorProof.MaxProofs.N_sp.dx.get_Value(this._linearUnit), this._linearUnit);
            // The final argument is true only while Beta is below MaxStressUtilization. The line
            // states the anchor number as the zero-based Index plus one.
            this.PageFrame.OutTextRowf(g, string.Format("{0}, {1} {2}, {3} {4} = {5}", VALDEZO.Printing.Resources.ResultResource.TensionLoad,
                VALDEZO.Printing.Resources.ResultResource.Anchor, anchorWithHighestHoldingForce.N_sp.Index + 1,
                VALDEZO.Printing.Resources.ResultResource.loadPosition,
                this.V("x", "cb,1"),
                Nodxc.ToString(this._linearUnit)),
                proof.Beta < VALDEZO.Contracts.ProgramProperties.MaxStressUtilization);

            // Tragfähigkeit nicht erfüllt //
            if (proof.Beta > VALDEZO.Contracts.ProgramProperties.MaxStressUtilization)
                this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row,
                    string.Format("  </BOLD/{0}/>", VALDEZO.Printing.Resources.ResultResource.ProofOfTheChannelIsNotFulfilled), true, System.Drawing.Color.Red);

            // Each formula block is preceded by a pagination check with 2, and each table with 5.
            this.CheckPagination(2);
            // N*a ≤ φMcNRk,sp
            this.PageFrame.OutTextRow(true);
            // The formulas are fixed LaTeX strings for display only. No value in them is computed
            // here; the numbers appear in the tables that follow.
            this.PageFrame.Formulas.OutTextRow(g, "N^\\star_a \\le \\phi_{Mc}N_{Rk,sp}");

            this.CheckPagination(2);
            // NRk,sp= N0Rk *ψch,s,N *ψch,e,N *ψch,c,N *ψre,N *ψh,sp
            this.PageFrame.OutTextRow(true);
            // Lists the six factors that the tables below report individually, except N0Rk itself.
            this.PageFrame.Formulas.OutTextRow(g, "N_{Rk,sp} = N^0_{Rk} \\cdot \\psi_{ch,s,N} \\cdot \\psi_{ch,e,N} \\cdot \\psi_{ch,c,N} \\cdot \\psi_{re,N} \\cdot \\psi_{h,sp}");

            this.CheckPagination(2);
            // N^0_Rk = min(N^0_Rk,c; NRk,p)
            this.PageFrame.OutTextRow(true);
            // States the minimum rule for N0Rk. Only N0Rk,c is printed in the tables.
            this.PageFrame.Formulas.OutTextRow(g, "N^0_{Rk} = min(N^0_{Rk, c}; N_{Rk,p})");

            this.CheckPagination(2);
            // \psi_{ch,s,N} = \frac{1 }{ (1 +\sum{i = 1}^{nch,N}[(1 - \frac{s_i }{ s_{cr, sp}})^{1, 5} \cdot \frac{N_i }{ N_0}])} 
            this.PageFrame.OutTextRow(2, true);
            // Passing false keeps the next call on this block, so the s_cr,sp definition follows
            // at tab stop _tabs[2].
            this.PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,s,N} = \frac{1 }{ (1 +\sum{i = 1}^{nch,N}[(1 - \frac{s_i }{ s_{cr, sp}})^{1, 5} \cdot \frac{N_i }{ N_0}])} ", false);
            // Printed at the third tab stop as a supplementary definition of the spacing used in
            // the preceding factor.
            this.PageFrame.Formulas.OutTextRow(g, this._tabs[2], "s_{cr,sp} = 2 \\cdot c_{cr,sp}");

            this.CheckPagination(2);
            // \psi_{ch, e, N} = (\frac{c_1 }{ c_{cr, sp}})^{0,5} \le 1
            this.PageFrame.OutTextRow(2, true);
            // Edge factor, capped at 1 in the displayed formula.
            this.PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, e, N} = \left(\frac{c_1 }{ c_{cr, sp}}\right)^{0,5} \le 1");

            this.CheckPagination(2);
            // \psi_{ch,c,N} = (\frac{c_2 }{ c_{cr, sp}})^{0,5} \le 1
            this.PageFrame.OutTextRow(2, true);
            // Corner factor, written with the same shape as the edge factor but using c_2.
            this.PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,c,N} = \left(\frac{c_2 }{ c_{cr, sp}}\right)^{0,5} \le 1");

            this.CheckPagination(2);
            // \psi_{re,N} = 0,5 + \frac{h_{ef} }{ 200} \le 1
            this.PageFrame.OutTextRow(2, true);
            // Reinforcement factor based on h_ef.
            this.PageFrame.Formulas.OutTextRow(g, @"\psi_{re,N} = 0,5 + \frac{h_{ef} }{ 200} \le 1");

            this.CheckPagination(2);
            // \psi_{h,sp} = (\frac{h }{ h_{min}})^{2 / 3} \le max(1; ((h_{ef} + c_{cr, sp}) / h_{min})^{2 / 3}) \le 2
            this.PageFrame.OutTextRow(2, true);
            // Member-thickness factor with both caps shown in one expression.
            this.PageFrame.Formulas.OutTextRow(g, @"\psi_{h,sp} = \left(\frac{h }{ h_{min}}\right)^{2 / 3} \le max(1; ((h_{ef} + c_{cr, sp}) / h_{min})^{2 / 3}) \le 2");


            // ---> NRk,sp bis bsp <--- //
            this.CheckPagination(5);
            // Draws a one-row table starting 1 unit right of the client left edge and 1.5 above
            // the current Y, with a width of ClientBound.Width - 2 to match the width used for the
            // column array.
            var tab = new FentaVan.Printing.Table.Table(
                this.PageFrame.ClientBound.Left + 1,
                this.PageFrame.Current.Y - 1.5,
                this.PageFrame.ClientBound.Width - 2,
                1,
                widths);
            tab.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;

            // Print header //
            tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            // Header and data rows use the same height, so all three tables line up when stacked.
            tab.HeaderHeight = this.tableRowHeight;
            tab.RowHeight = this.tableRowHeight;

            // Content is only assigned when the current row lies on the current page. Otherwise
            // Draw is still called on a table whose cells have no content set here.
            if (this.PageFrame.Page == this.PageFrame.get_PageOfRow(this.PageFrame.Row))
            {
                // Header cells are LaTeX labels suffixed with the unit symbol and framed only at
                // the bottom. Columns 2 and 4 stay empty as spacers.
                tab.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell("N_{Rk,sp} " + this._pointloadUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\phi_{Mc}", this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.FormatCell(string.Empty, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell("N^\\star_a " + this._pointloadUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.FormatCell(string.Empty, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\phi_{Msp}N_{Rk,sp} " + this._pointloadUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\beta=\\frac{N^\\star_a}{\\phi_{Msp}N_{Rk,sp}}", this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };

                // Filling up tables //
                for (int c = 0; c < tab.Colums; c++)
                    tab.Cells[0, c].IsDrawCellFrame = false;
                // Resistances and loads are formatted in _pointloadUnit with
                // _mainPointloadUnitFormat, and the unit is omitted because the header carries it.
                tab.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.NRk_sp.ToString(this._pointloadUnit, _mainPointloadUnitFormat, false), this.PageFrame.Font);
                // Shows the factor as a reciprocal of GammaM_c to two decimals. For example,
                // GammaM_c = 1.5 is printed as "1/1.50".
                tab.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell("1/" + proof.GammaM_c.ToString("0.00"), this.PageFrame.Font);

                tab.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.Nua.ToString(this._pointloadUnit, _mainPointloadUnitFormat, false), this.PageFrame.Font);

                tab.Cells[0, 5].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.NRd_sp.ToString(this._pointloadUnit, _mainPointloadUnitFormat, false), this.PageFrame.Font);
                // The utilization cell is built by GetStressText from Beta, with null as the
                // second argument.
                tab.Cells[0, 6].Content = new VALDEZO.Printing.TableCells.FormatCell(this.GetStressText(proof.Beta, null), this.PageFrame.Font);
            }
            // Draw receives the PageFrame, so drawing is where the frame's row position moves past
            // the table.
            tab.Draw(g, this.PageFrame);

            // Steps back one row after drawing so that the next table begins one row higher than
            // Draw left the frame.
            this.PageFrame.Row -= 1;

            // ---> NRk,c bis psi_re,N <--- //
            this.CheckPagination(5);
            // A new table with the same position rule and widths, reusing the variable.
            tab = new FentaVan.Printing.Table.Table(
                this.PageFrame.ClientBound.Left + 1,
                this.PageFrame.Current.Y - 1.5,
                this.PageFrame.ClientBound.Width - 2,
                1,
                widths);
            tab.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;

            // Print header //
            tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tab.HeaderHeight = this.tableRowHeight;
            tab.RowHeight = this.tableRowHeight;

            if (this.PageFrame.Page == this.PageFrame.get_PageOfRow(this.PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell("N^0_{Rk,c} " + this._pointloadUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell("s " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell("s_{cr,sp} " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\psi_{ch,s,N}", this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.LaTeXCell("c_{cr,sp} " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell("c_1 " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\psi_{ch,e,N}", this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };

                // Filling up tables //
                for (int c = 0; c < tab.Colums; c++)
                    tab.Cells[0, c].IsDrawCellFrame = false;
                // N0Rk,c is guaranteed non-null here by the early return above.
                tab.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.NRk_c.ToString(this._pointloadUnit, _mainPointloadUnitFormat, false), this.PageFrame.Font);
                // Anchor spacing s is the x of the second rail anchor minus the x of the first, in
                // _linearUnit. The rail must have at least two anchors. For example, anchors at 50
                // and 250 give s = 200.
                var s = SellaVia.Measurement.MeasurementBase<SellaVia.Measurement.Linear, SellaVia.Measurement.MeasurementUnit<SellaVia.Measurement.Linear>>.Create((
                    this._calculationService.SelectedRail.Anchors[1].x.get_Value(this._linearUnit) -
                    this._calculationService.SelectedRail.Anchors[0].x.get_Value(this._linearUnit)), this._linearUnit);
                // Linear values are printed without a unit, since the header already shows the
                // unit symbol.
                tab.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(s.ToString(this._linearUnit, false), this.PageFrame.Font);
                tab.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.s_cr.ToString(this._linearUnit, false), this.PageFrame.Font);
                // Dimensionless psi factors are printed with two decimals.
                tab.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.Psi_ch_sN.ToString("0.00"), this.PageFrame.Font);
                tab.Cells[0, 4].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.c_cr.ToString(this._linearUnit, false), this.PageFrame.Font);
                tab.Cells[0, 5].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.c1.ToString(this._linearUnit, false), this.PageFrame.Font);
                tab.Cells[0, 6].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.Psi_ch_eN.ToString("0.00"), this.PageFrame.Font);
            }
            // Second table of the section, covering the basic resistance, spacing and edge
            // factors.
            tab.Draw(g, this.PageFrame);

            // Same one-row step back as after the first table.
            this.PageFrame.Row -= 1;

            // ---> c21 bis psi_h,sp <--- //
            this.CheckPagination(5);
            // Third table, laid out like the previous two.
            tab = new FentaVan.Printing.Table.Table(
                this.PageFrame.ClientBound.Left + 1,
                this.PageFrame.Current.Y - 1.5,
                this.PageFrame.ClientBound.Width - 2,
                1,
                widths);
            tab.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;

            // Print header //
            tab.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            tab.HeaderHeight = this.tableRowHeight;
            tab.RowHeight = this.tableRowHeight;

            if (this.PageFrame.Page == this.PageFrame.get_PageOfRow(this.PageFrame.Row))
            {
                // Corner distances to the two edges appear together with the factors they feed.
                tab.HeaderCells[0].Content = new VALDEZO.Printing.TableCells.LaTeXCell("c_{2,1} " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[1].Content = new VALDEZO.Printing.TableCells.LaTeXCell("c_{2,2} " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[2].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\psi_{ch,c,N}", this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[3].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\psi_{re,N}", this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[4].Content = new VALDEZO.Printing.TableCells.LaTeXCell("h " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[5].Content = new VALDEZO.Printing.TableCells.LaTeXCell("h_{min} " + this._linearUnitSymbol, this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };
                tab.HeaderCells[6].Content = new VALDEZO.Printing.TableCells.LaTeXCell("\\psi_{h,sp}", this.PageFrame.Font) { FrameCell = VALDEZO.Printing.TableCells.EFrameCell.bottom };

                // Filling up tables //
                for (int c = 0; c < tab.Colums; c++)
                    tab.Cells[0, c].IsDrawCellFrame = false;
                // Each corner distance is shown only when the matching edge flag in the position
                // geometry is set; otherwise the cell reads "N/A".
                tab.Cells[0, 0].Content = new VALDEZO.Printing.TableCells.ValueCell(this.Position.Geometry.EdgeE1 ? proof.c21.ToString(this._linearUnit, false) : "N/A", this.PageFrame.Font);
                tab.Cells[0, 1].Content = new VALDEZO.Printing.TableCells.ValueCell(this.Position.Geometry.EdgeE2 ? proof.c22.ToString(this._linearUnit, false) : "N/A", this.PageFrame.Font);
                tab.Cells[0, 2].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.Psi_ch_cN.ToString("0.00"), this.PageFrame.Font);
                // The reinforcement and thickness factors come from the proof as values already
                // computed elsewhere; nothing is recomputed here.
                tab.Cells[0, 3].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.Psi_re.ToString("0.00"), this.PageFrame.Font);
                // h and h_min are the thickness values used in the psi_h,sp formula printed above.
                tab.Cells[0, 4].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.h.ToString(this._linearUnit, false), this.PageFrame.Font);
                tab.Cells[0, 5].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.h_min.ToString(this._linearUnit, false), this.PageFrame.Font);
                tab.Cells[0, 6].Content = new VALDEZO.Printing.TableCells.ValueCell(proof.Psi_h_sp.ToString("0.00"), this.PageFrame.Font);
            }
            // The last table is drawn without stepping the row back afterward, so the
            // EmptyLinesUnderTheTable spacing set on it remains below the section.
            tab.Draw(g, this.PageFrame);
        }

        #endregion
    }
}
