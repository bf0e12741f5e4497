using System;

namespace FluidTools
{
	partial class TablePropertiesDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(TablePropertiesDialog));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage_CableList = new System.Windows.Forms.TabPage();
			this.radioButtonIncludeThisCircuit = new System.Windows.Forms.RadioButton();
			this.radioButtonIncludeSelectedFiles = new System.Windows.Forms.RadioButton();
			this.radioButtonIncludeAllFiles = new System.Windows.Forms.RadioButton();
			this.cklbIncludeFiles = new System.Windows.Forms.CheckedListBox();
			this.tabPage_Table = new System.Windows.Forms.TabPage();
			this.checkBox_LinesPerPage = new System.Windows.Forms.CheckBox();
			this.numericUpDown_LinesPerPage = new System.Windows.Forms.NumericUpDown();
			this.groupBox_ColumnHeaderBg = new System.Windows.Forms.GroupBox();
			this.control_ColumnHeaderBg = new LineCtrls.ColorControl();
			this.label_Background = new System.Windows.Forms.Label();
			this.groupBox_PageHeader = new System.Windows.Forms.GroupBox();
			this.checkBoxAdoptDescription = new System.Windows.Forms.CheckBox();
			this.textBoxPageHeader = new System.Windows.Forms.TextBox();
			this.PreviewBox = new System.Windows.Forms.PictureBox();
			this.button_Color = new System.Windows.Forms.Button();
			this.checkBox_TableHeaderRepeat = new System.Windows.Forms.CheckBox();
			this.groupBox_TableLattice = new System.Windows.Forms.GroupBox();
			this.checkBox_Lattice = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.epcControl_Color = new LineCtrls.ColorControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label_Percentage2 = new System.Windows.Forms.Label();
			this.label_Percentage = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox_TableLineSpacing = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox_CellSpacing = new System.Windows.Forms.TextBox();
			this.button_Fonts = new System.Windows.Forms.Button();
			this.tabPage_Reference = new System.Windows.Forms.TabPage();
			this.button_Reset = new System.Windows.Forms.Button();
			this.groupBox_Anchor = new System.Windows.Forms.GroupBox();
			this.groupBox_VAlign = new System.Windows.Forms.GroupBox();
			this.radioButton_VTop = new System.Windows.Forms.RadioButton();
			this.radioButton_VBot = new System.Windows.Forms.RadioButton();
			this.groupBox_HAlign = new System.Windows.Forms.GroupBox();
			this.radioButton_HRight = new System.Windows.Forms.RadioButton();
			this.radioButton_HLeft = new System.Windows.Forms.RadioButton();
			this.groupBox_Scale = new System.Windows.Forms.GroupBox();
			this.label_Y = new System.Windows.Forms.Label();
			this.label_X = new System.Windows.Forms.Label();
			this.textBox_Scale_X = new System.Windows.Forms.TextBox();
			this.textBox_Scale_Y = new System.Windows.Forms.TextBox();
			this.label_AngularDegrees = new System.Windows.Forms.Label();
			this.label_Rotation = new System.Windows.Forms.Label();
			this.textBox_Rotation = new System.Windows.Forms.TextBox();
			this.tabPage_Appearance = new System.Windows.Forms.TabPage();
			this.comboBox_TerminalStrip = new System.Windows.Forms.ComboBox();
			this.label_TerminalStrip = new System.Windows.Forms.Label();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.ButtonApply = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.button_Properties = new System.Windows.Forms.Button();
			this.combo_Layer = new System.Windows.Forms.ComboBox();
			this.label_Layer = new System.Windows.Forms.Label();
			this.buttonExportTableDialog = new System.Windows.Forms.Button();
			this.checkBox_Compact = new System.Windows.Forms.CheckBox();
			this.tabControl1.SuspendLayout();
			this.tabPage_CableList.SuspendLayout();
			this.tabPage_Table.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LinesPerPage)).BeginInit();
			this.groupBox_ColumnHeaderBg.SuspendLayout();
			this.groupBox_PageHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).BeginInit();
			this.groupBox_TableLattice.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage_Reference.SuspendLayout();
			this.groupBox_Anchor.SuspendLayout();
			this.groupBox_VAlign.SuspendLayout();
			this.groupBox_HAlign.SuspendLayout();
			this.groupBox_Scale.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage_CableList);
			this.tabControl1.Controls.Add(this.tabPage_Table);
			this.tabControl1.Controls.Add(this.tabPage_Reference);
			this.tabControl1.Controls.Add(this.tabPage_Appearance);
			this.tabControl1.Location = new System.Drawing.Point(12, 68);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(586, 358);
			this.tabControl1.TabIndex = 5;
			// 
			// tabPage_CableList
			// 
			this.tabPage_CableList.Controls.Add(this.radioButtonIncludeThisCircuit);
			this.tabPage_CableList.Controls.Add(this.radioButtonIncludeSelectedFiles);
			this.tabPage_CableList.Controls.Add(this.radioButtonIncludeAllFiles);
			this.tabPage_CableList.Controls.Add(this.cklbIncludeFiles);
			this.tabPage_CableList.Location = new System.Drawing.Point(4, 22);
			this.tabPage_CableList.Name = "tabPage_CableList";
			this.tabPage_CableList.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_CableList.Size = new System.Drawing.Size(578, 332);
			this.tabPage_CableList.TabIndex = 5;
			this.tabPage_CableList.Text = "~TabIncludedCircuitFiles";
			this.tabPage_CableList.UseVisualStyleBackColor = true;
			// 
			// radioButton_IncludeMine
			// 
			this.radioButtonIncludeThisCircuit.AutoSize = true;
			this.radioButtonIncludeThisCircuit.Location = new System.Drawing.Point(6, 6);
			this.radioButtonIncludeThisCircuit.Name = "_f265f_";
			this.radioButtonIncludeThisCircuit.Size = new System.Drawing.Size(246, 17);
			this.radioButtonIncludeThisCircuit.TabIndex = 15;
			this.radioButtonIncludeThisCircuit.TabStop = true;
			this.radioButtonIncludeThisCircuit.Text = "~OptionDoIncludeThisCircuitsComponentsOnly";
			this.radioButtonIncludeThisCircuit.UseVisualStyleBackColor = true;
			this.radioButtonIncludeThisCircuit.CheckedChanged += new System.EventHandler(this.radioButtonInclude_CheckedChanged);
			// 
			// radioButton_IncludeSelected
			// 
			this.radioButtonIncludeSelectedFiles.AutoSize = true;
			this.radioButtonIncludeSelectedFiles.Location = new System.Drawing.Point(6, 48);
			this.radioButtonIncludeSelectedFiles.Name = "_f2661_";
			this.radioButtonIncludeSelectedFiles.Size = new System.Drawing.Size(175, 17);
			this.radioButtonIncludeSelectedFiles.TabIndex = 17;
			this.radioButtonIncludeSelectedFiles.TabStop = true;
			this.radioButtonIncludeSelectedFiles.Text = "~OptionDoIncludeSelectedFiles";
			this.radioButtonIncludeSelectedFiles.UseVisualStyleBackColor = true;
			this.radioButtonIncludeSelectedFiles.CheckedChanged += new System.EventHandler(this.radioButtonInclude_CheckedChanged);
			// 
			// radioButton_Include
			// 
			this.radioButtonIncludeAllFiles.AutoSize = true;
			this.radioButtonIncludeAllFiles.Location = new System.Drawing.Point(6, 27);
			this.radioButtonIncludeAllFiles.Name = "_f2660_";
			this.radioButtonIncludeAllFiles.Size = new System.Drawing.Size(177, 17);
			this.radioButtonIncludeAllFiles.TabIndex = 16;
			this.radioButtonIncludeAllFiles.TabStop = true;
			this.radioButtonIncludeAllFiles.Text = "~OptionDoIncludeAllProjectFiles";
			this.radioButtonIncludeAllFiles.UseVisualStyleBackColor = true;
			this.radioButtonIncludeAllFiles.CheckedChanged += new System.EventHandler(this.radioButtonInclude_CheckedChanged);
			// 
			// cklbIncludeFiles
			// 
			this.cklbIncludeFiles.CheckOnClick = true;
			this.cklbIncludeFiles.FormattingEnabled = true;
			this.cklbIncludeFiles.Location = new System.Drawing.Point(3, 71);
			this.cklbIncludeFiles.Name = "cklbIncludeFiles";
			this.cklbIncludeFiles.Size = new System.Drawing.Size(572, 244);
			this.cklbIncludeFiles.TabIndex = 2;
			// 
			// tabPage_Table
			// 
			this.tabPage_Table.Controls.Add(this.checkBox_Compact);
			this.tabPage_Table.Controls.Add(this.checkBox_LinesPerPage);
			this.tabPage_Table.Controls.Add(this.numericUpDown_LinesPerPage);
			this.tabPage_Table.Controls.Add(this.groupBox_ColumnHeaderBg);
			this.tabPage_Table.Controls.Add(this.groupBox_PageHeader);
			this.tabPage_Table.Controls.Add(this.PreviewBox);
			this.tabPage_Table.Controls.Add(this.button_Color);
			this.tabPage_Table.Controls.Add(this.checkBox_TableHeaderRepeat);
			this.tabPage_Table.Controls.Add(this.groupBox_TableLattice);
			this.tabPage_Table.Controls.Add(this.groupBox1);
			this.tabPage_Table.Controls.Add(this.button_Fonts);
			this.tabPage_Table.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Table.Name = "tabPage_Table";
			this.tabPage_Table.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_Table.Size = new System.Drawing.Size(578, 332);
			this.tabPage_Table.TabIndex = 2;
			this.tabPage_Table.Text = "~TabPartsListAppearance";
			this.tabPage_Table.UseVisualStyleBackColor = true;
			// 
			// checkBox_LinesPerPage
			// 
			this.checkBox_LinesPerPage.AutoSize = true;
			this.checkBox_LinesPerPage.Location = new System.Drawing.Point(290, 222);
			this.checkBox_LinesPerPage.Name = "checkBox_LinesPerPage";
			this.checkBox_LinesPerPage.Size = new System.Drawing.Size(130, 17);
			this.checkBox_LinesPerPage.TabIndex = 22;
			this.checkBox_LinesPerPage.Text = "~OptionLinesPerPage";
			this.checkBox_LinesPerPage.UseVisualStyleBackColor = true;
			this.checkBox_LinesPerPage.Visible = false;
			this.checkBox_LinesPerPage.CheckedChanged += new System.EventHandler(this.checkBoxLinesPerPage_CheckedChanged);
			// 
			// numericUpDown_LinesPerPage
			// 
			this.numericUpDown_LinesPerPage.Location = new System.Drawing.Point(461, 221);
			this.numericUpDown_LinesPerPage.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numericUpDown_LinesPerPage.Name = "numericUpDown_LinesPerPage";
			this.numericUpDown_LinesPerPage.Size = new System.Drawing.Size(69, 20);
			this.numericUpDown_LinesPerPage.TabIndex = 21;
			this.numericUpDown_LinesPerPage.Visible = false;
			this.numericUpDown_LinesPerPage.ValueChanged += new System.EventHandler(this.numericUpDownLinesPerPage_ValueChanged);
			// 
			// groupBox_ColumnHeaderBg
			// 
			this.groupBox_ColumnHeaderBg.Controls.Add(this.control_ColumnHeaderBg);
			this.groupBox_ColumnHeaderBg.Controls.Add(this.label_Background);
			this.groupBox_ColumnHeaderBg.Location = new System.Drawing.Point(11, 78);
			this.groupBox_ColumnHeaderBg.Name = "groupBox_ColumnHeaderBg";
			this.groupBox_ColumnHeaderBg.Size = new System.Drawing.Size(259, 44);
			this.groupBox_ColumnHeaderBg.TabIndex = 1;
			this.groupBox_ColumnHeaderBg.TabStop = false;
			this.groupBox_ColumnHeaderBg.Text = "~LabelColumnHeader";
			// 
			// control_ColumnHeaderBg
			// 
			this.control_ColumnHeaderBg.color = System.Drawing.Color.Black;
			this.control_ColumnHeaderBg.Location = new System.Drawing.Point(125, 17);
			this.control_ColumnHeaderBg.Name = "control_ColumnHeaderBg";
			this.control_ColumnHeaderBg.Size = new System.Drawing.Size(128, 21);
			this.control_ColumnHeaderBg.TabIndex = 1;
			// 
			// label_Background
			// 
			this.label_Background.AutoSize = true;
			this.label_Background.Location = new System.Drawing.Point(14, 21);
			this.label_Background.Name = "label_Background";
			this.label_Background.Size = new System.Drawing.Size(122, 13);
			this.label_Background.TabIndex = 0;
			this.label_Background.Text = "~LabelBackgroundColor";
			// 
			// groupBox_PageHeader
			// 
			this.groupBox_PageHeader.Controls.Add(this.checkBoxAdoptDescription);
			this.groupBox_PageHeader.Controls.Add(this.textBoxPageHeader);
			this.groupBox_PageHeader.Location = new System.Drawing.Point(11, 203);
			this.groupBox_PageHeader.Name = "groupBox_PageHeader";
			this.groupBox_PageHeader.Size = new System.Drawing.Size(259, 104);
			this.groupBox_PageHeader.TabIndex = 3;
			this.groupBox_PageHeader.TabStop = false;
			this.groupBox_PageHeader.Text = "~LabelPageHeader";
			// 
			// checkBox_AdoptDescription
			// 
			this.checkBoxAdoptDescription.AutoSize = true;
			this.checkBoxAdoptDescription.Location = new System.Drawing.Point(17, 84);
			this.checkBoxAdoptDescription.Name = "_f2671_";
			this.checkBoxAdoptDescription.Size = new System.Drawing.Size(145, 17);
			this.checkBoxAdoptDescription.TabIndex = 1;
			this.checkBoxAdoptDescription.Text = "~OptionAdoptDescription";
			this.checkBoxAdoptDescription.UseVisualStyleBackColor = true;
			// 
			// textBox_PageHeader
			// 
			this.textBoxPageHeader.Location = new System.Drawing.Point(6, 19);
			this.textBoxPageHeader.Multiline = true;
			this.textBoxPageHeader.Name = "_f2670_";
			this.textBoxPageHeader.Size = new System.Drawing.Size(247, 59);
			this.textBoxPageHeader.TabIndex = 0;
			// 
			// PreviewBox
			// 
			this.PreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PreviewBox.Location = new System.Drawing.Point(279, 35);
			this.PreviewBox.Name = "PreviewBox";
			this.PreviewBox.Size = new System.Drawing.Size(293, 268);
			this.PreviewBox.TabIndex = 17;
			this.PreviewBox.TabStop = false;
			// 
			// button_Color
			// 
			this.button_Color.Location = new System.Drawing.Point(396, 6);
			this.button_Color.Name = "button_Color";
			this.button_Color.Size = new System.Drawing.Size(111, 23);
			this.button_Color.TabIndex = 6;
			this.button_Color.Text = "~ButtonColor";
			this.button_Color.UseVisualStyleBackColor = true;
			this.button_Color.Click += new System.EventHandler(this.buttonColor_Click);
			// 
			// checkBox_TableHeaderRepeat
			// 
			this.checkBox_TableHeaderRepeat.AutoSize = true;
			this.checkBox_TableHeaderRepeat.Location = new System.Drawing.Point(17, 313);
			this.checkBox_TableHeaderRepeat.Name = "checkBox_TableHeaderRepeat";
			this.checkBox_TableHeaderRepeat.Size = new System.Drawing.Size(233, 17);
			this.checkBox_TableHeaderRepeat.TabIndex = 4;
			this.checkBox_TableHeaderRepeat.Text = "~OptionRepeatColumnHeaderOnEachPage";
			this.checkBox_TableHeaderRepeat.UseVisualStyleBackColor = true;
			// 
			// groupBox_TableLattice
			// 
			this.groupBox_TableLattice.Controls.Add(this.checkBox_Lattice);
			this.groupBox_TableLattice.Controls.Add(this.label3);
			this.groupBox_TableLattice.Controls.Add(this.epcControl_Color);
			this.groupBox_TableLattice.Location = new System.Drawing.Point(11, 128);
			this.groupBox_TableLattice.Name = "groupBox_TableLattice";
			this.groupBox_TableLattice.Size = new System.Drawing.Size(259, 69);
			this.groupBox_TableLattice.TabIndex = 2;
			this.groupBox_TableLattice.TabStop = false;
			this.groupBox_TableLattice.Text = "~LabelTableLattice";
			// 
			// checkBox_Lattice
			// 
			this.checkBox_Lattice.AutoSize = true;
			this.checkBox_Lattice.Location = new System.Drawing.Point(17, 19);
			this.checkBox_Lattice.Name = "checkBox_Lattice";
			this.checkBox_Lattice.Size = new System.Drawing.Size(135, 17);
			this.checkBox_Lattice.TabIndex = 0;
			this.checkBox_Lattice.Text = "~OptionDoDrawLattice";
			this.checkBox_Lattice.UseVisualStyleBackColor = true;
			this.checkBox_Lattice.CheckedChanged += new System.EventHandler(this.checkBoxLattice_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 46);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "~LabelColor";
			// 
			// epcControl_Color
			// 
			this.epcControl_Color.color = System.Drawing.Color.Black;
			this.epcControl_Color.Location = new System.Drawing.Point(125, 42);
			this.epcControl_Color.Name = "epcControl_Color";
			this.epcControl_Color.Size = new System.Drawing.Size(128, 21);
			this.epcControl_Color.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label_Percentage2);
			this.groupBox1.Controls.Add(this.label_Percentage);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBox_TableLineSpacing);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.textBox_CellSpacing);
			this.groupBox1.Location = new System.Drawing.Point(11, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(259, 66);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "~LabelLineandCellSpacing";
			// 
			// label_Percentage2
			// 
			this.label_Percentage2.AutoSize = true;
			this.label_Percentage2.Location = new System.Drawing.Point(223, 42);
			this.label_Percentage2.Name = "label_Percentage2";
			this.label_Percentage2.Size = new System.Drawing.Size(15, 13);
			this.label_Percentage2.TabIndex = 5;
			this.label_Percentage2.Text = "%";
			// 
			// label_Percentage
			// 
			this.label_Percentage.AutoSize = true;
			this.label_Percentage.Location = new System.Drawing.Point(223, 16);
			this.label_Percentage.Name = "label_Percentage";
			this.label_Percentage.Size = new System.Drawing.Size(15, 13);
			this.label_Percentage.TabIndex = 2;
			this.label_Percentage.Text = "%";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(172, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "~LabelAdditionalTableLineSpacing";
			// 
			// textBox_TableLineSpacing
			// 
			this.textBox_TableLineSpacing.Location = new System.Drawing.Point(176, 13);
			this.textBox_TableLineSpacing.Name = "textBox_TableLineSpacing";
			this.textBox_TableLineSpacing.Size = new System.Drawing.Size(41, 20);
			this.textBox_TableLineSpacing.TabIndex = 1;
			this.textBox_TableLineSpacing.TextChanged += new System.EventHandler(this.textBoxTableLineSpacing_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(143, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "~AdditionalTableCellSpacing";
			// 
			// textBox_CellSpacing
			// 
			this.textBox_CellSpacing.Location = new System.Drawing.Point(176, 39);
			this.textBox_CellSpacing.Name = "textBox_CellSpacing";
			this.textBox_CellSpacing.Size = new System.Drawing.Size(41, 20);
			this.textBox_CellSpacing.TabIndex = 4;
			this.textBox_CellSpacing.TextChanged += new System.EventHandler(this.textBoxCellSpacing_TextChanged);
			// 
			// button_Fonts
			// 
			this.button_Fonts.Location = new System.Drawing.Point(279, 6);
			this.button_Fonts.Name = "button_Fonts";
			this.button_Fonts.Size = new System.Drawing.Size(111, 23);
			this.button_Fonts.TabIndex = 5;
			this.button_Fonts.Text = "~ButtonFont";
			this.button_Fonts.UseVisualStyleBackColor = true;
			this.button_Fonts.Click += new System.EventHandler(this.buttonFonts_Click);
			// 
			// tabPage_Reference
			// 
			this.tabPage_Reference.Controls.Add(this.button_Reset);
			this.tabPage_Reference.Controls.Add(this.groupBox_Anchor);
			this.tabPage_Reference.Controls.Add(this.groupBox_Scale);
			this.tabPage_Reference.Controls.Add(this.label_AngularDegrees);
			this.tabPage_Reference.Controls.Add(this.label_Rotation);
			this.tabPage_Reference.Controls.Add(this.textBox_Rotation);
			this.tabPage_Reference.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Reference.Name = "tabPage_Reference";
			this.tabPage_Reference.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_Reference.Size = new System.Drawing.Size(578, 332);
			this.tabPage_Reference.TabIndex = 3;
			this.tabPage_Reference.Text = "~TabDrawingProperties";
			this.tabPage_Reference.UseVisualStyleBackColor = true;
			// 
			// button_Reset
			// 
			this.button_Reset.Location = new System.Drawing.Point(454, 306);
			this.button_Reset.Name = "button_Reset";
			this.button_Reset.Size = new System.Drawing.Size(118, 23);
			this.button_Reset.TabIndex = 15;
			this.button_Reset.Text = "~ButtonReset";
			this.button_Reset.UseVisualStyleBackColor = true;
			this.button_Reset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// groupBox_Anchor
			// 
			this.groupBox_Anchor.Controls.Add(this.groupBox_VAlign);
			this.groupBox_Anchor.Controls.Add(this.groupBox_HAlign);
			this.groupBox_Anchor.Location = new System.Drawing.Point(6, 6);
			this.groupBox_Anchor.Name = "groupBox_Anchor";
			this.groupBox_Anchor.Size = new System.Drawing.Size(300, 102);
			this.groupBox_Anchor.TabIndex = 0;
			this.groupBox_Anchor.TabStop = false;
			this.groupBox_Anchor.Text = "~LabelAnchorPosition";
			// 
			// groupBox_VAlign
			// 
			this.groupBox_VAlign.Controls.Add(this.radioButton_VTop);
			this.groupBox_VAlign.Controls.Add(this.radioButton_VBot);
			this.groupBox_VAlign.Location = new System.Drawing.Point(152, 19);
			this.groupBox_VAlign.Name = "groupBox_VAlign";
			this.groupBox_VAlign.Size = new System.Drawing.Size(140, 74);
			this.groupBox_VAlign.TabIndex = 1;
			this.groupBox_VAlign.TabStop = false;
			this.groupBox_VAlign.Text = "~VerticalAlignment";
			// 
			// radioButton_VTop
			// 
			this.radioButton_VTop.AutoSize = true;
			this.radioButton_VTop.Location = new System.Drawing.Point(6, 19);
			this.radioButton_VTop.Name = "radioButton_VTop";
			this.radioButton_VTop.Size = new System.Drawing.Size(97, 17);
			this.radioButton_VTop.TabIndex = 0;
			this.radioButton_VTop.TabStop = true;
			this.radioButton_VTop.Text = "~TopAlignment";
			this.radioButton_VTop.UseVisualStyleBackColor = true;
			// 
			// radioButton_VBot
			// 
			this.radioButton_VBot.AutoSize = true;
			this.radioButton_VBot.Location = new System.Drawing.Point(6, 43);
			this.radioButton_VBot.Name = "radioButton_VBot";
			this.radioButton_VBot.Size = new System.Drawing.Size(111, 17);
			this.radioButton_VBot.TabIndex = 1;
			this.radioButton_VBot.TabStop = true;
			this.radioButton_VBot.Text = "~BottomAlignment";
			this.radioButton_VBot.UseVisualStyleBackColor = true;
			// 
			// groupBox_HAlign
			// 
			this.groupBox_HAlign.Controls.Add(this.radioButton_HRight);
			this.groupBox_HAlign.Controls.Add(this.radioButton_HLeft);
			this.groupBox_HAlign.Location = new System.Drawing.Point(6, 19);
			this.groupBox_HAlign.Name = "groupBox_HAlign";
			this.groupBox_HAlign.Size = new System.Drawing.Size(140, 74);
			this.groupBox_HAlign.TabIndex = 0;
			this.groupBox_HAlign.TabStop = false;
			this.groupBox_HAlign.Text = "~HorizontalAlignment";
			// 
			// radioButton_HRight
			// 
			this.radioButton_HRight.AutoSize = true;
			this.radioButton_HRight.Location = new System.Drawing.Point(6, 43);
			this.radioButton_HRight.Name = "radioButton_HRight";
			this.radioButton_HRight.Size = new System.Drawing.Size(103, 17);
			this.radioButton_HRight.TabIndex = 1;
			this.radioButton_HRight.TabStop = true;
			this.radioButton_HRight.Text = "~RightAlignment";
			this.radioButton_HRight.UseVisualStyleBackColor = true;
			// 
			// radioButton_HLeft
			// 
			this.radioButton_HLeft.AutoSize = true;
			this.radioButton_HLeft.Location = new System.Drawing.Point(6, 19);
			this.radioButton_HLeft.Name = "radioButton_HLeft";
			this.radioButton_HLeft.Size = new System.Drawing.Size(96, 17);
			this.radioButton_HLeft.TabIndex = 0;
			this.radioButton_HLeft.TabStop = true;
			this.radioButton_HLeft.Text = "~LeftAlignment";
			this.radioButton_HLeft.UseVisualStyleBackColor = true;
			// 
			// groupBox_Scale
			// 
			this.groupBox_Scale.Controls.Add(this.label_Y);
			this.groupBox_Scale.Controls.Add(this.label_X);
			this.groupBox_Scale.Controls.Add(this.textBox_Scale_X);
			this.groupBox_Scale.Controls.Add(this.textBox_Scale_Y);
			this.groupBox_Scale.Location = new System.Drawing.Point(6, 114);
			this.groupBox_Scale.Name = "groupBox_Scale";
			this.groupBox_Scale.Size = new System.Drawing.Size(300, 46);
			this.groupBox_Scale.TabIndex = 1;
			this.groupBox_Scale.TabStop = false;
			this.groupBox_Scale.Text = "~LabelScale";
			// 
			// label_Y
			// 
			this.label_Y.AutoSize = true;
			this.label_Y.Location = new System.Drawing.Point(150, 22);
			this.label_Y.Name = "label_Y";
			this.label_Y.Size = new System.Drawing.Size(12, 13);
			this.label_Y.TabIndex = 2;
			this.label_Y.Text = "y";
			// 
			// label_X
			// 
			this.label_X.AutoSize = true;
			this.label_X.Location = new System.Drawing.Point(4, 22);
			this.label_X.Name = "label_X";
			this.label_X.Size = new System.Drawing.Size(12, 13);
			this.label_X.TabIndex = 0;
			this.label_X.Text = "x";
			// 
			// textBox_Scale_X
			// 
			this.textBox_Scale_X.Location = new System.Drawing.Point(22, 19);
			this.textBox_Scale_X.Name = "textBox_Scale_X";
			this.textBox_Scale_X.Size = new System.Drawing.Size(87, 20);
			this.textBox_Scale_X.TabIndex = 1;
			// 
			// textBox_Scale_Y
			// 
			this.textBox_Scale_Y.Location = new System.Drawing.Point(168, 19);
			this.textBox_Scale_Y.Name = "textBox_Scale_Y";
			this.textBox_Scale_Y.Size = new System.Drawing.Size(87, 20);
			this.textBox_Scale_Y.TabIndex = 3;
			// 
			// label_AngularDegrees
			// 
			this.label_AngularDegrees.AutoSize = true;
			this.label_AngularDegrees.Location = new System.Drawing.Point(250, 175);
			this.label_AngularDegrees.Name = "label_AngularDegrees";
			this.label_AngularDegrees.Size = new System.Drawing.Size(90, 13);
			this.label_AngularDegrees.TabIndex = 4;
			this.label_AngularDegrees.Text = "~AngularDegrees";
			// 
			// label_Rotation
			// 
			this.label_Rotation.AutoSize = true;
			this.label_Rotation.Location = new System.Drawing.Point(33, 175);
			this.label_Rotation.Name = "label_Rotation";
			this.label_Rotation.Size = new System.Drawing.Size(80, 13);
			this.label_Rotation.TabIndex = 2;
			this.label_Rotation.Text = "~LabelRotation";
			// 
			// textBox_Rotation
			// 
			this.textBox_Rotation.Location = new System.Drawing.Point(157, 172);
			this.textBox_Rotation.Name = "textBox_Rotation";
			this.textBox_Rotation.Size = new System.Drawing.Size(87, 20);
			this.textBox_Rotation.TabIndex = 3;
			// 
			// tabPage_Appearance
			// 
			this.tabPage_Appearance.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Appearance.Name = "tabPage_Appearance";
			this.tabPage_Appearance.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_Appearance.Size = new System.Drawing.Size(578, 332);
			this.tabPage_Appearance.TabIndex = 4;
			this.tabPage_Appearance.Text = "~TabAppearance";
			this.tabPage_Appearance.UseVisualStyleBackColor = true;
			// 
			// comboBox_TerminalStrip
			// 
			this.comboBox_TerminalStrip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_TerminalStrip.FormattingEnabled = true;
			this.comboBox_TerminalStrip.Location = new System.Drawing.Point(143, 12);
			this.comboBox_TerminalStrip.Name = "comboBox_TerminalStrip";
			this.comboBox_TerminalStrip.Size = new System.Drawing.Size(137, 21);
			this.comboBox_TerminalStrip.TabIndex = 1;
			this.comboBox_TerminalStrip.SelectedIndexChanged += new System.EventHandler(this.comboBoxTerminalStrip_SelectedIndexChanged);
			// 
			// label_TerminalStrip
			// 
			this.label_TerminalStrip.AutoSize = true;
			this.label_TerminalStrip.Location = new System.Drawing.Point(12, 15);
			this.label_TerminalStrip.Name = "label_TerminalStrip";
			this.label_TerminalStrip.Size = new System.Drawing.Size(95, 13);
			this.label_TerminalStrip.TabIndex = 0;
			this.label_TerminalStrip.Text = "~TitleTerminalStrip";
			// 
			// help_button
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.Location = new System.Drawing.Point(523, 432);
			this.buttonHelp.Name = "_f5c_";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 16;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// button_apply
			// 
			this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonApply.Location = new System.Drawing.Point(427, 432);
			this.ButtonApply.Name = "ButtonApply";
			this.ButtonApply.Size = new System.Drawing.Size(90, 23);
			this.ButtonApply.TabIndex = 15;
			this.ButtonApply.Text = "~ButtonApply";
			this.ButtonApply.UseVisualStyleBackColor = true;
			this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
			// 
			// button_cancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(346, 432);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 14;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// button_ok
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(265, 432);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 13;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// button_Properties
			// 
			this.button_Properties.Location = new System.Drawing.Point(286, 10);
			this.button_Properties.Name = "button_Properties";
			this.button_Properties.Size = new System.Drawing.Size(113, 23);
			this.button_Properties.TabIndex = 17;
			this.button_Properties.Text = "~ButtonProperties";
			this.button_Properties.UseVisualStyleBackColor = true;
			this.button_Properties.Click += new System.EventHandler(this.buttonProperties_Click);
			// 
			// combo_Layer
			// 
			this.combo_Layer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo_Layer.FormattingEnabled = true;
			this.combo_Layer.Location = new System.Drawing.Point(143, 39);
			this.combo_Layer.Name = "combo_Layer";
			this.combo_Layer.Size = new System.Drawing.Size(249, 21);
			this.combo_Layer.TabIndex = 19;
			// 
			// label_Layer
			// 
			this.label_Layer.AutoSize = true;
			this.label_Layer.Location = new System.Drawing.Point(12, 42);
			this.label_Layer.Name = "label_Layer";
			this.label_Layer.Size = new System.Drawing.Size(66, 13);
			this.label_Layer.TabIndex = 18;
			this.label_Layer.Text = "~LabelLayer";
			// 
			// buttonExportTableDialog
			// 
			this.buttonExportTableDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonExportTableDialog.Location = new System.Drawing.Point(499, 10);
			this.buttonExportTableDialog.Name = "buttonExportTableDialog";
			this.buttonExportTableDialog.Size = new System.Drawing.Size(99, 23);
			this.buttonExportTableDialog.TabIndex = 20;
			this.buttonExportTableDialog.Text = "~ButtonDoExport";
			this.buttonExportTableDialog.UseVisualStyleBackColor = true;
			this.buttonExportTableDialog.Click += new System.EventHandler(this.buttonExportTable_Click);
			// 
			// checkBox_Compact
			// 
			this.checkBox_Compact.AutoSize = true;
			this.checkBox_Compact.Location = new System.Drawing.Point(290, 309);
			this.checkBox_Compact.Name = "checkBox_Compact";
			this.checkBox_Compact.Size = new System.Drawing.Size(138, 17);
			this.checkBox_Compact.TabIndex = 23;
			this.checkBox_Compact.Text = "~OptionCompactLayout";
			this.checkBox_Compact.UseVisualStyleBackColor = true;
			this.checkBox_Compact.Visible = false;
			this.checkBox_Compact.CheckedChanged += new System.EventHandler(this.checkBoxCompact_CheckedChanged);
			// 
			// TablePropertiesDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(610, 467);
			this.Controls.Add(this.buttonExportTableDialog);
			this.Controls.Add(this.combo_Layer);
			this.Controls.Add(this.label_Layer);
			this.Controls.Add(this.button_Properties);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.ButtonApply);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.label_TerminalStrip);
			this.Controls.Add(this.comboBox_TerminalStrip);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "_c138_";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~TitleTerminalAssignmentDiagramProperties";
			this.Load += new System.EventHandler(this.Form_Load);
			this.Activated += new System.EventHandler(this.Form_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_FormClosed);
			this.tabControl1.ResumeLayout(false);
			this.tabPage_CableList.ResumeLayout(false);
			this.tabPage_CableList.PerformLayout();
			this.tabPage_Table.ResumeLayout(false);
			this.tabPage_Table.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LinesPerPage)).EndInit();
			this.groupBox_ColumnHeaderBg.ResumeLayout(false);
			this.groupBox_ColumnHeaderBg.PerformLayout();
			this.groupBox_PageHeader.ResumeLayout(false);
			this.groupBox_PageHeader.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).EndInit();
			this.groupBox_TableLattice.ResumeLayout(false);
			this.groupBox_TableLattice.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPage_Reference.ResumeLayout(false);
			this.tabPage_Reference.PerformLayout();
			this.groupBox_Anchor.ResumeLayout(false);
			this.groupBox_VAlign.ResumeLayout(false);
			this.groupBox_VAlign.PerformLayout();
			this.groupBox_HAlign.ResumeLayout(false);
			this.groupBox_HAlign.PerformLayout();
			this.groupBox_Scale.ResumeLayout(false);
			this.groupBox_Scale.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage_Table;
		private System.Windows.Forms.GroupBox groupBox_ColumnHeaderBg;
		private LineCtrls.ColorControl control_ColumnHeaderBg;
		private System.Windows.Forms.Label label_Background;
		private System.Windows.Forms.GroupBox groupBox_PageHeader;
		public System.Windows.Forms.CheckBox checkBoxAdoptDescription;
		public System.Windows.Forms.TextBox textBoxPageHeader;
		private System.Windows.Forms.PictureBox PreviewBox;
		private System.Windows.Forms.Button button_Color;
		private System.Windows.Forms.CheckBox checkBox_TableHeaderRepeat;
		private System.Windows.Forms.GroupBox groupBox_TableLattice;
		private System.Windows.Forms.CheckBox checkBox_Lattice;
		private System.Windows.Forms.Label label3;
		private LineCtrls.ColorControl epcControl_Color;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label_Percentage2;
		private System.Windows.Forms.Label label_Percentage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox_TableLineSpacing;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox_CellSpacing;
		private System.Windows.Forms.Button button_Fonts;
		private System.Windows.Forms.TabPage tabPage_Reference;
		private System.Windows.Forms.Button button_Reset;
		private System.Windows.Forms.GroupBox groupBox_Anchor;
		private System.Windows.Forms.GroupBox groupBox_VAlign;
		private System.Windows.Forms.RadioButton radioButton_VTop;
		private System.Windows.Forms.RadioButton radioButton_VBot;
		private System.Windows.Forms.GroupBox groupBox_HAlign;
		private System.Windows.Forms.RadioButton radioButton_HRight;
		private System.Windows.Forms.RadioButton radioButton_HLeft;
		private System.Windows.Forms.GroupBox groupBox_Scale;
		private System.Windows.Forms.Label label_Y;
		private System.Windows.Forms.Label label_X;
		private System.Windows.Forms.TextBox textBox_Scale_X;
		private System.Windows.Forms.TextBox textBox_Scale_Y;
		private System.Windows.Forms.Label label_AngularDegrees;
		private System.Windows.Forms.Label label_Rotation;
		private System.Windows.Forms.TextBox textBox_Rotation;
		public System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button ButtonApply;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.TabPage tabPage_Appearance;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.ComboBox comboBox_TerminalStrip;
		private System.Windows.Forms.Label label_TerminalStrip;
		private System.Windows.Forms.Button button_Properties;
		private System.Windows.Forms.ComboBox combo_Layer;
		private System.Windows.Forms.Label label_Layer;
		private System.Windows.Forms.TabPage tabPage_CableList;
		private System.Windows.Forms.CheckedListBox cklbIncludeFiles;
		public System.Windows.Forms.RadioButton radioButtonIncludeThisCircuit;
		public System.Windows.Forms.RadioButton radioButtonIncludeSelectedFiles;
		public System.Windows.Forms.RadioButton radioButtonIncludeAllFiles;
		private System.Windows.Forms.CheckBox checkBox_LinesPerPage;
		private System.Windows.Forms.NumericUpDown numericUpDown_LinesPerPage;
		private System.Windows.Forms.Button buttonExportTableDialog;
		private System.Windows.Forms.CheckBox checkBox_Compact;
	}
}
