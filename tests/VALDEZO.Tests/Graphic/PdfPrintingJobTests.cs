/*
 * Drives the PDF printing job with fakes. One test runs a PdfRunController over two positions and
 * checks the order of the void calls it makes on the application services. The other checks
 * MergedPrintingService's system-printer path on null and on empty input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using VALDEZO.Contracts;
using VALDEZO.MergedPrinting.Services;
using VALDEZO.Printing.Pdf.Controller;
using VALDEZO.Printing.Pdf.Model;
using Xunit;

namespace VALDEZO.Tests.Graphic
{
    /// <summary>
    /// The PDF printing job after its wizard (037 PdfPrintingService.Show; the wizard and the
    /// printer list need WPF and GDI): into a file through PdfRunController, or onto the system PDF
    /// printer through 066 MergedPrintingService.PdfPrint with the DialogModel as its parameter.
    /// The pages themselves are GDI images, which do not exist on Linux.
    /// </summary>
    public class PdfPrintingJobTests
    {
        [Fact]
        public void PdfRun_RecalculatesEachChosenPositionInTurnAndCollectsItsPages()
        {
            var calls = new List<(string, object)>();
            // Putting the list under calls makes every proxy built from this table record its void
            // calls there, in call order.
            var values = new Dictionary<string, object> { ["calls"] = calls };
            // An empty image list is given because the fake would otherwise answer this property
            // with null.
            values["App.IPrintingService.ResultPrintImages"] = new List<Image>();
            var first = Fake.Of<IPosition>(values, "First.");
            var second = Fake.Of<IPosition>(values, "Second.");
            var model = new DialogModel { PrintOptions = Fake.Of<IPrintOption>(values, "Options."), FileName = Path.GetTempFileName() };
            model.Positions.Add(first);
            model.Positions.Add(second);

            // The test blocks on this gate until Finished is raised, and fails after ten seconds
            // rather than waiting forever.
            using (var finished = new ManualResetEventSlim())
            {
                var controller = new PdfRunController(Fake.Of<IApplicationService>(values, "App."));
                controller.Finished += (s, e) => finished.Set();
                controller.Start(model);
                Assert.True(finished.Wait(TimeSpan.FromSeconds(10)));
                controller.Dispose();
            }
            // The temporary file is removed only once Finished has been raised.
            File.Delete(model.FileName);

            // Fake records setters as set_Name, so the prefix is stripped here. Each position is
            // set as the model, recalculated and has its images refreshed before the next one
            // starts.
            Assert.Equal(new (string, object)[]
            {
                ("App.IViewController.Enabled", true),
                ("App.IPrintingService.Options.AdjustValues", model.PrintOptions),
                ("App.IViewController.SetModelWithIsDataWritingBack", first),
                ("App.ICalculationService.Start", null),
                ("App.IPrintingService.PrintImagesRefresh", null),
                ("App.IViewController.SetModelWithIsDataWritingBack", second),
                ("App.ICalculationService.Start", null),
                ("App.IPrintingService.PrintImagesRefresh", null),
                ("App.Dispose", null),
            }, calls.Select(c => (c.Item1.Replace("set_", ""), c.Item2)));
        }

        [Fact]
        public void PdfPrintOnSystemPrinter_NeedsAParameterAndStartsNothingWithoutPositions()
        {
            var service = new MergedPrintingService();
            bool started = false, finished = false;
            service.ProgressStart += (s, e) => started = true;
            service.Finished += (s, e) => finished = true;

            Assert.Throws<ArgumentNullException>(() => service.PdfPrint(null));
            // This model has a printer name but no positions, so neither ProgressStart nor
            // Finished may be raised.
            service.PdfPrint(new DialogModel { SystemPdfPrinterName = "PDF" });

            Assert.False(started);
            Assert.False(finished);
        }
    }
}
