/*
 * Builds the printed input and verification pages for an anchor-channel calculation; derived
 * classes supply the individual proof sections. The constructor pulls the measurement, option,
 * variable-name and proof-provider services from the container. It fixes the unit symbols and
 * creates the load table, the proof overview and the reinforcement printer. printInput writes the
 * input data rows, the drawing and the load tables. printCalculation checks that a rail and a bolt
 * are selected, then prints the utilisation, the overview, the steel section and the concrete
 * section. The concrete section calls the abstract failure-mode printers in a fixed order.
 * PrintDescriptionLine and PrintValueLine build tabbed table rows from the shared _tabs stops.
 */
using FentaVan.Extensions;
using FentaVan.Formula;
using FentaVan.Printing;
using SellaVia;
using SellaVia.Math;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;

namespace VALDEZO.Printing.Long
{
    /// <summary>
    /// Abstract base for the printers. PrintSteel and PrintSteelProofs call the abstract steel and
    /// channel hooks, and PrintConcrete calls the concrete failure-mode hooks, each with a
    /// pagination check before it.
    /// </summary>
    internal abstract class SpecificPrintingSubjectEOTAAUSBase : VALDEZO.Printing.ASpecificPrintingSubjectBase
    {
        protected const double tabProofHeader = 10;
        protected const double tabProofDescription = 20;
        protected const double tabEquals = 35;
        protected const double tabProofValue = 40;
        protected readonly float tableRowHeight = 7.5f;

        /// <summary>
        /// Default tab stops for PrintDescriptionLine and PrintValueLine. Item i of a row goes at
        /// stop i-1, so these eight stops allow rows of at most nine items.
        /// </summary>
        protected double[] _tabs = new double[] { 25, 45, 70, 90, 100, 120, 130, 145 };

        /// <summary>
        /// Placeholder until the constructor replaces it with the measurement service's main linear
        /// unit; the point-load and line-load units below are replaced the same way.
        /// </summary>
        protected MeasurementUnit<Linear> _linearUnit = Linear.mm;

        protected MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;

        protected MeasurementUnit<Lineload> _lineloadUnit = Lineload.kN_mm;

        /// <summary>
        /// Unlike the other units, this one is never replaced from the measurement service, so
        /// moments are always printed in this unit.
        /// </summary>
        protected MeasurementUnit<PointMoment> _pointMomentUnit = PointMoment.Nm;

        /// <summary>
        /// Empty until the constructor fills it with the unit symbol in square brackets; the other
        /// symbol fields below are filled the same way.
        /// </summary>
        protected string _linearUnitSymbol = "";

        protected string _pointloadUnitSymbol = "";

        protected string _lineloadUnitSymbol = "";

        protected string _pointMomentUnitSymbol = "";

        protected string _mainPointloadUnitFormat = "0.00";

        protected string _mainPointMomentUnitFormat = "0";

        protected int emptyLinesUnderTheTable = 1;

        /// <summary>
        /// Stays null when the container has no IProofProviderService. PrintUtilization and the
        /// ProofOverview creation both check for that.
        /// </summary>
        private readonly VALDEZO.Contracts.IProofProviderEotaAus m_proofProvider;

        private VALDEZO.Contracts.IOptionService _optionService;

        private VALDEZO.Contracts.IVarNameService _varName;

        /// <summary>
        /// Created and reset once in the constructor; printInput and printLoads both print from it.
        /// </summary>
        private PrintingLoadTableWrapper Loads { get; set; }

        protected PrintingReinforcementEOTAAUS Reinforcement { get; set; }

        /// <summary>
        /// Null unless a rail, a bolt and the proof provider were all present at construction time;
        /// printCalculation skips it when null.
        /// </summary>
        protected VALDEZO.Printing.Overview.PrintingProofOverviewEotaAUS ProofOverview { get; set; }

        private string Phi
        {
            get { return S("#70"); }
        }

        protected string Psi
        {
            get { return S("#89"); }
        }

        private string N_a_ua
        {
            get { return V("N", "a", "ua"); }
        }

        private string V_a_ua
        {
            get { return V("V", "a", "ua"); }
        }

