/*
 * Builds the chart series and status icons for the channel-lip proofs of the ICC rail. The
 * constructor reads the unit symbol and creates three empty point collections. It then fetches the
 * lip proofs for the selected bolt's diameter and fills the collections at once through
 * `GetProofData`. Each bolt proof adds one point per series: its rail position and its tension,
 * shear or interaction utilization. Every series is then closed with a zero point at the rail end.
 * The status properties all look up the governing bolt proof through `GetMaxProofBoltIndex` and
 * map one of its values to an OK or error icon.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryChannelLipsICCViewModel : ResultViewModelBase
    {
        private IMeasurementService _measurementService;
        public SummaryChannelLipsICCViewModel()
        {
            // If the measurement service is missing, `_railLinearUnit` stays null, and it is later
            // used for every position conversion and for the x-axis label.
            _measurementService = Services.ApplicationServices.getService<IMeasurementService>();

            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }

            // The collections must exist before `GetProofData` runs, because that method adds
            // points to them and does not create them.
            _pullProofData = new PointCollection();
            _lateralPullProofData = new PointCollection();
            _interactionData = new PointCollection();

            _calculationService = Services.ApplicationServices.getService<ICalculationService>();
            if (_calculationService != null)
            {
                _lipsProofs = (_calculationService.SelectedRail.Proof as IRailProofICC).LocalFlexureOfLipsProofTotal;
                // `_diameterProof` holds only the bolt proofs that match the selected bolt's
                // diameter; it is set only when the calculation service is present.
                _diameterProof = _lipsProofs.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            }
            // Runs last, after the unit, collections and proofs are set, because it depends on all
            // three.
            GetProofData();
        }

        #region member

        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;

        private ICalculationService _calculationService;

        private ILocalFlexureOfLipsProofTotalICC _lipsProofs;
        /// <summary>
        /// Bolt proofs for the selected diameter; these give the points of all three series and the
        /// governing entry behind each status property.
        /// </summary>
        private IList<ILocalFlexureOfLipsBoltProofICC> _diameterProof;

        /// <summary>
        /// Unit symbol text, not the unit object; positions are converted with `Value(symbol)` and
        /// the symbol is also printed in the x-axis label.
        /// </summary>
        private string _railLinearUnit;

        #endregion



        #region method

        /// <summary>
        /// Leaves all three series empty when the calculation service is missing or no bolt proof
        /// matches the diameter. In that case the closing zero point is not added either.
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null && _diameterProof.Count > 0)
            {
                this.RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);

                var maxBetaNsl = 1.0;
                var maxBetaVsl = 1.0;
                var maxBetaInteraction = 1.0;
                foreach (ILocalFlexureOfLipsBoltProofICC p in _diameterProof)
                {
                    // Each bolt gives one point per series at the same x, so the three collections
                    // stay the same length and in the same order as `_diameterProof`.
                    _pullProofData.Add(new Point(p.x.Value(_railLinearUnit), p.BetaNsl));
                    _lateralPullProofData.Add(new Point(p.x.Value(_railLinearUnit), p.BetaVsl));
                    _interactionData.Add(new Point(p.x.Value(_railLinearUnit), p.BetaInteraction));

                    maxBetaNsl = p.BetaNsl > maxBetaNsl ? p.BetaNsl : maxBetaNsl;
                    maxBetaVsl = p.BetaVsl > maxBetaVsl ? p.BetaVsl : maxBetaVsl;
                    maxBetaInteraction = p.BetaInteraction > maxBetaInteraction ? p.BetaInteraction : maxBetaInteraction;

                }

                // The series end at the rail length with utilization 0. For example, bolts at 100
                // and 400 on a 600 rail give x values 100, 400 and 600.
                _pullProofData.Add(new Point(RailLength, 0.0));
                _lateralPullProofData.Add(new Point(RailLength, 0.0));
                _interactionData.Add(new Point(RailLength, 0.0));
            }
        }

        /// <summary>
        /// Strictly below the limit counts as a pass, so a utilization equal to
        /// `MaxStressUtilization` gets the error icon.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }

        #endregion

        #region E I G E N S C H A F T E N

        public override string HeaderText
        {
            get { return GeneralResource.ResultOverviewForChannelLipFailure; }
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
                // With no matching bolt proof, `l` is null and the tension status falls through to
                // the error icon. Otherwise the proof at the governing index for the diameter is
                // checked.
                ILocalFlexureOfLipsBoltProofICC l = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                if (l != null && ProofIsSuccesfull(l.BetaNsl))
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
                // Same lookup as the tension status, but tested on the shear utilization
                // `BetaVsl`.
                ILocalFlexureOfLipsBoltProofICC l = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                if (l != null && ProofIsSuccesfull(l.BetaVsl))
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
                // Same lookup, tested on the interaction utilization.
                ILocalFlexureOfLipsBoltProofICC l = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                if (l != null && ProofIsSuccesfull(l.BetaInteraction))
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
        /// Unlike the other statuses, this one depends on the boolean spacing check and also
        /// carries a message for the view.
        /// </summary>
        public ProofStatus BoltDistanceStatus
        {
            get
            {
                ILocalFlexureOfLipsBoltProofICC l = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                if (l != null && l.IsBoltDistanceSuccessful)
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico", Message = "Die vorhandenen Schraubenabstände halten den Mindestabstand ein." };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico", Message = "Der vorhandene Schraubenabstand ist kleiner als der Mindestabstand." };
                }

            }
        }
        /// <summary>
        /// True only when a governing proof exists and its spacing check fails. With no bolt proofs
        /// this is false, even though `BoltDistanceStatus` then shows the error icon.
        /// </summary>
        public bool BoltDistanceError_Visibility
        {
            get
            {
                ILocalFlexureOfLipsBoltProofICC l = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                return (l != null) && !(l.IsBoltDistanceSuccessful);
            }
        }

        /// <summary>
        /// The setter replaces the collection reference without any change notification, so a bound
        /// view updates only if it reads the property again.
        /// </summary>
        public PointCollection PullProofData
        {
            get
            {
                return _pullProofData;
            }

            set
            {
                _pullProofData = value;
            }
        }
        public PointCollection LateralPullProofData
        {
            get
            {
                return _lateralPullProofData;
            }

            set
            {
                _lateralPullProofData = value;
            }
        }
        public PointCollection InteractionData
        {
            get
            {
                return _interactionData;
            }

            set
            {
                _interactionData = value;
            }
        }

        #endregion
    }
}
