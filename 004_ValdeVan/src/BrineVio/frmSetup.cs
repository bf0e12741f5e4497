/*
 * Builds a tree of option rows from XML elements and lays it out, paints it and disposes it.
 * OptionRow.CreateOptionRow turns each "row" element into a flat row of cells from the cell
 * factory. Every other element name becomes an OptionGroup whose nested rows are built
 * recursively, either under a full-width header line or inside a group box cell. Before layout,
 * DetermineMaxWidthsForCellsWithGroupIdents collects the widest cell per width-group name across
 * the rows it visits. CalcColumnLayout then uses those widths, places every cell and returns each
 * row's height so callers can stack rows. OptionTableViewport paints backgrounds through its
 * table, and a Ctrl+Shift double-click flips the static OptionTable.Draw flag that gates drawing
 * of nested rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;

namespace BrineVio
{
	public class OptionGroup : OptionRow
	{
		/// <summary>
		/// Inset between a group box's edge and its nested rows; measuring and layout subtract the
		/// same amount, so measured widths match laid-out widths.
		/// </summary>
		protected static Padding GroupBorderMargin = new Padding(5, 15, 5, 5);

		public OptionGroup(int _columns, OptionGroupStyle style)
			: base(_columns)
		{
			this.groupStyle = style;
		}

		/// <summary>
		/// Resolves the style in stages: a fresh style, then a copy of "default" if present, then a
		/// copy of the style named by the element's style attribute, then the element's own
		/// attributes via Load. Copying keeps Load from altering the shared entries in
		/// globalCellStyles.
		/// </summary>
		internal static OptionRow CreateOptionRow(XmlElement rowElem, int _columns, OptionCellFactory cellFactory, Dictionary<String, CellStyle> globalCellStyles)
		{
			string styleStr = rowElem.GetAttribute("style");
			CellStyle style = new CellStyle();

			if (globalCellStyles != null && globalCellStyles.ContainsKey("default"))
				style = globalCellStyles["default"].CreateCopy();

			if (globalCellStyles != null && globalCellStyles.ContainsKey(styleStr))
				style = globalCellStyles[styleStr].CreateCopy();

			style.Load(rowElem);

			OptionGroup group;
			if (String.Equals(rowElem.GetAttribute("type"), "groupbox", StringComparison.OrdinalIgnoreCase))
				group = CreateGroupBox(rowElem, _columns, style);
			else
				group = CreateOptionGroup(rowElem, _columns, style);

			// "*" selects element children only, so text and comment nodes are skipped; each child
			// may be a plain row or another group, which recurses.
			foreach (XmlElement optionElement in rowElem.SelectNodes("*"))
			{
				group.rows.Add(OptionRow.CreateOptionRow(optionElement, _columns, cellFactory, globalCellStyles));
			}

			return group;
		}

		/// <summary>
		/// Copies only the foreground colour and font settings to the header cell, so margins,
		/// padding and back colour stay on the group's own style. The header cell spans every
		/// column.
		/// </summary>
		private static OptionGroup CreateOptionGroup(XmlElement rowElement, int _columns, CellStyle style)
		{
			string groupText = rowElement.GetAttribute("text");
			OptionGroup group = new OptionGroup(_columns, OptionGroupStyle.Header);
			OptionCell cell = new TextCell(String.Empty, CellType.HeaderCell, groupText);
			cell.ColSpan = _columns;

			if (style != null)
			{
				group.Style = style;

				cell.Style.ForeColor = style.ForeColor;
				cell.Style.FontFamily = style.FontFamily;
				cell.Style.FontSize = style.FontSize;
				cell.Style.FontStyle = style.FontStyle;
				cell.ApplyFontFromStyleToControl();
			}

			if (!String.IsNullOrEmpty(groupText))
				group.AddCell(cell);

			return group;
		}

		/// <summary>
		/// The group box cell is added even when the text is empty. This guarantees that _cells[0]
		/// exists for the Group-style paths in drawing, layout and width measurement.
		/// </summary>
		private static OptionGroup CreateGroupBox(XmlElement rowElement, int _columns, CellStyle style)
		{
			string groupText = rowElement.GetAttribute("text");
			OptionGroup group = new OptionGroup(_columns, OptionGroupStyle.Group);
			OptionCell cell = new GroupBoxCell(groupText);
			if (style != null)
			{
				cell.Style = style;
				cell.ApplyFontFromStyleToControl();
			}

			group.AddCell(cell);

			return group;
		}

		List<OptionRow> rows = new List<OptionRow>();

		OptionGroupStyle groupStyle;

		private bool _disposed;

		/// <summary>
		/// A header group counts its header line as one row and a group box counts none, and nested
		/// spans are added on top. For example, a header group holding one plain row and a header
		/// group with one row gives 1 + 1 + (1 + 1) = 4.
		/// </summary>
		public override int RowSpan
		{
			get
			{
				int span = 0;


				if (groupStyle == OptionGroupStyle.Header)
					span += 1;

				foreach (OptionRow row in rows)
				{
					span += row.RowSpan;
				}
				return span;
			}
		}

		/// <summary>
		/// Numbers nested rows from one past the group's own index, and each one starts after the
		/// previous one's span. For example, at 3 with children spanning 1 and 2, they get 4 and 5.
		/// </summary>
		public new int RowIndex
		{
			get { return base.RowIndex; }
			set
			{
				base.RowIndex = value;
				int _rowIndex = value + 1;
				foreach (OptionRow row in rows)
				{
					// RowIndex is hidden with new, not overridden, so setting it through an
					// OptionRow reference would skip renumbering a nested group's children; the
					// cast reaches this setter.
					if (row is OptionGroup) ((OptionGroup)row).RowIndex = _rowIndex; else row.RowIndex = _rowIndex;
					_rowIndex = row.RowIndex + row.RowSpan;
				}
			}

		}

		/// <summary>
		/// Returns the group's own header or group box cell first, then every nested cell,
		/// flattened recursively.
		/// </summary>
		protected internal override List<OptionCell> GetCells()
		{
			List<OptionCell> list = base.GetCells();
			foreach (OptionRow row in rows)
				list.AddRange(row.GetCells());

			return list;
		}

		protected internal void AddRow(OptionRow row)
		{
			rows.Add(row);
		}

		/// <summary>
		/// A group box paints only its cell, with no row fill; a header group uses the row fill
		/// plus the header cell. Nested rows paint after, on top.
		/// </summary>
		internal override void DrawBackground(Graphics g)
		{
			if (groupStyle == OptionGroupStyle.Group)
				_cells[0].DrawBackground(g);
			else
				base.DrawBackground(g);

			foreach (OptionRow row in rows)
			{
				row.DrawBackground(g);
			}
		}

		/// <summary>
		/// The group's own cell or header row is always drawn, but nested rows are drawn only while
		/// the static OptionTable.Draw flag is true.
		/// </summary>
		internal override void Draw(Graphics g)
		{
			if (groupStyle == OptionGroupStyle.Group)
				_cells[0].Draw(g);
			else
				base.Draw(g);

			foreach (OptionRow row in rows)
			{
				if (OptionTable.Draw)
					row.Draw(g);
			}
		}

		/// <summary>
		/// Nested rows are placed inside the group box cell's control, so their coordinates start
		/// at the border margin, not at x and y. For example, width 300 with a border margin of 10
		/// and no cell insets leaves 290 for the children. The height sums the children and all
		/// vertical insets, and then the box is sized to it.
		/// </summary>
		internal override float CalcColumnLayout(Control viewport, float x, float y, float width, float availableSpareHeight, Dictionary<string, float> groupWidths)
		{
			if (groupStyle == OptionGroupStyle.Group)
			{
				OptionCell cell = _cells[0];

				float cellX = GroupBorderMargin.Left;
				float cellY = GroupBorderMargin.Top;
				float rowWidth = width - GroupBorderMargin.Horizontal;

				rowWidth -= cell.Style.Margin.Horizontal;
				rowWidth -= cell.Style.Padding.Horizontal;
				rowWidth -= cell.Style._borderWidth.Horizontal;


				float groupHeight = 0;
				foreach (OptionRow row in rows)
				{
					groupHeight += row.CalcColumnLayout(cell.CellControl, cellX, cellY + groupHeight, rowWidth, availableSpareHeight, groupWidths);
				}
				groupHeight += GroupBorderMargin.Vertical;
				groupHeight += cell.Style.Margin.Vertical;
				groupHeight += cell.Style.Padding.Vertical;
				groupHeight += cell.Style._borderWidth.Vertical;

				cell.CalcLayout(viewport, x, y, width, groupHeight);
				return groupHeight;
			}
			else
			{
				// The header line gets zero spare height so it never grows. The children stack
				// below it in viewport coordinates, indented by this style's left margin, padding
				// and border.
				float headerHeight = base.CalcColumnLayout(viewport, x, y, width, 0, groupWidths);

				float groupX = x + this.Style.Margin.Left + this.Style.Padding.Left + this.Style._borderWidth.Left;
				float groupWidth = width;
				groupWidth -= this.Style.Margin.Horizontal;
				groupWidth -= this.Style.Padding.Horizontal;
				groupWidth -= this.Style._borderWidth.Horizontal;

				foreach (OptionRow row in rows)
				{
					headerHeight += row.CalcColumnLayout(viewport, groupX, y + headerHeight, groupWidth, availableSpareHeight, groupWidths);
				}

				return headerHeight;
			}
		}

		/// <summary>
		/// Subtracts the same insets as CalcColumnLayout does for each style, so children are
		/// measured at the width they will actually get.
		/// </summary>
		internal override void DetermineMaxWidthsForCellsWithGroupIdents(float rowWidth, ref Dictionary<string, float> maxGroupWidths)
		{
			base.DetermineMaxWidthsForCellsWithGroupIdents(rowWidth, ref maxGroupWidths);

			float rowWidth2;
			if (groupStyle == OptionGroupStyle.Group)
			{
				OptionCell cell = _cells[0];

				rowWidth2 = rowWidth;
				rowWidth2 -= cell.Style.Margin.Horizontal;
				rowWidth2 -= cell.Style.Padding.Horizontal;
				rowWidth2 -= cell.Style._borderWidth.Horizontal;
				rowWidth2 -= GroupBorderMargin.Horizontal;
			}
			else
			{
				rowWidth2 = rowWidth;
				rowWidth2 -= this.Style.Margin.Horizontal;
				rowWidth2 -= this.Style.Padding.Horizontal;
				rowWidth2 -= this.Style._borderWidth.Horizontal;
			}

			foreach (OptionRow row in rows)
			{
				row.DetermineMaxWidthsForCellsWithGroupIdents(rowWidth2, ref maxGroupWidths);
			}
		}

		/// <summary>
		/// Disposes nested rows here, while the base call disposes the group's own cells; each
		/// level keeps its own flag so repeat calls do nothing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_disposed)
				return;

			if (disposing)
			{
				foreach (OptionRow cell in rows)
				{
					cell.Dispose();
				}

			}
			_disposed = true;

			base.Dispose(disposing);
		}
	}

	public class OptionTableViewport : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Win32 extended style that makes the window double-buffer the painting of itself and its
		/// children, which reduces flicker.
		/// </summary>
		private const int WS_EX_COMPOSITED = 0x02000000;

		#region properties
		private OptionTable _optionTable = null;

		/// <summary>
		/// Copied into the table only when OptionTable is assigned, so setting it later does not
		/// reach a table that is already attached.
		/// </summary>
		public bool ReadOnly
		{
			get;
			set;
		}
		public OptionTableViewport()
		{
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Margin = new Padding(0);
			this.Padding = new Padding(0);
			this.MouseDoubleClick += Viewport_MouseDoubleClick;
		}

		#endregion

		#region methods
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= WS_EX_COMPOSITED;
				return cp;
			}
		}
		/// <summary>
		/// Gives the table a back-reference to this panel. Null is accepted, and then background
		/// painting only clears the panel.
		/// </summary>
		internal OptionTable OptionTable
		{
			get
			{
				return _optionTable;
			}
			set
			{
				_optionTable = value;

				if (_optionTable != null)
				{
					_optionTable.ReadOnly = this.ReadOnly;
					_optionTable.Viewport = this;
				}
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			if (_optionTable != null)
				_optionTable.DrawBackground(e.Graphics);
		}

		/// <summary>
		/// The flag is static, so the toggle affects every table. Refresh repaints at once so the
		/// change shows.
		/// </summary>
		void Viewport_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control) && ((System.Windows.Forms.Control.ModifierKeys & Keys.Shift) == Keys.Shift))
			{
				BrineVio.OptionTable.Draw = !BrineVio.OptionTable.Draw;
				this.Refresh();
			}
		}
		#endregion

	}

	public partial class OptionRow : IDisposable
	{
		public OptionRow(int _columns)
		{
			ColumnCount = _columns;
		}
		
		#region properties
		protected int _columns;

		private bool _disposed;

		public virtual int RowSpan
		{
			get { return 1; }
		}

		public int ColumnCount
		{
			get
			{
				return _columns;
			}
			set
			{
				_columns = value;
			}
		}

		protected int _rowIndex;

		public int RowIndex
		{
			get
			{
				return _rowIndex;
			}
			set
			{
				_rowIndex = value;
			}
		}
		/// <summary> CellStyle for the whole row </summary>
		protected CellStyle _rowStyle = new CellStyle();

		/// <summary>
		/// The setter stores a copy and ignores null. The getter returns the live object, so Load
		/// and other edits change only this row's copy.
		/// </summary>
		public CellStyle Style
		{
			get
			{
				return this._rowStyle;
			}
			set
			{
				if (value != null)
					_rowStyle = value.CreateCopy();
			}
		}

		/// <summary> The whole row's borders (comprising of all cells in it) </summary>
		protected RectangleF _rowBackgroundRect;

		public RectangleF RowBackgroundRect
		{
		  get { return _rowBackgroundRect; }
		}

		/// <summary>
		/// Factor applied to the available spare height in determineRowHeight; 0 means the row
		/// never grows.
		/// </summary>
		public float growRowBySpareHeight
		{
			get;
			set;
		}

		#endregion
		protected List<OptionCell> _cells = new List<OptionCell>();

		/// <summary>
		/// Only an element named exactly "row" (case-sensitive) becomes a flat row; any other name
		/// becomes a group.
		/// </summary>
		internal static OptionRow CreateOptionRow(XmlElement rowElem, int _columns, OptionCellFactory cellFactory, Dictionary<String, CellStyle> globalCellStyles)
		{
			if (rowElem == null) return null;
			if (rowElem.Name == "row") 
				return CreateOptionRowLine(rowElem, _columns, cellFactory, globalCellStyles);
			else return OptionGroup.CreateOptionRow(rowElem, _columns, cellFactory, globalCellStyles);
		}

		/// <summary>
		/// The factory may return null for a cell element, and AddCell drops it. If neither
		/// "default" nor the named style exists, the row keeps its initial blank style before Load
		/// applies the attributes.
		/// </summary>
		private static OptionRow CreateOptionRowLine(XmlElement rowElement, int _columns, OptionCellFactory cellFactory, Dictionary<String, CellStyle> globalCellStyles) 
		{
			OptionRow row = new OptionRow(_columns);
			foreach (object cellNode in rowElement.ChildNodes)
			{
				XmlElement cellElem = cellNode as XmlElement;
				if (cellElem != null)
				{
					row.AddCell(cellFactory.CreateOptionCell(cellElem, globalCellStyles));
				}
			}

			if (globalCellStyles != null && globalCellStyles.ContainsKey("default"))
				row.Style = globalCellStyles["default"];

			// set style for this row
			string styleKey = rowElement.GetAttribute("style");
			if (globalCellStyles != null && globalCellStyles.ContainsKey(styleKey))
				row.Style = globalCellStyles[styleKey];

			row.Style.Load(rowElement);

			// process row spare height attribute
			string __rowSpareHeight = rowElement.GetAttribute("add-spare-height");
			// "true" in any case means a factor of 1. Otherwise the value is parsed with the
			// invariant culture, so "0.5" takes half the spare height; a missing or unparsable
			// value leaves 0.
			if (string.Equals(__rowSpareHeight, "true", StringComparison.OrdinalIgnoreCase))
				row.growRowBySpareHeight = 1.0f;
			else
			{
				float tmp;
				if (float.TryParse(__rowSpareHeight, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out tmp))
					row.growRowBySpareHeight = tmp;
			}

			return row;
		}

		/// <summary>
		/// The sum of ColSpan over the cells added so far, which is the column index of the next
		/// cell.
		/// </summary>
		private int GetColumnSum()
		{
			int columns = 0;
			foreach (OptionCell cell in _cells)
			{
				columns += cell.ColSpan;
			}
			return columns;
		}

		/// <summary>
		/// The index is taken before a header cell is widened to the full column count.
		/// </summary>
		internal bool AddCell(OptionCell cell)
		{
			if (cell == null) return false;

			cell.setColumnIndex(GetColumnSum());
			_cells.Add(cell);
			cell.setParentRow(this);

			if (cell.CellType == CellType.HeaderCell)
				cell.ColSpan = ColumnCount;

			return true;
		}

		/// <summary>
		/// Returns a fresh list so callers such as OptionGroup.GetCells can append to it without
		/// touching _cells.
		/// </summary>
		protected internal virtual List<OptionCell> GetCells()
		{
			List<OptionCell> cells = new List<OptionCell>();
			OptionCell[] tmp_cells = new OptionCell[_cells.Count];

			_cells.CopyTo(tmp_cells);
			cells.AddRange(tmp_cells);
			
			return cells;
		}

		/// <summary>
		/// Uses the rectangle from the last CalcColumnLayout, so layout must run before painting.
		/// </summary>
		internal virtual void DrawBackground(Graphics g)
		{
			if (this.Style.BackColor != Color.Transparent)
			{
				using (Brush brush = new SolidBrush(this.Style.BackColor))
					g.FillRectangle(brush, _rowBackgroundRect.X, _rowBackgroundRect.Y, _rowBackgroundRect.Width, _rowBackgroundRect.Height);
			}

			foreach (OptionCell cell in _cells)
			{
				cell.DrawBackground(g);
			}
		}

		internal virtual void Draw(Graphics g)
		{
			g.DrawRectangle(System.Drawing.Pens.Black, _rowBackgroundRect.X, _rowBackgroundRect.Y, _rowBackgroundRect.Width, _rowBackgroundRect.Height);

			foreach(OptionCell cell in _cells)
			{
				cell.Draw(g);
			}
		}

		/// <summary>
		/// Each cell gets the full row height and is placed left to right inside the row's insets.
		/// The returned height includes vertical margin, padding and border, so a row of cells 20
		/// high with insets 4 + 2 + 2 returns 28. The background rectangle excludes only the
		/// margin.
		/// </summary>
		internal virtual float CalcColumnLayout(Control viewport, float x, float y, float rowWidth, float availableSpareHeight, Dictionary<string, float> groupWidths)
		{
			float cellHeight = 0;

			float[] cellWidths;
			float _x;
			float _y;
			
			if (_cells != null && _cells.Count > 0)
			{
				cellWidths = determineCellWidths(rowWidth, groupWidths);

				cellHeight = determineRowHeight(cellWidths, availableSpareHeight);
				 
				_x = x + Style.Margin.Left + Style.Padding.Left + Style._borderWidth.Left;
				_y = y + Style.Margin.Top + Style.Padding.Top + Style._borderWidth.Top;

				for (int i = 0; i < _cells.Count; i++)
				{
					_cells[i].CalcLayout(viewport, _x, _y, cellWidths[i], cellHeight);
					_x += cellWidths[i];
				}
			}
			float rowHeight = AddStyleToRowHeight(cellHeight);
			this._rowBackgroundRect = new RectangleF(x + this.Style.Margin.Left, y + this.Style.Margin.Top, rowWidth - this.Style.Margin.Horizontal, rowHeight - this.Style.Margin.Vertical);

			return rowHeight;
		}

		// This array holds the width in pixels for each cell. The widths
		// are needed to compute each rows height
		private float[] determineCellWidths(float rowWidth, Dictionary<string, float> groupWidths)
		{
			rowWidth -= Style.Margin.Horizontal;
			rowWidth -= Style.Padding.Horizontal;
			rowWidth -= Style._borderWidth.Horizontal;
			
			// Splits the inner width evenly, so 400 over 4 columns gives 100 per column.
			float columnWidth = rowWidth / _columns;
			int columnSum = _columns;
			// Starts a pool of columns not claimed by any cell's ColSpan, which cells may borrow
			// when their content does not fit.
			_cells.ForEach(delegate (OptionCell oc) { columnSum -= oc.ColSpan; });

			float[] cellWidths = new float[_cells.Count];
			for (int i = 0; i < _cells.Count; i++)
			{
				if (hasGroupWidth(groupWidths, i))
				{
					// group width
					cellWidths[i] = groupWidths[_cells[i].MaxWidthGroupName];
					// A group-width cell covers floor(width / columnWidth) columns, and the
					// difference from its ColSpan is taken from the pool. For example, 250 over
					// 100 covers 2, so a ColSpan-1 cell takes 1.
					columnSum -= (int) Math.Floor(cellWidths[i] / columnWidth) - _cells[i].ColSpan;
				}
				else
				{
					int cellColSpan = _cells[i].ColSpan;
					float cellWidth = columnWidth * cellColSpan;

					// Widens one column at a time while the content does not fit and the pool has
					// columns left; combo boxes never widen. Earlier cells take free columns
					// first. For example, a 100-wide cell needing 180 with 2 free columns becomes
					// 200 wide.
					while (!_cells[i].Fits(cellWidth) && columnSum > 0 && (!_cells[i].IsComboBox))
					{
						columnSum--;
						cellColSpan++;
						cellWidth = columnWidth * cellColSpan;
					}

					cellWidths[i] = cellWidth;
				}
			}

			return cellWidths;
		}
		private bool hasGroupWidth(Dictionary<string, float> groupWidths, int i)
		{
			return groupWidths != null && !String.IsNullOrEmpty(_cells[i].MaxWidthGroupName) && groupWidths.ContainsKey(_cells[i].MaxWidthGroupName);
		}

		// This route loops over all cells and retains only the height
		// of highest cell in the row. Also, it adds up spare height
		// to the highest cell
		private float determineRowHeight(float[] cellWidths, float _availableSpareHeight)
		{
			float cellHeight = 0;
            float[] cellHeights = new float[_cells.Count];
			for (int i = 0; i < _cells.Count; i++)
			{
					
				// Height depends on the width passed in, so the widths must be settled first.
				cellHeights[i] = _cells[i].DetermineCellHeight(cellWidths[i]);
				if (cellHeights[i] > cellHeight)
					cellHeight = cellHeights[i];
			}

			// Spare height is added only when both values are positive. For example, 60 spare with
			// a factor of 0.5 adds 30.
			if (_availableSpareHeight > 0 && growRowBySpareHeight > 0)
				cellHeight += _availableSpareHeight * growRowBySpareHeight;
			return cellHeight;
		}

		private float AddStyleToRowHeight(float _rowHeight)
		{
			return _rowHeight +
				Style.Margin.Vertical +
				Style.Padding.Vertical +
				Style._borderWidth.Vertical;
		}

		/// <summary>
		/// Measures with no group widths, so grouped cells report their natural widened width. This
		/// must run over every row before layout for the dictionary to be complete. A null
		/// dictionary is not created here; the method just returns.
		/// </summary>
		internal virtual void DetermineMaxWidthsForCellsWithGroupIdents(float rowWidth, ref Dictionary<string, float> maxGroupWidths)
		{
			if (_cells == null || _cells.Count == 0)
				return;

			if (maxGroupWidths == null)
				return;

			try
			{
				// this computes the width for each cell
				float[] cellWidths = determineCellWidths(rowWidth, null);

				// this loop grabs each cell's width if it is defined as member of a "width-group"

				for (int i = 0; i < _cells.Count; i++)
				{
					string maxwidthGroup = _cells[i].MaxWidthGroupName;
					if (!string.IsNullOrEmpty(maxwidthGroup))
					{
						// Keeps the largest width per group name. For example, widths of 120, then
						// 150, then 90 leave 150.
						if (!maxGroupWidths.ContainsKey(maxwidthGroup) || (maxGroupWidths[maxwidthGroup] < cellWidths[i]))
							maxGroupWidths[maxwidthGroup] = cellWidths[i];
					}
				}
				
			}
			catch (Exception)
			{
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes this row's cells once; later calls return at the flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed) 
				return;

			if (disposing)
			{
				foreach (OptionCell cell in _cells)
				{
					cell.Dispose();
				}
			
			}

			_disposed = true;
		}

		#endregion
	}
}
