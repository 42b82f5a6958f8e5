/*
 * Prints the supplementary reinforcement section of a rail proof report for shear loads to a page
 * frame. Print walks from the rail's EOTA proof down to the most loaded anchor's supplementary
 * reinforcement proof and stops quietly if any link is missing or of another type. For
 * reinforcement of the CEN kind it writes a heading, formulas and six one-row tables: the tie
 * force, steel failure, steel input data, anchorage failure with its bond inputs, and the lap
 * splice outside the breakout body. All output goes through the shared PageFrame, which tracks the
 * current row and page. Units and the concrete are resolved once in the constructor and reused by
 * every table.
 */
using FentaVan.Extensions;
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

namespace VALDEZO.Printing
{
    /// <summary>
    /// Renders one report section and holds the units, formats and layout settings that its tables
    /// share. The page frame and services are fixed at construction; Print can then be called for
    /// each page and rail.
    /// </summary>
    class PrintingReinforcementEOTAHZA_eq
    {
        protected PageFrameFormatProvider _formatProvider;
        /// <summary>
        /// Tab position constant; the code shown does not read it.
        /// </summary>
        protected const double tabEquals = 60;
        /// <summary>
        /// Header and row height given to every table this class builds.
        /// </summary>
        protected const float tableRowHeight = 7.5f;
        /// <summary>
        /// Source of the main units the user has chosen; read only in the constructor.
        /// </summary>
        private IMeasurementService _measurementService;

        protected IPosition _position;
        protected IConcrete _concrete;
        /// <summary>
        /// Blank lines each table leaves below itself.
        /// </summary>
        protected int emptyLinesUnderTheTable = 1;
        /// <summary>
        /// Distance from the right client edge to the tab stop where the design code clause is
        /// printed.
        /// </summary>
        protected double distanceToRightEdge = 45;

        /// <summary>
        /// The defaults below are kept only for the units the constructor does not replace: point
        /// moment, surface and distributed load.
        /// </summary>
        protected MeasurementUnit<Linear> _linearUnit = Linear.mm;
        protected MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;
        protected MeasurementUnit<Lineload> _lineloadUnit = Lineload.kN_mm;
        protected MeasurementUnit<PointMoment> _pointMomentUnit = PointMoment.Nm;
        protected MeasurementUnit<Surface> _surfaceUnit = Surface.mm2;
        protected MeasurementUnit<Distributedload> _distributedLoadUnit = Distributedload.N_mm2;

        /// <summary>
        /// Bracketed unit symbols for table headers, for example "[mm]". They start empty and are
        /// filled in the constructor, except the distributed load symbol, which stays empty.
        /// </summary>
        protected string _linearUnitSymbol = "";
        protected string _pointloadUnitSymbol = "";
        protected string _lineloadUnitSymbol = "";
        protected string _pointMomentUnitSymbol = "";
        protected string _surfaceUnitSymbol = "";
        protected string _distributedLoadUnitSymbol = "";
        /// <summary>
        /// Numeric format strings. "0.#" prints at most one decimal, for example 12.34 becomes
        /// "12.3" and 12.0 becomes "12".
        /// </summary>
        protected string _mainLinearUnitFormat = "0.#";
        protected string _mainPointloadUnitFormat = "0.00";
        protected string _mainPointMomentUnitFormat = "0";
        protected string _surfaceUnitFormat = "0.#";

