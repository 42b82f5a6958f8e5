using System;
using System.Globalization;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace SellaVia.Excel
{
    /// <summary>
    /// A cell holding its text inline, at reference column + row (for example "B3").
    /// </summary>
    public class TextCell : S.Cell
    {
        public TextCell(string header, string text, int index)
        {
            CellReference = header + index;
            DataType = S.CellValues.InlineString;
            InlineString = new S.InlineString() { Text = new S.Text() { Text = text } };
        }
    }

    /// <summary>
    /// A text cell in the bold header style of CustomStylesheet.
    /// </summary>
    public class HeaderCell : TextCell
    {
        public HeaderCell(string header, string text, int index) : base(header, text, index)
        {
            StyleIndex = 1U;
        }
    }

    /// <summary>
    /// A numeric cell; text is the number written with "." as decimal separator.
    /// </summary>
    public class NumberCell : S.Cell
    {
        public NumberCell(string header, string text, int index)
        {
            CellReference = header + index;
            DataType = S.CellValues.Number;
            CellValue = new S.CellValue(text);
        }
    }

    /// <summary>
    /// A numeric cell shown with thousands separators and two decimals (CustomStylesheet style 3).
    /// </summary>
    public class FormatedNumberCell : NumberCell
    {
        public FormatedNumberCell(string header, string text, int index) : base(header, text, index)
        {
            StyleIndex = 3U;
        }
    }

    /// <summary>
    /// A date stored as its OLE Automation serial number and shown as a short date
    /// (CustomStylesheet style 2).
    /// </summary>
    public class DateCell : S.Cell
    {
        public DateCell(string header, DateTime dateTime, int index)
        {
            CellReference = header + index;
            CellValue = new S.CellValue(dateTime.ToOADate().ToString(CultureInfo.InvariantCulture));
            StyleIndex = 2U;
        }
    }

    /// <summary>
    /// Column range Min to Max (1-based) with a custom width in characters.
    /// </summary>
    public class CustomColumn : S.Column
    {
        public CustomColumn(uint startColumnIndex, uint endColumnIndex, double columnWidth)
        {
            Min = startColumnIndex;
            Max = endColumnIndex;
            Width = columnWidth;
            CustomWidth = true;
        }
    }
}
