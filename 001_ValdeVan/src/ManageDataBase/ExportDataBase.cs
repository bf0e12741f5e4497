/*
 * Turns a DataTable into delimited text lines, letting the user pick the delimiter, text
 * qualifier, header line, encoding, and which columns to export in which order. The constructor
 * stores the table and sort settings. Load sets defaults, fills the encoding list and the column
 * grid, then builds the first preview. Every option handler calls UpdatePreview, which rebuilds
 * the lines from the grid's current order and checkboxes, optionally sorts them, and stores them
 * in ExportLines and the preview box. OK parses the chosen code page into encoding, and
 * _isUpdating makes handlers return early during bulk changes.
 */
namespace ManageDataBase
{
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using GalriVia;

public class ExportDataBase : System.Windows.Forms.Form
{
	#region Fields

	/// <summary>
	/// True while defaults or many cells are being set, so change handlers skip their own preview
	/// rebuilds.
	/// </summary>
	private bool _isUpdating;

	public System.Windows.Forms.Button ButtonHelp;

	public System.Windows.Forms.Button ButtonCancel;

	public System.Windows.Forms.Button ButtonOK;

	private System.Windows.Forms.GroupBox groupBoxEncoding;

	private System.Windows.Forms.ComboBox comboBoxEncoding;

	private System.Windows.Forms.GroupBox groupBoxTextQualifier;

	private System.Windows.Forms.RadioButton radioButtonQuoteNone;

	private System.Windows.Forms.RadioButton radioButtonSingleQuote;

	private System.Windows.Forms.RadioButton radioButtonDoubleQuote;

	private System.Windows.Forms.GroupBox groupBox1;

	private System.Windows.Forms.TextBox textBoxDelimiterOther;

	private System.Windows.Forms.RadioButton radioButtonComma;

	private System.Windows.Forms.RadioButton radioButtonOther;

	private System.Windows.Forms.RadioButton radioButtonSemicolon;

	private System.Windows.Forms.RadioButton radioButtonTab;

	private System.Windows.Forms.CheckBox checkBoxColumnHeader;

	private System.Windows.Forms.GroupBox groupBoxPreview;

	private System.Windows.Forms.TextBox textBoxPreview;

	private System.Windows.Forms.GroupBox groupBoxColumns;

	private System.Windows.Forms.Button buttonInvertSelection;

	private System.Windows.Forms.Button buttonSelectAll;

	private System.Windows.Forms.DataGridView dataGridViewColumns;

	private System.Windows.Forms.DataGridViewTextBoxColumn Column;

	private System.Windows.Forms.DataGridViewCheckBoxColumn DoExportAttrib;

	private System.Windows.Forms.VScrollBar scrollBarMoveRows;

	/// <summary>
	/// Result of the encoding choice, set by ButtonOK_Click; Default if the chosen entry cannot be
	/// parsed or resolved.
	/// </summary>
	public System.Text.Encoding encoding = System.Text.Encoding.Default;

	/// <summary>
	/// Index of the table column whose values key the sort of data lines; matched against original
	/// column indexes, so -1 matches none.
	/// </summary>
	private int sortColumnIndex  = -1;
	/// <summary>
	/// Last built output lines, header first if enabled; the same array shown in the preview.
	/// </summary>
	public  string[] ExportLines;

	private bool isTranslationTable;

	/// <summary>
	/// Zero leaves rows in table order, negative sorts descending, positive ascending.
	/// </summary>
	private int sortDirection;

	private System.Data.DataTable table;

	#endregion

	#region Constructor

