/*
 * Holds the MEF contract names that pair the exports of ShowInternalRailsOption and
 * PlusOptionsViewModel with the matching imports in PlusService.
 */
namespace VALDEZO.Extended.CompositionPoints
{
    public static class CompositionPoints
    {
        public const string ShowInternalRails = "CompositionPoints.Plus.Options.ShowInternalRails";

        public const string ViewModel = "CompositionPoints.Plus.ViewModel";
    }
}
