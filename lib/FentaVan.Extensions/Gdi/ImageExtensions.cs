/*
 * Makes a grey copy of a GDI image by drawing it through a colour matrix onto a new bitmap of the
 * same size.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace FentaVan.Extensions.Gdi
{
    public static class ImageExtensions
    {
        /// <summary>
        /// A grey copy of the image (luminance 0.299 R + 0.587 G + 0.114 B, alpha kept); the original is left as it is.
        /// </summary>
        public static Image GrayScaleGdi(this Image image)
        {
            var result = new Bitmap(image.Width, image.Height);
            // Each row gives how much one source channel adds to the red, green and blue outputs.
            // For example, pure red (255,0,0) becomes about (76,76,76). The fourth row passes
            // alpha through unchanged.
            var matrix = new ColorMatrix(new float[][]
            {
                new float[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new float[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new float[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });
            using (var attributes = new ImageAttributes())
            using (var graphics = Graphics.FromImage(result))
            {
                attributes.SetColorMatrix(matrix);
                // Source and target rectangles are the same pixel size, so the image is not
                // scaled.
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}
