using System;
using System.Globalization;
using System.Windows.Forms;
using ValdeVan.FluidTools.DrawingFrame.Base;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.Table.Controls;

namespace ValdeVan.FluidTools.DrawingFrame.Controls
{
    /// <summary>
    /// The frame editor's page for customizing the title block: the title block's table in an editable table view,
    /// with its size in the editor's unit. Every edit is reported by TitleBlockChanged.
    /// </summary>
    public class TabTitleBlockCustomizingControl : UserControl
    {
        private readonly TableView tableView = new TableView { Dock = DockStyle.Fill, AutoScroll = true, MarginLeft = 10, MarginTop = 10 };
        private readonly Label labelTableSize = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20 };
        private FTDrawingFrame m_DrawingFrame;
        private string m_Unit = "mm";

        /// <summary>
        /// Raised after each change of the title block's table.
        /// </summary>
        public event EventHandler TitleBlockChanged;

        public TabTitleBlockCustomizingControl()
        {
            Controls.Add(tableView);
            Controls.Add(labelTableSize);
            tableView.CommandManager.CommandExecuted += TableView_CommandExecuted;
        }

        /// <summary>
        /// The frame whose title block is edited.
        /// </summary>
        public FTDrawingFrame DrawingFrame
        {
            get { return m_DrawingFrame; }
            set
            {
                m_DrawingFrame = value;
                tableView.SetTable(m_DrawingFrame?.TitleBlock?.Table, true);
                UpdateView();
            }
        }

        public Keys ZoomKey
        {
            get { return tableView.ZoomKey; }
            set { tableView.ZoomKey = value; }
        }

        /// <summary>
        /// The unit ("mm" or "in") the table's size is shown in.
        /// </summary>
        public void SetDefaultUnit(string unit)
        {
            m_Unit = string.IsNullOrEmpty(unit) ? "mm" : unit;
            UpdateView();
        }

        /// <summary>
        /// Replaces the content of the title block's table by the given table (undoable).
        /// </summary>
        public void ExchangeTable(Table2D table)
        {
            if (table == null)
                return;
            if (tableView.Table == null)
                tableView.SetTable(m_DrawingFrame?.TitleBlock?.Table, true);
            tableView.SetTable(table, false);
            UpdateView();
        }

        public void UpdateView()
        {
            Table2D table = tableView.Table;
            if (table == null)
                labelTableSize.Text = string.Empty;
            else
            {
                double factor = m_Unit == "in" ? 1d / 25.4 : 1d;
                labelTableSize.Text = string.Format(CultureInfo.CurrentCulture, "{0:0.##} x {1:0.##} {2}", table.Width * factor, table.Height * factor, m_Unit);
            }
            tableView.InvalidateTable();
        }

        private void TableView_CommandExecuted(object sender, EventArgs e)
        {
            UpdateView();
            TitleBlockChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
