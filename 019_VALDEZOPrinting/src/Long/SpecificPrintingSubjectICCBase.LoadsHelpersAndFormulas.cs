/*
 * Prints the anchor-channel verification pages for this subject: the combined shear/tension table
 * for the most loaded anchor, the load listings with optional bracket loads, tab-separated text
 * rows, and formula trees for the individual failure modes. The two tables in
 * printTableVsa_Vsc_Max read the ICC proof objects reached through
 * _calculationService.SelectedRail. Output goes to PageFrame row by row, so each block calls
 * CheckPagination before it writes. Utilization values are coloured by GetStressText against
 * ProgramProperties.MaxStressUtilization. The formula builders return nested Operation trees that
 * other code renders; they compute nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using static VALDEZO.Printing.Extensions.FormulaExtensions;
using static VALDEZO.Printing.Extensions.PageFrameExtensions;

using FentaVan.Formula;
using FentaVan.Printing.Table;

using SellaVia.Measurement;

using VALDEZO.Contracts;
using VALDEZO.Printing.TableCells;
using VALDEZO.Services;
using VALDEZO.Printing.Extensions;
using ProgramProperties = VALDEZO.Contracts.ProgramProperties;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
    {

        protected virtual void printTableVsa_Vsc_Max(Graphics g)
        {
            // The cast fails with an InvalidCastException unless the selected rail's proof
            // implements IRailProofICC.
            var iccTotalMaxAnchorProofs = ((IRailProofICC)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
            // One unit is taken off each side, matching the table's Left + 1 and Width - 2 below.
            var maxWidth = PageFrame.ClientBound.Width - 2;
            // The nine column fractions add up to exactly 1.00, so the columns fill the table
            // width; both tables share them.
            var widths = new[] { 0.12 * maxWidth, 0.16 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.10 * maxWidth, 0.15 * maxWidth, 0.02 * maxWidth, 0.12 * maxWidth, 0.09 * maxWidth };
            // Without an interaction result the method prints nothing at all.
            if (iccTotalMaxAnchorProofs.NsaNsc_VsaVsc_VsaxVscxInteraction != null)
            {

                // The interaction, V_sc and V_sa entries each point to their own anchor proof.
                // Each one is cast to IAnchorProofICC to reach its MaxProofs.
                var MaxAnchorProofInteraction = ((IAnchorProofICC)iccTotalMaxAnchorProofs.NsaNsc_VsaVsc_VsaxVscxInteraction.Proof).MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction;


                var v_sc = ((IAnchorProofICC)iccTotalMaxAnchorProofs.V_sc.Proof).MaxProofs.V_sc;
                var v_sa = ((IAnchorProofICC)iccTotalMaxAnchorProofs.V_sa.Proof).MaxProofs.V_sa;

                // The tables are printed only when the smaller shear resistance is above the
                // smaller tension resistance, compared in SI units. If the two minima are equal,
                // nothing is printed.
                if (Math.Min(MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Vsa.ValueSI, MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Vsc.ValueSI) > Math.Min(MaxAnchorProofInteraction.TensionAnchorProof.Nsa.Nsa.ValueSI, MaxAnchorProofInteraction.TensionAnchorProof.Nsc.Nsc.ValueSI))
                {

                    // Reserves five rows so the heading and the table that follows stay on one
                    // page.
                    CheckPagination(5);

                    // The anchor with the higher channel-shear beta is chosen. On a tie, v_sc is
                    // used.
                    var shearAnchorProof = v_sa.Vsa.Beta > v_sc.Vsc.Beta ? v_sa : v_sc as IShearAnchorProofICC;

                    // The same choice as the line above picks the anchor index. The +1 gives a
                    // one-based number for the printout, for example stored index 2 is printed as
                    // anchor 3.
                    var index = v_sa.Vsa.Beta > v_sc.Vsc.Beta ? iccTotalMaxAnchorProofs.V_sa.Index + 1 : iccTotalMaxAnchorProofs.V_sc.Index + 1;

                    // The load position is the first point load's x plus the anchor proof's dx,
                    // both in _linearUnit. For example, x = 100 mm and dx = 25 mm prints 125 mm.
                    // At least one point load must exist.
                    var load = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(Position.Loads.Pointloads[0].x[_linearUnit] + shearAnchorProof.dx.Value(_linearUnit), _linearUnit);

                    // The condition text is attached to the end of the heading row.
                    var pdfString = string.Format("min({0};{1})≤min({2};{3})", V("V", AnchorType.sa), V("V", AnchorType.sc), V("N", AnchorType.sa), V("N", AnchorType.sc));
                    // The placeholders are used out of order: {0} label, then {4} anchor number,
                    // {1} and {2} the position label and symbol, {3} the value and {5} the
                    // condition.
                    PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}, {5}", ResultResource.mostUnfavourableAnchor, ResultResource.loadPosition, V("x", "chb.1"), load.ToString(_linearUnit), index, pdfString), Math.Min(shearAnchorProof.Vsa.Beta, shearAnchorProof.Vsc.Beta) < ProgramProperties.MaxStressUtilization);

                    // A red note is added whenever either channel beta is above the allowed
                    // utilization, even if the other one is not.
                    if (Math.Max(shearAnchorProof.Vsa.Beta, shearAnchorProof.Vsc.Beta) > ProgramProperties.MaxStressUtilization)
                    {
                        // The note is written at the current X on the same row, in bold red
                        // through the inline markup.
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
                    }
                    // The row counter is stepped back by one before the table is placed relative
                    // to PageFrame.Current.Y.
                    PageFrame.Row -= 1;

                    // A single data row is used, with the column widths taken from the shared
                    // array.
                    var table3 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
                    // The header cells draw no frames. Each header content cell below draws only a
                    // bottom line, which acts as the rule under the headings.
                    table3.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    table3.HeaderHeight = tableRowHeight;
                    table3.RowHeight = tableRowHeight;

                    table3.HeaderCells[0].Content = new FormatCell(V("V", AnchorType.sa) + " " + this._pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[1].Content = new FormatCell(V(this.Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[2].Content = new FormatCell(V("V", AnchorType.sc) + " " + this._pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[3].Content = new FormatCell(V(this.Phi, string.Empty), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[5].Content = new FormatCell(V(this.Phi, string.Empty) + this.Dot + V("V", AnchorType.sa + "," + AnchorType.sc) + " " + this._pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[6].Content = new FormatCell(S("#179"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[7].Content = new FormatCell(V("V", "a", AnchorType.ua) + " " + this._pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The header labels alternate between resistance and phi pairs, then show the
                    // governing design value, a comparison sign, the applied shear and the shear
                    // beta. Column 4 stays blank.
                    table3.HeaderCells[8].Content = new FormatCell(Beta_V.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    // The frame is switched off for every cell of the data row so that only the
                    // header rule is visible.
                    for (int i = 0; i < table3.Colums; i++)
                    {
                        table3.Cells[0, i].IsDrawCellFrame = false;
                    }

                    // The reduced resistances are formatted in the point-load unit with the main
                    // point-load format.
                    table3.Cells[0, 0].Content = new ValueCell(MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Vsa_red.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), PageFrame.Font);
                    table3.Cells[0, 1].Content = new ValueCell(MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Phi_Vsa.ToString(m_phiFormatString), PageFrame.Font);

                    table3.Cells[0, 2].Content = new ValueCell(MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Vsc_red.ToString(this._pointloadUnit, this._mainPointloadUnitFormat, false), PageFrame.Font);
                    table3.Cells[0, 3].Content = new ValueCell(MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Phi_Vsc.ToString(m_phiFormatString), PageFrame.Font);
                    // The smaller of the two design resistances phi × V_red is shown. When they
                    // are equal, the V_sa value is printed.
                    table3.Cells[0, 5].Content = new ValueCell(MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Phi_x_Vsc_red.ValueSI < MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Phi_x_Vsa_red.ValueSI ? MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Phi_x_Vsc_red.ToString(_pointloadUnit, _mainPointloadUnitFormat, false) : MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Phi_x_Vsa_red.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The comparison sign sets the smaller design resistance, the one shown in
                    // column 5, against the applied shear.
                    table3.Cells[0, 6].Content = new FormatCell(getCompareSign(Math.Min(MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Phi_x_Vsc_red.Value(_pointloadUnit), MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Phi_x_Vsa_red.Value(_pointloadUnit)), MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Vua.Value(_pointloadUnit)), PageFrame.Font);

                    // The applied shear V_ua is read from the V_sa shear proof.
                    table3.Cells[0, 7].Content = new ValueCell(MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The larger of the two reduced betas governs. GetStressText colours it red
                    // when it is above the limit or negative.
                    table3.Cells[0, 8].Content = new FormatCell(GetStressText(Math.Max(MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Beta_Vsa_red, MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Beta_Vsc_red)), PageFrame.Font);
                    table3.Draw(g, PageFrame);

                    PageFrame.Row -= 1;



                    // The second table, for combined tension and shear, checks pagination again on
                    // its own.
                    CheckPagination(5);

                    // The load position and condition text are rebuilt from the same inputs, so
                    // the heading repeats the position and anchor number of the first table.
                    load = MeasurementBase<Linear, MeasurementUnit<Linear>>.Create(Position.Loads.Pointloads[0].x[_linearUnit] + shearAnchorProof.dx.Value(_linearUnit), _linearUnit);

                    pdfString = string.Format("min({0};{1})≤min({2};{3})", V("V", AnchorType.sa), V("V", AnchorType.sc), V("N", AnchorType.sa), V("N", AnchorType.sc));
                    // This heading differs from the first one only in its leading label.
                    PageFrame.OutTextRowf(g, string.Format("{0}: {4}, {1} {2} = {3}, {5}", ResultResource.CombinedLoading, ResultResource.loadPosition, V("x", "chb.1"), load.ToString(_linearUnit), index, pdfString), Math.Min(shearAnchorProof.Vsa.Beta, shearAnchorProof.Vsc.Beta) < ProgramProperties.MaxStressUtilization);

                    // The failure note depends on the same shear betas as in the first table.
                    if (Math.Max(shearAnchorProof.Vsa.Beta, shearAnchorProof.Vsc.Beta) > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
                    }
                    PageFrame.Row -= 1;

                    // A new table is created in the same way at the updated position, reusing the
                    // table3 variable.
                    table3 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
                    table3.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    table3.HeaderHeight = tableRowHeight;
                    table3.RowHeight = tableRowHeight;

                    // Each header pairs an applied load with its beta, then lists the exponent,
                    // the interaction formula, the comparison sign, the limit and the result.
                    table3.HeaderCells[0].Content = new FormatCell(V("N", "a", AnchorType.ua) + " " + this._pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[1].Content = new FormatCell(V(S("b"), "N") + " = " + V("N", "a", AnchorType.ua) + "/" + V(Phi + "N", AnchorType.sa + "," + AnchorType.sc), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[2].Content = new FormatCell(V("V", "a", AnchorType.ua) + " " + this._pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[3].Content = new FormatCell(V(S("b"), "V") + " = " + V("V", "a", AnchorType.ua) + "/" + V(this.Phi + "V", AnchorType.sa + "," + AnchorType.sc), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[4].Content = new FormatCell(S("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The header shows β_NV as the sum of β_N and β_V, each raised to the power a.
                    table3.HeaderCells[5].Content = new FormatCell(Beta_NV.ToPrintableString() + "=" + Beta_N.ToPrintableString() + TS("a") + "+" + Beta_V.ToPrintableString() + TS("a"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The header prints the configured limit with one decimal.
                    table3.HeaderCells[7].Content = new FormatCell(ProgramProperties.MaxStressUtilization.ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    table3.HeaderCells[8].Content = new FormatCell(Beta_NV.ToPrintableString(), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    for (int i = 0; i < table3.Colums; i++)
                    {
                        table3.Cells[0, i].IsDrawCellFrame = false;
                    }

                    // N_ua is read from the N_sc tension proof.
                    table3.Cells[0, 0].Content = new ValueCell(MaxAnchorProofInteraction.TensionAnchorProof.Nsc.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The tension beta shown is the larger of the steel and channel betas.
                    var beta = Math.Max(MaxAnchorProofInteraction.TensionAnchorProof.Nsa.Beta, MaxAnchorProofInteraction.TensionAnchorProof.Nsc.Beta);
                    table3.Cells[0, 1].Content = new ValueCell(beta.ToString(m_betaFormatString), PageFrame.Font);
                    // V_ua is read here from the V_sc shear proof.
                    table3.Cells[0, 2].Content = new ValueCell(MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                    // The beta variable is reused for the larger reduced shear beta.
                    beta = Math.Max(MaxAnchorProofInteraction.ShearAnchorProof.Vsa.Beta_Vsa_red, MaxAnchorProofInteraction.ShearAnchorProof.Vsc.Beta_Vsc_red);
                    table3.Cells[0, 3].Content = new FormatCell(beta.ToString(m_betaFormatString), PageFrame.Font);
                    // The exponent is printed with no decimal places, so 1.5 would appear as 2.
                    table3.Cells[0, 4].Content = new FormatCell(MaxAnchorProofInteraction.AlphaExponent_NV2.ToString("0"), PageFrame.Font);
                    // β_NV2 is taken ready-made from the interaction proof and is not recalculated
                    // here.
                    table3.Cells[0, 5].Content = new FormatCell(MaxAnchorProofInteraction.Beta_NV2.ToString(m_betaFormatString), PageFrame.Font);
                    // The sign compares the interaction result with the configured limit.
                    table3.Cells[0, 6].Content = new FormatCell(getCompareSign(MaxAnchorProofInteraction.Beta_NV2, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                    // This cell prints a fixed 1.0 and does not use
                    // ProgramProperties.MaxStressUtilization.
                    table3.Cells[0, 7].Content = new FormatCell(1.0.ToString("0.0"), PageFrame.Font);
                    // The colour is set against the default limit from GetStressText.
                    table3.Cells[0, 8].Content = new FormatCell(GetStressText(MaxAnchorProofInteraction.Beta_NV2), PageFrame.Font);
                    


                    table3.Draw(g, PageFrame);
                    PageFrame.Row -= 1;
                }



            }
        }
        /// <summary>
        /// Prints the adjusting zone first, then bracket loads when a bracket type is set, and ends
        /// with the general load listing, which is always printed.
        /// </summary>
        protected virtual void printLoads(Graphics g, int page)
        {
            // Blank rows put space around the adjusting-zone block.
            PageFrame.OutTextRow(false);
            Loads.printAdjustingZone(g);
            PageFrame.OutTextRow(false);

            if (Position.Common.BracketType != EFixture.None)
            {
                // The bracket table is built first so that its row count is known before
                // pagination is checked.
                var bhLoadTable = new BracketLoadTable(this.Position.Brackets, MeasurementService, PageFrame.ClientBound.Width);
                // Reserves the table rows plus two more for the caption, so the caption and the
                // table are not split across pages.
                CheckPagination(bhLoadTable.Rows + 2);
                PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoads));
                bhLoadTable.print(PageFrame, g, page);
                CheckPagination(5);
                // This caption has no content of its own. It introduces the listing that
                // Loads.print writes next.
                PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoadsToScrewLoads));
            }

            Loads.print(g, page);
        }

        /// <summary>
        /// Joins the entries into one text row with inline tab markup, then calls
        /// PageFrame.LineRow. For example, ["a","b","c"] with tabs [10,20] gives
        /// "a&lt;/Tab/10/&gt;b&lt;/Tab/20/&gt;c".
        /// </summary>
        void PrintDescriptionLine(Graphics g, List<string> descriptionList, double[] tabs = null)
        {
            // Without tabs, the shared _tabs array is used. It must hold at least Count - 1 stops,
            // or tabs[i - 1] throws.
            tabs = tabs ?? _tabs;
            // A null or empty list prints nothing, and no line row is added either.
            if (descriptionList != null && descriptionList.Count > 0)
            {
                var builder = new StringBuilder(descriptionList[0]);
                for (int i = 1; i < descriptionList.Count; i++)
                {
                    // Entry i is placed at tab stop i - 1, because the first entry starts at the
                    // left margin.
                    builder.Append(string.Format("</Tab/{0}/>{1}", tabs[i - 1], descriptionList[i]));
                }
                PageFrame.OutTextRowf(g, builder.ToString());
                PageFrame.LineRow(g);
            }
        }

        /// <summary>
        /// Works like PrintDescriptionLine but does not add the line row afterwards.
        /// </summary>
        void PrintValueLine(Graphics g, List<string> valueList, double[] tabs = null)
        {
            tabs = tabs ?? _tabs;
            // A null or empty list writes no row.
            if (valueList != null && valueList.Count > 0)
            {
                var builder = new StringBuilder(valueList[0]);
                for (int i = 1; i < valueList.Count; i++)
                {
                    // The tab positions are formatted with string.Format under the current
                    // culture.
                    builder.Append(string.Format("</Tab/{0}/>{1}", tabs[i - 1], valueList[i]));
                }
                PageFrame.OutTextRowf(g, builder.ToString());
            }
        }
        /// <summary>
        /// Converts an edge-failure type into its resource label. Values not covered by a case
        /// return an empty string.
        /// </summary>
        protected string getString(EConcreteEdgeFailureType value)
        {
            switch (value)
            {
                case EConcreteEdgeFailureType.CalculatedReinforcement:
                    return GeneralResource.Verification;
                case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    return ResultResource.StraightEdgeICC;
                case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                    return ResultResource.NoEdgeReinforcement;
                case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    return ResultResource.StirrupsICC;
            }
            return string.Empty;
        }
        /// <summary>
        /// Only normal and compact have labels. Any other value falls through to an empty string.
        /// </summary>
        protected string getString(EEdgeReinforcementType value)
        {
            switch (value)
            {
                case EEdgeReinforcementType.normal:
                    return ResultResource.NoDenseReinforcement;
                case EEdgeReinforcementType.compact:
                    return ResultResource.DenseReinforcement;
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Periodic and Continuous have labels. Any other value gives an empty string.
        /// </summary>
        protected string getString(EInspectionInterval value)
        {
            switch (value)
            {
                case EInspectionInterval.Periodic:
                    return ResultResource.Periodic;
                case EInspectionInterval.Continuous:
                    return ResultResource.Continous;
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Passes the text and colour name to m_formatProvider.Color, which produces the coloured
        /// text.
        /// </summary>
        protected string C(string v, string c) => m_formatProvider.Color(v, c);
        /// <summary>
        /// Shows the value with two decimals and colours it by the unrounded value. Red is used
        /// when it is above maxStress (the configured limit when null) or below zero. For example,
        /// 1.004 with a limit of 1.0 prints "1.00" in red.
        /// </summary>
        protected string GetStressText(double stress, double? maxStress = null) => C(stress.ToString("0.00"), stress > (maxStress ?? ProgramProperties.MaxStressUtilization) | stress < 0 ? "Red" : "Black");

        /// <summary>
        /// This subject prints no quality marks; the override is left empty.
        /// </summary>
        protected override void PrintQualityMarks(Graphics g, int page, IRail rail) { }

        /// <summary>
        /// Returns N_pn = Ψ_cp ⋅ N_p
        /// </summary>
        protected IOperand GetPullOutFailureFormula()
        {
            // The tree has one level: the left side is N_pn and the right side is a single product
            // node.
            return new Operation()
            {
                Operand1 = N_pn,
                Operator = "=",
                Operand2 = new Operation()
                {
                    Operand1 = Psi_cp,
                    Operator = this.Dot,
                    Operand2 = N_p,
                }
            };
        }
        /// <summary>
        /// Returns N_cb = N_b ⋅ Ψ_sN ⋅ Ψ_ed,N ⋅ Ψ_co,N ⋅ Ψ_c,N ⋅ Ψ_c,p,N
        /// </summary>
        protected IOperand GetConcreteConeFailureFormula()
        {
            // The product is nested to the right, so the tree reads N_b ⋅ (Ψ_sN ⋅ (Ψ_edN ⋅ (Ψ_coN
            // ⋅ (Ψ_cN ⋅ Ψ_cpN)))). A factor is added by wrapping the innermost Operand2 in a new
            // Operation.
            return new Operation()
            {
                Operand1 = N_cb,
                Operator = "=",
                Operand2 = new Operation()
                {
                    Operand1 = N_b,
                    Operator = this.Dot,
                    Operand2 = new Operation()
                    {
                        Operand1 = Psi_sN,
                        Operator = this.Dot,
                        Operand2 = new Operation()
                        {
                            Operand1 = Psi_edN,
                            Operator = this.Dot,
                            Operand2 = new Operation()
                            {
                                Operand1 = Psi_coN,
                                Operator = this.Dot,
                                Operand2 = new Operation()
                                {
                                    Operand1 = Psi_cN,
                                    Operator = this.Dot,
                                    Operand2 = Psi_cpN,
                                }
                            }
                        }
                    }
                },
            };
        }
        /// <summary>
        /// Returns N_sb = N_0;sb ⋅ Ψ_s,N;b ⋅ Ψ_g,Nb ⋅ Ψ_co,Nb ⋅ Ψ_h,Nb ⋅ Ψ_c,Nb
        /// </summary>
        protected IOperand GetConcreteBlowoutFormula()
        {
            // The nesting is the same right-nested product as the concrete cone formula, with
            // N0_sb first and Psi_cNb as the innermost factor.
            return new Operation()
            {
                Operand1 = N_sb,
                Operator = "=",
                Operand2 = new Operation()
                {
                    Operand1 = N0_sb,
                    Operator = this.Dot,
                    Operand2 = new Operation()
                    {
                        Operand1 = Psi_sNb,
                        Operator = this.Dot,
                        Operand2 = new Operation()
                        {
                            Operand1 = Psi_gNb,
                            Operator = this.Dot,
                            Operand2 = new Operation()
                            {
                                Operand1 = Psi_coNb,
                                Operator = this.Dot,
                                Operand2 = new Operation()
                                {
                                    Operand1 = Psi_hNb,
                                    Operator = this.Dot,
                                    Operand2 = Psi_cNb,
                                }
                            }
                        }
                    }
                }
            };
        }
        /// <summary>
        /// Returns k_(cp ) ⋅ N_cb
        /// </summary>
        /// <param name="y">true if return the formula as Vcp,y else false</param>
        protected virtual IOperand GetConcretePryOutFailureFormula(bool y = false, bool x = false)
        {
            // The y flag is checked first, so when both flags are true the V_cp_y form is
            // returned.
            if (y)
            {
                return new Operation()
                {
                    Operand1 = V_cp_y,
                    Operator = "=",
                    Operand2 = new Operation()
                    {
                        Operand1 = k_cp,
                        Operator = this.Dot,
                        Operand2 = N_cb,
                    }
                };
            }
            else if (x)
            {
                // The x form differs only in its left side, V_cp_x. The right side is always k_cp
                // ⋅ N_cb.
                return new Operation()
                {
                    Operand1 = V_cp_x,
                    Operator = "=",
                    Operand2 = new Operation()
                    {
                        Operand1 = k_cp,
                        Operator = this.Dot,
                        Operand2 = N_cb,
                    }
                };
            }
            // When neither flag is set, the left side is taken from m_proofProvider.Vcp, so
            // derived classes can change it there.
            return new Operation()
            {
                Operand1 = m_proofProvider.Vcp,
                Operator = "=",
                Operand2 = new Operation()
                {
                    Operand1 = k_cp,
                    Operator = this.Dot,
                    Operand2 = N_cb,
                }
            };
        }
    }
}
