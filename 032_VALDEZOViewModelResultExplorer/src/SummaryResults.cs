/*
 * Provides the result overview header and one combined status that reports success only when the
 * selected rail's proof and the bolt proof total both succeed.
 */
using VALDEZO.Contracts;
using VALDEZO.Services;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SummaryResultsViewModel : ResultViewModelBase
    {
        private ICalculationService _calculationService;

        public SummaryResultsViewModel()
        {
            _calculationService = ApplicationServices.getService<ICalculationService>();
        }

        public override string HeaderText
        {
            get
            {
                return Resources.GeneralResource.ResultOverview;
            }
        }

        /// <summary>
        /// The bolt result comes from the service's BoltProofTotal when it is an ETAD, ICC or EOTA
        /// total, otherwise from a DIBt rail proof's own BoltProofTotal; in any other case merged
        /// stays false and the error status is returned. Example: a successful rail proof with a
        /// failing bolt total gives NotAllSingleProofsAreSuccessful.
        /// </summary>
        public ProofStatus SeperateProofsStatus
        {
            get
            {
                bool merged = false;
                if (_calculationService.BoltProofTotal is IBoltProofTotalETAD ||
                    _calculationService.BoltProofTotal is IBoltProofTotalICC ||
                    _calculationService.BoltProofTotal is IBoltProofTotalEOTA)
                {
                    merged = _calculationService.BoltProofTotal.IsSuccessful;
                }
                else if (_calculationService.SelectedRail.Proof is IRailProofDIBt)
                {
                    merged = ((IRailProofDIBt)_calculationService.SelectedRail.Proof).BoltProofTotal.IsSuccessful;
                }

                // On bools, & gives the same result as && but always evaluates both sides.
                if (_calculationService.SelectedRail.Proof.IsSuccessful & merged)
                {
                    return new ProofStatus()
                    {
                        Message = Resources.GeneralResource.AllSingleProofsAreSuccessful,
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                else
                {
                    return new ProofStatus()
                    {
                        Message = Resources.GeneralResource.NotAllSingleProofsAreSuccessful,
                        ImageSource = "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
    }

    /// <summary>
    /// Plain holder of the message and icon path shown for a proof result; Message stays null where
    /// only an icon is set.
    /// </summary>
    public class ProofStatus
    {
        public string Message { get; set; }
        public string ImageSource { get; set; }
    }
}
