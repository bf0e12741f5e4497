/*
 * Replaces a table's content with another table's as an undoable step by taking XML snapshots of
 * both when the command is built. Execute loads the new snapshot into the same Table2D and Undo
 * reloads the old one, each first clearing any non-empty selection.
 */
using System;
using System.Xml;

namespace ValdeVan.FluidTools.Table.Base
{
	// this is an undoable command!
	public class ExchangeTableCommand : IUndoableCommand
	{
		// this is an undoable command!
		public static IUndoableCommand Create(Table2D table, Table2D newTable)
		{
			try
			{
				if (table == null)
					return null;
				if (newTable == null)
					return null;

				return new ExchangeTableCommand(table, newTable);
			}
			catch (Exception)
			{ }

			return null;
		}

		private ExchangeTableCommand(Table2D table, Table2D newTable)
		{
			m_Table = table;
			// The snapshot is taken here, before Execute runs, so Undo restores the state the
			// table had when the command was created.
			m_TableDoc = table.CreateXml();
			m_NewTableDoc = newTable.CreateXml();
		}

		public bool Execute()
		{
			try
			{
				if (m_Table.Selection != null)
				{
					if (!m_Table.Selection.IsEmpty)
						m_Table.Selection.Clear();
				}
				return m_Table.Load(m_NewTableDoc.DocumentElement);
			}
			catch (Exception)
			{ }

			return false;
		}

		public void Undo()
		{
			try
			{
				if (m_Table.Selection != null)
				{
					if (!m_Table.Selection.IsEmpty)
						m_Table.Selection.Clear();
				}
				m_Table.Load(m_TableDoc.DocumentElement);
			}
			catch (Exception)
			{ }
		}

		private readonly Table2D m_Table;
		private readonly XmlDocument m_TableDoc;
		private readonly XmlDocument m_NewTableDoc;
	}
}
