/*
 * Writes a new workbook file. Create adds a workbook part, a styles part and one worksheet part,
 * and keeps them in the protected properties. It then runs a fill callback, which is setContent
 * unless another is passed, and saves the workbook before closing the document.
 */
using DocumentFormat.OpenXml.Packaging;
using System;

namespace SellaVia.Excel
{
    public abstract class ExcelFile
    {
        protected abstract void setContent();

        public ExcelFile()
        {
        }

        protected SpreadsheetDocument Document { get; set; }
        protected WorkbookPart WorkbookPart { get; set; }
        protected WorksheetPart SheetPart { get; set; }
        protected WorkbookStylesPart StylesPart { get; set; }

        protected virtual void Create(string fileName)
        {
            Create(fileName, setContent);
        }
        protected void Create(string fileName, Action fillContentCallBack)
        {
            using (Document = SpreadsheetDocument.Create(fileName, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart = Document.AddWorkbookPart();
                StylesPart = Document.WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorkbookStylesPart>();
                SheetPart = WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();

                // The callback runs once all three parts exist. The save below reads
                // WorkbookPart.Workbook, so the callback has to have created it.
                fillContentCallBack();

                Document.WorkbookPart.Workbook.Save();
                Document.Close();
            }
        }
    }
}
