/*
 * Prints a short ETA report in variant D. The constructor gathers the option service and the ETA
 * proof provider, prepares the load table and the reinforcement printer, and creates the proof
 * overview only when a rail and a bolt are already selected. printInput writes labelled input rows
 * with a fixed design method plus edge reinforcement and edge failure rows, then draws the graphic
 * through the base class and always prints the load table. printCalculation prints the decisive
 * utilization from the proof provider, the optional overview and the edge reinforcement
 * calculation, and returns early without a selected rail and bolt.
 */
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Formulas;
using VALDEZO.Contracts;
using VALDEZO.Printing.Overview;
using VALDEZO.Printing.Resources;
using System;
using System.Drawing;

namespace VALDEZO.Printing.Short
{
    #region class:SpecificPrintingSubjectEotaD

    /// <summary>
    /// Classe pour l'impression du rapport d'évaluation aux spécifications techniques 
    /// pour les chevilles métalliques TR029 -edition 10/2013-, TR030 -edition 10/2013- 
    /// </summary>
    internal class SpecificPrintingSubjectETAD : ASpecificPrintingSubjectBase
    {
        #region fields

        /// <summary>
        /// Set only when a proof provider service is found; PrintUtilization reads its decisive
        /// proof.
        /// </summary>
        private readonly IProofProviderEta m_proofProvider;
        /// <summary>
        /// May be null; printInput checks it before reading the 103% utilization option.
        /// </summary>
        private readonly IOptionService _optionService = null;

        #endregion fields

        #region Constructors

        internal SpecificPrintingSubjectETAD(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions) :
            base(serviceContainer, pageFrame, printOptions)
        {
            this._optionService = serviceContainer.GetService<IOptionService>();
            var proofService = serviceContainer.GetService<IProofProviderService>();
            if (proofService != null)
                this.m_proofProvider = proofService.GetService<IProofProviderEta>();

            // Initialisieren der Lasttablle
            this.Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
            // Reset with the current loads so that printInput can print the table directly.
            this.Loads.Reset(Position.Loads);

            // The overview exists only if a rail and a bolt are selected when the report is built;
            // otherwise it stays null, which printCalculation allows for.
            if (this._calculationService.SelectedRail != null &&
                this._calculationService.SelectedBolt != null)
            {
                var rail = this._calculationService?.SelectedRail;
                var bolt = this._calculationService?.SelectedBolt;
                var proofTotal = this._calculationService?.BoltProofTotal;
                this.ProofOverview = new PrintingProofOverviewEtaD(PageFrame, this.m_proofProvider);
            }

            // Created whatever the selection is, because printCalculation calls it without a null
            // check.
            this.Reinforcement = new PrintingReinforcementETA(pageFrame);
        }

        #endregion Constructors

        #region properties

        private PrintingLoadTableWrapper Loads { get; set; }

        private PrintingReinforcementETA Reinforcement { get; set; }

        private PrintingProofOverviewEtaD ProofOverview { get; set; }

        #endregion properties

        #region public methods

        /// <summary>
        /// Methode pour l'impression des données d'entrée.
        /// </summary>
        public override void printInput(Graphics g, int page)
        {
            PageFrame.OutTextRow(false);
            // Ueberschrift Die Eingabedaten
            PageFrame.OutTextRowf(g, B(GeneralResource.InputData));
            string rowString = string.Empty;

            #region récupérer le profil.

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.AnchorChannel, 40);
            var rail = getRail();

            if (rail != null)
            {
                rowString += string.Format("{0}, {1} {2}", rail.Name, rail.Anchors.Count, ResultResource.Anchor);
                // The proof result goes with the row; with no rail, only the red notice below is
                // written.
                PageFrame.OutTextRowf(g, rowString, rail.Proof.IsSuccessful);
            }

            if ((rail == null) || !rail.Proof.IsSuccessful)
            {
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            #endregion récupérer le profil.

            #region rechercher la cheville. Informations standard.

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.SpecialScrew, 40);
            var bolt = this.getBolt();

            if (bolt != null)
            { rowString += string.Format("{0}", bolt.Name, base.getString(Position.Bolt.StrengthClass)); }

            // The screw's status is the selected bolt proof of the total proof, read only when
            // that total is IBoltProofTotalETAD; otherwise the row prints without a status.
            var boltProofTotal = (this._calculationService.BoltProofTotal as IBoltProofTotalETAD)?.SelectedBoltProof;

            if (boltProofTotal != null)
            {
                PageFrame.OutTextRowf(g, rowString, boltProofTotal.IsSuccessful);

                if (!boltProofTotal.IsSuccessful)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                    string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
                }
            }
            else
            { PageFrame.OutTextRowf(g, rowString); }

            #endregion rechercher la cheville. Informations standard.

