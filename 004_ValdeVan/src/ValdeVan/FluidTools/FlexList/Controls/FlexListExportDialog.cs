/*
 * Modal dialog that writes the evaluated flex list to a delimited text file. The constructor
 * translates the controls, fills the code page list, and copies the caller's list definition.
 * Ticking columns in the checked list changes only Visible on that copy. On OK, Export asks for a
 * path, puts the copy into the evaluation params, evaluates, and hands the table to ToCsv. It uses
 * the header, quoting, delimiter and encoding read from the controls. The dialog closes with OK
 * only when the file was written.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.FlexList.Controls
{
	using ValdeVan.FluidTools.FlexList.Base;
	using ValdeVan.FluidTools.Table.Base;

	using GalriVia;
	using ValdeVan.Common;

	public partial class FlexListExportDialog : Form
	{
		/// <summary>
		/// Export replaces ListDefinition on this object with the edited copy, so the caller's
		/// params object changes as well.
		/// </summary>
		private FlexListEvaluationParams m_ListEvalParams;

		/// <summary>
		/// A copy, so visibility toggled here never touches the definition the caller passed in. It
		/// is null when the params or their definition are null.
		/// </summary>
		private FlexListDefinition m_ListDefinition;

		#region auto generated area

		private Button buttonCancel;

		private Button buttonOk;

		private Button buttonHelp;

		private System.ComponentModel.IContainer components;

		// specific component declaration
		private GroupBox groupBox1;

		private CheckBox checkBoxExportColumnHeader;

		private CheckBox checkBoxExportQuotationMarks;

		private GroupBox groupBoxColumnDelimiter;

		private RadioButton radioButtonOtherDelimiter;

		private RadioButton radioButtonSemicolon;

		private RadioButton radioButtonComma;

		private RadioButton radioButtonTabulator;

		private GroupBox groupBoxEncoding;

		private ComboBox comboBoxCodepage;

		private TextBox textBoxOtherDelimiter;

		private GroupBox groupBoxColumnSelection;

		private CheckedListBox checkedListBoxColumns;

		private Button buttonInvertSelection;

		private Button buttonSelectAll;

		#endregion auto generated area

		public bool ExportColumnHeader
		{
			get
			{
				return this.checkBoxExportColumnHeader.Checked;
			}
			set
			{
				this.checkBoxExportColumnHeader.Checked = value;
			}
		}

		public bool QuoteRelevantStrings
		{
			get
			{
				return this.checkBoxExportQuotationMarks.Checked;
			}
			set
			{
				this.checkBoxExportQuotationMarks.Checked = value;
			}
		}

		/// <summary>
		/// Radio buttons are checked in order comma, semicolon, tab. If none is checked, the result
		/// is the free text box, which may be empty.
		/// </summary>
		public string DelimiterString
		{
			get
			{
				if (this.radioButtonComma.Checked)
				{
					return ",";
				}

				if (this.radioButtonSemicolon.Checked)
				{
					return ";";
				}

				if (this.radioButtonTabulator.Checked)
				{
					return "\t";
				}

				return this.textBoxOtherDelimiter.Text;
			}
			set
			{
				try
				{
					// Each button is set by an exact ordinal match. Any other value, null
					// included, leaves only Other checked and copies the value into the text box;
					// for example "|" selects Other with text "|".
					this.radioButtonComma.Checked = string.Equals(value, ",", StringComparison.Ordinal);
					this.radioButtonSemicolon.Checked = string.Equals(value, ";", StringComparison.Ordinal);
					this.radioButtonTabulator.Checked = string.Equals(value, "\t", StringComparison.Ordinal);
					this.radioButtonOtherDelimiter.Checked = !this.radioButtonComma.Checked && !this.radioButtonSemicolon.Checked && !this.radioButtonTabulator.Checked;
					if (this.radioButtonOtherDelimiter.Checked)
					{
						this.textBoxOtherDelimiter.Text = value;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		public Encoding Encoding
		{
			get
			{
				try
				{
					// Items have the form "<code page> <name>", and the number before the first
					// space is the code page. A parse or lookup failure falls through to
					// Encoding.Default.
					return Encoding.GetEncoding(int.Parse(this.comboBoxCodepage.Text.Split(' ')[0]));
				}
				catch (Exception)
				{
				}

				return Encoding.Default;
			}

			set
			{
				if (value == null)
				{
					return;
				}

				int codepage = value.CodePage;
				// The selection only takes effect when this composed text exactly matches an entry
				// added by FillCodepageComboBox.
				string text = codepage.ToString() + " " + value.EncodingName;
				this.comboBoxCodepage.SelectedItem = text;
			}
		}

		/// <summary>
		/// Initial file name offered in the save dialog; the chosen path is not written back here.
		/// </summary>
		public string FileName { get; set; }

		//******************************************************************************

		public FlexListExportDialog(Point location, FlexListEvaluationParams listEvalParams)
		{
			this.InitializeComponent();
			SharedResources.ReplaceHelpButton(this, this.buttonHelp, this.buttonHelp_Click);
			SharedResources.TranslateControls(this);

			this.SetStartPosition(location);
			this.FillCodepageComboBox();
			this.m_ListEvalParams = listEvalParams;
			this.m_ListDefinition = listEvalParams?.ListDefinition?.CreateCopy();
			this.FillColumnSelectionListBox();
		}

		private void SetStartPosition(Point location)
		{
			// A coordinate of int.MinValue means no location was given, so the designer's
			// CenterScreen start position stays.
			if (location.X != int.MinValue && location.Y != int.MinValue)
			{
				this.Location = location;
				this.StartPosition = FormStartPosition.Manual;
			}
		}

		/// <summary>
		/// Each item is "&lt;code page&gt; &lt;display name&gt;". The entry matching
		/// Encoding.Default is preselected, otherwise the first item. Nothing is selected when the
		/// list is empty, because the exception is swallowed.
		/// </summary>
		private void FillCodepageComboBox()
		{
			try
			{
				// try to find the current selected item (could be different than Encoding.Default)
				string currentSelectedItem = null;

				// fill drop down
				EncodingInfo[] encodings = Encoding.GetEncodings();
				foreach (EncodingInfo encodingInfo in encodings)
				{
					int codepage = encodingInfo.CodePage;
					string text = codepage.ToString() + " " + encodingInfo.DisplayName;

					// check if this is the current selected item
					if (Encoding.Default.CodePage == encodingInfo.CodePage)
					{
						currentSelectedItem = text;
					}

					this.comboBoxCodepage.Items.Add(text);
				}

				if (currentSelectedItem != null)
				{
					this.comboBoxCodepage.SelectedItem = currentSelectedItem;
				}
				else
				{
					this.comboBoxCodepage.SelectedIndex = 0;
				}
			}
			catch (Exception)
			{
			}
		}

		private void FillColumnSelectionListBox()
		{
			try
			{
				this.checkedListBoxColumns.Items.Clear();

				// Without both objects the list stays empty, so there is nothing to choose.
				if (this.m_ListDefinition == null || this.m_ListEvalParams == null)
				{
					return;
				}

				// Note: We use here the eval params instead of the control, becaus we must use the connection's lang-pack, which might be different from the control.
				IContentTranslator langPackData = this.m_ListEvalParams.ContentTranslator;
				ColumnCollection columns = this.m_ListDefinition.View.Columns;
				// Only FlexListColumnProperties entries are listed; any other column type is
				// skipped.
				foreach (IColumnProperties columnPropBase in columns)
				{
					FlexListColumnProperties column = columnPropBase as FlexListColumnProperties;
					if (column == null)
					{
						continue;
					}

					string displayName = column.Heading;
					if (langPackData != null)
					{
						displayName = langPackData.Translate(displayName);
					}

					ListBoxItem listBoxItem = new ListBoxItem() { DisplayName = displayName, Column = column };
					// The starting check state mirrors the copy's Visible flag, so the list opens
					// showing the current column choice.
					this.checkedListBoxColumns.Items.Add(listBoxItem, column.Visible);
				}
			}
			catch (Exception)
			{
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				SharedResources.OpenHelp(this, "rpt-export-settings");
			}
			catch (Exception)
			{
			}
		}

		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			this.textBoxOtherDelimiter.Enabled = this.radioButtonOtherDelimiter.Checked;
		}

		/// <summary>
		/// ItemCheck fires before the check state changes, so the new state must come from
		/// e.NewValue, not from GetItemChecked.
		/// </summary>
		private void checkedListBoxColumns_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			try
			{
				ListBoxItem listBoxItem = this.checkedListBoxColumns.Items[e.Index] as ListBoxItem;
				if (listBoxItem == null)
				{
					return;
				}

				listBoxItem.Column.Visible = e.NewValue == CheckState.Checked;
			}
			catch (Exception)
			{
			}
		}

		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
			try
			{
				for (int i = 0; i < this.checkedListBoxColumns.Items.Count; i++)
				{
					// SetItemChecked raises ItemCheck, so this loop also sets Visible on every
					// listed column.
					this.checkedListBoxColumns.SetItemChecked(i, true);
				}
			}
			catch (Exception)
			{
			}
		}

		private void buttonInvertSelection_Click(object sender, EventArgs e)
		{
			try
			{
				for (int i = 0; i < this.checkedListBoxColumns.Items.Count; i++)
				{
					this.checkedListBoxColumns.SetItemChecked(i, !this.checkedListBoxColumns.GetItemChecked(i));
				}
			}
			catch (Exception)
			{
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (this.Export())
			{
				// Setting DialogResult closes the modal form; a failed or cancelled export closes
				// it as Cancel.
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// The save dialog comes first. Cancelling it, an empty name or missing params returns
		/// false before anything is evaluated. Any exception also returns false, and only a failed
		/// ToCsv shows a message.
		/// </summary>
		public bool Export()
		{
			try
			{
				SaveFileDialog fileDialog = new SaveFileDialog()
				{
					FileName = this.FileName,
					Filter = SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv)|*.txt;*.csv|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*"
				};

				if (fileDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(fileDialog.FileName)
				  || this.m_ListEvalParams == null)
				{
					return false;
				}

				// This must happen before Evaluate so that the result uses the copy, with only the
				// ticked columns visible.
				this.m_ListEvalParams.ListDefinition = this.m_ListDefinition;
				FlexListResult result = FlexListEvaluator.Evaluate(this.m_ListEvalParams);

				CsvExportParams settings = new CsvExportParams
				{
					ExportHeaderNames = this.ExportColumnHeader,
					UseTextQualifier = this.QuoteRelevantStrings,
					Delimiter = this.DelimiterString,
					Encoding = this.Encoding,
					FileName = fileDialog.FileName
				};

				// On failure the path and a translated error text are shown together, and the
				// dialog then closes as Cancel.
				if (!result.Table.ToCsv(settings))
				{
					MessageBox.Show(fileDialog.FileName + "\n" + SharedResources.TransProg("~MessageFailedToSaveFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				return true;
			}
			catch (Exception)
			{
			}

			return false;
		}

		//******************************************************************************

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		//******************************************************************************

		private void InitializeComponent()
		{
			this.buttonCancel = new Button();
			this.buttonOk = new Button();
			this.buttonHelp = new Button();
			this.groupBox1 = new GroupBox();
			this.checkBoxExportQuotationMarks = new CheckBox();
			this.checkBoxExportColumnHeader = new CheckBox();
			this.groupBoxColumnDelimiter = new GroupBox();
			this.textBoxOtherDelimiter = new TextBox();
			this.radioButtonOtherDelimiter = new RadioButton();
			this.radioButtonSemicolon = new RadioButton();
			this.radioButtonComma = new RadioButton();
			this.radioButtonTabulator = new RadioButton();
			this.groupBoxEncoding = new GroupBox();
			this.comboBoxCodepage = new ComboBox();
			this.groupBoxColumnSelection = new GroupBox();
			this.checkedListBoxColumns = new CheckedListBox();
			this.buttonInvertSelection = new Button();
			this.buttonSelectAll = new Button();
			this.groupBox1.SuspendLayout();
			this.groupBoxColumnDelimiter.SuspendLayout();
			this.groupBoxEncoding.SuspendLayout();
			this.groupBoxColumnSelection.SuspendLayout();
			this.SuspendLayout();

			//
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(417, 298);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 18;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;

			//
			// buttonOk
			// 
			this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(336, 298);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 19;
			this.buttonOk.Text = "~ButtonOK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new EventHandler(this.buttonOK_Click);

			//
			// buttonHelp
			// 
			this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonHelp.Location = new System.Drawing.Point(498, 298);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 20;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);

			//
			// groupBox1 - fileformat check boxes
			// 
			this.groupBox1.Controls.Add(this.checkBoxExportQuotationMarks);
			this.groupBox1.Controls.Add(this.checkBoxExportColumnHeader);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(285, 69);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~TileExportFileFormat";

			//
			// checkBoxExportQuotationMarks
			// 
			this.checkBoxExportQuotationMarks.AutoSize = true;
			this.checkBoxExportQuotationMarks.Location = new System.Drawing.Point(18, 42);
			this.checkBoxExportQuotationMarks.Name = "checkBoxExportQuotationMarks";
			this.checkBoxExportQuotationMarks.Size = new System.Drawing.Size(169, 17);
			this.checkBoxExportQuotationMarks.TabIndex = 1;
			this.checkBoxExportQuotationMarks.Text = "~OptionExportQuotationMarks";
			this.checkBoxExportQuotationMarks.UseVisualStyleBackColor = true;

			//
			// checkBoxExportColumnHeader
			// 
			this.checkBoxExportColumnHeader.AutoSize = true;
			this.checkBoxExportColumnHeader.Checked = true;
			this.checkBoxExportColumnHeader.CheckState = CheckState.Checked;
			this.checkBoxExportColumnHeader.Location = new System.Drawing.Point(18, 19);
			this.checkBoxExportColumnHeader.Name = "checkBoxExportColumnHeader";
			this.checkBoxExportColumnHeader.Size = new System.Drawing.Size(164, 17);
			this.checkBoxExportColumnHeader.TabIndex = 0;
			this.checkBoxExportColumnHeader.Text = "~OptionExportColumnHeader";
			this.checkBoxExportColumnHeader.UseVisualStyleBackColor = true;

			//
			// groupBoxColumnDelimiter
			// 
			this.groupBoxColumnDelimiter.Controls.Add(this.textBoxOtherDelimiter);
			this.groupBoxColumnDelimiter.Controls.Add(this.radioButtonOtherDelimiter);
			this.groupBoxColumnDelimiter.Controls.Add(this.radioButtonSemicolon);
			this.groupBoxColumnDelimiter.Controls.Add(this.radioButtonComma);
			this.groupBoxColumnDelimiter.Controls.Add(this.radioButtonTabulator);
			this.groupBoxColumnDelimiter.Location = new System.Drawing.Point(12, 87);
			this.groupBoxColumnDelimiter.Name = "groupBoxColumnDelimiter";
			this.groupBoxColumnDelimiter.Size = new System.Drawing.Size(285, 142);
			this.groupBoxColumnDelimiter.TabIndex = 22;
			this.groupBoxColumnDelimiter.TabStop = false;
			this.groupBoxColumnDelimiter.Text = "~LabelColumnDelimiter";

			//
			// textBoxOtherDelimiter
			// 
			this.textBoxOtherDelimiter.Enabled = false;
			this.textBoxOtherDelimiter.Location = new System.Drawing.Point(38, 111);
			this.textBoxOtherDelimiter.Name = "textBoxOtherDelimiter";
			this.textBoxOtherDelimiter.Size = new System.Drawing.Size(69, 20);
			this.textBoxOtherDelimiter.TabIndex = 4;

			//
			// radioButtonOtherDelimiter
			// 
			this.radioButtonOtherDelimiter.AutoSize = true;
			this.radioButtonOtherDelimiter.Location = new System.Drawing.Point(18, 88);
			this.radioButtonOtherDelimiter.Name = "radioButtonOtherDelimiter";
			this.radioButtonOtherDelimiter.Size = new System.Drawing.Size(129, 17);
			this.radioButtonOtherDelimiter.TabIndex = 3;
			this.radioButtonOtherDelimiter.Text = "~OptionDelimiterOther";
			this.radioButtonOtherDelimiter.UseVisualStyleBackColor = true;
			this.radioButtonOtherDelimiter.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);

			//
			// radioButtonSemicolon
			// 
			this.radioButtonSemicolon.AutoSize = true;
			this.radioButtonSemicolon.Location = new System.Drawing.Point(18, 65);
			this.radioButtonSemicolon.Name = "radioButtonSemicolon";
			this.radioButtonSemicolon.Size = new System.Drawing.Size(152, 17);
			this.radioButtonSemicolon.TabIndex = 2;
			this.radioButtonSemicolon.Text = "~OptionDelimiterSemicolon";
			this.radioButtonSemicolon.UseVisualStyleBackColor = true;
			this.radioButtonSemicolon.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);

			//
			// radioButtonComma
			// 
			this.radioButtonComma.AutoSize = true;
			this.radioButtonComma.Location = new System.Drawing.Point(18, 42);
			this.radioButtonComma.Name = "radioButtonComma";
			this.radioButtonComma.Size = new System.Drawing.Size(138, 17);
			this.radioButtonComma.TabIndex = 1;
			this.radioButtonComma.Text = "~OptionDelimiterComma";
			this.radioButtonComma.UseVisualStyleBackColor = true;
			this.radioButtonComma.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);

			//
			// radioButtonTabulator
			// 
			this.radioButtonTabulator.AutoSize = true;
			this.radioButtonTabulator.Checked = true;
			this.radioButtonTabulator.Location = new System.Drawing.Point(18, 19);
			this.radioButtonTabulator.Name = "radioButtonTabulator";
			this.radioButtonTabulator.Size = new System.Drawing.Size(108, 17);
			this.radioButtonTabulator.TabIndex = 0;
			this.radioButtonTabulator.TabStop = true;
			this.radioButtonTabulator.Text = "~OptionTabulator";
			this.radioButtonTabulator.UseVisualStyleBackColor = true;
			this.radioButtonTabulator.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);

			//
			// groupBoxEncoding
			// 
			this.groupBoxEncoding.Controls.Add(this.comboBoxCodepage);
			this.groupBoxEncoding.Location = new System.Drawing.Point(12, 235);
			this.groupBoxEncoding.Name = "groupBoxEncoding";
			this.groupBoxEncoding.Size = new System.Drawing.Size(285, 52);
			this.groupBoxEncoding.TabIndex = 23;
			this.groupBoxEncoding.TabStop = false;
			this.groupBoxEncoding.Text = "~LabelCharacterCode";

			//
			// comboBoxCodepage
			// 
			this.comboBoxCodepage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxCodepage.FormattingEnabled = true;
			this.comboBoxCodepage.Location = new System.Drawing.Point(18, 19);
			this.comboBoxCodepage.Name = "comboBoxCodepage";
			this.comboBoxCodepage.Size = new System.Drawing.Size(245, 21);
			this.comboBoxCodepage.TabIndex = 0;

			//
			// groupBoxColumnSelection
			// 
			this.groupBoxColumnSelection.Controls.Add(this.checkedListBoxColumns);
			this.groupBoxColumnSelection.Controls.Add(this.buttonInvertSelection);
			this.groupBoxColumnSelection.Controls.Add(this.buttonSelectAll);
			this.groupBoxColumnSelection.Location = new System.Drawing.Point(303, 12);
			this.groupBoxColumnSelection.Name = "groupBoxColumnSelection";
			this.groupBoxColumnSelection.Size = new System.Drawing.Size(269, 275);
			this.groupBoxColumnSelection.TabIndex = 24;
			this.groupBoxColumnSelection.TabStop = false;
			this.groupBoxColumnSelection.Text = "~LabelColumnSelection";

			//
			// checkedListBoxColumns
			// 
			this.checkedListBoxColumns.CheckOnClick = true;
			this.checkedListBoxColumns.FormattingEnabled = true;
			this.checkedListBoxColumns.Location = new System.Drawing.Point(6, 17);
			this.checkedListBoxColumns.Name = "checkedListBoxColumns";
			this.checkedListBoxColumns.Size = new System.Drawing.Size(256, 214);
			this.checkedListBoxColumns.TabIndex = 2;
			this.checkedListBoxColumns.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxColumns_ItemCheck);

			//
			// buttonInvertSelection
			//
			this.buttonInvertSelection.Location = new System.Drawing.Point(137, 240);
			this.buttonInvertSelection.Name = "buttonInvertSelection";
			this.buttonInvertSelection.Size = new System.Drawing.Size(125, 23);
			this.buttonInvertSelection.TabIndex = 1;
			this.buttonInvertSelection.Text = "~ButtonInvertSelection";
			this.buttonInvertSelection.UseVisualStyleBackColor = true;
			this.buttonInvertSelection.Click += new EventHandler(this.buttonInvertSelection_Click);

			//
			// buttonSelectAll
			//
			this.buttonSelectAll.Location = new System.Drawing.Point(6, 240);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(125, 23);
			this.buttonSelectAll.TabIndex = 0;
			this.buttonSelectAll.Text = "~ButtonSelectAll";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new EventHandler(this.buttonSelectAll_Click);

			//
			// FlexListExportDialog
			//
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(585, 333);
			this.Controls.Add(this.groupBoxColumnSelection);
			this.Controls.Add(this.groupBoxEncoding);
			this.Controls.Add(this.groupBoxColumnDelimiter);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FlexListExportDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "~MenuItemExportCircuit";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxColumnDelimiter.ResumeLayout(false);
			this.groupBoxColumnDelimiter.PerformLayout();
			this.groupBoxEncoding.ResumeLayout(false);
			this.groupBoxColumnSelection.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Holds a column together with its translated heading. ToString returns that heading so
		/// CheckedListBox shows it, while the check handler reaches the column directly.
		/// </summary>
		private class ListBoxItem
		{
			public string DisplayName { get; set; }

			public FlexListColumnProperties Column { get; set; }

			public override string ToString()
			{
				return this.DisplayName;
			}
		}
	}
}
