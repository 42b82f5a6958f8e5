/*
 * Writes a list of objects to a new single-sheet workbook as a table. SimpleTable.Create builds
 * the package (styles, column widths, one sheet) and hands the SheetData to Table<T>. Table<T>
 * writes a header row and one row per object, asking the resolver for each header/object pair and
 * choosing the cell kind from the value's runtime type. TableOffset shifts the table one row down
 * and one column right, so it starts at B2, and the headers sequence fixes the column count and
 * order for both widths and cells.
 */
using DocumentFormat.OpenXml.Packaging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using S = DocumentFormat.OpenXml.Spreadsheet;
using X = DocumentFormat.OpenXml;

namespace SellaVia.Excel
{
    public class SimpleTable
    {
        public SimpleTable()
        {
        }

        public void Create<T>(string fileName, IEnumerable<string> headers, IEnumerable<T> objects, Func<string, T, object> resolver)
        {
            // Offsets of 1 put the header row on row 2 and the first column at B, and the column
            // setup below assumes this same shift.
            Table<T> table = new Table<T>(new TableOffset() { ColumnOffset = 1, RowOffset = 1 }, headers, resolver);

            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Create(fileName, X.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookpart = spreadsheetDocument.AddWorkbookPart();
                WorkbookStylesPart workbookStylesPart = spreadsheetDocument.WorkbookPart.AddNewPart<WorkbookStylesPart>();

                new CustomStylesheet().Save(workbookStylesPart);

                WorksheetPart worksheetPart = workbookpart.AddNewPart<WorksheetPart>();
                // The relationship id links the sheet entry in the workbook to this worksheet
                // part.
                String relationshipId = workbookpart.GetIdOfPart(worksheetPart);

                //Setup workbook
                S.Workbook workbook = new S.Workbook();
                S.FileVersion fileVersion = new S.FileVersion() { ApplicationName = "Microsoft Office Excel" };
                S.Worksheet worksheet = new S.Worksheet();

                //Setup columns
                int columnCount = headers.Count();
                S.Columns cols = new S.Columns();
                for (int x = 0; x < columnCount; x++)
                {
                    // The third argument comes from the header text alone, so a header "Price"
                    // gives 10. Column numbers start at 2 (B) to line up with ColumnOffset 1.
                    int length = headers.ElementAt(x).Length + 5;
                    S.Column column = new CustomColumn((uint)x + 2, (uint)x + 2, length);
                    cols.Append(new X.OpenXmlElement[] { column });
                }
                // Columns is appended before SheetData because the worksheet schema requires that
                // order.
                worksheet.Append(new X.OpenXmlElement[] { cols });

                //Setup sheets
                S.Sheets sheets = new S.Sheets();
                S.Sheet sheet = new S.Sheet() { Name = "sheetName", SheetId = (X.UInt32Value)1U, Id = relationshipId };
                sheets.Append(new X.OpenXmlElement[] { sheet });

                workbook.Append(new X.OpenXmlElement[] { fileVersion });
                workbook.Append(new X.OpenXmlElement[] { sheets });

                //Setup sheet data
                S.SheetData sheetData = new S.SheetData();
                // Headers and objects are enumerated more than once during the build, so each must
                // yield the same items in the same order on every pass.
                table.CreateSheetData(sheetData, objects);
                // Any rows sharing a RowIndex would be folded into one here, but the table writes
                // each index once.
                sheetData.MergeRows();
                worksheet.Append(new X.OpenXmlElement[] { sheetData });

                worksheetPart.Worksheet = worksheet;
                worksheetPart.Worksheet.Save();

                spreadsheetDocument.WorkbookPart.Workbook = workbook;
                spreadsheetDocument.WorkbookPart.Workbook.Save();
                spreadsheetDocument.Close();
            }
        }
    }

    /// <summary>
    /// Holds the headers, resolver and offset, and turns a sequence of objects into rows of a
    /// SheetData.
    /// </summary>
    class Table<T>
    {
        Func<string, T, object> m_resolver;
        IEnumerable<string> m_headers;
        TableOffset m_offset;

        public Table(TableOffset offset, IEnumerable<string> headers, Func<string, T, object> resolver)
        {
            m_offset = offset;

            m_headers = headers;
            m_resolver = resolver;
        }