        /// <summary>
        /// Requires the service provider to supply a measurement service, a view controller whose
        /// model is an IPosition, and a design code service. The position's design code and
        /// concrete material are used as keys into that service. Nothing is validated, so a missing
        /// service or a model of another type stops construction with an exception.
        /// </summary>
        public PrintingReinforcementEOTAHZA_eq(PageFrame pageFrame, IServiceProvider serviceContainer)
        {
            PageFrame = pageFrame;
            _measurementService = serviceContainer.GetService<IMeasurementService>();
            // Linear, point load and line load units follow the user's main units. Point moment,
            // surface and distributed load keep the field defaults.
            _linearUnit = _measurementService.MainLinearUnit;
            _pointloadUnit = _measurementService.MainPointloadUnit;
            _lineloadUnit = _measurementService.MainLineloadUnit;
            // The symbols are wrapped in brackets here, so header strings append them directly
            // after the symbol, as in "z [mm]".
            _linearUnitSymbol = $"[{_measurementService.MainLinearUnit.Symbol}]";
            _pointloadUnitSymbol = $"[{_measurementService.MainPointloadUnit.Symbol}]";
            _lineloadUnitSymbol = $"[{_measurementService.MainLineloadUnit.Symbol}]";
            _pointMomentUnitSymbol = $"[{_pointMomentUnit.Symbol}]";
            
            _surfaceUnitSymbol = $"[{_surfaceUnit.Symbol}]";
            
            // Builds the markup strings used by the one-letter helpers at the end of the class.
            _formatProvider = new PageFrameFormatProvider();
            _position = (serviceContainer.GetService<IViewController>().Model as IPosition);
            // The concrete is looked up once here, and later supplies f_bd for the bond table.
            _concrete = serviceContainer.GetService<IDesignCodeService>()[_position.Common.DesignCode].Concretes[_position.Material.Concrete];

        }

        /// <summary>
        /// Shared output surface. Every row, formula and table is written through it, and its Row,
        /// Page and Current.Y decide where the next item goes.
        /// </summary>
        protected PageFrame PageFrame { get; set; }

