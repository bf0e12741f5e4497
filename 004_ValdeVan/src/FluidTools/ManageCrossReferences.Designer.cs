using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GalriVia;
using Microsoft.Identity.Client;
using System.Net.Http;
using System.Linq.Expressions;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using Microsoft.Identity.Client.Desktop;

namespace FluidTools
{
	public class ManageCrossReferences : Form
	{
		private MainFrame mainFrame;

		private FTProject prj;

		/// <summary>Id of the project the window manages (the main window activates an open window of the same project instead of a second one).</summary>
		public long projectid { get { return prj != null && prj.circuit_tree != null ? prj.circuit_tree.ID : 0; } }

		private bool isRefreshing;

		private IContainer components;

		public Button ButtonApply;

		public Button buttonHelp;

		public Button ButtonCancel;

		public Button ButtonOK;

		public DataGridView dataGridViewReferences;

		private DataGridViewTextBoxColumn columnLabel;

		private DataGridViewComboBoxColumn Column2;

		private DataGridViewButtonColumn columnFindTarget;

		private DataGridViewComboBoxColumn columnContainingCircuit;

		public long _f23e_
		{
			get
			{
				if (this.prj != null && this.prj.circuit_tree != null)
				{
					return this.prj.circuit_tree.ID;
				}
				return (long)-1;
			}
		}

		private void TranslateControls()
		{
			try
			{
				this.Text = "~MenuItemManageCrossReferences";
				SharedResources.TranslateControls(this);
				string text = "";
				if (this.prj != null && this.prj.circuit_tree != null)
				{
					text = this.prj.circuit_tree.text;
				}
				this.Text = this.Text.TrimEnd(".".ToCharArray()) + ": " + text;
				SharedResources.TransProg(this.dataGridViewReferences.Columns);
			}
			catch
			{
			}
		}

		public ManageCrossReferences(FTProject project, MainFrame parent_wnd)
		{
			try
			{
				this.InitializeComponent();
				SharedResources.ReplaceHelpButton(this, this.buttonHelp, new CancelEventHandler(this.OnHelpRequested));
				this.TranslateControls();
				this.mainFrame = parent_wnd;
				this.prj = project;
				this.mainFrame.minorForms.Add(this);
			}
			catch
			{
			}
		}

		private Dictionary<string, List<FTCircuit>> GetCrossReferencesAndLockCircs(out List<FTCircuit> lockedCircuits)
		{
			lockedCircuits = new List<FTCircuit>();
			try
			{
				Dictionary<string, List<FTCircuit>> dictionary = new Dictionary<string, List<FTCircuit>>();
				if (this.prj != null && this.prj.circuit_tree != null)
				{
					foreach (FTCircuit fTCircuit in this.prj.circuit_tree)
					{
						fTCircuit._f2f44_(false);
						if (!lockedCircuits.Contains(fTCircuit))
						{
							lockedCircuits.Add(fTCircuit);
						}
					}
					foreach (FTCircuit fTCircuit2 in this.prj.circuit_tree)
					{
						lock (fTCircuit2)
						{
							FTComponent[] array = fTCircuit2._f2db_();
							if (array != null && array.Length != 0)
							{
								FTComponent[] array2 = array;
								foreach (FTComponent fTComponent in array2)
								{
									if (!string.IsNullOrEmpty(fTComponent._f35c0_))
									{
										if (!dictionary.ContainsKey(fTComponent._f35c0_))
										{
											dictionary.Add(fTComponent._f35c0_, new List<FTCircuit>(1));
										}
										List<FTCircuit> item = dictionary[fTComponent._f35c0_];
										if (!item.Contains(fTCircuit2))
										{
											item.Add(fTCircuit2);
										}
									}
								}
							}
						}
					}
				}
				return dictionary;
			}
			catch
			{
			}
			return null;
		}

