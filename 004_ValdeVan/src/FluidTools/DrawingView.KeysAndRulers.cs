using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using FTControls;
using FTComponentElements;
using TelriBex;
using GalriVia;
using TBN48;

namespace FluidTools
{
	public partial class DrawingView : System.Windows.Forms.Form
	{
		void CollectSelectableObjects(bool showUndesignated, bool showFluid, bool showElectric, bool showUserDefined, bool onlyMarked, bool onlyListed, string filter,
					 FTCircuit.ComponentList<FTComponent> done_comps,
					 List<RenumberItem> Components, Dictionary<long, FTComponent> comps_list,
					 List<FTLine> skippedLines, List<RenumberItem> Lines, Dictionary<long, FTLine> linesList)
		{
			Func<FTComponent.DetailedDesignation, bool> matchesSystem = (dd =>
			{
				return
					(showUndesignated && !dd._f39ce_) |
					(showUndesignated && dd._f39ce_ && dd.designating_system == FTComponent.DesignatingSystem.None) |
					(showFluid && dd._f39ce_ && dd.designating_system == FTComponent.DesignatingSystem._e1a9_) |
					(showElectric && dd._f39ce_ && dd.designating_system == FTComponent.DesignatingSystem.Electric) |
					(showUserDefined && dd._f39ce_ && dd.designating_system == FTComponent.DesignatingSystem.UserDefined);
			});


			// Any exception stops collection silently, leaving the output lists holding whatever
			// was gathered so far.
			try
			{
				if (!string.IsNullOrWhiteSpace(filter))
				{
					// The filter is upper-cased once here. Each candidate's designation is
					// upper-cased before the prefix test, so the match ignores case.
					filter = filter.ToUpper().Trim();
				}
				foreach (FTComponent c in _fdac_.Components)
				{
					bool include = RenumberComponents && matchesSystem(c._f34d7_);
					if (c.ClassType == FTObject.ObjectType._e165_)
					{
						include = false;
					}
					if (c._f3556_)
					{
						// Marked components whose designation has fewer than two characters are
						// excluded before the pattern test. This also keeps Substring(1) from
						// being taken on an empty string.
						if (c.designation.Length < 2)
						{
							include = false;
						}
						else
						{
							// The pattern also matches an empty string, so Groups[0].Length > 0 is
							// required. Because of that, only designations with at least one
							// character after the first, all digits or underscores, are excluded.
							// "K12" and "K_1" are excluded, and "K1A" is kept.
							System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(c.designation.Substring(1), @"^[\d_]*$");
							if (m.Groups.Count > 0 && m.Groups[0].Length > 0)
							{
								include = false;
							}
						}
					}
					if (onlyMarked && !c._f3556_)
					{
						include = false;
					}
					if (onlyListed && !c._f127b_)
					{
						include = false;
					}
					if (!string.IsNullOrWhiteSpace(filter))
					{
						string semid = c.designation;
						// When a detailed designation text exists, the filter is compared against
						// it instead of the plain designation.
						if (c._f34d7_._f39ce_ && c._f34d7_._f39c9_ != null)
						{
							semid = c._f34d7_._f39c9_;
						}
						if (!semid.ToUpper().StartsWith(filter))
						{
							include = false;
						}
					}
					if (!_feca_(c) || c.is_move_packed || c.attached_object != null || c.is_named_root_obj || c._f3997_ || c.is_cross_reference_object || c._f35fc_ || c._f35c4_)
					{
						include = false;
					}
					int layer = c.GraphProps.layer;
					// Layer 0 and anything outside 1..255 are never selectable. A layer that
					// exists but is not editable also excludes the object, while a missing layer
					// entry does not.
					if (layer == 0 || layer < 0 || layer > 255 || (_fdac_.DrawingLayers.Layers[layer] != null && !_fdac_.DrawingLayers.Layers[layer].editable))
					{
						include = false;
					}
					if (include)
					{
						// The dictionary keeps each ID at most once in Components, even when the
						// method is called again with the same collections.
						if (!comps_list.ContainsKey(c.ID))
						{
							Components.Add(new RenumberItem(c.ID, c.GraphProps.origin.X, c.GraphProps.origin.Y, c.GraphProps.extent.Width, c.GraphProps.extent.Height));
							comps_list.Add(c.ID, c);
						}
					}
					else
					{
						// Rejected components are still recorded so the caller can tell them apart
						// from objects it never visited.
						done_comps.Add(c);
					}

					if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7) && RenumberLines)
					{
						foreach (FTConnector cl in c.GetAllConnectors())
						{
							if (cl.line != null)
							{
								// Lines whose own component, or whose connected component, carries
								// this flag are skipped entirely. They go to neither list. A
								// failure while reading these properties is ignored, and the line
								// is then evaluated normally.
								try
								{
									if (cl.component.IsCompact)
									{
										continue;
									}
									if (cl.connection != null && cl.connection.component.IsCompact)
									{
										continue;
									}
								}
								catch
								{
								}
								FTLine l = cl.line;
								include = matchesSystem(l._f34d7_);
								if (onlyMarked && !l._f3556_)
								{
									include = false;
								}
								// Lines also count as listed when they are shown in tube or wiring
								// lists, unlike components, which only use their own flag.
								if (onlyListed && !l._f127b_ && !l.display_in_tube_or_wiring_lists)
								{
									include = false;
								}
								if (!string.IsNullOrWhiteSpace(filter))
								{
									string semid = l.designation;
									if (l._f34d7_._f39ce_ && l._f34d7_._f39c9_ != null)
									{
										semid = l._f34d7_._f39c9_;
									}
									if (!semid.ToUpper().StartsWith(filter))
									{
										include = false;
									}
								}
								layer = l.GraphProps.layer;
								if (layer == 0 || layer < 0 || layer > 255 || (_fdac_.DrawingLayers.Layers[layer] != null && !_fdac_.DrawingLayers.Layers[layer].editable))
								{
									include = false;
								}
								if (include)
								{
									if (!linesList.ContainsKey(l.ID))
									{
										PointD p1 = l.connector.Center;
										PointD p2 = l.connector.connection.Center;
										// The bounding box is normalised so width and height stay
										// non-negative whichever end comes first. For example,
										// ends (10,40) and (4,8) give the box 4,8 with size 6 by
										// 32.
										RectangleD rect = new RectangleD(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p1.X - p2.X), Math.Abs(p1.Y - p2.Y));
										Lines.Add(new RenumberItem(l.ID, rect.Left, rect.Top, rect.Width, rect.Height));
										linesList.Add(l.ID, l);
									}
								}
								else
								{
									skippedLines.Add(l);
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
		// ==============================================================================
		private void HandlePreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			// Keys claimed by the parent are marked as input keys so the form does not use them
			// for focus navigation. They then return before any move logic runs.
			if (ParentWnd.IsShortcutKey(e.KeyData))
			{
				e.IsInputKey = true;
				return;
			}

			bool moved = false;
			double step = 6.0;
			try
			{
				if (ParentWnd._f1aa9_._f230a_)
				{
					step = ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit);
				}
				else
				{
					step *= _fdac_.basic_unit;
				}
				// Clamp the step into a usable range. Below 0.1 it resets to 1, below 1 it
				// doubles, and above 1000 it halves. For example, 0.3 becomes 0.6 and then 1.2,
				// and 2500 becomes 1250 and then 625.
				while (step < 0.1)
				{
					step = 1;
				}
				while (step < 1)
				{
					step *= 2;
				}
				while (step > 1000)
				{
					step /= 2;
				}
			}
			catch
			{
				step = 6.0;
			}

			Keys ctrl = Control.ModifierKeys & Keys.Control;
			if (ctrl == Keys.Control)
			{
				// in Pixel zoomen
				try
				{
					// With Ctrl held, the step shrinks to about one screen pixel in drawing units.
					// At zoom 4 it is 0.25, and at zoom 0.5 it is capped at 1.0.
					step = Math.Min(1.0, 1.0 / this.zoom);
				}
				catch
				{
					step = 1;
				}
			}

			if (e.KeyValue == 37) // links
			{
				e.IsInputKey = true;
				MoveObjects(-step, 0);
				moved = true;
			}
			else if (e.KeyValue == 38) // oben
			{
				e.IsInputKey = true;
				MoveObjects(0, -step);
				moved = true;
			}
			else if (e.KeyValue == 39) // rechts
			{
				e.IsInputKey = true;
				MoveObjects(step, 0);
				moved = true;
			}
			else if (e.KeyValue == 40) // unten
			{
				e.IsInputKey = true;
				MoveObjects(0, step);
				moved = true;
			}
			else if (e.KeyValue == 36) // Pos1
			{
				e.IsInputKey = true;
				ParentWnd._f1e80_(sender, e);
			}
			else if (e.KeyValue == 35) // End
			{
				e.IsInputKey = true;
				ParentWnd.toolStripStatusBarZoomFitButton_Click(sender, e);
			}
			else if (e.KeyValue == 8) // Backspace
			{
				e.IsInputKey = true;
				ParentWnd.toolStripStatusBarPrintButton_Click(sender, e);
			}
			else if (e.KeyValue == 16 || e.KeyValue == 17) // Shift / Control
			{
				Invalidate();
			}

			// Only arrow keys set moved. The finishing call runs once per key press, after
			// MoveObjects has applied the offset.
			if (moved)
			{
				_fdac_._f2f44_(false);
			}
		}
		// ==============================================================================
		public void _f1191_(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// The undo entry for a keyboard move is written once, on key release, so repeated
				// arrow presses while the key is held collapse into one action. The flag is then
				// cleared for the next run.
				if (_fe56_)
				{
					_fdac_._f3009_("~ActionMoveObjects", true, false, -1);
					_fe56_ = false;
				}
				_fdac_._f2f46_();
				_fdac_.SetChangedFlag();
				ParentWnd._f1aeb_();
			}
			catch
			{
			}
		}
		// ==============================================================================
		private void DrawPanel_Changed(object sender, System.EventArgs e)
		{
			_f10e3_();
		}
		// ==============================================================================
		public void UpdatePageList()
		{
			try
			{
				if (_fdac_ == null || this.InvokeRequired)
				{
					return;
				}

				if (_fdce_ == ViewKind.RenderAlphaEllipseCache)
				{
					int nop = _fdac_._f2e03_();
					// The page list is rebuilt only when its visibility no longer matches whether
					// pages exist. Otherwise it is just refreshed.
					if (nop < 1 && panelPageList.Visible ||
						nop > 0 && !panelPageList.Visible)
					{
						UpdateRulersAndPageDividers();
					}
					else
					{
						UpdatePageLabel();
					}
				}
			}
			catch
			{
			}
		}
		// ==============================================================================
		public void UpdateRulers()
		{
			try
			{
				if (_fdac_ == null || this.InvokeRequired)
				{
					return;
				}

				if (RulerH.Visible)
				{
					RedrawHorizontalRuler();
				}
				if (RulerV.Visible)
				{
					RedrawVerticalRuler();
				}
				if (SplitterPanelH.Visible)
				{
					Point scroll = _fe61_;
					// Splitters take the scroll offset in drawing units, so pixel scroll is
					// divided by zoom.
					pageSplitterH.Offset = scroll.X / zoom;
					pageSplitterH.Zoom = zoom;
					pageSplitterH.Stops = _fdac_._f2edb_.hScale;
					pageSplitterH.StopTexts = _fdac_._f2edb_.hDesc;
				}
				if (SplitterPanelV.Visible)
				{
					Point scroll = _fe61_;
					pageSplitterV.Offset = scroll.Y / zoom;
					pageSplitterV.Zoom = zoom;
					pageSplitterV.Stops = _fdac_._f2edb_.vScale;
					pageSplitterV.StopTexts = _fdac_._f2edb_.vDesc;
				}
			}
			catch
			{
			}
		}
		// ==============================================================================
		private void RulerH_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			RedrawHorizontalRuler();

		}
		// ==============================================================================
		private void RulerV_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			RedrawVerticalRuler();
		}

