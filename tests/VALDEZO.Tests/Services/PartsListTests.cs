/*
 * Builds a four-position project from proxy fakes and checks the parts list made from it: numbered
 * rail and bolt rows per position, part totals that leave out the position whose status is
 * NotErrorFree, the rail-only and bolt-only views, and the Excel export's cell layout and failure
 * path. Each position's Common.Count, Loads.Pointloads.Count, Results.Rail and Results.Bolts come
 * from Fake dictionaries, so every number the parts list reads is set here.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using VALDEZO.Contracts;
using VALDEZO.PARTcommunity;
using Xunit;

namespace VALDEZO.Tests.Services
{
    using PartsList = VALDEZO.PARTcommunity.PartsList;

    /// <summary>
    /// The parts list (055 shows it with the view models of 012): one rail row and one bolt row per
    /// position, totals summed by part over the positions that calculated without error; the Excel
    /// export (045) writes both tables.
    /// </summary>
    public class PartsListTests
    {
        /// <summary>
        /// Nests fakes so that the chain Position.Common.Count, Position.Loads.Pointloads.Count and
        /// Position.Results.Rail/Bolts each returns the given argument, because Fake answers a
        /// getter with the value stored under its name.
        /// </summary>
        private static IPosition Position(string name, int count, int pointloads, string rail, string bolts, EPositionStatus status)
        {
            var common = Fake.Of<ICommon>(new Dictionary<string, object> { { "Count", count } });
            var list = Fake.Of<INotifyPropertyChangedList<IDesignLoad>>(new Dictionary<string, object> { { "Count", pointloads } });
            var loads = Fake.Of<ILoads>(new Dictionary<string, object> { { "Pointloads", list } });
            var results = Fake.Of<IResults>(new Dictionary<string, object> { { "Rail", rail }, { "Bolts", bolts } });
            return Fake.Of<IPosition>(new Dictionary<string, object>
                { { "Name", name }, { "Common", common }, { "Loads", loads }, { "Results", results }, { "Status", status } });
        }

        /// <summary>
        /// Rows traced: A gives a rail row of 3 and a bolt row of 3 × 4 = 12; B gives 2 and 2 × 2 =
        /// 4; C has an empty bolt string and so only a rail row of 5; D gives 7 and 7 × 2 = 14 but
        /// is NotErrorFree.
        /// </summary>
        private static readonly List<IPosition> Project = new List<IPosition>
        {
            Position("A", 3, 4, "38/17 L=1050", "M16x60", EPositionStatus.OK),
            Position("B", 2, 2, "38/17 L=1050", "M12x40", EPositionStatus.OK),
            Position("C", 5, 0, "28/15 L=300", "", EPositionStatus.OK),
            Position("D", 7, 2, "28/15 L=300", "M12x40", EPositionStatus.NotErrorFree),
        };

        [Fact]
        public void PartsList_CountsRailsAndBoltsPerPosition_AndSumsTheCalculatedOnesByPart()
        {
            var list = new PartsList(Project, EPartsListView.RailAndBolts);

            var rows = list.PartsListSinglePositionElements;
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, rows.Select(r => r.No));
            Assert.Equal(new[] { "A", "A", "B", "B", "C", "D", "D" }, rows.Select(r => r.Position));
            // Bolt rows multiply the position count by its point loads (12 = 3 × 4, 4 = 2 × 2, 14
            // = 7 × 2), while rail rows take the count alone.
            Assert.Equal(new[] { 3, 12, 2, 4, 5, 7, 14 }, rows.Select(r => r.TotalCount));
            // rows[1] is A's bolt row, whose ElementsCount is the number of point loads per
            // position.
            Assert.Equal(4, rows[1].ElementsCount);

            var summary = list.PartsListSummaryElements.ToDictionary(e => e.Description, e => e.TotalCount);
            // Totals traced: 38/17 L=1050 is 3 + 2 = 5, M16x60 is 12, M12x40 is B's 4 alone and
            // 28/15 L=300 is C's 5 alone, because D's 14 and 7 are left out.
            Assert.Equal(new Dictionary<string, int> { { "38/17 L=1050", 5 }, { "M16x60", 12 }, { "M12x40", 4 }, { "28/15 L=300", 5 } }, summary);
        }

        [Fact]
        public void PartsList_RailOrBoltView_KeepsOnlyItsRows()
        {
            // The rail view still lists D's rail row, and the bolt view has no row for C, whose
            // bolt string is empty.
            Assert.Equal(new[] { "38/17 L=1050", "38/17 L=1050", "28/15 L=300", "28/15 L=300" },
                new PartsList(Project, EPartsListView.Rail).PartsListSinglePositionElements.Select(r => r.Description));
            Assert.Equal(new[] { "M16x60", "M12x40", "M12x40" },
                new PartsList(Project, EPartsListView.Bolts).PartsListSinglePositionElements.Select(r => r.Description));
        }

        [Fact]
        public void ExcelExport_WritesPositionRowsAndComposition()
        {
            // With only A and B, the position table holds exactly four rows, starting at row 4.
            var list = new PartsList(Project.Take(2).ToList(), EPartsListView.RailAndBolts);
            var exporter = new VALDEZO.Export.ExportServiceFactory().CreateService() as IExportService;
            // An argument that is not a parts list gets no exporter and returns null.
            Assert.Null(exporter.GetExporter("no parts list"));
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".xlsx");
            try
            {
                exporter.GetExporter(list).ExportTo(file);

                using (var document = SpreadsheetDocument.Open(file, false))
                {
                    // Cell references are upper-cased and text is read from an inline string or
                    // else the cell value, so the assertions hold for either way of storing a
                    // cell.
                    var cells = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>()
                        .ToDictionary(c => c.CellReference.Value.ToUpperInvariant(), c => c.InlineString?.Text?.Text ?? c.CellValue?.Text);
                    Assert.Equal("A", cells["A4"]);
                    Assert.Equal("38/17 L=1050", cells["D4"]);
                    // G5 is the second row, A's bolt row, whose total is 12.
                    Assert.Equal("12", cells["G5"]);
                    // Four rows from row 4, a blank row, the composition title at row 9, its header
                    // at row 11 and the parts from row 12.
                    Assert.Equal("5", cells["A12"]);
                    // The first composition part is 38/17 L=1050 with the total 5 = 3 + 2 from A
                    // and B.
                    Assert.Equal("38/17 L=1050", cells["B12"]);
                }
            }
            finally
            {
                // The temp file is deleted in finally so that it is removed even when an assertion
                // fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void ExcelExport_ThatFails_ReachesTheCaller()
        {
            var exporter = new VALDEZO.Export.ExportServiceFactory().CreateService() as IExportService;
            // The folder named by a new GUID is never created, so writing the file there must
            // fail.
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString(), "missing folder.xlsx");

            // ThrowsAny also accepts subclasses such as DirectoryNotFoundException, so the test
            // only requires that the export passes the IO error on to the caller.
            Assert.ThrowsAny<IOException>(() => exporter.GetExporter(new PartsList(Project, EPartsListView.RailAndBolts)).ExportTo(file));
        }
    }
}
