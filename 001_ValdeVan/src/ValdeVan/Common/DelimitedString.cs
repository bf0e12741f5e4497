/*
 * Joins strings with a one-character delimiter and splits them back, escaping the delimiter and
 * the backslash so both can appear inside parts. Join doubles every backslash and then puts a
 * backslash before every delimiter. Split walks the text, treats a backslash as making the next
 * character literal, and UnEscape reverses Join's escaping on each segment. Both methods swallow
 * exceptions: Join then returns an empty string, and Split an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValdeVan.Common
{
    public static class DelimitedString
    {
        private const char EscapeCharacter = '\\';
        private const string EscapeString = "\\";

        public static String Join(char delimiter, params String[] strings)
        {
            try
            {
                String szDelimiter = delimiter.ToString();
                // Example: joining a;b and c\ with ';' gives a\;b;c\\. A null array or a null
                // element throws inside the lambda, so the result is empty.
                return String.Join(szDelimiter, strings.Select(s => s.Replace(EscapeString, EscapeString + EscapeString).Replace(szDelimiter, EscapeString + szDelimiter)));
            }
            catch (Exception)
            { }
            return String.Empty;
        }

        public static String[] Split(String source, Char delimiter, StringSplitOptions stringSplitOptions = StringSplitOptions.None)
        {
            try
            {
                List<String> strings = new List<String>();
                String szDelimiter = delimiter.ToString();
                int segmentStartIndex = 0;
                // An empty source never enters the loop, so it yields an empty array even with
                // StringSplitOptions.None.
                for (int i = 0; i < source.Length; i++)
                {
                    bool escaped = false;
                    if (source[i] == EscapeCharacter)
                    {
                        escaped = true;
                        // After a backslash, i steps over the next character. That character is
                        // then only checked for being the last one, never for being a delimiter.
                        i++;
                    }
                    if (!escaped && source[i] == delimiter)
                    {
                        String temp = UnEscape(source.Substring(segmentStartIndex, i - segmentStartIndex), szDelimiter);
                        if (!String.IsNullOrEmpty(temp) || stringSplitOptions == StringSplitOptions.None) strings.Add(temp);
                        segmentStartIndex = i + 1;
                    }
                    // The last character closes the final segment. With None, a; gives a and an
                    // empty part; with RemoveEmptyEntries it gives only a.
                    if (i == source.Length - 1)
                    {
                        String temp = UnEscape(source.Substring(segmentStartIndex), szDelimiter);
                        if (!String.IsNullOrEmpty(temp) || stringSplitOptions == StringSplitOptions.None) strings.Add(temp);
                    }
                }
                return strings.ToArray();
            }
            catch (Exception)
            { }
            return new String[] { };
        }

        private static String UnEscape(String src, String szDelimiter)
        {
            // Delimiter escapes are removed first, then doubled backslashes are halved back to
            // one.
            return src.Replace(EscapeString + szDelimiter, szDelimiter).Replace(EscapeString + EscapeString, EscapeString);
        }
    }
}
