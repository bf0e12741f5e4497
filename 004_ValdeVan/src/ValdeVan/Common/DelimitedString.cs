using System;
using System.Collections.Generic;
using System.Linq;

namespace ValdeVan.Common
{
    /// <summary>
    /// Provides common functionallity to work with delimited strings
    /// </summary>
    /// <remarks>
    /// Implements a simple method to split and join strings by a given delimiter character.
    /// Unlike the build-in C# functionallity delimiter charaters are allowed in string components and can be escaped with '\'.
    /// </remarks>
    public static class DelimitedString
    {
        private const char EscapeChar = '\\';
        private const string EscapeString = "\\";


        /// <summary>
        /// Joins all strings passed in <paramref name="strings"/> delimited by <paramref name="delimiter"/>.
        /// </summary>        
        /// <param name="delimiter">The delimiter character</param>
        /// <param name="strings">The input strings</param>
        /// <returns>A string containing all <paramref name="strings"/>, delimited by <paramref name="delimiter"/></returns>
        public static string Join(char delimiter, params string[] strings)
        {
            try
            {
                string _delimiter = delimiter.ToString();

                // Backslashes must be doubled before delimiters are escaped. Otherwise the
                // backslash added before a delimiter would be doubled too. Example with ';': "a;b"
                // and "c\" join to "a\;b;c\\".
                return string.Join(_delimiter, strings.Select(s => s.Replace(EscapeString, "\\\\")
                                                                    .Replace(_delimiter, EscapeString + _delimiter)));
            }
            catch (Exception)
            {
            }

            // A null array or a null element throws, and the result is an empty string.
            return String.Empty;
        }

        /// <summary>
        /// Splits the passed <paramref name="source"/> string by <paramref name="delimiter"/>.
        /// </summary>
        /// <param name="source">The string to be splits</param>
        /// <param name="delimiter">The delimiter character</param>
        /// <returns>The resulting string array</returns>
        public static string[] Split(string source, char delimiter, StringSplitOptions stringSplitOptions = StringSplitOptions.None)
        {
            try
            {
                List<string> result = new List<string>();

                string _delimiter = delimiter.ToString();
                int lastPoint = 0;

                for (int i = 0; i < source.Length; i++)
                {
                    bool skipDelimiter = false;

                    // The backslash and the character after it stay in the segment; Unescape
                    // resolves the pair later. A trailing backslash indexes past the end, so an
                    // empty array is returned.
                    if (source[i] == EscapeChar)
                    {
                        skipDelimiter = true;
                        i++;
                    }

                    if (!skipDelimiter && source[i] == delimiter)
                    {
                        string toAdd = Unescape(source.Substring(lastPoint, i - lastPoint), _delimiter);

                        if (!string.IsNullOrEmpty(toAdd) || stringSplitOptions == StringSplitOptions.None)
                        {
                            result.Add(toAdd);
                        }

                        lastPoint = i + 1;
                    }

                    // The last character closes the final segment. This also runs when that
                    // character was escaped, e.g. "a\;" gives ["a;"]. A trailing delimiter yields
                    // a final empty segment, kept under None: "a;b;" gives ["a","b",""]. An empty
                    // source gives an empty array.
                    if (i == source.Length - 1)
                    {
                        string toAdd = Unescape(source.Substring(lastPoint), _delimiter);

                        if (!string.IsNullOrEmpty(toAdd) || stringSplitOptions == StringSplitOptions.None)
                        {
                            result.Add(toAdd);
                        }
                    }
                }

                return result.ToArray();
            }
            catch (Exception)
            {
            }

            return new string[0];
        }

        private static string Unescape(string src, string delimiterString)
        {
            // Escaped delimiters are restored first, then doubled backslashes are collapsed,
            // mirroring the order used in Join.
            return src.Replace(EscapeString + delimiterString, delimiterString)
                        .Replace("\\\\", EscapeString);
        }

    }
}
