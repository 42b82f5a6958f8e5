/*
 * Checks, with no GDI+ or WPF drawing, that the report's load tables, utilization marks, formulas
 * and proof overview land on PageFrame pages and in the PDF the frame renders. The interfaces that
 * the printing code reads are DispatchProxy fakes, which answer property reads from a name table,
 * so each test supplies only the values its printing path reads. A test either inspects the
 * PageText and PageLine items laid out on a page, or renders a PDF into memory, reopens it with
 * PdfSharp and collects the string operands of each page's content stream. The multi-page test
 * repeats the layout for each page, as the printing item does, until the page count that the
 * layout reached has been printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PdfSharp.Pdf.IO;
using SellaVia;
using SellaVia.Measurement;
using FentaVan.Formula;
using VALDEZO.Contracts;
using VALDEZO.Printing;
using VALDEZO.Printing.Overview;
using VALDEZO.Printing.Resources;
using Xunit;

namespace VALDEZO.Tests.Printing
{
    /// <summary>
    /// The long and short reports print the loads of a position (ASpecificPrintingSubjectBase.printInput
    /// through 019's PrintingLoadTable) and mark utilizations (UtilizationFormater); here these are
    /// drawn to PDF pages as the PDF export does, with no graphics (GDI+ and WPF do not run here).
    /// </summary>
    public class ReportLoadTablePdfTests
    {
        [Fact]
        public void LoadTable_PrintsEachPointloadInMainUnitsInItsColumn_AndFailedUtilizationRed()
        {
            // Two design loads, at s = 250 mm and s = 750 mm. The first has N = 12.5 kN and V = 3
            // kN, so the table shows 12.50 and 3.00 with the decimal separator of the current
            // culture.
            var loads = Fake<ILoads>(new Dictionary<string, object>
            {
                ["LoadType"] = ELoadType.design,
                ["Pointloads"] = List(Load(250, 12.5, 3), Load(750, 8, 0.5)),
            });
            // Only the two main units are given. Every other read on this fake falls through to
            // FakeProxy's default value.
            var units = Fake<IMeasurementService>(new Dictionary<string, object>
            {
                ["MainLinearUnit"] = Linear.mm,
                ["MainPointloadUnit"] = Pointload.kN,
            });
            var frame = new PageFrame();
            // The frame header gets the page text "1" and the title "Position 1". The PDF check
            // below looks for that title again.
            frame.Draw(null, "1", "Position 1");
            // With 150 and the three columns s, N_Ed and V_Ed, the asserts below expect columns 50
            // mm wide, starting 0, 50 and 100 mm from the left edge.
            var table = new PrintingLoadTable(loads, units, 150);
            table.print(frame, null);
            // A failed proof with utilization 1.126 is formatted. It rounds to 113%, which must
            // come out as a single text item drawn in red.
            frame.OutTextRowf(null, "β = " + UtilizationFormater.Format(Fake<IUtilizationProof>(new Dictionary<string, object>
            {
                ["Utilization"] = 1.126,
                ["IsSuccessful"] = false,
            })));

            var texts = frame.Pages[0].Items.OfType<PageText>().ToList();
            // Column positions are measured from the left edge of the client area, where the
            // asserts expect the s column.
            float left = frame.ClientBound.Left;
            // Three columns of 50 mm: s at 0, N_Ed at 50, V_Ed at 100.
            Assert.Equal(left + 50, texts.First(t => t.Text == "12.50" || t.Text == "12,50").X);
            Assert.Equal(left + 100, texts.First(t => t.Text == "3.00" || t.Text == "3,00").X);
            var red = texts.Single(t => t.Text == "113%");
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), red.Color.ToArgb());
            // The red colour is set on the item, not printed, so no text item may still contain
            // the word "Red".
            Assert.DoesNotContain(texts, t => t.Text.Contains("Red"));

            // The PDF is written to memory and reopened for import from a copy of its bytes, so
            // that PdfSharp can parse each page's content.
            var stream = new MemoryStream();
            frame.RenderPdf(stream);
            var pdf = PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Import);
            string content = string.Join("|", PdfText(pdf));
            // The unit headers, the title and the red percentage must survive as PDF strings.
            // 750.00 is the second load's s in mm, with either decimal separator.
            foreach (var value in new[] { "[mm]", "[kN]", "Position 1", "113%" })
                Assert.Contains(value, content);
            Assert.True(content.Contains("750.00") || content.Contains("750,00"));
        }

        /// <summary>
        /// An EOTA position with a toothed rail and characteristic loads with a fatigue proof. The
        /// wrapper finds the position through the view controller's Model and the units through the
        /// measurement service.
        /// </summary>
        [Fact]
        public void LongReportLoadTable_OfCharacteristicFatigueLoadsOnAToothedEotaRail_GetsAColumnForEachValue()
        {
            // EOTA, toothed rail, characteristic loads with fatigue: Nkg, Nkq, Vkg, Vkq, Nxkg, Nxkq
            // and ΔN after the index and s.
            var position = Fake<IPosition>(new Dictionary<string, object>
            {
                ["Common"] = Fake<ICommon>(new Dictionary<string, object> { ["DesignCode"] = EDesignCode.EOTA }),
                ["Rail"] = Fake<IPositionRail>(new Dictionary<string, object> { ["RailProfileType"] = ERailProfileType.Toothed }),
            });
            // A ServiceContainer stands in for the application services. It holds only the view
            // controller and the measurement service that the wrapper asks for.
            var services = new System.ComponentModel.Design.ServiceContainer();
            services.AddService(typeof(IViewController), Fake<IViewController>(new Dictionary<string, object> { ["Model"] = position }));
            services.AddService(typeof(IMeasurementService), Fake<IMeasurementService>(new Dictionary<string, object>
            {
                ["MainLinearUnit"] = Linear.mm,
                ["MainPointloadUnit"] = Pointload.kN,
                ["Format"] = "0.00",
            }));
            // Both loads are empty fakes, so each of their reads returns null or a default. Only
            // the number and width of the rows is checked here, not their contents.
            var loads = Fake<ILoads>(new Dictionary<string, object>
            {
                ["LoadType"] = ELoadType.characteristic,
                ["AdditionalLoadProof"] = EAdditionalLoadProof.FatigueLoading,
                ["Pointloads"] = List(Fake<ICharacteristicLoad>(new Dictionary<string, object>()), Fake<ICharacteristicLoad>(new Dictionary<string, object>())),
            });
            var table = new PrintingLoadTableWrapper(services, new PageFrame());
            // The rows as Reset starts them; Reset itself also takes GDI fonts, which do not run here.
            var rows = new List<string[]>();
            // Rows is non-public and is set by reflection to a list the test holds. setContent can
            // then fill it without Reset, which would take GDI fonts.
            typeof(PrintingLoadTableWrapper).GetProperty("Rows", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(table, rows);

            table.setContent(loads);

            Assert.Equal(2, rows.Count);
            // Nine cells in each row: the index, s, and the seven values Nkg, Nkq, Vkg, Vkq, Nxkg,
            // Nxkq and ΔN.
            Assert.All(rows, row => Assert.Equal(9, row.Length));
        }

        [Fact]
        public void ReportTable_WithARowTallerThanAPage_IsLaidOutOnItsOwnPageAndEnds()
        {
            // The table's single row is 10 taller than the client area, so it can never fit on a
            // page. The test checks that laying it out still comes to an end.
            var frame = new PageFrame();
            // Page 1 is laid out, not drawn (the report draws one page at a time; no GDI here).
            frame.Page = 2;
            var table = new FentaVan.Printing.Table.Table(frame.ClientBound.Left, frame.Current.Y, frame.ClientBound.Width, 1, 1, 1);
            table.RowHeight = frame.ClientBound.Height + 10;

            // Draw runs on a worker task, so a layout that never ends fails after 10 seconds
            // instead of hanging the test run.
            var draw = System.Threading.Tasks.Task.Run(() => table.Draw(null, frame));

            Assert.True(draw.Wait(TimeSpan.FromSeconds(10)));
            // The row counter has passed one page's rows, so the tall row was laid out beyond the
            // first page.
            Assert.True(frame.Row > frame.RowsPerPage);
        }

        [Fact]
        public void EtaDReport_LongerThanAPage_GoesToPdfWithEveryLoadOnceAndTheResultsOnTheLastPage()
        {
            // Eighty loads make the report longer than one page. For i = 1 the load has s = 10 mm
            // and N = 1001.25 kN; for i = 80 it has s = 800 mm and N = 1080.25 kN. Every N is
            // distinct, so each one can be counted in the PDF.
            var loads = Fake<ILoads>(new Dictionary<string, object>
            {
                ["LoadType"] = ELoadType.design,
                ["Pointloads"] = List(Enumerable.Range(1, 80).Select(i => Load(i * 10, 1000.25 + i, 0.5)).ToArray()),
            });
            var units = Fake<IMeasurementService>(new Dictionary<string, object> { ["MainLinearUnit"] = Linear.mm, ["MainPointloadUnit"] = Pointload.kN });
            // The decisive proof has utilization 0.87 and succeeds, so it prints as 87%. Its
            // Symbol is an empty VarnameOperand.
            var decisive = Fake<IUtilizationProof>(new Dictionary<string, object> { ["Utilization"] = 0.87, ["IsSuccessful"] = true, ["Symbol"] = new VarnameOperand() });
            // The decisive proof and the Nss proof return the 0.87 proof. The Nc proof has 1.126,
            // whose 113% the overview must print on the last page.
            var proofs = Fake<IProofProviderEta>(new Dictionary<string, object>
            {
                ["GetDecisiveProof"] = decisive,
                ["GetUtilizationOfBoltProof_Nss"] = decisive,
                ["GetUtilizationOfAnchorProof_Nc"] = Fake<IUtilizationProof>(new Dictionary<string, object> { ["Utilization"] = 1.126 }),
            });
            var format = new PageFrameFormatProvider();
            var frame = new PageFrame();
            var table = new PrintingLoadTable(loads, units, 150);
            var overview = new PrintingProofOverviewEtaD(frame, proofs);
            frame.Formulas.Scale = 3.25;

            // As PrintingItem.OnPrintPage: frame, then the subject from its start, until the page
            // count the subject reached (APrintingSubject.PageCount) is printed.
            int page = 0, pageCount;
            // Each pass draws one page's frame and lays out the whole report again from its start.
            // The page of the last written row (Row - 1) gives the page count, and the loop ends
            // once that many pages are done, or after ten pages.
            do
            {
                frame.Page = ++page;
                frame.Draw(null, page.ToString(), "Position 1");
                frame.OutTextRowf(null, format.Bold(GeneralResource.InputData));
                frame.OutTextRowf(null, $"{ResultResource.ShearForce}</TAB/40/>{format.Var(format.Symbol("a"), "M")} {format.Symbol("#163")} {format.Root("2", 2)}");
                table.print(frame, null);
                frame.OutTextRow(true);
                frame.Formulas.OutTextRow(null, @"V_{Rd,s,M} = \frac{V_{Rk,s,M}}{\gamma_{Ms}}");
                frame.OutTextRow(false);
                frame.OutTextRowf(null, $"{ResultResource.Utilisation}: {UtilizationFormater.Format(decisive)}");
                overview.Print(null);
                pageCount = frame.get_PageOfRow(frame.Row - 1);
            } while (page < pageCount && page < 10);

            var stream = new MemoryStream();
            frame.RenderPdf(stream);
            var pdf = PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Import);
            // The strings are kept per page, so the title can be checked on every page and the
            // overview on the last one.
            var pages = pdf.Pages.Cast<PdfSharp.Pdf.PdfPage>().Select(p => Strings(PdfSharp.Pdf.Content.ContentReader.ReadContent(p)).ToList()).ToList();
            var all = pages.SelectMany(p => p).ToList();

            Assert.Equal(pageCount, page);
            Assert.Equal(page, pdf.PageCount);
            Assert.True(page > 1);
            // Each N value, formatted with "0.00" in the current culture, must appear exactly once
            // across all pages, so no load row is repeated or lost at a page break.
            foreach (int i in Enumerable.Range(1, 80))
                Assert.Single(all, t => t == (1000.25 + i).ToString("0.00"));
            Assert.All(pages, p => Assert.Contains("Position 1", p));
            // Text ending in ": 87%" is the utilization row of the decisive proof.
            Assert.Contains(all, t => t.EndsWith(": 87%"));
            Assert.Contains("113%", pages.Last());
            Assert.Contains(ResultResource.OverviewOfProofs, pages.Last());
            // Text in Unicode (Greek, signs) is glyph numbers here, which spell none of these.
            Assert.DoesNotContain(all, t => new[] { "</", "SYM", "SQR", "#8678", "#163", "\\frac", "\\gamma", "_{" }.Any(t.Contains));
            // Unicode text cannot be read back from the PDF, so the arrow sign and the formula's
            // fraction bar (width 0.01) are checked on the laid-out items instead.
            var drawn = frame.Pages.SelectMany(p => p.Items).ToList();
            Assert.Contains(drawn, t => t is PageText text && text.Text == "⇦");
            Assert.Contains(drawn, t => t is PageLine line && line.Width == 0.01f);
        }

        /// <summary>
        /// Builds a design load whose s, Nd and Vd are measurement properties set in mm and kN. A
        /// fake serves them by name.
        /// </summary>
        private static IDesignLoad Load(double s, double nd, double vd)
        {
            var sp = new MeasurementProperty<Linear>("s");
            sp[Linear.mm] = s;
            var ndp = new MeasurementProperty<Pointload>("Nd");
            ndp[Pointload.kN] = nd;
            var vdp = new MeasurementProperty<Pointload>("Vd");
            vdp[Pointload.kN] = vd;
            return Fake<IDesignLoad>(new Dictionary<string, object> { ["s"] = sp, ["Nd"] = ndp, ["Vd"] = vdp });
        }

        /// <summary>
        /// A list fake with an empty name table. Every call on it goes to a List&lt;IDesignLoad&gt;
        /// backing, so enumeration and Count come from the real list.
        /// </summary>
        private static INotifyPropertyChangedList<IDesignLoad> List(params IDesignLoad[] items)
        {
            return Fake<INotifyPropertyChangedList<IDesignLoad>>(new Dictionary<string, object>(), items.ToList());
        }

        private static IEnumerable<string> PdfText(PdfSharp.Pdf.PdfDocument pdf)
        {
            foreach (PdfSharp.Pdf.PdfPage page in pdf.Pages)
                foreach (var s in Strings(PdfSharp.Pdf.Content.ContentReader.ReadContent(page)))
                    yield return s;
        }

        /// <summary>
        /// Walks parsed page content recursively. A string yields its value, an operator yields the
        /// strings among its operands, and a sequence walks its members; any other object yields
        /// nothing.
        /// </summary>
        private static IEnumerable<string> Strings(PdfSharp.Pdf.Content.Objects.CObject obj)
        {
            if (obj is PdfSharp.Pdf.Content.Objects.CString s)
                yield return s.Value;
            else if (obj is PdfSharp.Pdf.Content.Objects.COperator op)
                foreach (var o in op.Operands)
                    foreach (var t in Strings(o))
                        yield return t;
            else if (obj is PdfSharp.Pdf.Content.Objects.CSequence seq)
                foreach (var o in seq)
                    foreach (var t in Strings(o))
                        yield return t;
        }

        /// <summary>
        /// Creates a DispatchProxy that implements T, with the given name table and an optional
        /// backing object.
        /// </summary>
        private static T Fake<T>(Dictionary<string, object> properties, object backing = null)
        {
            object proxy = DispatchProxy.Create<T, FakeProxy>();
            ((FakeProxy)proxy).Properties = properties;
            ((FakeProxy)proxy).Backing = backing;
            return (T)proxy;
        }

        /// <summary>Answers property reads and calls from a table by name, others from a backing object.</summary>
        public class FakeProxy : DispatchProxy
        {
            internal Dictionary<string, object> Properties;
            internal object Backing;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // A property getter is looked up under its name without the "get_" prefix, and a
                // method under its own name. A method such as GetDecisiveProof is therefore
                // answered from the table, whatever its arguments.
                string name = targetMethod.Name.StartsWith("get_") ? targetMethod.Name.Substring(4) : targetMethod.Name;
                if (Properties.TryGetValue(name, out var value))
                    return value;
                if (Backing != null)
                {
                    // If the name is not in the table, the backing object's interfaces and then
                    // its own type are searched for a method with the same name and parameter
                    // types. The first one found is invoked.
                    var types = targetMethod.GetParameters().Select(p => p.ParameterType).ToArray();
                    var method = Backing.GetType().GetInterfaces().Append(Backing.GetType())
                        .Select(t => t.GetMethod(targetMethod.Name, types)).FirstOrDefault(m => m != null);
                    if (method != null)
                        return method.Invoke(Backing, args);
                }
                // With no match, a value type gets its default (0, false, or the enum value 0) and
                // a reference type gets null.
                return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }
    }
}
