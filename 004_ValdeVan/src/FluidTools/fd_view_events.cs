/*
 * Handles a mouse-button press on a circuit view's drawing panel and decides, from the current
 * edit_mode, draw_mode, modifier keys and whatever lies under the cursor, which editing
 * interaction begins. It first syncs the parent window and commits any open text edit. It then
 * clears per-object graphic flags and tries early exits: table-edge trimming, following a hover
 * link, and the right-click context menu. Next come middle-button scrolling and the multi-click
 * drawing tools, which only advance draw_mode and record points. Otherwise it hit-tests
 * connectors, then lines, then components, then text boxes and drawing frames, in that order. The
 * fields it sets (edit_mode, down_image, selected and moving connectors, event positions,
 * last_open_rec) record the interaction that the press starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using GalriVia;
using System.IO;
using ValdeVan.FluidTools;
using ValdeVan.FluidTools.Table.Base;

namespace FluidTools
{
  public partial class fd_view : Form
  {
        /// <summary>
        /// Entry point for a press on the drawing panel; the overview panel also routes here but
        /// leaves after the shared preamble. Calls itself once with a synthetic left-button event
        /// when the right button moves the view.
        /// </summary>
        private void PicturePanel_MouseDown(object sender, MouseEventArgs e)
        {
      // Any in-progress cable drawing and any pending draw connector in the parent window are
      // cancelled on every press, before mode checks run.
      draw_cable = false;
      ParentWnd.ClearDrawconnector();
      try
      {
        // Only views whose circuit belongs to a project become the active view and sync their
        // reference designation. Any exception here is ignored so the press is still handled.
        if (ParentWnd.GetProject(shown_circuit) != null)
        {
          ParentWnd.SetActiveView(this);
          ParentWnd.SyncLogicalDesignation(shown_circuit, ReferenceLogicalDesignation);
        }
      }
      catch
      {
      }

      // An open text editor is committed first, and the cached background images are rebuilt so
      // the applied text shows before the new interaction starts.
      if (text_edit_box != null && text_edit_box.Visible)
      {
        ApplyTextEdit();
        CreateBackgroundImages();
      }
      HideToolTip();
      // The overview panel only gets the shared steps above: syncing, text commit and tooltip
      // hiding. Selection and editing logic is not run for it.
      if (sender == overview_panel)
        return;

      try
      {
        // Flags are cleared only in Edit view mode, on every component, each of its connectors and
        // each connector's line. Later steps of this handler set Flagged on specific objects, so
        // each press starts from a clean state.
        if (shown_circuit != null && shown_circuit.view_mode == FTCircuit.ViewMode.Edit && shown_circuit.Components != null)
        {
          foreach (FTComponent comp in shown_circuit.Components)
          {
            comp.GraphProps.ClearFlags();
            FTConnector[] connectors = comp.GetAllConnectors();
            for (int i = 0; i < connectors.Length; i++)
            {
              FTConnector conn = connectors[i];
              conn.GraphProps.ClearFlags();
              if (conn.line != null)
                conn.line.GraphProps.ClearFlags();
            }
          }
        }
      }
      catch
      {
      }

      // A hover link that is still counting ticks is refreshed before any link-following decision
      // below.
      if (hover_link_ticks > 0 && !string.IsNullOrEmpty(hover_link))
        UpdateHoverLink(true);
      // Mouse-up handling is enabled by default; only the drawing-frame branch near the end turns
      // it off again.
      ParentWnd.MouseUpEnabled = true;

      // A pending table edge hit (last_on_point) turns the press into a trim. A hit near a
      // vertical edge gives HorizontalTrim; any other result gives VerticalTrim.
      if (edit_mode == EditMode.NormalMode && last_on_point != null)
      {
        CreateBackgroundImages();
        edit_mode = (last_on_point_result == Table2D.PointOnEdgeResult.NearVerticalEdge) ? EditMode.HorizontalTrim : EditMode.VerticalTrim;
        return;
      }
      // Clicking a component that carries a hover link follows the link, but only when the window
      // is editable and the component's layer is editable.
      if (edit_mode == EditMode.NormalMode && down_image != null && hover_link != null && !ParentWnd.ViewOnly
        && IsLayerEditable(down_image.GraphProps.layer))
      {
        FollowHoverLink(true);
        return;
      }
      // In view-only mode a press on a linked component stops here, so it neither follows the link
      // nor starts a selection.
      if (edit_mode == EditMode.NormalMode && down_image != null && hover_link != null && ParentWnd.ViewOnly)
        return;

      // The right button shows a context menu unless right-click numbering is allowed, in which
      // case it falls through to the normal left-style handling below.
      if (e.Button == System.Windows.Forms.MouseButtons.Right && !AllowRightClickNumbering())
      {
        try
        {
          //if right button used for view movement then simulate a left button
          if (!shown_circuit.IsGrabbed())
          {
            // When the circuit is not grabbed, the right press is replayed as a left press plus
            // move, so the item under the cursor is picked before the menu is chosen from the
            // selection.
            PicturePanel_MouseDown(sender, new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, e.Clicks, e.X, e.Y, e.Delta));
            PicturePanel_MouseMove(sender, new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, e.Clicks, e.X, e.Y, e.Delta));
          }
        }
        catch
        { }

        // The three flags pick the menu. At most one ends true, because they are set in separate
        // branches of one if/else chain.
        bool select_lines = false;
        bool select_connectors = false;
        bool select_component = false;

        try
        {
          // The line menu applies only when exactly one line and no connector is selected, and
          // every selected item links to an FTLine that is itself Selected. A single item that
          // fails this check clears the flag.
          if (shown_circuit.GetSelectedLines(1).Count == 1
            && shown_circuit.GetSelectedConnectors(1).Count < 1)
          {
            select_lines = true;
            foreach (FTComponent _ftc in shown_circuit.GetSelectedItems())
            {
              if (_ftc.linked_object == null || !(_ftc.linked_object is FTLine)
                || (_ftc.linked_object as FTLine).GraphProps.state != FTLine.LineGraphics.State.Selected)
              {
                select_lines = false;
                break;
              }
            }

          }
          else if (shown_circuit.GetSelectedLines(1).Count < 1 && shown_circuit.GetSelectedConnectors(1).Count == 1)
          {
            select_connectors = true;
            foreach (FTComponent _ftc in shown_circuit.GetSelectedItems())
            {
              if (_ftc.linked_object == null || !(_ftc.linked_object is FTConnector)
                || (_ftc.linked_object as FTConnector).GraphProps.state != FTConnector.ConnectorGraphics.State.Selected)
              {
                select_connectors = false;
                break;
              }
            }

          }
          else
          {
            // The popup menu is used for a single selected component that is either a Table with a
            // PipeVarTable or a Table2d.
            List<FTComponent> cmprs = shown_circuit.GetSelectedComponents(2);
            if (cmprs != null && cmprs.Count == 1)
            {
              if ((cmprs[0].ObjType == FTObject.ObjectType.Table && cmprs[0].PipeVarTable != null)
                  || cmprs[0].ObjType == FTObject.ObjectType.Table2d)
                select_component = true;
            }
          }
        }
        catch
        { }

        // Any other selection, including none, falls back to the general component menu.
        if (select_lines)
          this.ContextMenuStrip = contextMenuStripLine;
        else if (select_connectors)
          this.ContextMenuStrip = contextMenuStripConnector;
        else if (select_component)
          this.ContextMenuStrip = contextMenuStripPopup;
        else
          this.ContextMenuStrip = contextMenuComponent;

        // Popup mode ends this press; no selection or drag state is recorded for a right click.
        edit_mode = EditMode.Popup;
        return;
      }

      // These modes already own the mouse, so a new press does not start a selection or reset
      // them.
      if (edit_mode == EditMode.InsertPart) return;
      if (edit_mode == EditMode.MoveComponent) return;

      // Marked before the mode checks below; the branches that pick an unselected component, a
      // text box or a frame reset it to false.
      down_selection_made = true;
      mouse_moved = false;

      shown_circuit.SetRightButtonDown(false);

      // Text, line, line-vertex and point editing keep their own state, so the press leaves it
      // untouched after the right-button flag is reset.
      if (edit_mode == EditMode.EditText) return;

      if (edit_mode == EditMode.EditLine || edit_mode == EditMode.EditLineVertex) return;

      if (edit_mode == EditMode.EditPoint) return;

      try
      {
        // dx and dy are panel pixels relative to view_origin. Dividing by zoom turns them into
        // drawing units, for example e.X 250, view_origin.X 50 and zoom 2 give dx 200 and a
        // drawing X of 100.
        int dx, dy;
        dx = e.X - view_origin.X;
        dy = e.Y - view_origin.Y;

        // last_open_rec holds the press point in drawing units, truncated to int, with zero size,
        // as the anchor for a later selection rectangle.
        last_open_rec.X = (int)(dx / zoom);
        last_open_rec.Y = (int)(dy / zoom);

        last_open_rec.Height = last_open_rec.Width = 0;

        // Goto/link editing only needs the anchor point recorded above.
        if (edit_mode == EditMode.EditGotoOrLink)
          return;

        // The middle button starts view scrolling from any mode that reached this point.
        if (e.Button == System.Windows.Forms.MouseButtons.Middle)
        {
          edit_mode = EditMode.ScrollView;
          // The scroll start is stored in drawing units. The anchor here is e.X / zoom without
          // subtracting view_origin, unlike the anchor set above.
          view_scroll_offset_start.X = view_scroll_offset.X / zoom;
          view_scroll_offset_start.Y = view_scroll_offset.Y / zoom;
          last_open_rec.X = (int)(e.X / zoom);
          last_open_rec.Y = (int)(e.Y / zoom);

          midbutton_timer(PicturePanel);

          return;
        }

        // Insert-line drawing needs a starting connector. It reuses one under the cursor, creates
        // one on a line under the cursor, or inserts a new component and takes its first
        // connector.
        if (edit_mode == EditMode.DrawInsertLine)
        {
          if (draw_mode == DrawStep.None)
          {
            // A draw_rec of exactly (0,0) counts as unset, so only then is the press point stored;
            // a preset start point is kept.
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;

            // Symbol names and connections are refreshed before hit-testing so GetConnectorAt sees
            // the current topology.
            shown_circuit.RefreshSymbolNames();
            shown_circuit.RefreshConnections();

            FTConnector con = GetConnectorAt(dx / zoom, dy / zoom, true, true, draw_object_kind);
            if (con == null)
            {
              int tmp;
              // tmp receives the index that InsertConnector uses to place the new connector on the
              // line.
              FTLine line = GetLineAt(dx / zoom, dy / zoom, out tmp, false, null, draw_object_kind);

              if (line != null)
              {
                double dxx = 0, dyy = 0;
                ContactPoint[] contreal, contvirtual;

                // Unless Control is held (alone or with other keys, since this is a bit test),
                // chnageInputConnect computes an offset dxx, dyy for the insert point from the
                // overlap settings. With Control held the offset stays zero.
                if ((ModifierKeys & Keys.Control) != Keys.Control)
                {
                  shown_circuit.chnageInputConnect((double)dx, (double)dy, zoom,
                    ref dxx, ref dyy, out contreal, out contvirtual,
                    ParentWnd.Settings.AllowPortOverlap(shown_circuit.circuit_type), ParentWnd.Settings.AllowLineOverlap(),
                    out overlapped_component,
                    ParentWnd.Settings.PortOverlapTolerance,
                    ReferenceLogicalDesignation, (List<PointD>)null);
                }

                // The offset is added to the press point in drawing units; for example a press at
                // drawing X 100 with offset 2.5 inserts at 102.5.
                dxx += dx / zoom;
                dyy += dy / zoom;

                FTComponent new_comp = line.InsertConnector(
                  shown_circuit,
                  tmp, dxx, dyy, ParentWnd.Settings.AutoConnectorWidth, ParentWnd.Settings.AutoConnectorHeight,
                  ParentWnd.Settings.GenericPortSymbol, ParentWnd.Settings.LineSnapStep, true);
                if (new_comp != null)
                {
                  SetComponentEntryPoint(new_comp);
                }

                // The connector is looked up again at the adjusted point, using the line
                // connector's object kind.
                con = GetConnectorAt(dxx, dyy, true, true, line.connector.object_kind);
              }

              // No connector and no line under the cursor: a fresh component of draw_object_kind
              // is inserted at draw_rec and linked to the reference component.
              if (con == null)
              {
                FTComponent inserted_comp = shown_circuit.InsertComponent(draw_object_kind, draw_rec, ParentWnd.SelectedSymbol,
                  true, shown_circuit.FindComponent(ReferenceLogicalDesignation));
                if (inserted_comp != null)
                {
                  SetComponentEntryPoint(inserted_comp);
                }
                // When the drawing does not use its default layer, the new component goes on the
                // active layer.
                if (!shown_circuit.DrawingLayers.UseDefaultLayer)
                  inserted_comp.GraphProps.layer = shown_circuit.DrawingLayers.ActiveLayer;
                con = inserted_comp.GetFirstConnector();
              }
            }
            else
            {
              // Starting on an existing connector snaps the line's start point to that connector's
              // center.
              draw_rec = con.Center;
            }
            if (con != null)
            {
              // The start connector becomes both selected and moving, after
              // change_buffered_selection so the earlier selection is handled first.
              selected_connector = con;
              moving_connector = con;
              change_buffered_selection();
              con.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
              if (moving_connector.is_unconnected)
              {
                // For an unconnected connector the event start position is set one drawing unit
                // up-left of its origin.
                SetEventPosition(ref event_start_mouseposition, con.Origin.X - 1d, con.Origin.Y - 1d,
                  moving_connector.component.ParentCircuit);
              }
            }
          }
          else if (draw_mode == DrawStep.Point1)
          {
            // A second press while at Point1 only advances the step; the point itself is not
            // recorded here.
            draw_mode = DrawStep.Point2;
          }
          return;
        }

        // All later branches start with no picked connector, image or link, so stale picks from an
        // earlier press cannot leak into this one.
        control_moved_con = null;
        selected_connector = moving_connector = null;
        down_image = null;
        selected_link = null;

        // Each drawing tool below is a small click-driven state machine: the first press records
        // draw_rec and moves to Point1, and later presses advance draw_mode. The shapes themselves
        // are not built in this handler.
        if (edit_mode == EditMode.DrawLine)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          else if (draw_mode == DrawStep.Point1)
          {
            draw_mode = DrawStep.Point2;
          }
          return;
        }
        if (edit_mode == EditMode.DrawArc)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          else if (draw_mode == DrawStep.Point1)
          {
            draw_mode = DrawStep.Point2;
          }
          return;
        }

        // Polylines collect points in drawing_polyline_points, starting with draw_rec; every
        // Point1 press appends draw_point2.
        if (edit_mode == EditMode.DrawPolyLine)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            drawing_polyline_points = new List<PointD>();
            drawing_polyline_points.Add(draw_rec);
            draw_mode = DrawStep.Point1;
          }
          else if (draw_mode == DrawStep.Point1)
          {
            if (draw_point2.X == 0 && draw_point2.Y == 0)
            {
              draw_point2 = new PointD(dx / zoom, dy / zoom);
            }
            // A press that repeats the last stored point, once at least two points exist, ends the
            // polyline by moving to Point2 instead of adding a duplicate. For example, after
            // points A, B, a second press on B finishes the line.
            if (drawing_polyline_points.Count < 2 || !FTCompare.AreEqual(draw_point2, drawing_polyline_points[drawing_polyline_points.Count - 1]))
              drawing_polyline_points.Add(draw_point2);
            else
              draw_mode = DrawStep.Point2;
          }

          return;
        }
        if (edit_mode == EditMode.DrawRectangle)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          else if (draw_mode == DrawStep.Point1)
          {
            draw_mode = DrawStep.Point2;
          }
          return;
        }
        if (edit_mode == EditMode.DrawCircle)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          else if (draw_mode == DrawStep.Point1)
          {
            draw_mode = DrawStep.Point2;
          }
          return;
        }
        // Ellipses take three presses: the start, a second point stored in draw_point2 if unset,
        // and a third press that only moves to Point3.
        if (edit_mode == EditMode.DrawEllipse)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          else if (draw_mode == DrawStep.Point1)
          {
            if (draw_point2.X == 0 && draw_point2.Y == 0)
            {
              draw_point2 = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point2;
          }
          else if (draw_mode == DrawStep.Point2)
          {
            draw_mode = DrawStep.Point3;
          }
          return;
        }
        if (edit_mode == EditMode.DrawText)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawRefIndicator)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawLeftPap)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawLeftPapSimple)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawRightPap)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawRightPapSimple)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawUpPapSimple)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawUpPap)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawDownPap)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawDownPapSimple)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }
        if (edit_mode == EditMode.DrawImage)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          return;
        }

        // These two-point tools share one machine: up to three stored points, with DrawLine2P
        // alone taking a fourth (draw_point4, step Point4). Presses after the last step change
        // nothing.
        if (edit_mode == EditMode.DrawArrow2P || edit_mode == EditMode.DrawDoubleArrow2P ||
          edit_mode == EditMode.DrawDoubleLine || edit_mode == EditMode.DrawLine2P || edit_mode == EditMode.DrawCross)
        {
          if (draw_mode == DrawStep.None)
          {
            if (draw_rec.X == 0 && draw_rec.Y == 0)
            {
              draw_rec = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point1;
          }
          else if (draw_mode == DrawStep.Point1)
          {
            if (draw_point2.X == 0 && draw_point2.Y == 0)
            {
              draw_point2 = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point2;
          }
          else if (draw_mode == DrawStep.Point2)
          {
            if (draw_point3.X == 0 && draw_point3.Y == 0)
            {
              draw_point3 = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point3;
          }
          else if (edit_mode == EditMode.DrawLine2P && draw_mode == DrawStep.Point3)
          {
            if (draw_point4.X == 0 && draw_point4.Y == 0)
            {
              draw_point4 = new PointD(dx / zoom, dy / zoom);
            }
            draw_mode = DrawStep.Point4;
          }
          return;
        }

        // Find mode consumes the press once the anchor has been recorded.
        if (CheckIfFindMode())
          return;

        // From here the press may select or move items, so the circuit is flagged as changed up
        // front.
        shown_circuit.SetChangedFlag();

        // ScrollOrSelect is the default result. It stays in place if nothing below picks a more
        // specific mode, for example a shape handle hit while neither resize nor rotate mode is
        // on.
        edit_mode = EditMode.ScrollOrSelect;
        bool control_got_connector = false;

        shown_circuit.RefreshConnections();
        shown_circuit.RefreshSymbolNames();

        // Connectors of any object kind are hit-tested first, because they sit on top of lines and
        // components.
        FTConnector control_picked_con = GetConnectorAt(dx / zoom, dy / zoom, true, true, FTObject.ObjectKind.NA);
        // A connector of a top-level ControlBase component (no GroupParent) is not treated as a
        // connector pick. The press falls through to line and component picking, and the flag
        // later enables SymbolRef mode.
        if (control_picked_con != null && control_picked_con.component != null &&
          control_picked_con.component.ObjType == FTObject.ObjectType.ControlBase && control_picked_con.component.GroupParent == null)
          control_got_connector = true;

        if (!control_got_connector &&
          control_picked_con != null)
        {
          selected_connector = control_picked_con;
          // Access is checked against the user's level, groups and the active layer; without
          // access the connector is still stored as selected_connector but its state is not
          // changed.
          if (FTCircuit.IsAttributeAccessible(control_picked_con, ParentWnd.AccessLevel, ParentWnd.AccessGroups, shown_circuit.DrawingLayers.ActiveLayer))
          {
            if (control_picked_con.parent_power != null)
              control_picked_con.parent_power.GraphProps.SetFlag(FTComponent.ComponentGraphics.GraphFlags.Flagged);

            if (control_picked_con.mixed_connector != null)
              ParentWnd.ConnectorBrowser.SelectConnector(control_picked_con.ID);

            // Only an exact Control press counts here (Control plus Shift does not), unlike the
            // bit test used during insert-line drawing.
            if (!(ModifierKeys == (Keys.Control)))
            {
              // Movable connectors start a connector drag; fixed ones are only selected.
              if (control_picked_con.is_movable)
              {
                edit_mode = EditMode.MoveConnector;
                selected_connector = control_picked_con;
                moving_connector = control_picked_con;
                change_buffered_selection();
                control_picked_con.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
                // The event start is set only for a connector that is both flagged unconnected and
                // not found connected among the circuit's components.
                if (moving_connector.is_unconnected && !moving_connector.IsConnected(shown_circuit.Components))
                {
                  SetEventPosition(ref event_start_mouseposition, control_picked_con.Origin.X - 1d,
                    control_picked_con.Origin.Y - 1d, moving_connector.component.ParentCircuit);
                }
              }
              else
              {
                change_buffered_selection();
                control_picked_con.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
              }
            }
            else
            {
              // Control-click toggles the connector between Selected and Normal without starting a
              // drag.
              selected_connector = control_picked_con;
              moving_connector = null;
              if (control_picked_con.GraphProps.state == FTConnector.ConnectorGraphics.State.Selected)
                control_picked_con.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
              else
                control_picked_con.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
              edit_mode = EditMode.NormalMode;
            }
          }
        }
        else
        {
          // No plain connector was hit (or a control connector was): lines are tried next, and
          // picked_line_result records which part of the line was hit.
          FTLine control_picked_line = GetLineAt(dx / zoom, dy / zoom, out picked_line_result,
            false, null, FTObject.ObjectKind.NA);
          try
          {
            // Clicking an unselected line without Control may hit a component sitting at a line
            // edge. In that case the pick is redirected to that component and the line pick is
            // dropped.
            if (control_picked_line != null &&
                  control_picked_line.GraphProps.state !=
                  FTLine.LineGraphics.State.Selected)
            {
              Dictionary<FTComponent, bool> tmp_cols = new Dictionary<FTComponent, bool>();
              FTComponent col = null;

              if (!(ModifierKeys == (Keys.Control)) && !control_got_connector)
              {
                // GetComponentAtEdge fills tmp_cols; only entries mapped to true are selected,
                // after the earlier selection is handled.
                if ((col = control_picked_line.GetComponentAtEdge(picked_line_result, tmp_cols)) != null &&
                  FTCircuit.IsAttributeAccessible(control_picked_line, ParentWnd.AccessLevel, ParentWnd.AccessGroups, shown_circuit.DrawingLayers.ActiveLayer))
                {
                  change_buffered_selection();
                  foreach (FTComponent col2 in tmp_cols.Keys)
                  {
                    if (tmp_cols[col2])
                      col2.SetState(FTComponent.ComponentGraphics.ComponentState.Selected, FTCircuit.Scope.All, false, 0, false);
                  }

                  // dx and dy are replaced with the component center times zoom, so the dx / zoom
                  // used by the component search below lands on that center.
                  dx = (int)(col.GraphProps.center.X * zoom);
                  dy = (int)(col.GraphProps.center.Y * zoom);

                  // The redirected component's first connector becomes the picked connector, and
                  // the line and hit result are kept in the auto-move fields.
                  control_picked_con = col.GraphProps.Layers[0].Connectors[0];
                  auto_move_sel_line = control_picked_line;
                  auto_move_sel_result = picked_line_result;
                  control_picked_line = null;
                }
              }
            }
          }
          catch
          {
            // Any exception during the redirect leaves control_got_connector false, so the line
            // branch below still runs.
            control_got_connector = false;
          }

          if (!control_got_connector && control_picked_line != null)
          {
            // Without access the line is still linked and its selection can change, but no line
            // drag starts.
            if (FTCircuit.IsAttributeAccessible(control_picked_line, ParentWnd.AccessLevel, ParentWnd.AccessGroups, shown_circuit.DrawingLayers.ActiveLayer))
            {
              edit_mode = EditMode.MoveLine;
            }

            selected_link = control_picked_line;

            if (control_picked_line.GraphProps.state != FTLine.LineGraphics.State.Selected &&
              !(ModifierKeys == (Keys.Control)))
            {
              change_buffered_selection();
            }

            // make_selected is false only for a Control-click on a line that is not Normal, so
            // Control-click deselects and every other click selects.
            bool make_selected = (control_picked_line.GraphProps.state !=
              FTLine.LineGraphics.State.Normal && (ModifierKeys == (Keys.Control))) ? false : true;

            // Deselecting needs no access check; selecting does.
            if (!make_selected || FTCircuit.IsAttributeAccessible(control_picked_line, ParentWnd.AccessLevel, ParentWnd.AccessGroups, shown_circuit.DrawingLayers.ActiveLayer))
            {
              control_picked_line.GraphProps.state = (make_selected) ? FTLine.LineGraphics.State.Selected :
                FTLine.LineGraphics.State.Normal;
              control_picked_line.SetState(control_picked_line.GraphProps.state);

              control_picked_line.GraphProps.edge_result = picked_line_result;

              // Both event positions are reset to the origin of the line's parent circuit context
              // at the start of a line drag.
              SetEventPosition(ref event_start_mouseposition, 0, 0,
                control_picked_line.connector.component.ParentCircuit);
              SetEventPosition(ref event_end_mouseposition, 0, 0,
                control_picked_line.connector.component.ParentCircuit);
            }
          }
          else
          {
            // Neither connector nor line: a component is searched under the cursor, and the shape
            // handle and vertex indices hit are reported through the out parameters.
            FTComponent picked_image = FindComponent(
              dx / zoom, dy / zoom,
              zoom,
              out down_image_shape_type,
              out down_symbol_vertex_moving,
              out down_feature_vertex_moving,
              false, false, true, false, (Panel)sender);

            // When the hit component has movable vertices but the user lacks access to it, the
            // search is repeated with its first flag set, and that result replaces the first one.
            if (picked_image != null && picked_image.any_vertex_movable &&
                      !FTCircuit.IsAttributeAccessible(picked_image, ParentWnd.AccessLevel, ParentWnd.AccessGroups, shown_circuit.DrawingLayers.ActiveLayer))
            {
              picked_image = FindComponent(
              dx / zoom, dy / zoom,
              zoom,
              out down_image_shape_type,
              out down_symbol_vertex_moving,
              out down_feature_vertex_moving,
              true, false, true, false, (Panel)sender);
            }

            // Clicking empty space or an unselected component without Control handles the earlier
            // selection and leaves highlight mode, clearing highlights and redrawing all views.
            if (picked_image == null || picked_image.GraphProps.state !=
              FTComponent.ComponentGraphics.ComponentState.Selected)
            {
              if (!(ModifierKeys == (Keys.Control)))
              {
                change_buffered_selection();

                if (ParentWnd.HighlightMode)
                {
                  ParentWnd.SetHighlightMode(false);
                  if (shown_circuit != null)
                  {
                    shown_circuit.ClearHighlights();
                    InvalidateAllViews(true);
                  }
                }
              }
            }

            if (picked_image != null)
            {
              // A cable keeps only the first segment of its first layer, and its bounds are
              // recomputed. Failures are ignored.
              if (picked_image.ObjType == FTObject.ObjectType.Cable)
              {
                try
                {
                  FTComponent.ComponentGraphics.Layer.Segment comp_img = picked_image.GraphProps.Layers[0].Segments[0];
                  picked_image.GraphProps.Layers[0].SetSegments(new FTComponent.ComponentGraphics.Layer.Segment[] { comp_img });
                  picked_image.RecalculateBounds();
                }
                catch
                {
                }
              }
              // A hit on a shape handle or a vertex starts a geometric edit instead of a plain
              // move.
              if (down_image_shape_type != FTComponent.ShapeType.shape_none ||
                down_symbol_vertex_moving >= 0 || down_feature_vertex_moving >= 0)
              {
                change_buffered_selection();
                down_image = picked_image;

                // Static components are not marked Selected, although they still become
                // down_image.
                if ((picked_image.GraphProps.options & FTComponent.ComponentGraphics.Options.Static) == 0)
                {
                  picked_image.GraphProps.state = FTComponent.ComponentGraphics.ComponentState.Selected;
                }

                RectangleD box = picked_image.GraphProps.GetBounds();
                double angle = picked_image.GraphProps.rotation;
                double dx_tmp = dx / zoom;
                double dy_tmp = dy / zoom;

                // The press point is turned into the component's unrotated frame by rotating it by
                // -angle around the bounding-box center.
                double cx = box.X + box.Width / 2;	// center
                double cy = box.Y + box.Height / 2;

                if (!FTCompare.AreEqual(angle, 0f))
                {
                  double x_tmp = FTObject.RotateCoordinate(1, -angle, dx_tmp - cx, dy_tmp - cy) + cx;
                  double y_tmp = FTObject.RotateCoordinate(0, -angle, dx_tmp - cx, dy_tmp - cy) + cy;
                  dx_tmp = x_tmp;
                  dy_tmp = y_tmp;
                }
                // The side flags say which half of the box was hit; for example a box with X 0 and
                // Width 10 has cx 5, so a press at X 8 gives +1.
                down_other_x_side = (dx_tmp > cx) ? 1 : -1;
                down_other_y_side = (dy_tmp > cy) ? 1 : -1;

                // A negative scale mirrors the component, so the side flips; in the example above
                // scale_x -1 makes the side -1.
                if (picked_image.GraphProps.scale_x < 0)
                {
                  down_other_x_side = -down_other_x_side;
                }

                if (picked_image.GraphProps.scale_y < 0)
                {
                  down_other_y_side = -down_other_y_side;
                }

                // In insert-node mode a pipeline vertex hit edits bendpoints. A symbol vertex is
                // moved, or copied with Control; a feature vertex first gets a new vertex inserted
                // at its index.
                if (ParentWnd.InsertNode && picked_image.ObjType == FTObject.ObjectType.Pipeline &&
                  (down_symbol_vertex_moving >= 0 || down_feature_vertex_moving >= 0))
                {
                  if (down_symbol_vertex_moving >= 0)
                  {
                    if (ModifierKeys == Keys.Control)
                      edit_mode = EditMode.Copybendpoints;
                    else
                      edit_mode = EditMode.MoveBendpoints;

                    // The undo state is saved before connections are refreshed and geometry
                    // changes, so undo restores the shape from before the drag.
                    shown_circuit.SaveUndoState();
                    shown_circuit.RefreshConnections(true);
                  }
                  else
                  {
                    edit_mode = EditMode.MoveBendpoints;

                    shown_circuit.SaveUndoState();
                    shown_circuit.RefreshConnections(true);

                    // The new vertex is placed at the press point relative to the box center, in
                    // the unrotated frame computed above.
                    picked_image.GraphProps.Layers[0].InsertVertex(
                      down_feature_vertex_moving, new PointD(dx_tmp - cx, dy_tmp - cy)
                    );

                    // The vertex index used for the drag becomes the feature index plus one.
                    down_symbol_vertex_moving = down_feature_vertex_moving + 1;
                  }
                }
                else if (ParentWnd.ResizeMode)
                {
                  // Resize mode moves individual vertices when the component has editable ones;
                  // otherwise the whole component is resized.
                  if (picked_image.has_editable_vertices)
                  {
                    edit_mode = EditMode.MoveVertex;
                    shown_circuit.SaveUndoState();
                    shown_circuit.RefreshConnections(true);
                  }
                  else
                  {
                    edit_mode = EditMode.ResizeComponent;
                  }
                }
                else if (ParentWnd.RotateMode)
                {
                  edit_mode = EditMode.RotateSymbol;
                }
              }
              else if ((picked_image.GraphProps.options &
                FTComponent.ComponentGraphics.Options.Static) != 0)
              {
                edit_mode = EditMode.NormalMode;
                down_image = picked_image;
              }
              else
              {
                FTComponent.ComponentGraphics.ComponentState state_flags_tmp =
                  picked_image.GraphProps.state;

                // Control-click on a component that is not Normal deselects it; every other click
                // selects it.
                FTComponent.ComponentGraphics.ComponentState new_state = (picked_image.GraphProps.state !=
                  FTComponent.ComponentGraphics.ComponentState.Normal && (ModifierKeys == (Keys.Control))) ?
                  FTComponent.ComponentGraphics.ComponentState.Normal : FTComponent.ComponentGraphics.ComponentState.Selected;
                // Selecting requires access, while deselecting is always applied.
                // SetStateWithAccess then applies the state with the same access data.
                if (new_state != FTComponent.ComponentGraphics.ComponentState.Selected ||
                            FTCircuit.IsAttributeAccessible(picked_image, ParentWnd.AccessLevel, ParentWnd.AccessGroups, shown_circuit.DrawingLayers.ActiveLayer))
                {
                  picked_image.GraphProps.state = new_state;

                  picked_image.SetStateWithAccess(picked_image.GraphProps.state,
                    ParentWnd.AccessLevel, ParentWnd.AccessGroups, shown_circuit.DrawingLayers.ActiveLayer,
                    true);
                }

                // The time is recorded only when the click actually changed the state.
                if (state_flags_tmp != picked_image.GraphProps.state)
                {
                  time_of_last_component_selection_change = System.DateTime.Now;
                }

                // A component linked to a connector flags that connector. It also flags the
                // connector's owning component when the connector is hidden or its mixed connector
                // is switching_to_pt.
                if (picked_image.linked_object != null &&
                   (picked_image.linked_object is FTConnector))
                {
                  FTConnector conn = picked_image.linked_object as FTConnector;
                  conn.GraphProps.SetFlag(FTConnector.ConnectorGraphics.GraphFlags.Flagged);
                  if (!conn.GraphProps.visible)
                  {
                    conn.component.GraphProps.SetFlag(FTComponent.ComponentGraphics.GraphFlags.Flagged);
                  }
                  else if (conn.mixed_connector != null && conn.mixed_connector.switching_to_pt)
                  {
                    conn.component.GraphProps.SetFlag(FTComponent.ComponentGraphics.GraphFlags.Flagged);
                  }
                }

                // A component that ends Selected starts a move.
                if (picked_image.GraphProps.state == FTComponent.ComponentGraphics.ComponentState.Selected)
                {
                  edit_mode = EditMode.MoveComponent;
                  down_image = picked_image;

                  // For a control-connector press with exactly one selected symbol, the mode
                  // becomes SymbolRef and that symbol's first connector is recorded. The event
                  // start is placed one unit up-left of the picked connector either way.
                  if (control_got_connector)
                  {
                    List<FTComponent> coms = shown_circuit.GetSelectedSymbols();
                    if (coms.Count == 1)
                    {
                      edit_mode = EditMode.SymbolRef;
                      control_moved_con = coms[0].GetFirstConnector();
                    }
                    SetEventPosition(ref event_start_mouseposition, control_picked_con.Origin.X - 1d,
                      control_picked_con.Origin.Y - 1d, picked_image.ParentCircuit);
                  }
                }
                else
                {
                  // A component that ends unselected is still kept as down_image, but no selection
                  // drag follows.
                  down_selection_made = false;
                  edit_mode = EditMode.NormalMode;
                  down_image = picked_image;
                }
              }
            }
            else
            {
              // With nothing else under the cursor, a text box component opens a properties dialog
              // instead of selecting anything.
              FTComponent text_comp = FindTextBoxComponent(dx / zoom, dy / zoom);
              if (text_comp != null && text_comp.GraphProps.text_box != null)
              {
                down_selection_made = false;
                edit_mode = EditMode.NormalMode;
                try
                {
                  // Only text boxes with at least one field key open a dialog, and only the first
                  // key decides which.
                  if (text_comp.GraphProps.text_box != null && text_comp.GraphProps.text_box.field_keys != null
                    && text_comp.GraphProps.text_box.field_keys.Length != 0)
                  {
                    CircuitPropsDialog.Tab tab = CircuitPropsDialog.Tab.TabGeneral;
                    string field_key = text_comp.GraphProps.text_box.field_keys[0];
                    // With the detailed-designation feature on, designation fields open the
                    // designation-format tab; all other keys use the general tab.
                    if (SharedResources.IsFeatureEnabled(SharedResources.Feature.DetailedDesignation) && !string.IsNullOrEmpty(field_key))
                    {
                      if (field_key == FTConst.FieldDesignation || field_key == FTConst.FieldDesignationFunction
                        || field_key == FTConst.FieldDesignationLocation)
                        tab = CircuitPropsDialog.Tab.TabDesignationFormat;
                    }
                    FTProject project = ParentWnd.GetProject(shown_circuit);
                    // Project name and number fields open the project properties instead of the
                    // circuit properties.
                    if (project != null && !string.IsNullOrEmpty(field_key)
                      && (field_key == FTConst.FieldProjectName || field_key == FTConst.FieldProjectNumber))
                    {
                      ParentWnd.OpenProjectProps(project, project.root_node, (string)null, CircuitPropsDialog.Tab.TabGeneral, (Form)this);
                    }
                    else
                    {
                      ParentWnd.OpenCircuitProps(shown_circuit, tab, field_key, (Form)this);
                    }
                  }
                }
                catch
                {
                }
                // Highlights are cleared and the handler returns, so the final redraw below is
                // skipped for text boxes.
                shown_circuit.ClearHighlights();
                return;
              }

              if (text_comp == null)
              {
                // An unlocked drawing frame under the cursor opens frame editing; a locked frame
                // falls through to the final redraw.
                FTComponent frame_comp = FindDrawingFrameAt(dx / zoom, dy / zoom);
                if (frame_comp != null && !frame_comp.is_locked)
                {
                  down_selection_made = false;
                  edit_mode = EditMode.NormalMode;
                  // Mouse-up handling is disabled because this press runs a modal dialog instead
                  // of a drag.
                  ParentWnd.MouseUpEnabled = false;
                  string frame_file = shown_circuit.FrameInfo.file_name ?? "";
                  // An inherited frame takes its file name from the circuit's tree node in the
                  // project, when the project and node are found.
                  if (shown_circuit.FrameInfo.inherited)
                  {
                    FTProject project = ParentWnd.GetProject(shown_circuit);
                    if (project != null)
                    {
                      FTTreeNode node = FTTreeNode.GetTreeNode(project.FindCircuitNode(shown_circuit));
                      if (node != null)
                        frame_file = node.FrameInfo.file_name ?? "";
                    }
                  }

                  // The frame is edited here unless it is inherited and its file name contains a
                  // '|'. That case opens the circuit's drawing-frame tab instead.
                  if (!shown_circuit.FrameInfo.inherited || !frame_file.Contains("|"))
                  {
                    try
                    {
                      // With the frame-editor feature on and a frame name set, a clone of the
                      // circuit is written to a temp file as frame-only XML and loaded into the
                      // editor. Otherwise the frame component's own properties dialog opens.
                      if (SharedResources.IsFeatureEnabled(SharedResources.Feature.DrawingFrameEditor)
                        && !string.IsNullOrEmpty(shown_circuit.FrameInfo.frame_name))
                      {
                        XMLInOut xml_io = new XMLInOut(shown_circuit.SymbolLibrary);
                        string temp_file = SharedResources.GetTempFileName();
                        if (temp_file != null)
                        {
                          FTCircuit frame_circuit = new FTCircuit(shown_circuit.SymbolLibrary, shown_circuit.Clone(true, true, true));
                          frame_circuit.FrameInfo.frame_name = shown_circuit.FrameInfo.frame_name;
                          xml_io.DrawingFrameOnly = true;
                          xml_io.Write(temp_file, frame_circuit, (string)null, true, false);
                          ValdeVan.FluidTools.DrawingFrame.Controls.DrawingFrameEditor frmDrawingFrameEditor =
                            DrawingFrameEditorProvider.Create(ParentWnd.Settings, null, false);
                          if (frmDrawingFrameEditor.LoadDrawingFrame(temp_file, true))
                          {
                            frmDrawingFrameEditor.SelectTitleBlockCustomizingPage();
                            // Only an OK result reads the edited file back and replaces the
                            // circuit's frame components, marking the frame and circuit as
                            // modified.
                            if (frmDrawingFrameEditor.ShowDialog((IWin32Window)this) == DialogResult.OK)
                            {
                              FTCircuit edited = xml_io.Read(temp_file, (string)null);
                              if (edited != null)
                              {
                                shown_circuit.SetDrawingFrameComponents(edited.Components, edited.FrameInfo.frame_name);
                                shown_circuit.drawing_frame_modified = true;
                                shown_circuit.SetChangedFlag();
                              }
                            }
                          }
                          // The temp file is deleted whether or not the dialog was accepted;
                          // delete errors are ignored.
                          try
                          {
                            File.Delete(temp_file);
                          }
                          catch
                          {
                          }
                        }
                      }
                      else
                      {
                        OpenCompPropsDlg(frame_comp);
                      }
                    }
                    catch
                    {
                    }
                    shown_circuit.ClearHighlights();
                    return;
                  }
                  ParentWnd.OpenCircuitProps(shown_circuit, CircuitPropsDialog.Tab.TabDrawingFrame);
                  return;
                }
              }
            }
          }
        }

        // Every selection path that did not return earlier ends with a full redraw; any exception
        // in the main body skips it silently.
        InvalidateAllViews(true);
      }
      catch
      {
      }
    }
  }
}
