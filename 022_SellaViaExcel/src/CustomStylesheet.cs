/*
 * Builds the fixed style part that cells point to by StyleIndex. The position of each appended
 * CellFormat is therefore the contract with the cell classes: inserting or reordering one shifts
 * every style after it. Each format refers by position to the font, fill and border lists, and
 * each Count is set by hand to match the number of children appended.
 */
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace SellaVia.Excel
{
    /// <summary>
    /// Styles of SimpleTable. Cell format 0 is the default, 1 bold headers (HeaderCell), 2 short
    /// dates (DateCell, built-in format 14), 3 numbers as "#,##0.00" (FormatedNumberCell, built-in
    /// format 4).
    /// </summary>
    public class CustomStylesheet : S.Stylesheet
    {
        public CustomStylesheet()
        {
            // Font 0 is regular and font 1 is bold, both Calibri 11; format 1 picks the bold one
            // through FontId 1.
            S.Fonts fonts = new S.Fonts() { Count = 2U };
            fonts.Append(new S.Font(new S.FontSize() { Val = 11D }, new S.FontName() { Val = "Calibri" }));
            fonts.Append(new S.Font(new S.Bold(), new S.FontSize() { Val = 11D }, new S.FontName() { Val = "Calibri" }));

            // The first two fills are reserved by the format: none and gray125.
            S.Fills fills = new S.Fills() { Count = 2U };
            fills.Append(new S.Fill(new S.PatternFill() { PatternType = S.PatternValues.None }));
            fills.Append(new S.Fill(new S.PatternFill() { PatternType = S.PatternValues.Gray125 }));

            // A single empty border, which every format uses as BorderId 0.
            S.Borders borders = new S.Borders() { Count = 1U };
            borders.Append(new S.Border(new S.LeftBorder(), new S.RightBorder(), new S.TopBorder(), new S.BottomBorder(), new S.DiagonalBorder()));

            S.CellStyleFormats cellStyleFormats = new S.CellStyleFormats() { Count = 1U };
            cellStyleFormats.Append(new S.CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 0U });

            S.CellFormats cellFormats = new S.CellFormats() { Count = 4U };
            // Format 0 must stay plain, because cells that have no StyleIndex use it.
            cellFormats.Append(new S.CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 0U, FormatId = 0U });
            cellFormats.Append(new S.CellFormat() { NumberFormatId = 0U, FontId = 1U, FillId = 0U, BorderId = 0U, FormatId = 0U, ApplyFont = true });
            cellFormats.Append(new S.CellFormat() { NumberFormatId = 14U, FontId = 0U, FillId = 0U, BorderId = 0U, FormatId = 0U, ApplyNumberFormat = true });
            cellFormats.Append(new S.CellFormat() { NumberFormatId = 4U, FontId = 0U, FillId = 0U, BorderId = 0U, FormatId = 0U, ApplyNumberFormat = true });

            S.CellStyles cellStyles = new S.CellStyles() { Count = 1U };
            cellStyles.Append(new S.CellStyle() { Name = "Normal", FormatId = 0U, BuiltinId = 0U });

            // SpreadsheetML requires this child order: fonts, fills, borders, cellStyleXfs,
            // cellXfs, cellStyles. Appending in another order gives a stylesheet that does not
            // match the schema.
            Append(fonts);
            Append(fills);
            Append(borders);
            Append(cellStyleFormats);
            Append(cellFormats);
            Append(cellStyles);
        }
    }
}
