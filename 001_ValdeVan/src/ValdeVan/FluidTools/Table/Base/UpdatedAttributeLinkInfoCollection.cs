/*
 * Collects link updates grouped by object ID, keeping no two equal entries in the same group. Add
 * rejects null entries, entries with an empty old link, and duplicates of an entry already in the
 * group. Lookups work by object ID, returning the stored group list, or by old link text, scanning
 * every group. Enumeration flattens the groups one after another.
 */
using System;
using System.Collections.Generic;

using System.Collections;

namespace ValdeVan.FluidTools.Table.Base
{
    public class UpdatedAttributeLinkInfoCollection : IEnumerable<UpdatedAttributeLinkInfo>
    {
        /// <summary>
        /// Keyed by ObjectID. A group list is created only when its first entry is added, and all
        /// entries in it differ by IsEqualTo.
        /// </summary>
        private Dictionary<long, List<UpdatedAttributeLinkInfo>> m_UpdateInfos =
                    new Dictionary<long, List<UpdatedAttributeLinkInfo>>();


        public bool IsEmpty
        {
            get
            {
                // Counts groups, not entries. A group emptied through a list handed out by
                // GetEntriesFor(long) still counts.
                return this.m_UpdateInfos.Count == 0;
            }
        }

        /// <summary>
        /// Returns true only when the entry was stored. Example: adding ("a", "b", 7) twice stores
        /// it once, while ("a", "c", 7) joins the same group. NewTextualLink may be empty.
        /// </summary>
        public bool Add(UpdatedAttributeLinkInfo updatedAttributeLinkInfo)
        {
            if (updatedAttributeLinkInfo == null)
            {
                return false;
            }

            if (String.IsNullOrEmpty(updatedAttributeLinkInfo.OldTextualLink))
            {
                return false;
            }

            try
            {
                List<UpdatedAttributeLinkInfo> existingInfos;
                if (this.m_UpdateInfos.TryGetValue(updatedAttributeLinkInfo.ObjectID, out existingInfos))
                {
                    //   Don't add updateInfo if there is already one for the same objectID that is
                    // identical.
                    foreach (UpdatedAttributeLinkInfo existingInfo in existingInfos)
                    {
                        if (existingInfo.IsEqualTo(updatedAttributeLinkInfo))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    existingInfos = new List<UpdatedAttributeLinkInfo>();
                    this.m_UpdateInfos[updatedAttributeLinkInfo.ObjectID] = existingInfos;
                }

                //  Here we can be sure that this entry is not in existingInfos because none of
                // the elements is identical.
                existingInfos.Add(updatedAttributeLinkInfo);

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public void Clear()
        {
            try
            {
                this.m_UpdateInfos.Clear();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does a linear scan over every group. Null or empty input gives null, and no matches give
        /// an empty list. The list is new but the entries in it are the stored objects.
        /// </summary>
        public List<UpdatedAttributeLinkInfo> GetEntriesFor(string oldTextualLink)
        {
            try
            {
                if (String.IsNullOrEmpty(oldTextualLink))
                {
                    return null;
                }

                List<UpdatedAttributeLinkInfo> entries = new List<UpdatedAttributeLinkInfo>();
                
                foreach( List<UpdatedAttributeLinkInfo> updateInfos0 in this.m_UpdateInfos.Values)
                {
                    foreach (UpdatedAttributeLinkInfo updateInfo in updateInfos0)
                    {
                        if (String.Equals(oldTextualLink, updateInfo.OldTextualLink,
                              StringComparison.Ordinal))
                        {
                            entries.Add(updateInfo);
                        }
                    }
                }

                return entries;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns the stored group list itself, so changes made by the caller alter the
        /// collection. An unknown ID gives null.
        /// </summary>
        public List<UpdatedAttributeLinkInfo> GetEntriesFor(long ObjectID)
        {
            try
            {
                List<UpdatedAttributeLinkInfo> entries;

                if (this.m_UpdateInfos.TryGetValue(ObjectID, out entries))
                {
                    return entries;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Yields in dictionary order, group by group. Adding or clearing while enumerating makes
        /// the underlying enumerators throw.
        /// </summary>
        public IEnumerator<UpdatedAttributeLinkInfo> GetEnumerator()
        {
            foreach (KeyValuePair<long, List<UpdatedAttributeLinkInfo>> kvp in this.m_UpdateInfos)
            {
                foreach (UpdatedAttributeLinkInfo updatedAttributeLinkInfo in kvp.Value)
                {
                    yield return updatedAttributeLinkInfo;
                }
            }
        }

        /// <summary>
        /// The non-generic enumerator simply delegates to the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
