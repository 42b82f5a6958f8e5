/*
 * Builds the EOTA rail summary chart: one curve each for channel-lip, bending and anchor proofs.
 * It creates the detailed summary view models for each proof group and reads their point
 * collections. For channel lips and anchors it keeps only the series with the highest peak
 * utilization. The constructor gets both services before calling `GetProofData`, because that
 * method reads the selected rail's length through them. The three status icons come straight from
 * the `IsSuccessful` flags of the rail's EOTA proof parts, not from the curves.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryRailEotaViewModel : ResultViewModelBase
    {
        private IMeasurementService _measurementService;
        public SummaryRailEotaViewModel()
        {
            // These empty collections are replaced in `GetProofData` by collections taken from the
            // detailed view models.
            _channelLipsProofData = new PointCollection();
            _bendingProofData = new PointCollection();
            _anchorProofData = new PointCollection();

            _measurementService = Services.ApplicationServices.getService<IMeasurementService>();

            _calculationService = Services.ApplicationServices.getService<ICalculationService>();


            GetProofData();
        }

        #region Member

        private PointCollection _channelLipsProofData;
        private PointCollection _bendingProofData;
        private PointCollection _anchorProofData;

        ICalculationService _calculationService;

        #endregion

        #region Methode
        private void GetProofData()
        {
            // The length is stored in the base class; here it is converted with the unit object,
            // while the ICC channel-lip view model passes the unit symbol.
            this.RailLength = _calculationService.SelectedRail.Properties.Length.Value(_measurementService.RailLinearUnit);

            // Each detailed view model computes its own series when it is constructed, so its
            // collections can be read right after `new`.
            SummaryChannelLipsViewModel vhc = new SummaryChannelLipsViewModel();
            SummaryBendingResistanceViewModel vhb = new SummaryBendingResistanceViewModel();
            SummaryAnchorProofsViewModel vhn = new SummaryAnchorProofsViewModel();

            // Tension, shear and interaction are reduced to one curve: whichever of the three has
            // the largest peak, with ties going to the later one.
            var channelLipsProofData = vhc.PullProofData;
            channelLipsProofData = GetMaxProof(channelLipsProofData, vhc.LateralPullProofData);
            channelLipsProofData = GetMaxProof(channelLipsProofData, vhc.InteractionData);

            _channelLipsProofData = channelLipsProofData;
            // Bending has only one series, so it is used as it is, without a comparison.
            _bendingProofData = vhb.BendingProofData;
            // Eight anchor failure series are compared in turn. The current winner is passed as
            // `c1` and the next series as `c2`, so the curve with the highest peak survives.
            var anchorProofData = vhn.ConcreteChamferData;
            anchorProofData = GetMaxProof(anchorProofData, vhn.ConicalAndNormalConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.ConicalAndRetralConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.ConicalConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.ExtractionData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.RetralConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.SteelCollapseData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.ConnectionAnchorChannelData);

            _anchorProofData = anchorProofData;
        }

        /// <summary>
        /// Compares whole series by their highest y value and returns one of the two collections
        /// unchanged; it does not merge them point by point. Both maxima start at 0, so an empty or
        /// all-negative series counts as 0.
        /// </summary>
        private PointCollection GetMaxProof(PointCollection c1, PointCollection c2)
        {
            double maxY1 = 0.0;
            double maxY2 = 0.0;
            foreach (Point p in c1)
            {
                maxY1 = Math.Max(maxY1, p.Y);
            }
            foreach (Point p in c2)
            {
                maxY2 = Math.Max(maxY2, p.Y);
            }

            // Only a strictly higher peak keeps `c1`; on a tie `c2` is returned. For example,
            // peaks 0.8 and 1.2 return `c2`, and peaks 0.9 and 0.9 also return `c2`.
            if (maxY1 > maxY2)
            {
                return c1;
            }
            return c2;
        }

        #endregion

        #region Eigenschaften

        public override string HeaderText
        {
            get { return GeneralResource.ResultOverviewForChannelProof; }
        }

        public string ChannelLipsProofDescription
        {
            get
            {
                return $"{GeneralResource.ChannelLipFailure}: ({GeneralResource.MaximumLoad})";
            }
        }
        public string BendingProofDescription
        {
            get
            {
                return $"{GeneralResource.BendingFailure}: ({GeneralResource.MaximumLoad})";
            }
        }
        public string AnchorProofDescription
        {
            get
            {
                return $"{GeneralResource.AnchorProof}: ({GeneralResource.MaximumLoad})";
            }
        }
        public string XAxisDescription
        {
            get
            {
                return GeneralResource.RailLength;
            }
        }
        public string YAxisDescription
        {
            get
            {
                return GeneralResource.utilization;
            }
        }

        /// <summary>
        /// A direct cast is used, so this status expects the selected rail's proof to be an EOTA
        /// proof.
        /// </summary>
        public ProofStatus ChannelLipsProofStatus
        {
            get
            {
                if (((IRailProofEOTA)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal.IsSuccessful)
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }
        public ProofStatus BendingProofStatus
        {
            get
            {
                if (((IRailProofEOTA)_calculationService.SelectedRail.Proof).BendingResistance.IsSuccessful)
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }
        public ProofStatus AnchorProofStatus
        {
            get
            {
                if (((IRailProofEOTA)_calculationService.SelectedRail.Proof).AnchorProofTotal.IsSuccessful)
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
        /// The setters only swap references and raise no change notification.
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

        #endregion
    }
}
