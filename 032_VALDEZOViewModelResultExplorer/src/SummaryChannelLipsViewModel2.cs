/*
 * Prepares the chart data and status icons for the channel-lips flexure summary of the selected
 * rail and bolt diameter. The constructor fetches the ETAD lips proofs for that diameter and fills
 * three point series: tension, shear and interaction utilisation along the rail. The view reads
 * these through the PointCollection properties. The status properties judge the bolt proof that
 * the proof total names as governing for the diameter. Text hands the detailed report to a fresh
 * ChannelLipsViewModels, and the series are filled only in the constructor.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using SellaVia.Measurement;
using VALDEZO.Services;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryChannelLipsViewModel2 : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        #region Internal Fields
        private ICalculationService _calculationService;
        private ILocalFlexureOfLipsProofTotalETAD _lipsProofs;
        /// <summary>
        /// This field initialiser runs before the constructor body, so the unit symbol can be read
        /// there.
        /// </summary>
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();
        /// <summary>
        /// Bolt proofs for the selected diameter, in the order the proof total returns them. The
        /// series and the status properties both read from this list.
        /// </summary>
        private IList<ILocalFlexureOfLipsBoltProofETAD> _diameterProof;
        private PointCollection _pullProofData;
        private PointCollection _lateralPullProofData;
        private PointCollection _interactionData;
        /// <summary>
        /// The unit symbol is used both for the x-coordinates and for the x-axis caption. It stays
        /// null when no measurement service is found.
        /// </summary>
        private string _railLinearUnit;
        #endregion

        #region Constructors
        public SummaryChannelLipsViewModel2()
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
                // Assumes the selected rail carries an ETAD proof.
                _lipsProofs = (_calculationService.SelectedRail.Proof as IRailProofETAD).LocalFlexureOfLipsProofTotal;
                _diameterProof = _lipsProofs.GetProofOfDiameter(_calculationService.SelectedBolt.Geometry.Diameter);
            }

            // Must run after the unit symbol and the three collections are set, because it
            // converts positions to that unit and adds to the series.
            GetProofData();
        }

        private void GetProofData()
        {
            // An empty diameter proof list leaves all three series empty.
            if (_calculationService != null && _diameterProof.Count > 0)
            {
                // RailLength, in the rail linear unit, becomes the x-coordinate of each series'
                // closing zero point.
                RailLength = _calculationService.SelectedRail.Properties.Length.get_Value(_railLinearUnit);
                AddMaxPoint();
                AddMinPoint();
                ComputePullMaxUti();
                ComputeLateralMaxUti();
                ComputeInteractionMaxUti();
            }
        }
        /// <summary>
        /// Puts the utilisation limit at the rail start into every series, so each chart reaches
        /// at least the limit.
        /// </summary>
        private void AddMaxPoint()
        {
            _pullProofData.Add(new Point(0, ProgramProperties.MaxStressUtilization));
            _lateralPullProofData.Add(new Point(0, ProgramProperties.MaxStressUtilization));
            _interactionData.Add(new Point(0, ProgramProperties.MaxStressUtilization));
        }

        /// <summary>
        /// Puts a zero point at the rail start into every series, so each chart starts at zero.
        /// </summary>
        private void AddMinPoint()
        {
            _pullProofData.Add(new Point(0, 0));
            _lateralPullProofData.Add(new Point(0, 0));
            _interactionData.Add(new Point(0, 0));
        }

        /// <summary>
        /// Adds one point per bolt at its position with its tension utilisation, then closes the
        /// series with zero at the rail end. Example: bolts at 100 and 300 on a rail of 1000 with
        /// 0.4 and 0.7 give (0,limit), (0,0), (100,0.4), (300,0.7), (1000,0).
        /// </summary>
        private void ComputePullMaxUti()
        {
            double maxUti = 1;

            foreach (ILocalFlexureOfLipsBoltProofETAD proof in _diameterProof)
            {
                _pullProofData.Add(new Point(proof.x.get_Value(_railLinearUnit), proof.BetaNRd_s_l));
                maxUti = (proof.BetaNRd_s_l > maxUti) ? proof.BetaNRd_s_l : maxUti;
            }
            _pullProofData.Add(new Point(RailLength, 0));
        }

        /// <summary>
        /// Same pattern as the tension series, using each bolt's shear utilisation.
        /// </summary>
        private void ComputeLateralMaxUti()
        {
            double maxUti = 1;

            foreach (ILocalFlexureOfLipsBoltProofETAD proof in _diameterProof)
            {
                _lateralPullProofData.Add(new Point(proof.x.get_Value(_railLinearUnit), proof.BetaVRd_s_l));
                maxUti = (proof.BetaVRd_s_l > maxUti) ? proof.BetaVRd_s_l : maxUti;
            }
            _lateralPullProofData.Add(new Point(RailLength, 0));
        }

        /// <summary>
        /// Same pattern again, using each bolt's interaction value inter_s_l.
        /// </summary>
        private void ComputeInteractionMaxUti()
        {
            double maxUti = 1;

            foreach (ILocalFlexureOfLipsBoltProofETAD proof in _diameterProof)
            {
                _interactionData.Add(new Point(proof.x.get_Value(_railLinearUnit), proof.inter_s_l));
                maxUti = (proof.inter_s_l > maxUti) ? proof.inter_s_l : maxUti;
            }
            _interactionData.Add(new Point(RailLength, 0));
        }


        /// <summary>
        /// Only a value strictly below the limit passes; a value equal to the limit gets the error
        /// icon.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }
        #endregion

        #region Public Properties
        public override string HeaderText
        {
            get { return GeneralResource.ResultOverview2ForChannelLipsFailure; }
        }

        public string Text
        {
            get{
                // A new detail view model is built on every read, so its text is recomputed each
                // time.
                var detailViewModel = new ChannelLipsViewModels();
                return detailViewModel.Text;
            }
        }

        public string PullProofDescription
        {
            get { return GeneralResource.TensionProof + ":"; }
        }

        public string LateralPullProofDescription
        {
            get { return GeneralResource.ShearProof + ":"; }
        }

        public string InteractionDescription
        {
            get {return GeneralResource.Interaction+":";}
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
                    // Picks the bolt that the total reports as governing for the diameter; that
                    // index has to lie inside _diameterProof.
                    ILocalFlexureOfLipsBoltProofETAD proof = _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)];
                    if (ProofIsSuccesfull(proof.BetaNRd_s_l))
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

        public ProofStatus LateralPullProofStatus
        {
            get
            {
                    // Uses the same governing bolt as PullProofStatus, judged on shear.
                    ILocalFlexureOfLipsBoltProofETAD proof = _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)];
                    if (ProofIsSuccesfull(proof.BetaVRd_s_l))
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

        public ProofStatus InteractionStatus
        {
            get
            {
                // Same governing bolt again, judged on its interaction value.
                ILocalFlexureOfLipsBoltProofETAD proof = _diameterProof[_lipsProofs.GetMaxProofBoltIndex(_calculationService.SelectedBolt.Geometry.Diameter)];
                if (ProofIsSuccesfull(proof.inter_s_l))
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

        /// <summary>
        /// The setters only swap the stored collection.
        /// </summary>
        public PointCollection PullProofData
        {
            get { return _pullProofData; }
            set
            {
                _pullProofData = value;
            }
        }
        public PointCollection LateralPullProofData
        {
            get { return _lateralPullProofData; }
            set
            {
                _lateralPullProofData = value;
            }
        }

        public PointCollection InteractionData
        {
            get { return _interactionData; }
            set
            {
                _interactionData = value;
            }
        }

        #endregion
    }
}
