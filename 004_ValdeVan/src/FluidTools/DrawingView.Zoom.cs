using System;
using System.Drawing;
using System.Windows.Forms;

using FTModule;

using GalriVia;

using TBN.TextTools;
using FTControls;
namespace FluidTools
{
	public partial class DrawingView : System.Windows.Forms.Form
    {
        public void _fe6f_(DrawingView.EditMode em, DrawingView._fdc1_ emm, GalriVia.FTConnector con, GalriVia.FTConnector tri, GalriVia.FTComponent lp1, GalriVia.FTComponent lp2, GalriVia.PointD p1, System.Drawing.Point offset)
        {
            _fdbf_ = em;
            _fdc7_ = emm;
            _fe0d_ = con;
            _fe0e_ = tri;
            _fe29_ = lp1;
            _fe2a_ = lp2;
            _fdc3_ = p1;

            _fdb7_ = true;
            _fdba_ = new System.Drawing.Rectangle(offset.X, offset.Y, 0, 0);
        } 
        
        public void _fe70_(DrawingView.EditMode em, DrawingView._fdc1_ emm, GalriVia.FTLine hl, int si, GalriVia.FTComponent lp1, GalriVia.FTComponent lp2, System.Drawing.Point offset)
        {
            _fdbf_ = em;
            _fdc7_ = emm;
            _fe10_ = hl;
            _fe11_ = si;
            _fe29_ = lp1;
            _fe2a_ = lp2;
            _fdb7_ = true;
            _fdba_ = new System.Drawing.Rectangle(offset.X, offset.Y, 0, 0);
        }
        public void InvalidateAllViews(bool force_refresh)
        {
            try
            {
                if (_fdac_ != null)
                {
                    ParentWnd.InvalidateAllViews(_fdac_, force_refresh);
                }
            }
            catch { }
        }
        public void InvalidateAllViews(GalriVia.RectangleD rect, bool force_refresh)
        {
            ParentWnd.InvalidateAllViews(_fdac_, rect, force_refresh);
        }
        public void InvalidateAllViews(RectangleD[] rects, bool force_refresh)
        {
            try
            {
                InvalidateAllViews(force_refresh);
            }
            catch { }
        }
        public void _fe71_(bool force_refresh)
        {
            ParentWnd._fe71_(_fdac_, force_refresh);
        }
        public void _fe72_()
        {
            if (_fdce_ == DrawingView.ViewKind._e48_)
            {
                UpdatePartsListView(true);
            }
            else
            {
                this.Invalidate();
            }
        }
        public double ZoomToActualSize()
        {
                double zoom_factor = 1;
                if (GalriVia.SharedResources.dpi_scale > 1.05)
                {
                    zoom_factor = GalriVia.SharedResources.dpi_scale;
                }

                return Zoom(zoom_factor, false);
        }
        public double Zoom(double new_zoom, bool center_mouse_cursor)
        {
            return Zoom(new_zoom, center_mouse_cursor, new PointD());
        }
        public double Zoom(double new_zoom, bool center_mouse_cursor, GalriVia.PointD scroll_offset)
        {
            _fdcc_ = false;
            // Requests outside the allowed zoom range are ignored completely. The current zoom is
            // returned without touching the offset.
            if (new_zoom <= _fdae_ && new_zoom >= _fdad_)
            {
                double v_old = zoom;
                GalriVia.PointD v_old_offs = _fe60_;

                /* Position der Maus */
                Point pMouse = System.Windows.Forms.Cursor.Position;

                if (!center_mouse_cursor || ParentWnd.FindDrawingViewAtPoint(pMouse) != this)
                    pMouse = new Point(DrawPanel.ClientRectangle.Width / 2, DrawPanel.ClientRectangle.Height / 2);
                else
                    pMouse = DrawPanel.PointToClient(pMouse);


                // Document-space point under the cursor: screen position minus the old offset,
                // divided by the old zoom. Example: mouse at 400, offset 100, zoom 2 gives 150.
                double x_move = (pMouse.X - v_old_offs.X) / v_old;
                double y_move = (pMouse.Y - v_old_offs.Y) / v_old;

                /* Kurzes Anhalten bleibt stabil */
                if (_fe75_)
                {
                    // If the mouse moved less than 8 pixels since the last wheel zoom, the stored
                    // document point is reused, so repeated zooming near a clamped edge does not
                    // drift.
                    if (Math.Abs(pMouse.X - _fe74_.X) < 8 && Math.Abs(pMouse.Y - _fe74_.Y) < 8)
                    {
                        x_move = last_zoom_mouse_pos.X;
                        y_move = last_zoom_mouse_pos.Y;
                    }
                    else
                    {
                        _fe75_ = false;
                    }
                }

                _fe74_ = pMouse;

                // New screen offset that keeps the same document point under the cursor. Example:
                // point 150 at new zoom 2.5 with mouse at 400 gives x_neu 25, so the offset
                // becomes -25.
                double x_neu = -x_move * new_zoom + pMouse.X;
                double y_neu = -y_move * new_zoom + pMouse.Y;

                // Converts back to document space under the new zoom. This value is remembered as
                // the anchor for the next stable zoom step.
                double x_invers = (pMouse.X - x_neu) / new_zoom;
                double y_invers = (pMouse.Y - y_neu) / new_zoom;


                GalriVia.PointD new_offset = new GalriVia.PointD(-x_neu, -y_neu);

                new_offset.Offset(scroll_offset);

                if (center_mouse_cursor)
                {
                    // A negative offset means the view was pushed past the drawing origin. The
                    // anchor is then frozen, and the next zoom near the same spot reuses the last
                    // stored point.
                    if (new_offset.X < 0 || new_offset.Y < 0)
                    {
                        _fe75_ = true;
                    }
                    else
                    {
                        last_zoom_mouse_pos = new GalriVia.PointD(x_invers, y_invers);
                    }
                }
                
                return SetZoomAndOffset(new_zoom, new_offset, true);
            }
            return zoom;

        }
        public double ZoomIn(bool center_mouse_cursor)
        {
            // Each wheel step scales the zoom by a factor of 1.25, clamped to the maximum.
            // Example: 1.0 becomes 1.25, then 1.5625.
            double new_zoom = zoom * 1.25;
            if (new_zoom > _fdae_)
            {
                new_zoom = this._fdae_;
            }

            Zoom(new_zoom, center_mouse_cursor);

            return zoom;
        }
        public double ZoomOut(bool center_mouse_cursor)
        {
            // Each step divides the zoom by 1.25, clamped to the minimum, so a zoom in followed by
            // a zoom out returns to the same value.
            double new_zoom = zoom / 1.25;
            if (new_zoom < _fdad_)
            {
                new_zoom = _fdad_;
            }

            Zoom(new_zoom, center_mouse_cursor);
            return zoom;
        }
       
