namespace GalriVia
{
    // The names under which callers use members of ComponentGraphics and its layers, primitives and
    // text boxes that the files declare under another name (matched by type, declaration order and
    // use), and the few values no file holds.
    public partial class FTComponent
    {
        public partial class ComponentGraphics
        {
            public static double _f35ff_ { get { return kMinZoom; } }
            public static double _f3600_ { get { return kMaxZoom; } }
            public static ComponentGraphics.TextAlignHor _f3635_(ADJUSTMENTTYPE adj) { return ToHorizontalAlignment(adj); }
            public static ComponentGraphics.TextAlignVer _f3636_(ADJUSTMENTTYPE adj) { return ToVerticalAlignment(adj); }
            public double _f247_ { get { return scale_width; } set { scale_width = value; } }
            public double _f248_ { get { return scale_height; } set { scale_height = value; } }
            public double scale_x { get { return scale_width; } set { scale_width = value; } }
            public double scale_y { get { return scale_height; } set { scale_height = value; } }
            public ComponentGraphics.TriConStyle _f22f3_ { get { return triConStyle; } set { triConStyle = value; } }
            public FTCircuit.StateDiagramData _e16e_ { get { return circuitData; } set { circuitData = value; } }
            public void _f352f_(ComponentGraphics.SpecialState state) { SetToBeUpdated(state); }
            public void _f352f_(ComponentGraphics.SpecialState state, long index) { SetToBeUpdated(state, index); }
            public bool _f352d_(ComponentGraphics.SpecialState state) { return IsSetToBeUpdated(state); }
            public bool _f352d_(ComponentGraphics.SpecialState[] states) { return IsSetToBeUpdated(states); }
            public void _f3530_(ComponentGraphics.SpecialState state) { ClearToBeUpdated(state); }
            public void _f3530_(int antimask) { ClearToBeUpdated(antimask); }
            public void _f3530_() { ClearToBeUpdated(); }
            public void _f3532_() { ClearToBeUpdated(); }
            public LayerInfo _f3646_(string name) { return AddLayer(name); }
            public void _f3641_() { ResetRects(); }
            public ref SizeD _f3604_ => ref extent_before_move;
            public ref PointD _f3603_ => ref origin_before_move;
            public ref PointD _f3605_ => ref reference_origin;
            public ComponentGraphics component_object { get { return parent; } set { parent = value; } }
            public System.Collections.ArrayList components { get { return parameterList; } set { parameterList = value; } }
            public ComponentGraphics _f360b_() { return GetRoot(); }
            public ref RectangleD _f360f_ => ref cachedBounds;
            public double m_rotation { get { return rotation_before_move; } set { rotation_before_move = value; } }
            public double original_rotation { get { return rotation_before_move; } set { rotation_before_move = value; } }
            public ref PointD m_origin => ref origin_before_move;
            public ref PointD original_origin => ref origin_before_move;
            public ref SizeD pre_edit_extent => ref extent_before_move;
            public ComponentGraphics._f361f_ _f3621_ { get { return mode; } set { mode = value; } }
            public double _f362c_ { get { return padding_top; } set { padding_top = value; } }
            public double _f362d_ { get { return padding_right; } set { padding_right = value; } }
            public double _f362e_ { get { return padding_bottom; } set { padding_bottom = value; } }
            public ComponentGraphics.StyleFlags selection_mode { get { return styleFlags; } set { styleFlags = value; } }
            public ref PointD absolute_origin => ref origin;

            /// <summary>Bits of the graphics that are to be updated (SpecialState values).</summary>
            int _f3529_;
            /// <summary>Horizontal and vertical scale saved by SaveStateBeforeMove.</summary>
            public double _f3611_ = 1.0, _f3612_ = 1.0;
            public double pre_edit_scale_x { get { return _f3611_; } set { _f3611_ = value; } }
            public double pre_edit_scale_y { get { return _f3612_; } set { _f3612_ = value; } }
            public double original_scale_x { get { return _f3611_; } set { _f3611_ = value; } }
            public double original_scale_y { get { return _f3612_; } set { _f3612_ = value; } }

