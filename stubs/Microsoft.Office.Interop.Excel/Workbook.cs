// Stand-in for Microsoft Excel and its interop assembly: a workbook and its sheets, held by a
// ClosedXML workbook. Saving writes .xlsx through ClosedXML.
using System;
using System.Collections;
using System.Linq;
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
            book.SaveAs((string)Filename);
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
