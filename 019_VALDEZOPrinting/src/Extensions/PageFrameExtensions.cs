namespace VALDEZO.Printing.Extensions
{
    /// <summary>
    /// Names shared by the long printouts that write into the page frame.
    /// </summary>
    internal static class PageFrameExtensions
    {
        /// <summary>
        /// Index letters of the anchor and channel proofs: steel failure of the anchor (sa), of the
        /// connection anchor/channel (sc) and the ultimate design load of the anchor (ua).
        /// </summary>
        internal static class AnchorType
        {
            public const string sa = "sa";
            public const string sc = "sc";
            public const string ua = "ua";
        }
    }
}
