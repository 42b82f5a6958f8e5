using System;
using System.Linq;

using VALDEZO.Contracts;
using SellaVia.Excel;
using SellaVia.Log;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace VALDEZO.Export.Excel
{
    /// <summary>
    /// Base class for all Excel export functionality.
    /// </summary>
    /// <typeparam name="T">The export type.</typeparam>
    internal abstract class AExcelExporter<T> : ExcelFile, IExporter
    {
        #region abstracts
        /// <summary>
        /// Create the sheet data.
        /// </summary>
        protected abstract void createSheetData();
        #endregion

        #region constructors
        /// <summary>
        /// Construct a new export instance.
        /// </summary>
        /// <param name="source">The export type.</param>
        public AExcelExporter(T source)
        {
            // The source is stored as given; null is not rejected here, so a null source only
            // fails later inside createSheetData and is then logged by ExportTo.
            Source = source;
        }
        #endregion

        #region properties
        /// <summary>
        /// Get the export source of type T.
        /// </summary>
        protected T Source { get; private set; }
        /// <summary>
        /// Get / set the sheet name.
        /// </summary>
        protected string SheetName { get; set; }
        #endregion

        #region methods
        /// <summary>
        /// Export to an Excel file.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        public void ExportTo(string fileName)
        {
            try
            {
                // Any exception from creating the file, including one thrown by createSheetData,
                // is logged and passed on to the caller.
                Create(fileName);
            }
            catch (Exception ex)
            {
                LogWriter.Write(ELogType.Error, ex);
                throw;
            }
        }
        /// <summary>
        /// Override the setContent method from ExcelFile.
        /// </summary>
        protected override void setContent()
        {
            // create a string key for the sheet
            string sheetKey = WorkbookPart.GetIdOfPart(SheetPart);
            
            // create a new workbook
            Workbook workbook = new Workbook();
            
            // create file version
            FileVersion fileVersion = new FileVersion { ApplicationName = "Microsoft Office Excel" };

            // create a new worksheet for the sheet part
            Worksheet worksheet = new Worksheet();
            // The worksheet must be attached to the sheet part before createSheetData runs,
            // because derived classes reach it through SheetPart.Worksheet.
            SheetPart.Worksheet = worksheet;
            
            // append a sheetView to the sheet.
            worksheet.GetFirstChildOrCreate<SheetViews>().GetFirstChildOrCreate<SheetView>().ShowGridLines = false;
            // Repeated GetFirstChildOrCreate calls return the element made by the line above, so
            // all three settings land on one SheetView.
            worksheet.GetFirstChildOrCreate<SheetViews>().GetFirstChildOrCreate<SheetView>().ShowRowColHeaders = false;
            worksheet.GetFirstChildOrCreate<SheetViews>().GetFirstChildOrCreate<SheetView>().WorkbookViewId = 0;

            // save stylesheet
            ExcelStyleSheet styleSheet = new ExcelStyleSheet();
            styleSheet.Save(StylesPart);

            // append the file version and the sheets to the workbook
            Sheets sheets = new Sheets();
            // SheetName is set by the derived constructor; SheetId 1 and the relationship id tie
            // this single sheet to SheetPart.
            Sheet sheet = new Sheet { Name = SheetName, SheetId = 1, Id = sheetKey };
            sheets.Append(sheet);

            workbook.Append(fileVersion);
            workbook.Append(sheets);

            // create the content for the sheet data
            createSheetData();

            // save the new worksheet
            SheetPart.Worksheet.Save();

            // set the workbook of the document
            Document.WorkbookPart.Workbook = workbook;
        }
        /// <summary>
        /// Get a cell from the OpenXML document.
        /// </summary>
        /// <param name="column">The column letter.</param>
        /// <param name="content">The content.</param>
        /// <param name="row">The current row.</param>
        /// <param name="styleIndex">The style index.</param>
        /// <returns>The new cell.</returns>
        protected Cell getCell(string column, object content, int row, uint styleIndex = 6U)
        {
            // Only int is written as a number; long, double or decimal content falls through to an
            // inline string, and null content throws on ToString.
            if (content is int)
            {
                // handle a number as numeric value
                return new Cell() { CellReference = column + row, CellValue = new CellValue(content.ToString()), DataType = CellValues.Number, StyleIndex = styleIndex };
            }
            else
            {
                // handle everything else as inline string
                return new Cell() { InlineString = new InlineString() {  Text = new Text() { Text = content.ToString() }}, 
                    CellReference = column + row, DataType = CellValues.InlineString,
                    StyleIndex = styleIndex };
            }            
        }
        #endregion
    }
}
