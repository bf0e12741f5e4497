/*
 * Lists the properties available to a flex list so the user can drag one onto it: each row shows
 * the translated display name and, in an optional second column, the property's name, with the
 * property object in the row's Tag. The view rebuilds itself when the assigned list definition
 * raises ObjectSelectionChanged. Each rebuild stacks property-list decorators over a collector,
 * then either groups rows by object class or merges them into one list without duplicate names.
 * One comparer instance holds the current sort column and order, and header clicks and the context
 * menu's sort items change it and call Sort. The variable column header is created once and is
 * removed from or re-added to Columns as ShowVariableColumn changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ValdeVan.Common;
using ValdeVan.Common.Controls;
using ValdeVan.FluidTools.FlexList.Base;
// the properties of a list's objects by object class (the collector and the decorators of FlexListPropertiesLists.cs)
using IFlexListPropertiesList = ValdeVan.FluidTools.FlexList.Base.IFlexScriptPropertyDirectory;

namespace ValdeVan.FluidTools.FlexList.Controls
{
    /// <summary>
    /// Details-mode list view whose rows wrap FlexListProperty objects. GroupByObjectClasses,
    /// ExcludeUsedColumnsFromList, AddLevelSelectorToName and RootObject only take effect at the
    /// next rebuild through UpdateView.
    /// </summary>
    public class FlexListPropertiesListView : ListView
    {
        #region Fields

        /// <summary>
        /// Kept so the setter can unsubscribe from the previous definition before subscribing to a
        /// new one.
        /// </summary>
        private FlexListDefinition _listDefinition;
        private IFlexListObject _rootObject;
        /// <summary>
        /// Starts true to match the DefaultValue(true) on ShowVariableColumn.
        /// </summary>
        private bool _showVariableColumn = true;

        /// <summary>
        /// Created once in the constructor and kept even while it is removed from Columns, so it
        /// can be re-added with its caption and settings.
        /// </summary>
        private ColumnHeader m_ColumnHeaderVariable;
        /// <summary>
        /// Filled lazily by the Translator getter when nothing has been assigned.
        /// </summary>
        private IContentTranslator _translator;
        /// <summary>
        /// The single comparer shared by header clicks, the context menu items and
        /// ListViewItemSorter. Its Column is a Columns index (0 name, 1 variable), and it starts in
        /// ascending order.
        /// </summary>
        private FlexListPropertyComparer _sortingComparer = new FlexListPropertyComparer { Order = SortOrder.Ascending };

        /// <summary>
        /// Used as the header's DisplayIndex and also as the Columns index and comparer column of
        /// the name column, so the name column has to stay first.
        /// </summary>
        private int _nameColumnDisplayIndex = 0;
        /// <summary>
        /// Likewise for the variable column, which is index 1 only while it is present in Columns.
        /// </summary>
        private int _variableColumnDisplayIndex = 1;

        #endregion


        #region Public Properties

        /// <summary>
        /// Defines the properties definition to get the properties to list. It has to be set first.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlexListDefinition ListDefinition
        {
            get
            {
                return _listDefinition;
            }
            set
            {
                // Unhooking the old definition first keeps a replaced definition from still
                // triggering rebuilds of this view.
                if (_listDefinition != null)
                {
                    _listDefinition.ObjectSelectionChanged -= m_ListDefinition_ObjectSelectionChanged;
                }
                _listDefinition = value;
                if (value != null)
                {
                    _listDefinition.ObjectSelectionChanged += m_ListDefinition_ObjectSelectionChanged;
                }
            }
        }

        /// <summary>
        /// Defines the root object, if the rels from this object should be used only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFlexListObject RootObject
        {
            get { return _rootObject; }
            // Does not rebuild; the new root is passed to the collector at the next UpdateView.
            set { _rootObject = value; }
        }

        /// <summary>
        /// Defines, if the properties should be grouped by object classes.
        /// </summary>
        [Description("Defines, if the properties should be grouped by object classes.")]
        [DefaultValue(false)]
        public bool GroupByObjectClasses
        {
            get;
            set;
        }

        /// <summary>
        /// Defines, if used columns should not be listed.
        /// </summary>
        [Description("Defines, if used columns should not be listed.")]
        [DefaultValue(false)]
        public bool ExcludeUsedColumnsFromList
        {
            get;
            set;
        }

        /// <summary>
        /// Defines, if the column with the variable is displayed.
        /// </summary>
        [Description("Defines, if the column with the variable is displayed.")]
        [DefaultValue(true)]
        public bool ShowVariableColumn
        {
            get
            {
                return _showVariableColumn;
            }
            set
            {
                // Unlike the other options, this one acts at once: it adds or removes the header
                // without a full rebuild.
                _showVariableColumn = value;

                // Guarded so that a set before the header exists only records the value.
                if (m_ColumnHeaderVariable != null)
                {
                    UpdateVariableColumn();

                    if (_showVariableColumn)
                    {
                        // With rows, the width fits the longest variable name. With no rows there
                        // is nothing to measure, so the width fits the header caption.
                        if (Items.Count > 0)
                        {
                            m_ColumnHeaderVariable.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                        }
                        else
                        {
                            m_ColumnHeaderVariable.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
                        }

                        // Workarround for redraw
                        m_ColumnHeaderVariable.Width--;
                        m_ColumnHeaderVariable.Width++;
                    }
                }
            }
        }

        /// <summary>
        /// Defines, if a level selector should be added to the property name.
        /// </summary>
        [Description("Defines, if a level selector should be added to the property name.")]
        [DefaultValue(true)]
        public bool AddLevelSelectorToName
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContentTranslator Translator
        {
            // Created on first read from the factory with a null project and then cached, so later
            // reads reuse it. A set replaces it for all later rebuilds.
            get { return _translator ?? (_translator = GalriVia.ListAndTables.ContentTranslatorFactory.GetTranslator((GalriVia.FTProject)null)); }
            set { _translator = value; }
        }

        /// <summary>
        /// Defines the number of pixels to reserve for the column with the variable, if it is not shown in the list view
        /// </summary>
        [Description("Defines the number of pixels to reserve for the column with the variable, if it is not shown in the list view")]
        [DefaultValue(40)]
        public int ReservedWidthForMissingVariablecolumn
        {
            get;
            set;
        }

        #endregion


        /// <summary>The same settings under the names the column selection sets them by.</summary>
        [Browsable(false)]
        public bool HideUsedColumns { get { return ExcludeUsedColumnsFromList; } set { ExcludeUsedColumnsFromList = value; } }

        [Browsable(false)]
        public bool ShowVariables { get { return ShowVariableColumn; } set { ShowVariableColumn = value; } }

        /// <summary>
        /// ShowPropertyTypes switches grouping by object class, so it too applies only at the next
        /// rebuild.
        /// </summary>
        [Browsable(false)]
        public bool ShowPropertyTypes { get { return GroupByObjectClasses; } set { GroupByObjectClasses = value; } }

        /// <summary>
        /// MinColumnWidth is the pixel reserve used when capping the name column while the variable
        /// column is hidden, not a minimum width of any column.
        /// </summary>
        [Browsable(false)]
        public int MinColumnWidth { get { return ReservedWidthForMissingVariablecolumn; } set { ReservedWidthForMissingVariablecolumn = value; } }

        #region Lifecycle

        public FlexListPropertiesListView()
        {
            // Hooks ItemDrag and ColumnClick before the columns exist.
            InitializeComponent();

            // Header captions are translated here once and are not translated again at rebuilds.
            var columnHeaderName = new ColumnHeader
            {
                DisplayIndex = _nameColumnDisplayIndex,
                Text = "-- " + GalriVia.SharedResources.TransProg("~ColumnHeaderParameterDesignation") + " --"
            };

            m_ColumnHeaderVariable = new ColumnHeader
            {
                DisplayIndex = _variableColumnDisplayIndex,
                Text = "-- " + GalriVia.SharedResources.TransProg("~ColumnHeaderVariable") + " --"
            };

            // The name column is added first so Columns index 0 is the name and 1 the variable,
            // matching the display index fields.
            Columns.Add(columnHeaderName);
            Columns.Add(m_ColumnHeaderVariable);

            View = System.Windows.Forms.View.Details;
            FullRowSelect = true;
            DoubleBuffered = true;
            HeaderStyle = ColumnHeaderStyle.Clickable;

            // Sort calls in the handlers re-sort the items with this comparer after its Column or
            // Order changes.
            ListViewItemSorter = _sortingComparer;

            GridLines = true;

            // The menu must exist before the next line, which translates the tilde-prefixed keys
            // used as the item texts.
            CreateContextMenu();
            GalriVia.SharedResources.TranslateControls(ContextMenuStrip.Items);
        }

        /// <summary>
        /// Builds a menu with one entry whose submenu chooses the sort column and order. The items
        /// are kept in fields so the Opening handler can set their check marks and visibility.
        /// </summary>
        private void CreateContextMenu()
        {
            var contextMenu = new ContextMenuStrip();

            contextMenuItemSortBy = new ToolStripMenuItem("~LabelSortFirstBy");
            contextMenuItemSortBy.Name = "contextMenuItemSortBy";

            contextMenuItemSortByName = new ToolStripMenuItem("~ColumnHeaderParameterDesignation");
            contextMenuItemSortByName.Name = "contextMenuItemSortByName";
            contextMenuItemSortByName.Click += ContextMenuItemSortByName_Click;

            contextMenuItemSortByVariable = new ToolStripMenuItem("~ColumnHeaderVariable");
            contextMenuItemSortByVariable.Name = "contextMenuItemSortByVariable";
            contextMenuItemSortByVariable.Click += ContextMenuItemSortByVariable_Click;

            contextMenuItemSortAscending = new ToolStripMenuItem("~MenuItemSortAscending");
            contextMenuItemSortAscending.Name = "contextMenuItemSortAscending";
            contextMenuItemSortAscending.Click += ContextMenuItemSortAscending_Click;

            contextMenuItemSortDescending = new ToolStripMenuItem("~MenuItemSortDescending");
            contextMenuItemSortDescending.Name = "contextMenuItemSortDescending";
            contextMenuItemSortDescending.Click += ContextMenuItemSortDescending_Click;

            contextMenuItemSortBy.DropDownItems.Add(contextMenuItemSortByName);
            contextMenuItemSortBy.DropDownItems.Add(contextMenuItemSortByVariable);
            contextMenuItemSortBy.DropDownItems.Add(new ToolStripSeparator());
            contextMenuItemSortBy.DropDownItems.Add(contextMenuItemSortAscending);
            contextMenuItemSortBy.DropDownItems.Add(contextMenuItemSortDescending);

            contextMenu.Items.Add(contextMenuItemSortBy);

            contextMenu.Opening += ContextMenuStrip_Opening;

            ContextMenuStrip = contextMenu;
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            ItemDrag += FlexListPropertiesListView_ItemDrag;
            ColumnClick += FlexListPropertiesListView_ColumnClick;

            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting the property to null unhooks ObjectSelectionChanged, so the definition
                // no longer holds a handler pointing into this disposed control.
                ListDefinition = null;
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Updates the view of the list.
        /// </summary>
        public void UpdateView()
        {
            // Returns without touching Items once the control is disposed.
            if (IsDisposed)
            {
                return;
            }

            // Any exception from the rebuild or the scroll restore is swallowed, leaving whatever
            // rows were already built.
            try
            {
                // Remembered as an index because the rebuild replaces every item object. A value
                // of 0 or less skips the restore below.
                int oldTopIndex = Items.IndexOf(TopItem);

                UpdatePropertiesList();

                // Have to set the focus to the old position
                if ((oldTopIndex > 0) && (oldTopIndex < Items.Count))
                {
                    // Restored only while the old index still exists. For example, an old top of
                    // 12 with 30 new rows scrolls back to row 12, but with 10 rows the list stays
                    // at the top.
                    TopItem = Items[oldTopIndex];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds every row from a fresh decorator chain over the current list context and root
        /// object, then sizes the columns.
        /// </summary>
        private void UpdatePropertiesList()
        {
            try
            {
                // Redraws are held until EndUpdate at the end, which sits outside the try so it
                // runs even when building throws.
                BeginUpdate();
                // Groups are cleared too, so with GroupByObjectClasses every refresh starts
                // from an empty set of groups.
                Items.Clear();
                Groups.Clear();

                // With no definition, the list is left empty.
                if (ListDefinition != null)
                {
                    // The collector receives the list context and RootObject. Each following line
                    // wraps the list built so far, so the last decorator added is outermost and
                    // works on the others' output.
                    var list = new FlexListPropertiesCollector(ListDefinition.ListContext, RootObject) as IFlexListPropertiesList;
                    list = new FlexListPropertiesListWithUserDefinedAttributes(list);
                    if (AddLevelSelectorToName)
                    {
                        list = new FlexListPropertiesListWithLevelSelector(list, ListDefinition.ListContext);
                    }

                    if (ExcludeUsedColumnsFromList)
                    {
                        list = new FlexListPropertiesListWithExcludedUsedColumns(list, ListDefinition);
                    }

                    // Grouped mode creates one ListViewGroup per object class, keyed by class
                    // name. A property offered by several classes appears once in each group, and
                    // nothing is filtered here.
                    if (GroupByObjectClasses)
                    {
                        foreach (var objectClass in list.GetObjectClasses())
                        {
                            var group = new ListViewGroup(objectClass.Name, Translator.Translate(objectClass.DisplayName));
                            Groups.Add(group);

                            foreach (var property in list.GetProperties(objectClass.Name))
                            {
                                // Unlike the ungrouped branch, user-attribute names get no suffix
                                // here.
                                var listItem = new ListViewItem(Translator.Translate(property.DisplayName), group);
                                listItem.SubItems.Add(property.Name);
                                listItem.Tag = property;
                                Items.Add(listItem);
                            }
                        }
                    }
                    else
                    {
                        // Ungrouped mode merges all classes into one list keyed by property name.
                        // The first class that offers a name wins, and later duplicates are
                        // dropped.
                        var sortedProperties = new Dictionary<string, FlexListProperty>();
                        foreach (var objectClass in list.GetObjectClasses())
                        {
                            foreach (var property in list.GetProperties(objectClass.Name))
                            {
                                // Null properties and empty names are skipped, since the name
                                // serves as the dictionary key and as the drag text.
                                if ((property != null)
                                    && (string.IsNullOrEmpty(property.Name) == false)
                                    && (sortedProperties.ContainsKey(property.Name) == false))
                                {
                                    sortedProperties[property.Name] = property;
                                }
                            }
                        }

                        foreach (var property in sortedProperties.Values)
                        {
                            string propertyName = Translator.Translate(property.DisplayName);
                            // Names beginning with user-attribute get the translated user-defined
                            // label appended in parentheses; for example, display name Weight
                            // becomes Weight (label).
                            if (!string.IsNullOrEmpty(property.Name) && property.Name.StartsWith("user-attribute"))
                            {
                                propertyName = $"{propertyName} ({Translator.Translate("~OptionUserDefinedAttribute")})";
                            }
                            var listItem = new ListViewItem(propertyName);
                            listItem.SubItems.Add(property.Name);
                            listItem.Tag = property;
                            Items.Add(listItem);
                        }
                    }

                    // Brings the variable header in line with ShowVariableColumn before sizing, so
                    // AutoResizeColumns measures only the columns actually shown.
                    UpdateVariableColumn();

                    if (Items.Count > 0)
                    {
                        AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

                        // With the variable column hidden, the name column is capped to leave room
                        // for the reserve and a vertical scrollbar. For example, Width 300,
                        // Margin.Horizontal 6, reserve 40 and scrollbar 17 allow at most 237
                        // pixels.
                        if (!ShowVariableColumn)
                        {
                            if (Columns[_nameColumnDisplayIndex].Width 
                                > (Width - Margin.Horizontal - ReservedWidthForMissingVariablecolumn - SystemInformation.VerticalScrollBarWidth))
                            {
                                Columns[0].Width = Width - Margin.Horizontal - ReservedWidthForMissingVariablecolumn - SystemInformation.VerticalScrollBarWidth;
                            }
                        }
                    }
                    else
                    {
                        // Without rows there is nothing to measure, so the columns fit their
                        // header captions.
                        AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    }
                }
            }
            catch (Exception)
            {
            }

            this.EndUpdate();
        }

        #endregion


        #region Event handler for Definition

        /// <summary>
        /// Every selection change on the definition triggers a full rebuild.
        /// </summary>
        private void m_ListDefinition_ObjectSelectionChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        #endregion


        #region Events handler

        /// <summary>
        /// Starts a copy drag that carries the row's property.
        /// </summary>
        private void FlexListPropertiesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var item = e.Item as ListViewItem;
            if (item != null)
            {
                var data = new DataObject();
                // The object itself is stored under the FlexListProperty type as format, and its
                // name as plain text for targets that accept only text.
                data.SetData(typeof(FlexListProperty), item.Tag);
                data.SetData(DataFormats.Text, ((FlexListProperty)item.Tag).Name);

                DoDragDrop(data, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Clicking the sorted column flips its order, and clicking another column sorts that one
        /// ascending. For example, name ascending becomes name descending on a name click, then
        /// variable ascending on a variable click.
        /// </summary>
        private void FlexListPropertiesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                if (e.Column == _sortingComparer.Column)
                {
                    if (_sortingComparer.Order == SortOrder.Ascending)
                    {
                        _sortingComparer.Order = SortOrder.Descending;
                    }
                    else
                    {
                        _sortingComparer.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    _sortingComparer.Column = e.Column;
                    _sortingComparer.Order = SortOrder.Ascending;
                }

                Sort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refreshes the check marks from the comparer each time the menu opens, so they also
        /// reflect sorts made by header clicks.
        /// </summary>
        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The name item's check is updated only while some order is set; with
                // SortOrder.None it keeps its previous state.
                if (_sortingComparer.Order != SortOrder.None)
                {
                    contextMenuItemSortByName.Checked = (_sortingComparer.Column == _nameColumnDisplayIndex);
                }

                contextMenuItemSortByVariable.Checked = (_sortingComparer.Column == _variableColumnDisplayIndex);

                // The variable sort item is hidden while the variable column is removed.
                if (Columns.Contains(m_ColumnHeaderVariable))
                {
                    contextMenuItemSortByVariable.Visible = true;
                }
                else
                {
                    contextMenuItemSortByVariable.Visible = false;
                }

                contextMenuItemSortAscending.Checked = _sortingComparer.Order == SortOrder.Ascending;
                contextMenuItemSortDescending.Checked = _sortingComparer.Order == SortOrder.Descending;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same toggle as a header click on the name column, except that switching to it keeps the
        /// current order rather than resetting to ascending. Only None becomes ascending.
        /// </summary>
        private void ContextMenuItemSortByName_Click(object sender, EventArgs e)
        {
            try
            {
                if (_sortingComparer.Column == _nameColumnDisplayIndex)
                {
                    if (_sortingComparer.Order == SortOrder.Ascending)
                    {
                        _sortingComparer.Order = SortOrder.Descending;
                    }
                    else
                    {
                        _sortingComparer.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    _sortingComparer.Column = _nameColumnDisplayIndex;
                    if (_sortingComparer.Order == SortOrder.None)
                    {
                        _sortingComparer.Order = SortOrder.Ascending;
                    }
                }

                Sort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors the name item for column 1.
        /// </summary>
        private void ContextMenuItemSortByVariable_Click(object sender, EventArgs e)
        {
            try
            {
                if (_sortingComparer.Column == _variableColumnDisplayIndex)
                {
                    if (_sortingComparer.Order == SortOrder.Ascending)
                    {
                        _sortingComparer.Order = SortOrder.Descending;
                    }
                    else
                    {
                        _sortingComparer.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    _sortingComparer.Column = _variableColumnDisplayIndex;
                    if (_sortingComparer.Order == SortOrder.None)
                    {
                        _sortingComparer.Order = SortOrder.Ascending;
                    }
                }

                Sort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does nothing when already ascending, whatever the column. Otherwise it ends on the name
        /// column ascending. When the order was descending, the header-click handler first flips
        /// the current column to ascending and sorts, and the lines below then set the name column
        /// and sort again.
        /// </summary>
        private void ContextMenuItemSortAscending_Click(object sender, EventArgs e)
        {
            try
            {
                if (_sortingComparer.Order == SortOrder.Ascending)
                {
                    return;
                }

                if (_sortingComparer.Order == SortOrder.Descending)
                {
                    FlexListPropertiesListView_ColumnClick(this, new ColumnClickEventArgs(_sortingComparer.Column));
                }
                _sortingComparer.Column = _nameColumnDisplayIndex;
                _sortingComparer.Order = SortOrder.Ascending;

                Sort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors the ascending item. It does nothing when already descending; otherwise it ends
        /// on the name column descending, after the header-click call has first flipped an
        /// ascending sort of the current column.
        /// </summary>
        private void ContextMenuItemSortDescending_Click(object sender, EventArgs e)
        {
            try
            {
                if (_sortingComparer.Order == SortOrder.Descending)
                {
                    return;
                }

                if (_sortingComparer.Order == SortOrder.Ascending)
                {
                    FlexListPropertiesListView_ColumnClick(this, new ColumnClickEventArgs(_sortingComparer.Column));
                }
                _sortingComparer.Column = _nameColumnDisplayIndex;
                _sortingComparer.Order = SortOrder.Descending;

                Sort();
            }
            catch (Exception)
            {
            }
        }

        #endregion


        /// <summary>
        /// Adds or removes the variable header to match ShowVariableColumn. The Contains checks
        /// keep repeated calls from adding it twice or removing it when it is absent.
        /// </summary>
        private void UpdateVariableColumn()
        {
            if (ShowVariableColumn == false)
            {
                if (Columns.Contains(m_ColumnHeaderVariable))
                {
                    Columns.Remove(m_ColumnHeaderVariable);
                }
            }
            else
            {
                if (!Columns.Contains(m_ColumnHeaderVariable))
                {
                    // Re-added at the end of Columns, which, with only the name column present,
                    // puts it back at index 1.
                    Columns.Add(m_ColumnHeaderVariable);
                }
            }
        }


        #region Fields for Context Menu

        private ToolStripMenuItem contextMenuItemSortBy;
        /// <summary>
        /// Protected so derived views can reach the sort items.
        /// </summary>
        protected ToolStripMenuItem contextMenuItemSortByName;
        protected ToolStripMenuItem contextMenuItemSortByVariable;
        protected ToolStripMenuItem contextMenuItemSortAscending;
        protected ToolStripMenuItem contextMenuItemSortDescending;

        #endregion
    }
}