        /// <summary>
        /// A null objects leaves sheetData untouched, without even a header row, while an empty
        /// sequence gives the header row only. The same sheetData is returned.
        /// </summary>
        internal S.SheetData CreateSheetData(S.SheetData sheetData, IEnumerable<T> objects)
        {
            if (objects != null)
            {
                // Column names are produced for every header and the column offset, continuing
                // past Z as AA, AB and so on.
                List<string> cells = Enumerable.Range(0, m_headers.Count() + m_offset.ColumnOffset).Select(ColumnName).ToList();
                int rowCount = objects.Count();
                int columnCount = m_headers.Count();

                S.Row headerRow;
                S.Row objectRow;

                //Headers
                headerRow = new S.Row();
                int rowIndex = 1;
                // With RowOffset 1 the header lands on row 2, and rowIndex then counts on from
                // there, so the first object goes on row 3.
                headerRow.RowIndex = (UInt32)(m_offset.RowOffset + rowIndex);
                // i runs over sheet column positions, and i minus ColumnOffset picks the matching
                // header.
                for (int i = m_offset.ColumnOffset; i < columnCount + m_offset.ColumnOffset; i++)
                {
                    HeaderCell headerCell = new HeaderCell(cells[i].ToString(), m_headers.ElementAt(i - m_offset.ColumnOffset), m_offset.RowOffset + rowIndex);
                    headerRow.Append(new X.OpenXmlElement[] { headerCell });
                }
                sheetData.Append(new X.OpenXmlElement[] { headerRow });

                //Objects
                CultureInfo usCultureInfo = new CultureInfo("en-US");

                for (int j = 0; j < rowCount; j++)
                {
                    rowIndex++;
                    T obj = objects.ElementAt(j);
                    objectRow = new S.Row() { RowIndex = (UInt32)(m_offset.RowOffset + rowIndex) };

                    for (int i = m_offset.ColumnOffset; i < columnCount + m_offset.ColumnOffset; i++)
                    {
                        String header = m_headers.ElementAt(i - m_offset.ColumnOffset);
                        // The resolver receives the header text and the object. A null result
                        // writes no cell, which leaves a gap in that row.
                        object value =  m_resolver(header, obj);
                        if (value != null)
                        {
                            // Types are compared exactly, so a derived type or any type not listed
                            // here falls through to the last branch.
                            if (value.GetType() == typeof(String))
                            {
                                TextCell textCell = new TextCell(cells[i].ToString(), value.ToString(), m_offset.RowOffset + rowIndex);
                                objectRow.Append(new X.OpenXmlElement[] { textCell });
                            }
                            else if (value.GetType() == typeof(Boolean))
                            {
                                string boolValue = ((bool)value) ? "Yes" : "No";
                                TextCell boolCell = new TextCell(cells[i].ToString(), boolValue, m_offset.RowOffset + rowIndex);
                                objectRow.Append(new X.OpenXmlElement[] { boolCell });
                            }
                            else if (value.GetType() == typeof(DateTime))
                            {
                                DateCell dateTimeCell = new DateCell(cells[i].ToString(), (DateTime)value, m_offset.RowOffset + rowIndex);
                                objectRow.Append(new X.OpenXmlElement[] { dateTimeCell });
                            }
                            else if (value.GetType() == typeof(decimal))
                            {

                                // The en-US culture fixes a dot as the decimal separator whatever
                                // the machine culture is, so 1234.5m is written as "1234.5".
                                FormatedNumberCell fNumberCell = new FormatedNumberCell(cells[i].ToString(), ((decimal)value).ToString(usCultureInfo), m_offset.RowOffset + rowIndex);
                                objectRow.Append(new X.OpenXmlElement[] { fNumberCell });

                            }
                            else if (value.GetType() == typeof(double))
                            {
                                FormatedNumberCell fNumberCell = new FormatedNumberCell(cells[i].ToString(), ((double)value).ToString(usCultureInfo), m_offset.RowOffset + rowIndex);
                                objectRow.Append(new X.OpenXmlElement[] { fNumberCell });
                            }
                            else
                            {
                                long longVal;
                                // Any other value is written as a number only if its text parses
                                // as a long. An int 42 gives a NumberCell, while a float 1.5 gives
                                // a TextCell.
                                if (long.TryParse(value.ToString(), out longVal))
                                {
                                    NumberCell numberCell = new NumberCell(cells[i].ToString(), value.ToString(), m_offset.RowOffset + rowIndex);
                                    objectRow.Append(new X.OpenXmlElement[] { numberCell });
                                }
                                else {
                                    TextCell textCell = new TextCell(cells[i].ToString(), value.ToString(), m_offset.RowOffset + rowIndex);
                                    objectRow.Append(new X.OpenXmlElement[] { textCell });
                                }
                            }
                        }
                    }
                    sheetData.Append(new X.OpenXmlElement[] { objectRow });
                }
            }

            return sheetData;
        }

        /// <summary>
        /// Converts a zero-based column index to its letter name in bijective base 26.
        /// </summary>
        private static string ColumnName(int index)
        {
            string name = "";
            // Each pass prepends one letter: index 27 gives n 28, adding B, then n 1, adding A,
            // for "AB".
            for (int n = index + 1; n > 0; n = (n - 1) / 26)
            {
                name = (char)('A' + (n - 1) % 26) + name;
            }
            return name;
        }
    }

    /// <summary>
    /// Counts of rows and columns left empty above and to the left of the table. They are added to
    /// the one-based row numbers and the zero-based column indexes.
    /// </summary>
    class TableOffset
    {
        public TableOffset()
        {
        }

        public int RowOffset { get; set; }
        public int ColumnOffset { get; set; }
    }
}
