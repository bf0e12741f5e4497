/*
 * Builds terminator symbols for circuit diagrams, fits frame components to their drawn content,
 * collects rectangles for line routing and copies circuits. CreateTerminator first tries to clone
 * a template from SharedResources. When no template is available, it draws the symbol from
 * primitives and may add one connector on the open end. It then names the symbol by medium and
 * rescales it to basic_unit. CreatePneuTerminators and CreateHydTerminators call it once per
 * fitting type and key the results by type. FitFramesToContent and CollectRoutingObstacles both
 * read GraphProps.GetRealExtent: the first overwrites origin and extent with it, and the second
 * uses it to build obstacle rectangles from components, their connectors and attached lines.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace GalriVia
{
	/// <summary>
	/// Summary description for FTCircuit.
	/// </summary>
	///
	public partial class FTCircuit
	{
		/// <summary>
		/// Returns a terminator component for one fitting type. The component is cloned from a
		/// SharedResources template if one exists, otherwise it is drawn here. Both paths then get
		/// the same naming, rescaling and connector typing. create_connector_pin only changes the
		/// drawn _e1cf_ shape.
		/// </summary>
		public static FTComponent CreateTerminator(int layer, FTConnector.FittingType type, FTObject.SymbolType ConnectionType, double basic_unit, bool create_connector_pin)
		{
			FTComponent comp = null;

			// Each template test checks a different type, so at most one clone is taken. If the
			// template is null or its Clone throws, comp stays null, the exception is swallowed
			// and the drawn fallback below is used.
			try
			{
				if (type == FTConnector.FittingType.BlindPlug && SharedResources._f33af_ != null)
					comp = SharedResources._f33af_.Clone(true, true, true);

                if (type == FTConnector.FittingType._f33ae_ && SharedResources._f33ae_ != null)
                    comp = SharedResources._f33ae_.Clone(true, true, true);

                if (type == FTConnector.FittingType.Silencer && SharedResources._f33ac_ != null)
                    comp = SharedResources._f33ac_.Clone(true, true, true);

                if (type == FTConnector.FittingType._e1d0_ && SharedResources._f33ab_ != null)
                    comp = SharedResources._f33ab_.Clone(true, true, true);

                if (type == FTConnector.FittingType._e1d1_ && SharedResources._f33ad_ != null)
                    comp = SharedResources._f33ad_.Clone(true, true, true);

                if (type == FTConnector.FittingType.Fitting && SharedResources.Fitting != null)
                    comp = SharedResources.Fitting.Clone(true, true, true);
            }
			catch { }

			// Drawn coordinates are centred on x = 0 for a basic unit of 1. In most shapes the top
			// edge sits at minus half the extent height, which is where the connector is placed
			// later.
			if (comp == null)
			{
				FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] prim = null;

				comp = new FTComponent(FTObject.ObjectType.Component);
				comp._f127b_ = false;
				
				// BlindPlug is tested in its own if, outside the else-if chain that follows. No
				// later branch tests BlindPlug, so it passes through that chain unchanged.
				if (type == FTConnector.FittingType.BlindPlug)
				{
					// A vertical stem from (0,-2.5) to (0,2.5), plus a crossbar 8 wide at its
					// lower end, matching the 8x5 extent.
					prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[2];
					comp.GraphProps.extent = new SizeD(8,5);
					double x = 0.0, y = -2.5;
					PointD pt1 = new PointD(x, y); // line
					PointD pt2 = new PointD(x, y + 5);
					PointD pt3 = new PointD(x - 4, y + 5); // line
					PointD pt4 = new PointD(x + 4, y + 5);
					prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[1].AddLine(pt3, pt4, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					comp.designation = comp._f34d7_._f39c9_ = "X";
					comp._f34d7_._f39ce_ = true;
				}

				if (type == FTConnector.FittingType.Fitting)
				{
					// A vertical line from y -3 to 3, plus a primitive from _f36e1_ centred at the
					// origin with parameter 1. The line reaches 0.5 beyond the 5-unit extent
					// height at each end.
					prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[2];
					comp.GraphProps.extent = new SizeD(8, 5);
					double x = 0.0, y = -3.0;
					PointD pt1 = new PointD(x, y); // line
					PointD pt2 = new PointD(x, y + 6);
					PointD ctr = new PointD(0, 0);
					prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[1]._f36e1_(ctr, 1, SharedResources.default_line_width, Color.Black, Color.Black, LineStyle.STY_STDLINE, true);
					comp.designation = comp._f34d7_._f39c9_ = "X";
					comp._f34d7_._f39ce_ = true;
				}
				else
				if (type == FTConnector.FittingType._e1ce_)
				{
					// A triangle with its base from (-5,-4) to (5,-4) and its apex at (0,4),
					// filling the 10x8 extent exactly.
					prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[3];
					comp.GraphProps.extent = new SizeD(10, 8);
					double x = 0, y = -4;
					PointD ctr = new PointD(x, y); // triangle
					PointD pt1 = new PointD(x - 5, y);
					PointD pt2 = new PointD(x + 5, y);
					PointD pt3 = new PointD(x, y + 8);
					prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[1].AddLine(pt2, pt3, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[2].AddLine(pt3, pt1, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					comp.designation = comp._f34d7_._f39c9_ = "R";
					comp._f34d7_._f39ce_ = true;
				}
				else
				if (type == FTConnector.FittingType._e1cf_ && create_connector_pin == false)
				{
					prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[3];
					comp.GraphProps.extent = new SizeD(10, 8);
					double x = 0, y = -4;
					PointD ctr = new PointD(x, y); // triangle
					PointD pt1 = new PointD(x - 5, y);
					PointD pt2 = new PointD(x + 5, y);
					PointD pt3 = new PointD(x, y + 8);
					prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[1].AddLine(pt2, pt3, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[2].AddLine(pt3, pt1, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
				}
				else
				if (type == FTConnector.FittingType._e1cf_ && create_connector_pin == true)
				{
					prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[4];
                    comp.GraphProps.extent = new SizeD(10, 8);
					double x = 0, y = -4;
					PointD ctr = new PointD(x, y); // triangle
					PointD pt1 = new PointD(x - 5, y);
					PointD pt2 = new PointD(x + 5, y); 
					PointD pt3 = new PointD(x, y + 8);
					PointD pt4 = new PointD(x, y - 8); // line
					prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[1].AddLine(pt2, pt3, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[2].AddLine(pt3, pt1, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					// The fourth primitive is red. It runs from the middle of the base at (0,-4)
					// up to (0,-12), which is 8 units above the extent's top edge.
					prim[3].AddLine(ctr, pt4, SharedResources.default_line_width, Color.Red, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
				}
				else
				if (type == FTConnector.FittingType._e1d2_)
				{
					// A narrower triangle (base 8) shifted up: the base is at y -7 and the apex at
					// y 1, inside a 10x11 extent spanning -5.5 to 5.5 vertically. Its connector is
					// later put at +5.5, the bottom side.
					prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[3];
                    comp.GraphProps.extent = new SizeD(10, 11);
					double x = 0, y = -7;
					PointD ctr = new PointD(x, y); // triangle
					PointD pt1 = new PointD(x - 4, y);
					PointD pt2 = new PointD(x + 4, y);
					PointD pt3 = new PointD(x, y + 8);
					prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[1].AddLine(pt2, pt3, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
					prim[2].AddLine(pt3, pt1, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
				}
				else
				if (type == FTConnector.FittingType.Silencer)
				{
					// A rectangle 6 wide from y -7.25 to 4.75. Inside it are three half-width
					// lines at steps of 3, on the right, left and right side in turn. Two lines
					// run from x ±1.5 at the bottom edge and meet at (0,7.25), the bottom of the
					// 14.5 extent.
					prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[9];
					comp.GraphProps.extent = new SizeD(6, 14.5);
					double x = 0, y = -7.25;
					PointD ctr = new PointD(x, y); // line
					PointD pt1 = new PointD(x - 3, y);
					PointD pt2 = new PointD(x + 3, y);
					PointD pt3 = new PointD(x - 3, y + 12); // line 
					PointD pt4 = new PointD(x + 3, y + 12);
					PointD pt5 = new PointD(x, y + 3);
					PointD pt6 = new PointD(x + 3, y + 3); // line
					PointD pt7 = new PointD(x - 3, y + 6);
					PointD pt8 = new PointD(x, y + 6); // line
					PointD pt9 = new PointD(x, y + 9);
					PointD pt10 = new PointD(x + 3, y + 9); // line
					PointD pt11 = new PointD(x - 1.5, y + 12);
					PointD pt12 = new PointD(x + 1.5, y + 12); // line
					PointD pt13 = new PointD(x, y + 14.5);
                    prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[1].AddLine(pt1, pt3, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[2].AddLine(pt2, pt4, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[3].AddLine(pt3, pt4, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[4].AddLine(pt5, pt6, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[5].AddLine(pt7, pt8, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[6].AddLine(pt9, pt10, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[7].AddLine(pt11, pt13, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[8].AddLine(pt12, pt13, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    comp.designation = comp._f34d7_._f39c9_ = "R";
					comp._f34d7_._f39ce_ = true;
				}
				else
				if (type == FTConnector.FittingType._e1d0_)
                {
                    // Exactly twice the Silencer geometry in every coordinate and in the extent:
                    // 12 x 29, with inner lines every 6 and the two final lines meeting at
                    // (0,14.5).
                    prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[9];
                    comp.GraphProps.extent = new SizeD(12, 29);
                    double x = 0, y = -14.5;
                    PointD ctr = new PointD(x, y); // line
                    PointD pt1 = new PointD(x - 6, y);
                    PointD pt2 = new PointD(x + 6, y);
                    PointD pt3 = new PointD(x - 6, y + 24); // line 
                    PointD pt4 = new PointD(x + 6, y + 24);
                    PointD pt5 = new PointD(x, y + 6);
                    PointD pt6 = new PointD(x + 6, y + 6); // line
                    PointD pt7 = new PointD(x - 6, y + 12);
                    PointD pt8 = new PointD(x, y + 12); // line
                    PointD pt9 = new PointD(x, y + 18);
                    PointD pt10 = new PointD(x + 6, y + 18); // line
                    PointD pt11 = new PointD(x - 3, y + 24);
                    PointD pt12 = new PointD(x + 3, y + 24); // line
                    PointD pt13 = new PointD(x, y + 29);
                    prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[1].AddLine(pt1, pt3, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[2].AddLine(pt2, pt4, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[3].AddLine(pt3, pt4, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[4].AddLine(pt5, pt6, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[5].AddLine(pt7, pt8, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[6].AddLine(pt9, pt10, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[7].AddLine(pt11, pt13, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[8].AddLine(pt12, pt13, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    comp.designation = comp._f34d7_._f39c9_ = "R";
                    comp._f34d7_._f39ce_ = true;
                }
                else
                if (type == FTConnector.FittingType._e1d1_)
                {
                    // Same outline as _e1d0_, but the three inner lines are only 3 long and touch
                    // the outer edges, on the right, left and right side in turn. A tenth line
                    // runs down the centre from (0,-14.5) to the rectangle's bottom at (0,9.5).
                    prim = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[10];
                    comp.GraphProps.extent = new SizeD(12, 29);
                    double x = 0, y = -14.5;
                    PointD ctr = new PointD(x, y); // line
                    PointD pt1 = new PointD(x - 6, y);
                    PointD pt2 = new PointD(x + 6, y);
                    PointD pt3 = new PointD(x - 6, y + 24); // line 
                    PointD pt4 = new PointD(x + 6, y + 24);
                    PointD pt5 = new PointD(x + 3, y + 6);
                    PointD pt6 = new PointD(x + 6, y + 6); // line
                    PointD pt7 = new PointD(x - 6, y + 12);
                    PointD pt8 = new PointD(x - 3, y + 12);
                    PointD pt9 = new PointD(x + 3, y + 18);
                    PointD pt10 = new PointD(x + 6, y + 18);
                    PointD pt11 = new PointD(x - 3, y + 24);
                    PointD pt12 = new PointD(x + 3, y + 24); // line
                    PointD pt13 = new PointD(x, y + 29);
                    PointD pt14 = new PointD(x, y);
                    PointD pt15 = new PointD(x, y + 24);
                    prim[0].AddLine(pt1, pt2, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[1].AddLine(pt1, pt3, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[2].AddLine(pt2, pt4, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[3].AddLine(pt3, pt4, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[4].AddLine(pt5, pt6, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[5].AddLine(pt7, pt8, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[6].AddLine(pt9, pt10, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[7].AddLine(pt11, pt13, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[8].AddLine(pt12, pt13, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    prim[9].AddLine(pt14, pt15, SharedResources.default_line_width, Color.Black, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                    comp.designation = comp._f34d7_._f39c9_ = "R";
                    comp._f34d7_._f39ce_ = true;
                }


				// prim is still null when no branch matched, for example a _f33ae_ type without a
				// template. comp is then returned with no primitives or connector, though the
				// naming and rescaling below still apply.
				if (prim != null)
				{
					// These calls come before AddConnector, which reads GraphProps.Layers[0]. The
					// layer number is assigned after the primitives are handed over.
					comp.GraphProps._f3646_("default");
					comp.GraphProps._f37e5_(prim, 0);
					comp.GraphProps.layer = layer;

					// With SymbolType.Unspecified, no connector is added to a drawn symbol.
					if (ConnectionType != FTObject.SymbolType.Unspecified)
					{
						FTConnector c = new FTConnector(ConnectionType);
						{
							// The connector goes at the centre of the top edge, (0,-Height/2), for
							// example (0,-7.25) for the Silencer or (0,-2.5) for BlindPlug. Only
							// _e1d2_ uses the bottom edge, (0,5.5).
							if (type == FTConnector.FittingType._e1d2_)
								c.GraphProps._f3a8a_ = new PointD(0, comp.GraphProps.extent.Height / 2);
							else
								c.GraphProps._f3a8a_ = new PointD(0, -comp.GraphProps.extent.Height / 2);
						}
						comp.AddConnector(comp.GraphProps.Layers[0], c);
						c._f2e1f_ = "A";
					}
				}
			}

			// comp is non-null here on every path, because the fallback always constructs one.
			// This block runs for cloned templates as well as drawn ones.
			if (comp != null)
			{
				// BlindPlug and _f33ae_ skip this naming. Every other type, including Fitting and
				// _e1cf_, gets Pneu.Supply.Silencer or Hyd.Supply.Silencer by medium. Other
				// SymbolType values leave MoName unchanged.
				switch (type)
				{
					case FTConnector.FittingType.BlindPlug:
						break;

					case FTConnector.FittingType._f33ae_:
						break;

					default:
						if (ConnectionType == FTObject.SymbolType.Pneumatic)
							comp._f34d1_.MoName = "Pneu.Supply.Silencer";
						if (ConnectionType == FTObject.SymbolType.Hydraulic)
							comp._f34d1_.MoName = "Hyd.Supply.Silencer";
						break;
				}

				// Only a pneumatic _f33ae_ is named here. A hydraulic one keeps whatever MoName
				// the template or constructor gave it.
				if (type == FTConnector.FittingType._f33ae_)
                {
                    if (ConnectionType == FTObject.SymbolType.Pneumatic)
                        comp._f34d1_.MoName = "Pneu.Supply.AirSupply";
                }

                // The drawn coordinates assume a basic unit of 1. Rescale is skipped only when
                // FTCompare._f3bf1_ matches basic_unit against 1, and it applies to clones too.
                if (!FTCompare._f3bf1_(basic_unit, 1f))
					comp.GraphProps.Rescale(basic_unit, false, true);

				// Reset after naming and rescaling, so _f127b_ is false on return for clones as
				// well as for drawn components.
				comp._f127b_ = false;
			}

			try
			{
				// Every connector is given the requested ConnectionType, overriding whatever a
				// template carried. A failure here is swallowed and comp is still returned.
				foreach (FTConnector c in comp.GetAllConnectors())
					c.ConnectionType = ConnectionType;
			}
			catch {}
			return comp;
		}

		/// <summary>
		/// Builds one pneumatic terminator for each of eight fitting types, all on layer 1 and
		/// scaled by basic_unit. Only _e1cf_ is requested with the connector pin, so a drawn one
		/// gets the extra red line.
		/// </summary>
		public static Dictionary<FTConnector.FittingType, FTComponent> CreatePneuTerminators( double basic_unit )
		{
            FTComponent vent = CreateTerminator(1, FTConnector.FittingType._e1d2_, FTObject.SymbolType.Pneumatic, basic_unit, false);
            // _f247_ and _f248_ are set to one shared value for four entries: 0.30 for the first
            // two, 0.60 for _e1cf_ and 0.70 for Silencer. The other four keep what
            // CreateTerminator produced.
            vent.GraphProps._f247_ = vent.GraphProps._f248_ = 0.30;

            FTComponent blindplug = CreateTerminator(1, FTConnector.FittingType.BlindPlug, FTObject.SymbolType.Pneumatic, basic_unit, false);
            blindplug.GraphProps._f247_ = blindplug.GraphProps._f248_ = 0.30;

            FTComponent plug = CreateTerminator(1, FTConnector.FittingType._e1cf_, FTObject.SymbolType.Pneumatic, basic_unit, true);
            plug.GraphProps._f247_ = plug.GraphProps._f248_ = 0.60;

            FTComponent silencer = CreateTerminator(1, FTConnector.FittingType.Silencer, FTObject.SymbolType.Pneumatic, basic_unit, false);
            silencer.GraphProps._f247_ = silencer.GraphProps._f248_ = 0.70;

            FTComponent filter = CreateTerminator(1, FTConnector.FittingType._e1d0_, FTObject.SymbolType.Pneumatic, basic_unit, false);

            FTComponent separator = CreateTerminator(1, FTConnector.FittingType._e1d1_, FTObject.SymbolType.Pneumatic, basic_unit, false);

            FTComponent fitting = CreateTerminator(1, FTConnector.FittingType.Fitting, FTObject.SymbolType.Pneumatic, basic_unit, false);

			// _f33ae_ has no drawn branch in CreateTerminator. Without a SharedResources template,
			// this entry has no primitives or connector.
			FTComponent supply = CreateTerminator(1, FTConnector.FittingType._f33ae_, FTObject.SymbolType.Pneumatic, basic_unit, false);

			// Each key appears once, so the initializer cannot throw on a duplicate key. Callers
			// look terminators up by FittingType.
			return new Dictionary<FTConnector.FittingType, FTComponent>() 
			{
                { FTConnector.FittingType._e1d2_, vent},
				{ FTConnector.FittingType.BlindPlug, blindplug },
				{ FTConnector.FittingType._e1cf_, plug },
				{ FTConnector.FittingType.Silencer, silencer },
				{ FTConnector.FittingType._e1d0_, filter },
                { FTConnector.FittingType._e1d1_, separator },
                { FTConnector.FittingType.Fitting, fitting },
				{ FTConnector.FittingType._f33ae_, supply }
            };
        }

		/// <summary>
		/// The hydraulic set holds only a BlindPlug, with the same 0.30 values as the pneumatic
		/// one.
		/// </summary>
		public static Dictionary<FTConnector.FittingType, FTComponent> CreateHydTerminators(double basic_unit)
		{
			FTComponent blindplug = CreateTerminator(1, FTConnector.FittingType.BlindPlug, FTObject.SymbolType.Hydraulic, basic_unit, false);
	        blindplug.GraphProps._f247_ = blindplug.GraphProps._f248_ = 0.30;

			return new Dictionary<FTConnector.FittingType, FTComponent>()
            {
                { FTConnector.FittingType.BlindPlug, blindplug }
            };
		}

		/// <summary>
		/// Resets origin and extent of every component of class _e167_ or _e169_ to the rectangle
		/// from GetRealExtent. A null list is ignored, and components of other classes are left
		/// untouched.
		/// </summary>
		public static void FitFramesToContent(ComponentList<FTComponent> component_list)
		{
			if (component_list != null)
			{
				foreach (FTComponent c in component_list)
				{
					if (c.ClassType == FTObject.ObjectType._e167_ || c.ClassType == FTObject.ObjectType._e169_)
					{
						RectangleD rc = c.GraphProps.GetRealExtent();

						if (c.ClassType == FTObject.ObjectType._e169_)
						{
							// For _e169_, the first primitive of layer 0 is removed, its x1 and y1
							// are shifted, and it is added back as the only primitive passed to
							// _f37e5_.
							FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] prim = c.GraphProps.Layers[0]._f37e1_;
							c.GraphProps.Layers[0].RemovePrimitive(prim[0]);

							// dx and dy give the frame centre (origin plus half extent) minus the
							// content centre. For example, origin (0,0), extent 100x50 and rc
							// (10,10,60,20) give dx = 50-40 = 10 and dy = 25-20 = 5.
							double dx = c.GraphProps.origin.X + c.GraphProps.extent.Width / 2 - rc.Left - rc.Width / 2;
							double dy = c.GraphProps.origin.Y + c.GraphProps.extent.Height / 2 - rc.Top - rc.Height / 2;

							// nx and ny come from _f3595_ using the offset and the angle 180 minus
							// the frame rotation. Index 1 feeds x1 and index 0 feeds y1.
							double nx = FTObject._f3595_(1, 180 - c.GraphProps.rotation, dx, dy);
							double ny = FTObject._f3595_(0, 180 - c.GraphProps.rotation, dx, dy);

							prim[0].x1 -= nx;
							prim[0].y1 -= ny;

							c.GraphProps.Layers[0]._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { prim[0] });
						}

						// At 90 or 270 degrees, width and height are swapped and the origin is
						// moved so the centre of rc is kept. For example, rc (10,20,40,10) gives
						// origin (25,5) and extent 10x40, whose centre (30,25) is rc's centre.
						if (FTCompare._f3bf1_(c.GraphProps.rotation, 90) || FTCompare._f3bf1_(c.GraphProps.rotation, 270))
						{
							c.GraphProps.origin = new PointD(rc.Left + rc.Width / 2 - rc.Height / 2, rc.Top + rc.Height / 2 - rc.Width / 2);
							c.GraphProps.extent = new SizeD(rc.Height, rc.Width);
						}
						else
						{
							// Any other rotation, including 0 and 180, takes rc's top-left corner
							// and size directly.
							c.GraphProps.origin = new PointD(rc.Left, rc.Top);
							c.GraphProps.extent = new SizeD(rc.Width, rc.Height);
						}
					}
				}
			}
		}

        /// <summary>
        /// Returns rectangles a router should avoid for the given connector: one per segment of
        /// other connectors' lines, followed by each owning component's extent. connector must not
        /// be null, because connector.connection is read for every connector found.
        /// </summary>
        public List<RectangleD> CollectRoutingObstacles(FTConnector connector, bool include_all_components, bool include_connector_rects, long _fdd4_)
		{
            // The capacity is only a starting size. Segment rectangles can push the count past
            // Components.Count.
            List<RectangleD> rect = new List<RectangleD>(Components.Count);

            List<FTConnector> connector_list = new List<FTConnector>();
            List<FTConnector> connection_list = new List<FTConnector>();

            for (int i = 0; i < Components.Count; i++)
			{
				FTComponent comp = Components[i];

				// _fdd4_ filters components by the ID of _f397e_. When _f397e_ is set, only an
				// exact ID match passes. When it is null, the component passes only if _fdd4_ is 0
				// or negative.
				if (comp._f397e_ != null)
				{
					if (comp._f397e_.ID != _fdd4_)
						continue;
                }
                else
                {
                    if (_fdd4_ > 0)
                        continue;
                }

                if (comp.ClassType == FTObject.ObjectType.Unspecified || comp.ClassType == FTObject.ObjectType._e166_)
                    continue;

                // With include_all_components false, only the routed connector's component and the
                // component at the far end of its connection are considered.
                if (include_all_components == false && connector.component != comp && (connector.connection == null || connector.connection.component != comp))
					continue;

                RectangleD rcComp = comp.GraphProps.GetRealExtent();

                bool found_connector = false;

                // found_connector becomes true for any connector, even the routed one or its
                // partner. A component whose only connectors are those still adds its rectangle,
                // while a component with no connectors adds nothing.
                foreach (FTConnector comp_connector in comp.GetAllConnectors(connector_list))
                {
                    found_connector = true;

                    // The routed connector and its partner add no box or segments, so the route's
                    // own line never blocks itself.
                    if (comp_connector != connector && comp_connector != connector.connection)
                    {
                        // The box is centred 5 units right of and below the connector origin. For
                        // example, Origin (100,50) gives xpos 105 and a 16x16 box at (97,47).
                        double xpos = comp_connector.Origin.X + 5;
                        double ypos = comp_connector.Origin.Y + 5;

                        RectangleD rcConn = new RectangleD(xpos - 8, ypos - 8, 16, 16);

                        // The connector box only enlarges the component rectangle; it is never
                        // added to the list on its own.
                        if (include_connector_rects)
                            rcComp.Combine(rcConn);

                        // Lines with fewer than two points give no segment rectangles.
                        if (comp_connector.line != null && comp_connector.line.GraphProps.point != null && comp_connector.line.GraphProps.point.Count > 1)
                        {
                            int get_point_count = comp_connector.line.GraphProps.point.Count;

                            PointD p1 = comp_connector.line.Point(0);
                            double x1 = p1.X, y1 = p1.Y;

                            for (int j = 1; j < get_point_count; j++)
                            {
                                p1 = comp_connector.line.Point(j);
                                double x2 = p1.X, y2 = p1.Y;
                                // Line points are treated as offsets from (xpos, ypos). Each
                                // segment's bounding box is padded 2 before its start and 3 past
                                // its end. For example, points (0,0) and (30,0) with xpos 105 and
                                // ypos 55 give (103,53,35,5).
                                RectangleD rcLine = new RectangleD(xpos + Math.Min(x1, x2) - 2, ypos + Math.Min(y1, y2) - 2, Math.Abs(x2 - x1) + 5, Math.Abs(y2 - y1) + 5);
                                rect.Add(rcLine);
                                // Each end point becomes the next segment's start, so n points
                                // give n-1 rectangles.
                                x1 = x2;
                                y1 = y2;
                            }
                        }
                    }
                }

                if (found_connector == true)
					rect.Add(rcComp);
			}

			return rect;
		}

		/// <summary>
		/// If the component's text box is linked and has exactly one link name, its LinkIds becomes
		/// the single ID. Any other text box is left as it is, and exceptions are swallowed.
		/// </summary>
		private static void _f32f3_(FTComponent component, long ID)
		{
			try
			{
				FTComponent.ComponentGraphics gr = component.GraphProps;
				if (gr.text_box != null && gr.text_box.IsLinkedText == true && gr.text_box.linkNames != null && gr.text_box.linkNames.Length == 1)
					gr.text_box.LinkIds = new long[] { ID };
			}
			catch {}
		}

        /// <summary>
        /// This is a shallow memberwise copy. Only page_view and Components are replaced, and every
        /// other reference field stays shared with this circuit.
        /// </summary>
        public FTCircuit ShallowCopy(bool copy_primitives, bool new_ids, bool copy_data)
		{
            // MemberwiseClone copies every field. Value fields become independent, while reference
            // fields point at the same objects until they are replaced below.
            FTCircuit ckt = (FTCircuit)MemberwiseClone();
			
			try
			{
				// page_view is cloned before Components, so if page_view.Clone throws, Components
				// is not replaced either. A null page_view stays null in the copy. The three flags
				// go unchanged to this circuit's Clone.
				if (page_view != null)
					ckt.page_view = page_view.Clone();

                // If cloning throws, the exception is swallowed and the returned circuit may still
                // share page_view or Components with the source.
                ckt.Components = Clone(copy_primitives, new_ids, copy_data);
            }
			catch {}

			// The copy is returned even when a clone step failed.
			return ckt;
		}
	}
}
