using System.Collections;
using System.Windows.Forms;

namespace ValdeVan.Common.Controls
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        public int SortColumn { get; set; }
        public SortOrder Order { get; set; }

        private CaseInsensitiveComparer comparer;

        /// <summary>
        /// Class constructor. Initializes various elements
        /// </summary>
        public ListViewItemComparer()
        {
            // Determine the column to sort by when the sort method is called
            SortColumn = 0;

            // the sort order
            Order = SortOrder.None;

            // Initialize CaseInsensitiveComparer object
            comparer = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// This method performs the comparison between two values:
        /// returns &lt; 0 if x &lt; y, 0 if x = y, and &gt; 0 if x &gt; y.
        /// </summary>
        /// <param name="x">first object to be compared</param>
        /// <param name="y">second object to be compared</param>
        /// <returns>
        /// returns an int &lt; 0 if x &lt; y, 0 if x = y, and &gt; 0 if x &gt; y
        /// based on the objects and criteria being compared
        /// </returns>
        public int Compare(object x, object y)
        {
            // Both arguments must be ListViewItems, otherwise the casts throw.
            ListViewItem listItemX = (ListViewItem)x;
            ListViewItem listItemY = (ListViewItem)y;

            // SortColumn must be a valid sub-item index for both items. Text is compared
            // case-insensitively with the current culture, so "10" sorts before "9".
            int compareResult = comparer.Compare(listItemX.SubItems[SortColumn].Text, listItemY.SubItems[SortColumn].Text);

            if (Order == SortOrder.Ascending)
                return compareResult;
            else if (Order == SortOrder.Descending)
                return (-compareResult);

            // With SortOrder.None every pair compares equal, so the resulting order is left to the
            // sort algorithm.
            return 0; // None
        }
    }
}
