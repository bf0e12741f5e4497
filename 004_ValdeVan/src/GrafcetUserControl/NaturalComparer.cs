using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace GrafcetUserControl
{
    /// <summary>
    /// Comparer to sort in natural order
    /// </summary>
    public class NaturalComparer : Comparer<string>, IDisposable
    {
        /// <summary>
        /// Caches each string's split segments across calls to Compare. It grows with every
        /// distinct string until Dispose.
        /// </summary>
        private Dictionary<string, string[]> table;

        /// <summary>
        /// Baut das Dictionary auf die dazugehörigen Strings nach der natürlichen Sortierung richtig zu sortieren
        /// </summary>
        public NaturalComparer()
        {
            table = new Dictionary<string, string[]>();
        }

        /// <summary>
        /// Liefert die Instanz wieder frei
        /// </summary>
        public void Dispose()
        {
            // Compare must not be called after this, because table is null.
            table.Clear();
            table = null;
        }

        /// <summary>
        /// Vergleicht zwei Strings in einer natürlichen Reihenfolge
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override int Compare(string x, string y)
        {
            // Equal strings, including two nulls, return 0 without splitting.
            if (x == y)
            {
                return 0;
            }

            string[] a;
            if (!table.TryGetValue(x, out a))
            {
                // Spaces are removed first. The capture group keeps the digit runs, so "X10a"
                // splits into "X", "10", "a", and "A 1" splits the same way as "A1".
                a = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, a);
            }

            string[] b;
            if (!table.TryGetValue(y, out b))
            {
                b = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, b);
            }

            // The first differing segment decides the order.
            for (int i = 0; i < a.Length && i < b.Length; ++i)
            {
                if (a[i] != b[i])
                {
                    return PairWiseComparison(a[i], b[i]);
                }
            }

            // When all shared segments are equal, the string with more segments sorts first.
            if (b.Length > a.Length)
            {
                return 1;
            }

            if (a.Length > b.Length)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Both segments are compared as numbers only when both parse as int, so "9" sorts before
        /// "10". Digit runs beyond the int range fall back to string comparison.
        /// </summary>
        private static int PairWiseComparison(string left, string right)
        {
            int resultL;
            if (!int.TryParse(left, out resultL))
                return left.CompareTo(right);

            int resultR;
            if (!int.TryParse(right, out resultR))
                return left.CompareTo(right);

            return resultL.CompareTo(resultR);
        }
    }
}
