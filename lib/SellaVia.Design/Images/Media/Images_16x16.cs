namespace SellaVia.Design.Images.Media
{
    /// <summary>
    /// Relative pack URIs of the 16x16 tool bar icons, as the ribbon builds them (UriKind.Relative).
    /// </summary>
    public static class Images_16x16
    {
        public const string DefaultLayout = "/SellaVia.Design;component/Images/Media/16x16/DefaultLayout.png";
        public const string OldLayout = "/SellaVia.Design;component/Images/Media/16x16/OldLayout.png";
        public const string Open = "/SellaVia.Design;component/Images/Media/16x16/Open.png";
        public const string Save = "/SellaVia.Design;component/Images/Media/16x16/Save.png";
        public const string Page = "/SellaVia.Design;component/Images/Media/16x16/Page.png";
        public const string Preview = "/SellaVia.Design;component/Images/Media/16x16/Preview.png";
        public const string Print = "/SellaVia.Design;component/Images/Media/16x16/Print.png";
    }
}
