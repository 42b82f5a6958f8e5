using System.Linq;
using SellaVia;
using Xunit;

namespace VALDEZO.Tests.Printing
{
    /// <summary>
    /// The page frame's text rows: formatted text (tags, tabs, symbols, roots) and typeset formulas,
    /// kept on the page as what the graphics and the PDF draw.
    /// </summary>
    public class PageFramePdfExportTests
    {
        [Fact]
        public void OutTextRowf_OpenRowContinuesBehindTextAndTabsFromTheLeftEdge()
        {
            var frame = new PageFrame();
            frame.Row = 1;
            frame.OutTextRowf(null, "N</BOT/Ed/> = ", false);
            float behind = frame.Current.X;
            frame.OutTextRowf(null, "12 kN");
            frame.OutTextRowf(null, "a</TAB/40/>b");

            var texts = frame.Pages[0].Items.OfType<PageText>().ToList();
            Assert.True(behind > frame.ClientBound.Left);
            Assert.Equal(behind, texts.Single(t => t.Text == "12 kN").X);
            Assert.True(texts.Single(t => t.Text == "Ed").Font.Size < texts.Single(t => t.Text == "12 kN").Font.Size);
            Assert.Equal(frame.ClientBound.Left + 40, texts.Single(t => t.Text == "b").X);
            Assert.Equal(3, frame.Row);
        }

        [Fact]
        public void SymbolTagsAndFormulas_AreDrawnAsTheySay_NotAsTheirSource()
        {
            var frame = new PageFrame();
            frame.OutTextRowf(null, "</SYM/b/> </SYM/#163/> </Segoe_UI_Symbol_Bold/#8678/> </SQR/2/>x</SQR/E/>");
            frame.Formulas.Scale = 3.25;
            frame.Formulas.OutTextRow(null, @"\frac{a}{\gamma_{M}}");

            var items = frame.Pages[0].Items;
            var texts = items.OfType<PageText>().ToList();
            Assert.Equal(new[] { "β", " ", "≤", " ", "⇦", " ", "x", "a", "γ", "M" }, texts.Select(t => t.Text));
            Assert.Equal("Segoe UI Symbol", texts[4].Font.Family);
            Assert.True(texts[4].Font.Bold);
            // Three strokes of the root sign and its bar, then the fraction bar in the formula pen.
            Assert.Equal(4, items.OfType<PageLine>().Count(l => l.Width > 0.01f));
            var bar = items.OfType<PageLine>().Single(l => l.Width == 0.01f);
            // The formula is typeset about 3.25 mm high: "a" above the bar, "γ" below it, on its row.
            Assert.True(texts[7].Y < bar.Y1 && texts[8].Y > bar.Y1);
            Assert.InRange(texts[7].Font.Size * 25.4f / 72f, 2.5f, 3.25f);
            Assert.Equal(3, frame.Row);
        }
    }
}