	public ExportDataBase(System.Data.DataTable data_table, int s_index, int sort_direction, bool is_trans_table)
	{
		InitializeComponent();
		table = data_table;
		sortColumnIndex = s_index;
		sortDirection = sort_direction;
		isTranslationTable = is_trans_table;
		if (isTranslationTable)
		{
			Text = GalriVia.SharedResources.TransProg("~LabelTranslationTable");
			dataGridViewColumns.Columns["DoExportAttrib"].HeaderText = "~OptionDoExportLanguage";
		}
		else
		{
			Text = "~LabelProductDataBase";
		}
		GalriVia.SharedResources.TranslateControls(this);
		GalriVia.SharedResources.ReplaceHelpButton(this, ButtonHelp, new System.ComponentModel.CancelEventHandler(HelpButtonClicked));
		GalriVia.SharedResources.TransProg(dataGridViewColumns.Columns);
		radioButtonDoubleQuote.Text += " (\")";
		radioButtonSingleQuote.Text += " (')";
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Adds one grid row per table column, checked for export, and tags its first cell with the
	/// column's original index. Later reordering moves rows but keeps these tags, so UpdatePreview
	/// can map display order back to table columns.
	/// </summary>
	private void FillColumnList()
	{
		dataGridViewColumns.Rows.Clear();
		try
		{
			foreach (DataColumn column in table.Columns)
			{
				string name = GalriVia.SharedResources.TransProg(column.Caption);
				dataGridViewColumns.Rows.Add(new object[] { name, true });
			}
			int k = 0;
			foreach (DataGridViewRow row in (IEnumerable)dataGridViewColumns.Rows)
			{
				row.Cells[0].Tag = k++;
			}
		}
		catch {}
	}

	/// <summary>
	/// Builds the export lines from current options; any exception abandons the rebuild and leaves
	/// the previous preview and ExportLines as they were.
	/// </summary>
	private void UpdatePreview()
	{
		char value = ';';
		if (radioButtonTab.Checked)
		{
			value = '\t';
		}
		else if (radioButtonComma.Checked)
		{
			value = ',';
		}
		else if (radioButtonOther.Checked && textBoxDelimiterOther.Text.Length == 1 && textBoxDelimiterOther.Text.Length > 0)
		{
			value = textBoxDelimiterOther.Text[0];
		}
		// A null character means no qualifier, tested below as c != 0.
		char c = '\0';
		if (radioButtonDoubleQuote.Checked)
		{
			c = '"';
		}
		else if (radioButtonSingleQuote.Checked)
		{
			c = '\'';
		}
		try
		{
			// Indexed by original column index; true means the column is left out, the inverse of
			// its checkbox.
			var export_option = new bool[table.Columns.Count];

			int k = 0;
			foreach (DataGridViewRow row in (IEnumerable)dataGridViewColumns.Rows)
			{
				DataGridViewCheckBoxCell mycell = (DataGridViewCheckBoxCell)row.Cells[1];
				export_option[(int)dataGridViewColumns.Rows[k].Cells[0].Tag] = !(bool)mycell.Value;
				k++;
			}
			List<string> list1 = new List<string>(table.Rows.Count + 1);
			if (checkBoxColumnHeader.Checked)
			{
				StringBuilder stringBuilder = new StringBuilder();
				// Walks grid rows in display order, so header captions follow the user's column
				// order.
				for (int l = 0; l < table.Columns.Count; l++)
				{
					int n = (int)dataGridViewColumns.Rows[l].Cells[0].Tag;
					if (!export_option[n])
					{
						if (c != 0)
						{
							stringBuilder.Append(c);
						}
						stringBuilder.Append(GalriVia.SharedResources.TransProg(table.Columns[n].Caption));
						if (c != 0)
						{
							stringBuilder.Append(c);
						}
						stringBuilder.Append(value);
					}
				}
				// Drops the delimiter appended after the last exported field.
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Remove(stringBuilder.Length - 1, 1);
					list1.Add(stringBuilder.ToString());
				}
			}
			List<string> list = new List<string>();
			foreach (DataRow dataRow in table.Rows)
			{
				StringBuilder stringBuilder2 = new StringBuilder();
				// Grid row m maps to original column n, so fields come out in display order; the
				// sort key is collected whether or not its column is exported.
				for (int m = 0; m < dataRow.ItemArray.Length; m++)
				{
					int n = (int)dataGridViewColumns.Rows[m].Cells[0].Tag;
					if (n == sortColumnIndex)
					{
						list.Add(dataRow.ItemArray[n].ToString());
					}
					if (!export_option[n])
					{
						if (c != 0)
						{
							stringBuilder2.Append(c);
						}
						// A qualifier inside the value is doubled. Without a qualifier, a value that holds
						// the delimiter or a line break is put in double quotes, its quotes doubled.
						string field = dataRow.ItemArray[n].ToString();
						if (c != 0)
						{
							// For example, with a single quote qualifier the value it's becomes
							// 'it''s'.
							field = field.Replace(c.ToString(), new string(c, 2));
						}
						else if (field.IndexOfAny(new char[] { value, '\r', '\n' }) >= 0)
						{
							// For example, with a semicolon delimiter and no qualifier, a;b"c
							// becomes "a;b""c".
							field = "\"" + field.Replace("\"", "\"\"") + "\"";
						}
						stringBuilder2.Append(field);
						if (c != 0)
						{
							stringBuilder2.Append(c);
						}
						stringBuilder2.Append(value);
					}
				}
				if (stringBuilder2.Length > 0)
				{
					stringBuilder2.Remove(stringBuilder2.Length - 1, 1);
					list1.Add(stringBuilder2.ToString());
				}
			}
			if (sortDirection != 0)
			{
				// Takes the last list.Count lines, which are the data lines since a header, if
				// present, is first.
				string[] sorted_keys = new string[list.Count];
				list1.CopyTo(list1.Count - list.Count, sorted_keys, 0, list.Count);
				string header = list1[0];
				try
				{
					// Sorts the keys and the lines as parallel arrays, so each line moves with its
					// key value from the sort column.
					Array.Sort<string, string>(list.ToArray(), sorted_keys, new KeyComparer(sortDirection < 0, false));
				}
				catch {}
				// More lines than keys means a header line was added, so it is kept on top.
				if (list1.Count > list.Count)
				{
					list1.Clear();
					list1.Add(header);
				}
				else
				{
					list1.Clear();
				}
				list1.AddRange(sorted_keys);
			}
			textBoxPreview.Lines = ExportLines = list1.ToArray();
		}
		catch {}
	}

