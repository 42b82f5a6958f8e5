/*
 * Prints the concrete pry-out part of the shear checks for the selected rail's most heavily loaded
 * anchor. It writes a bold heading, a right-aligned standard clause, a load-position line, a red
 * warning when the utilization is over the limit, and the check inequality as a formula. Two
 * one-row tables follow, both built from the same `anchorProof`: the first holds the resistance,
 * the design load, the comparison and the utilization, and the second holds the factors and edge
 * distances behind the characteristic resistance. Pagination is checked before each block because
 * each table is placed at the frame's current Y position.
 */
using System;
using System.Drawing;
using System.Linq;

using FentaVan.Printing.Table;

using SellaVia.Log;
using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
	internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
	{
		protected override void PrintConcretePryOutFailure(Graphics g)
		{
			// The casts assume the selected rail's proof is an `IRailProofEOTA`, and they read its
			// anchor total's maximum loaded anchor.
			IAnchorMaxProofsEOTATotal MaxLoadedAnchor = ((IRailProofEOTA) _calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
			// Nothing is printed when there is no pry-out result or its proof is not an
			// `IAnchorProofEOTA`, and this check is what makes the `as` cast below non-null.
			if (MaxLoadedAnchor.V_cp == null || !(MaxLoadedAnchor.V_cp.Proof is IAnchorProofEOTA))
				return;

			// This is the same width both tables use (client width minus 2), so each column width
			// is a fraction of the printable table width.
			double width = this.PageFrame.ClientBound.Width - 2f;
			double[] list = new double[]
			{
				0.12 * width,
				0.12 * width,
				0.12 * width,
				0.12 * width,
				0.08 * width,
				0.01 * width,
				0.12 * width,
				0.12 * width,
			};

			IShearAnchorProofEOTA anchorProof = (MaxLoadedAnchor.V_cp.Proof as IAnchorProofEOTA).MaxProofs.V_cp;

			this.PageFrame.OutTextRow(false);
			this.PageFrame.OutTextRowf(g, this.B($"{ResultResource.ShearLoad} - {ResultResource.ConcretePryOutFailure}"), false);
			// The TAB tag places the clause text at the client width minus `distanceToRightEdge`,
			// near the right edge of the row.
			this.PageFrame.OutTextRowf(g, $"</TAB/{this.PageFrame.ClientBound.Width - this.distanceToRightEdge}/>{"AS 5216, Clause 7.3.1.4"}");
			this.PageFrame.OutTextRow(false);
			// The load position is the first point load's x plus the anchor's `dx`, both in
			// `_linearUnit`; for example, x = 100 and dx = 25 print 125, and `Pointloads` must
			// have at least one entry.
			Linear c21 = Linear.Create(Position.Loads.Pointloads[0].x[this._linearUnit] + ((IAnchorProofMaxEffect) anchorProof).dx.get_Value(this._linearUnit), this._linearUnit);
			// The flag passed last is true only when `Beta_V_cp` is strictly below
			// `ProgramProperties.MaxStressUtilization`.
			this.PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {MaxLoadedAnchor.V_cp.Index + 1}, {ResultResource.loadPosition} {this.V("x", "cb,1")} = {c21.ToString(this._linearUnit)}", anchorProof.Beta_V_cp < ProgramProperties.MaxStressUtilization);

			// The red warning is added to the same row, at the current X, only when the
			// utilization strictly exceeds the limit.
			if (anchorProof.Beta_V_cp > ProgramProperties.MaxStressUtilization)
				this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
			// Space for two rows is checked first so that the formula does not start at the foot
			// of a page.
			this.CheckPagination(2);
			this.PageFrame.OutTextRow(true);
			this.PageFrame.Formulas.OutTextRow(g, @"V^\star_{a,y} \le \phi_{Mc}V_{Rk,cp,y} ");
			this.PageFrame.OutTextRow(false);

			list = new double[]
			{
				0.12 * width,
				0.12 * width,
				0.12 * width,
				0.08 * width,
				0.12 * width,
				0.12 * width,
				0.12 * width,
			};

			// Stepping back one row moves the table up over the empty row just output beneath the
			// formula.
			this.PageFrame.Row -= 1;
			this.CheckPagination(5);

			// The table starts 1 unit in from the left, 1.5 above the current Y, and has one data
			// row and seven columns, where column 2 is a spacer with an empty header.
			Table table = new Table(this.PageFrame.ClientBound.Left + 1.0f, this.PageFrame.Current.Y - 1.5, this.PageFrame.ClientBound.Width - 2f, 1, list);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Contents are filled in only when the current row still maps to the current page;
			// otherwise the table is drawn with its cells left empty.
			if (this.PageFrame.Page == this.PageFrame.get_PageOfRow(this.PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,cp,y}} {_pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[1].Content = new LaTeXCell($@"\phi_{{Mc}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[2].Content = new LaTeXCell(String.Empty, this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[3].Content = new LaTeXCell($@"V^\star_{{a,y}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[4].Content = new LaTeXCell($@"\le", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[5].Content = new LaTeXCell($@"\phi_{{Mc}}V_{{Rk,cp,y}} {_pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[6].Content = new LaTeXCell($@"\beta=\frac{{V^\star_{{a,y}}}}{{\phi_{{Mc}}V_{{Rk,cp,y}}}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };

				// Cell frames are switched off for the data row, so only the bottom rule of each
				// header is drawn.
				for (int i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new ValueCell(anchorProof.VRk_cp.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
				// The factor is shown as a reciprocal; for example, a `GammaM_c` of 1.5 prints
				// "1/1.50".
				table.Cells[0, 1].Content = new ValueCell($"1/{anchorProof.GammaM_c.ToString("0.00")}", this.PageFrame.Font);
				table.Cells[0, 3].Content = new ValueCell(anchorProof.VaEd.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
				// The sign comes from comparing `VaEd` with `VRd_cp` in SI values, and the same
				// `VRd_cp` is printed in column 5.
				table.Cells[0, 4].Content = new ValueCell(this.getCompareSign(anchorProof.VaEd.ValueSI, anchorProof.VRd_cp.ValueSI), this.PageFrame.Font);
				table.Cells[0, 5].Content = new ValueCell(anchorProof.VRd_cp.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
				table.Cells[0, 6].Content = new FormatCell(this.GetStressText(anchorProof.Beta_V_cp), this.PageFrame.Font);
			}

			table.Draw(g, this.PageFrame);

			// The second table has eight columns for the factors and edge distances that feed the
			// characteristic resistance.
			list = new double[]
			{
				0.12 * width,
				0.12 * width,
				0.12 * width,
				0.12 * width,
				0.08 * width,
				0.12 * width,
				0.12 * width,
				0.12 * width,
			};

			// Space for five rows is checked again, because the first table moved the current Y.
			this.CheckPagination(5);

			// The second table is created at the Y position the first table left after drawing,
			// with the same geometry and row heights.
			table = new Table(this.PageFrame.ClientBound.Left + 1.0f, this.PageFrame.Current.Y - 1.5, this.PageFrame.ClientBound.Width - 2f, 1, list);
			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			if (this.PageFrame.Page == this.PageFrame.get_PageOfRow(this.PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell(@"k_8", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[1].Content = new LaTeXCell($@"N_{{Rk,c}} {_pointloadUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[2].Content = new LaTeXCell($@"\psi_{{ch,s,N}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[3].Content = new LaTeXCell($@"\psi_{{ch,e,N}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[4].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[5].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[6].Content = new LaTeXCell($@"\psi_{{ch,c,N}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[7].Content = new LaTeXCell($@"\psi_{{re,N}}", this.PageFrame.Font) { FrameCell = EFrameCell.bottom };

				for (int i = 0; i < table.Colums; i++)
					table.Cells[0, i].IsDrawCellFrame = false;

				table.Cells[0, 0].Content = new ValueCell(anchorProof.K8.ToString("0.00"), this.PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell(anchorProof.NRk_c.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), this.PageFrame.Font);
				table.Cells[0, 2].Content = new ValueCell(anchorProof.NRkc_ShearAnchorProof.Psi_ch_sN.ToString("0.00"), this.PageFrame.Font);
				table.Cells[0, 3].Content = new ValueCell(anchorProof.NRkc_ShearAnchorProof.Psi_ch_eN.ToString("0.00"), this.PageFrame.Font);
				// An edge distance is printed only when its edge exists, and "N/A" is printed
				// otherwise.
				table.Cells[0, 4].Content = new FormatCell(anchorProof.HasEdgeC21 ? anchorProof.c21.ToString(this._linearUnit, this._mainLinearUnitFormat, false) : "N/A", this.PageFrame.Font);
				table.Cells[0, 5].Content = new ValueCell(anchorProof.HasEdgeC22 ? anchorProof.c22.ToString(this._linearUnit, this._mainLinearUnitFormat, false) : "N/A", this.PageFrame.Font);
				table.Cells[0, 6].Content = new FormatCell(anchorProof.NRkc_ShearAnchorProof.Psi_ch_cN.ToString("0.00"), this.PageFrame.Font);
				table.Cells[0, 7].Content = new FormatCell(anchorProof.NRkc_ShearAnchorProof.Psi_reN.ToString("0.00"), this.PageFrame.Font);
			}

			// This draw closes the section, so whatever is printed next starts below this table
			// and its trailing empty lines.
			table.Draw(g, this.PageFrame);
		}
	}
}
