/*
 * Keeps sort criteria per nesting level in a dictionary keyed by level index, and saves, loads,
 * copies and compares them. Each level list is written as a level element carrying an index
 * attribute, with its criteria as children, so Load rebuilds the same keys. Lookups can fall back
 * to the nearest lower level that has criteria. Public members catch exceptions and answer false,
 * true or null instead.
 */
namespace ValdeVan.FluidTools.FlexList.Base {
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using ValdeVan.Common.Extensions;

	public class FlexListSorting {
		public IDictionary<int, FlexListSortCriteriaList> Levels {
			get { return m_Levels; }
		}
		/// <summary>
		/// Counts as empty when no level holds any criteria, so levels that exist but have empty or
		/// null lists still give true.
		/// </summary>
		public bool IsEmpty {
			get {
				try {
					if (m_Levels == null) { return true; }
					foreach (KeyValuePair<int, FlexListSortCriteriaList> level in m_Levels) {
						if (level.Value != null && level.Value.Count > 0) { return false; }
					}
				} catch (Exception) {}
				return true;
			}
		}

		public FlexListSorting() {}
		protected FlexListSorting(FlexListSorting copy) {
			foreach (KeyValuePair<int, FlexListSortCriteriaList> level in copy.Levels) {
				this.Levels.Add(level.Key, level.Value.CreateCopy());
			}
		}
		public FlexListSorting CreateCopy() {
			return new FlexListSorting(this);
		}

		/// <summary>
		/// Equal only when both hold the same level keys and each pair of lists matches criterion
		/// by criterion, in order.
		/// </summary>
		public bool IsEqualTo(FlexListSorting other) {
			try {
				if (other == null) { return false; }
				if (other == this) { return true; }

				if (this.Levels.Count != other.Levels.Count) { return false; }
				foreach (KeyValuePair<int, FlexListSortCriteriaList> level in this.Levels) {
					FlexListSortCriteriaList otherLevel;
					if (!other.Levels.TryGetValue(level.Key, out otherLevel) || !level.Value.IsEqualTo(otherLevel)) { return false; }
				}
				return true;
			} catch (Exception) {}
			return false;
		}

		public bool Save(XmlNode sortingNode) {
			try {
				if (sortingNode == null || sortingNode.OwnerDocument == null) { return false; }
				bool result = false;

				foreach (KeyValuePair<int, FlexListSortCriteriaList> level in this.Levels) {
					if (level.Value != null) {
						XmlNode node = sortingNode.OwnerDocument.CreateElement(XmlTags.Level);
						node.AddAttribute(XmlTags.Index, level.Key);
						if (level.Value.Save(node)) {
							sortingNode.AppendChild(node);
							result = true;
						}
					}
				}
				// True only if at least one level element was appended, so saving a sorting with
				// no levels returns false.
				return result;
			} catch (Exception) {}
			return false;
		}

		public bool Load(XmlNode xmlNode) {
			try {
				if (xmlNode == null) { return false; }

				XmlNodeList loadedLevels = xmlNode.SelectNodes(XmlTags.Level);
				if (loadedLevels != null && loadedLevels.Count > 0) {
					foreach (XmlNode loadedLevel in loadedLevels) {
						// The index is read via GetAttributeAsInt with 0 passed as its default
						// argument. A repeated index overwrites the earlier level, and levels
						// already present stay unless replaced.
						int index = loadedLevel.GetAttributeAsInt(XmlTags.Index, 0);
						FlexListSortCriteriaList loadedCriteria = new FlexListSortCriteriaList();
						if (loadedCriteria.Load(loadedLevel)) {
							this.Levels[index] = loadedCriteria;
						}
					}
				}
				return true;
			} catch (Exception) {}
			return false;
		}

		/// <summary>
		/// With the search flag, a missing level falls back one level at a time until a key is
		/// found or the level drops below 0. Example: with keys 0 and 2, asking for 3 returns level
		/// 2 and asking for 1 returns level 0; without the flag both return null.
		/// </summary>
		public FlexListSortCriteriaList GetCriteriaFor(int level, bool searchForParentCriteria = false) {
			try {
				if (level >= 0) {
					if (this.Levels.ContainsKey(level)) {
						return this.Levels[level];
					}
					if (searchForParentCriteria) {
						return GetCriteriaFor(level - 1, true);
					}
				}
			} catch (Exception) {}
			return null;
		}

		private static class XmlTags {
			public static string Sorting = "sorting";
			public static string Level = "level";
			public static string Index = "index";
		}

		private readonly Dictionary<int, FlexListSortCriteriaList> m_Levels = new Dictionary<int, FlexListSortCriteriaList>();
	}
}