	#endregion

	#region Events

	private void ExportDataBase_Load(object sender, EventArgs e)
	{
		// Raised so setting the default radio buttons and checkbox does not rebuild the preview
		// before the grid is filled.
		_isUpdating = true;
		radioButtonSemicolon.Checked = true;
		radioButtonQuoteNone.Checked = true;
		checkBoxColumnHeader.Checked = true;
		string text = null;
		foreach (System.Text.EncodingInfo encodingInfo in System.Text.Encoding.GetEncodings())
		{
			ComboBox.ObjectCollection items = comboBoxEncoding.Items;
			int codePage = encodingInfo.CodePage;
			string text2;
			// Each entry reads as the code page number, a space, then the display name;
			// ButtonOK_Click relies on this form.
			items.Add(text2 = codePage.ToString() + " " + encodingInfo.DisplayName);
			if (System.Text.Encoding.Default.CodePage == encodingInfo.CodePage)
			{
				text = text2;
			}
		}
		if (text != null)
		{
			comboBoxEncoding.SelectedItem = text;
		}
		else
		{
			// Falls back to the first encoding when the default code page has no entry.
			comboBoxEncoding.SelectedIndex = 0;
		}
		FillColumnList();
		UpdatePreview();
		_isUpdating = false;
	}

	private void dataGridViewColumns_CellContentClick(object sender, DataGridViewCellEventArgs e)
	{
		if (_isUpdating)
		{
			return;
		}
		try
		{
			// Only clicks on the export checkbox column of a real row flip the value and rebuild
			// the preview.
			if (e.ColumnIndex == 1 && e.RowIndex >= 0)
			{
				DataGridViewCheckBoxCell mycell = (DataGridViewCheckBoxCell)dataGridViewColumns.Rows[e.RowIndex].Cells[1];
				mycell.Value = !(bool)mycell.Value;
				UpdatePreview();
			}
		}
		catch {}
	}

	private void buttonSelectAll_Click(object sender, EventArgs e)
	{
		if (_isUpdating)
		{
			return;
		}
		_isUpdating = true;
		foreach (DataGridViewRow row in (IEnumerable)dataGridViewColumns.Rows)
		{
			((DataGridViewCheckBoxCell)row.Cells[1]).Value = true;
		}
		_isUpdating = false;
		UpdatePreview();
	}

	private void buttonInvertSelection_Click(object sender, EventArgs e)
	{
		if (_isUpdating)
		{
			return;
		}
		_isUpdating = true;
		foreach (DataGridViewRow row in (IEnumerable)dataGridViewColumns.Rows)
		{
			DataGridViewCheckBoxCell mycell = (DataGridViewCheckBoxCell)row.Cells[1];
			mycell.Value = !(bool)mycell.Value;
		}
		_isUpdating = false;
		UpdatePreview();
	}

	private void checkBoxColumnHeader_CheckedChanged(object sender, EventArgs e)
	{
		if (_isUpdating)
		{
			return;
		}
		UpdatePreview();
	}

	private void radioButton_CheckedChanged(object sender, EventArgs e)
	{
		if (_isUpdating)
		{
			return;
		}
		// Changing the choice in a group raises this for both the old and new button; acting only
		// on the checked one rebuilds once.
		if (((RadioButton)sender).Checked)
		{
			UpdatePreview();
		}
	}

	private void textBoxDelimiterOther_TextChanged(object sender, EventArgs e)
	{
		if (_isUpdating)
		{
			return;
		}
		UpdatePreview();
	}

