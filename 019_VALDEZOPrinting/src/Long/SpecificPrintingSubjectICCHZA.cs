/*
 * Prints the detailed result pages for one bolt-and-channel design variant. It covers the screw
 * checks, the channel lip checks, the anchor-to-channel connection and the concrete failure modes.
 * The table methods share a pattern: fetch the governing proof from `_calculationService`, write a
 * heading naming the worst screw or anchor, add a red line when utilisation exceeds
 * `ProgramProperties.MaxStressUtilization`, then draw a one-row `Table`. All output moves the
 * shared `PageFrame` cursor (`Row`, `Current`), so the order of writes fixes the layout.
 * `PrintConcrete` runs the concrete sections in a fixed sequence, and each section skips itself
 * when its proof is missing.
 */
namespace VALDEZO.Printing.Long
{
    using System;
    using System.Drawing;
    using System.Linq;

    using FentaVan.Formula;
    using FentaVan.Printing.Table;

    using SellaVia.Measurement;

    using VALDEZO.Contracts;
    using VALDEZO.Printing.TableCells;

    using static VALDEZO.Printing.Extensions.FormulaExtensions;
    using static VALDEZO.Printing.Resources.ResultResource;

    /// <summary>
    /// Specialises `SpecificPrintingSubjectICCBase` by overriding its print hooks. It also adds
    /// three protected section printers: `PrintConcretePryOut_X_Failure`,
    /// `PrintConcreteEdge_X_Failure` and `PrintConcreteEdge90_X_Failure`. These are not overrides
    /// and run only because `PrintConcrete` here calls them. Every method reads state owned by the
    /// base: `PageFrame`, `Position`, `_calculationService`, the unit fields and the format
    /// strings. The class itself holds no fields.
    /// </summary>
    internal class SpecificPrintingSubjectICCHZA : SpecificPrintingSubjectICCBase
    {
        #region Constructors
        /// <summary>
        /// Passes the service provider, page frame and print options unchanged to the base
        /// constructor. No state of its own is set up, so everything the print methods read must
        /// already be available through the base after this call.
        /// </summary>
        public SpecificPrintingSubjectICCHZA(IServiceProvider serviceContainer, SellaVia.PageFrame pageFrame, IPrintOption printOptions) : base(serviceContainer, pageFrame, printOptions)
        {

        }

        #endregion Constructors

        #region
        /// <summary>
        /// Builds one text row and hands it to `PageFrame.OutTextRowf`. It starts with the
        /// `DesignMethod` label, then an inline tab marker built from the `tab` argument, then
        /// fixed design-basis text. With `tab` = 40, the marker part reads `&lt;/TAB/40/&gt;`. The
        /// caller's tab value is what aligns the fixed text with other rows.
        /// </summary>
        protected override void printDesignMethod(Graphics g, Int32 tab)
        {
            String m_value = $"{DesignMethod}</TAB/{tab}/>";
            m_value += "ESR - 4016 and ACI 318-14";
            PageFrame.OutTextRowf(g, m_value);
        }

