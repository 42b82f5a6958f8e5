/*
 * Prints the combined-loading check for the most loaded anchor of the selected rail's proof. It
 * prints a heading, standard references, the anchor number and its load position. Then it draws
 * one-row, seven-column tables for tension, shear in y, shear in x and the summed interaction
 * ratio. If a c21 or c22 edge exists, it repeats the y-shear, x-shear and interaction tables for
 * whichever of those edges governs. Every table follows the same cycle on the shared PageFrame
 * cursor: CheckPagination, construct at PageFrame.Current.Y, fill cells only when the current page
 * owns the current row, draw, then step Row back by one.
 */
using FentaVan.Printing.Table;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using VALDEZO.Services;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
	internal partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
	{
		/// <summary>
		/// Writes nothing at all, not even the heading, when the most loaded anchor has no
		/// interaction result. Otherwise it writes up to seven tables in a fixed order, with the
		/// second group depending on which c2 edges exist.
		/// </summary>
		protected void PrintCombinedLoading_Without_Reinforcement(Graphics g)
		{
			// The explicit casts require the selected rail's proof to implement IRailProofEOTA and
			// its AnchorProofTotal to be the generic total type; any other runtime type throws
			// InvalidCastException here.
			IAnchorMaxProofsEOTATotal maxLoadedAnchor = ((IAnchorProofTotal<IAnchorMaxProofsEOTATotal>)((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
			if (maxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction == null)
			{
				return;
			}
			// The same width minus two points is passed to every Table below. Seven columns at
			// 0.14 each use 98% of it; for a width of 500 each column is 70 and the columns total
			// 490.
			float width = PageFrame.ClientBound.Width - 2f;
			double[] widths = new double[7]
			{
				0.14 * (double)width,
				0.14 * (double)width,
				0.14 * (double)width,
				0.14 * (double)width,
				0.14 * (double)width,
				0.14 * (double)width,
				0.14 * (double)width
			};
			// The printed values come from the interaction proof's own MaxProofs, not from
			// maxLoadedAnchor directly; maxLoadedAnchor supplies only the proof object and the
			// anchor index.
			IAnchorProofEOTA anchorProofEOTA = maxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA;
			IAnchorProofEOTA_Interaction_Concrete concrete = anchorProofEOTA.MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete;
			// An empty row separates this section from whatever was printed before it.
			PageFrame.OutTextRow();
			PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"));
			// The TAB marker places each reference at distanceToRightEdge from the right edge of
			// the client area, so both references line up in one column.
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.3"}");
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EOTA TR 047, B.6.2.2.4.2"}");
			// The printed position is the first point load's x plus the interaction offset dx,
			// both read in _linearUnit; x = 100 and dx = 25 give 125. Position.Loads.Pointloads
			// must hold at least one load.
			Linear linear = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProofEOTA.MaxProofs.Nc_p_sp_Vc_cp_Interaction.dx.get_Value(_linearUnit), _linearUnit);
			// Index is zero-based in the proof, so one is added to print the first anchor as 1.
			PageFrame.OutTextRowf(g, $"{ResultResource.Anchor} {maxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {linear.ToString(_linearUnit)}");
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"CEN/TR 17080, 7.3.1.5"}");
			// This red line appears above the tables whenever the overall interaction beta exceeds
			// the configured maximum utilization, so the failure is seen before the numbers.
			if (concrete.Beta > ProgramProperties.MaxStressUtilization)
			{
				PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", isBold: true, color: Color.Red);
			}
			// The table is positioned from PageFrame.Current.Y, so this call has to come before
			// the table is constructed, as it does before every table here.
			CheckPagination(5);
			// The table has a single data row; its left edge is offset by one point so the frame
			// sits inside the client area.
			Table table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths)
			{
				EmptyLinesUnderTheTable = emptyLinesUnderTheTable
			};
			// Frames are switched off for all header cells; the only line kept is the bottom frame
			// each header content sets through FrameCell.
			table.HeaderCells.ToList().ForEach(delegate(ICell n)
			{
				n.IsDrawCellFrame = false;
			});
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;
			// Cells are filled only when the page being drawn is the page that owns the current
			// row; otherwise the table is still drawn below but with empty content.
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				// Header order is fixed: design load, the four resistances, the governing
				// resistance in column 5 and the ratio in column 6. Columns 5 and 6 are the ones
				// the later interaction formula refers to.
				table.HeaderCells[0].Content = new LaTeXCell("N^a_{Ed} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[1].Content = new LaTeXCell("N_{Rd,p,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[2].Content = new LaTeXCell("N_{Rd,c,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[3].Content = new LaTeXCell("N_{Rd,sp,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[4].Content = new LaTeXCell("N_{Rd,cb,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[5].Content = new LaTeXCell("N_{Rd,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[6].Content = new LaTeXCell("\\frac{N^a_{Ed}}{N_{Rd,eq}}", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				// The data row is drawn without cell frames, so only the header's bottom rule
				// separates labels from values.
				for (int i = 0; i < table.Colums; i++)
				{
					table.Cells[0, i].IsDrawCellFrame = false;
				}
				table.Cells[0, 0].Content = new ValueCell(concrete.TensionAnchorProof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell(concrete.TensionAnchorProof.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 2].Content = new ValueCell(concrete.TensionAnchorProof.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// No splitting result (Nsp null) prints N/A rather than a value.
				table.Cells[0, 3].Content = new ValueCell((concrete.TensionAnchorProof.Nsp != null) ? concrete.TensionAnchorProof.Nsp.NRd_sp.ToString(_pointloadUnit, _mainPointloadUnitFormat) : "N/A", PageFrame.Font);
				// The blow-out cell has four outcomes. No Ncb gives N/A. Two valid edges print the
				// smaller design value; with 12.3 and 9.8 the cell shows 9.80. One valid edge
				// prints that edge's value. If both characteristic values are NaN, the cell keeps
				// its default content. Validity is tested on the characteristic values, but the
				// design values are printed, with a fixed "0.00" format.
				if (concrete.TensionAnchorProof?.Ncb == null)
				{
					table.Cells[0, 4].Content = new ValueCell("N/A", PageFrame.Font);
				}
				else if (!double.IsNaN(concrete.TensionAnchorProof.Ncb.N0Rk_cb_c1.ValueSI) && !double.IsNaN(concrete.TensionAnchorProof.Ncb.N0Rk_cb_c2.ValueSI))
				{
					table.Cells[0, 4].Content = new ValueCell(Math.Min(concrete.TensionAnchorProof.Ncb.NRd_cb_c1.get_Value(_pointloadUnit), concrete.TensionAnchorProof.Ncb.NRd_cb_c2.get_Value(_pointloadUnit)).ToString("0.00"), PageFrame.Font);
				}
				else if (!double.IsNaN(concrete.TensionAnchorProof.Ncb.N0Rk_cb_c1.ValueSI))
				{
					table.Cells[0, 4].Content = new ValueCell(concrete.TensionAnchorProof.Ncb.NRd_cb_c1.get_Value(_pointloadUnit).ToString("0.00"), PageFrame.Font);
				}
				else if (!double.IsNaN(concrete.TensionAnchorProof.Ncb.N0Rk_cb_c2.ValueSI))
				{
					table.Cells[0, 4].Content = new ValueCell(concrete.TensionAnchorProof.Ncb.NRd_cb_c2.get_Value(_pointloadUnit).ToString("0.00"), PageFrame.Font);
				}
				// The governing tension resistance is the smallest of pull-out, cone and, when
				// present, splitting; blow-out is not part of it. With 20, 15 and 18 the column
				// shows 15.
				int resistanceColumn = 5;
				Pointload pointload = (concrete.TensionAnchorProof.NRd_p < concrete.TensionAnchorProof.NRd_c) ? concrete.TensionAnchorProof.NRd_p : concrete.TensionAnchorProof.NRd_c;
				if (concrete.TensionAnchorProof.Nsp != null && concrete.TensionAnchorProof.Nsp.NRd_sp < pointload)
				{
					pointload = concrete.TensionAnchorProof.Nsp.NRd_sp;
				}
				table.Cells[0, resistanceColumn].Content = new ValueCell(pointload.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// The ratio column takes the largest of the pull-out, cone and splitting betas,
				// mirroring the resistance minimum above and likewise leaving out blow-out.
				double betaN = (concrete.TensionAnchorProof.Beta_N_p > concrete.TensionAnchorProof.Beta_N_c) ? concrete.TensionAnchorProof.Beta_N_p : concrete.TensionAnchorProof.Beta_N_c;
				if (concrete.TensionAnchorProof.Nsp != null && concrete.TensionAnchorProof.Nsp.Beta > betaN)
				{
					betaN = concrete.TensionAnchorProof.Nsp.Beta;
				}
				table.Cells[0, 6].Content = new FormatCell(GetStressText(betaN), PageFrame.Font);
			}
			// Draw runs whether or not the cells were filled, so the layout advances the same way
			// on every page.
			table.Draw(g, PageFrame);
			// The edge label is printed only when an edge c11 exists; six rows are checked because
			// the label and its blank row precede the next table.
			if (concrete.ShearAnchorProof.HasEdgeC11)
			{
				CheckPagination(6);
				PageFrame.OutTextRowf(g, $"{ResultResource.Edge} {V("c", "11")}");
				PageFrame.OutTextRow();
			}
			// Stepping Row back by one pulls the next table up a row; the same step follows each
			// table except the last.
			PageFrame.Row--;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths)
			{
				EmptyLinesUnderTheTable = emptyLinesUnderTheTable
			};
			table.HeaderCells.ToList().ForEach(delegate(ICell n)
			{
				n.IsDrawCellFrame = false;
			});
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell("V^a_{Ed,y} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[1].Content = new LaTeXCell("V_{Rd,cp,y,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[2].Content = new LaTeXCell("V_{Rd,c,y,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				// Columns 3 and 4 stay empty in the shear tables so that resistance and ratio keep
				// the same columns 5 and 6 as in the tension table.
				table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[5].Content = new LaTeXCell("V_{Rd,y,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[6].Content = new LaTeXCell("\\frac{V^a_{Ed,y}}{ V_{Rd,y,eq}}", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				for (int j = 0; j < table.Colums; j++)
				{
					table.Cells[0, j].IsDrawCellFrame = false;
				}
				table.Cells[0, 0].Content = new ValueCell(concrete.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell(concrete.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// A concrete-edge beta below 0.0001 is treated as no check, and N/A is shown
				// instead of the resistance.
				table.Cells[0, 2].Content = new ValueCell((concrete.ShearAnchorProof.Beta_V_c < 0.0001) ? "N/A" : concrete.ShearAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// With supplementary reinforcement the pry-out resistance always governs, even
				// when the edge resistance is smaller. Otherwise the smaller of the two is shown:
				// 30 and 25 give 25 without reinforcement and 30 with it.
				Pointload pointload2 = ((concrete.ShearAnchorProof.SupplementaryReinforcement != null || concrete.ShearAnchorProof.VRd_cp < concrete.ShearAnchorProof.VRd_c) ? concrete.ShearAnchorProof.VRd_cp : concrete.ShearAnchorProof.VRd_c);
				table.Cells[0, 5].Content = new ValueCell(pointload2.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// The ratio follows the same rule as the resistance: the pry-out beta when
				// reinforcement exists, else the larger of the two betas.
				double betaVy = ((concrete.ShearAnchorProof.SupplementaryReinforcement != null || concrete.ShearAnchorProof.Beta_V_cp > concrete.ShearAnchorProof.Beta_V_c) ? concrete.ShearAnchorProof.Beta_V_cp : concrete.ShearAnchorProof.Beta_V_c);
				table.Cells[0, 6].Content = new FormatCell(GetStressText(betaVy), PageFrame.Font);
			}
			table.Draw(g, PageFrame);
			PageFrame.Row--;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths)
			{
				EmptyLinesUnderTheTable = emptyLinesUnderTheTable
			};
			table.HeaderCells.ToList().ForEach(delegate(ICell n)
			{
				n.IsDrawCellFrame = false;
			});
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell("V^a_{Ed,x} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[1].Content = new LaTeXCell("V_{Rd,cp,x,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[2].Content = new LaTeXCell("V_{Rd,c,x,90^{\\circ},eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[5].Content = new LaTeXCell("V_{Rd,x,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[6].Content = new LaTeXCell("\\frac{V^a_{Ed,x}}{V_{Rd,x,eq}}", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				for (int k = 0; k < table.Colums; k++)
				{
					table.Cells[0, k].IsDrawCellFrame = false;
				}
				// Both x-direction results may be null, and each missing one prints N/A in its own
				// cells.
				table.Cells[0, 0].Content = new ValueCell((concrete.Vcp_x == null) ? "N/A" : concrete.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell((concrete.Vcp_x == null) ? "N/A" : concrete.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 2].Content = new ValueCell((concrete.Vc90_x == null) ? "N/A" : concrete.Vc90_x.VRdc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// The governing x resistance starts from pry-out and is replaced by the 90-degree
				// edge value only when both exist and the edge value is smaller. Without a pry-out
				// result the column shows N/A even if the edge result exists.
				Pointload pointload3 = concrete.Vcp_x?.VRd_cp_x;
				if (concrete.Vc90_x != null && pointload3 != null && pointload3 > concrete.Vc90_x.VRdc_x90)
				{
					pointload3 = concrete.Vc90_x.VRdc_x90;
				}
				table.Cells[0, 5].Content = new ValueCell((pointload3 != null) ? pointload3.ToString(_pointloadUnit, _mainPointloadUnitFormat) : "N/A", PageFrame.Font);
				// A missing pry-out result counts as zero, so the edge beta wins whenever it is
				// positive. A final value of zero or less, including when both results are
				// missing, prints N/A.
				double betaVcp = concrete.Vcp_x?.Beta ?? 0.0;
				double betaVx = ((concrete.Vc90_x != null && concrete.Vc90_x.Beta > betaVcp) ? concrete.Vc90_x.Beta : betaVcp);
				table.Cells[0, 6].Content = new FormatCell((betaVx > 0.0) ? GetStressText(betaVx) : "N/A", PageFrame.Font);
			}
			table.Draw(g, PageFrame);
			PageFrame.Row--;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths)
			{
				EmptyLinesUnderTheTable = emptyLinesUnderTheTable
			};
			table.HeaderCells.ToList().ForEach(delegate(ICell n)
			{
				n.IsDrawCellFrame = false;
			});
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;
			// The red formatting of the interaction value depends on the overall concrete beta,
			// not on the value printed in that cell.
			bool isExceeded = concrete.Beta > ProgramProperties.MaxStressUtilization;
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				// The header row reads as an equation across the columns: the summed ratios in
				// column 2, the comparison sign in 4, the limit 1.0 in 5 and beta in 6.
				table.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[2].Content = new LaTeXCell("\\frac{N^a_{Ed}}{N_{Rd,eq}}+\\frac{V^a_{Ed,y}}{V_{Rd,y,eq}}+\\frac{V^a_{Ed,x}}{V_{Rd,x,eq}}", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[6].Content = new LaTeXCell("\\beta", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				for (int l = 0; l < table.Colums; l++)
				{
					table.Cells[0, l].IsDrawCellFrame = false;
				}
				// An exceeded check is formatted through GetStressText; otherwise the plain value
				// is printed with two decimals.
				table.Cells[0, 2].Content = new FormatCell(isExceeded ? GetStressText(concrete.Beta_comp_c11_HAL_Exp_1) : concrete.Beta_comp_c11_HAL_Exp_1.ToString("0.00"), PageFrame.Font);
				// The sign compares the value with MaxStressUtilization, while column 5 always
				// prints the fixed text 1.0 beside it.
				table.Cells[0, 4].Content = new ValueCell(getCompareSign(concrete.Beta_comp_c11_HAL_Exp_1, ProgramProperties.MaxStressUtilization), PageFrame.Font);
				table.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);
				// The beta column shows the overall concrete beta, the same value tested at the
				// top for the red warning.
				table.Cells[0, 6].Content = new FormatCell(GetStressText(concrete.Beta), PageFrame.Font);
			}
			table.Draw(g, PageFrame);
			// Without a c21 or c22 edge, the section ends after the c11 interaction.
			if (!concrete.ShearAnchorProof.HasEdgeC21 && !concrete.ShearAnchorProof.HasEdgeC22)
			{
				return;
			}
			// c21 is chosen when it is the only second edge, or when both exist and its
			// utilization is at least c22's, so a tie goes to c21. Utilizations of 0.7 for c21 and
			// 0.9 for c22 select c22.
			bool useEdgeC21 = (concrete.ShearAnchorProof.HasEdgeC21 && !concrete.ShearAnchorProof.HasEdgeC22) || (concrete.ShearAnchorProof.HasEdgeC21 && concrete.ShearAnchorProof.HasEdgeC22 && concrete.Utilization_Beta_comp_c21_HAL >= concrete.Utilization_Beta_comp_c22_HAL);
			// Past the return above at least one edge exists, so exactly one of the two flags is
			// true.
			bool useEdgeC22 = concrete.ShearAnchorProof.HasEdgeC22 && !useEdgeC21;
			// The c21 or c22 label is printed only when a c11 edge also exists; without c11 the
			// second set of tables follows with no label.
			if (concrete.ShearAnchorProof.HasEdgeC11)
			{
				CheckPagination(6);
				PageFrame.OutTextRowf(g, $"{ResultResource.Edge} {V("c", useEdgeC21 ? "21" : "22")}");
				PageFrame.OutTextRow();
			}
			// Row is stepped back even when no label was printed.
			PageFrame.Row--;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths)
			{
				EmptyLinesUnderTheTable = emptyLinesUnderTheTable
			};
			table.HeaderCells.ToList().ForEach(delegate(ICell n)
			{
				n.IsDrawCellFrame = false;
			});
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell("V^a_{Ed,y} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[1].Content = new LaTeXCell("V_{Rd,cp,y,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[2].Content = new LaTeXCell("V_{Rd,c,y,90^{\\circ},eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[5].Content = new LaTeXCell("V_{Rd,y,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[6].Content = new LaTeXCell("\\frac{V^a_{Ed,y}}{ V_{Rd,y,eq}}", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				for (int m = 0; m < table.Colums; m++)
				{
					table.Cells[0, m].IsDrawCellFrame = false;
				}
				table.Cells[0, 0].Content = new ValueCell(concrete.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell(concrete.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// This table uses the shear-parallel-to-edge result for the concrete column; when
				// it is missing, N/A is shown and pry-out becomes the governing value.
				table.Cells[0, 2].Content = new ValueCell((concrete.ShearParallelToEdgeAnchorProof == null) ? "N/A" : concrete.ShearParallelToEdgeAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// Unlike the c11 y-shear table, reinforcement plays no part here; the result is
				// simply the smaller of pry-out and the parallel-edge resistance.
				Pointload pointload4 = ((concrete.ShearParallelToEdgeAnchorProof == null || concrete.ShearAnchorProof.VRd_cp < concrete.ShearParallelToEdgeAnchorProof.VRd_c) ? concrete.ShearAnchorProof.VRd_cp : concrete.ShearParallelToEdgeAnchorProof.VRd_c);
				table.Cells[0, 5].Content = new ValueCell(pointload4.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// The ratio is the larger of the pry-out beta and the parallel-edge beta, or the
				// pry-out beta alone when the parallel result is missing.
				double betaVyEdge = ((concrete.ShearParallelToEdgeAnchorProof == null || concrete.ShearAnchorProof.Beta_V_cp > concrete.ShearParallelToEdgeAnchorProof.Beta_V_c) ? concrete.ShearAnchorProof.Beta_V_cp : concrete.ShearParallelToEdgeAnchorProof.Beta_V_c);
				table.Cells[0, 6].Content = new FormatCell(GetStressText(betaVyEdge), PageFrame.Font);
			}
			table.Draw(g, PageFrame);
			PageFrame.Row--;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths)
			{
				EmptyLinesUnderTheTable = emptyLinesUnderTheTable
			};
			table.HeaderCells.ToList().ForEach(delegate(ICell n)
			{
				n.IsDrawCellFrame = false;
			});
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell("V^a_{Ed,x} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[1].Content = new LaTeXCell("V_{Rd,cp,x,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[2].Content = new LaTeXCell("V_{Rd,c,x,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[5].Content = new LaTeXCell("V_{Rd,x,eq} " + _pointloadUnitSymbol, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[6].Content = new LaTeXCell("\\frac{V^a_{Ed,x}}{V_{Rd,x,eq}}", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				for (int n = 0; n < table.Colums; n++)
				{
					table.Cells[0, n].IsDrawCellFrame = false;
				}
				// The design x load here is read from the edge result Vc_x, so it prints N/A
				// whenever Vc_x is null, even if the pry-out result exists.
				table.Cells[0, 0].Content = new ValueCell((concrete.Vc_x == null) ? "N/A" : concrete.Vc_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell((concrete.Vcp_x == null) ? "N/A" : concrete.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				table.Cells[0, 2].Content = new ValueCell((concrete.Vc_x == null) ? "N/A" : concrete.Vc_x.VRd_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
				// The same minimum rule as the c11 x table applies, but against Vc_x.VRd_c_xx
				// instead of the 90-degree resistance.
				Pointload pointload5 = concrete.Vcp_x?.VRd_cp_x;
				if (concrete.Vc_x != null && pointload5 != null && pointload5 > concrete.Vc_x.VRd_c_xx)
				{
					pointload5 = concrete.Vc_x.VRd_c_xx;
				}
				table.Cells[0, 5].Content = new ValueCell((pointload5 != null) ? pointload5.ToString(_pointloadUnit, _mainPointloadUnitFormat) : "N/A", PageFrame.Font);
				// A missing pry-out result counts as zero; a result that ends at zero or below
				// prints N/A in the ratio column.
				double betaVcpEdge = concrete.Vcp_x?.Beta ?? 0.0;
				double betaVxEdge = ((concrete.Vc_x != null && concrete.Vc_x.Beta > betaVcpEdge) ? concrete.Vc_x.Beta : betaVcpEdge);
				table.Cells[0, 6].Content = new FormatCell((betaVxEdge > 0.0) ? GetStressText(betaVxEdge) : "N/A", PageFrame.Font);
			}
			table.Draw(g, PageFrame);
			PageFrame.Row--;
			CheckPagination(5);
			table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, widths)
			{
				EmptyLinesUnderTheTable = emptyLinesUnderTheTable
			};
			table.HeaderCells.ToList().ForEach(delegate(ICell n)
			{
				n.IsDrawCellFrame = false;
			});
			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;
			// Only the flag of the chosen edge takes part, so the red formatting follows that
			// edge's utilization compared with MaxStressUtilization.
			bool isEdgeExceeded = (useEdgeC21 && concrete.Utilization_Beta_comp_c21_HAL_Exp_1 > ProgramProperties.MaxStressUtilization) || (useEdgeC22 && concrete.Utilization_Beta_comp_c22_HAL_Exp_1 > ProgramProperties.MaxStressUtilization);
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[2].Content = new LaTeXCell("\\left(\\frac{N^a_{Ed}}{N_{Rd,eq}}\\right)+\\left(\\frac{V^a_{Ed,y}}{V_{Rd,y,90^{\\circ},eq}}\\right)+\\left(\\frac{V^a_{Ed,x}}{V_{Rd,x,eq}}\\right)", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[4].Content = new LaTeXCell("\\le", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				table.HeaderCells[6].Content = new LaTeXCell("\\beta", PageFrame.Font)
				{
					FrameCell = EFrameCell.bottom
				};
				for (int col = 0; col < table.Colums; col++)
				{
					table.Cells[0, col].IsDrawCellFrame = false;
				}
				// The value for c22 is used whenever c21 was not chosen; this matches useEdgeC22,
				// because one of the flags is always set here.
				double val = (useEdgeC21 ? concrete.Beta_comp_c21_HAL_Exp_1 : concrete.Beta_comp_c22_HAL_Exp_1);
				table.Cells[0, 2].Content = new FormatCell(isEdgeExceeded ? GetStressText(val) : val.ToString("0.00"), PageFrame.Font);
				// The comparison sign is worked out from the raw interaction value, while the red
				// formatting above depends on the utilization.
				table.Cells[0, 4].Content = new ValueCell(getCompareSign(val, ProgramProperties.MaxStressUtilization), PageFrame.Font);
				table.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);
				// The beta column for the edge shows that edge's utilization value, not the
				// overall concrete beta used in the c11 table.
				double val2 = (useEdgeC21 ? concrete.Utilization_Beta_comp_c21_HAL_Exp_1 : concrete.Utilization_Beta_comp_c22_HAL_Exp_1);
				table.Cells[0, 6].Content = new FormatCell(isEdgeExceeded ? GetStressText(val2) : val2.ToString("0.00"), PageFrame.Font);
			}
			// No Row step-back follows this last table, so the output after this section starts
			// below its empty lines.
			table.Draw(g, PageFrame);
		}
	}
}
