using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using ValdeVan.FluidTools.Table.Base;


namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    /// <summary>
    /// Cache of position-number entries held as rows of a FlexListView; the column indexes for the
    /// position number, criteria and user-defined flag describe how each row is read.
    /// </summary>
    public class StaticPosNoCache : IEnumerable<StaticPosNoCacheEntry>
    {
        protected FlexListView m_CacheContent;
        public int PosNoCriteria { get; set; }
        public int[] MandatoryCriteria { get; set; }
        public int[] OptionalCriteria { get; set; }
        public int UserDefined { get; set; }
        public int Count
        {
            get
            {
                // Counts rows below the header rows, while enumeration starts at the position row,
                // so the two can differ.
                return GetNumberOfEntries();
            }
        }

        public StaticPosNoCache(FlexListView cacheContent, int posNo, int[] mandatoryCriteria, int[] optionalCriteria, int userDef)
        {
            this.m_CacheContent = cacheContent;
            this.PosNoCriteria = posNo;
            this.MandatoryCriteria = mandatoryCriteria;
            this.OptionalCriteria = optionalCriteria;
            this.UserDefined = userDef;
        }
        public StaticPosNoCache(int posNo, int[] mandatoryCriteria, int[] optionalCriteria, int userDef) : this(null, posNo, mandatoryCriteria, optionalCriteria, userDef)
        {
        }

        /// <summary>
        /// The criteria arrays are shared with the source, not cloned; only the view is copied, so
        /// both caches see any in-place change to those arrays.
        /// </summary>
        protected StaticPosNoCache(StaticPosNoCache copy)
        {
            try
            {
                this.PosNoCriteria = copy.PosNoCriteria;
                this.MandatoryCriteria = copy.MandatoryCriteria;
                this.OptionalCriteria = copy.OptionalCriteria;
                this.UserDefined = copy.UserDefined;
                if (copy.m_CacheContent == null)
                    this.m_CacheContent = null;
                else
                    this.m_CacheContent = copy.m_CacheContent.CreateCopy();
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
        }

        public StaticPosNoCache CreateCopy()
        {
            return new StaticPosNoCache(this);
        }

        // If compareOnlyUserDefinedAndUnusedEntries is true, compares only "interesting" entries, i.e. user-defined and unused, ignores all other entries
        public bool IsEqualTo(StaticPosNoCache other, bool compareOnlyUserDefinedAndUnusedEntries = false)
        {
            try
            {
                if (other == null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                if (this.PosNoCriteria != other.PosNoCriteria)
                {
                    return false;
                }

                if (this.MandatoryCriteria == null && other.MandatoryCriteria != null)
                {
                    return false;
                }

                if (this.MandatoryCriteria != null && other.MandatoryCriteria == null)
                {
                    return false;
                }

                if (this.MandatoryCriteria != null)
                {
                    // Criteria arrays are compared element by element in order, so the same
                    // indexes in another order count as different.
                    if (this.MandatoryCriteria.Length != other.MandatoryCriteria.Length)
                    {
                        return false;
                    }

                    for (int i = 0; i < this.MandatoryCriteria.Length; i++)
                    {
                        if (this.MandatoryCriteria[i] != other.MandatoryCriteria[i])
                        {
                            return false;
                        }
                    }
                }

                if (this.OptionalCriteria == null && other.OptionalCriteria != null)
                {
                    return false;
                }

                if (this.OptionalCriteria != null && other.OptionalCriteria == null)
                {
                    return false;
                }

                if (this.OptionalCriteria != null)
                {
                    if (this.OptionalCriteria.Length != other.OptionalCriteria.Length)
                    {
                        return false;
                    }

                    for (int i = 0; i < this.OptionalCriteria.Length; i++)
                    {
                        if (this.OptionalCriteria[i] != other.OptionalCriteria[i])
                        {
                            return false;
                        }
                    }
                }

                if (this.UserDefined != other.UserDefined)
                {
                    return false;
                }

                // In this mode only user-defined entries and entries without cell accesses are
                // compared, as an unordered collection; entries coming from evaluation are
                // ignored.
                if (compareOnlyUserDefinedAndUnusedEntries)
                {
                    List<string> thisStringReps = this.CollectStringRepresentationOfUserDefinedAndUnusedEntries();
                    List<string> otherStringReps = other.CollectStringRepresentationOfUserDefinedAndUnusedEntries();

                    if (thisStringReps.Count != otherStringReps.Count)
                    {
                        return false;
                    }

                    // Membership only: duplicates are not counted, so lists such as [a, a, b] and
                    // [a, b, b] compare equal.
                    foreach (string resp in thisStringReps)
                    {
                        if (!otherStringReps.Contains(resp))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (this.m_CacheContent == null && other.m_CacheContent != null)
                    {
                        return false;
                    }

                    if (this.m_CacheContent != null && other.m_CacheContent == null)
                    {
                        return false;
                    }

                    if (this.m_CacheContent != null)
                    {
                        if (this.Count != other.Count)
                        {
                            return false;
                        }

                        // With full comparison the whole view is compared, including header rows
                        // and evaluated entries.
                        if (!this.m_CacheContent.IsEqualTo(other.m_CacheContent))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }

            return false;
        }

        // Updates the cache using a newly evaluated ListDefinition (new web page could have been used, criteria might have been changed)
        public void Update(FlexListDefinition flexListDef, IFlexListObject rootObject, bool carryOverCurrentlyUnusedEntries)
        {
            try
            {
                // EvaluateList returns null if evaluation fails; the next call then throws, the
                // exception is logged and the current cache stays unchanged.
                StaticPosNoCache newCache = EvaluateList(flexListDef, rootObject);

                // Empty rows have to go before matching, or they could match or duplicate
                // carried-over entries.
                newCache.RemoveCompletelyEmptyEntries();        // ...removes CRs, can happen on empty cache content

                // Carries over UserDefined entries from current version of the StaticPosNoCache to the new (re-evaluated) version
                if (this.Count > 0)
                {
                    foreach (StaticPosNoCacheEntry currentlyCachedEntry in this)
                    {
                        StaticPosNoCacheEntry foundEntryInNewlyEvaluatedCache;

                        // Matching uses criteria text only, so the first newly evaluated entry
                        // with equal criteria takes over the old entry's flag and position number.
                        if (newCache.TryGetEntry(currentlyCachedEntry, out foundEntryInNewlyEvaluatedCache))
                        {
                            if (currentlyCachedEntry.UserDefined || carryOverCurrentlyUnusedEntries)
                            {
                                // When only unused entries are carried over, this copies a false
                                // flag, so a carried entry is not marked user-defined.
                                foundEntryInNewlyEvaluatedCache.UserDefined = currentlyCachedEntry.UserDefined;

                                // Carries over modified posnos where the newly evaluated entry has none
                                string currentlyCachedPosno = currentlyCachedEntry.PosNo;
                                string newPosno = foundEntryInNewlyEvaluatedCache.PosNo;

                                // A position number that exists in the new result wins; the old
                                // one only fills an empty cell.
                                if (!String.IsNullOrEmpty(currentlyCachedPosno) && String.IsNullOrEmpty(newPosno))
                                {
                                    foundEntryInNewlyEvaluatedCache.PosNo = currentlyCachedPosno;
                                }
                            }
                        }
                        else
                        {
                            // Carries over completely, i.e. this new entry consists only of "old" (pre-evaluation) data
                            if (currentlyCachedEntry.UserDefined || carryOverCurrentlyUnusedEntries)
                            {
                                // Cell accesses and formula columns are cleared so the carried
                                // entry counts as unused and keeps only cache columns.
                                currentlyCachedEntry.ClearCellTags();
                                currentlyCachedEntry.EraseCompleteFormulaPartOfCells();

                                // The entry is appended at the end, which is why the later sort is
                                // needed.
                                newCache.AddEntry(currentlyCachedEntry);
                            }
                        }
                    }
                }

                // Replaces the old cache with the new, updated, evaluated one
                m_CacheContent = newCache.m_CacheContent;

                // Sorts the updated cache (it might have an unsorted state due to added CRs which are not UserDefined)
                Sort(flexListDef.View.Sorting.GetCriteriaFor(0, false));
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
        }

        // Helper function for Update() used to repeat evaluation of a FlexList Webpage
        internal virtual StaticPosNoCache EvaluateList(FlexListDefinition flexListDef, IFlexListObject rootObject)
        {
            if (flexListDef == null) { return null; }

            try
            {
                // Evaluates a flex list using the new flex engine
                FlexListEvaluationParams evalParams = new FlexListEvaluationParams()
                {
                    ListDefinition = flexListDef,
                    RootObject = rootObject
                };

                FlexListResult result = FlexListEvaluator.Evaluate(evalParams);

                FlexListView staticPosNoCacheContent = result.Table;

                StaticPosNoCache staticPosNoCache = new StaticPosNoCache(staticPosNoCacheContent, this.PosNoCriteria, this.MandatoryCriteria, this.OptionalCriteria, this.UserDefined);
            
                return staticPosNoCache;
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }

            return null;
        }

        // Gets cacheEntry from within this cache, which matches what
        internal bool TryGetEntry(StaticPosNoCacheEntry what, out StaticPosNoCacheEntry result)
        {
            result = null;

            try
            {
                if (what == null)
                {
                    return false;
                }

                // An entry with any empty mandatory criterion never matches, so rows without
                // criteria are not merged with each other.
                if (!what.ContainsValidCriteria())
                {
                    return false;   // If no validCriteria were specified, we do not consider "what" to be a valid cacheEntry, even if match might have been found!
                }

                // Returns the first match only; later entries with the same criteria are never
                // found.
                foreach (StaticPosNoCacheEntry cacheEntry in this)
                {
                    if (cacheEntry.Matches(what))
                    {
                        result = cacheEntry;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }

            return false;
        }

        // Removes cacheEntry from cache
        // NOTE: Does not re-write (re-apply) cache to cell, this is left to "caller"!
        public void Remove(StaticPosNoCacheEntry cacheEntry)
        {
            try
            {
                if (m_CacheContent == null)
                {
                    return;
                }

                // Rows from another view are ignored, so removal never hits a row index that
                // belongs to a different table.
                if (!cacheEntry.BelongsTo(m_CacheContent))
                {
                    return;
                }

                int row = cacheEntry.Row;

                m_CacheContent.Rows.RemoveAt(row);
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
        }

        // Removes all entries which are not user-defined and have no valid criteria
        // Use case: cache content is loaded from webpage (and stored as such within the cache) and that webpage contains empty rows, i.e. CR / LFs
        public void RemoveCompletelyEmptyEntries()
        {
            if (m_CacheContent == null)
            {
                return;
            }

            // The scan starts at the position row, leaving header rows untouched.
            int currentRowIndex = m_CacheContent.GetPositionRowIndex();

            if (currentRowIndex == -1)
            {
                return;
            }

            while (currentRowIndex < m_CacheContent.Rows.Count)
            {
                StaticPosNoCacheEntry cacheEntry = StaticPosNoCacheEntry.Create(m_CacheContent, currentRowIndex, this.PosNoCriteria, this.MandatoryCriteria, this.OptionalCriteria, this.UserDefined);

                if (cacheEntry != null)
                {
                    if (!cacheEntry.UserDefined && !cacheEntry.ContainsValidCriteria())
                    {
                        // This removes CRs (always) and potentially also all "unfittabled" cacheEntries (rare...)
                        m_CacheContent.Rows.RemoveAt(currentRowIndex);

                        // Note that NO increment happens here to be correct (the new entry in the same row, must also be checked)
                    }
                    else
                    {
                        // The row index only advances when nothing was removed, because RemoveAt
                        // shifts the next row into this index.
                        currentRowIndex++;
                    }
                }
                else
                {
                    // This can not be; can only happen if the shape is "not readable", i.e. too few columns!!
                    currentRowIndex++;
                }
            }
        }

        // Appends an empty entry to cache and returns it (you can fill in whatever you WANT to - but do it right...)
        public StaticPosNoCacheEntry AppendEmptyEntry()
        {
            if (m_CacheContent == null)
            {
                return null;
            }

            // Appends new cacheEntry and writes default data to cache
            m_CacheContent.Rows.Add();
            int entryRowIndex = m_CacheContent.Rows.Count - 1;
            for (int i = 0; i < m_CacheContent.Columns.Count; i++)
            {
                // Each new cell wraps the row's current main cell as text, so later code finds a
                // FlexListResultCell in every column.
                m_CacheContent.SetCell(entryRowIndex, i, new FlexListResultCell((this.m_CacheContent.GetMainCell(entryRowIndex, i) as TextCell)));
            }


            StaticPosNoCacheEntry cacheEntry = StaticPosNoCacheEntry.Create(m_CacheContent, entryRowIndex, PosNoCriteria, MandatoryCriteria, OptionalCriteria, UserDefined);
            cacheEntry.UserDefined = true;
            return cacheEntry;
        }

        /// <summary>
        /// AppendEmptyEntry under the program's short name.
        /// </summary>
        public StaticPosNoCacheEntry _f6040_()
        {
            return AppendEmptyEntry();
        }

        /// <summary>
        /// CollectCurrentlyLinkedProductIds under the program's short name.
        /// </summary>
        public List<long> _f6041_()
        {
            return CollectCurrentlyLinkedProductIds();
        }

        // Nbr entries contained in the cache (rows below the header rows)
        public int GetNumberOfEntries()
        {
            try
            {
                // A cache without content counts as empty rather than as an error.
                if (m_CacheContent == null) return 0; // because for methods that collect cache data, this is the correct interpretation!

                return (m_CacheContent.Rows.Count - m_CacheContent.GetNumberOfHeaderRows());
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }

            return 0;
        }

        public List<long> CollectCurrentlyLinkedProductIds()
        {
            try
            {
                List<long> returnValue = new List<long>();
                foreach (StaticPosNoCacheEntry cacheEntry in this)
                {
                    // Only entries whose cells have accesses are linked to products; duplicate ids
                    // from several entries are kept.
                    if (cacheEntry.UsesArtsObject == true)
                    {
                        returnValue.AddRange(cacheEntry.GetCellTags());
                    }
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
            return new List<long>(0);
        }

        public override string ToString()
        {
            return String.Format("Number of entries: {0}", this.Count);
        }

        // StaticCache Column Modifiers (used during due criteria config changes)
        internal void InsertColumnAt(int insertionIndex)
        {
            InsertColumnAt(insertionIndex, null);
        }

        internal void InsertColumnAt(int insertionIndex, List<string> preservedColumnContent)
        {
            if (m_CacheContent == null) return;

            try
            {
                // Shifts every column at or behind the index one place right; the stored criteria
                // indexes are not adjusted here.
                m_CacheContent.Columns.Insert(insertionIndex, (IColumnProperties)null);

                if (preservedColumnContent != null)
                {
                    for (int r = 0; r < preservedColumnContent.Count; r++)
                    {
                        // Avoids accessing invalid rows of the *target column*!
                        if (!m_CacheContent.Rows.IsValidIndex(r)) { break; }

                        // Preserved values go in by absolute row index, header rows included.
                        m_CacheContent.GetMainCell(r, insertionIndex).Content = preservedColumnContent[r]; 
                    }
                }
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
        }

        internal void RemoveColumnAt(int columnToRemove)
        {
            RemoveColumnAt(columnToRemove, null);
        }

        internal void RemoveColumnAt(int columnToRemove, List<string> preservedColumnContent)
        {
            if (m_CacheContent == null) return;

            try
            {
                // Removed cells are only collected when the caller wants the content kept.
                Dictionary<Position, CellBase> removedCells = (preservedColumnContent == null) ? null : new Dictionary<Position, CellBase>();
                m_CacheContent.Columns.RemoveAt(columnToRemove, removedCells);

                if (removedCells != null)
                {
                    // The caller's list is replaced; its order is the dictionary's enumeration
                    // order, not necessarily row order.
                    preservedColumnContent.Clear();
                    foreach (KeyValuePair<Position, CellBase> pair in removedCells)
                    {
                        // Cells whose content is not a string are kept as null placeholders, so
                        // each removed cell still takes a slot.
                        preservedColumnContent.Add(pair.Value.Content as string);
                    }
                }
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
        }

        internal void ExchangeCriteria(int criteria1, int criteria2)
        {
            if (m_CacheContent == null) return;

            try
            {
                // The content of the position row is not swapped by the loop below.
                m_CacheContent.ExchangeColumns(criteria1, criteria2);

                // Exclude PositionRow from exchange (by convention it should not contain any relevant data!)
                int positionsRowIndex = m_CacheContent.GetPositionRowIndex();

                for (int row = 0; row < m_CacheContent.Rows.Count; row++)
                {
                    if (row != positionsRowIndex)
                    {
                        // Swaps data in both columns, row by row
                        object tempData = m_CacheContent.GetMainCell(row, criteria2).Content;
                        m_CacheContent.GetMainCell(row, criteria2).Content = m_CacheContent.GetMainCell(row, criteria1).Content;
                        m_CacheContent.GetMainCell(row, criteria1).Content = tempData;
                    }
                }
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
        }

        // Enumerate all StaticPosNoCacheEntries that are contained in the underlying cache (=FlexlistGridcontrol CellContent)
        // Attention: The enumeration STARTS at m_CacheContent.GetPositionRowIndex(), i.e. behind any headerrows this cache may have
        // NOTE: Always make sure that the shape of the StaticPosNoCacheEntries matches this cache - use this.Update() else!!
        public IEnumerator<StaticPosNoCacheEntry> GetEnumerator()
        {
            if (m_CacheContent == null)
            {
                // EmptyEnumerator
                yield break;
            }

            if (m_CacheContent.GetPositionRowIndex() == -1)
            {
                // EmptyEnumerator
                yield break;
            }

            // The position row index is read again here; it yields the same value as long as the
            // view does not change during iteration.
            for (int row = m_CacheContent.GetPositionRowIndex(); row < m_CacheContent.Rows.Count; row++)
            {
                StaticPosNoCacheEntry currentEntry = StaticPosNoCacheEntry.Create(m_CacheContent, row, this.PosNoCriteria, this.MandatoryCriteria, this.OptionalCriteria, this.UserDefined); // may return null in case of invalid cacheentry (row)
                if (currentEntry != null)
                {
                    yield return currentEntry;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator(); // just uses the enumerator semantics above
        }

        // Sorts the content of the underlying flex list grid using the sort criteria specified
        // Does NOT redo any evaluation!
        internal void Sort(FlexListSortCriteriaList flexListSortCriteria)
        {
            try
            {
                // Entries are rows of the current view, so their cells have to be copied into the
                // new view before the reference is replaced.
                if (this.m_CacheContent != null && this.Count > 0)
                {
                    // Put all cacheEntries into a list and sort the list by the sorting criteria
                    List<StaticPosNoCacheEntry> cacheEntriesList = new List<StaticPosNoCacheEntry>(this);
                    
                    // Sort that list by specified sortingCriteria
                    cacheEntriesList.Sort(new StaticPosNoCacheEntriesComparer(flexListSortCriteria));    
                        
                    // Rebuild a new cache using the sorted order and assign it to this StaticPosNoCache
                    FlexListView newCacheContent = new FlexListView(m_CacheContent.Rows.Count, m_CacheContent.Columns.Count);

                    // Copy header rows into newly built view
                    int row;
                    // Header rows are kept in their place; only rows below them are reordered.
                    for (row = 0; row < m_CacheContent.GetNumberOfHeaderRows(); row++)
                    {
                        newCacheContent.Rows[row].CellStyle = this.m_CacheContent.CreateHeaderRowCellStyle();

                        for (int column = 0; column < m_CacheContent.Columns.Count; column++)
                        {
                            // Cells are placed by reference, not cloned, so the old and new views
                            // share cell objects.
                            newCacheContent.SetCell(row, column, m_CacheContent.GetMainCell(row, column));
                        }
                    }

                    // This assumes the position row is the first row after the header rows;
                    // otherwise rows are shifted and some rows may be lost.
                    int writerRow = m_CacheContent.GetNumberOfHeaderRows();
                    for(int readerRow = 0; readerRow < cacheEntriesList.Count; readerRow++)
                    {
                        for(int column = 0; column < m_CacheContent.Columns.Count; column++)
                        {
                            newCacheContent.SetCell(writerRow, column, cacheEntriesList[readerRow].GetCell(column));
                        }

                        writerRow++;
                    }

                    // Overwrite current cache with post-sorting version
                    this.m_CacheContent = newCacheContent;
                }
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }
        }

        internal void AddEntry(StaticPosNoCacheEntry item)
        {
            if (m_CacheContent == null || item == null)
            {
                return;
            }

            m_CacheContent.Rows.Add();
            int entryRowIndex = m_CacheContent.Rows.Count - 1;

            for (int i = 0; i < m_CacheContent.Columns.Count; i++)
            {
                // Cells are placed by reference from the item, and all columns are copied, so the
                // item must have the same shape as this view.
                m_CacheContent.SetCell(entryRowIndex, i, item.GetCell(i));
            }
        }

        internal List<string> CollectStringRepresentationOfUserDefinedAndUnusedEntries()
        {
            try
            {
                if (this.m_CacheContent == null)
                {
                    return new List<string>(0);
                }

                if (this.m_CacheContent.GetPositionRowIndex() == -1)
                {
                    return new List<string>(0);
                }

                List<string> stringReps = new List<string>();
                foreach (StaticPosNoCacheEntry entry in this)
                {
                    // The same rule as used when carrying over entries: user-defined, or not bound
                    // to any product through cell accesses.
                    if (entry.UserDefined || !entry.UsesArtsObject)
                    {
                        string stringRep = entry.GetCellValuesAsString();
                        stringReps.Add(stringRep);
                    }
                }

                return stringReps;
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }

            return new List<string>(0);
        }
    }
}
