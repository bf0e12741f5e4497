/*
 * Describes one attribute link: an attribute name in the project, an XPath into the PLM document,
 * and whether to create the attribute when the project lacks it. It round-trips through a
 * project-attribute element whose name attribute holds the name, whose text holds the XPath, and
 * whose fd-create attribute marks creation.
 */
using System;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.Plm.Base
{
	public class PlmProjectAttribute
	{
		private static class XmlTags
		{
			public const string ProjectAttribute = "project-attribute";
			public const string Name = "name";
			public const string FdCreate = "fd-create";
		}

		public string Name { get; set; }
		public string SourceXPath { get; set; }
		public bool CreateIfMissing { get; set; }

		public PlmProjectAttribute (string name, string sourceXPath, bool createIfMissing)
		{
			this.SourceXPath = sourceXPath;
			this.Name = name;
			this.CreateIfMissing = createIfMissing;
		}

		public PlmProjectAttribute (string name, string sourceXPath)
			: this (name, sourceXPath, false)
		{
		}

		/// <summary>
		/// Copies the three values into a new instance for CreateCopy.
		/// </summary>
		protected PlmProjectAttribute (PlmProjectAttribute entry)
			: this (entry.Name, entry.SourceXPath, entry.CreateIfMissing)
		{
		}

		public PlmProjectAttribute CreateCopy ()
		{
			return new PlmProjectAttribute (this);
		}

		/// <summary>
		/// Equal when name, XPath and create flag all match with ordinal string comparison; null
		/// names on both sides count as equal.
		/// </summary>
		public bool IsEqualTo (PlmProjectAttribute other)
		{
			try {
				if (other == null) {
					return false;
				}
				if (ReferenceEquals (other, this)) {
					return true;
				}

				if (!string.Equals (this.Name, other.Name)) {
					return false;
				}
				if (!string.Equals (this.SourceXPath, other.SourceXPath)) {
					return false;
				}
				if (this.CreateIfMissing != other.CreateIfMissing) {
					return false;
				}
				return true;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		public static PlmProjectAttribute LoadFrom (XmlNode node)
		{
			if (node == null) {
				return null;
			}
			try {
				string name = node.GetAttribute (XmlTags.Name, null);

				// InnerText joins all text beneath the node, so the XPath is the element's whole
				// text content.
				string xpath = node.InnerText;
				// Only presence is checked: any fd-create value, even "false", turns
				// CreateIfMissing on; SaveTo writes "true" only when it is set.
				bool createOnFileDownload = node.GetAttribute (XmlTags.FdCreate, null) != null;
				return new PlmProjectAttribute (name, xpath, createOnFileDownload);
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
				var attrNode = node.OwnerDocument.CreateElement (XmlTags.ProjectAttribute);
				node.AppendChild (attrNode);
				attrNode.SetAttribute (XmlTags.Name, this.Name);
				attrNode.InnerText = this.SourceXPath;
				if (this.CreateIfMissing) {
					attrNode.SetAttribute (XmlTags.FdCreate, "true");
				}
				return true;
			} catch (Exception) {
				// Just fall through
			}
			return false;
		}

		public override string ToString ()
		{
			return string.Format ("'{0}' <=> '{1}'", this.Name, this.SourceXPath);
		}
	}
}
