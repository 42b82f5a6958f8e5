/*
 * Builds the utilization chart series and the overall status for a DIBt rail proof. The rail is
 * chosen through `RailLocationIndex` among the calculation variations. The constructor only gets
 * the services and creates an empty series; `Init` must be called after `RailLocationIndex` is set
 * to fill it. Single loads are plotted at their own position, and load pairs at the midpoint of
 * their two positions. Infinite utilizations are capped at 10 so they can be drawn, and the series
 * ends with a zero point at the rail length.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryRailDIBtViewModel : ResultViewModelBase
    {
        private IMeasurementService _measurementService;
        public SummaryRailDIBtViewModel()
        {
            _measurementService = Services.ApplicationServices.getService<IMeasurementService>();
            if (_measurementService != null)
            {
                _railLinearUnit = _measurementService.RailLinearUnit; 
            }

            _proofPointsData = new PointCollection();

            _calculationService = Services.ApplicationServices.getService<ICalculationService>();

        }

        #region Member
        private PointCollection _proofPointsData;
        private ICalculationService _calculationService;
        private MeasurementUnit _railLinearUnit;
         #endregion

        #region Methode
        /// <summary>
        /// Kept apart from the constructor, so it can run after `RailLocationIndex` has been
        /// assigned. Calling it again appends a second set of points to the same collection.
        /// </summary>
        public void Init()
        {
            GetProofData();
        }
        private void GetProofData()
        {
            // Picks the variation by position in `CalculationVariations`, so `RailLocationIndex`
            // must be below its count.
            var rail = _calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail;
            var proof = rail.Proof as IRailProofDIBt;

            // If the selected rail's proof is not a DIBt proof, nothing is added and `RailLength`
            // is left unchanged.
            if (_calculationService != null && proof!=null)
            {
                this.RailLength = rail.Properties.Length.Value(_measurementService.RailLinearUnit.Symbol);

                var maxBetaFRd = 1.0;
                foreach (IRailProofPoint p in proof.ProofPoints)
                {
                    // A point can match both type checks; each check that matches adds its own
                    // point.
                    if (p is IRailProofPointDIBtSingleLoad)
                    {
                        var item = p as IRailProofPointDIBtSingleLoad;
                        // An infinite utilization is plotted as 10.0, so the chart keeps a finite
                        // y range.
                        double betaFRd = double.IsInfinity(item.BetaFRd) ? 10.0 : item.BetaFRd;
                        this._proofPointsData.Add(new Point(item.Load.x[_measurementService.RailLinearUnit], betaFRd));
                        maxBetaFRd = betaFRd > maxBetaFRd ? betaFRd : maxBetaFRd;
                    }
                    if (p is IRailProofPointDIBtLoadPair)
                    {
                        var item = p as IRailProofPointDIBtLoadPair;
                        var delta = (item.Load2.x[_measurementService.RailLinearUnit] - item.Load1.x[_measurementService.RailLinearUnit]);
                        double betaFRd = double.IsInfinity(item.BetaFRd) ? 10.0 : item.BetaFRd;
                        // The point is placed halfway between the two loads: loads at 200 and 500
                        // give x = 200 + 300 / 2 = 350.
                        this._proofPointsData.Add(new Point(item.Load1.x[_measurementService.RailLinearUnit] + delta/ 2.0, betaFRd));
                        maxBetaFRd = betaFRd > maxBetaFRd ? betaFRd : maxBetaFRd;
                    }
                }
                // Closes the series at the rail end with zero utilization.
                this._proofPointsData.Add(new Point(RailLength, 0.0));
            }
        }
        #endregion

        #region Eigenschaften

        public override string HeaderText
        {
            get { return GeneralResource.ResultOverviewForChannelProof; }
        }
        public string ProofPointsDescription
        {
            get
            {
                return $"{GeneralResource.ProofPoints}: ({GeneralResource.MaximumLoad})";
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
        /// The icon comes from the proof's own `IsSuccessful` flag, not from the plotted values,
        /// and it uses the same variation index as `GetProofData`.
        /// </summary>
        public ProofStatus ProofPointsStatus
        {
            get
            {
                if (((IRailProofDIBt)_calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail.Proof).IsSuccessful )
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico" };
                }
                else
                {
                    return new ProofStatus() { ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico" };
                }
            }
        }
        public PointCollection ProofPointsData
        {
            get
            {
                return _proofPointsData;
            }

            set
            {
                _proofPointsData = value;
            }
        }
        #endregion
    }
}
