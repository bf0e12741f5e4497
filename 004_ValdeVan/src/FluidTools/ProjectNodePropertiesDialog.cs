using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ManageDataBase;

namespace FluidTools
{
	public partial class ProjectNodePropertiesDialog : System.Windows.Forms.Form
	{
		internal const string sep_str = ": ";

		public bool AttributesChanged;
		public bool LayersChanged;
		public string ResultFileName;
		private GalriVia.FTTreeNode node;
		private GalriVia.FTCircuit circ;
		private MainFrame main_frame;
		private GalriVia.FTKB kb_inner;
		private GalriVia.XMLInOut xml;
		private GalriVia.FTProject prj;
		public string ReferenceFileName;
		public string TranslationFileName;
		public string LanguageName;
		private string selected_attrib_inner;
		private GalriVia.AdoDb.LanguageDef[] dlangs_inner;
		private string[] trans_files_inner;
		private ManageProductDataBase product_db_dialog;
		private Color default_back_color;
		public bool ApplyToChildren;
		public bool ApplyToAll;
		private bool user_attributes_modified;
		private int drag_row_index;
		private int drop_row_index;
		private bool initializing;
		private bool layers_modified;
		private List<GalriVia.FTCircuit.AutoAttributeDisplay> ori_auto_attrib_display;
		public bool DividerChanged;
		public bool DividerInherit;
		public int Divider1Count;
		public GalriVia.PageDivisionData.DividerCountMode Divider1CountMode;
		public string Divider1Text;
		public bool Divider1Visible;
		public int Divider2Count;
		public GalriVia.PageDivisionData.DividerCountMode Divider2CountMode;
		public string Divider2Text;
		public bool Divider2Visible;
		public bool TextPagesChanged;
		private bool divider_initialized;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		public System.Windows.Forms.DataGridView dataGridViewUserAttributes { get { return _f2a72_; } }
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.CheckBox checkBoxInheritFromProject { get { return _f2a75_; } }
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.TabControl tabControlSettings { get { return _f2a77_; } }
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnAttribute;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnValue;
		private System.Windows.Forms.DataGridViewButtonColumn Task;
		private GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn Inherit;
		private System.Windows.Forms.DataGridViewTextBoxColumn Comment;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn disableCheckBoxColumn1;
		private GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn disableCheckBoxColumn2;
		private GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn disableCheckBoxColumn3;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.RadioButton radioButton7;
		private System.Windows.Forms.RadioButton radioButton8;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.TabPage tabPage7;
		private DsgnCtrl.DesignationFormatCtrl DesignationFormatControl;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.TextBox textBox7;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.TextBox textBox8;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.TextBox textBox9;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.RadioButton radioButton9;
		private System.Windows.Forms.RadioButton radioButton10;
		private System.Windows.Forms.TextBox textBox10;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox checkBox9;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox comboBox5;
		private System.Windows.Forms.ComboBox comboBox6;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.TabPage tabPage8;
		private System.Windows.Forms.CheckBox checkBoxInheritReference { get { return _f2a92_; } }
		private RefCtrl._c2b9_ referenceControl { get { return _f2a93_; } }
		private System.Windows.Forms.TextBox textBox11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TabPage tabPage9;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.CheckBox checkBox10;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBox12;
		private System.Windows.Forms.ComboBox comboBox7;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.NumericUpDown numericUpDown1 { get { return _f2611_; } }
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.GroupBox groupBox13;
		private System.Windows.Forms.CheckBox checkBox11;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox textBox13;
		private System.Windows.Forms.ComboBox comboBox8;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.NumericUpDown numericUpDown2 { get { return _f2610_; } }
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonShowTranslationTable;
		private System.Windows.Forms.TabPage tabPage10;
		private System.Windows.Forms.CheckBox checkBox12;
		private System.Windows.Forms.TabPage tabPage11;
		private GrafcetOptionsControl userControl1;
		private System.Windows.Forms.CheckBox checkBox13;
		private SimulationOptionsControl userControl2;
		private System.Windows.Forms.TabPage tabPage12;
		private AmbientConditionsControl userControl3;
		private System.Windows.Forms.CheckBox checkBox14;
		private System.Windows.Forms.TabPage tabPage13;
		private FluidPropertiesPanel userControl4;
		private System.Windows.Forms.CheckBox checkBox15;
		private System.Windows.Forms.TabPage tabPage14;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton11;
		private System.Windows.Forms.RadioButton radioButton12;
		private System.Windows.Forms.RadioButton radioButton13;
		private System.Windows.Forms.CheckBox checkBox16;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.Button button12;
		private System.Windows.Forms.Button button13;
		private System.Windows.Forms.Button button14;
		private System.Windows.Forms.Button button15;
		private System.Windows.Forms.Button button16;
		private System.Windows.Forms.Button button17;
		private System.Windows.Forms.Button button18;
		private System.Windows.Forms.Button button19;
		private System.Windows.Forms.Button button20;
		private System.Windows.Forms.Button button21;
		private System.Windows.Forms.Button button22;
		private System.Windows.Forms.Button button23;
		private System.Windows.Forms.Button button24;
		private System.Windows.Forms.CheckBox checkBox17;
		private System.Windows.Forms.TabPage tabPage15;
		private System.Windows.Forms.CheckBox checkBox18;
		private System.Windows.Forms.CheckBox checkBox19;
		private System.Windows.Forms.RadioButton radioButton14;
		private System.Windows.Forms.RadioButton radioButton15;
		private System.Windows.Forms.ComboBox comboBoxDrawingLayer { get { return _f19b3_; } }
		private System.Windows.Forms.GroupBox groupBox14;
		private DrawingLayerCtrl.DrawingLayerControl drawingLayerControl { get { return _f19ba_; } }
		private System.Windows.Forms.GroupBox groupBox15;
		private System.Windows.Forms.Button button25;
		private System.Windows.Forms.Button button26;
		private System.Windows.Forms.TabPage tabPage16;
		private System.Windows.Forms.CheckBox checkBox20;
		private System.Windows.Forms.Button button27;
		private System.Windows.Forms.Button button28;
		private System.Windows.Forms.CheckBox checkBox21;
		private System.Windows.Forms.TabPage tabPage17;
		private System.Windows.Forms.CheckBox checkBox22;
		private System.Windows.Forms.Button button29;
		private System.Windows.Forms.Button button30;
		private AutoDisplayAttributesCtrl._c3_ autoDisplayAttributesControl;
		private System.Windows.Forms.Button button31;
		private System.Windows.Forms.Button button32;
		private System.Windows.Forms.Button button33;
		private System.Windows.Forms.CheckBox checkBox23;
		private System.Windows.Forms.TabPage tabPage18;
		private CompCtrls._c44_ componentControl;
		public System.Windows.Forms.RadioButton radioButton16 { get { return _f2a8e_; } }
		public System.Windows.Forms.CheckBox checkBox24 { get { return checkBoxStartDigitalPortNumberingWith1; } }
		public System.Windows.Forms.CheckBox checkBox25 { get { return checkBoxStartEasyPortDigitalPortNumberingWith1; } }
		public System.Windows.Forms.CheckBox checkBox26 { get { return checkBoxStartEasyPortAnalogPortNumberingWith1; } }
		public System.Windows.Forms.RadioButton radioButton17 { get { return _f2a8f_; } }
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.CheckBox checkBox27;
		private System.Windows.Forms.ComboBox comboBox9;
		private System.Windows.Forms.Button button34;
		private System.Windows.Forms.Button button35;
		private System.Windows.Forms.TabPage tabPage19;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox14;
		private System.Windows.Forms.CheckBox checkBox28;
		private System.Windows.Forms.Button button36;
		private System.Windows.Forms.Button button37;
		private System.Windows.Forms.CheckBox checkBox29;
		private System.Windows.Forms.GroupBox groupBox16;
		private System.Windows.Forms.RadioButton radioButton18;
		private System.Windows.Forms.RadioButton radioButton19;
		private System.Windows.Forms.GroupBox groupBox17;
		private System.Windows.Forms.CheckBox checkBox30;
		private System.Windows.Forms.CheckBox checkBox31;

