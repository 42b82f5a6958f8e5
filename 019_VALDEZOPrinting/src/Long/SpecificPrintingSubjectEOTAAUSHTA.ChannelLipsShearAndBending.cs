/*
 * Prints two channel checks of a report onto the current page frame. The first is local shear of
 * the channel lips at the most stressed bolt. The second is channel bending over the decisive span
 * between two anchors. Both methods read results from the proof of
 * `_calculationService.SelectedRail` and return without printing anything when the utilization is
 * exactly zero. Otherwise each prints a heading, a clause reference at a tab stop, a red failure
 * line when needed, LaTeX formulas and then seven-column one-row tables. `CheckPagination` is
 * called with a row count before each block, and each table is anchored at the frame's current Y.
 */
using System.Drawing;
using System.Linq;
using FentaVan.Printing;
using FentaVan.Printing.Table;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
        /// <summary>
        /// Prints the lip shear check for the bolt with the highest lip shear utilization at the
        /// selected bolt diameter. It prints a result table, then a table with the characteristic
        /// value, the spacings and the reduction factor.
        /// </summary>
        protected virtual void PrintChannelProofs_LipsShear(Graphics g)
        {
            // Casts the rail proof to `IRailProofEOTA` to reach the total lip flexure proof, which
            // holds results for every bolt diameter.
            var proof1 = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;
            // Narrows the total lip flexure proof to the selected bolt diameter, which gives an
            // indexable set of per-bolt results.
            var proof = proof1.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            // Usable width is the client width minus `pad` on each side. The same value is passed
            // as the table width below.
            var templateWidth = PageFrame.ClientBound.Width - 2 * pad;
            // The seven fractions add up to 0.69 of the template width, so the columns do not fill
            // the table width. With a template width of 200, the columns are 24, 24, 24, 16, 2, 24
            // and 24. The 2-unit column holds the comparison sign.
            var tableWidths = new double[] { templateWidth * 0.12, //Faktor
                                             templateWidth * 0.12, //Faktor
                                             templateWidth * 0.12,//Faktor
                                             templateWidth * 0.08, //Zeichen
                                             templateWidth * 0.01, 
                                             templateWidth * 0.12, //Faktor
                                             templateWidth*0.12  };
            // The index comes from the same diameter as `proof`, so it addresses the matching bolt
            // entry. It is also shown 1-based in the heading.
            var maxIndex = proof1.GetMaxBeta_Vsl_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            var boltProof = proof[maxIndex];

           
            // A zero utilization means there is no lip shear result to report, so the whole
            // section, blank row included, is skipped.
            if (boltProof.BetaVRd_s_l == 0) return;

            PageFrame.OutTextRow(false);

            CheckPagination(8);
            // Shows the bolt number 1-based: a `maxIndex` of 2 prints as screw 3.
            PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", (ResultResource.MaximumShearloadBolt), (ResultResource.Screw), maxIndex + 1), false);
            // The TAB tag places the clause reference at `ClientBound.Width -
            // distanceToRightEdge`, right-aligned against the heading row.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "AS 5216, Clause 7.3.1.2"));

            // The comparison is strict, so a utilization exactly equal to `MaxStressUtilization`
            // prints no failure line.
            if (boltProof.BetaVRd_s_l > ProgramProperties.MaxStressUtilization)
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>",
                                        ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);


            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // Design condition: the shear load must not exceed the reduced characteristic lip
            // resistance.
            PageFrame.Formulas.OutTextRow(g, "V^\\star_{cb,y}\\le \\phi_{Ms,l}V_{Rk,s,l,y} ");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "V_{Rk,s,l,y}=V^{0} _{Rk,s,l,y} \\cdot \\psi_{l,V}");
            PageFrame.OutTextRow(true);
            // The reduction factor depends on the ratio of bolt spacing to the characteristic
            // spacing. Both spacings appear in the second table.
            PageFrame.Formulas.OutTextRow(g, "\\psi_{l,N}=0,5\\cdot\\left(1+\\frac{s_{cbo}}{s_{l,V}}\\right)");

            // The table starts 1.5 above the current Y with one data row, sized to the padded
            // client width.
            CheckPagination(5);
            //draw table
            var table = new Table(PageFrame.ClientBound.Left + pad,
                                          PageFrame.Current.Y - 1.5,
                                          PageFrame.ClientBound.Width - 2 * pad,
                                          1,
                                          tableWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // `ToList` copies the header cells so `ForEach` can switch off every header frame.
            // Each header cell then draws only the bottom line set through `FrameCell`.
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            // Header and data are filled only when the current row still lies on the current page.
            // Otherwise `Draw` is called on a table whose cells were given no content here.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                //table header
                table.HeaderCells[0].Content = new LaTeXCell($"V_{{Rk,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Ms}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[2].Content = new LaTeXCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom

                };
                table.HeaderCells[3].Content = new LaTeXCell($"V^\\star_{{cb,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                table.HeaderCells[4].Content = new LaTeXCell($"\\le", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Ms,l}}V_{{Rk,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[6].Content = new LaTeXCell(@"\beta = \frac {V^\star_{cb,y}}  {\phi_{Ms,l} V_{Rk,s,l,y}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                // Switches off frames for the single data row so only the header bottom lines are
                // drawn.
                for (int c = 0; c < table.Colums; c++)
                    table.Cells[0, c].IsDrawCellFrame = false;

                //table row 2
                table.Cells[0, 0].Content = new ValueCell(boltProof.VRk_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The partial safety factor is printed as a reciprocal with two decimals:
                // `GammaMs_l` 1.25 becomes "1/1.25".
                table.Cells[0, 1].Content = new ValueCell("1/" + boltProof.GammaMs_l.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(string.Empty, PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(boltProof.Vd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The sign is chosen from the SI values of load and design resistance, so the unit
                // shown does not affect the comparison.
                table.Cells[0, 4].Content = new FormatCell(getCompareSign(boltProof.Vd.ValueSI, boltProof.VRd_s_l.ValueSI), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(boltProof.VRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The utilization text is built against the same `MaxStressUtilization` limit used
                // for the failure line above.
                table.Cells[0, 6].Content = new FormatCell(GetStressText(boltProof.BetaVRd_s_l, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            // The second table is filled without the page check used for the first. Its content is
            // always set before drawing.
            CheckPagination(5);
            //draw table
            table = new Table(PageFrame.ClientBound.Left + pad,
                                          PageFrame.Current.Y - 1.5,
                                          PageFrame.ClientBound.Width - 2 * pad,
                                          1, tableWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });

            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            table.HeaderCells[0].Content = new LaTeXCell($"V^0_{{Rk,s,l,y}} {_pointloadUnitSymbol}", PageFrame.Font)
            {
                FrameCell = EFrameCell.bottom
            };

            table.HeaderCells[1].Content = new LaTeXCell($"s_{{cbo}} {_linearUnitSymbol}", PageFrame.Font)
            {
                FrameCell = EFrameCell.bottom
            };
            table.HeaderCells[2].Content = new LaTeXCell($"s_{{l,V}} {_linearUnitSymbol}", PageFrame.Font)
            { FrameCell = EFrameCell.bottom };
            table.HeaderCells[3].Content = new LaTeXCell($"\\psi_{{l,V}}", PageFrame.Font)
            {
                FrameCell = EFrameCell.bottom
            };
            table.HeaderCells[4].Content = new LaTeXCell(string.Empty, PageFrame.Font)
            {
                FrameCell = EFrameCell.bottom
            };

            table.HeaderCells[5].Content = new LaTeXCell(string.Empty, PageFrame.Font)
            {
                FrameCell = EFrameCell.bottom
            };
            table.HeaderCells[6].Content = new LaTeXCell(string.Empty, PageFrame.Font)
            {
                FrameCell = EFrameCell.bottom
            };
            for (int c = 0; c < table.Colums; c++)
                table.Cells[0, c].IsDrawCellFrame = false;


            // Characteristic lip resistance before the spacing reduction, in the point load
            // display unit.
            table.Cells[0, 0].Content = new ValueCell(boltProof.V0Rk_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            // With a single point load or a negative bolt distance, no neighbouring spacing
            // applies, so "N/A" is shown. Otherwise the first bolt shows only its right spacing
            // and the last bolt only its left spacing. A middle bolt shows "left / right": with
            // three loads and `maxIndex` 1, both spacings are printed.
            if (Position.Loads.Pointloads.Count == 1 || boltProof.BoltDistance.ValueSI < 0)
            {
                table.Cells[0, 1].Content = new ValueCell("N/A", PageFrame.Font);
            }
            else if (maxIndex == 0)
            {
                table.Cells[0, 1].Content = new ValueCell(boltProof.s_cbor.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
            }
            else if (maxIndex == Position.Loads.Pointloads.Count - 1)
            {
                table.Cells[0, 1].Content = new ValueCell(boltProof.s_cbol.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
            }
            else
            {
                table.Cells[0, 1].Content = new ValueCell(boltProof.s_cbol.ToString(_linearUnit, _mainLinearUnitFormat, false) + " / " + boltProof.s_cbor.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
            }

            // Columns 4 to 6 of the data row receive no content. Their headers are empty text
            // cells kept for alignment with the first table.
            table.Cells[0, 2].Content = new ValueCell(boltProof.s_1.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
            // Reduction factor as a plain number with two decimals.
            table.Cells[0, 3].Content = new ValueCell(boltProof.Psi_1V.ToString("0.00"), PageFrame.Font);
            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Prints the channel bending check for the decisive span reported by the bending proof.
        /// The span is named by the two anchors that bound it.
        /// </summary>
        protected virtual void PrintChannelProofs_Bending(Graphics g)
        {
            var templateWidth = PageFrame.ClientBound.Width - 2 * pad;
            // These fractions add up to 0.58 of the template width. Column 2 is only 0.01 wide,
            // and the data row leaves it without content.
            var tableWidths = new double[] { templateWidth * 0.12, //Faktor                            
                                             templateWidth * 0.12, //Faktor                                             
                                             templateWidth * 0.01, //Zeichen
                                             templateWidth * 0.08, //Zeichen
                                             templateWidth * 0.01, 
                                             templateWidth * 0.12, //Faktor
                                             templateWidth*0.12  };

            var proof = _calculationService.SelectedRail.Proof;

            var proofChannelBending = proof.getAs<IRailProofEOTA>().BendingResistance;

            // `Field` is a zero-based span index: span `Field` lies between anchors `Field` and
            // `Field + 1`.
            var maxBendingField = proofChannelBending.Field; //1 field
            var x1 = _calculationService.SelectedRail.Anchors[maxBendingField].x.Value(_linearUnit); //1 field
            // Reading anchor `Field + 1` requires the rail to have at least `Field + 2` anchors.
            // This lookup runs before the zero check below, so it happens even when nothing is
            // printed.
            var x2 = _calculationService.SelectedRail.Anchors[maxBendingField + 1].x.Value(_linearUnit);

            // A zero bending utilization skips the section after the anchor positions have been
            // read.
            if (proofChannelBending.BetaM_flex == 0) return;



            PageFrame.OutTextRow(false);

            CheckPagination(8);
            PageFrame.OutTextRowf(g, @B(string.Format("{0}", ResultResource.ChannelBending)), false);
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "AS 5216, Clause 6.3.2.1"));

            PageFrame.OutTextRow(false);

            // Format items {1} and {3} repeat the anchor word around the conjunction in {4}.
            // Anchors are printed 1-based, so a `Field` of 0 reads as a span between anchor 1 and
            // anchor 2.
            PageFrame.OutTextRowf(g, string.Format("{0} {1} {2} {4} {1} {3}", ResultResource.DecisiveSpanBetween, ResultResource.Anchor,
                                                                             maxBendingField + 1, maxBendingField + 2, GeneralResource.And));

            // Unlike the lip shear check, failure is taken from the proof's own `IsSuccessful`
            // flag rather than compared with `MaxStressUtilization` here.
            if (!proofChannelBending.IsSuccessful)
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>",
                                        ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            CheckPagination(2);
            //draw tex formula
            PageFrame.OutTextRow(true);
            // Design condition: the bending moment must not exceed the reduced characteristic
            // flexural resistance.
            PageFrame.Formulas.OutTextRow(g, "M^\\star \\le \\phi_{Ms,flex} M_{Rk,s,flex}");


            CheckPagination(5);
            //draw table
            var table = new Table(PageFrame.ClientBound.Left + pad,
                                          PageFrame.Current.Y - 1.5,
                                          PageFrame.ClientBound.Width - 2 * pad,
                                          1, tableWidths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            
            // Same guard as in the lip shear table: the cells are filled only while the current
            // row is on the current page.
            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                //table header
                table.HeaderCells[0].Content = new LaTeXCell($"M_{{Rk,s,flex}} {_pointMomentUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Ms,flex}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // The narrow column's header is an empty `ValueCell` rather than a `LaTeXCell`,
                // still with a bottom frame.
                table.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[3].Content = new LaTeXCell($"M^\\star {_pointMomentUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                table.HeaderCells[4].Content = new LaTeXCell($"\\le", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Ms, flex}} M_{{Rk,s,flex}} {_pointMomentUnitSymbol}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[6].Content = new LaTeXCell(@"\beta=\frac{M^\star}{\phi_{Ms,flex}M_{Rk,s,flex}}", PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                for (int c = 0; c < table.Colums; c++)
                    table.Cells[0, c].IsDrawCellFrame = false;

                //table row 2


                table.Cells[0, 0].Content = new ValueCell(proofChannelBending.MRk_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                // Printed as a reciprocal with two decimals, matching the phi notation in the
                // header.
                table.Cells[0, 1].Content = new ValueCell("1/" + proofChannelBending.Gamma_Ms_flex.ToString("0.00"), PageFrame.Font);
                // The maximum moment goes in column 3, so column 2 stays empty in the data row.
                table.Cells[0, 3].Content = new ValueCell(proofChannelBending.maxMEd.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                // The sign compares the SI values of the maximum moment and the design flexural
                // resistance.
                table.Cells[0, 4].Content = new FormatCell(getCompareSign(proofChannelBending.maxMEd.ValueSI, proofChannelBending.MRd_s_flex.ValueSI), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(proofChannelBending.MRd_s_flex.ToString(_pointMomentUnit, _mainPointMomentUnitFormat, false), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(GetStressText(proofChannelBending.BetaM_flex, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            // Draws the single bending table at the frame, which ends the section.
            table.Draw(g, PageFrame);
        }
    }
}
