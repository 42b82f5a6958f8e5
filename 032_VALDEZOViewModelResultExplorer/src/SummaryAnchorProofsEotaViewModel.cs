/*
 * Builds the data for a summary view of the EOTA anchor proofs of the rail that is currently
 * selected in the calculation service. On construction it reads the rail linear unit, creates one
 * point collection per failure mode, and fills them in a single pass over the rail's anchors. Each
 * anchor adds a point whose x is its position along the rail and whose y is that proof's
 * utilization, or 0 when the proof is absent, and a final point at the rail length with y 0 ends
 * each series. Label properties pair a proof code with localized text. Status properties look only
 * at the most loaded anchor of the rail's total proof and return the path of an OK, error, warning
 * or empty icon. Point data is computed once in the constructor, while statuses and
 * IsReinforcement are worked out again on every read.
 */
using FentaVan.WPF.Controls;
using SellaVia.Measurement;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Windows;
using System.Windows.Media;
using VALDEZO.Contracts;
using FentaVan.Documents;
using VALDEZO.Services;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// RailLength and Position are not declared in this class and come through ResultViewModelBase.
    /// HeaderText is the override of that base's abstract member.
    /// </summary>
    public class SummaryAnchorProofsEotaViewModel : ResultViewModelBase
    {

        #region Private Properties

        /// <summary>
        /// Tension series for N_sa. It holds one point per anchor, with x in the rail linear unit
        /// and y set to Beta_N_sa, or 0 when the anchor has no N_sa proof, followed by the rail-end
        /// point.
        /// </summary>
        private PointCollection _anchorCollapseData;
        /// <summary>
        /// Tension series for N_sc, filled from Beta_N_sc with 0 for a missing proof.
        /// </summary>
        private PointCollection _steelCollapseData;
        /// <summary>
        /// Shear series for V_sa, filled from Beta_V_sa. It is exposed as
        /// AnchorCollapseVerticalData.
        /// </summary>
        private PointCollection _anchorCollapseVerticalData;
        /// <summary>
        /// Shear series for V_sc, filled from Beta_V_sc. It is exposed as
        /// SteelCollapseVerticalData.
        /// </summary>
        private PointCollection _steelCollapseVerticalData;
        /// <summary>
        /// Series for N_p, filled from Beta_N_p and exposed as ExtractionData.
        /// </summary>
        private PointCollection _extractionData;
        /// <summary>
        /// Series for N_sp. Its y value comes from the nested Nsp.Beta and not from a property on
        /// N_sp itself.
        /// </summary>
        private PointCollection _splittingfailureData;        
        /// <summary>
        /// Series for N_c, filled from Beta_N_c.
        /// </summary>
        private PointCollection _conicalConcreteChamferData;
        /// <summary>
        /// Series for V_cp, filled from Beta_V_cp.
        /// </summary>
        private PointCollection _retralConcreteChamferData;
        /// <summary>
        /// Series for V_c, filled from Beta_V_c.
        /// </summary>
        private PointCollection _concreteChamferData;
        /// <summary>
        /// Series for the Nc,p,sp + Vc,cp interaction. It plots the Beta of the interaction's
        /// Concrete part.
        /// </summary>
        private PointCollection _conicalAndRetralConcreteChamferData;
        private PointCollection _conicalAndNormalConcreteChamferData;
        /// <summary>
        /// Series for the Nsa,c + Vsa,c interaction. It plots the Beta of the interaction's
        /// AnchorRail part.
        /// </summary>
        private PointCollection _connectionAnchorChannelData;
        /// <summary>
        /// Series for V_c_90, whose utilization is read through a property named Beta_V_c.
        /// </summary>
        private PointCollection _concreteEdgeCollapseData;
        private PointCollection _conicalAndConcreteEdgeFailureData;
        /// <summary>
        /// Series for the supplementary reinforcement proof, filled from its Beta.
        /// </summary>
        private PointCollection _reinforcementData;

        /// <summary>
        /// Symbol of the rail linear unit. Every get_Value conversion receives it, so anchor
        /// positions and the rail length come out in the same unit. The x-axis label shows it in
        /// brackets. It stays null when no measurement service is available.
        /// </summary>
        private string _railLinearUnit;

        /// <summary>
        /// Resolved through the application service locator when the field is initialized, which is
        /// before the constructor body runs. GetProofData and every status property reach
        /// SelectedRail through it.
        /// </summary>
        private ICalculationService _calculationService = (ICalculationService)ApplicationServices.getService<ICalculationService>();
        /// <summary>
        /// Used only in the constructor, to read the rail linear unit symbol.
        /// </summary>
        private IMeasurementService _measurementService = (IMeasurementService)ApplicationServices.getService<IMeasurementService>();
        #endregion
        /// <summary>
        /// Series for N_cb. It is a get-only auto-property created by its initializer, so it
        /// already exists when GetProofData appends to it and outside code cannot replace it.
        /// </summary>
        public PointCollection ConcreteBlowoutData { get; }= new PointCollection();
        #region Constructor

        /// <summary>
        /// The order of steps matters here. The unit symbol has to be set first, because
        /// GetProofData converts every x value and RailLength with it. Each collection must also
        /// exist before GetProofData adds points to it.
        /// </summary>
        public SummaryAnchorProofsEotaViewModel()
        {
            // When the service is missing, the symbol keeps its default value of null.
            if (_measurementService != null)
            {
                //Get the unit information
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }

            //Initialize the data
            _anchorCollapseData = new PointCollection();
            _steelCollapseData = new PointCollection();
            _anchorCollapseVerticalData = new PointCollection();
            _steelCollapseVerticalData = new PointCollection();
            _extractionData = new PointCollection();
            _splittingfailureData = new PointCollection();
            _conicalConcreteChamferData = new PointCollection();
            _retralConcreteChamferData = new PointCollection();
            _concreteChamferData = new PointCollection();
            _conicalAndRetralConcreteChamferData = new PointCollection();
            _conicalAndNormalConcreteChamferData = new PointCollection();
            _connectionAnchorChannelData = new PointCollection();
            _concreteEdgeCollapseData = new PointCollection();
            _conicalAndConcreteEdgeFailureData = new PointCollection();
            _reinforcementData = new PointCollection();
            // The five _x series are auto-properties with private setters, so they are created
            // here and not through backing fields.
            Vsa_xData = new PointCollection();
            Vsc_xData = new PointCollection();
            Vc_xData = new PointCollection();
            Vc90_xData = new PointCollection();
            Vcp_xData = new PointCollection();

            //Get the proof data
            GetProofData();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the series in one pass over the selected rail's anchors, in the order the Anchors
        /// collection returns them. No sorting happens here, so points are plotted in that order.
        /// Example: a rail of length 1000 with anchors at 100 and 900, whose Beta_N_sa values are
        /// 0.4 and 0.7, gives AnchorCollapseData = (100, 0.4), (900, 0.7), (1000, 0).
        /// </summary>
        private void GetProofData()
        {

            // With no calculation service, or with a rail that has no anchors, nothing is added:
            // the series stay empty and RailLength keeps its earlier value. Because &&
            // short-circuits, SelectedRail is never read when the service is null.
            if (_calculationService != null && _calculationService.SelectedRail.Anchors.Count > 0)
            {
                //Save the length of the rail
                RailLength = _calculationService.SelectedRail.Properties.Length.get_Value(_railLinearUnit);
                //Go through all proofs
                foreach (IAnchor anchor in _calculationService.SelectedRail.Anchors)
                {
                    // The direct cast requires every anchor's Proof to implement IAnchorProofEOTA.
                    // Any other proof type throws InvalidCastException, and that failure
                    // propagates out of the constructor. MaxProofs supplies the per-mode proof
                    // objects read below.
                    IAnchorMaxProofsEOTA proofs;
                    proofs = ((IAnchorProofEOTA)anchor.Proof).MaxProofs;
                    

                    #region Failure Modes of anchor
                    // Each line in this block adds exactly one point per anchor. A missing proof
                    // is plotted as 0 and not skipped, so every series filled here keeps the same
                    // x positions as the others.
                    _anchorCollapseData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.N_sa == null ? 0 : proofs.N_sa.Beta_N_sa));
                    _steelCollapseData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.N_sc == null ? 0 : proofs.N_sc.Beta_N_sc));
                    _anchorCollapseVerticalData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.V_sa == null ? 0 : proofs.V_sa.Beta_V_sa));
                    _steelCollapseVerticalData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.V_sc == null ? 0 : proofs.V_sc.Beta_V_sc));
                    _extractionData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.N_p == null ? 0 : proofs.N_p.Beta_N_p));
                    // Only N_sp is null-checked. A non-null N_sp must carry a non-null Nsp for its
                    // Beta to be read.
                    _splittingfailureData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.N_sp == null ? 0 : proofs.N_sp.Nsp.Beta));
                    // The null-conditional operators check both N_cb and its nested Ncb, and ??
                    // supplies 0 when either one is missing.
                    ConcreteBlowoutData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.N_cb?.Ncb?.Beta ?? 0));
                    _conicalConcreteChamferData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.N_c == null ? 0 : proofs.N_c.Beta_N_c));
                    _retralConcreteChamferData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.V_cp == null ? 0 : proofs.V_cp.Beta_V_cp));
                    _concreteChamferData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.V_c == null ? 0 : proofs.V_c.Beta_V_c));
                    // Interaction proofs are plotted through a part: here the Concrete part's
                    // Beta.
                    _conicalAndRetralConcreteChamferData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.Nc_p_sp_Vc_cp_Interaction == null ? 0 : proofs.Nc_p_sp_Vc_cp_Interaction.Concrete.Beta));
                    // This interaction is plotted through the Beta of its AnchorRail part.
                    _connectionAnchorChannelData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.Nsac_Vsac_Interaction == null ? 0 : proofs.Nsac_Vsac_Interaction.AnchorRail.Beta));
                    // V_c_90 exposes its utilization under the same property name, Beta_V_c, that
                    // V_c uses.
                    _concreteEdgeCollapseData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.V_c_90 == null ? 0 : proofs.V_c_90.Beta_V_c));
                    _reinforcementData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.SupplementaryReinforcement == null ? 0 : proofs.SupplementaryReinforcement.Beta));
                    // The _x proofs expose their utilization through a plain Beta property.
                    Vsa_xData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.Vsa_x == null ? 0 : proofs.Vsa_x.Beta));
                    Vsc_xData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.Vsc_x == null ? 0 : proofs.Vsc_x.Beta));
                    Vc_xData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.Vc_x == null ? 0 : proofs.Vc_x.Beta));
                    Vc90_xData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.Vc90_x == null ? 0 : proofs.Vc90_x.Beta));
                    Vcp_xData.Add(new Point(anchor.x.get_Value(_railLinearUnit), proofs.Vcp_x == null ? 0 : proofs.Vcp_x.Beta));

                    #endregion
                }


                //Add end point to graph
                _anchorCollapseData.Add(new Point(RailLength, 0));
                // The series listed here each get a closing point at (RailLength, 0). Because this
                // runs after the loop, it is always the last point, and the plotted line drops
                // back to zero at the rail end.
                _steelCollapseData.Add(new Point(RailLength, 0));
                _anchorCollapseVerticalData.Add(new Point(RailLength, 0));
                _steelCollapseVerticalData.Add(new Point(RailLength, 0));
                _extractionData.Add(new Point(RailLength, 0));
                _splittingfailureData.Add(new Point(RailLength, 0));
                _conicalConcreteChamferData.Add(new Point(RailLength, 0));
                _retralConcreteChamferData.Add(new Point(RailLength, 0));
                _concreteChamferData.Add(new Point(RailLength, 0));
                _conicalAndRetralConcreteChamferData.Add(new Point(RailLength, 0));
                _conicalAndNormalConcreteChamferData.Add(new Point(RailLength, 0));
                _connectionAnchorChannelData.Add(new Point(RailLength, 0));
                _concreteEdgeCollapseData.Add(new Point(RailLength, 0));
                _conicalAndConcreteEdgeFailureData.Add(new Point(RailLength, 0));
                _reinforcementData.Add(new Point(RailLength, 0));
                Vsa_xData.Add(new Point(RailLength, 0));
                Vsc_xData.Add(new Point(RailLength, 0));
                Vc_xData.Add(new Point(RailLength, 0));
                Vc90_xData.Add(new Point(RailLength, 0));
                Vcp_xData.Add(new Point(RailLength, 0));
            }

        }

        /// <summary>
        /// The comparison is strict, so a beta equal to ProgramProperties.MaxStressUtilization
        /// counts as failing. If the limit were 1.0, a beta of 0.99 would pass and a beta of 1.0
        /// would not.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }

        #endregion

        #region Implementation of declare abstract properties

        /// <summary>
        /// Header of this result page, taken from the localized resources.
        /// </summary>
        public override string HeaderText => GeneralResource.ResultOverviewForAnchorProofs;

        /// <summary>
        /// Legend labels combine a fixed proof code, a localized failure name and a trailing colon.
        /// For example, this one is "N_sa - ", then the AnchorFailure text, then ":". Several
        /// labels share one resource: V_c, Vc_x, V_c90 and Vc90_x all use ConcreteEdgeFailure, so
        /// only the code tells them apart.
        /// </summary>
        public string AnchorCollapseDescription => "N_sa - " + GeneralResource.AnchorFailure + ":";
        public string SteelCollapseDescription =>"N_sc - " + GeneralResource.SteelFailure + ":";
        public string ExtractionDescription => "N_p - " + GeneralResource.PullOutFailure + ":";
        public string SplittingfailureDescription => "N_sp - " + GeneralResource.SplittingFailure + ":";
        public string ConcreteBlowoutFailureDescription => "N_cb - " + GeneralResource.BlowoutFailure + ":";
        public string ConicalConcreteChamferDescription => "N_c - " + GeneralResource.ConcreteConeFailure + ":";
        public string RetralConcreteChamferDescription => "V_cp - " + GeneralResource.PryOutFailure + ":";
        public string Vcp_xDescription => "Vcp_x - " + GeneralResource.PryOutFailure + ":";
        public string AnchorCollapseVerticalDescription => "V_sa - " + GeneralResource.AnchorFailure + ":";
        public string Vsa_xDescription => "Vsa_x - " + GeneralResource.AnchorFailure + ":";
        public string SteelCollapseVerticalDescription => "V_sc - " + GeneralResource.SteelFailure + ":";
        public string Vsc_xDescription => "Vsc_x - " + GeneralResource.SteelFailure + ":";
        public string ConcreteChamferDescription => "V_c - " + GeneralResource.ConcreteEdgeFailure + ":";
        public string Vc_xDescription => "Vc_x - " + GeneralResource.ConcreteEdgeFailure + ":";
        public string ConcreteEdgeCollapseDescription => "V_c90 - " + GeneralResource.ConcreteEdgeFailure + ":";
        public string Vc90_xDescription => "Vc90_x - " + GeneralResource.ConcreteEdgeFailure + ":";
        /// <summary>
        /// Interaction labels are built with string interpolation, and some chain several
        /// resources, such as the cone and edge failure names plus the Combinated text.
        /// </summary>
        public string ConicalAndRetralConcreteChamferDescription => $"Nc,p,sp + Vc,cp - {GeneralResource.Interaction}:";
        public string ConicalAndNormalConcreteChamferDescription => $" Nc + Vc - {GeneralResource.Interaction} {GeneralResource.ConcreteConeFailure} - {GeneralResource.ConcreteEdgeFailure} ({GeneralResource.Combinated}):";
        public string ConnectionAnchorChannelDescription => $"Nsa,c + Vsa,c - {GeneralResource.Interaction} {GeneralResource.ConnectionRailAnchor}:";
        public string ConicalAndConcreteEdgeFailureDescription => $"Nc + V_c90 - {GeneralResource.Interaction} {GeneralResource.ConcreteConeFailure} - {GeneralResource.ConcreteEdgeFailure} ({GeneralResource.Combinated}):";
        /// <summary>
        /// This is the only label with no proof code, just the localized text and a colon.
        /// </summary>
        public string ReinforcementDescription => GeneralResource.SupplementaryReinforcement + ":";
        /// <summary>
        /// Puts the unit symbol that all x values use in brackets after the rail length text.
        /// </summary>
        public string XAxisDescription => $"{GeneralResource.RailLength} [{_railLinearUnit}]";
        /// <summary>
        /// The y axis shows utilization, the beta values plotted for each anchor.
        /// </summary>
        public string YAxisDescription => GeneralResource.utilization;

        #endregion

        #region Properties

        #region Status
        /// <summary>
        /// Each status property follows one pattern. It looks up one proof on the rail's most
        /// loaded anchor through getAs&lt;IRailProofEOTA&gt;().AnchorProofTotal.MaxLoadedAnchor. If
        /// that entry is null, it returns the Empty image; otherwise it casts the entry's Proof to
        /// IAnchorProofEOTA and passes a beta to ProofIsSuccesfull to choose OK or error. Nothing
        /// is cached, so each read walks the chain again.
        /// </summary>
        public ProofStatus SteelCollapseStatus
        {
            get
            {
                // A null entry gives the Empty image, and no comparison is made.
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_sc == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    // The `as` cast gives null for a proof that is not an IAnchorProofEOTA. The
                    // beta is then read from that proof's MaxProofs.
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_sc.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_sc.Beta_N_sc) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for N_sa, decided by Beta_N_sa of the most loaded anchor.
        /// </summary>
        public ProofStatus AnchorCollapseStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_sa == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_sa.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_sa.Beta_N_sa) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for V_sa, decided by Beta_V_sa.
        /// </summary>
        public ProofStatus AnchorCollapseVerticalStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_sa == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_sa.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_sa.Beta_V_sa) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
        /// <summary>
        /// Status for Vsa_x. Like the other _x statuses, it compares the proof's plain Beta.
        /// </summary>
        public ProofStatus Vsa_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vsa_x == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vsa_x.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vsa_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for V_sc, decided by Beta_V_sc.
        /// </summary>
        public ProofStatus SteelCollapseVerticalStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_sc == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_sc.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_sc.Beta_V_sc) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for Vsc_x, decided by its Beta.
        /// </summary>
        public ProofStatus Vsc_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vsc_x == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vsc_x.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vsc_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        public ProofStatus ExtractionStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_cp == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_cp.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_p.Beta_N_p) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
        public ProofStatus SplittingfailureStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_sp == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_sp.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_sp.Beta_N_p) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
        /// <summary>
        /// Status for N_cb. It compares the nested Ncb.Beta, the same value that
        /// ConcreteBlowoutData plots.
        /// </summary>
        public ProofStatus ConcreteBlowoutFailureStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_cb == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_cb.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_cb.Ncb.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
        /// <summary>
        /// Status for N_c, decided by Beta_N_c.
        /// </summary>
        public ProofStatus ConicalConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_c == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.N_c.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_c.Beta_N_c) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for V_cp, decided by Beta_V_cp.
        /// </summary>
        public ProofStatus RetralConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_cp == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_cp.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_cp.Beta_V_cp) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
        /// <summary>
        /// Status for Vcp_x, decided by its Beta.
        /// </summary>
        public ProofStatus Vcp_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vcp_x == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vcp_x.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vcp_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
        /// <summary>
        /// This status has three outcomes. It shows OK when Beta_V_c passes. When the proof fails,
        /// it shows a warning if IsReinforcement is true and an error otherwise.
        /// </summary>
        public ProofStatus ConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_c == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_c.Proof as IAnchorProofEOTA;
                    // The failure icon is chosen before the comparison, so IsReinforcement, and
                    // through it Position.Material, is read even when the proof passes.
                    string image = IsReinforcement ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";

                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_c.Beta_V_c) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : image
                    };
                }
            }
        }

        /// <summary>
        /// Status for Vc_x, decided by its Beta.
        /// </summary>
        public ProofStatus Vc_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vc_x == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vc_x.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vc_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for the Nc,p,sp + Vc,cp interaction. It compares the Beta of the interaction
        /// proof on the most loaded anchor.
        /// </summary>
        public ProofStatus ConicalAndRetralConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Nc_p_sp_Vc_cp_Interaction.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.Nc_p_sp_Vc_cp_Interaction.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for V_c_90, which is again read through Beta_V_c.
        /// </summary>
        public ProofStatus ConcreteEdgeCollapseStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_c_90 == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.V_c_90.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_c_90.Beta_V_c) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for Vc90_x, decided by its Beta.
        /// </summary>
        public ProofStatus Vc90_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vc90_x == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Vc90_x.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vc90_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        /// <summary>
        /// Status for the Nsa,c + Vsa,c interaction.
        /// </summary>
        public ProofStatus ConnectionAnchorChannelStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Nsac_Vsac_Interaction == null)
                {
                    return new ProofStatus()
                    {
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png"
                    };
                }
                else
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().AnchorProofTotal.MaxLoadedAnchor.Nsac_Vsac_Interaction.Proof as IAnchorProofEOTA;
                    return new ProofStatus()
                    {
                        ImageSource = proof.MaxProofs.Nsac_Vsac_Interaction.Beta < ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
        #endregion
        #region Data
        /// <summary>
        /// Graph source for N_sa. The setter only swaps the reference. Nothing here reruns
        /// GetProofData or signals the change, so a replacement collection has to arrive already
        /// filled.
        /// </summary>
        public PointCollection AnchorCollapseData
        {
            get
            {
                return _anchorCollapseData;
            }

            set
            {
                _anchorCollapseData = value;
            }
        }
        
        /// <summary>
        /// Graph source for N_sc, with the same plain get and set.
        /// </summary>
        public PointCollection SteelCollapseData
        {
            get
            {
                return _steelCollapseData;
            }

            set
            {
                _steelCollapseData = value;
            }
        }

        /// <summary>
        /// Graph source for V_sa.
        /// </summary>
        public PointCollection AnchorCollapseVerticalData
        {
            get
            {
                return _anchorCollapseVerticalData;
            }

            set
            {
                _anchorCollapseVerticalData = value;
            }
        }

        /// <summary>
        /// Graph source for V_sc.
        /// </summary>
        public PointCollection SteelCollapseVerticalData
        {
            get
            {
                return _steelCollapseVerticalData;
            }

            set
            {
                _steelCollapseVerticalData = value;
            }
        }

        
        /// <summary>
        /// Graph source for N_p.
        /// </summary>
        public PointCollection ExtractionData
        {
            get
            {
                return _extractionData;
            }

            set
            {
                _extractionData = value;
            }
        }
        /// <summary>
        /// Graph source for N_sp, holding Nsp.Beta values.
        /// </summary>
        public PointCollection SplittingfailureData
        {
            get
            {
                return _splittingfailureData;
            }

            set
            {
                _splittingfailureData = value;
            }
        }
        
        
        /// <summary>
        /// Graph source for N_c.
        /// </summary>
        public PointCollection ConicalConcreteChamferData
        {
            get
            {
                return _conicalConcreteChamferData;
            }

            set
            {
                _conicalConcreteChamferData = value;
            }
        }

        /// <summary>
        /// Graph source for V_cp.
        /// </summary>
        public PointCollection RetralConcreteChamferData
        {
            get
            {
                return _retralConcreteChamferData;
            }

            set
            {
                _retralConcreteChamferData = value;
            }
        }

        /// <summary>
        /// Graph source for V_c.
        /// </summary>
        public PointCollection ConcreteChamferData
        {
            get
            {
                return _concreteChamferData;
            }

            set
            {
                _concreteChamferData = value;
            }
        }

        /// <summary>
        /// Graph source for the Nc,p,sp + Vc,cp interaction.
        /// </summary>
        public PointCollection ConicalAndRetralConcreteChamferData
        {
            get
            {
                return _conicalAndRetralConcreteChamferData;
            }

            set
            {
                _conicalAndRetralConcreteChamferData = value;
            }
        }

        /// <summary>
        /// Graph source paired with ConicalAndNormalConcreteChamferDescription.
        /// </summary>
        public PointCollection ConicalAndNormalConcreteChamferData
        {
            get
            {
                return _conicalAndNormalConcreteChamferData;
            }

            set
            {
                _conicalAndNormalConcreteChamferData = value;
            }
        }

        /// <summary>
        /// Graph source for the Nsa,c + Vsa,c interaction.
        /// </summary>
        public PointCollection ConnectionAnchorChannelData
        {
            get
            {
                return _connectionAnchorChannelData;
            }

            set
            {
                _connectionAnchorChannelData = value;
            }
        }

        /// <summary>
        /// Graph source for V_c_90.
        /// </summary>
        public PointCollection ConcreteEdgeCollapseData
        {
            get
            {
                return _concreteEdgeCollapseData;
            }

            set
            {
                _concreteEdgeCollapseData = value;
            }
        }

        
        /// <summary>
        /// Graph source for supplementary reinforcement.
        /// </summary>
        public PointCollection ReinforcementData
        {
            get
            {
                return _reinforcementData;
            }

            set
            {
                _reinforcementData = value;
            }
        }

        /// <summary>
        /// The _x series can be replaced only inside this class. The constructor creates them and
        /// GetProofData fills them.
        /// </summary>
        public PointCollection Vsa_xData { get; private set; }
        public PointCollection Vsc_xData { get; private set; }
        public PointCollection Vc_xData { get; private set; }
        public PointCollection Vc90_xData { get; private set; }
        public PointCollection Vcp_xData { get; private set; }

        /// <summary>
        /// True only for the CalculatedReinforcement edge-failure type. It is read from the position's
        /// material on every access, and it controls whether a failing V_c shows a warning or an
        /// error.
        /// </summary>
        public bool IsReinforcement
        {
            get
            {
                if (Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CalculatedReinforcement)
                    return true;
                return false;
            }
        }

        #endregion
        #endregion

    }
}
