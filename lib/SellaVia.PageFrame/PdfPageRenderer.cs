/*
 * Turns the page model into a PDF with PDFsharp, and measures text width, ascent and descent with
 * the same font objects, so that layout and output agree. MeasureWidth, Ascent and Descent answer
 * in millimetres, and Save writes one PDF page per PageContent, each page scaled so that item
 * coordinates in millimetres land in place. The static constructor installs a resolver that finds
 * TrueType files in the system font folders. A lock is shared by the measuring methods, which also
 * share one measuring context created on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace SellaVia
{
    /// <summary>
    /// Writes kept pages into a PDF through PDFsharp, and measures text with the same fonts, so
    /// the layout does not depend on a device.
    /// </summary>
    internal static class PdfPageRenderer
    {
        /// <summary>
        /// 72 points per inch over 25.4 mm per inch gives about 2.8346 points per millimetre.
        /// </summary>
        private const double PointsPerMillimetre = 72 / 25.4;
        private static readonly object Sync = new object();
        private static XGraphics s_measure;

        static PdfPageRenderer()
        {
            // The resolver is only set when none is installed yet, so a host that assigns its own
            // resolver before first use keeps it.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();
        }

        internal static float MeasureWidth(string text, PageFont font)
        {
            lock (Sync)
            {
                // The context is created once and then reused by every later call, always under
                // the lock.
                if (s_measure == null)
                    s_measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
                // The width comes back in points and is divided to millimetres, e.g. 28.35 pt
                // becomes 10 mm.
                return (float)(s_measure.MeasureString(text, ToXFont(font, text)).Width / PointsPerMillimetre);
            }
        }

        /// <summary>Height of font above its baseline, millimetres.</summary>
        internal static float Ascent(PageFont font)
        {
            lock (Sync)
            {
                var xFont = ToXFont(font, string.Empty);
                // Cell ascent over units per em is a fraction of the em, so with 10 pt, 1854 and
                // 2048 this gives about 9.05 pt, or 3.19 mm.
                return (float)(font.Size * xFont.CellAscent / xFont.Metrics.UnitsPerEm / PointsPerMillimetre);
            }
        }

        /// <summary>Depth of font below its baseline, millimetres.</summary>
        internal static float Descent(PageFont font)
        {
            lock (Sync)
            {
                var xFont = ToXFont(font, string.Empty);
                // Computed like Ascent, but from the cell descent.
                return (float)(font.Size * xFont.CellDescent / xFont.Metrics.UnitsPerEm / PointsPerMillimetre);
            }
        }

        internal static void Save(IEnumerable<PageContent> pages, Stream stream)
        {
            var document = new PdfDocument();
            foreach (var content in pages)
            {
                var page = document.AddPage();
                // Page sizes are taken in millimetres, so pages in one document may differ in
                // size.
                page.Width = XUnit.FromMillimeter(content.Size.Width);
                page.Height = XUnit.FromMillimeter(content.Size.Height);
                using (var gfx = XGraphics.FromPdfPage(page))
                {
                    // From here on, one drawing unit is one millimetre, which matches the PageItem
                    // coordinates.
                    gfx.ScaleTransform(PointsPerMillimetre);
                    foreach (var item in content.Items)
                        Draw(gfx, item);
                }
            }
            // Passing false leaves the caller's stream open.
            document.Save(stream, false);
        }

        private static void Draw(XGraphics gfx, PageItem item)
        {
            switch (item)
            {
                case PageText t:
                    // Fonts are given in points; the page is scaled to millimetres.
                    var f = t.Font;
                    // The size is cut by the same factor the page is scaled by, e.g. 10 pt becomes
                    // about 3.53 units, which draws as 10 pt again.
                    var font = ToXFont(new PageFont(f.Family, (float)(f.Size / PointsPerMillimetre), f.Bold, f.Italic, f.Underline), t.Text);
                    gfx.DrawString(t.Text, font, new XSolidBrush(ToXColor(t.Color)), t.X, t.Y, XStringFormats.TopLeft);
                    break;
                case PageLine l:
                    // DashStyle and XDashStyle list Solid to DashDotDot in the same order.
                    gfx.DrawLine(new XPen(ToXColor(l.Color), l.Width) { DashStyle = (XDashStyle)l.Dash }, l.X1, l.Y1, l.X2, l.Y2);
                    break;
                case PageRectangle r:
                    // A filled rectangle ignores Width, and an outline uses Width as its pen
                    // thickness in millimetres.
                    if (r.Fill)
                        gfx.DrawRectangle(new XSolidBrush(ToXColor(r.Color)), r.Bounds.X, r.Bounds.Y, r.Bounds.Width, r.Bounds.Height);
                    else
                        gfx.DrawRectangle(new XPen(ToXColor(r.Color), r.Width), r.Bounds.X, r.Bounds.Y, r.Bounds.Width, r.Bounds.Height);
                    break;
                case PageImage i:
                    // The PNG is decoded from the item's bytes each time it is drawn.
                    using (var image = XImage.FromStream(new MemoryStream(i.Png)))
                        gfx.DrawImage(image, i.Bounds.X, i.Bounds.Y, i.Bounds.Width, i.Bounds.Height);
                    break;
            }
        }

        private static XFont ToXFont(PageFont font, string text)
        {
            // Bold and italic pick one of four base styles, and underline is ORed in on top.
            var style = font.Bold ? (font.Italic ? XFontStyleEx.BoldItalic : XFontStyleEx.Bold)
                : (font.Italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
            if (font.Underline)
                style |= XFontStyleEx.Underline;
            // WinAnsi keeps the text readable in the content stream; Greek letters, signs and
            // arrows need Unicode.
            var encoding = text.All(IsWinAnsi) ? PdfFontEncoding.WinAnsi : PdfFontEncoding.Unicode;
            return new XFont(font.Family, font.Size, style, new XPdfFontOptions(encoding));
        }

        private static bool IsWinAnsi(char c)
        {
            // Code points below 0x80 and from 0xA0 to 0xFF are accepted by range, and the few
            // others are checked against the listed characters.
            return c < 0x80 || (c >= 0xA0 && c <= 0xFF) || "€‚ƒ„…†‡ˆ‰Š‹ŒŽ‘’“”•–—˜™š›œžŸ".IndexOf(c) >= 0;
        }

        private static XColor ToXColor(System.Drawing.Color color)
        {
            return XColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Finds a font file of the asked family in the system's font folders, else a sans-serif
        /// face that is there (Arial, Liberation Sans, DejaVu Sans).
        /// </summary>
        private class SystemFontResolver : IFontResolver
        {
            private static readonly Lazy<Dictionary<string, string>> Files = new Lazy<Dictionary<string, string>>(FindFiles);

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                string[] suffixes = bold ? (italic ? new[] { "bi", "z", "-BoldItalic", "-BoldOblique" } : new[] { "bd", "b", "-Bold" })
                    : (italic ? new[] { "i", "-Italic", "-Oblique" } : new[] { "", "-Regular", "-Book" });
                // Spaces are removed so a family name can match a file name, e.g. "Arial" with
                // bold tries "Arialbd", which matches arialbd.ttf because the lookup ignores case.
                foreach (var family in new[] { familyName.Replace(" ", ""), "Arial", "LiberationSans", "DejaVuSans" })
                    foreach (var suffix in suffixes)
                        if (Files.Value.ContainsKey(family + suffix))
                            return new FontResolverInfo(family + suffix);
                // When no candidate matches, the resolver takes whichever file name the dictionary
                // yields first.
                return new FontResolverInfo(Files.Value.Keys.First());
            }

            public byte[] GetFont(string faceName)
            {
                // The face name is always a key produced by ResolveTypeface, so it indexes the map
                // directly.
                return File.ReadAllBytes(Files.Value[faceName]);
            }

            private static Dictionary<string, string> FindFiles()
            {
                var files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var folders = new[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts" };
                // Empty folder paths and folders that don't exist are skipped, so the same list
                // serves on Windows and on Linux.
                foreach (var folder in folders.Where(f => f.Length > 0 && Directory.Exists(f)))
                    foreach (var file in Directory.EnumerateFiles(folder, "*.ttf", SearchOption.AllDirectories))
                        files[Path.GetFileNameWithoutExtension(file)] = file;
                return files;
            }
        }
    }
}
