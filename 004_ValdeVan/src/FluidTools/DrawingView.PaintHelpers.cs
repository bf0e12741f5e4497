using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using static GalriVia.FTObject;

namespace FluidTools
{
    //************* DRAWING AREA ***************************************
    public partial class DrawingView : Form
    {
        /// <summary>
        /// Inserts a wheel listener that prevents the default action before every closing script
        /// tag. With no such tag, the text is returned unchanged.
        /// </summary>
        string InjectWheelBlocker(string str)
        {
            return str.Replace("</script>", "document.addEventListener('wheel',function(e){e.preventDefault();},{passive:false});\n</script>");
        }

        void GetConnectors(out FTConnector connector1, out FTConnector connector2, out FTConnector connector3)
        {
            // Each output stays null unless its ID resolves to a connector.
            connector1 = connector2 = connector3 = null;
            FTObject obj = _fdac_._f2fe1_(_fdc4_);
            if (obj != null && obj is FTConnector)
                connector1 = (FTConnector)obj;
            obj = _fdac_._f2fe1_(connector2ID);
            if (obj != null && obj is FTConnector)
                connector2 = (FTConnector)obj;
            obj = _fdac_._f2fe1_(connector3ID);
            if (obj != null && obj is FTConnector)
                connector3 = (FTConnector)obj;
        }

