/*
 * Prints the combined-loading section of a report for the anchor with the largest tension/shear
 * interaction: a heading, reference lines, the anchor number and load position, and a red warning
 * when the interaction exceeds the allowed utilization. It then stacks one-row, seven-column
 * tables for tension resistances, y-shear, reinforcement, x-shear and the interaction sum against
 * 1.0. When the shear proof has a c21 or c22 edge, it adds a second set for whichever of those
 * edges is chosen. Every table follows the same sequence: paginate, place at the frame's current
 * Y, hide the cell frames, fill the cells only if the current row is on the page being rendered,
 * draw, then step the row counter back. The shared PageFrame row and page state and the single
 * colWidths array tie the tables together.
 */
using FentaVan.Printing;
using FentaVan.Printing.Table;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using VALDEZO.Services;
using SellaVia.Measurement;
using System.Drawing;
using System.Linq;
using HT = VALDEZO.Printing.TableCells;
namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHZA_eq :SpecificPrintingSubjectEOTABase
    {
       
        /// <summary>
        /// Writes directly into PageFrame through g. It returns without printing anything when the
        /// selected rail has no interaction proof.
        /// </summary>
        protected void PrintCombinedLoading_With_Reinforcement(Graphics g)
        {
            // Goes from the selected rail's proof, read as an IRailProofEOTA, to the total proof
            // of its most heavily loaded anchor. Every later value comes from this object.
            IAnchorMaxProofsEOTATotal maxProofsTotal = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;

            // With no interaction result the whole section is skipped, including the heading, so
            // no empty tables are printed.
            if (maxProofsTotal.Nc_p_sp_Vc_cp_Interaction is null)
                return;

            // Leaves one unit on each side, matching the table's left offset of +1 and its width
            // of −2.
            double colWidth = PageFrame.ClientBound.Width - 2;

            // Seven columns at 14% each fill 98% of colWidth. For example, a client width of 180
            // gives colWidth 178, each column 24.92, and a total of 174.44. All tables below reuse
            // this array, so their columns line up vertically.
            double[] colWidths = new double[] { 0.14 * colWidth  // NaEd
                ,0.14 * colWidth // NRd_p
                ,0.14 * colWidth // NRd_c
                ,0.14 * colWidth // NRd_sp
                ,0.14 * colWidth   // NRd_scb
                ,0.14 * colWidth   // NRd
                ,0.14 * colWidth   // Utilization
            };


            // The interaction entry's Proof is read as IAnchorProofEOTA and dereferenced on the
            // next line without a null check, so it must be of that type here.
            IAnchorProofEOTA maxAnchorProof = maxProofsTotal.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA;
            // maxProofs holds the concrete interaction values (tension, shear, reinforcement,
            // x-direction and edge results) that fill every table below.
            IAnchorProofEOTA_Interaction_Concrete maxProofs = maxAnchorProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete;


            // Blank row separating this section from the previous output.
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"), false);
            // The </TAB/…/> tag places the reference text at a fixed distance from the right edge
            // of the client area.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.3"}");
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EOTA TR 047, B.6.2.2.4.2"}");
            // The load position adds the interaction's dx offset to the first point load's x, both
            // read in _linearUnit. For example, x = 1.20 and dx = 0.15 print as 1.35. Pointloads
            // must contain at least one entry.
            Linear maxProofPosition_x = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + maxAnchorProof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.dx[_linearUnit], _linearUnit);
            // Index is zero-based, so anchor 0 is printed as "Anchor 1".
            PageFrame.OutTextRowf(g, $"{ResultResource.Anchor} {maxProofsTotal.Nc_p_sp_Vc_cp_Interaction.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {maxProofPosition_x.ToString(_linearUnit)}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"CEN/TR 17080, 7.3.1.5"}");
            // A bold red line is added before the tables only when the interaction value exceeds
            // the program-wide utilization limit. Below the limit, nothing is printed here.
            if (maxProofs.Beta > ProgramProperties.MaxStressUtilization)
            {

                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>"
                    , isBold: true, color: Color.Red);
            }


            // Called with a row count of 5 before each table, so pagination is decided before the
            // table's Y position is read on the next line.
            CheckPagination(5);
            // The table sits one unit in from the left and 1.5 above the current Y, spans the
            // reduced width, and is given 1 as its fourth argument. Every table below is created
            // with these same arguments.
            Table tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
               , colWidths);

            // The spacing below the table comes from the shared class-level value, so all tables
            // in the section are spaced alike.
            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header cell frames are turned off. Instead, each header content is given a
            // bottom-only frame, which produces a single rule under the header.
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            // Header and data rows use the same shared row height.
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            // Cells are filled only when the current row lies on the page being rendered. tab.Draw
            // sits outside this check, so the table is drawn in either case, with empty content
            // when the check fails.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Each header carries the unit symbol of the point-load unit, so the numeric cells
                // below are printed without units.
                tab.HeaderCells[0].Content = new LaTeXCell($"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,p,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[2].Content = new LaTeXCell($"N_{{Rd,c,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[3].Content = new LaTeXCell($"N_{{Rd,sp,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[4].Content = new LaTeXCell($"N_{{Rd,cb,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // The last column holds the tension utilization as a fraction of the design action
                // over the governing resistance.
                tab.HeaderCells[6].Content = new LaTeXCell($@"\frac{{N^a_{{Ed}}}}{{N_{{Rd,eq}}}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // Data cells are drawn without frames, leaving the header's bottom rule as the
                // only line in the table.
                for (int j = 0; j < tab.Colums; j++)
                {
                    tab.Cells[0, j].IsDrawCellFrame = false;
                }
                // Values are formatted in _pointloadUnit with _mainPointloadUnitFormat. The third
                // argument is false on every value cell in this method.
                tab.Cells[0, 0].Content = new ValueCell(maxProofs.TensionAnchorProof.NaEd.ToString(_pointloadUnit,_mainPointloadUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(maxProofs.TensionAnchorProof.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 2].Content = new ValueCell(maxProofs.TensionAnchorProof.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The splitting value is optional. When Nsp is null the cell shows "N/A", and that
                // value is also left out of the minimum and maximum below.
                tab.Cells[0, 3].Content = new ValueCell(maxProofs.TensionAnchorProof.Nsp is null ? "N/A" : maxProofs.TensionAnchorProof.Nsp.NRd_sp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // This column is always printed as "N/A"; no value is read for it.
                tab.Cells[0, 4].Content = new ValueCell("N/A", PageFrame.Font);
                // The governing resistance is the smallest of NRd_p, NRd_c and, if present,
                // NRd_sp. For example, 20, 15 and 12 give 12; without Nsp, 20 and 15 give 15.
                Pointload NRd_eq = maxProofs.TensionAnchorProof.NRd_p < maxProofs.TensionAnchorProof.NRd_c ? maxProofs.TensionAnchorProof.NRd_p : maxProofs.TensionAnchorProof.NRd_c;
                if (!(maxProofs.TensionAnchorProof.Nsp is null) && maxProofs.TensionAnchorProof.Nsp.NRd_sp < NRd_eq)
                {
                    NRd_eq = maxProofs.TensionAnchorProof.Nsp.NRd_sp;
                }
                tab.Cells[0, 5].Content = new ValueCell(NRd_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The utilization is the largest of the pull-out, cone and, if present, splitting
                // betas. For example, 0.5, 0.7 and 0.9 give 0.9. The largest beta pairs with the
                // smallest resistance from above.
                double NaEd_beta = maxProofs.TensionAnchorProof.Beta_N_p > maxProofs.TensionAnchorProof.Beta_N_c ? maxProofs.TensionAnchorProof.Beta_N_p : maxProofs.TensionAnchorProof.Beta_N_c;
                if (!(maxProofs.TensionAnchorProof.Nsp is null) && maxProofs.TensionAnchorProof.Nsp.Beta > NaEd_beta)
                {
                    NaEd_beta = maxProofs.TensionAnchorProof.Nsp.Beta;
                }
                // GetStressText formats the utilization; the Stress table cells use FormatCell
                // rather than ValueCell.
                tab.Cells[0, 6].Content = new FormatCell(GetStressText(NaEd_beta), PageFrame.Font);
            }

            tab.Draw(g, PageFrame);

            // The c11 edge label is printed only when the shear proof reports that edge, and it
            // comes before the y-shear table. The label and the blank row after it are checked
            // against 6 rows instead of 5.
            if (maxProofs.ShearAnchorProof.HasEdgeC11)
            {
                CheckPagination(6);
                PageFrame.OutTextRowf(g, $"{ResultResource.Edge} {V("c", "11")}");
                PageFrame.OutTextRow(false);
            }

            // The row counter is stepped back one before each following table, whether or not the
            // edge label was printed. Every later table repeats this decrement.
            PageFrame.Row--;
            CheckPagination(5);

            tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
              , colWidths);

            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // Columns 2–4 have empty headers because the y-shear check has only one resistance
                // component.
                tab.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[6].Content = new LaTeXCell($@"\frac{{V^a_{{Ed,y}}}}{{ V_{{Rd,y,eq}}}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                for (int j = 0; j < tab.Colums; j++)
                {
                    tab.Cells[0, j].IsDrawCellFrame = false;
                }

                tab.Cells[0, 0].Content = new ValueCell(maxProofs.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(maxProofs.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // With a single component, the governing y-shear resistance equals VRd_cp, so the
                // same value fills both column 1 and column 5.
                tab.Cells[0, 5].Content = new ValueCell(maxProofs.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 6].Content = new FormatCell(GetStressText(maxProofs.ShearAnchorProof.Beta_V_cp), PageFrame.Font);
            }

            tab.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
                   , colWidths);

            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"N_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,re,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[2].Content = new LaTeXCell($"N_{{Rd,a,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd,re/a,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[6].Content = new LaTeXCell($@"\frac{{N_{{Ed,re}}}}{{N_{{Rd,re/a,y,eq}}}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                for (int j = 0; j < tab.Colums; j++)
                {
                    tab.Cells[0, j].IsDrawCellFrame = false;
                }

                // The reinforcement object is read as ISupplementaryReinforcementCEN and
                // dereferenced immediately, so it must have that type whenever this row is filled.
                ISupplementaryReinforcementCEN supplementaryReinforcementCEN = maxProofs.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
                tab.Cells[0, 0].Content = new ValueCell(supplementaryReinforcementCEN.NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(supplementaryReinforcementCEN.NRd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 2].Content = new ValueCell(supplementaryReinforcementCEN.NRd_a.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Column 5 repeats NRd_a, not NRd_re or their minimum.
                tab.Cells[0, 5].Content = new ValueCell(supplementaryReinforcementCEN.NRd_a.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // A BetaA of zero or less is printed as "N/A" instead of a formatted utilization.
                tab.Cells[0, 6].Content = new FormatCell(supplementaryReinforcementCEN.BetaA> 0? GetStressText(supplementaryReinforcementCEN.BetaA) : "N/A", PageFrame.Font);
            }

            tab.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
                  , colWidths);

            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[6].Content = new LaTeXCell($@"\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x,eq}}}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                for (int j = 0; j < tab.Colums; j++)
                {
                    tab.Cells[0, j].IsDrawCellFrame = false;
                }

                // The x-direction shear result is optional. When Vcp_x is null, every filled cell
                // in this row shows "N/A".
                tab.Cells[0, 0].Content = new ValueCell(maxProofs.Vcp_x is null ? "N/A": maxProofs.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tab.Cells[0, 1].Content = new ValueCell(maxProofs.Vcp_x is null ? "N/A" : maxProofs.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Vrk_eq is null exactly when Vcp_x is null, which drives the "N/A" in column 5.
                Pointload Vrk_eq = maxProofs.Vcp_x is null ? null : maxProofs.Vcp_x.VRd_cp_x;
                tab.Cells[0, 5].Content = new ValueCell(Vrk_eq  is null ? "N/A" : Vrk_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // A missing x proof counts as beta 0, and the check below turns 0 into "N/A".
                double V_beta = maxProofs.Vcp_x is null ? 0: maxProofs.Vcp_x.Beta;

                tab.Cells[0, 6].Content = new FormatCell(V_beta > 0 ? GetStressText(V_beta) : "N/A" , PageFrame.Font);
            }

            tab.Draw(g, PageFrame);

            PageFrame.Row--;
            CheckPagination(5);

            tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
                 , colWidths);

            tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tab.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tab.HeaderHeight = tableRowHeight;
            tab.RowHeight = tableRowHeight;
            // Whether the limit is exceeded is based on the Utilization_… value, while the sum
            // cell below shows Beta_comp_…, so the two numbers can differ. beta_exceed is reused
            // and overwritten for the edge c21/c22 interaction row.
            bool beta_exceed = maxProofs.Utilization_Beta_comp_c11_HAL_Exp_15 > ProgramProperties.MaxStressUtilization;
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                tab.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // The header shows the interaction formula, and the following headers show "≤",
                // "1.0" and "β", so the header reads as the check itself.
                tab.HeaderCells[2].Content = new LaTeXCell($@"\frac{{N^a_{{Ed}}}}{{N_{{Rd,eq}}}}+max\left(\frac{{V^a_{{Ed}}}}{{V_{{Rd,eq}}}};\frac{{N_{{Ed,re,y}}}}{{N_{{Rd,re/a,y,eq}}}}\right)", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[4].Content = new LaTeXCell($@"\le", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                tab.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                tab.HeaderCells[6].Content = new LaTeXCell($@"\beta", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                for (int j = 0; j < tab.Colums; j++)
                {
                    tab.Cells[0, j].IsDrawCellFrame = false;
                }

                // Above the limit, the sum is formatted by GetStressText together with the limit;
                // otherwise it is a plain two-decimal number, for example 0.876 printed as "0.88".
                tab.Cells[0, 2].Content = new FormatCell(beta_exceed ? GetStressText(maxProofs.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization) : maxProofs.Beta_comp_c11_HAL_Exp_15.ToString("0.00"), PageFrame.Font);
                // getCompareSign chooses the sign to print by comparing the sum with the program
                // limit.
                tab.Cells[0, 4].Content = new ValueCell(getCompareSign(maxProofs.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                tab.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);
                // The β column uses the same formatting rule as the sum cell: GetStressText when
                // above the limit, otherwise two decimals.
                tab.Cells[0, 6].Content = new FormatCell(beta_exceed ? GetStressText(maxProofs.Utilization_Beta_comp_c11_HAL_Exp_15) : maxProofs.Utilization_Beta_comp_c11_HAL_Exp_15.ToString("0.00"), PageFrame.Font);
            }

            tab.Draw(g, PageFrame);
            // The block for edge c21/c22 is added only when the shear proof reports at least one
            // of those edges.
            if (maxProofs.ShearAnchorProof.HasEdgeC21 || maxProofs.ShearAnchorProof.HasEdgeC22)
            {
                bool c21;
                bool c22;
                // Only c21 present selects c21. Both present selects the edge with the larger
                // Utilization_…_HAL, with ties going to c21; for example, 0.6 against 0.8 selects
                // c22. Only c22 present selects c22. Exactly one of c21 and c22 ends up true.
                if (maxProofs.ShearAnchorProof.HasEdgeC21 && !maxProofs.ShearAnchorProof.HasEdgeC22)
                {
                    c21 = true;
                    c22 = false;
                }
                else if (maxProofs.ShearAnchorProof.HasEdgeC21 && maxProofs.ShearAnchorProof.HasEdgeC22)
                {
                    if (maxProofs.Utilization_Beta_comp_c21_HAL >= maxProofs.Utilization_Beta_comp_c22_HAL)
                    {
                        c21 = true;
                        c22 = false;

                    }
                    else
                    {
                        c21 = false;
                        c22 = true;
                    }
                }
                else
                {
                    c21 = false;
                    c22 = true;
                }

                // The label naming the chosen edge, c21 or c22, is printed only when HasEdgeC11 is
                // also set.
                if (maxProofs.ShearAnchorProof.HasEdgeC11)
                {
                    CheckPagination(6);
                    PageFrame.OutTextRowf(g, $"{ResultResource.Edge} {V("c", c21 ? "21" : "22")}");
                    PageFrame.OutTextRow(false);
                }

                // The row counter is decremented before the first edge table, as between the
                // earlier tables.
                PageFrame.Row--;
                CheckPagination(5);

                tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
                     , colWidths);

                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;

                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    // Column 2 adds the resistance to shear parallel to the edge, so this y-shear
                    // row has two components instead of one.
                    tab.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,y,90^{{\\circ}},eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };

                    tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,y,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[6].Content = new LaTeXCell($@"\frac{{V^a_{{Ed,y}}}}{{ V_{{Rd,y,eq}}}}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };

                    for (int j = 0; j < tab.Colums; j++)
                    {
                        tab.Cells[0, j].IsDrawCellFrame = false;
                    }

                    tab.Cells[0, 0].Content = new ValueCell(maxProofs.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    tab.Cells[0, 1].Content = new ValueCell(maxProofs.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The parallel-to-edge proof is optional. When it is null, column 2 shows
                    // "N/A" and VRd_cp alone governs.
                    tab.Cells[0, 2].Content = new ValueCell(maxProofs.ShearParallelToEdgeAnchorProof is null ? "N/A" : maxProofs.ShearParallelToEdgeAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // Takes the smaller of VRd_cp and the parallel-to-edge VRd_c, or VRd_cp when
                    // that proof is missing. For example, 30 and 25 give 25.
                    Pointload VRd_eq = maxProofs.ShearParallelToEdgeAnchorProof is null || maxProofs.ShearAnchorProof.VRd_cp < maxProofs.ShearParallelToEdgeAnchorProof.VRd_c ? maxProofs.ShearAnchorProof.VRd_cp : maxProofs.ShearParallelToEdgeAnchorProof.VRd_c;
                    tab.Cells[0, 5].Content = new ValueCell(VRd_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                    // Takes the larger of the two betas, falling back to Beta_V_cp when the
                    // parallel-to-edge proof is missing. For example, 0.4 and 0.6 give 0.6.
                    double V_beta = maxProofs.ShearParallelToEdgeAnchorProof is null || maxProofs.ShearAnchorProof.Beta_V_cp > maxProofs.ShearParallelToEdgeAnchorProof.Beta_V_c ? maxProofs.ShearAnchorProof.Beta_V_cp : maxProofs.ShearParallelToEdgeAnchorProof.Beta_V_c;
                    tab.Cells[0, 6].Content = new FormatCell(GetStressText(V_beta), PageFrame.Font);
                }

                tab.Draw(g, PageFrame);

                PageFrame.Row--;
                CheckPagination(5);

                tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
                                         , colWidths);

                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;

                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };

                    tab.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,x,eq}} {_pointloadUnitSymbol}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[6].Content = new LaTeXCell($@"\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x,eq}}}}", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    for (int j = 0; j < tab.Colums; j++)
                    {
                        tab.Cells[0, j].IsDrawCellFrame = false;
                    }

                    tab.Cells[0, 0].Content = new ValueCell(maxProofs.Vcp_x is null ? "N/A" : maxProofs.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    tab.Cells[0, 1].Content = new ValueCell(maxProofs.Vcp_x is null ? "N/A" : maxProofs.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // Vc_x is a second optional x-direction component, shown in column 2 or as
                    // "N/A".
                    tab.Cells[0, 2].Content = new ValueCell(maxProofs.Vc_x is null ? "N/A" : maxProofs.Vc_x.VRd_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                    // The governing x resistance starts from VRd_cp_x and is lowered to VRd_c_xx
                    // only when both exist and VRd_c_xx is smaller. If Vcp_x is null, column 5
                    // shows "N/A" even when Vc_x is present.
                    Pointload VRd_eq = maxProofs.Vcp_x is null ? null : maxProofs.Vcp_x.VRd_cp_x;
                    if (!(maxProofs.Vc_x is null) && !(VRd_eq is null) && VRd_eq> maxProofs.Vc_x.VRd_c_xx)
                    {
                        VRd_eq = maxProofs.Vc_x.VRd_c_xx;
                    }
                    tab.Cells[0, 5].Content = new ValueCell(VRd_eq is null ? "N/A" : VRd_eq.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);

                    // Beta starts at Vcp_x.Beta, or 0 when Vcp_x is missing, and is raised to
                    // Vc_x.Beta if that is larger. For example, a null Vcp_x with Vc_x.Beta 0.4
                    // prints 0.4, and a result of 0 prints "N/A".
                    double V_beta = maxProofs.Vcp_x is null ? 0 : maxProofs.Vcp_x.Beta;
                    V_beta = maxProofs.Vc_x is null ? V_beta : maxProofs.Vc_x.Beta > V_beta ? maxProofs.Vc_x.Beta : V_beta;

                    tab.Cells[0, 6].Content = new FormatCell(V_beta > 0 ? GetStressText(V_beta) : "N/A", PageFrame.Font);

                }

                tab.Draw(g, PageFrame);

                PageFrame.Row--;
                CheckPagination(5);

                tab = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1   // Height
                         , colWidths);

                tab.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
                tab.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                tab.HeaderHeight = tableRowHeight;
                tab.RowHeight = tableRowHeight;
                StringFormat stringFormat = new StringFormat()
                {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near

                };
                // The limit check uses the Utilization_…_Exp_15 value of whichever edge was chosen
                // above. Because exactly one of c21 and c22 is true, only one condition can match.
                beta_exceed = c21 && maxProofs.Utilization_Beta_comp_c21_HAL_Exp_15 > ProgramProperties.MaxStressUtilization
                          || c22 && maxProofs.Utilization_Beta_comp_c22_HAL_Exp_15 > ProgramProperties.MaxStressUtilization;
                if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                {
                    tab.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[2].Content = new LaTeXCell($@"\frac{{N^a_{{Ed}}}}{{N_{{Rd,eq}}}}+max \left(  \frac{{V^a_{{Ed}}}}{{V_{{Rd,eq}}}};\frac{{N_{{Ed,re,y}}}}{{N_{{Rd,re/a,y,eq}}}}\right )", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[4].Content = new LaTeXCell($@"\le", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };

                    tab.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    tab.HeaderCells[6].Content = new LaTeXCell($@"\beta", PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    for (int j = 0; j < tab.Colums; j++)
                    {
                        tab.Cells[0, j].IsDrawCellFrame = false;
                    }

                    // The sum cell and the compare sign use the chosen edge's Beta_comp_…_Exp_15,
                    // formatted as in the c11 interaction row.
                    double beta = c21 ? maxProofs.Beta_comp_c21_HAL_Exp_15 : maxProofs.Beta_comp_c22_HAL_Exp_15;
                    tab.Cells[0, 2].Content = new FormatCell(beta_exceed ? GetStressText(beta) : beta.ToString("0.00"), PageFrame.Font);
                    tab.Cells[0, 4].Content = new ValueCell(getCompareSign(beta, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                    tab.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);
                    // The β column uses the chosen edge's Utilization_…_Exp_15, the same value
                    // that set beta_exceed, so its formatting matches the limit check.
                    double max = c21 ? maxProofs.Utilization_Beta_comp_c21_HAL_Exp_15 : maxProofs.Utilization_Beta_comp_c22_HAL_Exp_15;
                    tab.Cells[0, 6].Content = new FormatCell(beta_exceed ? GetStressText(max) : max.ToString("0.00"), PageFrame.Font);
                }

                // The last table is drawn without a following row decrement, so the spacing below
                // this section comes only from emptyLinesUnderTheTable.
                tab.Draw(g, PageFrame);

            }


        }

    }
}
