/*
 * Operations on a drawing component that reshape its graphics, register its IDs, handle rotation
 * and mirroring, fill in designations and catalog data, and place designation labels.
 * FlattenLayers merges all layers into one, drops duplicate primitives and can join overlapping
 * axis-parallel lines. Most other members read or write the shared GraphProps geometry, the
 * _f34d7_ designation state and the DKI attribute set. Designation lookups go through the
 * SharedResources part-number remapping table. ApplyRemappedDesignation and _f3916_ read
 * DKI.part_nr, which WriteCatalogAttributes fills. Many methods catch every exception and return a
 * fallback value or leave the state as it was.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        /// <summary>
        /// Rebuilds the graphics as one "default" layer. Each non-empty layer is shifted so the
        /// real extent's top-left becomes (0,0), Marker primitives and repeated primitives are
        /// dropped, and connectors from every layer are gathered onto the new layer. When
        /// optimize_lines is set, collinear axis-parallel lines that overlap are merged.
        /// </summary>
        public void FlattenLayers(bool ignore_double_prims, bool ignore_double_connectors, bool optimize_lines)
        {
            FTComponent component = this;
            // Setting extent from the real extent and moving origin to (0,0), then reading the
            // real extent again, gives the box that each layer's shift is measured against.
            RectangleD realExtent = component.GraphProps.GetRealExtent();
            component.GraphProps.extent = realExtent.Extent;
            component.GraphProps.origin = new PointD(0, 0);
            realExtent = component.GraphProps.GetRealExtent();
            // One table holds connector keys, text extents and primitive clones. A primitive is
            // kept only if no equal key is already there, so duplicates are judged by the
            // Equals/GetHashCode of the keyed types.
            Hashtable seen = new Hashtable();
            List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> prims = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();
            List<FTConnector> connectors = new List<FTConnector>();
            // index counts non-Marker primitives across all layers and is stored as the table
            // value.
            int index = 0;
            foreach (FTComponent.ComponentGraphics.LayerInfo layer in component.GraphProps.Layers)
            {
                // A layer with neither primitives nor connectors is skipped and is not shifted.
                if (layer.get_prim_count > 0 || layer.ConnectorCount > 0)
                {
                    // Example: with reference (30, 20) and a real-extent Left/Top of (10, 5), the
                    // layer is shifted by (20, 15). Its reference is then zeroed so the shift
                    // stays in the shapes themselves.
                    layer.OffsetShape(layer.reference_x - realExtent.Left, layer.reference_y - realExtent.Top);
                    layer.reference_x = 0;
                    layer.reference_y = 0;
                    if (layer.LayerConnectors != null)
                    {
                        foreach (FTConnector connector in layer.LayerConnectors)
                        {
                            // Connectors are pointed at this component because the layer that
                            // holds them is about to be replaced.
                            connector.component = component;
                            if (!seen.ContainsKey(connector.GraphProps._f3a8a_))
                            {
                                seen.Add(connector.GraphProps._f3a8a_, index);
                            }
                        }
                        connectors.AddRange(layer.LayerConnectors);
                    }
                    if (layer.get_prim_count > 0)
                    {
                        foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in layer._f37e1_)
                        {
                            // Marker primitives never reach the flattened layer and do not advance
                            // index.
                            if (prim._f36d0_ != FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Marker)
                            {
                                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive m = prim.Clone();
                                if (m._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Text)
                                {
                                    // The text height and stretch are set on the clone from the
                                    // source before the clone's extent is used as a key.
                                    m.text_height = prim.text_height;
                                    m.text_stretch = prim.text_stretch;
                                    if (!seen.ContainsKey(m.GetRealExtent(0, 1, 1, layer.Hatching != null)))
                                    {
                                        seen.Add(m.GetRealExtent(0, 1, 1, layer.Hatching != null), index);
                                    }
                                }
                                // A clone equal to an earlier key is dropped, but index still
                                // advances for it.
                                if (!seen.ContainsKey(m))
                                {
                                    seen.Add(m, index);
                                    prims.Add(m);
                                }
                                index++;
                            }
                        }
                    }
                }
            }
            // If optimize_lines is false the loop body never runs and the collected primitives are
            // used as they are.
            List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> optimized = prims;
            try
            {
                // Each pass rebuilds optimized from prims. The loop ends when a pass leaves the
                // count unchanged, or when an exception sends control to the catch.
                while (optimize_lines)
                {
                    // Coordinates and thickness are rounded to integer multiples of 1/10000 so
                    // that nearly equal values compare equal and can serve as Hashtable keys; for
                    // example, x = 12.34567 becomes 123457.
                    double scale = 10000;
                    optimized = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>(prims.Count);
                    Hashtable verticalLines = new Hashtable();
                    Hashtable horizontalLines = new Hashtable();
                    foreach (FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive prim in prims)
                    {
                        // Only Line primitives with no end cap at either end are candidates for
                        // merging. Capped lines and all other primitives are passed through
                        // unchanged.
                        if (prim._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line && prim._f3527_ == LineEndCap.CAP_NONE && prim._f3528_ == LineEndCap.CAP_NONE)
                        {
                            long x1 = (long)Math.Round(prim.x1 * scale);
                            long y1 = (long)Math.Round(prim.y1 * scale);
                            long x2 = (long)Math.Round(prim.x2 * scale);
                            long y2 = (long)Math.Round(prim.y2 * scale);
                            long minX = Math.Min(x1, x2);
                            long maxX = Math.Max(x1, x2);
                            long minY = Math.Min(y1, y2);
                            long maxY = Math.Max(y1, y2);
                            // A zero-length line also has minX == maxX, so it is treated as a
                            // vertical line at that x.
                            if (minX == maxX)
                            {
                                // verticalLines maps a rounded x to the merged segments on that
                                // vertical. A missing key gives null from the Hashtable indexer,
                                // so a new list is created.
                                List<FTComponent.AxisLineSegment> segments = (List<FTComponent.AxisLineSegment>)verticalLines[minX];
                                if (segments == null)
                                {
                                    segments = new List<FTComponent.AxisLineSegment>();
                                    verticalLines.Add(minX, segments);
                                }
                                bool addSegment;
                                bool restart;
                                // A segment is compared only with segments of the same rounded
                                // thickness, the same style and the same colour. After any Remove
                                // the foreach must stop because the list has changed, so restart
                                // repeats the scan with the widened range until no overlapping
                                // segment is left.
                                do
                                {
                                    addSegment = true;
                                    restart = false;
                                    foreach (FTComponent.AxisLineSegment segment in segments)
                                    {
                                        if ((long)Math.Round(prim.thickness * scale) == segment.thickness && prim.style == segment.style && FTCompare.AreColorsSame(prim.color, segment.color))
                                        {
                                            // The new range lies inside an existing segment, so it
                                            // is dropped.
                                            if (minY >= segment._f2f9c_ && maxY <= segment.end)
                                            {
                                                addSegment = false;
                                                break;
                                            }
                                            // The new range starts inside the existing segment and
                                            // reaches past its end. The existing segment is
                                            // absorbed by taking over its start. Example: existing
                                            // 0..100 and new 50..150 gives a rescan and then
                                            // 0..150. Comparisons are inclusive, so 0..100 and
                                            // 100..200 also merge into 0..200.
                                            if (minY >= segment._f2f9c_ && minY <= segment.end && maxY >= segment.end)
                                            {
                                                segments.Remove(segment);
                                                minY = segment._f2f9c_;
                                                restart = true;
                                                break;
                                            }
                                            // This is the mirror case: a new range of 20..60
                                            // against an existing 50..100 becomes 20..100.
                                            if (minY <= segment._f2f9c_ && maxY >= segment._f2f9c_ && maxY <= segment.end)
                                            {
                                                segments.Remove(segment);
                                                maxY = segment.end;
                                                restart = true;
                                                break;
                                            }
                                            // The new range covers the existing segment, so the
                                            // old one is removed and the range stays as it is.
                                            if (minY <= segment._f2f9c_ && maxY >= segment.end)
                                            {
                                                segments.Remove(segment);
                                                restart = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                while (restart);
                                // addSegment is false only when the range was found inside an
                                // existing segment. Otherwise the range, possibly widened, is
                                // stored.
                                if (addSegment)
                                {
                                    segments.Add(new FTComponent.AxisLineSegment(minY, maxY, (long)Math.Round(prim.thickness * scale), prim.color, prim.style));
                                }
                            }
                            else if (minY == maxY)
                            {
                                // Horizontal lines are handled the same way with the axes swapped,
                                // keyed by rounded y and merged along x.
                                List<FTComponent.AxisLineSegment> segments = (List<FTComponent.AxisLineSegment>)horizontalLines[minY];
                                if (segments == null)
                                {
                                    segments = new List<FTComponent.AxisLineSegment>();
                                    horizontalLines.Add(minY, segments);
                                }
                                bool addSegment;
                                bool restart;
                                do
                                {
                                    addSegment = true;
                                    restart = false;
                                    foreach (FTComponent.AxisLineSegment segment in segments)
                                    {
                                        if ((long)Math.Round(prim.thickness * scale) == segment.thickness && prim.style == segment.style && FTCompare.AreColorsSame(prim.color, segment.color))
                                        {
                                            if (minX >= segment._f2f9c_ && maxX <= segment.end)
                                            {
                                                addSegment = false;
                                                break;
                                            }
                                            if (minX >= segment._f2f9c_ && minX <= segment.end && maxX >= segment.end)
                                            {
                                                segments.Remove(segment);
                                                minX = segment._f2f9c_;
                                                restart = true;
                                                break;
                                            }
                                            if (minX <= segment._f2f9c_ && maxX >= segment._f2f9c_ && maxX <= segment.end)
                                            {
                                                segments.Remove(segment);
                                                maxX = segment.end;
                                                restart = true;
                                                break;
                                            }
                                            if (minX <= segment._f2f9c_ && maxX >= segment.end)
                                            {
                                                segments.Remove(segment);
                                                restart = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                while (restart);
                                if (addSegment)
                                {
                                    segments.Add(new FTComponent.AxisLineSegment(minX, maxX, (long)Math.Round(prim.thickness * scale), prim.color, prim.style));
                                }
                            }
                            else
                            {
                                // A diagonal line without caps is kept unchanged.
                                optimized.Add(prim);
                            }
                        }
                        else
                        {
                            optimized.Add(prim);
                        }
                    }
                    // The merged segments become new Line primitives, converted back by dividing
                    // by scale. They are appended after all other primitives, so merged lines move
                    // to the end of the drawing order, in Hashtable key order.
                    foreach (long lineX in verticalLines.Keys)
                    {
                        foreach (FTComponent.AxisLineSegment segment in (List<FTComponent.AxisLineSegment>)verticalLines[lineX])
                        {
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive item = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                            item.AddLine(lineX / scale, segment._f2f9c_ / scale, lineX / scale, segment.end / scale, segment.thickness / scale, segment.color, segment.style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                            optimized.Add(item);
                        }
                    }
                    foreach (long lineY in horizontalLines.Keys)
                    {
                        foreach (FTComponent.AxisLineSegment segment in (List<FTComponent.AxisLineSegment>)horizontalLines[lineY])
                        {
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive item = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                            item.AddLine(segment._f2f9c_ / scale, lineY / scale, segment.end / scale, lineY / scale, segment.thickness / scale, segment.color, segment.style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                            optimized.Add(item);
                        }
                    }
                    // An unchanged count ends the loop. Otherwise this pass's result becomes the
                    // input of the next pass.
                    if (optimized.Count == prims.Count)
                    {
                        break;
                    }
                    prims = optimized;
                }
            }
            catch
            {
                // On any exception the result is prims: the output of the last completed pass, or
                // the unmerged list if the first pass failed.
                optimized = prims;
            }
            // The absolute values keep the final extent non-negative.
            component.GraphProps.extent = new SizeD(Math.Abs(realExtent.Extent.Width), Math.Abs(realExtent.Extent.Height));
            // The old layers are cleared and _f3646_ is called with "default". The next lines
            // index Layers[0], so that call must leave at least one layer.
            component.GraphProps.Layers = null;
            component.GraphProps._f3646_("default");
            component.GraphProps.Layers[0]._f37e4_(optimized);
            component.GraphProps.Layers[0].LayerConnectors = connectors.ToArray();
            // The connector cache is cleared so that later lookups see the connectors now held in
            // the single layer.
            component.all_connectors_cache = null;
            realExtent = component.GraphProps.GetRealExtent();
        }

        /// <summary>
        /// Registers this object in ids under ID, and its containing circuit under -ID, so one
        /// table answers both lookups. Example: ID 42 gives ids[42] = this and ids[-42] = circuit;
        /// with ID 0 both writes hit the same key and the circuit remains. Connectors (except for
        /// Text components) register with the circuit, and DKI and user attributes register with
        /// this component as owner.
        /// </summary>
        public void CollectObjectIDs(Hashtable ids, FTCircuit containing_circ, List<FTConnector> connectors = null)
        {
            ids[this.ID] = this;
            ids[-this.ID] = containing_circ;
            // Text components skip the connector walk; their attributes are still collected.
            if (this.ClassType != FTObject.ObjectType.Text)
            {
                if (this.GraphProps != null && this.GraphProps.Layers != null)
                {
                    foreach (FTComponent.ComponentGraphics.LayerInfo layer in this.GraphProps.Layers)
                    {
                        if (layer.LayerConnectors != null)
                        {
                            foreach (FTConnector connector in layer.LayerConnectors)
                            {
                                connector.CollectObjectIDs(ids, containing_circ);
                            }
                        }
                    }
                }
            }
            if (this.DKI != null && this.DKI.Attributes != null)
            {
                foreach (FTComponent.ComponentAttribute attribute in this.DKI.Attributes)
                {
                    attribute.CollectObjectIDs(ids, this);
                }
            }
            if (this.UserAttributes != null)
            {
                foreach (FTComponent.ComponentAttribute attribute in this.UserAttributes)
                {
                    attribute.CollectObjectIDs(ids, this);
                }
            }
        }

        /// <summary>
        /// Like CollectObjectIDs, but the connectors come from GetAllConnectors and the attributes
        /// from AllAttributes rather than from the layers, DKI and user attributes.
        /// </summary>
        public void _f34ee_(Hashtable ids, FTCircuit containing_circ, List<FTConnector> connectors = null)
        {
            ids[this.ID] = this;
            ids[-this.ID] = containing_circ;
            foreach (FTConnector connector in this.GetAllConnectors(connectors))
            {
                connector.CollectObjectIDs(ids, containing_circ);
            }
            foreach (ComponentAttribute attribute in this.AllAttributes)
            {
                attribute.CollectObjectIDs(ids, this);
            }
        }

        /// <summary>
        /// Picks one of four flags by designation state. When _f39ce_ is set and the designating
        /// system is _e1a9_, Electric or UserDefined, the matching flag is returned. If _f39ce_ is
        /// unset, or the system is any other value, do_frame_free_input is returned.
        /// </summary>
        public bool _f3586_(bool do_frame_fluidic, bool do_frame_electric, bool do_frame_user_defined, bool do_frame_free_input)
        {
            if (this._f34d7_._f39ce_)
            {
                if (this._f34d7_.designating_system == FTComponent.DesignatingSystem._e1a9_)
                {
                    return do_frame_fluidic;
                }
                if (this._f34d7_.designating_system == FTComponent.DesignatingSystem.Electric)
                {
                    return do_frame_electric;
                }
                if (this._f34d7_.designating_system == FTComponent.DesignatingSystem.UserDefined)
                {
                    return do_frame_user_defined;
                }
            }
            return do_frame_free_input;
        }

        /// <summary>
        /// Passes the format's four fields to the overload above, in that order.
        /// </summary>
        public bool _f3586_(DesignationFormat format)
        {
            return _f3586_(format._f404_, format._f405_, format._f1b45_, format._f1b46_);
        }

        /// <summary>
        /// Decides by the MoName prefix. "ET." answers with electric, and "Hyd." or "Pneu." answer
        /// with fluidic, using a case-sensitive prefix match. A missing name, any other prefix or
        /// an exception gives false.
        /// </summary>
        public bool _f3586_(bool fluidic, bool electric)
        {
            try
            {
                if (this._f34d1_ != null && this._f34d1_.MoName != null)
                {
                    if (this._f34d1_.MoName.StartsWith("ET.") && electric)
                    {
                        return true;
                    }
                    if (this._f34d1_.MoName.StartsWith("Hyd.") && fluidic)
                    {
                        return true;
                    }
                    if (this._f34d1_.MoName.StartsWith("Pneu.") && fluidic)
                    {
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        public void SelectObject()
        {
            this.GraphProps.state = ComponentGraphics.DrawState.Selected;
        }

        /// <summary>
        /// Mirrors by handing this object, the mirror factors, a rotation of 0, the centre and two
        /// true flags to _f39a6_.
        /// </summary>
        public void _f390d_(double mirrorX, double mirrorY, double centerX, double centerY, bool mirror_owned_text)
        {
            _f39a6_(this, mirrorX, mirrorY, 0, centerX, centerY, true, true);
        }

        /// <summary>
        /// For an object attached to a connector that has a component, returns the new top-left
        /// position that keeps the object at the same offset from the connector after the component
        /// has moved, rotated or been scaled. Otherwise (x, y) is returned unchanged.
        /// </summary>
        public PointD _f390e_(double x, double y, double scaleX, double scaleY)
        {
            try
            {
                if (attached_object != null && attached_object is FTConnector)
                {
                    FTConnector connector = (FTConnector)attached_object;
                    FTComponent component = connector.component;
                    if (component != null)
                    {
                        // The offset is taken from the connector's centre before the move, so it
                        // is expressed in the component's old frame.
                        PointD anchor = connector.CenterBeforeMove;
                        PointD ownCenter = this.GraphProps.center;
                        double dx = anchor.X - ownCenter.X;
                        double dy = anchor.Y - ownCenter.Y;
                        // The offset is un-rotated by the rotation before the move, and each axis
                        // is multiplied by the sign of _f3611_·scaleX or _f3612_·scaleY, so a
                        // negative product flips that axis. A zero product gives Math.Sign 0 and
                        // collapses that component of the offset.
                        double rx = FTObject._f3595_(1, -component.GraphProps.rotation_before_move, dx, dy) * Math.Sign(component.GraphProps._f3611_ * scaleX);
                        double ry = FTObject._f3595_(0, -component.GraphProps.rotation_before_move, dx, dy) * Math.Sign(component.GraphProps._f3612_ * scaleY);
                        // The offset is then turned by the component's current rotation, so it
                        // follows the connector's new orientation.
                        dx = FTObject._f3595_(1, component.GraphProps.rotation, rx, ry);
                        dy = FTObject._f3595_(0, component.GraphProps.rotation, rx, ry);
                        PointD center = connector.Center;
                        // The connector's current centre minus the offset is the object's new
                        // centre. Subtracting half the extent turns that centre into an origin.
                        return new PointD(center.X - dx - (this.GraphProps.extent.Width / 2f), center.Y - dy - (this.GraphProps.extent.Height / 2f));
                    }
                }
            }
            catch { }
            return new PointD(x, y);
        }

        /// <summary>
        /// Returns an angle at which text stays readable. Text attached to a component of a type
        /// other than _e16c_ gets 0. Otherwise the component's rotation is used, or, for text on a
        /// connector, the component's rotation plus the connector's _f3a8c_; without an attachment
        /// the given deg is used.
        /// </summary>
        public double GetReadableTextAngle(double deg)
        {
            try
            {
                if (attached_object != null && attached_object is FTComponent)
                {
                    if (attached_object.ClassType != ObjectType._e16c_)
                    {
                        return 0;
                    }
                    deg = ((FTComponent)attached_object).GraphProps.rotation;
                }
                if (this.attached_object != null && (this.attached_object is FTConnector))
                {
                    FTConnector connector = (FTConnector)attached_object;
                    FTComponent comp = connector.component;
                    if (comp != null)
                    {
                        deg = comp.GraphProps.rotation + connector.GraphProps._f3a8c_;
                    }
                }
                // The angle is normalised to [0, 360); for example, -30 becomes 330.
                while (deg < 0)
                {
                    deg += 360;
                }
                while (deg >= 360)
                {
                    deg -= 360;
                }
                // Angles strictly between 90 and 270 are turned by 180 so the text is not upside
                // down: 200 becomes 20 and 135 becomes -45, while 90 and 270 stay as they are.
                if (deg > 90 && deg < 270)
                {
                    return deg - 180;
                }
                return deg;
            }
            catch { }
            // On an exception, deg is returned as far as it had been computed.
            return deg;
        }

        /// <summary>
        /// Rotates this object, and its group members recursively, by deg around (centerX,
        /// centerY).
        /// </summary>
        public void _f3912_(double deg, double centerX, double centerY, bool rotate_owned_text)
        {
            PointD origin = GraphProps.origin;
            // The box centre (origin plus half the extent) is rotated about the pivot, and the new
            // origin is that point minus half the extent, so the box keeps its size. Example:
            // origin (0,0), extent 20×10 and pivot (10,5) put the centre on the pivot, so the
            // origin stays and only rotation changes.
            double x = FTObject._f3595_(1, deg, (GraphProps.origin.X + (GraphProps.extent.Width / 2f)) - centerX, (GraphProps.origin.Y + (GraphProps.extent.Height / 2f)) - centerY) + centerX;
            double y = FTObject._f3595_(0, deg, (GraphProps.origin.X + (GraphProps.extent.Width / 2f)) - centerX, (GraphProps.origin.Y + (GraphProps.extent.Height / 2f)) - centerY) + centerY;
            origin.X = x - (GraphProps.extent.Width / 2f);
            origin.Y = y - (GraphProps.extent.Height / 2f);
            GraphProps.origin = origin;
            GraphProps.rotation += deg;
            // _f3913_ runs after rotation has been updated, so a connector's label angle takes the
            // new value.
            _f3913_();
            // A text box that is attached to something, or that sits in a group whose parent is a
            // cross-reference object, is snapped to a readable angle unless rotate_owned_text is
            // set. Free-standing text keeps the raw rotation.
            if ((GraphProps.text_box != null) && !(rotate_owned_text || (attached_object == null && (GroupParent == null || !GroupParent.is_cross_reference_object))))
            {
                GraphProps.rotation = GetReadableTextAngle(GraphProps.rotation);
            }
            // Only the upper bound is normalised: 350 + 30 = 380 becomes 20, while a negative
            // rotation is left as it is.
            while (GraphProps.rotation >= 360)
            {
                GraphProps.rotation -= 360;
            }
            // Members are rotated about the same pivot with rotate_owned_text false, so their text
            // boxes follow the readability rule.
            if (this.group_members != null)
            {
                foreach (FTComponent component in this.group_members)
                {
                    component._f3912_(deg, centerX, centerY, false);
                }
            }
        }

        /// <summary>
        /// For Text attached to a connector, copies this text's rotation into the connector's
        /// _f3a8c_. This happens only while the owning component is drawn in Normal state and
        /// FTCompare._f4083_ accepts that component's rotation. Failures are ignored.
        /// </summary>
        public void _f3913_()
        {
            try
            {
                if (this.ClassType == ObjectType.Text && attached_object != null && attached_object is FTConnector)
                {
                    FTConnector connector = (FTConnector)attached_object;
                    if (connector.component != null && connector.component.GraphProps.state == ComponentGraphics.DrawState.Normal && FTCompare._f4083_(connector.component.GraphProps.rotation))
                    {
                        connector.GraphProps._f3a8c_ = GraphProps.rotation;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Assigns a designation to a component that has no symbol name and no designation yet. The
        /// part-number remapping table is tried first; if it yields nothing, a designation is
        /// generated for a component with connections. Afterwards, a linked designation text is
        /// re-pointed at the matching object ID.
        /// </summary>
        public void AssignReferenceDesignation(XMLInOut.DkiDbStruct dbs)
        {
            FTComponent component = this;
            try
            {
                if (string.IsNullOrEmpty(component.DKI.sym_name) && !component._f34d7_._f39ce_)
                {
                    SharedResources.PartNoRemap remapping;
                    if (dbs.PartNoUpper != null && SharedResources.PartNoRemapping.TryGetValue(dbs.PartNoUpper, out remapping))
                    {
                        // Every entry whose symbol name has a SymbolSpec overwrites the fields, so
                        // the last such entry wins.
                        foreach (SharedResources.PartNoRemap.PartNoRemapEntry entry in remapping.Entries)
                        {
                            SymbolSpec spec;
                            if (SharedResources.SymbolSpecification.TryGetValue(entry.SymbolName, out spec))
                            {
                                component.designation = component._f34d7_._f39c9_ = spec.designation;
                                component._f34d7_.designating_system = spec.designating_system;
                                component.designation_pos = spec.designation_pos;
                                component._f34d7_._f39ce_ = true;
                            }
                        }
                    }
                    // The fallback uses the _e1a9_ system when all connected components are
                    // pneumatic or hydraulic, and Electric otherwise.
                    if (!component._f34d7_._f39ce_ && component.AnyConnections)
                    {
                        component.designation = component._f34d7_._f39c9_ = component._f34d8_();
                        if (component.HasOnlyPneumaticHydraulicComponents)
                        {
                            component._f34d7_.designating_system = FTComponent.DesignatingSystem._e1a9_;
                        }
                        else
                        {
                            component._f34d7_.designating_system = FTComponent.DesignatingSystem.Electric;
                        }
                        component._f34d7_._f39ce_ = true;
                    }

                    try
                    {
                        // The first link name is cut after its last '.'; a name without a dot is
                        // used whole, since LastIndexOf returns -1. The result is resolved by
                        // _f351b_, and LinkIds is replaced by that single ID. This step runs even
                        // when no designation was set above, and its own try keeps a failure here
                        // from undoing those assignments.
                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.IsLinkedText)
                        {
                            string x = component.GraphProps.text_box.LinkNames[0];
                            long designationID = component._f351b_(x.Substring(x.LastIndexOf('.') + 1));
                            component.GraphProps.text_box.LinkIds = new long[] { designationID };
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies a catalog record into DKI attributes. Each attribute is written with its key, a
        /// display name localised by SharedResources._f343d_ for lang, the value, and an empty
        /// fourth argument. The whole method, and each free-form field, swallows exceptions.
        /// </summary>
        public void WriteCatalogAttributes(XMLInOut.DkiDbStruct dbs, string lang, bool relative_part_no_entries)
        {
            try
            {
                FTComponent component = this;
                // _f1c96_ is set first because the supplier check and the free-form flag below
                // read it.
                component.DKI._f1c96_ = dbs._f3a00_;
                component.DKI.part_nr = dbs.partno;

                // The part number is written even when empty, but _f3516_ is called for it only
                // when it is non-empty; the same pattern is used for type and _f3fd1_.
                component.DKI.SetAttribute(FTConst.DKIPartNumber, SharedResources._f343d_(FTConst.DKIPartNumber, lang, false), dbs.partno, "");
                if (!string.IsNullOrEmpty(dbs.partno))
                {
                    component._f3516_(FTConst.DKIPartNumber);
                }

                // The custom part number is written only when the list has exactly one entry; zero
                // or several entries skip it.
                if (dbs._f1733_ != null && dbs._f1733_.Count == 1)
                {
                    component.DKI.SetAttribute(FTConst.DKICustomPartNumber, SharedResources._f343d_(FTConst.DKICustomPartNumber, lang, false), dbs._f1733_[0].ToString(), "");
                }
                if (dbs.sym != null && dbs.sym.Length > 0)
                {
                    component.DKI.SetAttribute(FTConst.DKISymbolName, SharedResources._f343d_(FTConst.DKISymbolName, lang, false), dbs.sym, "");
                }

                // The item count is written unless _f1f26_ is set.
                if (!dbs._f1f26_)
                {
                    component.DKI.SetAttribute("~DKIAmountOfItems", SharedResources._f343d_("~DKIAmountOfItems", lang, false), dbs.count.ToString(), "");
                }
                if (!string.IsNullOrEmpty(dbs.ident1))
                {
                    component.DKI.SetAttribute(FTConst.DKIIdentCode1, SharedResources._f343d_(FTConst.DKIIdentCode1, lang, false), dbs.ident1, "");
                }
                if (!string.IsNullOrEmpty(dbs.ident2))
                {
                    component.DKI.SetAttribute(FTConst.DKIIdentCode2, SharedResources._f343d_(FTConst.DKIIdentCode2, lang, false), dbs.ident2, "");
                }
                // The list price is written only when relative_part_no_entries is set.
                // NumberText.Price receives the localised "~DKIOnRequest" text as its second
                // argument.
                if (relative_part_no_entries)
                {
                    component.DKI.SetAttribute(FTConst.DKIListPriceUnitEUR, SharedResources._f343d_(FTConst.DKIListPriceUnitEUR, lang, false), NumberText.Price(dbs.value1, SharedResources._f343d_("~DKIOnRequest", lang, false)), "");
                }

                // ident1 replaces type when SharedResources._f257b_ is set, _f3a00_ is empty and
                // ident1 is non-empty. _f3516_ below still depends only on dbs.type being
                // non-empty.
                component.DKI.SetAttribute(FTConst.DKIType, SharedResources._f343d_(FTConst.DKIType, lang, false), (SharedResources._f257b_ && string.IsNullOrEmpty(dbs._f3a00_) && !string.IsNullOrEmpty(dbs.ident1) ? dbs.ident1 : dbs.type), "");
                if (!string.IsNullOrEmpty(dbs.type))
                {
                    component._f3516_(FTConst.DKIType);
                }
                component.DKI.SetAttribute(FTConst.DKIPackagingUnit, SharedResources._f343d_(FTConst.DKIPackagingUnit, lang, false), dbs._f49bc_, "");
                component.DKI.SetAttribute(FTConst._f3fd1_, SharedResources._f343d_(FTConst._f3fd1_, lang, false), dbs._f1f2a_, "");
                if (!string.IsNullOrEmpty(dbs._f1f2a_))
                {
                    component._f3516_(FTConst._f3fd1_);
                }
                component.DKI.SetAttribute(FTConst.DKIOther, SharedResources._f343d_(FTConst.DKIOther, lang, false), dbs._f1f2b_, "");
                component.DKI.SetAttribute(FTConst.DKIUnit, SharedResources._f343d_(FTConst.DKIUnit, lang, false), dbs._f1f2d_, "");

                if (dbs._f1918_ != null && dbs._f1918_.Length > 0)
                {
                    component.DKI.SetAttribute(FTConst.DKIxStroke, SharedResources._f343d_(FTConst.DKIxStroke, lang, false), dbs._f1918_, "");
                }

                // When the record has no _f1c96_, a fixed supplier name is set through
                // component.SetAttribute.
                if (component.DKI._f1c96_ == null)
                {
                    component.SetAttribute(FTConst.DKISupplier, "Zallevia", "");
                }

                // Each free-form field is an array of key and value; arrays shorter than two are
                // skipped, and each field has its own try so one failure doesn't stop the rest.
                if (dbs._f1f2e_ != null && dbs._f1f2e_.Count > 0)
                {
                    foreach (string[] ffFields in dbs._f1f2e_)
                    {
                        if (ffFields != null && ffFields.Length > 1)
                        {
                            try
                            {
                                if (!FTConst.IsApplicationUri(ffFields[0]))
                                {
                                    // For a non-URI key, the last argument is true only when the
                                    // record has _f1c96_ and the key is neither supplier nor
                                    // description.
                                    component.SetAttribute(ffFields[0], ffFields[1], "", 
                                        (component.DKI._f1c96_ != null && ffFields[0] != FTConst.DKISupplier && ffFields[0] != FTConst.DKIDescription));
                                }
                                else if (ffFields[0].StartsWith(FTConst.UriPrefix))
                                {
                                    // A URI key with UriPrefix loses that prefix and is stored
                                    // under UriPrefixUpper; for example, UriPrefix + "Foo" is
                                    // stored as "Foo". Any other URI key is stored whole.
                                    component.SetAttribute(ffFields[0].Substring(FTConst.UriPrefix.Length), ffFields[1], FTConst.UriPrefixUpper, true);
                                }
                                else
                                {
                                    component.SetAttribute(ffFields[0], ffFields[1], FTConst.UriPrefixUpper, true);
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets the designation from the remapping entry whose symbol name matches DKI.sym_name for
        /// DKI.part_nr. Both names are upper-cased, so the match ignores case.
        /// </summary>
        public void ApplyRemappedDesignation()
        {
            try
            {
                if (this.DKI != null)
                {
                    string partNo = this.DKI.part_nr?.ToUpper();
                    string sym_name = this.DKI.sym_name?.ToUpper();
                    if (partNo != null && sym_name != null && SharedResources.PartNoRemapping.ContainsKey(partNo))
                    {
                        foreach (SharedResources.PartNoRemap.PartNoRemapEntry entry in SharedResources.PartNoRemapping[partNo].Entries)
                        {
                            if (entry.SymbolName.ToUpper() == sym_name)
                            {
                                // The first matching entry decides. A null designation stops the
                                // search and leaves the current designation unchanged.
                                if (entry.Designation == null)
                                {
                                    break;
                                }

                                // The full designation is used if the entry has Export_x or the EN
                                // 81346-2 option is on; otherwise only the first character is
                                // used, so "ABC" becomes "A". An empty designation throws in
                                // Substring, and the catch leaves the values unchanged.
                                if (entry.Export_x || Options.FTOptions.ReferenceDesignationEN81346_2.Value)
                                {
                                    designation = this._f34d7_._f39c9_ = entry.Designation;
                                }
                                else
                                {
                                    designation = this._f34d7_._f39c9_ = entry.Designation.Substring(0, 1);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// True when a matching remapping entry has Export_x set, or when a designation is assigned
        /// and contains non-digits followed by digits.
        /// </summary>
        public bool _f3916_
        {
            get
            {
                try
                {
                    if (this.DKI != null)
                    {
                        string partNo = this.DKI.part_nr?.ToUpper();
                        string sym_name = this.DKI.sym_name?.ToUpper();
                        if (partNo != null && sym_name != null && SharedResources.PartNoRemapping.ContainsKey(partNo))
                        {
                            foreach (SharedResources.PartNoRemap.PartNoRemapEntry entry in SharedResources.PartNoRemapping[partNo].Entries)
                            {
                                if (entry.SymbolName.ToUpper() == sym_name && entry.Export_x)
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    if (_f34d7_._f39ce_ && !string.IsNullOrEmpty(_f34d7_._f39c9_))
                    {
                        // The pattern is not anchored, so "K1" and "1K2" match while "K" and "12"
                        // do not.
                        var match = Regex.Match(_f34d7_._f39c9_, @"\D+\d+");
                        if (match.Success)
                        {
                            return true;
                        }
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Invalidates the caches of every layer and of the text box, and resets _e16e_.zoom to 0.
        /// If Layers is null, the foreach throws and the catch skips the remaining steps.
        /// </summary>
        public void _f2e58_()
        {
            try
            {
                foreach (FTComponent.ComponentGraphics.LayerInfo layer in this.GraphProps.Layers)
                {
                    layer.InvalidateCache();
                }
                if (GraphProps.text_box != null)
                {
                    GraphProps.text_box.InvalidateCache();
                }
                if (GraphProps._e16e_ != null)
                {
                    GraphProps._e16e_.zoom = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// Walks _f39a1_ in its order and returns the first Component-typed entry that is not a
        /// named root object. It returns null if there is none or if the walk throws.
        /// </summary>
        public FTComponent GetNearestComponentAncestor()
        {
            try
            {
                foreach(FTComponent ancestor in _f39a1_)
                {
                    if (ancestor.ClassType == ObjectType.Component && !ancestor.is_named_root_obj)
                    {
                        return ancestor;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Searches the children (_f3979_) of the nearest component ancestor for the linked text
        /// that refers to ID. Only linked texts with exactly one link ID are considered, and the
        /// first match in list order is returned; otherwise the result is null.
        /// </summary>
        public FTComponent _f3918_(long ID)
        {
            try
            {
                FTComponent owner = this.GetNearestComponentAncestor();
                if (owner != null && owner._f3979_ != null)
                {
                    foreach (FTComponent child in owner._f3979_)
                    {
                        if (child.IsLinkedText && child.GraphProps.text_box.LinkIds.Length == 1)
                        {
                            // A child matches if its only link ID equals ID, or if its _f9de_
                            // equals ID and its first link name ends with FTConst.ObjectID.
                            if (child.GraphProps.text_box.LinkIds[0] == ID)
                            {
                                return child;
                            }
                            else if (child._f9de_ == ID && child.GraphProps.text_box.LinkNames != null && child.GraphProps.text_box.LinkNames.Length > 0 && child.GraphProps.text_box.LinkNames[0].EndsWith(FTConst.ObjectID))
                            {
                                return child;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        public PointD _f353c_()
        {
            return this._f353c_(DesignationPos.S);
        }

        /// <summary>
        /// Sums +1 for each unattached connector whose y is less than top + 10, and -1 for each
        /// whose y is greater than bottom - 10, recursing into group members. Connectors beyond the
        /// box also count. When the box is under 20 tall, a connector near both edges counts as top
        /// only because of the else-if.
        /// </summary>
        private int CountConnectorBalance(double top, double bottom)
        {
            int balance = 0;
            foreach (FTConnector connector in this.GetAllConnectors())
            {
                if (connector.is_unattached)
                {
                    PointD center = connector.Center;
                    double y = center.Y;
                    if (y < top + 10)
                    {
                        balance++;
                    }
                    else if (y > bottom - 10)
                    {
                        balance--;
                    }
                }
            }
            if (group_members != null)
            {
                foreach (FTComponent child in group_members)
                {
                    balance += child.CountConnectorBalance(top, bottom);
                }
            }
            return balance;
        }

        public PointD _f391b_()
        {
            try
            {
                PointD pos = new PointD();
                // The balance is measured against the rectangle of _f399d_(), not this component's
                // own rectangle.
                RectangleD extent = this._f399d_().GraphProps.GetRect();
                int balance = CountConnectorBalance(extent.Top, extent.Bottom);
                // More free connectors near the bottom (for example 2 at the top and 3 at the
                // bottom give -1) put the label above, 16 higher. A zero or positive balance puts
                // it below, 16 lower.
                if (balance < 0)
                {
                    pos = this._f353c_(DesignationPos.N);
                    pos.Offset(0, -16);
                }
                else
                {
                    pos = this._f353c_(DesignationPos.S);
                    pos.Offset(0, 16);
                }
                return pos;
            }
            catch 
            {
            }
            // On an exception the plain S position is returned, without the 16-unit shift.
            return this._f353c_(DesignationPos.S);
        }

        public PointD _f353c_(DesignationPos pos)
        {
            FTComponent.ComponentGraphics.TextAlignHor horAlign;
            FTComponent.ComponentGraphics.TextAlignVer verAlign;
            return this._f353c_(pos, out horAlign, out verAlign);
        }
        /// <summary>
        /// Text on the E side is left-aligned and on the W side right-aligned. Text on the N side
        /// is bottom-aligned and on the S side top-aligned, so it grows away from the component.
        /// </summary>
        public PointD _f353c_(DesignationPos pos, out FTComponent.ComponentGraphics.TextAlignHor horAlign, out FTComponent.ComponentGraphics.TextAlignVer verAlign)
        {
            horAlign = FTComponent.ComponentGraphics.TextAlignHor.Center;
            verAlign = FTComponent.ComponentGraphics.TextAlignVer.Center;
            if ((pos == DesignationPos.E) || (pos == DesignationPos.NE) || (pos == DesignationPos.SE))
            {
                horAlign = FTComponent.ComponentGraphics.TextAlignHor.Left;
            }
            if ((pos == DesignationPos.W) || (pos == DesignationPos.NW) || (pos == DesignationPos.SW))
            {
                horAlign = FTComponent.ComponentGraphics.TextAlignHor.Right;
            }
            if ((pos == DesignationPos.NE) || (pos == DesignationPos.NW) || (pos == DesignationPos.N))
            {
                verAlign = FTComponent.ComponentGraphics.TextAlignVer.Bottom;
            }
            if ((pos == DesignationPos.SE) || (pos == DesignationPos.SW) || (pos == DesignationPos.S))
            {
                verAlign = FTComponent.ComponentGraphics.TextAlignVer.Top;
            }
            // The arguments are anchor fractions (relX, relY), the collision offsets, directions
            // (dirX, dirY) and start offsets. dirX is 0 in every case, so a collision only moves
            // the label vertically.
            double gap = 4f;
            if (pos == DesignationPos.NW)
            {
                return this._f353c_(0, 0, -5, -gap, 0, -1, -5, 5);
            }
            if (pos == DesignationPos.SW)
            {
                return this._f353c_(0, 1, -5, gap, 0, 1, -5, -5);
            }
            if (pos == DesignationPos.NE)
            {
                return this._f353c_(1, 0, 5, -gap, 0, -1, 5, 5);
            }
            if (pos == DesignationPos.SE)
            {
                return this._f353c_(1, 1, 5, gap, 0, 1, 5, -5);
            }
            if (pos == DesignationPos.N)
            {
                // N starts 10 above the top edge, while a collision places the label 4 above the
                // colliding object.
                return this._f353c_(0.5, 0, 0, -gap, 0, -1, 0, -10);
            }
            if (pos == DesignationPos.S)
            {
                return this._f353c_(0.5, 1, 0, gap, 0, 1, 0, gap);
            }
            if (pos == DesignationPos.W)
            {
                return this._f353c_(0, 0.5, -5, gap + 10f, 0, 1, -5, 0);
            }
            // Any other position, including E, anchors at the middle of the right edge.
            return this._f353c_(1, 0.5, 5, gap + 10f, 0, 1, 5, 0);
        }

        /// <summary>
        /// Uses the collision offsets as the start offsets too.
        /// </summary>
        public PointD _f353c_(double relX, double relY, double x_offset, double y_offset, int dirX, int dirY)
        {
            return this._f353c_(relX, relY, x_offset, y_offset, dirX, dirY, x_offset, y_offset);
        }

        /// <summary>
        /// Probes for a free label spot, starting at the extent point given by (relX, relY) plus
        /// the start offsets. Example for N with extent Y = 50: y = 40 and the probe spans 20..40.
        /// If _f34ef_ spans y 30..45, y becomes 30 − 4 = 26 and the probe is checked again.
        /// </summary>
        public PointD _f353c_(double relX, double relY, double x_offset, double y_offset, int dirX, int dirY, double startOffsetX, double startOffsetY)
        {
            RectangleD extent = this.GraphProps.GetRealExtent();
            double x = extent.X + (extent.Width * relX) + startOffsetX;
            double y = extent.Y + (extent.Height * relY) + startOffsetY;
            bool done = false;
            long iterations = 0;
            while (!done)
            {
                // The cap allows at most 101 passes. After that the last position is returned,
                // even if it still overlaps.
                if (iterations++ > 100)
                {
                    break;
                }
                done = true;
                // The probe is 100×20; relX shifts it so that 0 puts it left of x, 1 right of x
                // and 0.5 centred on x.
                RectangleD label = new RectangleD(x - (100 * (1 - relX)), y, 100, 20);
                if (dirY < 0)
                {
                    // A negative dirY lifts the probe by its height so it lies above y.
                    label.Offset(0, -label.Height);
                }
                if (this._f34ef_ != null)
                {
                    RectangleD otherExtent = this._f34ef_.GraphProps.GetRealExtent();
                    if (otherExtent.IntersectsWith(label))
                    {
                        if (dirX > 0)
                        {
                            x = otherExtent.X + otherExtent.Width + x_offset;
                        }
                        else if (dirX < 0)
                        {
                            x = otherExtent.X + x_offset;
                        }
                        if (dirY > 0)
                        {
                            y = otherExtent.Y + otherExtent.Height + y_offset;
                        }
                        else if (dirY < 0)
                        {
                            y = otherExtent.Y + y_offset;
                        }
                        done = false;
                    }
                }
                // For a named root object, each child of its nearest component ancestor may move x
                // and y and clear done through _f391d_.
                if (this.is_named_root_obj)
                {
                    FTComponent owner = this.GetNearestComponentAncestor();
                    if (owner != null && owner._f3979_ != null)
                    {
                        foreach (FTComponent sibling in owner._f3979_)
                        {
                            this._f391d_(x_offset, y_offset, dirX, dirY, ref x, ref y, ref done, label, sibling);
                        }
                    }
                }
                // Each attribute's _f3970_ object is checked the same way, so the loop repeats
                // until no checked object overlaps the probe.
                foreach (ComponentAttribute attribute in this.AllAttributes)
                {
                    if (attribute._f3970_ != null)
                    {
                        this._f391d_(x_offset, y_offset, dirX, dirY, ref x, ref y, ref done, label, attribute._f3970_);
                    }
                }
            }
            return new PointD(x, y);
        }
    }
}
