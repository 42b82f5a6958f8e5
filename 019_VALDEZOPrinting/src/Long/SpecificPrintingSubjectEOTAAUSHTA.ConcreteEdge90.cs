/*
 * Prints the report section for the concrete edge failure check under shear (Vc90°), using the
 * most loaded anchor of the selected rail. It writes a heading with the clause reference, the load
 * position of that anchor, and a red warning when the utilization exceeds the program limit. It
 * then writes the governing LaTeX formulas and four single-row tables of seven columns that share
 * one width layout. Each table is created at the current Y after a pagination check, gets its
 * cells only when the current row lies on the current page, and is drawn before the next one
 * starts.
 */
namespace VALDEZO.Printing.Long
{
	using System;
	using System.Linq;
	using SellaVia;
	using SellaVia.Common;
	using SellaVia.Formulas;
	using SellaVia.Log;
	using SellaVia.Math;
	using SellaVia.Measurement;
	using VALDEZO.Contracts;
	using System.Drawing;
	using FentaVan.Printing.Table;
	using LaTeXCell = VALDEZO.Printing.TableCells.LaTeXCell;
	using FormatCell = VALDEZO.Printing.TableCells.FormatCell;
	using ValueCell = VALDEZO.Printing.TableCells.ValueCell;
	using EFrameCell = VALDEZO.Printing.TableCells.EFrameCell;
	using SellaVia.Globalization;
	using VALDEZO.Printing;

	partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
	{
		protected override void PrintConcreteEdge90Failure(Graphics g)
		{
			IAnchorMaxProofsEOTATotal maxAL = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
			// Returns before anything is printed or any row is advanced when the anchor has no
			// V_c_90 result or its proof is not an IAnchorProofEOTA.
			if (maxAL.V_c_90 == null || !(maxAL.V_c_90.Proof is IAnchorProofEOTA)) return;

			// The width is reduced by 2 to match the tables, which start one unit inside the left
			// bound and are 2 units narrower than the client area.
			var width = PageFrame.ClientBound.Width - 2;
			// The fractions add up to 0.84, so the columns fill 84% of the table width. For a
			// width of 180 this gives 21.6 for each 0.12 column, 12.6 for the 0.07 comparison
			// column and 30.6 for the last column.
			var tableWidths = new[]
			{
				0.12 * width,
				0.12 * width,
				0.12 * width,
				0.12 * width,
				0.07 * width,
				0.12 * width,
				0.17 * width,
			};

			// The cast was already checked by the guard above, so the as-cast cannot yield null
			// here.
			var proof = (maxAL.V_c_90.Proof as IAnchorProofEOTA).MaxProofs.V_c_90;

			PageFrame.OutTextRow(false);
			PageFrame.OutTextRowf(g, B(String.Format(
				"{0} - {1} (Vc90°)", Resources.ResultResource.ShearLoad, Resources.ResultResource.ConcreteEdgeFailure)), false);

			// The TAB tag places the clause reference distanceToRightEdge units in from the right
			// edge of the client area.
			PageFrame.OutTextRowf(g, String.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge,
				"AS 5216, Clause 7.3.1.3"));

			PageFrame.OutTextRow(false);

			// The absolute load position is the first point load's x plus the proof's dx offset,
			// both read in _linearUnit. For example, x = 100 mm and dx = 25 mm print as 125 mm.
			// The code expects at least one point load to exist.
			Linear dx = Linear.Create(
				Position.Loads.Pointloads[0].x[this._linearUnit] + proof.dx.get_Value(this._linearUnit), this._linearUnit);
			// The final flag is true only when the utilization is strictly below
			// MaxStressUtilization.
			PageFrame.OutTextRowf(g, String.Format("{0}, {1}, {2} {3}, {4} {5} = {6}",
				Resources.ResultResource.ShearLoad,
				Resources.ResultResource.ParallelToEdge,
				Resources.ResultResource.Anchor,
				(maxAL.V_c_90.Index + 1),
				Resources.ResultResource.loadPosition,
				V("x", "cb,1"),
				dx.ToString(this._linearUnit)),
				proof.Beta_V_c < ProgramProperties.MaxStressUtilization);

			// The check is strict, so a utilization exactly at the limit gets a false flag on the
			// row above and no red warning either.
			if (proof.Beta_V_c > ProgramProperties.MaxStressUtilization)
			{
				// The warning goes onto the same row at the current X position, so it follows the
				// load-position text rather than taking a new line.
				PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
					String.Format("  </BOLD/{0}/>",
						Resources.ResultResource.ProofOfTheChannelIsNotFulfilled),
					true, Color.Red);
			}

