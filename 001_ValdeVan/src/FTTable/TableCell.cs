/*
 * Models one cell of a drawn table: its grid position, spans, margins, borders and style, plus the
 * nested property, border and style types it is built from. A cell finds its table through the
 * base Pre link. It asks that table for row properties, row style, column widths and row heights,
 * so spanned sizes and the effective style depend on Row and Column matching the table. Styles are
 * layered with Merge, where each later layer overrides only the fields it has set. DrawBorders
 * uses the merged style's GridColor for borders left at the default color.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using FTools;
using FTBase;
using Sc = FTools.GraphicObject.TableTextShape;

namespace FTTable
{
	public class TableCell : GraphicObject
	{
		public TableCell()
		{
		}

		/// <summary>
		/// Position, span, margin and border data live here, and the cell's Row, Column, span and
		/// margin properties all read and write through it, so replacing it via Properties replaces
		/// them all at once.
		/// </summary>
		protected CellProperties m_properties = new CellProperties();
		/// <summary>
		/// The cell's own style layer, merged last in EffectiveStyle; null adds nothing.
		/// </summary>
		public Style m_style;
		/// <summary>
		/// Only RowProps reads or writes this; IsRowVisible and EffectiveStyle ask the table by Row
		/// instead.
		/// </summary>
		protected RowProperties m_rowproperties = null;

		public Style EffectiveStyle
		{
			// Builds a fresh Style on each call by merging the table's _f67e2_, then the table's
			// style for this row, then the cell's own style, so later layers win field by field;
			// for example a row FontHeight of 10 and a cell FontHeight of -1 yields 10. Edits to
			// the returned object do not reach the cell.
			get
			{
				Style style = new Style(null);

				Table table = ParentTable;

				if (null != table)
					{
					style.Merge(table._f67e2_);
					style.Merge(table.getRowStyle(this.Row));
					}

				style.Merge(this.m_style);

				return style;
			}
			// Stores the value as the cell's own layer only, so assigning EffectiveStyle back to
			// itself copies the table and row values into the cell.
			set
			{
				this.m_style = value;
			}
		}

		public CellProperties Properties
		{
			get { return m_properties; }
			set { m_properties = value; }
		}

		public RowProperties RowProps
		{
			get { return this.m_rowproperties; }
			set { this.m_rowproperties = value; }
		}

		/// <summary>
		/// A row counts as visible unless the table has properties for it with Visible false; no
		/// table, or no properties for the row, means visible.
		/// </summary>
		protected bool IsRowVisible()
		{
			Table table = this.ParentTable;
			if (null == table)
				return true;

			RowProperties rowProperties = table.getRowProperties(this.Row);
			if (null != rowProperties)
				{
				if (false == rowProperties.Visible)
					return false;
				}

			return true;
		}

		public Table ParentTable
		{
			get
			{
				// When Pre is not a Table the cell has no table and callers get null.
				if (! (this.Pre is Table))
					return null;

				return this.Pre as Table;
			}
		}


		public int Row
		{
			get { return Properties.Row; }
			set { Properties.Row = value; }
		}

		public int Column
		{
			get { return Properties.Column; }
			set { Properties.Column = value; }
		}

		public double MarginTop
		{
			get { return Properties.MarginTop; }
			set { Properties.MarginTop = value; }
		}

		public double MarginLeft
		{
			get { return Properties.MarginLeft; }
			set { Properties.MarginLeft = value; }
		}

		public double MarginRight
		{
			get { return Properties.MarginRight; }
			set { Properties.MarginRight = value; }
		}

		public double MarginBottom
		{
			get { return Properties.MarginBottom; }
			set { Properties.MarginBottom = value; }
		}

		public override double Width
		{
			get
			{
				// A single-column cell keeps its own width in _f66f0_; a spanning cell adds the
				// table's column widths from Column through Column + ColumnSpan - 1, e.g. Column 2
				// with span 3 adds columns 2, 3 and 4. A span of 0 gives 0, and any span other
				// than 1 needs a ParentTable.
				if (ColumnSpan == 1)
					return _f66f0_;

				double width = 0;

				for (int col = this.Column; col < this.Column + ColumnSpan; col += 1)
					{
					width += this.ParentTable.getColumnWidth(col);
					}

				return width;
			}
		}

		public override double Height
		{
			get
			{
				// Same scheme as Width: RowSpan 1 uses m_height, otherwise the table's row heights
				// for Row through Row + RowSpan - 1 are added.
				if (RowSpan == 1)
					return m_height;

				double height = 0;

				for (int row = this.Row; row < this.Row + RowSpan; row += 1)
					{
					height += this.ParentTable.getRowHeight(row);
					}

				return height;
			}
		}

		public int RowSpan
		{
			get { return Properties.RowSpan; }
			set { Properties.RowSpan = value; }
		}

		public int ColumnSpan
		{
			get { return Properties.ColumnSpan; }
			set { Properties.ColumnSpan = value; }
		}

		// The names the table (Table.cs) reads and sets the cell by.
		public int _f62c0_ { get { return ColumnSpan; } set { ColumnSpan = value; } }
		public double _f362d_ { get { return MarginTop; } set { MarginTop = value; } }
		public double _f67de_ { get { return MarginLeft; } set { MarginLeft = value; } }
		public double _f362c_ { get { return MarginRight; } set { MarginRight = value; } }
		public double _f362e_ { get { return MarginBottom; } set { MarginBottom = value; } }
		/// <summary>
		/// Reading this gives the merged EffectiveStyle, while writing sets only the cell's own
		/// layer.
		/// </summary>
		public Style _f67e2_ { get { return EffectiveStyle; } set { EffectiveStyle = value; } }

		public void DrawBorders(Style style)
		{
			// A zero span in either direction means no borders are drawn; rows the table marks
			// invisible are skipped too.
			if (RowSpan == 0 || ColumnSpan == 0)
				return;

			if (! this.IsRowVisible())
				return;

			double width = this.Width;
			double height = this.Height;

			Color color;

			// Each side is drawn only when a Border object is set for it, and a new CellProperties
			// has none. A LineColor still at Border's default Black is replaced by the style's
			// GridColor, so an explicitly black border also shows in the grid color; if the result
			// is Transparent, Style's default, the side is skipped. The coordinates passed to
			// _f6704_ run from 0 to width and 0 to height.
			if (Properties.TopBorder != null)
				{
				color = (Properties.TopBorder.LineColor != Color.Black) ? Properties.TopBorder.LineColor : style.GridColor;
				if (color != Color.Transparent)
					_f6704_(0, 0, width, 0, 1, DashStyle.Solid, color, 2);
				}

			if (Properties.LeftBorder != null)
				{
				color = (Properties.LeftBorder.LineColor != Color.Black) ? Properties.LeftBorder.LineColor : style.GridColor;
				if (color != Color.Transparent)
					_f6704_(0, 0, 0, height, 1, DashStyle.Solid, color, 2);
				}

			if (Properties.RightBorder != null)
				{
				color = (Properties.RightBorder.LineColor != Color.Black) ? Properties.RightBorder.LineColor : style.GridColor;
				if (color != Color.Transparent)
					_f6704_(width, 0, width, height, 1, DashStyle.Solid, color, 2);
				}

			if (Properties.BottomBorder != null)
				{
				color = (Properties.BottomBorder.LineColor != Color.Black) ? Properties.BottomBorder.LineColor : style.GridColor;
				if (color != Color.Transparent)
					_f6704_(0, height, width, height, 1, DashStyle.Solid, color, 2);
				}
			}

		public class CellProperties
		{
			/// <summary>
			/// A new cell sits at row 0, column 0, spanning one row and one column; margins start
			/// at -1.0, the value Style also uses for an unset margin.
			/// </summary>
			private int m_row = 0;
			private int m_column = 0;
			private int m_rowSpan = 1;
			private int m_columnSpan = 1;
			private double m_marginTop = -1.0;
			private double m_marginLeft = -1.0;
			private double m_marginRight = -1.0;
			private double m_marginBottom = -1.0;
			public Border topBorder = null;
			public Border bottomBorder = null;
			public Border leftBorder = null;
			public Border rightBorder = null;
			public Border TopBorder { get { return topBorder; } set { topBorder = value; } }
			public Border BottomBorder { get { return bottomBorder; } set { bottomBorder = value; } }
			public Border LeftBorder { get { return leftBorder; } set { leftBorder = value; } }
			public Border RightBorder { get { return rightBorder; } set { rightBorder = value; } }
			public Flags BorderFlags = Flags.All;

			public Flags _f67dd_
			{
				get { return BorderFlags; }
				set { BorderFlags = value; }
			}

			public int Row
			{
				get { return m_row; }
				set { m_row = value; }
			}

			public int Column
			{
				get { return m_column; }
				set { m_column = value; }
			}

			public int RowSpan
			{
				get { return m_rowSpan; }
				set { m_rowSpan = value; }
			}

			public int ColumnSpan
			{
				get { return m_columnSpan; }
				set { m_columnSpan = value; }
			}

			public double MarginTop
			{
				get { return m_marginTop; }
				set { m_marginTop = value; }
			}

			public double MarginLeft
			{
				get { return m_marginLeft; }
				set { m_marginLeft = value; }
			}

			public double MarginRight
			{
				get { return m_marginRight; }
				set { m_marginRight = value; }
			}

			public double MarginBottom
			{
				get { return m_marginBottom; }
				set { m_marginBottom = value; }
			}
			}

		[Flags]
		public enum Flags
		{
			/// <summary>
			/// Bit values combine, so All is 3; _f67af_ and _f67b1_ carry the same bits as Left and
			/// Top.
			/// </summary>
			Top = 0x0001,
			Left = 0x0002,
			All = Top | Left,
			_f67af_ = Left,
			_f67b1_ = Top
		}

		public class RowProperties
		{
			private string m_name = null;
			private Style m_style = null;

			public string Name
			{
				get { return this.m_name; }
				set { this.m_name = value; }
			}

			public Style RowStyle
			{
				get { return this.m_style; }
				set { this.m_style = value; }
			}

			/// <summary>
			/// IsRowVisible reads this through the table; rows start visible.
			/// </summary>
			private bool m_visible = true;
			public bool Visible
			{
				get { return this.m_visible; }
				set { this.m_visible = value; }
			}

			public string _f67e1_
			{
				get { return Name; }
				set { Name = value; }
			}

			public Style _f67e2_
			{
				get { return RowStyle; }
				set { RowStyle = value; }
			}

			public bool _f67e3_
			{
				get { return Visible; }
				set { Visible = value; }
			}
			}

		public class Border
		{
			/// <summary>
			/// DrawBorders treats this default Black as a request to use the style's grid color.
			/// </summary>
			private Color m_color = Color.Black;

			public Color LineColor
			{
				get { return m_color; }
				set { m_color = value; }
			}

			public Color _f675a_
			{
				get { return m_color; }
				set { m_color = value; }
			}
			}

		public class Style
		{
			/// <summary>
			/// Every field starts at a value Merge skips as unset: null for the font name, -1.0 for
			/// height, margins and spacings, 0 for font style and alignment, false for word wrap
			/// and Transparent for colors.
			/// </summary>
			private string m_name;
			private string m_fontName = null;
			private double m_fontHeight = -1.0;
			private FontStyle m_fontStyle = 0;
			private Color m_fontColor = Color.Transparent;
			private Sc.Alignment m_alignment = 0;
			private bool m_wordWrap = false;
			private double m_marginTop = -1.0;
			private double m_marginLeft = -1.0;
			private double m_marginRight = -1.0;
			private double m_marginBottom = -1.0;
			private double m_horizontalSpacing = -1.0;
			private double m_verticalSpacing = -1.0;
			private Color m_gridColor = Color.Transparent;
			private Color m_fillColor = Color.Transparent;

			public Style(string name)
			{
				// The name is fixed here and Merge never copies it, so the style EffectiveStyle
				// returns has a null name.
				this.m_name = name;
				}

			public string Name
			{
				get { return this.m_name; }
				}

			public string FontName
			{
				get { return this.m_fontName; }
				set { this.m_fontName = value; }
			}

			public double FontHeight
			{
				get { return this.m_fontHeight; }
				set { this.m_fontHeight = value; }
			}

			public FontStyle FontStyle
			{
				get { return this.m_fontStyle; }
				set { this.m_fontStyle = value; }
			}

			public Color FontColor
			{
				get { return this.m_fontColor; }
				set { this.m_fontColor = value; }
			}

			public Sc.Alignment Alignment
			{
				get { return this.m_alignment; }
				set { this.m_alignment = value; }
			}

			public bool WordWrap
			{
				get { return this.m_wordWrap; }
				set { this.m_wordWrap = value; }
			}

			public double MarginTop
			{
				get { return this.m_marginTop; }
				set { this.m_marginTop = value; }
			}

			public double MarginLeft
			{
				get { return this.m_marginLeft; }
				set { this.m_marginLeft = value; }
			}

			public double MarginRight
			{
				get { return this.m_marginRight; }
				set { this.m_marginRight = value; }
			}

			public double MarginBottom
			{
				get { return this.m_marginBottom; }
				set { this.m_marginBottom = value; }
			}

			public double HorizontalSpacing
			{
				get { return this.m_horizontalSpacing; }
				set { this.m_horizontalSpacing = value; }
			}

			public double VerticalSpacing
			{
				get { return this.m_verticalSpacing; }
				set { this.m_verticalSpacing = value; }
			}

			public Color GridColor
			{
				get { return this.m_gridColor; }
				set { this.m_gridColor = value; }
			}

			public Color FillColor
			{
				get { return this.m_fillColor; }
				set { this.m_fillColor = value; }
			}

			public double _f362d_ { get { return MarginTop; } set { MarginTop = value; } }
			public double _f67de_ { get { return MarginLeft; } set { MarginLeft = value; } }
			public double _f362c_ { get { return MarginRight; } set { MarginRight = value; } }
			public double _f362e_ { get { return MarginBottom; } set { MarginBottom = value; } }
			public bool _f671c_ { get { return WordWrap; } set { WordWrap = value; } }

			/// <summary>Whether text is cut at the cell; no table file sets it.</summary>
			public bool Clip { get; set; }

			/// <summary>
			/// Overlays styleToAdd onto this style in place, taking each field only where
			/// styleToAdd has it set; a null argument leaves this style unchanged.
			/// </summary>
			public void Merge(Style styleToAdd)
			{
				if (null == this || null == styleToAdd)
					return;

				if (null != styleToAdd.m_fontName)
					this.m_fontName = styleToAdd.m_fontName;

				// Any value above -0.5 counts as set, so an explicit 0 overrides while the -1.0
				// default does not.
				if (styleToAdd.m_fontHeight > -0.5)
					this.m_fontHeight = styleToAdd.m_fontHeight;

				// FontStyle.Regular is 0, so a Regular layer cannot clear Bold or Italic set by an
				// earlier layer.
				if (styleToAdd.m_fontStyle != 0)
					this.m_fontStyle = styleToAdd.m_fontStyle;

				if (styleToAdd.m_fontColor != Color.Transparent)
					this.m_fontColor = styleToAdd.m_fontColor;

				if (styleToAdd.m_alignment != 0)
					this.m_alignment = styleToAdd.m_alignment;

				// Merging can turn word wrap on but never off.
				if (styleToAdd.m_wordWrap)
					this.m_wordWrap = true;

				if (styleToAdd.m_marginTop > -0.5)
					this.m_marginTop = styleToAdd.m_marginTop;

				if (styleToAdd.m_marginLeft > -0.5)
					this.m_marginLeft = styleToAdd.m_marginLeft;

				if (styleToAdd.m_marginRight > -0.5)
					this.m_marginRight = styleToAdd.m_marginRight;

				if (styleToAdd.m_marginBottom > -0.5)
					this.m_marginBottom = styleToAdd.m_marginBottom;

				if (styleToAdd.m_horizontalSpacing > -0.5)
					this.m_horizontalSpacing = styleToAdd.m_horizontalSpacing;

				if (styleToAdd.m_verticalSpacing > -0.5)
					this.m_verticalSpacing = styleToAdd.m_verticalSpacing;

				// Transparent means unset, so a later layer cannot make a color transparent.
				if (styleToAdd.m_gridColor != Color.Transparent)
					this.m_gridColor = styleToAdd.m_gridColor;

				if (styleToAdd.m_fillColor != Color.Transparent)
					this.m_fillColor = styleToAdd.m_fillColor;
			}
			}

		public enum CellResizeMode
		{
			Default = 0,
			ResizeNextProp = 1,
			ShiftNext = 2
		}
		}
}
