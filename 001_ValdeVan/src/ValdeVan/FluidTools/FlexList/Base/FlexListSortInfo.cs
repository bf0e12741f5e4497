/*
 * Describes how one column is sorted: its index, its direction, and a FlexListSortOrder comparison
 * method that defaults to Natural. All constructors chain to the index-only one, so Natural holds
 * unless a method is given. Save writes attributes to a supplied node and leaves out the default
 * values. Load reads them back with defaults of 0, false and Natural, so a saved instance loads
 * with equal values.
 */
using System;
using System.Xml;
using ValdeVan.Common.Extensions;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListSortInfo
	{
		private static class XmlTags
		{
			public static string ColumnIndex = "column";
			public static string Descending = "descending";
			public static string SortOrder = "order";
		}

		/// <summary>
		/// Not range-checked here; any int is stored and saved.
		/// </summary>
		public int ColumnIndex { get; set; }
		public bool Descending { get; set; }
		public FlexListSortOrder SortOrder { get; set; }

		public FlexListSortInfo(int columnIndex)
		{
			this.ColumnIndex = columnIndex;
			this.SortOrder = FlexListSortOrder.Natural;
		}

		public FlexListSortInfo(int columnIndex, bool descending)
			: this(columnIndex)
		{
			this.Descending = descending;
		}

		public FlexListSortInfo(int columnIndex, FlexListSortOrder comparisonMethod)
			: this(columnIndex)
		{
			this.SortOrder = comparisonMethod;
		}

		public FlexListSortInfo(int columnIndex, bool descending, FlexListSortOrder comparisonMethod)
			: this(columnIndex, descending)
		{
			this.SortOrder = comparisonMethod;
		}

		/// <summary>
		/// Copies through the full constructor. A null argument throws before any catch applies.
		/// </summary>
		public FlexListSortInfo(FlexListSortInfo other)
			: this(other.ColumnIndex, other.Descending, other.SortOrder)
		{ }

		public FlexListSortInfo CreateCopy()
		{
			return new FlexListSortInfo(this);
		}
		
		public bool IsEqualTo(FlexListSortInfo other)
		{
			try
			{
				if (other == null)
				{
					return false;
				}
				if (other == this)
				{
					return true;
				}
				if (this.ColumnIndex != other.ColumnIndex)
				{
					return false;
				}
				if (this.Descending != other.Descending)
				{
					return false;
				}
				if (this.SortOrder != other.SortOrder)
				{
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{}
			return false;
		}

		/// <summary>
		/// Column 3 sorted ascending with Natural order writes only column="3". The node must
		/// belong to a document, or nothing is written and false is returned.
		/// </summary>
		public bool Save(XmlNode columnInfoNode)
		{
			try
			{
				if (columnInfoNode == null || columnInfoNode.OwnerDocument == null)
				{
					return false;
				}

				columnInfoNode.AddAttribute(XmlTags.ColumnIndex, this.ColumnIndex);
				if (this.Descending)
				{
					columnInfoNode.AddAttribute(XmlTags.Descending, this.Descending);
				}
				if (this.SortOrder != FlexListSortOrder.Natural)
				{
					// The explicit cast to string produces the stored text. Load applies the
					// opposite cast to the text it reads.
					columnInfoNode.AddAttribute(XmlTags.SortOrder, (string) this.SortOrder);
				}
				return true;
			}
			catch (Exception ex)
			{}
			return false;
		}

		/// <summary>
		/// A non-null node overwrites all three values, and missing attributes reset them to their
		/// defaults. A null node returns false and leaves the values unchanged.
		/// </summary>
		public bool Load(XmlNode columnInfoNode)
		{
			try
			{
				if (columnInfoNode != null)
				{
					this.ColumnIndex = columnInfoNode.GetAttributeAsInt(XmlTags.ColumnIndex, 0);
					this.Descending = columnInfoNode.GetAttributeAsBool(XmlTags.Descending, false);
					this.SortOrder = (FlexListSortOrder) columnInfoNode.GetAttributeAsString(XmlTags.SortOrder, (string) FlexListSortOrder.Natural);
					return true;
				}
			}
			catch (Exception ex)
			{}
			return false;
		}
	}
}
