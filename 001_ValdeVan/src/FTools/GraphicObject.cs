using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FTools
{
	/// <summary>
	/// The drawing object under the names the table, the object panel (GraphicObjectPanel) and the controls
	/// built on it use; RebuildPrimitives rebuilds the primitives of the object and its successors.
	/// </summary>
	public class GraphicObject : FTDrawing
	{
		/// <summary>Set while the mouse drags an object of the panel.</summary>
		public static bool Dragging;

		public static bool _f66f7_
		{
			get { return AppliedA9; }
			set { AppliedA9 = value; }
		}

		public static Mode _f66f2_
		{
			get { return CurrentMode; }
			set { CurrentMode = value; }
		}

		public static bool _f66fc_() { return IsDragging(); }
		public static void _f66fd_() { ResetDraggedObject(); }
		public static bool _f673a_() { return IsControlPressed(); }

		public double _f66f0_
		{
			get { return m_width; }
			set { m_width = value; }
		}

		public bool _f66f5_
		{
			get { return Hidden; }
			set { Hidden = value; }
		}

		public bool _f66f6_
		{
			get { return Marked; }
			set { Marked = value; }
		}

		public GraphicObjectPanel _f6733_
		{
			get { return Report; }
			set { Report = value; }
		}

		public List<DrawObject> _f66f3_ => Succs;
		public List<Shape> _f66f4_ => Shapes;

		public void _f66fe_(double x, double y, Positions pos) { SetDraggedObject(x, y, pos); }
		public void _f66ff_(DrawObject obj) { AddSucc(obj); }
		public void _f6700_(int index, DrawObject obj) { InsertSucc(index, obj); }
		public void _f6701_(int index) { RemoveSuccAt(index); }
		public void _f6703_() { ClearShapes(); }
		public GraphicObject _f6708_() { return (GraphicObject)GetRoot(); }
		public int _f6709_() { return UnmarkAll(); }
		public int _f6738_() { return UpdateRubberMark(); }

		public void _f6704_(double x1, double y1, double x2, double y2, double penWidth, DashStyle style, Color color, int layer)
		{
			AddLine(x1, y1, x2, y2, penWidth, style, color, layer);
		}

		public void _f6705_(double x, double y, double width, double height, DashStyle style, Color color, Color fillColor, int layer)
		{
			AddRectangle(x, y, width, height, style, color, fillColor, layer);
		}

		public void _f6707_(double x, double y, double width, double height, string txt, string fontName, double fontHeight, FontStyle style,
			TextShape.Alignment alignment, bool wrap, Color fontColor, Color fillColor, int layer, bool autoSize, bool editable, string key)
		{
			AddText(new TableTextShape(x, y, width, height, txt, fontName, fontHeight, style, alignment, wrap, fontColor, fillColor, layer, autoSize, editable, key, "", null, null));
		}

		/// <summary>Rebuilds the primitives of the successors.</summary>
		public virtual void RebuildPrimitives()
		{
			foreach (DrawObject dob in Succs)
			{
				if (dob is GraphicObject obj)
					obj.RebuildPrimitives();
			}
		}

		protected new GraphicObject getDraggedObject(out double x, out double y, out Positions pos)
		{
			return (GraphicObject)base.getDraggedObject(out x, out y, out pos);
		}

		public int draw(Graphics dc)
		{
			return draw(dc, 0.0, 0.0, 1.0, 0);
		}
	}
}
