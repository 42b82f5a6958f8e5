/*
 * Prints the supplementary-reinforcement part of an anchor-rail result report for shear loads onto
 * a PageFrame, as text rows, LaTeX formulas and small one-row tables. The constructor pulls the
 * unit settings, the current position model and its concrete from the service container, and these
 * stay fixed for every later call. Print walks from the rail's proof down to the most loaded
 * anchor's supplementary reinforcement and, for the CEN variant, hands it to
 * PrintReinforcementCEN. That method prints each check in a fixed order: resultant tension, steel
 * failure, reinforcement data, anchorage in the breakout body, bond parameters, then the lap
 * splice. Before each block it calls CheckPagination so that a block is not split across pages,
 * and the protected helpers turn values into formatted, colored or compared strings.
 */
using FentaVan.Extensions;
using FentaVan.Printing.Table;
using SellaVia;
using SellaVia.Common;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.TableCells;
using System;
using System.Drawing;
using System.Linq;

namespace VALDEZO.Printing
{
    internal class PrintingReinforcementEOTA
    {
        /// <summary>
        /// Supplies the inline markup (bold, underline, tab, variable, color) that the one-letter
        /// helpers below wrap; created once in the constructor.
        /// </summary>
        protected PageFrameFormatProvider _formatProvider;
        protected const double tabEquals = 60;
        /// <summary>
        /// Height used for both the header row and the data row of every table below.
        /// </summary>
        protected const float tableRowHeight = 7.5f;
        private IMeasurementService _measurementService;
        protected IPosition _position;
        protected IConcrete _concrete;
        /// <summary>
        /// Copied into each table's EmptyLinesUnderTheTable, so one blank line follows every drawn
        /// table.
        /// </summary>
        protected int emptyLinesUnderTheTable = 1;
        /// <summary>
        /// Offset from the right edge of the client area where the standard reference after a
        /// section title is tabbed to, e.g. a width of 180 puts it at 135.
        /// </summary>
        protected double distanceToRightEdge = 45;

        /// <summary>
        /// Defaults only: the constructor replaces the linear, point-load and line-load units with
        /// the measurement service's main units, while the moment, surface and distributed-load
        /// units keep these values.
        /// </summary>
        protected MeasurementUnit<Linear> _linearUnit = Linear.mm;
        protected MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;
        protected MeasurementUnit<Lineload> _lineloadUnit = Lineload.kN_mm;
        protected MeasurementUnit<PointMoment> _pointMomentUnit = PointMoment.Nm;
        protected MeasurementUnit<Surface> _surfaceUnit = Surface.mm2;
        protected MeasurementUnit<Distributedload> _distributedLoadUnit = Distributedload.N_mm2;

        /// <summary>
        /// Bracketed unit symbols placed after header labels, e.g. "[mm]"; filled by the
        /// constructor, so table values themselves are printed without a symbol.
        /// </summary>
        protected string _linearUnitSymbol = "";
        protected string _pointloadUnitSymbol = "";
        protected string _lineloadUnitSymbol = "";
        protected string _pointMomentUnitSymbol = "";
        protected string _surfaceUnitSymbol = "";
        protected string _distributedLoadUnitSymbol = "";

        /// <summary>
        /// "0.#" keeps at most one decimal and drops a trailing zero, e.g. 12.34 becomes "12.3" and
        /// 12.0 becomes "12".
        /// </summary>
        protected string _mainLinearUnitFormat = "0.#";
        /// <summary>
        /// Point loads always show two decimals, e.g. 3.5 becomes "3.50".
        /// </summary>
        protected string _mainPointloadUnitFormat = "0.00";
        /// <summary>
        /// Rounds moments to whole numbers, e.g. 12.6 becomes "13".
        /// </summary>
        protected string _mainPointMomentUnitFormat = "0";
        protected string _surfaceUnitFormat = "0.#";

        protected PageFrame PageFrame { get; set; }

