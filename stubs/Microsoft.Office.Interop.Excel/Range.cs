// Stand-in for Microsoft Excel and its interop assembly: a range of cells, held by a ClosedXML
// range.
using System.Globalization;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly IXLRange range;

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
                IXLCell cell = range.FirstCell();
                return cell.HasFormula ? "=" + cell.FormulaA1 : cell.Value.ToString();
            }
            set
            {
                if (value.ToString().StartsWith("=")) range.FormulaA1 = value.ToString();
                else Value2 = value;
            }
        }
    }
}
