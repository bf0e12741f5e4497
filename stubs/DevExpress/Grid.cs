// Stand-in for DevExpress.XtraGrid views and columns (a commercial UI library that no registry
// serves): part 004 uses a tile view only as the layout of a look-up editor's drop-down (which
// columns show the picture and the text of a row) and names the grid view type; only those members
// are here, written from those callers.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.TableLayout;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    /// <summary>A column of a view: which field of a row it shows.</summary>
    public class GridColumn
    {
        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public bool Visible { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> list = new List<GridColumn>();

        public int Count { get { return list.Count; } }
        public GridColumn this[int index] { get { return list[index]; } }

        public void Add(GridColumn column)
        {
            list.Add(column);
        }

        public IEnumerator<GridColumn> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of rows by columns.</summary>
    public class ColumnView
    {
        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>A table view of rows.</summary>
    public class GridView : Base.ColumnView { }
}

namespace DevExpress.XtraGrid.Views.Tile
{
    public enum TileViewLayoutMode { Default, List, Kanban, GalleryAligment }

    public class TileViewOptionsBehavior
    {
        public bool AllowMousePanning { get; set; } = true;
        public bool AllowSmoothScrolling { get; set; }
    }

    /// <summary>Size and spacing of the tiles.</summary>
    public class TileViewOptionsTiles
    {
        public bool AllowPressAnimation { get; set; } = true;
        public Padding GroupTextPadding { get; set; }
        public int IndentBetweenGroups { get; set; }
        public int IndentBetweenItems { get; set; }
        public Padding ItemPadding { get; set; }
        public Size ItemSize { get; set; }
        public TileViewLayoutMode LayoutMode { get; set; }
        public Orientation Orientation { get; set; }
        public Padding Padding { get; set; }
        public int RowCount { get; set; }
    }

    public class TileViewColumn : GridColumn { }

    /// <summary>One element of the tile template: a column shown in a cell of the tile.</summary>
    public class TileViewItemElement
    {
        public GridColumn Column { get; set; }
        public int ColumnIndex { get; set; }
        public string Text { get; set; } = "";
        public TileItemContentAlignment ImageAlignment { get; set; }
        public TileItemImageScaleMode ImageScaleMode { get; set; }
        public TileItemContentAlignment TextAlignment { get; set; }
    }

    /// <summary>A view that shows each row as a tile laid out by the tile template.</summary>
    public class TileView : Base.ColumnView
    {
        public TileViewOptionsBehavior OptionsBehavior { get; } = new TileViewOptionsBehavior();
        public TileViewOptionsTiles OptionsTiles { get; } = new TileViewOptionsTiles();
        public List<TableColumnDefinition> TileColumns { get; } = new List<TableColumnDefinition>();
        public List<TableRowDefinition> TileRows { get; } = new List<TableRowDefinition>();
        public List<TileViewItemElement> TileTemplate { get; } = new List<TileViewItemElement>();
    }
}
