/*
 * Holds the MEF contract name that gathers every exported IOption into a collection import.
 */
namespace VALDEZO.Extended.ExtensionPoints
{
    public static class ExtensionPoints
    {
        public const string Options = "ExtensionPoints.Plus.Options";
    }
}
