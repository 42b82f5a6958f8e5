/*
 * Holds help keywords as constant digit strings, one per settings area, so callers use a name
 * instead of the raw key. Being const, the values are compiled into each calling assembly, which
 * must be rebuilt after a change.
 */
namespace VALDEZO.Windows.Controls
{
    public static class HelpKeywords
    {
        public const string General = "11100";
        public const string Geometry = "11410";
        public const string Brackets = "11510";
        public const string LoadCorridor = "11310";
        public const string Loads = "11320";
        public const string PartialSaftyFactors = "11330";
        public const string Project = "10000";
        public const string RailConfiguration = "11230";
        public const string RailLength = "11240";
        public const string RailPair = "11220";
        public const string RailProfile = "11210";
    }
}
