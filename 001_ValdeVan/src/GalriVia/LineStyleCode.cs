namespace GalriVia
{
    /// <summary>
    /// Text codes of <see cref="LineStyle"/> as they stand in settings strings and in the items of
    /// the line-style combo boxes (DataGridViewLineStyleListBoxCell, CircuitStyleArrayConverter):
    /// the enum member names "STY_STDLINE", "STY_DASH", ... The same codes as the line style
    /// option cell of the options dialog writes and reads.
    /// </summary>
    public static class LineStyleCode
    {
        /// <summary>Code of a style; a style without a code is written as "STY_STDLINE".</summary>
        public static string Format(LineStyle style)
        {
            switch (style)
            {
                case LineStyle.STY_NOLINE: return "STY_NOLINE";
                case LineStyle.STY_STDLINE: return "STY_STDLINE";
                case LineStyle.STY_DASH: return "STY_DASH";
                case LineStyle.STY_DOT: return "STY_DOT";
                case LineStyle.STY_DASHDOT: return "STY_DASHDOT";
                case LineStyle.STY_XOR: return "STY_XOR";
                case LineStyle.STY_STD_END_CORRECTION: return "STY_STD_END_CORRECTION";
                case LineStyle.STY_DIAGONAL: return "STY_DIAGONAL";
                case LineStyle.STY_NO_VALUE: return "STY_NO_VALUE";
            }
            return "STY_STDLINE";
        }

        /// <summary>
        /// Style of a code. The match is exact and case-sensitive; unknown text and null give
        /// <paramref name="defaultValue"/>.
        /// </summary>
        public static LineStyle Parse(string code, LineStyle defaultValue)
        {
            switch (code)
            {
                case "STY_NOLINE": return LineStyle.STY_NOLINE;
                case "STY_STDLINE": return LineStyle.STY_STDLINE;
                case "STY_DASH": return LineStyle.STY_DASH;
                case "STY_DOT": return LineStyle.STY_DOT;
                case "STY_DASHDOT": return LineStyle.STY_DASHDOT;
                case "STY_XOR": return LineStyle.STY_XOR;
                case "STY_STD_END_CORRECTION": return LineStyle.STY_STD_END_CORRECTION;
                case "STY_DIAGONAL": return LineStyle.STY_DIAGONAL;
                case "STY_NO_VALUE": return LineStyle.STY_NO_VALUE;
            }
            return defaultValue;
        }
    }
}
