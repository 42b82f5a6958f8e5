/*
 * Tests the CSV reporting service built by ExcelReportFactory against faked position, load and
 * application interfaces. LoadedService hands the service a fake application whose view controller
 * model is a position with two point loads and a 1050 mm rail. A calculation-started event then
 * writes the input block, after which AppendLine and Append add the strategy lines. Each value is
 * found through its header column, so the test does not depend on column order. A cleared event
 * empties the text, and a disabled service records nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SellaVia.Measurement;
using VALDEZO.Contracts;
using VALDEZO.ExcelReport;
using Xunit;

namespace VALDEZO.Tests.Services
{
    /// <summary>
    /// The CSV calculation protocol (036): on calculation start it writes "[Input]", the header and
    /// value rows of the position and "[Calculation]", then the strategies' lines. Save (on
    /// calculated) is not run here: its error path shows a WinForms message box, so the method
    /// needs System.Windows.Forms at run time.
    /// </summary>
    public class CsvProtocolTests : IDisposable
    {
        /// <summary>
        /// Holds the culture in effect before the test so Dispose can restore it; xUnit builds one
        /// instance per test and disposes it afterwards, so each test runs under the invariant
        /// culture.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public CsvProtocolTests()
        {
            // Expected values such as "1050.0" and "1.5" use a dot as the decimal separator, which
            // the invariant culture guarantees.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
        }

        private static IDesignLoad DesignLoad(double s, double nd, double vd)
        {
            var load = Fake.Of<IDesignLoad>();
            // The unit indexers write s in millimetres, and Nd and Vd in kilonewtons, into the
            // fake's quantities.
            load.s[Linear.mm] = s;
            load.Nd[Pointload.kN] = nd;
            load.Vd[Pointload.kN] = vd;
            return load;
        }

        private ICSVReportingService LoadedService(bool enabled)
        {
            var common = Fake.Of<ICommon>(new Dictionary<string, object> { { "DesignCode", EDesignCode.ETAD }, { "Remark", "east" }, { "Count", 3 } });
            var pointloads = Fake.Of<INotifyPropertyChangedList<IDesignLoad>>(new Dictionary<string, object>
                { { "Count", 2 }, { "Item0", DesignLoad(100, 5, 1.5) }, { "Item1", DesignLoad(350, 2, 0) } });
            var loads = Fake.Of<ILoads>(new Dictionary<string, object> { { "LoadType", ELoadType.design }, { "Pointloads", pointloads } });
            var position = Fake.Of<IPosition>(new Dictionary<string, object> { { "Name", "Pos 1" }, { "Common", common }, { "Loads", loads } });
            position.Rail.Length[Linear.mm] = 1050;
            var viewController = Fake.Of<IViewController>(new Dictionary<string, object> { { "Model", position } });
            var app = Fake.Of<IApplicationService>(new Dictionary<string, object>
                { { "IViewController", viewController }, { "ICalculationService", Fake.Of<ICalculationService>() } });

            var service = (ICSVReportingService)new ExcelReportFactory().CreateService();
            service.Enabled = enabled;
            service.OnApplicationServiceLoadFinished(app);
            return service;
        }

        [Fact]
        public void CalculationStart_WritesInputRowsInHeaderOrder_ThenTheCalculationLines()
        {
            var service = LoadedService(true);

            ((ICalculationStartedListener)service).OnStarted(this, EventArgs.Empty);
            service.AppendLine("<38/17>");
            // Append extends the last line, so these two calls produce the single row
            // "<38/17>;1.00".
            service.Append(";1.00");

            string[] lines = service.Text.Split(Environment.NewLine);
            Assert.Equal("[Input]", lines[0]);
            Assert.StartsWith("Allgemeine Angabe;", lines[1]);
            string[] header = lines[3].Split(';');
            string[] values = lines[4].Split(';');
            Assert.Equal(header.Length, values.Length);
            Assert.Equal("Pos 1", values[Array.IndexOf(header, "Position")]);
            Assert.Equal("ETAD", values[Array.IndexOf(header, "DesignCode")]);
            Assert.Equal("3", values[Array.IndexOf(header, "Count")]);
            Assert.Equal("1050.0", values[Array.IndexOf(header, "RailLength")]);
            // An edge that is not set keeps its empty cell.
            Assert.Equal("", values[Array.IndexOf(header, "c11")]);
            // Load columns are numbered from 1: "delta s 2" is the second load's s of 350 mm, and
            // "Nd 1" is the first load's 5 kN.
            Assert.Equal("350.0", values[Array.IndexOf(header, "delta s 2")]);
            Assert.Equal("5.0", values[Array.IndexOf(header, "Nd 1")]);
            Assert.Equal("1.5", values[Array.IndexOf(header, "Vd 1")]);
            Assert.DoesNotContain("GammaG", header);
            // After the value row come an empty line, the [Calculation] marker and the strategy
            // line.
            Assert.Equal(new[] { "", "[Calculation]", "<38/17>;1.00" }, lines[5..]);

            ((ICalculationClearedListener)service).OnCleared(this, EventArgs.Empty);
            Assert.Equal(0, service.LineCount);
        }

        [Fact]
        public void Disabled_RecordsNothing_AndAppendToAMissingLineThrows()
        {
            var service = LoadedService(false);

            ((ICalculationStartedListener)service).OnStarted(this, EventArgs.Empty);
            Assert.Equal(0, service.LineCount);
            Assert.Throws<ArgumentOutOfRangeException>(() => service.Append(0, "x"));
        }
    }
}