		public ProjectNodePropertiesDialog(GalriVia.FTCircuit circuit, GalriVia.FTTreeNode tree_node, GalriVia.FTProject project,GalriVia.FTKB kb,MainFrame frame,DialogTab activated_tab,string selected_attrib, GalriVia.AdoDb.LanguageDef[] dlangs,string[] trans_files,ManageProductDataBase Dlg)
		{
			try
			{
				InitializeComponent();
				if (circuit!=null)
				{
					ori_auto_attrib_display = circuit._f2dd9_;
					if (circuit._f2ed9_ == GalriVia.FTCircuit.DefaultView.Circuit)
						Text = "~MenuItemCircuitPage";
						else Text = "~TitlePartsList";
					numericUpDown2.Minimum = numericUpDown1.Minimum = 1;
					numericUpDown2.Maximum = numericUpDown1.Maximum = 99;
					drawingLayerControl.Layers = circuit.DrawingLayers.Clone().Layers;
					drawingLayerControl.ReadOnly = circuit._f14_;
				}
				else if (tree_node!=null)
				{
					ori_auto_attrib_display = tree_node._f2dd9_;
					if (tree_node.Parent==null)
						Text = "~TitleProject"; 
					drawingLayerControl.Layers = tree_node._f4343_.Clone().Layers;
				}
				drawingLayerControl.CellEndEdit+=new EventHandler<DrawingLayerCtrl.DrawingLayerControl.LayerCellEndEditEventArgs>(DrawingLayers_CellEndEdit);
				checkBoxInheritFromProject.Text = "~OptionInheritFromProject";
				try
				{
					dataGridViewUserAttributes.Columns["Inherit"].HeaderText = "~ColumnHeaderInheritFromProject";
				}
				catch
				{ }

				GalriVia.SharedResources.TranslateControls(this);
				if (circuit==null && tree_node==null) return;

				GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(_f58_));
				
				GalriVia.SharedResources.TransProg(dataGridViewUserAttributes.Columns);
				GalriVia.SharedResources.TranslateControls(toolStrip1.Items);

				main_frame = frame;
				tab = activated_tab;
				circ = circuit;
				node = tree_node;
				kb_inner = kb;
				xml = new GalriVia.XMLInOut(kb_inner);
				prj = project;
				selected_attrib_inner = selected_attrib;
				dlangs_inner = dlangs;
				trans_files_inner = trans_files;
				product_db_dialog = Dlg;

				radioButton17.Visible = false;
				radioButton16.Visible = false;
				checkBox24.Visible = false;
				checkBox25.Visible = false;
				checkBox26.Visible = false;
			}
			catch{}	
		}
		
