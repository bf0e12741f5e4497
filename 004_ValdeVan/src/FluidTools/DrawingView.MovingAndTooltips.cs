using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using GalriVia;

namespace FluidTools
{
    public partial class DrawingView : Form
    {

        /// <summary>
        /// Extends the list in place with each line's _component1 and its user-attribute
        /// components. This happens only for lines whose connector connects to a component already
        /// in the list. IDs already present are skipped. One that is reached through several
        /// connectors can be added more than once, because list2 itself is not checked. Any
        /// exception leaves the list as far as it got before AddRange.
        /// </summary>
        private static void SelectLineSegment(List<FTComponent> list)
        {
            try
            {
                // Set of IDs for constant-time membership checks. The indexer assignment means
                // duplicate IDs in the input do not throw.
                Dictionary<long, bool> list_IDs = new Dictionary<long, bool>(list.Count);
                foreach (FTComponent item in list)
                {
                    list_IDs[item.ID] = true;
                }
                List<FTComponent> list2 = new List<FTComponent>();
                foreach (FTComponent line in list)
                {
                    foreach (FTConnector connector in line.GetAllConnectors())
                    {
                        if (connector.line != null && connector.connection != null && connector.connection.component != null && list_IDs.ContainsKey(connector.connection.component.ID))
                        {
                            if (connector.line._component1 != null && !list_IDs.ContainsKey(connector.line._component1.ID))
                            {
                                list2.Add(connector.line._component1);
                            }
                            if (connector.line.UserAttributes != null)
                            {
                                foreach (FTComponent.ComponentAttribute attr in connector.line.UserAttributes)
                                {
                                    if (attr._comp != null && !list_IDs.ContainsKey(attr._comp.ID))
                                    {
                                        list2.Add(attr._comp);
                                    }
                                }
                            }
                        }
                    }
                }
                // Appended only after the loop, because adding to list while the foreach over it
                // runs would throw.
                list.AddRange(list2);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cap on collected redraw rectangles. Once a list holds 200, further GetMovingRect calls
        /// are skipped, and ComputeAttributeTexts stops adding its own connector rectangles.
        /// </summary>
        private const int RegionAddTest = 200;

        /// <summary>
        /// Writes the position to the status bar only while the canvas status is None. The handle
        /// point selected by _fdc7_ is preferred, and the mouse is used when that point is (0,0).
        /// </summary>
        private void TestMovingOffsetPoint()
        {
            try
            {
                if (_fdac_._f2dcc_ != FTCircuit._f2dcb_.Off)
                {
                    return;
                }
                double pos_X = _fdc3_.X;
                double pos_Y = _fdc3_.Y;
                if (_fdc7_ == _fdc1_._e42_)
                {
                    pos_X = draw_point2.X;
                    pos_Y = draw_point2.Y;
                }
                else if (_fdc7_ == _fdc1_._e43_)
                {
                    pos_X = draw_point3.X;
                    pos_Y = draw_point3.Y;
                }
                else if (_fdc7_ == _fdc1_._e44_)
                {
                    pos_X = draw_point4.X;
                    pos_Y = draw_point4.Y;
                }
                // Handles an unset point by falling back to the cursor. Client pixels are
                // converted to drawing units by removing the offset and dividing by zoom. Example:
                // mouse X 250, offset 50, zoom 2 gives 100.
                if (FTCompare.IsZero(pos_X) && FTCompare.IsZero(pos_Y))
                {
                    Point p = _fe61_;
                    Point mouse_pos = DrawPanel.PointToClient(Cursor.Position);
                    pos_X = (mouse_pos.X - p.X) / zoom;
                    pos_Y = (mouse_pos.Y - p.Y) / zoom;
                }
                FTUnitLength unit_length = ParentWnd._f1aa9_._f2314_;
                if (unit_length == FTUnitLength.Unit_Modul)
                {
                    // Unit_Modul is not shown directly. It is replaced with inches or millimetres,
                    // depending on the language version.
                    unit_length = SharedResources.IsEnglishVersion ? FTUnitLength.Unit_in : FTUnitLength.Unit_mm;
                }
                string text = string.Format(_f138_, "X={0:F3} {2}  Y={1:F3} {2}", FTConvert.PixelTo(pos_X, unit_length), FTConvert.PixelTo(pos_Y, unit_length), FTConvert.GetUnitLengthStr(unit_length));
                ParentWnd.SetStatusText(text);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Keeps an attribute text beside a line while a segment is dragged. x and y are the drag
        /// offsets, added to the origin stored at drag start (_mark_origin).
        /// </summary>
        private void MovingOffsetPoint2(double x, double y, FTComponent attrib_obj)
        {
            try
            {
                // The text's center is its marked origin plus half its rectangle size.
                PointD center = new PointD(attrib_obj.GraphProps._mark_origin);
                center.Offset(attrib_obj.GraphProps._rectangle.Width / 2, attrib_obj.GraphProps._rectangle.Height / 2);
                int vIndex;
                SegmentD seg = FTLine.GetNearestSegment(center, _fe10_.GetPaths(), out vIndex);
                // A zero-length nearest segment gets no adjustment.
                if (!(FTCompare.IsEqual(seg.p1.X, seg.p2.X) && FTCompare.IsEqual(seg.p1.Y, seg.p2.Y)))
                {
                    SegmentD preSeg = _fe10_.SearchPath(_fe16_);
                    // This reads preSeg.IsHorizontal && (p1.X equal || p2.X equal). A matching
                    // end X takes this branch only when preSeg is horizontal.
                    if (preSeg.IsHorizontal && (FTCompare.IsEqual(seg.p1.X, preSeg.p1.X) || FTCompare.IsEqual(seg.p2.X, preSeg.p2.X)))
                    {
                        attrib_obj.GraphProps.origin.Y = attrib_obj.GraphProps._mark_origin.Y + y;
                        return;
                    }
                    else if (preSeg.IsVertical && (FTCompare.IsEqual(seg.p1.Y, preSeg.p1.Y) || FTCompare.IsEqual(seg.p2.Y, preSeg.p2.Y)))
                    {
                        attrib_obj.GraphProps.origin.X = attrib_obj.GraphProps._mark_origin.X + x;
                        return;
                    }
                    // i takes only -1 and +1, so only the two path segments next to index _fe16_
                    // are checked. The range check below skips neighbours at index 0 or at or
                    // beyond the point count.
                    for (int i = -1; i <= 1; i += 2)
                    {
                        if (_fe16_ + i > 0 && _fe16_ + i < _fe10_.GraphProps.point.Count)
                        {
                            SegmentD nearPath = _fe10_.SearchPath(_fe16_ + i);
                            if (nearPath.IsHorizontal)
                            {
                                if (FTCompare.IsEqual(seg.p2.Y, nearPath.p2.Y))
                                {
                                    double min_X = Math.Min(seg.p1.X, seg.p2.X);
                                    double max_X = Math.Max(seg.p1.X, seg.p2.X);
                                    double near_min_X = Math.Min(nearPath.p1.X, nearPath.p2.X);
                                    double near_max_X = Math.Max(nearPath.p1.X, nearPath.p2.X);
                                    if (FTCompare.IsEqual(min_X, near_min_X))
                                    {
                                        // Both segments start at the same min X. The text moves
                                        // only when the center lies before seg's far end and past
                                        // the neighbour's far end. Then it is re-centred on the
                                        // neighbour's max X: origin.X = near_max_X - width/2.
                                        if (max_X <= center.X || near_max_X >= center.X)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            attrib_obj.GraphProps.origin.X = near_max_X - attrib_obj.GraphProps._rectangle.Width / 2;
                                            continue;
                                        }
                                    }
                                    else if (FTCompare.IsEqual(max_X, near_max_X))
                                    {
                                        // The mirror case: both segments share max X, and the text
                                        // snaps to the neighbour's min X when its center is past
                                        // seg's start and before the neighbour's start.
                                        if (min_X >= center.X || near_min_X <= center.X)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            attrib_obj.GraphProps.origin.X = near_min_X - attrib_obj.GraphProps._rectangle.Width / 2;
                                            continue;
                                        }
                                    }
                                    continue;
                                }
                            }
                            if (nearPath.IsVertical)
                            {
                                if (FTCompare.IsEqual(seg.p2.X, nearPath.p2.X))
                                {
                                    double min_Y = Math.Min(seg.p1.Y, seg.p2.Y);
                                    double max_Y = Math.Max(seg.p1.Y, seg.p2.Y);
                                    double near_min_Y = Math.Min(nearPath.p1.Y, nearPath.p2.Y);
                                    double near_max_Y = Math.Max(nearPath.p1.Y, nearPath.p2.Y);
                                    if (FTCompare.IsEqual(min_Y, near_min_Y))
                                    {
                                        if (max_Y <= center.Y || near_max_Y >= center.Y)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            attrib_obj.GraphProps.origin.Y = near_max_Y - attrib_obj.GraphProps._rectangle.Height / 2;
                                            continue;
                                        }
                                    }
                                    else if (FTCompare.IsEqual(max_Y, near_max_Y))
                                    {
                                        if (min_Y >= center.Y || near_min_Y <= center.Y)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            attrib_obj.GraphProps.origin.Y = near_min_Y - attrib_obj.GraphProps._rectangle.Height / 2;
                                            continue;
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
        }
        /// <summary>
        /// For each selected connector, the line is taken from the connected peer when the
        /// connector's own line or its points are missing.
        /// </summary>
        private void ComputeMovingRects(List<RectangleD> moving_rects, List<FTConnector> select_members)
        {
            foreach (FTConnector e in select_members)
            {
                FTConnector _connect = e;
                if (_connect.line == null || _connect.line.GraphProps.point == null)
                {
                    if (_connect.connection != null)
                    {
                        _connect = e.connection;
                    }
                }
                if (moving_rects != null && (moving_rects.Count < RegionAddTest) && _connect.line != null)
                {
                    // Captures the line's area before Hook moves it, so the old position gets
                    // repainted. The call after Hook adds the new area.
                    _connect.line.GetMovingRect(moving_rects);
                }
                if (_connect != null && _connect.line != null && _connect.line.GraphProps.point != null)
                {
#if OTHER_VERSION // left out: FTLine.UpdateBoundingBox of another model (no twin in this model)
                    _connect.line.UpdateBoundingBox();
#endif
                    // 0 means no owner. The owner's ID is passed to the nearest-connector search.
                    long hookId = 0;
                    if (_connect.component != null && _connect.component._OwnerObject != null)
                    {
                        hookId = _connect.component._OwnerObject.ID;
                    }
                    List<RectangleD> hookRects = _fdac_.GetConnectorNearestConnectors(_connect, false, true, hookId);
                    _connect.Hook(new SetStatusTextDelegate(ParentWnd.SetStatusText), hookRects);
                    // The bounding box is refreshed again because Hook can change the line
                    // geometry.
#if OTHER_VERSION // left out: FTLine.UpdateBoundingBox of another model (no twin in this model)
                    _connect.line.UpdateBoundingBox();
#endif
                    try
                    {
                        FTLine hookLine = _connect.line;
                        if (hookLine._component1 != null)
                        {
                            SelectAttrtibTextLine(hookLine, hookLine._component1);
                        }
                        foreach (FTComponent.ComponentAttribute attr in _connect.line._Attributes)
                        {
                            if (attr._comp != null)
                            {
                                SelectAttrtibTextLine(hookLine, attr._comp);
                            }
                        }
                    }
                    catch
                    { }
                    if (moving_rects != null && (moving_rects.Count < RegionAddTest))
                    {
                        _connect.line.GetMovingRect(moving_rects);
                    }
                }
            }
        }
        /// <summary>
        /// The segment nearest to the text is computed once per text and cached. Later drags keep
        /// following the same segment even after the geometry changes.
        /// </summary>
        private void SelectAttrtibTextLine(FTLine line, FTComponent attrib_text)
        {
            try
            {
                int idx;
                if (!display_objects_line_segment_index.TryGetValue(attrib_text, out idx))
                {
                    FTLine.GetNearestSegment(attrib_text.GraphProps.center, line.GetPaths(), out idx);
                    display_objects_line_segment_index[attrib_text] = idx;
                }
                // Index 0 is excluded, so a text attached to the first segment is never moved
                // here.
                if (idx > 0 && idx < line.GraphProps.point.Count)
                {
                    if (line.SearchPath(idx).IsVertical)
                    {
                        // A vertical segment moved sideways shifts the text in X by the difference
                        // between the segment's two point positions.
                        double d = line.GetPoint0(idx).X - line.GetPoint1(idx).X;
                        attrib_text.GraphProps.origin.X = attrib_text.GraphProps._mark_origin.X + d;
                    }
                    if (line.SearchPath(idx).IsHorizontal)
                    {
                        double d = line.GetPoint0(idx).Y - line.GetPoint1(idx).Y;
                        attrib_text.GraphProps.origin.Y = attrib_text.GraphProps._mark_origin.Y + d;
                    }
                }
            }
            catch
            {
            }
        }
        private void ComputeAttributeTexts(FTComponent c, List<RectangleD> moving_rects)
        {
            foreach (FTConnector connectable in c.GetAllConnectors())
            {
                PointD p = connectable.Origin;
                // An 18x18 area starting 4 units up-left of the connector origin. It covers the
                // connector marker for redraw.
                RectangleD rect = new RectangleD(p.X - 4, p.Y - 4, 18, 18);
                if (moving_rects.Count < RegionAddTest)
                {
                    moving_rects.Add(rect);
                }
                FTConnector _connect = connectable;
                if (_connect.line == null || _connect.line.GraphProps.point == null)
                {
                    if (_connect.connection != null)
                    {
                        _connect = connectable.connection;
                    }
                }
                if (_connect.line != null && _connect.line.GraphProps.point != null)
                {
                    _connect.line.GetMovingRect(moving_rects);
                }
            }
        }
        /// <summary>
        /// The timer Tag carries {text, location, mouse position} as an object[]. The panel and
        /// label are built lazily on the first tick, and the panel is always hidden before any new
        /// show.
        /// </summary>
        private void PopupTimerResult_Tick(Object state, System.EventArgs myEventArgs)
        {
            try
            {
                if (popupPanel == null)
                {
                    popupPanel = new Panel();
                    popupPanel.AutoSize = true;
                    popupPanel.BorderStyle = BorderStyle.FixedSingle;
                    popupLabel = new Label();
                    popupLabel.AutoSize = true;
                    popupLabel.ForeColor = Color.FromKnownColor(KnownColor.InfoText); ;
                    popupLabel.BackColor = SharedResources.IsUserProgram(SharedResources.UserProgram.FluidDrawV7) ? Color.White : Color.FromKnownColor(KnownColor.Info);
                    popupPanel.Controls.Add(popupLabel);
                    popupLabel.Dock = DockStyle.Fill;
                    popupLabel.MouseDown += mouse_down_delegate;
                    popupPanel.Visible = false;
                    DrawPanel.Controls.Add(popupPanel);
                }
                popupPanel.Hide();
                Timer tmr = (Timer)state;
                // Shows the tooltip only if the cursor is still over this drawing window.
                // Otherwise the timer is stopped.
                if ((tmr.Tag != null) && ReferenceEquals(ParentWnd.GetDrawFromPoint(Cursor.Position), this))
                {
                    object[] objs = (object[])tmr.Tag;
                    string text = (string)objs[0];
                    Point p = (Point)objs[1];
                    Point mouse_pos = (Point)objs[2];
                    popupPanel.Size = new Size(10, 10);
                    popupLabel.Text = text;
                    int width = popupLabel.Width;
                    int index = text.IndexOf('—');
                    if (index > 0)
                    {
                        // Widens the text by inserting one more '—' at the same index until the
                        // measured label width changes from the first measurement. AutoSize makes
                        // Width follow the text, so the loop ends once the added dashes make the
                        // label wider. Without a width change it would never end.
                        while (popupLabel.Width == width)
                        {
                            popupLabel.Text = popupLabel.Text.Insert(index, "—");
                        }
                    }
                    // With less than 32 px left below, the tip is flipped above the mouse
                    // position.
                    if (p.Y + popupPanel.Height + 32 > DrawPanel.ClientRectangle.Height)
                    {
                        p.Y = mouse_pos.Y - popupPanel.Height;
                    }
                    if (p.X < 0)
                    {
                        p.X = 0;
                    }
                    if (p.X + popupPanel.Width + 32 > DrawPanel.ClientRectangle.Width)
                    {
                        p.X = DrawPanel.ClientRectangle.Width - popupPanel.Width;
                    }
                    popupPanel.Location = p;
                    popupPanel.Show();
                    // Clearing Tag makes the next tick, 5 s later, close the tip instead of
                    // showing it again.
                    tmr.Interval = 5000;
                    tmr.Tag = null;
                }
                else
                {
                    CloseToolTipPanel();
                }
            }
            catch
            {
            }
        }
        public void CloseToolTipPanel()
        {
            try
            {
                // The timer is stopped before its Tag is cleared, so no pending tick reads a
                // half-reset state.
                if (popupTimer != null)
                {
                    popupTimer.Stop();
                    if (popupPanel != null)
                    {
                        popupPanel.Hide();
                    }
                    popupTimer.Tag = null;
                }
            }
            catch
            { }
        }

        public bool IsVisibleSearchControl
        {
            get
            {
                try
                {
                    return (tableCellTextBox != null) && tableCellTextBox.Visible;
                }
                catch
                {
                }
                return false;
            }
        }
        public void SearchControlPasteClipboard()
        {
            try
            {
                // Replaces the current selection in the search box. Clipboard access failures are
                // swallowed.
                if (Clipboard.ContainsText())
                {
                    tableCellTextBox.SelectedText = Clipboard.GetText();
                }
            }
            catch { }
        }
    }
}