		private FTCircuit GetSelectedCircuit(DataGridViewCell cell)
		{
			try
			{
				if (cell.Value != null && cell.Value is string && cell.Tag is FTCircuit[])
				{
					string text = (string)cell.Value;
					FTCircuit[] array = (FTCircuit[])cell.Tag;
					foreach (FTCircuit fTCircuit in array)
					{
						if (fTCircuit.description == text)
						{
							return fTCircuit;
						}
					}
				}
			}
			catch
			{
			}
			return null;
		}

		private void RefreshGrid()
		{
			if (this.isRefreshing)
			{
				return;
			}
			try
			{
				List<FTCircuit> list;
				Dictionary<string, List<FTCircuit>> crossReferencesAndLockCircs = this.GetCrossReferencesAndLockCircs(out list);
				if (crossReferencesAndLockCircs == null || crossReferencesAndLockCircs.Keys.Count < 1)
				{
					foreach (FTCircuit item in list)
					{
						item._f2f46_();
					}
					this.dataGridViewReferences.Rows.Clear();
				}
				else
				{
					this.isRefreshing = true;
					this.dataGridViewReferences.SuspendLayout();
					Dictionary<string, FTCircuit> dictionary = new Dictionary<string, FTCircuit>(this.dataGridViewReferences.SelectedRows.Count);
					foreach (DataGridViewRow selectedRow in this.dataGridViewReferences.SelectedRows)
					{
						FTCircuit fTCircuit = this.GetSelectedCircuit(selectedRow.Cells[1]);
						if (fTCircuit != null)
						{
							dictionary.Add((string)selectedRow.Cells[0].Tag, fTCircuit);
						}
					}
					this.dataGridViewReferences.Rows.Clear();
					DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
					{
						BackColor = Color.FromKnownColor(KnownColor.ControlLight)
					};
					Dictionary<DataGridViewRow, bool> dictionary2 = new Dictionary<DataGridViewRow, bool>(crossReferencesAndLockCircs.Keys.Count);
					foreach (string key in crossReferencesAndLockCircs.Keys)
					{
						try
						{
							List<FTCircuit> list2 = crossReferencesAndLockCircs[key];
							if (list2 != null)
							{
								DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
								dataGridViewTextBoxCell.Value = key;
								dataGridViewTextBoxCell.Tag = key;
								DataGridViewComboBoxCell dataGridViewComboBoxCell = new DataGridViewComboBoxCell();
								List<FTCircuit> list3 = new List<FTCircuit>(list2.Count);
								foreach (FTCircuit item2 in list2)
								{
									list3.Add(item2);
									dataGridViewComboBoxCell.Items.Add(item2.description);
								}
								if (dataGridViewComboBoxCell.Items.Count > 0)
								{
									dataGridViewComboBoxCell.Value = dataGridViewComboBoxCell.Items[0];
								}
								dataGridViewComboBoxCell.Tag = list3.ToArray();
								DataGridViewRow dataGridViewRow = new DataGridViewRow();
								DataGridViewButtonCell dataGridViewButtonCell = new DataGridViewButtonCell();
								dataGridViewButtonCell.Value = SharedResources.TransProg("~ButtonOpenTargetPage");
								dataGridViewButtonCell.Tag = key;
								dataGridViewRow.Tag = key;
								dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
								dataGridViewRow.Cells.Add(dataGridViewComboBoxCell);
								dataGridViewRow.Cells.Add(dataGridViewButtonCell);
								bool value = false;
								if (dictionary.ContainsKey(key))
								{
									value = true;
									dataGridViewComboBoxCell.Value = dictionary[key].description;
								}
								dictionary2.Add(dataGridViewRow, value);
							}
						}
						catch
						{
						}
					}
					DataGridViewRow[] array = new DataGridViewRow[dictionary2.Keys.Count];
					dictionary2.Keys.CopyTo(array, 0);
					this.dataGridViewReferences.Rows.AddRange(array);
					foreach (DataGridViewRow row in this.dataGridViewReferences.Rows)
					{
						row.Selected = dictionary2[row];
					}
					foreach (FTCircuit item3 in list)
					{
						item3._f2f46_();
					}
					this.dataGridViewReferences.Sort(this.dataGridViewReferences.Columns[0], ListSortDirection.Ascending);
					this.dataGridViewReferences.ResumeLayout();
				}
			}
			catch
			{
			}
			this.isRefreshing = false;
		}

