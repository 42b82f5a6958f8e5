/*
 * Prints the steel-failure checks of the selected bolt for the AS 5216 output: tension, shear and,
 * after the shear check without lever arm, combined tension and shear. Each check ignores the
 * proof it is given. It asks the total proof for the index of the bolt with the highest
 * utilisation for that check and fetches that bolt's proof from BoltProofsPerLoad. Output follows
 * the same order each time: a heading with the 1-based bolt number, a clause reference tabbed near
 * the right edge, a red bold failure line when utilisation exceeds
 * ProgramProperties.MaxStressUtilization, the LaTeX formula, then a one-row result table.
 * Pagination is checked before the formula and before each table.
 */
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;
using VALDEZO.Contracts;

using FentaVan.Printing.Table;

namespace VALDEZO.Printing.Long
{
    /// <summary>
    /// Druckt die Spezifische Ausgabe AllUSHTA
    /// </summary>
    internal partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {

        /// <summary>
        /// Distance from the right edge of the client area at which clause references are tabbed;
        /// with a client width of 180 the tab stop lands at 180 − 45 = 135. It is protected and not
        /// readonly, so derived classes can shift it.
        /// </summary>
        protected double distanceToRightEdge = 45;

        /// <summary>
        /// Passes all arguments to the base class; this class adds no construction state beyond the
        /// tab distance initialised above.
        /// </summary>
        public SpecificPrintingSubjectEOTAAUSHTA(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions)
            : base(serviceContainer, pageFrame, printOptions)
        {

        }
        /// <summary>
        /// Prints the steel tension check. The proof argument is overwritten with the proof of the
        /// bolt with the highest tension utilisation, so the proof a caller passes has no effect on
        /// the output.
        /// </summary>
        protected override void PrintSteelProofs_TensionLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            //Berechnung Zuglast
            IBolt boltUse = _calculationService.SelectedBolt;
            // This is an index into BoltProofsPerLoad, not a bolt number; the heading prints it
            // plus one, so index 0 appears as bolt 1.
            int boltIndex = totalProof.GetMaxBeta_Nss_BoltIndex(boltUse);
            proof = totalProof.BoltProofsPerLoad[boltIndex].GetBoltProof(boltUse);

            // A design tension of exactly zero prints nothing, not even the heading.
            if (proof.Nd.ValueSI == 0) { return; }

            //Berchnen der Breiten der TabellenZellen
            double tabelWidht = PageFrame.ClientBound.Width - 2;
            // Seven columns that together take 0.69 of the table width, leaving the rest blank on
            // the right. With a client width of 180, the usable 178 gives 21.36 for each 0.12
            // column and 1.78 for the narrow comparison-sign column. The array length must match
            // the seven header and row cells set below.
            double[] widhtsTabellCells = new double[] { 0.12 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht, 0.08 * tabelWidht, 0.01 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht };

            //Ausgabe Nachweis Seitentitel
            PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", ResultResource.maxScrewTensionLoad, ResultResource.Screw, boltIndex + 1), false);
            // The TAB markup places the clause text at ClientBound.Width minus
            // distanceToRightEdge.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "AS 5216, Clause 6.3.2.1"));            
            // The comparison is strict, so a utilisation exactly equal to the limit is not
            // flagged.
            if (proof.BetaNd_s > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
            }

            //Seitenumbruch
            CheckPagination(2);

            //Ausgabe Formel
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"N^\star_{cb}\le\phi_{Ms}N_{Rk,s}");

            //Seitenumbruch
            CheckPagination(5);

