/*
 * Writes workbooks to temporary files through the Excel helper library, reopens them with the Open
 * XML SDK, and checks schema validity, where and how each record value lands, column entries and
 * widths, and how merged ranges are stored. The last test works on a SheetData in memory. Each
 * file-based test deletes its file in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Validation;
using SellaVia.Excel;
using Xunit;

namespace VALDEZO.Tests.Parts
{
    /// <summary>
    /// Excel export of SellaVia.Excel: SimpleTable writes records as typed cells below a header
    /// row, ExcelFile builds the workbook that the parts list exporter fills, with merged title rows.
    /// </summary>
    public class ExcelTableTests
    {
        /// <summary>
        /// One field for each kind of value the table writes: text, integer, decimal, boolean,
        /// date, enum, and a null text.
        /// </summary>
        private class Record
        {
            public string Name;
            public int Count;
            public decimal Price;
            public bool Active;
            public DateTime Date;
            public DayOfWeek Day;
            public string Note;
        }

        /// <summary>
        /// Columns follow this order from B to H.
        /// </summary>
        private static readonly string[] Headers = { "Name", "Count", "Price", "Active", "Date", "Day", "Note" };

        /// <summary>
        /// Maps a header to its field; the default branch serves Note.
        /// </summary>
        private static object Resolve(string header, Record r)
        {
            switch (header)
            {
                case "Name": return r.Name;
                case "Count": return r.Count;
                case "Price": return r.Price;
                case "Active": return r.Active;
                case "Date": return r.Date;
                case "Day": return r.Day;
                default: return r.Note;
            }
        }

        /// <summary>
        /// A fresh GUID name on each call keeps tests from sharing a file.
        /// </summary>
        private static string TempFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");

        [Fact]
        public void SimpleTable_WritesRecordsAsTypedCells_BelowHeadersFromB2()
        {
            string file = TempFile();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The decimal separator is "." whatever the user's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // Note is null, so column H of the record row gets no cell at all.
                var record = new Record { Name = "P1", Count = 12, Price = 1234.5m, Active = true, Date = new DateTime(2024, 3, 1), Day = DayOfWeek.Friday, Note = null };
                new SimpleTable().Create(file, Headers, new[] { record }, Resolve);
                // The culture is restored right after writing so the reading below runs in the
                // caller's culture; finally restores it again if Create throws.
                Thread.CurrentThread.CurrentCulture = culture;

                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(file, false))
                {
                    // An empty result means the package has no schema errors.
                    Assert.Empty(new OpenXmlValidator().Validate(doc));

                    Worksheet sheet = doc.WorkbookPart.WorksheetParts.Single().Worksheet;
                    Cell[] cells = sheet.Descendants<Cell>().ToArray();
                    Cell Find(string reference) => cells.SingleOrDefault(c => c.CellReference == reference);
                    // Texts are stored as inline strings rather than in a shared string table, so
                    // they are read from InlineString.
                    string Text(string reference) => Find(reference).InlineString.Text.Text;

                    Assert.Equal("Name", Text("B2"));
                    // Headers start at B2 with style 1, and records follow from row 3.
                    Assert.Equal(1U, Find("B2").StyleIndex.Value);
                    Assert.Equal("P1", Text("B3"));
                    Assert.Equal("12", Find("C3").CellValue.Text);
                    Assert.Equal(CellValues.Number, Find("C3").DataType.Value);
                    // The decimal keeps a point under de-DE, where the culture would give a comma.
                    Assert.Equal("1234.5", Find("D3").CellValue.Text);
                    Assert.Equal("Yes", Text("E3"));
                    // Dates are stored as OLE Automation serial numbers, while booleans and enums
                    // are stored as their text.
                    Assert.Equal(new DateTime(2024, 3, 1).ToOADate(), double.Parse(Find("F3").CellValue.Text, CultureInfo.InvariantCulture));
                    Assert.Equal("Friday", Text("G3"));
                    Assert.Null(Find("H3"));

                    // Width is the header length plus 5.
                    Assert.Equal(9D, sheet.Descendants<Column>().First().Width.Value);

                    // Date and decimal cells point at date and number formats of the stylesheet.
                    CellFormat[] formats = doc.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats.Elements<CellFormat>().ToArray();
                    // Among the built-in SpreadsheetML number formats, 14 is a short date and 4 is
                    // #,##0.00.
                    Assert.Equal(14U, formats[Find("F3").StyleIndex.Value].NumberFormatId.Value);
                    Assert.Equal(4U, formats[Find("D3").StyleIndex.Value].NumberFormatId.Value);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        [Fact]
        public void SimpleTable_WithMoreHeadersThanLettersBToZ_ContinuesWithAA()
        {
            string file = TempFile();
            try
            {
                // With 26 headers starting from B, columns B to Z hold 25, so the 26th header
                // lands in AA.
                string[] headers = Enumerable.Range(1, 26).Select(i => "H" + i).ToArray();
                // Each record is the int itself, and the resolver returns it for every header.
                new SimpleTable().Create(file, headers, new[] { 1 }, (h, o) => o);

                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(file, false))
                {
                    Cell[] cells = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().ToArray();
                    Assert.Equal("H26", cells.Single(c => c.CellReference == "AA2").InlineString.Text.Text);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SimpleTable_GivesEachHeaderItsOwnColumnFromB()
        {
            string file = TempFile();
            try
            {
                new SimpleTable().Create(file, new[] { "Name", "Count", "Price" }, new[] { 1 }, (h, o) => o);

                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(file, false))
                {
                    Column[] columns = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Column>().ToArray();
                    // Each header gets a Column whose Min and Max equal its index, with B being 2.
                    Assert.Equal(new[] { "2:2", "3:3", "4:4" }, columns.Select(c => c.Min.Value + ":" + c.Max.Value));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>A one-sheet workbook built as the parts list exporter does.</summary>
        private class TitledSheet : ExcelFile
        {
            /// <summary>
            /// Builds one sheet: a fresh worksheet and stylesheet, a title in A1 and a second text
            /// in A3, two merged ranges, then a workbook whose single sheet points at the worksheet
            /// part by its relationship id.
            /// </summary>
            protected override void setContent()
            {
                SheetPart.Worksheet = new Worksheet(new SheetData());
                new CustomStylesheet().Save(StylesPart);
                SheetData data = SheetPart.Worksheet.GetFirstChildOrCreate<SheetData>();
                data.Append(new Row(new TextCell("A", "Title", 1)) { RowIndex = 1U });
                data.Append(new Row(new TextCell("A", "Position", 3)) { RowIndex = 3U });
                // These are two separate MergeCells calls; the test below expects both ranges in
                // one shared MergeCells element.
                SheetPart.Worksheet.MergeCells("A1", "G1");
                SheetPart.Worksheet.MergeCells("D3", "E3");
                SheetPart.Worksheet.Save();
                Document.WorkbookPart.Workbook = new Workbook(new Sheets(new Sheet { Name = "Parts", SheetId = 1U, Id = WorkbookPart.GetIdOfPart(SheetPart) }));
            }

            /// <summary>
            /// A public entry so the test can write the file.
            /// </summary>
            public void Write(string fileName) => Create(fileName);
        }

        [Fact]
        public void ExcelFile_MergedRanges_ShareOneMergeCellsAfterTheSheetData()
        {
            string file = TempFile();
            try
            {
                new TitledSheet().Write(file);

                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(file, false))
                {
                    Assert.Empty(new OpenXmlValidator().Validate(doc));
                    Worksheet sheet = doc.WorkbookPart.WorksheetParts.Single().Worksheet;
                    // Single fails if each merge made its own MergeCells element; SpreadsheetML
                    // also requires this element after SheetData, which the validator checks too.
                    MergeCells merged = sheet.Elements<MergeCells>().Single();
                    Assert.IsType<SheetData>(merged.PreviousSibling());
                    Assert.Equal(new[] { "A1:G1", "D3:E3" }, merged.Elements<MergeCell>().Select(m => m.Reference.Value));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MergeRows_CombinesRowsSharingAnIndex()
        {
            // Two rows share index 1, with the a2 row between them.
            var data = new SheetData(
                new Row(new TextCell("A", "a1", 1)) { RowIndex = 1U },
                new Row(new TextCell("A", "a2", 2)) { RowIndex = 2U },
                new Row(new TextCell("B", "b1", 1)) { RowIndex = 1U });

            // Afterwards index 1 appears once, holding A1 then B1 in their original order, ahead
            // of row 2.
            data.MergeRows();

            Row[] rows = data.Elements<Row>().ToArray();
            Assert.Equal(new uint[] { 1U, 2U }, rows.Select(r => r.RowIndex.Value));
            Assert.Equal(new[] { "A1", "B1" }, rows[0].Elements<Cell>().Select(c => c.CellReference.Value));
        }
    }
}
