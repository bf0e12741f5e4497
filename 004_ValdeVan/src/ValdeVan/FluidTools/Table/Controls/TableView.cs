using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.Common;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.Table.Controls
{
    /// <summary>
    /// The table editing control: shows a Table2D drawn by a TableBitmapRenderer, selects cells with the mouse and the
    /// keyboard, edits a cell's text in place and runs every change as a command of its CommandManager (undo/redo).
    /// </summary>
    public class TableView : UserControl
    {
        public delegate void FocusCellChangedHandler();

        /// <summary>
        /// Raised when another cell of the shown table gets the focus.
        /// </summary>
        public event FocusCellChangedHandler FocusCellChanged;

        /// <summary>
        /// Raised before the table is drawn anew, so the owner can refresh the translator.
        /// </summary>
        public event EventHandler BeforeUpdateTableBitmap;

        public event EventHandler ZoomFactorChanged;

        private Table2D m_Table;
        private ICommandManager m_CommandManager;
        private TableBitmapRenderer m_Renderer = new TableBitmapRenderer();
        private Bitmap m_TableBitmap;
        private bool m_TableBitmapValid;
        private double m_ZoomFactor = 1d;
        private Selection m_WatchedSelection;
        private Position m_SelectionAnchor;
        private TextBox m_EditBox;
        private Position m_EditPosition;

        protected ContextMenuStrip contextMenu;
        protected ToolStripMenuItem contextMenuItemInsertRowAbove;
        protected ToolStripMenuItem contextMenuItemInsertRowBelow;
        protected ToolStripMenuItem contextMenuItemInsertColumnLeft;
        protected ToolStripMenuItem contextMenuItemInsertColumnRight;
        protected ToolStripMenuItem contextMenuItemDeleteRow;
        protected ToolStripMenuItem contextMenuItemDeleteColumn;

        public TableView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
            Editable = true;
            ShowGridLines = true;
            GridColor = Color.LightGray;
            MinimumZoomFactor = 0.1d;
            MaximumZoomFactor = 10d;
            ZoomKey = Keys.Control;
            CursorRow = -1;
            CommandManager = new CommandManager();
            CreateContextMenu();
            Paint += TableView_Paint;
        }

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Table2D Table
        {
            get { return m_Table; }
        }

        /// <summary>
        /// Runs the edits of the view; each executed command redraws the table.
        /// </summary>
        public ICommandManager CommandManager
        {
            get { return m_CommandManager; }
            set
            {
                if (m_CommandManager != null)
                    m_CommandManager.CommandExecuted -= CommandManager_CommandExecuted;
                m_CommandManager = value;
                if (m_CommandManager != null)
                    m_CommandManager.CommandExecuted += CommandManager_CommandExecuted;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TableBitmapRenderer TableRenderer
        {
            get { return m_Renderer; }
            set
            {
                if (value == null || value == m_Renderer)
                    return;
                value.Translator = m_Renderer.Translator;
                value.ReferenceResolver = m_Renderer.ReferenceResolver;
                value.FontSizeFactor = m_Renderer.FontSizeFactor;
                value.AdditionalLineSpaceFactor = m_Renderer.AdditionalLineSpaceFactor;
                value.AdditionalCellSpaceFactor = m_Renderer.AdditionalCellSpaceFactor;
                value.GridColor = m_Renderer.GridColor;
                value.DrawGrid = m_Renderer.DrawGrid;
                m_Renderer.Dispose();
                m_Renderer = value;
                InvalidateTable();
            }
        }

        /// <summary>
        /// The cell that has the focus, or null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CellBase FocusedCell
        {
            get { return m_Table?.Selection?.FocusedCell; }
        }

        public IContentTranslator Translator
        {
            get { return m_Renderer.Translator; }
            set { m_Renderer.Translator = value; InvalidateTable(); }
        }

        public IReferencesResolver ReferencesResolver
        {
            get { return m_Renderer.ReferenceResolver; }
            set { m_Renderer.ReferenceResolver = value; InvalidateTable(); }
        }

        public double ZoomFactor
        {
            get { return m_ZoomFactor; }
            set
            {
                double zoom = Math.Max(MinimumZoomFactor, Math.Min(MaximumZoomFactor, value));
                if (zoom <= 0 || Math.Abs(zoom - m_ZoomFactor) < 1e-9)
                    return;
                m_ZoomFactor = zoom;
                InvalidateTable();
                ZoomFactorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public double MinimumZoomFactor { get; set; }

        public double MaximumZoomFactor { get; set; }

        /// <summary>
        /// The modifier key that makes the mouse wheel zoom.
        /// </summary>
        public Keys ZoomKey { get; set; }

        public double FontSizeFactor
        {
            get { return m_Renderer.FontSizeFactor; }
            set { m_Renderer.FontSizeFactor = value; InvalidateTable(); }
        }

        public double AdditionalLineSpaceFactor
        {
            get { return m_Renderer.AdditionalLineSpaceFactor; }
            set { m_Renderer.AdditionalLineSpaceFactor = value; InvalidateTable(); }
        }

        public double AdditionalCellSpaceFactor
        {
            get { return m_Renderer.AdditionalCellSpaceFactor; }
            set { m_Renderer.AdditionalCellSpaceFactor = value; InvalidateTable(); }
        }

        public Color GridColor
        {
            get { return m_Renderer.GridColor; }
            set { m_Renderer.GridColor = value; InvalidateTable(); }
        }

        public bool ShowGridLines
        {
            get { return m_Renderer.DrawGrid; }
            set { m_Renderer.DrawGrid = value; InvalidateTable(); }
        }

        public bool GridLinesShown { get { return ShowGridLines; } set { ShowGridLines = value; } }

        /// <summary>
        /// Whether the user may select and change cells; a view that is not editable only shows the table.
        /// </summary>
        public bool Editable { get; set; }

        public bool AllowEditing { get { return Editable; } set { Editable = value; } }

        /// <summary>
        /// A preview shows no selection.
        /// </summary>
        public bool IsPreview { get; set; }

        /// <summary>
        /// Distance of the table from the left and top edge of the control.
        /// </summary>
        public int MarginLeft { get; set; }

        public int MarginTop { get; set; }

        public int TableLeft { get { return MarginLeft; } set { MarginLeft = value; } }

        public int TableTop { get { return MarginTop; } set { MarginTop = value; } }

        public int OffsetX { get { return MarginLeft; } set { MarginLeft = value; } }

        public int OffsetY { get { return MarginTop; } set { MarginTop = value; } }

        /// <summary>
        /// The row that SelectRows selects; -1 for none.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CursorRow { get; set; }

        #endregion

        #region Table

        /// <summary>
        /// Shows the table. Unless suppressCommandExecutedEvent, a table already shown takes over the new one's content
        /// through an undoable command.
        /// </summary>
        public void SetTable(Table2D table, bool suppressCommandExecutedEvent)
        {
            EndEdit(false);
            if (!suppressCommandExecutedEvent && m_Table != null && table != null && m_CommandManager != null)
            {
                m_CommandManager.ExecuteCommand(ExchangeTableCommand.Create(m_Table, table));
                WatchSelection();
                return;
            }
            m_Table = table;
            WatchSelection();
            InvalidateTable();
        }

        public void LoadTable(Table2D table, bool suppressCommandExecutedEvent)
        {
            SetTable(table, suppressCommandExecutedEvent);
        }

        public void UpdateTable(Table2D table, bool suppressCommandExecutedEvent)
        {
            SetTable(table, suppressCommandExecutedEvent);
        }

        /// <summary>
        /// Selects the CursorRow (clearing the selection first if asked).
        /// </summary>
        public void SelectRows(bool clearSelection)
        {
            if (m_Table == null)
                return;
            if (clearSelection)
                m_Table.Selection.Clear();
            if (CursorRow >= 0 && CursorRow < m_Table.Rows.Count && m_Table.Columns.Count > 0)
                m_Table.Selection.SelectRange(CursorRow, 0, CursorRow, m_Table.Columns.Count - 1, !clearSelection);
            InvalidateTable();
        }

        #endregion

        #region Edits

        public void ChangeCellContent(Position position, string content)
        {
            ChangeCellContent(position, content, false, null);
        }

        /// <summary>
        /// Sets the text of the cell; asLink makes it an attribute link (with the given link references).
        /// </summary>
        public void ChangeCellContent(Position position, string content, bool asLink, long[] linkReferences)
        {
            if (m_Table == null || !m_Table.IsValidPosition(position))
                return;
            CellBase cell = m_Table.GetMainCell(position);
            var commands = new List<ICommand>();
            commands.Add(ChangeContentCommand.Create(m_Table, cell.Position, content));
            if (cell.IsLink != asLink)
                commands.Add(SwitchIsLinkCommand.Create(m_Table, cell.Position));
            if (linkReferences != null)
                commands.Add(ChangeLinkReferencesCommand.Create(m_Table, cell.Position, linkReferences));
            ExecuteCommands(commands);
        }

        public void RemoveBackgroundImageAndChangeCellContent(Position position, string content)
        {
            if (m_Table == null || !m_Table.IsValidPosition(position))
                return;
            ExecuteCommands(new List<ICommand> { DeleteBackgroundImageCommand.Create(m_Table, position), ChangeContentCommand.Create(m_Table, position, content) });
        }

        /// <summary>
        /// Sets the background image of the cell from a file; embedded, the picture is kept in the table itself.
        /// </summary>
        public void SetBackgroundImage(Position position, string imageFileName, bool embed)
        {
            ExecuteCommand(embed ? SetAndEmbedBackgroundImageCommand.Create(m_Table, position, imageFileName) : SetBackgroundImageCommand.Create(m_Table, position, imageFileName));
        }

        public void EmbedBackgroundImage(Position position)
        {
            ExecuteCommand(EmbedBackgroundImageCommand.Create(m_Table, position));
        }

        public void DetachEmbeddedBackgroundImage(Position position)
        {
            ExecuteCommand(DetachEmbeddedImageCommand.Create(m_Table, position));
        }

        public void SwitchCellAttributeLinkState(Position position)
        {
            ExecuteCommand(SwitchIsLinkCommand.Create(m_Table, position));
        }

        private void ExecuteCommands(List<ICommand> commands)
        {
            commands.RemoveAll(c => c == null);
            if (commands.Count == 1)
                ExecuteCommand(commands[0]);
            else if (commands.Count > 1)
                ExecuteCommand(MacroCommand.Create(commands.ToArray()));
        }

        private void ExecuteCommand(ICommand command)
        {
            if (command == null || m_Table == null)
                return;
            if (m_CommandManager != null)
                m_CommandManager.ExecuteCommand(command);
            else
                command.Execute();
            InvalidateTable();
        }

        private void CommandManager_CommandExecuted(object sender, EventArgs e)
        {
            WatchSelection();
            InvalidateTable();
        }

        #endregion

        #region Zoom

        /// <summary>
        /// Zooms so that the whole table fits into the visible area.
        /// </summary>
        public void FitToWindow()
        {
            if (m_Table == null)
                return;
            UpdateTableBitmap();
            Size size = m_Renderer.VirtualBitmapSize;
            if (size.Width <= 0 || size.Height <= 0)
                return;
            double width = ClientSize.Width - 2 * MarginLeft, height = ClientSize.Height - 2 * MarginTop;
            if (width <= 0 || height <= 0)
                return;
            ZoomFactor = m_ZoomFactor * Math.Min(width / size.Width, height / size.Height);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (ZoomKey != Keys.None && ModifierKeys == ZoomKey)
            {
                ZoomFactor = m_ZoomFactor * (e.Delta > 0 ? 1.1d : 1d / 1.1d);
                return;
            }
            base.OnMouseWheel(e);
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Draws the table anew on the next paint.
        /// </summary>
        public void InvalidateTable()
        {
            m_TableBitmapValid = false;
            Invalidate();
        }

        private void UpdateTableBitmap()
        {
            if (m_TableBitmapValid)
                return;
            BeforeUpdateTableBitmap?.Invoke(this, EventArgs.Empty);
            m_TableBitmap?.Dispose();
            m_TableBitmap = null;
            if (m_Table != null)
            {
                m_Renderer.ZoomFactor = m_ZoomFactor;
                m_Renderer.DrawSelection = !IsPreview;
                m_Renderer.BackgroundColor = BackColor;
                m_Renderer.TopLeftMargin = new Point(0, 0);
                m_Renderer.BottomRightMargin = new Point(0, 0);
                m_Table.Accept(m_Renderer);
                m_TableBitmap = m_Renderer.Bitmap;
                if (m_TableBitmap != null)
                    AutoScrollMinSize = new Size(m_TableBitmap.Width + 2 * MarginLeft, m_TableBitmap.Height + 2 * MarginTop);
            }
            m_TableBitmapValid = true;
        }

        protected virtual void TableView_Paint(object sender, PaintEventArgs e)
        {
            UpdateTableBitmap();
            m_Renderer.TableRenderOffset = new Point(MarginLeft + AutoScrollPosition.X, MarginTop + AutoScrollPosition.Y);
            if (m_TableBitmap != null)
                e.Graphics.DrawImageUnscaled(m_TableBitmap, m_Renderer.TableRenderOffset);
        }

        /// <summary>
        /// The main cell under a point of the control, as drawn last.
        /// </summary>
        public bool GetCellPositionAt(Point point, out Position position)
        {
            position = default;
            var cells = m_Renderer.DrawnCells;
            if (cells == null)
                return false;
            PointF p = new PointF(point.X - m_Renderer.TableRenderOffset.X, point.Y - m_Renderer.TableRenderOffset.Y);
            foreach (var cell in cells)
            {
                if (cell.Value.Contains(p))
                {
                    position = cell.Key;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Selection and keyboard

        private void WatchSelection()
        {
            Selection selection = m_Table?.Selection;
            if (selection == m_WatchedSelection)
                return;
            if (m_WatchedSelection != null)
                m_WatchedSelection.FocusCellChanged -= Selection_FocusCellChanged;
            m_WatchedSelection = selection;
            if (m_WatchedSelection != null)
                m_WatchedSelection.FocusCellChanged += Selection_FocusCellChanged;
        }

        private void Selection_FocusCellChanged(object sender, EventArgs e)
        {
            FocusCellChanged?.Invoke();
        }

        /// <summary>
        /// Focuses the cell; with extend, the selection reaches from the last anchor to it, with add it is added to the
        /// selection.
        /// </summary>
        public void SelectCell(Position position, bool extend, bool add)
        {
            if (m_Table == null || !m_Table.IsValidPosition(position))
                return;
            if (extend && m_Table.IsValidPosition(m_SelectionAnchor) && !m_Table.Selection.IsEmpty)
                m_Table.Selection.ReplaceLastSelectedRange(m_SelectionAnchor, position);
            else
            {
                m_Table.Selection.SelectCell(position, add);
                m_SelectionAnchor = position;
            }
            m_Table.Selection.RaiseSelectionChanged();
            InvalidateTable();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            EndEdit(true);
            if (!Editable || m_Table == null || IsPreview)
                return;
            Position position;
            if (!GetCellPositionAt(e.Location, out position))
                return;
            if (e.Button == MouseButtons.Right && System.Linq.Enumerable.Contains(m_Table.Selection.Positions, position))
                return;
            SelectCell(position, (ModifierKeys & Keys.Shift) == Keys.Shift, (ModifierKeys & Keys.Control) == Keys.Control);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Editable && FocusedCell != null)
                BeginEdit(null);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!Editable || m_Table == null || e.Handled)
                return;
            CellBase focused = FocusedCell;
            if (e.Control && e.KeyCode == Keys.Z)
            {
                if (m_CommandManager != null && m_CommandManager.CanUndo()) { m_CommandManager.Undo(); InvalidateTable(); }
            }
            else if (e.Control && e.KeyCode == Keys.Y)
            {
                if (m_CommandManager != null && m_CommandManager.CanRedo()) { m_CommandManager.Redo(); InvalidateTable(); }
            }
            else if (e.KeyCode == Keys.Delete)
                ExecuteCommand(DeleteContentCommand.Create(m_Table));
            else if (e.KeyCode == Keys.F2 && focused != null)
                BeginEdit(null);
            else if (focused != null && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                Position p = focused.Position;
                Position next = e.KeyCode == Keys.Left ? p.Offset(0, -1) : e.KeyCode == Keys.Right ? p.Offset(0, focused.ColSpan)
                    : e.KeyCode == Keys.Up ? p.Offset(-1, 0) : p.Offset(focused.RowSpan, 0);
                if (m_Table.IsValidPosition(next))
                    SelectCell(m_Table.GetMainCell(next).Position, e.Shift, false);
            }
            else
                return;
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (Editable && !e.Handled && !char.IsControl(e.KeyChar) && FocusedCell != null)
            {
                BeginEdit(e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        #endregion

        #region In-place editing

        /// <summary>
        /// Opens the text box over the focused cell, with the given text (null: the cell's text).
        /// </summary>
        public void BeginEdit(string text)
        {
            CellBase cell = FocusedCell;
            if (!Editable || cell == null)
                return;
            EndEdit(true);
            RectangleF rect;
            if (m_Renderer.DrawnCells == null || !m_Renderer.DrawnCells.TryGetValue(cell.Position, out rect))
                rect = new RectangleF(0, 0, 100, 20);
            rect.Offset(m_Renderer.TableRenderOffset);
            m_EditPosition = cell.Position;
            m_EditBox = new TextBox { Multiline = true, BorderStyle = BorderStyle.FixedSingle, Bounds = Rectangle.Round(rect) };
            m_EditBox.Text = text ?? (cell.Content as string ?? string.Empty);
            m_EditBox.SelectionStart = m_EditBox.Text.Length;
            m_EditBox.KeyDown += EditBox_KeyDown;
            m_EditBox.Leave += (s, e) => EndEdit(true);
            Controls.Add(m_EditBox);
            m_EditBox.Focus();
        }

        /// <summary>
        /// Closes the text box; with commit, its text becomes the cell's content.
        /// </summary>
        public void EndEdit(bool commit)
        {
            TextBox box = m_EditBox;
            if (box == null)
                return;
            m_EditBox = null;
            if (commit && m_Table != null && m_Table.IsValidPosition(m_EditPosition))
            {
                CellBase cell = m_Table.GetMainCell(m_EditPosition);
                if (!string.Equals(cell.Content as string ?? string.Empty, box.Text))
                    ChangeCellContent(m_EditPosition, box.Text, cell.IsLink, null);
            }
            Controls.Remove(box);
            box.Dispose();
            Focus();
        }

        private void EditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                EndEdit(false);
            else if (e.KeyCode == Keys.Enter && !e.Shift)
                EndEdit(true);
            else
                return;
            e.Handled = e.SuppressKeyPress = true;
        }

        #endregion

        #region Context menu

        private void CreateContextMenu()
        {
            contextMenu = new ContextMenuStrip();
            contextMenuItemInsertRowAbove = new ToolStripMenuItem("~MenuItemInsertRowAbove", null, contextMenuItemInsertRowAbove_Click);
            contextMenuItemInsertRowBelow = new ToolStripMenuItem("~MenuItemInsertRowBelow", null, contextMenuItemInsertRowBelow_Click);
            contextMenuItemInsertColumnLeft = new ToolStripMenuItem("~MenuItemInsertColumnLeft", null, contextMenuItemInsertColumnLeft_Click);
            contextMenuItemInsertColumnRight = new ToolStripMenuItem("~MenuItemInsertColumnRight", null, contextMenuItemInsertColumnRight_Click);
            contextMenuItemDeleteRow = new ToolStripMenuItem("~MenuItemDeleteRow", null, contextMenuItemDeleteRow_Click);
            contextMenuItemDeleteColumn = new ToolStripMenuItem("~MenuItemDeleteColumn", null, contextMenuItemDeleteColumn_Click);
            contextMenu.Items.AddRange(new ToolStripItem[] { contextMenuItemInsertRowAbove, contextMenuItemInsertRowBelow, contextMenuItemInsertColumnLeft,
                contextMenuItemInsertColumnRight, new ToolStripSeparator(), contextMenuItemDeleteRow, contextMenuItemDeleteColumn });
            contextMenu.Opening += ContextMenuStrip_Opening;
            GalriVia.SharedResources.TranslateControls(contextMenu.Items);
            ContextMenuStrip = contextMenu;
        }

        protected virtual void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Only an editable view with a selection offers the row and column commands.
            e.Cancel = !Editable || IsPreview || m_Table == null || m_Table.Selection.IsEmpty;
            foreach (ToolStripItem item in contextMenu.Items)
                item.Visible = true;
        }

        private Position FirstSelected()
        {
            return m_Table.Selection.FocusedCell != null ? m_Table.Selection.FocusedCell.Position : m_Table.Selection.Ranges[0].Start;
        }

        protected virtual void contextMenuItemInsertRowAbove_Click(object sender, EventArgs e)
        {
            if (m_Table != null && !m_Table.Selection.IsEmpty)
                ExecuteCommand(InsertRowCommand.Create(m_Table, FirstSelected().Row, null));
        }

        protected virtual void contextMenuItemInsertRowBelow_Click(object sender, EventArgs e)
        {
            if (m_Table != null && !m_Table.Selection.IsEmpty)
                ExecuteCommand(InsertRowCommand.Create(m_Table, FirstSelected().Row + 1, null));
        }

        protected virtual void contextMenuItemInsertColumnLeft_Click(object sender, EventArgs e)
        {
            if (m_Table != null && !m_Table.Selection.IsEmpty)
                ExecuteCommand(InsertColumnCommand.Create(m_Table, FirstSelected().Column));
        }

        protected virtual void contextMenuItemInsertColumnRight_Click(object sender, EventArgs e)
        {
            if (m_Table != null && !m_Table.Selection.IsEmpty)
                ExecuteCommand(InsertColumnCommand.Create(m_Table, FirstSelected().Column + 1));
        }

        /// <summary>
        /// Deletes the selected rows, last first, as one undo step.
        /// </summary>
        protected virtual void contextMenuItemDeleteRow_Click(object sender, EventArgs e)
        {
            if (m_Table == null || m_Table.Selection.IsEmpty)
                return;
            List<int> rows = m_Table.Selection.GetSelectedRows();
            var commands = new List<ICommand>();
            for (int i = rows.Count - 1; i >= 0; i--)
                commands.Add(DeleteRowCommand.Create(m_Table, rows[i]));
            ExecuteCommands(commands);
        }

        protected virtual void contextMenuItemDeleteColumn_Click(object sender, EventArgs e)
        {
            if (m_Table == null || m_Table.Selection.IsEmpty)
                return;
            List<int> columns = m_Table.Selection.GetSelectedColumns();
            var commands = new List<ICommand>();
            for (int i = columns.Count - 1; i >= 0; i--)
                commands.Add(DeleteColumnCommand.Create(m_Table, columns[i]));
            ExecuteCommands(commands);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CommandManager = null;
                m_TableBitmap?.Dispose();
                m_Renderer.Dispose();
                contextMenu?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
