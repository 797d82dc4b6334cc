/*
 * Drives an Excel instance through COM interop so that callers passing integers and
 * null-terminated character pointers can build, format, print and save a spreadsheet. Calls must
 * follow an order: opnexcel starts the application, opnbook opens or creates the workbook, and
 * opnsheet picks or creates the worksheet. The cell, border, print and save methods work only
 * after those steps, since each one reads the fields they set. Each cell method turns 1-based row
 * and column numbers into an R1C1 string and converts it to an A1 reference before fetching the
 * range. Most methods return 0 on success and -1 when they catch an exception, while the two
 * readers return an empty string instead.
 */
using System;
using System.IO;

using Microsoft.Office.Interop.Excel;

namespace excelcs101
{
    /// <summary>
    /// One instance holds one Excel application, one workbook and one current worksheet at a time;
    /// opening another book or sheet replaces the field, so the earlier object is no longer
    /// reachable through this class.
    /// </summary>
    public class excelcscls
    {
        private Microsoft.Office.Interop.Excel.Application excelapp;
        private Workbooks workbooks;
        private Workbook workbook;
        private Worksheet worksheet;
        /// <summary>
        /// Scratch range shared by all cell methods; every call reassigns it, so it refers only to
        /// the cells touched by the latest call.
        /// </summary>
        private Range range;

