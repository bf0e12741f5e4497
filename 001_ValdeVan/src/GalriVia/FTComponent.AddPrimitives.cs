/*
 * Turns a LayerPrimitive struct into a line, polyline, rectangle, image link, circle, ellipse,
 * arc, elliptical arc, text or marker by writing its type and the fields that shape uses. The
 * struct reuses a few numeric slots under several property names: f5 holds the hatch flag, the
 * gradient code, the first radius or the text height, and f6 holds the second radius, the text
 * stretch, the link flag or the line option, so which reading is meaningful depends on type. Every
 * Add method overwrites this instance in place, returns true and leaves untouched any field it
 * does not write. The angle setters wrap into 0..360, and Clone duplicates the arrays that a plain
 * struct copy would share.
 */
using System;
using System.Collections;

namespace GalriVia;

public partial class FTComponent : FTObject, IEnumerable
{
    public partial class ComponentGraphics
    {
        public partial class LayerInfo
        {
            public partial struct LayerPrimitive
            {
                /// <summary>
                /// Reads as true only for Line primitives, after rounding f5 with banker's
                /// rounding: 0.4 and 0.5 both round to 0 and give false, while 0.6 gives true. The
                /// setter writes 1 or 0 whatever the type, which overwrites r1, text_height or the
                /// gradient code stored in the same slot.
                /// </summary>
                public bool is_hatch_line
                {
                    get { return type == PrimitiveType.Line && Math.Round(f5) != 0.0; }
                    set { f5 = (value ? 1 : 0); }
                }

                /// <summary>
                /// Only Rectangle primitives give a direction. The rounded f5 code maps 6 to E, 9
                /// to NE, 8 to N, 7 to NW, 4 to W, 1 to SW, 2 to S and 3 to SE, and any other code
                /// gives None.
                /// </summary>
                public GratientDirection gradient_direction
                {
                    get
                    {
                        if (type == PrimitiveType.Rectangle)
                        {
                            if (Math.Round(f5) == 6.0)
                            {
                                return GratientDirection.E;
                            }
                            if (Math.Round(f5) == 9.0)
                            {
                                return GratientDirection.NE;
                            }
                            if (Math.Round(f5) == 8.0)
                            {
                                return GratientDirection.N;
                            }
                            if (Math.Round(f5) == 7.0)
                            {
                                return GratientDirection.NW;
                            }
                            if (Math.Round(f5) == 4.0)
                            {
                                return GratientDirection.W;
                            }
                            if (Math.Round(f5) == 1.0)
                            {
                                return GratientDirection.SW;
                            }
                            if (Math.Round(f5) == 2.0)
                            {
                                return GratientDirection.S;
                            }
                            if (Math.Round(f5) == 3.0)
                            {
                                return GratientDirection.SE;
                            }
                        }

                        return GratientDirection.None;
                    }
                    // The setter writes the same codes the getter reads, so the two round-trip.
                    // Setting None or any unlisted value writes nothing, and f5 keeps whatever it
                    // held before.
                    set
                    {
                        if (value == GratientDirection.E)
                        {
                            f5 = 6.0;
                        }

                        if (value == GratientDirection.NE)
                        {
                            f5 = 9.0;
                        }

                        if (value == GratientDirection.N)
                        {
                            f5 = 8.0;
                        }

                        if (value == GratientDirection.NW)
                        {
                            f5 = 7.0;
                        }

                        if (value == GratientDirection.W)
                        {
                            f5 = 4.0;
                        }

                        if (value == GratientDirection.SW)
                        {
                            f5 = 1.0;
                        }

                        if (value == GratientDirection.S)
                        {
                            f5 = 2.0;
                        }

                        if (value == GratientDirection.SE)
                        {
                            f5 = 3.0;
                        }
                    }
                }

                /// <summary>
                /// Shares f5 with text_height, is_hatch_line and gradient_direction, so writing a
                /// radius changes how those properties read.
                /// </summary>
                public double r1
                {
                    get { return f5; }
                    set { f5 = value; }
                }

