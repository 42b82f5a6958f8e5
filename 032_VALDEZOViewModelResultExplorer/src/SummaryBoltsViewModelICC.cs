/*
 * Supplies the ICC counterpart of the bolt summary chart: tension, shear and interaction
 * utilization of the selected bolt proof as point series along the rail, with labels and OK/error
 * status icons. The constructor takes the rail unit symbol, creates the three series and fills
 * them once, so they reflect the proof selected at construction. The status getters instead look
 * up the current proof on every read. Shear prefers the lever-arm result, and the series and the
 * shear status make the same choice.
 */
using SellaVia.Measurement;
using System.Windows;
using System.Windows.Media;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{

    public class SummaryBoltsViewModelICC : ResultViewModelBase
    {

        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;

        /// <summary>
        /// Both services are resolved in field initializers, ahead of the constructor body that
        /// depends on them.
        /// </summary>
        private ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();
        /// <summary>
        /// Null when no measurement service is available. It is shared by the length reads and the
        /// x-axis label, so both agree on the unit.
        /// </summary>
        private string _railLinearUnit;


        public SummaryBoltsViewModelICC()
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


        private void GetProofData()
        {
            if (_calculationService != null)
            {
                // A direct cast: BoltProofTotal must implement IBoltProofTotalICC, otherwise an
                // InvalidCastException is thrown here.
                var boltProofTotal = (IBoltProofTotalICC)_calculationService.BoltProofTotal;

                // No selected proof leaves all three series empty and RailLength unchanged.
                if (boltProofTotal.SelectedBoltProof != null)
                {
                    RailLength = _calculationService.SelectedRail.Properties.Length.get_Value(_railLinearUnit);

                    // The lever-arm value is taken unless it is below 0.001, in which case
                    // BetaV_ss is used. For example, BetaV_ssM 0 with BetaV_ss 0.35 plots 0.35,
                    // while BetaV_ssM 0.6 plots 0.6.
                    var beta_vss = (boltProofTotal.SelectedBoltProof.BetaV_ssM < 0.001)
                        ? boltProofTotal.SelectedBoltProof.BetaV_ss : boltProofTotal.SelectedBoltProof.BetaV_ssM;

                    // The x value is the bolt's position converted to the rail unit, so it shares
                    // an axis with RailLength.
                    _pullProofData.Add(new Point(boltProofTotal.SelectedBoltProof.x.get_Value(_railLinearUnit), boltProofTotal.SelectedBoltProof.BetaN_ss));
                    _lateralPullProofData.Add(new Point(boltProofTotal.SelectedBoltProof.x.get_Value(_railLinearUnit), beta_vss));
                    // The interaction series uses BetaNss2_BetaVss2, the same value the text
                    // report shows on its interaction line.
                    _interactionData.Add(new Point(boltProofTotal.SelectedBoltProof.x.get_Value(_railLinearUnit), boltProofTotal.SelectedBoltProof.BetaNss2_BetaVss2));


                    // Each series ends at the rail end with zero utilization. A bolt at 150 with
                    // BetaN_ss 0.8 on a rail of 1000 gives (150, 0.8) then (1000, 0).
                    _pullProofData.Add(new Point(RailLength, 0));
                    _lateralPullProofData.Add(new Point(RailLength, 0));
                    _interactionData.Add(new Point(RailLength, 0));

                }
            }
        }

        /// <summary>
        /// Only a value strictly below the limit passes. A utilization equal to
        /// MaxStressUtilization gets the error icon here, while the text report colours that same
        /// value green.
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
                // Shows the rail length label with the unit symbol in brackets, the same unit the
                // x values were read in.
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
                // Each read creates a new ProofStatus from the proof selected at that moment. A
                // missing proof falls to the error icon.
                var boltProofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalICC>();
                if (boltProofTotal.SelectedBoltProof != null && ProofIsSuccesfull(boltProofTotal.SelectedBoltProof.BetaN_ss))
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
                var boltProofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalICC>();
                // This status uses the same shear value as the chart: BetaV_ssM, or BetaV_ss when BetaV_ssM is below 0.001.
                if (boltProofTotal.SelectedBoltProof != null && ProofIsSuccesfull((boltProofTotal.SelectedBoltProof.BetaV_ssM < 0.001)
                    ? boltProofTotal.SelectedBoltProof.BetaV_ss : boltProofTotal.SelectedBoltProof.BetaV_ssM))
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
                // Checks BetaNss2_BetaVss2 against the same strict limit used for the other two
                // statuses.
                var boltProofTotal = _calculationService.BoltProofTotal.getAs<IBoltProofTotalICC>();
                if (boltProofTotal.SelectedBoltProof != null && ProofIsSuccesfull(boltProofTotal.SelectedBoltProof.BetaNss2_BetaVss2))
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
        /// The setters only replace the reference; the points filled in the constructor stay in the
        /// original collections.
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
