/*
 * Adds dimension-symbol measurement, layout and attribute handling to the component class, plus
 * preview rendering, cloning and related-component walks. The dimension methods read user
 * attributes such as "~DimensionValue", "~DimensionUnit" and "~DimensionScale", and fall back to
 * measuring layer 0's primitives when no value is stored. UpdateDimensionValue then formats the
 * measured value into "~DimensionValueString", and ResizeDimension and
 * GetDimensionValueTextComponent place the text component linked to that attribute. Attribute
 * lookups walk the UserAttributes list by exact name, and the first match wins. Clone,
 * SetInternalState and the GetRelatedComponents pair follow the same links: _f34ef_, the _f3a4a_
 * list, attribute text components and connector _f3a9a_ components.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        /// <summary>
        /// Gets a bitmap with the appropiate designation
        /// </summary>
        /// <param name="g"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="zoom">Zoom</param>
        /// <returns></returns>
        public Bitmap GetBitmap(Graphics g, int width, int height, double zoom, FTProject prj = null)
        {
            // Renders a preview by wrapping a deep clone of this component, plus its group's
            // sub-components, in a temporary circuit, drawing every copy in the Selected state and
            // letting the circuit produce the bitmap.
            try
            {
                // The circuit is built from a null FTKB argument, and its component list is
                // replaced right away, so the preview starts from an empty list.
                var circuit = new FTCircuit((FTKB)null);
                circuit._f2db5_ = false;
                circuit.Components = new FTCircuit.ComponentList<FTComponent>();
                // Clone with all three flags true copies primitives, assigns new IDs and copies
                // data, so the drawing state set below is applied to copies rather than to this
                // component's GraphProps.
                var root_component = this.Clone(true, true, true);
                circuit.Components.Add(root_component);
                // Components in group_members are added through the clone's GetAllSubComponents so they appear in
                // the preview too.
                if (this.group_members != null)
                {
                    circuit.Components.AddRange(root_component.GetAllSubComponents());
                }
                // The gathered list is copied again as a whole, so the Selected state set in the
                // loop lands on this second set of copies.
                circuit.Components = circuit.Clone(true, true, true); // copies all
                foreach (var comp in circuit.Components)
                {
                    comp.GraphProps.state = ComponentGraphics.DrawState.Selected;
                }
                // The result of _f2fb7_, called with three false flags, becomes the circuit's
                // component list before measuring and rendering.
                circuit.Components = circuit._f2fb7_(false, false, false);

                ComponentGraphics.LayerInfo.ExtentOptions param = new ComponentGraphics.LayerInfo.ExtentOptions(true, true, true,
                                                                  true, true, true, true);
                param._f37c9_ = true;

                var extent = circuit.GetRealExtent(param);
                // Width, height, zoom and prj pass through unchanged, with -1 and 0 in fixed
                // argument slots. prj may be null because it defaults to null.
                return circuit.GetBitmap(g, width, height, -1, zoom, false, 0, true, prj, null);
            }
            catch
            {
                // Any failure while cloning, measuring or rendering is swallowed here, so callers
                // must be ready for a null bitmap.
                return null;
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// Returns IEnumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Yields every connector of every layer in layer order and skips layers whose
            // connector array is null. Because this is an iterator, it runs lazily, and the field
            // incremented inside grows by one per connector actually consumed, on every
            // enumeration.
            if (GraphProps.Layers != null)
            {
                foreach (ComponentGraphics.LayerInfo layer in GraphProps.Layers)
                {
                    if (layer.LayerConnectors != null)
                    {
                        foreach (FTConnector conn in layer.LayerConnectors)
                        {
                            _f3a0e_++;
                            yield return conn; // iterate through connectors
                        }
                    }
                }
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// Divider symbols: returns distance component/gap between two components
        /// </summary>
        /// <param name="real_extent"></param>
        /// <param name="unit"></param>
        /// <returns>Distance</returns>
        public double GetDimensionValue(bool real_extent, FTUnitLength unit)
        {
            // Stays 0 whenever anything fails. Both the inner parse catch and the outer catch fall
            // through to return it.
            double distance = 0;
            try
            {
                string unit_str = GetAttributeValue("~DimensionUnit");
                // When real_extent is true, the stored "~DimensionValue" is ignored and the length
                // is always measured from the geometry. A missing attribute also gives null and
                // leads to measuring.
                string dim_str = (real_extent ? null : GetAttributeValue("~DimensionValue"));

                // Component distance not set explicitly in XML file or ignorable
                if (dim_str == null)
                {
                    // Default measurement is the extent width times the absolute value of _f247_,
                    // so a negative factor still yields a positive length.
                    double val = GraphProps.extent.Width * Math.Abs(GraphProps._f247_);
                    // Determine rectangle main dimension
                    if (GraphProps.Layers != null
                        && GraphProps.Layers.Length > 0
                        && GraphProps.Layers[0].get_prim_count > 2)
                    {
                        // Used only when layer 0 has more than two primitives. If the third
                        // primitive is a Rectangle, the length is taken instead from primitive 0's
                        // endpoints, each coordinate scaled by the absolute factors.
                        ComponentGraphics.LayerInfo.LayerPrimitive prim = GraphProps.Layers[0]._f37e1_[2];
                        if (prim._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Rectangle)
                        {
                            double sx = Math.Abs(GraphProps._f247_),
                                   sy = Math.Abs(GraphProps._f248_);
                            ComponentGraphics.LayerInfo.LayerPrimitive prim2 = GraphProps.Layers[0]._f37e1_[0];
                            // Example: primitive 0 from (0,0) to (30,40) with both factors 1 gives
                            // 50. With an x factor of 2 and endpoints (0,0) to (40,0), it gives
                            // 80.
                            val = FTCompare.Distance(new PointD(prim2.x1 * sx,
                                                                       prim2.y1 * sy),
                                                            new PointD(prim2.x2 * sx,
                                                                       prim2.y2 * sy));
                        }
                    }

                    // Converts raw units. Inches divide by 101.6 (2.54 × 40), cm multiply by
                    // 0.025, mm multiply by 0.25, and any other unit keeps the raw value. Example:
                    // 80 becomes 20 mm, 2 cm or about 0.787 in.
                    if (unit == FTUnitLength.Unit_in)
                        val /= 2.54 * 40;
                    else if (unit == FTUnitLength.Unit_cm)
                        val *= 0.25 / 10;
                    else if (unit == FTUnitLength.Unit_mm)
                        val *= 0.25;
                    // The measured number is turned back into a string so that measured and stored
                    // values share the same parsing path below. ToString follows the current
                    // culture, and any comma it produces is replaced before parsing.
                    dim_str = val.ToString();
                }

                // convert string to real
                try
                {
                    // An empty string leaves 0. Commas become dots before parsing with
                    // SharedResources._f138_, and an unparsable string is swallowed by the inner
                    // catch, which also leaves 0.
                    if (dim_str.Length > 0)
                        distance = double.Parse(dim_str.Replace(",", "."),
                            SharedResources._f138_);
                }
                catch { }
            }
            catch
            {
                /* return distance */
            }
            return distance;
        }

        /// <summary>
        /// Radial symbols: returns angle between two gaps
        /// </summary>
        /// <param name="real_extent"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public double GetDimensionValue(bool real_extent, FTUnitAngle unit)
        {
            // Stays 0 when parsing fails, when layer 0 has no primitives, or when its last
            // primitive is not an Arc.
            double angle = 0;
            try
            {
                string unit_str = GetAttributeValue("~DimensionUnit");
                // As in the length overload, real_extent forces measuring, and a missing
                // "~DimensionValue" also leads to measuring.
                string ang_str = (real_extent ? null : GetAttributeValue("~DimensionValue"));

                // Component angle not set explicitly in XML file or ignorable
                if (ang_str == null)
                {
                    if (GraphProps.Layers != null
                        && GraphProps.Layers.Length > 0
                        && GraphProps.Layers[0].get_prim_count > 0)
                    {
                        // Only the last primitive of layer 0 is inspected. Anything other than an
                        // Arc leaves ang_str null, so 0 is returned.
                        ComponentGraphics.LayerInfo.LayerPrimitive prim = GraphProps.Layers[0]._f37e1_[GraphProps.Layers[0].get_prim_count - 1];
                        if (prim._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc)
                        {
                            double sx = Math.Abs(GraphProps._f247_),
                                   sy = Math.Abs(GraphProps._f248_);
                            // Both arc angles are mapped through FTMath.EllipseAngle with the
                            // absolute scale factors before subtracting, so the sweep reflects the
                            // scaled ellipse rather than the stored circle angles.
                            double angle1 = FTMath.EllipseAngle(prim._f2f9c_, sx * 1, sy * 1),
                                   angle2 = FTMath.EllipseAngle(prim.end, sx * 1, sy * 1) - angle1;
                            // A negative sweep wraps around: start 300 and end 30 give -270, which
                            // becomes 90.
                            if (angle2 < 0) angle2 = 360 + angle2;
                            // For unit _ef1_ the degree sweep is multiplied by π/180, so 90
                            // becomes about 1.5708. Every other unit keeps degrees.
                            if (unit == FTUnitAngle._ef1_)
                                angle2 *= Math.PI / 180;

                            // The measured angle takes the same string round trip as the length
                            // overload, so stored and measured values are parsed alike.
                            ang_str = angle2.ToString ();
                        }
                    }
                }

                // convert string to real
                try
                {
                    // A null or empty string skips parsing and returns 0. A parse failure is
                    // swallowed and also returns 0.
                    if (ang_str != null && !string.IsNullOrEmpty(ang_str))
                        angle = double.Parse(ang_str.Replace(",", "."),
                            SharedResources._f138_);
                }
                catch { }
            }

            catch { /* return angle */ }
            return angle;
        }

        /// <summary>
        /// Divider symbols: returns symbol size
        /// </summary>
        /// <param name="real_extent"></param>
        /// <param name="unit_str"></param>
        /// <returns></returns>
        public double GetDimensionValue(bool real_extent, string unit_str)
        {
            // Dispatches on the unit text, checking length units first and angle units second. A
            // string matching neither, or any exception, returns 0.
            try
            {
                if (FTConvert.UnitLengthCheck(unit_str))
                    return this.GetDimensionValue(real_extent, FTConvert.GetFTUnitLength(unit_str));
                else if (FTConvert.UnitAngleCheck(unit_str))
                    return this.GetDimensionValue(real_extent, FTConvert.GetFTUnitAngle(unit_str));
            }
            catch { }

            return 0;
        }

        //------------------------------------------------------------
        public void UpdateDimensionValue(bool update_dim_text)
        {
            // Starts as "?" so that when "~DimensionScale" is missing, the linked text, if
            // requested, still shows "?".
            string str = "?";
            try
            {
                // Without "~DimensionScale" nothing is computed and the stored
                // "~DimensionValueString" is left unchanged.
                string scale_str = GetAttributeValue("~DimensionScale");
                if (scale_str != null)
                {
                    // An unparsable scale throws into the catch, which stores "?" as the value
                    // string.
                    double scale = double.Parse(scale_str.Replace(",", "."),
                        SharedResources._f138_);
                    // decimals is spliced into the format, so "2" gives "{0:F2}". A missing value
                    // gives "{0:F}", which uses the culture's default number of decimals.
                    string decimals = GetAttributeValue("~DimensionDecimals");
                    string unit_str = GetAttributeValue("~DimensionUnit");

                    if (FTConvert.UnitLengthCheck(unit_str))
                    {
                        // Always measures from the stored value or the geometry (real_extent
                        // false) and then applies the scale. Example: 20 mm with scale 2 and
                        // decimals "1" gives "40.0" in the current culture's notation.
                        str = string.Format("{0:F" + decimals + "}",
                            this.GetDimensionValue(false, FTConvert.GetFTUnitLength(unit_str)) * scale, 0);
                    }
                    else if (FTConvert.UnitAngleCheck(unit_str))
                    {
                        // Angle units use the same format. Unit text that is neither a length nor
                        // an angle leaves str as "?".
                        str = string.Format("{0:F" + decimals + "}",
                            this.GetDimensionValue(false, FTConvert.GetFTUnitAngle(unit_str)) * scale, 0);
                    }
                    // Only the presence of "~ShowUnit" matters, not its value. Example: "40.0"
                    // becomes "40.0 " followed by the unit text.
                    if (GetAttributeValue("~ShowUnit") != null)
                        str += " " + unit_str;
                    // SetAttribute updates the existing attribute or appends a new one, here with
                    // an empty comment.
                    this.SetAttribute("~DimensionValueString", str, "");
                }
            }
            catch
            {
                // On failure the attribute and the local str both become "?", so the text update
                // below shows the same marker.
                this.SetAttribute("~DimensionValueString", str = "?", "");
            }

            if (update_dim_text)
            {
                // The linked text component shows the string as its only line. Without a linked
                // component or text box, nothing is displayed.
                var comp = this.GetAttributeTextComponent("~DimensionValueString");
                if (comp != null && comp.GraphProps.text_box != null)
                {
                    comp.GraphProps.text_box.TextLines = new string[] { str };
                }
            }
        }

        //------------------------------------------------------------
        /// <summary>
        /// Resizes a dimension line
        /// </summary>
        public void ResizeDimension()
        {
            // Bakes the current scale factors into layer 0's primitives, resets the factors to
            // _f3611_ and _f3612_, resizes the extent around its centre and moves the linked value
            // text. Any exception is swallowed.
            try
            {
                if (GraphProps.Layers != null
                    && GraphProps.Layers.Length > 0)
                {
                    // Turn polarity in consideration
                    double sx = GraphProps._f247_ / GraphProps._f3611_,
                           sy = GraphProps._f248_ / GraphProps._f3612_;
                    // sx and sy are the ratios of the current factors to the _f3611_/_f3612_
                    // values and keep their sign. Example: current 2 over 1 gives 2. The absolute
                    // versions are used where only magnitude matters.
                    double abs_sx = Math.Abs(sx),
                           abs_sy = Math.Abs(sy);

                    // The layer is replaced by its clone before its primitives are edited in
                    // place, so the edits go to the layer object now held by this component.
                    GraphProps.Layers[0] = GraphProps.Layers[0].Clone(true, false);
                    ComponentGraphics.LayerInfo.LayerPrimitive[] prims = GraphProps.Layers[0]._f37e1_;
                    if (prims.Length > 0)
                    {
                        int last = prims.Length - 1;
                        // A trailing Arc selects the angle-dimension branch. Any other last
                        // primitive goes to the linear branch.
                        if (prims[last]._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Arc)
                        {
                            // The sign of the y ratio decides further down whether the arc's start
                            // and end angles are reflected.
                            double sgn = Math.Sign(sy);
                            // The first line is scaled by the signed ratios, so a negative ratio
                            // mirrors its coordinates.
                            if (prims.Length > 1 && prims[0]._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
                            {
                                prims[0].x1 = prims[0].x1 * sx;
                                prims[0].y1 = prims[0].y1 * sy;
                                prims[0].x2 = prims[0].x2 * sx;
                                prims[0].y2 = prims[0].y2 * sy;
                            }
                            // The second line is scaled only when at least three primitives exist,
                            // that is, when the arc is not the second primitive.
                            if (prims.Length > 2 && prims[1]._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
                            {
                                prims[1].x1 = prims[1].x1 * sx;
                                prims[1].y1 = prims[1].y1 * sy;
                                prims[1].x2 = prims[1].x2 * sx;
                                prims[1].y2 = prims[1].y2 * sy;
                            }
                            // must be Arc
                            prims[last]._f2f9c_ = FTMath.EllipseAngle(prims[last]._f2f9c_,
                                abs_sx * 1, abs_sy * 1);
                            // Both arc angles are remapped for the scaled ellipse using the
                            // absolute ratios. Reflection for a negative y ratio is handled
                            // separately below.
                            prims[last].end = FTMath.EllipseAngle(prims[last].end,
                                abs_sx * 1, abs_sy * 1);

                            // If y-scale is negative, exchange start and end angles and mirror arc in horizontal direction
                            if (sgn < 0)
                            {
                                // Reflects the arc across the horizontal axis by swapping and
                                // mirroring the angles: start 30 and end 120 become start 240 and
                                // end 330.
                                double buffer = prims[last]._f2f9c_;
                                prims[last]._f2f9c_ = 360 - prims[last].end;
                                prims[last].end = 360 - buffer;
                            }

                            // With at least three primitives, the arc is rebuilt from the two
                            // lines: its x1,y1 point is derived from them, and its radius reaches
                            // the end of the first line.
                            if (prims.Length > 2)
                            {
                                // Arc line start is middle line end
                                PointD arc_end;
                                // If both lines are horizontal and lie on the same y (tolerance
                                // 1e-8), the point is placed midway between their end x values, on
                                // the first line's end y.
                                if (Math.Abs(prims[0].y1 - prims[1].y1) < 0.00000001
                                    && Math.Abs(prims[0].y2 - prims[0].y1) < 0.00000001
                                    && Math.Abs(prims[1].y2 - prims[1].y1) < 0.00000001)
                                {
                                    // Both lines are horizontal: the arc ends between their end points
                                    arc_end = new PointD((prims[0].x2 + prims[1].x2) / 2.0,
                                                            prims[0].y2);
                                }
                                else
                                {
                                    // Otherwise the point returned by FTMath._f391d_ for the two
                                    // line segments is used.
                                    arc_end = FTMath._f391d_(
                                        new SegmentD(prims[0].x1, prims[0].y1,
                                            prims[0].x2, prims[0].y2),
                                        new SegmentD(prims[1].x1, prims[1].y1,
                                            prims[1].x2, prims[1].y2));
                                }
                                // Both radii are set equal. Example: point (0,0) and first-line
                                // end (30,40) give a radius of 50.
                                prims[last].r1 = prims[last].r2 = FTCompare.Distance(arc_end,
                                    new PointD(prims[0].x2, prims[0].y2));

                                prims[last].x1 = arc_end.X;
                                prims[last].y1 = arc_end.Y;
                            }
                            else
                            {
                                // Scale the radii
                                prims[last].r1 = prims[last].r1 * abs_sx;
                                // Without the lines, the radii are scaled separately: r 10 with
                                // absolute ratios 2 and 3 gives r1 = 20 and r2 = 30.
                                prims[last].r2 = prims[last].r2 * abs_sy;
                            }
                        }
                        else
                        {
                            // must be Path
                            if (prims[2]._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
                            {
                                // two end lines
                                if (prims.Length > 2)
                                {
                                    // When the third primitive is a Line, all three lines are
                                    // scaled by the signed ratios, mirroring them for negative
                                    // values.
                                    prims[0].x1 *= sx;
                                    prims[0].x2 *= sx;
                                    prims[0].y1 *= sy;
                                    prims[0].y2 *= sy;
                                    prims[1].x1 *= sx;
                                    prims[1].x2 *= sx;
                                    prims[1].y1 *= sy;
                                    prims[1].y2 *= sy;
                                    prims[2].x1 *= sx;
                                    prims[2].x2 *= sx;
                                    prims[2].y1 *= sy;
                                    prims[2].y2 *= sy;
                                }
                            }
                            else if (prims.Length > 2)
                            {
                                // Scale the lines and the rectangle
                                prims[0].x1 *= sx;
                                prims[0].x2 *= sx;
                                prims[0].y1 *= sy;
                                prims[0].y2 *= sy;
                                prims[1].x1 *= sx;
                                prims[1].x2 *= sx;
                                prims[1].y1 *= sy;
                                prims[1].y2 *= sy;
                                prims[2].x1 *= sx;
                                // The third primitive is handled as a rectangle: its corner scales
                                // like a point, and w and h are multiplied by the signed ratios,
                                // so a negative ratio yields a negative width or height.
                                prims[2].w *= sx;
                                prims[2].y1 *= sy;
                                prims[2].h *= sy;
                            }
                        }
                        // The factors are reset only after the primitives carry the scaling.
                        // Keeping the old factors would apply the scale a second time when
                        // drawing.
                        GraphProps._f247_ = GraphProps._f3611_;
                        GraphProps._f248_ = GraphProps._f3612_;
                        // The layer's cache must be invalidated because its primitives were
                        // changed in place.
                        GraphProps.Layers[0].InvalidateCache();

                        // These hold the position and size before scaling. The text placement
                        // below measures against them.
                        var old_origin = GraphProps.origin;
                        var old_extent = GraphProps.extent;

                        // Scales the extent around its center
                        GraphProps.origin.X += GraphProps.extent.Width / 2 - (GraphProps.extent.Width / 2 * abs_sx);
                        // The origin shifts by half the size change so the box grows around its
                        // centre. Example: width 20 with ratio 2 moves origin.X by 10 - 20 = -10,
                        // and the width becomes 40.
                        GraphProps.origin.Y += GraphProps.extent.Height / 2 - (GraphProps.extent.Height / 2 * abs_sy);
                        GraphProps.extent.Width *= abs_sx;
                        GraphProps.extent.Height *= abs_sy;

                        //Rotates the dimensions around its center to compare the dimension extends unrotated. These
                        //extents and positions are used so that the complete dimension stays in the same position
                        //even if rotated
                        double prev_rotation = GraphProps.rotation;
                        // The unrotated, unscaled extent is measured by temporarily setting
                        // rotation to 0 and both factors to 1, then restoring all three before
                        // anything else reads them.
                        double prev_sx = GraphProps._f247_;
                        double prev_sy = GraphProps._f248_;
                        GraphProps.rotation = 0;
                        GraphProps._f247_ = GraphProps._f248_ = 1;
                        RectangleD raw_extent = GraphProps.GetRealExtent();
                        GraphProps._f247_ = prev_sx;
                        GraphProps._f248_ = prev_sy;
                        GraphProps.rotation = prev_rotation;
                        // The deltas are the difference between the centre-scaled extent and the
                        // extent actually covered by the rescaled primitives.
                        double delta_X = GraphProps.extent.Width - raw_extent.Width;
                        double delta_Y = GraphProps.extent.Height - raw_extent.Height;
                        // Primitives and origin are adjusted only when FTCompare._f4083_ returns
                        // false for at least one of the two deltas.
                        if (!FTCompare._f4083_(delta_X) || !FTCompare._f4083_(delta_Y))
                        {
                            // The offset aligns the measured extent's corner with the origin and
                            // then adds half of each delta, so the primitives stay centred on the
                            // scaled box.
                            double delta_raw_X = GraphProps.origin.X - raw_extent.X;
                            double delta_raw_Y = GraphProps.origin.Y - raw_extent.Y;
                            // scale with new size from center (left/bottom corner static)
                            this.GraphProps.OffsetPrimitives(delta_X / 2.0 + delta_raw_X,
                                delta_Y / 2.0 + delta_raw_Y, false);

                            // set div size
                            this.GraphProps.origin.X += delta_X / 2;
                            this.GraphProps.origin.Y += delta_Y / 2;
                            // After the origin moves by half of each delta, the size is taken from
                            // the measured extent.
                            this.GraphProps.extent = raw_extent.Extent;
                        }

                        //Now calculates the position of dimension values attribute text, so that the attribute text
                        //stays close to the dimension line in the preview image and circuit diagram
                        FTComponent text_comp = this.GetAttributeTextComponent("~DimensionValueString");
                        // Text placement runs only when a "~DimensionValueString" text component
                        // is linked and layer 0 exists.
                        if (text_comp != null && (this.GraphProps.Layers != null && this.GraphProps.Layers.Length > 0))
                        {
                            //Realigns the value text: The value text is always in the area either
                            //above or below the dimension line and close to that line
                            text_comp._f3912_(
                                -this.GraphProps.rotation,
                                old_origin.X + old_extent.Width / 2,
                                old_origin.Y + old_extent.Height / 2,
                                true
                            );
                            // The text is first turned by minus the rotation about the old centre,
                            // so this comparison works in the unrotated frame. It checks whether
                            // the text lies nearer the old edge at origin.Y or the one at origin.Y
                            // plus height.
                            if (Math.Abs(old_origin.Y - text_comp.GraphProps.origin.Y + text_comp.GraphProps.extent.Height / 2) < Math.Abs(old_origin.Y + old_extent.Height - text_comp.GraphProps.origin.Y + text_comp.GraphProps.extent.Height / 2))
                            {
                                // The edge at origin.Y after centre scaling: old Y 0, height 20
                                // and ratio 2 give 10 - 20 = -10.
                                var circuit_y = old_origin.Y + old_extent.Height / 2 - old_extent.Height / 2 * abs_sy;
                                // This undoes the first turn about the old centre, then turns the
                                // text by minus the rotation about the new centre, so the vertical
                                // shift is applied in the new unrotated frame.
                                text_comp._f3912_(
                                    this.GraphProps.rotation,
                                    old_origin.X + old_extent.Width / 2,
                                    old_origin.Y + old_extent.Height / 2,
                                    true
                                );
                                text_comp._f3912_(
                                    -this.GraphProps.rotation,
                                    this.GraphProps.origin.X + this.GraphProps.extent.Width / 2,
                                    this.GraphProps.origin.Y + this.GraphProps.extent.Height / 2,
                                    true
                                );
                                // Moves the text by the gap between the scaled edge and the new
                                // origin.Y, keeping its distance to that edge.
                                text_comp.GraphProps.origin.Y -= (circuit_y - this.GraphProps.origin.Y);
                            }
                            else
                            {
                                // The opposite edge after centre scaling: with the same numbers,
                                // 10 + 20 = 30.
                                var circuit_y = old_origin.Y + old_extent.Height / 2 + old_extent.Height / 2 * abs_sy;
                                text_comp._f3912_(
                                    this.GraphProps.rotation,
                                    old_origin.X + old_extent.Width / 2,
                                    old_origin.Y + old_extent.Height / 2,
                                    true
                                );
                                // The same undo-and-turn sequence as in the other case, now
                                // placing the text relative to the new centre.
                                text_comp._f3912_(
                                    -this.GraphProps.rotation,
                                    this.GraphProps.origin.X + this.GraphProps.extent.Width / 2,
                                    this.GraphProps.origin.Y + this.GraphProps.extent.Height / 2,
                                    true
                                );
                                // The shift also subtracts the new height, so the offset is
                                // measured from the far edge of the resized box.
                                text_comp.GraphProps.origin.Y -= ((circuit_y - this.GraphProps.origin.Y) - this.GraphProps.extent.Height);
                            }
                            //Return rotation
                            text_comp._f3912_(
                                this.GraphProps.rotation,
                                this.GraphProps.origin.X + this.GraphProps.extent.Width / 2,
                                this.GraphProps.origin.Y + this.GraphProps.extent.Height / 2,
                                true
                            );
                        }
                    }
                }
            }
            catch { }
        }

        //------------------------------------------------------------
        /// <summary>
        /// Gets page numbers
        /// </summary>
        /// <param name="comp"></param>
        /// <param name="divider"></param>
        /// <returns></returns>
        public static string GetPageNumbers(FTComponent comp, PageDivisionData divider)
        {
            // Returns the horizontal and vertical descriptions joined by a tab. A null divider, or
            // no matching interval, gives an empty part, so the result can be just "\t".
            string string_1 = "";
            string string_2 = "";

            if (divider != null)
            {
                try
                {
                    // The reference x is the centre. Text components that are left-aligned or
                    // right-aligned use their left or right edge instead.
                    double centerX = comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2;
                    if (comp.ClassType == ObjectType.Text
                        && comp.GraphProps.text_box != null)
                    {
                        if (comp.GraphProps.text_box._f2ff8_ == ComponentGraphics.TextAlignHor.Left)
                            centerX = comp.GraphProps.origin.X;
                        else if (comp.GraphProps.text_box._f2ff8_ == ComponentGraphics.TextAlignHor.Right)
                            centerX = comp.GraphProps.origin.X + comp.GraphProps.extent.Width;
                    }

                    // hScale is read as interval boundaries, and the first interval containing x
                    // selects hDesc[i - 1]. Example: hScale {0, 100, 200} with x 150 gives
                    // hDesc[1], while x 100 matches the first interval and gives hDesc[0].
                    for (int i = 1; i < divider.hScale.Length; i++)
                    {
                        if (centerX >= divider.hScale[i - 1] && centerX <= divider.hScale[i])
                        {
                            string_1 = divider.hDesc[i - 1];
                            break;
                        }
                    }
                }
                catch { }

                try
                {
                    // The same rule for y: top-aligned text uses origin.Y, bottom-aligned text
                    // uses its bottom edge, and all other components use the centre.
                    double centerY = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2;
                    if (comp.ClassType == ObjectType.Text
                        && comp.GraphProps.text_box != null)
                    {
                        if (comp.GraphProps.text_box._f2ff7_ == ComponentGraphics.TextAlignVer.Top)
                            centerY = comp.GraphProps.origin.Y;
                        else if (comp.GraphProps.text_box._f2ff7_ == ComponentGraphics.TextAlignVer.Bottom)
                            centerY = comp.GraphProps.origin.Y + comp.GraphProps.extent.Height;
                    }

                    // The first vertical interval containing y selects vDesc[i - 1]. An exception
                    // in either block leaves only that part empty.
                    for (int i = 1; i < divider.vScale.Length; i++)
                    {
                        if (centerY >= divider.vScale[i - 1] && centerY <= divider.vScale[i])
                        {
                            string_2 = divider.vDesc[i - 1];
                            break;
                        }
                    }
                }
                catch { }
            }

            return string_1 + "\t" + string_2;
        }

        /// <summary>
        /// Stores the page numbers and returns true if they changed
        /// </summary>
        /// <param name="divider"></param>
        /// <returns></returns>
        public bool ChangePageIfChanged(PageDivisionData divider, string description)
        {
            // Stores the combined page string in _f2f1_ and returns true on the first call, when
            // nothing is stored yet, or whenever the string differs from the stored one.
            string page_new = FTComponent.GetPageNumbers(this, divider);
            if (this._f2f1_ == null || this._f2f1_ != page_new)
            {
                this._f2f1_ = page_new;
                return true;
            }
            return false;
        }

        public string GetSlot(string slot)
        {
            try
            {
                // Returns null when Slots has not been created or lacks the key. A null key throws
                // inside the try, which also returns null.
                if (this.Slots != null && this.Slots.ContainsKey(slot))
                    return this.Slots[slot];
            }
            catch { 
            }
            return null;
        }

        public void SetSlot(string slot, string str)
        {
            try
            {
                // The dictionary is created on first write. An existing key is overwritten, and a
                // null key throws and is swallowed, so nothing is stored.
                if (this.Slots == null)
                    this.Slots = new Dictionary<string, string>();
                if (this.Slots.ContainsKey(slot))
                    this.Slots[slot] = str;
                else
                    this.Slots.Add(slot, str);
            }
            catch { }
        }
        
        public bool LayoutFlag 
        {
            get 
            {
                // Reading never allocates and gives false when no SymbolData exists. Writing
                // creates one first, even when the value written is false.
                return (this._f3a3c_ != null && this._f3a3c_._f3965_);
            }
            set
            {
                if (this._f3a3c_ == null)
                    this._f3a3c_ = new SymbolData();
                this._f3a3c_._f3965_ = value; 
            }
        }

        public string[] GetConfigurationLayerNames()
        {
            var identifiers = new List<string>();
            try
            {
                // Only a DKI whose sym_name is "CONFDV" yields names: every layer name starting
                // with "B", in layer order. Otherwise the array is empty.
                if (this.DKI.sym_name == "CONFDV")
                {
                    foreach (var layer in this.GraphProps.Layers)
                    {
                        if (layer.name.StartsWith("B"))
                            identifiers.Add(layer.name);
                    }
                }
            }
            catch
            {
                // A null DKI, null Layers or a null layer name throws, and any names collected so
                // far are discarded, so an empty array comes back.
                identifiers.Clear();
            }
            return identifiers.ToArray();
        }

        public bool HasAdjustableRealParameter()
        {
            try
            {
                // Returns true at the first real parameter with a "slider", "wheel" or "scope"
                // popup, provided "use_F_const" is absent or _f395d_("use_F_const") returns true.
                if (this._f34d1_ != null 
                    && this._f34d1_.Parameter != null)
                {
                    foreach (var kb_param in this._f34d1_.Parameter.Values)
                    {
                        if (kb_param.popup != null)
                        {
                            if (kb_param.popup == "slider"
                                || kb_param.popup == "wheel"
                                || kb_param.popup == "scope")
                            {
                                if (kb_param is FTKB.KBClass.FTParameterReal)
                                {
                                    if (!this._f34d1_.Parameter.ContainsKey("use_F_const")
                                        || this._f34d1_._f395d_("use_F_const"))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        //------------------------------------------------------------
        /// <summary>
        /// Returns number of user's defined attributes
        /// </summary>
        public int UserAttributeCount
        {
            // Gives 0 when the list has never been created.
            get { return (UserAttributes != null) ? UserAttributes.Count : 0; }
        }

        /// <summary>
        /// Set attribute
        /// </summary>
        /// <param name="name_str"></param>
        /// <param name="value_str"></param>
        /// <param name="comment_str"></param>
        /// <returns></returns>
        public ComponentAttribute SetAttribute(string name_str, string value_str, string comment_str)
        {
            // Works as an upsert by exact ordinal name. The first match gets both value and
            // comment replaced and is returned. Otherwise a new attribute is appended, and the
            // list is created with capacity 1 on the first call.
            if (this.UserAttributes == null)
                this.UserAttributes = new List<ComponentAttribute>(1);
            else
            {
                foreach (var attr in this.UserAttributes)
                {
                    if (attr.name == name_str)
                    {
                        attr.value = value_str;
                        attr.comment = comment_str;
                        return attr;
                    }
                }
            }

            var new_attribute = new ComponentAttribute(name_str,
                                                          value_str,
                                                          comment_str);
            this.UserAttributes.Add(new_attribute);
            return new_attribute;
        }

        /// <summary>
        /// Set attribute
        /// </summary>
        /// <param name="name_str"></param>
        /// <param name="attr_value"></param>
        /// <param name="isFromConfigData"></param>
        /// <returns></returns>
        public ComponentAttribute SetAttribute(string name_str, string attr_value, string attr_comment, bool isFromConfigData)
        {
            // The flag is set on the returned attribute whether it was just created or already
            // existed.
            var attribute = SetAttribute(name_str, attr_value, attr_comment);
            if (attribute != null)
                attribute._f3971_ = isFromConfigData;
            return attribute;
        }

        public ComponentAttribute SetAttribute(string name_str, string attr_value, string attr_comment, string translation)
        {
            // _f396d_ receives translation on both new and existing attributes.
            var attribute = SetAttribute(name_str, attr_value, attr_comment);
            if (attribute != null)
                attribute._f396d_ = translation;
            return attribute;
        }

        public bool IsSymbol900001
        {
            get
            {
                // Gives false when no DKI is attached.
                return (this.DKI != null && this.DKI.sym_name == "900001");
            }
        }

        public string GetAttributeValueOrDefault(string name_str)
        {
            try
            {
                // Falls back to the DKI's value when the own value is null or empty. Example: own
                // "" and DKI "5" give "5". A null DKI throws, and the catch returns null.
                string str = this.GetAttributeValue(name_str);
                if (str == null || str.Length == 0)
                {
                    str = this.DKI.GetAttributeValue(name_str);
                }
                return str;
            }
            catch
            {
            }
            return null;
        }

        public ComponentAttribute GetAttributeOrDefault(string name_str)
        {
            try
            {
                // Unlike the value variant, only a missing attribute triggers the DKI fallback. An
                // existing attribute with an empty value is returned as it is.
                ComponentAttribute attr = this.GetUserAttribute(name_str);
                if (attr == null)
                {
                    attr = this.DKI.GetAttribute(name_str);
                }
                return attr;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Gets attribute value
        /// </summary>
        /// <param name="name_str"></param>
        /// <returns></returns>
        public string GetAttributeValue(string name_str)
        {
            // Linear search with ordinal string equality, where the first match wins. A missing
            // attribute and an attribute holding a null value both return null.
            if (this.UserAttributes != null)
            {
                foreach (var attr in this.UserAttributes)
                {
                    if (attr.name == name_str)
                        return attr.value;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets attribute comment
        /// </summary>
        /// <param name="name_str"></param>
        /// <returns></returns>
        public string GetAttributeComment(string name_str)
        {
            // Same first-match search as GetAttributeValue, returning the comment instead.
            if (this.UserAttributes != null)
            {
                foreach (var attr in this.UserAttributes)
                {
                    if (attr.name == name_str)
                        return attr.comment;
                }
            }
            return null;
        }

        public FTComponent GetAttributeTextComponent(string name_str)
        {
            if (this.UserAttributes != null)
            {
                foreach (var attr in this.UserAttributes)
                {
                    if (attr.name == name_str)
                    {
                        // The linked text component of the first match is returned and may itself
                        // be null.
                        return attr._f3970_;
                    }
                }
            }
            return null;
        }

        public ComponentAttribute GetTypeAttribute()
        {
            try
            {
                // The designation attribute depends on the class type: Cable and _e165_ each map
                // to their own constant. _e164_ maps only when _f35c2_ is set, and all other types
                // give null.
                if (this.ClassType == ObjectType.Cable)
                {
                    return this.GetUserAttribute(FTConst.CableBundleDesignation);
                }
                else if (this.ClassType == ObjectType._e165_)
                {
                    return this.GetUserAttribute(FTConst.TerminalStripDesignation);
                }
                else if (this.ClassType == ObjectType._e164_
                    && this._f35c2_)
                {
                    return this.GetUserAttribute(FTConst.PotentialDesignation);
                }
            }
            catch { }
            return null;
        }

        public ComponentAttribute GetUserAttribute(string name_str)
        {
            if (this.UserAttributes != null)
            {
                foreach (var attr in this.UserAttributes)
                {
                    if (attr.name == name_str)
                    {
                        return attr;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets attribute ID
        /// </summary>
        /// <param name="name_str"></param>
        /// <returns></returns>
        public long GetAttributeID(string name_str)
        {
            // This searches AllAttributes rather than UserAttributes and matches either the name or the
            // id. It returns -1 when nothing matches.
            foreach (var attr in AllAttributes)
            {
                // The name is compared with both name and id, but the numeric ID is returned, not
                // the string id that may have matched.
                if (attr.name == name_str
                    || (attr.id != null && attr.id == name_str))
                {
                    return attr.ID;
                }
            }
            return -1;
        }

        public bool SetAttributeTextComponent(string name_str, FTComponent text_comp)
        {
            if (this.UserAttributes != null)
            {
                foreach (var attr in this.UserAttributes)
                {
                    // Links both ways: the attribute points to the text component, and the text's
                    // attached_object points back. A missing attribute returns false and changes
                    // nothing.
                    if (attr.name == name_str)
                    {
                        attr._f3970_ = text_comp;
                        text_comp.attached_object = this;
                        return true;
                    }
                }
            }
            return false;
        }
        //------------------------------------------------------------

        /// <summary>
        /// Gets the text component for the dimension value, creating it if missing
        /// </summary>
        public FTComponent GetDimensionValueTextComponent()
        {
            // An already linked value text is returned as it is. Only when none exists is a new
            // one created and linked.
            FTComponent component = this;
            var value_component = component.GetAttributeTextComponent("~DimensionValueString");
            if (value_component != null)
                return value_component;

            /*Default position/ configuration for undefined txt_comp
            Result is a single FTComponent being the new value text attribute*/
            double middle_x = component.GraphProps.origin.X + component.GraphProps.extent.Width / 2;
            double middle_y = component.GraphProps.origin.Y + component.GraphProps.extent.Height / 2;

            double scale_y = component.GraphProps.extent.Height;
            // The sign of _f248_ initially decides whether the text goes above or below the
            // middle. A zero factor gives 0, which cancels the font-based offset.
            double sgn_y = Math.Sign(component.GraphProps._f248_);
            double add_x = 0;
            double add_y = 0;
            // An offset is computed only when layer 0 has more than two primitives. Otherwise the
            // text sits at the middle of the extent.
            if (component.GraphProps.Layers != null
                && component.GraphProps.Layers.Length > 0
                && component.GraphProps.Layers[0]._f37e1_.Length > 2)
            {
                var prims = component.GraphProps.Layers[0]._f37e1_;
                if (prims[2]._f36d0_ == ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
                {
                    // For a Line, the offset is its y1 times the sign, and a negative y1 flips the
                    // sign, moving the text to that side.
                    add_y = prims[2].y1 * sgn_y;
                    if (prims.Length > 2
                        && prims[2].y1 < 0)
                    {
                        sgn_y *= -1;
                    }
                }
                else
                {
                    // The start and end angles are summed and then halved, adding 360 when the arc
                    // wraps. Example: 30 and 90 give 60, while 300 and 60 give (300 + 60 + 360) /
                    // 2 = 360.
                    double start_angle = prims[2]._f2f9c_ < prims[2].end ? prims[2]._f2f9c_ + prims[2].end :
                        prims[2]._f2f9c_ + prims[2].end + 360;
                    double angle = start_angle / 2;
                    // The point for the mid angle plus the primitive's x1,y1 gives the text offset
                    // from the middle.
                    var arc_mitte = prims[2].GetAnglePoint(angle, 1, 1);
                    add_y = (arc_mitte.Y + prims[2].y1) * sgn_y;
                    // Because add_y already carries sgn_y, this multiplies sgn_y by the sign of
                    // arc_mitte.Y + y1, placing the text on the side of the arc's midpoint.
                    sgn_y *= Math.Sign(add_y * sgn_y);
                    add_x = arc_mitte.X + prims[2].x1;
                }
            }
            var new_comp = new FTComponent(ObjectType.Text,
                _f397c_,
                false);
            ComponentGraphics.TextAlignHor align_x = ComponentGraphics.TextAlignHor.Center;
            ComponentGraphics.TextAlignVer align_y = ComponentGraphics.TextAlignVer.Center;
            // Example: font size 13, sign 1, no offset and middle y 50 give 50 + 8.667 - 5 =
            // 53.667 for the text origin.
            double dim_FontSize = GalriVia.Options.FTOptions.DimensionFontSize.Value;
            new_comp.GraphProps.origin = new PointD(
               middle_x + add_x,
               middle_y + add_y + dim_FontSize * 2.0 / 3.0 * sgn_y - dim_FontSize / 2.6);
            // A 10 by 10 placeholder extent is set. The text box below decides what is drawn.
            new_comp.GraphProps.extent.Width = 10;
            new_comp.GraphProps.extent.Height = 10;
            new_comp.GraphProps.layer = component.GraphProps.layer;
            // The single text line is the designation followed by ".~DimensionValueString", in the
            // Dimension font category, black and centred both ways.
            new_comp.GraphProps.text_box = new ComponentGraphics.FTTextBox (
               new string[] { component.designation + ".~DimensionValueString" }
               , ComponentGraphics.FTTextBox.TextFontCategory.Dimension
               , 0
               , Color.Black
               , align_x
               , align_y
               , ComponentGraphics.FTTextBox.TextType._e191_
               );
            // The text is linked before rotating, so attached_object already points to this
            // component.
            component.SetAttributeTextComponent("~DimensionValueString", new_comp);
   
            // The text is turned by the component's rotation about the component's middle, so it
            // follows a rotated dimension.
            new_comp._f3912_(component.GraphProps.rotation, middle_x, middle_y, false);
            return new_comp;
        }

        /// <summary>
        /// Removes a user's attribute
        /// </summary>
        /// <param name="name_str"></param>
        public bool RemoveAttribute(string name_str)
        {
            if (this.UserAttributes != null)
            {
                foreach (var attr in this.UserAttributes)
                {
                    if (attr.name == name_str)
                    {
                        // Returning right after Remove keeps the foreach from advancing over the
                        // modified list, which would throw InvalidOperationException. Only the
                        // first match is removed.
                        this.UserAttributes.Remove(attr);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes attributes for layouting and location data
        /// </summary>
        public bool RemoveConfigDataAttributes()
        {
            bool changed = false;
            if (this.UserAttributes != null)
            {
                bool found;
                // The scan restarts after each removal because a List enumerator fails once the
                // list changes. Every attribute whose _f3971_ flag is set is removed, and the
                // method returns true if at least one was removed.
                do
                {
                    found = false;
                    foreach (var attr in this.UserAttributes)
                    {
                        if (attr._f3971_)
                        {
                            this.UserAttributes.Remove(attr);
                            changed = found = true;
                            break;
                        }
                    }
                } while (found);
            }
            return changed;
        }

        /// <summary>
        /// Sets the state of this component and all child primitives, including its
        /// connected dimension and connector text components
        /// </summary>
        /// <param name="new_state"></param>
        public void SetInternalState(ComponentGraphics.DrawState new_state,
            FTCircuit.SelectionFilterTypes sel_types, bool selection_active_layer_only,
            int layer_index, bool select_objects_of_anchored = false)
        {
            // The state is set on this component first, so it is applied even when the method
            // returns early.
            this.GraphProps.state = new_state;

            // A Text component whose _f397a_ is above 0 stops here unless
            // select_objects_of_anchored is true, so its related components keep their state.
            if (!select_objects_of_anchored
                && this.ClassType == FTObject.ObjectType.Text
                && this._f397a_ > 0)
            {
                return;
            }

            // _f34ef_, attribute text components and connector _f3a9a_ components are passed on
            // through _f39ae_ with the same filter arguments and a final false.
            if (this._f34ef_ != null)
                this._f34ef_._f39ae_(new_state, sel_types, selection_active_layer_only, layer_index, false);
            if (this._f3a4a_ != null)
            {
                // Members of _f3a4a_ only get their state assigned directly, without going through
                // _f39ae_.
                foreach (var comp in this._f3a4a_)
                {
                    comp.GraphProps.state = new_state;
                }
            }
            foreach (var attr in this.AllAttributes)
            {
                if (attr._f3970_ != null)
                {
                    attr._f3970_._f39ae_(new_state, sel_types, selection_active_layer_only, layer_index, false);
                }
            }
            foreach (var conn in this.GetAllConnectors())
            {
                if (conn._f3a9a_ != null)
                {
                    conn._f3a9a_._f39ae_(new_state, sel_types, selection_active_layer_only, layer_index, false);
                }
            }
        }

        /// <summary>
        /// Returns a list with all component clone's references
        /// and optionally removes all references from correspondent
        /// list objects (e.g. _f34ef_).
        /// </summary>
        /// <param name="remove_relation"></param>
        /// <returns></returns>
        public FTCircuit.ComponentList<FTComponent> GetRelatedComponents(bool remove_relation = false)
        {
            // Collects in a fixed order: _f34ef_, the _f3a4a_ members, attribute texts, then
            // connector _f3a9a_ components. With remove_relation, each back link (attached_object)
            // is cleared along with the forward reference.
            FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
            try
            {
                if (this._f34ef_ != null)
                {
                    comps.Add(this._f34ef_);
                    if (remove_relation)
                    {
                        this._f34ef_.attached_object = null;
                        this._f34ef_ = null;
                    }
                }

                if (this._f3a4a_ != null)
                {
                    foreach (var comp in this._f3a4a_)
                    {
                        comps.Add(comp);
                        if (remove_relation)
                        {
                            comp.attached_object = null;
                        }
                    }
                    if (remove_relation)
                    {
                        // The list is cleared only after its loop, because clearing it while
                        // enumerating would throw. An exception midway returns what was collected
                        // so far, with some links already removed.
                        this._f3a4a_.Clear();
                    }
                }

                foreach (var attr in this.AllAttributes)
                {
                    if (attr._f3970_ != null)
                    {
                        comps.Add(attr._f3970_);
                        if (remove_relation)
                        {
                            attr._f3970_.attached_object = null;
                            attr._f3970_ = null;
                        }
                    }
                }
                foreach (var conn in this.GetAllConnectors())
                {
                    if (conn._f3a9a_ != null)
                    {
                        comps.Add(conn._f3a9a_);
                        if (remove_relation)
                        {
                            conn._f3a9a_.attached_object = null;
                            conn._f3a9a_ = null;
                        }
                    }
                }
            }
            catch
            {

            }

            return comps;
        }

        /// <summary>
        /// Does not remove references
        /// </summary>
        /// <returns></returns>
        public FTCircuit.ComponentList<FTComponent> GetAllRelatedComponents()
        {
            // Follows the same order as GetRelatedComponents but never modifies any link.
            FTCircuit.ComponentList<FTComponent> comps = new FTCircuit.ComponentList<FTComponent>();
            try
            {
                if (this._f34ef_ != null)
                {
                    comps.Add(this._f34ef_);
                }

                if (this._f3a4a_ != null)
                {
                    foreach (var comp in this._f3a4a_)
                    {
                        comps.Add(comp);
                    }
                }

                foreach (var attr in this.AllAttributes)
                {
                    if (attr._f3970_ != null)
                    {
                        comps.Add(attr._f3970_);
                    }
                }
                foreach (var conn in this.GetAllConnectors())
                {
                    if (conn._f3a9a_ != null)
                    {
                        comps.Add(conn._f3a9a_);
                    }
                }
                // Unlike GetRelatedComponents, this walks the components in group_members recursively
                // and collects their related components too.
                if (this.group_members != null)
                {
                    foreach (var component in this.group_members)
                        comps.AddRange(component.GetAllRelatedComponents());
                }
            }
            catch
            {

            }

            return comps;
        }

        /// <summary>
        /// Creates a new copy of this instance
        /// </summary>
        /// <param name="copy_primitives"></param>
        /// <param name="new_ids">if true, the new primitives get a new ID</param>
        /// <param name="copy_data"></param>
        /// <returns></returns>
        public FTComponent Clone(bool copy_primitives, bool new_ids, bool copy_data)
        {
            // MemberwiseClone makes a shallow copy. Every reference field stays shared with the
            // original unless it is replaced below.
            FTComponent component = (FTComponent)this.MemberwiseClone();
            // reference_connectors_cache and all_connectors_cache are cleared so the clone rebuilds them instead of sharing the
            // original's.
            component.reference_connectors_cache = null;
            component.all_connectors_cache = null;
            if (new_ids)
            {
                component.ID = SharedResources.NewObjectId; // assures that this ID won't be used by the next object
                // With new IDs, a non-null _f35df_ is replaced by a fresh OwnerInfo. Without new
                // IDs, the clone shares the original's.
                if (this._f35df_ != null)
                    component._f35df_ = new OwnerInfo();
            }

            // _f34d7_ is cloned regardless of copy_data.
            component._f34d7_ = this._f34d7_.Clone();

            component.GraphProps = this.GraphProps.Clone(copy_primitives,
                new_ids);

            // Without copy_data, DKI, _f34d1_, the cable and strip data, UserAttributes and
            // _f3a3c_ stay shared with the original through the memberwise copy.
            if (copy_data)
            {
                if (this.DKI != null)
                    component.DKI = this.DKI.Clone(new_ids);
                component._f34d1_ = this._f34d1_.Clone();
                if (this._e165_ != null)
                    component._e165_ = this._e165_.Clone();
                if (this.TerminalStrip != null)
                    component.TerminalStrip = this.TerminalStrip.Clone();
                if (this._e16b_ != null)
                    component._e16b_ = this._e16b_.Clone();
                if (this.Cable != null)
                    component.Cable = this.Cable.Clone();
                if (this.UserAttributes != null)
                {
                    // Each attribute is cloned individually and receives new IDs when requested,
                    // so attribute edits on the clone do not reach the original.
                    component.UserAttributes = new List<ComponentAttribute>(this.UserAttributes.Count);
                    foreach (var attr in this.UserAttributes)
                    {
                        component.UserAttributes.Add(attr.Clone(new_ids));
                    }
                }
                if (this._f3a3c_ != null)
                    component._f3a3c_ = this._f3a3c_.Clone();
            }

            // _e16f_ is cloned whenever present, regardless of copy_data.
            if (this._e16f_ != null)
                component._e16f_ = this._e16f_.Clone();

            // Cloning also modifies the original: the two objects are linked to each other through
            // _f358d_, and a later clone replaces the original's link.
            this._f358d_ = component;
            component._f358d_ = this;

            // Assure that cloned connectors relate to this clone and not to the original
            foreach (var conn in component.GetAllConnectors())
            {
                // Each connector reached from the clone gets component set to the clone.
                conn.component = component;
            }

            // The object was flagged as 'changed' before this operation
            component.changed = false;

            return component;
        }

        public int ConnectorCount
        {
            get
            {
                // Uses the cache length when a cache exists. Otherwise it counts connectors over
                // all layers with the same walk as the enumerator, giving 0 without GraphProps or
                // layers.
                if (this.all_connectors_cache != null)
                    return this.all_connectors_cache.Length;

                int count = 0;
                if (this.GraphProps != null
                    && this.GraphProps.Layers != null)
                {
                    foreach (var layer in this.GraphProps.Layers)
                    {
                        if (layer.LayerConnectors != null)
                        {
                            foreach (var conn in layer.LayerConnectors)
                            {
                                count++;
                            }
                        }
                    }
                }
                return count;
            }
        }

        public bool IsFlagged
        {
            get
            {
                // True when either is_pneumatic_cylinder or is_directional_valve_pneu is set.
                if (this.is_pneumatic_cylinder)
                {
                    return true;
                }
                else if (this.is_directional_valve_pneu)
                {
                    return true;
                }
                else
                    return false;
            }
        }
        public bool Marked
        {
            get;
            set;
        }

        public bool IsCompact
        {
            get
            {
                try
                {
                    // Compact means an extent narrower than 16 and exactly two primitives on layer
                    // 0. Missing layers throw, and the catch returns false.
                    if (GraphProps.extent.Width < 16
                        && GraphProps.Layers[0].get_prim_count == 2)
                        return true;
                }
                catch { }
                return false;
            }
        }

        public int CountConnectors(FTObject.SymbolType connector_type)
        {
            int count = 0;
            // Counts the connectors whose ConnectionType equals connector_type. Zero is returned
            // when none match.
            foreach (var conn in this.GetAllConnectors())
            {
                if (conn.ConnectionType == connector_type)
                    count++;
            }
            return count;
        }
    }
}
