using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.Table.Base;


namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
    // Represents a conceptual item within a StaticPosNoCache
    public class StaticPosNoCacheEntry : CachedTableViewRow
    {
        // Cell positions (columns) do never change after creation of this row; direct reference is OK
        private readonly int m_PosNoIndex;
        /// <summary>
        /// The columns of the mandatory criteria; a row with any of these empty counts as an empty
        /// entry.
        /// </summary>
        private readonly int[] m_MandatoryCriteriaIndexes;          // MandatoryCriteria
        private readonly int[] m_OptionalCriteriaIndexes;           // OptionalCriteria
        private readonly int m_UserDefIndex;

        public string PosNo
        {
            get
            {
                // Empty cells return null as a value
                return GetCellText(m_PosNoIndex) ?? "";
            }
            set
            {
                SetCellText(m_PosNoIndex, value);
            }
        }

        public bool UserDefined
        {
            get
            {
                // Any non-empty text in the flag column counts as true, not only "true".
                return (!String.IsNullOrEmpty(GetCellText(m_UserDefIndex)));
            }
            set
            {
                // Clearing writes an empty string rather than null; both read back as false.
                SetCellText(m_UserDefIndex, value ? ("true") : (""));
            }
        }

        public bool UsesArtsObject
        {
            get
            {
                // Only rows whose cells hold cell accesses are counted as bound to product data.
                if (base.m_Cells == null)
                {
                    return false;
                }

                foreach (CellBase cell in base.m_Cells)
                {
                    FlexListResultCell flResultCell = cell as FlexListResultCell;
                    if (flResultCell != null)
                    {
                        if (flResultCell.FlexListObjectIDs != null && flResultCell.FlexListObjectIDs.Length > 0)
                        {
                            // First celladdress (validation: at least 1 present) contains anchorpoint within shape object,
                            // e.g. HVAC.HVAC.SOLUTIONS
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        // Public interface to be used outside of this assembly
        // Parameter "row" is with reference to currently visible portion of document (header start to "Init"-Row or row of PosNosIndex,
        // in both cases "1" means below that row, "2" and so forth for further down)!
        // UserDefIndex parameter must be specified (i.e. any valid column), as it is an integral part of the cache format...
        public static new StaticPosNoCacheEntry Create(FlexListView flexListView, int row, int posNoIndex, int[] mandatoryCriteriaIndexes, int[] optionalCriteriaIndexes, int userDefIndex)
        {
            // Returns null instead of throwing when the row or any column index lies outside the
            // view, so callers can skip rows that do not fit the layout.
            if (flexListView == null)
            {
                return null;
            }

            if (row < 0 || row >= flexListView.Rows.Count)
            {
                return null;
            }

            if (posNoIndex < 0 || posNoIndex >= flexListView.Columns.Count)
            {
                return null;
            }

            if (mandatoryCriteriaIndexes != null)
            {
                foreach (int mandatoryCriteriaIndexCandidate in mandatoryCriteriaIndexes)
                {
                    if (mandatoryCriteriaIndexCandidate < 0 || mandatoryCriteriaIndexCandidate >= flexListView.Columns.Count)
                    {
                        return null;
                    }
                }
            }

            if (optionalCriteriaIndexes != null)
            {
                foreach (int optionalCriteriaIndexCandidate in optionalCriteriaIndexes)
                {
                    if (optionalCriteriaIndexCandidate < 0 || optionalCriteriaIndexCandidate >= flexListView.Columns.Count)
                    {
                        return null;
                    }
                }
            }

            if (userDefIndex < 0 || userDefIndex >= flexListView.Columns.Count)
            {
                return null;
            }

            return new StaticPosNoCacheEntry(flexListView, row, posNoIndex, mandatoryCriteriaIndexes, optionalCriteriaIndexes, userDefIndex);
        }

        // Ctor is protected because it takes internal class as parameter
        // Although theoretically slightly incorrect, data IS checked a-priory (by more public member) and necessities like reference to cacheData do not justify
        // specialized subclasses here.
        protected StaticPosNoCacheEntry(FlexListView flexListView, int row, int posNoIndex, int[] mandatoryCriteriaIndexes, int[] optionalCriteriaIndexes, int userDefIndex) : base(flexListView, row)
        {
            this.m_PosNoIndex = posNoIndex;
            this.m_MandatoryCriteriaIndexes = mandatoryCriteriaIndexes;
            this.m_OptionalCriteriaIndexes = optionalCriteriaIndexes;
            this.m_UserDefIndex = userDefIndex;
        }

        //Order is always same as in cache!!
        public bool ContainsValidCriteria()
        {
            try
            {
                bool isEmptyEntry = false;

                // Throws if the mandatory array is null; the exception is caught, so that case
                // reports no valid criteria.
                foreach (int currentMandatoryIndex in m_MandatoryCriteriaIndexes)
                {
                    // Empty cells return null as a value
                    if (String.IsNullOrEmpty(GetCellText(currentMandatoryIndex)))
                    {
                        isEmptyEntry = true;
                        break;
                    }
                }

                // We ignore optional criteria because they aren't relevant for the cache
                return !isEmptyEntry;
            }
            catch (Exception ex)
            {
                FLUIDDebug.OutputToDebugWindow(ex);
            }

            return false;
        }

        // true IFF other is an entry for same posno
        // This takes only mandatory + optional criteria into account, i.e. NOT the @USERDEF! entry (which is a huge difference to std . equals(.) on objects!)
        public bool Matches(StaticPosNoCacheEntry other)
        {
            if (other == null)
            {
                return false;
            }

            if (m_MandatoryCriteriaIndexes != null)
            {
                foreach (int mandatoryIndex in m_MandatoryCriteriaIndexes)
                {
                    // Case-insensitive and ordinal; an empty cell (null) only matches another
                    // empty cell.
                    if (!String.Equals(GetCellText(mandatoryIndex), other.GetCellText(mandatoryIndex), StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
            }

            if (m_OptionalCriteriaIndexes != null)
            {
                foreach (int optionalIndex in m_OptionalCriteriaIndexes)
                {
                    if (!String.Equals(GetCellText(optionalIndex), other.GetCellText(optionalIndex), StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }
            }

            // If both index arrays are null, every entry matches.
            return true;    // fallback
        }

        /// <summary>
        /// The entry as the user sees it: the position number followed by the texts of the
        /// criteria columns that are not empty, e.g. "3: 1234-5, Supplier".
        /// </summary>
        public string GetDisplayString()
        {
            List<string> criteria = new List<string>();
            foreach (int[] indexes in new int[][] { m_MandatoryCriteriaIndexes, m_OptionalCriteriaIndexes })
            {
                if (indexes == null)
                {
                    continue;
                }
                foreach (int index in indexes)
                {
                    string text = GetCellText(index);
                    if (!String.IsNullOrEmpty(text))
                    {
                        criteria.Add(text);
                    }
                }
            }
            return PosNo + ": " + String.Join(", ", criteria);
        }

        public override string ToString()
        {
            return base.ToString() + ((this.UserDefined) ? (" UserDef.") : (""));
        }

        // Erases all that is formula but not valuable user-data
        internal void EraseCompleteFormulaPartOfCells()
        {
            // Any column that is not a cache column is cleared, including formula results.
            if (base.m_Cells == null)
            {
                return;
            }

            for (int i = 0; i < base.m_Cells.Count; i++)
            {
                // Only the position number, user-defined flag and criteria columns survive.
                if (!IsColumnThatBelongsToCache(i))
                {
                    SetCellText(i, null);
                }
            }
        }

        // MAC (Mandatory & Optional Columns), UserDef, PosNo
        private bool IsColumnThatBelongsToCache(int column)
        {
            if (base.m_Cells == null)
            {
                return false;
            }

            if (column < 0 || column >= this.m_Cells.Count)
            {
                return false;
            }

            if (column == m_PosNoIndex) { return true; }
            if (column == m_UserDefIndex) { return true; }

            if (m_MandatoryCriteriaIndexes != null)
            {
                foreach (int mandatoryColumn in m_MandatoryCriteriaIndexes)
                {
                    if (column == mandatoryColumn) { return true; }
                }
            }

            if (m_OptionalCriteriaIndexes != null)
            {
                foreach (int optionalColumn in m_OptionalCriteriaIndexes)
                {
                    if (column == optionalColumn) { return true; }
                }
            }

            return false;
        }
    }
}
