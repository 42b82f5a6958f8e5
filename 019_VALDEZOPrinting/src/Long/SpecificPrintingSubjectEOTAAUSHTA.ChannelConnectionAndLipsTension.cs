/*
 * Prints the report sections for the anchor-to-channel connection and the channel lip tension
 * proof of the selected rail, as text rows, LaTeX formulas and small tables drawn through
 * PageFrame. PrintConnectionAnchorChannel takes the governing anchor for tension and for shear
 * from the rail's total anchor proof. PrintChannelProofs_LipsTension takes the bolt with the
 * highest lip utilization for the selected bolt diameter. Each block prints its heading and
 * standard clause, reserves rows with CheckPagination and then places a table at the current Y
 * position. Cell content is filled only when the current page matches the page of the current row.
 * Utilizations are checked against ProgramProperties.MaxStressUtilization, and a red warning is
 * printed when that limit is exceeded.
 */
using System;
using System.Linq;
using FentaVan.Printing.Table;
using Measurements = SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;

namespace VALDEZO.Printing.Long
{
    partial class SpecificPrintingSubjectEOTAAUSHTA : SpecificPrintingSubjectEOTAAUSBase
    {
            /// <summary>
            /// Empty here, so nothing is printed unless a derived class overrides it.
            /// </summary>
            protected virtual void PrintAnchor_ConnectionAnchorChannel_Vsa_x(System.Drawing.Graphics g) { }

            /// <summary>
            /// Empty here, so nothing is printed unless a derived class overrides it.
            /// </summary>
            protected virtual void PrintAnchor_ConnectionAnchorChannel_CombinedLoading_x(System.Drawing.Graphics g) { }

            /// <summary>
            /// Prints up to two independent blocks, one for tension and one for shear, each taken
            /// from MaxLoadedAnchor. A block is skipped when its entry is null or its Proof is not
            /// an IAnchorProofEOTA, so either block can appear without the other.
            /// </summary>
            protected virtual void PrintConnectionAnchorChannel(System.Drawing.Graphics g)
            {

                PageFrame.OutTextRow();
                // MaxLoadedAnchor exposes separate governing entries N_sc and V_sc, and each is
                // checked for null below before use.
                var maxAnchorProofs = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor;
                // The two units subtracted here match the table, which starts at ClientBound.Left
                // + 1 and is ClientBound.Width - 2 wide.
                var fullWidth = PageFrame.ClientBound.Width - 2;
                // Six columns: five value columns at 12% each and the comparison-sign column
                // (index 3) at 1%, 61% of the width in total. For example, a width of 180 gives
                // 21.6 per value column and 1.8 for the sign.
                double[] maxLoadsCollWidth = new double[] { .12 * fullWidth, .12 * fullWidth, .12 * fullWidth, .01 * fullWidth, .12 * fullWidth, .12 * fullWidth, };
                
                // The type test also fails when Proof is null, so the following cast cannot
                // produce null from a missing Proof.
                if (maxAnchorProofs.N_sc != null && maxAnchorProofs.N_sc.Proof is IAnchorProofEOTA)
                {
                    var maxProofs = (maxAnchorProofs.N_sc.Proof as IAnchorProofEOTA).MaxProofs.N_sc;

                    PageFrame.OutTextRow();
                    CheckPagination(6);
                    PageFrame.OutTextRowf(g, B($"{ResultResource.ConnectionBetweenAnchorAndChannel}"));
                    PageFrame.OutTextRow();
                    
                    // proof.dx and proof.Beta_N_sc are read below, so this entry is expected to
                    // implement ITensionAnchorProofEOTA.
                    var proof = maxProofs as ITensionAnchorProofEOTA;
                    // Index is zero-based and is shown one-based; an Index of 2 prints "Anchor 3".
                    var index = maxAnchorProofs.N_sc.Index + 1;
                    // Absolute load position is the first point load's x plus the anchor offset
                    // dx, both taken in _linearUnit. For example, x = 100 and dx = -25 give 75, so
                    // Pointloads must hold at least one entry.
                    var loadPosition = Measurements.Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.dx[_linearUnit], _linearUnit);
                    PageFrame.OutTextRowf(g, $"{ResultResource.TensionLoad}, {ResultResource.Anchor} {index}, {ResultResource.loadPosition} {V("x", "cb,1")} = {loadPosition.ToString(_linearUnit)}");
                    // The TAB tag places the clause reference at ClientBound.Width -
                    // distanceToRightEdge, close to the right margin.
                    PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 6.3.2.1"}");
                    CheckPagination(2);