        /// <summary>
        /// Draws a circle with a green X into layer l of the component's graphics. A value above 0
        /// fills the circle. A value between 0 and 1 also fades the fill and the outline by alpha
        /// 255 * value, so 0.5 gives alpha 127.
        /// </summary>
        static void DrawSignalIndicator(FTComponent c, double value, int l, double centerX, double centerY)
        {
            FTComponent.ComponentGraphics.LayerInfo cg = new FTComponent.ComponentGraphics.LayerInfo();
            List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive> list = new List<FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive>();

            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive sShape;

            sShape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
            // The radius is 6 unless the width is between 12 and 50, in which case it is half the
            // width. A width of 30 gives r 15.
            double r = 6;
            if (c.GraphProps.extent.Width > 12 && c.GraphProps.extent.Width < 50)
                r = c.GraphProps.extent.Width / 2;
            Color circleColor = Color.Transparent;
            Color outlineColor = Color.Black;
            if (value > 0)
            {
                try
                {
                    int color;
                    if (c._f34d1_.TryGetIntParameter("sig_color", out color))
                        circleColor = GalriVia.LegacyCircuitReader.BgrToColor(color);
                    else
                        circleColor = Color.Yellow;
                    if (value >= 0 && value < 1)
                    {
                        // The byte cast keeps alpha in 0..255. A value of exactly 1 skips this
                        // block, so the fill stays fully opaque.
                        circleColor = Color.FromArgb((int)(byte)(255 * value), circleColor);
                        outlineColor = Color.FromArgb((int)(byte)(255 * value), outlineColor);
                    }
                }
                catch
                {
                    circleColor = Color.Yellow;
                }
            }

            sShape._f36e1_(new PointD(centerX, centerY), r, value > 0 ? 2 : SharedResources.default_line_width /*STANDARD_LINE_WIDTH*/,
                outlineColor, circleColor, LineStyle.STY_STDLINE,
                true);
            list.Add(sShape);

            if (value > 0)
            {
                // Half the circle's diagonal minus 1 keeps the cross inside the circle. With r 6
                // this is 6 * sqrt(2) / 2 - 1, about 3.24.
                double rdelta = Math.Sqrt(2 * r * r) / 2 - 1;
                double xa = centerX - rdelta, xb = centerX + rdelta;
                double ya = centerY - rdelta, yb = centerY + rdelta;

                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive cross;
                cross = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();

                cross.AddLine(new PointD(xa, ya), new PointD(xb, yb), SharedResources.default_line_width /*STANDARD_LINE_WIDTH*/,
                 Color.Green, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                list.Add(cross);

                FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive cross1;
                cross1 = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                cross1.AddLine(new PointD(xa, yb), new PointD(xb, ya), SharedResources.default_line_width /*STANDARD_LINE_WIDTH*/,
                 Color.Green, LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                list.Add(cross1);
            }

            cg._f37e4_(list.ToArray());
            c.GraphProps._f37e4_(cg._f37e1_, l++);
        }

        void ApplyLinePicture(object dummy, FTComponent c, int layer, string line_pic, double pressure)
        {
            try
            {
                // Picture names are matched in upper case, which makes the lookup case-insensitive
                // when the dictionary keys are upper case.
                if (ParentWnd._f22ea_.ContainsKey(line_pic.ToUpper()))
                {
                    FTComponent cs = ParentWnd._f22ea_[line_pic.ToUpper()];
                    // Without connectors, the picture is centered on the component by the size
                    // difference. With a connector, it is placed relative to the component's first
                    // connector.
                    double ox = (cs.GraphProps.extent.Width - c.GraphProps.extent.Width) / 2;
                    double oy = (cs.GraphProps.extent.Height - c.GraphProps.extent.Height) / 2;
                    if (c.GraphProps.Layers[0].ConnectorCount > 0)
                    {
                        FTConnector connector = c.GraphProps.Layers[0].LayerConnectors[0];
                        ox = cs.GraphProps.origin.X - cs.GraphProps.extent.Width / 2 - connector.GraphProps._f3a8a_.X;
                        oy = cs.GraphProps.origin.Y - cs.GraphProps.extent.Height / 2 - connector.GraphProps._f3a8a_.Y;
                    }
                    Color drawColor = System.Drawing.Color.Black;
                    double drawWidth = SharedResources.default_line_width /*STANDARD_LINE_WIDTH*/;

                    // The shape is cloned so the shifting below doesn't move the shared library
                    // picture.
                    FTComponent.ComponentGraphics.LayerInfo cs1 = cs.GraphProps.Layers[0].Clone(true, true);
                    cs1.OffsetShape(-ox, -oy);
                    c.GraphProps._f37e4_(cs1._f37e1_, layer, drawColor, drawWidth);
                }
            }
            catch { }
        }

        Point DrawCrossMarker(Graphics g, Point offset, PointD draw_point)
        {
            try
            {
                // Draws a 16-pixel red cross in screen space, so its size doesn't change with
                // zoom.
                PointF points_a = new PointF((float)(draw_point.X * zoom + offset.X), (float)(draw_point.Y * zoom + offset.Y - 8));
                PointF points_b = new PointF((float)(draw_point.X * zoom + offset.X), (float)(draw_point.Y * zoom + offset.Y + 8));
                g.DrawLine(Pens.Red, points_a, points_b);
                points_a = new PointF((float)(draw_point.X * zoom + offset.X - 8), (float)(draw_point.Y * zoom + offset.Y));
                points_b = new PointF((float)(draw_point.X * zoom + offset.X + 8), (float)(draw_point.Y * zoom + offset.Y));
                g.DrawLine(Pens.Red, points_a, points_b);

                if (_fe43_)
                {
                    // points_a now holds the left end of the horizontal stroke, so the offsets
                    // below place both circles relative to that end.
                    g.DrawEllipse(Pens.Red, points_a.X + 2, points_a.Y - 6, 12, 12);
                    g.DrawEllipse(Pens.Red, points_a.X - 2, points_a.Y - 10, 20, 20);
                }
            }
            catch
            {
            }
            return offset;
        }

        void UpdateZOrder(bool textBoxesFirst)
        {
            foreach (FTComponent c in _fdac_.Components)
            {
                if (c.ClassType == FTObject.ObjectType.Connector)
                    continue;
                if (textBoxesFirst && c.ClassType == FTObject.ObjectType._e16f_) // Text-box
                    c.GraphProps.sortIndex = 0;
                else
                {
                    RectangleD rect = c.GraphProps.GetRect();
                    // Larger shapes get a more negative z-order, so a small component on top of a
                    // large one wins the pick. A 40 x 20 rect gives -800 and a 10 x 10 rect gives
                    // -100.
                    c.GraphProps.sortIndex = -(int)(rect.Width * rect.Height);
                }
            }
        }

        FTComponent FindComponent(double pointX, double pointY, double zoom,
                                  out _ff46_ edge_type, out int polyline_point_index,
                                  out int polyline_line_index, bool showMembers,
                                  bool find_macro_members, bool find_text_boxes, bool find_non_editable, System.Windows.Forms.Panel panel)
        {
            bool bAlignTop = false, bAlignRight = false;
            FTComponent c_min = null;
            edge_type = _ff46_._e49_;
            polyline_point_index = -1;
            polyline_line_index = -1;

            double x = pointX;
            double y = pointY;

            try
            {
                bool bPrecisePicking = (int)_fdac_._f2dcc_ != 0;
                // 4 pixels - search tolerance in component body in screen units
                double pick_tolerance = 4 /*PICK_TOLERANCE*/ * GalriVia.SharedResources.dpi_scale / zoom;
                double minDistance = 0;
                UpdateZOrder(bPrecisePicking);

                // Skips a component unless its snap flags fit the alignment mode. bAlignTop and
                // bAlignRight are both false here, so only components with snap_bottom == 0 and
                // with snap_top and snap_right not both non-zero get through.
                foreach (FTComponent c in _fdac_.Components)
                {
                    if (!((c.GraphProps.snap_top == 0 || c.GraphProps.snap_right == 0) &&
                          (c.GraphProps.snap_top == 0 || c.GraphProps.snap_right != 0 || bAlignTop) &&
                          (c.GraphProps.snap_bottom == 0 || bAlignRight) &&
                          (c.GraphProps.snap_top != 0 || c.GraphProps.snap_bottom != 0 || !(bAlignTop || bAlignRight))))
                        continue;

                    x = pointX;
                    y = pointY;

                    if (c.ClassType != ObjectType.Connector && !c._f3997_ && _feca_(c))
                    {
                        // For a member of a macro, the parent's layer decides visibility.
                        int layer = c.is_move_packed ? c._f399e_().GraphProps.layer : c.GraphProps.layer;
                        // Layer 0 and layers outside 1..255 are never picked. Layers are indexed
                        // directly, so this bound also keeps the index in range.
                        if (layer != 0 && layer >= 0 && layer <= 255)
                        {
                            if (find_non_editable || _fdac_.DrawingLayers.Layers[layer] == null ||
                                _fdac_.DrawingLayers.Layers[layer].editable)
                            {
                                if (find_macro_members || c.GroupParent == null || !c.is_move_packed)
                                {
                                    if (showMembers || c.GroupParent == null || c.GroupParent._f3993_)
                                    {
                                        if (!(c.ClassType == ObjectType._e166_ && showMembers) || c._f3993_)
                                        {
                                            if (c.ClassType != ObjectType.Text && c.GraphProps.text_box == null || find_text_boxes)
                                            {
                                                if (c.ClassType != ObjectType.Connector)
                                                {
                                                    double rot = c.GraphProps.rotation;

                                                    RectangleD rect = c.GraphProps.GetRect();
                                                    double x1, y1;
                                                    UnrotatePoint(x, y, c, rot, rect, out x1, out y1);

                                                    if (((rect.X - pick_tolerance) <= x1) &&
                                                        (x1 <= (rect.Left + rect.Width + pick_tolerance)) &&
                                                        ((rect.Y - pick_tolerance) <= y1) &&
                                                        (y1 <= (rect.Y + rect.Height + pick_tolerance)))
                                                    {
                                                        // Selecting component if hidden in macro with invisible parent
                                                        if (c.group_members == null || c.group_members.Count <= 0 ||
                                                            c.HasEditableLayer(_fdac_.DrawingLayers.Layers))
                                                        {
                                                            // If the objects overlap, select the component with the highest z-order
                                                            if (c_min == null || c.GraphProps.sortIndex >= c_min.GraphProps.sortIndex)
                                                            {
                                                                // If components have the same z-index, select the one where the cursor is closer to the center
                                                                double distanceToCenter = Math.Max(
                                                                    Math.Abs(rect.Center.X - x1),
                                                                    Math.Abs(rect.Center.Y - y1));

                                                                // Select comonent
                                                                if (c_min == null ||
                                                                    c.GraphProps.sortIndex > c_min.GraphProps.sortIndex ||    // larger z-index
                                                                    Math.Abs(c.GraphProps.sortIndex - c_min.GraphProps.sortIndex) < 100 && // same z-index
                                                                    minDistance >= distanceToCenter) // closer to the center
                                                                {
                                                                    c_min = c;
                                                                    minDistance = distanceToCenter;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (c_min == null)
                    return null;

                x = pointX;
                y = pointY;

                // Check line editing points for component under pointer
                if (ParentWnd._f1a98_ && c_min._f3590_)
                {
                    // Only the first shape of layer 0 is inspected, and it is assumed to exist.
                    var shape = c_min.GraphProps.Layers[0]._f37e1_[0];
                    if (shape._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.Line)
                    {
                        PointD start = FTCircuit.GetConnectionPoint(c_min, shape.x1, shape.y1, 0);
                        PointD end = FTCircuit.GetConnectionPoint(c_min, shape.x2, shape.y2, 0);

                        if (FTCompare.SymbolDoublesNear(new PointD(x, y), start, 3))
                            edge_type = _ff46_._e4e_;
                        else if (FTCompare.SymbolDoublesNear(new PointD(x, y), end, 3))
                            edge_type = _ff46_._e4e_;
                    }
                    return c_min;
                }
                else if (ParentWnd._f1a9a_ && c_min.ClassType == FTObject.ObjectType._e168_) // IsPolygon
                {
                    var shape = c_min.GraphProps.Layers[0]._f37e1_[0];
                    if (shape._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType._e19c_ && shape.x_values != null && shape.y_values != null)
                    {
                        Int32 nPoints = shape.x_values.Length;
                        if (nPoints > 0)
                        {
                            // The last matching vertex wins when vertices lie within 3 units of
                            // each other.
                            for (Int32 i = 0; i < nPoints; ++i)
                            {
                                double polyline_x1 = shape.x_values[i], polyline_y1 = shape.y_values[i];
                                PointD point = FTCircuit.GetConnectionPoint(c_min, polyline_x1, polyline_y1, 0);
                                if (FTCompare.SymbolDoublesNear(new PointD(x, y), point, 3))
                                    polyline_point_index = i;
                            }


                            // Segments are tested only when no vertex was hit, so a vertex grab
                            // takes priority over inserting on an edge.
                            if (polyline_point_index < 0)
                            {
                                // Segments run i to i+1 with no closing segment from the last
                                // point to the first, so a closed polygon's final edge can't be
                                // picked.
                                for (Int32 i = 0; i < nPoints - 1; ++i)
                                {
                                    double polyline_x1 = shape.x_values[i + 0], polyline_y1 = shape.y_values[i + 0];
                                    double polyline_x2 = shape.x_values[i + 1], polyline_y2 = shape.y_values[i + 1];
                                    PointD point1 = FTCircuit.GetConnectionPoint(c_min, polyline_x1, polyline_y1, 0);
                                    PointD point2 = FTCircuit.GetConnectionPoint(c_min, polyline_x2, polyline_y2, 0);

                                    SegmentD segment = new SegmentD(point1, point2);
                                    if (FTCompare.SegmentDistance(new PointD(x, y), segment) < 3 /*PICK_TOLERANCE*/)
                                        polyline_line_index = i;
                                }
                            }
                        }
                    }
                }

                if (ParentWnd._f1a98_ || ParentWnd._f1a99_ ||
                    (ParentWnd._f1a9a_ && c_min.ClassType == FTObject.ObjectType._e168_)) // IsPolygon
                {
                    if (c_min.ClassType != FTObject.ObjectType._e164_) // Snap
                    {
                        double rot = c_min.GraphProps.rotation;

                        RectangleD rect = c_min.GraphProps.GetRect();
                        double x1c, y1c;
                        UnrotatePoint(x, y, c_min, rot, rect, out x1c, out y1c);

                        double pick_edge_occupiation =
                            ParentWnd._f1aa9_._ff51_  /* MOVE_EDGES: relative width for edge detection */ *
                            GalriVia.SharedResources.dpi_scale;

                        // An edge is offered only when the side is at least pick_edge_occupiation
                        // pixels long on screen, so small components can still be moved instead of
                        // resized.
                        if (Math.Abs(rect.X - x1c) < pick_tolerance && rect.Width * zoom >= pick_edge_occupiation)
                        {
                            if (Math.Abs(rect.Y - y1c) < pick_tolerance && rect.Height * zoom >= pick_edge_occupiation)
                            {
                                edge_type = _ff46_._e4c_; // left-top corner
                            }
                            else if (Math.Abs(rect.Y + rect.Height - y1c) < pick_tolerance &&
                                     rect.Height * zoom >= pick_edge_occupiation)
                            {
                                edge_type = _ff46_._e4d_; // left-bottom corner
                            }
                            else
                            {
                                edge_type = _ff46_._e4b_; // left edge
                            }
                        }
                        else if (Math.Abs(rect.X + rect.Width - x1c) < pick_tolerance &&
                                 rect.Width * zoom >= pick_edge_occupiation)
                        {
                            if (Math.Abs(rect.Y - y1c) < pick_tolerance && rect.Height * zoom >= pick_edge_occupiation)
                            {
                                // The right-top corner shares its value with left-bottom, and
                                // right-bottom shares with left-top, since opposite corners use
                                // the same diagonal cursor.
                                edge_type = _ff46_._e4d_; // right-top corner
                            }
                            else if (Math.Abs(rect.Y + rect.Height - y1c) < pick_tolerance &&
                                     rect.Height * zoom >= pick_edge_occupiation)
                            {
                                edge_type = _ff46_._e4c_; // right-bottom corner
                            }
                            else
                            {
                                edge_type = _ff46_._e4b_; // right edge
                            }
                        }
                        else if (Math.Abs(rect.Y - y1c) < pick_tolerance && rect.Height * zoom >= pick_edge_occupiation)
                        {
                            edge_type = _ff46_._e4a_; // top edge
                        }
                        else if (Math.Abs(rect.Y + rect.Height - y1c) < pick_tolerance &&
                                 rect.Height * zoom >= pick_edge_occupiation)

                        {
                            edge_type = _ff46_._e4a_; // bottom edge
                        }

                        // For this kind of component, corners fall back to the side-edge type and
                        // top or bottom edges are dropped, so only horizontal resizing is offered.
                        if (c_min._f35d3_)
                        {
                            if (edge_type == _ff46_._e4c_
                                || edge_type == _ff46_._e4d_)
                                edge_type = _ff46_._e4b_;
                            if (edge_type == _ff46_._e4a_)
                                edge_type = _ff46_._e49_;
                        }

                        if (edge_type != _ff46_._e49_)
                        {
                            // After unrotating, the edge names are in the component's own frame
                            // and are mapped back to screen directions for the resize cursor. Each
                            // 45-degree band around 45, 90 and 135 degrees (and the same band 180
                            // degrees later) has its own mapping. Outside these bands the edge
                            // type is left unchanged.
                            if ((rot >= 22.5 && rot < 67.5) || (rot >= 202.5 && rot < 247.5))
                            {
                                if (edge_type == _ff46_._e4b_) // left edge
                                    edge_type = _ff46_._e4d_;
                                else if (edge_type == _ff46_._e4d_) // left-bottom corner
                                    edge_type = _ff46_._e4a_;
                                else if (edge_type == _ff46_._e4a_) // bottom edge
                                    edge_type = _ff46_._e4c_;
                                else
                                    edge_type = _ff46_._e4b_;
                            }
                            else if ((rot >= 67.5 && rot < 112.5) || (rot >= 247.5 && rot < 292.5))
                            {
                                if (edge_type == _ff46_._e4b_) // left edge
                                    edge_type = _ff46_._e4a_;
                                else if (edge_type == _ff46_._e4a_) // top edge
                                    edge_type = _ff46_._e4b_;
                                else if (edge_type == _ff46_._e4c_) // right-bottom edge
                                    edge_type = _ff46_._e4d_;
                                else
                                    edge_type = _ff46_._e4c_;
                            }
                            else if ((rot >= 112.5 && rot < 157.5) || (rot >= 292.5 && rot < 337.5))
                            {
                                if (edge_type == _ff46_._e4b_) // left edge
                                    edge_type = _ff46_._e4c_;
                                else if (edge_type == _ff46_._e4c_) // right-bottom corner
                                    edge_type = _ff46_._e4a_;
                                else if (edge_type == _ff46_._e4a_) // bottom edge
                                    edge_type = _ff46_._e4d_;
                                else
                                    edge_type = _ff46_._e4b_;
                            }
                        }
                    }
                }
            }
            catch
            { }
            return c_min;
        }

        FTComponent FindSpecialComponent(double pointX, double pointY, double zoom)
        {
            return FindComponentByType(pointX, pointY, zoom, ObjectType._e16e_, null);
        }

        FTComponent FindLogoBox(double pointX, double pointY, double zoom)
        {
            return FindComponentByType(pointX, pointY, zoom, ObjectType.Component,
                "Digital.Logo.Logobox");
        }

        FTComponent FindGrafcetPlc(double pointX, double pointY, double zoom)
        {
            return FindComponentByType(pointX, pointY, zoom, ObjectType.Component,
                "Grafcet.GrafcetPLC_8D_8D");
        }

        FTComponent FindComponentByType(double pointX, double pointY, double zoom, ObjectType type, string mo_class)
        {
            FTComponent c_min = null;
            double x = pointX;
            double y = pointY;

            try
            {
                double minDistance = 0;
                // Unlike FindComponent, this tolerance is not scaled by dpi_scale.
                double pick_tolerance = 4 /*PICK_TOLERANCE*/ / zoom;

                double x1, y1;

                UpdateZOrder((int)_fdac_._f2dcc_ != 0);

                foreach (FTComponent c in _fdac_.Components)
                {
                    x = pointX;
                    y = pointY;
                    if (c.ClassType != ObjectType.Connector && !c._f3997_ && _feca_(c))
                    {
                        int layer = c.is_move_packed ? c._f399e_().GraphProps.layer : c.GraphProps.layer;
                        if (layer != 0 && layer >= 0 && layer <= 255)
                        {
                            if (_fdac_.DrawingLayers.Layers[layer] == null || _fdac_.DrawingLayers.Layers[layer].editable)
                            {
                                if (c.GroupParent == null || !c.is_move_packed)
                                {
                                    if (c.ClassType == type)
                                    {
                                        if (mo_class == null || c._f34d1_.MoName == mo_class)
                                        {
                                            double rot = c.GraphProps.rotation;

                                            RectangleD rect = c.GraphProps.GetRect();

                                            UnrotatePoint(x, y, c, rot, rect, out x1, out y1);

                                            if (((rect.X - pick_tolerance) <= x1) &&
                                                (x1 <= (rect.Left + rect.Width + pick_tolerance)) &&
                                                ((rect.Y - pick_tolerance) <= y1) &&
                                                (y1 <= (rect.Y + rect.Height + pick_tolerance)))
                                            {
                                                if (c.group_members == null || c.group_members.Count <= 0 ||
                                                    c.HasEditableLayer(_fdac_.DrawingLayers.Layers))
                                                {
                                                    if (c_min == null || c.GraphProps.sortIndex >= c_min.GraphProps.sortIndex)
                                                    {
                                                        double distanceToCenter = Math.Max(
                                                            Math.Abs(rect.Center.X - x1),
                                                            Math.Abs(rect.Center.Y - y1));
                                                        if (c_min == null ||
                                                            c.GraphProps.sortIndex > c_min.GraphProps.sortIndex ||
                                                            Math.Abs(c.GraphProps.sortIndex - c_min.GraphProps.sortIndex) < 100 &&
                                                            minDistance >= distanceToCenter)
                                                        {
                                                            c_min = c;
                                                            minDistance = distanceToCenter;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (c_min == null)
                    return null;
            }
            catch (Exception)
            { }
            return c_min;
        }

        static void UnrotatePoint(double px, double py, FTComponent c, double rot, RectangleD rect, out double x, out double y)
        {
            x = px;
            y = py;
            try
            {
                // Rotation is undone about the rectangle's center. A rotation near zero is
                // skipped.
                if (!FTCompare._f3bf1_(rot, 0))
                {
                    double translate_x = rect.X + rect.Width / 2,
                        translate_y = rect.Y + rect.Height / 2;
                    x -= translate_x;
                    y -= translate_y;
                    double new_x = FTObject._f3595_(1, -rot, x, y) + translate_x;
                    double new_y = FTObject._f3595_(0, -rot, x, y) + translate_y;
                    x = new_x;
                    y = new_y;
                }
            }
            catch
            { }
        }

        static PointD ToComponentCoordinates(double x, double y, FTComponent comp)
        {
            try
            {
                // Maps a point into the component's unscaled local frame, using the center, the
                // half extent and the scale factors. If this throws, the point is returned
                // unchanged.
                return new PointD((x - (comp.GraphProps.center.X - comp.GraphProps.extent.Width / 2 * comp.GraphProps._f247_)) / comp.GraphProps._f247_,
                                        (y - (comp.GraphProps.center.Y - comp.GraphProps.extent.Height / 2 * comp.GraphProps._f248_)) / comp.GraphProps._f248_);
            }
            catch { }
            return new PointD(x, y);
        }


        FTLine FindLine(double x, double y, out int segmentIndex, bool exclude_selected,
                      FTLine exclude_line, FTObject.SymbolType type)
        {
            foreach (FTComponent c in _fdac_.Components)
            {
                // While moving, selected items are skipped so a dragged object doesn't hit itself.
                if (exclude_selected && _fdbf_ == EditMode._e14_ &&
                    c.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    continue;

                if (!_feca_(c))
                    continue;

                foreach (FTConnector connector in c.GetAllConnectors())
                {
                    if (exclude_selected &&
                        (_fdbf_ == EditMode._e14_ || _fdbf_ == EditMode._e10_) &&
                        connector.connection != null &&
                        (connector.connection.component.GraphProps.state ==
                         FTComponent.ComponentGraphics.DrawState.Selected ||
                         connector.connection.component.ClassType == FTObject.ObjectType.Connector))
                        continue;

                    FTLine line = connector.line;
                    if (line == null || line.GraphProps.point == null || line == exclude_line)
                        continue;

                    int layer = line.GraphProps.layer;
                    if (layer == 0 || layer < 0 || layer > 255)
                        continue;
                    if ((!(_fdac_.DrawingLayers.Layers[layer] == null ||
                           _fdac_.DrawingLayers.Layers[layer].editable)))
                        continue;

                    if (ParentWnd._f1aa9_._fed2_)
                    {
                        if (type != FTObject.SymbolType._fe06_)
                        {
                            if (connector.ConnectionType != type)
                                continue;
                        }
                    }

                    // A line in this mode is treated as a straight segment between the two
                    // connector centers.
                    if (line.GraphProps._f3525_)
                    {
                        if (connector.connection == null)
                            continue;
                        SegmentD segment = new SegmentD(connector.Center, connector.connection.Center);
                        if (segment.Contains(x, y, Math.Min(4, 4 / zoom)))
                        {
                            segmentIndex = 1;
                            return line;
                        }

                        continue;
                    }
                    else if (!connector.GraphProps.visible && connector.connection != null)
                    {
                        if (FTCompare.Distance(connector.Origin, new PointD(x, y)) < 12 ||
                            FTCompare.Distance(connector.connection.Origin, new PointD(x, y)) < 12)
                        {
                            segmentIndex = -1;
                            return null;
                        }
                    }

                    // First and last points are always component connector
                    double xL = x - connector.Origin.X - 5;
                    double yL = y - connector.Origin.Y - 5;
                    int n = line.GraphProps.point.Count;
                    // Starts at 1 because each test uses the previous point. A line with fewer
                    // than two points never matches.
                    for (int i = 1; i < n; ++i)
                    {
                        PointD pt_prev = (PointD)line.GraphProps.point[i - 1];
                        PointD pt_crt = (PointD)line.GraphProps.point[i];
                        // Mostly horizontal segments are tested against their y, and the other
                        // test takes the x. The tolerance is 4 units, or 4 / zoom when zoomed in.
                        if ((Math.Abs(pt_prev.Y - pt_crt.Y) < Math.Abs(pt_prev.X - pt_crt.X)) &&
                            Math.Abs(yL - pt_prev.Y) < Math.Min(4, 4 / zoom) && xL >= Math.Min(pt_prev.X, pt_crt.X) &&
                            xL <= Math.Max(pt_prev.X, pt_crt.X))
                        {
                            segmentIndex = i;
                            return line;
                        }

                        if (Math.Abs(xL - pt_prev.X) < Math.Min(4, 4 / zoom) && yL >= Math.Min(pt_prev.Y, pt_crt.Y) &&
                            yL <= Math.Max(pt_prev.Y, pt_crt.Y))
                        {
                            segmentIndex = i;
                            return line;
                        }
                    }
                }
            }
            segmentIndex = -1;
            return null;
        }


        FTConnector FindConnector(double x, double y, bool exclude_selected, bool find_triconnector,
                           FTObject.SymbolType type)
        {
            FTConnector found = null;

            bool separateByType = ParentWnd._f1aa9_._fed2_;

            foreach (FTComponent c in _fdac_.Components)
            {
                if (!_feca_(c) || c.ClassType == FTObject.ObjectType.Connector)
                    continue;

                if (exclude_selected && _fdbf_ == EditMode._e14_ &&
                    c.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
                    continue;

                if (!find_triconnector &&
                    c.ClassType == FTObject.ObjectType._e164_)
                    continue;

                int layer = c.GraphProps.layer;
                if (layer == 0 || layer < 0 || layer > 255)
                    continue;
                if (!(_fdac_.DrawingLayers.Layers[layer] == null || _fdac_.DrawingLayers.Layers[layer].editable))
                    continue;

                foreach (FTConnector connector in c.GetAllConnectors())
                {
                    if (connector.ConnectionType == FTObject.SymbolType.Mechanical || !connector.GraphProps.visible)
                        continue;

                    // Unless any type is requested, only connectors with is_unattached set are
                    // candidates.
                    if (!connector.is_unattached && type != SymbolType._fe06_)
                        continue;

                    if (separateByType)
                    {
                        if (type != FTObject.SymbolType._fe06_ && connector.ConnectionType != type)
                            continue;
                    }

                    if (connector.Origin.X > x || x > connector.Origin.X + connector.GraphProps.extent.Width)
                        continue;
                    if (connector.Origin.Y > y || y > connector.Origin.Y + connector.GraphProps.extent.Height)
                        continue;

                    if (connector.connection == null)
                    {
                        // Free connectors are preferred over connected ones. Among free
                        // connectors, a lower or equal z-order replaces the current one, subject
                        // to the _f3a50_ counts.
                        if (found == null ||
                            found.connection != null ||
                            connector.component.GraphProps.sortIndex <= found.component.GraphProps.sortIndex &&
                            (connector.component._f3a50_ > 1 || found.component._f3a50_ < 2))
                        {
                            found = connector;
                        }
                    }
                    else
                    {
                        if (found == null ||
                            found.connection != null &&
                            connector.component.GraphProps.sortIndex <= found.component.GraphProps.sortIndex)
                        {
                            // A connected connector doesn't replace a found one whose connection
                            // is _fe0d_.
                            if (found == null || found.connection != _fe0d_)
                            {
                                found = connector;
                            }
                        }
                    }
                }
            }
            return found;
        }


        FTComponent FindTextBox(double x, double y)
        {
            double tolerance = 4 /*SEARCH_TOLERANCE*/;
            foreach (FTComponent c in _fdac_.Components)
            {
                // Only layer-0 components with an active text box and no attached_object are hit. The
                // first match in list order wins, not the topmost one.
                if (c.GraphProps.layer != 0)
                    continue;
                if (c.GraphProps.text_box == null)
                    continue;
                if (!c.GraphProps.text_box.IsLinkedText)
                    continue;
                if (c.attached_object != null)
                    continue;

                RectangleD rect = c.GraphProps.GetRect();
                if (c.ClassType != ObjectType.Connector &&
                    (rect.X - tolerance) <= x && x <= (rect.Left + rect.Width + tolerance) &&
                    (rect.Y - tolerance) <= y && y <= (rect.Y + rect.Height + tolerance))
                    return c;
            }
            return null;
        }


        FTComponent FindBitmap(double x, double y)
        {
            double tolerance = 4 /*SEARCH_TOLERANCE*/;
            foreach (FTComponent c in _fdac_.Components)
            {
                if (c.GraphProps.layer != 0)
                    continue;
                if (c.ClassType != ObjectType.Bitmap)
                    continue;
                // Bitmaps inside macros are ignored.
                if (c.is_move_packed)
                    continue;


                RectangleD rect = c.GraphProps.GetRect();
                if (c.ClassType != ObjectType.Connector &&
                    (rect.X - tolerance) <= x && x <= (rect.Left + rect.Width + tolerance) &&
                    (rect.Y - tolerance) <= y && y <= (rect.Y + rect.Height + tolerance))
                    return c;
            }
            return null;
        }

        public void UpdateCircuit()
        {
            _fdac_._ff61_();
            ParentWnd._f1ac9_();
        }

        public void RevalidateSelection()
        {
            try
            {
                // Only runs under the FluidDrawV6 setting. Each selected component, connector and
                // line is re-tested against the visible layers, and items that fail are reset to
                // Normal.
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
                {
                    foreach (FTComponent c in _fdac_.Components)
                    {
                        if (c.GraphProps._f3521_ == FTComponent.ComponentGraphics.DrawState.Selected)
                        {
                            if (FTCircuit.PassesSelectionFilter(c, ParentWnd._f1a58_, ParentWnd._f1a56_,
                                _fdac_.DrawingLayers.currentLayer))
                                c.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
                            else
                                c.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
                        }
                        foreach (FTConnector conn in c.GetAllConnectors())
                        {
                            if (conn.GraphProps._f3521_ == FTConnector.ConnectorGraphics.State.Selected)
                            {
                                if (FTCircuit.PassesSelectionFilter(conn, ParentWnd._f1a58_, ParentWnd._f1a56_,
                                    _fdac_.DrawingLayers.currentLayer))
                                    conn.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
                                else
                                    conn.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
                            }

                            FTLine line = conn.line;
                            if (line != null)
                            {
                                if (line.GraphProps._f3521_ == FTLine.LineGraphics.State.Selected)
                                {
                                    if (FTCircuit.PassesSelectionFilter(line, ParentWnd._f1a58_, ParentWnd._f1a56_,
                                        _fdac_.DrawingLayers.currentLayer))
                                        line.GraphProps.state = FTLine.LineGraphics.State.Selected;
                                    else
                                        line.GraphProps.state = FTLine.LineGraphics.State.Normal;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}
