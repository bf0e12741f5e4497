using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GalriVia
{
    /// <summary>
    /// Suggests, for words typed into the help search, the words of the help index that are spelled alike.
    /// </summary>
    public class SimpleSpellChecker
    {
        /// <summary>
        /// Least similarity (in percent) a dictionary word needs to be suggested.
        /// </summary>
        private const int MinimumScore = 70;

        /// <summary>
        /// For each given word the dictionary words spelled alike, best first, at most maxSuggestions of them. Each line
        /// is the three-digit similarity in percent, a space and the dictionary word ("100 VALVE" is an exact match,
        /// ignoring case).
        /// </summary>
        public string[][] CheckEX(string[] dictionary, string[] words, int maxSuggestions)
        {
            if (dictionary == null || words == null)
                return null;
            var result = new string[words.Length][];
            for (int i = 0; i < words.Length; i++)
            {
                string word = words[i] ?? string.Empty;
                result[i] = dictionary
                    .Where(key => !string.IsNullOrEmpty(key))
                    .Select(key => new { key, score = Score(word, key) })
                    .Where(s => s.score >= MinimumScore)
                    .OrderByDescending(s => s.score).ThenBy(s => s.key, StringComparer.OrdinalIgnoreCase)
                    .Take(Math.Max(0, maxSuggestions))
                    .Select(s => s.score.ToString("000", CultureInfo.InvariantCulture) + " " + s.key)
                    .ToArray();
            }
            return result;
        }

        /// <summary>
        /// Similarity in percent: 100 less the edit distance relative to the longer word.
        /// </summary>
        private static int Score(string a, string b)
        {
            string x = a.ToUpperInvariant(), y = b.ToUpperInvariant();
            int length = Math.Max(x.Length, y.Length);
            if (length == 0)
                return 100;
            return (int)Math.Round(100.0 * (length - Distance(x, y)) / length);
        }

        private static int Distance(string x, string y)
        {
            var previous = new int[y.Length + 1];
            var current = new int[y.Length + 1];
            for (int j = 0; j <= y.Length; j++)
                previous[j] = j;
            for (int i = 1; i <= x.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= y.Length; j++)
                {
                    int cost = x[i - 1] == y[j - 1] ? 0 : 1;
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                var swap = previous;
                previous = current;
                current = swap;
            }
            return previous[y.Length];
        }
    }
}