                    PageFrame.OutTextRow(true);
                    PageFrame.Formulas.OutTextRow(g, "N^\\star_a \\le \\phi_{Ms,ca} N_{Rk,s,a}");
                    // The red warning is printed only when beta is strictly above the limit; a
                    // beta equal to the limit counts as fulfilled.
                    if (proof.Beta_N_sc > ProgramProperties.MaxStressUtilization) PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, System.Drawing.Color.Red);
                    CheckPagination(5);

                    // The table is positioned 1.5 above the current Y and uses the shared six
                    // column widths.
                    var maxNaEdtable = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, maxLoadsCollWidth)
                    {
                        EmptyLinesUnderTheTable = emptyLinesUnderTheTable
                    };
                    maxNaEdtable.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
                    maxNaEdtable.HeaderHeight = this.tableRowHeight;
                    maxNaEdtable.RowHeight = this.tableRowHeight;

                    // Header and value cells are filled only when the current row lies on the
                    // current page. Draw below is called in either case.
                    if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                    {
                        maxNaEdtable.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,s,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxNaEdtable.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Ms,ca}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxNaEdtable.HeaderCells[2].Content = new LaTeXCell($"N^\\star_a {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxNaEdtable.HeaderCells[3].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxNaEdtable.HeaderCells[4].Content = new LaTeXCell($"\\phi_{{Ms,ca}}N_{{Rk,s,c}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxNaEdtable.HeaderCells[5].Content = new LaTeXCell($"\\beta=\\frac{{N^\\star_a}}{{\\phi_{{Ms,ca}}N_{{Rk,s,c}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                        // Frames are switched off on every data cell, so the only visible rules
                        // are the bottom frames of the header cells.
                        for (int colInd = 0; colInd < maxNaEdtable.Colums; colInd++) maxNaEdtable.Cells[0, colInd].IsDrawCellFrame = false;
                        maxNaEdtable.Cells[0, 0].Content = new ValueCell(maxProofs.NRk_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                        // The factor is printed as a reciprocal with two decimals under the phi
                        // header; a GammaM_sc of 1.25 prints "1/1.25".
                        maxNaEdtable.Cells[0, 1].Content = new ValueCell($"1/{maxProofs.GammaM_sc.ToString("0.00")}", PageFrame.Font);
                        maxNaEdtable.Cells[0, 2].Content = new ValueCell(maxProofs.NaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                        // The sign compares NaEd with the design resistance NRd_sc in SI units,
                        // and NRd_sc is also the value printed in the next column.
                        maxNaEdtable.Cells[0, 3].Content = new FormatCell($"{getCompareSign(maxProofs.NaEd.ValueSI, maxProofs.NRd_sc.ValueSI)}", PageFrame.Font);
                        maxNaEdtable.Cells[0, 4].Content = new FormatCell($"{maxProofs.NRd_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat)}", PageFrame.Font);
                        maxNaEdtable.Cells[0, 5].Content = new FormatCell($"{GetStressText(maxProofs.Beta_N_sc, ProgramProperties.MaxStressUtilization)}", PageFrame.Font);
                    }
                    maxNaEdtable.Draw(g, PageFrame);
                }
                // Shear mirrors the tension block and reuses the same column widths, but reads
                // V_sc, VaEd, VRd_sc and Beta_V_sc and cites the shear clause.
                if (maxAnchorProofs.V_sc != null && maxAnchorProofs.V_sc.Proof is IAnchorProofEOTA)
                {
                    var maxProofs = (maxAnchorProofs.V_sc.Proof as IAnchorProofEOTA).MaxProofs.V_sc;
                    PageFrame.OutTextRow();
                    CheckPagination(6);

                    // proof.dx and proof.Beta_V_sc are read below, so this entry is expected to
                    // implement IShearAnchorProofEOTA.
                    var proof = maxProofs as IShearAnchorProofEOTA;
                    var index = maxAnchorProofs.V_sc.Index + 1;
                    var loadPosition = Measurements.Linear.Create(Position.Loads.Pointloads[0].x[_linearUnit] + proof.dx[_linearUnit], _linearUnit);
                    PageFrame.OutTextRowf(g, $"{ResultResource.ShearLoad}, {ResultResource.Anchor} {index}, {ResultResource.loadPosition} {V("x", "cb,1")} = {loadPosition.ToString(_linearUnit)}");
                    PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 7.3.2.1"}");
                    CheckPagination(2);

                    PageFrame.OutTextRow(true);
                    PageFrame.Formulas.OutTextRow(g, "V^\\star_{a,y} \\le \\phi_{Ms, ca}V_{Rk,s,c,y}");
                    // The same strict greater-than test is used as for tension, here on Beta_V_sc.
                    if (proof.Beta_V_sc > ProgramProperties.MaxStressUtilization) PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, System.Drawing.Color.Red);
                    CheckPagination(5);

                    var maxVaEdtable = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, maxLoadsCollWidth)
                    {
                        EmptyLinesUnderTheTable = emptyLinesUnderTheTable
                    };
                    maxVaEdtable.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
                    maxVaEdtable.HeaderHeight = this.tableRowHeight;
                    maxVaEdtable.RowHeight = this.tableRowHeight;

                    // The same page test as in the tension table decides whether the cells receive
                    // content.
                    if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
                    {
                        maxVaEdtable.HeaderCells[0].Content = new LaTeXCell($"V_{{Rk,s,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxVaEdtable.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Ms,ca}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxVaEdtable.HeaderCells[2].Content = new LaTeXCell($"V^\\star_{{a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxVaEdtable.HeaderCells[3].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxVaEdtable.HeaderCells[4].Content = new LaTeXCell($"\\phi_{{Ms,ca}}V_{{Rk,s,c,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                        maxVaEdtable.HeaderCells[5].Content = new LaTeXCell($"\\beta=\\frac{{V^\\star_{{a,y}}}}{{\\phi_{{Ms,ca}}V_{{Rk,s,c,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                        for (int colInd = 0; colInd < maxVaEdtable.Colums; colInd++) maxVaEdtable.Cells[0, colInd].IsDrawCellFrame = false;
                        maxVaEdtable.Cells[0, 0].Content = new ValueCell(maxProofs.VRk_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                        maxVaEdtable.Cells[0, 1].Content = new ValueCell($"1/{maxProofs.GammaM_sc.ToString("0.00")}", PageFrame.Font);
                        maxVaEdtable.Cells[0, 2].Content = new ValueCell(maxProofs.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                        // VaEd is compared with VRd_sc in SI units to choose the sign character.
                        maxVaEdtable.Cells[0, 3].Content = new FormatCell($"{getCompareSign(maxProofs.VaEd.ValueSI, maxProofs.VRd_sc.ValueSI)}", PageFrame.Font);
                        maxVaEdtable.Cells[0, 4].Content = new FormatCell($"{maxProofs.VRd_sc.ToString(_pointloadUnit, _mainPointloadUnitFormat)}", PageFrame.Font);
                        maxVaEdtable.Cells[0, 5].Content = new FormatCell($"{GetStressText(maxProofs.Beta_V_sc, ProgramProperties.MaxStressUtilization)}", PageFrame.Font);
                    }
                    maxVaEdtable.Draw(g, PageFrame);
                }
            }
        /// <summary>
        /// Each call writes onto the shared PageFrame, so the order of these calls is the order of
        /// the sections in the printed report.
        /// </summary>
        protected override void PrintChannelProofs(System.Drawing.Graphics g)
        {
            PrintChannelProofs_LipsTension(g);
            PrintChannelProofs_LipsShear(g);
            PrintChannelProofs_Bending(g);
            PrintChannelProofs_CombinedLoading(g);
            PrintAnchor_ConnectionAnchorChannel(g);
            PrintChannelProofs_Fatigue(g);
        }

        /// <summary>
        /// Prints the lip tension proof for the single bolt with the highest lip utilization. It
        /// shows the heading, the governing bolt with its clause, three formulas, a utilization
        /// table and a table of the inputs to the psi reduction.
        /// </summary>
        protected virtual void PrintChannelProofs_LipsTension(System.Drawing.Graphics g)
        {
            var localBoltProofs = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;

            // Returns the per-bolt proofs for the selected bolt's diameter; the list is indexed by
            // the same bolt index i used below.
            var boltProofs = localBoltProofs.GetProofOfDiameter(this._calculationService.SelectedBolt.Geometry.Diameter) ;
            var fullWidth = PageFrame.ClientBound.Width - 2;
            // Seven columns: index 2 is an unlabeled spacer in the first table and index 4, at 1%,
            // holds the comparison sign. The widths total 69% of the usable width.
            double[] maxLoadsCollWidth = new double[] { .12 * fullWidth, .12 * fullWidth, .12 * fullWidth, .08 * fullWidth, .01 * fullWidth, .12 * fullWidth, .12 * fullWidth, };

            PageFrame.OutTextRow();
            CheckPagination(8);

            // i is the index of the bolt with the largest lip beta. It selects the proof, gives
            // the displayed screw number i + 1, and picks which spacing is shown in the second
            // table.
            var i = localBoltProofs.GetMaxBeta_Nsl_BoltIndex(this._calculationService.SelectedBolt.Geometry.Diameter);
            var boltProof = boltProofs[i];
            PageFrame.OutTextRowf(g, B($"{ResultResource.ChannelLipsFailure}"));

            // When the governing beta is zero, only the heading is printed and the method returns
            // before any formulas or tables.
            if (boltProof.BetaNRd_s_l == 0) return;
            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, $"{ResultResource.maxScrewTensionLoad}: {ResultResource.Screw} {i + 1}");
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"AS 5216, Clause 6.3.2.2"}");
            // Unlike the connection blocks, here the warning comes before the formulas; it again
            // fires only when beta is strictly above the limit.
            if (boltProof.BetaNRd_s_l > ProgramProperties.MaxStressUtilization) PageFrame.OutTextRowf(g, $"</BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, System.Drawing.Color.Red);

            // Each formula is preceded by a two-row pagination check so that a formula is not
            // split from its preceding blank row.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N^\\star_{cb}\\le \\phi_{Ms,l} N_{Rk,s,l}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Rk,s,l}=N^{0} _{Rk,s,l} \\cdot \\psi_{l,N}");
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "\\psi_{l,N}=0,5\\cdot\\left(1+\\frac{s_{cbo}}{s_{l,N}}\\right)");

            CheckPagination(5);

            // First table: characteristic resistance, factor shown as 1/gamma, blank spacer, load
            // Nd, comparison sign, design resistance NRd_s_l and beta.
            var proofUtilisationTable = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, maxLoadsCollWidth);
            proofUtilisationTable.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            proofUtilisationTable.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            proofUtilisationTable.HeaderHeight = this.tableRowHeight;
            proofUtilisationTable.RowHeight = this.tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                proofUtilisationTable.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,s,l}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[1].Content = new LaTeXCell($"\\phi_{{Ms,l}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[2].Content = new ValueCell("", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[3].Content = new LaTeXCell($"N^\\star_{{cb}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[4].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[5].Content = new LaTeXCell($"\\phi_{{Ms,l}} N_{{Rk,s,l}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[6].Content = new LaTeXCell($"\\beta=\\frac{{N^\\star_{{cb}}}}{{\\phi_{{Ms,l}} N_{{Rk,s,l}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int colInd = 0; colInd < proofUtilisationTable.Colums; colInd++) proofUtilisationTable.Cells[0, colInd].IsDrawCellFrame = false;
                proofUtilisationTable.Cells[0, 0].Content = new ValueCell(boltProof.NRk_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat), PageFrame.Font);
                proofUtilisationTable.Cells[0, 1].Content = new ValueCell($"1/{boltProof.GammaMs_l.ToString("0.00")}", PageFrame.Font);
                proofUtilisationTable.Cells[0, 2].Content = new ValueCell("", PageFrame.Font);
                proofUtilisationTable.Cells[0, 3].Content = new ValueCell($"{boltProof.Nd.ToString(_pointloadUnit, _mainPointloadUnitFormat)}", PageFrame.Font);
                // The sign compares the load Nd with the design resistance NRd_s_l in SI units.
                proofUtilisationTable.Cells[0, 4].Content = new FormatCell($"{getCompareSign(boltProof.Nd.ValueSI, boltProof.NRd_s_l.ValueSI)}", PageFrame.Font);
                proofUtilisationTable.Cells[0, 5].Content = new FormatCell($"{boltProof.NRd_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat)}", PageFrame.Font);
                proofUtilisationTable.Cells[0, 6].Content = new FormatCell($"{GetStressText(boltProof.BetaNRd_s_l, ProgramProperties.MaxStressUtilization)}", PageFrame.Font);
            }
            proofUtilisationTable.Draw(g, PageFrame);

            CheckPagination(5);
            // The variable is reused for a second table with the same widths. It lists the inputs
            // of the psi formula, and its last three columns have empty headers and receive no
            // values.
            proofUtilisationTable = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, maxLoadsCollWidth);
            proofUtilisationTable.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            proofUtilisationTable.HeaderCells.ToList().ForEach(n => { n.IsDrawCellFrame = false; });
            proofUtilisationTable.HeaderHeight = this.tableRowHeight;
            proofUtilisationTable.RowHeight = this.tableRowHeight;

            if (PageFrame.Page == PageFrame.PageOfRow(PageFrame.Row))
            {
                proofUtilisationTable.HeaderCells[0].Content = new LaTeXCell($"s_{{cbo}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[1].Content = new LaTeXCell($"s_{{l,N}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[2].Content = new LaTeXCell($"\\psi_{{l,N}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[3].Content = new LaTeXCell($"N^0_{{Rk,s,l}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[4].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[5].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                proofUtilisationTable.HeaderCells[6].Content = new ValueCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int colInd = 0; colInd < proofUtilisationTable.Colums; colInd++) proofUtilisationTable.Cells[0, colInd].IsDrawCellFrame = false;

                // Spacing is shown as N/A when there is only one point load or BoltDistance is
                // negative. Otherwise i is compared with the point load count. With three loads, i
                // = 0 shows s_cbor only, i = 2 shows s_cbol only, and i = 1 shows both as "s_cbol
                // / s_cbor".
                if (Position.Loads.Pointloads.Count == 1 || boltProof.BoltDistance.ValueSI < 0)
                {
                    proofUtilisationTable.Cells[0, 0].Content = new ValueCell($"N/A", PageFrame.Font);
                }
                else if (i == 0)
                {
                    proofUtilisationTable.Cells[0, 0].Content = new ValueCell($"{boltProof.s_cbor.ToString(_linearUnit, _mainLinearUnitFormat)}", PageFrame.Font);
                }
                else if (i == Position.Loads.Pointloads.Count - 1)
                {
                    proofUtilisationTable.Cells[0, 0].Content = new ValueCell($"{boltProof.s_cbol.ToString(_linearUnit, _mainLinearUnitFormat)}", PageFrame.Font);
                }
                else
                {
                    proofUtilisationTable.Cells[0, 0].Content = new ValueCell($"{boltProof.s_cbol.ToString(_linearUnit, _mainLinearUnitFormat)} / {boltProof.s_cbor.ToString(_linearUnit, _mainLinearUnitFormat)}", PageFrame.Font);
                }

                // s_1 fills the s_{l,N} column, Psi_1N is printed with two decimals under
                // psi_{l,N}, and N0Rk_s_l fills the N^0 column.
                proofUtilisationTable.Cells[0, 1].Content = new ValueCell($"{boltProof.s_1.ToString(_linearUnit, _mainLinearUnitFormat)}", PageFrame.Font);
                proofUtilisationTable.Cells[0, 2].Content = new ValueCell($"{boltProof.Psi_1N.ToString("0.00")}", PageFrame.Font);
                proofUtilisationTable.Cells[0, 3].Content = new ValueCell($"{boltProof.N0Rk_s_l.ToString(_pointloadUnit, _mainPointloadUnitFormat)}", PageFrame.Font);
            }
            // As in the first table, Draw runs even when the page test above left the cells empty.
            proofUtilisationTable.Draw(g, PageFrame);
        }


    }

}
