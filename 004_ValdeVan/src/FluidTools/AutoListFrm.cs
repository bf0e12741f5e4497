/*
 * Shows a list of variants as a two-column grid, with a read-only description and a dropdown of
 * values, and writes each pick back into the caller's Variant objects. The constructor adds one
 * row per variant in list order, so row index equals variant index, and the value-changed handler
 * depends on that to find the variant for a row. The dirty-state handler commits each dropdown
 * change at once, so the value-changed handler runs, stores the new index in selected and then
 * calls the preview callback.
 */
using System;
using GalriVia;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;

namespace FluidTools
{
	public class AutoListFrm : UserControl
	{
		PreviewUpdateDelegate previewUpdate;

		public delegate void PreviewUpdateDelegate();

		/// <summary>
		/// Returns -1 for a null list or an index past the end; a negative index makes the indexer
		/// throw, and the catch turns that into -1 as well.
		/// </summary>
		public int GetVariantSelection(int variant_num)
		{
			try
			{
				if (Variants != null && variant_num < Variants.Count)
					return Variants[variant_num].selected;
			}
			catch { }
			return -1;
		}

		/// <summary>
		/// Holds the caller's own list reference, so selections written here are visible to the
		/// caller.
		/// </summary>
		List<Variant> Variants;

		private System.ComponentModel.IContainer components = null;
		private DataGridView dataGridView1;
		private DataGridViewTextBoxColumn columnDescription;
		private DataGridViewComboBoxColumn columnValue;

		public AutoListFrm(List<Variant> variants, PreviewUpdateDelegate pv)
		{
			InitializeComponent();

			SharedResources.TransProg(dataGridView1.Columns);

			Variants = variants;
			previewUpdate = pv;

			foreach (Variant va in variants)
			{
				DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
				cell1.Value = va.description;

				DataGridViewComboBoxCell cell2 = new DataGridViewComboBoxCell();
				cell2.Items.AddRange(va.values);
				// selected must be a valid index into values, otherwise this indexing throws and
				// construction fails.
				cell2.Value = va.values[va.selected];

				DataGridViewRow r = new DataGridViewRow();
				r.Cells.Add(cell1);
				r.Cells.Add(cell2);
				dataGridView1.Rows.Add(r);
			}
		}

		public class Variant
		{
			public string description;
			public string[] values;
			public int selected;
		}

		private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (e.RowIndex >= 0 && e.ColumnIndex == 1)
				{
					string str = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
					// Matching is by text and stops at the first equal entry, so duplicate values
					// resolve to the earliest one; with no match, selected keeps its old value.
					for (int q = 0; q < Variants[e.RowIndex].values.Length; q++)
					{
						if (Variants[e.RowIndex].values[q] == str)
						{
							Variants[e.RowIndex].selected = q;
							break;
						}
					}
				}
				// Runs after any cell change, not only changes in the value column.
				if (previewUpdate != null)
					previewUpdate();
			}
			catch { }
		}

		private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// open the dropdownlist when the button of the combobox is clicked.
				DataGridViewComboBoxEditingControl dataGridViewComboBoxEditingControl = dataGridView1.EditingControl as DataGridViewComboBoxEditingControl;
				if (dataGridViewComboBoxEditingControl != null)
				{
					dataGridViewComboBoxEditingControl.DroppedDown = true;
				}
			}
			catch { }
		}

		/// <summary>
		/// Committing while the cell is still dirty makes CellValueChanged fire as soon as an item
		/// is picked, rather than only when the cell loses focus.
		/// </summary>
		private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (dataGridView1.IsCurrentCellDirty)
				dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.columnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnDescription,
			this.columnValue});
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.Empty;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.ShowEditingIcon = false;
			this.dataGridView1.Size = new System.Drawing.Size(549, 296);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
			this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
			this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
			// 
			// columnDescription
			// 
			this.columnDescription.HeaderText = "~LabelDescription";
			this.columnDescription.Name = "columnDescription";
			this.columnDescription.ReadOnly = true;
			// 
			// columnValue
			// 
			this.columnValue.HeaderText = "~ColumnHeaderValue";
			this.columnValue.MaxDropDownItems = 16;
			this.columnValue.Name = "columnValue";
			// 
			// AutoListFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridView1);
			this.Name = "AutoListFrm";
			this.Size = new System.Drawing.Size(549, 296);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
