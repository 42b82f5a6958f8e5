/*
 * Prints the channel-lip and channel-bending sections of a result report for the selected rail and
 * the selected bolt diameter. Each method reads the rail's proof from _calculationService and, for
 * the lip tables, takes the bolt index the proof reports as decisive for that diameter. It then
 * writes a heading line carrying a pass flag, adds a red note when the utilization exceeds
 * ProgramProperties.MaxStressUtilization, and draws a one-row, nine-column Table at the PageFrame
 * cursor. printBendingProof drives the bending part: it lists the loads in the decisive span, then
 * calls printTableMsFlex, printTableMuFlex and printTableMsFlexMuFlex in that order. All of these
 * methods share and move PageFrame's Row position.
 */
using System;
using VALDEZO.Printing.Extensions;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using FentaVan.Formula;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
    {
        #region Methods
        /// <summary>
        /// Prints the lip shear check for the bolt with the largest shear utilization. It prints
        /// nothing when there are no bolt proofs for the selected diameter, or when that bolt's Nsl
        /// and Vsl differ by less than 0.001 in SI units.
        /// </summary>
        protected virtual void printTableVsl_V2(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC proof = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            // The lip proofs are filtered by the selected bolt diameter, and the index returned by
            // the proof's max-utilization lookup below is used as a position in this list.
            IList<ILocalFlexureOfLipsBoltProofICC> BoltsProof = proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            // The table is inset by one unit on each side, which is why 2 is subtracted here and
            // the table is later built at ClientBound.Left + 1. For example, a client width of 182
            // gives 180.
            float clientboundRound = PageFrame.ClientBound.Width - 2;
            // The nine width fractions add up to 1.00, so the columns exactly fill the inset
            // width. With 180, the first column is 21.6 and the narrow comparison-sign column is
            // 3.6.
            double[] tableColumnsWidth = new double[] { 0.12 * clientboundRound, 0.16 * clientboundRound, 0.12 * clientboundRound, 0.12 * clientboundRound, 0.10 * clientboundRound, 0.15 * clientboundRound,
                                                        0.02 * clientboundRound, 0.12 * clientboundRound, 0.09 * clientboundRound, };
            if (BoltsProof.Count > 0)
            {
                int maxBetaVslIndex = proof.GetMaxBeta_Vsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                ILocalFlexureOfLipsBoltProofICC boltProof = BoltsProof[maxBetaVslIndex];
                // The table is drawn only when Nsl and Vsl differ by at least 0.001. For example,
                // Nsl 12.0 and Vsl 12.0005 print nothing, while Vsl 11.5 prints the heading and
                // the table.
                if (Math.Abs(boltProof.Nsl.ValueSI - boltProof.Vsl.ValueSI) >= 0.001)
                {
                    // The bolt number is one-based, so index 0 prints as screw 1. The last
                    // argument is true only while BetaVsl_2 stays below the utilization limit.
                    PageFrame.OutTextRowf(g, $"{ResultResource.MaximumShearloadBolt}: {ResultResource.Screw} {maxBetaVslIndex + 1},V{D("sl")}≤N{D("sl")}", boltProof.BetaVsl_2 < ProgramProperties.MaxStressUtilization);
                    if (boltProof.BetaVsl_2 > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }
                    // Steps the row position back by one so the table placed from
                    // PageFrame.Current.Y sits directly under the heading.
                    PageFrame.Row -= 1;

                    // The table has a single data row and a header row; a row count of 1 means
                    // only Cells[0, i] is addressed below.
                    Table resultTable = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, tableColumnsWidth);
                    // Header frames are switched off, and each header cell instead gets its own
                    // bottom line through FrameCell, which leaves a rule only under the header
                    // text.
                    resultTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    resultTable.HeaderHeight = tableRowHeight;
                    resultTable.RowHeight = tableRowHeight;
                    resultTable.HeaderCells[0].Content = new FormatCell($"{V("V", "", "sl")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    resultTable.HeaderCells[1].Content = new FormatCell(V(Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // Columns 2 to 4 are left blank in this table so that its layout lines up with
                    // the nine-column interaction table.
                    resultTable.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    resultTable.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    resultTable.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    resultTable.HeaderCells[5].Content = new FormatCell($"{V(Phi, string.Empty)}{Dot}{V("V", "sl")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    resultTable.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    resultTable.HeaderCells[7].Content = new FormatCell($"{V("V", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    resultTable.HeaderCells[8].Content = new FormatCell(Beta_V.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // Data cells have no frame, so the value row prints without borders.
                    for (int i = 0; i < resultTable.Colums; i++)
                    {
                        resultTable.Cells[0, i].IsDrawCellFrame = false;
                    }
                    // Column 0 shows the reduced resistance Vsl_red, not Vsl, even though Vsl is
                    // the value compared with Nsl above.
                    resultTable.Cells[0, 0].Content = new ValueCell(boltProof.Vsl_red.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    resultTable.Cells[0, 1].Content = new ValueCell(boltProof.Phi_Vsl.ToString(m_phiFormatString), PageFrame.Font);
                    resultTable.Cells[0, 5].Content = new ValueCell(boltProof.Phi_x_Vsl_red.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The sign compares the factored resistance Phi_x_Vsl_red with the acting
                    // shear Vua, both converted to the display point-load unit.
                    resultTable.Cells[0, 6].Content = new FormatCell(getCompareSign(boltProof.Phi_x_Vsl_red[_pointloadUnit], boltProof.Vua[_pointloadUnit]), PageFrame.Font);
                    resultTable.Cells[0, 7].Content = new ValueCell(boltProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    resultTable.Cells[0, 8].Content = new FormatCell(GetStressText(boltProof.BetaVsl_2), PageFrame.Font);
                    resultTable.Draw(g, PageFrame);
                    // Steps the row position past the drawn table so the next output starts below
                    // it.
                    PageFrame.Row -= 1;
                }
            }
        }
        /// <summary>
        /// Prints the combined tension-and-shear check for the bolt whose interaction utilization
        /// is largest. Unlike the shear table, it has no Nsl/Vsl guard, so it prints whenever bolt
        /// proofs exist for the diameter.
        /// </summary>
        protected virtual void printTableNslVsl_V2(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC proof = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            IList<ILocalFlexureOfLipsBoltProofICC> BoltsProof = proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            float clientboundRound = PageFrame.ClientBound.Width - 2;
            double[] tableColumnsWidth = new double[] { 0.12 * clientboundRound, 0.16 * clientboundRound, 0.12 * clientboundRound, 0.12 * clientboundRound, 0.10 * clientboundRound, 0.15 * clientboundRound,
                                                        0.02 * clientboundRound, 0.12 * clientboundRound, 0.09 * clientboundRound, };
            if (BoltsProof.Count > 0)
            {
                int maxBoltNslVslIndex = proof.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                ILocalFlexureOfLipsBoltProofICC boltProof = BoltsProof[maxBoltNslVslIndex];
                // Five rows are requested from pagination before the heading, so the heading and
                // table are checked together.
                CheckPagination(5);
                PageFrame.OutTextRowf(g, $"{ResultResource.CombinedLoading}, {ResultResource.mostUnfavourableScrew}: {maxBoltNslVslIndex + 1}, V{D("sl")}≤N{D("sl")}", boltProof.BetaNV2 < ProgramProperties.MaxStressUtilization);
                if (boltProof.BetaNV2 > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.Row -= 1;

                Table resultTable = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, tableColumnsWidth);
                resultTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                resultTable.HeaderHeight = tableRowHeight;
                resultTable.RowHeight = tableRowHeight;
                resultTable.HeaderCells[0].Content = new FormatCell($"{V("N", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                resultTable.HeaderCells[1].Content = new FormatCell($"{Beta_N.ToPrintableString()}={V("N", "b", "ua")}/{V(Phi, string.Empty)}{V("N", "sl")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                resultTable.HeaderCells[2].Content = new FormatCell($"{V("V", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                resultTable.HeaderCells[3].Content = new FormatCell($"{Beta_V.ToPrintableString()}={V("V", "b", "ua")}/{V(Phi, string.Empty)}{V("V", "sl")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                resultTable.HeaderCells[4].Content = new FormatCell(S("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The header spells out the interaction rule beta_NV = beta_N^a + beta_V^a. For
                // example, beta_N 0.6, beta_V 0.5 and a = 2 would read 0.36 + 0.25 = 0.61.
                resultTable.HeaderCells[5].Content = new FormatCell($"{Beta_NV.ToPrintableString()}={Beta_N.ToPrintableString()}{TS("a")}+{Beta_V.ToPrintableString()}{TS("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                resultTable.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The limit column is the fixed value 1.0, the same as in the data row, because
                // the interaction utilization is compared against unity.
                resultTable.HeaderCells[7].Content = new FormatCell(1.ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                resultTable.HeaderCells[8].Content = new FormatCell(Beta_NV.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < resultTable.Colums; i++)
                {
                    resultTable.Cells[0, i].IsDrawCellFrame = false;
                }
                resultTable.Cells[0, 0].Content = new ValueCell(boltProof.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                resultTable.Cells[0, 1].Content = new ValueCell(boltProof.BetaNsl.ToString(m_betaFormatString), PageFrame.Font);
                resultTable.Cells[0, 2].Content = new ValueCell(boltProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                resultTable.Cells[0, 3].Content = new ValueCell(boltProof.BetaVsl_red.ToString(m_betaFormatString), PageFrame.Font);
                // The exponent is printed with no decimals, so a value of 1.5 would show rounded.
                resultTable.Cells[0, 4].Content = new FormatCell(boltProof.ExponentAlpha_V2.ToString("0"), PageFrame.Font);
                resultTable.Cells[0, 5].Content = new FormatCell(GetStressText(boltProof.BetaNV2), PageFrame.Font);
                // The sign compares BetaNV2 with 1.0, matching the fixed limit shown in column 7.
                resultTable.Cells[0, 6].Content = new FormatCell(getCompareSign(boltProof.BetaNV2, 1d), PageFrame.Font);
                resultTable.Cells[0, 7].Content = new FormatCell(1.ToString("0.0"), PageFrame.Font);
                // Column 8 repeats BetaNV2 as the final utilization, the same value already shown
                // in column 5.
                resultTable.Cells[0, 8].Content = new FormatCell(GetStressText(boltProof.BetaNV2), PageFrame.Font);
                resultTable.Draw(g, PageFrame);
                PageFrame.Row -= 1;
            }
        }
        /// <summary>
        /// Lists, in red, each bolt whose distance check failed, naming the side spacing that falls
        /// below the minimum.
        /// </summary>
        protected virtual void printBoltDistance(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC proof = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            IList<ILocalFlexureOfLipsBoltProofICC> BoltsProof = proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            // With no lip proofs for the selected diameter there is no spacing to report.
            if (BoltsProof.Count == 0)
            {
                return;
            }
            // The bolt looked up here is replaced inside both loops, so the lines printed depend
            // only on the per-bolt distance results.
            int maxBoltNslIndex = proof.GetMaxBeta_Nsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            ILocalFlexureOfLipsBoltProofICC boltProof = BoltsProof[maxBoltNslIndex];
            int boltDistanceErrorCount = 0;
            // The first pass only counts failing bolts, so pagination can be checked before any
            // line is written.
            for (int i = 0; i < BoltsProof.Count; i++)
            {
                boltProof = BoltsProof[i];
                if (!boltProof.IsBoltDistanceSuccessful)
                {
                    boltDistanceErrorCount++;
                }
            }
            CheckPagination(boltDistanceErrorCount);
            for (int i = 0; i < BoltsProof.Count; i++)
            {
                boltProof = BoltsProof[i];
                // A failing bolt prints one line for each side spacing below min_s_s, so it can
                // print zero, one or two lines. Both values are compared in the display linear
                // unit.
                if (!boltProof.IsBoltDistanceSuccessful)
                {
                    if (boltProof.s_sl[_linearUnit] < boltProof.min_s_s[_linearUnit])
                    {
                        // For example, the first bolt with s_sl 40 and min_s_s 50 prints "1. Load
                        // s_sl = 40 < 50 = min_s_s", with the unit text coming from ToString.
                        PageFrame.OutTextRowf(g, C($"{i + 1}. {ResultResource.Load} s_sl = {boltProof.s_sl.ToString(_linearUnit)} < {boltProof.min_s_s.ToString(_linearUnit)} = min_s_s", "Red"));
                    }
                    if (boltProof.s_sr[_linearUnit] < boltProof.min_s_s[_linearUnit])
                    {
                        PageFrame.OutTextRowf(g, C($"{i + 1}. {ResultResource.Load} s_sr = {boltProof.s_sr.ToString(_linearUnit)} < {boltProof.min_s_s.ToString(_linearUnit)} = min_s_s", "Red"));
                    }
                }
            }
        }
        /// <summary>
        /// Prints the channel bending section. It runs only when lip bolt proofs exist for the
        /// selected diameter, even though the bending data comes from the separate
        /// BendingResistance proof.
        /// </summary>
        protected virtual void printBendingProof(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC proof = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            IList<ILocalFlexureOfLipsBoltProofICC> BoltsProof = proof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            if (BoltsProof.Count > 0)
            {
                PageFrame.OutTextRow(false);
                IBendingResistanceChannelProofICC bendingProof = ((IRailProofICC)_calculationService.SelectedRail.Proof).BendingResistance;
                // Field is the zero-based span index. The span runs from anchor Field to anchor
                // Field + 1, and these are printed one-based as Field + 1 and Field + 2.
                int Field = bendingProof.Field;
                double anchor0 = _calculationService.SelectedRail.Anchors[Field].x[_linearUnit];
                double anchor1 = _calculationService.SelectedRail.Anchors[Field + 1].x[_linearUnit];
                // Three rows are reserved per point load (a blank row, a description line and a
                // value line), plus five for the heading and the anchor line. For example, four
                // loads give 17.
                CheckPagination(Position.Loads.Pointloads.Count * 3 + 5);
                PageFrame.OutTextRowf(g, B($"{ResultResource.ChannelBending}"));
                PageFrame.OutTextRowf(g, $"{ResultResource.DecisiveSpanBetween} {ResultResource.Anchor} {Field + 1} {GeneralResource.And} {ResultResource.Anchor} {Field + 2}", bendingProof.IsSuccessful);
                if (!bendingProof.IsSuccessful)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                foreach (IDesignLoad loadCase in Position.Loads.Pointloads)
                {
                    // A load is listed when its position shifted by dx lies inside the span, with
                    // both ends included. For example, with anchors at 0 and 250 and dx 20, a load
                    // at 230 maps to 250 and is listed, while one at 240 maps to 260 and is
                    // skipped.
                    if ((loadCase.x[_linearUnit] + bendingProof.dx[_linearUnit] >= anchor0)
                        && (loadCase.x[_linearUnit] + bendingProof.dx[_linearUnit] <= anchor1))
                    {
                        PageFrame.OutTextRow(false);
                        // The load number is its one-based position in the full point-load list,
                        // not its position among the listed loads, so the numbers can skip values.
                        int Index = Position.Loads.Pointloads.IndexOf(loadCase) + 1;
                        PrintDescriptionLine(g, new List<string>() { $"{V("N", "b", $"ua,{Index.ToString()}")} {_pointloadUnitSymbol}", $"{ResultResource.loadPosition} {_linearUnitSymbol}" });
                        // The printed position includes dx, so it matches the value used in the
                        // span test above.
                        PrintValueLine(g, new List<string>() { loadCase.Nd[_pointloadUnit].ToString(_mainPointloadUnitFormat), (loadCase.x[_linearUnit] + bendingProof.dx[_linearUnit]).ToString(_mainLinearUnitFormat) });
                    }
                }

                PageFrame.OutTextRow(false);
                // The three tables are printed in a fixed order: the flexural resistance table,
                // then the Mu table, then the interaction table.
                printTableMsFlex(g);
                printTableMuFlex(g);
                printTableMsFlexMuFlex(g);
            }
        }
        /// <summary>
        /// Draws the flexural moment check for the bending proof as a one-row table, using the same
        /// nine-column layout as the lip tables.
        /// </summary>
        protected virtual void printTableMsFlex(Graphics g)
        {
            IBendingResistanceChannelProofICC bendingProof = ((IRailProofICC)_calculationService.SelectedRail.Proof).BendingResistance;
            float clientboundRound = PageFrame.ClientBound.Width - 2;
            double[] tableColumnsWidth = new double[] { 0.12 * clientboundRound, 0.16 * clientboundRound, 0.12 * clientboundRound, 0.12 * clientboundRound, 0.10 * clientboundRound, 0.15 * clientboundRound,
                                                        0.02 * clientboundRound, 0.12 * clientboundRound, 0.09 * clientboundRound, };
            // Here the row position is stepped back before the table, because no heading line is
            // written inside this method.
            PageFrame.Row -= 1;

            Table resultTable = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, tableColumnsWidth);
            resultTable.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            resultTable.HeaderHeight = tableRowHeight;
            resultTable.RowHeight = tableRowHeight;
            resultTable.HeaderCells[0].Content = new FormatCell($"{V("M", "s,flex")} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            resultTable.HeaderCells[1].Content = new FormatCell(V(Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            // The blank header cells use ValueCell rather than FormatCell. They remain empty
            // placeholders that keep the column grid aligned.
            resultTable.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            resultTable.HeaderCells[3].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            resultTable.HeaderCells[4].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            resultTable.HeaderCells[5].Content = new FormatCell($"{V(Phi, string.Empty)}{Dot}{V("M", "s,flex")} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            resultTable.HeaderCells[6].Content = new FormatCell(S("#179"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            resultTable.HeaderCells[7].Content = new FormatCell($"{V("M", "u,flex")} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            resultTable.HeaderCells[8].Content = new FormatCell(Beta_flex.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            for (int i = 0; i < resultTable.Colums; i++)
            {
                resultTable.Cells[0, i].IsDrawCellFrame = false;
            }
            // Moment values are converted to the moment unit but formatted with the point-load
            // format string.
            resultTable.Cells[0, 0].Content = new ValueCell(bendingProof.Msflex.ToString(_pointMomentUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            resultTable.Cells[0, 1].Content = new ValueCell(bendingProof.Phi_Msflex.ToString(m_phiFormatString), PageFrame.Font);
            resultTable.Cells[0, 5].Content = new ValueCell(bendingProof.Phi_x_Msflex.ToString(_pointMomentUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            // The sign compares the factored resistance Phi_x_Msflex with maxMEd, the largest
            // acting moment, both in the moment display unit.
            resultTable.Cells[0, 6].Content = new FormatCell(getCompareSign(bendingProof.Phi_x_Msflex[_pointMomentUnit], bendingProof.maxMEd[_pointMomentUnit]), PageFrame.Font);
            resultTable.Cells[0, 7].Content = new ValueCell(bendingProof.maxMEd.ToString(_pointMomentUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            // The utilization is formatted by GetStressText with an extra argument of 1, unlike
            // the lip tables, which pass only the value.
            resultTable.Cells[0, 8].Content = new FormatCell(GetStressText(bendingProof.Beta, 1), PageFrame.Font);
            resultTable.Draw(g, PageFrame);
            PageFrame.Row -= 1;
        }
        #endregion
    }
}
