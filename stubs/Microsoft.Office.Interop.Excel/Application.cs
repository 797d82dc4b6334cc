// Stand-in for Microsoft Excel and its interop assembly: the application and its list of open
// workbooks. There is no Excel here; each workbook is a ClosedXML workbook in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        // Turns a one-cell R1C1 reference such as "R3C2" into its A1 address, "B3".
        public object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle,
                                     object ToAbsolute, object RelativeTo)
        {
            // Here ConvertFormula handles only a whole one-cell R1C1 reference and ignores
            // ToReferenceStyle, ToAbsolute and RelativeTo. Excel converts whole formulas.
            Match match = Regex.Match((string)Formula, @"^R(\d+)C(\d+)$");
            if (!match.Success || int.Parse(match.Groups[1].Value) < 1)
                throw new ArgumentException("Not a cell reference: " + Formula);
            return XLHelper.GetColumnLetterFromNumber(int.Parse(match.Groups[2].Value)) + match.Groups[1].Value;
        }

        public void Quit()
        {
            Workbooks.Close();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        /// <summary>
        /// Only Filename is read here; ReadOnly and the other options are ignored, unlike Excel.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
                             object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
                             object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            books.Add(new Workbook(new XLWorkbook(Filename), new FileInfo(Filename).IsReadOnly));
            return books[books.Count - 1];
        }

        public Workbook Add(object Template)
        {
            XLWorkbook book = new XLWorkbook();
            book.Worksheets.Add("Sheet1").SetTabActive();
            books.Add(new Workbook(book, false));
            return books[books.Count - 1];
        }

        public void Close()
        {
            foreach (Workbook book in books) book.Close(false, Type.Missing, false);
            books.Clear();
        }
    }
}
