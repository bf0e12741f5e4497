// Stand-in for DevExpress.XtraEditors and its Repository, Controls, ViewInfo and TableLayout
// namespaces (a commercial UI library that no registry serves): the repository items that bar edit
// items use (text box, combo box, image combo box, grid look-up with a tile view, zoom track bar)
// and the Windows Forms editors they make, with only the members part 004 uses, written from
// those callers. An editor shows its item's EditValue and writes the user's choice back to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;

namespace DevExpress.XtraEditors
{
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public enum TileItemImageScaleMode { Default, NoScale, Stretch, ZoomInside, ZoomOutside }

    /// <summary>
    /// An editor control for a repository item: a text box, or a drop-down list for combo box and
    /// look-up items. EditValueChanged is raised when the user changes the value (a text box takes
    /// its text on Enter or when it loses the focus).
    /// </summary>
    public class TextEdit : UserControl
    {
        private readonly Control inner;
        private object editValue;
        private bool settingValue;

        internal TextEdit(RepositoryItemTextEdit properties)
        {
            Properties = properties;
            if (properties is RepositoryItemComboBox || properties is RepositoryItemGridLookUpEdit)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DrawMode = DrawMode.OwnerDrawVariable, Dock = DockStyle.Fill, IntegralHeight = false };
                combo.DropDown += (s, e) => FillList();
                combo.SelectionChangeCommitted += (s, e) => SetValueFromUser(ValueOf(combo.SelectedItem));
                combo.DrawItem += DrawListItem;
                combo.MeasureItem += (s, e) => e.ItemHeight = ListItemHeight;
                inner = combo;
            }
            else
            {
                var box = new TextBox { Dock = DockStyle.Fill, ReadOnly = properties.ReadOnly };
                box.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        e.SuppressKeyPress = true;
                        SetValueFromUser(box.Text);
                    }
                };
                box.Leave += (s, e) => SetValueFromUser(box.Text);
                inner = box;
            }
            Controls.Add(inner);
            Height = inner.PreferredSize.Height;
            properties.Changed += ShowValue;
        }

        public RepositoryItemTextEdit Properties { get; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                ShowValue();
            }
        }

        public event EventHandler EditValueChanged;

        /// <summary>The geometry of the editor: MaskBoxRect is the area the value is shown in.</summary>
        public TextEditViewInfo GetViewInfo()
        {
            return new TextEditViewInfo { MaskBoxRect = inner.Bounds };
        }

        private void SetValueFromUser(object value)
        {
            if (settingValue || Equals(editValue, value))
                return;
            editValue = value;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.OnEditValueChanged(this);
        }

        private int ListItemHeight
        {
            get
            {
                var lookUp = Properties as RepositoryItemGridLookUpEdit;
                int tile = (lookUp?.PopupView as TileView)?.OptionsTiles.ItemSize.Height ?? 0;
                return Math.Max(Font.Height + 2, Math.Min(tile, 200));
            }
        }

        /// <summary>The list entries: combo box items or the rows of the look-up data source.</summary>
        private IEnumerable<object> Entries
        {
            get
            {
                if (Properties is RepositoryItemComboBox comboItem)
                    return comboItem.Items.Cast<object>();
                if (Properties is RepositoryItemGridLookUpEdit lookUp && lookUp.DataSource is IEnumerable rows)
                    return rows.Cast<object>();
                return Enumerable.Empty<object>();
            }
        }

        private object ValueOf(object entry)
        {
            if (entry is ImageComboBoxItem imageItem)
                return imageItem.Value;
            if (Properties is RepositoryItemGridLookUpEdit lookUp)
                return RepositoryItemGridLookUpEdit.Member(entry, lookUp.ValueMember);
            return entry;
        }

        private void FillList()
        {
            var combo = (ComboBox)inner;
            settingValue = true;
            try
            {
                combo.BeginUpdate();
                combo.Items.Clear();
                foreach (object entry in Entries)
                    combo.Items.Add(entry);
                if (Properties is RepositoryItemGridLookUpEdit lookUp)
                {
                    if (lookUp.PopupFormSize.Width > 0)
                        combo.DropDownWidth = Math.Max(combo.Width, lookUp.PopupFormSize.Width);
                    if (lookUp.PopupFormSize.Height > 0)
                        combo.DropDownHeight = Math.Max(lookUp.PopupFormMinSize.Height, lookUp.PopupFormSize.Height);
                }
                combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(e => Equals(ValueOf(e), editValue));
                combo.EndUpdate();
            }
            finally
            {
                settingValue = false;
            }
        }

        private void ShowValue()
        {
            if (inner is TextBox box)
            {
                settingValue = true;
                box.ReadOnly = Properties.ReadOnly;
                box.Text = editValue?.ToString() ?? "";
                settingValue = false;
            }
            else
                FillList();
            inner.Invalidate();
        }

        /// <summary>Draws a list entry: image and text as the look-up's tile template or the image combo box give them.</summary>
        private void DrawListItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            object entry = ((ComboBox)inner).Items[e.Index];
            Rectangle r = e.Bounds;
            Image image = null;
            string text;
            if ((e.State & DrawItemState.ComboBoxEdit) != 0 && Properties.ContextImageOptions.Image != null)
                image = Properties.ContextImageOptions.Image;
            if (entry is ImageComboBoxItem imageItem)
            {
                text = imageItem.Description;
                var images = (Properties as RepositoryItemImageComboBox)?.LargeImages as ImageCollection;
                if (image == null && images != null && imageItem.ImageIndex >= 0 && imageItem.ImageIndex < images.Images.Count)
                    image = images.Images[imageItem.ImageIndex];
            }
            else if (Properties is RepositoryItemGridLookUpEdit lookUp)
            {
                text = lookUp.GetDisplayText(ValueOf(entry));
                if (image == null && lookUp.PopupView is TileView tiles)
                    foreach (TileViewItemElement element in tiles.TileTemplate)
                        if (RepositoryItemGridLookUpEdit.Member(entry, element.Column?.FieldName) is Image picture)
                            image = picture;
            }
            else
                text = entry?.ToString() ?? "";
            if (image != null)
            {
                double f = Math.Min(1.0, Math.Min((double)r.Height / image.Height, (double)Math.Max(1, r.Width / 2) / image.Width));
                var imageRect = new Rectangle(r.X + 1, r.Y + (r.Height - (int)(image.Height * f)) / 2, (int)(image.Width * f), (int)(image.Height * f));
                e.Graphics.DrawImage(image, imageRect);
                r = new Rectangle(imageRect.Right + 3, r.Y, Math.Max(0, r.Right - imageRect.Right - 3), r.Height);
            }
            TextRenderer.DrawText(e.Graphics, text, Properties.Appearance.Font ?? e.Font, r, e.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | (Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left));
            e.DrawFocusRectangle();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Properties.Changed -= ShowValue;
            base.Dispose(disposing);
        }
    }

    /// <summary>A track bar editor for a zoom track bar repository item.</summary>
    public class ZoomTrackBarControl : UserControl
    {
        private readonly TrackBar bar;

        internal ZoomTrackBarControl(RepositoryItemZoomTrackBar properties)
        {
            Properties = properties;
            bar = new TrackBar
            {
                Dock = DockStyle.Fill, Minimum = properties.Minimum, Maximum = Math.Max(properties.Minimum, properties.Maximum),
                LargeChange = properties.LargeChange, SmallChange = properties.SmallChange, TickStyle = TickStyle.None, AutoSize = false
            };
            bar.Scroll += (s, e) =>
            {
                EditValue = bar.Value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                Properties.OnEditValueChanged(this);
            };
            Controls.Add(bar);
            Height = 24;
        }

        public RepositoryItemZoomTrackBar Properties { get; }
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return bar.Value; }
            set
            {
                if (int.TryParse(value?.ToString(), out int v))
                    bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, v));
            }
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>The geometry of a text editor.</summary>
    public class TextEditViewInfo
    {
        public Rectangle MaskBoxRect { get; internal set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BestFitMode { None, BestFit, BestFitResizePopup }

    public enum ScrollThumbStyle { Rectangle, ArrowDownRight }

    /// <summary>An entry of an image combo box: shown text, value and image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Description ?? "";
        }
    }

    /// <summary>The entries of a combo box repository item.</summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly List<object> list = new List<object>();
        private readonly Action changed;

        internal ComboBoxItemCollection(Action changed)
        {
            this.changed = changed;
        }

        public int Count { get { return list.Count; } }
        public object this[int index] { get { return list[index]; } }

        public int Add(object item)
        {
            list.Add(item);
            changed();
            return list.Count - 1;
        }

        public void Clear()
        {
            list.Clear();
            changed();
        }

        public int IndexOf(object item)
        {
            return list.IndexOf(item);
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum GridLookUpViewType { Default, GridView, TileView }

    /// <summary>The images shown inside an editor box.</summary>
    public class ContextImageOptions
    {
        internal event Action Changed;
        private Image image;
        private SvgImage svgImage;

        public Image Image { get { return image; } set { image = value; Changed?.Invoke(); } }
        public SvgImage SvgImage { get { return svgImage; } set { svgImage = value; Changed?.Invoke(); } }

        public void Reset()
        {
            image = null;
            svgImage = null;
            Changed?.Invoke();
        }
    }

    /// <summary>The settings of an editor; a bar edit item makes its editors from them.</summary>
    public abstract class RepositoryItem : Component
    {
        public string Name { get; set; } = "";
        public bool AutoHeight { get; set; } = true;
        public string NullText { get; set; } = "";
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Raised by an editor of this item when its user changes the value; the sender is the editor.</summary>
        public event EventHandler EditValueChanged;

        /// <summary>Raised when entries or images change, so the editors show them again.</summary>
        internal event Action Changed;

        internal void OnChanged()
        {
            Changed?.Invoke();
        }

        internal void OnEditValueChanged(object editor)
        {
            EditValueChanged?.Invoke(editor, EventArgs.Empty);
        }

        /// <summary>The text shown for a value.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            return editValue == null ? NullText : editValue.ToString();
        }

        internal abstract Control CreateEditor();

        /// <summary>An editor bound to a bar edit item: it shows the item's value and writes the user's changes to it.</summary>
        internal Control CreateEditor(BarEditItem item, BarItemLink link)
        {
            Control editor = CreateEditor();
            Action<object> show = v => { if (editor is TextEdit t) t.EditValue = v; else if (editor is ZoomTrackBarControl z) z.EditValue = v; };
            show(item.EditValue);
            Action update = () => show(item.EditValue);
            item.EditValueSet += update;
            editor.Disposed += (s, e) => item.EditValueSet -= update;
            EventHandler changed = (s, e) => item.EditValue = editor is TextEdit t ? t.EditValue : ((ZoomTrackBarControl)editor).EditValue;
            if (editor is TextEdit text)
                text.EditValueChanged += changed;
            else if (editor is ZoomTrackBarControl zoom)
                zoom.EditValueChanged += changed;
            editor.Enter += (s, e) =>
            {
                if (item.Manager != null)
                    item.Manager.ActiveEditItemLink = link as BarEditItemLink;
                item.OnShowingEditor(link);
            };
            editor.Leave += (s, e) =>
            {
                if (item.Manager != null && item.Manager.ActiveEditItemLink == link)
                    item.Manager.ActiveEditItemLink = null;
            };
            return editor;
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;

        public RepositoryItemTextEdit()
        {
            ContextImageOptions.Changed += OnChanged;
        }

        public ContextImageOptions ContextImageOptions { get; } = new ContextImageOptions();

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; OnChanged(); }
        }

        internal override Control CreateEditor()
        {
            return new TextEdit(this);
        }
    }

    /// <summary>A drop-down list of entries; the chosen entry is the value.</summary>
    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection(OnChanged);
        }

        public ComboBoxItemCollection Items { get; }
    }

    /// <summary>A drop-down list of image entries; the chosen entry's Value is the value.</summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        private object largeImages;

        public object LargeImages
        {
            get { return largeImages; }
            set { largeImages = value; OnChanged(); }
        }

        public override string GetDisplayText(object editValue)
        {
            return Items.Cast<object>().OfType<ImageComboBoxItem>().FirstOrDefault(i => Equals(i.Value, editValue))?.Description ?? base.GetDisplayText(editValue);
        }
    }

    /// <summary>
    /// A drop-down of the rows of a data source, laid out by the popup view; the row's ValueMember
    /// is the value and its DisplayMember the text.
    /// </summary>
    public class RepositoryItemGridLookUpEdit : RepositoryItemTextEdit
    {
        private object dataSource;

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; OnChanged(); }
        }

        public string ValueMember { get; set; } = "";
        public string DisplayMember { get; set; } = "";
        public ColumnView PopupView { get; set; }
        public GridLookUpViewType PopupViewType { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }

        /// <summary>The data source row whose ValueMember equals the key, or null.</summary>
        public object GetRowByKeyValue(object keyValue)
        {
            if (!(DataSource is IEnumerable rows))
                return null;
            return rows.Cast<object>().FirstOrDefault(r => Equals(Member(r, ValueMember), keyValue));
        }

        public override string GetDisplayText(object editValue)
        {
            object row = GetRowByKeyValue(editValue);
            if (row == null)
                return editValue == null ? NullText : editValue.ToString();
            return string.IsNullOrEmpty(DisplayMember) ? "" : Member(row, DisplayMember)?.ToString() ?? "";
        }

        /// <summary>The value of a property or field of a row; an empty name gives the row itself.</summary>
        internal static object Member(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name))
                return row;
            Type type = row.GetType();
            var property = type.GetProperty(name);
            if (property != null)
                return property.GetValue(row, null);
            return type.GetField(name)?.GetValue(row);
        }
    }

    /// <summary>A track bar with a range and steps; the value is an int.</summary>
    public class RepositoryItemZoomTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int Middle { get; set; }
        public int LargeChange { get; set; } = 5;
        public int SmallChange { get; set; } = 1;
        public ScrollThumbStyle ScrollThumbStyle { get; set; }

        internal override Control CreateEditor()
        {
            return new ZoomTrackBarControl(this);
        }
    }
}

namespace DevExpress.XtraEditors.TableLayout
{
    public enum TableDefinitionLengthType { Default, Absolute, Star }

    /// <summary>The length of a table row or column.</summary>
    public class TableDefinitionLength
    {
        public double Value { get; set; } = 1;
        public TableDefinitionLengthType Type { get; set; }
    }

    public class TableRowDefinition
    {
        public TableDefinitionLength Length { get; } = new TableDefinitionLength();
    }

    public class TableColumnDefinition
    {
        public TableDefinitionLength Length { get; } = new TableDefinitionLength();
    }
}
