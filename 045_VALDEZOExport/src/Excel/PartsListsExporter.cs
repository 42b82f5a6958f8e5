using System.Collections.Generic;
using System.Linq;

using VALDEZO.Contracts;
using SellaVia.Excel;
using DocumentFormat.OpenXml.Spreadsheet;

namespace VALDEZO.Export.Excel
{
    /// <summary>
    /// Exports a parts list to an Excel file.
    /// </summary>
    internal class PartsListsExporter : AExcelExporter<IPartsList>
    {
        #region constructors
        /// <summary>
        /// Construct a new parts list exporter.
        /// </summary>
        /// <param name="source">The parts list to export.</param>
        public PartsListsExporter(IPartsList source) : base(source)
        {
            SheetName = Resource.PartsList.SheetName;
        }
        #endregion

        #region overrides
        /// <summary>
        /// Create the sheet data with the single positions and the composition.
        /// </summary>
        protected override void createSheetData()
        {
            // create a Columns element in the sheet
            Columns cols = SheetPart.Worksheet.GetFirstChildOrCreate<Columns>();

            // fill it with all the columns
            for (uint i = 0; i < 7; i++)
                cols.Append(new Column[] { new Column() { Min = i + 1, Max = i + 1, Width = 12, CustomWidth = true } });

            // get the sheet data
            SheetData data = SheetPart.Worksheet.GetFirstChildOrCreate<SheetData>();

            // initial row index => 1            
            int index = 1;

            // create the sheet header row
            var row = new Row() { RowIndex = (uint)index };
            // Titles use style 4, table headers style 5, text cells 6 and counts 3.
            row.Append(getCell("a", Resource.PartsList.SheetHeader, index, 4));
            data.Append(row);
            // The title spans all seven columns A to G defined above.
            SheetPart.Worksheet.MergeCells("A" + index, "G" + index);
            
            // next row
            index++;

            // write the first parts list
            index = writeTable(data, Source.PartsListSinglePositionElements, ++index);

            // The pre-increment leaves one empty row after the first table: writeTable returns the
            // row after its last data row, and ++index moves one further. With two single
            // positions the first table uses rows 3 to 5, writeTable returns 6, and this title
            // goes to row 7.
            row = new Row() { RowIndex = (uint)++index };
            row.Append(getCell("a", Resource.PartsList.CompositionHeader, index, 4));
            data.Append(row);
            SheetPart.Worksheet.MergeCells("A" + index, "G" + index);
            
            // next row
            index++;

            // write the composition list
            index = writeTable(data, Source.PartsListSummaryElements, ++index);
        }
        /// <summary>
        /// Write the table of the single positions.
        /// </summary>
        /// <param name="data">The sheet data.</param>
        /// <param name="singlePositions">The single position elements.</param>
        /// <param name="startingRowIndex">The row index of the table header.</param>
        /// <returns>The row index after the table.</returns>
        protected int writeTable(SheetData data, List<IPartsListSinglePositionElement> singlePositions, int startingRowIndex)
        {
            // Both overloads take the header row index and return one past the last written row,
            // leaving a blank spacer row before the next block.
            int index = startingRowIndex;

            var row = new Row { RowIndex = (uint)index };
            row.Append(getCell("a", Resource.PartsList.Position, index, 5));
            row.Append(getCell("b", Resource.PartsList.PositionCount, index, 5));
            row.Append(getCell("c", Resource.PartsList.ElementCount, index, 5));
            row.Append(getCell("d", Resource.General.Description, index, 5));
            // Empty header cells in E and F keep the header style across the merged and blank
            // columns so the header row is drawn without gaps.
            row.Append(getCell("e", string.Empty, index, 5));
            row.Append(getCell("f", string.Empty, index, 5));
            row.Append(getCell("g", Resource.PartsList.Total, index, 5));
            data.Append(row);
            // Description spans D and E in the header and in every data row, so data rows write no
            // E cell; F is left empty in data rows.
            SheetPart.Worksheet.MergeCells("D" + index, "E" + index);

            // The lambda changes the captured index and row, so each element gets the next row
            // number; an empty list yields a header only, and the return value is then header row
            // plus one.
            singlePositions.ForEach(e =>
            {
                row = new Row() { RowIndex = (uint)++index };
                row.Append(getCell("a", e.Position, index, 6));
                row.Append(getCell("b", e.PositionCount, index, 3));
                row.Append(getCell("c", e.ElementsCount, index, 3));
                row.Append(getCell("d", e.Description, index, 6));
                row.Append(getCell("g", e.TotalCount, index, 3));
                data.Append(row);
                SheetPart.Worksheet.MergeCells("D" + index, "E" + index);
            });

            return ++index;
        }
        /// <summary>
        /// Write the table of the composition.
        /// </summary>
        /// <param name="data">The sheet data.</param>
        /// <param name="sumPositions">The summary elements.</param>
        /// <param name="startingRowIndex">The row index of the table header.</param>
        /// <returns>The row index after the table.</returns>
        protected int writeTable(SheetData data, List<IPartsListSummaryElement> sumPositions, int startingRowIndex)
        {
            int index = startingRowIndex;

            var row = new Row { RowIndex = (uint)index };
            row.Append(getCell("a", Resource.PartsList.Total, index, 5));
            row.Append(getCell("b", Resource.General.Description, index, 5));
            row.Append(getCell("c", string.Empty, index, 5));
            row.Append(getCell("d", string.Empty, index, 5));
            row.Append(getCell("e", string.Empty, index, 5));
            row.Append(getCell("f", string.Empty, index, 5));
            row.Append(getCell("g", string.Empty, index, 5));
            data.Append(row);
            // In the composition table the description spans B to G, so only columns A and B get
            // data cells.
            SheetPart.Worksheet.MergeCells("B" + index, "G" + index);

            sumPositions.ForEach(e =>
            {
                row = new Row() { RowIndex = (uint)++index };
                row.Append(getCell("a", e.TotalCount, index, 6));
                row.Append(getCell("b", e.Description, index, 6));
                data.Append(row);
                SheetPart.Worksheet.MergeCells("B" + index, "G" + index);
            });

            return ++index;
        }
        #endregion
    }
}
