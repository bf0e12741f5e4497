using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalriVia;
using AutoDisplayAttribute = GalriVia.FTCircuit.AutoAttributeDisplay;
using TextFrameStyle = GalriVia.FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle;

namespace AutoDisplayAttributesCtrl
{
    /// <summary>
    /// The table of the attributes shown automatically at new components (option "auto-attrib-display"): a row per
    /// attribute with whether it is shown, its name, whether it is a user attribute, its frame and its position.
    /// AutoDisplayAttributes holds the settings (null entries are the program's defaults and are not listed); the new
    /// row at the end adds an attribute. The end of a cell edit is reported by CellEndEdit.
    /// </summary>
    public class AutoDisplayAttributesControl : UserControl
    {
        /// <summary>The end of an edit of an attribute's cell.</summary>
        public class CellEndEditEventArgs : EventArgs
        {
            public CellEndEditEventArgs(int rowIndex, string name)
            {
                RowIndex = rowIndex;
                Name = name;
            }

            /// <summary>The row edited.</summary>
            public int RowIndex { get; }
            /// <summary>The column edited ("Show", "AttributeName", "UserAttribute", "Frame", "Position").</summary>
            public string Name { get; }
        }

        static readonly TextFrameStyle[] frames = { TextFrameStyle.None, TextFrameStyle.Default, TextFrameStyle.Rect, TextFrameStyle.Ellipse, TextFrameStyle.RoundedRect, TextFrameStyle.StadiumShape };

        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = true,
            AllowUserToDeleteRows = true,
            AllowUserToResizeRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            SelectionMode = DataGridViewSelectionMode.CellSelect,
            BackgroundColor = System.Drawing.SystemColors.Window
        };
        readonly List<AutoDisplayAttribute> items = new List<AutoDisplayAttribute>();
        bool filling;

        public event EventHandler<CellEndEditEventArgs> CellEndEdit;

        public AutoDisplayAttributesControl()
        {
            var frame = new DataGridViewComboBoxColumn { Name = "Frame", HeaderText = "~ColumnHeaderFrame", FillWeight = 20 };
            foreach (TextFrameStyle style in frames)
                frame.Items.Add(FrameName(style));
            var pos = new DataGridViewComboBoxColumn { Name = "Position", HeaderText = "~ColumnHeaderPosition", FillWeight = 15 };
            foreach (DesignationPos p in Enum.GetValues(typeof(DesignationPos)))
                pos.Items.Add(p.ToString());
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Show", HeaderText = "~ColumnHeaderVisible", FillWeight = 10 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "AttributeName", HeaderText = "~ColumnHeaderAttribute", FillWeight = 40 });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "UserAttribute", HeaderText = "~ColumnHeaderUserAttribute", FillWeight = 15 });
            grid.Columns.Add(frame);
            grid.Columns.Add(pos);
            Controls.Add(grid);
            SharedResources.TranslateControls(this);
            grid.CellEndEdit += Grid_CellEndEdit;
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                // a check box or a list counts as edited when it changes, not when the cell is left
                if (grid.CurrentCell is DataGridViewCheckBoxCell || grid.CurrentCell is DataGridViewComboBoxCell)
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (!filling && e.RowIndex >= 0 && !(grid.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn))
                    Grid_CellEndEdit(s, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
            };
            grid.UserDeletedRow += (s, e) =>
            {
                if (filling)
                    return;
                Collect();
                CellEndEdit?.Invoke(this, new CellEndEditEventArgs(e.Row.Index, null));
            };
        }

        /// <summary>The settings shown (a copy is kept; each edit is written to the entry of its row).</summary>
        public AutoDisplayAttribute[] AutoDisplayAttributes
        {
            get { return items.ToArray(); }
            set
            {
                items.Clear();
                if (value != null)
                    foreach (AutoDisplayAttribute item in value)
                        if (item != null)
                            items.Add(item);
                Fill();
            }
        }

        static string FrameName(TextFrameStyle style)
        {
            return style == TextFrameStyle.RoundedRect ? "RoundedRect" : style.ToString();
        }

        void Fill()
        {
            filling = true;
            grid.Rows.Clear();
            foreach (AutoDisplayAttribute item in items)
                grid.Rows.Add(item.show, item.AttributeName, item.IsUserAttribute, FrameName(item.FrameStyle), item.pos.ToString());
            filling = false;
        }

        // the rows (without the new row) are the settings again, in their order
        void Collect()
        {
            items.Clear();
            foreach (DataGridViewRow row in grid.Rows)
                if (!row.IsNewRow)
                    items.Add(Read(row));
        }

        static AutoDisplayAttribute Read(DataGridViewRow row)
        {
            var item = new AutoDisplayAttribute((row.Cells["AttributeName"].Value as string) ?? string.Empty, row.Cells["UserAttribute"].Value is bool user && user);
            item.show = row.Cells["Show"].Value is bool show && show;
            string frame = row.Cells["Frame"].Value as string;
            item.FrameStyle = Array.Find(frames, f => FrameName(f) == frame);
            if (frame == null)
                item.FrameStyle = TextFrameStyle.Default;
            item.pos = Enum.TryParse(row.Cells["Position"].Value as string, out DesignationPos pos) ? pos : DesignationPos.Default;
            return item;
        }

        void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (filling || e.RowIndex < 0 || grid.Rows[e.RowIndex].IsNewRow)
                return;
            Collect();
            CellEndEdit?.Invoke(this, new CellEndEditEventArgs(e.RowIndex, grid.Columns[e.ColumnIndex].Name));
        }
    }
}