        /// <summary>
        /// Each access builds a new operand object, so callers can change it without affecting
        /// other uses; the operand properties below work the same way.
        /// </summary>
        public IOperand Beta_N { get { return new VarnameOperand() { Name = S("b"), Index = "N" }; } }

        public IOperand Beta_V { get { return new VarnameOperand() { Name = S("b"), Index = "V" }; } }

        public IOperand Beta_NV { get { return new VarnameOperand() { Name = S("b"), Index = "N+V" }; } }

        public IOperand Beta_NM_V { get { return new VarnameOperand() { Name = S("b"), Index = "N,M+V" }; } }

        public IOperand Beta_flex { get { return new VarnameOperand() { Name = S("b"), Index = "flex" }; } }

        public IOperand Beta_flexV { get { return new VarnameOperand() { Name = S("b"), Index = "flex+V" }; } }

        private IOperand s_crV { get { return new VarnameOperand() { Name = "s", Index = "cr,V" }; } }

        private IOperand c_crV { get { return new VarnameOperand() { Name = "c", Index = "cr,V" }; } }

        private IOperand h_crV { get { return new VarnameOperand() { Name = "h", Index = "cr,V" }; } }

        private IOperand s_crN { get { return new VarnameOperand() { Name = "s", Index = "cr,N" }; } }

        private IOperand c_crN { get { return new VarnameOperand() { Name = "c", Index = "cr,N" }; } }

        private IOperand V_b { get { return new VarnameOperand() { Name = "V", Index = "b" }; } }

        /// <summary>
        /// The Psi operands share the name returned by Psi and differ only in their index text.
        /// </summary>
        private IOperand Psi_sV { get { return new VarnameOperand() { Name = Psi, Index = "s,V" }; } }

        private IOperand Psi_coV { get { return new VarnameOperand() { Name = Psi, Index = "co,V" }; } }

        private IOperand Psi_cV { get { return new VarnameOperand() { Name = Psi, Index = "c,V" }; } }

        private IOperand Psi_hV { get { return new VarnameOperand() { Name = Psi, Index = "h,V" }; } }

        private IOperand Psi_cp { get { return new VarnameOperand() { Name = Psi, Index = "cp" }; } }

        private IOperand N_pn { get { return new VarnameOperand() { Name = "N", Index = "pn" }; } }

        private IOperand N_b { get { return new VarnameOperand() { Name = "N", Index = "b" }; } }

        private IOperand Psi_sN { get { return new VarnameOperand() { Name = Psi, Index = "s,N" }; } }

        private IOperand Psi_edN { get { return new VarnameOperand() { Name = Psi, Index = "ed,N" }; } }

        private IOperand Psi_cN { get { return new VarnameOperand() { Name = Psi, Index = "c,N" }; } }

        private IOperand Psi_coN { get { return new VarnameOperand() { Name = Psi, Index = "co,N" }; } }

        private IOperand Psi_cpN { get { return new VarnameOperand() { Name = Psi, Index = "cp,N" }; } }

        private IOperand k_cp { get { return new VarnameOperand() { Name = "k", Index = "cp" }; } }

        /// <summary>
        /// Relation symbols for derived classes to put into the printed proof lines.
        /// </summary>
        public string LesserThan { get { return "≤"; } }

        public string GreaterThan { get { return "≥"; } }

        public string Equal { get { return "="; } }

