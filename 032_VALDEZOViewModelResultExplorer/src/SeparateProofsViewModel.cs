/*
 * Supplies the single-proof summary for one rail location. It provides a header, two description
 * labels, and a status with message and icon for the rail proofs and for the bolt proofs. Both
 * statuses look up the calculation variation at RailLocationIndex on each read and return a fresh
 * ProofStatus.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using VALDEZO.Services;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class SeparateProofsViewModel : ResultViewModelBase
    {
        ICalculationService _calculationService;

        public SeparateProofsViewModel() : base()
        {
            // Resolved once at construction, so the service must already be registered when this
            // view model is created.
            _calculationService = ApplicationServices.getService<ICalculationService>();
        }

        public override string HeaderText => GeneralResource.SingleProof;
        public string RailProofsDescription => GeneralResource.SingleProofOfChannel + ":";
        public string BoltProofsDescription => GeneralResource.SingleProofOfScrews + ":";

        public ProofStatus RailProofsStatus
        {
            get
            {
                // Assumes the variations form an indexable list whose entry at RailLocationIndex
                // is a calculation core.
                var variant =
                    ((_calculationService.CalculationVariations as System.Collections.Generic.IList<ICalculationVariant>)[RailLocationIndex] as ICalculationCore);
                if (variant.SelectedRail.Proof.IsSuccessful)
                {
                    return new ProofStatus
                    {
                        Message = GeneralResource.AreSuccessful,
                        ImageSource =
                            "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                else
                {
                    return new ProofStatus
                    {
                        Message = GeneralResource.AreNotSuccessful,
                        ImageSource =
                            "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }

        public ProofStatus BoltProofsStatus
        {
            get
            {
                var variant =
                    ((_calculationService.CalculationVariations as System.Collections.Generic.IList<ICalculationVariant>)[RailLocationIndex] as ICalculationCore);

                // Stays false, and so reports not successful, when the bolt proof total is none of
                // the three listed kinds and the rail's proof does not carry its own bolt total.
                bool success = false;

                // For three bolt total kinds, success comes directly from the variant; otherwise
                // the bolt total nested in the rail proof is used.
                if(variant.BoltProofTotal is IBoltProofTotalETAD || variant.BoltProofTotal is IBoltProofTotalICC || variant.BoltProofTotal is IBoltProofTotalEOTA)
                    success = variant.BoltProofTotal.IsSuccessful;
                else if (variant.SelectedRail.Proof is IRailProofDIBt)
                    success = (variant.SelectedRail.Proof as IRailProofDIBt).BoltProofTotal.IsSuccessful;

                if (success)
                {
                    return new ProofStatus
                    {
                        Message = GeneralResource.AreSuccessful,
                        ImageSource =
                            "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/OK.ico"
                    };
                }
                else
                {
                    return new ProofStatus
                    {
                        Message = GeneralResource.AreNotSuccessful,
                        ImageSource =
                            "/VALDEZO.Windows.Controls.ResultExplorer;component/Images/error.ico"
                    };
                }
            }
        }
    }
}