		// fill the drawing layer combobox with the correct entries
		private void FillLayerComboBox(GalriVia.FTCircuit.DrawingLayer[] layers)
		{
			try
			{
				int selected_index = comboBoxDrawingLayer.SelectedIndex;

				comboBoxDrawingLayer.SuspendLayout();
				try
				{
					comboBoxDrawingLayer.Items.Clear();
					// Layer 0 gets no entry, so combo index k stands for layer k+1; an array of
					// length n yields n-1 entries, and an empty or single-entry array leaves the
					// combo empty.
					for (int i=1;i<layers.Length;i++)
					{
						// A missing layer or missing description is shown as an empty text after
						// the separator, so every index still gets exactly one entry.
						string description = layers[i]==null || layers[i].description==null ? "" : layers[i].description;
						// Descriptions starting with "~" are resource keys and are shown
						// translated; any other text is shown as entered.
						if (description.StartsWith("~")) description = GalriVia.SharedResources.TransProg(description);
						comboBoxDrawingLayer.Items.Add(i.ToString()+sep_str+description);
					}
					// Restores the selection from before the rebuild; if the list is now shorter
					// than the old index, the setter throws, the inner catch swallows it and
					// ResumeLayout still runs.
					comboBoxDrawingLayer.SelectedIndex = selected_index;
				}
				catch{}
				comboBoxDrawingLayer.ResumeLayout();
			}
			catch{}
		}

