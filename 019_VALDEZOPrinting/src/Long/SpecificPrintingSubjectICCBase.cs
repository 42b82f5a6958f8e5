/*
 * Builds the common part of ICC design printouts: it reads display units, bracketed unit symbols
 * and number formats from the measurement service, looks up the ICC proof provider, and sets up
 * the load table, reinforcement block, proof overview and table helper. Most of its members are
 * formula operands made from a name and an index, for the proof pages that derive from this class.
 * printInput writes the input-data block row by row with values aligned at tab 40, then draws the
 * graphic and the loads. PrintGraphicSummary writes one row of geometry values whose tab stops
 * move right by 25 for each optional value. The constructor fills the unit fields, so printing
 * depends on it having run first.
 */
using FentaVan.Extensions;
using FentaVan.Formula;
using FentaVan.Printing;
using FentaVan.Printing.Table;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing.Overview;
using VALDEZO.Printing.Resources;
using System;
using System.Drawing;

namespace VALDEZO.Printing.Long
{
    /// <summary>
    /// Base specific printing subject for ICC design printouts.
    /// </summary>
    internal partial class SpecificPrintingSubjectICCBase : ASpecificPrintingSubjectBase
    {
        #region fields
        /// <summary>
        /// Fixed column positions for proof rows (header, description, equals sign, value). They
        /// increase left to right so the columns line up.
        /// </summary>
        protected const double tabProofHeader = 10.0;
        protected const double tabProofDescription = 20.0;
        protected const double tabEquals = 35.0;
        protected const double tabProofValue = 40.0;
        /// <summary>
        /// Row height for tables, kept as float for the drawing API.
        /// </summary>
        protected const float tableRowHeight = 7.5F;

        /// <summary>
        /// Null when the service container has no proof provider service, because the constructor
        /// sets it only inside that null check. Being readonly, it can change only in the
        /// constructor.
        /// </summary>
        protected readonly IProofProviderIcc m_proofProvider;
        protected IOptionService _optionService;
        private IVarNameService _varName;

        protected bool _isCombinedHeader = false;

        /// <summary>
        /// Printing table helper object.
        /// </summary>
        protected readonly PrintTableHelper m_tableHelper;

        /// <summary>
        /// Default tab stops that derived printouts may use or replace.
        /// </summary>
        protected double[] _tabs = new double[] { 25.0, 45.0, 70.0, 90.0, 100.0, 120.0, 130.0, 145.0 };
        /// <summary>
        /// Placeholder unit; the constructor replaces it with the measurement service's main linear
        /// unit. The same holds for the four unit fields that follow.
        /// </summary>
        protected MeasurementUnit<Linear> _linearUnit = Linear.mm;
        protected MeasurementUnit<Pointload> _pointloadUnit = Pointload.kN;
        protected MeasurementUnit<PointMoment> _pointMomentUnit = PointMoment.kNm;
        protected MeasurementUnit<Surface> _surfaceUnit = Surface.mm2;
        protected MeasurementUnit<Lineload> _lineloadUnit = Lineload.kN_mm;
        /// <summary>
        /// Empty until the constructor sets it to the main unit symbol in square brackets, e.g.
        /// "[mm]" for millimetres. The same applies to the other symbol fields.
        /// </summary>
        protected string _linearUnitSymbol = "";
        protected string _pointloadUnitSymbol = "";
        protected string _pointMomentUnitSymbol = "";
        protected string _lineloadUnitSymbol = "";
        protected string _surfaceUnitSymbol = "";
        /// <summary>
        /// Default formats that the constructor replaces with the measurement service's format for
        /// each main unit.
        /// </summary>
        protected string _mainPointloadUnitFormat = "0.00";
        protected string _surfaceUnitFormat = "0.00";

        /// <summary>
        /// Fixed decimal formats for the beta, psi and phi values; psi shows three decimals, the
        /// others two.
        /// </summary>
        protected readonly string m_betaFormatString = "0.00";
        protected readonly string m_psiFormatString = "0.000";
        protected readonly string m_phiFormatString = "0.00";

        #endregion fields

        #region constructor

