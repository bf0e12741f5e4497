using System;
using System.Windows.Forms;
using GalriVia;

namespace DrawingLayerCtrl
{
    /// <summary>
    /// The table of the drawing layers (options, circuit and project properties): a row per layer number with
    /// its description and whether it is visible and editable. Layers holds the layers shown (a null entry is a
    /// layer with the default settings; editing it creates the entry); the end of a cell edit is reported by
    /// CellEndEdit with the row (layer number), the column name and the new text.
    /// </summary>
    public class DrawingLayerControl : UserControl
    {
        /// <summary>The end of an edit of a layer's cell.</summary>
        public class LayerCellEndEditEventArgs : EventArgs
        {
            public LayerCellEndEditEventArgs(int rowIndex, string name, string text)
            {
                RowIndex = rowIndex;
                Name = name;
                Text = text;
            }

            /// <summary>The row, i.e. the layer number.</summary>
            public int RowIndex { get; }
            /// <summary>The column edited ("LayerDescription", "LayerVisible", "LayerEditable").</summary>
            public string Name { get; }
            /// <summary>The cell's text after the edit (null when empty).</summary>
            public string Text { get; }
        }

        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            SelectionMode = DataGridViewSelectionMode.CellSelect,
            BackgroundColor = System.Drawing.SystemColors.Window
        };
        FTCircuit.DrawingLayer[] layers = new FTCircuit.DrawingLayer[0];
        bool filling;

        public event EventHandler<LayerCellEndEditEventArgs> CellEndEdit;

        public DrawingLayerControl()
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "LayerNumber", HeaderText = "~ColumnHeaderLayer", ReadOnly = true, FillWeight = 15 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "LayerDescription", HeaderText = "~ColumnHeaderDescription", FillWeight = 55 });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "LayerVisible", HeaderText = "~ColumnHeaderVisible", FillWeight = 15 });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "LayerEditable", HeaderText = "~ColumnHeaderEditable", FillWeight = 15 });
            Controls.Add(grid);
            SharedResources.TranslateControls(this);
            grid.CellEndEdit += Grid_CellEndEdit;
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                // a check box counts as edited when it is clicked, not when the cell is left
                if (grid.CurrentCell is DataGridViewCheckBoxCell)
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (!filling && e.RowIndex >= 0 && grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                    Grid_CellEndEdit(s, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
            };
        }

        /// <summary>The layers, indexed by layer number (the array is the control's; set it to show others).</summary>
        public FTCircuit.DrawingLayer[] Layers
        {
            get { return layers; }
            set
            {
                layers = value ?? new FTCircuit.DrawingLayer[0];
                Fill();
            }
        }

        /// <summary>The layers are shown, not edited.</summary>
        public bool ReadOnly
        {
            get { return grid.ReadOnly; }
            set { grid.ReadOnly = value; }
        }

        void Fill()
        {
            filling = true;
            grid.Rows.Clear();
            for (int i = 0; i < layers.Length; i++)
            {
                FTCircuit.DrawingLayer layer = layers[i];
                grid.Rows.Add(i.ToString(), layer?.description, layer == null || layer.visible, layer == null || layer.editable);
            }
            filling = false;
        }

        void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (filling || e.RowIndex < 0 || e.RowIndex >= layers.Length)
                return;
            DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            string name = grid.Columns[e.ColumnIndex].Name;
            FTCircuit.DrawingLayer layer = layers[e.RowIndex] ?? (layers[e.RowIndex] = new FTCircuit.DrawingLayer());
            string text = cell.Value as string;
            if (string.IsNullOrEmpty(text))
                text = null;
            switch (name)
            {
                case "LayerDescription": layer.description = text; break;
                case "LayerVisible": layer.visible = cell.Value is bool visible && visible; text = layer.visible.ToString(); break;
                case "LayerEditable": layer.editable = cell.Value is bool editable && editable; text = layer.editable.ToString(); break;
                default: return;
            }
            CellEndEdit?.Invoke(this, new LayerCellEndEditEventArgs(e.RowIndex, name, text));
        }
    }
}
