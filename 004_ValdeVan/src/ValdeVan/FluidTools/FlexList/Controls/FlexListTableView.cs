/*
 * Table view for a flex list that adds header-row handling to the generic table editor. After the
 * base paint, it unions the drawn cells lying above the flex list's position row and draws a
 * labelled bracket to the right of them. Its context-menu overrides show the insert-below and
 * delete-row items only for header rows, and disable column deletion when one column is left. Row
 * inserts and deletes go through the command manager: header rows serve as templates for new rows,
 * and only header rows are deleted. The selection helpers read the first selected cell and fall
 * back to the focused cell.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.Table.Controls;
using TableRow = ValdeVan.FluidTools.Table.Base.IRowProperties;
using CommandBase = ValdeVan.FluidTools.Table.Base.ICommand;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Is the control to show the flexlist.
    /// </summary>
    public class FlexListTableView : TableView
    {
        /// <summary>The first selected cell position (the table's selection lists them in order).</summary>
        private Position FirstSelectedPosition
        {
            // Returns the first position the selection enumerates. With none, it returns the
            // focused cell's position, and with neither, default(Position).
            get
            {
                foreach (Position position in Table.Selection.Positions)
                    return position;
                return Table.Selection.FocusedCell != null ? Table.Selection.FocusedCell.Position : default(Position);
            }
        }

        /// <summary>The table has a selected cell.</summary>
        private bool HasSelectedPosition => Table != null && Table.Selection != null && !Table.Selection.IsEmpty;

        protected override void TableView_Paint(object sender, PaintEventArgs e)
        {
            base.TableView_Paint(sender, e);

            var flexListView = Table as FlexListView;
            if (flexListView != null)
            {
                Dictionary<Position, RectangleF> drawnCells = TableRenderer.DrawnCells;
                if (drawnCells == null)
                    return;

                // Rows before this index count as header rows. For example, with a value of 2, the
                // drawn cells in rows 0 and 1 are joined into one rectangle.
                int rowAreaStartsWithRow = flexListView.GetPositionRowIndex();
                RectangleF headingRowsBounds = new RectangleF();
                foreach (var drawnCell in drawnCells)
                {
                    if (drawnCell.Key.Row < rowAreaStartsWithRow)
                    {
                        // An empty rectangle can't seed Union, since it would stretch the result
                        // to the origin, so the first header cell is taken as it is.
                        if (headingRowsBounds.IsEmpty)
                        {
                            headingRowsBounds = drawnCell.Value;
                        }
                        else
                        {
                            headingRowsBounds = RectangleF.Union(headingRowsBounds, drawnCell.Value);
                        }
                    }
                }

                // A bracket is drawn only when some header cell was drawn in this paint.
                if (!headingRowsBounds.IsEmpty)
                    DrawRowAreaInfo(e, headingRowsBounds, GalriVia.SharedResources.TransProg("~HeaderRows"));
            }
        }

        /// <summary>
        /// Draws a bracket just right of tableRowRect and the caption beside it, vertically centred
        /// on the header area.
        /// </summary>
        private void DrawRowAreaInfo(PaintEventArgs e, RectangleF tableRowRect, string info)
        {
            RectangleF clipRect;

            Point tableAreaRenderOffset = TableRenderer.TableRenderOffset;
            // Only X gets the table render offset; Y is used as the renderer reported it.
            float roundedX = tableRowRect.Right + tableAreaRenderOffset.X;
            float roundedY = tableRowRect.Top;
            // The width runs to the clip rectangle's width minus the header's right edge; for
            // example, clip width 800 and right edge 500 leave 300 pixels.
            clipRect = new RectangleF(roundedX, roundedY, e.ClipRectangle.Width - tableRowRect.Right, tableRowRect.Height);

            var padding = 10;

            // The three lines form a bracket 10 pixels wide: top and bottom ticks, and a vertical
            // stroke 5 pixels in.
            e.Graphics.DrawLine(Pens.Black, clipRect.Left, clipRect.Top, clipRect.Left + padding, clipRect.Top);
            e.Graphics.DrawLine(Pens.Black, clipRect.Left + padding / 2, clipRect.Top, clipRect.Left + padding / 2, clipRect.Bottom);
            e.Graphics.DrawLine(Pens.Black, clipRect.Left, clipRect.Bottom, clipRect.Left + padding, clipRect.Bottom);

            StringFormat format = new StringFormat() { LineAlignment = StringAlignment.Center };
            RectangleF textRect = clipRect;
            // The caption starts 10 pixels right of the bracket's left edge.
            textRect.Offset(padding, 0);
            e.Graphics.DrawString(info, Font, Brushes.Black, textRect, format);

        }

        /// <summary>
        /// The insert-below and delete-row items show only when the first selected row is a header
        /// row. Column deletion is disabled when one column is left, so the menu can't remove the
        /// last column.
        /// </summary>
        protected override void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            base.ContextMenuStrip_Opening(sender, e);

            if (Table == null || Table.Selection == null || Table.Selection.IsEmpty || !HasSelectedPosition)
            {
                return;
            }

            try
            {
                var flexListView = Table as FlexListView;
                if (flexListView != null)
                {
                    int selectedRow = FirstSelectedPosition.Row;

                    if (flexListView.IsHeaderRow(selectedRow))
                    {
                        contextMenuItemInsertRowBelow.Visible = true;
                        contextMenuItemDeleteRow.Visible = true;
                    }
                    else
                    {
                        contextMenuItemInsertRowBelow.Visible = false;
                        contextMenuItemDeleteRow.Visible = false;
                    }

                    if (flexListView.Columns.Count == 1)
                    {
                        contextMenuItemDeleteColumn.Enabled = false;
                    }
                    else
                    {
                        contextMenuItemDeleteColumn.Enabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Inserts at the selected row's index and chooses the template row passed to the command.
        /// It takes the selected row if that is a header row, else the row above if that is one,
        /// else a copy of the selected row given the default header style. For a table that is not
        /// a flex list, the template stays null.
        /// </summary>
        protected override void contextMenuItemInsertRowAbove_Click(object sender, EventArgs e)
        {
            try
            {
                if (Table == null || Table.Selection.IsEmpty)
                {
                    return;
                }

                int rowIndex = FirstSelectedPosition.Row;

                if (CommandManager == null)
                {
                    return;
                }

                TableRow tableRow = null;
                var flexListView = Table as FlexListView;

                if (flexListView != null)
                {
                    if (flexListView.IsHeaderRow(rowIndex) == true)
                    {
                        tableRow = flexListView.Rows[rowIndex];
                    }
                    else if (flexListView.IsHeaderRow(rowIndex - 1) == true)
                    {
                        tableRow = flexListView.Rows[rowIndex - 1];
                    }
                    else
                    {
                        tableRow = flexListView.Rows[rowIndex].CreateCopy();
                        tableRow.CellStyle = flexListView.CreateDefaultHeaderStyle();
                    }
                }

                CommandManager.ExecuteCommand(InsertRowCommand.Create(Table, rowIndex, tableRow));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Inserts after the selected row. Only a header row is passed on as the template;
        /// otherwise null is passed.
        /// </summary>
        protected override void contextMenuItemInsertRowBelow_Click(object sender, EventArgs e)
        {
            try
            {
                if (Table == null || Table.Selection.IsEmpty)
                {
                    return;
                }

                int rowIndex = FirstSelectedPosition.Row;

                if (CommandManager == null)
                {
                    return;
                }

                TableRow tableRow = null;
                var flexListView = Table as FlexListView;
                if (flexListView != null)
                {
                    if (flexListView.IsHeaderRow(rowIndex) == true)
                    {
                        tableRow = flexListView.Rows[rowIndex];
                    }
                }

                CommandManager.ExecuteCommand(InsertRowCommand.Create(Table, rowIndex + 1, tableRow));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes only the selected rows that are header rows and leaves other selected rows in
        /// place. Commands are collected from the last list entry to the first and run as one macro
        /// command; when no selected row is a header row, nothing is executed.
        /// </summary>
        protected override void contextMenuItemDeleteRow_Click(object sender, EventArgs e)
        {
            try
            {
                if (Table == null || Table.Selection.IsEmpty)
                {
                    return;
                }

                if (CommandManager == null)
                {
                    return;
                }

                List<int> selectedRows = Table.Selection.GetSelectedRows();
                if (selectedRows == null || selectedRows.Count == 0)
                {
                    return;
                }

                var commands = new List<CommandBase>();
                var flexListView = Table as FlexListView;
                if (flexListView != null)
                {
                    for (int index = selectedRows.Count - 1; index >= 0; index--)
                    {
                        if (flexListView.IsHeaderRow(selectedRows[index]) == true)
                        {
                            var deleteRowCommand = DeleteRowCommand.Create(Table, selectedRows[index]);
                            if (deleteRowCommand != null)
                            {
                                commands.Add(deleteRowCommand);
                            }
                        }
                    }
                }

                if (commands.Count > 0)
                {
                    CommandManager.ExecuteCommand(MacroCommand.Create(commands.ToArray()));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
