// Stand-in for DevExpress.XtraBars.Ribbon (a commercial UI library that no registry serves): the
// ribbon control, its pages, page groups, quick access toolbar, status bar, mini toolbar and the
// events part 004 handles, with only the members it uses, written from those callers. The ribbon
// is a Windows Forms control: a quick access tool strip, a row of page tabs and the selected
// page's groups, each group a tool strip of its item links over its caption.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { NONE = 0, Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    public class RibbonPageGroupEventArgs : EventArgs
    {
        public RibbonPageGroupEventArgs(RibbonPageGroup pageGroup)
        {
            PageGroup = pageGroup;
        }

        public RibbonPageGroup PageGroup { get; }
    }

    public delegate void RibbonPageGroupEventHandler(object sender, RibbonPageGroupEventArgs e);

    /// <summary>Raised before the ribbon's context menu opens over a link (or over empty space, with no link).</summary>
    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public RibbonCustomizationMenuEventArgs(BarItemLink link, RibbonCustomizationPopupMenu menu)
        {
            Link = link;
            CustomizationMenu = menu;
        }

        public BarItemLink Link { get; }
        public RibbonCustomizationPopupMenu CustomizationMenu { get; }
        public bool ShowCustomizationMenu { get; set; } = true;
    }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    /// <summary>Raised before the quick access toolbar's menu opens; the handler may change its links.</summary>
    public class CustomizeQatMenuEventArgs : EventArgs
    {
        public CustomizeQatMenuEventArgs(BarItemLinkCollection itemLinks)
        {
            ItemLinks = itemLinks;
        }

        public BarItemLinkCollection ItemLinks { get; }
    }

    public delegate void CustomizeQatMenuEventHandler(object sender, CustomizeQatMenuEventArgs e);

    /// <summary>The ribbon's context menu.</summary>
    public class RibbonCustomizationPopupMenu : PopupMenu { }

    /// <summary>An entry of a backstage view.</summary>
    public class BackstageViewItem
    {
        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        public object Tag { get; set; }
    }

    public class BackstageViewItemEventArgs : EventArgs
    {
        public BackstageViewItemEventArgs(BackstageViewItem item)
        {
            Item = item;
        }

        public BackstageViewItem Item { get; }
    }

    /// <summary>An entry of a recent-items list.</summary>
    public class RecentItemBase
    {
        public string Name { get; set; } = "";
        public object Tag { get; set; }
    }

    public class RecentButtonItem : RecentItemBase
    {
        public string Caption { get; set; } = "";
    }

    public class RecentLabelItem : RecentItemBase
    {
        public string Caption { get; set; } = "";
    }

    public class RecentItemEventArgs : EventArgs
    {
        public RecentItemEventArgs(RecentItemBase item)
        {
            Item = item;
        }

        public RecentItemBase Item { get; }
    }

    /// <summary>The ribbon's item list, which also makes new items.</summary>
    public class RibbonBarItems : BarItems
    {
        internal RibbonBarItems(BarManager manager) : base(manager) { }

        public BarButtonItem CreateButton(string caption)
        {
            return Created(new BarButtonItem { Caption = caption });
        }

        public BarCheckItem CreateCheckItem(string caption, bool isChecked)
        {
            return Created(new BarCheckItem { Caption = caption, Checked = isChecked });
        }

        public BarButtonGroup CreateButtonGroup()
        {
            return Created(new BarButtonGroup());
        }

        public BarSubItem CreateMenu(string caption)
        {
            return Created(new BarSubItem { Caption = caption });
        }

        public PopupMenu CreatePopupMenu()
        {
            return new PopupMenu(Manager);
        }

        private T Created<T>(T item) where T : BarItem
        {
            item.Manager = Manager;
            return item;
        }
    }

    /// <summary>The bar manager of a ribbon.</summary>
    public class RibbonBarManager : BarManager
    {
        internal RibbonBarManager(RibbonControl ribbon)
        {
            Ribbon = ribbon;
        }

        public RibbonControl Ribbon { get; }

        internal override BarItems CreateItems()
        {
            return new RibbonBarItems(this);
        }
    }

    /// <summary>The pages of a ribbon or of a page category.</summary>
    public class RibbonPageCollection : IEnumerable<RibbonPage>
    {
        private readonly List<RibbonPage> list = new List<RibbonPage>();
        private readonly RibbonControl ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            this.ribbon = ribbon;
        }

        public int Count { get { return list.Count; } }
        public RibbonPage this[int index] { get { return list[index]; } }

        /// <summary>Adds the page and gives its index.</summary>
        public int Add(RibbonPage page)
        {
            if (page == null)
                return -1;
            if (!list.Contains(page))
                list.Add(page);
            if (ribbon != null)
                page.Ribbon = ribbon;
            ribbon?.LayoutChanged();
            return list.IndexOf(page);
        }

        public void Remove(RibbonPage page)
        {
            if (list.Remove(page) && ribbon != null)
            {
                page.Ribbon = null;
                ribbon.LayoutChanged();
            }
        }

        public int IndexOf(RibbonPage page)
        {
            return list.IndexOf(page);
        }

        public bool Contains(RibbonPage page)
        {
            return list.Contains(page);
        }

        public IEnumerator<RibbonPage> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>The groups of a page.</summary>
    public class RibbonPageGroupCollection : IEnumerable<RibbonPageGroup>
    {
        private readonly List<RibbonPageGroup> list = new List<RibbonPageGroup>();
        private readonly RibbonPage page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            this.page = page;
        }

        public int Count { get { return list.Count; } }
        public RibbonPageGroup this[int index] { get { return list[index]; } }

        /// <summary>Adds the group and gives its index; a null group gives -1.</summary>
        public int Add(RibbonPageGroup group)
        {
            if (group == null)
                return -1;
            group.Page?.Groups.Remove(group);
            list.Add(group);
            group.Page = page;
            page.Ribbon?.LayoutChanged();
            return list.Count - 1;
        }

        public void Remove(RibbonPageGroup group)
        {
            if (list.Remove(group))
            {
                group.Page = null;
                page.Ribbon?.LayoutChanged();
            }
        }

        public IEnumerator<RibbonPageGroup> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>A tab of the ribbon.</summary>
    public class RibbonPage : Component
    {
        private string text = "";
        private bool visible = true;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public string Name { get; set; } = "";
        public RibbonPageGroupCollection Groups { get; }
        public RibbonControl Ribbon { get; internal set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Ribbon?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Ribbon?.LayoutChanged(); }
        }

        /// <summary>The position of the page in its ribbon, or -1.</summary>
        public int PageIndex
        {
            get { return Ribbon?.Pages.IndexOf(this) ?? -1; }
        }
    }

    /// <summary>A set of pages that belong together.</summary>
    public class RibbonPageCategory : Component
    {
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection(null);
    }

    /// <summary>A captioned group of item links on a page.</summary>
    public class RibbonPageGroup : Component
    {
        private string text = "";
        private bool visible = true, enabled = true, showCaptionButton;

        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection(this) { ManagerSource = () => Ribbon?.Manager };
            ItemLinks.Changed += () => Ribbon?.LayoutChanged();
        }

        public string Name { get; set; } = "";
        public bool AllowTextClipping { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; }
        public RibbonPage Page { get; internal set; }

        public RibbonControl Ribbon
        {
            get { return Page?.Ribbon; }
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Ribbon?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Ribbon?.LayoutChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Ribbon?.LayoutChanged(); }
        }

        public bool ShowCaptionButton
        {
            get { return showCaptionButton; }
            set { showCaptionButton = value; Ribbon?.LayoutChanged(); }
        }

        public event RibbonPageGroupEventHandler CaptionButtonClick;

        internal void OnCaptionButtonClick()
        {
            CaptionButtonClick?.Invoke(this, new RibbonPageGroupEventArgs(this));
        }
    }

    /// <summary>The quick access toolbar above the page tabs.</summary>
    public class RibbonQuickAccessToolbar
    {
        internal RibbonQuickAccessToolbar(RibbonControl ribbon)
        {
            ItemLinks = new BarItemLinkCollection(this) { ManagerSource = () => ribbon.Manager };
            ItemLinks.Changed += ribbon.LayoutChanged;
        }

        public BarItemLinkCollection ItemLinks { get; }
    }

    /// <summary>A small toolbar of item links (part 004 fills it but never shows it).</summary>
    public class RibbonMiniToolbar : Component
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
    }

    /// <summary>The ribbon: quick access toolbar, page tabs and the selected page's groups.</summary>
    public class RibbonControl : Control
    {
        private readonly ToolStrip qatStrip, tabStrip;
        private readonly FlowLayoutPanel body;
        private readonly RibbonCustomizationPopupMenu customizationMenu = new RibbonCustomizationPopupMenu();
        private RibbonPage selectedPage;
        private bool layoutPending;
        internal const int GroupContentHeight = 66;

        public RibbonControl()
        {
            Manager = new RibbonBarManager(this);
            Pages = new RibbonPageCollection(this);
            Toolbar = new RibbonQuickAccessToolbar(this);
            ViewInfo = new RibbonViewInfo();
            customizationMenu.Manager = Manager;
            var renderer = new ToolStripProfessionalRenderer(new RibbonColors(Manager)) { RoundedEdges = false };
            qatStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Renderer = renderer };
            tabStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Renderer = renderer };
            body = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true, Padding = new Padding(2) };
            Controls.Add(body);
            Controls.Add(tabStrip);
            Controls.Add(qatStrip);
            qatStrip.MouseUp += Strip_MouseUp;
            tabStrip.MouseWheel += (s, e) => OnMouseWheel(e);
            body.MouseWheel += (s, e) => OnMouseWheel(e);
            Height = 150;
        }

        public RibbonBarManager Manager { get; }
        public RibbonPageCollection Pages { get; }
        public RibbonQuickAccessToolbar Toolbar { get; }
        public RibbonViewInfo ViewInfo { get; }

        public RibbonBarItems Items
        {
            get { return (RibbonBarItems)Manager.Items; }
        }

        public bool AllowCustomization { get; set; }
        public bool ShowQatLocationSelector { get; set; } = true;
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool AutoSizeItems { get; set; }

        public bool ShowToolbarCustomizeItem
        {
            get { return showToolbarCustomizeItem; }
            set { showToolbarCustomizeItem = value; LayoutChanged(); }
        }
        private bool showToolbarCustomizeItem = true;

        /// <summary>The shown page; without a choice, the first visible page.</summary>
        public RibbonPage SelectedPage
        {
            get
            {
                if (selectedPage == null || !Pages.Contains(selectedPage))
                    selectedPage = Pages.FirstOrDefault(p => p.Visible);
                return selectedPage;
            }
            set
            {
                if (value != null && !Pages.Contains(value))
                    return;
                selectedPage = value;
                LayoutChanged();
            }
        }

        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        public event CustomizeQatMenuEventHandler CustomizeQatMenu;

        /// <summary>Builds the ribbon's controls now instead of when it is next shown.</summary>
        public void ForceInitialize()
        {
            Rebuild();
        }

        /// <summary>What is at a point of the ribbon (client coordinates): page tab, group and item link.</summary>
        public RibbonHitInfo CalcHitInfo(Point point)
        {
            if (layoutPending)
                Rebuild();
            var info = new RibbonHitInfo();
            foreach (Control child in new Control[] { qatStrip, tabStrip, body })
            {
                if (!child.Visible || !child.Bounds.Contains(point))
                    continue;
                Point p = child.PointToClient(PointToScreen(point));
                if (child == tabStrip)
                    info.Page = tabStrip.GetItemAt(p)?.Tag as RibbonPage;
                else if (child == qatStrip)
                    info.Item = qatStrip.GetItemAt(p)?.Tag as BarItemLink;
                else
                {
                    info.Page = SelectedPage;
                    foreach (Control panel in body.Controls)
                    {
                        if (!panel.Bounds.Contains(p))
                            continue;
                        info.PageGroup = panel.Tag as RibbonPageGroup;
                        var strip = panel.Controls.OfType<ToolStrip>().FirstOrDefault();
                        if (strip != null)
                            info.Item = strip.GetItemAt(strip.PointToClient(body.PointToScreen(p)))?.Tag as BarItemLink;
                    }
                }
            }
            return info;
        }

        /// <summary>Marks the ribbon for a new build of its controls, done once the current work is over.</summary>
        internal void LayoutChanged()
        {
            if (layoutPending)
                return;
            layoutPending = true;
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new MethodInvoker(() => { if (layoutPending) Rebuild(); }));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (layoutPending)
                Rebuild();
        }

        private void Rebuild()
        {
            layoutPending = false;
            if (IsDisposed)
                return;
            SuspendLayout();
            BarViews.Fill(qatStrip.Items, Toolbar.ItemLinks, BarViewKind.Toolbar);
            if (ShowToolbarCustomizeItem)
            {
                var customize = new ToolStripDropDownButton { DisplayStyle = ToolStripItemDisplayStyle.None, ShowDropDownArrow = true };
                customize.DropDownItems.Add(new ToolStripSeparator());
                customize.DropDownOpening += (s, e) => FillQatMenu(customize);
                qatStrip.Items.Add(customize);
            }

            BarViews.Clear(tabStrip.Items);
            foreach (RibbonPage page in Pages.Where(p => p.Visible))
            {
                var tab = new ToolStripButton(page.Text) { Tag = page, Checked = page == SelectedPage };
                tab.Click += (s, e) => SelectedPage = page;
                tabStrip.Items.Add(tab);
            }

            foreach (Control panel in body.Controls.Cast<Control>().ToList())
            {
                foreach (ToolStrip strip in panel.Controls.OfType<ToolStrip>())
                    BarViews.Clear(strip.Items);
                panel.Dispose();
            }
            RibbonPage selected = SelectedPage;
            if (selected != null)
                foreach (RibbonPageGroup group in selected.Groups.Where(g => g.Visible))
                    body.Controls.Add(CreateGroupPanel(group));
            Height = qatStrip.Height + tabStrip.Height + GroupContentHeight + 18 + body.Padding.Vertical + SystemInformation.HorizontalScrollBarHeight;
            ResumeLayout(true);
            foreach (Control panel in body.Controls)
                foreach (ToolStrip strip in panel.Controls.OfType<ToolStrip>())
                    strip.PerformLayout();
        }

        private Control CreateGroupPanel(RibbonPageGroup group)
        {
            var strip = new ToolStrip
            {
                Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = true,
                Renderer = tabStrip.Renderer, Stretch = true, AutoSize = false
            };
            BarViews.Fill(strip.Items, group.ItemLinks, BarViewKind.Ribbon);
            strip.MouseUp += Strip_MouseUp;
            strip.MouseWheel += (s, e) => OnMouseWheel(e);
            var caption = new Label { Text = group.Text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
            var captionRow = new Panel { Dock = DockStyle.Bottom, Height = 18 };
            captionRow.Controls.Add(caption);
            var panel = new Panel { Tag = group, Enabled = group.Enabled, Height = GroupContentHeight + captionRow.Height, Margin = new Padding(0, 0, 4, 0), BorderStyle = BorderStyle.None };
            panel.Controls.Add(strip);
            panel.Controls.Add(captionRow);
            int width = strip.Items.Cast<ToolStripItem>().Sum(i => i.GetPreferredSize(Size.Empty).Width + i.Margin.Horizontal) + strip.Padding.Horizontal + 8;
            panel.Width = Math.Max(Math.Max(width, TextRenderer.MeasureText(group.Text, caption.Font).Width + (group.ShowCaptionButton ? 24 : 8)), 40);
            if (group.ShowCaptionButton)
            {
                var arrow = new Bitmap(9, 9);
                using (Graphics g = Graphics.FromImage(arrow))
                {
                    g.DrawLine(SystemPens.ControlText, 1, 1, 7, 7);
                    g.DrawLines(SystemPens.ControlText, new[] { new Point(3, 7), new Point(7, 7), new Point(7, 3) });
                }
                var button = new Button { Image = arrow, FlatStyle = FlatStyle.Flat, TabStop = false, Anchor = AnchorStyles.Top | AnchorStyles.Right };
                button.FlatAppearance.BorderSize = 0;
                button.Disposed += (s, e) => arrow.Dispose();
                button.SetBounds(captionRow.Width - 20, 0, 20, captionRow.Height);
                button.Click += (s, e) => group.OnCaptionButtonClick();
                captionRow.Controls.Add(button);
                button.BringToFront();
            }
            return panel;
        }

        /// <summary>A right click on a tool strip opens the ribbon's context menu for the link there.</summary>
        private void Strip_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            var strip = (ToolStrip)sender;
            var args = new RibbonCustomizationMenuEventArgs(strip.GetItemAt(e.Location)?.Tag as BarItemLink, customizationMenu);
            ShowCustomizationMenu?.Invoke(this, args);
            if (args.ShowCustomizationMenu)
                customizationMenu.ShowPopup(strip.PointToScreen(e.Location));
        }

        /// <summary>The menu of the quick access toolbar: its items, then an entry the handler may replace.</summary>
        private void FillQatMenu(ToolStripDropDownButton button)
        {
            var links = new BarItemLinkCollection(this);
            foreach (BarItemLink link in Toolbar.ItemLinks)
                if (link.Item != null)
                    links.Add(link.Item);
            links.AddLink(new BarInListItemLink());
            CustomizeQatMenu?.Invoke(this, new CustomizeQatMenuEventArgs(links));
            BarViews.Fill(button.DropDownItems, links, BarViewKind.Menu);
            foreach (BarItemLink link in links.ToList())
                links.Remove(link);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BarViews.Clear(qatStrip.Items);
                BarViews.Clear(tabStrip.Items);
                foreach (Control panel in body.Controls)
                    foreach (ToolStrip strip in panel.Controls.OfType<ToolStrip>())
                        BarViews.Clear(strip.Items);
            }
            base.Dispose(disposing);
        }

        /// <summary>Tool strip colours; the hovered item takes the controller's ItemHovered back colour when set.</summary>
        private class RibbonColors : ProfessionalColorTable
        {
            private readonly BarManager manager;

            public RibbonColors(BarManager manager)
            {
                this.manager = manager;
            }

            private Color Hovered(Color fallback)
            {
                Color c = manager.GetController().AppearancesRibbon.ItemHovered.BackColor;
                return c.IsEmpty ? fallback : c;
            }

            public override Color ButtonSelectedHighlight { get { return Hovered(base.ButtonSelectedHighlight); } }
            public override Color ButtonSelectedGradientBegin { get { return Hovered(base.ButtonSelectedGradientBegin); } }
            public override Color ButtonSelectedGradientMiddle { get { return Hovered(base.ButtonSelectedGradientMiddle); } }
            public override Color ButtonSelectedGradientEnd { get { return Hovered(base.ButtonSelectedGradientEnd); } }
            public override Color MenuItemSelected { get { return Hovered(base.MenuItemSelected); } }
        }
    }

    /// <summary>The status bar of a ribbon form: item links in a tool strip, right-aligned ones at the right.</summary>
    public class RibbonStatusBar : Control
    {
        private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        private bool layoutPending;

        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection(this) { ManagerSource = () => Ribbon?.Manager };
            ItemLinks.Changed += LayoutChanged;
            Controls.Add(strip);
            Height = 24;
        }

        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; }

        private void LayoutChanged()
        {
            if (layoutPending)
                return;
            layoutPending = true;
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(new MethodInvoker(Rebuild));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (layoutPending)
                Rebuild();
        }

        private void Rebuild()
        {
            if (!layoutPending || IsDisposed)
                return;
            layoutPending = false;
            BarViews.Fill(strip.Items, ItemLinks, BarViewKind.Status);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BarViews.Clear(strip.Items);
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    /// <summary>What lies at a point of the ribbon.</summary>
    public class RibbonHitInfo
    {
        public RibbonPage Page { get; internal set; }
        public RibbonPageGroup PageGroup { get; internal set; }
        public BarItemLink Item { get; internal set; }
    }

    /// <summary>Sizes of the ribbon's parts.</summary>
    public class RibbonViewInfo
    {
        /// <summary>The height of the area in a group that holds its items.</summary>
        public int GroupContentHeight
        {
            get { return RibbonControl.GroupContentHeight; }
        }
    }
}
