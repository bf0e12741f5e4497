/*
 * Splits text on a delimiter but treats double-quoted runs as unbreakable, so a delimiter inside
 * quotes stays in its part. The quote characters are kept in the output.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ValdeVan.Common
{
    public abstract class StringHelper
    {
        public static string[] QuotedSplit(string s, char delimiter, StringSplitOptions stringSplitOptions)
        {
            // Null or empty input gives an empty array, even with StringSplitOptions.None.
            if (String.IsNullOrEmpty(s))
                return new string[0];
                                    
            List<String> strings = new List<String>();
            try
            {
                StringBuilder sb = new StringBuilder(s.Length);

                int i = 0;
                while (i < s.Length)
                {
                    if ((delimiter == s[i]))
                    {
                        String temp = sb.ToString();
                        if (stringSplitOptions == StringSplitOptions.None || !String.IsNullOrEmpty(temp))
                        {
                            strings.Add(temp);
                        }
                        sb.Clear();
                        i++;
                    }
                    else if (s[i] == '"')
                    {
                        // An opening quote copies everything up to and including the closing
                        // quote. An unclosed quote takes the rest of the string.
                        sb.Append(s[i++]);
                        while ((i < s.Length) && (s[i] != '"'))
                            sb.Append(s[i++]);
                        if (i < s.Length)
                            sb.Append(s[i++]);
                    }
                    else
                    {
                        sb.Append(s[i++]);
                    }
                }

                // Example: a,"b,c",,d gives a, "b,c" and d with RemoveEmptyEntries, and an extra
                // empty part for the double comma with None. A trailing delimiter adds no empty
                // last part, because sb is empty here.
                if (sb.Length > 0)
                {
                    var temp = sb.ToString();
                    if (stringSplitOptions == StringSplitOptions.None || !String.IsNullOrEmpty(temp))
                    {
                        strings.Add(temp);
                    }
                }
            }
            catch (Exception)
            { }
            return strings.ToArray();
        }
    }
}
