namespace SellaVia.WPF.Controlls.Class
{
    /// <summary>
    /// Item shown as an image with a text beside it (combo boxes, lists).
    /// </summary>
    public class ImageTextProvider
    {
        public ImageTextProvider(string text, string imageSource)
        {
            Text = text;
            ImageSource = imageSource;
        }

        public string Text { get; set; }

        /// <summary>
        /// Path or pack URI of the image.
        /// </summary>
        public string ImageSource { get; set; }
    }
}