            //Ausgabe Tabelle mit Ergebnissen
            Table t = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widhtsTabellCells);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header frames are switched off here, and each header cell then gets only a bottom
            // frame, giving a single rule under the header row.
            t.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;
            // Cell content is set only when the current row still lies on the current page.
            // Otherwise the table is drawn with its cells as the Table constructor left them.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // _pointloadUnitSymbol is appended to the header labels so the column unit matches
                // the unit the row values are formatted in with _pointloadUnit.
                t.HeaderCells[0].Content = new LaTeXCell(@"N_{Rk,s} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[1].Content = new LaTeXCell(@"\phi_{Ms}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Column 2 stays empty in both header and row and acts as a spacer between the
                // factor and the design load.
                t.HeaderCells[2].Content = new ValueCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"N^\star_{cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };            
                t.HeaderCells[5].Content = new LaTeXCell(@"\phi_{Ms}N_{Rk,s} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[6].Content = new LaTeXCell(@"\beta=\frac{N^\star_{cb}}{\phi_{Ms}N_{Rk,s}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Row cells are drawn without frames, so the bottom rule under the header is the
                // only line in the table.
                for (int k = 0; k < t.Colums; k++) { t.Cells[0, k].IsDrawCellFrame = false; }
                t.Cells[0, 0].Content = new ValueCell(proof.Bolt.ValuesAs<IBoltValuesEOTA>().NRkss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The factor is shown as the reciprocal of the partial safety factor; for example,
                // GammaNMss 1.5 is printed as 1/1.50.
                t.Cells[0, 1].Content = new ValueCell(@"1/" + proof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaNMss.ToString(@"0.00"), PageFrame.Font);
                t.Cells[0, 3].Content = new ValueCell(proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The sign is chosen from the SI values of design load and design resistance, so
                // the display unit does not affect it.
                t.Cells[0, 4].Content = new FormatCell(getCompareSign(proof.Nd.ValueSI, proof.NRdss.ValueSI), PageFrame.Font);
                t.Cells[0, 5].Content = new FormatCell(proof.NRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                t.Cells[0, 6].Content = new FormatCell(GetStressText(proof.BetaNd_s), PageFrame.Font);
                
                
            }
            // The table is drawn whether or not the page check above filled it.
            t.Draw(g, PageFrame);

        }

        /// <summary>
        /// Picks the shear layout from Position.Bolt.IsStandOffFixing: stand-off fixings go to the
        /// lever-arm variant, all others to the variant below.
        /// </summary>
        protected override void PrintSteelProofs_ShearLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            if (Position.Bolt.IsStandOffFixing)
            { PrintSteelProofs_ShearLoad_with_Levelarm(g, totalProof, proof); }
            else { PrintSteelProofs_ShearLoad_without_Levelarm(g, totalProof, proof); }
        }

        /// <summary>
        /// Prints the shear check without lever arm for the bolt with the highest shear
        /// utilisation, then hands over to the combined check.
        /// </summary>
        protected void PrintSteelProofs_ShearLoad_without_Levelarm(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            //Berechnung Querlast
            IBolt boltUse = _calculationService.SelectedBolt;
           
            // As with tension, this is a 0-based index into BoltProofsPerLoad, and the heading
            // adds one.
            int boltIndex = totalProof.GetMaxBeta_Vss_BoltIndex(boltUse);
            proof = totalProof.BoltProofsPerLoad[boltIndex].GetBoltProof(boltUse);

            // Returning on zero shear utilisation also skips the combined check called at the end
            // of this method.
            if (proof.BetaVd_s == 0) { return; }
            
            //Berchnen der Breiten der TabellenZellen
            double tableWidht = PageFrame.ClientBound.Width - 2;
            // Eight columns totalling 0.81 of the width. The two extra columns, compared with the
            // tension table, hold the y and x shear components.
            double[] widhtsTabellCells = new double[] { 0.12 * tableWidht, 0.12 * tableWidht, 0.12 * tableWidht, 0.12 * tableWidht, 0.08 * tableWidht, 0.01 * tableWidht, 0.12 * tableWidht, 0.12 * tableWidht };

            //Ausgabe Nachweis Seitentitel
            PageFrame.OutTextRowf(g, string.Format("{0}: {1} {2}", ResultResource.MaximumShearLoadWithoutLeverArmBolt, ResultResource.Screw, boltIndex + 1), false);
            // Clause reference for shear, tabbed at the same position as the tension heading.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "AS 5216, Clause 7.3.2.1"));
            if (proof.BetaVd_s > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
            }

            //Seitenumbruch
            CheckPagination(2);

            //Ausgabe Formel
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^\star_{cb} \le \phi_{Ms} V_{Rk,s} ");
            // A second formula line follows that shows how the resultant is formed from its
            // components, so pagination is checked again before it.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"V^\star_{cb}=[(V^\star_{cb,y})^2+(V^\star_{cb,x})^2]^{0.5}");
            
            //Seitenumbruch
            CheckPagination(5);

            //Vorbereiten der Tabellen
            Table t = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widhtsTabellCells);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;

            //Ausgabe Tabellenüberschriften ...
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new LaTeXCell(@"V_{Rk,s} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[1].Content = new LaTeXCell(@"\phi_{Ms}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new LaTeXCell(@"V^\star_{cb,y} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"V^\star_{cb,x} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new LaTeXCell(@"V^\star_{cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[5].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[6].Content = new LaTeXCell(@"\phi_{Ms} N_{Rk,s} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[7].Content = new LaTeXCell(@"\beta=\frac{V^\star_{cb}}{\phi_{Ms}V_{Rk,s}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int k = 0; k < t.Colums; k++) { t.Cells[0, k].IsDrawCellFrame = false; }
                t.Cells[0, 0].Content = new ValueCell(proof.Bolt.ValuesAs<IBoltValuesEOTA>().VRkss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Shear uses GammaMss, whereas the tension table uses GammaNMss.
                t.Cells[0, 1].Content = new ValueCell(@"1/" + proof.Bolt.ValuesAs<IBoltValuesEOTA>().GammaMss.ToString(@"0.00"), PageFrame.Font);
                t.Cells[0, 2].Content = new ValueCell(proof.Vd_y.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                t.Cells[0, 3].Content = new ValueCell(proof.Vd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The resultant VbEd is printed as the proof supplies it; this code does not
                // recompute it from Vd_y and Vd_x.
                t.Cells[0, 4].Content = new ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Compares VbEd with VRdss in SI units to choose the sign.
                t.Cells[0, 5].Content = new FormatCell(getCompareSign(proof.VbEd.ValueSI, proof.VRdss.ValueSI), PageFrame.Font);
                t.Cells[0, 6].Content = new FormatCell(proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                t.Cells[0, 7].Content = new FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font);
                
            }
            t.Draw(g, PageFrame);

            //Druckt die kombinierte Belastung
            PrintSteelProofs_ShearLoad_CombinedLoading(g, totalProof, proof);

        }

        /// <summary>
        /// Prints the combined tension-shear check as two tables. The first shows the separate
        /// tension and shear ratios; the second shows the interaction sum against the limit and the
        /// resulting beta.
        /// </summary>
        protected  void PrintSteelProofs_ShearLoad_CombinedLoading(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof)
        {
            //Berechnung kombinierte Belastung
            IBolt boltUse = _calculationService.SelectedBolt;

            // The bolt with the largest combined utilisation is selected, so the combined check
            // shows the governing bolt, which need not be the one in the shear table above.
            int boltIndex = totalProof.GetMaxBeta_Nss_Vss_Interaction_BoltIndex(boltUse);
            // Replaces the proof handed in from the shear method with the proof of the governing
            // bolt for the interaction.
            proof = totalProof.BoltProofsPerLoad[boltIndex].GetBoltProof(boltUse);

            // A combined utilisation of zero prints nothing for this section.
            if (proof.Sqrt_BetaNds2_BetaVds2 == 0) { return; }

            //Berchnen der Breiten der TabellenZellen
            double tabelWidht = PageFrame.ClientBound.Width - 2;

            //Ausgabe Nachweis Seitentitel
            PageFrame.OutTextRowf(g, string.Format(@"{0}: {1} {2}", ResultResource.CombinedLoading, ResultResource.Screw, boltIndex + 1), false);
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "AS 5216, Clause 8.1.2.2"));
            // A second reference line, tabbed at the same position as the first.
            PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", PageFrame.ClientBound.Width - distanceToRightEdge, "(AS 4100, Cl. 9.2.2.3)"));
            // The failure line is driven by Sqrt_BetaNds2_BetaVds2, the same value printed in the
            // last column of the second table.
            if (proof.Sqrt_BetaNds2_BetaVds2 > ProgramProperties.MaxStressUtilization)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
            }

            //Seitenumbruch
            CheckPagination(2);

            //Ausgabe Formel
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, @"\left (\frac {N^\star_{cb}} {\phi_{Ms}N_{Rk,s}} \right )^{2} +\left (\frac {V^\star_{cb}} {\phi_{Ms}V_{Rk,s}} \right )^{2} \le 1");
            PageFrame.OutTextRow(false);

            //Seitenumbruch
            CheckPagination(5);

            //Berchnen der Breiten der TabellenZellen
            double[] widhtsTabellCells = new double[] { 0.12 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht };

            //Vorbereiten der Tabellen
            Table t = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widhtsTabellCells);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;

            //Ausgabe Tabellenüberschriften ...
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new LaTeXCell(@"N^\star_{cb} "+_pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[1].Content = new LaTeXCell(@"\phi_{Ms}N_{Rk,s} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new LaTeXCell(@"\frac{N^\star_{cb}}{\phi_{Ms}N_{Rk,s}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"V^\star_{cb} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[4].Content = new LaTeXCell(@"\phi_{Ms}V_{Rk,s} " + _pointloadUnitSymbol, PageFrame.Font) { FrameCell = EFrameCell.bottom };                
                t.HeaderCells[5].Content = new LaTeXCell(@"\frac {V^\star_{cb}} {\phi_{Ms}V_{Rk,s}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
           
                for (int k = 0; k < t.Colums; k++) { t.Cells[0, k].IsDrawCellFrame = false; }
                t.Cells[0, 0].Content = new ValueCell(proof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                t.Cells[0, 1].Content = new ValueCell(proof.NRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The ratio columns reuse BetaNd_s and BetaVd_s from the proof rather than
                // dividing the printed values again.
                t.Cells[0, 2].Content = new FormatCell(GetStressText(proof.BetaNd_s), PageFrame.Font);
                t.Cells[0, 3].Content = new ValueCell(proof.VbEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                t.Cells[0, 4].Content = new FormatCell(proof.VRdss.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                t.Cells[0, 5].Content = new FormatCell(GetStressText(proof.BetaVd_s), PageFrame.Font);
            }
            t.Draw(g, PageFrame);

            //Seitenumbruch
            CheckPagination(5);

            // The second table uses new widths totalling 0.84. Columns 0 to 2 are left empty in
            // both header and row, which pushes the sum, sign, limit and beta to the right.
            widhtsTabellCells = new double[] { 0.12 * tabelWidht, 0.12 * tabelWidht, 0.04 * tabelWidht, 0.2 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht, 0.12 * tabelWidht };

            //Vorbereiten der Tabellen
            t = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widhtsTabellCells);
            t.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            t.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            t.HeaderHeight = tableRowHeight;
            t.RowHeight = tableRowHeight;

            //Ausgabe Tabellenüberschriften ...
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                t.HeaderCells[0].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[1].Content = new FormatCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[2].Content = new FormatCell(string.Empty, PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[3].Content = new LaTeXCell(@"\left (\frac {N^\star_{cb}} {\phi_{Ms}N_{Rk,s}} \right )^{2} +\left (\frac {V^\star_{cb}} {\phi_{Ms}V_{Rk,s}} \right )^{2}", PageFrame.Font) { FrameCell = EFrameCell.bottom };                
                t.HeaderCells[4].Content = new LaTeXCell(@"\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Formatting 1.0 with N1 prints one decimal using the current culture's separator,
                // giving 1.0 or 1,0.
                t.HeaderCells[5].Content = new ValueCell(1.0.ToString(@"N1"), PageFrame.Font) { FrameCell = EFrameCell.bottom };
                t.HeaderCells[6].Content = new LaTeXCell(@"\beta", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int k = 0; k < t.Colums; k++) { t.Cells[0, k].IsDrawCellFrame = false; }
                // The interaction sum is shown here and compared, for the sign in the next column,
                // against ProgramProperties.MaxStressUtilization. The limit column always shows
                // the literal 1.0.
                t.Cells[0, 3].Content = new FormatCell(GetStressText(proof.BetaNds2_BetaVds2), PageFrame.Font);
                t.Cells[0, 4].Content = new FormatCell(getCompareSign(proof.BetaNds2_BetaVds2, ProgramProperties.MaxStressUtilization), PageFrame.Font);
                t.Cells[0, 5].Content = new ValueCell(1.0.ToString(@"N1"), PageFrame.Font);
                // Column 6 shows Sqrt_BetaNds2_BetaVds2 as beta, the value also used for the red
                // failure line above.
                t.Cells[0, 6].Content = new FormatCell(GetStressText(proof.Sqrt_BetaNds2_BetaVds2), PageFrame.Font);
            }
            t.Draw(g, PageFrame);
        }

    }
}