                public double text_height
                {
                    get { return f5; }
                    set { f5 = value; }
                }

                /// <summary>
                /// Shares f6 with text_stretch, is_linked and is_line_option.
                /// </summary>
                public double r2
                {
                    get { return f6; }
                    set { f6 = value; }
                }

                public double text_stretch
                {
                    get { return f6; }
                    set { f6 = value; }
                }

                /// <summary>
                /// The getter negates FTCompare._f4083_ on f6. The setter stores 1 or 0 in that
                /// slot, overwriting r2 or text_stretch.
                /// </summary>
                public bool is_linked
                {
                    get { return !FTCompare._f4083_(f6); }
                    set { f6 = (value ? 1 : 0); }
                }

                /// <summary>
                /// Like is_hatch_line but on f6: true only for Line primitives whose rounded f6 is
                /// nonzero.
                /// </summary>
                public bool is_line_option
                {
                    get { return type == PrimitiveType.Line && Math.Round(f6) != 0.0; }
                    set { f6 = (value ? 1 : 0); }
                }

                /// <summary>
                /// The setter stores the value in _f3118_ and then wraps it by whole turns into
                /// 0..360. For example, -30 becomes 330 and 725 becomes 5. Exactly 360 is left as
                /// 360, because only values above 360 are reduced.
                /// </summary>
                public double begin
                {
                    get { return _f3118_; }
                    set
                    {
                        _f3118_ = value;
                        // Adds one turn per pass while the value is negative. A large magnitude
                        // takes one pass per turn, and NaN fails both tests and is stored
                        // unchanged.
                        for (; _f3118_ < 0.0; _f3118_ = 360.0 + _f3118_)
                        {
                        }

                        for (; _f3118_ > 360.0; _f3118_ -= 360.0)
                        {
                        }
                    }
                }

                /// <summary>
                /// Same wrapping as begin, applied to f4.
                /// </summary>
                public double end
                {
                    get { return f4; }
                    set
                    {
                        f4 = value;
                        for (; f4 < 0.0; f4 = 360.0 + f4)
                        {
                        }

                        for (; f4 > 360.0; f4 -= 360.0)
                        {
                        }
                    }
                }

                /// <summary>
                /// Same wrapping as begin, applied to f7; AddEllipse, AddEllipseArc and AddText
                /// store their angles through this setter.
                /// </summary>
                public double rotation
                {
                    get { return f7; }
                    set
                    {
                        f7 = value;
                        for (; f7 < 0.0; f7 = 360.0 + f7)
                        {
                        }

                        for (; f7 > 360.0; f7 -= 360.0)
                        {
                        }
                    }
                }

                /// <summary>
                /// Reads and writes f7 with no wrapping, so values outside 0..360 are kept as
                /// given.
                /// </summary>
                public double rotation_raw
                {
                    get { return f7; }
                    set { f7 = value; }
                }

                /// <summary>
                /// Like is_linked but on f8: the getter negates FTCompare._f4083_, and the setter
                /// stores 1 or 0.
                /// </summary>
                public bool is_flagged
                {
                    get { return !FTCompare._f4083_(f8); }
                    set { f8 = (value ? 1 : 0); }
                }

                public double line_stretch
                {
                    get { return f9; }
                    set { f9 = value; }
                }

                /// <summary>
                /// Same storage as _f334b_, which several Add methods write directly instead of
                /// going through this property.
                /// </summary>
                public System.Drawing.Color color
                {
                    get { return _f334b_; }
                    set { _f334b_ = value; }
                }

                /// <summary>
                /// Stores the array reference itself, so a caller that later changes its array
                /// changes this primitive too.
                /// </summary>
                public double[] x_values
                {
                    get { return _f36cd_; }
                    set { _f36cd_ = value; }
                }

