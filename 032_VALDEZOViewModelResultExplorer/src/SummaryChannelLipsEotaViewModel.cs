/*
 * Supplies a summary of channel-lip proofs under the EOTA model: header and axis labels, four
 * status icons, one visibility flag and three point series of utilisation along the rail. The
 * constructor reads the rail unit symbol, creates the empty series and fetches the calculation
 * service. It then takes the selected rail's lip proofs and the subset for the selected bolt
 * diameter, and fills the series once through GetProofData. Each status getter looks up the proof
 * at the index from GetMaxProofBoltIndex and shows the OK icon only when that value passes.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryChannelLipsEotaViewModel : ResultViewModelBase
    {
        public SummaryChannelLipsEotaViewModel() : base()
        {
            // _measurementService is a field initializer, so it is already set when this body
            // runs. If it is null, _railLinearUnit stays null and the axis label shows empty
            // brackets.
            if (_measurementService != null)
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;

            // The series are created before any service check, so their getters return empty
            // collections rather than null when no data gets filled.
            _pullProofData = new PointCollection();
            _lateralPullProofData = new PointCollection();
            _interactionData = new PointCollection();

            _calculationService = ApplicationServices.getService<ICalculationService>();

            // Without a calculation service, _lipsProofs and _diameterProof stay unset.
            // GetProofData tests the service before it touches _diameterProof.
            if (_calculationService != null)
            {
                _lipsProofs = _calculationService.SelectedRail.Proof.getAs<IRailProofEOTA>().LocalFlexureOfLipsProofTotal;
                _diameterProof = _lipsProofs.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            }

            // GetProofData is private and called only here, so the series reflect the rail and
            // bolt selected at construction time.
            GetProofData();
        }

        public override string HeaderText
        {
            get
            {
                return GeneralResource.ResultOverviewForChannelLipFailure;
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
            // The unit symbol read in the constructor appears in brackets after the rail-length
            // label.
            get { return $"{GeneralResource.RailLength} [{_railLinearUnit}]"; }
        }

        public string YAxisDescription
        {
            get { return GeneralResource.utilization; }
        }

        public ProofStatus PullProofStatus
        {
            get
            {
                // The index comes from the full lip-proof total for the selected diameter and is
                // applied to the diameter subset. An empty subset gives the error icon without any
                // lookup.
                var maxProof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                // Passing uses ProofIsSuccesfull, a strict less-than, so a utilisation equal to
                // the limit shows the error icon here.
                if ((maxProof != null) && (ProofIsSuccesfull(maxProof.BetaNRd_s_l)))
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                else
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus LateralPullProofStatus
        {
            get
            {
                var maxProof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                // Same lookup as the tension status, but judged by the shear utilisation
                // BetaVRd_s_l.
                if ((maxProof != null) && (ProofIsSuccesfull(maxProof.BetaVRd_s_l)))
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                else
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus InteractionStatus
        {
            get
            {
                var maxProof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;
                // Same lookup again, judged by Beta_Interaction.
                if ((maxProof != null) && (ProofIsSuccesfull(maxProof.Beta_Interaction)))
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                else
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
            }
        }

        public ProofStatus BoltDistanceStatus
        {
            get
            {
                var maxProof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;

                // The two messages are fixed German literals, not resource strings, so they stay
                // untranslated whatever the culture.
                if ((maxProof != null) && maxProof.IsBoltDistanceSuccessful)
                    return new ProofStatus {ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico", Message = "Die vorhandenen Schraubenabstände halten den Mindestabstand ein." };
                else
                    return new ProofStatus { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico", Message = "Der vorhandene Schraubenabstand ist kleiner als der Mindestabstand."};
            }
        }

        public bool BoltDistanceError_Visibility
        {
            get
            {
                var maxProof = _diameterProof.Count > 0 ? _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)] : null;

                // True only when a proof exists and its distance check failed. With no proofs this
                // is false, even though BoltDistanceStatus then shows the error icon.
                return (maxProof != null) && !maxProof.IsBoltDistanceSuccessful;
            }
        }

        public PointCollection PullProofData
        {
            get { return _pullProofData; }
            // The setters replace the collection without raising a change notification, so a bound
            // view keeps the old instance.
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

        private void GetProofData()
        {
            if ((_calculationService != null) && _diameterProof.Count > 0)
            {
                // Length is converted using the rail unit symbol, so the rail end and the x values
                // below share one unit.
                RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);

                double pullMax = 1;
                double lateralPullMax = 1;
                double interactionMax = 1;

                foreach (var eotaResult in _diameterProof)
                {
                    // Each proof adds one point per series: its x value in the rail unit, plotted
                    // against the rail-length axis, paired with the matching utilisation.
                    _pullProofData.Add(new Point(eotaResult.x.Value(_railLinearUnit), eotaResult.BetaNRd_s_l));
                    _lateralPullProofData.Add(new Point(eotaResult.x.Value(_railLinearUnit), eotaResult.BetaVRd_s_l));
                    _interactionData.Add(new Point(eotaResult.x.Value(_railLinearUnit), eotaResult.Beta_Interaction));

                    pullMax = eotaResult.BetaNRd_s_l > pullMax ? eotaResult.BetaNRd_s_l : pullMax;
                    lateralPullMax = eotaResult.BetaVRd_s_l > lateralPullMax ? eotaResult.BetaVRd_s_l : lateralPullMax;
                    interactionMax = eotaResult.Beta_Interaction > interactionMax ? eotaResult.Beta_Interaction : interactionMax;

                }

                // A closing point at (RailLength, 0) ends each series at the rail end on the zero
                // line. For example, proofs at 0.2 and 0.8 on a rail of 1.0 give three points per
                // series, the last being (1.0, 0).
                _pullProofData.Add(new Point(RailLength, 0));
                _lateralPullProofData.Add(new Point(RailLength, 0));
                _interactionData.Add(new Point(RailLength, 0));

            }
        }

        private bool ProofIsSuccesfull(double p)
        {
            // Strict less-than: a value exactly at MaxStressUtilization counts as failed.
            return p < ProgramProperties.MaxStressUtilization;
        }

        /// <summary>
        /// Initialized with the object, before the constructor body runs, which is why the
        /// constructor can test it for null.
        /// </summary>
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();
        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;
        private ICalculationService _calculationService;
        private ILocalFlexureOfLipsProofTotalEOTA _lipsProofs;
        /// <summary>
        /// Holds the proofs filtered to the selected bolt diameter. The series and all status
        /// getters read from this list.
        /// </summary>
        private IList<ILocalFlexureOfLipsBoltProofEOTA> _diameterProof;
        private string _railLinearUnit;

    }
}
