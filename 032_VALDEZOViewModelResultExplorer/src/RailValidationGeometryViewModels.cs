/*
 * Produces the geometric-conditions report for the rail at RailLocationIndex among the calculation
 * variations. It reads the validation proof from whichever of four proof interfaces the rail's
 * proof implements. It then writes either one block confirming all conditions or a red, numbered
 * list of the failed condition messages.
 */
using VALDEZO.Contracts;
using VALDEZO.ViewModel.ResultExplorer.Factories.Documents;
using VALDEZO.ViewModel.ResultExplorer.Resources;
using VALDEZO.Services;
using System.Linq;
using System.Collections.Generic;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class RailValidationGeometryViewModels : ResultViewModelBase, IFlowDocumentTextViewModel
    {

        #region Public Properties

        public override string HeaderText
        {
            get { return GeneralResource.GeometricConditionsOfChannel; }
        }

        public string Text
        {
            get{
                return getText();
            }
        }
        #endregion

        #region private methods

        private string getText()
        {
            InitFlowDocument();

            var calculationService = ApplicationServices.getService<ICalculationService>();

            IRailValidationProof validationProof = null;
            // ElementAt walks the variations sequence, so RailLocationIndex must be within its
            // count.
            var rail = calculationService.CalculationVariations.ElementAt(RailLocationIndex).SelectedRail;
            // Checked in this order; the first interface that matches supplies ValidationProof.
            if (rail.Proof is IRailProofETAD)
                validationProof = rail.Proof.getAs<IRailProofETAD>().ValidationProof;
            else if (rail.Proof is IRailProofDIBt)
                validationProof = rail.Proof.getAs<IRailProofDIBt>().ValidationProof;
            else if (rail.Proof is IRailProofICC)
                validationProof = rail.Proof.getAs<IRailProofICC>().ValidationProof;
            else if (rail.Proof is IRailProofEOTA)
                validationProof = rail.Proof.getAs<IRailProofEOTA>().ValidationProof;

            List<string> texts = new List<string>();
            // The leading empty entry puts a blank line first in either block.
            texts.Add("");
            if (validationProof.IsSuccessful)
            {
                texts.Add(GeneralResource.AllNecessaryConditionsAreComplied);
                // On success, the confirmation text serves both as the heading and as the single
                // line below it.
                WriteFTextBlock(GeneralResource.AllNecessaryConditionsAreComplied, texts);
            }
            else
            {
                List<int> numberList = new List<int>();
                // Numbers start at one and follow message order, so three messages get 1, 2 and 3.
                // Each message passes through ReplaceXAMLSigns before it goes into the markup.
                for (int i = 0; i < validationProof.MessageList.Count;i++ )
                {
                    texts.Add(ReplaceXAMLSigns(validationProof.MessageList[i].Message));
                    numberList.Add(i + 1);
                }
                WriteFTextBlock(GeneralResource.Conditions, texts, numberList, "Red");
            }

            ExitFlowDocument();
            return sb.ToString();
        }
        #endregion
    }
}
