/*
 * Lists .circ and .fsweb files from a set of folders as owner-drawn tiles in a list view, with one
 * group per folder, a cached preview bitmap per file, and optional check boxes that switch a
 * file's visibility on or off. Setup builds the tiles and, on its first watched run, starts folder
 * watchers. The watchers only set flags and a timestamp; a 500 ms timer reads those flags and
 * either rebuilds the list through Setup or just repaints. Visibility is kept in a dictionary
 * keyed by lower-case file name without extension, so files that share a base name share one entry
 * and one check state. A second control lays out a fluid-type combo box, a reset button and seven
 * parameter rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// List view whose CheckToggled flag is raised by the browser while a mouse press toggles a
    /// check box and lowered again when the button is released.
    /// </summary>
    internal class CircuitListView : ListView
    {
        public bool CheckToggled;
        /// <summary>
        /// Write-only; every assignment also empties done, so each press and each release start
        /// with an empty dictionary.
        /// </summary>
        public bool CheckToggledState
        {
            set
            {
                done.Clear();
                CheckToggled = value;
            }
        }
        System.Collections.Generic.Dictionary<ListViewItem, bool> done = new Dictionary<ListViewItem, bool>();
        public CircuitListView()
        {
            // Painting in WM_PAINT into an off-screen buffer keeps tiles from flickering when the
            // whole view is invalidated by the refresh timer.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Without this style the override below is never called.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

        }

        protected override void OnNotifyMessage(System.Windows.Forms.Message m)
        {
            // Notify messages with code 0x14 are not handed to the base handler; every other code
            // is.
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }
    }

    public partial class CircuitBrowser : UserControl
    {
        /// <summary>
        /// Folders from the last Setup call that passed a non-null array; the rebuilds triggered by
        /// the timer and by SetFolderVisible pass null and reuse them.
        /// </summary>
        string[] paths;
        
        /// <summary>
        /// Preview cache keyed by full file path. Entries are disposed when they are evicted, so a
        /// bitmap taken from here must not be kept after ClearPreviews or a watcher change.
        /// </summary>
        private Dictionary<string, System.Drawing.Bitmap> preview_bmps = new System.Collections.Generic.Dictionary<string, System.Drawing.Bitmap>();
        
        public string[] SelectedFiles = new string[0];
        
        public string[] AllFiles = new string[0];
        
        public bool WatchFiles = true;
        
        GalriVia.XMLInOut xml;
        
        /// <summary>
        /// Keyed by folder path. Setup creates it only while it is null, and StopWatching empties
        /// it without setting it to null, so watchers are not created again after StopWatching.
        /// </summary>
        Dictionary<string, System.IO.FileSystemWatcher> fwatchers;

        /// <summary>
        /// Time of the latest watcher event; the timer waits until more than one second has passed
        /// since then before acting.
        /// </summary>
        DateTime last_changed = DateTime.Now;

        /// <summary>
        /// changed asks for a full rebuild (a matching file was created, deleted or renamed, or a
        /// display option changed); any_changed asks only for a repaint after a cached preview was
        /// dropped.
        /// </summary>
        bool changed = false, any_changed = false;

        /// <summary>
        /// Enabled technology folders e.g. PNEU, HYD, ET
        /// </summary>
        public HashSet<string> Technologies { get; set; }

        public bool VisibilityModified = false;

        /// <summary>
        /// Scan files recursively, i.e. include sub-directories
        /// </summary>
        public bool Recursive = false;

        bool showCheckBoxes = false;
        
        bool showHiddenFiles = false;

        private System.ComponentModel.IContainer components;

        private CircuitListView listView;

        private System.Windows.Forms.Timer refreshTimer;

        Dictionary<string, bool> _VisibleFiles;
        
        public Dictionary<string, bool> VisibleFiles
        {
            get
            {
                return _VisibleFiles;
            }
            // Stores a copy, so later edits to the caller's dictionary do not reach the browser;
            // null is ignored and keeps the current dictionary. The getter returns the stored copy
            // itself, which UpdateVisibility and SetFolderVisible change in place.
            set
            {
                if (value != null)
                {
                    _VisibleFiles = new Dictionary<string, bool>(value.Count);
                    foreach (var key in value.Keys)
                    {
                        _VisibleFiles[key] = value[key];
                    }
                }
            }
        }

        public event EventHandler<EventArgs> ItemDoubleClick;

        public event EventHandler<EventArgs> ItemSelectionChanged;

        public event EventHandler<EventArgs> ItemVisibleChanged;

        /// <summary>
        /// Disables and disposes each watcher, then frees all cached previews. Any exception, for
        /// example when no watchers were ever created, is swallowed, and the remaining steps are
        /// skipped.
        /// </summary>
        public void StopWatching()
        {
            try
            {
                foreach (var fw in fwatchers.Values)
                {
                    fw.EnableRaisingEvents = false;
                    fw.Dispose();
                }
                fwatchers.Clear();
                ClearPreviews();
            }
            catch
            { }
        }

        /// <summary>
        /// Side of the check-box square in pixels; with dpi_scale 1.5 it is 24, with 1.0 it is 16.
        /// IsOnCheckBox uses the same value, so drawing and hit testing agree.
        /// </summary>
        int checkBoxSize = (int)(16.0 * SharedResources.dpi_scale);
        System.Drawing.SolidBrush checkBoxBrush = SharedResources.white_brush;
        System.Drawing.Pen checkBoxPen = SharedResources.dark_gray_pen;
        /// <summary>
        /// Half-transparent red and green, with a width of 4 pixels scaled by dpi_scale.
        /// </summary>
        Pen crossPen = new Pen(Color.FromArgb(128, Color.Red), (float)(SharedResources.dpi_scale * 4.0));
        
        Pen tickPen = new Pen(Color.FromArgb(128, Color.Green), (float)(SharedResources.dpi_scale * 4.0));



        public CircuitBrowser()
        {
            InitializeComponent();

            crossPen.SetLineCap(System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.DashCap.Round);
            tickPen.SetLineCap(System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.LineCap.Round, System.Drawing.Drawing2D.DashCap.Round);

        }
        
        public bool ShowCheckBoxes
        {
            get
            {
                return showCheckBoxes;
            }
            // Only sets changed, so the list is rebuilt on a later timer tick, not here. Turning
            // check boxes on also sets VisibilityModified, which nothing in this class sets back
            // to false.
            set
            {
                showCheckBoxes = value;
                changed = true;
                if (showCheckBoxes)
                {
                    VisibilityModified = true;
                }
            }
        }
        
        public bool ShowHiddenFiles
        {
            get
            {
                return showHiddenFiles;
            }
            set
            {
                showHiddenFiles = value;
                changed = true;
            }
        }
        
        /// <summary>
        /// Rebuilds every group and tile from the stored folders while keeping the selection,
        /// records all listed paths, and creates the watchers once. A failure anywhere is
        /// swallowed, and UpdateSelection still runs afterwards.
        /// </summary>
        public void Setup(FTKB kb, string[] p, bool recursive)
        {
            try
            {
                Recursive = recursive;
                // The first call needs a non-null kb; later calls, including the internal ones
                // with null, reuse the existing reader.
                if (xml == null)
                {
                    xml = new GalriVia.XMLInOut(kb);
                }

                // Cleared before the rebuild, so watcher events that arrive during it still mark
                // the list for the next tick.
                changed = false;
                any_changed = false;

                if (p != null)
                {
                    paths = p;
                }

                var js = new System.Collections.Generic.List<ListViewGroup>();
                var ls = new System.Collections.Generic.List<ListViewItem>();
                // Before the first Setup with a non-null array, paths is null; this loop then
                // throws, and the catch leaves the list unchanged.
                foreach (var path in paths)
                {
                    AddFolder(path, js, ls, recursive);
                }

                {
                    // Selection is saved by file path, since the rebuild replaces every
                    // ListViewItem; tiles whose files still exist are selected again below.
                    var sel = new Dictionary<string, bool>(listView.SelectedItems.Count);
                    foreach (ListViewItem item in listView.SelectedItems)
                    {
                        sel.Add((string)item.Tag, true);
                    }

                    // Groups are cleared and added before the items, so each new item finds its
                    // group already in the view.
                    listView.Groups.Clear();
                    listView.Items.Clear();
                    listView.Groups.AddRange(js.ToArray());
                    listView.Items.AddRange(ls.ToArray());
                    
                    {
                        var allPaths = new List<string>(listView.Items.Count);
                        foreach (ListViewItem item in listView.Items)
                        {
                            allPaths.Add((string)item.Tag);
                        }
                        AllFiles = allPaths.ToArray();

                        foreach (ListViewItem item in listView.Items)
                        {
                            if (sel.ContainsKey((string)item.Tag))
                            {
                                item.Selected = true;
                            }
                        }

                        if (WatchFiles && fwatchers == null)
                        {
                            fwatchers = new Dictionary<string, System.IO.FileSystemWatcher>();
                            foreach (var path in paths)
                            {
                                if (!fwatchers.ContainsKey(path))
                                {
                                    var fw = new System.IO.FileSystemWatcher(path);
                                    fw.NotifyFilter = (System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName | System.IO.NotifyFilters.LastWrite);
                                    // Each folder is watched including its subfolders, even when
                                    // Recursive is false.
                                    fw.IncludeSubdirectories = true;
                                    // Events are marshalled onto this control's thread, so
                                    // watcher_Changed, drawing and the timer never touch
                                    // preview_bmps at the same time.
                                    fw.SynchronizingObject = this;
                                    fw.Changed += watcher_Changed;
                                    fw.Created += watcher_Changed;
                                    fw.Deleted += watcher_Changed;
                                    fw.Renamed += watcher_Changed;

                                    fw.EnableRaisingEvents = true;

                                    fwatchers.Add(path, fw);
                                }
                            }

                            // The timer is started only here, so nothing is refreshed
                            // automatically unless watching was enabled on a successful Setup.
                            refreshTimer.Start();
                        }
                    }
                }
            }
            catch
            {
            }
            UpdateSelection();
        }

        public int TileSize
        {
            get
            {
                // Stored in pixels and reported in unscaled units: with dpi_scale 1.5, setting 128
                // gives 192×192 pixels, and reading divides by 1.5 and rounds back to 128.
                return (int)Math.Round(listView.TileSize.Height / SharedResources.dpi_scale);
            }
            set
            {
                var v = (int)Math.Round(value * SharedResources.dpi_scale);
                listView.TileSize = new Size(v, v);
                // Previews are rendered to fit the tile, so they are dropped and rendered again at
                // the new size the next time they are drawn.
                ClearPreviews();
            }
        }
        
        /// <summary>
        /// Marks each selected tile visible and updates its shared entry; the event fires once
        /// afterwards, even when nothing is selected.
        /// </summary>
        public void ShowSelected()
        {
            foreach (ListViewItem item in listView.SelectedItems)
            {
                item.Checked = true;
                UpdateVisibility(item);
            }
            if (ItemVisibleChanged != null)
            {
                ItemVisibleChanged(this, new EventArgs());
            }
        }
        
        public void HideSelected()
        {
            foreach (ListViewItem item in listView.SelectedItems)
            {
                item.Checked = false;
                UpdateVisibility(item);
            }
            if (ItemVisibleChanged != null)
            {
                ItemVisibleChanged(this, new EventArgs());
            }
        }

        public void ToggleSelected()
        {
            foreach (ListViewItem item in listView.SelectedItems)
            {
                item.Checked = !item.Checked;
                UpdateVisibility(item);
            }
            if (ItemVisibleChanged != null)
            {
                ItemVisibleChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Adds one group for the folder and one tile per matching file, then calls itself on each
        /// subfolder when recursive is set. Every subfolder gets its own group, and an empty folder
        /// still adds an empty group.
        /// </summary>
        private void AddFolder(string path, System.Collections.Generic.List<ListViewGroup> groups, List<ListViewItem> items, bool recursive)
        {
            int groupCount = groups.Count;
            int itemCount = items.Count;
            try
            {
                // The technology filter applies only in plain browsing mode; with check boxes or
                // hidden files shown, every technology folder is listed. Technologies must be set
                // before this runs, or the lookup throws and the catch drops the folder.
                if (!ShowCheckBoxes && !ShowHiddenFiles)
                {
                    var t = System.IO.Path.GetFileName(path).ToUpper();
                    if (t == "PNEU" || t == "HYD" || t == "ET")
                    {
                        if (!Technologies.Contains(t))
                        {
                            return;
                        }
                    }
                }

                var caption = System.IO.Path.GetFileName(path);
                var cap = caption.ToUpper();
                // A translation that starts with "~" counts as missing. The caption tries the
                // folder key first ("hyd" becomes "~FolderHYD"), then the technology translation,
                // and for a folder named CIRC the menu text with its trailing dots removed. If all
                // three are missing, the raw folder name is kept.
                var trCap = SharedResources.TransProg("~Folder" + cap);
                if (trCap.StartsWith("~"))
                {
                    trCap = SharedResources.TranslateTechnology(caption);
                }

                if (trCap.StartsWith("~") && caption.ToUpper() == "CIRC")
                {
                    trCap = SharedResources.TransProg("~MenuItemSampleCircuits").TrimEnd(new char[]{'.'});
                }

                if (!trCap.StartsWith("~"))
                {
                    caption = trCap;
                }

                var g = new ListViewGroup(caption);
                groups.Add(g);

                // Only the folder's own files are searched here; subfolders are handled by the
                // recursion below. All .circ files come before all .fsweb files.
                var files_circ = System.IO.Directory.GetFiles(path, "*.circ");
                var files_fsw = System.IO.Directory.GetFiles(path, "*.fsweb");
                
                var files = new List<string>();
                files.AddRange(files_circ);
                files.AddRange(files_fsw);
                foreach (var file in files)
                {
                    var visible = true;
                    if (VisibleFiles != null)
                    {
                        // Visibility is looked up by lower-case base name, so "Pump.circ" and
                        // "pump.fsweb" both use the entry "pump". A name that has no entry counts
                        // as visible.
                        var f = System.IO.Path.GetFileNameWithoutExtension(file).ToLower();
                        if (VisibleFiles.ContainsKey(f) && !VisibleFiles[f])
                        {
                            visible = false;
                        }
                    }
                    
                    // Hidden files are still listed when check boxes or hidden files are shown,
                    // with their check box cleared.
                    if (visible || ShowCheckBoxes || ShowHiddenFiles)
                    {
                        var item = new ListViewItem(System.IO.Path.GetFileNameWithoutExtension(file), g);
                        item.Checked = visible;
                        item.Tag = file;
                        item.ToolTipText = file;
                        items.Add(item);
                    }
                }

                if (recursive)
                {
                    // This local shadows the paths field.
                    var paths = System.IO.Directory.GetDirectories(path);
                    foreach (var p in paths)
                    {
                        AddFolder(p, groups, items, true);
                    }
                }
            }
            catch
            {
                // A failure drops only the groups and items added by this call; folders that were
                // added earlier are kept.
                groups.RemoveRange(groupCount, groups.Count - groupCount);
                items.RemoveRange(itemCount, items.Count - itemCount);
            }
        }

        private void ClearPreviews()
        {
            try
            {
                foreach (var bmp in preview_bmps.Values)
                {
                    bmp.Dispose();
                }
            }
            catch
            { }
            // Runs outside the try, so the cache is emptied even if disposing one bitmap throws.
            preview_bmps.Clear();
        }
        
        /// <summary>
        /// Runs on the UI thread. A content change only drops that file's cached preview and asks
        /// for a repaint when one was cached. Create, delete and rename events ask for a full
        /// rebuild, but only for .circ or .fsweb names; for a rename, e.Name is the new name. Every
        /// event pushes last_changed forward.
        /// </summary>
        private void watcher_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            if (e.ChangeType == System.IO.WatcherChangeTypes.Changed)
            {
                try
                {
                    if (preview_bmps.ContainsKey(e.FullPath))
                    {
                        var bmp = preview_bmps[e.FullPath];
                        preview_bmps.Remove(e.FullPath);
                        bmp.Dispose();
                        any_changed = true;
                    }
                }
                catch
                { }
            }
            else
            {
                if (System.IO.Path.GetExtension(e.Name).ToLower() == ".circ" || System.IO.Path.GetExtension(e.Name).ToLower() == ".fsweb")
                {
                    changed = true;
                }
            }
            last_changed = DateTime.Now;
        }

        /// <summary>
        /// Draws only tiles whose Tag is the path of an existing file; with OwnerDraw on, any other
        /// tile stays blank. A failure while rendering the preview is caught on its own, so the
        /// check box and caption are still drawn.
        /// </summary>
        private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            try
            {
                if (e.Item.Tag is string && System.IO.File.Exists((string)e.Item.Tag))
                {
                    //draw image or preview
                    try
                    {
                        Bitmap bmp = null;
                        if (!preview_bmps.ContainsKey((string)e.Item.Tag))
                        {
                            // The preview is rendered once per path and then taken from the cache.
                            // For a 128×128 tile the requested size is 112×112, and the image is
                            // drawn 8 pixels in from the left and 2 pixels down. White is made
                            // transparent so the selection fill shows through.
                            bmp = xml._f3c82_((string)e.Item.Tag, e.Graphics, e.Bounds.Width - 32 + 16, e.Bounds.Height - 32 + 16);
                            if (bmp != null)
                            {
                                bmp.MakeTransparent(Color.White);
                                preview_bmps.Add((string)e.Item.Tag, bmp);
                            }
                        }
                        else
                        {
                            bmp = preview_bmps[(string)e.Item.Tag];
                        }

                        if (e.Item.Selected)
                        {
                            // The selection fill is drawn before the image so that the image stays
                            // on top of it.
                            e.Graphics.FillRectangle(SharedResources._fee1_, e.Bounds);
                        }

                        if (bmp != null)
                        {
                            e.Graphics.DrawImage(bmp, new Point(e.Bounds.X + 8, e.Bounds.Y + 2));
                            // A 20-pixel band at the bottom, at 192 of 255 opacity, lies over the
                            // image so the caption drawn later stays readable.
                            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(192, SystemColors.Window)), new Rectangle(e.Bounds.Left, e.Bounds.Bottom - 20, e.Bounds.Width, 20));
                        }
                    }
                    catch
                    {
                    }

                    //Draw check box
                    if (ShowCheckBoxes)
                    {
                        int checkSize = checkBoxSize;
                        var lb = e.Bounds;
                        // The box is the top-right square of the tile, checkBoxSize on each side;
                        // IsOnCheckBox tests the same area.
                        var checkBounds = new RectangleD(lb.Right - checkSize, lb.Top, checkSize, checkSize).ToRectangle();
                        e.Graphics.FillRectangle(checkBoxBrush, checkBounds);
                        e.Graphics.DrawRectangle(checkBoxPen, checkBounds);

                        if (!e.Item.Checked)
                        {
                            // The mark is drawn 4 pixels inside each edge: a 16-pixel box leaves
                            // an 8×8 area. A cross means hidden.
                            checkBounds.Inflate(-4, -4);
                            e.Graphics.DrawLine(crossPen, checkBounds.X, checkBounds.Y, checkBounds.Right, checkBounds.Bottom);
                            e.Graphics.DrawLine(crossPen, checkBounds.X, checkBounds.Bottom, checkBounds.Right, checkBounds.Top);
                        }
                        else
                        {
                            checkBounds.Inflate(-4, -4);
                            // The tick goes from the middle of the left edge down to the bottom
                            // centre, then up to the top-right corner.
                            e.Graphics.DrawLine(tickPen, checkBounds.X, checkBounds.Y + checkBounds.Height / 2, checkBounds.Left + checkBounds.Width / 2, checkBounds.Bottom);
                            e.Graphics.DrawLine(tickPen, checkBounds.Left + checkBounds.Width / 2, checkBounds.Bottom, checkBounds.Right, checkBounds.Top);
                        }
                    }

                    e.DrawText(TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.Internal);
                    e.Graphics.DrawRectangle(Pens.Black, e.Bounds);

                }
            }
            catch
            {
            }
        }
        
        private void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            UpdateSelection();
        }

        /// <summary>
        /// Rebuilds SelectedFiles from the current selection and raises ItemSelectionChanged; it is
        /// called for every selection change and after each Setup.
        /// </summary>
        private void UpdateSelection()
        {
            try
            {
                var ls = new List<string>();
                foreach (ListViewItem item in listView.SelectedItems)
                {
                    ls.Add((string)item.Tag);
                }
                SelectedFiles = ls.ToArray();

                if (ItemSelectionChanged != null)
                {
                    ItemSelectionChanged(this, new EventArgs());
                }
            }
            catch
            { }
        }

        /// <summary>
        /// True when the point lies inside the tile and within checkBoxSize of its right and top
        /// edges. With Right 200, Top 100 and size 16, the point (190,110) passes because 190+16 ≥
        /// 200 and 110−16 ≤ 100.
        /// </summary>
        private bool IsOnCheckBox(Point point, ListViewItem circ)
        {
            try
            {
                if (circ != null)
                {
                    if (circ.Bounds.Contains(point))
                    {
                        if (point.X + checkBoxSize >= circ.Bounds.Right)
                        {
                            if (point.Y - checkBoxSize <= circ.Bounds.Top)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch
            { }
            return false;
        }

        private void listView_MouseUp(object sender, MouseEventArgs e)
        {
            // Lowers the flag that the press on a check box raised.
            listView.CheckToggledState = false;
        }

        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (ShowCheckBoxes)
                {
                    var item = listView.HitTest(e.Location);
                    if (item.Item != null && IsOnCheckBox(e.Location, item.Item))
                    {
                        // The check box toggles on mouse down, and only in check-box mode; a press
                        // anywhere else on the tile keeps the normal selection handling.
                        listView.CheckToggledState = true;
                        item.Item.Checked = !item.Item.Checked;
                        UpdateVisibility(item.Item);
                        if (ItemVisibleChanged != null)
                        {
                            ItemVisibleChanged(this, new EventArgs());
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Writes the new check state into the existing visibility entry (an absent name gets no
        /// entry), then copies it to every tile with the same lower-case base name, so one click
        /// updates the .circ and .fsweb variants together.
        /// </summary>
        private void UpdateVisibility(ListViewItem item)
        {
            try
            {
                if (item != null)
                {
                    var p = item.Tag as string;
                    if (p != null)
                    {
                        var i = System.IO.Path.GetFileNameWithoutExtension(p).ToLower();
                        if (VisibleFiles.ContainsKey(i))
                        {
                            VisibleFiles[i] = item.Checked;
                        }
                        foreach (ListViewItem gi in listView.Items)
                        {
                            if (gi.Tag is string)
                            {
                                var gip = (string)gi.Tag;
                                if (System.IO.Path.GetFileNameWithoutExtension(gip).ToLower() == System.IO.Path.GetFileNameWithoutExtension(p).ToLower())
                                {
                                    gi.Checked = item.Checked;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        
        /// <summary>
        /// Sets the visibility of every .circ and .fsweb file under the folder, at any depth and
        /// whatever Recursive is, then rebuilds the list. Names without an entry are skipped.
        /// Nothing happens outside check-box mode, for a missing folder or while VisibleFiles is
        /// null.
        /// </summary>
        public void SetFolderVisible(string path, bool visible)
        {
            try
            {
                if (ShowCheckBoxes && VisibleFiles != null && path != null)
                {
                    if (System.IO.Directory.Exists(path))
                    {
                        var files_circ = System.IO.Directory.GetFiles(path, "*.circ", System.IO.SearchOption.AllDirectories);
                        var files_fsw = System.IO.Directory.GetFiles(path, "*.fsweb", System.IO.SearchOption.AllDirectories);
                        
                        var files = new List<string>();
                        files.AddRange(files_circ);
                        files.AddRange(files_fsw);
                        foreach (var file in files)
                        {
                            var f = System.IO.Path.GetFileNameWithoutExtension(file).ToLower();
                            if (VisibleFiles.ContainsKey(f))
                            {
                                VisibleFiles[f] = visible;
                            }
                        }
                        Setup(null, null, Recursive);
                    }
                }
            }
            catch
            {
            }
        }

        private void listView_MouseClick(object sender, MouseEventArgs e)
        {
        }
        
        /// <summary>
        /// A double click on a check box is ignored, so toggling fast does not open the file.
        /// Otherwise SelectedFiles becomes just that file, without raising ItemSelectionChanged,
        /// and ItemDoubleClick is raised.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                var item = listView.HitTest(e.Location);
                if (item.Item != null)
                {
                    if (ShowCheckBoxes && IsOnCheckBox(e.Location, item.Item))
                    {
                        return;
                    }
                    
                    SelectedFiles = new string[] { (string)item.Item.Tag };
                    if (ItemDoubleClick != null)
                    {
                        ItemDoubleClick(this, new EventArgs());
                    }
                }
            }
            catch
            { }
        }
        
        /// <summary>
        /// Waits for more than one second of quiet after the last event before acting. With events
        /// at 0.0, 0.3 and 0.8 s, the ticks at 1.0 and 1.5 s do nothing and the tick at 2.0 s acts.
        /// A full rebuild takes priority over a repaint and clears both flags through Setup.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            if (changed || any_changed)
            {
                if ((DateTime.Now - last_changed).TotalSeconds > 1)
                {
                    if (changed)
                    {
                        Setup(null, null, Recursive);
                    }
                    else
                    {
                        any_changed = false;
                        listView.Invalidate();
                        listView.Update();
                    }
                }
            }
        }

        /// <summary>
        /// components owns the refresh timer; the list view is disposed as a child control by the
        /// base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks one tile-mode, owner-drawn list view with tooltips enabled, wires its mouse, draw
        /// and selection handlers, and sets the refresh timer to 500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView = new CircuitListView();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.OwnerDraw = true;
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(362, 251);
            this.listView.TabIndex = 0;
            this.listView.TileSize = new System.Drawing.Size(128, 128);
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Tile;
            this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
            this.listView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_MouseUp);
            this.listView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseClick);
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            this.listView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
            this.listView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_ItemSelectionChanged);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // CircuitBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.DoubleBuffered = true;
            this.Name = "CircuitBrowser";
            this.Size = new System.Drawing.Size(362, 251);
            this.ResumeLayout(false);
        }
    }


    /// <summary>
    /// Panel with a fluid-type combo box, a reset button and seven public parameter rows spaced 26
    /// pixels apart from y = 48 to y = 204, with tab order following the vertical order.
    /// </summary>
    public class FluidPropertiesPanel : UserControl
    {
        bool setup = false;

        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.Button resetButton;
        public CompCtrls._c5a_ initialTemperature;
        public CompCtrls._c5a_ densityAt40;
        public CompCtrls._c5a_ densityAt100;
        public CompCtrls._c5a_ viscosityAt40;
        public CompCtrls._c5a_ viscosityAt100;
        public CompCtrls._c5a_ specificHeat;
        public CompCtrls._c5a_ bulkModulus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox fluidTypeComboBox;

        /// <summary>
        /// Write-only; the button starts hidden, and callers show it through this property.
        /// </summary>
        public bool ShowResetButton
        {
            set
            {
                resetButton.Visible = value;
            }
        }
        
        public FluidPropertiesPanel()
        {
            InitializeComponent();

            // The designer code leaves the button visible, so it is hidden here, after
            // InitializeComponent has created it.
            resetButton.Visible = false;
        }

        private void FluidPropertiesPanel_Load(object sender, EventArgs e)
        {
        }
        
        private void fluidTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the rows in a different order from their position on screen; TabIndex and
        /// Location, not the order of creation, decide both the tab order and the layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.resetButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.fluidTypeComboBox = new System.Windows.Forms.ComboBox();
            this.initialTemperature = new CompCtrls._c5a_();
            this.densityAt40 = new CompCtrls._c5a_();
            this.viscosityAt100 = new CompCtrls._c5a_();
            this.bulkModulus = new CompCtrls._c5a_();
            this.viscosityAt40 = new CompCtrls._c5a_();
            this.densityAt100 = new CompCtrls._c5a_();
            this.specificHeat = new CompCtrls._c5a_();
            this.SuspendLayout();
            // 
            // resetButton
            // 
            this.resetButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.resetButton.Location = new System.Drawing.Point(421, 236);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(96, 23);
            this.resetButton.TabIndex = 9;
            this.resetButton.Text = "~ButtonReset";
            this.resetButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "~PhysicalFluidType";
            // 
            // fluidTypeComboBox
            // 
            this.fluidTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.fluidTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fluidTypeComboBox.FormattingEnabled = true;
            this.fluidTypeComboBox.Location = new System.Drawing.Point(208, 19);
            this.fluidTypeComboBox.Name = "fluidTypeComboBox";
            this.fluidTypeComboBox.Size = new System.Drawing.Size(300, 21);
            this.fluidTypeComboBox.TabIndex = 1;
            this.fluidTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.fluidTypeComboBox_SelectedIndexChanged);
            // 
            // initialTemperature
            // 
            this.initialTemperature.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.initialTemperature.AutoSize = true;
            this.initialTemperature.Label = "~InitialFluidTemperature";
            this.initialTemperature.Location = new System.Drawing.Point(6, 48);
            this.initialTemperature.Margin = new System.Windows.Forms.Padding(0);
            this.initialTemperature.Name = "initialTemperature";
            this.initialTemperature.Parameter = null;
            this.initialTemperature.Size = new System.Drawing.Size(511, 24);
            this.initialTemperature.TabIndex = 2;
            this.initialTemperature._f903_ = true;
            this.initialTemperature._f902_ = true;
            // 
            // densityAt40
            // 
            this.densityAt40.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.densityAt40.AutoSize = true;
            this.densityAt40.Label = "~DensityAt40DegreeCelsius";
            this.densityAt40.Location = new System.Drawing.Point(6, 74);
            this.densityAt40.Margin = new System.Windows.Forms.Padding(0);
            this.densityAt40.Name = "densityAt40";
            this.densityAt40.Parameter = null;
            this.densityAt40.Size = new System.Drawing.Size(511, 24);
            this.densityAt40.TabIndex = 3;
            this.densityAt40._f903_ = true;
            this.densityAt40._f902_ = true;
            // 
            // viscosityAt100
            // 
            this.viscosityAt100.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.viscosityAt100.AutoSize = true;
            this.viscosityAt100.Label = "~KinematicViscosityAt100DegreeCelsius";
            this.viscosityAt100.Location = new System.Drawing.Point(6, 152);
            this.viscosityAt100.Margin = new System.Windows.Forms.Padding(0);
            this.viscosityAt100.Name = "viscosityAt100";
            this.viscosityAt100.Parameter = null;
            this.viscosityAt100.Size = new System.Drawing.Size(511, 24);
            this.viscosityAt100.TabIndex = 6;
            this.viscosityAt100._f903_ = true;
            this.viscosityAt100._f902_ = true;
            // 
            // bulkModulus
            // 
            this.bulkModulus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.bulkModulus.AutoSize = true;
            this.bulkModulus.Label = "~MaximumBulkModulus";
            this.bulkModulus.Location = new System.Drawing.Point(6, 204);
            this.bulkModulus.Margin = new System.Windows.Forms.Padding(0);
            this.bulkModulus.Name = "bulkModulus";
            this.bulkModulus.Parameter = null;
            this.bulkModulus.Size = new System.Drawing.Size(511, 24);
            this.bulkModulus.TabIndex = 8;
            this.bulkModulus._f903_ = true;
            this.bulkModulus._f902_ = true;
            // 
            // viscosityAt40
            // 
            this.viscosityAt40.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.viscosityAt40.AutoSize = true;
            this.viscosityAt40.Label = "~KinematicViscosityAt40DegreeCelsius";
            this.viscosityAt40.Location = new System.Drawing.Point(6, 100);
            this.viscosityAt40.Margin = new System.Windows.Forms.Padding(0);
            this.viscosityAt40.Name = "viscosityAt40";
            this.viscosityAt40.Parameter = null;
            this.viscosityAt40.Size = new System.Drawing.Size(511, 24);
            this.viscosityAt40.TabIndex = 4;
            this.viscosityAt40._f903_ = true;
            this.viscosityAt40._f902_ = true;
            // 
            // densityAt100
            // 
            this.densityAt100.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.densityAt100.AutoSize = true;
            this.densityAt100.Label = "~DensityAt100DegreeCelsius";
            this.densityAt100.Location = new System.Drawing.Point(6, 126);
            this.densityAt100.Margin = new System.Windows.Forms.Padding(0);
            this.densityAt100.Name = "densityAt100";
            this.densityAt100.Parameter = null;
            this.densityAt100.Size = new System.Drawing.Size(511, 24);
            this.densityAt100.TabIndex = 5;
            this.densityAt100._f903_ = true;
            this.densityAt100._f902_ = true;
            // 
            // specificHeat
            // 
            this.specificHeat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.specificHeat.AutoSize = true;
            this.specificHeat.Label = "~SpecificHeat";
            this.specificHeat.Location = new System.Drawing.Point(6, 178);
            this.specificHeat.Margin = new System.Windows.Forms.Padding(0);
            this.specificHeat.Name = "specificHeat";
            this.specificHeat.Parameter = null;
            this.specificHeat.Size = new System.Drawing.Size(511, 24);
            this.specificHeat.TabIndex = 7;
            this.specificHeat._f903_ = true;
            this.specificHeat._f902_ = true;
            // 
            // FluidPropertiesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fluidTypeComboBox);
            this.Controls.Add(this.initialTemperature);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.densityAt40);
            this.Controls.Add(this.viscosityAt100);
            this.Controls.Add(this.bulkModulus);
            this.Controls.Add(this.viscosityAt40);
            this.Controls.Add(this.densityAt100);
            this.Controls.Add(this.specificHeat);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FluidPropertiesPanel";
            this.Size = new System.Drawing.Size(520, 262);
            this.Load += new System.EventHandler(this.FluidPropertiesPanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
