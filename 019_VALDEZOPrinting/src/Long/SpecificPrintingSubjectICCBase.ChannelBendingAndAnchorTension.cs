/*
 * Prints two report blocks for the selected channel rail: local bending of the channel lips under
 * combined loading for the most unfavourable screw, and tension in the connection between anchor
 * and channel for the most loaded anchor. Each table method reads proof results from
 * _calculationService for the selected rail and, where needed, the selected bolt diameter. It then
 * writes a heading line and, when the utilization exceeds ProgramProperties.MaxStressUtilization,
 * a red line saying the proof is not fulfilled. After that it builds a one-row, nine-column Table
 * and draws it. All methods share PageFrame's row cursor, so the order of calls sets the report
 * layout.
 */
using FentaVan.Formula;
using FentaVan.Printing.Table;

using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.Printing.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
    {
        #region Proofs
        #region Anchor
        #region Local bending stresses of the connection angle
        #region Tables


        #region muFlex
        /// <summary>
        /// Prints the combined-loading table for the screw with the highest N/V interaction at the
        /// selected bolt diameter. Its result is BetaMsflexV1, with the exponent taken from the
        /// proof.
        /// </summary>
        protected virtual void printTableMuFlex(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC localFlexureOfLipsProofTotal = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            // The list holds one proof per screw for this diameter and is later indexed by the
            // governing screw's position.
            IList<ILocalFlexureOfLipsBoltProofICC> localFlexureOfLipsBoltProofs = localFlexureOfLipsProofTotal.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            // The proof is done only for the screw with the maximum LoadUtilizaton to prevent problems with CombinedLoading(0-ging)
            ILocalFlexureOfLipsBoltProofICC proof = null;
            int index = -1;
            {
                // The returned index must be valid for the list fetched above. It is shown
                // 1-based, so index 2 is printed as screw "3".
                int i = localFlexureOfLipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                index = i;
                proof = localFlexureOfLipsBoltProofs[i];
            }

            // The table starts at ClientBound.Left + 1 and is 2 narrower than the client area. The
            // nine fractions add up to exactly 1.00, so the columns fill that width. For a client
            // width of 182, columnWidth is 180: the first column gets 21.6 and the narrow
            // comparison-sign column gets 3.6.
            double columnWidth = PageFrame.ClientBound.Width - 2f;
            double[] columnWidths = new double[] { 0.12 * columnWidth, 0.16 * columnWidth, 0.12 * columnWidth, 0.12 * columnWidth, 0.1 * columnWidth, 0.15 * columnWidth, 0.02 * columnWidth, 0.12 * columnWidth, 0.09 * columnWidth };
            // The flag passed after the text is true only when BetaMsflexV1 is strictly below
            // ProgramProperties.MaxStressUtilization.
            PageFrame.OutTextRowf(g, string.Format("{0}, {1}: {2}, {3}{4} {5}", ResultResource.CombinedLoading, ResultResource.mostUnfavourableScrew, index + 1, "V", D("sl"), ResultResource.AccordingToESR1008), proof.BetaMsflexV1 < ProgramProperties.MaxStressUtilization);
            if (proof.BetaMsflexV1 > ProgramProperties.MaxStressUtilization)
            {
                // Written at the current X and row, so the warning appears on the same heading row
                // rather than on a new one.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("    </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }
            // The row cursor is decremented before the table is placed relative to
            // PageFrame.Current.Y.
            PageFrame.Row -= 1;
            // One data row. The width is passed through a float cast before being widened back to
            // double.
            Table table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, (double)(Single)(PageFrame.ClientBound.Width - 2f), 1, columnWidths);
            // Header cells draw no full frame. Each header's content sets only a bottom frame,
            // which gives a single rule under the headers.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            table.HeaderCells[0].Content = new FormatCell($"{V("M", "u,flex")} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            // The header shows the flexural utilization formula, the applied flexural moment over
            // the factored resistance.
            table.HeaderCells[1].Content = new FormatCell($"{Beta_M.ToPrintableString()}={V("M", "u,flex")}/{V(Phi, string.Empty)}{V("M", "s,flex")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[2].Content = new FormatCell($"{V("V", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[3].Content = new FormatCell($"{Beta_V.ToPrintableString()}={V("V", "b", "ua")}/{V(Phi, string.Empty)}{V("V", "sl")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[4].Content = new FormatCell(S("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            // The interaction header reads Beta_NV = Beta_N^a + Beta_V^a. Column 4 shows the
            // exponent a, and columns 6 to 8 show the comparison sign, the limit 1.0 and the
            // result.
            table.HeaderCells[5].Content = new FormatCell($"{Beta_NV.ToPrintableString()}={Beta_N.ToPrintableString()}{TS("a")}+{Beta_V.ToPrintableString()}{TS("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[7].Content = new FormatCell(((Double)1).ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[8].Content = new FormatCell(Beta_flexV.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

            // Every cell of the single data row is frameless, so only the header rule is drawn.
            for (int j = 0; j < table.Colums; j++)
            {
                table.Cells[0, j].IsDrawCellFrame = false;
            }
            table.Cells[0, 0].Content = new ValueCell(proof.Mu_flex.ToString(_pointMomentUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            table.Cells[0, 1].Content = new ValueCell(proof.BetaMuflexMsflex.ToString(m_betaFormatString), PageFrame.Font);
            table.Cells[0, 2].Content = new ValueCell(proof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            table.Cells[0, 3].Content = new ValueCell(proof.BetaVsl.ToString(m_betaFormatString), PageFrame.Font);
            // The exponent is printed as a whole number with no decimals.
            table.Cells[0, 4].Content = new FormatCell(proof.ExponentAlpha.ToString("0"), PageFrame.Font);
            // Columns 5 and 8 both show BetaMsflexV1: once as the evaluated interaction, and once
            // as the final utilization after the comparison.
            table.Cells[0, 5].Content = new FormatCell(GetStressText(proof.BetaMsflexV1), PageFrame.Font);
            // The sign compares the utilization with the limit 1, which is also printed as "1.0"
            // in column 7.
            table.Cells[0, 6].Content = new FormatCell(getCompareSign(proof.BetaMsflexV1, 1d), PageFrame.Font);
            table.Cells[0, 7].Content = new FormatCell(((Double)1).ToString("0.0"), PageFrame.Font);
            table.Cells[0, 8].Content = new FormatCell(GetStressText(proof.BetaMsflexV1), PageFrame.Font);
            table.Draw(g, PageFrame);
            // Decrementing the row after drawing leaves space before whatever is printed next.
            PageFrame.Row -= 1;

        }
        #endregion

        #region MsFlex, muFlex
        /// <summary>
        /// Prints the second combined-loading case for the same governing screw. It uses the
        /// reduced shear utilization BetaVsl_red and a fixed exponent of 2. The result is
        /// BetaMsflexV2.
        /// </summary>
        protected virtual void printTableMsFlexMuFlex(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC localFlexureOfLipsProofTotal = ((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal;
            IList<ILocalFlexureOfLipsBoltProofICC> localFlexureOfLipsBoltProofICC = localFlexureOfLipsProofTotal.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            double columnWidth = PageFrame.ClientBound.Width - 2f;
            double[] columnWidths = new double[] { 0.12 * columnWidth, 0.16 * columnWidth, 0.12 * columnWidth, 0.12 * columnWidth, 0.1 * columnWidth, 0.15 * columnWidth, 0.02 * columnWidth, 0.12 * columnWidth, 0.09 * columnWidth };
            ILocalFlexureOfLipsBoltProofICC proof = null;
            int index = -1;
            {
                int i = localFlexureOfLipsProofTotal.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                index = i;
                proof = localFlexureOfLipsBoltProofICC[i];
            }

            // The table is printed only when the SI values of Nsl and Vsl differ by more than 1.
            // For example, Nsl 10000 and Vsl 10000.5 differ by 0.5, so nothing at all is printed.
            // The casts expose ValueSI on both measurements.
            if (Math.Abs(((MeasurementBase<Pointload, MeasurementUnit<Pointload>>)proof.Nsl).ValueSI - ((MeasurementBase<Pointload, MeasurementUnit<Pointload>>)proof.Vsl).ValueSI) > 1)
            {
                // The heading names this case by the condition V_sl ≤ N_sl, in place of the
                // reference text used in the first case.
                PageFrame.OutTextRowf(g, string.Format("{0}, {1}: {2}, {3}{4}{5}{6}{7}", ResultResource.CombinedLoading, ResultResource.mostUnfavourableScrew, index + 1, "V", D("sl"), "≤", "N", D("sl")), proof.BetaMsflexV2 < ProgramProperties.MaxStressUtilization);
                if (proof.BetaMsflexV2 > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("    </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
                }
                PageFrame.Row -= 1;
                Table table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, (double)(Single)(PageFrame.ClientBound.Width - 2f), 1, columnWidths);
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                table.HeaderCells[0].Content = new FormatCell($"{V("M", "u,flex")} {_pointMomentUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell($"{Beta_M.ToPrintableString()}={V("M", "u,flex")}/{V(Phi, string.Empty)}{V("M", "s,flex")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell($"{V("V", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell($"{Beta_V.ToPrintableString()}={V("V", "b", "ua")}/{V(Phi, string.Empty)}{V("V", "sl")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(S("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell($"{Beta_NV.ToPrintableString()}={Beta_N.ToPrintableString()}{TS("a")}+{Beta_V.ToPrintableString()}{TS("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new FormatCell(((Double)1).ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new FormatCell(Beta_flexV.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(proof.Mu_flex.ToString(_pointMomentUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(proof.BetaMuflexMsflex.ToString(m_betaFormatString), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(proof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // This column uses the reduced shear utilization, whereas printTableMuFlex uses
                // BetaVsl.
                table.Cells[0, 3].Content = new ValueCell(proof.BetaVsl_red.ToString(m_betaFormatString), PageFrame.Font);
                // The exponent is the literal "2" rather than the proof's ExponentAlpha.
                table.Cells[0, 4].Content = new FormatCell("2", PageFrame.Font);
                // Both the interaction column and the result column show BetaMsflexV2, in the same
                // way as the first case.
                table.Cells[0, 5].Content = new FormatCell(GetStressText(proof.BetaMsflexV2), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(proof.BetaMsflexV2, 1d), PageFrame.Font);
                table.Cells[0, 7].Content = new FormatCell(((Double)1).ToString("0.0"), PageFrame.Font);
                table.Cells[0, 8].Content = new FormatCell(GetStressText(proof.BetaMsflexV2), PageFrame.Font);
                table.Draw(g, PageFrame);
                PageFrame.Row -= 1;
            }
        }
        #endregion
        #endregion
        #endregion

        #region Deformations
        /// <summary>
        /// The body is empty, so this prints nothing unless a derived class overrides it.
        /// </summary>
        protected virtual void printTableDeltaNd(Graphics g)
        {

        }
        #endregion

        #region Anchor Connection
        #region UI
        /// <summary>
        /// Prints the anchor-to-channel connection block by calling four table printers one after
        /// another. Each one advances PageFrame, so this order is the order in which they appear on
        /// the page.
        /// </summary>
        private void PrintAnchor_ConnectionAnchorChannel(Graphics g)
        {
            printTableNsa_Nsc(g);
            printTableVsa_Vsc(g);
            printTableVsa_VscETA16(g);
            printTableVsa_Vsc_Max(g);
        }
        #endregion

        #region Tables
        /// <summary>
        /// Prints the tension table for the anchor-channel connection. It shows both resistances
        /// N_sa and N_sc with their factors, then compares the smaller factored resistance with the
        /// anchor load.
        /// </summary>
        protected virtual void printTableNsa_Nsc(Graphics g)
        {
            // MaxLoadedAnchor holds the governing entries for N_sc and N_sa, each with a Proof and
            // an Index.
            IAnchorMaxProofsICCTotal proof = ((IAnchorProofTotal<IAnchorMaxProofsICCTotal>)((IRailProofICC)_calculationService.SelectedRail.Proof).AnchorProofTotal).MaxLoadedAnchor;
            double columnWidth = PageFrame.ClientBound.Width - 2f;
            double[] columnWidths = new double[] { 0.12 * columnWidth, 0.16 * columnWidth, 0.12 * columnWidth, 0.12 * columnWidth, 0.1 * columnWidth, 0.15 * columnWidth, 0.02 * columnWidth, 0.12 * columnWidth, 0.09 * columnWidth };

            // If either entry is missing, or its Proof is not an IAnchorProofICC, the method
            // prints nothing: no blank row, no heading and no table.
            if (proof.N_sc != null && proof.N_sa != null && proof.N_sc.Proof is IAnchorProofICC && proof.N_sa.Proof is IAnchorProofICC)
            {
                // anchorProofMax1 comes from the N_sc entry and anchorProofMax2 from the N_sa
                // entry, so the two may refer to different anchors.
                ITensionAnchorProofICC anchorProofMax1 = ((IAnchorProofICC)proof.N_sc.Proof).MaxProofs.N_sc;
                ITensionAnchorProofICC anchorProofMax2 = ((IAnchorProofICC)proof.N_sa.Proof).MaxProofs.N_sa;
                PageFrame.OutTextRow();
                // The pagination check runs before the heading is written, so any page break it
                // triggers comes before the block starts.
                CheckPagination(5);
                PageFrame.OutTextRowf(g, B($"{ResultResource.Anchor}, {ResultResource.ConnectionBetweenAnchorAndChannel}"));
                // Picks the proof with the larger utilization. A tie goes to anchorProofMax1
                // (N_sc). For example, Nsa.Beta 0.8 against Nsc.Beta 0.6 picks anchorProofMax2.
                ITensionAnchorProofICC tensionAnchorProofICC = anchorProofMax2.Nsa.Beta > anchorProofMax1.Nsc.Beta ? anchorProofMax2 : anchorProofMax1;
                // Uses the same comparison as the line above, so the printed 1-based anchor number
                // always matches the chosen proof. In the example above it is N_sa.Index + 1.
                int anchorIndex = anchorProofMax2.Nsa.Beta > anchorProofMax1.Nsc.Beta ? proof.N_sa.Index + 1 : proof.N_sc.Index + 1;
                // Load position is the x of the first point load plus the chosen proof's dx, both
                // read in _linearUnit. With x 100 and dx 150 it prints 250. This needs at least
                // one point load.
                Linear loadPosition = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(((IList<IDesignLoad>)Position.Loads.Pointloads)[0].x[_linearUnit] + tensionAnchorProofICC.dx[_linearUnit], _linearUnit);
                // Argument {4}, the anchor number, is printed right after the label, ahead of the
                // load position. The flag uses the larger of the chosen proof's two utilizations.
                PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}", ResultResource.mostUnfavourableAnchor, ResultResource.loadPosition, V("x", "chb.1"), loadPosition.ToString(_linearUnit), anchorIndex), System.Math.Max(tensionAnchorProofICC.Nsa.Beta, tensionAnchorProofICC.Nsc.Beta) < ProgramProperties.MaxStressUtilization);
                if (System.Math.Max(tensionAnchorProofICC.Nsa.Beta, tensionAnchorProofICC.Nsc.Beta) > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, System.Drawing.Color.Red);
                }
                PageFrame.Row -= 1;

                // Same placement and column layout as the lip-bending tables.
                Table table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, (double)(Single)(PageFrame.ClientBound.Width - 2f), 1, columnWidths);
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;
                table.HeaderCells[0].Content = new FormatCell($"{V("N", "sa")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell(V(Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell($"{V("N", "sc")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(V(Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 4 has an empty header, and its data cell is never assigned, so it stays
                // blank as a spacer.
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell($"{V(Phi, string.Empty)}{Dot}{V("N", "sa,sc")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(S("#179"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new FormatCell($"{V("N", "a", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new FormatCell(Beta_N.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                // Columns 0 to 3 always show both resistances and their factors: N_sa from
                // anchorProofMax2 and N_sc from anchorProofMax1.
                table.Cells[0, 0].Content = new ValueCell(anchorProofMax2.Nsa.Nsa.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(anchorProofMax2.Nsa.Phi_Nsa.ToString(m_phiFormatString), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(anchorProofMax1.Nsc.Nsc.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(anchorProofMax1.Nsc.Phi_Nsc.ToString(m_phiFormatString), PageFrame.Font);
                // Columns 5 to 8 show the smaller factored resistance. A tie goes to N_sa. For
                // example, Phi_x_Nsa 12 against Phi_x_Nsc 15 takes this branch. The sign, the
                // anchor load and the utilization then all come from that same proof.
                if (anchorProofMax2.Nsa.Phi_x_Nsa <= anchorProofMax1.Nsc.Phi_x_Nsc)
                {
                    table.Cells[0, 5].Content = new ValueCell(anchorProofMax2.Nsa.Phi_x_Nsa.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The sign compares factored resistance with anchor load, both read as numbers
                    // in _pointloadUnit.
                    table.Cells[0, 6].Content = new FormatCell(getCompareSign(anchorProofMax2.Nsa.Phi_x_Nsa[_pointloadUnit], anchorProofMax2.Na_ua[_pointloadUnit]), PageFrame.Font);
                    table.Cells[0, 7].Content = new ValueCell(anchorProofMax2.Na_ua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The utilization text is given the limit 1 as its second argument.
                    table.Cells[0, 8].Content = new FormatCell(GetStressText(anchorProofMax2.Nsa.Beta, (Double)1), PageFrame.Font);
                }
                else
                {
                    // Here N_sc governs. Its factored resistance, its sign against
                    // anchorProofMax1's anchor load, that load, and the Nsc utilization are
                    // printed.
                    table.Cells[0, 5].Content = new ValueCell(anchorProofMax1.Nsc.Phi_x_Nsc.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 6].Content = new FormatCell(getCompareSign(anchorProofMax1.Nsc.Phi_x_Nsc[_pointloadUnit], anchorProofMax1.Na_ua[_pointloadUnit]), PageFrame.Font);
                    table.Cells[0, 7].Content = new ValueCell(anchorProofMax1.Na_ua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    table.Cells[0, 8].Content = new FormatCell(GetStressText(anchorProofMax1.Nsc.Beta, (Double)1), PageFrame.Font);
                }
                table.Draw(g, this.PageFrame);
                PageFrame.Row -= 1;
            }
        }


        #endregion
        #endregion
        #endregion
        #endregion
    }
}
