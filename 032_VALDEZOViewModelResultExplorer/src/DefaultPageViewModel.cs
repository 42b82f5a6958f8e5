/*
 * Supplies the placeholder page that the result explorer shows when no result exists. It has a
 * fixed overview header, and its body joins two resource messages with a single space between
 * them.
 */
using VALDEZO.ViewModel.ResultExplorer.Resources;

namespace VALDEZO.ViewModel.ResultExplorer
{
    public class DefaultPageViewModel : ResultViewModelBase
    {
        public override string HeaderText
        {
            get { return GeneralResource.ResultOverview; }
        }

        public string Text
        {
            get
            {
                return GeneralResource.AtTheMomentThereAreNoResultsAvailable + " " + GeneralResource.PleasePerformNewCalculation;
            }
        }
    }
}
