/*
 * Prints the input summary and the verification results of one position onto report pages through
 * PageFrame, row by row, using inline tab, bold and color markup. printInput writes the rail,
 * bolt, design code, material, fire and load data, then the graphic and the load tables.
 * printCalculation picks the decisive single load and load pair from the rail proof and prints
 * their force checks. It then calls PrintMinimumEdgeDistance, PrintBoltProof, the fire and fatigue
 * blocks and PrintQualityMarks, in that order. Forces are compared in _pointloadUnit and lengths
 * in _linearUnit, both taken from MeasurementService in the constructor, while edge distances are
 * compared in millimetres and moments in kNm. Red text marks a value or check that fails a strict
 * less-than comparison or the ProgramProperties.MaxStressUtilization limit.
 */
using FentaVan.Printing;
using SellaVia;
using SellaVia.Measurement;
using System;
using System.Drawing;
using System.Linq;
using FentaVan.Extensions;
using VALDEZO.Printing.Resources;
using VALDEZO.Contracts;

namespace VALDEZO.Printing.Long
{
    /// <summary>
    /// Report subject for positions whose rail proof is an IRailProofDIBt; Position, PageFrame,
    /// MeasurementService, _calculationService and the B, V, S, U, T formatting helpers come from
    /// the base class.
    /// </summary>
    class SpecificPrintingSubjectDiBt : ASpecificPrintingSubjectBase
    {
        /// <summary>
        /// May be null if no IOptionService is registered; printInput checks for null before
        /// reading the 103 percent option.
        /// </summary>
        IOptionService _optionService;
        /// <summary>
        /// Supplies the minimum edge distances (getCmin_s, getEmin) for a rail profile, rail-pair
        /// flag and reinforcement flag; used only by PrintMinimumEdgeDistance.
        /// </summary>
        VALDEZO.Contracts.ValueKernels.IValueKernelDIBt _valueKernel;

        /// <summary>
        /// Column positions passed into the "&lt;/TAB/n/&gt;" markup: tab places the symbol and
        /// value column, tab2 places the success or failure verdict further right.
        /// </summary>
        protected const double tab = 80;
        protected const double tab2 = 100;

        /// <summary>
        /// The mm and kN initializers are only defaults; the constructor replaces both with the
        /// main units of MeasurementService, so every get_Value and indexer read below uses the
        /// user's main units.
        /// </summary>
        MeasurementUnit<Linear> _linearUnit = Linear.mm;
        MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;

        /// <summary>
        /// Builds the load table wrapper first and resolves services afterwards; the wrapper is
        /// filled immediately from Position.Loads, so Position must already be set by the base
        /// constructor.
        /// </summary>
        public SpecificPrintingSubjectDiBt(System.IServiceProvider serviceContainer, SellaVia.PageFrame pageFrame, VALDEZO.Contracts.IPrintOption printOptions)
            : base(serviceContainer, pageFrame, printOptions)
        {
            // The same wrapper instance is reused by printInput, which may reset it a second time
            // for the rail-pair table.
            this.Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
            this.Loads.Reset(this.Position.Loads);

            this._optionService = serviceContainer.GetService<IOptionService>();
            this._valueKernel = serviceContainer.GetService<VALDEZO.Contracts.IValueService>().GetKernel<VALDEZO.Contracts.ValueKernels.IValueKernelDIBt>();

            // Reading the units here keeps comparisons and the printed symbols
            // (MeasurementService.MainLinearUnit.Symbol, MainPointloadUnit) in the same unit.
            _linearUnit = MeasurementService.MainLinearUnit;
            _pointloadUnit = MeasurementService.MainPointloadUnit;
        }

        /// <summary>
        /// Stateful table printer; its IsRailPair flag is set to true in printInput and nothing in
        /// this class sets it back.
        /// </summary>
        PrintingLoadTableWrapper Loads { get; set; }

