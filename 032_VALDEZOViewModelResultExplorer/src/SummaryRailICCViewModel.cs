/*
 * Builds the ICC rail summary chart in the same way as the EOTA summary, but from the ICC proof
 * view models. It reduces the channel-lip and anchor groups to the one series with the highest
 * peak utilization and takes the bending series directly. The channel-lip series come from
 * `SummaryChannelLipsICCViewModel`, whose getters return its own collections. The fields here
 * therefore refer to those same `PointCollection` objects and do not copy them. Status icons are
 * read from the `IsSuccessful` flags of the rail's ICC proof parts.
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
    public class SummaryRailICCViewModel : ResultViewModelBase
    {
        private IMeasurementService _measurementService;
        /// <summary>
        /// The collections start empty but are overwritten in `GetProofData`; both services are
        /// fetched before that call because it uses them.
        /// </summary>
        public SummaryRailICCViewModel()
        {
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
            this.RailLength = _calculationService.SelectedRail.Properties.Length.Value(_measurementService.RailLinearUnit);

            // Constructing these view models runs their data loading at once; the channel-lip one
            // fills its series from the selected bolt's diameter.
            SummaryChannelLipsICCViewModel vhc = new SummaryChannelLipsICCViewModel();
            SummaryBendingResistanceICCViewModel vhb = new SummaryBendingResistanceICCViewModel();
            SummaryAnchorProofsICCViewModel vhn = new SummaryAnchorProofsICCViewModel();

            // The channel-lip series each end with a zero point at the rail length, which cannot
            // raise a peak, because `GetMaxProof` starts from 0.
            var channelLipsProofData = vhc.PullProofData;
            channelLipsProofData = GetMaxProof(channelLipsProofData, vhc.LateralPullProofData );
            channelLipsProofData = GetMaxProof(channelLipsProofData, vhc.InteractionData );

            _channelLipsProofData =  channelLipsProofData;
            // Bending has a single series and is taken over without a comparison.
            _bendingProofData = vhb.BendingProofData;
            // Nine anchor series are compared in order, including two interaction series that the
            // EOTA summary does not have. On equal peaks the later series in the chain wins.
            var anchorProofData = vhn.ConcreteChamferData;
            anchorProofData = GetMaxProof(anchorProofData, vhn.ConicalAndNormalConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.ConicalAndRetralConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.ConicalConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.ExtractionData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.RetralConcreteChamferData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.SteelCollapseData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.NsaNsc_VsaVsc_VsaxVscxInteractionData);
            anchorProofData = GetMaxProof(anchorProofData, vhn.Nnc_Vncy_VncxInteractionData);

            _anchorProofData = anchorProofData;

        }

        /// <summary>
        /// Returns whichever input has the higher peak y value, starting from 0. An empty series
        /// therefore loses to any series with a positive value, and a tie returns `c2`.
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
        /// Cast directly to the ICC proof type; the result reflects the proof's own flag, not the
        /// curve chosen above.
        /// </summary>
        public ProofStatus ChannelLipsProofStatus
        {
            get
            {
                if (((IRailProofICC)_calculationService.SelectedRail.Proof).LocalFlexureOfLipsProofTotal.IsSuccessful)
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
                if (((IRailProofICC)_calculationService.SelectedRail.Proof).BendingResistance.IsSuccessful)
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
                if (((IRailProofICC)_calculationService.SelectedRail.Proof).AnchorProofTotal.IsSuccessful)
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
        /// The setter replaces the reference only; nothing notifies a bound view of the change.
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
