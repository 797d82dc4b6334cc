// Stand-in for Microsoft Excel's interop assembly: the enums that excelcs101 names. Numbers are
// fixed only where they mean something outside the enum: file formats, paper sizes, orientation.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle { xlA1, xlR1C1 }
    public enum XlWBATemplate { xlWBATWorksheet }
    public enum XlFileFormat { xlCSV = 6, xlOpenXMLWorkbook = 51 }
    public enum XlSaveAsAccessMode { xlNoChange }
    public enum XlFixedFormatType { xlTypePDF }
    public enum XlVAlign { xlVAlignTop, xlVAlignCenter, xlVAlignBottom }
    public enum XlHAlign { xlHAlignLeft, xlHAlignCenter, xlHAlignRight }
    public enum XlPaperSize { xlPaperA3 = 8, xlPaperA4 = 9, xlPaperB4 = 12, xlPaperB5 = 13 }
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlBordersIndex { xlEdgeTop, xlEdgeBottom, xlEdgeLeft, xlEdgeRight, xlInsideHorizontal, xlInsideVertical }
    public enum XlBorderWeight { xlHairline, xlThin, xlMedium, xlThick }
    public enum XlLineStyle { xlLineStyleNone, xlContinuous, xlDash, xlDashDot, xlDashDotDot, xlDot, xlDouble, xlSlantDashDot }
}
