namespace CompCtrls
{
    partial class CrossReferenceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(CrossReferenceForm));
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this._textBoxReferenceLabel = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelReferenceLabel = new System.Windows.Forms.Label();
            this._textBoxIdentifierText = new System.Windows.Forms.TextBox();
            this.checkBoxDisplayReferencedText = new System.Windows.Forms.CheckBox();
            this.buttonLocate = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ButtonAreaColor = new System.Windows.Forms.Button();
            this.ButtonAreaFont = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.groupBoxAlignment = new System.Windows.Forms.GroupBox();
            this.groupBoxAlignmentVert = new System.Windows.Forms.GroupBox();
            this.radioTopAlignment = new System.Windows.Forms.RadioButton();
            this.radioBottomAlignment = new System.Windows.Forms.RadioButton();
            this.radioCenterAlignmentVert = new System.Windows.Forms.RadioButton();
            this.groupBoxAlignmentHorz = new System.Windows.Forms.GroupBox();
            this.radioCenterAlignmentHorz = new System.Windows.Forms.RadioButton();
            this.radioRightAlignment = new System.Windows.Forms.RadioButton();
            this.radioLeftAlignment = new System.Windows.Forms.RadioButton();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ButtonTextFont = new System.Windows.Forms.Button();
            this.ButtonTextColor = new System.Windows.Forms.Button();
            this.groupBoxAlignment1 = new System.Windows.Forms.GroupBox();
            this.groupBoxAlignmentVert1 = new System.Windows.Forms.GroupBox();
            this.radioTopAlignment1 = new System.Windows.Forms.RadioButton();
            this.radioBottomAlignment1 = new System.Windows.Forms.RadioButton();
            this.radioCenterAlignmentVert1 = new System.Windows.Forms.RadioButton();
            this.groupBoxAlignmentHorz1 = new System.Windows.Forms.GroupBox();
            this.radioCenterAlignmentHorz1 = new System.Windows.Forms.RadioButton();
            this.radioRightAlignment1 = new System.Windows.Forms.RadioButton();
            this.radioLeftAlignment1 = new System.Windows.Forms.RadioButton();
            this.fontDialog2 = new System.Windows.Forms.FontDialog();
            this.colorDialog2 = new System.Windows.Forms.ColorDialog();
            this.ButtonBrowse = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxIsLink = new System.Windows.Forms.CheckBox();
            this._textBoxText = new System.Windows.Forms.TextBox();
            this.labelText = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonDisplayTargetDescription = new System.Windows.Forms.RadioButton();
            this.radioButtonDisplayTargetLocation = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.groupBoxAlignment.SuspendLayout();
            this.groupBoxAlignmentVert.SuspendLayout();
            this.groupBoxAlignmentHorz.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBoxAlignment1.SuspendLayout();
            this.groupBoxAlignmentVert1.SuspendLayout();
            this.groupBoxAlignmentHorz1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(369, 454);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 6;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(288, 454);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(207, 454);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.OnOK);
            // 
            // _textBoxReferenceLabel
            // 
            this._textBoxReferenceLabel.Location = new System.Drawing.Point(123, 54);
            this._textBoxReferenceLabel.Name = "_textBoxReferenceLabel";
            this._textBoxReferenceLabel.ReadOnly = true;
            this._textBoxReferenceLabel.Size = new System.Drawing.Size(182, 20);
            this._textBoxReferenceLabel.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "~LabelTargetText";
            // 
            // labelReferenceLabel
            // 
            this.labelReferenceLabel.AutoSize = true;
            this.labelReferenceLabel.Location = new System.Drawing.Point(12, 48);
            this.labelReferenceLabel.Name = "labelReferenceLabel";
            this.labelReferenceLabel.Size = new System.Drawing.Size(116, 13);
            this.labelReferenceLabel.TabIndex = 2;
            this.labelReferenceLabel.Text = "~LabelReferenceLabel";
            // 
            // _textBoxIdentifierText
            // 
            this._textBoxIdentifierText.Location = new System.Drawing.Point(123, 45);
            this._textBoxIdentifierText.Name = "_textBoxIdentifierText";
            this._textBoxIdentifierText.Size = new System.Drawing.Size(182, 20);
            this._textBoxIdentifierText.TabIndex = 3;
            this._textBoxIdentifierText.TextChanged += new System.EventHandler(this.ReferenceTextBox_TextChanged);
            // 
            // checkBoxDisplayReferencedText
            // 
            this.checkBoxDisplayReferencedText.AutoSize = true;
            this.checkBoxDisplayReferencedText.Location = new System.Drawing.Point(15, 80);
            this.checkBoxDisplayReferencedText.Name = "checkBoxDisplayReferencedText";
            this.checkBoxDisplayReferencedText.Size = new System.Drawing.Size(150, 17);
            this.checkBoxDisplayReferencedText.TabIndex = 3;
            this.checkBoxDisplayReferencedText.Text = "~OptionDisplayTargetText";
            this.checkBoxDisplayReferencedText.UseVisualStyleBackColor = true;
            this.checkBoxDisplayReferencedText.CheckedChanged += new System.EventHandler(this.ReferencedTextCheckbox_CheckedChanged);
            // 
            // buttonLocate
            // 
            this.buttonLocate.Location = new System.Drawing.Point(6, 19);
            this.buttonLocate.Name = "buttonLocate";
            this.buttonLocate.Size = new System.Drawing.Size(186, 23);
            this.buttonLocate.TabIndex = 0;
            this.buttonLocate.Text = "~ButtonOpenTargetPage";
            this.buttonLocate.UseVisualStyleBackColor = true;
            this.buttonLocate.Click += new System.EventHandler(this.ButtonLocate_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ButtonAreaColor);
            this.groupBox2.Controls.Add(this.ButtonAreaFont);
            this.groupBox2.Location = new System.Drawing.Point(317, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(198, 51);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "~TextAttributes";
            // 
            // ButtonAreaColor
            // 
            this.ButtonAreaColor.Location = new System.Drawing.Point(108, 19);
            this.ButtonAreaColor.Name = "ButtonAreaColor";
            this.ButtonAreaColor.Size = new System.Drawing.Size(84, 23);
            this.ButtonAreaColor.TabIndex = 1;
            this.ButtonAreaColor.Text = "~ButtonColor";
            this.ButtonAreaColor.UseVisualStyleBackColor = true;
            this.ButtonAreaColor.Click += new System.EventHandler(this.ButtonAreaColor_Click);
            // 
            // ButtonAreaFont
            // 
            this.ButtonAreaFont.Location = new System.Drawing.Point(6, 19);
            this.ButtonAreaFont.Name = "ButtonAreaFont";
            this.ButtonAreaFont.Size = new System.Drawing.Size(96, 23);
            this.ButtonAreaFont.TabIndex = 0;
            this.ButtonAreaFont.Text = "~ButtonFont";
            this.ButtonAreaFont.UseVisualStyleBackColor = true;
            this.ButtonAreaFont.Click += new System.EventHandler(this.ButtonAreaFont_Click);
            // 
            // fontDialog1
            // 
            this.fontDialog1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // groupBoxAlignment
            // 
            this.groupBoxAlignment.Controls.Add(this.groupBoxAlignmentVert);
            this.groupBoxAlignment.Controls.Add(this.groupBoxAlignmentHorz);
            this.groupBoxAlignment.Location = new System.Drawing.Point(317, 76);
            this.groupBoxAlignment.Name = "groupBoxAlignment";
            this.groupBoxAlignment.Size = new System.Drawing.Size(198, 115);
            this.groupBoxAlignment.TabIndex = 3;
            this.groupBoxAlignment.TabStop = false;
            this.groupBoxAlignment.Text = "~TextAlignment";
            // 
            // groupBoxAlignmentVert
            // 
            this.groupBoxAlignmentVert.Controls.Add(this.radioTopAlignment);
            this.groupBoxAlignmentVert.Controls.Add(this.radioBottomAlignment);
            this.groupBoxAlignmentVert.Controls.Add(this.radioCenterAlignmentVert);
            this.groupBoxAlignmentVert.Location = new System.Drawing.Point(102, 19);
            this.groupBoxAlignmentVert.Name = "groupBoxAlignmentVert";
            this.groupBoxAlignmentVert.Size = new System.Drawing.Size(90, 86);
            this.groupBoxAlignmentVert.TabIndex = 1;
            this.groupBoxAlignmentVert.TabStop = false;
            this.groupBoxAlignmentVert.Text = "~VerticalAlignment";
            // 
            // radioTopAlignment
            // 
            this.radioTopAlignment.AutoSize = true;
            this.radioTopAlignment.Location = new System.Drawing.Point(6, 19);
            this.radioTopAlignment.Name = "radioTopAlignment";
            this.radioTopAlignment.Size = new System.Drawing.Size(97, 17);
            this.radioTopAlignment.TabIndex = 0;
            this.radioTopAlignment.TabStop = true;
            this.radioTopAlignment.Text = "~TopAlignment";
            this.radioTopAlignment.UseVisualStyleBackColor = true;
            // 
            // radioBottomAlignment
            // 
            this.radioBottomAlignment.AutoSize = true;
            this.radioBottomAlignment.Location = new System.Drawing.Point(6, 61);
            this.radioBottomAlignment.Name = "radioBottomAlignment";
            this.radioBottomAlignment.Size = new System.Drawing.Size(111, 17);
            this.radioBottomAlignment.TabIndex = 3;
            this.radioBottomAlignment.TabStop = true;
            this.radioBottomAlignment.Text = "~BottomAlignment";
            this.radioBottomAlignment.UseVisualStyleBackColor = true;
            // 
            // radioCenterAlignmentVert
            // 
            this.radioCenterAlignmentVert.AutoSize = true;
            this.radioCenterAlignmentVert.Location = new System.Drawing.Point(6, 40);
            this.radioCenterAlignmentVert.Name = "radioCenterAlignmentVert";
            this.radioCenterAlignmentVert.Size = new System.Drawing.Size(144, 17);
            this.radioCenterAlignmentVert.TabIndex = 1;
            this.radioCenterAlignmentVert.TabStop = true;
            this.radioCenterAlignmentVert.Text = "~CenterAlignmentVertical";
            this.radioCenterAlignmentVert.UseVisualStyleBackColor = true;
            // 
            // groupBoxAlignmentHorz
            // 
            this.groupBoxAlignmentHorz.Controls.Add(this.radioCenterAlignmentHorz);
            this.groupBoxAlignmentHorz.Controls.Add(this.radioRightAlignment);
            this.groupBoxAlignmentHorz.Controls.Add(this.radioLeftAlignment);
            this.groupBoxAlignmentHorz.Location = new System.Drawing.Point(6, 19);
            this.groupBoxAlignmentHorz.Name = "groupBoxAlignmentHorz";
            this.groupBoxAlignmentHorz.Size = new System.Drawing.Size(90, 86);
            this.groupBoxAlignmentHorz.TabIndex = 0;
            this.groupBoxAlignmentHorz.TabStop = false;
            this.groupBoxAlignmentHorz.Text = "~HorizontalAlignment";
            // 
            // radioCenterAlignmentHorz
            // 
            this.radioCenterAlignmentHorz.AutoSize = true;
            this.radioCenterAlignmentHorz.Location = new System.Drawing.Point(6, 40);
            this.radioCenterAlignmentHorz.Name = "radioCenterAlignmentHorz";
            this.radioCenterAlignmentHorz.Size = new System.Drawing.Size(156, 17);
            this.radioCenterAlignmentHorz.TabIndex = 1;
            this.radioCenterAlignmentHorz.TabStop = true;
            this.radioCenterAlignmentHorz.Text = "~CenterAlignmentHorizontal";
            this.radioCenterAlignmentHorz.UseVisualStyleBackColor = true;
            // 
            // radioRightAlignment
            // 
            this.radioRightAlignment.AutoSize = true;
            this.radioRightAlignment.Location = new System.Drawing.Point(6, 61);
            this.radioRightAlignment.Name = "radioRightAlignment";
            this.radioRightAlignment.Size = new System.Drawing.Size(103, 17);
            this.radioRightAlignment.TabIndex = 2;
            this.radioRightAlignment.TabStop = true;
            this.radioRightAlignment.Text = "~RightAlignment";
            this.radioRightAlignment.UseVisualStyleBackColor = true;
            // 
            // radioLeftAlignment
            // 
            this.radioLeftAlignment.AutoSize = true;
            this.radioLeftAlignment.Location = new System.Drawing.Point(6, 19);
            this.radioLeftAlignment.Name = "radioLeftAlignment";
            this.radioLeftAlignment.Size = new System.Drawing.Size(96, 17);
            this.radioLeftAlignment.TabIndex = 0;
            this.radioLeftAlignment.TabStop = true;
            this.radioLeftAlignment.Text = "~LeftAlignment";
            this.radioLeftAlignment.UseVisualStyleBackColor = true;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(465, 454);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 7;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(94, 12);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(249, 21);
            this.comboBox.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "~LabelLayer";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ButtonTextColor);
            this.groupBox4.Controls.Add(this.ButtonTextFont);
            this.groupBox4.Location = new System.Drawing.Point(317, 19);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(198, 51);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "~TextAttributes";
            // 
            // ButtonTextFont
            // 
            this.ButtonTextFont.Location = new System.Drawing.Point(6, 19);
            this.ButtonTextFont.Name = "ButtonTextFont";
            this.ButtonTextFont.Size = new System.Drawing.Size(96, 23);
            this.ButtonTextFont.TabIndex = 0;
            this.ButtonTextFont.Text = "~ButtonFont";
            this.ButtonTextFont.UseVisualStyleBackColor = true;
            this.ButtonTextFont.Click += new System.EventHandler(this.ButtonTextFont_Click);
            // 
            // ButtonTextColor
            // 
            this.ButtonTextColor.Location = new System.Drawing.Point(108, 19);
            this.ButtonTextColor.Name = "ButtonTextColor";
            this.ButtonTextColor.Size = new System.Drawing.Size(84, 23);
            this.ButtonTextColor.TabIndex = 1;
            this.ButtonTextColor.Text = "~ButtonColor";
            this.ButtonTextColor.UseVisualStyleBackColor = true;
            this.ButtonTextColor.Click += new System.EventHandler(this.ButtonTextColor_Click);
            // 
            // groupBoxAlignment1
            // 
            this.groupBoxAlignment1.Controls.Add(this.groupBoxAlignmentVert1);
            this.groupBoxAlignment1.Controls.Add(this.groupBoxAlignmentHorz1);
            this.groupBoxAlignment1.Location = new System.Drawing.Point(317, 76);
            this.groupBoxAlignment1.Name = "groupBoxAlignment1";
            this.groupBoxAlignment1.Size = new System.Drawing.Size(198, 115);
            this.groupBoxAlignment1.TabIndex = 5;
            this.groupBoxAlignment1.TabStop = false;
            this.groupBoxAlignment1.Text = "~TextAlignment";
            // 
            // groupBoxAlignmentVert1
            // 
            this.groupBoxAlignmentVert1.Controls.Add(this.radioTopAlignment1);
            this.groupBoxAlignmentVert1.Controls.Add(this.radioBottomAlignment1);
            this.groupBoxAlignmentVert1.Controls.Add(this.radioCenterAlignmentVert1);
            this.groupBoxAlignmentVert1.Location = new System.Drawing.Point(102, 19);
            this.groupBoxAlignmentVert1.Name = "groupBoxAlignmentVert1";
            this.groupBoxAlignmentVert1.Size = new System.Drawing.Size(90, 86);
            this.groupBoxAlignmentVert1.TabIndex = 1;
            this.groupBoxAlignmentVert1.TabStop = false;
            this.groupBoxAlignmentVert1.Text = "~VerticalAlignment";
            // 
            // radioTopAlignment1
            // 
            this.radioTopAlignment1.AutoSize = true;
            this.radioTopAlignment1.Location = new System.Drawing.Point(6, 19);
            this.radioTopAlignment1.Name = "radioTopAlignment1";
            this.radioTopAlignment1.Size = new System.Drawing.Size(97, 17);
            this.radioTopAlignment1.TabIndex = 0;
            this.radioTopAlignment1.TabStop = true;
            this.radioTopAlignment1.Text = "~TopAlignment";
            this.radioTopAlignment1.UseVisualStyleBackColor = true;
            // 
            // radioBottomAlignment1
            // 
            this.radioBottomAlignment1.AutoSize = true;
            this.radioBottomAlignment1.Location = new System.Drawing.Point(6, 61);
            this.radioBottomAlignment1.Name = "radioBottomAlignment1";
            this.radioBottomAlignment1.Size = new System.Drawing.Size(111, 17);
            this.radioBottomAlignment1.TabIndex = 3;
            this.radioBottomAlignment1.TabStop = true;
            this.radioBottomAlignment1.Text = "~BottomAlignment";
            this.radioBottomAlignment1.UseVisualStyleBackColor = true;
            // 
            // radioCenterAlignmentVert1
            // 
            this.radioCenterAlignmentVert1.AutoSize = true;
            this.radioCenterAlignmentVert1.Location = new System.Drawing.Point(6, 40);
            this.radioCenterAlignmentVert1.Name = "radioCenterAlignmentVert1";
            this.radioCenterAlignmentVert1.Size = new System.Drawing.Size(144, 17);
            this.radioCenterAlignmentVert1.TabIndex = 1;
            this.radioCenterAlignmentVert1.TabStop = true;
            this.radioCenterAlignmentVert1.Text = "~CenterAlignmentVertical";
            this.radioCenterAlignmentVert1.UseVisualStyleBackColor = true;
            // 
            // groupBoxAlignmentHorz1
            // 
            this.groupBoxAlignmentHorz1.Controls.Add(this.radioCenterAlignmentHorz1);
            this.groupBoxAlignmentHorz1.Controls.Add(this.radioRightAlignment1);
            this.groupBoxAlignmentHorz1.Controls.Add(this.radioLeftAlignment1);
            this.groupBoxAlignmentHorz1.Location = new System.Drawing.Point(6, 19);
            this.groupBoxAlignmentHorz1.Name = "groupBoxAlignmentHorz1";
            this.groupBoxAlignmentHorz1.Size = new System.Drawing.Size(90, 86);
            this.groupBoxAlignmentHorz1.TabIndex = 0;
            this.groupBoxAlignmentHorz1.TabStop = false;
            this.groupBoxAlignmentHorz1.Text = "~HorizontalAlignment";
            // 
            // radioCenterAlignmentHorz1
            // 
            this.radioCenterAlignmentHorz1.AutoSize = true;
            this.radioCenterAlignmentHorz1.Location = new System.Drawing.Point(6, 40);
            this.radioCenterAlignmentHorz1.Name = "radioCenterAlignmentHorz1";
            this.radioCenterAlignmentHorz1.Size = new System.Drawing.Size(156, 17);
            this.radioCenterAlignmentHorz1.TabIndex = 1;
            this.radioCenterAlignmentHorz1.TabStop = true;
            this.radioCenterAlignmentHorz1.Text = "~CenterAlignmentHorizontal";
            this.radioCenterAlignmentHorz1.UseVisualStyleBackColor = true;
            // 
            // radioRightAlignment1
            // 
            this.radioRightAlignment1.AutoSize = true;
            this.radioRightAlignment1.Location = new System.Drawing.Point(6, 61);
            this.radioRightAlignment1.Name = "radioRightAlignment1";
            this.radioRightAlignment1.Size = new System.Drawing.Size(103, 17);
            this.radioRightAlignment1.TabIndex = 2;
            this.radioRightAlignment1.TabStop = true;
            this.radioRightAlignment1.Text = "~RightAlignment";
            this.radioRightAlignment1.UseVisualStyleBackColor = true;
            // 
            // radioLeftAlignment1
            // 
            this.radioLeftAlignment1.AutoSize = true;
            this.radioLeftAlignment1.Location = new System.Drawing.Point(6, 19);
            this.radioLeftAlignment1.Name = "radioLeftAlignment1";
            this.radioLeftAlignment1.Size = new System.Drawing.Size(96, 17);
            this.radioLeftAlignment1.TabIndex = 0;
            this.radioLeftAlignment1.TabStop = true;
            this.radioLeftAlignment1.Text = "~LeftAlignment";
            this.radioLeftAlignment1.UseVisualStyleBackColor = true;
            // 
            // fontDialog2
            // 
            this.fontDialog2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // ButtonBrowse
            // 
            this.ButtonBrowse.Location = new System.Drawing.Point(172, 71);
            this.ButtonBrowse.Name = "ButtonBrowse";
            this.ButtonBrowse.Size = new System.Drawing.Size(133, 23);
            this.ButtonBrowse.TabIndex = 5;
            this.ButtonBrowse.Text = "~ButtonBrowse";
            this.ButtonBrowse.UseVisualStyleBackColor = true;
            this.ButtonBrowse.Click += new System.EventHandler(this.BrowseTargetButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxIsLink);
            this.groupBox1.Controls.Add(this.labelReferenceLabel);
            this.groupBox1.Controls.Add(this._textBoxText);
            this.groupBox1.Controls.Add(this._textBoxIdentifierText);
            this.groupBox1.Controls.Add(this.labelText);
            this.groupBox1.Controls.Add(this.ButtonBrowse);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.groupBoxAlignment);
            this.groupBox1.Location = new System.Drawing.Point(12, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(527, 199);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // checkBoxIsLink
            // 
            this.checkBoxIsLink.AutoSize = true;
            this.checkBoxIsLink.Location = new System.Drawing.Point(15, 75);
            this.checkBoxIsLink.Name = "checkBoxIsLink";
            this.checkBoxIsLink.Size = new System.Drawing.Size(92, 17);
            this.checkBoxIsLink.TabIndex = 4;
            this.checkBoxIsLink.Text = "~OptionIsLink";
            this.checkBoxIsLink.UseVisualStyleBackColor = true;
            this.checkBoxIsLink.CheckedChanged += new System.EventHandler(this.IsLinkCheckbox_CheckedChanged);
            // 
            // _textBoxText
            // 
            this._textBoxText.Location = new System.Drawing.Point(123, 19);
            this._textBoxText.Name = "_textBoxText";
            this._textBoxText.Size = new System.Drawing.Size(182, 20);
            this._textBoxText.TabIndex = 1;
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(12, 22);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(61, 13);
            this.labelText.TabIndex = 0;
            this.labelText.Text = "~LabelText";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.Controls.Add(this.radioButtonDisplayTargetLocation);
            this.groupBox3.Controls.Add(this.radioButtonDisplayTargetDescription);
            this.groupBox3.Controls.Add(this._textBoxReferenceLabel);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.groupBoxAlignment1);
            this.groupBox3.Controls.Add(this.checkBoxDisplayReferencedText);
            this.groupBox3.Controls.Add(this.buttonLocate);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Location = new System.Drawing.Point(12, 244);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(527, 198);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // radioButtonDisplayTargetDescription
            // 
            this.radioButtonDisplayTargetDescription.AutoSize = true;
            this.radioButtonDisplayTargetDescription.Location = new System.Drawing.Point(37, 103);
            this.radioButtonDisplayTargetDescription.Name = "radioButtonDisplayTargetDescription";
            this.radioButtonDisplayTargetDescription.Size = new System.Drawing.Size(181, 17);
            this.radioButtonDisplayTargetDescription.TabIndex = 6;
            this.radioButtonDisplayTargetDescription.TabStop = true;
            this.radioButtonDisplayTargetDescription.Text = "~OptionDisplayTargetDescription";
            this.radioButtonDisplayTargetDescription.UseVisualStyleBackColor = true;
            this.radioButtonDisplayTargetDescription.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonDisplayTargetLocation
            // 
            this.radioButtonDisplayTargetLocation.AutoSize = true;
            this.radioButtonDisplayTargetLocation.Location = new System.Drawing.Point(37, 126);
            this.radioButtonDisplayTargetLocation.Name = "radioButtonDisplayTargetLocation";
            this.radioButtonDisplayTargetLocation.Size = new System.Drawing.Size(169, 17);
            this.radioButtonDisplayTargetLocation.TabIndex = 7;
            this.radioButtonDisplayTargetLocation.TabStop = true;
            this.radioButtonDisplayTargetLocation.Text = "~OptionDisplayTargetLocation";
            this.radioButtonDisplayTargetLocation.UseVisualStyleBackColor = true;
            this.radioButtonDisplayTargetLocation.Click += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // CrossReferenceForm
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(552, 489);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CrossReferenceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleCrossReference";
            this.Load += new System.EventHandler(this.FormLoad);
            this.Activated += new System.EventHandler(this.FormActivated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CrossReferenceForm_FormClosed);
            this.groupBox2.ResumeLayout(false);
            this.groupBoxAlignment.ResumeLayout(false);
            this.groupBoxAlignmentVert.ResumeLayout(false);
            this.groupBoxAlignmentVert.PerformLayout();
            this.groupBoxAlignmentHorz.ResumeLayout(false);
            this.groupBoxAlignmentHorz.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBoxAlignment1.ResumeLayout(false);
            this.groupBoxAlignmentVert1.ResumeLayout(false);
            this.groupBoxAlignmentVert1.PerformLayout();
            this.groupBoxAlignmentHorz1.ResumeLayout(false);
            this.groupBoxAlignmentHorz1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button ButtonApply;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.TextBox _textBoxReferenceLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelReferenceLabel;
        private System.Windows.Forms.TextBox _textBoxIdentifierText;
        private System.Windows.Forms.CheckBox checkBoxDisplayReferencedText;
        private System.Windows.Forms.Button buttonLocate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button ButtonAreaColor;
        private System.Windows.Forms.Button ButtonAreaFont;
        private System.Windows.Forms.ColorDialog colorDialog1;
        public System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.GroupBox groupBoxAlignment;
        private System.Windows.Forms.GroupBox groupBoxAlignmentVert;
        private System.Windows.Forms.RadioButton radioTopAlignment;
        private System.Windows.Forms.RadioButton radioBottomAlignment;
        private System.Windows.Forms.RadioButton radioCenterAlignmentVert;
        private System.Windows.Forms.GroupBox groupBoxAlignmentHorz;
        private System.Windows.Forms.RadioButton radioCenterAlignmentHorz;
        private System.Windows.Forms.RadioButton radioRightAlignment;
        private System.Windows.Forms.RadioButton radioLeftAlignment;
        public System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ComboBox comboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button ButtonTextFont;
        private System.Windows.Forms.Button ButtonTextColor;
        private System.Windows.Forms.GroupBox groupBoxAlignment1;
        private System.Windows.Forms.GroupBox groupBoxAlignmentVert1;
        private System.Windows.Forms.RadioButton radioTopAlignment1;
        private System.Windows.Forms.RadioButton radioBottomAlignment1;
        private System.Windows.Forms.RadioButton radioCenterAlignmentVert1;
        private System.Windows.Forms.GroupBox groupBoxAlignmentHorz1;
        private System.Windows.Forms.RadioButton radioCenterAlignmentHorz1;
        private System.Windows.Forms.RadioButton radioRightAlignment1;
        private System.Windows.Forms.RadioButton radioLeftAlignment1;
        public System.Windows.Forms.FontDialog fontDialog2;
        private System.Windows.Forms.ColorDialog colorDialog2;
        private System.Windows.Forms.Button ButtonBrowse;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox _textBoxText;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonDisplayTargetDescription;
        private System.Windows.Forms.RadioButton radioButtonDisplayTargetLocation;
        private System.Windows.Forms.CheckBox checkBoxIsLink;
    }
}
