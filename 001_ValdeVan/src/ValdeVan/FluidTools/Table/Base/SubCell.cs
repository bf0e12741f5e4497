/*
 * SubCell is a cell tied to a parent cell, taking its owner table from that parent when one is
 * given. Copies share the same Parent reference. Equality requires the other cell to be a SubCell
 * and then defers to the base comparison without comparing parents. Its content is neither written
 * to nor read from XML, and saving always reports success.
 */
using System;
using System.Xml;

namespace ValdeVan.FluidTools.Table.Base
{
	public class SubCell : CellBase
	{
		public CellBase Parent { get; private set; }

		#region Constructor
		/// <summary>
		/// With a null parent both Parent and OwnerTable are left unset.
		/// </summary>
		public SubCell(CellBase parentCell)
		{
			if (parentCell != null)
			{
				this.Parent = parentCell;
				OwnerTable = parentCell.OwnerTable;
			}
		}

		protected SubCell(SubCell cell)
			:base(cell)
		{
			this.Parent = cell.Parent;
		}
		#endregion

		public override CellBase CreateCopy()
		{
			return new SubCell(this);
		}

		/// <summary>
		/// Returns the Content property as it stands.
		/// </summary>
		public override object CopyContent()
		{
			return Content;
		}

		#region Clone/Copy
		public override bool IsEqualTo(CellBase other, bool checkPosition = true)
		{
			try
			{
				SubCell subCell = other as SubCell;

				if (subCell == null)
				{
					return false;
				}
				else if (subCell == this)
				{
					return true;
				}

				return base.IsEqualTo(subCell, checkPosition);
			}
			catch (Exception)
			{
			}

			return false;
		}
		#endregion

		#region Save/Load
		protected override bool AppendContent(XmlNode cellNode, bool exportInternalLinkReferences)
		{
			return true;
		}

		protected override void LoadContent(XmlNode cellNode)
		{
		}
		#endregion

		/// <summary>
		/// Dispatches to the visitor overload for SubCell.
		/// </summary>
		public override void Accept(ITableVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
