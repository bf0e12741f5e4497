/*
 * Handles each mouse move over the circuit drawing panel and branches on edit_mode: dragging text
 * dividers, previewing draw points, rubber-band selection, scrolling the origin, moving segments,
 * connectors and selections, passing drags to other panels, and resizing, reshaping or rotating
 * one selected component. The cursor arrives in panel pixels, is made relative to start_point and
 * is divided by zoom to give drawing units. Most branches rebuild geometry from the values
 * captured at drag start, so each move is absolute rather than added to the previous one. The
 * snap-line lists, pending_cursor and the mouse capture carry results to painting and to later
 * events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ValdeVan.FluidTools.FlexList.Adapter;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;


namespace FluidTools
{
	public partial class CircuitPanel: Form
	{
        /// <summary>
        /// Runs once per mouse move. The whole body sits in a try whose catch ignores every
        /// exception, so a failure in any branch ends that move without restoring edit_mode or the
        /// geometry it had already changed. The mode checks run in a fixed sequence and many of
        /// them return. Their order therefore decides which branch handles a given state, and some
        /// modes, such as MoveSymbol or ContinueLine, are handled by more than one block in the
        /// same call.
        /// </summary>
        private void DrawPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // While either of these shared objects is set, mouse moves are ignored entirely. No
            // cache, cursor, snap flag or drawing state is touched.
            if (SharedResources.unlicensed != null || SharedResources.SVG != null)
            {
                return;
            }

            // x and y are the cursor in panel pixels relative to start_point, and every branch
            // that needs drawing units divides them by zoom. Example: start_point (10, 20), a
            // cursor at (110, 70) and zoom 2 give x/zoom 50 and y/zoom 25.
            Point p0 = start_point;
            int x = e.X - p0.X;
            int y = e.Y - p0.Y;

            // Per-move resets. The parent's pick cache is cleared and pending_cursor starts empty,
            // so a cursor chosen on an earlier move does not carry over, and only the branches
            // below that assign pending_cursor leave a value for this move.
            ParentWnd.reset_pick_cache();
            pending_cursor = null;

            // resize_point_index starts equal to move_point_index. The segment-move branch may
            // raise it by one when it puts back the line's first point, and ContinueLine sets both
            // indices to -1.
            resize_point_index = move_point_index;

            // Both snap flags start false and are set only by the FindSnap calls below. A move
            // that skips snapping, for example with Ctrl held, therefore reports no snap.
            snap = snap_exact = false;

            try
            {
                // Both calls run on every move that passes the check above, before any mode
                // branch.
                ConstraintFalseAndTrue();
                ConstraintTrueAndFalse();

                // Divider drag on the text box of edit_dcr_con. DragDcrConLabel moves a column
                // divider by the horizontal delta and DragDcrConLine moves a row divider by the
                // vertical delta. This branch always returns, and any exception inside it is
                // ignored.
                if (edit_mode == EditMode.DragDcrConLabel ||
                    edit_mode == EditMode.DragDcrConLine)
                {
                    try
                    {
                        double x0, y0;
                        // The cursor in drawing units is mapped into the component's own frame,
                        // undoing its rotation against its rectangle, and then passed through
                        // InvertPoint. The divider delta is then measured in the same coordinates
                        // as drag_cur_p, the position at which the divider last moved.
                        ToComponentCoordinates(x / zoom, y / zoom, edit_dcr_con,
                            edit_dcr_con.GraphProps.rotation, edit_dcr_con.GraphProps.GetRect(), out x0, out y0);
                        // ToPoint gives an integer Point, so the deltas handed to the cell are
                        // whole numbers.
                        PointD p = InvertPoint(x0, y0, edit_dcr_con);
                        Point point = p.ToPoint();

                        // b records whether the cell reported a divider move. The generated text
                        // is rebuilt and the circuit saved only when it did, so a move that shifts
                        // nothing costs no reparse.
                        bool b = false;

                        // A table in the text box takes precedence over plain text. The hit
                        // tolerance is 3 pixels times dpi_scale, rounded with Math.Round's default
                        // to-even rule: 1.25 gives 3.75 and so 4, 1.5 gives 4.5 and so 4, and 2
                        // gives 6. Holding Shift passes true as the last argument.
                        if (edit_dcr_con.GraphProps.text_box.table != null)
                        {
                            if (edit_mode == EditMode.DragDcrConLabel)
                                b = edit_dcr_con.GraphProps.text_box.table.cell.MoveColumnDivider(drag_cur_p,
                                    (int)Math.Round(3 * SharedResources.dpi_scale), point.X - drag_cur_p.X,
                                    (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
                            else
                                b = edit_dcr_con.GraphProps.text_box.table.cell.MoveRowDivider(drag_cur_p,
                                    (int)Math.Round(3 * SharedResources.dpi_scale), point.Y - drag_cur_p.Y,
                                    (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
                        }
                        else if (edit_dcr_con.GraphProps.text_box.plain_text != null)
                        {
                            // The same divider move on the plain-text cell, used only when the
                            // text box has no table.
                            if (edit_mode == EditMode.DragDcrConLabel)
                                b = edit_dcr_con.GraphProps.text_box.plain_text.cell.MoveColumnDivider(drag_cur_p,
                                    (int)Math.Round(3 * SharedResources.dpi_scale), point.X - drag_cur_p.X,
                                    (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
                            else
                                b = edit_dcr_con.GraphProps.text_box.plain_text.cell.MoveRowDivider(drag_cur_p,
                                    (int)Math.Round(3 * SharedResources.dpi_scale), point.Y - drag_cur_p.Y,
                                    (Control.ModifierKeys & Keys.Shift) == Keys.Shift);
                        }


                        // drag_cur_p advances to the cursor only after a successful move, so the
                        // next delta is measured from where the divider now sits. Example: last
                        // move at X 40 and cursor now at 47 give a delta of 7, and the next move
                        // is measured from 47.
                        if (b)
                        {
                            drag_cur_p = point;
                            circuit.SetFreezeFlag(false);

                            try
                            {
                                // The previously generated text component and each of its children
                                // are taken out of circuit.Components, and the children lose their
                                // group parent. con_text is then null until something assigns it
                                // again.
                                foreach (FTComponent component in edit_dcr_con.con_text.Components)
                                {
                                    circuit.Components.Remove(component);
                                    component.GroupParent = null;
                                }
                                circuit.Components.Remove(edit_dcr_con.con_text);
                                edit_dcr_con.con_text = null;


                                {
                                    // texts gathers the components produced by parsing. Any
                                    // exception during removal or parsing is caught by the outer
                                    // catch, and the changed flag, the save and the repaint below
                                    // still run.
                                    FTCircuit.ComponentCollection<FTComponent> texts = new FTCircuit.ComponentCollection<FTComponent>();

                                    if (edit_dcr_con.GraphProps.text_box.table != null)
                                    {
                                        // The two dig_off flags on the table cell's context are
                                        // saved, cleared for the parse and restored afterwards.
                                        // The restore follows the empty catch, so it also runs
                                        // when ParseDcrConText throws.
                                        bool dig_off_table = edit_dcr_con.GraphProps.text_box.table.cell.context.dig_off_table;
                                        bool dig_off_plaintext = edit_dcr_con.GraphProps.text_box.table.cell.context.dig_off_plaintext;
                                        edit_dcr_con.GraphProps.text_box.table.cell.context.dig_off_table = false;
                                        edit_dcr_con.GraphProps.text_box.table.cell.context.dig_off_plaintext = false;

                                        try
                                        {
                                            FlexListResult result;
                                            // ParseDcrConText builds replacement components from
                                            // the circuit's project, the parent's parse_block, the
                                            // component and the circuit scale, with a new
                                            // MxtDesignAdapter. result is not read here.
                                            if (FTCircuit.ParseDcrConText(circuit, ParentWnd.GetProject(circuit),
                                                ParentWnd.parse_block, edit_dcr_con, circuit.Components.Scale,
                                                texts, new MxtDesignAdapter(), out result) && texts.Count > 0)
                                            {
                                                // New components join the circuit only when the
                                                // parse returns true and yields at least one item.
                                                // Otherwise the connector is left without generated
                                                // text on this move.
                                                circuit.Components.AddRange(texts);
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        edit_dcr_con.GraphProps.text_box.table.cell.context.dig_off_table = dig_off_table;
                                        edit_dcr_con.GraphProps.text_box.table.cell.context.dig_off_plaintext = dig_off_plaintext;
                                    }
                                    if (edit_dcr_con.GraphProps.text_box.plain_text != null)
                                    {
                                        // The plain-text branch saves, clears and restores its own
                                        // two flags, which sit on plain_text itself rather than on
                                        // a cell context, around ParseConText.
                                        bool dig_off_plaintext = edit_dcr_con.GraphProps.text_box.plain_text.dig_off_plaintext;
                                        bool dig_off_list = edit_dcr_con.GraphProps.text_box.plain_text.dig_off_list;
                                        edit_dcr_con.GraphProps.text_box.plain_text.dig_off_plaintext = false;
                                        edit_dcr_con.GraphProps.text_box.plain_text.dig_off_list = false;

                                        try
                                        {
                                            FTProject project = ParentWnd.GetProject(circuit);
                                            SharedResources.Vendor vendor = SharedResources.GetVendor(circuit, project);
                                            // ParseConText takes the vendor that
                                            // SharedResources.GetVendor returns for this circuit
                                            // and project.
                                            if (FTCircuit.ParseConText(circuit, edit_dcr_con, circuit.Components.Scale,
                                                texts, vendor, project) && texts.Count > 0)
                                            {
                                                circuit.Components.AddRange(texts);
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        edit_dcr_con.GraphProps.text_box.plain_text.dig_off_plaintext = dig_off_plaintext;
                                        edit_dcr_con.GraphProps.text_box.plain_text.dig_off_list = dig_off_list;
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // After a successful divider move the circuit is marked changed, saved
                            // and repainted in every view. This happens on each move event that
                            // shifts a divider, not only when the button is released.
                            circuit.SetChangedFlag();
                            circuit.Save();
                            InvalidateAllViews(true);
                        }
                    }
                    catch
                    {
                    }

                    // The divider-drag modes end here, whether or not the divider moved.
                    return;
                }


                {
                    // Point placement for the drawing tools. DrawTableByCells takes part only
                    // while table_draw_mode is below 1. The cursor, plus any snap correction,
                    // becomes whichever of the four draw points draw_type names, so the preview
                    // follows the mouse. This runs with or without a button held.
                    if (edit_mode == EditMode.DrawLine ||
                        edit_mode == EditMode.DrawPoint ||
                        edit_mode == EditMode.DrawPolyLine ||
                        edit_mode == EditMode.DrawRectangle ||
                        edit_mode == EditMode.DrawCircle ||
                        edit_mode == EditMode.DrawEllipse ||
                        edit_mode == EditMode.DrawText ||
                        edit_mode == EditMode.DrawImage ||
                        edit_mode == EditMode.DrawCable ||
                        edit_mode == EditMode.DrawTable ||
                        edit_mode == EditMode.DrawChecklistbox ||
                        edit_mode == EditMode.DrawScrmod ||
                        edit_mode == EditMode.DrawProherma ||
                        edit_mode == EditMode.DrawSystemVariable ||
                        edit_mode == EditMode.DrawProdiag ||
                        edit_mode == EditMode.DrawComoid ||
                        edit_mode == EditMode.DrawFormula ||
                        edit_mode == EditMode.DrawWidgetChart ||
                        edit_mode == EditMode.DrawWidgetGauge ||
                        edit_mode == EditMode.DrawActivityIndicator ||
                        edit_mode == EditMode.DrawOrthoLine ||
                        edit_mode == EditMode.DrawDimensionYLinear ||
                        edit_mode == EditMode.DrawDimensionDistance ||
                        edit_mode == EditMode.DrawDimensionRadialLinear ||
                        edit_mode == EditMode.DrawCircleTangent ||
                        edit_mode == EditMode.DrawCircleSpline ||
                        edit_mode == EditMode.DrawDimensionAngular ||
                        (edit_mode == EditMode.DrawTableByCells && table_draw_mode < 1))
                    {
                        // cx and cy receive the snap correction in drawing units. They stay 0 when
                        // Ctrl is held or nothing snaps, and the point is then the raw cursor
                        // position.
                        double cx = 0;
                        double cy = 0;
                        ResetSnapLines(false);

                        // Holding Ctrl turns snapping off for this move.
                        if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
                        {
                            LineD[] h_lines, v_lines;
                            // FindSnap works from the pixel position and zoom, limited by the grid
                            // size for the circuit scale, the snap distance and the active snap
                            // options. It also receives parent_block and snap_points, and
                            // ResetSnapLines runs before its guides are appended.
                            snap = circuit.FindSnap(x, y, zoom, ref cx, ref cy, out h_lines, out v_lines,
                                ParentWnd.view_settings.GridSize(circuit.Scale),
                                ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                ParentWnd.view_settings.SnapOptions, parent_block, snap_points);

                            // When a snap is reported, each horizontal and vertical guide line is
                            // added to h_snap_list or v_snap_list as a new LineD. A null array
                            // adds nothing.
                            if (snap)
                            {
                                if (h_lines != null)
                                {
                                    foreach (LineD l in h_lines)
                                    {
                                        h_snap_list.Add(new LineD(l.p1, l.p2));
                                    }
                                }
                                if (v_lines != null)
                                {
                                    foreach (LineD l in v_lines)
                                    {
                                        v_snap_list.Add(new LineD(l.p1, l.p2));
                                    }
                                }
                            }
                        }

                        // Charts, gauges, activity indicators and Y-linear dimensions always track
                        // their first point while the mouse moves, whatever stage draw_type was
                        // at.
                        if (edit_mode == EditMode.DrawWidgetChart)
                            draw_type = DrawType.FirstPoint;
                        if (edit_mode == EditMode.DrawWidgetGauge ||
                            edit_mode == EditMode.DrawActivityIndicator)
                            draw_type = DrawType.FirstPoint;
                        if (edit_mode == EditMode.DrawDimensionYLinear)
                            draw_type = DrawType.FirstPoint;

                        // Example: x/zoom 50, y/zoom 25 and a snap correction of (0.5, -1) put the
                        // active draw point at (50.5, 24).
                        if (draw_type == DrawType.FirstPoint)
                        {
                            draw_point1 = new PointD(x / zoom + cx, y / zoom + cy);
                        }
                        else if (draw_type == DrawType.SecondPoint)
                        {
                            draw_point2 = new PointD(x / zoom + cx, y / zoom + cy);
                        }
                        else if (draw_type == DrawType.ThirdPoint)
                        {
                            draw_point3 = new PointD(x / zoom + cx, y / zoom + cy);
                        }
                        else if (draw_type == DrawType.FourthPoint)
                        {
                            draw_point4 = new PointD(x / zoom + cx, y / zoom + cy);
                        }

                        // Views repaint only while one of the four point stages is active. Any
                        // other draw_type leaves the display as it is.
                        if (draw_type == DrawType.FirstPoint || draw_type == DrawType.SecondPoint ||
                            draw_type == DrawType.ThirdPoint || draw_type == DrawType.FourthPoint)
                        {
                            InvalidateAllViews(false);
                        }
                    }


                    // During a window selection that has left its start state, the panel is
                    // invalidated on every move, whether or not a button is down.
                    if (edit_mode == EditMode.SelectWindow && circuit.SelectionState != FTCircuit.SelectionStates.Start)
                    {
                        this.Invalidate();
                    }


                    {
                        // The window under the cursor is looked up in screen coordinates so that a
                        // drag can pass to another panel. A block panel is searched only when no
                        // circuit panel is found, while the CtAp panel is always searched.
                        // comp_wnd equal to this means the cursor is still over this panel.
                        CircuitPanel comp_wnd = ParentWnd.FindCircuitPanel(DrawPanel.PointToScreen(e.Location));
                        BlockPanel block_wnd = null;
                        CtApPanel ct_ap_wnd = ParentWnd.FindCtApPanel(DrawPanel.PointToScreen(e.Location));
                        if (comp_wnd == null)
                        {
                            block_wnd = ParentWnd.FindBlockPanel(DrawPanel.PointToScreen(e.Location));
                        }

                        // Everything in this block needs a drag in progress. Each mode check below
                        // either handles the move and returns, or falls through to the next check.
                        if (dragging)
                        {
                            // Rubber-band window selection. select_rect keeps its anchor in X and
                            // Y, and its width and height follow the cursor in whole drawing
                            // units, truncated toward zero and negative when dragging up or left.
                            // Example: anchor X 40 and cursor at x/zoom 25.7 give a width of -14.
                            // The branch returns in every case.
                            if (edit_mode == EditMode.SelectWindow)
                            {
                                // Only while the cursor is over this panel does the band change.
                                // Over any other window it keeps its last size.
                                if (comp_wnd == this)
                                {
                                    select_rect.Width = (int)(x / zoom - select_rect.X);
                                    select_rect.Height = (int)(y / zoom - select_rect.Y);
                                    RectangleD sr_client = new RectangleD(select_rect.Left * zoom,
                                                                         select_rect.Top * zoom,
                                                                         select_rect.Width * zoom,
                                                                         select_rect.Height * zoom);
                                    sr_client.Offset(p0);
                                    if (sr_client.Width < 0)
                                    {
                                        sr_client.X += sr_client.Width;
                                        sr_client.Width = -sr_client.Width;
                                    }
                                    if (sr_client.Height < 0)
                                    {
                                        sr_client.Y += sr_client.Height;
                                        sr_client.Height = -sr_client.Height;
                                    }

                                    if (circuit.SelectionState != FTCircuit.SelectionStates.Start)
                                    {
                                        this.Invalidate();
                                    }
                                }

                                return;
                            }

                            // Dragging the view origin. select_rect holds the drag start in
                            // drawing units and move_orig_point the origin at that time. The new
                            // scroll origin, back in pixels, is the negated old origin minus the
                            // cursor's travel. Example with zoom 2: move_orig_point.X -100, start
                            // X 50 and cursor 40 give a travel of -10 and p.X (100 + 10) * 2 =
                            // 220.
                            if (edit_mode == EditMode.MoveOrigin)
                            {
                                if (comp_wnd == this)
                                {
                                    // This branch reads e.X and e.Y directly rather than the
                                    // start_point-relative x and y.
                                    double ox = e.X / zoom - select_rect.X;
                                    double oy = e.Y / zoom - select_rect.Y;
                                    PointD p = new PointD((-move_orig_point.X - ox) * zoom,
                                                          (-move_orig_point.Y - oy) * zoom);
                                    // A negative result is clamped to 0, and the drag is
                                    // re-anchored at the current cursor, with move_orig_point
                                    // taken from draw_point5 divided by zoom. Reversing direction
                                    // then scrolls from here instead of first undoing the
                                    // overshoot.
                                    if (p.X < 0)
                                    {
                                        p.X = 0;
                                        select_rect.X = (int)(e.X / zoom);
                                        move_orig_point.X = draw_point5.X / zoom;
                                    }
                                    if (p.Y < 0)
                                    {
                                        p.Y = 0;
                                        select_rect.Y = (int)(e.Y / zoom);
                                        move_orig_point.Y = draw_point5.Y / zoom;
                                    }
                                    // SetOrigin applies the new origin at the current zoom. The
                                    // panel is then invalidated, and Update repaints it before the
                                    // next event is handled.
                                    SetOrigin(zoom, p, true);
                                    DrawPanel.Invalidate();
                                    this.Update();
                                }

                                return;
                            }


                            // Rubber-band drag selection. It clamps the cursor to the visible
                            // panel and builds the band in client pixels. Components, connectors
                            // and their lines that meet the band get drag-selection states, and
                            // those that left it are reverted. Then the band outline and the
                            // changed items are repainted. The branch always returns.
                            if (edit_mode == EditMode.DragWindow)
                            {
                                List<RectangleD> drag_window_update = new List<RectangleD>();
                                try
                                {
                                    // x and y are clamped to the client area minus any visible
                                    // scroll bar. Example: panel width 800, a 17 pixel vertical
                                    // bar and start_point.X 10 limit x to 773, and a negative x
                                    // becomes 0. A failure here is ignored and the unclamped
                                    // values are used.
                                    int width = DrawPanel.VerticalScroll.Visible
                                                     ? SystemInformation.VerticalScrollBarWidth
                                                     : 0;
                                    if (x + p0.X >= DrawPanel.Width - width)
                                    {
                                        x = DrawPanel.Width - width - p0.X;
                                    }
                                    if (x < 0)
                                    {
                                        x = 0;
                                    }
                                    int height = DrawPanel.HorizontalScroll.Visible
                                                      ? SystemInformation.HorizontalScrollBarHeight
                                                      : 0;
                                    if (y + p0.Y >= DrawPanel.Height - height)
                                    {
                                        y = DrawPanel.Height - height - p0.Y;
                                    }
                                    if (y < 0)
                                    {
                                        y = 0;
                                    }
                                }
                                catch
                                {
                                }

                                // The band is stored in select_rect in drawing units, then scaled
                                // by zoom, offset by start_point and flipped to a positive width
                                // and height, so the pixel intersection tests below work for drags
                                // in any direction. Example: anchor X 50, cursor 30, zoom 2 and
                                // start_point.X 10 give a width of -20 and a pixel band from 70 to
                                // 110.
                                select_rect.Width = (int)(x / zoom - select_rect.X);
                                select_rect.Height = (int)(y / zoom - select_rect.Y);
                                RectangleD drag_window_rect = new RectangleD(select_rect.Left * zoom,
                                                                             select_rect.Top * zoom,
                                                                             select_rect.Width * zoom,
                                                                             select_rect.Height * zoom);
                                drag_window_rect.Offset(p0);
                                if (drag_window_rect.Width < 0)
                                {
                                    drag_window_rect.X += drag_window_rect.Width;
                                    drag_window_rect.Width = -drag_window_rect.Width;
                                }
                                if (drag_window_rect.Height < 0)
                                {
                                    drag_window_rect.Y += drag_window_rect.Height;
                                    drag_window_rect.Height = -drag_window_rect.Height;
                                }


                                // Substitute flags on all components are cleared before the pass,
                                // which still reads component.Substitute when it picks each item's
                                // layer.
                                FTComponent.ClearSubstituteFlags(circuit.Components);

                                Dictionary<int, List<FTConnector>> connectors = new Dictionary<int, List<FTConnector>>();
                                Dictionary<FTConnector, PointD> pos = new Dictionary<FTConnector, PointD>();
                                FTCircuit.GetConnectorsByOwner(circuit.Components, ref connectors, ref pos);


                                // One pass over all components. Connectors are skipped as
                                // components here and are handled through their owning component
                                // further down.
                                foreach (FTComponent component in circuit.Components)
                                {
                                    if (component.Type == FTObject.ObjectType.Connector)
                                    {
                                        continue;
                                    }

                                    // An item is left untouched, and so are its connectors and
                                    // their lines, when it is rejected by FilterComponent, sits on
                                    // layer 0, a negative layer or one above 255, sits on a layer
                                    // marked not editable, carries the Static graphics option, or
                                    // is a group whose local layers are not editable.
                                    if (!FilterComponent(component))
                                    {
                                        continue;
                                    }

                                    // A substituted component is judged by the layer of its
                                    // symbol, and any other component by its own layer.
                                    int layer = component.Substitute
                                        ? component.GetSymbol().GraphProps.layer
                                        : component.GraphProps.layer;

                                    if (layer == 0 || layer < 0 || layer > 255)
                                    {
                                        continue;
                                    }

                                    // A null layer slot counts as editable here. Only a layer
                                    // object that exists and has editable set to false is skipped.
                                    if (circuit.DrawingLayers.Layers[layer] != null &&
                                            !circuit.DrawingLayers.Layers[layer].editable)
                                    {
                                        continue;
                                    }

                                    if ((component.GraphProps.GraphicsOptions & FTComponent.ComponentGraphics.GraphicsOption.Static) != 0)
                                    {
                                        continue;
                                    }


                                    // Groups are also checked with IsLocalLayerEditable against
                                    // the circuit's layers. Plain components skip this test.
                                    if (component.Components != null && component.Components.Count > 0)
                                    {
                                        if (!component.IsLocalLayerEditable(circuit.DrawingLayers.Layers))
                                        {
                                            continue;
                                        }
                                    }


                                    // A component on a layer that the link settings do not allow
                                    // editing keeps its state. Its connectors and lines are still
                                    // tested below, because that loop lies outside this check.
                                    if (FTCircuit.IsLayerEditable(component, ParentWnd.link_mode,
                                                                  ParentWnd.link_reset, circuit.DrawingLayers.editable_layers))
                                    {
                                        // comp_rect is the component in client pixels. A rotated
                                        // component is tested through its rotated bounds,
                                        // otherwise the plain rectangle is used.
                                        RectangleD comp_rect =
                                            component.GraphProps.GetRect((double)p0.X, (double)p0.Y, zoom);

                                        bool inv1 = false;
                                        bool drag_intersect = false;
                                        if (!FTCompare.IsEqual(component.GraphProps.rotation, 0f))
                                        {
                                            drag_intersect =
                                                FTCompare.IntersectsWith(
                                                    FTObject.RotateBounds(comp_rect, component.GraphProps.rotation),
                                                    drag_window_rect);
                                        }
                                        else
                                        {
                                            drag_intersect = drag_window_rect.IntersectsWith(comp_rect);
                                        }

                                        // Inside the band, Normal becomes DragSelected and
                                        // Selected becomes DragSelected2, and the same state is
                                        // given to every connected component. Items that were
                                        // already selected stay distinguishable and can return to
                                        // Selected when the band shrinks. Items already in a drag
                                        // state are left as they are.
                                        if (drag_intersect)
                                        {
                                            if (component.GraphProps.state == FTComponent.ComponentGraphics.State.Normal)
                                            {
                                                component.GraphProps.state = FTComponent.ComponentGraphics.State.DragSelected;
                                                foreach (FTComponent comp in
                                                    component.GetAllConnectedComponents(false))
                                                {
                                                    comp.GraphProps.state = FTComponent.ComponentGraphics.State.DragSelected;
                                                }
                                                inv1 = true;
                                            }
                                            else if (
                                                component.GraphProps.state == FTComponent.ComponentGraphics.State.Selected)
                                            {
                                                component.GraphProps.state = FTComponent.ComponentGraphics.State.DragSelected2;
                                                foreach (FTComponent comp in
                                                    component.GetAllConnectedComponents(false))
                                                {
                                                    comp.GraphProps.state = FTComponent.ComponentGraphics.State.DragSelected2;
                                                }
                                                inv1 = true;
                                            }
                                        }
                                        else
                                        {
                                            // Leaving the band reverts DragSelected to Normal and
                                            // DragSelected2 to Selected. The exception is a
                                            // component whose owner, a component or a connector's
                                            // component, still holds the same drag state: it stays
                                            // marked. inv1 is true only when a state actually
                                            // reverted.
                                            if (component.GraphProps.state == FTComponent.ComponentGraphics.State.DragSelected)
                                            {
                                                if ((component.Owner == null) ||
                                                    ((!(component.Owner is FTComponent)) &&
                                                     (!(component.Owner is FTConnector))))
                                                {
                                                    component.GraphProps.state = FTComponent.ComponentGraphics.State.Normal;
                                                }
                                                else if ((component.Owner is FTComponent) &&
                                                         (((FTComponent)component.Owner).GraphProps.state !=
                                                          FTComponent.ComponentGraphics.State.DragSelected))
                                                {
                                                    component.GraphProps.state = FTComponent.ComponentGraphics.State.Normal;
                                                }
                                                else if ((component.Owner is FTConnector) &&
                                                         (((FTConnector)component.Owner).component.GraphProps.state !=
                                                          FTComponent.ComponentGraphics.State.DragSelected))
                                                {
                                                    component.GraphProps.state = FTComponent.ComponentGraphics.State.Normal;
                                                }
                                                inv1 =
                                                    component.GraphProps.state ==
                                                    FTComponent.ComponentGraphics.State.Normal;
                                            }
                                            else if (component.GraphProps.state ==
                                                     FTComponent.ComponentGraphics.State.DragSelected2)
                                            {
                                                if ((component.Owner == null) ||
                                                    ((!(component.Owner is FTComponent)) &&
                                                     (!(component.Owner is FTConnector))))
                                                {
                                                    component.GraphProps.state = FTComponent.ComponentGraphics.State.Selected;
                                                }
                                                else if ((component.Owner is FTComponent) &&
                                                         (((FTComponent)component.Owner).GraphProps.state !=
                                                          FTComponent.ComponentGraphics.State.DragSelected2))
                                                {
                                                    component.GraphProps.state = FTComponent.ComponentGraphics.State.Selected;
                                                }
                                                else if ((component.Owner is FTConnector) &&
                                                         (((FTConnector)component.Owner).component.GraphProps.state !=
                                                          FTComponent.ComponentGraphics.State.DragSelected2))
                                                {
                                                    component.GraphProps.state = FTComponent.ComponentGraphics.State.Selected;
                                                }
                                                inv1 =
                                                    component.GraphProps.state ==
                                                    FTComponent.ComponentGraphics.State.Selected;
                                            }
                                        }

                                        // Labels re-apply their current state through Set_state
                                        // with SetOrResetDrawLink.All.
                                        if (component.Type == FTObject.ObjectType.Label)
                                        {
                                            component.Set_state(component.GraphProps.state,
                                                                FTCircuit.SetOrResetDrawLink.All, false, 0, false);
                                        }

                                        // At most 200 rectangles are collected for a targeted
                                        // repaint. Past that limit, states still change but no
                                        // more rectangles are added.
                                        if (inv1 && drag_window_update.Count < 200)
                                        {
                                            drag_window_update.Add(component.GraphProps.GetUpdateRect());
                                        }
                                    }

                                    // Every connector of the component is visited. For each
                                    // non-mechanical one, a square 4 drawing units wide around its
                                    // centre is mapped to client pixels. Example: zoom 2, centre
                                    // (100, 50) and start_point (10, 20) give x 206 to 214 and y
                                    // 116 to 124.
                                    FTConnector[] connectors1 = component.GetAllConnectors();
                                    foreach (FTConnector connector in connectors1)
                                    {
                                        // Mechanical connectors and their lines are never
                                        // band-selected. The line test below lies inside this
                                        // check but outside the layer check of the connector
                                        // itself, so a line can change state even when its
                                        // connector does not.
                                        if (connector.connector_type != FTObject.ConnectorType.Mechanical)
                                        {
                                            if (FTCircuit.IsLayerEditable(connector, ParentWnd.link_mode,
                                                                          ParentWnd.link_reset, circuit.DrawingLayers.editable_layers))
                                            {
                                                RectangleD rect = new RectangleD((connector.Center.X - 2) * zoom + p0.X,
                                                                                 (connector.Center.Y - 2) * zoom + p0.Y,
                                                                                 4 * zoom,
                                                                                 4 * zoom);

                                                // Connectors follow the same transitions as
                                                // components: Normal to DragSelected and Selected to
                                                // DragSelected2 inside the band, and back again
                                                // outside it. sel marks an actual change, which
                                                // queues the square for repainting.
                                                bool sel = false;
                                                if (drag_window_rect.IntersectsWith(rect))
                                                {
                                                    if (connector.GraphProps.state ==
                                                        FTConnector.Connector_graphics.State.Normal)
                                                    {
                                                        connector.GraphProps.state =
                                                            FTConnector.Connector_graphics.State.DragSelected;
                                                        sel = true;
                                                    }
                                                    else if (connector.GraphProps.state ==
                                                             FTConnector.Connector_graphics.State.Selected)
                                                    {
                                                        connector.GraphProps.state =
                                                            FTConnector.Connector_graphics.State.DragSelected2;
                                                        sel = true;
                                                    }
                                                }
                                                else
                                                {
                                                    if (connector.GraphProps.state ==
                                                        FTConnector.Connector_graphics.State.DragSelected)
                                                    {
                                                        connector.GraphProps.state =
                                                            FTConnector.Connector_graphics.State.Normal;
                                                        sel = connector.GraphProps.state ==
                                                              FTConnector.Connector_graphics.State.Normal;
                                                    }
                                                    else if (connector.GraphProps.state ==
                                                             FTConnector.Connector_graphics.State.DragSelected2)
                                                    {
                                                        connector.GraphProps.state =
                                                            FTConnector.Connector_graphics.State.Selected;
                                                        sel = connector.GraphProps.state ==
                                                              FTConnector.Connector_graphics.State.Selected;
                                                    }
                                                }

                                                if (sel && drag_window_update.Count < 200)
                                                {
                                                    drag_window_update.Add(rect);
                                                }
                                            }

                                            try
                                            {
                                                // The line attached to the connector counts as hit
                                                // when any of its segments, mapped to client pixels,
                                                // crosses the band. The scan stops at the first hit,
                                                // and a line with n points has n - 1 sections.
                                                FTLine line = connector.line;
                                                if (line != null &&
                                                    FTCircuit.IsLayerEditable(line, ParentWnd.link_mode,
                                                                              ParentWnd.link_reset, circuit.DrawingLayers.editable_layers))
                                                {
                                                    bool sel = false;
                                                    bool sel_any = false;
                                                    for (int i = 1; i < line.GraphProps.point.Count; i++)
                                                    {
                                                        LineD section = line.Section(i);

                                                        PointD p1 = new PointD(section.p1.X * zoom + p0.X, section.p1.Y * zoom + p0.Y);
                                                        PointD p2 = new PointD(section.p2.X * zoom + p0.X, section.p2.Y * zoom + p0.Y);

                                                        section = new LineD(p1, p2);

                                                        // IntersectsWith for a segment returns a number
                                                        // here, and any positive value counts as a hit.
                                                        sel_any = drag_window_rect.IntersectsWith(section) > 0;
                                                        if (sel_any)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    if (sel_any)
                                                    {
                                                        // An unselected line becomes DragSelected only in a
                                                        // particular edition and when the parent's
                                                        // DragMode_includes_lines_connected_to_symbols is
                                                        // set. An already selected line becomes
                                                        // DragSelected2 in every case.
                                                        if (SharedResources.IsEdition(SharedResources.Editions.FluidDrawV7) &&
                                                            ParentWnd.DragMode_includes_lines_connected_to_symbols &&
                                                            line.GraphProps.state ==
                                                            FTLine.line_graphics.State.Normal)
                                                        {
                                                            line.GraphProps.state =
                                                                FTLine.line_graphics.State.DragSelected;
                                                            sel = true;
                                                        }
                                                        else if (line.GraphProps.state ==
                                                            FTLine.line_graphics.State.Selected)
                                                        {
                                                            line.GraphProps.state =
                                                                FTLine.line_graphics.State.DragSelected2;
                                                            sel = true;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        // Outside the band, a line reverts DragSelected to
                                                        // Normal and DragSelected2 to Selected, and sel is
                                                        // set only when a revert happened.
                                                        if (line.GraphProps.state ==
                                                            FTLine.line_graphics.State.DragSelected)
                                                        {
                                                            line.GraphProps.state =
                                                                FTLine.line_graphics.State.Normal;
                                                            sel = line.GraphProps.state ==
                                                                  FTLine.line_graphics.State.Normal;
                                                        }
                                                        else if (line.GraphProps.state ==
                                                            FTLine.line_graphics.State.DragSelected2)
                                                        {
                                                            line.GraphProps.state =
                                                                FTLine.line_graphics.State.Selected;
                                                            sel = line.GraphProps.state ==
                                                                  FTLine.line_graphics.State.Selected;
                                                        }
                                                    }

                                                    // A line whose state changed queues one rectangle
                                                    // per segment, each spanning the segment's two end
                                                    // points. The 200 limit is tested once before the
                                                    // loop, not for each segment.
                                                    if (sel && drag_window_update.Count < 200)
                                                    {
                                                        for (int i = 1; i < line.GraphProps.point.Count; i++)
                                                        {
                                                            LineD section = line.Section(i);
                                                            drag_window_update.Add(
                                                                new RectangleD(section.p1, section.p2));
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

                                // Second pass, after every state is settled: each label re-applies
                                // its final state, so it reflects the whole pass and not just the
                                // items visited before it.
                                foreach (FTComponent component in circuit.Components)
                                {
                                    if (component.Type == FTObject.ObjectType.Label)
                                    {
                                        component.Set_state(component.GraphProps.state,
                                                            FTCircuit.SetOrResetDrawLink.All, false, 0, false);
                                    }
                                }

                                // Only the band's outline is repainted. r0 is the overlap of the
                                // previous band drag_select_rect and the new one, each shrunk by 2
                                // pixels, and r1 is the union of both grown by 2 pixels, minus r0.
                                // Example: an unchanged band at (10, 10, 100, 100) gives a ring
                                // from 8 to 112 outside and 12 to 108 inside, so its interior is
                                // not redrawn.
                                Rectangle rubber = drag_select_rect;
                                Rectangle drag_window_rectangle = drag_window_rect.ToRectangle();
                                rubber.Inflate(-2, -2);
                                drag_window_rectangle.Inflate(-2, -2);
                                Region r0 = new Region(drag_window_rectangle);
                                r0.Intersect(rubber);
                                rubber.Inflate(4, 4);
                                drag_window_rectangle.Inflate(4, 4);
                                Region r1 = new Region(drag_window_rectangle);
                                r1.Union(rubber);
                                r1.Exclude(r0);
                                this.Invalidate(r1);

                                // Items whose state changed are repainted in every view through
                                // the collected rectangles. When nothing changed, only the outline
                                // above is invalidated.
                                if (drag_window_update.Count > 0)
                                {
                                    InvalidateAllViews(drag_window_update.ToArray(), true);
                                }
                                return;
                            }
                            // The cursor is over no circuit, block or CtAp panel. If this panel is
                            // the current drag source, PickAlign runs on its circuit. In either
                            // case all views repaint and the move ends.
                            if ((comp_wnd == null) && (block_wnd == null) && (ct_ap_wnd == null))
                            {
                                if (ParentWnd.drag_from == this)
                                {
                                    circuit.PickAlign();
                                }
                                InvalidateAllViews(false);
                                return;
                            }

                            // Dragging a line segment. The branch always returns, and it does
                            // nothing when no line is being moved.
                            if (edit_mode == EditMode.MoveLineSegment)
                            {
                                if (move_comp_moved_line != null)
                                {
                                    // The cursor has entered another panel that shows the same
                                    // circuit and does not report Shift. BeginDropLineSegment
                                    // hands the segment drag over with the mode, the handles, the
                                    // point index and the anchor, and mouse capture moves to that
                                    // panel. This panel clears its drag fields and returns to
                                    // NormalMode.
                                    if (comp_wnd != null && comp_wnd != this &&
                                        !comp_wnd.CheckForShift() &&
                                        comp_wnd.circuit == circuit)
                                    {
                                        SetCapture(false);
                                        comp_wnd.BeginDropLineSegment(edit_mode, draw_type, move_comp_moved_line,
                                                                      move_point_index, drag_from, drop_to,
                                                                      new Point(select_rect.X, select_rect.Y));
                                        comp_wnd.SetCapture(true);
                                        drag_from = drop_to = null;
                                        moved_point = null;
                                        move_line = null;
                                        edit_mode = EditMode.NormalMode;
                                        draw_type = DrawType.NormalMode;
                                        InvalidateAllViews(true);
                                        return;
                                    }

                                    // Both handle connectors are disconnected first, so the target
                                    // search and the reconnect start from free handles. The drag
                                    // handle's connector type is kept so that FindConnector
                                    // returns only connectors of that type. Without drag_from it
                                    // stays NA.
                                    FTObject.ConnectorType connector_type = FTObject.ConnectorType.NA;
                                    if (drag_from != null)
                                    {
                                        drag_from.GraphProps.Layers[0].connectors[0].Disconnect();
                                        connector_type = drag_from.GraphProps.Layers[0].connectors[0].connector_type;
                                    }
                                    if (drop_to != null)
                                    {
                                        drop_to.GraphProps.Layers[0].connectors[0].Disconnect();
                                    }

                                    // First case: a connector is found under the cursor in drawing
                                    // units. The moved line stores its state before anything
                                    // changes. The target is used only when it is connectable,
                                    // enabled, not already connected and neither rotational nor
                                    // mechanical1d. Otherwise the no-connect cursor is shown.
                                    FTConnector target = FindConnector(x / zoom, y / zoom, true, true, connector_type);
                                    if (target != null)
                                    {
                                        move_comp_moved_line.StoreState();
                                        if (drag_from != null)
                                        {
                                            try
                                            {
                                                FTConnector handle = drag_from.GraphProps.Layers[0].connectors[0];
                                                double ox = select_rect.X;
                                                double oy = select_rect.Y;
                                                if (target.IsConnectable && target.IsEnabled &&
                                                    !target.IsConnected(circuit.Components) &&
                                                    target.connector_type != FTObject.ConnectorType.Rotational &&
                                                    target.connector_type != FTObject.ConnectorType.Mechanical1d)
                                                {
                                                    target.Disconnect();
                                                    // The drag handle is placed on the moved segment.
                                                    // For a vertical segment, where both end points
                                                    // share X, the handle takes the segment's X, from
                                                    // the line connector's origin, less 1, and the
                                                    // anchor Y less 6. For a horizontal segment it takes
                                                    // the anchor X less 6 and the segment's Y less 1. At
                                                    // index 0 there is no previous point, so both values
                                                    // come from the anchor.
                                                    if (move_point_index > 0)
                                                    {
                                                        if (FTCompare.IsEqual(move_comp_moved_line.Point(move_point_index).X,
                                                                              move_comp_moved_line.Point(move_point_index - 1).X))
                                                        {
                                                            drag_from.GraphProps.origin = new PointD(
                                                                move_comp_moved_line.connector.Origin.X +
                                                                move_comp_moved_line.Point(move_point_index).X - 1,
                                                                oy - 6);
                                                        }
                                                        else
                                                        {
                                                            drag_from.GraphProps.origin = new PointD(
                                                                ox - 6,
                                                                move_comp_moved_line.connector.Origin.Y +
                                                                move_comp_moved_line.Point(move_point_index).Y - 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        drag_from.GraphProps.origin = new PointD(ox - 6, oy - 6);
                                                    }

                                                    // Connect joins the target to the drag handle, using
                                                    // the moved segment and its index plus the
                                                    // connection distance, sensitivity, pick-out
                                                    // distance, fitting options and grid size from the
                                                    // view settings. The layer argument is 1 when
                                                    // connecting across layers is allowed, otherwise the
                                                    // editable layers. The result selects the connect or
                                                    // no-connect cursor.
                                                    if (target.Connect(ParentWnd.SetStatusText, circuit, handle, true,
                                                            null, 0, move_comp_moved_line, move_point_index,
                                                            ParentWnd.view_settings.ConnectionDistance,
                                                            ParentWnd.view_settings.sensitivity,
                                                            ParentWnd.view_settings.pick_out_distance,
                                                            ParentWnd.view_settings.permit_existing_fittings,
                                                            ParentWnd.view_settings.permit_unlimited_target,
                                                            circuit.DrawingLayers.connect_other_layers ? 1 : circuit.DrawingLayers.editable_layers,
                                                            ParentWnd.view_settings.GridSize(circuit.Scale), null))
                                                    {
                                                        // After a successful join, the lines connected to
                                                        // the target's line are invalidated.
                                                        target.line.InvalidateConnectedLines();
                                                        pending_cursor = cursor_connect;
                                                    }
                                                    else
                                                    {
                                                        pending_cursor = cursor_no_connect;
                                                    }
                                                }
                                                else
                                                {
                                                    pending_cursor = cursor_no_connect;
                                                }
                                            }
                                            finally
                                            {
                                                // All views repaint even when Connect throws. The
                                                // exception then reaches the outer catch, which ends
                                                // the move.
                                                InvalidateAllViews(true);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Second case: no connector is under the cursor, but
                                        // another line with the same connector type is. The two
                                        // handles are placed on the moved segment and on the
                                        // target segment, and from.Connect joins the two lines at
                                        // those indices.
                                        int target_index = 0;
                                        FTLine target_line = FindLine(x / zoom, y / zoom, out target_index, true,
                                            move_comp_moved_line, move_comp_moved_line.connector.connector_type);
                                        if (target_line != null && target_line != move_comp_moved_line)
                                        {
                                            // As in the first case, the moved line stores its
                                            // state before its handles are repositioned.
                                            move_comp_moved_line.StoreState();
                                            double sx = 0;
                                            double sy = 0;
                                            ResetSnapLines(false);
                                            LineD[] h_lines, v_lines;
                                            // Snapping, skipped with Ctrl, corrects the drop
                                            // point. sx and sy end up as the snapped cursor in
                                            // drawing units less 6.
                                            if ((Control.ModifierKeys & Keys.Control) != Keys.Control &&
                                                circuit.FindSnap(x, y, zoom, ref sx, ref sy, out h_lines, out v_lines,
                                                    ParentWnd.view_settings.GridSize(circuit.Scale),
                                                    ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                                    ParentWnd.view_settings.SnapOptions, parent_block, null))
                                            {
                                                if (h_lines != null)
                                                {
                                                    foreach (LineD l in h_lines)
                                                    {
                                                        h_snap_list.Add(new LineD(l.p1, l.p2));
                                                    }
                                                }
                                                if (v_lines != null)
                                                {
                                                    foreach (LineD l in v_lines)
                                                    {
                                                        v_snap_list.Add(new LineD(l.p1, l.p2));
                                                    }
                                                }
                                            }
                                            sx += x / zoom - 6;
                                            sy += y / zoom - 6;

                                            // Both handles must exist. drag_from is placed on the
                                            // moved segment by the same rule as in the first case.
                                            if (drag_from != null && drop_to != null)
                                            {
                                                try
                                                {
                                                    FTConnector from = drag_from.GraphProps.Layers[0].connectors[0];
                                                    FTConnector to = drop_to.GraphProps.Layers[0].connectors[0];

                                                    double ox = select_rect.X;
                                                    double oy = select_rect.Y;

                                                    if (move_point_index > 0)
                                                    {
                                                        if (FTCompare.IsEqual(move_comp_moved_line.Point(move_point_index).X,
                                                                              move_comp_moved_line.Point(move_point_index - 1).X))
                                                        {
                                                            drag_from.GraphProps.origin = new PointD(
                                                                move_comp_moved_line.connector.Origin.X +
                                                                move_comp_moved_line.Point(move_point_index).X - 1,
                                                                oy - 6);
                                                        }
                                                        else
                                                        {
                                                            drag_from.GraphProps.origin = new PointD(
                                                                ox - 6,
                                                                move_comp_moved_line.connector.Origin.Y +
                                                                move_comp_moved_line.Point(move_point_index).Y - 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        drag_from.GraphProps.origin = new PointD(ox - 6, oy - 6);
                                                    }

                                                    // drop_to is placed on the target segment. It takes
                                                    // that segment's fixed coordinate less 1, and for
                                                    // the other axis the snapped cursor sx or sy, which
                                                    // already includes the offset of 6.
                                                    if (target_index > 0)
                                                    {
                                                        if (FTCompare.IsEqual(target_line.Point(target_index).X,
                                                                              target_line.Point(target_index - 1).X))
                                                        {
                                                            drop_to.GraphProps.origin = new PointD(
                                                                target_line.connector.Origin.X +
                                                                target_line.Point(target_index).X - 1, sy);
                                                        }
                                                        else
                                                        {
                                                            drop_to.GraphProps.origin = new PointD(
                                                                sx,
                                                                target_line.connector.Origin.Y +
                                                                target_line.Point(target_index).Y - 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        drop_to.GraphProps.origin = new PointD(sx, sy);
                                                    }

                                                    // Nearly aligned handles are pulled together: when a
                                                    // coordinate differs by less than 5 units, drag_from
                                                    // takes drop_to's value. Example: drag_from X 103
                                                    // and drop_to X 100 differ by 3, so drag_from X
                                                    // becomes 100, while Y values 8 apart are kept.
                                                    if (Math.Abs(drag_from.GraphProps.origin.X - drop_to.GraphProps.origin.X) < 5)
                                                    {
                                                        drag_from.GraphProps.origin.X = drop_to.GraphProps.origin.X;
                                                    }
                                                    if (Math.Abs(drag_from.GraphProps.origin.Y - drop_to.GraphProps.origin.Y) < 5)
                                                    {
                                                        drag_from.GraphProps.origin.Y = drop_to.GraphProps.origin.Y;
                                                    }

                                                    // The connection result is not checked here. The
                                                    // connected lines of the dragged handle's line are
                                                    // invalidated and the connect cursor is shown.
                                                    from.Connect(ParentWnd.SetStatusText, circuit, to, true,
                                                        move_comp_moved_line, move_point_index, target_line, target_index,
                                                        ParentWnd.view_settings.ConnectionDistance,
                                                        ParentWnd.view_settings.sensitivity,
                                                        ParentWnd.view_settings.pick_out_distance,
                                                        ParentWnd.view_settings.permit_existing_fittings,
                                                        ParentWnd.view_settings.permit_unlimited_target,
                                                        circuit.DrawingLayers.connect_other_layers ? 1 : circuit.DrawingLayers.editable_layers,
                                                        ParentWnd.view_settings.GridSize(circuit.Scale), move_comp_moved_line);
                                                    from.line.InvalidateConnectedLines();
                                                    pending_cursor = cursor_connect;
                                                }
                                                finally
                                                {
                                                    InvalidateAllViews(true);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Third case: nothing is under the cursor, so the
                                            // segment itself slides. adx and ady are the total
                                            // travel since the drag start in drawing units. Unless
                                            // Ctrl is held, FindSnap snaps them for the whole
                                            // segment, taken from its original end points.
                                            if (drag_from != null)
                                            {
                                                drag_from.GraphProps.Layers[0].connectors[0].Disconnect();
                                            }

                                            double adx = x / zoom - select_rect.X;
                                            double ady = y / zoom - select_rect.Y;
                                            ResetSnapLines(false);

                                            if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
                                            {
                                                PointD p1 = move_comp_moved_line.OrigPoint(move_point_index - 1);
                                                PointD p2 = move_comp_moved_line.OrigPoint(move_point_index);
                                                LineD[] h_lines, v_lines;
                                                if (circuit.FindSnap(new LineD(p1, p2), ref adx, ref ady, out h_lines, out v_lines,
                                                        ParentWnd.view_settings.GridSize(circuit.Scale),
                                                        ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                                        ParentWnd.view_settings.SnapOptions))
                                                {
                                                    if (h_lines != null)
                                                    {
                                                        foreach (LineD l in h_lines)
                                                        {
                                                            h_snap_list.Add(new LineD(l.p1, l.p2));
                                                        }
                                                    }
                                                    if (v_lines != null)
                                                    {
                                                        foreach (LineD l in v_lines)
                                                        {
                                                            v_snap_list.Add(new LineD(l.p1, l.p2));
                                                        }
                                                    }
                                                }
                                            }

                                            // The point list is rebuilt from orig_points, the line
                                            // as it was at drag start, on every move, so the slide
                                            // is absolute rather than added to the previous one. A
                                            // segment counts as vertical when its Y span exceeds
                                            // its X span. A vertical segment shifts only in X by
                                            // adx and a horizontal one only in Y by ady.
                                            if (move_comp_moved_line.connector != null)
                                            {
                                                resize_point_index = move_point_index;
                                                try
                                                {
                                                    PointD[] temp_pts = (PointD[])move_comp_moved_line.GraphProps.orig_points.Clone();
                                                    double x1 = temp_pts[move_point_index - 1].X;
                                                    double y1 = temp_pts[move_point_index - 1].Y;
                                                    double x2 = temp_pts[move_point_index].X;
                                                    double y2 = temp_pts[move_point_index].Y;
                                                    bool vertical = Math.Abs(y1 - y2) > Math.Abs(x1 - x2);
                                                    bool moved = false;
                                                    // Example: original points (0,0), (0,50), (40,50)
                                                    // and move_point_index 1. The first segment is
                                                    // vertical, so adx 10 gives (10,0), (10,50),
                                                    // (40,50).
                                                    if (vertical && adx != 0)
                                                    {
                                                        if (move_point_index >= 1 && move_point_index <= temp_pts.Length - 1)
                                                        {
                                                            temp_pts[move_point_index - 1].X += adx;
                                                            temp_pts[move_point_index].X += adx;
                                                            moved = true;
                                                        }
                                                    }
                                                    else if (!vertical && ady != 0 &&
                                                             move_point_index >= 1 && move_point_index <= temp_pts.Length - 1)
                                                    {
                                                        temp_pts[move_point_index - 1].Y += ady;
                                                        temp_pts[move_point_index].Y += ady;
                                                        moved = true;
                                                    }
                                                    // The list is replaced when the segment moved, or
                                                    // when an earlier move left a different point count.
                                                    // When the first segment moves, orig_points[0] is
                                                    // put back at the front so the line still starts at
                                                    // its connector. The example then becomes (0,0),
                                                    // (10,0), (10,50), (40,50), and resize_point_index
                                                    // goes up by one. Moving the last segment appends
                                                    // the original last point in the same way.
                                                    if (moved || move_comp_moved_line.GraphProps.point.Count != temp_pts.Length)
                                                    {
                                                        List<PointD> move_line_points = move_comp_moved_line.GraphProps.point;
                                                        move_line_points.Clear();
                                                        move_line_points.AddRange(temp_pts);
                                                        if (move_point_index == 1 && move_point_index <= temp_pts.Length - 1)
                                                        {
                                                            resize_point_index++;
                                                            move_line_points.Insert(0, move_comp_moved_line.GraphProps.orig_points[0]);
                                                        }
                                                        if (move_point_index >= 1 && move_point_index == temp_pts.Length - 1)
                                                        {
                                                            move_line_points.Add(move_comp_moved_line.GraphProps.orig_points[move_comp_moved_line.GraphProps.orig_points.Length - 1]);
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    // The cursor shows horizontal resize for a vertical
                                                    // segment, with equal X, and vertical resize
                                                    // otherwise. This is set only while the index lies
                                                    // inside the list.
                                                    if (resize_point_index > 0 && resize_point_index < move_comp_moved_line.GraphProps.point.Count)
                                                    {
                                                        if (FTCompare.IsEqual(move_comp_moved_line.Point(resize_point_index).X,
                                                                              move_comp_moved_line.Point(resize_point_index - 1).X))
                                                        {
                                                            pending_cursor = cursor_resize_h;
                                                        }
                                                        else
                                                        {
                                                            pending_cursor = cursor_resize_v;
                                                        }
                                                    }

                                                    // pt is read before reset_ports. Its index is then
                                                    // searched again in the current point list and
                                                    // stored as the line's move_point, so the dragged
                                                    // point is tracked by position even if the list was
                                                    // rebuilt. When no point matches, resize_point_index
                                                    // keeps its value.
                                                    PointD pt = move_comp_moved_line.Point(resize_point_index);
                                                    move_comp_moved_line.reset_ports();

                                                    int mmptp = 0;
                                                    foreach (PointD line_point in move_comp_moved_line.GraphProps.point)
                                                    {
                                                        if (FTCompare.IsEqual(line_point, pt))
                                                        {
                                                            resize_point_index = mmptp;
                                                            move_comp_moved_line.GraphProps.move_point = mmptp;
                                                            break;
                                                        }
                                                        mmptp++;
                                                    }

                                                    // While the index is in range, the line's label and
                                                    // each attribute component still present in the
                                                    // circuit are shifted by the same adx and ady. A
                                                    // failure on one attribute is ignored, and the rest
                                                    // are still shifted.
                                                    if (resize_point_index < move_comp_moved_line.GraphProps.point.Count)
                                                    {
                                                        if (move_comp_moved_line.label != null)
                                                        {
                                                            OffsetAttribute(adx, ady, move_comp_moved_line.label);
                                                        }

                                                        foreach (FTComponent.ComponentAttribute a in move_comp_moved_line.Attributes)
                                                        {
                                                            try
                                                            {
                                                                if (a.component != null && circuit.Components.Contains(a.component))
                                                                {
                                                                    FTComponent attribute_component = a.component;
                                                                    OffsetAttribute(adx, ady, attribute_component);
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }

                                                    InvalidateAllViews(true);
                                                }
                                            }
                                        }
                                    }
                                }
                                return;
                            }

                            // Moving components. This block does not return, so MoveSymbol and
                            // ContinueLine also reach later branches in the same call.
                            if (edit_mode == EditMode.MoveSelected ||
                                edit_mode == EditMode.MoveSymbol ||
                                edit_mode == EditMode.ContinueLine)
                            {
                                List<RectangleD> update = new List<RectangleD>();
                                bool start_drag = false;
                                // A move becomes a cross-window drag when no drag copy exists yet
                                // and either Shift is held here, or the cursor is over another
                                // circuit panel, a block panel or a CtAp panel whose CheckForShift
                                // is false.
                                if (edit_mode == EditMode.MoveSelected && drag_window_sel == null)
                                {
                                    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                                    {
                                        start_drag = true;
                                    }
                                    else
                                    {
                                        if (comp_wnd != null && comp_wnd != this && !comp_wnd.CheckForShift())
                                        {
                                            start_drag = true;
                                        }
                                        if (block_wnd != null && !block_wnd.CheckForShift())
                                        {
                                            start_drag = true;
                                        }
                                        if (ct_ap_wnd != null && !ct_ap_wnd.CheckForShift())
                                        {
                                            start_drag = true;
                                        }
                                    }
                                }

                                // Starting a drag copies the selection into drag_window_sel and
                                // marks this panel as the parent's drag source. edit_mode becomes
                                // DragSelected, so the DragSelected branch below handles the rest
                                // of this same move.
                                if (start_drag)
                                {
                                    drag_window_sel = circuit.CopySelection(true);
                                    ParentWnd.drag_from = this;
                                    circuit.PickAlign();
                                    ResetSnapLines(false);
                                    edit_mode = EditMode.DragSelected;
                                }
                                else
                                {
                                    // Otherwise the selection moves in place. snap_comps is what
                                    // FindSnap measures against further down, reduced to its snap
                                    // anchors when it has any.
                                    FTCircuit.ComponentCollection<FTComponent> selected = circuit.GetMovableSelection();
                                    FTCircuit.ComponentCollection<FTComponent> snap_comps = circuit.GetSnapComponents(-1);

                                    // A single movable component is handled differently when
                                    // auto_move_sel_line is null and there is a target connector
                                    // or a moved line. It is put back at its move_origin together
                                    // with its label and attributes, and the lines on its
                                    // connectors store their state. No offset is applied to it on
                                    // this move.
                                    if (selected.Count == 1 && auto_move_sel_line == null &&
                                        (target_connector != null || move_comp_moved_line != null))
                                    {
                                        FTComponent component = selected[0];
                                        AddConnectedLineRects(component, update);
                                        component.GraphProps.origin = component.GraphProps.move_origin;
                                        try
                                        {
                                            if (component.label != null)
                                            {
                                                component.label.GraphProps.origin = component.label.GraphProps.move_origin;
                                            }
                                            foreach (FTComponent.ComponentAttribute a in component.Attributes)
                                            {
                                                if (a.component != null)
                                                {
                                                    a.component.GraphProps.origin = a.component.GraphProps.move_origin;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        foreach (FTConnector connector in component.GetAllConnectors())
                                        {
                                            // A connector that has no line of its own uses the
                                            // line of the connector joined to it, so a line is
                                            // found whichever end stores it.
                                            FTConnector c = connector;
                                            if (c.line == null || c.line.GraphProps.point == null)
                                            {
                                                if (c.connection != null)
                                                {
                                                    c = c.connection;
                                                }
                                            }
                                            if (c.line != null && c.line.GraphProps.point != null)
                                            {
                                                c.line.StoreState();
                                                c.line.AddUpdateRects(update);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The full selected set replaces the movable set from here
                                        // on.
                                        selected = circuit.GetSelectedComponents();
                                        try
                                        {
                                            // With either select-owner setting on, a single
                                            // selected text owned by a connector also selects the
                                            // top component of that connector's owner, in the
                                            // text's state. SelectOwnerOfText does this only when
                                            // the text is not being edited,
                                            // SelectOwnerOfTextAlways always does. The selection
                                            // is then re-read, and selection_index advances when
                                            // it now holds more than one item and the index is not
                                            // negative.
                                            if (ParentWnd.view_settings.SelectOwnerOfText ||
                                                ParentWnd.view_settings.SelectOwnerOfTextAlways)
                                            {
                                                if (selected.Count == 1)
                                                {
                                                    FTComponent text = selected[0];
                                                    if (text.GraphProps.edit_state == FTComponent.ComponentGraphics.EditState.None ||
                                                        ParentWnd.view_settings.SelectOwnerOfTextAlways)
                                                    {
                                                        if (text.Type == FTObject.ObjectType.Text)
                                                        {
                                                            if (text.Owner is FTConnector)
                                                            {
                                                                ((FTConnector)text.Owner).component.GetTopComponent().Set_state(
                                                                    text.GraphProps.state, ParentWnd.link_mode,
                                                                    ParentWnd.link_reset, circuit.DrawingLayers.editable_layers, false);
                                                            }
                                                            selected = circuit.GetSelectedComponents();
                                                            if (selected.Count > 1 && selection_index >= 0)
                                                            {
                                                                selection_index++;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // PrepareMove receives the selection before any offset is
                                        // applied. dx and dy are the total travel since the drag
                                        // start in drawing units.
                                        PrepareMove(selected);
                                        double dx = x / zoom - select_rect.X;
                                        double dy = y / zoom - select_rect.Y;
                                        // Moves of 2 pixels or less do nothing until the drag has
                                        // started. At zoom 2 a travel of 0.8 units is 1.6 pixels
                                        // and is ignored, while 1.5 units is 3 pixels and starts
                                        // the drag. drag_started is not cleared here, so later
                                        // small moves are applied.
                                        if (Math.Abs(dx * zoom) > 2 || Math.Abs(dy * zoom) > 2)
                                        {
                                            drag_started = true;
                                        }
                                        if (!drag_started)
                                        {
                                            return;
                                        }

                                        // The previous snap guides are queued for repainting,
                                        // grown by 1, before the lists are reset, so their old
                                        // positions are erased.
                                        foreach (LineD l in h_snap_list)
                                        {
                                            RectangleD r = new RectangleD(l.p1, l.p2);
                                            r.Inflate(1, 1);
                                            update.Add(r);
                                        }
                                        foreach (LineD l in v_snap_list)
                                        {
                                            RectangleD r = new RectangleD(l.p1, l.p2);
                                            r.Inflate(1, 1);
                                            update.Add(r);
                                        }

                                        ResetSnapLines(false);
                                        // Snapping is skipped with Ctrl held or with an empty
                                        // selection.
                                        if (selected.Count > 0 && (Control.ModifierKeys & Keys.Control) != Keys.Control)
                                        {
                                            // The snap anchors in snap_comps are collected. When
                                            // there is at least one, snapping is measured against
                                            // the anchors only.
                                            FTCircuit.ComponentCollection<FTComponent> anchors =
                                                new FTCircuit.ComponentCollection<FTComponent>(snap_comps.Count, snap_comps.Scale);
                                            foreach (FTComponent component in snap_comps)
                                            {
                                                if (component.IsSnapAnchor)
                                                {
                                                    anchors.Add(component);
                                                }
                                            }
                                            if (anchors.Count > 0)
                                            {
                                                snap_comps = anchors;
                                            }

                                            LineD[] h_lines, v_lines;
                                            // FindSnap may adjust dx and dy so that the moved
                                            // components line up. When it finds a snap, each guide
                                            // line is queued for repainting, grown by 1, and added
                                            // to the snap lists.
                                            bool found = circuit.FindSnap(snap_comps, ref dx, ref dy, out h_lines, out v_lines,
                                                ParentWnd.view_settings.GridSize(circuit.Scale),
                                                ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                                ParentWnd.view_settings.SnapOptions, parent_block, null);
                                            // The part of the cursor position below 1/10000 of a
                                            // unit is taken off the offset, whether or not a snap
                                            // was found. Example: x/zoom 123.456789 times 10000 is
                                            // 1234567.89, the fraction 0.89 divided by 10000 is
                                            // 0.000089, and dx loses that amount.
                                            dx -= (x / zoom * 10000 - (int)(x / zoom * 10000)) / 10000;
                                            dy -= (y / zoom * 10000 - (int)(y / zoom * 10000)) / 10000;
                                            if (found)
                                            {
                                                if (h_lines != null)
                                                {
                                                    foreach (LineD l in h_lines)
                                                    {
                                                        RectangleD r = new RectangleD(l.p1, l.p2);
                                                        r.Inflate(1, 1);
                                                        update.Add(r);
                                                        h_snap_list.Add(new LineD(l.p1, l.p2));
                                                    }
                                                }
                                                if (v_lines != null)
                                                {
                                                    foreach (LineD l in v_lines)
                                                    {
                                                        RectangleD r = new RectangleD(l.p1, l.p2);
                                                        r.Inflate(1, 1);
                                                        update.Add(r);
                                                        v_snap_list.Add(new LineD(l.p1, l.p2));
                                                    }
                                                }
                                            }
                                        }

                                        // Old positions are queued first, each grown by 1, up to
                                        // 200 rectangles. AddConnectedLineRects is called for
                                        // every component regardless of that limit.
                                        foreach (FTComponent component in selected)
                                        {
                                            RectangleD r = component.GraphProps.GetUpdateRect();
                                            r.Inflate(1, 1);
                                            if (update.Count < 200)
                                            {
                                                update.Add(r);
                                            }
                                            AddConnectedLineRects(component, update);
                                        }

                                        List<FTConnector> moved_connectors = new List<FTConnector>();
                                        double grid = ParentWnd.view_settings.GridSize(circuit.Scale);
                                        foreach (FTComponent component in selected)
                                        {
                                            // The new origin is move_origin plus the travel, so
                                            // each move is absolute from the drag start. A value
                                            // within 1e-8 of its two-decimal rounding takes that
                                            // rounding: 10.3300000001 becomes 10.33.
                                            PointD old_origin = component.GraphProps.origin;
                                            double nx = component.GraphProps.move_origin.X + dx;
                                            double ny = component.GraphProps.move_origin.Y + dy;
                                            double rx = Math.Round(nx, 2);
                                            double ry = Math.Round(ny, 2);
                                            if (Math.Round(nx, 8) == rx)
                                            {
                                                nx = rx;
                                            }
                                            if (Math.Round(ny, 8) == ry)
                                            {
                                                ny = ry;
                                            }
                                            // With grid snapping on, a coordinate within 0.0001 of
                                            // a grid multiple is set to that multiple exactly.
                                            // Example: grid 5 and 24.99995 give 25.
                                            if ((ParentWnd.view_settings.SnapOptions & FTCircuit.SnapFlags.Grid) == FTCircuit.SnapFlags.Grid)
                                            {
                                                if (Math.Abs(Math.Round(nx / grid) * grid - nx) < 0.0001)
                                                {
                                                    nx = Math.Round(nx / grid) * grid;
                                                }
                                                if (Math.Abs(Math.Round(ny / grid) * grid - ny) < 0.0001)
                                                {
                                                    ny = Math.Round(ny / grid) * grid;
                                                }
                                            }
                                            component.GraphProps.origin = new PointD(nx, ny);
                                            // ox and oy are the change of origin on this move. The
                                            // update rectangle, grown by 1 and shifted by that
                                            // change, is queued together with the connected lines
                                            // while there is room under the limit.
                                            double ox = component.GraphProps.origin.X - old_origin.X;
                                            double oy = component.GraphProps.origin.Y - old_origin.Y;
                                            RectangleD moved_rect = component.GraphProps.GetUpdateRect();
                                            moved_rect.Inflate(1, 1);
                                            moved_rect.Offset(ox, oy);
                                            if (update.Count < 200)
                                            {
                                                update.Add(moved_rect);
                                                AddConnectedLineRects(component, update);
                                            }

                                            // Line ends follow a connector through c.Move only
                                            // when the far end does not move with the selection:
                                            // the remote component is Normal, or, when the line
                                            // was reached through the joined connector, that
                                            // connector's own component is Normal. Each connector
                                            // moved this way is collected for SnapMovedConnectors.
                                            foreach (FTConnector connector in component.GetAllConnectors())
                                            {
                                                FTConnector c = connector;
                                                if (c.line == null || c.line.GraphProps.point == null)
                                                {
                                                    if (c.connection != null)
                                                    {
                                                        c = c.connection;
                                                    }
                                                }

                                                if (c.line != null && c.line.GraphProps.point != null)
                                                {
                                                    FTConnector remote = c.connection;
                                                    if (remote != null)
                                                    {
                                                        if (remote.component.GraphProps.state == FTComponent.ComponentGraphics.State.Normal ||
                                                            (!ReferenceEquals(connector, c) &&
                                                             c.component.GraphProps.state == FTComponent.ComponentGraphics.State.Normal))
                                                        {
                                                            c.Move(connector, dx, dy);
                                                            moved_connectors.Add(connector);
                                                        }
                                                    }
                                                    if (update.Count < 200)
                                                    {
                                                        c.line.AddUpdateRects(update);
                                                    }
                                                }
                                            }

                                            // Cables carry their wire labels along. A cable is
                                            // horizontal when its update rectangle is wider than
                                            // it is tall. A label follows the move on one axis
                                            // only, Y for a horizontal cable and X for a vertical
                                            // one, and only while it lies over the cable with 5
                                            // units of margin and its new coordinate stays within
                                            // the span of its wire's two connector centres.
                                            // Otherwise it returns to its move_origin.
                                            if (component.Type == FTObject.ObjectType.Cable)
                                            {
                                                RectangleD cable_rect = component.GraphProps.GetUpdateRect();
                                                double left = cable_rect.Left;
                                                double right = cable_rect.Right;
                                                double top = cable_rect.Top;
                                                double bottom = cable_rect.Bottom;
                                                // Wires whose line is not found by line_id, or whose
                                                // line has no label, are skipped.
                                                if (component.Cable != null && component.Cable.wires != null)
                                                {
                                                    foreach (FTComponent.CableInfo.Wire wire in component.Cable.wires)
                                                    {
                                                        FTLine wire_line = circuit.FindLine(wire.line_id);
                                                        if (wire_line != null && wire_line.label != null)
                                                        {
                                                            double label_x = wire_line.label.GraphProps.origin.X;
                                                            double label_y = wire_line.label.GraphProps.origin.Y;
                                                            double label_width = wire_line.label.GraphProps.extent.Width;
                                                            double label_height = wire_line.label.GraphProps.extent.Height;
                                                            double new_x = wire_line.label.GraphProps.move_origin.X + dx;
                                                            double new_y = wire_line.label.GraphProps.move_origin.Y + dy;
                                                            bool horizontal = cable_rect.Width > cable_rect.Height;
                                                            bool inside = true;
                                                            FTConnector c1 = wire_line.connector;
                                                            // Example for a horizontal cable: connectors at Y 40
                                                            // and 100 and a label 10 high. A new_y of 35 stays
                                                            // inside, because 45 is not below 40, while 101 lies
                                                            // beyond 100 and sends the label back.
                                                            FTConnector c2 = wire_line.connector.connection;
                                                            if (c1 != null && c2 != null)
                                                            {
                                                                double min_x = Math.Min(c1.Center.X, c2.Center.X);
                                                                double max_x = Math.Max(c1.Center.X, c2.Center.X);
                                                                double min_y = Math.Min(c1.Center.Y, c2.Center.Y);
                                                                double max_y = Math.Max(c1.Center.Y, c2.Center.Y);
                                                                if (!horizontal)
                                                                {
                                                                    if (new_x + label_width < min_x || new_x > max_x)
                                                                    {
                                                                        inside = false;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (new_y + label_height < min_y || new_y > max_y)
                                                                    {
                                                                        inside = false;
                                                                    }
                                                                }
                                                            }
                                                            if (inside && horizontal && label_x + label_width + 5 > left && label_x - 5 < right)
                                                            {
                                                                wire_line.label.GraphProps.origin.Y = new_y;
                                                            }
                                                            else if (inside && !horizontal && label_y + label_height + 5 > top && label_y - 5 < bottom)
                                                            {
                                                                wire_line.label.GraphProps.origin.X = new_x;
                                                            }
                                                            else
                                                            {
                                                                wire_line.label.GraphProps.origin = wire_line.label.GraphProps.move_origin;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // SnapMovedConnectors receives the connectors whose lines
                                        // were dragged, together with the update list.
                                        SnapMovedConnectors(update, moved_connectors);
                                    }
                                }
                                // All views repaint the collected rectangles. After a drag start
                                // the list is empty.
                                InvalidateAllViews(update.ToArray(), true);
                            }

                            // Dragging a copied selection. If the panel under the cursor is in the
                            // middle of a window selection, nothing happens on this move.
                            if (edit_mode == EditMode.DragSelected && drag_window_sel != null)
                            {
                                if (comp_wnd != null && comp_wnd.circuit.SelectionState != FTCircuit.SelectionStates.Start)
                                {
                                    return;
                                }

                                // Back over this panel without Shift, with the drag begun in a
                                // panel of the same circuit: the copy is dropped, the parent's
                                // drag source is cleared and the mode returns to MoveSelected, so
                                // the selection moves in place again from the next event.
                                if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift && comp_wnd == this &&
                                    ParentWnd.drag_from != null && ParentWnd.drag_from.circuit == circuit)
                                {
                                    drag_window_sel = null;
                                    ParentWnd.drag_from = null;
                                    edit_mode = EditMode.MoveSelected;
                                    InvalidateAllViews(true);
                                    return;
                                }

                                // Over another circuit panel without Shift, the copy is dropped
                                // there at the anchor divided by this circuit's scale, for example
                                // X 250 at scale 2.5 becomes 100. It is passed as a copy when
                                // draw_type is Copy. Capture moves to that panel, and this panel
                                // returns to NormalMode.
                                if (comp_wnd != null && comp_wnd != this && !comp_wnd.CheckForShift())
                                {
                                    SetCapture(false);
                                    edit_mode = EditMode.NormalMode;
                                    comp_wnd.DropComponents(drag_window_sel,
                                        new Point((int)(select_rect.X / circuit.Scale), (int)(select_rect.Y / circuit.Scale)),
                                        circuit.Scale, draw_type == DrawType.Copy, false);
                                    comp_wnd.SetCapture(true);
                                    drag_window_sel = null;
                                    InvalidateAllViews(true);
                                    return;
                                }
                                // Block and CtAp panels receive the drop in the same way, without
                                // the copy flag, and capture moves to them.
                                if (block_wnd != null && !block_wnd.CheckForShift())
                                {
                                    SetCapture(false);
                                    block_wnd.DropComponents(drag_window_sel,
                                        new Point((int)(select_rect.X / circuit.Scale), (int)(select_rect.Y / circuit.Scale)),
                                        circuit.Scale);
                                    block_wnd.SetCapture(true);
                                    drag_window_sel = null;
                                    InvalidateAllViews(true);
                                    return;
                                }
                                if (ct_ap_wnd != null && !ct_ap_wnd.CheckForShift())
                                {
                                    SetCapture(false);
                                    ct_ap_wnd.DropComponents(drag_window_sel,
                                        new Point((int)(select_rect.X / circuit.Scale), (int)(select_rect.Y / circuit.Scale)),
                                        circuit.Scale);
                                    ct_ap_wnd.SetCapture(true);
                                    drag_window_sel = null;
                                    InvalidateAllViews(true);
                                    return;
                                }

                                // Otherwise the copy follows the cursor over this panel. When the
                                // parent has drag_copy set, do_copy runs on this circuit first.
                                List<FTComponent> sel = drag_window_sel;
                                if (sel != null && sel.Count > 0)
                                {
                                    if (ParentWnd.drag_copy)
                                    {
                                        ParentWnd.design_frame.do_copy(circuit);
                                    }

                                    double dx = x / zoom - select_rect.X;
                                    double dy = y / zoom - select_rect.Y;
                                    ResetSnapLines(false);

                                    // Snapping works as in the in-place move, but only over the
                                    // dragged components, preferring their snap anchors, and with
                                    // the same removal of the part below 1/10000.
                                    if (sel.Count > 0 && (Control.ModifierKeys & Keys.Control) != Keys.Control)
                                    {
                                        List<FTComponent> comps = new List<FTComponent>(sel);
                                        List<FTComponent> anchors = new List<FTComponent>(comps.Count);
                                        foreach (FTComponent component in comps)
                                        {
                                            if (component.IsSnapAnchor)
                                            {
                                                anchors.Add(component);
                                            }
                                        }

                                        if (anchors.Count > 0)
                                        {
                                            comps = anchors;
                                        }

                                        LineD[] h_lines, v_lines;
                                        bool found = circuit.FindSnap(comps, ref dx, ref dy, out h_lines, out v_lines,
                                            ParentWnd.view_settings.GridSize(circuit.Scale),
                                            ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                            ParentWnd.view_settings.SnapOptions, parent_block, null);
                                        dx -= (x / zoom * 10000 - (int)(x / zoom * 10000)) / 10000;
                                        dy -= (y / zoom * 10000 - (int)(y / zoom * 10000)) / 10000;
                                        if (found)
                                        {
                                            if (h_lines != null)
                                            {
                                                foreach (LineD l in h_lines)
                                                {
                                                    h_snap_list.Add(new LineD(l.p1, l.p2));
                                                }
                                            }
                                            if (v_lines != null)
                                            {
                                                foreach (LineD l in v_lines)
                                                {
                                                    v_snap_list.Add(new LineD(l.p1, l.p2));
                                                }
                                            }
                                        }
                                    }

                                    // Each dragged component is set to its move_origin plus the
                                    // offset. Connected line ends move only for components without
                                    // a Top, or whose Top has the ID parent_block, and only when
                                    // the far end is not moving too.
                                    foreach (FTComponent component in sel)
                                    {
                                        component.GraphProps.origin = component.GraphProps.move_origin + new SizeD(dx, dy);

                                        if (component.Top == null || component.Top.ID == parent_block)
                                        {
                                            foreach (FTConnector connector in component.GetAllConnectors())
                                            {
                                                FTConnector c = connector;
                                                if (c.line == null || c.line.GraphProps.point == null)
                                                {
                                                    if (c.connection != null)
                                                    {
                                                        c = c.connection;
                                                    }
                                                }

                                                if (c.line != null && c.line.GraphProps.point != null)
                                                {
                                                    FTConnector remote = c.connection;
                                                    if (remote != null)
                                                    {
                                                        if ((remote.component.GraphProps.state ==
                                                             FTComponent.ComponentGraphics.State.Normal) ||
                                                            ((!ReferenceEquals(connector, c)) &&
                                                             (c.component.GraphProps.state ==
                                                              FTComponent.ComponentGraphics.State.Normal)))
                                                        {
                                                            c.Move(connector, dx, dy);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The whole panel is invalidated and repainted at once. No update
                                // list is built in this branch.
                                this.Invalidate();
                                this.Update();
                            }

                            // Dragging a connector end, a symbol or an orthogonal line. Moving
                            // onto another panel of the same circuit without Shift hands
                            // everything over through BeginDropSelectedComponent, including
                            // draw_point1 and the anchor, and resets this panel to NormalMode.
                            if (edit_mode == EditMode.DragConnector ||
                                edit_mode == EditMode.MoveSymbol ||
                                edit_mode == EditMode.DrawOrthoLine)
                            {
                                if (comp_wnd != null && comp_wnd != this &&
                                    !comp_wnd.CheckForShift() &&
                                    comp_wnd.circuit == circuit)
                                {
                                    SetCapture(false);
                                    comp_wnd.BeginDropSelectedComponent(edit_mode, draw_type, moved_point, move_line,
                                                                        drag_from, drop_to, draw_point1,
                                                                        new Point(select_rect.X, select_rect.Y));
                                    comp_wnd.SetCapture(true);
                                    drag_from = drop_to = null;
                                    moved_point = null;
                                    move_line = null;
                                    edit_mode = EditMode.NormalMode;
                                    draw_type = DrawType.NormalMode;
                                    InvalidateAllViews(true);
                                    return;
                                }

                                // c1 is the connector being dragged: moved_point, or move_line
                                // when a target connector or a moved line exists. With move_line
                                // set but neither target, move_line is disconnected and nothing is
                                // reconnected on this move.
                                FTConnector c1 = moved_point;
                                if (move_line != null)
                                {
                                    if (target_connector != null || move_comp_moved_line != null)
                                    {
                                        c1 = move_line;
                                    }
                                    else
                                    {
                                        move_line.Disconnect();
                                        c1 = null;
                                    }
                                }

                                // c1 is disconnected first. The handle is repositioned and
                                // reconnected only when there is no target connector, or the
                                // target is connectable and enabled. Otherwise c1 stays loose for
                                // this move.
                                if (drag_from != null && c1 != null)
                                {
                                    FTConnector handle = drag_from.GraphProps.Layers[0].connectors[0];
                                    c1.Disconnect();
                                    if (target_connector == null || (target_connector.IsConnectable && target_connector.IsEnabled))
                                    {
                                        double sx = 0;
                                        double sy = 0;
                                        ResetSnapLines(false);
                                        if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
                                        {
                                            // Orthogonal drawing locks the cursor to the axis of
                                            // the larger travel from draw_point1. Example: from
                                            // (100, 100), a cursor at (150, 110) in drawing units
                                            // has moved 50 across and 10 down, so y is pinned to
                                            // draw_point1.Y and the line stays horizontal.
                                            if (edit_mode == EditMode.DrawOrthoLine)
                                            {
                                                if (Math.Abs(x / zoom - draw_point1.X) > Math.Abs(y / zoom - draw_point1.Y))
                                                {
                                                    // x and y stay in pixels relative to start_point, so
                                                    // draw_point1 is multiplied by zoom and truncated to
                                                    // an integer.
                                                    y = (int)(draw_point1.Y * zoom);
                                                }
                                                else
                                                {
                                                    x = (int)(draw_point1.X * zoom);
                                                }
                                            }
                                            LineD[] h_lines, v_lines;
                                            if (circuit.FindSnap(x, y, zoom, ref sx, ref sy, out h_lines, out v_lines,
                                                    ParentWnd.view_settings.GridSize(circuit.Scale),
                                                    ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                                    ParentWnd.view_settings.SnapOptions, parent_block, null))
                                            {
                                                if (h_lines != null)
                                                {
                                                    foreach (LineD l in h_lines)
                                                    {
                                                        h_snap_list.Add(new LineD(l.p1, l.p2));
                                                    }
                                                }
                                                if (v_lines != null)
                                                {
                                                    foreach (LineD l in v_lines)
                                                    {
                                                        v_snap_list.Add(new LineD(l.p1, l.p2));
                                                    }
                                                }
                                            }
                                        }
                                        // The handle origin is the snapped cursor less 6 in each
                                        // axis.
                                        sx += x / zoom - 6;
                                        sy += y / zoom - 6;
                                        drag_from.GraphProps.origin = new PointD(sx, sy);

                                        // The join is chosen in this order. First a distinct,
                                        // connectable target connector. Then a moved line not
                                        // owned by moved_point, joined to the handle at
                                        // move_point_index. Then a target component that accepts a
                                        // new connector. Last, the plain handle. Only the
                                        // target-connector and target-component cases pass true as
                                        // the fourth argument; the handle cases pass whether a
                                        // moved line exists.
                                        if (target_connector != null && target_connector != c1 && target_connector.IsConnectable)
                                        {
                                            c1.Connect(ParentWnd.SetStatusText, circuit, target_connector, true,
                                                null, 0, null, 0,
                                                ParentWnd.view_settings.ConnectionDistance,
                                                ParentWnd.view_settings.sensitivity,
                                                ParentWnd.view_settings.pick_out_distance,
                                                ParentWnd.view_settings.permit_existing_fittings,
                                                ParentWnd.view_settings.permit_unlimited_target,
                                                circuit.DrawingLayers.connect_other_layers ? 1 : circuit.DrawingLayers.editable_layers,
                                                ParentWnd.view_settings.GridSize(circuit.Scale), null);
                                        }
                                        else if (move_comp_moved_line != null && moved_point != move_comp_moved_line.connector)
                                        {
                                            // The moved-line join is skipped only when a node is
                                            // being moved as a symbol and sx equals its current X.
                                            FTComponent owner = c1.component;
                                            if (edit_mode != EditMode.MoveSymbol ||
                                                owner.Type != FTObject.ObjectType.Node ||
                                                !FTCompare.IsEqual(sx, owner.GraphProps.origin.X))
                                            {
                                                c1.Connect(ParentWnd.SetStatusText, circuit, handle, move_comp_moved_line != null,
                                                    null, 0, move_comp_moved_line, move_point_index,
                                                    ParentWnd.view_settings.ConnectionDistance,
                                                    ParentWnd.view_settings.sensitivity,
                                                    ParentWnd.view_settings.pick_out_distance,
                                                    ParentWnd.view_settings.permit_existing_fittings,
                                                    ParentWnd.view_settings.permit_unlimited_target,
                                                    circuit.DrawingLayers.connect_other_layers ? 1 : circuit.DrawingLayers.editable_layers,
                                                    ParentWnd.view_settings.GridSize(circuit.Scale), move_comp_moved_line);
                                            }
                                        }
                                        else if (target_component != null && target_component.CanAddConnector)
                                        {
                                            // target_connector is replaced by the newly added
                                            // connector and made visible, so later moves find it
                                            // through the first choice above.
                                            target_connector = target_component.AddConnector();
                                            target_connector.GraphProps.visible = true;
                                            c1.Connect(ParentWnd.SetStatusText, circuit, target_connector, true,
                                                null, 0, null, 0,
                                                ParentWnd.view_settings.ConnectionDistance,
                                                ParentWnd.view_settings.sensitivity,
                                                ParentWnd.view_settings.pick_out_distance,
                                                ParentWnd.view_settings.permit_existing_fittings,
                                                ParentWnd.view_settings.permit_unlimited_target,
                                                circuit.DrawingLayers.connect_other_layers ? 1 : circuit.DrawingLayers.editable_layers,
                                                ParentWnd.view_settings.GridSize(circuit.Scale), null);
                                        }
                                        else
                                        {
                                            c1.Connect(ParentWnd.SetStatusText, circuit, handle, move_comp_moved_line != null,
                                                null, 0, null, 0,
                                                ParentWnd.view_settings.ConnectionDistance,
                                                ParentWnd.view_settings.sensitivity,
                                                ParentWnd.view_settings.pick_out_distance,
                                                ParentWnd.view_settings.permit_existing_fittings,
                                                ParentWnd.view_settings.permit_unlimited_target,
                                                circuit.DrawingLayers.connect_other_layers ? 1 : circuit.DrawingLayers.editable_layers,
                                                ParentWnd.view_settings.GridSize(circuit.Scale), null);
                                        }
                                        // When c1 has a line, the lines connected to it are
                                        // invalidated.
                                        if (c1.line != null)
                                        {
                                            c1.line.InvalidateConnectedLines();
                                        }
                                    }
                                    InvalidateAllViews(true);
                                }
                            }

                            // Resizing a straight-line shape by one of its ends. Only a single
                            // selection is handled. Any failure is ignored, and views repaint
                            // before the branch returns.
                            if (edit_mode == EditMode.ResizeLine)
                            {
                                try
                                {
                                    List<FTComponent> sel = circuit.GetSelectedComponents();
                                    if (sel.Count == 1)
                                    {
                                        FTComponent component = sel[0];
                                        FTComponent.ComponentGraphics.Layer.Shape[] shapes = component.GraphProps.Layers[0].shapes;
                                        // The end points of the first shape are scaled by scale_x
                                        // and scale_y, rotated by the component's rotation and
                                        // placed around its centre, origin plus half the extent,
                                        // giving start and end in drawing units.
                                        double rx1 = FTObject.RotateCoordinate(1, component.GraphProps.rotation, shapes[0].x1 * component.GraphProps.scale_x, shapes[0].y1 * component.GraphProps.scale_y);
                                        double ry1 = FTObject.RotateCoordinate(0, component.GraphProps.rotation, shapes[0].x1 * component.GraphProps.scale_x, shapes[0].y1 * component.GraphProps.scale_y);
                                        PointD start = new PointD(component.GraphProps.origin.X + component.GraphProps.extent.Width / 2 + rx1,
                                                                  component.GraphProps.origin.Y + component.GraphProps.extent.Height / 2 + ry1);
                                        double rx2 = FTObject.RotateCoordinate(1, component.GraphProps.rotation, shapes[0].x2 * component.GraphProps.scale_x, shapes[0].y2 * component.GraphProps.scale_y);
                                        double ry2 = FTObject.RotateCoordinate(0, component.GraphProps.rotation, shapes[0].x2 * component.GraphProps.scale_x, shapes[0].y2 * component.GraphProps.scale_y);
                                        PointD end = new PointD(component.GraphProps.origin.X + component.GraphProps.extent.Width / 2 + rx2,
                                                                component.GraphProps.origin.Y + component.GraphProps.extent.Height / 2 + ry2);
                                        double sx = 0;
                                        double sy = 0;
                                        // Snapping, off with Ctrl, sets draw_type to NormalMode
                                        // and stores its result in snap.
                                        if (sel.Count > 0 && (Control.ModifierKeys & Keys.Control) != Keys.Control)
                                        {
                                            draw_type = DrawType.NormalMode;
                                            ResetSnapLines(false);
                                            LineD[] h_lines, v_lines;
                                            snap = circuit.FindSnap(x, y, zoom, ref sx, ref sy, out h_lines, out v_lines,
                                                ParentWnd.view_settings.GridSize(circuit.Scale),
                                                ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                                ParentWnd.view_settings.SnapOptions, parent_block, null);
                                        }
                                        // mouse is the cursor in drawing units plus the snap
                                        // correction, which stays 0 with Ctrl held.
                                        PointD mouse = new PointD(x / zoom + sx, y / zoom + sy);
                                        double factor = 1;
                                        // The end nearer the cursor follows it while the other end
                                        // stays fixed. At equal distances the end point is the one
                                        // that moves.
                                        if (FTCompare.Distance(start, mouse) < FTCompare.Distance(end, mouse))
                                        {
                                            draw_point2 = end;
                                            draw_point1 = mouse;
                                        }
                                        else
                                        {
                                            draw_point1 = start;
                                            draw_point2 = mouse;
                                        }
                                        // The line is recentred on its midpoint. Its angle uses
                                        // atan2 with Y negated for the downward screen axis; a
                                        // vertical line gets 90 in either direction, and negative
                                        // angles wrap into 0 to 360. Example: ends (0,0) and
                                        // (30,40) give centre (15,20), length 50 and atan2(-40,
                                        // 30) = -53.13, stored as 306.87.
                                        PointD center = new PointD((draw_point1.X + draw_point2.X) / 2, (draw_point1.Y + draw_point2.Y) / 2);
                                        draw_point1.Offset(-center.X, -center.Y);
                                        draw_point2.Offset(-center.X, -center.Y);
                                        double length = FTCompare.Distance(draw_point1, draw_point2);
                                        double angle = draw_point1.X == draw_point2.X
                                            ? 90
                                            : Math.Atan2(draw_point1.Y - draw_point2.Y, draw_point2.X - draw_point1.X) * 180 / Math.PI;
                                        if (angle < 0)
                                        {
                                            angle += 360;
                                        }
                                        // The shape becomes a horizontal segment from -length/2 to
                                        // length/2. The rotation, unit scale and a box 2 units
                                        // longer than the line and 4 high, centred on the
                                        // midpoint, put it in place. With length 50 and centre
                                        // (15,20): x1 -25, x2 25, origin (-11, 18) and extent 52
                                        // by 4.
                                        double old_length = shapes[0].x2 - shapes[0].x1;
                                        shapes[0].x1 = -length / 2;
                                        shapes[0].x2 = length / 2;
                                        component.GraphProps.rotation = angle;
                                        component.GraphProps.scale_x = component.GraphProps.scale_y = 1;
                                        component.GraphProps.origin = new PointD(center.X - length / 2 - 1, center.Y - 2);
                                        component.GraphProps.extent = new SizeD(length + 2, 4);
                                        component.UpdateGeometry();
                                        try
                                        {
                                            // Connector offsets along the line are scaled by the
                                            // ratio of new to old length, so they keep their
                                            // relative place: with old length 40 and new 50, an
                                            // offset of 8 becomes 10. A zero old length skips this
                                            // step, and joined lines reset their ports.
                                            if (component.GraphProps.Layers != null && component.GraphProps.Layers.Length != 0 &&
                                                component.GraphProps.Layers[0].connectors != null && !FTCompare.IsZero(old_length))
                                            {
                                                foreach (FTConnector connector in component.GraphProps.Layers[0].connectors)
                                                {
                                                    connector.GraphProps.offset.X *= length / old_length * factor;
                                                    if (connector.connection != null && connector.connection.line != null)
                                                    {
                                                        connector.connection.line.reset_ports();
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // The preview points are cleared, and Reconnect re-joins
                                        // the component with its new geometry.
                                        draw_point1 = draw_point2 = draw_point3 = new PointD(0, 0);
                                        {
                                            List<RectangleD> rects = new List<RectangleD>();
                                            circuit.Reconnect(rects, ParentWnd.SetStatusText, component);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                InvalidateAllViews(true);
                                return;
                            }

                            // Moving one vertex of a shape. Vertex poly_point_index of the first
                            // shape is set from the snapped cursor relative to the component
                            // centre, turned back by the rotation and divided by the scale.
                            if (edit_mode == EditMode.MovePolyPoint)
                            {
                                try
                                {
                                    List<FTComponent> sel = circuit.GetSelectedComponents();
                                    if (sel.Count == 1)
                                    {
                                        FTComponent component = sel[0];
                                        double rotation = component.GraphProps.rotation;
                                        double scale_x = component.GraphProps.scale_x;
                                        double scale_y = component.GraphProps.scale_y;
                                        FTComponent.ComponentGraphics.Layer.Shape[] shapes = component.GraphProps.Layers[0].shapes;
                                        double sx = 0;
                                        double sy = 0;
                                        if (sel.Count > 0 && (Control.ModifierKeys & Keys.Control) != Keys.Control)
                                        {
                                            draw_type = DrawType.NormalMode;
                                            ResetSnapLines(false);
                                            LineD[] h_lines, v_lines;
                                            snap = circuit.FindSnap(x, y, zoom, ref sx, ref sy, out h_lines, out v_lines,
                                                ParentWnd.view_settings.GridSize(circuit.Scale),
                                                ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                                ParentWnd.view_settings.SnapOptions, parent_block, null);
                                        }
                                        draw_point2 = new PointD(x / zoom + sx, y / zoom + sy);
                                        PointD center = component.GraphProps.center;
                                        draw_point2.Offset(-center.X, -center.Y);
                                        // Example without rotation: centre (100, 100), cursor
                                        // (130, 90), scale_x 2 and scale_y 1 give xs 15 and ys
                                        // -10. With a rotation the offset is first rotated by
                                        // minus that angle, so the stored vertex is in the shape's
                                        // own frame.
                                        if (FTCompare.IsZero(rotation))
                                        {
                                            shapes[0].xs[poly_point_index] = draw_point2.X / scale_x;
                                            shapes[0].ys[poly_point_index] = draw_point2.Y / scale_y;
                                        }
                                        else
                                        {
                                            shapes[0].xs[poly_point_index] = FTObject.RotateCoordinate(1, -rotation, draw_point2.X, draw_point2.Y) / scale_x;
                                            shapes[0].ys[poly_point_index] = FTObject.RotateCoordinate(0, -rotation, draw_point2.X, draw_point2.Y) / scale_y;
                                        }
                                        // The extent is recomputed from the new vertices and the
                                        // hatching rebuilt, before the preview points are cleared.
                                        component.GraphProps.UpdateExtent();
                                        component.GraphProps.Layers[0].UpdateHatching(component.GraphProps.scale_x, component.GraphProps.scale_y,
                                            component.GraphProps.rotation, circuit.Scale, true);
                                        draw_point1 = draw_point2 = draw_point3 = new PointD(0, 0);
                                    }
                                }
                                catch
                                {
                                }
                                InvalidateAllViews(true);
                                return;
                            }

                            // Scaling a single selected component by a handle. dx and dy are the
                            // cursor travel since the drag start in drawing units. Every scale
                            // below grows from move_scale_x and move_scale_y, so repeated moves do
                            // not compound.
                            if (edit_mode == EditMode.ResizeSelected)
                            {
                                try
                                {
                                    double dx = x / zoom - select_rect.X;
                                    double dy = y / zoom - select_rect.Y;
                                    List<FTComponent> sel = circuit.GetSelectedComponents();
                                    if (sel.Count == 1)
                                    {
                                        FTComponent component = sel[0];
                                        if (component.GraphProps.text_box != null && component.GraphProps.text_box.plain_text != null)
                                        {
                                            component.GraphProps.text_box.plain_text.update = true;
                                        }
                                        // center_x and center_y decide whether the size grows
                                        // symmetrically about the centre. In X, symbols, images,
                                        // bitmaps, SVG images, busbars, dimensions, Blockly items
                                        // and text boxes not centred horizontally resize from one
                                        // side. Y follows the same rule, except that symbols are
                                        // not excluded and the vertical alignment is tested.
                                        bool grow_right = true;
                                        bool grow_down = true;
                                        bool center_x = !component.IsSymbol &&
                                                        component.Type != FTObject.ObjectType.Image &&
                                                        component.Type != FTObject.ObjectType.Bitmap &&
                                                        component.Type != FTObject.ObjectType.SvgImage &&
                                                        !component.IsBusbar &&
                                                        component.Type != FTObject.ObjectType.Dimension &&
                                                        component.Type != FTObject.ObjectType.Blockly &&
                                                        (component.GraphProps.text_box == null ||
                                                         component.GraphProps.text_box.h_align == FTComponent.ComponentGraphics.HAlign.Center);
                                        bool center_y = component.Type != FTObject.ObjectType.Image &&
                                                        component.Type != FTObject.ObjectType.Bitmap &&
                                                        component.Type != FTObject.ObjectType.SvgImage &&
                                                        !component.IsBusbar &&
                                                        component.Type != FTObject.ObjectType.Dimension &&
                                                        component.Type != FTObject.ObjectType.Blockly &&
                                                        (component.GraphProps.text_box == null ||
                                                         component.GraphProps.text_box.v_align == FTComponent.ComponentGraphics.VAlign.Center);
                                        // Without Shift, scales step to fixed increments. For
                                        // images, bitmaps, rectangles, polygons, cables, SVG
                                        // images, image lists and tables, snapping replaces
                                        // stepping unless Ctrl is held: draw_type goes back to
                                        // NormalMode, and dx and dy are snapped and trimmed below
                                        // 1/10000 as in a move. With Shift, scales are free.
                                        if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
                                        {
                                            draw_type = DrawType.StepScale;
                                            if ((component.Type == FTObject.ObjectType.Image ||
                                                 component.Type == FTObject.ObjectType.Bitmap ||
                                                 component.Type == FTObject.ObjectType.Rectangle ||
                                                 component.Type == FTObject.ObjectType.Polygon ||
                                                 component.Type == FTObject.ObjectType.Cable ||
                                                 component.Type == FTObject.ObjectType.SvgImage ||
                                                 component.Type == FTObject.ObjectType.ImageList ||
                                                 component.Type == FTObject.ObjectType.Table) &&
                                                sel.Count > 0 && (Control.ModifierKeys & Keys.Control) != Keys.Control)
                                            {
                                                draw_type = DrawType.NormalMode;
                                                ResetSnapLines(false);
                                                LineD[] h_lines, v_lines;
                                                snap = circuit.FindSnap(sel, ref dx, ref dy, out h_lines, out v_lines,
                                                    ParentWnd.view_settings.GridSize(circuit.Scale),
                                                    ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                                    ParentWnd.view_settings.SnapOptions, parent_block, null);
                                                dx -= (x / zoom * 10000 - (int)(x / zoom * 10000)) / 10000;
                                                dy -= (y / zoom * 10000 - (int)(y / zoom * 10000)) / 10000;
                                            }
                                        }
                                        else
                                        {
                                            draw_type = DrawType.NormalMode;
                                        }

                                        List<RectangleD> update = new List<RectangleD>();
                                        component.GraphProps.GetRect();
                                        double old_scale_x = component.GraphProps.move_scale_x;
                                        double old_scale_y = component.GraphProps.move_scale_y;
                                        double angle = component.GraphProps.rotation;
                                        double factor_x = 1;
                                        double factor_y = 1;
                                        // A one-sided resize halves the factor because only one
                                        // edge follows the cursor. grow_right is false when the
                                        // drag start, turned back by the angle about the box
                                        // centre, lies on the left of that centre, mirrored when
                                        // move_scale_x is negative; the right edge then stays
                                        // fixed. grow_down works the same way in Y.
                                        if (!center_x)
                                        {
                                            RectangleD r = component.GraphProps.GetUnrotatedRect(0, 0, 1);
                                            factor_x /= 2;
                                            if ((FTObject.RotateCoordinate(1, -angle, select_rect.X - r.Left - r.Width / 2, select_rect.Y - r.Top - r.Height / 2) +
                                                 r.Left + r.Width / 2) * Math.Sign(component.GraphProps.move_scale_x) <
                                                (r.Left + r.Width / 2) * Math.Sign(component.GraphProps.move_scale_x))
                                            {
                                                grow_right = false;
                                            }
                                        }
                                        if (!center_y)
                                        {
                                            RectangleD r = component.GraphProps.GetUnrotatedRect(0, 0, 1);
                                            factor_y /= 2;
                                            if ((FTObject.RotateCoordinate(0, -angle, select_rect.X - r.Left - r.Width / 2, select_rect.Y - r.Top - r.Height / 2) +
                                                 r.Top + r.Height / 2) * Math.Sign(component.GraphProps.move_scale_y) <
                                                (r.Top + r.Height / 2) * Math.Sign(component.GraphProps.move_scale_y))
                                            {
                                                grow_down = false;
                                            }
                                        }
                                        // The component's current area and its connected lines are
                                        // queued before scaling, so its old footprint is
                                        // repainted.
                                        update.Add(component.GraphProps.GetUpdateRect());
                                        AddConnectedLineRects(component, update);

                                        // For rotations within 22.5 degrees of an axis, the corner
                                        // handles scale uniformly. In the diagonal sectors between
                                        // them, the horizontal and vertical handles do. Blockly
                                        // items never scale uniformly.
                                        bool uniform = false;
                                        if ((angle >= 0 && angle < 22.5) || angle >= 337.5 ||
                                            (angle >= 67.5 && angle < 112.5) ||
                                            (angle >= 247.5 && angle < 292.5) ||
                                            (angle >= 157.5 && angle < 202.5))
                                        {
                                            uniform = resize_handle == ResizeHandle.Corner || resize_handle == ResizeHandle.DiagonalCorner;
                                        }
                                        else
                                        {
                                            uniform = resize_handle == ResizeHandle.Vertical || resize_handle == ResizeHandle.Horizontal;
                                        }
                                        if (component.Type == FTObject.ObjectType.Blockly)
                                        {
                                            uniform = false;
                                        }

                                        // A busbar changes only its width along its axis. The
                                        // rotated travel dw is added to the width at drag start,
                                        // and the origin moves so that the end opposite the handle
                                        // stays put. Example: width 100 and dw 20 give 120, with
                                        // the centre moving 10 along the axis. The branch always
                                        // returns.
                                        if (component.IsBusbar)
                                        {
                                            try
                                            {
                                                double dw = FTObject.RotateCoordinate(1, -angle, resize_sign_x * dx, resize_sign_x * dy);
                                                double old_width = component.GraphProps.move_extent.Width;
                                                double old_cx = component.GraphProps.move_origin.X + old_width / 2;
                                                double old_cy = component.GraphProps.move_origin.Y + component.GraphProps.move_extent.Height / 2;
                                                double new_width = old_width + dw;
                                                double new_cx = old_cx + (new_width - old_width) / 2;
                                                double new_cy = old_cy;
                                                // The anchor is the fixed end, half the width from
                                                // the centre along the rotated axis, on the side
                                                // given by minus resize_sign_x. The origin moves by
                                                // the difference between the old and new anchor.
                                                double anchor_x = old_cx - resize_sign_x * FTObject.RotateCoordinate(1, angle, old_width / 2, 0);
                                                double anchor_y = old_cy - resize_sign_x * FTObject.RotateCoordinate(0, angle, old_width / 2, 0);
                                                double new_anchor_x = new_cx - resize_sign_x * FTObject.RotateCoordinate(1, angle, new_width / 2, 0);
                                                double new_anchor_y = new_cy - resize_sign_x * FTObject.RotateCoordinate(0, angle, new_width / 2, 0);
                                                double width = component.GraphProps.extent.Width;
                                                // The resize is rejected when the new width is 16 or
                                                // less, or when any connector, once shifted, would
                                                // fall outside the new width. Nothing changes on
                                                // such a move.
                                                bool fits = new_width > 16;
                                                foreach (FTConnector connector in component.GetAllConnectors())
                                                {
                                                    if (Math.Abs(connector.GraphProps.offset.X - resize_sign_x * (new_width - width) / 2) >
                                                        new_width / 2 - connector.GraphProps.extent.Width / 2)
                                                    {
                                                        fits = false;
                                                    }
                                                }
                                                if (fits)
                                                {
                                                    component.GraphProps.origin.X = component.GraphProps.move_origin.X + anchor_x - new_anchor_x;
                                                    component.GraphProps.origin.Y = component.GraphProps.move_origin.Y + anchor_y - new_anchor_y;
                                                    // Each connector offset shifts by minus
                                                    // resize_sign_x times half the width change, so
                                                    // connectors keep their place in the drawing. The
                                                    // two long edges are rebuilt as black lines at plus
                                                    // and minus half the height.
                                                    foreach (FTConnector connector in component.GetAllConnectors())
                                                    {
                                                        connector.GraphProps.offset.X -= resize_sign_x * (new_width - width) / 2;
                                                    }
                                                    component.GraphProps.extent.Width = new_width;
                                                    FTComponent.ComponentGraphics.Layer.Shape[] shapes = new FTComponent.ComponentGraphics.Layer.Shape[2];
                                                    shapes[0] = new FTComponent.ComponentGraphics.Layer.Shape();
                                                    shapes[0].AddLine(new PointD(-component.GraphProps.extent.Width / 2, component.GraphProps.extent.Height / 2),
                                                                      new PointD(component.GraphProps.extent.Width / 2, component.GraphProps.extent.Height / 2),
                                                                      SharedResources.default_line_width, Color.Black,
                                                                      LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                    shapes[1] = new FTComponent.ComponentGraphics.Layer.Shape();
                                                    shapes[1].AddLine(new PointD(-component.GraphProps.extent.Width / 2, -component.GraphProps.extent.Height / 2),
                                                                      new PointD(component.GraphProps.extent.Width / 2, -component.GraphProps.extent.Height / 2),
                                                                      SharedResources.default_line_width, Color.Black,
                                                                      LineStyle.STY_STDLINE, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
                                                    component.GraphProps.Layers[0].SetShapes(shapes);
                                                    component.UpdateGeometry();
                                                    InvalidateAllViews(true);
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            return;
                                        }

                                        // Each scale is computed as: new half size = old half size
                                        // + travel along the axis, then times 2 over the extent.
                                        // Example: extent 40, scale 1 and dx 10 give (10 + 20) * 2
                                        // / 40 = 1.5, width 60, when centred, and with factor 0.5
                                        // give 1.25, width 50. resize_sign_x and resize_sign_y set
                                        // which direction of travel enlarges.
                                        if ((angle >= 0 && angle < 22.5) || angle >= 337.5)
                                        {
                                            if (uniform || resize_handle == ResizeHandle.Horizontal || resize_handle == ResizeHandle.Corner || resize_handle == ResizeHandle.DiagonalCorner)
                                            {
                                                component.GraphProps.scale_x = (resize_sign_x * dx * factor_x + component.GraphProps.extent.Width * old_scale_x / 2) * 2 / component.GraphProps.extent.Width;
                                            }
                                            if (uniform || resize_handle == ResizeHandle.Vertical || resize_handle == ResizeHandle.Corner || resize_handle == ResizeHandle.DiagonalCorner)
                                            {
                                                component.GraphProps.scale_y = (resize_sign_y * dy * factor_y + component.GraphProps.extent.Height * old_scale_y / 2) * 2 / component.GraphProps.extent.Height;
                                            }
                                        }
                                        else if ((angle >= 22.5 && angle < 67.5) || (angle >= 202.5 && angle < 247.5))
                                        {
                                            double rdx = FTObject.RotateCoordinate(1, -angle, dx, dy) * factor_x;
                                            double rdy = FTObject.RotateCoordinate(0, -angle, dx, dy) * factor_y;
                                            if (uniform || resize_handle == ResizeHandle.DiagonalCorner || resize_handle == ResizeHandle.Horizontal || resize_handle == ResizeHandle.Vertical)
                                            {
                                                component.GraphProps.scale_x = (resize_sign_x * rdx + component.GraphProps.extent.Width * old_scale_x / 2) * 2 / component.GraphProps.extent.Width;
                                            }
                                            if (uniform || resize_handle == ResizeHandle.Corner || resize_handle == ResizeHandle.Horizontal || resize_handle == ResizeHandle.Vertical)
                                            {
                                                component.GraphProps.scale_y = (resize_sign_y * rdy + component.GraphProps.extent.Height * old_scale_y / 2) * 2 / component.GraphProps.extent.Height;
                                            }
                                        }
                                        else if ((angle >= 67.5 && angle < 112.5) || (angle >= 247.5 && angle < 292.5))
                                        {
                                            double rdx = FTObject.RotateCoordinate(1, -angle, dx, dy) * factor_x;
                                            double rdy = FTObject.RotateCoordinate(0, -angle, dx, dy) * factor_y;
                                            if (uniform || resize_handle == ResizeHandle.Vertical || resize_handle == ResizeHandle.DiagonalCorner || resize_handle == ResizeHandle.Corner)
                                            {
                                                component.GraphProps.scale_x = (resize_sign_x * rdx + component.GraphProps.extent.Width * old_scale_x / 2) * 2 / component.GraphProps.extent.Width;
                                            }
                                            if (uniform || resize_handle == ResizeHandle.Horizontal || resize_handle == ResizeHandle.DiagonalCorner || resize_handle == ResizeHandle.Corner)
                                            {
                                                component.GraphProps.scale_y = (resize_sign_y * rdy + component.GraphProps.extent.Height * old_scale_y / 2) * 2 / component.GraphProps.extent.Height;
                                            }
                                        }
                                        else if ((angle >= 112.5 && angle < 157.5) || (angle >= 292.5 && angle < 337.5))
                                        {
                                            double rdx = FTObject.RotateCoordinate(1, -angle, dx, dy) * factor_x;
                                            double rdy = FTObject.RotateCoordinate(0, -angle, dx, dy) * factor_y;
                                            if (uniform || resize_handle == ResizeHandle.Corner || resize_handle == ResizeHandle.Vertical || resize_handle == ResizeHandle.Horizontal)
                                            {
                                                component.GraphProps.scale_x = (resize_sign_x * rdx + component.GraphProps.extent.Width * old_scale_x / 2) * 2 / component.GraphProps.extent.Width;
                                            }
                                            if (uniform || resize_handle == ResizeHandle.DiagonalCorner || resize_handle == ResizeHandle.Vertical || resize_handle == ResizeHandle.Horizontal)
                                            {
                                                component.GraphProps.scale_y = (resize_sign_y * rdy + component.GraphProps.extent.Height * old_scale_y / 2) * 2 / component.GraphProps.extent.Height;
                                            }
                                        }
                                        else if (angle >= 157.5 && angle < 202.5)
                                        {
                                            double rdx = FTObject.RotateCoordinate(1, -angle, dx, dy) * factor_x;
                                            double rdy = FTObject.RotateCoordinate(0, -angle, dx, dy) * factor_y;
                                            if (uniform || resize_handle == ResizeHandle.Horizontal || resize_handle == ResizeHandle.Corner || resize_handle == ResizeHandle.DiagonalCorner)
                                            {
                                                component.GraphProps.scale_x = (resize_sign_x * rdx + component.GraphProps.extent.Width * old_scale_x / 2) * 2 / component.GraphProps.extent.Width;
                                            }
                                            if (uniform || resize_handle == ResizeHandle.Vertical || resize_handle == ResizeHandle.Corner || resize_handle == ResizeHandle.DiagonalCorner)
                                            {
                                                component.GraphProps.scale_y = (resize_sign_y * rdy + component.GraphProps.extent.Height * old_scale_y / 2) * 2 / component.GraphProps.extent.Height;
                                            }
                                        }

                                        // Stepping and limits apply only when a scale differs from
                                        // its value at drag start.
                                        if (!FTCompare.IsEqual(component.GraphProps.scale_x, component.GraphProps.move_scale_x) ||
                                            !FTCompare.IsEqual(component.GraphProps.scale_y, component.GraphProps.move_scale_y))
                                        {
                                            // Stepping rounds a changed scale to 0.05 when its
                                            // magnitude is below 2 and to 0.25 above, by adding
                                            // half a step away from zero and truncating. 1.37
                                            // gives 27.9, then 27, so 1.35. 2.6 gives 10.9, then
                                            // 10, so 2.5. -1.37 gives -1.35.
                                            if (draw_type == DrawType.StepScale)
                                            {
                                                if (!FTCompare.IsEqual(component.GraphProps.scale_x, component.GraphProps.move_scale_x))
                                                {
                                                    if (Math.Abs(component.GraphProps.scale_x) < 2)
                                                    {
                                                        component.GraphProps.scale_x = (int)(component.GraphProps.scale_x * 20 + Math.Sign(component.GraphProps.scale_x) * 0.5) / 20.0;
                                                    }
                                                    else
                                                    {
                                                        component.GraphProps.scale_x = (int)(component.GraphProps.scale_x * 4 + Math.Sign(component.GraphProps.scale_x) * 0.5) / 4.0;
                                                    }
                                                }
                                                if (!FTCompare.IsEqual(component.GraphProps.scale_y, component.GraphProps.move_scale_y))
                                                {
                                                    if (Math.Abs(component.GraphProps.scale_y) < 2)
                                                    {
                                                        component.GraphProps.scale_y = (int)(component.GraphProps.scale_y * 20 + Math.Sign(component.GraphProps.scale_y) * 0.5) / 20.0;
                                                    }
                                                    else
                                                    {
                                                        component.GraphProps.scale_y = (int)(component.GraphProps.scale_y * 4 + Math.Sign(component.GraphProps.scale_y) * 0.5) / 4.0;
                                                    }
                                                }
                                            }
                                            // The scaled size is kept at least 1 unit: extent 40
                                            // at scale 0.01 is 0.4 wide, so the scale becomes 1/40
                                            // = 0.025. After that, any magnitude below 0.01 is
                                            // raised to 0.01 with its sign.
                                            if (Math.Abs(component.GraphProps.scale_x * component.GraphProps.extent.Width) < 1)
                                            {
                                                component.GraphProps.scale_x = 1 / component.GraphProps.extent.Width;
                                            }
                                            if (Math.Abs(component.GraphProps.scale_y * component.GraphProps.extent.Height) < 1)
                                            {
                                                component.GraphProps.scale_y = 1 / component.GraphProps.extent.Height;
                                            }
                                            if (Math.Abs(component.GraphProps.scale_x) < 0.01)
                                            {
                                                component.GraphProps.scale_x = Math.Sign(component.GraphProps.scale_x) * 0.01;
                                            }
                                            if (Math.Abs(component.GraphProps.scale_y) < 0.01)
                                            {
                                                component.GraphProps.scale_y = Math.Sign(component.GraphProps.scale_y) * 0.01;
                                            }
                                            // Uniform scaling uses the larger magnitude for both
                                            // axes and keeps each sign, so a mirrored axis stays
                                            // mirrored.
                                            if (uniform)
                                            {
                                                double max = Math.Max(Math.Abs(component.GraphProps.scale_x), Math.Abs(component.GraphProps.scale_y));
                                                component.GraphProps.scale_x = Math.Sign(component.GraphProps.scale_x) * max;
                                                component.GraphProps.scale_y = Math.Sign(component.GraphProps.scale_y) * max;
                                            }
                                        }

                                        // rel_x and rel_y are the change relative to drag start,
                                        // passed to the transform calls below. Example:
                                        // move_scale_x 1.2 and scale_x 1.5 give 1.25.
                                        double rel_x = component.GraphProps.scale_x / component.GraphProps.move_scale_x;
                                        double rel_y = component.GraphProps.scale_y / component.GraphProps.move_scale_y;
                                        if (component.Components != null && component.Components.Count > 0)
                                        {
                                            // Groups transform their children by the relative
                                            // scale, with no rotation, against the circuit's
                                            // components.
                                            component.TransformGroup(rel_x, rel_y, 0, circuit.Components);
                                        }
                                        else
                                        {
                                            // Single components pivot on their centre at drag
                                            // start. A one-sided resize shifts the origin instead,
                                            // by half the extent times the change in scale,
                                            // rotated by the component's angle. Example: extent
                                            // 40, scale from 1 to 1.25 and grow_right give shift_x
                                            // 20 * 1.25 - 20 = 5, which keeps the left edge in
                                            // place.
                                            double pivot_x = component.GraphProps.move_origin.X + component.GraphProps.extent.Width / 2;
                                            double pivot_y = component.GraphProps.move_origin.Y + component.GraphProps.extent.Height / 2;
                                            if (!center_x || !center_y)
                                            {
                                                double shift_x = 0;
                                                double shift_y = 0;
                                                if (!center_x)
                                                {
                                                    if (grow_right)
                                                    {
                                                        shift_x = component.GraphProps.extent.Width / 2 * component.GraphProps.scale_x - component.GraphProps.extent.Width / 2 * component.GraphProps.move_scale_x;
                                                        pivot_x = component.GraphProps.move_origin.X;
                                                    }
                                                    else
                                                    {
                                                        shift_x = component.GraphProps.extent.Width / 2 * component.GraphProps.move_scale_x - component.GraphProps.extent.Width / 2 * component.GraphProps.scale_x;
                                                        pivot_x = component.GraphProps.move_origin.X + component.GraphProps.extent.Width;
                                                    }
                                                }
                                                if (!center_y)
                                                {
                                                    if (grow_down)
                                                    {
                                                        shift_y = component.GraphProps.extent.Height / 2 * component.GraphProps.scale_y - component.GraphProps.extent.Height / 2 * component.GraphProps.move_scale_y;
                                                        pivot_y = component.GraphProps.move_origin.Y;
                                                    }
                                                    else
                                                    {
                                                        shift_y = component.GraphProps.extent.Height / 2 * component.GraphProps.move_scale_y - component.GraphProps.extent.Height / 2 * component.GraphProps.scale_y;
                                                        pivot_y = component.GraphProps.move_origin.Y + component.GraphProps.extent.Height;
                                                    }
                                                }
                                                component.GraphProps.origin.X = component.GraphProps.move_origin.X + FTObject.RotateCoordinate(1, angle, shift_x, shift_y);
                                                component.GraphProps.origin.Y = component.GraphProps.move_origin.Y + FTObject.RotateCoordinate(0, angle, shift_x, shift_y);
                                                // A dimension keeps its value text in step. side is
                                                // the sign of the third shape's Y, taken at the
                                                // arc's mid-angle for an arc. The text is rotated
                                                // back about the old centre, moved by the centre's
                                                // shift plus the change in scaled half height on
                                                // that side, then rotated about the new centre.
                                                if (component.Type == FTObject.ObjectType.Dimension)
                                                {
                                                    FTComponent value_text = component.FindChild("~DimensionValueString");
                                                    if (value_text != null && component.GraphProps.Layers != null && component.GraphProps.Layers.Length != 0)
                                                    {
                                                        FTComponent.ComponentGraphics.Layer.Shape[] shapes = component.GraphProps.Layers[0].shapes;
                                                        if (shapes.Length > 2)
                                                        {
                                                            double side;
                                                            if (shapes[2].shape_type == FTComponent.ComponentGraphics.Layer.Shape.ShapeType.Arc)
                                                            {
                                                                PointD mid = shapes[2].PointAt(shapes[2].start + FTMath.AngleSpan(shapes[2].start, shapes[2].end) / 2, 1, 1);
                                                                side = Math.Sign(mid.Y);
                                                            }
                                                            else
                                                            {
                                                                side = Math.Sign(shapes[2].y1);
                                                            }
                                                            // Example: height 10, scale_y from 1 to 2, side 1
                                                            // and an unchanged origin give offset_y 10 - 5 = 5.
                                                            double offset_x = component.GraphProps.origin.X + component.GraphProps.extent.Width / 2 -
                                                                              (component.GraphProps.move_origin.X + component.GraphProps.extent.Width / 2);
                                                            double offset_y = component.GraphProps.origin.Y + component.GraphProps.extent.Height / 2 +
                                                                              component.GraphProps.extent.Height / 2 * component.GraphProps.scale_y * side -
                                                                              (component.GraphProps.move_origin.Y + component.GraphProps.extent.Height / 2 +
                                                                               component.GraphProps.extent.Height / 2 * component.GraphProps.move_scale_y * side);
                                                            // The value text restarts from its drag-start
                                                            // position on each move, so the offsets do not
                                                            // accumulate.
                                                            value_text.GraphProps.origin.X = value_text.GraphProps.move_origin.X;
                                                            value_text.GraphProps.origin.Y = value_text.GraphProps.move_origin.Y;
                                                            value_text.RotateAround(-component.GraphProps.rotation,
                                                                component.GraphProps.move_origin.X + component.GraphProps.extent.Width / 2,
                                                                component.GraphProps.move_origin.Y + component.GraphProps.extent.Height / 2, true);
                                                            value_text.GraphProps.origin.X += offset_x;
                                                            value_text.GraphProps.origin.Y += offset_y;
                                                            value_text.RotateAround(component.GraphProps.rotation,
                                                                component.GraphProps.origin.X + component.GraphProps.extent.Width / 2,
                                                                component.GraphProps.origin.Y + component.GraphProps.extent.Height / 2, true);
                                                        }
                                                    }
                                                }
                                                else if (component.Type == FTObject.ObjectType.Table && component.con_text != null)
                                                {
                                                    component.ScaleTable(rel_x, rel_y);
                                                }
                                            }
                                            else
                                            {
                                                // With both axes centred, Transform scales the
                                                // component about its centre at drag start.
                                                component.Transform(rel_x, rel_y, 0, pivot_x, pivot_y, circuit.Components);
                                            }
                                        }
                                        if (update.Count < 200)
                                        {
                                            update.Add(component.GraphProps.GetUpdateRect());
                                        }
                                        // The group's children and the component itself are
                                        // reconnected. Hatching is rebuilt when present: for a
                                        // polygon the last argument tells whether its first shape
                                        // is open, for other types it is true.
                                        if (component.Components != null && component.Components.Count > 0)
                                        {
                                            foreach (FTComponent child in component.Components)
                                            {
                                                circuit.Reconnect(update, ParentWnd.SetStatusText, child);
                                            }
                                        }
                                        circuit.Reconnect(update, ParentWnd.SetStatusText, component);
                                        try
                                        {
                                            if (component.GraphProps.Layers != null && component.GraphProps.Layers.Length != 0 &&
                                                component.GraphProps.Layers[0].Hatching != null)
                                            {
                                                if (component.Type == FTObject.ObjectType.Polygon)
                                                {
                                                    component.GraphProps.Layers[0].UpdateHatching(component.GraphProps.scale_x, component.GraphProps.scale_y,
                                                        component.GraphProps.rotation, circuit.Scale, !component.GraphProps.Layers[0].shapes[0].closed);
                                                }
                                                else
                                                {
                                                    component.GraphProps.Layers[0].UpdateHatching(component.GraphProps.scale_x, component.GraphProps.scale_y,
                                                        component.GraphProps.rotation, circuit.Scale, true);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // The branch returns only for a single selection.
                                        // Otherwise control falls through to the checks below.
                                        InvalidateAllViews(update.ToArray(), true);
                                        return;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Rotating a single selected component about the centre of its current
                            // rectangle. The new angle is the rotation at drag start plus the
                            // angle the cursor has swept around that centre since the drag began,
                            // with Y negated for the screen axis.
                            if (edit_mode == EditMode.RotateSelected)
                            {
                                List<RectangleD> update = new List<RectangleD>();
                                List<FTComponent> sel = circuit.GetSelectedComponents();
                                if (sel.Count == 1)
                                {
                                    if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
                                    {
                                        draw_type = DrawType.StepScale;
                                    }
                                    else
                                    {
                                        draw_type = DrawType.NormalMode;
                                    }
                                    FTComponent component = sel[0];
                                    RectangleD rect = component.GraphProps.GetRect();
                                    update.Add(component.GraphProps.GetUpdateRect());
                                    AddConnectedLineRects(component, update);
                                    double center_x = rect.Left + rect.Width / 2;
                                    double center_y = rect.Top + rect.Height / 2;
                                    // start_dx, start_dy and cur_dx, cur_dy are the drag start and
                                    // the cursor relative to the centre, in drawing units.
                                    double start_dx = select_rect.X - center_x;
                                    double start_dy = select_rect.Y - center_y;
                                    double cur_dx = x / zoom - center_x;
                                    double cur_dy = y / zoom - center_y;
                                    // Example: drag start straight right of the centre, giving 0
                                    // degrees, and cursor straight above it, giving 90 after the Y
                                    // negation, with move_rotation 10 give 100.
                                    double angle = component.GraphProps.move_rotation +
                                                   (Math.Atan2(-cur_dy, cur_dx) - Math.Atan2(-start_dy, start_dx)) * 180 / Math.PI;
                                    // The angle is wrapped into the range 0 to 360. Unless Shift
                                    // is held it is stepped to 15 degrees by adding 7.5 and
                                    // truncating, so 52 gives 45 and 53 gives 60. Finally it is
                                    // truncated to whole degrees.
                                    while (angle < 0)
                                    {
                                        angle += 360;
                                    }
                                    while (angle > 360)
                                    {
                                        angle -= 360;
                                    }
                                    if (draw_type == DrawType.StepScale)
                                    {
                                        angle = (int)((angle + 7.5) / 15) * 15;
                                    }
                                    angle = (int)angle;
                                    component.GraphProps.rotation = angle;
                                    // Only the change from the drag-start rotation is applied:
                                    // RotateTable for tables with connected text, TransformGroup
                                    // for groups, and Transform about the centre at drag start for
                                    // the rest.
                                    double delta = component.GraphProps.rotation - component.GraphProps.move_rotation;
                                    if (component.Type == FTObject.ObjectType.Table && component.con_text != null)
                                    {
                                        double pivot_x = component.GraphProps.move_origin.X + component.GraphProps.extent.Width / 2;
                                        double pivot_y = component.GraphProps.move_origin.Y + component.GraphProps.extent.Height / 2;
                                        component.RotateTable(delta, pivot_x, pivot_y);
                                    }
                                    else if (component.Components != null && component.Components.Count > 0)
                                    {
                                        component.TransformGroup(1, 1, delta, circuit.Components);
                                    }
                                    else
                                    {
                                        double pivot_x = component.GraphProps.move_origin.X + component.GraphProps.extent.Width / 2;
                                        double pivot_y = component.GraphProps.move_origin.Y + component.GraphProps.extent.Height / 2;
                                        component.Transform(1, 1, delta, pivot_x, pivot_y, circuit.Components);
                                    }
                                    // The status bar shows the new rotation and the cursor's
                                    // offset from the centre.
                                    ParentWnd.SetStatusText(component.GraphProps.rotation.ToString() + " " + cur_dx.ToString() + " " + cur_dy.ToString());
                                    update.Add(component.GraphProps.GetUpdateRect());
                                    // A square 100 pixels wide around the centre is repainted,
                                    // along with the previous rotate_rect and the new one spanning
                                    // from the centre to the cursor, grown by 2.
                                    update.Add(new RectangleD(center_x - 50 / zoom, center_y - 50 / zoom, 100 / zoom, 100 / zoom));
                                    double w = x / zoom - center_x;
                                    double h = y / zoom - center_y;
                                    double left = center_x;
                                    double top = center_y;
                                    if (w < 0)
                                    {
                                        left += w;
                                        w = -w;
                                    }
                                    if (h < 0)
                                    {
                                        top += h;
                                        h = -h;
                                    }
                                    update.Add(rotate_rect);
                                    rotate_rect = new RectangleD(left, top, w, h);
                                    rotate_rect.Inflate(2, 2);
                                    update.Add(rotate_rect);
                                    // Children and the component are reconnected and hatching is
                                    // rebuilt as after a resize, then the collected rectangles are
                                    // repainted. An empty or multiple selection leaves this move
                                    // with nothing done.
                                    if (component.Components != null && component.Components.Count > 0)
                                    {
                                        foreach (FTComponent child in component.Components)
                                        {
                                            circuit.Reconnect(update, ParentWnd.SetStatusText, child);
                                        }
                                    }
                                    circuit.Reconnect(update, ParentWnd.SetStatusText, component);
                                    try
                                    {
                                        if (component.GraphProps.Layers != null && component.GraphProps.Layers.Length != 0 &&
                                            component.GraphProps.Layers[0].Hatching != null)
                                        {
                                            if (component.Type == FTObject.ObjectType.Polygon)
                                            {
                                                component.GraphProps.Layers[0].UpdateHatching(component.GraphProps.scale_x, component.GraphProps.scale_y,
                                                    component.GraphProps.rotation, circuit.Scale, !component.GraphProps.Layers[0].shapes[0].closed);
                                            }
                                            else
                                            {
                                                component.GraphProps.Layers[0].UpdateHatching(component.GraphProps.scale_x, component.GraphProps.scale_y,
                                                    component.GraphProps.rotation, circuit.Scale, true);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    InvalidateAllViews(update.ToArray(), true);
                                }
                                return;
                            }
                        }

                        // Reached by every move that got this far, button held or not:
                        // ContinueLine, or an orthogonal line still at its first point, puts
                        // draw_point1 at the snapped cursor.
                        if (edit_mode == EditMode.ContinueLine ||
                            (edit_mode == EditMode.DrawOrthoLine && draw_type == DrawType.FirstPoint))
                        {
                            double sx = 0;
                            double sy = 0;
                            ResetSnapLines(false);
                            LineD[] h_lines, v_lines;
                            // Snapping is skipped with Ctrl held. sx and sy hold the correction.
                            if ((Control.ModifierKeys & Keys.Control) != Keys.Control &&
                                circuit.FindSnap(x, y, zoom, ref sx, ref sy, out h_lines, out v_lines,
                                    ParentWnd.view_settings.GridSize(circuit.Scale),
                                    ParentWnd.view_settings.SnapDistance(), out snap_exact,
                                    ParentWnd.view_settings.SnapOptions, parent_block, null))
                            {
                                if (h_lines != null)
                                {
                                    foreach (LineD l in h_lines)
                                    {
                                        h_snap_list.Add(new LineD(l.p1, l.p2));
                                    }
                                }
                                if (v_lines != null)
                                {
                                    foreach (LineD l in v_lines)
                                    {
                                        v_snap_list.Add(new LineD(l.p1, l.p2));
                                    }
                                }
                            }
                            draw_point1 = new PointD(x / zoom + sx, y / zoom + sy);
                            // ContinueLine appends a right-angle corner and a new end to the line
                            // of moved_point, with sx and sy taken relative to moved_point's
                            // origin less 5. After a vertical last segment the corner is (last X,
                            // new Y), otherwise (new X, last Y). Example: last points (0,0) and
                            // (0,30) with a relative cursor of (20, 40) add (0,40) and (20,40).
                            if (edit_mode == EditMode.ContinueLine)
                            {
                                FTLine line = moved_point.line;
                                // Nothing is appended unless the line already has at least two
                                // points.
                                if (line != null && line.GraphProps.point.Count > 1)
                                {
                                    line.StoreState();
                                    int count = line.GraphProps.point.Count;
                                    sx += x / zoom - moved_point.Origin.X - 5;
                                    sy += y / zoom - moved_point.Origin.Y - 5;
                                    PointD p1 = line.Point(count - 2);
                                    PointD p2 = line.Point(count - 1);
                                    if (FTCompare.IsEqual(p1.X, p2.X))
                                    {
                                        line.GraphProps.point.Add(new PointD(p2.X, sy));
                                    }
                                    else
                                    {
                                        line.GraphProps.point.Add(new PointD(sx, p2.Y));
                                    }
                                    line.GraphProps.point.Add(new PointD(sx, sy));
                                    // Both point indices are set to -1 and the line's ports are
                                    // reset.
                                    resize_point_index = move_point_index = -1;
                                    line.reset_ports();
                                }
                            }
                            InvalidateAllViews(true);
                        }
                        // UpdateCursor receives x and y as some branches above may have adjusted
                        // them. In any mode other than NormalMode the form is updated at once, so
                        // the feedback keeps pace with the mouse.
                        UpdateCursor(x, y, (Panel)sender, false);
                        if (edit_mode != EditMode.NormalMode)
                        {
                            this.Update();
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
