/*
 * Describes how a line is drawn: a description, color1, color2, bg_color2, a thickness that
 * defaults to SharedResources.DefaultFactor, a LineStyle and an end cap for each end. ToString
 * returns the description.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using PointF = System.Drawing.PointF;

namespace GalriVia
{
	public class Visual
	{
		public String description = "";
		
		public Color   color1 = Color.Black;
		public Color   color2 = Color.Transparent;
		public Color   bg_color2 = Color.Transparent;
		public double  thickness = SharedResources.DefaultFactor;
		
		public LineStyle style = LineStyle.STY_STDLINE;

		public LineEndCap endCapStart = LineEndCap.CAP_NONE;
		public LineEndCap endCapEnd = LineEndCap.CAP_NONE;
		
		public Visual(String descr) { description = descr; }
		public override string ToString()
		{ return description; }
	}
}
