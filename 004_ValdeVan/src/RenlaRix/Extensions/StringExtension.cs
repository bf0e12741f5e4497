/*
 * Substitutes positional parameters into '#...#' placeholders in order of appearance, returning
 * the input unchanged when the placeholder count differs from the parameter count or when a
 * placeholder repeats.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace RenlaRix.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// Matches a lone '#', or a '#' followed by non-whitespace text and a closing '#'; \S* is
        /// greedy, so '#a#b#' is a single match.
        /// </summary>
        private static Regex idReg = new Regex(@"(?<id>#(\S*#)?)", RegexOptions.Singleline);
        /// <summary>
        /// Formats the string by substituting '#(...)#' with the parameters, if more parameters then '#...#' or vice versa the string will not be substituted
        /// </summary>
        /// <param name="formatString"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string FormatAS(this string formatString, params string[] parameters)
        {
            //https://regexr.com/
            //Match includes '#'
            //Match ids
            if (String.IsNullOrEmpty(formatString) || parameters == null || parameters.Length == 0)
            {
                return formatString;
            }
            var matches = idReg.Matches(formatString);
            List<String> ids = new List<string>();
            bool doubleIds = false;
            foreach (Match item in matches)
            {
                Group tempGroup = item.Groups["id"];
                if(tempGroup != null && tempGroup.Success)
                {
                    // A repeated placeholder makes the mapping ambiguous, so nothing is replaced.
                    if (ids.Contains(tempGroup.Value))
                    {
                        doubleIds = true;
                    }
                    ids.Add(tempGroup.Value);
                }
            }
            // A bare '#' next to other placeholders also blocks substitution; a single '#' with
            // exactly one parameter is still replaced.
            if(ids.Count > 1 && ids.Contains("#"))
            {
                doubleIds = true;
            }
            if(ids.Count != parameters.Length)
            {
                return formatString;
            }
            if (!doubleIds)
            {
                StringBuilder sb = new StringBuilder(formatString);
                for (int i = 0; i < ids.Count; i++)
                {
                    // Replace hits every occurrence, in order: 'Hi #n#, #a#' with ("Bob", "30")
                    // gives 'Hi Bob, 30'; text inserted by an earlier parameter is also searched
                    // by later ids.
                    sb.Replace(ids[i], parameters[i]);
                }
                return sb.ToString();
            }
            return formatString;
        }
    }
}