                public double[] y_values
                {
                    get { return _f33f_; }
                    set { _f33f_ = value; }
                }

                /// <summary>
                /// Struct assignment copies every field, but array fields would still point at the
                /// same arrays. Each non-empty array is therefore cloned so that edits to the copy
                /// do not reach the original. Null or empty arrays stay shared, which is harmless
                /// because they hold nothing. Strings are immutable, so cloning TextLines one level
                /// deep is enough.
                /// </summary>
                public LayerPrimitive Clone()
                {
                    LayerPrimitive result = default(LayerPrimitive);
                    result = this;
                    if (x_values != null && x_values.Length != 0)
                    {
                        result.x_values = (double[])x_values.Clone();
                    }

                    if (y_values != null && y_values.Length != 0)
                    {
                        result.y_values = (double[])y_values.Clone();
                    }

                    if (TextLines != null && TextLines.Length != 0)
                    {
                        result.TextLines = (string[])TextLines.Clone();
                    }

                    if (_f987_ != null && _f987_.Length != 0)
                    {
                        result._f987_ = (double[])_f987_.Clone();
                    }

                    return result;
                }

                /// <summary>
                /// Converts the polar angles begin and end, given in degrees, into parametric
                /// angles in radians for an ellipse with radii rx and ry. The point at polar angle
                /// θ has parameter t with tan t = tan θ · rx / ry. The result's X holds the start
                /// parameter and Y holds the end parameter.
                /// </summary>
                public static PointD EllipseAngles(double rx, double ry, double begin, double end)
                {
                    double angle1 = 0.0;
                    if (FTCompare._f3bf1_(begin, 0f))
                    {
                        angle1 = 0.0;
                    }

                    // Exact 90, 180 and 270 are mapped directly, because tan is unbounded or
                    // changes sign at those angles, and atan would return the wrong half-turn.
                    if (FTCompare._f3bf1_(begin, 90f))
                    {
                        angle1 = Math.PI / 2.0;
                    }
                    else if (FTCompare._f3bf1_(begin, 180f))
                    {
                        angle1 = Math.PI;
                    }
                    else if (FTCompare._f3bf1_(begin, 270f))
                    {
                        angle1 = 3.0 * Math.PI / 2.0;
                    }
                    else
                    {
                        // atan only returns values in (-π/2, π/2), so a half turn is added when
                        // ry·sin(t) falls on the wrong side. The point should lie in the upper
                        // half for 0..180 and in the lower half otherwise. For example, with rx=2,
                        // ry=1 and begin=135: atan(-1·2) is -1.107, the sine is negative, so
                        // adding π gives 2.034. The point (2cos t, sin t) = (-0.894, 0.894) then
                        // indeed lies at 135°. Results fall in (-π/2, 3π/2); begin 300, for
                        // instance, stays negative.
                        angle1 = Math.Atan(Math.Tan(begin * Math.PI / 180.0) * rx / ry);
                        if (begin is >= 0.0 and <= 180.0)
                        {
                            if (ry * Math.Sin(angle1) < 0.0)
                            {
                                angle1 += Math.PI;
                            }
                        }
                        else if (ry * Math.Sin(angle1) > 0.0)
                        {
                            angle1 += Math.PI;
                        }
                    }

                    // The end angle goes through the same steps as the start angle.
                    double angle2 = 0.0;
                    if (FTCompare._f3bf1_(end, 0f))
                    {
                        angle2 = 0.0;
                    }

                    if (FTCompare._f3bf1_(end, 90f))
                    {
                        angle2 = Math.PI / 2.0;
                    }
                    else if (FTCompare._f3bf1_(end, 180f))
                    {
                        angle2 = Math.PI;
                    }
                    else if (FTCompare._f3bf1_(end, 270f))
                    {
                        angle2 = 3.0 * Math.PI / 2.0;
                    }
                    else
                    {
                        angle2 = Math.Atan(Math.Tan(end * Math.PI / 180.0) * rx / ry);
                        if (end is >= 0.0 and <= 180.0)
                        {
                            if (ry * Math.Sin(angle2) < 0.0)
                            {
                                angle2 += Math.PI;
                            }
                        }
                        else if (ry * Math.Sin(angle2) > 0.0)
                        {
                            angle2 += Math.PI;
                        }
                    }

                    // X carries the start parameter and Y carries the end parameter, both in
                    // radians.
                    return new PointD(angle1, angle2);
                }

