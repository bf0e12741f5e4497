namespace FluidTools
{
    partial class FailureConfigurationDlg
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailureConfigurationDlg));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.groupBoxComment = new System.Windows.Forms.GroupBox();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this._dgvAllObjects = new System.Windows.Forms.DataGridView();
            this.columnAllObjectID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAllPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAllDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dgvCompWithFailures = new System.Windows.Forms.DataGridView();
            this.columnObjectID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnParameter = new System.Windows.Forms.DataGridViewButtonColumn();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxShowNodesWithoutNameAndTitle = new System.Windows.Forms.CheckBox();
            this.groupBoxDefective = new System.Windows.Forms.GroupBox();
            this.columnErrorModel = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxRepairFeedback = new System.Windows.Forms.GroupBox();
            this.checkBoxSuppressLineAnimations = new System.Windows.Forms.CheckBox();
            this.groupBoxStatusColors = new System.Windows.Forms.GroupBox();
            this.labelHasDefectiveComponent = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.colorControlColorRed = new LineCtrls.ColorControl();
            this.colorControlColorGreen = new LineCtrls.ColorControl();
            this.groupBoxRepairMode = new System.Windows.Forms.GroupBox();
            this.radioButtonRepairModeDetermineSpecificFailure = new System.Windows.Forms.RadioButton();
            this.radioButtonRepairModeReplaceEntireComponent = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.groupBoxAvailableObjects = new System.Windows.Forms.GroupBox();
            this.comboBoxColorSchemeFalse = new System.Windows.Forms.ComboBox();
            this.groupBoxShowRepairSuccess = new System.Windows.Forms.GroupBox();
            this.labelFalseDiagnosis = new System.Windows.Forms.Label();
            this.labelSuccessfulRepair = new System.Windows.Forms.Label();
            this.comboBoxColorSchemeTrue = new System.Windows.Forms.ComboBox();
            this.groupBoxComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvAllObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvCompWithFailures)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBoxDefective.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxRepairFeedback.SuspendLayout();
            this.groupBoxStatusColors.SuspendLayout();
            this.groupBoxRepairMode.SuspendLayout();
            this.groupBoxAvailableObjects.SuspendLayout();
            this.groupBoxShowRepairSuccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "~ColumnHeaderTitle";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(133, 21);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(228, 20);
            this.textBoxTitle.TabIndex = 1;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(133, 47);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(228, 20);
            this.textBoxDescription.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "~LabelDescription";
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(6, 19);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Size = new System.Drawing.Size(258, 246);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "TreeViewFolder1.bmp");
            this.imageList1.Images.SetKeyName(1, "TreeViewFolder2.bmp");
            this.imageList1.Images.SetKeyName(2, "TreeViewCircuit1.bmp");
            this.imageList1.Images.SetKeyName(3, "TreeViewPartsList3.bmp");
            this.imageList1.Images.SetKeyName(4, "lock.gif");
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(856, 632);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 9;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(775, 632);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 8;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(694, 632);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 7;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxComment
            // 
            this.groupBoxComment.Controls.Add(this.textBoxComment);
            this.groupBoxComment.Location = new System.Drawing.Point(12, 73);
            this.groupBoxComment.Name = "groupBoxComment";
            this.groupBoxComment.Size = new System.Drawing.Size(364, 128);
            this.groupBoxComment.TabIndex = 4;
            this.groupBoxComment.TabStop = false;
            this.groupBoxComment.Text = "~ColumnHeaderComment";
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(9, 19);
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(340, 103);
            this.textBoxComment.TabIndex = 0;
            // 
            // _dgvAllObjects
            // 
            this._dgvAllObjects.AllowUserToAddRows = false;
            this._dgvAllObjects.AllowUserToDeleteRows = false;
            this._dgvAllObjects.AllowUserToResizeRows = false;
            this._dgvAllObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dgvAllObjects.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgvAllObjects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvAllObjects.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAllObjectID,
            this.columnAllPage,
            this.columnAllDescription});
            this._dgvAllObjects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._dgvAllObjects.Location = new System.Drawing.Point(6, 19);
            this._dgvAllObjects.Name = "_dgvAllObjects";
            this._dgvAllObjects.ReadOnly = true;
            this._dgvAllObjects.RowHeadersVisible = false;
            this._dgvAllObjects.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvAllObjects.ShowEditingIcon = false;
            this._dgvAllObjects.Size = new System.Drawing.Size(339, 283);
            this._dgvAllObjects.TabIndex = 0;
            this._dgvAllObjects.SelectionChanged += new System.EventHandler(this._dataGridLib_SelectionChanged);
            // 
            // columnAllObjectID
            // 
            this.columnAllObjectID.FillWeight = 20F;
            this.columnAllObjectID.HeaderText = "~ObjectID";
            this.columnAllObjectID.Name = "columnAllObjectID";
            this.columnAllObjectID.ReadOnly = true;
            this.columnAllObjectID.Width = 90;
            // 
            // columnAllPage
            // 
            this.columnAllPage.FillWeight = 20F;
            this.columnAllPage.HeaderText = "~TitlePage";
            this.columnAllPage.Name = "columnAllPage";
            this.columnAllPage.ReadOnly = true;
            this.columnAllPage.Width = 80;
            // 
            // columnAllDescription
            // 
            this.columnAllDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnAllDescription.FillWeight = 60F;
            this.columnAllDescription.HeaderText = "~LabelDescription";
            this.columnAllDescription.Name = "columnAllDescription";
            this.columnAllDescription.ReadOnly = true;
            // 
            // _dgvCompWithFailures
            // 
            this._dgvCompWithFailures.AllowUserToAddRows = false;
            this._dgvCompWithFailures.AllowUserToDeleteRows = false;
            this._dgvCompWithFailures.AllowUserToResizeRows = false;
            this._dgvCompWithFailures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dgvCompWithFailures.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgvCompWithFailures.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgvCompWithFailures.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnObjectID,
            this.columnPage,
            this.columnDescription,
            this.Column1,
            this.columnParameter});
            this._dgvCompWithFailures.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._dgvCompWithFailures.Location = new System.Drawing.Point(6, 19);
            this._dgvCompWithFailures.Name = "_dgvCompWithFailures";
            this._dgvCompWithFailures.RowHeadersVisible = false;
            this._dgvCompWithFailures.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgvCompWithFailures.Size = new System.Drawing.Size(482, 283);
            this._dgvCompWithFailures.TabIndex = 0;
            this._dgvCompWithFailures.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridErrors_CellContentClick);
            this._dgvCompWithFailures.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._dataGridErrors_CellMouseClick);
            this._dgvCompWithFailures.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridErrors_CellValueChanged);
            this._dgvCompWithFailures.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._dataGridErrors_DataError);
            // 
            // columnObjectID
            // 
            this.columnObjectID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnObjectID.FillWeight = 10.42248F;
            this.columnObjectID.HeaderText = "~ObjectID";
            this.columnObjectID.MinimumWidth = 15;
            this.columnObjectID.Name = "columnObjectID";
            this.columnObjectID.ReadOnly = true;
            // 
            // columnPage
            // 
            this.columnPage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnPage.FillWeight = 9.880371F;
            this.columnPage.HeaderText = "~TitlePage";
            this.columnPage.MinimumWidth = 40;
            this.columnPage.Name = "columnPage";
            this.columnPage.ReadOnly = true;
            // 
            // columnDescription
            // 
            this.columnDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnDescription.FillWeight = 19.76074F;
            this.columnDescription.HeaderText = "~LabelDescription";
            this.columnDescription.MinimumWidth = 40;
            this.columnDescription.Name = "columnDescription";
            this.columnDescription.ReadOnly = true;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.FillWeight = 21.3198F;
            this.Column1.HeaderText = "~ErrorModel";
            this.Column1.MinimumWidth = 40;
            this.Column1.Name = "Column1";
            // 
            // columnParameter
            // 
            this.columnParameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnParameter.FillWeight = 8.616604F;
            this.columnParameter.HeaderText = "~ColumnHeaderParameter";
            this.columnParameter.MinimumWidth = 25;
            this.columnParameter.Name = "columnParameter";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.Location = new System.Drawing.Point(360, 92);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(55, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = ">";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemove.Location = new System.Drawing.Point(360, 121);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(55, 23);
            this.buttonRemove.TabIndex = 2;
            this.buttonRemove.Text = "<";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.checkBoxShowNodesWithoutNameAndTitle);
            this.groupBox1.Controls.Add(this._dgvAllObjects);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(351, 331);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TitleNonDefectiveComponents";
            // 
            // checkBoxShowNodesWithoutNameAndTitle
            // 
            this.checkBoxShowNodesWithoutNameAndTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowNodesWithoutNameAndTitle.AutoSize = true;
            this.checkBoxShowNodesWithoutNameAndTitle.Location = new System.Drawing.Point(6, 308);
            this.checkBoxShowNodesWithoutNameAndTitle.Name = "checkBoxShowNodesWithoutNameAndTitle";
            this.checkBoxShowNodesWithoutNameAndTitle.Size = new System.Drawing.Size(240, 17);
            this.checkBoxShowNodesWithoutNameAndTitle.TabIndex = 1;
            this.checkBoxShowNodesWithoutNameAndTitle.Text = "~OptionAlsoShowObjectsWithoutDesignation";
            this.checkBoxShowNodesWithoutNameAndTitle.UseVisualStyleBackColor = true;
            this.checkBoxShowNodesWithoutNameAndTitle.CheckedChanged += new System.EventHandler(this.checkBoxShowNodesWithoutNameAndTitle_CheckedChanged);
            // 
            // groupBoxDefective
            // 
            this.groupBoxDefective.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDefective.Controls.Add(this._dgvCompWithFailures);
            this.groupBoxDefective.Location = new System.Drawing.Point(3, 3);
            this.groupBoxDefective.Name = "groupBoxDefective";
            this.groupBoxDefective.Size = new System.Drawing.Size(494, 313);
            this.groupBoxDefective.TabIndex = 0;
            this.groupBoxDefective.TabStop = false;
            this.groupBoxDefective.Text = "~TitleDefectiveComponents";
            // 
            // columnErrorModel
            // 
            this.columnErrorModel.HeaderText = "~ErrorModel";
            this.columnErrorModel.Name = "columnErrorModel";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 289);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel1.Controls.Add(this.buttonRemove);
            this.splitContainer1.Panel1.Controls.Add(this.buttonAdd);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxDefective);
            this.splitContainer1.Size = new System.Drawing.Size(919, 337);
            this.splitContainer1.SplitterDistance = 418;
            this.splitContainer1.TabIndex = 20;
            // 
            // groupBoxRepairFeedback
            // 
            this.groupBoxRepairFeedback.Controls.Add(this.checkBoxSuppressLineAnimations);
            this.groupBoxRepairFeedback.Controls.Add(this.groupBoxStatusColors);
            this.groupBoxRepairFeedback.Controls.Add(this.groupBoxRepairMode);
            this.groupBoxRepairFeedback.Location = new System.Drawing.Point(382, 12);
            this.groupBoxRepairFeedback.Name = "groupBoxRepairFeedback";
            this.groupBoxRepairFeedback.Size = new System.Drawing.Size(273, 271);
            this.groupBoxRepairFeedback.TabIndex = 5;
            this.groupBoxRepairFeedback.TabStop = false;
            this.groupBoxRepairFeedback.Text = "~RepairFeedback";
            // 
            // checkBoxSuppressLineAnimations
            // 
            this.checkBoxSuppressLineAnimations.AutoSize = true;
            this.checkBoxSuppressLineAnimations.Location = new System.Drawing.Point(12, 240);
            this.checkBoxSuppressLineAnimations.Name = "checkBoxSuppressLineAnimations";
            this.checkBoxSuppressLineAnimations.Size = new System.Drawing.Size(179, 17);
            this.checkBoxSuppressLineAnimations.TabIndex = 2;
            this.checkBoxSuppressLineAnimations.Text = "~OptionSuppressLineAnimations";
            this.checkBoxSuppressLineAnimations.UseVisualStyleBackColor = true;
            // 
            // groupBoxStatusColors
            // 
            this.groupBoxStatusColors.Controls.Add(this.labelHasDefectiveComponent);
            this.groupBoxStatusColors.Controls.Add(this.label2);
            this.groupBoxStatusColors.Controls.Add(this.colorControlColorRed);
            this.groupBoxStatusColors.Controls.Add(this.colorControlColorGreen);
            this.groupBoxStatusColors.Location = new System.Drawing.Point(6, 127);
            this.groupBoxStatusColors.Name = "groupBoxStatusColors";
            this.groupBoxStatusColors.Size = new System.Drawing.Size(261, 107);
            this.groupBoxStatusColors.TabIndex = 1;
            this.groupBoxStatusColors.TabStop = false;
            this.groupBoxStatusColors.Text = "~StatusColors";
            // 
            // labelHasDefectiveComponent
            // 
            this.labelHasDefectiveComponent.Location = new System.Drawing.Point(6, 25);
            this.labelHasDefectiveComponent.Name = "labelHasDefectiveComponent";
            this.labelHasDefectiveComponent.Size = new System.Drawing.Size(155, 36);
            this.labelHasDefectiveComponent.TabIndex = 0;
            this.labelHasDefectiveComponent.Text = "~HasDefectiveComponent";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 36);
            this.label2.TabIndex = 2;
            this.label2.Text = "~AllComponentsAreIntact";
            // 
            // colorControlColorRed
            // 
            this.colorControlColorRed.color = System.Drawing.Color.Black;
            this.colorControlColorRed.Location = new System.Drawing.Point(167, 25);
            this.colorControlColorRed.Name = "colorControlColorRed";
            this.colorControlColorRed.Size = new System.Drawing.Size(88, 21);
            this.colorControlColorRed.TabIndex = 1;
            // 
            // colorControlColorGreen
            // 
            this.colorControlColorGreen.color = System.Drawing.Color.Black;
            this.colorControlColorGreen.Location = new System.Drawing.Point(167, 67);
            this.colorControlColorGreen.Name = "colorControlColorGreen";
            this.colorControlColorGreen.Size = new System.Drawing.Size(88, 21);
            this.colorControlColorGreen.TabIndex = 3;
            // 
            // groupBoxRepairMode
            // 
            this.groupBoxRepairMode.Controls.Add(this.radioButtonRepairModeDetermineSpecificFailure);
            this.groupBoxRepairMode.Controls.Add(this.radioButtonRepairModeReplaceEntireComponent);
            this.groupBoxRepairMode.Controls.Add(this.radioButton1);
            this.groupBoxRepairMode.Location = new System.Drawing.Point(6, 27);
            this.groupBoxRepairMode.Name = "groupBoxRepairMode";
            this.groupBoxRepairMode.Size = new System.Drawing.Size(261, 90);
            this.groupBoxRepairMode.TabIndex = 0;
            this.groupBoxRepairMode.TabStop = false;
            this.groupBoxRepairMode.Text = "~RepairMode";
            // 
            // radioButtonRepairModeDetermineSpecificFailure
            // 
            this.radioButtonRepairModeDetermineSpecificFailure.AutoSize = true;
            this.radioButtonRepairModeDetermineSpecificFailure.Location = new System.Drawing.Point(6, 19);
            this.radioButtonRepairModeDetermineSpecificFailure.Name = "radioButtonRepairModeDetermineSpecificFailure";
            this.radioButtonRepairModeDetermineSpecificFailure.Size = new System.Drawing.Size(207, 17);
            this.radioButtonRepairModeDetermineSpecificFailure.TabIndex = 2;
            this.radioButtonRepairModeDetermineSpecificFailure.TabStop = true;
            this.radioButtonRepairModeDetermineSpecificFailure.Text = "~RepairModeDetermineSpecificFailure";
            this.radioButtonRepairModeDetermineSpecificFailure.UseVisualStyleBackColor = true;
            // 
            // radioButtonRepairModeReplaceEntireComponent
            // 
            this.radioButtonRepairModeReplaceEntireComponent.AutoSize = true;
            this.radioButtonRepairModeReplaceEntireComponent.Location = new System.Drawing.Point(6, 42);
            this.radioButtonRepairModeReplaceEntireComponent.Name = "radioButtonRepairModeReplaceEntireComponent";
            this.radioButtonRepairModeReplaceEntireComponent.Size = new System.Drawing.Size(211, 17);
            this.radioButtonRepairModeReplaceEntireComponent.TabIndex = 1;
            this.radioButtonRepairModeReplaceEntireComponent.TabStop = true;
            this.radioButtonRepairModeReplaceEntireComponent.Text = "~RepairModeReplaceEntireComponent";
            this.radioButtonRepairModeReplaceEntireComponent.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(6, 65);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(116, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "~RepairModeNone";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // groupBoxAvailableObjects
            // 
            this.groupBoxAvailableObjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAvailableObjects.Controls.Add(this.treeView1);
            this.groupBoxAvailableObjects.Location = new System.Drawing.Point(661, 12);
            this.groupBoxAvailableObjects.Name = "groupBoxAvailableObjects";
            this.groupBoxAvailableObjects.Size = new System.Drawing.Size(270, 271);
            this.groupBoxAvailableObjects.TabIndex = 6;
            this.groupBoxAvailableObjects.TabStop = false;
            this.groupBoxAvailableObjects.Text = "~AvailableObjects";
            // 
            // comboBoxColorSchemeFalse
            // 
            this.comboBoxColorSchemeFalse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColorSchemeFalse.FormattingEnabled = true;
            this.comboBoxColorSchemeFalse.Items.AddRange(new object[] {
            "~ShowPermanently",
            "~ShowForAShortPeriod",
            "~DoNotShow"});
            this.comboBoxColorSchemeFalse.Location = new System.Drawing.Point(139, 19);
            this.comboBoxColorSchemeFalse.Name = "comboBoxColorSchemeFalse";
            this.comboBoxColorSchemeFalse.Size = new System.Drawing.Size(216, 21);
            this.comboBoxColorSchemeFalse.TabIndex = 2;
            // 
            // groupBoxShowRepairSuccess
            // 
            this.groupBoxShowRepairSuccess.Controls.Add(this.labelFalseDiagnosis);
            this.groupBoxShowRepairSuccess.Controls.Add(this.labelSuccessfulRepair);
            this.groupBoxShowRepairSuccess.Controls.Add(this.comboBoxColorSchemeTrue);
            this.groupBoxShowRepairSuccess.Controls.Add(this.comboBoxColorSchemeFalse);
            this.groupBoxShowRepairSuccess.Location = new System.Drawing.Point(15, 207);
            this.groupBoxShowRepairSuccess.Name = "groupBoxShowRepairSuccess";
            this.groupBoxShowRepairSuccess.Size = new System.Drawing.Size(361, 76);
            this.groupBoxShowRepairSuccess.TabIndex = 21;
            this.groupBoxShowRepairSuccess.TabStop = false;
            this.groupBoxShowRepairSuccess.Text = "~ShowRepairSuccess";
            // 
            // labelFalseDiagnosis
            // 
            this.labelFalseDiagnosis.AutoSize = true;
            this.labelFalseDiagnosis.Location = new System.Drawing.Point(6, 49);
            this.labelFalseDiagnosis.Name = "labelFalseDiagnosis";
            this.labelFalseDiagnosis.Size = new System.Drawing.Size(85, 13);
            this.labelFalseDiagnosis.TabIndex = 5;
            this.labelFalseDiagnosis.Text = "~FalseDiagnosis";
            // 
            // labelSuccessfulRepair
            // 
            this.labelSuccessfulRepair.AutoSize = true;
            this.labelSuccessfulRepair.Location = new System.Drawing.Point(6, 22);
            this.labelSuccessfulRepair.Name = "labelSuccessfulRepair";
            this.labelSuccessfulRepair.Size = new System.Drawing.Size(97, 13);
            this.labelSuccessfulRepair.TabIndex = 4;
            this.labelSuccessfulRepair.Text = "~SuccessfulRepair";
            // 
            // comboBoxColorSchemeTrue
            // 
            this.comboBoxColorSchemeTrue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColorSchemeTrue.FormattingEnabled = true;
            this.comboBoxColorSchemeTrue.Items.AddRange(new object[] {
            "~ShowPermanently",
            "~ShowForAShortPeriod",
            "~DoNotShow"});
            this.comboBoxColorSchemeTrue.Location = new System.Drawing.Point(139, 46);
            this.comboBoxColorSchemeTrue.Name = "comboBoxColorSchemeTrue";
            this.comboBoxColorSchemeTrue.Size = new System.Drawing.Size(216, 21);
            this.comboBoxColorSchemeTrue.TabIndex = 3;
            // 
            // FailureConfigurationDlg
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(943, 667);
            this.Controls.Add(this.groupBoxShowRepairSuccess);
            this.Controls.Add(this.groupBoxAvailableObjects);
            this.Controls.Add(this.groupBoxRepairFeedback);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.groupBoxComment);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FailureConfigurationDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleFailureConfiguration";
            this.Load += new System.EventHandler(this.FailureConfigurationDlg_Load);
            this.groupBoxComment.ResumeLayout(false);
            this.groupBoxComment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dgvAllObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dgvCompWithFailures)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxDefective.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxRepairFeedback.ResumeLayout(false);
            this.groupBoxRepairFeedback.PerformLayout();
            this.groupBoxStatusColors.ResumeLayout(false);
            this.groupBoxRepairMode.ResumeLayout(false);
            this.groupBoxRepairMode.PerformLayout();
            this.groupBoxAvailableObjects.ResumeLayout(false);
            this.groupBoxShowRepairSuccess.ResumeLayout(false);
            this.groupBoxShowRepairSuccess.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TreeView treeView1;
        public System.Windows.Forms.Button buttonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.GroupBox groupBoxComment;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.DataGridView _dgvAllObjects;
        private System.Windows.Forms.DataGridView _dgvCompWithFailures;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBoxDefective;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnErrorModel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBoxRepairFeedback;
        private System.Windows.Forms.GroupBox groupBoxRepairMode;
        private System.Windows.Forms.RadioButton radioButtonRepairModeDetermineSpecificFailure;
        private System.Windows.Forms.RadioButton radioButtonRepairModeReplaceEntireComponent;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupBoxStatusColors;
        public LineCtrls.ColorControl colorControlColorRed;
        public LineCtrls.ColorControl colorControlColorGreen;
        private System.Windows.Forms.GroupBox groupBoxAvailableObjects;
        private System.Windows.Forms.Label labelHasDefectiveComponent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxColorSchemeFalse;
        private System.Windows.Forms.GroupBox groupBoxShowRepairSuccess;
        private System.Windows.Forms.Label labelFalseDiagnosis;
        private System.Windows.Forms.Label labelSuccessfulRepair;
        private System.Windows.Forms.ComboBox comboBoxColorSchemeTrue;
        private System.Windows.Forms.CheckBox checkBoxShowNodesWithoutNameAndTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAllObjectID;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAllPage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAllDescription;
        private System.Windows.Forms.CheckBox checkBoxSuppressLineAnimations;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnObjectID;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDescription;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column1;
        private System.Windows.Forms.DataGridViewButtonColumn columnParameter;
    }
}
