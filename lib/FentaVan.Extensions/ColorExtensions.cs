namespace FentaVan.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// The GDI colour with the same alpha, red, green and blue.
        /// </summary>
        public static System.Drawing.Color ToDrawingColor(this System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