		//rebuild combobox with drawing layer descriptions only if something changed
		private void DrawingLayers_CellEndEdit(object sender, DrawingLayerCtrl.DrawingLayerControl.LayerCellEndEditEventArgs e)
		{
			try
			{
				// Row 0 has no combo entry, so edits there and edits in other columns never touch
				// the combo.
				if (e.RowIndex > 0 && e.Name=="LayerDescription")
				{
					string newname;
					if (e.Text!=null)
					{
						newname = e.RowIndex.ToString() + sep_str + e.Text;
					}
					else newname = e.RowIndex.ToString();
					// Grid row r maps to combo item r-1 because layer 0 is not listed; the combo
					// is rebuilt only when the shown text differs, e.g. row 3 renamed to
					// "Hydraulic" compares against item 2 with "3: Hydraulic".
					if (newname != comboBoxDrawingLayer.Items[e.RowIndex-1].ToString())FillLayerComboBox(drawingLayerControl.Layers);
				}
			}
			catch{}
		}

		/// <summary>
		/// Walks up the parents until a node whose flag is not set; returns null for a null start,
		/// or when every ancestor including the root has the flag set.
		/// </summary>
		private GalriVia.FTTreeNode FindFirstNonInheritingNode(GalriVia.FTTreeNode node)
		{
			try
			{
				if (node==null) return null;
				if (!node.drawing_frame.inherit) return node;
				if (node.Parent!=null) return FindFirstNonInheritingNode(node.Parent);
			}
			catch{}
			return null;
		}

		/// <summary>
		/// Finds the node that actually supplies the reference file by climbing past every node
		/// that inherits it; null if the root inherits as well.
		/// </summary>
		private GalriVia.FTTreeNode FindReferenceOwnerNode(GalriVia.FTTreeNode node)
		{
			try
			{
				if (node==null) return null;
				if (!node.designation_format.inherit) return node;
				if (node.Parent!=null) return FindReferenceOwnerNode(node.Parent);
			}
			catch{}
			return null;
		}

