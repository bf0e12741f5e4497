using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	/// <summary>
	/// Press (_f1052_) and move (_ff70_) handling of the drawing panel; the release is _f1073_. The press leaves what the
	/// release reads: the press flag _f1aa0_, the drag flag _fdb7_, the press point _fdba_ (drawing units), a pending undo
	/// entry with the positions and states before the press (_f2fb2_, ResetAllCompPositions), the edit mode a press on an object starts,
	/// and the first point and stage _fdc7_ of a drawing tool. The move drags, updates the points of the tool being drawn
	/// and the hover state (_ffdc_).
	/// </summary>
	public partial class DrawingView : System.Windows.Forms.Form
	{
		// Corners of the polyline being drawn (the release builds the line from them).
		List<PointD> _fdc6_ = new List<PointD>();
		// Pointer position of the last step of a line segment drag, in drawing units.
		PointD drag_last_point;
		// Where a drag of the books panel splitter started (-1: none).
		int splitter_drag_x = -1;

		private void DrawPanel_MouseDown(object sender, MouseEventArgs e) { _f1052_(sender, e); }
		private void DrawPanel_MouseMove(object sender, MouseEventArgs e) { _ff70_(sender, e); }
		// A press on the hover tool tip is a press on the drawing.
		private MouseEventHandler mouse_down_delegate { get { return _f1052_; } }

		private void _f1052_(object sender, MouseEventArgs e)
		{
			try
			{
				if (_fdac_ == null)
					return;
				Point offset = _fe61_;
				int mx = e.X - offset.X;
				int my = e.Y - offset.Y;
				double px = mx / zoom;
				double py = my / zoom;
				ParentWnd._f1aa0_ = true;
				_fdb7_ = true;
				_fe56_ = false;		// a drag opens its undo entry once (MoveObjects)
				_fdba_ = new Rectangle((int)px, (int)py, 0, 0);
				drag_last_point = new PointD(px, py);
				// The release records this entry or drops it, and compares with the saved positions and states.
				_fdac_._f2fb2_();
				_fdac_.ResetAllCompPositions();
				// A right button press only enters _e19_; the release ends it, which also leaves a tool.
				if ((e.Button & MouseButtons.Right) != 0)
				{
					if (_fdbf_ != EditMode.NormalMode)
						_f10e3_();
					_fdbf_ = EditMode._e19_;
					return;
				}
				if ((e.Button & MouseButtons.Left) == 0)
					return;
				if (IsPointTool(_fdbf_))
				{
					PointD p = SnapPoint(mx, my);
					if (_fdc7_ != _fdc1_._e42_ && _fdc7_ != _fdc1_._e43_ && _fdc7_ != _fdc1_._e44_)
					{
						// The first point; (0,0) marks the later points as not set yet.
						_fdc3_ = p;
						draw_point2 = draw_point3 = draw_point4 = new PointD(0, 0);
						_fdc7_ = _fdc1_._e42_;
						if (_fdbf_ == EditMode.DrawPolyLine)
						{
							_fdc6_.Clear();
							_fdc6_.Add(p);
						}
						else if (_fdbf_ == EditMode._e1d_)
							StartConnectionLine(p);
					}
					else if (_fdbf_ == EditMode.DrawPolyLine && !FTCompare._f3bf1_(p, _fdc6_[_fdc6_.Count - 1]))
						_fdc6_.Add(p);		// another corner; a press on the last corner ends the line
					else if (_fdc7_ < FinalStage(_fdbf_))
						_fdc7_++;			// the next point; the release of the last one completes the shape
				}
				else if (_fdbf_ == EditMode._e1a_ || _fdbf_ == EditMode._e1b_ || _fdbf_ == EditMode._e1c_ || _fdbf_ == EditMode._e1e_ || _fdbf_ == EditMode._e16_)
					_fdc3_ = new PointD(px, py);	// the release places (a junction of _e16_) at the press point
				else if (_fdbf_ == EditMode.NormalMode)
					PressObject(px, py);
				InvalidateAllViews(false);
			}
			catch { }
		}

		/// <summary>
		/// A press with no tool: on a free connector a connection line starts (_e10_), on a line the pressed segment is
		/// selected and dragged (_e11_), on a component it is selected (Ctrl toggles) and the selection dragged (_e12_),
		/// elsewhere an area selection starts (_e15_). Without Ctrl the selection is dropped first.
		/// </summary>
		private void PressObject(double px, double py)
		{
			bool toggle = (Control.ModifierKeys & Keys.Control) == Keys.Control;
			FTConnector con = _ff5e_(px, py, false, true, FTObject.SymbolType.NA);
			if (con != null && con.connection == null)
			{
				_fe0d_ = con;
				_fdc3_ = con.Center;
				_fdbf_ = EditMode._e10_;
				StartRubberBand(new PointD(px, py));
				return;
			}
			int segment = -1;
			FTLine line = con == null ? _ff5a_(px, py, out segment, false, null, FTObject.SymbolType.NA) : null;
			if (line != null)
			{
				if (!toggle)
					_ff61_();
				line._f353b_(FTLine.LineGraphics.State.Selected);
				line.GraphProps._f19bf_ = segment;
				_fe10_ = line;
				_fe11_ = _fe16_ = segment;
				_fdbf_ = EditMode._e11_;
				// A horizontal segment moves up and down, a vertical one sideways (MoveObjects); the cursor says which.
				_fe63_ = null;
				if (segment > 0 && segment < line.GraphProps.point.Count)
				{
					if (FTCompare._f3bf1_(line.Point(segment - 1).Y, line.Point(segment).Y))
						_fe63_ = _fe36_;
					else if (FTCompare._f3bf1_(line.Point(segment - 1).X, line.Point(segment).X))
						_fe63_ = _fe35_;
				}
				return;
			}
			FTComponent comp = con != null ? con.component : FindComponent(px, py, zoom, out _fe26_, out _fe27_, out _fe28_, false, false, true, false, DrawPanel);
			if (comp != null && (comp.GraphProps.styleFlags & FTComponent.ComponentGraphics.StyleFlags.Static) == 0 &&
			    FTCircuit.PassesSelectionFilter(comp, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer))
			{
				bool selected = comp.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected;
				if (toggle)
					comp._f353b_(selected ? FTComponent.ComponentGraphics.DrawState.Normal : FTComponent.ComponentGraphics.DrawState.Selected, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer, false);
				else if (!selected)
				{
					_ff61_();
					comp._f353b_(FTComponent.ComponentGraphics.DrawState.Selected, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer, false);
				}
				if (comp.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected)
					_fdbf_ = EditMode._e12_;
				return;
			}
			if (!toggle)
				_ff61_();
			_fdbf_ = EditMode._e15_;
		}

		private void _ff70_(object sender, MouseEventArgs e)
		{
			try
			{
				if (_fdac_ == null)
					return;
				Point offset = _fe61_;
				int mx = e.X - offset.X;
				int my = e.Y - offset.Y;
				double px = mx / zoom;
				double py = my / zoom;
				bool left = (e.Button & MouseButtons.Left) != 0;
				if (_fdbf_ == EditMode._e12_ && _fdb7_)
					DragSelection(px, py);
				else if (_fdbf_ == EditMode._e11_ && left && _fe10_ != null)
				{
					MoveObjects(px - drag_last_point.X, py - drag_last_point.Y);
					drag_last_point = new PointD(px, py);
				}
				else if ((_fdbf_ == EditMode._e15_ || _fdbf_ == EditMode._e2b_) && left)
				{
					// The rectangle from the press point; the release zooms to it (_e2b_) or selects (_e15_).
					_fdba_.Width = (int)px - _fdba_.X;
					_fdba_.Height = (int)py - _fdba_.Y;
					if (_fdbf_ == EditMode._e15_)
						MarkArea();
					DrawPanel.Invalidate();
				}
				else if (_fdbf_ == EditMode._e13_ && _fdb5_ != null)
					DragPasted(px, py);
				else if (IsPointTool(_fdbf_))
				{
					// The point of the current stage follows the pointer (before the first press: the first point).
					PointD p = SnapPoint(mx, my);
					if (_fdc7_ == _fdc1_._e42_)
						draw_point2 = p;
					else if (_fdc7_ == _fdc1_._e43_)
						draw_point3 = p;
					else if (_fdc7_ == _fdc1_._e44_)
						draw_point4 = p;
					else
						_fdc3_ = p;
					if (_fdbf_ == EditMode._e1d_ && _fe29_ != null && _fe0d_ != null)
						MoveRubberBand(p);
					TestMovingOffsetPoint();
					DrawPanel.Invalidate();
				}
				else if (_fdbf_ == EditMode._e10_ && _fe29_ != null && _fe0d_ != null)
					MoveRubberBand(new PointD(px, py));
				else if (_fdbf_ == EditMode._e16_ && _fe0d_ != null && _fe0d_.line != null && _fe0d_.line.GraphProps.point != null && _fe0d_.line.GraphProps.point.Count > 1)
				{
					// The open end of the line being drawn follows the pointer; the release adds the corner before it.
					List<PointD> points = _fe0d_.line.GraphProps.point;
					points[points.Count - 1] = new PointD(px - _fe0d_.Origin.X - 5, py - _fe0d_.Origin.Y - 5);
					InvalidateAllViews(false);
				}
				// The hover state follows the pointer, except the line of a segment drag, which the release needs (_fe10_).
				if (!(_fdbf_ == EditMode._e11_ && left))
					_ffdc_(mx, my, DrawPanel, false);
			}
			catch { }
		}

		/// <summary>
		/// Moves the selection so that it lies as far from its saved place as the pointer from the press point. The
		/// first 3 pixels are a click, not a drag.
		/// </summary>
		private void DragSelection(double px, double py)
		{
			double moved_x = 0, moved_y = 0;
			FTCircuit.ComponentList<FTComponent> selection = _fdac_.GetSelectedComponents();
			if (selection != null && selection.Count > 0)
			{
				moved_x = selection[0].GraphProps.origin.X - selection[0].GraphProps._f3603_.X;
				moved_y = selection[0].GraphProps.origin.Y - selection[0].GraphProps._f3603_.Y;
			}
			double dx = px - _fdba_.X - moved_x;
			double dy = py - _fdba_.Y - moved_y;
			if (FTCompare._f4083_(moved_x) && FTCompare._f4083_(moved_y) && Math.Abs(dx) * zoom < 3 && Math.Abs(dy) * zoom < 3)
				return;
			MoveObjects(dx, dy);
		}

		/// <summary>
		/// The pasted objects (_fdb5_) keep their offset to the pointer: each lies at its saved place moved by the
		/// pointer's way from the drop point _fdba_, snapped as a whole unless Ctrl is held.
		/// </summary>
		private void DragPasted(double px, double py)
		{
			double dx = px - _fdba_.X;
			double dy = py - _fdba_.Y;
			foreach (FTComponent c in _fdb5_)
				c.GraphProps.origin = new PointD(c.GraphProps._f3603_.X + dx, c.GraphProps._f3603_.Y + dy);
			double snap_x = 0, snap_y = 0;
			SegmentD[] guides_y;
			SegmentD[] guides_x;
			if ((Control.ModifierKeys & Keys.Control) != Keys.Control &&
			    _fdac_._f2f9d_(_fdb5_, ref snap_x, ref snap_y, out guides_y, out guides_x, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), ParentWnd._f1aa9_._f2308_(), out _fe43_, ParentWnd._f1aa9_._f2309_, _fdd4_))
			{
				foreach (FTComponent c in _fdb5_)
					c.GraphProps.origin = new PointD(c.GraphProps.origin.X + snap_x, c.GraphProps.origin.Y + snap_y);
			}
			InvalidateAllViews(false);
		}

		/// <summary>
		/// Marks what the area rectangle touches as the release will take it (components, their connectors and lines):
		/// unselected objects become _f12df_, selected ones _f12e0_; objects the rectangle no longer touches get their
		/// state back. Objects the selection filter, the Static flag or the open group (_fdd4_) exclude are left alone.
		/// </summary>
		private void MarkArea()
		{
			RectangleD area = new RectangleD(new PointD(_fdba_.X, _fdba_.Y), new PointD(_fdba_.Right, _fdba_.Bottom));
			foreach (FTComponent c in _fdac_.Components)
			{
				if ((c._f397e_ != null && c._f397e_.ID != _fdd4_) || (c._f397e_ == null && _fdd4_ > 0L))
					continue;
				if ((c.GraphProps.styleFlags & FTComponent.ComponentGraphics.StyleFlags.Static) == 0 &&
				    FTCircuit.PassesSelectionFilter(c, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer))
				{
					bool inside = c.GraphProps.GetRect().IntersectsWith(area);
					FTComponent.ComponentGraphics.DrawState state = c.GraphProps.state;
					if (inside && state == FTComponent.ComponentGraphics.DrawState.Normal)
						c.GraphProps.state = FTComponent.ComponentGraphics.DrawState._f12df_;
					else if (inside && state == FTComponent.ComponentGraphics.DrawState.Selected)
						c.GraphProps.state = FTComponent.ComponentGraphics.DrawState._f12e0_;
					else if (!inside && state == FTComponent.ComponentGraphics.DrawState._f12df_)
						c.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
					else if (!inside && state == FTComponent.ComponentGraphics.DrawState._f12e0_)
						c.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
				}
				foreach (FTConnector con in c.GetAllConnectors())
				{
					// A connector whose centre the rectangle holds (the release selects it, Delete connector takes it).
					if ((c.GraphProps.styleFlags & FTComponent.ComponentGraphics.StyleFlags.Static) == 0 &&
					    FTCircuit.PassesSelectionFilter(con, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer))
					{
						bool holds = area.Contains(con.Center);
						FTConnector.ConnectorGraphics.State con_state = con.GraphProps.state;
						if (holds && con_state == FTConnector.ConnectorGraphics.State.Normal)
							con.GraphProps.state = FTConnector.ConnectorGraphics.State._f12df_;
						else if (holds && con_state == FTConnector.ConnectorGraphics.State.Selected)
							con.GraphProps.state = FTConnector.ConnectorGraphics.State._f12e0_;
						else if (!holds && con_state == FTConnector.ConnectorGraphics.State._f12df_)
							con.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
						else if (!holds && con_state == FTConnector.ConnectorGraphics.State._f12e0_)
							con.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
					}
					FTLine line = con.line;
					if (line == null || line.connector != con || line.GraphProps.point == null || line.GraphProps.point.Count < 2 ||
					    !FTCircuit.PassesSelectionFilter(line, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer))
						continue;
					// Line points lie relative to the connector origin plus 5 (as the hover repaints them).
					PointD low = line.Point(0), high = line.Point(0);
					for (int i = 1; i < line.GraphProps.point.Count; i++)
					{
						PointD point = line.Point(i);
						low = new PointD(Math.Min(low.X, point.X), Math.Min(low.Y, point.Y));
						high = new PointD(Math.Max(high.X, point.X), Math.Max(high.Y, point.Y));
					}
					RectangleD bounds = new RectangleD(low, high);
					bounds.Offset(con.Origin.X + 5, con.Origin.Y + 5);
					bool inside = bounds.IntersectsWith(area);
					FTLine.LineGraphics.State state = line.GraphProps.state;
					if (inside && state == FTLine.LineGraphics.State.Normal)
						line.GraphProps.state = FTLine.LineGraphics.State._f12df_;
					else if (inside && state == FTLine.LineGraphics.State.Selected)
						line.GraphProps.state = FTLine.LineGraphics.State._f12e0_;
					else if (!inside && state == FTLine.LineGraphics.State._f12df_)
						line.GraphProps.state = FTLine.LineGraphics.State.Normal;
					else if (!inside && state == FTLine.LineGraphics.State._f12e0_)
						line.GraphProps.state = FTLine.LineGraphics.State.Selected;
				}
			}
		}

		/// <summary>
		/// The start of a connection line (_e1d_): a free connector of the line's kind at the point, else a junction
		/// splitting a line of that kind there, else a new line end (CreateTriConComp). The line then follows the pointer.
		/// </summary>
		private void StartConnectionLine(PointD p)
		{
			FTConnector con = _ff5e_(p.X, p.Y, false, true, currentSymbolType);
			if (con == null || con.connection != null)
			{
				int segment;
				FTLine line = _ff5a_(p.X, p.Y, out segment, true, null, currentSymbolType);
				FTComponent start;
				if (line != null)
				{
					start = line.InsertBranch(_fdac_, segment, p.X, p.Y, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
					_f10a6_(start);
				}
				else
					start = _fdac_.CreateTriConComp(currentSymbolType, p, ParentWnd._f2006_, true, _fdac_.FindComponent(_fdd4_));
				if (_fdac_.DrawingLayers._f2e4b_ == false)
					start.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
				_fdac_.SetChangedFlag();
				con = start.GetFirstMarkedConnector();
			}
			_fe0d_ = con;
			if (_fe0d_ != null)
				StartRubberBand(p);
		}

		/// <summary>
		/// While a line is drawn from _fe0d_, it ends at a helper part under the pointer (_fe29_, made by CreateHelperPart); the
		/// release takes the helper's centre as the end point and removes it (RemoveHelperPart).
		/// </summary>
		private void StartRubberBand(PointD p)
		{
			CreateHelperPart(ref _fe29_, p.X - 6, p.Y - 6, null);
			ConnectRubberBand();
		}

		private void MoveRubberBand(PointD p)
		{
			_fe0d_.Disconnect();
			_fe29_.GraphProps.origin = new PointD(p.X - 6, p.Y - 6);
			ConnectRubberBand();
			InvalidateAllViews(false);
		}

		private void ConnectRubberBand()
		{
			_fe0d_.Connect(new SetStatusTextDelegate(ParentWnd._f1c9f_), _fdac_, _fe29_.GraphProps.Layers[0].LayerConnectors[0], true, null, 0, null, 0,
			               ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_,
			               _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), null);
		}

		/// <summary>
		/// The pointer in drawing units, snapped as the release snaps a connector point (Ctrl: no snapping).
		/// </summary>
		private PointD SnapPoint(int mx, int my)
		{
			double snap_x = 0;
			double snap_y = 0;
			if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
			{
				SegmentD[] snap_lines_x;
				SegmentD[] snap_lines_y;
				_fdac_._f2f9d_((double)mx, (double)my, zoom, ref snap_x, ref snap_y, out snap_lines_x, out snap_lines_y, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit),
				               ParentWnd._f1aa9_._f2308_(), out _fe43_, ParentWnd._f1aa9_._f2309_, _fdd4_, null);
			}
			return new PointD(snap_x + mx / zoom, snap_y + my / zoom);
		}

		// The tools whose points the press sets; _fdc7_ says which point is next.
		private static bool IsPointTool(EditMode mode)
		{
			return mode == EditMode._e1d_ || mode == EditMode._e1f_ || mode == EditMode._e32_ || mode == EditMode.DrawPolyLine ||
			       mode == EditMode.DrawRectangle || mode == EditMode.DrawCircle || mode == EditMode.DrawEllipse || mode == EditMode.DrawText ||
			       mode == EditMode.DrawImage || mode == EditMode._e20_ || mode == EditMode._e21_ || mode == EditMode._e22_ || mode == EditMode._e23_ ||
			       mode == EditMode._e24_ || mode == EditMode._e25_ || mode == EditMode._e26_ || mode == EditMode._e38_ || mode == EditMode._e3d_ ||
			       mode == EditMode._e2d_ || mode == EditMode._e2e_ || mode == EditMode._e2f_ || mode == EditMode._e30_ || mode == EditMode._e31_;
		}

		// The stage of a tool's last point, as the release's click test names it: texts, tables and images take one
		// point, lines and shapes two, ellipses and linear dimensions three, arc dimensions four.
		private static _fdc1_ FinalStage(EditMode mode)
		{
			if (mode == EditMode._e30_)
				return _fdc1_._e45_;
			if (mode == EditMode.DrawEllipse || mode == EditMode._e2d_ || mode == EditMode._e2e_ || mode == EditMode._e2f_ || mode == EditMode._e31_)
				return _fdc1_._e44_;
			if (mode == EditMode._e1d_ || mode == EditMode._e1f_ || mode == EditMode._e32_ || mode == EditMode.DrawPolyLine || mode == EditMode.DrawRectangle || mode == EditMode.DrawCircle)
				return _fdc1_._e43_;
			return _fdc1_._e42_;
		}

		private void DrawPanel_MouseEnter(object sender, EventArgs e)
		{
		}

		private void DrawPanel_MouseHover(object sender, EventArgs e)
		{
		}

		private void DrawPanelForm_MouseEnter(object sender, EventArgs e)
		{
		}

		// The splitter at the edge of the books panel changes the panel's width; the window then lays out again (UpdateRulersAndPageDividers).
		private void Splitter_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				splitter_drag_x = e.X;
		}

		private void Splitter_MouseMove(object sender, MouseEventArgs e)
		{
			if (splitter_drag_x >= 0 && e.Button == MouseButtons.Left)
			{
				DidaTreeViewPanel.Width = Math.Max(Splitter.Width, DidaTreeViewPanel.Width - (e.X - splitter_drag_x));
				UpdateRulersAndPageDividers();
			}
		}

		private void Splitter_MouseUp(object sender, MouseEventArgs e)
		{
			splitter_drag_x = -1;
		}

		private void Splitter_MouseCaptureChanged(object sender, EventArgs e)
		{
			splitter_drag_x = -1;
		}

		private void Splitter_MouseEnter(object sender, EventArgs e)
		{
		}

		private void Splitter_MouseLeave(object sender, EventArgs e)
		{
		}

		private void Splitter_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		}
	}
}
