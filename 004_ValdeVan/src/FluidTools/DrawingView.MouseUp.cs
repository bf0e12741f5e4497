using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.FlexList.Adapter;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.Table.Controls;
using GalriVia;
using SC = GalriVia.SharedResources;

namespace FluidTools
{
	public partial class DrawingView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handles the mouse release on the drawing panel and completes whatever the active edit
		/// mode started. The outer and inner catch blocks swallow every exception, so a failing
		/// step ends the handler silently and can leave state half updated. Where a step is guarded
		/// by its own try, a failure usually drops the pending undo entry through _f3012_.
		/// </summary>
		private void _f1073_(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (ParentWnd._f1a3d_)
				{
					ParentWnd.BringToFront();
					ParentWnd.Focus();
					this.BringToFront();
					this.Focus();
				}
				// This flag is cleared on every release, including the early returns below, so the
				// bring-to-front block runs at most once per set.
				ParentWnd._f1a3d_ = false;
				//--------------------------
				System.Drawing.Point offset = _fe61_;
				// mx and my are panel pixels with the _fe61_ offset removed. Model coordinates are
				// always taken as mx / zoom and my / zoom.
				int			mx = e.X - offset.X;	// m: mouse pos
				int			my = e.Y - offset.Y;
				//--------------------------
				display_objects_line_segment_index.Clear();
				//---------------------------
				if (_fdbf_ == EditMode._e19_)
				{
					// _e19_ is finished here before the _f1aa0_ check below, so this mode
					// completes even when no press was registered.
					_fdac_._f2f46_();
					_f10e3_();
					_fe1b_ = 0;
					_ffdc_(mx, my, (Panel)sender, false);
					_fdac_._f3012_();
					return;
				}

				// _f1aa0_ is the press-registered flag. It is cleared right away so a second
				// release event for the same press does nothing.
				if (!ParentWnd._f1aa0_) return;
				if (GalriVia.SharedResources._f33ba_)
				{
					if (MainFrame._f1cb5_) return;
				}
				//---------------------------
				ParentWnd._f1aa0_ = false;
				// _ef_ and _e2c_ only need to fall back to NormalMode; nothing is created,
				// recorded or reselected for them.
				if (_fdbf_ == EditMode._ef_)
				{
					_fdbf_ = EditMode.NormalMode;
					_fdac_._f2f46_();
					_fdb7_ = false;
					return;
				}
				if (_fdbf_ == EditMode._e2c_)
				{
					_fdbf_ = EditMode.NormalMode;
					ApplyCursor(Cursors.Default);
					return;
				}
				//-------------------------------------------------
				if (!DrawPanel.Focused)
				{
					// _f1a9e_ is saved and restored around the focus calls so they cannot leave it
					// changed.
					DrawingView previousView = ParentWnd._f1a9e_;
					DrawPanel.Focus();
					this.Focus();
					ParentWnd._f1a9e_ = previousView;
				}
				//-------------------------------------------------
				ParentWnd._f1add_(this);
				//-------------------------------------------------
				DrawingView viewAtPointer = ParentWnd.FindDrawingViewAtPoint(DrawPanel.PointToScreen(e.Location));
				FTConnector createdConnector = null;
				// A release over a different view only clears selection lines and repaints. _e15_
				// is exempt and goes on to be processed in this view.
				if (viewAtPointer != this && _fdbf_ != EditMode._e15_)
				{
					_f10e3_();	// to remove sel lines
					_fdac_._f3012_();
					ParentWnd.libraryWindow._f1430_();
					InvalidateAllViews(true);
					return;
				}
				//-------------------------------------------------
			#region position
				if (_fdbf_ == EditMode.NormalMode && _fe17_ != null && _fe18_ != null && ParentWnd._f1a9b_)
				{
					// The position string is split on ';'. Only non-negative pointer positions are
					// hit-tested. If OpenCellEditor reports it handled the click, the release ends here.
					string[] positionParts = _fe18_.Split(";".ToCharArray());
					if (ParentWnd._f1a9b_ && positionParts.Length != 0 && mx >= 0 && my >= 0)
						try
						{
							HideTableCellEditor();
							FTComponent pointedComponent = FindComponent(mx / (double)zoom, my / (double)zoom, zoom, out _fe26_, out _fe27_, out _fe28_, true, true, (_fdbf_ != EditMode._e1a_) && (_fdbf_ != EditMode._e1b_) && (_fdbf_ != EditMode._e1c_) && (_fdbf_ != EditMode._e1e_), true, (Panel)DrawPanel);
							if (OpenCellEditor(pointedComponent, offset))
								return;
						}
						catch { }
				}
			#endregion
				//-------------------------------------------------
				// clicks where you wanted to draw connections, ellipses or rectangles but without moving the mouse
				// they should be ignored because those clicks are not very useful
				double clickTolerance = 10d / (double)zoom + 1;
				// The click tolerance is 10 screen pixels expressed in model units plus 1. At zoom
				// 2 that is 10/2+1 = 6, so a release within 6 units of the press on both axes is
				// dropped as a plain click.
				double dragX = System.Math.Abs(_fdba_.X - (mx / (double)zoom));
				double dragY = System.Math.Abs(_fdba_.Y - (my / (double)zoom));
				// The stage test lets the final click of a multi-click shape through even without
				// dragging. The stage checked is _e43_ for lines and shapes, _e44_ for ellipses
				// and linear dimensions, and _e45_ for arc dimensions.
				if (_fdbf_ == EditMode._e1d_ || _fdbf_ == EditMode._e1f_ || _fdbf_ == EditMode._e32_ || _fdbf_ == EditMode.DrawPolyLine || _fdbf_ == EditMode.DrawRectangle || _fdbf_ == EditMode.DrawCircle)
					if (dragX < clickTolerance && dragY < clickTolerance && _fdc7_ != _fdc1_._e43_)
						return;
				if (_fdbf_ == EditMode.DrawEllipse || _fdbf_ == EditMode._e2d_ || _fdbf_ == EditMode._e2e_ || _fdbf_ == EditMode._e2f_ || _fdbf_ == EditMode._e31_)
					if (dragX < clickTolerance && dragY < clickTolerance && _fdc7_ != _fdc1_._e44_)
						return;
				if (_fdbf_ == EditMode._e30_)
					if (dragX < clickTolerance && dragY < clickTolerance && _fdc7_ != _fdc1_._e45_)
						return;
				//--------------------------------------------------
				#region zoomsel
				if (_fdbf_ == EditMode._e2b_)	// zoom to the dragged rectangle
				{
					try
					{
						double x0 = 0;
						double y0 = 0;
						RectangleD src = new RectangleD(x0, y0, DrawPanel.ClientRectangle.Width / zoom, DrawPanel.ClientRectangle.Height / zoom);
						RectangleD dest = new RectangleD((RectangleF)_fdba_);
						// A drag up or to the left gives a negative width or height. It is flipped
						// so X and Y are the top-left corner.
						if (dest.Width < 0)
						{
							dest.X = dest.X + dest.Width;
							dest.Width = -dest.Width;
						}
						if (dest.Height < 0)
						{
							dest.Y = dest.Y + dest.Height;
							dest.Height = -dest.Height;
						}
						// The dragged rectangle is widened or heightened to the panel's aspect
						// ratio, keeping its centre. With a panel of 800x600 and a drag of 100x50,
						// da = 50/600*800-100 = -33 (ignored) and db = 100/800*600-50 = 25. Y
						// moves up by 12.5 and the height becomes 75, so 100:75 matches 800:600.
						double da = dest.Height / src.Height * src.Width - dest.Width;
						double db = dest.Width / src.Width * src.Height - dest.Height;
						if (da > 0)
						{
							dest.X = dest.X - da / 2;
							dest.Width = dest.Width + da;
						}
						if (db > 0)
						{
							dest.Y = dest.Y - db / 2;
							dest.Height = dest.Height + db;
						}
						RectangleD zoomRect = new RectangleD(dest.X, dest.Y, dest.Width, dest.Height);
						// An edge under 2 units keeps the current zoom, so a tiny drag cannot
						// produce an extreme zoom factor.
						double zoomX = (zoomRect.Width < 2) ? zoom : (DrawPanel.ClientRectangle.Width / (double)zoomRect.Width);
						double zoomY = (zoomRect.Height < 2) ? zoom : (DrawPanel.ClientRectangle.Height / (double)zoomRect.Height);
						double newZoom = System.Math.Min(zoomX, zoomY);
						// The new zoom is clamped to the range _fdad_.._fdae_.
						if (newZoom < _fdad_) newZoom = _fdad_;
						if (newZoom > _fdae_) newZoom = _fdae_;
						// The scroll position is the rectangle's top-left converted to pixels at
						// the new zoom.
						SetZoomAndOffset(newZoom, new PointD(dest.X * newZoom, dest.Y * newZoom), true);
					}
					catch { }
					Invalidate();
				}
				#endregion
				//--------------------------------------------------
				if (!Focused)
				{
					ParentWnd.Focus();		// important
					this.Focus();
				}
				try
				{
					_febd_(false);
					EditMode nextMode = EditMode.NormalMode;
					_fdbb_ = new Rectangle(0, 0, 0, 0);

					_fdac_._f2f46_();
					_f11ef_.Hide(DrawPanel);

					int undoIndex = -1;
					_fdb7_ = false;
					FollowTextLinks(mx, my);
					// Drawings flagged _f14_ or carrying WBT_NOEDIT accept no edits. The pending
					// paste list is discarded and the release ends after the optional warning.
					if (_fdac_._f14_ || (_fdac_._f26b1_.pageFormat & _f34b1_.WBT_NOEDIT) != 0)
					{
						if (_fdb5_ != null)
							_fdb5_.Clear();
						_f10e3_();
						InvalidateAllViews(false);
						if (_fdac_._f14_ && GalriVia.SharedResources._f2daa_ && _fdac_._f2daa_)
							MessageBox.Show(SC.TransProg("~MessageWarningFileOfExpiredTestVersion"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				#region drag handles
					// Handle centres are captured before RemoveHelperPart releases the handle references.
					// The default (0,0) acts as "not set": later tests require X > 0 and Y > 0, so
					// a handle lying on an axis counts as unset.
					PointD oldCenter1 = default(PointD);
					PointD oldCenter2 = default(PointD);
					if (_fe29_ != null)
					{
						try
						{
							if (_fe0d_ != null && _fe0d_.connection != null)
							{
								oldCenter1 = _fe0d_.connection.Center;
								// When the dragged handle belonged to a connected connector, the
								// connection's centre is kept and Disconnect is called on the
								// connector.
								_fe0d_.Disconnect();
							}
							else if (_fe10_ != null)
								oldCenter1 = _fe29_.GraphProps.center;
						}
						catch { }
						RemoveHelperPart(ref _fe29_);
					}
					if (_fe2a_ != null)
					{
						if (_fe10_ != null)
							oldCenter2 = _fe2a_.GraphProps.center;
						RemoveHelperPart(ref _fe2a_);
					}
				#endregion
				#region edit polygons
					if (_fdbf_ == EditMode._e2a_)		// Edit Poly-Lines
						try
						{
							FTComponent polyComponent = FindComponent(mx / (double)zoom, my / (double)zoom,
							                                    zoom, out _fe26_, out _fe27_, out _fe28_, false, false, false, false, (Panel)sender);
							if (polyComponent != null && polyComponent.ClassType == GalriVia.FTObject.ObjectType._e168_ && _fe27_ >= 0)
							{
								// The vertex edit is committed only when layer 0 accepts index
								// _fe27_. Otherwise the open undo entry is dropped.
								if (polyComponent.GraphProps.Layers[0]._f37e8_(_fe27_))
								{
									// The result is re-laid-out with the component's own scales,
									// rotation and the drawing's basic_unit value before the undo step
									// is recorded.
									polyComponent.GraphProps._f3655_();
									polyComponent.GraphProps.Layers[0]._f37c6_(polyComponent.GraphProps._f247_, polyComponent.GraphProps._f248_,
									                                     polyComponent.GraphProps.rotation,
									                                     _fdac_.basic_unit, true);
									nextMode = EditMode.NormalMode;
									_fdac_.SetChangedFlag();
									undoIndex = _fdac_._f3009_("~ActionEditPolyLine", true, false, -1, false, false);
								}
								else
									_fdac_._f3012_();
							}
						}
						catch
						{
							_fdac_._f3012_();	// remove the undo entry
						}
				#endregion
				#region _fdbf_ == EditMode._e1a_
					if (_fdbf_ == EditMode._e1a_)	// Define Connector
						try
						{
							double mX = _fdc3_.X;
							double mY = _fdc3_.Y;
							// The hit test runs at the press point (_fdc3_), but the line hit test
							// at 254 uses the release point.
							FTConnector sourceConnector = _ff5e_(mX, mY, false, true, FTObject.SymbolType.NA);	// source component
							int segmentIndex;
							FTLine hitLine = _ff5a_(mx / (double)zoom, my / (double)zoom, out segmentIndex, false, null, currentSymbolType);
							FTComponent hitComponent = FindComponent(mX, mY, zoom, out _fe26_, out _fe27_, out _fe28_, true, false, false, false, (Panel)sender);
							// If the press was on a line rather than a connector, a junction is
							// inserted at the snapped release point. A connection is then drawn
							// from the connector found there.
							if (sourceConnector == null && hitLine != null)
							{
								_fdac_._f2fb2_(true);
								try
								{
									double snapX = 0;
									double snapY = 0;
									// Holding Control skips grid snapping. The snap offsets then
									// stay 0 and the raw release position is used.
									if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
									{
										SegmentD[] snapLinesX;
										SegmentD[] snapLinesY;
										_fdac_._f2f9d_((double)mx, (double)my, zoom, ref snapX, ref snapY,
										               out snapLinesX, out snapLinesY, ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), ParentWnd._f1aa9_._f2308_(), out _fe43_,
										               ParentWnd._f1aa9_._f2309_, _fdd4_, null);
									}
									// _f2f9d_ returns offsets, not positions, so the model
									// position is added afterwards.
									snapX += mx / (double)zoom;
									snapY += my / (double)zoom;
									FTComponent newJunction = hitLine.InsertBranch(_fdac_, segmentIndex, snapX, snapY, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
									_f10a6_(newJunction);
									undoIndex = _fdac_._f3009_("~ActionDefineConnector", true, false, -1, false, false);
									sourceConnector = _ff5e_(snapX, snapY, true, true, hitLine.connector.ConnectionType);
									if (sourceConnector != null)
									{
										if (newJunction != null)
										{
											_fdac_._ff61_();
											newJunction.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;
										}
										_fdac_._f2fb2_();
										// The second undo step is recorded only when AutoConnectComponents
										// reports a change. Otherwise that entry is dropped while
										// the connector definition step stays.
										if (AutoConnectComponents())
											undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
										else
											_fdac_._f3012_();
									}
									if (_fdc0_)
										nextMode = EditMode._e1a_;
									else
										nextMode = EditMode.NormalMode;
									_fdac_.SetChangedFlag();
								}
								catch
								{
									_fdac_._f3012_();
								}
							}
							else if (sourceConnector == null && hitLine == null &&
							         hitComponent != null &&
							         hitComponent.GraphProps != null && hitComponent.GraphProps.Layers != null)
							{
								_fdac_._f2fb2_(true);
								// A component without layers gets a "default" layer first, because
								// the connector is attached to Layers[0] below.
								if (hitComponent.GraphProps.Layers.Length < 1)	// if previously the object had no layers, we add one
									hitComponent.GraphProps._f3646_("default");
								try
								{
									double centerX = hitComponent.GraphProps.origin.X + hitComponent.GraphProps.extent.Width / 2;
									double centerY = hitComponent.GraphProps.origin.Y + hitComponent.GraphProps.extent.Height / 2;
									double relX = mX - centerX;
									double relY = mY - centerY;
									// The click offset from the component centre is rotated back
									// by the component rotation. It is then divided by the scale
									// and reduced by the layer reference, which puts the connector
									// position in unrotated, unscaled layer coordinates. Example:
									// with scale 2, rotation 0, reference 0 and a click 10 right
									// of centre, the stored X is 5.
									double rotX = GalriVia.FTObject._f3595_(1, -hitComponent.GraphProps.rotation, relX, relY);
									double rotY = GalriVia.FTObject._f3595_(0, -hitComponent.GraphProps.rotation, relX, relY);
									FTConnector newConnector = new FTConnector(currentSymbolType);
									// The electric kinds receive an extra target tag so the new
									// connector can also be used as a valve-coil or motor
									// interface target.
									if (currentSymbolType == FTObject.SymbolType.ElectricLabel)	// set solenoid-valve-coil-target for defining electric connections as magnetic in addition
									{
										newConnector._f3a98_ = new FTConnector.ConnectorLabelInfo();
										newConnector._f3a98_._f13f0_ = "solenoid-valve-coil-target";
										newConnector._f3a98_.description = "~ElectricValveActuation";
									}
									if (currentSymbolType == FTObject.SymbolType.ElectricSinglePole)	// set motor-interface-target for defining electric connections as motors in addition
									{
										newConnector._f3a98_ = new FTConnector.ConnectorLabelInfo();
										newConnector._f3a98_._f13f0_ = "motor-interface-target";
									}
									newConnector.GraphProps.extent = new SizeD(10, 10);
									FTComponent.ComponentGraphics.LayerInfo layer = hitComponent.GraphProps.Layers[0];
									newConnector.GraphProps._f3a8a_ = new PointD(rotX / (double)hitComponent.GraphProps._f247_ - layer.reference_x,
									                                         rotY / (double)hitComponent.GraphProps._f248_ - layer.reference_y);
									hitComponent.AddConnector(layer, newConnector);
								}
								catch
								{
									_fdac_._f3012_();	// remove the undo entry
								}
								if (_fdc0_)
									nextMode = EditMode._e1a_;
								else
									nextMode = EditMode.NormalMode;
								_fdac_.SetChangedFlag();
								undoIndex = _fdac_._f3009_("~ActionDefineConnector", true, false, -1, false, false);
							}
							else
							{
								MessageBox.Show(SC.TransProg("~MessageNoObjectFound"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								nextMode = EditMode._e1a_;
							}
						}
						catch { }
				#endregion
				#region _fdbf_ == EditMode._e1e_
					if (_fdbf_ == EditMode._e1e_)	// Define potential
						try
						{
							double pointX = _fdc3_.X;
							double pointY = _fdc3_.Y;
							FTConnector existingConnector = _ff5e_(pointX, pointY, false, true, FTObject.SymbolType.NA);
							int segmentIndex;
							FTLine hitLine = _ff5a_(pointX, pointY, out segmentIndex, false, null, FTObject.SymbolType.NA);
							if (existingConnector == null &&
							    (hitLine == null || hitLine != null && hitLine.GraphProps.point != null && segmentIndex >= 1 && segmentIndex < hitLine.GraphProps.point.Count))
							{
								FTComponent potentialComponent = null;
								_fdac_._f2fb2_(true);
								try
								{
									if (hitLine != null)
									{
										// When NormaliseRoute returns true the line has changed, so the
										// hit test is repeated only to refresh segmentIndex.
										if (hitLine.NormaliseRoute())
											_ff5a_(pointX, pointY, out segmentIndex, false, null, FTObject.SymbolType.NA);
										potentialComponent = hitLine.InsertBranch(_fdac_, segmentIndex, pointX, pointY,
										    ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, FTComponent.ComponentGraphics.TriConStyle.Small, false);
										// A potential placed on a line is a junction marked with
										// _f35c2_ and an empty FTConst.PotentialDesignation attribute. Without
										// a line, a free component is created instead.
										potentialComponent.SetAttribute(FTConst.PotentialDesignation, "", "");
										potentialComponent._f35c2_ = true;
									}
									else
										potentialComponent = _fdac_.CreateTriConComp(currentSymbolType, pointX, pointY, FTComponent.ComponentGraphics.TriConStyle.Small, true, _fdac_.FindComponent(_fdd4_));
									// When the drawing does not use the layer carried by the
									// object (_f2e4b_ false), the new object goes to the current
									// layer currentLayer.
									potentialComponent.GraphProps.layer = _fdac_.DrawingLayers._f2e4b_ ? potentialComponent.GraphProps.layer : _fdac_.DrawingLayers.currentLayer;
									AddTriconTexts(new FTCircuit.ComponentList<FTComponent>() { potentialComponent }, ParentWnd._f200c_, true, _fdac_, ParentWnd._f1456_(_fdac_));
									_fdc7_ = _fdc1_.NormalMode;
									_fdac_.SetChangedFlag();
									undoIndex = _fdac_._f3009_("~ActionSetPotential", true, false, -1, false, false);
								}
								catch
								{
									_fdac_._f3012_();
								}
								nextMode = EditMode._e1e_;
								// In single-shot mode (_fdc0_ false) the tool ends and the
								// property dialog opens. In repeat mode the tool stays active and
								// no dialog is shown.
								if (_fdc0_ == false)
								{
									nextMode = EditMode.NormalMode;
									if (potentialComponent != null)
										OpenCompPropsDlg(potentialComponent);
								}
							}
							else
							{
								if (MessageBox.Show(SC.TransProg("~MessagePotentialsNotOnConnectors"), "FluidDraw Professional", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
									nextMode = EditMode._e1e_;
								else
									nextMode = EditMode.NormalMode;
							}
						}
						catch { }
				#endregion
				#region _fdbf_ == EditMode._e1b_
					if (_fdbf_ == EditMode._e1b_)	// Define Terminal
						try
						{
							double pointX = _fdc3_.X;
							double pointY = _fdc3_.Y;
							FTConnector existingConnector = _ff5e_(pointX, pointY, false, true, FTObject.SymbolType.NA);
							int segmentIndex;
							FTLine hitLine = _ff5a_(pointX, pointY, out segmentIndex, false, null, FTObject.SymbolType.NA);
							if (existingConnector == null &&
							    (hitLine == null || hitLine != null && hitLine.IsElectric && hitLine.GraphProps.point != null && segmentIndex >= 1 && segmentIndex < hitLine.GraphProps.point.Count))
							{
								bool reversed = false;
								string commonPotential = null;
								try
								{
									FTComponent ownComponent = hitLine?.connector?.component;
									FTComponent targetComponent = hitLine?.connector?.connection?.component;
									// When the line already joins two components, their directions
									// decide the terminal orientation. A zero sum is ambiguous and
									// is re-evaluated with no partner. A negative sum marks the
									// terminal as reversed.
									if (ownComponent != null && targetComponent != null)		// we already have one line -> check
									{
										string ownPotential;
										string targetPotential;
										int ownDirection = ownComponent._f35b0_(targetComponent, out ownPotential);
										int targetDirection = targetComponent._f35b0_(ownComponent, out targetPotential);
										if (ownDirection + targetDirection == 0)
										{
											string unusedOwn;
											string unusedTarget;
											ownDirection = ownComponent._f35b0_(null, out unusedOwn);
											targetDirection = targetComponent._f35b0_(null, out unusedTarget);
										}
										else if (ownPotential == targetPotential)
											commonPotential = ownPotential;
										if (ownDirection + targetDirection < 0)
											reversed = true;
									}
								}
								catch { }
								_fdac_._f2fb2_(true);
								try
								{
									FTComponent terminal = null;
									if (hitLine != null)
									{
										if (hitLine.NormaliseRoute())
											_ff5a_(pointX, pointY, out segmentIndex, false, null, FTObject.SymbolType.NA);
										terminal = hitLine.InsertFactoryBranch(_fdac_, segmentIndex, pointX, pointY,
										    ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, _fdac_.FindComponent(_fdd4_));
										terminal._e165_._f28fd_ = reversed;
										if (commonPotential != null)
											terminal._e165_._f1080_ = commonPotential;
									}
									else
										terminal = _fdac_.AddTerminalPin(FTObject.SymbolType.Electric,		// electric
										    pointX, pointY,
										    SC._f346e_ ? 90 : 0,		// automatic standard-dependent rotation
										    ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, _fdac_.FindComponent(_fdd4_));
									terminal.GraphProps.layer = _fdac_.DrawingLayers._f2e4b_ ? terminal.GraphProps.layer : _fdac_.DrawingLayers.currentLayer;
									_fdc7_ = _fdc1_.NormalMode;
									_fdac_.SetChangedFlag();
									undoIndex = _fdac_._f3009_("~ActionSetTerminal", true, false, -1, false, false);
									OpenCompPropsDlg(terminal);
								}
								catch
								{
									_fdac_._f3012_();	// remove the undo entry
								}
								nextMode = EditMode._e1b_;
								if (_fdc0_ == false)
									nextMode = EditMode.NormalMode;
							}
							else
							{
								if (MessageBox.Show(SC.TransProg("~MessagePlaceTerminalsOnElectricalLines"), "FluidDraw Professional", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
									nextMode = EditMode._e1b_;
								else
									nextMode = EditMode.NormalMode;
							}
						}
						catch { }
				#endregion
				#region _fdbf_ == EditMode._e1c_
					if (_fdbf_ == EditMode._e1c_)	// Define Terminal with potential
					{
						try
						{
							double pointX = _fdc3_.X;
							double pointY = _fdc3_.Y;
							FTConnector existingConnector = _ff5e_(pointX, pointY, false, true, FTObject.SymbolType.NA);
							int segmentIndex;
							FTLine hitLine = _ff5a_(pointX, pointY, out segmentIndex, false, null, FTObject.SymbolType.NA);
							if (existingConnector == null &&
							    (hitLine == null || hitLine != null && hitLine.IsElectric && hitLine.GraphProps.point != null && segmentIndex >= 1 && segmentIndex < hitLine.GraphProps.point.Count))
							{
								_fdac_._f2fb2_(true);
								try
								{
									FTComponent terminal = null;
									if (hitLine != null)
									{
										if (hitLine.NormaliseRoute())
											_ff5a_(pointX, pointY, out segmentIndex, false, null, FTObject.SymbolType.NA);
										terminal = hitLine.InsertFactoryBranch(_fdac_, segmentIndex, pointX, pointY,
										    ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, _fdac_.FindComponent(_fdd4_));
									}
									else
										terminal = _fdac_.AddTerminalPin(FTObject.SymbolType.Electric,		// electric
										    pointX, pointY,
										    SC._f346e_ ? 90 : 0,		// automatic standard-dependent rotation
										    ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, _fdac_.FindComponent(_fdd4_));

									FTProject project = ParentWnd._f1456_(_fdac_);
									// Preset terminal-strip settings are applied only when a strip
									// name (_f1005_) is chosen. An unchecked _f100c_ clears the
									// designation.
									if (!string.IsNullOrEmpty(_f1005_))
									{
										if (_f100c_)
											terminal._e165_.designation = _f1006_;
										else
											terminal._e165_.designation = "";		// clear designation
										// The settings are re-applied and AssignTerminalToStrip is retried while
										// the terminal did not land on strip _f1005_ with position
										// >= 1, as long as _f1fca_ agrees to retry. A refusal
										// clears _fdb3_, so later placements stop asking.
										while (true)
										{
											terminal._e165_._f28fd_ = _f100a_;
											terminal._e165_._f1285_ = _f100d_;
											terminal.GraphProps.layer = _f100b_;
											terminal._e165_._f39ec_ = _f1009_;
											terminal._e165_.level = _f100e_;
											_fdac_.AssignTerminalToStrip(_f1005_, terminal, project, _f100c_, _f1006_, _f1007_ ? 1 : 0, _f1008_ ? 1 : 0,
											    ParentWnd._f1aa9_._f259f_ ? (_f1009_ ? 1 : 0) : -1, null);
											if (terminal._e165_._f1080_ != _f1005_ || terminal._e165_.position >= 1)
												break;
											if (_fdb3_)
											{
												if (ParentWnd._f1fca_(terminal, _f1005_, _fdac_))
													continue;
												_fdb3_ = false;
											}
											break;
										}
									}
									// Auto-numbering runs for the single new terminal only, and
									// only when _f1008_ is set.
									if (_f1008_)
										_fdac_._f2fd9_(new FTCircuit.ComponentList<FTComponent>()
										{
											terminal
										}, project,			// auto-number
										    true, true, false, false, null, false
									    );
									_fdc7_ = _fdc1_.NormalMode;
									_fdac_.SetChangedFlag();
									undoIndex = _fdac_._f3009_("~ActionSetTerminal", true, false, -1, false, false);
								}
								catch
								{
									_fdac_._f3012_();
								}
								nextMode = EditMode._e1c_;
								if (_fdc0_ == false)
									nextMode = EditMode.NormalMode;
							}
							else
							{
								if (MessageBox.Show(SC.TransProg("~MessagePlaceTerminalsOnElectricalLines"), "FluidDraw Professional", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
									nextMode = EditMode._e1c_;
								else
									nextMode = EditMode.NormalMode;
							}
						}
						catch { }
					}
				#endregion
				#region _fdbf_ == EditMode._e1d_
					else if (_fdbf_ == EditMode._e1d_)	// Draw Connection-Line
					{
						if (_fdc7_ == _fdc1_._e42_ || _fdc7_ == _fdc1_._e43_)
						{
							FTCircuit.ComponentList<FTComponent> sourceComponents = new FTCircuit.ComponentList<FTComponent>();
							FTCircuit.ComponentList<FTComponent> targetComponents = new FTCircuit.ComponentList<FTComponent>();
							draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							FTConnector hitConnector = _ff5e_(mx / (double)zoom, my / (double)zoom, false, true, FTObject.SymbolType.NA);
							int segmentIndex;
							FTLine hitLine = _ff5a_(mx / (double)zoom, my / (double)zoom, out segmentIndex, true, null, FTObject.SymbolType.NA);
							if (hitConnector == null && hitLine == null)
							{
								// When a handle was dragged, its old centre becomes the end point.
								// A coordinate that compares equal to the start is copied exactly,
								// so near-straight lines become exactly straight.
								if (oldCenter1.X > 0 && oldCenter1.Y > 0)
								{
									draw_point2 = oldCenter1;
									if (FTCompare._f3bf1_(draw_point2.X, _fdc3_.X))
										draw_point2.X = _fdc3_.X;
									if (FTCompare._f3bf1_(draw_point2.Y, _fdc3_.Y))
										draw_point2.Y = _fdc3_.Y;
								}
								// Releasing on empty space creates a new end component with a
								// connector. The connection is drawn from the source connector
								// _fe0d_ to it.
								FTComponent endComponent = _fdac_.CreateTriConComp(currentSymbolType, draw_point2, ParentWnd._f2007_, true, _fdac_.FindComponent(_fdd4_));
								if (_fdac_.DrawingLayers._f2e4b_ == false) endComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								_fdac_.SetChangedFlag();
								createdConnector = endComponent.GetFirstMarkedConnector();
								FTComponent.ComponentGraphics.TriConStyle endStyle = ParentWnd._f2007_;
								FTComponent.ComponentGraphics.TriConStyle startStyle = _fe0d_.component.GraphProps._f22f3_;
								try
								{
									if (createdConnector != null)
									{
										sourceComponents.Add(_fe0d_.component);
										targetComponents.Add(endComponent);
										double distanceX = System.Math.Abs(_fe0d_.Origin.X - createdConnector.Origin.X);
										// When the line is more vertical than horizontal, the
										// left/right styles INTL and INTR on both ends are changed
										// to the top/bottom styles INTT and INTB.
										if (System.Math.Abs(_fe0d_.Origin.Y - createdConnector.Origin.Y) > distanceX)
										{
											if (endComponent.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL) endComponent.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTT;
											if (endComponent.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR) endComponent.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTB;
											endStyle = endComponent.GraphProps._f22f3_;
											if (_fe0d_.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL) _fe0d_.component.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTT;
											if (_fe0d_.component.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR) _fe0d_.component.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTB;
											startStyle = _fe0d_.component.GraphProps._f22f3_;
										}
									}
								}
								catch { }
								_fe0d_.Connect(new SetStatusTextDelegate(ParentWnd._f1c9f_),
								               _fdac_, createdConnector, false, null, 0, null, 0, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_,
								                                                   ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_,
								                                                   _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer,
								                                                   ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), null);
								DesignateConnectedLines(_fe0d_, null);
								createdConnector = null;
								// Coordinates are rounded to 2 decimals so the straightness test
								// is not spoiled by float noise. Parallel copies are only made for
								// exactly horizontal or vertical lines.
								double x0 = System.Math.Round(_fdc3_.X, 2);
								double y0 = System.Math.Round(_fdc3_.Y, 2);
								double x1 = System.Math.Round(draw_point2.X, 2);
								double y1 = System.Math.Round(draw_point2.Y, 2);
								if ( FTCompare._f3bf1_(x0, x1) || FTCompare._f3bf1_(y0, y1))
								{
									bool xLine = FTCompare._f3bf1_(x0, x1);
									// _f2003_ - 1 extra parallel lines are added, each shifted one
									// more step across the line. With _f2003_ = 3 and a step of
									// 10, the copies sit at +10 and +20.
									for (int i = 0; i < ParentWnd._f2003_ - 1; i++)
									{
										double step = FTConvert.Value2PX(ParentWnd._f2004_, ParentWnd._f2005_, _fdac_.basic_unit);
										if (xLine)
										{
											x0 += step;
											x1 += step;
										}
										else
										{
											y0 += step;
											y1 += step;
										}
										FTComponent startComponent = null;
										FTConnector startConnector = null;
										// A copy starts on an existing connector when one of the
										// same kind lies there and is_unattached holds. It splits a line
										// of the original line's kind if one lies there instead.
										// Otherwise it starts on a new component.
										FTConnector foundConnector = _ff5e_(x0, y0, false, true, currentSymbolType);
										if (foundConnector != null && foundConnector.is_unattached)
										{
											startConnector = foundConnector;
											startComponent = foundConnector.component;
										}
										else
										{
											int lineSegment = -1;
											FTLine foundLine = _fe10_ != null && _fe10_.connector != null ? _ff5a_(x0, y0, out lineSegment, true, null, _fe10_.connector.ConnectionType) : null;
											if (foundLine != null)
											{
												startComponent = foundLine.InsertBranch(_fdac_, lineSegment, x0, y0, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
												_f10a6_(startComponent);
											}
											else
												startComponent = _fdac_.CreateTriConComp(currentSymbolType, new PointD(x0, y0), startStyle, true, _fdac_.FindComponent(_fdd4_));
											if (_fdac_.DrawingLayers._f2e4b_ == false)
												startComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
											startConnector = startComponent.GetFirstMarkedConnector();
										}
										// The end of each copy is always a new component, drawn in
										// the end style adjusted at 611.
										FTComponent endComponent2 = _fdac_.CreateTriConComp(currentSymbolType, new PointD(x1, y1), endStyle, true, _fdac_.FindComponent(_fdd4_));
										if (_fdac_.DrawingLayers._f2e4b_ == false)
											endComponent2.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
										FTConnector endConnector = endComponent2.GetFirstMarkedConnector();
										sourceComponents.Add(startComponent);
										targetComponents.Add(endComponent2);
										startConnector.Connect(new SetStatusTextDelegate(ParentWnd._f1c9f_),
										                _fdac_, endConnector, false, null, 0, null, 0, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_,
										                               ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_,
										                               _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer,
										                               ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), null);
										DesignateConnectedLines(startConnector, null);
									}
								}
								_fdac_.TidyLooseLineEnds();
							}
							// Resetting the draw points to (0,0) re-arms the "unset" test used by
							// every drawing mode.
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e1d_;
							if (!_fdc0_)
							{
								nextMode = EditMode.NormalMode;
							}
							//---- source component must be deselected if it is a line-end object
							if (_fe0d_ != null && _fe0d_.component.ClassType == FTObject.ObjectType._e164_)	// line-end
							{
								_fe0d_.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;	// but the line-end symbol will show the start of the connection
								_fe0d_.component.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
							}
							// Source and target components are handled with separate settings
							// pairs (_f2008_/_f2009_ and _f200a_/_f200b_).
							AddTriconTexts(sourceComponents, ParentWnd._f2008_, ParentWnd._f2009_, _fdac_, ParentWnd._f1456_(_fdac_));
							AddTriconTexts(targetComponents, ParentWnd._f200a_, ParentWnd._f200b_, _fdac_, ParentWnd._f1456_(_fdac_));
							undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e1f_ || (_fdbf_ == EditMode.DrawPolyLine && _fdc6_.Count < 3)
					else if ((_fdbf_ == EditMode._e1f_) || (_fdbf_ == EditMode.DrawPolyLine && _fdc6_.Count < 3))	// Draw Line
					{
						if (_fdc7_ == _fdc1_._e42_ || _fdc7_ == _fdc1_._e43_)
						{
							_fdac_._f2fb2_();
							// (0,0) is the unset marker, so a real second point at the model
							// origin is replaced by the release point.
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							// A polyline with fewer than 3 points is drawn as a straight line from
							// its first two points. The point list is emptied afterwards.
							if (_fdbf_ == EditMode.DrawPolyLine)	// just use first and second entry
							{
								_fdc3_ = _fdc6_[0];
								if(_fdc6_.Count > 1)
									draw_point2 = _fdc6_[1];
								_fdc6_.Clear();
							}
							if(!FTCompare._f3bf1_(_fdc3_, draw_point2))
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
								// The line is stored horizontally, centred on the origin, and
								// turned by angle. Y is negated in Atan2 because screen Y grows
								// downward. Example: from (0,0) to (10,10), the centre is (5,5),
								// the length is 14.14 and the angle is atan2(-10,10) = -45
								// degrees, normalised to 315.
								PointD center = new PointD((_fdc3_.X + draw_point2.X) / 2, (_fdc3_.Y + draw_point2.Y) / 2);
								_fdc3_.Offset(-center.X, -center.Y);
								draw_point2.Offset(-center.X, -center.Y);
								double length = FTCompare.Distance(_fdc3_, draw_point2);
								double angle = (System.Math.Atan2(_fdc3_.Y - draw_point2.Y, draw_point2.X - _fdc3_.X) * 180 / System.Math.PI);
								while (angle < 0) angle += 360;
								shape.AddLine(new PointD(-length / 2, 0), new PointD(length / 2, 0),
								     ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_);
								FTComponent newComponent = new FTComponent(FTObject.ObjectType._e16a_, _fdac_.FindComponent(_fdd4_), true);
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								newComponent.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
								newComponent.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { shape }, 0);
								newComponent.GraphProps.rotation = angle;
								// The bounding box is the length plus 1 at each end and 4 units
								// high around the centre, so a horizontal line still has a
								// clickable area.
								newComponent.GraphProps.origin = new PointD(center.X - length / 2 - 1, center.Y - 2);
								newComponent.GraphProps.extent = new SizeD(length + 2, 4);
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								MarkDesignationUserDefined(newComponent);
								_fdac_.Components.Add(newComponent);
								_fdac_._ff61_();
								newComponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								undoIndex = _fdac_._f3009_("~ActionDrawLine", true, false, -1, false, false);
							}
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = (_fdbf_ == EditMode.DrawPolyLine) ? EditMode.DrawPolyLine : EditMode._e1f_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e32_
					// electrical connection line
					else if (_fdbf_ == EditMode._e32_)	// Draw Connection-Line to cable
					{
						if (_fdc7_ == _fdc1_._e42_ || _fdc7_ == _fdc1_._e43_)
						{
							_fdac_._f2fb2_();
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							if (_fdbf_ == EditMode.DrawPolyLine)	// just use first and second entry
							{
								_fdc3_ = _fdc6_[0];
								if (_fdc6_.Count > 1)
									draw_point2 = _fdc6_[1];
								_fdc6_.Clear();
							}
							if (!FTCompare._f3bf1_(_fdc3_, draw_point2))
							{
								FTComponent cable = CreateCableSymbol(_fdc3_, draw_point2);
								_fdac_._f2fd9_(new FTCircuit.ComponentList<FTComponent>() { cable },
								    ParentWnd._f1456_(_fdac_), true, true, false, false, null, false);
								undoIndex = _fdac_._f3009_("~ActionDrawElectricCable", true, false, -1, false, false);
								_fdac_.SetChangedFlag();
							}
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e32_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode.DrawPolyLine
					else if (_fdbf_ == EditMode.DrawPolyLine)	// Draw Poly-Line
					{
						if (_fdc7_ == _fdc1_._e42_ || _fdc7_ == _fdc1_._e43_)
						{
							_fdac_._f2fb2_();
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							if (_fdc6_.Count > 1)
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
								double angle = 0;
								shape._f36df_(_fdc6_.ToArray(), ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, System.Drawing.Color.Transparent,
									ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_);
								FTComponent newComponent = new FTComponent(FTObject.ObjectType._e168_, _fdac_.FindComponent(_fdd4_), true);
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								newComponent.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
								newComponent.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { shape }, 0);
								newComponent.GraphProps.rotation = angle;
								// The extent is the real shape bounds, at least 4x4. Layer 0 is
								// shifted so the shape is centred on the origin, and origin is the
								// top-left of the real bounds (the "* 0" terms drop the
								// half-extent).
								RectangleD realExtent = newComponent.GraphProps.GetRealExtent();
								newComponent.GraphProps.extent = realExtent.Extent;
								if (newComponent.GraphProps.extent.Width < 4)
									newComponent.GraphProps.extent.Width = 4;
								if (newComponent.GraphProps.extent.Height < 4)
									newComponent.GraphProps.extent.Height = 4;
								newComponent.GraphProps.Layers[0].OffsetShape(-realExtent.Left - realExtent.Width / 2, -realExtent.Top - realExtent.Height / 2);
								newComponent.GraphProps.origin = new PointD(realExtent.Left + newComponent.GraphProps.extent.Width / 2 * 0, realExtent.Top + newComponent.GraphProps.extent.Height / 2 * 0);
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								MarkDesignationUserDefined(newComponent);
								_fdac_.Components.Add(newComponent);
								_fdac_._ff61_();
								newComponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								undoIndex = _fdac_._f3009_("~ActionDrawPolyLine", true, false, -1, false, false);
							}
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode.DrawPolyLine;
							_fdc6_.Clear();
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode.DrawRectangle
					else if (_fdbf_ == EditMode.DrawRectangle)	// Draw Rectangle
					{
						if (_fdc7_ == _fdc1_._e42_ || _fdc7_ == _fdc1_._e43_)
						{
							_fdac_._f2fb2_();
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							// A rectangle needs a different X and a different Y. A drag along one
							// axis creates nothing.
							if (!FTCompare._f3bf1_(_fdc3_.X, draw_point2.X) && !FTCompare._f3bf1_(_fdc3_.Y, draw_point2.Y))
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
								PointD center = new PointD((_fdc3_.X + draw_point2.X) / 2, (_fdc3_.Y + draw_point2.Y) / 2);
								_fdc3_.Offset(-center.X, -center.Y);
								draw_point2.Offset(-center.X, -center.Y);
								double minX = System.Math.Min(_fdc3_.X, draw_point2.X);
								double maxX = System.Math.Max(_fdc3_.X, draw_point2.X);
								double minY = System.Math.Min(_fdc3_.Y, draw_point2.Y);
								double maxY = System.Math.Max(_fdc3_.Y, draw_point2.Y);
								double width = maxX - minX;
								double height = maxY - minY;
								shape._f36e0_(new PointD(-width/2, -height/2), new SizeD(width, height),
								    ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, System.Drawing.Color.Transparent, Color.Transparent,
								    ParentWnd._f1aa9_._f22ed_, FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.GratientDirection.None);
								FTComponent newComponent = new FTComponent(FTObject.ObjectType._e167_, _fdac_.FindComponent(_fdd4_), true);
								newComponent.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								newComponent.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { shape }, 0);
								newComponent.GraphProps.origin = new PointD(center.X - width/2, center.Y - height/2);
								newComponent.GraphProps.extent = new SizeD(width, height);
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								MarkDesignationUserDefined(newComponent);
								_fdac_.Components.Add(newComponent);
								_fdac_._ff61_();
								newComponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								undoIndex = _fdac_._f3009_("~ActionDrawRectangle", true, false, -1, false, false);
							}
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode.DrawRectangle;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode.DrawCircle
					else if (_fdbf_ == EditMode.DrawCircle)	// Draw Circle
					{
						if (_fdc7_ == _fdc1_._e42_ || _fdc7_ == _fdc1_._e43_)
						{
							_fdac_._f2fb2_();
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							if (!FTCompare._f3bf1_(_fdc3_, draw_point2))
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
								// The circle is centred on the press point, and the radius is the
								// distance to the release point.
								PointD center = _fdc3_;
								_fdc3_.Offset(-center.X, -center.Y);
								draw_point2.Offset(-center.X, -center.Y);
								double radius = FTCompare.Distance(_fdc3_, draw_point2);
								shape._f36e1_(new PointD(0, 0), radius, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, Color.Transparent, ParentWnd._f1aa9_._f22ed_, true);
								FTComponent newComponent = new FTComponent(FTObject.ObjectType._e169_, _fdac_.FindComponent(_fdd4_), true);
								newComponent.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								newComponent.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { shape }, 0);
								newComponent.GraphProps.origin = new PointD(center.X - radius, center.Y - radius);
								newComponent.GraphProps.extent = new SizeD(2 * radius, 2 * radius);
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								MarkDesignationUserDefined(newComponent);
								_fdac_.Components.Add(newComponent);
								_fdac_._ff61_();
								newComponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								undoIndex = _fdac_._f3009_("~ActionDrawCircle", true, false, -1, false, false);
							}
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode.DrawCircle;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode.DrawEllipse
					else if (_fdbf_ == EditMode.DrawEllipse)	// Draw Ellipse
					{
						// An ellipse takes two releases. The first stores the X radius point and
						// returns. The second supplies the Y radius point, and the shape is built
						// from both.
						if (_fdc7_ == _fdc1_._e42_)
						{
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e43_;
							return;
						}
						if (_fdc7_ == _fdc1_._e43_ || _fdc7_ == _fdc1_._e44_)
						{
							_fdac_._f2fb2_();
							if (draw_point3.X == 0 && draw_point3.Y == 0)
								draw_point3 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							// The ellipse is created only when both radii are nonzero: the X
							// radius comes from draw_point2 and the Y radius from draw_point3.
							if (!FTCompare._f3bf1_(_fdc3_.X, draw_point2.X) && !FTCompare._f3bf1_(_fdc3_.Y, draw_point3.Y))
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
								PointD center = _fdc3_;
								_fdc3_.Offset(-center.X, -center.Y);
								draw_point2.Offset(-center.X, -center.Y);
								draw_point3.Offset(-center.X, -center.Y);
								double radiusX = System.Math.Abs(_fdc3_.X - draw_point2.X);
								double radiusY = System.Math.Abs(_fdc3_.Y - draw_point3.Y);
								shape._f36e2_(new PointD(0, 0), radiusX, radiusY, 0,
                                    ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, Color.Transparent, ParentWnd._f1aa9_._f22ed_, true);
								FTComponent newComponent = new FTComponent(FTObject.ObjectType._e169_, _fdac_.FindComponent(_fdd4_), true);
								newComponent.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								newComponent.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { shape }, 0);
								newComponent.GraphProps.origin = new PointD(center.X - radiusX, center.Y - radiusY);
								newComponent.GraphProps.extent = new SizeD(2 * radiusX, 2 * radiusY);
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								MarkDesignationUserDefined(newComponent);
								_fdac_.Components.Add(newComponent);
								_fdac_._ff61_();
								newComponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								undoIndex = _fdac_._f3009_("~ActionDrawEllipse", true, false, -1, false, false);
							}
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode.DrawEllipse;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode.DrawText
					else if (_fdbf_ == EditMode.DrawText)	// Draw Text
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							_fdac_._f2fb2_();
							_fdc7_ = _fdc1_._e41_;
							FTComponent newComponent = new FTComponent(FTObject.ObjectType.Text, _fdac_.FindComponent(_fdd4_), true);
							newComponent._f127b_ = false;
							newComponent.GraphProps._f3646_("default");
							newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
							newComponent.GraphProps.text_box.color = ParentWnd._f1aa9_._f22ee_;
							newComponent.GraphProps.text_box.height = ParentWnd._f1aa9_._f2356_;
							newComponent.GraphProps.text_box.font_name = ParentWnd._f1aa9_._f22ef_;
							newComponent.GraphProps.text_box._f242_ = ParentWnd._f1aa9_._f22f0_;
							newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
							// Text and table objects get a provisional 20x20 extent. Their real
							// size is set later by their content.
							newComponent.GraphProps.extent = new SizeD(20, 20);
							if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
							MarkDesignationUserDefined(newComponent);
							_fdac_.Components.Add(newComponent);
							OpenCompPropsDlg(newComponent);
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode.DrawText;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
							undoIndex = _fdac_._f3009_("~ActionInsertText", true, false, -1, false, false);
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e21_ // parts list table
					else if (_fdbf_ == EditMode._e21_)	// Insert Parts List
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							_fdac_._f2fb2_();
							_fdc7_ = _fdc1_._e41_;
							FTComponent newComponent = new FTComponent(FTObject.ObjectType._ec8_, _fdac_.FindComponent(_fdd4_), true);
							newComponent._f127b_ = false;
							newComponent.GraphProps._f3646_("default");
							newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
							newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
							newComponent.GraphProps.extent = new SizeD(20, 20);
							newComponent.GraphProps.text_box._f368f_ = true;
							newComponent.GraphProps.text_box.PartsListSettings = new FTCircuit.PartsListConfiguration();
							newComponent.GraphProps.text_box.PartsListSettings.font_name = ParentWnd._f1aa9_._f22ef_;
							newComponent.GraphProps.text_box.PartsListSettings._f241_ = ParentWnd._f1aa9_._f2351_;
							newComponent.GraphProps.text_box.PartsListSettings._f242_ = ParentWnd._f1aa9_._f22f0_;
							newComponent.GraphProps.text_box.PartsListSettings._f243_ = ParentWnd._f1aa9_._f22ee_;
							newComponent.GraphProps.text_box.PartsListSettings._f263a_ = ParentWnd._f1aa9_._f22ee_;
							if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
							_fdac_.Components.Add(newComponent);
							_fdac_._ff61_();
							newComponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e21_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
							undoIndex = _fdac_._f3009_("~ActionInsertPartsList", true, false, -1, false, false);
							_fdac_._f2f4a_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e22_ // terminal list table
					else if (_fdbf_ == EditMode._e22_)	// Insert Terminal List
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							_fdac_._f2fb2_();
							_fdc7_ = _fdc1_._e41_;
							FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
							newComponent._f127b_ = false;
							newComponent.GraphProps._f3646_("default");
							newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
							newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
							newComponent.GraphProps.extent = new SizeD(20, 20);
							newComponent.GraphProps.text_box.TextLines = new string[] { "<...>"};
							newComponent.GraphProps.text_box.IsTerminalAssignmentDiagram = true;
							newComponent.GraphProps.text_box.TerminalAssignmentDiagram = new FTCircuit.TerminalDiagramSettings();
							newComponent.GraphProps.text_box.TerminalAssignmentDiagram.font_name = ParentWnd._f1aa9_._f22ef_;
							newComponent.GraphProps.text_box.TerminalAssignmentDiagram._f241_ = ParentWnd._f1aa9_._f2352_;
							newComponent.GraphProps.text_box.TerminalAssignmentDiagram._f242_ = ParentWnd._f1aa9_._f22f0_;
							newComponent.GraphProps.text_box.TerminalAssignmentDiagram._f243_ = ParentWnd._f1aa9_._f22ee_;
							newComponent.GraphProps.text_box.TerminalAssignmentDiagram._f263a_ = ParentWnd._f1aa9_._f22ee_;
							if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
							_fdac_.Components.Add(newComponent);
							OpenCompPropsDlg(newComponent);
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e22_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
							undoIndex = _fdac_._f3009_("~ActionInsertTerminalAssignmentDiagram", true, false, -1, false, false);
							_fdac_._f2f4a_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e23_ // cable map table
					else if (_fdbf_ == EditMode._e23_)	// Insert Cable Map
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							_fdac_._f2fb2_();
							_fdc7_ = _fdc1_._e41_;
							FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
							newComponent._f127b_ = false;
							newComponent.GraphProps._f3646_("default");
							newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
							newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
							newComponent.GraphProps.extent = new SizeD(20, 20);
							newComponent.GraphProps.text_box.TextLines = new string[] { "<...>" };
							newComponent.GraphProps.text_box._f3693_ = true;
							newComponent.GraphProps.text_box.CableMap = new FTCircuit.CableMapSettings();
							newComponent.GraphProps.text_box.CableMap.font_name = ParentWnd._f1aa9_._f22ef_;
							newComponent.GraphProps.text_box.CableMap._f241_ = ParentWnd._f1aa9_._f2353_;
							newComponent.GraphProps.text_box.CableMap._f242_ = ParentWnd._f1aa9_._f22f0_;
							newComponent.GraphProps.text_box.CableMap._f243_ = ParentWnd._f1aa9_._f22ee_;
							newComponent.GraphProps.text_box.CableMap._f263a_ = ParentWnd._f1aa9_._f22ee_;
							if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
							_fdac_.Components.Add(newComponent);
							OpenCompPropsDlg(newComponent);
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e23_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
							undoIndex = _fdac_._f3009_("~ActionInsertCableMap", true, false, -1, false, false);
							_fdac_._f2f4a_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e24_ // cable list table
					else if (_fdbf_ == EditMode._e24_)	// Insert Cable List
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							_fdac_._f2fb2_();
							_fdc7_ = _fdc1_._e41_;
							FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
							newComponent._f127b_ = false;
							newComponent.GraphProps._f3646_("default");
							newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
							newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
							newComponent.GraphProps.extent = new SizeD(20, 20);
							newComponent.GraphProps.text_box.TextLines = new string[] { "<...>" };
							newComponent.GraphProps.text_box._f3694_ = true;
							newComponent.GraphProps.text_box.CableList = new FTCircuit.CableListSettings();
							newComponent.GraphProps.text_box.CableList.font_name = ParentWnd._f1aa9_._f22ef_;
							newComponent.GraphProps.text_box.CableList._f241_ = ParentWnd._f1aa9_._f2354_;
							newComponent.GraphProps.text_box.CableList._f242_ = ParentWnd._f1aa9_._f22f0_;
							newComponent.GraphProps.text_box.CableList._f243_ = ParentWnd._f1aa9_._f22ee_;
							newComponent.GraphProps.text_box.CableList._f263a_ = ParentWnd._f1aa9_._f22ee_;
							if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
							_fdac_.Components.Add(newComponent);
							OpenCompPropsDlg(newComponent);
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e24_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
							undoIndex = _fdac_._f3009_("~ActionInsertCableList", true, false, -1, false, false);
							_fdac_._f2f4a_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e26_ // tube list table
					else if (_fdbf_ == EditMode._e26_)	// Insert Tube List
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							_fdac_._f2fb2_();
							_fdc7_ = _fdc1_._e41_;
							FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
							newComponent._f127b_ = false;
							newComponent.GraphProps._f3646_("default");
							newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
							newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
							newComponent.GraphProps.extent = new SizeD(20, 20);
							newComponent.GraphProps.text_box.TextLines = new string[] { "<...>" };
							newComponent.GraphProps.text_box._f3695_ = true;
							newComponent.GraphProps.text_box.ConnectionList = new FTCircuit.ConnectionListSettings();
							newComponent.GraphProps.text_box.ConnectionList.font_name = ParentWnd._f1aa9_._f22ef_;
							newComponent.GraphProps.text_box.ConnectionList._f241_ = ParentWnd._f1aa9_._f25be_;
							newComponent.GraphProps.text_box.ConnectionList._f242_ = ParentWnd._f1aa9_._f22f0_;
							newComponent.GraphProps.text_box.ConnectionList._f243_ = ParentWnd._f1aa9_._f22ee_;
							newComponent.GraphProps.text_box.ConnectionList._f263a_ = ParentWnd._f1aa9_._f22ee_;
							if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
							_fdac_.Components.Add(newComponent);
							OpenCompPropsDlg(newComponent);
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e26_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
							undoIndex = _fdac_._f3009_("~ActionInsertTubeList", true, false, -1, false, false);
							_fdac_._f2f4a_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e25_ // wiring list table
					else if (_fdbf_ == EditMode._e25_)	// Insert Wiring List
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							_fdac_._f2fb2_();
							_fdc7_ = _fdc1_._e41_;
							FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
							newComponent._f127b_ = false;
							newComponent.GraphProps._f3646_("default");
							newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
							newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
							newComponent.GraphProps.extent = new SizeD(20, 20);
							newComponent.GraphProps.text_box.TextLines = new string[] { "<...>" };
							newComponent.GraphProps.text_box._f3696_ = true;
							newComponent.GraphProps.text_box.ConnectionList = new FTCircuit.ConnectionListSettings();
							newComponent.GraphProps.text_box.ConnectionList.font_name = ParentWnd._f1aa9_._f22ef_;
							newComponent.GraphProps.text_box.ConnectionList._f241_ = ParentWnd._f1aa9_._f25bf_;
							newComponent.GraphProps.text_box.ConnectionList._f242_ = ParentWnd._f1aa9_._f22f0_;
							newComponent.GraphProps.text_box.ConnectionList._f243_ = ParentWnd._f1aa9_._f22ee_;
							newComponent.GraphProps.text_box.ConnectionList._f263a_ = ParentWnd._f1aa9_._f22ee_;
							if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
							_fdac_.Components.Add(newComponent);
							OpenCompPropsDlg(newComponent);
							_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = EditMode._e25_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
							undoIndex = _fdac_._f3009_("~ActionInsertWiringList", true, false, -1, false, false);
							_fdac_._f2f4a_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e38_
					else if (_fdbf_ == EditMode._e38_)
					{
						if (SC._f3369_(SC._f3363_.FlexList) &&	// flexlist features enabled?
						    _fdc7_ == _fdc1_._e42_)
						{
							try
							{
								_fdc7_ = _fdc1_._e41_;
								GlobalTemplateOptionsHandling.TemplateManagementDialogResult templateData = _fdc8_;
								// The template chosen on an earlier click is reused. A new
								// selection dialog opens only when there is none or it was not
								// confirmed.
								if (templateData == null || _fdc8_.DialogResult != DialogResult.OK)
									templateData = GlobalTemplateOptionsHandling._f1865_(GalriVia.Options.SystemOptionsBase.ListTemplates, this, ParentWnd._f229d_, ParentWnd._f1a5f_, _fdac_, _fdac_.ID, "FluidDraw Professional", ParentWnd._f1a2e_, null, null);
								// Nothing is inserted when the template file no longer exists. The
								// selection is cleared instead.
								if (templateData.DialogResult == DialogResult.OK && 
								    System.IO.File.Exists(templateData.FileName))
								{
									_fdac_._f2fb2_();
									FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
									newComponent._f127b_ = false;
									newComponent.GraphProps._f3646_("default");
									newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
									newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
									newComponent.GraphProps.extent = new SizeD(20, 20);
									newComponent.GraphProps.text_box.TextLines = new string[] { "<...>" };
									newComponent.GraphProps.text_box.IsFlexList = true;
									newComponent.GraphProps.text_box.FlexList = new FTCircuit.FlexListSettings();
									newComponent.GraphProps.text_box.FlexList.definition = new FlexListDefinition();
									newComponent.GraphProps.text_box.FlexList.definition.Load(templateData.FileName);
									// Templates flagged CurrentFileOnly switch the list data mode to
									// _ec3_.
									if (newComponent.GraphProps.text_box.FlexList.definition.CurrentFileOnly)
										newComponent.GraphProps.text_box.FlexList.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec3_;

									IFlexListObject flexListObject = new FlexListAdapterFactory().CreateProjectAdapter(ParentWnd._f1a5f_, _fdac_, ParentWnd._f229d_);
									newComponent.GraphProps.text_box.FlexList.definition.CorrectInitialSelectionInCableAndTerminalstripReports(flexListObject);
									var tableDefinition = newComponent.GraphProps.text_box.FlexList.definition._f5f1e_;
									// Layer, scale and rotation come from the template. The layer
									// is still replaced by the current one when _f2e4b_ is false.
									newComponent.GraphProps.layer = tableDefinition.DrawingLayer;
									newComponent.GraphProps._f247_ = tableDefinition.ScaleX;
									newComponent.GraphProps._f248_ = tableDefinition.ScaleY;
									newComponent.GraphProps.rotation = tableDefinition.Rotation;
									if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
									_fdac_.Components.Add(newComponent);
									undoIndex = _fdac_._f3009_("~ActionInsertFlexList", true, false, -1, false, false);
									OpenCompPropsDlg(newComponent);
									_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
									nextMode = EditMode._e38_;
									if (_fdc0_ == false)
										nextMode = EditMode.NormalMode;
									_fdac_._f2f4a_();
								}
								else
									_f10e3_();
							}
							catch
							{
								_f10e3_();
							}
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e20_ // v6 table
					else if (_fdbf_ == EditMode._e20_)
					{
						if (SC._f3369_(SC._f3363_.FluidDrawV6) &&
						    _fdc7_ == _fdc1_._e42_)
						{
							_fdc7_ = _fdc1_._e41_;
							Table2D table = _fdc9_;
							// A prepared table (_fdc9_) is inserted directly. Otherwise the dialog
							// builds one, and cancelling clears the prepared table and inserts
							// nothing.
							if (table == null)
							{
								InsertTableDialog tableDialog = new InsertTableDialog(new System.Drawing.Point(int.MinValue, int.MinValue), 6, 4);
								if (tableDialog.ShowDialog(this) == DialogResult.OK)
									table = tableDialog.CreateTable();
								else
								{
									table = null;
									_fdc9_ = null;
								}
							}
							if (table != null)
							{
								_fdac_._f2fb2_();
								FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
								newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
								newComponent.GraphProps.extent = new SizeD(20, 20);
								newComponent.GraphProps.text_box.TextLines = new string[] { "<...>" };
								newComponent.GraphProps.text_box._f3692_ = true;
								newComponent.GraphProps.text_box.TableLink = new FTCircuit.TableLinkInfo();
								newComponent.GraphProps.text_box.TableLink.table = table;
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								_fdac_.Components.Add(newComponent);
								_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
								nextMode = EditMode._e20_;
								if (_fdc0_ == false)
									nextMode = EditMode.NormalMode;
								undoIndex = _fdac_._f3009_("~ActionInsertStaticTable", true, false, -1, false, false);
								_fdac_._f2f4a_();
								OpenCompPropsDlg(newComponent);
							}
							else
								_f10e3_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e3d_ // v2 table
					else if (_fdbf_ == EditMode._e3d_)
					{
						if (SC._f3369_(SC._f3363_.FluidDrawV6) &&
						    _fdc7_ == _fdc1_._e42_)
						{
							_fdc7_ = _fdc1_._e41_;
							// Without a prepared definition (_fdca_) nothing is inserted. This
							// mode always returns to NormalMode.
							if (_fdca_ != null)
							{
								_fdac_._f2fb2_();
								FTComponent newComponent = new FTComponent(FTObject.ObjectType.Table, _fdac_.FindComponent(_fdd4_), true);
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								newComponent.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox();
								newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
								newComponent.GraphProps.extent = new SizeD(20, 20);
								newComponent.GraphProps.text_box.TextLines = new string[] { "<...>" };
								newComponent.GraphProps.text_box.IsFlexList = true;
								newComponent.GraphProps.text_box.FlexList = new FTCircuit.FlexListSettings();
								newComponent.GraphProps.text_box.FlexList.definition = _fdca_;
								if (newComponent.GraphProps.text_box.FlexList.definition.CurrentFileOnly)
									newComponent.GraphProps.text_box.FlexList.scope._f2e6c_ = FTCircuit.ListScope._f2e6b_._ec3_;

								var tableDefinition = newComponent.GraphProps.text_box.FlexList.definition._f5f1e_;
								newComponent.GraphProps.layer = tableDefinition.DrawingLayer;
								newComponent.GraphProps._f247_ = tableDefinition.ScaleX;
								newComponent.GraphProps._f248_ = tableDefinition.ScaleY;
								newComponent.GraphProps.rotation = tableDefinition.Rotation;
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								_fdac_.Components.Add(newComponent);
								undoIndex = _fdac_._f3009_("~ActionInsertFlexList", true, false, -1, false, false);
								_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
								nextMode = EditMode.NormalMode;
								_fdac_._f2f4a_();
							}
							else
								_f10e3_();
						}
					}
				#endregion
				#region _fdbf_ == EditMode.DrawImage
					else if (_fdbf_ == EditMode.DrawImage)	// Insert Image
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							GalriVia.UIFileDialog imageDialog = new GalriVia.UIFileDialog(new GalriVia.XMLInOut.GetBitmapFromFileDelegate(new GalriVia.XMLInOut(ParentWnd._f132f_)._f3c82_), false, GalriVia.SharedResources.TransProg("~TitleSelectFile"));
							imageDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
							imageDialog._f3c7d_.AddExtension = true;
							imageDialog._f3c7d_.Filter = GalriVia.SharedResources.TransProg("~FileTypeImageFiles") + "|*.jpg;*.jpeg;*.jpe;*.bmp;*.gif;*.tif;*.tiff;*.png|" +
							                            GalriVia.SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
							DialogResult dialogResult = imageDialog.ShowDialog(this);
							// The file name is read before Dispose so it is still available
							// afterwards.
							string imageFile = imageDialog._f3c7d_.FileName;
							imageDialog.Dispose();
							if (dialogResult == DialogResult.OK && System.IO.File.Exists(imageFile))
							{
								_fdac_._f2fb2_();
								_fdc7_ = _fdc1_._e41_;
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive shape = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
								FTComponent newComponent = new FTComponent(FTObject.ObjectType.Bitmap, _fdac_.FindComponent(_fdd4_), true);
								newComponent.GraphProps.zLocation = FTComponent.ComponentGraphics.ZLocation.Foreground;
								newComponent._f127b_ = false;
								newComponent.GraphProps._f3646_("default");
								Size imageSize;
								using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(imageFile))	// avoid locking the original file
								{
									imageSize = image.Size;
								}
								// An image reporting a zero size falls back to a 20x20 extent.
								// Otherwise the pixel size is used as model units.
								if (imageSize.Width > 0 && imageSize.Height > 0)
									newComponent.GraphProps.extent = new SizeD((SizeF)imageSize);
								else
									newComponent.GraphProps.extent = new SizeD(20, 20);
								// The image is centred on the layer origin. It is linked rather
								// than embedded when the EmbedImages option is off.
								shape.AddImageLink(imageFile, new PointD(-newComponent.GraphProps.extent.Width / 2, -newComponent.GraphProps.extent.Height / 2), newComponent.GraphProps.extent, !GalriVia.Options.FTOptions.EmbedImages.Value, imageFile);
								newComponent.GraphProps._f37e5_(new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] { shape }, 0);
								newComponent.GraphProps.origin = new PointD(_fdc3_.X, _fdc3_.Y);
								if (_fdac_.DrawingLayers._f2e4b_ == false) newComponent.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								MarkDesignationUserDefined(newComponent);
								_fdac_.Components.Add(newComponent);
								_fdac_._ff61_();
								newComponent.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								_fdc3_ = draw_point3 = draw_point2 = new PointD(0, 0);
								nextMode = EditMode.DrawImage;
								if (_fdc0_ == false)
									nextMode = EditMode.NormalMode;
								undoIndex = _fdac_._f3009_("~ActionInsertImage", true, false, -1, false, false);
							}
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e2d_ || EditMode._e2e_ || EditMode._e2f_ || EditMode._e31_
					else if (_fdbf_ == EditMode._e2d_ || _fdbf_ == EditMode._e2e_ || _fdbf_ == EditMode._e2f_ || _fdbf_ == EditMode._e31_)	// Draw dimension elements: arrows and optionally dimension text
					{
						// Linear dimensions take two releases. The first fixes the second end
						// point, and the second fixes the offset point (draw_point3) and
						// draw_point4.
						if (_fdc7_ == _fdc1_._e42_)
						{
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e43_;
							return;
						}
						if (_fdc7_ == _fdc1_._e43_ || _fdc7_ == _fdc1_._e44_ || _fdc7_ == _fdc1_._e45_)
						{
							_fdac_._f2fb2_();
							if (draw_point3.X == 0 && draw_point3.Y == 0)
								draw_point3 = new PointD(mx / (double)zoom, my / (double)zoom);
							if (draw_point4.X == 0 && draw_point4.Y == 0)
								draw_point4 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							double rotation = 0;
							// Rotated dimensions are built horizontally. _e2e_ uses a fixed 90
							// degrees, and _e2f_ uses the angle from start to end, measured
							// counterclockwise on screen. Both points are rotated by -rotation
							// around the start, and _f3912_ turns the finished object back at
							// 1508.
							if (_fdbf_ == EditMode._e2e_ || _fdbf_ == EditMode._e2f_)
							{
								if (_fdbf_ == EditMode._e2e_)
									rotation = 90;
								else
									rotation = 360 - System.Math.Atan2(draw_point2.Y - _fdc3_.Y, draw_point2.X - _fdc3_.X) / System.Math.PI * 180;
								double rotatedX = FTObject._f3595_(1, -rotation, draw_point2.X - _fdc3_.X, draw_point2.Y - _fdc3_.Y) + _fdc3_.X;
								double rotatedY = FTObject._f3595_(0, -rotation, draw_point2.X - _fdc3_.X, draw_point2.Y - _fdc3_.Y) + _fdc3_.Y;
								draw_point2 = new PointD(rotatedX, rotatedY);
								rotatedX = FTObject._f3595_(1, -rotation, draw_point3.X - _fdc3_.X, draw_point3.Y - _fdc3_.Y) + _fdc3_.X;
								rotatedY = FTObject._f3595_(0, -rotation, draw_point3.X - _fdc3_.X, draw_point3.Y - _fdc3_.Y) + _fdc3_.Y;
								draw_point3 = new PointD(rotatedX, rotatedY);
							}
							if(!FTCompare._f3bf1_(_fdc3_.X, draw_point2.X))
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = { new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive(),
									  new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive(),
									  new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive() };
								double dist = System.Math.Abs(_fdc3_.X - draw_point2.X);
								double lineHeight = 3 * 2;	// line draw height
								// Each extension line runs from its end point towards the
								// dimension line and stops 6 units (lineHeight) beyond it. A zero
								// sign, meaning the offset point is level with the end, is treated
								// as -1 and moves the start by 6.
								double sign1 = System.Math.Sign(_fdc3_.Y - draw_point3.Y);
								double start1Y = _fdc3_.Y;
								if (FTCompare._f4083_(sign1))
								{
									sign1 = -1;
									start1Y += sign1 * lineHeight;
								}
								double end1Y = draw_point3.Y - sign1 * lineHeight;
								double sign2 = System.Math.Sign(draw_point2.Y - draw_point3.Y);
								double start2Y = draw_point2.Y;
								if (FTCompare._f4083_(sign2))
								{
									sign2 = -1;
									start2Y += sign2 * lineHeight;
								}
								double end2Y = draw_point3.Y - sign2 * lineHeight;
								double minY = System.Math.Min(_fdc3_.Y, draw_point2.Y);
								minY = System.Math.Min(minY, end1Y);
								minY = System.Math.Min(minY, end2Y);
								double maxY = System.Math.Max(_fdc3_.Y, draw_point2.Y);
								maxY = System.Math.Max(maxY, end1Y);
								maxY = System.Math.Max(maxY, end2Y);
								double height = maxY - minY;
								// The centre lies midway between the two end points in X and
								// midway between the extreme Y values, including the extension
								// ends. All points are shifted so the shapes are built around the
								// origin.
								PointD center = new PointD((_fdc3_.X + draw_point2.X) / 2, (maxY + minY) / 2);
								_fdc3_.Offset(-center.X, -center.Y);		// to make the rotation
								draw_point2.Offset(-center.X, -center.Y);
								draw_point3.Offset(-center.X, -center.Y);
								draw_point4.Offset(-center.X, -center.Y);
								end1Y -= center.Y;
								end2Y -= center.Y;
								start1Y -= center.Y;
								start2Y -= center.Y;
								if (_fdbf_ == EditMode._e31_)
								{
									// _e31_ draws an arrowed leader from start to end, a
									// horizontal shelf out to the offset point's X, and a
									// transparent frame spanning the first two points. The other
									// modes draw two extension lines and a double-arrowed
									// dimension line.
									shapes[0].AddLine(_fdc3_.X, _fdc3_.Y, draw_point2.X, draw_point2.Y,
									                   ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_ARROW2, LineEndCap.CAP_NONE);
									shapes[1].AddLine(draw_point2.X, draw_point2.Y, draw_point3.X, draw_point2.Y,
									                   ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
									shapes[2]._f36e0_(new PointD(_fdc3_.X, _fdc3_.Y), new PointD(draw_point2.X, draw_point2.Y),
									                   ParentWnd._f1aa9_._f22ec_, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, ParentWnd._f1aa9_._f22ed_);
								}
								else
								{
									// The extension lines start 3 units past their end points,
									// away from the dimension line.
									shapes[0].AddLine((double)_fdc3_.X,  start1Y - 3 * sign1,  (double)_fdc3_.X,  end1Y,
									                   ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_,
									                   ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
									shapes[1].AddLine((double)draw_point2.X,  start2Y - 3 * sign2,  (double)draw_point2.X, end2Y,
									                   ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_,
									                   ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
									shapes[2].AddLine((double)_fdc3_.X,  (double)draw_point3.Y,  (double)draw_point2.X, (double)draw_point3.Y,
									                       ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_,
									                       ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_ARROW2, LineEndCap.CAP_ARROW2);
								}
								FTComponent dimension = new FTComponent(FTObject.ObjectType._e16c_, _fdac_.FindComponent(_fdd4_), true);
								dimension._f127b_ = false;
								dimension.GraphProps._f3646_("default");
								dimension.GraphProps._f37e5_(shapes, 0);
								dimension.GraphProps.origin = new PointD(center.X - dist/2, center.Y - height/2);
								dimension.GraphProps.extent = new SizeD(dist, height);
								RectangleD realExtent = dimension.GraphProps.GetRealExtent();
								// The stored extent is replaced by the real shape bounds. Layers
								// are shifted by half the size difference so the drawing keeps its
								// position.
								double cdx = dimension.GraphProps.extent.Width - realExtent.Width;
								double cdy = dimension.GraphProps.extent.Height - realExtent.Height;
								double lrx = -realExtent.X + dimension.GraphProps.origin.X + cdx/2;
								double lry = -realExtent.Y + dimension.GraphProps.origin.Y + cdy/2;
								dimension.GraphProps.OffsetPrimitives(lrx, lry, false);
								dimension.GraphProps.MoveOrigin(-lrx + cdx/2, -lry + cdy/2);
								dimension.GraphProps.extent = realExtent.Extent;
								// A positive dimension layer setting (_f2319_) takes precedence
								// over the current-layer rule.
								if (ParentWnd._f1aa9_._f2319_ > 0)
									dimension.GraphProps.layer = ParentWnd._f1aa9_._f2319_;
								else if (_fdac_.DrawingLayers._f2e4b_ == false)
									dimension.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								_fdac_.Components.Add(dimension);
								_fdac_._ff61_();
								dimension.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								dimension.UserAttributes = new List<FTComponent.ComponentAttribute>();
								dimension.SetAttribute("~DimensionUnit", FTConvert.GetUnitLengthStr(ParentWnd._f1aa9_._f2314_), "");
								if (ParentWnd._f1aa9_._f2315_)
									dimension.SetAttribute("~ShowUnit", "True", "");
								dimension.SetAttribute("~DimensionScale", ParentWnd._f1aa9_._f2317_.ToString(), "");
								dimension.SetAttribute("~DimensionDecimals", ParentWnd._f1aa9_._f2316_.ToString(), "");
								FTComponent.ComponentAttribute valueString = new FTComponent.ComponentAttribute("~DimensionValueString", "", "");
								dimension.UserAttributes.Add(valueString);
								// A fixed value is stored only when _f2318_ is off. Otherwise the
								// value is left to be computed from the geometry.
								if (!ParentWnd._f1aa9_._f2318_)
								{
									dimension.SetAttribute("~DimensionValue", dimension.GetDimensionValue(true, ParentWnd._f1aa9_._f2314_).ToString(), "");
								}
								if (_fdbf_ == EditMode._e2e_ || _fdbf_ == EditMode._e2f_)
									dimension._f3912_(rotation, _fdc3_.X + center.X, _fdc3_.Y + center.Y, false);
								FTComponent dimensionText = dimension.GetDimensionValueTextComponent();
								if (dimensionText != null)
								{
									_fdac_.Components.Add(dimensionText);
									if (_fdbf_ == EditMode._e31_)
									{
										// For _e31_ the text is centred horizontally on the shelf
										// between the end point and the offset point.
										dimensionText.GraphProps.origin.X = (draw_point2.X + draw_point3.X) / 2 + center.X - (dimensionText.GraphProps.extent.Width / 2);
									}
									dimensionText.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								}
								FTCircuit.UpdateTextLinks(_fdac_, ParentWnd._f1456_(_fdac_), ParentWnd._f132f_);
								undoIndex = _fdac_._f3009_("~ActionDimension", true, false, -1, false, false);
								_fdac_.SetChangedFlag();
							}
							_fdc3_ = draw_point4 = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = _fdbf_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e30_
					else if (_fdbf_ == EditMode._e30_)	// Draw arc dimensioning element
					{
						if (_fdc7_ == _fdc1_._e42_)
						{
							if (draw_point2.X == 0 && draw_point2.Y == 0)
								draw_point2 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e43_;
							return;
						}
						if (_fdc7_ == _fdc1_._e43_ || _fdc7_ == _fdc1_._e44_ || _fdc7_ == _fdc1_._e45_)
						{
							_fdac_._f2fb2_();
							if (draw_point3.X == 0 && draw_point3.Y == 0)
								draw_point3 = new PointD(mx / (double)zoom, my / (double)zoom);
							if (draw_point4.X == 0 && draw_point4.Y == 0)
								draw_point4 = new PointD(mx / (double)zoom, my / (double)zoom);
							_fdc7_ = _fdc1_._e41_;
							double arcRotation = 0;
							if (!FTCompare._f3bf1_(_fdc3_, draw_point2) || !FTCompare._f3bf1_(_fdc3_, draw_point3))
							{
								FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive[] shapes = {new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive(),
									  new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive(),
									  new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive() };
								double dist = System.Math.Abs(_fdc3_.X - draw_point2.X);
								double lineHeight = 3 * 2;	// line draw height
								double sign1 = System.Math.Sign(_fdc3_.Y - draw_point3.Y);
								if (FTCompare._f4083_(sign1))
									sign1 = -1;
								double end1Y = draw_point3.Y - sign1 * lineHeight;
								double sign2 = System.Math.Sign(draw_point2.Y - draw_point3.Y);
								if (FTCompare._f4083_(sign2))
									sign2 = -1;
								double end2Y = draw_point3.Y - sign2 * lineHeight;
								double minY = System.Math.Min(_fdc3_.Y, draw_point2.Y);
								minY = System.Math.Min(minY, end1Y);
								minY = System.Math.Min(minY, end2Y);
								double height = System.Math.Max(System.Math.Max(System.Math.Max(_fdc3_.Y, draw_point2.Y), end1Y), end2Y) - minY;
								PointD center = _fdc3_;
								_fdc3_.Offset(-center.X, -center.Y);		// to make the rotation
								draw_point2.Offset(-center.X, -center.Y);
								draw_point3.Offset(-center.X, -center.Y);
								draw_point4.Offset(-center.X, -center.Y);
								double radius = 0;
								// The arc parts are built only when the sweep _febf_ is nonzero.
								// With a zero sweep the three shapes stay empty.
								if (!FTCompare._f4083_(_febf_))	// extension arc?
								{
									PointD arcCenter = _fdc3_;
									PointD point1 = draw_point2;
									PointD point2 = draw_point3;
									PointD point3 = draw_point4;
									radius = FTCompare.Distance(arcCenter, point3);
									// Angles are taken counterclockwise on screen (360 minus the
									// Atan2 result, because Y points down) and normalised into
									// 0..360. The points on the circle use cos for X and minus sin
									// for Y for the same reason.
									double angle1 = 360 - System.Math.Atan2(point1.Y - arcCenter.Y, point1.X - arcCenter.X) / System.Math.PI * 180;
									for ( ; angle1 < 0; angle1 += 360) ;
									for (; angle1 > 360; angle1 -= 360) ;
									double angle2 = 360 - System.Math.Atan2(point2.Y - arcCenter.Y, point2.X - arcCenter.X) / System.Math.PI * 180;
									for (; angle2 < 0; angle2 += 360) ;
									for (; angle2 > 360; angle2 -= 360) ;
									double arcX1 = arcCenter.X + System.Math.Cos(angle1 * System.Math.PI / 180) * radius;
									double arcY1 = arcCenter.Y - System.Math.Sin(angle1 * System.Math.PI / 180) * radius;
									double arcX2 = arcCenter.X + System.Math.Cos(angle2 * System.Math.PI / 180) * radius;
									double arcY2 = arcCenter.Y - System.Math.Sin(angle2 * System.Math.PI / 180) * radius;
									// arcRotation is the direction of the chord between the two
									// arc points. Both reference points are rotated by
									// -arcRotation so the arc is built unrotated, and _f3912_ at
									// 1667 turns it back.
									arcRotation = 360 - System.Math.Atan2(arcY1 - arcY2, arcX1 - arcX2) / System.Math.PI * 180;
									for (; arcRotation < 0; arcRotation += 360) ;
									for (; arcRotation > 360; arcRotation -= 360) ;
									double nx1 = FTObject._f3595_(1, -arcRotation, point1.X - arcCenter.X, point1.Y - arcCenter.Y) + arcCenter.X;
									double ny1 = FTObject._f3595_(0, -arcRotation, point1.X - arcCenter.X, point1.Y - arcCenter.Y) + arcCenter.Y;
									point1 = new PointD(nx1, ny1);
									double nx2 = FTObject._f3595_(1, -arcRotation, point2.X - arcCenter.X, point2.Y - arcCenter.Y) + arcCenter.X;
									double ny2 = FTObject._f3595_(0, -arcRotation, point2.X - arcCenter.X, point2.Y - arcCenter.Y) + arcCenter.Y;
									point2 = new PointD(nx2, ny2);
									angle1 = 360 - System.Math.Atan2(point1.Y - arcCenter.Y, point1.X - arcCenter.X) / System.Math.PI * 180;
									for (; angle1 < 0; angle1 += 360) ;
									for (; angle1 > 360; angle1 -= 360) ;
									angle2 = 360 - System.Math.Atan2(point2.Y - arcCenter.Y, point2.X - arcCenter.X) / System.Math.PI * 180;
									for (; angle2 < 0; angle2 += 360) ;
									for (; angle2 > 360; angle2 -= 360) ;
									arcX1 = arcCenter.X + System.Math.Cos(angle1 * System.Math.PI / 180) * radius;
									arcY1 = arcCenter.Y - System.Math.Sin(angle1 * System.Math.PI / 180) * radius;
									arcX2 = arcCenter.X + System.Math.Cos(angle2 * System.Math.PI / 180) * radius;
									arcY2 = arcCenter.Y - System.Math.Sin(angle2 * System.Math.PI / 180) * radius;
									shapes[0].AddLine(point1.X, point1.Y, arcX1, arcY1,
									                   ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_,
									                   ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
									shapes[1].AddLine(point2.X, point2.Y, arcX2, arcY2,
									                   ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_,
									                   ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_NONE, LineEndCap.CAP_NONE);
									double startAngle = 360 - _febe_;
									double endAngle = startAngle - _febf_;
									// For a positive sweep, start and end are swapped so _f36e3_
									// always receives them in the same order.
									if (_febf_ > 0)
									{
										double swap = endAngle;
										endAngle = startAngle;
										startAngle = swap;
									}
									startAngle -= arcRotation;
									for (; startAngle < 0; startAngle += 360) ;
									for (; startAngle > 360; startAngle -= 360) ;
									endAngle -= arcRotation;
									for (; endAngle < 0; endAngle += 360) ;
									for (; endAngle > 360; endAngle -= 360) ;
									shapes[2]._f36e3_(arcCenter, radius, startAngle, endAngle,
									                   ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ee_,
									                   Color.Transparent, ParentWnd._f1aa9_._f22ed_, LineEndCap.CAP_ARROW2, LineEndCap.CAP_ARROW2, true);
								}
								FTComponent dimension = new FTComponent(FTObject.ObjectType._e16c_, _fdac_.FindComponent(_fdd4_), true);
								dimension._f127b_ = false;
								dimension.GraphProps._f3646_("default");
								dimension.GraphProps._f37e5_(shapes, 0);
								dimension.GraphProps.origin = new PointD(center.X - dist/2, center.Y - height/2);
								dimension.GraphProps.extent = new SizeD(dist, height);
								RectangleD realExtent = dimension.GraphProps.GetRealExtent();
								double cdx = dimension.GraphProps.extent.Width - realExtent.Width;
								double cdy = dimension.GraphProps.extent.Height - realExtent.Height;
								double lrx = -realExtent.X + dimension.GraphProps.origin.X + cdx/2;
								double lry = -realExtent.Y + dimension.GraphProps.origin.Y + cdy/2;
								dimension.GraphProps.OffsetPrimitives(lrx, lry, false);
								dimension.GraphProps.MoveOrigin(-lrx + cdx/2, -lry + cdy/2);
								dimension.GraphProps.extent = realExtent.Extent;
								if (ParentWnd._f1aa9_._f2319_ > 0)
									dimension.GraphProps.layer = ParentWnd._f1aa9_._f2319_;
								else if (_fdac_.DrawingLayers._f2e4b_ == false)
									dimension.GraphProps.layer = _fdac_.DrawingLayers.currentLayer;
								_fdac_.Components.Add(dimension);
								_fdac_._ff61_();
								dimension.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								dimension.UserAttributes = new List<FTComponent.ComponentAttribute>();
								// Arc dimensions always use the angle unit _ef0_, not the length
								// unit setting used at 1496.
								dimension.SetAttribute("~DimensionUnit", FTConvert.GetUnitAngleStr(GalriVia.FTUnitAngle._ef0_), "");
								if (ParentWnd._f1aa9_._f2315_)
									dimension.SetAttribute("~ShowUnit", "True", "");
								dimension.SetAttribute("~DimensionScale", ParentWnd._f1aa9_._f2317_.ToString(), "");
								dimension.SetAttribute("~DimensionDecimals", ParentWnd._f1aa9_._f2316_.ToString(), "");
								FTComponent.ComponentAttribute valueString = new FTComponent.ComponentAttribute("~DimensionValueString", "", "");
								dimension.UserAttributes.Add(valueString);
								if (!ParentWnd._f1aa9_._f2318_)
								{
									dimension.SetAttribute("~DimensionValue", dimension.GetDimensionValue(true, ParentWnd._f1aa9_._f2314_).ToString(), "");
								}
								dimension._f3912_(arcRotation, _fdc3_.X + center.X, _fdc3_.Y + center.Y, false);
								FTComponent dimensionText = dimension.GetDimensionValueTextComponent();
								if (dimensionText != null)
								{
									_fdac_.Components.Add(dimensionText);
									dimensionText.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
								}
								FTCircuit.UpdateTextLinks(_fdac_, ParentWnd._f1456_(_fdac_), ParentWnd._f132f_);
								undoIndex = _fdac_._f3009_("~ActionDimension", true, false, -1, false, false);
								_fdac_.SetChangedFlag();
							}
							_fdc3_ = draw_point4 = draw_point3 = draw_point2 = new PointD(0, 0);
							nextMode = _fdbf_;
							if (_fdc0_ == false)
								nextMode = EditMode.NormalMode;
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e12_
					// select
					else if (_fdbf_ == EditMode._e12_ ||
					    (_fdbf_ == EditMode._e14_ && _fe0e_ == null))
					{
						FTComponent linkComponent = FindSpecialComponent(mx / (double)zoom, my / (double)zoom, zoom);
	#region text/attribute edit 
						if (linkComponent != null && linkComponent.ClassType == GalriVia.FTObject.ObjectType._e16e_ &&
						    linkComponent.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Normal)
						{
							long linkedId = -1;
							bool linkFound = false;
							FTCircuit.StateDiagramData linkInfo = linkComponent.GraphProps._e16e_;
							// When several selected components match the link, the last one found
							// supplies the linked ID.
							foreach (FTComponent selected in _fdac_.GetSelectedComponents())
							{
								// A link object without link data gets a new empty record before
								// the match test.
								if (linkInfo == null)
									linkInfo = linkComponent.GraphProps._e16e_ = new FTCircuit.StateDiagramData();
								if (selected != null && selected._f34d1_ != null && selected._f34d1_.Parameter != null && linkInfo.GetOrAddComponent(selected, true) != null)
								{
									linkFound = true;
									linkedId = selected.ID;
								}
							}
							_fdac_.AlignAllCompsToGrid();
							if (linkFound)
							{
								undoIndex = _fdac_._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
								linkComponent.GraphProps._e16e_.keyID = linkedId;
								ParentWnd.OpenCompPropsDlg(_fdac_, linkComponent, this);
							}
							else
								_fdac_._f3013_();
						}
						FTComponent groupComponent = FindLogoBox(mx / (double)zoom, my / (double)zoom, zoom);
						if (groupComponent == null)
							groupComponent = FindGrafcetPlc(mx / (double)zoom, my / (double)zoom, zoom);
						if (groupComponent != null &&
						    groupComponent.GraphProps.state == GalriVia.FTComponent.ComponentGraphics.DrawState.Normal)
						{
							bool assignAllowed = true;
							bool hasSourcePotential = groupComponent.is_logo_box;
							bool hasTargetPotential = groupComponent.is_grafcet_plc;
							foreach (FTComponent selected in _fdac_.GetSelectedComponents())
							{
								// The selection can join the group only when no selected component
								// that has AnyConnections lacks the flag the group requires: HasGrafcetConnectors for
								// is_logo_box and HasConnectorsRecursive for is_grafcet_plc.
								if (hasSourcePotential && selected.AnyConnections == true && selected.HasGrafcetConnectors == false)
								{
									assignAllowed = false;
									break;
								}
								if (hasTargetPotential && selected.AnyConnections == true && selected.HasConnectorsRecursive == false)
								{
									assignAllowed = false;
									break;
								}
							}
							bool membersAdded = false;
							//----
							_fdac_.AlignAllCompsToGrid();
							if (assignAllowed)
							{
								foreach (FTComponent member in _fdac_.GetSelectedComponents())
								{
									member._f397e_ = groupComponent;
									if (groupComponent._f397b_ == null)
										groupComponent._f397b_ = new List<FTComponent>();
									// Members already listed in the group are not added again. The
									// dialog opens only if at least one new member was added.
									if (groupComponent._f397b_.Contains(member) == false)
									{
										groupComponent._f397b_.Add(member);
										membersAdded = true;
									}
								}
								if (membersAdded)
								{
									foreach (FTComponent member in _fdac_.GetSelectedComponents())
									{
										FTConnector[] memberConnectors = member.GetAllConnectors();
										for (int index = 0; index < memberConnectors.Length; index++)
										{
											FTConnector connector = memberConnectors[index];
											// Connections from a member to a component outside its
											// new group are cut on both sides. The connector that
											// holds the line is the one that gets cleared.
											if (connector.connection != null && connector.connection.component._f397e_ != member._f397e_)
											{
												FTConnector lineOwner = connector;
												if (lineOwner.connection != null && lineOwner.line == null)
													lineOwner = lineOwner.connection;
												if (lineOwner.line != null)
												{
													if (lineOwner.connection != null)
														lineOwner.connection.connection = null;
													lineOwner.connection = null;
													lineOwner.line = null;
												}
											}
										}
									}
									undoIndex = _fdac_._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
									ParentWnd.OpenCompPropsDlg(_fdac_, groupComponent, this);
								}
							}
							else
								_fdac_._f3013_();
						}
	#endregion
	#region move
						// An object has moved when its saved position _f3603_ differs from origin.
						// The first difference records one move step for all objects.
						bool notMoved = true;
						foreach (FTComponent component in _fdac_.Components)
						{
							if (!(FTCompare._f3bf1_(component.GraphProps._f3603_, component.GraphProps.origin)))
							{
								undoIndex = _fdac_._f3009_("~ActionMoveObjects", true, false, -1, false, false);
								notMoved = false;
								break;
							}
						}
	#endregion
	#region table header edit - editing may add lines, columns or additional pages
						if (notMoved && _fdbf_ == EditMode._e12_ &&
							e.Button == MouseButtons.Left &&
							_fe17_ != null && _fe17_.ClassType == GalriVia.FTObject.ObjectType.Table)
						{
							// The table buttons are placed 5 scaled pixels right of the pointer
							// and vertically centred on it. This happens only for a left click
							// that moved nothing.
							EditTablePopupButton.Location = new System.Drawing.Point(
									(int)(e.Location.X + 5d * SC.dpi_scale),
									(int)(e.Location.Y - EditTablePopupButton.Height / 2 - 0d * SC.dpi_scale));
							TablePropsButton.Location = new System.Drawing.Point(EditTablePopupButton.Location.X + EditTablePopupButton.Width, EditTablePopupButton.Location.Y);
							_f10c5_();
						}
	#endregion
						// A single selected component runs its _e19f_ event handlers, but only
						// when nothing moved and Control is not held.
						if (notMoved && (Control.ModifierKeys & Keys.Control) != Keys.Control)
						{
							ArrayList selection = _fdac_._f3311_();
							if (selection.Count == 1)
								foreach (FTComponent.EventHandlerItem handler in ((FTComponent)selection[0]).event_handlers)
									if (handler._f396b_ == FTComponent.EventHandlerItem._f3969_._e19f_)
										HighlightEventObject(handler);
						}
	#region line moving - if the line still has the line-end symbol, activate it by moving it
						// A line that still carries its line-end symbol is reselected with the
						// stored segment _fe15_, and only when it passes the current selection
						// filter. The stored line and segment are always cleared afterwards.
						if (notMoved && auto_move_sel_line != null && _fe15_ > 0 &&
						    FTCircuit.PassesSelectionFilter(auto_move_sel_line, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer))
						{
							_ff61_();
							auto_move_sel_line._f353b_(FTLine.LineGraphics.State.Selected);
							auto_move_sel_line.GraphProps._f19bf_ = _fe15_;
						}
						auto_move_sel_line = null;
						_fe15_ = -1;
	#endregion
						// After a move, connection lines are re-routed when _f259e_ is on. An undo
						// step is recorded only if routing or AutoConnectComponents changed something.
						if (!notMoved && ParentWnd._f1aa9_._f259e_)
						{
							_fdac_._f2fb2_();
							List<FTCircuit.JoinedConnection> modifiedLines;
							bool xModified = _fdac_._f2e5a_(ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, out modifiedLines);
							if (xModified && modifiedLines != null)
							{
								foreach (FTCircuit.JoinedConnection modified in modifiedLines)
								{
									DesignateConnectedLines(modified.con1, modified.line);
									DesignateConnectedLines(modified.con2, modified.line);
								}
							}
							if (AutoConnectComponents())
								xModified = true;
							if (xModified)
								undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
							else
								_fdac_._f3012_();
						}
	#region show text on how to move a connection when moving symbol
						// The hint on moving connector text appears once _fdb2_ exceeds 2. Clicks
						// on non-text objects reset that counter at 2605.
						if (!notMoved &&
						    (ParentWnd._f1aa9_._f2580_ || ParentWnd._f1aa9_._f257f_) &&
						    _fdb2_ > 2)
						{
							_fdb2_ = 0;
							string message = SC.TransProg("~MessageHowToMoveConnectorText").Replace("|", Environment.NewLine);
							// When the protection option is on, the user is asked whether to
							// switch it off. The default answer is No.
							if (ParentWnd._f1aa9_._f257f_)	// Pointer Protection
							{
								message = SC.TransProg("~QuestionResetTextProtection").Replace("|", Environment.NewLine);
								if (MessageBox.Show(message, "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
								{
									ParentWnd._f1aa9_._f257f_ = false;
									ParentWnd._f1aeb_();
								}
							}
							else
								MessageBox.Show(message, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
	#endregion
					}
				#endregion	
				#region _fdbf_ == EditMode._e13_		// paste
					else if (_fdbf_ == EditMode._e13_)		// paste
					{
						FTProject project = ParentWnd._f1456_(_fdac_);
						FTCircuit lineCircuit = null;
						FTProject changedProject = null;
                        _fdc7_ = _fdc1_.NormalMode;
						if (_fdb5_ != null)
						{
							_fdac_.SetChangedFlag();
							// When pasting from another drawing or from outside, components
							// flagged Marked are moved into the project's line circuit.
							// References to them are remapped through adp by designation.
							if (ParentWnd._f1a9e_ == null || ParentWnd._f1a9e_._fdac_ != _fdac_)
							{
								if (project != null)
								{
									FTCircuit.ComponentList<FTComponent> lineComponents = new FTCircuit.ComponentList<FTComponent>();
									Dictionary<FTComponent, int> indices = new Dictionary<FTComponent, int>();
									foreach (FTComponent pasted in _fdb5_)
									{
										// Positions are recorded before the line components are
										// removed, so adp can still relate each component to its
										// original index.
										indices[pasted] = _fdb5_.IndexOf(pasted);
										if (pasted.Marked)
										{
											lineComponents.Add(pasted);
											pasted.Marked = false;
										}
									}
									if (lineComponents.Count > 0)
									{
										foreach (FTComponent lineComponent in lineComponents)
											_fdb5_.Remove(lineComponent);
										lineCircuit = project._f43b6_(true);
										if (lineCircuit != null)
										{
											Dictionary<string, List<FTComponent>> byDesignation = new Dictionary<string, List<FTComponent>>();
											foreach (FTComponent lineComponent in lineComponents)
											{
												if (byDesignation.ContainsKey(lineComponent.designation))
													byDesignation[lineComponent.designation].Add(lineComponent);
												else
													byDesignation[lineComponent.designation] = new List<FTComponent>() { lineComponent };
											}
											lineCircuit._f2fc1_(lineComponents, true, ParentWnd._f1aa9_._f10a7_, ParentWnd._f1aa9_._f22f8_, true, true, project, true, false);
											lineCircuit.Components.AddRange(lineComponents);
											foreach (FTComponent pasted in _fdb5_)
											{
												FTComponent potentialComponent;
												if (pasted._f34d7_._f1d2b_ != null &&
												    adp(pasted, pasted._f34d7_._f1d2b_, byDesignation, indices, out potentialComponent))
												{
													pasted._f34d7_._f14d8_ = potentialComponent.ID;
												}
												FTComponent targetComponent;
												if (pasted._f1d2c_ != null &&
												    adp(pasted, pasted._f1d2c_, byDesignation, indices, out targetComponent))
												{
													pasted._f9de_ = targetComponent.ID;
												}
												if (pasted.IsLinkedText && pasted.GraphProps.text_box.LinkIds != null && pasted.GraphProps.text_box.LinkIds.Length > 0)		// linked text
												{
													// A linked text has the form
													// "...designation.member". The second-to-last part
													// is the source designation and is replaced by the
													// pasted designation. The last part is either the
													// designation constant or an attribute name.
													string[] linkParts = pasted.GraphProps.text_box.LinkNames[0].Split(new char[] { '.' });
													FTComponent sourceComponent;
													if (linkParts != null && linkParts.Length > 1 &&
													    adp(pasted, linkParts[linkParts.Length - 2], byDesignation, indices, out sourceComponent))
													{
														pasted.GraphProps.text_box.LinkNames[0] = pasted.GraphProps.text_box.LinkNames[0].Replace(linkParts[linkParts.Length - 2], sourceComponent.designation);
														pasted._f9de_ = sourceComponent.ID;
														if (linkParts[linkParts.Length - 1] == FTConst.ObjectID)	// designation
															pasted.GraphProps.text_box.LinkIds[0] = pasted.ID;
														else
														{
															FTComponent.ComponentAttribute attribute = sourceComponent._f34eb_(linkParts[linkParts.Length - 1]);
															if (attribute != null)		// attribute
																pasted.GraphProps.text_box.LinkIds[0] = attribute.ID;
														}
													}
												}
											}
										}
									}
								}
								_fdac_._f2fb2_();
								if (ParentWnd._f1a9e_ != null)
									ParentWnd._f1a9e_._fdac_._f3013_();
							}
							foreach (FTComponent pasted in _fdb5_)
							{
								pasted._f2e58_();
							}
							// A null _f1a9e_ means the source is outside this application. Then
							// quoting and text resizing default to on, unless _f1a9f_ makes the
							// options decide.
							bool fromOutside = ParentWnd._f1a9e_ == null;
							bool quoteFreeInput = fromOutside;
							bool resizeTexts = fromOutside;
							if (fromOutside && ParentWnd._f1a9f_)
							{
								quoteFreeInput = GalriVia.Options.FTOptions.AddQuotationMarkForFreeInput.Value;
								resizeTexts = !GalriVia.Options.FTOptions.KeepCustomLibraryTextSizes.Value;
							}
							if (project != null && _fdb5_ != null)
							{
								Dictionary<string, FTComponent> existingLines =
									new Dictionary<string, FTComponent>();
								if (ParentWnd._f1a9e_ != null)
								{
									FTCircuit sourceLines = ParentWnd._f1456_(ParentWnd._f1a9e_._fdac_)._f43b6_(false);
									if (sourceLines != null)
										foreach (FTComponent lineComponent in sourceLines.Components)
											existingLines[lineComponent.designation] = lineComponent;
								}
                            	// If _f20c9_ rejects the paste, the undo entry and the paste list
                            	// are dropped and the release ends.
                            	if (!ParentWnd._f20c9_(project, _fdb5_, existingLines, null, ref lineCircuit, false))
								{
									_fdac_._f3012_();
									_fdb5_ = null;
									_f10e3_();
									ParentWnd._f1aeb_();
									return;
								}
							}
							_fdac_._f2fc1_(_fdb5_, quoteFreeInput, ParentWnd._f1aa9_._f10a7_, ParentWnd._f1aa9_._f22f8_, true, true, ParentWnd._f1456_(_fdac_), resizeTexts, false);
							_fdac_.Components.AddRange(_fdb5_);
							_f1069_(_fdb5_, ref changedProject);
							if (project != null)
								project.DeterminePositionNumbers((List<FTComponent>)_fdb5_, new FlexListAdapterFactory().CreateProjectAdapter(project));
							// Attribute texts are refreshed unless a library paste should keep its
							// own attribute text.
							if (!fromOutside || !ParentWnd._f1a9f_ || !GalriVia.Options.FTOptions.KeepCustomLibraryAttributeText.Value)
								_fdac_._f2fd9_(_fdb5_, project, true, true, false, false, null, false);
							ParentWnd._f1a9e_ = null;
							undoIndex = _fdac_._f3009_("~ActionCopyObjects", true, false, -1, false, false);
							if (lineCircuit != null)
								lineCircuit._f3009_("~ActionDrawConnectionLine", true, false, _fdac_._f3005_, false, false);
							if (ParentWnd._f1aa9_._f259e_)
							{
								_fdac_._f2fb2_();
								List<FTCircuit.JoinedConnection> modifiedLines;
								bool xModified = _fdac_._f2e5a_(ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, out modifiedLines);
								if (xModified && modifiedLines != null)
								{
									foreach (FTCircuit.JoinedConnection modified in modifiedLines)
									{
										DesignateConnectedLines(modified.con1, modified.line);
										DesignateConnectedLines(modified.con2, modified.line);
									}
								}
								if (AutoConnectComponents())
									xModified = true;
								if (xModified)
									undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
								else
									_fdac_._f3012_();
							}
						}
						if (ParentWnd.libraryWindow._f136b_(_fdac_, ref changedProject) || changedProject != null)
						{
							if (changedProject != null)
								_fdac_.AttachProjectToLastUndo(changedProject, true);
							FTProject currentProject = ParentWnd._f1456_(_fdac_);
							if (currentProject != null)
							{
								currentProject._f2f49_ = true;
								ParentWnd._f1d74_(currentProject);
							}
						}

						_fdb5_ = null;
						// _fdb7_ is cleared near the start of the try block, so the insert prompt
						// runs unless something set it again.
						if (_fdb7_ == false)		// Ask for insert
							ParentWnd._f1b6d_();

						this.BringToFront();
					}
				#endregion
				#region _fdbf_ == EditMode._e17_
					else if (_fdbf_ == EditMode._e17_)
					{
						bool scaled = false;
						foreach (FTComponent component in _fdac_.Components)
						{
							// Selected groups are handled with _f39ae_ and RefreshLayerList before the
							// scale test.
							if (component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected && component.ClassType == FTObject.ObjectType._e166_)	// Group
							{
								component._f39ae_(FTComponent.ComponentGraphics.DrawState.Selected, FTCircuit.SelectionFilterTypes.All, false, 0, false);
								component.RefreshLayerList();
							}
							// An object counts as scaled when its scale or extent differs from the
							// saved values. Tables copy the new scale into their definition so a
							// rebuild keeps it.
							if (component.GraphProps._f3611_ != component.GraphProps._f247_ ||
							    component.GraphProps._f3612_ != component.GraphProps._f248_ ||
							    !FTCompare._f3bf1_(component.GraphProps.extent, component.GraphProps._f3604_))
							{
								if (component.ClassType == FTObject.ObjectType._e16c_)
									try
									{
										component.ResizeDimension();
									}
									catch { }
								if (component.ClassType == FTObject.ObjectType.Table)
									try
									{
										if (component.GraphProps.text_box.FlexList != null && component.GraphProps.text_box.FlexList.definition != null)
										{
											component.GraphProps.text_box.FlexList.definition._f5f1e_.ScaleX = component.GraphProps._f247_;
											component.GraphProps.text_box.FlexList.definition._f5f1e_.ScaleY = component.GraphProps._f248_;
										}
										else if (component.GraphProps.text_box.TableLink != null && component.GraphProps.text_box.TableLink.table != null)
										{
											component.GraphProps.text_box.TableLink.table._f5f1e_.ScaleX = component.GraphProps._f247_;
											component.GraphProps.text_box.TableLink.table._f5f1e_.ScaleY = component.GraphProps._f248_;
										}
									}
									catch { }
								scaled = true;
							}
						}
						if (scaled)
							undoIndex = _fdac_._f3009_("~ActionScaleObjects", true, false, -1, false, false);
					}
				#endregion
				#region _fdbf_ == EditMode._e27_
					else if (_fdbf_ == EditMode._e27_)
					{
						// These modes always record a step, even when nothing changed.
						undoIndex = _fdac_._f3009_("~ActionScaleObjects", true, false, -1, false, false);
					}
				#endregion
				#region _fdbf_ == EditMode._e28_
					else if (_fdbf_ == EditMode._e28_)
					{
						undoIndex = _fdac_._f3009_("~ActionEditPolyLine", true, false, -1, false, false);
					}
				#endregion
				#region _fdbf_ == EditMode._e29_
					else if (_fdbf_ == EditMode._e29_)
					{
						undoIndex = _fdac_._f3009_("~ActionEditPolyLine", true, false, -1, false, false);
					}
				#endregion
				#region _fdbf_ == EditMode._e18_
					else if (_fdbf_ == EditMode._e18_)
					{
						bool rotated = false;
						foreach (FTComponent component in _fdac_.Components)
						{
							if (component.GraphProps.state == FTComponent.ComponentGraphics.DrawState.Selected && component.ClassType == FTObject.ObjectType._e166_)	// Group
							{
								component._f39ae_(FTComponent.ComponentGraphics.DrawState.Selected, FTCircuit.SelectionFilterTypes.All, false, 0, false);
								component.RefreshLayerList();
							}
							// An object counts as rotated when rotation differs from the saved
							// value rotation_before_move. _f3913_ then completes the rotation for that object.
							if (component.GraphProps.rotation_before_move != component.GraphProps.rotation)
							{
								rotated = true;
								component._f3913_();
							}
						}
						if (rotated)
							undoIndex = _fdac_._f3009_("~ActionRotateObjects", true, false, -1, false, false);
					}
				#endregion
				#region (_fdbf_ == EditMode._e11_ && _fe10_ != null)  // move connection-line
					else if (_fdbf_ == EditMode._e11_ && _fe10_ != null && _fe10_.GraphProps.point != null && !_fe10_.IsRotational)	// Move connection-line
					{
						// Dropping a connection line on a free connector of the same kind splits
						// the line at the press point and connects the new junction to that
						// connector.
						FTConnector targetConnector = _ff5e_(mx / (double)zoom, my / (double)zoom, false, true, _fe10_.connector.ConnectionType);
						if (targetConnector != null)
						{
							if (targetConnector.is_unattached && !targetConnector._f39b6_(_fdac_.Components))
							{
								undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
								_fe10_._f3584_();
								FTComponent junction = _fe10_.InsertBranch(_fdac_,
								                         _fe11_, _fdba_.X, _fdba_.Y,
								                         ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
								_f10a6_(junction);
								DesignateConnectedLines(junction, _fe10_);
								_fe0d_ = junction.GetFirstMarkedConnector();
								_fe0d_.Connect(new SetStatusTextDelegate(ParentWnd._f1c9f_), _fdac_, targetConnector, false, null, 0, null, 0, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_,
								               ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_,
								               _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer,
								               ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), _fe10_);
								DesignateConnectedLines(_fe0d_, null);
							}
						}
						else
						{
							int otherSegment = 0;
							FTLine otherLine = _ff5a_(mx / (double)zoom, my / (double)zoom, out otherSegment, true, null, _fe10_.connector.ConnectionType);
							// Dropping on another line of the same kind joins the two lines
							// through two new junctions. Handle centres under 1 count as unset and
							// fall back to the press point and the release point.
							if (otherLine != null && otherLine != _fe10_)		// connect the both connection-lines
							{
								undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
								_fe10_._f3584_();
								double n1x = oldCenter1.X;
								double n1y = oldCenter1.Y;
								double n2x = oldCenter2.X;
								double n2y = oldCenter2.Y;
								if (n1x < 1 || n1y < 1)
								{
									n1x = _fdba_.X;
									n1y = _fdba_.Y;
								}
								if (n2x < 1 || n2y < 1)
								{
									n2x = mx / (double)zoom;
									n2y = my / (double)zoom;
								}
								FTComponent firstJunction = _fe10_.InsertBranch(_fdac_, _fe11_, n1x, n1y,
								                                      ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
								_f10a6_(firstJunction);
								DesignateConnectedLines(firstJunction, _fe10_);
								FTComponent secondJunction = otherLine.InsertBranch(_fdac_, otherSegment, n2x, n2y,
								                                       ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
								_f10a6_(secondJunction);
								DesignateConnectedLines(secondJunction, otherLine);
								_fe0d_ = firstJunction.GetFirstMarkedConnector();
								_fe0d_.Connect(new SetStatusTextDelegate(ParentWnd._f1c9f_), _fdac_, secondJunction.GetFirstMarkedConnector(), false, null, 0, null, 0, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_,
								               ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_,
								               _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer,
								               ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), _fe10_);
								DesignateConnectedLines(_fe0d_, null);
							}
							else if (_fe10_._f3554_())
							{
								undoIndex = _fdac_._f3009_("~ActionMoveConnectionLine", true, false, -1, false, false);
								if (_fe10_.NormaliseRoute())
									_fe10_ = _ff5a_(mx / (double)zoom, my / (double)zoom, out _fe11_, true, null, FTObject.SymbolType.NA);
							}
						}
					}
				#endregion
				#region _fdbf_ == EditMode._e10_ || (_fdbf_ == EditMode._e14_ && _fe0e_ != null)  // define connection-line
					// A handled end that is already connected completes the edit. An unconnected
					// one becomes the source of a new connection, and the mode switches to _e10_
					// so the block below handles it.
					if (_fdbf_ == EditMode._e14_ && _fe0e_ != null)	// Edit Connection-Line
					{
						if (_fe0e_.connection != null)
						{
							try
							{
								if (_fe0e_.line != null && _f10a4_(_fe0e_.line))
									_fe0e_.line = _fdac_.RestoreDeletedLine(_fe0e_.line);
							}
							catch { }
							_fdac_.TidyLooseLineEnds();
							// When _fed2_ is on, ends of different kinds may not be connected. The
							// end is reset through Disconnect and no undo step is recorded.
							if (ParentWnd._f1aa9_._fed2_ && _fe0e_.ConnectionType != _fe0e_.connection.ConnectionType)	// electrical/others restriction
								_fe0e_.Disconnect();
							else
								undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
						}
						else
						{
							_fe0d_ = _fe0e_;
							_fdbf_ = EditMode._e10_;
						}
					}

					if (_fdbf_ == EditMode._e10_ || _fdbf_ == EditMode._e1d_)	// Edit Connection-Line
					{
						bool sourceConnected = _fe0d_._f39b6_(_fdac_.Components);
						FTConnector newTarget = null;
						bool connectionRejected = false;
						// Releasing a free source on a line of the same kind splits that segment.
						// The new junction becomes the target, and only segments 1..Count-1
						// qualify.
						if (_fe0d_ != null && _fe0d_.is_unattached && !sourceConnected &&
						    _fe10_ != null && _fe10_.GraphProps.point != null && !_fe10_.IsRotational)
						{
							_fe10_ = _ff5a_(mx / (double)zoom, my / (double)zoom, out _fe11_, true, null, _fe0d_.ConnectionType);
							if (_fe10_ != null && _fe11_ >= 1 && _fe11_ < _fe10_.GraphProps.point.Count)
							{
								FTComponent sourceComponent = _fe0d_.component;
                                bool merged = false;
								// A joint dragged from its own centre is first offered to _f2e5f_
								// to merge into the line. A junction is created only when that
								// fails.
								if (_fdbf_ == EditMode._e10_ && sourceComponent.ClassType == FTObject.ObjectType._e164_)	// joint
								{
									if (FTCompare._f3bf1_(oldCenter1.X, sourceComponent.GraphProps.center.X))
									{
										merged = _fdac_._f2e5f_(sourceComponent, oldCenter1, _fe10_, _fe11_);
									}
								}
								if (!merged)
								{
									FTComponent junction = null;
									if (oldCenter1.X > 0 && oldCenter1.Y > 0)
									{
										junction = _fe10_.InsertBranch(_fdac_,
										                          _fe11_, oldCenter1.X, oldCenter1.Y,
										                          ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
										_f10a6_(junction);
										DesignateConnectedLines(junction, _fe10_);
									}
									else
									{
										junction = _fe10_.InsertBranch(_fdac_,
										                          _fe11_, mx / (double)zoom, my / (double)zoom,
										                          ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
										_f10a6_(junction);
									}
									if (junction != null)
										newTarget = junction.GetFirstMarkedConnector();
								}
								_fdac_.TidyLooseLineEnds();
								_fdac_.SetChangedFlag();
							}
						}
						// Releasing on a component with _f35d3_ adds a connector of the source
						// kind to it. This is refused when _fed2_ is on, except for Grafcet.
						if (_fe0d_ != null && _fe0d_.is_unattached && _fe17_ != null && _fe17_._f35d3_)
						{
							if(!ParentWnd._f1aa9_._fed2_ || _fe0d_.ConnectionType == FTObject.SymbolType.Grafcet)
							{
								FTConnector newConnector = new FTConnector(_fe0d_.ConnectionType);
								if (_fe17_.GraphProps.Layers.Length < 1)	// if previously the object had no layers, we add one
									_fe17_.GraphProps._f3646_("connectors");

								if (_fe17_.AddConnector(_fe17_.GraphProps.Layers[0], newConnector))
								{
									// The new connector's X comes from the unrotated handle
									// position. Its Y is placed on the top or bottom edge, at half
									// the height, depending on the side.
									oldCenter1.RotateAt(_fe17_.GraphProps.center, -_fe17_.GraphProps.rotation);
									double re_x = (oldCenter1.X) - _fe17_.GraphProps.center.X;
									double re_y = (_fe17_.GraphProps.center.Y - oldCenter1.Y) < 0 ? _fe17_.GraphProps.extent.Height / 2 : -_fe17_.GraphProps.extent.Height / 2;
									newConnector.GraphProps._f3a8a_ = new PointD(re_x * _fe17_.GraphProps._f247_, re_y * _fe17_.GraphProps._f248_);
									newConnector.GraphProps.extent = new SizeD(10, 10);
									newTarget = newConnector;
									_fdac_.SetChangedFlag();
								}
							}
							else
							{
								nextMode = EditMode.NormalMode;
								connectionRejected = true;
							}
						}
						if (!connectionRejected)
						{
							if (_fe0d_ != null && _fe0d_.is_unattached && !sourceConnected)
							{
								bool rejected = false;
								FTConnector target = _ff5e_(mx / (double)zoom, my / (double)zoom, false, true, _fe0d_.ConnectionType);
								if (target == null && newTarget != null && newTarget.connection == null)
									target = newTarget;
								// A connector of a different kind is never used as the target. It
								// rejects the connection when it lacks is_unattached or when _fed2_ is
								// on.
								if (target == null)
								{	// source can't be terminal or electric line
									target = _ff5e_(mx / (double)zoom, my / (double)zoom, false, true, FTObject.SymbolType.NA);
									if (target != null && !target.is_unattached)		// target terminal? 
										rejected = true;
									if (target != null && ParentWnd._f1aa9_._fed2_)
										rejected = true;
								}
								if (!rejected)
								{
									// In _e1d_ mode a missing target falls back to the connector
									// created for the end component at 601.
									if (_fdbf_ == EditMode._e1d_ && target == null)
										target = createdConnector;
									if (target != null)
									{
										bool targetConnected = target._f39b6_(_fdac_.Components);
										// The target must differ from the source, be free, and not
										// be a second connector on the same joint component.
										if (_fe0d_ != target && target.is_unattached && !targetConnected
										    && (_fe0d_.component != target.component || _fe0d_.component.ClassType != FTObject.ObjectType._e164_))	// joint
										{
											if (_fdbf_ != EditMode._e1d_)
												undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
											bool opposites = false;
											try
											{
												FTComponent sourceComponent = _fe0d_.component;
												FTComponent targetComponent = target.component;
												if (sourceComponent != null && targetComponent != null)
												{
													// When the direction sum is negative, source and
													// target are swapped so the line is drawn from the
													// other side. The two cap settings are swapped back
													// after Connect so each cap stays at its end.
													int sourceDirection = sourceComponent._f35b2_(targetComponent);
													int targetDirection = -targetComponent._f35b2_(sourceComponent);
													if (sourceDirection + targetDirection == 0)
													{
														sourceDirection = sourceComponent._f35b2_(null);
														targetDirection = -targetComponent._f35b2_(null);
													}
													if (sourceDirection + targetDirection < 0)
														opposites = true;
												}
											}
											catch { }
											if (opposites)		// connect from the other side
											{
												FTConnector swap = _fe0d_;
												_fe0d_ = target;
												target = swap;
											}
											_fe0d_.Connect(new SetStatusTextDelegate(ParentWnd._f1c9f_), _fdac_, target, false, null, 0, null, 0, ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_,
											               ParentWnd._f1aa9_._f22f1_, ParentWnd._f1aa9_._f22f2_,
											               _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer,
											               ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit), _fe10_);
											try
											{
												if (opposites)		// exchange the cap info
												{
													LineEndCap cap = _fe0d_.line.GraphProps._f3527_;
													_fe0d_.line.GraphProps._f3527_ = _fe0d_.line.GraphProps._f3528_;
													_fe0d_.line.GraphProps._f3528_ = cap;
												}
												DesignateConnectedLines(_fe0d_, _fe10_);		// force update the cap
												// When _f10a4_ holds, the line is replaced by the
												// result of RestoreDeletedLine.
												if (_f10a4_(_fe0d_.line))	// disable the back-link
													_fe0d_.line = _fdac_.RestoreDeletedLine(_fe0d_.line);
											}
											catch { }
											if (_fdbf_ == EditMode._e1d_)
											{
												try
												{
													FTCircuit.ComponentList<FTComponent> sourceComponents = new FTCircuit.ComponentList<FTComponent>();
													sourceComponents.Add(_fe0d_.component);
													AddTriconTexts(sourceComponents, ParentWnd._f2008_, ParentWnd._f2009_, _fdac_, ParentWnd._f1456_(_fdac_));
												}
												catch { }
											}
											_fdac_.TidyLooseLineEnds();
											_fdac_.SetChangedFlag();
										}
									}
									else if (_fe0e_ == null)	// draw new line-begin
									{
										// Starting a new line: points are relative to the source
										// connector's origin, and the first point is (0,0). A bend
										// follows the source side (vertical for top/bottom,
										// horizontal otherwise), and the points end 5 units short
										// of the pointer.
										FTLine newLine = new FTLine(false, false);		// init connection objects (begin)
										_fe0d_.line = newLine;
										newLine.connector = _fe0d_;
										newLine.GraphProps.point = new List<PointD>(4);
										newLine.GraphProps.point.Add(new PointD(0, 0));
										newLine.GraphProps.color = ParentWnd._f1aa9_._f22ee_;
										newLine.GraphProps.thickness = ParentWnd._f1aa9_._f22ec_;
										newLine.GraphProps.style = ParentWnd._f1aa9_._f22ed_;
										newLine.GraphProps.layer = _fdac_.DrawingLayers._f2e4b_ ? 1 : _fdac_.DrawingLayers.currentLayer;
										FTConnector.Pos sourcePosition = _fe0d_._f3abc_();
										_f1072_ = new PointD((double)mx, (double)my);
										double lineEndX = oldCenter1.X;
										double lineEndY = oldCenter1.Y;
										if (FTCompare._f4083_(oldCenter1))
										{
											lineEndX = mx / (double)zoom;
											lineEndY = my / (double)zoom;
										}
										newLine._f34e9_(_fdac_._f132f_);
										if (sourcePosition == FTConnector.Pos.Top || sourcePosition == FTConnector.Pos.Bottom)
											newLine.GraphProps.point.Add(new PointD(0, lineEndY - _fe0d_.Origin.Y - 5));
										else
											newLine.GraphProps.point.Add(new PointD(lineEndX - _fe0d_.Origin.X - 5, 0));
										newLine.GraphProps.point.Add(new PointD(lineEndX - _fe0d_.Origin.X - 5,
											                         lineEndY - _fe0d_.Origin.Y - 5));
										newLine.SaveRoute();
										// second part of the function will be called by another mouse event
										if (ParentWnd._f1aca_ == this)
											nextMode = EditMode._e16_;
										else
										{
											nextMode = EditMode.NormalMode;		// if the connection should be drawn in another window, we must wait until this window gets focus
											_fdbf_ = EditMode._e16_;
										}
									}
								}
							}
							// Without an undo step so far, a move of any object is recorded.
							// Re-routing is recorded only if AutoConnectComponents changed lines.
							if (undoIndex < 0)
							{
								foreach (FTComponent component in _fdac_.Components)
								{
									if (!FTCompare._f3bf1_(component.GraphProps._f3603_, component.GraphProps.origin))
									{
										undoIndex = _fdac_._f3009_("~ActionMoveObjects", true, false, -1, false, false);
										_fdac_._f2fb2_();
										if (AutoConnectComponents())		// to redraw the lines
											undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
										else
											_fdac_._f3012_();
										break;
									}
								}
							}
						}
					}
				#endregion
				#region if (_fdbf_ == EditMode._e16_	// define connection-line, second event
					// second phase: we have two points, check end points
					if (_fdbf_ == EditMode._e16_ && _fe0d_ != null)
					{
						FTLine drawnLine = _fe0d_.line;
						if (drawnLine != null && drawnLine.GraphProps.point.Count > 1)
						{
							// The last point is read before _f3584_, which may change the point
							// list. The following reads use the updated list.
							PointD lastPoint = drawnLine.Point(drawnLine.GraphProps.point.Count - 1);
							drawnLine._f3584_();
							int pointCount = drawnLine.GraphProps.point.Count;
							PointD previousPoint = drawnLine.Point(pointCount - 2);
							PointD endPoint = drawnLine.Point(pointCount - 1);
							FTConnector addedConnector = null;
							if (_fe0d_ != null && _fe0d_.is_unattached && _fe17_ != null && _fe17_._f35d3_)
							{
								if(!ParentWnd._f1aa9_._fed2_ || _fe0d_.ConnectionType == FTObject.SymbolType.Grafcet)	// this code creates a target connector on the component
								{
									FTConnector newConnector = new FTConnector(_fe0d_.ConnectionType);
									if (_fe17_.GraphProps.Layers.Length < 1)	// if previously the object had no layers, we add one
										_fe17_.GraphProps._f3646_("connectors");
									if (_fe17_.AddConnector(_fe17_.GraphProps.Layers[0], newConnector))
									{
										double re_x = mx / (double)zoom - _fe17_.GraphProps.center.X;
										double re_y = (_fe17_.GraphProps.center.Y - my / (double)zoom) < 0 ? _fe17_.GraphProps.extent.Height / 2 : -_fe17_.GraphProps.extent.Height / 2;
										newConnector.GraphProps._f3a8a_ = new PointD(re_x, re_y);
										newConnector.GraphProps.extent = new SizeD(10, 10);
										addedConnector = newConnector;
										_fdac_.SetChangedFlag();
									}
								}
							}
							FTConnector target = _ff5e_(mx / (double)zoom, my / (double)zoom, false, true, _fe0d_.ConnectionType);
							if (target == null && addedConnector != null && addedConnector.connection == null)
								target = addedConnector;
							if (target != null)
							{
								bool targetConnected = target._f39b6_(_fdac_.Components);
								if (_fe0d_ != target && target.is_unattached && !targetConnected)
								{
									if (target.component != _fe0d_.component || _fe0d_.component.ClassType != FTObject.ObjectType.LineEnd)	// reply sign
									{
										undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
										FTConnector.Pos targetPosition = target._f3abc_();
										// connect manually without create second line
										_fe0d_.connection = target;
										target.connection = _fe0d_;
										target.component.GraphProps.SymbolConnectsToBlindPlug(target, false);
										// When the last segment is vertical, the route ends with a
										// horizontal leg. For a target on the top or bottom it
										// first goes 5 units past the target's side. Left and
										// right targets get the same 5-unit detour in X.
										if (FTCompare._f3bf1_(previousPoint.X, endPoint.X))
										{
											if (targetPosition == FTConnector.Pos.Bottom)
											{
												double bendY = target.Origin.Y - _fe0d_.Origin.Y + 5;
												drawnLine.GraphProps.point.Add(new PointD(endPoint.X, bendY));
												drawnLine.GraphProps.point.Add(new PointD(target.Origin.X - _fe0d_.Origin.X, bendY));
											}
											else if (targetPosition == FTConnector.Pos.Top)
											{
												double bendY = target.Origin.Y - _fe0d_.Origin.Y - 5;
												drawnLine.GraphProps.point.Add(new PointD(endPoint.X, bendY));
												drawnLine.GraphProps.point.Add(new PointD(target.Origin.X - _fe0d_.Origin.X, bendY));
											}
											else
												drawnLine.GraphProps.point.Add(new PointD(endPoint.X, target.Origin.Y - _fe0d_.Origin.Y));
										}
										else if (targetPosition == FTConnector.Pos.Left)
										{
											double bendX = target.Origin.X - _fe0d_.Origin.X - 5;
											drawnLine.GraphProps.point.Add(new PointD(bendX, endPoint.Y));
											drawnLine.GraphProps.point.Add(new PointD(bendX, target.Origin.Y - _fe0d_.Origin.Y));
										}
										else if (targetPosition == FTConnector.Pos.Right)
										{
											double bendX = target.Origin.X - _fe0d_.Origin.X + 5;
											drawnLine.GraphProps.point.Add(new PointD(bendX, endPoint.Y));
											drawnLine.GraphProps.point.Add(new PointD(bendX, target.Origin.Y - _fe0d_.Origin.Y));
										}
										else
											drawnLine.GraphProps.point.Add(new PointD(target.Origin.X - _fe0d_.Origin.X, endPoint.Y));
									}
									drawnLine.GraphProps.point.Add(new PointD(target.Origin.X - _fe0d_.Origin.X, target.Origin.Y - _fe0d_.Origin.Y));
									if(_fe0d_.line != null)
									{
										DesignateConnectedLines(_fe0d_, null);
										if (_f10a4_(_fe0d_.line))	// disable the back-link
											_fe0d_.line = _fdac_.RestoreDeletedLine(_fe0d_.line);
									}
								}
								else
									nextMode = EditMode._e16_;
							}
							else
							{
								_fe10_ = _ff5a_(mx / (double)zoom, my / (double)zoom, out _fe11_, true, null, _fe0d_.ConnectionType);
								if (_fe10_ == null)
								{
									try
									{
										pointCount = drawnLine.GraphProps.point.Count;
										double snapDistance = 2;
										if (ParentWnd._f1aa9_._f230a_)
											snapDistance = ParentWnd._f1aa9_.GridSpacing(_fdac_.basic_unit) / 2;
										PointD lineEnd = new PointD(_fe0d_.Origin.X + 5 + drawnLine.Point(pointCount - 1).X, _fe0d_.Origin.Y + 5 + drawnLine.Point(pointCount - 1).Y);
										// Clicking within snapDistance of the drawn line's own end
										// counts as hitting that line. snapDistance is 2 units, or
										// half the grid when _f230a_ is on.
										if (FTCompare.SymbolDoublesNear(lineEnd, new PointD(mx / (double)zoom, my / (double)zoom), snapDistance))
										{
											_fe10_ = drawnLine;		// end-point: go on as usual
											_fe11_ = _fe10_.GraphProps.point.Count - 1;
										}
									}
									catch { _fe10_ = null; }
								}
								// A second click within 3 pixels of the previous release finishes
								// the line. The points after index _fe11_ are cut: with 6 points
								// and _fe11_ = 3, two are removed.
								if (_fe10_ != null && _fe10_ == _fe0d_.line &&
								    FTCompare.SymbolDoublesNear(_f1072_, new PointD((double)mx, (double)my), 3))
								{
									undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
									drawnLine.GraphProps.point.RemoveRange(_fe11_ + 1, pointCount - _fe11_ - 1);
									if (_fdac_.convert_line_to_end(drawnLine, _fe0d_, _fdd4_) != null)
									{
										RestoreDeletedLineProperties(drawnLine, ParentWnd._f1456_(_fdac_));
									}
								}
								else if (_fe10_ != null && _fe10_ != _fe0d_.line)
								{
									FTComponent junction = _fe10_.InsertBranch(_fdac_, _fe11_, _fdc3_.X, _fdc3_.Y,
									                   ParentWnd._f1aa9_._f22ee_, ParentWnd._f1aa9_._f22ec_, ParentWnd._f1aa9_._f22ed_, ParentWnd._f1aa9_._f22f3_, true);
									if (junction != null)
									{
										_f10a6_(junction);
										undoIndex = _fdac_._f3009_("~ActionDrawConnectionLine", true, false, -1, false, false);
										// The junction's first connector on layer 0 becomes the
										// target. The new line copies the reference line's
										// designation, data and caps.
										target = junction.GraphProps.Layers[0].LayerConnectors[0];
										// connect manually without create second line
										_fe0d_.connection = target;
										target.connection = _fe0d_;
										if (FTCompare._f3bf1_(previousPoint.X, endPoint.X))
										{
											drawnLine.GraphProps.point.Add(new PointD(endPoint.X, target.Origin.Y - _fe0d_.Origin.Y));
										}
										else
										{
											drawnLine.GraphProps.point.Add(new PointD(target.Origin.X - _fe0d_.Origin.X, endPoint.Y));
										}
										drawnLine.GraphProps.point.Add(new PointD(target.Origin.X - _fe0d_.Origin.X, target.Origin.Y - _fe0d_.Origin.Y));
										DesignateConnectedLines(junction, _fe10_);
										drawnLine._f2fcb_ = _fe10_._f2fcb_;
										if (_fe10_._f34d7_ != null)
											drawnLine._f34d7_ = _fe10_._f34d7_.Clone();
										if (SC._f3369_(SC._f3363_.FluidDrawV7))	// complete user and dki attributes from the reference line
										{
											// The clone only supplies fresh copies of the
											// attributes. Its references are cleared after the
											// hand-over.
											FTLine referenceCopy = _fe10_.Clone(true,true,false);
											drawnLine.DKI = referenceCopy.DKI;
											drawnLine.UserAttributes = referenceCopy.UserAttributes;
											referenceCopy.DKI = null;
											referenceCopy.UserAttributes = null;
										}
										drawnLine.designation = _fe10_.designation;
										DesignateConnectedLines(drawnLine.connector, _fe10_);	// complete cap and end cap of main line
									}
								}
								else
								{
									// Neither a target nor a line was hit, so an orthogonal corner
									// and the release point are appended and drawing continues.
									if (FTCompare._f3bf1_(previousPoint.X, endPoint.X))
									{
										drawnLine.GraphProps.point.Add(new PointD(endPoint.X, lastPoint.Y));
									}
									else
									{
										drawnLine.GraphProps.point.Add(new PointD(lastPoint.X, endPoint.Y));
									}
									drawnLine.GraphProps.point.Add(lastPoint);
									drawnLine.SaveRoute();
									// second part of the function will be called by another mouse event
									nextMode = EditMode._e16_;
								}
							}
							_f1072_ = new PointD((double)mx, (double)my);
							_fdac_.TidyLooseLineEnds();
							drawnLine.NormaliseRoute();
							_fe16_ = _fe11_ = -1;
						}
					}
				#endregion
					// Any click on a non-text object resets the hint counter used at 1851.
					if (_fe17_ != null || _fe10_ != null || _fe0f_ != null)
						if (_fe17_ == null || _fe17_.ClassType != FTObject.ObjectType.Text)	// interaction with text objects is ignored
							_fdb2_ = 0;
					// Without an undo step, pending selection states (_f12df_ and _f12e0_) become
					// Selected or Normal. Static components keep their state. A change against the
					// saved state _f3521_ counts as a selection change.
					if (undoIndex < 0 && nextMode != EditMode._e16_)
					{
						bool selectionChanged = false;
						foreach (FTComponent component in _fdac_.Components)
						{
							if (component.GraphProps.state == FTComponent.ComponentGraphics.DrawState._f12df_)
							{
								if (component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Selected)
								{
									if ((component.GraphProps.styleFlags & FTComponent.ComponentGraphics.StyleFlags.Static) == 0)
										component.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Selected;
									component._f353b_(component.GraphProps.state, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer, false);
									selectionChanged = true;
								}
							}
							else if (component.GraphProps.state == FTComponent.ComponentGraphics.DrawState._f12e0_)
								if (component.GraphProps.state != FTComponent.ComponentGraphics.DrawState.Normal)
								{
									component.GraphProps.state = FTComponent.ComponentGraphics.DrawState.Normal;
									selectionChanged = true;
									component._f353b_(component.GraphProps.state, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer, false);
								}
							if (component.GraphProps.state != component.GraphProps._f3521_)
								selectionChanged = true;
							FTConnector[] connectors = component.GetAllConnectors();
							for (int index = 0; index < connectors.Length; index++)
							{
								FTConnector connector = connectors[index];
								if (connector.GraphProps.state == FTConnector.ConnectorGraphics.State._f12df_)
								{
									if (connector.GraphProps.state != FTConnector.ConnectorGraphics.State.Selected)
									{
										if ((component.GraphProps.styleFlags & FTComponent.ComponentGraphics.StyleFlags.Static) == 0)
											connector.GraphProps.state = FTConnector.ConnectorGraphics.State.Selected;
										selectionChanged = true;
									}
								}
								else if (connector.GraphProps.state == FTConnector.ConnectorGraphics.State._f12e0_)
									if (connector.GraphProps.state != FTConnector.ConnectorGraphics.State.Normal)
									{
										connector.GraphProps.state = FTConnector.ConnectorGraphics.State.Normal;
										selectionChanged = true;
									}
								if (connector.line != null)
									if (connector.line.GraphProps.state == FTLine.LineGraphics.State._f12df_)
									{
										if (connector.line.GraphProps.state != FTLine.LineGraphics.State.Selected)
										{
											connector.line.GraphProps.state = FTLine.LineGraphics.State.Selected;
											selectionChanged = true;
										}
									}
									else if (connector.line.GraphProps.state == FTLine.LineGraphics.State._f12e0_)
										if (connector.line.GraphProps.state != FTLine.LineGraphics.State.Normal)
										{
											connector.line.GraphProps.state = FTLine.LineGraphics.State.Normal;
											selectionChanged = true;
										}
								if (connector.GraphProps.state != connector.GraphProps._f3521_)
									selectionChanged = true;
								if (connector.line != null && connector.line.GraphProps.state != connector.line.GraphProps._f3521_)
									selectionChanged = true;
								if (connector.line != null && connector.line.GraphProps._f19bf_ != connector.line.GraphProps._f3520_)
									selectionChanged = true;
							}
						}
						if (selectionChanged == false)
						{
							// A click that changed nothing drops the undo entry. On the fourth
							// such click in a row (_fdb1_++ > 2), the user is offered to reset the
							// selection filter, but only when the filter is restricted.
							_fdac_._f3012_();
							if (_fe17_ != null || _fe10_ != null || _fe0f_ != null)
							{
								if (_fdb1_++ > 2)
								{
									_fdb1_ = 0;
									if((ParentWnd._f1a58_ != FTCircuit.SelectionFilterTypes.All || ParentWnd._f1a56_) &&
                                        MessageBox.Show(SC.TransProg("~QuestionResetSelectionFilter").Replace("|", Environment.NewLine), "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
										ParentWnd._f20ae_();
								}
							}
						}
						else
						{
							_fdb1_ = 0;
							// Selection changes are recorded with false as the second argument,
							// unlike the edit steps above.
							_fdac_._f3009_("~ActionSelectObjects", false, false, -1, false, false);
							if (SC._f3369_(SC._f3363_.FluidDrawV6))
								_fdac_.ResetAllCompPositions();
						}
					}

					if (_fdbf_ == EditMode._e12_)
						_fe80_();
					// The mode chosen by the branch above takes effect only now, so earlier blocks
					// still saw the old mode.
					_fdbf_ = nextMode;

					// The source connector survives only into mode _e16_, the second phase of
					// drawing a line.
					if (_fdbf_ != EditMode._e16_)
						_fe0d_ = _fe0e_ = null;
					_fdba_.Width = _fdba_.Height = 0;
					ParentWnd._f1aeb_();
					InvalidateAllViews(true);						// update all (other!) drawings of the same project
				}
				catch { }
			}
			catch { }
		}
	}
}
