/*
 * Formats doubles as trimmed text or prices, and evaluates arithmetic expression strings through a
 * DataTable computed column to get a double.
 */
using System;
using System.Data;
using System.Globalization;

namespace GalriVia
{
  public static class NumberText
  {
    public static string Float(double val)
    {
      // Five decimals in the current culture, e.g. 2.5 becomes "2.50000", then "2.5", and 3.0 ends
      // as "3".
      string s = string.Format("{0,5:F5}", val);
      // Trimming only when a separator is present keeps "100" from becoming "1".
      if (s.IndexOfAny(new char[] { ',', '.' }) >= 0)
      {
        s = s.TrimEnd(new char[] { '0' });
        s = s.TrimEnd(new char[] { ',', '.' });
      }
      return s;
    }
    public static string Float(double val, char dec_sep)
    {
      // The decimal separator of the current culture is replaced by dec_sep.
      return Float(val).Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, dec_sep.ToString());
    }
    public static string Price(double val, string less_zero_text)
    {
      if (val < 0)
        return less_zero_text;
      return string.Format("{0:F2}", val);
    }
  }
  public static class Calc
  {
    public static bool Eval(string expression, out double res)
    {
      res = 0;
      try
      {
        using (DataTable dataTable = new DataTable())
        {
          // Commas become dots before the column expression computes the value.
          dataTable.Columns.Add("expr", typeof(string), expression.Replace(",", "."));
          DataRow row = dataTable.NewRow();
          dataTable.Rows.Add(row);
          // The computed text is parsed with en-US rules, and any failure leaves res at 0 and
          // returns false.
          if (double.TryParse(((string)row["expr"]).Replace(",", "."), NumberStyles.Float, nfi, out res))
            return true;
        }
      }
      catch { }
      return false;
    }

    static NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
  }
}
