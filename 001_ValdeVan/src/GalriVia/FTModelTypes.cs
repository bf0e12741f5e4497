using System;
using System.Collections.Generic;
using System.Drawing;

namespace GalriVia
{
    /// <summary>
    /// Kinds of objects FTCircuit.GetComponentsByType collects; single bits, combined with |.
    /// </summary>
    [Flags]
    public enum ComponentKinds
    {
        None = 0,
        MainComponents = 1,
        SecondarySymbols = 2,
        SubComponents = 4,
        _f122c_ = 8,
        Terminals = 16,
        CableBundles = 32,
        CableSymbols = 64,
        CrossReferences = 128,
        Interruptions = 256,
        AttributeLinks = 512,
        Connectors = 1024,
        Lines = 2048,
        Tubes = 4096,
        Wires = 8192
    }

    /// <summary>
    /// What the symbol library (sym5.xml) says about one symbol: its designation, designating
    /// system, the symbols it requires, connector mappings and where connector texts go.
    /// </summary>
    public class SymbolSpec
    {
        /// <summary>Old "symbol.connector" names mapped to the connector names used now.</summary>
        public static Dictionary<string, string> CompatConnectionMapping = new Dictionary<string, string>();

        public string name;
        public FTComponent.DesignatingSystem designating_system;
        public string config_params;
        public string designation;
        public string _designation_1;
        public string _designation_2;
        public Dictionary<string, string> connector_mapping;
        public bool baseplate_dependent;
        public DesignationPos designation_position;
        public string connectors;
        public List<Requirement> requirements;
        public List<ColorAssignment> baseplate_color_assignments;
        public Dictionary<string, ConnectorDescriptionPosition> con_descr_pos;

        public DesignationPos designation_pos
        {
            get { return designation_position; }
            set { designation_position = value; }
        }

        /// <summary>
        /// The connector list of the entry (attribute "connectors"); a symbol whose entry has one
        /// is treated like a relay with listed contacts (FTComponent.SymbolData._f3966_).
        /// </summary>
        public string _f3e45_
        {
            // The reader stores a missing attribute as "", which is no connector list.
            get { return string.IsNullOrEmpty(connectors) ? null : connectors; }
            set { connectors = value; }
        }

        /// <summary>The switching elements (contacts) of the symbol, listed in the switching tables of the components that
        /// carry the same designation (FTCircuit.UpdateSwitchingTables); the symbol file reader of this version fills none.</summary>
        public List<SymbolSpecElement> elements = new List<SymbolSpecElement>();

        // The names part 004 reads them by: the symbol kind ("cylinder...", "...-valve", as SymbolData._f52a_ and
        // Requirement._f52a_), the plain designation and the US designation ("designation_us").
        public string _f52a_ { get { return config_params; } set { config_params = value; } }
        // The EN 81346-2 designation: the file's designation as read, which the options handler puts back when the
        // option is switched on again (designation itself is overwritten by the plain or custom one).
    }

    /// <summary>One switching element of a symbol: its type and the 1-based numbers of its pins.</summary>
    public class SymbolSpecElement
    {
        public string type;
        public string pin1;
        public string pin2;
        public string pin3;
    }

    /// <summary>A symbol that another symbol requires at one of its connectors.</summary>
    public class Requirement
    {
        public string _f52a_;
        public string symbol;
        public string connector;
        public int count = 1;
        public string _f3e41_;
        // The writer stores config_params as "comp-type" and side as "dialog-column", which the reader (XMLInOut.ReadComponentParts.cs)
        // reads back into _f52a_ and _f3e41_: one datum each.
        public string side { get { return _f3e41_; } set { _f3e41_ = value; } }
        public string config_params { get { return _f52a_; } set { _f52a_ = value; } }
    }

    /// <summary>The colour a baseplate pin gets for one symbol format.</summary>
    public class ColorAssignment
    {
        public string type;
        public string pin1;
        public string pin2;
        public string pin3;
    }

