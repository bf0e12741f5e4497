/*
 * Wraps a FontPreviewControl as a user-control option cell whose height is MinimumHeight.
 * ConfigOptionCellFactory sets that height and the preview fonts from the XML.
 */
using ValdeVan.Common.Extensions;
using System.Windows.Forms;
using System.Drawing;
using GalriVia;

namespace ValdeVan.FluidTools.Config.Controls
{
	public class FontPreviewOptionCell : BrineVio.OptionCell
	{
		/// <summary>
		/// In this class only the constructor uses the private setter; the getter casts the stored
		/// _cellControl back to FontPreviewControl.
		/// </summary>
		public FontPreviewControl CellControl
		{
			get { return _cellControl as FontPreviewControl; }
			private set { _cellControl = value; }
		}

		public int MinimumHeight { get; set; }

		public FontPreviewOptionCell(string ident)
			: base(BrineVio.CellType.UserControlCell)
		{
			Ident = ident;
			CellControl = new FontPreviewControl();
			CellControl.BorderStyle = BorderStyle.FixedSingle;
			CellControl.BackColor = SystemColors.Window;
		}

		// override minimum level width in order to set own minimum height
		protected override Size DetermineEffectiveControlSize(int width)
		{
			return new Size(width, MinimumHeight);
		}

		/// <summary>
		/// The control size is adjusted before the base layout runs.
		/// </summary>
		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToMaximum(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}
	}
}
