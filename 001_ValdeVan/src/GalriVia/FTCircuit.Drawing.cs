/*
 * Renders one circuit page onto a Graphics surface, or records PDF page numbers for its objects
 * during a PDF pass. DrawPage drives the work: under a lock on SharedResources._f3392_ it asks
 * _f2fe8_ which lines need an interrupted first or last segment, optionally collects wire
 * crossings, and then walks the components once per ZLocation value. Each visible component is
 * drawn with its selection frame, link arrow, connectors and connected lines. A watermark, the
 * dotted joins from DrawTerminalJoinLines and the global drawing cache follow. Static
 * SharedResources fields carry shared state: use_image_cache is saved and restored on every exit,
 * and _f3353_ is false while a page draws and true again afterwards. All three methods use the
 * same layer rule, taking the layer from _f399e_() when is_move_packed is set and skipping indexes
 * outside 0..255.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

namespace GalriVia
{
    /// <summary>
    /// aka interconnect diagram 
    /// </summary>
    public partial class FTCircuit
    {
        /// <summary>
        /// To ensure that connectors are not being signalled in all line and all 
        /// connector objects, just the first and the last TD
        /// </summary>
        public void _f2fe8_(out Dictionary<long, bool> interrupt_first_line_segment, out Dictionary<long, bool> interrupt_last_line_segment) 
        {
            // Both out dictionaries are created before anything can throw, so callers always get
            // two usable, possibly empty, maps even when the diagnosis check fails or an exception
            // is swallowed.
            interrupt_first_line_segment = new Dictionary<long, bool>();
            interrupt_last_line_segment = new Dictionary<long, bool>();
            try
            {
                // Entries are added only when _f3369_ returns true for Diagnosis; otherwise both
                // maps stay empty and DrawPage interrupts no line segment.
                if (SharedResources._f3369_(SharedResources._f3363_.Diagnosis))
                {
                    // Lookup from connector ID to connector across every component of this
                    // circuit, used to resolve the IDs held in ConnectorIDs.
                    Dictionary<long, GalriVia.FTConnector> all_connectors = new Dictionary<long, GalriVia.FTConnector>();
                    // Dictionary.Add throws on a repeated connector ID, and this catch ends the
                    // whole build loop, so connectors met after a duplicate are missing from the
                    // lookup and resolve to null below.
                    try
                    {
                        // The same buffer object is handed to every GetAllConnectors call in this
                        // loop.
                        List<GalriVia.FTConnector> connector_buffer = new List<GalriVia.FTConnector>();
                        foreach (FTComponent wp in this.Components)
                        {
                            foreach (FTConnector con in wp.GetAllConnectors(connector_buffer))
                            {
                                all_connectors.Add(con.ID, con);
                            }
                        }
                    }
                    catch { }
                    foreach (FTComponent component in this.Components)
                    {
                        try
                        {
                            // Components without _e16f_ or without ConnectorIDs add nothing to
                            // either map.
                            if (component._e16f_ == null || component._e16f_.ConnectorIDs == null) continue;
                            // When is_move_packed is set, the layer comes from the object returned by
                            // _f399e_ rather than from the component itself; the same rule is used
                            // for visibility checks everywhere in this file.
                            int layer = component.is_move_packed ? component._f399e_().GraphProps.layer : component.GraphProps.layer;
                            // Because && binds tighter than ||, a null layer entry counts as
                            // visible; only an index outside 0..255 or an existing layer with
                            // visible false skips the component, and the range test runs first so
                            // Layers is never indexed with, say, 300.
                            if (layer < 0 || layer > 255 || this.DrawingLayers.Layers[layer] != null && !this.DrawingLayers.Layers[layer].visible) continue;
                            // Only the first ID of ConnectorIDs is looked at; an empty array throws
                            // here and the per-component catch skips that component.
                            FTConnector t1 = all_connectors.ContainsKey(component._e16f_.ConnectorIDs[0]) ? all_connectors[component._e16f_.ConnectorIDs[0]] : null;
                            // t1 is null when the first ID is not in the lookup; connectors owned
                            // by a component of type _e164_ are ignored as well.
                            if (t1 != null && t1.component != null && t1.component.ClassType != FTObject.ObjectType._e164_)
                            {
                                if (component._e16f_.Recording && t1 != null)
                                {
                                    // A connector that has its own line marks that line's first
                                    // segment; failing that, the line of the connector it connects
                                    // to gets its last segment marked. Values are always true, and
                                    // DrawPage only tests keys, so marking the same line twice has
                                    // no further effect.
                                    if (t1.line != null)
                                    {
                                        interrupt_first_line_segment[t1.line.ID] = true;
                                    }
                                    else if (t1.connection != null && t1.connection.line != null)
                                    {
                                        interrupt_last_line_segment[t1.connection.line.ID] = true;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Joins terminals that carry the same normalised designation with dotted connection lines.
        /// screen_offset is the screen offset and zoom_factor the zoom; a point maps to (X * zoom_factor + screen_offset.X,
        /// Y * zoom_factor + screen_offset.Y), so center (10,20) at zoom 2 with offset (5,5) lands at (25,45).
        /// </summary>
        public void DrawTerminalJoinLines(Graphics g, PointD screen_offset, double zoom_factor) 
        {
            // When _f2db4_ is false the method draws nothing.
            if (this._f2db4_)
            {
                // Key is the designation after AdjustLabelCase normalisation, so designations that
                // normalise to the same text are grouped together.
                Dictionary<string, List<PointF>> termdesigs = new Dictionary<string, List<PointF>>();
                foreach (FTComponent t1 in this.Components)
                {
                    try
                    {
                        // Components without _f34d1_ or with an empty MoName never take part in
                        // joining.
                        if (t1._f34d1_ == null || String.IsNullOrEmpty(t1._f34d1_.MoName))
                        {
                            continue;
                        }
                        int layer = t1.is_move_packed ? t1._f399e_().GraphProps.layer : t1.GraphProps.layer;
                        if (layer < 0 || layer > 255 || this.DrawingLayers.Layers[layer] != null && !this.DrawingLayers.Layers[layer].visible)
                        {
                            continue;
                        }
                        FTConnector t2 = null;
                        // Only the single connector returned by GetVirtualConnector is used per component;
                        // components where it is null are skipped.
                        if ((t2 = t1.GetVirtualConnector()) != null)
                        {
                            string t3 = t2.designation;
                            if (!String.IsNullOrEmpty(t3))
                            {
                                // Normalising before the lookup means designations that differ
                                // only in what AdjustLabelCase changes share one list and get
                                // joined.
                                t3 = SharedResources.AdjustLabelCase(t3);
                                List<PointF> td;
                                if (termdesigs.ContainsKey(t3))
                                {
                                    td = termdesigs[t3];
                                }
                                else
                                {
                                    termdesigs.Add(t3, td = new List<PointF>());
                                }
                                PointD center = t2.Center;
                                // Points are stored already in screen coordinates, so the sorting
                                // and the half-pixel test below work in screen units.
                                td.Add(new PointF((float)(center.X * zoom_factor + screen_offset.X), (float)(center.Y * zoom_factor + screen_offset.Y)));
                            }
                        }
                    }
                    catch
                    { }
                }
                // Any exception for one component is swallowed per component above, so the groups
                // may hold only the components that succeeded.
                if (termdesigs.Count > 0)
                {
                    foreach (List<PointF> e in termdesigs.Values)
                    {
                        // A designation seen on a single connector has no partner and gets no
                        // line.
                        if (e.Count > 1)
                        {
                            // Sorting by screen X puts the polyline in left-to-right order;
                            // Math.Sign turns the float difference into -1, 0 or 1. Points with
                            // equal X have no guaranteed order after List.Sort.
                            e.Sort(delegate (PointF x, PointF y)
                            {
                                return Math.Sign(x.X - y.X);
                            });
                            // Capacity covers the worst case of each point adding itself plus two
                            // bend points.
                            List<PointF> linelist = new List<PointF>(e.Count * 3);
                            PointF p0 = e[0];
                            linelist.Add(p0);
                            foreach (PointF p in e)
                            {
                                // PointF equality compares coordinates, so a point identical to
                                // the previous one adds nothing.
                                if (p0 != p)
                                {
                                    // When the two points differ by more than half a unit on both
                                    // axes, the join is routed as horizontal, vertical, horizontal
                                    // through the middle X. For p0 (10,20) and p (30,40) it adds
                                    // (20,20) and (20,40) before (30,40); if only one axis
                                    // differs, the segment stays straight.
                                    if (Math.Abs(p0.X - p.X) > 0.5 && Math.Abs(p0.Y - p.Y) > 0.5)
                                    {
                                        linelist.Add(new PointF((p0.X + p.X) / 2f, p0.Y));
                                        linelist.Add(new PointF((p0.X + p.X) / 2f, p.Y));
                                    }
                                    linelist.Add(p);
                                    p0 = p;
                                }
                            }
                            // Each group is drawn as one dotted black polyline whose width is
                            // default_line_width scaled by zoom_factor.
                            FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLines(g, SharedResources.GetPen(Color.Black, SharedResources.default_line_width * zoom_factor, LineStyle.STY_DOT), linelist.ToArray());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the whole page at zoom zoom_factor, shifted by offset. Returns true only when drawing
        /// finished; false when it was cancelled through background_worker or an exception was caught. During
        /// a PDF pass it can fill PDFObjectRefPages instead of drawing.
        /// </summary>
        public bool DrawPage(Graphics g, long _fdd4_, SizeD offset, double zoom_factor, bool show_selection, bool use_drawing_cache, FTProject prj, object dummy_sp, BackgroundWorker background_worker) 
        {
            // The finally below sets _f3353_ back to true on every path, including the early
            // return on cancellation.
            try
            {
                // _f3353_ stays false for the whole draw.
                SharedResources._f3353_ = false;
                // One options object serves every component; the per-layer fields _f37d6_, _f22ee_
                // and _f22ed_ are overwritten for each component before it is drawn.
                FTComponent.ComponentGraphics.LayerInfo.ExtentOptions gDrawConfig = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                gDrawConfig.basic_unit = this.basic_unit ;
                gDrawConfig._f37d7_ = false;
                // The flag is saved here so that the cancellation return, the success return and
                // the exception path can each restore it.
                bool use_pdf_imagecache_backup = SharedResources.use_image_cache;
                string language = this._f2efc_(prj);
                // All drawing happens inside this lock, so two DrawPage calls that share
                // SharedResources._f3392_ never interleave their changes to the static flags and
                // caches.
                lock (SharedResources._f3392_)
                {
                    // This set reaches line.Draw only when FindWireCrossings reports lc as true.
                    HashSet<Point> _oblique_lines = new HashSet<Point>();
                    // With use_drawing_cache false the global image cache flag is turned off only
                    // until one of the restore points below.
                    if (!use_drawing_cache)
                    {
                        SharedResources.use_image_cache = false;
                    }
                    try
                    {
                        // During the PDF pass the page itself is registered under the circuit ID
                        // with the current page value _f337f_.
                        if (SharedResources._f337e_ && SharedResources.PDFObjectRefPages != null && SharedResources.pdf_doc != null)
                        {
                            SharedResources.PDFObjectRefPages[this.ID] = SharedResources._f337f_;
                        }
                        Dictionary<long, FTConnector> all_connectors = new Dictionary<long, FTConnector>();
                        try
                        {
                            List<FTConnector> connector_buffer = new List<FTConnector>();
                            foreach (FTComponent wp in this.Components)
                            {
                                foreach (FTConnector con in wp.GetAllConnectors(connector_buffer))
                                {
                                    all_connectors.Add(con.ID, con);
                                }
                            }
                        }
                        catch { }
                        Dictionary<long, bool> interrupt_first_line_segment;
                        Dictionary<long, bool> interrupt_last_line_segment;
                        // These sets decide the two interruption flags passed to each line.Draw
                        // call further down.
                        this._f2fe8_(out interrupt_first_line_segment, out interrupt_last_line_segment);
                        // The four crossing maps stay null and lc stays false unless _f2efd_(prj)
                        // returns a nonzero value.
                        Dictionary<int, List<Point>> lcof = null; Dictionary<int, List<Point>> lcov = null; Dictionary<int, List<Point>> lcnf = null; Dictionary<int, List<Point>> lcnv = null;bool lc = false;
                        if (this._f2efd_(prj) != 0) this.FindWireCrossings(_fdd4_, ref lcof, ref lcov, ref lcnf, ref lcnv, ref lc);
                        // Enum.GetValues returns the values in ascending numeric order, so each
                        // component is handled in the single pass for its own zLocation, and
                        // components of later values paint over earlier ones.
                        foreach (FTComponent.ComponentGraphics.ZLocation z_location in ((FTComponent.ComponentGraphics.ZLocation[])
                Enum.GetValues(typeof(FTComponent.ComponentGraphics.ZLocation))))
                        {
                            // A fresh connector buffer is used for each ZLocation pass.
                            List<GalriVia.FTConnector> connector_buffer = new List<FTConnector>();
                            foreach (FTComponent wp in this.Components)
                            {
                                if (wp.GraphProps.zLocation != z_location) continue;
                                int layer = wp.is_move_packed ? wp._f399e_().GraphProps.layer : wp.GraphProps.layer;
                                // Here a null layer entry is written out explicitly as visible; an
                                // index outside 0..255 is skipped before Layers is indexed.
                                if (layer < 0 || layer > 255) continue;
                                if (this.DrawingLayers.Layers[layer] == null || this.DrawingLayers.Layers[layer].visible)
                                {
                                    // Components with a nonzero snap_top or snap_bottom, Blockly
                                    // objects, and those for which _feca_(wp, _fdd4_) is false are
                                    // not drawn at all.
                                    if (wp.GraphProps.snap_top == 0 && wp.GraphProps.snap_bottom == 0 && wp.ClassType != GalriVia.FTObject.ObjectType.Blockly && _feca_(wp, _fdd4_))
                                    {
                                        // Cancellation is checked before each drawable component;
                                        // the method restores the cache flag, calls _f2e58_ and
                                        // returns false, and leaving the lock releases it.
                                        if (background_worker != null && background_worker.CancellationPending)
                                        {
                                            SharedResources.use_image_cache = use_pdf_imagecache_backup;
                                            this._f2e58_();
                                            return false;
                                        }
                                        // In the PDF reference pass nothing is drawn: the
                                        // component, each of its connectors, each connected line
                                        // and all their attributes are mapped to the current page,
                                        // and continue skips the drawing, the selection frame and
                                        // the connector drawing for this component.
                                        if (SharedResources._f337e_ && SharedResources.pdf_doc != null)
                                        {
                                            if (SharedResources.PDFObjectRefPages != null && SharedResources.pdf_doc != null)
                                            {
                                                SharedResources.PDFObjectRefPages[wp.ID] = SharedResources._f337f_;
                                                foreach (FTConnector con in wp.GetAllConnectors(connector_buffer))
                                                {
                                                    SharedResources.PDFObjectRefPages[con.ID] = SharedResources._f337f_;
                                                    if (con.line != null)
                                                    {
                                                        SharedResources.PDFObjectRefPages[con.line.ID] = SharedResources._f337f_;
                                                        foreach (FTComponent.ComponentAttribute attrib in con.line.AllAttributes)
                                                        {
                                                            SharedResources.PDFObjectRefPages[attrib.ID] = SharedResources._f337f_;
                                                        }
                                                    }
                                                }
                                                foreach (FTComponent.ComponentAttribute attrib in wp.AllAttributes)
                                                {
                                                    SharedResources.PDFObjectRefPages[attrib.ID] = SharedResources._f337f_;
                                                }
                                            }
                                            continue;
                                        }
                                        // These defaults mean no layer override: thickness -1, a
                                        // transparent colour and STY_NO_VALUE style; a null layer
                                        // entry leaves them unchanged.
                                        double layer_thickness = -1;
                                        Color layer_color = System.Drawing.Color.Transparent;
                                        LineStyle layer_style = LineStyle.STY_NO_VALUE;
                                        if (this.DrawingLayers.Layers[layer] != null)
                                        {
                                            layer_thickness = this.DrawingLayers.Layers[layer].lineWidth;
                                            layer_color = this.DrawingLayers.Layers[layer].color;
                                            layer_style = this.DrawingLayers.Layers[layer]._f986_;
                                        }
                                        // The origin is shifted by the page offset so that the
                                        // Draw calls below can use PointF(0,0); it is put back
                                        // before the connectors are drawn.
                                        PointD old_origin = wp.GraphProps.origin;
                                        wp.GraphProps.origin -= offset;
                                        try
                                        {
                                            // A component counts as fixed when it has no layers,
                                            // or a single layer whose _f37e1_ is null, has no text
                                            // box and is not of type _e166_, _ec8_ or Bitmap.
                                            // Among fixed components only type _e164_ draws
                                            // anything below.
                                            bool fixed_element = (wp.GraphProps.Layers.Length < 1 || wp.GraphProps.Layers.Length < 2 && wp.GraphProps.Layers[0]._f37e1_ == null)
                                                && wp.GraphProps.text_box == null && wp.ClassType != GalriVia.FTObject.ObjectType._e166_ && wp.ClassType != GalriVia.FTObject.ObjectType._ec8_ && wp.ClassType != GalriVia.FTObject.ObjectType.Bitmap;

                                            #region draw fixed elements
                                            if (fixed_element)
                                            {
                                                if (wp.ClassType == GalriVia.FTObject.ObjectType._e164_)
                                                {
                                                    if (wp.GraphProps._f22f3_ == GalriVia.FTComponent.ComponentGraphics.TriConStyle.Normal)
                                                    {
                                                        // The Normal style fills a dot of diameter 5.0625 at
                                                        // an inset of (width - diameter) / 2. For width 9
                                                        // the inset is 1.96875, and the same value is used
                                                        // on Y, so the dot sits in the middle of a square
                                                        // extent.
                                                        double crossing_dia = 5.0625;
                                                        double x_crossing = (wp.GraphProps.extent.Width - crossing_dia) / 2; 
                                                        // The layer colour is used unless it is transparent,
                                                        // in which case the dot is black.
                                                        System.Drawing.SolidBrush brush = SharedResources.GetBrush(!FTCompare.AreColorsSame(layer_color, Color.Transparent) ? layer_color : Color.Black);
                                                        FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.FillEllipse(g, brush, (float)((wp.GraphProps.origin.X + x_crossing) * zoom_factor), (float)((wp.GraphProps.origin.Y + x_crossing) * zoom_factor), (float)(crossing_dia * zoom_factor), (float)(crossing_dia * zoom_factor));
                                                    }
                                                    else if (wp.GraphProps._f22f3_ == GalriVia.FTComponent.ComponentGraphics.TriConStyle.Small)
                                                    {
                                                        // The Small style uses the same inset rule with a
                                                        // diameter of 3.
                                                        double crossing_dia = 3;
                                                        double x_crossing = (wp.GraphProps.extent.Width - crossing_dia) / 2;
                                                        System.Drawing.SolidBrush brush = SharedResources.GetBrush(!FTCompare.AreColorsSame(layer_color, Color.Transparent) ? layer_color : Color.Black);
                                                        FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.FillEllipse(g, brush, (float)((wp.GraphProps.origin.X + x_crossing) * zoom_factor), (float)((wp.GraphProps.origin.Y + x_crossing) * zoom_factor), (float)(crossing_dia * zoom_factor), (float)(crossing_dia * zoom_factor));
                                                    }
                                                    else if (wp.GraphProps._f22f3_ == GalriVia.FTComponent.ComponentGraphics.TriConStyle.Circle)
                                                    {
                                                        System.Drawing.Pen pen = SharedResources.GetPen(!FTCompare.AreColorsSame(layer_color, Color.Transparent) ? layer_color : Color.Black);
                                                        // The Circle style draws only an outline inset by 3
                                                        // units on every side; an extent of 20x20 gives a
                                                        // 14x14 ellipse at origin + 3.
                                                        FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawEllipse(g, pen, (float)((wp.GraphProps.origin.X + 3) * zoom_factor), (float)((wp.GraphProps.origin.Y + 3) * zoom_factor), (float)((wp.GraphProps.extent.Width - 6) * zoom_factor), (float)((wp.GraphProps.extent.Height - 6) * zoom_factor));
                                                    }
                                                }
                                            } else
                                            #endregion
                                            #region draw all other sort of FT objects in a diagram
                                            {
                                                // Only a positive layer line width overrides the
                                                // component's width; otherwise -1 is passed.
                                                if (layer_thickness > 0)
                                                {
                                                    gDrawConfig._f37d6_ = layer_thickness;
                                                }
                                                else
                                                {
                                                    gDrawConfig._f37d6_ = -1;
                                                }
                                                gDrawConfig._f22ee_ = layer_color;
                                                gDrawConfig._f22ed_ = layer_style;
                                                try
                                                {
                                                    // Link targets are only resolved when a PDF writer
                                                    // and a project with circuits exist and the
                                                    // component has a text box; pdf_link_page is reset to 0
                                                    // first so a stale page from an earlier export
                                                    // cannot remain.
                                                    if (SharedResources.pdf_doc != null && prj != null && prj.circuit_tree != null && wp.GraphProps.text_box != null )
                                                    {
                                                        // The link rules below write pdf_link_page only on a
                                                        // match, so a component with no match is left at 0.
                                                        wp.GraphProps.text_box.pdf_link_page = 0;
                                                        // The link rules below run in a fixed order and each
                                                        // match overwrites pdf_link_page, so the last matching
                                                        // rule decides the target page.
                                                        if (SharedResources.PDFObjectRefPages != null && wp.ClassType == FTObject.ObjectType.Text && wp.GraphProps.text_box != null && wp.GraphProps.text_box.TextLines != null)
                                                        {
                                                            // First rule: a text box with exactly one LinkId
                                                            // that is already registered in PDFObjectRefPages
                                                            // links to that ID's page.
                                                            if(wp.GraphProps.text_box.LinkIds != null && wp.GraphProps.text_box.LinkIds.Length == 1 && SharedResources.PDFObjectRefPages.ContainsKey(wp.GraphProps.text_box.LinkIds[0]))
                                                            {
                                                                wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[wp.GraphProps.text_box.LinkIds[0]];
                                                            }
                                                            try
                                                            {
                                                                string link_refs = wp.GetAttributeValue("link-refs");
                                                                string content_info = wp.GetAttributeValue("content-info");
                                                                long ref_id;
                                                                // Second rule: a link-refs value starting with "O"
                                                                // is cut at the first ';', and the digits after the
                                                                // "O" become the reference ID, so "O1234;x" gives
                                                                // 1234. Parse failures and other exceptions end this
                                                                // rule through its own catch.
                                                                if (link_refs != null && link_refs.StartsWith("O") && long.TryParse(link_refs.Split(";".ToCharArray())[0].Substring(1), out ref_id))
                                                                {
                                                                    if (SharedResources.PDFObjectRefPages.ContainsKey(ref_id))
                                                                    {
                                                                        wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[ref_id];
                                                                    }
                                                                    if(content_info != null)
                                                                    {
                                                                        GalriVia.FTCircuit co;
                                                                        // The referenced object is searched in the whole
                                                                        // project when one is given, otherwise only in this
                                                                        // circuit; its value for the content-info property
                                                                        // in the page language becomes the link text when it
                                                                        // is not empty.
                                                                        GalriVia.FTObject ref_object = (prj == null) ? this._f2fe1_(ref_id) : prj._f2fe1_(ref_id, out co);
                                                                        if (ref_object != null)
                                                                        {
                                                                            string y = ref_object.GetValueForPropertyString(language, content_info);
                                                                            if (!String.IsNullOrEmpty(y))
                                                                            {
                                                                                wp.GraphProps.text_box.pdf_link_text = y;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch { }
                                                            // Rules for a text attached to a component each
                                                            // overwrite the page found by earlier rules when
                                                            // they match.
                                                            if (wp.attached_object != null && wp.attached_object is FTComponent)
                                                            {
                                                                FTComponent rhs = (FTComponent)wp.attached_object;
                                                                // For a terminal, the search looks in every circuit
                                                                // for a terminal assignment diagram whose text
                                                                // equals the terminal's _f1080_. The break leaves
                                                                // only the inner loop, so a match in a later circuit
                                                                // overwrites an earlier one.
                                                                if (rhs.ClassType == FTObject.ObjectType._e165_ && rhs._e165_ != null )//is terminal
                                                                {
                                                                    //iterate all circuits
                                                                    foreach(object circuit in prj.circuit_tree)
                                                                    {
                                                                        //search for a TAD with the same _f1080_ (terminal diagram index)
                                                                        foreach (FTComponent kvp in ((GalriVia.FTCircuit)circuit).Components)
                                                                        {
                                                                            if (kvp.GraphProps.text_box != null && kvp.GraphProps.text_box.IsTerminalAssignmentDiagram && kvp.GraphProps.text_box.TerminalAssignmentDiagram != null 
                                                                                && rhs._e165_._f1080_ == kvp.GraphProps.text_box.TerminalAssignmentDiagram.text
                                                                                && SharedResources.PDFObjectRefPages.ContainsKey(kvp.ID)) //might be a terminal 
                                                                            {
                                                                                wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[kvp.ID];
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                // Cable: the link goes to a cable map whose index
                                                                // matches the cable's DefaultText.
                                                                if (rhs.ClassType == FTObject.ObjectType.Cable && rhs.Cable != null)
                                                                {
                                                                    //iterate all circuits
                                                                    foreach(object circuit in prj.circuit_tree)
                                                                    {
                                                                        //search for a CAD with the same CableMap.text index
                                                                        foreach (FTComponent kvp in ((GalriVia.FTCircuit)circuit).Components)
                                                                        {
                                                                            // The break again ends only the current circuit's
                                                                            // loop, so the last circuit with a matching cable
                                                                            // map decides the page.
                                                                            if (kvp.GraphProps.text_box != null && kvp.GraphProps.text_box._f3693_ && kvp.GraphProps.text_box.CableMap != null 
                                                                                && rhs.Cable.DefaultText == kvp.GraphProps.text_box.CableMap.text
                                                                                && SharedResources.PDFObjectRefPages.ContainsKey(kvp.ID)) //might be a cable map
                                                                            {
                                                                                wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[kvp.ID];
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                // For an _e164_ component with _f35c2_ set, every
                                                                // component from _f19c6_ whose PotentialTarget name
                                                                // equals this one and is registered overwrites the
                                                                // page, so the last such match wins.
                                                                if(rhs.ClassType == FTObject.ObjectType._e164_  && rhs._f35c2_) //Check if it is a custom net name
                                                                {
                                                                    //Search for all nets
                                                                    string custom_net_name = rhs._f3519_(FTConst.PotentialTarget);
                                                                    if (!String.IsNullOrEmpty(custom_net_name))
                                                                    {
                                                                        FTComponent[] nets = this._f19c6_(GalriVia.FTObject.SymbolType.NA, false,rhs.ID, prj);
                                                                        if (nets != null)
                                                                        {
                                                                            foreach (FTComponent net_t in nets)
                                                                            {
                                                                                string net_n = net_t._f3519_(FTConst.PotentialTarget);
                                                                                if (!String.IsNullOrEmpty(net_n) && custom_net_name == net_n)
                                                                                {
                                                                                    if (SharedResources.PDFObjectRefPages.ContainsKey(net_t.ID))
                                                                                    {
                                                                                        wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[net_t.ID];
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                //Also search for terminals
                                                                if(!String.IsNullOrEmpty(rhs._f35c0_))
                                                                {
                                                                    //and find a unique connection point layer
                                                                    FTComponent[] layer_components = prj.circuit_tree._f2db_(true);
                                                                    // More than one component must come back from
                                                                    // _f2db_; every other component with the same
                                                                    // _f35c0_ value that is registered overwrites the
                                                                    // page, so the last in array order wins.
                                                                    if (layer_components != null && layer_components.Length > 1)
                                                                    {
                                                                        string connection_layer = rhs._f35c0_;
                                                                        foreach (FTComponent e in layer_components)
                                                                        {
                                                                            if (!ReferenceEquals(rhs, e) && e._f35c0_ == connection_layer && SharedResources.PDFObjectRefPages.ContainsKey(e.ID))
                                                                            {
                                                                                wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[e.ID];
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                // A positive _f9de_ that is registered links
                                                                // straight to that object's page.
                                                                if (rhs._f9de_ > 0 && SharedResources.PDFObjectRefPages.ContainsKey(rhs._f9de_))
                                                                {
                                                                    wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[rhs._f9de_];
                                                                }
                                                                {
                                                                    FTCircuit tdummy = this;
                                                                    // tdummy starts as this but is replaced through the
                                                                    // out parameter; the page is taken only when exactly
                                                                    // one component comes back for rhs.ID.
                                                                    GalriVia.FTComponent[] tt = prj._f2fdf_(rhs.ID, out tdummy);
                                                                    if (tt != null && tt.Length == 1 && SharedResources.PDFObjectRefPages.ContainsKey(tt[0].ID))
                                                                    {
                                                                        wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[tt[0].ID];
                                                                    }
                                                                    FTConnector lnk = rhs.GetVirtualConnector();
                                                                    if (lnk != null)
                                                                    {
                                                                        // The virtual connector's counterpart links to its
                                                                        // owning component's page only when exactly one
                                                                        // connector is returned.
                                                                        FTConnector[] tlnk = prj._f2fe0_(lnk.ID, out tdummy);
                                                                        if (tlnk != null && tlnk.Length == 1 && SharedResources.PDFObjectRefPages.ContainsKey(tlnk[0].component.ID))
                                                                        {
                                                                            wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[tlnk[0].component.ID];
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // For a text attached to a connector, a positive,
                                                            // registered _f3a7c_ on its _f3a98_ decides the
                                                            // page.
                                                            if (wp.attached_object != null && wp.attached_object is FTConnector)
                                                            {
                                                                FTConnector rhs = (FTConnector)wp.attached_object;
                                                                if (rhs._f3a98_ != null && rhs._f3a98_._f3a7c_ > 0 && SharedResources.PDFObjectRefPages.ContainsKey(rhs._f3a98_._f3a7c_))
                                                                {
                                                                    wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[rhs._f3a98_._f3a7c_];
                                                                }
                                                            }
                                                            {
                                                                // This last rule runs for every text component in
                                                                // the pass and repeats the _f35c0_ search for the
                                                                // component returned by _f399d_, so a match here
                                                                // overrides all earlier rules.
                                                                FTComponent rhs_ = wp._f399d_();
                                                                if (!String.IsNullOrEmpty(rhs_._f35c0_))
                                                                {
                                                                    //and find a unique connection point layer
                                                                    FTComponent[] layer_components = prj.circuit_tree._f2db_(true);
                                                                    if (layer_components != null && layer_components.Length > 1)
                                                                    {
                                                                        string connection_layer = rhs_._f35c0_;
                                                                        foreach (FTComponent e in layer_components)
                                                                        {
                                                                            if (!ReferenceEquals(rhs_, e) && e._f35c0_ == connection_layer && SharedResources.PDFObjectRefPages.ContainsKey(e.ID))
                                                                            {
                                                                                wp.GraphProps.text_box.pdf_link_page = SharedResources.PDFObjectRefPages[e.ID];
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                                // The component's own graphics are drawn only when
                                                // _f3978_ is null.
                                                if (wp._f3978_ == null )
                                                {
                                                    // For MoName values starting with "ET.Source." the
                                                    // drawing runs with _f37db_ set to false, and the
                                                    // flag is set back to true afterwards rather than to
                                                    // its earlier value.
                                                    if (wp._f34d1_ != null && wp._f34d1_.MoName != null && wp._f34d1_.MoName.StartsWith("ET.Source."))
                                                    {
                                                        gDrawConfig._f37db_ = false;
                                                        wp.GraphProps.Draw(g, zoom_factor, new PointF(0, 0), gDrawConfig);
                                                        gDrawConfig._f37db_ = true;
                                                    }
                                                    else
                                                    {
                                                        wp.GraphProps.Draw(g, zoom_factor, new PointF(0, 0), gDrawConfig);
                                                    }
                                                }
                                                // Components with _f35c4_ also get DrawChartElement,
                                                // which uses the global drawing cache that is
                                                // flushed at the end of DrawPage.
                                                if (wp._f35c4_)
                                                {//Also draw the props for CA
                                                    wp.DrawChartElement(g, null, SharedResources.global_drawing_cache, zoom_factor, this.basic_unit, new Point(), false, this._f2dcc_, this._f2dbc_, this, false);
                                                }
                                            }
                                            #endregion

                                            // The selection frame is drawn only when
                                            // show_selection is set and the component is in the
                                            // Selected state.
                                            if ( show_selection && (wp.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Selected))
                                            {
                                                System.Drawing.SolidBrush dBrush = SharedResources._fee1_;
                                                System.Drawing.Pen dPen = SharedResources._fee2_;
                                                // Offsets of 0 are correct here because the origin
                                                // is still shifted by the page offset.
                                                System.Drawing.Rectangle rect = wp.GraphProps.GetRectangle(0.0, 0.0, zoom_factor);

                                                // At 0 or 180 degrees the unrotated rectangle
                                                // already matches the component.
                                                if (FTCompare._f3bf1_(wp.GraphProps.rotation, (float)0.0) || FTCompare._f3bf1_(wp.GraphProps.rotation, (float)180.0))
                                                {
                                                    g.FillRectangle(dBrush, rect);
                                                    g.DrawRectangle(dPen, rect);
                                                }
                                                else
                                                    if (FTCompare._f3bf1_(wp.GraphProps.rotation, (float)90.0) || FTCompare._f3bf1_(wp.GraphProps.rotation, (float)270.0))
                                                {
                                                    // At 90 or 270 degrees width and height swap around
                                                    // the same centre; rect (10,10,40,20) has centre
                                                    // (30,20) and becomes (20,0,20,40).
                                                    System.Drawing.Rectangle rotated_rect = new System.Drawing.Rectangle(rect.X + (rect.Width / 2) - (rect.Height / 2), rect.Y + (rect.Height / 2) - (rect.Width / 2), rect.Height, rect.Width);
                                                    g.FillRectangle(dBrush, rotated_rect);
                                                    g.DrawRectangle(dPen, rotated_rect);
                                                }
                                                else
                                                {
                                                    // Other angles use the polygon that _f3599_ computes
                                                    // from the rectangle and the rotation.
                                                    System.Drawing.Point[] polygon = FTObject._f3599_(rect, wp.GraphProps.rotation);
                                                    polygon = FTObject._f3599_(rect, wp.GraphProps.rotation);
                                                    g.FillPolygon(dBrush, polygon);
                                                    g.DrawPolygon(dPen, polygon);
                                                }
                                            }

                                            if (wp.ClassType == FTObject.ObjectType._e165_ && wp._e165_ != null)
                                            {// draw telemechanical context link
                                                // The link thickness falls back to
                                                // default_line_width when the first primitive of the
                                                // first layer cannot be read.
                                                double lnk_thk = SharedResources.default_line_width;
                                                try
                                                {
                                                    lnk_thk = wp.GraphProps.Layers[0]._f37e1_[0].thickness;
                                                }
                                                catch { }
                                                PointF[] arrow;
                                                PointF[] link_line;
                                                // The arrow and the link line are drawn only when
                                                // _f2feb_ returns true, and both come from it in
                                                // screen coordinates.
                                                if (this._f2feb_(wp, zoom_factor, 0, 0, lnk_thk, out arrow, out link_line))
                                                {
                                                    Color lnk_color = Color.Black;
                                                    // The component colour replaces black unless ColorIsTransparent
                                                    // says it has none; a non-transparent layer colour
                                                    // overrides both.
                                                    if (!FTCompare.ColorIsTransparent(wp.GraphProps.color))
                                                    { 
                                                        lnk_color = wp.GraphProps.color;
                                                    }
                                                    // The line and the arrow head use the same colour
                                                    // choice, so a non-transparent layer colour
                                                    // overrides both the component colour and black.
                                                    System.Drawing.Pen link_pen = SharedResources.GetPen(!FTCompare.AreColorsSame(layer_color, Color.Transparent) ? layer_color : lnk_color, lnk_thk * zoom_factor);
                                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.DrawLine(g, link_pen, link_line[0], link_line[1]);
                                                    FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.FillPolygon(g, SharedResources.GetBrush(!FTCompare.AreColorsSame(layer_color, Color.Transparent) ? layer_color : lnk_color), arrow);
                                                }
                                            }

                                            // The origin is restored here, before connectors are
                                            // drawn, so the connectors and lines use the
                                            // component's real position.
                                            wp.GraphProps.origin = old_origin;
                                            // Connectors and their lines are drawn right after
                                            // their component, in the same ZLocation pass.
                                            foreach (FTConnector con in wp.GetAllConnectors(connector_buffer))
                                            {
                                                if ( con.GraphProps.visible)
                                                {
                                                    con.Draw(g, zoom_factor, new PointF(0, 0));
                                                }
                                                FTLine line = con.line;
                                                if (line != null && line.GraphProps.point != null )
                                                {
                                                    int layerid = line.GraphProps.layer;
                                                    // An out-of-range line layer skips only this
                                                    // connector's line; continue moves on to the next
                                                    // connector.
                                                    if(layerid < 0 || layerid > 255)
                                                    {
                                                        continue;
                                                    }
                                                    if (this.DrawingLayers.Layers[layerid] == null || this.DrawingLayers.Layers[layerid].visible)
                                                    {
                                                        double line_width = line.GraphProps.thickness;
                                                        Color line_color = line.GraphProps.color;
                                                        LineStyle line_style = line.GraphProps.style;
                                                        if (this.DrawingLayers.Layers[layerid] != null)
                                                        {
                                                            FTCircuit.DrawingLayer drawing_layer = this.DrawingLayers.Layers[layerid];
                                                            // Each layer property overrides the line on its own:
                                                            // width when it is zero or more, colour when it is
                                                            // not transparent, style when it is not
                                                            // STY_NO_VALUE. Component layers above, by contrast,
                                                            // need a positive width.
                                                            if (drawing_layer.lineWidth >= 0) line_width = drawing_layer.lineWidth;
                                                            if (!FTCompare.AreColorsSame(drawing_layer.color, Color.Transparent)) line_color = drawing_layer.color;
                                                            if (drawing_layer._f986_ != LineStyle.STY_NO_VALUE) line_style = drawing_layer._f986_;
                                                        }
                                                        System.Drawing.Pen line_pen = SharedResources.GetPen(zoom_factor, line_color, zoom_factor * line_width, line_style);
                                                        // The page offset is passed as a screen shift of
                                                        // -offset times zoom; the two interruption flags
                                                        // come from the key sets of _f2fe8_, and the
                                                        // crossing maps and _oblique_lines come from
                                                        // FindWireCrossings.
                                                        line.Draw(g, line_pen, new SizeD(con.Origin.X + 5, con.Origin.Y + 5), 1, 1, zoom_factor, this.basic_unit , new SizeD(-offset.Width * zoom_factor, -offset.Height * zoom_factor)._f332a_(), -1, show_selection && (line.GraphProps.state == FTLine.LineGraphics.State.Selected) ? SharedResources._fee1_ : null, interrupt_first_line_segment.ContainsKey(line.ID), interrupt_last_line_segment.ContainsKey(line.ID), false,
                                                            lcof, lcov, lcnf, lcnv, lc ? _oblique_lines : null);
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            #region draw watermark
                            // A watermark is added when either the global flag or this circuit's
                            // flag is set.
                            if (SharedResources._f2da9_ || this._f2da9_)
                            {
                                try
                                {
                                    // It is drawn once, in the Foreground pass, and not during the
                                    // PDF reference pass.
                                    if (z_location == FTComponent.ComponentGraphics.ZLocation.Foreground)
                                    {
                                        if (!SharedResources._f337e_ || SharedResources.pdf_doc == null)
                                        {
                                            // The target area is the visible clip, or the current
                                            // PDF page size when a PDF document exists.
                                            RectangleF _qrc = g.VisibleClipBounds;
                                            if (SharedResources.pdf_doc != null)
                                            {
                                                _qrc = new RectangleF(0, 0, (float)SharedResources.pdf_doc.CurrentPageWidth, (float)SharedResources.pdf_doc.CurrentPageHeight);
                                            }
                                            // The watermark appears only when the target is larger
                                            // than 200 and the circuit's real extent is larger
                                            // than 400 in both dimensions.
                                            if (_qrc.Width > ( 200) && _qrc.Height > (200 ))
                                            {
                                                RectangleD extent = this.GetRealExtent();
                                                if (extent.Width > (400) && extent.Height > (400))
                                                { 
                                                    // The image is loaded from the resource "wm.png"
                                                    // stored next to this type and disposed after the
                                                    // drawing.
                                                    using (System.Drawing.Bitmap watermark = new Bitmap(this.GetType(), "wm.png"))
                                                    {
                                                        //aspect ratio transformation in relation to the visible clip dimensions
                                                        //this bitmap must fit into the active camera frame / target size 
                                                        float _qsize_width = (float)_qrc.Width;
                                                        float _qsize_height = (float)_qrc.Height;
                                                        float _qsize_x = 0;
                                                        float _qsize_y = 0;
                                                        //eventually transform it to fit the visible clip
                                                        float _qratio_width = (float)watermark.Width / (float)_qrc.Width;
                                                        float _qratio_height = (float)watermark.Height / (float)_qrc.Height;
                                                        if (_qratio_width > _qratio_height)
                                                        {
                                                            _qsize_height = _qsize_width * (float)watermark.Height / (float)watermark.Width;
                                                            _qsize_y = ((float)_qrc.Height - _qsize_height) / 2;
                                                        }
                                                        else
                                                        {
                                                            _qsize_width = _qsize_height * (float)watermark.Width / (float)watermark.Height;
                                                            _qsize_x = ((float)_qrc.Width - _qsize_width) / 2;
                                                        }
                                                        if (SharedResources.pdf_doc != null)
                                                        {
                                                            // For PDF output the scale is OldDPI * 1.5 / 100,
                                                            // capped at zoom_factor * 1.5; OldDPI 100 at zoom
                                                            // 0.5 gives 1.5, which is capped to 0.75.
                                                            double dpi_faktor1 = SharedResources.pdf_doc.OldDPI * 1.5 / 100.0;
                                                            if (dpi_faktor1 > (zoom_factor * 1.5))
                                                            {
                                                                dpi_faktor1 = (zoom_factor * 1.5);
                                                            }
                                                            // A copy of the image carries the graphics
                                                            // resolution so that the PDF writer sizes it from
                                                            // the scaled rectangle.
                                                            using (System.Drawing.Bitmap scaled = new System.Drawing.Bitmap(watermark, watermark.Width, watermark.Height))
                                                            {
                                                                scaled.SetResolution(g.DpiX, g.DpiY);
                                                                SharedResources.pdf_doc.DrawImage(scaled, _qsize_x * dpi_faktor1, _qsize_y * dpi_faktor1, (int)(_qsize_width * dpi_faktor1), (int)(_qsize_height * dpi_faktor1));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // On screen the size is scaled by the larger ratio
                                                            // of clip bounds to visible clip bounds, and only
                                                            // when both clip origins are above -100; otherwise
                                                            // the factor stays 1.
                                                            double zoom_quotient = 1;
                                                            if (g.ClipBounds.X > -100)
                                                            {
                                                                if (g.ClipBounds.Y > -100)
                                                                {
                                                                    zoom_quotient = Math.Max(g.ClipBounds.Width / g.VisibleClipBounds.Width, g.ClipBounds.Height / g.VisibleClipBounds.Height);
                                                                }
                                                            }
                                                            g.DrawImage(watermark, _qsize_x, _qsize_y, (int)(_qsize_width * zoom_quotient), (int)(_qsize_height * zoom_quotient));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            #endregion
                        }
                        #region add draw terminal connector lines
                        // The terminal join lines are drawn after all ZLocation passes, so they
                        // lie on top of every component, and the page offset is passed already in
                        // screen units.
                        this.DrawTerminalJoinLines(g, new PointD(-offset.Width * zoom_factor, -offset.Height * zoom_factor), zoom_factor);
                        #endregion
                        //add the global cache to screen
                        if(SharedResources.global_drawing_cache != null)
                        {
                            SharedResources.global_drawing_cache.Draw(g, 0, 0, new RectangleD());
                            SharedResources.global_drawing_cache.Clear(true);
                        }
                        // On success the cache flag is restored and _f2e58_ is called before
                        // returning true.
                        SharedResources.use_image_cache = use_pdf_imagecache_backup;
                        this._f2e58_();
                        return true;
                    }
                    catch
                    {
                    }
                    // This is reached only after an exception in the drawing block; it restores
                    // the flag and calls _f2e58_, and the method then returns false.
                    SharedResources.use_image_cache = use_pdf_imagecache_backup;
                    this._f2e58_();
                }
            }
            catch
            {
            }
            finally
            {
                // This runs after every exit path, including the return from inside the lock.
                SharedResources._f3353_ = true;
            }
            return false;
        }
	}
}