		public bool _fe7b_(System.Windows.Forms.MouseEventArgs e)
		{
            try
			{ 
				_fdcc_ = false;

                Keys KeyShiftControl = Keys.Shift;
                if (ParentWnd.ZoomKey == Keys.Shift)
                {
                    KeyShiftControl = Keys.Control;
                }

				// Only the Shift and Control bits are compared. The configured zoom key zooms, and
				// the other key of the pair scrolls horizontally.
				if((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == ParentWnd.ZoomKey)
				{
                    // Wheel events that arrive less than 50 ms after the previous one are consumed
                    // but ignored. This throttles zooming on fast or high-resolution wheels.
                    if (m_Stopwatch.ElapsedMilliseconds < 50)
                    {
                        return true;
                    }

                    m_Stopwatch.Restart();

                    int Delta = e.Delta;

                    if (ParentWnd._f1aa9_._f2595_)
                    {
                        /* reverse mouse wheel */
                        Delta *= -1;
                    }

					if (Delta > 0)
					{
                        ZoomIn(true);
					}
					else
					{
                        ZoomOut(true);
					}

                }
                else if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == KeyShiftControl)
				{
                    // Horizontal scrolling uses a shorter throttle of 10 ms.
                    if (m_Stopwatch.ElapsedMilliseconds < 10)
                    {
                        return true;
                    }

                    m_Stopwatch.Restart();

                    // The stored offset is negated here. The view position is its negation, so the
                    // wheel delta shifts the view horizontally.
                    _fe60_ = new GalriVia.PointD(-_fe60_.X - e.Delta, -_fe60_.Y);
				}
                else
                {
					// Without the matching modifier keys the event is reported as unhandled, so
					// the default vertical scrolling can take it.
					return false;
				}

				if (SharedResources._f2da9_ || _fdac_._f2da9_)
				{
                    if (DrawPanel != null)
                    {
                        DrawPanel.Invalidate(true);

                        DrawPanel.Update();
                    }
                }

                UpdateRulers();

				return true; 
			} 
            catch { }
			 
			return false;
		}
		//------------------------------------------------------------------- 
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{ 
            try
            {
                DrawPanel._fe7b_(e);
            }
            catch { }

		} 
		//------------------------------------------------------------------- 
		public GalriVia.PointD _fe7c_(GalriVia.SizeD Delta)
		{
			_fe60_ = new GalriVia.PointD(-_fe60_.X - Delta.Width, -_fe60_.Y - Delta.Height);
            
            ParentWnd._f1aeb_();
            return _fe60_;
        }
            //------------------------------------------------------------------- 
        public double SetZoomAndOffset(double new_zoom, GalriVia.PointD new_offset, bool update_ribbon_zoom_slider = true)
		{ 
			try
			{ 
				// Zoom does not apply while the parts-list view is shown. The current zoom is
				// returned unchanged.
				if (_fdce_ == DrawingView.ViewKind._e48_)
				{
					return zoom;
				}

				double v_old = zoom;
				GalriVia.PointD v_old_offs = _fe60_;

				/*
				 * set new zoom
				 */ 
				new_zoom = Math.Min(Math.Max(new_zoom, this._fdad_), this._fdae_);
				// The early exit compares against the negated stored offset, because callers pass
				// the view position, not the stored offset.
				if(FTCompare._f3bf1_(new_zoom, v_old) && FTCompare._f3bf1_(new_offset, new PointD(-v_old_offs.X, -v_old_offs.Y)))
				{
					/* zoom does not change at all */
					return v_old;
				}

                if (new_zoom >= _fdad_ && new_zoom <= _fdae_)
                {
                    SaveZoomState();

                    // Zoom values within comparison tolerance of a whole number are snapped to it.
                    // For example, 1.9999999 becomes 2.
                    if (FTCompare._f3bf1_(new_zoom, (float)(int)(new_zoom + 0.5f)))
                    {
                        new_zoom = (int)(new_zoom + 0.5f);
                    }

                    zoom = new_zoom;
                }
				
				// This is the offset the old view would have after pure rescaling. It is only
				// replaced when the caller asks for something different.
				bool offset_changed = !FTCompare._f3bf1_(new_offset.X, -v_old_offs.X * zoom / v_old) || !FTCompare._f3bf1_(new_offset.Y, -v_old_offs.Y * zoom / v_old);

                // The scroll area covers the larger of the page size plus 10, the configured
                // minimum, and the drawing extent plus 5 percent. This keeps every part reachable
                // by scrolling.
                double width = Math.Max(_fdaf_, _fdac_._f26b1_.WidthPx + 10);
                double height = Math.Max(_fdb0_, _fdac_._f26b1_.HeightPx + 10);

                RectangleD extent = this._fdac_.GetRealExtent();

                width = Math.Max(width, extent.Right * 1.05);
                height = Math.Max(height, extent.Bottom * 1.05);

                if(DrawPanel.AutoScroll)
                {
                    DrawPanel.AutoScrollMinSize = new System.Drawing.Size((int)(width * zoom), (int)(height * zoom));
                }

                this.Invalidate();

				if (offset_changed)
				{
					_fe60_ = new GalriVia.PointD(new_offset.X, new_offset.Y);
				}
				
				// An open in-place text editor is repositioned and its font rescaled, so it stays
				// over its component at the new zoom.
				if (tableCellTextBox != null && tableCellTextBox.Visible && tableCellTextBox.Tag is DrawingView.TableCellTag)
				{ 
					/* edit text box active */ 
					DrawingView.TableCellTag edit_info = (DrawingView.TableCellTag)tableCellTextBox.Tag; 

					GalriVia.FTComponent comp = FindComponent(edit_info.cellCenter.X, edit_info.cellCenter.Y, 1, out _fe26_, out _fe27_, out _fe28_, true, true, true, true, DrawPanel);
					if (comp != null)
					{
                        Rectangle text_rect = comp.GraphProps.GetRectangle(0, 0, 1);

                        tableCellPanel.Location = new PointD(text_rect.Location.X * zoom + _fe60_.X, text_rect.Location.Y * zoom + _fe60_.Y)._f3327_();
                        tableCellPanel.Size = new GalriVia.SizeD(text_rect.Size.Width * zoom, text_rect.Height * zoom)._f3327_();

                        tableCellTextBox.Font = SharedResources.GetFont(null, comp.GraphProps.text_box.font_name, comp.GraphProps.text_box.height * zoom, comp.GraphProps.text_box._f242_);
                        tableCellTextBox.Focus();
                    }
				}

				if (update_ribbon_zoom_slider && ParentWnd._f1aca_ == this)
				{ 
					ParentWnd.UpdateZoomControl(zoom); 
				}

				ParentWnd._f1aeb_();

				return zoom; 
			} 
            catch { }
			 
			return zoom; 
		} 
		//------------------------------------------------------------------- 
		public bool _fe80_() 
		{ 
			try 
			{ 
                double width = Math.Max(_fdaf_, _fdac_._f26b1_.WidthPx + 10);
                double height = Math.Max(_fdb0_, _fdac_._f26b1_.HeightPx + 10);

                RectangleD extent = this._fdac_.GetRealExtent();

				// The zoom is reapplied only when the drawing extent plus 5 percent exceeds the
				// current scroll area, so that the scroll range grows.
				if (width < extent.Right * 1.05 || height < extent.Bottom * 1.05) 
				{ 
					SetZoomAndOffset(_fdb4_(), new GalriVia.PointD(-_fe60_.X, -_fe60_.Y)); 
					return true; 
				} 
			} 
            catch { }
			 
			return false; 
		} 
		//------------------------------------------------------------------- 
		public void FitToWindow(double max_zoom) 
		{
            _fdcc_ = false;

			// On displays scaled above 105 percent, the maximum fit zoom is raised by the DPI
			// factor, matching the initial zoom used at load.
			if (SharedResources.dpi_scale > 1.05)
			{
				max_zoom *= SharedResources.dpi_scale;
			}

            // Undo recording state is captured here. It is restored at the end only if it was not
            // already active.
            bool undo_flag = _fdac_._f2f44_(false);

            // The component list is kept so it can be restored if moving parts fails partway.
            FTCircuit.ComponentList<GalriVia.FTComponent> saved_components = _fdac_.Components;

			try 
			{
                FTCircuit.ComponentList<FTComponent> real_comps = new FTCircuit.ComponentList<FTComponent>(_fdac_.Components.Count, _fdac_.basic_unit);
                FTCircuit.ComponentList<FTComponent> layer_comps = new FTCircuit.ComponentList<FTComponent>(_fdac_.Components.Count, _fdac_.basic_unit);

                foreach (FTComponent component in _fdac_.Components)
                {
                    // Layer 0 parts and layered parts are measured and moved separately. Divider
                    // ruler helper components are excluded, so they never affect the shift.
                    if(component.GraphProps.layer < 1)
                    {
                        if (component.designation != "$DIV_RULER_COMP")
                        {
                            real_comps.Add(component);
                        }
                    }
                    else
                    {
                        layer_comps.Add(component);
                    }
                }

                /* check if there are components located in the negative area and if yes, move them into the visible window area */
				GalriVia.RectangleD real_extent = FTCircuit.GetRealExtent(real_comps);
                GalriVia.RectangleD layer_extent = FTCircuit.GetRealExtent(_fdd4_, layer_comps);

				// Parts with negative coordinates are shifted so the minimum reaches 0 on each
				// negative axis. The move is recorded as one undoable action.
				if (real_extent.X < 0 || real_extent.Y < 0 || layer_extent.X < 0 || layer_extent.Y < 0)
				{ 
					_fdac_._f2fb2_();

					if (real_extent.X < 0 && real_extent.Y < 0)
                    {
                        FTCircuit.MoveObjects(real_comps, new GalriVia.PointD(-real_extent.X, -real_extent.Y), false);
                    }
					else if (real_extent.X < 0)
					{
                        FTCircuit.MoveObjects(real_comps, new GalriVia.PointD(-real_extent.X, 0), false);
					}
					else if (real_extent.Y < 0)
					{
                        FTCircuit.MoveObjects(real_comps, new GalriVia.PointD(0, -real_extent.Y), false);
					}

					if (layer_extent.X < 0 && layer_extent.Y < 0)
					{ 
						FTCircuit.MoveObjects(layer_comps, new PointD(-layer_extent.X, -layer_extent.Y), false);
					} 
					else if (layer_extent.X < 0)
					{ 
						FTCircuit.MoveObjects(layer_comps, new PointD(-layer_extent.X, 0), false);
					} 
					else if (layer_extent.Y < 0)
					{ 
						FTCircuit.MoveObjects(layer_comps, new PointD(0, -layer_extent.Y), false);
					} 

					_fdac_._f3009_("~ActionMoveObjects", true, false, -1L, false, false);

					_fdac_.SetChangedFlag();
				}

				GalriVia.RectangleD extent = _fdac_.GetRealExtent(_fdd4_);
				// A 6-unit margin is added on each side. Extents of 2 units or less are not
				// fitted, which also avoids dividing by zero.
				extent.Inflate(6, 6);

				if (extent.Width > 2 && extent.Height > 2)
				{ 
					_fdb4_();

					// The smaller axis ratio is used so the whole extent fits. It is clamped to
					// the minimum, then to max_zoom, then to the maximum.
					double zoom_x = DrawPanel.ClientRectangle.Width / extent.Width;
					double zoom_y = DrawPanel.ClientRectangle.Height / extent.Height;

					double new_zoom = Math.Min(zoom_x, zoom_y);

					if (new_zoom < _fdad_)
                    {
                        new_zoom = _fdad_;
                    }
					if (new_zoom > max_zoom)
                    {
                        new_zoom = max_zoom;
                    }
					if (new_zoom > this._fdae_)
                    {
                        new_zoom = this._fdae_;
                    }

					// The offset centres the extent: the slack between the visible width in
					// document units and the extent width is split evenly on both sides.
					SetZoomAndOffset(new_zoom, new PointD(
						(extent.X - (DrawPanel.ClientRectangle.Width / new_zoom - extent.Width) / 2) * new_zoom,
						(extent.Y - (DrawPanel.ClientRectangle.Height / new_zoom - extent.Height) / 2) * new_zoom));
				}
			} 
			catch 
			{ 
				// On any failure the saved component list is restored.
				_fdac_.Components = saved_components;
			}

			if (!undo_flag)
			{
				_fdac_._f2f46_();
			}
        }