        /// <summary>
        /// Resolves all services first, because the unit, symbol and format fields below read from
        /// the measurement service.
        /// </summary>
        internal SpecificPrintingSubjectICCBase(IServiceProvider serviceContainer, SellaVia.PageFrame pageFrame, IPrintOption printOptions)
            : base(serviceContainer, pageFrame, printOptions)
        {
            this._measurementService = serviceContainer.GetService<IMeasurementService>();

            _optionService = serviceContainer.GetService<VALDEZO.Contracts.IOptionService>();

            this._linearUnit = this._measurementService.MainLinearUnit;
            this._pointloadUnit = this._measurementService.MainPointloadUnit;
            this._pointMomentUnit = this._measurementService.MainPointMomentUnit;
            this._lineloadUnit = this._measurementService.MainLineloadUnit;
            this._surfaceUnit = this._measurementService.MainSurfaceUnit;

            // Wraps each main unit symbol in brackets for column headers, so a symbol "kN" becomes
            // "[kN]".
            this._linearUnitSymbol = string.Format("[{0}]", this._measurementService.MainLinearUnit.Symbol);
            this._pointloadUnitSymbol = string.Format("[{0}]", this._measurementService.MainPointloadUnit.Symbol);
            this._pointMomentUnitSymbol = string.Format("[{0}]", this._measurementService.MainPointMomentUnit.Symbol);
            this._lineloadUnitSymbol = string.Format("[{0}]", this._measurementService.MainLineloadUnit.Symbol);
            this._surfaceUnitSymbol = string.Format("[{0}]", this._measurementService.MainSurfaceUnit.Symbol);

            // Number formats come from the measurement service's Format for each main unit, so
            // printed precision follows the chosen unit.
            this._mainLinearUnitFormat = this._measurementService.Format(MeasurementService.MainLinearUnit);
            this._mainPointloadUnitFormat = this._measurementService.Format(MeasurementService.MainPointloadUnit);
            this._surfaceUnitFormat = this._measurementService.Format(MeasurementService.MainSurfaceUnit);

            this._varName = serviceContainer.GetService<IVarNameService>();

            // The ICC proof provider is found in two steps: first the proof provider service, then
            // the ICC provider from that service.
            var proofProviderService = serviceContainer.GetService<IProofProviderService>();
            if (proofProviderService != null)
            {
                this.m_proofProvider = proofProviderService.GetService<IProofProviderIcc>();
            }

            // The load table wrapper is created and then reset from the position's loads, so it
            // starts with the current load data.
            this.Loads = new PrintingLoadTableWrapper(serviceContainer, pageFrame);
            this.Loads.Reset(Position.Loads);

            // The proof overview is created only when a rail is selected; otherwise ProofOverview
            // stays null.
            if (_calculationService.SelectedRail != null)
            {
                if (_calculationService != null)
                {
                    var q = _calculationService.SelectedRail;
                }
                if (_calculationService != null)
                {
                    var q = _calculationService.SelectedBolt;
                }
                if (_calculationService != null)
                {
                    var q = _calculationService.BoltProofTotal;
                }
                this.ProofOverview = new PrintingProofOverviewIcc(this.PageFrame, this.m_proofProvider);
            }

            this.Reinforcement = new PrintingReinforcementETA(pageFrame);

            // The table helper gets nine tab stops, 20 apart, from 0 to 160.
            this.m_tableHelper = new PrintTableHelper(PageFrame)
            {
                Tabs = new double[] { 0, 20, 40, 60, 80, 100, 120, 140, 160 }
            };
        }

        #endregion constructor

        #region properties

        protected PrintingLoadTableWrapper Loads { get; set; }

        private PrintingReinforcementETA Reinforcement { get; set; }

        private PrintingProofOverviewIcc ProofOverview { get; set; }

        /// <summary>
        /// An empty dot string for this printout.
        /// </summary>
        public override string Dot => string.Empty;

        /// <summary>
        /// Phi and Psi are the symbol names that the Phi_… and Psi_… operands below build on.
        /// </summary>
        protected string Phi => this.S("#102");

        protected string Psi => this.S("#121");

        /// <summary>
        /// Text labels built with V from a base letter and two index parts, such as "ua,x" for the
        /// x direction.
        /// </summary>
        protected string N_a_ua => this.V("N", "a", "ua");

        protected string V_a_ua => this.V("V", "a", "ua");

        protected string V_a_ua_x => this.V("V", "a", "ua,x");

        protected string V_a_ua_y => this.V("V", "a", "ua,y");

