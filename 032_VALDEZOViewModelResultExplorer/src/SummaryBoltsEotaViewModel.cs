/*
 * Supplies the data for a summary chart of the selected bolt's EOTA proof: three point series for
 * tension, shear and combined utilization along the rail, plus labels and OK/error status icons.
 * The constructor reads the rail unit symbol, creates the series and fills them once through
 * GetProofData, so the series are a snapshot from construction. The status getters instead query
 * the calculation service again on every read. Series and statuses use the same utilization
 * values, and the statuses judge them against MaxStressUtilization.
 */
using System.Windows;
using System.Windows.Media;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{

    public class SummaryBoltsEotaViewModel : ResultViewModelBase
    {
        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;

        /// <summary>
        /// Services are resolved in field initializers, which run before the constructor body, so
        /// both are in place when GetProofData runs.
        /// </summary>
        private ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();
        /// <summary>
        /// Stays null when no measurement service is available. It is used both to read lengths and
        /// in the x-axis label, so the plotted values and the label share one unit.
        /// </summary>
        private string _railLinearUnit;

        public SummaryBoltsEotaViewModel()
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


        /// <summary>
        /// Reads the proof data of the selected bolt from the calculation service.
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null)
            {
                // A direct cast: BoltProofTotal must implement IBoltProofTotalEOTA, otherwise an
                // InvalidCastException is thrown here.
                var proofTotal = (IBoltProofTotalEOTA)_calculationService.BoltProofTotal;

                // Without a selected proof the series stay empty and RailLength keeps its previous
                // value.
                if (proofTotal.SelectedBoltProof != null)
                {
                    // RailLength is read in the rail unit so it lines up with the x values of the
                    // points.
                    RailLength = _calculationService.SelectedRail.Properties.Length.get_Value(_railLinearUnit);

                    // Each series gets the bolt's position against its utilization, then a closing
                    // point at the rail end with zero. For example, a bolt at 150 with BetaNd_s
                    // 0.8 on a rail of 1000 gives (150, 0.8) and (1000, 0).
                    _pullProofData.Add(new Point(proofTotal.SelectedBoltProof.x.get_Value(_railLinearUnit), proofTotal.SelectedBoltProof.BetaNd_s));
                    _lateralPullProofData.Add(new Point(proofTotal.SelectedBoltProof.x.get_Value(_railLinearUnit), proofTotal.SelectedBoltProof.BetaVd_s));
                    // The interaction series plots Sqrt_BetaNds2_BetaVds2, the same value
                    // InteractionStatus checks.
                    _interactionData.Add(new Point(proofTotal.SelectedBoltProof.x.get_Value(_railLinearUnit), proofTotal.SelectedBoltProof.Sqrt_BetaNds2_BetaVds2));


                    _pullProofData.Add(new Point(RailLength, 0));
                    _lateralPullProofData.Add(new Point(RailLength, 0));
                    _interactionData.Add(new Point(RailLength, 0));

                }
            }
        }

        /// <summary>
        /// Only a value strictly below the limit passes, so a utilization equal to
        /// MaxStressUtilization counts as failed.
        /// </summary>
        private bool ProofIsSuccesfull(double proof)
        {
            return (proof < ProgramProperties.MaxStressUtilization);
        }
        #region Properties


        public override string HeaderText
        {
            get
            {
                return GeneralResource.ResultOverviewForScrew;
            }
        }

        public string PullProofDescription
        {
            get
            {
                return GeneralResource.TensionProof + ":";
            }
        }

        public string LateralPullProofDescription
        {
            get
            {
                return GeneralResource.ShearProof + ":";
            }
        }

        public string InteractionDescription
        {
            get
            {
                return GeneralResource.Interaction + ":";
            }
        }

        public string XAxisDescription
        {
            get
            {
                // Puts the unit symbol in brackets after the rail length label, matching the unit
                // of the x values.
                return string.Format("{0} [{1}]", GeneralResource.RailLength, _railLinearUnit);
            }

        }

        public string YAxisDescription
        {
            get
            {
                return GeneralResource.utilization;
            }

        }

        public ProofStatus PullProofStatus
        {
            get
            {
                // Each read builds a new ProofStatus from the current selected proof. A missing
                // proof gets the error icon, the same as a failed one.
                var proofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalEOTA>();
                if (proofTotal.SelectedBoltProof != null && ProofIsSuccesfull(proofTotal.SelectedBoltProof.BetaNd_s))
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }

        public ProofStatus LateralPullProofStatus
        {
            get
            {
                var proofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalEOTA>();
                if (proofTotal.SelectedBoltProof != null && ProofIsSuccesfull(proofTotal.SelectedBoltProof.BetaVd_s))
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }

        public ProofStatus InteractionStatus
        {
            get
            {
                var proofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalEOTA>();
                if (proofTotal.SelectedBoltProof != null && ProofIsSuccesfull(proofTotal.SelectedBoltProof.Sqrt_BetaNds2_BetaVds2))
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }

        /// <summary>
        /// The setters only swap the collection reference; the points filled in the constructor
        /// belong to the original collections.
        /// </summary>
        public PointCollection PullProofData
        {
            get { return _pullProofData; }
            set { _pullProofData = value; }
        }

        public PointCollection LateralPullProofData
        {
            get { return _lateralPullProofData; }
            set { _lateralPullProofData = value; }
        }

        public PointCollection InteractionData
        {
            get { return _interactionData; }
            set { _interactionData = value; }
        }

        #endregion

    }
}
