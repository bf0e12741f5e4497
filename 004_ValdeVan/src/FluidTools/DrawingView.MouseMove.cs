using Microsoft.Identity.Client;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace FluidTools
{
    public partial class DrawingView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs on each pointer move over a drawing panel; x and y are panel pixels, so every hit
        /// test divides them by zoom to get drawing units. It finds what lies under the pointer in
        /// a fixed order (connector, then line, then component, then the two remaining text
        /// lookups) and stops at the first hit, so a connector always wins over the line or
        /// component drawn at the same place.
        /// </summary>
        internal void _ffdc_(int x, int y, System.Windows.Forms.Panel panel, bool enter_next_table_edit_cell = false)
        {
            // While tableCellTextBox is showing, the hover state is left exactly as it was and nothing is
            // redrawn or rewritten in the status bar.
            if (tableCellTextBox != null && tableCellTextBox.Visible)
                return;

            bool started_next = false;

            // When entering the next table edit cell, the stored drawing position _fe1c_ replaces
            // the pointer position. It is scaled back to pixels so the hit tests below, which
            // divide by zoom again, land on the same drawing point. For example, (120, 40) at zoom
            // 1.5 becomes pixels (180, 60).
            if (enter_next_table_edit_cell)
            {
                // (-1, -1) marks "no pending position". It is reset right after use so the
                // position is taken only once.
                if (_fe1c_.X >= 0 || _fe1c_.Y >= 0)
                {
                    x = (int)Math.Round(_fe1c_.X * zoom);
                    y = (int)Math.Round(_fe1c_.Y * zoom);
                    started_next = true;
                    _fe1c_ = new Point(-1, -1);
                }
            }
            // Rectangles in drawing units that need a repaint. They are gathered through the whole
            // pass and invalidated together at the end.
            var invalid_rects = new List<GalriVia.RectangleD>();
            // This is the default text. It is published only if new_status is set somewhere below.
            string status_string = GalriVia.SharedResources.TransProg("~StatusEditMode");
            bool new_status = false;
            // These snapshots of the previous hover targets are compared at the end by reference,
            // so the areas that are no longer hovered get repainted.
            var hover_connector = _fe0f_;
            var hover_line = _fe10_;
            var hover_component = _fe17_;
            // The table row highlight id is cleared here and set again only if a table cell is
            // still under the pointer. A change between the two values triggers the highlight
            // update near the end.
            long tableref_hover_id = _fe1b_;
            _fe1b_ = 0;

            // _fe22_ and _fe24_ are worked out fresh on each call. _fe23_ and _fe25_ hold the
            // previous hits so their old areas can be repainted.
            _fe22_ = null;
            _fe24_ = null;

            {
                _fe1d_ = null;
                _fe1e_ = ValdeVan.FluidTools.Table.Base.Table2D.PointOnEdgeResult.None;

                var highlight_ids = new HashSet<long>();

                // The text object found by the last call is repainted and then forgotten.
                // new_status forces the status bar to refresh even when nothing else is found.
                if (_fe23_ != null)
                {
                    invalid_rects.Add(_fe23_.GraphProps.GetRealRect());
                    new_status = true;
                    _fe23_ = null;
                }

                if (_fe25_ != null)
                {
                    invalid_rects.Add(_fe25_.GraphProps.GetRealRect());
                    _fe25_ = null;
                }

                // Connector hit test in drawing units. It runs before the line and component
                // tests, so connectors have priority.
                var hc = _ff5e_(x / zoom, y / zoom, true, true);


                // The status text, tooltip and repaint are handled only when the hovered connector
                // changes. Staying on the same connector does no extra work.
                if (hc != _fe0f_)
                {
                    _fe0f_ = hc;

                    if (hc != null)
                    {
                        // Only one hover target is kept at a time, so the line and component are
                        // cleared when a connector is hit.
                        _fe17_ = null;
                        _fe10_ = null;

                        try
                        {
                            // For these connectors the status shows an attribute of the owning
                            // component instead of the built text.
                            if (hc.component._f35c2_)
                                status_string = hc.component.GetAttributeValue(GalriVia.FTConst.PotentialDesignation);
                            else
                            {
                                status_string = GalriVia.SharedResources.TransProg("~ObjectTypeConnector");

                                if (_fe0f_.ConnectionType == GalriVia.FTObject.SymbolType.Pneumatic)
                                    status_string = GalriVia.SharedResources.TransProg("~PneumaticConnector");
                                else if (_fe0f_.ConnectionType == GalriVia.FTObject.SymbolType.Hydraulic)
                                    status_string = GalriVia.SharedResources.TransProg("~HydraulicConnector");
                                else if (_fe0f_.ConnectionType == GalriVia.FTObject.SymbolType.Electric)
                                    status_string = GalriVia.SharedResources.TransProg("~ElectricConnector");
                                else if (_fe0f_.ConnectionType == GalriVia.FTObject.SymbolType.ElectricSinglePole)
                                    status_string = GalriVia.SharedResources.TransProg("~ElectricConnector, ~ElectricSinglePole", true);
                                else if (_fe0f_.ConnectionType == GalriVia.FTObject.SymbolType.Digital)
                                    status_string = GalriVia.SharedResources.TransProg("~DigitalConnector");
                                else if (_fe0f_.ConnectionType == GalriVia.FTObject.SymbolType.Grafcet)
                                    status_string = GalriVia.SharedResources.TransProg("~GrafcetConnector");
                                else if (_fe0f_.ConnectionType == GalriVia.FTObject.SymbolType.Rotational)
                                    status_string = GalriVia.SharedResources.TransProg("~RotationalConnector");

                                // The optional bracketed value is appended when the _f2596_ flag
                                // is set.
                                if (ParentWnd._f1aa9_._f2596_)
                                    status_string = status_string + " [" + _fe0f_._f2e1f_ + "]";

                                status_string += ": ";

                                // A designation that is empty or starts with "?" is left out,
                                // together with its trailing dot, so placeholder names never show.
                                if (!string.IsNullOrEmpty(hc.component.designation) && !hc.component.designation.StartsWith("?"))
                                    status_string = status_string + hc.component.designation + ".";


                                status_string += hc.designation;


                                // When the connector has a counterpart, the status shows "this -
                                // other", using the same designation rule for both ends.
                                if (hc.connection != null)
                                {
                                    status_string += " - ";
                                    if (!string.IsNullOrEmpty(hc.connection.component.designation) && !hc.connection.component.designation.StartsWith("?"))
                                        status_string = status_string + hc.connection.component.designation + ".";
                                    status_string += hc.connection.designation;
                                }


                                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.DebugMenu))
                                    status_string = status_string + " " + hc._f2e1f_;
                            }

                            // Tooltip errors are swallowed in this inner block, so the status text
                            // built above is still kept.
                            try
                            {
                                // While _fdb7_ is set, no warning tooltip is scheduled and any
                                // pending or visible one is removed.
                                if (_fdb7_)
                                {
                                    CloseToolTipPanel();
                                    _f11ef_.Hide(DrawPanel);
                                }
                                else if (GalriVia.Options.FTOptions.EnableWarningToolTip.Value)
                                {
                                    // A tooltip is scheduled only when a different connector is
                                    // entered. Moving within the same connector keeps the existing
                                    // timer running.
                                    if (hover_connector == null || hover_connector.ID != hc.ID)
                                    {
                                        if (!hc.GraphProps._f352e_)
                                        {
                                            var sb = new StringBuilder();

                                            // Each warning whose connector flag is set on this
                                            // connector adds one line of text. Entries marked NA
                                            // are skipped.
                                            foreach (var gm1 in ParentWnd._f1aa9_._f1753_._f3289_)
                                            {
                                                if (gm1.con_state != GalriVia.FTConnector.ConnectorGraphics.SpecialState.None && hc.GraphProps._f352d_(gm1.con_state))
                                                    sb.AppendLine(GalriVia.SharedResources.TransProg(gm1.text));
                                            }
                                            // The old tooltip is stopped and hidden before a new
                                            // one is scheduled, even if there is no warning text,
                                            // so a stale tooltip never stays on screen.
                                            CloseToolTipPanel();
                                            _f11ef_.Hide(DrawPanel);

                                            if (sb.Length > 0)
                                            {
                                                // _fe61_ shifts the position from panel coordinates
                                                // to where the tooltip is shown; 8 pixels more
                                                // places it just below the pointer.
                                                var tt_positon = _fe61_;

                                                // The timer is created once and reused, so the Tick
                                                // handler is attached only one time.
                                                if (popupTimer == null)
                                                {
                                                    popupTimer = new System.Windows.Forms.Timer();
                                                    popupTimer.Tick += new EventHandler(PopupTimerResult_Tick);
                                                }
                                                // The tooltip appears only after the pointer has
                                                // stayed still for 500 ms. PopupTimerResult_Tick reads the text and
                                                // both positions from Tag.
                                                popupTimer.Interval = 500;
                                                var pos1 = new Point(x + tt_positon.X, y + 8 + tt_positon.Y);
                                                var pos2 = pos1;
                                                // Any trailing '_' characters are trimmed from the
                                                // joined warning text.
                                                popupTimer.Tag = new object[] { sb.ToString().TrimEnd(new char[] { '_' }), pos1, pos2 };


                                                popupTimer.Start();
                                            }
                                        }
                                        else
                                        {
                                            CloseToolTipPanel();
                                            _f11ef_.Hide(DrawPanel);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                            // If building the text fails, the status bar is cleared rather than
                            // showing a partial string.
                            status_string = "";
                        }

                        var orig = _fe0f_.Origin;

                        // Repaints a square in drawing units, 4 units to the left of and above the
                        // connector origin. It covers 18 × 18, i.e. 16 plus a margin of 2.
                        invalid_rects.Add(new GalriVia.RectangleD(orig.X - 4, orig.Y - 4, 16 + 2, 16 + 2));

                    }
                    // The status is refreshed on any connector change, including leaving a
                    // connector (hc is null).
                    new_status = true;

                }


                // Lines are tested only when no connector is under the pointer. _fe11_ receives
                // the index of the hit segment.
                if (_fe0f_ == null)
                {
                    var hl = _ff5a_(x / zoom, y / zoom, out _fe11_, true);

                    if (hl != _fe10_)
                    {
                        _fe10_ = hl;

                        if (hl != null)
                        {
                            _fe0f_ = null;
                            _fe17_ = null;

                            try
                            {
                                // The status is rebuilt from empty, so the default edit mode text
                                // is replaced whenever a line is found.
                                status_string = "";

                                if (!string.IsNullOrEmpty(_fe10_.designation) && !_fe10_.designation.StartsWith("?"))
                                    status_string = _fe10_.designation + ": ";

                                // The first flag that matches sets the medium name; the generic
                                // line text is the fallback.
                                if (_fe10_.IsPneumatic)
                                    status_string += GalriVia.SharedResources.TransProg("~PneumaticConnectionLine");
                                else if (_fe10_.IsHydraulic)
                                    status_string += GalriVia.SharedResources.TransProg("~HydraulicConnectionLine");
                                else if (_fe10_.IsElectric)
                                    status_string += GalriVia.SharedResources.TransProg("~ElectricConnectionLine");
                                else if (_fe10_.IsDigital)
                                    status_string += GalriVia.SharedResources.TransProg("~DigitalConnectionLine");
                                else if (_fe10_.IsGrafcet)
                                    status_string += GalriVia.SharedResources.TransProg("~GrafcetConnectionLine");
                                else if (_fe10_.IsRotational)
                                    status_string += GalriVia.SharedResources.TransProg("~RotationalConnectionLine");
                                else
                                    status_string += GalriVia.SharedResources.TransProg("~ObjectTypeLine");

                                status_string += ": ";

                                // The status names the connector the line starts from, and its
                                // counterpart if it has one, using the same "?" rule as for
                                // connectors.
                                if (!string.IsNullOrEmpty(hl.connector.component.designation) && !hl.connector.component.designation.StartsWith("?"))
                                    status_string = status_string + hl.connector.component.designation + ".";
                                status_string += hl.connector.designation;

                                if (hl.connector.connection != null)
                                {
                                    status_string += " - ";
                                    if (!string.IsNullOrEmpty(hl.connector.connection.component.designation) && !hl.connector.connection.component.designation.StartsWith("?"))
                                        status_string = status_string + hl.connector.connection.component.designation + ".";
                                    status_string += hl.connector.connection.designation;
                                }

                                if (hl.DKI.description != null)
                                    status_string = status_string + ": " + hl.DKI.description;

                                try
                                {
                                    if (_fdb7_)
                                    {
                                        CloseToolTipPanel();
                                        _f11ef_.Hide(DrawPanel);
                                    }
                                    else if (GalriVia.Options.FTOptions.EnableWarningToolTip.Value)
                                    {
                                        // The tooltip is rescheduled only when a different line is
                                        // entered, the same as for connectors but keyed on the
                                        // line flag line_state.
                                        if (hover_line == null || hover_line.ID != hl.ID)
                                        {
                                            if (!hl.GraphProps._f352e_)
                                            {
                                                var sb = new StringBuilder();

                                                foreach (var gm1 in ParentWnd._f1aa9_._f1753_._f3289_)
                                                {
                                                    if (gm1.line_state != GalriVia.FTLine.LineGraphics.SpecialState.None && hl.GraphProps._f352d_(gm1.line_state))
                                                        sb.AppendLine(GalriVia.SharedResources.TransProg(gm1.text));
                                                }
                                                CloseToolTipPanel();
                                                _f11ef_.Hide(DrawPanel);

                                                if (sb.Length > 0)
                                                {
                                                    var tt_positon = _fe61_;

                                                    if (popupTimer == null)
                                                    {
                                                        popupTimer = new System.Windows.Forms.Timer();
                                                        popupTimer.Tick += new EventHandler(PopupTimerResult_Tick);
                                                    }

                                                    popupTimer.Interval = 500;
                                                    // line_points is computed from the hit segment, but
                                                    // the tooltip is still placed at the pointer.
                                                    GalriVia.SegmentD line_points = hl._f354b_(_fe11_);
                                                    var pos1 = new Point(x + tt_positon.X, y + 8 + tt_positon.Y);
                                                    var pos2 = pos1;
                                                    popupTimer.Tag = new object[] { sb.ToString().TrimEnd(new char[] { '_' }), pos1, pos2 };
                                                    popupTimer.Start();
                                                }
                                            }
                                            else
                                            {
                                                CloseToolTipPanel();
                                                _f11ef_.Hide(DrawPanel);
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            catch
                            {
                                status_string = "";
                            }

                            // The line adds its own repaint rectangles to the list.
                            hl._f3553_(invalid_rects);
                        }

                        new_status = true;
                    }

                    // Components are tested only when neither a connector nor a line is under the
                    // pointer.
                    if (_fe10_ == null)
                    {
                        // The previous sub-hit results, which are out parameters of FindComponent,
                        // are kept so a change inside the same component is also noticed.
                        var found_comp1 = _fe26_;
                        var found_table_connector1 = _fe27_;
                        var found_text_box1 = _fe28_;

                        // The boolean after the two falses is false only in the _e1a_, _e1b_,
                        // _e1c_ and _e1e_ edit modes.
                        GalriVia.FTComponent comp = FindComponent(x / zoom, y / zoom, zoom, out _fe26_, out _fe27_, out _fe28_, false, false, _fdbf_ != EditMode._e1a_ && _fdbf_ != EditMode._e1b_ && _fdbf_ != EditMode._e1c_ && !(_fdbf_ == EditMode._e1e_), true, panel);

                        // Tables are always re-evaluated, because rows and edges change inside the
                        // same table. Components with _f3999_ are re-evaluated when the _fecc_
                        // result at the pointer changes.
                        if (comp != _fe17_ || (comp != null && comp.ClassType == GalriVia.FTObject.ObjectType.Table) || found_comp1 != _fe26_ || _fe27_ != found_table_connector1 || _fe28_ != found_text_box1 ||
                                (comp != null && comp._f3999_ && _fecc_(x, y) != _ffd8_))
                        {
                            _fe17_ = comp;
                            _fe18_ = null;

                            if (_fe17_ != null && _fe17_._f3999_)
                                _ffd8_ = _fecc_(x, y);


                            if (comp != null)
                            {
                                try
                                {
                                    if (comp.ClassType == GalriVia.FTObject.ObjectType.Table)
                                    {
                                        try
                                        {
                                            // Edge detection on tables happens only when editing
                                            // is disabled, and not in the pass that moves to the
                                            // next edit cell.
                                            if (_fdbf_ == EditMode.Disabled)
                                            {
                                                if (!started_next)
                                                {
                                                    if (ParentWnd._f1a9b_)
                                                    {
                                                        // The pointer is turned into the table's unrotated
                                                        // frame before the edge test, so edges are also
                                                        // found on rotated tables.
                                                        UnrotatePoint(x / zoom, y / zoom, comp, comp.GraphProps.rotation, comp.GraphProps.GetRect(), out double x0, out double y0);
                                                        _fe1f_ = ToComponentCoordinates(x0, y0, comp)._f3327_();
                                                        if (comp.GraphProps.text_box.FlexList != null)
                                                        {
                                                            ValdeVan.FluidTools.FlexList.Base.FlexListResult flex_list_result;
                                                            if (GalriVia.FTCircuit.EvaluateFlexList(_fdac_, ParentWnd._f1456_(_fdac_), ParentWnd._f229d_, comp, _fdac_.Components.basic_unit, null, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory(), out flex_list_result))
                                                            {
                                                                // The edge tolerance is at least 3, grows as 3/zoom
                                                                // when zoomed out, and is scaled by DPI. For
                                                                // example, at zoom 0.5 and dpi_scale 1.25 it is
                                                                // round(6 × 1.25) = 8.
                                                                var res = flex_list_result.Table.PointOnEdge(_fe1f_, (int)Math.Round(Math.Max(3, 3 / zoom) * GalriVia.SharedResources.dpi_scale));
                                                                if (res != ValdeVan.FluidTools.Table.Base.Table2D.PointOnEdgeResult.None)
                                                                {
                                                                    _fe1d_ = comp;
                                                                    _fe1e_ = res;
                                                                }
                                                            }
                                                        }
                                                        else if (comp.GraphProps.text_box.TableLink != null)
                                                        {
                                                            var res = comp.GraphProps.text_box.TableLink.table.PointOnEdge(_fe1f_, (int)Math.Round(Math.Max(3, 3 / zoom) * GalriVia.SharedResources.dpi_scale));
                                                            if (res != ValdeVan.FluidTools.Table.Base.Table2D.PointOnEdgeResult.None)
                                                            {
                                                                _fe1d_ = comp;
                                                                _fe1e_ = res;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // When no edge is under the pointer, the tested cell
                                        // component is found with the second search flag set to
                                        // true.
                                        if (_fe1d_ == null)
                                        {
                                            var found_comp = _fe26_;

                                            GalriVia.FTComponent comp1 = FindComponent(x / zoom, y / zoom, zoom, out _fe26_, out _fe27_, out _fe28_, false, true, _fdbf_ != EditMode._e1a_ && _fdbf_ != EditMode._e1b_ && _fdbf_ != EditMode._e1c_ && !(_fdbf_ == EditMode._e1e_), true, panel);

                                            if (comp1 != null && comp1.GraphProps.text_box != null)
                                            {
                                                _fe18_ = comp1.GetAttributeValue("link-refs");
                                                _fe1a_ = comp1.GetAttributeValue("content-info");
                                                _fe19_ = comp1.GraphProps.text_box._f368c_;

                                                // When moving to the next edit cell, the cell is
                                                // opened for editing at this point.
                                                if (started_next)
                                                    OpenCellEditor(comp1, _fe61_);
                                                try
                                                {
                                                    if (comp1.GroupParent != null)
                                                    {
                                                        // The check uses the outer table comp, while the ids
                                                        // come from the cell comp1.
                                                        if (comp.GraphProps.text_box.FlexList != null || comp.GraphProps.text_box.TableLink != null)
                                                        {
                                                            _fe1b_ = comp1.ID;

                                                            // The row is matched by the cell centre Y in the
                                                            // group's unrotated frame. Cells with the same Y and
                                                            // the same height are highlighted as one row.
                                                            var node_extent = comp1.GroupParent.GraphProps.GetRect(0, 0, 1);
                                                            double tableref_y = comp1.GraphProps.center.Y;
                                                            var rot = comp1.GroupParent.GraphProps.rotation;
                                                            // The rotation is undone only when it is not zero,
                                                            // which saves the transform in the common case.
                                                            if (!GalriVia.FTCompare._f4083_(rot))
                                                            {
                                                                UnrotatePoint(comp1.GraphProps.center.X, comp1.GraphProps.center.Y, comp1, rot, node_extent, out _, out tableref_y);
                                                            }
                                                            foreach (var gc in comp1.GroupParent.group_members)
                                                            {
                                                                double test_tableref_y = gc.GraphProps.center.Y;
                                                                if (!GalriVia.FTCompare._f4083_(rot))
                                                                {
                                                                    UnrotatePoint(gc.GraphProps.center.X, gc.GraphProps.center.Y, gc, rot, node_extent, out _, out test_tableref_y);
                                                                }

                                                                if (GalriVia.FTCompare._f4082_(tableref_y, test_tableref_y) && GalriVia.FTCompare._f4082_(gc.GraphProps.extent.Height, comp1.GraphProps.extent.Height))
                                                                    highlight_ids.Add(gc.ID);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            // _fe26_ is restored after the second search, so the
                                            // sub-hit comparison on the next call uses the result
                                            // of the first search.
                                            _fe26_ = found_comp;

                                        }
                                    }

                                    // Small symbols are enlarged on hover only for a normal
                                    // circuit, when the option is on, and for these object kinds
                                    // or flags.
                                    if (_fdac_._f2dcc_ == GalriVia.FTCircuit._f2dcb_.Normal && ParentWnd._f1aa9_._f257c_ && !comp.is_position_sensor &&
                                        (comp.ClassType == GalriVia.FTObject.ObjectType._e16e_ || comp.ClassType == GalriVia.FTObject.ObjectType.Table || comp.ClassType == GalriVia.FTObject.ObjectType._e16d_
                                         || comp.ClassType == GalriVia.FTObject.ObjectType._e16a_ || comp.ClassType == GalriVia.FTObject.ObjectType._e167_ || comp.ClassType == GalriVia.FTObject.ObjectType._e169_
                                         || comp.ClassType == GalriVia.FTObject.ObjectType._ec8_ || comp.ClassType == GalriVia.FTObject.ObjectType.Blockly || comp._f35d4_ || comp._f35d3_))
                                    {
                                        // This applies only when neither view mode flag is already
                                        // set and editing is disabled.
                                        if (!ParentWnd._f1a98_ && !ParentWnd._f1a99_ && _fdbf_ == EditMode.Disabled)
                                        {
                                            var invalid_rect = comp.GraphProps.GetRealRect();

                                            double tolerance = 4 * GalriVia.SharedResources.dpi_scale;
                                            double threshold = ParentWnd._f1aa9_._ff51_ * GalriVia.SharedResources.dpi_scale;

                                            // Enlarging happens when either side of the object on
                                            // screen reaches the threshold. For example, a
                                            // threshold of 20 at dpi 1.5 is 30 px, so a 40 × 10 px
                                            // object qualifies.
                                            bool do_expand = (invalid_rect.Width * zoom >= threshold) || (invalid_rect.Height * zoom >= threshold);
                                            bool V = false, H = false;

                                            // V means the pointer is within the tolerance of the
                                            // left or right edge, and H means the top or bottom
                                            // edge.
                                            if (Math.Abs(invalid_rect.Left * zoom - x) < tolerance || Math.Abs(invalid_rect.Right * zoom - x) < tolerance)
                                                V = true;
                                            if (Math.Abs(invalid_rect.Top * zoom - y) < tolerance || Math.Abs(invalid_rect.Bottom * zoom - y) < tolerance)
                                                H = true;

                                            // Lying only on a vertical edge of an object that is
                                            // narrow on screen does not trigger enlarging.
                                            if (V && !H && invalid_rect.Width * zoom < threshold) // IS SMALL V
                                                do_expand = false;

                                            if (H && !V && invalid_rect.Height * zoom < threshold) // IS SMALL H
                                                do_expand = false;

                                            if (do_expand)
                                            {
                                                // The previous _f1a98_ value is saved in _f1a9c_ so
                                                // it can be restored once the pointer leaves the
                                                // object.
                                                ParentWnd._f1a9c_ = ParentWnd._f1a98_;
                                                ParentWnd._f1a98_ = true;
                                                ParentWnd._f1a99_ = false;
                                                ParentWnd._f1aeb_();
                                            }
                                        }
                                    }
                                    else if (ParentWnd._f1a9c_ != ParentWnd._f1a98_)
                                    {
                                        ParentWnd._f1a98_ = ParentWnd._f1a9c_;
                                        ParentWnd._f1aeb_();
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    if (_fdb7_)
                                    {
                                        CloseToolTipPanel();
                                        _f11ef_.Hide(DrawPanel);
                                    }
                                    else if (GalriVia.Options.FTOptions.EnableWarningToolTip.Value && (hover_component == null || hover_component.ID != comp.ID))
                                    {
                                        var comp2 = comp;

                                        var sb = new StringBuilder();

                                        int cnt = 0;

                                        // Warnings are collected from the component and then from
                                        // deeper nested components at the same point. The search
                                        // stops when there is no group, when it finds the same
                                        // component again, or after about a dozen steps.
                                        while (comp2 != null)
                                        {
                                            if (!comp2.GraphProps._f352e_)
                                            {
                                                foreach (var gm1 in ParentWnd._f1aa9_._f1753_._f3289_)
                                                {
                                                    if (gm1.comp_state != GalriVia.FTComponent.ComponentGraphics.SpecialState.None && comp2.GraphProps._f352d_(gm1.comp_state))
                                                        sb.AppendLine(GalriVia.SharedResources.TransProg(gm1.text));
                                                }
                                            }

                                            if (!comp2.is_named_root_obj || comp2._f3993_ || comp2.group_members == null)
                                                break;
                                            var comp3 = FindComponent(x / zoom, y / zoom, zoom, out _fe26_, out _fe27_, out _fe28_, true, false, _fdbf_ != EditMode._e1a_ && _fdbf_ != EditMode._e1b_ && _fdbf_ != EditMode._e1c_ && !(_fdbf_ == EditMode._e1e_), true, panel);
                                            if (comp3 == comp2)
                                                break;
                                            comp2 = comp3;
                                            if (cnt++ > 10)
                                                break;
                                        }
                                        CloseToolTipPanel();
                                        _f11ef_.Hide(DrawPanel);

                                        if (sb.Length > 0)
                                        {
                                            var tt_positon = _fe61_;

                                            if (popupTimer == null)
                                            {
                                                popupTimer = new System.Windows.Forms.Timer();
                                                popupTimer.Tick += new EventHandler(PopupTimerResult_Tick);
                                            }
                                            popupTimer.Interval = 500;
                                            // pos2 is the alternative position at the component's
                                            // top-right corner, 8 pixels above it.
                                            var orig = comp.GraphProps.GetRealExtent();

                                            var pos1 = new Point(x + tt_positon.X, y + 8 + tt_positon.Y);
                                            var pos2 = new Point((int)(orig.Right * zoom + tt_positon.X), (int)((orig.Y * zoom) - 8 + tt_positon.Y));
                                            popupTimer.Tag = new object[] { sb.ToString().TrimEnd(new char[] { '_' }), pos1, pos2 };
                                            popupTimer.Start();
                                        }
                                    }
                                    else
                                    {
                                        CloseToolTipPanel();
                                        _f11ef_.Hide(DrawPanel);
                                    }
                                }
                                catch
                                {
                                }


                                // Only one hover target is kept, so the connector and line are
                                // cleared when a component is hit.
                                _fe0f_ = null;
                                _fe10_ = null;

                                try
                                {
                                    // When the component refers to another object, the status
                                    // names that object, or the owning component of a connector,
                                    // with its description.
                                    if (comp.attached_object != null)
                                    {
                                        if (comp.attached_object is GalriVia.FTComponent)
                                        {
                                            var comp1 = (GalriVia.FTComponent)comp.attached_object;
                                            status_string = comp1.designation;
                                            if (comp1.DKI.description != null)
                                                status_string = status_string + ": " + comp1.DKI.description;
                                        }
                                        else if (comp.attached_object is GalriVia.FTConnector)
                                        {
                                            var conn = (GalriVia.FTConnector)comp.attached_object;
                                            var comp1 = conn.component;
                                            status_string = comp1.designation;
                                            if (comp1.DKI.description != null)
                                                status_string = status_string + ": " + comp1.DKI.description;
                                        }
                                    }
                                    else if (comp.is_cross_reference_object)
                                    {
                                        status_string = comp._f35c0_;   // foreign doc object name
                                    }
                                    else if (comp.ClassType == GalriVia.FTObject.ObjectType.Cable && comp.Cable != null && comp.Cable.DefaultText != null)  // electric cable
                                    {
                                        status_string = comp.Cable.DefaultText;
                                    }
                                    else if (comp.ClassType == GalriVia.FTObject.ObjectType._ec8_) // parts list
                                    {
                                        status_string = GalriVia.SharedResources.TransProg("~TitlePartsList");
                                    }
                                    else if (comp.ClassType == GalriVia.FTObject.ObjectType.Table && comp.GraphProps.text_box != null)  // text box
                                    {
                                        try
                                        {
                                            if (comp.GraphProps.text_box.CableList != null) // electric cable table
                                            {
                                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDrawElectricCableList");
                                            }
                                            else if (comp.GraphProps.text_box.ConnectionList != null && comp.GraphProps.text_box._f3695_)   // pnematic tube table
                                            {
                                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDrawPneumaticTubeList");
                                            }
                                            else if (comp.GraphProps.text_box.ConnectionList != null && comp.GraphProps.text_box._f3696_)   // electric wiring table
                                            {
                                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDrawElectricWiringList");
                                            }
                                            else if (comp.GraphProps.text_box.CableMap != null) // electric cable map
                                            {
                                                status_string = GalriVia.SharedResources.TransProg("~ElectricCableMap") + ": " + comp.GraphProps.text_box.CableMap.text;
                                            }
                                            else if (comp.GraphProps.text_box.TerminalAssignmentDiagram != null)   // terminal assignment diagram
                                            {
                                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDrawTerminalAssignmentDiagram") + ": " + comp.GraphProps.text_box.TerminalAssignmentDiagram.text;
                                            }
                                            else if (comp.GraphProps.text_box.FlexList != null)   // report table
                                            {
                                                status_string = GalriVia.SharedResources.TransProg("~TitleReport") + ": " + GalriVia.SharedResources.TransProg(comp.GraphProps.text_box.FlexList.definition.Name);
                                            }
                                            else if (comp.GraphProps.text_box.TableLink != null)   // static table
                                            {
                                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDrawStaticTable");
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else if (comp.ClassType == GalriVia.FTObject.ObjectType._e16e_) // state diag
                                    {
                                        status_string = GalriVia.SharedResources.TransProg("~TitleStateDiagram");
                                        if (comp.GraphProps._e16e_ != null && !string.IsNullOrEmpty(comp.GraphProps._e16e_.simInfo))
                                            status_string = status_string + ": " + comp.GraphProps._e16e_.simInfo;
                                    }
                                    else if (comp.designation != null && comp.designation == "$DIV_RULER_COMP") // id for divider ruler for laid boxes
                                    {

                                    }
                                    else
                                    {
                                        status_string = "";

                                        // Here the designation and the description are joined with
                                        // ": " only when both are present.
                                        if (!string.IsNullOrEmpty(comp.designation) && !comp.designation.StartsWith("?"))
                                            status_string = comp.designation;

                                        if (!string.IsNullOrEmpty(comp.DKI.description))
                                        {
                                            if (!string.IsNullOrEmpty(status_string))
                                                status_string += ": ";

                                            status_string += comp.DKI.description;
                                        }

                                        try
                                        {
                                            // Any failure reading the layer or image is ignored,
                                            // so the status still shows the text built so far.
                                            if (comp.ClassType == GalriVia.FTObject.ObjectType.Bitmap && !string.IsNullOrEmpty(comp.GraphProps.Layers[0]._f37e1_[0].image_link) && comp.GraphProps.Layers[0]._f37e1_[0].is_linked)
                                                status_string += " (" + comp.GraphProps.Layers[0]._f37e1_[0].image_link + ")";
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {
                                    // On any error the status bar is cleared rather than showing a
                                    // partial string.
                                    status_string = "";
                                }
                                invalid_rects.Add(comp.GraphProps.GetRealRect());
                            }
                            new_status = true;

                        }

                        // Text lookups run only when no component was hit. A hit from FindTextBox that
                        // has text sets the status to the first text line.
                        if (comp == null)
                        {
                            _fe22_ = FindTextBox(x / zoom, y / zoom);

                            if (_fe22_ != null && _fe22_.GraphProps.text_box.LinkNames != null && _fe22_.GraphProps.text_box.LinkNames.Length != 0)
                            {
                                status_string = _fe22_.GraphProps.text_box.LinkNames[0];

                                try
                                {
                                    // Text starting with "~" is passed to _f343d_ with the
                                    // circuit's resolved context before it is shown.
                                    if (status_string != null && status_string.StartsWith("~"))
                                        status_string = GalriVia.SharedResources._f343d_(status_string, _fdac_._f2efc_(ParentWnd._f1456_(_fdac_)), false);
                                }
                                catch
                                {
                                }

                                invalid_rects.Add(_fe22_.GraphProps.GetRealRect());
                                _fe23_ = _fe22_;
                                new_status = true;
                            }

                            // The FindBitmap lookup runs only when FindTextBox finds nothing. It repaints
                            // its hit but does not change the status text.
                            if (_fe22_ == null)
                            {
                                _fe24_ = FindBitmap(x / zoom, y / zoom);

                                if (_fe24_ != null)
                                {
                                    invalid_rects.Add(_fe24_.GraphProps.GetRealRect());
                                    _fe25_ = _fe24_;
                                }
                            }

                            // Over empty drawing space, a temporarily enlarged view is restored.
                            if (ParentWnd._f1a9c_ != ParentWnd._f1a98_)
                            {
                                ParentWnd._f1a98_ = ParentWnd._f1a9c_;
                                ParentWnd._f1aeb_();
                            }
                        }
                    }

                    try
                    {
                        // In drawing modes the status always names the active tool, replacing any
                        // hover text set above.
                        if (_fdbf_ == EditMode._e1d_ || _fdbf_ == EditMode._e1f_ || _fdbf_ == EditMode._e32_ ||
                            _fdbf_ == EditMode.DrawPolyLine || _fdbf_ == EditMode.DrawRectangle || _fdbf_ == EditMode.DrawCircle ||
                            _fdbf_ == EditMode.DrawEllipse || _fdbf_ == EditMode.DrawText || _fdbf_ == EditMode.DrawImage ||
                            _fdbf_ == EditMode._e21_ || _fdbf_ == EditMode._e22_ || _fdbf_ == EditMode._e23_ || _fdbf_ == EditMode._e24_ ||
                            _fdbf_ == EditMode._e26_ || _fdbf_ == EditMode._e25_ || _fdbf_ == EditMode._e38_ || _fdbf_ == EditMode._e20_ ||
                            _fdbf_ == EditMode._e3d_ || _fdbf_ == EditMode._e2d_ ||
                            _fdbf_ == EditMode._e2e_ || _fdbf_ == EditMode._e2f_ || _fdbf_ == EditMode._e30_ || _fdbf_ == EditMode._e31_
                            )
                        {
                            if (_fdbf_ == EditMode._e1f_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawLine");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e32_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawElectricCable");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode.DrawPolyLine)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawPolyLine");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode.DrawRectangle)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawRectangle");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode.DrawCircle)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawCircle");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode.DrawEllipse)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawEllipse");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode.DrawText)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawText");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e21_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawPartsList");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e22_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawTerminalAssignmentDiagram");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e23_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawElectricCableMap");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e24_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawElectricCableList");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e26_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawPneumaticTubeList");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e25_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawElectricWiringList");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e38_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~TitleReport");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e20_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawStaticTable");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e3d_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~TitleReport");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode.DrawImage)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawImage");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e1d_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDrawConductionLine");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e2d_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimension") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimensionHorizontal");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e2e_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimension") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimensionVertical");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e2f_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimension") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimensionAlign");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e30_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimension") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimensionAngular");
                                new_status = true;
                            }
                            else if (_fdbf_ == EditMode._e31_)
                            {
                                status_string = GalriVia.SharedResources.TransProg("~MenuItemDraw") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimension") + ": " + GalriVia.SharedResources.TransProg("~MenuItemDimensionFlag");
                                new_status = true;
                            }

                        }

                    }
                    catch
                    {
                    }

                }

                // With no hover target left, any pending or visible tooltip is stopped.
                if (_fe17_ == null && _fe10_ == null && _fe0f_ == null)
                {
                    CloseToolTipPanel();
                }

                // The status bar is written only for a normal circuit, and only when something
                // above set new_status.
                if (new_status && (_fdac_._f2dcc_ == GalriVia.FTCircuit._f2dcb_.Normal))
                    ParentWnd._f1c9f_(status_string);

                // Repaints the connector that was just left, so its hover highlight is removed.
                if (!ReferenceEquals(hover_connector, _fe0f_))
                {
                    if (hover_connector != null)
                    {
                        var orig = hover_connector.Origin;
                        invalid_rects.Add(new GalriVia.RectangleD(orig.X, orig.Y, 10, 10));
                    }
                }

                if (!ReferenceEquals(hover_line, _fe10_))
                {
                    if (hover_line != null)
                    {
                        // Each segment of the line that was just left is repainted with a margin
                        // of 2 units on every side. The segments are offset by the connector
                        // origin plus 5.
                        var pt1 = hover_line.connector.Origin;
                        double x0 = pt1.X + 5;
                        double y0 = pt1.Y + 5;
                        for (int i1 = 1; i1 < hover_line.GraphProps.point.Count; i1++)
                        {
                            var src_p1 = hover_line.Point(i1 - 1);
                            var src_p2 = hover_line.Point(i1);
                            double x1 = Math.Min(src_p1.X, src_p2.X);
                            double y1 = Math.Min(src_p1.Y, src_p2.Y);
                            double w = Math.Abs(src_p1.X - src_p2.X);
                            double h = Math.Abs(src_p1.Y - src_p2.Y);
                            invalid_rects.Add(new GalriVia.RectangleD(x0 + x1 - 2, y0 + y1 - 2, w + 4, h + 4));
                        }
                    }
                }

                // Row highlight flags are updated only when the highlighted row changes. A full
                // repaint is done only if some flag actually changed.
                if (tableref_hover_id != _fe1b_)
                {
                    bool need_redraw = false;

                    foreach (var sc in _fdac_.Components)
                    {
                        if (highlight_ids.Contains(sc.ID))
                        {
                            if (!sc.GraphProps._f352d_(GalriVia.FTComponent.ComponentGraphics.SpecialState.HighlightTableLine))
                            {
                                sc.GraphProps._f352f_(GalriVia.FTComponent.ComponentGraphics.SpecialState.HighlightTableLine);
                                need_redraw = true;
                            }
                        }
                        else
                        {
                            if (sc.GraphProps._f352d_(GalriVia.FTComponent.ComponentGraphics.SpecialState.HighlightTableLine))
                            {
                                sc.GraphProps._f3530_(GalriVia.FTComponent.ComponentGraphics.SpecialState.HighlightTableLine);
                                need_redraw = true;
                            }
                        }

                    }
                    if (need_redraw)
                        InvalidateAllViews(true);
                }

                // Repaints the component that was just left.
                if (!ReferenceEquals(hover_component, _fe17_))
                {
                    if (hover_component != null)
                    {
                        invalid_rects.Add(hover_component.GraphProps.GetRealRect());
                    }
                }

                // All gathered rectangles are repainted in one call.
                if (invalid_rects.Count > 0)
                    InvalidateAllViews(invalid_rects.ToArray(), true);
            }
        }
    }
}