                /// <summary>
                ///     Add a new line path to the component.
                /// </summary>
                /// <param name="p1">Start point</param>
                /// <param name="p2">End point</param>
                /// <param name="line_width">Line width</param>
                /// <param name="col">Line color</param>
                /// <param name="line_style">Line Style</param>
                /// <param name="start">Line cap style at start point</param>
                /// <param name="end">Line Cap Style at the end point</param>
                /// <param name="hatch_line">true if it is a hatch line</param>
                public bool AddLine(PointD p1, PointD p2, double line_width, System.Drawing.Color col,
                    LineStyle line_style, LineEndCap start, LineEndCap end, bool hatch_line)
                {
                    // The endpoints go into x1/y1 and x2/y2. Polyline arrays and other leftover
                    // fields from an earlier use of this struct are not cleared.
                    type = PrimitiveType.Line;
                    x1 = p1.X;
                    y1 = p1.Y;
                    x2 = p2.X;
                    y2 = p2.Y;
                    thickness = line_width;
                    // A thickness outside 0..10 is replaced by 0, so 12 and -1 both become 0 while
                    // 10 is kept. Other Add methods store the width unchecked.
                    if (thickness is < 0.0 or > 10.0)
                    {
                        thickness = 0.0;
                    }

                    color = col;
                    style = line_style;
                    // _f3527_ takes the start cap and _f3528_ takes the end cap, the same pairing
                    // used by every Add method that accepts caps.
                    _f3527_ = start;
                    _f3528_ = end;
                    // Writes 1 or 0 into f5, so a line never keeps an old radius or gradient code
                    // in that slot.
                    is_hatch_line = hatch_line;
                    return true;
                }

                /// <summary>
                ///     call the underlying line drawing function
                /// </summary>
                public bool AddLine(PointD p1, PointD p2, double line_width, System.Drawing.Color col,
                    LineStyle line_style, LineEndCap start, LineEndCap end)
                {
                    // Same as the full overload with hatch_line fixed to false, which writes 0
                    // into f5.
                    return AddLine(p1, p2, line_width, col, line_style, start, end, false);
                }

                /// <summary>
                ///     Add a new line path to the component.
                /// </summary>
                /// <param name="start_x">Start X value</param>
                /// <param name="start_y">Start Y value</param>
                /// <param name="end_x">End X value</param>
                /// <param name="end_y">End Y value</param>
                /// <param name="line_width">Line width</param>
                /// <param name="col">Line color</param>
                /// <param name="line_style">Line Style</param>
                /// <param name="start">Line cap style at start point</param>
                /// <param name="end">Line Cap Style at the end point</param>
                /// <param name="hatch_line">true if it is a hatch line</param>
                public bool AddLine(double start_x, double start_y, double end_x, double end_y, double line_width,
                    System.Drawing.Color col, LineStyle line_style, LineEndCap start, LineEndCap end, bool hatch_line)
                {
                    // Same steps as the PointD overload, taking the coordinates as separate
                    // numbers.
                    type = PrimitiveType.Line;
                    x1 = start_x;
                    y1 = start_y;
                    x2 = end_x;
                    y2 = end_y;
                    thickness = line_width;
                    if (thickness is < 0.0 or > 10.0)
                    {
                        thickness = 0.0;
                    }

                    color = col;
                    style = line_style;
                    _f3527_ = start;
                    _f3528_ = end;
                    is_hatch_line = hatch_line;
                    return true;
                }

