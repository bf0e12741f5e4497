using System.Drawing;

namespace FTTable
{
	/// <summary>
	/// A table cell under the names the text, link and contact cells draw with: Draw builds the
	/// cell's primitives between AddCellDef() (start empty) and AddCellDef(style) (the borders).
	/// </summary>
	public class Cell : TableCell
	{
		public Table Document => ParentTable;

		public Style cStyle => EffectiveStyle;

		public double CellWidth => Width;

		public double CellHeight => Height;

		/// <summary>Cells of hidden rows draw no content.</summary>
		public bool IsLayerActive()
		{
			return IsRowVisible();
		}

		protected void AddCellDef()
		{
			_f6703_();
		}

		protected void AddCellDef(Style style)
		{
			DrawBorders(style);
		}

		public virtual void Draw()
		{
			AddCellDef();
			AddCellDef(cStyle);
		}

		public override void RebuildPrimitives()
		{
			Draw();
			base.RebuildPrimitives();
		}

		public void TextBox(double x, double y, double width, double height, string text, string fontName, double fontHeight, FontStyle fontStyle,
			FTools.FTDrawing.TextBox.Alignment alignment, bool clip, Color fontColor, Color fillColor, int layer, bool wordWrap, bool vertical,
			string url, string tag, string reference, string tooltip)
		{
			FTools.FTDrawing.TextBox box = new FTools.FTDrawing.TextBox(x, y, width, height, text, fontName, fontHeight, fontStyle, alignment, wordWrap,
				fontColor, fillColor, layer, false, false, null, "", null, null);
			box.Clip = clip;
			box.Vertical = vertical;
			box.Url = url;
			box.Tag = tag;
			box.Reference = reference;
			box.Tooltip = tooltip;
			AddText(box);
		}
	}
}
