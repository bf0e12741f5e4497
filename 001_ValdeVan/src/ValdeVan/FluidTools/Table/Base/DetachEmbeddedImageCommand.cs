/*
 * Switches one cell's embedded background image to a file-referenced image as an undoable step,
 * and switches it back on Undo. Create returns null instead of a command when the table is null,
 * the position is invalid, or the main cell has no embedded image. Execute and Undo each re-read
 * the image from the stored position and pass it to the table's image manager.
 */
using System;
using Position = ValdeVan.FluidTools.Table.Base.Position;

namespace ValdeVan.FluidTools.Table.Base
{
	// this is an undoable command!
	public class DetachEmbeddedImageCommand : IUndoableCommand
	{
		// this is an undoable command!
		public static IUndoableCommand Create(Table2D table, Position cellPosition)
		{
			try
			{
				if (table == null)
					return null;
				if (!table.IsValidPosition(cellPosition))
					return null;
				if (table.GetMainCell(cellPosition).BackgroundImage == null)
					return null;
				if (!table.GetMainCell(cellPosition).BackgroundImage.IsEmbedded)
					return null;

				return new DetachEmbeddedImageCommand(table, cellPosition);
			}
			catch (Exception)
			{ }
			return null;
		}
		private DetachEmbeddedImageCommand(Table2D table, Position cellPosition)
		{
			m_Table = table;
			m_CellPosition = cellPosition;
		}

		public bool Execute()
		{
			try
			{
				m_Table.ImageManager.ChangeToFileReferenceImage(m_Table.GetMainCell(m_CellPosition).BackgroundImage);
				return true;
			}
			catch (Exception)
			{ }
			return false;
		}

		public void Undo()
		{
			try
			{
				m_Table.ImageManager.ChangeToEmbeddedImage(m_Table.GetMainCell(m_CellPosition).BackgroundImage);
			}
			catch (Exception)
			{ }
		}

		private readonly Table2D m_Table;
		private readonly Position m_CellPosition;
	}
}
