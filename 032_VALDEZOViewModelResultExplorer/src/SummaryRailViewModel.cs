/*
 * Gathers utilization-over-rail-length curves for the selected rail's channel lip, bending and
 * anchor proofs, plus a pass or fail icon for each. The constructor reads the rail length and,
 * through three summary view models, each proof's curves. Where a group has several curves,
 * GetMaxProof keeps the one with the highest peak. The status properties read the selected rail's
 * proof as IRailProofETAD on every read, so this view model needs a selected rail at construction
 * and an ETAD proof for its status icons.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;
using System;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryRailViewModel : ResultViewModelBase
    {
        private PointCollection _channelLipsProofData; // summary data over the valuated rail lengths  
        private PointCollection _bendingProofData; // summary data over the valuated rail lengths
        private PointCollection _anchorProofData;
        /// <summary>
        /// Supplies the linear unit in which RailLength is expressed.
        /// </summary>
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();
        ICalculationService _calculationService;

        public override string HeaderText
        {
            get
            {
                return Resources.GeneralResource.ResultOverviewForChannelProof;
            }
        }
        /// <summary>
        /// GetProofData runs only from here, so the three collections reflect the rail selected
        /// when this instance was created.
        /// </summary>
        public SummaryRailViewModel()
        {
            _channelLipsProofData = new PointCollection();
            _bendingProofData = new PointCollection();
            _anchorProofData = new PointCollection();
            _calculationService = ApplicationServices.getService<ICalculationService>();
            GetProofData(); // get summary data for the 3 proofs we need first
        }

        private void GetProofData()
        {
            // Requires a selected rail; the length is converted to the unit configured in the
            // measurement service.
            RailLength = _calculationService.SelectedRail.Properties.Length.Value(_measurementService.RailLinearUnit);

            SummaryChannelLipsViewModel summaryChannelLipsVm = new SummaryChannelLipsViewModel();
            SummaryBendingResistanceViewModel summaryBendingResistanceVm = new SummaryBendingResistanceViewModel();
            SummaryAnchorProofsViewModel summaryAnchorProofsVM = new SummaryAnchorProofsViewModel();

            // for ChannelLips Proof
            PointCollection max = summaryChannelLipsVm.PullProofData;
            // Chained comparison: the running winner is compared with each next curve, so the
            // group ends with the single curve whose peak is highest, ties going to the later
            // curve.
            max = GetMaxProof(max, summaryChannelLipsVm.LateralPullProofData);
            max = GetMaxProof(max, summaryChannelLipsVm.InteractionData);
            _channelLipsProofData = max;

            // For Bending Proof 
            _bendingProofData = summaryBendingResistanceVm.BendingProofData; // only one data here

            // For Anchor Proof
            max = summaryAnchorProofsVM.ConcreteChamferData;
            // Same chaining over all eight anchor curves.
            max = GetMaxProof(max, summaryAnchorProofsVM.ConicalAndNormalConcreteChamferData);
            max = GetMaxProof(max, summaryAnchorProofsVM.ConicalAndRetralConcreteChamferData);
            max = GetMaxProof(max, summaryAnchorProofsVM.ConicalConcreteChamferData);
            max = GetMaxProof(max, summaryAnchorProofsVM.ExtractionData);
            max = GetMaxProof(max, summaryAnchorProofsVM.RetralConcreteChamferData);
            max = GetMaxProof(max, summaryAnchorProofsVM.SteelCollapseData);
            max = GetMaxProof(max, summaryAnchorProofsVM.ConnectionAnchorChannelData);
            _anchorProofData = max; 
        }

        /// <summary>
        /// Returns pointcollection containing points with maximum utilization for given length
        /// </summary>
        /// <param name="c1">PointCollection of gathered proof data</param>
        /// <param name="c2">PointCollection of gathered proof data</param>
        private PointCollection GetMaxProof(PointCollection c1, PointCollection c2)
        {
            // Peaks start at 0, so a curve with no points or only negative values counts as peak
            // 0. The whole winning collection is returned, not a point-by-point maximum. Example:
            // peaks 0.7 and 0.9 return c2; peaks 0.9 and 0.9 also return c2, because only a
            // strictly larger c1 wins; two empty collections return c2.
            double ch1 = 0;
            double ch2 = 0;
            foreach (Point p in c1)
            {
                ch1 = Math.Max(ch1, p.Y);
            }

            foreach (Point p in c2)
            {
                ch2 = Math.Max(ch2, p.Y);
            }

            if (ch1 > ch2)
            { return c1; }

            return c2;
        }

        public string ChannelLipsProofDescription => $"{Resources.GeneralResource.ChannelLipFailure}: ({Resources.GeneralResource.MaximumLoad})";

        public string BendingProofDescription => $"{Resources.GeneralResource.BendingFailure}: ({Resources.GeneralResource.MaximumLoad})";

        public string AnchorProofDescription => $"{Resources.GeneralResource.AnchorProof}: ({Resources.GeneralResource.MaximumLoad})";
        public string XAxisDescription => Resources.GeneralResource.RailLength;

        public string YAxisDescription => Resources.GeneralResource.utilization;

        /// <summary>
        /// The direct cast throws InvalidCastException for a proof that is not IRailProofETAD. A
        /// new ProofStatus holding the OK or error icon path is created on every read.
        /// </summary>
        public ProofStatus ChannelLipsProofStatus
        {
            get
            {
                if (((IRailProofETAD)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal.IsSuccessful)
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
        /// Same pattern for the bending resistance result.
        /// </summary>
        public ProofStatus BendingProofStatus
        {
            get
            {
                if (((IRailProofETAD)_calculationService.SelectedRail.Proof).BendingResistance.IsSuccessful)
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
        /// Same pattern for the total anchor proof result.
        /// </summary>
        public ProofStatus AnchorProofStatus
        {
            get
            {
                if (((IRailProofETAD)_calculationService.SelectedRail.Proof).AnchorProofTotal.IsSuccessful)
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
        /// This setter and the two below store the value without raising a change notification.
        /// </summary>
        public PointCollection ChannelLipsProofData
        {
            get
            {
                return _channelLipsProofData;
            }

            set
            {
                _channelLipsProofData = value;
            }
        }

        public PointCollection BendingProofData
        {
            get
            {
                return _bendingProofData;
            }

            set
            {
                _bendingProofData = value;
            }
        }

        public PointCollection AnchorProofData
        {
            get
            {
                return _anchorProofData;
            }

            set
            {
                _anchorProofData = value;
            }
        }
    }
}
