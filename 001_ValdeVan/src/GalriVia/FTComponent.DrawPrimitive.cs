using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GalriVia
{
    public partial class FTComponent
    {
        public partial class ComponentGraphics
        {
            public partial class LayerInfo
            {
                public partial struct LayerPrimitive
                {
                    /// <summary>
                    /// Draws the primitive. Its points go through the same steps as in DrawPolyLine
                    /// and DrawShape: the layer's scale (zoom_x, zoom_y) and rotation, the move by
                    /// the layer offset, the object's scale (scale_x, scale_y) and rotation
                    /// (c_rotation) about the layer offset, and then ori_point + ref_point + offset,
                    /// zoom and the screen origin. Markers are drawn only when options ask for them.
                    /// Returns false when the primitive has no usable geometry.
                    /// </summary>
                    public bool Draw(Graphics g, PointD ori_point, PointD ref_point, PointD offset,
                        double scale_x, double zoom_x, double scale_y, double zoom_y,
                        double c_rotation, double rotation, double zoom, PointF origin, ExtentOptions options)
                    {
                        try
                        {
                            switch (type)
                            {
                                case PrimitiveType.Line:
                                    DrawPolyLine(g, ori_point, ref_point, offset, scale_x, scale_y, c_rotation, zoom, origin, options,
                                        zoom_x, zoom_y, rotation, new double[] { x1, x2 }, new double[] { y1, y2 },
                                        color, Color.Transparent, thickness, style, _f3527_, _f3528_, 0, false);
                                    return true;
                                case PrimitiveType._e19c_:
                                    if (x_values == null || y_values == null || x_values.Length < 2 || x_values.Length != y_values.Length)
                                        return false;
                                    DrawPolyLine(g, ori_point, ref_point, offset, scale_x, scale_y, c_rotation, zoom, origin, options,
                                        zoom_x, zoom_y, rotation, x_values, y_values, color, _f2e82_, thickness, style, _f3527_, _f3528_, 0, false);
                                    return true;
                                case PrimitiveType.Rectangle:
                                    DrawPolyLine(g, ori_point, ref_point, offset, scale_x, scale_y, c_rotation, zoom, origin, options,
                                        zoom_x, zoom_y, rotation, new double[] { x1, x2, x2, x1, x1 }, new double[] { y1, y1, y2, y2, y1 },
                                        color, _f2e82_, thickness, style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, 0, false);
                                    return true;
                                case PrimitiveType.Circle:
                                case PrimitiveType.Ellipse:
                                case PrimitiveType.Arc:
                                case PrimitiveType._e19e_:
                                    return DrawRound(g, ori_point, ref_point, offset, scale_x, zoom_x, scale_y, zoom_y, c_rotation, rotation, zoom, origin, options);
                                case PrimitiveType.Text:
                                    return DrawText(g, ori_point, ref_point, offset, scale_x, zoom_x, scale_y, zoom_y, c_rotation, rotation, zoom, origin);
                                case PrimitiveType._e19d_:
                                    {
                                        PointD p = DevicePoint(x1, y1, ori_point, ref_point, offset, scale_x, zoom_x, scale_y, zoom_y, c_rotation, rotation, zoom, origin);
                                        DrawImage(g, p.X, p.Y, w * zoom_x * scale_x * zoom, h * zoom_y * scale_y * zoom, image_link);
                                        return true;
                                    }
                                case PrimitiveType.Marker:
                                    {
                                        if (!options._f37d1_)
                                            return true;
                                        PointD p = DevicePoint(x1, y1, ori_point, ref_point, offset, scale_x, zoom_x, scale_y, zoom_y, c_rotation, rotation, zoom, origin);
                                        Pen pen = SharedResources.GetPen(color);
                                        DrawLine(g, pen, p.X - 3, p.Y - 3, p.X + 3, p.Y + 3);
                                        DrawLine(g, pen, p.X - 3, p.Y + 3, p.X + 3, p.Y - 3);
                                        return true;
                                    }
                            }
                            return true;
                        }
                        catch
                        {
                        }
                        return false;
                    }

                    /// <summary>The device point of (x, y) in the primitive's layer, as DrawPolyLine computes it.</summary>
                    static PointD DevicePoint(double x, double y, PointD ori_point, PointD ref_point, PointD offset,
                        double scale_x, double zoom_x, double scale_y, double zoom_y,
                        double c_rotation, double rotation, double zoom, PointF origin)
                    {
                        double ax = x * zoom_x, ay = y * zoom_y;
                        if ((int)(rotation * _f3600_) != 0)
                        {
                            double tx = ax;
                            ax = _f3595_(1, rotation, tx, ay);
                            ay = _f3595_(0, rotation, tx, ay);
                        }
                        ax = (ax + offset.X) * scale_x - offset.X;
                        ay = (ay + offset.Y) * scale_y - offset.Y;
                        if ((int)(c_rotation * _f3600_) != 0)
                        {
                            double tx = ax;
                            ax = _f3595_(1, c_rotation, tx + offset.X, ay + offset.Y) - offset.X;
                            ay = _f3595_(0, c_rotation, tx + offset.X, ay + offset.Y) - offset.Y;
                        }
                        return new PointD((ax + ori_point.X + ref_point.X + offset.X) * zoom + origin.X,
                                          (ay + ori_point.Y + ref_point.Y + offset.Y) * zoom + origin.Y);
                    }

                    /// <summary>
                    /// Circles, ellipses, arcs and sectors (_e19e_). DrawShape draws the cases an
                    /// axis-aligned ellipse can show; any other case is drawn as a polyline through
                    /// points every 5 degrees (angles counter-clockwise with Y up, as begin and end).
                    /// A sector is closed through the centre.
                    /// </summary>
                    bool DrawRound(Graphics g, PointD ori_point, PointD ref_point, PointD offset,
                        double scale_x, double zoom_x, double scale_y, double zoom_y,
                        double c_rotation, double rotation, double zoom, PointF origin, ExtentOptions options)
                    {
                        bool full = type == PrimitiveType.Circle || type == PrimitiveType.Ellipse;
                        double beg_a = full ? 0 : begin;
                        double sweep = full ? 360 : end - begin;
                        if (sweep <= 0)
                            sweep += 360;
                        double ry = type == PrimitiveType.Circle ? r1 : r2;
                        if (type != PrimitiveType._e19e_ && FTCompare._f3bf1_(this.rotation, 0) &&
                            DrawShape(g, ori_point, ref_point, offset, scale_x, zoom_x, scale_y, zoom_y, c_rotation, rotation, zoom, origin,
                                rotation, zoom_x, zoom_y, thickness, beg_a, sweep))
                            return true;
                        int steps = Math.Max(2, (int)Math.Ceiling(sweep / 5.0));
                        bool sector = type == PrimitiveType._e19e_ && sweep < 360;
                        int n = steps + 1 + (sector ? 2 : 0);
                        double[] xs = new double[n];
                        double[] ys = new double[n];
                        int k = 0;
                        if (sector)
                        {
                            xs[k] = x1; ys[k] = y1; k++;
                        }
                        for (int i = 0; i <= steps; i++, k++)
                        {
                            double t = (beg_a + sweep * i / steps) * Math.PI / 180.0;
                            double ex = r1 * Math.Cos(t), ey = -ry * Math.Sin(t);
                            if ((int)(this.rotation * _f3600_) != 0)
                            {
                                double tx = ex;
                                ex = _f3595_(1, this.rotation, tx, ey);
                                ey = _f3595_(0, this.rotation, tx, ey);
                            }
                            xs[k] = x1 + ex; ys[k] = y1 + ey;
                        }
                        if (sector)
                        {
                            xs[k] = x1; ys[k] = y1;
                        }
                        bool closed = full || sector;
                        DrawPolyLine(g, ori_point, ref_point, offset, scale_x, scale_y, c_rotation, zoom, origin, options,
                            zoom_x, zoom_y, rotation, xs, ys, color, closed ? _f2e82_ : Color.Transparent, thickness, style,
                            closed ? LineEndCap.CAP_NONE : _f3527_, closed ? LineEndCap.CAP_NONE : _f3528_, 0, false);
                        return true;
                    }

                    /// <summary>
                    /// The text stands at its anchor (anchor_x, anchor_y) and is turned about it by the
                    /// object's, the layer's and its own rotation; its height follows the vertical
                    /// scales and the zoom.
                    /// </summary>
                    bool DrawText(Graphics g, PointD ori_point, PointD ref_point, PointD offset,
                        double scale_x, double zoom_x, double scale_y, double zoom_y,
                        double c_rotation, double rotation, double zoom, PointF origin)
                    {
                        if (TextLines == null || TextLines.Length == 0 || string.IsNullOrEmpty(text))
                            return true;
                        PointD p = DevicePoint(anchor_x, anchor_y, ori_point, ref_point, offset, scale_x, zoom_x, scale_y, zoom_y, c_rotation, rotation, zoom, origin);
                        double sy = Math.Abs(scale_y * zoom_y) * zoom;
                        double box_w = Math.Max(Math.Abs(w * scale_x * zoom_x) * zoom, 1);
                        double box_h = Math.Max(Math.Abs(h) * sy, 1);
                        double angle = c_rotation + rotation + this.rotation;
                        GraphicsState state = g.Save();
                        try
                        {
                            if ((int)(angle * _f3600_) != 0)
                            {
                                g.TranslateTransform((float)p.X, (float)p.Y);
                                g.RotateTransform((float)-angle);
                                g.TranslateTransform((float)-p.X, (float)-p.Y);
                            }
                            DrawString(g, null, SharedResources.GetBrush(color), p.X, p.Y, box_w, box_h, font_name,
                                text_height * sy, _f2ff8_, _f2ff7_, _f242_, text, false, false);
                        }
                        finally
                        {
                            g.Restore(state);
                        }
                        return true;
                    }
                }
            }
        }
    }
}
