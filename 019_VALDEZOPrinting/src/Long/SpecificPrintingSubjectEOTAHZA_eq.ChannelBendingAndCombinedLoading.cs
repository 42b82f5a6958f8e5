/*
 * Prints two report sections for the selected rail's proof: bending of the channel between two
 * anchors, and combined loading on the channel lips at the bolt with the highest interaction
 * ratio. Each method reads finished results from `_calculationService`, returns early when the
 * governing ratio is exactly zero, and otherwise writes a bold heading, right-aligned standard
 * references and LaTeX formula rows through `PageFrame`. It then builds one-row tables of the
 * results and draws them. All output goes through the shared `PageFrame` cursor, so call order
 * fixes the vertical layout. Every block is preceded by `CheckPagination` with a row count.
 */
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHZA_eq : SpecificPrintingSubjectEOTABase
    {
        /// <summary>
        /// Prints the channel-bending check for the span named by `BendingResistance.Field`. That
        /// zero-based field index lies between anchor `index` and anchor `index + 1`, and the text
        /// shows them one-based: Field 0 prints "Anchor 1 and Anchor 2".
        /// </summary>
        protected virtual void PrintChannelProofs_Bending(Graphics g)
        {
            var w = PageFrame.ClientBound.Width - 2;

            // Eight columns in absolute widths derived from `w`. The fractions add up to 0.84 of
            // `w`, and the narrow 0.04 column holds only the comparison sign.
            var relativeColumsWith = new double[] { 0.12 * w, 0.10 * w, 0.12 * w, 0.10 * w, 0.10 * w, 0.04 * w, 0.12 * w, 0.14 * w };

            var proof = (IRailProofEOTA)_calculationService.SelectedRail.Proof;

            var bendingResistance = proof.BendingResistance;
            var index = bendingResistance.Field;
            var x1 = _calculationService.SelectedRail.Anchors[index].x.get_Value(_linearUnit);
            var x2 = _calculationService.SelectedRail.Anchors[index + 1].x.get_Value(_linearUnit);

            // Exits before anything is printed, not even the leading blank row, so a zero
            // `BetaM_flex` drops the whole section from the report.
            if (bendingResistance.BetaM_flex == 0)
                return;

            PageFrame.OutTextRow(false);
            // Called with a row count before the heading block, and again before the formula rows
            // and the table, with the count of rows each block occupies.
            CheckPagination(8);

            PageFrame.OutTextRowf(g, B($"{ResultResource.ChannelBending}"));
            // The tab position `ClientBound.Width - distanceToRightEdge` pushes the standard
            // reference toward the right margin on its own row.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.1.3"}");
            PageFrame.OutTextRow(false);

            PageFrame.OutTextRowf(g, $"{ResultResource.DecisiveSpanBetween} {ResultResource.Anchor} {index + 1} {GeneralResource.And} {ResultResource.Anchor} {index + 2}");

            // Failure here is taken from `IsSuccessful`. The combined-loading method instead
            // compares `Beta_x` against `MaxStressUtilization`.
            if (!bendingResistance.IsSuccessful)
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

            CheckPagination(2);
            PageFrame.OutTextRow(true);

            // LaTeX in C# interpolated strings: each doubled brace becomes a single brace in
            // output, so "M^{{ch}}_{{Ed}}" is rendered from M^{ch}_{Ed}.
            PageFrame.Formulas.OutTextRow(g, $"M^{{ch}}_{{Ed}} \\le M_{{Rd,s,flex,eq}} = \\frac {{M_{{Rk,s,flex,eq}} }} {{\\gamma_{{Ms,flex}}}}", false);
            // The second formula row starts at tab stop `_tabs[2]`, indented under the first.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], $"M_{{Rk,s,flex,eq}}=\\alpha_{{eq}}\\cdot M^0_{{Rk,s,flex,eq}}");

            CheckPagination(5);

            // The table is one row high, starts one unit right of the client edge and 1.5 above
            // the current cursor Y, and spans `Width - 2`, the same `w` used for the column
            // widths.
            var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, relativeColumsWith)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            // Turns off the full frames on header cells. Each header's content then sets
            // `FrameCell` to `bottom`, so only a line under the header is drawn.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Headers and values are filled only when the current page equals the page of the
            // current row. Otherwise the table is still drawn, but with empty cells.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"M^0_{{Rk,s,flex,eq}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"M_{{Rk,s,flex,eq}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"\\gamma_{{Ms,flex}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"M^{{ch}}_{{Ed}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"M_{{Rd,s,flex,eq}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell($"\\beta=\\frac{{M^{{ch}}_{{Ed}}}}{{M_{{Rd,s,flex,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Removes frames from the single data row so only the header underline separates
                // headers from values.
                for (int i = 0; i < table.Colums; i++)
                    table.Cells[0, i].IsDrawCellFrame = false;

                // Moments are formatted in `_pointMomentUnit` with `_mainPointMomentUnitFormat`,
                // and the unit symbol appears only in the header text. Dimensionless factors use
                // the fixed "0.00" format.
                table.Cells[0, 0].Content = new ValueCell(bendingResistance.M0Rk_s_flex_eq.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(bendingResistance.Alpha_eq.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(bendingResistance.MRk_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(bendingResistance.Gamma_Ms_flex.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(bendingResistance.maxMEd.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                // The sign is chosen from the SI values of `maxMEd` and `MRd_s_flex`, so the
                // comparison does not depend on the display unit.
                table.Cells[0, 5].Content = new FormatCell(getCompareSign(bendingResistance.maxMEd.ValueSI, bendingResistance.MRd_s_flex.ValueSI), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(bendingResistance.MRd_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                // The last column shows the utilization `BetaM_flex` as text from `GetStressText`,
                // which is also given `MaxStressUtilization`.
                table.Cells[0, 7].Content = new FormatCell(GetStressText(bendingResistance.BetaM_flex, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }

            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Prints the combined lip-loading check for one bolt only: the one whose interaction ratio
        /// is largest for the selected bolt diameter.
        /// </summary>
        protected virtual void PrintChannelProofs_CombinedLoading(Graphics g)
        {
            // The per-bolt results come from `GetProofOfDiameter` with the selected bolt diameter.
            // `maxIndex` is taken from the same proof with the same diameter, so it indexes into
            // that same list.
            var proof = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            var proofQuery = proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            var w = PageFrame.ClientBound.Width - 2;
            // Seven equal columns of 0.14 cover 0.98 of `w`. The seventh column only gets an empty
            // header cell and no value.
            var relativeColumsWith = new double[] { 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w, 0.14 * w };

            int maxIndex = proof.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);

            var proofOfMaxBetaQuery = proofQuery[maxIndex];
            // A zero `Beta_x` at the decisive bolt skips the entire section.
            if (proofOfMaxBetaQuery.Beta_x == 0)
                return;

            PageFrame.OutTextRow(false);
            // Reserves one more row than the bending section because two standard references are
            // printed here.
            CheckPagination(9);

            PageFrame.OutTextRowf(g, B($"{ResultResource.LipsCombined}"));
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EOTA TR 047, B.6.3.1.3"}");
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"CEN/TR 17080, 7.3.1.4"}");

            // The bolt number is one-based, so a `maxIndex` of 2 prints as "Screw 3". Its load
            // position `x` is shown in the linear unit.
            PageFrame.OutTextRowf(g, $"{ResultResource.Screw} {maxIndex+1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {proofOfMaxBetaQuery.x.ToString(_linearUnit, _mainLinearUnitFormat)}");

            // The red failure notice appears only when `Beta_x` strictly exceeds
            // `MaxStressUtilization`. A value equal to the limit prints nothing.
            if (proofOfMaxBetaQuery.Beta_x > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);

            CheckPagination(2);
            PageFrame.OutTextRow(true);

            // The interaction formula takes the larger of the tension and bending ratios and adds
            // the two shear ratios. The three tables below show each of these terms in turn.
            PageFrame.Formulas.OutTextRow(g, $"max \\left ( \\frac {{N^{{cb}} _{{Ed}}}} {{N_{{Rd,s,l,eq}}}}; \\frac {{M^{{ch}}_{{Ed}}}} {{M_{{Rd,s,flex,eq}}}} \\right ) +  \\frac {{V^{{cb}} _{{Ed,y}}}} {{V_{{Rd,s,l,y,eq }}}} +   \\frac {{V^{{cb}} _{{Ed,x}}}} {{V_{{Rd,s,l,x,eq }}}} \\leq 1");

            PageFrame.OutTextRow(false);

            CheckPagination(5);

            var table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, relativeColumsWith)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N^{{cb}}_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,s,l,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\frac{{N^{{cb}}_{{Ed}}}}{{N_{{Rd,s,l,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                table.HeaderCells[3].Content = new LaTeXCell($"M^{{ch}}_{{Ed}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"M_{{Rd,s,flex,eq}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\frac{{M^{{ch}}_{{Ed}}}}{{M_{{Rd,s,flex,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                    table.Cells[0, i].IsDrawCellFrame = false;

                // The first table holds the two terms inside the max: tension force, resistance
                // and ratio in columns 0 to 2, then bending moment, resistance and ratio in
                // columns 3 to 5.
                table.Cells[0, 0].Content = new ValueCell(proofOfMaxBetaQuery.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(proofOfMaxBetaQuery.NRd_s_l_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(proofOfMaxBetaQuery.BetaNRd_s_l.ToString("0.00"), PageFrame.Font);

                table.Cells[0, 3].Content = new ValueCell(proofOfMaxBetaQuery.MchEd.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(proofOfMaxBetaQuery.MRd_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(proofOfMaxBetaQuery.BetaMRds_flex.ToString("0.00"), PageFrame.Font);
            }

            table.Draw(g, PageFrame);


            // Each of the three tables gets its own pagination check with the same five-row
            // request.
            CheckPagination(5);

            // The `table` variable is reused. The previous `Draw` has moved the cursor, so
            // `Current.Y` now places this table below the first.
            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, relativeColumsWith)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V^{{cb}}_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // When `IsVRd_Red` is set, the y-direction shear column switches to the reduced
                // resistance and its ratio. The header and the value cells test the same flag so
                // labels and numbers stay matched.
                if (proofOfMaxBetaQuery.IsVRd_Red)
                {
                    table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,s,l,y,red,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell($"\\frac{{V^{{cb}}_{{Ed,y}}}}{{V_{{Rd,s,l,y,red,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                else
                {
                    table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,s,l,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table.HeaderCells[2].Content = new LaTeXCell($"\\frac{{V^{{cb}}_{{Ed,y}}}}{{V_{{Rd,s,l,y,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                }
                // The x-direction shear columns have no reduced variant and always use
                // `VRdsl_x_eq` and `BetaVsl_x`.
                table.HeaderCells[3].Content = new LaTeXCell($"V^{{cb}}_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"V_{{Rd,s,l,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\frac{{V^{{cb}}_{{Ed,x}}}}{{V_{{Rd,s,l,x,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                    table.Cells[0, i].IsDrawCellFrame = false;


                table.Cells[0, 0].Content = new ValueCell(proofOfMaxBetaQuery.Vd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                if (proofOfMaxBetaQuery.IsVRd_Red)
                {
                    table.Cells[0, 1].Content = new ValueCell(proofOfMaxBetaQuery.red_VRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(proofOfMaxBetaQuery.Beta_redVRd_s_l.ToString("0.00"), PageFrame.Font);
                }
                else
                {
                    table.Cells[0, 1].Content = new ValueCell(proofOfMaxBetaQuery.VRdsl_y_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 2].Content = new ValueCell(proofOfMaxBetaQuery.BetaVRd_s_l.ToString("0.00"), PageFrame.Font);
                }
                table.Cells[0, 3].Content = new ValueCell(proofOfMaxBetaQuery.Vcb_Ed_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(proofOfMaxBetaQuery.VRdsl_x_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(proofOfMaxBetaQuery.BetaVsl_x.ToString("0.00"), PageFrame.Font);
            }

            table.Draw(g, PageFrame);

            // The summary table uses four columns: a wide 0.42 one for the full interaction
            // formula, a narrow one for the sign, and two of 0.14, for 0.78 of `w` in total.
            relativeColumsWith = new double[] { 0.42 * w, 0.08 * w, 0.14 * w, 0.14 * w};

            CheckPagination(5);

            table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, relativeColumsWith)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // This header repeats the interaction formula without "≤ 1". The bound and the β
                // label are placed in the following header cells instead.
                table.HeaderCells[0].Content = new LaTeXCell($"max \\left ( \\frac {{N^{{cb}} _{{Ed}}}} {{N_{{Rd,s,l,eq}}}}; \\frac {{M^{{ch}}_{{Ed}}}} {{M_{{Rd,s,flex,eq}}}} \\right ) +  \\frac {{V^{{cb}} _{{Ed,y}}}} {{V_{{Rd,s,l,y,eq }}}} + \\frac {{V^{{cb}} _{{Ed,x}}}} {{V_{{Rd,s,l,x,eq }}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                table.HeaderCells[1].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"\\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };             

                for (int i = 0; i < table.Colums; i++)
                    table.Cells[0, i].IsDrawCellFrame = false;

                // Only three value cells are set: the interaction sum `Beta_NMk13_Vk13` under the
                // formula, `Beta_xsl` under "1", and `Beta_x` under β. The cell below "≤" stays
                // empty. `Beta_x` is the same value that decides whether the section is printed
                // and whether it fails.
                table.Cells[0, 0].Content = new FormatCell(GetStressText(proofOfMaxBetaQuery.Beta_NMk13_Vk13, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                table.Cells[0, 2].Content = new FormatCell(GetStressText(proofOfMaxBetaQuery.Beta_xsl, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                table.Cells[0, 3].Content = new FormatCell(GetStressText(proofOfMaxBetaQuery.Beta_x, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }

            table.Draw(g, PageFrame);
        }
    }
}
