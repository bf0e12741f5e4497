/*
 * Builds a tree of graphical objects, each placed relative to its parent, that draw themselves,
 * export themselves as XML and react to mouse and key events. Every object keeps its geometry, an
 * attribute bit set and a list of drawing primitives, and passes draw, export and event calls down
 * to its sub objects, adding its own x and y to the offset on the way. A nested SharedResources
 * cache hands out pens, brushes, fonts, string formats and text measurements to the primitives.
 * Static fields hold the drag state, the id counter and the copy map, so only one drag or copy
 * runs at a time. Loading from tokens registers each object by file id, and UpdateGObjectElements
 * must run afterwards to swap the id-only sub objects for the loaded ones.
 */
using GalriVia;
using static GalriVia.FTComponent.ComponentGraphics;
using FunctionDiagramGUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace FT_FunctionDiagram
{
    #region GraphicObject

    /// <summary>
    /// Base for all Graphical Objects
    /// </summary>
    public partial class GraphicObject
    {

        #region Fields, Constructors and Destructors

        // Shared Resources
        private static SharedResources SHARED_RESOURCES_ = null;

        // attributes
        public static int MARKED = 0x01;
        /// <summary>
        /// Attribute bits stored in the attributes field; _f5834_ tests them and _f5835_ sets or
        /// clears them, so each value must stay a distinct power of two to be tested on its own.
        /// </summary>
        public static int NO_INTERACTION = 0x02;
        public static int SELECTABLE = 0x04;
        public static int MOVEABLE = 0x08;
        public static int ADDING_DETAILS = 0x0010;
        public static int DIALOG_OPEN = 0x0020;
        public static int MOVING = 0x0040;
        public static int CREATING = 0x0080;
        public static int MOUSE_INSIDE = 0x0100;
        public static int SELECTED = 0x0200;
        public static int RESIZEABLE = 0x0400;

        /// <summary>
        /// Line type bits; the dash style code in this class reads the LINE_STYLE_ constants
        /// instead.
        /// </summary>
        public static int VLINE_TYPE_STDLINE = 0x01;
        public static int VLINE_TYPE_DASH = 0x02;
        public static int VLINE_TYPE_DOT = 0x04;
        public static int VLINE_TYPE_DASHDOT = 0x08;

        /// <summary>
        /// Alignment bits passed as the alignment argument of GetStringFormat and the Text
        /// primitive; only A_LEFT, A_CENTER and A_RIGHT change the resulting StringFormat.
        /// </summary>
        public static int J_LEFT = 0x10;
        public static int J_RIGHT = 0x20;
        public static int A_LEFT = 0x40;
        public static int A_RIGHT = 0x80;
        public static int A_CENTER = 0x100;
        public const int _f57ed_ = 0x200;
        /// <summary>
        /// Line style bits kept in the attributes; GetDashStyle and StringToLineStyle test them in
        /// the order DASH, DOT, DASHDOT and SetLineStyle leaves at most one of them set.
        /// </summary>
        public const int LINE_STYLE_DASH = 0x0400; // line style DASH
        public const int LINE_STYLE_DOT = 0x0800; // line style DOT
        public const int LINE_STYLE_DASHDOT = 0x1000; // line style DASHDOT

        public static int ABOVE = 0x2000;
        /// <summary>
        /// FOREGROUND is twice ABOVE, 0x4000; Draw and WritePrimitives use it to put an object's
        /// own primitives into the foreground pass instead of the background pass.
        /// </summary>
        public static int FOREGROUND = ABOVE * 2;

        // Resize States

        protected static double _f57fb_ = 0;
        protected static double _f57fc_ = 0;
        protected static GraphicObject _f57fd_ = null;
        protected static double _f57fe_ = 0;
        protected static double _f57ff_ = 0;


        // in out ring
        public const int BORDER_TOP = 1;
        /// <summary>
        /// Zone codes returned by _f5815_ for a point in local coordinates; the edge at y = 0 is
        /// called BOTTOM and the edge at y = height is called TOP.
        /// </summary>
        public const int BORDER_TOP_LEFT = 2;
        public const int BORDER_TOP_RIGHT = 3;
        public const int BORDER_LEFT = 4;
        public const int BORDER_RIGHT = 5;
        public const int BORDER_BOTTOM = 6;
        public const int BORDER_BOTTOM_LEFT = 7;
        public const int BORDER_BOTTOM_RIGHT = 8;

        /// <summary>
        /// INSIDE means the point is in the box but not within the 2-unit border band; OUTSIDE
        /// covers everything else, including points beyond the box.
        /// </summary>
        public const int INSIDE = 9;
        public const int OUTSIDE = 10;

        public const int ID_COUNTER_START = 0;

        // primitive elementary drawing
        public enum PrimitiveKind
        {
            PRIMITIVE_LINE,
            PRIMITIVE_ELLIPSE,
            PRIMITIVE_TEXT,
            PRIMITIVE_RECTANGLE,
            PRIMITIVE_TRIANGLE
        };

        #region SharedResources

        public partial class SharedResources
        {
            /// <summary>
            /// Cache of measured text widths keyed by font and text, filled by _f586b_ and cleared
            /// when it grows past 1000 entries.
            /// </summary>
            private System.Collections.Generic.Dictionary<SharedResources.TextWidthKey, double>
                textWidths = new System.Collections.Generic.Dictionary<SharedResources.TextWidthKey, double>();

            /// <summary>
            /// The last* fields form a one-entry shortcut in front of each dictionary: a request
            /// equal to the previous one returns the stored object without hashing a key.
            /// </summary>
            private Pen lastPen;
            private SolidBrush lastBrush;
            private System.Drawing.Font lastFont;
            private string lastFontString;
            private StringFormat lastStringFormat;
            /// <summary>
            /// One converter is used both to turn a Font into its invariant string and to build a
            /// Font back from such a string.
            /// </summary>
            private System.Drawing.FontConverter fontConverter = new System.Drawing.FontConverter();

            /// <summary>
            /// Pens keyed by color, width and dash style; the pens themselves come from
            /// GalriVia.SharedResources.GetPen.
            /// </summary>
            private System.Collections.Generic.Dictionary<SharedResources.PenCacheKey, Pen> pens =
                new System.Collections.Generic.Dictionary<SharedResources.PenCacheKey, Pen>();

            /// <summary>
            /// Brushes keyed by Color; Color equality also compares the name and known-color state,
            /// so a named color and the same ARGB built with FromArgb get separate brushes.
            /// </summary>
            private System.Collections.Generic.Dictionary<System.Drawing.Color, SolidBrush> brushes =
                new System.Collections.Generic.Dictionary<System.Drawing.Color, SolidBrush>();

            /// <summary>
            /// Fonts keyed by strings of two forms: the invariant converter string and the
            /// family|hundredths|style string built by GetFont(family, emSize, style).
            /// </summary>
            private System.Collections.Generic.Dictionary<string, System.Drawing.Font>
                fonts = new System.Collections.Generic.Dictionary<string, System.Drawing.Font>();

            private System.Collections.Generic.Dictionary<SharedResources.StringFormatKey, StringFormat> stringFormats =
                new System.Collections.Generic.Dictionary<SharedResources.StringFormatKey, StringFormat>();

            /// <summary>
            /// NoWrap format used only for measuring, so a sample string is measured as a single
            /// line.
            /// </summary>
            private System.Drawing.StringFormat standardStringFormat =
                new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap);

            /// <summary>
            /// Measured line heights per Font, filled by _f5723_; unlike textWidths this cache is
            /// never cleared.
            /// </summary>
            private System.Collections.Generic.Dictionary<Font, double>
                fontHeights = new System.Collections.Generic.Dictionary<System.Drawing.Font, double>();

            /// <summary>
            /// A width of NaN never compares equal to any width, so the first GetPen call cannot
            /// take the shortcut before a real key has been stored.
            /// </summary>
            private SharedResources.PenCacheKey lastPenKey =
                new SharedResources.PenCacheKey(
                    System.Drawing.Color.Black,
                    float.NaN,
                    System.Drawing.Drawing2D.DashStyle.Solid);

            private System.Drawing.Color lastBrushColor = System.Drawing.Color.Black;

            /// <summary>
            /// Initial shortcut key for GetStringFormat; the shortcut is not taken while
            /// lastStringFormat is still null.
            /// </summary>
            private SharedResources.StringFormatKey lastStringFormatKey = new SharedResources.StringFormatKey(A_LEFT, false);

            // methods

            public SharedResources()
            {
            }

            /// <summary>
            /// Disposes the brushes, fonts and string formats this cache created; pens are not
            /// disposed here because they are obtained from GalriVia.SharedResources.GetPen.
            /// </summary>
            public void Dispose()
            {
                foreach (System.Collections.Generic.KeyValuePair<System.Drawing.Color, System.Drawing.SolidBrush> pair
                         in brushes)
                {
                    pair.Value.Dispose();
                }

                foreach (System.Collections.Generic.KeyValuePair<string, System.Drawing.Font> pair in fonts)
                {
                    pair.Value.Dispose();
                }

                foreach (System.Collections.Generic.KeyValuePair<SharedResources.StringFormatKey, StringFormat> keyValuePair in
                         stringFormats)
                {
                    keyValuePair.Value.Dispose();
                }
            }

            /// <summary>
            /// The finalizer calls the same Dispose, so an instance dropped without
            /// ResetSharedResources still releases its GDI objects when collected.
            /// </summary>
            ~SharedResources()
            {
                Dispose();
            }

            /// <summary>
            /// Returns the cached pen for the color, width and dash style, creating and storing it
            /// on the first request for that combination.
            /// </summary>
            public Pen GetPen(System.Drawing.Color color, float width, DashStyle style)
            {
                if (lastPen != null && lastPenKey.color == color && lastPenKey.width == width && lastPenKey.style == style)
                {
                    return (lastPen);
                }

                lastPenKey =
                    new SharedResources.PenCacheKey(color, width, style);
                // TryGetValue writes into lastPen directly, so on a miss lastPen is null until the
                // new pen is assigned below.
                if (!pens.TryGetValue(lastPenKey, out lastPen))
                {
                    // Maps the GDI dash style onto the GalriVia line style; any style other than
                    // Dash, DashDot or Dot, such as DashDotDot, falls back to a solid line.
                    LineStyle sty = LineStyle.STY_STDLINE;
                    if (style == DashStyle.Dash)
                    {
                        sty = LineStyle.STY_DASH;
                    }
                    else if (style == DashStyle.DashDot)
                    {
                        sty = LineStyle.STY_DASHDOT;
                    }
                    else if (style == DashStyle.Dot)
                    {
                        sty = LineStyle.STY_DOT;
                    }

                    lastPen = GalriVia.SharedResources.GetPen(color, width, sty);
                    pens[lastPenKey] = lastPen;
                }

                return (lastPen);
            }

            /// <summary>
            /// Returns one shared SolidBrush per fill color; callers must not dispose it because
            /// later draws of the same color receive the same instance.
            /// </summary>
            public SolidBrush GetBrush(System.Drawing.Color fillColor)
            {
                if (lastBrush != null && fillColor == lastBrushColor)
                {
                    return (lastBrush);
                }

                lastBrushColor = fillColor;
                if (!brushes.TryGetValue(fillColor, out lastBrush))
                {
                    lastBrush = new System.Drawing.SolidBrush(fillColor);
                    brushes[fillColor] = lastBrush;
                }

                return (lastBrush);
            }

            /// <summary>
            /// Returns the invariant string form of the font, the same form GetFont(Font) uses as
            /// its cache key.
            /// </summary>
            public string _f5866_(System.Drawing.Font font)
            {
                return (fontConverter.ConvertToInvariantString(font));
            }

            /// <summary>
            /// Normalises a Font through its invariant string so that equal fonts map to one cached
            /// instance; on conversion failure it returns a new Arial 12 font, and null only if
            /// even that cannot be created.
            /// </summary>
            public System.Drawing.Font GetFont(System.Drawing.Font font)
            {
                try
                {
                    // get the string from the font
                    string fontString = fontConverter.ConvertToInvariantString(font);

                    // check whether the last font used has the same string representation
                    if (lastFont != null && fontString == lastFontString)
                    {
                        return (lastFont);
                    }

                    // check whether the font is already in the cashe
                    lastFontString = fontString;
                    // On a miss the font is rebuilt from its string instead of keeping the
                    // caller's instance, so the cache owns the fonts it later disposes.
                    if (!fonts.TryGetValue(fontString, out lastFont))
                    {
                        lastFont = fontConverter.ConvertFromInvariantString(fontString) as System.Drawing.Font;
                        if (lastFont != null)
                        {
                            fonts[fontString] = lastFont;
                        }
                        else
                        {
                            // The fallback Arial font is created anew on each call and is not
                            // cached, so the caller owns it.
                            return (new System.Drawing.Font("Arial", 12f));
                        }
                    }

                    return (lastFont);
                }
                catch
                {
                    try
                    {
                        return (new System.Drawing.Font("Arial", 12f));
                    }
                    catch
                    {
                    }
                }

                return (null);
            }

            /// <summary>
            /// Same lookup as GetFont(Font) but keyed directly by a converter string, for example
            /// one stored earlier from _f5866_.
            /// </summary>
            public System.Drawing.Font GetFont(string fontString)
            {
                try
                {
                    // check whether the last font used has the same string representation
                    if (lastFont != null && fontString == lastFontString)
                    {
                        return (lastFont);
                    }

                    // check whether the font is already in the cashe
                    lastFontString = fontString;
                    if (!fonts.TryGetValue(fontString, out lastFont))
                    {
                        lastFont = fontConverter.ConvertFromInvariantString(fontString) as System.Drawing.Font;
                        if (lastFont != null)
                        {
                            fonts[fontString] = lastFont;
                        }
                        else
                        {
                            return (new System.Drawing.Font("Arial", 12f));
                        }
                    }

                    return (lastFont);
                }
                catch
                {
                    try
                    {
                        return (new System.Drawing.Font("Arial", 12f));
                    }
                    catch
                    {
                    }
                }

                return (null);
            }

            /// <summary>
            /// Builds or reuses a font from family, size and style after rounding the size and
            /// clamping it to at least 1.
            /// </summary>
            public System.Drawing.Font GetFont(string fontFamily, float emSize,
                System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular)
            {
                try
                {
                    // round the em size to hundredth
                    emSize = (float) (System.Math.Round(100 * emSize, MidpointRounding.AwayFromZero) / 100.0);
                    // Example: emSize 12.5 with Regular style stays 12.5 and gives the key
                    // Arial|1250|0; an emSize of 0.4 is raised to 1, so tiny zoomed fonts never
                    // reach the Font constructor with a smaller size.
                    emSize = System.Math.Max(1, (float) emSize);

                    // compose a string that represents the font
                    string fontString = string.Format("{0}|{1}|{2}", fontFamily, (long) (100 * emSize), (int) style);

                    // check whether the last font used has the same string representation
                    if (lastFont != null && fontString == lastFontString)
                    {
                        return (lastFont);
                    }

                    // check whether the font is already in the cashe
                    lastFontString = fontString;
                    if (!fonts.TryGetValue(fontString, out lastFont))
                    {
                        lastFont = new System.Drawing.Font(fontFamily, emSize, style);
                        if (lastFont != null)
                        {
                            fonts[fontString] = lastFont;
                            // The same font is also stored under its converter string, so a later
                            // GetFont(Font) or GetFont(string) for an equal font finds this
                            // instance.
                            fonts[fontConverter.ConvertToInvariantString(lastFont)] = lastFont;
                        }
                        else
                        {
                            return (new System.Drawing.Font("Arial", 12f));
                        }
                    }

                    return (lastFont);
                }
                catch
                {
                    try
                    {
                        return (new System.Drawing.Font("Arial", 12f));
                    }
                    catch
                    {
                    }
                }

                return (null);
            }

            public System.Drawing.Font _f5869_(string fontFamily, float emSize,
                System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular)
            {
                // Divides the size by 1.78 and floors it before the normal lookup; for example 20
                // becomes 11, and 1.5 becomes 0, which GetFont then raises to 1.
                emSize = (float) System.Math.Floor(emSize / 1.78);

                return (GetFont(fontFamily, emSize, style));
            }

            /// <summary>
            /// Returns a shared StringFormat for an alignment bit set and wrap mode; every caller
            /// with the same pair receives the same instance, so changing it would affect all of
            /// them.
            /// </summary>
            public StringFormat GetStringFormat(int alignment, bool multiline)
            {
                if (lastStringFormat != null && lastStringFormatKey.alignment == alignment && lastStringFormatKey.autoWrap == multiline)
                {
                    return (lastStringFormat);
                }

                lastStringFormatKey = new SharedResources.StringFormatKey(alignment, multiline);
                if (!stringFormats.TryGetValue(lastStringFormatKey, out lastStringFormat))
                {
                    lastStringFormat = new StringFormat();
                    stringFormats[lastStringFormatKey] = lastStringFormat;

                    // multiple lines possible?
                    if (!multiline)
                    {
                        // Without multiline the text is kept on one line instead of wrapping
                        // inside the layout rectangle.
                        lastStringFormat.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;
                    }

                    // set the adjustment flags
                    if ((alignment & GraphicObject.A_LEFT) != 0)
                    {
                        lastStringFormat.Alignment = StringAlignment.Near;
                    }

                    // The three alignment tests run in the order left, center, right, so when
                    // several bits are set the later one wins; with none set the StringFormat
                    // keeps its default near alignment.
                    if ((alignment & GraphicObject.A_CENTER) != 0)
                    {
                        lastStringFormat.Alignment = StringAlignment.Center;
                    }

                    if ((alignment & GraphicObject.A_RIGHT) != 0)
                    {
                        lastStringFormat.Alignment = StringAlignment.Far;
                    }

                    // Text that does not fit is cut with an ellipsis character rather than at an
                    // arbitrary glyph.
                    lastStringFormat.Trimming |= System.Drawing.StringTrimming.EllipsisCharacter;
                }

                return (lastStringFormat);
            }

            /// <summary>
            /// Returns the measured line height of the font, measuring once on a screen Graphics
            /// and caching the result per Font.
            /// </summary>
            public double _f5723_(System.Drawing.Font font)
            {
                double height;

                if (!fontHeights.TryGetValue(font, out height))
                {
                    try
                    {
                        using (
                            System.Drawing.Graphics
                                sourcedc = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
                        {
                            // measure both char sets
                            int i, j;
                            // Measuring a fixed sample string with the single-line format yields
                            // one line's height including ascenders and descenders.
                            height = sourcedc
                                .MeasureString("|§{qjyQÜ|", font,
                                    new System.Drawing.SizeF(int.MaxValue, int.MaxValue),
                                    standardStringFormat, out i, out j).Height;
                        }
                    }
                    catch
                    {
                        // Font height measurement failed
                        height = 1.78 * font.Size;
                    }

                    fontHeights[font] = height;
                }

                return (height);
            }
            
            /// <summary>
            /// Returns the single-line width of the text in the font, measured on a screen Graphics
            /// and cached by font and text.
            /// </summary>
            public double _f586b_(System.Drawing.Font font, string text)
            {
                var sf=new SharedResources.TextWidthKey(font, text);
                double width;

                if (!textWidths.TryGetValue(sf, out width))
                {
                    try
                    {
                        using (
                            System.Drawing.Graphics
                                sourcedc = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
                        {
                            // measure string
                            int chars, lines;
                            width = sourcedc
                                .MeasureString(text, font,
                                    new System.Drawing.SizeF(int.MaxValue, int.MaxValue),
                                    standardStringFormat, out chars, out lines).Width;
                        }
                    }
                    catch
                    {
                        // string width measurement failed
                        width = 1.0;
                    }

                    // The cache is emptied as a whole once it holds more than 1000 entries, so it
                    // never exceeds 1001 entries and the next requests measure again.
                    if (textWidths.Count > 1000)
                    {
                        textWidths.Clear();
                    }
                    textWidths[sf] = width;
                }

                return (width);
            }

            /// <summary>
            /// Dictionary key for pens; as a struct it compares field by field, so equal color,
            /// width and style share one pen.
            /// </summary>
            public struct PenCacheKey
            {
                public System.Drawing.Color color;
                public float width;
                public System.Drawing.Drawing2D.DashStyle style;

                public PenCacheKey(System.Drawing.Color color, float width, DashStyle style)
                {
                    this.color = color;
                    this.width = width;
                    this.style = style;
                }
            }

            /// <summary>
            /// Dictionary key for string formats, made of the alignment bits and the wrap flag.
            /// </summary>
            public struct StringFormatKey
            {
                public int alignment;
                public bool autoWrap;

                public StringFormatKey(int alignment, bool multiline)
                {
                    this.alignment = alignment;
                    this.autoWrap = multiline;
                }
            }

            /// <summary>
            /// Dictionary key for text widths; it holds the Font itself, so entries compare by the
            /// font's equality together with the text.
            /// </summary>
            public struct TextWidthKey
            {
                public Font font;
                public string text;

                public TextWidthKey(Font font, string text)
                {
                    this.font = font;
                    this.text = text;
                }
            }
        }

        #endregion //SharedResources

        /// <summary>
        /// Creates the cache on first access; after ResetSharedResources the next access builds a
        /// fresh one.
        /// </summary>
        public static SharedResources SHARED_RESOURCES
        {
            get
            {
                if (SHARED_RESOURCES_ == null)
                {
                    SHARED_RESOURCES_ = new SharedResources();
                }

                return (SHARED_RESOURCES_);
            }
        }

        /// <summary>
        /// Although an instance method, it disposes and drops the one static cache that every
        /// object and primitive uses.
        /// </summary>
        public void ResetSharedResources()
        {
            if (SHARED_RESOURCES_ != null)
            {
                SHARED_RESOURCES_.Dispose();
                SHARED_RESOURCES_ = null;
            }
        }

        /// <summary> Get a new unique id </summary>
        public static int GetNextId()
        {
            // Increments the same static counter the constructors and CopyRecursive use, so ids
            // from all three sources do not repeat within a run.
            return (++lastId);
        }

        // persistency
        private GraphicObject super;
        /// <summary>
        /// -1 marks an object without a valid id; the parameterless constructor replaces it with
        /// the next counter value.
        /// </summary>
        public int id = -1;
        public static int lastId = 0;

        // subpart management
        private System.Collections.Generic.List<GraphicObject> subs;

        /// <summary>
        /// Base of the drawing primitives; the virtual Draw and WritePrimitives do nothing here and
        /// are overridden by Line, Ellipse, Rectangle, Text and _c331_.
        /// </summary>
        public class GraphicPrimitive
        {
            public virtual void Draw(System.Drawing.Graphics dc, double offsetX, double offsetY, double zoom)
            {
            }

            /// <summary>
            /// Bit mask passed to WritePrimitives; each primitive exports itself only when its own
            /// bit is set, and All selects every kind.
            /// </summary>
            [Flags]
            public enum PrimitiveShapes

            {
                None = 0x00,
                Line = 0x01,
                Rectangle = 0x02,
                Ellipse = 0x04,
                _c331_ = 0x08,
                Text = 0x10,
                All = Line | Rectangle | Ellipse | _c331_ | Text
            }

            /// <summary>
            /// Appends XML for this primitive to node, shifting its coordinates by the accumulated
            /// offsets; text primitives also record their symbols in textSymbols.
            /// </summary>
            public virtual void WritePrimitives(
                XElement node,
                double offsetX,
                double offsetY,
                GraphicObject.GraphicPrimitive.PrimitiveShapes shapes,
                System.Collections.Generic.List<Text.TextSymbol> textSymbols

            )
            {
            }
        }


        /// <summary>
        /// Primitives are elementary drawing instructions that are interpreted and executed in the Draw method.
        /// </summary>
        private System.Collections.Generic.List<GraphicPrimitive> primitives;

        #endregion

        #region QUERY, MODIFIERS, HANDLERS etc

        /// <summary>
        /// Position of the origin in the parent's coordinate system; Draw and the event handlers
        /// add or subtract it when moving between parent and child coordinates.
        /// </summary>
        public double x;
        public double y;
        /// <summary>
        /// Extent of the local box that starts at the origin; hit testing treats 0..width and
        /// 0..height as inside.
        /// </summary>
        public double width;
        public double height;
        /// <summary>
        /// Bit set of the attribute flags defined above.
        /// </summary>
        private int attributes;
        /// <summary>
        /// Extra margin added on every side of the box by the hit test _f5814_.
        /// </summary>
        private int boundingBoxTolerance;

        // Super+subs management

        public int GetAttributes()
        {
            return (attributes);
        }

        public void SetAttributes(int attr)
        {
            attributes = attr;
        }

        // Geometry Management

        public virtual void SetX(double x)
        {
            this.x = x;
        }

        /// <summary>
        /// Virtual getter for x; every coordinate translation in this class calls it, so an
        /// override changes hit testing, event routing and absolute positions together.
        /// </summary>
        public virtual double _f45bd_()
        {
            return (x);
        }

        public virtual void SetY(double y)
        {
            this.y = y;
        }

        public virtual double _f45be_()
        {
            return (y);
        }


        // "da capo"
        public GraphicObject()
        {
            // Takes a new id from the shared counter and starts with no primitives, no parent and
            // no children.
            id = ++lastId;
            primitives = null;
            super = null;
            subs = null;
            x = y = width = height = 0.0;
            attributes = boundingBoxTolerance = 0;
        }

        public GraphicObject(int id)
        {
            // Only the id is set and the counter is not advanced; the loader creates children this
            // way from their file ids and later exchanges them in UpdateGObjectElements.
            this.id = id;
        }

        /// <summary>
        /// Deep copy of an object and its subtree with fresh ids; the copy has no parent, and any
        /// exception during copying yields null.
        /// </summary>
        public static GraphicObject CreateCopy(GraphicObject original)
        {
            try
            {
                // COPY_OF is static, so it is cleared first to hold only the original-to-copy
                // pairs of this copy run.
                COPY_OF.Clear();
                GraphicObject o2 = original.CopyRecursive();
                o2.SetSuper(null);
                // Called with null, so subs are not looked up by id; the call only walks the new
                // tree so overrides can adjust their own references.
                o2.UpdateGObjectElements(null);

                return o2;
            }
            catch
            {
            }

            return (null);
        }

        /// <summary>
        /// MemberwiseClone copies all fields shallowly, so the subs list and the parent would be
        /// shared with the original; both are replaced below and primitives are dropped so the copy
        /// builds its own.
        /// </summary>
        private GraphicObject CopyRecursive()
        {
            GraphicObject o2 = (GraphicObject) this.MemberwiseClone();
            o2.id = ++lastId;
            o2.primitives = null;

            if (subs != null)
            {
                // A new list is filled first with the original children and then each slot is
                // overwritten with its copy, so the order of children is kept.
                o2.subs = new System.Collections.Generic.List<GraphicObject>(subs);
                for (int i = 0; i < subs.Count; ++i)
                {
                    GraphicObject o1 = subs[i].CopyRecursive();
                    o2.subs[i] = o1;
                    o1.SetSuper(o2);
                }
            }

            // The entry for a parent is added after those of its children, so COPY_OF lists a
            // subtree bottom-up.
            COPY_OF[this] = o2;

            return (o2);
        }

        /// <summary>
        /// When objectOfId is given, each child that carries only a file id is replaced by the
        /// object registered under that id and linked back to this parent; a child id missing from
        /// the map throws. The walk then continues into the resolved children.
        /// </summary>
        protected virtual void UpdateGObjectElements(System.Collections.Generic.Dictionary<int, GraphicObject> objectOfId)
        {
            if (subs != null)
            {
                // resolve subs
                if (objectOfId != null)
                {
                    for (int i = 0; i < subs.Count; ++i)
                    {
                        GraphicObject o1 = subs[i];
                        GraphicObject o2;
                        if (objectOfId.TryGetValue(o1.id, out o2))
                        {
                            // The slot is overwritten before the recursion below, so the recursion
                            // walks the loaded objects and not the id-only ones.
                            subs[i] = o2;
                            o2.SetSuper(this);
                        }
                        else
                        {
                            throw (new System.Exception());
                        }
                    }
                }

                // resolve further elements
                foreach (GraphicObject o in subs)
                {
                    o.UpdateGObjectElements(objectOfId);
                }
            }
        }

        /// <summary>
        /// Clears primitives, removes this object from its parent, then deletes the whole subtree.
        /// </summary>
        public virtual void Delete_GObject()
        {
            primitives = null;

            GraphicObject s = GetSuper();
            if (s != null)
            {
                s._f581c_(this);
            }

            if (subs != null)
            {
                foreach (GraphicObject o in subs)
                {
                    // The parent link is cut before the child is deleted, so the child does not
                    // call back into this list while the foreach runs over it.
                    o.SetSuper(null);
                    o.Delete_GObject();
                }

                subs = null;
            }
        }

        // bounding box

        /// <summary>
        /// Determines whether the point given is inside the BBox of this GFX Object
        /// </summary>
        /// <param name="x_"> x-pos of the point</param>
        /// <param name="y_"> y-pos of the point</param>
        /// <returns>
        /// a boolean value which is True if BBox contains the point (x_, y_) else False.
        /// </returns>
        public bool _f5814_(double x_, double y_)
        {
            // Works in local coordinates. Example: width 10 and tolerance 2 accept x = 11.5,
            // because 11.5 - 2 = 9.5 is below 10.0001, but reject x = 12.5. The 0.0001 margin
            // keeps points exactly on an edge inside.
            if ((x_ + boundingBoxTolerance <= -0.0001)
                || (x_ - boundingBoxTolerance >= width + 0.0001)
                || (y_ + boundingBoxTolerance <= -0.0001)
                || (y_ - boundingBoxTolerance >= height + 0.0001))
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Determines if a point (x, y) is located in one of nine sub-rectangles of a BBox as shown below
        /// <para>
        /// ▯ ▯ ▯
        /// ▯ ▯ ▯
        /// ▯ ▯ ▯
        /// </ para>
        /// </summary>
        /// <param name="x">x-pos of the point</param>
        /// <param name="y">y-pos of the point</param>
        /// <returns> the number of the sub-rectangle in which the point is located</returns>
        public int _f5815_(double x, double y)
        {
            // Classifies a local point with a 2-unit band around each edge, testing corners before
            // edges. Example with width 100 and height 50: (1, 49) is BORDER_TOP_LEFT, (50, 1) is
            // BORDER_BOTTOM, (50, 25) is INSIDE and (-5, 25) is OUTSIDE.
            int retVal = GraphicObject.OUTSIDE;

            if (System.Math.Abs(x) < 2.0001)
            {
                if (System.Math.Abs(y) < 2.0001)
                {
                    retVal = GraphicObject.BORDER_BOTTOM_LEFT;
                }
                else if (System.Math.Abs(y - this.GetHeight()) < 2.0001)
                {
                    retVal = GraphicObject.BORDER_TOP_LEFT;
                }
                else if ((y > 0) && (y < this.GetHeight()))
                {
                    retVal = GraphicObject.BORDER_LEFT;
                }
            }
            else if (System.Math.Abs(x - this.GetWidth()) < 2.0001)
            {
                if (System.Math.Abs(y) < 2.0001)
                {
                    retVal = GraphicObject.BORDER_BOTTOM_RIGHT;
                }
                else if (System.Math.Abs(y - this.GetHeight()) < 2.0001)
                {
                    retVal = GraphicObject.BORDER_TOP_RIGHT;
                }
                else if ((y > 0) && (y < this.GetHeight()))
                {
                    retVal = GraphicObject.BORDER_RIGHT;
                }
            }
            else if ((System.Math.Abs(y) < 2.0001) && (x > 0) && (x < this.GetWidth()))
            {
                retVal = GraphicObject.BORDER_BOTTOM;
            }
            else if ((System.Math.Abs(y - this.GetHeight()) < 2.0001) && (x > 0) && (x < this.GetWidth()))
            {
                retVal = GraphicObject.BORDER_TOP;
            }
            else
            {
                // The local variable keeps the current tolerance so it can be restored; with
                // tolerance 0 the inside test uses the bare box.
                int boundingBoxTolerance = this.GetBoundingBoxTolerance();
                this._f5812_(0);

                if (this._f5814_(x, y))
                {
                    retVal = GraphicObject.INSIDE;
                }

                this._f5812_(boundingBoxTolerance);
            }

            return retVal;
        }

        /// <summary>
        /// Set the tolerance of the bounding box
        /// </summary>
        /// <param name="tolerance"></param>
        public void _f5812_(int tolerance)
        {
            this.boundingBoxTolerance = tolerance;
        }

        /// <summary>
        /// Get the tolerance of the BBox
        /// </summary>
        public int GetBoundingBoxTolerance()
        {
            return this.boundingBoxTolerance;
        }

        /// <summary> Set the width of the GFX Object </summary>
        public virtual void SetWidth(double z)
        {
            // Virtual setter that subclasses may override; _f5810_ below writes the field without
            // going through an override.
            width = z;
        }

        /// <summary> Set the width of the GFX Object </summary>
        public void _f5810_(double z)
        {
            width = z;
        }

        /// <summary> Return the width of the GFX Object </summary>
        public virtual double GetWidth()
        {
            return (width);
        }

        /// <summary> Set the height of the GFX Object </summary>
        public virtual void SetHeight(double z)
        {
            // Virtual setter; SetBaseHeight writes the same field without going through an
            // override.
            height = z;
        }

        /// <summary> Set the height of the GFX Object </summary>
        public void SetBaseHeight(double z)
        {
            height = z;
        }

        /// <summary> Return the height of the GFX Object </summary>
        public virtual double GetHeight()
        {
            return (height);
        }

        /// <summary> Get the Super of this GFX Object</summary>
        public GraphicObject GetSuper()
        {
            return (super);
        }

        /// <summary> Set the Super of this GFX Object </summary>
        public void SetSuper(GraphicObject s)
        {
            super = s;
        }


        /// <summary> Get Container of suboject  </summary>
        public System.Collections.Generic.List<GraphicObject> _f5818_()
        {
            // Returns the live list, or null if there are no children, so callers that change it
            // change the tree directly.
            return (subs);
        }

        /// <summary> Get the number of objects inside this element </summary>
        public int GetSubCount()
        {
            if (subs != null)
            {
                return (subs.Count);
            }

            return (0);
        }

        /// <summary> Add a subelement</summary>
        public void _f581a_(GraphicObject sub)
        {
            // The list is created lazily, so a leaf keeps subs as null.
            if (subs == null)
            {
                subs = new System.Collections.Generic.List<GraphicObject>();
            }

            sub.SetSuper(this);
            subs.Add(sub);
        }

        /// <summary> Add a subelement at the given position </summary>
        public void _f581b_(GraphicObject sub, int pos)
        {
            if (subs == null)
            {
                subs = new System.Collections.Generic.List<GraphicObject>();
            }

            sub.SetSuper(this);
            // A position at or past the end appends; a negative position makes List.Insert throw
            // ArgumentOutOfRangeException.
            if (pos < subs.Count)
            {
                subs.Insert(pos, sub);
            }
            else
            {
                subs.Add(sub);
            }
        }

        /// <summary> Remove a subelement </summary>
        public void _f581c_(GraphicObject sub)
        {
            // Removes the child from the list and clears its parent link.
            if (subs != null)
            {
                subs.Remove(sub);
                sub.SetSuper(null);
            }
        }

        /// <summary> Get the position index of a subelement </summary>
        public int GetSubIndex(GraphicObject sub)
        {
            if (subs != null)
            {
                return (subs.IndexOf(sub));
            }

            return (-1);
        }

        /// <summary> Return the first marked object of this element and its subelements </summary>
        public GraphicObject GetFirstMarked()
        {
            // Depth-first search in child order: this object first, then each subtree, returning
            // the first marked object found.
            if (this.IsMarked())
            {
                return this;
            }

            if (subs != null)
            {
                foreach (GraphicObject o in subs)
                {
                    GraphicObject o1 = o.GetFirstMarked();
                    if (o1 != null)
                    {
                        return (o1);
                    }
                }
            }

            return (null);
        }

        /// <summary> Get the object with the given index </summary>
        public GraphicObject _f581f_(int index)
        {
            // Returns null for out-of-range indices or when there are no children.
            if ((subs != null) && (index >= 0) && (index < subs.Count))
            {
                return (subs[index]);
            }

            return (null);
        }

        /// <summary> Set the given index to the sub object </summary>
        public bool ReplaceSub(GraphicObject sub, int pos)
        {
            // Returns false only when there is no child list; an out-of-range position leaves the
            // list unchanged but still returns true. The replaced child's parent link is cleared.
            if (subs == null)
            {
                return (false);
            }

            if ((pos >= 0) && (pos < subs.Count))
            {
                subs[pos].SetSuper(null);
                subs[pos] = sub;
                sub.SetSuper(this);
            }

            return (true);
        }

        /// <summary>
        /// Subclasses override this to rebuild their primitives from their state; SetMarked and
        /// Resize call it after changes.
        /// </summary>
        public virtual void UpdatePrimitives()
        {
            // nothing to do - elementary GraphicObject has no primitives
        }

        /// <summary> Get the list of primitives </summary>
        public System.Collections.Generic.List<GraphicObject.GraphicPrimitive> GetPrimitives()
        {
            // Returns the live list, which stays null until a primitive has been added.
            return (primitives);
        }

        /// <summary> Update all primitives of elementary and converging GraphicObject </summary>
        public void _f5822_()
        {
            // Rebuilds this object's primitives before those of its children, recursing through
            // the whole subtree.
            UpdatePrimitives();

            if (subs == null)
            {
                return;
            }

            foreach (GraphicObject o in subs)
            {
                o._f5822_();
            }
        }

        /// <summary> Remove all existing primitives </summary>
        public void _f37e3_()
        {
            // Empties only this object's list and keeps the list object; the children's primitives
            // are untouched.
            if (primitives != null)
            {
                primitives.Clear();
            }
        }

        /// <summary> Get the root to this GraphicObject </summary>
        public GraphicObject _f5823_()
        {
            // Follows the parent links up to the object that has no parent.
            GraphicObject o = this;

            while (o.GetSuper() != null)
            {
                o = o.GetSuper();
            }

            return (o);
        }

        /// <summary> Add the absolute position of this GraphicObject to the given position pair </summary>
        public void _f5824_(ref double x, ref double y)
        {
            // Adds the origins of this object and all its ancestors. Example: x of 5, parent x of
            // 10 and root x of 100 turn an input x of 1 into 116.
            GraphicObject o = this;

            do
            {
                x += o._f45bd_();
                y += o._f45be_();
                o = o.GetSuper();
            } while (o != null);
        }

        /// <summary>
        /// Take the absolute positions of the given postion pair and translate it to the local
        /// positions of obj2.
        /// </summary>
        public void _f5825_(ref double x, ref double y, GraphicObject obj2)
        {
            // Converts a point given in this object's local coordinates into obj2's local
            // coordinates: the result is x plus this object's absolute origin minus obj2's
            // absolute origin. A null obj2 leaves the point unchanged.
            if (obj2 == null)
            {
                return;
            }

            double x1 = x;
            double y1 = y;
            double x2 = x;
            double y2 = y;
            _f5824_(ref x1, ref y1);
            obj2._f5824_(ref x2, ref y2);

            // Example: this origin at absolute x 10, obj2 origin at 4 and x = 1 give x1 = 11, x2 =
            // 5 and a result of 1 + 11 - 5 = 7.
            x += -x2 + x1;
            y += -y2 + y1;
        }

        /// <summary> Check whether the point given (relative to the coordinate system of this  GraphicObject!)
        /// is inside any sub part of this GraphicObject</summary> 
        public GraphicObject FindSubAt(double x, double y)
        {
            // A leaf answers with itself when the point is in its box, else null.
            if (subs == null)
            {
                return (this._f5814_(x, y) ? this : null);
            }

            GraphicObject o_ = null;
            // Children are tried in list order; the first child whose box holds the point and
            // which yields a hit inside its own subtree ends the search.
            foreach (GraphicObject o in subs)
            {
                double x1 = x - o._f45bd_();
                double y1 = y - o._f45be_();
                if (o._f5814_(x1, y1))
                {
                    o_ = o.FindSubAt(x1, y1);
                    if (o_ != null)
                    {
                        break;
                    }
                }
            }

            // If no child answered, this object itself is the hit when the point lies in its own
            // box.
            if (o_ == null && this._f5814_(x, y))
            {
                o_ = this;
            }

            return (o_);
        }

        // event management

        // primitives ---------------------------------

        /// <summary> Create a Line Primitive from the given params and add it to the primitives list. </summary>
        public void AddLine(double x1, double y1, double x2, double y2, System.Drawing.Drawing2D.DashStyle style,
            Color color, float penWidth)
        {
            // Primitive coordinates are local to this object; Draw later adds the accumulated
            // offsets including x and y.
            if (primitives == null)
            {
                primitives = new System.Collections.Generic.List<GraphicPrimitive>();
            }

            primitives.Add(new Line(x1, y1, x2, y2, penWidth, style, color));
        }

        /// <summary> 
        /// Create an Ellipse Primitive from the given params add it to the primitives list.
        /// </summary>
        public void _f36e2_(double x1, double y1, double x2, double y2, System.Drawing.Drawing2D.DashStyle style,
            System.Drawing.Color lineColor,
            Color fillingColor, float penWidth)
        {
            if (primitives == null)
            {
                primitives = new System.Collections.Generic.List<GraphicPrimitive>();
            }

            primitives.Add(new Ellipse(x1, y1, x2, y2, penWidth, style, lineColor, fillingColor));
        }

        /// <summary> 
        /// Create a Text Primitive from the given params add it to the primitives list.
        /// </summary>
        public void AddText(double x1, double y1, double x2, double y2, string text, System.Drawing.Font font,
            int alignment,
            System.Drawing.Color color)

        {
            if (primitives == null)
            {
                primitives = new System.Collections.Generic.List<GraphicPrimitive>();
            }

            primitives.Add(new Text(x1, y1, x2, y2, text, font, alignment, color));
        }

        /// <summary> 
        /// Create a Rectangle Primitive from the given params add it to the primitives list.
        /// </summary>
        public void _f36e0_(double x1, double y1, double x2, double y2, System.Drawing.Drawing2D.DashStyle style,
            System.Drawing.Color lineColor, Color fillingColor, float penWidth)
        {
            if (primitives == null)
            {
                primitives = new System.Collections.Generic.List<GraphicPrimitive>();
            }

            primitives.Add(new Rectangle(x1, y1, x2, y2, penWidth, style, lineColor, fillingColor));
        }

        /// <summary> 
        /// Create a Triangle Primitive from the given params add it to the primitives list.
        /// </summary>
        public void _f5827_(double x1, double y1, double x2, double y2, double x3, double y3, DashStyle style,
            Color lineColor,
            Color fillingColor, float penWidth)
        {
            if (primitives == null)
            {
                primitives = new System.Collections.Generic.List<GraphicPrimitive>();
            }

            primitives.Add(new _c331_(x1, y1, x2, y2, x3, y3, penWidth, style, lineColor, fillingColor));
        }

        /// <summary> Event handler for mouse down </summary>
        public virtual int OnMouseDown(double x, double y)
        {
            // An object marked NO_INTERACTION swallows nothing: it returns 0 and its children are
            // not asked.
            if (this._f5834_(NO_INTERACTION))
            {
                return 0;
            }

            int done = 0;
            if (subs != null)
            {
                // Children get the event in list order with the point shifted into their
                // coordinates, and the first nonzero result ends the loop and is returned.
                foreach (GraphicObject o in subs)
                {
                    if (!o._f5834_(NO_INTERACTION))
                    {
                        double xx = x - o._f45bd_();
                        double yy = y - o._f45be_();
                        done = o.OnMouseDown(xx, yy);
                    }

                    if (done != 0)
                    {
                        break;
                    }
                }
            }

            return done;
        }

        /// <summary> Event handler for mouse up </summary>
        public virtual int OnMouseUp(double x, double y)
        {
            if (this._f5834_(NO_INTERACTION))
            {
                return 0;
            }

            int done = 0;

            // has the GraphicObject been dragged ?
            double x_ = x;
            double y_ = y;
            GraphicObject selectedObj = null;
            double dragX, dragY;
            // Reads the static drag state; this also resets the frame object when no object is
            // being dragged.
            _f5832_(out selectedObj, out dragX, out dragY);
            if (selectedObj != null)
            {
                // convert local coordinates into global ones
                _f5824_(ref x_, ref y_);

                // A release within 0.01 of the recorded drag position ends the drag state without
                // notifying children and reports the event as handled.
                if ((System.Math.Abs(x_ - dragX) < 0.01) && (System.Math.Abs(y_ - dragY) < 0.01))
                {
                    // dragged to the same position

                    // end dragging mode
                    _f5831_(null, -1, -1);

                    return 1;
                }
            }

            if (subs != null)
            {
                foreach (GraphicObject o in subs)
                {
                    if (!o._f5834_(
                            NO_INTERACTION))
                    {
                        // The local point is recomputed per child from the original x and y,
                        // because x_ and y_ may already hold absolute values from the drag check.
                        x_ = x - o._f45bd_();
                        y_ = y - o._f45be_();
                        done = o.OnMouseUp(x_, y_);
                    }

                    if (done != 0)
                    {
                        break;
                    }
                }
            }

            return done;
        }

        /// <summary>
        /// Flag values that can be combined; each corner value is the OR of its two edges, for
        /// example TopLeft is 5.
        /// </summary>
        [Flags]
        public enum Positions
        {
            Left = 1,
            Right = 2,
            Top = 4,
            Bottom = 8,
            Inside = 16,
            TopLeft = Left | Top,
            TopRight = Right | Top,
            BottomLeft = Left | Bottom,
            BottomRight = Right | Bottom,
        }
        
        /// <summary>
        /// Values start at 1 for STY_NOLINE, and the following members continue from 2.
        /// </summary>
        public enum GraphicLineStyle
        {
            STY_NOLINE = 1,
            STY_STDLINE = 2,
            STY_DASH,
            STY_DOT,
            STY_DASHDOT
        }

        /// <summary> Event handler for mouse double click </summary>
        public virtual int OnMouseDoubleClick(double x, double y)
        {
            // Without children there is nobody to pass the double click to, so it returns 0.
            if (this._f5834_(NO_INTERACTION) || subs == null)
            {
                return 0;
            }

            int done = 0;
            foreach (GraphicObject o in subs)
            {
                if (!o._f5834_(NO_INTERACTION))
                {
                    double xx = x - o._f45bd_();
                    double yy = y - o._f45be_();
                    done = o.OnMouseDoubleClick(xx, yy);
                }

                if (done != 0)
                {
                    break;
                }
            }

            return done;
        }

        /// <returns> 
        /// true if some changes happend (changed coordinates, change of position in GraphicObject list...)
        /// false if no changes happened
        /// </returns>
        public virtual int OnMouseMove(double x, double y)
        {
            // Returns the first nonzero child result or 0; children with NO_INTERACTION are
            // skipped.
            if (this._f5834_(NO_INTERACTION) || subs == null)
            {
                return 0;
            }

            int done = 0;
            double xx = x;
            double yy = y;
            foreach (GraphicObject o in subs)
            {
                if (!o._f5834_(NO_INTERACTION))
                {
                    xx = x - o._f45bd_();
                    yy = y - o._f45be_();
                    done = o.OnMouseMove(xx, yy);
                }

                if (done != 0)
                {
                    break;
                }
            }

            return done;
        }

        /// <summary> Event handler for object deletion per key press event  </summary>
        public virtual int OnDeleteKey()
        {
            if (this._f5834_(NO_INTERACTION) || subs == null)
            {
                return 0;
            }

            int done = 0;

            // Iterates over a copy because a child's delete handling can remove it from this
            // object's subs, which would break a foreach over the live list.
            List<GraphicObject> list = new List<GraphicObject>(subs);
            foreach (GraphicObject o in list)
            {
                if (!o._f5834_(NO_INTERACTION))
                {
                    done = o.OnDeleteKey();
                }

                if (done != 0)
                {
                    break;
                }
            }

            return done;
        }

        /// <summary>Event handler for key esc  </summary>
        public virtual int OnEscapeKey()
        {
            // Passes the escape key to children in order until one returns nonzero.
            if (this._f5834_(NO_INTERACTION) || subs == null)
            {
                return 0;
            }

            int done = 0;
            foreach (GraphicObject o in subs)
            {
                if (!o._f5834_(NO_INTERACTION))
                {
                    done = o.OnEscapeKey();
                }

                if (done != 0)
                {
                    break;
                }
            }

            return done;
        }

        // dragging management

        private static bool isDragging = false;
        /// <summary>
        /// Drag state is static, so a single drag, move or create operation exists at a time across
        /// all objects.
        /// </summary>
        private static bool isMoving = false;
        private static bool isCreating = false;
        private static GraphicObject draggedObject = null;
        private static double draggedX = -1;
        private static double draggedY = -1;
        private static GraphicObject frameObject = null;
        private static bool drawDragged = false;
        private static double frameOffsetX = 0;
        private static double frameOffsetY = 0;

        /// <summary> Is any GraphicObject selected to be dragged </summary>
        public static bool IsDragging()
        {
            return (isDragging);
        }

        /// <summary> Set flag: an GraphicObject is to be dragged </summary>
        public static void StartDragging()
        {
            // The dragging flag is independent of draggedObject; setting it does not record which
            // object is dragged.
            isDragging = true;
        }

        /// <summary> Reset flag: no GraphicObject is to be dragged </summary>
        public static void StopDragging()
        {
            isDragging = false;
        }

        /// <summary> Is any GraphicObject selected to be moved </summary>
        public static bool IsMoving()
        {
            return (isMoving);
        }

        /// <summary> Set flag: an GraphicObject is to be moved </summary>
        public static void StartMoving()
        {
            isMoving = true;
        }

        /// <summary> Reset flag: no GraphicObject is to be moved </summary>
        public static void StopMoving()
        {
            isMoving = false;
        }

        /// <summary> Is any GraphicObject selected to create an object inside it? (e.g. connection etc.) </summary>
        public static bool _f582e_()
        {
            return (isCreating);
        }

        /// <summary> Set flag: an object is to be created inside an GraphicObject </summary>
        public static void StartCreating()
        {
            isCreating = true;
        }

        /// <summary> Reset flag: no object is to be created inside an GraphicObject </summary>
        public static void StopCreating()
        {
            isCreating = false;
        }

        /// <summary> Prepare dragging of an GraphicObject </summary>
        public static void _f5831_(GraphicObject obj, double x, double y)
        {
            // Records the dragged object and its position and clears any frame from an earlier
            // drag; passing null ends the drag, as OnMouseUp does.
            frameObject = null;
            drawDragged = true;
            draggedObject = obj;
            draggedX = x;
            draggedY = y;
        }

        /// <summary> Get the dragged GraphicObject and the position it was dragged to </summary>
        public static void _f5832_(out GraphicObject obj, out double x, out double y)
        {
            // Besides returning the state, a null draggedObject also resets the frame object and
            // sets drawDragged back to true.
            obj = draggedObject;
            x = draggedX;
            y = draggedY;
            if (draggedObject == null)
            {
                frameObject = null;
                drawDragged = true;
            }
        }

        /// <summary> 
        ///    Prepare a dragged GraphicObject(during an OnMouseMove event)
        ///    so that the GraphicObject can be updated with DrawFrame() until the button is released
        /// </summary>    
        public static void _f5833_(double x_offset, double y_offset, GraphicObject frameObject, bool drawDragged)
        {
            // The parameters share names with the static fields, so the fields are reached through
            // the class name.
            GraphicObject.frameObject = frameObject;
            GraphicObject.drawDragged = drawDragged;
            frameOffsetX = x_offset;
            frameOffsetY = y_offset;
        }

        /// <summary> 
        ///    Finalize dragging of an GraphicObject after a mouse up event
        /// </summary>    
        public static bool _f5833_(out GraphicObject frameObject, out double x_offset, out double y_offset,
            out bool drawDragged)
        {
            // Returns true only when both a frame object and a dragged object are set; the outputs
            // are filled in either case.
            frameObject = GraphicObject.frameObject;
            x_offset = frameOffsetX;
            y_offset = frameOffsetY;
            drawDragged = GraphicObject.drawDragged;
            if ((frameObject != null) && (draggedObject != null))
            {
                return (true);
            }

            return (false);
        }

        /// <summary> Check th attributes of this GraphicObject </summary>
        public bool _f5834_(int attributePattern)
        {
            // True when any bit of the pattern is set. Example: attributes 0x0A with pattern
            // MARKED | MOVEABLE, that is 0x09, gives true through the shared 0x08 bit.
            return ((attributes & attributePattern) != 0);
        }

        /// <summary> Modify the attributes of this GraphicObject </summary>
        public void _f5835_(int attributePattern, bool value)
        {
            // Sets or clears every bit of the pattern at once.
            if (value)
            {
                attributes |= attributePattern;
            }
            else
            {
                attributes &= ~attributePattern;
            }
        }


        /// <summary> Check th attributes of this GraphicObject </summary>
        public static bool _f5834_(int attributes, int attributePattern)
        {
            // Same test on a plain attribute value, used where there is no object, such as
            // GetDashStyle.
            return ((attributes & attributePattern) != 0);
        }

        /// <summary> Modify the attributes of this GraphicObject </summary>
        public static void _f5835_(ref int attributes, int attributePattern, bool value)
        {
            if (value)
            {
                attributes |= attributePattern;
            }
            else
            {
                attributes &= ~attributePattern;
            }
        }

        /// <returns> Is the GraphicObject marked  </returns>
        public virtual bool IsMarked()
        {
            return (this._f5834_(MARKED));
        }

        /// <summary>
        /// Set the GraphicObject as clicked or unclicked
        /// </summary>
        /// <param name="flag"></param>
        public virtual void SetMarked(bool flag)
        {
            // Primitives are rebuilt only when the marked state really changes.
            if (flag != this.IsMarked())
            {
                this._f5835_(MARKED, flag);
                UpdatePrimitives();
            }
        }

        /// <summary> unmark all elements below the root of this GraphicObject </summary>
        public int _f5836_()
        {
            // Clears marks in the whole tree this object belongs to, starting at its root; returns
            // 1 if any mark was cleared.
            return (_f5823_().UnmarkSubtree());
        }

        /// <summary> unmark this element and all subsequent ones </summary>
        public int UnmarkSubtree()
        {
            // Returns 1 when this object or any object below it was marked, 0 otherwise; the whole
            // subtree is visited even after a hit.
            int ret = 0;
            if (this.IsMarked())
            {
                ret = 1;

                this.SetMarked(false);
                this.UpdatePrimitives();
            }

            if (subs != null)
            {
                foreach (GraphicObject o in subs)
                {
                    if (o.UnmarkSubtree() != 0)
                    {
                        ret = 1;
                    }
                }
            }

            return (ret);
        }


        /// <summary>
        /// Check if there is a marked GraphicObject in the line of subsequent objects
        /// </summary>
        public bool HasMarked()
        {
            // Stops at the first marked object found in depth-first order.
            bool is_ = false;
            if (this.IsMarked())
            {
                is_ = true;
            }
            else
            {
                if (subs != null)
                {
                    foreach (GraphicObject o in subs)
                    {
                        if (o.HasMarked() == true)
                        {
                            is_ = true;
                            break;
                        }
                    }
                }
            }

            return (is_);
        }


        /// <summary>
        /// Modify the size of this GraphicObject depending on the sub_rectangle
        /// which has been clicked and the coordinates
        /// </summary>
        public virtual int Resize(double clickedX, double clickedY, double droppedX, double droppedY)
        {
            // Resizes or moves according to the zone of the clicked point from _f5815_. Dropped
            // coordinates are local; several edge rules can apply to one corner click, and ret
            // keeps the value of the last rule that applied.
            int ret = 0;
            int inner = _f5815_(clickedX, clickedY);

            bool rsz_enabled = this._f5834_(RESIZEABLE);
            bool msa_enabled = this._f5834_(MOVEABLE);

            if (rsz_enabled)
            {
                // resize bottom
                if ((inner == BORDER_BOTTOM_LEFT) || (inner == BORDER_BOTTOM) || (inner == BORDER_BOTTOM_RIGHT))
                {
                    // Example: height 50, y 100 and droppedY 10 set y to 110 and height to 40; the
                    // rule applies only while more than about 3 units of height would remain.
                    if (droppedY < this.height - 3.0001)
                    {
                        this.SetY(y + droppedY);
                        this.SetHeight(height - droppedY);
                        ret = BORDER_RIGHT;
                    }
                }
            }

            if (rsz_enabled)
            {
                // resize right
                if ((inner == BORDER_BOTTOM_RIGHT) || (inner == BORDER_RIGHT) || (inner == BORDER_TOP_RIGHT))
                {
                    // The right edge simply takes the dropped x as the new width, provided it is
                    // at least 3.
                    if (droppedX > 2.9999)
                    {
                        this.SetWidth(droppedX);
                        ret = BORDER_LEFT;
                    }
                }
            }

            if (rsz_enabled)
            {
                // resize top
                if ((inner == BORDER_TOP_LEFT) || (inner == BORDER_TOP) || (inner == BORDER_TOP_RIGHT))
                {
                    if (droppedY > 2.9999)
                    {
                        this.SetHeight(droppedY);
                        ret = BORDER_TOP_RIGHT;
                    }
                }
            }

            if (rsz_enabled)
            {
                // resize left
                if ((inner == BORDER_BOTTOM_LEFT) || (inner == BORDER_LEFT) || (inner == BORDER_TOP_LEFT))
                {
                    // Left edge: the origin moves by droppedX and the width shrinks by the same
                    // amount, so the right edge stays where it was.
                    if (droppedX < this.width - 3.0001)
                    {
                        this.SetX(x + droppedX);
                        this.SetWidth(width - droppedX);
                        ret = BORDER_TOP_LEFT;
                    }
                }
            }

            if (msa_enabled)
            {
                // move
                if ((inner == GraphicObject.INSIDE) || (!rsz_enabled && (inner != GraphicObject.OUTSIDE)))
                {
                    this.SetX(x + droppedX - clickedX);
                    this.SetY(y + droppedY - clickedY);
                    ret = /* Moved  */ 1;
                }
            }

            // Any nonzero result rebuilds the primitives so the drawing matches the new geometry.
            if (ret != 0)
            {
                this.UpdatePrimitives();

                return (ret);
            }

            return (ret);
        }


        /// <returns> 
        /// 1  x, y, w and h have been modified
        /// 0  no modifications have been made
        /// </returns>
        public int _f583b_(int position, double droppedX, double droppedY,
            ref double x, ref double y, ref double w, ref double h)
        {
            // Computes the box that a drag on the given zone would produce, writing it into x, y,
            // w and h without changing the object; returns 1 when any edge rule applied.
            int ret = 0;

            x = this._f45bd_();
            y = this._f45be_();
            w = this.GetWidth();
            h = this.GetHeight();

            // resize bottom
            if ((position == BORDER_BOTTOM_LEFT) || (position == BORDER_BOTTOM) || (position == BORDER_BOTTOM_RIGHT))
            {
                // Same bottom rule as Resize, with a threshold of exactly 3 instead of 3.0001.
                if (droppedY < this.height - 3.0)
                {
                    y += droppedY;
                    h -= droppedY;
                    ret = 1;
                }
            }

            // resize right
            if ((position == BORDER_BOTTOM_RIGHT) || (position == BORDER_RIGHT) || (position == BORDER_TOP_RIGHT))
            {
                if (droppedX > 2.0)
                {
                    w = droppedX;
                    ret = 1;
                }
            }

            // resize top
            if ((position == BORDER_TOP_LEFT) || (position == BORDER_TOP) || (position == BORDER_TOP_RIGHT))
            {
                if (droppedY > 2.0)
                {
                    h = droppedY;
                    ret = 1;
                }
            }

            // resize left
            if ((position == BORDER_BOTTOM_LEFT) || (position == BORDER_LEFT) || (position == BORDER_TOP_LEFT))
            {
                if (droppedX < this.width - 3.0)
                {
                    x += droppedX;
                    w -= droppedX;
                    ret = 1;
                }
            }

            return (ret);
        }

        // aux functions

        /// <summary> Halve the distance of the value from -1 </summary>
        public static double _f583c_(double d)
        {
            // Moves d halfway towards -1. Example: 3 becomes -1 + 4 / 2 = 1, and -1 stays -1.
            return (-1 + (d + 1) / 2);
        }


        /// <summary> Compute trapezoid dimensions </summary>
        public static void _f583d_(double x1, double y1, double x2, double y2, double h, double w,
            ref double xa1,
            ref double ya1, ref double xa2, ref double ya2)
        {
            // Finds two points h back from (x2, y2) along the line and w/2 to either side of it;
            // the length is clamped to 0.1 to avoid dividing by zero. Example: (0,0) to (10,0)
            // with h 2 and w 4 gives (8, 2) and (8, -2).
            double a = System.Math.Max(0.1, Distance(x1, y1, x2, y2));
            double h1 = h / a * (x2 - x1);
            double w1 = 0.5 * w / a * (y1 - y2);
            double h2 = h / a * (y2 - y1);
            double w2 = 0.5 * w / a * (x2 - x1);
            xa1 = x2 - h1 + w1;
            ya1 = y2 - h2 + w2;
            xa2 = x2 - h1 - w1;
            ya2 = y2 - h2 - w2;
        }

        /// <summary> Detect if point is inside a triangle </summary>
        public static bool PointInTriangle(double x, double y, double x1, double y1, double x2, double y2, double x3,
            double y3)
        {
            // For each edge, intersects the edge line with the perpendicular through the point;
            // the point is accepted only if every foot of the perpendicular lies within its edge's
            // span in both x and y.
            double Px = 0;
            double Py = 0;

            IntersectLinesByDirection(x1, y1, x1 - x2, y1 - y2, x, y, y1 - y2, x2 - x1, ref Px, ref Py);
            // A positive product means the foot lies on the same side of both edge ends, that is
            // outside the edge span in that coordinate.
            if ((((x1 - Px) * (x2 - Px)) > 0) || (((y1 - Py) * (y2 - Py)) > 0))
            {
                return (false);
            }

            IntersectLinesByDirection(x2, y2, x2 - x3, y2 - y3, x, y, y2 - y3, x3 - x2, ref Px, ref Py);
            if ((((x2 - Px) * (x3 - Px)) > 0) || (((y2 - Py) * (y3 - Py)) > 0))
            {
                return (false);
            }

            IntersectLinesByDirection(x3, y3, x3 - x1, y3 - y1, x, y, y3 - y1, x1 - x3, ref Px, ref Py);
            if ((((x3 - Px) * (x1 - Px)) > 0) || (((y3 - Py) * (y1 - Py)) > 0))
            {
                return (false);
            }

            return (true);
        }

        /// <summary> Distance between two points </summary>
        public static double Distance(double x1, double y1, double x2, double y2)
        {
            // Euclidean distance; for example (0,0) and (3,4) are 5 apart.
            return (System.Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)));
        }

        /// <summary> Intersection of two lines given by two points and two direction vectors </summary>
        public static int IntersectLinesByDirection(
            double a1x, double a1y, double b1x, double b1y,
            double a2x, double a2y, double b2x, double b2y,
            ref double xi, ref double yi)
        {
            // Returns 1 and the crossing point for crossing lines, 0 for parallel separate lines
            // and -1 for collinear lines; in the last two cases xi and yi are left unchanged.
            int ret = 1;

            /*
              Inserting the sum representation of line 1 into the stroke representation of line 2
              gives a multiplication to 0. So we have to solve

              x1 + lamda*B1x = x2 + my*B2x
              y1 + lamda*B1y = y2 + my*B2y

              According to the Cramer rule lamda = Dlamda / D and my = Dmy / D.
              The determinant D is -B1x*B2y + B2x*B1y. If D = 0 we have to find
              out whether the two lines are parallel, congruent or a failure. In
              the first two cases it will be assumed that the lines don't cut. They
              may do in an infinit area, so in this cases no cutting point exists.
            */

            double D = b1y * b2x - b1x * b2y;
            // A determinant below 1e-12 counts as zero, so nearly parallel directions are handled
            // as parallel.
            if (System.Math.Abs(D) < 1e-12)
            {
                // Since the vectors B and A1 - A2 have to be linear dependent we can
                // make the given test or the nullspace of the adjoint matrix of (B, A1 - A2)
                double n1 = b2y;
                double n2 = -b2x;
                // The normal of the second direction is normalised; a zero direction vector is
                // given length 1e-12 to avoid dividing by zero.
                double dst = System.Math.Sqrt(n1 * n1 + n2 * n2);
                if (dst < 1e-12)
                {
                    dst = 1e-12;
                }

                n1 = n1 / dst;
                n2 = n2 / dst;

                double d2 = a1x - a2x;
                double d1 = a1y - a2y;

                // Form the scalar product of the normalized nullspace and the
                // vector D1 - D2 to get the minimum distance parallel nullspace
                dst = System.Math.Abs(d2 * n1 + d1 * n2);
                // The distance of the first line's point from the second line decides between
                // collinear and merely parallel.
                if (dst < 1e-12)
                {
                    ret = -1;
                }
                else
                {
                    ret = 0;
                }
            }
            else
            {
                // The value named lamda is the parameter along the second line, which is why the
                // point is built from a2x, a2y and b2. Example: point (0,0) direction (1,0) with
                // point (2,-1) direction (0,1) gives D = -1, lamda = 1 and the crossing (2, 0).
                double Dlamda = (b1x * (a2y - a1y) + b1y * (a1x - a2x));
                double lamda = Dlamda / D;
                xi = a2x + lamda * b2x;
                yi = a2y + lamda * b2y;
            }

            return (ret);
        }

        /// <summary> Intersection of two lines given by two points respectively </summary>
        public static int _f5843_(
            double x11, double y11, double x12, double y12,
            double x21, double y21, double x22, double y22,
            ref double xi, ref double yi)
        {
            // Turns the two point pairs into point-and-direction form and returns the same codes
            // as IntersectLinesByDirection.
            return (IntersectLinesByDirection(
                x11, y11, x12 - x11, y12 - y11,
                x21, y21, x22 - x21, y22 - y21,
                ref xi, ref yi));
        }

        public static string Double2String(double d)
        {
            // Formats with the invariant culture, so 1.5 is always written as 1.5 and never with a
            // comma.
            return d.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary> Read next token from string buffer </summary>
        public static string _f5844_(string[] tokens, ref int pos)
        {
            // Skips empty and whitespace tokens; pos ends just past the returned token, or at the
            // end of the array when null is returned.
            string ident;
            while (pos < tokens.Length)
            {
                ident = tokens[pos++];
                if (!string.IsNullOrWhiteSpace(ident))
                {
                    return (ident);
                }
            }

            return (null);
        }

        #region HexConverters (mapping of a hex string to a byte array and vice versa)

        /// <summary>
        /// Digits map by subtracting 48 and letters by subtracting 55, so only 0-9 and upper-case
        /// A-F pass; for example F gives 15, while a lower-case f gives 47 and throws.
        /// </summary>
        internal static int GetHexVal(char hex)
        {
            var val = (int) hex;
            int ret = val - (val < 58 ? 48 : 55);
            if (ret < 0 || ret > 15)
            {
                throw new ArgumentOutOfRangeException("hex", "The character can either be 0-9 or A-F.");
            }

            return (ret);
        }

        internal static Color ConvertLegacyColor(int legacyColor)
        {
            // Swaps the lowest and third bytes and forces full alpha. Example: 0x00332211 becomes
            // 0xFF112233, that is R 0x11, G 0x22, B 0x33.
            return (Color.FromArgb(0 | (legacyColor << 16) | (legacyColor & 0xFF00) | (legacyColor >> 16) |
                                   unchecked((int) 0xFF000000)));
        }

        /// <summary> Convert a hex string stream to a byte array </summary>
        public static byte[] _f5846_(string hex)
        {
            // Returns null for null input, an odd length or any character outside 0-9 and A-F.
            if (hex == null)
            {
                return null;
            }

            if ((hex.Length % 2) == 1)
            {
                return null;
            }

            var arr = new byte[hex.Length >> 1];

            for (var i = 0; i < hex.Length >> 1; ++i)
            {
                try
                {
                    var number = GetHexVal(hex[i << 1]);
                    var i1 = GetHexVal(hex[(i << 1) + 1]);

                    // Each pair gives high nibble then low nibble; for example 1F gives 16 + 15 =
                    // 31.
                    arr[i] = (byte) ((number << 4) + i1);
                }
                catch
                {
                    return null;
                }
            }

            return (arr);
        }

        #endregion

        /// <summary> Read an array of entries </summary>
        public static byte[] ReadByteArray(string[] tokens, ref int pos)
        {
            // Expects the tokens numOfEntries N objSize S, then a count that must equal N times S,
            // then one hex token; any other sequence returns null. An unparsable number reads as 1
            // through the default of _f550d_.
            string ident;

            // number of entries
            int numOfEntries = 0;
            ident = _f5844_(tokens, ref pos);

            if (ident == "numOfEntries")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    numOfEntries = _f550d_(ident);
                }
                else
                {
                    return (null);
                }
            }
            else
            {
                return (null);
            }

            // size of entries
            int sizeOfEntries = 0;
            ident = _f5844_(tokens, ref pos);
            if (ident == "objSize")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    sizeOfEntries = _f550d_(ident);
                }
                else
                {
                    return (null);
                }
            }
            else
            {
                return (null);
            }

            // size in hex characters
            int sizeInHex = (numOfEntries * sizeOfEntries);
            ident = _f5844_(tokens, ref pos);
            if (ident != null)
            {
                if (_f550d_(ident) != sizeInHex)
                {
                    return (null);
                }
            }
            else
            {
                return (null);
            }

            // * read hex stream
            ident = _f5844_(tokens, ref pos);
            if (ident == null)
            {
                return (null);
            }

            // The hex token itself is checked only for an even length here; _f5846_ then rejects
            // characters outside 0-9 and A-F.
            if ((ident.Length % 2) != 0)
            {
                return (null);
            }

            return (_f5846_(ident));
        }

        #region Save / Load



        #region XML file I/O

        /// <summary> Read a graphical object  </summary>
        protected void Read(XElement root)
        {
            // Missing or unparsable x and y read as 0, while width and height fall back to 1.0
            // through the default of _f5855_.
            x = _f5855_(root.Attribute("x")?.Value, 0.0);
            y = _f5855_(root.Attribute("y")?.Value, 0.0);
            width = _f5855_(root.Attribute("width")?.Value);
            height = _f5855_(root.Attribute("height")?.Value);

            // Flags are only set when the attribute says true in any letter case; a false value
            // leaves a flag already set from earlier untouched.
            string s = root.Attribute("selectable")?.Value;
            if (!string.IsNullOrWhiteSpace(s))
            {
                if (s.ToLower() == "true")
                {
                    this._f5835_(SELECTABLE, true);
                }
            }

            s = root.Attribute("moveable")?.Value;
            if (!string.IsNullOrWhiteSpace(s))
            {
                if (s.ToLower() == "true")
                {
                    this._f5835_(MOVEABLE, true);
                }
            }

            s = root.Attribute("resizeable")?.Value;
            if (!string.IsNullOrWhiteSpace(s))
            {
                if (s.ToLower() == "true")
                {
                    this._f5835_(RESIZEABLE, true);
                }
            }
        }

        /// <summary>
        /// Writes the geometry in invariant format and the three flags as True or False, which Read
        /// accepts because it compares in lower case.
        /// </summary>
        public virtual void _f5610_(XElement node)
        {
            node.Add(new XAttribute("x", Double2String(x)));
            node.Add(new XAttribute("y", Double2String(y)));
            node.Add(new XAttribute("width", Double2String(width)));
            node.Add(new XAttribute("height", Double2String(height)));
            node.Add(new XAttribute("selectable",
                this._f5834_(
                    SELECTABLE)
                    ? "True"
                    : "False"));
            node.Add(new XAttribute("moveable",
                this._f5834_(
                    MOVEABLE)
                    ? "True"
                    : "False"));
            node.Add(new XAttribute("resizeable",
                this._f5834_(
                    RESIZEABLE)
                    ? "True"
                    : "False"));
        }

        /// <summary>
        /// Reads keyword and value pairs in the fixed order id, attributes, x, y, width, height,
        /// super, subs and boundingBoxTolerance, returning false at the first mismatch; child ids
        /// follow in a subsarray only when the subs count is not 0.
        /// </summary>
        public bool _f5849_(string[] tokens, ref int pos, System.Collections.Generic.Dictionary<int, GraphicObject> objectOfId)
        {
            // * id used in the file
            int fileId = -1;

            // * _ II_   read info according to the visitor-pattern:
            // * _      read info concerning superclass first
            // * _      read proper info this class provides
            // * _      read info of possibly aggregated classes
            string ident = _f5844_(tokens, ref pos);
            if (ident == "id")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    fileId = _f550d_(ident);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

            // * register the id with the proper object
            objectOfId[fileId] = this;

            // * attributes
            ident = _f5844_(tokens, ref pos);
            if (ident == "attributes")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    attributes = _f550d_(ident);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

            // * x-position of origin
            ident = _f5844_(tokens, ref pos);
            if (ident == "x")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    // Unparsable position and size values read as 1.0, the default of _f5855_.
                    x = _f5855_(ident, 1.0);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

            // * y-position of origin
            ident = _f5844_(tokens, ref pos);
            if (ident == "y")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    y = _f5855_(ident, 1.0);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

            // * width of GraphicObject in global coordinates relative to parent(!)GraphicObject
            ident = _f5844_(tokens, ref pos);
            if (ident == "width")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    width = _f5855_(ident, 1.0);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

            // * height of GraphicObject in global coordinates relative to parent(!)GraphicObject
            ident = _f5844_(tokens, ref pos);
            if (ident == "height")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    height = _f5855_(ident, 1.0);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

            // * base GraphicObject information
            ident = _f5844_(tokens, ref pos);
            // The value after super is required but not used; the parent link comes from
            // UpdateGObjectElements.
            if ((ident != "super") || (_f5844_(tokens, ref pos) == null))
            {
                return (false);
            }

            // * subelement information -- if there is any
            ident = _f5844_(tokens, ref pos);
            if (ident == "subs")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    // A nonzero count only creates the empty list; the children themselves are
                    // read from subsarray further below.
                    if (_f550d_(ident) != 0)
                    {
                        subs = new System.Collections.Generic.List<GraphicObject>();
                    }
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }

            // * read additional bounding box tolerance
            ident = _f5844_(tokens, ref pos);
            if (ident == "boundingBoxTolerance")
            {
                ident = _f5844_(tokens, ref pos);
                if (ident != null)
                {
                    boundingBoxTolerance = _f550d_(ident);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return false;
            }

            // * explicite additionally read some of the more detailed information (if we're not at the end of the .ft file)
            if (subs != null)
            {
                // -- array of subelements
                ident = _f5844_(tokens, ref pos);
                if ((ident == null) || (ident != "subsarray"))
                {
                    // On a missing subsarray keyword the id is set to -1 before returning false.
                    this.id = /* NO_ID */ -1; // invalidate id on error
                    return false;
                }

                {
                    var data = ReadByteArray(tokens, ref pos);
                    // The payload must be a whole number of 4-byte ids.
                    if ((data == null) || ((data.Length % 4) != 0))
                    {
                        return (false);
                    }

                    for (var i = 0; i < data.Length; i += sizeof(int))
                    {
                        // Ids are decoded with BitConverter, so the byte order is that of the
                        // running machine, little-endian on common platforms.
                        var subId = BitConverter.ToInt32(data, i);
                        // Each child is an id-only object until UpdateGObjectElements swaps in the
                        // object registered under that id.
                        subs.Add(new GraphicObject(subId));
                    }
                }

            }
            return (true);
        }

        /// <summary>
        /// Virtual entry for loading; subclasses can extend it, and the base reads only the common
        /// part through _f5849_.
        /// </summary>
        public virtual bool _f5615_(string[] tokens, ref int pos, Dictionary<int, GraphicObject> objectOfId)
        {
            return (this._f5849_(tokens, ref pos, objectOfId));
        }

        #endregion //XML

        #endregion

        #region Draw

        /// <summary>
        /// Static panel reference shared by all objects, set through SetViewport.
        /// </summary>
        private static FunctionDiagramGUI.GraphicObjectPanel viewport = null;

        public static void SetViewport(FunctionDiagramGUI.GraphicObjectPanel v)
        {
            viewport = v;
        }

        public static FunctionDiagramGUI.GraphicObjectPanel GetViewport()
        {
            return viewport;
        }

        /// <summary>
        /// A single static object used as a drawing buffer; ClearObjectGroup empties only its own
        /// primitives, while IsObjectGroupEmpty also checks its children.
        /// </summary>
        private static GraphicObject objectGroup = new GraphicObject();
        public static bool _f580e_ = false;

        public static GraphicObject _f584e_()
        {
            return objectGroup;
        }

        /// <summary> Clear content of graphics buffer </summary>
        public static void ClearObjectGroup()
        {
            if (objectGroup != null)
            {
                objectGroup._f37e3_();
            }
        }

        /// <summary> Initial check whether the objects will need any redrawing </summary>
        public static bool IsObjectGroupEmpty()
        {
            return (objectGroup.IsEmpty());
        }

        /// <summary>
        /// True only when neither this object nor any descendant holds a primitive; empty or null
        /// lists count as nothing to draw.
        /// </summary>
        private bool IsEmpty()
        {
            if (primitives != null)
            {
                if (primitives.Count != 0)
                {
                    // false if anything has to be drawn
                    return false;
                }
            }

            if (subs != null)
            {
                foreach (GraphicObject o1 in subs)
                {
                    if (!o1.IsEmpty())
                    {
                        // false if anything has to be drawn
                        return false;
                    }
                }
            }

            // true if nothing has to be drawn
            return (true);
        }

        /// <summary>
        /// Compares for exact equality, so a value with any other bit set, such as LINE_STYLE_DASH
        /// combined with MARKED, maps to STY_STDLINE.
        /// </summary>
        public GraphicLineStyle ToGraphicLineStyle(int style)
        {
            if (style == GraphicObject.LINE_STYLE_DASH)
            {
                return (GraphicLineStyle.STY_DASH);
            }

            if (style == GraphicObject.LINE_STYLE_DOT)
            {
                return (GraphicLineStyle.STY_DOT);
            }

            if (style == GraphicObject.LINE_STYLE_DASHDOT)
            {
                return (GraphicLineStyle.STY_DASHDOT);
            }

            return (GraphicLineStyle.STY_STDLINE);
        }

        /// <summary>
        /// Tests bits in the order dash, dot, dash-dot, so the first set bit wins; an attribute
        /// with both the dash and dot bits gives Dash.
        /// </summary>
        public static DashStyle GetDashStyle(int attr)
        {
            if (_f5834_(attr, /* VLINE_TYPE_DASH */ GraphicObject.LINE_STYLE_DASH))
            {
                return System.Drawing.Drawing2D.DashStyle
                    .Dash;
            }

            if (_f5834_(attr, /* VLINE_TYPE_DOT */ GraphicObject.LINE_STYLE_DOT))
            {
                return System.Drawing.Drawing2D.DashStyle
                    .Dot;
            }

            if (_f5834_(attr, /* VLINE_TYPE_DASHDOT */ GraphicObject.LINE_STYLE_DASHDOT))
            {
                return System.Drawing.Drawing2D.DashStyle
                    .DashDot;
            }

            return System.Drawing.Drawing2D.DashStyle.Solid;
        }

        public enum VerticalAlignment { Bottom, Center, Top }

        /// <summary>
        /// Exports the primitives of this subtree in absolute coordinates; NO_INTERACTION hides the
        /// object and its children, and unlike Draw the dragged object is exported too.
        /// </summary>
        public void WritePrimitives(XElement node, double offsetX, double offsetY, GraphicPrimitive.PrimitiveShapes shapes, DrawMode drawMode, System.Collections.Generic.List<Text.TextSymbol> textSymbols)
        {
            if (this._f5834_(NO_INTERACTION))
            {
                return;
            }

            // Offsets accumulate down the tree, so each primitive receives the sum of its object's
            // and all ancestors' origins.
            offsetX += x;
            offsetY += y;

            // The flag FOREGROUND splits objects into foreground and background passes; the first
            // mode draws both.
            if (
                (drawMode == DrawMode._f53ca_) ||
                ((drawMode == DrawMode.DrawOnlyBackground) && !this._f5834_(FOREGROUND)) ||
                ((drawMode == DrawMode.DrawOnlyForeground) && this._f5834_(FOREGROUND))
            )
            {
                if (primitives != null)
                {
                    foreach (GraphicObject.GraphicPrimitive primitive in primitives)
                    {
                        primitive.WritePrimitives(node, offsetX, offsetY, shapes, textSymbols);
                    }
                }
            }

            // Children are visited in every draw mode, so a foreground child of a background
            // parent is still written in the foreground pass.
            if (subs != null)
            {
                foreach (GraphicObject o in subs)
                {
                    o.WritePrimitives(node, offsetX, offsetY, shapes, drawMode, textSymbols);
                }
            }
        }

        /// <summary>
        /// The first member draws both foreground and background objects in one pass.
        /// </summary>
        public enum DrawMode
        {
            _f53ca_,
            DrawOnlyForeground,
            DrawOnlyBackground
        }

        /// <summary>
        /// Draw the primitives of this GraphicObject and of its subelements
        /// </summary>
        public int Draw(Graphics dc, double offsetX, double offsetY, double zoom, bool drawDragged, DrawMode drawMode)
        {
            // An object with NO_INTERACTION is not drawn, nor is anything below it.
            if (this._f5834_(NO_INTERACTION))
            {
                return 0;
            }
            
            // When drawDragged is false the dragged object and its subtree are left out, for
            // example while a frame is drawn in its place.
            if (!drawDragged && (this == draggedObject))
            {
                return 0;
            }
            
            offsetX += x;
            offsetY += y;
            
            // Only the object's own primitives are filtered by draw mode; its children decide for
            // themselves in the recursive calls.
            if (
                (drawMode == DrawMode._f53ca_) ||
                ((drawMode == DrawMode.DrawOnlyBackground) && !this._f5834_(FOREGROUND)) ||
                ((drawMode == DrawMode.DrawOnlyForeground) && this._f5834_(FOREGROUND))
            )
            {
                if (primitives != null)
                {
                    foreach (GraphicObject.GraphicPrimitive primitive in primitives)
                    {
                        primitive.Draw(dc, offsetX, offsetY, zoom);
                    }
                }
            }

            if (subs != null)
            {
                foreach (GraphicObject o in subs)
                {
                    o.Draw(dc, offsetX, offsetY, zoom, drawDragged, drawMode);
                }
            }

            // The result is 0 on every path.
            return 0;
        }

        #endregion

        #region Parsing

        /// <summary> Parse a double (comma or point as decimal separator), the failed value otherwise </summary>
        public static double _f5855_(string text, double failedValue = 1.0)
        {
            // Commas become points before parsing with the invariant culture, so 1,5 reads as 1.5;
            // a text with both separators such as 1,234.5 becomes 1.234.5 and gives the failed
            // value, as does null.
            double value;
            if (double.TryParse(text?.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                return (value);
            }

            return (failedValue);
        }

        /// <summary> Parse an integer, the failed value otherwise </summary>
        public static int _f550d_(string text, int failedValue = 1)
        {
            // Parses with the current culture; null or unparsable text gives the failed value, 1
            // by default.
            int value;
            if (int.TryParse(text, out value))
            {
                return (value);
            }

            return (failedValue);
        }

        #endregion

        #region Linestyle Methods

        /// <summary>
        /// Get the linestyle corresponding to the GraphicObject current attributes
        /// </summary>
        public System.Drawing.Drawing2D.DashStyle StringToLineStyle()
        {
            // Same bit order as GetDashStyle, applied to this object's own attributes.
            if (this._f5834_(/* VLINE_TYPE_DASH */ LINE_STYLE_DASH))
            {
                return System.Drawing.Drawing2D.DashStyle
                    .Dash;
            }

            if (this._f5834_(/* VLINE_TYPE_DOT */ LINE_STYLE_DOT))
            {
                return System.Drawing.Drawing2D.DashStyle
                    .Dot;
            }

            if (this._f5834_(/* VLINE_TYPE_DASHDOT */ LINE_STYLE_DASHDOT))
            {
                return System.Drawing.Drawing2D.DashStyle
                    .DashDot;
            }

            return System.Drawing.Drawing2D.DashStyle.Solid;
        }

        /// <summary>
        /// Set the linestyle of the GObject
        /// </summary>
        public void SetLineStyle(System.Drawing.Drawing2D.DashStyle style)
        {
            // All three style bits are cleared first so at most one remains set; styles other than
            // Dash, DashDot and Dot, such as DashDotDot, leave them all clear and read back as
            // Solid.
            this._f5835_(/* VLINE_TYPE_DASH */ LINE_STYLE_DASH, false);
            this._f5835_(/* VLINE_TYPE_DOT */ LINE_STYLE_DOT, false);
            this._f5835_(/* VLINE_TYPE_DASHDOT */ LINE_STYLE_DASHDOT, false);

            if (style == System.Drawing.Drawing2D.DashStyle.Dash)
            {
                this._f5835_(/* VLINE_TYPE_DASH */ LINE_STYLE_DASH, true);
                return;
            }

            if (style == System.Drawing.Drawing2D.DashStyle.DashDot)
            {
                this._f5835_(/* VLINE_TYPE_DASHDOT */ LINE_STYLE_DASHDOT, true);
                return;
            }

            if (style == System.Drawing.Drawing2D.DashStyle.Dot)
            {
                this._f5835_(/* VLINE_TYPE_DOT */ LINE_STYLE_DOT, true);
            }
        }

        /// <summary>
        /// Creates a DashStyle from a plaintext  
        /// </summary>        
        public static DashStyle DashStyleFromString(String str)
        {
            // Matching is case-sensitive, so dash or any unknown text gives Solid.
            if (str == "Dash")
            {
                return DashStyle.Dash;
            }

            if (str == "Dot")
            {
                return DashStyle.Dot;
            }

            if (str == "DashDot")
            {
                return DashStyle.DashDot;
            }

            if (str == "DashDotDot")
            {
                return DashStyle.DashDotDot;
            }

            return System.Drawing.Drawing2D.DashStyle.Solid;
        }

        /// <summary>
        /// Creates a string from a DashStyle 
        /// </summary>   
        public static string DashStyleToString(DashStyle style)
        {
            // Produces the names DashStyleFromString accepts, so these four styles and Solid
            // survive a round trip; other styles are written as Solid.
            if (style == DashStyle.Dash)
            {
                return "Dash";
            }

            if (style == DashStyle.Dot)
            {
                return "Dot";
            }

            if (style == DashStyle.DashDot)
            {
                return "DashDot";
            }

            if (style == DashStyle.DashDotDot)
            {
                return "DashDotDot";
            }

            return "Solid";
        }

        /// <summary>
        /// Creates a string from a DashStyle used in the .ft language
        /// </summary>   
        public static string DashStyleToFtString(DashStyle style)
        {
            // Lower-case names written into the style attribute of exported primitives.
            if (style == DashStyle.Dash)
            {
                return "dash";
            }

            if (style == DashStyle.Dot)
            {
                return "dot";
            }

            if (style == DashStyle.DashDot)
            {
                return "dashdot";
            }

            if (style == DashStyle.DashDotDot)
            {
                return "dashdotdot";
            }

            return "solid";
        }

        /// <summary>
        /// Returns the color with its alpha value replaced by the given opaqueness
        /// </summary>
        public static System.Drawing.Color _f585d_(System.Drawing.Color color, byte opaqueness)
        {
            // Keeps red, green and blue and only replaces alpha; for example opaqueness 128 on
            // opaque red gives half-transparent red.
            return Color.FromArgb(opaqueness, color.R, color.G, color.B);
        }

        #endregion
        /// <summary>
        /// Filled by CopyRecursive with an entry from each original to its copy, children before
        /// parents, and cleared at the start of each CreateCopy.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<GraphicObject, GraphicObject> COPY_OF =
            new System.Collections.Generic.Dictionary<GraphicObject, GraphicObject>();

        /// <summary>
        /// Ellipse primitive given by two corners of its bounding box in object-local coordinates.
        /// </summary>
        public class Ellipse : GraphicPrimitive
        {
            private double x1;
            private double y1;
            private double x2;
            private double y2;
            private float penWidth;
            private System.Drawing.Drawing2D.DashStyle style;
            private System.Drawing.Color lineColor;
            private Color fillingColor;

            public Ellipse(double x1, double y1, double x2, double y2, float penWidth, DashStyle style,
                System.Drawing.Color lineColor, Color fillingColor)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.penWidth = penWidth;
                this.style = style;
                this.lineColor = lineColor;
                this.fillingColor = fillingColor;
            }

            public override void Draw(System.Drawing.Graphics dc, double offsetX, double offsetY,
                double zoom)
            {
                // Screen coordinates are zoom times local plus offset; for example x1 2, offset 10
                // and zoom 1.5 give 18.
                float xx1 = (float) (zoom * (this.x1 + offsetX));
                float yy1 = (float) (zoom * (this.y1 + offsetY));
                float xx2 = (float) (zoom * (this.x2 + offsetX));
                float yy2 = (float) (zoom * (this.y2 + offsetY));

                // Color.Empty means no filling; the outline is drawn in every case with a cached
                // pen.
                if (fillingColor != Color.Empty)
                {
                    System.Drawing.SolidBrush br =
                        GraphicObject.SHARED_RESOURCES.GetBrush(
                            this.fillingColor);
                    dc.FillEllipse(br, xx1, yy1, xx2 - xx1, yy2 - yy1);
                }

                Pen pn = GraphicObject.SHARED_RESOURCES.GetPen(
                     this.lineColor, this.penWidth, this.style);
                dc.DrawEllipse(pn, xx1, yy1, xx2 - xx1, yy2 - yy1);
            }

            public override void WritePrimitives(XElement node, double offsetX, double offsetY, GraphicPrimitive.PrimitiveShapes shapes,
                List<Text.TextSymbol> textSymbols)
            {
                if ((shapes & GraphicObject.GraphicPrimitive.PrimitiveShapes.Ellipse) != GraphicObject.GraphicPrimitive.PrimitiveShapes.Ellipse)
                {
                    return;
                }
                
                // Exported as a circle whose radius is half the box width; the box height does not
                // enter the output.
                XElement ellipse=new XElement("circle");
                node.Add(ellipse);
                ellipse.Add(new XAttribute("cx", Double2String(0.5*(x1+x2)+ offsetX)));
                ellipse.Add(new XAttribute("cy", Double2String(0.5 * (y1 + y2) + offsetY)));
                ellipse.Add(new XAttribute("r", Double2String(0.5 * System.Math.Abs(x2 - x1))));
                ellipse.Add(new XAttribute("pen-width", Double2String(penWidth)));
                ellipse.Add(new XAttribute("style", DashStyleToFtString(style)));
                // Colors are written as #AARRGGBB in two-digit upper-case hex, for example opaque
                // red as #FFFF0000.
                ellipse.Add(new XAttribute("color", $"#{lineColor.A:X2}{lineColor.R:X2}{lineColor.G:X2}{lineColor.B:X2}"));
                ellipse.Add(new XAttribute("fill-color", $"#{fillingColor.A:X2}{fillingColor.R:X2}{fillingColor.G:X2}{fillingColor.B:X2}"));
            }
        }

        /// <summary>
        /// Straight line primitive between two local points, drawn with a cached pen.
        /// </summary>
        public class Line : GraphicPrimitive
        {
            private double x1;
            private double y1;
            private double x2;
            private double y2;
            private float penWidth;
            private DashStyle style;
            private System.Drawing.Color color;

            public Line(double x1, double y1, double x2, double y2, float penWidth, DashStyle style,
                System.Drawing.Color color)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.penWidth = penWidth;
                this.style = style;
                this.color = color;
            }

            public override void Draw(System.Drawing.Graphics dc, double offsetX, double offsetY,
                double zoom)
            {
                // The pen comes from the shared cache, so it must not be disposed or changed here.
                System.Drawing.Pen pn = GraphicObject.SHARED_RESOURCES.GetPen(color, this.penWidth,  
                    this.style);
                float xx1 = (float) (zoom * (this.x1 + offsetX));
                float yy1 = (float) (zoom * (this.y1 + offsetY));
                float xx2 = (float) (zoom * (this.x2 + offsetX));
                float yy2 = (float) (zoom * (this.y2 + offsetY));
                dc.DrawLine(pn, xx1, yy1, xx2, yy2);
            }

            public override void WritePrimitives(XElement node, double offsetX, double offsetY, GraphicPrimitive.PrimitiveShapes shapes,
                List<Text.TextSymbol> textSymbols)
            {
                if ((shapes & GraphicObject.GraphicPrimitive.PrimitiveShapes.Line) != GraphicObject.GraphicPrimitive.PrimitiveShapes.Line)
                {
                    return;
                }
                
                XElement line=new XElement("line");
                node.Add(line);
                // Both end points are shifted by the accumulated offsets, so the export is in
                // absolute coordinates.
                line.Add(new XAttribute("x1", Double2String(x1+offsetX)));
                line.Add(new XAttribute("y1", Double2String(y1 + offsetY)));
                line.Add(new XAttribute("x2", Double2String(x2 + offsetX)));
                line.Add(new XAttribute("y2", Double2String(y2 + offsetY)));
                line.Add(new XAttribute("pen-width", Double2String(penWidth)));
                line.Add(new XAttribute("style", DashStyleToFtString(style)));
                line.Add(new XAttribute("color", $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}"));
            }
        }

        /// <summary>
        /// Rectangle primitive given by two local corners; the fill is drawn before the outline so
        /// the outline stays visible.
        /// </summary>
        public class Rectangle : GraphicPrimitive
        {
            private double x1;
            private double y1;
            private double x2;
            private double y2;
            private float penWidth;
            private DashStyle style;
            private System.Drawing.Color lineColor;
            private Color fillingColor;

            public Rectangle(double x1, double y1, double x2, double y2, float penWidth, DashStyle style,
                System.Drawing.Color lineColor, Color fillingColor)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.penWidth = penWidth;
                this.style = style;
                this.lineColor = lineColor;
                this.fillingColor = fillingColor;
            }

            public override void Draw(System.Drawing.Graphics dc, double offsetX, double offsetY,
                double zoom)
            {
                float xx1 = (float) (zoom * (this.x1 + offsetX));
                float yy1 = (float) (zoom * (this.y1 + offsetY));
                float xx2 = (float) (zoom * (this.x2 + offsetX));
                float yy2 = (float) (zoom * (this.y2 + offsetY));

                if (fillingColor != Color.Empty)
                {
                    System.Drawing.SolidBrush br =
                        GraphicObject.SHARED_RESOURCES.GetBrush(
                            this.fillingColor);
                    // Width and height are taken as xx2 - xx1 and yy2 - yy1, so the corners are
                    // expected in top-left, bottom-right order.
                    dc.FillRectangle(br, xx1, yy1, xx2 - xx1, yy2 - yy1);
                }
                Pen pn = GraphicObject.SHARED_RESOURCES.GetPen(this.lineColor, this.penWidth, this.style);
                dc.DrawRectangle(pn, xx1, yy1, xx2 - xx1, yy2 - yy1);
            }

            public override void WritePrimitives(XElement node, double offsetX, double offsetY, GraphicPrimitive.PrimitiveShapes shapes,
                List<Text.TextSymbol> textSymbols)
            {
                if ((shapes & GraphicObject.GraphicPrimitive.PrimitiveShapes.Rectangle) != GraphicObject.GraphicPrimitive.PrimitiveShapes.Rectangle)
                {
                    return;
                }
                XElement rect = new XElement("rect");
                node.Add(rect);
                // The first corner is written as the position, with the absolute differences of
                // the corners as width and height.
                rect.Add(new XAttribute("x1", Double2String(x1 + offsetX)));
                rect.Add(new XAttribute("y1", Double2String(y1 + offsetY)));
                rect.Add(new XAttribute("width", Double2String(Math.Abs(x2-x1))));
                rect.Add(new XAttribute("height", Double2String(Math.Abs(y2 - y1))));
                rect.Add(new XAttribute("pen-width", Double2String(penWidth)));
                rect.Add(new XAttribute("style", DashStyleToFtString(style)));
                rect.Add(new XAttribute("color", $"#{lineColor.A:X2}{lineColor.R:X2}{lineColor.G:X2}{lineColor.B:X2}"));
                rect.Add(new XAttribute("fill-color", $"#{fillingColor.A:X2}{fillingColor.R:X2}{fillingColor.G:X2}{fillingColor.B:X2}"));
            }
        }

        /// <summary>
        /// Text primitive inside a local box; it keeps a GalriVia text box that is rebuilt only
        /// when the zoom changes.
        /// </summary>
        public class Text : GraphicPrimitive
        {
            private double x1;
            private double y1;
            private double x2;
            private double y2;
            private StringFormat stringFormat;
            /// <summary>
            /// The huge starting value differs from any real zoom, so the first Draw always builds
            /// the text box.
            /// </summary>
            private double lastZoom = 1e99;
            private FTTextBox lastBox;
            private string text;
            private System.Drawing.Font font;
            private int alignment;
            private System.Drawing.Color color;

            public Text(double x1, double y1, double x2, double y2, string text, System.Drawing.Font font,
                int alignment,
                System.Drawing.Color color)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                // Uses the shared multiline StringFormat for the alignment; only its Alignment is
                // read later, to choose the horizontal adjustment.
                stringFormat =
                    GraphicObject.SHARED_RESOURCES.GetStringFormat(
                        alignment,
                        /* multiline = */ true);
                // Blank text leaves the field null, and both Draw and WritePrimitives then return
                // without output.
                if (!string.IsNullOrWhiteSpace(text))
                {
                    this.text = text;
                }

                this.font = font;
                this.alignment = alignment;
                this.color = color;
            }

            public override void Draw(System.Drawing.Graphics dc, double offsetX, double offsetY,
                double zoom)
            {
                if (string.IsNullOrWhiteSpace(text))
                {
                    return;
                }

                var xx1 = (float) (zoom * (x1 + offsetX));
                var yy1 = (float) (zoom * (y1 + offsetY));
                var xx2 = (float) (zoom * (x2 + offsetX));
                var yy2 = (float) (zoom * (y2 + offsetY));

                if (Math.Abs(zoom - 1) >= 1e-10)
                {
                    GraphicObject.SHARED_RESOURCES.GetFont(font.FontFamily.ToString(), (float) (font.Size * zoom), font.Style);
                }

                // The text box is rebuilt with the font size scaled by the zoom and split into
                // lines at each newline; the vertical adjustment is always centered.
                if (Math.Abs(zoom - lastZoom) > 1e-10)
                {
                    var lines = this.text.Split('\n');
                    // Near maps to left and Far to right; any other alignment, that is Center,
                    // maps to centered.
                    GalriVia.ADJUSTMENTTYPE adjusttype = (stringFormat.Alignment == StringAlignment.Near)
                        ? GalriVia.ADJUSTMENTTYPE.ADJ_LEFT
                        : (stringFormat.Alignment == StringAlignment.Far
                            ? GalriVia.ADJUSTMENTTYPE.ADJ_RIGHT
                            : GalriVia.ADJUSTMENTTYPE.ADJ_CENTER);
                    GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType textType =
                        GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType.Normal;
                    lastBox = new GalriVia.FTComponent.ComponentGraphics.FTTextBox(
                        lines, font.Name,
                        (float) (font.Size * zoom), font.Style, 0.0, color, adjusttype, GalriVia.ADJUSTMENTTYPE.ADJ_CENTER,
                        textType);
                }

                // Drawn into the zoomed box, whose size is the difference of the scaled corners.
                lastBox.Draw(
                    dc,
                    new GalriVia.PointD(xx1, yy1),
                    new SizeD(xx2 - xx1, yy2 - yy1),
                    1.0,
                    1.0,
                    0.0,
                    1.0,
                    new System.Drawing.PointF(),
                    color,
                    false);
                lastZoom = zoom;
            }

            /// <summary>
            /// Export record of a text symbol: its generated ident and its absolute position and
            /// size as invariant strings.
            /// </summary>
            public struct TextSymbol
            {
                public string ident;
                public string x1;
                public string y1;
                public string width;
                public string height;

                public TextSymbol(string ident, string x1, string y1, string width, string height)
                {
                    this.ident = ident;
                    this.x1 = x1;
                    this.y1 = y1;
                    this.width = width;
                    this.height = height;
                }
            }

            public override void WritePrimitives(XElement node, double offsetX, double offsetY, GraphicPrimitive.PrimitiveShapes shapes,
                List<Text.TextSymbol> textSymbols)
            {
                if ((shapes & GraphicObject.GraphicPrimitive.PrimitiveShapes.Text) != GraphicObject.GraphicPrimitive.PrimitiveShapes.Text || string.IsNullOrWhiteSpace(text))
                {
                    return;
                }

                // Each export draws a fresh ident from the global id counter, so exporting
                // advances the ids later given to new objects.
                TextSymbol symbol = new TextSymbol($"sym{GraphicObject.GetNextId()}", Double2String(x1+offsetX), Double2String(y1+offsetY),
                    Double2String(System.Math.Abs(x2-x1)), Double2String(System.Math.Abs(y2-y1)));
                textSymbols.Add(symbol);
                XElement symNode=new XElement("symbol", 
                    new XAttribute("ident", symbol.ident),
                    new XAttribute("width", symbol.width),
                    new XAttribute("height", symbol.height) );
                node.Add(symNode);
                XElement layer = new XElement("symbol-layer", new XAttribute("ident", "default"));
                symNode.Add(layer);
                // The text sits at 0,0 inside its symbol; the symbol record in textSymbols carries
                // the absolute position.
                XElement textelement = new XElement("text", new XAttribute("x1", "0"), new XAttribute("y1", "0"));
                layer.Add(textelement);
                textelement.Value = this.text;
                textelement.Add(new XAttribute("font", font.Name));
                // The font size is rounded to the nearest half; for example 10.3 becomes 20.6,
                // then 21, then 10.5.
                double h = Math.Round(font.Size * 2, MidpointRounding.AwayFromZero) / 2;
                textelement.Add(new XAttribute("height", Double2String(h)));
                
                textelement.Add(new XAttribute("halign", (this.stringFormat.Alignment==StringAlignment.Near)?"left":
                    (this.stringFormat.Alignment==StringAlignment.Far?"right":"center")   ));
                textelement.Add(new XAttribute("valign", "center"));

                // Style names are joined with commas and a trailing comma is trimmed; bold and
                // italic give bold,italic, and a plain font adds no style attribute.
                String style = "";
                if (this.font.Bold) style += "bold,";
                if(this.font.Italic) style += "italic,";
                if (this.font.Strikeout) style += "strikeout,";
                if (this.font.Underline) style += "underline";
                style = style.Trim(new char[]{','});
                if (!String.IsNullOrWhiteSpace(style))
                {
                    textelement.Add(new XAttribute("style", style));
                }
                textelement.Add(new XAttribute("color", $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}"));
            }
        }

        /// <summary>
        /// Three-point primitive added by _f5827_ and exported under the _c331_ bit of
        /// PrimitiveShapes; it is filled and outlined as a closed polygon.
        /// </summary>
        public class _c331_ : GraphicPrimitive
        {
            private double x1;
            private double y1;
            private double x2;
            private double y2;
            private double x3;
            private double y3;
            private float penWidth;
            private System.Drawing.Drawing2D.DashStyle style;
            private System.Drawing.Color lineColor;
            private Color fillingColor;

            public _c331_(double x1, double y1, double x2, double y2, double x3, double y3, float penWidth,
                DashStyle style,
                System.Drawing.Color lineColor, Color fillingColor)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.x3 = x3;
                this.y3 = y3;
                this.penWidth = penWidth;
                this.style = style;
                this.lineColor = lineColor;
                this.fillingColor = fillingColor;
            }

            public override void Draw(System.Drawing.Graphics dc, double offsetX, double offsetY,
                double zoom)
            {
                float xx1 = (float) (zoom * (this.x1 + offsetX));
                float yy1 = (float) (zoom * (this.y1 + offsetY));
                float xx2 = (float) (zoom * (this.x2 + offsetX));
                float yy2 = (float) (zoom * (this.y2 + offsetY));
                float xx3 = (float) (zoom * (this.x3 + offsetX));
                float yy3 = (float) (zoom * (this.y3 + offsetY));

                // The fill uses the same three points as the outline drawn afterwards, so the
                // outline lies on top of the fill.
                if (fillingColor != Color.Empty)
                {
                    System.Drawing.SolidBrush br =
                        GraphicObject.SHARED_RESOURCES.GetBrush(fillingColor);
                    dc.FillPolygon(br,
                        new System.Drawing.PointF[]
                        {
                            new System.Drawing.PointF(
                                xx1,
                                yy1),
                            new System.Drawing.PointF(
                                xx2,
                                yy2),
                            new System.Drawing.PointF(
                                xx3,
                                yy3)
                        });
                }

                Pen pn = GraphicObject.SHARED_RESOURCES.GetPen(this.lineColor, this.penWidth, this.style);
                dc.DrawPolygon(pn,
                    new System.Drawing.PointF[]
                    {
                        new System.Drawing.PointF(
                            xx1,
                            yy1),
                        new System.Drawing.PointF(
                            xx2,
                            yy2),
                        new System.Drawing.PointF(
                            xx3,
                            yy3)
                    });
            }

            public override void WritePrimitives(XElement node, double offsetX, double offsetY, GraphicPrimitive.PrimitiveShapes shapes, List<Text.TextSymbol> textSymbols)
            {
                if ((shapes & GraphicObject.GraphicPrimitive.PrimitiveShapes._c331_) != GraphicObject.GraphicPrimitive.PrimitiveShapes._c331_)
                {
                    return;
                }
                XElement line=new XElement("polyline");
                node.Add(line);
                // The first point is repeated at the end so the exported polyline closes the
                // triangle.
                line.Add(new XAttribute("points",Double2String(x1+offsetX)+","+Double2String(y1+offsetY)+" "
                                                 +Double2String(x2+offsetX)+","+Double2String(y2+offsetY)+" "
                                                 +Double2String(x3+offsetX)+","+Double2String(y3+offsetY)+" "
                                                 +Double2String(x1+offsetX)+","+Double2String(y1+offsetY)));
                line.Add(new XAttribute("pen-width", Double2String(penWidth)));
                line.Add(new XAttribute("style", DashStyleToFtString(style)));
                line.Add(new XAttribute("color", $"#{lineColor.A:X2}{lineColor.R:X2}{lineColor.G:X2}{lineColor.B:X2}"));
                line.Add(new XAttribute("fill-color", $"#{fillingColor.A:X2}{fillingColor.R:X2}{fillingColor.G:X2}{fillingColor.B:X2}"));
                                                    
            }
        }

        #endregion //primitives class
    }

    #endregion //GraphicObject class
}
