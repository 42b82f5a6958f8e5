/*
 * Prints the anchor section of a rail proof report for the most heavily loaded anchors. It covers
 * the steel tension check, the steel shear check in y, then output from other methods for shear in
 * x and the channel connection, and finally the combined tension–shear interaction. Each check
 * follows the same steps: reserve rows with CheckPagination, write a heading with the load
 * position and clause reference, and add a red message when utilization exceeds
 * ProgramProperties.MaxStressUtilization. It then prints the governing formula and draws a one-row
 * table with LaTeX headers and values in the point load unit. All output moves the shared
 * PageFrame row cursor, so the order of calls fixes the layout.
 */
using VALDEZO.Printing.TableCells;
using VALDEZO.Printing.Resources;
using VALDEZO.Contracts;
using System;
using System.Linq;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using System.Drawing;

namespace VALDEZO.Printing.Long
{
	internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
	{
		#region [Printing methods]

		#region [＊Print OTA results of anchor and rail channel]
		//＊表格
		protected override void PrintAnchor_ConnectionAnchorChannel(Graphics g)
		{
			this.PageFrame.OutTextRow(false);
			// Walks from the selected rail's proof down to the record of governing anchors. The
			// casts throw InvalidCastException if the proofs are not the EOTA interface types.
			// Each entry (N_sa, V_sa, Nsac_Vsac_Interaction) is checked for null before use.
			var maxProofs = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)this._calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
			// Two units narrower than the client area, matching the width passed to every Table
			// below, which is also shifted one unit in from the left edge.
			double effectiveTableWidth = this.PageFrame.ClientBound.Width - 2.0f;
			// Six columns: five value columns of 12% each and a 1% column for the comparison sign,
			// 61% of the width in total; shared by the tension and y-shear tables.
			var tableWidths = new double[] { 0.12 * effectiveTableWidth, 0.12 * effectiveTableWidth, 0.12 * effectiveTableWidth, 0.01 * effectiveTableWidth, 0.12 * effectiveTableWidth, 0.12 * effectiveTableWidth };

			// Reserves six rows before the section heading so it is not stranded at the bottom of
			// a page.
			this.CheckPagination(6);
			this.PageFrame.OutTextRowf(g, B($"{ResultResource.Anchor}"));
			// Tension output appears only when a governing tension anchor exists and its proof is
			// an IAnchorProofEOTA carrying max proofs.
			if (maxProofs.N_sa != null && maxProofs.N_sa.Proof is IAnchorProofEOTA anchorProofVALDEZO)
			{
				{
					var tensionProof = anchorProofVALDEZO.MaxProofs.N_sa;
					// Same object as tensionProof; both names are read below.
					var tensionShearInteraction = tensionProof;
					// Index is zero-based and the report numbers anchors from 1, so index 0 prints
					// as anchor 1.
					var anchorIndex = maxProofs.N_sa.Index + 1;

					this.PageFrame.OutTextRow(false);
					// Absolute x of the governing load: the first point load's x plus the proof's
					// dx, both read in the report's linear unit; for example, x 500 and dx 150
					// print 650. Pointloads must hold at least one entry.
					var loadPosition = Linear.Create(Position.Loads.Pointloads[0].x[this._linearUnit] + tensionShearInteraction.dx.get_Value(this._linearUnit), this._linearUnit);
					// nextRow: false leaves the cursor on this row so the clause reference written
					// next lands on the same line.
					this.PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {anchorIndex}, {ResultResource.loadPosition} {V("x", "cb,1")} = {loadPosition.ToString(this._linearUnit)}", nextRow: false);
					// The TAB position is ClientBound.Width minus distanceToRightEdge, so the
					// clause text starts that far from the right edge.
					this.PageFrame.OutTextRowf(g, $"</TAB/{this.PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 6.3.2.1"}");
					// The warning appears only when utilization is strictly above the limit; a
					// value equal to the limit prints no message.
					if (tensionShearInteraction.Beta_N_sa > ProgramProperties.MaxStressUtilization) this.PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", isBold: true, color: System.Drawing.Color.Red);

					this.CheckPagination(2);
					this.PageFrame.OutTextRow(true);
					// The blank row written with true comes before the formula so the formula is
					// set apart from the heading lines.
					this.PageFrame.Formulas.OutTextRow(g, @"N^\star_a  \le \phi_{Ms} N_{Rk,s,a}");

					this.CheckPagination(5);
					// One data row placed one unit in from the left and 1.5 units above the
					// cursor, using the six widths above.
					var table = new FentaVan.Printing.Table.Table(this.PageFrame.ClientBound.Left + 1.0f, this.PageFrame.Current.Y - 1.5, this.PageFrame.ClientBound.Width - 2.0f, 1, tableWidths)
					{ EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable };
					// Header cell frames are turned off; each header gets only the bottom rule set
					// through FrameCell below.
					table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
					table.HeaderHeight = this.tableRowHeight;
					table.RowHeight = this.tableRowHeight;
					// Headers and values are filled only when the frame's current page equals the
					// page of the current row; otherwise the table is drawn with empty cells.
					if (this.PageFrame.Page == (int)this.PageFrame.PageOfRow(this.PageFrame.Row))
					{
						table.HeaderCells[0].Content = new LaTeXCell($@"N_{{Rk,s,a}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Ms}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[2].Content = new LaTeXCell($@"N^\star_a {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[3].Content = new LaTeXCell($@"\le", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[4].Content = new LaTeXCell($@"\phi_{{Ms}}N_{{Rk,s,a}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[5].Content = new LaTeXCell(@"\beta=\frac{N^\star_a}{\phi_{Ms}N_{Rk,s,a}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };

						// Turns off every frame in the data row, so the bottom rule of the headers
						// is the only line drawn.
						for (int j = 0; j < table.Colums; j++) //第一行
							table.Cells[0, j].IsDrawCellFrame = false;

						table.Cells[0, 0].Content = new ValueCell(tensionProof.NRk_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
						// Shows the factor as the reciprocal of gamma under the phi_Ms header;
						// GammaM_sa 1.25 prints as 1/1.25.
						table.Cells[0, 1].Content = new ValueCell($"1/{tensionProof.GammaM_sa.ToString("0.00")}", this.PageFrame.Font);
						table.Cells[0, 2].Content = new ValueCell(tensionProof.NaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
						// The sign is chosen from SI values of design load and design resistance,
						// so the display unit cannot change the comparison.
						table.Cells[0, 3].Content = new FormatCell(this.getCompareSign(tensionProof.NaEd.ValueSI, tensionProof.NRd_sa.ValueSI), this.PageFrame.Font);
						// NRd_sa fills the phi_Ms N_Rk,s,a column, so the reduced resistance is
						// taken from the proof rather than computed here.
						table.Cells[0, 4].Content = new FormatCell(tensionProof.NRd_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
						// GetStressText gets both the utilization and the limit used for the red
						// warning above, so the beta cell and the warning use the same threshold.
						table.Cells[0, 5].Content = new FormatCell(this.GetStressText(tensionProof.Beta_N_sa, ProgramProperties.MaxStressUtilization), this.PageFrame.Font);
					}
					table.Draw(g, this.PageFrame);
				}
			}
			// The shear block mirrors the tension block but reads the V_sa entry and the
			// y-direction shear values.
			if (maxProofs.V_sa != null && maxProofs.V_sa.Proof is IAnchorProofEOTA anchorProofVALDEZO2)
			{
				{
					var shearProof = anchorProofVALDEZO2.MaxProofs.V_sa;

					this.PageFrame.OutTextRow(false);

					// Here the blank row is written before the pagination check, whereas the
					// tension block reserves rows first.
					this.CheckPagination(6);
					// Same position rule as for tension: first point load x plus this proof's own
					// dx.
					var loadPosition = Linear.Create(Position.Loads.Pointloads[0].x[this._linearUnit] + shearProof.dx.get_Value(this._linearUnit), this._linearUnit);
					this.PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {maxProofs.V_sa.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {loadPosition.ToString(this._linearUnit)}", nextRow: false);
					this.PageFrame.OutTextRowf(g, $"</TAB/{this.PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.1"}");
					// Uses Beta_V_sa, the y-shear utilization that is also shown in the last table
					// column.
					if (shearProof.Beta_V_sa > ProgramProperties.MaxStressUtilization) this.PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", isBold: true, color: System.Drawing.Color.Red);

					this.CheckPagination(2);
					this.PageFrame.OutTextRow(true);
					this.PageFrame.Formulas.OutTextRow(g, @"V^\star_{a,y}\le \phi_{Ms}V_{Rk,s,a,y}");

					this.CheckPagination(5);
					var table = new FentaVan.Printing.Table.Table(this.PageFrame.ClientBound.Left + 1.0f, this.PageFrame.Current.Y - 1.5, this.PageFrame.ClientBound.Width - 2.0f, 1, tableWidths)
					{ EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable };
					table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
					table.HeaderHeight = this.tableRowHeight;
					table.RowHeight = this.tableRowHeight;
					if (this.PageFrame.Page == (int)this.PageFrame.PageOfRow(this.PageFrame.Row))
					{
						table.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,s,a,y}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Ms}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[2].Content = new LaTeXCell($@"V^\star_{{a,y}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[3].Content = new LaTeXCell($@"\le", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[4].Content = new LaTeXCell($@"\phi_{{Ms}} V_{{Rk,s,a,y}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
						table.HeaderCells[5].Content = new LaTeXCell($@"\beta=\frac{{V^\star_{{a,y}}}}{{\phi_{{Ms}} V_{{Rk,s,a,y}}}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };

						for (int j = 0; j < table.Colums; j++) //第一行
							table.Cells[0, j].IsDrawCellFrame = false;

						table.Cells[0, 0].Content = new ValueCell(shearProof.VRk_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
						// Same reciprocal display as in the tension table; GammaM_sa 1.5 prints as
						// 1/1.5.
						table.Cells[0, 1].Content = new ValueCell($"1/{shearProof.GammaM_sa.ToString("0.00")}", this.PageFrame.Font);
						table.Cells[0, 2].Content = new ValueCell(shearProof.VaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
						// Compares VaEd with VRd_sa in SI units to pick the sign between the load
						// and resistance columns.
						table.Cells[0, 3].Content = new FormatCell(this.getCompareSign(shearProof.VaEd.ValueSI, shearProof.VRd_sa.ValueSI), this.PageFrame.Font);
						table.Cells[0, 4].Content = new FormatCell(shearProof.VRd_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
						table.Cells[0, 5].Content = new FormatCell(this.GetStressText(shearProof.Beta_V_sa, ProgramProperties.MaxStressUtilization), this.PageFrame.Font);
					}
					table.Draw(g, this.PageFrame);
				}
			}


			#region [Print OTA results of anchors in X direction]
			//＊表格
			this.PrintAnchor_ConnectionAnchorChannel_Vsa_x(g);
			#endregion

			// Called after the x-direction shear output, so the report order is tension, y-shear,
			// x-shear, channel connection, then combined loading.
			this.PrintConnectionAnchorChannel(g);

			// The combined loading block runs only when a governing interaction entry exists.
			if (maxProofs.Nsac_Vsac_Interaction != null)
			{
				var proof = maxProofs.Nsac_Vsac_Interaction.Proof as IAnchorProofEOTA;
				var interaction = proof.MaxProofs.Nsac_Vsac_Interaction;
				// Four columns: three 12% value columns and a 36% column for the wide max(...)
				// expression, 72% of the width; used by the tension and y-shear partial tables.
				tableWidths = new double[] { 0.12 * effectiveTableWidth, 0.12 * effectiveTableWidth, 0.12 * effectiveTableWidth, 0.36 * effectiveTableWidth };

				//表中列名
				this.PageFrame.OutTextRow(false);

				// Reserves 19 rows so the heading, clause, anchor line, formula, k14 line and
				// first table can start on the same page.
				this.CheckPagination(19);
				this.PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"), nextRow: false);
				this.PageFrame.OutTextRowf(g, $"</TAB/{this.PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 8.1.2.4"}");
				// The position uses the interaction proof's dx, which can differ from the separate
				// tension and shear positions above.
				var loadPosition = Linear.Create(Position.Loads.Pointloads[0].x[this._linearUnit] + interaction.dx.get_Value(this._linearUnit), this._linearUnit);
				this.PageFrame.OutTextRowf(g, $"{ResultResource.Anchor} {maxProofs.Nsac_Vsac_Interaction.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {loadPosition.ToString(this._linearUnit)}");

				this.CheckPagination(2);
				this.PageFrame.OutTextRow(true);
				// The long formula shrinks on narrow pages: scale is min(1, width/170), so a width
				// of 136 gives 0.8, and any width of 170 or more keeps 1.
				this.PageFrame.Formulas.OutTextRow(g, @"max \left ( \frac {N^\star_{a}} {\phi_{Ms} N_{Rk,s,a}}; \frac {N^\star_{a}} {\phi_{Ms,ca}N_{Rk,s,c}} \right )^{k_{14}} + max \left ( \frac {V^\star_{a,y}} {\phi_{Ms} V_{Rk,s,a,y}}; \frac {V^\star_{a,y}} {\phi_{Ms,ca} V_{Rk,s,c,y}} \right )^{k_{14}}  \leq 1-max \left ( \frac {V^\star_{a,x}} {\phi_{Ms} V_{Rk,s,a,x}}; \frac {V^\star_{a,x}} {\phi_{Ms,ca} V_{Rk,s,c,x}} \right )^2", scale: Math.Min(1f, this.PageFrame.ClientBound.Width / 170));
				this.PageFrame.OutTextRow(false);
				// k14 is formatted with "0.#", so 1.5 prints as 1.5 and 2.0 prints as 2.
				this.PageFrame.Formulas.OutTextRow(g, $"{@"k_{14}="}{interaction.AnchorRail.k14.ToString("0.#")}");
				// The warning uses the overall interaction Beta of AnchorRail, not the partial
				// utilizations shown in the tables.
				if (interaction.AnchorRail.Beta > ProgramProperties.MaxStressUtilization) this.PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", isBold: true, color: System.Drawing.Color.Red);

				this.CheckPagination(5);
				var table = new FentaVan.Printing.Table.Table(this.PageFrame.ClientBound.Left + 1.0f, this.PageFrame.Current.Y - 1.5, this.PageFrame.ClientBound.Width - 2.0f, 1, tableWidths)
				{ EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable };
				table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
				table.HeaderHeight = this.tableRowHeight;
				table.RowHeight = this.tableRowHeight;
				if (this.PageFrame.Page == (int)this.PageFrame.PageOfRow(this.PageFrame.Row))
				{
					table.HeaderCells[0].Content = new LaTeXCell($@"N^\star_{{a}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Ms}}N_{{Rk,s,a}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[2].Content = new LaTeXCell($@"\phi_{{Ms}}N_{{Rk,s,c}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[3].Content = new LaTeXCell(@"max\left(\frac{N ^\star_a}{\phi_{Ms}N_{Rk,s,a}};\frac{N ^\star_a}{\phi_{Ms,ca}N_{Rk,s,c}}\right)", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };

					for (int j = 0; j < table.Colums; j++) //第一行
						table.Cells[0, j].IsDrawCellFrame = false;

					table.Cells[0, 0].Content = new ValueCell(interaction.AnchorRail.TensionAnchorProof.NaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
					table.Cells[0, 1].Content = new ValueCell(interaction.AnchorRail.TensionAnchorProof.NRd_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
					table.Cells[0, 2].Content = new ValueCell(interaction.AnchorRail.TensionAnchorProof.NRd_sc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
					// The last cell is the larger of the anchor and channel tension utilizations;
					// for example, 0.62 and 0.71 print 0.71.
					table.Cells[0, 3].Content = new ValueCell((Math.Max(interaction.AnchorRail.TensionAnchorProof.Beta_N_sa, interaction.AnchorRail.TensionAnchorProof.Beta_N_sc)).ToString("0.00"), this.PageFrame.Font);
				}
				table.Draw(g, this.PageFrame);
				// Steps the cursor back one row so the y-shear table starts one row higher,
				// stacking the two partial tables closer together.
				this.PageFrame.Row--;

				// Six rows are reserved here, one more than the five reserved before the tension
				// table.
				this.CheckPagination(6);
				table = new FentaVan.Printing.Table.Table(this.PageFrame.ClientBound.Left + 1.0f, this.PageFrame.Current.Y - 1.5, this.PageFrame.ClientBound.Width - 2.0f, 1, tableWidths)
				{ EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable };
				table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
				table.HeaderHeight = this.tableRowHeight;
				table.RowHeight = this.tableRowHeight;
				if (this.PageFrame.Page == (int)this.PageFrame.PageOfRow(this.PageFrame.Row))
				{
					table.HeaderCells[0].Content = new LaTeXCell($@"V^\star_{{a,y}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Ms}}V_{{Rk,s,a,y}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[2].Content = new LaTeXCell($@"\phi_{{Ms,c,a}}V_{{Rk,s,c,y}} {this._pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					// With IsVRd_Red set, the header names the reduced resistances, and the value
					// cell below uses the Beta_*_2 utilizations to match.
					if (interaction.AnchorRail.IsVRd_Red)
						table.HeaderCells[3].Content = new LaTeXCell(@"max\left(\frac{V^\star_{a,y}}{\phi_{Ms}V_{Rk,s,a,y,red}};\frac{V^\star_{a,y}}{\phi_{Ms,ca}V_{Rk,s,c,y,red}}\right)", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					else
						table.HeaderCells[3].Content = new LaTeXCell(@"max\left(\frac{V^\star_{a,y}}{\phi_{Ms}V_{Rk,s,a,y}};\frac{V^\star_{a,y}}{\phi_{Ms,ca}V_{Rk,s,c,y}}\right)", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };

					for (int j = 0; j < table.Colums; j++) //第一行
						table.Cells[0, j].IsDrawCellFrame = false;

					table.Cells[0, 0].Content = new ValueCell(interaction.AnchorRail.ShearAnchorProof.VaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
					table.Cells[0, 1].Content = new ValueCell(interaction.AnchorRail.ShearAnchorProof.VRd_sa.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
					table.Cells[0, 2].Content = new ValueCell(interaction.AnchorRail.ShearAnchorProof.VRd_sc.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
					// The same flag picks the values: the _2 pair when reduced, otherwise the
					// plain pair, taking the larger of each; for example, 0.40 and 0.55 print
					// 0.55.
					if (interaction.AnchorRail.IsVRd_Red)
						table.Cells[0, 3].Content = new ValueCell((Math.Max(interaction.AnchorRail.ShearAnchorProof.Beta_V_sa_2, interaction.AnchorRail.ShearAnchorProof.Beta_V_sc_2)).ToString("0.00"), this.PageFrame.Font);
					else
						table.Cells[0, 3].Content = new ValueCell((Math.Max(interaction.AnchorRail.ShearAnchorProof.Beta_V_sa, interaction.AnchorRail.ShearAnchorProof.Beta_V_sc)).ToString("0.00"), this.PageFrame.Font);
				}
				table.Draw(g, this.PageFrame);

				#region [Print OTA results of combined loading in X direction]
				//＊表格
				this.PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(g);
				#endregion

				// The summary table has four columns (55%, 10%, 25%, 10%) that fill the whole
				// effective width, leaving room for the long left-hand expression.
				tableWidths = new double[] { 0.55 * effectiveTableWidth, 0.1 * effectiveTableWidth, 0.25 * effectiveTableWidth, 0.1 * effectiveTableWidth };

				// Moves up one row again so the summary table follows closely on the preceding
				// output.
				this.PageFrame.Row--;
				this.CheckPagination(6);
				table = new FentaVan.Printing.Table.Table(this.PageFrame.ClientBound.Left + 1.0f, this.PageFrame.Current.Y - 1.5, this.PageFrame.ClientBound.Width - 2.0f, 1, tableWidths)
				{ EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable };
				table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
				table.HeaderHeight = this.tableRowHeight;
				table.RowHeight = this.tableRowHeight;
				// Enlargement factor for the two long formula headers drawn with the smaller font
				// below.
				var scale = 2.3;
				if (this.PageFrame.Page == (int)this.PageFrame.PageOfRow(this.PageFrame.Row))
				{
					// A smaller 8-point Arial font for the long left-hand expression, which is
					// then enlarged by scale.
					var iFont = new Font("Arial", 8);
					if (interaction.AnchorRail.IsVRd_Red)
						table.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^\star_a} {\phi_{Ms}N_{Rk,s,a}}; \frac {N^\star_{a}} {\phi_{Ms,ca}N_{Rk,s,c}} \right )^{k_{14}} + max \left ( \frac {V^\star_{a,y}} {\phi_{Ms}V_{Rk,s,a,y,red}}; \frac {V^\star_{a,y}} {\phi_{Ms,ca}V_{Rk,s,c,y,red}} \right )^{k_{14}}", iFont) { FrameCell = EFrameCell.bottom, scale = scale };
					else
						table.HeaderCells[0].Content = new LaTeXCell(@"max \left ( \frac {N^\star_a} {\phi_{Ms}N_{Rk,s,a}}; \frac {N^\star_{a}} {\phi_{Ms,ca}N_{Rk,s,c}} \right )^{k_{14}} + max \left ( \frac {V^\star_{a,y}} {\phi_{Ms}V_{Rk,s,a,y}}; \frac {V^\star_{a,y}} {\phi_{Ms,ca}V_{Rk,s,c,y}} \right )^{k_{14}}", iFont) { FrameCell = EFrameCell.bottom, scale = scale };
					// The comparison sign and beta headers keep the frame font and are not scaled.
					table.HeaderCells[1].Content = new LaTeXCell(@"\le", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[2].Content = new LaTeXCell(@"1-max \left ( \frac {V^\star_{a,x}} {\phi_{Ms}V_{Rk,s,a,x}}; \frac {V^\star_{a,x}} {\phi_{Ms,ca}V_{Rk,s,c,x}} \right )^{2}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom, scale = scale };
					table.HeaderCells[3].Content = new LaTeXCell(@"\beta", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };

					for (int j = 0; j < table.Colums; j++) //第一行
						table.Cells[0, j].IsDrawCellFrame = false;

					// The left-hand side of the interaction check, formatted to two decimals.
					table.Cells[0, 0].Content = new ValueCell(interaction.AnchorRail.BetaNsac_BetaVsac_k14.ToString("0.00"), this.PageFrame.Font);
					// The sign compares the left-hand side with Beta_X_sac_k14, the right-hand
					// limit shown in the next cell, rather than with 1.
					table.Cells[0, 1].Content = new FormatCell(this.getCompareSign(interaction.AnchorRail.BetaNsac_BetaVsac_k14, interaction.AnchorRail.Beta_X_sac_k14), this.PageFrame.Font);
					table.Cells[0, 2].Content = new ValueCell(interaction.AnchorRail.Beta_X_sac_k14.ToString("0.00"), this.PageFrame.Font);
					// The beta column shows Beta_X_sac, a separate value from both sides of the
					// comparison.
					table.Cells[0, 3].Content = new ValueCell(interaction.AnchorRail.Beta_X_sac.ToString("0.00"), this.PageFrame.Font);
				}
				table.Draw(g, this.PageFrame);
			}
        }
        #endregion
		#endregion
    }
}