        /// <summary>
        /// Base construction runs first, so _calculationService, Position and PageFrame are already
        /// set when this body reads them.
        /// </summary>
        internal SpecificPrintingSubjectEOTAAUSBase(IServiceProvider serviceContainer,
            PageFrame pageFrame,
            IPrintOption printOptions) : base(serviceContainer, pageFrame, printOptions)
        {
            _measurementService = serviceContainer.GetService<IMeasurementService>();
            _optionService = serviceContainer.GetService<IOptionService>();

            _linearUnit = _measurementService.MainLinearUnit;
            _pointloadUnit = _measurementService.MainPointloadUnit;
            _lineloadUnit = _measurementService.MainLineloadUnit;

            // Wraps the symbol in brackets for table headers; for example, a linear symbol of "mm"
            // gives "[mm]".
            _linearUnitSymbol = string.Format("[{0}]", _measurementService.MainLinearUnit.Symbol);
            _pointloadUnitSymbol = string.Format("[{0}]", _measurementService.MainPointloadUnit.Symbol);
            _lineloadUnitSymbol = string.Format("[{0}]", _measurementService.MainLineloadUnit.Symbol);
            _pointMomentUnitSymbol = string.Format("[{0}]", _pointMomentUnit.Symbol);

            _varName = serviceContainer.GetService<IVarNameService>();

            // The EOTA proof provider is looked up through a second service, not taken from the
            // container directly.
            var proofPService = serviceContainer.GetService<IProofProviderService>();
            if (proofPService != null)
            {
                m_proofProvider = proofPService.GetService<IProofProviderEotaAus>();
            }

            Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
            // The load table is reset with the current position's loads before any print call uses
            // it.
            Loads.Reset(Position.Loads);

            // The overview needs the proof provider; without one it stays null and is skipped.
            if (_calculationService.SelectedRail != null && _calculationService.SelectedBolt != null && m_proofProvider != null)
            {
                ProofOverview = new VALDEZO.Printing.Overview.PrintingProofOverviewEotaAUS(PageFrame, m_proofProvider);
            }

            // Created last and unconditionally; PrintConcrete prints it between the failure modes
            // and the combined loading.
            Reinforcement = new PrintingReinforcementEOTAAUS(pageFrame, serviceContainer);
        }

        protected abstract void PrintPulloutFailure(Graphics g);

        protected abstract void PrintConcreteConeFailure(Graphics g);

        protected abstract void PrintConcreteBlowoutFailure(Graphics g);

        protected abstract void PrintConcreteSplittingFailure(Graphics g);

        protected abstract void PrintConcretePryOutFailure(Graphics g);

        protected abstract void PrintConcreteEdgeFailure(Graphics g);

        protected abstract void PrintConcreteEdge90Failure(Graphics g);

        protected abstract void PrintCombinedLoading(Graphics g);

        protected abstract void PrintSteelProofs_ShearLoad(Graphics g,
            VALDEZO.Contracts.IBoltProofTotalEOTA totalProof,
            VALDEZO.Contracts.IBoltProofEOTA proof); 

        protected abstract void PrintSteelProofs_TensionLoad(Graphics g,
            VALDEZO.Contracts.IBoltProofTotalEOTA totalProof,
            VALDEZO.Contracts.IBoltProofEOTA proof);

        protected abstract void PrintChannelProofs(Graphics g);

        protected abstract void PrintAnchor_ConnectionAnchorChannel(Graphics g);

        /// <summary>
        /// Each row is a label, then a tab tag to column 60, then the value. The extra bool passed
        /// to OutTextRowf is the proof result for that row.
        /// </summary>
        public override void printInput(Graphics g, int page)
        {
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(GeneralResource.InputData));

            //Channel
            string strT = string.Empty;
            strT = string.Format("{0}</TAB/{1}/>", ResultResource.AnchorChannel, 60);
            var rail = getRail();
            if (rail != null)
            {
                strT += string.Format("{0}, {1} {2}", rail.Name, rail.Anchors.Count, ResultResource.Anchor);
                PageFrame.OutTextRowf(g, strT, rail.Proof.IsSuccessful);
            }

            // The red warning also covers the case where no rail is selected, so the input page
            // always shows it then.
            if (rail == null || !rail.Proof.IsSuccessful)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            // Extra depth data is printed only for a custom rail that has an effective embedment
            // depth.
            if (rail != null && rail.Properties.hef != null && Position.Rail.IsCustomRail == true)
            {
                strT = string.Format(string.Format("{0}</TAB/{1}/>", ResultResource.AdditionalRailData, 60));
                // The ratio divides the two depths, both read in the main linear unit; for
                // example, 150 and 100 print as "1.50".
                strT += string.Format(string.Format("{0} {1} = {2}, {3} {4}/{5} = {6:F2}", ResultResource.AnchoringDepth,
                    V("h", "ef"),
                    rail.Properties.hef.ToString(_linearUnit, true),
                    ResultResource.Ratio,
                    V("h", "ch"),
                    V("h", "ef"),
                    rail.Properties.Hch[_linearUnit] / rail.Properties.hef[_linearUnit]));

                PageFrame.OutTextRowf(g, strT, true);
            }

