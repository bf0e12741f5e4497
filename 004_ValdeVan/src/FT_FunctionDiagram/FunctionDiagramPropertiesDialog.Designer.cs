namespace FT_FunctionDiagram
{
    partial class FunctionDiagramPropertiesDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox descriptionColumnsGroupBox;
        private System.Windows.Forms.Label descriptionColumnWidthLabel;
        private System.Windows.Forms.Label descriptionColumnCountLabel;
        private System.Windows.Forms.TextBox descriptionColumnCountTextBox;
        private System.Windows.Forms.TextBox descriptionColumnWidthTextBox;
        private System.Windows.Forms.GroupBox diagramColumnsGroupBox;
        private System.Windows.Forms.Label diagramColorLabel;
        private System.Windows.Forms.TextBox rowHeightTextBox;
        private System.Windows.Forms.Label rowHeightLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Label diagramColumnWidthLabel;
        private System.Windows.Forms.Label diagramColumnCountLabel;
        private System.Windows.Forms.TextBox diagramColumnCountTextBox;
        private System.Windows.Forms.TextBox diagramColumnWidthTextBox;
        private System.Windows.Forms.Panel diagramColorPanel;
        private System.Windows.Forms.Button diagramColorButton;
        private System.Windows.Forms.TableLayoutPanel descriptionColumnsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel diagramColumnsTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel rowHeightTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonsTableLayoutPanel;
        private System.Windows.Forms.CheckBox separatorCheckBox;
        private System.Windows.Forms.TextBox separatorIntervalTextBox;
        private System.Windows.Forms.Label label1;
        private FunctionDiagramGUI._c32d_ descriptionColumnWidthUnitComboBox;
        private FunctionDiagramGUI._c32d_ rowHeightUnitComboBox;
        private FunctionDiagramGUI._c32d_ diagramColumnWidthUnitComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox separatorStartColumnTextBox;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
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
            this.descriptionColumnsGroupBox = new System.Windows.Forms.GroupBox();
            this.descriptionColumnsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.descriptionColumnCountLabel = new System.Windows.Forms.Label();
            this.descriptionColumnWidthTextBox = new System.Windows.Forms.TextBox();
            this.descriptionColumnWidthLabel = new System.Windows.Forms.Label();
            this.descriptionColumnCountTextBox = new System.Windows.Forms.TextBox();
            this.diagramColumnsGroupBox = new System.Windows.Forms.GroupBox();
            this.diagramColumnsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.diagramColorButton = new System.Windows.Forms.Button();
            this.diagramColumnCountLabel = new System.Windows.Forms.Label();
            this.diagramColorPanel = new System.Windows.Forms.Panel();
            this.diagramColumnCountTextBox = new System.Windows.Forms.TextBox();
            this.diagramColorLabel = new System.Windows.Forms.Label();
            this.diagramColumnWidthLabel = new System.Windows.Forms.Label();
            this.diagramColumnWidthTextBox = new System.Windows.Forms.TextBox();
            this.separatorIntervalTextBox = new System.Windows.Forms.TextBox();
            this.separatorCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rowHeightTextBox = new System.Windows.Forms.TextBox();
            this.rowHeightLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.rowHeightTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.separatorStartColumnTextBox = new System.Windows.Forms.TextBox();
            this.rowHeightUnitComboBox = new FunctionDiagramGUI._c32d_();
            this.diagramColumnWidthUnitComboBox = new FunctionDiagramGUI._c32d_();
            this.descriptionColumnWidthUnitComboBox = new FunctionDiagramGUI._c32d_();
            this.descriptionColumnsGroupBox.SuspendLayout();
            this.descriptionColumnsTableLayoutPanel.SuspendLayout();
            this.diagramColumnsGroupBox.SuspendLayout();
            this.diagramColumnsTableLayoutPanel.SuspendLayout();
            this.rowHeightTableLayoutPanel.SuspendLayout();
            this.buttonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // descriptionColumnsGroupBox
            // 
            this.descriptionColumnsGroupBox.Controls.Add(this.descriptionColumnsTableLayoutPanel);
            this.descriptionColumnsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.descriptionColumnsGroupBox.Name = "descriptionColumnsGroupBox";
            this.descriptionColumnsGroupBox.Size = new System.Drawing.Size(199, 83);
            this.descriptionColumnsGroupBox.TabIndex = 0;
            this.descriptionColumnsGroupBox.TabStop = false;
            this.descriptionColumnsGroupBox.Text = "~LabelTextColumns";
            // 
            // descriptionColumnsTableLayoutPanel
            // 
            this.descriptionColumnsTableLayoutPanel.ColumnCount = 4;
            this.descriptionColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.descriptionColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.descriptionColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.descriptionColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.descriptionColumnsTableLayoutPanel.Controls.Add(this.descriptionColumnCountLabel, 0, 0);
            this.descriptionColumnsTableLayoutPanel.Controls.Add(this.descriptionColumnWidthTextBox, 1, 1);
            this.descriptionColumnsTableLayoutPanel.Controls.Add(this.descriptionColumnWidthLabel, 0, 1);
            this.descriptionColumnsTableLayoutPanel.Controls.Add(this.descriptionColumnCountTextBox, 1, 0);
            this.descriptionColumnsTableLayoutPanel.Controls.Add(this.descriptionColumnWidthUnitComboBox, 2, 1);
            this.descriptionColumnsTableLayoutPanel.Location = new System.Drawing.Point(6, 19);
            this.descriptionColumnsTableLayoutPanel.Name = "descriptionColumnsTableLayoutPanel";
            this.descriptionColumnsTableLayoutPanel.RowCount = 3;
            this.descriptionColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.descriptionColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.descriptionColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.descriptionColumnsTableLayoutPanel.Size = new System.Drawing.Size(187, 58);
            this.descriptionColumnsTableLayoutPanel.TabIndex = 0;
            // 
            // descriptionColumnCountLabel
            // 
            this.descriptionColumnCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.descriptionColumnCountLabel.AutoSize = true;
            this.descriptionColumnCountLabel.Location = new System.Drawing.Point(3, 6);
            this.descriptionColumnCountLabel.Name = "descriptionColumnCountLabel";
            this.descriptionColumnCountLabel.Size = new System.Drawing.Size(77, 13);
            this.descriptionColumnCountLabel.TabIndex = 0;
            this.descriptionColumnCountLabel.Text = "~LabelNumber";
            // 
            // descriptionColumnWidthTextBox
            // 
            this.descriptionColumnWidthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionColumnWidthTextBox.Location = new System.Drawing.Point(86, 29);
            this.descriptionColumnWidthTextBox.Name = "descriptionColumnWidthTextBox";
            this.descriptionColumnWidthTextBox.Size = new System.Drawing.Size(54, 20);
            this.descriptionColumnWidthTextBox.TabIndex = 1;
            // 
            // descriptionColumnWidthLabel
            // 
            this.descriptionColumnWidthLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.descriptionColumnWidthLabel.AutoSize = true;
            this.descriptionColumnWidthLabel.Location = new System.Drawing.Point(12, 33);
            this.descriptionColumnWidthLabel.Name = "descriptionColumnWidthLabel";
            this.descriptionColumnWidthLabel.Size = new System.Drawing.Size(68, 13);
            this.descriptionColumnWidthLabel.TabIndex = 2;
            this.descriptionColumnWidthLabel.Text = "~LabelWidth";
            // 
            // descriptionColumnCountTextBox
            // 
            this.descriptionColumnCountTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionColumnCountTextBox.Location = new System.Drawing.Point(86, 3);
            this.descriptionColumnCountTextBox.Name = "descriptionColumnCountTextBox";
            this.descriptionColumnCountTextBox.Size = new System.Drawing.Size(54, 20);
            this.descriptionColumnCountTextBox.TabIndex = 0;
            // 
            // diagramColumnsGroupBox
            // 
            this.diagramColumnsGroupBox.Controls.Add(this.diagramColumnsTableLayoutPanel);
            this.diagramColumnsGroupBox.Location = new System.Drawing.Point(217, 12);
            this.diagramColumnsGroupBox.Name = "diagramColumnsGroupBox";
            this.diagramColumnsGroupBox.Size = new System.Drawing.Size(269, 164);
            this.diagramColumnsGroupBox.TabIndex = 1;
            this.diagramColumnsGroupBox.TabStop = false;
            this.diagramColumnsGroupBox.Text = "~LabelDiagramColumns";
            // 
            // diagramColumnsTableLayoutPanel
            // 
            this.diagramColumnsTableLayoutPanel.ColumnCount = 4;
            this.diagramColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.diagramColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.diagramColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.diagramColumnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColorButton, 2, 2);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColumnCountLabel, 0, 0);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColorPanel, 1, 2);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColumnCountTextBox, 1, 0);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColorLabel, 0, 2);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColumnWidthLabel, 0, 1);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColumnWidthTextBox, 1, 1);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.separatorIntervalTextBox, 1, 3);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.separatorCheckBox, 0, 3);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.label1, 2, 3);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.diagramColumnWidthUnitComboBox, 2, 1);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.label2, 0, 4);
            this.diagramColumnsTableLayoutPanel.Controls.Add(this.separatorStartColumnTextBox, 1, 4);
            this.diagramColumnsTableLayoutPanel.Location = new System.Drawing.Point(6, 19);
            this.diagramColumnsTableLayoutPanel.Name = "diagramColumnsTableLayoutPanel";
            this.diagramColumnsTableLayoutPanel.RowCount = 5;
            this.diagramColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.diagramColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.diagramColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.diagramColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.diagramColumnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.diagramColumnsTableLayoutPanel.Size = new System.Drawing.Size(257, 135);
            this.diagramColumnsTableLayoutPanel.TabIndex = 0;
            // 
            // diagramColorButton
            // 
            this.diagramColorButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.diagramColorButton.AutoSize = true;
            this.diagramColorButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.diagramColorButton.Location = new System.Drawing.Point(206, 56);
            this.diagramColorButton.Name = "diagramColorButton";
            this.diagramColorButton.Size = new System.Drawing.Size(26, 23);
            this.diagramColorButton.TabIndex = 3;
            this.diagramColorButton.Text = "...";
            this.diagramColorButton.UseVisualStyleBackColor = true;
            this.diagramColorButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // diagramColumnCountLabel
            // 
            this.diagramColumnCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.diagramColumnCountLabel.AutoSize = true;
            this.diagramColumnCountLabel.Location = new System.Drawing.Point(63, 6);
            this.diagramColumnCountLabel.Name = "diagramColumnCountLabel";
            this.diagramColumnCountLabel.Size = new System.Drawing.Size(77, 13);
            this.diagramColumnCountLabel.TabIndex = 0;
            this.diagramColumnCountLabel.Text = "~LabelNumber";
            // 
            // diagramColorPanel
            // 
            this.diagramColorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.diagramColorPanel.BackColor = System.Drawing.Color.White;
            this.diagramColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.diagramColorPanel.Location = new System.Drawing.Point(146, 57);
            this.diagramColorPanel.Name = "diagramColorPanel";
            this.diagramColorPanel.Size = new System.Drawing.Size(54, 20);
            this.diagramColorPanel.TabIndex = 6;
            // 
            // diagramColumnCountTextBox
            // 
            this.diagramColumnCountTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.diagramColumnCountTextBox.Location = new System.Drawing.Point(146, 3);
            this.diagramColumnCountTextBox.Name = "diagramColumnCountTextBox";
            this.diagramColumnCountTextBox.Size = new System.Drawing.Size(54, 20);
            this.diagramColumnCountTextBox.TabIndex = 0;
            // 
            // diagramColorLabel
            // 
            this.diagramColorLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.diagramColorLabel.AutoSize = true;
            this.diagramColorLabel.Location = new System.Drawing.Point(76, 61);
            this.diagramColorLabel.Name = "diagramColorLabel";
            this.diagramColorLabel.Size = new System.Drawing.Size(64, 13);
            this.diagramColorLabel.TabIndex = 5;
            this.diagramColorLabel.Text = "~LabelColor";
            // 
            // diagramColumnWidthLabel
            // 
            this.diagramColumnWidthLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.diagramColumnWidthLabel.AutoSize = true;
            this.diagramColumnWidthLabel.Location = new System.Drawing.Point(72, 33);
            this.diagramColumnWidthLabel.Name = "diagramColumnWidthLabel";
            this.diagramColumnWidthLabel.Size = new System.Drawing.Size(68, 13);
            this.diagramColumnWidthLabel.TabIndex = 2;
            this.diagramColumnWidthLabel.Text = "~LabelWidth";
            // 
            // diagramColumnWidthTextBox
            // 
            this.diagramColumnWidthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.diagramColumnWidthTextBox.Location = new System.Drawing.Point(146, 29);
            this.diagramColumnWidthTextBox.Name = "diagramColumnWidthTextBox";
            this.diagramColumnWidthTextBox.Size = new System.Drawing.Size(54, 20);
            this.diagramColumnWidthTextBox.TabIndex = 1;
            // 
            // separatorIntervalTextBox
            // 
            this.separatorIntervalTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorIntervalTextBox.Location = new System.Drawing.Point(146, 85);
            this.separatorIntervalTextBox.Name = "separatorIntervalTextBox";
            this.separatorIntervalTextBox.Size = new System.Drawing.Size(54, 20);
            this.separatorIntervalTextBox.TabIndex = 5;
            // 
            // separatorCheckBox
            // 
            this.separatorCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.separatorCheckBox.AutoSize = true;
            this.separatorCheckBox.Location = new System.Drawing.Point(3, 86);
            this.separatorCheckBox.Name = "separatorCheckBox";
            this.separatorCheckBox.Size = new System.Drawing.Size(137, 17);
            this.separatorCheckBox.TabIndex = 4;
            this.separatorCheckBox.Text = "~OptionSeparatorEvery";
            this.separatorCheckBox.UseVisualStyleBackColor = true;
            this.separatorCheckBox.CheckedChanged += new System.EventHandler(this.SeparatorCheckBox_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(206, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "~LabelColumn";
            // 
            // rowHeightTextBox
            // 
            this.rowHeightTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rowHeightTextBox.Location = new System.Drawing.Point(102, 3);
            this.rowHeightTextBox.Name = "rowHeightTextBox";
            this.rowHeightTextBox.Size = new System.Drawing.Size(54, 20);
            this.rowHeightTextBox.TabIndex = 0;
            // 
            // rowHeightLabel
            // 
            this.rowHeightLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.rowHeightLabel.AutoSize = true;
            this.rowHeightLabel.Location = new System.Drawing.Point(3, 7);
            this.rowHeightLabel.Name = "rowHeightLabel";
            this.rowHeightLabel.Size = new System.Drawing.Size(93, 13);
            this.rowHeightLabel.TabIndex = 0;
            this.rowHeightLabel.Text = "~LabelRowHeight";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(14, 9);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(83, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "~ButtonOK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(103, 9);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(83, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "~ButtonCancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Location = new System.Drawing.Point(192, 9);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(83, 23);
            this.helpButton.TabIndex = 2;
            this.helpButton.Text = "~ButtonHelp";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // rowHeightTableLayoutPanel
            // 
            this.rowHeightTableLayoutPanel.ColumnCount = 3;
            this.rowHeightTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rowHeightTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rowHeightTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.rowHeightTableLayoutPanel.Controls.Add(this.rowHeightTextBox, 1, 0);
            this.rowHeightTableLayoutPanel.Controls.Add(this.rowHeightLabel, 0, 0);
            this.rowHeightTableLayoutPanel.Controls.Add(this.rowHeightUnitComboBox, 2, 0);
            this.rowHeightTableLayoutPanel.Location = new System.Drawing.Point(18, 101);
            this.rowHeightTableLayoutPanel.Name = "rowHeightTableLayoutPanel";
            this.rowHeightTableLayoutPanel.RowCount = 2;
            this.rowHeightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rowHeightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.rowHeightTableLayoutPanel.Size = new System.Drawing.Size(187, 26);
            this.rowHeightTableLayoutPanel.TabIndex = 2;
            // 
            // buttonsTableLayoutPanel
            // 
            this.buttonsTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonsTableLayoutPanel.ColumnCount = 4;
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonsTableLayoutPanel.Controls.Add(this.okButton, 1, 1);
            this.buttonsTableLayoutPanel.Controls.Add(this.cancelButton, 2, 1);
            this.buttonsTableLayoutPanel.Controls.Add(this.helpButton, 3, 1);
            this.buttonsTableLayoutPanel.Location = new System.Drawing.Point(208, 181);
            this.buttonsTableLayoutPanel.Name = "buttonsTableLayoutPanel";
            this.buttonsTableLayoutPanel.RowCount = 2;
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.buttonsTableLayoutPanel.Size = new System.Drawing.Size(278, 35);
            this.buttonsTableLayoutPanel.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(43, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "~LabelStartColumn";
            // 
            // separatorStartColumnTextBox
            // 
            this.separatorStartColumnTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorStartColumnTextBox.Enabled = false;
            this.separatorStartColumnTextBox.Location = new System.Drawing.Point(146, 111);
            this.separatorStartColumnTextBox.Name = "separatorStartColumnTextBox";
            this.separatorStartColumnTextBox.Size = new System.Drawing.Size(54, 20);
            this.separatorStartColumnTextBox.TabIndex = 12;
            // 
            // rowHeightUnitComboBox
            // 
            this.rowHeightUnitComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rowHeightUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rowHeightUnitComboBox.FormattingEnabled = true;
            this.rowHeightUnitComboBox.Location = new System.Drawing.Point(162, 3);
            this.rowHeightUnitComboBox.MaximumSize = new System.Drawing.Size(50, 0);
            this.rowHeightUnitComboBox.Name = "rowHeightUnitComboBox";
            this.rowHeightUnitComboBox.Size = new System.Drawing.Size(22, 21);
            this.rowHeightUnitComboBox.TabIndex = 1;
            // 
            // diagramColumnWidthUnitComboBox
            // 
            this.diagramColumnWidthUnitComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.diagramColumnWidthUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.diagramColumnWidthUnitComboBox.FormattingEnabled = true;
            this.diagramColumnWidthUnitComboBox.Location = new System.Drawing.Point(206, 29);
            this.diagramColumnWidthUnitComboBox.MinimumSize = new System.Drawing.Size(50, 0);
            this.diagramColumnWidthUnitComboBox.Name = "diagramColumnWidthUnitComboBox";
            this.diagramColumnWidthUnitComboBox.Size = new System.Drawing.Size(50, 21);
            this.diagramColumnWidthUnitComboBox.TabIndex = 2;
            // 
            // descriptionColumnWidthUnitComboBox
            // 
            this.descriptionColumnWidthUnitComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionColumnWidthUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.descriptionColumnWidthUnitComboBox.FormattingEnabled = true;
            this.descriptionColumnWidthUnitComboBox.Location = new System.Drawing.Point(146, 29);
            this.descriptionColumnWidthUnitComboBox.MinimumSize = new System.Drawing.Size(50, 0);
            this.descriptionColumnWidthUnitComboBox.Name = "descriptionColumnWidthUnitComboBox";
            this.descriptionColumnWidthUnitComboBox.Size = new System.Drawing.Size(50, 21);
            this.descriptionColumnWidthUnitComboBox.TabIndex = 2;
            // 
            // FunctionDiagramPropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 228);
            this.Controls.Add(this.buttonsTableLayoutPanel);
            this.Controls.Add(this.rowHeightTableLayoutPanel);
            this.Controls.Add(this.diagramColumnsGroupBox);
            this.Controls.Add(this.descriptionColumnsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FunctionDiagramPropertiesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "~TitleFunctionalDiagramProperties";
            this.Load += new System.EventHandler(this.Form_Load);
            this.descriptionColumnsGroupBox.ResumeLayout(false);
            this.descriptionColumnsTableLayoutPanel.ResumeLayout(false);
            this.descriptionColumnsTableLayoutPanel.PerformLayout();
            this.diagramColumnsGroupBox.ResumeLayout(false);
            this.diagramColumnsTableLayoutPanel.ResumeLayout(false);
            this.diagramColumnsTableLayoutPanel.PerformLayout();
            this.rowHeightTableLayoutPanel.ResumeLayout(false);
            this.rowHeightTableLayoutPanel.PerformLayout();
            this.buttonsTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
