/*
 * Builds the data for an anchor proof summary of the selected rail. It produces twelve chart
 * series of utilization against position along the rail, a label for each series and axis, and a
 * status icon for each proof check. The constructor reads the rail's length unit from the
 * measurement service, then fills every series once from each anchor's maximum proofs and appends
 * a closing zero point at the rail's length. The status properties instead read the rail's most
 * loaded anchor each time they are read. They compare its utilization with
 * ProgramProperties.MaxStressUtilization and pick an OK, error, warning or empty image. Both
 * services come from ApplicationServices through field initializers.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    /// <summary>
    /// Represents the view model for the anchor proofs summary.
    /// </summary>
    public class SummaryAnchorProofsViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryAnchorProofsViewModel"/> class.
        /// </summary>
        public SummaryAnchorProofsViewModel()
        {
            // This runs after the field initializers, so _measurementService already holds
            // whatever ApplicationServices returned. The unit symbol must be stored before
            // GetProofData runs, because every x value and RailLength are converted with it.
            // Without a measurement service it stays null.
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }

            // All twelve collections are created before GetProofData so its Add calls have a
            // target. If there is no calculation service or the selected rail has no anchors, they
            // stay empty and the chart gets no points.
            _steelCollapseData = new PointCollection();
            _steelCollapseVerticalData = new PointCollection();
            _extractionData = new PointCollection();
            _conicalConcreteChamferData = new PointCollection();
            _retralConcreteChamferData = new PointCollection();
            _concreteChamferData = new PointCollection();
            _conicalAndRetralConcreteChamferData = new PointCollection();
            _conicalAndNormalConcreteChamferData = new PointCollection();
            _connectionAnchorChannelData = new PointCollection();
            _concreteEdgeCollapseData = new PointCollection();
            _conicalAndConcreteEdgeFailureData = new PointCollection();
            _reinforcementData = new PointCollection();
            // This is the only call; nothing else in the class refills the series, so later
            // changes to the rail do not show in them unless a new instance is built.
            GetProofData();
        }

        #region Methodss

        /// <summary>
        /// Turns each anchor of the selected rail into one point per series, then appends
        /// (RailLength, 0) to every series. The x value is the anchor position in the rail unit and
        /// y is the Beta utilization from that anchor's maximum proofs. Points are added in the
        /// order the rail lists its anchors.
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null)
            {
                // With no anchors nothing is added, not even the closing point, and RailLength is
                // not assigned here.
                if (_calculationService.SelectedRail.Anchors.Count > 0)
                {
                    // Set before the loop so the closing points after it use the converted length.
                    RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);

                    foreach (IAnchor anchor in _calculationService.SelectedRail.Anchors)
                    {
                        // MaxProofs holds one result part per check for this anchor, and any part
                        // may be null. A null part gives y = 0 for this anchor rather than
                        // skipping it, so all twelve series keep the same number of points.
                        IAnchorMaxProofsETAD maxProofs = (anchor.Proof as IAnchorProofETAD).MaxProofs;
                        // Example: an anchor at x = 0.25 whose N_sc Beta is 0.6 adds (0.25, 0.6);
                        // if N_sc is null it adds (0.25, 0).
                        _steelCollapseData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.N_sc != null ? maxProofs.N_sc.Beta_N_sc : 0));
                        _steelCollapseVerticalData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.V_sc != null ? maxProofs.V_sc.Beta_V_sc : 0));
                        _extractionData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.N_cp != null ? maxProofs.N_cp.Beta_N_cp : 0));
                        _conicalConcreteChamferData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.N_c != null ? maxProofs.N_c.Beta_N_c : 0));
                        _retralConcreteChamferData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.V_cp != null ? maxProofs.V_cp.Beta_V_cp : 0));
                        _concreteChamferData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.V_c != null ? maxProofs.V_c.Beta_V_c : 0));
                        // For the interaction series, the smaller of the two interaction values is
                        // plotted. Example: BetaNc15_BetaVcp15 = 0.82 and BetaNc_BetaVcp_Div_1dot2
                        // = 0.9 give y = 0.82; on a tie the second value is taken, which is the
                        // same number.
                        _conicalAndRetralConcreteChamferData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.Nc_Vcp_Interaction != null ? (maxProofs.Nc_Vcp_Interaction.BetaNc15_BetaVcp15 < maxProofs.Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2 ? maxProofs.Nc_Vcp_Interaction.BetaNc15_BetaVcp15 : maxProofs.Nc_Vcp_Interaction.BetaNc_BetaVcp_Div_1dot2) : 0));
                        // Same minimum rule, applied to the cone and edge interaction values.
                        _conicalAndNormalConcreteChamferData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.Nc_Vc_Interaction != null ? (maxProofs.Nc_Vc_Interaction.BetaNc15_BetaVc15 < maxProofs.Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2 ? maxProofs.Nc_Vc_Interaction.BetaNc15_BetaVc15 : maxProofs.Nc_Vc_Interaction.BetaNc_BetaVc_Div_1dot2) : 0));
                        // The anchor and channel connection series plots BetaNsc2_BetaVsc2
                        // directly, with no minimum taken.
                        _connectionAnchorChannelData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.Nsc_Vsc_Interaction != null ? maxProofs.Nsc_Vsc_Interaction.BetaNsc2_BetaVsc2 : 0));
                        // Reads Beta_V_c from the V_c_90 part rather than from V_c, so this series
                        // and the concrete chamfer series can differ for the same anchor.
                        _concreteEdgeCollapseData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.V_c_90 != null ? maxProofs.V_c_90.Beta_V_c : 0));
                        // Same minimum rule as the other interaction series, using the Nc_Vc90
                        // values.
                        _conicalAndConcreteEdgeFailureData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.Nc_Vc90_Interaction != null ? (maxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15 < maxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2 ? maxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15 : maxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2) : 0));
                        // Reads Beta from SupplementaryReinforcement as declared, whereas
                        // ReinforcementStatus picks the ETAD or CEN interface at run time.
                        _reinforcementData.Add(new Point(anchor.x.Value(_railLinearUnit), maxProofs.SupplementaryReinforcement != null ? maxProofs.SupplementaryReinforcement.Beta : 0));
                    }
                    // Each series ends with a point at the rail's end with zero utilization, after
                    // the last anchor's point. Example: anchors at 0.25 and 1.0 on a rail of
                    // length 1.2 give x values 0.25, 1.0, 1.2.
                    _steelCollapseData.Add(new Point(RailLength, 0));
                    _steelCollapseVerticalData.Add(new Point(RailLength, 0));
                    _extractionData.Add(new Point(RailLength, 0));
                    _conicalConcreteChamferData.Add(new Point(RailLength, 0));
                    _retralConcreteChamferData.Add(new Point(RailLength, 0));
                    _concreteChamferData.Add(new Point(RailLength, 0));
                    _conicalAndRetralConcreteChamferData.Add(new Point(RailLength, 0));
                    _conicalAndNormalConcreteChamferData.Add(new Point(RailLength, 0));
                    _connectionAnchorChannelData.Add(new Point(RailLength, 0));
                    _concreteEdgeCollapseData.Add(new Point(RailLength, 0));
                    _conicalAndConcreteEdgeFailureData.Add(new Point(RailLength, 0));
                    _reinforcementData.Add(new Point(RailLength, 0));
                }
            }
        }

        /// <summary>
        /// The comparison is strict, so a utilization exactly at
        /// ProgramProperties.MaxStressUtilization fails. Example with a limit of 1.0: 0.99 passes
        /// and 1.0 fails. The single-check statuses use this, while the interaction statuses apply
        /// their own comparisons.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        { 
            return p < ProgramProperties.MaxStressUtilization; 
        }

        #endregion

        #region Properties

        /// <inheritdoc/>
        public override string HeaderText
        {
            // Header for this result page, taken from the localized resources.
            get { return GeneralResource.ResultOverviewForAnchorProofs; }
        }

        /// <summary>
        /// Gets the description of the steel collapse.
        /// </summary>
        public string SteelCollapseDescription
        {
            // Each check label joins a fixed proof symbol with a localized failure name and ends
            // with a colon; only the failure name is localized.
            get { return $"{"N_sc"} - {GeneralResource.SteelFailure}:"; }
        }

        /// <summary>
        /// Gets the description of the extraction.
        /// </summary>
        public string ExtractionDescription
        {
            get { return $"{"N_cp"} - {GeneralResource.PullOutFailure}:"; }
        }

        /// <summary>
        /// Gets the description of the conical concrete chamfer.
        /// </summary>
        public string ConicalConcreteChamferDescription
        {
            get { return $"N_c - {GeneralResource.ConcreteConeFailure}:"; }
        }

        /// <summary>
        /// Gets the description of the retral concrete chamfer.
        /// </summary>
        public string RetralConcreteChamferDescription
        {
            get { return $"V_cp - {GeneralResource.PryOutFailure}:"; }
        }

        /// <summary>
        /// Gets the description of the vertical steel collapse.
        /// </summary>
        public string SteelCollapseVerticalDescription
        {
            get { return $"V_sc - {GeneralResource.SteelFailure}:"; }
        }

        /// <summary>
        /// Gets the description of the concrete chamfer.
        /// </summary>
        public string ConcreteChamferDescription
        {
            get { return $"V_c - {GeneralResource.ConcreteEdgeFailure}:"; }
        }

        /// <summary>
        /// Gets the description of the concrete edge collapse.
        /// </summary>
        public string ConcreteEdgeCollapseDescription
        {
            get { return $"V_c90 - {GeneralResource.ConcreteEdgeFailure}:"; }
        }

        /// <summary>
        /// Gets the description of the conical and retral concrete chamfer.
        /// </summary>
        public string ConicalAndRetralConcreteChamferDescription
        {
            // Interaction labels name both failure modes and append the localized word for
            // combined in parentheses.
            get { return $"Nc + Vcp - {GeneralResource.Interaction} {GeneralResource.ConcreteConeFailure} - {GeneralResource.PryOutFailure} ({GeneralResource.Combinated}):"; }
        }

        /// <summary>
        /// Gets the description of the conical and normal concrete chamfer.
        /// </summary>
        public string ConicalAndNormalConcreteChamferDescription
        {
            get { return $" Nc + Vc - {GeneralResource.Interaction} {GeneralResource.ConcreteConeFailure} - {GeneralResource.ConcreteEdgeFailure} ({GeneralResource.Combinated}):"; }
        }

        /// <summary>
        /// Gets the description of the connection between anchor and channel.
        /// </summary>
        public string ConnectionAnchorChannelDescription
        {
            get { return $"Nsc + Vsc - {GeneralResource.Interaction} {GeneralResource.ConnectionRailAnchor}):"; }
        }

        /// <summary>
        /// Gets the description of the conical and concrete edge failure.
        /// </summary>
        public string ConicalAndConcreteEdgeFailureDescription
        {
            get { return $"Nc + V_c90 - {GeneralResource.Interaction} {GeneralResource.ConcreteConeFailure} - {GeneralResource.ConcreteEdgeFailure} ({GeneralResource.Combinated}):"; }
        }

        /// <summary>
        /// Gets the description of the supplementary reinforcement.
        /// </summary>
        public string ReinforcementDescription
        {
            // The reinforcement label carries no proof symbol, unlike the other check labels.
            get { return $"{GeneralResource.SupplementaryReinforcement}:"; }
        }

        /// <summary>
        /// Gets the description of the x axis.
        /// </summary>
        public string XAxisDescription
        {
            // The bracketed unit is the same symbol used to convert the x values, so axis and data
            // agree. If no measurement service was found, interpolating the null symbol leaves the
            // brackets empty.
            get { return $"{GeneralResource.RailLength} [{_railLinearUnit}]"; }
        }

        /// <summary>
        /// Gets the description of the y axis.
        /// </summary>
        public string YAxisDescription
        {
            get { return $"{GeneralResource.utilization}"; }
        }

        /// <summary>
        /// Gets the status of the steel collapse.
        /// </summary>
        public ProofStatus SteelCollapseStatus
        {
            // Each status getter walks from the selected rail's proof, read as IRailProofETAD, to
            // the most loaded anchor for its check every time it is read. Nothing is cached, so
            // the icon follows the current result. A null slot gives the Empty image instead of OK
            // or error.
            get
            {
                if(_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.N_sc != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.N_sc.Proof as IAnchorProofETAD;
                    // The icon depends on that anchor's TensionAnchorProof.Beta_N_sc, not on the
                    // MaxProofs values plotted in the chart. It shows OK only when the value is
                    // below the limit.
                    return new ProofStatus{ImageSource = ProofIsSuccesfull(a.TensionAnchorProof.Beta_N_sc) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }                
            }
        }

        /// <summary>
        /// Gets the status of the vertical steel collapse.
        /// </summary>
        public ProofStatus SteelCollapseVerticalStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_sc != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_sc.Proof as IAnchorProofETAD;
                    // Same pattern as the tension checks, but the value comes from
                    // ShearAnchorProof.Beta_V_sc.
                    return new ProofStatus { ImageSource = ProofIsSuccesfull(a.ShearAnchorProof.Beta_V_sc) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the extraction.
        /// </summary>
        public ProofStatus ExtractionStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.N_cp != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.N_cp.Proof as IAnchorProofETAD;
                    // Extraction is judged on TensionAnchorProof.Beta_N_cp of the anchor found in
                    // the N_cp slot.
                    return new ProofStatus { ImageSource = ProofIsSuccesfull(a.TensionAnchorProof.Beta_N_cp) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the conical concrete chamfer.
        /// </summary>
        public ProofStatus ConicalConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.N_c != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.N_c.Proof as IAnchorProofETAD;
                    return new ProofStatus { ImageSource = ProofIsSuccesfull(a.TensionAnchorProof.Beta_N_c) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the retral concrete chamfer.
        /// </summary>
        public ProofStatus RetralConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_cp != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_cp.Proof as IAnchorProofETAD;
                    // Beta_V_cp is read from ShearAnchorProof, matching the V_cp slot used in the
                    // chart.
                    return new ProofStatus { ImageSource = ProofIsSuccesfull(a.ShearAnchorProof.Beta_V_cp) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the concrete chamfer.
        /// </summary>
        public ProofStatus ConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_c != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_c.Proof as IAnchorProofETAD;
                    // For this edge check, a failing value shows the warning icon instead of error
                    // when IsReinforcement is true. A passing value is OK either way.
                    string reinfImagePath = IsReinforcement ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";
                    return new ProofStatus { ImageSource = ProofIsSuccesfull(a.ShearAnchorProof.Beta_V_c) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : reinfImagePath };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the conical and retral concrete chamfer.
        /// </summary>
        public ProofStatus ConicalAndRetralConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nc_Vcp_Interaction != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nc_Vcp_Interaction.Proof as IAnchorProofETAD;
                    // The combined check adds the two utilizations and allows up to 1.2 times the
                    // limit, inclusive. Example with a limit of 1.0: 0.7 + 0.45 = 1.15 is OK, and
                    // 0.7 + 0.55 = 1.25 is an error.
                    return new ProofStatus { ImageSource = a.TensionAnchorProof.Beta_N_c + a.ShearAnchorProof.Beta_V_cp <= 1.2 * ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the conical and normal concrete chamfer.
        /// </summary>
        public ProofStatus ConicalAndNormalConcreteChamferStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nc_Vc_Interaction != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nc_Vc_Interaction.Proof as IAnchorProofETAD;
                    // As with the plain edge check, failure shows warning rather than error when
                    // IsReinforcement is true.
                    string reinfImagePath = IsReinforcement ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/warning.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico";
                    // The threshold depends on IsRotationallySoft. Soft anchors get 1.2 times the
                    // limit with an inclusive comparison; others get the plain limit with a strict
                    // one. Example with a limit of 1.0: 0.7 + 0.45 = 1.15 passes when soft and
                    // fails otherwise.
                    if (a.IsRotationallySoft)
                    {
                        return new ProofStatus { ImageSource = a.TensionAnchorProof.Beta_N_c + a.ShearAnchorProof.Beta_V_c <= 1.2 * ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : reinfImagePath };
                    }
                    else
                    {
                        return new ProofStatus { ImageSource = a.TensionAnchorProof.Beta_N_c + a.ShearAnchorProof.Beta_V_c < ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : reinfImagePath };
                    }
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the concrete edge collapse.
        /// </summary>
        public ProofStatus ConcreteEdgeCollapseStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_c_90 != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.V_c_90.Proof as IAnchorProofETAD;
                    // Reads ShearParallelToEdgeAnchorProof rather than ShearAnchorProof, which is
                    // what separates this edge check from ConcreteChamferStatus. No warning
                    // variant is used here.
                    return new ProofStatus { ImageSource = ProofIsSuccesfull(a.ShearParallelToEdgeAnchorProof.Beta_V_c) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the connection between anchor and channel.
        /// </summary>
        public ProofStatus ConnectionAnchorChannelStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nsc_Vsc_Interaction != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nsc_Vsc_Interaction.Proof as IAnchorProofETAD;
                    // BetaNsc2_BetaVsc2 is read from the proof object itself and must lie strictly
                    // below the limit.
                    return new ProofStatus { ImageSource = a.BetaNsc2_BetaVsc2 < ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the conical and concrete edge failure.
        /// </summary>
        public ProofStatus ConicalAndConcreteEdgeFailureStatus
        {
            get
            {
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nc_Vc90_Interaction != null)
                {
                    IAnchorProofETAD a = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.Nc_Vc90_Interaction.Proof as IAnchorProofETAD;
                    // Takes the smaller of the two interaction values, as the chart series does,
                    // and compares it inclusively. A value exactly at the limit is OK here,
                    // whereas ProofIsSuccesfull would report an error.
                    double value = a.MaxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15 < a.MaxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2 ? a.MaxProofs.Nc_Vc90_Interaction.BetaNc15_BetaVc15 : a.MaxProofs.Nc_Vc90_Interaction.BetaNc_BetaVc_Div_1dot2;
                    return new ProofStatus { ImageSource = value <= ProgramProperties.MaxStressUtilization ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets the status of the supplementary reinforcement.
        /// </summary>
        public ProofStatus ReinforcementStatus
        {
            get
            {
                // The slot decides between Empty and a real icon, while the Beta itself comes from
                // the slot anchor's MaxProofs.SupplementaryReinforcement.
                if (_calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement != null)
                {
                    IAnchorProofETAD anchorProof = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().AnchorProofTotal.MaxLoadedAnchor.SupplementaryReinforcement.Proof as IAnchorProofETAD;
                    // The runtime type decides which interface's Beta is read: ETAD if it matches,
                    // otherwise CEN.
                    double reinfProof = anchorProof.MaxProofs.SupplementaryReinforcement is ISupplementaryReinforcementETAD ? (anchorProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementETAD).Beta : (anchorProof.MaxProofs.SupplementaryReinforcement as ISupplementaryReinforcementCEN).Beta;
                    return new ProofStatus { ImageSource = ProofIsSuccesfull(reinfProof) ? "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" : "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
                else
                {
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/Empty.png" };
                }
            }
        }

        /// <summary>
        /// Gets or sets the steel collapse data
        /// </summary>
        public PointCollection SteelCollapseData
        {
            // The setters replace a whole series. Only the original collections are filled by the
            // constructor, so a replacement keeps whatever points it brings.
            get { return _steelCollapseData; }
            set { _steelCollapseData = value; }
        }

        /// <summary>
        /// Gets or sets the steel collapse vertical data
        /// </summary>
        public PointCollection SteelCollapseVerticalData
        {
            get { return _steelCollapseVerticalData; }
            set { _steelCollapseVerticalData = value; }
        }

        /// <summary>
        /// Gets or sets the extraction data
        /// </summary>
        public PointCollection ExtractionData
        {
            get { return _extractionData; }
            set { _extractionData = value; }
        }

        /// <summary>
        /// Gets or sets the conical concrete chamfer data
        /// </summary>
        public PointCollection ConicalConcreteChamferData
        {
            get { return _conicalConcreteChamferData; }
            set { _conicalConcreteChamferData = value; }
        }

        /// <summary>
        /// Gets or sets the retral concrete chamfer data
        /// </summary>
        public PointCollection RetralConcreteChamferData
        {
            get { return _retralConcreteChamferData; }
            set { _retralConcreteChamferData = value; }
        }

        /// <summary>
        /// Gets or sets the concrete chamfer data
        /// </summary>
        public PointCollection ConcreteChamferData
        {
            get { return _concreteChamferData; }
            set { _concreteChamferData = value; }
        }

        /// <summary>
        /// Gets or sets the conical and retral concrete chamfer data
        /// </summary>
        public PointCollection ConicalAndRetralConcreteChamferData
        {
            get { return _conicalAndRetralConcreteChamferData; }
            set { _conicalAndRetralConcreteChamferData = value; }
        }

        /// <summary>
        /// Gets or sets the conical and normal concrete chamfer data
        /// </summary>
        public PointCollection ConicalAndNormalConcreteChamferData
        {
            get { return _conicalAndNormalConcreteChamferData; }
            set { _conicalAndNormalConcreteChamferData = value; }
        }

        /// <summary>
        /// Gets or sets the connection anchor channel data
        /// </summary>
        public PointCollection ConnectionAnchorChannelData
        {
            get { return _connectionAnchorChannelData; }
            set { _connectionAnchorChannelData = value; }
        }

        /// <summary>
        /// Gets or sets the concrete edge collapse data
        /// </summary>
        public PointCollection ConcreteEdgeCollapseData
        {
            get { return _concreteEdgeCollapseData; }
            set { _concreteEdgeCollapseData = value; }
        }

        /// <summary>
        /// Gets or sets the conical and concrete edge failure data
        /// </summary>
        public PointCollection ConicalAndConcreteEdgeFailureData
        {
            get { return _conicalAndConcreteEdgeFailureData; }
            set { _conicalAndConcreteEdgeFailureData = value; }
        }

        /// <summary>
        /// Gets or sets the reinforcement data
        /// </summary>
        public PointCollection ReinforcementData
        {
            get { return _reinforcementData; }
            set { _reinforcementData = value; }
        }

        /// <summary>
        /// Gets whether is reinforcement or not
        /// </summary>
        public bool IsReinforcement
        {
            get
            {
                // Only the CalculatedReinforcement edge failure type counts, and every other type
                // returns false. This flag turns failing edge checks from error to warning.
                if (Position.Material.ConcreteEdgeFailureType == EConcreteEdgeFailureType.CalculatedReinforcement)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Field initializers run before the constructor body, so both services are looked up
        /// before the unit is read and the data is built. Each instance does its own lookup.
        /// </summary>
        ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();

        /// <summary>
        /// There is one series per proof check. GetProofData fills each one, and the matching Data
        /// property exposes it to the chart.
        /// </summary>
        PointCollection _steelCollapseData;
        PointCollection _steelCollapseVerticalData;
        PointCollection _extractionData;
        PointCollection _conicalConcreteChamferData;
        PointCollection _retralConcreteChamferData;
        PointCollection _concreteChamferData;
        PointCollection _conicalAndRetralConcreteChamferData;
        PointCollection _conicalAndNormalConcreteChamferData;
        PointCollection _connectionAnchorChannelData;
        PointCollection _concreteEdgeCollapseData;
        PointCollection _conicalAndConcreteEdgeFailureData;
        PointCollection _reinforcementData;

        /// <summary>
        /// Symbol of the rail's length unit. It converts every x value and RailLength and appears
        /// in XAxisDescription.
        /// </summary>
        string _railLinearUnit;

        #endregion
    }
}