		private void ManageCrossReferences_Activated(object sender, EventArgs e)
		{
			try
			{
				this.TranslateControls();
				this.RefreshGrid();
			}
			catch
			{
			}
		}

		private void ManageCrossReferences_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				this.mainFrame.minorForms.Remove(this);
			}
			catch
			{
			}
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			try
			{
				this.mainFrame.Activate();
				base.Close();
			}
			catch
			{
			}
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			try
			{
				this.ButtonApply_Click(sender, e);
				this.mainFrame.Activate();
				base.Close();
			}
			catch
			{
			}
		}

		private void ButtonApply_Click(object sender, EventArgs e)
		{
			try
			{
				List<FTCircuit> list = new List<FTCircuit>();
				List<FTCircuit> list2 = new List<FTCircuit>();
				try
				{
					bool flag = false;
					foreach (DataGridViewRow row in this.dataGridViewReferences.Rows)
					{
						if (!(row.Cells[0].Value is string) || !(row.Cells[0].Tag is string))
						{
							continue;
						}
						string text = (string)row.Cells[0].Value;
						string text2 = (string)row.Cells[0].Tag;
						if (!(text != text2) || !(row.Cells[1].Tag is FTCircuit[]))
						{
							continue;
						}
						FTCircuit[] array = (FTCircuit[])row.Cells[1].Tag;
						foreach (FTCircuit fTCircuit in array)
						{
							fTCircuit._f2f44_(false);
							if (!list.Contains(fTCircuit))
							{
								list.Add(fTCircuit);
							}
							FTComponent[] array2 = fTCircuit._f2db_(text2);
							FTComponent[] array3 = fTCircuit._f2db_(text);
							string text3 = SharedResources.TransProg("~MessageCrossReferenceWarningDuplicatedLabels").Replace("#Label#", Environment.NewLine + text + Environment.NewLine).Replace("#Circuit#", Environment.NewLine + fTCircuit.description + Environment.NewLine);
							text3 = System.Text.RegularExpressions.Regex.Replace(text3, "[\\n\\r]+\\s*", Environment.NewLine);
							DialogResult dialogResult = DialogResult.None;
							if (array3 == null || array3.Length < 1 || (dialogResult = MessageBox.Show(text3, "FluidDraw Professional", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation)) == DialogResult.Yes)
							{
								if (array2 == null || array2.Length == 0)
								{
									continue;
								}
								if (!list2.Contains(fTCircuit))
								{
									fTCircuit._f2fb2_();
									list2.Add(fTCircuit);
								}
								FTComponent[] array4 = array2;
								foreach (FTComponent obj in array4)
								{
									obj._f35c0_ = text;
									obj.changed = true;
								}
							}
							else if (dialogResult == DialogResult.Cancel)
							{
								flag = true;
								break;
							}
						}
					}
					foreach (FTCircuit item2 in list2)
					{
						if (flag)
						{
							item2._f3012_();
						}
						else
						{
							item2._f3009_("~ActionEditProperties", true, false, -1L, false, false);
						}
						item2.SetChangedFlag();
					}
				}
				catch
				{
				}
				foreach (FTCircuit item3 in list)
				{
					item3._f2f46_();
				}
				this.RefreshGrid();
				this.prj.SetChangedFlag(null);
			}
			catch
			{
			}
		}

		private void GridCrossReferences_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				int rowIndex = e.RowIndex;
				int columnIndex = e.ColumnIndex;
				if (rowIndex < 0 || columnIndex < 0)
				{
					return;
				}
				DataGridViewRow dataGridViewRow = this.dataGridViewReferences.Rows[rowIndex];
				if (dataGridViewRow.Tag == null || dataGridViewRow.IsNewRow || !(dataGridViewRow.Cells[columnIndex] is DataGridViewButtonCell))
				{
					return;
				}
				DataGridViewCell dataGridViewCell = dataGridViewRow.Cells[0];
				if (dataGridViewCell.Tag == null || !(dataGridViewCell.Tag is string))
				{
					return;
				}
				FTCircuit fTCircuit = this.GetSelectedCircuit(dataGridViewRow.Cells[1]);
				if (fTCircuit == null)
				{
					return;
				}
				try
				{
					string text = (string)dataGridViewCell.Tag;
					string text2 = dataGridViewCell.Value as string;
					this.ButtonApply_Click(sender, e);
					this.RefreshGrid();
					FTComponent[] array = fTCircuit._f2db_(text);
					if ((array == null || array.Length == 0) && text2 != null)
					{
						array = fTCircuit._f2db_(text2);
					}
					if (array != null && array.Length != 0)
					{
						FTComponent[] array2 = array;
						foreach (FTComponent component in array2)
						{
							this.mainFrame._f2dc_(component);
						}
					}
				}
				catch
				{
				}
			}
			catch
			{
			}
		}

		private void GridCrossReferences_SelectionChanged(object sender, EventArgs e)
		{
			if (this.isRefreshing)
			{
				return;
			}
			try
			{
				List<FTCircuit> list = new List<FTCircuit>();
				FTCircuit.ComponentList<FTComponent> sortedList = new FTCircuit.ComponentList<FTComponent>();
				foreach (DataGridViewRow selectedRow in this.dataGridViewReferences.SelectedRows)
				{
					if (selectedRow.Tag == null || selectedRow.IsNewRow)
					{
						continue;
					}
					DataGridViewCell dataGridViewCell = selectedRow.Cells[0];
					if (dataGridViewCell.Tag == null || !(dataGridViewCell.Tag is string))
					{
						continue;
					}
					FTCircuit fTCircuit = this.GetSelectedCircuit(selectedRow.Cells[1]);
					if (fTCircuit == null)
					{
						continue;
					}
					if (!list.Contains(fTCircuit))
					{
						list.Add(fTCircuit);
					}
					try
					{
						string text = (string)dataGridViewCell.Tag;
						FTComponent[] array = fTCircuit._f2db_(text);
						if (array != null && array.Length != 0)
						{
							FTComponent[] array2 = array;
							foreach (FTComponent item in array2)
							{
								if (!sortedList.Contains(item))
								{
									sortedList.Add(item);
								}
							}
						}
					}
					catch
					{
					}
				}
				foreach (FTCircuit item2 in list)
				{
					item2._f2f44_(false);
					item2._ff61_();
					foreach (FTComponent component in item2.Components)
					{
						component.GraphProps._f3532_();
					}
				}
				foreach (FTComponent item3 in sortedList)
				{
					item3.SelectObject();
				}
				foreach (FTCircuit item4 in list)
				{
					item4._f2f46_();
					item4.SetChangedFlag();
					this.mainFrame.InvalidateAllViews(item4, false);
				}
			}
			catch
			{
			}
		}

		private void GridCrossReferences_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				SharedResources.OpenHelp(this, "dlg-manage-cross-references");
			}
			catch
			{
			}
		}

		private void OnHelpRequested(object sender, CancelEventArgs e)
		{
			try
			{
				e.Cancel = true;
				this.buttonHelp_Click(sender, new EventArgs());
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ManageCrossReferences));
			ButtonApply = new Button();
			this.buttonHelp = new Button();
			ButtonCancel = new Button();
			ButtonOK = new Button();
			this.dataGridViewReferences = new DataGridView();
			columnLabel = new DataGridViewTextBoxColumn();
			this.Column2 = new DataGridViewComboBoxColumn();
			columnFindTarget = new DataGridViewButtonColumn();
			columnContainingCircuit = new DataGridViewComboBoxColumn();
			((ISupportInitialize)this.dataGridViewReferences).BeginInit();
			SuspendLayout();
			ButtonApply.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			ButtonApply.DialogResult = DialogResult.Cancel;
			ButtonApply.Location = new Point(337, 337);
			ButtonApply.Name = "ButtonApply";
			ButtonApply.Size = new Size(90, 23);
			ButtonApply.TabIndex = 7;
			ButtonApply.Text = "~ButtonApply";
			ButtonApply.UseVisualStyleBackColor = true;
			ButtonApply.Click += ButtonApply_Click;
			this.buttonHelp.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.buttonHelp.Location = new Point(433, 337);
			this.buttonHelp.Name = "_f5c_";
			this.buttonHelp.Size = new Size(75, 23);
			this.buttonHelp.TabIndex = 8;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += buttonHelp_Click;
			ButtonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			ButtonCancel.DialogResult = DialogResult.Cancel;
			ButtonCancel.Location = new Point(256, 337);
			ButtonCancel.Name = "ButtonCancel";
			ButtonCancel.Size = new Size(75, 23);
			ButtonCancel.TabIndex = 6;
			ButtonCancel.Text = "~ButtonCancel";
			ButtonCancel.UseVisualStyleBackColor = true;
			ButtonCancel.Click += ButtonCancel_Click;
			ButtonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			ButtonOK.DialogResult = DialogResult.OK;
			ButtonOK.Location = new Point(175, 337);
			ButtonOK.Name = "ButtonOK";
			ButtonOK.Size = new Size(75, 23);
			ButtonOK.TabIndex = 5;
			ButtonOK.Text = "~ButtonOK";
			ButtonOK.UseVisualStyleBackColor = true;
			ButtonOK.Click += ButtonOK_Click;
			this.dataGridViewReferences.AllowUserToAddRows = false;
			this.dataGridViewReferences.AllowUserToDeleteRows = false;
			this.dataGridViewReferences.AllowUserToResizeRows = false;
			this.dataGridViewReferences.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.dataGridViewReferences.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewReferences.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridViewReferences.BackgroundColor = SystemColors.Control;
			this.dataGridViewReferences.BorderStyle = BorderStyle.None;
			this.dataGridViewReferences.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewReferences.Columns.AddRange(columnLabel, Column2, columnFindTarget);
			this.dataGridViewReferences.Location = new Point(0, 0);
			this.dataGridViewReferences.Name = "_f23a3_";
			this.dataGridViewReferences.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewReferences.Size = new Size(520, 322);
			this.dataGridViewReferences.TabIndex = 9;
			this.dataGridViewReferences.CellClick += GridCrossReferences_CellClick;
			this.dataGridViewReferences.DataError += GridCrossReferences_DataError;
			this.dataGridViewReferences.SelectionChanged += GridCrossReferences_SelectionChanged;
			columnLabel.HeaderText = "~LabelReferenceLabel";
			columnLabel.Name = "columnLabel";
			this.Column2.HeaderText = "~ColumnHeaderContainingCircuit";
			this.Column2.Name = "Column2";
			columnFindTarget.HeaderText = "~ColumnHeaderFindTarget";
			columnFindTarget.Name = "columnFindTarget";
			columnFindTarget.Text = "~ButtonFindTarget";
			columnContainingCircuit.HeaderText = "~ColumnHeaderContainingCircuit";
			columnContainingCircuit.Name = "columnContainingCircuit";
			columnContainingCircuit.Width = 169;
			AcceptButton = ButtonOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = ButtonCancel;
			ClientSize = new Size(520, 372);
			Controls.Add(this.dataGridViewReferences);
			Controls.Add(ButtonApply);
			Controls.Add(this.buttonHelp);
			Controls.Add(ButtonCancel);
			Controls.Add(ButtonOK);
			Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(300, 200);
			Name = "ManageCrossReferences";
			SizeGripStyle = SizeGripStyle.Show;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "ManageCrossReferences";
			Activated += ManageCrossReferences_Activated;
			FormClosed += ManageCrossReferences_FormClosed;
			((ISupportInitialize)this.dataGridViewReferences).EndInit();
			ResumeLayout(false);
		}
	}
}
