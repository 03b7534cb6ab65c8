// Stand-in for the SautinSoft PdfFocus library (no registry serves it). Only the members that
// DJVUMigrator calls exist: it reads the text of a PDF with PdfPig and writes the text of every
// page, in order, as a Word document, an Excel workbook or an HTML page with the Open XML SDK.
// The serial is kept as given; nothing checks it.
using System.Collections.Generic;
using System.IO;
using System.Net;
using DocumentFormat.OpenXml.Packaging;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace SautinSoft
{
    public class PdfFocus
    {
        // The lines of text of each page of the open PDF.
        private readonly List<string[]> pages = new List<string[]>();

        public string Serial { get; set; }

        public int PageCount
        {
            get { return pages.Count; }
        }

        public void OpenPdf(string fileName)
        {
            pages.Clear();
            using (PdfDocument document = PdfDocument.Open(fileName))
            {
                foreach (UglyToad.PdfPig.Content.Page page in document.GetPages())
                {
                    string text = ContentOrderTextExtractor.GetText(page);
                    pages.Add(text.Replace("\r", "").Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
                }
            }
        }

        public void ClosePdf()
        {
            pages.Clear();
        }

        /// <summary>A paragraph a line, with a page break between pages.</summary>
        public void ToWord(string fileName)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Create(fileName, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                W.Body body = new W.Body();
                for (int i = 0; i < pages.Count; i++)
                {
                    if (i > 0)
                        body.Append(new W.Paragraph(new W.Run(new W.Break { Type = W.BreakValues.Page })));
                    foreach (string line in pages[i])
                        body.Append(new W.Paragraph(new W.Run(new W.Text(line))));
                }
                document.AddMainDocumentPart().Document = new W.Document(body);
            }
        }

        /// <summary>One sheet, a row a line, the pages one after another.</summary>
        public void ToExcel(string fileName)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(fileName, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbook = document.AddWorkbookPart();
                WorksheetPart worksheet = workbook.AddNewPart<WorksheetPart>();
                S.SheetData data = new S.SheetData();
                uint row = 1;
                foreach (string[] page in pages)
                {
                    foreach (string line in page)
                    {
                        S.Cell cell = new S.Cell { DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text(line)) };
                        data.Append(new S.Row(cell) { RowIndex = row++ });
                    }
                }
                worksheet.Worksheet = new S.Worksheet(data);
                workbook.Workbook = new S.Workbook(new S.Sheets(new S.Sheet { Id = workbook.GetIdOfPart(worksheet), SheetId = 1, Name = "Sheet1" }));
            }
        }

        /// <summary>A plain page: a division a page, a paragraph a line.</summary>
        public void ToHtml(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                writer.WriteLine("<!DOCTYPE html>");
                writer.WriteLine("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Path.GetFileNameWithoutExtension(fileName)) + "</title></head><body>");
                foreach (string[] page in pages)
                {
                    writer.WriteLine("<div class=\"page\">");
                    foreach (string line in page)
                        writer.WriteLine("<p>" + WebUtility.HtmlEncode(line) + "</p>");
                    writer.WriteLine("</div>");
                }
                writer.WriteLine("</body></html>");
            }
        }
    }
}
