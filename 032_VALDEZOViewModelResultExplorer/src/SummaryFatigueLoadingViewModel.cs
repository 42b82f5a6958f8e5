/*
 * Prepares the chart series and status icon for the fatigue-loading summary of the selected rail.
 * The constructor takes the selected proof from the ETAD fatigue totals. If one exists, it builds
 * a single tension-utilisation series: the limit and zero at the rail start, the proof's own
 * point, then zero at the rail end. The status property and axis captions read the same stored
 * proof and unit symbol.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using SellaVia.Measurement;
using VALDEZO.Services;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryFatigueLoadingViewModel:ResultViewModelBase
    {
        #region Internal Fields
        /// <summary>
        /// Both services are fetched in field initialisers, so they are available when the
        /// constructor body runs.
        /// </summary>
        private ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();
        private PointCollection _pullProofData;
        private IFatigueLoadingRailProof _proof;
        private string _railLinearUnit;
        #endregion
        #region Constructor
        public SummaryFatigueLoadingViewModel()
        {
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }
            _pullProofData = new PointCollection();

            // Assumes a selected rail whose proof is an ETAD proof.
            IFatigueLoadingRailProofTotal proofTotal = (_calculationService.SelectedRail.Proof as IRailProofETAD).FatigueLoadingRailProofTotal;
            _proof = proofTotal.SelectedProof;
            GetProofData();
        }

        private void GetProofData()
        {
            // With no selected proof, the series stays empty.
            if (_calculationService != null && _proof != null)
            {
                    // The rail length, in the rail linear unit, becomes the x-coordinate of the
                    // final zero point.
                    RailLength = _calculationService.SelectedRail.Properties.Length.get_Value(_railLinearUnit);
                    AddMaxPoint();
                    AddMinPoint();
                    ComputePullMaxUti();
            }
        }
        /// <summary>
        /// Puts the utilisation limit at the rail start into the series, so the chart reaches at
        /// least the limit.
        /// </summary>
        private void AddMaxPoint()
        {
            _pullProofData.Add(new Point(0, ProgramProperties.MaxStressUtilization));
        }

        /// <summary>
        /// Puts a zero point at the rail start into the series, so the chart starts at zero.
        /// </summary>
        private void AddMinPoint()
        {
            _pullProofData.Add(new Point(0, 0));
        }

        /// <summary>
        /// Example: a proof at x 250 with utilisation 0.9 on a rail of 1000 gives (0,limit), (0,0),
        /// (250,0.9), (1000,0).
        /// </summary>
        private void ComputePullMaxUti()
        {
            double maxUti = 1;

            _pullProofData.Add(new Point(_proof.x.get_Value(_railLinearUnit), _proof.BetaDeltaNRd_l));
            maxUti = (_proof.BetaDeltaNRd_l > maxUti) ? _proof.BetaDeltaNRd_l : maxUti;

            _pullProofData.Add(new Point(RailLength, 0));
        }


        /// <summary>
        /// Only a value strictly below the limit passes; a value equal to the limit counts as
        /// failing.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }
        #endregion
        #region Public Properties
        public override string HeaderText
        {
            get { return GeneralResource.ResultOverviewForFatigueLoading; }
        }

        public string PullProofDescription
        {
            get { return GeneralResource.TensionProof + ":"; }
        }

        public string XAxisDescription
        {
            get { return string.Format("{0} [{1}]", GeneralResource.RailLength, _railLinearUnit); }
        }

        public string YAxisDescription
        {
            get { return GeneralResource.utilization ; }
        }

        public ProofStatus PullProofStatus
        {
            get
            {
                    // Reads _proof directly, so a proof must already have been selected when this
                    // instance was built.
                    if (ProofIsSuccesfull(_proof.BetaDeltaNRd_l))
                        return new ProofStatus
                        {
                            ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico",
                        };
                    else
                        return new ProofStatus
                        {
                            ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico",
                        };
            }
        }

        public PointCollection PullProofData
        {
            get { return _pullProofData; }
            set
            {
                _pullProofData = value;
            }
        }


        #endregion
    }
}
