/*
 * Prints circuit pages and parts lists one page per PrintPage call, and also handles zoom,
 * rotation, the library window, page descriptions, circuit renumbering, part-database lookups and
 * the part picker for the main form. printDocument_BeginPrint must run first: it fills the queue
 * _f2383_ with circuit items and zeroes the tile offset _f1e5b_ and the parts-list counters
 * _f1e5c_ and _f1e5d_. Each printDocument_PrintPage call works on the queue head, prints one tile
 * of its circuit or one parts-list page, advances that shared state, and removes the item once it
 * is finished, ending the job when the queue is empty. Database lists are cached in _f229d_ by
 * file name and reused by printing, the lookup methods and the part picker. The grid-row array
 * _f1965_ is shared with a background worker under the lock _f1e8e_.
 */
using ValdeVan.Common;
using ValdeVan.Common.Controls;
using ValdeVan.FluidTools.FlexList.Adapter;
using FTDataBase;
using GalriVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static GalriVia.FTCircuit;
using static GalriVia.SharedResources;
using static GalriVia.XMLInOut;

namespace FluidTools
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// Runs once per printed page. A null sender marks a preview pass: clipping, layer
        /// overrides, regeneration and circuit drawing are skipped, but the tile offsets still
        /// advance, so the preview reaches the same page count as real printing.
        /// </summary>
        public void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Returns before HasMorePages is set, so it keeps its default false and the job stops
            // after this call.
            if (_f1e70_.IsCancellationRequested)
                return;

            // X and Y hold the printable width and height. Paper and printable sizes come from
            // _f1e67_ when it is set, otherwise from the page settings, which give them in
            // hundredths of an inch.
            PointF pt_prnt_area = new PointF();
            int width_paper, height_paper;
            if (_f1e67_ != null)
            {
                var size = _f1e67_.MyPaperSize();
                width_paper = size.Width;

                size = _f1e67_.MyPaperSize();
                height_paper = size.Height;

                var area = _f1e67_.MyPrintableArea();
                pt_prnt_area.X = area.Width;

                area = _f1e67_.MyPrintableArea();
                pt_prnt_area.Y = area.Height;
            }
            else
            {
                width_paper = e.PageSettings.PaperSize.Width;
                height_paper = e.PageSettings.PaperSize.Height;

                var area = e.PageSettings.PrintableArea;
                pt_prnt_area.X = area.Width;

                area = e.PageSettings.PrintableArea;
                pt_prnt_area.Y = area.Height;
                // When the reported printable width is more than 100 units away from the paper
                // width minus both hard margins, both printable dimensions are rebuilt from the
                // paper size. Only the width is tested. Example: paper width 827, HardMarginX 20
                // and PrintableArea width 600 give 827 - 40 - 600 = 187 > 100, so X becomes 787.
                if (Math.Abs(e.PageSettings.PaperSize.Width - (2f * e.PageSettings.HardMarginX) - pt_prnt_area.X) > 100)
                {
                    pt_prnt_area.X = e.PageSettings.PaperSize.Width - (2f * e.PageSettings.HardMarginX);
                    pt_prnt_area.Y = e.PageSettings.PaperSize.Height - (2f * e.PageSettings.HardMarginY);
                }
            }

            // Landscape margin bounds combined with a portrait printable area swap both the paper
            // and printable dimensions, so every later extent calculation uses the landscape
            // orientation.
            if (e.MarginBounds.Width > e.MarginBounds.Height && pt_prnt_area.X < pt_prnt_area.Y)
            {
                var tmp = width_paper;
                width_paper = height_paper;
                height_paper = tmp;
                var ftmp = pt_prnt_area.X;
                pt_prnt_area.X = pt_prnt_area.Y;
                pt_prnt_area.Y = ftmp;
            }

            bool preview = false;
            if (sender == null)
                preview = true;

            try
            {
                // A null or empty queue ends the job at once. This happens when BeginPrint found
                // nothing to print.
                if (printDocument != null)
                {
                    if (_f2383_ == null)
                    {
                        e.HasMorePages = false;
                        return;
                    }
                    else
                    {
                        if (_f2383_.Count < 1)
                        {
                            e.HasMorePages = false;
                            return;
                        }
                    }

                    // Only the queue head is handled. It stays at the head until all its tiles or
                    // parts-list pages are done.
                    var pc = _f2383_[0];
                    var circ = pc.circ;
                    // The project comes from _f1e67_ when it is set; otherwise it is looked up for
                    // the circuit through _f1456_.
                    FTProject prj = _f1e67_ != null ? _f1e67_.Project : _f1456_(circ);

                    try
                    {
                        // _f1e72_ is the expected page total and _f1e73_ is post-incremented on
                        // each page. Example: a total of 8 and a counter of 3 report 37, and the
                        // counter becomes 4. Only the _f1e6f_ value is clamped to 100. Any
                        // exception here is swallowed, so progress reporting cannot stop a page.
                        if (_f1e72_ > 0)
                        {
                            int progress = _f1e73_++ * 100 / _f1e72_;
                            if (progressDialog != null) progressDialog.SetValue(progress);
                            if (_f1e6f_ != null)
                            {
                                _f1e6f_.ProgressPosition = Math.Min(100, progress);
                                _f1e6f_.InfoText = circ._f2ed1_;
                            }
                        }
                    }
                    catch
                    {
                    }

                    // _f1e6e_ records the circuit currently being printed; obj_id is passed on to
                    // the extent and drawing calls.
                    long obj_id = pc._fc96_;
                    _f1e6e_ = circ;

                    // Before a real print, a changed circuit gets its text links refreshed and its
                    // export table rebuilt, so the page shows current data.
                    if (!preview && circ.Changed)
                    {
                        UpdateTextLinks(circ, prj, _f132f_);
                        circ.export_table = GalriVia.FTCircuit.BuildExportTable(circ.Components, circ, prj, circ.DrawingLayers.Layers, circ.DrawingLayers._f1b44_, null);
                    }

                    // dpi_abs_ref is fixed at 1. dpi_abs_ctrl starts from the stored _f1e5e_ and
                    // may be replaced by the fit-to-page scale below. dpi_screen is the horizontal
                    // DPI of the print graphics.
                    double dpi_abs_ref = 1, dpi_abs_ctrl = _f1e5e_, dpi_screen = e.Graphics.DpiX;
                    System.Globalization.NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
                    // The ratio text, for example "1/600" for a 600-dpi device, is formatted with
                    // the en-US number format so the decimal separator is a dot. It is passed to
                    // GetTeldevelInfo with 4, and the returned text is parsed back the same way
                    // into the shared zoom_factor. If parsing fails, TryParse sets zoom_factor to
                    // 0.
                    double.TryParse(GalriVia._c273_.GetTeldevelInfo(string.Format(nfi, "{0:G}/{1:G}", dpi_abs_ref, dpi_screen), 4), NumberStyles.Float, nfi, out zoom_factor);

                    // With pixel units, every margin and extent value below is multiplied by
                    // zoom_factor to reach device coordinates.
                    e.Graphics.PageUnit = GraphicsUnit.Pixel;
                    if (!preview)
                    {
                        // The clip starts 2 units before the scaled margin origin. Its size is the
                        // margin size reduced by the non-printable strip (printable minus paper
                        // size), scaled by zoom_factor and 1.016, plus 4 units. Example: Left 100
                        // and zoom 6 give 598; printable 787, paper 827 and margin width 627 give
                        // 587 * 6 * 1.016 + 4 ≈ 3582.4.
                        e.Graphics.SetClip(new RectangleF(
                            (float)(((double)e.MarginBounds.Left * zoom_factor) - 0.5 - 1.5),
                            (float)(((double)e.MarginBounds.Top * zoom_factor) - 0.5 - 1.5),
                            (float)(((pt_prnt_area.X - width_paper + (double)e.MarginBounds.Width) * zoom_factor * 1.016) + 1 + 1.5 + 1.5),
                            (float)(((pt_prnt_area.Y - height_paper + (double)e.MarginBounds.Height) * zoom_factor * 1.016) + 1 + 1.5 + 1.5)));
                    }


                    // A _f2ed9_ of zero prints the circuit drawing as tiles; any other value
                    // prints the circuit's parts list instead.
                    if (circ._f2ed9_ == 0)
                    {
                        GalriVia.FTComponent.ComponentGraphics.LayerInfo.ExtentOptions p = new GalriVia.FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                        p._f37c9_ = true;
                        p._f37d8_ = circ._f2db5_;
                        p._f37da_ = false;

                        // For a real print with _f3391_ present, the visibility of all 256 layers
                        // is saved first, with true for layers that do not exist yet. Each layer
                        // is then shown or hidden according to _f3391_. A missing layer that must
                        // be hidden is created, and after restoring it stays in the collection
                        // with visibility true.
                        bool[] layer_visibility = null;
                        if (!preview && GalriVia.SharedResources._f3391_ != null)
                        {
                            layer_visibility = new bool[256];

                            for (int i = 0; i < 256; i++)
                            {
                                layer_visibility[i] = true;
                                if (circ.DrawingLayers.Layers[i] != null) layer_visibility[i] = circ.DrawingLayers.Layers[i].visible;
                                if (!_f3391_[i])
                                {
                                    if (circ.DrawingLayers.Layers[i] == null) circ.DrawingLayers.Layers[i] = new DrawingLayer();
                                    circ.DrawingLayers.Layers[i].visible = false;
                                }
                                else
                                {
                                    if (circ.DrawingLayers.Layers[i] != null) circ.DrawingLayers.Layers[i].visible = true;
                                }
                            }
                        }

                        // The extent is padded by 1.5 on its left and top and grows by 1.5 in
                        // width and height, so strokes on the border are not clipped.
                        RectangleD rcExtent = circ.GetRealExtent(obj_id, p);
                        rcExtent.Left -= 1.5;
                        rcExtent.Top -= 1.5;
                        rcExtent.Width += 1.5;
                        rcExtent.Height += 1.5;

                        // Fit to page: each ratio is usable page size / (|origin| + size + 1) *
                        // 1.016. The smaller ratio wins and is capped at 1, so the drawing is only
                        // ever shrunk. The result is stored in _f1e5e_ and reused by later pages.
                        // Example: usable 587 over an extent of 1000 gives ≈ 0.596; with a height
                        // ratio of 0.8 the scale is 0.596.
                        if (_f1e5f_)
                        {
                            double ratio_x = (pt_prnt_area.X - width_paper + (double)e.MarginBounds.Width) / (Math.Abs(rcExtent.Left) + rcExtent.Width + 1) * 1.016 / dpi_abs_ref;
                            double ratio_y = (pt_prnt_area.Y - height_paper + (double)e.MarginBounds.Height) / (Math.Abs(rcExtent.Top) + rcExtent.Height + 1) * 1.016 / dpi_abs_ref;
                            dpi_abs_ctrl = Math.Min(ratio_x, ratio_y);
                            dpi_abs_ctrl = Math.Min(1, dpi_abs_ctrl);
                            _f1e5e_ = dpi_abs_ctrl;
                        }

                        // The shift for drawing content that lies at negative coordinates, in page
                        // units. Example: Left -51 and dpi_abs_ctrl 0.5 give max(0, 50) / 1.016 /
                        // 0.5 ≈ 98.4.
                        double ext_x = Math.Max(0, -rcExtent.Left - 1) / 1.016 / dpi_abs_ctrl;
                        double ext_y = Math.Max(0, -rcExtent.Top - 1) / 1.016 / dpi_abs_ctrl;

                        if (!preview)
                        {
                            // Any failure while regenerating or drawing is swallowed, so the layer
                            // restore below still runs and the tile offsets still advance.
                            try
                            {
                                List<DkiDbStruct> list = null;
                                LanguageTable mapper = null;
                                string zallevia_file = circ._f2efc_(prj);
                                // The database list is read once per file name. The key is checked
                                // again under the lock so that two readers add it only once. A
                                // null read leaves the cache unchanged, and list stays null.
                                if (!_f229d_.ContainsKey(zallevia_file))
                                {
                                    FTDataBase.DataBaseReader db_reader = new FTDataBase.DataBaseReader(AppName, _f1a2e_, _f1b7b_, _f1aa9_._f22fe_);
                                    List<DkiDbStruct> read_list = db_reader.ReadDkiDb(zallevia_file);
                                    if (read_list != null)
                                    {
                                        lock (_f229d_)
                                        {
                                            if (!_f229d_.ContainsKey(zallevia_file))
                                                _f229d_.Add(zallevia_file, read_list);
                                        }
                                    }
                                }
                                if (_f229d_.ContainsKey(zallevia_file))
                                    list = _f229d_[zallevia_file];
                                // Parts lists and generation steps are refreshed with the cached
                                // lists and the translation table before drawing, so generated
                                // content on the page matches the current components.
                                mapper = GalriVia.SharedResources.GetTranslationTable(circ, prj);
                                GalriVia.FTCircuit.UpdatePartsLists(circ.Components, circ, prj, list, mapper, zallevia_file, null);
                                GalriVia.FTCircuit.RunGenerationSteps(circ.Components, circ, prj, null, out _, _f229d_, mapper, null, _f1aa9_._f2355_, null, new FlexListAdapterFactory());

                                UpdateTextLinks(circ, prj, _f132f_);
                                // The origin is the tile offset minus the margin origin in drawing
                                // units (margin / dpi_abs_ctrl) and minus the negative-extent
                                // shift. The scale is zoom_factor * dpi_abs_ctrl.
                                circ.DrawPage(e.Graphics, obj_id,
                                  _f1e5b_ - new SizeD(e.MarginBounds.Left / dpi_abs_ctrl + ext_x, e.MarginBounds.Top / dpi_abs_ctrl + ext_y),
                                  zoom_factor * dpi_abs_ctrl,
                                  false, _f1e67_ != null, prj, _f2104_(circ), null);
                            }
                            catch
                            {
                            }

                            // Puts back the saved layer visibilities so the on-screen view is
                            // unaffected by the print overrides.
                            if (layer_visibility != null && GalriVia.SharedResources._f3391_ != null)
                                for (int i = 0; i < 256; i++)
                                {
                                    if (circ.DrawingLayers.Layers[i] != null) circ.DrawingLayers.Layers[i].visible = layer_visibility[i];
                                }
                        }

                        // Moves one usable page width to the right in drawing units: usable width
                        // / dpi_abs_ctrl * 1.016.
                        _f1e5b_.Width += ((pt_prnt_area.X - width_paper + (double)e.MarginBounds.Width) / dpi_abs_ctrl * 1.016) + ext_x * 0;
                        e.HasMorePages = true;

                        // Tiles run row by row. Example: an extent width of 1500 and a step of 587
                        // print tiles at x = 0, 587 and 1174; then 1761 ≥ 1500, so x resets to 0
                        // and y advances by one page height.
                        if (_f1e5b_.Width >=
                            Math.Abs(rcExtent.Left) + rcExtent.Width + 0)
                        {
                            _f1e5b_.Width = 0;
                            _f1e5b_.Height += ((pt_prnt_area.Y - height_paper + (double)e.MarginBounds.Height) / dpi_abs_ctrl * 1.016) + ext_y * 0;
                            if (_f1e5b_.Height >=
                                Math.Abs(rcExtent.Top) + rcExtent.Height + 0)
                            {
                                // After the last row, the same queue item continues with the next
                                // value of _fc94_ while it is below _f2e03_(). Otherwise the item
                                // leaves the queue and _fc94_ is reset for later prints.
                                if (circ._fc94_ < circ._f2e03_())
                                {
                                    circ._fc94_++;
                                    _f1e5b_.Height = 0;
                                }
                                else
                                {
                                    _f2383_.Remove(pc);
                                    circ._fc94_ = 0;
                                    if (_f2383_.Count < 1)
                                    {
                                        e.HasMorePages = false;
                                    }
                                    else
                                    {
                                        _f1e5b_.Height = 0;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The parts-list branch builds a fresh control for each page and sets it
                        // up with the circuit's settings and the cached database list. That list
                        // is null when the file was never loaded.
                        PartsListCtrl.PartsListControl parts_list = new PartsListCtrl.PartsListControl();

                        string zallevia_file = circ._f2efc_(prj);
                        List<DkiDbStruct> list = null;
                        if (_f229d_ != null && _f229d_.ContainsKey(zallevia_file)) list = _f229d_[zallevia_file];
                        parts_list.Setup(circ.PartsListSettings,
                                         circ,
                                         prj,
                                         list,
                                         GalriVia.SharedResources.GetTranslationTable(circ, prj));

                        // The target rectangle is the margin area reduced by the non-printable
                        // strip, converted to drawing units by dividing by dpi_abs_ctrl.
                        Rectangle rect = new Rectangle((int)(e.MarginBounds.Left / dpi_abs_ctrl), (int)(e.MarginBounds.Top / dpi_abs_ctrl), (int)((pt_prnt_area.X - width_paper + (double)e.MarginBounds.Width) * 1.016 / dpi_abs_ctrl), (int)((pt_prnt_area.Y - height_paper + (double)e.MarginBounds.Height) * 1.016 / dpi_abs_ctrl));
                        e.HasMorePages = true;

                        // _f1e5c_ and _f1e5d_ are passed by ref so the position reached carries
                        // over to the next page. A false return finishes this item, and the
                        // counters reset to 0 only when more items are queued; BeginPrint resets
                        // them for the next job.
                        if (!parts_list._f2ebf_(circ.PartsListSettings, circ._f2ed1_, e.Graphics, ref _f1e5c_, ref _f1e5d_, rect, zoom_factor * dpi_abs_ctrl, preview))
                        {
                            _f2383_.Remove(pc);
                            if (_f2383_.Count < 1)
                            {
                                e.HasMorePages = false;
                            }
                            else
                            {
                                _f1e5c_ = 0;
                                _f1e5d_ = 0;
                            }
                        }
                        else e.HasMorePages = true;

                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the print queue and resets the shared tile and parts-list state. It must run
        /// before the first PrintPage call of a job.
        /// </summary>
        public void printDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            _f2383_ = new List<CircuitModuleItem>();

            // With _f1e67_ set, a single circuit is printed unless _f1e67_._f26a5_ is set.
            // Otherwise a single circuit is printed only when an active view exists and the
            // document name equals its circuit's description.
            bool single_circ = _f1e67_ != null?!_f1e67_._f26a5_:_f1aca_ != null && printDocument.DocumentName == _f1aca_._fdac_.description;

            FTProject prj = _f1e67_ != null ? _f1e67_.Project : (_f1aca_ != null ? _f1456_(_f1aca_._fdac_) : null);
            if (single_circ)
            {
                GalriVia.FTComponent filter_comp = null;
                if (_f1e67_ != null)
                {
                    // A positive _f1e67_._f26a5_... no: a positive _f1e67_._fdd4_ selects a
                    // component of that circuit as the item's filter. Items added from the active
                    // view get no filter.
                    if (_f1e67_._fdd4_ > 0) filter_comp = _f1e67_.Circuit.FindComponent(_f1e67_._fdd4_);
                    _f2383_.Add(new CircuitModuleItem(_f1e67_.Circuit, filter_comp));
                }
                else _f2383_.Add(new CircuitModuleItem(_f1aca_._fdac_, filter_comp));
            }
            else
            {
                // For a whole project the queue is a copy of print_collection. A null project or
                // tree leaves the queue empty, so PrintPage ends at once.
                if (prj != null && prj.circuit_tree != null) _f2383_.AddRange(prj.print_collection);
            }

            _f1e5b_ = new SizeD(0, 0);
            _f1e5c_ = 0;
            _f1e5d_ = 0;
        }

        /// <summary>
        /// Does nothing when no printer is installed or no view is active. Any exception, including
        /// one from the dialog, is swallowed.
        /// </summary>
        private void MenuItemPageSetup_Click(object sender, EventArgs e)
        {
            try
            {
                if (PrinterSettings.InstalledPrinters.Count < 1) return;
                if (_f1aca_ != null)
                {
                    pageSetupDialog.EnableMetric = true;
                    pageSetupDialog.Document = printDocument;
                    if (pageSetupDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen margins are copied into _f1aa9_ so later print jobs can reuse
                        // them.
                        _f1aa9_._f2371_ = printDocument.DefaultPageSettings.Margins.Left;
                        _f1aa9_._f2372_ = printDocument.DefaultPageSettings.Margins.Top;
                        _f1aa9_._f2373_ = printDocument.DefaultPageSettings.Margins.Right;
                        _f1aa9_._f2374_ = printDocument.DefaultPageSettings.Margins.Bottom;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The sign of zoom_direction selects zoom out (negative), zoom in (positive) or no zoom
        /// (zero) by clicking the matching menu item.
        /// </summary>
        public double _f70_(int zoom_direction)
        {
            try
            {
                if (zoom_direction < 0)
                {
                    MenuItemViewZoomOut.PerformClick();
                }
                else if (zoom_direction > 0)
                {
                    MenuItemViewZoomIn.PerformClick();
                }
                else
                {
                    MenuItemViewNoZoom.PerformClick();
                }
            }
            catch
            {
            }
            // Returns zoom_factor, the same field that PrintPage overwrites while printing.
            return zoom_factor;
        }

        /// <summary>
        /// Resets the active view to the origin offset with a zoom of 1. A display scale above 1.05
        /// is used as the zoom instead, so a 1.5 scale gives zoom 1.5 and 1.04 gives 1.
        /// </summary>
        public void _f1e80_(object sender, EventArgs e)
        {
            var view = _f1aca_;
            if (view != null)
            {
                try
                {
                    double sf = 1;
                    if (SharedResources.dpi_scale > 1.05) sf = SharedResources.dpi_scale;
                    view.SetZoomAndOffset(sf, new PointD(0, 0), true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// CancelAsync only requests cancellation; each busy worker in _f1a27_ stops when its own
        /// work checks for the request.
        /// </summary>
        public void SuspendBackgroundWorkers()
        {
            try
            {
                SharedResources.DebugLog("SuspendBackgroundWorkers", false);
                foreach (var worker in _f1a27_) if (worker.IsBusy) worker.CancelAsync();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Background workers are asked to stop before the object editor of the active view opens.
        /// </summary>
        public void MenuItemProperties_Click(object sender, EventArgs e)
        {
            var view = _f1aca_;
            if (view != null)
            {
                try
                {
                    SharedResources.DebugLog("MenuItemProperties_Click", true);
                    SuspendBackgroundWorkers();
                    view.OpenObject(false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Rotates the selection of the active view by angle degrees. After _f10e3_ and _f2fb2_, a
        /// successful rotation is recorded under "~ActionRotateObjects", marks the circuit changed
        /// and redraws all views. A false result or an exception calls _f3012_ instead.
        /// </summary>
        private void _f10fd_(double angle)
        {
            if (_f1aca_ != null)
            {
                _f1aca_._f10e3_();
                _f1aca_._fdac_._f2fb2_();
                try
                {
                    if (_f1aca_._f10fd_(angle))
                    {
                        _f1aca_._fdac_._f3009_("~ActionRotateObjects", true, false);
                        _f1aca_._fdac_.SetChangedFlag();
                        _f1aca_.InvalidateAllViews(false);
                    }
                    else _f1aca_._fdac_._f3012_();
                    _f1aeb_();
                }
                catch
                {
                    _f1aca_._fdac_._f3012_();
                }
            }
        }

        /// <summary>
        /// The handlers for 90, 180 and 270 degrees each pass their fixed angle to the shared
        /// rotation routine.
        /// </summary>
        public void _f1e81_(object sender, EventArgs e)
        {
            _f10fd_(90d);
        }
        public void MenuItemRotate180_Click(object sender, EventArgs e)
        {
            _f10fd_(180d);
        }
        public void _f1e83_(object sender, EventArgs e)
        {
            _f10fd_(270d);
        }

        private void MenuItemViewCompLib_Click(object sender, EventArgs e)
        {
            ToggleLibraryWindow();
        }

        /// <summary>
        /// When the library window is docked in a Panel, its Tag must hold the toolbar button that
        /// controls it, and that button must be enabled. Undocked, the window is shown or hidden as
        /// the opposite of the menu item's checked state.
        /// </summary>
        public void ToggleLibraryWindow()
        {
            if (libraryWindow.Parent is Panel)
            {
                Panel panel = (Panel)libraryWindow.Parent;
                ToolStripButton btn = (ToolStripButton)libraryWindow.Tag;
                if (panel != null && btn != null && btn.Enabled)
                {
                    if (libraryWindow.Visible)
                    {
                        PanelShow(0, panel);
                        btn.Checked = false;
                    }
                    else
                    {
                        // Every child of the panel is cast to Form, so the panel must contain only
                        // forms; the others are hidden so only the library shows.
                        foreach (Form c in panel.Controls) if (c != libraryWindow) c.Hide();
                        libraryWindow.Show();
                        if (panel == _f3cd_)
                        {
                            PanelShow(_f1b6a_, panel);
                            // Exactly one of the left-panel buttons stays checked: the one stored
                            // in the library window's Tag.
                            _f2279_.Checked = btn == _f2279_;
                            LeftLibraryButton.Checked = btn == LeftLibraryButton;
                            LeftCircuitButton.Checked = btn == LeftCircuitButton;
                        }
                        if (panel == _fd08_)
                        {
                            PanelShow(_f1b6b_, panel);
                            RightRlaButton.Checked = btn == RightRlaButton;
                            RightLibraryButton.Checked = btn == RightLibraryButton;
                            RightCircuitButton.Checked = btn == RightCircuitButton;
                        }
                    }
                }
            }
            else if (MenuItemViewCompLib.Checked)
                libraryWindow.Hide();
            else
                libraryWindow.Show();
            _f1aeb_();
        }

        private void MenuItemQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A non-null _f17b8_ skips the dialog and applies that file name directly. A null _f17b8_
        /// shows the dialog. Returns true after a change is applied, and false on cancel, a null
        /// circuit, a null result from _f1d57_ or an exception.
        /// </summary>
        public bool EditCircuitDescription(FTCircuit circ, string _f17b8_)
        {
            try
            {
                if (circ != null)
                {
                    // A circuit with _f2ecf_ set is replaced by the result of _f1d57_ before
                    // editing. A null result aborts.
                    if (circ._f2ecf_)
                        if ((circ = _f1d57_(circ)) == null) return false;
                    PageDescriptionDialog ctrl = new PageDescriptionDialog(_f132f_, circ, _f1a5f_ != null ? _f1a5f_.FindNodeOfCircuit(circ) : null);

                    FTProject prj = _f1456_(circ);
                    // For a project circuit meeting _f1e63_ and _f2e71_, the dialog gets no file
                    // name to edit. A non-empty given name is written to the circuit directly.
                    if (prj != null && prj.circuit_tree != null && prj._f1e63_ && prj._f2e71_(circ))
                    {
                        if (!string.IsNullOrEmpty(_f17b8_))
                            circ.file_name = _f17b8_;
                        ctrl.file_name = null;
                    }
                    else ctrl.file_name = _f17b8_ != null ? _f17b8_ : circ.file_name;
                    ctrl.description = circ.description;

                    // When _f17b8_ is given, the dialog is never shown, so ctrl.description still
                    // equals the circuit's description and _f2f49_ is not set by that comparison.
                    if (_f17b8_ != null || ctrl.ShowDialog() == DialogResult.OK)
                    {
                        if (circ.description != ctrl.description) circ._f2f49_ = true;
                        circ.description = ctrl.description;
                        // File names are compared case-insensitively, so a change in case alone is
                        // not treated as a rename.
                        if (ctrl.file_name != null && ctrl.file_name.Length > 0 && string.Compare(circ.file_name, ctrl.file_name, true) != 0)
                        {
                            string old_name = circ.file_name;
                            circ.file_name = ctrl.file_name;
                            // The circuit is first saved under the new name through _f1d38_. Only
                            // after a successful save is the old file deleted and its lock
                            // released. A failed save restores the old name.
                            if (_f1d38_(circ, false))
                            {
                                if (!string.IsNullOrEmpty(old_name) && string.Compare(circ.file_name, old_name, true) != 0)
                                {
                                    System.IO.File.Delete(old_name);
                                    ReleaseFileLock(old_name);
                                }

                                if (prj != null && prj.circuit_tree != null && prj._f2e71_(circ))
                                {
                                    prj.ReloadCircuit(circ, circ.file_name, _f132f_);
                                    XMLInOut xml_reader = new XMLInOut(_f132f_);
                                    prj._f2f49_ = true;
                                    _f1a93_._f1d74_(prj);
                                    UpdateProjectTabs();
                                }
                            }
                            else
                                circ.file_name = old_name;
                        }
                        else if (prj != null && prj._f1e63_ && !string.IsNullOrEmpty(circ.description))
                        {
                            try
                            {
                                // For _f1e63_ projects the file name is derived as _f2e30_ + "_" +
                                // description and passed to _f2df2_. Example: "A1" and "Pump" give
                                // "A1_Pump". Failures are swallowed and keep the old name.
                                string new_name = circ._f2e30_ + "_" + circ.description;
                                if (!string.IsNullOrEmpty(new_name))
                                {
                                    circ.file_name = FTCircuit._f2df2_(new_name);
                                }
                            }
                            catch
                            {

                            }
                        }

                        // _f1d74_ and the UI refreshes run for every accepted edit, renamed or
                        // not. _f1c87_ runs only when the edited circuit is shown in the active
                        // view.
                        _f1a93_._f1d74_(prj);
                        _f1aeb_();
                        if (_f1aca_ != null && circ == _f1aca_._fdac_) _f1c87_();
                        UpdateProjectTabs();
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Renames circuits from circ onward in tree order by writing a padded counter between
        /// prefix and postfix into _f2e30_. A null prj or tree is caught by the handler and returns
        /// false.
        /// </summary>
        public bool RenumberCircuits(GalriVia.FTProject prj, GalriVia.FTCircuit circ, string prefix, string postfix, int _f2168_, int _f2169_, bool _f22e9_)
        {
            try
            {

                lock (_f1d75_)
                {
                    bool on = false;
                    foreach (FTCircuit a in prj.circuit_tree)
                    {
                        if (a._f2daf_ || a._f2db1_) continue;
                        // Renaming starts at circ itself. If circ is not in the tree or is skipped
                        // by _f2daf_ or _f2db1_, nothing is renamed, yet the method still
                        // refreshes and returns true.
                        if (a == circ) on = true;

                        if (on)
                        {
                            // When _f22e9_ is set, only circuits under the same tree node as circ
                            // are renamed. The counter advances only for renamed circuits.
                            if (!_f22e9_ || prj.FindNodeOfCircuit(circ) == prj.FindNodeOfCircuit(a))
                            {
                                string id = _f2168_.ToString();
                                // Left-pads with zeros to _f2169_ digits; longer numbers are kept
                                // whole. Example: 7 with width 3 gives "007", and 1234 stays
                                // "1234".
                                for (; id.Length < _f2169_; id = "0" + id) ;
                                a._f2e30_ = prefix + id + postfix;
                                _f2168_++;
                            }
                        }
                    }
                }
                // The lock covers only the renaming; the project update, captions and tabs are
                // refreshed after it is released.
                _f1a93_._f1d74_(prj);
                foreach (var c in prj.circuit_tree) UpdateCaptions(c);
                _f1aeb_();
                UpdateProjectTabs();
                return true;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Shows the wait box modally while holding _f1a8d_. The ref parameter points at the form
        /// while it is open and is nulled once it closes. Returns false only for a result other
        /// than OK; an exception returns true.
        /// </summary>
        bool _f1e8a_(ref GalriVia.PleaseWaitForm wait_box)
        {
            try
            {
                lock (_f1a8d_)
                {
                    this.Update();
                    wait_box = new GalriVia.PleaseWaitForm(GalriVia.SharedResources.TransProg("~TitlePleaseWait"), false, null);
                    System.Windows.Forms.DialogResult v = wait_box.ShowDialog(this);
                    wait_box = null;
                    if (v != System.Windows.Forms.DialogResult.OK)
                        return false;
                }
            }
            catch (Exception)
            {

            }
            return true;
        }

        /// <summary>
        /// The cache is loaded with LoadDKIDBList for the _f1aa9_._f22fb_ file and then read from
        /// _f229d_ under the same key. Returns the first exact part-number match, or null when
        /// loading fails, nothing matches or an exception occurs.
        /// </summary>
        public XMLInOut.DkiDbStruct FindDbEntryByPartNumber(string partno)
        {
            try
            {
                string zallevia_file = _f1aa9_._f22fb_;
                if (!LoadDKIDBList(zallevia_file)) return null;
                foreach (var dps in _f229d_[zallevia_file])
                {
                    if (dps.partno == partno) return dps;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The same lookup by exact type. An empty or null type returns null before any loading.
        /// </summary>
        public XMLInOut.DkiDbStruct FindDbEntryByType(string type)
        {
            try
            {
                if (string.IsNullOrEmpty(type)) return null;
                string zallevia_file = _f1aa9_._f22fb_;
                if (!LoadDKIDBList(zallevia_file)) return null;
                foreach (var dps in _f229d_[zallevia_file])
                {
                    if (dps.type == type) return dps;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// A true flag returns the entry's sym and false its AltSym. Null is returned when no entry
        /// has this exact type.
        /// </summary>
        public string GetSymbolNameForType(string type, bool dki_sym_if_available)
        {
            try
            {
                if (string.IsNullOrEmpty(type)) return null;
                var dps = FindDbEntryByType(type);
                if (dps != null && dps.type == type)
                {
                    return dki_sym_if_available ? dps.sym : dps.AltSym;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Fills every slot of _f1965_ with an empty row. The lock is held for the whole loop so
        /// the array cannot be swapped while it is being filled.
        /// </summary>
        void _f1e8f_(object sender, DoWorkEventArgs e)
        {
            lock (_f1e8e_)
                for (int i = 0; i < _f1965_.Length; i++)
                    _f1965_[i] = new DataGridViewRow();
        }

        /// <summary>
        /// Creates the row-filling worker only once. Cancellation is enabled so the workers can be
        /// asked to stop.
        /// </summary>
        void _f1e91_()
        {
            if (_f1e90_ == null)
            {
                _f1e90_ = new BackgroundWorker();
                _f1e90_.WorkerSupportsCancellation = true;
                _f1e90_.DoWork += new System.ComponentModel.DoWorkEventHandler(_f1e8f_);
            }
        }

        /// <summary>
        /// After clearing, the next component-less part picker allocates and fills a new row array.
        /// </summary>
        public void ClearRowCache()
        {
            lock (_f1e8e_)
                _f1965_ = null;
        }

        /// <summary>
        /// Returns 0 when there is no foreground window. Otherwise returns the position of that
        /// window's screen in Screen.AllScreens.
        /// </summary>
        public static int GetForegroundScreenIndex()
        {
            IntPtr hWnd = GetForegroundWindow();
            if (hWnd == IntPtr.Zero)
                return 0;

            Screen screen = Screen.FromHandle(hWnd);
            return Array.IndexOf(Screen.AllScreens, screen);
        }

        /// <summary>
        /// Top-left corner that centres a form of formSize in the screen's working area. Example: a
        /// working area at left 1920 and width 1920 gives centerX 2880; the default(Size) passed by
        /// the part picker yields the centre itself.
        /// </summary>
        Point _f1e96_(int screenIndex, Size formSize)
        {
            Screen screen = Screen.AllScreens[screenIndex];
            int centerX = screen.WorkingArea.Left + (screen.WorkingArea.Width / 2);
            int centerY = screen.WorkingArea.Top + (screen.WorkingArea.Height / 2);
            int formX = centerX - (formSize.Width / 2);
            int formY = centerY - (formSize.Height / 2);
            return new Point(formX, formY);
        }

        /// <summary>
        /// Opens a part picker for the view's circuit and inserts the chosen parts at the cursor
        /// position. Returns false when there is no view, the database cannot be loaded, the
        /// ExtendedPartNumberMapping feature is not enabled, the dialog is cancelled, nothing is
        /// chosen or an exception occurs.
        /// </summary>
        public bool OpenPartPicker(bool open_zallevia_db, bool connect_to_reference, bool link_to_reference, string sym_name, DrawingView _f1acc_, string _f2d6f_, GalriVia.FTComponent comp, GalriVia.FTComponent link_comp = null, string _f195d_ = null)
        {
            try
            {
                if (_f1acc_ != null)
                {
                    var circ = _f1acc_._fdac_;
                    string zallevia_file = circ._f2efc_(_f1456_(circ));
                    FTProject prj = _f1456_(circ);
                    if (!LoadDKIDBList(zallevia_file)) return false;
                    this.Update();

                    if (SharedResources._f3369_(SharedResources._f3363_.ExtendedPartNumberMapping))
                    {
                        string sym_key = null;
                        // An explicit _f2d6f_ is used as the key; otherwise the component's
                        // DKI._f1c96_ is used, and it stays null without a component or DKI.
                        if (!string.IsNullOrEmpty(_f2d6f_)) sym_key = _f2d6f_;
                        else if (comp != null && comp.DKI != null) sym_key = comp.DKI._f1c96_;
                        int act_idx_;
                        // GetCustomDataBases also returns the preferred catalogue index.
                        // open_zallevia_db overrides that index with 0, the first catalogue.
                        CatalogueFile[] reslist = GetCustomDataBases(sym_key, zallevia_file, out act_idx_);
                        if (open_zallevia_db) act_idx_ = 0;
                        // The number of pneumatic connectors of the component, or -1 when no
                        // component is given.
                        int pneumatic_id = comp != null ? comp.CountConnectors(FTObject.SymbolType.Pneumatic) : -1;

                        string[] if_names = null;
                        DialogResult ret = DialogResult.Cancel;
                        List<PartWithSymbols> chosen_list = null;
                        SharedResources.PartNoRemap.PartNoRemapEntry map_data = null;
                        if (comp != null)
                        {
                            string part_nr = comp != null ? comp.DKI?.part_nr : null;

                            FTComponent comp_for_if_names = comp;
                            {
                                // Follows _f35ad_ links through _f34d7_._f14d8_. Each target is
                                // first looked up in circ, and when found there and a project
                                // exists, looked up again across the project. A target missing
                                // from circ ends the walk with null, so part_nr keeps the
                                // component's own value.
                                while (comp_for_if_names != null && comp_for_if_names._f35ad_)
                                {
                                    var link_id = comp_for_if_names._f34d7_._f14d8_;
                                    comp_for_if_names = circ.FindComponent(link_id);
                                    if (comp_for_if_names != null && prj != null)
                                    {
                                        FTCircuit circ_for_project;
                                        comp_for_if_names = prj.FindComponent(link_id, out circ_for_project);
                                    }
                                }
                            }

                            if (comp_for_if_names != null && comp_for_if_names.DKI != null && !string.IsNullOrEmpty(comp_for_if_names.DKI.part_nr))
                                part_nr = comp_for_if_names.DKI.part_nr;

                            SelectPartDialog req_part_no = new SelectPartDialog(connect_to_reference, link_to_reference, comp.designation, reslist.ToArray(), act_idx_, sym_name, pneumatic_id, part_nr, comp != null ? comp._f34d1_?.MoName : null, libraryWindow, zallevia_file, this, if_names, circ, comp == null && string.IsNullOrEmpty(sym_name));
                            ret = req_part_no.ShowDialog();
                            chosen_list = req_part_no.res_list;
                            map_data = req_part_no.mapping;
                        }
                        else
                        {
                            _f1e91_();
                            List<DkiDbStruct> list = null;
                            // An index out of range, or one pointing at a catalogue without a
                            // list, falls back to catalogue 0. Catalogue 0 must have a list for
                            // the row count below.
                            if (act_idx_ < 0 || act_idx_ >= reslist.Length || reslist[act_idx_].list == null) act_idx_ = 0;
                            list = reslist[act_idx_].list;

                            // A row cache at least as long as the list is reused. A shorter or
                            // missing cache is reallocated under the lock and prefilled in the
                            // background while the dialog opens.
                            if (_f1965_ == null || _f1965_.Length < list.Count)
                            {
                                lock (_f1e8e_)
                                    _f1965_ = new DataGridViewRow[list.Count];
                                _f1e90_.RunWorkerAsync();
                            }

                            InsertFromDkiDlg qrvctrl;

                            qrvctrl = new InsertFromDkiDlg(_f1965_, reslist, act_idx_, sym_name, pneumatic_id, comp != null ? comp.DKI?.part_nr : null, comp != null ? (comp._f34d1_?.MoName) : null, libraryWindow, zallevia_file, this, if_names, circ, comp == null && string.IsNullOrEmpty(sym_name));

                            // With _f195d_ given, the dialog starts off-screen at -20000, -20000
                            // and out of the taskbar, and receives the centre of the foreground
                            // window's screen as center_point.
                            if (!string.IsNullOrEmpty(_f195d_))
                            {
                                qrvctrl._f195d_ = _f195d_;
                                qrvctrl.StartPosition = FormStartPosition.Manual;
                                qrvctrl.center_point = _f1e96_(GetForegroundScreenIndex(), default(Size));
                                qrvctrl.Location = new Point(-20000, -20000);
                                qrvctrl.ShowInTaskbar = false;
                            }
                            ret = qrvctrl.ShowDialog();
                            chosen_list = qrvctrl.res_list;
                            map_data = null;

                            // After the dialog closes, a fresh array sized to the list replaces
                            // the used rows and is prefilled again for the next opening.
                            lock (_f1e8e_)
                                _f1965_ = new DataGridViewRow[list.Count];
                            // RunWorkerAsync throws on a busy worker, so a still-busy worker is
                            // dropped and a new one created before restarting.
                            if (_f1e90_.IsBusy)
                            {
                                _f1e90_ = null;
                                _f1e91_();
                            }
                            _f1e90_.RunWorkerAsync();
                        }

                        if (ret == DialogResult.OK && chosen_list != null && chosen_list.Count > 0)
                        {
                            var p = PointToClient(Cursor.Position);
                            // The cursor position is taken in this window's client coordinates and
                            // mapped back to the screen before conversion to view and drawing units.
                            p = PointToScreen(p);
                            p = _f1acc_._fe0c_.PointToClient(p);
                            // The view point is divided by the view's _fdb4_() value to get
                            // drawing coordinates; the selection rectangle still starts at the
                            // unscaled view point.
                            double x = p.X / _f1acc_._fdb4_();
                            double y = p.Y / _f1acc_._fdb4_();

                            // Parts are inserted on the view's _fdd4_ page with the picked
                            // component's ID as reference, or -1 without one.
                            InsertPartSymbols(circ, _f1acc_._fdd4_, x, y, zallevia_file, chosen_list, comp != null ? comp.ID : -1, map_data, connect_to_reference, link_to_reference, link_comp);
                            _f1acc_.StartSelectionRectangle(p);
                            return true;
                        }
                    }
                }

            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// With ExtendedPartNumberMapping enabled, this delegates to OpenPartPicker with the first
        /// catalogue forced. Otherwise it opens the older insert dialog.
        /// </summary>
        private void _f1e9d_(string sym_name)
        {
            try
            {
                if (_f1aca_ != null && _f1aca_._fdac_ != null)
                {
                    if (SharedResources._f3369_(SharedResources._f3363_.ExtendedPartNumberMapping))
                    {
                        OpenPartPicker(true, false, false, sym_name, _f1aca_, null, null);
                        return;
                    }

                    string zallevia_file = _f1aca_._fdac_._f2efc_(_f1456_(_f1aca_._fdac_));
                    if (!LoadDKIDBList(zallevia_file)) return;
                    this.Update();

                    // The first catalogue carries the loaded database list with a null name. Each
                    // type name in _f1ab3_._f1aaf_ adds an entry without a list.
                    List<CatalogueFile> reslist = new List<CatalogueFile>(_f1ab3_._f1aaf_.Count + 1);
                    reslist.Add(new CatalogueFile(null, _f229d_[zallevia_file]));
                    foreach (string type in _f1ab3_._f1aaf_) reslist.Add(new CatalogueFile(type, null));

                    InsertFromDkiDialog qrvctrl = new InsertFromDkiDialog(reslist.ToArray(), 0, sym_name, -1, null, null, libraryWindow, zallevia_file, this, null, _f1aca_._fdac_);

                    if (qrvctrl.ShowDialog() == DialogResult.OK)
                    {
                        // Holding Shift when the dialog is confirmed passes false to _f1ea8_;
                        // without Shift it passes true.
                        if (qrvctrl.res_list.Count > 0)
                            _f1ea8_(zallevia_file, qrvctrl.res_list, (ModifierKeys & Keys.Shift) != Keys.Shift);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Grid rows shared by the component-less part picker and the filling worker. Every
        /// replacement of the array happens under _f1e8e_.
        /// </summary>
        private DataGridViewRow[] _f1965_;
        /// <summary>
        /// Parts-list print position carried between PrintPage calls by ref. It is zeroed by
        /// BeginPrint and when a parts-list item finishes.
        /// </summary>
        private int _f1e5c_;
        private int _f1e5d_;
        /// <summary>
        /// Created lazily by _f1e91_ and replaced when it is still busy at a restart.
        /// </summary>
        private BackgroundWorker _f1e90_;
        /// <summary>
        /// Print queue: filled by BeginPrint and shrunk by PrintPage until empty.
        /// </summary>
        private List<CircuitModuleItem> _f2383_;
    }
}
