namespace FluidTools
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Resources;
  using System.Windows.Forms;
  using ValdeVan.FluidTools.Table.Base;
  using GalriVia;
  using System.Diagnostics;
  using System.Drawing.Imaging;
  using System.Threading;
  using System.Drawing.Drawing2D;
  using VeldeVio;
  using System.Linq;
  using ComponentGraphics = GalriVia.FTComponent.ComponentGraphics;
  using Options = GalriVia.Options;

  public partial class DrawingView : Form
  {
    private void DrawPanel_Paint(System.Object sender, PaintEventArgs e)
    {
      try
      {
        if (paintSuspended || circuit == null)
          return;
        if (!this.Visible || e.ClipRectangle.Width < 2 || e.ClipRectangle.Height < 2)
          return;
        HashSet<Point> drawn_connectors = new HashSet<Point>();
        // While either of these is set, the panel paints nothing at all.
        if (SharedResources.pdf_doc != null || SharedResources.SVG != null)
          return;
        double colorFactor2 = circuit.basic_unit;
        if (SharedResources._f339d_ && SharedResources.dpi_scale < 1.5)
          e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        Rectangle r = e.ClipRectangle;
        var tmp_panel = DrawPanel;
        BufferedGraphics buffer = null;
        try
        {
          bool blackBackground = FTCompare.AreColorsSame(DrawPanel.BackColor, Color.Black);
          bool strictConnectorTypes = ParentWnd._f1aa9_._fed2_;
          BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
          // One pixel larger than the panel, so an allocation of the full client rectangle fits
          // within the context's maximum buffer size.
          currentContext.MaximumBuffer = new Size(tmp_panel.Size.Width + 1, tmp_panel.Size.Height + 1);
          buffer = currentContext.Allocate(e.Graphics, tmp_panel.ClientRectangle);
          // Limits all buffer drawing to the invalidated area; the clip-intersection tests below
          // use the same rectangle.
          buffer.Graphics.SetClip(r);
          if ((circuit._f26b1_.pageFormat & _f34b1_.WBT_DARK_BACKGROUND) == _f34b1_.WBT_DARK_BACKGROUND)
            buffer.Graphics.Clear(Color.FromArgb(89, 89, 89));
          else
            buffer.Graphics.Clear(Color.FromKnownColor(KnownColor.Window));
          FTProject project = ParentWnd._f1456_(circuit);
          var connectorMode = circuit._f2efd_(project);
          Dictionary<Int32, List<Point>> debugPoints1 = null, debugPoints2 = null, debugPoints3 = null, debugPoints4 = null;
          // A one-element array rather than a bool, so the worker thread and the synchronous call
          // can both report completion through the same shared slot.
          bool[] finished = new bool[1];
          Thread debugPoints1Thread = null;
          if (connectorMode != FTCircuit._f2ee5_.Library)
          {
            debugPoints1 = new Dictionary<Int32, List<Point>>();
            debugPoints2 = new Dictionary<Int32, List<Point>>();
            debugPoints3 = new Dictionary<Int32, List<Point>>();
            debugPoints4 = new Dictionary<Int32, List<Point>>();
            if (Options.FTOptions.EnableMultiThreadingRedraw.Value)
            {
              // The worker fills the four dictionaries while this thread draws the background and
              // runs the cursor logic. They must not be read until the wait loop before the
              // z-order pass.
              debugPoints1Thread = new Thread(new ParameterizedThreadStart(ComputeDebugPoints));
              debugPoints1Thread.Start(new object[] { circuit, debugPoints1, debugPoints2, debugPoints3, debugPoints4, finished });
            }
            else
            {
              circuit.FindWireCrossings(debugPointSettings, ref debugPoints1, ref debugPoints2, ref debugPoints3, ref debugPoints4, ref finished[0]);
            }
          }
          Graphics graphics = buffer.Graphics;
          // The shared pens and brushes read below are also used elsewhere, so the whole paint
          // pass holds this lock.
          lock (SharedResources._f3392_)
          {
            try
            {
              Pen pen_indicator_selected = SharedResources.black_pen;
              Pen pen_indicator_selected2 = SharedResources.red_pen;
              Pen pen_digital = SharedResources.dark_gray_pen;
              Pen pen_open_electric = SharedResources.dark_orange_pen;
              SolidBrush brush = SharedResources.black_brush;
              SolidBrush brush_con_selected = SharedResources.red_brush;
              SolidBrush brush_greenyellow = SharedResources.light_green_brush;
              SolidBrush brush_con_error = SharedResources.dark_orange_brush;
              SolidBrush brush_selected = SharedResources._fee1_;
              Pen pen_selected = SharedResources._fee2_;
              SolidBrush brush_flagged = SharedResources._fee3_;
              Pen pen_flagged = SharedResources._fee4_;
              SolidBrush brush_animated = SharedResources._fee5_;
              Pen pen_animated = SharedResources._fee6_;
              Point location = this.scrollOffset;
              double zoom_ = this.zoom;
              Point ptm = DrawPanel.PointToClient(Cursor.Position);
              if (ParentWnd.ActiveMdiChild == this)
                ParentWnd.UpdateToolbarPctZoom(this.zoom);
              // During area selection no connector highlight is used for the cursor choice.
              FTConnector connector = editMode == EditMode.SelectArea ? null : this.highlighted_con;

              if (editMode == DrawingView.EditMode._e2b_)
                SetPanelCursor(this.cursorMagnifier);
              else if (this.selectedBreak != null)
              {
                // Rotations below 50, between 130 and 230, or above 310 count as near-horizontal;
                // the split cursors are swapped for the near-vertical bands. For example, 200
                // degrees keeps VSplit on a vertical edge and 90 degrees gives HSplit.
                if ((double)this.selectedBreak.GraphProps.rotation < 50.0 || (double)this.selectedBreak.GraphProps.rotation > 130.0 && (double)this.selectedBreak.GraphProps.rotation < 230.0 || (double)this.selectedBreak.GraphProps.rotation > 310.0)
                  SetPanelCursor(this.breakEdgeResult == Table2D.PointOnEdgeResult.NearVerticalEdge ? Cursors.VSplit : Cursors.HSplit);
                else
                  SetPanelCursor(this.breakEdgeResult == Table2D.PointOnEdgeResult.NearVerticalEdge ? Cursors.HSplit : Cursors.VSplit);
              }
              else
              {
                bool cursorSet = false;
                if (this.dragInProgress)
                {
                  var targetWindow = ParentWnd.FindDrawingViewAtPoint(Cursor.Position);
                  if (ParentWnd._f1a9e_ != null)
                  {
                    // Another control is only looked up when no window is under the cursor.
                    var targetControl = targetWindow == null ? ParentWnd._f1ad5_(Cursor.Position) : null;
                    if (targetWindow == null && (targetControl == null || targetControl.IsCurrentLibraryReadOnly()))
                      SetPanelCursor(this.cursorForbidden);
                    else
                      SetPanelCursor(this.cursorDrop);
                    // Marks the drag cursor as final, so the mode-based choices below do not
                    // override it.
                    cursorSet = true;
                  }
                }
                if (!cursorSet && this.editMode == DrawingView.EditMode._e14_)
                {
                  // In this mode the target connector, not the hovered one, drives the cursor
                  // branch below.
                  connector = this.highlighted_con_target;
                  if (connector == null)
                  {
                    if (this.highlighted_con_end != null || this.highlighted_line != null)
                    {
                      SetPanelCursor(this.cursorForbidden);
                      cursorSet = true;
                    }
                  }
                }
                if (!cursorSet)
                {
                  if (editMode == DrawingView.EditMode._e11_ && this.customCursor != (Cursor)null)
                    SetPanelCursor(this.customCursor);
                  else if (editMode == DrawingView.EditMode._e1a_ && this.highlighted_comp != null)
                    SetPanelCursor(this.cursorConnect);
                  else if (editMode == DrawingView.EditMode._e1a_ && this.highlighted_line != null || editMode == DrawingView.EditMode._e1b_ && this.highlighted_line != null || (editMode == DrawingView.EditMode._e1c_ && this.highlighted_line != null || editMode == DrawingView.EditMode._e1e_ && this.highlighted_line != null))
                    SetPanelCursor(this.cursorConnect);
                  else if (editMode == DrawingView.EditMode._e1d_ && this.drawStep == DrawingView._fdc1_._e41_)
                  {
                    if (this.highlighted_line != null || this.highlighted_con_end != null)
                      SetPanelCursor(this.cursorConnectAllowed);
                    else
                      SetPanelCursor(this.cursorConnect);
                  }
                  else if (editMode == DrawingView.EditMode._e2c_)
                    SetPanelCursor(this.cursorPick);
                  else if (connector != null)
                  {
                    // A connector already tied to components is never a free target, even if its
                    // connection is empty or generic.
                    bool connectedToComponents = connector._f39b6_(circuit.Components);
                    bool hasSpecialType = connector._f3a9c_ != FTConnector.FittingType.None;
                    bool freeTarget = connector.connection == null || connector.connection.component.ClassType == FTObject.ObjectType.Unknown || connector.connection.component.ClassType == FTObject.ObjectType._e164_;
                    if (connectedToComponents)
                      freeTarget = false;
                    if (hasSpecialType)
                    {
                      if (this.highlighted_con_end != connector)
                        SetPanelCursor(this.cursorForbidden);
                      else
                        SetPanelCursor(this.cursorConnect);
                    }
                    else if (this.highlighted_con_end != null && this.highlighted_con_end != connector && (connector.connection == this.highlighted_con_end || freeTarget && this.highlighted_con_end.connection == null && !this.highlighted_con_end._f39b6_(circuit.Components)))
                    {
                      // A connection is allowed only between two plain connectors that both pass
                      // is_unattached, whose types match when strict typing is on, and where the end is
                      // not already connected elsewhere.
                      if (this.highlighted_con_end._f3a9c_ == FTConnector.FittingType.None && this.highlighted_con_end.is_unattached && connector.is_unattached && (!strictConnectorTypes || connector.ConnectionType == this.highlighted_con_end.ConnectionType) && (this.highlighted_con_end.connection == null || this.highlighted_con_end.connection == connector))
                        SetPanelCursor(this.cursorConnectAllowed);
                      else
                        SetPanelCursor(this.cursorForbidden);
                    }
                    else if (this.highlighted_line != null & freeTarget)
                    {
                      if (connector.line == this.highlighted_line)
                        SetPanelCursor(this.cursorConnector);
                      else if ((!strictConnectorTypes || connector.ConnectionType == this.highlighted_line.connector.ConnectionType) && !this.highlighted_line.IsRotational)
                        SetPanelCursor(this.cursorConnectAllowed);
                      else
                        SetPanelCursor(this.cursorForbidden);
                    }
                    else if ((connector.connection != null && connector.connection.component.ClassType != FTObject.ObjectType.Unknown) | connectedToComponents)
                    {
                      if (this.highlighted_con_end != connector)
                        SetPanelCursor(this.cursorForbidden);
                      else
                        SetPanelCursor(this.cursorConnect);
                    }
                    else if (this.highlighted_con_end != null && this.highlighted_con_end != connector)
                      SetPanelCursor(this.cursorForbidden);
                    else if (this.highlighted_comp != null && this.highlighted_comp._f35d3_)
                    {
                      if (!strictConnectorTypes || connector.ConnectionType == FTObject.SymbolType.Grafcet)
                        SetPanelCursor(this.cursorConnectAllowed);
                      else
                        SetPanelCursor(this.cursorForbidden);
                    }
                    else
                      SetPanelCursor(this.cursorConnector);
                  }
                  else if (this.editMode == DrawingView.EditMode._e13_ && this.resizeComponet != null)
                  {
                    if (this.drawStep == DrawingView._fdc1_._e46_)
                      SetPanelCursor(this.cursorResize);
                    else
                      SetPanelCursor(this.cursorDrop);
                  }
                  else if (this.highlighted_con_end != null)
                  {
                    if (IsLineConnectMode() && !IsConnectorAllowed(this.highlighted_con_end))
                      SetPanelCursor(this.cursorForbidden);
                    else if (IsComponentConnectMode() && this.connector1ID > 0L && this.circuit._ff5e_(this.connector1ID) != null && this.highlighted_con_end.ConnectionType != this.circuit._ff5e_(this.connector1ID).ConnectionType)
                      SetPanelCursor(this.cursorForbidden);
                    else if (IsComponentConnectMode() && !IsConnectorAllowed(this.highlighted_con_end))
                      SetPanelCursor(this.cursorForbidden);
                    else if (IsComponentConnectMode() && this.connectionKind != FTComponent.MeasuringChannelInfo.MeasuringChannel._e14b_ && !FTComponent.MeasuringChannelInfo._f3a2b_(this.connectionKind, this.connector1ID, this.connector2ID, this.connector3ID))
                      SetPanelCursor(this.cursorForbidden);
                    else if ((IsLineConnectMode() || IsComponentConnectMode()) && (this.highlighted_con_end.component != null && this.highlighted_con_end.component.ClassType == FTObject.ObjectType._e164_ && !FTComponent.MeasuringChannelInfo._f3a2a_(this.connectionKind)))
                    {
                      // A positive componentID refers to the component being connected; its kind
                      // then decides whether the generic endpoint is accepted.
                      if (componentID > 0L)
                      {
                        if (FTComponent.MeasuringChannelInfo._f3a2a_(circuit.FindComponent(componentID)._e16f_.MeasuringKind))
                          SetPanelCursor(this.cursorConnect);
                        else
                          SetPanelCursor(this.cursorForbidden);
                      }
                      else
                        SetPanelCursor(this.cursorForbidden);
                    }
                    else
                      SetPanelCursor(this.cursorConnect);
                  }
                  else if (this.highlighted_line != null)
                  {
                    if (IsLineConnectMode() && this.highlighted_line.connector != null)
                    {
                      // Converts the cursor from panel to model coordinates. A cursor at x 300
                      // with a scroll offset of -100 and zoom 2 gives (300 + 100) / 2 = 200.
                      if (FindConnectorAtLine(new PointD((double)(ptm.X - location.X) / zoom_, (double)(ptm.Y - location.Y) / zoom_), this.highlighted_line) != null)
                        SetPanelCursor(this.cursorConnect);
                      else
                        SetPanelCursor(this.cursorForbidden);
                    }
                    else if (IsComponentConnectMode() && this.highlighted_line.connector != null)
                    {
                      if (FindConnectorAtLine(new PointD((double)(ptm.X - location.X) / zoom_, (double)(ptm.Y - location.Y) / zoom_), this.highlighted_line) != null && this.connectionKind != FTComponent.MeasuringChannelInfo.MeasuringChannel._e14b_ && FTComponent.MeasuringChannelInfo._f3a2b_(this.connectionKind, this.connector1ID, this.connector2ID, this.connector3ID))
                        SetPanelCursor(this.cursorConnect);
                      else
                        SetPanelCursor(this.cursorForbidden);
                    }
                    else
                      SetPanelCursor(this.cursorLineEdit);
                  }
                  else if (editMode == DrawingView.EditMode._e12_ || editMode == DrawingView.EditMode._e14_)
                    SetPanelCursor(this.cursorResize);
                  else if (this.highlighted_comp != null || editMode == DrawingView.EditMode._e17_ || editMode == DrawingView.EditMode._e18_ || editMode == DrawingView.EditMode._e27_ || editMode == DrawingView.EditMode._e28_ || editMode == DrawingView.EditMode._e29_)
                  {
                    if (this.highlighted_comp != null && this.IsLineConnectMode())
                      SetPanelCursor(this.cursorForbidden);
                    else if (this.highlighted_comp != null && this.highlighted_comp._f3590_ && (ParentWnd._f1a98_ && this.hoverHandle == _ff46_._e4e_))
                      SetPanelCursor(this.cursorMovePoint);
                    else if (this.hoverPointIndex >= 0 && ParentWnd._f1a9a_)
                    {
                      // Holding Control switches the point cursor from move to remove.
                      if (ModifierKeys == Keys.Control)
                        SetPanelCursor(this.cursorRemovePoint);
                      else
                        SetPanelCursor(this.cursorMovePoint);
                    }
                    else if (this.hoverSegmentIndex >= 0 && ParentWnd._f1a9a_)
                      SetPanelCursor(this.cursorAddPoint);
                    else if (this.highlighted_comp != null && this.highlighted_text_block != null && this.hoverHandle == _ff46_.None)
                    {
                      if (ParentWnd._f1a9b_)
                      {
                        if (!this.text_edit_locked)
                          SetPanelCursor(Cursors.IBeam);
                        else
                          SetPanelCursor(Cursors.Default);
                      }
                      else
                        SetPanelCursor(this.cursorTextEdit);
                    }
                    else
                      SetPanelCursor(this.hoverHandle);
                  }
                  else if (editMode != EditMode.SelectArea && editMode != DrawingView.EditMode._e15_)
                    SetPanelCursor(Cursors.Cross);
                  else
                    SetPanelCursor(Cursors.Default);
                }
              }
              // Hover info is only updated while this window is the one under the cursor.
              if ((object)ParentWnd.FindDrawingViewAtPoint(Cursor.Position) == (object)this)
                UpdateHoverInfo();
              this.UpdateStatusText();
              if (circuit == null)
                return;
              // Publishes the clip origin for the duration of the paint; it is reset to the empty
              // point after the buffer is released.
              SharedResources._f3382_ = r.Location;

              {
                // Only redraw mode 0 paints the diagram contents; selection, resize previews and
                // guides below are drawn in every mode.
                if (this.redrawMode == 0)
                {
                  HashSet<long> oIDs = null;
                  foreach (FTComponent comp in circuit.Components)
                  {
                    if (comp.group_members != null && comp._f3997_)
                    {
                      foreach (FTComponent child in comp._f39a1_)
                      {
                        try
                        {
                          string linkRefs = child.GetAttributeValue("link-refs");
                          if (!string.IsNullOrEmpty(linkRefs))
                          {
                            bool found = false;
                            // Each reference carries a one-character prefix, stripped by
                            // Substring(1) before parsing the ID. Any exception for a child is
                            // swallowed, so that child keeps its previous flag.
                            string[] refs = linkRefs.Split(";".ToCharArray());
                            if (refs != null && refs.Length != 0)
                            {
                              foreach (string reference in refs)
                              {
                                long id;
                                if (long.TryParse(reference.Substring(1), out id))
                                {
                                  // The ID set is built lazily, at most once per paint, from the
                                  // project if one exists, otherwise from the circuit.
                                  if (oIDs == null)
                                    oIDs = project != null ? project.GetAllObjectIds() : circuit.GetAllObjectIds();
                                  if (oIDs.Contains(id))
                                  {
                                    child.GraphProps._f352f_(ComponentGraphics.SpecialState.SelectedTableLine);
                                    found = true;
                                    break;
                                  }
                                }
                              }
                            }
                            // Clears the table-line mark when no reference matched, so a stale
                            // mark from an earlier paint disappears.
                            if (!found)
                              child.GraphProps._f3530_(ComponentGraphics.SpecialState.SelectedTableLine);
                          }
                        }
                        catch
                        {
                        }
                      }
                    }
                  }
                  if (circuit._f2dcc_ == FTCircuit._f2dcb_.Off)
                    GraphicsExporter.DrawGrid(graphics, circuit, this.zoom, ParentWnd._f1aa9_.GridSpacing(colorFactor2), ParentWnd._f1aa9_._f2302_, location, this.pageOrigin, this.pageSize, tmp_panel.ClientRectangle);
                  // Connector rings are drawn only when this option is on, and only outside
                  // simulation or while a connect mode is active.
                  bool flag2 = (circuit._f2dcc_ == FTCircuit._f2dcb_.Off || IsComponentConnectMode() || IsLineConnectMode()) && ParentWnd._f1aa9_._fef3_;
                  DateTime dt = DateTime.Now;
                  int animationPhase = dt.Millisecond;
                  Rectangle contentClip = r;
                  // Converts the clip into unscrolled content coordinates, matching the bounds
                  // computed from origin times zoom.
                  contentClip.Offset(-location.X, -location.Y);
                  object layerCache = null;
                  Dictionary<long, bool> LineInconsistence = new Dictionary<long, bool>();
                  Dictionary<long, bool> ObjectIdIdList = new Dictionary<long, bool>();
                  circuit._f2fe8_(out LineInconsistence, out ObjectIdIdList);
                  int debugPoints1Cnt = 0;
                  // Waits up to 100 rounds of 10 ms, about one second, for the worker thread
                  // started above, then paints anyway. If the thread has not finished by then,
                  // finished[0] stays false and the lines get no drawn_connectors set.
                  while (debugPoints1Thread != null && debugPoints1Thread.ThreadState != System.Threading.ThreadState.Stopped && debugPoints1Cnt++ < 100)
                    Thread.Sleep(10);
                  // Components are painted one z-level at a time, in enum order. Before the
                  // foreground level, the highlights cached so far are flushed, so they lie under
                  // foreground components.
                  foreach (ComponentGraphics.ZLocation zLocation in Enum.GetValues(typeof(ComponentGraphics.ZLocation)))
                  {
                    if (zLocation == ComponentGraphics.ZLocation.Foreground)
                    {
                      if (global_drawing_cache != null)
                        global_drawing_cache.Draw(graphics, 0, 0, default(RectangleD));
                      global_drawing_cache.Clear(true);
                    }
                    // Reused by GetAllConnectors for every component at this z-level.
                    List<FTConnector> connectorBuffer = new List<FTConnector>();
                    foreach (FTComponent comp in circuit.Components)
                    {
                      if (comp.GraphProps.zLocation == zLocation)
                      {
                        try
                        {
                          if (!IsComponentVisible(comp))
                            continue;
                          int layerIndex = comp.is_move_packed ? comp._f399e_().GraphProps.layer : comp.GraphProps.layer;
                          // Layer indices outside 0 to 255 are skipped; so is a layer that exists
                          // but is hidden. A missing layer entry counts as visible.
                          if (layerIndex < 0 || layerIndex > 255 || this.circuit.DrawingLayers.Layers[layerIndex] != null && !this.circuit.DrawingLayers.Layers[layerIndex].visible)
                            continue;
                          if (comp.ClassType == FTObject.ObjectType.Unknown)
                          {
                            // Unknown-type components are drawn only when their first connector is
                            // connected.
                            if (comp.GraphProps.Layers[0].LayerConnectors == null || comp.GraphProps.Layers[0].LayerConnectors[0].connection == null)
                              continue;
                          }
                          Point[] pts = null;
                          double penWidth = -1;
                          Color penColor = Color.Transparent;
                          LineStyle penStyle = LineStyle.STY_NO_VALUE;
                          if (circuit.DrawingLayers.Layers[layerIndex] != null)
                          {
                            penWidth = circuit.DrawingLayers.Layers[layerIndex].lineWidth;
                            penColor = circuit.DrawingLayers.Layers[layerIndex].color;
                            penStyle = circuit.DrawingLayers.Layers[layerIndex]._f986_;
                          }
                          Rectangle bounds = comp.GraphProps.GetRealRectangle(0.0, 0.0, zoom_);
                          // Simulated components, and everything while the simulation runs, get
                          // larger bounds (250 by 50 units scaled by zoom), so effects drawn
                          // outside the nominal extent still repaint.
                          if (comp._f35c4_ || circuit._f2dcc_ != FTCircuit._f2dcb_.Off)
                            bounds.Inflate((int)(250.0 * zoom), (int)(50.0 * zoom));
                          if (comp.is_directional_valve_pneu || comp.is_directional_valve_hyd)
                          {
                            if (comp._f34d1_.TryGetIntParameter("posNoActuated", out int actuatedPos) && actuatedPos > 0)
                              bounds.Inflate((int)(50.0 * zoom), (int)(50.0 * zoom));
                          }
                          bool intersects_bool = contentClip.IntersectsWith(bounds);
                          // A nonzero styleFlags forces drawing even when the bounds miss the clip.
                          if (intersects_bool || comp.GraphProps.styleFlags != 0)
                          {
                            // Snapping to panel edges only applies when painting a panel other
                            // than DrawPanel. Panel pixels are divided by the DPI factor when it
                            // exceeds 1.05.
                            if ((object)tmp_panel != (object)DrawPanel)
                            {
                              var factor = 1.0;
                              if (SharedResources.dpi_scale > 1.05)
                                factor = SharedResources.dpi_scale;
                              if (comp.GraphProps.snap_left != 0)
                                comp.GraphProps.origin.X = (double)comp.GraphProps.snap_left;
                              if (comp.GraphProps.snap_top != 0)
                                comp.GraphProps.origin.Y = (double)comp.GraphProps.snap_top;
                              // Right snapping uses the panel width minus the margin and the
                              // component width. For a 1000 px panel at factor 1, a margin of 10
                              // and width 50, the origin X is 940.
                              if (comp.GraphProps.snap_right != 0 && comp.GraphProps.snap_top == 0)
                                comp.GraphProps.origin.X = (double)tmp_panel.ClientRectangle.Width / factor - (double)comp.GraphProps.snap_right - comp.GraphProps.extent.Width;
                              if (comp.GraphProps.snap_bottom != 0)
                                comp.GraphProps.origin.Y = (double)tmp_panel.ClientRectangle.Height / factor - (double)comp.GraphProps.snap_bottom - comp.GraphProps.extent.Height;
                              // Setting both right and top snap pins the component to the origin.
                              if (comp.GraphProps.snap_right != 0 && comp.GraphProps.snap_top != 0)
                                comp.GraphProps.origin.X = comp.GraphProps.origin.Y = 0.0;
                            }
                            Rectangle compRect = comp.GraphProps.GetRectangle((double)location.X, (double)location.Y, zoom_);
                            if (editMode == DrawingView.EditMode._e18_ && comp.GraphProps.state == ComponentGraphics.DrawState.Selected)
                            {
                              double centerX = compRect.X + compRect.Width / 2;
                              double centerY = compRect.Y + compRect.Height / 2;
                              Point pt1 = new Point((int)((double)selectionRect.Left * zoom_ + (double)location.X), (int)((double)selectionRect.Top * zoom_ + (double)location.Y));
                              Point pt2 = DrawPanel.PointToClient(Cursor.Position);
                              double startAngle = 360.0 - comp.GraphProps.rotation_before_move;
                              double currentAngle = 360.0 - comp.GraphProps.rotation;
                              // Sweep is wrapped into 0..360. A start of 350 and a current angle
                              // of 10 give -340, which becomes 20; a zero sweep is drawn as a full
                              // 360.
                              double sweep = currentAngle - startAngle;
                              if (sweep < 0.0)
                                sweep = 360.0 + sweep;
                              if (FTCompare._f3bf1_(sweep, 0.0f))
                                sweep = 360.0;
                              // The pie spans the part of the circle not swept (360 - sweep),
                              // starting at the current angle, with a 50 px radius around the
                              // component centre.
                              graphics.FillPie((Brush)SharedResources.GetBrush(Color.FromArgb(128, 246, 245, 236)), (float)centerX - 50f, (float)centerY - 50f, 100f, 100f, (float)currentAngle, (float)(360.0 - sweep));
                              graphics.DrawPie(Pens.DarkRed, (float)centerX - 50f, (float)centerY - 50f, 100f, 100f, (float)currentAngle, (float)(360.0 - sweep));
                              graphics.DrawLine(Pens.DarkRed, new Point((int)centerX, (int)centerY), pt2);
                              graphics.DrawLine(Pens.DarkRed, new Point((int)centerX, (int)centerY), pt1);
                              measureToolTip.Show(string.Format((IFormatProvider)numberFormat, "{0:F2} °", (object)comp.GraphProps.rotation), (IWin32Window)DrawPanel, ptm);
                            }
                            if (editMode == DrawingView.EditMode._e17_ && comp.GraphProps.state == ComponentGraphics.DrawState.Selected)
                            {
                              if (comp.ClassType == FTObject.ObjectType._e16c_)
                                comp.UpdateDimensionValue(true);
                              if (comp.group_members != null)
                              {
                                foreach (FTComponent child in comp._f39a1_)
                                {
                                  if (child.ClassType == FTObject.ObjectType._e16c_)
                                    child.UpdateDimensionValue(true);
                                }
                              }
                              string msg = string.Format((IFormatProvider)numberFormat, "{0:F2}:{1:F2}", (object)comp.GraphProps._f247_, (object)comp.GraphProps._f248_);
                              // With _f3993_ set, both factors are multiplied by marker_scale_width and
                              // marker_scale_height before display.
                              if (comp._f3993_)
                                msg = string.Format((IFormatProvider)numberFormat, "{0:F2}:{1:F2}", (object)(comp.GraphProps._f247_ * comp.GraphProps.marker_scale_width), (object)(comp.GraphProps._f248_ * comp.GraphProps.marker_scale_height));
                              if (comp.ClassType == FTObject.ObjectType._e167_)
                              {
                                ComponentGraphics.LayerInfo.LayerPrimitive[] drawing = comp.GraphProps.Layers[0]._f37e1_;
                                FTUnitLength unit = ParentWnd._f1aa9_._f2301_;
                                // Unit_Modul is not shown directly; it becomes one of two units
                                // depending on _f346e_. The same mapping is repeated in each
                                // tooltip branch.
                                if (unit == FTUnitLength.Unit_Modul)
                                  unit = SharedResources._f346e_ ? FTUnitLength.Unit_wlength : FTUnitLength.Unit_Module;
                                msg = msg + Environment.NewLine + string.Format((IFormatProvider)numberFormat, "{0:F2} {2}:{1:F2} {2}", (object)FTConvert.UnitLengthFromPX(drawing[0].w * comp.GraphProps._f247_, unit), (object)FTConvert.UnitLengthFromPX(drawing[0].h * comp.GraphProps._f248_, unit), (object)FTConvert.GetUnitLengthStr(unit));
                              }
                              else if (comp.ClassType == FTObject.ObjectType._e169_)
                              {
                                ComponentGraphics.LayerInfo.LayerPrimitive[] drawing = comp.GraphProps.Layers[0]._f37e1_;
                                FTUnitLength unit = ParentWnd._f1aa9_._f2301_;
                                if (unit == FTUnitLength.Unit_Modul)
                                  unit = SharedResources._f346e_ ? FTUnitLength.Unit_wlength : FTUnitLength.Unit_Module;
                                msg = msg + Environment.NewLine + string.Format((IFormatProvider)numberFormat, "{0:F2} {2}:{1:F2} {2}", (object)FTConvert.UnitLengthFromPX(drawing[0].r1 * comp.GraphProps._f247_, unit), (object)FTConvert.UnitLengthFromPX(drawing[0].r2 * comp.GraphProps._f248_, unit), (object)FTConvert.GetUnitLengthStr(unit));
                              }
                              else if (comp._f35d3_)
                              {
                                ComponentGraphics.LayerInfo.LayerPrimitive[] drawing = comp.GraphProps.Layers[0]._f37e1_;
                                FTUnitLength ul1 = ParentWnd._f1aa9_._f2301_;
                                if (ul1 == FTUnitLength.Unit_Modul)
                                  ul1 = SharedResources._f346e_ ? FTUnitLength.Unit_wlength : FTUnitLength.Unit_Module;
                                // This branch replaces the factor text with a single length, so
                                // the message starts with a line break.
                                msg = Environment.NewLine + string.Format((IFormatProvider)numberFormat, "{0:F2} {1}", (object)FTConvert.UnitLengthFromPX(drawing[0].w * comp.GraphProps._f247_, ul1), (object)FTConvert.GetUnitLengthStr(ul1));
                              }
                              measureToolTip.Show(msg, (IWin32Window)DrawPanel, ptm);
                            }
                            if (editMode == DrawingView.EditMode._e27_ && comp.GraphProps.state == ComponentGraphics.DrawState.Selected)
                            {
                              try
                              {
                                if (comp._f3590_)
                                {
                                  var lineDrawing = comp.GraphProps.Layers[0]._f37e1_;
                                  var len1 = FTCompare.Distance(new PointD(lineDrawing[0].x1, lineDrawing[0].y1), new PointD(lineDrawing[0].x2, lineDrawing[0].y2));
                                  var unit = ParentWnd._f1aa9_._f2301_;
                                  if (unit == FTUnitLength.Unit_Modul)
                                    unit = SharedResources._f346e_ ? FTUnitLength.Unit_wlength : FTUnitLength.Unit_Module;
                                  string msg = string.Format((IFormatProvider)numberFormat, "{0:F2} {1}", (object)FTConvert.UnitLengthFromPX(len1, unit), (object)FTConvert.GetUnitLengthStr(unit));
                                  measureToolTip.Show(msg, (IWin32Window)DrawPanel, ptm);
                                }
                              }
                              catch
                              {
                              }
                            }
                            if (comp.GraphProps.state == ComponentGraphics.DrawState.Selected || comp.GraphProps.state == ComponentGraphics.DrawState._f12df_ || comp.GraphProps._f352d_(ComponentGraphics.SpecialState.Flagged))
                            {
                              // Group-internal children get no selection fill of their own.
                              if (!comp._f3997_ && (comp.GroupParent == null || !comp.is_move_packed))
                              {
                                // 0, 180 and 360 degrees leave the rectangle axis-aligned; 90 and
                                // 270 swap width and height around the centre; any other angle
                                // uses the rotated corner polygon.
                                if (FTCompare._f3bf1_(comp.GraphProps.rotation, 0f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 180f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 360f))
                                {
                                  global_drawing_cache.FillRectangle(brush_selected, compRect);
                                  global_drawing_cache._f36e0_(pen_selected, compRect);
                                }
                                else if (FTCompare._f3bf1_(comp.GraphProps.rotation, 90f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 270f))
                                {
                                  // Swaps width and height about the same centre. A 40 by 20 rect
                                  // at (0,0) becomes (10, -10, 20, 40).
                                  Rectangle turnedRect = new Rectangle(compRect.X + compRect.Width / 2 - compRect.Height / 2, compRect.Y + compRect.Height / 2 - compRect.Width / 2, compRect.Height, compRect.Width);
                                  global_drawing_cache.FillRectangle(brush_selected, turnedRect);
                                  global_drawing_cache._f36e0_(pen_selected, turnedRect);
                                }
                                else
                                {
                                  pts = FTObject._f3599_(compRect, comp.GraphProps.rotation);
                                  global_drawing_cache.FillPolygon(brush_selected, pts);
                                  global_drawing_cache.DrawPolygon(pen_selected, pts);
                                }
                              }
                            }

                            if (comp.GraphProps.Layers.Length < 1 || comp.GraphProps.Layers[0]._f37e1_ == null || comp.GraphProps._f3621_ == ComponentGraphics._f361f_._e172_)
                            {
                              if (comp.GraphProps.text_box == null && comp.ClassType != FTObject.ObjectType._e166_ && comp.ClassType != FTObject.ObjectType._ec8_ && (comp.ClassType != FTObject.ObjectType.Bitmap && comp.ClassType != FTObject.ObjectType.Unknown))
                              {
                                if (comp.ClassType == FTObject.ObjectType._e164_)
                                {
                                  Color defaultColor = Color.Black;
                                  if (blackBackground)
                                    defaultColor = Color.White;
                                  if (comp.GraphProps._f22f3_ == ComponentGraphics.TriConStyle.Normal)
                                  {
                                    int x = (int)Math.Round(((double)comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2.0) * zoom_);
                                    int y = (int)Math.Round(((double)comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2.0) * zoom_);
                                    // Large connection dot radius. At zoom 1 and factor 1, 3 /
                                    // 1.3333 * 1.125 is about 2.53, which rounds to 3 px.
                                    int outer_rad = (int)Math.Round(3.0 * zoom_ * colorFactor2 / 1.33333333 * 1.125);
                                    int outer_rad2 = outer_rad;
                                    global_drawing_cache.FillEllipse(SharedResources.GetBrush(!FTCompare.AreColorsSame(penColor, Color.Transparent) ? penColor : defaultColor), x - outer_rad + location.X, y - outer_rad2 + location.Y, outer_rad * 2, outer_rad2 * 2);
                                  }
                                  else if (comp.GraphProps._f22f3_ == ComponentGraphics.TriConStyle.Small)
                                  {
                                    int x = (int)Math.Round(((double)comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2.0) * zoom_);
                                    int y = (int)Math.Round(((double)comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2.0) * zoom_);
                                    int outer_rad = (int)Math.Round(2.0 * zoom_ * colorFactor2 / 1.33333333);
                                    int outer_rad2 = outer_rad;
                                    global_drawing_cache.FillEllipse(SharedResources.GetBrush(!FTCompare.AreColorsSame(penColor, Color.Transparent) ? penColor : defaultColor), x - outer_rad + location.X, y - outer_rad2 + location.Y, outer_rad * 2, outer_rad2 * 2);
                                  }
                                  else if (comp.GraphProps._f22f3_ == ComponentGraphics.TriConStyle.Circle)
                                  {
                                    int x = (int)Math.Round(((double)comp.GraphProps.origin.X + comp.GraphProps.extent.Width / 2.0) * zoom_);
                                    int y = (int)Math.Round(((double)comp.GraphProps.origin.Y + comp.GraphProps.extent.Height / 2.0) * zoom_);
                                    // Integer division halves the rounded half-extent again. An
                                    // extent width of 20 at zoom 1 gives 11 / 2 + 1 = 6.
                                    int x_rad = (int)Math.Round(comp.GraphProps.extent.Width / 2.0 * zoom_ + 1.0) / 2 + 1;
                                    int y_rad = (int)Math.Round(comp.GraphProps.extent.Height / 2.0 * zoom_ + 1.0) / 2 + 1;
                                    var circlePen = SharedResources.GetPen(!FTCompare.AreColorsSame(penColor, Color.Transparent) ? penColor : defaultColor, SharedResources.default_line_width * zoom_);
                                    global_drawing_cache._f36e2_(circlePen, x - x_rad + location.X, y - y_rad + location.Y, x_rad * 2, y_rad * 2);
                                  }
                                }
                                else if (comp.GraphProps._f3621_ != ComponentGraphics._f361f_._e171_)
                                  comp.ApplySymbolPicture(ParentWnd._f132f_, colorFactor2, this.circuit._f2dcc_ != FTCircuit._f2dcb_.Off);
                              }
                            }
                            // Pending state with a positive _f352a_ is handled here, before the
                            // flag highlights are tested.
                            if (comp.GraphProps._f352a_ > 0L)
                              comp.GraphProps._f3532_();
                            if (comp.GraphProps._f352d_(new ComponentGraphics.SpecialState[]{ComponentGraphics.SpecialState.Intersect, ComponentGraphics.SpecialState.DoubleIds, ComponentGraphics.SpecialState.DoubleReferenceLabels,
                              ComponentGraphics.SpecialState.LostLink, ComponentGraphics.SpecialState.Outside, ComponentGraphics.SpecialState.UnassignedTerminal, ComponentGraphics.SpecialState.UnassignedCable,
                              ComponentGraphics.SpecialState.DoubleTerminalReferences, ComponentGraphics.SpecialState.CyclicObjectReferences, ComponentGraphics.SpecialState.MissingTranslation, ComponentGraphics.SpecialState.TranslatedNumbers,
                              ComponentGraphics.SpecialState.DigitalOutputsConnected, ComponentGraphics.SpecialState.DigitalLoop, ComponentGraphics.SpecialState.GrafcetFalseTransitionAction, ComponentGraphics.SpecialState.GrafcetSyntaxError,
                              ComponentGraphics.SpecialState.InvalidParameterSet, ComponentGraphics.SpecialState.HighlightTableLine, ComponentGraphics.SpecialState.SelectedTableLine, ComponentGraphics.SpecialState.DoubleObjectReferences
                            }))
                            {
                              var flagPen = pen_flagged;
                              var flagBrush = brush_flagged;
                              if (comp.GraphProps._f352d_(ComponentGraphics.SpecialState.HighlightTableLine))
                              {
                                // Table-line highlights replace the usual flag colours. The pen
                                // width grows with zoom: 2 * zoom + 1, so 5 at zoom 2.
                                flagPen = SharedResources.GetPen(Color.FromArgb(128, Color.LightBlue), (double)(2.0 * this.zoom + 1.0));
                                flagBrush = SharedResources.GetBrush(Color.FromArgb(128, Color.FromArgb(216, 220, 225)));
                              }
                              if (comp.GraphProps._f352d_(ComponentGraphics.SpecialState.SelectedTableLine))
                              {
                                flagPen = SharedResources.GetPen(Color.FromArgb(128, Color.LightBlue), (double)(2.0 * this.zoom + 1.0));
                                flagBrush = SharedResources.GetBrush(Color.FromArgb(64, Color.LightBlue));
                              }
                              if (FTCompare._f3bf1_(comp.GraphProps.rotation, 0f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 180f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 360f))
                              {
                                global_drawing_cache.FillRectangle(flagBrush, compRect);
                                global_drawing_cache._f36e0_(flagPen, compRect);
                              }
                              else if (FTCompare._f3bf1_(comp.GraphProps.rotation, 90f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 270f))
                              {
                                Rectangle turnedRect = new Rectangle(compRect.X + compRect.Width / 2 - compRect.Height / 2, compRect.Y + compRect.Height / 2 - compRect.Width / 2, compRect.Height, compRect.Width);
                                global_drawing_cache.FillRectangle(flagBrush, turnedRect);
                                global_drawing_cache._f36e0_(flagPen, turnedRect);
                              }
                              else
                              {
                                // Reuses the rotated polygon if the selection branch already
                                // computed it for this component.
                                if (pts == null)
                                  pts = FTObject._f3599_(compRect, comp.GraphProps.rotation);
                                global_drawing_cache.FillPolygon(flagBrush, pts);
                                global_drawing_cache.DrawPolygon(flagPen, pts);
                              }
                            }
                            if (SharedResources._f3369_(SharedResources._f3363_.Diagnosis))
                            {
                              if (comp.GraphProps._f352d_(ComponentGraphics.SpecialState.Repaired))
                              {
                                // The green tick and red cross are drawn around the component
                                // centre, with lengths scaled by zoom.
                                int markX = compRect.X + compRect.Width / 2;
                                int markY = compRect.Y + compRect.Height / 2;
                                Pen markPen = SharedResources.GetPen(Color.FromArgb(128, Color.Green), (double)(5.0 * this.zoom + 1.0));
                                global_drawing_cache.DrawLines(markPen, new Point[]{
                                  new GalriVia.PointD(markX - 10.0 * this.zoom, (double)markY)._f3327_(),
                                  new GalriVia.PointD((double)markX, (double)markY + 8.0 * this.zoom)._f3327_(),
                                  new GalriVia.PointD((double)markX, (double)markY + 8.0 * this.zoom)._f3327_(),
                                  new GalriVia.PointD((double)markX + 10.0 * this.zoom, (double)markY - 16.0 * this.zoom)._f3327_()
                                });
                              }
                              else if (comp.GraphProps._f352d_(ComponentGraphics.SpecialState.IncorrectDefect))
                              {
                                int markX = compRect.X + compRect.Width / 2;
                                int markY = compRect.Y + compRect.Height / 2;
                                Pen markPen = SharedResources.GetPen(Color.FromArgb(128, Color.Red), (double)(5.0 * this.zoom + 1.0));
                                global_drawing_cache.DrawLines(markPen, new Point[5]
                                {
                                  new GalriVia.PointD((double) (markX - 10.0 * this.zoom), (double) (markY - 10.0 * this.zoom))._f3327_(),
                                  new GalriVia.PointD((double) (markX + 10.0 * this.zoom), (double) (markY + 10.0 * this.zoom))._f3327_(),
                                  new GalriVia.PointD((double) markX, (double) markY)._f3327_(),
                                  new GalriVia.PointD((double) (markX - 10.0 * this.zoom), (double) ((double) markY + 10.0 * this.zoom))._f3327_(),
                                  new GalriVia.PointD((double) (markX + 10.0 * this.zoom), (double) (markY - 10.0 * this.zoom))._f3327_()
                                });
                              }
                            }
                            if (comp.GraphProps._f352d_(ComponentGraphics.SpecialState.AnimatedHighlighted))
                            {
                              if (FTCompare._f3bf1_(comp.GraphProps.rotation, 0f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 180f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 360f))
                              {
                                global_drawing_cache.FillRectangle(brush_animated, compRect);
                                global_drawing_cache._f36e0_(pen_animated, compRect);
                              }
                              else if (FTCompare._f3bf1_(comp.GraphProps.rotation, 90f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 270f))
                              {
                                Rectangle turnedRect = new Rectangle(compRect.X + compRect.Width / 2 - compRect.Height / 2, compRect.Y + compRect.Height / 2 - compRect.Width / 2, compRect.Height, compRect.Width);
                                global_drawing_cache.FillRectangle(brush_animated, turnedRect);
                                global_drawing_cache._f36e0_(pen_animated, turnedRect);
                              }
                              else
                              {
                                if (pts == null)
                                  pts = FTObject._f3599_(compRect, comp.GraphProps.rotation);
                                global_drawing_cache.FillPolygon(brush_animated, pts);
                                global_drawing_cache.DrawPolygon(pen_animated, pts);
                              }
                              RectangleD animatedExtent = comp.GraphProps.GetRealExtent();
                              animatedExtent.X *= zoom_;
                              animatedExtent.Y *= zoom_;
                              animatedExtent.Width *= zoom_;
                              animatedExtent.Height *= zoom_;
                              animatedExtent.Offset((double)location.X, (double)location.Y);
                              // animationPhase is the millisecond of the current second, 0 to 999,
                              // so (1000 - phase) / 10 uses integer division and gives 100 down to
                              // 1 pixels. A phase of 250 inflates by 75, so the outer ring shrinks
                              // once per second while repaints keep coming.
                              animatedExtent.Inflate((double)((1000 - animationPhase) / 10), (double)((1000 - animationPhase) / 10));
                              global_drawing_cache._f36e0_(pen_animated, animatedExtent);
                              animatedExtent.Inflate(10.0, 10.0);
                              global_drawing_cache._f36e0_(pen_animated, animatedExtent);
                              animatedExtent.Inflate(10.0, 10.0);
                              global_drawing_cache._f36e0_(pen_animated, animatedExtent);
                            }
                            if (circuit._f2dcc_ == FTCircuit._f2dcb_.Off && comp._f34d1_.MoName != null && comp._f34d1_.MoName.StartsWith("Mech.FS3.DistanceRule") && comp.GraphProps.extent.Height > 0.0)
                            {
                              int segments = 7;
                              int rows = 1;
                              // Height per row is about 7.5 units at zoom 1. A 30 px high rect at
                              // zoom 1 gives 4 rows once the test passes.
                              if (comp._f35df_ != null || Math.Abs(compRect.Height / comp.GraphProps._f248_) > 15.0 * zoom_)
                                rows = (int)Math.Round(compRect.Height / 7.5 / zoom_);
                              bool upright = FTCompare._f3bf1_(comp.GraphProps.rotation, 0f) || FTCompare._f3bf1_(comp.GraphProps.rotation, 360f);
                              RectangleD ruler = new RectangleD((double)compRect.Left, (double)compRect.Top, (double)compRect.Width, (double)(compRect.Height / rows));
                              if (upright)
                                global_drawing_cache._f36e0_(pen_indicator_selected, ruler);
                              else
                                global_drawing_cache.DrawPolygon(pen_indicator_selected, FTObject._f3599_(ruler.ToRectangle(), compRect, comp.GraphProps.rotation));
                              // Fills every other segment (0, 2, 4, 6) of seven to make the
                              // striped ruler.
                              for (int segment = 0; segment < segments; segment += 2)
                              {
                                RectangleD part = new RectangleD(ruler.Left + segment * ruler.Width / segments, ruler.Top, ruler.Width / segments, ruler.Height);
                                Rectangle partRect = part.ToRectangle();
                                // Widens by a pixel when truncation lost part of the segment, so
                                // stripes leave no gaps.
                                if (partRect.Right < Math.Round(part.Right))
                                  partRect.Width = partRect.Width + 1;
                                if (upright)
                                  global_drawing_cache.FillRectangle(brush, partRect);
                                else
                                  global_drawing_cache.FillPolygon(brush, FTObject._f3599_(partRect, compRect, comp.GraphProps.rotation));
                              }
                            }
                            double counterValue;
                            if (comp._f358e_ != null && comp._f358e_.StartsWith("ForAndBackCounter") && comp._f34d1_._f395e_("counter", out counterValue))
                            {
                              int counter = (int)Math.Round(counterValue);
                              using (Font counterFont = new Font(this.Font.FontFamily, (float)(this.Font.Size * zoom_)))
                              {
                                PointD textPos = new PointD(comp.GraphProps.origin.X * zoom_ + location.X, comp.GraphProps.origin.Y * zoom_ + location.Y);
                                textPos.Offset(comp.GraphProps.extent.Width * zoom_, comp.GraphProps.extent.Height / 10.0 * zoom_);
                                graphics.DrawString(counter.ToString(), counterFont, (Brush)brush, textPos._f332a_());
                              }
                            }
                            if (comp._f35c4_)
                              comp.DrawChartElement(graphics, ParentWnd._f132f_._f3e2e_(comp), global_drawing_cache, zoom_, colorFactor2, location, true, circuit._f2dcc_, circuit._f2dbc_, circuit, false);
                            int signalMode;
                            if (comp._f34d1_.MoName != null && !comp._f34d1_.MoName.Contains("NEMA") && !comp._f34d1_.MoName.Contains("Blinking") && comp._f34d1_.Parameter != null && comp._f34d1_.Parameter.ContainsKey("sig_color") && comp._f34d1_.TryGetIntParameter("mode", out signalMode))
                            {
                              double brightness;
                              // Without a brightness value, the mode value is used as brightness.
                              if (!comp._f34d1_._f395e_("brightness", out brightness))
                                brightness = signalMode;
                              double offsetY = 0.0;
                              // Small signals are shifted up by half the height-minus-width
                              // difference to centre a square lamp.
                              if (comp._f3a50_ < 2)
                                offsetY = -(comp.GraphProps.extent.Height - comp.GraphProps.extent.Width) / 2.0;
                              ApplyLayerState(comp, brightness, 1, 0.0, offsetY);
                              comp._f2e58_();
                            }
                            if (comp._f34d1_.MoName != null && comp._f34d1_.MoName.StartsWith("ET.Sensor.Indicator") && (comp._f358e_ == "hupe" || comp._f34d1_.MoName.StartsWith("ET.Sensor.IndicatorBuzzer")))
                            {
                              int hornMode;
                              if (comp._f34d1_.TryGetIntParameter("mode", out hornMode))
                              {
                                ComponentGraphics.LayerInfo camLayer = comp.GraphProps.GetLayer("CAM");
                                if (camLayer != null)
                                {
                                  // The horn layer blinks: it is shown during the first half of
                                  // each second while mode is above 0, and hidden otherwise.
                                  // Redraw is only invalidated when visibility actually changes.
                                  if ((hornMode < 1 || animationPhase >= 500) && camLayer.visible)
                                  {
                                    camLayer.visible = false;
                                    comp._f2e58_();
                                  }
                                  else if (hornMode > 0 && animationPhase < 500 && !camLayer.visible)
                                  {
                                    camLayer.visible = true;
                                    comp._f2e58_();
                                  }
                                }
                              }
                            }
                            int fnType;
                            if (comp._f34d1_.MoName != null && comp._f34d1_.MoName.StartsWith("ET.Source.GeneratorV") && comp._f34d1_.TryGetIntParameter("fnType", out fnType))
                            {
                              foreach (ComponentGraphics.LayerInfo layer in comp.GraphProps.Layers)
                              {
                                bool wasVisible = layer.visible;
                                // Exactly one of the layers default..default4 is visible, chosen
                                // by fnType 0 to 4; other layers keep their state.
                                if (layer.name == "default")
                                  layer.visible = fnType == 0;
                                else if (layer.name == "default1")
                                  layer.visible = fnType == 1;
                                else if (layer.name == "default2")
                                  layer.visible = fnType == 2;
                                else if (layer.name == "default3")
                                  layer.visible = fnType == 3;
                                else if (layer.name == "default4")
                                  layer.visible = fnType == 4;
                                if (wasVisible != layer.visible)
                                  comp._f2e58_();
                              }
                            }
                            if (comp._f34d1_.MoName != null && (comp._f34d1_.MoName.StartsWith("Pneu.ValveGroup.TAA_FS4") || comp._f34d1_.MoName.StartsWith("Pneu.ValveGroup.TAB_FS4")))
                            {
                              bool isTab = comp._f34d1_.MoName.EndsWith("TAB_FS4");
                              int picIndex = 1;
                              int pos1 = 0;
                              int pos2 = 0;
                              comp._f34d1_.TryGetIntParameter("posNo1", out pos1);
                              comp._f34d1_.TryGetIntParameter("posNo2", out pos2);
                              int initialPos;
                              if (comp._f34d1_.TryGetIntParameter("initialPosNo", out initialPos))
                                pos2 = 2 - initialPos;
                              if (isTab)
                                pos2 = 1 - pos2;
                              comp._f34d1_.SetParameterValue("posNo2", pos2);
                              // picIndex assigns consecutive picture slots. The final count is
                              // passed to ApplyLayerState with the group offset.
                              SetValveGroupPicture(layerCache, comp, picIndex++, "pg1_l12.pic", 0.0);
                              SetValveGroupPicture(layerCache, comp, picIndex++, pos1 == 0 ? "pg1_g10.pic" : "pg1_g10r.pic", 0.0);
                              double groupOffsetX = 66.0;
                              double groupOffsetY = -38.0;
                              if (!isTab)
                              {
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg1_l13.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg1_g3.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg1_l14.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, pos2 == 0 ? "pg1_l15.pic" : "pg1_l15r.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg1_g7.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, pos2 == 0 ? "pg1_g2.pic" : "pg1_g2r.pic", 0.0);
                              }
                              else
                              {
                                groupOffsetY = -39.0;
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg2_l13.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg2_g3.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg2_l14.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, pos2 == 1 ? "pg2_l15r.pic" : "pg2_l15.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, pos2 == 1 ? "pg2_g7r.pic" : "pg2_g7.pic", 0.0);
                                SetValveGroupPicture(layerCache, comp, picIndex++, "pg2_g2.pic", 0.0);
                              }
                              ApplyLayerState(comp, 0.0, picIndex, groupOffsetX, groupOffsetY);
                              comp._f2e58_();
                            }
                            bool drawnWithParams = false;
                            // During Grafcet simulation, styled simulated components are drawn
                            // black with the layer width and style, and skip the normal draw
                            // below.
                            if (SharedResources._f3369_(SharedResources._f3363_.Grafcet) && circuit._f2dcc_ != FTCircuit._f2dcb_.Off && comp._f35c4_ && penStyle != LineStyle.STY_NO_VALUE)
                            {
                              ComponentGraphics.LayerInfo.ExtentOptions drawParams = new ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                              drawParams._f37d6_ = penWidth;
                              drawParams._f22ee_ = Color.Black;
                              drawParams._f22ed_ = penStyle;
                              drawParams.basic_unit = colorFactor2;
                              comp.GraphProps.Draw(graphics, zoom_, (PointF)location, drawParams);
                              drawnWithParams = true;
                              comp._f2e58_();
                            }
                            if (!drawnWithParams)
                            {
                              // With no layer override and no dark background, the plain draw is
                              // used. Sources pass false for the last flag.
                              if (penWidth < 0.0 && FTCompare.AreColorsSame(penColor, Color.Transparent) && !blackBackground && penStyle == LineStyle.STY_NO_VALUE)
                              {
                                if (comp._f3978_ == null)
                                {
                                  if (comp._f34d1_ != null && comp._f34d1_.MoName != null && comp._f34d1_.MoName.StartsWith("ET.Source."))
                                    comp.GraphProps.Draw(graphics, zoom_, (PointF)location, colorFactor2, false);
                                  else
                                    comp.GraphProps.Draw(graphics, zoom_, (PointF)location, colorFactor2, true);
                                }
                              }
                              else
                              {
                                ComponentGraphics.LayerInfo.ExtentOptions drawParams = new ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                                if (circuit._f2dcc_ == FTCircuit._f2dcb_.Start)
                                  drawParams._f2dcd_ = circuit._f2dcd_;
                                drawParams._f37d6_ = penWidth;
                                drawParams._f22ee_ = penColor;
                                drawParams._f22ed_ = penStyle;
                                drawParams.basic_unit = colorFactor2;
                                drawParams._fed1_ = blackBackground;
                                if (comp._f3978_ == null)
                                {
                                  if (comp._f34d1_ != null && comp._f34d1_.MoName != null && comp._f34d1_.MoName.StartsWith("ET.Source."))
                                  {
                                    // Cleared only for this draw and restored afterwards, because
                                    // drawParams is reused.
                                    drawParams._f37db_ = false;
                                    comp.GraphProps.Draw(graphics, zoom_, (PointF)location, drawParams);
                                    drawParams._f37db_ = true;
                                  }
                                  else
                                  {
                                    drawParams._f37dc_ = comp.GroupParent != null && comp.GroupParent._f3997_;
                                    comp.GraphProps.Draw(graphics, zoom_, (PointF)location, drawParams);
                                  }
                                }
                              }
                            }
                            if (comp.ClassType == FTObject.ObjectType._e165_ && comp._e165_ != null)
                            {
                              double lineWidth = SharedResources.default_line_width;
                              try
                              {
                                // A missing first drawing element keeps the default thickness.
                                lineWidth = comp.GraphProps.Layers[0]._f37e1_[0].thickness;
                              }
                              catch
                              {
                              }
                              PointF[] arrowHead, arrowLine;
                              if (circuit._f2feb_(comp, zoom_, location.X, location.Y, lineWidth, out arrowHead, out arrowLine))
                              {
                                Color arrowColor = Color.Black;
                                if (blackBackground)
                                  arrowColor = Color.White;
                                if (!FTCompare.ColorIsTransparent(comp.GraphProps.color))
                                  arrowColor = comp.GraphProps.color;
                                Pen arrowPen = SharedResources.GetPen(!FTCompare.AreColorsSame(penColor, Color.Transparent) ? penColor : arrowColor, lineWidth * zoom_);
                                global_drawing_cache.AddLine(arrowPen, arrowLine[0], arrowLine[1]);
                                global_drawing_cache.FillPolygon(SharedResources.GetBrush(!FTCompare.AreColorsSame(penColor, Color.Transparent) ? penColor : arrowColor), arrowHead);
                              }
                            }
                          }
                          foreach (FTConnector con in comp.GetAllConnectors(connectorBuffer))
                          {
                            // Connector hit box in content coordinates: origin minus 2, 14 units
                            // square, scaled by zoom. Centres below sit at origin plus 5.
                            Rectangle conBounds = new Rectangle((int)((con.Origin.X - 2.0) * zoom_), (int)((con.Origin.Y - 2.0) * zoom_), (int)(14.0 * zoom_), (int)(14.0 * zoom_));
                            if (con.GraphProps.visible && contentClip.IntersectsWith(conBounds))
                            {
                              int cx = (int)Math.Round((con.Origin.X + 5.0) * zoom_);
                              int cy = (int)Math.Round((con.Origin.Y + 5.0) * zoom_);
                              // Inner, middle and outer radii differ by 2 model units. Each is
                              // halved after rounding, so odd pixel sizes round down.
                              int innerRx = (int)Math.Round((con.GraphProps.extent.Width - 4.0) * zoom_ + 1.0) / 2;
                              int innerRy = (int)Math.Round((con.GraphProps.extent.Height - 4.0) * zoom_ + 1.0) / 2;
                              int midRx = (int)Math.Round((con.GraphProps.extent.Width - 2.0) * zoom_ + 1.0) / 2;
                              int midRy = (int)Math.Round((con.GraphProps.extent.Height - 2.0) * zoom_ + 1.0) / 2;
                              int outerRx = (int)Math.Round(con.GraphProps.extent.Width * zoom_) / 2;
                              int outerRy = (int)Math.Round(con.GraphProps.extent.Height * zoom_) / 2;
                              if ((object)highlighted_con_end == (object)con)
                              {
                                if (this.circuit._f2dcc_ == FTCircuit._f2dcb_.Off && (con.is_unattached || con.component.ClassType != FTObject.ObjectType._e164_ || FTCompare._f3bf1_(con.GraphProps._f3a8a_, new PointD(0.0, 0.0))))
                                {
                                  SolidBrush conBrush = brush_con_selected;
                                  if (highlighted_con != null && (object)con.connection == (object)highlighted_con || (highlighted_con_target != null && (object)con.connection == (object)highlighted_con_target || con.is_unattached && !con._f39b6_(circuit.Components)))
                                    conBrush = brush_greenyellow;
                                  global_drawing_cache.FillEllipse(conBrush, cx - innerRx + location.X, cy - innerRy + location.Y, 2 * innerRx, 2 * innerRy);
                                }
                              }
                              else if (con.GraphProps.state == FTConnector.ConnectorGraphics.State.Selected || con.GraphProps.state == FTConnector.ConnectorGraphics.State._f12df_)
                                global_drawing_cache.FillEllipse(brush_selected, cx - outerRx + location.X, cy - outerRy + location.Y, 2 * outerRx, 2 * outerRy);
                              if (con.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.Flagged))
                                global_drawing_cache.FillEllipse(brush_selected, cx - innerRx + location.X, cy - innerRy + location.Y, 2 * innerRx, 2 * innerRy);
                              if (flag2)
                              {
                                if (con.connection == null || con.component.ClassType != FTObject.ObjectType._e164_)
                                {
                                  if (con.connection != null || con.MoGateMapping == null || con.MoGateMapping != "GC_T_A")
                                  {
                                    if (con.ConnectionType != FTObject.SymbolType.Mechanical)
                                      global_drawing_cache._f36e2_(pen_digital, cx - innerRx + location.X, cy - innerRy + location.Y, 2 * innerRx, 2 * innerRy);
                                  }
                                }
                              }
                              if (con.GraphProps._f352d_(new FTConnector.ConnectorGraphics.SpecialState[]{FTConnector.ConnectorGraphics.SpecialState.OpenPneumatic, FTConnector.ConnectorGraphics.SpecialState.OpenHydraulic, FTConnector.ConnectorGraphics.SpecialState.OpenElectric, FTConnector.ConnectorGraphics.SpecialState.OpenDigital}))
                                global_drawing_cache._f36e2_(pen_open_electric, cx - outerRx + location.X, cy - outerRy + location.Y, 2 * outerRx, 2 * outerRy);
                              if (con.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.DoubleIds))
                                global_drawing_cache._f36e2_(pen_open_electric, cx - outerRx + location.X, cy - outerRy + location.Y, 2 * outerRx, 2 * outerRy);
                              if (con.GraphProps._f352d_(new FTConnector.ConnectorGraphics.SpecialState[]{FTConnector.ConnectorGraphics.SpecialState._f4095_, FTConnector.ConnectorGraphics.SpecialState.GrafcetConnection, FTConnector.ConnectorGraphics.SpecialState.IncompatibleConnection, FTConnector.ConnectorGraphics.SpecialState.DoubleObjectReferences}))
                                global_drawing_cache.FillEllipse(brush_con_error, cx - midRx + location.X, cy - midRy + location.Y, 2 * midRx, 2 * midRy);
                              if (con.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.ConIntersect))
                              {
                                global_drawing_cache.FillEllipse(brush_greenyellow, cx - midRx + location.X, cy - midRy + location.Y, 2 * midRx, 2 * midRy);
                                global_drawing_cache._f36e2_(pen_indicator_selected2, cx - outerRx + location.X, cy - outerRy + location.Y, 2 * outerRx, 2 * outerRy);
                              }
                              con.Draw(graphics, zoom_, (PointF)location);
                            }
                            if (con.GraphProps._f352d_(FTConnector.ConnectorGraphics.SpecialState.AnimatedHighlighted))
                            {
                              RectangleD animRect = new RectangleD(con.Center, new GalriVia.SizeD(0.0, 0.0));
                              animRect.Inflate(con.GraphProps.extent.Width / 2.0, con.GraphProps.extent.Height / 2.0);
                              animRect.X *= zoom_;
                              animRect.Y *= zoom_;
                              animRect.Width *= zoom_;
                              animRect.Height *= zoom_;
                              animRect.Offset((double)location.X, (double)location.Y);
                              global_drawing_cache.FillRectangle(brush_animated, animRect.ToRectangle());
                              global_drawing_cache._f36e0_(pen_animated, animRect.ToRectangle());
                              animRect.Inflate((double)((1000 - animationPhase) / 10), (double)((1000 - animationPhase) / 10));
                              global_drawing_cache._f36e0_(pen_animated, animRect);
                              animRect.Inflate(10.0, 10.0);
                              global_drawing_cache._f36e0_(pen_animated, animRect);
                              animRect.Inflate(10.0, 10.0);
                              global_drawing_cache._f36e0_(pen_animated, animRect);
                            }
                            // The shared cache is exposed only while this connector's line is
                            // drawn, and is cleared again after the line.
                            SharedResources.global_drawing_cache = SharedResources.use_image_cache ? global_drawing_cache : null;
                            FTLine line = con.line;
                            if (line != null && line.GraphProps.point != null)
                            {
                              int storedLayer = line.GraphProps.layer;
                              // Line layers use the same 0 to 255 range and the same
                              // visible-if-missing rule as components.
                              if (storedLayer >= 0 && storedLayer < 256)
                              {
                                if (this.circuit.DrawingLayers.Layers[storedLayer] == null || this.circuit.DrawingLayers.Layers[storedLayer].visible)
                                {
                                for (int segment = 1; segment < line.GraphProps.point.Count; ++segment)
                                {
                                  PointD segStart = line.Point(segment - 1);
                                  PointD segEnd = line.Point(segment);
                                  // Segment points are relative to the connector centre, origin
                                  // plus 5. The rect is inflated 3 px so thin horizontal or
                                  // vertical segments still hit the clip.
                                  Rectangle segRect = new Rectangle((int)((con.Origin.X + 5.0 + Math.Min(segStart.X, segEnd.X)) * zoom_), (int)((con.Origin.Y + 5.0 + Math.Min(segStart.Y, segEnd.Y)) * zoom_), (int)(Math.Abs(segEnd.X - segStart.X) * zoom_), (int)(Math.Abs(segEnd.Y - segStart.Y) * zoom_));
                                  segRect.Inflate(3, 3);
                                  if (contentClip.IntersectsWith(segRect))
                                  {
                                    SolidBrush selection = null;
                                    if (line.GraphProps.state == GalriVia.FTLine.LineGraphics.State.Selected || line.GraphProps.state == GalriVia.FTLine.LineGraphics.State._f12df_)
                                    {
                                      selection = brush_selected;
                                    }
                                    else if (line.GraphProps._f352d_(new GalriVia.FTLine.LineGraphics.SpecialState[]
                                    {
                                      GalriVia.FTLine.LineGraphics.SpecialState.CompIntersect,
                                      GalriVia.FTLine.LineGraphics.SpecialState.ConIntersect,
                                      GalriVia.FTLine.LineGraphics.SpecialState._f4095_,
                                      GalriVia.FTLine.LineGraphics.SpecialState.DigitalOutputsConnected,
                                      GalriVia.FTLine.LineGraphics.SpecialState.DigitalLoop,
                                      GalriVia.FTLine.LineGraphics.SpecialState.IncompatibleConnection,
                                      GalriVia.FTLine.LineGraphics.SpecialState.DoubleIds
                                    }))
                                    {
                                      selection = brush_flagged;
                                    }
                                    else if (line._f353a_ != null)
                                      selection = SharedResources.GetBrush(Color.DarkGreen);
                                    double cur_thickness = line.GraphProps.thickness;
                                    Color lineColor = line.GraphProps.color;
                                    LineStyle lineStyle = line.GraphProps.style;
                                    if (this.circuit.DrawingLayers.Layers[storedLayer] != null)
                                    {
                                      // Layer overrides apply only when set: a width of 0 or more,
                                      // a non-transparent colour, or a style.
                                      if (this.circuit.DrawingLayers.Layers[storedLayer].lineWidth >= 0.0)
                                        cur_thickness = this.circuit.DrawingLayers.Layers[storedLayer].lineWidth;
                                      if (!FTCompare.AreColorsSame(this.circuit.DrawingLayers.Layers[storedLayer].color, Color.Transparent))
                                        lineColor = this.circuit.DrawingLayers.Layers[storedLayer].color;
                                      if (this.circuit.DrawingLayers.Layers[storedLayer]._f986_ != LineStyle.STY_NO_VALUE)
                                        lineStyle = this.circuit.DrawingLayers.Layers[storedLayer]._f986_;
                                    }
                                    // Black lines are drawn white on a black background.
                                    if (blackBackground && FTCompare.AreColorsSame(lineColor, Color.Black))
                                      lineColor = Color.White;
                                    Pen linePen = SharedResources.GetPen(zoom_, lineColor, zoom_ * cur_thickness, lineStyle);
                                    line.Draw(graphics, linePen, new GalriVia.SizeD(con.Origin.X + 5.0, con.Origin.Y + 5.0), 1.0, 1.0, zoom_, colorFactor2, new SizeF((PointF)location), (object)line == (object)this.highlighted_line ? (this.highlighted_segment2 > 0 ? this.highlighted_segment2 : this.highlighted_segment) : -1, selection, LineInconsistence.ContainsKey(line.ID), ObjectIdIdList.ContainsKey(line.ID), false, debugPoints1, debugPoints2, debugPoints3, debugPoints4, finished[0] ? drawn_connectors : null);
                                    // The whole line is drawn once as soon as any one segment
                                    // touches the clip.
                                    break;
                                  }
                                }
                                if (line.GraphProps._f352d_(GalriVia.FTLine.LineGraphics.SpecialState.AnimatedHighlighted))
                                {
                                  for (int segment = 1; segment < line.GraphProps.point.Count; ++segment)
                                  {
                                    PointD segStart = line.Point(segment - 1);
                                    PointD segEnd = line.Point(segment);
                                    Rectangle segRect = new Rectangle((int)((con.Origin.X + 5.0 + Math.Min(segStart.X, segEnd.X)) * zoom_), (int)((con.Origin.Y + 5.0 + Math.Min(segStart.Y, segEnd.Y)) * zoom_), (int)(Math.Abs(segEnd.X - segStart.X) * zoom_), (int)(Math.Abs(segEnd.Y - segStart.Y) * zoom_));
                                    segRect.Inflate(3, 3);
                                    if (contentClip.IntersectsWith(segRect))
                                    {
                                      // Coordinates are truncated to whole units before zooming,
                                      // then inflated by 2 units.
                                      RectangleD animRect = new RectangleD((double)(int)(con.Origin.X + 5.0 + Math.Min(segStart.X, segEnd.X)), (double)(int)(con.Origin.Y + 5.0 + Math.Min(segStart.Y, segEnd.Y)), (double)(int)Math.Abs(segEnd.X - segStart.X), (double)(int)Math.Abs(segEnd.Y - segStart.Y));
                                      animRect.Inflate(2.0, 2.0);
                                      animRect.X *= zoom_;
                                      animRect.Y *= zoom_;
                                      animRect.Width *= zoom_;
                                      animRect.Height *= zoom_;
                                      animRect.Offset((double)location.X, (double)location.Y);
                                      global_drawing_cache.FillRectangle(brush_animated, animRect.ToRectangle());
                                      global_drawing_cache._f36e0_(pen_animated, animRect);
                                      animRect.Inflate((double)((1000 - animationPhase) / 10), (double)((1000 - animationPhase) / 10));
                                      global_drawing_cache._f36e0_(pen_animated, animRect);
                                      animRect.Inflate(10.0, 10.0);
                                      global_drawing_cache._f36e0_(pen_animated, animRect);
                                      animRect.Inflate(10.0, 10.0);
                                      global_drawing_cache._f36e0_(pen_animated, animRect);
                                    }
                                  }
                                }
                                if (line.GraphProps._f352a_ > 0L)
                                  line.GraphProps._f3532_();
                                if (SharedResources._f3369_(SharedResources._f3363_.Diagnosis))
                                {
                                  try
                                  {
                                    Rectangle markRect;
                                    // Uses the marked segment when its index is between 1 and the
                                    // point count minus 1, otherwise the first segment.
                                    if (line.GraphProps._f352b_ > 0 && line.GraphProps._f352b_ < line.GraphProps.point.Count)
                                      markRect = new RectangleD(line.Point(line.GraphProps._f352b_ - 1), line.Point(line.GraphProps._f352b_)).ToRectangle();
                                    else
                                      markRect = new RectangleD(line.Point(0), line.Point(1)).ToRectangle();
                                    // Moves the mark from connector-relative to content
                                    // coordinates.
                                    markRect.Offset(con.Center._f3327_());
                                    if (line.GraphProps._f352d_(GalriVia.FTLine.LineGraphics.SpecialState.Repaired))
                                    {
                                      int markX = (int)((markRect.X + markRect.Width / 2) * zoom_) + location.X;
                                      int markY = (int)((markRect.Y + markRect.Height / 2) * zoom_) + location.Y;
                                      Pen markPen = SharedResources.GetPen(Color.FromArgb(128, Color.Green), (double)(5.0 * this.zoom + 1.0));
                                      global_drawing_cache.DrawLines(markPen, new Point[]{
                                        new GalriVia.PointD(markX - 10.0 * this.zoom, (double)markY)._f3327_(),
                                        new GalriVia.PointD((double)markX, markY + 8.0 * this.zoom)._f3327_(),
                                        new GalriVia.PointD((double)markX, markY + 8.0 * this.zoom)._f3327_(),
                                        new GalriVia.PointD(markX + 10.0 * this.zoom, markY - 16.0 * this.zoom)._f3327_()
                                      });
                                    }
                                    else if (line.GraphProps._f352d_(GalriVia.FTLine.LineGraphics.SpecialState.IncorrectDefect))
                                    {
                                      int markX = (int)((markRect.X + markRect.Width / 2) * zoom_) + location.X;
                                      int markY = (int)((markRect.Y + markRect.Height / 2) * zoom_) + location.Y;
                                      Pen markPen = SharedResources.GetPen(Color.FromArgb(128, Color.Red), (double)(5.0 * this.zoom + 1.0));
                                      global_drawing_cache.DrawLines(markPen, new Point[]{
                                        new GalriVia.PointD(markX - 10.0 * this.zoom, markY - 10.0 * this.zoom)._f3327_(),
                                        new GalriVia.PointD(markX + 10.0 * this.zoom, markY + 10.0 * this.zoom)._f3327_(),
                                        new GalriVia.PointD((double)markX, (double)markY)._f3327_(),
                                        new GalriVia.PointD(markX - 10.0 * this.zoom, markY + 10.0 * this.zoom)._f3327_(),
                                        new GalriVia.PointD(markX + 10.0 * this.zoom, markY - 10.0 * this.zoom)._f3327_()
                                      });
                                    }
                                  }
                                  catch
                                  {
                                  }
                                }
                                }
                              }
                            }
                            SharedResources.global_drawing_cache = null;
                          }
                        }
                        catch
                        {
                        }
                      }
                    }
                  }
                  if ((object)tmp_panel == (object)DrawPanel)
                  {
                    this.circuit.DrawTerminalJoinLines(graphics, new PointD((PointF)location), zoom_);
                    if (this.snapIndicatorEnabled && (object)tmp_panel == (object)DrawPanel)
                    {
                      if (this.drawStep == DrawingView._fdc1_._e41_)
                      {
                        // A point at exactly (0,0) is treated as not set yet, here and in the
                        // previews below.
                        if (this.draw_point1.X != 0.0 || this.draw_point1.Y != 0.0)
                          location = DrawSnapIndicator(graphics, location, this.draw_point1);
                      }
                      else if (this.drawStep == DrawingView._fdc1_._e42_)
                      {
                        if (this.draw_point2.X != 0.0 || this.draw_point2.Y != 0.0)
                          location = DrawSnapIndicator(graphics, location, this.draw_point2);
                      }
                      else if (this.drawStep == DrawingView._fdc1_._e43_)
                      {
                        if (this.draw_point3.X != 0.0 || this.draw_point3.Y != 0.0)
                          location = DrawSnapIndicator(graphics, location, this.draw_point3);
                      }
                    }
                    if (editMode == DrawingView.EditMode._e1f_)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_)
                      {
                        PointF pt_start = new PointF((float)(this.draw_point1.X * zoom_ + location.X), (float)(this.draw_point1.Y * zoom_ + location.Y));
                        // Until a second point exists, the preview ends at the cursor.
                        PointF pt_end = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt_end = new PointF((float)(draw_point2.X * zoom_ + location.X), (float)(draw_point2.Y * zoom_ + location.Y));
                        graphics.DrawLine(SharedResources.GetPen(Color.Black), pt_start, pt_end);
                      }
                    }
                    else if (editMode == DrawingView.EditMode._e32_)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_)
                      {
                        PointF pt_start = new PointF((float)(this.draw_point1.X * zoom_ + location.X), (float)(this.draw_point1.Y * zoom_ + location.Y));
                        PointF pt_end = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt_end = new PointF((float)(draw_point2.X * zoom_ + location.X), (float)(draw_point2.Y * zoom_ + location.Y));
                        graphics.DrawLine(SharedResources.GetPen(Color.Black), pt_start, pt_end);
                      }
                    }
                    else if (editMode == DrawingView.EditMode.DrawPolyLine)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_ && polyline_points != null && polyline_points.Count > 0)
                      {
                        PointF pt_end = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt_end = new PointF((float)(draw_point2.X * zoom_ + (double)location.X), (float)(draw_point2.Y * zoom_ + (double)location.Y));
                        // One extra slot for the trailing point at the cursor.
                        PointF[] points = new PointF[polyline_points.Count + 1];
                        for (int i = 0; i < polyline_points.Count; ++i)
                          points[i] = new PointF((float)(polyline_points[i].X * zoom_ + (double)location.X), (float)(polyline_points[i].Y * zoom_ + (double)location.Y));
                        points[polyline_points.Count] = pt_end;
                        graphics.DrawLines(SharedResources.GetPen(Color.Black), points);
                      }
                    }
                    else if (editMode == DrawingView.EditMode.DrawRectangle)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_)
                      {
                        PointF pt1 = new PointF((float)(this.draw_point1.X * zoom_ + (double)location.X), (float)(this.draw_point1.Y * zoom_ + (double)location.Y));
                        PointF pt2 = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt2 = new PointF((float)(draw_point2.X * zoom_ + (double)location.X), (float)(draw_point2.Y * zoom_ + (double)location.Y));
                        float drawSelectionX = Math.Min(pt2.X, pt1.X);
                        float drawSelectionY = Math.Min(pt2.Y, pt1.Y);
                        float drawSelectionWidth = Math.Abs(pt2.X - pt1.X);
                        float drawSelectionHeight = Math.Abs(pt2.Y - pt1.Y);
                        graphics.DrawRectangle(SharedResources.GetPen(Color.Black), drawSelectionX, drawSelectionY, drawSelectionWidth, drawSelectionHeight);
                      }
                    }
                    else if (editMode == DrawingView.EditMode.DrawCircle)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_)
                      {
                        PointF pt1 = new PointF((float)(this.draw_point1.X * zoom_ + location.X), (float)(this.draw_point1.Y * zoom_ + location.Y));
                        PointF pt2 = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt2 = new PointF((float)(draw_point2.X * zoom_ + location.X), (float)(draw_point2.Y * zoom_ + location.Y));
                        // Circle radius is the distance from the centre to the second point.
                        float radius = (float)FTCompare.Distance(pt1, new PointF(pt2.X, pt2.Y));
                        graphics.DrawEllipse(SharedResources.GetPen(Color.Black), pt1.X - radius, pt1.Y - radius, 2f * radius, 2f * radius);
                      }
                    }
                    else if (editMode == DrawingView.EditMode.DrawEllipse)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_)
                      {
                        PointF pt1 = new PointF((float)(this.draw_point1.X * zoom_ + (double)location.X), (float)(this.draw_point1.Y * zoom_ + (double)location.Y));
                        PointF pt2 = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt2 = new PointF((float)(draw_point2.X * zoom_ + (double)location.X), (float)(draw_point2.Y * zoom_ + (double)location.Y));
                        // Only the horizontal distance sets the radius, so this step previews a
                        // circle.
                        float radius = (float)Math.Abs((double)pt1.X - (double)pt2.X);
                        graphics.DrawEllipse(SharedResources.GetPen(Color.Black), pt1.X - radius, pt1.Y - radius, 2f * radius, 2f * radius);
                      }
                      else if (drawStep == DrawingView._fdc1_._e43_ || drawStep == DrawingView._fdc1_._e44_)
                      {
                        PointF pt1 = new PointF((float)(this.draw_point1.X * zoom_ + (double)location.X), (float)(this.draw_point1.Y * zoom_ + (double)location.Y));
                        PointF pt2 = ptm;
                        if (draw_point3.X != 0.0 || draw_point3.Y != 0.0)
                          pt2 = new PointF((float)(draw_point3.X * zoom_ + (double)location.X), (float)(draw_point3.Y * zoom_ + (double)location.Y));
                        // X radius comes from the fixed second point, Y radius from the cursor or
                        // third point.
                        float radius_x = (float)Math.Abs((double)pt1.X - (draw_point2.X * zoom_ + (double)location.X));
                        float radius_y = (float)Math.Abs((double)pt1.Y - (double)pt2.Y);
                        graphics.DrawEllipse(SharedResources.GetPen(Color.Black), pt1.X - radius_x, pt1.Y - radius_y, 2f * radius_x, 2f * radius_y);
                      }
                    }
                    else if (editMode == DrawingView.EditMode._e2d_ || editMode == DrawingView.EditMode._e2e_ || editMode == DrawingView.EditMode._e2f_)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_ || drawStep == DrawingView._fdc1_._e43_)
                      {
                        PointF pt_end = ptm;
                        PointF pt3 = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt_end = new PointF((float)(draw_point2.X * zoom_ + location.X), (float)(draw_point2.Y * zoom_ + location.Y));
                        if (draw_point3.X != 0.0 || draw_point3.Y != 0.0)
                          pt3 = new PointF((float)(draw_point3.X * zoom_ + location.X), (float)(draw_point3.Y * zoom_ + location.Y));
                        PointD pt1 = new PointD((double)this.draw_point1.X * zoom_ + location.X, (double)this.draw_point1.Y * zoom_ + location.Y);
                        PointD pt2 = new PointD(pt_end);
                        PointD pt3_ = new PointD(pt3);
                        double angle = 0.0;
                        if (drawStep == DrawingView._fdc1_._e42_)
                          pt3_ = pt2;
                        if (editMode == DrawingView.EditMode._e2e_ || editMode == DrawingView.EditMode._e2f_)
                        {
                          if (editMode == DrawingView.EditMode._e2e_)
                            angle = 90.0;
                          else
                            angle = 360.0 - Math.Atan2(pt2.Y - pt1.Y, pt2.X - pt1.X) / Math.PI * 180.0;
                          // Rotates the points by -angle into the shape's local frame. The corners
                          // below are rotated back by +angle.
                          double x1 = FTObject._f3595_(1, -angle, pt2.X - pt1.X, pt2.Y - pt1.Y) + pt1.X;
                          double y1 = FTObject._f3595_(0, -angle, pt2.X - pt1.X, pt2.Y - pt1.Y) + pt1.Y;
                          pt2 = new PointD(x1, y1);
                          double x = FTObject._f3595_(1, -angle, pt3_.X - pt1.X, pt3_.Y - pt1.Y) + pt1.X;
                          double y = FTObject._f3595_(0, -angle, pt3_.X - pt1.X, pt3_.Y - pt1.Y) + pt1.Y;
                          pt3_ = new PointD(x, y);
                        }
                        // Combines the local X of point 2 and the local Y of point 3 to get the
                        // fourth corner; pt6 lies on the local Y axis.
                        double pt4_x = FTObject._f3595_(1, angle, pt2.X - pt1.X, pt3_.Y - pt1.Y) + pt1.X;
                        double pt4_y = FTObject._f3595_(0, angle, pt2.X - pt1.X, pt3_.Y - pt1.Y) + pt1.Y;
                        double pt2_x = FTObject._f3595_(1, angle, pt2.X - pt1.X, pt2.Y - pt1.Y) + pt1.X;
                        double pt2_y = FTObject._f3595_(0, angle, pt2.X - pt1.X, pt2.Y - pt1.Y) + pt1.Y;
                        double pt6_x = FTObject._f3595_(1, angle, 0.0, pt3_.Y - pt1.Y) + pt1.X;
                        double pt6_y = FTObject._f3595_(0, angle, 0.0, pt3_.Y - pt1.Y) + pt1.Y;
                        graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)pt1.X, (float)pt1.Y, (float)pt6_x, (float)pt6_y);
                        graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)pt2_x, (float)pt2_y, (float)pt4_x, (float)pt4_y);
                        graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)pt6_x, (float)pt6_y, (float)pt4_x, (float)pt4_y);
                      }
                    }
                    else if (editMode == DrawingView.EditMode._e31_)
                    {
                      PointF secondPoint = ptm;
                      PointF thirdPoint = ptm;
                      if (this.draw_point2.X != 0.0 || this.draw_point2.Y != 0.0)
                        secondPoint = new PointF((float)(this.draw_point2.X * zoom_ + (double)location.X), (float)(this.draw_point2.Y * zoom_ + (double)location.Y));
                      if (this.draw_point3.X != 0.0 || this.draw_point3.Y != 0.0)
                        thirdPoint = new PointF((float)(this.draw_point3.X * zoom_ + (double)location.X), (float)(this.draw_point3.Y * zoom_ + (double)location.Y));
                      PointD p1 = new PointD((double)this.draw_point1.X * zoom_ + (double)location.X, (double)this.draw_point1.Y * zoom_ + (double)location.Y);
                      PointD p2 = new PointD((PointF)secondPoint);
                      PointD p3 = new PointD((PointF)thirdPoint);
                      graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
                      // The second segment stays horizontal, at the height of the second point.
                      graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)p2.X, (float)p2.Y, (float)p3.X, (float)p2.Y);
                    }
                    else if (editMode == DrawingView.EditMode._e30_)
                    {
                      if (drawStep == DrawingView._fdc1_._e42_ || drawStep == DrawingView._fdc1_._e43_ || drawStep == DrawingView._fdc1_._e44_)
                      {
                        PointF pt_end = ptm;
                        PointF pt3 = ptm;
                        if (draw_point2.X != 0.0 || draw_point2.Y != 0.0)
                          pt_end = new PointF((float)(draw_point2.X * zoom_ + (double)location.X), (float)(draw_point2.Y * zoom_ + (double)location.Y));
                        if (draw_point3.X != 0.0 || draw_point3.Y != 0.0)
                          pt3 = new PointF((float)(draw_point3.X * zoom_ + (double)location.X), (float)(draw_point3.Y * zoom_ + (double)location.Y));
                        PointD pt1 = new PointD((double)this.draw_point1.X * zoom_ + (double)location.X, (double)this.draw_point1.Y * zoom_ + (double)location.Y);
                        PointD pt2 = new PointD(pt_end);
                        PointD pt3_ = new PointD(pt3);
                        if (drawStep == DrawingView._fdc1_._e42_)
                          pt3_ = pt2;
                        if (drawStep != DrawingView._fdc1_._e44_)
                        {
                          graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)pt1.X, (float)pt1.Y, (float)pt2.X, (float)pt2.Y);
                          graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)pt1.X, (float)pt1.Y, (float)pt3_.X, (float)pt3_.Y);
                        }
                        else
                        {
                          try
                          {
                            PointF pt4_ = ptm;
                            if (draw_point4.X != 0.0 || draw_point4.Y != 0.0)
                              pt4_ = new PointF((float)(draw_point4.X * zoom_ + location.X), (float)(draw_point4.Y * zoom_ + location.Y));
                            PointD pt4 = new PointD(pt4_);
                            double radius = FTCompare.Distance(pt1, pt4);
                            RectangleD ellipse = new RectangleD(new PointD(pt1.X - radius, pt1.Y - radius), new GalriVia.SizeD(2.0 * radius, 2.0 * radius));
                            if (ellipse.Height > 0.0 && ellipse.Width > 0.0)
                            {
                              double start_angle = Math.Atan2(pt2.Y - pt1.Y, pt2.X - pt1.X) / Math.PI * 180.0;
                              double sweep_angle = Math.Atan2(pt3_.Y - pt1.Y, pt3_.X - pt1.X) / Math.PI * 180.0;
                              double mid_angle = Math.Atan2(pt4.Y - pt1.Y, pt4.X - pt1.X) / Math.PI * 180.0;
                              // Wraps all three angles into 0..360. The end angle then gets 360
                              // added so it is at least the start.
                              while (start_angle < 0.0)
                                start_angle += 360.0;
                              while (sweep_angle < 0.0)
                                sweep_angle += 360.0;
                              while (mid_angle < 0.0)
                                mid_angle += 360.0;
                              if (sweep_angle < start_angle)
                                sweep_angle += 360.0;
                              double start_2_x = pt1.X + Math.Cos(start_angle * Math.PI / 180.0) * radius;
                              double start_2_y = pt1.Y + Math.Sin(start_angle * Math.PI / 180.0) * radius;
                              graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)pt2.X, (float)pt2.Y, (float)start_2_x, (float)start_2_y);
                              double end_2_x = pt1.X + Math.Cos(sweep_angle * Math.PI / 180.0) * radius;
                              double end_2_y = pt1.Y + Math.Sin(sweep_angle * Math.PI / 180.0) * radius;
                              graphics.DrawLine(SharedResources.GetPen(Color.Black), (float)pt3_.X, (float)pt3_.Y, (float)end_2_x, (float)end_2_y);
                              double sweep = sweep_angle - start_angle;
                              // The sweep direction is flipped so the arc passes through the
                              // middle point. For example, start 10, end 300 and mid 5 gives a
                              // sweep of 290, which becomes -70.
                              if (sweep > 180.0)
                              {
                                if (mid_angle >= sweep_angle - 360.0 && mid_angle <= start_angle || sweep_angle <= 360.0 && mid_angle >= sweep_angle && mid_angle <= start_angle + 360.0)
                                  sweep = -(360.0 - sweep);
                              }
                              else if (!(mid_angle >= start_angle) || !(mid_angle <= sweep_angle))
                              {
                                if (!(sweep_angle >= 360.0) || !(start_angle <= mid_angle + 360.0) || !(mid_angle + 360.0 <= sweep_angle))
                                  sweep = -(360.0 - sweep);
                              }
                              // Keeps the previewed arc angles for use after this paint.
                              arcStartAngle = start_angle;
                              arcSweepAngle = sweep;
                              graphics.DrawArc(SharedResources.GetPen(Color.Black), ellipse.ToRectangle(), (float)start_angle, (float)sweep);
                            }
                          }
                          catch
                          {
                          }
                        }
                      }
                    }
                    try
                    {
                      if (editMode == DrawingView.EditMode._e1d_ && this.drawStep == DrawingView._fdc1_._e42_ && (connector != null && connector.connection != null))
                      {
                        double startX = Math.Round(draw_point1.X, 2);
                        double startY = Math.Round(draw_point1.Y, 2);
                        PointD center1 = connector.connection.Center;
                        double endX = Math.Round(center1.X, 2);
                        center1 = connector.connection.Center;
                        double endY = Math.Round(center1.Y, 2);
                        if (FTCompare._f3bf1_(startX, endX) || FTCompare._f3bf1_(startY, endY))
                        {
                          bool isHor = FTCompare._f3bf1_(startX, endX);
                          // Draws count - 1 copies of the line, each shifted by one spacing step
                          // across its direction. Only lines whose ends align on one axis get
                          // copies.
                          for (int stp = 0; stp < ParentWnd._f2003_ - 1; ++stp)
                          {
                            double scLen = FTConvert.Value2PX(ParentWnd._f2004_, ParentWnd._f2005_, colorFactor2);
                            if (isHor)
                            {
                              startX += scLen;
                              endX += scLen;
                            }
                            else
                            {
                              startY += scLen;
                              endY += scLen;
                            }
                            graphics.DrawLine(Pens.Black, (float)((double)location.X + startX * zoom_), (float)((double)location.Y + startY * zoom_), (float)((double)location.X + endX * zoom_), (float)((double)location.Y + endY * zoom_));
                          }
                        }
                      }
                    }
                    catch
                    {
                    }
                    if (this.dragRectangleTo != null)
                    {
                      GalriVia.RectangleD realRectangle = this.dragRectangleTo.GraphProps.GetRealRect((double)location.X, (double)location.Y, zoom_);
                      global_drawing_cache._f36e0_(pen_selected, realRectangle);
                    }
                    if (this.dragRectangleFrom != null)
                    {
                      GalriVia.RectangleD realRectangle = this.dragRectangleFrom.GraphProps.GetRealRect((double)location.X, (double)location.Y, zoom_);
                      global_drawing_cache._f36e0_(pen_selected, realRectangle);
                    }
                  }
                  if (SharedResources._f2da9_ || circuit._f2da9_)
                  {
                    StringFormat format2 = new StringFormat();
                    format2.Alignment = StringAlignment.Center;
                    format2.LineAlignment = StringAlignment.Center;
                    PointF origin = new PointF(tmp_panel.ClientRectangle.Width / 2, tmp_panel.ClientRectangle.Height / 2);
                    Matrix matrix = new Matrix();
                    matrix.RotateAt(-45f, origin);
                    if (global_drawing_cache != null)
                    {
                      // Text size scales with the smaller panel side. An 800 by 600 panel gives
                      // 600 / 25 = 24.
                      int fontSize = Math.Min(DrawPanel.ClientRectangle.Width, DrawPanel.ClientRectangle.Height) / 25;
                      global_drawing_cache.AddText("FOR EDUCATIONAL PURPOSES ONLY", SharedResources.GetFont(graphics, SharedResources.default_font, fontSize, FontStyle.Bold), SharedResources.GetBrush(Color.FromArgb(128, 128, 128, 128)), (double)origin.X, (double)origin.Y, format2, matrix);
                      global_drawing_cache.Draw(graphics, 0, 0, default(RectangleD));
                      global_drawing_cache.Clear(false);
                    }
                  }
                }
                if (this.selectionRect.Height != 0)
                {
                  if (this.circuit._f2dcc_ == FTCircuit._f2dcb_.Off || this.IsSelectionAllowed())
                  {
                    RectangleD drawRec = new GalriVia.RectangleD(selectionRect.Left * this.zoom, selectionRect.Top * this.zoom, this.selectionRect.Width * this.zoom, this.selectionRect.Height * this.zoom);
                    Rectangle realRectangle = drawRec.ToRectangle();
                    realRectangle.Offset(location);
                    // Normalizes a rectangle dragged up or left to positive width and height.
                    if (realRectangle.Width < 0)
                    {
                      realRectangle.X += realRectangle.Width;
                      realRectangle.Width = -realRectangle.Width;
                    }
                    if (realRectangle.Height < 0)
                    {
                      realRectangle.Y += realRectangle.Height;
                      realRectangle.Height = -realRectangle.Height;
                    }
                    if (realRectangle.Width < 0)
                    {
                      realRectangle.X += realRectangle.Width;
                      realRectangle.Width = -realRectangle.Width;
                    }
                    if (realRectangle.Height < 0)
                    {
                      realRectangle.Y += realRectangle.Height;
                      realRectangle.Height = -realRectangle.Height;
                    }
                    if (this.editMode == DrawingView.EditMode._e15_)
                      global_drawing_cache.FillRectangle(brush_selected, realRectangle);
                    global_drawing_cache._f36e0_(pen_selected, realRectangle);
                    // Kept so other code can use the last on-screen selection rectangle.
                    this.selectionScreenRect = realRectangle;
                  }
                }
                if (this.editMode == DrawingView.EditMode._e13_ && this.resizeComponet != null)
                {
                  Rectangle clip = r;
                  foreach (FTComponent component in this.resizeComponet)
                  {
                    // Only top-level components with no _f3978_ get a resize preview.
                    if (component._f397e_ == null && component._f3978_ == null)
                    {
                      try
                      {
                        Rectangle componentRect = component.GraphProps.GetRectangle((double)location.X, (double)location.Y, zoom_);
                        componentRect.Inflate(4, 4);
                        if (clip.IntersectsWith(componentRect))
                        {
                          if (blackBackground)
                          {
                            ComponentGraphics.LayerInfo.ExtentOptions drawParams = new ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
                            drawParams.basic_unit = colorFactor2;
                            drawParams._fed1_ = blackBackground;
                            component.GraphProps.Draw(graphics, zoom_, (PointF)location, drawParams);
                          }
                          else
                            component.GraphProps.Draw(graphics, zoom_, (PointF)location, colorFactor2, true);
                        }
                        foreach (FTConnector conn in component.GetAllConnectors())
                        {
                          FTLine line = conn.line;
                          if (line != null && line.GraphProps.point != null)
                          {
                            for (int segment = 1; segment < line.GraphProps.point.Count; ++segment)
                            {
                              PointD segStart = line.Point(segment - 1);
                              PointD segEnd = line.Point(segment);
                              Rectangle segRect = new Rectangle((int)((conn.Origin.X + 5.0 + Math.Min(segStart.X, segEnd.X)) * zoom_), (int)((conn.Origin.Y + 5.0 + Math.Min(segStart.Y, segEnd.Y)) * zoom_), (int)(Math.Abs(segEnd.X - segStart.X) * zoom_), (int)(Math.Abs(segEnd.Y - segStart.Y) * zoom_));
                              segRect.Inflate(3, 3);
                              if (clip.IntersectsWith(segRect))
                              {
                                Pen linePen;
                                if (blackBackground && FTCompare.AreColorsSame(line.GraphProps.color, Color.Black))
                                  linePen = SharedResources.GetPen(zoom_, Color.White, zoom_ * line.GraphProps.thickness, line.GraphProps.style);
                                else
                                  linePen = SharedResources.GetPen(zoom_, line.GraphProps.color, zoom_ * line.GraphProps.thickness, line.GraphProps.style);
                                // Resize previews draw lines with no highlight, selection or debug
                                // data.
                                line.Draw(graphics, linePen, new GalriVia.SizeD(conn.Origin.X + 5.0, conn.Origin.Y + 5.0), 1.0, 1.0, zoom_, colorFactor2, new SizeF((PointF)location), -1, null, false, false, false, null, null, null, null, null);
                                break;
                              }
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
                // Flushes everything cached during this paint, then starts guides on an empty
                // cache.
                if (this.global_drawing_cache != null)
                  this.global_drawing_cache.Draw(graphics, 0, 0, default(RectangleD));
                this.global_drawing_cache.Clear(true);
                if (this.horizontalGuides.Count > 0 || this.verticalGuides.Count > 0)
                {
                  foreach (GalriVia.SegmentD guide in this.horizontalGuides)
                    this.global_drawing_cache.AddLine(SharedResources.GetPen(Color.Red, LineStyle.STY_DASH), (double)(int)(guide.p1.X * zoom_ + (double)location.X), (double)(int)(guide.p1.Y * zoom_ + (double)location.Y), (double)(int)(guide.p2.X * zoom_ + (double)location.X), (double)(int)(guide.p2.Y * zoom_ + (double)location.Y));
                  foreach (GalriVia.SegmentD guide in this.verticalGuides)
                    this.global_drawing_cache.AddLine(SharedResources.GetPen(Color.Red, LineStyle.STY_DASH), (double)(int)(guide.p1.X * zoom_ + (double)location.X), (double)(int)(guide.p1.Y * zoom_ + (double)location.Y), (double)(int)(guide.p2.X * zoom_ + (double)location.X), (double)(int)(guide.p2.Y * zoom_ + (double)location.Y));
                  if (global_drawing_cache != null)
                    global_drawing_cache.Draw(graphics, 0, 0, default(RectangleD));
                  global_drawing_cache.Clear(true);
                }
                ParentWnd.RepaintOverviewWindow();
              }
            }
            catch
            {
            }
          }
          // While this flag is set, nothing reaches the screen and the buffer is just released.
          if (!SharedResources._f3376_)
          {
            buffer.Render();
            buffer.Render(e.Graphics);
          }
        }
        catch
        {
        }
        if (buffer != null)
          buffer.Dispose();
        // Clears the published paint origin even when an exception was swallowed above.
        SharedResources._f3382_ = new Point();
      }
      catch
      {
      }
    }
    private double arcStartAngle { get { return _febe_; } set { _febe_ = value; } }
    private double arcSweepAngle { get { return _febf_; } set { _febf_ = value; } }
    public Rectangle selectionScreenRect;
  } // DrawingView
}
