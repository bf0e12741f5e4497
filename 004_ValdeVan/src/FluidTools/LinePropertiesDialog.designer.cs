namespace FluidTools
{
    partial class LinePropertiesDialog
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(LinePropertiesDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.comboBoxLayer = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelLineWidth = new System.Windows.Forms.Label();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.tabControlProperties = new System.Windows.Forms.TabControl();
            this.tabPageDesignationDetails = new System.Windows.Forms.TabPage();
            this.designationControl = new DsgnCtrl.DetailedDesignationControl();
            this.tabPageParameters = new System.Windows.Forms.TabPage();
            this.checkBoxDisplayParameterVariable = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayParameterDesignation = new System.Windows.Forms.CheckBox();
            this.dataGridViewParameters = new System.Windows.Forms.DataGridView();
            this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Range = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Display = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnControllerLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageCatalogue = new System.Windows.Forms.TabPage();
            this.toolStripDKI = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonDKICut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDKICopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDKIPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDKIDelete = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewCatalogue = new System.Windows.Forms.DataGridView();
            this.DKIAttribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DKIValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DKIDisplay = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabPageUserAttributes = new System.Windows.Forms.TabPage();
            this.toolStripUser = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonUserCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUserCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUserPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUserDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTextBuffer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowTranslationTable = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewUserAttributes = new System.Windows.Forms.DataGridView();
            this.UserAttribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayUserItem = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.UserComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageDrawing = new System.Windows.Forms.TabPage();
            this.labelLineEndCap = new System.Windows.Forms.Label();
            this.labelLineStartCap = new System.Windows.Forms.Label();
            this.lineEndCapControl = new LineCtrls._c2a7_();
            this.lineStartCapControl = new LineCtrls._c2a7_();
            this.checkBoxStraightLine = new System.Windows.Forms.CheckBox();
            this.colorControl = new LineCtrls.ColorControl();
            this.lineStyleControl = new LineCtrls.LineStyleControl();
            this.lineWidthControl = new LineCtrls._c2a9_();
            this.tabPageErrorModel = new System.Windows.Forms.TabPage();
            this.checkBoxErrorDisplayVariable = new System.Windows.Forms.CheckBox();
            this.checkBoxErrorDisplayUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxErrorDisplayDesignation = new System.Windows.Forms.CheckBox();
            this.dataGridViewErrorModel = new System.Windows.Forms.DataGridView();
            this.ErrorParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrorValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrorRange = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ErrorUnit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ErrorDisplay = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ErrorVariable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonFind = new System.Windows.Forms.Button();
            this.textBoxPartNumber = new System.Windows.Forms.TextBox();
            this.labelPartNumber = new System.Windows.Forms.Label();
            this.checkBoxDisplayInPartsLists = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayDesignation = new System.Windows.Forms.CheckBox();
            this.textBoxDesignation = new System.Windows.Forms.TextBox();
            this.labelDesignation = new System.Windows.Forms.Label();
            this.checkBoxBridge = new System.Windows.Forms.CheckBox();
            this.groupBoxBridge = new System.Windows.Forms.GroupBox();
            this.panelBridge = new System.Windows.Forms.Panel();
            this.labelLevel = new System.Windows.Forms.Label();
            this.radioButtonCable = new System.Windows.Forms.RadioButton();
            this.comboBoxLevel = new System.Windows.Forms.ComboBox();
            this.radioButtonPlug = new System.Windows.Forms.RadioButton();
            this.checkBoxDisplayDescription = new System.Windows.Forms.CheckBox();
            this.buttonReverseDirection = new System.Windows.Forms.Button();
            this.checkBoxDisplayInTubeLists = new System.Windows.Forms.CheckBox();
            this.checkBoxShowAllSettings = new System.Windows.Forms.CheckBox();
            this.checkBoxEnumerate = new System.Windows.Forms.CheckBox();
            this.unusedUnitColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.unusedDisplayColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.unusedDisplayUserColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.unusedDisplayErrorColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.textBoxFullDesignation = new System.Windows.Forms.TextBox();
            this.tabControlProperties.SuspendLayout();
            this.tabPageDesignationDetails.SuspendLayout();
            this.tabPageParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).BeginInit();
            this.tabPageCatalogue.SuspendLayout();
            this.toolStripDKI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCatalogue)).BeginInit();
            this.tabPageUserAttributes.SuspendLayout();
            this.toolStripUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUserAttributes)).BeginInit();
            this.tabPageDrawing.SuspendLayout();
            this.tabPageErrorModel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrorModel)).BeginInit();
            this.groupBoxBridge.SuspendLayout();
            this.panelBridge.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxLayer
            // 
            this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayer.FormattingEnabled = true;
            this.comboBoxLayer.Location = new System.Drawing.Point(98, 60);
            this.comboBoxLayer.Name = "_f316_";
            this.comboBoxLayer.Size = new System.Drawing.Size(249, 21);
            this.comboBoxLayer.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "~LabelLayer";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "~LabelColor";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "~LabelLineStyle";
            // 
            // labelLineWidth
            // 
            this.labelLineWidth.AutoSize = true;
            this.labelLineWidth.Location = new System.Drawing.Point(6, 70);
            this.labelLineWidth.Name = "_f2b3_";
            this.labelLineWidth.Size = new System.Drawing.Size(88, 13);
            this.labelLineWidth.TabIndex = 6;
            this.labelLineWidth.Text = "~LabelLineWidth";
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(412, 486);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 10;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(331, 486);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 9;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(250, 486);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 8;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(508, 486);
            this.buttonHelp.Name = "_f5c_";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 28;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // tabControlProperties
            // 
            this.tabControlProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlProperties.Controls.Add(this.tabPageDesignationDetails);
            this.tabControlProperties.Controls.Add(this.tabPageParameters);
            this.tabControlProperties.Controls.Add(this.tabPageCatalogue);
            this.tabControlProperties.Controls.Add(this.tabPageUserAttributes);
            this.tabControlProperties.Controls.Add(this.tabPageDrawing);
            this.tabControlProperties.Controls.Add(this.tabPageErrorModel);
            this.tabControlProperties.Location = new System.Drawing.Point(12, 188);
            this.tabControlProperties.Name = "_f1664_";
            this.tabControlProperties.SelectedIndex = 0;
            this.tabControlProperties.Size = new System.Drawing.Size(571, 292);
            this.tabControlProperties.TabIndex = 29;
            // 
            // tabPageDesignationDetails
            // 
            this.tabPageDesignationDetails.Controls.Add(this.designationControl);
            this.tabPageDesignationDetails.Location = new System.Drawing.Point(4, 22);
            this.tabPageDesignationDetails.Name = "_f1697_";
            this.tabPageDesignationDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDesignationDetails.Size = new System.Drawing.Size(563, 266);
            this.tabPageDesignationDetails.TabIndex = 3;
            this.tabPageDesignationDetails.Text = "~TabIdentificationDetails";
            this.tabPageDesignationDetails.UseVisualStyleBackColor = true;
            // 
            // designationControl
            // 
            this.designationControl.DesignatingSystem = GalriVia.FTComponent.DesignatingSystem.None;
            this.designationControl.Indeterminate = false;
            this.designationControl.Location = new System.Drawing.Point(6, 25);
            this.designationControl.Name = "_f12d4_";
            this.designationControl.Size = new System.Drawing.Size(534, 220);
            this.designationControl.TabIndex = 1;
            // 
            // tabPageParameters
            // 
            this.tabPageParameters.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageParameters.Controls.Add(this.checkBoxDisplayParameterVariable);
            this.tabPageParameters.Controls.Add(this.checkBoxDisplayUnit);
            this.tabPageParameters.Controls.Add(this.checkBoxDisplayParameterDesignation);
            this.tabPageParameters.Controls.Add(this.dataGridViewParameters);
            this.tabPageParameters.Location = new System.Drawing.Point(4, 22);
            this.tabPageParameters.Name = "_f1665_";
            this.tabPageParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageParameters.Size = new System.Drawing.Size(563, 266);
            this.tabPageParameters.TabIndex = 0;
            this.tabPageParameters.Text = "~TabLineParameters";
            // 
            // checkBoxDisplayParameterVariable
            // 
            this.checkBoxDisplayParameterVariable.AutoSize = true;
            this.checkBoxDisplayParameterVariable.Location = new System.Drawing.Point(186, 6);
            this.checkBoxDisplayParameterVariable.Name = "_f16dc_";
            this.checkBoxDisplayParameterVariable.Size = new System.Drawing.Size(184, 17);
            this.checkBoxDisplayParameterVariable.TabIndex = 12;
            this.checkBoxDisplayParameterVariable.Text = "~OptionDisplayParameterVariable";
            this.checkBoxDisplayParameterVariable.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayUnit
            // 
            this.checkBoxDisplayUnit.AutoSize = true;
            this.checkBoxDisplayUnit.Location = new System.Drawing.Point(381, 6);
            this.checkBoxDisplayUnit.Name = "_f16da_";
            this.checkBoxDisplayUnit.Size = new System.Drawing.Size(117, 17);
            this.checkBoxDisplayUnit.TabIndex = 10;
            this.checkBoxDisplayUnit.Text = "~OptionDisplayUnit";
            this.checkBoxDisplayUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayParameterDesignation
            // 
            this.checkBoxDisplayParameterDesignation.AutoSize = true;
            this.checkBoxDisplayParameterDesignation.Location = new System.Drawing.Point(6, 6);
            this.checkBoxDisplayParameterDesignation.Name = "_f16db_";
            this.checkBoxDisplayParameterDesignation.Size = new System.Drawing.Size(202, 17);
            this.checkBoxDisplayParameterDesignation.TabIndex = 9;
            this.checkBoxDisplayParameterDesignation.Text = "~OptionDisplayParameterDesignation";
            this.checkBoxDisplayParameterDesignation.UseVisualStyleBackColor = true;
            // 
            // dataGridViewParameters
            // 
            this.dataGridViewParameters.AllowUserToAddRows = false;
            this.dataGridViewParameters.AllowUserToDeleteRows = false;
            this.dataGridViewParameters.AllowUserToResizeRows = false;
            this.dataGridViewParameters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewParameters.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewParameters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Parameter,
            this.Value,
            this.Range,
            this.Unit,
            this.Display,
            this.ColumnControllerLabel});
            this.dataGridViewParameters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewParameters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewParameters.Location = new System.Drawing.Point(3, 29);
            this.dataGridViewParameters.MultiSelect = false;
            this.dataGridViewParameters.Name = "_f1663_";
            this.dataGridViewParameters.Size = new System.Drawing.Size(557, 234);
            this.dataGridViewParameters.TabIndex = 8;
            this.dataGridViewParameters.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.Parameters_CellBeginEdit);
            this.dataGridViewParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.Parameters_CellEndEdit);
            this.dataGridViewParameters.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Parameters_CellValueChanged);
            this.dataGridViewParameters.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.Parameters_EditingControlShowing);
            // 
            // Parameter
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.Parameter.DefaultCellStyle = dataGridViewCellStyle1;
            this.Parameter.HeaderText = "~ColumnHeaderParameter";
            this.Parameter.Name = "Parameter";
            this.Parameter.ReadOnly = true;
            this.Parameter.Width = 157;
            // 
            // Value
            // 
            this.Value.HeaderText = "~ColumnHeaderValue";
            this.Value.Name = "Value";
            this.Value.Width = 136;
            // 
            // Range
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.Range.DefaultCellStyle = dataGridViewCellStyle2;
            this.Range.HeaderText = "~ColumnHeaderRange";
            this.Range.Name = "Range";
            this.Range.ReadOnly = true;
            this.Range.Width = 141;
            // 
            // Unit
            // 
            this.Unit.HeaderText = "~ColumnHeaderUnit";
            this.Unit.Name = "Unit";
            this.Unit.Width = 109;
            // 
            // Display
            // 
            this.Display.HeaderText = "~DoDisplay";
            this.Display.Name = "Display";
            this.Display.Width = 68;
            // 
            // ColumnControllerLabel
            // 
            this.ColumnControllerLabel.HeaderText = "~ButtonVariable";
            this.ColumnControllerLabel.Name = "ColumnControllerLabel";
            this.ColumnControllerLabel.Width = 108;
            // 
            // tabPageCatalogue
            // 
            this.tabPageCatalogue.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageCatalogue.Controls.Add(this.toolStripDKI);
            this.tabPageCatalogue.Controls.Add(this.dataGridViewCatalogue);
            this.tabPageCatalogue.Location = new System.Drawing.Point(4, 22);
            this.tabPageCatalogue.Name = "_f1666_";
            this.tabPageCatalogue.Size = new System.Drawing.Size(563, 266);
            this.tabPageCatalogue.TabIndex = 2;
            this.tabPageCatalogue.Text = "~TabCatalogueProperties";
            // 
            // toolStripDKI
            // 
            this.toolStripDKI.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripDKI.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDKICut,
            this.toolStripButtonDKICopy,
            this.toolStripButtonDKIPaste,
            this.toolStripSeparator3,
            this.toolStripButtonDKIDelete});
            this.toolStripDKI.Location = new System.Drawing.Point(0, 0);
            this.toolStripDKI.Name = "_f1695_";
            this.toolStripDKI.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripDKI.Size = new System.Drawing.Size(563, 25);
            this.toolStripDKI.TabIndex = 10;
            this.toolStripDKI.Text = "toolStrip1";
            // 
            // toolStripButtonDKICut
            // 
            this.toolStripButtonDKICut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDKICut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDKICut.Image")));
            this.toolStripButtonDKICut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDKICut.Name = "toolStripButtonDKICut";
            this.toolStripButtonDKICut.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDKICut.Text = "~MenuItemCut";
            this.toolStripButtonDKICut.Click += new System.EventHandler(this.toolStripButtonDKICut_Click);
            // 
            // toolStripButtonDKICopy
            // 
            this.toolStripButtonDKICopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDKICopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDKICopy.Image")));
            this.toolStripButtonDKICopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDKICopy.Name = "toolStripButtonDKICopy";
            this.toolStripButtonDKICopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDKICopy.Text = "~MenuItemCopy";
            this.toolStripButtonDKICopy.Click += new System.EventHandler(this.toolStripButtonDKICopy_Click);
            // 
            // toolStripButtonDKIPaste
            // 
            this.toolStripButtonDKIPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDKIPaste.Enabled = false;
            this.toolStripButtonDKIPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDKIPaste.Image")));
            this.toolStripButtonDKIPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDKIPaste.Name = "toolStripButtonDKIPaste";
            this.toolStripButtonDKIPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDKIPaste.Text = "~MenuItemPaste";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDKIDelete
            // 
            this.toolStripButtonDKIDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDKIDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDKIDelete.Image")));
            this.toolStripButtonDKIDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDKIDelete.Name = "toolStripButtonDKIDelete";
            this.toolStripButtonDKIDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDKIDelete.Text = "~MenuItemDelete";
            this.toolStripButtonDKIDelete.Click += new System.EventHandler(this.toolStripButtonDKIDelete_Click);
            // 
            // dataGridViewCatalogue
            // 
            this.dataGridViewCatalogue.AllowUserToAddRows = false;
            this.dataGridViewCatalogue.AllowUserToResizeRows = false;
            this.dataGridViewCatalogue.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewCatalogue.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewCatalogue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewCatalogue.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCatalogue.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DKIAttribute,
            this.DKIValue,
            this.DKIDisplay});
            this.dataGridViewCatalogue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewCatalogue.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewCatalogue.Location = new System.Drawing.Point(0, 31);
            this.dataGridViewCatalogue.Name = "_f1667_";
            this.dataGridViewCatalogue.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCatalogue.Size = new System.Drawing.Size(563, 235);
            this.dataGridViewCatalogue.TabIndex = 9;
            this.dataGridViewCatalogue.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DKIAttributes_CellValueChanged);
            this.dataGridViewCatalogue.SelectionChanged += new System.EventHandler(this.DKIAttributes_SelectionChanged);
            // 
            // DKIAttribute
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DKIAttribute.DefaultCellStyle = dataGridViewCellStyle4;
            this.DKIAttribute.HeaderText = "~ColumnHeaderAttribute";
            this.DKIAttribute.Name = "_f1692_";
            this.DKIAttribute.ReadOnly = true;
            this.DKIAttribute.Width = 148;
            // 
            // DKIValue
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DKIValue.DefaultCellStyle = dataGridViewCellStyle5;
            this.DKIValue.HeaderText = "~ColumnHeaderValue";
            this.DKIValue.Name = "_f1693_";
            this.DKIValue.ReadOnly = true;
            this.DKIValue.Width = 136;
            // 
            // DKIDisplay
            // 
            this.DKIDisplay.HeaderText = "~DoDisplay";
            this.DKIDisplay.Name = "_f1694_";
            this.DKIDisplay.Width = 68;
            // 
            // tabPageUserAttributes
            // 
            this.tabPageUserAttributes.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageUserAttributes.Controls.Add(this.toolStripUser);
            this.tabPageUserAttributes.Controls.Add(this.dataGridViewUserAttributes);
            this.tabPageUserAttributes.Location = new System.Drawing.Point(4, 22);
            this.tabPageUserAttributes.Name = "_f1668_";
            this.tabPageUserAttributes.Size = new System.Drawing.Size(563, 266);
            this.tabPageUserAttributes.TabIndex = 1;
            this.tabPageUserAttributes.Text = "~TabUserDefinedProperties";
            // 
            // toolStripUser
            // 
            this.toolStripUser.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUserCut,
            this.toolStripButtonUserCopy,
            this.toolStripButtonUserPaste,
            this.toolStripSeparator4,
            this.toolStripButtonUserDelete,
            this.toolStripSeparator1,
            this.toolStripButtonTextBuffer,
            this.toolStripSeparator2,
            this.toolStripButtonShowTranslationTable});
            this.toolStripUser.Location = new System.Drawing.Point(0, 0);
            this.toolStripUser.Name = "_f1696_";
            this.toolStripUser.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripUser.Size = new System.Drawing.Size(563, 25);
            this.toolStripUser.TabIndex = 13;
            this.toolStripUser.Text = "toolStrip2";
            // 
            // toolStripButtonUserCut
            // 
            this.toolStripButtonUserCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserCut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserCut.Image")));
            this.toolStripButtonUserCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserCut.Name = "toolStripButtonUserCut";
            this.toolStripButtonUserCut.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserCut.Text = "~MenuItemCut";
            this.toolStripButtonUserCut.Click += new System.EventHandler(this.toolStripButtonUserCut_Click);
            // 
            // toolStripButtonUserCopy
            // 
            this.toolStripButtonUserCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserCopy.Image")));
            this.toolStripButtonUserCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserCopy.Name = "toolStripButtonUserCopy";
            this.toolStripButtonUserCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserCopy.Text = "~MenuItemCopy";
            this.toolStripButtonUserCopy.Click += new System.EventHandler(this.toolStripButtonUserCopy_Click);
            // 
            // toolStripButtonUserPaste
            // 
            this.toolStripButtonUserPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserPaste.Image")));
            this.toolStripButtonUserPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserPaste.Name = "toolStripButtonUserPaste";
            this.toolStripButtonUserPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserPaste.Text = "~MenuItemPaste";
            this.toolStripButtonUserPaste.Click += new System.EventHandler(this.toolStripButtonUserPaste_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUserDelete
            // 
            this.toolStripButtonUserDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserDelete.Image")));
            this.toolStripButtonUserDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserDelete.Name = "toolStripButtonUserDelete";
            this.toolStripButtonUserDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserDelete.Text = "~MenuItemDelete";
            this.toolStripButtonUserDelete.Click += new System.EventHandler(this.toolStripButtonUserDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonTextBuffer
            // 
            this.toolStripButtonTextBuffer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonTextBuffer.Enabled = false;
            this.toolStripButtonTextBuffer.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonTextBuffer.Image")));
            this.toolStripButtonTextBuffer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTextBuffer.Name = "toolStripDropDownButtonTextBuffer";
            this.toolStripButtonTextBuffer.Size = new System.Drawing.Size(136, 22);
            this.toolStripButtonTextBuffer.Text = "~MenuItemTextBuffer";
            this.toolStripButtonTextBuffer.Click += new System.EventHandler(this.toolStripButtonTextBuffer_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "_f16d6_";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonShowTranslationTable
            // 
            this.toolStripButtonShowTranslationTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonShowTranslationTable.Enabled = false;
            this.toolStripButtonShowTranslationTable.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShowTranslationTable.Image")));
            this.toolStripButtonShowTranslationTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonShowTranslationTable.Name = "toolStripButtonShowTranslationTable";
            this.toolStripButtonShowTranslationTable.Size = new System.Drawing.Size(168, 22);
            this.toolStripButtonShowTranslationTable.Text = "~ButtonShowTranslationTable";
            this.toolStripButtonShowTranslationTable.Click += new System.EventHandler(this.toolStripButtonShowTranslationTable_Click);
            // 
            // dataGridViewUserAttributes
            // 
            this.dataGridViewUserAttributes.AllowUserToResizeRows = false;
            this.dataGridViewUserAttributes.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewUserAttributes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewUserAttributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUserAttributes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UserAttribute,
            this.UserValue,
            this.DisplayUserItem,
            this.UserComment});
            // Set after the columns: Mono's grid sizes the cells of the new-row line while the columns are still being added.
            this.dataGridViewUserAttributes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewUserAttributes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewUserAttributes.Location = new System.Drawing.Point(0, 31);
            this.dataGridViewUserAttributes.Name = "_f1669_";
            this.dataGridViewUserAttributes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewUserAttributes.Size = new System.Drawing.Size(563, 235);
            this.dataGridViewUserAttributes.TabIndex = 12;
            this.dataGridViewUserAttributes.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.UserAttributes_CellBeginEdit);
            this.dataGridViewUserAttributes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.UserAttributes_CellContentClick);
            this.dataGridViewUserAttributes.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.UserAttributes_CellEndEdit);
            this.dataGridViewUserAttributes.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.UserAttributes_CellValueChanged);
            this.dataGridViewUserAttributes.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.UserAttributes_EditingControlShowing);
            this.dataGridViewUserAttributes.SelectionChanged += new System.EventHandler(this.UserAttributes_SelectionChanged);
            // 
            // UserAttribute
            // 
            this.UserAttribute.HeaderText = "~ColumnHeaderAttribute";
            this.UserAttribute.Name = "UserAttribute";
            this.UserAttribute.Width = 148;
            // 
            // UserValue
            // 
            this.UserValue.HeaderText = "~ColumnHeaderValue";
            this.UserValue.Name = "UserValue";
            this.UserValue.Width = 136;
            // 
            // DisplayUserItem
            // 
            this.DisplayUserItem.HeaderText = "~DoDisplay";
            this.DisplayUserItem.Name = "DisplayUserItem";
            this.DisplayUserItem.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DisplayUserItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.DisplayUserItem.Width = 87;
            // 
            // UserComment
            // 
            this.UserComment.HeaderText = "~ColumnHeaderComment";
            this.UserComment.Name = "UserComment";
            this.UserComment.Width = 153;
            // 
            // tabPageDrawing
            // 
            this.tabPageDrawing.Controls.Add(this.labelLineEndCap);
            this.tabPageDrawing.Controls.Add(this.labelLineStartCap);
            this.tabPageDrawing.Controls.Add(this.lineEndCapControl);
            this.tabPageDrawing.Controls.Add(this.lineStartCapControl);
            this.tabPageDrawing.Controls.Add(this.checkBoxStraightLine);
            this.tabPageDrawing.Controls.Add(this.label1);
            this.tabPageDrawing.Controls.Add(this.label2);
            this.tabPageDrawing.Controls.Add(this.labelLineWidth);
            this.tabPageDrawing.Controls.Add(this.colorControl);
            this.tabPageDrawing.Controls.Add(this.lineStyleControl);
            this.tabPageDrawing.Controls.Add(this.lineWidthControl);
            this.tabPageDrawing.Location = new System.Drawing.Point(4, 22);
            this.tabPageDrawing.Name = "_f1674_";
            this.tabPageDrawing.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDrawing.Size = new System.Drawing.Size(563, 266);
            this.tabPageDrawing.TabIndex = 0;
            this.tabPageDrawing.Text = "~TabDrawingProperties";
            this.tabPageDrawing.UseVisualStyleBackColor = true;
            // 
            // labelLineEndCap
            // 
            this.labelLineEndCap.AutoSize = true;
            this.labelLineEndCap.Location = new System.Drawing.Point(6, 124);
            this.labelLineEndCap.Name = "_f12b0_";
            this.labelLineEndCap.Size = new System.Drawing.Size(98, 13);
            this.labelLineEndCap.TabIndex = 50;
            this.labelLineEndCap.Text = "~LabelLineEndCap";
            // 
            // labelLineStartCap
            // 
            this.labelLineStartCap.AutoSize = true;
            this.labelLineStartCap.Location = new System.Drawing.Point(6, 97);
            this.labelLineStartCap.Name = "_f12b1_";
            this.labelLineStartCap.Size = new System.Drawing.Size(101, 13);
            this.labelLineStartCap.TabIndex = 49;
            this.labelLineStartCap.Text = "~LabelLineStartCap";
            // 
            // lineEndCapControl
            // 
            this.lineEndCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
            this.lineEndCapControl.Location = new System.Drawing.Point(112, 120);
            this.lineEndCapControl.Name = "_f19dd_";
            this.lineEndCapControl.Size = new System.Drawing.Size(128, 21);
            this.lineEndCapControl.TabIndex = 46;
            // 
            // lineStartCapControl
            // 
            this.lineStartCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
            this.lineStartCapControl.Location = new System.Drawing.Point(112, 93);
            this.lineStartCapControl.Name = "_f19de_";
            this.lineStartCapControl.Size = new System.Drawing.Size(128, 21);
            this.lineStartCapControl.TabIndex = 45;
            // 
            // checkBoxStraightLine
            // 
            this.checkBoxStraightLine.AutoSize = true;
            this.checkBoxStraightLine.Location = new System.Drawing.Point(19, 163);
            this.checkBoxStraightLine.Name = "_f19da_";
            this.checkBoxStraightLine.Size = new System.Drawing.Size(174, 17);
            this.checkBoxStraightLine.TabIndex = 44;
            this.checkBoxStraightLine.Text = "~OptionStraightConnectionLine";
            this.checkBoxStraightLine.UseVisualStyleBackColor = true;
            // 
            // colorControl
            // 
            this.colorControl.color = System.Drawing.Color.Black;
            this.colorControl.Location = new System.Drawing.Point(112, 12);
            this.colorControl.Name = "_f3a6_";
            this.colorControl.Size = new System.Drawing.Size(128, 21);
            this.colorControl.TabIndex = 3;
            // 
            // lineStyleControl
            // 
            this.lineStyleControl.Location = new System.Drawing.Point(112, 39);
            this.lineStyleControl.Name = "_f3a7_";
            this.lineStyleControl.Size = new System.Drawing.Size(128, 21);
            this.lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
            this.lineStyleControl.TabIndex = 5;
            // 
            // lineWidthControl
            // 
            this.lineWidthControl.Location = new System.Drawing.Point(112, 66);
            this.lineWidthControl.Name = "_f3a8_";
            this.lineWidthControl.Size = new System.Drawing.Size(128, 21);
            this.lineWidthControl.TabIndex = 7;
            this.lineWidthControl.thickness = 0D;
            // 
            // tabPageErrorModel
            // 
            this.tabPageErrorModel.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageErrorModel.Controls.Add(this.checkBoxErrorDisplayVariable);
            this.tabPageErrorModel.Controls.Add(this.checkBoxErrorDisplayUnit);
            this.tabPageErrorModel.Controls.Add(this.checkBoxErrorDisplayDesignation);
            this.tabPageErrorModel.Controls.Add(this.dataGridViewErrorModel);
            this.tabPageErrorModel.Location = new System.Drawing.Point(4, 22);
            this.tabPageErrorModel.Name = "_f16e3_";
            this.tabPageErrorModel.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageErrorModel.Size = new System.Drawing.Size(563, 266);
            this.tabPageErrorModel.TabIndex = 4;
            this.tabPageErrorModel.Text = "~ErrorModel";
            // 
            // checkBoxErrorDisplayVariable
            // 
            this.checkBoxErrorDisplayVariable.AutoSize = true;
            this.checkBoxErrorDisplayVariable.Location = new System.Drawing.Point(186, 6);
            this.checkBoxErrorDisplayVariable.Name = "_f16e4_";
            this.checkBoxErrorDisplayVariable.Size = new System.Drawing.Size(184, 17);
            this.checkBoxErrorDisplayVariable.TabIndex = 16;
            this.checkBoxErrorDisplayVariable.Text = "~OptionDisplayParameterVariable";
            this.checkBoxErrorDisplayVariable.UseVisualStyleBackColor = true;
            // 
            // checkBoxErrorDisplayUnit
            // 
            this.checkBoxErrorDisplayUnit.AutoSize = true;
            this.checkBoxErrorDisplayUnit.Location = new System.Drawing.Point(381, 6);
            this.checkBoxErrorDisplayUnit.Name = "_f16e5_";
            this.checkBoxErrorDisplayUnit.Size = new System.Drawing.Size(117, 17);
            this.checkBoxErrorDisplayUnit.TabIndex = 15;
            this.checkBoxErrorDisplayUnit.Text = "~OptionDisplayUnit";
            this.checkBoxErrorDisplayUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxErrorDisplayDesignation
            // 
            this.checkBoxErrorDisplayDesignation.AutoSize = true;
            this.checkBoxErrorDisplayDesignation.Location = new System.Drawing.Point(6, 6);
            this.checkBoxErrorDisplayDesignation.Name = "_f16e6_";
            this.checkBoxErrorDisplayDesignation.Size = new System.Drawing.Size(202, 17);
            this.checkBoxErrorDisplayDesignation.TabIndex = 14;
            this.checkBoxErrorDisplayDesignation.Text = "~OptionDisplayParameterDesignation";
            this.checkBoxErrorDisplayDesignation.UseVisualStyleBackColor = true;
            // 
            // dataGridViewErrorModel
            // 
            this.dataGridViewErrorModel.AllowUserToAddRows = false;
            this.dataGridViewErrorModel.AllowUserToDeleteRows = false;
            this.dataGridViewErrorModel.AllowUserToResizeRows = false;
            this.dataGridViewErrorModel.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewErrorModel.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewErrorModel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewErrorModel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewErrorModel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ErrorParameter,
            this.ErrorValue,
            this.ErrorRange,
            this.ErrorUnit,
            this.ErrorDisplay,
            this.ErrorVariable});
            this.dataGridViewErrorModel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewErrorModel.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewErrorModel.Location = new System.Drawing.Point(3, 32);
            this.dataGridViewErrorModel.MultiSelect = false;
            this.dataGridViewErrorModel.Name = "_f16e7_";
            this.dataGridViewErrorModel.Size = new System.Drawing.Size(557, 231);
            this.dataGridViewErrorModel.TabIndex = 13;
            // 
            // ErrorParameter
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ErrorParameter.DefaultCellStyle = dataGridViewCellStyle6;
            this.ErrorParameter.HeaderText = "~ColumnHeaderParameter";
            this.ErrorParameter.Name = "_f16de_";
            this.ErrorParameter.ReadOnly = true;
            this.ErrorParameter.Width = 157;
            // 
            // ErrorValue
            // 
            this.ErrorValue.HeaderText = "~ColumnHeaderValue";
            this.ErrorValue.Name = "_f16df_";
            this.ErrorValue.Width = 136;
            // 
            // ErrorRange
            // 
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ErrorRange.DefaultCellStyle = dataGridViewCellStyle7;
            this.ErrorRange.HeaderText = "~ColumnHeaderRange";
            this.ErrorRange.Name = "_fd6a_";
            this.ErrorRange.ReadOnly = true;
            this.ErrorRange.Width = 141;
            // 
            // ErrorUnit
            // 
            this.ErrorUnit.HeaderText = "~ColumnHeaderUnit";
            this.ErrorUnit.Name = "_fa19_";
            this.ErrorUnit.Width = 109;
            // 
            // ErrorDisplay
            // 
            this.ErrorDisplay.HeaderText = "~DoDisplay";
            this.ErrorDisplay.Name = "_f19dc_";
            this.ErrorDisplay.Width = 68;
            // 
            // ErrorVariable
            // 
            this.ErrorVariable.HeaderText = "~ButtonVariable";
            this.ErrorVariable.Name = "_fd6b_";
            this.ErrorVariable.Width = 108;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(98, 6);
            this.textBoxDescription.Name = "_f413_";
            this.textBoxDescription.Size = new System.Drawing.Size(137, 20);
            this.textBoxDescription.TabIndex = 1;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(12, 9);
            this.labelDescription.Name = "_f2cc_";
            this.labelDescription.Size = new System.Drawing.Size(93, 13);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "~LabelDescription";
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new System.Drawing.Point(241, 31);
            this.buttonFind.Name = "_f166c_";
            this.buttonFind.Size = new System.Drawing.Size(106, 23);
            this.buttonFind.TabIndex = 5;
            this.buttonFind.Text = "~ButtonFind";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // textBoxPartNumber
            // 
            this.textBoxPartNumber.Location = new System.Drawing.Point(98, 32);
            this.textBoxPartNumber.Name = "_f166b_";
            this.textBoxPartNumber.Size = new System.Drawing.Size(137, 20);
            this.textBoxPartNumber.TabIndex = 4;
            // 
            // labelPartNumber
            // 
            this.labelPartNumber.AutoSize = true;
            this.labelPartNumber.Location = new System.Drawing.Point(12, 36);
            this.labelPartNumber.Name = "_f3a5_";
            this.labelPartNumber.Size = new System.Drawing.Size(88, 13);
            this.labelPartNumber.TabIndex = 3;
            this.labelPartNumber.Text = "~DKIPartNumber";
            // 
            // checkBoxDisplayInPartsLists
            // 
            this.checkBoxDisplayInPartsLists.AutoSize = true;
            this.checkBoxDisplayInPartsLists.Location = new System.Drawing.Point(15, 142);
            this.checkBoxDisplayInPartsLists.Name = "_f12ba_";
            this.checkBoxDisplayInPartsLists.Size = new System.Drawing.Size(166, 17);
            this.checkBoxDisplayInPartsLists.TabIndex = 11;
            this.checkBoxDisplayInPartsLists.Text = "~OptionDoDisplayInPartsLists";
            this.checkBoxDisplayInPartsLists.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayDesignation
            // 
            this.checkBoxDisplayDesignation.AutoSize = true;
            this.checkBoxDisplayDesignation.Location = new System.Drawing.Point(241, 89);
            this.checkBoxDisplayDesignation.Name = "_f1676_";
            this.checkBoxDisplayDesignation.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDisplayDesignation.TabIndex = 10;
            this.checkBoxDisplayDesignation.Text = "~DoDisplay";
            this.checkBoxDisplayDesignation.UseVisualStyleBackColor = true;
            // 
            // textBoxDesignation
            // 
            this.textBoxDesignation.Location = new System.Drawing.Point(98, 87);
            this.textBoxDesignation.Name = "_f19d2_";
            this.textBoxDesignation.Size = new System.Drawing.Size(137, 20);
            this.textBoxDesignation.TabIndex = 9;
            // 
            // labelDesignation
            // 
            this.labelDesignation.AutoSize = true;
            this.labelDesignation.Location = new System.Drawing.Point(12, 90);
            this.labelDesignation.Name = "_f277_";
            this.labelDesignation.Size = new System.Drawing.Size(56, 13);
            this.labelDesignation.TabIndex = 8;
            this.labelDesignation.Text = "~ObjectID";
            // 
            // checkBoxBridge
            // 
            this.checkBoxBridge.AutoSize = true;
            this.checkBoxBridge.Location = new System.Drawing.Point(12, 0);
            this.checkBoxBridge.Name = "_f19d3_";
            this.checkBoxBridge.Size = new System.Drawing.Size(122, 17);
            this.checkBoxBridge.TabIndex = 0;
            this.checkBoxBridge.Text = "~OptionLineIsBridge";
            this.checkBoxBridge.UseVisualStyleBackColor = true;
            this.checkBoxBridge.CheckedChanged += new System.EventHandler(this.checkBoxBridge_CheckedChanged);
            // 
            // groupBoxBridge
            // 
            this.groupBoxBridge.Controls.Add(this.panelBridge);
            this.groupBoxBridge.Controls.Add(this.checkBoxBridge);
            this.groupBoxBridge.Location = new System.Drawing.Point(380, 9);
            this.groupBoxBridge.Name = "_f8f9_";
            this.groupBoxBridge.Size = new System.Drawing.Size(203, 97);
            this.groupBoxBridge.TabIndex = 40;
            this.groupBoxBridge.TabStop = false;
            // 
            // panelBridge
            // 
            this.panelBridge.Controls.Add(this.labelLevel);
            this.panelBridge.Controls.Add(this.radioButtonCable);
            this.panelBridge.Controls.Add(this.comboBoxLevel);
            this.panelBridge.Controls.Add(this.radioButtonPlug);
            this.panelBridge.Location = new System.Drawing.Point(6, 19);
            this.panelBridge.Name = "_f19d8_";
            this.panelBridge.Size = new System.Drawing.Size(191, 73);
            this.panelBridge.TabIndex = 41;
            // 
            // labelLevel
            // 
            this.labelLevel.AutoSize = true;
            this.labelLevel.Location = new System.Drawing.Point(23, 29);
            this.labelLevel.Name = "_f19d5_";
            this.labelLevel.Size = new System.Drawing.Size(66, 13);
            this.labelLevel.TabIndex = 1;
            this.labelLevel.Text = "~LabelLevel";
            // 
            // radioButtonCable
            // 
            this.radioButtonCable.AutoSize = true;
            this.radioButtonCable.Location = new System.Drawing.Point(6, 53);
            this.radioButtonCable.Name = "_f19d6_";
            this.radioButtonCable.Size = new System.Drawing.Size(153, 17);
            this.radioButtonCable.TabIndex = 3;
            this.radioButtonCable.TabStop = true;
            this.radioButtonCable.Text = "~OptionElectricalLinkCable";
            this.radioButtonCable.UseVisualStyleBackColor = true;
            this.radioButtonCable.CheckedChanged += new System.EventHandler(this.radioButtonLink_CheckedChanged);
            // 
            // comboBoxLevel
            // 
            this.comboBoxLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLevel.FormattingEnabled = true;
            this.comboBoxLevel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.comboBoxLevel.Location = new System.Drawing.Point(122, 26);
            this.comboBoxLevel.Name = "_f19d4_";
            this.comboBoxLevel.Size = new System.Drawing.Size(55, 21);
            this.comboBoxLevel.TabIndex = 2;
            // 
            // radioButtonPlug
            // 
            this.radioButtonPlug.AutoSize = true;
            this.radioButtonPlug.Location = new System.Drawing.Point(6, 6);
            this.radioButtonPlug.Name = "_f19d7_";
            this.radioButtonPlug.Size = new System.Drawing.Size(147, 17);
            this.radioButtonPlug.TabIndex = 0;
            this.radioButtonPlug.TabStop = true;
            this.radioButtonPlug.Text = "~OptionElectricalLinkPlug";
            this.radioButtonPlug.UseVisualStyleBackColor = true;
            this.radioButtonPlug.CheckedChanged += new System.EventHandler(this.radioButtonLink_CheckedChanged);
            // 
            // checkBoxDisplayDescription
            // 
            this.checkBoxDisplayDescription.AutoSize = true;
            this.checkBoxDisplayDescription.Location = new System.Drawing.Point(241, 8);
            this.checkBoxDisplayDescription.Name = "_f16c9_";
            this.checkBoxDisplayDescription.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDisplayDescription.TabIndex = 2;
            this.checkBoxDisplayDescription.Text = "~DoDisplay";
            this.checkBoxDisplayDescription.UseVisualStyleBackColor = true;
            this.checkBoxDisplayDescription.CheckedChanged += new System.EventHandler(this.checkBoxDisplayDescription_CheckedChanged);
            // 
            // buttonReverseDirection
            // 
            this.buttonReverseDirection.Location = new System.Drawing.Point(15, 113);
            this.buttonReverseDirection.Name = "_f19d9_";
            this.buttonReverseDirection.Size = new System.Drawing.Size(220, 23);
            this.buttonReverseDirection.TabIndex = 41;
            this.buttonReverseDirection.Text = "~ButtonReverseCableDirection";
            this.buttonReverseDirection.UseVisualStyleBackColor = true;
            this.buttonReverseDirection.Click += new System.EventHandler(this.buttonReverseDirection_Click);
            // 
            // checkBoxDisplayInTubeLists
            // 
            this.checkBoxDisplayInTubeLists.AutoSize = true;
            this.checkBoxDisplayInTubeLists.Location = new System.Drawing.Point(15, 165);
            this.checkBoxDisplayInTubeLists.Name = "_f12c8_";
            this.checkBoxDisplayInTubeLists.Size = new System.Drawing.Size(167, 17);
            this.checkBoxDisplayInTubeLists.TabIndex = 42;
            this.checkBoxDisplayInTubeLists.Text = "~OptionDoDisplayInTubeLists";
            this.checkBoxDisplayInTubeLists.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowAllSettings
            // 
            this.checkBoxShowAllSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowAllSettings.AutoSize = true;
            this.checkBoxShowAllSettings.Location = new System.Drawing.Point(12, 490);
            this.checkBoxShowAllSettings.Name = "_f16dd_";
            this.checkBoxShowAllSettings.Size = new System.Drawing.Size(140, 17);
            this.checkBoxShowAllSettings.TabIndex = 43;
            this.checkBoxShowAllSettings.Text = "~OptionShowAllSettings";
            this.checkBoxShowAllSettings.UseVisualStyleBackColor = true;
            this.checkBoxShowAllSettings.CheckedChanged += new System.EventHandler(this.checkBoxShowAllSettings_CheckedChanged);
            // 
            // checkBoxEnumerate
            // 
            this.checkBoxEnumerate.AutoSize = false;
            this.checkBoxEnumerate.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxEnumerate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxEnumerate.Location = new System.Drawing.Point(241, 117);
            this.checkBoxEnumerate.Name = "_f19db_";
            this.checkBoxEnumerate.Size = new System.Drawing.Size(350, 34);
            this.checkBoxEnumerate.TabIndex = 44;
            this.checkBoxEnumerate.Text = "~OptionEnumerateLinesByConnectedComponents";
            this.checkBoxEnumerate.UseVisualStyleBackColor = true;
            this.checkBoxEnumerate.CheckedChanged += new System.EventHandler(this.checkBoxEnumerate_CheckedChanged);
            // 
            // unusedUnitColumn
            // 
            this.unusedUnitColumn.HeaderText = "~ColumnHeaderUnit";
            this.unusedUnitColumn.Name = "_fa18_";
            this.unusedUnitColumn.Width = 109;
            // 
            // unusedDisplayColumn
            // 
            this.unusedDisplayColumn.HeaderText = "~DoDisplay";
            this.unusedDisplayColumn.Name = "_f98b_";
            this.unusedDisplayColumn.Width = 68;
            // 
            // unusedDisplayUserColumn
            // 
            this.unusedDisplayUserColumn.HeaderText = "~DoDisplay";
            this.unusedDisplayUserColumn.Name = "_f98c_";
            this.unusedDisplayUserColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.unusedDisplayUserColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.unusedDisplayUserColumn.Width = 87;
            // 
            // unusedDisplayErrorColumn
            // 
            this.unusedDisplayErrorColumn.HeaderText = "~DoDisplay";
            this.unusedDisplayErrorColumn.Name = "_f16e8_";
            this.unusedDisplayErrorColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.unusedDisplayErrorColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.unusedDisplayErrorColumn.Width = 87;
            // 
            // textBoxFullDesignation
            // 
            this.textBoxFullDesignation.Location = new System.Drawing.Point(384, 165);
            this.textBoxFullDesignation.Name = "_f1675_";
            this.textBoxFullDesignation.ReadOnly = true;
            this.textBoxFullDesignation.Size = new System.Drawing.Size(199, 20);
            this.textBoxFullDesignation.TabIndex = 45;
            // 
            // LinePropertiesDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(595, 521);
            this.Controls.Add(this.textBoxFullDesignation);
            this.Controls.Add(this.checkBoxEnumerate);
            this.Controls.Add(this.checkBoxShowAllSettings);
            this.Controls.Add(this.checkBoxDisplayInTubeLists);
            this.Controls.Add(this.buttonReverseDirection);
            this.Controls.Add(this.checkBoxDisplayDescription);
            this.Controls.Add(this.groupBoxBridge);
            this.Controls.Add(this.checkBoxDisplayInPartsLists);
            this.Controls.Add(this.checkBoxDisplayDesignation);
            this.Controls.Add(this.textBoxDesignation);
            this.Controls.Add(this.labelDesignation);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.textBoxPartNumber);
            this.Controls.Add(this.labelPartNumber);
            this.Controls.Add(this.comboBoxLayer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tabControlProperties);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "_cdb_";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleLineProperties";
            this.Activated += new System.EventHandler(this.LineProperties_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LineProperties_FormClosed);
            this.Load += new System.EventHandler(this.LineProperties_Load);
            this.tabControlProperties.ResumeLayout(false);
            this.tabPageDesignationDetails.ResumeLayout(false);
            this.tabPageParameters.ResumeLayout(false);
            this.tabPageParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).EndInit();
            this.tabPageCatalogue.ResumeLayout(false);
            this.tabPageCatalogue.PerformLayout();
            this.toolStripDKI.ResumeLayout(false);
            this.toolStripDKI.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCatalogue)).EndInit();
            this.tabPageUserAttributes.ResumeLayout(false);
            this.tabPageUserAttributes.PerformLayout();
            this.toolStripUser.ResumeLayout(false);
            this.toolStripUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUserAttributes)).EndInit();
            this.tabPageDrawing.ResumeLayout(false);
            this.tabPageDrawing.PerformLayout();
            this.tabPageErrorModel.ResumeLayout(false);
            this.tabPageErrorModel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrorModel)).EndInit();
            this.groupBoxBridge.ResumeLayout(false);
            this.groupBoxBridge.PerformLayout();
            this.panelBridge.ResumeLayout(false);
            this.panelBridge.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxLayer;

        private System.Windows.Forms.Label label3;

        private LineCtrls.ColorControl colorControl;

        private System.Windows.Forms.Label label1;

        private LineCtrls.LineStyleControl lineStyleControl;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label labelLineWidth;

        private LineCtrls._c2a9_ lineWidthControl;

        public System.Windows.Forms.Button ButtonApply;

        public System.Windows.Forms.Button ButtonCancel;

        public System.Windows.Forms.Button ButtonOK;

        public System.Windows.Forms.Button buttonHelp;

        private System.Windows.Forms.TabControl tabControlProperties;

        private System.Windows.Forms.TabPage tabPageDrawing;

        private System.Windows.Forms.TabPage tabPageUserAttributes;

        public System.Windows.Forms.DataGridView dataGridViewUserAttributes;

        private System.Windows.Forms.DataGridViewTextBoxColumn UserAttribute;

        private System.Windows.Forms.DataGridViewTextBoxColumn UserValue;

        private System.Windows.Forms.DataGridViewCheckBoxColumn DisplayUserItem;

        private System.Windows.Forms.DataGridViewTextBoxColumn UserComment;

        private System.Windows.Forms.ToolStrip toolStripUser;

        private System.Windows.Forms.ToolStripButton toolStripButtonUserCut;

        private System.Windows.Forms.ToolStripButton toolStripButtonUserCopy;

        private System.Windows.Forms.ToolStripButton toolStripButtonUserPaste;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;

        private System.Windows.Forms.ToolStripButton toolStripButtonUserDelete;

        private System.Windows.Forms.TabPage tabPageCatalogue;

        private System.Windows.Forms.ToolStrip toolStripDKI;

        public System.Windows.Forms.DataGridView dataGridViewParameters;

        private System.Windows.Forms.ToolStripButton toolStripButtonDKICut;

        private System.Windows.Forms.ToolStripButton toolStripButtonDKICopy;

        private System.Windows.Forms.ToolStripButton toolStripButtonDKIPaste;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        private System.Windows.Forms.ToolStripButton toolStripButtonDKIDelete;

        public System.Windows.Forms.DataGridView dataGridViewCatalogue;

        private System.Windows.Forms.DataGridViewTextBoxColumn DKIAttribute;

        private System.Windows.Forms.DataGridViewTextBoxColumn DKIValue;

        private System.Windows.Forms.DataGridViewCheckBoxColumn DKIDisplay;

        private System.Windows.Forms.DataGridViewCheckBoxColumn unusedDisplayColumn;

        private System.Windows.Forms.DataGridViewCheckBoxColumn unusedDisplayUserColumn;

        private System.Windows.Forms.TextBox textBoxDescription;

        private System.Windows.Forms.Label labelDescription;

        private System.Windows.Forms.Button buttonFind;

        private System.Windows.Forms.TextBox textBoxPartNumber;

        private System.Windows.Forms.Label labelPartNumber;

        private System.Windows.Forms.CheckBox checkBoxDisplayInPartsLists;

        private System.Windows.Forms.CheckBox checkBoxDisplayDesignation;

        private System.Windows.Forms.CheckBox checkBoxDisplayUnit;

        private System.Windows.Forms.CheckBox checkBoxDisplayParameterDesignation;

        private System.Windows.Forms.TextBox textBoxDesignation;

        private System.Windows.Forms.Label labelDesignation;

        private System.Windows.Forms.TabPage tabPageDesignationDetails;

        private System.Windows.Forms.TabPage tabPageParameters;

        private DsgnCtrl.DetailedDesignationControl designationControl;

        private System.Windows.Forms.CheckBox checkBoxDisplayDescription;

        private System.Windows.Forms.TabPage tabPageErrorModel;

        private System.Windows.Forms.CheckBox checkBoxErrorDisplayVariable;

        private System.Windows.Forms.CheckBox checkBoxErrorDisplayUnit;

        private System.Windows.Forms.CheckBox checkBoxErrorDisplayDesignation;

        public System.Windows.Forms.DataGridView dataGridViewErrorModel;

        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorParameter;

        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorValue;

        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorRange;

        private System.Windows.Forms.DataGridViewComboBoxColumn ErrorUnit;

        private System.Windows.Forms.DataGridViewCheckBoxColumn ErrorDisplay;

        private System.Windows.Forms.DataGridViewTextBoxColumn ErrorVariable;

        private System.Windows.Forms.ToolStripButton toolStripButtonShowTranslationTable;

        private System.Windows.Forms.CheckBox checkBoxStraightLine;

        private System.Windows.Forms.GroupBox groupBoxBridge;

        private System.Windows.Forms.Label labelLevel;

        private System.Windows.Forms.RadioButton radioButtonCable;

        private System.Windows.Forms.ComboBox comboBoxLevel;

        private System.Windows.Forms.RadioButton radioButtonPlug;

        private System.Windows.Forms.CheckBox checkBoxShowAllSettings;

        private System.Windows.Forms.DataGridViewComboBoxColumn unusedUnitColumn;

        private System.Windows.Forms.DataGridViewCheckBoxColumn unusedDisplayErrorColumn;

        private System.Windows.Forms.CheckBox checkBoxBridge;

        private System.Windows.Forms.Panel panelBridge;

        private System.Windows.Forms.CheckBox checkBoxEnumerate;

        private System.Windows.Forms.ToolStripButton toolStripButtonTextBuffer;

        private System.Windows.Forms.DataGridViewTextBoxColumn Parameter;

        private System.Windows.Forms.DataGridViewTextBoxColumn Value;

        private System.Windows.Forms.DataGridViewTextBoxColumn Range;

        private System.Windows.Forms.DataGridViewComboBoxColumn Unit;

        private System.Windows.Forms.DataGridViewCheckBoxColumn Display;

        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnControllerLabel;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private System.Windows.Forms.Button buttonReverseDirection;

        private System.Windows.Forms.CheckBox checkBoxDisplayParameterVariable;

        private System.Windows.Forms.CheckBox checkBoxDisplayInTubeLists;

        private LineCtrls._c2a7_ lineEndCapControl;

        private LineCtrls._c2a7_ lineStartCapControl;

        private System.Windows.Forms.Label labelLineEndCap;

        private System.Windows.Forms.Label labelLineStartCap;

        private System.Windows.Forms.TextBox textBoxFullDesignation;

    }
}
