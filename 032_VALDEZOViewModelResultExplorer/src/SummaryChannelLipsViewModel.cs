/*
 * Builds the summary for local flexure of the channel lips: tension, shear and interaction series
 * with status icons, plus a bolt distance check. The constructor first reads the rail unit symbol.
 * It then fetches the calculation service, the lips proof total of the selected rail and, from
 * that total, the list of bolt proofs for the selected bolt's diameter. GetProofData runs last
 * because it needs all of these. The charts plot every entry of that list, whereas each status
 * property picks the single entry at the index returned by GetMaxProofBoltIndex for that diameter.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;


namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryChannelLipsViewModel : ResultViewModelBase
    {

        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;
        /// <summary>
        /// Unlike the other summaries, this service is fetched inside the constructor, after the
        /// unit has been read.
        /// </summary>
        private ICalculationService _calculationService;
        private ILocalFlexureOfLipsProofTotalETAD _lipsProofs;
        /// <summary>
        /// Holds the bolt proofs for the selected bolt diameter. When no lips proof total exists it
        /// holds an empty list, so the Count checks below see zero instead of null.
        /// </summary>
        private IList<ILocalFlexureOfLipsBoltProofETAD> _diameterProof;
        private string _railLinearUnit;
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();

        public SummaryChannelLipsViewModel()
        {
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }

            _pullProofData = new PointCollection();
            _lateralPullProofData = new PointCollection();
            _interactionData = new PointCollection();
            _calculationService = ApplicationServices.getService<ICalculationService>();
            if (_calculationService != null)
            {
                _lipsProofs = _calculationService?.SelectedRail?.Proof?.getAs<IRailProofETAD>().LocalFlexureOfLipsProofTotal;
                _diameterProof = _lipsProofs != null
                    ? _lipsProofs.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter)
                    : new List<ILocalFlexureOfLipsBoltProofETAD>();
            }
            GetProofData();

        }

        /// <summary>
        /// Skipped when the service is missing or no proof exists for this diameter. The &amp;&amp;
        /// stops before _diameterProof is read when the service is null, since the list is then
        /// never assigned.
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null && _diameterProof.Count > 0)
            {
                RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);
                double maxBetaNd_s = 1;
                double maxBetaVd_s = 1;
                double maxBetaNds2_BetaVds2 = 1;

                // Adds one point per bolt proof in list order, with x as the position converted to
                // the rail unit and y as the utilization; a closing point at the rail end with
                // zero follows the loop. Two entries at x 0.4 and 1.1 with tension 0.3 and 0.7 on
                // a 2.0 rail give (0.4, 0.3), (1.1, 0.7), (2.0, 0).
                foreach (var item in _diameterProof)
                {
                    this._pullProofData.Add(new Point(item.x.Value(_railLinearUnit), item.BetaNRd_s_l));
                    this._lateralPullProofData.Add(new Point(item.x.Value(_railLinearUnit), item.BetaVRd_s_l));
                    this._interactionData.Add(new Point(item.x.Value(_railLinearUnit), item.inter_s_l));

                    maxBetaNd_s = item.BetaNRd_s_l > maxBetaNd_s ? item.BetaNRd_s_l : maxBetaNd_s;
                    maxBetaVd_s = item.BetaVRd_s_l > maxBetaVd_s ? item.BetaVRd_s_l : maxBetaVd_s;
                    maxBetaNds2_BetaVds2 = item.inter_s_l > maxBetaNds2_BetaVds2 ? item.inter_s_l : maxBetaNds2_BetaVds2;
                }

                _pullProofData.Add(new Point(RailLength, 0));
                _lateralPullProofData.Add(new Point(RailLength, 0));
                _interactionData.Add(new Point(RailLength, 0));
            }
        }

        #region Private Methods


        /// <summary>
        /// A value strictly below ProgramProperties.MaxStressUtilization passes; equality fails.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }
        #endregion

        #region public Porperties
        public override string HeaderText => GeneralResource.ResultOverviewForChannelLipFailure;
        public string PullProofDescription => GeneralResource.TensionProof + ":";
        public string LateralPullProofDescription => GeneralResource.ShearProof + ":";
        public string InteractionDescription => GeneralResource.Interaction + ":";
        public string XAxisDescription => $"{GeneralResource.RailLength} [{_railLinearUnit}]";
        public string YAxisDescription => GeneralResource.utilization;
        /// <summary>
        /// Uses the governing entry chosen by GetMaxProofBoltIndex, not the largest value seen in
        /// the chart; an empty list gives the error icon.
        /// </summary>
        public ProofStatus PullProofStatus
        {
            get
            {
                // The index comes from the lips proof total and is used directly on the diameter
                // list; the lookup runs again on each get.
                var proof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                return new ProofStatus()
                {
                    ImageSource = proof != null &&  ProofIsSuccesfull(proof.BetaNRd_s_l)?
                    "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" :
                    "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }

        }

        /// <summary>
        /// Uses the same selection and rule as PullProofStatus, applied to BetaVRd_s_l.
        /// </summary>
        public ProofStatus LateralPullProofStatus
        {
            get
            {
                var proof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                if (proof != null && ProofIsSuccesfull(proof.BetaVRd_s_l))
                {
                    return new ProofStatus()
                    {
                        ImageSource = @"/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                return new ProofStatus()
                {
                    ImageSource = @"/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }
        }
        /// <summary>
        /// Uses the same selection and rule, applied to the interaction value inter_s_l.
        /// </summary>
        public ProofStatus InteractionStatus
        {
            get
            {
                var proof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                if (proof != null && ProofIsSuccesfull(proof.inter_s_l))
                {
                    return new ProofStatus()
                    {
                        ImageSource = @"/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                return new ProofStatus()
                {
                    ImageSource = @"/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }
        }

        /// <summary>
        /// Returns the icon together with a German message stating whether the minimum bolt spacing
        /// is kept. An empty list yields the error icon and the failure message.
        /// </summary>
        public ProofStatus BoltDistanceStatus
        {
            get
            {
                var proof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                if (proof != null && proof.IsBoltDistanceSuccessful)
                {
                    return new ProofStatus()
                    {
                        ImageSource = @"/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico",
                        Message = "Die vorhandenen Schraubenabstände halten den Mindestabstand ein."
                    };
                }
                return new ProofStatus()
                {
                    ImageSource = @"/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico",
                    Message= "Der vorhandene Schraubenabstand ist kleiner als der Mindestabstand."
                };
            }
        }

        /// <summary>
        /// True only for an existing governing entry whose distance check failed. With an empty
        /// list this is false, even though BoltDistanceStatus shows the error.
        /// </summary>
        public bool BoltDistanceError_Visibility
        {
            get
            {
                var proof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                return proof != null && !proof.IsBoltDistanceSuccessful;
            }
        }

        /// <summary>
        /// The setters swap the collection reference without raising a change notification.
        /// </summary>
        public PointCollection PullProofData { get => _pullProofData; set => _pullProofData = value; }
        public PointCollection LateralPullProofData { get => _lateralPullProofData; set => _lateralPullProofData = value; }
        public PointCollection InteractionData { get => _interactionData; set => _interactionData = value; }
        #endregion
    }
}
