/*
 * Prints report sections for channel proofs: the local flexure of the channel lips under screw
 * tension, and the connection between the most loaded anchor and the channel under tension and
 * under shear. PrintChannelProofs fixes the order in which the channel sections are emitted. Each
 * printed section follows the same pattern: a bold heading, a text row with a right-aligned code
 * reference, the governing formula, a red warning when the utilization exceeds
 * ProgramProperties.MaxStressUtilization, and one or two one-row, six-column tables. All output
 * goes through the shared PageFrame cursor, so every call depends on the row position left by the
 * previous one.
 */
using SellaVia.Measurement;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System.Collections.Generic;
using System.Drawing;
using VALDEZO.Contracts;
using FentaVan.Printing.Table;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    internal partial class SpecificPrintingSubjectEOTAHTA : SpecificPrintingSubjectEOTABase
    {
        #region fields


        #endregion

        #region protected virtual methods

        /// <summary>
        /// Has an empty body in this class, so calling it prints nothing; because it is virtual, a
        /// derived class can override it to add output.
        /// </summary>
        protected virtual void PrintAnchor_ConnectionAnchorChannel_Vsa_x(
            Graphics g)
        {

        }
        /// <summary>
        /// Also empty here; a virtual hook that derived classes can override.
        /// </summary>
        protected virtual void PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(
            Graphics g)
        {

        }
        /// <summary>
        /// Prints the anchor-to-channel connection check for the most loaded anchor. It has a
        /// tension block and a shear block, each guarded on its own, so either, both or neither may
        /// appear depending on which entries of MaxLoadedAnchor are set.
        /// </summary>
        protected virtual void PrintConnectionAnchorChannel(
            Graphics g)
        {
            // Emits the leading text row before the proof data is read, so the spacing is written
            // even when both blocks below are skipped.
            PageFrame.OutTextRow(false);

            // Reads the total anchor proof of the selected rail after viewing the rail proof as
            // IRailProofEOTA; the N_sc and V_sc entries of this object pick the anchor that
            // governs each block.
            IAnchorMaxProofsEOTATotal maxLoadedAnchor =
                    _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal
                    .MaxLoadedAnchor;

            // Subtracting 2 matches the tables below, which start at ClientBound.Left + 1 and are
            // ClientBound.Width - 2 wide.
            double usingWidth = PageFrame.ClientBound.Width - 2;
            // Six column widths: five at 12 % and the third, which holds the design load, at 22 %.
            // For ClientBound.Width 180, usingWidth is 178, giving five columns of 21.36 and one
            // of 39.16. The shear block reuses the same array.
            double[] widths = new double[]
            {
                0.12 * usingWidth,
                0.12 * usingWidth,
                0.22 * usingWidth,
                0.12 * usingWidth,
                0.12 * usingWidth,
                0.12 * usingWidth
            };

            //N
            if (maxLoadedAnchor.N_sc != null &&
                maxLoadedAnchor.N_sc.Proof is IAnchorProofEOTA)
            {
                // Picks the tension result stored under MaxProofs.N_sc of the governing anchor's
                // proof; every value in this block comes from it.
                ITensionAnchorProofEOTA tensionAnchorProofMax =
                (maxLoadedAnchor.N_sc.Proof as IAnchorProofEOTA)
                    .MaxProofs.N_sc;

                // CheckPagination is called with 6 before the heading, 2 before each formula and 5
                // before each table, sized to the block that follows.
                PageFrame.OutTextRow(false);
                CheckPagination(6);
                PageFrame.OutTextRowf(
                    g,
                    B(string.Format
                           ("{0}",
                            ResultResource.ConnectionBetweenAnchorAndChannel)));

                PageFrame.OutTextRow(false);

                ITensionAnchorProofEOTA proof = tensionAnchorProofMax;
                // Index is zero-based and is shown to the reader as a one-based number, so Index 0
                // prints as anchor 1.
                int anchorNo = maxLoadedAnchor.N_sc.Index + 1;

                // Load position = x of the first point load plus the proof's dx offset, both read
                // in _linearUnit. For example, 250 + 30 gives 280 in that unit.
                // Position.Loads.Pointloads must contain at least one entry.
                Linear x = Linear.Create(
                    Position.Loads.Pointloads[0].x[this._linearUnit] +
                    (proof as IAnchorProofMaxEffect).dx
                    .Value(this._linearUnit), this._linearUnit);
                
                // The description row names the load type, the anchor number and the load position
                // x built above.
                PageFrame.OutTextRowf(
                   g,
                   string.Format
                    (@"{0}, {1} {2}, {3} {4} = {5}",
                   ResultResource.TensionLoad,
                   ResultResource.Anchor,
                   anchorNo,
                   ResultResource.loadPosition,
                   V("x", "cb,1"),
                   x.ToString(this._linearUnit)), false);

                // The </TAB/…/> markup places the code reference at ClientBound.Width minus
                // distanceToRightEdge, which keeps it near the right margin.
                PageFrame.OutTextRowf(
                    g,
                    string.Format
                     ("</TAB/{0}/>{1}",
                     this.PageFrame.ClientBound.Width - this.distanceToRightEdge,
                     "EN 1992-4, 7.4.1.3 "));

                CheckPagination(2);
                PageFrame.OutTextRow(true);
                // Prints the governing inequality as LaTeX on its own row after the empty row
                // above.
                PageFrame.Formulas.OutTextRow(
                                g,
                                @"N^a_{Ed} \le N_{Rd,s,c} = \frac{N_{Rk,s,c} }{ \gamma_{Ms,ca}}");

                // This is a strict comparison, so a beta equal to the limit prints no warning.
                // With a limit of 1.0, a beta of 1.00 stays silent, while 1.01 prints the red bold
                // line.
                if (proof.Beta_N_sc >
                    ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g,
                        string.Format("</BOLD/{0}/>",
                            ResultResource.ProofOfTheChannelIsNotFulfilled),
                        true,
                        Color.Red);
                }

                CheckPagination(5);
                // A one-row table placed 1.5 above the current cursor Y, with the same horizontal
                // inset as usingWidth.
                FentaVan.Printing.Table.Table table =
                    new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                    PageFrame.Current.Y - 1.5,
                                    PageFrame.ClientBound.Width - 2,
                                    1,
                                    widths);
                // Sets spacing and row heights from the shared fields so all proof tables look the
                // same.
                table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;

                // Turns off the full frame on every header cell; each header's content then sets
                // FrameCell.bottom, which leaves only a line under the header.
                table.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                table.HeaderHeight = this.tableRowHeight;
                table.RowHeight = this.tableRowHeight;

                // Headers and values are filled only when the page of the current row equals the
                // current page. Otherwise the table is drawn without the contents set in this
                // block.
                if (PageFrame.Page ==
                    PageFrame.PageOfRow(PageFrame.Row))
                {
                    table.HeaderCells[0].Content = new LaTeXCell
                        (@"N_{Rk,s,c} " + _pointloadUnitSymbol,
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[1].Content = new LaTeXCell
                        (@"\gamma_{Ms,c}",
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[2].Content = new LaTeXCell
                        (@"N^a_{Ed} " + _pointloadUnitSymbol,
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[3].Content = new LaTeXCell
                        (@"\le",
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[4].Content = new LaTeXCell
                       (@"N_{Rd,s,c} " + _pointloadUnitSymbol,
                           PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[5].Content = new LaTeXCell
                        (@"\beta=\frac{N^a_{Ed}}{N_{Rd,s,c}}",
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };

                    for (int i = 0;
                        i < table.Colums; i++)
                    {
                        table.Cells[0, i].IsDrawCellFrame =
                            false;
                    }

                    // Forces are formatted in _pointloadUnit with _mainPointloadUnitFormat, and
                    // the partial factor is formatted with two decimals, so 1.8 prints as "1.80".
                    table.Cells[0, 0].Content =
                        new ValueCell(tensionAnchorProofMax.NRk_sc.ToString
                            (this._pointloadUnit,
                            this._mainPointloadUnitFormat),
                            PageFrame.Font);
                    table.Cells[0, 1].Content =
                        new ValueCell(tensionAnchorProofMax.GammaM_sc.ToString("0.00"),
                            PageFrame.Font);
                    table.Cells[0, 2].Content =
                        new ValueCell(tensionAnchorProofMax.NaEd.ToString
                            (this._pointloadUnit,
                            this._mainPointloadUnitFormat),
                            PageFrame.Font);
                    // The sign comparison uses ValueSI for both forces, so the result does not
                    // depend on the display unit.
                    table.Cells[0, 3].Content =
                        new FormatCell(this.getCompareSign(tensionAnchorProofMax.NaEd.ValueSI,
                                      tensionAnchorProofMax.NRd_sc.ValueSI),
                            PageFrame.Font);
                    table.Cells[0, 4].Content =
                        new FormatCell(tensionAnchorProofMax.NRd_sc.ToString
                            (this._pointloadUnit,
                            this._mainPointloadUnitFormat),
                            PageFrame.Font);
                    // The utilization text is built from beta together with the same limit used
                    // for the red warning above.
                    table.Cells[0, 5].Content =
                        new FormatCell(GetStressText(tensionAnchorProofMax.Beta_N_sc,
                            ProgramProperties.MaxStressUtilization),
                            PageFrame.Font);
                }

                // Drawing the table goes through PageFrame, which is how the cursor moves past the
                // table for the next block.
                table.Draw(g, PageFrame);
            }

            //V
            if (maxLoadedAnchor.V_sc != null &&
                maxLoadedAnchor.V_sc.Proof is IAnchorProofEOTA)
            {
                // The shear block mirrors the tension block, but reads MaxProofs.V_sc of the
                // governing shear anchor. Unlike the tension branch, it reads dx directly from the
                // shear proof.
                IShearAnchorProofEOTA maxRatioProof =
                    (maxLoadedAnchor.V_sc.Proof as IAnchorProofEOTA).MaxProofs.V_sc;

                PageFrame.OutTextRow(false);
                CheckPagination(6);

                IShearAnchorProofEOTA proof = maxRatioProof;
                // The anchor number here is again the zero-based index plus one.
                int anchorNo = maxLoadedAnchor.V_sc.Index + 1;

                // Same position rule as for tension: the first point load's x plus this proof's
                // dx.
                Linear x = Linear.Create(
                    Position.Loads.Pointloads[0].x[this._linearUnit] +
                    proof.dx
                    .Value(this._linearUnit), this._linearUnit);

                PageFrame.OutTextRowf(
                   g,
                   string.Format
                    (@"{0}, {1} {2}, {3} {4} = {5}",
                   ResultResource.ShearLoad,
                   ResultResource.Anchor,
                   anchorNo,
                   ResultResource.loadPosition,
                   V("x", "cb,1"),
                   x.ToString(this._linearUnit)), false);

                PageFrame.OutTextRowf(
                   g,
                   string.Format
                    ("</TAB/{0}/>{1}",
                    this.PageFrame.ClientBound.Width - this.distanceToRightEdge,
                    "EN 1992-4, 7.4.1.3 "));

                CheckPagination(2);
                // The empty row separates the text from the shear inequality formula.
                PageFrame.OutTextRow(true);
                PageFrame.Formulas.OutTextRow(
                                g,
                                @"V^a_{Ed,y} \le V_{Rd,s,c,y} = \frac{V_{Rk,s,c,y}}{\gamma_{Ms,ca}}");

                // Same strict check against MaxStressUtilization, using the shear utilization
                // Beta_V_sc.
                if (proof.Beta_V_sc >
                    ProgramProperties.MaxStressUtilization)
                {
                    PageFrame.OutTextRowf(g,
                        string.Format("</BOLD/{0}/>",
                            ResultResource.ProofOfTheChannelIsNotFulfilled),
                        true,
                        Color.Red);
                }

                CheckPagination(5);
                // A new one-row table with the shared widths, set up the same way as the tension
                // table.
                FentaVan.Printing.Table.Table table =
                    new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                    PageFrame.Current.Y - 1.5,
                                    PageFrame.ClientBound.Width - 2,
                                    1,
                                    widths);
                table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;

                table.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
                table.HeaderHeight = this.tableRowHeight;
                table.RowHeight = this.tableRowHeight;

                // The same page condition as above controls whether headers and values are filled
                // in.
                if (PageFrame.Page ==
                    PageFrame.PageOfRow(PageFrame.Row))
                {
                    table.HeaderCells[0].Content = new LaTeXCell
                        (@"V_{Rk,s,c,y} " + _pointloadUnitSymbol,
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[1].Content = new LaTeXCell
                        (@"\gamma_{Ms,ca}",
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[2].Content = new LaTeXCell
                        (@"V^a_{Ed,y} " + _pointloadUnitSymbol,
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[3].Content = new LaTeXCell
                        (@"\le",
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[4].Content = new LaTeXCell
                       (@"V_{Rd,s,c,y} " + _pointloadUnitSymbol,
                           PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };
                    table.HeaderCells[5].Content = new LaTeXCell
                        (@"\beta=\frac{V^a_{Ed,y}}{V_{Rd,s,c,y}}",
                            PageFrame.Font)
                    {
                        FrameCell = EFrameCell.bottom
                    };

                    for (int i = 0;
                        i < table.Colums; i++)
                    {
                        table.Cells[0, i].IsDrawCellFrame =
                            false;
                    }

                    // Resistance and design shear are shown in the point-load unit, and the factor
                    // with two decimals.
                    table.Cells[0, 0].Content =
                       new ValueCell(maxRatioProof.VRk_sc.ToString
                           (this._pointloadUnit,
                           this._mainPointloadUnitFormat),
                           PageFrame.Font);
                    table.Cells[0, 1].Content =
                        new ValueCell(maxRatioProof.GammaM_sc.ToString("0.00"),
                            PageFrame.Font);
                    table.Cells[0, 2].Content =
                       new ValueCell(maxRatioProof.VaEd.ToString
                           (this._pointloadUnit,
                           this._mainPointloadUnitFormat),
                           PageFrame.Font);
                    // The comparison again uses SI values of VaEd and VRd_sc.
                    table.Cells[0, 3].Content =
                        new FormatCell(this.getCompareSign(maxRatioProof.VaEd.ValueSI,
                                      maxRatioProof.VRd_sc.ValueSI),
                            PageFrame.Font);
                    table.Cells[0, 4].Content =
                       new FormatCell(maxRatioProof.VRd_sc.ToString
                           (this._pointloadUnit,
                           this._mainPointloadUnitFormat),
                           PageFrame.Font);
                    table.Cells[0, 5].Content =
                        new FormatCell(GetStressText(maxRatioProof.Beta_V_sc,
                            ProgramProperties.MaxStressUtilization),
                            PageFrame.Font);
                }

                // Drawing this table ends the shear block.
                table.Draw(g, PageFrame);
            }
        }
        /// <summary>
        /// Fixes the order of the channel sections: lips under tension, lips under shear, bending,
        /// combined loading, the anchor connection section, then fatigue. Each call writes at the
        /// cursor left by the one before.
        /// </summary>
        protected override void PrintChannelProofs(Graphics g)
        {
            // Lips tension comes first, so its heading directly follows whatever preceded the
            // channel proofs.
            this.PrintChannelProofs_LipsTension(g);

            this.PrintChannelProofs_LipsShear(g);

            this.PrintChannelProofs_Bending(g);

            this.PrintChannelProofs_CombinedLoading(g);

            this.PrintAnchor_ConnectionAnchorChannel(g);

            this.PrintChannelProofs_Fatigue(g);
        }

        /// <summary>
        /// Prints the lips flexure check for the screw with the highest lips utilization at the
        /// selected bolt diameter. The first table derives the characteristic resistance; the
        /// second compares the design load with the design resistance.
        /// </summary>
        protected virtual void PrintChannelProofs_LipsTension(
            Graphics g)
        {
            // Reads the local flexure proof of the selected rail through the IRailProofEOTA view.
            ILocalFlexureOfLipsProofTotalEOTA localFlexureOfLipsProofTotal =
                    this._calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;
            // The list is filtered by the selected bolt's diameter, and the index below must
            // address this same list.
            IList<ILocalFlexureOfLipsBoltProofEOTA>
                proofOfBoltTensionList =
                localFlexureOfLipsProofTotal.GetProofOfDiameter(
                    this._calculationService.SelectedBolt.Geometry.Diameter);


            double usingWidth = PageFrame.ClientBound.Width - 2;
            // Six columns of 16.6 % each, which together use 99.6 % of usingWidth. For usingWidth
            // 178, each column is 29.548 wide.
            double[] widths = new double[]
                {
                                0.166 * usingWidth,
                                0.166 * usingWidth,
                                0.166 * usingWidth,
                                0.166 * usingWidth,
                                0.166 * usingWidth,
                                0.166 * usingWidth
                };

            PageFrame.OutTextRow(false);
            CheckPagination(8);

            // Returns the position of the screw with the maximum beta for the same diameter, which
            // is then used to index proofOfBoltTensionList.
            int index = localFlexureOfLipsProofTotal
                .GetMaxBeta_Nsl_BoltIndex(
                    this._calculationService.SelectedBolt.Geometry.Diameter);
            ILocalFlexureOfLipsBoltProofEOTA
                tensionProof = proofOfBoltTensionList[index];
            // The heading is printed before the zero check below, so a zero result still leaves
            // the section title on the page.
            PageFrame.OutTextRowf(
                   g,
                   B(string.Format
                   ("{0}",
                       ResultResource.ChannelLipsFailure)));

            // An exact zero utilization ends the section after the heading, with no reference,
            // formula or tables.
            if (tensionProof.BetaNRd_s_l == 0)
            {
                return;
            }

            PageFrame.OutTextRow(false);
            // The screw number is shown one-based: index 2 prints as screw 3.
            PageFrame.OutTextRowf(
                g,
                string.Format("{0}: {1} {2}",
                 ResultResource.maxScrewTensionLoad,
                 ResultResource.Screw,
                 index + 1), false);

            PageFrame.OutTextRowf(
               g,
                string.Format
                 ("</TAB/{0}/>{1}",
                  this.PageFrame.ClientBound.Width - this.distanceToRightEdge,
                  "EN 1992-4, 7.4.1.3 (2)"));

            // Strict comparison: a beta equal to MaxStressUtilization prints no warning.
            if (tensionProof.BetaNRd_s_l >
                         ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g,
                       string.Format
                       ("</BOLD/{0}/>",
                           ResultResource.ProofOfTheChannelIsNotFulfilled),
                       true,
                       Color.Red);
            }

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The design check inequality for the lips is printed first, then the formula for the
            // characteristic resistance.
            PageFrame.Formulas.OutTextRow(g, @"N^{cb}_{Ed}\le N_{Rd,s,l} = \frac{N_{Rk,s,l}}{\gamma_{Ms,l}}");


            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N_{Rk,s,l}=N^{0} _{Rk,s,l} \cdot \psi_{l,N}", false);
            // The reduction factor formula is printed at the _tabs[2] indent, on the row after the
            // resistance formula. As printed, psi = 0.5·(1 + s_cbo/s_l,N) is capped at 1. For
            // example, s_cbo/s_l,N = 0.6 gives 0.8.
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"\psi_{l,N}=0,5\cdot\left(1+\frac{s_{cbo}}{s_{l,N}}\right)\le 1");



            CheckPagination(5);
            // The first table shows how the resistance is built: spacing, reduction factor, basic
            // and reduced resistance, and partial factor.
            FentaVan.Printing.Table.Table table =
                    new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                    PageFrame.Current.Y - 1.5,
                                    PageFrame.ClientBound.Width - 2,
                                    1,
                                    widths);
            table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = this.tableRowHeight;
            table.RowHeight = this.tableRowHeight;

            // Contents are filled only when the current row lies on the current page, the same
            // rule as in the connection tables.
            if (PageFrame.Page ==
                PageFrame.PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell
            (@"s_{l,N} " + _linearUnitSymbol, PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[1].Content = new LaTeXCell
                    (@"\psi_{l,N}",
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[2].Content = new LaTeXCell
                    (@"N^0_{Rk,s,l} " + _pointloadUnitSymbol,
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[3].Content = new LaTeXCell
                    (@"N_{Rk,s,l} " + _pointloadUnitSymbol,
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[4].Content = new LaTeXCell
                   (@"\gamma_{Ms,l}",
                       PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                // The sixth header is blank, and cell [0,5] gets no value in this table.
                table.HeaderCells[5].Content = new ValueCell
                    (string.Empty,
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                for (int i = 0;
                        i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame =
                        false;
                }

                // The spacing is shown in _linearUnit with _mainLinearUnitFormat, and psi with two
                // decimals.
                table.Cells[0, 0].Content = new ValueCell(
                     tensionProof.s_1
                            .ToString(this._linearUnit,
                            this._mainLinearUnitFormat),
                     PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(
                     tensionProof.Psi_1N.ToString("0.00"),
                     PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(
                    tensionProof.N0Rk_s_l
                        .ToString(this._pointloadUnit,
                        this._mainPointloadUnitFormat),
                    PageFrame.Font);
                // NRk_s_l is set as a FormatCell, while the input values to its left are
                // ValueCells.
                table.Cells[0, 3].Content = new FormatCell(
                      tensionProof.NRk_s_l
                        .ToString(this._pointloadUnit,
                        this._mainPointloadUnitFormat),
                    PageFrame.Font);
                table.Cells[0, 4].Content =
                    new FormatCell(tensionProof.GammaMs_l.ToString("0.00"),
                        PageFrame.Font);
            }

            table.Draw(g, PageFrame);

            CheckPagination(5);
            // Reuses the variable for a second table, created at the cursor Y left after the first
            // table was drawn, with the same widths so the columns line up.
            table =
                    new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1,
                                    PageFrame.Current.Y - 1.5,
                                    PageFrame.ClientBound.Width - 2,
                                    1,
                                    widths);
            table.EmptyLinesUnderTheTable = this.emptyLinesUnderTheTable;

            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = this.tableRowHeight;
            table.RowHeight = this.tableRowHeight;

            if (PageFrame.Page ==
                PageFrame.PageOfRow(PageFrame.Row))
            {
                // The first two header cells are blank and their value cells are not set. This
                // places the comparison in columns 2 to 5, under the columns of the first table.
                table.HeaderCells[0].Content = new ValueCell
                    (string.Empty,
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[1].Content = new ValueCell
                    (string.Empty,
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[2].Content = new LaTeXCell
                    (@"N^{cb}_{Ed} " + _pointloadUnitSymbol,
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[3].Content = new LaTeXCell
                    (@"\le",
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[4].Content = new LaTeXCell
                   (@"N_{Rd,s,l} " + _pointloadUnitSymbol,
                       PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };
                table.HeaderCells[5].Content = new LaTeXCell
                    (@"\beta=\frac{N^{cb}_{Ed}}{N_{Rd,s,l}}",
                        PageFrame.Font)
                {
                    FrameCell = EFrameCell.bottom
                };

                for (int i = 0;
                        i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame =
                        false;
                }

                // Nd is shown under the design-load header N^{cb}_Ed and is compared with NRd_s_l.
                table.Cells[0, 2].Content = new ValueCell
                    (tensionProof.Nd 
                        .ToString(this._pointloadUnit,
                        this._mainPointloadUnitFormat),
                    PageFrame.Font);
                // As in the connection tables, the comparison sign uses SI values.
                table.Cells[0, 3].Content = new FormatCell(
                      getCompareSign(tensionProof.Nd.ValueSI,
                                     tensionProof.NRd_s_l.ValueSI),
                    PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(
                      tensionProof.NRd_s_l
                        .ToString(this._pointloadUnit,
                        this._mainPointloadUnitFormat),
                    PageFrame.Font);
                // The utilization text uses BetaNRd_s_l, the same value that drives the early
                // return and the red warning.
                table.Cells[0, 5].Content =
                    new FormatCell(GetStressText(tensionProof.BetaNRd_s_l, 
                        ProgramProperties.MaxStressUtilization),
                        PageFrame.Font);
            }

            // Drawing the second table ends the lips tension section, and the cursor is left for
            // the next section in PrintChannelProofs.
            table.Draw(g, PageFrame);
        }

        #endregion
    }
}
