/*
 * Produces thumbnail bitmaps for circuit files, project files, DXF drawings, plain images or an
 * in-memory buffer, and declares the small nested types and static tables that the XML reader and
 * writer share. The main MakeThumb tries its sources in a fixed order: a direct circuit load, an
 * embedded preview image, the circuit reader, the project reader, DXF import, a generic circuit
 * load and, last, decoding the file as an image. It swallows every error and answers null.
 * MakeProjectThumb either draws a single circuit or lays out to 16 circuits as a grid of tiles
 * with separator lines, and the shorter MakeThumb overloads only supply defaults. The remaining
 * types are plain records: window layout, an AES stream wrapper, label and dock entries, profile
 * settings with credentials, and catalogue entries that cache upper-case and compact copies of
 * their keys for matching.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using TextCrypt = GalriVia.AesCrypt;
using PasswordHash = GalriVia.HashHelper;

namespace GalriVia
{
    public partial class XMLInOut
    {
        #region public properties

        /// <summary>
        /// Returns a thumbnail of about w by h pixels, or null when no source yields one.
        /// preview_prj is set only on the project path; every other path leaves it null. Any
        /// exception that escapes the inner handlers lands in the outer catch, which also yields
        /// null.
        /// </summary>
        public Bitmap MakeThumb(string filename, Graphics g, int w, int h, bool force_width, out FTProject preview_prj, BackgroundWorker bw, byte[] bytes = null)
        {
            preview_prj = null;
            // A call with neither a file name nor a buffer has nothing to read.
            if (string.IsNullOrEmpty(filename) && bytes == null) return null;
            try
            {
                // A buffer that IsELStream rejects ends the call at once, before any reader sees
                // it.
                if (bytes != null) if (!IsELStream(bytes)) return null;

                FTCircuit c = null;
                bool circuit_loaded = false;
                // Only files ending in .ct get this direct attempt. circuit_loaded becomes true
                // only when the circuit has at least one component. A constructor exception resets
                // c to null, so the fallbacks below still run.
                if (filename != null && Path.GetExtension(filename).ToLowerInvariant() == ".ct") try { c = new FTCircuit(filename, _f132f_); circuit_loaded = c != null && c.Components.Count > 0; } catch { c = null; }

                if (!circuit_loaded)
                {
                    // An embedded preview is used only when it is at least as large as the request
                    // in both dimensions. Each preview is disposed whether or not it is used.
                    Bitmap b = ReadPreview(filename);
                    if (b != null)
                    {
                        if (b.Width >= w && b.Height >= h)
                        {
                            // Scales to exactly w by h, so the preview's aspect ratio is not kept.
                            Bitmap r = new Bitmap(b, w, h);
                            b.Dispose();
                            return r;
                        }
                        // A preview smaller than the request is dropped, and the full circuit is
                        // loaded instead, so the thumbnail is not an upscaled small image.
                        b.Dispose();
                    }


                    // This replaces any partly built circuit from the .ct attempt with the
                    // reader's result.
                    c = ReadCircuit(filename, null, null, false, bw);

                    // Projects are tried only when the FluidDrawV6 feature is available and no
                    // circuit has been read yet.
                    if (SharedResources.Has(SharedResources._f3363_.FluidDrawV6)) if (c == null)
                        {
                            // The project reader takes a reader already set, so the buffer is
                            // opened as that reader.
                            if (bytes != null) if (!IsELStream(bytes) || !OpenInputFromData(bytes)) return null;
                            // A buffer has no file name, so it is treated as a .prj and always
                            // takes the project branch below.
                            string ext = filename != null ? Path.GetExtension(filename).ToLowerInvariant() : ".prj";

                            // For these extensions the project result is returned even when it is
                            // null, so the DXF, generic and image fallbacks below are not reached.
                            if (ext == ".prj" || ext == ".fdprj" || ext == ".fsweb" || ext == ".fdpjt" || ext == ".fsprj" || ext == ".fspjt" || ext == ".circ")
                            {
                                // The project read here is also handed back through preview_prj,
                                // so the caller receives the same object that was drawn.
                                preview_prj = this.XMLReadProject(filename);
                                Bitmap r2 = MakeProjectThumb(g, w, h, force_width, preview_prj, bw);
                                return r2;
                            }
                        }


                    if (c == null)
                    {

                        // DXF files go through the converter with fixed import arguments as given.
                        // A null result falls through to the generic load on the next line.
                        if (filename != null) if (Path.GetExtension(filename).ToLowerInvariant() == ".dxf")
                            {
                                DxfConverter cib = new DxfConverter(null, null);
                                c = cib.ImportDxf(filename, _f132f_, 4.00, true, true, false);
                            }
                        // This is the last circuit attempt. An exception here goes to the outer
                        // catch, which returns null.
                        if (c == null && filename != null) c = new FTCircuit(filename, _f132f_);
                    }
                }

                // A circuit counts only when it has at least one component; an empty one falls
                // through to image decoding.
                if (c != null && c.Components.Count > 0)
                {
                    try {
                        // Before rendering, a text box flagged by _f368f_ gets its TextLines
                        // replaced by LinkNames, so the thumbnail shows that alternate text. A
                        // failure here is ignored so that rendering still happens.
                        foreach (FTComponent fta in c.Components)
                        {
                            if (fta.GraphProps.text_box != null && fta.GraphProps.text_box._f368f_ && fta.GraphProps.text_box.LinkNames != null)
                                fta.GraphProps.text_box.TextLines = fta.GraphProps.text_box.LinkNames;
                        }
                    }
                    catch { }

                    return c.GetBitmap(g, w, h, 0, force_width, 0, bw); 
                }

                // As a last resort the file is decoded as an ordinary raster image. Decoding
                // errors are ignored, and the method returns null.
                if (filename != null) 
                {
                    try {                 
                        using (Bitmap imported = new Bitmap(filename))
                        {   
                            if (imported != null && imported.Width > 0 && imported.Height > 0)
                            {
                                // Fits the image into w by h and keeps its aspect ratio by
                                // shrinking one side. For example, 400x200 into 100x100 gives
                                // 400/100=4 > 200/100=2, so h = 200*100/400 = 50 and the result is
                                // 100x50. Integer division truncates the reduced side.
                                if (w > 0 && h > 0)

                                    if ((double)imported.Width / w > (double)imported.Height / h) h = imported.Height * w / imported.Width; else w = imported.Width * h / imported.Height;

                            return new Bitmap(imported, w, h);
                        }
                        }
                    } catch {}
                }
            }
            catch
            {
            }
            // Reached when every source failed or an exception was swallowed.
            return null;
        }


        /// <summary>
        /// Renders a project thumbnail. A single-circuit project is drawn at full size. A project
        /// with several circuits is drawn as a grid of up to 16 tiles. The result is null for a
        /// null project, a project without circuits, no qualifying circuit, or any exception.
        /// </summary>
        public Bitmap MakeProjectThumb(Graphics g, int w, int h, bool force_width, FTProject preview_prj, BackgroundWorker bw)
        {
            try
            {
                if (preview_prj != null && preview_prj.__circuits__ != null)
                {
                    // n first holds the total circuit count. It only chooses between the single
                    // and multi branches and is then reused as a counter.
                    int n = preview_prj.__circuits__.AllCircuits.Count;

                    // With exactly one circuit it is drawn whatever its flags are. The filter below
                    // (the circuits the converter leaves out, GraphicsExporter.ExportFromCommandLine) applies only to
                    // multi-circuit projects.
                    if (n == 1) foreach (FTCircuit circuit in preview_prj.__circuits__) return circuit.GetBitmap(g, w, h, 0, force_width, 0, bw);
                    else if (n > 1)
                    {
                        // From here n counts the circuits accepted for tiling.
                        n = 0;
                        List<FTCircuit> list = new List<FTCircuit>();
                        foreach (FTCircuit circuit in preview_prj.__circuits__)
                            if (!circuit._f2db1_ && !circuit._f2daf_)
                            {
                                // Circuits whose real extent is 10 units wide or less are skipped,
                                // so nearly empty pages take no tile.
                                RectangleD extent = circuit.GetRealExtent();
                                if (extent.Width > 10)
                                {
                                    list.Add(circuit);
                                    // The post-increment compares the old value. The break
                                    // therefore comes after the 18th accepted circuit, which
                                    // leaves up to 18 in the list and n at 18.
                                    if (n++ > 16) break;
                                }
                            }

                        // The tile count is capped at 16 however many circuits were collected.
                        int count = Math.Min(n, 16);

                        if (n < 1) return null;

                        // The grid is square or nearly square. For example, count=5 gives
                        // wc=ceil(sqrt 5)=3 columns and hc=ceil(5/3)=2 rows, and count=16 gives a
                        // 4x4 grid.
                        int wc = (int)Math.Ceiling(Math.Sqrt(count));
                        int hc = (int)Math.Ceiling((double)count / (double)wc);

                        List<Bitmap> sub_images = new List<Bitmap>();
                        // Each tile is one pixel smaller than its cell. For example, w=200 with 3
                        // columns gives ww=65.
                        int ww = (w / wc) - 1;
                        int hh = (h / hc) - 1;
                        foreach (FTCircuit circ in list)
                        {
                            sub_images.Add(circ.GetBitmap(g, ww, hh, 0, force_width, 0, bw));
                            // count is decremented after each rendered circuit and ends the loop
                            // once its previous value drops below one.
                            if (count-- < 1) break;
                        }

                        // The composite image is always the full requested size; any cells without
                        // a tile stay unfilled.
                        Bitmap bmp = new Bitmap(w, h);
                        using (Graphics gr = Graphics.FromImage(bmp))
                        {
                            int i = 0;
                            int j = 0;
                            // Tiles are placed left to right, top to bottom. Each one is disposed
                            // right after drawing, and a failure while drawing one tile is ignored
                            // so the rest still appear.
                            foreach (Bitmap b in sub_images)
                            {
                                try
                                {
                                    if (b != null)
                                    {
                                        gr.DrawImage(b, i, j);
                                        b.Dispose();
                                    }
                                }
                                catch (Exception) { }

                                // The cursor moves one tile width and wraps to the next row when
                                // another tile would cross the right edge. With w=200 and ww=65,
                                // tiles go to x=0, 65 and 130; then 195+65>200 wraps to the next
                                // row.
                                i += ww;
                                if (i + ww > w)
                                {
                                    i = 0;
                                    j += hh;
                                }
                            }

                            using (Pen pen = new Pen(Color.DarkGray, 3))
                            {
                                for (i = 1; i < wc; ++i) gr.DrawLine(pen, new Point(i * ww + 1, 0), new Point(i * ww + 1, h));
                                for (j = 1; j < hc; ++j) gr.DrawLine(pen, new Point(0, j * hh + 1), new Point(w, j * hh + 1));
                            }
                        }

                        return bmp;
                    }
                }
            }
            catch { }
            return null;
        }


        /// <summary>
        /// Forwards to the six-parameter overload with no Graphics and force_width false.
        /// </summary>
        public Bitmap MakeThumb(string filename, int w, int h, BackgroundWorker bw)
        {
            return MakeThumb(filename, null, w, h, false, bw);
        }

        /// <summary>
        /// Forwards to the six-parameter overload with no background worker and force_width false.
        /// </summary>
        public Bitmap MakeThumb(string filename, Graphics g, int w, int h)
        {
            return MakeThumb(filename, g, w, h, false, null);
        }

        public Bitmap MakeThumb(string filename, int w, int h)
        {
            return MakeThumb(filename, null, w, h, false, null);
        }

        /// <summary>
        /// Requests a square w by w thumbnail with force_width set.
        /// </summary>
        public Bitmap MakeThumb(string filename, int w)
        {
            return MakeThumb(filename, null, w, w, true, null);
        }

        /// <summary>
        /// Thumbnail from an in-memory buffer. The buffer path reads it as a project, and the
        /// project read along the way is discarded. The extra catch here also turns any exception
        /// into null.
        /// </summary>
        public Bitmap MakeThumb(byte[] bytes, int w)
        {
            try {
                FTProject preview_prj;
                return MakeThumb(null, null, w, w, true, out preview_prj, null, bytes);
            }
            catch { }
            return null;
        }


        public System.Drawing.Bitmap MakeThumb(string filename, System.Drawing.Graphics g)
        {
            return MakeThumb(filename, g, -1, -1, false, null);
        }

        #endregion

        #region xdki.imx

        /// <summary>
        /// Static table of XML vocabulary: element, attribute and value names for styles, shapes,
        /// colours, settings, lists, cables, export options and similar data.
        /// </summary>
        public static string[] stat_str =
        {
            "prog-strings", "dki-lang-strings", "sym-strings", "fs-sym-strings", "lang-ids",
            "true", "false", "solid", "dot", "dash", "dashdot",
            "regular", "bold", "italic", "strikeout", "underline",
            "anchor", "position", "left", "center", "right", "top", "baseline", "bottom",
            "pneumatic", "hydraulic", "fluidic", "electric", "electric-label", "prop-electric-label", "digital", "grafcet", "mechanical", "mechanical-label", "user-defined", 
            "designation-format-strings",
            "cross-reference", "format-string", "none", "individual", "formula", "all",
            "arrow1", "arrow2", "arrow3",
            "ortho0", "ortho1", "ortho2",
            "line", "small", "x1", "y1", "x2", "y2", "pen-width", "color",
            "step", "range", "skip", "display-descr", "display-id", "display-qv", "grid-color",
            "style", "start-cap", "end-cap", 
            "rect", "width", "height", "fill-color", "color-depth",
            "header-fill-color",
            "circle", "marker", "cx", "cy", "r",
            "arc", "start", "end",
            "ellipse", "rx", "ry", "rotation",
            "ellipse-arc", "polyline", "points",
            "text", "text-id", "font", "Arial", "halign", "valign", "stretch",
            "connector", "component", "quantity",
            "dialog-column", "text-box",
            "group", "macro", "type", "vars",
            "symbol-specification", "unplaced-symbols-map", "required-symbol",
            "contact-image-map", "contact", "contact-symbol", "pin1", "pin2", "pin3",
            "level", "process-id",
            "preview-images",
            "label", "default", "ref-x", "ref-y", "scale-x", "scale-y", "offset-x", "offset-y",
            "symbol-layer", "symbol-graphics", "symbol-ref", "line-ref",
            "link-refs", "circuit-objects", "global-objects", "fluidtools", "fluidtools2", "fluidtools3",
            "creator", "version", "db-version", "file-id",
            "section", "symbol", "img", "src", "dest",
            "symbol-index", "layer-index", "single-symbol-index", "symbol-kit-index", "layer-configuration-index", "export-configuration-index",
            "layers", "single-symbols", "symbol-kits",
            "keywords", "link", "cable", "db-src", "parent-object", "parent-ref",
            "display-values", "primary-object", "primary-ref", "user-level", "logo-box-ref", "simulation-properties",
            "auto-step", "output-interval", "slow-motion-factor", "sync-screen", "ideal-lines", 
            "grafcet-properties", "grafcet-mode", "grafcet-enable-monitoring", 
            "grafcet-color-step-active", "grafcet-color-transition-enabled",
            "grafcet-color-action-active", "grafcet-color-action-waiting", "grafcet-color-action-cond-false",
            "physical-env-properties", "physical-fluid-properties",
            "line-color-hyd-no-press", "line-color-hyd-press", "line-color-hyd-vapor",
            "line-color-pneu-no-press", "line-color-pneu-press", "line-color-pneu-vacuum",
            "line-color-el-no-current", "line-color-el-current", "el-line-color-based-on-pot",
            "line-color-digi-lo", "line-color-digi-hi",
            "clipboard-data",
            "ident", "internal-ID", "user-ident", "object-ref", "display-ref", "con-ref", "connect", "con1", "con2",
            "library-classes", "class", "mo-name", "parameter", "const", "static", "attribute", "attributes", "value",
            "value-ref", "direction", "min", "max", "max-lines", "state", "output", "discrete", "alias",
            "controller-min", "controller-max", "slider-min", "slider-max",
            "name", "layer", "display-name", "group-name", "var-name", "domain", "output-type", "link-type", "con-type", "link-descr",
            "default-id", "compat-outputs", "dki-data", "user-data", "part-number", "symbol-name", "designation", "diagram-index",
            "refresh-latency", "compat-factor", "suppress-inherited", 
            "detailed-designation",
            "installation-id",
            "circuit-id",
            "component-id",
            "location-id",
            "designating-system",
            "prefix",
            "postfix",
            "classification-data",
            "is-secondary-element",
            "is-contact-actuator",
            "designation-pos",
            "comp-type", "link-props",
            "inherit-designation",
            "description",
            "circuits", "file", "template", "file-ref", "count", "total-count",
            "drawing-frame", "page-division", "col-tab-stops", "col-descriptions", "row-tab-stops", "row-descriptions",
            "properties", "is-link", "is-pcs", "subset-id", "frame", "comment", "read-only", "inherit",
            "frame-fluidic", "frame-electric", "frame-user-defined", "frame-free-input",
            "drawing-layers", "drawing-layer", "layer-ref", "editable", "visible", "selected",
            "selected-segment", "preserve-layer",
            "property-set", "property-sets",
            "export-configuration", "export-configurations", "layer-configurations",
            "default_text_arrangement", "dxf-x-offset", "dxf-y-offset", "fixed-x-offset", "add-x-offset", "fixed-y-offset", "rel-y-offset", "cell-correction",
            "configuration", "settings", "terminal-assignment-diagram", "switching-elements-table", "text-mapping", "parts-list",
            "table", "is-table", "list-hidden",
            "func-diag", "state-diag",
            "dimension",
            "terminal", "term-ref", "term-strip-ref",
            "terminal-data",
            "terminal-strip", "terminal-strip-data",
            "cable-bundle", "cable-bundle-data",
            "cable-ref",
            "cable-data",
            "state-diag-data",
            "cable-map", "cable-list", "tube-list", "wiring-list",
            "wire", "wires", "wire-ref", "wire-data",
            "mode", "list-all", "list-selected", "list-designation",
            "terminator", "blind-plug", "exhaust", "silencer",
            "display-options",
            "default-view",
            "event-handlers",
            "event",
            "left-mouse-click", "left-mouse-dbl-click",
            "right-mouse-click", "right-mouse-dbl-click",
            "mouse-over",
            "goto-object", "goto-page",
            "object-properties", "page-properties", "display-tool-tip", "display-switching-elements",
            "display-connector-descriptions", "display-grafcet-descriptions",
            "page-ref", "page-number",
            "action",
            "diagram-data",
            "binary-data", "binary-ref", "binary", "binary-png", "bin", "size",
            "base64", "binhex",
            "drawing-size", "unit", "variable",
            "mo-unit",
            "landscape", "auto-size", "auto-wrap", "auto-scroll",
            "list-price", "item",
            "packing-unit",
            "xdki", "language", "custom-language", "translation-table",
            "x-price", "x-min", "x-max", "x-step", "x-name", "x-unit",
            "z-location", "foreground", "background",
            "symbols", "accumulated-list", "sort-mode", "number", "reference-label",
            "display-back-ref", "display-ref-location", "sorted-column", "sort-order", "descending",
            "pic-name", "page-header", "line-space", "cell-space", "repeat-header", "fixed-width", "basic-length",
            "basic-unit-scale", "M",
            "maintain-aspect", "manual-aspect", "manual-aspect-w2h",
            "scale-percent", "scale-pixel", "scale-mm",
            "strain-line-caps", "strain-text", "round-line-ends", "override-text-settings", "override-line-settings", "short-connector-pins",
            "transparent-bg",
            "pixel-w", "pixel-h", "mm-w", "mm-h", "resolution",
            "export-formats",
            "export_con_d", "export_con_e", "export_con_p", "export_con_h", "export_con_m", "export_con_el",
            "smart-text-placement", "int-target", "ext-target", "target",
            "comp-ref", "reverse-orientation",
            "straight-line",
            "display-direction", "length", "cross-section", "is-wiring", "layout-flags", "accessories", "display-current-paths",
            "rotational",
            "fluidtools4", "fluidtools5",
            "(",
            "custom-part-numbers", "zallevia", "custom",
            "is-hatch-line", "hatching", "hatch-angle", "hatch-color", "hatch-spacing", "hatch-style", "hatch-thickness",
            "filled-pie", 
            "fluidtools6",
            "is-sym-kit", "valid",
            "fluidtools7",
            "ref-links",
            "auto-designation", 
            "connectors-pos", "margins", "drawing-frame-data",
            "user-attribs-override-catalog-data",
            "is-designation",
            "model-ref",
            "show-contact-number",
            "stepwise-control",
            "connector-pin",
            "embedded",
            "model", 
            "virtual-meter", "virtual-meter-data",
            "display-unit", "display-var",
            "interval",
            "gradient-angle", "rotational-label",
            "fill-color2",
            "regional-decimal-separator",
            "list-definitions", "list-definition", "list-ref",
            "flex-list", "font-scale", "old",
            "line-stretch",
            "anchor-ref",
            "skip-i-o",
            "static-table-definitions", "static-table", "table-definition", "display-reference-arrow",
            "snap_left", "snap_top", "snap_right", "snap_bottom",
            "arrow1r", "arrow2r", "arrow3r",
            "auto-flow-direction", "reverse-flow-direction",
            "fluidtools8",
            "abs-font-size",
            "grafcet-pause-on-action-failed", "grafcet-sound_on-action-failed",
            "hatching2", "hatch2-angle", "hatch2-color", "hatch2-spacing", "hatch2-style", "hatch2-thickness", "hatch-scale-invariant", "hatch-rotation-invariant",
            "fluidtools9",
            "origin",
            "line-jump-style", "inherit-line-jump-style",
            "creation-date",
            "exclude-global-objects",
            "display-level",
            "suppress-all-inherited",
            "pole", "single", 
            "export_con_esp",
            "position-numbers",
            "auto-attrib-display",
            "show",
            "rounded-rect", "stadium",
            "fluidtools-profile", "ribbon",
            "options",
            "comp-lib",
            "contact-connection",
            "text-alignment", "text-pos-x", "text-pos-y", "multi-link-refs", "line-token-delimiter", "simulate-single-pages",
            "template-version",
            "connect-to",

            "custom-value",
            "custom-unit",
            "zallevia-lib",
            "enumerate-lines-by-components",
            "opc-dde-settings", "integer-opc-node-ids", "verbose-opc-node-ids",
            "imx-requirements",
            "mechanical1d",
            "inherit-verbose-variable", "verbose-variable",
            "digital-port-start-num", "easy-port-digital-start-num", "easy-port-analog-start-num",
            "number-before-component",
            "circuits-tp", "src-text", "macro-scale-x", "macro-scale-y",
            "skip-for-line-designation",
            "auto-range", "y_min", "y_max",
        };

        public static int value_rep_offset = 16;
        /// <summary>
        /// Shared across all instances, with one slot for each possible byte value.
        /// </summary>
        private static int[] sym_count = new int[256];
        /// <summary>
        /// The en-US format with user overrides turned off, so numbers are written and parsed with
        /// '.' as the decimal separator whatever the machine's culture.
        /// </summary>
        private static NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// Static lookup tables shared by every instance: enumerations maps a name to a table of
        /// value names and their integers, and aliases maps a name to a table of text
        /// substitutions.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, Dictionary<string, int>> enumerations = new Dictionary<string, Dictionary<string, int>>();
        public static System.Collections.Generic.Dictionary<string, Dictionary<string, string>> aliases = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Saved state of one drawing window: its file, the page shown, its placement, its window
        /// flags, its zoom and its scroll offsets.
        /// </summary>
        public class WindowLayoutEntry
        {
            public string file;
            public int line;
            public System.Drawing.Point position;
            public System.Drawing.Size size;
            public bool maximized;
            public bool minimized;
            public bool topmost;
            public int zoom;
            public int xoffset;
            public int yoffset;

            /// <summary>The view's scroll position (stored as the offsets).</summary>
            public int scrollx { get { return xoffset; } set { xoffset = value; } }
            public int scrolly { get { return yoffset; } set { yoffset = value; } }
            /// <summary>The page (line) of the drawing shown when it is reopened (0: none).</summary>
            public int _f229f_ { get { return line; } set { line = value; } }
            /// <summary>
            /// showindex and _f229f_ both read and write the same line field, so setting either one
            /// changes the other.
            /// </summary>
            public int showindex { get { return line; } set { line = value; } }

            public WindowLayoutEntry() { }
        }

        /// <summary>
        /// Wraps a CryptoStream and keeps the algorithm object that produced its transform, so the
        /// algorithm's resources are released through Clear on Dispose, on Close or at
        /// finalization.
        /// </summary>
        public class AesCryptoStream : IDisposable
        {
            private RijndaelManaged aesAlg;
            public CryptoStream cs;
            public AesCryptoStream(Stream stream, ICryptoTransform transform, CryptoStreamMode mode, RijndaelManaged _aesAlg)
            {
                aesAlg = _aesAlg;
                cs = new CryptoStream(stream, transform, mode);
            }
            /// <summary>
            /// The finalizer only clears the algorithm and leaves the crypto stream to its own
            /// finalization.
            /// </summary>
            ~AesCryptoStream()
            {
                if (aesAlg != null)
                {
                    aesAlg.Clear();
                    aesAlg = null;
                }
            }
            /// <summary>
            /// Nulling the algorithm makes repeated Dispose or Close calls skip the Clear. Errors
            /// raised while disposing the stream are ignored.
            /// </summary>
            public void Dispose()
            {
                if (aesAlg != null)
                {
                    aesAlg.Clear();
                    aesAlg = null;
                }
                try { cs.Dispose(); } catch { }
            }
            /// <summary>
            /// Same as Dispose, but closes the stream; a failure in Close is ignored.
            /// </summary>
            public void Close()
            {
                if (aesAlg != null)
                {
                    aesAlg.Clear();
                    aesAlg = null;
                }
                try { cs.Close(); } catch { }
            }
        }

        /// <summary>
        /// Pairs a connector with a text id, so that connector text can be resolved after the
        /// objects are read.
        /// </summary>
        internal struct ConnectorTextDisplay
        {
            public FTConnector con;
            public string id;


            public ConnectorTextDisplay(FTConnector c, string _id)
            {
                con = c;
                id = _id;
            }
        }

        /// <summary>
        /// Pairs a component and one of its attributes with a text id.
        /// </summary>
        private struct ComponentTextDisplay
        {
            public FTComponent comp;
            public FTComponent.ComponentAttribute attrib;
            public string id;


            public ComponentTextDisplay(FTComponent c, FTComponent.ComponentAttribute a, string _id)
            {
                comp = c;
                attrib = a;
                id = _id;
            }
        }

        /// <summary>
        /// Associates a component with a numeric group id.
        /// </summary>
        private struct ComponentGroupEntry
        {
            public FTComponent comp;
            public long id;


            public ComponentGroupEntry(FTComponent c, long _id)
            {
                comp = c;
                id = _id;
            }
        }

        /// <summary>
        /// Ties a line, a value reference and an attribute to a text id.
        /// </summary>
        private struct LineTextDisplay
        {
            public string value_ref;
            public FTLine line;
            public FTComponent.ComponentAttribute attrib;
            public string id;


            public LineTextDisplay(FTLine l, string r, FTComponent.ComponentAttribute a, string _id)
            {
                line = l;
                value_ref = r;
                attrib = a;
                id = _id;
            }
        }

        /// <summary>
        /// Placement of an attribute's text next to a component, line or connector: its offset,
        /// rotation, alignment, insert point, frame style and text height.
        /// </summary>
        public class AttributeLabel
        {
            public FTObject obj;
            public string attrib;

            public double x_offset;
            public double y_offset;
            public double rotation;
            public FTComponent.ComponentGraphics.TextAlignHor halign;
            public FTComponent.ComponentGraphics.TextAlignVer valign;
            public double height;
            public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle text_frame_style;
            public double x_insert;
            public double y_insert;

            /// <summary>
            /// Each typed accessor returns obj cast to that type, or null when obj is of another
            /// type. At most one of comp, line and con is non-null.
            /// </summary>
            public FTComponent comp { get { if (!(obj is FTComponent)) return null; return (FTComponent)obj; } }
            public FTLine line { get { if (!(obj is FTLine)) return null; return (FTLine)obj; } }
            public FTConnector con { get { if (!(obj is FTConnector)) return null; return (FTConnector)obj; } }
            /// <summary>
            /// _f512_ is an alias for y_offset, and _f2dd3_ on the next line is an alias for
            /// text_frame_style.
            /// </summary>
            public double _f512_ { get { return y_offset; } set { y_offset = value; } }
            public FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle _f2dd3_ { get { return text_frame_style; } set { text_frame_style = value; } }

            /// <summary>
            /// The parameter order differs from the field order: the insert point comes before the
            /// frame style and the height.
            /// </summary>
            public AttributeLabel(FTObject c, string a, double _x_offset, double _y_offset, double r, FTComponent.ComponentGraphics.TextAlignHor _halign, FTComponent.ComponentGraphics.TextAlignVer va,
                    double x_ins, double y_ins, FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle fs, double h)
            {
                obj = c;
                attrib = a;
                x_offset = _x_offset;
                y_offset = _y_offset;
                rotation = r;
                halign = _halign;
                valign = va;
                text_frame_style = fs;
                height = h;
                x_insert = x_ins;
                y_insert = y_ins;
            }
        }

        /// <summary>
        /// Designation text drawn at a connector, with its text height.
        /// </summary>
        public class DesignationLabel
        {
            public FTConnector con;
            public string designation;
            public double height;

            public DesignationLabel(FTConnector c, string d, double h)
            {
                con = c;
                designation = d;
                height = h;
            }
        }

        /// <summary>
        /// Records two components joined through a pair of connectors: con1 belongs with comp1, and
        /// con2 with comp2.
        /// </summary>
        private class ComponentDock
        {
            public FTComponent comp1;
            public FTComponent comp2;
            public FTConnector con1;
            public FTConnector con2;

            public ComponentDock(FTComponent _comp1, FTComponent _comp2, FTConnector _con1, FTConnector _con2)
            {
                comp1 = _comp1;
                comp2 = _comp2;
                con1 = _con1;
                con2 = _con2;
            }
        }


        /// <summary>
        /// A named configuration profile: display and credential properties, plus one Setting per
        /// settings category.
        /// </summary>
        public class Profile
        {
            public Properties props = new Properties();
            public Dictionary<SettingType, Setting> Settings = new Dictionary<SettingType, Setting>();

            /// <summary>
            /// The constructor fills a Setting for every SettingType except None. Each Setting
            /// carries the element or file name that its category is stored under.
            /// </summary>
            public Profile(string title = null)
            {
                props.Title = title;

                Settings[SettingType.Menu] = new Setting(SettingType.Menu, xml_menu_name);
                Settings[SettingType.Options] = new Setting(SettingType.Options, xml_options_name);
                Settings[SettingType.ComponentLibrary] = new Setting(SettingType.ComponentLibrary, xml_comp_lib_name);
                Settings[SettingType.DialogParams] = new Setting(SettingType.DialogParams, "comp-params");
                Settings[SettingType.Templates] = new Setting(SettingType.Templates, "templates");
                Settings[SettingType.PreviewSamples] = new Setting(SettingType.PreviewSamples, "exercise-circs");
                Settings[SettingType.TreeNodeTabs] = new Setting(SettingType.TreeNodeTabs, "treenode-tabs");
            }

            public static string UserDefinedKey = "~OptionUserDefined";

            public enum SettingType
            {
                None,
                Menu,
                Options,
                ComponentLibrary,
                DialogParams,
                Templates,
                PreviewSamples,
                TreeNodeTabs,
            }

            public class Setting
            {
                public SettingType setting;
                public string file_name;
                public string initial_setting;
                public string runtime_setting;
                /// <summary>
                /// True only when both the initial and the runtime value are non-blank and
                /// FTCompare.StringsEqual reports them as different. A blank value on either side
                /// means unchanged.
                /// </summary>
                public bool changed { get { return !string.IsNullOrWhiteSpace(initial_setting) && !string.IsNullOrWhiteSpace(runtime_setting) && !FTCompare.StringsEqual(initial_setting, runtime_setting); } }
                /// <summary>
                /// Both flags start as true for every new Setting.
                /// </summary>
                public bool save = true;
                public bool os_sub_dir_created = true;

                public Setting(SettingType _setting, string _xml_element_name)
                {
                    setting = _setting;
                    file_name = _xml_element_name;
                }
            }

            public class Properties
            {
                #region profile

                public string profile_name;
                public string Title;
                public string Info;

                public string ProfileName { get { return profile_name; } set { profile_name = value; } }
                /// <summary>
                /// Falls back to ProfileName when Title is blank; otherwise it returns the
                /// translated Title.
                /// </summary>
                public string DisplayName { get { if (string.IsNullOrWhiteSpace(Title)) return ProfileName; return SharedResources.TransProg(Title, true); } }

                /// <summary>
                /// Reads a token string made of colon-separated parts: the edit name, then the load
                /// password and the unload password in encrypted form. Each password is decrypted
                /// with the edit name as the key, so Edit.Name must be assigned first. An exception
                /// stops parsing, and whatever was assigned before it is kept.
                /// </summary>
                public void ParseTokens(string str_toks)
                {
                    try
                    {
                        string[] toks = FTConvert.S2T(str_toks).Split(new char[] { ':' });
                        Edit.Name = toks[0];
                        // Assigning through Password also replaces Load.Name with the value
                        // derived from the password.
                        if (toks.Length > 1) Load.Password = TextCrypt.Decrypt(FTConvert.S2T(toks[1]), Edit.Name);
                        if (toks.Length > 2) Unload.Password = TextCrypt.Decrypt(FTConvert.S2T(toks[2]), Edit.Name);
                    }
                    catch { }
                }

                public override string ToString()
                {
                    return DisplayName;
                }

                /// <summary>
                /// Each Credential is built from a translation key that serves as its dialog title.
                /// </summary>
                public bool Enabled = true;

                public Credential Edit = new Credential("~MenuItemEditProfile");
                public Credential Load = new Credential("~MenuItemLoadProfile");
                public Credential Unload = new Credential("~OptionUnloadProfile");

                public class Credential
                {
                    string password;
                    string name;
                    public string Title;

                    public string Name { get { return name; } set { name = value; } }
                    /// <summary>
                    /// Setting Password overwrites Name with PasswordHash.Name of the new value, so
                    /// a Name set earlier is lost. Setting Name alone leaves the password
                    /// untouched.
                    /// </summary>
                    public string Password { get { return password; } set { password = value; name = PasswordHash.Name(value); } }

                    public Credential(string title)
                    {
                        Title = title;
                    }
                }

                #endregion profile
            }
        }


        /// <summary>
        /// A product catalogue: its entries and the file they came from, which may be null.
        /// </summary>
        public class CatalogueFile
        {
            public string file_name;
            public List<DkiDbStruct> list;

            public CatalogueFile(string file, List<XMLInOut.DkiDbStruct> l)
            {
                file_name = file;
                list = l;
            }

            public override string ToString()
            {
                // The list shows the file name without its extension; a catalogue without a file
                // shows a translated catalogue label instead.
                if (file_name != null) return Path.GetFileNameWithoutExtension(file_name);
                return "Zallevia " + SharedResources.TransProg("~LabelProductCatalogue");
            }
        }



        public partial class DkiDbStruct
        {
            public string link_type;
            string part_no;
            /// <summary>
            /// The upper-case and compact fields are caches filled by the property setters below,
            /// so lookups can match without regard to case or to the separators '-' and '/'.
            /// </summary>
            string partno_upper;
            string partno_compact;
            public List<XMLInOut.DkiDbStruct.CustomPartNumberEntry> entries;
            string alt_sym;
            string alt_sym_upper;
            string sym_name;
            string sym_upper;
            string sym_compact;
            public double value1;
            public double value2;
            public string text1;
            public string text2;
            public double value3;
            public double value4;
            public double value5;
            public string text3;
            string type_name;
            string type_upper;
            string type_compact;
            double numeric_value;
            string numeric_text;
            string code;
            string code_upper;
            string code_compact;
            string extra_text1;
            string extra_text2;
            string extra_text3;
            public string remark;
            public bool flag1;
            public bool flag2;
            public uint number;
            public uint count;
            public double weight;
            public string material;
            public string ident1;
            public string ident2;
            public double value6;
            public int value7;
            public string image;
            public List<int> images_v;
            public string accessory_part_nos;
            public List<string[]> rows;
            public System.Drawing.Color color;
            public System.Drawing.Color detail_color;
            public System.Drawing.Color color_s;
            public System.Drawing.Color bg_color_s;
            public string contact_info;
            public string info_id_s;

            /// <summary>
            /// Setting the part number caches an invariant upper-case copy. The compact copy
            /// without separators is built only when that copy contains '-' or '/'. For example,
            /// "ab-12/c" gives "AB-12/C" and "AB12C". A null value leaves both caches unchanged.
            /// </summary>
            public string partno { get { return part_no; } set {
                    part_no = value;
                    if (part_no != null)
                    {
                        partno_upper = part_no.ToUpperInvariant();
                        if (partno_upper.IndexOfAny("-/".ToCharArray()) >= 0) partno_compact = partno_upper.Replace("-", "").Replace("/", "");
                    }
                } }
            public string PartNoUpper { get { return partno_upper; } }
            public string PartNoCompact { get { return partno_compact; } }

            /// <summary>
            /// The upper-case copy here uses the current culture, unlike the invariant upper-casing
            /// in the other setters. A null value keeps the previous cached copy.
            /// </summary>
            public string AltSym { get { return alt_sym; } set { alt_sym = value; if (value != null) { alt_sym_upper = value.ToUpper(); } } }
            public string AltSymUpper { get { return alt_sym_upper; } }

            /// <summary>
            /// A null symbol clears SymUpper but does not reset SymCompact.
            /// </summary>
            public string sym { get { return sym_name; } set
                {
                    sym_name = value;
                    if (sym_name == null) sym_upper = null;
                    else
                    {
                        sym_upper = value.ToUpperInvariant();
                        if (sym_upper.IndexOfAny("-/".ToCharArray()) >= 0) sym_compact = sym_upper.Replace("-", "").Replace("/", "");
                    }
                } }

            /// <summary>
            /// dki selects the symbol name; otherwise the alternative symbol is returned.
            /// </summary>
            public string GetSym(bool dki) { if (!dki) return AltSym; return sym; }
            public string SymUpper { get { return sym_upper; } }
            public string SymCompact { get { return sym_compact; } }

            /// <summary>
            /// Requires a non-null value, because it is upper-cased directly. The compact copy is
            /// written only when the text contains '-' or '/'.
            /// </summary>
            public string type { get { return type_name; } set
                {
                    type_name = value;
                    type_upper = value.ToUpperInvariant();
                    if (type_upper.IndexOfAny("-/".ToCharArray()) >= 0) type_compact = type_upper.Replace("-", "").Replace("/", "");
                } }
            public string TypeUpper { get { return type_upper; } }
            public string TypeCompact { get { return type_compact; } }

            /// <summary>
            /// The text form uses the current culture, so 1.5 becomes "1,5" under a culture whose
            /// decimal separator is a comma.
            /// </summary>
            public double NumericValue { get { return numeric_value; } set { numeric_value = value; numeric_text = value.ToString(); } }
            public string NumericText { get { return numeric_text; } }

            /// <summary>
            /// Follows the same rules as type: non-null input, an invariant upper-case copy, and a
            /// compact copy only when a separator is present.
            /// </summary>
            public string Code { get { return code; } set
                {
                    code = value;
                    code_upper = value.ToUpperInvariant();
                    if (code_upper.IndexOfAny("-/".ToCharArray()) >= 0) code_compact = code_upper.Replace("-", "").Replace("/", "");
                } }
            public string CodeUpper { get { return code_upper; } }
        }
        #endregion

    }
}