			// Each formula is preceded by a two-row pagination check and an empty row, so a
			// formula is not split from its spacing at a page break.
			CheckPagination(2);
			PageFrame.OutTextRow(true);
			PageFrame.Formulas.OutTextRow(g, "V^\\star_{a,y} \\le \\phi_{Mc}V_{Rk,c,y,90^{\\circ}} ");

			CheckPagination(2);
			PageFrame.OutTextRow(true);
			PageFrame.Formulas.OutTextRow(g,
				"V_{Rk,c,y} = V^0_{Rk,c,y} \\cdot \\psi_{ch,s,V} "
				+ "\\cdot \\psi_{ch,c,V} \\cdot \\psi_{ch,h,V} "
				+ "\\cdot \\psi_{ch,90^{\\circ},V} \\cdot \\psi_{re,V}");

			CheckPagination(2);
			PageFrame.OutTextRow(true);
			PageFrame.Formulas.OutTextRow(g,
				"V^{0}_{Rk,c,y}=k_{12} \\cdot \\sqrt {f'_c} \\cdot c_{2}^{4/3}");

			CheckPagination(2);
			PageFrame.OutTextRow(true);
			// The factor is printed as the constant 1.0 and not read from the proof.
			// ToString("0.0") uses the current culture, so the decimal separator can be a comma.
			PageFrame.Formulas.OutTextRow(g,
				"\\psi_{ch,s,V}=" + 1.0.ToString("0.0"));

			CheckPagination(2);
			// This step advances two rows because the band holds the ψ_ch,c,V formula followed by
			// its c_cr,V definition at tab stop _tabs[2].
			PageFrame.OutTextRow(2, true);
			PageFrame.Formulas.OutTextRow(g,
				"\\psi_{ch, c, V} = \\left(\\frac{c_2 }{ c_{cr, V}}\\right)^{0,5} \\le 1 ",
				false);
			PageFrame.Formulas.OutTextRow(g, _tabs[2],
				"c_{cr,V}=2 \\cdot c_{2} + b_{ch}");

			CheckPagination(2);
			PageFrame.OutTextRow(2, true);
			// Same layout as the ψ_ch,c,V band: the factor formula is followed by the h_cr,V
			// definition at _tabs[2].
			PageFrame.Formulas.OutTextRow(g,
				"\\psi_{ch, h, V} = \\left(\\frac{h }{ h_{cr,V}}\\right)^{0,5} \\le 1 ",
				false);
			PageFrame.Formulas.OutTextRow(g, _tabs[2],
				"h_{cr,V}=2 \\cdot c_{2} + 2 \\cdot h_{ch}");