                /// <summary>
                ///     call the underlying line drawing function
                /// </summary>
                public bool AddLine(double start_x, double start_y, double end_x, double end_y, double line_width,
                    System.Drawing.Color col, LineStyle line_style, LineEndCap start, LineEndCap end)
                {
                    // Passes hatch_line as false, so f5 is reset to 0.
                    return AddLine(start_x, start_y, end_x, end_y, line_width, col, line_style, start, end, false);
                }

                /// <summary>
                ///     Add a new polyline path to the component.
                /// </summary>
                public bool AddPolyline(PointD[] points, double line_width, System.Drawing.Color line_color,
                    System.Drawing.Color fill_color, LineStyle line_style, LineEndCap start, LineEndCap end)
                {
                    // Copies the coordinates into new arrays, so later changes to the points array
                    // do not affect this primitive. An empty array gives two empty arrays, and a
                    // null array throws when Length is read.
                    type = PrimitiveType._e19c_;
                    int count = points.Length;
                    x_values = new double[count];
                    y_values = new double[count];
                    for (int i = 0; i < count; i++)
                    {
                        x_values[i] = points[i].X;
                        y_values[i] = points[i].Y;
                    }

                    thickness = line_width;
                    // The line color is stored as given, while the fill color goes through
                    // SharedResources.NormalizeColor, the same split used by the rectangle,
                    // circle, ellipse and arc methods.
                    _f334b_ = line_color;
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    style = line_style;
                    _f3527_ = start;
                    _f3528_ = end;
                    return true;
                }

                /// <summary>
                ///     Add a new polyline path to the component.
                /// </summary>
                public bool AddPolyline(double[] x, double[] y, double line_width, System.Drawing.Color line_color,
                    System.Drawing.Color fill_color, LineStyle line_style, LineEndCap start, LineEndCap end)
                {
                    // Unlike the PointD overload, this one keeps the caller's arrays by reference
                    // and does not check that x and y have the same length. The discarded Length
                    // read throws at once if x is null.
                    type = PrimitiveType._e19c_;
                    _ = x.Length;
                    x_values = x;
                    y_values = y;
                    thickness = line_width;
                    _f334b_ = line_color;
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    style = line_style;
                    _f3527_ = start;
                    _f3528_ = end;
                    return true;
                }

                /// <summary>
                ///     Add a new rectangle path to the component.
                /// </summary>
                public bool AddRectangle(PointD p, SizeD s, double line_width, System.Drawing.Color line_color,
                    System.Drawing.Color fill_color, LineStyle line_style)
                {
                    // Uses the one fill color for both fills and passes GratientDirection.None, so
                    // no gradient code is written and f5 keeps its previous value.
                    return AddRectangle(p, s, line_width, line_color, fill_color, fill_color, line_style, GratientDirection.None);
                }

                /// <summary>
                ///     Add a new rectangle path to the component.
                /// </summary>
                public bool AddRectangle(PointD p, SizeD s, double line_width, System.Drawing.Color line_color,
                    System.Drawing.Color fill_color, System.Drawing.Color bg_col2, LineStyle line_style,
                    GratientDirection lin_grad = GratientDirection.None)
                {
                    // A negative width is folded so that x1 becomes the left edge and w becomes
                    // positive. For example, x 10 with width -4 becomes x1 6 and w 4, covering
                    // 6..10. Height is handled the same way.
                    type = PrimitiveType.Rectangle;
                    x1 = p.X;
                    y1 = p.Y;
                    w = s.Width;
                    if (w < 0f)
                    {
                        x1 += w;
                        w = 0.0 - w;
                    }

                    h = s.Height;
                    if (h < 0f)
                    {
                        y1 += h;
                        h = 0.0 - h;
                    }

                    thickness = line_width;
                    _f334b_ = line_color;
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    // The second fill color is the other end of the gradient and is normalized
                    // like the first fill color.
                    bg_color2 = SharedResources.NormalizeColor(bg_col2);
                    style = line_style;
                    // Writes the gradient code into f5 through the property setter; None leaves f5
                    // unchanged.
                    gradient_direction = lin_grad;
                    return true;
                }

