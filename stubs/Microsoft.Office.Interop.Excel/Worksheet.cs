// Stand-in for Microsoft Excel and its interop assembly: a worksheet, held by a ClosedXML
// worksheet, with its page setup. There is no printer here: PrintOut writes the job to standard
// output.
using System;
using System.Collections.Generic;
using System.Linq;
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

        public PageSetup PageSetup => new PageSetup(sheet.PageSetup);

        // The stand-in printer: once a copy, a line that names the job, then each row of the
        // print area as its cells' shown values separated by tabs.
        public void PrintOut(object From, object To, object Copies, object Preview)
        {
            IXLRange area = sheet.PageSetup.PrintAreas.FirstOrDefault() ?? sheet.RangeUsed();
            for (int copy = 0; copy < Convert.ToInt32(Copies); copy++)
            {
                Console.WriteLine("Printing sheet {0}, area {1}, paper {2}, orientation {3}, pages {4} to {5}",
                                  sheet.Name, area.RangeAddress.ToStringFixed(), sheet.PageSetup.PaperSize,
                                  sheet.PageSetup.PageOrientation, From, To);
                foreach (string[] row in Shown(area)) Console.WriteLine(string.Join("\t", row));
            }
        }

        // Each row of the range as its cells' values as they are shown; none for an empty sheet's
        // used range, which is null.
        internal static IEnumerable<string[]> Shown(IXLRange range)
        {
            if (range == null) return new string[0][];
            return range.Rows().Select(row => row.Cells().Select(cell => cell.GetFormattedString()).ToArray());
        }
    }

    // Margins come in points; the .xlsx keeps inches.
    public class PageSetup
    {
        private readonly IXLPageSetup setup;

        internal PageSetup(IXLPageSetup setup)
        {
            this.setup = setup;
        }

        public string PrintArea
        {
            set
            {
                setup.PrintAreas.Clear();
                setup.PrintAreas.Add(value);
            }
        }

        public XlPaperSize PaperSize { set => setup.PaperSize = (XLPaperSize)value; }
        public XlPageOrientation Orientation
        {
            set => setup.PageOrientation = value == XlPageOrientation.xlLandscape ? XLPageOrientation.Landscape : XLPageOrientation.Portrait;
        }
        public double TopMargin { set => setup.Margins.Top = value / 72; }
        public double BottomMargin { set => setup.Margins.Bottom = value / 72; }
        public double LeftMargin { set => setup.Margins.Left = value / 72; }
        public double RightMargin { set => setup.Margins.Right = value / 72; }
        public double HeaderMargin { set => setup.Margins.Header = value / 72; }
        public double FooterMargin { set => setup.Margins.Footer = value / 72; }
    }
}
