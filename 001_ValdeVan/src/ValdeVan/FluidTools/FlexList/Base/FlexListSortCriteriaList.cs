/*
 * Holds the ordered sort criteria for one level, with deep copying, order-sensitive equality and
 * XML persistence as one sort-by child element per criterion. Each public operation catches
 * exceptions and reports them as false.
 */
namespace ValdeVan.FluidTools.FlexList.Base {
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using ValdeVan.Common.Extensions;

	public class FlexListSortCriteriaList : List<FlexListSortCriteria> {
		public FlexListSortCriteriaList() {}
		protected FlexListSortCriteriaList(FlexListSortCriteriaList collection) {
			for (int i = 0; i < collection.Count; ++i) {
				this.Add(collection[i].CreateCopy());
			}
		}
		public FlexListSortCriteriaList CreateCopy() {
			return new FlexListSortCriteriaList(this);
		}

		public bool IsEqualTo(FlexListSortCriteriaList other) {
			try {
				if (other == null) { return false; }
				if (other == this) { return true; }

				if (this.Count != other.Count) { return false; }
				for (int i = 0; i < this.Count; ++i) {
					if (!other[i].IsEqualTo(this[i])) { return false; }
				}
				return true;
			} catch (Exception) {}
			return false;
		}

		/// <summary>
		/// Criteria whose own Save fails are left out, yet the result stays true. It is false only
		/// for a missing node or owner document, or on an exception.
		/// </summary>
		public bool Save(XmlNode listNode) {
			try {
				if (listNode == null || listNode.OwnerDocument == null) { return false; }

				for (int i = 0; i < this.Count; ++i) {
					XmlNode node = listNode.OwnerDocument.CreateElement(XmlTags.SortBy);
					if (this[i].Save(node)) {
						listNode.AppendChild(node);
					}
				}
				return true;
			} catch (Exception) {}
			return false;
		}
		/// <summary>
		/// Found criteria are appended to whatever the list already holds. Each one starts as a
		/// criterion constructed with 0 and is kept only if its Load succeeds.
		/// </summary>
		public bool Load(XmlNode listNode) {
			try {
				if (listNode == null) { return false; }

				XmlNodeList loadedNodes = listNode.SelectNodes(XmlTags.SortBy);
				if (loadedNodes != null && loadedNodes.Count > 0) {
					foreach (XmlNode node in loadedNodes) {
						FlexListSortCriteria loadedCriteria = new FlexListSortCriteria(0);
						if (loadedCriteria.Load(node)) {
							this.Add(loadedCriteria);
						}
					}
				}
				return true;
			} catch (Exception) {}
			return false;
		}

		private static class XmlTags {
			public static string SortBy = "sort-by";
		}
	}
}