        /// <summary>
        /// Prints the screw tension check for the selected bolt: a bold heading, a line naming the
        /// governing screw, and a one-row, nine-column table. `SelectedBoltProof` only decides
        /// whether anything is printed at all. The proof whose numbers appear in the table is
        /// looked up again from the load case with the highest Nss utilisation.
        /// </summary>
        protected override void printTableNss(Graphics g)
        {
            // `BoltProofTotal` is read through an `as` cast to `IBoltProofTotalICC`. Its
            // `SelectedBoltProof`, `GetMaxBeta_Nss_BoltIndex` and `BoltProofsPerLoad` members
            // drive the rest of the method.
            IBoltProofTotalICC m_boltProof = _calculationService.BoltProofTotal as IBoltProofTotalICC;
            IBoltProofICC m_maxProof = m_boltProof.SelectedBoltProof;

            // When the selected bolt has no proof, the method writes nothing. No heading, no blank
            // row and no row adjustment happen, so the following section starts at the current
            // position.
            if (m_maxProof != null)
            {
                Int32 m_maxIndex;

                // Column widths are fractions of the client width less 2. The table is later
                // placed at `Left + 1` with width `Width - 2`, leaving one unit on each side. With
                // a client width of 182, `m_width` is 180: the first column is 21.6 and the narrow
                // comparison column (0.02) is 3.6. The nine fractions sum to 1.00.
                Double m_width = PageFrame.ClientBound.Width - 2;
                double[] m_tabs = new double[9] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };
                // `CheckPagination` is called with 12 before the heading is written, so the
                // heading and the table below it are checked together.
                CheckPagination(12);

                PageFrame.OutTextRowf(g, B(SpecialScrew));
                IBolt m_selectedBolt = _calculationService.SelectedBolt;
                // Asks the bolt proof total which load case gives the highest Nss utilisation for
                // the selected bolt. The zero-based index serves two purposes: it picks the proof
                // below, and, plus one, it is the screw number printed in the next line.
                m_maxIndex = m_boltProof.GetMaxBeta_Nss_BoltIndex(m_selectedBolt);
                // Replaces the proof used as the gate above with the proof of the governing load
                // case. Every value in the table comes from this object, so changing the index
                // lookup changes all printed numbers together.
                m_maxProof = m_boltProof.BoltProofsPerLoad[m_maxIndex].GetBoltProof(m_selectedBolt);

                // The last argument is the pass flag for this row: true only when `BetaN_ss` is
                // strictly below the limit. Index 0 is printed as screw 1. A value exactly equal
                // to the limit passes false here and also skips the red line below, which needs
                // strictly greater.
                PageFrame.OutTextRowf(g, $"{maxScrewTensionLoad}: {Screw} {m_maxIndex + 1}", m_maxProof.BetaN_ss < ProgramProperties.MaxStressUtilization);
                if (m_maxProof.BetaN_ss > ProgramProperties.MaxStressUtilization)
                {
                    // Writes the failure note at the current X and row with the red colour and
                    // bold markup. It is written at `PageFrame.Current.X` and `PageFrame.Row`
                    // rather than as a fresh row.
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
                }

                // `Row` is decremented once before the table and once after drawing. The table's
                // top is taken from `Current.Y - 1.5`. The same two steps recur in the other table
                // methods, so changing them here alone would offset only this table.
                PageFrame.Row -= 1;
                // The table has one data row and uses the nine column widths computed above. Its
                // left edge and width mirror the one-unit margin used when the widths were
                // derived.
                Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                // `ToList` copies the header cells so `ForEach` can switch off every cell frame.
                // Each header is then given content with `FrameCell = EFrameCell.bottom`, so
                // headers carry only a bottom frame.
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                // Header and data rows share `tableRowHeight` from the base, keeping these tables
                // the same height as the others in the report.
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;

                // Headers pair with data cells by column index. Columns 2 and 3 get empty headers
                // and no data, and columns 4 and 7 both show the `N_ua` value. The header of
                // column 6 sits over the cell that holds `getCompareSign`'s result.
                table.HeaderCells[0].Content = new FormatCell($"{V("N", "ss")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell($"{V("N", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}{Dot}{V("N", "ss")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell($"{S("#179")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new FormatCell($"{V("N", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new FormatCell($"{Beta_N.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Switches off the frame of every data cell in row 0, using `table.Colums` so the
                // loop follows the column count given by `m_tabs`.
                for (Int32 i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                // Only columns 0, 1, 4, 5, 6, 7 and 8 are filled. Columns 2 and 3 stay empty under
                // their blank headers. Loads are formatted in `_pointloadUnit` with
                // `_mainPointloadUnitFormat`; `Phi_Nss` uses `m_phiFormatString`.
                table.Cells[0, 0].Content = new ValueCell(m_maxProof.Nss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(m_maxProof.Phi_Nss.ToString(m_phiFormatString), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(m_maxProof.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(m_maxProof.Phi_x_Nss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The comparison sign is chosen from the two plain numbers in the same unit:
                // design resistance Phi·Nss first, demand Nua second. For example, 12.5 and 8.0
                // are passed in that order.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(m_maxProof.Phi_x_Nss.Value(_pointloadUnit), m_maxProof.Nua.Value(_pointloadUnit)), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell(m_maxProof.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // `GetStressText` turns the utilisation `BetaN_ss` into the text of the last
                // column. This is the same value that set the pass flag and the red line above.
                table.Cells[0, 8].Content = new FormatCell(GetStressText(m_maxProof.BetaN_ss), PageFrame.Font);

                table.Draw(g, PageFrame);

                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Prints the screw shear check in the same nine-column layout as `printTableNss`. The
        /// governing load case comes from `GetMaxBeta_Vss_BoltIndex`. Unlike the tension table, no
        /// `CheckPagination` call and no bold heading precede it. It adds a text row giving the
        /// formula for the resultant shear and a blank row before the table.
        /// </summary>
        protected override void printTableVss(Graphics g)
        {
            IBoltProofTotalICC m_boltProof = _calculationService.BoltProofTotal as IBoltProofTotalICC;
            IBoltProofICC m_maxProof = m_boltProof.SelectedBoltProof;

            if (m_maxProof != null)
            {
                Int32 m_maxIndex;

                Double m_width = PageFrame.ClientBound.Width - 2;
                double[] m_tabs = new double[9] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };

                IBolt m_selectedBolt = _calculationService.SelectedBolt;
                // Index of the load case with the highest Vss utilisation for the selected bolt.
                // It picks the proof shown and, plus one, the screw number in the heading line.
                m_maxIndex = m_boltProof.GetMaxBeta_Vss_BoltIndex(m_selectedBolt);
                m_maxProof = m_boltProof.BoltProofsPerLoad[m_maxIndex].GetBoltProof(m_selectedBolt);

                // Pass flag is true only when `BetaV_ss` is strictly below the limit. The red line
                // below needs strictly greater, so a value equal to the limit gets neither.
                PageFrame.OutTextRowf(g, $"{MaximumShearLoadWithoutLeverArmBolt}: {Screw} {m_maxIndex + 1}", m_maxProof.BetaV_ss < ProgramProperties.MaxStressUtilization);
                if (m_maxProof.BetaV_ss > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
                }
                // Prints the resultant as the root (index 2) of the sum of the squared y and x
                // components. This row is text only: with components 3 and 4 the formula describes
                // 5, but the number in column 4 comes from `Vbua` and is not computed here.
                PageFrame.OutTextRowf(g, $"{V("V", "b", "ua")} = {R($"({V("V", "b", "ua,x")}){T("2")} + ({V("V", "b", "ua,y")}){T("2")}",2)}");
                // Writes an empty row between the formula line and the table.
                PageFrame.OutTextRow(false);
                PageFrame.Row -= 1;
                Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;

                table.HeaderCells[0].Content = new FormatCell($"{V("V", "ss")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Here columns 2 and 3 carry the y and x components of the demand, and column 4
                // their resultant. Columns 5 to 8 repeat the resistance, comparison, demand and
                // utilisation pattern of the tension table.
                table.HeaderCells[2].Content = new FormatCell($"{V("V", "b", "ua,y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell($"{V("V", "b", "ua,x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell($"{V("V", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}{Dot}{V("V", "ss")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell($"{S("#179")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new FormatCell($"{V("V", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new FormatCell($"{Beta_V.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (Int32 i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                // All nine columns are filled. Cell 2 takes `Vua` and cell 3 `Vua_x` under the y
                // and x headers. Cells 4 and 7 both show `Vbua`, the value the comparison in
                // column 6 is made against.
                table.Cells[0, 0].Content = new ValueCell(m_maxProof.Vss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(m_maxProof.Phi_Vss.ToString(m_phiFormatString), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(m_maxProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(m_maxProof.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(m_maxProof.Vbua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(m_maxProof.Phi_x_Vss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Sign chosen from Phi·Vss against `Vbua` in `_pointloadUnit`, in that order.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(m_maxProof.Phi_x_Vss.Value(_pointloadUnit),m_maxProof.Vbua.Value(_pointloadUnit)), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell(m_maxProof.Vbua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 8].Content = new FormatCell(GetStressText(m_maxProof.BetaV_ss), PageFrame.Font);

                table.Draw(g, PageFrame);

                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Prints the combined tension-and-shear check for the selected bolt in a ten-column table.
        /// The governing load case comes from `GetMaxBeta_Nss_Vss_Interaction_BoltIndex`. The row
        /// lists the tension utilisation, the two shear components, the shear utilisation, the
        /// exponent and the interaction result. The limit 1.0 is printed twice, as a header and in
        /// the row.
        /// </summary>
        protected override void printTableNssVss(Graphics g)
        {
            IBoltProofTotalICC m_boltProof = _calculationService.BoltProofTotal as IBoltProofTotalICC;
            IBoltProofICC m_maxProof = m_boltProof.SelectedBoltProof;

            if (m_maxProof != null)
            {
                Int32 m_maxIndex;

                Double m_width = PageFrame.ClientBound.Width - 2;
                // Ten width fractions, one more column than the single-check tables, all taken
                // from the same `m_width`.
                double[] m_tabs = new double[10] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,0.12* m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };

                IBolt m_selectedBolt = _calculationService.SelectedBolt;
                // Index of the load case with the highest tension-shear interaction for the
                // selected bolt. It selects both the proof and the printed screw number.
                m_maxIndex = m_boltProof.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(m_selectedBolt);
                m_maxProof = m_boltProof.BoltProofsPerLoad[m_maxIndex].GetBoltProof(m_selectedBolt);

                // Here `CheckPagination(5)` runs after the index lookup and just before the
                // heading line. This section has no bold title of its own.
                CheckPagination(5);
                PageFrame.OutTextRowf(g, $"{ToTitleCase(Combined)} {Loads}, {mostUnfavourableScrew}: {m_maxIndex + 1}", m_maxProof.BetaNss2_BetaVss2 < ProgramProperties.MaxStressUtilization);
                if (m_maxProof.BetaNss2_BetaVss2 > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
                }

                PageFrame.Row -= 1;
                Table table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                table.HeaderHeight = tableRowHeight;
                table.RowHeight = tableRowHeight;

                table.HeaderCells[0].Content = new FormatCell($"{V("N", "b", "ua")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The header spells out how `BetaN` is defined: demand `N_ua` over Phi·Nss. The
                // value under it is `BetaN_ss`, formatted with `m_betaFormatString`.
                table.HeaderCells[1].Content = new FormatCell($"{Beta_N.ToPrintableString()}={V("N", "b", "ua")}/{V(Phi)}{V("N", "ss")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                table.HeaderCells[2].Content = new FormatCell($"{V("V", "b", "ua,y")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell($"{V("V", "b", "ua,x")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell($"{Beta_V.ToPrintableString()}={V("V", "b", "ua")}/{V(Phi)}{V("V", "ss")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                table.HeaderCells[5].Content = new FormatCell($"{S("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The header gives the interaction as `BetaN` to the power a plus `BetaV` to the
                // power a, with a fixed to 2 in the row. For example, 0.6 and 0.5 would give 0.36
                // + 0.25 = 0.61 in that form. The printed number itself is `BetaNss2_BetaVss2`
                // from the proof, not computed here.
                table.HeaderCells[6].Content = new FormatCell($"{Beta_NV.ToPrintableString()}={Beta_N.ToPrintableString()}{TS("a")}+{Beta_V.ToPrintableString()}{TS("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                table.HeaderCells[7].Content = new FormatCell($"{S("#163")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Fixed limit 1.0, formatted with "0.0", so it prints as "1.0".
                table.HeaderCells[8].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[9].Content = new FormatCell($"{Beta_NV.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (Int32 i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(m_maxProof.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(m_maxProof.BetaN_ss.ToString(m_betaFormatString), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(m_maxProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(m_maxProof.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(m_maxProof.BetaV_ss.ToString(m_betaFormatString), PageFrame.Font);
                // The exponent column is a fixed text "2", matching the square in the header
                // above.
                table.Cells[0, 5].Content = new FormatCell("2", PageFrame.Font);
                // When `Phi_x_VssM` is null the interaction value is printed. When it holds a
                // value, columns 6 and 9 show "N/A" and the comparison column shows "-". So the
                // interaction is only reported for proofs without that moment term.
                table.Cells[0, 6].Content = new FormatCell(m_maxProof.Phi_x_VssM == null ? GetStressText(m_maxProof.BetaNss2_BetaVss2) : "N/A", PageFrame.Font);
                // Compares the interaction value with 1, in that order. This uses the limit
                // directly, not `ProgramProperties.MaxStressUtilization` as the heading flag does.
                table.Cells[0, 7].Content = new FormatCell(m_maxProof.Phi_x_VssM == null ? getCompareSign(m_maxProof.BetaNss2_BetaVss2, 1) : "-", PageFrame.Font);
                table.Cells[0, 8].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font);
                table.Cells[0, 9].Content = new FormatCell(m_maxProof.Phi_x_VssM == null ? GetStressText(m_maxProof.BetaNss2_BetaVss2) : "N/A", PageFrame.Font);

                table.Draw(g, PageFrame);

                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Delegates to the base only when the bolt is a stand-off fixing and its lever arm, read
        /// in `_linearUnit`, is above zero. For a lever arm of 0, or any non-stand-off bolt, the
        /// section prints nothing.
        /// </summary>
        protected override void printTableM0ss(Graphics g)
        {
            if (Position.Bolt.IsStandOffFixing && Position.Bolt.LeverArm[_linearUnit] > 0)
            {
                base.printTableM0ss(g);
            }
        }

        /// <summary>
        /// Prints the channel-lip tension check for the selected bolt's diameter.
        /// `GetProofOfDiameter` yields a list of per-screw proofs, and the local called `table` is
        /// that list, not the drawn table, which is `m_table`. The governing entry is found by
        /// `GetMaxBeta_Nsl_BoltIndex` with the same diameter.
        /// </summary>
        protected override void printTableNsl(Graphics g)
        {
            // Reaches the lip proof total through the selected rail's proof, seen as
            // `IRailProofICC`. `LocalFlexureOfLipsProofTotal` is then cast with `as` to the ICC
            // form. The next three lip methods fetch their data the same way.
            ILocalFlexureOfLipsProofTotalICC m_lipsProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().LocalFlexureOfLipsProofTotal as ILocalFlexureOfLipsProofTotalICC;
            var table = m_lipsProof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            Double m_width = PageFrame.ClientBound.Width - 2;
            double[] m_tabs = new double[9] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };
            // With an empty proof list the whole section, including its blank row and heading, is
            // skipped.
            if (table.Count > 0)
            {
                // An empty row is written before `CheckPagination(12)`, and then the bold heading
                // naming the anchor channel and its lips.
                PageFrame.OutTextRow(false);
                CheckPagination(12);
                PageFrame.OutTextRowf(g, B($"{AnchorChannel}, {ChannelLips}"));
                // Zero-based index into the proof list for this diameter. It selects `maxProof`
                // and, plus one, is printed as the screw number.
                var index = m_lipsProof.GetMaxBeta_Nsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                var maxProof = table[index];
                // Pass flag true only when `BetaNsl` is strictly below the limit. The red channel
                // note below needs strictly greater.
                PageFrame.OutTextRowf(g, $"{maxScrewTensionLoad}: {Screw} {index + 1}", maxProof.BetaNsl < ProgramProperties.MaxStressUtilization);
                if (maxProof.BetaNsl > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.Row -= 1;
                Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                m_table.HeaderHeight = tableRowHeight;
                m_table.RowHeight = tableRowHeight;

                // The empty middle argument to `V` leaves that slot blank while "sl" fills the
                // third, matching how the lip symbols are written in this method.
                m_table.HeaderCells[0].Content = new FormatCell($"{V("N", "", "sl")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[2].Content = new FormatCell($"{V(Psi, "sl")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[3].Content = new ValueCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[4].Content = new FormatCell($"{V(Psi, "sl")}{Dot}{V("N", "sl")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 5 is the design resistance: Phi applied to the reduced resistance Psi·Nsl
                // shown in column 4. Column 3 has an empty header and stays empty.
                m_table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}({V(Psi, "sl")}{Dot}{V("N", "sl")}) {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[6].Content = new FormatCell($"{S("#163")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[7].Content = new FormatCell($"{V("N", "b", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[8].Content = new FormatCell($"{Beta_N.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (Int32 i = 0; i < m_table.Colums; i++)
                {
                    m_table.Cells[0, i].IsDrawCellFrame = false;
                }

                // Columns 0, 1, 2, 4, 5, 6, 7 and 8 are filled; column 3 has no content. Psi uses
                // `m_psiFormatString` and Phi uses `m_phiFormatString`.
                m_table.Cells[0, 0].Content = new ValueCell(maxProof.Nsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 1].Content = new ValueCell(maxProof.Phi_Nsl.ToString(m_phiFormatString), PageFrame.Font);
                m_table.Cells[0, 2].Content = new ValueCell(maxProof.Psi_Nsl.ToString(m_psiFormatString), PageFrame.Font);
                m_table.Cells[0, 4].Content = new ValueCell(maxProof.Psi_x_Nsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 5].Content = new ValueCell(maxProof.Phi_x_Psi_x_Nsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Sign chosen from Phi·Psi·Nsl against `Nua`, both read in `_pointloadUnit`.
                m_table.Cells[0, 6].Content = new FormatCell(getCompareSign(maxProof.Phi_x_Psi_x_Nsl.Value(_pointloadUnit), maxProof.Nua.Value(_pointloadUnit)), PageFrame.Font);
                m_table.Cells[0, 7].Content = new ValueCell(maxProof.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 8].Content = new FormatCell(GetStressText(maxProof.BetaNsl), PageFrame.Font);

                m_table.Draw(g, PageFrame);

                PageFrame.Row -= 1;
            }

        }

        /// <summary>
        /// Prints the lip interaction of tension with both shear directions in an eleven-column
        /// table. It is printed only when the list for the bolt diameter is not empty and the
        /// governing screw's Nsl and Vsl differ by at least 0.001 in SI units. The governing screw
        /// comes from `GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex`.
        /// </summary>
        protected override void printTableNslVsl_V1(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC m_lipsProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().LocalFlexureOfLipsProofTotal as ILocalFlexureOfLipsProofTotalICC;
            var table = m_lipsProof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            Double m_width = PageFrame.ClientBound.Width - 2;
            double[] m_tabs = new double[11] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width, 0.08 * m_width,
                                                            0.08 * m_width, 0.03 * m_width, 0.20 * m_width, 0.02 * m_width,
                                                        0.08 * m_width, 0.09 * m_width };

            if (table.Count > 0)
            {
                // The same interaction index that `printTableMuFlex` uses. Both sections therefore
                // report the same screw whenever both print.
                var index = m_lipsProof.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                var maxProof = table[index];
                // Skips the section when the two SI values are within 0.001 of each other. For
                // example, 10.0000 and 10.0005 differ by 0.0005 and print nothing, while 10.000
                // and 12.000 print the table. The check reads `ValueSI`, so it does not depend on
                // the display unit.
                if (Math.Abs(maxProof.Nsl.ValueSI - maxProof.Vsl.ValueSI) >= 0.001)
                {
                    CheckPagination(5);
                    // Pass flag uses `BetaNV1` strictly below the limit. The red note below
                    // appears only when it is strictly above.
                    PageFrame.OutTextRowf(g, $"{ToTitleCase(Combined)} {Loads}, {mostUnfavourableScrew}: {index + 1}", maxProof.BetaNV1 < ProgramProperties.MaxStressUtilization);
                    if (maxProof.BetaNV1 > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }
                    PageFrame.Row -= 1;
                    Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                    m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    m_table.HeaderHeight = tableRowHeight;
                    m_table.RowHeight = tableRowHeight;

                    m_table.HeaderCells[0].Content = new FormatCell($"{V("N", "b", "ua")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[1].Content = new FormatCell($"{Beta_N.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[2].Content = new FormatCell($"{V("V", "b", "ua,y")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[3].Content = new FormatCell($"{Beta_V_y.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[4].Content = new FormatCell($"{V("V", "b", "ua,x")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[5].Content = new FormatCell($"{Beta_V_x.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[6].Content = new FormatCell($"{S("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    // The header spells out the interaction form: `BetaN` and `BetaV` to the power
                    // a, plus `BetaV_x` squared. The exponent shown in column 6 comes from the
                    // proof's `ExponentAlpha_V1`.
                    m_table.HeaderCells[7].Content = new FormatCell($"{Beta_N.ToPrintableString()}{TS("a")}+{Beta_V.ToPrintableString()}{TS("a")}+{Beta_V_x.ToPrintableString()}{T("2")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[8].Content = new FormatCell($"{S("#163")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[9].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[10].Content = new FormatCell($"{Beta_NV.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (Int32 i = 0; i < m_table.Colums; i++)
                    {
                        m_table.Cells[0, i].IsDrawCellFrame = false;
                    }

                    // Column pairs show demand and utilisation for tension (0, 1), perpendicular
                    // shear (2, 3) and longitudinal shear (4, 5), all with `m_betaFormatString`
                    // for the betas.
                    m_table.Cells[0, 0].Content = new ValueCell(maxProof.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 1].Content = new ValueCell(maxProof.BetaNsl.ToString(m_betaFormatString), PageFrame.Font);
                    m_table.Cells[0, 2].Content = new ValueCell(maxProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 3].Content = new ValueCell(maxProof.BetaVsl.ToString(m_betaFormatString), PageFrame.Font);
                    m_table.Cells[0, 4].Content = new ValueCell(maxProof.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 5].Content = new ValueCell(maxProof.BetaVsl_x.ToString(m_betaFormatString), PageFrame.Font);
                    // The exponent is formatted with "0", so it appears as a whole number: 2.0
                    // prints as "2", and 1.7 rounds to "2".
                    m_table.Cells[0, 6].Content = new FormatCell(maxProof.ExponentAlpha_V1.ToString("0"), PageFrame.Font);

                    String m_txt = string.Empty;
                    // When the longitudinal shear utilisation `BetaVsl_x` is below 1.0, column 7
                    // shows the interaction value. At 1.0 or above it shows `ProofNotFeasable`
                    // wrapped by `C` with "Red". For example, `BetaVsl_x` = 0.4 prints the value,
                    // and 1.2 prints the red text.
                    if (maxProof.BetaVsl_x < 1.0)
                    {
                        m_txt = GetStressText(maxProof.BetaNV1);
                    }
                    else
                    {
                        m_txt = C(ProofNotFeasable, "Red");
                    }
                    m_table.Cells[0, 7].Content = new FormatCell(m_txt, PageFrame.Font);
                    // The comparison and the last column use `BetaNV1` against 1 whatever the
                    // branch above chose. Column 10 therefore still shows the value when column 7
                    // shows the not-feasible text.
                    m_table.Cells[0, 8].Content = new FormatCell(getCompareSign(maxProof.BetaNV1, 1), PageFrame.Font);
                    m_table.Cells[0, 9].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font);
                    m_table.Cells[0, 10].Content = new FormatCell(GetStressText(maxProof.BetaNV1), PageFrame.Font);

                    m_table.Draw(g, PageFrame);

                    PageFrame.Row -= 1;
                }
            }
        }

        /// <summary>
        /// Prints the lip shear checks for the selected bolt's diameter. First comes a
        /// perpendicular (y) table for the screw with the highest `BetaVsl_1`. Then, when the
        /// longitudinal utilisation is not negligible, a second table for the screw with the
        /// highest `BetaVsl_x`, which may be a different screw. An empty proof list prints nothing.
        /// </summary>
        protected override void printTableVsl_V1(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC m_lipsProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().LocalFlexureOfLipsProofTotal as ILocalFlexureOfLipsProofTotalICC;
            var table = m_lipsProof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            Double m_width = PageFrame.ClientBound.Width - 2;
            double[] m_tabs = new double[9] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };

            if (table.Count > 0)
            {
                // Index of the governing screw for perpendicular lip shear, found by
                // `GetMaxBeta_Vsl_BoltIndex`. It is zero-based and printed plus one.
                var index = m_lipsProof.GetMaxBeta_Vsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                var maxProof = table[index];

                // The heading line and its flag use `BetaVsl_1`, and the red note needs it
                // strictly above the limit.
                PageFrame.OutTextRowf(g, $"{MaximumShearloadBolt} {Perpendicular}: {Screw} {index + 1}", maxProof.BetaVsl_1 < ProgramProperties.MaxStressUtilization);
                if (maxProof.BetaVsl_1 > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.Row -= 1;
                Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                m_table.HeaderHeight = tableRowHeight;
                m_table.RowHeight = tableRowHeight;

                // Columns 2 to 4 have empty headers and no data, so this nine-column layout lines
                // up with the other lip tables.
                m_table.HeaderCells[0].Content = new FormatCell($"{V("V", "", "sl,y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[2].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[3].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}{Dot}{V("V", "sl,y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[6].Content = new FormatCell($"{S("#163")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[7].Content = new FormatCell($"{V("V", "b", "ua, y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[8].Content = new FormatCell($"{Beta_V.ToPrintableString()}{D(",y")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (Int32 i = 0; i < m_table.Colums; i++)
                {
                    m_table.Cells[0, i].IsDrawCellFrame = false;
                }

                // Only columns 0, 1, 5, 6, 7 and 8 are filled. The comparison pits Phi·Vsl against
                // `Vua` in `_pointloadUnit`.
                m_table.Cells[0, 0].Content = new ValueCell(maxProof.Vsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 1].Content = new ValueCell(maxProof.Phi_Vsl.ToString(m_phiFormatString), PageFrame.Font);
                m_table.Cells[0, 5].Content = new ValueCell(maxProof.Phi_x_Vsl.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 6].Content = new FormatCell(getCompareSign(maxProof.Phi_x_Vsl.Value(_pointloadUnit), maxProof.Vua.Value(_pointloadUnit)), PageFrame.Font);
                m_table.Cells[0, 7].Content = new ValueCell(maxProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 8].Content = new FormatCell(GetStressText(maxProof.BetaVsl_1), PageFrame.Font);

                m_table.Draw(g, PageFrame);
                // `index` and `maxProof` are reassigned for longitudinal shear. After this point
                // the perpendicular screw is no longer available in the method.
                index = m_lipsProof.GetMaxBeta_Vslx_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
                maxProof = table[index];
                // The longitudinal table prints only when `BetaVsl_x` is above 0.001. A screw with
                // 0.0005 shows just the perpendicular table, while 0.3 shows both.
                if (maxProof.BetaVsl_x > 0.001)
                {
                    PageFrame.Row -= 1;
                    PageFrame.OutTextRowf(g, $"{MaximumShearloadBolt} {Longitudinal}: {Screw} {index + 1}", maxProof.BetaVsl_x < ProgramProperties.MaxStressUtilization);
                    if (maxProof.BetaVsl_x > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }
                    PageFrame.Row -= 1;
                    // A new `Table` is created at the cursor position reached after the first
                    // table and the heading. It reuses the same `m_tabs` widths.
                    m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                    m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    m_table.HeaderHeight = tableRowHeight;
                    m_table.RowHeight = tableRowHeight;

                    m_table.HeaderCells[0].Content = new FormatCell($"{V("V", "", "sl,x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[2].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[3].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}{Dot}{V("V", "sl,x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[6].Content = new FormatCell($"{S("#163")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[7].Content = new FormatCell($"{V("V", "b", "ua, x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[8].Content = new FormatCell($"{Beta_V.ToPrintableString()}{D(",x")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (Int32 i = 0; i < m_table.Colums; i++)
                    {
                        m_table.Cells[0, i].IsDrawCellFrame = false;
                    }

                    // Mirrors the perpendicular row with the x-direction values: `Vsl_x`,
                    // `Phi_Vsl_x`, `Phi_x_Vsl_x` and `Vua_x`, with `BetaVsl_x` as the utilisation.
                    m_table.Cells[0, 0].Content = new ValueCell(maxProof.Vsl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 1].Content = new ValueCell(maxProof.Phi_Vsl_x.ToString(m_phiFormatString), PageFrame.Font);
                    m_table.Cells[0, 5].Content = new ValueCell(maxProof.Phi_x_Vsl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 6].Content = new FormatCell(getCompareSign(maxProof.Phi_x_Vsl_x.Value(_pointloadUnit), maxProof.Vua_x.Value(_pointloadUnit)), PageFrame.Font);
                    m_table.Cells[0, 7].Content = new ValueCell(maxProof.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 8].Content = new FormatCell(GetStressText(maxProof.BetaVsl_x), PageFrame.Font);

                    m_table.Draw(g, PageFrame);
                }
                // This single row decrement runs whether one or two tables were drawn. The first
                // table has no decrement of its own.
                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Empty override: when called, this section writes nothing for this variant.
        /// </summary>
        protected override void printTableVsl_V2(Graphics g)
        {

        }

        /// <summary>
        /// Empty override: when called, this section writes nothing for this variant.
        /// </summary>
        protected override void printTableNslVsl_V2(Graphics g)
        {

        }

        /// <summary>
        /// Prints the lip interaction with the flexure moment `Mu_flex` in place of tension, in the
        /// eleven-column layout of `printTableNslVsl_V1`. Unlike that method, it has no check on
        /// Nsl versus Vsl. It prints whenever the list for the bolt diameter is not empty.
        /// </summary>
        protected override void printTableMuFlex(Graphics g)
        {
            ILocalFlexureOfLipsProofTotalICC m_lipsProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().LocalFlexureOfLipsProofTotal as ILocalFlexureOfLipsProofTotalICC;
            var table = m_lipsProof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);

            ILocalFlexureOfLipsBoltProofICC maxProof = null;
            Int32 index = -1;

            // An empty proof list skips the whole section; otherwise the governing index is used
            // directly.
            if (table.Count == 0)
            {
                return;
            }
            // The interaction index used here is the same one used in `printTableNslVsl_V1`. It is
            // copied into `index` for the heading and used to pick `maxProof` from the list.
            var m_index = m_lipsProof.GetMaxBeta_Nsl_Vsl_Interaction_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            index = m_index;
            maxProof = table[m_index];

            Double m_width = PageFrame.ClientBound.Width - 2;
            double[] m_tabs = new double[11] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width, 0.08 * m_width,
                                                            0.08 * m_width, 0.03 * m_width, 0.20 * m_width, 0.02 * m_width,
                                                        0.08 * m_width, 0.09 * m_width };

            CheckPagination(5);
            // Heading flag and red note are driven by `BetaMsflexV1`, strictly below and strictly
            // above the limit respectively. The printed screw number is the zero-based index plus
            // one.
            PageFrame.OutTextRowf(g, $"{ToTitleCase(Combined)} {Loads}, {mostUnfavourableScrew}: {index + 1} ", maxProof.BetaMsflexV1 < ProgramProperties.MaxStressUtilization);
            if (maxProof.BetaMsflexV1 > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }
            PageFrame.Row -= 1;
            Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
            m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            m_table.HeaderHeight = tableRowHeight;
            m_table.RowHeight = tableRowHeight;

            // The first header uses the moment unit symbol. The value under it is formatted in
            // `_pointMomentUnit`, but with the point-load format string.
            m_table.HeaderCells[0].Content = new FormatCell($"{V("M", "u,flex")} " + _pointMomentUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[1].Content = new FormatCell($"{Beta_flex.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[2].Content = new FormatCell($"{V("V", "b", "ua,y")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[3].Content = new FormatCell($"{Beta_V_y.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[4].Content = new FormatCell($"{V("V", "b", "ua,x")} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[5].Content = new FormatCell($"{Beta_V_x.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[6].Content = new FormatCell($"{S("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[7].Content = new FormatCell($"{Beta_flex.ToPrintableString()}{TS("a")}+{Beta_V.ToPrintableString()}{TS("a")}+{Beta_V_x.ToPrintableString()}{T("2")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[8].Content = new FormatCell($"{S("#163")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[9].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
            m_table.HeaderCells[10].Content = new FormatCell($"{Beta_flexV.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

            for (Int32 i = 0; i < m_table.Colums; i++)
            {
                m_table.Cells[0, i].IsDrawCellFrame = false;
            }

            m_table.Cells[0, 0].Content = new ValueCell(maxProof.Mu_flex.ToString(_pointMomentUnit, _mainPointloadUnitFormat), PageFrame.Font);
            // Column 1 shows `BetaMuflexMsflex` as the flexure utilisation. The shear columns
            // reuse `BetaVsl` and `BetaVsl_x` as in the V1 table.
            m_table.Cells[0, 1].Content = new ValueCell(maxProof.BetaMuflexMsflex.ToString(m_betaFormatString), PageFrame.Font);
            m_table.Cells[0, 2].Content = new ValueCell(maxProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            m_table.Cells[0, 3].Content = new ValueCell(maxProof.BetaVsl.ToString(m_betaFormatString), PageFrame.Font);
            m_table.Cells[0, 4].Content = new ValueCell(maxProof.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            m_table.Cells[0, 5].Content = new ValueCell(maxProof.BetaVsl_x.ToString(m_betaFormatString), PageFrame.Font);
            // This exponent is `ExponentAlpha`, not the `ExponentAlpha_V1` of
            // `printTableNslVsl_V1`. It is formatted as a whole number with "0".
            m_table.Cells[0, 6].Content = new FormatCell(maxProof.ExponentAlpha.ToString("0"), PageFrame.Font);

            String m_txt = string.Empty;
            // Same rule as the V1 table: a `BetaVsl_x` below 1.0 shows the interaction value
            // `BetaMsflexV1`, otherwise the red not-feasible text. Columns 8 and 10 still use
            // `BetaMsflexV1` in both cases.
            if (maxProof.BetaVsl_x < 1.0)
            {
                m_txt = GetStressText(maxProof.BetaMsflexV1);
            }
            else
            {
                m_txt = C(ProofNotFeasable, "Red");
            }
            m_table.Cells[0, 7].Content = new FormatCell(m_txt, PageFrame.Font);
            m_table.Cells[0, 8].Content = new FormatCell(getCompareSign(maxProof.BetaMsflexV1, 1), PageFrame.Font);
            m_table.Cells[0, 9].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font);
            m_table.Cells[0, 10].Content = new FormatCell(GetStressText(maxProof.BetaMsflexV1), PageFrame.Font);

            m_table.Draw(g, PageFrame);

            PageFrame.Row -= 1;
        }

        /// <summary>
        /// Empty override: when called, this section writes nothing for this variant.
        /// </summary>
        protected override void printTableMsFlexMuFlex(Graphics g)
        {

        }

        /// <summary>
        /// Prints the anchor-to-channel tension check, combining two proofs: the anchor governing
        /// Nsc and the anchor governing Nsa, which may be different anchors. The table shows both
        /// resistances, the smaller design resistance and the larger utilisation. The heading names
        /// the anchor whose utilisation is higher.
        /// </summary>
        protected override void printTableNsa_Nsc(Graphics g)
        {
            // `MaxLoadedAnchor` is cast with `as` to `IAnchorMaxProofsICCTotal`. Its entries carry
            // both an `Index` and a `Proof` for each failure mode. The shear and concrete sections
            // below read it the same way.
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            Double m_width = PageFrame.ClientBound.Width - 2;
            double[] m_tabs = new double[9] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };
            // Both entries must exist, and both proofs must be `IAnchorProofICC`. If either is
            // missing, the section prints nothing at all.
            if (m_anchorProof.N_sc != null && m_anchorProof.N_sa != null)
            {
                // The pattern variables confirm the types. The `as` casts on the next two lines
                // refer to the same objects the pattern just matched.
                if (m_anchorProof.N_sc.Proof is IAnchorProofICC proof1 && m_anchorProof.N_sa.Proof is IAnchorProofICC proof2)
                {
                    // `tensionAnchor1` holds the Nsc figures of the anchor governing Nsc, and
                    // `tensionAnchor2` the Nsa figures of the anchor governing Nsa. The table
                    // reads Nsa values from the second and Nsc values from the first.
                    ITensionAnchorProofICC tensionAnchor1 = (m_anchorProof.N_sc.Proof as IAnchorProofICC).MaxProofs.N_sc;
                    ITensionAnchorProofICC tensionAnchor2 = (m_anchorProof.N_sa.Proof as IAnchorProofICC).MaxProofs.N_sa;
                    PageFrame.OutTextRow(false);
                    CheckPagination(5);
                    PageFrame.OutTextRowf(g, B($"{Anchor}, {ConnectionBetweenAnchorAndChannel}"));
                    // Picks the proof with the higher of the two betas. A tie goes to the Nsc side
                    // because the test is strictly greater. For example, 0.6 against 0.6 selects
                    // `tensionAnchor1` and the N_sc index.
                    var maxProof = tensionAnchor2.Nsa.Beta > tensionAnchor1.Nsc.Beta ? tensionAnchor2 : tensionAnchor1;
                    // The printed anchor number comes from the same comparison as `maxProof`, so
                    // the number and the proof always refer to the same side. The `Index` is
                    // zero-based and shown plus one.
                    var index = tensionAnchor2.Nsa.Beta > tensionAnchor1.Nsc.Beta ? m_anchorProof.N_sa.Index + 1 : m_anchorProof.N_sc.Index + 1;
                    // The load position is the x of the first point load plus the proof's offset
                    // `dx`, both in `_linearUnit`. For example, a load at 100 with `dx` = 50
                    // prints 150. This needs at least one entry in `Pointloads`.
                    Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.dx.Value(_linearUnit), _linearUnit);
                    // The flag uses the larger of `Nsa.Beta` and `Nsc.Beta` from the chosen proof,
                    // strictly below the limit. The red note uses the same maximum, strictly
                    // above.
                    PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {index}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", Math.Max(maxProof.Nsa.Beta, maxProof.Nsc.Beta) < ProgramProperties.MaxStressUtilization);
                    if (Math.Max(maxProof.Nsa.Beta, maxProof.Nsc.Beta) > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }
                    PageFrame.Row -= 1;
                    Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                    m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                    m_table.HeaderHeight = tableRowHeight;
                    m_table.RowHeight = tableRowHeight;

                    m_table.HeaderCells[0].Content = new FormatCell($"{V("N", "sa")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[2].Content = new FormatCell($"{V("N", "sc")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[3].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}{Dot}{V("N", "sa,sc")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[6].Content = new FormatCell($"{S("#179")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[7].Content = new FormatCell($"{V("N", "a", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                    m_table.HeaderCells[8].Content = new FormatCell($"{Beta_N.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                    for (Int32 i = 0; i < m_table.Colums; i++)
                    {
                        m_table.Cells[0, i].IsDrawCellFrame = false;
                    }

                    m_table.Cells[0, 0].Content = new ValueCell(tensionAnchor2.Nsa.Nsa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 1].Content = new ValueCell(tensionAnchor2.Nsa.Phi_Nsa.ToString(m_phiFormatString), PageFrame.Font);
                    m_table.Cells[0, 2].Content = new ValueCell(tensionAnchor1.Nsc.Nsc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    m_table.Cells[0, 3].Content = new ValueCell(tensionAnchor1.Nsc.Phi_Nsc.ToString(m_phiFormatString), PageFrame.Font);
                    // Column 5 shows the smaller design resistance. Ties go to Nsa because of
                    // `<=`. For example, Phi·Nsa = 20 and Phi·Nsc = 15 shows 15.
                    m_table.Cells[0, 5].Content = new ValueCell(tensionAnchor2.Nsa.Phi_x_Nsa.Value(_pointloadUnit) <= tensionAnchor1.Nsc.Phi_x_Nsc.Value(_pointloadUnit) ? tensionAnchor2.Nsa.Phi_x_Nsa.ToString(_pointloadUnit, _mainPointloadUnitFormat) : tensionAnchor1.Nsc.Phi_x_Nsc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // Compares the smaller design resistance with `Na_ua` taken from the Nsa
                    // proof.
                    m_table.Cells[0, 6].Content = new FormatCell(getCompareSign(Math.Min(tensionAnchor2.Nsa.Phi_x_Nsa.Value(_pointloadUnit), tensionAnchor1.Nsc.Phi_x_Nsc.Value(_pointloadUnit)), tensionAnchor2.Na_ua.Value(_pointloadUnit)), PageFrame.Font);
                    m_table.Cells[0, 7].Content = new ValueCell(tensionAnchor2.Na_ua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                    // The utilisation column shows the larger of the two betas. It is the same
                    // value that drove the heading flag only when `maxProof` carries both figures
                    // that were compared.
                    m_table.Cells[0, 8].Content = new FormatCell(GetStressText(Math.Max(tensionAnchor2.Nsa.Beta, tensionAnchor1.Nsc.Beta)), PageFrame.Font);

                    m_table.Draw(g, PageFrame);

                    PageFrame.Row -= 1;
                }
            }
        }

        /// <summary>
        /// Prints the anchor-to-channel shear checks as two independent blocks. The first covers
        /// the perpendicular (y) direction, using `V_sc` and `V_sa`. The second covers the
        /// longitudinal (x) direction, using `Vsc_x` and `Vsa_x`. Either block can print without
        /// the other, and each block picks its governing anchor by the higher beta.
        /// </summary>
        protected override void printTableVsa_Vsc(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            Double m_width = PageFrame.ClientBound.Width - 2;
            double[] m_tabs = new double[9] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };

            // The `&&` chain evaluates left to right, so the null checks run before `.Proof` is
            // read. All four conditions must hold for the y block.
            if (m_anchorProof.V_sc != null && m_anchorProof.V_sa != null && m_anchorProof.V_sc.Proof is IAnchorProofICC proof1 && m_anchorProof.V_sa.Proof is IAnchorProofICC proof2)
            {
                // `shearAnchor1` carries the Vsc figures and `shearAnchor2` the Vsa figures. They
                // may come from different anchors, as in the tension method.
                IShearAnchorProofICC shearAnchor1 = (m_anchorProof.V_sc.Proof as IAnchorProofICC).MaxProofs.V_sc;
                IShearAnchorProofICC shearAnchor2 = (m_anchorProof.V_sa.Proof as IAnchorProofICC).MaxProofs.V_sa;
                CheckPagination(5);
                // The higher beta wins, and a tie selects the Vsc side. Index, heading position
                // and flag all follow this choice.
                var maxProof = shearAnchor2.Vsa.Beta > shearAnchor1.Vsc.Beta ? shearAnchor2 : shearAnchor1;
                var index = shearAnchor2.Vsa.Beta > shearAnchor1.Vsc.Beta ? m_anchorProof.V_sa.Index + 1 : m_anchorProof.V_sc.Index + 1;
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {index}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", Math.Max(maxProof.Vsa.Beta, maxProof.Vsc.Beta) < ProgramProperties.MaxStressUtilization);
                if (Math.Max(maxProof.Vsa.Beta, maxProof.Vsc.Beta) > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.Row -= 1;
                Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                m_table.HeaderHeight = tableRowHeight;
                m_table.RowHeight = tableRowHeight;

                m_table.HeaderCells[0].Content = new FormatCell($"{V("V", "sa,y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[2].Content = new FormatCell($"{V("V", "sc,y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[3].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}{Dot}{V("V", "sa,sc")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[6].Content = new FormatCell($"{S("#179")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[7].Content = new FormatCell($"{V("V", "a", "ua,y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[8].Content = new FormatCell($"{Beta_V.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (Int32 i = 0; i < m_table.Colums; i++)
                {
                    m_table.Cells[0, i].IsDrawCellFrame = false;
                }

                m_table.Cells[0, 0].Content = new ValueCell(shearAnchor2.Vsa.Vsa.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 1].Content = new ValueCell(shearAnchor2.Vsa.Phi_Vsa.ToString(m_phiFormatString), PageFrame.Font);
                m_table.Cells[0, 2].Content = new ValueCell(shearAnchor1.Vsc.Vsc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 3].Content = new ValueCell(shearAnchor1.Vsc.Phi_Vsc.ToString(m_phiFormatString), PageFrame.Font);
                // This choice uses the quantity type's own `<=` operator on the two design
                // resistances, whereas the comparison sign uses their `Value` in `_pointloadUnit`.
                // The smaller resistance is shown, with ties going to Vsa.
                m_table.Cells[0, 5].Content = new ValueCell(shearAnchor2.Vsa.Phi_x_Vsa <= shearAnchor1.Vsc.Phi_x_Vsc ? shearAnchor2.Vsa.Phi_x_Vsa.ToString(_pointloadUnit, _mainPointloadUnitFormat) : shearAnchor1.Vsc.Phi_x_Vsc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 6].Content = new FormatCell(getCompareSign(Math.Min(shearAnchor2.Vsa.Phi_x_Vsa.Value(_pointloadUnit), shearAnchor1.Vsc.Phi_x_Vsc.Value(_pointloadUnit)), shearAnchor2.Va_ua.Value(_pointloadUnit)), PageFrame.Font);
                m_table.Cells[0, 7].Content = new ValueCell(shearAnchor2.Va_ua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The utilisation column shows the larger of `Vsa.Beta` and `Vsc.Beta`.
                m_table.Cells[0, 8].Content = new FormatCell(GetStressText(Math.Max(shearAnchor2.Vsa.Beta, shearAnchor1.Vsc.Beta)), PageFrame.Font);

                m_table.Draw(g, PageFrame);
                PageFrame.Row -= 1;
            }
            // The longitudinal block is tested on its own, so it may print even when the y block
            // above did not.
            if (m_anchorProof.Vsc_x != null && m_anchorProof.Vsa_x != null && m_anchorProof.Vsc_x.Proof is IAnchorProofICC proof3 && m_anchorProof.Vsa_x.Proof is IAnchorProofICC proof4)
            {
                IVsc_xICC vsc_x = (m_anchorProof.Vsc_x.Proof as IAnchorProofICC).MaxProofs.Vsc_x;
                IVsa_xICC vsa_x = (m_anchorProof.Vsa_x.Proof as IAnchorProofICC).MaxProofs.Vsa_x;
                CheckPagination(5);
                // The index and `dx` are chosen by the same `vsa_x.Beta > vsc_x.Beta` test, so the
                // anchor number and the printed position refer to one anchor. On a tie both come
                // from the Vsc side.
                var index = vsa_x.Beta > vsc_x.Beta ? m_anchorProof.Vsa_x.Index + 1 : m_anchorProof.Vsc_x.Index + 1;
                var dx = vsa_x.Beta > vsc_x.Beta ? vsa_x.dx.Value(_linearUnit) : vsc_x.dx.Value(_linearUnit);
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + dx, _linearUnit);
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {index}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", Math.Max(vsa_x.Beta, vsc_x.Beta) < ProgramProperties.MaxStressUtilization);
                if (Math.Max(vsa_x.Beta, vsc_x.Beta) > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.Row -= 1;

                Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                m_table.HeaderHeight = tableRowHeight;
                m_table.RowHeight = tableRowHeight;

                m_table.HeaderCells[0].Content = new FormatCell($"{V("V", "sa,x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[1].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[2].Content = new FormatCell($"{V("V", "sc,x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[3].Content = new FormatCell($"{V(Phi)}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[4].Content = new FormatCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[5].Content = new FormatCell($"{V(Phi)}{Dot}{V("V", "sa,sc")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[6].Content = new FormatCell($"{S("#179")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[7].Content = new FormatCell($"{V("V", "a", "ua,x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[8].Content = new FormatCell($"{Beta_V.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (Int32 i = 0; i < m_table.Colums; i++)
                {
                    m_table.Cells[0, i].IsDrawCellFrame = false;
                }

                m_table.Cells[0, 0].Content = new ValueCell(vsa_x.Vsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 1].Content = new ValueCell(vsa_x.Phi_Vsa_x.ToString(m_phiFormatString), PageFrame.Font);
                m_table.Cells[0, 2].Content = new ValueCell(vsc_x.Vsc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 3].Content = new ValueCell(vsc_x.Phi_Vsc_x.ToString(m_phiFormatString), PageFrame.Font);
                m_table.Cells[0, 5].Content = new ValueCell(vsa_x.Phi_x_Vsa_x <= vsc_x.Phi_x_Vsc_x ? vsa_x.Phi_x_Vsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat) : vsc_x.Phi_x_Vsc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Compares the smaller longitudinal design resistance with `Vua_x` from the Vsa
                // proof. The last column shows the larger of the two betas.
                m_table.Cells[0, 6].Content = new FormatCell(getCompareSign(Math.Min(vsa_x.Phi_x_Vsa_x.Value(_pointloadUnit), vsc_x.Phi_x_Vsc_x.Value(_pointloadUnit)), vsa_x.Vua_x.Value(_pointloadUnit)), PageFrame.Font);
                m_table.Cells[0, 7].Content = new ValueCell(vsa_x.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 8].Content = new FormatCell(GetStressText(Math.Max(vsa_x.Beta, vsc_x.Beta)), PageFrame.Font);

                m_table.Draw(g, PageFrame);
                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Prints one combined check for tension plus perpendicular and longitudinal shear at the
        /// anchor. It takes the single proof `NsaNsc_VsaVsc_VsaxVscxInteraction` and lays it out in
        /// an eleven-column table. If that entry is missing or of another type, the section prints
        /// nothing.
        /// </summary>
        protected override void printTableVsa_VscETA16(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            Double m_width = PageFrame.ClientBound.Width - 2;
            double[] m_tabs = new double[11] { 0.12 * m_width, 0.16 * m_width, 0.12 * m_width, 0.12 * m_width,0.12*m_width,0.12*m_width,
                                                            0.10 * m_width, 0.15 * m_width, 0.02 * m_width, 0.12 * m_width, 0.09 * m_width };
            if (m_anchorProof.NsaNsc_VsaVsc_VsaxVscxInteraction != null && m_anchorProof.NsaNsc_VsaVsc_VsaxVscxInteraction.Proof is IAnchorProofICC item)
            {
                IAnchorProofICCNsaNsc_VsaVsc_VsaxVscxInteraction maxProof = item.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction;
                CheckPagination(5);
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.dx.Value(_linearUnit), _linearUnit);
                var beta = maxProof.Beta;
                // If `beta` is at or below the limit, `stressOK` is true. If it is above, the
                // first inner test returns false when the larger shear beta exceeds the limit.
                // Otherwise the second inner test checks `maxProof.Beta` again and, since that is
                // the value read into `beta`, also yields false. So `stressOK` is true only when
                // `beta` does not exceed the limit.
                var stressOK = beta > ProgramProperties.MaxStressUtilization ? Math.Max(maxProof.ShearAnchorProof.Vsa.Beta, maxProof.ShearAnchorProof.Vsc.Beta) > ProgramProperties.MaxStressUtilization ? false : maxProof.Beta > ProgramProperties.MaxStressUtilization ? false : true : true;
                // The anchor number is the entry's `Index` plus one. The position is the first
                // point load's x plus the proof's `dx`.
                PageFrame.OutTextRowf(g, $"{CombinedLoading}, {mostUnfavourableAnchor}: {m_anchorProof.NsaNsc_VsaVsc_VsaxVscxInteraction.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", stressOK);
                if (!stressOK)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"    </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.Row -= 1;
                Table m_table = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, m_tabs);
                m_table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
                m_table.HeaderHeight = tableRowHeight;
                m_table.RowHeight = tableRowHeight;

                m_table.HeaderCells[0].Content = new FormatCell($"{V("N", "a", "ua")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[1].Content = new FormatCell($"{Beta_N.ToPrintableString()}={V("N", "a", "ua")}/{V(Phi)}{V("N", "sa,sc")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[2].Content = new FormatCell($"{V("V", "a", "ua,y")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[3].Content = new FormatCell($"{Beta_V_y.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[4].Content = new FormatCell($"{V("V", "a", "ua,x")} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[5].Content = new FormatCell($"{Beta_V_x.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[6].Content = new FormatCell($"{S("a")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[7].Content = new FormatCell($"{Beta_N.ToPrintableString()}{TS("a")}+{Beta_V.ToPrintableString()}{TS("a")}+{Beta_V_x.ToPrintableString()}{TS("2")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[8].Content = new FormatCell($"{S("#163")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[9].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                m_table.HeaderCells[10].Content = new FormatCell($"{Beta_NV.ToPrintableString()}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (Int32 i = 0; i < m_table.Colums; i++)
                {
                    m_table.Cells[0, i].IsDrawCellFrame = false;
                }

                // Tension demand is read from the Nsc part. The utilisation in the next cell is
                // the larger of the Nsc and Nsa betas.
                m_table.Cells[0, 0].Content = new ValueCell(maxProof.TensionAnchorProof.Nsc.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 1].Content = new ValueCell(Math.Max(maxProof.TensionAnchorProof.Nsc.Beta, maxProof.TensionAnchorProof.Nsa.Beta).ToString(m_betaFormatString), PageFrame.Font);
                m_table.Cells[0, 2].Content = new ValueCell(maxProof.ShearAnchorProof.Vsc.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Perpendicular shear demand is read from the Vsc part. The utilisation is the
                // larger of `Beta_Vsc` and `Beta_Vsa`.
                m_table.Cells[0, 3].Content = new ValueCell(Math.Max(maxProof.ShearAnchorProof.Vsc.Beta_Vsc, maxProof.ShearAnchorProof.Vsa.Beta_Vsa).ToString(m_betaFormatString), PageFrame.Font);
                // When `Vsc_x` is null, both longitudinal cells show "0". The utilisation cell
                // tests only `Vsc_x` before reading `Vsa_x` as well.
                m_table.Cells[0, 4].Content = new ValueCell(maxProof.Vsc_x == null ? "0" : maxProof.Vsc_x.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                m_table.Cells[0, 5].Content = new ValueCell(maxProof.Vsc_x == null ? "0" : Math.Max(maxProof.Vsc_x.Beta, maxProof.Vsa_x.Beta).ToString(m_betaFormatString), PageFrame.Font);
                // The exponent column is a fixed "2", while the interaction header squares only
                // the longitudinal term explicitly.
                m_table.Cells[0, 6].Content = new FormatCell("2", PageFrame.Font);

                // `Math.Max` of a value with itself, so `m_beta` equals `maxProof.Beta`. This one
                // number feeds columns 7, 8 and 10.
                var m_beta = Math.Max(maxProof.Beta, maxProof.Beta);
                String m_txt = string.Empty;
                // The decision between the value and the not-feasible text reads `Beta_Vsc_red` of
                // the perpendicular shear part. Below 1.0 the interaction value is shown,
                // otherwise the red text. The comparison and last column still show `m_beta`.
                if (maxProof.ShearAnchorProof.Vsc.Beta_Vsc_red < 1.0)
                {
                    m_txt = GetStressText(m_beta);
                }
                else
                {
                    m_txt = C(ProofNotFeasable, "Red");
                }
                m_table.Cells[0, 7].Content = new FormatCell(m_txt, PageFrame.Font);
                m_table.Cells[0, 8].Content = new FormatCell(getCompareSign(m_beta, 1), PageFrame.Font);
                m_table.Cells[0, 9].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font);
                m_table.Cells[0, 10].Content = new FormatCell(GetStressText(m_beta), PageFrame.Font);

                m_table.Draw(g, PageFrame);
                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Empty override: when called, this section writes nothing for this variant.
        /// </summary>
        protected override void printTableVsa_Vsc_Max(Graphics g)
        {

        }

        /// <summary>
        /// Writes the concrete part of the report. After two empty rows, `CheckPagination(13)` and
        /// an underlined heading, it calls the concrete sections in a fixed order: cone, side-face
        /// blowout (both variants), pullout, pry-out, the edge checks, the longitudinal pry-out and
        /// edge checks, and finally combined loading. Sections without a matching proof print
        /// nothing, so the order sets the page sequence of those that do.
        /// </summary>
        protected override void PrintConcrete(Graphics g)
        {
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRow(false);
            CheckPagination(13);
            PageFrame.OutTextRowf(g, U(Resources.GeneralResource.Concrete));
            PageFrame.OutTextRow(false);
            PrintConcreteConeFailure(g);
            // `PrintConcreteSideFaceBlowout` and `PrintConcreteSideFaceBlowout90` are not
            // overridden here and run as the base defines them, between cone and pullout.
            PrintConcreteSideFaceBlowout(g);
            PrintConcreteSideFaceBlowout90(g);
            PrintPulloutFailure(g);
            PrintConcretePryOutFailure(g);
            PrintConcreteEdgeFailure(g);
            PrintConcreteEdge90Failure(g);
            // These three calls reach the added non-override methods of this class. Removing them
            // here drops the longitudinal pry-out and edge sections from the report.
            PrintConcretePryOut_X_Failure(g);
            PrintConcreteEdge_X_Failure(g);
            PrintConcreteEdge90_X_Failure(g);
            PrintCombinedLoading(g);
        }

        /// <summary>
        /// Prints the concrete breakout check under tension for the governing anchor. It shows a
        /// heading, the formula, the anchor line, a five-column result table and a nine-column
        /// parameter table. It runs only when the `N_cb` entry exists and its proof is
        /// `IAnchorProofICC`.
        /// </summary>
        protected override void PrintConcreteConeFailure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.N_cb != null && m_anchorProof.N_cb.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.N_cb.Proof as IAnchorProofICC;

                PageFrame.OutTextRow(false);
                CheckPagination(11);
                PageFrame.OutTextRowf(g, B($"{TensionLoad} - {ConcreteBreakout}"));
                PageFrame.OutTextRow(false);
                // Writes the breakout formula from `GetConcreteConeFailureFormula`, rendered with
                // `ToPrintableString`, as its own row.
                PageFrame.OutTextRowf(g, GetConcreteConeFailureFormula().ToPrintableString());
                PageFrame.OutTextRow(false);
                // The position printed is the x of the first point load plus the `dx` of the
                // `N_cb` proof, in `_linearUnit`.
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.N_cb.dx.Value(_linearUnit), _linearUnit);
                // Flag and red note use `Ncb.Beta` against the limit, strictly below for pass and
                // strictly above for the note.
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.N_cb.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.N_cb.Ncb.Beta < ProgramProperties.MaxStressUtilization);
                if (maxProof.MaxProofs.N_cb.Ncb.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                // This section builds its own `PrintTableHelper` with explicit tab stops rather
                // than using the inherited `m_tableHelper`. The stops begin with 0 and the two
                // base tab fields, followed by fixed positions 55 to 145.
                PrintTableHelper printTableHelper = new PrintTableHelper(PageFrame);
                printTableHelper.Tabs = new Double[9] { 0, tabProofDescription, tabProofValue, 55, 70, 90, 105, 125, 145 };

                // Headers and values pair by position: five headers and five values. The
                // design-resistance header is prefixed with "0.75" when `IsSeismicDesign` is set.
                // Only the label changes; the number still comes from `Phi_x_Ncb`.
                printTableHelper.Print(g, new String[] {    $"{V("N", "cb")} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{(Position.DesignCodeOptions.Icc.IsSeismicDesign ? 0.75.ToString("0.00") : string.Empty)}{V(Phi)}{Dot}{V("N", "cb")} {_pointloadUnitSymbol}",
                                                            $"{N_a_ua} {_pointloadUnitSymbol}",
                                                            $"{Beta_N.ToPrintableString()}"},
                                                            new String[]{
                    maxProof.MaxProofs.N_cb.Ncb.Ncb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.N_cb.Ncb.Phi_Ncb.ToString(m_phiFormatString),maxProof.MaxProofs.N_cb.Ncb.Phi_x_Ncb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.N_cb.Ncb.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.N_cb.Ncb.Beta)});

                PageFrame.OutTextRow(false);

                printTableHelper = new PrintTableHelper(PageFrame);
                printTableHelper.Tabs = new Double[9] { 0, tabProofDescription, tabProofValue, 55, 70, 90, 105, 125, 145 };
                // Nine parameter headers pair with nine values in order. `hef` prints "-" when it
                // is null on the rail properties. The remaining values come from the `Ncb` proof,
                // with lengths in `_linearUnit` and the factors with `m_psiFormatString`.
                printTableHelper.Print(g, new String[]{    $"{h_ef.ToPrintableString()} {_linearUnitSymbol}",
                $"{N_b.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{s_crN.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_sN.ToPrintableString()}",
                $"{c_crN.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_edN.ToPrintableString()}",
                $"{Psi_coN.ToPrintableString()}",
                $"{Psi_cN.ToPrintableString()}",
                $"{Psi_cpN.ToPrintableString()}"},
                new String[]{ _calculationService.SelectedRail.Properties.hef == null ? "-" : _calculationService.SelectedRail.Properties.hef.ToString(_linearUnit,false),
                maxProof.MaxProofs.N_cb.Ncb.Nb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.N_cb.Ncb.S_cr_N.ToString(_linearUnit,false),
                maxProof.MaxProofs.N_cb.Ncb.Psi_sN.ToString(m_psiFormatString),
                maxProof.MaxProofs.N_cb.Ncb.C_cr_N.ToString(_linearUnit,false),
                maxProof.MaxProofs.N_cb.Ncb.Psi_edN.ToString(m_psiFormatString),
                maxProof.MaxProofs.N_cb.Ncb.Psi_coN.ToString(m_psiFormatString),
                maxProof.MaxProofs.N_cb.Ncb.Psi_cN.ToString(m_psiFormatString),
                maxProof.MaxProofs.N_cb.Ncb.Psi_cpN.ToString(m_psiFormatString)
                });
                PageFrame.OutTextRow(false);
            }
        }

        /// <summary>
        /// Prints the concrete pry-out check under perpendicular shear for the governing anchor, if
        /// a `V_cp` entry with an `IAnchorProofICC` proof exists. The result table uses the shared
        /// `m_tableHelper`, and the parameter table a fresh helper with explicit tabs.
        /// </summary>
        protected override void PrintConcretePryOutFailure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.V_cp != null && m_anchorProof.V_cp.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.V_cp.Proof as IAnchorProofICC;

                PageFrame.OutTextRow(false);
                CheckPagination(11);
                PageFrame.OutTextRowf(g, B($"{ShearLoad} - {ConcretePryOutFailure}"));
                PageFrame.OutTextRow(false);
                // The formula flags (true, false) differ from those of the longitudinal pry-out
                // section, which passes (false, true).
                PageFrame.OutTextRowf(g, GetConcretePryOutFailureFormula(true, false).ToPrintableString());
                PageFrame.OutTextRow(false);
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.V_cp.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.V_cp.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.V_cp.Vcp.Beta < ProgramProperties.MaxStressUtilization);
                if (maxProof.MaxProofs.V_cp.Vcp.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                // The result row is written with the inherited `m_tableHelper`, so its column
                // positions are whatever that helper currently holds.
                m_tableHelper.Print(g, new String[] {   $"{V("V", "cp,y")} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{V(Phi)}{Dot}{V("V", "cp,y")} {_pointloadUnitSymbol}",
                                                            $"{V("V", "a", "ua,y")} {_pointloadUnitSymbol}",
                                                            $"{Beta_V.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.V_cp.Vcp.Vcp.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cp.Vcp.Phi_Vcp.ToString(m_phiFormatString),maxProof.MaxProofs.V_cp.Vcp.Phi_x_Vcp.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cp.Vcp.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.V_cp.Vcp.Beta)});
                PageFrame.OutTextRow(false);

                PrintTableHelper printTableHelper = new PrintTableHelper(PageFrame);
                printTableHelper.Tabs = new Double[9] { 0, tabProofDescription, tabProofValue, 55, 70, 90, 105, 125, 145 };
                // Pry-out reuses the tension breakout parameter set. `s_cr` and `c_cr`, as well as
                // `Psi_sN`, come from the `NcbValues` held inside the `Vcp` proof, while `Nb` and
                // the remaining factors are read from `Vcp` directly.
                printTableHelper.Print(g, new String[]{    $"{h_ef.ToPrintableString()} {_linearUnitSymbol}",
                $"{N_b.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{s_crN.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_sN.ToPrintableString()}",
                $"{c_crN.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_edN.ToPrintableString()}",
                $"{Psi_coN.ToPrintableString()}",
                $"{Psi_cN.ToPrintableString()}",
                $"{Psi_cpN.ToPrintableString()}"},
                new String[]{ _calculationService.SelectedRail.Properties.hef == null ? "-" : _calculationService.SelectedRail.Properties.hef.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cp.Vcp.Nb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cp.Vcp.NcbValues.S_cr_N.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cp.Vcp.NcbValues.Psi_sN.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cp.Vcp.NcbValues.C_cr_N.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cp.Vcp.Psi_edN.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cp.Vcp.Psi_coN.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cp.Vcp.Psi_cN.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cp.Vcp.Psi_cpN.ToString(m_psiFormatString)
                });
                PageFrame.OutTextRow(false);
            }
        }

        /// <summary>
        /// Prints the concrete pry-out check for longitudinal shear, if a `Vcp_x` entry with an
        /// `IAnchorProofICC` proof exists. The layout matches the perpendicular pry-out section,
        /// but all values come from the `Vcp_x` proof.
        /// </summary>
        protected void PrintConcretePryOut_X_Failure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.Vcp_x != null && m_anchorProof.Vcp_x.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.Vcp_x.Proof as IAnchorProofICC;

                PageFrame.OutTextRow(false);
                CheckPagination(11);
                PageFrame.OutTextRowf(g, B($"{ShearLoad} {Longitudinal} - {ConcretePryOutFailure}"));
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, GetConcretePryOutFailureFormula(false, true).ToPrintableString());
                PageFrame.OutTextRow(false);
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.Vcp_x.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.Vcp_x.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.Vcp_x.Beta < ProgramProperties.MaxStressUtilization);
                if (maxProof.MaxProofs.Vcp_x.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                // The Phi column is filled from `Phi_cN`. The utilisation label is `Beta_V_x`,
                // pairing with the x-direction demand `Vua_x`.
                m_tableHelper.Print(g, new String[] {   $"{V("V", "cp,x")} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{V(Phi)}{Dot}{V("V", "cp,x")} {_pointloadUnitSymbol}",
                                                            $"{V("V", "a", "ua,x")} {_pointloadUnitSymbol}",
                                                            $"{Beta_V_x.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.Vcp_x.Vcp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcp_x.Phi_cN.ToString(m_phiFormatString),maxProof.MaxProofs.Vcp_x.Phi_x_Vcp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcp_x.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.Vcp_x.Beta)});
                PageFrame.OutTextRow(false);

                PrintTableHelper printTableHelper = new PrintTableHelper(PageFrame);
                printTableHelper.Tabs = new Double[9] { 0, tabProofDescription, tabProofValue, 55, 70, 90, 105, 125, 145 };
                // The parameter values use the x-direction factors `Psi_sN_x`, `Psi_edN_x` and
                // `Psi_coN_x`, with the shared `Psi_cN` and `Psi_cpN`.
                printTableHelper.Print(g, new String[]{    $"{h_ef.ToPrintableString()} {_linearUnitSymbol}",
                $"{N_b.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{s_crN.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_sN.ToPrintableString()}",
                $"{c_crN.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_edN.ToPrintableString()}",
                $"{Psi_coN.ToPrintableString()}",
                $"{Psi_cN.ToPrintableString()}",
                $"{Psi_cpN.ToPrintableString()}"},
                new String[]{ _calculationService.SelectedRail.Properties.hef == null ? "-" : _calculationService.SelectedRail.Properties.hef.ToString(_linearUnit,false),
                maxProof.MaxProofs.Vcp_x.Nb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcp_x.s_cr_N.ToString(_linearUnit,false),
                maxProof.MaxProofs.Vcp_x.Psi_sN_x.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcp_x.c_cr_N.ToString(_linearUnit,false),
                maxProof.MaxProofs.Vcp_x.Psi_edN_x.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcp_x.Psi_coN_x.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcp_x.Psi_cN.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcp_x.Psi_cpN.ToString(m_psiFormatString)
                });
                PageFrame.OutTextRow(false);
            }
        }

        /// <summary>
        /// Prints the concrete edge breakout for perpendicular shear. It needs a `V_cb` entry with
        /// an `IAnchorProofICC` proof. It is also skipped when the concrete edge failure type is
        /// `CalculatedReinforcement`.
        /// </summary>
        protected override void PrintConcreteEdgeFailure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.V_cb != null && m_anchorProof.V_cb.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.V_cb.Proof as IAnchorProofICC;

                // With `CalculatedReinforcement` selected, this section produces no output, not
                // even its leading blank row.
                if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
                {
                    PageFrame.OutTextRow(false);
                    CheckPagination(11);
                    PageFrame.OutTextRowf(g, B($"{ShearLoad} {Perpendicular}- {ConcreteBreakout}"));
                    PageFrame.OutTextRow(false);
                    // The formula flags (false, true, false) select the perpendicular edge form.
                    // The other three edge sections pass their own combinations.
                    PageFrame.OutTextRowf(g, GetConcreteEdgeFailureFormula(false, true, false).ToPrintableString());
                    PageFrame.OutTextRow(false);
                    Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.V_cb.dx.Value(_linearUnit), _linearUnit);
                    PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.V_cb.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.V_cb.Vcb.Beta < ProgramProperties.MaxStressUtilization);
                    if (maxProof.MaxProofs.V_cb.Vcb.Beta > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }


                    m_tableHelper.Print(g, new String[] {   $"{V("V", "cb,y")} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{V(Phi)}{Dot}{V("V", "cb,y")} {_pointloadUnitSymbol}",
                                                            $"{V_a_ua_y} {_pointloadUnitSymbol}",
                                                            $"{Beta_V_y.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.V_cb.Vcb.Vcb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cb.Vcb.Phi_Vcb.ToString(m_phiFormatString),maxProof.MaxProofs.V_cb.Vcb.Phi_x_Vcb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cb.Vcb.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.V_cb.Vcb.Beta)});
                    PageFrame.OutTextRow(false);
                    // The second table uses `m_tableHelper` again. Nine headers pair with nine
                    // values. The `C_1` value is taken from `Position.Geometry.c11`, not from the
                    // proof.
                    m_tableHelper.Print(g, new String[]{
                $"{s_crV.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_sV.ToPrintableString()}",
                $"{c_crV.ToPrintableString()} {_linearUnitSymbol}",
                $"{C_1.ToPrintableString()} {_linearUnitSymbol}",
                $"{V_b.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{Psi_coV.ToPrintableString()}",
                $"{Psi_cV.ToPrintableString()}",
                $"{Psi_hV.ToPrintableString()}",
                $"{h_crV.ToPrintableString()} {_linearUnitSymbol}"},
                new String[]{
                maxProof.MaxProofs.V_cb.Vcb.S_cr_V.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cb.Vcb.Psi_sV.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cb.Vcb.C_cr_V.ToString(_linearUnit,false),
                Position.Geometry.c11.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cb.Vcb.Vb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cb.Vcb.Psi_coV.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cb.Vcb.Psi_cV.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cb.Vcb.Psi_hV.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cb.Vcb.h_cr_V.ToString(_linearUnit,false)
                });
                    PageFrame.OutTextRow(false);
                }
            }
        }

        /// <summary>
        /// Prints the concrete edge breakout for longitudinal shear from the `Vcb_x` proof. It is
        /// skipped when the entry is missing or not `IAnchorProofICC`, and also for
        /// `CalculatedReinforcement`.
        /// </summary>
        protected void PrintConcreteEdge_X_Failure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.Vcb_x != null && m_anchorProof.Vcb_x.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.Vcb_x.Proof as IAnchorProofICC;

                if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
                {
                    PageFrame.OutTextRow(false);
                    CheckPagination(11);
                    PageFrame.OutTextRowf(g, B($"{ShearLoad} {Longitudinal} - {Longitudinal} {ConcreteBreakout}"));
                    PageFrame.OutTextRow(false);
                    PageFrame.OutTextRowf(g, GetConcreteEdgeFailureFormula(false, false, true).ToPrintableString());
                    PageFrame.OutTextRow(false);
                    Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.Vcb_x.dx.Value(_linearUnit), _linearUnit);
                    // Flag and red note use `Vcb_x.Beta`. The anchor number is the `Vcb_x` index
                    // plus one.
                    PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.Vcb_x.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.Vcb_x.Beta < ProgramProperties.MaxStressUtilization);
                    if (maxProof.MaxProofs.Vcb_x.Beta > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }


                    m_tableHelper.Print(g, new String[] {   $"{V("V", "cb,x")} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{V(Phi)}{Dot}{V("V", "cb,x")} {_pointloadUnitSymbol}",
                                                            $"{V_a_ua_x} {_pointloadUnitSymbol}",
                                                            $"{Beta_V_x.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.Vcb_x.Vcb_x.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcb_x.Phi_cV.ToString(m_phiFormatString),maxProof.MaxProofs.Vcb_x.Phi_cV_x_Vcb_x.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcb_x.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.Vcb_x.Beta)});
                    PageFrame.OutTextRow(false);
                    // Eight headers pair with eight values. `C_2` shows `ca2_red`, and the two
                    // areas are printed in `_surfaceUnit` with `_surfaceUnitFormat`.
                    m_tableHelper.Print(g, new String[]{
                $"{C_2.ToPrintableString()} {_linearUnitSymbol}",
                $"{V_b.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{A_vCo.ToPrintableString()} {_surfaceUnitSymbol}",
                $"{A_vC.ToPrintableString()} {_surfaceUnitSymbol}",
                $"{Psi_edN.ToPrintableString()}",
                $"{Psi_cV.ToPrintableString()}",
                $"{Psi_hV.ToPrintableString()}",
                $"{Psi_ecV.ToPrintableString()}"},
                new String[]{
                maxProof.MaxProofs.Vcb_x.ca2_red.ToString(_linearUnit,false),
                maxProof.MaxProofs.Vcb_x.Vb_x.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcb_x.AVco.ToString(_surfaceUnit,_surfaceUnitFormat,false),
                maxProof.MaxProofs.Vcb_x.AVc.ToString(_surfaceUnit,_surfaceUnitFormat,false),
                maxProof.MaxProofs.Vcb_x.Psi_edV.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcb_x.Psi_cV.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcb_x.Psi_hV.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcb_x.Psi_ecV.ToString(m_psiFormatString)
                });
                    PageFrame.OutTextRow(false);
                }
            }
        }

        /// <summary>
        /// Prints the edge breakout for longitudinal shear parallel to the edge from the `Vcb_x1`
        /// proof. It has the same presence and reinforcement checks as the other longitudinal edge
        /// section.
        /// </summary>
        protected void PrintConcreteEdge90_X_Failure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.Vcb_x1 != null && m_anchorProof.Vcb_x1.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.Vcb_x1.Proof as IAnchorProofICC;

                if (Position.Material.ConcreteEdgeFailureType != EConcreteEdgeFailureType.CalculatedReinforcement)
                {
                    PageFrame.OutTextRow(false);
                    CheckPagination(11);
                    PageFrame.OutTextRowf(g, B($"{ShearLoad} {Longitudinal}, {ParallelToEdge} - {ConcreteBreakout}"));
                    PageFrame.OutTextRow(false);
                    // The formula flags (true, false, true) select this section's form of the edge
                    // formula.
                    PageFrame.OutTextRowf(g, GetConcreteEdgeFailureFormula(true, false, true).ToPrintableString());
                    PageFrame.OutTextRow(false);
                    Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.Vcb_x1.dx.Value(_linearUnit), _linearUnit);
                    PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.Vcb_x1.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.Vcb_x1.Beta < ProgramProperties.MaxStressUtilization);
                    if (maxProof.MaxProofs.Vcb_x1.Beta > ProgramProperties.MaxStressUtilization)
                    {
                        PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                    }


                    m_tableHelper.Print(g, new String[] {   $"{V("V", "cb,x||")} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{V(Phi)}{Dot}{V("V", "cb,x||")} {_pointloadUnitSymbol}",
                                                            $"{V_a_ua_x} {_pointloadUnitSymbol}",
                                                            $"{Beta_V_x.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.Vcb_x1.Vcb_x1.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcb_x1.Phi_cV.ToString(m_phiFormatString),maxProof.MaxProofs.Vcb_x1.Phi_cV_x_Vcb_x1.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcb_x1.Vua_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.Vcb_x1.Beta)});
                    PageFrame.OutTextRow(false);
                    // `C_1` shows `ca1_red`. The areas are `AVco_x1` and `AVc_x1`, and the factors
                    // come from `Vcb_x1`.
                    m_tableHelper.Print(g, new String[]{
                $"{C_1.ToPrintableString()} {_linearUnitSymbol}",
                $"{V_b.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{A_vCo.ToPrintableString()} {_surfaceUnitSymbol}",
                $"{A_vC.ToPrintableString()} {_surfaceUnitSymbol}",
                $"{Psi_edV.ToPrintableString()}",
                $"{Psi_cV.ToPrintableString()}",
                $"{Psi_hV.ToPrintableString()}",
                $"{Psi_ecV.ToPrintableString()}"},
                new String[]{
                maxProof.MaxProofs.Vcb_x1.ca1_red.ToString(_linearUnit,false),
                maxProof.MaxProofs.Vcb_x1.Vb_x1.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Vcb_x1.AVco_x1.ToString(_surfaceUnit,_surfaceUnitFormat,false),
                maxProof.MaxProofs.Vcb_x1.AVc_x1.ToString(_surfaceUnit,_surfaceUnitFormat,false),
                maxProof.MaxProofs.Vcb_x1.Psi_edV.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcb_x1.Psi_cV.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcb_x1.Psi_hV.ToString(m_psiFormatString),
                maxProof.MaxProofs.Vcb_x1.Psi_ecV.ToString(m_psiFormatString)
                });
                    PageFrame.OutTextRow(false);
                }
            }
        }

        /// <summary>
        /// Prints the edge breakout for perpendicular shear parallel to the edge from the `V_cb90`
        /// proof. Unlike the other three edge sections, it is not skipped when the failure type is
        /// `CalculatedReinforcement`.
        /// </summary>
        protected override void PrintConcreteEdge90Failure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.V_cb90 != null && m_anchorProof.V_cb90.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.V_cb90.Proof as IAnchorProofICC;

                PageFrame.OutTextRow(false);
                CheckPagination(11);
                PageFrame.OutTextRowf(g, B($"{ShearLoad} {Perpendicular}, {ParallelToEdge} - {ConcreteBreakout}"));
                PageFrame.OutTextRow(false);
                // The formula flags (true, true, false) select the perpendicular, parallel-to-edge
                // form.
                PageFrame.OutTextRowf(g, GetConcreteEdgeFailureFormula(true, true, false).ToPrintableString());
                PageFrame.OutTextRow(false);
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.V_cb90.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.V_cb90.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.V_cb90.Vcb90.Beta < ProgramProperties.MaxStressUtilization);
                if (maxProof.MaxProofs.V_cb90.Vcb90.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }


                // The design-resistance header is built by passing `Phi + "V"` as the symbol, so
                // Phi and V form one symbol name. The utilisation label is `Beta_V_y90`.
                m_tableHelper.Print(g, new String[] {   $"{V("V", "cb,y,||")} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{V(Phi + "V", "cb,y,||")} {_pointloadUnitSymbol}",
                                                            $"{V_a_ua_y} {_pointloadUnitSymbol}",
                                                            $"{Beta_V_y90.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.V_cb90.Vcb90.Vcb90.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cb90.Vcb90.Phi_Vcb.ToString( m_phiFormatString),maxProof.MaxProofs.V_cb90.Vcb90.Phi_x_Vcb90.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cb90.Vcb90.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.V_cb90.Vcb90.Beta)});
                PageFrame.OutTextRow(false);
                // Seven headers pair with seven values. `C_2` shows `ca2` of the `Vcb90` proof,
                // and `V_b_y` shows its `Vb`.
                m_tableHelper.Print(g, new String[]{
                $"{C_2.ToPrintableString()} {_linearUnitSymbol}",
                $"{V_b_y.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{c_crV.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_coV.ToPrintableString()}",
                $"{Psi_cV.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{h_crV.ToPrintableString()} {_linearUnitSymbol}",
                $"{Psi_hV.ToPrintableString()}"},
                new String[]{
                maxProof.MaxProofs.V_cb90.Vcb90.ca2.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cb90.Vcb90.Vb.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.V_cb90.Vcb90.C_cr_V.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cb90.Vcb90.Psi_coV.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cb90.Vcb90.Psi_cV.ToString(m_psiFormatString),
                maxProof.MaxProofs.V_cb90.Vcb90.h_cr_V.ToString(_linearUnit,false),
                maxProof.MaxProofs.V_cb90.Vcb90.Psi_hV.ToString(m_psiFormatString)
                });
                PageFrame.OutTextRow(false);
            }
        }

        /// <summary>
        /// Prints the pullout check for the governing anchor, if an `N_p` entry with an
        /// `IAnchorProofICC` proof exists. Unlike the neighbouring sections, it writes no blank row
        /// before `CheckPagination` and none after its last table.
        /// </summary>
        protected override void PrintPulloutFailure(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;

            if (m_anchorProof.N_p != null && m_anchorProof.N_p.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.N_p.Proof as IAnchorProofICC;

                CheckPagination(11);
                PageFrame.OutTextRowf(g, B($"{TensionLoad} - {PullOutFailure}"));
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, GetPullOutFailureFormula().ToPrintableString());
                PageFrame.OutTextRow(false);
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.N_p.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.N_p.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", maxProof.MaxProofs.N_p.Npn.Beta < ProgramProperties.MaxStressUtilization);
                if (maxProof.MaxProofs.N_p.Npn.Beta > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }

                // The result table uses `m_tableHelper`. As in the cone section, the
                // design-resistance header gets the "0.75" prefix in seismic design while the
                // number comes from `Phi_x_Npn`.
                m_tableHelper.Print(g, new String[] {   $"{N_pn.ToPrintableString()} {_pointloadUnitSymbol}",
                                                            $"{V(Phi)}",
                                                            $"{(Position.DesignCodeOptions.Icc.IsSeismicDesign ? 0.75.ToString("0.00") : string.Empty)}{V(Phi)}{Dot}{N_pn.ToPrintableString()} {_pointloadUnitSymbol}",
                                                            $"{N_a_ua} {_pointloadUnitSymbol}",
                                                            $"{Beta_N.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.N_p.Npn.Npn.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.N_p.Npn.Phi_pn.ToString(m_phiFormatString),maxProof.MaxProofs.N_p.Npn.Phi_x_Npn.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.N_p.Npn.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.N_p.Npn.Beta)});
                PageFrame.OutTextRow(false);
                // Three parameters follow: the bearing area `Abrg` in `_surfaceUnit`, formatted
                // with `_mainLinearUnitFormat`, then `Np` and `Psi_cp`.
                m_tableHelper.Print(g, new String[]{
                $"{V("A", "brg")} {_surfaceUnitSymbol}",
                $"{N_p.ToPrintableString()} {_pointloadUnitSymbol}",
                $"{Psi_cp.ToPrintableString()}"},
                new String[]{
                maxProof.MaxProofs.N_p.Npn.Abrg.ToString(_surfaceUnit,_mainLinearUnitFormat),
                maxProof.MaxProofs.N_p.Npn.Np.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.N_p.Npn.Psi_cp.ToString(m_psiFormatString)
                });
            }
        }

        /// <summary>
        /// Prints the concrete interaction of tension with both shear directions from the
        /// `Nnc_Vncy_VncxInteraction` proof. It shows a heading, the anchor line, three formula
        /// rows, a nine-column table of design strengths, demands and utilisations, and then one of
        /// two result layouts depending on the exponent.
        /// </summary>
        protected override void PrintCombinedLoading(Graphics g)
        {
            IAnchorMaxProofsICCTotal m_anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor as IAnchorMaxProofsICCTotal;
            // `m_betaMax` starts at 0 and is set only inside the block. It drives just the heading
            // flag and the red note.
            Double m_betaMax = 0;
            if (m_anchorProof.Nnc_Vncy_VncxInteraction != null && m_anchorProof.Nnc_Vncy_VncxInteraction.Proof is IAnchorProofICC)
            {
                IAnchorProofICC maxProof = m_anchorProof.Nnc_Vncy_VncxInteraction.Proof as IAnchorProofICC;
                m_betaMax = maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta;

                PageFrame.OutTextRow(false);
                CheckPagination(12);
                PageFrame.OutTextRowf(g, B($"{ToTitleCase(CombinedLoading)}"));
                PageFrame.OutTextRow(false);
                Linear x0 = new Linear(Position.Loads.Pointloads[0].x[_linearUnit] + maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.dx.Value(_linearUnit), _linearUnit);
                PageFrame.OutTextRowf(g, $"{mostUnfavourableAnchor}: {m_anchorProof.Nnc_Vncy_VncxInteraction.Index + 1}, {loadPosition} {V("x", "chb.1")} = {x0.ToString(_linearUnit)}", m_betaMax < ProgramProperties.MaxStressUtilization);
                if (m_betaMax > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.OutTextRow(false);
                // Three formula rows are written: the tension form, then the shear form with flags
                // (false, true), then with flags (true, false).
                PageFrame.OutTextRowf(g, GetConcreteCombinedLoadsNncFormula().ToPrintableString());
                PageFrame.OutTextRowf(g, GetConcreteCombinedLoadsVncFormula(false, true).ToPrintableString());
                PageFrame.OutTextRowf(g, GetConcreteCombinedLoadsVncFormula(true, false).ToPrintableString());
                PageFrame.OutTextRow(false);
                PrintTableHelper printTableHelper = new PrintTableHelper(PageFrame);
                printTableHelper.Tabs = new Double[9] { 0, tabProofDescription, tabProofValue, 55, 70, 90, 105, 125, 145 };

                // Headers and values pair in threes: tension, y shear, x shear, each as design
                // strength, demand and utilisation. A null design strength prints "0" instead of a
                // formatted quantity.
                printTableHelper.Print(g, new String[] {  $"{Phi_Nnc.ToPrintableString()}",
                                                            $"{N_a_ua} {_pointloadUnitSymbol}",
                                                            $"{Beta_N.ToPrintableString()}",
                                                            $"{Phi_Vnc_y.ToPrintableString() }",
                                                            $"{V_a_ua_y} {_pointloadUnitSymbol}",
                                                            $"{Beta_V_y.ToPrintableString()}",
                                                            $"{Phi_Vnc_x.ToPrintableString()}",
                                                            $"{V_a_ua_x} {_pointloadUnitSymbol}",
                                                            $"{Beta_V_x.ToPrintableString()}"},
                                                            new String[]{
                maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_Nnc == null ? "0" : maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_Nnc.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Na_ua.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta_Nnc),
                maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_VncY == null ? "0" : maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_VncY.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Va_uaY.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta_VncY),
                maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_VncX == null ? "0" : maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Phi_x_VncX.ToString(_pointloadUnit, _mainPointloadUnitFormat),
                maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Va_uaX.ToString(_pointloadUnit, _mainPointloadUnitFormat), GetStressText(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta_VncX)});
                PageFrame.OutTextRow(false);

                // An exponent differing from 1.0 by at least 0.001 prints the power-sum layout,
                // with the exponent formatted "0.0##". For example, 1.6667 prints "1.667" and 2
                // prints "2.0". An exponent within 0.001 of 1.0, such as 1.0004, takes the other
                // branch.
                if (Math.Abs(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.AlphaExponent - 1.0) >= 0.001)
                {
                    printTableHelper = new PrintTableHelper(PageFrame);
                    // The power-sum layout has four columns with its own tab stops, independent of
                    // the nine-column table above.
                    printTableHelper.Tabs = new Double[9] { 0, 15, 40, 55, 70, 90, 105, 125, 145 };
                    printTableHelper.Print(g, new String[] {    $"{S("a")}",
                                                                $"{Beta_N.ToPrintableString()}{TS("a")}+{Beta_V_y.ToPrintableString()}{TS("a")}+{Beta_V_x.ToPrintableString()}{TS("a")}",
                                                               $"{S("#163")}",
                                                                (1.0).ToString("0.0")

                    }, new String[]{maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.AlphaExponent.ToString("0.0##"),
                                    GetStressText(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta),
                                     getCompareSign(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta,1),
                (1.0).ToString("0.0")});
                }
                else
                {
                    printTableHelper = new PrintTableHelper(PageFrame);
                    // Linear layout for an exponent of 1. The header shows the three betas summed
                    // and divided by 1.20, followed by the interaction value, its comparison
                    // against 1 and the limit. The value is `Beta` from the proof and is not
                    // computed here.
                    printTableHelper.Tabs = new Double[8] { 0, 35, 50, 65, 85, 100, 120, 140 };
                    printTableHelper.Print(g, new String[] {    $"({Beta_N.ToPrintableString()}+{Beta_V_y.ToPrintableString()}+{Beta_V_x.ToPrintableString()}) /1.20",
                                                               $"{S("#163")}",
                                                                (1.0).ToString("0.0")

                    }, new String[]{
                                    GetStressText(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta),
                                     getCompareSign(maxProof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta,1),
                (1.0).ToString("0.0")});
                }
                // One empty row follows whichever layout was printed. It closes the concrete part
                // started by `PrintConcrete`.
                PageFrame.OutTextRow(false);
            }

        }
        #endregion
    }
}
