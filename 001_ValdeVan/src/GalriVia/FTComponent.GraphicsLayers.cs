/*
 * Holds the drawing state of one component's graphics: an array of layers of primitives, a
 * position and size (origin, extent, rotation and scale factors), and a bit-flag word _f3529_ that
 * records which kinds of graphic update are pending. Layers are added, looked up, merged into one,
 * removed, rescaled or offset, either by rebuilding the Layers array or by handing each layer a
 * new primitive array. Layer 0 is the symbol outline: SymbolConnectsToBlindPlug scans it for plug
 * shapes at a connector, and ResetRects moves it to match the recalculated real extent. Bounding
 * rectangles come from origin and extent with scaling applied about the centre, or from
 * GetRealExtent, whose result GetRealRect caches in _f360f_. Several geometry methods swallow
 * exceptions and return false, null or nothing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.CodeDom;

namespace GalriVia
{
	public partial class FTComponent : FTObject, System.Collections.IEnumerable					// a component consists of primitives, and some extra props that are output outside the primitives
	{
		// these are the graphical items of the component

		// (starting from G4.4c, these graphical elements automatically take on the color of the parent component itself)
		public partial class ComponentGraphics
		{
			#region Variables ***************************************************

			public PointD reference_origin = new PointD(double.MinValue, double.MinValue);

			/// <summary>
			/// Applied about the centre of extent in GetRect and used as the half-size multiplier
			/// in AlignTextTo and ResetRects; GetRect takes its absolute value, so a negative
			/// factor gives the same width as a positive one.
			/// </summary>
			public double scale_width = 1.0;								// independent of the rotation
			public double scale_height = 1.0;
			/// <summary>
			/// Used by GetMarkerRect, where they scale _f3604_ about its centre the same way
			/// scale_width and scale_height scale extent in GetRect.
			/// </summary>
			public double marker_scale_width = 1.0;							// marker derived start and end arrows
			public double marker_scale_height = 1.0;
      public double marker_scale_width_main = 1.0;                    // marker scales but then for the central line for layers with type ALL_LINES
      public double marker_scale_height_main = 1.0;

			public Color color = Color.Transparent;										// base color of the component, this is also the base color for all non-colored layers/prims/texts

			public bool visible = true;										// whether this graph item is visible (the item can then for example only be seen as an arrow endpoint)

			public bool printable = true;

			public int layer = 1;

			public ZLocation zLocation = ZLocation.Symbols;				// for ordering the graphical objects when outputting to the screen

      /// <summary>
      /// Stays -1 until SetToBeUpdated(state, index) is called with a nonzero index, which stores
      /// that index together with setting the flag bit.
      /// </summary>
      public long mIndex = -1;

      #endregion

      #region Internal methods ********************************************


      public ComponentGraphics()
      {
				// Starting with an empty array rather than null lets the foreach loops over Layers
				// run zero times on a new instance; AddLayer still handles a null Layers in case
				// it is set to null later.
				Layers = new ComponentGraphics.LayerInfo[0];
			}

			/// <summary>
			/// adds a new, empty layer with the given name
			/// </summary>
			/// <param name="name">the name of the new layer</param>
			/// <returns>the new layer</returns>
			public LayerInfo AddLayer(string name)
			{
				LayerInfo new_layer = new LayerInfo();
				new_layer.name = name;
				if (this.Layers == null)
				{
					this.Layers = new LayerInfo[1];
					this.Layers[0] = new_layer;
				}
				else
				{
					// Layers is replaced, not resized in place: a new array one element longer is
					// filled by CopyTo and the new layer goes in the last slot, so every add
					// copies all existing references and layer order equals the order of adding.
					LayerInfo[] l = new LayerInfo[this.Layers.Length + 1];
					this.Layers.CopyTo(l, 0);
					this.Layers = l;
					this.Layers[this.Layers.Length - 1] = new_layer;
				}
				// The returned object is the one stored in Layers, so callers fill in its
				// primitives and connectors after the call.
				return new_layer;
			}

			/// <summary>
			/// move the text so that reference_point aligns with a given location
			/// </summary>
			/// <param name="text_rect">The new location for the text, relative to the extent</param>
			/// <returns></returns>
			public RectangleD AlignTextTo(RectangleD text_rect)
      {
        /// The textbox is positioned so that the align_point of the texts rectangle is located half way the extent (from origin to origin + extent)
        /// When the extent of the component changes, we need to compensate the textboxes origin by that much that
        /// the align point is always at half way that new extent.

        PointD _center = origin;
        // Only Width and Height of text_rect are read; its X and Y are ignored, and origin is both
        // the base of this computation and the value being corrected.
        double off_x = origin.X;
        double off_y = origin.Y;

        // Centres of the current extent and of the new text size, both measured from the current
        // origin.
        double e_cx = _center.X + extent.Width / 2;
        double e_cy = _center.Y + extent.Height / 2;

        double t_cx = _center.X + text_rect.Width / 2;
        double t_cy = _center.Y + text_rect.Height / 2;

        double old_y = 0;
        double new_y = 0;

        double old_x = 0;
        double new_x = 0;

        bool usetop = false;
        // Each flip source is tried in turn; the first non-null one whose flag is set turns usetop
        // on, and a source that is present but not flipped lets the next one be checked. Any
        // exception, for example from a null text_box, leaves usetop false.
        try
        {
          if (this.text_box.TerminalAssignmentDiagram != null && this.text_box.TerminalAssignmentDiagram._FlipUpDown)
            usetop = true;
          else
          {
            if (this.text_box.CableList != null && this.text_box.CableList._FlipUpDown)
              usetop = true;
            else
            {
              if (this.text_box.CableMap != null && this.text_box.CableMap._FlipUpDown)
                usetop = true;
              else
              {
                if (this.text_box.SwitchingElementsTable != null && this.text_box.SwitchingElementsTable._FlipUpDown)
                  usetop = true;
                else
                {
                  if (this.text_box.ConnectionList != null && this.text_box.ConnectionList._FlipUpDown)
                    usetop = true;
                  else
                  {
                    if (this.text_box._FDLink != null && this.text_box._FDLink._TBN_Editor_Doc.Settings.FlipUpDown == true)
                      usetop = true;
                    else
                    {
                      if (this.text_box._FDGroup != null && this.text_box._FDGroup._FlipUpDown)
                        usetop = true;
                    }
                  }
                }
              }
            }
          }
        }
        catch
        {
          usetop = false;
        }

        // With unit scale the unflipped case gives old_y equal to new_y (both twice origin.Y), so
        // the top edge stays put; the flipped case differs by the height change and keeps the
        // bottom edge instead. Example: origin.Y 10, extent height 20, new height 30, flipped:
        // old_y 40, new_y 50, origin.Y becomes 0 and the bottom stays at 30.
        if (usetop)
        {
          old_y = e_cy + off_y + extent.Height / 2 * scale_height;
          new_y = t_cy + off_y + text_rect.Height / 2 * scale_height;
        }
        else
        {
          old_y = e_cy + off_y - extent.Height / 2 * scale_height;
          new_y = t_cy + off_y - text_rect.Height / 2 * scale_height;
        }

        // Mirrors the up/down decision, reading the _FlipLeftRight flags of the same sources in
        // the same order; when set, the right edge is kept instead of the left.
        bool useleft = false;
        try
        {
          if (this.text_box.TerminalAssignmentDiagram != null && this.text_box.TerminalAssignmentDiagram._FlipLeftRight)
            useleft = true;
          else
          {
            if (this.text_box.CableList != null && this.text_box.CableList._FlipLeftRight)
              useleft = true;
            else
            {
              if (this.text_box.CableMap != null && this.text_box.CableMap._FlipLeftRight)
                useleft = true;
              else
              {
                if (this.text_box.SwitchingElementsTable != null && this.text_box.SwitchingElementsTable._FlipLeftRight)
                  useleft = true;
                else
                {
                  if (this.text_box.ConnectionList != null && this.text_box.ConnectionList._FlipLeftRight)
                    useleft = true;
                  else
                  {
                    if (this.text_box._FDLink != null && this.text_box._FDLink._TBN_Editor_Doc.Settings.FlipLeftRight == true)
                      useleft = true;
                    else
                    {
                      if (this.text_box._FDGroup != null && this.text_box._FDGroup._FlipLeftRight)
                        useleft = true;
                    }
                  }
                }
              }
            }
          }
        }
        catch
        {
          useleft = false;
        }
        if (useleft)
        {
          old_x = e_cx + off_x + extent.Width / 2 * scale_width;
          new_x = t_cx + off_x + text_rect.Width / 2 * scale_width;
        }
        else
        {
          old_x = e_cx + off_x - extent.Width / 2 * scale_width;
          new_x = t_cx + off_x - text_rect.Width / 2 * scale_width;
        }

        // Unrotated, the difference between the new and old anchor points is subtracted from
        // origin directly.
        if (FTCompare.IsZero(rotation))
        {
          origin.X -= new_x - old_x;
          origin.Y -= new_y - old_y;
        }
        else
        {
          // Rotated, each anchor's offset from its own centre is turned by rotation through
          // TransPointCoord (index 1 gives the X part, 0 the Y part) before the difference is
          // taken, so the kept edge stays put in the rotated frame.
          double _e_cx = FTObject.TransPointCoord(1, this.rotation, old_x - e_cx, old_y - e_cy) + e_cx;
          double _e_cy = FTObject.TransPointCoord(0, this.rotation, old_x - e_cx, old_y - e_cy) + e_cy;

          double _t_cx = FTObject.TransPointCoord(1, this.rotation, new_x - t_cx, new_y - t_cy) + t_cx;
          double _t_cy = FTObject.TransPointCoord(0, this.rotation, new_x - t_cx, new_y - t_cy) + t_cy;

          origin.X -= _t_cx - _e_cx;
          origin.Y -= _t_cy - _e_cy;
        }
        // extent takes the text size only after origin is corrected, because the anchor math above
        // needs the old extent; the returned rectangle is built from the updated origin and
        // extent.
        this.extent.Width = text_rect.Width;
        this.extent.Height = text_rect.Height;
        RectangleD ret = new RectangleD(origin, extent);

        return ret;
      }

      #endregion

      #region bit mask methods *****************************************************

			/// <summary>
			/// check whether the indicated bit is on
			/// </summary>
			/// <param name="state"></param>
			/// <returns></returns>
			public bool IsSetToBeUpdated(ComponentGraphics.SpecialState state)
			{
				// Every bit of state must be set in _f3529_, so a combined mask matches only when
				// all its bits are on, and a zero state always matches. Example: flags 0b0110 with
				// state 0b0010 give true, with 0b0011 give false.
				return (((int)_f3529_ & (int)state) == (int)state);
			}
			/// <summary>
			/// returns true if at least one is at the same value as in state
			/// i.e. if you pass it ThisPrimitiveOnlyResourceChanged and
			/// SomePrimitiveThisPrimitiveMappingChanged, then it will
			/// return true only if one of the two evaluates to true, it is an OR operation, not
			/// an AND operation.
			/// Use it to check wether graphics needs to be updated.
			/// </summary>
			/// <param name="states"></param>
			/// <returns></returns>
			public bool IsSetToBeUpdated(ComponentGraphics.SpecialState[] states)
			{
				// An empty array gives false; the first matching state ends the loop.
				foreach (ComponentGraphics.SpecialState state in states)
				{
					if (IsSetToBeUpdated(state) == true)
						return true;
				}
				return false;
			}
			/// <summary>
			/// set the indicated but if it not currently on
			/// </summary>
			/// <param name="state"></param>
			public void SetToBeUpdated(ComponentGraphics.SpecialState state)
			{
				// OR-ing leaves other pending bits untouched and changes nothing if the bit is
				// already on.
				_f3529_ |= (int)state;
			}
			/// <summary>
			/// tells if anything is set to indicate that graphics should be updated
			/// </summary>
			public bool NothingToBeUpdated
			{
				get
				{
					// True only when no bit at all is pending in _f3529_, whichever overload set
					// it.
					if (_f3529_ == 0)
          {
            return true;
          }
					else
          {
            return false;
          }
        }
			}
			/// <summary>
			/// set the indicated but if it not currently on
			/// </summary>
			/// <param name="state"></param>
			public void SetToBeUpdated(ComponentGraphics.SpecialState state, long index)
			{
				// An index of 0 makes the call a no-op: neither mIndex nor the flag is changed.
				if (index != 0)
				{
					this.mIndex = index;
					_f3529_ |= (int)state;
				}
			}

			/// <summary>
			/// set the indicated but to be false if it currently on (ie is true)
			/// </summary>
			/// <param name="state"></param>
			public void ClearToBeUpdated(ComponentGraphics.SpecialState state)
			{
				// Clears every bit of state and keeps all others; clearing a bit that is not set
				// changes nothing.
				_f3529_ &= (~(int)state);
			}

			/// <summary>
			/// keeps only the bits that are set in the given mask
			/// </summary>
			/// <param name="antimask"></param>
			public void ClearToBeUpdated(int antimask)
			{
				// Example: flags 0b1011 with antimask 0b0011 leave 0b0011; an antimask of 0 clears
				// everything, like the parameterless overload.
				_f3529_ &= antimask;
			}

			public void ClearToBeUpdated()
			{
				// Resets every pending flag but leaves mIndex as it was.
				_f3529_ = 0;
			}
			#endregion

			#region External Methods

			/// <summary>
			/// Returns true if the connector connects to blind_plug_marker. (This method is called only for layer 0, containing the symbol outlines
			/// </summary>
			/// <param name="con"></param>
			/// <returns></returns>
			public bool SymbolConnectsToBlindPlug(FTConnector con, bool check_only)
      {
        // The whole search runs inside a try whose catch falls through to return false, so an
        // empty Layers array, a null connector or an unreadable point array all end as no plug
        // found.
        try
        {
          PointD mypoint = con.GraphProps.NonInverted_Connect_To_Graphical_Point;		// This is the point of the connector (in its inverted state, i.e. positioned on the symbol, so no need to transform this!)

          // Collects the primitives that form the plug so they can be removed together: a capped
          // line adds itself, a five-primitive plug adds all five.
          List<ComponentGraphics.LayerInfo.LayerPrimitive> prim_found = new List<ComponentGraphics.LayerInfo.LayerPrimitive>();

          for (int i = 0; i < this.Layers[0].get_prim_count; i++)
          {
            // Checked at the top of each pass, so all tests for the index where something was
            // found still run and the scan stops at the next index.
            if (prim_found.Count > 0)
              break;

            ComponentGraphics.LayerInfo.LayerPrimitive t = this.Layers[0].dwg_primitives[i];
            if (t.primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
            {
              // A line whose end cap is a blind plug matches when its start point coincides with
              // the connector within 0.0001 and its other end lies farther from zero on the same
              // side of the axis. Example: connector X -10 with x2 -20 matches; x2 -5 does not.
              if (t.ep1 == LineEndCap.CAP_BLIND_PLUG0 || t.ep1 == LineEndCap.CAP_BLIND_PLUG1)
              {
                if (Math.Abs(t.x1 - mypoint.X) < 0.0001 && Math.Abs(t.y1 - mypoint.Y) < 0.0001)		// marker vertex
                {
                  if (((mypoint.X < 0 && mypoint.X > t.x2) || (mypoint.X > 0 && mypoint.X < t.x2)))
                  {
                    prim_found.Add(this.Layers[0].dwg_primitives[i]);
                  }
                  // The Y test is made separately from the X test, so a line passing both is added
                  // once for each.
                  if (((mypoint.Y < 0 && mypoint.Y > t.y2) || (mypoint.Y > 0 && mypoint.Y < t.y2)))
                  {
                    prim_found.Add(this.Layers[0].dwg_primitives[i]);
                  }
                }
              }
              // The start cap is the plug here, so the connector must coincide with the line end
              // and the X test looks at the start.
              if (t.ep0 == LineEndCap.CAP_BLIND_PLUG0 || t.ep0 == LineEndCap.CAP_BLIND_PLUG1)
              {
                if (Math.Abs(t.x2 - mypoint.X) < 0.0001 && Math.Abs(t.y2 - mypoint.Y) < 0.0001)		// marker vertex
                {
                  if (((mypoint.X < 0 && mypoint.X > t.x1) || (mypoint.X > 0 && mypoint.X < t.x1)))
                  {
                    prim_found.Add(this.Layers[0].dwg_primitives[i]);
                  }
                }
              }
            }

            // don't go too far at the end of the array
            if (i > this.Layers[0].get_prim_count - 5)
              continue;

            // Run of a point-array primitive, three lines and an 18 by 9 rectangle; the connector
            // must share X or Y with the second point of the first primitive and lie inside the
            // rectangle after Inflate(2, 2) widens it.
            if (t.primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ &&
                this.Layers[0].dwg_primitives[i + 1].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 2].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 3].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 4].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle &&
                Math.Abs(this.Layers[0].dwg_primitives[i + 4].w - 18) < 0.0001 &&
                Math.Abs(this.Layers[0].dwg_primitives[i + 4].h - 9) < 0.0001 &&
                t.PointArrayX.Length > 1)
            {
              if (Math.Abs(t.PointArrayY[1] - mypoint.Y) < 0.0001 || Math.Abs(t.PointArrayX[1] - mypoint.X) < 0.0001)
              {
                RectangleD blind_area = new RectangleD(this.Layers[0].dwg_primitives[i + 4].x1, this.Layers[0].dwg_primitives[i + 4].y1, this.Layers[0].dwg_primitives[i + 4].w, this.Layers[0].dwg_primitives[i + 4].h);
                blind_area.Inflate(2, 2);
                if (blind_area.Contains(mypoint))
                {
                  prim_found.Add(this.Layers[0].dwg_primitives[i]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 1]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 2]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 3]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 4]);
                }
              }
            }

            // LVLO plug
            if (t.primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ &&
                this.Layers[0].dwg_primitives[i + 1].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 2].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 3].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 4].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle &&
                Math.Abs(this.Layers[0].dwg_primitives[i + 4].w - 16) < 0.0001 &&
                Math.Abs(this.Layers[0].dwg_primitives[i + 4].h - 32) < 0.0001 &&
                t.PointArrayX.Length > 1)
            {
              // Same test as the 18 by 9 run, here for a run ending in a 16 by 32 rectangle.
              if (Math.Abs(t.PointArrayY[1] - mypoint.Y) < 0.0001 || Math.Abs(t.PointArrayX[1] - mypoint.X) < 0.0001)
              {
                RectangleD blind_area = new RectangleD(this.Layers[0].dwg_primitives[i + 4].x1, this.Layers[0].dwg_primitives[i + 4].y1, this.Layers[0].dwg_primitives[i + 4].w, this.Layers[0].dwg_primitives[i + 4].h);
                blind_area.Inflate(2, 2);
                if (blind_area.Contains(mypoint))
                {
                  prim_found.Add(this.Layers[0].dwg_primitives[i]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 1]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 2]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 3]);
                  prim_found.Add(this.Layers[0].dwg_primitives[i + 4]);
                }
              }
            }

            // style RVLO
            if (t.primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ &&
                this.Layers[0].dwg_primitives[i + 1].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 2].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 3].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 4].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_)
            {
              // This run ends in a second point-array primitive instead of a rectangle; its first
              // three points must span 9 and 18, 18 and 9, or 12 and 24 units between consecutive
              // points before it counts as a plug outline.
              ComponentGraphics.LayerInfo.LayerPrimitive plug = this.Layers[0].dwg_primitives[i + 4];
              if (t.PointArrayX.Length > 1 && plug.PointArrayX.Length > 4)
              {
                bool found_style_rvlo_poly = false;
                if (Math.Abs(Math.Abs(plug.PointArrayY[0] - plug.PointArrayY[1]) - 9) < 0.0001 &&
                    Math.Abs(Math.Abs(plug.PointArrayX[1] - plug.PointArrayX[2]) - 18) < 0.0001)
                  found_style_rvlo_poly = true;
                if (Math.Abs(Math.Abs(plug.PointArrayY[1] - plug.PointArrayY[2]) - 18) < 0.0001 &&
                    Math.Abs(Math.Abs(plug.PointArrayX[0] - plug.PointArrayX[1]) - 9) < 0.0001)
                  found_style_rvlo_poly = true;
                if (Math.Abs(Math.Abs(plug.PointArrayY[1] - plug.PointArrayY[2]) - 24) < 0.0001 &&
                    Math.Abs(Math.Abs(plug.PointArrayX[0] - plug.PointArrayX[1]) - 12) < 0.0001)
                  found_style_rvlo_poly = true;

                if (found_style_rvlo_poly)
                {
                  if (Math.Abs(t.PointArrayY[1] - mypoint.Y) < 0.0001 || Math.Abs(t.PointArrayX[1] - mypoint.X) < 0.0001)
                  {

                    // The hit area is the bounding box of every point of the plug outline, found
                    // by a min/max sweep seeded with the first point.
                    double x_min = plug.PointArrayX[0];
                    double x_max = plug.PointArrayX[0];
                    double y_min = plug.PointArrayY[0];
                    double y_max = plug.PointArrayY[0];
                    for (int k = 0; k < plug.PointArrayX.Length; k++)
                    {
                      if (plug.PointArrayX[k] < x_min)
                        x_min = plug.PointArrayX[k];
                      if (plug.PointArrayX[k] > x_max)
                        x_max = plug.PointArrayX[k];
                      if (plug.PointArrayY[k] < y_min)
                        y_min = plug.PointArrayY[k];
                      if (plug.PointArrayY[k] > y_max)
                        y_max = plug.PointArrayY[k];
                    }
                    RectangleD blind_area = new RectangleD(x_min, y_min, x_max - x_min, y_max - y_min);
                    blind_area.Inflate(2, 2);
                    if (blind_area.Contains(mypoint))
                    {
                      prim_found.Add(this.Layers[0].dwg_primitives[i]);
                      prim_found.Add(this.Layers[0].dwg_primitives[i + 1]);
                      prim_found.Add(this.Layers[0].dwg_primitives[i + 2]);
                      prim_found.Add(this.Layers[0].dwg_primitives[i + 3]);
                      prim_found.Add(this.Layers[0].dwg_primitives[i + 4]);
                    }
                  }
                }
              }
            }

            // style LVRO
            if (t.primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 1].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 2].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 3].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ &&
                this.Layers[0].dwg_primitives[i + 4].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ &&
                Math.Abs(this.Layers[0].dwg_primitives[i + 1].y1 - this.Layers[0].dwg_primitives[i + 1].y2) - 6 < 0.0001)
            {
              // The plug outline is the fourth primitive and the fifth supplies the horizontal
              // bounds: the area starts at its third X and the plug's second Y, with width X[2]
              // minus X[3] and height Y[0] minus Y[1]; the connector must match the plug's second
              // Y or the fifth primitive's fourth X.
              ComponentGraphics.LayerInfo.LayerPrimitive plug = this.Layers[0].dwg_primitives[i + 3];
              ComponentGraphics.LayerInfo.LayerPrimitive l = this.Layers[0].dwg_primitives[i + 4];

              if (plug.PointArrayY.Length > 1 && l.PointArrayX.Length > 3)
              {
                if (Math.Abs(plug.PointArrayY[1] - mypoint.Y) < 0.0001 || Math.Abs(l.PointArrayX[3] - mypoint.X) < 0.0001)
                {
                  RectangleD blind_area = new RectangleD(l.PointArrayX[2], plug.PointArrayY[1], l.PointArrayX[2] - l.PointArrayX[3], plug.PointArrayY[0] - plug.PointArrayY[1]);
                  blind_area.Inflate(2, 2);
                  if (blind_area.Contains(mypoint))
                  {
                    prim_found.Add(this.Layers[0].dwg_primitives[i]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 1]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 2]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 3]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 4]);
                  }
                }
              }
            }
            // style LVRO direct text
            if (t.primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ &&
                this.Layers[0].dwg_primitives[i + 1].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 2].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 3].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line &&
                this.Layers[0].dwg_primitives[i + 4].primitive == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ &&
                Math.Abs(this.Layers[0].dwg_primitives[i + 2].y1 - this.Layers[0].dwg_primitives[i + 2].y2) - 6 < 0.0001)
            {
              // Same area rule as the previous run, but the plug outline is the first primitive of
              // the run rather than the fourth.
              ComponentGraphics.LayerInfo.LayerPrimitive plug = t;
              ComponentGraphics.LayerInfo.LayerPrimitive l = this.Layers[0].dwg_primitives[i + 4];

              if (plug.PointArrayY.Length > 1 && l.PointArrayX.Length > 3)
              {
                if (Math.Abs(plug.PointArrayY[1] - mypoint.Y) < 0.0001 || Math.Abs(l.PointArrayX[3] - mypoint.X) < 0.0001)
                {
                  RectangleD blind_area = new RectangleD(l.PointArrayX[2], plug.PointArrayY[1], l.PointArrayX[2] - l.PointArrayX[3], plug.PointArrayY[0] - plug.PointArrayY[1]);
                  blind_area.Inflate(2, 2);
                  if (blind_area.Contains(mypoint))
                  {
                    prim_found.Add(this.Layers[0].dwg_primitives[i]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 1]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 2]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 3]);
                    prim_found.Add(this.Layers[0].dwg_primitives[i + 4]);
                  }
                }
              }
            }
          }

          // With check_only the layer is left untouched and only the detection is reported;
          // otherwise layer 0 is recalculated, the found primitives are removed, and the result of
          // RemovePrimitives is returned.
          if (prim_found.Count > 0)
          {
            if (check_only)
              return true;

            Layers[0].Recalculate();
            return Layers[0].RemovePrimitives(prim_found);
          }
        }
        catch
        {
        }
        return false;
      }

      /// <summary>
      /// Moves the primitives and connectors of all layers into one layer (the layer with the given name, or the first layer)
      /// and makes that the only layer.
      /// </summary>
      /// <param name="target_layer_name"></param>
      /// <returns></returns>
      public LayerInfo MergeLayers(string target_layer_name)
      {
        try
        {

          // A null or unknown name falls back to the first layer, so Layers must hold at least one
          // layer or the fallback throws and null is returned.
          LayerInfo parent = null;
          if (target_layer_name != null)
          {
            parent = GetLayer(target_layer_name);
          }
          if (parent == null)
            parent = this.Layers[0];

          List<ComponentGraphics.LayerInfo.LayerPrimitive> moved = new List<ComponentGraphics.LayerInfo.LayerPrimitive>();
          List<FTConnector> moved_cons = new List<FTConnector>();

          foreach (LayerInfo l in this.Layers)
          {
            // Each layer, the target included with a zero offset, hands MovePrimitivesX the
            // difference between its reference point and the target's before its primitives are
            // pooled. Example: layer reference (30, 10) and target (20, 0) give (10, 10).
            l.MovePrimitivesX(l.reference_x - parent.reference_x, l.reference_y - parent.reference_y);
            if (l.get_prim_count > 0)
            {
              moved.AddRange(l.dwg_primitives);
            }
            // Connectors are pooled in layer order, and label_to_be_updated is cleared for each
            // layer that had a connector list.
            if (l.my_connectors != null)
            {
              moved_cons.AddRange(l.my_connectors);
              l.label_to_be_updated = null;
            }
          }
          // Layers is replaced by an array holding only the target, which then receives the pooled
          // primitives (its own among them, since it was in Layers) and the pooled connectors.
          Layers = new LayerInfo[] { parent };
          parent.SetPrimitives(moved.ToArray());
          parent.my_connectors = moved_cons.ToArray();
          return parent;
        }
        catch
        {
        }
        return null;
      }

      public void Rescale(double scale, bool scale_font_size, bool scale_line_segments)
      {
        // Exact comparison: a factor of exactly 1 returns at once; any other factor, including 0
        // or a negative one, is applied.
        if (scale == 1)
          return;

        // Layer primitives, the text box and the component's own rectangles are all scaled by the
        // same factor; scale_width and scale_height are left unchanged.
        if (this.Layers != null)
        {
          foreach (LayerInfo l in this.Layers)
          {
            l.MoveAndResizePrimitives(scale, scale_line_segments);
          }
        }

        if (this.text_box != null)
        {
          // The text height is multiplied only when scale_font_size is set, but the text box is
          // recalculated either way.
          if (scale_font_size)
            this.text_box.height *= scale;

          this.text_box.Recalculate();
        }

        // Example: scale 2 turns origin (5, 3) and extent 10 by 4 into (10, 6) and 20 by 8;
        // _f3603_ is scaled the same way and _f3604_ is then assigned from the new extent.
        this.origin.X *= scale;						// scale the upper left coords
        this.origin.Y *= scale;
        this._f3603_.X *= scale;
        this._f3603_.Y *= scale;
        this.extent.Width *= scale;					// and the width
        this.extent.Height *= scale;
        this._f3604_ = this.extent;
      }

      public void MoveOrigin(double xoffset, double yoffset)
      {
        // Only origin moves, here and recursively in every entry of parameterList; layers, extent
        // and _f3603_ are not touched.
        this.origin.X += xoffset;
        this.origin.Y += yoffset;

        if (this.parameterList != null)
        {
          foreach (FTComponent.ComponentGraphics g in this.parameterList)
          {
            g.MoveOrigin(xoffset, yoffset);
          }
        }

      }

      public LayerInfo GetLayer(string name)
      {
        if (this.Layers != null)
        {
          foreach (LayerInfo l in this.Layers)
          {
            // Ordinal, case-insensitive, first match wins; no match or a null Layers gives null.
            if (l.name.Equals(name, StringComparison.OrdinalIgnoreCase))
              return l;
          }
        }
        return null;
      }
      public LayerInfo GetLayer(long conID)
      {
        if (this.Layers != null)
        {
          foreach (LayerInfo layer in this.Layers)
          {
            // Returns the first layer whose connector list holds a connector with this ID; layers
            // without a connector list are skipped.
            if (layer.my_connectors != null)
            {
              foreach (FTConnector c in layer.my_connectors)
              {
                if (c.ID == conID)
                {
                  return layer;
                }
              }
            }
          }
        }
        return null;
      }

      public bool RemoveLayer(LayerInfo del_layer)
      {
        if (del_layer == null)
          return false;

        if (this.Layers != null)
        {
          int index = -1;
          // Only the first layer equal to del_layer is removed; a new array one shorter is built
          // without it, keeping the order of the rest. Returns false for a null argument, a null
          // Layers or no match.
          for (int i = 0; i < this.Layers.Length; i++)
          {
            if (this.Layers[i].Equals(del_layer))
            {
              index = i;
              break;
            }
          }

          if (index >= 0)
          {
            LayerInfo[] l = new LayerInfo[this.Layers.Length - 1];
            int k = 0;
            for (int i = 0; i < this.Layers.Length; i++)
            {
              if (i != index)
                l[k++] = this.Layers[i];
            }
            this.Layers = l;
            return true;
          }
        }
        return false;
      }

      public void OffsetPrimitives(double xoffset, double yoffset, bool use_ForceTop)
      {
        // Does nothing when a text box exists; only graphics without a text box have their
        // primitives moved.
        if (this.text_box == null)
        {
          foreach (LayerInfo l in this.Layers)
          {
            // Each primitive is cloned into a fresh array sized get_prim_count, which must equal
            // the number of entries in dwg_primitives, and the clones are handed to the layer at
            // the end.
            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] p = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[l.get_prim_count];
            int k = 0;

            foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive t in l.dwg_primitives)
            {
              p[k] = t.Clone();
              switch (t.primitive)
              {
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line:
                  // With use_ForceTop the Y axis is mirrored before the offset: y becomes -y -
                  // yoffset instead of y + yoffset. Example: y1 8 and yoffset 2 give -10 when
                  // mirrored, 10 when not.
                  p[k].x1 += xoffset;
                  if (use_ForceTop == true)
                    p[k].y1 = -p[k].y1 - yoffset;
                  else
                    p[k].y1 += yoffset;
                  p[k].x2 += xoffset;
                  if (use_ForceTop == true)
                    p[k].y2 = -p[k].y2 - yoffset;
                  else
                    p[k].y2 += yoffset;
                  break;
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text:
                  p[k].x1 += xoffset;
                  if (use_ForceTop == true)
                  {
                    // Text is anchored by its top, so mirroring also subtracts its height h to
                    // keep the box over the same span, and Top and Bottom vertical alignment swap
                    // while any other alignment is kept. Example: y1 10, h 4, yoffset 0 covers 10
                    // to 14 and becomes y1 -14.
                    p[k].y1 = -p[k].y1 - p[k].h - yoffset;
                    if (p[k].TexthAlign == FTComponent.ComponentGraphics.TextAlignVer.Top)
                      p[k].TexthAlign = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
                    else if (p[k].TexthAlign == FTComponent.ComponentGraphics.TextAlignVer.Bottom)
                      p[k].TexthAlign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                  }
                  else
                    p[k].y1 += yoffset;
                  break;
                // These shapes are moved by their x1, y1 anchor only; under use_ForceTop only that
                // anchor is mirrored, with no height correction.
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19d_:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Circle:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Ellipse:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19e_:
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Marker:
                  p[k].x1 += xoffset;
                  if (use_ForceTop == true)
                    p[k].y1 = -p[k].y1 - yoffset;
                  else
                    p[k].y1 += yoffset;
                  break;
                case FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_:
                  // Point-array primitives move every point; types not listed in the switch keep
                  // their cloned coordinates.
                  for (int i = 0; i < p[k].PointArrayX.Length; i++)
                  {
                    p[k].PointArrayX[i] += xoffset;
                    if (use_ForceTop == true)
                      p[k].PointArrayY[i] = -p[k].PointArrayY[i] - yoffset;
                    else
                      p[k].PointArrayY[i] += yoffset;
                  }
                  break;
              }
              k++;
            }
            l.ResetRect();
            l.ReplacePrimitives(p);							// order is important, since resetting the lot will redraw the canvas. By first properly opositioning the prims, will we not see the layers moving around
          }
        }
      }

      public RectangleD GetRect(double xoffset, double yoffset, double zoom)
			{
				if (FTCompare.EQ(this.scale_width, 1) && FTCompare.EQ(this.scale_height, 1))
				{
					// Zoom multiplies every coordinate and the offset is added afterwards.
					return new RectangleD(origin.X * zoom + xoffset, origin.Y * zoom + yoffset, extent.Width * zoom, extent.Height * zoom);
				}
				else
				{
					// With scaling the rectangle shrinks or grows about the centre of the unscaled
					// extent, and the absolute factor keeps the size positive. Example: origin (0,
					// 0), extent 100 by 40, scale_width 0.5, zoom 1 give left 25 and width 50.
					double scalew = Math.Abs(this.scale_width);
					double scaleh = Math.Abs(this.scale_height);
					return new RectangleD((this.origin.X + (this.extent.Width - this.extent.Width * scalew) / 2) * zoom + xoffset,
																(this.origin.Y + (this.extent.Height - this.extent.Height * scaleh) / 2) * zoom + yoffset,
																this.extent.Width * scalew * zoom, this.extent.Height * scaleh * zoom);
				}
			}

			public RectangleD GetRect()
			{
				return GetRect(0, 0, 1.0);
			}

			public Rectangle GetRectangle(double xoffset, double yoffset, double zoom)
			{
				RectangleD exact_rect = GetRect(xoffset, yoffset, zoom);
				// Each of the four values is rounded on its own with Math.Round, whose default
				// rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
				return new Rectangle((int)Math.Round(exact_rect.Left), (int)Math.Round(exact_rect.Top), (int)Math.Round(exact_rect.Width), (int)Math.Round(exact_rect.Height));
			}

			public Rectangle GetRectangle()
			{
				return GetRectangle(0, 0, 1.0);
			}

			public RectangleD GetMarkerRect(double xoffset, double yoffset, double zoom)
			{
				// Same rule as GetRect, but on _f3603_ and _f3604_ with the marker scale factors.
				if (FTCompare.EQ(this.marker_scale_width, 1) && FTCompare.EQ(this.marker_scale_height, 1))
				{
					return new RectangleD(_f3603_.X * zoom + xoffset, _f3603_.Y * zoom + yoffset, _f3604_.Width * zoom, _f3604_.Height * zoom);
				}
				else
				{
					double scalew = Math.Abs(this.marker_scale_width);
					double scaleh = Math.Abs(this.marker_scale_height);
					return new RectangleD((this._f3603_.X + (this._f3604_.Width - this._f3604_.Width * scalew) / 2) * zoom + xoffset,
																(this._f3603_.Y + (this._f3604_.Height - this._f3604_.Height * scaleh) / 2) * zoom + yoffset,
																this._f3604_.Width * scalew * zoom, this._f3604_.Height * scaleh * zoom);
				}
			}

			public RectangleD GetRealRect()
			{
				// All seven extent options are switched on; the result is also stored in _f360f_,
				// so a value set by SetRealRect is overwritten by the next call.
				FTComponent.ComponentGraphics.LayerInfo.ExtentOptions opts = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
				_f360f_ = GetRealExtent(opts);
				return _f360f_;
			}

			public RectangleD GetRealRect(double xoffset, double yoffset, double zoom)
			{
				RectangleD prev;
				FTComponent.ComponentGraphics.LayerInfo.ExtentOptions opts = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);

				// The unzoomed real rectangle is recomputed, then each coordinate is zoomed and
				// the offset added.
				prev = GetRealRect();
				return new RectangleD(prev.Left * zoom + xoffset, prev.Top * zoom + yoffset, prev.Width * zoom, prev.Height * zoom);
			}

			public Rectangle GetRealRectangle(System.Drawing.Graphics g)
			{
				return GetRealRect().ToRectangle();
			}

			public Rectangle GetRealRectangle(double xoffset, double yoffset, double zoom)
      {
        return GetRealRect(xoffset, yoffset, zoom).ToRectangle();
			}

			public void SetRealRect(RectangleD rect)
			{
				// Overwrites the cached real rectangle without recomputing it.
				_f360f_ = rect;
			}

			/// <summary>
			/// Resets the S2D rectangles of all of its layers.
			/// The canvas rectangle will automatically be recalculated in the next Paint event
			/// </summary>
			public void ResetRects()													// also needed for the DrawTemp, since we need to recalculate the S2DRect of a component
			{
				try
				{
					// Rotation and both scales are set to neutral so the layer recalculation and
					// GetRealExtent give the plain unrotated extent of the primitives; they are
					// restored before the alignment math below.
					double store_rotation = this.rotation;
					double store_scale_width = this.scale_width;
					double store_scale_height = this.scale_height;
					this.rotation = 0;
					this.scale_width = 1;
					this.scale_height = 1;
					foreach (LayerInfo l in this.Layers)
						l.Recalculate();
					RectangleD tmp = GetRealExtent();						// the non rotated rectangle
					this.scale_width = store_scale_width;
					this.scale_height = store_scale_height;
					this.rotation = store_rotation;
					// dx is the gap between the left edges of origin/extent and of the real
					// extent, dw the gap between their right edges, and dy and dh the same for top
					// and bottom. Example: origin.X 0, width 100, tmp.X 0, tmp.Width 90 give dx 0
					// and dw 10, so wfactor becomes -1.
					double dx = this.origin.X - tmp.X;
					double dw = dx + this.extent.Width - tmp.Width;
					double dy = this.origin.Y - tmp.Y;
					double dh = dy + this.extent.Height - tmp.Height;
					double wfactor = Math.Abs(dx) < Math.Abs(dw) ? -1 : 1;								// determine which side to follow in case of rotation: if dx < dw, then it means that we follow the right side
					double hfactor = Math.Abs(dy) < Math.Abs(dh) ? -1 : 1;

					// x and y take the edge chosen by wfactor and hfactor on the current scaled
					// box, and x_offset and y_offset are how far the same edge of the real extent
					// must shift to meet it.
					double x = center.X + wfactor * extent.Width / 2 * this.scale_width;
					double y = center.Y + hfactor * extent.Height / 2 * this.scale_height;
					double x_offset = x - (tmp.X + tmp.Width / 2 + wfactor * tmp.Width / 2 * this.scale_width);
					double y_offset = y - (tmp.Y + tmp.Height / 2 + hfactor * tmp.Height / 2 * this.scale_height);
					// old_center is captured before extent and origin change, so the shift of
					// center can be measured afterwards.
					PointD old_center = this.center;
					this.extent = tmp.Extent;
					// Only layer 0 is moved, by the mean of the two edge gaps on each axis, which
					// is the shift between the two box centres; in the example above (0 + 10) / 2
					// gives 5.
					Layers[0].MovePrimitivesX((dx + dw) / 2, (dy + dh) / 2);				// move relative
					this.origin = new PointD(tmp.X + x_offset, tmp.Y + y_offset);
					// When rotated and the centre has moved, the centre shift is rotated with
					// TransPointCoord and origin is offset by the difference between the rotated
					// and unrotated vectors, so the rotated drawing stays where it was.
					if (FTCompare.IsZero(this.rotation) == false && !FTCompare.EQ(old_center, this.center))
					{
						double x2 = (center.X - old_center.X);									// vector: base symbol center (in ST) to base marker center (in ST) which must remain constant
						double y2 = (center.Y - old_center.Y);
						double xtot = TransPointCoord(1, this.rotation, x2, y2);				// Needed rotated vector between same two
						double ytot = TransPointCoord(0, this.rotation, x2, y2);
						this.origin.Offset(-x2 + xtot, -y2 + ytot);						// correct the marker: we need to move the marker by the difference between the vector before and after the rotation, and we need to do this in ST.
					}
				}
				catch
				{
				}
			}

      #endregion
    }  // end of the public class ComponentGraphics

  }
}