	private void radioButtonQuote_CheckedChanged(object sender, EventArgs e)
	{
		if (_isUpdating)
		{
			return;
		}
		if (((RadioButton)sender).Checked)
		{
			UpdatePreview();
		}
	}

	/// <summary>
	/// Moves the selected rows one place: an increment moves them down, a decrement up. Row tags
	/// are set to 0, 10, 20 and so on, one neighbouring unselected row per selected block is
	/// retagged across the block, and sorting by tag applies the move.
	/// </summary>
	private void scrollBarMoveRows_Scroll(object sender, ScrollEventArgs e)
	{
		int num = 0;
		if (e.Type == ScrollEventType.SmallIncrement || e.Type == ScrollEventType.LargeIncrement)
		{
			num = -1;
		}
		else if (e.Type == ScrollEventType.SmallDecrement || e.Type == ScrollEventType.LargeDecrement)
		{
			num = 1;
		}
		if (num != 0 && dataGridViewColumns.SelectedRows.Count > 0)
		{
			int num2 = 0;
			foreach (DataGridViewRow row in (IEnumerable)dataGridViewColumns.Rows)
			{
				row.Tag = num2 * 10;
				num2++;
			}
			int value = -1;
			if (num < 0)
			{
				foreach (DataGridViewRow row2 in (IEnumerable)dataGridViewColumns.Rows)
				{
					if (row2.Selected)
					{
						if (value < 0)
						{
							// Increment trace: rows A0, B10, C20 with B selected; value becomes 10
							// at B, C gets 9, and sorting yields A, C, B.
							value = (int)row2.Tag;
						}
					}
					else if (value >= 0)
					{
						row2.Tag = value - 1;
						// Reset so the next selected block is handled on its own.
						value = -1;
					}
				}
			}
			else
			{
				for (int num3 = dataGridViewColumns.Rows.Count - 1; num3 >= 0; num3--)
				{
					DataGridViewRow dataGridViewRow = dataGridViewColumns.Rows[num3];
					if (dataGridViewRow.Selected)
					{
						if (value < 0)
						{
							// Decrement trace: rows A0, B10, C20 with B selected, walking from the
							// bottom; value becomes 10 at B, A gets 11, and sorting yields B, A,
							// C.
							value = (int)dataGridViewRow.Tag;
						}
					}
					else if (value >= 0)
					{
						dataGridViewRow.Tag = value + 1;
						value = -1;
					}
				}
			}
			var allrows = new DataGridViewRow[dataGridViewColumns.Rows.Count];
			dataGridViewColumns.Rows.CopyTo(allrows, 0);
			DataGridViewRow[] selected_rows = null;
			// Selection and current cell are saved because clearing and re-adding the rows loses
			// them.
			if (dataGridViewColumns.SelectedRows.Count > 0)
			{
				selected_rows = new DataGridViewRow[dataGridViewColumns.SelectedRows.Count];
				dataGridViewColumns.SelectedRows.CopyTo(selected_rows, 0);
			}
			Array.Sort(allrows, new RowTagComparer());
			DataGridViewCell currentCell = dataGridViewColumns.CurrentCell;
			dataGridViewColumns.Rows.Clear();
			dataGridViewColumns.Rows.AddRange(allrows);
			dataGridViewColumns.ClearSelection();
			dataGridViewColumns.CurrentCell = currentCell;
			if (selected_rows != null)
			{
				foreach (DataGridViewRow row4 in selected_rows)
				{
					row4.Selected = true;
				}
			}
			// The new row order changes the column order of the exported lines.
			UpdatePreview();
		}
	}

	private void ButtonOK_Click(object sender, EventArgs e)
	{
		try
		{
			// Reads the code page number before the first space of the selected entry.
			int codepage  = int.Parse(comboBoxEncoding.Text.Split(' ')[0]);
			encoding = System.Text.Encoding.GetEncoding(codepage);
		}
		catch { encoding = System.Text.Encoding.Default; }
	}

	#endregion

	#region Handle help button and Click event of a help button

	private void buttonHelp_Click(object sender, EventArgs e)
	{
		if (isTranslationTable)
		{
			GalriVia.SharedResources.OpenHelp(this, "dlg-export-translation-table");
		}
		else
		{
			GalriVia.SharedResources.OpenHelp(this, "dlg-export-product-db");
		}
	}

	/// <summary>
	/// Marks the event cancelled and opens the same help topic as the help button.
	/// </summary>
	private void HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
	{
		e.Cancel = true;
		buttonHelp_Click(sender, new EventArgs());
	}

	#endregion

	#region Dispose

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#endregion

