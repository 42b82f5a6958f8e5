/*
 * Prints the tension-load concrete blowout section of the report for the most heavily loaded
 * anchor. It writes a heading with the clause reference, a red warning when utilization exceeds
 * the limit, the formula block, and a geometry table. It then prints up to two independent cases:
 * the edge distance c1 (channel parallel to the edge) and c2 (channel perpendicular to it). Each
 * case gets a resistance-check table and a factor table. Every block shares the PageFrame cursor,
 * so it checks pagination first, then places its table at PageFrame.Current.Y and draws it, which
 * moves the cursor for the next block.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;
using FentaVan.Printing.Table;

namespace VALDEZO.Printing.Long
{
	internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
	{
		/// <summary>
		/// Kısım Yırtılma Göçmesi pdf yazımını sağlar 
		/// </summary>
		/// <param name="g">graphic nesneddir. Eğer önizleme yapılıyorsa, önizlemede kullanılan graphic, değil ise pdf dosyasını oluşturan graphic </param>
		protected override void PrintConcreteBlowoutFailure(Graphics g)
		{
			// The direct cast throws InvalidCastException if the selected rail's proof is not an
			// IRailProofEOTA. MaxLoadedAnchor is the anchor whose results the whole section
			// prints.
			var max = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;

			// Returns without printing anything when there is no blowout result or its proof is
			// not the EOTA type. This guard is what makes the as-cast below non-null.
			if (max.N_cb == null || !(max.N_cb.Proof is IAnchorProofEOTA))
				return;

			// Subtracting 2 matches the tables' left edge of ClientBound.Left + 1 and width of
			// ClientBound.Width - 2, which leaves one unit of margin on each side.
			double w = PageFrame.ClientBound.Width - 2;

			// These seven column widths are shared by every table in this method and add up to
			// 0.76·w, so the tables do not fill the full width; with w = 100 they are 12, 12, 12,
			// 8, 8, 12, 12.
			double[] widths = new double[] { 0.12 * w, 0.12 * w, 0.12 * w, 0.08 * w, 0.08 * w, 0.12 * w, 0.12 * w };

			var proof = max.N_cb.Proof as IAnchorProofEOTA;
			// p holds every number printed below: the geometry, both edge cases' resistances,
			// factors and utilizations, and the overall Beta.
			INcbEOTA p = proof.MaxProofs.N_cb.Ncb;

			PageFrame.OutTextRow(false);
			PageFrame.OutTextRowf(g, B($"{ResultResource.TensionLoad} - {ResultResource.ConcreteBlowoutFailure}"), false);
			// The TAB tag moves the clause reference to distanceToRightEdge short of the right
			// side of the client area.
			PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 6.3.6"}");
			// küçücük bir aralık koyulsun
			PageFrame.OutTextRow(false);

			// The check is a strict comparison, so a Beta exactly equal to MaxStressUtilization
			// gets no warning. The bold red text is placed at the current X and row.
			if (p.Beta > ProgramProperties.MaxStressUtilization)
				PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
					$"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true,
					Color.Red);

			// CheckPagination is called with 2 before each formula and with 5 before each table,
			// so page breaking is checked ahead of each block rather than after it.
			CheckPagination(2);

			PageFrame.OutTextRow(true);
			// In these interpolated verbatim strings, doubled braces escape to single LaTeX
			// braces; the plain verbatim strings further down use single braces directly.
			PageFrame.Formulas.OutTextRow(g, $@"N^*_{{a}} \le N_{{Rd,cb}}=\frac{{N_{{Rk,cb}}}}{{\phi_{{Mc}}N_{{Rk,c,cb}}}}");

			CheckPagination(2);

			PageFrame.OutTextRow(true);
			PageFrame.Formulas.OutTextRow(g, $@"N_{{Rk,cb}}=N^0_{{Rk,cb}} \cdot \psi_{{ch,s,Nb}} \cdot \psi_{{ch,c,Nb}} \cdot \psi_{{ch,h,Nb}}");

			CheckPagination(2);

			PageFrame.OutTextRow(true);
			PageFrame.Formulas.OutTextRow(g, $@"N^0_{{Rk,cb}}=k_5 \cdot c_1 \cdot \sqrt{{A_h}} \cdot \sqrt{{f'_c}}");

			CheckPagination(2);

			PageFrame.OutTextRow(true);

			PageFrame.OutTextRow(true);
			// After this formula, its companion definition for s_cr,Nb is written at tab position
			// _tabs[2].
			PageFrame.Formulas.OutTextRow(g, $@"\psi_{{ch,s,Nb}}=\frac{{1}}{{1+\sum_{{i=1}}^{{n_{{ch,N}}}} [ \left ( 1-\frac{{S_i}}{{S_{{cr,Nb}}}} \right )^{{1.5}} \cdot \frac{{N_i}}{{N_0}}  ]}}", false);
			PageFrame.Formulas.OutTextRow(g, _tabs[2], $@"s_{{cr,Nb}}=4c_1");

			PageFrame.OutTextRow(true);

			CheckPagination(2);

			PageFrame.OutTextRow(true);
			// Non-interpolated string, so braces are single. The c_cr,Nb definition follows at
			// _tabs[2], as with the spacing factor.
			PageFrame.Formulas.OutTextRow(g, @"\psi_{ch, c, Nb} =\left ( \frac{c_2}{c_{cr,Nb}}  \right )^{0.5}\le1", false);
			PageFrame.Formulas.OutTextRow(g, _tabs[2], @"c_{cr,Nb}=s_{cr,Nb}/2=2c_{1}");

			PageFrame.OutTextRow(true);

			PageFrame.OutTextRow(true);
			CheckPagination(2);

			PageFrame.OutTextRow(true);
			// Like the two formulas above, this one is followed by its limit on f at _tabs[2].
			PageFrame.Formulas.OutTextRow(g, @"\psi_{ch,h,Nb}=\frac{h_{ef+f}}{4c_1}\le \frac{2c_1+f}{4c_1}\le1", false);
			PageFrame.Formulas.OutTextRow(g, _tabs[2], @"f=h-h_{ef}\le 2c_1");

			#region PN-K tablosu
			PageFrame.OutTextRow(true);
			CheckPagination(5);
			// The single-row table starts 1.5 units above the current cursor Y and uses the shared
			// column widths.
			Table table = new Table
				(PageFrame.ClientBound.Left + 1,
				PageFrame.Current.Y - 1.5,
				PageFrame.ClientBound.Width - 2,
				1,
				widths);

			table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

			// Header frames are turned off here; each header cell below instead gets only a bottom
			// frame through FrameCell.
			table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

			table.HeaderHeight = tableRowHeight;
			table.RowHeight = tableRowHeight;

			// Headers and cells are filled only when the current row falls on PageFrame.Page.
			// Otherwise the table is still drawn, but without this content.
			if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
			{
				table.HeaderCells[0].Content = new LaTeXCell("k_5", PageFrame.Font) { FrameCell = EFrameCell.bottom };
				// fck is printed in N/mm² while the header shows the MPa symbol; the two units are
				// numerically equal.
				table.HeaderCells[1].Content = new LaTeXCell($"f'_{{c}} [{Distributedload.MPa.Symbol}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
				// Replacing "²" with " ^ 2" lets the LaTeX cell render the square as an exponent.
				table.HeaderCells[2].Content = new LaTeXCell($"A_h[{Surface.mm2.Symbol.Replace("²", " ^ 2")}]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[3].Content = new LaTeXCell("h" + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[4].Content = new LaTeXCell("h_{ef}" + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
				table.HeaderCells[5].Content = new LaTeXCell("f " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
				// The last column has an empty header and no value; it only pads the row to seven
				// columns.
				table.HeaderCells[6].Content = new LaTeXCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };

				// Frames are removed from every cell of the single data row, so only the header
				// bottom lines are drawn.
				for (int i = 0; i < table.Colums; i++)
				{
					table.Cells[0, i].IsDrawCellFrame = false;
				}

				table.Cells[0, 0].Content = new ValueCell(p.k5.ToString(), PageFrame.Font);
				table.Cells[0, 1].Content = new ValueCell(p.fck.ToString(Distributedload.N_mm2), PageFrame.Font);
				table.Cells[0, 2].Content = new ValueCell(p.Ah.ToString(Surface.mm2, "0.00"), PageFrame.Font);
				table.Cells[0, 3].Content = new FormatCell(p.h.ToString(_linearUnit, _mainLinearUnitFormat), PageFrame.Font);
				table.Cells[0, 4].Content = new ValueCell(p.hef.ToString(_linearUnit, _mainLinearUnitFormat), PageFrame.Font);
				table.Cells[0, 5].Content = new FormatCell(p.f.ToString(_linearUnit, _mainLinearUnitFormat), PageFrame.Font);
			}

			// Drawing advances PageFrame's cursor, which the next block reads through Current.Y.
			table.Draw(g, PageFrame);

			#endregion

			// The c1 case prints only when its basic resistance is a number. A NaN value skips
			// both of its tables, but the c2 case below is still checked on its own.
			if (!double.IsNaN(p.N0Rk_cb_c1.get_Value(_pointloadUnit)))
			{
				// The load position is the first point load's x plus the proof's offset dx, both
				// in _linearUnit; for example, x = 500 and dx = 40 give 540. This requires at
				// least one point load.
				var dx = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.MaxProofs.N_cb.dx.get_Value(_linearUnit), _linearUnit);

				// The anchor number is shown 1-based. The final flag passed to OutTextRowf is true
				// when Beta_N_c is below MaxStressUtilization.
				PageFrame.OutTextRowf(g,
				   $"{ResultResource.Anchor} {max.N_cb.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {dx.ToString(_linearUnit)}, </TAB/{_tabs[2]}/>{ResultResource.AnchorChannelParallelToTheEdge}",
				   proof.MaxProofs.N_cb.Beta_N_c < ProgramProperties.MaxStressUtilization);


				#region PN-K tablosu
				CheckPagination(5);
				// The table variable is reused: each block builds a new Table with the same layout
				// at the cursor the previous draw left behind.
				table = new Table
					(PageFrame.ClientBound.Left + 1,
					PageFrame.Current.Y - 1.5,
					PageFrame.ClientBound.Width - 2,
					1,
					widths);

				table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

				table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
				table.HeaderHeight = tableRowHeight;
				table.RowHeight = tableRowHeight;

				if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
				{
					table.HeaderCells[0].Content = new LaTeXCell(@"N_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					// Column 2 has an empty header and no value in this table, so it works as a
					// spacer between φMc and N*a.
					table.HeaderCells[1].Content = new LaTeXCell(@"\phi_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[3].Content = new LaTeXCell(@"N^*_{a} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[5].Content = new LaTeXCell(@"\phi_{Mc} N_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[6].Content = new LaTeXCell(@"\frac{N^*_{a}}{\phi_{Mc} N_{Rk,cb}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

					for (int i = 0; i < table.Colums; i++)
					{
						table.Cells[0, i].IsDrawCellFrame = false;
					}

					table.Cells[0, 0].Content = new ValueCell(p.NRk_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					// φMc is shown as the reciprocal of Gamma_Mc with two decimals; for example,
					// Gamma_Mc = 1.5 prints "1/1.50".
					table.Cells[0, 1].Content = new ValueCell($"1/{p.Gamma_Mc.ToString("0.00")}", PageFrame.Font);
					table.Cells[0, 3].Content = new ValueCell(p.Na_Ed.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					// The sign between the design load and the design resistance comes from
					// getCompareSign, which is given both values in SI units.
					table.Cells[0, 4].Content = new FormatCell(getCompareSign(p.Na_Ed.ValueSI, p.NRd_cb_c1.ValueSI), PageFrame.Font);
					table.Cells[0, 5].Content = new ValueCell(p.NRd_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					// The utilization text for this case is built from Beta_c1 by GetStressText.
					table.Cells[0, 6].Content = new FormatCell(GetStressText(p.Beta_c1), PageFrame.Font);

				}

				table.Draw(g, PageFrame);
				#endregion

				#region Değerlerin tablosu
				CheckPagination(5);
				table = new Table
					(PageFrame.ClientBound.Left + 1,
					PageFrame.Current.Y - 1.5,
					PageFrame.ClientBound.Width - 2,
					1,
					widths);

				table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

				table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
				table.HeaderHeight = tableRowHeight;
				table.RowHeight = tableRowHeight;

				if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
				{
					table.HeaderCells[0].Content = new LaTeXCell(@"c_1 " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[1].Content = new LaTeXCell(@"N^0_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,s,Nb}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[3].Content = new LaTeXCell(@"c_{2,1} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[4].Content = new LaTeXCell(@"c_{2,2} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ ch, c, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[6].Content = new LaTeXCell(@"\psi_{ ch, h, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };

					// A neighbouring distance is shown as the text ">2c_1" when it is NaN,
					// negative, or larger than twice c1 in the display unit. With c1 = 100, c21 =
					// 250 exceeds 200 and prints ">2c_1", while c21 = 150 prints its value.
					string c21 = double.IsNaN(p.c21.ValueSI) || p.c21.ValueSI < 0 || p.c21.get_Value(_linearUnit) > (2 * p.c1.get_Value(_linearUnit)) ? ">2c_1" : p.c21.ToString(_linearUnit, _mainLinearUnitFormat);
					string c22 = double.IsNaN(p.c22.ValueSI) || p.c22.ValueSI < 0 || p.c22.get_Value(_linearUnit) > (2 * p.c1.get_Value(_linearUnit)) ? ">2c_1" : p.c22.ToString(_linearUnit, _mainLinearUnitFormat);

					for (int i = 0; i < table.Colums; i++)
					{
						table.Cells[0, i].IsDrawCellFrame = false;
					}

					table.Cells[0, 0].Content = new ValueCell(p.c1.ToString(_linearUnit, _mainLinearUnitFormat), PageFrame.Font);
					table.Cells[0, 1].Content = new ValueCell(p.N0Rk_cb_c1.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					table.Cells[0, 2].Content = new ValueCell(p.Psi_ch_s_Nb_c1.ToString("0.00"), PageFrame.Font);
					// A LaTeXCell is used so that the ">2c_1" text renders with a subscript.
					table.Cells[0, 3].Content = new LaTeXCell(c21, PageFrame.Font);
					table.Cells[0, 4].Content = new LaTeXCell(c22, PageFrame.Font);
					table.Cells[0, 5].Content = new ValueCell(p.Psi_ch_c_Nb_c1.ToString("0.00"), PageFrame.Font);
					table.Cells[0, 6].Content = new ValueCell(p.Psi_ch_h_Nb_c1.ToString("0.00"), PageFrame.Font);

				}

				table.Draw(g, PageFrame);
				// The empty row after the factor table separates this case from the next one.
				PageFrame.OutTextRow(false);
				#endregion
			}

			// This is the c2 case, which mirrors the c1 block using the c2-suffixed values.
			// Depending on which resistances are NaN, both cases, one, or neither may print.
			if (!double.IsNaN(p.N0Rk_cb_c2.get_Value(_pointloadUnit)))
			{
				// The position is computed the same way as in the c1 case: first point load x plus
				// the proof's dx.
				var dx = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.MaxProofs.N_cb.dx.get_Value(_linearUnit), _linearUnit);

				// Same heading as the c1 case, except that it ends with the perpendicular-to-edge
				// caption.
				PageFrame.OutTextRowf(g,
				   $"{ResultResource.Anchor} {max.N_cb.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {dx.ToString(_linearUnit)}, </TAB/{_tabs[2]}/>{ResultResource.AnchorChannelPerpendicularToTheEdge}",
				   proof.MaxProofs.N_cb.Beta_N_c < ProgramProperties.MaxStressUtilization);


				#region PN-K tablosu
				CheckPagination(5);
				table = new Table
					(PageFrame.ClientBound.Left + 1,
					PageFrame.Current.Y - 1.5,
					PageFrame.ClientBound.Width - 2,
					1,
					widths);

				table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

				table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
				table.HeaderHeight = tableRowHeight;
				table.RowHeight = tableRowHeight;

				if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
				{
					table.HeaderCells[0].Content = new LaTeXCell(@"N_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[1].Content = new LaTeXCell(@"\phi_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[3].Content = new LaTeXCell(@"N^*_{a} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[5].Content = new LaTeXCell(@"\phi_{Mc} N_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[6].Content = new LaTeXCell(@"\frac{N^*_{a}}{\phi_{Mc} N_{Rk,cb}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

					for (int i = 0; i < table.Colums; i++)
					{
						table.Cells[0, i].IsDrawCellFrame = false;
					}

					table.Cells[0, 0].Content = new ValueCell(p.NRk_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					table.Cells[0, 1].Content = new ValueCell($"1/{p.Gamma_Mc.ToString("0.00")}", PageFrame.Font);
					table.Cells[0, 3].Content = new ValueCell(p.Na_Ed.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					// The comparison sign and the utilization below use the c2 design resistance
					// and Beta_c2.
					table.Cells[0, 4].Content = new FormatCell(getCompareSign(p.Na_Ed.ValueSI, p.NRd_cb_c2.ValueSI), PageFrame.Font);
					table.Cells[0, 5].Content = new ValueCell(p.NRd_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					table.Cells[0, 6].Content = new FormatCell(GetStressText(p.Beta_c2), PageFrame.Font);

				}

				table.Draw(g, PageFrame);
				#endregion

				#region Değerlerin tablosu
				CheckPagination(5);
				table = new Table
					(PageFrame.ClientBound.Left + 1,
					PageFrame.Current.Y - 1.5,
					PageFrame.ClientBound.Width - 2,
					1,
					widths);

				table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;

				table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
				table.HeaderHeight = tableRowHeight;
				table.RowHeight = tableRowHeight;

				if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
				{
					table.HeaderCells[0].Content = new LaTeXCell(@"c_2 " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[1].Content = new LaTeXCell(@"N^0_{Rk,cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,s,Nb}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[3].Content = new LaTeXCell(@"c_{1,1} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[4].Content = new LaTeXCell(@"c_{1,2} " + _linearUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ ch, c, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };
					table.HeaderCells[6].Content = new LaTeXCell(@"\psi_{ ch, h, Nb }", PageFrame.Font) { FrameCell = EFrameCell.bottom };

					// Here c2 is the reference distance, so c11 and c12 collapse to ">2c_2" when
					// NaN, negative, or more than twice c2.
					string c11 = double.IsNaN(p.c11.ValueSI) || p.c11.ValueSI < 0 || p.c11.get_Value(_linearUnit) > (2 * p.c2.get_Value(_linearUnit)) ? ">2c_2" : p.c11.ToString(_linearUnit, _mainLinearUnitFormat);
					string c12 = double.IsNaN(p.c12.ValueSI) || p.c12.ValueSI < 0 || p.c12.get_Value(_linearUnit) > (2 * p.c2.get_Value(_linearUnit)) ? ">2c_2" : p.c12.ToString(_linearUnit, _mainLinearUnitFormat);

					for (int i = 0; i < table.Colums; i++)
					{
						table.Cells[0, i].IsDrawCellFrame = false;
					}

					table.Cells[0, 0].Content = new ValueCell(p.c2.ToString(_linearUnit, _mainLinearUnitFormat), PageFrame.Font);
					table.Cells[0, 1].Content = new ValueCell(p.N0Rk_cb_c2.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
					table.Cells[0, 2].Content = new ValueCell(p.Psi_ch_s_Nb_c2.ToString("0.00"), PageFrame.Font);
					table.Cells[0, 3].Content = new LaTeXCell(c11, PageFrame.Font);
					table.Cells[0, 4].Content = new LaTeXCell(c12, PageFrame.Font);
					table.Cells[0, 5].Content = new ValueCell(p.Psi_ch_c_Nb_c2.ToString("0.00"), PageFrame.Font);
					table.Cells[0, 6].Content = new ValueCell(p.Psi_ch_h_Nb_c2.ToString("0.00"), PageFrame.Font);

				}

				// Drawing the last table and writing a blank row leaves the cursor below this
				// section for whatever is printed next.
				table.Draw(g, PageFrame);
				PageFrame.OutTextRow(false);
				#endregion
			}
		}
	}
}
