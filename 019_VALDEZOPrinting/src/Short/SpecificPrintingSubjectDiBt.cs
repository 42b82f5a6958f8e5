/*
 * Prints the input-data part of a short DIBt design report onto a page frame. printInput writes
 * one labelled row after another: the anchor channel, the special screw, the design code, the
 * shear lever-arm setup, concrete and reinforcement, an optional 103% utilization notice, the fire
 * resistance, the base graphic and then the loads. Loads print either through a load table or as
 * single force rows for design or characteristic values. The constructor must run first, because
 * it creates and resets the load table and replaces the default mm and kN units with the
 * measurement service's main units used for every printed value.
 */
using System;
using System.Drawing;
using System.Linq;
using FentaVan.Extensions;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Resources;

namespace VALDEZO.Printing.Short
{
    #region class:SpecificPrintingSubjectDiBt

    /// <summary>
    /// System-spezifische Klasse des Bautechnischen Gutachtens für die Bemessung nach DIBt
    /// </summary>
    internal class SpecificPrintingSubjectDiBt : ASpecificPrintingSubjectBase
    {
        #region fields

        /// <summary>
        /// Looked up in the constructor; it may be null, which is why printInput checks it before
        /// reading the 103% utilization option.
        /// </summary>
        private IOptionService _optionService = null;

        /// <summary>
        /// Default only; the constructor overwrites it with the main linear unit, and it formats
        /// the lever arm.
        /// </summary>
        private MeasurementUnit<Linear> _linearUnit = Linear.mm;

        /// <summary>
        /// Default only; the constructor overwrites it with the main point-load unit, which indexes
        /// and labels every simple load value.
        /// </summary>
        private MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;

        #endregion //fields

        #region Constructors

        public SpecificPrintingSubjectDiBt(IServiceProvider serviceContainer, PageFrame pageFrame, IPrintOption printOptions) :
            base(serviceContainer, pageFrame, printOptions)
        {
            this._optionService = serviceContainer.GetService<IOptionService>();

            // The wrapper is reset with the current loads before its first use so that printInput
            // can print it without further setup.
            this.Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
            this.Loads.Reset(Position.Loads);

            // The main units replace the field defaults, so printed lengths and forces follow the
            // units chosen in the measurement service.
            this._linearUnit = MeasurementService.MainLinearUnit;
            this._pointloadUnit = MeasurementService.MainPointloadUnit;
        }

        #endregion //Constructors

        #region properties

        /// <summary>
        /// Prints the complex load table; printInput reuses the same instance a second time for a
        /// rail pair.
        /// </summary>
        private PrintingLoadTableWrapper Loads { get; set; }

        #endregion //properties

        #region public methods

        public override void printCalculation(Graphics g, int page)
        {
            var rail = this._calculationService?.SelectedRail;
            var bolt = this._calculationService?.SelectedBolt;

            if (rail is null)
                return;
        }

        /// <summary>
        /// Erzeuge den Bericht (1) Eingabedaten
        /// </summary>
        public override void printInput(Graphics g, int page)
        {
            // Supplies the symbol name and index for each simple load key, such as "Loads.Nd", in
            // the load rows below.
            var varNameService = ServiceContainer.GetService<IVarNameService>();

            PageFrame.OutTextRow(false);
            PageFrame.OutTextRowf(g, B(VALDEZO.Printing.Resources.GeneralResource.InputData));
            string rowString = string.Empty;

            #region get rail

            // Each row is a label followed by a tab marker at 40, so the values of all rows start
            // in the same column.
            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.AnchorChannel, 40);
            var rail = this.getRail();

            if (rail != null)
            {
                rowString += string.Format("{0}, {1} {2}", rail.Name, rail.Anchors.Count, ResultResource.Anchor);
                // The proof result is passed along with the row; when the rail is missing, this
                // row is skipped and only the red message below prints.
                PageFrame.OutTextRowf(g, rowString, rail.Proof.IsSuccessful);
            }

            if ((rail == null) || !rail.Proof.IsSuccessful)
            {
                // Writes the bold red notice at the current position of the row, after the channel
                // text when there is a rail.
                PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            #endregion //get rail

            #region get bolt

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.SpecialScrew, 40);
            var bolt = this.getBolt();

            if (bolt != null)
            { rowString += string.Format("{0}", bolt.Name, this.getString(Position.Bolt.StrengthClass)); }

            // The screw's status comes from the selected rail's proof cast to IRailProofDIBt, not
            // from the screw itself; if there is no rail or the cast fails, the row prints without
            // a status.
            var railProof = this._calculationService.SelectedRail != null ? this._calculationService.SelectedRail.Proof as IRailProofDIBt : null;
            if (railProof != null)
            {
                PageFrame.OutTextRowf(g, rowString, railProof.BoltProofTotal.IsSuccessful);

                // The red notice follows the screw row in the same way as the notice for the
                // channel.
                if (!railProof.BoltProofTotal.IsSuccessful)
                {
                    PageFrame.OutTextRowf(g, PageFrame.Current.X, PageFrame.Row,
                    string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
                }
            }
            else
            { PageFrame.OutTextRowf(g, rowString); }

            #endregion //get bolt

            #region get method

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.ApprovalDesignMethod, 40);
            // The design code is looked up by the position's code; if none is found, the row shows
            // only its label.
            var proofCode = ServiceContainer.GetService<IDesignCodeService>()[Position.Common.DesignCode];

            if (proofCode != null)
            {
                rowString += proofCode.Name;
            }

            PageFrame.OutTextRowf(g, rowString);

            #endregion //get method

