/*
 * Builds the spreadsheet stylesheet in its constructor. The fonts, fills and borders are appended
 * as lists, and each cell format refers to them by zero-based position. Changing the order of any
 * list therefore changes what every format index means. Each Count matches the number of elements
 * appended to that list. The parts are appended in the order the SpreadsheetML schema requires for
 * a stylesheet.
 */
using DocumentFormat.OpenXml.Spreadsheet;

namespace VALDEZO.Export.Excel
{
    /// <summary>
    /// Styles of the exported sheets, by cell format index: 0 default, 1 bold, 2 bordered,
    /// 3 bordered number (counts), 4 sheet and table titles (bold, large), 5 table headers
    /// (bold, bordered, shaded), 6 bordered text.
    /// </summary>
    internal class ExcelStyleSheet : Stylesheet
    {
        public ExcelStyleSheet()
        {
            // Font 0 is regular 11 pt, font 1 is bold 11 pt, font 2 is bold 14 pt; all use
            // Calibri.
            Fonts fonts = new Fonts() { Count = 3U };
            fonts.Append(new Font(new FontSize() { Val = 11D }, new FontName() { Val = "Calibri" }));
            fonts.Append(new Font(new Bold(), new FontSize() { Val = 11D }, new FontName() { Val = "Calibri" }));
            fonts.Append(new Font(new Bold(), new FontSize() { Val = 14D }, new FontName() { Val = "Calibri" }));

            // The first two fills are reserved by the format: none and gray125.
            Fills fills = new Fills() { Count = 3U };
            fills.Append(new Fill(new PatternFill() { PatternType = PatternValues.None }));
            fills.Append(new Fill(new PatternFill() { PatternType = PatternValues.Gray125 }));
            // Fill 2 is the shading fill. For a solid pattern the foreground colour is the colour
            // shown, given as ARGB.
            fills.Append(new Fill(new PatternFill(new ForegroundColor() { Rgb = "FFD9D9D9" }) { PatternType = PatternValues.Solid }));

            // Border 0 has no lines; border 1 has thin lines on all four sides.
            Borders borders = new Borders() { Count = 2U };
            borders.Append(new Border(new LeftBorder(), new RightBorder(), new TopBorder(), new BottomBorder(), new DiagonalBorder()));
            borders.Append(new Border(
                new LeftBorder() { Style = BorderStyleValues.Thin },
                new RightBorder() { Style = BorderStyleValues.Thin },
                new TopBorder() { Style = BorderStyleValues.Thin },
                new BottomBorder() { Style = BorderStyleValues.Thin },
                new DiagonalBorder()));

            // The single master format is the one that FormatId 0 and the Normal cell style below
            // refer to.
            CellStyleFormats cellStyleFormats = new CellStyleFormats() { Count = 1U };
            cellStyleFormats.Append(new CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 0U });

            CellFormats cellFormats = new CellFormats() { Count = 7U };
            // Format 0 must stay the plain default, because cells without a style index use it.
            cellFormats.Append(new CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 0U, FormatId = 0U });
            cellFormats.Append(new CellFormat() { NumberFormatId = 0U, FontId = 1U, FillId = 0U, BorderId = 0U, FormatId = 0U, ApplyFont = true });
            cellFormats.Append(new CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 1U, FormatId = 0U, ApplyBorder = true });
            // Built-in number format 1 is the whole-number format "0".
            cellFormats.Append(new CellFormat() { NumberFormatId = 1U, FontId = 0U, FillId = 0U, BorderId = 1U, FormatId = 0U, ApplyNumberFormat = true, ApplyBorder = true });
            cellFormats.Append(new CellFormat() { NumberFormatId = 0U, FontId = 2U, FillId = 0U, BorderId = 0U, FormatId = 0U, ApplyFont = true });
            cellFormats.Append(new CellFormat() { NumberFormatId = 0U, FontId = 1U, FillId = 2U, BorderId = 1U, FormatId = 0U, ApplyFont = true, ApplyFill = true, ApplyBorder = true });
            cellFormats.Append(new CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 1U, FormatId = 0U, ApplyBorder = true });

            CellStyles cellStyles = new CellStyles() { Count = 1U };
            // BuiltinId 0 marks this style as the standard Normal style.
            cellStyles.Append(new CellStyle() { Name = "Normal", FormatId = 0U, BuiltinId = 0U });

            Append(fonts);
            Append(fills);
            Append(borders);
            Append(cellStyleFormats);
            Append(cellFormats);
            Append(cellStyles);
        }
    }
}
