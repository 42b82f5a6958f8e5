/*
 * Prints the combined tension-and-shear interaction check for the most heavily loaded anchor of
 * the selected rail, with supplementary reinforcement, as a sequence of one-row, seven-column
 * tables drawn onto PageFrame. It first prints a heading, the norm references, the anchor and load
 * position, and a red warning when the overall utilization exceeds the limit. Each table is then
 * set up the same way: reserve space with CheckPagination, fill the cells only while the current
 * row is on the current page, draw it, and move the row cursor back one. The c11 edge tables and
 * their interaction sum always print. The c21/c22 tables follow only when at least one of those
 * edges exists, and only the governing edge is shown. All state is shared through PageFrame's row
 * and page position and the class's unit, format and layout fields.
 */
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using FentaVan.Printing.Table;
using System.Drawing;
using System.Linq;
using VALDEZO.Printing;
using SellaVia.Common;
using SellaVia.Measurement;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {

        /// <summary>
        /// Reads every value from the concrete interaction proof of the max-loaded anchor and
        /// prints nothing if that anchor has no interaction proof. The selected rail's proof must
        /// be an IRailProofEOTA, and the interaction proof must be an IAnchorProofEOTA, or the
        /// casts below fail.
        /// </summary>
        protected void PrintCombinedLoading_With_Reinforcement(Graphics g)
        {
            // A direct cast, so a rail proof of any other type throws InvalidCastException instead
            // of skipping the section.
            IAnchorMaxProofsEOTATotal maxAnchor = ((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.MaxLoadedAnchor;
            // A null interaction result means no combined check exists for this anchor, so the
            // whole section, heading included, is left out.
            if (maxAnchor.Nc_p_sp_Vc_cp_Interaction == null)
            {
                return;
            }
            // Two units narrower than the client area, the same width passed to each Table below.
            var maxWidth = PageFrame.ClientBound.Width - 2f;
            // Seven equal columns of 14% each sum to 98% of maxWidth; with maxWidth 180, each
            // column is 25.2 and the total is 176.4.
            double[] columnWith = new double[7] {0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth};
            // Because of the 'as' cast, an object of another type gives null here, and the next
            // line then throws NullReferenceException.
            IAnchorProofEOTA proof = (maxAnchor.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA);
            // proofMax carries the concrete interaction results that every table in this method
            // reads.
            IAnchorProofEOTA_Interaction_Concrete proofMax = proof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.Concrete;
            
            // Writes a blank row to separate this section from the previous output.
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"), false);

            //Norms
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.3"}");
            // The TAB marker places each norm reference at a fixed column, distanceToRightEdge in
            // from the right side of the client area.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EOTA TR 047, B.6.2.2.4.2"}");

            // Absolute load position is the first point load's x plus the proof's offset dx, both
            // taken in _linearUnit and wrapped back into a Linear; for example, x 500 and dx 120
            // give 620. Pointloads must hold at least one entry.
            var pointloadWithAnchor = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.dx.Value(_linearUnit), _linearUnit);
            // The stored anchor index is zero-based, so it is printed plus one.
            PageFrame.OutTextRowf(g, $"{ResultResource.Anchor} {maxAnchor.Nc_p_sp_Vc_cp_Interaction.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {pointloadWithAnchor.ToString(_linearUnit)}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"CEN/TR 17080, 7.3.1.5"}");
            // The comparison is strict, so an overall Beta exactly equal to MaxStressUtilization
            // prints no warning.
            if (proofMax.Beta > Contracts.ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            #region Anchor

            // check for new page
            CheckPagination(5);
            // new Table
            Table table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            // Each table below repeats this setup, so a change to spacing or row height has to be
            // made in every block.
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // ToList copies the header cells so ForEach can turn off each full cell frame; the
            // contents set later request only a bottom frame line.
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            // Cells are filled only when PageOfRow(Row) equals the current page; otherwise the
            // table is drawn with empty header and value cells.
            table.RowHeight = tableRowHeight;
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers

                table.HeaderCells[0].Content = new LaTeXCell($"N^a_{{Ed}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Each force header carries _pointloadUnitSymbol, so it matches the _pointloadUnit
                // used for the values in row 0.
                table.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,p}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"N_{{Rd,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"N_{{Rd,sp}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"N_{{Rd,cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The last column's header is the ratio of anchor tension load to governing
                // tension resistance, the utilization filled into cell 6.
                table.HeaderCells[6].Content = new LaTeXCell($"\\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                // The table has a single value row (row 0); frames are turned off for each of its
                // Colums cells so the row prints without a grid.
                for (int ic = 0; ic < table.Colums; ic++)
                {
                    table.Cells[0, ic].IsDrawCellFrame = false;
                }
                // Every force in this method is formatted in _pointloadUnit with
                // _mainPointloadUnitFormat.
                table.Cells[0, 0].Content = new ValueCell(proofMax.TensionAnchorProof.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(proofMax.TensionAnchorProof.NRd_p.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(proofMax.TensionAnchorProof.NRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // A null Nsp means no splitting result exists, so the column shows N/A.
                table.Cells[0, 3].Content = new ValueCell(proofMax.TensionAnchorProof.Nsp == null ? "N/A" : proofMax.TensionAnchorProof.Nsp.NRd_sp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The cb column always shows N/A in this method; no value is read for it.
                table.Cells[0, 4].Content = new ValueCell("N/A", PageFrame.Font);
                // The governing resistance is the smaller of NRd_p and NRd_c, then NRd_sp if
                // present. For example, p 30, c 25 and sp 20 give 20; with no Nsp, the result is
                // 25.
                var min = proofMax.TensionAnchorProof.NRd_p < proofMax.TensionAnchorProof.NRd_c ? proofMax.TensionAnchorProof.NRd_p : proofMax.TensionAnchorProof.NRd_c;
                if (proofMax.TensionAnchorProof.Nsp != null && proofMax.TensionAnchorProof.Nsp.NRd_sp < min)
                    min = proofMax.TensionAnchorProof.Nsp.NRd_sp;
                table.Cells[0, 5].Content = new ValueCell(min.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The governing utilization is the largest of Beta_N_p, Beta_N_c and, if present,
                // the splitting Beta. For example, 0.6, 0.8 and 0.7 give 0.8.
                var beta = proofMax.TensionAnchorProof.Beta_N_p > proofMax.TensionAnchorProof.Beta_N_c ? proofMax.TensionAnchorProof.Beta_N_p : proofMax.TensionAnchorProof.Beta_N_c;
                if (proofMax.TensionAnchorProof.Nsp != null && proofMax.TensionAnchorProof.Nsp.Beta > beta)
                    beta = proofMax.TensionAnchorProof.Nsp.Beta;
                // GetStressText turns the utilization into the cell text; the same helper formats
                // every beta column below.
                table.Cells[0, 6].Content = new FormatCell(GetStressText(beta), PageFrame.Font);
            }
            // Draw runs even when the page guard skipped filling, so an empty table still takes
            // its rows.
            table.Draw(g, PageFrame);

            // The c11 edge label is printed only when that edge exists; CheckPagination(6)
            // reserves room for the label and the table that follows.
            if (proofMax.ShearAnchorProof.HasEdgeC11)
            {
                CheckPagination(6);
                PageFrame.OutTextRowf(g, ResultResource.Edge + " " + V("c", "11"));
                PageFrame.OutTextRow(false);
            }

            #endregion Anchor

            // Moves the row cursor back one, so the next table starts one row higher and sits
            // closer to the previous output.
            PageFrame.Row -= 1;
            #region Anchor Load y

            // check for new page
            CheckPagination(5);
            // new Table
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers header

                table.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 2 to 4 stay empty so the table keeps the same seven-column grid as the
                // tension table.
                table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,y}}}}{{ V_{{Rd,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
   


                for (int ic = 0; ic < table.Colums; ic++)
                {
                    table.Cells[0, ic].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(proofMax.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(proofMax.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // VRd_cp is the only shear resistance in this table, so the governing column
                // repeats it.
                table.Cells[0, 5].Content = new ValueCell(proofMax.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Beta_V_cp is shown directly, with no comparison against another failure mode.
                table.Cells[0, 6].Content = new FormatCell(GetStressText(proofMax.ShearAnchorProof.Beta_V_cp), PageFrame.Font);

            }
            table.Draw(g, PageFrame);

            #endregion Anchor Load
            PageFrame.Row -= 1;
            #region Steel Load

            // check for new page
            CheckPagination(5);
            // new Table
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers
                // Column headers header

                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"N_{{Rd,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"N_{{Rd,a,y,}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd,a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // This ratio is the reinforcement term that the c11 interaction formula compares
                // with the shear ratio.
                table.HeaderCells[6].Content = new LaTeXCell($"\\frac{{N_{{Ed,re,y}}}}{{N_{{Rd,a,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
    

                for (int ic = 0; ic < table.Colums; ic++)
                {
                    table.Cells[0, ic].IsDrawCellFrame = false;
                }
                // The 'as' cast yields null for any reinforcement that is not an
                // ISupplementaryReinforcementCEN, and the next line would then throw
                // NullReferenceException.
                var reinforcement = proofMax.ShearAnchorProof.SupplementaryReinforcement as ISupplementaryReinforcementCEN;
                table.Cells[0, 0].Content = new ValueCell(reinforcement.NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(reinforcement.NRd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(reinforcement.NRd_a.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // NRd_a is repeated as the governing resistance; NRd_re is shown in column 1 but
                // does not enter the minimum.
                table.Cells[0, 5].Content = new ValueCell(reinforcement.NRd_a.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // A BetaA of zero or below is printed as N/A instead of a utilization.
                table.Cells[0, 6].Content = new FormatCell(reinforcement.BetaA > 0 ? GetStressText(reinforcement.BetaA) : "N/A", PageFrame.Font);

            }
            table.Draw(g, PageFrame);

            #endregion Steel Load
            PageFrame.Row -= 1;
            #region Concrete Load x

            // check for new page
            CheckPagination(5);
            // new Table
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers header

                table.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                for (int ic = 0; ic < table.Colums; ic++)
                {
                    table.Cells[0, ic].IsDrawCellFrame = false;
                }
                // Both x-direction cells fall back to N/A when Vcp_x is null.
                table.Cells[0, 0].Content = new ValueCell((proofMax.Vcp_x == null ? "N/A" : proofMax.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat)), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell((proofMax.Vcp_x == null ? "N/A" : proofMax.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat)), PageFrame.Font);
                // val stays null without Vcp_x, so the governing column also shows N/A.
                var val = proofMax.Vcp_x != null ? proofMax.Vcp_x.VRd_cp_x : null;
                table.Cells[0, 5].Content = new ValueCell(val != null ? val.ToString(_pointloadUnit, _mainPointloadUnitFormat) : "N/A", PageFrame.Font);
                // Zero stands for "no x-direction check", and the next line prints it as N/A.
                var beta = proofMax.Vcp_x != null ? proofMax.Vcp_x.Beta : 0;
                table.Cells[0, 6].Content = new FormatCell(beta > 0 ? GetStressText(beta) : "N/A", PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            #endregion Concrete Load x
            PageFrame.Row -= 1;
            #region Concrete Load y

            // check for new page
            CheckPagination(5);
            // new Table
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Computed before the page guard; it chooses between GetStressText highlighting and
            // plain two-decimal text for the c11 summary.
            var betaMaxCB = proofMax.Utilization_Beta_comp_c11_HAL_Exp_15 > ProgramProperties.MaxStressUtilization;
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers 

                table.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The header shows the interaction rule: tension ratio plus the larger of the
                // shear ratio and the reinforcement ratio.
                table.HeaderCells[2].Content = new LaTeXCell($@"\left(\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}\right)+max\left[\left(\frac{{V^a_{{Ed}}}}{{V_{{Rd}}}}\right);\left(\frac{{N_{{Ed,re,y}}}}{{N_{{Rd,a,y}}}}\right)\right]", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // "N1" formats 1.0 with one decimal in the current culture, e.g. "1.0".
                table.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                
                // Above the limit, the value goes through GetStressText together with the limit;
                // otherwise it is plain text rounded to two decimals, e.g. 0.873 becomes "0.87".
                table.Cells[0, 2].Content = new FormatCell(betaMaxCB ? GetStressText(proofMax.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization) : proofMax.Beta_comp_c11_HAL_Exp_15.ToString("0.00"), PageFrame.Font);
                // getCompareSign compares the interaction value with MaxStressUtilization, and its
                // result fills the sign column between the value and 1.0.
                table.Cells[0, 4].Content = new ValueCell(getCompareSign(proofMax.Beta_comp_c11_HAL_Exp_15, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);
                // The beta column shows the utilization field, which also drives betaMaxCB, rather
                // than the interaction sum in column 2.
                table.Cells[0, 6].Content = new FormatCell(betaMaxCB ? GetStressText(proofMax.Utilization_Beta_comp_c11_HAL_Exp_15) : proofMax.Utilization_Beta_comp_c11_HAL_Exp_15.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            #endregion Concrete Load Edge C11

            // With neither c21 nor c22, the c11 summary is the last output of the method.
            if (!proofMax.ShearAnchorProof.HasEdgeC21 && !proofMax.ShearAnchorProof.HasEdgeC22)
            {
                return;
            }

            // isC21 is true when only c21 exists, or when both exist and c21's utilization is at
            // least c22's, so ties go to c21. For example, c21 0.7 and c22 0.9 give isC21 false.
            var isC21 = ((proofMax.ShearAnchorProof.HasEdgeC21 && !proofMax.ShearAnchorProof.HasEdgeC22) || (proofMax.ShearAnchorProof.HasEdgeC21 && proofMax.ShearAnchorProof.HasEdgeC22 && proofMax.Utilization_Beta_comp_c21_HAL >= proofMax.Utilization_Beta_comp_c22_HAL));
            // Given the check above, exactly one of isC21 and isC22 is true from here on.
            bool isC22 = proofMax.ShearAnchorProof.HasEdgeC22 && !isC21;
            // The edge label is printed only when a c11 section came before it; otherwise the
            // tables that follow carry no edge heading.
            if (proofMax.ShearAnchorProof.HasEdgeC11)
            {
                CheckPagination(6);
                PageFrame.OutTextRowf(g, ResultResource.Edge + " " + V("c", isC21 ? "21" : "22"));
                PageFrame.OutTextRow(false);
            }
            // Same row pullback as before the other tables, so this table starts one row higher.
            PageFrame.Row -= 1;
            #region Concrete Load c21/c22

            // check for new page
            CheckPagination(5);
            // new Table
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers
                // Column headers header

                table.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The 90-degree concrete edge resistance comes from the parallel-to-edge proof,
                // which may be absent.
                table.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,y,90^{{\\circ}}}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,y}}}}{{ V_{{Rd,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int ic = 0; ic < table.Colums; ic++)
                {
                    table.Cells[0, ic].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(proofMax.ShearAnchorProof.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(proofMax.ShearAnchorProof.VRd_cp.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // A null parallel-to-edge proof shows N/A here and leaves VRd_cp as the only
                // candidate below.
                table.Cells[0, 2].Content = new ValueCell(proofMax.ShearParallelToEdgeAnchorProof == null ? "N/A" : proofMax.ShearParallelToEdgeAnchorProof.VRd_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The governing shear resistance is the smaller of VRd_cp and the edge VRd_c. For
                // example, 40 and 32 give 32; without the edge proof, the result is VRd_cp.
                var min = (proofMax.ShearParallelToEdgeAnchorProof == null || proofMax.ShearAnchorProof.VRd_cp < proofMax.ShearParallelToEdgeAnchorProof.VRd_c) ? proofMax.ShearAnchorProof.VRd_cp : proofMax.ShearParallelToEdgeAnchorProof.VRd_c;
                table.Cells[0, 5].Content = new ValueCell(min.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The governing utilization is the larger of the pry-out and the edge beta; on a
                // tie or a missing edge proof, Beta_V_cp is kept.
                var beta = (proofMax.ShearParallelToEdgeAnchorProof == null || proofMax.ShearAnchorProof.Beta_V_cp > proofMax.ShearParallelToEdgeAnchorProof.Beta_V_c) ? proofMax.ShearAnchorProof.Beta_V_cp : proofMax.ShearParallelToEdgeAnchorProof.Beta_V_c;
                table.Cells[0, 6].Content = new FormatCell(GetStressText(beta), PageFrame.Font);


            }
            table.Draw(g, PageFrame);

            #endregion Concrete Load c21/c22
            PageFrame.Row -= 1;
            #region Concrete Load x

            // check for new page
            CheckPagination(5);
            // new Table
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers header

                table.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"V_{{Rd,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"V_{{Rd,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"V_{{Rd,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                for (int ic = 0; ic < table.Colums; ic++)
                {
                    table.Cells[0, ic].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell((proofMax.Vcp_x == null ? "N/A" : proofMax.Vcp_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat)), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell((proofMax.Vcp_x == null ? "N/A" : proofMax.Vcp_x.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat)), PageFrame.Font);
                // Vc_x is checked separately from Vcp_x, so either x-direction result can be
                // missing on its own.
                table.Cells[0, 2].Content = new ValueCell((proofMax.Vc_x == null ? "N/A" : proofMax.Vc_x.VRd_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat)), PageFrame.Font);
                // Starts from the pry-out resistance; it stays null without Vcp_x, even if Vc_x
                // exists.
                var val = proofMax.Vcp_x != null ? proofMax.Vcp_x.VRd_cp_x : null;
                // When the concrete edge resistance is lower, it governs. For example, cp 50 and
                // c_xx 35 give 35.
                if (proofMax.Vc_x != null && val != null && val > proofMax.Vc_x.VRd_c_xx)
                {
                    val = proofMax.Vc_x.VRd_c_xx;
                    // Column 0 is overwritten with the edge check's own load, so the printed load
                    // and resistance come from the same check.
                    table.Cells[0, 0].Content = new ValueCell(proofMax.Vc_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);

                }

                table.Cells[0, 5].Content = new ValueCell(val != null ? val.ToString(_pointloadUnit, _mainPointloadUnitFormat) : "N/A", PageFrame.Font);
                
                // Starts from the pry-out beta, or 0 when Vcp_x is absent.
                var beta = proofMax.Vcp_x != null ? proofMax.Vcp_x.Beta : 0;
                // Takes Vc_x's beta if it is larger; when both results are absent, beta stays 0
                // and prints as N/A.
                beta = proofMax.Vc_x != null && proofMax.Vc_x.Beta > beta ? proofMax.Vc_x.Beta : beta;
                table.Cells[0, 6].Content = new FormatCell(beta > 0 ? GetStressText(beta) : "N/A", PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            #endregion Concrete Load x
            PageFrame.Row -= 1;
            #region Concrete Load y

            // check for new page
            CheckPagination(5);
            // new Table
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                                             PageFrame.Current.Y - 1.5,
                                                             PageFrame.ClientBound.Width - 2, 1, columnWith);

            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            var sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Near;

            // Recomputed for the selected edge only, since isC21 and isC22 never both hold.
            betaMaxCB = (isC21 && proofMax.Utilization_Beta_comp_c21_HAL_Exp_15 > ProgramProperties.MaxStressUtilization) || (isC22 && proofMax.Utilization_Beta_comp_c22_HAL_Exp_15 > ProgramProperties.MaxStressUtilization);
            // Table with values
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                // Column headers 

                table.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The header shows the sum of three ratios: tension, y-shear against the 90-degree
                // resistance, and x-shear.
                table.HeaderCells[2].Content = new LaTeXCell($@"\left(\frac{{N^a_{{Ed}}}}{{N_{{Rd}}}}\right)+\left(\frac{{V^a_{{Ed,y}}}}{{V_{{Rd,y,90^{{\circ}}}}}}\right)+\left(\frac{{V^a_{{Ed,x}}}}{{V_{{Rd,x}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                // Picks the interaction sum of the governing edge chosen at the isC21 decision.
                var val = isC21 ? proofMax.Beta_comp_c21_HAL_Exp_15 : proofMax.Beta_comp_c22_HAL_Exp_15;
                // Unlike the c11 summary, GetStressText is called here without the limit argument.
                table.Cells[0, 2].Content = new FormatCell(betaMaxCB ? GetStressText(val) : val.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(getCompareSign(val, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(1.0.ToString("N1"), PageFrame.Font);
                // val is reused for the utilization of the same edge, which fills the beta column.
                val = isC21 ? proofMax.Utilization_Beta_comp_c21_HAL_Exp_15 : proofMax.Utilization_Beta_comp_c22_HAL_Exp_15;
                table.Cells[0, 6].Content = new FormatCell(betaMaxCB ? GetStressText(val) : val.ToString("0.00"), PageFrame.Font);


            }
            // The last table is drawn without the trailing row pullback, since nothing in this
            // method follows it.
            table.Draw(g, PageFrame);

            #endregion Concrete Load Edge C11
        }

    }


}
