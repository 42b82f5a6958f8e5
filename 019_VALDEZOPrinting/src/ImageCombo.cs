using System.Drawing;
using SellaVia.Globalization;

namespace System.Windows.Forms
{
    /// <summary>
    /// A combo box that draws each <see cref="ImageComboItem"/> with its image from <see cref="ImageList"/> before the text.
    /// </summary>
    public class ImageCombo : ComboBox
    {
        /// <summary>Images the items point at by <see cref="ImageComboItem.ImageIndex"/>.</summary>
        public ImageList ImageList { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }

            var item = Items[e.Index];
            var left = e.Bounds.Left;
            var comboItem = item as ImageComboItem;
            if (comboItem != null && ImageList != null && comboItem.ImageIndex >= 0 && comboItem.ImageIndex < ImageList.Images.Count)
            {
                ImageList.Draw(e.Graphics, left, e.Bounds.Top, comboItem.ImageIndex);
                left += ImageList.ImageSize.Width;
            }

            using (var brush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(item.ToString(), e.Font, brush, left, e.Bounds.Top);
            }

            base.OnDrawItem(e);
        }
    }
}
