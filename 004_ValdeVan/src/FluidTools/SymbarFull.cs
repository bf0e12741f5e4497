/*
 * Shows a symbol library as a tree of nodes and circuits on a scrolling board, handles mouse and
 * key input there, and edits library contents. Painting picks a cursor from the edit mode, draws
 * the tree through DrawNode, counts visible circuits, overlays the drag rectangle and pasted
 * circuits, and then resizes the scroll extent. Mouse handlers hit-test nodes with FindHitNode and
 * either flip a node's Expanded flag or change its tri-state display mode. A display change is
 * pushed down to all descendants by SetViewModeToNode and recomputed upward by the
 * SetViewModeToParent overloads. Most handlers finish with Board.Invalidate and
 * ParentWnd.FlushUndoHistory, and expanded or hidden nodes can be saved and restored as lists of
 * node paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    public partial class SymbarFull : Form
    {
        /// <summary>
        /// Paint handler for the board. It does nothing when no bar is selected or while a resize
        /// is active, and it holds a lock on the form for the whole paint, so any other code
        /// locking the form waits.
        /// </summary>
        private void OnPaintDesktop(object sender, PaintEventArgs e)
        {
            if (SelectedBar == null || m_ResizeActive) return;
            lock (this)
            {
                // Cursor choice: ConnectMode uses the plug cursor. CircuitMode uses the icon
                // cursor for a standard library and the import cursor otherwise, but only when the
                // parent has a selected project; with no project it also uses the plug cursor.
                // Every other mode uses the default cursor.
                if (m_Mode == EditMode.ConnectMode)
                    SetBoardCursor(m_PlugCursor);
                else
                    if (m_Mode == EditMode.CircuitMode)
                    {
                        if (ParentWnd.SelectedProject != null)
                            if (SelectedBar.IsStandardLib)
                                SetBoardCursor(m_IconCursor);
                            else
                                SetBoardCursor(m_ImportCursor);
                        else
                            SetBoardCursor(m_PlugCursor);
                    }
                    else
                        SetBoardCursor(Cursors.Default);

                // An exception anywhere in this block is swallowed, and the steps after it are
                // skipped, including the extent and scroll-position updates.
                try
                {
                    SolidBrush lookup_color_brush = SharedResources.clrbshLookup;
                    Pen defined_pen = SharedResources.penDefined;
                    Point pt = Board.AutoScrollPosition; // distance: screen_coord + autoscroll_point = real_coord 
                    // DrawNode adds the height of everything it draws to this value, so it ends up
                    // as the total content height used for the scroll range.
                    int extent_height = 0;               // extent: anywhere in the drawing unit
                    int right_margin = 0;

                    Rectangle pe = e.ClipRectangle;
                    dpi_scale = SharedResources.dpi_scale;
                    // In the web library view the extent starts with an extra 14 * dpi_scale
                    // pixels, for example 21 pixels at a scale of 1.5.
                    if (SharedResources.ProgramMode(SharedResources.ProgramModeType.WebLibraryView))
                        extent_height += (int)(14 * dpi_scale);  // banner is a minus of scroll-bar height
                    // An empty clip rectangle skips all drawing and leaves the extent, the label
                    // and the stored scroll position untouched.
                    if (pe.Width > 0 && pe.Height > 0)
                    {
                        int symcount = 0;
                        try
                        {
                            // The fourth argument is true only for the full, symbol-library and
                            // standard trees or for an additional library; extent_height and
                            // right_margin come back grown by the drawn content.
                            DrawNode(SelectedBar.m_Library, e.Graphics, pe, pt, SelectedBar == FullSymbolTree || SelectedBar == SymbolLibraryTree || SelectedBar == StandardSymbolTree || SelectedBar.IsAdditionalLib, ref extent_height, ref right_margin);
                            // The count covers the root's own circuits plus the circuits each
                            // direct child node enumerates. A child's circuits are counted only
                            // when that child is not collapsed, or when SelectSymbol is set.
                            if (SelectedBar.m_Library.Circuits != null)
                            {
                                foreach (FTCircuit circ in SelectedBar.m_Library.Circuits)
                                    if (CircuitIsVisible(circ)) symcount++;
                            }
                            if (SelectedBar.m_Library.TreeNodes != null)
                            {
                                foreach (FTTreeNode nd in SelectedBar.m_Library.TreeNodes)
                                    if (nd.Collapsed == false || SelectSymbol)
                                    {
                                        foreach (FTCircuit circ in nd)
                                            if (CircuitIsVisible(circ)) symcount++;
                                    }
                            }
                        }
                        catch { }
                        SymbolViewLabel.Text = symcount.ToString();

                        // draw new circuit
                        if (m_BubbleRect.Height != 0)
                        {
                            System.Drawing.Rectangle rect = m_BubbleRect;
                            rect.Offset(pt);
                            // The drag can run up or left, giving negative sizes that GDI+ would
                            // not fill; for example X=100 and Width=-40 becomes X=60 and Width=40.
                            if (rect.Width < 0)
                            {
                                rect.X += rect.Width;
                                rect.Width = -rect.Width;
                            }
                            if (rect.Height < 0)
                            {
                                rect.Y += rect.Height;
                                rect.Height = -rect.Height;
                            }
                            if (rect.Width < 0)
                            {
                                rect.X += rect.Width;
                                rect.Width = -rect.Width;
                            }
                            if (rect.Height < 0)
                            {
                                rect.Y += rect.Height;
                                rect.Height = -rect.Height;
                            }
                            e.Graphics.FillRectangle(lookup_color_brush, rect);
                            e.Graphics.DrawRectangle(defined_pen, rect);
                        }
                        // The overlays below are drawn only while the board holds mouse capture,
                        // which means during a drag.
                        if (Board.Capture)
                        {
                            // draw edit symbol
                            if (m_Mode == EditMode.CircuitMode && m_PastedCircuits.Count > 0 && !DockedMode())
                            {
                                foreach (FTCircuit circ in m_PastedCircuits)
                                {
                                    try
                                    {
                                        // A circuit can carry a cached bitmap in its sketch state;
                                        // if it has none, a temporary one is rendered at the size
                                        // of draw_rect.
                                        System.Drawing.Bitmap bmp = circ.m_SketchState.bmp;
                                        // The flag is true only for the temporary bitmap, so the
                                        // cached bitmap owned by the circuit is never disposed
                                        // here.
                                        bool bmp_owned = bmp == null;
                                        if (bmp == null)
                                        {
                                            bmp = circ.GetBitmap(e.Graphics, circ.m_SketchState.draw_rect.Width, circ.m_SketchState.draw_rect.Height, 0.0, true);
                                            // Makes the bitmap's default transparent colour
                                            // see-through, so the board shows around the rendered
                                            // symbol.
                                            bmp.MakeTransparent();
                                        }
                                        e.Graphics.DrawImage(bmp, circ.m_SketchState.draw_rect);
                                        if (bmp_owned)
                                            bmp.Dispose();
                                    }
                                    catch { }
                                }
                            }
                            // show symbol reference for symbol library
                            if (!SelectedBar.IsStandardLib && m_Mode == EditMode.SymbolLibMode &&
                                m_GrabCircuit != null &&
                                ParentWnd.WindowFromPoint(Cursor.Position) == this)
                            {
                                // The highlight copies the grabbed item's rectangle, shifted down
                                // by the drag rectangle's height.
                                Rectangle rect = new Rectangle(m_GrabCircuit.draw_rect.X, m_GrabCircuit.draw_rect.Y + m_BubbleRect.Height,
                                                                m_GrabCircuit.draw_rect.Width, m_GrabCircuit.draw_rect.Height);
                                e.Graphics.FillRectangle(lookup_color_brush, rect);
                            }
                        }
                        // The scroll range is updated only when the height changes. The Invalidate
                        // call triggers another paint, which finds the heights equal and stops.
                        if (Board.AutoScrollMinSize.Height != extent_height)
                        {
                            Board.AutoScrollMinSize = new Size(Board.AutoScrollMinSize.Width, extent_height);
                            Board.Invalidate();
                        }
                        m_ExtentHeight = extent_height;
                        // The scroll position is stored per bar, so the board can be scrolled back
                        // to it when that bar is selected again.
                        m_BoardScrollPositioins[SelectedBar] = Board.AutoScrollPosition;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// A circuit counts as visible when it is visible and not hidden by default. Its
        /// undisplayed flag hides it only when neither SelectSymbol nor ShowThumb is set.
        /// </summary>
        private bool CircuitIsVisible(FTCircuit circ)
        {
            return circ.m_SketchState.visible && !circ.m_SketchState.default_hide && (SelectSymbol || ShowThumb || !circ.m_SketchState.undisplayed);
        }

        /// <summary>
        /// Depth-first hit test that returns the first node whose draw_rect contains the point,
        /// checking a parent before its children, or null if nothing matches. A hidden node can be
        /// hit only under SelectSymbol or ShowThumb. Children are searched only when their parent's
        /// Expanded flag is false.
        /// </summary>
        private FTTreeNode FindHitNode(Point point, FTTreeNode tree)
        {
            if (tree.m_Display != FTTreeNode.DisplayMode.Hide || SelectSymbol || ShowThumb)
                if (tree.draw_rect.Contains(point))
                    return tree;
            if (tree.Expanded == false && tree.TreeNodes != null)
            {
                foreach (FTTreeNode nd in tree.TreeNodes)
                {
                    FTTreeNode ret = FindHitNode(point, nd);
                    if (ret != null) return ret;
                }
            }
            return (FTTreeNode)null;
        }

        /// <summary>
        /// Checks whether the point lies in a band at the right end of the node's row. The band
        /// width is (Height - 2*dpi) * dpi: a 20-pixel row at scale 1 gives an 18-pixel band, and
        /// at scale 1.5 it gives 17 * 1.5 = 25.5 pixels.
        /// </summary>
        private bool IsTriStateHit(Point point, FTTreeNode tree)
        {
            try
            {
                if (tree != null && tree.draw_rect.Contains(point))
                {
                    double height = tree.draw_rect.Height - 2 * dpi_scale;
                    if (point.X + height * dpi_scale >= tree.draw_rect.Right) return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Checks whether the point lies inside the circuit and within m_SymbolRefSize pixels of
        /// both its right edge and its top edge, which is a corner square at the top right.
        /// </summary>
        private bool IsTriStateHit(Point point, FTCircuit circ)
        {
            try
            {
                if (circ != null)
                {
                    if (circ.m_SketchState.draw_rect.Contains(point) && point.X + m_SymbolRefSize >= circ.m_SketchState.draw_rect.Right && point.Y - m_SymbolRefSize <= circ.m_SketchState.draw_rect.Top)
                        return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns a node whose rectangle contains the point. Failing that, it returns a node whose
        /// children are searched and whose top-left lies above and left of the point. A child's
        /// result replaces the parent's, and a later sibling's result replaces an earlier one, so
        /// the last qualifying node in traversal order wins; it returns null only if none
        /// qualifies.
        /// </summary>
        private FTTreeNode FindOwnerNode(Point point, FTTreeNode tree)
        {
            FTTreeNode found = (FTTreeNode)null;
            if (tree.draw_rect.Contains(point))
                return tree;
            if (tree.Expanded == false && point.Y > tree.draw_rect.Y && tree.draw_rect.X < point.X)
                found = tree;
            if (tree.Expanded == false && tree.TreeNodes != null)
            {
                foreach (FTTreeNode nd in tree.TreeNodes)
                {
                    FTTreeNode ret = FindOwnerNode(point, nd);
                    if (ret != null)
                        found = ret;
                }
            }
            return found;
        }

        /// <summary>
        /// Clicking the grabbed item itself returns the board to NormalMode before the click is
        /// handled.
        /// </summary>
        private void OnBoardMouseDown(object sender, MouseEventArgs e)
        {
            if (SelectedBar == null) return;
            if (m_GrabCircuit != null && m_GrabCircuit == FindHitNode(e.Location, SelectedBar.m_Library))
                m_Mode = EditMode.NormalMode;
            if (m_Mode == EditMode.NormalMode)
            {
                FTTreeNode found = FindHitNode(e.Location, SelectedBar.m_Library);
                if (found != null)
                {
                    // With SelectSymbol, a click in the tri-state band hides the node unless it is
                    // already hidden, so both Visible and Indeterminate become Hide, and Hide
                    // becomes Visible. The new state is applied to the whole subtree and then
                    // recomputed for its ancestors.
                    if (SelectSymbol && IsTriStateHit(e.Location, found))
                    {
                        // Change display mode
                        SetViewModeToNode(found, found.m_Display != FTTreeNode.DisplayMode.Hide);
                        SetViewModeToParent(found);
                    }
                    else
                    {
                        // Any other hit flips Expanded. With Shift held, the new value is also
                        // passed to SetExpanded for the node's subtree.
                        found.Expanded = !found.Expanded;
                        if (Control.ModifierKeys == Keys.Shift)
                            found.SetExpanded(found.Expanded);
                    }
                }
                Board.Invalidate();
                ParentWnd.FlushUndoHistory();
            }
        }

        /// <summary>
        /// Sets the node's display mode and each circuit's undisplayed flag, then repeats this for
        /// every descendant node, so the whole subtree ends up in a single state.
        /// </summary>
        private void SetViewModeToNode(FTTreeNode node, bool hide)
        {
            try
            {
                node.m_Display = (hide == true) ? FTTreeNode.DisplayMode.Hide : FTTreeNode.DisplayMode.Visible;
                if (node.Circuits != null)
                {
                    foreach (FTCircuit circ in node.Circuits)
                        circ.m_SketchState.undisplayed = hide;
                }
                if (node.TreeNodes != null)
                {
                    foreach (FTTreeNode nd in node.TreeNodes)
                        SetViewModeToNode(nd, hide);
                }
            }
            catch { }
        }

        /// <summary>
        /// Recomputes the display mode of the node that owns the circuit, taken from its
        /// undisplayed circuits: all undisplayed gives Hide, none undisplayed gives Visible, and a
        /// mix gives Indeterminate. The result is then passed up to the ancestors. An owner with no
        /// circuits keeps both flags true and so becomes Visible, because Visible is tested first.
        /// </summary>
        private void SetViewModeToParent(FTCircuit circuit, FTTreeNode tree)
        {
            try
            {
                if (tree != null)
                {
                    bool bAllVisible = true;
                    bool bAllHide = true;
                    FTTreeNode parent = tree.GetParentNode(circuit);
                    if (parent != null)
                    {
                        foreach (FTCircuit circ in parent)
                        {
                            if (circ.m_SketchState.undisplayed)
                                bAllVisible = false;
                            else
                                bAllHide = false;
                            // Once both Visible and Hidden circuits have been seen, the result is
                            // Indeterminate and the rest need not be checked.
                            if (!bAllVisible && !bAllHide)
                                break;
                        }
                        if (bAllVisible)
                            parent.m_Display = FTTreeNode.DisplayMode.Visible;
                        else
                            if (bAllHide)
                            parent.m_Display = FTTreeNode.DisplayMode.Hide;
                        else parent.m_Display = FTTreeNode.DisplayMode.Indeterminate;

                        SetViewModeToParent(parent);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Recomputes the parent's display mode from its child nodes only, ignoring the parent's
        /// own circuits, and then walks up until a node has no Parent. A single Indeterminate child
        /// clears both flags and makes the parent Indeterminate as well.
        /// </summary>
        private void SetViewModeToParent(FTTreeNode tree)
        {
            try
            {
                if (tree != null)
                {
                    bool bAllVisible = true;
                    bool bAllHide = true;
                    FTTreeNode parent = tree.Parent;
                    if (parent != null)
                    {
                        foreach (FTTreeNode nd in parent.TreeNodes)
                        {
                            if (nd.m_Display != FTTreeNode.DisplayMode.Hide)
                                bAllHide = false;
                            if (nd.m_Display != FTTreeNode.DisplayMode.Visible)
                                bAllVisible = false;
                            if (!bAllVisible && !bAllHide)
                                break;
                        }
                        if (bAllVisible)
                            parent.m_Display = FTTreeNode.DisplayMode.Visible;
                        else
                            if (bAllHide)
                            parent.m_Display = FTTreeNode.DisplayMode.Hide;
                        else
                            parent.m_Display = FTTreeNode.DisplayMode.Indeterminate;

                        SetViewModeToParent(parent);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Post-order refresh that handles child nodes first and then recomputes this node's
        /// display mode once for each of its circuits. It runs only under SelectSymbol or
        /// force_update. Each circuit call walks to the root, so the work grows with circuit count
        /// times depth.
        /// </summary>
        private void UpdateViewModeToParent(FTTreeNode tree, bool force_update)
        {
            try
            {
                if ((SelectSymbol || force_update) && tree != null)
                {
                    if (tree.TreeNodes != null && tree.TreeNodes.Count > 0)
                    {
                        foreach (FTTreeNode nd in tree.TreeNodes)
                            UpdateViewModeToParent(nd, force_update);
                    }
                    if (tree.Circuits != null)
                    {
                        foreach (FTCircuit circ in tree.Circuits)
                            SetViewModeToParent(circ, tree);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shift again passes the node's current Expanded value, which the mouse-down already
        /// flipped, to SetExpanded. In CircuitMode, releasing over a circuit without a symbol
        /// reference name opens the edit dialog for it.
        /// </summary>
        private void OnBoardMouseUp(object sender, MouseEventArgs e)
        {
            if (SelectedBar == null) return;
            if (m_GrabCircuit != null && m_GrabCircuit == FindHitNode(e.Location, SelectedBar.m_Library))
                m_Mode = EditMode.NormalMode;
            if (m_Mode == EditMode.NormalMode)
            {
                FTTreeNode found = FindHitNode(e.Location, SelectedBar.m_Library);
                if (found != null && Control.ModifierKeys == Keys.Shift)
                    found.SetExpanded(found.Expanded);
            }
            if (m_Mode == EditMode.CircuitMode)
            {
                FTCircuit circ = FindHitCircuit(e.Location, SelectedBar.m_Library);
                if (circ != null && String.IsNullOrEmpty(circ.symbol_ref_name))
                    ModifyCircuit(circ);
            }
            Board.Invalidate();
            ParentWnd.FlushUndoHistory();
        }
        /// <summary>
        /// Edits a circuit's description and object name in a dialog, for non-standard libraries
        /// only, after making that circuit the only selection. The dialog reopens whenever the user
        /// declines a conflict prompt; Cancel leaves the loop.
        /// </summary>
        private void ModifyCircuit(FTCircuit circ)
        {
            if (!SelectedBar.IsStandardLib && circ != null)
            {
                ClearSelection(SelectedBar.m_Library);
                circ.m_SketchState.state = FTComponent.ComponentGraphics.GraphicsMode.Selected;
                SelectedCircuits.Add(circ);
                Board.Invalidate();
                DlgSymbolName dlg = new DlgSymbolName();
                dlg.tbSymbolName.Text = circ.description;
                bool bIsStandard = SelectedBar == StandardSymbolTree;
                // When the sheet is itself a symbol, or this is the standard tree, the object name
                // field is hidden and only the description can change.
                if (SelectedBar.m_SheetIsSymbol || bIsStandard)
                {
                    dlg.tbObjectName.Visible = dlg.lblObjectName.Visible = false;
                }
                else
                {
                    dlg.tbObjectName.Text = circ.file_name;
                }
                while (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The description is written at the start of every OK pass, before any name
                    // checks run.
                    if (circ.description != dlg.tbSymbolName.Text)
                    {
                        circ.description = dlg.tbSymbolName.Text;
                    }
                    SelectedBar.m_FileChanged = true;
                    if (SelectedBar.m_SheetIsSymbol)
                    {
                        break;
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(dlg.tbObjectName.Text))
                        {
                            // An empty object name skips both checks. If the name changes while
                            // the database references the old name, Yes renames that reference and
                            // No reopens the dialog.
                            if (dlg.tbObjectName.Text != circ.file_name && m_MainForm.FindSymbolRef(SelectedBar.file_name, circ.file_name) != null)
                            {
                                if (MessageBox.Show(SharedResources.TransProg("~QuestionChangeSymbolAlthoughDataBaseHasSymbolReference").Replace("#SymbolName#", circ.file_name),
                                                                                        "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    continue;
                                m_MainForm.RenameSymbolRef(SelectedBar.file_name, circ.file_name, dlg.tbObjectName.Text);
                            }

                            // If another circuit already has a profile under the new name, Yes
                            // removes that circuit and No reopens the dialog.
                            if (SelectedBar.HasProfile(dlg.tbObjectName.Text, false) && SelectedBar.m_Library.GetCircuit(dlg.tbObjectName.Text) != circ)
                            {
                                if (MessageBox.Show(SharedResources.TransProg("~QuestionDataBaseOverrideSymbolName").Replace("#SymbolName#", dlg.tbObjectName.Text),
                                                                                        "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    SelectedBar.RemoveProfile(SelectedBar.m_Library.GetCircuit(dlg.tbObjectName.Text));
                                else
                                    continue;
                            }
                        }
                        // The name is written back except on the standard tree, and the symbol
                        // name stored in the component's DKI is then synced to it.
                        if (!bIsStandard)
                            circ.file_name = dlg.tbObjectName.Text;
                        UpdateDKIofSymbolComp(circ);
                    }
                    break; // go to finish
                }
            }
            Board.Invalidate();
            ParentWnd.FlushUndoHistory();
        }
        /// <summary>
        /// Collects top-level components (those with no GroupParent) that are plain components or
        /// OPC components. Only when exactly one exists does its DKI.sym_name take the circuit's
        /// file_name; with zero or several, nothing changes.
        /// </summary>
        private static void UpdateDKIofSymbolComp(FTCircuit circ)
        {
            List<FTComponent> generic_root_components = new List<FTComponent>();
            foreach (FTComponent comp in circ.Components)
                if (comp.GroupParent == null)
                    if (comp.ObjectType == FTObject.ObjectType.Component ||
                        comp.IsOPCComponent)
                        generic_root_components.Add(comp);

            if (generic_root_components.Count == 1)
                generic_root_components[0].DKI.sym_name = circ.file_name;
        }
        /// <summary>
        /// Works only when exactly one circuit is selected.
        /// </summary>
        private void OnModifySymbolClicked(object sender, EventArgs e)
        {
            if (SelectedCircuits.Count == 1)
                ModifyCircuit(SelectedCircuits[0]);
        }
        /// <summary>
        /// For a selected circuit with a positive symbol_ref_id, finds the connector in the owning
        /// project that carries that reference and asks the parent window to locate its component.
        /// </summary>
        private void OnReferSymbolClicked(object sender, EventArgs e)
        {
            try
            {
                if (SelectedCircuits.Count == 1)
                {
                    FTCircuit circ = SelectedCircuits[0];
                    if (circ.symbol_ref_id > 0)
                    {
                        FTProject prj = ParentWnd.FindOwnerProject(circ);
                        if (prj != null)
                        {
                            if (prj.m_Library != null)
                            {
                                FTCircuit parent_circ = null;
                                FTConnector con = prj.FindSymbolReferenceConnector(circ.symbol_ref_id, out parent_circ);
                                if (con != null)
                                    ParentWnd.LocateConnector(con.component);
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Key presses are forwarded to the parent window's accelerator handling.
        /// </summary>
        public void OnLibraryForm_KeyDown(object sender, KeyEventArgs e)
        {
            ParentWnd.ExecuteAccelerator(e.KeyData);
        }
        private void OnLibraryForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Returns early when the parent reports Escape as an accelerator key press; otherwise
            // the Escape character (code 27) runs the parent's escape command.
            if (ParentWnd.IsAcceleratorKeyPressed(Keys.Escape)) return;
            if (e.KeyChar == (Char)27)
                ParentWnd.EscapeCommand();
        }
        /// <summary>
        /// Every circuit in the selected library is made visible again, even in NormalMode. Outside
        /// NormalMode the drag rectangle, cursor, selection, pasted circuits and copy flag are also
        /// reset, the browser is rebuilt, and the mode returns to NormalMode.
        /// </summary>
        public void CancelPaste()
        {
            if (SelectedBar != null && SelectedBar.m_Library != null)
            {
                foreach (FTCircuit circ in SelectedBar.m_Library)
                    circ.m_SketchState.visible = true;
            }
            if (m_Mode != EditMode.NormalMode)
            {
                m_SymbolFileCopying = false;
                m_BubbleRect.Width = m_BubbleRect.Height = 0;
                Cursor = null;
                SelectedCircuits.Clear();
                m_PastedCircuits.Clear();
                InitBrowser0(false);
                m_Mode = EditMode.NormalMode;
                Board.Invalidate();
                ParentWnd.FlushUndoHistory();
            }
        }
        private void OnSymbolForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Exceptions from the shared key handler are swallowed here.
                OnLibraryForm_KeyPress(sender, e);
            }
            catch { }
        }
        private void OnClearFocus(object sender, System.EventArgs e)
        {
            try
            {
                ParentWnd.FlushUndoHistory();
            }
            catch { }
        }
        private void OnMouseClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Always clears the status message. While a symbol file copy is running, the hover, drag
        /// and preview state is kept so the operation can continue outside the board.
        /// </summary>
        private void OnMouseLeave(object sender, EventArgs e)
        {
            m_MainForm.DisplayMessage("");
            if (!m_SymbolFileCopying)
            {
                m_MouseMovePoint = null;
                m_DragPoint = null;
                m_PreviewBrowser.Hide(Board);
                if (m_DroppedForm != null)
                    m_DroppedForm.ReleasePreview();
                m_PreviewPoint = new Point(-1, -1);
                m_SymbolRefCircuit = null;
                Board.Invalidate();
            }
        }
        /// <summary>
        /// Returns true when the wheel event is consumed as zoom, and false when the zoom modifier
        /// is not held or an error occurs. Only the Shift and Control bits are compared, and they
        /// must equal ZoomKey exactly.
        /// </summary>
        public bool ExecMouseWheel(MouseEventArgs e)
        {
            try
            {
                if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == ParentWnd.ZoomKey)
                {
                    // Events arriving within 100 ms of the last handled one are consumed without
                    // zooming, so one fast wheel spin moves at most one step at a time.
                    if (m_Stopwatch.ElapsedMilliseconds < 100)
                        return true; // skip this command
                    m_Stopwatch.Restart();

                    int delta = e.Delta;
                    if (ParentWnd.App3DConfig.m_bInvertScrolling)
                        delta *= -1;

                    // Zoom moves between three levels: half, normal and double. Wheel up goes half
                    // to normal to double, wheel down goes the other way, and at either end
                    // nothing changes; the invert setting swaps the direction.
                    if (delta > 0)
                    {
                        if (m_ZoomRatio == c_fZoomRatioHalf)
                            Zoom(c_fZoomRatioNormal);
                        else if (m_ZoomRatio == c_fZoomRatioNormal)
                            Zoom(c_fZoomRatioDouble);
                    }
                    else
                    {
                        if (m_ZoomRatio == c_fZoomRatioDouble)
                            Zoom(c_fZoomRatioNormal);
                        else if (m_ZoomRatio == c_fZoomRatioNormal)
                            Zoom(c_fZoomRatioHalf);
                    }
                }
                else return false;
            }
            catch { return false; }
            return true;
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            try
            {
                // The wheel event goes to the board's own handler, and the base form handler is
                // not called.
                Board.ExecMouseWheel(e);
            }
            catch { }
        }
        /// <summary>
        /// Adds the library path of each node whose Expanded flag is false, across the whole
        /// subtree.
        /// </summary>
        private void SaveExpanded(List<String> list, FTProject root, FTTreeNode tree)
        {
            try
            {
                if (tree.Expanded == false) list.Add(root.m_Library.GetNodePath(tree));
                if (tree.TreeNodes != null)
                {
                    foreach (FTTreeNode nd in tree.TreeNodes)
                        SaveExpanded(list, root, nd);
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns null when no tab is tagged with the project, or on error. It returns an empty
        /// list when no bar is selected; otherwise it walks the project's own library rather than
        /// the selected bar's.
        /// </summary>
        public List<String> SaveExpanded(FTProject prj)
        {
            try
            {
                foreach (TabPage page in m_WndTab.TabPages)
                    if (page.Tag != null && page.Tag == prj)
                    {
                        List<String> list = new List<String>();
                        if (SelectedBar != null)
                            SaveExpanded(list, prj, prj.m_Library);
                        return list;
                    }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Clears Expanded on nodes whose path is listed and leaves every other node as it is.
        /// Paths are built from the selected bar's library, so the list must come from that same
        /// library.
        /// </summary>
        private void RestoreExpanded(List<String> list, FTTreeNode tree)
        {
            if (list != null && SelectedBar != null)
            {
                if (list.Contains(SelectedBar.m_Library.GetNodePath(tree)))
                    tree.Expanded = false;
                if (tree.TreeNodes != null)
                {
                    foreach (FTTreeNode nd in tree.TreeNodes)
                        RestoreExpanded(list, nd);
                }
            }
        }
        /// <summary>
        /// Adds the library path of every node whose visible flag is false, across the whole
        /// subtree.
        /// </summary>
        private void SaveDisplayMode(List<String> list, FTProject root, FTTreeNode tree)
        {
            try
            {
                if (!tree.visible) list.Add(root.m_Library.GetNodePath(tree));
                if (tree.TreeNodes != null)
                {
                    foreach (FTTreeNode nd in tree.TreeNodes)
                        SaveDisplayMode(list, root, nd);
                }
            }
            catch { }
        }
        /// <summary>
        /// Behaves like the SaveExpanded overload above but records hidden nodes: it returns null
        /// without a matching tab and an empty list without a selected bar.
        /// </summary>
        public List<String> SaveDisplayMode(FTProject prj)
        {
            try
            {
                foreach (TabPage page in m_WndTab.TabPages)
                    if (page.Tag != null && page.Tag == prj)
                    {
                        List<String> list = new List<String>();
                        if (SelectedBar != null)
                            SaveDisplayMode(list, prj, prj.m_Library);
                        return list;
                    }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Hides nodes whose path is listed and never shows any, so nodes missing from the list
        /// keep their current visibility.
        /// </summary>
        private void RestoreDisplayMode(List<String> list, FTTreeNode tree)
        {
            if (list != null && SelectedBar != null)
            {
                if (list.Contains(SelectedBar.m_Library.GetNodePath(tree)))
                    tree.visible = false;
                if (tree.TreeNodes != null)
                {
                    foreach (FTTreeNode nd in tree.TreeNodes)
                        RestoreDisplayMode(list, nd);
                }
            }
        }
        /// <summary>
        /// Uses each node's own path, and the hide list takes precedence over the show list. Nodes
        /// in neither list are left alone, and nothing happens unless both lists are non-null.
        /// </summary>
        private void ApplyRestoredDisplayMode(List<String> hide_list, List<String> show_list, FTTreeNode tree)
        {
            try
            {
                if (hide_list != null && show_list != null && tree != null)
                {
                    if (hide_list.Contains(tree.path))
                        tree.visible = false;
                    else if (show_list.Contains(tree.path))
                        tree.visible = true;
                    if (tree.TreeNodes != null)
                    {
                        foreach (FTTreeNode nd in tree.TreeNodes)
                            ApplyRestoredDisplayMode(hide_list, show_list, nd);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns the visible flag of the node whose path equals folder; the search does not go
        /// below a matching node. Because only a true result stops the sibling loop, a duplicate
        /// path returns true if any match is visible, and a path that is not found returns false.
        /// </summary>
        private bool IsFolderDisplayed(string folder, FTTreeNode tree)
        {
            try
            {
                if (folder != null && tree != null)
                {
                    if (folder == tree.path)
                        return tree.visible;
                    if (tree.TreeNodes != null)
                    {
                        foreach (FTTreeNode nd in tree.TreeNodes)
                            if (IsFolderDisplayed(folder, nd))
                                return true;
                    }
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Stops the symbol-file timer and, if the web library loader is busy, requests its
        /// cancellation.
        /// </summary>
        public void StopWorkerThread()
        {
            m_TimerSymfileChanged.Stop();
            if (m_WebLibLoader.IsBusy)
                m_WebLibLoader.CancelAsync();
        }
        /// <summary>
        /// A user close is cancelled and turned into the main form's command that closes all symbol
        /// boards; other close reasons go through unchanged.
        /// </summary>
        private void OnBoardFormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                m_MainForm.ExecCloseSymbolBoards();
            }
        }
        /// <summary>
        /// Passes the selected components to the parent's MessageBuilder, then shifts them so their
        /// extent starts at (12, 12): an extent at Left 40, Top 25 moves by (-28, -13). They are
        /// then registered as the main form's selection at scale 1.0.
        /// </summary>
        private void CMenuGroupParsing_Click(object sender, EventArgs e)
        {
            if (IsSelectedCircuitExist())
            {
                FTCircuit.List<FTComponent> lstGrouping = new FTCircuit.List<FTComponent>();
                lstGrouping = GetSelectedComponents();
                ParentWnd.MessageBuilder(lstGrouping, null);
                RectangleD rect = FTCircuit.GetRealExtent(lstGrouping);
                FTCircuit.MoveObjects(lstGrouping, new PointD(-rect.Left + 12, -rect.Top + 12), false);
                m_MainForm.RegisterSelectComponents(lstGrouping, null, 1.0, false, false, -1L);
                m_MainForm.FlushUndoHistory();
            }

        }
        /// <summary>
        /// Removes the selected circuits from a non-standard library. All database references are
        /// gathered before any removal so the prompts reflect the state before deletion.
        /// </summary>
        private void MenuItemDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectedBar != null && !SelectedBar.IsStandardLib)
                {
                    // check if this is defined in database
                    List<FTCircuit> selection = GetMinimalArray(SelectedBar.m_Library);
                    HashSet<string> overriden = new HashSet<string>();
                    foreach (FTCircuit circ in selection)
                    {
                        if (ParentWnd.FindSymbolRef(SelectedBar.file_name, circ.file_name) != null)
                            overriden.Add(circ.file_name);
                    }
                    foreach (FTCircuit circ in selection)
                    {
                        // For a referenced circuit, Yes removes it, No keeps it, and Cancel stops
                        // the loop; the file is still marked changed and the selection cleared
                        // afterwards. Unreferenced circuits are removed without asking.
                        if (overriden.Contains(circ.file_name))
                        {
                            DialogResult ans =
                            MessageBox.Show(SharedResources.TransProg("~QuestionChangeSymbolAlthoughDataBaseHasSymbolReference").Replace("#SymbolName#", circ.file_name),
                                                                                    "FluidDraw Professional", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (ans == DialogResult.Cancel)
                                break;
                            if (ans == DialogResult.Yes)
                                SelectedBar.RemoveProfile(circ);
                        }
                        else
                            SelectedBar.RemoveProfile(circ);
                    }
                    SelectedBar.m_FileChanged = true;
                    ClearSelection(SelectedBar.m_Library);
                    InitBrowser0(false);
                    Board.Invalidate();
                    m_MainForm.FlushUndoHistory();
                }
            }
            catch { }
        }
        private void MenuItemPaste_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectedBar != null && !SelectedBar.IsStandardLib)
                {
                    XMLInOut xmlIO = new XMLInOut(ParentWnd.SharedRegistry);
                    // Loaded symbols are flattened into a single component list and become one new
                    // circuit.
                    Dictionary<string, FTCircuit.List<FTComponent>> syms = xmlIO.LoadSymbolLib(1.0, null);
                    if (syms != null && syms.Count > 0)
                    {
                        FTCircuit.List<FTComponent> comps = PritaToCode.FlattenSymbolsAndReconcileIDs(syms);
                        try
                        {
                            // An empty list throws here; the inner catch then skips the append,
                            // but text links are still updated below.
                            FTComponent first = comps[0];
                            FTCircuit.List<FTComponent> other = comps;
                            RectangleD rect = FTCircuit.GetRealExtent(other);
                            // Shifts the components so their extent starts at (16, 16); an extent
                            // at (50, 30) moves by (-34, -14).
                            PointD ptOffset = new PointD(16 - rect.X, 16 - rect.Y);
                            FTCircuit.MoveObjects(other, ptOffset, false);
                            FTCircuit circ = new FTCircuit(ParentWnd.SharedRegistry);
                            circ.Components = other;
                            circ.SetChangedFlag();
                            ClearSelection(SelectedBar.m_Library);
                            circ.m_SketchState.state = FTComponent.ComponentGraphics.GraphicsMode.Selected;
                            SelectedBar.AppendCircuit(circ);
                            SelectedCircuits.Add(circ);
                            SelectedBar.m_FileChanged = true;
                            Board.Invalidate();
                            ParentWnd.FlushUndoHistory();
                        }
                        catch { }
                    }
                    UpdateTextLinks(SelectedBar.m_Library);
                }
            }
            catch { }
        }
        /// <summary>
        /// Clears Expanded on the library root and passes the same value to SetExpanded.
        /// </summary>
        private void OnCollapseAllNodes(object sender, EventArgs e)
        {
            if (SelectedBar != null)
            {
                SelectedBar.m_Library.Expanded = false;
                SelectedBar.m_Library.SetExpanded(false);
            }
            Board.Invalidate();
            ParentWnd.FlushUndoHistory();
        }

        private void OnExpandAllNodes(object sender, EventArgs e)
        {
            if (SelectedBar != null)
            {
                // In an ordinary library the top-level nodes are set and the root is left alone;
                // when the sheet is itself a symbol, the root is set.
                if (SelectedBar.m_SheetIsSymbol == false)
                {
                    if (SelectedBar.m_Library.TreeNodes != null)
                    {
                        foreach (FTTreeNode tree in SelectedBar.m_Library.TreeNodes)
                        {
                            tree.Expanded = true;
                            tree.SetExpanded(true);
                        }
                    }
                }
                else
                {
                    SelectedBar.m_Library.Expanded = true;
                    SelectedBar.m_Library.SetExpanded(true);
                }
            }
            Board.Invalidate();
            ParentWnd.FlushUndoHistory();
        }
        private void OnMenuShow(object sender, CancelEventArgs e)
        {
            // The menu is rebuilt and translated before the trims below, so the trims act on the
            // translated text and leave the customize item with no trailing dots and the other
            // item with exactly three.
            InitBrowser0(true);
            SharedResources.TranslateControls(cmsTree.Items);
            MenuItemCustomize.Text = MenuItemCustomize.Text.TrimEnd(new char[] { '.' });   // WinFormBug: ...->... 
            Person_MenuItem.Text = Person_MenuItem.Text.TrimEnd(new char[] { '.' }) + "..."; // WinFormBug: ...->....
        }

        /// <summary>
        /// Copies the selected circuits into the project held in the menu item's Tag, then switches
        /// to that project's tab. Nothing is copied into a standard library, but the tab still
        /// switches.
        /// </summary>
        private void OnContextMenuLibraryConnect(object sender, EventArgs e)
        {
            try
            {
                if (((ToolStripItem)sender).Tag is FTProject)
                {
                    FTProject prj = (FTProject)((ToolStripItem)sender).Tag;

                    if (!prj.IsStandardLib)
                    {
                        List<FTCircuit> selected = new List<FTCircuit>();
                        // A snapshot is taken because the loop adds each copy to SelectedCircuits,
                        // and enumerating that collection directly while changing it would throw.
                        selected.AddRange(SelectedCircuits);

                        ClearSelection(prj.m_Library);

                        foreach (FTCircuit circ in selected)
                        {
                            FTCircuit.List<FTComponent> other = circ.Clone(true, true, true);
                            FTCircuit newCirc = new FTCircuit(ParentWnd.SharedRegistry);
                            newCirc.Components = other;
                            newCirc.description = circ.description;
                            newCirc.file_name = System.IO.Path.GetFileNameWithoutExtension(circ.file_name);
                            // When the sheet is a symbol, the name comes from a top-level
                            // component with a non-empty DKI.sym_name; if several qualify, the
                            // last one wins.
                            if (SelectedBar.m_SheetIsSymbol)
                            {
                                foreach (FTComponent comp in other)
                                    if (comp.GroupParent == null)
                                        if (comp.ObjectType == FTObject.ObjectType.Component ||
                                            comp.IsOPCComponent)
                                            if (!String.IsNullOrEmpty(comp.DKI.sym_name))
                                                newCirc.file_name = comp.DKI.sym_name;
                            }
                            else
                            {
                                // Declining to override an existing profile returns at once.
                                // Copies already appended stay, but the text-link update, tab
                                // switch and repaint are skipped.
                                if (prj.HasProfile(newCirc.file_name, false))
                                {
                                    if (MessageBox.Show(SharedResources.TransProg("~QuestionDataBaseOverrideSymbolName").Replace("#SymbolName#", newCirc.file_name),
                                                                                            "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                        prj.RemoveProfile(prj.m_Library.GetCircuit(newCirc.file_name));
                                    else
                                        return;
                                }
                            }
                            if (newCirc != null)
                            {
                                newCirc.m_SketchState.state = FTComponent.ComponentGraphics.GraphicsMode.Selected;
                                prj.AppendCircuit(newCirc);
                                SelectedCircuits.Add(newCirc);
                                prj.m_FileChanged = true;
                            }
                        }
                    }

                    UpdateTextLinks(prj.m_Library);

                    foreach (TabPage page in m_WndTab.TabPages)
                        if (page.Tag == prj)
                        {
                            m_WndTab.SelectedTab = page;
                            break;
                        }

                    Board.Invalidate();
                }
            }
            catch { }
        }
        /// <summary>
        /// Refreshed from the shared resources on every paint and read by the node tri-state hit
        /// test.
        /// </summary>
        private double dpi_scale;
        /// <summary>
        /// Set to the content height computed by the last successful paint.
        /// </summary>
        private int m_ExtentHeight;
        private Point m_PreviewPoint;
        /// <summary>
        /// While true, leaving the board keeps the hover and preview state; CancelPaste clears it
        /// when a non-normal mode is cancelled.
        /// </summary>
        private bool m_SymbolFileCopying;
    }
}