                /// <summary>
                ///     call the underlying rectangle function
                /// </summary>
                public bool AddRectangle(PointD p1, PointD p2, double line_width, System.Drawing.Color line_color,
                    System.Drawing.Color fill_color, LineStyle line_style)
                {
                    // Treats p1 and p2 as opposite corners in any order. For example, p1 (5,5) and
                    // p2 (2,8) give a size of (-3,3), which is folded into x1 2, w 3, y1 5, h 3.
                    return AddRectangle(p1, new SizeD(p2.X - p1.X, p2.Y - p1.Y), line_width, line_color, fill_color, fill_color, line_style,
                        GratientDirection.None);
                }

                /// <summary>
                ///     call the underlying rectangle function
                /// </summary>
                public bool AddRectangle(RectangleD r, double line_width, System.Drawing.Color line_color,
                    System.Drawing.Color fill_color, LineStyle line_style)
                {
                    // Unpacks the rectangle's origin and extent, then uses a single fill color and
                    // no gradient.
                    return AddRectangle(r.Origin, r.Extent, line_width, line_color, fill_color, fill_color, line_style,
                        GratientDirection.None);
                }

                /// <summary>
                ///     Add a new linked picture path to the component.
                /// </summary>
                public bool AddImageLink(string image_file, PointD p, SizeD s, bool link, string ori_file = null)
                {
                    // The position and size are folded to positive extents the same way as in
                    // AddRectangle.
                    type = PrimitiveType._e19d_;
                    x1 = p.X;
                    y1 = p.Y;
                    w = s.Width;
                    if (w < 0f)
                    {
                        x1 += w;
                        w = 0.0 - w;
                    }

                    h = s.Height;
                    if (h < 0f)
                    {
                        y1 += h;
                        h = 0.0 - h;
                    }

                    // Writes 1 or 0 into f6 through is_linked.
                    is_linked = link;
                    image_link = image_file;
                    SharedResources.DebugLog("AddImageLink: " + image_file, false);
                    if (ori_file != null)
                    {
                        SharedResources.DebugLog("AddImageLink ori_file: " + ori_file, false);
                    }

                    // The source path is kept only when it is non-empty and
                    // FTOptions.SaveImageSourcePath is on. Otherwise _f36cf_ keeps whatever it
                    // held before, even though both paths are still logged.
                    if (!string.IsNullOrEmpty(ori_file) && GalriVia.Options.FTOptions.SaveImageSourcePath.Value)
                    {
                        _f36cf_ = ori_file;
                    }

                    // The line color is set to Transparent.
                    _f334b_ = System.Drawing.Color.Transparent;
                    return true;
                }

                /// <summary>
                ///     call the underlying linked picture function
                /// </summary>
                public bool AddImageLink(string image_file, PointD p1, PointD p2, bool link, string ori_file = null)
                {
                    // Treats p1 and p2 as opposite corners; their difference becomes the size, and
                    // negative extents are folded by the main overload.
                    return AddImageLink(image_file, p1, new SizeD(p2.X - p1.X, p2.Y - p1.Y), link, ori_file);
                }

                /// <summary>
                ///     Add a new circle path to the component.
                /// </summary>
                public bool AddCircle(PointD p, double rad, double line_width, System.Drawing.Color line_color,
                    System.Drawing.Color fill_color, LineStyle line_style, bool closed = true)
                {
                    // Both radii take the absolute value of rad, so a radius of -3 gives r1 = r2 =
                    // 3 in f5 and f6.
                    type = PrimitiveType.Circle;
                    x1 = p.X;
                    y1 = p.Y;
                    r1 = Math.Abs(rad);
                    r2 = r1;
                    thickness = line_width;
                    _f334b_ = line_color;
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    style = line_style;
                    // Both end caps are set to LineEndCap._f36e6_, and _f36d6_ stores the inverse
                    // of closed.
                    _f3527_ = (_f3528_ = LineEndCap._f36e6_);
                    _f36d6_ = !closed;
                    return true;
                }

