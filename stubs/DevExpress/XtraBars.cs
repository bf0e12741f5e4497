// Stand-in for DevExpress.XtraBars (a commercial UI library that no registry serves): bar items,
// their links, link collections, the bar manager and popup menus, with only the members parts 001
// and 004 use, written from those callers. Items are model objects; each place that shows a link
// (ribbon group, quick access toolbar, status bar, menu) builds Windows Forms tool strip items for
// it, keeps them in step with the item (caption, image, enabled, checked, edit value) and routes
// their clicks back as ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }

    public enum BarItemLinkAlignment { Default, Left, Right }

    public enum CheckBoxVisibility { None, BeforeText, AfterText }

    public enum BarCheckStyles { Standard, Radio }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemCancelEventArgs : CancelEventArgs
    {
        public ItemCancelEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemCancelEventHandler(object sender, ItemCancelEventArgs e);

    /// <summary>The images of an item or link: bitmap, large bitmap and SVG.</summary>
    public class BarItemImageOptions
    {
        private Image image, largeImage;
        private SvgImage svgImage;
        private readonly Dictionary<int, Image> rendered = new Dictionary<int, Image>();
        internal event Action Changed;

        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public Image LargeImage { get { return largeImage; } set { largeImage = value; OnChanged(); } }
        public SvgImage SvgImage { get { return svgImage; } set { svgImage = value; rendered.Clear(); OnChanged(); } }
        public bool HasImage { get { return image != null; } }
        public bool HasLargeImage { get { return largeImage != null; } }
        public bool HasSvgImage { get { return svgImage != null; } }

        public void Reset()
        {
            image = largeImage = null;
            svgImage = null;
            rendered.Clear();
            OnChanged();
        }

        private void OnChanged()
        {
            Changed?.Invoke();
        }

        /// <summary>The SVG image drawn at size x size, drawn once per size.</summary>
        internal Image Render(int size, SvgPalette palette)
        {
            if (svgImage == null)
                return null;
            int key = size * 2 + (palette == null ? 0 : 1);
            if (!rendered.TryGetValue(key, out Image result))
            {
                try { result = new SvgBitmap(svgImage).Render(new Size(size, size), palette); }
                catch (Exception) { result = null; }
                rendered[key] = result;
            }
            return result;
        }
    }

    /// <summary>Where a link is shown; each place builds its own tool strip items.</summary>
    internal enum BarViewKind { Ribbon, Toolbar, Menu, Status }

    /// <summary>
    /// A command of a bar or ribbon. An item is shown through its links; a change of the item
    /// updates every view of every link.
    /// </summary>
    public class BarItem : Component
    {
        private string caption = "";
        private bool enabled = true;
        private BarManager manager;
        private Ribbon.RibbonItemStyles ribbonStyle;

        public BarItem()
        {
            ImageOptions.Changed += () => UpdateViews();
        }

        public string Name { get; set; } = "";
        public int Id { get; set; }
        public object Tag { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        /// <summary>The links of this item, wherever they are placed.</summary>
        public BarItemLinks Links { get; } = new BarItemLinks();

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; UpdateViews(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateViews(); }
        }

        public Ribbon.RibbonItemStyles RibbonStyle
        {
            get { return ribbonStyle; }
            set { ribbonStyle = value; RebuildContainers(); }
        }

        /// <summary>The manager whose item list holds this item; setting it moves the item between lists.</summary>
        public BarManager Manager
        {
            get { return manager; }
            set
            {
                if (manager == value)
                    return;
                BarManager old = manager;
                manager = value;
                if (old != null && old.Items.Contains(this))
                    old.Items.RemoveOnly(this);
                if (value != null && !value.Items.Contains(this))
                    value.Items.AddOnly(this);
            }
        }

        public event ItemClickEventHandler ItemClick;

        internal virtual void PerformClick(BarItemLink link)
        {
            if (!Enabled)
                return;
            ItemClick?.Invoke((object)Manager ?? this, new ItemClickEventArgs(this, link));
        }

        internal virtual BarItemLink CreateLink()
        {
            return new BarButtonItemLink();
        }

        /// <summary>Updates the shown state of all views of all links.</summary>
        internal void UpdateViews()
        {
            foreach (BarItemLink link in Links.ToList())
                link.UpdateViews();
        }

        /// <summary>Asks every place that shows a link of this item to build its views again.</summary>
        internal void RebuildContainers()
        {
            foreach (BarItemLink link in Links.ToList())
                link.Owner?.OnChanged();
        }

        /// <summary>The tool strip items that show one link.</summary>
        internal virtual IEnumerable<ToolStripItem> CreateViews(BarItemLink link, BarViewKind kind)
        {
            ToolStripItem view = kind == BarViewKind.Menu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            view.Click += (s, e) => PerformClick(link);
            yield return link.Register(view, kind);
        }

        /// <summary>Copies the item's state to one view.</summary>
        internal virtual void ApplyTo(ToolStripItem view, BarItemLink link, BarViewKind kind)
        {
            view.Text = link.Caption;
            view.Enabled = Enabled;
            view.ToolTipText = string.IsNullOrEmpty(ShortcutKeyDisplayString) ? link.Caption : link.Caption + " (" + ShortcutKeyDisplayString + ")";
            bool large = kind == BarViewKind.Ribbon && ((link.UserRibbonStyle | RibbonStyle) & Ribbon.RibbonItemStyles.Large) != 0;
            Image image = GetImage(link, large, kind == BarViewKind.Toolbar ? SvgPaletteHelper.Find(Skins.SkinProductId.Ribbon, "ButtonInAboveQuickAccessToolbar", "Normal") : null);
            view.Image = image;
            view.ImageScaling = ToolStripItemImageScaling.None;
            bool noText = kind != BarViewKind.Menu && image != null
                && (kind == BarViewKind.Toolbar || ((link.UserRibbonStyle | RibbonStyle) & Ribbon.RibbonItemStyles.All) == Ribbon.RibbonItemStyles.SmallWithoutText);
            view.DisplayStyle = noText ? ToolStripItemDisplayStyle.Image : image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            view.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
        }

        /// <summary>The bitmap shown for a link: a large one (32 px) or a small one (16 px).</summary>
        internal Image GetImage(BarItemLink link, bool large, SvgPalette palette)
        {
            int size = large ? 32 : 16;
            Image image = large ? ImageOptions.LargeImage ?? ImageOptions.Image : ImageOptions.Image ?? ImageOptions.LargeImage;
            if (link.ImageOptions.HasSvgImage)
                image = link.ImageOptions.Render(size, palette);
            else if (image == null || (large && ImageOptions.LargeImage == null && ImageOptions.HasSvgImage))
                image = ImageOptions.Render(size, palette) ?? image;
            return Fit(image, size);
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Image, Image> fitted = new System.Runtime.CompilerServices.ConditionalWeakTable<Image, Image>();

        private static Image Fit(Image image, int size)
        {
            if (image == null || (image.Width <= size && image.Height <= size))
                return image;
            try
            {
                return fitted.GetValue(image, i =>
                {
                    double f = Math.Min((double)size / i.Width, (double)size / i.Height);
                    return new Bitmap(i, Math.Max(1, (int)(i.Width * f)), Math.Max(1, (int)(i.Height * f)));
                });
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>A push button; with ButtonStyle DropDown and a DropDownControl it also opens that menu.</summary>
    public class BarButtonItem : BarItem
    {
        private BarButtonStyle buttonStyle;
        private PopupMenu dropDownControl;

        public BarButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set { buttonStyle = value; RebuildContainers(); }
        }

        public PopupMenu DropDownControl
        {
            get { return dropDownControl; }
            set { dropDownControl = value; RebuildContainers(); }
        }

        internal override BarItemLink CreateLink()
        {
            return new BarButtonItemLink();
        }

        internal override IEnumerable<ToolStripItem> CreateViews(BarItemLink link, BarViewKind kind)
        {
            if (ButtonStyle != BarButtonStyle.DropDown || DropDownControl == null)
                return base.CreateViews(link, kind);
            ToolStripDropDownItem view;
            if (kind == BarViewKind.Menu)
                view = new ToolStripMenuItem();
            else
            {
                var split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => PerformClick(link);
                view = split;
            }
            PopupMenu menu = DropDownControl;
            view.DropDownItems.Add(new ToolStripSeparator());
            view.DropDownOpening += (s, e) => BarViews.Fill(view.DropDownItems, menu.ItemLinks, BarViewKind.Menu);
            return new[] { link.Register(view, kind) };
        }
    }

    /// <summary>A button with a checked state; items of one GroupIndex above 0 act as radio buttons.</summary>
    public class BarCheckItem : BarItem
    {
        private bool isChecked;
        private int groupIndex;

        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public BarCheckStyles CheckStyle { get; set; }

        public int GroupIndex
        {
            get { return groupIndex; }
            set { groupIndex = value; }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (value && GroupIndex > 0 && Manager != null)
                {
                    foreach (BarCheckItem other in Manager.Items.OfType<BarCheckItem>())
                        if (other != this && other.GroupIndex == GroupIndex)
                            other.Checked = false;
                }
                UpdateViews();
            }
        }

        internal override BarItemLink CreateLink()
        {
            return new BarCheckItemLink();
        }

        internal override void PerformClick(BarItemLink link)
        {
            if (!Enabled)
                return;
            Checked = GroupIndex > 0 || !Checked;
            base.PerformClick(link);
        }

        internal override void ApplyTo(ToolStripItem view, BarItemLink link, BarViewKind kind)
        {
            base.ApplyTo(view, link, kind);
            if (view is ToolStripButton button)
                button.Checked = Checked;
            else if (view is ToolStripMenuItem menuItem)
                menuItem.Checked = Checked;
        }
    }

    /// <summary>A text shown in a bar; it does nothing when clicked.</summary>
    public class BarStaticItem : BarItem
    {
        internal override BarItemLink CreateLink()
        {
            return new BarStaticItemLink();
        }

        internal override IEnumerable<ToolStripItem> CreateViews(BarItemLink link, BarViewKind kind)
        {
            ToolStripItem view = kind == BarViewKind.Status ? new ToolStripStatusLabel() : new ToolStripLabel();
            yield return link.Register(view, kind);
        }
    }

    /// <summary>A menu: its links open in a drop-down.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(this);
        }

        public BarItemLinkCollection ItemLinks { get; }

        public void ClearLinks()
        {
            ItemLinks.Clear();
        }

        internal override BarItemLink CreateLink()
        {
            return new BarSubItemLink();
        }

        internal override IEnumerable<ToolStripItem> CreateViews(BarItemLink link, BarViewKind kind)
        {
            ToolStripDropDownItem view = kind == BarViewKind.Menu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            view.DropDownItems.Add(new ToolStripSeparator());
            view.DropDownOpening += (s, e) => BarViews.Fill(view.DropDownItems, ItemLinks, BarViewKind.Menu);
            yield return link.Register(view, kind);
        }
    }

    /// <summary>A row of items shown together.</summary>
    public class BarButtonGroup : BarItem
    {
        public BarButtonGroup()
        {
            ItemLinks = new BarItemLinkCollection(this);
            ItemLinks.Changed += RebuildContainers;
        }

        public BarItemLinkCollection ItemLinks { get; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        public BarItemLink InsertItem(BarItemLink before, BarItem item)
        {
            return ItemLinks.Insert(before, item);
        }

        internal override BarItemLink CreateLink()
        {
            return new BarButtonGroupLink();
        }

        internal override IEnumerable<ToolStripItem> CreateViews(BarItemLink link, BarViewKind kind)
        {
            var views = new List<ToolStripItem>();
            foreach (BarItemLink child in ItemLinks)
                if (child.Visible && child.Item != null)
                    views.AddRange(child.Item.CreateViews(child, kind));
            return views;
        }
    }

    /// <summary>An item that shows an editor of its repository item and holds the edited value.</summary>
    public class BarEditItem : BarItem
    {
        private RepositoryItem edit;
        private object editValue;

        public RepositoryItem Edit
        {
            get { return edit; }
            set { edit = value; RebuildContainers(); }
        }

        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; } = -1;

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                EditValueSet?.Invoke();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;
        public event ItemCancelEventHandler ShowingEditor;
        internal event Action EditValueSet;

        /// <summary>Draws the item's editors again.</summary>
        public void Refresh()
        {
            UpdateViews();
            foreach (BarItemLink link in Links)
                foreach (ToolStripItem view in link.Views)
                    (view as ToolStripControlHost)?.Control.Invalidate(true);
        }

        internal override BarItemLink CreateLink()
        {
            return new BarEditItemLink();
        }

        internal bool OnShowingEditor(BarItemLink link)
        {
            var e = new ItemCancelEventArgs(this, link);
            ShowingEditor?.Invoke(this, e);
            return !e.Cancel;
        }

        internal override IEnumerable<ToolStripItem> CreateViews(BarItemLink link, BarViewKind kind)
        {
            var views = new List<ToolStripItem>();
            if (!string.IsNullOrEmpty(link.Caption) && kind != BarViewKind.Toolbar)
                views.Add(link.Register(new ToolStripLabel(), kind));
            Control editor = Edit?.CreateEditor(this, link) ?? new Label();
            editor.Size = editor.MinimumSize = new Size(Math.Max(20, link.UserEditWidth > 0 ? link.UserEditWidth : EditWidth), EditHeight > 0 ? Math.Min(EditHeight, 60) : editor.Height);
            var host = new ToolStripControlHost(editor);
            views.Add(link.Register(host, kind));
            return views;
        }

        internal override void ApplyTo(ToolStripItem view, BarItemLink link, BarViewKind kind)
        {
            if (view is ToolStripControlHost host)
                host.Enabled = Enabled;
            else
            {
                view.Text = link.Caption;
                view.Enabled = Enabled;
            }
        }
    }

    /// <summary>The placement of an item in one link collection.</summary>
    public class BarItemLink
    {
        private string userCaption;
        private bool visible = true, beginGroup;
        private Ribbon.RibbonItemStyles userRibbonStyle;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
        private readonly Dictionary<ToolStripItem, BarViewKind> kinds = new Dictionary<ToolStripItem, BarViewKind>();

        protected BarItemLink()
        {
            ImageOptions.Changed += UpdateViews;
        }

        public BarItem Item { get; internal set; }

        /// <summary>The collection that holds the link, or null after it was removed.</summary>
        internal BarItemLinkCollection Owner { get; set; }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        /// <summary>The caption shown: the link's own caption when it has one, else the item's.</summary>
        public string Caption
        {
            get { return string.IsNullOrEmpty(userCaption) ? Item?.Caption ?? "" : userCaption; }
            set { UserCaption = value; }
        }

        public string UserCaption
        {
            get { return userCaption ?? ""; }
            set { userCaption = value; UpdateViews(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Owner?.OnChanged(); }
        }

        public bool BeginGroup
        {
            get { return beginGroup; }
            set { beginGroup = value; Owner?.OnChanged(); }
        }

        public Ribbon.RibbonItemStyles UserRibbonStyle
        {
            get { return userRibbonStyle; }
            set { userRibbonStyle = value; Owner?.OnChanged(); }
        }

        public int UserEditWidth { get; set; }

        public BarItemLinkAlignment Alignment
        {
            get { return Item?.Alignment ?? BarItemLinkAlignment.Default; }
        }

        /// <summary>The name of the ribbon page group that holds the link, or "".</summary>
        public string PageGroupName
        {
            get { return (Owner?.OwnerObject as RibbonPageGroup)?.Name ?? ""; }
        }

        internal ToolStripItem Register(ToolStripItem view, BarViewKind kind)
        {
            view.Tag = this;
            Views.Add(view);
            kinds[view] = kind;
            view.Disposed += (s, e) => { Views.Remove(view); kinds.Remove(view); };
            Item?.ApplyTo(view, this, kind);
            return view;
        }

        internal void UpdateViews()
        {
            foreach (ToolStripItem view in Views.ToList())
                if (!view.IsDisposed)
                    Item?.ApplyTo(view, this, kinds[view]);
        }
    }

    public class BarButtonItemLink : BarItemLink { }

    public class BarCheckItemLink : BarItemLink { }

    public class BarStaticItemLink : BarItemLink { }

    public class BarSubItemLink : BarItemLink { }

    public class BarButtonGroupLink : BarItemLink { }

    /// <summary>An entry of a generated list in a menu; it has no item of its own.</summary>
    public class BarInListItemLink : BarItemLink { }

    public class BarEditItemLink : BarItemLink
    {
        public new BarEditItem Item
        {
            get { return (BarEditItem)base.Item; }
        }

        /// <summary>Ends editing: the editor loses the focus, so its value is taken.</summary>
        public void CloseEditor()
        {
            foreach (ToolStripItem view in Views.ToList())
            {
                if (view is ToolStripControlHost host && host.Control.ContainsFocus)
                    host.Control.FindForm()?.ActiveControl?.Parent?.SelectNextControl(host.Control, true, true, true, true);
            }
        }
    }

    /// <summary>The links of one item; clearing them removes each from its collection.</summary>
    public class BarItemLinks : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> list = new List<BarItemLink>();

        public int Count { get { return list.Count; } }
        public BarItemLink this[int index] { get { return list[index]; } }

        internal void Add(BarItemLink link) { list.Add(link); }
        internal void Remove(BarItemLink link) { list.Remove(link); }

        public void Clear()
        {
            foreach (BarItemLink link in list.ToList())
                link.Owner?.Remove(link);
            list.Clear();
        }

        public IEnumerator<BarItemLink> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>An ordered list of links in one place (group, menu, toolbar, status bar).</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> list = new List<BarItemLink>();

        internal BarItemLinkCollection(object owner)
        {
            OwnerObject = owner;
        }

        /// <summary>The group, menu, toolbar or status bar that shows the links.</summary>
        internal object OwnerObject { get; }

        /// <summary>Raised when links are added, removed or change their placement.</summary>
        internal event Action Changed;

        /// <summary>The manager that items placed here belong to, when the owner has one.</summary>
        internal Func<BarManager> ManagerSource { get; set; }

        public int Count { get { return list.Count; } }
        public BarItemLink this[int index] { get { return list[index]; } }

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = Attach(item, list.Count);
            if (link != null && beginGroup)
                link.BeginGroup = true;
            return link;
        }

        public BarItemLink Insert(BarItemLink before, BarItem item)
        {
            int index = list.IndexOf(before);
            return Attach(item, index < 0 ? list.Count : index);
        }

        public bool Contains(BarItemLink link)
        {
            return list.Contains(link);
        }

        public void Remove(BarItemLink link)
        {
            if (link == null || !list.Remove(link))
                return;
            link.Item?.Links.Remove(link);
            link.Owner = null;
            OnChanged();
        }

        /// <summary>Removes every link of the item from this collection.</summary>
        public void Remove(BarItem item)
        {
            foreach (BarItemLink link in list.Where(l => l.Item == item).ToList())
                Remove(link);
        }

        public void Clear()
        {
            foreach (BarItemLink link in list.ToList())
            {
                link.Item?.Links.Remove(link);
                link.Owner = null;
            }
            list.Clear();
            OnChanged();
        }

        /// <summary>Adds a link that has no item, such as a list entry of a menu.</summary>
        internal void AddLink(BarItemLink link)
        {
            list.Add(link);
            link.Owner = this;
        }

        private BarItemLink Attach(BarItem item, int index)
        {
            if (item == null)
                return null;
            BarManager manager = ManagerSource?.Invoke();
            if (item.Manager == null && manager != null)
                item.Manager = manager;
            BarItemLink link = item.CreateLink();
            link.Item = item;
            link.Owner = this;
            list.Insert(index, link);
            item.Links.Add(link);
            OnChanged();
            return link;
        }

        internal void OnChanged()
        {
            Changed?.Invoke();
        }

        public IEnumerator<BarItemLink> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>The items of a manager.</summary>
    public class BarItems : IEnumerable<BarItem>
    {
        private readonly List<BarItem> list = new List<BarItem>();

        internal BarItems(BarManager manager)
        {
            Manager = manager;
        }

        internal BarManager Manager { get; }

        public int Count { get { return list.Count; } }
        public BarItem this[int index] { get { return list[index]; } }

        public void Add(BarItem item)
        {
            if (item != null && !list.Contains(item))
                item.Manager = Manager;
        }

        /// <summary>Removes the item and all its links.</summary>
        public void Remove(BarItem item)
        {
            if (item == null || !list.Contains(item))
                return;
            item.Links.Clear();
            item.Manager = null;
        }

        public bool Contains(BarItem item)
        {
            return list.Contains(item);
        }

        internal void AddOnly(BarItem item) { list.Add(item); }
        internal void RemoveOnly(BarItem item) { list.Remove(item); }

        public IEnumerator<BarItem> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Holds the items of a set of bars and hands out item ids.</summary>
    public class BarManager : Component
    {
        private int lastId;
        private BarAndDockingController controller;

        public BarManager()
        {
            Items = CreateItems();
        }

        public BarItems Items { get; }
        public bool UseF10KeyForMenu { get; set; } = true;
        public bool UseAltKeyForMenu { get; set; } = true;

        /// <summary>The link whose editor has the focus, or null.</summary>
        public BarEditItemLink ActiveEditItemLink { get; internal set; }

        public BarAndDockingController Controller
        {
            get { return controller; }
            set { controller = value; }
        }

        internal virtual BarItems CreateItems()
        {
            return new BarItems(this);
        }

        public int GetNewItemId()
        {
            int used = Items.Any() ? Items.Max(i => i.Id) : 0;
            lastId = Math.Max(lastId, used) + 1;
            return lastId;
        }

        /// <summary>The controller in use: the manager's own or the application default.</summary>
        public BarAndDockingController GetController()
        {
            return controller ?? DefaultBarAndDockingController.Default;
        }
    }

    /// <summary>Colours of bars and ribbons.</summary>
    public class BarAndDockingController : Component
    {
        public BarAndDockingControllerLookAndFeel LookAndFeel { get; } = new BarAndDockingControllerLookAndFeel();
        public RibbonAppearances AppearancesRibbon { get; } = new RibbonAppearances();
    }

    public class BarAndDockingControllerLookAndFeel : LookAndFeel.UserLookAndFeel { }

    /// <summary>Appearances of ribbon parts; ItemHovered gives the back colour of an item under the mouse.</summary>
    public class RibbonAppearances
    {
        public AppearanceObject ItemHovered { get; } = new AppearanceObject();
    }

    /// <summary>Gives access to the controller that every manager without its own uses.</summary>
    public class DefaultBarAndDockingController : Component
    {
        internal static readonly BarAndDockingController Default = new BarAndDockingController();

        public BarAndDockingController Controller
        {
            get { return Default; }
        }
    }

    /// <summary>A context menu made of item links.</summary>
    public class PopupMenu : Component
    {
        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection(this) { ManagerSource = () => Manager };
        }

        public PopupMenu(BarManager manager) : this()
        {
            Manager = manager;
        }

        public string Name { get; set; } = "";
        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        public void ClearLinks()
        {
            ItemLinks.Clear();
        }

        /// <summary>Shows the menu at a screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            var menu = new ContextMenuStrip();
            BarViews.Fill(menu.Items, ItemLinks, BarViewKind.Menu);
            menu.Closed += (s, e) => menu.BeginInvoke(new MethodInvoker(() => { BarViews.Clear(menu.Items); menu.Dispose(); }));
            if (menu.Items.Count > 0)
                menu.Show(screenPoint);
            else
                menu.Dispose();
        }
    }

    /// <summary>Builds the tool strip items of a link collection.</summary>
    internal static class BarViews
    {
        public static void Fill(ToolStripItemCollection target, BarItemLinkCollection links, BarViewKind kind)
        {
            Clear(target);
            foreach (BarItemLink link in links)
            {
                if (!link.Visible || link.Item == null)
                    continue;
                bool first = true;
                foreach (ToolStripItem view in link.Item.CreateViews(link, kind))
                {
                    if (first && link.BeginGroup && target.Count > 0)
                        target.Add(new ToolStripSeparator());
                    first = false;
                    if (kind == BarViewKind.Status && link.Alignment == BarItemLinkAlignment.Right)
                        view.Alignment = ToolStripItemAlignment.Right;
                    target.Add(view);
                }
            }
        }

        /// <summary>Removes and disposes the items, so their links stop updating them.</summary>
        public static void Clear(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items.Cast<ToolStripItem>().ToList())
            {
                if (item is ToolStripDropDownItem dropDown)
                    Clear(dropDown.DropDownItems);
                items.Remove(item);
                item.Dispose();
            }
        }
    }
}
