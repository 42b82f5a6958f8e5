namespace SellaVia.Globalization
{
    /// <summary>
    /// An entry of an image combo box: text, index of its image in the image list and a tag.
    /// </summary>
    public class ImageComboItem
    {
        public ImageComboItem(string text, int imageIndex, object tag)
        {
            Text = text;
            ImageIndex = imageIndex;
            Tag = tag;
        }

        /// <summary>The text shown.</summary>
        public string Text { get; set; }

        /// <summary>Index of the image in the combo box's image list.</summary>
        public int ImageIndex { get; set; }

        /// <summary>Caller data.</summary>
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