                /// <summary>
                ///     Add a new ellipse path to the component.
                /// </summary>
                public bool AddEllipse(PointD p, double rad1, double rad2, double rot_ang, double line_width,
                    System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style,
                    bool closed = true)
                {
                    // The radii are stored as absolute values. When FTCompare._f4082_ holds for
                    // the two radii, the type is switched to Circle, but the rotation is still
                    // stored.
                    type = PrimitiveType.Ellipse;
                    x1 = p.X;
                    y1 = p.Y;
                    r1 = Math.Abs(rad1);
                    r2 = Math.Abs(rad2);
                    if (FTCompare._f4082_(r1, r2))
                    {
                        type = PrimitiveType.Circle;
                    }

                    // The rotation is wrapped into 0..360 by the rotation setter.
                    rotation = rot_ang;
                    thickness = line_width;
                    _f334b_ = line_color;
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    style = line_style;
                    _f3527_ = (_f3528_ = LineEndCap._f36e6_);
                    _f36d6_ = !closed;
                    return true;
                }

                /// <summary>
                ///     Add a new arc path to the component.
                /// </summary>
                public bool AddArc(PointD p, double rad, double start_angle, double end_angle, double line_width,
                    System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style,
                    LineEndCap start, LineEndCap end_c, bool closed = true)
                {
                    // begin and end are wrapped into 0..360 as they are set.
                    type = PrimitiveType.Arc;
                    x1 = p.X;
                    y1 = p.Y;
                    r1 = rad;
                    r2 = rad;
                    begin = start_angle;
                    end = end_angle;
                    // A negative radius is made positive and both angles are turned a half turn,
                    // since 360 - (180 - a) equals 180 + a. For example, rad -5 with angles 30 and
                    // 120 gives radius 5 with begin 210 and end 300.
                    if (rad < 0f)
                    {
                        r1 = 0.0 - r1;
                        r2 = 0.0 - r2;
                        begin = 360.0 - (180.0 - start_angle);
                        end = 360.0 - (180.0 - end_angle);
                    }

                    thickness = line_width;
                    _f334b_ = line_color;
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    style = line_style;
                    _f3527_ = start;
                    _f3528_ = end_c;
                    _f36d6_ = !closed;
                    return true;
                }

