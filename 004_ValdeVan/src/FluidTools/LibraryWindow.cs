using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using GalriVia;
namespace FluidTools
{
    public partial class LibraryWindow : Form
    {
        /// <summary>
        /// Closes the selected library tab. With just_check set, it only reports whether closing is
        /// allowed and changes nothing. The standard symbol tree, a tab without an FTProject tag,
        /// an exception, or a declined prompt all give false.
        /// </summary>
        public bool CloseSelectedLibrary(bool just_check)
        {
            if (object.ReferenceEquals(currentLibrary, StandardSymbolTree))
                return false;
            try
            {
                // When there are no tabs the call reports false. When there are tabs but none is
                // selected, it reports true without closing anything.
                if (tabControlLibraries.TabPages.Count < 1)
                    return false;
                TabPage page = tabControlLibraries.SelectedTab;
                if (page != null)
                {
                    if (!(page.Tag is FTProject))
                        return false;
                    if (!just_check)
                    {
                        FTProject project = (FTProject)page.Tag;
                        try
                        {
                            foreach (string data_base in mainFrame._f1ab3_._f1aaf_)
                            {
                                // A database path matches this library when it names the same file
                                // with a .lib extension. The comparison ignores case through
                                // culture-sensitive ToUpper.
                                string lib_file_name = Path.ChangeExtension(data_base, ".lib");
                                if (project.file_name.ToUpper() == lib_file_name.ToUpper())
                                {
                                    // Both No and Cancel abort the close before anything has been
                                    // removed or saved.
                                    if (MessageBox.Show(SharedResources.TransProg("~QuestionCloseCustomDataBase").Replace("|", Environment.NewLine), "FluidDraw Professional", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                                        return false;
                                    // The loop breaks right after removing the entry, because
                                    // continuing to enumerate a list that has just been modified
                                    // would throw.
                                    mainFrame._f1ab3_._f1aaf_.Remove(data_base);
                                    mainFrame._f1c56_();
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // The project goes through SaveLibrary while its tab and watcher still exist;
                        // the tab is removed further below.
                        SaveLibrary(project, false);
                        try
                        {
                            // Only the first project whose node is the parent of this node has its
                            // _f1ecc_ flag cleared.
                            if (project.circuit_tree.IsObjectsToBePlacedFolder)
                            {
                                foreach (FTProject other in mainFrame.Projects)
                                {
                                    if (object.ReferenceEquals(project.circuit_tree.Parent, other.circuit_tree))
                                    {
                                        other._f1ecc_ = false;
                                        break;
                                    }
                                }
                            }
                            else if (!string.IsNullOrEmpty(project.file_name) && GalriVia.Options.FTOptions.OpenCommonLibraryWarning.Value)
                                mainFrame.ReleaseFileLock(project.file_name);
                        }
                        catch
                        {
                        }
                    }
                    if (!just_check)
                    {
                        try
                        {
                            // The watcher is switched off before it is disposed, so no file events
                            // arrive for a tab that is being removed.
                            if (fwatchers.ContainsKey(page))
                            {
                                FileSystemWatcher watcher = fwatchers[page];
                                fwatchers.Remove(page);
                                watcher.EnableRaisingEvents = false;
                                watcher.Dispose();
                            }
                        }
                        catch
                        {
                        }
                        // currentLibrary leaves _fe61_ and is cleared before the page goes, so no code
                        // runs against a stale current library while the tab control changes
                        // selection.
                        _fe61_.Remove(currentLibrary);
                        currentLibrary = null;
                        tabControlLibraries.TabPages.Remove(page);
                        _f3cd_.Invalidate();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public FTProject GetSelectedLibrary()
        {
            try
            {
                // The tab control is read through Invoke when called off the UI thread. Either
                // branch gives null when there are no tabs.
                TabPage page = tabControlLibraries.InvokeRequired
                    ? (TabPage)tabControlLibraries.Invoke(new Func<TabPage>(() => tabControlLibraries.TabCount <= 0 ? null : tabControlLibraries.SelectedTab))
                    : tabControlLibraries.TabCount > 0 ? tabControlLibraries.SelectedTab : null;
                if (page != null && page.Tag is FTProject)
                    return page.Tag as FTProject;
            }
            catch
            {
            }
            return null;
        }
        public void _f135b_(FTProject Project)
        {
            try
            {
                if (Project != null)
                {
                    foreach (TabPage page in tabControlLibraries.TabPages)
                    {
                        if (page != null && page.Tag is FTProject)
                        {
                            FTProject project = (FTProject)page.Tag;
                            // This matches the project itself, or a project with _f4375_ set whose
                            // node is a child of the given project's node. Only the first matching
                            // tab is removed.
                            if (object.ReferenceEquals(project, Project) || project.circuit_tree != null && project._f4375_ && object.ReferenceEquals(project.circuit_tree.Parent, Project.circuit_tree))
                            {
                                TabPage selected_page = tabControlLibraries.SelectedTab;
                                // _f12db_ stays set while the tab is removed. The finally block
                                // clears it again even if the removal throws.
                                _f12db_ = true;
                                tabControlLibraries.TabPages.Remove(page);
                                // Removing a tab can move the selection, so the tab that was
                                // selected before is restored unless it is the one just removed.
                                if (selected_page != null && !object.ReferenceEquals(selected_page, page))
                                    tabControlLibraries.SelectedTab = selected_page;
                                _f12db_ = false;
                                return;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                _f12db_ = false;
            }
        }
        public FTProject SelectLibraryByFileName(string file_name)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                // The comparison ignores case through invariant upper-casing. file_name must not
                // be null, and the first matching tab is selected.
                if (page != null && page.Tag is FTProject && ((FTProject)page.Tag).file_name != null && ((FTProject)page.Tag).file_name.ToUpperInvariant() == file_name.ToUpperInvariant())
                {
                    tabControlLibraries.SelectedTab = page;
                    return (FTProject)page.Tag;
                }
            }
            return null;
        }
        public FTProject SelectLibraryByTitle(string text)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject)
                {
                    FTProject project = (FTProject)page.Tag;
                    // Titles are compared exactly, with case sensitivity. The first tab whose node
                    // text matches wins and is selected.
                    if (project.circuit_tree != null && project.circuit_tree.text != null && project.circuit_tree.text == text)
                    {
                        tabControlLibraries.SelectedTab = page;
                        return project;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup as SelectLibraryByTitle, but the selection is left unchanged.
        /// </summary>
        public FTProject FindLibraryByTitle(string text)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject)
                {
                    FTProject project = (FTProject)page.Tag;
                    if (project.circuit_tree != null && project.circuit_tree.text != null && project.circuit_tree.text == text)
                        return project;
                }
            }
            return null;
        }
        /// <summary>
        /// Collects only the projects that have a node and have _f4375_ set. The result is empty
        /// when there are no such tabs.
        /// </summary>
        public FTProject[] _f135f_()
        {
            List<FTProject> projects = new List<FTProject>();
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject)
                {
                    FTProject project = (FTProject)page.Tag;
                    if (project.circuit_tree != null && project._f4375_)
                        projects.Add(project);
                }
            }
            return projects.ToArray();
        }
        public bool SelectLibrary(FTProject prj)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject && object.ReferenceEquals((FTProject)page.Tag, prj))
                {
                    tabControlLibraries.SelectedTab = page;
                    return true;
                }
            }
            return false;
        }
        public bool ContainsLibraryNode(FTTreeNode node)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject && object.ReferenceEquals(((FTProject)page.Tag).circuit_tree, node))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// This overload matches on the node by reference and selects the tab. FindLibraryByNode does the
        /// same lookup without selecting.
        /// </summary>
        public FTProject SelectLibrary(FTTreeNode node)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject && object.ReferenceEquals(((FTProject)page.Tag).circuit_tree, node))
                {
                    tabControlLibraries.SelectedTab = page;
                    return (FTProject)page.Tag;
                }
            }
            return null;
        }
        public FTProject FindLibraryByNode(FTTreeNode node)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject && object.ReferenceEquals(((FTProject)page.Tag).circuit_tree, node))
                    return (FTProject)page.Tag;
            }
            return null;
        }
        public FTProject FindLibraryByFileName(string file_name)
        {
            foreach (TabPage page in tabControlLibraries.TabPages)
            {
                if (page != null && page.Tag is FTProject && ((FTProject)page.Tag).file_name != null && ((FTProject)page.Tag).file_name.ToUpperInvariant() == file_name.ToUpperInvariant())
                    return (FTProject)page.Tag;
            }
            return null;
        }
        public bool _f1364_(bool just_check)
        {
            // Not available for a library with _f14_ or _f4375_ set, or when there is no current
            // library.
            if (currentLibrary == null || currentLibrary._f14_ || currentLibrary._f4375_)
                return false;
            try
            {
                TabPage page = tabControlLibraries.SelectedTab;
                if (page != null)
                {
                    if (!(page.Tag is FTProject))
                        return false;
                    if (!just_check)
                    {
                        RenameNode(currentLibrary.circuit_tree);
                        _f3cd_.Invalidate();
                    }
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
        public bool _f1365_(bool just_check)
        {
            try
            {
                if (currentLibrary == null || currentLibrary._f14_ || currentLibrary._f4375_)
                    return false;
                TabPage page = tabControlLibraries.SelectedTab;
                if (page != null)
                {
                    FTProject project = page.Tag as FTProject;
                    if (project != null && !project._f14_ && !string.IsNullOrEmpty(project.file_name) && File.Exists(project.file_name))
                    {
                        if (just_check)
                            return true;
                        // _f2f49_ is set before SaveLibrary, so the project is handled as modified.
                        // The file must already exist on disk.
                        project._f2f49_ = true;
                        return SaveLibrary(project, false);
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        public bool _f1366_(bool just_check)
        {
            try
            {
                if (currentLibrary == null || currentLibrary._f4375_ || currentLibrary._f437a_)
                    return false;
                if (currentLibrary != null && !object.ReferenceEquals(currentLibrary, StandardSymbolTree) && currentLibrary._f14_)
                {
                    if (just_check)
                        return GalriVia.Options.FTOptions.OpenCommonLibraryWarning.Value;
                    if (mainFrame.ReleaseFileLock(currentLibrary.file_name))
                    {
                        if (GalriVia.Options.FTOptions.OpenCommonLibraryWarning.Value && mainFrame._f2160_(currentLibrary.file_name, false))
                        {
                            currentLibrary._f14_ = false;
                            tabControlLibraries.SelectedTab.ImageIndex = -1;
                            mainFrame._f1aeb_();
                            return true;
                        }
                    }
                    else
                        mainFrame._f215d_(currentLibrary.file_name, true);
                }
            }
            catch
            {
            }
            return false;
        }
        public bool _f1367_(bool just_check)
        {
            try
            {
                if (currentLibrary == null || currentLibrary._f4375_ || currentLibrary._f437a_)
                    return false;
                if (currentLibrary != null && !object.ReferenceEquals(currentLibrary, StandardSymbolTree) && !currentLibrary._f14_)
                {
                    if (just_check)
                        return GalriVia.Options.FTOptions.OpenCommonLibraryWarning.Value;
                    // Locking happens only if ReleaseFileLock succeeds. Otherwise _f215d_ is called and
                    // the result is false. Tab image index 0 marks the locked state.
                    if (mainFrame.ReleaseFileLock(currentLibrary.file_name))
                    {
                        currentLibrary._f14_ = true;
                        tabControlLibraries.SelectedTab.ImageIndex = 0;
                        mainFrame._f1aeb_();
                        return true;
                    }
                    mainFrame._f215d_(currentLibrary.file_name, true);
                }
            }
            catch
            {
            }
            return false;
        }
        public bool _f1368_(bool just_check)
        {
            if (currentLibrary == null || currentLibrary._f14_)
                return false;
            try
            {
                TabPage page = tabControlLibraries.SelectedTab;
                if (page != null)
                {
                    if (!(page.Tag is FTProject))
                        return false;
                    if (!just_check)
                    {
                        SortTree(currentLibrary.circuit_tree);
                        _f3cd_.Invalidate();
                    }
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
        private void _f1369_(FTTreeNode tree)
        {
            if (tree != null)
            {
                // Snapshots each circuit's draw_rect into screen_rect. A drag then moves circuits
                // relative to where they were when the button went down.
                foreach (FTCircuit circ in tree)
                    circ.page_view.screen_rect = circ.page_view.draw_rect;
            }
        }
        private void _ff61_(FTTreeNode tree)
        {
            foreach (FTCircuit circ in tree)
            {
                circ.page_view.state = Normal;
                foreach (FTComponent comp in circ.Components)
                    comp.GraphProps.state = Normal;
            }
            SelectedCircuits.Clear();
        }
        public void _f136a_(FTCircuit dest_circ)
        {
            try
            {
                if (dest_circ != null && currentLibrary != null && currentLibrary.circuit_tree != null && currentLibrary._f4375_)
                {
                    bool changed = false;
                    // When _f2e71_ holds for the destination, visible circuits that are not in the
                    // Normal state are hidden. Otherwise every circuit is shown again. The repaint
                    // happens only if a visibility flag changed.
                    if (currentLibrary.circuit_tree.Parent._f2e71_(dest_circ))
                    {
                        foreach (FTCircuit circ in currentLibrary.circuit_tree)
                        {
                            if (circ.page_view.state != FTComponent.ComponentGraphics.DrawState.Normal && circ.page_view.visible)
                            {
                                circ.page_view.visible = false;
                                changed = true;
                            }
                        }
                    }
                    else
                    {
                        foreach (FTCircuit circ in currentLibrary.circuit_tree)
                        {
                            if (!circ.page_view.visible)
                            {
                                circ.page_view.visible = true;
                                changed = true;
                            }
                        }
                    }
                    if (changed)
                        _f3cd_.Invalidate();
                }
            }
            catch
            {
            }
        }
        public bool _f136b_(FTCircuit dest_circ, ref FTProject undo_project)
        {
            bool removed = false;
            try
            {
                _fdbf_ = EditMode.NormalMode;
                _fdb7_ = false;
                if (currentLibrary != null && currentLibrary.circuit_tree != null && currentLibrary._f4375_)
                {
                    if (currentLibrary.circuit_tree.Parent._f2e71_(dest_circ))
                    {
                        // Selected circuits are collected first, because removing them from the
                        // tree while enumerating it would break the loop.
                        List<FTCircuit> selected = new List<FTCircuit>();
                        foreach (FTCircuit circ in currentLibrary.circuit_tree)
                        {
                            if (circ.page_view.state == FTComponent.ComponentGraphics.DrawState.Selected)
                                selected.Add(circ);
                        }
                        if (selected.Count > 0)
                        {
                            // The undo copy is taken before anything is removed, and only when at
                            // least one circuit is selected. Otherwise undo_project is left as the
                            // caller passed it.
                            undo_project = new FTProject(currentLibrary.circuit_tree.Clone(false));
                            undo_project._f1e63_ = true;
                        }
                        foreach (FTCircuit circ in selected)
                        {
                            currentLibrary.circuit_tree.RemoveCircuitFromTree(circ);
                            removed = true;
                            // A circuit's file on disk is deleted only after the circuit has left
                            // the tree.
                            if (File.Exists(circ.file_name))
                                File.Delete(circ.file_name);
                        }
                        currentLibrary._f2f49_ = true;
                        _ff61_(currentLibrary.circuit_tree);
                        EnableMenuItems(false);
                    }
                    else
                    {
                        foreach (FTCircuit circ in currentLibrary.circuit_tree)
                            circ.page_view.visible = true;
                    }
                }
                _f3cd_.Invalidate();
            }
            catch
            {
            }
            return removed;
        }
        public void _f136c_(long connector_id)
        {
            try
            {
                foreach (FTProject project in _f135f_())
                {
                    if (project != null && project.circuit_tree != null)
                    {
                        // The selection is cleared in each project that gets searched. Only the
                        // first circuit with the connector id is selected, and the method then
                        // returns.
                        _ff61_(project.circuit_tree);
                        foreach (FTCircuit circ in project.circuit_tree)
                        {
                            if (circ.object_ref_id == connector_id)
                            {
                                circ.page_view.state = FTComponent.ComponentGraphics.DrawState.Selected;
                                EnableMenuItems(false);
                                _f3cd_.Invalidate();
                                return;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        private void _f136d_(object sender, MouseEventArgs e)
        {
            if (toolTipWnd != null)
                toolTipWnd.HideTip();
            ParentWnd.NotifyUserActivity();
            ParentWnd._f1aa0_ = true;
            _fdb7_ = true;
            // A right button press only records the point and enters _e19_. It does no hit testing
            // or selection.
            if ((e.Button & MouseButtons.Right) != 0)
            {
                _fe74_ = e.Location;
                EnableMenuItems(false);
                _fdbf_ = EditMode._e19_;
                return;
            }
            _fdbf_ = EditMode._e15_;
            Point scroll = _f3cd_.AutoScrollPosition;
            // Converts to content coordinates, because AutoScrollPosition is zero or negative once
            // the view scrolls. For example, a click at Y 30 with AutoScrollPosition.Y at -120
            // gives y = 150.
            int x = e.X - scroll.X;
            int y = e.Y - scroll.Y;
            _f12ee_.X = x;
            _f12ee_.Y = y;
            _f12ee_.Width = _f12ee_.Height = 0;
            if (currentLibrary == null)
                return;
            _f1369_(currentLibrary.circuit_tree);
            FTCircuit hit = null;
            if (!currentLibrary.circuit_tree._f431d_)
                hit = _f137d_(new Point(e.X, e.Y), currentLibrary.circuit_tree);
            if (hit == null || hit.page_view.state != Selected)
            {
                // Without Ctrl, the existing selection is dropped unless the click lands on an
                // already selected circuit, or on a hit area of that circuit checked by _f1420_.
                if (Control.ModifierKeys != Keys.Control)
                {
                    if (hit == null || !_f12d9_ || !_f1420_(new Point(e.X, e.Y), hit))
                        _ff61_(currentLibrary.circuit_tree);
                }
            }
            if (hit != null)
            {
                if (_f12d9_ && _f1420_(new Point(e.X, e.Y), hit))
                {
                    hit.page_view.invalid = !hit.page_view.invalid;
                    _f1423_(hit, currentLibrary.circuit_tree);
                }
                else
                {
                    // Ctrl-click toggles the circuit. A plain click always selects it and enters
                    // drag mode _e13_.
                    hit.page_view.state = hit.page_view.state == Normal || Control.ModifierKeys != Keys.Control ? Selected : Normal;
                    if (hit.page_view.state == Selected)
                    {
                        _fdbf_ = EditMode._e13_;
                        if (!SelectedCircuits.Contains(hit))
                            SelectedCircuits.Add(hit);
                    }
                    else if (SelectedCircuits.Contains(hit))
                        SelectedCircuits.Remove(hit);
                }
                _fdb7_ = true;
            }
            else if ((dragNode = FindHitNode(e.Location, currentLibrary.circuit_tree)) != null)
            {
                // Only a subnode of an unlocked library starts mode _e59_. The root node, or any
                // node of a library with _f14_ set, falls back to NormalMode.
                if (!currentLibrary._f14_ && !object.ReferenceEquals(dragNode, currentLibrary.circuit_tree))
                {
                    _fdb7_ = true;
                    _fdbf_ = EditMode._e59_;
                }
                else
                {
                    _fdb7_ = false;
                    _fdbf_ = EditMode.NormalMode;
                }
            }
            // _f12ed_ becomes the list of circuits to drag, copied from the selection as it stands
            // after this click.
            _f12ed_.Clear();
            _f12ed_.AddRange(SelectedCircuits);
            _f3cd_.Invalidate();
            EnableMenuItems(false);
        }
        public void _f136e_(Point offset)
        {
            _fdbf_ = EditMode._e13_;
            _fdb7_ = true;
            // The offset is scaled into view pixels. For example, offset X 10 at zoom 1.5 gives
            // 15.
            _f12ee_ = new Rectangle((int)(offset.X * zoom), (int)(offset.Y * zoom), 0, 0);
        }
        private void SelectObjects(FTTreeNode tree, Point scroll_offset, Rectangle draw_rect)
        {
            try
            {
                if (tree._f431d_)
                    return;
                if (tree.Circuits != null)
                {
                    foreach (FTCircuit circ in tree.Circuits)
                    {
                        // Each circuit's rectangle is scaled and shifted into the same screen
                        // space as the frame. For example, draw_rect.X 100 at zoom 2 with scroll X
                        // -50 gives 150.
                        Rectangle circuit_rect = new Rectangle((int)(circ.page_view.draw_rect.X * zoom + scroll_offset.X), (int)(circ.page_view.draw_rect.Y * zoom + scroll_offset.Y), (int)(circ.page_view.draw_rect.Width * zoom), (int)(circ.page_view.draw_rect.Height * zoom));
                        if (draw_rect.IntersectsWith(circuit_rect))
                        {
                            // Circuits inside the frame take the temporary states _f12df_ or
                            // _f12e0_. Leaving the frame restores Normal or Selected, so the frame
                            // can shrink again before the button is released.
                            if (circ.page_view.state == Normal)
                                circ.page_view.state = _f12df_;
                            if (circ.page_view.state == Selected)
                                circ.page_view.state = _f12e0_;
                        }
                        else
                        {
                            if (circ.page_view.state == _f12df_)
                                circ.page_view.state = Normal;
                            if (circ.page_view.state == _f12e0_)
                                circ.page_view.state = Selected;
                        }
                    }
                }
                if (tree.TreeNodes != null)
                {
                    foreach (FTTreeNode node in tree.TreeNodes)
                        SelectObjects(node, scroll_offset, draw_rect);
                }
            }
            catch
            {
            }
        }
        private void _f1372_(object sender, MouseEventArgs e)
        {
            Point scroll = _f3cd_.AutoScrollPosition;
            int x = e.X - scroll.X;
            int y = e.Y - scroll.Y;
            if (currentLibrary == null)
                return;
            ParentWnd.NotifyMessageProcessing();
            if (_fdbf_ == EditMode._e59_)
            {
                // In mode _e59_, only the height follows the mouse.
                _f12ee_.Height = y - _f12ee_.Y;
                _f3cd_.Invalidate();
                _f3cd_.Update();
                return;
            }
            if (!currentLibrary.circuit_tree._f431d_)
            {
                FTCircuit hit = _f137d_(new Point(e.X, e.Y), currentLibrary.circuit_tree);
                if (hit != null)
                {
                    if (_f12d9_ && _f1420_(new Point(e.X, e.Y), hit))
                        return;
                    try
                    {
                        if (hit.file_name != null)
                        {
                            try
                            {
                                // If the path cannot be parsed, the raw file name is shown
                                // instead.
                                mainFrame._f1c9f_(Path.GetFileNameWithoutExtension(hit.file_name));
                            }
                            catch
                            {
                                mainFrame._f1c9f_(hit.file_name);
                            }
                        }
                        else
                            mainFrame._f1c9f_("");
                    }
                    catch
                    {
                    }
                    // Hovering a circuit clears the hovered node. The tooltip text changes only
                    // when the hovered circuit changes and no button drag is active.
                    _f1371_ = null;
                    if (!object.ReferenceEquals(_f1370_, hit) && !_fdb7_)
                    {
                        try
                        {
                            string description = hit.description;
                            // Each comma, together with any spaces after it, becomes a line break.
                            // For example, "Valve, 3/2" shows as two lines.
                            description = Regex.Replace(description, ",\\s*", Environment.NewLine);
                            // The tooltip window is rebuilt when HasShownText is set. Right-to-left
                            // layout is chosen from the text.
                            if (toolTipWnd != null && toolTipWnd.HasShownText)
                            {
                                toolTipWnd.Dispose();
                                toolTipWnd = new ToolTipWnd(this, SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7));
                                if (TextDirection.IsAnyCharacterRightToLeft(description))
                                    toolTipWnd.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                            }
                            toolTipWnd.ShowText(description);
                        }
                        catch
                        {
                        }
                        _f1370_ = hit;
                    }
                }
                else
                {
                    mainFrame._f1c9f_("");
                    _f1370_ = null;
                    FTTreeNode node = FindHitNode(new Point(e.X, e.Y), currentLibrary.circuit_tree);
                    if (node != null)
                    {
                        if (!object.ReferenceEquals(_f1371_, node))
                        {
                            if (toolTipWnd != null && toolTipWnd.HasShownText)
                            {
                                toolTipWnd.Dispose();
                                toolTipWnd = new ToolTipWnd(this, SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7));
                            }
                            toolTipWnd.ShowText(node.text);
                            _f1371_ = node;
                        }
                    }
                    else
                        _f1371_ = null;
                }
            }
            // The tooltip is hidden once neither a circuit nor a node is under the mouse.
            if (_f1370_ == null && _f1371_ == null && toolTipWnd != null)
                toolTipWnd.HideTip();
            if (_fdbf_ == EditMode._e15_)
            {
                _f12ee_.Width = x - _f12ee_.X;
                _f12ee_.Height = y - _f12ee_.Y;
                Rectangle selection = _f12ee_;
                // The frame is kept in content coordinates and shifted by the scroll position to
                // match the screen-space circuit rectangles.
                selection.Offset(scroll);
                // A frame dragged left or up has a negative size and is flipped. For example,
                // start X 200 with mouse at 150 gives width -50, which becomes X 150 and width 50.
                if (selection.Width < 0)
                {
                    selection.X += selection.Width;
                    selection.Width = -selection.Width;
                }
                if (selection.Height < 0)
                {
                    selection.Y += selection.Height;
                    selection.Height = -selection.Height;
                }
                SelectObjects(currentLibrary.circuit_tree, scroll, selection);
                _f3cd_.Invalidate();
                _f3cd_.Update();
                return;
            }
            if (_fdbf_ == EditMode._e13_ && _f12ed_.Count > 0)
            {
                DrawingView editor = ParentWnd.FindDrawingViewAtPoint(_f3cd_.PointToScreen(e.Location));
                // An editor whose _f2dcc_ is nonzero does not accept the drop, so the drag stays
                // in this window.
                if (editor != null && (int)editor._fdac_._f2dcc_ != 0)
                    return;
                if (editor != null && !editor._fe6d_())
                {
                    // Mouse capture passes from this window to the editor, which continues the
                    // drag with cloned components.
                    SetCapture(false);
                    FTCircuit.ComponentList<FTComponent> components = CollectSelectedComponents();
                    ParentWnd.AddMissingStandardAttributes(components, editor._fdac_);
                    if (SharedResources._f3369_(SharedResources._f3363_.CustomProductDataBase))
                    {
                        try
                        {
                            if (!currentLibrary._f14_ && ParentWnd._f1ab3_ != null && ParentWnd._f1ab3_._f1aaf_ != null)
                            {
                                foreach (string data_base in ParentWnd._f1ab3_._f1aaf_)
                                {
                                    // Components dragged from a library that belongs to a custom
                                    // database get that database's name in lower case. The paths
                                    // are compared without regard to case.
                                    if (string.Compare(Path.ChangeExtension(data_base, ".lib"), currentLibrary.file_name, true) == 0)
                                    {
                                        string data_base_name = Path.GetFileNameWithoutExtension(data_base).ToLowerInvariant();
                                        foreach (FTComponent comp in components)
                                            comp.DKI._f1c96_ = data_base_name;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    ParentWnd._f1a9f_ = !currentLibrary._f14_;
                    // The drop position is converted back from view pixels to unzoomed units.
                    editor._fe6e_(components, new Point((int)(_f12ee_.X / zoom), (int)(_f12ee_.Y / zoom)), 1d, currentLibrary != null && currentLibrary._f4375_, object.ReferenceEquals(currentLibrary, StandardSymbolTree));
                    editor.SetCapture(true);
                    _f3cd_.Invalidate();
                    _f3cd_.Update();
                    return;
                }
                if (_f12ed_.Count > 0)
                {
                    // The mouse travel is divided by zoom and truncated per circuit. For example,
                    // 30 pixels at zoom 2 moves each circuit 15 units from its snapshot.
                    double dx = (x - _f12ee_.X) / zoom;
                    double dy = (y - _f12ee_.Y) / zoom;
                    foreach (FTCircuit circ in _f12ed_)
                    {
                        circ.page_view.draw_rect.X = circ.page_view.screen_rect.X + (int)dx;
                        circ.page_view.draw_rect.Y = circ.page_view.screen_rect.Y + (int)dy;
                    }
                }
                _f3cd_.Invalidate();
                _f3cd_.Update();
            }
            FTTreeNode owner = FindOwnerNode(new Point(e.X, e.Y), currentLibrary.circuit_tree);
            // The view is repainted only when the node under the mouse changes.
            if (!object.ReferenceEquals(owner, _f12ec_))
            {
                _f12ec_ = owner;
                _f3cd_.Invalidate();
            }
        }
        public bool IsCurrentLibraryReadOnly()
        {
            return currentLibrary == null || currentLibrary._f14_;
        }
        public void _fe6e_(FTCircuit.ComponentList<FTComponent> list, Point offset, double old_basic_unit)
        {
            _f12ed_ = new List<FTCircuit>(1);
            // Wraps the components in a single new circuit that becomes the drag list, rescaled
            // from old_basic_unit to 1.
            FTCircuit circ = new FTCircuit(ParentWnd._f132f_, list);
            circ.basic_unit = old_basic_unit;
            circ.ChangeBasicUnit(1d, false);
            _f12ed_.Add(circ);
            _fdbf_ = EditMode._e13_;
            _fdb7_ = true;
            _f12ee_ = new Rectangle((int)(offset.X * zoom), (int)(offset.Y * zoom), 0, 0);
            Point scroll = _f3cd_.AutoScrollPosition;
            int scroll_x = scroll.X;
            int scroll_y = scroll.Y;
            // The initial rectangle is a square with side _f12f1_ times _f12f0_, placed at the
            // drop point adjusted by the scroll position.
            Rectangle draw_rect = new Rectangle(_f12ee_.X + scroll_x, _f12ee_.Y + scroll_y, (int)(_f12f1_ * _f12f0_), (int)(_f12f1_ * _f12f0_));
            circ.page_view.screen_rect = circ.page_view.draw_rect = draw_rect;
            if (currentLibrary != null && currentLibrary.circuit_tree != null && currentLibrary._f4375_)
            {
                foreach (FTComponent comp in circ.Components)
                {
                    // For libraries with _f4375_ set, the circuit takes the id and designation of
                    // the first component that has a connector with _f3a98_ set.
                    FTConnector connector = comp.GetVirtualConnector();
                    if (connector != null && connector._f3a98_ != null)
                    {
                        circ.object_ref_id = connector._f3a98_._f3a7d_;
                        circ.description = connector.designation;
                        break;
                    }
                }
                foreach (FTCircuit tree_circ in currentLibrary.circuit_tree)
                    tree_circ.page_view.visible = true;
            }
        }
        public FTCircuit.ComponentList<FTComponent> CollectSelectedComponents()
        {
            FTCircuit.ComponentList<FTComponent> list = new FTCircuit.ComponentList<FTComponent>();
            FTComponent.ComponentGraphics.LayerInfo.ExtentOptions extent_options = new FTComponent.ComponentGraphics.LayerInfo.ExtentOptions(true, true, true, true, true, true, true);
            Point scroll = _f3cd_.AutoScrollPosition;
            int scroll_x = scroll.X;
            int scroll_y = scroll.Y;
            try
            {
                foreach (FTCircuit circ in SelectedCircuits)
                {
                    // The extent is measured before cloning. It is used to center the components
                    // inside the circuit's rectangle.
                    RectangleD extent = circ.GetRealExtent(extent_options);
                    if (circ.Components != null)
                    {
                        FTCircuit.ComponentList<FTComponent> clone = circ.Clone(true, true, true);
                        foreach (FTComponent comp in clone)
                        {
                            if (comp._f397e_ == null)
                            {
                                comp.GraphProps.state = Selected;
                                // Only components without _f397e_ are repositioned. Their origin
                                // is shifted so the extent is centered in the snapshot rectangle
                                // and the scroll offset is removed.
                                comp.GraphProps.origin = new PointD(
                                    comp.GraphProps.origin.X - extent.X + circ.page_view.screen_rect.X + circ.page_view.draw_rect.Width / 2 - extent.Width / 2d - scroll_x,
                                    comp.GraphProps.origin.Y - extent.Y + circ.page_view.screen_rect.Y + circ.page_view.draw_rect.Height / 2 - extent.Height / 2d - scroll_y);
                            }
                            // Before-move origin, extent and layer references are stored so that
                            // the receiving editor can move the clones relative to these values.
                            comp.GraphProps._f3603_ = comp.GraphProps.origin;
                            comp.GraphProps._f3604_ = comp.GraphProps.extent;
                            if (circ.object_ref_id > 0L)
                            {
                                FTConnector connector = comp.GetVirtualConnector();
                                if (connector != null && connector._f3a98_ != null)
                                    connector._f3a98_._f3a7d_ = circ.object_ref_id;
                            }
                            foreach (FTComponent.ComponentGraphics.LayerInfo layer in comp.GraphProps.Layers)
                            {
                                layer.reference_x_before_move = layer.reference_x;
                                layer.reference_y_before_move = layer.reference_y;
                            }
                        }
                        list.AddRange(clone);
                    }
                }
            }
            catch
            {
            }
            return list;
        }
        /// <summary>
        /// Commits a frame selection. _f12df_ becomes Selected and _f12e0_ becomes Normal, and
        /// SelectedCircuits is kept in step. The repaint happens only when something changed.
        /// </summary>
        private void _f1376_(FTTreeNode tree)
        {
            if (tree == null)
                return;
            bool changed = false;
            foreach (FTCircuit circ in tree)
            {
                if (circ.page_view.state == _f12df_)
                {
                    if (circ.page_view.state != Selected)
                    {
                        circ.page_view.state = Selected;
                        if (!SelectedCircuits.Contains(circ))
                            SelectedCircuits.Add(circ);
                        changed = true;
                    }
                }
                else if (circ.page_view.state == _f12e0_ && circ.page_view.state != Normal)
                {
                    circ.page_view.state = Normal;
                    if (SelectedCircuits.Contains(circ))
                        SelectedCircuits.Remove(circ);
                    changed = true;
                }
            }
            if (changed)
                EnableMenuItems(false);
        }
        private ToolTipWnd toolTipWnd;
        private FTTreeNode _f12ec_;
        private List<FTCircuit> _f12ed_ = new List<FTCircuit>();
        private Rectangle _f12ee_;
        private FTCircuit _f1370_;
        private FTTreeNode _f1371_;
        private bool _fdb7_;
        private LibraryWindow.EditMode _fdbf_;
        private Point _fe74_;
    }
}