        /// <summary>
        /// Needs the container to provide an IMeasurementService, a view controller that is an
        /// IController whose Model is an IPosition, and an IDesignCodeService that knows the
        /// position's design code and concrete.
        /// </summary>
        public PrintingReinforcementEOTA(PageFrame pageFrame, IServiceProvider serviceContainer)
        {
            PageFrame = pageFrame;

            _measurementService = serviceContainer.GetService<IMeasurementService>();
            _linearUnit = _measurementService.MainLinearUnit;
            _pointloadUnit = _measurementService.MainPointloadUnit;
            _lineloadUnit = _measurementService.MainLineloadUnit;

            // The symbols are read after the units so that headers match the units the values are
            // converted into.
            _linearUnitSymbol = $"[{_measurementService.MainLinearUnit.Symbol}]";
            _pointloadUnitSymbol = $"[{_measurementService.MainPointloadUnit.Symbol}]";
            _lineloadUnitSymbol = $"[{_measurementService.MainLineloadUnit.Symbol}]";
            // These two symbols come from the field defaults, since the constructor does not
            // change those units.
            _pointMomentUnitSymbol = $"[{_pointMomentUnit.Symbol}]";
            _surfaceUnitSymbol = $"[{_surfaceUnit.Symbol}]";

            _formatProvider = new PageFrameFormatProvider();

            // The position model is taken from the active view controller, so the report always
            // describes the position currently loaded in the view.
            _position = (serviceContainer.GetService<VALDEZO.Contracts.IViewController>() as IController).Model as IPosition;
            // Looks up the design code of the position first and then its concrete class; the
            // concrete's Fbd is printed later in the bond table.
            _concrete = serviceContainer.GetService<IDesignCodeService>()[_position.Common.DesignCode].Concretes[_position.Material.Concrete];
        }

