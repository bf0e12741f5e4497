/*
 * Draws a text box onto a GDI+ Graphics and holds the per-layer state that its drawing and
 * hatching rely on. The text box is drawn either straight onto the target or into an offscreen
 * bitmap that is handed to the _fea4_ cache object or drawn once. A frame shape (ellipse, rounded
 * rectangle, stadium or rectangle) is then drawn around the box, axis-aligned or from rotated
 * point sets. While Draw runs, the PDF link page and text sit in SharedResources, and they are
 * reset at its end. LayerInfo back-links its connectors, tests whether its cached image still
 * matches zoom, scale and rotation, and rebuilds hatch lines from a serialized copy of the layer.
 * Its scale and rotation setters mark the stored extent stale.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace GalriVia
{
    public partial class FTComponent : FTObject, IEnumerable
    {
        public partial class ComponentGraphics
        {

            public partial class FTTextBox
            {

                /// <summary>
                /// Several names share one value (Plain and None equal Normal, PartsList equals
                /// Planing, and two list types equal _e192_ and _e193_). Enum.ToString on such a
                /// value can give any of its names, so code should compare values rather than
                /// names.
                /// </summary>
                public enum TextType
                {
                    Normal = 0, Dimension = 1, Planing = 2,
                    TerminalAssignmentDiagram = 3, CableMap = 4, CableList = 5, _e192_ = 6, _e193_ = 7, SwitchingElementsTable = 8, FlexList = 9, _e194_ = 10,
                    _e191_ = 11, _ec8_ = 12, CrossReferenceTarget = 13, PneumaticConnectionList = 14, StatusList = 15, StaticTable = 16, FindUnknownNumbering = 17,
                    HouseConnectionList = _e192_, ConnectionList = _e193_, PartsList = Planing, Plain = Normal, None = Normal
                };

                /// <summary>
                /// Many aliases map onto the six real styles 0–5, so Rect, frame, Thin_line,
                /// Rectangle, _f36b7_ and _e19b_ are all the value 2. A switch can list only one
                /// name per value.
                /// </summary>
                public enum TextFrameStyle { None = 0, Default = 1, Rect = 2, Ellipse = 3, _e195_ = 4, StadiumShape = 5, _f36b7_ = Rect, _f6e0_ = None,
                    // Other names of the same styles: the frame a do-frame flag picks (_e19b_/_e198_ as _f36b7_/_f6e0_),
                    // the rounded rectangle ("~RoundedRectangle", listed between Rect and StadiumShape).
                    _e19b_ = Rect, _e198_ = None, frame = Rect, none = None, Thin_line = Rect, Rectangle = Rect, NoFrame = None,
                    RoundedRect = _e195_, RoundRect = _e195_, RoundCorners = _e195_, Ellipsoid = Ellipse }

                public enum TextFontCategory { _f661_ = 0, _e196_ = 1, _e197_ = 2, _e198_ = 3, _e199_ = 4, _e19a_ = 5, _e19b_ = 6, Dimension = 7, _e16b_ = 8 }

                /// <summary>
                /// Draw passes this struct by ref to LayerPrimitive._f3730_, so whatever the callee
                /// stores in it stays in this text box's drawCache field for later calls.
                /// </summary>
                public struct TextDrawCache
                {
                    public bool _f2e54_;

                    public SizeF total_size;

                    public double[][] char_widths;

                    public double[] scale;

                    public double w;

                    public double h;

                    public double height;

                    public Bitmap cacheBitmap;
                }

                /// <summary>
                /// The box spans ori_point to ori_point + box_size in model units and is mapped to
                /// device pixels as value * zoom + screen_offset. _f247_ and _f248_ scale the box
                /// about its centre. _f22ee_ overrides the text and frame colour unless it is
                /// transparent. _f37d6_ sets the frame line width, and a negative value means the
                /// default width. When _f37d7_ is false, drawing always goes straight to g.
                /// </summary>
                public void Draw(Graphics g, PointD ori_point, SizeD box_size, double _f247_, double _f248_, double rotation, double zoom, PointF screen_offset, Color _f22ee_, double _f37d6_, bool _f37d7_)
                {
                    // Nothing is drawn and no shared state is touched when there are no text
                    // lines.
                    if (TextLines == null || TextLines.Length < 1)
                        return;

                    _ = SharedResources.black_pen;
                    _ = SharedResources.black_brush;

                    // (x0, y0) is the top-left corner and (x, y) the opposite corner. A negative
                    // box size puts x left of x0.
                    double x0 = ori_point.X;
                    double y0 = ori_point.Y;
                    double x = ori_point.X + box_size.Width;
                    double y = ori_point.Y + box_size.Height;
                    FTTextBox ftText = this;
                    // A local copy of the font height, so the vertical scaling below and later
                    // uses do not change the field.
                    double height = ftText.height;
                    // Direct drawing onto g is chosen when caching is disabled by _f37d7_, or on
                    // high-resolution targets where both DPI values are 200 or more. The branch
                    // below also picks it for large boxes: 400 × 300 at zoom 1 gives 120000, which
                    // is more than 100000, so no bitmap is built.
                    bool force_regeneration = !_f37d7_ || ((g.DpiX >= 200) && (g.DpiY >= 200));
                    if (!force_regeneration && box_size.Width * box_size.Height * zoom > 100000)
                        force_regeneration = true;
                    // The link page and text are published in SharedResources only for this call.
                    // The last two lines of Draw reset them so the next object does not inherit
                    // them.
                    if (pdf_link_page >= 0 && SharedResources.pdf_doc != null && pdf_link_page != SharedResources.pdf_doc.PageCount)
                        SharedResources.current_pdf_link_page = pdf_link_page;
                    if (pdf_link_text != null && SharedResources.pdf_doc != null)
                        SharedResources.current_pdf_link_text = pdf_link_text;

                    // render text
                    if (force_regeneration || !IsCacheValid(zoom, _f247_, _f248_, rotation, color))
                    {
                        if (_fea4_ != null)
                            _fea4_.Clear(true);

                        // Scales the box horizontally about its centre. For x0 = 10, x = 30 and
                        // _f247_ = 0.5, the centre is 20, x0 becomes 15 and x becomes 25. The step
                        // is skipped when _f247_ * _f3600_ truncates to 100.
                        if (((int)(_f247_ * _f3600_)) != 100)
                        {
                            double num = (x0 + x) / 2.0;
                            x0 = num - ((num - x0) * _f247_);
                            x = num - ((num - x) * _f247_);
                        }
                        // The same centre scaling vertically. The font height is scaled too, so
                        // the text shrinks with the box height.
                        if (((int)(_f248_ * _f3600_)) != 100)
                        {
                            double num2 = (y0 + y) / 2.0;
                            y0 = num2 - ((num2 - y0) * _f248_);
                            y = num2 - ((num2 - y) * _f248_);
                            height *= _f248_;
                        }

                        // The override colour wins unless it is transparent, in which case the
                        // text box's own colour is used.
                        SolidBrush solidBrush = SharedResources.GetBrush(!FTCompare.AreColorsSame(_f22ee_, Color.Transparent) ? _f22ee_ : color);
                        double width = x - x0;
                        double height2 = y - y0;
                        // num3 and num4 are the drawn extent. They equal the box size unless
                        // rotation widens them to the rotated bounding box.
                        double num3 = Math.Abs(width);
                        double num4 = Math.Abs(height2);

                        bool flipX2 = false, flipY2 = false;
                        GraphicsState state_after_flip = null;

                        Matrix m = null;

                        // A matrix is prepared when the rotation differs from 0, or when either
                        // size is negative.
                        if (!FTCompare._f3bf1_(rotation, 0.0f) || width < 0.0 || height2 < 0.0)
                        {
                            // transform coordinates for non 0 rotation
                            m = new Matrix();

                            // The four corners come back as indices 0–3. num3 and num4 become
                            // their axis-aligned span: a 10 × 20 box at 90° gives 20 × 10.
                            PointD[] rect = FTObject._f3599_(new RectangleD(x0, y0, width, height2), rotation);

                            double min_x = Math.Min(Math.Min(rect[0].X, rect[1].X), Math.Min(rect[2].X, rect[3].X));
                            num3 = Math.Abs(Math.Max(Math.Max(rect[0].X, rect[1].X), Math.Max(rect[2].X, rect[3].X)) - min_x);
                            double min_y = Math.Min(Math.Min(rect[0].Y, rect[1].Y), Math.Min(rect[2].Y, rect[3].Y));
                            num4 = Math.Abs(Math.Max(Math.Max(rect[0].Y, rect[1].Y), Math.Max(rect[2].Y, rect[3].Y)) - min_y);
                        }
                        else
                        {
                            if (width < 0.0)
                            {
                                width = -width;
                                x0 = x;
                                flipX2 = true;
                            }
                            if (height2 < 0.0)
                            {
                                height2 = -height2;
                                y0 = y;
                                height = -height;
                                flipY2 = true;
                            }
                        }

                        // For parts-list text (_f368f_), the values r and num6 and the
                        // horizontal-separator flag come from PartsListSettings. Otherwise they
                        // are 0 and false. They are only passed through to _f3730_.
                        double r = 0;
                        double num6 = 0;
                        bool draw_h_separators = false;
                        if (_f368f_)
                        {
                            r = PartsListSettings._f2639_;
                            num6 = PartsListSettings._f2638_;
                            draw_h_separators = PartsListSettings._f2eab_;
                        }

                        // Terminal assignment diagrams, cable maps, cable lists and
                        // switching-element tables skip the text and frame drawing here. Only the
                        // cached or global image drawing at the end still runs for them.
                        if (text_type != TextType.TerminalAssignmentDiagram && text_type != TextType.CableMap && text_type != TextType.CableList && text_type != TextType.SwitchingElementsTable)
                        {
                            // Direct path: draw onto g itself, under the rotation matrix when
                            // there is one.
                            if (force_regeneration)
                            {
                                if (m != null)
                                {
                                    // The rotation pivot is the box centre in device pixels,
                                    // including the svg_scale factor. The matrix then subtracts the
                                    // shared _f3382_ offset, so the pivot must be computed before
                                    // that translation.
                                    if (!FTCompare._f4083_(rotation))
                                        m.RotateAt((float)(-rotation), new PointF((float)((x0 + (width / 2.0)) * zoom * SharedResources.svg_scale + screen_offset.X), (float)((y0 + (height2 / 2.0)) * zoom * SharedResources.svg_scale + screen_offset.Y)), MatrixOrder.Append);
                                    m.Translate((float)(-SharedResources._f3382_.X), (float)(-SharedResources._f3382_.Y), MatrixOrder.Append);

                                    // The state is saved before the transform is replaced, so the
                                    // Restore after drawing removes the rotation from g for later
                                    // drawing.
                                    state_after_flip = g.Save();
                                    g.Transform = m;
                                }

                                // num11 is the horizontal text anchor and num12 the box top, both
                                // measured inside the num3 × num4 bounding box. With num3 = 40 and
                                // width = 20, the anchor is 20 for centred text, 10 for Left and
                                // 30 for Right.
                                double num11 = num3 / 2.0;
                                double num12 = num4 / 2.0 - height2 / 2.0;
                                if (_f2ff8_ == TextAlignHor.Left)
                                {
                                    num11 = num3 / 2.0 - width / 2.0;
                                }
                                else if (_f2ff8_ == TextAlignHor.Right)
                                {
                                    num11 = width + (num3 / 2.0 - width / 2.0);
                                }

                                // Rich text is drawn by a RichTextRenderer. It is built only while
                                // the field is null, so the size and RTF of the first draw stay in
                                // it for later calls.
                                if (IsRtf)
                                {
                                    if (rich_text_renderer == null)
                                    {
                                        // Cell borders are turned on when the RTF contains the
                                        // border-with-cell-boundary control words.
                                        bool b_draw_borders = TextLines[0].Contains("\\brdrs\\cellx"); // it can come from non frame_text, for example cells etc
                                        rich_text_renderer = new RichTextRenderer((int)width, (int)height2, b_draw_borders);
                                        rich_text_renderer.SetRtf(TextLines[0]);
                                    }
                                    // The origin passed to print is the bounding-box left plus the
                                    // anchor. With x0 = 100, width = 20, num3 = 40 and centred
                                    // text, this gives (110 − 20 + 20) * zoom + offset = 110 at
                                    // zoom 1.
                                    if (g.DpiY < 96)
                                    {
                                        rich_text_renderer.zoom(zoom, false);
                                        rich_text_renderer.print(g, (int)(((x0 + (width / 2.0)) - (num3 / 2.0) + num11) * zoom + screen_offset.X), (int)(((y0 + (height2 / 2.0)) - (num4 / 2.0) + num12) * zoom + screen_offset.Y),
                                                      false, true);
                                    }
                                    else
                                    {
                                        // Above 299 DPI the zoom is divided down by DPI/96: a 600
                                        // DPI target at zoom 2 gets 0.32, with the second argument
                                        // set to true.
                                        if (g.DpiY > 299)
                                            rich_text_renderer.zoom(zoom * 96.0 / g.DpiY, true);
                                        else
                                            rich_text_renderer.zoom(zoom, false);
                                        rich_text_renderer.print(g, (int)(((x0 + (width / 2.0)) - (num3 / 2.0) + num11) * zoom + screen_offset.X), (int)(((y0 + (height2 / 2.0)) - (num4 / 2.0) + num12) * zoom + screen_offset.Y),
                                                      false, false);
                                    }
                                }
                                else
                                if (ellipsis)
                                { 
                                    LayerInfo.LayerPrimitive._f3730_(g, m, solidBrush, (((x0 + (width / 2.0)) - (num3 / 2.0) + num11) * zoom + screen_offset.X), (((y0 + (height2 / 2.0)) - (num4 / 2.0) + num12) * zoom + screen_offset.Y), width * zoom, height2 * zoom,
                                        font_name, height * zoom, _f2ff8_, _f2ff7_,
                                        _f242_, TextLines, ref drawCache, false, true, autoWrap,
                                        r, num6,
                                        _f368f_ ? (FTCompare.ColorIsTransparent(_f22ee_) ? PartsListSettings._f263a_ : _f22ee_) : Color.Transparent,
                                        _f368f_ ? PartsListSettings.header_bg_color : Color.Transparent, _f37d6_, new int[] { (int)(width * zoom) });
                                }
                                else 
                                    LayerInfo.LayerPrimitive._f3730_(g,  m, solidBrush, (((x0 + (width / 2.0)) - (num3 / 2.0) + num11) * zoom + screen_offset.X), (((y0 + (height2 / 2.0)) - (num4 / 2.0) + num12) * zoom + screen_offset.Y), width * zoom, height2 * zoom,
                                                      font_name, height * zoom, _f2ff8_, _f2ff7_,
                                                      _f242_, TextLines, ref drawCache, false, draw_h_separators, autoWrap,
                                                      r, num6,
                                                      _f368f_ ? (FTCompare.ColorIsTransparent(_f22ee_) ? PartsListSettings._f263a_ : _f22ee_) : Color.Transparent,
                                                      _f368f_ ? PartsListSettings.header_bg_color : Color.Transparent, _f37d6_, _f368f_ ? PartsListSettings.column_sizes : null);

                                if (state_after_flip != null)
                                    g.Restore(state_after_flip);
                            }
                            else
                            { // force_regeneration
                                // Bitmap path: the shared drawing cache is cleared first. The
                                // bitmap covers the bounding box at the current zoom, and the +1
                                // absorbs truncation, so 40.6 × zoom 1 gives 41 pixels.
                                SharedResources.global_drawing_cache = null;
                                Bitmap bitmap_storage = new Bitmap((int)(num3 * zoom) + 1, (int)(num4 * zoom) + 1);
                                using (var gx = Graphics.FromImage(bitmap_storage))
                                {
                                    gx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                                    // A transparent clear means only the text and fill pixels
                                    // cover the target when the bitmap is drawn.
                                    gx.Clear(Color.Transparent);

                                    if (m != null)
                                    {
                                        // Inside the bitmap the rotation turns about its own
                                        // centre, so no screen offset or _f3382_ translation is
                                        // applied here.
                                        m.RotateAt((float)(-rotation), new PointF((float)(((num3 / 2.0)) * zoom), (float)((num4 / 2.0) * zoom)), MatrixOrder.Append);

                                        state_after_flip = gx.Save();
                                        gx.Transform = m;
                                    }

                                    // The same anchors as on the direct path, but in bitmap
                                    // pixels, so they are only multiplied by zoom with no screen
                                    // offset.
                                    double num11 = num3 / 2.0;
                                    double num12 = num4 / 2.0 - height2 / 2.0;
                                    if (_f2ff8_ == TextAlignHor.Left)
                                    {
                                        num11 = num3 / 2.0 - width / 2.0;
                                    }
                                    else if (_f2ff8_ == TextAlignHor.Right)
                                    {
                                        num11 = width + (num3 / 2.0 - width / 2.0);
                                    }

                                    // Background fill: when the rotation is zero, only the box
                                    // rectangle inside the bitmap is filled. When it is rotated,
                                    // the whole bitmap is cleared to the colour. _f2e82_ is used
                                    // when it is not transparent, and SharedResources._f3350_ when
                                    // _f334e_ is set.
                                    if (_f368c_) // framed non-framed "Normal" text
                                    {
                                        if (!FTCompare._f4083_(rotation))
                                        {
                                            if (!FTCompare.ColorIsTransparent(_f2e82_))
                                            {
                                                gx.FillRectangle(SharedResources.GetBrush(_f2e82_), (int)((num3 / 2.0 - width / 2.0) * zoom), (int)((num4 / 2.0 - height2 / 2.0) * zoom), (int)(width * zoom), (int)(height2 * zoom));
                                            }
                                            else
                                            if (_f368c_ && SharedResources._f334e_)
                                                gx.FillRectangle(SharedResources.GetBrush(SharedResources._f3350_), (int)((num3 / 2.0 - width / 2.0) * zoom), (int)((num4 / 2.0 - height2 / 2.0) * zoom), (int)(width * zoom), (int)(height2 * zoom));
                                        }
                                        else
                                        {
                                            if (!FTCompare.ColorIsTransparent(_f2e82_))
                                            {
                                                gx.Clear(_f2e82_);
                                            }
                                            else
                                            if (_f368c_ && SharedResources._f334e_)
                                            { 
                                                gx.Clear(SharedResources._f3350_);
                                            }
                                        }
                                    }

                                    if (IsRtf)
                                    {
                                        if (rich_text_renderer == null)
                                        {
                                            bool draw_borders = TextLines[0].Contains("\\brdrs\\cellx");
                                            rich_text_renderer = new RichTextRenderer((int)width, (int)height2, draw_borders);
                                            rich_text_renderer.SetRtf(TextLines[0]);
                                        }
                                        {
                                            rich_text_renderer.zoom(zoom, false);
                                            // The rendered rich-text image is kept in cached_bitmap and
                                            // reused. It is produced once at the DPI of the first
                                            // target, with white turned transparent so the
                                            // background shows through.
                                            if (rich_text_renderer.cached_bitmap != null)
                                            {
                                                // The stored rich-text image is drawn at the anchor
                                                // position. It is not re-rendered for a new zoom or
                                                // DPI once it exists.
                                                gx.DrawImage(rich_text_renderer.cached_bitmap, (int)((num11) * zoom), (int)((num12) * zoom));
                                            }
                                            else
                                            {
                                                Bitmap bm = rich_text_renderer.RenderBitmap(g.DpiX, g.DpiY);
                                                bm.MakeTransparent(Color.White);
                                                gx.DrawImage(bm, (int)((num11) * zoom), (int)((num12) * zoom));
                                                rich_text_renderer.cached_bitmap = bm;
                                            }
                                        }
                                    }
                                    else if (ellipsis)
                                    {
                                        // Outside parts lists, a transparent colour is passed in
                                        // place of the header background.
                                        Color frame_color = Color.Transparent; // no frame, use PartsListSettings on Header and Cell Row
                                        LayerInfo.LayerPrimitive._f3730_(gx, m, solidBrush, num11 * zoom, num12 * zoom, width * zoom, height2 * zoom,
                                            font_name, height * zoom, _f2ff8_, _f2ff7_,
                                            _f242_, TextLines, ref drawCache, false, true, autoWrap,
                                            r, num6,
                                            _f368f_ ? (FTCompare.ColorIsTransparent(_f22ee_) ? PartsListSettings._f263a_ : _f22ee_) : Color.Transparent,
                                            _f368f_ ? PartsListSettings.header_bg_color : frame_color, _f37d6_, new int[] { (int)(width * zoom) });
                                    }
                                    else
                                    {
                                        Color frame_color = Color.Transparent; // no frame, use PartsListSettings on Header and Cell Row
                                        LayerInfo.LayerPrimitive._f3730_(gx, m, solidBrush, num11 * zoom, num12 * zoom, width * zoom, height2 * zoom,
                                                  font_name, height * zoom, _f2ff8_, _f2ff7_,
                                                  _f242_, TextLines, ref drawCache, false, draw_h_separators, autoWrap,
                                                  r, num6,
                                                  _f368f_ ? (FTCompare.ColorIsTransparent(_f22ee_) ? PartsListSettings._f263a_ : _f22ee_) : Color.Transparent,
                                                  _f368f_ ? PartsListSettings.header_bg_color : frame_color, _f37d6_, _f368f_ ? PartsListSettings.column_sizes : null);
                                    }

                                    // The transform is restored before the bitmap is handed on.
                                    if (state_after_flip != null)
                                        gx.Restore(state_after_flip);

                                    if (flipX2)
                                        bitmap_storage.RotateFlip(RotateFlipType.RotateNoneFlipX);

                                    if (flipY2)
                                        bitmap_storage.RotateFlip(RotateFlipType.Rotate180FlipX);

                                    // When a cache object exists the bitmap goes into it with the
                                    // parameters that IsCacheValid compares later, so a matching zoom,
                                    // colour, scale and rotation can reuse it. Otherwise the
                                    // bitmap is drawn once at the device resolution, so DrawImage
                                    // does not rescale it.
                                    if (_fea4_ != null)
                                    {
                                        // The bitmap is drawn into the cache at the bounding-box
                                        // corner in device pixels. The parameters stored after it
                                        // are the ones the validity check compares. The reference
                                        // point is ori_point in device pixels, the same position
                                        // the cached image is drawn at the end of Draw.
                                        _fea4_.DrawImage(bitmap_storage, (int)(((x0 + (width / 2.0)) - (num3 / 2.0)) * zoom + screen_offset.X), (int)(((y0 + (height2 / 2.0)) - (num4 / 2.0)) * zoom + screen_offset.Y));
                                        _fea4_.zoom = zoom;
                                        _fea4_.color = color;
                                        _fea4_.comp_rot = rotation;
                                        _fea4_.comp_scale_x = _f247_;
                                        _fea4_.comp_scale_y = _f248_;
                                        _fea4_.reference_x = (int)(ori_point.X * zoom + screen_offset.X);
                                        _fea4_.reference_y = (int)(ori_point.Y * zoom + screen_offset.Y);
                                    }
                                    else
                                    {
                                        bitmap_storage.SetResolution(g.DpiX, g.DpiY);
                                        g.DrawImage(bitmap_storage, (int)(((x0 + (width / 2.0)) - (num3 / 2.0)) * zoom + screen_offset.X), (int)(((y0 + (height2 / 2.0)) - (num4 / 2.0)) * zoom + screen_offset.Y));
                                    }
                                }
                                // The bitmap is disposed here only when no _fea4_ received it.
                                if (_fea4_ == null)
                                    bitmap_storage.Dispose();
                            } // force_regeneration

                            // A frame is drawn when a frame style is set, or for parts lists whose
                            // frame colour is not transparent. This holds for both the direct and
                            // the bitmap path.
                            if (_f2dd3_ != TextFrameStyle.None || (_f368f_ && !FTCompare.AreColorsSame(PartsListSettings._f263a_, Color.Transparent)))
                            {
                                // frame
                                try
                                {
                                    // Frame width in pixels: a width of 0.5 at zoom 2 gives 1.0. A
                                    // negative _f37d6_ falls back to the shared default width.
                                    double num16 = (_f37d6_ < 0d ? SharedResources.default_line_width : _f37d6_) * zoom;
                                    Pen pen;
                                    if (_f368f_)
                                        pen = SharedResources.GetPen(zoom, !FTCompare.AreColorsSame(_f22ee_, Color.Transparent) ? _f22ee_ : PartsListSettings._f263a_, num16);
                                    else
                                        pen = SharedResources.GetPen(zoom, !FTCompare.AreColorsSame(_f22ee_, Color.Transparent) ? _f22ee_ : color, num16);
                                    // On the bitmap path, SharedResources.global_drawing_cache
                                    // points to _fea4_ (when use_image_cache is on) while the
                                    // frame is drawn. It is cleared again after the frame unless
                                    // PDF or SVG output is active.
                                    if (!force_regeneration)
                                        SharedResources.global_drawing_cache = SharedResources.use_image_cache ? _fea4_ : null;
                                    // The frame rectangle is the box scaled about its centre, in
                                    // device pixels. With width 20 and _f247_ = 0.5, it is 10 wide
                                    // and starts 5 units right of ori_point.
                                    double num17 = box_size.Width * _f247_;
                                    double num18 = box_size.Height * _f248_;
                                    RectangleD r2 = new RectangleD((ori_point.X + (box_size.Width / 2.0) - (num17 / 2.0)) * zoom + screen_offset.X, (ori_point.Y + (box_size.Height / 2.0) - (num18 / 2.0)) * zoom + screen_offset.Y, num17 * zoom, num18 * zoom);
                                    // flag3 is true when the frame is at least as wide as it is
                                    // tall. It decides whether _f369a_ draws a stadium or falls
                                    // back to rounded corners.
                                    bool flag3 = Math.Abs(r2.Width) >= Math.Abs(r2.Height);
                                    if (_f3698_)
                                    {
                                        // Only at 0° (including 360°, since rotation % 360 is then
                                        // 0) and 180° is the frame axis-aligned and drawn as a
                                        // plain ellipse. Other angles use a point list.
                                        if ((FTCompare._f3bf1_(rotation % 360.0, 0f)) || (FTCompare._f3bf1_(rotation, 180f)))
                                            LayerInfo.LayerPrimitive.DrawEllipse(g, pen, r2.X, r2.Y, r2.Width, r2.Height);
                                        else
                                        {
                                            PointD[] ellipse_points = FTMath.GetEllipsePoints(zoom, r2, _f247_, _f248_, rotation);
                                            LayerInfo.LayerPrimitive.DrawLines(g, pen, ellipse_points);
                                        }
                                    }
                                    else
                                    if (_f3699_ || (_f369a_ && !flag3))
                                    {
                                        RectangleD rounded_rect = r2;
                                        // Normalize is applied to a copy before the radius is
                                        // derived, so r2 stays unchanged for the rotated helpers.
                                        rounded_rect.Normalize();
                                        // The radius is half the shorter side, and _f3699_ caps it
                                        // at 8 * zoom. A 60 × 40 frame at zoom 1 gets min(20, 8) =
                                        // 8.
                                        double radius = Math.Min(rounded_rect.Width / 2.0, rounded_rect.Height / 2.0);
                                        if (_f3699_)
                                        {
                                            radius = Math.Min(radius, (8.0) * zoom);
                                        }

                                        if ((FTCompare._f3bf1_(rotation % 360.0, 0f)) || (FTCompare._f3bf1_(rotation, 180f)))
                                        {
                                            // GDI+ angles run clockwise from the positive x axis.
                                            // The four 90° arcs start at 180 (top-left), 90
                                            // (bottom-left), 270 (top-right) and 0 (bottom-right),
                                            // and the four lines join the arc ends along the
                                            // edges.
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, rounded_rect.X, rounded_rect.Y, 2.0 * radius, 2.0 * radius, 180, 90);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, rounded_rect.X, rounded_rect.Bottom - 2.0 * radius, 2.0 * radius, 2.0 * radius, 90, 90);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, rounded_rect.Right - 2.0 * radius, rounded_rect.Y, 2.0 * radius, 2.0 * radius, 270, 90);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, rounded_rect.Right - 2.0 * radius, rounded_rect.Bottom - 2.0 * radius, 2.0 * radius, 2.0 * radius, 0, 90);

                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, rounded_rect.X + radius, rounded_rect.Y, rounded_rect.Right - radius, rounded_rect.Y);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, rounded_rect.X + radius, rounded_rect.Bottom, rounded_rect.Right - radius, rounded_rect.Bottom);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, rounded_rect.X, rounded_rect.Y + radius, rounded_rect.X, rounded_rect.Bottom - radius);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, rounded_rect.Right, rounded_rect.Y + radius, rounded_rect.Right, rounded_rect.Bottom - radius);
                                        }
                                        else
                                        {
                                            // For other angles the helper returns the four arc
                                            // centres at indices 0–3 and the eight edge end points
                                            // at 4–11. The arc start angles are shifted by
                                            // −rotation to follow the turn.
                                            PointD[] corner_points = FTMath.GetRoundRectPoints(r2, rounded_rect, radius, rotation);
                                            double cx1 = corner_points[0].X;
                                            double cy1 = corner_points[0].Y;
                                            double cx2 = corner_points[1].X;
                                            double cy2 = corner_points[1].Y;
                                            double cx3 = corner_points[2].X;
                                            double cy3 = corner_points[2].Y;
                                            double cx4 = corner_points[3].X;
                                            double cy4 = corner_points[3].Y;

                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, cx1 - radius, cy1 - radius, 2.0 * radius, 2.0 * radius, 180 - rotation, 90);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, cx2 - radius, cy2 - radius, 2.0 * radius, 2.0 * radius, 90 - rotation, 90);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, cx3 - radius, cy3 - radius, 2.0 * radius, 2.0 * radius, 270 - rotation, 90);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, cx4 - radius, cy4 - radius, 2.0 * radius, 2.0 * radius, 0 - rotation, 90);

                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, corner_points[0 + 4].X, corner_points[0 + 4].Y, corner_points[1 + 4].X, corner_points[1 + 4].Y);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, corner_points[2 + 4].X, corner_points[2 + 4].Y, corner_points[3 + 4].X, corner_points[3 + 4].Y);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, corner_points[4 + 4].X, corner_points[4 + 4].Y, corner_points[5 + 4].X, corner_points[5 + 4].Y);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, corner_points[6 + 4].X, corner_points[6 + 4].Y, corner_points[7 + 4].X, corner_points[7 + 4].Y);
                                        }
                                    }
                                    else
                                    if (_f369a_ && flag3)
                                    {
                                        RectangleD stadium_rect = r2;
                                        stadium_rect.Normalize();
                                        // A stadium uses half the height as its radius, so its
                                        // ends are full semicircles. The left arc sweeps 180° from
                                        // 90 and the right arc from 270, joined by the top and
                                        // bottom lines.
                                        double radius = stadium_rect.Height / 2.0;
                                        if ((FTCompare._f3bf1_(rotation % 360.0, 0f)) || (FTCompare._f3bf1_(rotation, 180f)))
                                        {
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, stadium_rect.X, stadium_rect.Y, 2.0 * radius, 2.0 * radius, 90, 180);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, stadium_rect.Right - 2.0 * radius, stadium_rect.Y, 2.0 * radius, 2.0 * radius, 270, 180);

                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, stadium_rect.X + radius, stadium_rect.Y, stadium_rect.Right - radius, stadium_rect.Y);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, stadium_rect.X + radius, stadium_rect.Bottom, stadium_rect.Right - radius, stadium_rect.Bottom);
                                        }
                                        else
                                        {
                                            // The rotated stadium needs two arc centres (indices
                                            // 0–1) and two line segments (indices 2–5).
                                            PointD[] stadium_points = FTMath.GetStadiumPoints(r2, stadium_rect, radius, rotation);
                                            double cx1 = stadium_points[0].X;
                                            double cy1 = stadium_points[0].Y;
                                            double cx2 = stadium_points[1].X;
                                            double cy2 = stadium_points[1].Y;

                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, cx1 - radius, cy1 - radius, 2.0 * radius, 2.0 * radius, 90 - rotation, 180);
                                            LayerInfo.LayerPrimitive.DrawArc(g, pen, cx2 - radius, cy2 - radius, 2.0 * radius, 2.0 * radius, 270 - rotation, 180);

                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, stadium_points[0 + 2].X, stadium_points[0 + 2].Y, stadium_points[1 + 2].X, stadium_points[1 + 2].Y);
                                            LayerInfo.LayerPrimitive.DrawLine(g, pen, stadium_points[2 + 2].X, stadium_points[2 + 2].Y, stadium_points[3 + 2].X, stadium_points[3 + 2].Y);
                                        }
                                    }
                                    else
                                    if ((FTCompare._f3bf1_(rotation % 360d, 0f)) || (FTCompare._f3bf1_(rotation, 180f)))
                                        LayerInfo.LayerPrimitive.DrawRectangle(g, pen, r2);
                                    else
                                    {
                                        // A rotated rectangle becomes a closed polyline, so the
                                        // first corner is repeated as the fifth point.
                                        PointD[] rect_points = FTObject._f3599_(r2, rotation);
                                        PointF[] p = new PointF[5] { rect_points[0]._f332a_(), rect_points[1]._f332a_(), rect_points[2]._f332a_(), rect_points[3]._f332a_(), rect_points[0]._f332a_() };
                                        LayerInfo.LayerPrimitive.DrawLines(g, pen, p);
                                    }

                                    if ((SharedResources.pdf_doc == null) && (SharedResources.SVG == null))
                                    {
                                        SharedResources.global_drawing_cache = null;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    // The cached image is drawn on every non-direct call, whether it was rebuilt
                    // just now or reused, at ori_point in device pixels.
                    if (!force_regeneration && _fea4_ != null)
                    {
                        _fea4_.Draw(g, (int)(ori_point.X * zoom + screen_offset.X), (int)(ori_point.Y * zoom + screen_offset.Y));
                    }
                    else
                    if (SharedResources.global_drawing_cache != null)
                    {
                        // The global cache is drawn at the origin because its content is already
                        // in device coordinates. It is then cleared with false.
                        SharedResources.global_drawing_cache.Draw(g, 0, 0);
                        SharedResources.global_drawing_cache.Clear(false);
                    }

                    SharedResources.current_pdf_link_page = 0;
                    SharedResources.current_pdf_link_text = null;
                }
            }

            public partial class LayerInfo
            {
                /// <summary>
                /// Scale and rotation options for the layer. Hatching holds the hatch settings that
                /// _f37c6_ turns into line primitives.
                /// </summary>
                public ScaleRotationSettings Animations;

                public HatchFillOptions Hatching;

                public string name;

                /// <summary>
                /// The layer's drawing primitives. The hatch rebuild passes its new lines to
                /// _f37e5_.
                /// </summary>
                private LayerPrimitive[] primitives;

                public RectangleD clipRect;

                public FTConnector[] layerConnectors;

                public double reference_x;

                public double reference_y;

                public double reference_x_before_move;

                public double reference_y_before_move;

                private double my_rotation;

                public double _fde8_;

                public double _fde9_;

                /// <summary>
                /// Stored extent of the layer. extent_valid is cleared by InvalidateCache and by
                /// the scale and rotation setters.
                /// </summary>
                private RectangleD extent;

                private bool extent_valid;

                private double extent_rotation;

                public bool _f37c5_;

                /// <summary>
                /// An unnamed layer shows as "?".
                /// </summary>
                public override string ToString()
                {
                    if (name == null)
                        return "?";
                    return name;
                }

                /// <summary>
                /// The setter points each non-null connector's layer back to this layer. A null
                /// array is accepted. Assigning the layerConnectors field directly skips the
                /// back-link.
                /// </summary>
                public FTConnector[] LayerConnectors
                {
                    get
                    {
                        return layerConnectors;
                    }
                    set
                    {
                        layerConnectors = value;
                        if (layerConnectors != null)
                            foreach (var con in layerConnectors)
                                if (con != null)
                                    con.layer = this;
                    }
                }

                /// <summary>
                /// Matches by reference identity, not Equals. Passing null returns true if the
                /// array holds a null entry.
                /// </summary>
                public bool HasConnector(FTConnector con)
                {
                    if (layerConnectors != null)
                    {
                        foreach (var connector in LayerConnectors)
                            if (object.ReferenceEquals(connector, con))
                                return true;
                    }
                    return false;
                }

                /// <summary>
                /// The cache counts as valid only if a cache object exists, image caching is
                /// enabled globally, and all seven stored values match. These are the zoom, the
                /// layer's own scales and rotation, and the component's scales and rotation passed
                /// in.
                /// </summary>
                public bool IsCacheValid(double zoom, double comp_scale_x, double comp_scale_y, double comp_rot)
                {
                    return _fea4_ != null && SharedResources.use_image_cache && FTCompare._f3bf1_(_fea4_.zoom, zoom) && FTCompare._f3bf1_(_fea4_.l_scale_x, _f247_) && FTCompare._f3bf1_(_fea4_.l_scale_y, _f248_) && FTCompare._f3bf1_(_fea4_.comp_scale_x, comp_scale_x) && FTCompare._f3bf1_(_fea4_.comp_scale_y, comp_scale_y) && FTCompare._f3bf1_(_fea4_.l_rot, rotation) && FTCompare._f3bf1_(_fea4_.comp_rot, comp_rot);
                }

                public void InvalidateCache()
                {
                    // Any change to the geometry drops the cache and clears extent_valid, which marks
                    // the derived state as stale.
                    if (_fea4_ != null)
                        _fea4_.Clear(true);
                    extent_valid = false;
                }

                public int get_prim_count
                {
                    get
                    {
                        if (primitives != null)
                            return primitives.Length;
                        return 0;
                    }
                }

                /// <summary>
                /// A single primitive counts as 1 without being inspected. Otherwise every entry of
                /// _f37e1_ is counted, except lines that have _f36d1_ set.
                /// </summary>
                public int PrimitiveCountWithoutHatching
                {
                    get
                    {
                        if (primitives == null)
                            return 0;
                        if (primitives.Length == 1)
                            return 1;
                        int c = 0;
                        foreach (var part in _f37e1_)
                            if (part._f36d0_ != LayerPrimitive.PrimitiveType.Line || !part._f36d1_)
                                ++c;
                        return c;
                    }
                }

                public int ConnectorCount
                {
                    get
                    {
                        if (LayerConnectors != null)
                            return LayerConnectors.Length;
                        return 0;
                    }
                }

                /// <summary>
                /// Rebuilds the hatch lines. Old ones are removed first. When Hatching is set, a
                /// one-component circuit holding a clone of this layer is serialized to clipboard
                /// XML, and Hatching.CreateHatching computes the line segments from it.
                /// InvalidateCache runs whether or not Hatching is set.
                /// </summary>
                public void _f37c6_(double sx, double sy, double r, double _f53ee_, bool fill_pie)
                {
                    this.RemoveHatchLines();
                    if (this.Hatching != null)
                    {
                        Hatching hatching = new Hatching();
                        FTCircuit circuit = new FTCircuit(null);
                        circuit.Components = new FTCircuit.ComponentList<FTComponent>();
                        FTComponent e = new FTComponent(FTObject.ObjectType.Component);
                        e.GraphProps.Layers = new LayerInfo[1];
                        e.GraphProps.Layers[0] = Clone(true, false);
                        // The component's scale is set only when _f1247_ is set, and its rotation
                        // only when _f1248_ is set. These flags are the inverses of the
                        // scale_hatching and rotate_hatching arguments of the overload below.
                        if (this.Hatching._f1247_)
                        {
                            e.GraphProps._f247_ = sx;
                            e.GraphProps._f248_ = sy;
                        }
                        if (this.Hatching._f1248_)
                        {
                            e.GraphProps.rotation = r;
                        }
                        circuit.Components.Add(e);
                        System.Collections.ArrayList circuits = new System.Collections.ArrayList(1);
                        circuits.Add(circuit);

                        GalriVia.XMLInOut xml_io = new GalriVia.XMLInOut(null);
                        string xml = xml_io.WriteClipboardXml(circuits, true);

                        // The spacing is multiplied by 4 * _f53ee_. The overload below divides by
                        // _f53ee_ when storing it, so with 2 mm and _f53ee_ = 0.5 it stores 4 and
                        // passes 4 × 4 × 0.5 = 8, which is 2 × 4.
                        var lines = hatching.CreateHatching(xml, this.Hatching.angle, this.Hatching.spacing * 4 * _f53ee_, fill_pie);
                        // Cross lines are made only when _f36ca_ is set. They use their own angle,
                        // spacing, width, colour and style.
                        var cross_lines = this.Hatching._f36ca_ ? hatching.CreateHatching(xml, this.Hatching._f36c6_, this.Hatching._f36c5_ * 4 * _f53ee_, fill_pie) : null;

                        int count = lines.Length;
                        if (cross_lines != null)
                            count += cross_lines.Length;

                        // One primitive per segment: the main lines fill the front of the array
                        // and the cross lines follow them.
                        LayerPrimitive[] prims = new LayerPrimitive[count];
                        for (int i = 0; i < lines.Length; i++)
                        {
                            prims[i] = new LayerPrimitive();
                            // ref access to the array element, so AddLine changes the stored
                            // struct itself rather than a copy.
                            ref var np = ref prims[i];
                            np.AddLine(lines[i].p1.X, lines[i].p1.Y, lines[i].p2.X, lines[i].p2.Y, this.Hatching.thickness, this.Hatching.col, this.Hatching.style, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                        }
                        if (cross_lines != null)
                        {
                            for (int i = 0; i < cross_lines.Length; i++)
                            {
                                prims[i + lines.Length] = new LayerPrimitive();
                                ref var np = ref prims[i + lines.Length];
                                np.AddLine(cross_lines[i].p1.X, cross_lines[i].p1.Y, cross_lines[i].p2.X, cross_lines[i].p2.Y, this.Hatching._f36c9_, this.Hatching._f36c7_, this.Hatching._f36c8_, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE, true);
                            }
                        }
                        _f37e5_(prims);
                    }
                    InvalidateCache();
                }

                public void _f37c6_(HatchingParameters new_hatching_settings, double sx, double sy, double r, double _f53ee_, bool fill_pie, bool scale_hatching, bool rotate_hatching)
                {
                    // Null settings drop the hatching and its lines and return before the rebuild
                    // and before InvalidateCache.
                    if (new_hatching_settings == null)
                    {
                        this.Hatching = null;
                        RemoveHatchLines();
                        return;
                    }
                    if (this.Hatching == null)
                        this.Hatching = new HatchFillOptions();
                    this.Hatching.angle = new_hatching_settings.Angle;
                    // The spacing is converted to millimetres from its own unit and divided by
                    // _f53ee_. The cross spacing below gets the same treatment with its own unit.
                    this.Hatching.spacing = FTConvert.UnitLengthToMM(new_hatching_settings.Spacing, GalriVia.FTConvert.GetFTUnitLength(new_hatching_settings._f3ed5_)) / _f53ee_;
                    this.Hatching.style = new_hatching_settings.LineStyle;
                    this.Hatching.thickness = new_hatching_settings._f3ed1_;
                    this.Hatching.col = new_hatching_settings.LineColor;

                    this.Hatching._f36ca_ = new_hatching_settings._f3ed7_;
                    this.Hatching._f36c6_ = new_hatching_settings._f3ed3_;
                    this.Hatching._f36c5_ = FTConvert.UnitLengthToMM(new_hatching_settings._f3ed4_, GalriVia.FTConvert.GetFTUnitLength(new_hatching_settings._f3ed6_)) / _f53ee_;
                    this.Hatching._f36c8_ = new_hatching_settings._f3ed0_;
                    this.Hatching._f36c9_ = new_hatching_settings._f3ed2_;
                    this.Hatching._f36c7_ = new_hatching_settings.LineColor2;

                    this.Hatching._f1247_ = !scale_hatching;
                    this.Hatching._f1248_ = !rotate_hatching;

                    // The settings are copied first, so the rebuild that follows reads the new
                    // values.
                    _f37c6_(sx, sy, r, _f53ee_, fill_pie);
                }

                /// <summary>
                /// Backed by _f37bf_. Changing it marks the extent stale but keeps the cache, which
                /// IsCacheValid then rejects through the changed scale.
                /// </summary>
                public double _f247_
                {
                    get
                    {
                        return _f37bf_;
                    }
                    set
                    {
                        _f37bf_ = value;
                        extent_valid = false;
                    }
                }

                /// <summary>
                /// The setter folds the value into 0–360: −90 becomes 270, 450 becomes 90, and 360
                /// stays 360 because only values above 360 are reduced.
                /// </summary>
                public double rotation
                {
                    get
                    {
                        return my_rotation;
                    }
                    set
                    {
                        my_rotation = value;
                        while (my_rotation < 0)
                            my_rotation = 360 + my_rotation;
                        while (my_rotation > 360)
                            my_rotation -= 360;
                        extent_valid = false;
                    }
                }

                /// <summary>
                /// Backed by my_scale_y. Like the other setters, it only marks the extent stale.
                /// </summary>
                public double _f248_
                {
                    get
                    {
                        return my_scale_y;
                    }
                    set
                    {
                        my_scale_y = value;

                        extent_valid = false;
                    }
                }
            }
        }
    }
}
