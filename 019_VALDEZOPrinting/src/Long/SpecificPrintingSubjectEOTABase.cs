/*
 * Abstract base for the long-form printed report of an anchor channel calculation under the EOTA
 * approach. It writes input data, utilisation, a proof overview and the steel and concrete
 * verification sections onto a shared PageFrame. The constructor pulls services and main units
 * from the service container and builds the helper printers: the load table wrapper, the proof
 * overview and one reinforcement printer. printInput writes the input rows and then the graphic
 * and load tables. printCalculation runs the verification sections in a fixed order. The
 * individual proofs are left to abstract or virtual members that derived classes fill in, and
 * shared helpers build tab-aligned rows and coloured values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using SellaVia;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using FentaVan.Formula;
using VALDEZO.Printing.Resources;
using VALDEZO.Printing.Overview;
using VALDEZO.Contracts.Enum;
using FentaVan.Extensions;

namespace VALDEZO.Printing.Long
{
    /// <summary>
    /// Derived classes supply the steel, channel and concrete failure sections through the abstract
    /// members below. This class fixes the order in which those sections appear and handles
    /// pagination between them.
    /// </summary>
    internal abstract class SpecificPrintingSubjectEOTABase : ASpecificPrintingSubjectBase
    {
        #region Constants
        /// <summary>
        /// Tab stops for proof rows, rising from the header through the description and equals sign
        /// to the value, so these columns line up from left to right.
        /// </summary>
        protected const double tabProofHeader = 10.0;

        protected const double tabProofDescription = 20.0;

        protected const double tabEquals = 35.0;

        protected const double tabProofValue = 40.0;

        /// <summary>
        /// Row height for tables drawn by derived classes; it is readonly, so every instance shares
        /// this value.
        /// </summary>
        protected readonly float tableRowHeight = 7.5f;
        #endregion

        #region Fields
        /// <summary>
        /// Default tab stops used by PrintDescriptionLine and PrintValueLine when no tabs are
        /// passed. Entry i-1 is placed before column i, so a row can hold at most nine columns with
        /// these eight stops.
        /// </summary>
        protected double[] _tabs = new double[] { 25, 45, 70, 90, 100, 120, 130, 145 };

        /// <summary>
        /// These unit defaults are replaced in the constructor by the measurement service's main
        /// units, except the point moment unit, which keeps Nm.
        /// </summary>
        protected MeasurementUnit<Linear> _linearUnit = Linear.mm;

        protected MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;

        protected MeasurementUnit<Lineload> _lineloadUnit = Lineload.kN_mm;

        protected MeasurementUnit<PointMoment> _pointMomentUnit = PointMoment.Nm;

        /// <summary>
        /// The constructor fills these with the unit symbol wrapped in brackets, for example "[mm]"
        /// when the main linear unit's symbol is mm, ready for column headers.
        /// </summary>
        protected string _linearUnitSymbol = "", _pointloadUnitSymbol = "", _lineloadUnitSymbol = "", _pointMomentUnitSymbol = "";

        /// <summary>
        /// Number formats for the main point load and point moment values: two decimals for loads
        /// and none for moments.
        /// </summary>
        protected string _mainPointloadUnitFormat = "0.00";
        protected string _mainPointMomentUnitFormat = "0";

        /// <summary>
        /// Stays null when the container has no IProofProviderService. PrintUtilization and the
        /// EOTA proof overview both read proofs from it.
        /// </summary>
        private readonly IProofProviderEota m_proofProvider;

        /// <summary>
        /// Count of blank rows for derived classes to leave below a table.
        /// </summary>
        protected int emptyLinesUnderTheTable = 1;

        private IOptionService _optionService;

        private IVarNameService _varName;

        #endregion

        #region Properties

        /// <summary>
        /// Prints the adjusting zone and the load tables. It is reset to the current position in
        /// the constructor before any printing.
        /// </summary>
        private PrintingLoadTableWrapper Loads { get; set; }

        /// <summary>
        /// Only one of the two reinforcement printers is created, chosen by whether the loading is
        /// seismic. PrintConcrete uses the same test to pick which one to call.
        /// </summary>
        protected PrintingReinforcementEOTA Reinforcement { get; set; }

        protected PrintingReinforcementEOTAHZA_eq ReinforcementSeismic {get; set; }

        /// <summary>
        /// Built only when both a rail and a bolt are selected. printCalculation returns early in
        /// the same case, so it is present whenever that method prints.
        /// </summary>
        protected AbstractPrintingProofOverview ProofOverview { get; set; }

        private string Phi => S("#70");

        protected string Psi => S("#89");

        private string N_a_ua => V("N", "a", "ua");

        private string V_a_ua => V("V", "a", "ua");

        /// <summary>
        /// Each access builds a new operand from the symbol for "b" and the given index text, so
        /// callers get a separate object every time.
        /// </summary>
        public IOperand Beta_N => new VarnameOperand { Name = S("b"), Index = "N" };

        public IOperand Beta_V => new VarnameOperand { Name = S("b"), Index = "V" };

        public IOperand Beta_NV => new VarnameOperand { Name = S("b"), Index = "N+V" };

        public IOperand Beta_NM_V => new VarnameOperand { Name = S("b"), Index = "N,M+V" };

        public IOperand Beta_flex => new VarnameOperand { Name = S("b"), Index = "flex" };

        public IOperand Beta_flexV => new VarnameOperand { Name = S("b"), Index = "flex+V" };






        /// <summary>
        /// Formula operands built on each access, pairing a base letter or the Psi symbol with a
        /// comma-separated index.
        /// </summary>
        private IOperand s_crV => new VarnameOperand { Name = "s", Index = "cr,V" };

        private IOperand c_crV => new VarnameOperand { Name = "c", Index = "cr,V" };

        private IOperand h_crV => new VarnameOperand { Name = "h", Index = "cr,V" };

        private IOperand s_crN => new VarnameOperand { Name = "s", Index = "cr,N" };

        private IOperand c_crN => new VarnameOperand { Name = "c", Index = "cr,N" };

        private IOperand V_b => new VarnameOperand { Name = "V", Index = "b" };

        private IOperand Psi_sV => new VarnameOperand { Name = Psi, Index = "s,V" };

        private IOperand Psi_coV => new VarnameOperand { Name = Psi, Index = "co,V" };

        private IOperand Psi_cV => new VarnameOperand { Name = Psi, Index = "c,V" };

        private IOperand Psi_hV => new VarnameOperand { Name = Psi, Index = "h,V" };


        private IOperand Psi_cp => new VarnameOperand { Name = Psi, Index = "cp" };

        private IOperand N_pn => new VarnameOperand { Name = "N", Index = "pn" };

        private IOperand N_b => new VarnameOperand { Name = "N", Index = "b" };

        private IOperand Psi_sN => new VarnameOperand { Name = Psi, Index = "s,N" };

        private IOperand Psi_edN => new VarnameOperand { Name = Psi, Index = "ed,N" };

        private IOperand Psi_cN => new VarnameOperand { Name = Psi, Index = "c,N" };

        private IOperand Psi_coN => new VarnameOperand { Name = Psi, Index = "co,N" };

        private IOperand Psi_cpN => new VarnameOperand { Name = Psi, Index = "cp,N" };

        private IOperand k_cp => new VarnameOperand { Name = "k", Index = "cp" };

        /// <summary>
        /// Comparison and equals symbols exposed for building proof lines.
        /// </summary>
        public string LesserThan => "≤";

        public string GreaterThan => "≥";

        public string Equal => "=";

        #endregion

        /// <summary>
        /// Reads services and units first, then builds the helper printers. The proof overview and
        /// the reinforcement printer depend on the current calculation and loading state at this
        /// moment.
        /// </summary>
        internal SpecificPrintingSubjectEOTABase(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions)
            : base(serviceContainer, pageFrame, printOptions)
        {

            _measurementService = serviceContainer.GetService<IMeasurementService>();

            _optionService = serviceContainer.GetService<IOptionService>();


            // Switches the working units to the measurement service's main units, so all later
            // formatting in this class follows the user's unit choice.
            _linearUnit = _measurementService.MainLinearUnit;

            _pointloadUnit = _measurementService.MainPointloadUnit;

            _lineloadUnit = _measurementService.MainLineloadUnit;

            _linearUnitSymbol = $"[{_measurementService.MainLinearUnit.Symbol}]";

            _pointloadUnitSymbol = $"[{_measurementService.MainPointloadUnit.Symbol}]";

            _lineloadUnitSymbol = $"[{_measurementService.MainLineloadUnit.Symbol}]";

            // Uses the default Nm unit, because _pointMomentUnit is not taken from the measurement
            // service above.
            _pointMomentUnitSymbol = $"[{_pointMomentUnit.Symbol}]";

            _varName = serviceContainer.GetService<IVarNameService>();

            // The EOTA proof provider is resolved through a second service lookup on the proof
            // provider service itself.
            var proofProvider = serviceContainer.GetService<IProofProviderService>();
            if (proofProvider != null)
            {
                m_proofProvider = proofProvider.GetService<IProofProviderEota>();
            }

            // Reset binds the load wrapper to the current position's loads before anything is
            // printed.
            Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
            Loads.Reset(Position.Loads);

            if (_calculationService.SelectedRail != null && _calculationService.SelectedBolt != null)
            {
                // Receives m_proofProvider, which may still be null if no proof provider service
                // was found.
                ProofOverview = new PrintingProofOverviewEota(serviceContainer, PageFrame, m_proofProvider);
            }


            // Seismic loading gets the seismic reinforcement printer; every other loading type
            // gets the standard one.
            if (Position.Common.Loading.Loading.Equals(ELoading.Seismic))
            {
                ReinforcementSeismic = new PrintingReinforcementEOTAHZA_eq(pageFrame, serviceContainer);
            }
            else Reinforcement = new PrintingReinforcementEOTA(pageFrame, serviceContainer);

        }

        #region Print Methods

        /// <summary>
        /// Writes the heading and one label/value row per input item, with values aligned at tab
        /// 60. It then prints the graphic, the adjusting zone, any bracket loads and the load
        /// table. The later steps repeat the sequence in printLoads.
        /// </summary>
        public override void printInput(Graphics g, int page)
        {
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(GeneralResource.InputData));

            var sb = string.Empty;

            // The </TAB/60/> markup moves the following text to tab position 60, so every value in
            // this block starts in the same column.
            sb = string.Format("{0}</TAB/{1}/>", ResultResource.AnchorChannel, 60);

            var r = getRail();

            if (r != null)
            {
                sb += $"{r.Name}, {r.Anchors.Count} {ResultResource.Anchor}";
                // The success flag passed with the row lets the frame mark the rail line by its
                // proof result.
                PageFrame.OutTextRowf(g, sb, r.Proof.IsSuccessful);
            }

            // A missing rail counts as a failed channel proof, so the red failure message is also
            // printed when no rail is selected.
            if (r == null || !r.Proof.IsSuccessful)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheChannelIsNotFulfilled}/>", true, Color.Red);
            }

            // Extra rail data appears only for custom rails that have an effective embedment
            // depth.
            if (r != null && r.Properties.hef != null && Position.Rail.IsCustomRail)
            {
                sb = String.Format($"{ResultResource.AdditionalRailData}</TAB/{60}/>", Array.Empty<object>());
                // The ratio divides channel height by embedment depth, both in the linear unit,
                // shown with two decimals. For example, a height of 100 and a depth of 80 print
                // 1.25.
                sb += String.Format($"{ResultResource.AnchoringDepth} {V("h", "ef")} = {r.Properties.hef.ToString(_linearUnit, true)}, {ResultResource.Ratio} {V("h", "ch")}/{V("h", "ef")} = {r.Properties.Hch.get_Value(_linearUnit) / r.Properties.hef[_linearUnit]:F2}", Array.Empty<object>());

                PageFrame.OutTextRowf(g, sb, true);
            }

            sb = String.Format($"{ResultResource.SpecialScrew}</TAB/{60}/>");

            var b = getBolt();

            if (b != null)
            {
                sb += $"{b.Name}";
            }

            // The cast yields null when the total bolt proof is not the EOTA kind. The bolt row is
            // then printed without a success flag or failure message.
            IBoltProofEOTA proof = (_calculationService.BoltProofTotal as IBoltProofTotalEOTA)?.SelectedBoltProof;
            if (proof != null)
            {

                PageFrame.OutTextRowf(g, sb, proof.IsSuccessful);
                if (!proof.IsSuccessful)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, $"  </BOLD/{ResultResource.ProofOfTheBoltIsNotFulfilled}/>", true, Color.Red);
                }
            }
            else
            {
                PageFrame.OutTextRowf(g, sb);
            }


            sb = string.Format("{0}</TAB/{1}/>", GeneralResource.Loading, 60);
            // Performance category is printed only for seismic loading.
            if (Position.Common.Loading.Loading.Equals(ELoading.Seismic))
            {
                sb += $"{getString(Position.Common.Loading.Loading)}, {GeneralResource.PerformanceCategory} {Position.Common.Loading.PerformanceCategory}";
            }
            else
            {
                sb += $"{getString(Position.Common.Loading.Loading)}";
            }

            PageFrame.OutTextRowf(g, sb);


            sb = string.Format("{0}</TAB/{1}/>", ResultResource.ApprovalDesignMethod, 60);


            // The approval reference is chosen by substring of the rail name. The longer substring
            // is tested first, because any name containing it also contains the shorter one and
            // would otherwise match the second branch.
            var ETA = "EN 1992-4 / EOTA TR047 / CEN/TR 17080 - ";
            if (r != null && r.Name.Contains("HZA-PS"))
            {
                ETA += "ETA-17/0728";
            }
            else if (r != null && r.Name.Contains("HZA"))
            {
                ETA += "ETA-20/1081";
            }
            else
            {
                ETA += "ETA-09/0339";
            }

            sb += ETA;


            PageFrame.OutTextRowf(g, sb);


            sb = string.Format("{0}</TAB/{1}/>", ResultResource.AssessmentApproval, 60);



            // Intended-use values not listed here print no assessment row at all.
            switch (Position.Common.Loading.IntendedUse)
            {
                case EIntendedUse.ETA:

                    if (r != null && r.Name.Contains("HZA-PS"))
                    {
                        sb += "ETA-17/0728";
                    }
                    else if (r != null && r.Name.Contains("HZA"))
                    {
                        sb += "ETA-20/1081";
                    }
                    else
                    {
                        sb += "ETA-09/0339";
                    }

                    PageFrame.OutTextRowf(g, sb);

                    break;
                case EIntendedUse.EvaluationReport:

                    sb += "ETA-17/0728";
                    PageFrame.OutTextRowf(g, sb);
                    // In this format string {1} is the tab and {0} the text, so the extra line
                    // starts indented at tab 60 under the previous value.
                    PageFrame.OutTextRowf(g, string.Format("</TAB/{1}/>{0}", ResultResource.EvaluationReportTUKaiserslautern, 60));

                    break;

                case EIntendedUse.ZiE:

                    sb += "ETA-17/0728";
                    PageFrame.OutTextRowf(g, sb);
                    PageFrame.OutTextRowf(g, string.Format("</TAB/{1}/>{0}", ResultResource.ProjectRelatedConstructionTechniquePermitVBGAcc, 60));
                    PageFrame.OutTextRowf(g, string.Format("</TAB/{1}/>{0}", ResultResource._16aNBauOAndProjectRelatedApprovalZiEAcc20NBauO, 60));


                    break;
            }

            // The annular gap row appears only for seismic loading.
            if (Position.Common.Loading.Loading.Equals(ELoading.Seismic))
            {
                sb = string.Format("{0}</TAB/{1}/>", GeneralResource.AnnularGap, 60);
                sb += $"{getString(Position.Common.Loading.ImpactOfAnnularGap)}";

                PageFrame.OutTextRowf(g, sb);
            }

            sb = string.Format("{0}</TAB/{1}/>", ResultResource.ShearForce, 60);
            // Stand-off fixings print the lever arm and the degree of restraint; all other fixings
            // print a single "without lever arm" text.
            if (Position.Bolt.IsStandOffFixing)
            {
                sb += string.Format($"{ResultResource.WithLevelArm} {"l"} = {Position.Bolt.LeverArm.ToString(_linearUnit, true)}, {ResultResource.Restraint} {V(S("a"), "m")} = {Position.Bolt.DegreeOfRestraint}");
            }
            else
            {
                sb += $"{ResultResource.WithoutLevelArm}";
            }

            PageFrame.OutTextRowf(g, sb);

            sb = string.Format("{0}</TAB/{1}/>", GeneralResource.Concrete, 60);
            sb += $"{Position.Material.Concrete}, {getString(Position.Material.CrackedConcrete)}";
            PageFrame.OutTextRowf(g, sb);


            sb = string.Format("{0}</TAB/{1}/>", GeneralResource.Reinforcement, 60);
            sb += $"{getString(Position.Material.EdgeReinforcement)}";
            PageFrame.OutTextRowf(g, sb);


            sb = string.Format("{0}</TAB/{1}/>", ResultResource.EdgeReinforcement, 60);
            // Calculated reinforcement shows the edge failure type. Every other case shows the
            // all-edge failure type instead.
            if (Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CalculatedReinforcement)
            {
                sb += $"{getString(Position.Material.ConcreteEdgeFailureType)}";
            }
            else
            {
                sb += $"{getString(Position.Material.ConcreteAllEdgeFailureType)}";
            }

            PageFrame.OutTextRowf(g, sb);
            
            
            // The 103 percent note appears only when the option service exists and the option is
            // switched on.
            if (_optionService != null && _optionService.OptionsCalculation.MaxStressUtilization103Percent.Value)
            {
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRow(g, GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
            }

            if (Position.Rail.IsCustomRail)
            {
                PageFrame.OutTextRow(false);

                PageFrame.OutTextRowf(g, B(ResultResource.UserDefinedRailValues));

                // An empty base profile name is shown as the "Auto" resource text.
                var baseProfileName = string.IsNullOrEmpty(Position.Rail.CustomRailProperties.BaseProfile) ? ResultResource.Auto : Position.Rail.CustomRailProperties.BaseProfile;

                sb = string.Format("{0}</TAB/{1}/>", ResultResource.BaseProfile, 60);
                sb += $"{baseProfileName}";
                PageFrame.OutTextRowf(g, sb);

                sb = string.Format("{0}</TAB/{1}/>", ResultResource.EffectiveEmbedmentDepth, 60);
                // Embedment depth here uses the rail linear unit, not the main linear unit used
                // elsewhere in this method.
                sb += $"{Position.Rail.CustomRailProperties.hef.ToString(MeasurementService.RailLinearUnit, true)}";
                PageFrame.OutTextRowf(g, sb);

            }


            
            // Calls the base class graphic, because this class overrides printGraphic with an
            // empty body. The graphic therefore comes out only at this point in the input section.
            base.printGraphic(g, page);


            PageFrame.OutTextRow(false);
            Loads.printAdjustingZone(g);

            PageFrame.OutTextRow(false);
            if (Position.Common.BracketType != EFixture.None)
            {
                BracketLoadTable loads = new BracketLoadTable(Position.Brackets, MeasurementService, PageFrame.ClientBound.Width);
                // Requests room for the table rows plus two, so the heading and the bracket table
                // start on the same page.
                CheckPagination(loads.Rows + 2);
                PageFrame.OutTextRowf(g, $"{ResultResource.BracketLoads}:");
                loads.print(PageFrame, g, page);

                // Five rows are reserved so the screw-load heading is not left alone at the bottom
                // of a page before Loads.print.
                CheckPagination(5);
                PageFrame.OutTextRowf(g, $"{ResultResource.BracketLoadsToScrewLoads}:");
            }


            Loads.print(g, page);


        }

        /// <summary>
        /// Empty on purpose, so the page graphic is printed only from printInput through the base
        /// implementation.
        /// </summary>
        public override void printGraphic(Graphics g, int page)
        {

        }

        /// <summary>
        /// Runs in this order: utilisation, proof overview, verifications heading, steel, concrete,
        /// displacements, fatigue and quality marks. Nothing is printed unless both a rail and a
        /// bolt are selected.
        /// </summary>
        public override void printCalculation(Graphics g, int page)
        {
            if (_calculationService?.SelectedRail == null || _calculationService?.SelectedBolt == null)
            {
                return;
            }

            var rail = _calculationService?.SelectedRail;

            PrintUtilization(g);

            PageFrame.OutTextRow(false);

            if (ProofOverview != null)
            {
                // The overview's concrete type decides which Print method runs. A type matching
                // neither check prints nothing.
                if (ProofOverview is PrintingProofOverviewEota)
                    ((PrintingProofOverviewEota)ProofOverview).Print(g);

                if (ProofOverview is PrintingProofOverviewEotaAUS)
                    ((PrintingProofOverviewEotaAUS)ProofOverview).Print(g);

                
            }

            // Starts a new page when fewer than 10 rows remain, so the verifications heading is
            // not stranded at the page end.
            if (PageFrame.RowDistanceToPageEnd() < 10)
            {
                PageFrame.NewPage();
            }
            else
                PageFrame.OutTextRow(false);
          
            PageFrame.OutTextRowf(g, U($"{GeneralResource.Verifications}:"));
            PageFrame.OutTextRow(false);

            PrintSteel(g);

            PrintConcrete(g, page, rail);
            PrintDisplacements(g);


            PrintFatigueLoading(g);

            PrintQualityMarks(g, page, rail);

        }

        /// <summary>
        /// Prints the same load block as the end of printInput: the adjusting zone, the optional
        /// bracket tables and the load table.
        /// </summary>
        protected virtual void printLoads(Graphics g, int page)
        {
            PageFrame.OutTextRow(false);
            Loads.printAdjustingZone(g);

            PageFrame.OutTextRow(false);
            if (Position.Common.BracketType != EFixture.None)
            {
                BracketLoadTable loads = new BracketLoadTable(Position.Brackets, MeasurementService, PageFrame.ClientBound.Width);
                CheckPagination(loads.Rows + 2);
                PageFrame.OutTextRowf(g, $"{ResultResource.BracketLoads}:");
                loads.print(PageFrame, g, page);

                CheckPagination(5);
                PageFrame.OutTextRowf(g, $"{ResultResource.BracketLoadsToScrewLoads}:");
            }


            Loads.print(g, page);
        }



        /// <summary>
        /// Prints a single line with the decisive proof's formatted utilisation and its success
        /// text, or nothing when the provider returns no decisive proof.
        /// </summary>
        protected void PrintUtilization(Graphics g)
        {

            var decisive = m_proofProvider.GetDecisiveProof();
            if (decisive != null)
            {

                var result = decisive.IsSuccessful ? ResultResource.ProofSuccessful : ResultResource.ProofNotSuccessful;

                var utilization = UtilizationFormater.Format(decisive);

                PageFrame.OutTextRowf(g, $"{ResultResource.Utilisation}: {utilization} - {result}");
            }

        }

        /// <summary>
        /// Prints the steel heading, the bolt proofs and the channel proofs. After those it lists
        /// the rail validation messages in red when the validation proof failed.
        /// </summary>
        protected virtual void PrintSteel(Graphics g)
        {

            PageFrame.OutTextRowf(g, U(ResultResource.Steel));
            PageFrame.OutTextRow(false);

            PrintSteelProofs(g);

            PrintChannelProofs(g);

            // The selected rail's proof is read as an EOTA rail proof to reach its validation
            // proof.
            var validationProof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().ValidationProof;
            if (!validationProof.IsSuccessful)
            {
                PageFrame.OutTextRow(false);
                for (int i = 0; i < validationProof.MessageList.Count; i++)
                {
                    PageFrame.OutTextRowf(g, C(validationProof.MessageList[i].Message, "Red"));
                }
            }
        }

        /// <summary>
        /// Prints each concrete failure mode in a fixed order. A pagination check runs before each
        /// section so a section is not split across the page end.
        /// </summary>
        private void PrintConcrete(Graphics g, int page, IRail rail)
        {
            
            // Starts a new page when the remaining rows are at most lines + 1. For example,
            // paginate(7) with 8 rows left starts a new page, and with 9 rows left it does not.
            Action<int> paginate = (int lines) =>
            {
                if (PageFrame.RowDistanceToPageEnd() <= lines + 1)
                    PageFrame.NewPage();
            };

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRow(false);

            paginate(8);
            PageFrame.OutTextRowf(g, U(GeneralResource.Concrete));

            PrintConcreteConeFailure(g);

            paginate(7);
            PrintPulloutFailure(g);

            paginate(7);
            PrintConcreteSplittingFailure(g);

            paginate(7);
            PrintConcreteBlowoutFailure(g);

            paginate(7);
            PrintConcretePryOutFailure(g);

            paginate(7);
            PrintConcreteEdgeFailure(g);

            paginate(7);
            PrintConcreteEdge90Failure(g);

            paginate(7);
            PrintConcreteEdgeFailure_longitudinalLoad(g);

            paginate(7);
            PrintConcreteEdge90Failure_longitudinalLoad(g);

            paginate(7);
            // Must match the constructor's choice, because only the printer for the loading type
            // seen at construction was created.
            if (Position.Common.Loading.Loading.Equals(ELoading.Seismic))
            {
                ReinforcementSeismic.Print(g, page, rail);
            }
            else Reinforcement.Print(g, page, rail);
            
            paginate(7);
            PrintCombinedLoading(g);
        }

        #endregion

        #region additional Methods



        /// <summary>
        /// Reserves eight rows before the bold combined-loading heading, so the heading stays with
        /// the lines that follow it.
        /// </summary>
        private void PrintCombinedHeader(Graphics g)
        {
            PageFrame.OutTextRow(false);

            CheckPagination(8);
            PageFrame.OutTextRowf(g, B($"{ResultResource.CombinedLoading}"));

        }

        /// <summary>
        /// Does nothing when there is no validation proof or its message list is empty. Otherwise
        /// each message is printed as a bold red row.
        /// </summary>
        protected void BoltProfValidatingMessages(Graphics g, IBoltProofEOTA proof)
        {
            if (proof.ValidationProof == null || proof.ValidationProof.MessageList.Count == 0)
            {
                return;
            }

            foreach (var item in proof.ValidationProof.MessageList)
            {
                PageFrame.OutTextRowf(g, $"</BOLD/{item.Message}/>", true, Color.Red);
            }

        }

        #region Steel

        /// <summary>
        /// Expects the total bolt proof to be the EOTA kind, and prints bolt proofs only when a
        /// selected bolt proof exists. Twelve rows are reserved first, then validation messages,
        /// then tension before shear.
        /// </summary>
        protected virtual void PrintSteelProofs(Graphics g)
        {
            var boltProofTotal = _calculationService.BoltProofTotal as IBoltProofTotalEOTA;
            var boltProof = boltProofTotal.SelectedBoltProof;
            if (boltProof != null)
            {
                CheckPagination(12);
                PageFrame.OutTextRowf(g, B(ResultResource.SpecialScrew));
                BoltProfValidatingMessages(g, boltProof);
                PageFrame.OutTextRow(false);

                PrintSteelProofs_TensionLoad(g, boltProofTotal, boltProof);
                PrintSteelProofs_ShearLoad(g, boltProofTotal, boltProof);
            }
            

        }

        /// <summary>
        /// Hooks that derived classes implement to print the bolt shear and tension proofs, the
        /// channel proofs and the anchor-to-channel connection.
        /// </summary>
        protected abstract void PrintSteelProofs_ShearLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof);

        protected abstract void PrintSteelProofs_TensionLoad(Graphics g, IBoltProofTotalEOTA totalProof, IBoltProofEOTA proof);

        protected abstract void PrintChannelProofs(Graphics g);

        protected abstract void PrintAnchor_ConnectionAnchorChannel(Graphics g);

        

        #endregion


        #region FATIGUE

        private void PrintFatigueLoading(Graphics g)
        {
            return;

        }


        #endregion


        #region Displacements

        /// <summary>
        /// Default prints nothing. Derived classes may override it to add a displacement section
        /// after the concrete proofs.
        /// </summary>
        protected virtual void PrintDisplacements(Graphics g)
        {
            return;
        }

        #endregion

        #region Concrete

        #region Common methods

        /// <summary>
        /// Each concrete failure mode is a separate hook, called by PrintConcrete in its fixed
        /// order.
        /// </summary>
        protected abstract void PrintPulloutFailure(Graphics g);

        protected abstract void PrintConcreteBlowoutFailure(Graphics g);

        protected abstract void PrintConcreteConeFailure(Graphics g);

        protected abstract void PrintConcreteSplittingFailure(Graphics g);

        protected abstract void PrintConcretePryOutFailure(Graphics g);

        /// <summary>
        /// The longitudinal-load edge checks print nothing by default. Only derived classes that
        /// override them add these sections.
        /// </summary>
        protected virtual void PrintConcreteEdgeFailure_longitudinalLoad(Graphics g)
        {
            return;
        }


        protected abstract void PrintConcreteEdgeFailure(Graphics g);

        protected virtual void PrintConcreteEdge90Failure_longitudinalLoad(Graphics g)
        {
            return;
        }

        protected abstract void PrintConcreteEdge90Failure(Graphics g);

        protected abstract void PrintCombinedLoading(Graphics g);

        #endregion


        #endregion

        #region Quality mark

        protected override void PrintQualityMarks(Graphics g, int page, IRail rail)
        {
        }


        #endregion

        /// <summary>
        /// Joins the columns with tab markup from the given stops, or from _tabs when none are
        /// given, and then draws a rule under the row. For example, ["a","b","c"] with the default
        /// stops gives "a&lt;/Tab/25/&gt;b&lt;/Tab/45/&gt;c". A null or empty list prints nothing.
        /// </summary>
        protected void PrintDescriptionLine(Graphics g, List<string> descriptionList, double[] tabs = null)
        {


            tabs = tabs ?? _tabs;

            if (descriptionList != null && descriptionList.Count > 0)
            {
                StringBuilder sb = new StringBuilder(descriptionList[0]);

                int n = descriptionList.Count;

                // Column i uses tabs[i - 1], so the list can hold at most tabs.Length + 1 entries.
                for (int i = 1; i < n; i++)
                    sb.Append($"</Tab/{tabs[i - 1]}/>{descriptionList[i]}");


                PageFrame.OutTextRowf(g, sb.ToString());
                PageFrame.LineRow(g);

            }

        }

        /// <summary>
        /// Builds the row the same way as PrintDescriptionLine but draws no rule, so value rows sit
        /// directly under their header.
        /// </summary>
        protected void PrintValueLine(Graphics g, List<string> valueList, double[] tabs = null)
        {

            tabs = tabs ?? _tabs;

            if (valueList != null && valueList.Count > 0)
            {
                StringBuilder sb = new StringBuilder(valueList[0]);

                int n = valueList.Count;

                for (int i = 1; i < n; i++)
                    sb.Append($"</Tab/{tabs[i - 1]}/>{valueList[i]}");

                PageFrame.OutTextRowf(g, sb.ToString());
            }

        }


        #region Printing methods


        /// <summary>
        /// Maps the edge failure type to its report text. Values not listed return an empty string.
        /// </summary>
        protected string getString(EConcreteEdgeFailureType value)
        {
            switch (value)
            {
                case EConcreteEdgeFailureType.CalculatedReinforcement:
                    return GeneralResource.Verification;
                case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    return ResultResource.StraightEdge;
                case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                    return ResultResource.NoEdgeReinforcement;
                case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    return ResultResource.Stirrups;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps the edge reinforcement type to dense or non-dense text. Other values give an empty
        /// string.
        /// </summary>
        protected string getString(EEdgeReinforcementType value)
        {
            switch (value)
            {
                case EEdgeReinforcementType.normal:
                    return ResultResource.NoDenseReinforcement;
                case EEdgeReinforcementType.compact:
                    return ResultResource.DenseReinforcement;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps the loading type to its resource text. Unlisted values print as an empty string.
        /// </summary>
        protected string getString(ELoading value)
        {
            switch (value)
            {
                case ELoading.Static:
                    return GeneralResource.Static;
                case ELoading.Seismic:
                    return GeneralResource.Seismic;
                case ELoading.Accidential:
                    return GeneralResource.Accidential;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps the annular gap flag to "no impact" when false and "with impact" when true.
        /// </summary>
        protected string getString(bool impact)
        {
            if (impact == false)
            {
                return GeneralResource.NoImpact;
            }
            else return GeneralResource.WithImpact;
        }

        /// <summary>
        /// Wraps the text in the colour markup of the format provider, using the colour name given.
        /// </summary>
        protected string C(string v, string c)
        {
            return m_formatProvider.Color(v, c);
        }

        /// <summary>
        /// Formats stress with two decimals and colours it red when it exceeds the limit, black
        /// otherwise. For example, 1.05 against a limit of 1.00 prints "1.05" in red, while exactly
        /// 1.00 stays black.
        /// </summary>
        protected string GetStressText(double stress, double? maxStress = null)
        {
            if (maxStress == null)
            {
                // With no limit passed, the program-wide maximum stress utilisation is used.
                maxStress = ProgramProperties.MaxStressUtilization;
            }

            return C(stress.ToString("0.00"), stress > maxStress.GetValueOrDefault() ? "Red" : "Black");


        }
        #endregion
        #endregion
    }
}
