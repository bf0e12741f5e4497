using System;
using System.Globalization;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Compares texts the way people sort them: runs of digits compare by their numeric value,
    /// so "A2" comes before "A10"; the other parts compare as text. Null sorts before any text.
    /// </summary>
    public static class NaturalComparer
    {
        public static int Compare(string x, string y, StringComparison comparison)
        {
            return Compare(x, y, (a, b) => string.Compare(a, b, comparison));
        }

        public static int Compare(string x, string y, CultureInfo culture, CompareOptions options)
        {
            CompareInfo compareInfo = (culture ?? CultureInfo.CurrentCulture).CompareInfo;
            return Compare(x, y, (a, b) => compareInfo.Compare(a, b, options));
        }

        private static int Compare(string x, string y, Func<string, string, int> compareText)
        {
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            int ix = 0, iy = 0;
            while (ix < x.Length && iy < y.Length)
            {
                string partX = NextPart(x, ref ix);
                string partY = NextPart(y, ref iy);
                int result = char.IsDigit(partX[0]) && char.IsDigit(partY[0])
                    ? CompareNumbers(partX, partY)
                    : compareText(partX, partY);
                if (result != 0)
                {
                    return result;
                }
            }
            // The text that has parts left is the longer one.
            return (x.Length - ix).CompareTo(y.Length - iy);
        }

        /// <summary>
        /// The run of digits or of other characters that starts at index.
        /// </summary>
        private static string NextPart(string text, ref int index)
        {
            int start = index;
            bool digits = char.IsDigit(text[index]);
            while (index < text.Length && char.IsDigit(text[index]) == digits)
            {
                index++;
            }
            return text.Substring(start, index - start);
        }

        /// <summary>
        /// By value, whatever their length; equal values with more leading zeros sort after.
        /// </summary>
        private static int CompareNumbers(string x, string y)
        {
            string trimmedX = x.TrimStart('0');
            string trimmedY = y.TrimStart('0');
            int result = trimmedX.Length.CompareTo(trimmedY.Length);
            if (result == 0)
            {
                result = string.CompareOrdinal(trimmedX, trimmedY);
            }
            return result != 0 ? result : x.Length.CompareTo(y.Length);
        }
    }

    /// <summary>
    /// Writes caught exceptions to the debugger's output in debug builds.
    /// </summary>
    internal static class FLUIDDebug
    {
        [System.Diagnostics.Conditional("DEBUG")]
        public static void OutputToDebugWindow(Exception ex)
        {
            System.Diagnostics.Debug.WriteLine(ex);
        }
    }
}