            public partial class FTTextBox
            {
                public string[] lines { get { return TextLines; } set { TextLines = value; } }
                public string[] contents { get { return TextLines; } set { TextLines = value; } }
                public string[] Text { get { return TextLines; } set { TextLines = value; } }
                public string[] labels { get { return LinkNames; } set { LinkNames = value; } }
                public string[] link_texts { get { return LinkNames; } set { LinkNames = value; } }
                public long[] ref_ids { get { return LinkIds; } set { LinkIds = value; } }
                public long[] link_ids { get { return LinkIds; } set { LinkIds = value; } }
                public long[][] ref_id_parts { get { return LinkIdLists; } set { LinkIdLists = value; } }
                public string[] raw_lines { get { return _f367e_; } set { _f367e_ = value; } }
                public string[] Lines { get { return TextLines; } set { TextLines = value; } }
                public ComponentGraphics.FTTextBox.TextFrameStyle frame_style { get { return _f2dd3_; } set { _f2dd3_ = value; } }
                public ComponentGraphics.FTTextBox.TextFrameStyle textframestyle { get { return _f2dd3_; } set { _f2dd3_ = value; } }
                public System.Drawing.FontStyle font_style { get { return _f242_; } set { _f242_ = value; } }
                public ComponentGraphics.TextAlignHor align_hor { get { return _f2ff8_; } set { _f2ff8_ = value; } }
                public ComponentGraphics.TextAlignVer align_ver { get { return _f2ff7_; } set { _f2ff7_ = value; } }
                public ComponentGraphics.TextAlignHor text_align_hor { get { return _f2ff8_; } set { _f2ff8_ = value; } }
                public ComponentGraphics.TextAlignVer text_align_vert { get { return _f2ff7_; } set { _f2ff7_ = value; } }
                public ComponentGraphics.TextAlignHor alignmentHorz { get { return _f2ff8_; } set { _f2ff8_ = value; } }
                public ComponentGraphics.TextAlignVer alignmentVert { get { return _f2ff7_; } set { _f2ff7_ = value; } }
            }

            public partial class LayerInfo
            {
                public LayerPrimitive[] dwg_primitives { get { return _f37e1_; } }
                public LayerPrimitive[] components { get { return _f37e1_; } }
                public FTConnector[] my_connectors { get { return LayerConnectors; } set { LayerConnectors = value; } }
                public FTConnector[] connectors { get { return LayerConnectors; } set { LayerConnectors = value; } }
                public FTConnector[] Connectors { get { return LayerConnectors; } set { LayerConnectors = value; } }
                public FTConnector[] connections { get { return LayerConnectors; } set { LayerConnectors = value; } }
                public FTConnector[] Connections { get { return LayerConnectors; } set { LayerConnectors = value; } }

