/*
 * Prints result tables for the bolt and channel proofs of a report, all placed through the shared
 * PageFrame cursor. printTableNssVss and printTableM0ss follow the same steps: read the ICC proof
 * totals from _calculationService, find the load case that governs for the selected bolt, write a
 * heading row with an optional red failure line, then draw a nine-column table just below that
 * heading. Each table method pulls PageFrame.Row back one row before building the table and again
 * after drawing it. PrintChannelProofs sets the order of the channel tables. It prints the
 * bolt-dependent tables only when a bolt is selected.
 */
using System.Drawing;
using System.Linq;
using SellaVia.Measurement;
using SellaVia.WPF.Controlls;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using SellaVia.Common;
using VALDEZO.Printing.TableCells;
using FentaVan.Printing.Table;
using VALDEZO.Printing.Extensions;
using FentaVan.Formula;
using SellaVia.Formulas;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
    {
        /// <summary>
        /// Prints the combined tension and shear check for the bolt index returned by
        /// GetMaxBeta_Nss_Vss_Interaction_BoltIndex. It prints a heading, then a one-row table with
        /// ratios, the exponent, the interaction value and its comparison against 1.0.
        /// </summary>
        protected virtual void printTableNssVss(Graphics g)
        {
            var boltProofTotal = _calculationService.BoltProofTotal as IBoltProofTotalICC;

            // SelectedBoltProof is used here only to decide whether anything is printed; the proof
            // whose values fill the table is fetched again further down for the governing load
            // case.
            var boltProof = boltProofTotal.SelectedBoltProof;
            if (boltProof != null)
            {
                // Two units are taken off the client width, matching the table's left edge of
                // ClientBound.Left + 1 and its width of ClientBound.Width - 2, so the table is
                // inset by one unit on each side.
                double pageBodyWidth = PageFrame.ClientBound.Width - 2;

                // The nine fractions add up to 1.00, so the columns fill pageBodyWidth exactly;
                // with a body width of 180 the first three columns are 21.6, 28.8 and 21.6 wide.
                double[] columnPercent = new double[]
                {
                    0.12, 0.16, 0.12, 0.12, 0.10, 0.15, 0.02, 0.12, 0.09,
                };

                double[] columnWidth = columnPercent.Select(n => n * pageBodyWidth).ToArray();

                var bolt = _calculationService.SelectedBolt;
                // The index selects the entry in BoltProofsPerLoad whose proof for this bolt has
                // the largest interaction value; the heading shows it 1-based, so index 0 prints
                // as 1.
                var _index = boltProofTotal.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(bolt);
                boltProof = boltProofTotal.BoltProofsPerLoad[_index].GetBoltProof(bolt);

                // The pagination check runs before anything of this section is written.
                this.CheckPagination(5);
                // The boolean argument is true only while the interaction value is strictly below
                // MaxStressUtilization.
                PageFrame.OutTextRowf(g, $"{ToTitleCase(ResultResource.CombinedLoading)}, {ResultResource.mostUnfavourableScrew}: {_index + 1}",
                    boltProof.BetaNss2_BetaVss2 < ProgramProperties.MaxStressUtilization);

                // This test uses a strict greater-than, so a value exactly equal to
                // MaxStressUtilization gives false in the heading flag above and also prints no
                // red failure line.
                if (boltProof.BetaNss2_BetaVss2 > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X + 0 * MillimeterXTextScale,
                        PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
                }
                // The row counter is stepped back one row before the table is anchored at
                // PageFrame.Current.Y - 1.5.
                PageFrame.Row--;
                // One body row below the header, with nine columns taken from columnWidth.
                Table resultTable0 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2,
                    1, columnWidth);
                // Header cells draw no frame of their own; each header content sets FrameCell to
                // bottom, so only a rule under the header appears.
                resultTable0.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

                resultTable0.HeaderHeight = tableRowHeight;
                resultTable0.RowHeight = tableRowHeight;

                resultTable0.HeaderCells[0].Content = new FormatCell(V("N", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.HeaderCells[1].Content = new FormatCell(Beta_N.ToPrintableString() + "=" + V("N", "b", "ua") + "/" + V(Phi) + V("N", "ss"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.HeaderCells[2].Content = new FormatCell(V("V", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                resultTable0.HeaderCells[3].Content = new FormatCell(Beta_V.ToPrintableString() + "=" + V("V", "b", "ua") + "/" + V(Phi) + V("V", "ss"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                resultTable0.HeaderCells[4].Content = new FormatCell(S("a"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                // Header text for the interaction formula, the tension ratio and the shear ratio
                // each raised to the exponent a, whose value is printed in column 4.
                resultTable0.HeaderCells[5].Content = new FormatCell(Beta_NV.ToPrintableString() + "=" + Beta_N.ToPrintableString() + TS("a")
                    + "+" + Beta_V.ToPrintableString() + TS("a"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                resultTable0.HeaderCells[6].Content = new FormatCell(S("#163"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // Column 7 always holds the limit 1.0 that the interaction value is compared
                // against.
                resultTable0.HeaderCells[7].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.HeaderCells[8].Content = new FormatCell(Beta_NV.ToPrintableString(), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                for (int j = 0; j < resultTable0.Colums; j++)
                {
                    resultTable0.Cells[0, j].IsDrawCellFrame = false;
                }

                // Forces are formatted in the report's point-load unit with the main point-load
                // format.
                resultTable0.Cells[0, 0].Content = new ValueCell(boltProof.Nua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                resultTable0.Cells[0, 1].Content = new ValueCell(boltProof.BetaN_ss.ToString(m_betaFormatString), PageFrame.Font);

                resultTable0.Cells[0, 2].Content = new ValueCell(boltProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                resultTable0.Cells[0, 3].Content = new ValueCell(boltProof.BetaV_ss.ToString(m_betaFormatString), PageFrame.Font);

                // The exponent is printed as the literal "2", matching the squared terms in
                // BetaNss2_BetaVss2.
                resultTable0.Cells[0, 4].Content = new FormatCell("2", PageFrame.Font);
                // When Phi_x_VssM has a value, the interaction columns show "N/A" and the
                // comparison shows "-". The combined check is printed only when Phi_x_VssM is
                // null. Columns 5 and 8 print the same text.
                resultTable0.Cells[0, 5].Content = new FormatCell(boltProof.Phi_x_VssM == null ?
                    GetStressText(boltProof.BetaNss2_BetaVss2, null) : "N/A", PageFrame.Font);

                // getCompareSign gets the interaction value and 1.0, for the sign between column 5
                // and the limit in column 7.
                resultTable0.Cells[0, 6].Content = new FormatCell(boltProof.Phi_x_VssM == null ?
                    getCompareSign(boltProof.BetaNss2_BetaVss2, 1d) : "-", PageFrame.Font);
                resultTable0.Cells[0, 7].Content = new FormatCell((1.0).ToString("0.0"), PageFrame.Font);
                resultTable0.Cells[0, 8].Content = new FormatCell(boltProof.Phi_x_VssM == null ?
                    GetStressText(boltProof.BetaNss2_BetaVss2, null) : "N/A", PageFrame.Font);
                resultTable0.Draw(g, PageFrame);

                // After drawing, the row counter is stepped back again.
                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Prints the shear-with-lever-arm check for the bolt index returned by
        /// GetMaxBeta_Mss_BoltIndex. It uses a three-row table: moment and lever-arm values, then a
        /// row of sub-headers, then the resulting shear capacity compared with the applied shear.
        /// </summary>
        protected virtual void printTableM0ss(Graphics g)
        {
            var boltProofTotal = _calculationService.BoltProofTotal as IBoltProofTotalICC;

            var boltProof = boltProofTotal.SelectedBoltProof;
            if (boltProof != null)
            {
                double pageBodyWidth = PageFrame.ClientBound.Width - 2;

                double[] columnPercent = new double[]
                {
                    0.12, 0.16, 0.12, 0.12, 0.10, 0.15, 0.02, 0.12, 0.09,
                };

                double[] columnWidth = columnPercent.Select(n => n * pageBodyWidth).ToArray();

                var bolt = _calculationService.SelectedBolt;
                // The governing load case here is the one with the largest BetaV_ssM for the
                // selected bolt, which can differ from the one used by printTableNssVss.
                var _index = boltProofTotal.GetMaxBeta_Mss_BoltIndex(bolt);
                boltProof = boltProofTotal.BoltProofsPerLoad[_index].GetBoltProof(bolt);

                // A new page is started when 8 or fewer rows remain, so the heading and the
                // three-row table are not split across pages.
                if (PageFrame.RowDistanceToPageEnd() <= 8)
                {
                    PageFrame.NewPage();
                }
                // The heading flag is true only while BetaV_ssM is strictly below
                // MaxStressUtilization. The red line below needs a strict greater-than, so an
                // equal value triggers neither.
                PageFrame.OutTextRowf(g, $"{ResultResource.MaximumShearLoadWithLeverArmBolt}: {ResultResource.Screw} {_index + 1}",
                    boltProof.BetaV_ssM < ProgramProperties.MaxStressUtilization);

                if (boltProof.BetaV_ssM > ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X + 0 * MillimeterXTextScale,
                        PageFrame.Row, $"    </BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
                }
                PageFrame.Row--;
                // Three body rows: row 0 holds values, row 1 is a second header line for the shear
                // part, row 2 holds the shear values.
                Table resultTable0 = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2,
                    3, columnWidth);
                resultTable0.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);

                resultTable0.HeaderHeight = tableRowHeight;
                resultTable0.RowHeight = tableRowHeight;

                resultTable0.HeaderCells[0].Content = new FormatCell(V("M", "0", "ss") + " " + _pointMomentUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.HeaderCells[1].Content = new FormatCell(V("N", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // Header for the axial reduction factor, one minus Nua divided by phi times Nss,
                // whose value is computed below.
                resultTable0.HeaderCells[2].Content = new FormatCell(V("1-N", "b", "ua") + "/" + V(Phi) + Dot + V("N", "ss"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                resultTable0.HeaderCells[3].Content = new FormatCell(V("M", "ss") + " " + _pointMomentUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                // Header cells 6 to 8 are left empty; row 0 has nothing in those columns.
                resultTable0.HeaderCells[4].Content = new FormatCell(V("l",string.Empty) + " " + _linearUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                resultTable0.HeaderCells[5].Content = new FormatCell(V(S("a"), "M"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                resultTable0.HeaderCells[6].Content = new ValueCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.HeaderCells[7].Content = new ValueCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.HeaderCells[8].Content = new ValueCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                for (int j = 0; j < resultTable0.Colums; j++)
                {
                    resultTable0.Cells[0, j].IsDrawCellFrame = false;
                }

                resultTable0.Cells[0, 0].Content = new ValueCell(boltProof.M0ss.ToString(_pointMomentUnit, _mainPointloadUnitFormat, false), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                resultTable0.Cells[0, 1].Content = new ValueCell(boltProof.Nua
                    .ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                // The reduction factor is 1 - Nua / Phi_x_Nss; with Nua 20 and Phi_x_Nss 50 it is
                // 1 - 0.4 and prints as "0.60".
                var N_temp = 1 - boltProof.Nua / boltProof.Phi_x_Nss;

                resultTable0.Cells[0, 2].Content = new ValueCell(N_temp.ToString("0.00"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[0, 3].Content = new ValueCell(boltProof.Mss.ToString(_pointMomentUnit, _mainPointloadUnitFormat, false), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // Lever arm and degree of restraint come from Position.Bolt rather than from the
                // proof, so they are the same whichever load case governs.
                resultTable0.Cells[0, 4].Content = new ValueCell(Position.Bolt.LeverArm.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // The "0.0##" format keeps at least one and at most three decimals: 1 prints as
                // "1.0", 0.66667 as "0.667".
                resultTable0.Cells[0, 5].Content = new ValueCell(Position.Bolt.DegreeOfRestraint.ToString("0.0##"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[0, 6].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[0, 7].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[0, 8].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // Row 1 is filled with formula labels, so it reads as a second header even though
                // it is a body row.
                for (int j = 0; j < resultTable0.Colums; j++)
                {
                    resultTable0.Cells[1, j].IsDrawCellFrame = false;
                }

                resultTable0.Cells[1, 0].Content = new FormatCell(V("V", "", "ss,M") + " " + _pointloadUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 1].Content = new FormatCell(V(Phi, string.Empty), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 2].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 3].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 4].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 5].Content = new FormatCell(V(Phi, string.Empty) + Dot + V("V", "ss,M") + " " + _pointloadUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 6].Content = new FormatCell(S("#179"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 7].Content = new FormatCell(V("V", "b", "ua") + " " + _pointloadUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                resultTable0.Cells[1, 8].Content = new FormatCell(Beta_V.ToPrintableString(), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                for (int j = 0; j < resultTable0.Colums; j++)
                {
                    resultTable0.Cells[2, j].IsDrawCellFrame = false;
                }
                // In row 2 only columns 0, 1 and 5 to 8 get content; columns 2 to 4 are not
                // assigned. The shear values print "N/A" when Phi_x_VssM is null.
                resultTable0.Cells[2, 0].Content = new ValueCell(boltProof.Phi_x_VssM != null ?
                    boltProof.VssM.ToString(_pointloadUnit, _mainPointloadUnitFormat, false) :
                    "N/A", PageFrame.Font);

                resultTable0.Cells[2, 1].Content = new ValueCell(boltProof.Phi_M0ss.ToString(m_phiFormatString), PageFrame.Font);
                resultTable0.Cells[2, 5].Content = new ValueCell(boltProof.Phi_x_VssM != null ?
                    boltProof.Phi_x_VssM.ToString(_pointloadUnit, _mainPointloadUnitFormat, false) :
                    "N/A", PageFrame.Font);
                // The comparison sign is worked out from the SI values, so it does not depend on
                // the display unit of Phi_x_VssM or Vua.
                resultTable0.Cells[2, 6].Content = new FormatCell(boltProof.Phi_x_VssM != null ?
                    getCompareSign(boltProof.Phi_x_VssM.ValueSI,
                    boltProof.Vua.ValueSI) : "-", PageFrame.Font);
                resultTable0.Cells[2, 7].Content = new ValueCell(boltProof.Vua.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // GetStressText is given 1 here as its second argument, while the interaction
                // table above passes null.
                resultTable0.Cells[2, 8].Content = new FormatCell(GetStressText(boltProof.BetaV_ssM, 1), PageFrame.Font);
                resultTable0.Draw(g, PageFrame);

                PageFrame.Row -= 1;
            }
        }

        /// <summary>
        /// Sets the order of the channel proof output. The tension, shear and interaction tables
        /// and the spacing and bending sections are printed only when a bolt is selected. The
        /// anchor connection and DeltaNd tables are printed in every case, after the bolt tables.
        /// </summary>
        private void PrintChannelProofs(Graphics g)
        {
            if (_calculationService.SelectedBolt != null)
            {
                printTableNsl(g);
                // Each shear table, V1 and V2, is followed by its own interaction table before the
                // next shear table is printed.
                printTableVsl_V1(g);
                printTableNslVsl_V1(g);
                printTableVsl_V2(g);
                printTableNslVsl_V2(g);
                printBoltDistance(g);
                printBendingProof(g);
            }
            PrintAnchor_ConnectionAnchorChannel(g);
            printTableDeltaNd(g);
        }
    }
}