        /// <summary>
        /// Each level of the chain is checked before it is used: the rail, an EOTA rail proof, the
        /// total anchor proof, the most loaded anchor, its supplementary reinforcement and an EOTA
        /// anchor proof. If any of them is null or of another type, nothing is written and the
        /// frame's rows are not advanced.
        /// </summary>
        public void Print(System.Drawing.Graphics g, int page, IRail rail)
        {

            if (rail != null)
                if (rail.Proof is IRailProofEOTA railProofEota)
                {
                    var anchorProofEOTATotal = railProofEota.AnchorProofTotal;
                    if (anchorProofEOTATotal != null)
                    {
                        var maxProof = anchorProofEOTATotal.MaxLoadedAnchor;
                        if (maxProof != null)
                        {
                            var anchor = maxProof.SupplementaryReinforcement;
                            if (anchor != null)
                            {
                                var anchorProof = anchor.Proof as IAnchorProofEOTA;
                                if (anchorProof != null)
                                {
                                    PageFrame.OutTextRow(false);

                                    // Starts a new page when fewer than 16 rows remain, so the
                                    // underlined heading and the opening of the section share a
                                    // page. This is a larger threshold than the later
                                    // CheckPagination calls use.
                                    if (PageFrame.RowDistanceToPageEnd() < 16)
                                    {
                                        PageFrame.NewPage();
                                    }

                                    PageFrame.OutTextRowf(g, U(ResultResource.SupplementaryReinforcementForShearLoads));
                                    // Only the CEN kind of reinforcement gets the detailed tables.
                                    // For any other kind, only the heading and the blank rows
                                    // around it are written.
                                    if (anchorProof.MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCENEOTA)
                                    {
                                        PrintReinforcementCEN(g, anchorProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCENEOTA, railProofEota.AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement.Index);
                                    }
                                    PageFrame.OutTextRow(false);
                                }
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Writes the detailed CEN check in a fixed order: the tie force, steel failure, steel
        /// inputs, anchorage failure, bond inputs and the lap splice. Each table is placed at the
        /// frame's current Y, so the order of the calls here is the order on paper. Several values
        /// are read through a cast to ISupplementaryReinforcementCEN, so the object must implement
        /// that interface as well, or the cast throws.
        /// </summary>
        private void PrintReinforcementCEN(System.Drawing.Graphics g, ISupplementaryReinforcementCENEOTA reinforcement, int anchorIndex)
        {
            var shearanchorProofEOTA = (reinforcement as IShearAnchorProofEOTAProvider).ShearAnchorProof;



            // Usable width is the client width less 2, matching the table width passed below. Each
            // of the nine columns gets 0.14 of it; for a client width of 182 that is 0.14 × 180 =
            // 25.2 per column.
            float maxWidth = PageFrame.ClientBound.Width - 2;
            double[] widths = { 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth , 0.14 * maxWidth, 0.14 * maxWidth, 0.14 * maxWidth };
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, ResultResource.SupplementaryReinforcementForYDirection, false);
            // T(double) inserts a tab stop at the client width minus distanceToRightEdge. With a
            // width of 182 the clause reference starts at 137.
            PageFrame.OutTextRowf(g, $"{T(PageFrame.ClientBound.Width - distanceToRightEdge)}{"EN 1992-4, 7.4.2.6"}");
            PageFrame.OutTextRow(false);
            // Passes true to the value's ToString, unlike the table cells, which pass false and
            // show the unit in their header.
            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumCenterDistanceOfAdditionalReinforcement}:{T(90)}{V("s", "re")} = {reinforcement.s_re.ToString(_linearUnit, _mainLinearUnitFormat, true)}");
            PageFrame.OutTextRow(false);
            // Requests two rows for the formula line that follows, and five rows before the table.
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Ed, re,y}=\\sqrt{(max(V^a_{Ed,y};V^{cb}_{Ed,y}))^2+(V^a_{Ed,x})^2} \\cdot(1+ \\frac{e_s}{z})");
            PageFrame.OutTextRow(false);
            CheckPagination(5);

            // Every table starts 1 unit in from the left edge and 1.5 units above the current Y,
            // holds a single data row, and shares the same column widths. Header frames are turned
            // off, and each header cell then gets only a bottom line.
            var table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            // Headers and values are filled only when the frame's current row lies on the page
            // being rendered. The table is drawn in either case, so Draw runs on every call
            // whether or not the cells have content. The same guard is repeated for every table
            // below.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"V^{{cb}}_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"e_{{s}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"z {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"N_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Removes frames from every cell of the single data row, so only the header's
                // bottom line is visible.
                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(reinforcement.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // maxVEd is shown under the V^cb heading, and NhEd_re under N_Ed,re,y.
                table.Cells[0, 1].Content = new ValueCell(reinforcement.maxVEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 2].Content = new FormatCell(reinforcement.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new FormatCell(((ISupplementaryReinforcementCEN)reinforcement).es.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new FormatCell(((ISupplementaryReinforcementCEN)reinforcement).z.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(((ISupplementaryReinforcementCEN)reinforcement).NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            }
            // Draws at the position fixed when the table was built. The next section is laid out
            // from the frame's row after drawing.
            table.Draw(g, PageFrame);




            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, ResultResource.SupplementaryReinforcementSteelFailure);
            PageFrame.OutTextRow(false);
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Ed, re,y}\\le N_{Rd,re,eq}= \\frac{N_{Rk,re,eq}}{\\gamma_{Ms,re} }");
            PageFrame.OutTextRow(false);
            PageFrame.Formulas.OutTextRow(g, "N_{Rk,re,eq}=\\alpha_{gap} \\cdot \\alpha_{eq} \\cdot N_{Rk,re}");
            PageFrame.OutTextRow(false);
            PageFrame.Formulas.OutTextRow(g, "N_{Rk, re}= k_{10}\\sum_{i=1}^{n_{re}}A_{s,re,i} \\cdot f_{yk,re}");
            PageFrame.OutTextRow(false);
            // Five rows are requested for the steel failure table; only one data row is filled.
            CheckPagination(5);


            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\alpha_{{gap}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"N_{{Rk,re,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\gamma_{{Ms,re}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"N_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell($"N_{{Rd,re,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell($"\\beta = \\frac{{N_{{Ed,re,y}}}}{{N_{{Rd,re,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                // N0Rk_re is shown under the N_Rk,re,y heading, and NRk_re under N_Rk,re,eq.
                table.Cells[0, 0].Content = new ValueCell(reinforcement.N0Rk_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The alpha factors and the partial factor use plain ToString with no format
                // string, so they print at full precision.
                table.Cells[0, 1].Content = new ValueCell(reinforcement.Alpha_gap.ToString(), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(reinforcement.Alpha_eq_NRk_re.ToString(), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(((ISupplementaryReinforcementCEN)reinforcement).NRk_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(((ISupplementaryReinforcementCEN)reinforcement).GammaMs_re.ToString(), PageFrame.Font);
                table.Cells[0, 5].Content = new FormatCell(((ISupplementaryReinforcementCEN)reinforcement).NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The sign compares the demand N_Ed,re,y with the resistance N_Rd,re,eq in SI
                // values, using the tolerance in getCompareSign.
                table.Cells[0, 6].Content = new FormatCell(getCompareSign(((ISupplementaryReinforcementCEN)reinforcement).NhEd_re.ValueSI, ((ISupplementaryReinforcementCEN)reinforcement).NRd_re.ValueSI), PageFrame.Font);
                table.Cells[0, 7].Content = new FormatCell(((ISupplementaryReinforcementCEN)reinforcement).NRd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Colours the utilisation red when it exceeds the program-wide limit; see
                // GetStressText.
                table.Cells[0, 8].Content = new FormatCell(GetStressText(reinforcement.Beta_re, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            table.Draw(g, PageFrame);



            PageFrame.OutTextRow(false);
            CheckPagination(5);


            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"k_{{10}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"n_{{re}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The bar diameter header uses the LaTeX oslash symbol followed by the linear
                // unit.
                table.HeaderCells[2].Content = new LaTeXCell($"\\oslash {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // LaTeX needs "^2" rather than a superscript two, so "[mm²]" becomes "[mm^2]".
                table.HeaderCells[3].Content = new LaTeXCell($"A_{{s,re}} {_surfaceUnitSymbol.Replace("²", "^2")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The opening bracket is written literally and the closing bracket comes from the
                // replacement text, so the header depends on the symbol containing "²". This class
                // never reassigns the distributed load unit, so this symbol matches the unit of
                // the fyk value.
                table.HeaderCells[4].Content = new LaTeXCell($"f_{{yk,re}} [{MeasurementUnit.Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };



                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }

                // k10 is printed as the fixed text "1.0"; it is not read from the reinforcement.
                table.Cells[0, 0].Content = new ValueCell($"1.0", PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(((ISupplementaryReinforcementCEN)reinforcement).neff.ToString(), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(reinforcement.ds.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 3].Content = new FormatCell(((ISupplementaryReinforcementCEN)reinforcement).As.ToString(_surfaceUnit, _surfaceUnitFormat, false), PageFrame.Font);
                // fyk is converted to the distributed load unit but formatted with the linear
                // format "0.#", so 500.0 prints as "500".
                table.Cells[0, 4].Content = new FormatCell(((ISupplementaryReinforcementCEN)reinforcement).fyk.ToString(_distributedLoadUnit, _mainLinearUnitFormat, false), PageFrame.Font);
            }
            table.Draw(g, PageFrame);


            PageFrame.OutTextRow(false);
            // Requests eight rows before the anchorage heading, then two more before the formula
            // block.
            CheckPagination(8);
            PageFrame.OutTextRowf(g, ResultResource.SupplementaryReinforcementAnchorBreak);
            PageFrame.OutTextRow(false);
            CheckPagination(2);
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Ed,re,y}\\le N_{Rd,a,eq}");
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Rd,a,eq}=\\alpha_{gap} \\dot \\alpha_{eq} \\cdot N_{Rd,a}");
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, "N_{Rd,a}= \\sum_{i=1}^{n_{rc}} N^0_{Rd,a}");
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRow(true);
            // Shows the bond resistance of one bar as l1·π·φ·f_bd divided by α1·α2. The values
            // appear in the next two tables.
            PageFrame.Formulas.OutTextRow(g, "N^0_{Rd,a}= \\frac{l_1 \\cdot \\pi \\cdot \\phi \\cdot f_{bd}}{\\alpha_1 \\cdot \\alpha_2}");
            PageFrame.OutTextRow(false);
            CheckPagination(5);

            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"N_{{Rd,a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\alpha_{{gap}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\alpha_{{eq}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Columns 3 and 4 have empty headers and no values, and act as spacers between the
                // factors and the check.
                table.HeaderCells[3].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"N^a_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[7].Content = new LaTeXCell($"N_{{Rd,a,eq}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[8].Content = new LaTeXCell($"\\beta = \\frac {{N_{{Ed,re,y}}}}{{N_{{Rd,a,eq}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                for (int j = 0; j < table.Colums; j++)
                {
                    table.Cells[0, j].IsDrawCellFrame = false;
                }

                // N0Rd_a is shown under the N_Rd,a,y heading.
                table.Cells[0, 0].Content = new ValueCell(reinforcement.N0Rd_a.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(reinforcement.Alpha_gap.ToString(), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(reinforcement.Alpha_eq_NRd_a.ToString(), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(((ISupplementaryReinforcementCEN)reinforcement).NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Compares the same demand used in the steel failure check, NhEd_re, against
                // NRd_a, with the same tolerance.
                table.Cells[0, 6].Content = new ValueCell(getCompareSign(((ISupplementaryReinforcementCEN)reinforcement).NhEd_re.ValueSI, ((ISupplementaryReinforcementCEN)reinforcement).NRd_a.ValueSI), PageFrame.Font);
                table.Cells[0, 7].Content = new ValueCell(((ISupplementaryReinforcementCEN)reinforcement).NRd_a.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                table.Cells[0, 8].Content = new FormatCell(GetStressText(((ISupplementaryReinforcementCEN)reinforcement).BetaA, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
            PageFrame.OutTextRow(false);
            CheckPagination(5);
            // The remaining tables have seven columns, each 0.12 of the usable width, for example
            // 0.12 × 180 = 21.6.
            widths = new double[] { 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth , 0.12 * maxWidth };
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"n_{{re}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"\\oslash {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\sum_{{i=1}}^{{n_{{re}}}}l_i {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"f_{{bd}} [{MeasurementUnit.Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"a = s_{{re}} - \\oslash{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"\\alpha_1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"\\alpha_2", PageFrame.Font) { FrameCell = EFrameCell.bottom };



                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }

                table.Cells[0, 0].Content = new ValueCell(((ISupplementaryReinforcementCEN)reinforcement).neff.ToString(), PageFrame.Font);
                // get_Value returns the plain number in the chosen unit, so the unit appears only
                // in the header, as it does with the ToString calls that pass false.
                table.Cells[0, 1].Content = new ValueCell(reinforcement.ds.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(((ISupplementaryReinforcementCEN)reinforcement).Sum_li.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                // f_bd comes from the concrete resolved in the constructor, not from the
                // reinforcement.
                table.Cells[0, 3].Content = new ValueCell(_concrete.Fbd.ToString(_distributedLoadUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(reinforcement.a.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                // "0.0##" prints one to three decimals: 1 gives "1.0", 0.7 gives "0.7", and
                // 0.12345 gives "0.123".
                table.Cells[0, 5].Content = new ValueCell(reinforcement.alpha1.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 6].Content = new FormatCell(reinforcement.alpha2.ToString("0.0##"), PageFrame.Font);
            }
            table.Draw(g, PageFrame);


            PageFrame.OutTextRow(false);
            // The lap splice section uses only the five-row check, with no formula block.
            PageFrame.OutTextRowf(g, ResultResource.AnchorageOutsideTheBreakoutBodyLapSplice);
            PageFrame.OutTextRow(false);
            CheckPagination(5);
            
            widths = new double[] { 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth, 0.12 * maxWidth , 0.12 * maxWidth };
            table = new FentaVan.Printing.Table.Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            table.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            table.HeaderCells.ToList().ForEach(n => n.IsDrawCellFrame = false);
            table.HeaderHeight = tableRowHeight;
            table.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                table.HeaderCells[0].Content = new LaTeXCell($"\\sigma_{{sd}} [{MeasurementUnit.Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[1].Content = new LaTeXCell($"l_{{b,rqd}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[2].Content = new LaTeXCell($"\\alpha_1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[3].Content = new LaTeXCell($"\\alpha_2", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[4].Content = new LaTeXCell($"\\alpha_6", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[5].Content = new LaTeXCell($"l_{{0,min}}{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                table.HeaderCells[6].Content = new LaTeXCell($"l_0{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };


                for (int i = 0; i < table.Colums; i++)
                {
                    table.Cells[0, i].IsDrawCellFrame = false;
                }
                // The lap splice values come from reinforcement.LapSplice, which must be set. Its
                // stress is formatted like fyk, in the distributed load unit with the linear
                // format.
                table.Cells[0, 0].Content = new ValueCell(reinforcement.LapSplice.SigmaSd.ToString(_distributedLoadUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                table.Cells[0, 1].Content = new ValueCell(reinforcement.LapSplice.lb_rqd.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                table.Cells[0, 2].Content = new ValueCell(reinforcement.LapSplice.alpha1.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 3].Content = new ValueCell(reinforcement.LapSplice.alpha2.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 4].Content = new ValueCell(reinforcement.LapSplice.alpha6.ToString("0.0##"), PageFrame.Font);
                table.Cells[0, 5].Content = new ValueCell(reinforcement.LapSplice.l0_min.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                table.Cells[0, 6].Content = new ValueCell(reinforcement.LapSplice.l0.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
            }
            table.Draw(g, PageFrame);
        }
        /// <summary>
        /// Returns "=" when the values differ by less than 0.01 in absolute terms. For example,
        /// 10.005 and 10.0 give "=", while 10.02 and 10.0 give "&gt;". The final empty result is
        /// reached only when a value is NaN, because then every comparison is false.
        /// </summary>
        protected string getCompareSign(double value1, double value2)
        {
            if (Math.Abs(value1 - value2) < 0.01)
                return "=";
            else if (value1 > value2)
                return ">";
            else if (value1 < value2)
                return "<";
            else
                return "";
        }
        /// <summary>
        /// Starts a new page when fewer than the given number of rows remain before the page end.
        /// Calling it just before a block keeps that block from starting too close to the bottom.
        /// </summary>
        protected void CheckPagination(int lines)
        {
            if (PageFrame.RowDistanceToPageEnd() < lines)
            {
                PageFrame.NewPage();
            }
        }

        /// <summary>
        /// Prints the utilisation with two decimals and colours it by the unrounded value. For
        /// example, 1.004 against a limit of 1.0 prints "1.00" in red. A null limit falls back to
        /// ProgramProperties.MaxStressUtilization.
        /// </summary>
        protected string GetStressText(double stress, double? maxStress = null)
        {
            if (maxStress == null)
                maxStress = ProgramProperties.MaxStressUtilization;
            return C(stress.ToString("0.00"), stress > maxStress ? "Red" : "Black");
        }

        /// <summary>
        /// One-letter wrappers that pass text to the format provider's markup: bold, underline,
        /// italic, down, top, tab, symbol, root, variable with index and colour. The result is
        /// embedded in row strings, as in the clause tab and s_re above.
        /// </summary>
        protected string B(string value) { return _formatProvider.Bold(value); }
        protected string U(string value) { return _formatProvider.Underline(value); }
        /// <summary>
        /// Uses composite formatting, so the format must contain a placeholder. For example, F(2.5,
        /// "{0:0.00}") gives "2.50", while F(2.5, "0.00") returns the literal text "0.00".
        /// </summary>
        protected string F(double value, string format) { return string.Format(format, value); }
        protected string I(string value) { return _formatProvider.Italic(value); }
        protected string D(string value) { return _formatProvider.Down(value); }
        protected string T(string value) { return _formatProvider.Top(value); }
        protected string T(double tab) { return _formatProvider.Tab(tab); }
        protected string T(string value, double tab) { return _formatProvider.Tab(value, tab); }
        protected string S(string value) { return _formatProvider.Symbol(value); }
        protected string R(string value, int e) { return _formatProvider.Root(value, e); }
        protected string V(string n, string i) { return _formatProvider.Var(n, i); }
        protected string C(string v, string c) { return _formatProvider.Color(v, c); }

        /// <summary>
        /// Rounds both values to the given number of decimals before comparing them with a 0.001
        /// margin. With digits = 2, 1.004 and 1.0 both become 1.00 and give "=", while 1.006
        /// becomes 1.01 and gives "&gt;". Math.Round accepts only 0 to 15 digits and throws outside
        /// that range.
        /// </summary>
        protected string compareChar(double value1, double value2, int digits)
        {
            value1 = Math.Round(value1, digits);
            value2 = Math.Round(value2, digits);

            if (value1 - value2 < -0.001) return "<";
            if (value1 - value2 > 0.001) return ">";
            return "=";
        }
    }
}