                /// <summary>
                ///     Add a new partial ellipse path to the component.
                /// </summary>
                public bool AddEllipseArc(PointD p, double rad1, double rad2, double start_angle, double end_angle,
                    double rot_ang, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color,
                    LineStyle line_style, LineEndCap start, LineEndCap end_c, bool closed = true)
                {
                    // Negative radii mirror the arc. Both radii equal turns it into a circular
                    // Arc.
                    type = PrimitiveType._e19e_;
                    x1 = p.X;
                    y1 = p.Y;
                    r1 = rad1;
                    r2 = rad2;
                    begin = start_angle;
                    end = end_angle;
                    // A negative first radius mirrors the arc across the vertical axis. begin and
                    // end are swapped so the arc keeps its sweep direction: 30..90 becomes
                    // 90..150.
                    if (r1 < 0f)
                    {
                        r1 = 0.0 - r1;
                        begin = 180.0 - end_angle;
                        end = 180.0 - start_angle;
                    }

                    // A negative second radius mirrors across the horizontal axis. It starts from
                    // the current begin and end, so the two mirrors compose: 30..90 becomes
                    // 270..330, and with both radii negative 30..90 goes to 90..150 and then to
                    // 210..270, a half turn.
                    if (r2 < 0f)
                    {
                        start_angle = begin;
                        end_angle = end;
                        r2 = 0.0 - r2;
                        begin = 360.0 - end_angle;
                        end = 360.0 - start_angle;
                    }

                    // When the radii match under FTCompare._f3bf1_, the shape is a circular arc.
                    // Unless FTCompare._f4083_ holds for rot_ang, the rotation is added into both
                    // angles and rotation is then stored as 0.
                    if (FTCompare._f3bf1_(r1, r2))
                    {
                        if (!FTCompare._f4083_(rot_ang))
                        {
                            // The begin setter already wraps the sum into 0..360, for example 300
                            // + 90 = 390 becomes 30. The loop then only turns an exact 360 into 0.
                            begin += rot_ang;
                            while (begin >= 360.0)
                            {
                                begin -= 360.0;
                            }

                            end += rot_ang;
                            while (end >= 360.0)
                            {
                                end -= 360.0;
                            }

                            rot_ang = 0.0;
                        }

                        type = PrimitiveType.Arc;
                    }

                    // The rotation is stored wrapped into 0..360. For the circular case it is 0,
                    // because it was folded into the angles above.
                    rotation = rot_ang;
                    thickness = line_width;
                    _f334b_ = line_color;
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    style = line_style;
                    _f3527_ = start;
                    _f3528_ = end_c;
                    _f36d6_ = !closed;
                    return true;
                }

                /// <summary>
                ///     Add a new text object to this component.
                /// </summary>
                public bool AddText(PointD p, string font, System.Drawing.FontStyle f_attribs,
                    double height, TextAlignHor hadj, TextAlignVer vadj, double rot_ang, double t_stretch,
                    double l_stretch, System.Drawing.Color line_color, System.Drawing.Color fill_color,
                    string[] txt, long options)
                {
                    // The text values share the numeric slots: text height goes to f5, text
                    // stretch to f6 and line stretch to f9.
                    type = PrimitiveType.Text;
                    font_name = font;
                    _f242_ = f_attribs;
                    text_height = height;
                    _f2ff8_ = hadj;
                    _f2ff7_ = vadj;
                    // The array reference itself is stored, so later edits to txt by the caller
                    // show through.
                    TextLines = txt;
                    rotation = rot_ang;
                    text_stretch = t_stretch;
                    line_stretch = l_stretch;
                    // Unlike the shape methods, the line color is normalized here as well as the
                    // fill color.
                    _f334b_ = SharedResources.NormalizeColor(line_color);
                    _f2e82_ = SharedResources.NormalizeColor(fill_color);
                    _f400_ = options;
                    // _f373a_ receives the position last, after the font, alignment, rotation and
                    // stretch fields have been written.
                    _f373a_(p);
                    return true;
                }

                /// <summary>
                ///     Add a new text to the component.
                /// </summary>
                public bool AddText(PointD p, string font, System.Drawing.FontStyle attribs,
                    double height, ADJUSTMENTTYPE hadj, ADJUSTMENTTYPE vadj, double rot_ang,
                    System.Drawing.Color line_color, System.Drawing.Color fill_color, string[] txt)
                {
                    // Converts each ADJUSTMENTTYPE through _f3635_ and _f3636_, and passes
                    // stretches of 1.0 and options of 0.
                    return AddText(p, font, attribs, height, _f3635_(hadj), _f3636_(vadj), rot_ang, 1.0, 1.0,
                        line_color, fill_color, txt, 0L);
                }

                /// <summary>
                ///     Add a new marker text component
                /// </summary>
                public bool AddMarker(PointD p, System.Drawing.Color col, string str)
                {
                    // Writes only the type, position, color and comment. Radii, arrays and text
                    // fields keep any values left from an earlier use of this struct.
                    type = PrimitiveType.Marker;
                    x1 = p.X;
                    y1 = p.Y;
                    color = col;
                    comment = str;
                    return true;
                }
            }
        }
    }
}