            rowString = string.Format("{0}</TAB/{1}/>", ResultResource.ShearForce, 40);
            var sh_level_arm = "l";
            var sh_restraint = S("a");
            // Stand-off fixings print the lever arm l in the linear unit and the degree of
            // restraint; any other fixing prints the fixed "without lever arm" text.
            if (Position.Bolt.IsStandOffFixing)
                rowString += string.Format("{0} {1} = {2}, {3} {4} = {5}", ResultResource.WithLevelArm, sh_level_arm, Position.Bolt.LeverArm.ToString(this._linearUnit),
                    ResultResource.Restraint, V(sh_restraint, "m"), Position.Bolt.DegreeOfRestraint);
            else
                rowString += ResultResource.WithoutLevelArm;
            PageFrame.OutTextRowf(g, rowString);

            rowString = string.Format("{0}</TAB/{1}/>", GeneralResource.Concrete, 40);
            rowString += string.Format("{0}, {1}", Position.Material.Concrete, this.getString(Position.Material.CrackedConcrete));
            PageFrame.OutTextRowf(g, rowString);

            rowString = string.Format("{0}</TAB/{1}/>", GeneralResource.Reinforcement, 40);
            rowString += string.Format("{0}", Position.Material.IsReinforcedConcrete ? ResultResource.ConcreteReinforcement : ResultResource.NoConcreteReinforcement);
            PageFrame.OutTextRowf(g, rowString);

            // The notice prints only when an option service exists and its 103% utilization option
            // is set.
            if (this._optionService != null && this._optionService.OptionsCalculation.MaxStressUtilization103Percent.Value)
            {
                PageFrame.OutTextRow(false);
                PageFrame.OutTextRow(g, GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
            }

            // Only R60 and R90 add a fire-resistance row; any other value adds nothing.
            switch (Position.Loads.AdditionalLoadProof)
            {
                case EAdditionalLoadProof.FireExposureR60:
                    PageFrame.OutTextRowf(g, string.Format("{0}{1}", GeneralResource.FireResistance, T("F60", 40)));
                    break;
                case EAdditionalLoadProof.FireExposureR90:
                    PageFrame.OutTextRowf(g, string.Format("{0}{1}", GeneralResource.FireResistance, T("F90", 40)));
                    break;
            }

            // Grafik
            base.printGraphic(g, page);

            // Complex loads go through the table; for a rail pair, the table is switched to pair
            // mode and reset so it rebuilds its rows, then printed a second time.
            if (Position.Loads.LoadInputType == ELoadInputType.Complex)
            {
                this.Loads.print(g, page);

                if (Position.Geometry.RailPairUsed)
                {
                    this.Loads.IsRailPair = true;
                    this.Loads.Reset(Position.Loads);
                    this.Loads.print(g, page);
                }
            }
            else
            {
                PageFrame.OutTextRow(false);

                // Design loads print three rows (two tension forces and one shear force), each as
                // "label symbol = value [unit]", with the value read in the point-load unit, for
                // example in kN.
                if (Position.Loads.LoadType.Equals(ELoadType.design))
                {
                    rowString = string.Format("{0} {1} = ", ResultResource.TensionForce, V(varNameService["Loads.Nd"].Name, varNameService["Loads.Nd"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nd[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    rowString = string.Format("{0} {1} = ", ResultResource.TensionForce, V(varNameService["Loads.Nxd"].Name, varNameService["Loads.Nxd"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nxd[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    rowString = string.Format("{0} {1} = ", ResultResource.ShearForce, V(varNameService["Loads.Vd"].Name, varNameService["Loads.Vd"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Vd[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                }

                // Characteristic loads print six rows from the variable-name service and one
                // delta-N row.
                if (Position.Loads.LoadType.Equals(ELoadType.characteristic))
                {
                    rowString = string.Format("{0} {1} = ", ResultResource.TensionForce, V(varNameService["Loads.Nkg"].Name, varNameService["Loads.Nkg"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nkg[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    rowString = string.Format("{0} {1} = ", ResultResource.TensionForce, V(varNameService["Loads.Nkq"].Name, varNameService["Loads.Nkq"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nkq[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    rowString = string.Format("{0} {1} = ", ResultResource.TensionForce, V(varNameService["Loads.Nxkg"].Name, varNameService["Loads.Nxkg"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nxkg[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    rowString = string.Format("{0} {1} = ", ResultResource.TensionForce, V(varNameService["Loads.Nxkq"].Name, varNameService["Loads.Nxkq"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Nxkq[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    rowString = string.Format("{0} {1} = ", ResultResource.ShearForce, V(varNameService["Loads.Vkg"].Name, varNameService["Loads.Vkg"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Vkg[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    rowString = string.Format("{0} {1} = ", ResultResource.ShearForce, V(varNameService["Loads.Vkq"].Name, varNameService["Loads.Vkq"].Index), 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Vkq[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                    // The delta-N symbol is built locally from S("D") plus "N" instead of coming
                    // from the variable-name service.
                    rowString = string.Format("{0} = ", S("D") + "N", 40);
                    rowString += string.Format("{0} [{1}]", Position.Loads.SimpleLoad.Delta_N[_pointloadUnit], _pointloadUnit.Symbol);
                    PageFrame.OutTextRowf(g, rowString);
                }
            }
        }

        #endregion //public methods

        #region protected methods

        /// <summary>
        /// Maps the concrete edge failure type to its report label; any unlisted value gives an
        /// empty string, so the row shows only its label.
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
        /// Maps the edge reinforcement type to a dense or non-dense reinforcement label; other
        /// values give an empty string.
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
        /// Overridden with an empty body, so this report prints no quality marks.
        /// </summary>
        protected override void PrintQualityMarks(Graphics g, int page, IRail rail)
        {
        }

        #endregion //protected methods
    }

    #endregion //class:SpecificPrintingSubjectDiBt
}