                public partial struct LayerPrimitive
                {
                    public bool _f36d1_ { get { return is_hatch_line; } set { is_hatch_line = value; } }
                    public LayerPrimitive.GratientDirection _f36d2_ { get { return gradient_direction; } set { gradient_direction = value; } }
                    public double _f36d5_ { get { return rotation; } set { rotation = value; } }
                    public bool _f36df_(PointD[] points, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style, LineEndCap start, LineEndCap end) { return AddPolyline(points, line_width, line_color, fill_color, line_style, start, end); }
                    public bool _f36df_(double[] x, double[] y, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style, LineEndCap start, LineEndCap end) { return AddPolyline(x, y, line_width, line_color, fill_color, line_style, start, end); }
                    public bool _f36e0_(PointD p, SizeD s, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style) { return AddRectangle(p, s, line_width, line_color, fill_color, line_style); }
                    public bool _f36e0_(PointD p, SizeD s, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, System.Drawing.Color bg_col2, LineStyle line_style, LayerPrimitive.GratientDirection lin_grad = (LayerPrimitive.GratientDirection)0) { return AddRectangle(p, s, line_width, line_color, fill_color, bg_col2, line_style, lin_grad); }
                    public bool _f36e0_(PointD p1, PointD p2, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style) { return AddRectangle(p1, p2, line_width, line_color, fill_color, line_style); }
                    public bool _f36e0_(RectangleD r, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style) { return AddRectangle(r, line_width, line_color, fill_color, line_style); }
                    public bool _f36e1_(PointD p, double rad, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style, bool closed = true) { return AddCircle(p, rad, line_width, line_color, fill_color, line_style, closed); }
                    public bool _f36e2_(PointD p, double rad1, double rad2, double rot_ang, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style, bool closed = true) { return AddEllipse(p, rad1, rad2, rot_ang, line_width, line_color, fill_color, line_style, closed); }
                    public bool _f36e3_(PointD p, double rad, double start_angle, double end_angle, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style, LineEndCap start, LineEndCap end_c, bool closed = true) { return AddArc(p, rad, start_angle, end_angle, line_width, line_color, fill_color, line_style, start, end_c, closed); }
                    public bool _f36e4_(PointD p, double rad1, double rad2, double start_angle, double end_angle, double rot_ang, double line_width, System.Drawing.Color line_color, System.Drawing.Color fill_color, LineStyle line_style, LineEndCap start, LineEndCap end_c, bool closed = true) { return AddEllipseArc(p, rad1, rad2, start_angle, end_angle, rot_ang, line_width, line_color, fill_color, line_style, start, end_c, closed); }
                    public double _f2f9c_ { get { return begin; } set { begin = value; } }
                    public static double _f36fe_(System.Drawing.Graphics e, double w, ComponentGraphics.TextAlignHor align, string text, System.Drawing.Font drawFont, System.Drawing.StringFormat format, System.Drawing.SizeF layoutSize, double scaleX, out double[] charWidths) { return MeasureCharacterWidths(e, w, align, text, drawFont, format, layoutSize, scaleX, out charWidths); }
                    public static void _f3704_(System.Drawing.Graphics e, System.Drawing.SolidBrush brush, double x1, double y1, double box_w, double w, ComponentGraphics.TextAlignHor align, string text, System.Drawing.Font drawFont, System.Drawing.StringFormat format, double[] charWidths, double scale) { DrawSpacedText(e, brush, x1, y1, box_w, w, align, text, drawFont, format, charWidths, scale); }
                    public bool _f376b_(SegmentD line, PointD pref, double rotation, double dx, double dy, double zoom_x, double zoom_y, out PointD hit_point, out int index, bool allow_line_crossing, int max_allowed_poly_intersections, double tolerance, ExtentOptions options) { return HitTest(line, pref, rotation, dx, dy, zoom_x, zoom_y, out hit_point, out index, allow_line_crossing, max_allowed_poly_intersections, tolerance, options); }
                    public double[] PointArrayX { get { return x_values; } set { x_values = value; } }
                    public double[] PointArrayY { get { return y_values; } set { y_values = value; } }
                    public double[] poly_x { get { return x_values; } set { x_values = value; } }
                    public double[] poly_y { get { return y_values; } set { y_values = value; } }
                    public LayerPrimitive.PrimitiveType primitive { get { return _f36d0_; } }
                    public ComponentGraphics.TextAlignVer TexthAlign { get { return _f2ff7_; } set { _f2ff7_ = value; } }
                    public LineEndCap ep0 { get { return _f3527_; } set { _f3527_ = value; } }
                    public LineEndCap ep1 { get { return _f3528_; } set { _f3528_ = value; } }
                    public double start { get { return begin; } set { begin = value; } }
                }
            }
        }
    }
}