        public void FitToWindow() 
		{
			FitToWindow (_fdae_);
		} 
		//------------------------------------------------------------------- 
		public void _fe84_() 
		{ 
			if (partsListCtrl != null)
			{ 
				SharedResources.TranslateControls(partsListCtrl); 
			} 

            if(toolStripDividerCorner != null && toolStripButtonDividerProps != null)
            {
				toolStripButtonDividerProps.ToolTipText = SharedResources.TransProg("~TabPageDividerProps");
			}

            SharedResources.TranslateControls(panelPageList);
        }

		//------------------------------------------------------------------- 
		public void SwitchView(DrawingView.ViewKind new_view, bool set_user_setting) 
		{ 
			// The parts-list view hides the drawing panel. Its control is created once and reused
			// while it exists.
			if (new_view == DrawingView.ViewKind._e48_)
			{
				SaveZoomState();

				_fdce_ = DrawingView.ViewKind._e48_;
				if (_fdac_._f2ed9_ != GalriVia.FTCircuit.DefaultView._ec8_)
				{
					if (set_user_setting)
					{ 
						/* set view as user setting if flag is set */ 
						_fdac_._f2f49_ = true;
					}
					_fdac_._f2ed9_ = GalriVia.FTCircuit.DefaultView._ec8_ ;
				}

				AutoScrollMinSize = new System.Drawing.Size(50, 50);
                if (partsListCtrl == null)
                {

                    ManageDataBase.ManageProductDataBase MngProductDB = null;

                    SharedResources.LanguageTable page_config = SharedResources.GetTranslationTable(this._fdac_, ParentWnd._f1456_(this._fdac_));

                    string db_dkid = page_config != null ? page_config.lang_file : null;

                    MngProductDB = new ManageDataBase.ManageProductDataBase(
                        ParentWnd._f132f_,
                        ParentWnd._f1ab3_,
                        new ManageDataBase.ManageProductDataBase.GetLastPathDelegate(ParentWnd.GetInitialDirectory),
                        new ManageDataBase.ManageProductDataBase.SetLastPathDelegate(ParentWnd.SetInitialDirectory),
                        new ManageDataBase.ManageProductDataBase.AddCompLibDelegate(ParentWnd.libraryWindow.AddLibraryTab),
                        new ManageDataBase.ManageProductDataBase.GetCompLibByFileNameDelegate(ParentWnd.libraryWindow.FindLibraryByFileName),
                        new ManageDataBase.ManageProductDataBase.GetLibsDelegate(ParentWnd.libraryWindow._f1351_),
                        ParentWnd._f1456_(this._fdac_),
                        true,
                        ParentWnd._f11f2_,
                        db_dkid,
                        "FluidDraw Professional",
                        ParentWnd._f1a2e_,
                        this._fdac_,
                        ParentWnd._f1aa9_._f2320_,
                        ParentWnd.libraryWindow.StandardSymbolTree,
                        ParentWnd._f1aa9_._f147e_,
                        ParentWnd._f1aa9_._f233b_,
                        ParentWnd._f1aa9_._f233a_,
                        ParentWnd._f1aa9_._f2338_,
                        ParentWnd._f1aa9_._f2339_);

                    partsListCtrl = new PartsListCtrl.PartsListControl(
                        new PartsListCtrl.GotoCrossReferenceCompDelegate(ParentWnd._f2dc_),
                        new PartsListCtrl.UpdateMenuCallBackDelegate(ParentWnd._f1aeb_),
                        new PartsListCtrl.RefreshCallBackDelegate(ParentWnd.InvalidateAllViews),
                        new PartsListCtrl.PartsListPropsCallBackDelegate(ParentWnd._c10c_),
                        new PartsListCtrl.PartsListExportCallBackDelegate(ParentWnd.CsvExportOptionsDialog),
                        new PartsListCtrl.SetCircuitViewCallBackDelegate(ShowCircuit),
                        new PartsListCtrl.ResetAllPartsListsDelegate((c, f) => ParentWnd._fe71_(c, f)),
                        new PartsListCtrl.AddRequiredShoppingBasketAttribsCallBackDelegate(ParentWnd._f1de5_),
                        new PartsListCtrl.SetChangedFlagCallBackDelegate(ParentWnd.SetChangedFlag),
                        "FluidDraw Professional",
                        -1,
                        ParentWnd._f401_,
                        MngProductDB);

                    partsListCtrl.Parent = this;
                    partsListCtrl.Dock = DockStyle.Fill;

                    SharedResources.LanguageTable page_cfg = SharedResources.GetTranslationTable(this._fdac_, ParentWnd._f1456_(this._fdac_));
                    partsListCtrl.Setup(_fdac_.PartsListSettings, _fdac_, ParentWnd._f1456_(this._fdac_), ParentWnd.ProfessionalGetCircuitDKIDBList(this._fdac_), page_cfg);
                }
                else
                {
				    partsListCtrl.Visible = true;
                }

				DrawPanel.Visible = false;

				UpdateRulersAndPageDividers(); 
			} 
			else 
			{ 
				_fdce_ = DrawingView.ViewKind._e47_;
				if (_fdac_._f2ed9_ != GalriVia.FTCircuit.DefaultView.Circuit)
				{ 
					if (set_user_setting)
					{ 
						/* set view as user setting if flag is set */ 
						this._fdac_._f2f49_ = true;
					} 
					_fdac_._f2ed9_ = GalriVia.FTCircuit.DefaultView.Circuit;
				}

				// Switching back to the circuit view disposes the parts-list control, so the next
				// switch builds a fresh one.
				if (partsListCtrl != null)
				{ 
					partsListCtrl.Dispose();
					partsListCtrl = null;
				}

                RestoreZoomState();

				DrawPanel.Visible = true;

				UpdateRulersAndPageDividers(); 
			}

			_fdac_._f3301_();

            InvalidateAllViews(false);
        } 
		//------------------------------------------------------------------- 
        public bool UpdatePartsListView(bool force_update)
		{
            if (_fdce_ == DrawingView.ViewKind._e48_ && partsListCtrl != null)
            {
                _fdac_._f2efc_(ParentWnd._f1456_(this._fdac_));

                SharedResources.LanguageTable page_config = SharedResources.GetTranslationTable(this._fdac_, ParentWnd._f1456_(this._fdac_));

                partsListCtrl.Setup(_fdac_.PartsListSettings, _fdac_, ParentWnd._f1456_(this._fdac_), ParentWnd.ProfessionalGetCircuitDKIDBList(this._fdac_), page_config);

                return true;
            }

            return false;
        }
		//------------------------------------------------------------------- 
		public void _fe90_(bool force_setup) 
		{ 
			if (_fdce_ == DrawingView.ViewKind._e48_ && partsListCtrl != null)
			{
				partsListCtrl._ff62_();
			}
		} 
		//------------------------------------------------------------------- 
		private void _fe91_(object sender, System.EventArgs e) 
		{ 
			AutoScroll = false; 
			Icon = new System.Drawing.Icon(typeof(MainFrame), "Resources.FluidTools_B.ico"); 

			if (_fdac_._f26b1_.pageFormat == GalriVia._f34b1_.WBT_NONE)
			{ 
				_fe46_ = ParentWnd._f1aa9_._fe46_; 
				_fe47_ = ParentWnd._f1aa9_._fe47_; 

				DrawPanel.AutoScrollMinSize = new System.Drawing.Size((int) _fdaf_, (int) _fdb0_); 
			} 
			else 
			{ 
				_fe46_ = false; 
				_fe47_ = false;

				DrawPanel.AutoScrollMinSize = new System.Drawing.Size(50, 50); 
				DrawPanel.AutoScroll = false;
			} 

			UpdateRulersAndPageDividers(); 

			ContextMenuCompDescr.Visible = false; 
			ContextMenuItemDeleteReferredMainObjects.Visible = true; 
			toolStripSeparatorDeleteReferredMainObjects.Visible = true; 
 
			_fdb7_ = false; 

			_fdbb_ = new System.Drawing.Rectangle(0, 0, 0, 0);

            try
            {

                _fe2b_ = LoadCursor("Cursors.CursorCon.cur");
                _fe2d_ = LoadCursor("Cursors.CursorDragCon.cur");
                _fe2e_ = LoadCursor("Cursors.CursorDropCon.cur");
                _fe2c_ = LoadCursor("Cursors.CursorLine.cur");
                _fe2f_ = LoadCursor("Cursors.CursorStop.cur");
                _fe30_ = LoadCursor("Cursors.CursorMove.cur");
                _fe31_ = LoadCursor("Cursors.CursorGrab.cur");
                _fe32_ = LoadCursor("Cursors.CursorMoveLineEnd.cur");
                _fe33_ = LoadCursor("Cursors.CursorMoveAdd.cur");
                _fe34_ = LoadCursor("Cursors.CursorZoomDetail.cur");
                _fe35_ = LoadCursor("Cursors.CursorLineMoveHor.cur");
                _fe36_ = LoadCursor("Cursors.CursorLineMoveVer.cur");
                _fe37_ = LoadCursor("Cursors.CursorSizeNS.cur");
                _fe38_ = LoadCursor("Cursors.CursorSizeWE.cur");
                _fe39_ = LoadCursor("Cursors.CursorSizeNWSE.cur");
                _fe3a_ = LoadCursor("Cursors.CursorSizeNESW.cur");
                _fe3b_ = LoadCursor("Cursors.CursorRotateComponent.cur");
                _fe3c_ = LoadCursor("Cursors.CursorNewPolyPoint.cur");
                _fe3d_ = LoadCursor("Cursors.CursorDeletePolyPoint.cur");
                _fe48_ = Cursors.Hand;

            }
            catch
            {
            }

            if (_fdac_._f26b1_.pageFormat == GalriVia._f34b1_.WBT_NONE)
            {
                _fe45_ = ParentWnd._f1aa9_._fe45_;
                _fe44_ = ParentWnd._f1aa9_._fe44_;
            }

            EditTablePopupButton.Click += new EventHandler(EditTablePopupButton_Click);
            TablePropsButton.Click += new EventHandler(TablePropsButton_Click);

            if(SharedResources.dpi_scale > 1.05)
            {
                int button_size = (int)(EditTablePopupButton.Image.Height * SharedResources.dpi_scale);
                EditTablePopupButton.Image = new System.Drawing.Bitmap(EditTablePopupButton.Image, button_size, button_size);
                TablePropsButton.Image = new System.Drawing.Bitmap(TablePropsButton.Image, button_size, button_size);
            }

            HideTableButtons();

            if (SharedResources.dpi_scale > 1.05)
			{
				// On high-DPI displays the drawing starts at the DPI factor as its zoom, so it
				// appears at physical size.
				SetZoomAndOffset(SharedResources.dpi_scale, new PointD(0, 0));
			}

            ParentWnd.UpdateProjectTabs();
            ParentWnd._f1c87_();

            // The stopwatch drives the wheel throttling, so it has to be running before the first
            // wheel event arrives.
            m_Stopwatch.Start();
        }

