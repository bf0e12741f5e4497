using System.Drawing;
using System.Drawing.Drawing2D;

namespace FTools
{
	/// <summary>
	/// The drawing object (DrawObject) under the names the table cells draw with: selection, lines,
	/// rectangles and text boxes that become the object's primitives.
	/// </summary>
	public class FTDrawing : DrawObject
	{
		/// <summary>
		/// When set, a rubber-band mark toggles the selection instead of adding to it.
		/// </summary>
		public static bool AppliedA9;

		public bool Selected
		{
			get { return Marked; }
			set { Marked = value; }
		}

		public void Line(double x1, double y1, double x2, double y2, double penWidth, DashStyle style, Color color, int layer)
		{
			AddLine(x1, y1, x2, y2, penWidth, style, color, layer);
		}

		public void Rectangle(double x, double y, double width, double height, DashStyle style, Color color, Color fillColor, int layer)
		{
			AddRectangle(x, y, width, height, style, color, fillColor, layer);
		}

		/// <summary>A rectangle of the given size centred on (x, y).</summary>
		public void CenteredRectangle(double x, double y, double width, double height, DashStyle style, Color color, Color fillColor, int layer)
		{
			AddRectangle(x - width / 2.0, y - height / 2.0, width, height, style, color, fillColor, layer);
		}

		/// <summary>
		/// A text primitive under the names the table reads and writes (text, alignment, auto-wrap,
		/// auto-size, link flag, background image, link and object references, content info).
		/// </summary>
		public class TableTextShape : TextShape
		{
			public bool IsLink;
			public string BackgroundImage;
			public string LinkRefs;
			public string ObjectIds;
			public string ContentInfo;

			public TableTextShape(double x, double y, double width, double height, string txt, string fontName, double fontHeight, FontStyle style,
				Alignment alignment, bool wrap, Color fontColor, Color fillColor, int layer, bool autoSize, bool editable, string key,
				string format, string field, string table)
				: base(x, y, width, height, txt, fontName, fontHeight, style, alignment, wrap, fontColor, fillColor, layer, autoSize, editable, key, format, field, table)
			{
			}

			public string _f671a_
			{
				get { return Text; }
				set { Text = value; }
			}

			public Alignment _f671b_
			{
				get { return TextAlignment; }
				set { TextAlignment = value; }
			}

			public bool _f671c_
			{
				get { return Wrap; }
				set { Wrap = value; }
			}

			public bool _f671d_
			{
				get { return AutoSize; }
				set { AutoSize = value; }
			}
		}

		/// <summary>
		/// The text primitive under the names the table cells use.
		/// </summary>
		public class TextBox : TableTextShape
		{
			public string Url;
			public bool Clip;
			public string Tag;
			public bool Vertical;
			public string Tooltip;

			public TextBox(double x, double y, double width, double height, string txt, string fontName, double fontHeight, FontStyle style,
				Alignment alignment, bool wrap, Color fontColor, Color fillColor, int layer, bool autoSize, bool editable, string key,
				string format, string field, string table)
				: base(x, y, width, height, txt, fontName, fontHeight, style, alignment, wrap, fontColor, fillColor, layer, autoSize, editable, key, format, field, table)
			{
			}

			public FontStyle FontStyle
			{
				get { return Style; }
				set { Style = value; }
			}

			public bool WordWrap
			{
				get { return Wrap; }
				set { Wrap = value; }
			}

			public string Reference
			{
				get { return LinkRefs; }
				set { LinkRefs = value; }
			}

			public int Layer
			{
				get { return SymbolLayer; }
			}
		}
	}
}
