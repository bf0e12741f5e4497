using System;
using System.Windows.Forms;
using ValdeVan.Common.Extensions;
using GalriVia;

namespace BrineVio
{
	/// <summary>
	/// Cell containing a spin box for font size selection.
	/// </summary>
	/// <remarks>
	/// <para>To provide an option cell in the XML resource in order to define a font
	/// size spin box control element, the following tag has to be added:</para>
	/// 
	/// <code>
	///	&lt;cell type="fontsize-spin" option="spina" text="spina"/&gt;
	/// </code>
	/// 
	/// <br/><para>Where:</para>
	/// <para><code>type="fontsize-spin"</code> is the constant keyword that identifies
	/// the cell as a font size spin box cell.</para>
	/// <para><code>option="uniqueId"</code> is the unique builtin attribute that receives
	/// the font size selected in the spin box.</para>
	/// </remarks>
	public class FontSizeSpinOptionCell : OptionCell
	{
		public FontSpinBox CellControl { get { return _cellControl as FontSpinBox; } }

		public FontSizeSpinOptionCell(string ident, string text)
			: base(CellType.UserControlCell)
		{
			Ident = ident;
			_cellControl = new FontSpinBox(false);
			CellControl.Increment = (decimal)0.1;
			// text must not be null. "6;72" limits the range to 6–72, and a third part sets the
			// unit. Without a ';' the spin box keeps its own limits. A non-numeric bound throws
			// FormatException.
			string[] parts = text.Split(';');
			if (parts.Length > 1)
			{
				CellControl.Minimum = decimal.Parse(parts[0]);
				CellControl.Maximum = decimal.Parse(parts[1]);
				if (parts.Length > 2)
				{
					CellControl.Unit = GetUnitValueFromString(parts[2]);
				}
			}
		}
		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			// Leaves a 3-unit margin, then scales for DPI: a width of 200 at a scale of 1.25 gives
			// 246.
			CellControl.Size = new System.Drawing.Size((int)((width - 3) * SharedResources.dpi_scale), CellControl.Height);
			base.CalcLayout(viewport, x, y, width, height);
		}
	}
}