            //SpecialScrew
            strT = string.Format("{0}</TAB/{1}/>", ResultResource.SpecialScrew, 60);
            var bolt = getBolt();
            if (bolt != null)
            {
                strT += string.Format("{0}", bolt.Name, getString(Position.Bolt.StrengthClass));
            }

            // The cast gives null when the total proof is not the EOTA kind. The row is then
            // printed without a success flag and without the red bolt warning.
            var boltProofEota = (_calculationService.BoltProofTotal as VALDEZO.Contracts.IBoltProofTotalEOTA)?.SelectedBoltProof;

            if (boltProofEota != null)
            {
                PageFrame.OutTextRowf(g, strT, boltProofEota.IsSuccessful);
                if (boltProofEota.IsSuccessful == false)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
                }
            }
            else
            {
                PageFrame.OutTextRowf(g, strT);
            }

            //Assessment design
            strT = string.Format("{0}</TAB/{1}/>", ResultResource.AssessmentDesignmethod, 60);
            string tempStr = "AS 5216 - ";
            // The longer substring is tested first, because any name containing it also contains
            // the shorter one; the final branch covers every other name and a missing rail.
            if (rail != null && rail.Name.Contains("HZA-PS"))
            {
                tempStr += "ETA-17/0728";
            }
            else if (rail != null && rail.Name.Contains("HZA"))
            {
                tempStr += "ETA-20/1081";
            }
            else
            {
                tempStr += "ETA-09/0339";
            }
            strT += tempStr;

            PageFrame.OutTextRowf(g, strT);

            //ShearForce
            strT = string.Format("{0}</TAB/{1}/>", ResultResource.ShearForce, 60);
            // Lever arm and degree of restraint are printed only for a stand-off fixing; otherwise
            // a fixed phrase is printed.
            if (Position.Bolt.IsStandOffFixing == true)
            {
                strT += string.Format("{0} {1} = {2}, {3} {4} = {5}", ResultResource.WithLevelArm, "l", Position.Bolt.LeverArm.ToString(_linearUnit, true),
                    ResultResource.Restraint, V(S("a"), "m"), Position.Bolt.DegreeOfRestraint);
            }
            else
            {
                strT += ResultResource.WithoutLevelArm;
            }

            PageFrame.OutTextRowf(g, strT);

            //Concrete
            strT = string.Format("{0}</TAB/{1}/>", GeneralResource.Concrete, 60);
            strT += "f'</BOT/c/> = " + Position.Material.Concrete + " " + SellaVia.Measurement.Distributedload.MPa.Symbol + ", " + getString(Position.Material.CrackedConcrete);

            PageFrame.OutTextRowf(g, strT);

            //Reinforcement
            strT = string.Format("{0}</TAB/{1}/>", GeneralResource.Reinforcement, 60);
            strT += string.Format("{0}", getString(Position.Material.EdgeReinforcement));

            PageFrame.OutTextRowf(g, strT);

            //EdgeReinforcement
            strT = string.Format("{0}</TAB/{1}/>", ResultResource.EdgeReinforcement, 60);
            // The calculated-reinforcement type prints its own text; any other type prints the
            // text of the all-edges setting instead.
            strT += string.Format("{0}", (Position.Material.ConcreteEdgeFailureType == VALDEZO.Contracts.EConcreteEdgeFailureType.CalculatedReinforcement ? getString(Position.Material.ConcreteEdgeFailureType) : getString(Position.Material.ConcreteAllEdgeFailureType)));

            PageFrame.OutTextRowf(g, strT);

