/*
 * Extends the EOTA long-form printout with the longitudinal (x-direction) shear results: steel
 * checks Vsa_x and Vsc_x, their combined check, local lip flexure, concrete pry-out and two
 * concrete edge-failure cases. Each override reads the selected rail's proof through
 * _calculationService as IRailProofEOTA and takes either the most loaded anchor or the governing
 * bolt. Most overrides return without printing when their proof entry is null, of another kind, or
 * has a zero beta. Otherwise they write a heading with standard references on a right-aligned tab,
 * a red failure note when beta exceeds ProgramProperties.MaxStressUtilization, LaTeX formula rows
 * and one or more single-row tables. All output shares the PageFrame row cursor, so every block
 * first calls CheckPagination, and the row and page state decide whether table cells get filled.
 * Three overrides call their base method first, so the inherited output comes before the additions
 * made here.
 */
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing.Long
{
    /// <summary>
    /// Spezifischer Ausdruck für EOTA mit Anpassungen für HZA
    /// </summary>
    class SpecificPrintingSubjectEOTAHZA : SpecificPrintingSubjectEOTAHTA
    {
        /// <summary>
        /// Hands all three arguments unchanged to the EOTA base printer; the class declares no
        /// fields, so _calculationService, PageFrame, the unit fields and the table settings used
        /// below all come from the base.
        /// </summary>
        public SpecificPrintingSubjectEOTAHZA(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions) :
            base(serviceContainer, pageFrame, printOptions)
        {
        }

        /// <summary>
        /// Werte druchen für den Verankerungsnachweis Scher längs
        /// </summary>
        protected override void PrintAnchor_ConnectionAnchorChannel_Vsa_x(Graphics g)
        {
            // Reads the per-check entries of the most loaded anchor from the selected rail's EOTA
            // proof; this method uses only the Vsa_x entry, and the other overrides pick their own
            // member of the same object.
            var maxAnchorProofRailEOTA = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // The drawing width is the client width minus 2, the same width handed to the Table
            // constructor, so the column fractions below are shares of the table itself.
            double drawingFieldWidth = PageFrame.ClientBound.Width - 2f;
            var percDrawingFieldWidth = 0.12 * drawingFieldWidth;
            // Six columns, five at 12 % and the third at 22 %, together 82 % of the table width.
            // With a client width of 182 the drawing width is 180, so the narrow columns are 21.6
            // wide, the third is 39.6, and the total is 147.6.
            var colWidths = new double[] { percDrawingFieldWidth, percDrawingFieldWidth,
                                           0.22 * drawingFieldWidth, percDrawingFieldWidth,
                                           percDrawingFieldWidth, percDrawingFieldWidth };
            // Leaves before any output when the anchor has no Vsa_x entry or its proof is not of
            // the EOTA kind; the type pattern binds anchorProofEOTA, which is definitely assigned
            // only because of this early return.
            if (maxAnchorProofRailEOTA.Vsa_x == null || !(maxAnchorProofRailEOTA.Vsa_x.Proof is IAnchorProofEOTA anchorProofEOTA)) return;
            // MaxProofs.Vsa_x carries every value printed below; beta and maxBeta name the same
            // object, one used for the table cells and the other for the checks.
            var beta = anchorProofEOTA.MaxProofs.Vsa_x;
            var maxBeta = beta;
            // Index is zero-based; adding one gives the anchor number shown in the heading, so
            // index 0 prints as anchor 1.
            var maxBetaAnchorIndex = maxAnchorProofRailEOTA.Vsa_x.Index + 1;
            if (maxBeta.Beta == 0) return; // der Nachweis wurde nicht geführt
            // The first output comes only after every early return, so a skipped check leaves no
            // rows behind.
            PageFrame.OutTextRow(false);

            // CheckPagination is called with the size of the block that follows: 6 for the heading
            // block here, 2 before each formula and 5 before the table.
            CheckPagination(6);
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad} {ResultResource.Longitudinal}, {ResultResource.Anchor} {maxBetaAnchorIndex}", false);
            // The </TAB/x/> tag starts the reference at ClientBound.Width minus
            // distanceToRightEdge, so both standard references line up in one column near the
            // right edge.
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>EOTA TR 047, B.6.2.2.2.2");
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>CEN/TR 17080, 7.2.2.2.2");
            CheckPagination(2);
            // When the formula would be the first row of a page (RowOfPage is 1), one extra row is
            // written first, so the formula does not sit directly at the top.
            if (PageFrame.RowOfPage == 1) PageFrame.OutTextRow(true);
            // LaTeX inside an interpolated verbatim string: each literal brace is doubled, so
            // {{Ed,x}} reaches the formula renderer as {Ed,x}.
            PageFrame.Formulas.OutTextRow(g, $@"V^a_{{Ed,x}} \le V_{{Rd,s,a,x}} = \frac{{V_{{Rk,s,a,x}}}}{{\gamma_{{Ms}}}}");
            // The red, bold and underlined note appears only when beta is strictly greater than
            // the limit; a beta equal to ProgramProperties.MaxStressUtilization prints no note.
            if (maxBeta.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
            }

            CheckPagination(5);
            // Single-row table placed at the left client bound plus 1 and 1.5 above the current Y,
            // as wide as the drawing width; the empty lines left below it come from the shared
            // emptyLinesUnderTheTable setting.
            var table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, colWidths)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            // Header cells draw no frame of their own; the only rule under a header comes from
            // FrameCell = EFrameCell.bottom set on each header's content.
            table.HeaderCells.ToList().ForEach(n =>
                {
                    n.IsDrawCellFrame = false;
                });
            // Header and data row use the same shared tableRowHeight.
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Headers and values are filled only when the page of the current row equals the page
            // being rendered; otherwise Draw is still called, but on cells that this method has
            // not filled.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // Each force header appends _pointloadUnitSymbol after the LaTeX symbol, so the
                // column unit follows the display unit chosen for point loads.
                table.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,s,a,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Ms}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"V_{{Rd,s,a,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,s,a,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Colums is 6 for this table, so the loop removes the frame from every cell of the
                // single data row.
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // Forces print in _pointloadUnit with _mainPointloadUnitFormat; partial factors
                // such as γMs are plain numbers with two decimals, so 1.8 prints as 1.80.
                table.Cells[0, 0].Content = new ValueCell(beta.VRksa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(beta.GammaMsa_x.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(beta.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The sign between demand and resistance is chosen from the SI values, so it does
                // not depend on the display unit; the demand is passed first and the resistance
                // second.
                table.Cells[0, 3].Content = new FormatCell(getCompareSign(beta.VaEd_x.ValueSI, beta.VRdsa_x.ValueSI), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(beta.VRdsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // GetStressText gets beta together with the same limit that decided the red note
                // above.
                table.Cells[0, 5].Content = new FormatCell(GetStressText(beta.Beta, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Werte druchen für den Grenzzustand Scher längs bei kombinierter Belastung
        /// </summary>
        protected override void PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(Graphics g)
        {
            // Reads the interaction entry of the most loaded anchor; a missing entry or a proof of
            // another kind ends the method with nothing printed.
            var maxAnchorProofRailEOTA = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            if (maxAnchorProofRailEOTA.Nsac_Vsac_Interaction == null || !(maxAnchorProofRailEOTA.Nsac_Vsac_Interaction.Proof is IAnchorProofEOTA anchorProof))
                return;
            // The interaction proof carries the shear entries used below. In the next test the
            // null-conditional access treats a null interaction proof like missing shear data, and
            // the method also stops when both betas are below 1e-5, e.g. 0.000003 and 0.
            var anchorProofRailEOTATensionShearInteraction = anchorProof.MaxProofs.Nsac_Vsac_Interaction;
            // Bei Grundbelastungsfällen ohne Scherlasten keine Ausgabe
            if (anchorProofRailEOTATensionShearInteraction?.AnchorRail.Vsa_x == null ||
                anchorProofRailEOTATensionShearInteraction?.AnchorRail.Vsc_x == null ||
                Math.Max(anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsa_x.Beta, anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsc_x.Beta) < 1e-5)
                return;
            double drawingFieldWidth = PageFrame.ClientBound.Width - 2f;
            var percDrawingFieldWidth = 0.12 * drawingFieldWidth;
            // Four columns, three at 12 % and one three times as wide for the max(...) header: 36
            // % plus 36 %, 72 % of the table width.
            var colWidths = new double[] { percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, 3 * percDrawingFieldWidth };
            // Steps the row cursor back one row before pagination and placement, so this table
            // starts one row earlier than where the preceding output left the cursor; the method
            // writes no heading or formula of its own.
            PageFrame.Row -= 1;
            CheckPagination(5);
            var table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, colWidths)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // As in the Vsa_x table, cells are filled only when the current row lies on the page
            // being rendered.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($@"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"V_{{Rd,s,a,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"V_{{Rd,s,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The header shows both ratios, but the value under it is only the larger stored
                // beta, not a ratio computed from the printed forces.
                table.HeaderCells[3].Content = new LaTeXCell($@"max\left(\frac{{V ^ a_{{Ed,x}}}}{{V_{{Rd,s,a,x}}}};\frac{{V ^ a_{{Ed,x}}}}{{V_{{Rd,s,c,x}}}}\right)", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsa_x == null ? "N/A" : anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsa_x.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsa_x == null ? "N/A" : anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsa_x.VRdsa_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsc_x == null ? "N/A" : anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsc_x.VRdsc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // Two-decimal maximum of the two stored betas: Vsa_x.Beta 0.42 and Vsc_x.Beta 0.67
                // print as 0.67.
                table.Cells[0, 3].Content = new ValueCell(anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsa_x == null ? "N/A" : Math.Max(anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsa_x.Beta, anchorProofRailEOTATensionShearInteraction.AnchorRail.Vsc_x.Beta).ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Werte druchen für den Verankerungsnachweis Scher längs
        /// </summary>
        protected override void PrintConnectionAnchorChannel(Graphics g)
        {
            // The inherited output for this section comes first, and the Vsc_x check is appended
            // after it.
            base.PrintConnectionAnchorChannel(g);
            var maxAnchorProofRailEOTA = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            double drawingFieldWidth = PageFrame.ClientBound.Width - 2f;
            var percDrawingFieldWidth = 0.12 * drawingFieldWidth;
            // Same six-column layout as the Vsa_x table: five columns at 12 % and the third at 22
            // %.
            var colWidths = new double[] { percDrawingFieldWidth, percDrawingFieldWidth,
                                           0.22 * drawingFieldWidth, percDrawingFieldWidth,
                                           percDrawingFieldWidth, percDrawingFieldWidth };
            // Same guard as for Vsa_x, applied to the Vsc_x entry; Index + 1 below again turns the
            // zero-based index into the printed anchor number.
            if (maxAnchorProofRailEOTA.Vsc_x == null || !(maxAnchorProofRailEOTA.Vsc_x.Proof is IAnchorProofEOTA anchorProofEOTA)) return;
            var beta = anchorProofEOTA.MaxProofs.Vsc_x;
            var maxBeta = beta;
            var maxBetaAnchorIndex = maxAnchorProofRailEOTA.Vsc_x.Index + 1;
            if (maxBeta.Beta == 0) return; // der Nachweis wurde nicht geführt
            PageFrame.OutTextRow(false);

            CheckPagination(6);
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad} {ResultResource.Longitudinal}, {ResultResource.Anchor} {maxBetaAnchorIndex}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>EOTA TR 047, B.6.2.2.2.3");
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>CEN/TR 17080, 7.2.2.2.3");
            // In this method the failure note follows the reference rows directly and comes before
            // the formula, not after it.
            if (maxBeta.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
            }
            CheckPagination(2);
            if (PageFrame.RowOfPage == 1) PageFrame.OutTextRow(true);
            // The design resistance is printed as the characteristic value divided by γMs,
            // matching the columns of the table below.
            PageFrame.Formulas.OutTextRow(g, $@"V^a_{{Ed,x}} \le V_{{Rd,s,c,x}} = \frac{{V_{{Rk,s,c,x}}}}{{\gamma_{{Ms}}}}");

            CheckPagination(5);
            var table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, colWidths)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Unlike the other tables here, headers and cells are filled without comparing
            // PageFrame.Page with the page of the current row, so they are set whatever page is
            // current.
            table.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,s,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Ms,ca}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[2].Content = new LaTeXCell($@"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[3].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[4].Content = new LaTeXCell($@"V_{{Rd,s,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            table.HeaderCells[5].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,s,c,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
            for (int j = 0; j < table.Colums; j++)
            {
                table.Cells[0, j].IsDrawCellFrame = false;
            }
            // The γ column prints GammaMsc_x with two decimals; the compare sign and β again come
            // from the Vsc_x values.
            table.Cells[0, 0].Content = new ValueCell(beta.VRksc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            table.Cells[0, 1].Content = new ValueCell(beta.GammaMsc_x.ToString("0.00"), PageFrame.Font);
            table.Cells[0, 2].Content = new ValueCell(beta.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            table.Cells[0, 3].Content = new FormatCell(getCompareSign(beta.VaEd_x.ValueSI, beta.VRdsc_x.ValueSI), PageFrame.Font);
            table.Cells[0, 4].Content = new FormatCell(beta.VRdsc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
            table.Cells[0, 5].Content = new FormatCell(GetStressText(beta.Beta, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Channel - Nachweiß Lippenscherkraft
        /// </summary>
        protected override void PrintChannelProofs_LipsShear(Graphics g)
        {
            // Inherited lip output is printed first; the longitudinal lip check for one bolt
            // follows.
            base.PrintChannelProofs_LipsShear(g);
            // Takes the lip flexure results of the selected rail's EOTA proof; the next lines
            // narrow them to the selected bolt's diameter and to the bolt with the largest Vsl_x
            // beta.
            var localFlexureofLipsProof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;
            var proofOfDiameter = localFlexureofLipsProof.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            // The returned bolt index selects the entry from proofOfDiameter and, plus one, gives
            // the bolt number in the heading; index 2 prints as bolt 3.
            var bestBoltIndex = localFlexureofLipsProof.GetMaxBeta_Vsl_x_BoltIndex(_calculationService.SelectedBolt.Geometry.Diameter);
            var proofOfBestBolt = proofOfDiameter[bestBoltIndex];
            // Bei Grundbelastungsfällen ohne Scherlasten keine Ausgabe
            if (proofOfBestBolt.BetaVsl_x == 0) return;
            double drawingFieldWidth = PageFrame.ClientBound.Width - 2f;
            var percDrawingFieldWidth = 0.12 * drawingFieldWidth;
            // Eight columns at 12 % each fill 96 % of the table width; with a drawing width of 180
            // each column is 21.6.
            var colWidths = new double[] { percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth };
            PageFrame.OutTextRow(false);
            // CheckPagination gets 8 here for the heading block, more than the 6 used for the
            // anchor headings.
            CheckPagination(8);
            // Boltindex
            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumShearloadBolt} {ResultResource.Longitudinal}: {ResultResource.Screw} {bestBoltIndex + 1}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>EOTA TR 047, B.6.2.2.2.4");
            // Here the failure note lies between the two reference rows.
            if (proofOfBestBolt.BetaVsl_x > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
            }
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>CEN/TR 17080, 7.2.2.2.4");
            CheckPagination(2);
            if (PageFrame.RowOfPage == 1) PageFrame.OutTextRow(true);
            // Formulas are paged one at a time: each is preceded by CheckPagination(2); the second
            // always gets an extra row first, while the first gets one only at the top of a page.
            PageFrame.Formulas.OutTextRow(g, $@"V^{{cb}}_{{Ed,x}} \le V_{{Rd,s,l,x}} = \frac{{V_{{Rk,s,l,x}}}}{{\gamma_{{Ms,l,x}}}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The combined factor is printed as γinst times γMs,l, and the table shows both
            // factors and their product.
            PageFrame.Formulas.OutTextRow(g, $@"\gamma_{{Ms,l,x}} = \gamma_{{inst}} \cdot \gamma_{{Ms,l}}");
            CheckPagination(5);
            var table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, colWidths)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,s,l,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Ms,l}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"\gamma_{inst}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"\gamma_{Ms,l,x}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"V^{{cb}}_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                table.HeaderCells[6].Content = new LaTeXCell($@"V_{{Rd,s,l,x}}{_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell(@"\beta=\frac{V^{cb}_{Ed,x}}{V_{Rd,s,l,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // Lip values come from the bolt entry chosen above, not from the most loaded
                // anchor.
                table.Cells[0, 0].Content = new ValueCell(proofOfBestBolt.VRksl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(proofOfBestBolt.GammaMs_l.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(proofOfBestBolt.GammaInst.ToString("0.00"), PageFrame.Font);
                // The product is computed here, not read from the proof: GammaMs_l 1.80 and
                // GammaInst 1.20 give 2.16, printed as 2.16.
                table.Cells[0, 3].Content = new ValueCell((proofOfBestBolt.GammaMs_l * proofOfBestBolt.GammaInst).ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(proofOfBestBolt.Vcb_Ed_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // The sign compares Vcb_Ed_x with VRdsl_x in SI values.
                table.Cells[0, 5].Content = new FormatCell(getCompareSign(proofOfBestBolt.Vcb_Ed_x.ValueSI, proofOfBestBolt.VRdsl_x.ValueSI), PageFrame.Font);

                table.Cells[0, 6].Content = new FormatCell(proofOfBestBolt.VRdsl_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // GetStressText receives BetaVsl_x together with the limit that also decided the
                // red note.
                table.Cells[0, 7].Content = new FormatCell(GetStressText(proofOfBestBolt.BetaVsl_x, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }
        /// <summary>
        /// Betonausbruch - anschlussnahe Verankerung
        /// </summary>
        protected override void PrintConcretePryOutFailure(Graphics g)
        {
            // Inherited pry-out output is printed first.
            base.PrintConcretePryOutFailure(g);
            var maxAnchorProofEOTA = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // Needs an EOTA proof for the Vcp_x entry of the most loaded anchor; otherwise nothing
            // is added.
            if (maxAnchorProofEOTA.Vcp_x == null || !(maxAnchorProofEOTA.Vcp_x.Proof is IAnchorProofEOTA anchorProofEOTA))
                return;
            double drawingFieldWidth = PageFrame.ClientBound.Width - 2f;
            var percDrawingFieldWidth = 0.12 * drawingFieldWidth;
            // Eight columns at 12 % for the result table; the input table below switches to seven
            // columns at 14 %.
            var colWidths = new double[] { percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth };
            var betaVcp = anchorProofEOTA.MaxProofs.Vcp_x;
            // Bei Grundbelastungsfällen ohne Scherlasten keine Ausgabe
            if (betaVcp.Beta == 0) return;
            PageFrame.OutTextRow(false);

            // Load position is the x of the first point load in _linearUnit plus the dx stored
            // with the pry-out proof, e.g. 250 plus 40 gives 290 in that unit. Element 0 of
            // Position.Loads.Pointloads is read, so at least one point load must exist.
            var load = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProofEOTA.MaxProofs.Vcp_x.dx.get_Value(_linearUnit), _linearUnit);
            // V("x", "cb,1") builds the position symbol. The flag passed here is the comparison
            // beta < limit, so it differs between passing and failing results, and this heading
            // carries no tabbed reference.
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad} {ResultResource.Longitudinal}, {ResultResource.Anchor} {maxAnchorProofEOTA.Vcp_x.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {load.ToString(_linearUnit)}", betaVcp.Beta < ProgramProperties.MaxStressUtilization);

            if (betaVcp.Beta > ProgramProperties.MaxStressUtilization)
            {
                // For a failing result the note goes through the overload with explicit
                // PageFrame.Current.X and PageFrame.Row, at the current cursor rather than through
                // the plain row call; two leading spaces separate it from the heading text.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
            }

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // These formula strings are plain verbatim literals, not interpolated, so their braces
            // are single.
            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,x} \le V_{Rd,cp,x} = \frac{V_{Rk,cp,x} }{ \gamma_{Mc}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The characteristic pry-out resistance is printed as k8 times N_Rk,c.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,cp,x} = k_8 \cdot N_{Rk,c}");

            // Five rows are requested before the result table, as before every table in this
            // class.
            CheckPagination(5);
            var table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, colWidths)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // Headers follow the printed formulas: k8 and N_Rk,c give V_Rk,cp,x, which is
                // divided by γMc and compared with V^a_Ed,x.
                table.HeaderCells[0].Content = new LaTeXCell("k_8", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"N_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"V_{{Rk,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($@"V_{{Rd,cp,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,cp,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // k8 is a plain factor with two decimals; the characteristic forces print in the
                // point-load unit.
                table.Cells[0, 0].Content = new ValueCell(betaVcp.k8.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVcp.NRkc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(betaVcp.VRk_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(betaVcp.GammaM_c.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(betaVcp.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(getCompareSign(betaVcp.VaEd_x.ValueSI, betaVcp.VRd_cp_x.ValueSI), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(betaVcp.VRd_cp_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // GetStressText is called here with beta only, without the limit passed in the
                // steel checks.
                table.Cells[0, 7].Content = new FormatCell(GetStressText(betaVcp.Beta), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            // The input table uses seven columns at 14 %, 98 % of the table width; with a drawing
            // width of 180 each column is 25.2.
            var cArray = new double[] { 0.14 * drawingFieldWidth, 0.14 * drawingFieldWidth, 0.14 * drawingFieldWidth, 0.14 * drawingFieldWidth, 0.14 * drawingFieldWidth, 0.14 * drawingFieldWidth, 0.14 * drawingFieldWidth };
            // Steps the row cursor back one row so the input table starts one row earlier than
            // where the result table left the cursor.
            PageFrame.Row -= 1;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // The input table goes through the same page test before its cells are filled.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($@"N^0_{{Rk,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\psi_{ch,s,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell(@"\psi_{ch,e,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\psi_{ch,c,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\psi_{re,N}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // N0Rk_c prints in the point-load unit; the ψ factors are plain numbers with two
                // decimals.
                table.Cells[0, 0].Content = new ValueCell(betaVcp.N0Rk_c.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVcp.Psi_sN_x.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(betaVcp.Psi_eN_x.ToString("0.00"), PageFrame.Font);
                // c_{2,1} and c_{2,2} print only when the geometry flags EdgeE1 and EdgeE2 are
                // set; otherwise the cell reads N/A.
                table.Cells[0, 3].Content = new ValueCell(Position.Geometry.EdgeE1 ? betaVcp.c21.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(Position.Geometry.EdgeE2 ? betaVcp.c22.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(betaVcp.Psi_cN_x.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(betaVcp.Psi_reV.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }
        /// <summary>
        /// Betonrandbruch bei Einwirkung in Richtung des Betonrandes (longitudinal) - anschlussnahe Verankerung
        /// </summary>
        protected override void PrintConcreteEdgeFailure_longitudinalLoad(Graphics g)
        {
            // This override does not call the base method, so for this section only the output
            // built here appears.
            var maxAnchorProofEOTA = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            // Guard on the Vc_x entry of the most loaded anchor: no entry, or a proof of another
            // kind, prints nothing.
            if (maxAnchorProofEOTA.Vc_x == null || !(maxAnchorProofEOTA.Vc_x.Proof is IAnchorProofEOTA anchorProofEOTA))
                return;
            double drawingFieldWidth = PageFrame.ClientBound.Width - 2f;
            var percDrawingFieldWidth = 0.14 * drawingFieldWidth;
            // Seven columns at 14 %, reused by all four tables of this method.
            var cArray = new double[] { percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth };
            var betaVc = anchorProofEOTA.MaxProofs.Vc_x;
            // Bei Grundbelastungsfällen ohne Scherlasten keine Ausgabe
            if (betaVc.Beta == 0) return;
            PageFrame.OutTextRow(false);
            // Same load position rule as for pry-out, using the dx of the Vc_x proof; element 0 of
            // the point loads must exist.
            var load = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProofEOTA.MaxProofs.Vc_x.dx.get_Value(_linearUnit), _linearUnit);
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad} {ResultResource.Longitudinal}, {ResultResource.Anchor} {maxAnchorProofEOTA.Vc_x.Index + 1}, {ResultResource.loadPosition} {V("x", "cb,1")} = {load.ToString(_linearUnit)}", false);
            // Only the EOTA reference is written for this check.
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>EOTA TR 047, B.6.2.2.4.2");


            if (betaVc.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
            }

            // Each formula group below gets CheckPagination(2) and an extra row first, so the
            // formulas are spaced apart.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,x} \le V_{Rd,c,x} = \frac{V_{Rk,c,x} }{ \gamma_{Mc}}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,x} = V^0_{Rk,c,x} \cdot \frac{A_{c,V} }{ A^0_{c,V}} \cdot \psi_{s,V} \cdot \psi_{h,V,} \cdot \psi_{re,V}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // Written with false and followed by a call that places the α and β definitions at
            // _tabs[2]; the area pair below uses the same pattern with _tabs[1].
            PageFrame.Formulas.OutTextRow(g, @"V^{0}_{Rk,c,x}=k_{9} \cdot d_{a} ^{\alpha} \cdot l_{f} ^{\beta} \cdot \sqrt{f_{ck}} \cdot c_{2}^{1,5}   ", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[2], @"\alpha = 0,1 \cdot \left( \frac {l_{f}} {c_{2}} \right)^{0,5}  \beta = 0,1 \cdot \left( \frac {d_{a}} {c_{2}} \right)^{0,2}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"A_{c,V}^{0}=4,5 \cdot c_{2}^{2}", false);
            PageFrame.Formulas.OutTextRow(g, _tabs[1], @"A_{c,V} =\left [ { \left( min(c_{1,1}; \, 1,5 \cdot  c_{2} \right)  +  min \left( c_{1,2}; \, 1,5 \cdot  c_{2} \right) }  \right ]\cdot  min \left( h; \, 1,5 \cdot  c_{2} \right)");

            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{s,V} = 0,7+0,3 \cdot \frac {c_{1}} {1,5 \cdot c_{2}} \leq 1");
            // An extra row is written before CheckPagination and another after it, so ψh,V gets a
            // wider gap above it than the other formulas.
            PageFrame.OutTextRow(true);
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"\psi_{h,V} = \left( \frac {1,5 \cdot c_{2}} {h} \right)^{0,5} \geq 1");

            CheckPagination(5);
            // Result table: the characteristic and design resistance, the demand and β.
            var table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;

            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // Column 2 stays blank: its header is an empty FormatCell and no data cell is set
                // for it, which separates the resistance pair from the comparison group.
                table.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($@"V_{{Rd,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,c,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // The x-direction results print through VRk_c_xx and VRd_c_xx, and the compare
                // sign uses their SI values.
                table.Cells[0, 0].Content = new ValueCell(betaVc.VRk_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVc.GammaM_c.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(betaVc.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(getCompareSign(betaVc.VaEd_x.ValueSI, betaVc.VRd_c_xx.ValueSI), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(betaVc.VRd_c_xx.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // β text is built without the limit, as in the pry-out table.
                table.Cells[0, 6].Content = new FormatCell(GetStressText(betaVc.Beta), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            // Each of the three input tables first steps the row cursor back one row and requests
            // five rows.
            PageFrame.Row -= 1;
            CheckPagination(5);
            //Eingangswerte 1
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // First input table: k9, l_f, d_a, the edge distance, α, β and f_ck, the inputs of
                // the V0 formula printed above.
                table.HeaderCells[0].Content = new LaTeXCell("k_9", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"l_f {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"d_a {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"c_{{2}} \,{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"\alpha", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The unit's superscript two is replaced by ^2 plus the closing bracket, so a
                // symbol N/mm² turns the header into f_{ck} [N/mm^2].
                table.HeaderCells[6].Content = new LaTeXCell($@"f_{{ck}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(betaVc.k9.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVc.lf.ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(betaVc.da.ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(betaVc.c1.ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(betaVc.Alfa_xx.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(betaVc.Beta_xx.ToString("0.00"), PageFrame.Font);
                // f_ck prints in the Distributedload.N_mm2 unit, independent of the chosen linear
                // unit.
                table.Cells[0, 6].Content = new ValueCell(betaVc.fck_cyl.ToString(Distributedload.N_mm2), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            //Eingangswerte 2
            PageFrame.Row -= 1;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // Second input table: V0, the edge distances c_{1,1} and c_{1,2}, h, the two areas
                // and ψs,V.
                table.HeaderCells[0].Content = new LaTeXCell($@"V^0_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"c_{{1,1}} \,{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"c_{{1,2}} \,{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"h {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($@"A_{{c,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($@"A^0_{{c,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($@"\psi_{{s,V}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                table.Cells[0, 0].Content = new ValueCell(betaVc.V0Rkc_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                // c_{1,1} and c_{1,2} are read from Position.Geometry, not from the proof; each
                // shows N/A when EdgeC11 or EdgeC12 is not set.
                table.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeC11 ? Position.Geometry.c11.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeC12 ? Position.Geometry.c12.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(betaVc.h.ToString(_linearUnit), PageFrame.Font);
                // Both areas print in Surface.mm2 whatever linear unit is selected.
                table.Cells[0, 4].Content = new ValueCell(betaVc.Ac_V_xx.ToString(Surface.mm2), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(betaVc.A0c_V_xx.ToString(Surface.mm2), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(betaVc.Psi_sV.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            //Eingangswerte 3
            PageFrame.Row -= 1;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // Only the first two columns carry values; the other five headers are empty
                // FormatCells with the same bottom frame setting, and their data cells are not
                // filled.
                table.HeaderCells[0].Content = new LaTeXCell(@"\psi_{h,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\psi_{re,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // ψh,V and ψre,V print as plain numbers with two decimals.
                table.Cells[0, 0].Content = new ValueCell(betaVc.Psi_hV.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVc.Psi_reV.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }

        /// <summary>
        /// Betonrandbruch bei Einwirkung in Richtung von der Betonkante weg (gegen die Longitudinale) - anschlussnahe Verankerung
        /// </summary>
        protected override void PrintConcreteEdge90Failure_longitudinalLoad(Graphics g)
        {
            // Edge failure for the Vc90_x entry, with the same guard as the Vc_x case and no call
            // to the base method.
            var maxAnchorProofEOTA = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
            if (maxAnchorProofEOTA.Vc90_x == null || !(maxAnchorProofEOTA.Vc90_x.Proof is IAnchorProofEOTA anchorProofEOTA))
                return;
            double drawingFieldWidth = PageFrame.ClientBound.Width - 2f;
            var percDrawingFieldWidth = 0.14 * drawingFieldWidth;
            var cArray = new double[] { percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth, percDrawingFieldWidth };
            var betaVc90 = anchorProofEOTA.MaxProofs.Vc90_x;
            if (betaVc90.Beta == 0) return; // Nachweis wurde nicht geführt
            // Only a beta of exactly 0 suppresses the output; any positive value, however small,
            // is printed.
            PageFrame.OutTextRow(false);
            var load = Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + anchorProofEOTA.MaxProofs.Vc90_x.dx.get_Value(_linearUnit), _linearUnit);
            // The heading adds the parallel-to-edge text; the load position moves to the third row
            // and shares it with the CEN reference through the TAB tag.
            PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad} {ResultResource.Longitudinal}, {ResultResource.ParallelToEdge}, {ResultResource.Anchor} {maxAnchorProofEOTA.Vc90_x.Index + 1}", false);
            PageFrame.OutTextRowf(g, $"</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>EOTA TR 047, B.6.2.2.4.2");
            PageFrame.OutTextRowf(g, $"{ResultResource.loadPosition} {V("x", "cb,1")} = {load.ToString(_linearUnit)}</TAB/{(PageFrame.ClientBound.Width - distanceToRightEdge)}/>CEN/TR 17080, 7.2.2.4.3");
            // One more row follows the heading block, before the failure note or the formula.
            PageFrame.OutTextRow(false);
            if (betaVc90.Beta > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", underlined: true, color: Color.Red);
            }

            CheckPagination(2);
            // An extra row is written only when the formula would start a page; otherwise the
            // formula follows the heading block directly.
            if (PageFrame.RowOfPage == 1) PageFrame.OutTextRow(true);

            PageFrame.Formulas.OutTextRow(g, @"V^a_{Ed,x} \le V_{Rd,c,x} = \frac{V_{Rk,c,x} }{ \gamma_{Mc}}");
            // Rows are written both before and after CheckPagination(2), which leaves extra space
            // above the second formula.
            PageFrame.OutTextRow(true);
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            // The printed formula shows a factor 2 and a division by n_a; the table below prints
            // only the resulting V_Rk,c,x, not these factors.
            PageFrame.Formulas.OutTextRow(g, @"V_{Rk,c,x} = 2 \cdot V^0_{Rk,c,x} \cdot \frac{A_{c,V} }{ A^0_{c,V}} \cdot \psi_{s,V} \cdot \psi_{h,V} \cdot \psi_{ch}, \cdot \psi_{re,V} \cdot \frac1 { n_a}");

            CheckPagination(5);
            var table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($@"V_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\gamma_{Mc}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($@"V_{{Rd,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\beta=\frac{V^a_{Ed,x}}{V_{Rd,c,x}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // Values come from the x90 members of the proof, VRkc_x90 and VRdc_x90; column 2
                // stays blank as in the Vc_x table.
                table.Cells[0, 0].Content = new ValueCell(betaVc90.VRkc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVc90.GammaM_c.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(betaVc90.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(getCompareSign(betaVc90.VaEd_x.ValueSI, betaVc90.VRdc_x90.ValueSI), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(betaVc90.VRdc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(GetStressText(betaVc90.Beta), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            // Same row step-back and five-row request as for the Vc_x input tables.
            PageFrame.Row -= 1;
            CheckPagination(5);
            //Eingangswerte 1
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell("k_9", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"l_f {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"d_a {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"c_1 {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell(@"\alpha", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($@"f_{{ck}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // First input table with the same columns as in the Vc_x case, filled from the
                // Vc90_x proof.
                table.Cells[0, 0].Content = new ValueCell(betaVc90.k9.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVc90.lf.ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(betaVc90.da.ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(betaVc90.c1.ToString(_linearUnit), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(betaVc90.Alfa_xx.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(betaVc90.Beta_xx.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(betaVc90.fck_cyl.ToString(Distributedload.N_mm2), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            PageFrame.Row -= 1;
            CheckPagination(5);
            //Eingangswerte 2
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($@"V^0_{{Rk,c,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($@"c_{{2,1}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($@"c_{{2,2}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($@"h {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell("A_{c,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell("A^0_{c,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell(@"\psi_{s,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // The V0 value uses V0Rkc_x90; the edge distances c_{2,1} and c_{2,2} come from
                // the proof and are shown only when EdgeE1 and EdgeE2 are set.
                table.Cells[0, 0].Content = new ValueCell(betaVc90.V0Rkc_x90.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(Position.Geometry.EdgeE1 ? betaVc90.c21.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(Position.Geometry.EdgeE2 ? betaVc90.c22.ToString(_linearUnit) : "N/A", PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(betaVc90.h.ToString(_linearUnit), PageFrame.Font);
                // Areas Acv90 and A0cv90 print in Surface.mm2, and ψs,V uses Psi_sv90.
                table.Cells[0, 4].Content = new ValueCell(betaVc90.Acv90.ToString(Surface.mm2), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(betaVc90.A0cv90.ToString(Surface.mm2), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(betaVc90.Psi_sv90.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);

            //Eingangswerte 3
            PageFrame.Row -= 1;
            CheckPagination(5);
            table = new Table(PageFrame.ClientBound.Left + 1f, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2f, 1, cArray)
            {
                EmptyLinesUnderTheTable = emptyLinesUnderTheTable
            };
            table.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell(@"\psi_{h,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell(@"\psi_{re,V}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }
                // The last table carries ψh,V from Psi_hV90 and ψre,V; its remaining five columns
                // stay empty.
                table.Cells[0, 0].Content = new ValueCell(betaVc90.Psi_hV90.ToString("0.00"), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(betaVc90.Psi_reV.ToString("0.00"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }
    }
}
