/*
 * Builds a flow-document XAML string stating whether every proof point of the selected rail at
 * RailLocationIndex passed, rebuilding it on each read of Text.
 */
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using VALDEZO.Services;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class RailProofPointsViewModels : ResultViewModelBase, IFlowDocumentTextViewModel
    {
        public override string HeaderText => GeneralResource.ProofPoints;
        #region Text

        public string Text
        {
            get { return getText(); }
        }

        private string getText()
        {
            InitFlowDocument();
            // Assumes the calculation variations form an indexable list and the entry at
            // RailLocationIndex is a calculation core; the rail's proof is then taken as the
            // proof-point-bearing rail proof.
            var railAnalysis = (ApplicationServices.getService<ICalculationService>().CalculationVariations as System.Collections.Generic.IList<ICalculationVariant>)[RailLocationIndex] as ICalculationCore;
            var proofsDIBt = railAnalysis.SelectedRail.Proof as IRailProofDIBt;
            var succesfulVerification = true;
            // Stops at the first failed point; with no proof points the loop never runs and the
            // result stays successful.
            foreach (var proofPoint in proofsDIBt.ProofPoints)
            {
                if (proofPoint.IsSuccessful == false)
                {
                    succesfulVerification = false;
                    break;
                }
            }

            if (succesfulVerification)
            {
                WriteFLine(GeneralResource.VerificationOfAllProofPointsSuccessful, "Green", true);
            }
            else
            {
                WriteFLine(GeneralResource.VerificationOfAllProofPointsNotSuccessful, "Red", true);
            }
            ExitFlowDocument();
            return sb.ToString();
        }

        #endregion
    }
}