		public void UserAttributesGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// Column 3 is the inherit checkbox; column order 0 name, 1 value, 2 task button, 3
				// inherit, 4 comment is assumed by every index below.
				if (e.ColumnIndex==3)
				{
					GalriVia.DataGridViewDisableCheckBoxCell disable_auto_update_cell = (GalriVia.DataGridViewDisableCheckBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[3];
					if (disable_auto_update_cell.Value!=null && (bool)disable_auto_update_cell.Value==true)
					{
						// For a circuit the values come from its own tree node; for a plain node
						// they come from the parent. A root node with no circuit has nothing to
						// inherit from, so checking the box changes nothing.
						if (circ!=null || node.Parent!=null)
						{
							GalriVia.FTTreeNode isc = circ!=null ? node : node.Parent;

							DataGridViewTextBoxCell attribute_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0];
							DataGridViewTextBoxCell value_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[1];
							DataGridViewTextBoxCell ic_value_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[4];

							// The displayed name may be translated, so the lookup is retried with
							// the raw name kept in the cell's Tag when the first lookup yields
							// null.
							value_cell.Value = isc.GetInheritedAttributeValue(attribute_cell.Value.ToString());
							if (value_cell.Value==null && attribute_cell.Tag is string)
								value_cell.Value = isc.GetInheritedAttributeValue(attribute_cell.Tag as string);
							ic_value_cell.Value = isc._f4355_(attribute_cell.Value.ToString());
							if (ic_value_cell.Value==null && attribute_cell.Tag is string)
								ic_value_cell.Value = isc._f4355_(attribute_cell.Tag as string);
			
							// Inherited rows are locked and greyed so the copied values are not
							// edited locally; unchecking below unlocks them again.
							attribute_cell.ReadOnly = value_cell.ReadOnly = ic_value_cell.ReadOnly = true;
							attribute_cell.Style = value_cell.Style = ic_value_cell.Style = GalriVia.DataGridViewDisableCheckBoxCell.False;
						}	   
					}
					else
					{
						DataGridViewTextBoxCell name_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0];
						DataGridViewTextBoxCell wert_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[1];
						DataGridViewTextBoxCell ic_value_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[4];

						name_cell.ReadOnly = wert_cell.ReadOnly = ic_value_cell.ReadOnly = false;
						name_cell.Style = wert_cell.Style = ic_value_cell.Style = GalriVia.DataGridViewDisableCheckBoxCell.True;
					}
				}	  
				dataGridViewUserAttributes.Invalidate();
			}
			catch{}
		}

		private void UserAttributesGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			try
			{
				// Checkbox cells only raise CellValueChanged after the edit is committed, so
				// committing on the dirty state makes the inherit toggle react on the click
				// instead of when the cell is left.
				if (dataGridViewUserAttributes.IsCurrentCellDirty)
				{
					dataGridViewUserAttributes.CommitEdit(DataGridViewDataErrorContexts.Commit);
				}
			}
			catch{}
		}

		private void UserAttributesGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (e.ColumnIndex==3)
				{
					GalriVia.DataGridViewDisableCheckBoxCell disable_auto_update_cell = (GalriVia.DataGridViewDisableCheckBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[3];
					// A disabled checkbox cell is made read-only so its click cannot toggle it.
					disable_auto_update_cell.ReadOnly = !(disable_auto_update_cell.Enabled);
				}
				// Column 2 is the task button; the inherit cell is read from column 3 to choose
				// between deleting and editing the row.
				if (e.ColumnIndex==2)
				{
					GalriVia.DataGridViewDisableCheckBoxCell inherit_cell = (GalriVia.DataGridViewDisableCheckBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[3];
					DataGridViewButtonCell value_cell = (DataGridViewButtonCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[2];
					if (inherit_cell!=null && !dataGridViewUserAttributes.Rows[e.RowIndex].IsNewRow)
					{
						// A disabled inherit checkbox marks a row that does not come from a
						// parent, so the button deletes the row instead of opening the owner.
						if (inherit_cell.Enabled==false)
						{
							dataGridViewUserAttributes.Rows.Remove(dataGridViewUserAttributes.Rows[e.RowIndex]); 
						}
						else
						{
							GalriVia.FTTreeNode owner = (GalriVia.FTTreeNode)value_cell.Tag;
							if (owner!=null)
							{
								// A plain node editing its own attribute is skipped; only
								// attributes owned elsewhere open the owner's editor.
								if (circ!=null || !object.ReferenceEquals(owner,node))
								{	
									// The form and grid stay disabled while the owner is edited
									// through the main frame and are enabled again afterwards; an
									// exception during that call leaves them disabled.
									Enabled = false;
									dataGridViewUserAttributes.Enabled = false;
									// The untranslated name in the Tag is preferred, so the
									// owner's attribute is found even when the grid shows a
									// translation.
									object attrib_name = dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Tag;
									if (attrib_name!=null && attrib_name is string && !string.IsNullOrEmpty(attrib_name.ToString()))
									{
										main_frame._f1dd6_(prj,owner,attrib_name.ToString());
									}
									else
									{
										main_frame._f1dd6_(prj,owner,dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value.ToString());
									}
									dataGridViewUserAttributes.Enabled = true;
									Enabled = true;
									// After the owner may have changed, inherited values are read
									// again so the row shows the current parent values.
									if (circ!=null || owner.Parent!=null)
									{
										if (inherit_cell.Value!=null && (bool)inherit_cell.Value==true)
										{
											GalriVia.FTTreeNode isc = circ!=null ? owner : owner.Parent;

											DataGridViewTextBoxCell attribute_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0];
											DataGridViewTextBoxCell value_cell2 = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[1];
											DataGridViewTextBoxCell ic_value_cell = (DataGridViewTextBoxCell)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[4];

											value_cell2.Value = isc.GetInheritedAttributeValue(attribute_cell.Value.ToString());
											if (value_cell2.Value==null && attribute_cell.Tag is string)
												value_cell2.Value = isc.GetInheritedAttributeValue(attribute_cell.Tag as string);
											ic_value_cell.Value = isc._f4355_(attribute_cell.Value.ToString());
											if (ic_value_cell.Value==null && attribute_cell.Tag is string)
												ic_value_cell.Value = isc._f4355_(attribute_cell.Tag as string);
										}
									}
								}
							}
						}
					}
				}
			}
			catch{}
		}

		public bool ShowCustomizeButton { get; set; }

		//remove this page and add it to the list of removed pages (if it does not  exist already there);
		private void RemoveTabPage(TabPage page)
		{
			try
			{
				if (tabControlSettings.TabPages.Contains(page))
				{
					tabControlSettings.TabPages.Remove(page);
					// Pages are kept in removed_pages so they can be added again; the Contains
					// check keeps each page listed only once.
					if (!removed_pages.Contains(page))
						removed_pages.Add(page);
				}
			}
			catch{}
		}

		DialogTab tab = DialogTab.TabDrawingFrame;
		List<TabPage> removed_pages = new List<TabPage>();
		List<TabPage> extra_pages = new List<TabPage>();
		
		// get name or null from given DataGridViewRow
		private string GetAttributeName(DataGridViewRow row)
		{
			try
			{
				// Rows with no name, such as the new-row placeholder, return null and are skipped
				// by the lookups below.
				if (row.Cells[0].Value!=null)
				{
					string name = row.Cells[0].Value.ToString();
					// The Tag holds the untranslated name, so matching uses it in preference to
					// the shown text.
					if (row.Cells[0].Tag!=null && row.Cells[0].Tag is string)
						name = (string)row.Cells[0].Tag;
					return name;
				}
			}
			catch{}
			return null;
		}

		// check whether the user table contains a certain property name
		private bool ContainsAttribute(string name)
		{
			try
			{
				foreach(DataGridViewRow row in dataGridViewUserAttributes.Rows)
				{
					string test_name = GetAttributeName(row);
					if (test_name!=null && test_name==name)
						return true;
				}
			}
			catch{}
			return false;
		}

		// find the row of the user table with a certain property name
		private DataGridViewRow FindAttributeRow(string name)
		{
			try
			{
				foreach(DataGridViewRow row in dataGridViewUserAttributes.Rows)
				{
					string test_name = GetAttributeName(row);
					if (test_name!=null && test_name==name)
						return row;
				}
			}
			catch{}
			return null;
		}

		// Add new properties from given file. Do not modify existing names
		private void AddAttributesFromFile(string filename)
		{
			try
			{
				// The drawing is opened relative to the project folder when there is a project; if
				// that yields nothing it is built directly from the file.
				GalriVia.FTCircuit circ = GalriVia.FTProject.LoadPartReferenceCircuit(filename, null, prj==null ? null : System.IO.Path.GetDirectoryName(prj.file_name));
				if (circ==null) circ = new GalriVia.FTCircuit(filename, kb_inner);
				// Page context used to resolve "~" placeholder names below, from the circuit when
				// there is one, otherwise from the node.
				string page = this.circ!=null ? (this.circ._f2efc_(prj)) : (node._f434a_());
				GalriVia.SharedResources.LanguageTable trans_data = dataGridViewUserAttributes.Tag!=null && dataGridViewUserAttributes.Tag is GalriVia.SharedResources.LanguageTable ? (GalriVia.SharedResources.LanguageTable)dataGridViewUserAttributes.Tag : null;
				Dictionary<string,string> attributes = new Dictionary<string,string>();
				if (circ.UserAttributes!=null)
				{
					foreach(GalriVia.FTComponent.ComponentAttribute ca in circ.UserAttributes)
					{
						// Only attributes with a value are imported; the id is used as the key
						// when present, otherwise the name, and a later duplicate key overwrites
						// an earlier one.
						if (!string.IsNullOrEmpty(ca.value))
						{
							if (!string.IsNullOrEmpty(ca.id))
								attributes[ca.id] = ca.value;
							else if (!string.IsNullOrEmpty(ca.name))
								attributes[ca.name] = ca.value;
						}
					}
				}
				DataGridViewCellStyle disabled_style = new DataGridViewCellStyle(); disabled_style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
				foreach(GalriVia.FTComponent cmp in circ.Components)
				{
					// Only text boxes of components with the flag set and no linked object supply
					// attribute names.
					if (cmp.GraphProps.text_box!=null && cmp.GraphProps.text_box.IsLinkedText && cmp.attached_object==null)
					{
						foreach(string attrib in cmp.GraphProps.text_box.LinkNames)
						{
							// Names starting with "%" are never imported, and names already
							// present are not added twice.
							if (!ContainsAttribute(attrib) && !attrib.StartsWith("%"))
							{
								bool disable_edit=false;
								DataGridViewTextBoxCell c0 = new DataGridViewTextBoxCell();
								string tmp = attrib;
								// "~" names are resolved for this page and made read-only, because
								// they denote values set by the program rather than by the user.
								if (attrib.StartsWith("~"))
								{
									tmp = GalriVia.SharedResources._f343d_(attrib, page, false);
									c0.Style = disabled_style;
									disable_edit = true;
								}
								c0.Tag = attrib;
								// A known translation replaces the shown text and is highlighted;
								// the raw name stays in the Tag for lookups.
								if (trans_data!=null && trans_data.id_texts.ContainsKey(tmp))
								{
									tmp = trans_data.id_texts[tmp];
									c0.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
								}
								c0.Value = tmp;

								DataGridViewTextBoxCell c1 = new DataGridViewTextBoxCell();
								if (attributes.ContainsKey(attrib))
									c1.Tag = c1.Value = attributes[attrib];
								DataGridViewButtonCell c2 = new DataGridViewButtonCell();
								GalriVia.DataGridViewDisableCheckBoxCell c3 = new GalriVia.DataGridViewDisableCheckBoxCell();
								DataGridViewTextBoxCell c4 = new DataGridViewTextBoxCell();
								DataGridViewRow row = new DataGridViewRow();
								row.Cells.AddRange(new DataGridViewCell[]{c0,c1,c2,c3,c4});
								dataGridViewUserAttributes.Rows.Add(row);
								// ReadOnly is set after the row is added, since a cell not yet in
								// a grid does not keep it.
								if (disable_edit)
									c0.ReadOnly = true;
							}
							else
								if (attributes.ContainsKey(attrib))
							{
								DataGridViewRow row = FindAttributeRow(attrib);
								// Existing rows only receive an imported value when their value is
								// empty, so local values are never overwritten.
								if (row!=null && (row.Cells[1].Value==null || row.Cells[1].Value.ToString()=="" ))
									row.Cells[1].Tag = row.Cells[1].Value = attributes[attrib];
							}
						}
					}
				}
			}
			catch{}
		}

		private void InheritReferenceCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				string filename = "";
				bool invalid = true;
				if (circ!=null)
				{
					// The flag is switched only long enough to ask which file would apply with the
					// new setting, then put back, so the object is unchanged until the dialog is
					// confirmed.
					bool inherit = circ._f2dcf_;
					circ._f2dcf_ = checkBoxInheritReference.Checked;
					filename = circ.GetDrawingLayerName(prj);
					circ._f2dcf_ = inherit;
					invalid = circ.GetPartNumbersVisible(prj);
				}
				else if (node!=null)
				{
					bool inherit = node._f2dcf_;
					node._f2dcf_ = checkBoxInheritReference.Checked;
					filename = node._f4344_;
					node._f2dcf_ = inherit;
					invalid = node._f4345_;
				}
				referenceControl._f998_(filename,invalid);
				// While inheriting, the reference file cannot be chosen here; the control shows
				// the inherited file instead.
				referenceControl.Enabled = !checkBoxInheritReference.Checked;
			}
			catch{}
		}

		private ArrayList CollectUserAttributeNames(GalriVia.FTTreeNode tree_node)
		{
			ArrayList list = new ArrayList();
			try
			{
				// Names from the root come first, then each child adds names not yet present, so
				// the list is ordered from the root downward with no duplicates.
				if (tree_node.Parent!=null) 
					list = CollectUserAttributeNames(tree_node.Parent);
				else list = new ArrayList();
				if (tree_node.UserAttributes!=null &&tree_node.UserAttributes.Count>0)
				{
					foreach(GalriVia.FTComponent.ComponentAttribute attrib in tree_node.UserAttributes)
					{
						if (!list.Contains(attrib.name))
							list.Add(attrib.name);
					}
				}
			}
			catch{}
			return list;
		}
	}

}