        /// <summary>
        /// Any positive flag shows the Excel window, and zero or a negative value keeps it hidden.
        /// If the COM object cannot be created, -1 is returned before anything else is set, and
        /// later methods then fail because excelapp is still null.
        /// </summary>
        public int opnexcel(int flag)
        {
            try
            {
                excelapp = new ApplicationClass();
            }
            catch (Exception ex)
            {
                return (-1);
            }
            // With alerts off, later SaveAs calls overwrite existing files and clssheet deletes a
            // worksheet without waiting on a confirmation dialog.
            excelapp.DisplayAlerts = false;
            if (flag > 0) excelapp.Visible = true;
            else excelapp.Visible = false;

            return (0);
        }
        /// <summary>
        /// The pointer must reference a null-terminated UTF-16 string, because the string
        /// constructor copies characters up to the first null. An existing file is opened, and any
        /// other path creates a new blank workbook that is not written to disk until savebook or
        /// savebooku runs. Unlike most methods here, nothing is caught, so a failing Open or Add
        /// passes its exception to the caller.
        /// </summary>
        public unsafe int opnbook(char* path)
        {
            string filename = new string(path);

            // Kept in a field so that clsbook can close the whole collection later.
            workbooks = excelapp.Workbooks;

            if (System.IO.File.Exists(filename))
            {
                // Type.Missing fills each omitted optional COM argument, leaving Excel's defaults
                // in force.
                workbook = workbooks.Open(filename, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing, Type.Missing);
            }
            else
                workbook = workbooks.Add(Type.Missing);
            // A file that Excel can open only read-only yields -1, but the workbook is still
            // assigned to the field and stays open.
            if (workbook.ReadOnly == true)
            {
                return (-1);
            }
            if (workbook == null)
            {
                return (-1);
            }

            return (0);
        }
        /// <summary>
        /// The name is compared case-insensitively, so a request for "sheet1" matches a sheet named
        /// "Sheet1"; a name that matches no sheet creates a new one with that name.
        /// </summary>
        public unsafe int opnsheet(char* name)
        {
            string sheetname = new string(name);
            // xcount ends as the 1-based position of the match because it is incremented before
            // the break. With sheets A, B and C and a request for "b", the first pass leaves 1,
            // the second reaches 2 and breaks, and Worksheets[2] is B.
            int xcount = 0;
            int isfind = 0;

            foreach (Worksheet ws in workbook.Worksheets)
            {
                if( string.Compare(sheetname, ws.Name, true) == 0)
                {
                    xcount++;
                    isfind = 1;
                    break;
                }
                xcount++;
            }
            if( isfind != 0 ) { 
                // The COM Worksheets collection is indexed from 1, which is why the count above
                // starts its positions at 1.
                worksheet = (Worksheet)workbook.Worksheets[xcount];
            }
            else
            { 
                // With both position arguments missing, Excel inserts the single new worksheet
                // before the active sheet. The rename that follows throws if Excel rejects the
                // name, and that exception is not caught here.
                worksheet = (Worksheet)workbook.Worksheets.Add(Type.Missing, Type.Missing, 1, XlWBATemplate.xlWBATWorksheet);
                worksheet.Name = sheetname;
            }

            if (worksheet == null)
            {
                return (-1);
            }
            // Activation brings the sheet to the front in Excel; the cell methods use the
            // worksheet field directly rather than the active sheet.
            worksheet.Activate();
            return (0);
        }
        /// <summary>
        /// Returns Value2 as text, which gives dates and currency as plain numbers. Row 3, column 2
        /// gives "R3C2", which converts to the A1 reference of cell B3 that get_Range accepts. An
        /// empty cell has a null Value2, so ToString throws and the catch returns an empty string,
        /// the same result as an invalid row or column or a missing worksheet.
        /// </summary>
        public string rcell(int y1, int x1)
        {
            try
            {
                string str101 = "R" + y1.ToString() + "C" + x1.ToString();
                str101 = (string)excelapp.ConvertFormula(str101, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str101, Type.Missing);
                return (range.Value2.ToString());
            }
            catch (Exception ex)
            {
                return ("");
            }
        }
        /// <summary>
        /// This uses the same lookup as rcell but returns the Formula property. A computed cell
        /// gives its formula text, such as "=SUM(A1:A3)", and a constant cell gives its value as
        /// text.
        /// </summary>
        public string rcellfx(int y1, int x1)
        {
            try
            {
                string str101 = "R" + y1.ToString() + "C" + x1.ToString();
                str101 = (string)excelapp.ConvertFormula(str101, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str101, Type.Missing);
                return (range.Formula.ToString());
            }
            catch (Exception ex)
            {
                return ("");
            }
        }
        /// <summary>
        /// The integer is written to Value2 in its decimal string form.
        /// </summary>
        public int wcellval(int y1, int x1, int val01)
        {
            try
            {
                string str101 = "R" + y1.ToString() + "C" + x1.ToString();
                str101 = (string)excelapp.ConvertFormula(str101, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str101, Type.Missing);
                range.Value2 = val01.ToString();
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// text must be null-terminated, and the string built from it becomes the cell value.
        /// </summary>
        public unsafe int wcellstr(int y1, int x1, char* text)
        {
            try
            {
                string str201 = "R" + y1.ToString() + "C" + x1.ToString();
                str201 = (string)excelapp.ConvertFormula(str201, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str201, Type.Missing);
                range.Value2 = new string(text);
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Assigning to Formula lets Excel evaluate text that starts with "=", such as "=A1*2",
        /// while other text is stored as a constant. A formula that Excel rejects throws, and the
        /// method returns -1.
        /// </summary>
        public unsafe int wcellfx(int y1, int x1, char* formula)
        {
            try
            {
                string str201 = "R" + y1.ToString() + "C" + x1.ToString();
                str201 = (string)excelapp.ConvertFormula(str201, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str201, Type.Missing);
                range.Formula = new string(formula);
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// A zero in h1, w1 or size1, an empty font name, or -1 in any channel of a colour triple
        /// leaves that attribute unchanged, so callers can change single properties. The steps run
        /// in order and are not undone. A failure partway, such as a channel above 255 making
        /// Color.FromArgb throw, returns -1 after the earlier attributes were already applied.
        /// </summary>
        public unsafe int cellattr(int y1, int x1, int h1, int w1, char* font1, int size1, int r1, int g1, int b1, int r2, int g2, int b2, int valign, int halign)
        {
            try
            {
                string str201 = "R" + y1.ToString() + "C" + x1.ToString();
                str201 = (string)excelapp.ConvertFormula(str201, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str201, Type.Missing);

                // Row height and column width set through a single cell apply to its whole row and
                // column.
                if (h1 != 0) range.RowHeight = h1;
                if (w1 != 0) range.ColumnWidth = w1;
                string fontname = new string(font1);
                if (fontname != "") range.Font.Name = fontname;
                if (size1 != 0) range.Font.Size = size1;
                // ToOle packs red into the low byte, green into the next and blue above them, so
                // (255, 0, 0) becomes 255 and (0, 0, 255) becomes 16711680, the integer form
                // Excel's Color property takes.
                if (r1 != -1 && g1 != -1 && b1 != -1) range.Font.Color = System.Drawing.ColorTranslator.ToOle( System.Drawing.Color.FromArgb(r1, g1, b1));
                if (r2 != -1 && g2 != -1 && b2 != -1) range.Interior.Color = System.Drawing.ColorTranslator.ToOle( System.Drawing.Color.FromArgb(r2, g2, b2));

                // Codes 1, 2 and 3 select top, center and bottom, and any other value keeps the
                // current vertical alignment.
                if (valign == 1) range.VerticalAlignment = XlVAlign.xlVAlignTop;
                else if (valign == 2) range.VerticalAlignment = XlVAlign.xlVAlignCenter;
                else if (valign == 3) range.VerticalAlignment = XlVAlign.xlVAlignBottom;

                // Codes 1, 2 and 3 select left, center and right, and any other value keeps the
                // current horizontal alignment.
                if (halign == 1) range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                else if (halign == 2) range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                else if (halign == 3) range.HorizontalAlignment = XlHAlign.xlHAlignRight;
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Merges the rectangle whose corners are (y1, x1) and (y2, x2); get_Range with two
        /// references spans both corners whichever one comes first. Merging keeps only the
        /// upper-left value, and with alerts off Excel gives no warning about the values it drops.
        /// </summary>
        public int cellmrg(int y1, int x1, int y2, int x2)
        {
            try
            {
                string str201 = "R" + y1.ToString() + "C" + x1.ToString();
                str201 = (string)excelapp.ConvertFormula(str201, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                string str202 = "R" + y2.ToString() + "C" + x2.ToString();
                str202 = (string)excelapp.ConvertFormula(str202, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str201, str202);
                range.MergeCells = true;
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Sets the print area to the rectangle between the two corners, then the paper,
        /// orientation and margins. Paper codes 8, 9, 12 and 13 select A3, A4, B4 and B5, and
        /// orientation 1 or 2 selects portrait or landscape; other codes leave those settings as
        /// they are. Every margin is always written, so zero means a zero margin rather than no
        /// change.
        /// </summary>
        public int setprint(int y1, int x1, int y2, int x2, int size1, int orient1, 
                            int top1, int bottom1, int left1, int right1, int header1, int footer1)
        {
            try
            {
                string str201 = "R" + y1.ToString() + "C" + x1.ToString();
                str201 = (string)excelapp.ConvertFormula(str201, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                string str202 = "R" + y2.ToString() + "C" + x2.ToString();
                str202 = (string)excelapp.ConvertFormula(str202, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str201, str202);

                // get_Address gives an absolute A1 address, so corners (1, 1) and (10, 5) give
                // "$A$1:$E$10", the text form that PrintArea takes.
                worksheet.PageSetup.PrintArea = range.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);

                if (size1 == 8) worksheet.PageSetup.PaperSize = XlPaperSize.xlPaperA3;
                if (size1 == 9) worksheet.PageSetup.PaperSize = XlPaperSize.xlPaperA4;
                if (size1 == 12) worksheet.PageSetup.PaperSize = XlPaperSize.xlPaperB4;
                if (size1 == 13) worksheet.PageSetup.PaperSize = XlPaperSize.xlPaperB5;

                if (orient1 == 1) worksheet.PageSetup.Orientation = XlPageOrientation.xlPortrait;
                else if (orient1 == 2) worksheet.PageSetup.Orientation = XlPageOrientation.xlLandscape;

                // Margins arrive in millimetres and Excel takes points, 72 per inch of 25.4 mm, so
                // 20 mm gives 20 * 72 / 25.4 ≈ 56.69 points. The cast to double comes first to
                // keep the fraction that integer division would drop.
                worksheet.PageSetup.TopMargin = (double)top1 * 72 / 25.4;
                worksheet.PageSetup.BottomMargin =(double) bottom1 * 72 / 25.4;
                worksheet.PageSetup.LeftMargin = (double)left1 * 72 / 25.4;
                worksheet.PageSetup.RightMargin = (double)right1 * 72 / 25.4;
                worksheet.PageSetup.HeaderMargin = (double)header1 * 72 / 25.4;
                worksheet.PageSetup.FooterMargin = (double)footer1 * 72 / 25.4;
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Prints pages start1 through end1 of the current worksheet, copies1 times, on the printer
        /// Excel currently uses. The fourth argument, false, sends the job straight to print
        /// without a preview window.
        /// </summary>
        public int printout(int start1,int end1,int copies1)
        {
            try
            {
              worksheet.PrintOut(start1, end1, copies1,false);
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// The output format depends on the file's extension. ".csv" uses Excel's CSV format,
        /// ".pdf" writes a PDF export, and any other extension is saved as an OpenXML workbook, so
        /// "book.xls" still receives that format.
        /// </summary>
        public unsafe int savebook(char* path)
        {
            string filename = new string(path);

            try
            {
                // Path.GetExtension returns the dot and the extension, such as ".CSV" for
                // "out.CSV", which matches because the comparison ignores case. A name with no
                // extension gives an empty string and falls through to the last branch.
                if (0 == string.Compare(".csv", Path.GetExtension(filename), true) )
                {
                    workbook.SaveAs(filename, XlFileFormat.xlCSV, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                else if (0 == string.Compare(".pdf", Path.GetExtension(filename), true))
                {
                    workbook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, filename, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                else
                {
                    workbook.SaveAs(filename, XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }     
            }
            catch (Exception ex)
            {
                return (-1);
            }
            // The workbook is marked saved after each branch, including the PDF export, so Excel
            // no longer treats it as changed.
            workbook.Saved = true;
            return (0);
        }
        /// <summary>
        /// Same as savebook, except that the CSV branch passes the numeric format code 62 in place
        /// of the xlCSV enumeration value; the PDF and workbook branches are identical.
        /// </summary>
        public unsafe int savebooku(char* path)
        {
            string filename = new string(path);

            try
            {
                if (0 == string.Compare(".csv", Path.GetExtension(filename), true) )
                {
                    workbook.SaveAs(filename, 62, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                else if (0 == string.Compare(".pdf", Path.GetExtension(filename), true))
                {
                    workbook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, filename, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                else
                {
                    workbook.SaveAs(filename, XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }     
            }
            catch (Exception ex)
            {
                return (-1);
            }
            workbook.Saved = true;
            return (0);
        }
        /// <summary>
        /// Deletes the current worksheet from the workbook, with no confirmation because opnexcel
        /// turned alerts off. After the field is cleared, the cell methods return -1 or an empty
        /// string until opnsheet selects a sheet again. Excel refuses to delete the last visible
        /// sheet, which throws, returns -1 and leaves the field set.
        /// </summary>
        public int clssheet()
        {
            try
            {
                worksheet.Delete();
                worksheet = null;
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Closes the workbook without saving, so changes not written by savebook or savebooku are
        /// lost. Closing the Workbooks collection then closes every other workbook open in this
        /// Excel instance as well. If the first Close throws, both fields stay set.
        /// </summary>
        public int clsbook()
        {
            try
            {
                workbook.Close(false, Type.Missing, false);
                workbook = null;
                workbooks.Close();
                workbooks = null;
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// After this call, only opnexcel can start a new instance; every other method fails
        /// because its fields are null.
        /// </summary>
        public int clsexcel()
        {
            try
            {
                // Quit ends the application. The fields are cleared so that the forced collection
                // can release the COM wrappers that still hold the process.
                excelapp.Quit();
                excelapp = null;
                workbooks = null;
                workbook = null;
                worksheet = null;
                range = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Draws the four outer edges of the rectangle between the two corners and leaves the
        /// inside borders unchanged. Each edge gets a weight code, an RGB colour and a line style
        /// code. Weights 1 to 4 give hairline, thin, medium and thick, and any other value gives
        /// hairline. Line styles 0 to 7 give none, continuous, dash, dash-dot, dash-dot-dot, dot,
        /// double and slant dash-dot, and any other value gives none. For example, topwei 2, toplin
        /// 1 and colour 0, 0, 0 draw a thin continuous black top line.
        /// </summary>
        public int keisen01(int y1, int x1, int y2, int x2,
                   int toplin,int topwei, int topr1, int topg1, int topb1,
                   int bottomlin, int bottomwei, int bottomr1, int bottomg1, int bottomb1,
                   int leftlin, int leftwei, int leftr1, int leftg1, int leftb1,
                   int rightlin, int rightwei, int rightr1, int rightg1, int rightb1)
        {
            try
            {
                string str201 = "R" + y1.ToString() + "C" + x1.ToString();
                str201 = (string)excelapp.ConvertFormula(str201, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                string str202 = "R" + y2.ToString() + "C" + x2.ToString();
                str202 = (string)excelapp.ConvertFormula(str202, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str201, str202);

                switch( topwei ) {
                    case 1: range.Borders[XlBordersIndex.xlEdgeTop].Weight = (object)XlBorderWeight.xlHairline; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeTop].Weight = (object)XlBorderWeight.xlThin; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeTop].Weight = (object)XlBorderWeight.xlMedium; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeTop].Weight = (object)XlBorderWeight.xlThick; break;
                    default: range.Borders[XlBordersIndex.xlEdgeTop].Weight = (object)XlBorderWeight.xlHairline; break;
                }
                // Colour channels must lie between 0 and 255. Unlike cellattr, -1 does not mean
                // "skip" here: an out-of-range value makes FromArgb throw, which returns -1 after
                // the earlier edges were already drawn.
                range.Borders[XlBordersIndex.xlEdgeTop].Color = System.Drawing.ColorTranslator.ToOle( System.Drawing.Color.FromArgb(topr1, topg1, topb1) );
                switch( toplin ) {
                    case 0: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlLineStyleNone; break;
                    case 1: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlContinuous; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlDash; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlDashDot; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlDashDotDot; break;
                    case 5: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlDot; break;
                    case 6: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlDouble; break;
                    case 7: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlSlantDashDot; break;
                    default: range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = (object)XlLineStyle.xlLineStyleNone;break;
                }

                switch( bottomwei ) {
                    case 1: range.Borders[XlBordersIndex.xlEdgeBottom].Weight = (object)XlBorderWeight.xlHairline; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeBottom].Weight = (object)XlBorderWeight.xlThin; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeBottom].Weight = (object)XlBorderWeight.xlMedium; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeBottom].Weight = (object)XlBorderWeight.xlThick; break;
                    default: range.Borders[XlBordersIndex.xlEdgeBottom].Weight = (object)XlBorderWeight.xlHairline; break;
                }
                range.Borders[XlBordersIndex.xlEdgeBottom].Color = System.Drawing.ColorTranslator.ToOle( System.Drawing.Color.FromArgb(bottomr1, bottomg1, bottomb1) );
                switch( bottomlin ) {
                    case 0: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlLineStyleNone; break;
                    case 1: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlContinuous; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlDash; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlDashDot; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlDashDotDot; break;
                    case 5: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlDot; break;
                    case 6: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlDouble; break;
                    case 7: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlSlantDashDot; break;
                    default: range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = (object)XlLineStyle.xlLineStyleNone;break;
                }

                switch( leftwei ) {
                    case 1: range.Borders[XlBordersIndex.xlEdgeLeft].Weight = (object)XlBorderWeight.xlHairline; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeLeft].Weight = (object)XlBorderWeight.xlThin; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeLeft].Weight = (object)XlBorderWeight.xlMedium; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeLeft].Weight = (object)XlBorderWeight.xlThick; break;
                    default: range.Borders[XlBordersIndex.xlEdgeLeft].Weight = (object)XlBorderWeight.xlHairline; break;
                }
                range.Borders[XlBordersIndex.xlEdgeLeft].Color = System.Drawing.ColorTranslator.ToOle( System.Drawing.Color.FromArgb( leftr1, leftg1, leftb1) );
                switch( leftlin ) {
                    case 0: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlLineStyleNone; break;
                    case 1: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlContinuous; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlDash; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlDashDot; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlDashDotDot; break;
                    case 5: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlDot; break;
                    case 6: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlDouble; break;
                    case 7: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlSlantDashDot; break;
                    default: range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = (object)XlLineStyle.xlLineStyleNone;break;
                }

                switch( rightwei ) {
                    case 1: range.Borders[XlBordersIndex.xlEdgeRight].Weight = (object)XlBorderWeight.xlHairline; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeRight].Weight = (object)XlBorderWeight.xlThin; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeRight].Weight = (object)XlBorderWeight.xlMedium; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeRight].Weight = (object)XlBorderWeight.xlThick; break;
                    default: range.Borders[XlBordersIndex.xlEdgeRight].Weight = (object)XlBorderWeight.xlHairline; break;
                }
                range.Borders[XlBordersIndex.xlEdgeRight].Color = System.Drawing.ColorTranslator.ToOle( System.Drawing.Color.FromArgb( rightr1, rightg1, rightb1) );
                switch( rightlin ) {
                    case 0: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlLineStyleNone; break;
                    case 1: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlContinuous; break;
                    case 2: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlDash; break;
                    case 3: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlDashDot; break;
                    case 4: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlDashDotDot; break;
                    case 5: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlDot; break;
                    case 6: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlDouble; break;
                    case 7: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlSlantDashDot; break;
                    default: range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = (object)XlLineStyle.xlLineStyleNone;break;
                }
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Sets the inner borders of the rectangle and leaves the outer edges untouched. downlin
        /// controls the vertical lines between columns and accepts only 0 for none and 1 for
        /// continuous, with any other value meaning none. uplin, upwei and the colour do the same
        /// for the horizontal lines between rows, with weights 1 to 4 as in keisen01.
        /// </summary>
        public int keisen02(int y1, int x1, int y2, int x2,
              int downlin,int uplin, int upwei, int upr1, int upg1, int upb1)
        {
            try
            {
                string str201 = "R" + y1.ToString() + "C" + x1.ToString();
                str201 = (string)excelapp.ConvertFormula(str201, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                string str202 = "R" + y2.ToString() + "C" + x2.ToString();
                str202 = (string)excelapp.ConvertFormula(str202, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                range = worksheet.get_Range(str201, str202);

                switch( downlin ) {
                    case 0: range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = (object)XlLineStyle.xlLineStyleNone; break;
                    case 1: range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = (object)XlLineStyle.xlContinuous; break;
                    default: range.Borders[XlBordersIndex.xlInsideVertical].LineStyle = (object)XlLineStyle.xlLineStyleNone;break;
                }

                switch( upwei ) {
                    case 1: range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = (object)XlBorderWeight.xlHairline; break;
                    case 2: range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = (object)XlBorderWeight.xlThin; break;
                    case 3: range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = (object)XlBorderWeight.xlMedium; break;
                    case 4: range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = (object)XlBorderWeight.xlThick; break;
                    default: range.Borders[XlBordersIndex.xlInsideHorizontal].Weight = (object)XlBorderWeight.xlHairline; break;
                }
                range.Borders[XlBordersIndex.xlInsideHorizontal].Color = System.Drawing.ColorTranslator.ToOle( System.Drawing.Color.FromArgb(upr1, upg1, upb1) );
                switch( uplin ) {
                    case 0: range.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = (object)XlLineStyle.xlLineStyleNone; break;
                    case 1: range.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = (object)XlLineStyle.xlContinuous; break;
                    default: range.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = (object)XlLineStyle.xlLineStyleNone;break;
                }
            }
            catch (Exception ex)
            {
                return (-1);
            }
            return (0);
        }
        /// <summary>
        /// Returns the folder of the assembly that contains this class, or an empty string if
        /// reading its location or splitting the path throws.
        /// </summary>
        public string cdirectory()
        {
            try
            {
                return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception ex)
            {
                return ("");
            }
        }
    }
}