        /// <summary>
        /// Each getter builds a new VarnameOperand on every access, so callers get separate
        /// instances. All beta operands share the name from S("b") and differ only by index, e.g.
        /// "V,y,||" for Beta_V_y90.
        /// </summary>
        public IOperand Beta_N => new VarnameOperand() { Name = S("b"), Index = "N" };

        public IOperand Beta_V => new VarnameOperand() { Name = S("b"), Index = "V" };

        public IOperand Beta_V_y => new VarnameOperand() { Name = S("b"), Index = "V,y" };

        public IOperand Beta_V_y90 => new VarnameOperand() { Name = S("b"), Index = "V,y,||" };

        public IOperand Beta_V_x => new VarnameOperand() { Name = S("b"), Index = "V,x" };

        public IOperand Beta_NV => new VarnameOperand() { Name = S("b"), Index = "N+V" };

        public IOperand Beta_flex => new VarnameOperand() { Name = S("b"), Index = "flex" };

        public IOperand Beta_flexV => new VarnameOperand() { Name = S("b"), Index = "flex+V" };

        public IOperand Beta_M => new VarnameOperand() { Name = S("b"), Index = "M" };

        /// <summary>
        /// Operand with name "s" and index "cr,V". The plain-string operands below follow the same
        /// name-plus-index pattern.
        /// </summary>
        protected IOperand s_crV
        {
            get
            {
                return new VarnameOperand() { Name = "s", Index = "cr,V" };
            }
        }

        protected IOperand c_crV
        {
            get
            {
                return new VarnameOperand() { Name = "c", Index = "cr,V" };
            }
        }

        protected IOperand h_crV
        {
            get
            {
                return new VarnameOperand() { Name = "h", Index = "cr,V" };
            }
        }

        protected IOperand s_crN
        {
            get
            {
                return new VarnameOperand() { Name = "s", Index = "cr,N" };
            }
        }

        protected IOperand s_crNb
        {
            get
            {
                return new VarnameOperand() { Name = "s", Index = "cr,Nb" };
            }
        }

        protected IOperand c_crN
        {
            get
            {
                return new VarnameOperand() { Name = "c", Index = "cr,N" };
            }
        }

        protected IOperand c_crNb
        {
            get
            {
                return new VarnameOperand() { Name = "c", Index = "cr,Nb" };
            }
        }

