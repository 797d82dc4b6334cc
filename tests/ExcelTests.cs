/*
 * Runs excelcscls through whole sessions and checks the results, both through its own read calls
 * and by reopening the saved files with ClosedXML. xUnit makes a new instance for each test, so
 * each test gets its own temporary folder, which Dispose deletes with everything written there.
 * Start opens Excel, a book and a sheet and asserts 0 for each. 0 is success throughout, and each
 * failure the tests provoke returns -1.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace excelcs101.Tests
{
    // Calls excelcscls as its callers do, strings passed through fixed char pointers, files in a
    // temporary folder.
    public unsafe class ExcelTests : IDisposable
    {
        /// <summary>
        /// The shape of calls whose only argument is a string, such as opnbook and opnsheet, so
        /// they can be passed to Pass as method groups.
        /// </summary>
        private delegate int CharCall(char* text);

        private readonly string dir = Directory.CreateTempSubdirectory("excelcs101").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static int Pass(string text, CharCall call)
        {
            // The pointer is valid only while call runs; fixed unpins the string when it returns.
            fixed (char* pointer = text) return call(pointer);
        }

        private string PathOf(string name) => Path.Combine(dir, name);

        private excelcscls Start(string book, string sheet)
        {
            excelcscls excel = new excelcscls();
            Assert.Equal(0, excel.opnexcel(0));
            Assert.Equal(0, Pass(PathOf(book), excel.opnbook));
            Assert.Equal(0, Pass(sheet, excel.opnsheet));
            return excel;
        }

        [Fact]
        public void StartAndQuit()
        {
            excelcscls excel = new excelcscls();
            // opnexcel must succeed with 1 as well as with 0, and Excel must start again after
            // clsexcel.
            Assert.Equal(0, excel.opnexcel(1));
            Assert.Equal(0, excel.clsexcel());
            Assert.Equal(0, excel.opnexcel(0));
            Assert.Equal(0, excel.clsexcel());
        }

        [Fact]
        public void CreateSaveCloseAndReopenWorkbook()
        {
            excelcscls excel = Start("book.xlsx", "Sheet1");
            Assert.Equal(0, Pass("kept", text => excel.wcellstr(2, 2, text)));
            Assert.Equal(0, Pass(PathOf("book.xlsx"), excel.savebook));
            Assert.Equal(0, excel.clsbook());

            // After clsbook the same path is opened again, and the text saved in B2 must come
            // back.
            Assert.Equal(0, Pass(PathOf("book.xlsx"), excel.opnbook));
            Assert.Equal(0, Pass("Sheet1", excel.opnsheet));
            Assert.Equal("kept", excel.rcell(2, 2));
            Assert.Equal(0, excel.clsbook());

            File.SetAttributes(PathOf("book.xlsx"), FileAttributes.ReadOnly);
            // A read-only file still opens, but opnbook flags it with -1; its sheet and cells stay
            // readable after that.
            Assert.Equal(-1, Pass(PathOf("book.xlsx"), excel.opnbook));
            Assert.Equal(0, Pass("Sheet1", excel.opnsheet));
            Assert.Equal("kept", excel.rcell(2, 2));
            Assert.Equal(0, excel.clsexcel());
        }

        [Fact]
        public void ChooseOrAddSheet()
        {
            excelcscls excel = Start("sheets.xlsx", "Added");
            Assert.Equal(0, excel.wcellval(1, 1, 1));
            // SHEET1 and added differ from existing names only in case, so opnsheet picks those
            // sheets rather than adding new ones; the saved book keeps just two.
            Assert.Equal(0, Pass("SHEET1", excel.opnsheet));
            Assert.Equal(0, excel.wcellval(1, 1, 2));
            Assert.Equal(0, Pass("added", excel.opnsheet));
            Assert.Equal("1", excel.rcell(1, 1));
            Assert.Equal(0, Pass(PathOf("sheets.xlsx"), excel.savebook));

            using XLWorkbook saved = new XLWorkbook(PathOf("sheets.xlsx"));
            // Added comes first, so the new sheet went in before Sheet1.
            Assert.Equal(new[] { "Added", "Sheet1" }, saved.Worksheets.Select(sheet => sheet.Name));
            Assert.Equal(1.0, saved.Worksheet("Added").Cell("A1").Value);
            Assert.Equal(2.0, saved.Worksheet("Sheet1").Cell("A1").Value);
        }

        [Fact]
        public void WriteAndReadCells()
        {
            excelcscls excel = Start("cells.xlsx", "Sheet1");
            Assert.Equal(0, excel.wcellval(1, 1, 2));
            Assert.Equal(0, excel.wcellval(1, 2, 3));
            Assert.Equal(0, Pass("=SUM(A1:B1)*2", text => excel.wcellfx(1, 3, text)));
            Assert.Equal(0, Pass("total", text => excel.wcellstr(1, 4, text)));
            // A1 + B1 = 2 + 3 = 5, and doubled that is 10. rcell gives the result as text; rcellfx
            // gives the formula, or a plain value as text.
            Assert.Equal("10", excel.rcell(1, 3));
            Assert.Equal("=SUM(A1:B1)*2", excel.rcellfx(1, 3));
            Assert.Equal("3", excel.rcellfx(1, 2));
            Assert.Equal("total", excel.rcell(1, 4));
            // An empty cell and a row 0 both read as an empty string, while writing at row or
            // column 0 fails.
            Assert.Equal("", excel.rcell(5, 5));
            Assert.Equal("", excel.rcell(0, 1));
            Assert.Equal(-1, excel.wcellval(0, 1, 1));
            Assert.Equal(-1, excel.wcellval(1, 0, 1));
        }

        [Fact]
        public void DeleteCurrentSheet()
        {
            excelcscls excel = Start("delete.xlsx", "Gone");
            Assert.Equal(0, excel.clssheet());
            // After clssheet deletes the current sheet, writing fails until opnsheet picks
            // another.
            Assert.Equal(-1, excel.wcellval(1, 1, 1));
            Assert.Equal(0, Pass(PathOf("delete.xlsx"), excel.savebook));
            using (XLWorkbook saved = new XLWorkbook(PathOf("delete.xlsx")))
                Assert.Equal(new[] { "Sheet1" }, saved.Worksheets.Select(sheet => sheet.Name));

            Assert.Equal(0, Pass("Sheet1", excel.opnsheet));
            // Sheet1 is now the only sheet, and deleting the last sheet must fail.
            Assert.Equal(-1, excel.clssheet());
        }

        [Fact]
        public void FormatCell()
        {
            excelcscls excel = Start("format.xlsx", "Sheet1");
            // B2 gets height 30, width 20, Arial 14, a red font (255,0,0), a blue fill (0,0,255)
            // and alignment codes 2 and 3. The asserts below read these codes back as centred
            // vertically and right-aligned.
            Assert.Equal(0, Pass("Arial", font => excel.cellattr(2, 2, 30, 20, font, 14, 255, 0, 0, 0, 0, 255, 2, 3)));
            // Zeros, an empty font name, colours with a -1 component and alignment codes 4 and 0
            // leave every setting from the first call in place.
            Assert.Equal(0, Pass("", font => excel.cellattr(2, 2, 0, 0, font, 0, -1, 0, 0, 0, -1, 0, 4, 0)));
            // A colour component of 256 is out of range and fails the call.
            Assert.Equal(-1, Pass("", font => excel.cellattr(2, 2, 0, 0, font, 0, 256, 0, 0, -1, -1, -1, 0, 0)));
            Assert.Equal(0, Pass(PathOf("format.xlsx"), excel.savebook));

            using XLWorkbook saved = new XLWorkbook(PathOf("format.xlsx"));
            IXLWorksheet sheet = saved.Worksheet(1);
            Assert.Equal(30, sheet.Row(2).Height);
            Assert.Equal(20, sheet.Column(2).Width);
            IXLStyle style = sheet.Cell("B2").Style;
            Assert.Equal("Arial", style.Font.FontName);
            Assert.Equal(14, style.Font.FontSize);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), style.Font.FontColor.Color.ToArgb());
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), style.Fill.BackgroundColor.Color.ToArgb());
            Assert.Equal(XLAlignmentVerticalValues.Center, style.Alignment.Vertical);
            Assert.Equal(XLAlignmentHorizontalValues.Right, style.Alignment.Horizontal);
        }

        [Fact]
        public void MergeCells()
        {
            excelcscls excel = Start("merge.xlsx", "Sheet1");
            // The corners come in reverse order and still merge A1:C3.
            Assert.Equal(0, excel.cellmrg(3, 3, 1, 1));
            Assert.Equal(0, Pass(PathOf("merge.xlsx"), excel.savebook));

            using XLWorkbook saved = new XLWorkbook(PathOf("merge.xlsx"));
            Assert.Equal("A1:C3", saved.Worksheet(1).MergedRanges.Single().RangeAddress.ToString());
        }

        [Fact]
        public void RuleBorders()
        {
            excelcscls excel = Start("borders.xlsx", "Sheet1");
            // On B2:D4 the four groups of five give the top, bottom, left and right edges as line
            // style, weight and colour. Style 1 with weight 4 is thick red, style 2 with weight 3
            // medium dashed, style 5 dotted blue and style 6 double.
            Assert.Equal(0, excel.keisen01(2, 2, 4, 4, 1, 4, 255, 0, 0, 2, 3, 0, 255, 0, 5, 1, 0, 0, 255, 6, 2, 0, 0, 0));
            // keisen02 rules the inside lines of the same range in green (0,128,0); a component of
            // 300 fails with -1.
            Assert.Equal(0, excel.keisen02(2, 2, 4, 4, 1, 1, 3, 0, 128, 0));
            Assert.Equal(-1, excel.keisen02(2, 2, 4, 4, 1, 1, 3, 0, 300, 0));
            Assert.Equal(0, Pass(PathOf("borders.xlsx"), excel.savebook));

            using XLWorkbook saved = new XLWorkbook(PathOf("borders.xlsx"));
            IXLWorksheet sheet = saved.Worksheet(1);
            IXLBorder corner = sheet.Cell("B2").Style.Border, opposite = sheet.Cell("D4").Style.Border;
            Assert.Equal(XLBorderStyleValues.Thick, corner.TopBorder);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), corner.TopBorderColor.Color.ToArgb());
            Assert.Equal(XLBorderStyleValues.Dotted, corner.LeftBorder);
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), corner.LeftBorderColor.Color.ToArgb());
            Assert.Equal(XLBorderStyleValues.MediumDashed, opposite.BottomBorder);
            Assert.Equal(XLBorderStyleValues.Double, opposite.RightBorder);
            // C3, inside the range, has no top or left line of its own: keisen01 ruled only the
            // outer edges.
            Assert.Equal(XLBorderStyleValues.None, sheet.Cell("C3").Style.Border.TopBorder);
            Assert.Equal(XLBorderStyleValues.None, sheet.Cell("C3").Style.Border.LeftBorder);

            // Inside lines are kept as the bottom and right borders of the cells above and to the
            // left: medium green across, thin down.
            Assert.Equal(XLBorderStyleValues.Medium, corner.BottomBorder);
            Assert.Equal(System.Drawing.Color.FromArgb(0, 128, 0).ToArgb(), corner.BottomBorderColor.Color.ToArgb());
            Assert.Equal(XLBorderStyleValues.Thin, corner.RightBorder);
            Assert.Equal(XLBorderStyleValues.Medium, sheet.Cell("D3").Style.Border.BottomBorder);
        }

        [Fact]
        public void SetUpPage()
        {
            excelcscls excel = Start("page.xlsx", "Sheet1");
            // The area is rows 1 to 5 and columns 1 to 3, $A$1:$C$5. Code 8 gives A3 paper and
            // code 2 landscape, and the margins come in millimetres.
            Assert.Equal(0, excel.setprint(1, 1, 5, 3, 8, 2, 20, 10, 15, 15, 5, 5));
            // Codes 7 and 3 leave the paper size and orientation of the first call in place.
            Assert.Equal(0, excel.setprint(1, 1, 5, 3, 7, 3, 20, 10, 15, 15, 5, 5));
            Assert.Equal(0, Pass(PathOf("page.xlsx"), excel.savebook));

            using XLWorkbook saved = new XLWorkbook(PathOf("page.xlsx"));
            IXLPageSetup page = saved.Worksheet(1).PageSetup;
            Assert.Equal("$A$1:$C$5", page.PrintAreas.Single().RangeAddress.ToStringFixed());
            Assert.Equal(XLPaperSize.A3Paper, page.PaperSize);
            Assert.Equal(XLPageOrientation.Landscape, page.PageOrientation);
            // The .xlsx keeps inches, so 20 mm is stored as 20 / 25.4, about 0.787.
            Assert.Equal(20 / 25.4, page.Margins.Top, 6);
            Assert.Equal(10 / 25.4, page.Margins.Bottom, 6);
            Assert.Equal(5 / 25.4, page.Margins.Footer, 6);
        }

        [Fact]
        public void PrintPages()
        {
            excelcscls excel = Start("print.xlsx", "Sheet1");
            Assert.Equal(0, Pass("item", text => excel.wcellstr(1, 1, text)));
            Assert.Equal(0, excel.wcellval(1, 2, 7));
            Assert.Equal(0, excel.setprint(1, 1, 1, 2, 9, 1, 10, 10, 10, 10, 5, 5));

            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                // The redirect is undone in finally, so a failed call does not leave later output
                // going to the StringWriter.
                Assert.Equal(0, excel.printout(1, 2, 2));
            }
            finally
            {
                Console.SetOut(console);
            }
            // Two lines reading item, a tab and 7 mean the print area A1:B1 went out twice;
            // TrimEnd drops any carriage return that Split leaves.
            Assert.Equal(2, printed.ToString().Split('\n').Count(line => line.TrimEnd() == "item\t7"));
        }

        [Fact]
        public void SaveAsCsv()
        {
            excelcscls excel = Start("csv.xlsx", "Sheet1");
            Assert.Equal(0, Pass("a,b", text => excel.wcellstr(1, 1, text)));
            Assert.Equal(0, Pass("Grüße", text => excel.wcellstr(1, 2, text)));
            Assert.Equal(0, excel.wcellval(2, 1, 5));
            Assert.Equal(0, Pass(PathOf("x.csv"), excel.savebook));
            Assert.Equal(0, Pass(PathOf("y.CSV"), excel.savebook));
            Assert.Equal(0, Pass(PathOf("u.csv"), excel.savebooku));

            // a,b is quoted for its comma. Row 2 ends in an empty field, since B2 lies in the used
            // range A1:B2 but holds nothing.
            Assert.Equal("\"a,b\",Grüße\r\n5,\r\n", File.ReadAllText(PathOf("x.csv")));
            Assert.Equal(File.ReadAllBytes(PathOf("x.csv")), File.ReadAllBytes(PathOf("y.CSV")));
            byte[] utf8 = File.ReadAllBytes(PathOf("u.csv"));
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, utf8.Take(3));
            // savebooku writes the same bytes as savebook's CSV, after a three-byte UTF-8 byte
            // order mark.
            Assert.Equal(File.ReadAllBytes(PathOf("x.csv")), utf8.Skip(3));
        }

        [Fact]
        public void SaveAsPdf()
        {
            excelcscls excel = Start("pdf.xlsx", "Sheet1");
            Assert.Equal(0, Pass("Total (all)", text => excel.wcellstr(1, 1, text)));
            Assert.Equal(0, excel.wcellval(1, 2, 42));
            Assert.Equal(0, Pass(PathOf("x.pdf"), excel.savebook));
            Assert.Equal(-1, Pass(PathOf("missing/x.pdf"), excel.savebook));

            string pdf = File.ReadAllText(PathOf("x.pdf"));
            Assert.StartsWith("%PDF", pdf);
            // Parentheses in text are escaped with backslashes, and cells are joined by three
            // spaces.
            Assert.Contains("(Total \\(all\\)   42)", pdf);
            Assert.False(File.Exists(PathOf("pdf.xlsx")));
        }

        [Fact]
        public void DirectoryHoldsTheLibrary()
        {
            Assert.True(File.Exists(Path.Combine(new excelcscls().cdirectory(), "excelcs101.dll")));
        }
    }
}