            #region afficher la méthode de conception

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.ApprovalDesignMethod, 40);
            // The design method is this fixed text rather than a lookup in the design-code
            // service.
            rowString += "CEN/TS 1992-4";
            PageFrame.OutTextRowf(g, rowString);

            #endregion afficher la méthode de conception

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.ShearForce, 40);
            var sh_level_arm = "l";
            var sh_restraint = S("a");

            // Stand-off fixings show the lever arm in the main linear unit and the degree of
            // restraint; other fixings print the fixed "without lever arm" text.
            if (Position.Bolt.IsStandOffFixing)
                rowString += string.Format("{0} {1} = {2}, {3} {4} = {5}", ResultResource.WithLevelArm, sh_level_arm, Position.Bolt.LeverArm.ToString(MeasurementService.MainLinearUnit, true),
                    ResultResource.Restraint, V(sh_restraint, "m"), Position.Bolt.DegreeOfRestraint);
            else
                rowString += ResultResource.WithoutLevelArm;
            PageFrame.OutTextRowf(g, rowString);

            rowString = string.Format("{0}</TAB/{1}/>", GeneralResource.Concrete, 40);
            // Calls base.getString on purpose, because this class's own overloads cover only the
            // two edge enums.
            rowString += string.Format("{0}, {1}", Position.Material.Concrete, base.getString(Position.Material.CrackedConcrete));
            PageFrame.OutTextRowf(g, rowString);

            rowString = string.Format("{0}</TAB/{1}/>", GeneralResource.Reinforcement, 40);
            // Uses the local overload: normal and compact map to labels, and any other value gives
            // an empty string.
            rowString += string.Format("{0}", this.getString(Position.Material.EdgeReinforcement));
            PageFrame.OutTextRowf(g, rowString);

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.EdgeReinforcement, 40);
            // The edge failure type gets its own row, labelled through the local overload.
            rowString += string.Format("{0}", this.getString(Position.Material.ConcreteEdgeFailureType));
            PageFrame.OutTextRowf(g, rowString);

            // The notice prints only when an option service exists and its 103% option is set.
            if (this._optionService != null && this._optionService.OptionsCalculation.MaxStressUtilization103Percent.Value)
            {
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRow(g, GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
            }

            // Calls the base graphic on purpose, because this class overrides printGraphic with an
            // empty body; calling this.printGraphic would draw nothing.
            base.printGraphic(g, page);

            // Always prints the load table, with no branch for simple loads or rail pairs.
            this.Loads.print(g, page);
        }

        /// <summary>
        /// Left empty, so the graphic appears only through the base call inside printInput and not
        /// as a section of its own.
        /// </summary>
        public override void printGraphic(Graphics g, int page)
        {
        }

        /// <summary>
        /// Methode d'impression du cahier de calcul.
        /// </summary>
        public override void printCalculation(Graphics g, int page)
        {
            if (this._calculationService?.SelectedRail is null ||
                this._calculationService?.SelectedBolt is null)
            { return; }

            this.PrintUtilization(g);

            PageFrame.OutTextRow(false);

            this.ProofOverview?.Print(g);

            // The rail here is read again from the service container rather than from
            // _calculationService.
            var calculationService = ServiceContainer.GetService<ICalculationService>();
            var rail = calculationService?.SelectedRail;

            // Rechenweg Betonkantenbewehrung
            this.Reinforcement.Print(g, page, rail);
        }

        /// <summary>
        /// Prints one summary row, such as "Utilisation: values - successful", built from the
        /// decisive proof; when there is no decisive proof, nothing is printed.
        /// </summary>
        private void PrintUtilization(Graphics g)
        {
            var utilization = this.m_proofProvider.GetDecisiveProof();
            if (utilization != null)
            {
                string isSuccessful = utilization.IsSuccessful
                ? ResultResource.ProofSuccessful
                : ResultResource.ProofNotSuccessful;

                // The utilization values are formatted by UtilizationFormater and placed between
                // the label and the status text.
                string values = UtilizationFormater.Format(utilization);

                PageFrame.OutTextRowf(g, string.Format("{0}: {1} - {2}", ResultResource.Utilisation, values, isSuccessful));
            }
        }

        /// <summary>
        /// Same mapping as in the DIBt report: known edge failure types get a label, and anything
        /// else gives an empty string.
        /// </summary>
        protected string getString(EConcreteEdgeFailureType value)
        {
            switch (value)
            {
                case EConcreteEdgeFailureType.CalculatedReinforcement: return GeneralResource.Verification;
                case EConcreteEdgeFailureType.CrackedConcreteAndReinforcement: return ResultResource.StraightEdge;
                case EConcreteEdgeFailureType.CrackedConcreteWithoutReinforcement: return ResultResource.NoEdgeReinforcement;
                case EConcreteEdgeFailureType.NonCrackedConcreteOrReinforcementWithLittleDistance: return ResultResource.Stirrups;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Maps normal and compact edge reinforcement to their labels; other values give an empty
        /// string.
        /// </summary>
        protected string getString(EEdgeReinforcementType value)
        {
            switch (value)
            {
                case EEdgeReinforcementType.normal: return ResultResource.NoDenseReinforcement;
                case EEdgeReinforcementType.compact: return ResultResource.DenseReinforcement;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Overridden with an empty body, so no quality marks are printed for this report.
        /// </summary>
        protected override void PrintQualityMarks(Graphics g, int page, IRail rail)
        {
        }

        #endregion public methods
    }

    #endregion class:SpecificPrintingSubjectEotaD
}
