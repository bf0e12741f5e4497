/*
 * Splits a string at a separator character but leaves separators inside double-quoted runs
 * untouched, and keeps the quotes in the segments. For example, a,"b,c",,d split at ',' with None
 * gives a, "b,c", an empty string and d. RemoveEmptyEntries drops the empty one. Null or empty
 * input gives an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValdeVan.Common
{
    public abstract class StringHelper
    {
        public static string[] QuotedSplit(string s, char separator, StringSplitOptions stringSplitOptions)
        {
            if (string.IsNullOrEmpty(s))
            {
                return new string[0];
            }

            List<string> list = new List<string>();

            try
            {
                StringBuilder currentSegment = new StringBuilder(s.Length);
                int i = 0;

                while (i < s.Length)
                {
                    if (separator == s[i])
                    {
                        string segment = currentSegment.ToString();
                        if ((stringSplitOptions == StringSplitOptions.None || !String.IsNullOrEmpty(segment)))
                        {
                            list.Add(segment);
                        }
                        currentSegment.Clear();
                        ++i;
                    }
                    else if (s[i] == '"')
                    {
                        // An unterminated quote swallows the rest of the string into the current
                        // segment, separators included.
                        currentSegment.Append(s[i++]);
                        while (i < s.Length && s[i] != '"')
                        {
                            currentSegment.Append(s[i++]);
                        }
                        if (i < s.Length)
                        {
                            currentSegment.Append(s[i++]);
                        }
                    }
                    else
                    {
                        currentSegment.Append(s[i++]);
                    }
                }

                // A trailing separator produces no final empty segment even with None, because an
                // empty remainder is skipped here: "a," gives only "a".
                if (currentSegment.Length > 0)
                {
                    string segment = currentSegment.ToString();
                    if ((stringSplitOptions == StringSplitOptions.None || !String.IsNullOrEmpty(segment)))
                    {
                        list.Add(segment);
                    }
                }
            }
            catch (Exception)
            {
            }

            return list.ToArray();
        }
    }
}