            // The 103% note appears only when the option service exists and the option is switched
            // on.
            if (_optionService != null && _optionService.OptionsCalculation.MaxStressUtilization103Percent.Value == true)
            {
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRow(g, GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
            }

            if (Position.Rail.IsCustomRail == true)
            {
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, B(ResultResource.UserDefinedRailValues));
                // Base profile
                string baseProfile = string.IsNullOrEmpty(Position.Rail.CustomRailProperties.BaseProfile) ?
                    ResultResource.Auto : Position.Rail.CustomRailProperties.BaseProfile;
                strT = string.Format("{0}</TAB/{1}/>", ResultResource.BaseProfile, 60);
                strT += string.Format("{0}", baseProfile);
                PageFrame.OutTextRowf(g, strT);
                // Effective embedment depth
                strT = string.Format("{0}</TAB/{1}/>", ResultResource.EffectiveEmbedmentDepth, 60);
                strT += string.Format("{0}", Position.Rail.CustomRailProperties.hef.ToString(MeasurementService.RailLinearUnit, true));
                PageFrame.OutTextRowf(g, strT);
            }

            // The base implementation is called explicitly, because this class's own printGraphic
            // override prints nothing.
            base.printGraphic(g, page);

            PageFrame.OutTextRow(false);
            Loads.printAdjustingZone(g);

