namespace SellaVia.Design.Images.Media
{
    /// <summary>
    /// Pack URIs of the 16x16 tool bar icons.
    /// </summary>
    public static class Images_16x16
    {
        public const string DefaultLayout = "pack://application:,,,/SellaVia.Design;component/Images/Media/16x16/DefaultLayout.png";
        public const string OldLayout = "pack://application:,,,/SellaVia.Design;component/Images/Media/16x16/OldLayout.png";
        public const string Open = "pack://application:,,,/SellaVia.Design;component/Images/Media/16x16/Open.png";
        public const string Save = "pack://application:,,,/SellaVia.Design;component/Images/Media/16x16/Save.png";
        public const string Page = "pack://application:,,,/SellaVia.Design;component/Images/Media/16x16/Page.png";
        public const string Preview = "pack://application:,,,/SellaVia.Design;component/Images/Media/16x16/Preview.png";
        public const string Print = "pack://application:,,,/SellaVia.Design;component/Images/Media/16x16/Print.png";
    }
}