        #region cursors
        private Cursor LoadCursor(string cur_rsc)
        {
            Cursor ret_val = new Cursor(this.GetType(), cur_rsc);

            /*
             * HACK: Hotspot position is sometimes scaled wrong on very high resolution monitors
             */
            if (SharedResources.dpi_scale > 1.05 && ret_val.HotSpot == new Point(15, 15))
            {
                Bitmap bitmap = new Bitmap(32, 32);

                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    ret_val.DrawStretched(graphics, new Rectangle(0, 0, 32, 32));

                    ret_val = new Cursor((bitmap).GetHicon());
                }
            }

            return ret_val;
        }

        private void ApplyCursor(Cursor cur)
        {
            if(this.Cursor != cur)
            {
                this.Cursor = cur;
            }
        }

		private void ApplyCursor(DrawingView._ff46_ edge_type) 
		{ 
			Cursor edge_cur = Cursors.Default;

			if(ParentWnd._f1a98_)
			{ 
				switch(edge_type) 
				{ 
					case DrawingView._ff46_._e4a_: 
						edge_cur = Cursors.SizeNS; 
						break; 
					case DrawingView._ff46_._e4b_: 
						edge_cur = Cursors.SizeWE; 
						break; 
					case DrawingView._ff46_._e4c_: 
						edge_cur = Cursors.SizeNWSE; 
						break; 
					case DrawingView._ff46_._e4d_: 
						edge_cur = Cursors.SizeNESW; 
						break; 
				} 
			} 
			else if (ParentWnd._f1a99_)
			{
				// In the second edit state, every edge type except _e49_ shows the rotate cursor.
				if(edge_type != DrawingView._ff46_._e49_)
				{ 
					edge_cur = _fe3b_; 
				} 
			}
            
			if(this.Cursor != edge_cur)
			{
				this.Cursor = edge_cur;
			} 
		}
        #endregion