    /// <summary>Where the text of one connector of a symbol goes: anchor alignment and offset.</summary>
    public class ConnectorDescriptionPosition
    {
        public FTComponent.ComponentGraphics.TextAlignHor _f2ff8_;
        public FTComponent.ComponentGraphics.TextAlignVer _f2ff7_;
        public PointD _f3e42_;
    }

    public partial class LegacyCircuitReader
    {
        /// <summary>The header of a legacy circuit file: its three description lines.</summary>
        public struct CircuitHeader
        {
            public string descr1;
            public string descr2;
            public string descr3;
        }
    }
}

namespace GalriVia
{
    /// <summary>Reads one axis of a game controller (ControllerAxisParameters.getVal).</summary>
    internal delegate bool GetVal(int controllerNumber, int axis, out double val);

    /// <summary>Reads a wheel made of two axes of a game controller (ControllerAxisParameters.getWheel).</summary>
    internal delegate bool GetWheel(int controllerNumber, int axis1, int axis2, out double val);

    /// <summary>Holder of the text entries a cached drawing hands to SharedResources.RenderTextCache.</summary>
    public static class ComponentDrawingUtility
    {
        public class CachedText
        {
        }
    }

    /// <summary>
    /// An integer polygon vertex for the polygon union of the DXF export (coordinates scaled to
    /// integers so the union is exact).
    /// </summary>
    public struct IntPolygonPoint
    {
        public long X;
        public long Y;

        public IntPolygonPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public IntPolygonPoint(double x, double y)
        {
            X = (long)Math.Round(x);
            Y = (long)Math.Round(y);
        }
    }

    /// <summary>How the polygon union decides what is inside.</summary>
    public enum PolyFillType { EvenOdd, _e1f8_, Positive, Negative }

    /// <summary>Corner style of an offset polygon.</summary>
    public enum JoinType { Square, Round, Miter }

    /// <summary>End style of an offset polygon.</summary>
    public enum EndType { ClosedPolygon, ClosedLine, OpenButt, OpenSquare, OpenRound }
}

namespace GalriVia
{
    /// <summary>
    /// Renders the rich text (RTF) of a text box of width x height pixels: SetRtf sets the
    /// text once, zoom sets the scale, print draws it at a position and RenderBitmap renders it into a
    /// bitmap that the caller may keep in cached_bitmap. Links lists the links found in the text.
    /// </summary>
    public class RichTextRenderer
    {
        private readonly int width;
        private readonly int height;
        private readonly bool draw_borders;
        private double scale = 1.0;
        private bool printer;
        private SpanRichTextBox box;

        public Bitmap cached_bitmap;

        public RichTextRenderer(int width, int height, bool draw_borders)
        {
            this.width = Math.Max(1, width);
            this.height = Math.Max(1, height);
            this.draw_borders = draw_borders;
        }

        public List<TextLink> Links
        {
            get { return box != null ? box.links : new List<TextLink>(); }
        }

        /// <summary>Sets the rich text; text that is no RTF is shown as plain text.</summary>
        public void SetRtf(string rtf)
        {
            try
            {
                if (box == null)
                    box = new SpanRichTextBox(true) { Width = width, Height = height, BorderStyle = System.Windows.Forms.BorderStyle.None };
                if (rtf != null && rtf.TrimStart().StartsWith("{\\rtf"))
                    box.Rtf = rtf;
                else
                    box.Text = rtf ?? "";
            }
            catch
            {
            }
        }

        /// <summary>Scale for the next print; printer marks a device whose units must not be scaled again.</summary>
        public void zoom(double z, bool printer)
        {
            scale = z > 0 ? z : 1.0;
            this.printer = printer;
            try
            {
                if (box != null)
                    box.ZoomFactor = (float)Math.Max(0.016, Math.Min(63.0, scale));
            }
            catch
            {
            }
        }

        /// <summary>Draws the text with its top-left corner at (x, y).</summary>
        public void print(Graphics g, int x, int y, bool printermode, bool recalculate_offset)
        {
            if (g == null || box == null)
                return;
            int w = (int)Math.Round(width * scale), h = (int)Math.Round(height * scale);
            box.Render(g, w, h, x, y, printermode || printer, recalculate_offset);
            if (draw_borders)
                g.DrawRectangle(Pens.Black, x, y, w, h);
        }