	#region InitializeComponent

	/// <summary>
	/// Both delimiter groups share handlers: delimiter buttons use radioButton_CheckedChanged and
	/// qualifier buttons radioButtonQuote_CheckedChanged; OK and Cancel close the dialog through
	/// their DialogResult values.
	/// </summary>
	private void InitializeComponent()
	{
		ButtonHelp = new System.Windows.Forms.Button();
		ButtonCancel = new System.Windows.Forms.Button();
		ButtonOK = new System.Windows.Forms.Button();
		groupBoxEncoding = new System.Windows.Forms.GroupBox();
		comboBoxEncoding = new System.Windows.Forms.ComboBox();
		groupBoxTextQualifier = new System.Windows.Forms.GroupBox();
		radioButtonQuoteNone = new System.Windows.Forms.RadioButton();
		radioButtonSingleQuote = new System.Windows.Forms.RadioButton();
		radioButtonDoubleQuote = new System.Windows.Forms.RadioButton();
		groupBox1 = new System.Windows.Forms.GroupBox();
		textBoxDelimiterOther = new System.Windows.Forms.TextBox();
		radioButtonComma = new System.Windows.Forms.RadioButton();
		radioButtonOther = new System.Windows.Forms.RadioButton();
		radioButtonSemicolon = new System.Windows.Forms.RadioButton();
		radioButtonTab = new System.Windows.Forms.RadioButton();
		checkBoxColumnHeader = new System.Windows.Forms.CheckBox();
		groupBoxPreview = new System.Windows.Forms.GroupBox();
		textBoxPreview = new System.Windows.Forms.TextBox();
		groupBoxColumns = new System.Windows.Forms.GroupBox();
		scrollBarMoveRows = new System.Windows.Forms.VScrollBar();
		buttonInvertSelection = new System.Windows.Forms.Button();
		buttonSelectAll = new System.Windows.Forms.Button();
		dataGridViewColumns = new System.Windows.Forms.DataGridView();
		Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
		DoExportAttrib = new System.Windows.Forms.DataGridViewCheckBoxColumn();
		groupBoxEncoding.SuspendLayout();
		groupBoxTextQualifier.SuspendLayout();
		groupBox1.SuspendLayout();
		groupBoxPreview.SuspendLayout();
		groupBoxColumns.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)dataGridViewColumns).BeginInit();
		SuspendLayout();
		//
		// ButtonHelp
		//
		ButtonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		ButtonHelp.Location = new System.Drawing.Point(555, 512);
		ButtonHelp.Name = "ButtonHelp";
		ButtonHelp.Size = new System.Drawing.Size(75, 23);
		ButtonHelp.TabIndex = 13;
		ButtonHelp.Text = "~ButtonHelp";
		ButtonHelp.UseVisualStyleBackColor = true;
		ButtonHelp.Click += new System.EventHandler(buttonHelp_Click);
		//
		// ButtonCancel
		//
		ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		ButtonCancel.Location = new System.Drawing.Point(474, 512);
		ButtonCancel.Name = "ButtonCancel";
		ButtonCancel.Size = new System.Drawing.Size(75, 23);
		ButtonCancel.TabIndex = 12;
		ButtonCancel.Text = "~ButtonCancel";
		ButtonCancel.UseVisualStyleBackColor = true;
		//
		// ButtonOK
		//
		ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		ButtonOK.Location = new System.Drawing.Point(393, 512);
		ButtonOK.Name = "ButtonOK";
		ButtonOK.Size = new System.Drawing.Size(75, 23);
		ButtonOK.TabIndex = 11;
		ButtonOK.Text = "~ButtonOK";
		ButtonOK.UseVisualStyleBackColor = true;
		ButtonOK.Click += new System.EventHandler(ButtonOK_Click);
		//
		// groupBoxEncoding
		//
		groupBoxEncoding.Controls.Add(comboBoxEncoding);
		groupBoxEncoding.Location = new System.Drawing.Point(12, 261);
		groupBoxEncoding.Name = "groupBoxEncoding";
		groupBoxEncoding.Size = new System.Drawing.Size(234, 52);
		groupBoxEncoding.TabIndex = 16;
		groupBoxEncoding.TabStop = false;
		groupBoxEncoding.Text = "~LabelCharacterCode";
		//
		// comboBoxEncoding
		//
		comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxEncoding.FormattingEnabled = true;
		comboBoxEncoding.Location = new System.Drawing.Point(6, 19);
		comboBoxEncoding.Name = "comboBoxEncoding";
		comboBoxEncoding.Size = new System.Drawing.Size(222, 21);
		comboBoxEncoding.TabIndex = 0;
		//
		// groupBoxTextQualifier
		//
		groupBoxTextQualifier.Controls.Add(radioButtonQuoteNone);
		groupBoxTextQualifier.Controls.Add(radioButtonSingleQuote);
		groupBoxTextQualifier.Controls.Add(radioButtonDoubleQuote);
		groupBoxTextQualifier.Location = new System.Drawing.Point(12, 163);
		groupBoxTextQualifier.Name = "groupBoxTextQualifier";
		groupBoxTextQualifier.Size = new System.Drawing.Size(234, 92);
		groupBoxTextQualifier.TabIndex = 15;
		groupBoxTextQualifier.TabStop = false;
		groupBoxTextQualifier.Text = "~LabelTextIdentificator";
		//
		// radioButtonQuoteNone
		//
		radioButtonQuoteNone.AutoSize = true;
		radioButtonQuoteNone.Location = new System.Drawing.Point(23, 65);
		radioButtonQuoteNone.Name = "radioButtonQuoteNone";
		radioButtonQuoteNone.Size = new System.Drawing.Size(165, 17);
		radioButtonQuoteNone.TabIndex = 2;
		radioButtonQuoteNone.TabStop = true;
		radioButtonQuoteNone.Text = "~OptionTextIdentificatorNone";
		radioButtonQuoteNone.UseVisualStyleBackColor = true;
		radioButtonQuoteNone.CheckedChanged += new System.EventHandler(radioButtonQuote_CheckedChanged);
		//
		// radioButtonSingleQuote
		//
		radioButtonSingleQuote.AutoSize = true;
		radioButtonSingleQuote.Location = new System.Drawing.Point(23, 42);
		radioButtonSingleQuote.Name = "radioButtonSingleQuote";
		radioButtonSingleQuote.Size = new System.Drawing.Size(121, 17);
		radioButtonSingleQuote.TabIndex = 1;
		radioButtonSingleQuote.TabStop = true;
		radioButtonSingleQuote.Text = "~OptionSingleQuote";
		radioButtonSingleQuote.UseVisualStyleBackColor = true;
		radioButtonSingleQuote.CheckedChanged += new System.EventHandler(radioButtonQuote_CheckedChanged);
		//
		// radioButtonDoubleQuote
		//
		radioButtonDoubleQuote.AutoSize = true;
		radioButtonDoubleQuote.Location = new System.Drawing.Point(23, 19);
		radioButtonDoubleQuote.Name = "radioButtonDoubleQuote";
		radioButtonDoubleQuote.Size = new System.Drawing.Size(126, 17);
		radioButtonDoubleQuote.TabIndex = 0;
		radioButtonDoubleQuote.TabStop = true;
		radioButtonDoubleQuote.Text = "~OptionDoubleQuote";
		radioButtonDoubleQuote.UseVisualStyleBackColor = true;
		radioButtonDoubleQuote.CheckedChanged += new System.EventHandler(radioButtonQuote_CheckedChanged);
		//
		// groupBox1
		//
		groupBox1.Controls.Add(textBoxDelimiterOther);
		groupBox1.Controls.Add(radioButtonComma);
		groupBox1.Controls.Add(radioButtonOther);
		groupBox1.Controls.Add(radioButtonSemicolon);
		groupBox1.Controls.Add(radioButtonTab);
		groupBox1.Location = new System.Drawing.Point(12, 12);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new System.Drawing.Size(234, 145);
		groupBox1.TabIndex = 14;
		groupBox1.TabStop = false;
		groupBox1.Text = "~LabelColumnDelimiter";
		//
		// textBoxDelimiterOther
		//
		textBoxDelimiterOther.Location = new System.Drawing.Point(42, 111);
		textBoxDelimiterOther.MaxLength = 1;
		textBoxDelimiterOther.Name = "textBoxDelimiterOther";
		textBoxDelimiterOther.Size = new System.Drawing.Size(31, 20);
		textBoxDelimiterOther.TabIndex = 4;
		textBoxDelimiterOther.TextChanged += new System.EventHandler(textBoxDelimiterOther_TextChanged);
		//
		// radioButtonComma
		//
		radioButtonComma.AutoSize = true;
		radioButtonComma.Location = new System.Drawing.Point(23, 42);
		radioButtonComma.Name = "radioButtonComma";
		radioButtonComma.Size = new System.Drawing.Size(138, 17);
		radioButtonComma.TabIndex = 1;
		radioButtonComma.TabStop = true;
		radioButtonComma.Text = "~OptionDelimiterComma";
		radioButtonComma.UseVisualStyleBackColor = true;
		radioButtonComma.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		//
		// radioButtonOther
		//
		radioButtonOther.AutoSize = true;
		radioButtonOther.Location = new System.Drawing.Point(23, 88);
		radioButtonOther.Name = "radioButtonOther";
		radioButtonOther.Size = new System.Drawing.Size(129, 17);
		radioButtonOther.TabIndex = 3;
		radioButtonOther.TabStop = true;
		radioButtonOther.Text = "~OptionDelimiterOther";
		radioButtonOther.UseVisualStyleBackColor = true;
		radioButtonOther.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		//
		// radioButtonSemicolon
		//
		radioButtonSemicolon.AutoSize = true;
		radioButtonSemicolon.Location = new System.Drawing.Point(23, 65);
		radioButtonSemicolon.Name = "radioButtonSemicolon";
		radioButtonSemicolon.Size = new System.Drawing.Size(152, 17);
		radioButtonSemicolon.TabIndex = 2;
		radioButtonSemicolon.TabStop = true;
		radioButtonSemicolon.Text = "~OptionDelimiterSemicolon";
		radioButtonSemicolon.UseVisualStyleBackColor = true;
		radioButtonSemicolon.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		//
		// radioButtonTab
		//
		radioButtonTab.AutoSize = true;
		radioButtonTab.Location = new System.Drawing.Point(23, 19);
		radioButtonTab.Name = "radioButtonTab";
		radioButtonTab.Size = new System.Drawing.Size(108, 17);
		radioButtonTab.TabIndex = 0;
		radioButtonTab.TabStop = true;
		radioButtonTab.Text = "~OptionTabulator";
		radioButtonTab.UseVisualStyleBackColor = true;
		radioButtonTab.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
		//
		// checkBoxColumnHeader
		//
		checkBoxColumnHeader.AutoSize = true;
		checkBoxColumnHeader.Location = new System.Drawing.Point(18, 319);
		checkBoxColumnHeader.Name = "checkBoxColumnHeader";
		checkBoxColumnHeader.Size = new System.Drawing.Size(164, 17);
		checkBoxColumnHeader.TabIndex = 18;
		checkBoxColumnHeader.Text = "~OptionExportColumnHeader";
		checkBoxColumnHeader.UseVisualStyleBackColor = true;
		checkBoxColumnHeader.CheckedChanged += new System.EventHandler(checkBoxColumnHeader_CheckedChanged);
		//
		// groupBoxPreview
		//
		groupBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
		groupBoxPreview.Controls.Add(textBoxPreview);
		groupBoxPreview.Location = new System.Drawing.Point(12, 345);
		groupBoxPreview.Name = "groupBoxPreview";
		groupBoxPreview.Size = new System.Drawing.Size(620, 157);
		groupBoxPreview.TabIndex = 19;
		groupBoxPreview.TabStop = false;
		groupBoxPreview.Text = "~LabelPreview";
		//
		// textBoxPreview
		//
		textBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
		textBoxPreview.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		textBoxPreview.Location = new System.Drawing.Point(3, 16);
		textBoxPreview.Multiline = true;
		textBoxPreview.Name = "textBoxPreview";
		textBoxPreview.ReadOnly = true;
		textBoxPreview.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		textBoxPreview.Size = new System.Drawing.Size(614, 138);
		textBoxPreview.TabIndex = 0;
		textBoxPreview.WordWrap = false;
		//
		// groupBoxColumns
		//
		groupBoxColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		groupBoxColumns.Controls.Add(scrollBarMoveRows);
		groupBoxColumns.Controls.Add(buttonInvertSelection);
		groupBoxColumns.Controls.Add(buttonSelectAll);
		groupBoxColumns.Controls.Add(dataGridViewColumns);
		groupBoxColumns.Location = new System.Drawing.Point(252, 12);
		groupBoxColumns.Name = "groupBoxColumns";
		groupBoxColumns.Size = new System.Drawing.Size(380, 301);
		groupBoxColumns.TabIndex = 20;
		groupBoxColumns.TabStop = false;
		groupBoxColumns.Text = "~LabelColumnSelection";
		//
		// scrollBarMoveRows
		//
		scrollBarMoveRows.LargeChange = 1;
		scrollBarMoveRows.Location = new System.Drawing.Point(3, 125);
		scrollBarMoveRows.Name = "scrollBarMoveRows";
		scrollBarMoveRows.Size = new System.Drawing.Size(34, 34);
		scrollBarMoveRows.TabIndex = 3;
		scrollBarMoveRows.Scroll += new System.Windows.Forms.ScrollEventHandler(scrollBarMoveRows_Scroll);
		//
		// buttonInvertSelection
		//
		buttonInvertSelection.Location = new System.Drawing.Point(189, 272);
		buttonInvertSelection.Name = "buttonInvertSelection";
		buttonInvertSelection.Size = new System.Drawing.Size(143, 23);
		buttonInvertSelection.TabIndex = 2;
		buttonInvertSelection.Text = "~ButtonInvertSelection";
		buttonInvertSelection.UseVisualStyleBackColor = true;
		buttonInvertSelection.Click += new System.EventHandler(buttonInvertSelection_Click);
		//
		// buttonSelectAll
		//
		buttonSelectAll.Location = new System.Drawing.Point(40, 272);
		buttonSelectAll.Name = "buttonSelectAll";
		buttonSelectAll.Size = new System.Drawing.Size(143, 23);
		buttonSelectAll.TabIndex = 1;
		buttonSelectAll.Text = "~ButtonSelectAll";
		buttonSelectAll.UseVisualStyleBackColor = true;
		buttonSelectAll.Click += new System.EventHandler(buttonSelectAll_Click);
		//
		// dataGridViewColumns
		//
		dataGridViewColumns.AllowUserToAddRows = false;
		dataGridViewColumns.AllowUserToDeleteRows = false;
		dataGridViewColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
		dataGridViewColumns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
		dataGridViewColumns.BackgroundColor = System.Drawing.SystemColors.Control;
		dataGridViewColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		dataGridViewColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Column, DoExportAttrib });
		dataGridViewColumns.Location = new System.Drawing.Point(40, 16);
		dataGridViewColumns.Name = "dataGridViewColumns";
		dataGridViewColumns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		dataGridViewColumns.Size = new System.Drawing.Size(337, 250);
		dataGridViewColumns.TabIndex = 0;
		dataGridViewColumns.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridViewColumns_CellContentClick);
		//
		// Column
		//
		Column.HeaderText = "~LabelColumn";
		Column.Name = "Column";
		Column.ReadOnly = true;
		//
		// DoExportAttrib
		//
		DoExportAttrib.HeaderText = "~OptionDoExportAttribute";
		DoExportAttrib.Name = "DoExportAttrib";
		//
		// ExportDataBase
		//
		this.AcceptButton = ButtonOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = ButtonCancel;
		this.ClientSize = new System.Drawing.Size(642, 547);
		this.Controls.Add(groupBoxColumns);
		this.Controls.Add(groupBoxPreview);
		this.Controls.Add(checkBoxColumnHeader);
		this.Controls.Add(groupBoxEncoding);
		this.Controls.Add(groupBoxTextQualifier);
		this.Controls.Add(groupBox1);
		this.Controls.Add(ButtonHelp);
		this.Controls.Add(ButtonCancel);
		this.Controls.Add(ButtonOK);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(650, 500);
		this.Name = "ExportDataBase";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "ExportDataBase";
		this.Load += new System.EventHandler(ExportDataBase_Load);
		groupBoxEncoding.ResumeLayout(false);
		groupBoxTextQualifier.ResumeLayout(false);
		groupBoxTextQualifier.PerformLayout();
		groupBox1.ResumeLayout(false);
		groupBox1.PerformLayout();
		groupBoxPreview.ResumeLayout(false);
		groupBoxPreview.PerformLayout();
		groupBoxColumns.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)dataGridViewColumns).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion

	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Orders sort keys with culture-aware string comparison; descending swaps the arguments, and
	/// normalize first passes both through FTConvert._f418a_.
	/// </summary>
	public class KeyComparer : IComparer<string>
	{
		private bool descending;

		private bool normalize;

		public KeyComparer(bool descending, bool normalize)
		{
			this.descending = descending;
			this.normalize = normalize;
		}

		public int Compare(string a, string b)
		{
			if (normalize)
			{
				a = FTConvert._f418a_(a);
				b = FTConvert._f418a_(b);
			}
			if (descending)
			{
				return string.Compare(b, a);
			}
			return string.Compare(a, b);
		}
	}

	/// <summary>
	/// Orders grid rows by their integer Tag, the positions set in scrollBarMoveRows_Scroll.
	/// </summary>
	public class RowTagComparer : IComparer<DataGridViewRow>
	{
		public int Compare(DataGridViewRow x, DataGridViewRow y)
		{
			return (int)x.Tag - (int)y.Tag;
		}
	}
}
}