            PageFrame.OutTextRow(false);
            //Brackets
            if (Position.Common.BracketType != EFixture.None)
            {
                BracketLoadTable brackets = new BracketLoadTable(Position.Brackets,
                    MeasurementService,
                    PageFrame.ClientBound.Width);
                // The space check reserves the bracket rows plus two, so the heading and its table
                // start on the same page.
                CheckPagination(brackets.Rows + 2);
                PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoads));
                brackets.print(PageFrame, g, page);

                CheckPagination(5);
                PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoadsToScrewLoads));
            }

            Loads.print(g, page);
        }

        /// <summary>
        /// Overridden with no body, so the drawing is printed only through the explicit base call
        /// inside printInput.
        /// </summary>
        public override void printGraphic(Graphics g, int page)
        {
        }

        public override void printCalculation(Graphics g, int page)
        {
            var rail = _calculationService?.SelectedRail;
            var bolt = _calculationService?.SelectedBolt;
            // Nothing is printed without both a rail and a bolt. PrintSteel reads
            // SelectedRail.Proof directly and relies on this guard.
            if (rail == null || bolt == null)
            {
                return;
            }

            PrintUtilization(g);
            PageFrame.OutTextRow(false);

            if (ProofOverview != null)
            {
                ProofOverview.Print(g);
            }

            // Starts a new page when fewer than 10 rows remain, so the verifications heading does
            // not sit alone at the page end.
            if(PageFrame.RowDistanceToPageEnd() < 10)
            {
                PageFrame.NewPage();
            }
            else
            {
                PageFrame.OutTextRow(false);
            }

            PageFrame.OutTextRowf(g, U(GeneralResource.Verifications + ":"));
            PageFrame.OutTextRow(false);

            // The section order is fixed: steel, then concrete, then fatigue, then quality marks.
            PrintSteel(g);
            PrintConcrete(g, page, rail);
            PrintFatigueLoading(g);
            PrintQualityMarks(g, page, rail);
        }

        /// <summary>
        /// Repeats the load-printing tail of printInput, which does not call it; a change to one
        /// must be made in both.
        /// </summary>
        protected virtual void printLoads(Graphics g, int page)
        {
            PageFrame.OutTextRow(false);
            Loads.printAdjustingZone(g);

            PageFrame.OutTextRow(false);
            //Brackets
            if (Position.Common.BracketType != EFixture.None)
            {
                BracketLoadTable brackets = new BracketLoadTable(Position.Brackets,
                    MeasurementService,
                    PageFrame.ClientBound.Width);
                CheckPagination(brackets.Rows + 2);
                PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoads));
                brackets.print(PageFrame, g, page);

                CheckPagination(5);
                PageFrame.OutTextRowf(g, string.Format("{0}:", ResultResource.BracketLoadsToScrewLoads));
            }

            Loads.print(g, page);
        }

        protected void PrintUtilization(Graphics g)
        {
            // The decisive proof comes from the provider, so no utilisation line is printed when
            // the provider is missing or returns nothing.
            var packer = m_proofProvider?.GetDecisiveProof();

            if (packer != null)
            {
                var success = packer.IsSuccessful ? ResultResource.ProofSuccessful : ResultResource.ProofNotSuccessful;
                var value = UtilizationFormater.Format(packer);
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, string.Format("{0}: {1} - {2}", ResultResource.Utilisation, value, success));
            }
        }

        protected virtual void PrintSteel(Graphics g)
        {
            PageFrame.OutTextRowf(g, U(ResultResource.Steel));
            PageFrame.OutTextRow(false);

            PrintSteelProofs(g);
            PrintChannelProofs(g);

            //Вывод причины выхода из строя
            var ValidationProof = _calculationService.SelectedRail.Proof.getAs<VALDEZO.Contracts.IRailProofEOTA>().ValidationProof;

            if (!ValidationProof.IsSuccessful)
            {
                PageFrame.OutTextRow(false);
                for (int i = 0; i < ValidationProof.MessageList.Count; i++)
                {
                    PageFrame.OutTextRowf(g, C(ValidationProof.MessageList[i].Message, "Red"));
                }
            }
        }

        /// <summary>
        /// The local check breaks the page when the remaining rows are at most lines + 1. For
        /// example, with 8 rows left, checkPagination(7) starts a new page.
        /// </summary>
        private void PrintConcrete(Graphics g, int page, IRail rail)
        {
            Action<int> checkPagination = (lines) =>
            {
                if (PageFrame.RowDistanceToPageEnd() <= lines + 1)
                {
                    PageFrame.NewPage();
                }
            };

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRow(false);
            // The first check reserves one row more than the later ones, because the section
            // heading comes before the first failure mode.
            checkPagination(8);   
            PageFrame.OutTextRowf(g, U(GeneralResource.Concrete));

            PrintConcreteConeFailure(g);

            checkPagination(7);
            PrintPulloutFailure(g);

            checkPagination(7);
            PrintConcreteSplittingFailure(g);

            checkPagination(7);
            PrintConcreteBlowoutFailure(g);

            checkPagination(7);
            PrintConcretePryOutFailure(g);

            checkPagination(7);
            PrintConcreteEdgeFailure(g);

            checkPagination(7);
            PrintConcreteEdge90Failure(g);

            checkPagination(7);
            PrintConcreteEdgeFailure_longitudinalLoad(g);

            checkPagination(7);
            PrintConcreteEdge90Failure_longitudinalLoad(g);

            checkPagination(7);
            Reinforcement.Print(g, page, rail);

            checkPagination(7);
            PrintCombinedLoading(g);
        }

        /// <summary>
        /// Prints a blank row, checks for eight rows of space, then prints the bold
        /// combined-loading heading.
        /// </summary>
        private void PrintCombinedHeader(Graphics g)
        {
            PageFrame.OutTextRow(false);
            CheckPagination(8);
            PageFrame.OutTextRowf(g, B(string.Format("{0}", ResultResource.CombinedLoading)));
        }

        protected void BoltProfValidatingMessages(Graphics g,
            VALDEZO.Contracts.IBoltProofEOTA proof)
        {
            // Does nothing when there is no validation proof or it has no messages; otherwise each
            // message is printed bold and red.
            if (proof.ValidationProof == null ||
                proof.ValidationProof.MessageList.Count == 0)
            {
                return;
            }

            var boltProofMessages = proof.ValidationProof.MessageList;

            foreach (var message in boltProofMessages)
            {
                PageFrame.OutTextRowf(g, string.Format("</BOLD/{0}/>", message.Message), true, Color.Red);
            }
        }

        /// <summary>
        /// The total bolt proof is read through the EOTA type, if it is one; the steel proofs are
        /// printed only when a bolt proof is selected, tension first and then shear.
        /// </summary>
        protected virtual void PrintSteelProofs(Graphics g)
        {
            var boltProofTotalEota = _calculationService.BoltProofTotal as VALDEZO.Contracts.IBoltProofTotalEOTA;

            var proof = boltProofTotalEota?.SelectedBoltProof;

            if (proof != null)
            {
                //Screw
                CheckPagination(12);
                PageFrame.OutTextRowf(g, B(ResultResource.SpecialScrew));

                //Validation messages
                BoltProfValidatingMessages(g, proof);

                PageFrame.OutTextRow(false);
                PrintSteelProofs_TensionLoad(g, boltProofTotalEota, proof);

                PrintSteelProofs_ShearLoad(g,boltProofTotalEota,proof);
            }
        }

        private void PrintSteelProofs_ShearLoad(Graphics g)
        {
        }

        private void PrintFatigueLoading(Graphics g)
        {
        }

        /// <summary>
        /// Virtual with an empty body, so derived classes can override it to add output;
        /// PrintConcrete calls it after the edge-failure printers. The next method works the same
        /// way.
        /// </summary>
        protected virtual void PrintConcreteEdgeFailure_longitudinalLoad(Graphics g)
        {
        }

        protected virtual void PrintConcreteEdge90Failure_longitudinalLoad(Graphics g)
        {
        }

        protected override void PrintQualityMarks(Graphics g, int page, IRail rail)
        {
        }

        /// <summary>
        /// Items are joined with tab tags: the first item has no tag, and item i is placed at
        /// tabs[i-1]. For example, with the default stops, ["a","b","c"] becomes
        /// "a&lt;/Tab/25/&gt;b&lt;/Tab/45/&gt;c".
        /// </summary>
        protected void PrintDescriptionLine(Graphics g,
          List<string> descriptionList,
          double[] tabs = null)
        {
            // A null tabs argument falls back to the shared _tabs. Any array passed in needs at
            // least Count - 1 entries, or indexing it throws.
            tabs = tabs ?? _tabs;

            // A null or empty list prints nothing, not even the underline.
            if (descriptionList != null)
            {
                if (descriptionList.Count > 0)
                {
                    StringBuilder descrLine = new StringBuilder(descriptionList[0]);
                    for (int i = 1; i < descriptionList.Count; i++)
                    {
                        descrLine.Append($@"</Tab/{tabs[i - 1]}/>{descriptionList[i]}");
                    }

                    PageFrame.OutTextRowf(g, descrLine.ToString());
                    // Draws the rule that separates a description row from the value rows that
                    // follow.
                    PageFrame.LineRow(g);
                }
            }
        }

        /// <summary>
        /// Builds the row the same way as PrintDescriptionLine but draws no rule, so several value
        /// rows can follow one header.
        /// </summary>
        protected void PrintValueLine(Graphics g, List<string> valueList, double[] tabs = null)
        {
            tabs = tabs ?? _tabs;
            if (valueList != null)
            {
                if (valueList.Count > 0)
                {
                    StringBuilder valueLine = new StringBuilder(valueList[0]);
                    for (int i = 1; i < valueList.Count; i++)
                    {
                        valueLine.Append($@"</Tab/{tabs[i - 1]}/>{valueList[i]}");
                    }

                    PageFrame.OutTextRowf(g, valueLine.ToString());
                }
            }
        }

        /// <summary>
        /// Maps each edge-failure type to its printed text; any other value gives an empty string.
        /// </summary>
        protected string getString(VALDEZO.Contracts.EConcreteEdgeFailureType value)
        {
            switch (value)
            {
                case VALDEZO.Contracts.EConcreteEdgeFailureType.CalculatedReinforcement:
                    return GeneralResource.Verification;

                case VALDEZO.Contracts.EConcreteEdgeFailureType.CrackedConcreteAndReinforcement:
                    return ResultResource.StraightEdge;

                case VALDEZO.Contracts.EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement:
                    return ResultResource.NoEdgeReinforcement;

                case VALDEZO.Contracts.EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance:
                    return ResultResource.Stirrups;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only the normal and compact reinforcement types have text; any other value prints as an
        /// empty string.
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
        /// Wraps the text in the format provider's colour markup, using the given colour name.
        /// </summary>
        protected string C(string v, string c) => m_formatProvider.Color(v, c);

        /// <summary>
        /// Prints the value with two decimals, in red when it is strictly above the limit and in
        /// black when it is equal or below.
        /// </summary>
        protected string GetStressText(double stress, double? maxStress = null)
        {
            // Without an explicit limit, the program-wide maximum stress utilisation is used.
            if (!maxStress.HasValue)
            {
                maxStress = ProgramProperties.MaxStressUtilization;
            }

            // The colour compares the unrounded value. For example, 1.004 against a limit of 1.0
            // prints "1.00" in red, even though the shown text equals the limit.
            return C(stress.ToString("0.00"), stress > maxStress ? "Red" : "Black");
        }


    }
}