        /// <summary>The text rendered into a new bitmap of the scaled box size at the given resolution.</summary>
        public Bitmap RenderBitmap(float dpiX, float dpiY)
        {
            int w = Math.Max(1, (int)Math.Round(width * scale)), h = Math.Max(1, (int)Math.Round(height * scale));
            Bitmap bmp = new Bitmap(w, h);
            bmp.SetResolution(dpiX, dpiY);
            using (Graphics g = Graphics.FromImage(bmp))
                print(g, 0, 0, false, false);
            return bmp;
        }
    }
}

namespace GalriVia
{
    /// <summary>A project's pages and their connectors as FTCompare.ProjectDataEqual compares them.</summary>
    public class ProjectFile
    {
        public class ProjectData
        {
            public bool ReadOnly;
            public string Password;
            public string Author;
            public string UserAttrib;
            public List<SubSheet> SubSheets = new List<SubSheet>();

            public class SubSheet
            {
                public string Title;
                public string PageTitle;
                public string Designation;
                public string Comment;
                public bool Visible;
                public bool VisibleOnReport;
                public bool LocalCache;
                public bool Locked;
                public Color DescriptionColor;
                public Color HeaderBgColor;
                public List<Connector> Connectors = new List<Connector>();

                public class Connector
                {
                    public long ID;
                    public string Group;
                    public string Designation;
                    public string Description;
                    public string Type;
                    public Dictionary<string, FTKB.ElementDescription.ConnectorField> Attributes;
                }
            }
        }
    }
}

namespace GalriVia
{
    /// <summary>
    /// Polygon operations of the DXF export on integer polygons (IntPolygonPoint), done by the Clipper2
    /// library: union of overlapping outlines, orientation and cleaning of near-duplicate vertices.
    /// </summary>
    public static class DxfPolygonClipper
    {
        private static Clipper2Lib.Path64 ToPath(List<IntPolygonPoint> polygon)
        {
            Clipper2Lib.Path64 path = new Clipper2Lib.Path64(polygon.Count);
            foreach (IntPolygonPoint p in polygon)
                path.Add(new Clipper2Lib.Point64(p.X, p.Y));
            return path;
        }

        private static List<IntPolygonPoint> FromPath(Clipper2Lib.Path64 path)
        {
            List<IntPolygonPoint> polygon = new List<IntPolygonPoint>(path.Count);
            foreach (Clipper2Lib.Point64 p in path)
                polygon.Add(new IntPolygonPoint(p.X, p.Y));
            return polygon;
        }

        /// <summary>The union of the polygons, with insides decided by the fill rule.</summary>
        public static List<List<IntPolygonPoint>> SimplifyPolygons(List<List<IntPolygonPoint>> polygons, PolyFillType fill)
        {
            Clipper2Lib.Paths64 paths = new Clipper2Lib.Paths64(polygons.Count);
            foreach (List<IntPolygonPoint> polygon in polygons)
                paths.Add(ToPath(polygon));
            Clipper2Lib.Paths64 union = Clipper2Lib.Clipper.Union(paths, (Clipper2Lib.FillRule)(int)fill);
            List<List<IntPolygonPoint>> result = new List<List<IntPolygonPoint>>(union.Count);
            foreach (Clipper2Lib.Path64 path in union)
                result.Add(FromPath(path));
            return result;
        }

        /// <summary>True for a polygon with positive (counter-clockwise in y-up) orientation.</summary>
        public static bool Orientation(List<IntPolygonPoint> polygon)
        {
            return Clipper2Lib.Clipper.IsPositive(ToPath(polygon));
        }

        /// <summary>The polygon without vertices closer than distance to their neighbours or to the edge between them.</summary>
        public static List<IntPolygonPoint> CleanPolygon(List<IntPolygonPoint> polygon, double distance)
        {
            return FromPath(Clipper2Lib.Clipper.SimplifyPath(ToPath(polygon), distance, true));
        }
    }
}
