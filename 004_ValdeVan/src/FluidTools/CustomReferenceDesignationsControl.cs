using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.CSharp;

using FluidTools;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// Grid for editing custom reference designations per symbol, with a preview image and the
    /// read-only default beside each one.
    /// </summary>
    public class CustomReferenceDesignationsControl : UserControl
    {
        /// <summary>
        /// Supplies the preview bitmap for a symbol name.
        /// </summary>
        public delegate Bitmap GetSymbolBitmapDelegate(string sym_name);
        private GetSymbolBitmapDelegate GetSymbolBitmap;

        private Dictionary<string, string> default_designations;
        private Dictionary<string, string> custom_designations;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridViewDesignations;
        private System.Windows.Forms.DataGridViewImageColumn columnPreview;
        private System.Windows.Forms.DataGridViewTextBoxColumn Symbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDefaultDesignation;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNewDesignation;

        public CustomReferenceDesignationsControl()
        {
            InitializeComponent();
            SharedResources.TransProg(dataGridViewDesignations.Columns);
        }

        /// <summary>
        /// Keeps references to both dictionaries; GetValues later refills cd in place. Rows come
        /// only from cd's keys and are appended to any rows already present.
        /// </summary>
        public void Setup(Dictionary<string, string> dd, Dictionary<string, string> cd, GetSymbolBitmapDelegate gsb)
        {
            try
            {
                default_designations = dd;
                custom_designations = cd;
                GetSymbolBitmap = gsb;

                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                foreach (string sym_name in custom_designations.Keys)
                {
                    DataGridViewImageCell cell0 = new DataGridViewImageCell();
                    cell0.Value = GetSymbolBitmap(sym_name);

                    DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
                    cell1.Value = sym_name;

                    DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                    // A symbol with no default shows an empty default cell.
                    cell2.Value = default_designations.ContainsKey(sym_name) ? default_designations[sym_name] : "";

                    DataGridViewTextBoxCell cell3 = new DataGridViewTextBoxCell();
                    cell3.Value = custom_designations[sym_name];

                    DataGridViewRow row = new DataGridViewRow();
                    // Cell order must match the columns. Index 1 (symbol name) and 3 (new
                    // designation) are read by GetValues and CellEndEdit.
                    row.Cells.AddRange(new DataGridViewCell[] { cell0, cell1, cell2, cell3 });

                    rows.Add(row);
                }

                dataGridViewDesignations.SuspendLayout();
                dataGridViewDesignations.Rows.AddRange(rows.ToArray());
                dataGridViewDesignations.ResumeLayout();
            }
            catch
            {
                // Any failure leaves the grid empty rather than partly filled.
                dataGridViewDesignations.Rows.Clear();
            }
        }

        public Dictionary<string, string> GetValues()
        {
            try
            {
                // Refills and returns the same dictionary passed to Setup. Before Setup it is
                // null, so null is returned.
                custom_designations.Clear();

                foreach (DataGridViewRow row in dataGridViewDesignations.Rows)
                {
                    // Skips the grid's blank row for adding entries.
                    if (!row.IsNewRow)
                    {
                        // Convert.ToString turns a null cell into an empty string, so such rows
                        // are dropped. For a repeated symbol name, the last row wins.
                        string sym_name = Convert.ToString(row.Cells[1].Value);
                        string sym_ref_des = Convert.ToString(row.Cells[3].Value);
                        if (!string.IsNullOrEmpty(sym_name) && !string.IsNullOrEmpty(sym_ref_des))
                        {
                            custom_designations[sym_name] = sym_ref_des;
                        }
                    }
                }
            }
            catch
            {
            }

            return custom_designations;
        }

        private void dataGridViewDesignations_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // After the symbol name changes, the preview and the default are looked up again.
                if (e.ColumnIndex == 1)
                {
                    string sym_name = dataGridViewDesignations.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    dataGridViewDesignations.Rows[e.RowIndex].Cells[0].Value = GetSymbolBitmap(sym_name);

                    if (default_designations.ContainsKey(sym_name))
                    {
                        dataGridViewDesignations.Rows[e.RowIndex].Cells[2].Value = default_designations[sym_name];
                    }
                }
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle defaultDesignationStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewDesignations = new System.Windows.Forms.DataGridView();
            this.columnPreview = new System.Windows.Forms.DataGridViewImageColumn();
            this.Symbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDefaultDesignation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnNewDesignation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDesignations)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewDesignations
            // 
            this.dataGridViewDesignations.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewDesignations.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridViewDesignations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDesignations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPreview,
            this.Symbol,
            this.columnDefaultDesignation,
            this.columnNewDesignation});
            this.dataGridViewDesignations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDesignations.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewDesignations.Name = "dataGridViewDesignations";
            this.dataGridViewDesignations.Size = new System.Drawing.Size(479, 318);
            this.dataGridViewDesignations.TabIndex = 0;
            this.dataGridViewDesignations.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDesignations_CellEndEdit);
            // 
            // columnPreview
            // 
            this.columnPreview.HeaderText = "~LabelPreview";
            this.columnPreview.Name = "columnPreview";
            // 
            // Symbol
            // 
            this.Symbol.HeaderText = "~DKISymbolName";
            this.Symbol.Name = "Symbol";
            // 
            // columnDefaultDesignation
            // 
            defaultDesignationStyle.BackColor = System.Drawing.SystemColors.ControlLight;
            this.columnDefaultDesignation.DefaultCellStyle = defaultDesignationStyle;
            this.columnDefaultDesignation.HeaderText = "~DefaultReferenceDesignation";
            this.columnDefaultDesignation.Name = "columnDefaultDesignation";
            this.columnDefaultDesignation.ReadOnly = true;
            // 
            // columnNewDesignation
            // 
            this.columnNewDesignation.HeaderText = "~NewReferenceDesignation";
            this.columnNewDesignation.MaxInputLength = 8;
            this.columnNewDesignation.Name = "columnNewDesignation";
            // 
            // CustomReferenceDesignationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewDesignations);
            this.Name = "_cfc_";
            this.Size = new System.Drawing.Size(479, 318);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDesignations)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
