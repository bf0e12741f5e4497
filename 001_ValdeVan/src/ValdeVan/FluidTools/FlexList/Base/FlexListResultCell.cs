/*
 * A table text cell that also records the IDs of the objects it came from and an optional
 * ContentInfo string. When written to XML, it lets the TextCell base write its content, then adds
 * the IDs and ContentInfo as attributes on the text child element. Copying and equality extend the
 * base with these two fields.
 */
using System;
using System.Xml;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListResultCell : TextCell
	{
		private long[] m_FlexListObjectIDs;
		public long[] FlexListObjectIDs
		{
			// Reading the property turns a null field into an empty array, so readers never get
			// null. The field stays null until then, which is why AppendContent tests the field
			// directly.
			get { return m_FlexListObjectIDs ?? (m_FlexListObjectIDs = new long[0]); }
			set { m_FlexListObjectIDs = value; }
		}
		public string ContentInfo { get; set; }

		public FlexListResultCell(TextCell template) : base(template)
		{
		}

		/// <summary>
		/// IDs are copied element by element, so the copy and the original never share one array.
		/// </summary>
		protected FlexListResultCell(FlexListResultCell copy) : base(copy)
		{
			if (copy.m_FlexListObjectIDs != null)
			{
				m_FlexListObjectIDs = new long[copy.m_FlexListObjectIDs.Length];
				for (int i = 0; i < m_FlexListObjectIDs.Length; i++)
				{
					m_FlexListObjectIDs[i] = copy.m_FlexListObjectIDs[i];
				}
			}
			ContentInfo = copy.ContentInfo;
		}

		public override CellBase CreateCopy()
		{
			return new FlexListResultCell(this);
		}

		/// <summary>
		/// The base writes first. If the base fails, no attributes are added and false is returned.
		/// </summary>
		protected override bool AppendContent(XmlNode parent, bool exportInternalLinkReferences)
		{
			try
			{
				if (!base.AppendContent(parent, exportInternalLinkReferences))
				{
					return false;
				}

				// ContentInfo is written only when there is at least one ID.
				if (m_FlexListObjectIDs != null && m_FlexListObjectIDs.Length > 0)
				{
					// Looks for the text child under parent. If it is missing, nothing is added,
					// but the call still returns true.
					XmlNode textNode = parent.SelectSingleNode(TextCell.XmlTags.text);
					if (textNode != null)
					{
						// Each ID gets an "O" prefix and IDs are separated by ";". IDs {12, 7}
						// give "O12;O7", and {5} gives "O5".
						string flexListIDString = "O" + string.Join(";O", Array.ConvertAll(m_FlexListObjectIDs, item => item.ToString()));
						textNode.AddAttribute(FlexListResultCell.XmlTags.FlexListObjectIDs, flexListIDString);
						if (!string.IsNullOrEmpty(ContentInfo))
						{
							textNode.AddAttribute(FlexListResultCell.XmlTags.ContentInfo, this.ContentInfo);
						}

					}
				}



				return true;
			}
			catch (Exception ex)
			{}
			return false;
		}

		/// <summary>
		/// IDs must match in count and order, then ContentInfo must match ordinally, and then the
		/// TextCell comparison runs with the same checkPosition. A null ID field compares as empty.
		/// </summary>
		public override bool IsEqualTo(CellBase other, bool checkPosition = true)
		{
			try
			{
				FlexListResultCell otherFlexListResultCell = other as FlexListResultCell;
				if (otherFlexListResultCell == null)
				{
					return false;
				}
				if (otherFlexListResultCell == this)
				{
					return true;
				}
				if (this.FlexListObjectIDs.Length != otherFlexListResultCell.FlexListObjectIDs.Length)
				{
					return false;
				}
				for (int i = 0; i < this.FlexListObjectIDs.Length; i++)
				{
					if (this.FlexListObjectIDs[i] != otherFlexListResultCell.FlexListObjectIDs[i])
					{
						return false;
					}
				}

				if (!String.Equals(this.ContentInfo, otherFlexListResultCell.ContentInfo, StringComparison.Ordinal))
				{
					return false;
				}
				return base.IsEqualTo(otherFlexListResultCell, checkPosition);
			}
			catch (Exception ex)
			{}
			return false;
		}

		private static class XmlTags
		{
			public static string FlexListObjectIDs = "object-ids";
			public static string ContentInfo = "content-info";
		}
	}
}