        /// <summary>
        /// Prints nothing unless both a rail and a bolt are selected, and prints the detailed
        /// checks only when the rail proof is an IRailProofDIBt; other proof types get only the
        /// heading.
        /// </summary>
        public override void printCalculation(Graphics g, int page)
        {
            if (this._calculationService?.SelectedRail == null || this._calculationService?.SelectedBolt == null)
                return;

            // Starts a new page when fewer than 10 rows remain, so the heading is not left alone
            // at the bottom of a page; otherwise a blank row separates it from the previous block.
            if (this.PageFrame.RowDistanceToPageEnd() < 10)
                this.PageFrame.NewPage();
            else
                this.PageFrame.OutTextRow(false);

            this.PageFrame.OutTextRowf(g, U(VALDEZO.Printing.Resources.GeneralResource.Verifications + ":"));

            // A failed cast gives null and skips every block below, including the edge distances,
            // bolt proof and quality marks.
            var proof = this._calculationService.SelectedRail.Proof as IRailProofDIBt;
            if (proof != null)
            {
                // maxNRd and maxVRd hold the largest FEd seen so far among single loads and among
                // load pairs respectively, not resistances; both start at 0, so a point only
                // becomes decisive if its FEd is above zero.
                double maxNRd = 0.0, maxVRd = 0.0;
                int indexSingle = 0, indexDoubleStart = 0, loadIndex = 0;
                IRailProofPointDIBtSingleLoad proofPointSingle = null;
                IRailProofPointDIBtLoadPair proofPointDoubleLoad = null;
                // Single pass over all proof points keeping two independent winners. The
                // comparison is strictly greater, so on equal FEd the earlier point stays
                // decisive: FEd values 3.2, 5.0, 5.0 select the second point.
                foreach (var proofPoint in proof.ProofPoints)
                {
                    if (proofPoint is IRailProofPointDIBtSingleLoad && ((IRailProofPointDIBtSingleLoad)proofPoint).FEd.get_Value(this._pointloadUnit) > maxNRd)
                    {
                        proofPointSingle = (IRailProofPointDIBtSingleLoad)proofPoint;
                        maxNRd = ((IRailProofPointDIBtSingleLoad)proofPoint).FEd.get_Value(this._pointloadUnit);

                        // Maps the proof point back to its position in Position.Loads.Pointloads
                        // to print a screw number. The loop does not stop at the first match, so
                        // with duplicate loads the last matching index wins; with no match the
                        // index keeps its previous value, starting at 0.
                        foreach (var postion in this.Position.Loads.Pointloads)
                        {
                            if (this.AreEqual(postion, ((IRailProofPointDIBtSingleLoad)proofPoint).Load))
                            {
                                indexSingle = this.Position.Loads.Pointloads.IndexOf(postion);
                            }
                        }
                    }
                    // A pair becomes decisive when either of its two forces exceeds the largest
                    // pair force seen so far; maxVRd then takes the larger of FEd1 and FEd2.
                    if (proofPoint is IRailProofPointDIBtLoadPair)
                    {
                        if (((IRailProofPointDIBtLoadPair)proofPoint).FEd1.get_Value(this._pointloadUnit) > maxVRd || ((IRailProofPointDIBtLoadPair)proofPoint).FEd2.get_Value(this._pointloadUnit) > maxVRd)
                        {
                            proofPointDoubleLoad = (IRailProofPointDIBtLoadPair)proofPoint;
                            maxVRd = ((IRailProofPointDIBtLoadPair)proofPoint).FEd1.get_Value(this._pointloadUnit) > ((IRailProofPointDIBtLoadPair)proofPoint).FEd2.get_Value(this._pointloadUnit) ?
                                ((IRailProofPointDIBtLoadPair)proofPoint).FEd1.get_Value(this._pointloadUnit) : ((IRailProofPointDIBtLoadPair)proofPoint).FEd2.get_Value(this._pointloadUnit);

                            // The load with the larger force is the one searched for in
                            // Pointloads; on equal forces the ternary picks Load2 and loadIndex 1.
                            // Example: FEd1 = 4 kN, FEd2 = 6 kN gives maxVRd = 6, Load2 and
                            // loadIndex = 1.
                            var postion = ((IRailProofPointDIBtLoadPair)proofPoint).FEd1.get_Value(this._pointloadUnit) > ((IRailProofPointDIBtLoadPair)proofPoint).FEd2.get_Value(this._pointloadUnit) ? ((IRailProofPointDIBtLoadPair)proofPoint).Load1 : ((IRailProofPointDIBtLoadPair)proofPoint).Load2;

                            loadIndex = ((IRailProofPointDIBtLoadPair)proofPoint).FEd1.get_Value(this._pointloadUnit) > ((IRailProofPointDIBtLoadPair)proofPoint).FEd2.get_Value(this._pointloadUnit) ? 0 : 1;
                            foreach (var position in this.Position.Loads.Pointloads)
                            {
                                if (this.AreEqual(position, postion))
                                {
                                    indexDoubleStart = this.Position.Loads.Pointloads.IndexOf(position);
                                }
                            }
                        }
                    }
                }
                // Each printed row uses "</TAB/n/>" markup, so the label sits at the left and the
                // symbol and value start at column tab.
                if (proofPointSingle != null)
                {
                    this.PageFrame.OutTextRow(false);
                    // indexSingle is zero-based, so +1 gives the screw number as printed: index 2
                    // appears as screw 3.
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} {3}", VALDEZO.Printing.Resources.ResultResource.DecisivedSingleLoad, tab, VALDEZO.Printing.Resources.ResultResource.Screw, indexSingle + 1));
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.ResultingLoad, tab, V("F", "Ed"), proofPointSingle.FEd.ToString(MeasurementService.MainPointloadUnit, true)));
                    this.PageFrame.OutTextRow(false);
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.RailShearDirectionAngle, tab, S("a"), proofPointSingle.AngleAlpha.ToString(Degree.DEG, "0.##")));
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.RailParallelDirectionAngle, tab, S("b"), proofPointSingle.AngleBeta.ToString(Degree.DEG, "0.##")));
                    this.PageFrame.OutTextRow(false);

                    // The check is strict: FEd equal to FRd counts as failing and prints FRd in
                    // red with the "not successful" verdict.
                    if (proofPointSingle.FEd.get_Value(this._pointloadUnit) < proofPointSingle.FRd.get_Value(this._pointloadUnit))
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd"), proofPointSingle.FRd.ToString(MeasurementService.MainPointloadUnit, "0.0##")));
                    }
                    else
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = ", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd")) + C(proofPointSingle.FRd.ToString(MeasurementService.MainPointloadUnit, true), "Red"));
                    }
                    if (proofPointSingle.FEd.get_Value(this._pointloadUnit) < proofPointSingle.FRd.get_Value(this._pointloadUnit))
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} < {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, VALDEZO.Printing.Resources.ResultResource.ProofSuccessful));
                    }
                    else
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} > {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, VALDEZO.Printing.Resources.ResultResource.ProofNotSuccessful));
                    }
                }
                // Prints whichever force of the pair was larger, with its own angles, against the
                // pair's single FRd.
                if (proofPointDoubleLoad != null)
                {
                    this.PageFrame.OutTextRow(false);

                    // indexDoubleStart is the zero-based index of the decisive load. For loadIndex
                    // 0 the decisive load is the first of the pair, so the screws printed are
                    // index+1 and index+2; at index 3 that reads screws 4 and 5.
                    if (loadIndex == 0)
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} {3} {4} {5}", VALDEZO.Printing.Resources.ResultResource.DecisivedLoadPair, tab, VALDEZO.Printing.Resources.ResultResource.Screw, indexDoubleStart + 1, VALDEZO.Printing.Resources.GeneralResource.And, indexDoubleStart + 2));
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.ResultingLoad, tab, V("F", "Ed"), proofPointDoubleLoad.FEd1.ToString(MeasurementService.MainPointloadUnit, true)));
                        this.PageFrame.OutTextRow(false);
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.RailShearDirectionAngle, tab, S("a"), proofPointDoubleLoad.AngleAlpha1.ToString(Degree.DEG, "0.##")));
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.RailParallelDirectionAngle, tab, S("b"), proofPointDoubleLoad.AngleBeta1.ToString(Degree.DEG, "0.##")));
                        this.PageFrame.OutTextRow(false);
                        if (proofPointDoubleLoad.FEd1.get_Value(this._pointloadUnit) < proofPointDoubleLoad.FRd.get_Value(this._pointloadUnit))
                        {
                            this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd"), proofPointDoubleLoad.FRd.ToString(MeasurementService.MainPointloadUnit, true)));
                        }
                        else
                        {
                            this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = ", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd")) + C(proofPointDoubleLoad.FRd.ToString(MeasurementService.MainPointloadUnit, true), "Red"));
                        }
                        // In this branch the whole verdict row is wrapped in green or red, unlike
                        // the loadIndex 1 branch, which prints it without color.
                        if (proofPointDoubleLoad.FEd1.get_Value(this._pointloadUnit) < proofPointDoubleLoad.FRd.get_Value(this._pointloadUnit))
                        {
                            this.PageFrame.OutTextRowf(g, C(string.Format("</TAB/{0}/>{1} < {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, VALDEZO.Printing.Resources.ResultResource.ProofSuccessful), "Green"));
                        }
                        else
                        {
                            this.PageFrame.OutTextRowf(g, C(string.Format("</TAB/{0}/>{1} > {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, VALDEZO.Printing.Resources.ResultResource.ProofNotSuccessful), "Red"));
                        }
                    }
                    else
                    {
                        // For loadIndex 1 the decisive load is the second of the pair, so the
                        // screws printed are index and index+1 in one-based numbering; at index 3
                        // that reads screws 3 and 4.
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} {3} {4} {5}", VALDEZO.Printing.Resources.ResultResource.DecisivedLoadPair, tab, VALDEZO.Printing.Resources.ResultResource.Screw, indexDoubleStart, VALDEZO.Printing.Resources.GeneralResource.And, indexDoubleStart + 1));
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.ResultingLoad, tab, V("F", "Ed"), proofPointDoubleLoad.FEd2.ToString(MeasurementService.MainPointloadUnit, true)));
                        this.PageFrame.OutTextRow(false);
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.RailShearDirectionAngle, tab, S("a"), proofPointDoubleLoad.AngleAlpha2.ToString(Degree.DEG, "0.##")));
                        this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.RailParallelDirectionAngle, tab, S("b"), proofPointDoubleLoad.AngleBeta2.ToString(Degree.DEG, "0.##")));
                        this.PageFrame.OutTextRow(false);
                        if (proofPointDoubleLoad.FEd2.get_Value(this._pointloadUnit) < proofPointDoubleLoad.FRd.get_Value(this._pointloadUnit))
                        {
                            this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd"), proofPointDoubleLoad.FRd.ToString(MeasurementService.MainPointloadUnit, true)));
                        }
                        else
                        {
                            this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = ", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd")) + C(proofPointDoubleLoad.FRd.ToString(MeasurementService.MainPointloadUnit, true), "Red"));
                        }
                        if (proofPointDoubleLoad.FEd2.get_Value(this._pointloadUnit) < proofPointDoubleLoad.FRd.get_Value(this._pointloadUnit))
                        {
                            this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} < {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, VALDEZO.Printing.Resources.ResultResource.ProofSuccessful));
                        }
                        else
                        {
                            this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} > {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, VALDEZO.Printing.Resources.ResultResource.ProofNotSuccessful));
                        }
                        this.PageFrame.OutTextRow(false);
                    }
                }


                // A horizontal rule closes the load checks before the edge distance, bolt, fire
                // and fatigue blocks follow in fixed order.
                this.PageFrame.LineRow(g);

                this.PrintMinimumEdgeDistance(g);

                this.PageFrame.OutTextRow(false);

                // PrintBoltProof prints nothing when no bolt proof is selected, so this call is
                // safe for rails without a chosen bolt proof.
                this.PrintBoltProof(g, proof);

                // The fire block reads the selected bolt proof. The block runs when a bolt proof
                // is selected and the position has a fire resistance other than None.
                if (this.Position.FireProtection.FireResistance != VALDEZO.Contracts.EFireResistance.None && proof.BoltProofTotal.SelectedProof != null)
                {
                    this.PageFrame.OutTextRow(false);
                    var boltProof = proof.BoltProofTotal.SelectedProof;

                    // FFR and zulFFR are printed without comparison; only the BetaFFR ratio
                    // decides the red marking.
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.FireExposure, tab, V("F", "FR"), boltProof.FFR.ToString(MeasurementService.MainPointloadUnit, true)));
                    this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} = {2}", tab, V("zulF", "FR"), boltProof.zulFFR.ToString(MeasurementService.MainPointloadUnit, true)));
                    // BetaFFR at or above MaxStressUtilization is printed in red; below it the
                    // value is printed plainly with up to three decimals.
                    if (boltProof.BetaFFR < ProgramProperties.MaxStressUtilization)
                        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} = {2}", tab, V("betaF", "FR"), boltProof.BetaFFR.ToString("0.###")));
                    else
                        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} = {2}", tab, V("betaF", "FR"), C(boltProof.BetaFFR.ToString("0.###"), "Red")));
                }

                // Fatigue results are printed only when the position's additional load proof is
                // FatigueLoading, independent of the fire block above.
                if (this.Position.Loads.AdditionalLoadProof.Equals(EAdditionalLoadProof.FatigueLoading))
                {
                    this.PageFrame.OutTextRow(false);

                    // Same object as proof above; the cast succeeds because this code only runs
                    // inside the proof != null branch.
                    var railProofEN = (IRailProofDIBt)this._calculationService.SelectedRail.Proof;

                    // The bold heading appears only when there is at least one proof point; with
                    // none, only the blank row is printed.
                    if (railProofEN.ProofPoints.Count > 0)
                        this.PageFrame.OutTextRowf(g, B(VALDEZO.Printing.Resources.ResultResource.FatigueLoading));

                    foreach (var point in railProofEN.ProofPoints)
                    {
                        if (point is IRailProofPointDIBtSingleLoad)
                        {
                            // Each single-load point gets one row with its x position in
                            // _linearUnit plus the main linear unit symbol, then its allowed
                            // fatigue range zulDeltaN.
                            this.PageFrame.OutTextRowf(g, string.Format("{0}: {1}{2}</TAB/{3}/>{4} = {5}", VALDEZO.Printing.Resources.ResultResource.loadPosition, ((IRailProofPointDIBtSingleLoad)point).Load.x[this._linearUnit], MeasurementService.MainLinearUnit.Symbol, tab, V("zulDelta", "N"), ((IRailProofPointDIBtSingleLoad)point).zulDeltaN.ToString(MeasurementService.MainPointloadUnit, "0.###")));

                            if (((IRailProofPointDIBtSingleLoad)point).BetaDeltaN < ProgramProperties.MaxStressUtilization)
                                this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} = {2}", tab, V("betaDelta", "N"), ((IRailProofPointDIBtSingleLoad)point).BetaDeltaN.ToString("0.###")));
                            else
                                this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} = {2}", tab, V("betaDelta", "N"), C(((IRailProofPointDIBtSingleLoad)point).BetaDeltaN.ToString("0.###"), "Red")));
                        }

                        if (point is IRailProofPointDIBtLoadPair)
                        {
                            // For load pairs the row is labelled with the position of Load1 only;
                            // the utilization row that follows uses the pair's BetaDeltaN.
                            this.PageFrame.OutTextRowf(g, string.Format("{0}: {1}{2}</TAB/{3}/>{4} = {5}", VALDEZO.Printing.Resources.ResultResource.loadPosition, ((IRailProofPointDIBtLoadPair)point).Load1.x[this._linearUnit], MeasurementService.MainLinearUnit.Symbol, tab, V("zulDelta", "N"), ((IRailProofPointDIBtLoadPair)point).zulDeltaN.ToString(MeasurementService.MainPointloadUnit, "0.###")));

                            if (((IRailProofPointDIBtLoadPair)point).BetaDeltaN < ProgramProperties.MaxStressUtilization)
                                this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} = {2}", tab, V("betaDelta", "N"), ((IRailProofPointDIBtLoadPair)point).BetaDeltaN.ToString("0.###")));
                            else
                                this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} = {2}", tab, V("betaDelta", "N"), C(((IRailProofPointDIBtLoadPair)point).BetaDeltaN.ToString("0.###"), "Red")));
                        }
                    }
                }



                // Receives the selected rail so PrintQualityMarks can check it again for null.
                this.PrintQualityMarks(g, page, this._calculationService.SelectedRail);
            }

        }

        /// <summary>
        /// Prints the bolt force check and, for stand-off fixings, the bending check, both from
        /// BoltProofTotal.SelectedProof; with no selected proof it prints nothing.
        /// </summary>
        private void PrintBoltProof(Graphics g, IRailProofDIBt proof)
        {
            var boltProof = proof.BoltProofTotal.SelectedProof;
            if (boltProof != null)
            {
                this.PageFrame.OutTextRowf(g, this.B(VALDEZO.Printing.Resources.ResultResource.VerificationOfBolt));

                // FRd turns red when FEd is not strictly below FRd, matching the sign printed in
                // the row below.
                if (boltProof.FEd.get_Value(this._pointloadUnit) < boltProof.FRd.get_Value(this._pointloadUnit))
                {
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd"), boltProof.FRd.ToString(MeasurementService.MainPointloadUnit, true)));
                }
                else
                {
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = ", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("F", "Rd")) + C(boltProof.FRd.ToString(MeasurementService.MainPointloadUnit, true), "Red"));
                }

                // Utilization ratio in the same unit for both forces, e.g. 10.2 / 10.0 = 1.02. FRd
                // = 0 gives Infinity for positive FEd and NaN for 0 / 0; NaN fails the comparison
                // below, so it prints as not successful.
                var betaNEd = boltProof.FEd.get_Value(this._pointloadUnit) / boltProof.FRd.get_Value(this._pointloadUnit);

                // The printed sign comes from FEd against FRd, but the verdict comes from betaNEd
                // against MaxStressUtilization. With FEd 10.2 and FRd 10.0 the row shows ">" and
                // still reads successful if MaxStressUtilization is above 1.02.
                if (boltProof.FEd.get_Value(this._pointloadUnit) < boltProof.FRd.get_Value(this._pointloadUnit))
                {
                    this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} < {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, betaNEd < ProgramProperties.MaxStressUtilization ? VALDEZO.Printing.Resources.ResultResource.ProofSuccessful : VALDEZO.Printing.Resources.ResultResource.ProofNotSuccessful));
                }
                else
                {
                    this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} > {2}</TAB/{3}/>{4}", tab, V("F", "Ed"), V("F", "Rd"), tab2, betaNEd < ProgramProperties.MaxStressUtilization ? VALDEZO.Printing.Resources.ResultResource.ProofSuccessful : VALDEZO.Printing.Resources.ResultResource.ProofNotSuccessful));
                }
            }

            // This block runs only when a bolt proof is selected. The moment and resistance values
            // are read from the selected proof directly.
            if (boltProof != null && this.Position.Bolt.IsStandOffFixing)
            {
                // Lever arms up to 0.001 in the main linear unit count as zero, and the whole
                // bending block is skipped.
                if (Position.Bolt.LeverArm[this._linearUnit] > 0.001)
                {
                    this.PageFrame.OutTextRow(false);
                    this.PageFrame.OutTextRowf(g, this.B(string.Format("{0}({1})", VALDEZO.Printing.Resources.ResultResource.VerificationOfBolt, VALDEZO.Printing.Resources.ResultResource.WithStandoffFixing)));
                    this.PageFrame.OutTextRowf(g, string.Format("{0}({1})</TAB/{2}/>{3} = {4}", VALDEZO.Printing.Resources.ResultResource.mostUnfavourableMoment, VALDEZO.Printing.Resources.ResultResource.ResultingLoad, tab, V("M", "Ed"), boltProof.MEd.ToString(PointMoment.kNm, true)));

                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3}", VALDEZO.Printing.Resources.ResultResource.DesignResistance, tab, V("M", "Rd"), boltProof.MRd.ToString(PointMoment.kNm, true)));

                    // NRd is printed only when it is above 0.00001 kN, so a zero or unset normal
                    // resistance leaves out the row.
                    if (boltProof.NRd.get_Value(Pointload.kN) > 0.00001)
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("{0}({1})</TAB/{2}/>{3} = {4}", VALDEZO.Printing.Resources.ResultResource.DesignResistance, VALDEZO.Printing.Resources.ResultResource.WithStandoffFixing, tab, V("N", "Rd"), boltProof.NRd.ToString(MeasurementService.MainPointloadUnit, true)));
                    }

                    // MEd and MRd are compared in kNm; as above, the sign follows this comparison
                    // while the verdict follows the proof's own BetaNEd against
                    // MaxStressUtilization.
                    if (boltProof.MEd.get_Value(PointMoment.kNm) < boltProof.MRd.get_Value(PointMoment.kNm))
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} < {2}</TAB/{3}/>{4}", tab, V("M", "Ed"), V("M", "Rd"), tab2, boltProof.BetaNEd < ProgramProperties.MaxStressUtilization ? VALDEZO.Printing.Resources.ResultResource.ProofSuccessful : VALDEZO.Printing.Resources.ResultResource.ProofNotSuccessful));
                    }
                    else
                    {
                        this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1} > {2}</TAB/{3}/>{4}", tab, V("M", "Ed"), V("M", "Rd"), tab2, boltProof.BetaNEd < ProgramProperties.MaxStressUtilization ? VALDEZO.Printing.Resources.ResultResource.ProofSuccessful : VALDEZO.Printing.Resources.ResultResource.ProofNotSuccessful));
                    }
                    this.PageFrame.OutTextRow(false);
                }
            }
        }

        /// <summary>
        /// Prints one row for each edge enabled in Position.Geometry (c11, c12, e1, e2), comparing
        /// the distance in millimetres with the minimum from _valueKernel for the selected profile,
        /// rail-pair flag and reinforcement flag.
        /// </summary>
        private void PrintMinimumEdgeDistance(Graphics g)
        {
            this.PageFrame.OutTextRow(false);

            if (this.Position.Geometry.EdgeC11)
            {
                // c11 and c12 are checked against getCmin_s, e1 and e2 against getEmin. The kernel
                // is called again for the printed value and for the sign, with the same arguments
                // each time.
                if (this.Position.Geometry.c11[SellaVia.Measurement.Linear.mm] < this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))
                {
                    // Format order is label, tab, symbol, distance, then {7} sign, {4} Valid
                    // label, {5} symbol and {6} minimum. With c11 = 45 mm and a minimum of 50 it
                    // reads roughly "a_r1 = 45 mm < Valid a_r1 = 50", with 45 mm in red.
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                        new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "r1"), C(Position.Geometry.c11.ToString(MeasurementService.MainLinearUnit), "Red"),
                            VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "r1"), this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.c11[Linear.mm], this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
                }
                else
                {
                    // Same row as above, with the distance uncolored because it is not below the
                    // minimum; an equal distance prints "=" here.
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                        new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "r1"), Position.Geometry.c11.ToString(MeasurementService.MainLinearUnit),
                        VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "r1"), this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.c11[Linear.mm], this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
                }
            }

            if (this.Position.Geometry.EdgeC12)
            {
                if (this.Position.Geometry.c12[SellaVia.Measurement.Linear.mm] < this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))
                {
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                        new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "r2"), C(Position.Geometry.c12.ToString(MeasurementService.MainLinearUnit), "Red"),
                        VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "r2"), this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.c12[Linear.mm], this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
                }
                else
                {
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                        new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "r2"), Position.Geometry.c12.ToString(MeasurementService.MainLinearUnit),
                        VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "r2"), this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.c12[Linear.mm], this._valueKernel.getCmin_s(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
                }
            }

            if (this.Position.Geometry.EdgeE1)
            {
                if (this.Position.Geometry.e1[SellaVia.Measurement.Linear.mm] < this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))
                {
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                        new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "e1"), C(Position.Geometry.e1.ToString(MeasurementService.MainLinearUnit), "Red"),
                        VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "e1"), this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.e1[Linear.mm], this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
                }
                else
                {
                    this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                        new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "e1"), Position.Geometry.e1.ToString(MeasurementService.MainLinearUnit),
                        VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "e1"), this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.e1[Linear.mm], this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
                }
            }

            // Early return rather than an if block, so any code added to this method after the e2
            // check must go above this line or it is skipped when e2 is disabled.
            if (!this.Position.Geometry.EdgeE2)
                return;

            if (this.Position.Geometry.e2[SellaVia.Measurement.Linear.mm] < this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))
            {
                this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                    new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "e2"), C(this.Position.Geometry.e2.ToString(MeasurementService.MainLinearUnit), "Red"),
                        VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "e2"), this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.e2[Linear.mm], this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
            }
            else
            {
                this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2} = {3} {7} {4} {5} = {6}",
                    new object[] { VALDEZO.Printing.Resources.ResultResource.MinimumEdgeDistances, tab, V("a", "e2"), this.Position.Geometry.e2.ToString(MeasurementService.MainLinearUnit),
                        VALDEZO.Printing.Resources.ResultResource.Valid, V("a", "e2"), this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete),
                            getCompareSign(Position.Geometry.e2[Linear.mm], this._valueKernel.getEmin(this._calculationService.SelectedRail.Profile.Name, this.Position.Geometry.RailPairUsed, this.Position.Material.IsReinforcedConcrete))}));
            }
        }

        /// <summary>
        /// Writes the input summary: rail and bolt with their proof status, design code, shear
        /// mode, concrete, reinforcement, optional notes, the graphic, then either the complex load
        /// tables or the simple load values.
        /// </summary>
        public override void printInput(Graphics g, int page)
        {
            var varNameService = this.ServiceContainer.GetService<IVarNameService>();

            this.PageFrame.OutTextRow(false);
            this.PageFrame.OutTextRowf(g, this.B(VALDEZO.Printing.Resources.GeneralResource.InputData));
            string str = string.Empty;
            // The label column uses tab position 40, narrower than the tab used by the calculation
            // rows.
            str = string.Format("{0}</TAB/{1}/>", VALDEZO.Printing.Resources.ResultResource.AnchorChannel, 40);
            var rail = this.getRail();
            if (rail != null)
            {
                str += string.Format("{0}, {1} {2}", rail.Name, rail.Anchors.Count, VALDEZO.Printing.Resources.ResultResource.Anchor);
                // The boolean passed with the row is the rail proof's success flag.
                this.PageFrame.OutTextRowf(g, str, rail.Proof.IsSuccessful);
            }
            // Short-circuit evaluation means rail.Proof is read only when rail is not null; a
            // missing rail or a failed proof both add the red bold note on the same row position.
            if (rail == null || !rail.Proof.IsSuccessful)
                this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row, string.Format("  </BOLD/{0}/>", VALDEZO.Printing.Resources.ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            str = string.Format("{0}</TAB/{1}/>", VALDEZO.Printing.Resources.ResultResource.SpecialScrew, 40);
            var bolt = this.getBolt();
            if (bolt != null)
                str += string.Format("{0}", bolt.Name, getString(Position.Bolt.StrengthClass));
            // Pattern match: if the rail or its proof is missing, or the proof is not an
            // IRailProofDIBt, the bolt row is printed without a success flag and without the red
            // note.
            if (this._calculationService.SelectedRail?.Proof is IRailProofDIBt proof)
            {
                this.PageFrame.OutTextRowf(g, str, proof.BoltProofTotal.IsSuccessful);
                if (!proof.BoltProofTotal.IsSuccessful)
                    this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row, string.Format("  </BOLD/{0}/>", VALDEZO.Printing.Resources.ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
            }
            else
            {
                this.PageFrame.OutTextRowf(g, str);
            }

            str = string.Format("{0}</TAB/{1}/>", VALDEZO.Printing.Resources.ResultResource.ApprovalDesignMethod, 40);
            // Looks up the design code entry by the position's DesignCode; a null result leaves
            // only the label on the row.
            var designCode = this.ServiceContainer.GetService<IDesignCodeService>()[Position.Common.DesignCode];
            if (designCode != null)
                str += designCode.Name;
            this.PageFrame.OutTextRowf(g, str);

            str = string.Format("{0}</TAB/{1}/>", VALDEZO.Printing.Resources.ResultResource.ShearForce, 40);
            // For stand-off fixings the row lists the lever arm l in the main linear unit and the
            // degree of restraint; otherwise only the "without lever arm" text.
            if (Position.Bolt.IsStandOffFixing)
                str += string.Format("{0} {1} = {2}, {3} {4} = {5}", VALDEZO.Printing.Resources.ResultResource.WithLevelArm, "l", Position.Bolt.LeverArm.ToString(MeasurementService.MainLinearUnit), VALDEZO.Printing.Resources.ResultResource.Restraint, V(S("a"), "m"), Position.Bolt.DegreeOfRestraint);
            else
                str += VALDEZO.Printing.Resources.ResultResource.WithoutLevelArm;
            this.PageFrame.OutTextRowf(g, str);
            
            str = string.Format("{0}</TAB/{1}/>", VALDEZO.Printing.Resources.GeneralResource.Concrete, 40);
            str += string.Format("{0}, {1}", Position.Material.Concrete, this.getString(Position.Material.CrackedConcrete));
            this.PageFrame.OutTextRowf(g, str);
            str = string.Format("{0}</TAB/{1}/>", VALDEZO.Printing.Resources.GeneralResource.Reinforcement, 40);
            str += string.Format("{0}", Position.Material.IsReinforcedConcrete ? VALDEZO.Printing.Resources.ResultResource.ConcreteReinforcement : VALDEZO.Printing.Resources.ResultResource.NoConcreteReinforcement);
            this.PageFrame.OutTextRowf(g, str);

            // The 103 percent note depends on the user option, not on
            // ProgramProperties.MaxStressUtilization, which the calculation rows use.
            if (this._optionService != null && this._optionService.OptionsCalculation.MaxStressUtilization103Percent.Value)
            {
                this.PageFrame.OutTextRow(false);
                this.PageFrame.OutTextRow(g, VALDEZO.Printing.Resources.GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
            }

            // Only R60 and R90 add a fire resistance row; other AdditionalLoadProof values,
            // including FatigueLoading, add nothing here.
            if (Position.Loads.AdditionalLoadProof == Contracts.EAdditionalLoadProof.FireExposureR60)
            {
                this.PageFrame.OutTextRowf(g, string.Format("{0}{1}", GeneralResource.FireResistance, T("F60", 40.0)));
            }
            else if (Position.Loads.AdditionalLoadProof == Contracts.EAdditionalLoadProof.FireExposureR90)
            {
                this.PageFrame.OutTextRowf(g, string.Format("{0}{1}", GeneralResource.FireResistance, T("F90", 40.0)));
            }

            this.printGraphic(g, page);

            // Complex input prints the load table from the wrapper; simple input prints the single
            // SimpleLoad values below.
            if (Position.Loads.LoadInputType == Contracts.ELoadInputType.Complex)
            {
                Loads.print(g, page);
                if (Position.Geometry.RailPairUsed)
                {
                    // For a rail pair the wrapper is switched to rail-pair mode, refilled from
                    // Position.Loads and printed a second time, so two tables appear. The flag
                    // stays set on the shared wrapper afterwards.
                    Loads.IsRailPair = true;

                    Loads.Reset(Position.Loads);
                    Loads.print(g, page);
                }
            }
            else
            {
                this.PageFrame.OutTextRow(false);
                // Design and characteristic load types print different sets of values; each value
                // is read in _pointloadUnit and followed by that unit's symbol in brackets. Symbol
                // names and indices come from IVarNameService by key.
                if (Position.Loads.LoadType.Equals(Contracts.ELoadType.design))
                {
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.TensionForce, V(varNameService["Loads.Nd"].Name, varNameService["Loads.Nd"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nd[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.TensionForce, V(varNameService["Loads.Nxd"].Name, varNameService["Loads.Nxd"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nxd[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.ShearForce, V(varNameService["Loads.Vd"].Name, varNameService["Loads.Vd"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Vd[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} = ", S("D") + "N", 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Delta_N[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                }
                if (Position.Loads.LoadType.Equals(Contracts.ELoadType.characteristic))
                {
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.TensionForce, V(varNameService["Loads.Nkg"].Name, varNameService["Loads.Nkg"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nkg[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.TensionForce, V(varNameService["Loads.Nkq"].Name, varNameService["Loads.Nkq"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nkq[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.TensionForce, V(varNameService["Loads.Nxkg"].Name, varNameService["Loads.Nxkg"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nxkg[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.TensionForce, V(varNameService["Loads.Nxkq"].Name, varNameService["Loads.Nxkq"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nxkq[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.ShearForce, V(varNameService["Loads.Vkg"].Name, varNameService["Loads.Vkg"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Vkg[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} {1} = ", VALDEZO.Printing.Resources.ResultResource.ShearForce, V(varNameService["Loads.Vkq"].Name, varNameService["Loads.Vkq"].Index), 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Vkq[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                    str = string.Format("{0} = ", S("D") + "N", 40);
                    str += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Delta_N[this._pointloadUnit], this._pointloadUnit.Symbol);
                    this.PageFrame.OutTextRowf(g, str);
                }
            }
        }

        /// <summary>
        /// Maps an edge failure type to a resource text; any unlisted value gives an empty string,
        /// so the row shows nothing for it.
        /// </summary>
        protected string getString(VALDEZO.Contracts.EConcreteEdgeFailureType value)
        {
            switch (value)
            {
                case Contracts.EConcreteEdgeFailureType.CalculatedReinforcement:
                    return GeneralResource.Verification;
                case Contracts.EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    return ResultResource.StraightEdge;
                case Contracts.EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                    return ResultResource.NoEdgeReinforcement;
                case Contracts.EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    return ResultResource.Stirrups;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps an edge reinforcement type to a resource text, with an empty string for any other
        /// value.
        /// </summary>
        protected string getString(VALDEZO.Contracts.EEdgeReinforcementType value)
        {
            switch (value)
            {
                case VALDEZO.Contracts.EEdgeReinforcementType.normal:
                    return ResultResource.NoDenseReinforcement;
                case VALDEZO.Contracts.EEdgeReinforcementType.compact:
                    return ResultResource.DenseReinforcement;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Matches a proof point's load against a position load by six values: Delta_N, Nd, Nxd, s,
        /// Vd and x, read in the current units and compared with exact double equality. It returns
        /// false at the first difference, so values that differ only by rounding do not match.
        /// </summary>
        private bool AreEqual(IDesignLoad load1, IDesignLoad load2)
        {
            if (!load1.Delta_N[this._pointloadUnit].Equals(load2.Delta_N[this._pointloadUnit]))
                return false;
            if (!load1.Nd[this._pointloadUnit].Equals(load2.Nd[this._pointloadUnit]))
                return false;
            if (!load1.Nxd[this._pointloadUnit].Equals(load2.Nxd[this._pointloadUnit]))
                return false;
            if (!load1.s[this._linearUnit].Equals(load2.s[this._linearUnit]))
                return false;
            if (!load1.Vd[this._pointloadUnit].Equals(load2.Vd[this._pointloadUnit]))
                return false;
            return load1.x[this._linearUnit].Equals(load2.x[this._linearUnit]);
        }

        /// <summary>
        /// Wraps text in the color markup of the base class's format provider; the color names used
        /// here are "Red" and "Green".
        /// </summary>
        protected string C(string v, string c) { return this.m_formatProvider.Color(v, c); }

        /// <summary>
        /// Returns the relation of value1 to value2 as a sign for the printed edge rows, e.g. 45
        /// and 50 give "&lt;".
        /// </summary>
        private string getCompareSign(double value1, double value2)
        {
            if (value1 == value2)
                return "=";
            if (value1 > value2)
                return ">";
            else if (value1 < value2)
                return "<";
            // Reached only when neither comparison holds, which for doubles happens when a value
            // is NaN; the sign is then left empty.
            return "";
        }

        /// <summary>
        /// Adds two fixed German text rows and two quality mark images under the results, only for
        /// a non-null rail, the DiBt design code and a current culture whose name contains "de-".
        /// </summary>
        protected override void PrintQualityMarks(Graphics g, int page, IRail rail)
        {
            // Uses the non-short-circuit "&", so all three operands are evaluated; each is a plain
            // read, and the result is the same as with "&&".
            if (rail != null & Position.Common.DesignCode == EDesignCode.DiBt & System.Threading.Thread.CurrentThread.CurrentCulture.Name.Contains("de-"))
            {
                // The image anchor is taken before the text rows so the images line up with the
                // first row.
                var pt = new Point(Convert.ToInt32(this.PageFrame.Current.X), Convert.ToInt32(this.PageFrame.Current.Y));
                // With fewer than 5 rows left the block moves to a new page, and the anchor is
                // moved up one row height from the new current position.
                if (this.PageFrame.RowDistanceToPageEnd() < 5)
                {
                    this.PageFrame.NewPage();
                    pt.Y = Convert.ToInt32(this.PageFrame.Current.Y - this.PageFrame.HeightRow);
                }

                else
                    this.PageFrame.OutTextRow(false);
                this.PageFrame.OutTextRow(g, "Das in der Statik berechnete Produkt der DALNONO GmbH");


                // Images start 15 to the right of the current X; the second image is placed 15
                // further right.
                pt.X = Convert.ToInt32(this.PageFrame.Current.X) + 15;
                this.PageFrame.OutTextRow(g, "beinhaltet die folgenden Qualitätststandards:");


                // Images are drawn only if the current row is still on the current page, so they
                // are not drawn on a page that the text has already left.
                if (this.PageFrame.Page == this.PageFrame.get_PageOfRow(this.PageFrame.Row))
                {
                    // Each image is 10 wide, with height scaled by its aspect ratio in integer
                    // arithmetic: a 300 by 250 image gives 10 * 250 / 300 = 8, the remainder
                    // truncated.
                    g.DrawImage(ResultResource.UZ_HZA300, new RectangleF(pt.X, pt.Y, 10, Convert.ToSingle(10 * ResultResource.UZ_HZA300.Height / ResultResource.UZ_HZA300.Width)));
                    pt.X = pt.X + 15;
                    g.DrawImage(ResultResource.UZ_HZA_dyna300, new RectangleF(pt.X, pt.Y, 10, Convert.ToSingle(10 * ResultResource.UZ_HZA_dyna300.Height / ResultResource.UZ_HZA_dyna300.Width)));
                }
            }
        }
    }
}