        //------------------------------------------------------------------- 
        public void UpdateRulersAndPageDividers() 
        {
            try
			{ 
				// Rulers, dividers and page tabs exist only in the circuit view.
				if (_fdce_ != DrawingView.ViewKind._e47_)
				{
					RulerH.Visible = false;
					RulerV.Visible = false;
					SplitterPanelH.Visible = false;
					SplitterPanelV.Visible = false;
					panelCorner.Visible = false;
					panelPageList.Visible = false;
					return;
				}

				/* draw view */ 
				if(!SharedResources._f3369_(SharedResources._f3363_.PageDivider))
				{ 
					_fe46_ = _fe47_ = false;
				}

				// When called from another thread, visibility changes are marshalled to the UI
				// thread.
				if (this.InvokeRequired)
				{
					RulerH.Invoke(new System.Action(() => { RulerH.Visible = _fe46_; }));
					RulerV.Invoke(new System.Action(() => { RulerV.Visible = _fe46_; }));
					SplitterPanelH.Invoke(new System.Action(() => { SplitterPanelH.Visible = _fe47_; }));
					SplitterPanelV.Invoke(new System.Action(() => { SplitterPanelV.Visible = _fe47_; }));
				}
				else
				{ 
					RulerH.Visible = RulerV.Visible = _fe46_; 
					SplitterPanelH.Visible = SplitterPanelV.Visible = panelCorner.Visible = _fe47_; 
				}

				toolStripButtonDividerProps.ToolTipText = SharedResources.TransProg("~TabPageDividerProps"); 

				pageSplitterH.StopChangedCallback = new FTControls.PageSplitter.StopsChangedCallbackDelegate(StopsChanged);

                pageSplitterH.Stops = _fdac_._f2edb_.hScale; 
				pageSplitterH.StopTexts = _fdac_._f2edb_.hDesc; 
				pageSplitterH.StopsFontName = pageSplitterV.Font.Name; 
				pageSplitterH.StopsFontSize = pageSplitterV.Font.Size; 
 
				pageSplitterV.StopChangedCallback = new FTControls.PageSplitter.StopsChangedCallbackDelegate(StopsChanged);

				pageSplitterV.Stops = _fdac_._f2edb_.vScale; 
				pageSplitterV.StopTexts = _fdac_._f2edb_.vDesc; 
				pageSplitterV.StopsFontName = pageSplitterV.Font.Name; 
				pageSplitterV.StopsFontSize = pageSplitterV.Font.Size; 
 
				/* set position of rulers and splitter */
				int left = RulerV.Visible ? RulerV.Width : 0; 
                int top = RulerH.Visible ? RulerH.Height : 0;

				SplitterPanelH.Top = top;
				SplitterPanelV.Left = left;

				panelCorner.Location = new System.Drawing.Point(left, top); 
				// When the divider panels are hidden, the corner panel falls back to a size of 28
				// by 28.
				panelCorner.Size = new System.Drawing.Size(SplitterPanelV.Visible ? SplitterPanelV.Width : 28, SplitterPanelH.Visible ? SplitterPanelH.Height : 28); 
  
				toolStripButtonDividerProps.Width = toolStripDividerCorner.Width; 
				toolStripButtonDividerProps.Height = toolStripDividerCorner.Height;

                top += (SplitterPanelH.Visible ? SplitterPanelH.Height : 0);
                left += (SplitterPanelV.Visible ? SplitterPanelV.Width : 0);

				SplitterPanelH.Left = left; 
				SplitterPanelH.Width = ClientRectangle.Width - left; 
				SplitterPanelV.Top = top; 
				SplitterPanelV.Height = ClientRectangle.Height - top; 

				int margin_top = 0; 
				int margin_left = 0; 
				int margin_right = 0; 
				int margin_bottom = 0; 

                if (this.InvokeRequired)
                {
                    DrawPanel.Invoke(new System.Action(() => { DrawPanel.Location = new System.Drawing.Point(left + margin_left, top + margin_top); }));
                }
                else
                {
                    DrawPanel.Location = new System.Drawing.Point(left + margin_left, top + margin_top); 
                }
				
				int tree_width = DidaTreeViewPanel.Visible ? DidaTreeViewPanel.Width : 0;

				int page_count = _fdac_._f2e03_();

				int page_list_height = 0;

                if (page_count > 0)
                {
                    page_list_height = panelPageList.Height;
                    panelPageList.Location = new System.Drawing.Point(left, ClientRectangle.Height - panelPageList.Height);
                    // The page tab strip spans the width left of the vertical scrollbar, and only
                    // appears when the circuit has pages.
                    panelPageList.Width = ClientRectangle.Width - left - SystemInformation.VerticalScrollBarWidth;

                    SharedResources.TranslateControls(panelPageList);

                    UpdatePageLabel();

                    if (this.InvokeRequired)
                    {
                        panelPageList.Invoke(new System.Action(() => { panelPageList.Visible = true; }));
                    }
                    else
                    {
                        panelPageList.Visible = true;
                    }

                }
                else
                {
                    if (this.InvokeRequired)
                    {
                        panelPageList.Invoke(new System.Action(() => { panelPageList.Visible = false; }));
                    }
                    else
                    {
                        panelPageList.Visible = false;
                    }
                }

                if (this.InvokeRequired)
                {
                    DrawPanel.Invoke(new System.Action(() => { DrawPanel.Size = new System.Drawing.Size(ClientRectangle.Width - left - margin_left - margin_right - tree_width, ClientRectangle.Height - top - page_list_height - margin_top - margin_bottom); }));
                }
                else
                {
                    DrawPanel.Size = new System.Drawing.Size(ClientRectangle.Width - left - margin_left - margin_right - tree_width, ClientRectangle.Height - top - page_list_height - margin_top - margin_bottom); 
                }
				
				// A pending fit request is run here, after the layout is final, with zoom capped
				// at 1.
				if (_fdcc_) 
				{ 
					_fdcc_ = false; 
					FitToWindow(1); 
				} 
			} 
			catch 
			{ 
			}

		} 
    } 
}
