// Stand-in for Microsoft Excel and its interop assembly: a workbook and its sheets, held by a
// ClosedXML workbook. Saving writes .xlsx through ClosedXML and CSV itself; there is no renderer
// here, so the PDF export writes a plain PDF of the cells' values itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly XLWorkbook book;

        internal Workbook(XLWorkbook book, bool readOnly)
        {
            this.book = book;
            ReadOnly = readOnly;
        }

        public bool ReadOnly { get; }
        public bool Saved { get; set; }
        public Sheets Worksheets => new Sheets(book);

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
                           object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
                           object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            switch (Convert.ToInt32(FileFormat))
            {
                case (int)XlFileFormat.xlCSV: WriteCsv((string)Filename, Encoding.Default); break;
                // 62 is CSV in UTF-8, which Excel writes with a byte order mark.
                case 62: WriteCsv((string)Filename, new UTF8Encoding(true)); break;
                default: book.SaveAs((string)Filename); break;
            }
        }

        // The active sheet's used range, a line a row; a value holding a comma, a quote or a line
        // break is quoted.
        private void WriteCsv(string path, Encoding encoding)
        {
            StringBuilder text = new StringBuilder();
            foreach (string[] row in Worksheet.Shown(Sheets.Active(book).RangeUsed()))
            {
                IEnumerable<string> fields = row.Select(value => value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0
                                                                 ? value : "\"" + value.Replace("\"", "\"\"") + "\"");
                text.Append(string.Join(",", fields)).Append("\r\n");
            }
            File.WriteAllText(path, text.ToString(), encoding);
        }

        // A page a sheet, each row of its used range one line of Helvetica text. The PDF is built
        // as Latin-1 text, so that its length in characters is its length in bytes.
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
                                        object IgnorePrintAreas, object From, object To, object OpenAfterPublish,
                                        object FixedFormatExtClassPtr)
        {
            List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            List<string> pages = new List<string>();
            foreach (IXLWorksheet sheet in book.Worksheets.OrderBy(sheet => sheet.Position))
            {
                StringBuilder text = new StringBuilder("BT /F1 10 Tf 14 TL 40 810 Td");
                foreach (string[] row in Worksheet.Shown(sheet.RangeUsed()))
                    text.Append(" (").Append(string.Join("   ", row).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '");
                text.Append(" ET");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents "
                            + objects.Count + " 0 R >>");
                pages.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", pages) + "] /Count " + pages.Count + " >>";

            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int number = 1; number <= objects.Count; number++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(number).Append(" 0 obj\n").Append(objects[number - 1]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllBytes((string)Filename, Encoding.Latin1.GetBytes(pdf.ToString()));
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            book.Dispose();
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly XLWorkbook book;

        internal Sheets(XLWorkbook book)
        {
            this.book = book;
        }

        public object this[object Index] => new Worksheet(book.Worksheet(Convert.ToInt32(Index)));

        // Inserts a sheet with a fresh default name before the active sheet, and activates it.
        public object Add(object Before, object After, object Count, object Type)
        {
            int number = book.Worksheets.Count + 1;
            while (book.Worksheets.Contains("Sheet" + number)) number++;
            IXLWorksheet sheet = book.Worksheets.Add("Sheet" + number, Active(book).Position);
            sheet.SetTabActive();
            return new Worksheet(sheet);
        }

        public IEnumerator GetEnumerator()
        {
            return book.Worksheets.OrderBy(sheet => sheet.Position).Select(sheet => new Worksheet(sheet)).GetEnumerator();
        }

        internal static IXLWorksheet Active(XLWorkbook book)
        {
            return book.Worksheets.FirstOrDefault(sheet => sheet.TabActive) ?? book.Worksheet(1);
        }
    }
}
