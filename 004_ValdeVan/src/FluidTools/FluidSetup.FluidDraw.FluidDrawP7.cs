/*
 * Selects every eligible part of the drawing, manages helper parts and the view's closing, removes
 * flagged parts, and replays the mouse position. SelectAll walks _fdac_.Components and filters
 * each part by layer range, layer editability, group, class and owner ID before setting its draw
 * state. In FluidDrawV6 mode it also selects the part's connectors and lines. CreateHelperPart
 * adds a one-connector part to _fdac_.Components, and RemoveHelperPart unlinks and drops it. The
 * FormClosing handler _ff67_ may cancel the close or clear _fdac_, and then the FormClosed handler
 * _ff68_ unregisters the view from ParentWnd and releases its popups and handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FluidTools
{
    public partial class DrawingView : Form
    {
        /// <summary>
        /// Sets part, connector and line draw states across the whole circuit. Parts that fail the
        /// layer, group or type tests keep their current state, and owner-ID mismatches are forced
        /// to Normal.
        /// </summary>
        public void SelectAll()
        {
            Dictionary<int, List<GalriVia.FTConnector>> dictionary;
            // Any exception ends the pass silently, and states already set before the failure stay
            // as they are.
            try
            {
                GalriVia.FTComponent.GetMatchingConnectorsInComponentList(_fdac_.Components);
                dictionary = new Dictionary<int, List<GalriVia.FTConnector>>();
                Dictionary<GalriVia.FTConnector, GalriVia.PointD> prevdxy = new Dictionary<GalriVia.FTConnector, GalriVia.PointD>();
                // Connector matching and _f2ef2_ run over the full component list before any state
                // changes, filling dictionary and prevdxy by reference.
                GalriVia.FTCircuit._f2ef2_(_fdac_.Components, ref dictionary, ref prevdxy);
                foreach (GalriVia.FTComponent c in _fdac_.Components)
                {
                    // A part with is_move_packed set takes its layer from the object returned by
                    // _f399e_(), not from its own GraphProps.
                    var nLayer = c.is_move_packed ? c._f399e_().GraphProps.layer : c.GraphProps.layer;
                    // Only layers 1 to 255 pass, which keeps the index inside Layers. For example,
                    // layer 0, -1 or 300 skips the part entirely.
                    if (nLayer != 0 && nLayer >= 0 && nLayer <= 255)
                    {
                        // A null entry in Layers counts as editable, so parts on an undefined
                        // layer are still handled.
                        if (_fdac_.DrawingLayers.Layers[nLayer] == null || _fdac_.DrawingLayers.Layers[nLayer].editable)
                        {
                            // Ungrouped parts pass here, and a part with group members also needs
                            // HasEditableLayer to return true.
                            if (c.group_members == null || c.group_members.Count <= 0 || c.HasEditableLayer(_fdac_.DrawingLayers.Layers))
                            {
                                // Terminal strips are never changed by SelectAll.
                                if (c.ClassType != GalriVia.FTObject.ObjectType.TerminalStrip)
                                {
                                    // Worked case: with _fdd4_ = 5, a part whose _f397e_.ID is 3,
                                    // or one with no _f397e_, is reset to Normal instead of being
                                    // selected. With _fdd4_ = 0, a part with no _f397e_ falls
                                    // through to selection.
                                    if ((c._f397e_ != null && c._f397e_.ID != _fdd4_) || (c._f397e_ == null && _fdd4_ > 0L))
                                    {
                                        c.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Normal;
                                    }
                                    else if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6))
                                    {
                                        // In V6 mode the part must pass the selection filter for
                                        // the parent window settings and the current layer, and a
                                        // Static style flag still blocks its selection.
                                        if (GalriVia.FTCircuit.PassesSelectionFilter(c, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer) && (c.GraphProps.styleFlags & GalriVia.FTComponent.ComponentGraphics.StyleFlags.Static) == 0)
                                        {
                                            c.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;
                                        }
                                        // Connectors are checked on their own, so a connector or
                                        // line can become Selected even when its part was filtered
                                        // out by the test above.
                                        foreach (GalriVia.FTConnector tconn in c.GetAllConnectors())
                                        {
                                            // Mechanical connectors are skipped, and so are their
                                            // lines.
                                            if (tconn.ConnectionType != GalriVia.FTObject.SymbolType.Mechanical)
                                            {
                                                if (GalriVia.FTCircuit.PassesSelectionFilter(tconn, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer))
                                                {
                                                    tconn.GraphProps.state = GalriVia.FTConnector.ConnectorGraphics.State.Selected;
                                                }
                                                GalriVia.FTLine ftline = tconn.line;
                                                // A line with no point data is left untouched.
                                                if (ftline != null && ftline.GraphProps.point != null)
                                                {
                                                    var nLayerl = ftline.GraphProps.layer;
                                                    // A line must meet the same 1 to 255,
                                                    // editable-or-null layer rule as the part, and pass
                                                    // the selection filter.
                                                    if (nLayerl != 0 && nLayerl >= 0 && nLayerl <= 255 && (_fdac_.DrawingLayers.Layers[nLayerl] == null || _fdac_.DrawingLayers.Layers[nLayerl].editable) && GalriVia.FTCircuit.PassesSelectionFilter(ftline, ParentWnd._f1a58_, ParentWnd._f1a56_, _fdac_.DrawingLayers.currentLayer))
                                                    {
                                                        ftline.GraphProps.state = GalriVia.FTLine.LineGraphics.State.Selected;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside V6 mode every non-static part is selected with
                                        // no filter, and its connectors and lines are reset to
                                        // Normal.
                                        if ((c.GraphProps.styleFlags & GalriVia.FTComponent.ComponentGraphics.StyleFlags.Static) == 0)
                                        {
                                            c.GraphProps.state = GalriVia.FTComponent.ComponentGraphics.DrawState.Selected;
                                        }
                                        foreach (GalriVia.FTConnector tconn in c.GetAllConnectors())
                                        {
                                            tconn.GraphProps.state = GalriVia.FTConnector.ConnectorGraphics.State.Normal;
                                            if (tconn.line != null)
                                            {
                                                tconn.line.GraphProps.state = GalriVia.FTLine.LineGraphics.State.Normal;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // ResetAllCompPositions runs only in FluidDrawV6 mode, after every part has been visited.
                if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV6))
                {
                    _fdac_.ResetAllCompPositions();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a part of type NA at (x, y) with extent 12 by 12 and one NA connector at (0, 0)
        /// with extent 10 by 10. The part is added to _fdac_.Components, stored in the caller's ref
        /// and also returned, so it stays in the drawing until RemoveHelperPart is called.
        /// </summary>
        private GalriVia.FTComponent CreateHelperPart(ref GalriVia.FTComponent comp, double x, double y, GalriVia.FTComponent parent)
        {
            comp = new GalriVia.FTComponent(GalriVia.FTObject.ObjectType.NA, parent, true);
            comp.GraphProps._f3646_("default");
            comp.GraphProps.Layers[0].LayerConnectors = new GalriVia.FTConnector[1];
            GalriVia.FTConnector connector;
            // The connector is back-linked to its component and to layer 0, which RemoveHelperPart
            // later reads through LayerConnectors[0].
            comp.GraphProps.Layers[0].LayerConnectors[0] = (connector = new GalriVia.FTConnector(GalriVia.FTObject.SymbolType.NA));
            connector.component = comp;
            connector.layer = comp.GraphProps.Layers[0];
            GalriVia.FTConnector tconn = connector;
            tconn.GraphProps._f3a8a_ = new GalriVia.PointD(0.0, 0.0);
            tconn.GraphProps.extent = new GalriVia.SizeD(10.0, 10.0);
            comp.GraphProps.origin = new GalriVia.PointD(x, y);
            comp.GraphProps.extent = new GalriVia.SizeD(12.0, 12.0);
            _fdac_.Components.Add(comp);
            return comp;
        }

        /// <summary>
        /// Reverses CreateHelperPart: clears the link on both sides, then drops the part and nulls the
        /// caller's reference.
        /// </summary>
        private void RemoveHelperPart(ref GalriVia.FTComponent comp)
        {
            // The peer connector is cleared first, along with its connection and line, so nothing
            // on the other side still points at the removed part.
            if (comp.GraphProps.Layers[0].LayerConnectors != null && comp.GraphProps.Layers[0].LayerConnectors[0].connection != null)
            {
                comp.GraphProps.Layers[0].LayerConnectors[0].connection.connection = null;
                comp.GraphProps.Layers[0].LayerConnectors[0].connection.line = null;
                comp.GraphProps.Layers[0].LayerConnectors[0].connection = null;
            }
            _fdac_.Components.Remove(comp);
            comp = null;
        }

        /// <summary>
        /// FormClosing handler. Exceptions are swallowed, so a failure here lets the close go on
        /// without the cleanup below.
        /// </summary>
        private void _ff67_(object sender, FormClosingEventArgs e)
        {
            try
            {
                // When ParentWnd._f1a3d_ is set, exactly one close is cancelled and the flag is
                // consumed.
                if (ParentWnd._f1a3d_)
                {
                    e.Cancel = true;
                    ParentWnd._f1a3d_ = false;
                    return;
                }
                // Only user-initiated closes prompt or clean up, and closes for any other reason
                // pass straight through.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    try
                    {
                        // _ff66_ stops the project-close path from running again while it is
                        // already in progress.
                        if (!_ff66_)
                        {
                            GalriVia.FTProject project = ParentWnd._f1456_(_fdac_);
                            if (project != null)
                            {
                                if (GalriVia.Options.FTOptions.OpenSinglePagesAsProject.Value || project._f437b_)
                                {
                                    // This branch applies only when this is the last view showing
                                    // the circuit.
                                    if (ParentWnd.GetViews(_fdac_).Count < 2)
                                    {
                                        _ff66_ = true;
                                        // For a project with one circuit, _f1dc5_ takes over and
                                        // this close is always cancelled. If _f1dc5_ returns
                                        // false, _ff66_ is reset so a later close tries again.
                                        if (project.GetAllCircuits().Length == 1)
                                        {
                                            if (!ParentWnd._f1dc5_(project, true))
                                            {
                                                _ff66_ = false;
                                            }
                                            e.Cancel = true;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // If AskToSaveBeforeClose refuses, the window stays open and the flag is reset.
                    if (!ParentWnd.AskToSaveBeforeClose(this))
                    {
                        _ff66_ = false;
                        e.Cancel = true;
                    }
                    else if (_fdac_ != null)
                    {
                        if (rulerFont != null)
                        {
                            rulerFont.Dispose();
                        }
                        rulerFont = null;
                        // The file name is passed to ParentWnd._f2161_ before _fdac_ is cleared,
                        // because it is read from _fdac_.
                        ParentWnd._f2161_(_fdac_.file_name);
                        _fdac_ = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// FormClosed handler. It unregisters the view and refreshes the parent's tabs and
        /// overview, and it returns early when the view has no parent window.
        /// </summary>
        private void _ff68_(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (ParentWnd == null)
                {
                    return;
                }
                ParentWnd.DrawingViews.Remove(this);
                ParentWnd._f1c87_();
                ParentWnd.UpdateProjectTabs();
                ParentWnd.RepaintOverviewWindow(true);
                ParentWnd._f1aeb_();
                _fdac_ = null;
                rulerFont = null;
                // Nested project documents are updated only once the last drawing view is gone.
                if (ParentWnd.DrawingViews.Count < 1)
                {
                    ParentWnd.UpdateNestedProjectDocuments();
                }
                // Event handlers are detached before disposal so that no callback reaches the
                // closed form.
                if (popupTimer != null)
                {
                    popupTimer.Tick -= PopupTimerResult_Tick;
                    popupTimer.Dispose();
                }
                if (popupPanel != null)
                {
                    popupLabel.MouseDown -= _f1052_;
                    popupPanel.Dispose();
                }
                if (tableCellTextBox != null)
                {
                    tableCellTextBox.KeyPress -= tableCellTextBox_KeyPress;
                    tableCellTextBox.KeyDown -= tableCellTextBox_KeyDown;
                    tableCellTextBox.PreviewKeyDown -= tableCellTextBox_PreviewKeyDown;
                    tableCellTextBox = null;
                }
                // A full garbage collection runs unless ParentWnd._f1aa4_ is set.
                if (!ParentWnd._f1aa4_)
                {
                    GC.Collect();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Flagged parts are collected first and removed in a second loop, because removing them
        /// while enumerating Components would change the collection during the foreach.
        /// </summary>
        public void RemoveMarkedComponents()
        {
            GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent> markedComponents = new GalriVia.FTCircuit.ComponentList<GalriVia.FTComponent>();
            foreach (GalriVia.FTComponent component in _fdac_.Components)
            {
                if (component.GraphProps.flag2)
                {
                    markedComponents.Add(component);
                }
            }
            // When no part has flag2 set, nothing happens: no _f2fb2_ or _f3009_ call, no change
            // flag and no repaint.
            if (markedComponents.Count > 0)
            {
                // _f2fb2_ runs before the removals and _f3009_ with "~ActionMoveObjects" runs
                // after them, so both calls bracket the list change.
                _fdac_._f2fb2_();
                foreach (GalriVia.FTComponent comp in markedComponents)
                {
                    _fdac_.Components.Remove(comp);
                }
                _fdac_._f3009_("~ActionMoveObjects", true, false, -1L, false, false);
                _fdac_.SetChangedFlag();
                InvalidateAllViews(false);
            }
        }

        /// <summary>
        /// Runs the move handler _ff70_ again for the cursor's current position without any
        /// physical mouse movement.
        /// </summary>
        public void ReplayMouseMove()
        {
            try
            {
                if (DrawPanel != null)
                {
                    // The screen cursor is converted to DrawPanel client coordinates. For example,
                    // a cursor at screen (500, 300) over a panel whose client origin sits at
                    // screen (100, 50) gives (400, 250).
                    Point ptClient = DrawPanel.PointToClient(Control.MousePosition);
                    // The synthetic event carries no buttons, zero clicks and zero wheel delta.
                    _ff70_(DrawPanel, new MouseEventArgs(MouseButtons.None, 0, ptClient.X, ptClient.Y, 0));
                    InvalidateAllViews(false);
                }
            }
            catch
            {
            }
        }
    }
}
