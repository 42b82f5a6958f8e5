/*
 * Builds the summary of the bolt proofs: tension, shear and their interaction, each shown as a
 * status icon and a chart series. The data comes from the selected bolt proof of the calculation
 * service's bolt proof total. Lengths are converted to the rail length unit symbol, which the
 * constructor reads from the measurement service before filling the series. The three series are
 * filled once, in the constructor. The three status properties look up the selected proof again on
 * each get and show the error icon when it is null.
 */
using System.Windows;
using System.Windows.Media;
using FentaVan.Extensions;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;


namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryBoltsViewModel : ResultViewModelBase
    {

        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;
        private string _railLinearUnit;

        private ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();

        public SummaryBoltsViewModel()
        {

            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }

            _pullProofData = new PointCollection();
            _lateralPullProofData = new PointCollection();
            _interactionData = new PointCollection();
            GetProofData();

        }

        #region Private Methods
        /// <summary>
        /// Runs only when the total is an IBoltProofTotalETAD with a selected proof; otherwise all
        /// three series stay empty and RailLength is not set.
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null)
            {

                // The as cast yields null for any other total type, and the null-conditional
                // access then leaves proof null.
                var boltProofTotal = _calculationService.BoltProofTotal as IBoltProofTotalETAD;
                IBoltProofETAD proof = boltProofTotal?.SelectedBoltProof;

                if (proof != null)
                {
                    // RailLength is the inherited base property; it becomes the x of the closing
                    // point added to each series.
                    RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);

                    double maxBetaNd_s = 1;
                    double maxBetaVd_s = 1;
                    double maxBetaNds2_BetaVds2 = 1;

                    // Each series gets the same x, the position of the selected proof, paired with
                    // its own utilization, followed by the rail end at zero. With x 0.5, BetaNd_s
                    // 0.6 and a rail length of 2.0, the tension series becomes (0.5, 0.6), (2.0,
                    // 0).
                    this._pullProofData.Add(new Point(proof.x.Value(_railLinearUnit), proof.BetaNd_s));
                    this._lateralPullProofData.Add(new Point(proof.x.Value(_railLinearUnit), proof.BetaVd_s));
                    this._interactionData.Add(new Point(proof.x.Value(_railLinearUnit), proof.BetaNds2_BetaVds2));

                    maxBetaNd_s = proof.BetaNd_s > maxBetaNd_s ? proof.BetaNd_s : maxBetaNd_s;
                    maxBetaVd_s = proof.BetaVd_s > maxBetaVd_s ? proof.BetaVd_s : maxBetaVd_s;
                    maxBetaNds2_BetaVds2 = proof.BetaNds2_BetaVds2 > maxBetaNds2_BetaVds2 ? proof.BetaNds2_BetaVds2 : maxBetaNds2_BetaVds2;

                    this._pullProofData.Add(new Point(RailLength, 0));
                    this._lateralPullProofData.Add(new Point(RailLength, 0));
                    this._interactionData.Add(new Point(RailLength, 0));
                }

            }
        }

        /// <summary>
        /// Passes only when p is strictly below ProgramProperties.MaxStressUtilization, so equality
        /// fails.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }
        #endregion

        #region public Porperties

        public override string HeaderText => GeneralResource.ResultOverviewForScrew;
        public string PullProofDescription => GeneralResource.TensionProof + ":";
        public string LateralPullProofDescription => GeneralResource.ShearProof+":";
        public string InteractionDescription => GeneralResource.Interaction+ ":";
        public string XAxisDescription => $"{GeneralResource.RailLength} [{_railLinearUnit}]";
        public string YAxisDescription => GeneralResource.utilization;
        /// <summary>
        /// Tension status: the OK icon appears only if a selected proof exists and BetaNd_s passes;
        /// otherwise the error icon is shown.
        /// </summary>
        public ProofStatus PullProofStatus
        {
            get
            {
                // Unlike GetProofData, this uses getAs rather than an as cast, and each get looks
                // up the selected proof again instead of using the chart data.
                var boltProofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>();
                IBoltProofETAD proof = boltProofTotal.SelectedBoltProof;
                return new ProofStatus()
                {
                    ImageSource = proof != null &&  ProofIsSuccesfull(proof.BetaNd_s)?
                    "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" :
                    "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                };
            }

        }

        /// <summary>
        /// Applies the same rule as PullProofStatus to the shear utilization BetaVd_s.
        /// </summary>
        public ProofStatus LateralPullProofStatus {
            get
            {
                var boltProofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>();
                IBoltProofETAD proof = boltProofTotal.SelectedBoltProof;
                if (proof != null && ProofIsSuccesfull(proof.BetaVd_s))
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
        /// Applies the same rule to the interaction value BetaNds2_BetaVds2.
        /// </summary>
        public ProofStatus InteractionStatus
        {
            get
            {
                var boltProofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalETAD>();
                IBoltProofETAD proof = boltProofTotal.SelectedBoltProof;
                if (proof != null && ProofIsSuccesfull(proof.BetaNds2_BetaVds2))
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
        /// The setters replace the collection reference without raising a change notification.
        /// </summary>
        public PointCollection PullProofData { get => _pullProofData; set => _pullProofData = value; }
        public PointCollection LateralPullProofData { get => _lateralPullProofData; set => _lateralPullProofData = value; }
        public PointCollection InteractionData { get => _interactionData; set => _interactionData = value; }

        #endregion
    }
}
