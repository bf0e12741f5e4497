/*
 * Builds a tree of drawable nodes in which each node holds primitive shapes and child nodes, with
 * every position stored relative to the parent node. Drawing, XML export and mouse or key dispatch
 * start at a node and recurse into its children, adding each child's X and Y to a running offset
 * on the way down or subtracting it from event coordinates. Drag state, the rubberband rectangle,
 * preview offsets and a one-shot post action live in static fields, so every node in the process
 * shares one interaction state. Pens, brushes, fonts and string formats are created on demand and
 * cached in one shared store that the shapes fetch while drawing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using TBN48;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Web;
using System.Net.Http;
using System.Timers;
using System.IO.Compression;
using System.Web.Hosting;
using System.Xml;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows.Forms;

namespace FTools
{
	public class DrawObject
	{
		public enum Mode
		{
			Default,
			Rubberband, // Rubberband mode
			Move, // Move mode
			Resize,  // Resize mode
			/// <summary>
			/// These two names share the values of Rubberband and Resize, so they compare equal to
			/// those members.
			/// </summary>
			_e223_ = Rubberband,
			_e225_ = Resize
		};

		/// <summary>
		/// getPositions never sets an edge flag without also setting Inside, so a hit near a node's
		/// top left corner yields Inside|Top|Left (value 21), not bare TopLeft (5).
		/// </summary>
		[Flags]
		public enum Positions
		{
			Left = 1,
			Right = 2,
			Top = 4,
			Bottom = 8,
			Inside = 16,
			TopLeft = Top | Left,
			TopRight = Top | Right,
			BottomLeft = Bottom | Left,
			BottomRight = Bottom | Right
		}

		/// <summary>
		/// Static, so only one node in the whole process can be the dragged object at a time;
		/// SetDraggedObject and ResetDraggedObject are the only writers shown.
		/// </summary>
		protected static Mode s_mode;		// Mode of operation
		protected static DrawObject s_draggedObject;		// DrawObject wich shoul be moved
		/// <summary>
		/// Held in absolute, root-level coordinates: SetDraggedObject converts with ToAbsolute, and
		/// getDraggedObject converts back into the caller's local frame.
		/// </summary>
		protected static double s_dragX;		// Coordinates of DrawObject
		protected static double s_dragY;
		protected static Positions s_dragPosition;	// Which part to move

							// Used for rubberband mode
		protected static double s_rubberX, s_rubberY;	// Top-Left-Corner of area to select
		/// <summary>
		/// UpdateRubberband keeps these normalised, so width and height are never negative; the
		/// CurrentMode setter zeroes all four whenever the new mode is not Rubberband.
		/// </summary>
		protected static double s_rubberWidth, s_rubberHeight;	// Width and Height of area to select

		/// <summary>
		/// Parent link, null on the root; GetRoot, ToAbsolute, ToRelative and the root-only
		/// rubberband checks all climb or test it.
		/// </summary>
		private DrawObject m_pre = null;
		protected System.Collections.Generic.List<DrawObject> m_succs = new System.Collections.Generic.List<DrawObject>();
		protected System.Collections.Generic.List<Shape> m_shapes = new System.Collections.Generic.List<Shape>();
		protected double m_x;							// X-Coordinate of this node relative to it's parent
		protected double m_y;							// Y-Coordinate of this node relative to it's parent
		public double m_width;							// Width 
		public double m_height;							// Height
		protected bool m_hidden;							// Whether to draw this node or not
		protected bool m_marked;							// Whether this node and all it's successors are marked or not
		protected bool m_rubberMarked;						// Whether this node is marked temporarily for GUI-Feedback within rubberband-mode
		protected double m_boundingBoxTolerance = 3;			// tolerance for selection of objects
		protected static bool s_fundamentalsMode;						// Shows fundamentals mode
		/// <summary>
		/// Set by OnMoveDraggedObject, applied in draw to marked nodes, and cleared by the
		/// CurrentMode setter and OnMouseUpSuccs.
		/// </summary>
		protected static double s_previewOffsetX = 0, s_previewOffsetY = 0;	// Additional offset (movement of object for preview)

		public static Mode CurrentMode
		{
			get { return s_mode; }
			// Every mode change drops any pending preview shift; the rubberband rectangle survives
			// only when the new mode is Rubberband.
			set
			{
				s_previewOffsetX = 0;
				s_previewOffsetY = 0;

				s_mode = value;
				if (s_mode != Mode.Rubberband)
				{
					s_rubberX = 0;
					s_rubberY = 0;
					s_rubberWidth = 0;
					s_rubberHeight = 0;
				}
			}
		}

		protected DrawObject Pre
		{
			get { return m_pre; }
			set { m_pre = value; }
		}
		public System.Collections.Generic.List<DrawObject> Succs
		{
			get { return m_succs; }
		}
		public System.Collections.Generic.List<Shape> Shapes
		{
			get { return m_shapes; }
		}

		public double X
		{
			get { return m_x; }
			set { m_x = value; }
		}

		public double Y
		{
			get { return m_y; }
			set { m_y = value; }
		}

		public virtual double Width
		{
			get { return m_width; }
			set { m_width = value; }
		}

		public virtual double Height
		{
			get { return m_height; }
			set { m_height = value; }
		}

		public bool Hidden
		{
			get { return m_hidden; }
			set { m_hidden = value; }
		}

		public bool Marked
		{
			get { return m_marked; }
			set { m_marked = value; }
		}

		protected bool RubberMarked
		{
			get { return m_rubberMarked; }
			set { m_rubberMarked = value; }
		}

		protected static bool FundamentalsMode
		{
			get { return s_fundamentalsMode; }
			set { s_fundamentalsMode = value; }
		}

		/// <summary>
		/// Each node adds its own X and Y to the inherited offset before writing, so shapes come
		/// out in absolute coordinates: a child at (5,3) under a root at (10,20), called on the
		/// root with (0,0), writes its line at local (1,1) as (16,24). Shapes go out before
		/// children, and the result is always 0.
		/// </summary>
		public int WriteXml(XmlWriter writer, double offsetX, double offsetY)
		{
			offsetX += X;
			offsetY += Y;

			foreach (Shape p in m_shapes)
				p.WriteXml(writer, offsetX, offsetY);

			foreach (DrawObject dob in Succs)
				dob.WriteXml(writer, offsetX, offsetY);

			return 0;
		}

		/// <summary>
		/// Adds the X and Y of this node and of every ancestor, turning a point in this node's
		/// frame into root-level coordinates; with the child above, (1,1) becomes (16,24). The
		/// do-while counts this node itself even when it is the root.
		/// </summary>
		public void ToAbsolute(ref double x, ref double y)
		{
			DrawObject dp2 = this;
			do
			{
				x += dp2.X;
				y += dp2.Y;
				dp2 = dp2.Pre;
			} while (dp2 != null);
		}

		/// <summary>
		/// Exact inverse of ToAbsolute: for the same child, (16,24) becomes (1,1) again.
		/// </summary>
		public void ToRelative(ref double x, ref double y)
		{
			DrawObject dp2 = this;
			do
			{
				x -= dp2.X;
				y -= dp2.Y;
				dp2 = dp2.Pre;
			} while (dp2 != null);
		}

		/// <summary>
		/// Re-expresses a point given in this node's frame in obj2's frame by adding the difference
		/// of their absolute origins; the copy of x inside t1 and t3 cancels out. Example: this
		/// node at absolute (15,23), obj2 at (10,20), point (1,1) becomes (6,4).
		/// </summary>
		public void ConvertCoordinates(ref double x, ref double y, DrawObject obj2)
		{
			double t1 = x;
			double t2 = y;
			double t3 = x;
			double t4 = y;

			ToAbsolute(ref t1, ref t2);
			obj2.ToAbsolute(ref t3, ref t4);

			x += -t3 + t1;
			y += -t4 + t2;
		}

		/// <summary>
		/// Returns the dragged node or null, plus the stored absolute drag point shifted into the
		/// frame of the node this is called on, not of the dragged node. With nothing dragged, the
		/// point comes back unshifted, as the zeros left by ResetDraggedObject or by static
		/// initialisation.
		/// </summary>
		protected DrawObject getDraggedObject(out double x, out double y, out Positions pos)
		{
			x = s_dragX;
			y = s_dragY;
			pos = s_dragPosition;

			if (s_draggedObject != null)
			{
				double a = 0, b = 0;
				ToAbsolute(ref a, ref b);
				x -= a;
				y -= b;
			}

			return s_draggedObject;
		}

		public static bool IsDragging()
		{
			return s_draggedObject != null;
		}

		public static void ResetDraggedObject()
		{
			s_draggedObject = null;
			s_dragX = 0;
			s_dragY = 0;
			s_dragPosition = 0;
		}

		/// <summary>
		/// Takes a point in this node's frame and stores it absolute, so later calls from any node
		/// can convert it into their own frame.
		/// </summary>
		public void SetDraggedObject(double x, double y, Positions pos)
		{
			s_draggedObject = this;
			ToAbsolute(ref x, ref y);
			s_dragX = x;
			s_dragY = y;
			s_dragPosition = pos;
		}

		/// <summary>
		/// List order is both draw order and event order; the back link lets ToAbsolute and GetRoot
		/// climb from the child.
		/// </summary>
		public void AddSucc(DrawObject obj)
		{
			m_succs.Add(obj);
			obj.Pre = this;
		}

		public void InsertSucc(int index, DrawObject obj)
		{
			m_succs.Insert(index, obj);
			obj.Pre = this;
		}

		public void RemoveSuccAt(int index)
		{
			m_succs.RemoveAt(index);
		}

		/// <summary>
		/// x and y must be in this node's frame. The box is widened by borderTol on every side, and
		/// a point within borderTol of an edge also gets that edge's flag. With Width 100, Height
		/// 50 and tolerance 3: (2,25) gives Inside|Left, (101,52) gives Inside|Right|Bottom, (-5,0)
		/// gives 0. On a node narrower than twice the tolerance, one point can get both Left and
		/// Right.
		/// </summary>
		protected Positions getPositions(double x, double y, double borderTol)
		{
			Positions pos = 0;

			bool inside = x >= -borderTol && x <= Width + borderTol && y >= -borderTol && y <= Height + borderTol;

			if (inside)
				pos |= Positions.Inside;
			if (inside && x <= borderTol)
				pos |= Positions.Left;
			if (inside && x >= Width - borderTol)
				pos |= Positions.Right;
			if (inside && y <= borderTol)
				pos |= Positions.Top;
			if (inside && y >= Height - borderTol)
				pos |= Positions.Bottom;

			return pos;
		}

		/// <summary>
		/// The base version only forwards the notice to every child, hidden ones included.
		/// </summary>
		public virtual void OnMarkChanged()
		{
			foreach (DrawObject dob in Succs)
				dob.OnMarkChanged();
		}

		public void ClearShapes()
		{
			m_shapes.Clear();
		}

		public void AddLine(double x1, double y1, double x2, double y2, double penWidth, DashStyle style, Color color, int layer)
		{
			m_shapes.Add(new LineShape(x1, y1, x2, y2, penWidth, style, color, layer));
		}

		public void AddRectangle(double x, double y, double width, double height, DashStyle style, Color color, Color fillColor, int layer)
		{
			m_shapes.Add(new RectangleShape(x, y, width, height, style, color, fillColor, layer));
		}

		public void AddEllipse(double cx, double cy, double rx, double ry, DashStyle style, Color color, Color fillingColor, int layer)
		{
			m_shapes.Add(new EllipseShape(cx, cy, rx, ry, style, color, fillingColor, layer));
		}

		public void AddText(TextShape box)
		{
			m_shapes.Add(box);
		}

		public void AddText(double x, double y, double width, double height, string txt, string fontName, double fontHeight, System.Drawing.FontStyle style, TextShape.Alignment alignment, bool wrap, Color fontColor, Color fillColor, int layer, bool autoSize, bool editable, string key, string format, string field, string table)
		{
			m_shapes.Add(new TextShape(x, y, width, height, txt, fontName, fontHeight, style, alignment, wrap, fontColor, fillColor, layer, autoSize, editable, key, format, field, table));
		}

		/// <summary>
		/// Shorter overload: passes an empty format and null field and table.
		/// </summary>
		public void AddText(double x, double y, double width, double height, string txt, string fontName, double fontHeight, System.Drawing.FontStyle style, TextShape.Alignment alignment, bool wrap, Color fontColor, Color fillColor, int layer, bool autoSize, bool editable, string key)
		{
			m_shapes.Add(new TextShape(x, y, width, height, txt, fontName, fontHeight, style, alignment, wrap, fontColor, fillColor, layer, autoSize, editable, key, "", null, null));
		}

		/// <summary>
		/// Follows Pre links until one is null; on a root it returns the node itself.
		/// </summary>
		public DrawObject GetRoot()
		{
			DrawObject p = this;

			while (p.Pre != null)
				p = p.Pre;

			return p;
		}

		/// <summary>
		/// Clears marks across the whole tree that contains this node, not only its subtree;
		/// returns 1 if any node was marked, else 0.
		/// </summary>
		public int UnmarkAll()
		{
			DrawObject objRoot = GetRoot();
			int result = objRoot.Unmark();

			return result;
		}

		/// <summary>
		/// Every child is visited even after a hit, because the call is not short-circuited, so the
		/// whole subtree ends unmarked. res becomes 1 if this node or any descendant was marked.
		/// RubberMarked is left as it is, and OnMarkChanged is not called.
		/// </summary>
		public int Unmark()
		{
			int res = 0;

			if (Marked)
			{
				Marked = false;
				res = 1;
			}

			foreach (DrawObject dob in this.Succs)
				if (dob.Unmark() != 0)
					res = 1;

			return res;
		}

		//For Nested Report
		public GraphicObjectPanel RootReport
		{
			// The getter reads Report from the root, while the setter writes this node's own
			// field; the two refer to the same field only when called on the root.
			get
			{
				return GetRoot().Report;
			}

			set
			{
				Report = value;
			}
		}

		/// <summary>
		/// Both virtual members do nothing here, so a plain Shape or a CustomShape neither draws
		/// nor exports anything. The layer starts at 1, and each subclass constructor shown
		/// overwrites it.
		/// </summary>
		public class Shape : IShapeExport
		{
			protected int m_symbolLayer = 1;

			public int SymbolLayer { get { return m_symbolLayer; } }
			/// <summary>
			/// The interface members only forward to the layer field and to WriteXml, so an
			/// override of WriteXml also changes what the interface writes.
			/// </summary>
			public int _f3ec4_ => m_symbolLayer;
			public void _f66f8_(XmlWriter writer, double offsetX, double offsetY) { WriteXml(writer, offsetX, offsetY); }

			public virtual void WriteXml(XmlWriter writer, double offsetX, double offsetY) { }
			public virtual void draw(Graphics dc, double offsetX, double offsetY, double zoom, int drawMode) { }
		}

		/// <summary>A primitive as the table export reads it: its layer and its XML.</summary>
		public interface IShapeExport
		{
			int _f3ec4_ { get; }
			void _f66f8_(XmlWriter writer, double offsetX, double offsetY);
		}

		public class LineShape : Shape
		{
			private double m_x1, m_y1, m_x2, m_y2;
			private DashStyle m_style;
			private Color m_color = Color.Black;
			private double m_penWidth = 1;

			public LineShape(double x1, double y1, double x2, double y2, double penWidth, DashStyle style, Color color, int layer)
			{
				m_x1 = x1;
				m_y1 = y1;
				m_x2 = x2;
				m_y2 = y2;
				m_style = style;
				m_color = color;
				m_penWidth = penWidth;
				m_symbolLayer = layer;
			}

			/// <summary>
			/// Coordinates are shifted by the accumulated offset. x2 or y2 is left out when it lies
			/// within 0.01 of the start, so a vertical line from (0,0) to (0,10) writes only x1, y1
			/// and y2. Style, pen-width and color are written only when they differ from solid (0),
			/// 1 and black.
			/// </summary>
			public override void WriteXml(XmlWriter writer, double offsetX, double offsetY)
			{
				writer.WriteStartElement("line");

				writer.WriteAttributeString("x1", Tools.double2String(m_x1 + offsetX));
				writer.WriteAttributeString("y1", Tools.double2String(m_y1 + offsetY));
				if (Math.Abs(m_x1 - m_x2) > 0.01) writer.WriteAttributeString("x2", Tools.double2String(m_x2 + offsetX));
				if (Math.Abs(m_y1 - m_y2) > 0.01) writer.WriteAttributeString("y2", Tools.double2String(m_y2 + offsetY));

				if (m_style != 0) writer.WriteAttributeString("style", Tools.dashStyle2String(m_style));
				if (m_penWidth != 1) writer.WriteAttributeString("pen-width", Tools.double2String(m_penWidth));
				if (m_color != Color.Black) writer.WriteAttributeString("color", Tools.color2String(m_color));

				writer.WriteEndElement();
			}

			/// <summary>
			/// The cached pen is keyed by color and width only, so its DashStyle is set on every
			/// call; another shape using the same pen may have changed it.
			/// </summary>
			public override void draw(Graphics dc, double offsetX, double offsetY, double zoom, int drawMode)
			{
				Pen pen = DrawObject.SHARED_RESOURCES.GetPen(m_color, m_penWidth);
				pen.DashStyle = m_style;
				dc.DrawLine(pen, (float)(m_x1 + offsetX), (float)(m_y1 + offsetY), (float)(m_x2 + offsetX), (float)(m_y2 + offsetY));
			}
		}

		public class EllipseShape : Shape
		{
			private double m_cx, m_cy, m_rx, m_ry;
			private DashStyle m_style;
			private Color m_color = Color.Black;
			private double m_penWidth = 1;
			private Color m_fillColor = Color.Transparent;

			/// <summary>
			/// The constructor sets no pen width, so m_penWidth stays at 1 for every ellipse.
			/// </summary>
			public EllipseShape(double cx, double cy, double rx, double ry, DashStyle style, Color color, Color fillColor, int layer)
			{
				m_cx = cx;
				m_cy = cy;
				m_rx = rx;
				m_ry = ry;
				m_color = color;
				m_fillColor = fillColor;
				m_style = style;
				m_symbolLayer = layer;
			}

			/// <summary>
			/// The centre is shifted by the offset; the radii are written as stored.
			/// </summary>
			public override void WriteXml(XmlWriter writer, double offsetX, double offsetY)
			{
				writer.WriteStartElement("ellipse");

				writer.WriteAttributeString("cx", Tools.double2String(m_cx + offsetX));
				writer.WriteAttributeString("cy", Tools.double2String(m_cy + offsetY));
				writer.WriteAttributeString("rx", Tools.double2String(m_rx));
				writer.WriteAttributeString("ry", Tools.double2String(m_ry));

				if (m_color != Color.Black) writer.WriteAttributeString("color", Tools.color2String(m_color));
				if (m_fillColor != Color.Transparent) writer.WriteAttributeString("fill-color", Tools.color2String(m_fillColor));

				writer.WriteEndElement();
			}

			/// <summary>
			/// GDI+ takes a bounding box, so its top left is the centre minus the radius and its
			/// size is twice the radius: centre (10,5) with radii (4,2) at zero offset gives a box
			/// at (6,3) sized 8 by 4. The fill goes first so the outline stays on top, and a
			/// transparent fill skips the fill step.
			/// </summary>
			public override void draw(Graphics dc, double offsetX, double offsetY, double zoom, int drawMode)
			{
				SolidBrush brush;

				if (m_fillColor != Color.Transparent)
				{
					brush = SHARED_RESOURCES.GetBrush(m_fillColor);

					dc.FillEllipse(brush, (float)(m_cx - m_rx + offsetX), (float)(m_cy - m_ry + offsetY), (float)(2 * m_rx), (float)(2 * m_ry));
				}

				Pen pen = SHARED_RESOURCES.GetPen(m_color, m_penWidth);
				pen.DashStyle = m_style;
				dc.DrawEllipse(pen, (float)(m_cx - m_rx + offsetX), (float)(m_cy - m_ry + offsetY), (float)(2 * m_rx), (float)(2 * m_ry));
			}
		}

		public class RectangleShape : Shape
		{
			private double m_x, m_y, m_width, m_height;
			private DashStyle m_style;
			private Color m_color = Color.Black;
			private double m_penWidth = 1;
			private Color m_fillColor = Color.Transparent;

			public RectangleShape(double x, double y, double width, double height, DashStyle style, Color color, Color fillColor, int layer)
			{
				m_x = x;
				m_y = y;
				m_width = width;
				m_height = height;
				m_color = color;
				m_fillColor = fillColor;
				m_style = style;
				m_symbolLayer = layer;
			}

			/// <summary>
			/// Only the corner is shifted by the offset; width and height are written as stored.
			/// </summary>
			public override void WriteXml(XmlWriter writer, double offsetX, double offsetY)
			{
				writer.WriteStartElement("rect");

				writer.WriteAttributeString("x1", Tools.double2String(m_x + offsetX));
				writer.WriteAttributeString("y1", Tools.double2String(m_y + offsetY));
				writer.WriteAttributeString("width", Tools.double2String(m_width));
				writer.WriteAttributeString("height", Tools.double2String(m_height));

				if (m_color != Color.Black) writer.WriteAttributeString("color", Tools.color2String(m_color));
				if (m_fillColor != Color.Transparent) writer.WriteAttributeString("fill-color", Tools.color2String(m_fillColor));

				writer.WriteEndElement();
			}

			/// <summary>
			/// Fill first and outline second, as in EllipseShape; a transparent fill colour skips
			/// the fill.
			/// </summary>
			public override void draw(Graphics dc, double offsetX, double offsetY, double zoom, int drawMode)
			{
				SolidBrush brush;

				if (m_fillColor != Color.Transparent)
				{
					brush = SHARED_RESOURCES.GetBrush(m_fillColor);

					dc.FillRectangle(brush, (float)(m_x + offsetX), (float)(m_y + offsetY), (float)m_width, (float)m_height);
				}

				Pen pen = SHARED_RESOURCES.GetPen(m_color, m_penWidth);
				pen.DashStyle = m_style;
				dc.DrawRectangle(pen, (float)(m_x + offsetX), (float)(m_y + offsetY), (float)m_width, (float)m_height);
			}
		}

		public class CustomShape : Shape
		{
		}

		//Text Box
		public class TextShape : Shape
		{
			private string m_text, m_fontName;
			/// <summary>
			/// GetFont substitutes this name whenever a shape's font name is null.
			/// </summary>
			public static string FONT_DEFAULT = "Arial";
			private double m_x, m_y, m_width, m_height, m_fontHeight;
			/// <summary>
			/// A font height at or below -0.5 counts as unset: WriteXml omits it and GetFont
			/// substitutes this value.
			/// </summary>
			public static double FONT_HEIGHT_DEFAULT = 10;
			private System.Drawing.FontStyle m_fontStyle;
			public static System.Drawing.FontStyle FONT_STYLE_DEFAULT = System.Drawing.FontStyle.Regular;
			private Color m_fontColor;
			public static Color COLOR_DEFAULT = Color.Black;
			private TextShape.Alignment m_alignment;
			/// <summary>
			/// Left with vertical centring is exactly the combination for which WriteXml writes
			/// neither halign nor valign.
			/// </summary>
			public static TextShape.Alignment ALIGNMENT_DEFAULT = Alignment.Left | Alignment.CenterV;
			private bool m_wrap;
			public static bool AUTOWRAP_DEFAULT = false;
			private Color m_fillColor;
			public static Color FILL_COLOR_DEFAULT = Color.Transparent;
			private bool m_autoSize;
			public static bool AUTOSIZE_DEFAULT = false;

			private bool m_editable;
			private string m_key, m_field, m_table;
			public string Format = "";

			public double X
			{
				get { return m_x; }
				set { m_x = value; }
			}

			public double Y
			{
				get { return m_y; }
				set { m_y = value; }
			}

			public double Width
			{
				get { return m_width; }
				set { m_width = value; }
			}

			public double Height
			{
				get { return m_height; }
				set { m_height = value; }
			}

			public string Text
			{
				get { return m_text; }
				set { m_text = value; }
			}

			public string FontName
			{
				get { return m_fontName; }
				set { m_fontName = value; }
			}

			public double FontHeight
			{
				get { return m_fontHeight; }
				set { m_fontHeight = value; }
			}

			public System.Drawing.FontStyle Style
			{
				get { return m_fontStyle; }
				set { m_fontStyle = value; }
			}

			public TextShape.Alignment TextAlignment
			{
				get { return m_alignment; }
				set { m_alignment = value; }
			}

			public bool Wrap
			{
				get { return m_wrap; }
				set { m_wrap = value; }
			}

			public Color FontColor
			{
				get { return m_fontColor; }
				set { m_fontColor = value; }
			}

			public Color FillColor
			{
				get { return m_fillColor; }
				set { m_fillColor = value; }
			}

			public bool AutoSize
			{
				get { return m_autoSize; }
				set { m_autoSize = value; }
			}

			public bool Editable
			{
				get { return m_editable; }
				set { m_editable = value; }
			}

			public string Key
			{
				get { return m_key; }
				set { m_key = value; }
			}

			public string Field
			{
				get { return m_field; }
				set { m_field = value; }
			}

			public string Table
			{
				get { return m_table; }
				set { m_table = value; }
			}

			/// <summary>
			/// Horizontal (Left, CenterH, Right) and vertical (Top, CenterV, Bottom) flags are
			/// independent bits. When several flags of one axis are set, GetStringFormat lets the
			/// later check win: Right over CenterH over Left, and Bottom over CenterV over Top.
			/// </summary>
			[Flags]
			public enum Alignment
			{
				Left = 1,
				CenterH = 2,	// valid with Left or Right
				Right = 4,
				Top = 8,
				CenterV = 16,	// valid with Top or Bottom
				Bottom = 32,
				Center = CenterH | CenterV
			}

			public TextShape(double x, double y, double width, double height, string txt, string fontName, double fontHeight, System.Drawing.FontStyle style, TextShape.Alignment alignment, bool wrap, Color fontColor, Color fillColor, int layer, bool autoSize, bool editable, string key, string format, string field, string table)
			{
				m_x = x;
				m_y = y;
				m_width = width;
				m_height = height;
				m_text = txt;
				m_fontName = fontName;
				m_fontHeight = fontHeight;
				m_fontStyle = style;
				m_alignment = alignment;
				m_wrap = wrap;
				m_fontColor = fontColor;
				m_fillColor = fillColor;
				m_symbolLayer = layer;
				m_autoSize = autoSize;
				m_editable = editable;
				m_key = key;
				Format = format;
				m_field = field;
				m_table = table;
			}

			/// <summary>
			/// font is written only when a name is set, and height only when above -0.5, matching
			/// the unset markers from which GetFont falls back to the defaults.
			/// </summary>
			public override void WriteXml(XmlWriter writer, double offsetX, double offsetY)
			{
				writer.WriteStartElement("text");

				writer.WriteAttributeString("x1", Tools.double2String(m_x + offsetX));
				writer.WriteAttributeString("y1", Tools.double2String(m_y + offsetY));
				if (m_fontName != null) writer.WriteAttributeString("font", m_fontName);
				if (m_fontHeight > -0.5) writer.WriteAttributeString("height", Tools.double2String(m_fontHeight));
				if (m_fontStyle != 0) writer.WriteAttributeString("style", Tools.fontStyle2String(m_fontStyle));
				if (m_fontColor != Color.Black) writer.WriteAttributeString("color", Tools.color2String(m_fontColor));
				// Left and CenterV write no attribute, so they are the implied defaults. If both
				// CenterH and Right are set, halign is written once as right, as in drawing.
				if ((m_alignment & TextShape.Alignment.Right) > 0) writer.WriteAttributeString("halign", "right");
				else if ((m_alignment & TextShape.Alignment.CenterH) > 0) writer.WriteAttributeString("halign", "center");
				// Top and Bottom are tested separately from each other; CenterV alone writes no
				// valign.
				if ((m_alignment & TextShape.Alignment.Top) > 0) writer.WriteAttributeString("valign", "top");
				if ((m_alignment & TextShape.Alignment.Bottom) > 0) writer.WriteAttributeString("valign", "bottom");

				// A text made of one NUL character is written as a single space; the writer's
				// default character checking rejects NUL in text content.
				writer.WriteString(m_text == "\0" ? " " : m_text);

				writer.WriteEndElement();
			}

			/// <summary>
			/// GetFont resolves a null font name and an unset height. The text is laid out in the
			/// box at the offset position, trimmed with an ellipsis when it does not fit, and kept
			/// to one line unless Wrap is set.
			/// </summary>
			public override void draw(Graphics dc, double offsetX, double offsetY, double zoom, int drawMode)
			{
				Font font = SHARED_RESOURCES.GetFont(m_fontName, m_fontHeight, (m_fontStyle != 0 ? m_fontStyle : 0));
				SolidBrush brush = SHARED_RESOURCES.GetBrush(m_fontColor);
				StringFormat stringFormat = SHARED_RESOURCES.GetStringFormat(m_alignment, m_wrap);

				dc.DrawString(m_text, font, brush, new RectangleF((float)(m_x + offsetX), (float)(m_y + offsetY), (float)m_width, (float)m_height), stringFormat);
			}
		}

		/// <summary>
		/// Caches GDI+ objects in four hashtables, each fronted by a one-entry last-used slot, so
		/// repeated requests for the same key skip the table lookup. The key structs use default
		/// value equality, so equal colours, sizes and flags map to one cached object. Every object
		/// handed out is shared, and the cache keeps ownership until DisposeAll.
		/// </summary>
		public class SharedResources
		{
			private Pen m_lastPen;
			private System.Drawing.SolidBrush m_lastBrush;
			private System.Drawing.Font m_lastFont;
			private StringFormat m_lastFormat;
			private System.Collections.Hashtable m_pens = new System.Collections.Hashtable();
			private System.Collections.Hashtable m_brushes = new System.Collections.Hashtable();
			private System.Collections.Hashtable m_fonts = new System.Collections.Hashtable();
			private System.Collections.Hashtable m_formats = new System.Collections.Hashtable();
			/// <summary>
			/// These initial keys only fill the slots; the null checks on m_lastPen and the other
			/// last objects send every first request to the hashtables.
			/// </summary>
			private PenKey m_lastPenKey = new PenKey(Color.Black, double.NaN);
			private Color m_lastBrushColor = Color.Black;
			private FontKey m_lastFontKey = new FontKey(null, double.NaN, System.Drawing.FontStyle.Regular);
			private FormatKey m_lastFormatKey = new FormatKey(0, false);

			public struct PenKey
			{
				private Color color;
				private double width;

				public PenKey(Color c, double w)
				{
					color = c;
					width = w;
				}
			}

			public struct FontKey
			{
				private String font;
				private double height;
				private System.Drawing.FontStyle style;

				public FontKey(String f, double h, System.Drawing.FontStyle s)
				{
					font = f;
					height = h;
					style = s;
				}
			}

			public struct FormatKey
			{
				private TextShape.Alignment allignment;
				private bool wrap;

				public FormatKey(TextShape.Alignment a, bool w)
				{
					allignment = a;
					wrap = w;
				}
			}

			/// <summary>
			/// Disposes every cached object but leaves the tables and last-used slots filled, so
			/// this set must not hand out objects afterwards; DisposeSharedResources drops the
			/// static reference so that the next access builds a fresh set.
			/// </summary>
			public void DisposeAll()
			{
				foreach (DictionaryEntry e in m_pens)
					((Pen)e.Value).Dispose();

				foreach (DictionaryEntry e in m_brushes)
					((SolidBrush)e.Value).Dispose();

				foreach (DictionaryEntry e in m_fonts)
					((Font)e.Value).Dispose();

				foreach (DictionaryEntry e in m_formats)
					((StringFormat)e.Value).Dispose();
			}

			/// <summary>
			/// The finalizer disposes whatever is still cached when the set is collected.
			/// </summary>
			~SharedResources()
			{
				DisposeAll();
			}

			/// <summary>
			/// Example: two black width-1 lines in a row hit the last-used slot. A red line then
			/// misses it, looks up the table, creates and stores a new pen if absent, and becomes
			/// the new slot. The Hashtable indexer returns null for a missing key, and that null
			/// triggers creation.
			/// </summary>
			public Pen GetPen(Color color, double width)
			{
				PenKey key = new PenKey(color, width);
				if (m_lastPen != null && key.Equals(m_lastPenKey))
					return m_lastPen;
				else
				{
					m_lastPenKey = key;
					m_lastPen = (Pen)m_pens[key];
					if (m_lastPen == null)
					{
						m_lastPen = new Pen(color, (float)width);
						m_pens.Add(key, m_lastPen);
					}

					return m_lastPen;
				}
			}

			/// <summary>
			/// Keyed by the Color value itself. Color equality also compares the name and
			/// known-colour state, so Color.Red and the same ARGB built with FromArgb get separate
			/// brushes.
			/// </summary>
			public System.Drawing.SolidBrush GetBrush(Color fillColor)
			{
				if (m_lastBrush != null && fillColor == m_lastBrushColor)
					return m_lastBrush;
				else
				{
					m_lastBrushColor = fillColor;
					m_lastBrush = (System.Drawing.SolidBrush)m_brushes[fillColor];
					if (m_lastBrush == null)
					{
						m_lastBrush = new System.Drawing.SolidBrush(fillColor);
						m_brushes.Add((object)fillColor, (object)m_lastBrush);
					}
					return m_lastBrush;
				}
			}

			/// <summary>
			/// A null name becomes FONT_DEFAULT, and any height at or below -0.5 becomes
			/// FONT_HEIGHT_DEFAULT, before the key is built, so all unset requests share one font.
			/// Example: (null, -1, Bold) resolves to the default name at height 10 in bold.
			/// </summary>
			public System.Drawing.Font GetFont(string font, double height, System.Drawing.FontStyle style)
			{
				if (font == null)
					font = TextShape.FONT_DEFAULT;
				height = height > -0.5 ? height : TextShape.FONT_HEIGHT_DEFAULT;

				FontKey key = new FontKey(font, height, style);
				if (m_lastFont != null && key.Equals(m_lastFontKey))
					return m_lastFont;
				else
				{
					m_lastFontKey = key;
					m_lastFont = (System.Drawing.Font)m_fonts[key];
					if (m_lastFont == null)
					{
						m_lastFont = new System.Drawing.Font(font, (float)height, style);
						m_fonts.Add(key, m_lastFont);
					}
					return m_lastFont;
				}
			}

			/// <summary>
			/// Axes with no flag set keep StringFormat's near alignment. Example: Left|CenterV
			/// without wrap gives Near horizontally, Center vertically, and NoWrap.
			/// </summary>
			public StringFormat GetStringFormat(TextShape.Alignment allignment, bool wrap)
			{
				FormatKey key = new FormatKey(allignment, wrap);
				if (m_lastFormat != null && key.Equals(m_lastFormatKey))
					return m_lastFormat;
				else
				{
					m_lastFormatKey = key;
					m_lastFormat = (StringFormat)m_formats[key];
					if (m_lastFormat == null)
					{
						m_lastFormat = new StringFormat();
						// NoWrap is added only when wrapping is off, so Wrap true keeps the
						// default line wrapping.
						if (!wrap)
							m_lastFormat.FormatFlags |= StringFormatFlags.NoWrap;
						// The checks run in a fixed order and each overwrites the previous result,
						// which decides the winner when flags of one axis are combined.
						if ((allignment & TextShape.Alignment.Left) > 0)
							m_lastFormat.Alignment = StringAlignment.Near;
						if ((allignment & TextShape.Alignment.CenterH) > 0)
							m_lastFormat.Alignment = StringAlignment.Center;
						if ((allignment & TextShape.Alignment.Right) > 0)
							m_lastFormat.Alignment = StringAlignment.Far;
						if ((allignment & TextShape.Alignment.Top) > 0)
							m_lastFormat.LineAlignment = StringAlignment.Near;
						if ((allignment & TextShape.Alignment.CenterV) > 0)
							m_lastFormat.LineAlignment = StringAlignment.Center;
						if ((allignment & TextShape.Alignment.Bottom) > 0)
							m_lastFormat.LineAlignment = StringAlignment.Far;
						m_lastFormat.Trimming |= StringTrimming.EllipsisCharacter;

						m_formats.Add(key, m_lastFormat);
					}
					return m_lastFormat;
				}
			}
		}


		/// <summary>
		/// Static and created lazily by SHARED_RESOURCES, so every node and shape draws from one
		/// set.
		/// </summary>
		private static SharedResources SHARED_RESOURCES_;

		public static bool ZoomFlag;
		public static ToolStripStatusLabel StatusLabel;

		public GraphicObjectPanel Report;

		/// <summary>
		/// A single pending callback and its argument, shared by all nodes; SetPostAction and
		/// runPostAction are the only users shown.
		/// </summary>
		protected static object POST_ACTION_ARGS;
		protected static PostAction POST_ACTION;
		public delegate int PostAction(object args);

		/// <summary>
		/// Although this is an instance method, it clears the static set for every node; the next
		/// SHARED_RESOURCES access creates a new, empty one.
		/// </summary>
		public void DisposeSharedResources()
		{
			if (SHARED_RESOURCES_ != null)
			{
				SHARED_RESOURCES_.DisposeAll();
				SHARED_RESOURCES_ = null;
			}
		}

		/// <summary>
		/// Creates the set on first access after startup or after DisposeSharedResources.
		/// </summary>
		public static SharedResources SHARED_RESOURCES
		{
			get
			{
				if (SHARED_RESOURCES_ == null)
				{
					SHARED_RESOURCES_ = new SharedResources();
				}
				return SHARED_RESOURCES_;
			}
		}

		/// <summary>
		/// Children are tried in list order, and a hidden parent or hidden child is skipped. Each
		/// child gets the point shifted into its own frame, rounded by adding 0.5 before the int
		/// cast: X 10 with child X 3.4 gives 7.1, so 7, while X 1 gives -1.9, which truncates to
		/// -1. Dispatch stops at the first child that sets handled, and the last non-zero child
		/// result is returned.
		/// </summary>
		protected int OnMouseDownSuccs(MouseEventArgs args, ref bool handled)
		{
			int res = 0;

			if (Hidden == true)
				return res;

			foreach (DrawObject dob in Succs)
			{
				if (dob.Hidden == true)
					continue;

				MouseEventArgs args2 = new MouseEventArgs(args.Button, args.Clicks, (int)(args.X - dob.X + 0.5), (int)(args.Y - dob.Y + 0.5), args.Delta);
				int tmp = dob.OnMouseDown_(args2, ref handled);

				if (tmp != 0)
					res = tmp;
				if (handled)
					break;
			}

			return res;
		}

		/// <summary>
		/// The base version only forwards to the children; overrides can handle this node and call
		/// OnMouseDownSuccs themselves.
		/// </summary>
		public virtual int OnMouseDown_(MouseEventArgs args, ref bool handled)
		{
			return this.OnMouseDownSuccs(args, ref handled);
		}

		/// <summary>
		/// Replaces any pending action; only one is held for the whole process.
		/// </summary>
		public void SetPostAction(PostAction action, Object args)
		{
			POST_ACTION = action;
			POST_ACTION_ARGS = args;
		}

		/// <summary>
		/// Clears the action after it runs, so each one runs at most once; with none pending it
		/// returns 0. If the action throws, the clearing line is not reached and the action stays
		/// set.
		/// </summary>
		protected int runPostAction()
		{
			int res;

			if (POST_ACTION == null)
				return 0;

			res = POST_ACTION(POST_ACTION_ARGS);
			POST_ACTION = null;

			return res;
		}

		/// <summary>
		/// The preview offsets are cleared before the hidden check, so a mouse up ends any drag
		/// preview even on a hidden node; dispatch then works as in OnMouseDownSuccs.
		/// </summary>
		protected int OnMouseUpSuccs(MouseEventArgs args, ref bool handled)
		{
			int res = 0;

			s_previewOffsetX = 0;
			s_previewOffsetY = 0;

			if (Hidden == true)
				return res;

			foreach (DrawObject dob in Succs)
			{
				if (dob.Hidden == true)
					continue;

				MouseEventArgs args2 = new MouseEventArgs(args.Button, args.Clicks, (int)(args.X - dob.X + 0.5), (int)(args.Y - dob.Y + 0.5), args.Delta);
				int tmp = dob.OnMouseUp_(args2, ref handled);

				if (tmp != 0)
					res = tmp;
				if (handled)
					break;
			}

			return res;
		}

		public virtual int OnMouseUp_(MouseEventArgs args, ref bool handled)
		{
			return this.OnMouseUpSuccs(args, ref handled);
		}

		/// <summary>
		/// Only the dragged node records a preview shift: the current point minus the drag start,
		/// both in this node's frame. Example: a drag started at local (10,10) with the pointer now
		/// at (25,12) gives a preview offset of (15,2) and returns 1. Any other node returns 0 and
		/// changes nothing.
		/// </summary>
		protected int OnMoveDraggedObject(double x, double y)
		{
			DrawObject draggedObject = null;
			double dragX = 0, dragY = 0;
			Positions pos;

			draggedObject = getDraggedObject(out dragX, out dragY, out pos);

			if (draggedObject == this)
			{
				s_previewOffsetX = x - dragX;
				s_previewOffsetY = y - dragY;

				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Only the root updates the rubberband, and it does so even when a child later handles the
		/// move; a child's non-zero result replaces the root's 1. Child coordinates stay doubles
		/// here, without the rounding used for button events.
		/// </summary>
		protected int OnMouseMoveSuccs(double x, double y, ref bool handled)
		{
			int res = 0;

			if (Hidden == true)
				return res;

			if (Pre == null && CurrentMode == Mode.Rubberband)
			{
				UpdateRubberband(x, y);
				res = 1;
			}

			foreach (DrawObject dob in Succs)
			{
				if (dob.Hidden == true)
					continue;

				int tmp = dob.OnMouseMove_(x - dob.X, y - dob.Y, ref handled);

				if (tmp != 0)
					res = tmp;
				if (handled)
					break;
			}

			return res;
		}

		public virtual int OnMouseMove_(double x, double y, ref bool handled)
		{
			return this.OnMouseMoveSuccs(x, y, ref handled);
		}

		/// <summary>
		/// Same order, skipping and early stop as the other dispatchers, with unrounded double
		/// coordinates.
		/// </summary>
		protected int OnMouseDoubleClickSuccs(double x, double y, ref bool handled)
		{
			int res = 0;

			if (Hidden == true)
				return res;

			foreach (DrawObject dob in Succs)
			{
				if (dob.Hidden == true)
					continue;

				int tmp = dob.OnMouseDoubleClick_(x - dob.X, y - dob.Y, ref handled);

				if (tmp != 0)
					res = tmp;
				if (handled)
					break;
			}

			return res;
		}

		public virtual int OnMouseDoubleClick_(double x, double y, ref bool handled)
		{
			return this.OnMouseDoubleClickSuccs(x, y, ref handled);
		}

		/// <summary>
		/// Key events carry no position, so the same args go to each visible child until one sets
		/// handled.
		/// </summary>
		protected int OnKeyPressSuccs(KeyPressEventArgs e, ref bool handled)
		{
			int res = 0;

			if (Hidden == true)
				return res;

			foreach (DrawObject dob in Succs)
			{
				if (dob.Hidden == true)
					continue;

				int tmp = dob.OnKeyPress_(e, ref handled);
				if (tmp != 0)
					res = tmp;
				if (handled)
					break;
			}

			return res;
		}

		public virtual int OnKeyPress_(KeyPressEventArgs e, ref bool handled)
		{
			return this.OnKeyPressSuccs(e, ref handled);
		}

		/// <summary>
		/// There is no handled flag or result here: every visible child is told to abort.
		/// </summary>
		protected void OnAbortSuccs()
		{
			if (Hidden == true)
				return;

			foreach (DrawObject dob in Succs)
			{
				if (dob.Hidden == true)
					continue;

				dob.OnAbort();
			}
		}

		public virtual void OnAbort()
		{
			OnAbortSuccs();
		}

		/// <summary>
		/// Spans the rectangle between the stored drag point and the pointer, normalised so width
		/// and height are non-negative: anchor (50,40) and pointer (20,60) give corner (20,40)
		/// sized 30 by 20. The values pass through float, so only float precision is kept.
		/// </summary>
		private void UpdateRubberband(double x, double y)
		{
			s_rubberX = (float)(x < s_dragX ? x : s_dragX);
			s_rubberY = (float)(y < s_dragY ? y : s_dragY);
			s_rubberWidth = (float)System.Math.Abs(x - s_dragX);
			s_rubberHeight = (float)System.Math.Abs(y - s_dragY);
		}

		// calculate whether this object lies within the rubberband
		public int UpdateRubberMark()
		{
			// Compares this node's absolute box with the rubberband. RectangleF.Intersect returns
			// an empty rectangle when the two do not overlap, and touching edges or a zero-size
			// band also count as empty. OnMarkChanged runs, and 1 is returned, only when
			// RubberMarked actually flips, so a repeated call with the same band returns 0.
			double absX = 0, absY = 0;
			RectangleF r1, r2;

			ToAbsolute(ref absX, ref absY);

			r1 = new RectangleF((float)s_rubberX, (float)s_rubberY, (float)s_rubberWidth, (float)s_rubberHeight);
			r2 = new RectangleF((float)absX, (float)absY, (float)Width, (float)Height);
			r1 = RectangleF.Intersect(r1, r2);

			if (r1.IsEmpty)
			{
				if (RubberMarked)
				{
					RubberMarked = false;
					OnMarkChanged();
					return 1;
				}
			}
			else
			{
				if (!RubberMarked)
				{
					RubberMarked = true;
					OnMarkChanged();
					return 1;
				}
			}

			return 0;
		}

		/// <summary>
		/// Equality with the modifier set means Control held alone; Control with Shift held returns
		/// false, and IsShiftPressed follows the same rule.
		/// </summary>
		public static bool IsControlPressed()
		{
			return Control.ModifierKeys == Keys.Control;
		}

		public static bool IsShiftPressed()
		{
			return Control.ModifierKeys == Keys.Shift;
		}

		/// <summary>
		/// A hidden node skips its whole subtree. While any node is being dragged in Default mode,
		/// a marked node draws shifted by the preview offset, and its children inherit that shift
		/// through offsetX and offsetY. Children are drawn before this node's own shapes, so the
		/// node's shapes paint over them. Always returns 0.
		/// </summary>
		public int draw(Graphics dc, double offsetX, double offsetY, double zoom, int drawMode)
		{
			if (Hidden == true)
				return 0;

			offsetX += X;
			offsetY += Y;

			double dx = 0, dy = 0;

			Positions pos;

			if (getDraggedObject(out dx, out dy, out pos) != null && CurrentMode == Mode.Default && Marked == true)
			{
				offsetX += s_previewOffsetX;
				offsetY += s_previewOffsetY;
			}

			foreach (DrawObject dob in Succs)
			{
				dob.draw(dc, offsetX, offsetY, zoom, drawMode);
			}

			foreach (Shape p in m_shapes)
				p.draw(dc, offsetX, offsetY, zoom, drawMode);

			// The root draws the dotted band last, on top of everything else, through a throwaway
			// RectangleShape; the band is shifted by the root's offset, which includes the preview
			// shift when that applies.
			if (Pre == null && CurrentMode == Mode.Rubberband)
				(new RectangleShape(s_rubberX, s_rubberY, s_rubberWidth, s_rubberHeight, DashStyle.Dot, Color.Black, Color.Transparent, 1)).draw(dc, offsetX, offsetY, zoom, drawMode);

			return 0;
		}
	}
}
