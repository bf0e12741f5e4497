/*
 * Builds a grid of option rows from a "page" XML element, indexes its cells by ident, forwards
 * their events, and lays them out inside a viewport control. Create reads the column count and
 * shared styles, builds one row per top-level element, and wires each cell's ValueChanged and
 * OptionClicked events to the table's own events. CalcLayout stacks the rows top to bottom using
 * the width left after margins and any vertical scroll bar, then repeats the pass to share out
 * leftover height. It records the page height, which the next scroll-bar check reads. Layout does
 * nothing until Viewport is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;

namespace BrineVio
{
  internal partial class OptionTable : IDisposable
  {
    private List<OptionRow> _rows = new List<OptionRow>();
    private Dictionary<string, List<OptionCell>> _cellDic = new Dictionary<string, List<OptionCell>>();
    private Control _viewport;
    /// <summary>
    /// Read from the "columns" attribute and passed to rows only when they are created, so changing
    /// ColumnCount afterwards leaves existing rows as they are.
    /// </summary>
    private int cells_per_row;
    /// <summary>
    /// Set by the public Dispose; it stops layout and row drawing. The separate disposed flag only
    /// guards row disposal.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Set while a layout pass runs, so a nested CalcLayout call returns at once.
    /// </summary>
    private bool _calcLayoutLock;
    /// <summary>
    /// Bottom y of the last row from the latest layout, top margin included; zero until the first
    /// layout.
    /// </summary>
    private float _pageHeight;
    private bool disposed;
    public static bool UseMinimumRowHeight = true;
    /// <summary>
    /// Static, so it turns debug lines on or off for every table at once.
    /// </summary>
    public static bool ShowDebugLines = false;

    public int ColumnCount
    {
      get => this.cells_per_row;
      set => this.cells_per_row = value;
    }

    /// <summary>
    /// Sums RowSpan, so a row spanning several grid rows counts more than once.
    /// </summary>
    public int RowCount
    {
      get
      {
        int num = 0;
        foreach (OptionRow row in this._rows)
          num += row.RowSpan;
        return num;
      }
    }

    public Control Viewport
    {
      get => this._viewport;
      set => this._viewport = value;
    }

    internal float PageHeight => this._pageHeight;

    public bool SkipScrollBarRecheck { get; set; }

    public IEnumerable<OptionCell> Cells
    {
      get
      {
        foreach (OptionRow row in this._rows)
        {
          foreach (OptionCell cell in (IEnumerable<OptionCell>) row.GetCells())
            yield return cell;
        }
      }
    }

    public OptionCell this[string ident] => this[ident, false];

    /// <summary>
    /// Returns the last TextCell for the ident when getDescriptionCell is true, or the last
    /// non-TextCell when it is false. If nothing matches, it returns the first cell registered for
    /// the ident. An unknown ident gives null. Example: for [TextCell, CheckCell] with false, the
    /// CheckCell is returned.
    /// </summary>
    public OptionCell this[string ident, bool getDescriptionCell]
    {
      get
      {
        OptionCell optionCell = (OptionCell) null;
        if (this._cellDic.ContainsKey(ident))
        {
          List<OptionCell> optionCellList = this._cellDic[ident];
          foreach (OptionCell optionCell1 in optionCellList)
          {
            bool flag = optionCell1 is TextCell;
            if (flag == getDescriptionCell)
              optionCell = optionCell1;
          }
          if (optionCell == null && optionCellList.Count != 0)
            optionCell = optionCellList[0];
        }
        return optionCell;
      }
    }

    public event EventHandler<FSOptionEventArgs> CellValueChanged;

    public virtual void OnCellValueChanged(object sender, FSOptionEventArgs e)
    {
      EventHandler<FSOptionEventArgs> cellValueChanged = this.CellValueChanged;
      if (cellValueChanged == null)
        return;
      cellValueChanged(sender, e);
    }

    public event EventHandler<OptionClickedEventArgs> CellClicked;

    public virtual void OnCellClicked(object sender, OptionClickedEventArgs e)
    {
      EventHandler<OptionClickedEventArgs> cellClicked = this.CellClicked;
      if (cellClicked == null)
        return;
      cellClicked(sender, e);
    }

    /// <summary>
    /// Returns null when the node is null or not named "page". Any exception while building yields
    /// an empty table whose column count is 0.
    /// </summary>
    public static OptionTable Create(XmlElement documentNode, OptionCellFactory cellFactory)
    {
      if (documentNode == null)
        return (OptionTable) null;
      if (documentNode.Name != "page")
        return (OptionTable) null;
      try
      {
        OptionTable optionTable = new OptionTable();
        int result;
        // A missing or non-numeric attribute falls back to 4; "3" gives 3.
        optionTable.cells_per_row = !int.TryParse(documentNode.GetAttribute("columns"), out result) ? 4 : result;
        Dictionary<string, CellStyle> globalCellStyles = OptionTable.LoadGlobalCellStyles((XmlNode) documentNode);
        // Only direct row and group children are taken, in document order.
        XmlNodeList xmlNodeList = documentNode.SelectNodes("row | group");
        Dictionary<string, List<OptionCell>> cellDic = optionTable._cellDic;
        foreach (OptionRow row in OptionTable.CreateRows(optionTable.cells_per_row, xmlNodeList, cellFactory ?? new OptionCellFactory(), globalCellStyles))
        {
          optionTable.AddRow(row);
          foreach (OptionCell cell in (IEnumerable<OptionCell>) row.GetCells())
          {
            string ident = cell.Ident;
            // Cells without an ident are not indexed but still get their events wired.
            if (!string.IsNullOrEmpty(ident))
            {
              // One ident can map to several cells, which the indexer then chooses between.
              if (!cellDic.ContainsKey(ident))
                cellDic.Add(ident, new List<OptionCell>());
              cellDic[ident].Add(cell);
            }
            cell.ValueChanged += new EventHandler<FSOptionEventArgs>(optionTable.Cell_ValueChanged);
            cell.OptionClicked += new EventHandler<OptionClickedEventArgs>(optionTable.Cell_OptionClicked);
          }
        }
        return optionTable;
      }
      catch
      {
        return new OptionTable();
      }
    }

    private static Dictionary<string, CellStyle> LoadGlobalCellStyles(XmlNode xmlNode)
    {
      Dictionary<string, CellStyle> dictionary = new Dictionary<string, CellStyle>();
      // The leading // searches the whole owner document, so styles outside this page element are
      // included too. A later style with the same ident overwrites an earlier one, and a style
      // whose Load returns false is dropped.
      string xpath = "//styles/style";
      foreach (XmlElement selectNode in xmlNode.SelectNodes(xpath))
      {
        string attribute = selectNode.GetAttribute("ident");
        if (!string.IsNullOrEmpty(attribute))
        {
          CellStyle cellStyle = new CellStyle();
          if (cellStyle.Load(selectNode))
            dictionary[attribute] = cellStyle;
        }
      }
      return dictionary;
    }

    private static List<OptionRow> CreateRows(
      int columnCount,
      XmlNodeList toplevelElements,
      OptionCellFactory cellFactory,
      Dictionary<string, CellStyle> globalCellStyles)
    {
      List<OptionRow> rows = new List<OptionRow>();
      foreach (XmlElement toplevelElement in toplevelElements)
      {
        OptionRow row = OptionRow.CreateOptionRow(toplevelElement, columnCount, cellFactory, globalCellStyles);
        rows.Add(row);
      }
      return rows;
    }

    private void AddRow(OptionRow row)
    {
      this._rows.Add(row);
      // The row is appended before CalcRowIndex runs, so its own RowSpan is counted: rows with
      // spans 1 and 2 get 1 and 3.
      if (row is OptionGroup) ((OptionGroup)row).RowIndex = this.CalcRowIndex(); else row.RowIndex = this.CalcRowIndex();
    }

    private int CalcRowIndex()
    {
      int rowIndex = 0;
      foreach (OptionRow row in this._rows)
        rowIndex += row.RowSpan;
      return rowIndex;
    }

    private void Cell_OptionClicked(object sender, OptionClickedEventArgs e) => this.OnCellClicked(sender, e);

    private void Cell_ValueChanged(object sender, FSOptionEventArgs e) => this.OnCellValueChanged(sender, e);

    public void DrawBackground(Graphics g)
    {
      // The clear happens even after disposal, so a disposed table paints an empty viewport.
      g.Clear(this._viewport.BackColor);
      if (this._disposed)
        return;
      // When scrolled, DisplayRectangle has a negative origin, so rows drawn in page coordinates
      // move with the scroll position.
      g.TranslateTransform((float) this._viewport.DisplayRectangle.X, (float) this._viewport.DisplayRectangle.Y);
      foreach (OptionRow row in this._rows)
      {
        row.DrawBackground(g);
        if (OptionTable.ShowDebugLines)
          row.DrawDebugLines(g);
      }
    }

    public void CalcLayout()
    {
      if (this._disposed || this._calcLayoutLock || this._viewport == null)
        return;
      try
      {
        this._calcLayoutLock = true;
        this._viewport.SuspendLayout();
        // The width used for layout depends on whether the scroll bar is shown. If a pass changes
        // that visibility, exactly one more pass runs with the corrected width.
        bool flag1 = this.IsVerticalScrollBarVisible(this._viewport);
        this.CalcLayout(this._viewport);
        if (!this.SkipScrollBarRecheck)
        {
          bool flag2 = this.IsVerticalScrollBarVisible(this._viewport);
          if (flag1 != flag2)
            this.CalcLayout(this._viewport);
        }
      }
      catch (Exception ex)
      {
      }
      // Runs whether or not layout threw, because the catch absorbs every exception.
      this._viewport.ResumeLayout();
      this._calcLayoutLock = false;
    }

    private void CalcLayout(Control viewport)
    {
      Padding margin1 = viewport.Margin;
      float left = (float) margin1.Left;
      margin1 = viewport.Margin;
      float num1 = (float) margin1.Top;
      Padding margin2 = viewport.Margin;
      // Usable width: with Width 400, margins of 8 on each side and a 17-pixel scroll bar, this
      // gives 367.
      float num2 = (float) (viewport.Width - margin2.Horizontal) - this.GetVerticalScrollBarWidth(viewport);
      Size clientSize = viewport.ClientSize;
      int height = clientSize.Height;
      Padding margin3 = viewport.Margin;
      int vertical = margin3.Vertical;
      // Computed once and shared by both passes, so cells with the same group ident get the same
      // width.
      Dictionary<string, float> groupIdentsMaxWidthDict = this.DetermineMaxWidthsForCellsWithGroupIdents(num2);
      foreach (OptionRow row in this._rows)
        num1 += row.CalcColumnLayout(viewport, left, num1, num2, 0.0f, groupIdentsMaxWidthDict);
      clientSize = viewport.ClientSize;
      int clientHeight = clientSize.Height;
      Padding margin4 = viewport.Margin;
      int bottom = margin4.Bottom;
      // Example: client height 500, bottom margin 8, rows ending at 392 leaves 100. The second
      // pass restarts at the top margin and gives that 100 to the rows. With zero or negative
      // space, the first pass stands.
      float num3 = (float) (clientHeight - bottom) - num1;
      if ((double) num3 > 0.0)
      {
        Padding margin5 = viewport.Margin;
        num1 = (float) margin5.Top;
        foreach (OptionRow row in this._rows)
          num1 += row.CalcColumnLayout(viewport, left, num1, num2, num3, groupIdentsMaxWidthDict);
      }
      this._pageHeight = num1;
    }

    private bool IsVerticalScrollBarVisible(Control viewport)
    {
      // The second test covers controls that are not a ScrollableControl, using the page height
      // from the previous layout.
      return viewport is ScrollableControl scrollableControl && scrollableControl.VerticalScroll.Visible || (double) viewport.ClientSize.Height < (double) this._pageHeight;
    }

    private float GetVerticalScrollBarWidth(Control viewport)
    {
      return this.IsVerticalScrollBarVisible(viewport) ? (float) SystemInformation.VerticalScrollBarWidth : 0.0f;
    }

    private Dictionary<string, float> DetermineMaxWidthsForCellsWithGroupIdents(float width)
    {
      Dictionary<string, float> widestCellDic = new Dictionary<string, float>();
      foreach (OptionRow row in this._rows)
        row.DetermineMaxWidthsForCellsWithGroupIdents(width, ref widestCellDic);
      return widestCellDic;
    }

    public void Dispose()
    {
      this._disposed = true;
      // The disposed flag makes repeated Dispose calls dispose the rows only once.
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (this.disposed)
        return;
      // When disposing is false, the rows are not touched and only the flag is set.
      if (disposing)
      {
        foreach (OptionRow row in this._rows)
          row.Dispose();
      }
      this.disposed = true;
    }
  }
}
