/*
 * Builds the fire exposure summary of the selected rail: tension, shear and interaction
 * utilizations under fire, each shown as a status icon and a chart series. The constructor reads
 * the rail unit symbol, then takes the selected proof from the rail's fire exposure proof total
 * and keeps it in _proof. GetProofData and all three status properties work from that stored
 * proof, so they show the proof that was selected at construction time. All lengths are converted
 * into the rail length unit symbol.
 */
using System.Windows;
using System.Windows.Media;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;


namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryFireExposureViewModel : ResultViewModelBase
    {

        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;
        private string _railLinearUnit;

        /// <summary>
        /// Both services are fetched during field initialization, before the constructor body runs.
        /// </summary>
        private ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();
        /// <summary>
        /// Set once in the constructor and not refreshed afterwards.
        /// </summary>
        private IFireExposureRailProof _proof;

        public SummaryFireExposureViewModel()
        {

            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }

            _pullProofData = new PointCollection();
            _lateralPullProofData = new PointCollection();
            _interactionData = new PointCollection();

            // Must happen before GetProofData, which skips everything while _proof is null.
            var fireExpousureTotal = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().FireExposureRailProofTotal;
            _proof = fireExpousureTotal.SelectedProof; 
            GetProofData();
        }

        /// <summary>
        /// Each series receives the proof's position with its utilization, then the rail end with
        /// zero; a null proof leaves all three series empty and RailLength unset. With x 0.8,
        /// BetaNRd_fi_l 0.9 and a 2.4 rail, the tension series is (0.8, 0.9), (2.4, 0).
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null && _proof != null)
            {
                
                // RailLength is the inherited base property and gives the x of each closing point.
                RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);
                double maxBetaNd_s = 1;
                double maxBetaVd_s = 1;
                double maxBetaNds2_BetaVds2 = 1;

                    this._pullProofData.Add(new Point(_proof.x.Value(_railLinearUnit), _proof.BetaNRd_fi_l));
                    this._lateralPullProofData.Add(new Point(_proof.x.Value(_railLinearUnit), _proof.BetaVRd_fi_l));
                    this._interactionData.Add(new Point(_proof.x.Value(_railLinearUnit), _proof.BetaNdfil2_BetaVdfil2));

                    maxBetaNd_s = _proof.BetaNRd_fi_l > maxBetaNd_s ? _proof.BetaNRd_fi_l : maxBetaNd_s;
                    maxBetaVd_s = _proof.BetaVRd_fi_l > maxBetaVd_s ? _proof.BetaVRd_fi_l : maxBetaVd_s;
                    maxBetaNds2_BetaVds2 = _proof.BetaNdfil2_BetaVdfil2 > maxBetaNds2_BetaVds2 ? _proof.BetaNdfil2_BetaVdfil2 : maxBetaNds2_BetaVds2;

                _pullProofData.Add(new Point(RailLength, 0));
                _lateralPullProofData.Add(new Point(RailLength, 0));
                _interactionData.Add(new Point(RailLength, 0));
                
            }
        }

        #region Private Methods


        /// <summary>
        /// Only a value strictly below ProgramProperties.MaxStressUtilization passes, so a value
        /// equal to the limit shows the error icon.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }
        #endregion

        #region public Porperties
        public override string HeaderText => GeneralResource.ResultOverviewForFireExposure;
        public string PullProofDescription => GeneralResource.TensionProof + ":";
        public string LateralPullProofDescription => GeneralResource.ShearProof + ":";
        public string InteractionDescription => GeneralResource.Interaction + ":";
        public string XAxisDescription => $"{GeneralResource.RailLength} [{_railLinearUnit}]";
        public string YAxisDescription => GeneralResource.utilization;
        /// <summary>
        /// Reads BetaNRd_fi_l from the proof stored in the constructor rather than doing a fresh
        /// lookup.
        /// </summary>
        public ProofStatus PullProofStatus
        {
            get
            {
                if (ProofIsSuccesfull(_proof.BetaNRd_fi_l))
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
        /// Applies the same rule to the shear value BetaVRd_fi_l.
        /// </summary>
        public ProofStatus LateralPullProofStatus
        {
            get
            {
                if (ProofIsSuccesfull(_proof.BetaVRd_fi_l))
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
        /// Applies the same rule to the interaction value BetaNdfil2_BetaVdfil2.
        /// </summary>
        public ProofStatus InteractionStatus
        {
            get
            {
                if (ProofIsSuccesfull(_proof.BetaNdfil2_BetaVdfil2))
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
        /// The setters swap the collection reference without raising a change notification.
        /// </summary>
        public PointCollection PullProofData { get => _pullProofData; set => _pullProofData = value; }
        public PointCollection LateralPullProofData { get => _lateralPullProofData; set => _lateralPullProofData = value; }
        public PointCollection InteractionData { get => _interactionData; set => _interactionData = value; }

        #endregion
    }
}
