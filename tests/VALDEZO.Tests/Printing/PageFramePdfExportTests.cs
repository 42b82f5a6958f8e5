using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using SellaVia;
using Xunit;

namespace VALDEZO.Tests.Printing
{
    /// <summary>
    /// PDF export of a report: the page frame is drawn page by page as the print job does
    /// (Page set, frame drawn, subject drawn from row 1), then its kept pages go into a PDF.
    /// </summary>
    public class PageFramePdfExportTests
    {
        private const int LoadRows = 70;

        [Fact]
        public void PdfExport_WritesEveryPageWithFrameTextAndTableRows()
        {
            var frame = new PageFrame();
            frame.Init(new Print_PHYSICAL());
            int pageCount = 1;
            for (int page = 1; page <= pageCount; page++)
            {
                frame.Page = page;
                frame.Row = 1;
                frame.Draw(null, $"Seite {page}", "Position 1");
                DrawLoadTable(frame);
                pageCount = frame.get_PageOfRow(frame.Row - 1);
            }

            var stream = new MemoryStream();
            frame.RenderPdf(stream);
            var pdf = PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Import);

            Assert.Equal(2, pdf.PageCount);
            string first = PageText(pdf.Pages[0]);
            string second = PageText(pdf.Pages[1]);
            Assert.Contains("Position 1", first);
            Assert.Contains("Seite 1", first);
            Assert.Contains("Loads", first);
            Assert.Contains("Load 1", first);
            Assert.Contains("Seite 2", second);
            Assert.Contains($"Load {LoadRows}", second);
            Assert.DoesNotContain($"Load {LoadRows}", first);
            // The heading and the grid line under it stay on the first page only.
            Assert.DoesNotContain("Loads", second);
            Assert.Equal(1, frame.Pages[0].Items.OfType<PageLine>().Count(l => l.Width == 0.5f));
        }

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

        private static void DrawLoadTable(PageFrame frame)
        {
            frame.OutTextRowf(null, "</BOLD/Loads/>");
            if (frame.Page == frame.PageOfRow(frame.Row))
                frame.DrawLine(null, 0.5f, frame.ClientBound.Left, frame.Current.Y, frame.ClientBound.Right, frame.Current.Y);
            frame.OutTextRowf(null, "Nr</TAB/30/>N [kN]</TAB/60/>V [kN]");
            frame.LineRow(null);
            for (int i = 1; i <= LoadRows; i++)
                frame.OutTextRowf(null, $"Load {i}</TAB/30/>{i * 1.5:0.00}</TAB/60/>{i * 0.5:0.00}");
        }

        private static string PageText(PdfPage page)
        {
            var texts = new List<string>();
            Collect(ContentReader.ReadContent(page), texts);
            return string.Join("|", texts);
        }

        private static void Collect(CObject obj, List<string> texts)
        {
            if (obj is CString s)
                texts.Add(s.Value);
            else if (obj is COperator op)
                foreach (var operand in op.Operands)
                    Collect(operand, texts);
            else if (obj is CSequence seq)
                foreach (var item in seq)
                    Collect(item, texts);
        }
    }
}
