using System.Collections.Generic;
using System.Drawing;

namespace SellaVia
{
    /// <summary>
    /// Font of a drawn item kept apart from GDI, so a page can be rendered where GDI is absent.
    /// </summary>
    public class PageFont
    {
        public PageFont(string family, float size, bool bold, bool italic, bool underline)
        {
            Family = family;
            Size = size;
            Bold = bold;
            Italic = italic;
            Underline = underline;
        }

        /// <summary>Family name, e.g. "Arial".</summary>
        public string Family { get; }

        /// <summary>Size in points.</summary>
        public float Size { get; }

        public bool Bold { get; }

        public bool Italic { get; }

        public bool Underline { get; }

        public PageFont With(float size, bool bold)
        {
            return new PageFont(Family, size, bold, Italic, Underline);
        }
    }

    /// <summary>One thing drawn on a page; coordinates are millimetres from the page's top left.</summary>
    public abstract class PageItem
    {
    }

    /// <summary>Text whose top left corner is at X, Y.</summary>
    public class PageText : PageItem
    {
        public float X { get; set; }
        public float Y { get; set; }
        public string Text { get; set; }
        public PageFont Font { get; set; }
        public Color Color { get; set; }
    }

    /// <summary>Straight line of Width millimetres.</summary>
    public class PageLine : PageItem
    {
        public float X1 { get; set; }
        public float Y1 { get; set; }
        public float X2 { get; set; }
        public float Y2 { get; set; }
        public float Width { get; set; }
        public Color Color { get; set; }
        public System.Drawing.Drawing2D.DashStyle Dash { get; set; }
    }

    /// <summary>Rectangle outline, or a filled area when Fill is set.</summary>
    public class PageRectangle : PageItem
    {
        public RectangleF Bounds { get; set; }
        public float Width { get; set; }
        public Color Color { get; set; }
        public bool Fill { get; set; }
    }

    /// <summary>Picture stored as PNG bytes, stretched over Bounds.</summary>
    public class PageImage : PageItem
    {
        public RectangleF Bounds { get; set; }
        public byte[] Png { get; set; }
    }

    /// <summary>Everything drawn on one page, in drawing order.</summary>
    public class PageContent
    {
        public PageContent(int number, SizeF size)
        {
            Number = number;
            Size = size;
            Items = new List<PageItem>();
        }

        public int Number { get; }

        /// <summary>Page size in millimetres (portrait).</summary>
        public SizeF Size { get; }

        public List<PageItem> Items { get; }
    }
}
