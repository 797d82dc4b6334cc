// Stand-in for Microsoft Excel and its interop assembly: a range of cells, held by a ClosedXML
// range.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly IXLRange range;
        private Borders borders;

        internal Range(IXLRange range)
        {
            this.range = range;
        }

        // Get gives the first cell's value: null when empty, a double, a string or a bool. Set
        // takes text as if typed into the cells: a number or TRUE/FALSE is stored as such.
        public object Value2
        {
            get
            {
                // Only the first cell is read here. For a range of more than one cell, Excel
                // returns a two-dimensional array of values.
                XLCellValue value = range.FirstCell().Value;
                if (value.IsBlank) return null;
                if (value.IsBoolean) return value.GetBoolean();
                if (value.IsUnifiedNumber) return value.GetUnifiedNumber();
                return value.ToString();
            }
            set
            {
                string text = value.ToString();
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out double number) && double.IsFinite(number))
                    range.Value = number;
                else if (bool.TryParse(text, out bool flag))
                    range.Value = flag;
                else
                    range.Value = text;
            }
        }

        // Get gives "=" and the formula for a formula cell, otherwise the value as text. Set makes
        // text that begins with "=" a formula; anything else goes in as with Value2.
        public object Formula
        {
            get
            {
                // As with Value2, only the first cell is read, where Excel gives an array for a
                // larger range.
                IXLCell cell = range.FirstCell();
                return cell.HasFormula ? "=" + cell.FormulaA1 : cell.Value.ToString();
            }
            set
            {
                if (value.ToString().StartsWith("=")) range.FormulaA1 = value.ToString();
                else Value2 = value;
            }
        }

        // The height of every row and the width of every column that the range spans.
        public object RowHeight
        {
            // RowHeight and ColumnWidth are set-only here; in Excel both can also be read.
            set { foreach (IXLRangeRow row in range.Rows()) row.WorksheetRow().Height = Convert.ToDouble(value); }
        }

        public object ColumnWidth
        {
            set { foreach (IXLRangeColumn column in range.Columns()) column.WorksheetColumn().Width = Convert.ToDouble(value); }
        }

        public Font Font => new Font(range.Style.Font);
        public Interior Interior => new Interior(range.Style.Fill);

        public object VerticalAlignment
        {
            set
            {
                switch ((XlVAlign)value)
                {
                    case XlVAlign.xlVAlignTop: range.Style.Alignment.Vertical = XLAlignmentVerticalValues.Top; break;
                    case XlVAlign.xlVAlignCenter: range.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center; break;
                    case XlVAlign.xlVAlignBottom: range.Style.Alignment.Vertical = XLAlignmentVerticalValues.Bottom; break;
                }
            }
        }

        public object HorizontalAlignment
        {
            set
            {
                switch ((XlHAlign)value)
                {
                    case XlHAlign.xlHAlignLeft: range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left; break;
                    case XlHAlign.xlHAlignCenter: range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; break;
                    case XlHAlign.xlHAlignRight: range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right; break;
                }
            }
        }

        public object MergeCells
        {
            set
            {
                if ((bool)value) range.Merge();
                else range.Unmerge();
            }
        }

        public Borders Borders => borders ??= new Borders(range);

        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle,
                                  object External, object RelativeTo)
        {
            // All arguments are ignored and the address is always absolute A1 style, whereas Excel
            // honours RowAbsolute, ColumnAbsolute and ReferenceStyle.
            return range.RangeAddress.ToStringFixed();
        }

        // Turns the OLE integer that ColorTranslator.ToOle gives back into its colour.
        internal static XLColor FromOle(object color)
        {
            return XLColor.FromColor(ColorTranslator.FromOle(Convert.ToInt32(color)));
        }
    }

    public class Font
    {
        private readonly IXLFont font;

        internal Font(IXLFont font)
        {
            this.font = font;
        }

        /// <summary>
        /// This Font only takes Name, Size and Color, each write-only. Excel's Font lets these be
        /// read too, among many more properties.
        /// </summary>
        public object Name { set => font.FontName = (string)value; }
        public object Size { set => font.FontSize = Convert.ToDouble(value); }
        public object Color { set => font.FontColor = Range.FromOle(value); }
    }

    public class Interior
    {
        private readonly IXLFill fill;

        internal Interior(IXLFill fill)
        {
            this.fill = fill;
        }

        public object Color { set => fill.BackgroundColor = Range.FromOle(value); }
    }

    // One Border a line of the range, so that weight, colour and line style set one after
    // another add up to one line.
    public class Borders
    {
        private readonly IXLRange range;
        private readonly Dictionary<XlBordersIndex, Border> lines = new Dictionary<XlBordersIndex, Border>();

        internal Borders(IXLRange range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index]
        {
            get
            {
                if (!lines.ContainsKey(Index)) lines[Index] = new Border(range, Index);
                return lines[Index];
            }
        }
    }

    public class Border
    {
        private readonly IXLRange range;
        private readonly XlBordersIndex index;
        private XlBorderWeight weight = XlBorderWeight.xlThin;
        private XlLineStyle lineStyle = XlLineStyle.xlContinuous;
        private XLColor color;

        internal Border(IXLRange range, XlBordersIndex index)
        {
            this.range = range;
            this.index = index;
        }

        public object Weight { set { weight = (XlBorderWeight)value; Rule(); } }
        public object Color { set { color = Range.FromOle(value); Rule(); } }
        public object LineStyle { set { lineStyle = (XlLineStyle)value; Rule(); } }

        // Draws the pair of line style and weight as Excel does: an outer edge on the outer cells
        // only, an inside line between each two rows or columns.
        private void Rule()
        {
            bool heavy = weight == XlBorderWeight.xlMedium || weight == XlBorderWeight.xlThick;
            XLBorderStyleValues style;
            switch (lineStyle)
            {
                case XlLineStyle.xlContinuous:
                    style = weight == XlBorderWeight.xlHairline ? XLBorderStyleValues.Hair
                          : weight == XlBorderWeight.xlMedium ? XLBorderStyleValues.Medium
                          : weight == XlBorderWeight.xlThick ? XLBorderStyleValues.Thick : XLBorderStyleValues.Thin;
                    break;
                case XlLineStyle.xlDash: style = heavy ? XLBorderStyleValues.MediumDashed : XLBorderStyleValues.Dashed; break;
                case XlLineStyle.xlDashDot: style = heavy ? XLBorderStyleValues.MediumDashDot : XLBorderStyleValues.DashDot; break;
                case XlLineStyle.xlDashDotDot: style = heavy ? XLBorderStyleValues.MediumDashDotDot : XLBorderStyleValues.DashDotDot; break;
                case XlLineStyle.xlDot: style = XLBorderStyleValues.Dotted; break;
                case XlLineStyle.xlDouble: style = XLBorderStyleValues.Double; break;
                case XlLineStyle.xlSlantDashDot: style = XLBorderStyleValues.SlantDashDot; break;
                default: style = XLBorderStyleValues.None; break;
            }

            // The colour is written only once it is set, so that a line keeps the one it had.
            IXLAddress last = range.RangeAddress.LastAddress;
            IXLBorder lines;
            switch (index)
            {
                case XlBordersIndex.xlEdgeTop:
                    lines = range.FirstRow().Style.Border;
                    lines.TopBorder = style;
                    if (color != null) lines.TopBorderColor = color;
                    break;
                case XlBordersIndex.xlEdgeBottom:
                    lines = range.LastRow().Style.Border;
                    lines.BottomBorder = style;
                    if (color != null) lines.BottomBorderColor = color;
                    break;
                case XlBordersIndex.xlEdgeLeft:
                    lines = range.FirstColumn().Style.Border;
                    lines.LeftBorder = style;
                    if (color != null) lines.LeftBorderColor = color;
                    break;
                case XlBordersIndex.xlEdgeRight:
                    lines = range.LastColumn().Style.Border;
                    lines.RightBorder = style;
                    if (color != null) lines.RightBorderColor = color;
                    break;
                case XlBordersIndex.xlInsideHorizontal:
                    lines = range.Cells(cell => cell.Address.RowNumber < last.RowNumber).Style.Border;
                    lines.BottomBorder = style;
                    if (color != null) lines.BottomBorderColor = color;
                    break;
                case XlBordersIndex.xlInsideVertical:
                    lines = range.Cells(cell => cell.Address.ColumnNumber < last.ColumnNumber).Style.Border;
                    lines.RightBorder = style;
                    if (color != null) lines.RightBorderColor = color;
                    break;
            }
        }
    }
}