		// ==============================================================================
		// horizontalen Lineal anzeigen
		private void RedrawHorizontalRuler()
		{
			try
			{
				if (_fdac_ == null || this.InvokeRequired)
				{
					return;
				}

				// Text und Markierung

				double factor = ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit);
				double py_factor = 1;

				if (RulerH.Size.Width < 1 || RulerH.Size.Height < 1) { return; }
				System.Drawing.BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
				// The shared buffer context is sized to the ruler plus one pixel so the allocation
				// fits the whole control.
				currentContext.MaximumBuffer = new Size(RulerH.Size.Width + 1, RulerH.Size.Height + 1);

				using (Graphics graph = RulerH.CreateGraphics())
				{
					BufferedGraphics bg = currentContext.Allocate(graph, RulerH.ClientRectangle);
					Graphics buffer = bg.Graphics;

					buffer.SetClip(graph.VisibleClipBounds);

					// Hintergrund
					buffer.Clear(Color.FromKnownColor(KnownColor.ControlLightLight));

					Point scroll = _fe61_;
					Point mousepos = DrawPanel.PointToClient(Cursor.Position);
					double offset = 0;
					double delta = DrawPanel.PointToScreen(DrawPanel.ClientRectangle.Location).X - RulerH.PointToScreen(RulerH.ClientRectangle.Location).X;
					double cx = mousepos.X + delta;
					Font textfont = GetRulerFont();
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					int position = 0;
					int last_text = -1;
					double last_x = -100;
					double factorN = factor * zoom;
					// Tick spacing is doubled until it is at least 36 pixels, so labels do not
					// crowd at low zoom. For example, 10 becomes 20, then 40.
					while (factorN < 36)
					{
						factorN *= 2;
					}
					Pen p = GalriVia.SharedResources.GetPen(Color.FromKnownColor(KnownColor.WindowText));
					SolidBrush b = GalriVia.SharedResources.GetBrush(Color.FromKnownColor(KnownColor.WindowText));
					// Markierungen
					for (double x = 0; x * factorN < this.RulerH.Width; x++)
					{
						double d_x = x * factorN;
						double request_x = (d_x - scroll.X - offset) / this.zoom / py_factor;
						FTUnitLength unit = ParentWnd._f1aa9_._f2301_;
						if (unit == FTUnitLength.Unit_Modul)
						{
							unit = (SharedResources._f346e_ ? FTUnitLength.Unit_Inch : FTUnitLength.Unit_Millimeters);
						}
						// The screen position is turned into a whole unit value and back to
						// pixels, so each label sits exactly on its rounded value. Ticks that
						// round to the same value are drawn only once.
						position = (int)Math.Round(GalriVia.FTConvert.UnitLengthFromPX(request_x, unit));
						d_x = GalriVia.FTConvert.Value2PX(position, unit) * py_factor * this.zoom;
						d_x += scroll.X + offset + delta;
						if (position != last_text)
						{
							// The divider is drawn halfway between this label and the previous
							// one. For the first label, last_x starts at -100, so that divider
							// falls off the left edge.
							double middle = (d_x + last_x) / 2;
							buffer.DrawString((last_text = position) + "", textfont, b, (float)(last_x = d_x), RulerH.ClientSize.Height / 2, format);
							buffer.DrawLine(p, (float)middle, 6, (float)middle, RulerH.ClientSize.Height - 8);
						}

					}
					// aktueller Mauszeiger
					double cursorx = scroll.X + offset + delta;
					buffer.DrawLine(System.Drawing.Pens.Blue, (float)(cursorx), 1, (float)(cursorx), RulerH.ClientSize.Height - 2);
					if (ParentWnd.FindDrawingViewAtPoint(Cursor.Position) == this)
					{
						buffer.DrawLine(System.Drawing.Pens.Red, (float)cx, 1, (float)cx, RulerH.ClientSize.Height - 2);
					}
					bg.Render();
					bg.Render(graph);
					bg.Dispose();
				}
			}
			catch
			{
			}
		} // redraw_horizontal_ruler

		// ==============================================================================
		private void RedrawVerticalRuler()
		{
			// vertikalen Lineal anzeigen
			try
			{
				if (_fdac_ == null || this.InvokeRequired)
				{
					return;
				}

				// Text und Markierung

				double factor = ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit);
				double py_factor = 1;

				if (RulerV.Size.Width < 1 || RulerV.Size.Height < 1) { return; }

				System.Drawing.BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
				currentContext.MaximumBuffer = new Size(RulerV.Size.Width + 1, RulerV.Size.Height + 1);

				using (Graphics graph = RulerV.CreateGraphics())
				{
					BufferedGraphics bg = currentContext.Allocate(graph, RulerV.ClientRectangle);
					Graphics buffer = bg.Graphics;

					buffer.SetClip(graph.VisibleClipBounds);

					// Hintergrund
					buffer.Clear(Color.FromKnownColor(KnownColor.ControlLightLight));

					Point scroll = _fe61_;
					Point mousepos = DrawPanel.PointToClient(Cursor.Position);
					double offset = 0;
					double delta = DrawPanel.PointToScreen(DrawPanel.ClientRectangle.Location).Y - RulerV.PointToScreen(RulerV.ClientRectangle.Location).Y;
					double cy = mousepos.Y + delta;

					Font textfont = GetRulerFont();
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					int position = 0;
					int last_text = -1;
					double last_y = -100;
					double factorN = factor * zoom;
					// Same minimum 36-pixel spacing as the horizontal ruler.
					while (factorN < 36)
					{
						factorN *= 2;
					}

					Pen p = GalriVia.SharedResources.GetPen(Color.FromKnownColor(KnownColor.WindowText));
					SolidBrush b = GalriVia.SharedResources.GetBrush(Color.FromKnownColor(KnownColor.WindowText));
					// Markierungen
					for (double y = 0; y * factorN < this.RulerV.Height; y++)
					{
						double d_y = y * factorN;
						double request_y = (d_y - scroll.Y - offset) / this.zoom / py_factor;
						FTUnitLength unit = ParentWnd._f1aa9_._f2301_;
						if (unit == FTUnitLength.Unit_Modul)
						{
							unit = (SharedResources._f346e_ ? FTUnitLength.Unit_Inch : FTUnitLength.Unit_Millimeters);
						}
						position = (int)Math.Round(GalriVia.FTConvert.UnitLengthFromPX(request_y, unit));
						d_y = GalriVia.FTConvert.Value2PX(position, unit) * py_factor * this.zoom;
						d_y += scroll.Y + offset + delta;
						if (position != last_text)
						{
							// Dividers fall midway between adjacent labels, as on the horizontal
							// ruler.
							double middle = (d_y + last_y) / 2;
							buffer.DrawString((last_text = position) + "", textfont, b, this.RulerV.ClientSize.Width / 2, (float)(last_y = d_y), format);
							buffer.DrawLine(p, RulerV.ClientSize.Width - 8, (float)middle, 6, (float)middle);
						}

					}
					// aktueller Mauszeiger
					double cursory = scroll.Y + offset + delta;
					buffer.DrawLine(System.Drawing.Pens.Blue, 1, (float)cursory, RulerV.ClientSize.Width - 2, (float)cursory);
					if (ParentWnd.FindDrawingViewAtPoint(Cursor.Position) == this)
					{
						buffer.DrawLine(System.Drawing.Pens.Red, 1, (float)cy, this.RulerV.ClientSize.Width - 2, (float)cy);
					}
					bg.Render();
					bg.Render(graph);
					bg.Dispose();
				}
			}
			catch
			{
			}
		} // redraw_vertical_ruler
		// ==============================================================================
		private void DrawPanel_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			if (GalriVia.SharedResources._f2da9_ || _fdac_._f2da9_)
			{
				if (DrawPanel != null)
				{
					DrawPanel.Invalidate(true);
					DrawPanel.Update();
				}
			}

			UpdateRulers();
		}
		// ==============================================================================
		private void DrawPanel_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			_f10db_(sender, e);
		}
		// ==============================================================================
		private void DrawPanel_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			HandlePreviewKeyDown(sender, e);
		}
		// ==============================================================================
		private void DrawPanel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			_f1191_(sender, e);
		}
		private void DrawPanel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			View_KeyDown(sender, e);
		}
		private void StopsChanged(Object sender, double[] tab_stops)
		{
			// Two clones are taken so the previous division can be restored if the user declines
			// to edit the dividers.
			GalriVia.PageDivisionData old_pd = _fdac_._f2edb_.Clone();
			GalriVia.PageDivisionData new_pd = _fdac_._f2edb_.Clone();
			try
			{
				if (sender == pageSplitterH)
				{
					new_pd.hScale = tab_stops;
					int len = new_pd.hDesc.Length;
					GalriVia.PageDivisionData.DividerCountMode fix = GalriVia.PageDivisionData.DetectMode(new_pd.hDesc);
					bool alpha = new_pd.HDescDescending;
					// The start label for regenerating names is the last existing name when alpha
					// is set, otherwise the first. The count is one less than the number of stops,
					// since n stops bound n-1 fields.
					string first = new_pd.hDesc[0];
					if (alpha)
					{
						first = new_pd.hDesc[len - 1];
					}
					string[] names = GalriVia.PageDivisionData.MakeEnumStrings(tab_stops.Length - 1, first, fix, alpha, new_pd._f2a37_);
					new_pd.hDesc = names;
					pageSplitterH.StopTexts = new_pd.hDesc;
				}
				else if (sender == pageSplitterV)
				{
					new_pd.vScale = tab_stops;
					int len = new_pd.vDesc.Length;
					GalriVia.PageDivisionData.DividerCountMode fix = GalriVia.PageDivisionData.DetectMode(new_pd.vDesc);
					bool alpha = new_pd.VDescDescending;
					string first = new_pd.vDesc[0];
					if (alpha)
					{
						first = new_pd.vDesc[len - 1];
					}
					string[] names = GalriVia.PageDivisionData.MakeEnumStrings(tab_stops.Length - 1, first, fix, alpha, new_pd._f2a37_);
					new_pd.vDesc = names;
					pageSplitterV.StopTexts = new_pd.vDesc;
				}
			}
			catch
			{
			}
			_fdac_.SetChangedFlag();
			_fdac_._f2edb_ = new_pd;

			// If the stops really changed but the division mode is not Enum, the user is offered
			// the properties dialog. The old division is restored unless the mode was switched to
			// Enum there.
			if (!GalriVia.FTCompare.SymbolPageFramesEqual(old_pd, new_pd))
			{
				if (_fdac_._f2edb_.divisionMode != GalriVia.PageDivisionData.DivisionMode.Manual)
				{
					if (MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageCannotEditPageDividers"), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						OpenPageDividerProperties();
					}
					if (_fdac_._f2edb_.divisionMode != GalriVia.PageDivisionData.DivisionMode.Manual)
					{
						_fdac_._f2edb_ = old_pd;
						return;
					}
				}

				_fdac_._f2ee1_ = true;
				_fdac_._f2f49_ = true;
			}
		}
		// ==============================================================================
		private void PageDivider_Click(object sender, EventArgs e)
		{
			OpenPageDividerProperties();
		}
		private void OpenPageDividerProperties()
		{
			try
			{
				ParentWnd.OpenCircuitProps(_fdac_, ProjectNodePropertiesDialog.DialogTab.TabPageDivider);
			}
			catch
			{
			}
		}
		// ==============================================================================
		private void RefreshViews_Click(object sender, System.EventArgs e)
		{
			_f1050_();
			InvalidateAllViews(false);
			ParentWnd._f1aeb_();
		}
		// ==============================================================================
		public void _f11c4_(int index)
		{
		}
		// ==============================================================================
		private void OnRulerRefresh(object sender, EventArgs e)
		{
		}
		private void OnRulerLoaded(object sender, EventArgs e)
		{
		}
		private void OnViewActivated(object sender, EventArgs e)
		{
		}
		private void OnViewSizeChanged(object sender, EventArgs e)
		{
		}
		private void RulerH_MouseEnter(object sender, EventArgs e)
		{
		}
		private void RulerH_MouseDown(object sender, MouseEventArgs e)
		{
		}
		private void RulerV_MouseDown(object sender, MouseEventArgs e)
		{
		}
		private void RulerH_MouseUp(object sender, MouseEventArgs e)
		{
		}
		private void RulerV_MouseMove(object sender, MouseEventArgs e)
		{
		}
		private void ZoomSlider_ValueChanged(object sender, EventArgs e)
		{
		}
		private void Terminator_Click(object sender, EventArgs e)
		{
			try
			{
				List<FTConnector> connectors = _fdac_.GetSortedSelectedConnectors();
				if (connectors != null && connectors.Count > 0)
				{
					FTProject proj = ParentWnd._f1456_(_fdac_);
					bool changed = false;
					FTConnector.FittingType mode = FTConnector.FittingType.None;

					if (sender == TerminatorB)
					{
						mode = FTConnector.FittingType.BlindPlug;
					}
					else if (sender == TerminatorS0)
					{
						mode = FTConnector.FittingType._e1d2_;
					}
					else if (sender == TerminatorS1)
					{
						mode = FTConnector.FittingType._e1cf_;
					}
					else if (sender == TerminatorS2)
					{
						mode = FTConnector.FittingType.Silencer;
					}
					else if (sender == TerminatorS3)
					{
						mode = FTConnector.FittingType._e1d0_;
					}
					else if (sender == TerminatorS4)
					{
						mode = FTConnector.FittingType._e1d1_;
					}
					else if (sender == TerminatorF)
					{
						mode = FTConnector.FittingType.Fitting;
					}
					else if (sender == TerminatorP)
					{
						mode = FTConnector.FittingType._f33ae_;
					}
					foreach (FTConnector c in connectors)
					{
						// End fittings are only applied to connectors of real components that are
						// not connected within the circuit's components. The undo entry and
						// changed flag are written only if at least one connector changed.
						if (c.component != null && c.component.ClassType == FTObject.ObjectType.Component && !c._f3a80_(_fdac_.Components))
						{
							if (_fdac_.SwapEndFitting(mode, proj, c, true))
							{
								changed = true;
							}
						}
					}
					if (changed)
					{
						if (proj != null)
						{
							proj.SetChangedFlag(_fdac_);
						}
						_fdac_._f3009_("~ActionEditConnectorProperties", true, false, -1);
						_fdac_._f2f46_();
					}

					ParentWnd._f1aeb_();
				}
			}
			catch
			{
			}
		}
		// ==============================================================================
		private void PopupItem_Click(object sender, EventArgs e)
		{
			EditTablePopupButton_Click(sender, e);
		}
		// ==============================================================================
		private void EditReplacementMacro_Click(object sender, EventArgs e)
		{
			ParentWnd.ResetDrawingTools(true);
			ParentWnd.MenuItemEnableScale_Click(sender, e);
			ParentWnd._f1a9d_ = true;
			ParentWnd._f1aeb_();
		}
		// ==============================================================================
		private void EditReplacementMacroAlternative_Click(object sender, EventArgs e)
		{
			ParentWnd.ResetDrawingTools(true);
			ParentWnd.MenuItemEnableRotate_Click(sender, e);
			ParentWnd._f1a9d_ = true;
			ParentWnd._f1aeb_();
		}
		// ==============================================================================
		private void EditReplacementProperties_Click(object sender, EventArgs e)
		{
			ParentWnd.ResetDrawingTools(true);
			ParentWnd.MenuItemProperties_Click(sender, e);
			ParentWnd._f1a9d_ = true;
			ParentWnd._f1aeb_();
		}
		// ==============================================================================
		private void GotoTarget_Click(object sender, EventArgs e)
		{
			if (_fdbf_ == EditMode.Default &&
				_fe17_ != null && _fe18_ != null)
			{
				NavigateToLink(true);
			}
		}
		private void ContextMenuStripPopup_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				HideTableButtons();

				// Go to target needs both objects present, the same condition GotoTarget_Click
				// checks.
				if (_fe17_ != null && _fe18_ != null)
				{
					toolStripMenuItemGotoTarget.Enabled = true;
				}
				else
				{
					toolStripMenuItemGotoTarget.Enabled = false;
				}
				try
				{
					// Export and Edit need a table with either text-box source set. Web basket and
					// reverse direction need the second source, and reverse direction also needs
					// the dry-run check _f106f_(true) to pass.
					if (_fe17_ != null && _fe17_.ClassType == GalriVia.FTObject.ObjectType.Table)
					{
						if (_fe17_.GraphProps.text_box.TableLink != null || _fe17_.GraphProps.text_box.FlexList != null)
						{
							toolStripMenuItemExport.Enabled = true;
							toolStripMenuItemEdit.Enabled = true;
						}
						else
						{
							toolStripMenuItemExport.Enabled = false;
							toolStripMenuItemEdit.Enabled = false;
						}
					}
					else
					{
						toolStripMenuItemExport.Enabled = false;
						toolStripMenuItemEdit.Enabled = false;
					}
				}
				catch
				{
					toolStripMenuItemExport.Enabled = false;
					toolStripMenuItemEdit.Enabled = false;
				}
				try
				{
					if (_fe17_ != null && _fe17_.ClassType == GalriVia.FTObject.ObjectType.Table &&
						_fe17_.GraphProps.text_box.FlexList != null)
					{
						toolStripMenuItemSendToWebBasket.Enabled = true;
					}
					else
					{
						toolStripMenuItemSendToWebBasket.Enabled = false;
					}
				}
				catch
				{
					toolStripMenuItemSendToWebBasket.Enabled = false;
				}
				try
				{
					if (_fe17_ != null && _fe17_.ClassType == GalriVia.FTObject.ObjectType.Table &&
						_fe17_.GraphProps.text_box.FlexList != null &&
						_f106f_(true))
					{
						toolStripMenuItemReverseDirection.Enabled = true;
					}
					else
					{
						toolStripMenuItemReverseDirection.Enabled = false;
					}
				}
				catch
				{
					toolStripMenuItemReverseDirection.Enabled = false;
				}
				SharedResources.TranslateControls(contextMenuStripPopup.Items);
			}
			catch
			{
			}
		}
		// ==============================================================================
		private void ReverseDirection_Click(object sender, System.EventArgs e)
		{
			try
			{
				_f106f_(false);
			}
			catch
			{
			}
		}
		// ==============================================================================
		private void PopupNoop_Click(object sender, EventArgs e)
		{
		}
	}
}
