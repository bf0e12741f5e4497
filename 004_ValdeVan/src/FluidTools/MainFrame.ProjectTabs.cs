/*
 * Splits a wide circuit drawing into page-width circuits, drives a circuit-preview tooltip on the
 * project tab strip, rebuilds those tabs along with each circuit's parts-list paths, and closes
 * projects. The preview works in stages: MouseMove or MouseHover finds the tab under the pointer
 * and its window, then _f1dbf_ stores the window's circuit in toolTipProjectTab.Tag and shows the
 * tooltip. Popup then sizes it, and Draw renders whatever circuit Tag holds. Closing a project
 * removes it from Projects first and then calls UpdateProjectTabs, so the rebuilt tabs no longer
 * include it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Messaging;

using FluidTools.Properties;
using GalriVia;
using GalriVia.Controls;
using GalriVia.Web;
using Options = GalriVia.Options;

namespace FluidTools
{
	public partial class MainFrame : System.Windows.Forms.Form
	{
		/// <summary>
		/// Cuts circ into slices no wider than a printable page and makes each slice a new circuit
		/// registered in new_circs against node. Cut lines get linked markers. guids outlives the
		/// call, so markers for the same line share one id. circuitNumber advances once per slice
		/// created.
		/// </summary>
		private void _f1da6_(GalriVia.FTProject prj, System.Collections.Generic.Dictionary<GalriVia.FTCircuit, GalriVia.FTTreeNode> new_circs, ref int circuitNumber, System.Collections.Generic.Dictionary<string, string> guids, GalriVia.FTCircuit circ, GalriVia.FTTreeNode node)
		{
			GalriVia.RectangleD ret = circ.GetExtentWithoutFrame();
			
			// Margins used both to shrink the usable width and to place each finished slice.
			double x = 40;
			double y = 40;
			
			GalriVia.SizeD size = circ._f26b1_.GetPageSize();
			
			// Usable slice width is the page width less three margins; for example, a 1000-wide
			// page gives 880.
			double sizeWidth = size.Width - 3*x;
			//data along paper x location
			System.Collections.Generic.List<double> xValues = new System.Collections.Generic.List<double>();
			// Cut positions, starting at 0, so slice i spans xValues[i-1] to xValues[i].
			xValues.Add(0);
			double min = 0, max = 0;
			do
			{
				// Each slice starts at the full usable width, and the rules below can only pull
				// the cut leftwards.
				max = min + sizeWidth;
				//this is the data one "x paper-width" near myself
				bool rescan = true;
				// The scan restarts whenever the cut moves, because the new cut may now cross
				// other components.
				while (rescan)
				{
					rescan = false;
					foreach (GalriVia.FTComponent comp in circ.Components)
						if (comp.GraphProps.layer >= 1)
					{
						// Only components on layer 1 or above take part in placing cuts.
						GalriVia.RectangleD rect = comp._f38ca_();
						
						//If the x-paper-width FIT the component width
						if (rect.Left < max && rect.Right - 20 > max && rect.Left > (min + sizeWidth / 2))
						{
							// A component that crosses the cut by more than 20 units and starts in
							// the right half of the slice moves the cut to its left edge, so it
							// lands whole in the next slice. One that starts in the left half is
							// cut instead.
							max = rect.Left;
							rescan = true; // Kembali ke foreach
							break;
						}
						
						//If the data node (right) with the same NodeID with me
						if (rect.Right < max && rect.Left >= min && comp.GraphProps._f3626_)
						{
							// A flagged component lying wholly inside the slice pulls the cut back
							// to its right edge. Repeated rescans settle on the smallest such
							// right edge.
							max = rect.Right;
							rescan = true; // Kembali ke foreach
							break;
						}
						
						string nodeID = comp.GetAttributeValue("NodeID");
						// A component with a NodeID whose partner with the same NodeID lies past
						// the cut moves the cut to its left edge. The check against the last cut
						// means this only applies when the component starts strictly after the
						// slice start, so the cut always advances.
						if (!string.IsNullOrEmpty(nodeID) && rect.Right < max && rect.Left >= min)
						{
							foreach (GalriVia.FTComponent cmp in circ.Components)
								if (cmp.GraphProps.layer >= 1)
								if (comp != cmp)
							{
								string nodeID2 = cmp.GetAttributeValue("NodeID");
								if (!string.IsNullOrEmpty(nodeID2))
									if (nodeID == nodeID2)
								{
									//found other
									GalriVia.RectangleD rect2 = cmp._f38ca_();
									
									if (rect2.Left > max && rect2.Right > min)
									{
										if (xValues.Count < 1 || rect.Left > xValues[xValues.Count - 1])
										{
											max = rect.Left;
											rescan = true; // Kembali ke foreach
											break;
										}
									}
								}
							}
							if (rescan)
								break;
						}
					}
				}

				// The next slice starts where this one ended, and slicing stops once a cut reaches
				// the circuit extent's width.
				min = max;
				xValues.Add(max);
			}
			while (max < ret.Width);
			
			//slice the circuit, starting from the second cut (min and max)
			for (int num = xValues.Count, i = 1; i < num; i++)
			{
				// Each slice begins as a circuit from _f20cf_, and the components outside its
				// range are stripped below.
				GalriVia.FTCircuit newCirc = _f20cf_(circ, prj, prj, false);
				if (newCirc != null)
				{
					newCirc.file_name = "noname" + i.ToString() + ".circ";
					newCirc.description = circ.description;
					// The number keeps counting across calls because circuitNumber is passed by
					// ref.
					newCirc._f2e30_ = (circuitNumber++).ToString();
					new_circs.Add(newCirc, node);
					GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> comps = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>(newCirc.Components.Count, newCirc.basic_unit);
					foreach (GalriVia.FTComponent comp in newCirc.Components)
						if (comp.GraphProps.layer > 0)
							comps.Add(comp);

					// Used as a set of components to delete from this slice; the bool values are
					// never read.
					Dictionary<GalriVia.FTComponent, bool> compMap = new Dictionary<GalriVia.FTComponent, bool>(circ.Components.Count);
					double left = xValues[i - 1];
					double right = xValues[i];

					//find 	(1) components outside the slice and their connected components
					//		(2) their auxiliary objects

					foreach (GalriVia.FTComponent comp in comps)
					{
						GalriVia.RectangleD crect = comp._f38ca_();
						crect.Inflate(-1, -1);
						// The rect is shrunk by 1 on each side, and a component is removed when
						// its centre falls outside [left, right]. For example, with left 0 and
						// right 880, a centre at 900 is removed.
						if (!(crect.Center.X < left || crect.Center.X > right)) continue;
						compMap[comp._f399d_()] = true;
						foreach (GalriVia.FTComponent conn in comp.GetAllRelatedComponents()) compMap[conn] = true;
						if (comp._f399d_().group_members != null)
						{
							foreach (GalriVia.FTComponent baux in comp._f399d_()._f39a1_)
							{
								compMap[baux] = true;
								foreach (GalriVia.FTComponent aux in baux.GetAllRelatedComponents()) compMap[aux] = true;
							}
						}
					}

					//find 	parent components that require an auxiliary object which has no composition
					//remove from components

					foreach (GalriVia.FTComponent comp in comps)
					{
						// This second pass keeps a marked component again when the component it is
						// attached to, or its connector's component, is not being removed.
						if (comp.attached_object == null) continue;
						if (compMap.ContainsKey(comp) == false) continue;
						if (comp.attached_object is GalriVia.FTComponent && compMap.ContainsKey((GalriVia.FTComponent)comp.attached_object) == false)
						{
							compMap.Remove(comp);
						}
						if (comp.attached_object is GalriVia.FTConnector && compMap.ContainsKey(((GalriVia.FTConnector)comp.attached_object).component) == false)
						{
							compMap.Remove(comp);
						}
					}

					// Bounds of tags already placed in this slice, used to keep labels from
					// overlapping.
					List<System.Drawing.Rectangle> textBoundsArray = new List<System.Drawing.Rectangle>();
					//find 	connections between common and non-common components
					//if found 	add cut lines  
					//		add text tags
					foreach (GalriVia.FTComponent comp in compMap.Keys)
					{
						// At most one tag is added per removed component.
						bool showtag = true;
						foreach (GalriVia.FTConnector conn in comp.GetAllConnectors())
						{
							if (conn.connection == null) continue;
							GalriVia.FTConnector linec = conn;
							// A line may be owned by either end, so when this connector has no
							// line, the partner connector's line is used.
							if (linec.connection != null && linec.line == null) linec = linec.connection;
							if (linec.line == null) continue;
							// Only lines leading from a removed component to a kept one are cut.
							if (compMap.ContainsKey(conn.connection.component) == false)
							{
								GalriVia.FTLine line = linec.line;
								for (int index = 1; index < line.GraphProps.point.Count; index++)
								{
									// Only horizontal segments can receive a cut marker.
									if (line._f354b_(index).IsHorizontal)	// Horizontal segment
									{
										double x1, x2, x3, x4;
										
										x1 = line._f354b_(index).p1.X;
										x2 = line._f354b_(index).p2.X;
										// x3 and x4 are the segment's left and right ends,
										// whichever way it was drawn.
										x3 = System.Math.Min(x1, x2);
										x1 = line._f354b_(index).p1.X;
										x2 = line._f354b_(index).p2.X;
										x4 = System.Math.Max(x1, x2);
										
										double left1 = left, right1 = right;
										GalriVia.FTComponent newComp = null;
										
										double iy = line._f354b_(index).p1.Y;
										bool b = false;
										
										// A segment crossing the right boundary within 5 units
										// gets an INTR marker at least 10 units from its left end.
										// For example, with right 880 and a segment from 875 to
										// 1200, the marker goes at 885.
										if( x3 < right1+5 && x4 > right1-5 )
										{
											if( right1 - x3 < 10)
												right1 = x3 + 10;
											
											newComp = line.InsertBranch(newCirc,index, right1, iy,	System.Drawing.Color.Red, line.GraphProps.thickness, line.GraphProps.style, GalriVia.FTComponent.ComponentGraphics.TriConStyle.INTR, false);
										}
										// A segment crossing the left boundary gets an INTL marker
										// at least 10 units left of its right end; b records this
										// so the tag is right-aligned.
										if( x3 < left1+5 && x4 > left1-5 )
										{
											if( x4 - left1 < 10)
												left1 = x4 - 10;
											
											newComp = line.InsertBranch(newCirc,index, left1, iy, System.Drawing.Color.Red, line.GraphProps.thickness, line.GraphProps.style, GalriVia.FTComponent.ComponentGraphics.TriConStyle.INTL, false);
											b = true;
										}
										
										if( newComp != null )
										{
											newComp._f35c2_ = true;
											// The key comes from the line connector's position, so
											// the marker made for the same line in another slice
											// reuses the stored guid and the two ends link up.
											string key = line.connector.Center._f3327_().ToString();
											string guid;
											if (guids.ContainsKey(key))
												guid = guids[key];
											else
											{
												guid = Guid.NewGuid().ToString();
												guids.Add(key, guid);
											}
											newComp.SetAttribute(GalriVia.FTConst.PotentialTarget, "<?>", guid);
											comps.Add(newComp);
											try
											{
												if (showtag)
												{
													//add tagging
													long compID = newComp._f351b_(GalriVia.FTConst.PotentialTarget);
													
													GalriVia.FTComponent tag = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.Text, newComp._f397e_, false);
													GalriVia.FTComponent.ComponentGraphics.TextAlignHor ha = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Left;
													GalriVia.FTComponent.ComponentGraphics.TextAlignVer va = GalriVia.FTComponent.ComponentGraphics.TextAlignVer.Top;
													if ( b )
														ha = GalriVia.FTComponent.ComponentGraphics.TextAlignHor.Right;
													
													// The tag sits above the marker: to its right for
													// right-boundary markers and to its left for
													// left-boundary ones.
													tag.GraphProps.origin = newComp._f353c_(b?-1:1, -1, 0, -10, 0, -1);
													tag.GraphProps.extent.Width = 10;
													tag.GraphProps.extent.Height = 10;
													
													GalriVia.RectangleD txtrect = tag.GraphProps.GetRealExtent();
													System.Drawing.Rectangle txtRect = txtrect.ToRectangle();
													// Inflated tag bounds are checked against earlier
													// tags, and any overlap suppresses this tag.
													txtRect.Inflate(MaxLRUItems, MaxLRUItems);
													foreach(System.Drawing.Rectangle rectReq in textBoundsArray)
													{
														if (txtRect.IntersectsWith(rectReq))
														{
															showtag = false;
															break;
														}
													}
													if (showtag)
													{
														// The tag goes on the marker's layer or on the
														// circuit's current layer, depending on the layers
														// setting.
														tag.GraphProps.layer = circ.DrawingLayers._f2e4b_ ? newComp.GraphProps.layer : circ.DrawingLayers.currentLayer;
														tag.GraphProps.text_box = new GalriVia.FTComponent.ComponentGraphics.FTTextBox(new string[] { newComp.designation + GalriVia.FTConst.DotPotentialTarget }, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e19b_, 0, Color.Black, ha, va, GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
														tag.GraphProps.text_box.LinkIds = new long[] { compID };
														newCirc.Components.Add(tag);
														comps.Add(tag);
														newComp._f34ed_(FTConst.PotentialTarget, tag);
														showtag = false;
														textBoundsArray.Add(txtRect);
													}
												}
											}
											catch { }
											// Only the first marker made for a line is kept; the
											// remaining segments are not examined.
											break;
										}
									}
								}
							}
						}
					}
					//remove unnecessary components
					foreach (GalriVia.FTComponent comp in compMap.Keys)
					{
						// Both ends of every line on a removed component are disconnected before
						// the component leaves the circuit.
						foreach (GalriVia.FTConnector conn in comp.GetAllConnectors())
						{
							if (conn.connection == null)
								continue;
							GalriVia.FTConnector connector = conn;

							if (connector.connection != null && connector.line == null)
								connector = connector.connection;

							if (connector.line != null)
							{
								if (connector.connection != null)
								{
									connector.connection.connection = null;
								}

								connector.connection = null;
								connector.line = null;
							}
						}
						newCirc.Components.Remove(comp);
					}
					//center it
					ret = newCirc.GetExtentWithoutFrame();
					// The slice is shifted so the top-left corner of its extent sits at the (40,
					// 40) margin.
					GalriVia.FTCircuit.MoveObjects(comps, new PointD(-ret.X + x, -ret.Y + y), false);
				
					GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> xcomps = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>();
					foreach (GalriVia.FTComponent comp in comps)
					{
						// Only components whose _f3a50_ equals 1 are candidates for closing long
						// gaps.
						if (comp._f3a50_ != 1)
							continue;
						
						foreach (GalriVia.FTConnector conn in comp.GetAllConnectors())
						{
							if (conn.connection == null)
								continue;
							
							GalriVia.FTConnector connector = conn.connection;
							
							// A left-side connector linked to the right-side connector of a
							// component more than 128 units further left marks a long horizontal
							// gap.
							if (conn.Center.X - connector.Center.X > 128 && conn._f3abc_() == GalriVia.FTConnector.Pos.Left && connector._f3abc_() == GalriVia.FTConnector.Pos.Right)
							{
								GalriVia.RectangleD normExt = comp.GraphProps.GetRealExtent();
								bool collide = true;
								// This rectangle covers the gap, extending 8 units above and below
								// the component's extent.
								GalriVia.RectangleD caprect = new GalriVia.RectangleD(connector.Center.X - 5, normExt.Top - 8, conn.Center.X - connector.Center.X - 10, normExt.Height + 16);

								long compid = (conn.component._f397e_ == null) ? 0 : conn.component._f397e_.ID;
								foreach (GalriVia.RectangleD r in newCirc.CollectRoutingObstacles(conn, true, false, compid))
								{
									if (r.IntersectsWith(caprect))
									{
										// collide is cleared when any routing obstacle touches the
										// gap, so true means the gap is free.
										collide = false;
										break;
									}
								}
								
								if (collide)
								{
									xcomps.Add(comp);
									xcomps.Add(connector.component);
							
									// The component moves horizontally so the gap becomes 96. For
									// example, with conn at 400 and connector at 200, it moves by
									// -104.
									comp.UpdatePosition(connector.Center.X - conn.Center.X + 96, 0);
							
									if (conn.line != null)
									{
										// The line is rebuilt as horizontal, vertical and
										// horizontal runs, turning at half the x distance, with
										// points relative to the line's start.
										conn.line.GraphProps.point.Clear();
										conn.line.GraphProps.point.Add(new PointD(0, 0));
										conn.line.GraphProps.point.Add(new PointD((connector.Center.X - conn.Center.X) / 2, 0));
										conn.line.GraphProps.point.Add(new PointD((connector.Center.X - conn.Center.X) / 2, connector.Center.Y - conn.Center.Y));
										conn.line.GraphProps.point.Add(new PointD((connector.Center.X - conn.Center.X), connector.Center.Y - conn.Center.Y));
									}
									else if (conn.connection.line != null)
									{
										// Same route when the line belongs to the other end; the
										// signs are swapped because it starts there.
										conn.connection.line.GraphProps.point.Clear();
										conn.connection.line.GraphProps.point.Add(new PointD(0, 0));
										conn.connection.line.GraphProps.point.Add(new PointD((conn.Center.X - connector.Center.X) / 2, 0));
										conn.connection.line.GraphProps.point.Add(new PointD((conn.Center.X - connector.Center.X) / 2, conn.Center.Y - connector.Center.Y));
										conn.connection.line.GraphProps.point.Add(new PointD((conn.Center.X - connector.Center.X), conn.Center.Y - connector.Center.Y));							
									}
								}
							}
						}
					}
				}
			}
		}
		
		private void _f1dba_()
		{
		}
		
		void toolTipProjectTab_Draw(object sender, DrawToolTipEventArgs e)
		{
			// Nothing is drawn unless the preview option is on.
			if (!Options.FTOptions.ShowProjectTreePreviewWindow.Value)
				return;
			e.DrawBackground();
			
			Graphics gh = e.Graphics;
			try
			{
				new XMLInOut(null);

				if (toolTipProjectTab.Tag != null && toolTipProjectTab.Tag is GalriVia.FTCircuit)
				{
					Bitmap img = null;
					GalriVia.FTCircuit circ = (GalriVia.FTCircuit)toolTipProjectTab.Tag;
					// -1 asks GetBitmap to pick the zoom itself.
					double factorInPercent = -1; // Auto zoom
					
					// The bitmap fits inside the bounds less a 3-pixel border and is drawn at (1,
					// 1).
					img = circ.GetBitmap(gh, e.Bounds.Size.Width - 3/*border*/, e.Bounds.Size.Height - 3/*border*/, factorInPercent, true);
					
					if (img == null)
					{
						gh.Clear(Color.FromKnownColor(KnownColor.Control));
					}
					else
					{
						// White becomes transparent so the tooltip background shows through.
						img.MakeTransparent(Color.White);
						gh.DrawImage(img, 1, 1);
						img.Dispose();
					}
				}
			}
			catch
			{
				// Any failure leaves a plain control-coloured background.
				gh.Clear(Color.FromKnownColor(KnownColor.Control));
			}
			
			e.DrawBorder();
		}
		
		private void toolTipProjectTab_Popup(object sender, PopupEventArgs e)
		{
			try
			{
				// The tooltip is always a square of side _f1db9_.
				e.ToolTipSize = new Size(_f1db9_, _f1db9_);
			}
			catch { }
		}
		
		private void tabControl1_MouseLeave(object sender, EventArgs e)
		{
			if (!Options.FTOptions.ShowProjectTreePreviewWindow.Value)
				return;
			try
			{
				// Clearing Tag lets the next MouseMove show the preview again.
				toolTipProjectTab.Tag = null;
				toolTipProjectTab.Hide(tabControl1);
			}
			catch { }
		}
		
		private void tabControl1_MouseMove(object sender, MouseEventArgs e)
		{
			if (!Options.FTOptions.ShowProjectTreePreviewWindow.Value)
				return;
			try
			{
				Point pt = e.Location;
				for (int num = 0; num < tabControl1.TabCount; num++)
				{
					Rectangle rect = tabControl1.GetTabRect(num);
					if (rect.Contains(pt))
					{
						TabPage tp = this.tabControl1.TabPages[num];
						string fileName = tp.ToolTipText;
						
						// The tab's Tag holds the window's unique id as a long, and ToolTipText
						// holds the title used as a fallback.
						DrawingView circuitWindow = this.FindWindowByUniqueId((long)tp.Tag);
						if (circuitWindow == null)
							circuitWindow = this.FindWindowByTitle(fileName);
						if (circuitWindow == null)
							break;
						
						// When the same circuit is already shown, the tooltip is left up, so
						// moving within one tab does not restart it.
						if (toolTipProjectTab.Tag == circuitWindow._fdac_)
							break;
						
						toolTipProjectTab.Tag = null;
						toolTipProjectTab.Hide(tabControl1);
						
						_f1dbf_(rect, circuitWindow._fdac_);
						break;
					}
				}
			}
			catch { }
		}
		
		private void _f1dbf_(Rectangle r, GalriVia.FTCircuit circ)
		{
			if (!Options.FTOptions.ShowProjectTreePreviewWindow.Value)
				return;
			try
			{
				// Empty circuits get no preview, and their Tag is cleared.
				if (circ != null && circ.Components != null && circ.Components.Count > 0)
				{
					// Tag is set before Show because Draw reads it.
					toolTipProjectTab.Tag = circ;
					// The tooltip sits above the tab strip, at its full height plus 4 pixels, and
					// stays up for 5000 ms.
					toolTipProjectTab.Show(circ._f2ed1_, tabControl1, r.Left + 2, 0 - _f1db9_ - 4, 5000);
				}
				else
					toolTipProjectTab.Tag = null;
			}
			catch { }
		}
		
		private void tabControl1_MouseHover(object sender, EventArgs e)
		{
			if (!Options.FTOptions.ShowProjectTreePreviewWindow.Value)
				return;
			try
			{
				// EventArgs carries no position, so the screen cursor is converted to tab-control
				// coordinates.
				Point pt = System.Windows.Forms.Cursor.Position;
				Point ptc = tabControl1.PointToClient(pt);
				for (int num = 0; num < this.tabControl1.TabCount; num++)
				{
					Rectangle rect = tabControl1.GetTabRect(num);
					if (rect.Contains(ptc))
					{
						TabPage tp = this.tabControl1.TabPages[num];
						string fileName = tp.ToolTipText;

						DrawingView circuitWindow = this.FindWindowByUniqueId((long)tp.Tag);
						if (circuitWindow == null)
							circuitWindow = this.FindWindowByTitle(fileName);
						if (circuitWindow == null)
							break;

						// Unlike MouseMove, this shows the preview even when the same circuit is
						// already in Tag.
						_f1dbf_(rect, circuitWindow._fdac_);
						break;
					}
				}
			}
			catch { }
		}
		
		public void UpdateProjectTabs()
		{
			// Suspend Layout dulu
			try
			{
				// The whole rebuild is skipped while _f1aa4_ is set.
				if (_f1aa4_)
					return;
				
				// Stays true while the tab pages are rebuilt.
				_f1a92_ = true;
				tabControl1.SuspendLayout();
				
				// Refresh semua visible TabPage
				tabControl1.TabPages.Clear();
				
				if (_f1a5f_ != null && _f1a5f_.circuit_tree != null)
				{
					foreach (DrawingView cinf in this.DrawingViews)
					{
						// Tabs are made only for views whose circuit belongs to the project
						// _f1a5f_.
						if (_f1a5f_._f2e71_(cinf._fdac_)) // Hanya circuit yang ada di document, yang ditampilkan
						{
							TabPage newTP = new TabPage(cinf._fdac_._f2ed1_);
							// ToolTipText and Tag are what the mouse handlers use to find the
							// window again.
							newTP.ToolTipText = cinf.Text;
							newTP.Tag = cinf._fdd4_;
							tabControl1.TabPages.Add(newTP);

							if (toolTipProjectTab == null)
								_f1dba_();
						}
					}
				}
				
				if (tabControl1.TabPages.Count > 0)
				{
					tabControl1.Show();
				}
				else
				{
					tabControl1.Hide();
				}
				
				tabControl1.ResumeLayout();
				// Once layout resumes, the active window's tab is re-selected.
				SelectActiveWindowTab();
				_f1a92_ = false;
				
				//Fill the partslist string
				try
				{
					FTProject project = _f1a5f_;
					if(project != null && project.circuit_tree != null)
					{
						// Maps circuit ID to its _f4358_ path; for a repeated ID, the first path
						// wins.
						Dictionary<long, string> circMap = new Dictionary<long, string>();
						foreach (FTCircuit circ in project.circuit_tree)
						{
							if (circMap.ContainsKey(circ.ID) == false)
							{
								circMap.Add(circ.ID, project.circuit_tree._f4358_(circ));
							}
						}
						foreach (FTCircuit circ in project.circuit_tree)
						{
							if (circ.PartsListSettings._f2e6d_ != null && circ.PartsListSettings._f2e6d_.Count > 0)
							{
								List<string> partsListPaths = new List<string>(circ.PartsListSettings._f2e6d_.Count);
								foreach (long circuitID in circ.PartsListSettings._f2e6d_)
								{
									// IDs with no matching circuit are skipped, so the list can be
									// shorter than the stored ID list.
									if(circMap.ContainsKey(circuitID))
										partsListPaths.Add(circMap[circuitID]);
								}
								
								// A missing or differently sized path list is replaced and the
								// circuit is marked as changed.
								if(circ.PartsListSettings._f2e6e_ == null || circ.PartsListSettings._f2e6e_.Count != partsListPaths.Count)
								{
									circ._f2f49_ = true; //hehehe, we change things, so we have to save!
									circ.PartsListSettings._f2e6e_ = partsListPaths;
								}
								else
								{
									// The list is also replaced when StringArrayEqual returns
									// false; the local named changed holds that call's result.
									bool changed = FTCompare.StringArrayEqual(circ.PartsListSettings._f2e6e_.ToArray(), partsListPaths.ToArray());
									if (!changed)
									{
										circ._f2f49_ = true; //hehehe, we change things, so we have to save!
										circ.PartsListSettings._f2e6e_ = partsListPaths;
									}
								}
							}
						}
					}
				}
				catch { }
			}
			catch { }
		}

		private void _f1dc4_(object sender, System.EventArgs e)
		{
			// Closes the current project, with the save prompt allowed.
			_f1dc5_(_f1a5f_);
		}

		/// <summary>
		/// Returns true when the project is closed or there is nothing to close. Returns false when
		/// editing is refused, the save step declines, or an exception occurs.
		/// </summary>
		public bool _f1dc5_(FTProject prj, bool ask_for_save = true)
		{
			if (prj == null || prj.circuit_tree == null)
				return true;

			try
			{
				if (!IsEditAllowed(prj, null, true))
					return false;

				// The process id is read and then cleared on the project before it closes; it is
				// used at the end.
				int processid = prj._f1dc6_;
				prj._f1dc6_ = -1;

				// Check file prj part of partslist
				GalriVia.FTCircuit singleCircuit = null;
				try
				{
					// For a project flagged _f437b_ with exactly one circuit, that circuit is
					// taken out of the tree and handled after the close.
					if (prj._f437b_ && prj.GetAllCircuits().Length == 1) // FTF may only contain 1 file!
					{
						// Remove it! And version check will be done a while later
						singleCircuit = prj.GetAllCircuits()[0];
						prj.RemoveCircuitFromTree(singleCircuit);
					}
				}
				catch { }

				// The save prompt is skipped for that single circuit or when ask_for_save is
				// false; otherwise _f1dc8_ decides whether to go on.
				if (singleCircuit != null || !ask_for_save || _f1dc8_(prj))
				{
					UnlockProjectFiles(prj);
					ReleaseFileLock(prj.file_name);

					// To inform others...
					// NOTE: UpdateProjectTabs() refreshes all visible components in the TabPages
					libraryWindow._f135b_(prj);
					// Windows close before the changed flag is cleared and the project is removed,
					// and UpdateProjectTabs then rebuilds the tabs without it.
					CloseProjectWindows(prj);
					prj.SetChangedFlag(null);
					_f1a93_._f1dc5_(prj);
					if (_f1a94_ != null)
						_f1a94_._f1dc5_(prj);

					Projects.Remove(prj);
					UpdateProjectTabs();

					// Closing the last project also hides the project views.
					if (Projects.Count < 1)
					{
						if (_f1a93_.Visible)
							ToggleProjectView();
						if (_f1a94_ != null && _f1a94_.Visible)
							_f20d8_();
					}

					try
					{
						if (_f1aca_ != null && _f1aca_._fdac_ != null)
						{
							// The window held in _f1aca_ is made active again.
							SetActiveProjectWindow(_f1aca_);
							_f1d71_(_f1aca_._fdac_, _f1aca_._fdd4_);
						}
					}
					catch { }


					if (singleCircuit != null)
					{
						// Yupz, handle it here
						if (CloseEditorWindows(singleCircuit))
						{
							try
							{
								// Refresh partslist, jika dokumen yg aktif memuat circuit yang sama
								if (_f1a5f_ != null && !_f1a5f_._f2f49_ && _f1a5f_.GetAllCircuits().Length == 1 && _f1a5f_.GetAllCircuits()[0].description == singleCircuit.description
									&& !_f1a5f_.GetAllCircuits()[0]._f2f49_)
								{
									// This recursive call also closes the active project when it
									// holds one unchanged circuit with the same description.
									_f1dc5_(_f1a5f_, true);
								}
							}
							catch { }
						}
						else
						{
							// When _f1456_ finds nothing for the circuit, the circuit is put back
							// into the project, and the project is re-added and shown.
							if (_f1456_(singleCircuit) == null)
							{
								// Compose new prj (with project ID)
								prj.AddCircuitToTree(singleCircuit);
								Projects.Add(prj);

								// Adjust visuals...
								_f1a93_._f2455_(prj);
								if (_f1a94_ != null)
									_f1a94_._f2455_(prj);
								UpdateProjectTabs();
							}
						}
					}
					// Buang icon sehabis save...
					_f1aeb_();

					try
					{
						// GetProcessById throws when no such process exists, and the catch absorbs
						// it; answering Yes kills the process.
						if (processid > 0)
						{
							// Simulation window masih terbuka? Nanya nih
							Process ptd = Process.GetProcessById(processid);
							if (ptd != null && _fd00_(GalriVia.SharedResources.TransProg("~QuestionQuitCiros"), MainFrame.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
								ptd.Kill();
						}
					}
					catch { }

					return true;
				}
			}
			catch { }
			// Reached when the save step declines or an exception occurs.
			return false;
		}
		
		private void CloseProjectWindows(GalriVia.FTProject Project)
		{
			// Temukan untuk setiap graphics windows yg displaying stuff in project ini dan tutup!
			try
			{
				// Iterasi atas salinan list, karena menutup window mengubah List<> aslinya
				if (Project != null && Project.circuit_tree != null)
				{
					// The loop iterates over a copy because closing a view changes DrawingViews.
					foreach (DrawingView cg in new List<DrawingView>(DrawingViews))
					{
						// The changed flag is cleared so closing the window raises no prompt.
						if (Project._f2e71_(cg._fdac_))
						{
							// Set flag changed false agar tdk ada penanyaan apa2 sehabis window ditutup...
							cg._fdac_._f2f49_ = false;
							
							// Actual close-nya
							cg.Close();
						}
					}
				}
			}
			catch { }
		}
		
		private bool _f1dc8_(GalriVia.FTProject Project, ArrayList circuitList)
		{
			if (Project == null || Project.circuit_tree == null)
				return true;
			
			// Wraps the single project in an array for the array overload.
			return _f1dc8_(new GalriVia.FTProject[] { Project }, circuitList);
		}
		/// <summary>
		/// True only while UpdateProjectTabs is rebuilding the tab pages.
		/// </summary>
		private bool _f1a92_;
	}
}
