/*
 * Wraps a DimensionPreviewControl as a user-control option cell whose height comes from
 * MinimumHeight rather than from the control. ConfigOptionCellFactory fills in its preview
 * settings from the XML after construction.
 */
using System.Windows.Forms;
using System.Drawing;
using GalriVia;
using GalriVia.Extensions;
using FluidTerm46;
using FluidTermCO;
using FluidTermCO.Controls;
using ValdeVan.Common.Extensions;
using ValdeVan.Common.Forms;
using FluidTerm46.Controls.Properties;
using CircLib;
using FluidTermCO.Utility;
using FluidTerm46.Controls;
using System.Resources;

namespace ValdeVan.FluidTools.Config.Controls
{
	public class DimensionPreviewOptionCell : BrineVio.OptionCell
	{
		public DimensionPreviewControl CellControl
		{
			get { return _cellControl as DimensionPreviewControl; }
			private set { _cellControl = value; }
		}

		public int MinimumHeight { get; set; }

		/// <summary>
		/// Starts with units hidden, lengths in mm and angles in deg; the factory replaces these
		/// only when the XML gives non-empty values.
		/// </summary>
		public DimensionPreviewOptionCell(string ident)
			: base(BrineVio.CellType.UserControlCell)
		{
			Ident = ident;
			CellControl = new DimensionPreviewControl();
			CellControl.BorderStyle = BorderStyle.FixedSingle;
			CellControl.BackColor = SystemColors.Window;
			CellControl.ShowUnit = false;
			CellControl.LengthUnit = "mm";
			CellControl.AngleUnit = "deg";
		}

		// override minimum level width in order to set own minimum height
		protected override Size DetermineEffectiveControlSize(int width)
		{
			// The width is taken as offered, and the height is MinimumHeight, which stays 0 until
			// the factory applies a positive min-height.
			return new Size(width, MinimumHeight);
		}

		protected internal override void CalcLayout(Control viewport, float x, float y, float width, float height)
		{
			AdjustControlSizeToMaximum(width, height);
			base.CalcLayout(viewport, x, y, width, height);
		}
	}
}
