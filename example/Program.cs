/*
 * Runs one excelcscls session in order: open Excel, the book and a sheet; write and read cells;
 * format and print; save three times; close the book, then Excel. Each string reaches the API as a
 * char pointer, pinned by fixed only for that one call.
 */
using System;
using System.IO;
using excelcs101;

// Writes a small report to the .xlsx path given as the argument, prints it, and saves it beside
// that path as .csv (UTF-8) and .pdf too.
namespace example
{
    public static class Program
    {
        public static unsafe int Main(string[] args)
        {
            string book = Path.GetFullPath(args.Length > 0 ? args[0] : "report.xlsx");
            excelcscls excel = new excelcscls();
            if (excel.opnexcel(0) != 0) return 1;
            fixed (char* path = book) excel.opnbook(path);
            fixed (char* name = "Report") excel.opnsheet(name);

            string[] items = { "Apples", "Pears", "Plums" };
            int[] counts = { 12, 7, 30 };
            fixed (char* text = "Fruit report") excel.wcellstr(1, 1, text);
            for (int i = 0; i < items.Length; i++)
            {
                fixed (char* text = items[i]) excel.wcellstr(i + 2, 1, text);
                excel.wcellval(i + 2, 2, counts[i]);
            }
            fixed (char* text = "Total") excel.wcellstr(5, 1, text);
            // B5 sums 12 + 7 + 30. The tests show that rcell gives a formula's result, so this
            // prints Total: 49.
            fixed (char* text = "=SUM(B2:B4)") excel.wcellfx(5, 2, text);
            Console.WriteLine("Total: " + excel.rcell(5, 2));

            fixed (char* font = "Arial") excel.cellattr(1, 1, 24, 16, font, 14, 255, 255, 255, 0, 64, 128, 2, 2);
            // Corners (1,1) and (1,2) merge A1:B1, so the title spans both columns.
            excel.cellmrg(1, 1, 1, 2);
            excel.keisen01(1, 1, 5, 2, 1, 3, 0, 0, 0, 1, 3, 0, 0, 0, 1, 3, 0, 0, 0, 1, 3, 0, 0, 0);
            excel.keisen02(1, 1, 5, 2, 1, 1, 2, 128, 128, 128);
            excel.setprint(1, 1, 5, 2, 9, 1, 20, 20, 15, 15, 10, 10);
            excel.printout(1, 1, 1);

            int saved;
            fixed (char* path = book) saved = excel.savebook(path);
            // The three results are ORed together, so any nonzero result keeps saved nonzero and
            // makes the exit code 1.
            fixed (char* path = Path.ChangeExtension(book, ".csv")) saved |= excel.savebooku(path);
            fixed (char* path = Path.ChangeExtension(book, ".pdf")) saved |= excel.savebook(path);
            excel.clsbook();
            excel.clsexcel();
            Console.WriteLine(saved == 0 ? "Wrote " + book + " and its .csv and .pdf" : "A save failed");
            return saved == 0 ? 0 : 1;
        }
    }
}
