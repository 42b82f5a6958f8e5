/*
 * Extension helpers that edit Open XML spreadsheet trees in place and keep no state. MergeRows
 * folds Row elements that share a RowIndex into one row. MergeCells records a merged range on a
 * worksheet, creating the MergeCells container at a position the worksheet's element order allows.
 * GetFirstChildOrCreate returns an existing child of a type or appends a new one.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Linq;

namespace SellaVia.Excel
{
    public static class OpenXmlExtensions
    {
        public static void MergeRows(this OpenXmlCompositeElement element)
        {
            // Every Row child needs a RowIndex, because its Value is read for grouping. Groups are
            // sorted by size and then reversed, so the largest groups are handled first.
            var groupedRows = element.OfType<DocumentFormat.OpenXml.Spreadsheet.Row>()
                .GroupBy(rows => rows.RowIndex.Value)
                .OrderBy(rowGroup => rowGroup.Count());

            // ToList takes a snapshot of the groups, because the loop below inserts and removes
            // rows of the same element.
            var multiRows = groupedRows.Reverse().Where(rows => rows.Count() > 1).ToList();

            multiRows.ForEach(g => {
                Row newRow = new Row() { RowIndex = g.Key };
                element.InsertBefore(newRow, g.First());
                // Cells are cloned in group order. Two rows with index 3 holding B3 and then C3
                // become one row 3 with B3 followed by C3.
                g.ToList().ForEach(r => {
                    for (int i = 0; i < r.ChildElements.Count; i++)
                    {
                        newRow.Append(new OpenXmlElement[] { r.ChildElements[i].CloneNode(true) });
                    }
                    // Each combined row takes the place of the first row of its group, so rows
                    // keep their RowIndex order.
                    element.RemoveChild(r);
                });
            });
        }

        public static MergeCell MergeCells(this Worksheet worksheet, string cell1, string cell2)
        {
            MergeCells mergeCells;
            // Only one MergeCells container is used, so later calls append their ranges to the
            // same one.
            if (worksheet.Elements<MergeCells>().Count() > 0)
            {
                mergeCells = worksheet.Elements<MergeCells>().First();
            }
            else
            {
                // A new container is placed after the first of these elements found, tried in this
                // order, which keeps it where the worksheet schema accepts it.
                mergeCells = new MergeCells();

                // Insert a MergeCells object into the specified position.
                if (worksheet.Elements<CustomSheetView>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<CustomSheetView>().First());
                }
                else if (worksheet.Elements<DataConsolidate>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<DataConsolidate>().First());
                }
                else if (worksheet.Elements<SortState>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SortState>().First());
                }
                else if (worksheet.Elements<AutoFilter>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<AutoFilter>().First());
                }
                else if (worksheet.Elements<Scenarios>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<Scenarios>().First());
                }
                else if (worksheet.Elements<ProtectedRanges>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<ProtectedRanges>().First());
                }
                else if (worksheet.Elements<SheetProtection>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetProtection>().First());
                }
                else if (worksheet.Elements<SheetCalculationProperties>().Count() > 0)
                {
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetCalculationProperties>().First());
                }
                else
                {
                    // When none of them is present it goes after SheetData, which must exist or
                    // First throws.
                    worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetData>().First());
                }
            }

            // Create the merged cell and append it to the MergeCells collection.
            MergeCell mergeCell = new MergeCell()
            {
                Reference = new StringValue(cell1 + ":" + cell2)
            };
            mergeCells.Append(mergeCell);

            // The two references are joined as given, so "A1" and "C1" yield "A1:C1". The returned
            // element is already attached to the sheet.
            return mergeCell;
        }

        public static T GetFirstChildOrCreate<T>(this OpenXmlElement element)
            where T : OpenXmlElement
        {
            var child = element.GetFirstChild<T>();
            if (child == null)
            {
                // T needs a public parameterless constructor, and the new child is appended after
                // any existing children.
                child = Activator.CreateInstance<T>();
                element.AppendChild(child);
            }
            return child;
        }
    }
}
