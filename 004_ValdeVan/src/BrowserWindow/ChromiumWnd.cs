/*
 * Hosts an embedded Chromium browser next to a tree of help books in a Windows Forms window. The
 * constructor picks the language folder and opens or reuses the packed page database in its
 * html.db. It then gives the book tree the LoadHTML, LoadUrl and zoom callbacks and calls
 * ShowBrowser(true) to create the browser inside DrawPanel. Browser navigation events go back to
 * the book tree, which may cancel them; a URL with the open marker runs the open callback instead.
 * The splitter handlers resize the two panels by hand, and the close callback runs when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalriVia;
using FTHtmlBrowserLib;
using System.Drawing;

namespace BrowserWindow
{
    #region ChromiumWnd
    public class ChromiumWnd : System.Windows.Forms.Form
    {
        #region Private Variables

        /// <summary>
        /// Null until ShowBrowser(true) creates it, and null again after ShowBrowser(false);
        /// LoadHTML, LoadUrl and both zoom paths use it without a null check.
        /// </summary>
        private FTHtmlBrowserLib.ChromiumBrowser browser;

        /// <summary>
        /// Compared with the Shift and Control bits of the held modifier keys, so wheel zoom works
        /// only when exactly that combination is down; Alt is masked out and does not block it.
        /// </summary>
        private Keys ZoomKey = Keys.Control;

        private GalriVia.PackedBinary packed_db = null;
        /// <summary>
        /// Replaced by the constructor argument, and set back to this value when the folder for the
        /// requested language does not exist.
        /// </summary>
        private string _base_dir = "enus";
        private string _help_index = null;
        /// <summary>
        /// Full path of the language folder, HtmlDirectory joined with the lower-cased base dir;
        /// html.db is looked up inside it.
        /// </summary>
        private string language_dir = null;

        /// <summary>
        /// Run with this form when a navigated URL contains the open marker; when it is null such
        /// URLs are not cancelled.
        /// </summary>
        private CloseCallBackDelegate m_open_delegate = null;
        private CloseCallBackDelegate m_close_delegate = null;
        private bool m_MouseWheelZoomReversed = false;
        public string circuit_file_name = null;

        private Panel clone_base_panel;
        private Point splitter_mouse_position;
        /// <summary>
        /// True from a splitter MouseDown until MouseUp or loss of mouse capture; MouseMove resizes
        /// the panels only while it is set.
        /// </summary>
        private bool captureSplitterMove = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel DrawPanel;
        private System.Windows.Forms.Panel DidaTreeViewPanel;
        private System.Windows.Forms.Splitter Splitter;
        private HTMLBooksCtrl.BooksTreeView booksTreeView;

        #endregion

        #region Delegate Definitions
        public delegate void CloseCallBackDelegate(Form form);
        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Multiplies or divides the browser zoom by 1.25 for a positive or negative direction and
        /// resets it to 1.0 for zero, returning the new factor. From 1.0, direction 1 gives 1.25
        /// and direction -1 gives 0.8. If reading the factor throws, nothing is set and 1.0 is
        /// returned.
        /// </summary>
        public double zoom(int zoom_direction)
        {
            double current_zoom = 1.0;
            try
            {
                // The current factor is read with a 100 millisecond TimeSpan argument before it is
                // scaled.
                current_zoom = (double)browser.GetZoomFactor(new TimeSpan(0, 0, 0, 0, 100));
                if (zoom_direction < 0)
                    browser.SetZoomFactor(current_zoom /= 1.25);
                else if (zoom_direction > 0)
                    browser.SetZoomFactor(current_zoom *= 1.25);
                else
                    browser.SetZoomFactor(current_zoom = 1.0);
            }
            catch { }

            return current_zoom;
        }

        public ChromiumWnd(string title, PackedBinary packed_db, HashSet<string> books, CloseCallBackDelegate open_delegate, 
            CloseCallBackDelegate close_delegate, Keys ZoomKey, bool MouseWheelZoomReversed, bool show_books, string base_dir,
            string help_index, bool ShowDidaExplanations)
        {
            InitializeComponent();
            if (SharedResources.AppIcon != null)
            {
                this.Icon = SharedResources.AppIcon;
            }
            m_open_delegate = open_delegate;
            m_close_delegate = close_delegate;
            this.ZoomKey = ZoomKey;
            m_MouseWheelZoomReversed = MouseWheelZoomReversed;
            _base_dir = base_dir;
            _help_index = help_index;
            // Lower-casing keeps the folder name the same whatever case the caller passes, for
            // example "ENUS" and "enus" both map to the enus folder.
            language_dir = Path.Combine(SharedResources.HtmlDirectory, _base_dir.ToLower());
            if (!Directory.Exists(language_dir))
            {
                _base_dir = "enus";
                language_dir = Path.Combine(SharedResources.HtmlDirectory, _base_dir.ToLower());
            }
            string html_db_path = Path.Combine(language_dir, "html.db");

            if (!string.IsNullOrEmpty(title))
                this.Text = title;

            try
            {
                if (File.Exists(html_db_path))
                {
                    // A database the caller already opened is reused only when its file name
                    // matches this language's html.db, compared without regard to case; otherwise
                    // a new one is opened from that path.
                    if ((packed_db != null) && (packed_db.FileName.ToUpper()==html_db_path.ToUpper()))
                        this.packed_db = packed_db;
                    else
                        this.packed_db = new PackedBinary(html_db_path);
                }
            }
            catch
            {
                // A database that fails to open leaves the form without one, so the tree panel is
                // collapsed below.
                this.packed_db = null;
            }

            booksTreeView.SetBrowserPanel(DrawPanel);
            // The tree view gets this form's LoadHTML, LoadUrl and zoom as callbacks; LoadHTML and
            // LoadUrl need the browser, which only exists after ShowBrowser(true) at the end of
            // the constructor.
            booksTreeView.Setup(this.packed_db, language_dir, books, help_index, show_books, null,
                new HTMLBooksCtrl.BooksTreeView.LoadHTMLDelegate(LoadHTML),new HTMLBooksCtrl.BooksTreeView.LoadUrlDelegate(LoadUrl),null, new HTMLBooksCtrl.BooksTreeView.SetZoomDirectionDelegate(zoom), ShowDidaExplanations);
            // Without a packed database holding pages there is no book tree: its panel is
            // collapsed, the splitter is hidden and the browser fills the form.
            if (this.packed_db == null || this.packed_db.Count == 0)
            {
                DidaTreeViewPanel.Width = 0;
                Splitter.Visible = false;
                DrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            }

            this.ShowBrowser(true);
        }

        /// <summary>
        /// Hides DrawPanel around a suspend and resume of layout and then shows it again, so it is
        /// shown anew once the form first loads.
        /// </summary>
        private void ChromiumWnd_Load(object sender, EventArgs e)
        {
            DrawPanel.Visible = false;
            this.SuspendLayout();
            this.ResumeLayout();
            DrawPanel.Visible = true;
        }

        /// <summary>
        /// Hands the closed form to the caller's close callback, if one was given.
        /// </summary>
        private void ChromiumWnd_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_close_delegate != null)
                m_close_delegate(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out DrawPanel filling the form and a 265 pixel tree panel docked right, with a 10
        /// pixel splitter on its left edge; every splitter mouse event is wired to the handlers
        /// below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ChromiumWnd));
            this.DrawPanel = new System.Windows.Forms.Panel();
            this.DidaTreeViewPanel = new System.Windows.Forms.Panel();
            this.Splitter = new System.Windows.Forms.Splitter();
            this.booksTreeView = new HTMLBooksCtrl.BooksTreeView();
            this.DidaTreeViewPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DrawPanel
            // 
            this.DrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DrawPanel.Location = new System.Drawing.Point(0, 0);
            this.DrawPanel.Name = "DrawPanel";
            this.DrawPanel.Size = new System.Drawing.Size(680, 663);
            this.DrawPanel.TabIndex = 0;
            // 
            // DidaTreeViewPanel
            // 
            this.DidaTreeViewPanel.BackColor = System.Drawing.SystemColors.Control;
            this.DidaTreeViewPanel.Controls.Add(this.booksTreeView);
            this.DidaTreeViewPanel.Controls.Add(this.Splitter);
            this.DidaTreeViewPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.DidaTreeViewPanel.Location = new System.Drawing.Point(680, 0);
            this.DidaTreeViewPanel.Name = "DidaTreeViewPanel";
            this.DidaTreeViewPanel.Size = new System.Drawing.Size(265, 663);
            this.DidaTreeViewPanel.TabIndex = 10;
            // 
            // Splitter
            // 
            this.Splitter.BackColor = System.Drawing.SystemColors.Control;
            this.Splitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Splitter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Splitter.Location = new System.Drawing.Point(0, 0);
            this.Splitter.Margin = new System.Windows.Forms.Padding(0);
            this.Splitter.Name = "Splitter";
            this.Splitter.Size = new System.Drawing.Size(10, 663);
            this.Splitter.TabIndex = 11;
            this.Splitter.TabStop = false;
            this.Splitter.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseDoubleClick);
            this.Splitter.MouseCaptureChanged += new System.EventHandler(this.Splitter_MouseCaptureChanged);
            this.Splitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseDown);
            this.Splitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            this.Splitter.MouseLeave += new System.EventHandler(this.Splitter_MouseLeave);
            this.Splitter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseMove);
            this.Splitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Splitter_MouseUp);
            // 
            // booksTreeView
            // 
            this.booksTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.booksTreeView.Location = new System.Drawing.Point(10, 0);
            this.booksTreeView.Name = "booksTreeView";
            this.booksTreeView.Size = new System.Drawing.Size(255, 663);
            this.booksTreeView.TabIndex = 12;
            // 
            // ChromiumWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(945, 663);
            this.Controls.Add(this.DrawPanel);
            this.Controls.Add(this.DidaTreeViewPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "ChromiumWnd";
            this.Text = "ChromiumWnd";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChromiumWnd_FormClosed);
            this.Load += new System.EventHandler(this.ChromiumWnd_Load);
            this.DidaTreeViewPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Chromium Browser Initialization
        public void ShowBrowser(bool show)
        {
            // The current directory is switched to the browser directory (the bin folder, beside the
            // browser's native files) only while the control is created. The finally block restores it even when creation throws.
            string current_dir = Directory.GetCurrentDirectory();
            try
            {
                if (show)
                {
                    // With the browser docked to fill the panel, scrolling of the panel itself is
                    // turned off while the browser is shown and turned back on after it is
                    // removed.
                    DrawPanel.AutoScrollMinSize = new Size(50, 50);
                    DrawPanel.AutoScroll = false;
                    Directory.SetCurrentDirectory(SharedResources.bin_path);
                    browser = FTHtmlBrowserLib.ChromiumBrowser.CreateBrowserControl();
                    browser.OutsideFluidSIM = true;
                    DrawPanel.Controls.Add(browser);
                    browser.Dock = System.Windows.Forms.DockStyle.Fill;
                    browser.MouseWheel += new MouseEventHandler(browser_MouseWheel);
                    browser.ReservedAreaChanged += new EventHandler<ReservedAreaChangedEventArgs>(UpdateHtmlLayout);
                    browser.MouseClick += new System.Windows.Forms.MouseEventHandler(browser_MouseClick);
                    browser.Navigating += new EventHandler<NavigatingEventArgs>(OnWebControlNavigatingClick);
                    browser.ContextMenuRequest += new System.EventHandler<FTHtmlBrowserLib.ContextMenuEventArgs>(browserContextMenuRequest);
                    browser.BringToFront();
                    // A zero-size panel anchored to the top-left corner of DrawPanel is added
                    // after the browser.
                    clone_base_panel = new Panel();
                    DrawPanel.Controls.Add(clone_base_panel);
                    clone_base_panel.Top = 0;
                    clone_base_panel.Left = 0;
                    clone_base_panel.Width = 0;
                    clone_base_panel.Height = 0;
                    clone_base_panel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top);
                }
                else if (browser != null)
                {
                    browser.MouseWheel -= new MouseEventHandler(browser_MouseWheel);
                    browser.ReservedAreaChanged += new EventHandler<ReservedAreaChangedEventArgs>(UpdateHtmlLayout);
                    browser.MouseClick -= new System.Windows.Forms.MouseEventHandler(browser_MouseClick);
                    browser.Navigating -= new EventHandler<NavigatingEventArgs>(OnWebControlNavigatingClick);
                    browser.ContextMenuRequest -= new System.EventHandler<FTHtmlBrowserLib.ContextMenuEventArgs>(browserContextMenuRequest);
                    DrawPanel.Controls.Remove(browser);
                    browser.Dispose();
                    browser = null;
                    // Exceptions in either branch are swallowed, so the form stays open even if
                    // the browser could not be made or removed.
                    DrawPanel.AutoScroll = true;
                }
            }
            catch { }
            finally
            {
                Directory.SetCurrentDirectory(current_dir);
            }
        }
        #endregion

        #region Html Event Handling
        public void UpdateHtmlLayout(object sender, ReservedAreaChangedEventArgs e)
        {
            try
            {
                String.IsNullOrEmpty(e.CircuitFileName);
            }
            catch { }
        }

        #region mouse wheel
        public void browser_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // Example: with ZoomKey set to Control, Ctrl+wheel zooms but Ctrl+Shift+wheel does
                // not, since both masked bits must match exactly.
                if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == ZoomKey)
                {
                    // The sign is flipped so a forward turn (positive Delta, e.g. 120) zooms out:
                    // from 1.0 it becomes 0.8; the reversed setting makes it zoom in to 1.25.
                    int Delta = -e.Delta;
                    if (m_MouseWheelZoomReversed)
                        Delta *= -1;
                    double current_zoom = (double)browser.GetZoomFactor(new TimeSpan(0, 0, 0, 0, 100));
                    double zoom = current_zoom * (Delta > 0 ? 1.25 : 1 / 1.25);
                    browser.SetZoomFactor(zoom);
                }
            }
            catch { }
        }
        #endregion

        #region Mouse Click
        public void browser_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                switch (e.Button)
                {
                    default:
                        break;
                }
            }
            catch { }
        }
        #endregion

        #region Url Navigating
        public void OnWebControlNavigatingClick(object sender, NavigatingEventArgs e)
        {
            try
            {
                // Marker URLs never reach the book tree; they are cancelled only when the open
                // callback exists and has run.
                if (e.URL.Contains("%OpenInFluidSIM%"))
                {
                    if (m_open_delegate != null)
                    {
                        m_open_delegate(this);
                        e.Cancel=true;
                    }
                    return;
                }

                // The flag is set on the tree view before DoNavigate is called with the URL.
                booksTreeView.ignore_navigate = true;
                // A true result means the tree view handled the URL itself, so the browser's own
                // navigation is cancelled.
                if (booksTreeView.DoNavigate(e.URL))
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                // Any error while handling the URL cancels the navigation rather than letting it
                // go ahead.
                e.Cancel = true;
            }
        }
        #endregion

        #region Url Context Menu
        public void browserContextMenuRequest(object sender, ContextMenuEventArgs e)
        {
            // Every context menu request is cancelled, so the browser shows no menu of its own.
            e.Cancel = true;
        }
        #endregion

        #endregion

        #region HTML Loader

        public string current_book
        {
            get
            {
                return booksTreeView.current_book;
            }
        }

        public void LoadHTML(string html, string url)
        {
            browser.LoadHTML(html, url);
        }

        public void LoadUrl(string url)
        {
            browser.LoadUrl(url);
        }
        #endregion

        #region Splitter
        private void Splitter_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                Splitter.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            }
            catch { }
        }
        private void Splitter_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                Splitter.BackColor = Color.FromKnownColor(KnownColor.Control);
            }
            catch { }
        }
        private void Splitter_MouseCaptureChanged(object sender, EventArgs e)
        {
            captureSplitterMove = false;
        }
        private void Splitter_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                captureSplitterMove = true;
                Splitter.BackColor = Color.FromKnownColor(KnownColor.ControlDark);
            }
            catch { }
        }
        private void Splitter_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                captureSplitterMove = false;
                Splitter.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            }
            catch { }
        }
        private void Splitter_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (captureSplitterMove)
                {
                    // e.X is relative to the splitter, which sits at Left 0 and is 10 wide, so
                    // delta is the pointer's offset from its middle: e.X 25 gives delta 20,
                    // widening DrawPanel from 680 to 700 and narrowing the tree panel from 265 to
                    // 245.
                    int delta = e.X - Splitter.Left - Splitter.Width / 2;
                    // The move is refused if either panel would end up 50 pixels wide or less.
                    if (((DrawPanel.Width + delta) > 50) && ((DidaTreeViewPanel.Width - delta) > 50))
                    {
                        DrawPanel.Width += delta;
                        DidaTreeViewPanel.Left += delta;
                        DidaTreeViewPanel.Width -= delta;
                        // Update repaints at once so the panels follow the pointer during the
                        // drag.
                        this.Update();
                    }
                }
            }
            catch { }
        }
        private void Splitter_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The tree view returns how far to move the split to fit the selected node; the 50
                // pixel limit of a drag is not applied here.
                int delta = booksTreeView.SetWidthToSelected();
                DrawPanel.Width += delta;
                DidaTreeViewPanel.Left += delta;
                DidaTreeViewPanel.Width -= delta;
            }
            catch { }
        }
        #endregion

        #region Search
        /// <summary>
        /// Passes the index to the book tree and returns its result, or false if the search throws.
        /// </summary>
        public bool FindHelpIndex(string help_index = null)
        {
            try
            {
                return booksTreeView.FindHelpIndex(help_index);
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Passes the text to the book tree's search and returns its result, or false if it throws.
        /// </summary>
        public bool Search(string search_text)
        {
            try
            {
                return booksTreeView.Search(search_text);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>FindHelpIndex and Search under the names the main window uses.</summary>
        public bool _f85_(string help_index) { return FindHelpIndex(help_index); }
        #endregion

        #region Tree Node Item
        /// <summary>
        /// Pairs a tree node and an index with a display title; ToString returns the title, so a
        /// list showing these items shows the title.
        /// </summary>
        private class TreeNodeItem
        {
            public TreeNode node;
            public int index;
            private string text;

            public TreeNodeItem(TreeNode node, string title, int i)
            {
                this.node = node;
                text = title;
                index = i;
            }

            public override string ToString()
            {
                return text;
            }
        }
        #endregion

    }
    #endregion
}
