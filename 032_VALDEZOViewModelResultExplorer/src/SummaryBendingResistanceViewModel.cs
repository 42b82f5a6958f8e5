/*
 * Builds the summary for the bending-resistance proof of the selected rail: a status icon and a
 * two-point chart series. The constructor reads the rail length unit symbol first, because
 * GetProofData converts every length into that unit. The calculation service supplies the rail,
 * its length and the bending proof. The chart data is filled once, in the constructor, whereas
 * BendingProofStatus reads the proof again on every get.
 */
using System.Windows;
using System.Windows.Media;
using VALDEZO.Contracts;
using SellaVia.Measurement;
using VALDEZO.Services;
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{
	public class SummaryBendingResistanceViewModel : ResultViewModelBase
    {
        private PointCollection _bendingProofData;
        private string _railLinearUnit;

        private ICalculationService _calculationService = ApplicationServices.getService<ICalculationService>();
        private IMeasurementService _measurementService = ApplicationServices.getService<IMeasurementService>();

        public SummaryBendingResistanceViewModel()
        {
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit.Symbol;
            }
            _bendingProofData = new PointCollection();
            GetProofData();
        }

        /// <summary>
        /// Fills the series with two points: the position xMax against its utilization BetaM_flex,
        /// then the rail end at zero utilization. For example, xMax 1.2, BetaM_flex 0.8 and a rail
        /// length of 3.0 give (1.2, 0.8) and (3.0, 0). RailLength is also stored in the inherited
        /// base property.
        /// </summary>
        private void GetProofData()
        {
            if (_calculationService != null)
            {
                IBendingResistanceChannelProofETAD proof = _calculationService?.SelectedRail?.Proof?.getAs<IRailProofETAD>().BendingResistance;
                this.RailLength = _calculationService.SelectedRail.Properties.Length.Value(_railLinearUnit);

                _bendingProofData.Add(new Point(proof.xMax.Value(_railLinearUnit), proof.BetaM_flex));
                _bendingProofData.Add(new Point(RailLength, 0));
            }
        }

        #region Private Methods


        /// <summary>
        /// Only a value strictly below ProgramProperties.MaxStressUtilization passes; a value equal
        /// to the limit counts as failing.
        /// </summary>
        private bool ProofIsSuccesfull(double p)
        {
            return p < ProgramProperties.MaxStressUtilization;
        }
        #endregion


        #region public Porperties
        public override string HeaderText => GeneralResource.ResultOverviewForBendingFailure;
        public string BendingProofDescription => GeneralResource.BendingProofResistance + ":";
        public string XAxisDescription => $"{GeneralResource.RailLength} [{_railLinearUnit}]";
        public string YAxisDescription => GeneralResource.utilization;
        public ProofStatus BendingProofStatus
        {
            get
            {
                var proof = _calculationService.SelectedRail.Proof.getAs<IRailProofETAD>().BendingResistance;
                if (ProofIsSuccesfull(proof.BetaM_flex))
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
        public PointCollection BendingProofData { get => _bendingProofData; set => _bendingProofData = value; }


        #endregion
    }
}