        /// <summary>
        /// Prints nothing unless every link in the chain matches: an EOTA rail proof, an EOTA total
        /// anchor proof, an EOTA max-loaded anchor, its supplementary reinforcement as an IAnchor,
        /// and that anchor's EOTA proof.
        /// </summary>
        public void Print(Graphics g, int page, IRail rail)
        {
            if (rail != null)
            {
                if (rail.Proof is IRailProofEOTA proof)
                {
                    if (proof.AnchorProofTotal is IAnchorProofTotalEOTA total)
                    {
                        if (total.MaxLoadedAnchor is IAnchorMaxProofsEOTATotal maxAnchorProof)
                        {
                            if (maxAnchorProof.SupplementaryReinforcement is IAnchor anchor)
                            {
                                if (anchor.Proof is IAnchorProofEOTA anchorProof)
                                {
                                    // A blank row separates this part from the preceding report
                                    // content, then fewer than 16 remaining rows forces a new page
                                    // so the heading is not left alone at a page bottom.
                                    PageFrame.OutTextRow();
                                    if (PageFrame.RowDistanceToPageEnd() < 16)
                                        PageFrame.NewPage();

                                    PageFrame.OutTextRowf(g, $"{U(ResultResource.SupplementaryReinforcementForShearLoads)}");
                                    // Only the CEN reinforcement type is printed; any other
                                    // reinforcement type leaves just the heading and the blank
                                    // rows.
                                    if (anchorProof.MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementCENEOTA)
                                        PrintReinforcementCEN(g, anchorProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCENEOTA, proof.AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement.Index);
                                    PageFrame.OutTextRow();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints six blocks in order, each starting with CheckPagination so the block's rows fit
        /// on the current page; the tables are rebuilt from scratch each time because each is
        /// positioned at the current row when it is created.
        /// </summary>
        private void PrintReinforcementCEN(Graphics g, ISupplementaryReinforcementCENEOTA reinforcement, int anchorIndex)
        {
            var shearAnchorProof = (reinforcement as IShearAnchorProofEOTAProvider).ShearAnchorProof;
            // wp => whole width calculation
            double wp = PageFrame.ClientBound.Width - 2;
            // Seven equal columns at 14% of wp fill 98% of it, e.g. wp = 180 gives seven columns
            // of 25.2.
            var widths = new double[]
            {
                wp * 0.14,
                wp * 0.14,
                wp * 0.14,
                wp * 0.14,
                wp * 0.14,
                wp * 0.14,
                wp * 0.14
            };

            PageFrame.OutTextRow();
            PageFrame.OutTextRowf(g, $"{ResultResource.SupplementaryReinforcementForYDirection}", false);
            // The reference text is tabbed to distanceToRightEdge from the right edge of the
            // client area.
            PageFrame.OutTextRowf(g, $"</TAB/{PageFrame.ClientBound.Width - distanceToRightEdge}/>{"EN 1992-4, 7.4.2.6"}");
            PageFrame.OutTextRow();


            // The label is tabbed to position 90 and s_re is printed with its unit symbol, unlike
            // the table cells below, which rely on the symbol in their headers.
            PageFrame.OutTextRowf(g, $"{ResultResource.MaximumCenterDistanceOfAdditionalReinforcement}:</TAB/{90}/>{V("s", "re")} = {reinforcement.s_re.ToString(_linearUnit, _mainLinearUnitFormat, true)}");
            PageFrame.OutTextRow();

            // Reserves two rows so the resultant formula stays on the same page as the row above
            // it.
            CheckPagination(2);

            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"N_{{Ed, re,y}}=\\sqrt{{(max(V^a_{{Ed,y}};V^{{cb}}_{{Ed,y}}))^2+(V^a_{{Ed,x}})^2}} \\cdot(1+ \\frac{{e_s}}{{z}})");
            PageFrame.OutTextRow();

            // Reserves five rows for the header, the data row and the space under the table before
            // the table is placed.
            CheckPagination(5);

            // The table starts 1.5 units above the current row so its header lines up with the
            // text flow; it has one data row.
            var tableResultant = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            tableResultant.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            // Header cells get no frame of their own; the bottom frame set on each header's LaTeX
            // content underlines the header row instead.
            tableResultant.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tableResultant.HeaderHeight = tableRowHeight;
            tableResultant.RowHeight = tableRowHeight;
            // Cells are filled only when the current row lies on the page being drawn; otherwise
            // the table is drawn with empty cells.
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tableResultant.HeaderCells[0].Content = new LaTeXCell($"V^a_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[1].Content = new LaTeXCell($"V^{{cb}}_{{Ed,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[2].Content = new LaTeXCell($"V^a_{{Ed,x}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[3].Content = new LaTeXCell($"e_{{s}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[4].Content = new LaTeXCell($"z {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[5].Content = new LaTeXCell($"N_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // The seventh column stays empty in this table, so the six values take the first
                // six columns.
                tableResultant.HeaderCells[6].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                // Data cells are drawn without frames, leaving the header underline as the only
                // rule in the table.
                for (int j = 0; j < tableResultant.Colums; j++)
                {
                    tableResultant.Cells[0, j].IsDrawCellFrame = false;
                }

                // Values pass false so no unit symbol is appended, because the header already
                // shows it.
                tableResultant.Cells[0, 0].Content = new ValueCell(reinforcement.VaEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 1].Content = new ValueCell(reinforcement.maxVEd.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 2].Content = new FormatCell(reinforcement.VaEd_x.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 3].Content = new FormatCell(reinforcement.es.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 4].Content = new FormatCell(reinforcement.z.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 5].Content = new FormatCell(reinforcement.NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
            }
            tableResultant.Draw(g, PageFrame);
            PageFrame.OutTextRow();

            PageFrame.OutTextRowf(g, $"{ResultResource.SupplementaryReinforcementSteelFailure}");

            PageFrame.OutTextRow();

            CheckPagination(2);

            PageFrame.OutTextRow(true);
            // Both the resistance check and the characteristic-resistance formula are printed
            // before the steel table, with a blank row between them.
            PageFrame.Formulas.OutTextRow(g, $"N_{{Ed, re,y}}\\le N_{{Rd,re}}= \\frac{{N_{{Rk,re}}}}{{\\gamma_{{Ms,re}} }}");
            PageFrame.OutTextRow();
            PageFrame.Formulas.OutTextRow(g, $"N_{{Rk, re}}= k_{{10}}\\sum_{{i=1}}^{{n_{{re}}}}A_{{s,re,i}} \\cdot f_{{yk,re}}");
            PageFrame.OutTextRow();

            // Same five-row reservation as for every table in this method.
            CheckPagination(5);

            tableResultant = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            tableResultant.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableResultant.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tableResultant.HeaderHeight = tableRowHeight;
            tableResultant.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tableResultant.HeaderCells[0].Content = new LaTeXCell($"N_{{Rk,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[1].Content = new LaTeXCell($"\\gamma_{{Ms,re}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // An empty third column spaces the resistance inputs from the comparison columns.
                tableResultant.HeaderCells[2].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[3].Content = new LaTeXCell($"N_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[4].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[6].Content = new LaTeXCell($"\\beta = \\frac{{N_{{Ed,re,y}}}}{{N_{{Rd,re,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < tableResultant.Colums; j++)
                {
                    tableResultant.Cells[0, j].IsDrawCellFrame = false;
                }
                tableResultant.Cells[0, 0].Content = new ValueCell(reinforcement.NRk_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The partial factor is dimensionless, so it is printed with the default double
                // formatting and no unit.
                tableResultant.Cells[0, 1].Content = new ValueCell(reinforcement.GammaMs_re.ToString(), PageFrame.Font);
                tableResultant.Cells[0, 3].Content = new FormatCell(reinforcement.NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The sign compares the SI values so the result does not depend on the display
                // unit, e.g. 12.004 against 12.0 prints "=".
                tableResultant.Cells[0, 4].Content = new FormatCell(getCompareSign(reinforcement.NhEd_re.ValueSI, reinforcement.NRd_re.ValueSI), PageFrame.Font);
                tableResultant.Cells[0, 5].Content = new FormatCell(reinforcement.NRd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // The utilization is shown with two decimals and turns red only when it exceeds
                // the program's maximum utilization.
                tableResultant.Cells[0, 6].Content = new FormatCell(GetStressText(reinforcement.Beta_re, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            tableResultant.Draw(g, PageFrame);
            PageFrame.OutTextRow();

            CheckPagination(5);

            tableResultant = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            tableResultant.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableResultant.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tableResultant.HeaderHeight = tableRowHeight;
            tableResultant.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // This table lists the inputs of the characteristic steel resistance, leaving the
                // last two columns empty.
                tableResultant.HeaderCells[0].Content = new LaTeXCell($"k_{{10}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[1].Content = new LaTeXCell($"n_{{re}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[2].Content = new LaTeXCell($"\\oslash {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Replacing "²" with "^2" lets the LaTeX cell render the exponent as a
                // superscript, e.g. "[mm²]" becomes "[mm^2]".
                tableResultant.HeaderCells[3].Content = new LaTeXCell($"A_{{s,re}} {_surfaceUnitSymbol.Replace("²", "^2")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Here the brackets are added around the raw symbol, so the replacement also
                // inserts the closing bracket after the exponent.
                tableResultant.HeaderCells[4].Content = new LaTeXCell($"f_{{yk,re}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[5].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[6].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < tableResultant.Colums; j++)
                {
                    tableResultant.Cells[0, j].IsDrawCellFrame = false;
                }
                // The factor in the first column is written as a fixed "1.0" rather than read from
                // the reinforcement.
                tableResultant.Cells[0, 0].Content = new ValueCell("1.0", PageFrame.Font);
                tableResultant.Cells[0, 1].Content = new ValueCell(reinforcement.neff.ToString(), PageFrame.Font);
                tableResultant.Cells[0, 2].Content = new ValueCell(reinforcement.ds.ToString(_linearUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 3].Content = new FormatCell(reinforcement.As.ToString(_surfaceUnit, _surfaceUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 4].Content = new FormatCell(reinforcement.fyk.ToString(_distributedLoadUnit, _mainLinearUnitFormat, false), PageFrame.Font);
            }
            tableResultant.Draw(g, PageFrame);
            PageFrame.OutTextRow();

            // Eight rows are reserved so the anchorage heading and its three formulas stay
            // together on one page.
            CheckPagination(8);

            PageFrame.OutTextRowf(g, $"{ResultResource.SupplementaryReinforcementAnchorBreak}");

            PageFrame.OutTextRow();

            CheckPagination(2);

            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"N_{{Ed,re,y}}\\le N_{{Rd,a}}");
            PageFrame.OutTextRow(true);
            // The formula for the summed anchorage resistance and the formula for a single bar's
            // resistance follow the check, each preceded by OutTextRow(true).
            PageFrame.Formulas.OutTextRow(g, $"N_{{Rd,a}}= \\sum_{{i=1}}^{{n_{{rc}}}} N^0_{{Rd,a}}");
            PageFrame.OutTextRow();
            PageFrame.OutTextRow(true);
            PageFrame.Formulas.OutTextRow(g, $"N^0_{{Rd,a}}= \\frac{{l_1 \\cdot \\pi \\cdot \\phi \\cdot f_{{bd}}}}{{\\alpha_1 \\cdot \\alpha_2}}");

            PageFrame.OutTextRow();

            CheckPagination(5);

            tableResultant = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            tableResultant.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableResultant.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tableResultant.HeaderHeight = tableRowHeight;
            tableResultant.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // The first three columns are left empty so the comparison lines up under the same
                // columns as in the steel table.
                tableResultant.HeaderCells[0].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[1].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[2].Content = new LaTeXCell($"", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[3].Content = new LaTeXCell($"N^a_{{Ed,re,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[4].Content = new LaTeXCell($"\\le", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[5].Content = new LaTeXCell($"N_{{Rd,a,y}} {_pointloadUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[6].Content = new LaTeXCell($"\\beta = \\frac {{N^a_{{Ed,re,y}}}}{{N_{{Rd,a,y}}}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < tableResultant.Colums; j++)
                {
                    tableResultant.Cells[0, j].IsDrawCellFrame = false;
                }
                tableResultant.Cells[0, 3].Content = new ValueCell(reinforcement.NhEd_re.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                // Same tolerance comparison as in the steel check, here against the anchorage
                // resistance NRd_a.
                tableResultant.Cells[0, 4].Content = new ValueCell(getCompareSign(reinforcement.NhEd_re.ValueSI, reinforcement.NRd_a.ValueSI), PageFrame.Font);
                tableResultant.Cells[0, 5].Content = new ValueCell(reinforcement.NRd_a.ToString(_pointloadUnit, _mainPointloadUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 6].Content = new FormatCell(GetStressText(reinforcement.BetaA, ProgramProperties.MaxStressUtilization), PageFrame.Font);
            }
            tableResultant.Draw(g, PageFrame);
            PageFrame.OutTextRow();

            CheckPagination(5);

            // The bond table has seven columns at 12% of wp each, narrower than the 14% columns
            // above, e.g. wp = 180 gives 21.6 per column.
            widths = new double[]
            {
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12
            };

            tableResultant = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            tableResultant.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableResultant.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tableResultant.HeaderHeight = tableRowHeight;
            tableResultant.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                tableResultant.HeaderCells[0].Content = new LaTeXCell($"n_{{re}}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[1].Content = new LaTeXCell($"\\oslash {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                // Headers here carry unit symbols while the cells print bare numbers converted
                // with get_Value into the display unit.
                tableResultant.HeaderCells[2].Content = new LaTeXCell($"\\sum_{{i=1}}^{{n_{{re}}}}l_i {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[3].Content = new LaTeXCell($"f_{{bd}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[4].Content = new LaTeXCell($"a = s_{{re}} - \\oslash{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[5].Content = new LaTeXCell($"\\alpha_1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[6].Content = new LaTeXCell($"\\alpha_2", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < tableResultant.Colums; j++)
                {
                    tableResultant.Cells[0, j].IsDrawCellFrame = false;
                }
                tableResultant.Cells[0, 0].Content = new ValueCell(reinforcement.neff.ToString(), PageFrame.Font);
                tableResultant.Cells[0, 1].Content = new ValueCell(reinforcement.ds.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                tableResultant.Cells[0, 2].Content = new ValueCell(reinforcement.Sum_li.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                // f_bd comes from the concrete found in the constructor, not from the
                // reinforcement.
                tableResultant.Cells[0, 3].Content = new ValueCell(_concrete.Fbd.ToString(_distributedLoadUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 4].Content = new ValueCell(reinforcement.a.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                // "0.0##" keeps at least one and at most three decimals, e.g. 0.7 prints "0.7" and
                // 0.66667 prints "0.667".
                tableResultant.Cells[0, 5].Content = new ValueCell(reinforcement.alpha1.ToString("0.0##"), PageFrame.Font);
                tableResultant.Cells[0, 6].Content = new FormatCell(reinforcement.alpha2.ToString("0.0##"), PageFrame.Font);
            }
            tableResultant.Draw(g, PageFrame);
            PageFrame.OutTextRow();

            // The lap-splice section follows directly after the bond table without a separate
            // pagination check before its title.
            PageFrame.OutTextRowf(g, $"{ResultResource.AnchorageOutsideTheBreakoutBodyLapSplice}");

            PageFrame.OutTextRow();

            CheckPagination(5);

            // The widths are rebuilt with the same 12% values, so the lap-splice table matches the
            // layout of the bond table.
            widths = new double[]
            {
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12,
                wp * 0.12
            };

            tableResultant = new Table(PageFrame.ClientBound.Left + 1, PageFrame.Current.Y - 1.5, PageFrame.ClientBound.Width - 2, 1, widths);
            tableResultant.EmptyLinesUnderTheTable = emptyLinesUnderTheTable;
            tableResultant.HeaderCells.ToList().ForEach(n =>
            {
                n.IsDrawCellFrame = false;
            });
            tableResultant.HeaderHeight = tableRowHeight;
            tableResultant.RowHeight = tableRowHeight;
            if (PageFrame.Page == PageFrame.get_PageOfRow(PageFrame.Row))
            {
                // All seven lap-splice values come from reinforcement.LapSplice, which must
                // therefore be present.
                tableResultant.HeaderCells[0].Content = new LaTeXCell($"\\sigma_{{sd}} [{Distributedload.N_mm2.Symbol.Replace("²", "^2]")}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[1].Content = new LaTeXCell($"l_{{b,rqd}} {_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[2].Content = new LaTeXCell($"\\alpha_1", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[3].Content = new LaTeXCell($"\\alpha_2", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[4].Content = new LaTeXCell($"\\alpha_6", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[5].Content = new LaTeXCell($"l_{{0,min}}{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };
                tableResultant.HeaderCells[6].Content = new LaTeXCell($"l_0{_linearUnitSymbol}", PageFrame.Font) { FrameCell = EFrameCell.bottom };

                for (int j = 0; j < tableResultant.Colums; j++)
                {
                    tableResultant.Cells[0, j].IsDrawCellFrame = false;
                }
                tableResultant.Cells[0, 0].Content = new ValueCell(reinforcement.LapSplice.SigmaSd.ToString(_distributedLoadUnit, _mainLinearUnitFormat, false), PageFrame.Font);
                tableResultant.Cells[0, 1].Content = new ValueCell(reinforcement.LapSplice.lb_rqd.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                tableResultant.Cells[0, 2].Content = new ValueCell(reinforcement.LapSplice.alpha1.ToString("0.0##"), PageFrame.Font);
                tableResultant.Cells[0, 3].Content = new ValueCell(reinforcement.LapSplice.alpha2.ToString("0.0##"), PageFrame.Font);
                tableResultant.Cells[0, 4].Content = new ValueCell(reinforcement.LapSplice.alpha6.ToString("0.0##"), PageFrame.Font);
                tableResultant.Cells[0, 5].Content = new ValueCell(reinforcement.LapSplice.l0_min.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
                tableResultant.Cells[0, 6].Content = new ValueCell(reinforcement.LapSplice.l0.get_Value(_linearUnit).ToString(_mainLinearUnitFormat), PageFrame.Font);
            }
            // No blank row follows this last table here; Print adds one after this method returns.
            tableResultant.Draw(g, PageFrame);
        }

        /// <summary>
        /// Values closer than 0.01 count as equal, larger gaps give "&gt;" or "&lt;", e.g. (5.02,
        /// 5.0) gives "&gt;"; if either value is NaN every comparison is false and an empty string
        /// is returned.
        /// </summary>
        protected string getCompareSign(double value1, double value2)
        {
            if (Math.Abs(value1 - value2) < 0.01)
            {
                return "=";
            }
            else
                if (value1 > value2)
            {
                return ">";
            }
            else if (value1 < value2)
            {
                return "<";
            }
            return "";
        }

        /// <summary>
        /// Starts a new page when fewer than the requested number of rows remain, e.g. a request of
        /// 5 with 4 rows left breaks the page, while exactly 5 rows left does not.
        /// </summary>
        protected void CheckPagination(int lines)
        {
            if (PageFrame.RowDistanceToPageEnd() < lines)
                PageFrame.NewPage();
        }

        /// <summary>
        /// Formats the utilization with two decimals and colors it through C, e.g. 1.05 against a
        /// maximum of 1.0 prints "1.05" in red, while a value equal to the maximum stays black.
        /// </summary>
        protected string GetStressText(double stress, double? maxStress = null)
        {
            // A null maximum falls back to the program-wide maximum utilization.
            if (!maxStress.HasValue)
                maxStress = ProgramProperties.MaxStressUtilization;
            return C(stress.ToString("0.00"), stress > maxStress ? "Red" : "Black");
        }

        /// <summary>
        /// These one-letter helpers delegate straight to the format provider, so markup is built in
        /// one place and can be embedded in text passed to OutTextRowf.
        /// </summary>
        protected string B(string value)
        {
            return _formatProvider.Bold(value);
        }

        protected string U(string value)
        {
            return _formatProvider.Underline(value);
        }

        /// <summary>
        /// The format must be a composite format such as "{0:0.00}"; F(3.14159, "{0:0.00}") returns
        /// "3.14", while a bare "0.00" would be returned unchanged without the value.
        /// </summary>
        protected string F(double value, string format)
        {
            return string.Format(format, value);
        }

        protected string I(string value)
        {
            return _formatProvider.Italic(value);
        }

        protected string D(string value)
        {
            return _formatProvider.Down(value);
        }

        protected string T(string value)
        {
            return _formatProvider.Top(value);
        }

        protected string T(double tab)
        {
            return _formatProvider.Tab(tab);
        }

        protected string T(string value, double tab)
        {
            return _formatProvider.Tab(value, tab);
        }

        protected string S(string value)
        {
            return _formatProvider.Symbol(value);
        }

        protected string R(string value, int e)
        {
            return _formatProvider.Root(value, e);
        }

        /// <summary>
        /// Used for variables with an index, such as s with index re in the center-distance line.
        /// </summary>
        protected string V(string n, string i)
        {
            return _formatProvider.Var(n, i);
        }

        protected string C(string v, string c)
        {
            return _formatProvider.Color(v, c);
        }

        /// <summary>
        /// Rounds both values to the given number of digits before comparing with a 0.001
        /// tolerance, e.g. with 2 digits 1.234 and 1.2349 both become 1.23 and give "=".
        /// </summary>
        protected string compareChar(double value1, double value2, int digits)
        {
            value1 = Math.Round(value1, digits);
            value2 = Math.Round(value2, digits);

            // A difference below -0.001 after rounding means the first value is smaller, e.g. 1.22
            // against 1.23 gives "<".
            if (value1 - value2 < -0.001)
            {
                return "<";
            }
            else if (value1 - value2 > 0.001)
            {
                return ">";
            }
            return "=";
        }

    }
}
