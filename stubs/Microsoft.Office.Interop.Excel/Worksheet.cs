// Stand-in for Microsoft Excel and its interop assembly: a worksheet, held by a ClosedXML
// worksheet.
using System;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name
        {
            get => sheet.Name;
            set => sheet.Name = value;
        }

        public void Activate()
        {
            sheet.SetTabActive();
        }

        // One cell, or the rectangle between two corners given in either order.
        public Range get_Range(object Cell1, object Cell2)
        {
            IXLAddress first = sheet.Cell((string)Cell1).Address;
            IXLAddress last = Cell2 is string ? sheet.Cell((string)Cell2).Address : first;
            return new Range(sheet.Range(Math.Min(first.RowNumber, last.RowNumber), Math.Min(first.ColumnNumber, last.ColumnNumber),
                                         Math.Max(first.RowNumber, last.RowNumber), Math.Max(first.ColumnNumber, last.ColumnNumber)));
        }

        public void Delete()
        {
            if (sheet.Workbook.Worksheets.Count == 1)
                throw new InvalidOperationException("A workbook must keep at least one sheet.");
            sheet.Delete();
        }
    }
}
