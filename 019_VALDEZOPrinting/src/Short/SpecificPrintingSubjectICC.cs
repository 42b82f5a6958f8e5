/*
 * Prints the short-form report sections for an ICC anchor channel design: the input data, the
 * loads and the calculation results. The constructor pulls the option, proof provider and
 * calculation services from the service container. It also builds helper printers for the loads,
 * the proof overview and the reinforcement, and all of them write through the shared PageFrame.
 * printInput writes labelled rows aligned at tab column 40, then the base graphic and the loads.
 * printCalculation writes the utilization, the proof overview and the reinforcement, but only once
 * both a rail and a bolt are selected.
 */
using System;
using System.Drawing;
using FentaVan.Extensions;
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Short
{
    /// <summary>
    /// Report subject whose printInput and printCalculation assemble the pages. Its printGraphic
    /// and PrintQualityMarks overrides are empty, so those base sections are suppressed.
    /// </summary>
    internal class SpecificPrintingSubjectICC : ASpecificPrintingSubjectBase
    {
        #region Fields

        private readonly IProofProviderIcc m_proofProvider;
        private readonly IOptionService _optionService;
        /// <summary>
        /// Starts as millimetres and is replaced in the constructor by the measurement service's
        /// main linear unit. It formats the lever arm in the input section.
        /// </summary>
        protected MeasurementUnit<Linear> _linearUnit = Linear.mm;
        #endregion

        #region Constructors        
        internal SpecificPrintingSubjectICC(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions)
            : base(serviceContainer, pageFrame, printOptions)
        {
            // May be null when the container has no option service; the 103 percent note in
            // printInput checks for that.
            _optionService = serviceContainer.GetService<IOptionService>();
            Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
            // Binds the load table to the current position's loads before anything is printed from
            // it.
            Loads.Reset(Position.Loads);
            var proofProviderService = serviceContainer.GetService<IProofProviderService>();
            // The ICC proof provider is reached through a second service, so it stays null when
            // that outer service is not registered.
            if (proofProviderService != null)
                m_proofProvider = proofProviderService.GetService<IProofProviderIcc>();

            // The proof overview is only built when a rail is selected, which is why
            // printCalculation checks it for null before printing.
            if (_calculationService.SelectedRail != null)
            {
                var boltProofIcc = _calculationService?.SelectedRail;
                var bolt = _calculationService?.SelectedBolt;
                var boltProofTotal = _calculationService?.BoltProofTotal;

                ProofOverview = new VALDEZO.Printing.Overview.PrintingProofOverviewIcc(PageFrame, m_proofProvider);
            }

            Reinforcement = new PrintingReinforcementETA(pageFrame);

            // Replaces the millimetre default, so lengths follow the unit the measurement service
            // reports as main.
            _linearUnit = MeasurementService.MainLinearUnit;
        }
        #endregion
        private PrintingLoadTableWrapper Loads { get; set; }

        private PrintingReinforcementETA Reinforcement { get; set; }

        private VALDEZO.Printing.Overview.PrintingProofOverviewIcc ProofOverview { get; set; }

        #region Methods
        #region Print design method
        protected virtual void printDesignMethod(Graphics g, int tab)
        {
            // The label is followed by a tab marker carrying the column number, so the value after
            // it lines up with the other input rows.
            string S = string.Format("{0}</TAB/{1}/>", ResultResource.DesignMethod, tab);
            S += "ESR - 1008 and ACI 318-14";
            PageFrame.OutTextRowf(g, S);
        }
        #endregion
        #region Print input
        public override void printInput(Graphics g, int page)
        {
            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(GeneralResource.InputData));

            string s = string.Empty;

            s = string.Format("{0}</TAB/{1}/>", ResultResource.AnchorChannel, 40);

            var rail = getRail();
            // The channel row passes the proof result so the row can be marked by status. Without
            // a rail the channel row is not written at all; only the red note below appears.
            if (rail != null)
            {
                s += $"{rail.Name}, {rail.Anchors.Count} {ResultResource.Anchor}";
                PageFrame.OutTextRowf(g, s, rail.Proof.IsSuccessful);
            }
            if (rail == null || !rail.Proof.IsSuccessful)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            s = string.Format("{0}</TAB/{1}/>", ResultResource.SpecialScrew, 40);

            var bolt = getBolt();
            if (bolt != null)
            {
                s += $"{bolt.Name}";
            }
            // The cast gives null when the total is not the ICC variant; the bolt row is then
            // printed without any status or failure note.
            var boltProof = _calculationService.BoltProofTotal as IBoltProofTotalICC;
            var selBoltProof = boltProof?.SelectedBoltProof;

            if (selBoltProof != null)
            {
                PageFrame.OutTextRowf(g, s, selBoltProof.IsSuccessful);
                if (!selBoltProof.IsSuccessful)
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
            }
            else
            {
                PageFrame.OutTextRowf(g, s);
            }

            printDesignMethod(g, 40);

            s = string.Format("{0}</TAB/{1}/>", ResultResource.ShearForce, 40);
            // For a stand-off fixing the row shows the lever arm in the main linear unit and the
            // degree of restraint; otherwise it shows only the without-lever-arm text.
            if (Position.Bolt.IsStandOffFixing)
                s += $"{ResultResource.WithLevelArm} {"l"} = {Position.Bolt.LeverArm.ToString(_linearUnit, true)}, {ResultResource.Restraint} {V(S("a"), "m")} = {Position.Bolt.DegreeOfRestraint}";
            else
                s += ResultResource.WithoutLevelArm;
            PageFrame.OutTextRowf(g, s);

            s = string.Format("{0}</TAB/{1}/>", GeneralResource.Concrete, 40);
            s += $"{ResultResource.NormalWeight}, f´c = {Position.Material.Concrete} {Distributedload.psi.Symbol}, {base.getString(Position.Material.CrackedConcrete)}";
            PageFrame.OutTextRowf(g, s);

            s = string.Format("{0}</TAB/{1}/>", ResultResource.EdgeReinforcement, 40);
            s += $"{getString(Position.Material.ConcreteEdgeFailureType)}";
            PageFrame.OutTextRowf(g, s);

            s = string.Format("{0}</TAB/{1}/>", "Special inspection", 40);
            s += $"{getString(Position.Common.InspectionInterval)}";
            PageFrame.OutTextRowf(g, s);
            // The 103 percent note is written only when the option service exists and the option
            // is switched on.
            if ( _optionService != null)
            {
                if (_optionService.OptionsCalculation.MaxStressUtilization103Percent.Value)
                {
                    PageFrame.OutTextRow(false);
                    PageFrame.OutTextRow(g, GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
                }
            }

            // Custom rails get an extra block. An empty base profile is shown as the Auto text,
            // and hef is formatted in the rail linear unit rather than the main one.
            if (Position.Rail.IsCustomRail)
            {
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRowf(g, B(ResultResource.UserDefinedRailValues));

                string bse = string.IsNullOrEmpty(Position.Rail.CustomRailProperties.BaseProfile) ? ResultResource.Auto : Position.Rail.CustomRailProperties.BaseProfile;
                s = string.Format("{0}</TAB/{1}/>", ResultResource.BaseProfile, 40);
                s += $"{bse}";
                PageFrame.OutTextRowf(g, s);

                s = string.Format("{0}</TAB/{1}/>", ResultResource.EffectiveEmbedmentDepth, 40);
                s += $"{Position.Rail.CustomRailProperties.hef.ToString(MeasurementService.RailLinearUnit, true)}";
                PageFrame.OutTextRowf(g, s);
            }

            // Calls the base graphic explicitly, because this class's own printGraphic override
            // draws nothing. The loads follow the graphic.
            base.printGraphic(g, page);
            printLoads(g, page);
        }
        #endregion
        #region Print graphic
        /// <summary>
        /// Left empty so the graphic is drawn only from printInput, at a fixed point in the input
        /// section.
        /// </summary>
        public override void printGraphic(Graphics g, int page)
        {
        }
        #endregion
        #region Chapter calculation
        public override void printCalculation(Graphics g, int page)
        {
            // Without both a selected rail and a selected bolt, the calculation chapter prints
            // nothing.
            if (_calculationService?.SelectedRail == null ||
                _calculationService?.SelectedBolt == null) return;

            PrintUtilization(g);
            PageFrame.OutTextRow(false);

            if (ProofOverview != null)
                ProofOverview.Print(g);

            // The rail is fetched again from the container; if that lookup yields null, it is
            // still passed on to the reinforcement printer.
            var calculationService = ServiceContainer.GetService<ICalculationService>();
            var rail = calculationService?.SelectedRail;

            Reinforcement.Print(g, page, rail);
        }

        /// <summary>
        /// Writes one line from the decisive proof: the formatted utilization followed by the
        /// successful or not-successful text. Nothing is written when there is no decisive proof.
        /// </summary>
        private void PrintUtilization(Graphics g)
        {
            var proof = m_proofProvider.GetDecisiveProof();

            if (proof != null)
            {
                string successfullCharacter = proof.IsSuccessful ? ResultResource.ProofSuccessful : ResultResource.ProofNotSuccessful;

                string utilization = UtilizationFormater.Format(proof);

                PageFrame.OutTextRowf(g, $"{ResultResource.Utilisation}: {utilization} - {successfullCharacter}");
            }
        }
        #endregion

        #region Implementation


        /// <summary>
        /// Maps the edge failure type to report text; any value outside the four listed cases
        /// prints as an empty string.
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
        /// Maps the reinforcement density to its report text, with unlisted values giving an empty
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
        /// Maps the inspection interval to its label; values other than Periodic and Continuous
        /// give an empty string.
        /// </summary>
        protected string getString(EInspectionInterval value)
        {
            switch (value)
            {
                case EInspectionInterval.Periodic:
                    return $"{ResultResource.Periodic}";
                case EInspectionInterval.Continuous:
                    return $"{ResultResource.Continous}";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Empty override, so no quality marks are printed for this subject.
        /// </summary>
        protected override void PrintQualityMarks(Graphics g, int page, IRail rail)
        {
        }

        /// <summary>
        /// Prints the adjusting zone first. When a bracket type is set, the bracket loads table
        /// follows, then the screw loads table.
        /// </summary>
        protected virtual void printLoads(Graphics g, int page)
        {
            PageFrame.OutTextRow(false);
            Loads.printAdjustingZone(g);

            PageFrame.OutTextRow(false);
            if (Position.Common.BracketType != EFixture.None)
            {
                // The bracket table is sized to the page's client width and formats its values
                // through the measurement service.
                var bracketTable = new BracketLoadTable(Position.Brackets, MeasurementService, PageFrame.ClientBound.Width);
                // Asks for room for the table rows plus the two caption lines written around the
                // table. For example, a five-row table requests seven rows.
                CheckPagination(bracketTable.Rows + 2);

                PageFrame.OutTextRowf(g, $"{ResultResource.BracketLoads}:");
                bracketTable.print(PageFrame, g, page);
                PageFrame.OutTextRowf(g, $"{ResultResource.BracketLoadsToScrewLoads}:");
            }

            // The screw loads table is always printed last, whether or not a bracket table came
            // before it.
            Loads.print(g, page);
        }
        #endregion
        #endregion
    }
}
