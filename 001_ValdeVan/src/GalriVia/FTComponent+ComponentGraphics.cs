/*
 * Holds the text part of component graphics: the lines, font, colour, alignment and frame style. A
 * single text_type value switches the box between plain text and several table or list kinds, and
 * the boolean flags read and write that value. The constructors take the font either from a
 * category read from FTOptions or from explicit values, and then create the settings object that
 * matches the type. Clone makes either a shallow copy or one with its own arrays, settings and
 * caches. _f369e_ measures the lines with GDI+ under a shared lock and returns the box rectangle
 * around an anchor point, and Draw forwards to a fuller overload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using GalriVia.Options;

namespace GalriVia
{
    public partial class FTComponent
    {
        public partial class ComponentGraphics
        {
            public partial class FTTextBox
            {
                /// <summary>
                /// Each type flag reads true only while text_type holds its own value. Setting it
                /// false resets text_type to Normal even when some other type is active. For
                /// example, clearing _f3692_ on a CableMap box turns that box into Normal text.
                /// Setting it true replaces whatever type was there.
                /// </summary>
                public bool _f3692_
                {
                    get
                    {
                        return this.text_type == TextType._e194_;
                    }
                    set
                    {
                        if (value)
                            this.text_type = TextType._e194_;
                        else
                            this.text_type = TextType.Normal;
                    }
                }
                
                /// <summary>
                /// Same pattern as the flag above. Because every flag writes the single text_type
                /// field, turning this one on turns all the others off.
                /// </summary>
                public bool _f3693_
                {
                    get
                    {
                        return this.text_type == TextType.CableMap;
                    }
                    set
                    {
                        if (value)
                            this.text_type = TextType.CableMap;
                        else
                            this.text_type = TextType.Normal;
                    }
                }
                
                public bool _f3694_
                {
                    get
                    {
                        return this.text_type == TextType.CableList;
                    }
                    set
                    {
                        if (value)
                            this.text_type = TextType.CableList;
                        else
                            this.text_type = TextType.Normal;
                    }
                }
                
                public bool _f3695_
                {
                    get
                    {
                        return this.text_type == TextType._e193_;
                    }
                    set
                    {
                        if (value)
                            this.text_type = TextType._e193_;
                        else
                            this.text_type = TextType.Normal;
                    }
                }
                
                public bool _f3696_
                {
                    get
                    {
                        return this.text_type == TextType._e192_;
                    }
                    set
                    {
                        if (value)
                            this.text_type = TextType._e192_;
                        else
                            this.text_type = TextType.Normal;
                    }
                }
                
                /// <summary>
                /// Setting this true only changes text_type. Unlike the constructor, it does not
                /// create the SwitchingElementsTable settings object.
                /// </summary>
                public bool _f35ce_
                {
                    get
                    {
                        return this.text_type == TextType.SwitchingElementsTable;
                    }
                    set
                    {
                        if (value)
                            this.text_type = TextType.SwitchingElementsTable;
                        else
                            this.text_type = TextType.Normal;
                    }
                }

                /// <summary>
                /// テキストの背景に長方形の枠を付けて表示します。
                /// </summary>
                public bool _f3697_
                {
                    // The frame flags have no setters and all compare the one _f2dd3_ value, so at
                    // most one of them is true at a time. To change the frame, assign _f2dd3_.
                    get
                    {
                        return this._f2dd3_ == TextFrameStyle.Rect;
                    }
                }

                /// <summary>
                /// テキストの背景に楕円の枠を付けて表示します。
                /// </summary>
                public bool _f3698_
                {
                    get
                    {
                        return this._f2dd3_ == TextFrameStyle.Ellipse;
                    }
                }

                /// <summary>
                /// Read-only like the other frame flags, and true only for the _e195_ style.
                /// </summary>
                public bool _f3699_
                {
                    get
                    {
                        return this._f2dd3_ == TextFrameStyle._e195_;
                    }
                }

                /// <summary>
                /// テキストの背景にスタジアム型の枠を付けて表示します。
                /// </summary>
                public bool _f369a_
                {
                    get
                    {
                        return this._f2dd3_ == TextFrameStyle.StadiumShape;
                    }
                }

                /// <summary>
                /// テキストの背景の枠のスタイルを取得または設定します。
                /// </summary>
                public TextFrameStyle _f2dd3_
                {
                    get;
                    set;
                }

                /// <summary>
                /// 異常、故障を意味するステータス設定フラグを取得または設定します。
                /// </summary>
                public bool _f369b_
                {
                    get;
                    set;
                }
                
                /// <summary>
                /// Converts the adjustment code with _f3635_ and stores only the horizontal
                /// alignment. Vertical alignment keeps its current value.
                /// </summary>
                public void _f369d_(ADJUSTMENTTYPE adj)
                {
                    this._f2ff8_ = _f3635_(adj);
                }

                /// <summary>
                /// Created only if SharedResources.use_image_cache is set when the box is built,
                /// otherwise null. A deep Clone builds a new instance so the copy does not share
                /// this one.
                /// </summary>
                private DrawingCache _fea4_ = SharedResources.use_image_cache ? new DrawingCache() : null;
                public bool _f3677_ = true;
                /// <summary>
                /// Defaults used by the parameterless constructor. The other constructors overwrite
                /// all of them.
                /// </summary>
                public string font_name = SharedResources.default_font;
                /// <summary>
                /// The sign carries meaning. _f369e_ uses the absolute value as the font size, and
                /// a negative height mirrors the horizontal and vertical alignment when the anchor
                /// is placed.
                /// </summary>
                public double height = 12.0;
                public Color color = Color.Black;
                public Color _f2e82_ = Color.Transparent;
                
                /// <summary>
                /// Left/Top by default. The ADJUSTMENTTYPE constructor sets these through
                /// _f3635_/_f3636_, and the TextAlignHor constructor then replaces them directly.
                /// </summary>
                public TextAlignHor _f2ff8_ = TextAlignHor.Left;
                public TextAlignVer _f2ff7_ = TextAlignVer.Top;

                /// <summary>
                /// Leaves TextLines null, so _f369e_ returns an empty rectangle until lines are
                /// assigned.
                /// </summary>
                public FTTextBox()
                {
                }

                /// <summary>
                /// 文字列
                /// </summary>
                /// <param name="lines">文字列の配列を指定します。</param>
                /// <param name="font">フォントの種類を指定します。</param>
                /// <param name="rot">回転</param>
                /// <param name="col">文字色</param>
                /// <param name="hadj">水平方向の整列方法</param>
                /// <param name="vadj">垂直方向の整列方法</param>
                public FTTextBox(string[] lines, TextFontCategory font, double rot, Color col, TextAlignHor hadj, TextAlignVer vadj, TextType type) : this(lines, GalriVia.Options.FTOptions.DefaultTextFont.Value, GalriVia.Options.FTOptions.DefaultTextFontSize.Value, (FontStyle)GalriVia.Options.FTOptions.DefaultTextFontStyle.Value, rot, col, hadj, vadj, type)
                {
                    // The chained constructor has already applied the default text font, size and
                    // style. Each case here replaces all three with that category's option values.
                    // A category with no case keeps the defaults, and _e19a_ reassigns the same
                    // defaults.
                    switch (font)
                    {
                        case TextFontCategory._e197_:
                            this.font_name = GalriVia.Options.FTOptions.ConnectorIDFont.Value;
                            this.height = GalriVia.Options.FTOptions.ConnectorIDFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.ConnectorIDFontStyle.Value;
                            break;
                        case TextFontCategory._e196_:
                            this.font_name = GalriVia.Options.FTOptions.LineIDFont.Value;
                            this.height = GalriVia.Options.FTOptions.LineIDFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.LineIDFontStyle.Value;
                            break;
                        case TextFontCategory._f661_:
                            this.font_name = GalriVia.Options.FTOptions.ComponentIDFont.Value;
                            this.height = GalriVia.Options.FTOptions.ComponentIDFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.ComponentIDFontStyle.Value;
                            break;
                        case TextFontCategory._e198_:
                            this.font_name = GalriVia.Options.FTOptions.TerminalIDFont.Value;
                            this.height = GalriVia.Options.FTOptions.TerminalIDFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.TerminalIDFontStyle.Value;
                            break;
                        case TextFontCategory._e199_:
                            this.font_name = GalriVia.Options.FTOptions.AutoInsertFont.Value;
                            this.height = GalriVia.Options.FTOptions.AutoInsertFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.AutoInsertFontStyle.Value;
                            break;
                        case TextFontCategory._e19a_:
                            this.font_name = GalriVia.Options.FTOptions.DefaultTextFont.Value;
                            this.height = GalriVia.Options.FTOptions.DefaultTextFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.DefaultTextFontStyle.Value;
                            break;
                        case TextFontCategory._e19b_:
                            this.font_name = GalriVia.Options.FTOptions.CrossReferenceFont.Value;
                            this.height = GalriVia.Options.FTOptions.CrossReferenceFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.CrossReferenceFontStyle.Value;
                            break;
                        case TextFontCategory.Dimension:
                            this.font_name = GalriVia.Options.FTOptions.DimensionFont.Value;
                            this.height = GalriVia.Options.FTOptions.DimensionFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.DimensionFontStyle.Value;
                            break;
                        case TextFontCategory._e16b_:
                            this.font_name = GalriVia.Options.FTOptions.CableIDFont.Value;
                            this.height = GalriVia.Options.FTOptions.CableIDFontSize.Value;
                            this._f242_ = (FontStyle)GalriVia.Options.FTOptions.CableIDFontStyle.Value;
                            break;
                    }
                }

                /// <summary>
                /// Chains with ADJ_NONE for both alignments so the base constructor runs its
                /// conversions. The given TextAlignHor/TextAlignVer values are then written over
                /// the results.
                /// </summary>
                public FTTextBox(string[] lines, string fontName, double h, FontStyle style, double rot, Color col, TextAlignHor hadj, TextAlignVer vadj, TextType type) : this(lines, fontName, h, style, rot, col, ADJUSTMENTTYPE.ADJ_NONE, ADJUSTMENTTYPE.ADJ_NONE, type)
                {
                    this._f2ff8_ = hadj;
                    this._f2ff7_ = vadj;
                    // The base constructor creates only PartsListSettings (for _ec8_). These three
                    // settings objects are created here, so a box made through the ADJUSTMENTTYPE
                    // constructor with one of these types leaves them null.
                    if (type == TextType.TerminalAssignmentDiagram)
                        this.TerminalAssignmentDiagram = new FTCircuit.TerminalDiagramSettings();
                    else if (type == TextType.CableMap)
                        this.CableMap = new FTCircuit.CableMapSettings();
                    else if (type == TextType.SwitchingElementsTable)
                        this.SwitchingElementsTable = new FTCircuit.SwitchingTableSettings();
                }
                public FTTextBox(string[] lines, string fontName, double h, FontStyle style, double rot, Color col, ADJUSTMENTTYPE hadj, ADJUSTMENTTYPE vadj, TextType type)
                {
                    // For any type other than Normal, LinkNames gets its own array holding the same
                    // strings. Replacing an entry in one array does not change the other. A null
                    // or empty input is shared as is, not copied.
                    this.TextLines = lines;
                    // Normal text never gets LinkNames, so the field keeps its default there.
                    if (type != TextType.Normal)
                    {
                        if (this.TextLines != null && this.TextLines.Length != 0)
                        {
                            this.LinkNames = new string[this.TextLines.Length];
                            for (var i = 0; i < this.TextLines.Length; i++)
                            {
                                this.LinkNames[i] = this.TextLines[i]; 
                            }
                        }
                        else
                            this.LinkNames = this.TextLines;
                    }
                    
                    this.font_name = fontName;
                    this.height = h;
                    this._f242_ = style;
                    this.color = col;
                    // The ADJUSTMENTTYPE codes are turned into alignment enums by _f3635_ and
                    // _f3636_, which are shared with _f369d_.
                    this._f2ff8_ = _f3635_(hadj);
                    this._f2ff7_ = _f3636_(vadj);
                    // Set after the LinkNames step. That step depends only on the type parameter,
                    // so this order does not affect it.
                    this.text_type = type;
                    if (type == TextType._ec8_)
                        this.PartsListSettings = new FTCircuit.PartsListConfiguration();
                }

                public FTTextBox Clone(bool copy_text_strings)
                {
                    // MemberwiseClone gives a shallow copy. When copy_text_strings is false, the
                    // copy shares every array, settings object, renderer and cache with the
                    // source, and changing an array entry in one shows in the other.
                    var textbox = (FTTextBox)this.MemberwiseClone();
                    if (copy_text_strings)
                    {
                        // The renderer is dropped instead of shared, so the copy builds its own
                        // when needed.
                        textbox.rich_text_renderer = null;
                        textbox.font_name = this.font_name;
                        // Arrays are copied entry by entry. The strings themselves are immutable,
                        // so sharing them is harmless, while replacing an entry in the copy no
                        // longer affects the source.
                        if (this.TextLines != null)
                        {
                            textbox.TextLines = new string[this.TextLines.Length];
                            for (var a = 0; a < this.TextLines.Length; a++)
                                textbox.TextLines[a] = this.TextLines[a];
                        }
                        if (this.LinkNames != null)
                        {
                            textbox.LinkNames = new string[this.LinkNames.Length];
                            for (var b = 0; b < this.LinkNames.Length; b++)
                                textbox.LinkNames[b] = this.LinkNames[b];
                            // The two long arrays are copied only when LinkNames is non-null.
                            // Otherwise the copy keeps sharing the source's arrays. Null rows in
                            // the jagged array stay null in the copy.
                            if (this.LinkIds != null)
                            {
                                textbox.LinkIds = new long[this.LinkIds.Length];
                                for (var c = 0; c < this.LinkIds.Length; c++)
                                    textbox.LinkIds[c] = this.LinkIds[c];
                            }
                            if (this.LinkIdLists != null)
                            {
                                textbox.LinkIdLists = new long[this.LinkIdLists.Length][];
                                for (var d = 0; d < this.LinkIdLists.Length; d++)
                                {
                                    if (this.LinkIdLists[d] != null)
                                    {
                                        textbox.LinkIdLists[d] = new long[this.LinkIdLists[d].Length];
                                        for (int e = 0; e < this.LinkIdLists[d].Length; e++)
                                            textbox.LinkIdLists[d][e] = this.LinkIdLists[d][e];
                                    }
                                }
                            }
                        }
                        // _f367e_ is copied whether or not LinkNames is null, unlike the two long
                        // arrays above.
                        if (this._f367e_ != null)
                        {
                            textbox._f367e_ = new string[this._f367e_.Length];
                            for (var a = 0; a < this._f367e_.Length; a++)
                                textbox._f367e_[a] = this._f367e_[a];
                        }
                        // Each settings object is cloned through its own Clone, and only when
                        // present. A null setting stays null in the copy.
                        if (this.PartsListSettings != null)
                            textbox.PartsListSettings = this.PartsListSettings.Clone();
                        if (this.TerminalAssignmentDiagram != null)
                            textbox.TerminalAssignmentDiagram = this.TerminalAssignmentDiagram.Clone();
                        if (this.CableMap != null)
                            textbox.CableMap = this.CableMap.Clone();
                        if (this.CableList != null)
                            textbox.CableList = this.CableList.Clone();
                        if (this.ConnectionList != null)
                            textbox.ConnectionList = this.ConnectionList.Clone();
                        if (this.SwitchingElementsTable != null)
                            textbox.SwitchingElementsTable = this.SwitchingElementsTable.Clone();
                        if (this.FlexList != null)
                            textbox.FlexList = this.FlexList.Clone();
                        if (this.TableLink != null)
                            textbox.TableLink = this.TableLink.Clone();
                        // Both caches are replaced by fresh ones, so the copy never draws from
                        // cached results built for the source box.
                        textbox._fea4_ = SharedResources.use_image_cache ? new DrawingCache() : null;
                        textbox.drawCache = new TextDrawCache();
                    }
                    return textbox;
                }

                /// <summary>
                /// この文字列を描画した際のサイズを矩形で返却します。
                /// </summary>
                public RectangleD _f369e_(PointD point)
                {
                    // With no lines there is nothing to measure, and an empty rectangle is
                    // returned without taking the lock.
                    if (this.TextLines == null)
                        return new RectangleD();
                    // The shared measuring bitmap and reference device are static, so every
                    // measurement is serialised on this lock.
                    lock (ComponentGraphics.LayerInfo.LayerPrimitive.syncRoot)
                    {
                        try
                        {
                            // Created lazily, and only when there is no reference device. It is
                            // then kept for all later measurements.
                            if (SharedResources.reference_device == null && SharedResources.measure_bitmap == null)
                                SharedResources.measure_bitmap = new Bitmap(1000, 100);
                            // Measures against the reference device if one exists, so sizes match
                            // that device. Otherwise it uses the bitmap. The Graphics object is
                            // disposed after each call.
                            using (Graphics graphics = SharedResources.reference_device == null ? Graphics.FromImage(SharedResources.measure_bitmap) : SharedResources.reference_device.CreateGraphics())
                            {
                                double x = point.X;
                                double y = point.Y;
                                // The absolute height is used because a negative height only marks
                                // mirrored alignment.
                                Font font = SharedResources.GetFont(graphics, font_name, Math.Abs(this.height), this._f242_);
                                // 文字数から幅・高さを求める
                                double width = 0.0;
                                double text_height = 0.0;
                                // If no font is returned, width and height stay 0 and x, y stay at
                                // the anchor, giving a zero-size rectangle at point.
                                if (font != null)
                                {
                                    var format = new StringFormat();
                                    if (_f2ff8_ == TextAlignHor.Left)
                                        format.Alignment = StringAlignment.Near;
                                    else if (_f2ff8_ == TextAlignHor.Right)
                                        format.Alignment = StringAlignment.Far;
                                    else
                                        format.Alignment = StringAlignment.Center;
                                    if (this._f2ff7_ == TextAlignVer.Top)
                                        format.LineAlignment = StringAlignment.Near;
                                    else if (this._f2ff7_ == TextAlignVer.Center)
                                        format.LineAlignment = StringAlignment.Center;
                                    else if (this._f2ff7_ == TextAlignVer.Bottom)
                                        format.LineAlignment = StringAlignment.Far;
                                    // Here TextFontCategory is checked as the table layout: each line is
                                    // one row, and tabs separate the cells.
                                    var length = this.TextLines.Length;
                                    // Table layout: width is the sum of the per-column maximum
                                    // widths, and height is the sum of the per-row maximum cell
                                    // heights, plus padding.
                                    if (this._f368f_)  // 部品表の場合
                                    {
                                        // "Wg" is used as the unit for padding. Its measured width
                                        // and height scale the per-column and per-row spacing
                                        // factors below.
                                        var str_size = graphics.MeasureString("Wg", font);
                                        int columns = 0;
                                        var lines = new List<string[]>(length);
                                        for (var i = 0; i < length; i++)
                                        {
                                            // Rows may have different cell counts. columns ends up
                                            // as the largest count, so shorter rows simply leave
                                            // the later column widths untouched.
                                            var cols = this.TextLines[i].Split(new char[] { '\t' });
                                            lines.Add(cols);
                                            if (cols.Length > columns)
                                                columns = cols.Length;
                                        }
                                        var cols_width = new float[columns];
                                        for (var i = 0; i < length; i++)
                                        {
                                            double col_height = 0;
                                            var line = lines[i];
                                            for (var j = 0; j < line.Length; j++)
                                            {
                                                var s = line[j];
                                                // An empty cell is measured as one space so it still
                                                // gives the row a height.
                                                if (s.Length < 1)
                                                    s = " ";
                                                var size2 = graphics.MeasureString(s, font);
                                                if (size2.Width > cols_width[j])
                                                    cols_width[j] = size2.Width;
                                                if (size2.Height > col_height)
                                                    col_height = size2.Height;
                                            }
                                            text_height += col_height;
                                        }
                                        try
                                        {
                                            var text_box_setting = this.PartsListSettings;

                                            // Fixed widths apply only when the flag is set and
                                            // column_sizes has exactly as many entries as the
                                            // widest row. Any exception in this block is
                                            // swallowed, and the measured widths are kept.
                                            if (text_box_setting._f2eab_)
                                            {
                                                var parts_list_col_width = text_box_setting.column_sizes;
                                                if (parts_list_col_width != null && parts_list_col_width.Length == columns)
                                                {
                                                    for (var j = 0; j < columns; j++)
                                                    {
                                                        // Zero or negative entries mean keep the measured
                                                        // width. For example, sizes {0, 80} with measured
                                                        // {40, 50} give {40, 80}.
                                                        if (parts_list_col_width[j] > 0)
                                                            cols_width[j] = parts_list_col_width[j];
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                        // Total width is the sum of the column widths before
                                        // padding is added.
                                        for (var j = 0; j < columns; j++)
                                            width += cols_width[j];
                                        // Each row adds _f2638_ times the "Wg" height. For
                                        // example, 3 rows with factor 0.5 and a "Wg" height of 14
                                        // add 21. This line reads PartsListSettings outside the
                                        // inner try, so an exception here falls to the outer
                                        // catch.
                                        text_height += length * this.PartsListSettings._f2638_ * str_size.Height;
                                        // Each column adds _f2639_ times the "Wg" width as
                                        // horizontal spacing.
                                        width += columns * this.PartsListSettings._f2639_ * str_size.Width;
                                    }
                                    else
                                    {
                                        // Plain text: width is the widest line and height is the
                                        // sum of all line heights.
                                        for (var i = 0; i < length; i++)
                                        {
                                            var str = this.TextLines[i];
                                            // Null or empty lines are measured as a space so blank
                                            // lines still take up a line's height.
                                            if (string.IsNullOrEmpty(str))
                                                str = " ";
                                            double size_k = 1d;
                                            SizeF size;
                                            // Lines with "_{" or "^{" go through TextMeasure only
                                            // when SharedResources._f3354_ is on. Otherwise GDI+
                                            // measures the raw string, markers included.
                                            if (SharedResources._f3354_ && (str.Contains("_{") || str.Contains("^{")))
                                                size = TextMeasure.MeasureString(graphics, str, font);
                                            else
                                                size = graphics.MeasureString(str, font);
                                            double w = size.Width;
                                            double h = size.Height * size_k;
                                            if (w > (double)width)
                                                width = w;
                                            text_height += h;
                                        }
                                    }

                                    double base_x = point.X;
                                    double base_y = point.Y;

                                    // With a negative height, Left and Right swap roles, as do Top
                                    // and Bottom, so the anchor ends up on the opposite edge.
                                    int sign = height < 0d ? -1 : 1;
                                    // For example, with width 60 and anchor x 100: Left (positive
                                    // height) gives x 100, Right gives 40, Center gives 70. With a
                                    // negative height, Left gives 40.
                                    if (height >= 0d && (this._f2ff8_ == TextAlignHor.Left) || sign < 0 && (this._f2ff8_ == TextAlignHor.Right))
                                        x = base_x; // テキストの左端を座標の x に合わせる
                                    else if (height >= 0d && (this._f2ff8_ == TextAlignHor.Right) || sign < 0 && (this._f2ff8_ == TextAlignHor.Left))
                                        x = base_x - width; // テキストの右端を座標の x に合わせる
                                    else
                                        x = base_x - width / 2d; // テキストの横方向中央を座標の x に合わせる
                                    // For example, with text_height 20 and anchor y 100: Top gives
                                    // 100, Bottom gives 80, Baseline with positive height gives
                                    // 86, Baseline with negative height gives 94, and anything
                                    // else centres at 90.
                                    if (height >= 0d && (this._f2ff7_ == TextAlignVer.Top) || height < 0d && (this._f2ff7_ == TextAlignVer.Bottom))
                                        y = base_y; // テキストの上端を座標の y に合わせる
                                    else if (height >= 0d && (this._f2ff7_ == TextAlignVer.Bottom) || height < 0d && (this._f2ff7_ == TextAlignVer.Top))
                                        y = base_y - text_height; // テキストの下端を座標の y に合わせる
                                    else if (height >= 0d && this._f2ff7_ == TextAlignVer.Baseline)
                                        y = base_y - text_height * 0.7; // テキストの7割を占めるベースラインを座標の y に合わせる
                                    else if (height < 0d && this._f2ff7_ == TextAlignVer.Baseline)
                                        y = base_y - text_height * 0.3; // テキストの3割を占めるベースラインを座標の y に合わせる
                                    else
                                        y = base_y - text_height / 2d; // テキストの縦方向中央を座標の y に合わせる
                                }
                                // The rectangle starts at the aligned top-left and has the
                                // measured size. Positions depend only on the alignment fields and
                                // the sign of height.
                                return new RectangleD(x, y, width, text_height);
                            }
                        }
                        catch { }
                    }
                    // Reached only when an exception inside the lock was caught. The caller then
                    // gets an empty rectangle, the same as for null lines.
                    return new RectangleD();
                }

                /// <summary>
                /// この文字列を描画する
                /// </summary>
                public void Draw(Graphics g, PointD ori_point, SizeD box_size, double ox, double oy, double rotation, double zoom, PointF point_offset, Color alt_color, bool draw_flag)
                {
                    // Uses SharedResources.default_line_width as the line width. Every other
                    // argument is passed through unchanged.
                    this.Draw(g, ori_point, box_size, ox, oy, rotation, zoom, point_offset, alt_color, SharedResources.default_line_width, draw_flag);
                }
            }
        }
    }
}
