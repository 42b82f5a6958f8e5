/*
 * Prints two channel-proof sections of the report: the local shear proof of the channel lips for
 * the most loaded bolt, and the bending proof of the channel in its decisive span. Both methods
 * read their results from the selected rail's proof, taken as IRailProofEOTA through
 * _calculationService. Each one writes nothing at all when its utilization is exactly zero.
 * Otherwise it writes a heading, a LaTeX formula and one or two single-row tables through
 * PageFrame, calling CheckPagination before each block so the block starts after any needed page
 * break.
 */
using FentaVan.Printing;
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
    partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        #region Channel Proofs

        /// <summary>
        /// Print details about the shear-proof of the channel
        /// EN 1992-4: 7.4.2.3.1 (2)
        /// </summary>
        protected virtual void PrintChannelProofs_LipsShear(System.Drawing.Graphics g)
        {
            ILocalFlexureOfLipsProofTotalEOTA localFlexureOfLipsProofTotal = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;

            // Per-bolt lip proofs for the selected bolt diameter, indexed by the bolt index
            // returned by GetMaxBeta_Vsl_BoltIndex below.
            var localFlexureOfLipsBoltProofs = localFlexureOfLipsProofTotal.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            // Usable width minus 2, the same width the tables below are created with, so the
            // column widths fit inside them.
            var x = PageFrame.ClientBound.Width - 2;

            // Six equal columns of 0.166·x, which sum to 0.996·x; e.g. x = 180 gives 29.88 per
            // column and 179.28 in total.
            var fields = new double[] { 0.166 * x, 0.166 * x, 0.166 * x, 0.166 * x, 0.166 * x, 0.166 * x };

            // Zero-based index of the bolt with the largest lip shear utilization; it selects the
            // bolt's row and is printed as a one-based screw number.
            var cs_max_index = localFlexureOfLipsProofTotal.GetMaxBeta_Vsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);

            var cs_max = localFlexureOfLipsBoltProofs[cs_max_index];

            // A utilization of exactly zero skips the whole section, including its heading.
            if (cs_max.BetaVRd_s_l == 0)
            {
                return;
            }

            #region Heading
            // Ausgabe des Ergebnischeaders
            PageFrame.OutTextRow();
            // Requests room for the heading block before writing it.
            CheckPagination(8);

            // Adds one to the index for display; e.g. index 2 prints as screw 3.
            PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", ResultResource.MaximumShearloadBolt, ResultResource.Screw, cs_max_index + 1));
            // The TAB tag places the standard reference at the client width minus
            // distanceToRightEdge.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}" , PageFrame.ClientBound.Width - distanceToRightEdge, "EN 1992-4, 7.4.2.3.1 (2)"));

            // Strictly greater, so a utilization equal to the limit is not flagged in red.
            if (cs_max.BetaVRd_s_l > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            #endregion

            #region Variables

            // Ausgabe des Ergebnis übersicht Variablen
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^{cb}_{Ed,y}\le V_{Rd,s,l,y} = \frac{V_{Rk,s,l,y}}{\gamma_{Ms,l}}");

            #endregion

            #region Formula 3.5

            CheckPagination(2);

            PageFrame.OutTextRow(true);
            // Only prints the reduction formula; ψ and the resistances come precomputed from
            // cs_max.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,s,l,y}=V^{0} _{Rk,s,l,y} \cdot \psi_{l,V}");
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"\psi_{l,V}=0,5\cdot\left(1+\frac{s_{cbo}}{s_{l,V}}\right)\le 1");
            #endregion

            #region Table: s_l,V Psi_l,V V0Rd

            CheckPagination(5);

            // A one-row table drawn 1.5 units above the current Y position, spanning the same
            // width as x.
            var table0Content = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, fields);
            table0Content.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table0Content.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table0Content.HeaderHeight = tableRowHeight;
            table0Content.RowHeight = tableRowHeight;

            // Headers and values are filled only when the current page is the page of the current
            // row. Otherwise the table is still drawn below, with whatever contents its cells
            // start with.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table0Content.HeaderCells[0].Content = new LaTeXCell($"s_{{l,V}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[1].Content = new LaTeXCell(@"\psi_{l,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[2].Content = new LaTeXCell($"V^0_{{Rk,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[3].Content = new LaTeXCell($"V_{{Rk,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[4].Content = new LaTeXCell(@"\gamma_{Ms,l}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The sixth column has no header text, only the bottom frame line.
                table0Content.HeaderCells[5].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Inhalt-Zeile 1
                for (int i = 0; i < table0Content.Colums; i++)
                {
                    // Value cells get no frame; headers keep only their bottom line through
                    // FrameCell.
                    table0Content.Cells[0, i].IsDrawCellFrame = false;
                }
                // Lengths and loads are formatted in the report's display units. Column 5 of the
                // value row gets no content.
                table0Content.Cells[0, 0].Content = new ValueCell(cs_max.s_1.ToString(_linearUnit, _mainLinearUnitFormat), PageFrame.Font);
                table0Content.Cells[0, 1].Content = new ValueCell(cs_max.Psi_1V.ToString("0.00"), PageFrame.Font);
                table0Content.Cells[0, 2].Content = new ValueCell(cs_max.V0Rk_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table0Content.Cells[0, 3].Content = new FormatCell(cs_max.VRk_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table0Content.Cells[0, 4].Content = new FormatCell(cs_max.GammaMs_l.ToString("0.00"),PageFrame.Font);
            }

            table0Content.Draw(g, PageFrame);

            #endregion

            #region Table: V_Rd; V_Ed, Verhältnis

            // Ausgabe Schnittgrößen des Lastfalles an diesem Punkt
            CheckPagination(5);

            // Uses the same six widths as the first table, so the columns of both tables line up.
            var table1 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, fields);
            table1.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table1.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table1.HeaderHeight = tableRowHeight;
            table1.RowHeight = tableRowHeight;
            // The first two columns stay blank, so the comparison begins in the third column.
            table1.HeaderCells[0].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table1.HeaderCells[1].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table1.HeaderCells[2].Content = new LaTeXCell($"V^{{cb}}_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table1.HeaderCells[3].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table1.HeaderCells[4].Content = new LaTeXCell($"V_{{Rd,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table1.HeaderCells[5].Content = new LaTeXCell(@"\beta = \frac {V^{cb}_{Ed,y}}  {V_{Rd,s,l,y}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

            // Inhalt-Zeile 2
            for (int i = 0; i < table1.Colums; i++)
            {
                table1.Cells[0, i].IsDrawCellFrame = false;
            }
            table1.Cells[0, 2].Content = new ValueCell(cs_max.Vd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            // Passes SI values, so the chosen display unit has no effect on the comparison sign
            // between V_Ed and V_Rd.
            table1.Cells[0, 3].Content = new FormatCell(getCompareSign(cs_max.Vd.ValueSI, cs_max.VRd_s_l.ValueSI), PageFrame.Font);
            table1.Cells[0, 4].Content = new FormatCell(cs_max.VRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            // The utilization text is produced relative to the configured maximum utilization.
            table1.Cells[0, 5].Content = new FormatCell(GetStressText(cs_max.BetaVRd_s_l, ProgramProperties.MaxStressUtilization), PageFrame.Font);

            table1.Draw(g, PageFrame);

            #endregion
        }

        /// <summary>
        /// Print details about the bending-proof of the channel
        /// </summary>
        protected virtual void PrintChannelProofs_Bending(System.Drawing.Graphics g)
        {
            #region Graphic definitions

            var x = PageFrame.ClientBound.Width - 2;
            // Seven columns of 0.14·x, which sum to 0.98·x; e.g. x = 180 gives 25.2 per column and
            // 176.4 in total.
            var fields = new double[] { 0.14 * x, 0.14 * x, 0.14 * x, 0.14 * x, 0.14 * x, 0.14 * x, 0.14 * x };
            #endregion

            IBendingResistanceChannelProofEOTA bendingResistanceChannelProof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().BendingResistance;

            // Zero-based index of the decisive span. The heading prints it as the span between
            // anchor Field+1 and anchor Field+2.
            int currentField = bendingResistanceChannelProof.Field;

            // The section is omitted entirely when the bending utilization is exactly zero.
            if (bendingResistanceChannelProof.BetaM_flex == 0)
            {
                return;
            }

            #region Heading

            // Ausgabe des Ergebnischeaders
            PageFrame.OutTextRow();
            // Requests room for the heading block before writing it.
            CheckPagination(8);

            PageFrame.OutTextRowf(g, B($"{ResultResource.ChannelBending}"));
            // The TAB tag right-aligns the standard reference the same way as in the shear
            // section.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "EN 1992-4, 7.4.1.3"));
            PageFrame.OutTextRow();
            // The placeholders are ordered {0} {1} {2} {4} {1} {3}, so the anchor word appears
            // twice and the conjunction comes from index 4. E.g. Field 0 reads "… anchor 1 and
            // anchor 3"? No: it reads "… anchor 1 and anchor 2".
            PageFrame.OutTextRowf(g, string.Format("{0} {1} {2} {4} {1} {3}", ResultResource.DecisiveSpanBetween, ResultResource.Anchor, currentField + 1, currentField + 2, GeneralResource.And));

            // Unlike the shear section, failure here is taken from IsSuccessful rather than from
            // comparing beta with MaxStressUtilization.
            if (!bendingResistanceChannelProof.IsSuccessful)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            #endregion Heading

            #region Formula

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"M^{ch}_{Ed} \le M_{Rd,s,flex} = \frac {M_{Rk,s,flex} } {\gamma_{Ms,flex}}");

            #endregion

            #region Comparison

            CheckPagination(5);

            // A one-row table using the seven widths above, placed 1.5 units above the current Y
            // like the shear tables.
            var table0Content = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, fields);
            table0Content.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table0Content.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table0Content.HeaderHeight = tableRowHeight;
            table0Content.RowHeight = tableRowHeight;


            // Contents are set only when the current page matches the page of the current row; the
            // table is drawn in either case.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table0Content.HeaderCells[0].Content = new LaTeXCell($"M_{{Rk,s,flex}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Ms,flex}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The empty third column separates the characteristic resistance from the design
                // comparison.
                table0Content.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[3].Content = new LaTeXCell($"M^{{ch}}_{{Ed}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[5].Content = new LaTeXCell($"M_{{Rd,s,flex}} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table0Content.HeaderCells[6].Content = new LaTeXCell(@"\beta=\frac{M^{ch}_{Ed}}{M_{Rd,s,flex}}", PageFrame.Font) { FrameCell = EFrameCell.bottom};

                for (int i = 0; i < table0Content.Colums; i++)
                {
                    table0Content.Cells[0, i].IsDrawCellFrame = false;
                }
                table0Content.Cells[0, 0].Content = new ValueCell(bendingResistanceChannelProof.MRk_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat), PageFrame.Font);
                table0Content.Cells[0, 1].Content = new ValueCell(bendingResistanceChannelProof.Gamma_Ms_flex.ToString("0.00"), PageFrame.Font);
                table0Content.Cells[0, 3].Content = new ValueCell(bendingResistanceChannelProof.maxMEd.ToString(_pointMomentUnit, _mainPointMomentUnitFormat), PageFrame.Font);
                // Compares the maximum design moment with the design resistance in SI units to
                // choose the comparison sign.
                table0Content.Cells[0, 4].Content = new FormatCell(getCompareSign(bendingResistanceChannelProof.maxMEd.ValueSI, bendingResistanceChannelProof.MRd_s_flex.ValueSI), PageFrame.Font);
                table0Content.Cells[0, 5].Content = new FormatCell(bendingResistanceChannelProof.MRd_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat), PageFrame.Font);
                // Shows the bending utilization relative to the configured maximum utilization.
                table0Content.Cells[0, 6].Content = new FormatCell(GetStressText(bendingResistanceChannelProof.BetaM_flex, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }

            table0Content.Draw(g, PageFrame);

            #endregion

        }

        #endregion
    }
}
