/*
 * Prints the report section for the channel's most heavily loaded anchor, showing how that
 * anchor's connection to the channel performs under seismic loading. PrintConnectionAnchorChannel
 * reads the maximum-loaded-anchor record from the selected rail's proof. It writes a tension block
 * and a transverse-shear block, each only when the matching proof is present, then hands off to
 * PrintConnectionAnchorChannel_x for longitudinal shear. Each block follows the same order: a
 * heading with the anchor number and load position, a standard reference, formula rows, an
 * optional red warning, and a one-row table of proof values. PrintChannelProofs fixes the order of
 * the channel proof sections in this report.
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
  internal partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
  {
    /// <summary>
    /// Each block reads values the proof object already holds, so nothing is calculated here. The
    /// blocks share a width and column layout derived from the page's client bounds.
    /// </summary>
    protected virtual void PrintConnectionAnchorChannel(Graphics g)
    {
      this.PageFrame.OutTextRow(false);
      // Only the single maximum-loaded anchor is reported. Each of its N_sc, V_sc and Vsc_x
      // entries pairs a zero-based anchor index with the proof for that load direction.
      IAnchorMaxProofsEOTATotal maxLoadedAnchor = this._calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
      // The 2 units removed here match the table, which starts at Left + 1 and is Width - 2 wide,
      // leaving a 1-unit inset on each side.
      double width = (double) this.PageFrame.ClientBound.Width - 2.0;
      // The eight columns take 0.12 of the width each, except the comparison-sign column at 0.06.
      // Together they fill 0.90 of the width. For example, a client width of 182 gives width 180,
      // seven columns of 21.6, one of 10.8, and 162 in total.
      double[] columnWidths = new double[8]
      {
        0.12 * width,
        0.12 * width,
        0.12 * width,
        0.12 * width,
        0.12 * width,
        0.06 * width,
        0.12 * width,
        0.12 * width
      };
      // The block is skipped when there is no tension entry or when its proof is not an
      // IAnchorProofEOTA. The pattern match also binds tensionProof for the lines below.
      if (maxLoadedAnchor.N_sc != null && maxLoadedAnchor.N_sc.Proof is IAnchorProofEOTA tensionProof)
      {
        ITensionAnchorProofEOTA proofEota = tensionProof.MaxProofs.N_sc;
        this.PageFrame.OutTextRow(false);
        // Pagination is checked before the heading is written, so the heading, reference and
        // formulas are laid out after any page change.
        this.CheckPagination(6);
        this.PageFrame.OutTextRowf(g, this.B(string.Format("{0}", ResultResource.ConnectionBetweenAnchorAndChannel)));
        this.PageFrame.OutTextRow(false);
        // Converts the zero-based index to the one-based number printed, so Index 0 appears as
        // anchor 1.
        int anchorNumber = maxLoadedAnchor.N_sc.Index + 1;
        // The printed position is the x of the first point load plus the proof's dx offset, both
        // read in the report's linear unit. For example, x = 100 mm and dx = 25 mm gives 125 mm.
        // Only Pointloads[0] is used.
        Linear linear = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(this.Position.Loads.Pointloads[0].x[this._linearUnit] + proofEota.dx.get_Value(this._linearUnit), this._linearUnit);
        this.PageFrame.OutTextRowf(g, string.Format("{0}, {1} {2}, {3} {4} = {5}", ResultResource.TensionLoad, ResultResource.Anchor, anchorNumber, ResultResource.loadPosition, this.V("x", "cb,1"), linear.ToString(this._linearUnit)), false);
        // Writes the standard reference at a tab stop distanceToRightEdge in from the client
        // width, which places it near the right margin.
        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", ((double) this.PageFrame.ClientBound.Width - this.distanceToRightEdge), "EN 1992-4, 7.4.1.3 "));
        this.CheckPagination(2);
        this.PageFrame.OutTextRow(true);
        // These two formula rows give the relations behind the table columns: design resistance is
        // characteristic resistance over the partial factor, and characteristic resistance is
        // alpha_eq times the basic value. For example, 20 kN × 0.85 = 17 kN, and 17 / 1.8 ≈ 9.44
        // kN. With an acting load of 5 kN, beta ≈ 0.53.
        this.PageFrame.Formulas.OutTextRow(g, "N^a_{Ed} \\le N_{Rd,s,c,eq} = \\frac{N_{Rk,s,c,eq} }{ \\gamma_{Ms,ca}}", false);
        this.PageFrame.Formulas.OutTextRow(g, this._tabs[2], "N_{Rk,s,c,eq}=\\alpha_{eq} \\cdot N^0_{Rk,s,c,eq}");
        // The red bold warning appears only when utilization is strictly above the configured
        // maximum. A beta equal to the limit produces no warning.
        if (proofEota.Beta_N_sc > ProgramProperties.MaxStressUtilization)
          this.PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
        this.CheckPagination(5);
        // The table is one data row high and sits 1.5 units above the current Y, directly under
        // the formulas.
        FentaVan.Printing.Table.Table table1 = new FentaVan.Printing.Table.Table((float) ((double) this.PageFrame.ClientBound.Left + 1.0), this.PageFrame.Current.Y - 1.5, (double) (this.PageFrame.ClientBound.Width - 2f), 1, columnWidths);
        table1.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
        // Header cell frames are turned off. Each header's LaTeX content then gets its own bottom
        // frame, which draws a single rule under the header.
        table1.HeaderCells.ToList<ICell>().ForEach(n => n.IsDrawCellFrame = false);
        table1.HeaderHeight = this.tableRowHeight;
        table1.RowHeight = this.tableRowHeight;
        // Headers and values are filled in only when the current page equals the page of the
        // current row. Otherwise Draw is called on a table whose cells were left unset. The
        // longitudinal section fills its table without this condition.
        if (this.PageFrame.Page == (int) this.PageFrame.get_PageOfRow(this.PageFrame.Row))
        {
          LaTeXCell laTeXcell1 = new LaTeXCell("N^0_{Rk,s,c,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell1.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[0].Content = laTeXcell1;
          LaTeXCell laTeXcell2 = new LaTeXCell("\\alpha_{eq}", this.PageFrame.Font);
          laTeXcell2.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[1].Content = laTeXcell2;
          LaTeXCell laTeXcell3 = new LaTeXCell("N_{Rk,s,c,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell3.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[2].Content = laTeXcell3;
          LaTeXCell laTeXcell4 = new LaTeXCell("\\gamma_{Ms,c}", this.PageFrame.Font);
          laTeXcell4.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[3].Content = laTeXcell4;
          LaTeXCell laTeXcell5 = new LaTeXCell("N^a_{Ed} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell5.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[4].Content = laTeXcell5;
          LaTeXCell laTeXcell6 = new LaTeXCell("\\le", this.PageFrame.Font);
          laTeXcell6.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[5].Content = laTeXcell6;
          LaTeXCell laTeXcell7 = new LaTeXCell("N_{Rd,s,c,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell7.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[6].Content = laTeXcell7;
          LaTeXCell laTeXcell8 = new LaTeXCell("\\beta=\\frac{N^a_{Ed}}{N_{Rd,s,c,eq}}", this.PageFrame.Font);
          laTeXcell8.FrameCell = EFrameCell.bottom;
          table1.HeaderCells[7].Content = laTeXcell8;
          // Frames are turned off on every body cell, so the only line in the table is the rule
          // under the headers.
          for (int index = 0; index < table1.Colums; ++index)
            table1.Cells[0, index].IsDrawCellFrame = false;
          // Force values are formatted in the report's point-load unit and main format. The
          // factors alpha_eq and gamma use a fixed two-decimal format.
          table1.Cells[0, 0].Content = new TableCells.ValueCell(proofEota.N0Rk_sc_eq.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          table1.Cells[0, 1].Content = new TableCells.ValueCell(proofEota.Alpha_eq.ToString("0.00"), this.PageFrame.Font);
          table1.Cells[0, 2].Content = new TableCells.ValueCell(proofEota.NRk_sc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          table1.Cells[0, 3].Content = new TableCells.ValueCell(proofEota.GammaM_sc.ToString("0.00"), this.PageFrame.Font);
          table1.Cells[0, 4].Content = new TableCells.ValueCell(proofEota.NaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          // The sign compares acting load and resistance in SI values, so the result does not
          // depend on the display unit.
          table1.Cells[0, 5].Content = new TableCells.FormatCell(this.getCompareSign(proofEota.NaEd.ValueSI, proofEota.NRd_sc.ValueSI), this.PageFrame.Font);
          table1.Cells[0, 6].Content = new TableCells.FormatCell(proofEota.NRd_sc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          // The utilization text is produced together with the configured maximum, the same limit
          // used for the red warning above.
          table1.Cells[0, 7].Content = new TableCells.FormatCell(this.GetStressText(proofEota.Beta_N_sc, new double?(ProgramProperties.MaxStressUtilization)), this.PageFrame.Font);
        }
        table1.Draw(g, this.PageFrame);
      }
      // The transverse-shear block runs independently of the tension block and is skipped when its
      // entry or its IAnchorProofEOTA proof is missing.
      if (maxLoadedAnchor.V_sc != null && maxLoadedAnchor.V_sc.Proof is IAnchorProofEOTA shearProof)
      {
        // Shear adds an alpha_gap column, making nine columns. The three factor columns shrink to
        // 0.08, so the total stays at 0.90 of the width: 5 × 0.12 + 3 × 0.08 + 0.06.
        columnWidths = new double[9]
        {
          0.12 * width,
          0.08 * width,
          0.08 * width,
          0.12 * width,
          0.08 * width,
          0.12 * width,
          0.06 * width,
          0.12 * width,
          0.12 * width
        };
        IShearAnchorProofEOTA vSc = shearProof.MaxProofs.V_sc;
        this.PageFrame.OutTextRow(false);
        this.CheckPagination(6);
        int anchorNumber = maxLoadedAnchor.V_sc.Index + 1;
        // The position is derived as in the tension block, from the first point load's x plus this
        // proof's own dx.
        Linear linear = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(this.Position.Loads.Pointloads[0].x[this._linearUnit] + vSc.dx.get_Value(this._linearUnit), this._linearUnit);
        this.PageFrame.OutTextRowf(g, string.Format("{0}, {1} {2}, {3} {4} = {5}", ResultResource.ShearLoad, ResultResource.Anchor, anchorNumber, ResultResource.loadPosition, this.V("x", "cb,1"), linear.ToString(this._linearUnit)), false);
        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", ((double) this.PageFrame.ClientBound.Width - this.distanceToRightEdge), "EN 1992-4, 7.4.1.3 "));
        this.CheckPagination(2);
        this.PageFrame.OutTextRow(true);
        this.PageFrame.Formulas.OutTextRow(g, "V^a_{Ed,y} \\le V_{Rd,s,c,y,eq} = \\frac{V_{Rk,s,c,y,eq}}{\\gamma_{Ms,ca}}", false);
        // Characteristic shear resistance here is the product of both alpha_gap and alpha_eq with
        // the basic value.
        this.PageFrame.Formulas.OutTextRow(g, this._tabs[2], "V_{Rk,s,c,y,eq}=\\alpha_{gap} \\cdot \\alpha_{eq} \\cdot V^0_{Rk,s,c,y,eq}");
        // Uses the shear-specific utilization Beta_V_sc, with the same strict greater-than test as
        // the tension block.
        if (vSc.Beta_V_sc > ProgramProperties.MaxStressUtilization)
          this.PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
        this.CheckPagination(5);
        FentaVan.Printing.Table.Table table2 = new FentaVan.Printing.Table.Table((float) ((double) this.PageFrame.ClientBound.Left + 1.0), this.PageFrame.Current.Y - 1.5, (double) (this.PageFrame.ClientBound.Width - 2f), 1, columnWidths);
        table2.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
        table2.HeaderCells.ToList<ICell>().ForEach(n => n.IsDrawCellFrame = false);
        table2.HeaderHeight = this.tableRowHeight;
        table2.RowHeight = this.tableRowHeight;
        // The same page condition as in the tension block decides whether the headers and the data
        // row are filled.
        if (this.PageFrame.Page == (int) this.PageFrame.get_PageOfRow(this.PageFrame.Row))
        {
          LaTeXCell laTeXcell9 = new LaTeXCell("V^0_{Rk,s,c,y,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell9.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[0].Content = laTeXcell9;
          LaTeXCell laTeXcell10 = new LaTeXCell("\\alpha_{gap}", this.PageFrame.Font);
          laTeXcell10.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[1].Content = laTeXcell10;
          LaTeXCell laTeXcell11 = new LaTeXCell("\\alpha_{eq}", this.PageFrame.Font);
          laTeXcell11.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[2].Content = laTeXcell11;
          LaTeXCell laTeXcell12 = new LaTeXCell("V_{Rk,s,c,y,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell12.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[3].Content = laTeXcell12;
          LaTeXCell laTeXcell13 = new LaTeXCell("\\gamma_{Ms,ca}", this.PageFrame.Font);
          laTeXcell13.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[4].Content = laTeXcell13;
          LaTeXCell laTeXcell14 = new LaTeXCell("V^a_{Ed,y} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell14.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[5].Content = laTeXcell14;
          LaTeXCell laTeXcell15 = new LaTeXCell("\\le", this.PageFrame.Font);
          laTeXcell15.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[6].Content = laTeXcell15;
          LaTeXCell laTeXcell16 = new LaTeXCell("V_{Rd,s,c,y,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
          laTeXcell16.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[7].Content = laTeXcell16;
          LaTeXCell laTeXcell17 = new LaTeXCell("\\beta=\\frac{V^a_{Ed,y}}{V_{Rd,s,c,y,eq}}", this.PageFrame.Font);
          laTeXcell17.FrameCell = EFrameCell.bottom;
          table2.HeaderCells[8].Content = laTeXcell17;
          for (int index = 0; index < table2.Colums; ++index)
            table2.Cells[0, index].IsDrawCellFrame = false;
          table2.Cells[0, 0].Content = new TableCells.ValueCell(vSc.V0Rk_sc_eq.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          table2.Cells[0, 1].Content = new TableCells.ValueCell(vSc.Alpha_gap.ToString("0.00"), this.PageFrame.Font);
          table2.Cells[0, 2].Content = new TableCells.ValueCell(vSc.Alpha_eq.ToString("0.00"), this.PageFrame.Font);
          table2.Cells[0, 3].Content = new TableCells.ValueCell(vSc.VRk_sc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          table2.Cells[0, 4].Content = new TableCells.ValueCell(vSc.GammaM_sc.ToString("0.00"), this.PageFrame.Font);
          table2.Cells[0, 5].Content = new TableCells.ValueCell(vSc.VaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          // As in the tension row, the comparison uses SI values, and the sign is chosen from the
          // acting load against the design resistance.
          table2.Cells[0, 6].Content = new TableCells.FormatCell(this.getCompareSign(vSc.VaEd.ValueSI, vSc.VRd_sc.ValueSI), this.PageFrame.Font);
          table2.Cells[0, 7].Content = new TableCells.FormatCell(vSc.VRd_sc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
          table2.Cells[0, 8].Content = new TableCells.FormatCell(this.GetStressText(vSc.Beta_V_sc, new double?(ProgramProperties.MaxStressUtilization)), this.PageFrame.Font);
        }
        table2.Draw(g, this.PageFrame);
      }
      // The longitudinal section is always attempted after the other two, including when both were
      // skipped, and it applies its own presence checks.
      this.PrintConnectionAnchorChannel_x(g);
    }

    /// <summary>
    /// Prints the longitudinal (x-direction) shear proof of the maximum-loaded anchor using the
    /// nine-column shear layout. Unlike the transverse block, its table is filled without the page
    /// condition.
    /// </summary>
    protected void PrintConnectionAnchorChannel_x(Graphics g)
    {
      IAnchorMaxProofsEOTATotal maxLoadedAnchor = this._calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
      double width = (double) this.PageFrame.ClientBound.Width - 2.0;
      double[] columnWidths = new double[9]
      {
        0.12 * width,
        0.08 * width,
        0.08 * width,
        0.12 * width,
        0.08 * width,
        0.12 * width,
        0.06 * width,
        0.12 * width,
        0.12 * width
      };
      // Returns without output when there is no longitudinal entry or when its proof is not an
      // IAnchorProofEOTA.
      if (maxLoadedAnchor.Vsc_x == null || !(maxLoadedAnchor.Vsc_x.Proof is IAnchorProofEOTA longitudinalProof))
        return;
      IVsc_xEOTA vscX = longitudinalProof.MaxProofs.Vsc_x;
      int anchorNumber = maxLoadedAnchor.Vsc_x.Index + 1;
      // A utilization of exactly 0.0 suppresses the whole section, including the heading. Nothing
      // is printed for an anchor that carries no longitudinal shear.
      if (vscX.Beta == 0.0)
        return;
      this.PageFrame.OutTextRow(false);
      this.CheckPagination(6);
      // The position value is computed here but is not included in the heading below, which shows
      // only load type, direction and anchor number.
      Linear linear = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(this.Position.Loads.Pointloads[0].x[this._linearUnit] + vscX.dx.get_Value(this._linearUnit), this._linearUnit);
      this.PageFrame.OutTextRowf(g, string.Format("{0} {1}, {2} {3}", ResultResource.ShearLoad, ResultResource.Longitudinal, ResultResource.Anchor, anchorNumber), false);
      // Two references are written, each on its own row, at the same right-side tab stop.
      this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", ((double) this.PageFrame.ClientBound.Width - this.distanceToRightEdge), "EOTA TR 047, B.6.2.2.2.3"));
      this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", ((double) this.PageFrame.ClientBound.Width - this.distanceToRightEdge), "CEN/TR 17080, 7.2.2.2.3"));
      // Here the warning comes before the formula rows, whereas the tension and transverse blocks
      // write it after them.
      if (vscX.Beta > ProgramProperties.MaxStressUtilization)
        this.PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
      this.CheckPagination(2);
      // The extra OutTextRow(true) is written only when the current row is the first on its page.
      // The tension and transverse blocks write it unconditionally.
      if (this.PageFrame.RowOfPage == 1)
        this.PageFrame.OutTextRow(true);
      this.PageFrame.Formulas.OutTextRow(g, "V^a_{Ed,x} \\le V_{Rd,s,c,x,eq} = \\frac{V_{Rk,s,c,x,eq}}{\\gamma_{Ms,ca}}", false);
      this.PageFrame.Formulas.OutTextRow(g, this._tabs[2], "V_{Rk,s,c,x,eq}=\\alpha_{gap} \\cdot \\alpha_{eq} \\cdot V^0_{Rk,s,c,x,eq}");
      this.CheckPagination(5);
      // Same placement as the other tables: inset 1 unit from the left and starting 1.5 units
      // above the current Y.
      FentaVan.Printing.Table.Table table = new FentaVan.Printing.Table.Table((float) ((double) this.PageFrame.ClientBound.Left + 1.0), this.PageFrame.Current.Y - 1.5, (double) (this.PageFrame.ClientBound.Width - 2f), 1, columnWidths);
      table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
      table.HeaderCells.ToList<ICell>().ForEach(n => n.IsDrawCellFrame = false);
      table.HeaderHeight = this.tableRowHeight;
      table.RowHeight = this.tableRowHeight;
      LaTeXCell laTeXcell1 = new LaTeXCell("V^0_{Rk,s,c,x,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
      laTeXcell1.FrameCell = EFrameCell.bottom;
      table.HeaderCells[0].Content = laTeXcell1;
      LaTeXCell laTeXcell2 = new LaTeXCell("\\alpha_{gap}", this.PageFrame.Font);
      laTeXcell2.FrameCell = EFrameCell.bottom;
      table.HeaderCells[1].Content = laTeXcell2;
      LaTeXCell laTeXcell3 = new LaTeXCell("\\alpha_{eq}", this.PageFrame.Font);
      laTeXcell3.FrameCell = EFrameCell.bottom;
      table.HeaderCells[2].Content = laTeXcell3;
      LaTeXCell laTeXcell4 = new LaTeXCell("V_{Rk,s,c,x,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
      laTeXcell4.FrameCell = EFrameCell.bottom;
      table.HeaderCells[3].Content = laTeXcell4;
      LaTeXCell laTeXcell5 = new LaTeXCell("\\gamma_{Ms,ca}", this.PageFrame.Font);
      laTeXcell5.FrameCell = EFrameCell.bottom;
      table.HeaderCells[4].Content = laTeXcell5;
      LaTeXCell laTeXcell6 = new LaTeXCell("V^a_{Ed,x} " + this._pointloadUnitSymbol, this.PageFrame.Font);
      laTeXcell6.FrameCell = EFrameCell.bottom;
      table.HeaderCells[5].Content = laTeXcell6;
      LaTeXCell laTeXcell7 = new LaTeXCell("\\le", this.PageFrame.Font);
      laTeXcell7.FrameCell = EFrameCell.bottom;
      table.HeaderCells[6].Content = laTeXcell7;
      LaTeXCell laTeXcell8 = new LaTeXCell("V_{Rd,s,c,x,eq} " + this._pointloadUnitSymbol, this.PageFrame.Font);
      laTeXcell8.FrameCell = EFrameCell.bottom;
      table.HeaderCells[7].Content = laTeXcell8;
      LaTeXCell laTeXcell9 = new LaTeXCell("\\beta=\\frac{V^a_{Ed,x}}{V_{Rd,s,c,x,eq}}", this.PageFrame.Font);
      laTeXcell9.FrameCell = EFrameCell.bottom;
      table.HeaderCells[8].Content = laTeXcell9;
      for (int index = 0; index < table.Colums; ++index)
        table.Cells[0, index].IsDrawCellFrame = false;
      // Values come from the longitudinal proof's own members, including its separate partial
      // factor GammaMsc_x, and fill the same column order as the transverse shear row.
      table.Cells[0, 0].Content = new TableCells.ValueCell(vscX.V0Rksc_x_eq.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
      table.Cells[0, 1].Content = new TableCells.ValueCell(vscX.Alpha_gap.ToString("0.00"), this.PageFrame.Font);
      table.Cells[0, 2].Content = new TableCells.ValueCell(vscX.Alpha_eq.ToString("0.00"), this.PageFrame.Font);
      table.Cells[0, 3].Content = new TableCells.ValueCell(vscX.VRksc_x.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
      table.Cells[0, 4].Content = new TableCells.ValueCell(vscX.GammaMsc_x.ToString("0.00"), this.PageFrame.Font);
      table.Cells[0, 5].Content = new TableCells.ValueCell(vscX.VaEd_x.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
      // The comparison uses SI values of the longitudinal acting load and resistance.
      table.Cells[0, 6].Content = new TableCells.FormatCell(this.getCompareSign(vscX.VaEd_x.ValueSI, vscX.VRdsc_x.ValueSI), this.PageFrame.Font);
      table.Cells[0, 7].Content = new TableCells.FormatCell(vscX.VRdsc_x.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
      table.Cells[0, 8].Content = new TableCells.FormatCell(this.GetStressText(vscX.Beta, new double?(ProgramProperties.MaxStressUtilization)), this.PageFrame.Font);
      // The table is drawn right after its cells are set, with no page condition around the
      // filling.
      table.Draw(g, this.PageFrame);
    }

    /// <summary>
    /// Runs the channel proof sections in a fixed order: lip tension, lip shear, bending and
    /// combined loading, then the anchor-to-channel connection. Reordering these calls reorders the
    /// report.
    /// </summary>
    protected override void PrintChannelProofs(Graphics g)
    {
      this.PrintChannelProofs_LipsTension(g);
      this.PrintChannelProofs_LipsShear(g);
      this.PrintChannelProofs_Bending(g);
      this.PrintChannelProofs_CombinedLoading(g);
      this.PrintAnchor_ConnectionAnchorChannel(g);
    }
  }
}
