using System;
using System.Drawing;
using System.Drawing.Printing;

namespace SellaVia
{
    /// <summary>
    /// Physical sheet the page frame prints on: paper size and margins in whole millimetres, and
    /// the print document they were taken from.
    /// </summary>
    public class Print_PHYSICAL
    {
        /// <summary>Margins in millimetres.</summary>
        public class PrintMargins
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        public Print_PHYSICAL()
        {
            Margins = new PrintMargins { Left = 25, Right = 10, Top = 10, Bottom = 20 };
            // DIN A4 until a print document gives its paper.
            PaperWidth = 210f;
            PaperHeight = 297f;
        }

        public PrintMargins Margins { get; }

        /// <summary>Paper width in millimetres, always the shorter side (portrait).</summary>
        public float PaperWidth { get; set; }

        /// <summary>Paper height in millimetres, always the longer side (portrait).</summary>
        public float PaperHeight { get; set; }

        /// <summary>Document given to the last SetDefaultMarginBounds call.</summary>
        public PrintDocument PrintDocument { get; private set; }

        /// <summary>
        /// Writes the millimetre margins to the document (in hundredths of an inch) and takes the
        /// paper size from it. In landscape the margins turn with the sheet.
        /// </summary>
        public void SetDefaultMarginBounds(ref PrintDocument printDocument)
        {
            PrintDocument = printDocument;
            var settings = printDocument.DefaultPageSettings;
            int l = ToHundredthInch(Margins.Left), r = ToHundredthInch(Margins.Right);
            int t = ToHundredthInch(Margins.Top), b = ToHundredthInch(Margins.Bottom);
            settings.Margins = settings.Landscape ? new Margins(t, b, r, l) : new Margins(l, r, t, b);
            var paper = settings.PaperSize;
            PaperWidth = Math.Min(paper.Width, paper.Height) * 0.254f;
            PaperHeight = Math.Max(paper.Width, paper.Height) * 0.254f;
        }

        /// <summary>
        /// Turns a millimetre graphics by 270 degrees so the portrait page lands on a landscape
        /// sheet.
        /// </summary>
        public void Drive270(ref Graphics g)
        {
            g.TranslateTransform(0, PaperWidth);
            g.RotateTransform(270);
        }

        private static int ToHundredthInch(int mm)
        {
            return (int)Math.Round(mm / 0.254);
        }
    }
}
