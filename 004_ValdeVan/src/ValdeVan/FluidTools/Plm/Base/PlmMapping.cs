/*
 * Holds one mapping: an ident, a type, an optional file extension and an ordered list of project
 * attributes. LoadFrom builds it from a mapping element and its project-attribute children, SaveTo
 * writes the same shape back, and IsEqualTo compares field by field and entry by entry. Every
 * method catches exceptions and reports failure as null or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Plm.Base
{
	public class PlmMapping
	{
		public string Ident { get; private set; }
		public string Type { get; private set; }

		private string _Extension = null;
		public string Extension {
			// Falls back to ".xml" when nothing was set, including when loading found no ext
			// attribute and set null.
			get => _Extension ?? ".xml";
			set => _Extension = value;
		}

		public List<PlmProjectAttribute> Entries { get; private set; } = new List<PlmProjectAttribute> ();

		private static class XmlTags
		{
			public const string Mapping = "mapping";
			public const string Ident = "ident";
			public const string Type = "type";
			public const string Ext = "ext";
			public const string ProjectAttribute = "project-attribute";
		}

		public PlmMapping (string ident, string type)
		{
			this.Ident = ident;
			this.Type = type;
		}

		public bool IsEqualTo (PlmMapping other)
		{
			try {
				// Equal only when ident, type, stored extension and every entry match; null and
				// exceptions both give false.
				if (other == null) {
					return false;
				}
				if (ReferenceEquals (other, this)) {
					return true;
				}

				if (!string.Equals (this.Ident, other.Ident)) {
					return false;
				}
				if (!string.Equals (this.Type, other.Type)) {
					return false;
				}
				// Compares the stored field, not the property, so an unset extension and an
				// explicit ".xml" count as different.
				if (!string.Equals (this._Extension, other._Extension)) {
					return false;
				}
				if (Entries.Count != other.Entries.Count) {
					return false;
				}
				// Order matters: the same entries in another order are not equal.
				for (int i = 0; i < Entries.Count; i++) {
					if (!Entries [i].IsEqualTo (other.Entries [i])) {
						return false;
					}
				}

				return true;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		public static PlmMapping LoadFrom (XmlNode mappingNode)
		{
			if (mappingNode == null) {
				return null;
			}
			try {
				string ident = mappingNode.GetAttribute (XmlTags.Ident, null);
				string type = mappingNode.GetAttribute (XmlTags.Type, null);
				string ext = mappingNode.GetAttribute (XmlTags.Ext, null);

				PlmMapping mapping = new PlmMapping (ident, type) {
					Extension = ext,
				};

				string xpath = XmlTags.ProjectAttribute;
				foreach (XmlNode attrNode in mappingNode.SelectNodes (xpath)) {
					var entry = PlmProjectAttribute.LoadFrom (attrNode);
					// Children that fail to parse are skipped instead of failing the whole
					// mapping.
					if (entry != null) {
						mapping.Entries.Add (entry);
					}
				}

				return mapping;

			} catch (Exception) {
				// Just fall through
			}
			return null;
		}

		public bool SaveTo (XmlNode node)
		{
			if (node == null || node.OwnerDocument == null) {
				return false;
			}
			try {

				var mappingNode = node.OwnerDocument.CreateElement (XmlTags.Mapping);
				node.AppendChild (mappingNode);
				// Empty values are not written, so a later LoadFrom gets its null default for
				// them.
				if (!string.IsNullOrEmpty (this.Ident)) {
					mappingNode.SetAttribute (XmlTags.Ident, this.Ident);
				}
				if (!string.IsNullOrEmpty (this.Type)) {
					mappingNode.SetAttribute (XmlTags.Type, this.Type);
				}
				if (!string.IsNullOrEmpty (this._Extension)) {
					mappingNode.SetAttribute (XmlTags.Ext, this._Extension);
				}

				foreach (var entry in Entries) {
					// Stops at the first failing entry; the mapping element already appended stays
					// in the document with the entries written so far.
					if (!entry.SaveTo (mappingNode)) {
						return false;
					}
				}
				return true;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		public override string ToString ()
		{
			return string.Format ("'{0}': {1} entries", Ident, Entries.Count);
		}
	}
}
