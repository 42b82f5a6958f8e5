using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PdfSharp.Pdf.IO;
using SellaVia;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.Printing;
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
            var loads = Fake<ILoads>(new Dictionary<string, object>
            {
                ["LoadType"] = ELoadType.design,
                ["Pointloads"] = List(Load(250, 12.5, 3), Load(750, 8, 0.5)),
            });
            var units = Fake<IMeasurementService>(new Dictionary<string, object>
            {
                ["MainLinearUnit"] = Linear.mm,
                ["MainPointloadUnit"] = Pointload.kN,
            });
            var frame = new PageFrame();
            frame.Draw(null, "1", "Position 1");
            var table = new PrintingLoadTable(loads, units, 150);
            table.print(frame, null);
            frame.OutTextRowf(null, "β = " + UtilizationFormater.Format(Fake<IUtilizationProof>(new Dictionary<string, object>
            {
                ["Utilization"] = 1.126,
                ["IsSuccessful"] = false,
            })));

            var texts = frame.Pages[0].Items.OfType<PageText>().ToList();
            float left = frame.ClientBound.Left;
            // Three columns of 50 mm: s at 0, N_Ed at 50, V_Ed at 100.
            Assert.Equal(left + 50, texts.First(t => t.Text == "12.50" || t.Text == "12,50").X);
            Assert.Equal(left + 100, texts.First(t => t.Text == "3.00" || t.Text == "3,00").X);
            var red = texts.Single(t => t.Text == "113%");
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), red.Color.ToArgb());
            Assert.DoesNotContain(texts, t => t.Text.Contains("Red"));

            var stream = new MemoryStream();
            frame.RenderPdf(stream);
            var pdf = PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Import);
            string content = string.Join("|", PdfText(pdf));
            foreach (var value in new[] { "[mm]", "[kN]", "Position 1", "113%" })
                Assert.Contains(value, content);
            Assert.True(content.Contains("750.00") || content.Contains("750,00"));
        }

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

        private static T Fake<T>(Dictionary<string, object> properties, object backing = null)
        {
            object proxy = DispatchProxy.Create<T, FakeProxy>();
            ((FakeProxy)proxy).Properties = properties;
            ((FakeProxy)proxy).Backing = backing;
            return (T)proxy;
        }

        /// <summary>Answers property reads from a table and other calls from a backing object.</summary>
        public class FakeProxy : DispatchProxy
        {
            internal Dictionary<string, object> Properties;
            internal object Backing;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name.StartsWith("get_") && Properties.TryGetValue(targetMethod.Name.Substring(4), out var value))
                    return value;
                if (Backing != null)
                {
                    var types = targetMethod.GetParameters().Select(p => p.ParameterType).ToArray();
                    var method = Backing.GetType().GetInterfaces().Append(Backing.GetType())
                        .Select(t => t.GetMethod(targetMethod.Name, types)).FirstOrDefault(m => m != null);
                    if (method != null)
                        return method.Invoke(Backing, args);
                }
                return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
            }
        }
    }
}
