/*
 * Turns the calculation results of the currently selected rail into chart series, pass or fail
 * icons and legend labels for an anchor proof summary. The constructor reads the rail's length
 * unit symbol, creates every point collection and then fills them once through GetProofData;
 * nothing in this class fills them again, so the series reflect the rail as it was at
 * construction. Each series holds one point per anchor. The point's x is the anchor position along
 * the rail and its y is a Beta value from that anchor's MaxProofs, and a closing point sits at the
 * rail length. The status properties instead read the rail's total anchor proof on every get and
 * compare one Beta against ProgramProperties.MaxStressUtilization to choose an image path, while
 * the description properties build the matching legend and axis texts.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Windows.Media;


namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// Each check appears up to three times: as a point series, as a status property and as a
    /// description. The chart, icon and legend only agree when all three use the same MaxProofs
    /// member. Adding a check therefore means adding the collection creation in the constructor,
    /// the per-anchor Add and the closing Add in GetProofData, a status property and a label.
    /// </summary>
    public class SummaryAnchorProofsICCViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Resolved through ApplicationServices when the instance is created, before the
        /// constructor body runs. It may come back null, and GetProofData then adds no points at
        /// all.
        /// </summary>
        ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        /// <summary>
        /// Used only in the constructor to fetch the rail's linear unit symbol; when it is null,
        /// _railLinearUnit stays null.
        /// </summary>
        IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();

        public SummaryAnchorProofsICCViewModel()
        {
            if (_measurementService != null)
            {
                // The symbol has two roles: it is the unit passed to every get_Value call that
                // converts anchor positions and the rail length, and it is the text shown in
                // brackets in the x-axis label.
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }
            // Every collection must exist before GetProofData runs, because that method calls Add
            // on them without checking for null. Creating them here also means that, when no rail
            // data is available, bindings see empty collections rather than null.
            _steelCollapseAnchor = new PointCollection();
            _steelCollapseData = new PointCollection();
            _steelCollapseAnchorVerticalData = new PointCollection();
            _steelCollapseVerticalData = new PointCollection();
            _Vsa_xData = new PointCollection();
            _Vsc_xData = new PointCollection();
            _extractionData = new PointCollection();
            _conicalConcreteChamferData = new PointCollection();
            _retralConcreteChamferData = new PointCollection();
            _Vcp_xData = new PointCollection();
            _Vcb_xData = new PointCollection();
            _Vcb_x1Data = new PointCollection();
            _concreteChamferData = new PointCollection();
            _conicalAndRetralConcreteChamferData = new PointCollection();
            _conicalAndNormalConcreteChamferData = new PointCollection();
            _NsaNsc_VsaVsc_VsaxVscxInteractionData = new PointCollection();
            _Nnc_Vncy_VncxInteractionData = new PointCollection();
            _concreteEdgeCollapseData= new PointCollection();
            _conicalAndConcreteEdgeFailureData = new PointCollection();
            _concreteBlowoutData = new PointCollection();
            _concreteBlowout90Data = new PointCollection();

            // Called last so that the unit symbol and all collections are ready. If the
            // calculation service has no anchors on the selected rail at this moment, the series
            // stay empty for the life of this instance.
            GetProofData();
        }

        /// <summary>
        /// Builds every chart series in one pass over the selected rail's anchors. For each anchor
        /// the x value is its position converted to the rail unit, and the y value is the Beta of
        /// one MaxProofs member. A null member gives 0, so a missing check plots at zero instead of
        /// leaving a gap. After the loop each series gets a closing point at (RailLength, 0).
        /// Example: anchors at 100 and 400, N_sa Betas 0.6 and null, rail length 500 gives (100,
        /// 0.6), (400, 0), (500, 0).
        /// </summary>
        private void GetProofData()
        {
            // With no service or no anchors nothing is added: the series stay empty, RailLength is
            // not assigned here, and the closing (RailLength, 0) point only exists when there is
            // at least one anchor.
            if (_calculationService != null && _calculationService.SelectedRail.Anchors.Count>0)
            {
                // Stored before the loop because the closing points use it. It is converted with
                // the same unit as the anchor positions, so the final x lines up with the anchor x
                // values.
                RailLength = _calculationService.SelectedRail.Properties.Length.get_Value(_railLinearUnit);
                // Points are appended in the order in which the Anchors collection yields them,
                // and PointCollection keeps that order, so every series lists anchors in the same
                // sequence.
                foreach (var AnchorObj in _calculationService.SelectedRail.Anchors)
                {
                    // Direct cast. If an anchor's Proof does not implement IAnchorProofICC, an
                    // InvalidCastException is thrown here. Because this runs from the constructor,
                    // that exception ends construction of the whole view model.
                    var maxProof = ((IAnchorProofICC)AnchorObj.Proof).MaxProofs;
                    // For N_sa, N_sc, V_sa, V_sc, N_p, N_cb, V_cp, V_cb, V_cb90, N_sb and N_sb90
                    // the Beta sits one level deeper, for example N_sa.Nsa.Beta. The _x, _x1 and
                    // interaction members carry Beta directly. In every line the null test is on
                    // the outer member only.
                    _steelCollapseAnchor.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.N_sa != null ? maxProof.N_sa.Nsa.Beta : 0));
                    _steelCollapseData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.N_sc != null ? maxProof.N_sc.Nsc.Beta : 0));
                    _steelCollapseAnchorVerticalData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.V_sa != null ? maxProof.V_sa.Vsa.Beta : 0));
                    _steelCollapseVerticalData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.V_sc != null ? maxProof.V_sc.Vsc.Beta : 0));
                    _Vsa_xData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.Vsa_x != null ? maxProof.Vsa_x.Beta : 0));
                    _Vsc_xData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.Vsc_x != null ? maxProof.Vsc_x.Beta : 0));
                    // Series names differ from check names. Extraction is N_p read as N_p.Npn,
                    // ConicalConcreteChamfer is N_cb, RetralConcreteChamfer is V_cp, and
                    // ConcreteChamfer is V_cb; the matching description properties carry these
                    // codes.
                    _extractionData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.N_p != null ? maxProof.N_p.Npn.Beta : 0));
                    _conicalConcreteChamferData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.N_cb != null ? maxProof.N_cb.Ncb.Beta : 0));
                    _retralConcreteChamferData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.V_cp != null ? maxProof.V_cp.Vcp.Beta : 0));
                    _Vcp_xData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.Vcp_x != null ? maxProof.Vcp_x.Beta : 0));
                    _Vcb_xData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.Vcb_x != null ? maxProof.Vcb_x.Beta : 0));
                    _Vcb_x1Data.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.Vcb_x1 != null ? maxProof.Vcb_x1.Beta : 0));
                    _concreteChamferData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.V_cb != null ? maxProof.V_cb.Vcb.Beta : 0));
                    // Interaction Betas are plotted at the same anchor positions as the single
                    // checks, so all filled series share their x values and can be drawn against
                    // one axis.
                    _NsaNsc_VsaVsc_VsaxVscxInteractionData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.NsaNsc_VsaVsc_VsaxVscxInteraction != null ? maxProof.NsaNsc_VsaVsc_VsaxVscxInteraction.Beta : 0));
                    _Nnc_Vncy_VncxInteractionData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.Nnc_Vncy_VncxInteraction != null ? maxProof.Nnc_Vncy_VncxInteraction.Beta : 0));
                    // The ConcreteEdgeCollapse series comes from V_cb90, the same member that
                    // ConcreteEdgeCollapseStatus tests and ConcreteEdgeCollapseDescription names.
                    _concreteEdgeCollapseData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.V_cb90 != null ? maxProof.V_cb90.Vcb90.Beta : 0));
                    _concreteBlowoutData.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.N_sb != null ? maxProof.N_sb.Nsb.Beta : 0));
                    _concreteBlowout90Data.Add(new System.Windows.Point(AnchorObj.x.get_Value(_railLinearUnit), maxProof.N_sb90 != null ? maxProof.N_sb90.Nsb90.Beta : 0));
                }
                // Closing point at the rail end with utilization 0, added to each series so that
                // it ends at x = RailLength. In the 100/400/500 example, the last point after the
                // anchor at 400 is (500, 0).
                _steelCollapseAnchor.Add(new System.Windows.Point(RailLength ,0));
                _steelCollapseData.Add(new System.Windows.Point(RailLength, 0));
                _steelCollapseAnchorVerticalData.Add(new System.Windows.Point(RailLength, 0));
                _steelCollapseVerticalData.Add(new System.Windows.Point(RailLength, 0));
                _Vsa_xData.Add(new System.Windows.Point(RailLength, 0));
                _Vsc_xData.Add(new System.Windows.Point(RailLength, 0));
                _extractionData.Add(new System.Windows.Point(RailLength, 0));
                _conicalConcreteChamferData.Add(new System.Windows.Point(RailLength, 0));
                _retralConcreteChamferData.Add(new System.Windows.Point(RailLength, 0));
                _Vcp_xData.Add(new System.Windows.Point(RailLength, 0));
                _Vcb_xData.Add(new System.Windows.Point(RailLength, 0));
                _Vcb_x1Data.Add(new System.Windows.Point(RailLength, 0));
                _concreteChamferData.Add(new System.Windows.Point(RailLength, 0));
                _conicalAndRetralConcreteChamferData.Add(new System.Windows.Point(RailLength, 0));
                _conicalAndNormalConcreteChamferData.Add(new System.Windows.Point(RailLength, 0));
                _NsaNsc_VsaVsc_VsaxVscxInteractionData.Add(new System.Windows.Point(RailLength, 0));
                _Nnc_Vncy_VncxInteractionData.Add(new System.Windows.Point(RailLength, 0));
                _concreteEdgeCollapseData.Add(new System.Windows.Point(RailLength, 0));
                _conicalAndConcreteEdgeFailureData.Add(new System.Windows.Point(RailLength, 0));
                _concreteBlowoutData.Add(new System.Windows.Point(RailLength, 0));
                _concreteBlowout90Data.Add(new System.Windows.Point(RailLength, 0));
            }
        }

        /// <summary>
        /// Pass rule for one Beta: it must be strictly below
        /// ProgramProperties.MaxStressUtilization. A value exactly at the limit counts as failed,
        /// and NaN also fails because any comparison with NaN is false.
        /// </summary>
        bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }

        #region Properties

        /// <summary>
        /// Replaces the base header with the localized title for the anchor proof overview.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                return Resources.GeneralResource.ResultOverviewForAnchorProofs;
            }
        }

        /// <summary>
        /// Legend label made of a fixed, unlocalized check code, then localized text, then a
        /// trailing colon. The code should match the MaxProofs member used by the paired series and
        /// status.
        /// </summary>
        public string SteelCollapseAnchorDescription
        {
            get
            {
                return "N_sa - " + Resources.GeneralResource.SteelFailureAnchorNode + ":";
            }
        }
        /// <summary>
        /// Label for the N_sc series and status; the localized part joins the failure kind with the
        /// rail–anchor connection text.
        /// </summary>
        public string SteelCollapseDescription
        {
            get
            {
                return "N_sc - " + Resources.GeneralResource.SteelFailure + " - " + Resources.GeneralResource.ConnectionRailAnchor + ":";
            }
        }
        /// <summary>
        /// Uses the same localized text as ConcreteBlowout90Description, so only the N_sb and
        /// N_sb90 prefixes tell the two legends apart.
        /// </summary>
        public string ConcreteBlowoutDescription
        {
            get
            {
                return "N_sb - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.ConcreteSideFaceBlowout + ":";
            }
        }
        public string ConcreteBlowout90Description
        {
            get
            {
                return "N_sb90 - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.ConcreteSideFaceBlowout + ":";
            }
        }
        /// <summary>
        /// Label for the Extraction series. Its code prefix is N_pn, while the data comes from
        /// MaxProofs.N_p.Npn.
        /// </summary>
        public string ExtractionDescription
        {
            get
            {
                return "N_pn - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.PullOutFailure + ":";
            }
        }
        /// <summary>
        /// Label for the ConicalConcreteChamfer series and status, both fed from N_cb.
        /// </summary>
        public string ConicalConcreteChamferDescription
        {
            get
            {
                return "N_cb - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.ConcreteConeFailure + ":";
            }
        }
        /// <summary>
        /// Label for the RetralConcreteChamfer series and status, both fed from V_cp.
        /// </summary>
        public string RetralConcreteChamferDescription
        {
            get
            {
                return "V_cp - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.PryOutFailure + ":";
            }
        }
        /// <summary>
        /// Shares its localized text with RetralConcreteChamferDescription; only the V_cp_x prefix
        /// differs.
        /// </summary>
        public string Vcp_xDescription
        {
            get
            {
                return "V_cp_x - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.PryOutFailure + ":";
            }
        }
        /// <summary>
        /// Label for the V_sa series; it shares its localized text with Vsa_xDescription and
        /// SteelCollapseAnchorDescription.
        /// </summary>
        public string SteelCollapseAnchorVerticalDescription
        {
            get
            {
                return "V_sa - " + Resources.GeneralResource.SteelFailureAnchorNode + ":";
            }
        }
        public string Vsa_xDescription
        {
            get
            {
                return "V_sa_x - " + Resources.GeneralResource.SteelFailureAnchorNode + ":";
            }
        }
        /// <summary>
        /// Label for the V_sc series; it shares its localized text with SteelCollapseDescription
        /// and Vsc_xDescription.
        /// </summary>
        public string SteelCollapseVerticalDescription
        {
            get
            {
                return "V_sc - " + Resources.GeneralResource.SteelFailure + " - " + Resources.GeneralResource.ConnectionRailAnchor + ":";
            }
        }
        public string Vsc_xDescription
        {
            get
            {
                return "V_sc_x - " + Resources.GeneralResource.SteelFailure + " - " + Resources.GeneralResource.ConnectionRailAnchor + ":";
            }
        }
        /// <summary>
        /// Label for the ConcreteChamfer series and status, both fed from V_cb.
        /// </summary>
        public string ConcreteChamferDescription
        {
            get
            {
                return "V_cb - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.ConcreteEdgeFailure + ":";
            }
        }
        public string Vcb_xDescription
        {
            get
            {
                return "V_cb_x - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.ConcreteEdgeFailure + ":";
            }
        }
        /// <summary>
        /// Label for the ConcreteEdgeCollapse series and status, both fed from V_cb90.
        /// </summary>
        public string ConcreteEdgeCollapseDescription
        {
            get
            {
                return "V_cb90 - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.ConcreteEdgeFailure + ":";
            }
        }
        public string Vcb_x1Description
        {
            get
            {
                return "V_cb_x1 - " + Resources.GeneralResource.ConcreteCollapse + " - " + Resources.GeneralResource.ConcreteEdgeFailure + ":";
            }
        }
        /// <summary>
        /// Label for a combined check. The text puts the localized Interaction word, the two
        /// failure names and the Combinated word into one line after the code pair.
        /// </summary>
        public string ConicalAndRetralConcreteChamferDescription
        {
            get
            {
                return "N_cb + V_cp - " + Resources.GeneralResource.Interaction + " " + Resources.GeneralResource.ConcreteConeFailure + " - " + Resources.GeneralResource.PryOutFailure + " (" + Resources.GeneralResource.Combinated + "):";
            }
        }
        public string ConicalAndNormalConcreteChamferDescription
        {
            get
            {
                return " N_cb + V_cb - " + Resources.GeneralResource.Interaction + " " + Resources.GeneralResource.ConcreteConeFailure + " - " + Resources.GeneralResource.ConcreteEdgeFailure + " (" + Resources.GeneralResource.Combinated + "):";
            }
        }
        /// <summary>
        /// Interaction labels list the combined check codes first, then the localized interaction
        /// word and failure kind.
        /// </summary>
        public string NsaNsc_VsaVsc_VsaxVscxInteractionDescription
        {
            get
            {
                return "Nsa,Nsc + Vsa,Vsc + Vsax, Vscx - " + Resources.GeneralResource.Interaction + " " + Resources.GeneralResource.SteelCollapse + ":";
            }
        }

        public string Nnc_Vncy_VncxInteractionDescription
        {
            get
            {
                return "Nnc + Vncy + Vncx - " + Resources.GeneralResource.Interaction + " " + Resources.GeneralResource.ConcreteCollapse + ":";
            }
        }
        public string ConicalAndConcreteEdgeFailureDescription
        {
            get
            {
                return "N_cb + V_cb90 - " + Resources.GeneralResource.Interaction + " " + Resources.GeneralResource.ConcreteConeFailure + " - " + Resources.GeneralResource.ConcreteEdgeFailure + " (" + Resources.GeneralResource.Combinated + "):";
            }
        }

        /// <summary>
        /// X-axis label with the unit symbol in brackets. When the measurement service was missing,
        /// _railLinearUnit is null, and string concatenation renders null as empty, so only the
        /// brackets appear.
        /// </summary>
        public string XAxisDescription
        {
            get
            {
                return Resources.GeneralResource.RailLength + " [" + _railLinearUnit + "]";
            }
        }
        /// <summary>
        /// The y axis carries the plotted Beta values, labeled with the localized utilization text.
        /// </summary>
        public string YAxisDescription
        {
            get
            {
                return Resources.GeneralResource.utilization;
            }
        }

        /// <summary>
        /// Status icon for N_sa, read from the calculation service on every get rather than cached.
        /// When MaxLoadedAnchor has no N_sa entry, the empty image is returned. Otherwise that
        /// entry's Proof is taken as IAnchorProofICC, and its MaxProofs.N_sa.Nsa.Beta decides
        /// between OK and error.
        /// </summary>
        public ProofStatus SteelCollapseAnchorStatus
        {
            get
            {
                // The getAs chain is evaluated again for the value below, so the null test and the
                // read use two separate lookups on the service.
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sa != null)
                {
                    // The Proof must implement IAnchorProofICC. The as operator yields null
                    // otherwise, and the next line dereferences it.
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sa.Proof as IAnchorProofICC;
                    // Image paths are WPF component URIs into the result explorer controls
                    // assembly. Renaming or moving OK.ico, error.ico or Empty.png there affects
                    // every status property.
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_sa.Nsa.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    // The empty image marks a check with no result on the rail, which is distinct
                    // from a check that failed.
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }
        /// <summary>
        /// Same pattern for N_sc, reading N_sc.Nsc.Beta, which is the same path the
        /// SteelCollapseData series plots per anchor.
        /// </summary>
        public ProofStatus SteelCollapseStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sc != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sc.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_sc.Nsc.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// V_sa check, paired with the SteelCollapseAnchorVerticalData series.
        /// </summary>
        public ProofStatus SteelCollapseAnchorVerticalStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_sa != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_sa.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_sa.Vsa.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Vsa_x has no inner level: the Beta is read straight from MaxProofs.Vsa_x.
        /// </summary>
        public ProofStatus Vsa_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vsa_x != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vsa_x.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vsa_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }
        /// <summary>
        /// V_sc check, paired with the SteelCollapseVerticalData series and read as V_sc.Vsc.Beta.
        /// </summary>
        public ProofStatus SteelCollapseVerticalStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_sc != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_sc.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_sc.Vsc.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Vsc_x check; like the other _x members, its Beta is read directly.
        /// </summary>
        public ProofStatus Vsc_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vsc_x != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vsc_x.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vsc_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// The Extraction status is the N_p check, read as N_p.Npn.Beta.
        /// </summary>
        public ProofStatus ExtractionStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_p != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_p.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_p.Npn.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }
        /// <summary>
        /// The ConicalConcreteChamfer status is the N_cb check, read as N_cb.Ncb.Beta.
        /// </summary>
        public ProofStatus ConicalConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_cb != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_cb.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_cb.Ncb.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// N_sb check, paired with the ConcreteBlowoutData series.
        /// </summary>
        public ProofStatus ConcreteBlowoutStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sb != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sb.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_sb.Nsb.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }
        /// <summary>
        /// N_sb90 check, paired with the ConcreteBlowout90Data series and read as
        /// N_sb90.Nsb90.Beta.
        /// </summary>
        public ProofStatus ConcreteBlowout90Status
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sb90 != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.N_sb90.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.N_sb90.Nsb90.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// The RetralConcreteChamfer status is the V_cp check, read as V_cp.Vcp.Beta.
        /// </summary>
        public ProofStatus RetralConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_cp != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_cp.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_cp.Vcp.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Vcp_x check with a direct Beta.
        /// </summary>
        public ProofStatus Vcp_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vcp_x != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vcp_x.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vcp_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Vcb_x check with a direct Beta.
        /// </summary>
        public ProofStatus Vcb_xStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vcb_x != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vcb_x.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vcb_x.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Vcb_x1 check with a direct Beta.
        /// </summary>
        public ProofStatus Vcb_x1Status
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vcb_x1 != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Vcb_x1.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.Vcb_x1.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// This status can show a warning as well as OK, error and empty. A failing V_cb Beta shows
        /// warning.ico instead of error.ico when IsReinforcement is true, so with calculated
        /// reinforcement a Beta at or above the limit is flagged less severely.
        /// </summary>
        public ProofStatus ConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_cb != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_cb.Proof as IAnchorProofICC;
                    // The failure image is chosen before the pass test, so IsReinforcement, and
                    // with it Position, is read even when the check passes.
                    String prrof_ext = this.IsReinforcement ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_cb.Vcb.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : prrof_ext };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// The ConcreteEdgeCollapse status is the V_cb90 check, read as V_cb90.Vcb90.Beta.
        /// </summary>
        public ProofStatus ConcreteEdgeCollapseStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_cb90 != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.V_cb90.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = ProofIsSuccesfull(proof.MaxProofs.V_cb90.Vcb90.Beta) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// This property repeats ProofIsSuccesfull's strict less-than inline instead of calling it.
        /// A change to the pass rule must also be made here and in Nnc_Vncy_VncxInteractionStatus.
        /// </summary>
        public ProofStatus NsaNsc_VsaVsc_VsaxVscxInteractionStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.NsaNsc_VsaVsc_VsaxVscxInteraction != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.NsaNsc_VsaVsc_VsaxVscxInteraction.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = proof.MaxProofs.NsaNsc_VsaVsc_VsaxVscxInteraction.Beta < ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Status for the combined Nnc, Vncy and Vncx check, with the same inline comparison
        /// against MaxStressUtilization.
        /// </summary>
        public ProofStatus Nnc_Vncy_VncxInteractionStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Nnc_Vncy_VncxInteraction != null)
                {
                    var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofICC>().AnchorProofTotal.MaxLoadedAnchor.Nnc_Vncy_VncxInteraction.Proof as IAnchorProofICC;
                    return new ProofStatus() { ImageSource = proof.MaxProofs.Nnc_Vncy_VncxInteraction.Beta < ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Series backing fields: each is created in the constructor and filled by GetProofData.
        /// The public setters only assign the field and raise no change notification in this class.
        /// This one holds the N_sa series.
        /// </summary>
        private PointCollection _steelCollapseAnchor;
        public PointCollection SteelCollapseAnchor
        {
            get { return _steelCollapseAnchor; }
            set { _steelCollapseAnchor = value; }
        }
        /// <summary>
        /// N_sc series.
        /// </summary>
        private PointCollection _steelCollapseData;
        public PointCollection SteelCollapseData
        {
            get { return _steelCollapseData; }
            set { _steelCollapseData = value; }
        }

        /// <summary>
        /// V_sa series.
        /// </summary>
        private PointCollection _steelCollapseAnchorVerticalData;
        public PointCollection SteelCollapseAnchorVerticalData
        {
            get { return _steelCollapseAnchorVerticalData; }
            set { _steelCollapseAnchorVerticalData = value; }
        }
        /// <summary>
        /// V_sc series.
        /// </summary>
        private PointCollection _steelCollapseVerticalData;
        public PointCollection SteelCollapseVerticalData
        {
            get { return _steelCollapseVerticalData; }
            set { _steelCollapseVerticalData = value; }
        }
        /// <summary>
        /// Vsa_x series.
        /// </summary>
        private PointCollection _Vsa_xData;
        public PointCollection Vsa_xData
        {
            get { return _Vsa_xData; }
            set { _Vsa_xData = value; }
        }
        /// <summary>
        /// Vsc_x series.
        /// </summary>
        private PointCollection _Vsc_xData;
        public PointCollection Vsc_xData
        {
            get { return _Vsc_xData; }
            set { _Vsc_xData = value; }
        }

        /// <summary>
        /// N_p series, with y taken from N_p.Npn.Beta.
        /// </summary>
        private PointCollection _extractionData;
        public PointCollection ExtractionData
        {
            get { return _extractionData; }
            set { _extractionData = value; }
        }
        /// <summary>
        /// N_cb series.
        /// </summary>
        private PointCollection _conicalConcreteChamferData;
        public PointCollection ConicalConcreteChamferData
        {
            get { return _conicalConcreteChamferData; }
            set { _conicalConcreteChamferData = value; }
        }
        /// <summary>
        /// V_cp series.
        /// </summary>
        private PointCollection _retralConcreteChamferData;
        public PointCollection RetralConcreteChamferData
        {
            get { return _retralConcreteChamferData; }
            set { _retralConcreteChamferData = value; }
        }
        /// <summary>
        /// Vcp_x series.
        /// </summary>
        private PointCollection _Vcp_xData;
        public PointCollection Vcp_xData
        {
            get { return _Vcp_xData; }
            set { _Vcp_xData = value; }
        }
        /// <summary>
        /// Vcb_x series.
        /// </summary>
        private PointCollection _Vcb_xData;
        public PointCollection Vcb_xData
        {
            get { return _Vcb_xData; }
            set { _Vcb_xData = value; }
        }
        /// <summary>
        /// Vcb_x1 series.
        /// </summary>
        private PointCollection _Vcb_x1Data;
        public PointCollection Vcb_x1Data
        {
            get { return _Vcb_x1Data; }
            set { _Vcb_x1Data = value; }
        }
        /// <summary>
        /// V_cb series, whose status can show a warning under calculated reinforcement.
        /// </summary>
        private PointCollection _concreteChamferData;
        public PointCollection ConcreteChamferData
        {
            get { return _concreteChamferData; }
            set { _concreteChamferData = value; }
        }

        /// <summary>
        /// Series labeled by ConicalAndRetralConcreteChamferDescription as N_cb + V_cp.
        /// </summary>
        private PointCollection _conicalAndRetralConcreteChamferData;
        public PointCollection ConicalAndRetralConcreteChamferData
        {
            get { return _conicalAndRetralConcreteChamferData; }
            set { _conicalAndRetralConcreteChamferData = value; }
        }
        /// <summary>
        /// Series labeled by ConicalAndNormalConcreteChamferDescription as N_cb + V_cb.
        /// </summary>
        private PointCollection _conicalAndNormalConcreteChamferData;
        public PointCollection ConicalAndNormalConcreteChamferData
        {
            get { return _conicalAndNormalConcreteChamferData; }
            set { _conicalAndNormalConcreteChamferData = value; }
        }
        /// <summary>
        /// Series of the steel interaction Beta, labeled by
        /// NsaNsc_VsaVsc_VsaxVscxInteractionDescription.
        /// </summary>
        private PointCollection _NsaNsc_VsaVsc_VsaxVscxInteractionData;
        public PointCollection NsaNsc_VsaVsc_VsaxVscxInteractionData
        {
            get { return _NsaNsc_VsaVsc_VsaxVscxInteractionData; }
            set { _NsaNsc_VsaVsc_VsaxVscxInteractionData = value; }
        }

        /// <summary>
        /// Series of the concrete interaction Beta, labeled by Nnc_Vncy_VncxInteractionDescription.
        /// </summary>
        private PointCollection _Nnc_Vncy_VncxInteractionData;
        public PointCollection Nnc_Vncy_VncxInteractionData
        {
            get { return _Nnc_Vncy_VncxInteractionData; }
            set { _Nnc_Vncy_VncxInteractionData = value; }
        }

        /// <summary>
        /// V_cb90 series.
        /// </summary>
        private PointCollection _concreteEdgeCollapseData;
        public PointCollection ConcreteEdgeCollapseData
        {
            get { return _concreteEdgeCollapseData; }
            set { _concreteEdgeCollapseData = value; }
        }
        /// <summary>
        /// Series labeled by ConicalAndConcreteEdgeFailureDescription as N_cb + V_cb90.
        /// </summary>
        private PointCollection _conicalAndConcreteEdgeFailureData;
        public PointCollection ConicalAndConcreteEdgeFailureData
        {
            get { return _conicalAndConcreteEdgeFailureData; }
            set { _conicalAndConcreteEdgeFailureData = value; }
        }
        /// <summary>
        /// N_sb series.
        /// </summary>
        private PointCollection _concreteBlowoutData;
        public PointCollection ConcreteBlowoutData
        {
            get { return _concreteBlowoutData; }
            set { _concreteBlowoutData = value; }
        }
        /// <summary>
        /// N_sb90 series.
        /// </summary>
        private PointCollection _concreteBlowout90Data;
        public PointCollection ConcreteBlowout90Data
        {
            get { return _concreteBlowout90Data; }
            set { _concreteBlowout90Data = value; }
        }

        /// <summary>
        /// This is true only for the CalculatedReinforcement edge failure type, and it is read from
        /// Position on every call. It decides only whether a failed V_cb check shows a warning or
        /// an error.
        /// </summary>
        public bool IsReinforcement
        {
            get
            {
                if (Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CalculatedReinforcement)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Unit symbol set once in the constructor, or null when the measurement service was
        /// unavailable. It is used both for converting values with get_Value and for the axis
        /// label.
        /// </summary>
        string _railLinearUnit;
        #endregion



    }
}