			// Reserves five rows for the table so that its header and data row are moved to a new
			// page together.
			CheckPagination(5);
			// One data row sits 1.5 units above the current Y. The column widths are shared with
			// the three tables that follow.
			var table = new FentaVan.Printing.Table.Table(
				PageFrame.ClientBound.Left + 1f,
				PageFrame.Current.Y - 1.5,
				PageFrame.ClientBound.Width - 2f, 1, tableWidths);
			table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Cells are filled only when the current row is on the current page. Otherwise the
			// table is drawn with empty cells.
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell(String.Concat("V_{Rk,c,y} ", this._pointloadUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[1].Content = new LaTeXCell("\\phi_{Mc}",
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[2].Content = new FormatCell(String.Empty,
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[3].Content = new LaTeXCell(String.Concat("V^\\star_{a,y} ", this._pointloadUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[4].Content = new LaTeXCell("\\le",
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[5].Content = new LaTeXCell(String.Concat("\\phi_{Mc}V_{Rk,c,y,90^{\\circ}} ",
					this._pointloadUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[6].Content = new LaTeXCell("\\beta=\\frac{V^\\star_{a,y}}" +
				"{\\phi_{Mc}V_{Rk,c,y,90^{\\circ}}}",
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};

				// Only the header cells keep a bottom frame through EFrameCell.bottom. The data
				// row is drawn without frames.
				for (var col = 0; col < table.Colums; col++)
					table.Cells[0, col].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new ValueCell(
					proof.VRk_c.ToString(
						_pointloadUnit, _mainPointloadUnitFormat, false
					), PageFrame.Font);
				// The reduction factor is shown as a fraction of the partial safety factor. For
				// example, GammaM_c = 1.5 prints as "1/1.50".
				table.Cells[0, 1].Content = new ValueCell(String.Concat("1/",
					proof.GammaM_c.ToString("0.00")), PageFrame.Font);

				table.Cells[0, 3].Content = new ValueCell(
					proof.VaEd.ToString(
						_pointloadUnit, _mainPointloadUnitFormat, false
					), PageFrame.Font);

				// The comparison sign is taken from the SI values, so the chosen display unit
				// cannot affect it.
				table.Cells[0, 4].Content = new FormatCell(
					getCompareSign(proof.VaEd.ValueSI, proof.VRd_c.ValueSI),
					PageFrame.Font);

				table.Cells[0, 5].Content = new ValueCell(
					proof.VRd_c.ToString(
						_pointloadUnit, _mainPointloadUnitFormat, false
					), PageFrame.Font);

				// Column 6 holds the utilization β, formatted by GetStressText from the same
				// Beta_V_c value used for the warning.
				table.Cells[0, 6].Content = new FormatCell(
					GetStressText(proof.Beta_V_c), PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			// Steps the row counter back by one before the next table is placed.
			PageFrame.Row--;

			// The second table lists the inputs of the basic resistance V0Rk_c together with the
			// spacing s and the channel width b_ch.
			CheckPagination(5);
			table = new FentaVan.Printing.Table.Table(
				PageFrame.ClientBound.Left + 1f,
				PageFrame.Current.Y - 1.5,
				PageFrame.ClientBound.Width - 2f, 1, tableWidths);
			table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell("k_{12}",
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[1].Content = new LaTeXCell(String.Concat("f'_c [", SellaVia.Measurement.Distributedload.MPa.Symbol, "]"),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[2].Content = new LaTeXCell(String.Concat("c_{2} \\,", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[3].Content = new LaTeXCell(String.Concat("V^0_{Rk,c} ", this._pointloadUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[4].Content = new LaTeXCell(String.Concat("s ", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[5].Content = new LaTeXCell(String.Concat("b_{ch} ", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[6].Content = new LaTeXCell(String.Empty,
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};

				for (var col = 0; col < table.Colums; col++)
					table.Cells[0, col].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new ValueCell(proof.k12.ToString("0.00"),
					PageFrame.Font);
				// The value is printed in N/mm², which is numerically equal to the MPa shown in
				// the header.
				table.Cells[0, 1].Content = new ValueCell(
					proof.fck_cyl.ToString(
						SellaVia.Measurement.Distributedload.N_mm2, false),
					PageFrame.Font);
				table.Cells[0, 2].Content = new ValueCell(
					proof.c1_.ToString(
						this._linearUnit, false
					), PageFrame.Font);

				table.Cells[0, 3].Content = new ValueCell(
					proof.V0Rk_c.ToString(
						_pointloadUnit, _mainPointloadUnitFormat, false
					), PageFrame.Font);

				table.Cells[0, 4].Content = new ValueCell(proof.s.ToString(this._linearUnit, false), PageFrame.Font);
				table.Cells[0, 5].Content = new ValueCell(proof.bch.ToString(this._linearUnit, false), PageFrame.Font);
				// The last column stays blank so that the shared seven-column layout is kept.
				table.Cells[0, 6].Content = new ValueCell(String.Empty, PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			PageFrame.Row--;

			// The third table lists the spacing and edge factors, the edge distances, the member
			// thickness h and the channel height h_ch.
			CheckPagination(5);
			table = new FentaVan.Printing.Table.Table(
				PageFrame.ClientBound.Left + 1f,
				PageFrame.Current.Y - 1.5,
				PageFrame.ClientBound.Width - 2f, 1, tableWidths);
			table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell(String.Concat("\\psi_{ch,s,V}"),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[1].Content = new LaTeXCell(String.Concat("c_{1,1} \\,", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[2].Content = new LaTeXCell(String.Concat("c_{1,2} \\,", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[3].Content = new LaTeXCell(String.Concat("c_{cr,V} \\,", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[4].Content = new LaTeXCell("\\psi_{ch,c,V}",
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[5].Content = new LaTeXCell(String.Concat("h ", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[6].Content = new LaTeXCell(String.Concat("h_{ch} ", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};

				for (var col = 0; col < table.Colums; col++)
					table.Cells[0, col].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new ValueCell(proof.Psi_ch_sV.ToString("0.00"),
					PageFrame.Font);
				// The edge distance c_{1,1} is shown from c21 only when EdgeC11 is set on the
				// geometry. Otherwise the cell reads "N/A".
				table.Cells[0, 1].Content = new ValueCell(
					Position.Geometry.EdgeC11 ?
					proof.c21.ToString(this._linearUnit, false) :
					"N/A",
					PageFrame.Font);
				// Same rule for c_{1,2}: c22 is shown only when EdgeC12 is set, otherwise "N/A".
				table.Cells[0, 2].Content = new ValueCell(
					Position.Geometry.EdgeC12 ?
					proof.c22.ToString(this._linearUnit, false) :
					"N/A",
					PageFrame.Font);
				table.Cells[0, 3].Content = new ValueCell(
					proof.C_cr_V.ToString(this._linearUnit, false),
					PageFrame.Font);
				table.Cells[0, 4].Content = new ValueCell(proof.Psi_ch_cV.ToString("0.00"),
					PageFrame.Font);
				table.Cells[0, 5].Content = new ValueCell(
					proof.h.ToString(this._linearUnit, false),
					PageFrame.Font);
				table.Cells[0, 6].Content = new ValueCell(
					proof.hch.ToString(this._linearUnit, false),
					PageFrame.Font);
			}

			table.Draw(g, PageFrame);

			PageFrame.Row--;

			// The fourth table lists h_cr,V and the remaining factors of the characteristic
			// resistance formula.
			CheckPagination(5);
			table = new FentaVan.Printing.Table.Table(
				PageFrame.ClientBound.Left + 1f,
				PageFrame.Current.Y - 1.5,
				PageFrame.ClientBound.Width - 2f, 1, tableWidths);
			table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell(String.Concat("h_{cr,V} ", this._linearUnitSymbol),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[1].Content = new LaTeXCell(String.Concat("\\psi_{ch,h,V}"),
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[2].Content = new LaTeXCell("\\psi_{ch,90^{\\circ},V}",
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[3].Content = new LaTeXCell("\\psi_{re,V}",
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				// Columns 4 to 6 get blank headers, and their data cells are never assigned in
				// this table.
				table.HeaderCells[4].Content = new FormatCell(String.Empty,
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[5].Content = new FormatCell(String.Empty,
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};
				table.HeaderCells[6].Content = new FormatCell(String.Empty,
					PageFrame.Font)
				{FrameCell = EFrameCell.bottom};

				for (var col = 0; col < table.Colums; col++)
					table.Cells[0, col].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new ValueCell(
					proof.H_cr_V.ToString(
						this._linearUnit, false),
					PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell(
					proof.Psi_ch_hV.ToString("0.00"),
					PageFrame.Font);
				table.Cells[0, 2].Content = new ValueCell(proof.Psi_ch_90V.ToString("0.00"),
					PageFrame.Font);
				table.Cells[0, 3].Content = new ValueCell(proof.Psi_reV.ToString("0.00"),
					PageFrame.Font);
			}

			// No row step-back follows the last table, so the space defined by
			// EmptyLinesUnderTheTable stays before the next section.
			table.Draw(g, PageFrame);
		}
	}
}