        protected IOperand V_b
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "b" };
            }
        }

        protected IOperand V_b_y
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "b,y" };
            }
        }

        protected IOperand V_b_x
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "b,x" };
            }
        }

        protected IOperand C_1
        {
            get
            {
                return new VarnameOperand() { Name = "c", Index = "a1" };
            }
        }

        protected IOperand C_2
        {
            get
            {
                return new VarnameOperand() { Name = "c", Index = "a2" };
            }
        }

        /// <summary>
        /// Psi-based operands put the Psi symbol text in the name field and the case in the index,
        /// e.g. "s,V".
        /// </summary>
        protected IOperand Psi_sV
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "s,V" };
            }
        }

        protected IOperand Psi_coV
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "co,V" };
            }
        }

        protected IOperand Psi_cV
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "c,V" };
            }
        }

        /// <summary>
        /// The name here is the literal "ψ" character, not the Psi property, so it does not follow
        /// what S("#121") returns.
        /// </summary>
        protected IOperand Psi_ecV                {
            get
            {
                return new VarnameOperand() { Name = "ψ", Index = "ec,V" };
            }
        }

        protected IOperand Psi_hV
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "h,V" };
            }
        }

        protected IOperand Psi_cp
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "cp" };
            }
        }

        protected IOperand N_pn
        {
            get
            {
                return new VarnameOperand() { Name = "N", Index = "pn" };
            }
        }

        protected IOperand N_p
        {
            get
            {
                return new VarnameOperand() { Name = "N", Index = "p" };
            }
        }

        protected IOperand N_b
        {
            get
            {
                return new VarnameOperand() { Name = "N", Index = "b" };
            }
        }

        protected IOperand N_cb
        {
            get
            {
                return new VarnameOperand() { Name = "N", Index = "cb" };
            }
        }

        protected IOperand N_sb
        {
            get
            {
                return new VarnameOperand() { Name = "N", Index = "sb" };
            }
        }

        /// <summary>
        /// The name is "N" joined with the result of T("0"), giving a name with an extra "0" part
        /// and the index "sb".
        /// </summary>
        protected IOperand N0_sb
        {
            get
            {
                return new VarnameOperand() { Name = "N" + T("0"), Index = "sb" };
            }
        }

        protected IOperand Psi_sN
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "s,N" };
            }
        }

        protected IOperand Psi_sNb
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "s,Nb" };
            }
        }

        protected IOperand Psi_edN
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "ed,N" };
            }
        }

        protected IOperand Psi_gNb
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "g,Nb" };
            }
        }

        protected IOperand Psi_hNb
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "h,Nb" };
            }
        }

        protected IOperand Psi_cNb
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "c,Nb" };
            }
        }

        protected IOperand Psi_edV
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "ed,V" };
            }
        }

        protected IOperand Psi_cN
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "c,N" };
            }
        }

        protected IOperand Psi_coN
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "co,N" };
            }
        }

        protected IOperand Psi_coNb
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "co,Nb" };
            }
        }

        protected IOperand Psi_cpN
        {
            get
            {
                return new VarnameOperand() { Name = Psi, Index = "cp,N" };
            }
        }

        protected IOperand k_cp
        {
            get
            {
                return new VarnameOperand() { Name = "k", Index = "cp" };
            }
        }

        protected IOperand h_ef
        {
            get
            {
                return new VarnameOperand() { Name = "h", Index = "ef" };
            }
        }

        /// <summary>
        /// Both A operands have a leading space in their index strings (" Vco", " Vc"), and it is
        /// printed as part of the index.
        /// </summary>
        protected IOperand A_vCo
        {
            get
            {
                return new VarnameOperand() { Name = "A", Index = " Vco" };
            }
        }

        protected IOperand A_vC
        {
            get
            {
                return new VarnameOperand() { Name = "A", Index = " Vc" };
            }
        }

        protected IOperand V_cp_y
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "cp,y" };
            }
        }

        protected IOperand V_cp_x
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "cp,x" };
            }
        }

        protected IOperand V_cb_y
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "cb,y" };
            }
        }

        protected IOperand V_cb_x
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "cb,x" };
            }
        }

        /// <summary>
        /// "||" at the end of the index marks the parallel variants of the V_cb operands.
        /// </summary>
        protected IOperand V_cb1_y
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "cb,y||" };
            }
        }

        protected IOperand V_cb1_x
        {
            get
            {
                return new VarnameOperand() { Name = "V", Index = "cb,x||" };
            }
        }

        /// <summary>
        /// Phi-based operands join the Phi symbol with "N" or "V" in the name, and put the failure
        /// mode and optional direction in the index, e.g. "cb,y||".
        /// </summary>
        protected IOperand Phi_Nnc
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "N", Index = "nc" };
            }
        }

        protected IOperand Phi_Ncb
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "N", Index = "cb" };
            }
        }

        protected IOperand Phi_Npn
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "N", Index = "pn" };
            }
        }

        protected IOperand Phi_Vnc
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "nc" };
            }
        }

        protected IOperand Phi_Vnc_y
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "nc,y" };
            }
        }

        protected IOperand Phi_Vnc_x
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "nc,x" };
            }
        }

        protected IOperand Phi_Vcb
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cb" };
            }
        }

        protected IOperand Phi_Vcb_y
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cb,y" };
            }
        }

        protected IOperand Phi_Vcb_x
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cb,x" };
            }
        }

        protected IOperand Phi_Vcb90
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cb||" };
            }
        }

        protected IOperand Phi_Vcb90_y
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cb,y||" };
            }
        }

        protected IOperand Phi_Vcb90_x
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cb,x||" };
            }
        }

        protected IOperand Phi_Vcp
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cp" };
            }
        }

        protected IOperand Phi_Vcp_y
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cp,y" };
            }
        }

        protected IOperand Phi_Vcp_x
        {
            get
            {
                return new VarnameOperand() { Name = Phi + "V", Index = "cp,x" };
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Writes the design-method row: the label, a tab marker at the caller's column, then fixed
        /// standard text. printInput passes 40 to match its other rows. It is virtual so derived
        /// printouts can write another method line.
        /// </summary>
        protected virtual void printDesignMethod(Graphics g, int tab)
        {
            var text = string.Format("{0}</TAB/{1}/>", ResultResource.DesignMethod, tab);
            text += "ESR - 1008 and ACI 318-14";
            this.PageFrame.OutTextRowf(g, text);
        }

        /// <summary>
        /// Writes the input-data section in a fixed order: channel, extra rail data, manual hNom,
        /// bolt, design method, seismic or static, shear force, concrete, edge reinforcement,
        /// inspection, options and custom rail values. It then draws the graphic and the load
        /// table. Values are aligned with a &lt;/TAB/40/&gt; marker.
        /// </summary>
        public override void printInput(Graphics g, int page)
        {
            this.PageFrame.OutTextRow(false);
            this.PageFrame.OutTextRowf(g, this.B(GeneralResource.InputData));

            var text = string.Empty;

            // The channel row is written only when a rail exists. Its flag argument is the rail's
            // proof result.
            text = string.Format("{0}</TAB/{1}/>",ResultResource.AnchorChannel,40);
            var rail = getRail();
            if (rail != null)
            {
                text += string.Format("{0}, {1} {2}", rail.Name, rail.Anchors.Count, ResultResource.Anchors);
                this.PageFrame.OutTextRowf(g, text, rail.Proof.IsSuccessful);
            }
            // A red bold "not fulfilled" note is written at the current position both when there
            // is no rail and when the rail proof failed.
            if (rail == null || !rail.Proof.IsSuccessful)
            {
                this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheChannelIsNotFulfilled), true, Color.Red);
            }

            // Prints hef and the ratio hch/hef with two decimals. For example, hch 150 mm and hef
            // 100 mm print "1.50". The row is skipped when the rail or its hef is missing.
            if(rail != null && rail.Properties.hef != null)
            {
                text = string.Format($"{ResultResource.AdditionalRailData}</TAB/{40}/>");
                text += string.Format($"{ResultResource.AnchoringDepth} {V("h","ef")} = {rail.Properties.hef.ToString(_linearUnit, true)}, {ResultResource.Ratio} {V("h", "ch")}/{V("h", "ef")} = {rail.Properties.Hch.Value(_linearUnit)/rail.Properties.hef[_linearUnit]:F2}");
                this.PageFrame.OutTextRowf(g, text, true);
            }

            // When a manual hNom is set, its value goes on its own row at tab 40 with no label.
            if (Position.Rail.IsManualhNom  )
            {
                text = string.Format($"</TAB/{40}/>");
                text += string.Format($"{ V("h","nom")} = {Position.Rail.ManualhNom.ToString(_linearUnit, true)}");
                this.PageFrame.OutTextRowf(g, text, true);
            }


            text = string.Format("{0}</TAB/{1}/>", ResultResource.SpecialScrew,40);
            // When a bolt exists, its row is written only if the bolt proof total casts to
            // IBoltProofTotalICC and has a selected bolt proof. Otherwise no bolt row appears.
            var bolt = getBolt();
            if (bolt != null)
            {
                text += string.Format("{0}", bolt.Name, getString(Position.Bolt.StrengthClass));
                var p = _calculationService.BoltProofTotal as IBoltProofTotalICC;
                if (p != null && p.SelectedBoltProof != null)
                {
                    this.PageFrame.OutTextRowf(g, text, p.SelectedBoltProof.IsSuccessful);
                    // When the bolt proof failed, a red bold note is added at the current position
                    // after the bolt row.
                    if (!p.SelectedBoltProof.IsSuccessful)
                    {
                        this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row, string.Format("  </BOLD/{0}/>", ResultResource.ProofOfTheBoltIsNotFulfilled), true, Color.Red);
                    }
                }
            }
            else
            {
                // With no bolt, the label row is written with a false flag, followed by a red
                // message.
                this.PageFrame.OutTextRowf(g, text, false);
                this.PageFrame.OutTextRowf(g, this.PageFrame.Current.X, this.PageFrame.Row, string.Format("</BOLD/{0}/>", ResultResource.SpecificPrintingSubjectICCBase_printInput_NoChannelBoltWithPredefinedCharacteristicsMaterialLengthAvailable), true, Color.Red);
            }

            this.printDesignMethod(g, 40);


            // Chooses the seismic or static text from the ICC design-code option.
            if (Position.DesignCodeOptions.Icc.IsSeismicDesign)
            {
                this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2}", ResultResource.Design, 40, ResultResource.Seismic));
            }
            else
            {
                this.PageFrame.OutTextRowf(g, string.Format("{0}</TAB/{1}/>{2}", ResultResource.Design, 40, ResultResource.Static));
            }

            text = string.Format("{0}</TAB/{1}/>", ResultResource.ShearForce, 40);
            // For a stand-off fixing, the row shows the lever arm l in the main linear unit and
            // the degree of restraint. Otherwise it shows the text for no lever arm.
            if (Position.Bolt.IsStandOffFixing)
            {
                text += string.Format("{0} {1} = {2}, {3} {4} = {5}", ResultResource.WithLevelArm, "l", Position.Bolt.LeverArm.ToString(_linearUnit, true), ResultResource.Restraint, V(S("a"),"m") ,Position.Bolt.DegreeOfRestraint);
            }
            else
            {
                text += ResultResource.WithoutLevelArm;
            }
            this.PageFrame.OutTextRowf(g, text);


            text = string.Format("{0}</TAB/{1}/>", GeneralResource.Concrete, 40);
            // Any weight other than Normal prints the lightweight label.
            string concreteWeight = Position.Material.ConcreteWeight == EConcreteWeight.Normal ? ResultResource.NormalWeight : ResultResource.LightWeight;
            string concreteLight = string.Empty;
            // Only lightweight concrete sets concreteLight. A subtype outside the three cases
            // leaves it empty, and then no extra row is printed.
            if (Position.Material.ConcreteWeight == EConcreteWeight.Light)
            {
                switch (Position.Material.ConcreteWeightLight)
                {
                    case EConcreteWeightLight.AllLightWeight:
                        concreteLight = ResultResource.AllLightweight;
                        break;
                    case EConcreteWeightLight.SandLightWeight:
                        concreteLight = ResultResource.SandLightweight;
                        break;
                    case EConcreteWeightLight.Userdefined:
                        concreteLight = ResultResource.UserDefined;
                        break;
                }
            }
            // Concrete strength is shown with the psi symbol whatever the main units are. The
            // lambda factor is printed with two decimals, e.g. 0.85.
            text += string.Format("{0}, f´</BOT/c/> = {1} {2}, {3}, {4} {5} = {6}", concreteWeight, Position.Material.Concrete, Distributedload.psi.Symbol, getString(Position.Material.CrackedConcrete), ResultResource.ModificationFactor, V(S("l"), "a"), Position.Material.ModificationFactorLambda.ToString("0.00"));
            this.PageFrame.OutTextRowf(g, text);
            if (!string.IsNullOrEmpty(concreteLight))
            {
                this.PageFrame.OutTextRowf(g, string.Format("</TAB/{0}/>{1}", 40, concreteLight));
            }

            text = string.Format("{0}</TAB/{1}/>", ResultResource.EdgeReinforcement, 40);
            text += string.Format("{0}", getString(Position.Material.ConcreteEdgeFailureType));
            this.PageFrame.OutTextRowf(g, text);

            text = string.Format("{0}</TAB/{1}/>", "Special inspection", 40);
            text += string.Format("{0}", getString (Position.Common.InspectionInterval));
            this.PageFrame.OutTextRowf(g, text);


            // The 103 percent note is printed only when the option service exists and the option
            // is on; a null service skips the check.
            if (_optionService != null && _optionService.OptionsCalculation.MaxStressUtilization103Percent.Value)
            {
                this.PageFrame.OutTextRow(false);
                this.PageFrame.OutTextRow(g, GeneralResource.TheUserAllowsAMaxUtilizationUpTo103);
            }

            // For a custom rail, an empty base profile is printed as the "Auto" text. Its hef uses
            // the rail linear unit, not the main linear unit.
            if (Position.Rail.IsCustomRail)
            {
                this.PageFrame.OutTextRow(false);
                this.PageFrame.OutTextRowf(g, this.B(ResultResource.UserDefinedRailValues));

                string baseProfile = string.IsNullOrEmpty(Position.Rail.CustomRailProperties.BaseProfile) ? ResultResource.Auto : Position.Rail.CustomRailProperties.BaseProfile;

                text = string.Format("{0}</TAB/{1}/>", ResultResource.BaseProfile, 40);
                text += string.Format("{0}", baseProfile);
                this.PageFrame.OutTextRowf(g, text);

                text = string.Format("{0}</TAB/{1}/>", ResultResource.EffectiveEmbedmentDepth, 40);
                text += string.Format("{0}", Position.Rail.CustomRailProperties.hef.ToString(MeasurementService.RailLinearUnit, true));
                this.PageFrame.OutTextRowf(g, text);
            }

            // Calls the base graphic directly because this class's own printGraphic override is
            // empty. The graphic therefore appears inside the input block, before the loads.
            base.printGraphic(g, page);

            printLoads(g, page);
        }

        /// <summary>
        /// Empty override, so the default graphic is not drawn at the usual point. printInput and
        /// printGraphic3D draw it by calling the base version.
        /// </summary>
        public override void printGraphic(Graphics g, int page)
        {

        }

        public virtual void printGraphic3D(Graphics g, int page)
        {
            base.printGraphic(g, page);
        }

        /// <summary>
        /// Always writes h and l. Each enabled optional value (c11, c12, e1, e2, rail pair margin)
        /// is appended at the next tab stop. `tab += deltaTab` is evaluated as a format argument,
        /// so the first optional value lands at 50 and the next at 75. For example, with c12 and e2
        /// on, c12 prints at tab 50 and e2 at 75.
        /// </summary>
        public override void PrintGraphicSummary(Graphics g)
        {
            var deltaTab = 25;
            var tab = deltaTab;
            var unit = MeasurementService.MainLinearUnit;
            var sum = string.Format("h = {0}</TAB/25/>l = {1}", Position.Geometry.ComponentThickness.ToString(unit, _mainLinearUnitFormat, true), Position.Rail.Length.ToString(unit, _mainLinearUnitFormat, true));
            if (Position.Geometry.EdgeC11)
            {
                sum = string.Format("{0}</TAB/{3}/>{1} = {2}", sum, V("Geometry.C11"), Position.Geometry.c11.ToString(unit, _mainLinearUnitFormat, true), tab += deltaTab);
            }
            if (Position.Geometry.EdgeC12)
            {
                sum = string.Format("{0}</TAB/{3}/>{1} = {2}", sum, V("Geometry.C12"), Position.Geometry.c12.ToString(unit, _mainLinearUnitFormat, true), tab += deltaTab);
            }

            if (Position.Geometry.EdgeE1)
            {
                // e1 is shifted by the x position of the first anchor of the selected rail; with
                // no rail or no anchors nothing is added. For example, e1 = 100 mm and anchor x =
                // 25 mm print "125.00 mm" if the format has two decimals.
                var e1 = Position.Geometry.e1[unit];
                e1 += _calculationService.SelectedRail != null && _calculationService.SelectedRail.Anchors.Count > 0 ? _calculationService.SelectedRail.Anchors[0].x.Value(unit) : 0;
                sum = string.Format("{0}</TAB/{3}/>{1} = {2} {4}", sum, V("Geometry.E1"), e1.ToString(_mainLinearUnitFormat), tab += deltaTab, unit.Symbol);
            }
            if (Position.Geometry.EdgeE2)
            {
                var e2 = Position.Geometry.e2[unit];
                e2 += _calculationService.SelectedRail != null && _calculationService.SelectedRail.Anchors.Count > 0 ? _calculationService.SelectedRail.Anchors[0].x.Value(unit) : 0;
                sum = string.Format("{0}</TAB/{3}/>{1} = {2} {4}", sum, V("Geometry.E2"), e2.ToString(_mainLinearUnitFormat), tab += deltaTab, unit.Symbol);
            }
            if (Position.Geometry.RailPairUsed)
            {
                sum = string.Format("{0}</TAB/{3}/>{1} = {2}", sum, V("Geometry.RailPairMargin"), Position.Geometry.RailPairMargin.ToString(unit, _mainLinearUnitFormat, true), tab += deltaTab);
            }
            this.PageFrame.OutTextRowf(g, sum);
            // The back concrete cover is written on its own row after the summary row.
            this.PageFrame.OutTextRowf(g, string.Format("{0} = {1}", V("Geometry.ConcreteCover"), Position.Geometry.ConcreteCoverBack.ToString(unit, _mainLinearUnitFormat, true)));
        }
        #endregion methods
    }
}
