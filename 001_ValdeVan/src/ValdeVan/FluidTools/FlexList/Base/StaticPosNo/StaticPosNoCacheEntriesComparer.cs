/*
 * Orders StaticPosNoCacheEntry rows for StaticPosNoCache.Sort, which passes in the view's sorting
 * criteria. Null entries sort first, then entries are ordered by column count. After that each
 * SortColumnInfo is applied in list order: it compares the two cell texts through its SortOrder
 * with the configured StringComparison, which is current culture unless given. The first nonzero
 * result decides the order.
 */
using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.Table.Base;


namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    // NOTE: Comparing null values always reports them as "less" than any value!!
    internal class StaticPosNoCacheEntriesComparer : IComparer<StaticPosNoCacheEntry>
    {
        // Pure sorting criteria
        private readonly List<SortColumnInfo> m_SortColumnInfo;

        // String comparison (culture and algorithm used)
        private readonly StringComparison m_StringComparisonOptions;


        // Constructors 
        public StaticPosNoCacheEntriesComparer(IEnumerable<SortColumnInfo> sortColumnInfo)
        {
            if (sortColumnInfo != null)
            {
                // Copies the sequence. A null sequence leaves the list null, and Compare then
                // treats every pair with equal column counts as equal.
                this.m_SortColumnInfo = new List<SortColumnInfo>(sortColumnInfo);
            }

            this.m_StringComparisonOptions = StringComparison.CurrentCulture;
        }

        // With custom way to compare strings
        public StaticPosNoCacheEntriesComparer(IEnumerable<SortColumnInfo> sortColumnInfo, StringComparison options) : this(sortColumnInfo)
        {
            // Runs after the chained constructor, so it replaces the CurrentCulture default.
            this.m_StringComparisonOptions = options;
        }


        // IComparer<StaticPosNoCacheEntries>
        #region IComparer<StaticPosNoCacheEntries> Members
        public int Compare(StaticPosNoCacheEntry x, StaticPosNoCacheEntry y)
        {
            try
            {
                // If references are the same
                if (ReferenceEquals(x, y))
                {
                    return 0;
                }

                // If one reference is null
                if (x == null && y != null)
                {
                    return -1;
                }
                else if (x != null && y == null)
                {
                    return 1;
                }

                // Column count outranks every criterion: a 5-column entry precedes a 6-column
                // entry whatever their texts.
                if (x.ColumnCount != y.ColumnCount)
                {
                    return x.ColumnCount.CompareTo(y.ColumnCount);
                }

                if (this.m_SortColumnInfo == null || this.m_SortColumnInfo.Count == 0)
                {
                    return 0;
                }

                foreach (SortColumnInfo currentSortColumnInfo in this.m_SortColumnInfo)
                {
                    int columnIndex = currentSortColumnInfo.ColumnIndex;

                    // Invalid indexes are skipped rather than failing. Checking x alone is enough
                    // because both counts are equal here.
                    if (columnIndex < 0 || columnIndex >= x.ColumnCount) { continue; }

                    int result;
                    if (currentSortColumnInfo.Descending)
                    {
                        // Passing y before x reverses the order. Missing text becomes "", so an
                        // empty cell and a missing cell tie.
                        result = currentSortColumnInfo.SortOrder.Compare(y.GetCellText(columnIndex) ?? "", x.GetCellText(columnIndex) ?? "", this.m_StringComparisonOptions);    // inverted sense..
                    }
                    else
                    {
                        result = currentSortColumnInfo.SortOrder.Compare(x.GetCellText(columnIndex) ?? "", y.GetCellText(columnIndex) ?? "", this.m_StringComparisonOptions);
                    }
                    if (result != 0)
                    {
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
            // Reached when all criteria tie or after a logged exception, so failures count as
            // equal.
            return 0;
        }
        #endregion
    }
}
