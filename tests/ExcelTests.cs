using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using excelcs101;
using Xunit;

namespace excelcs101.Tests
{
    // Calls excelcscls as its callers do, strings passed through fixed char pointers, files in a
    // temporary folder.
    public unsafe class ExcelTests : IDisposable
    {
        private delegate int CharCall(char* text);

        private readonly string dir = Directory.CreateTempSubdirectory("excelcs101").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static int Pass(string text, CharCall call)
        {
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

            Assert.Equal(0, Pass(PathOf("book.xlsx"), excel.opnbook));
            Assert.Equal(0, Pass("Sheet1", excel.opnsheet));
            Assert.Equal("kept", excel.rcell(2, 2));
            Assert.Equal(0, excel.clsbook());

            File.SetAttributes(PathOf("book.xlsx"), FileAttributes.ReadOnly);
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
            Assert.Equal(0, Pass("SHEET1", excel.opnsheet));
            Assert.Equal(0, excel.wcellval(1, 1, 2));
            Assert.Equal(0, Pass("added", excel.opnsheet));
            Assert.Equal("1", excel.rcell(1, 1));
            Assert.Equal(0, Pass(PathOf("sheets.xlsx"), excel.savebook));

            using XLWorkbook saved = new XLWorkbook(PathOf("sheets.xlsx"));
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
            Assert.Equal("10", excel.rcell(1, 3));
            Assert.Equal("=SUM(A1:B1)*2", excel.rcellfx(1, 3));
            Assert.Equal("3", excel.rcellfx(1, 2));
            Assert.Equal("total", excel.rcell(1, 4));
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
            Assert.Equal(-1, excel.wcellval(1, 1, 1));
            Assert.Equal(0, Pass(PathOf("delete.xlsx"), excel.savebook));
            using (XLWorkbook saved = new XLWorkbook(PathOf("delete.xlsx")))
                Assert.Equal(new[] { "Sheet1" }, saved.Worksheets.Select(sheet => sheet.Name));

            Assert.Equal(0, Pass("Sheet1", excel.opnsheet));
            Assert.Equal(-1, excel.clssheet());
        }

        [Fact]
        public void DirectoryHoldsTheLibrary()
        {
            Assert.True(File.Exists(Path.Combine(new excelcscls().cdirectory(), "excelcs101.dll")));
        }
    }
}
