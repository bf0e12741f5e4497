namespace GrafcetUserControl
{
    partial class GrafcetActionItemModify
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(GrafcetActionItemModify));
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.radioButtonActionAtClearing = new System.Windows.Forms.RadioButton();
            this.pictureBoxActivationAtClearing = new System.Windows.Forms.PictureBox();
            this.groupBoxAssignment = new System.Windows.Forms.GroupBox();
            this.radioButtonActivationAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxActivationAction = new System.Windows.Forms.PictureBox();
            this.radioButtonDeactivationAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxDeactivationAction = new System.Windows.Forms.PictureBox();
            this.radioButtonEventAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxEventAction = new System.Windows.Forms.PictureBox();
            this.groupBoxAllocation = new System.Windows.Forms.GroupBox();
            this.comboBoxActionType = new GrafcetUserControl.ImageComboBox();
            this.radioButtonConditionalAction = new System.Windows.Forms.RadioButton();
            this.radioButtonSimpleAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxConditionalAction = new System.Windows.Forms.PictureBox();
            this.pictureBoxSimpleAction = new System.Windows.Forms.PictureBox();
            this.pictureBoxForcedControlOrder = new System.Windows.Forms.PictureBox();
            this.radioButtonForcedControlOrder = new System.Windows.Forms.RadioButton();
            this.groupBoxAction = new System.Windows.Forms.GroupBox();
            this.groupBoxOrder = new System.Windows.Forms.GroupBox();
            this.textBoxSteps = new System.Windows.Forms.TextBox();
            this.labelRightBrace = new System.Windows.Forms.Label();
            this.labelLeftBrace = new System.Windows.Forms.Label();
            this.labelG = new System.Windows.Forms.Label();
            this.comboBoxGrafcet = new System.Windows.Forms.ComboBox();
            this.buttonBrowseSteps = new System.Windows.Forms.Button();
            this.buttonInit = new GrafcetUserControl.OwnerDrawButton();
            this.buttonStar = new GrafcetUserControl.OwnerDrawButton();
            this.groupBoxDescriptionAction = new System.Windows.Forms.GroupBox();
            this.checkBoxShowDescriptionAction = new System.Windows.Forms.CheckBox();
            this.textBoxDescriptionAction = new System.Windows.Forms.TextBox();
            this.groupBoxActionAllocation = new System.Windows.Forms.GroupBox();
            this.formulaAction = new GrafcetUserControl.FormulaControl();
            this.groupBoxVariableOutput = new System.Windows.Forms.GroupBox();
            this.comboBoxVariableOutput = new System.Windows.Forms.ComboBox();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.groupBoxDescriptionCondition = new System.Windows.Forms.GroupBox();
            this.checkBoxShowDescriptionCondition = new System.Windows.Forms.CheckBox();
            this.textBoxDescriptionCondition = new System.Windows.Forms.TextBox();
            this.groupBoxConditionOrEvent = new System.Windows.Forms.GroupBox();
            this.formulaCondition = new GrafcetUserControl.FormulaControl();
            this.groupBoxType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAtClearing)).BeginInit();
            this.groupBoxAssignment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDeactivationAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEventAction)).BeginInit();
            this.groupBoxAllocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditionalAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSimpleAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxForcedControlOrder)).BeginInit();
            this.groupBoxAction.SuspendLayout();
            this.groupBoxOrder.SuspendLayout();
            this.groupBoxDescriptionAction.SuspendLayout();
            this.groupBoxActionAllocation.SuspendLayout();
            this.groupBoxVariableOutput.SuspendLayout();
            this.groupBoxPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.groupBoxDescriptionCondition.SuspendLayout();
            this.groupBoxConditionOrEvent.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.radioButtonActionAtClearing);
            this.groupBoxType.Controls.Add(this.pictureBoxActivationAtClearing);
            this.groupBoxType.Controls.Add(this.groupBoxAssignment);
            this.groupBoxType.Controls.Add(this.groupBoxAllocation);
            this.groupBoxType.Controls.Add(this.pictureBoxForcedControlOrder);
            this.groupBoxType.Controls.Add(this.radioButtonForcedControlOrder);
            this.groupBoxType.Location = new System.Drawing.Point(3, 3);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new System.Drawing.Size(325, 332);
            this.groupBoxType.TabIndex = 1;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "~Type";
            // 
            // radioButtonActionAtClearing
            // 
            this.radioButtonActionAtClearing.AutoSize = true;
            this.radioButtonActionAtClearing.Checked = true;
            this.radioButtonActionAtClearing.Location = new System.Drawing.Point(228, 297);
            this.radioButtonActionAtClearing.Name = "radioButtonActionAtClearing";
            this.radioButtonActionAtClearing.Size = new System.Drawing.Size(110, 17);
            this.radioButtonActionAtClearing.TabIndex = 13;
            this.radioButtonActionAtClearing.TabStop = true;
            this.radioButtonActionAtClearing.Text = "~ActionAtClearing";
            this.radioButtonActionAtClearing.UseVisualStyleBackColor = true;
            this.radioButtonActionAtClearing.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // pictureBoxActivationAtClearing
            // 
            this.pictureBoxActivationAtClearing.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxActivationAtClearing.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxActivationAtClearing.Image")));
            this.pictureBoxActivationAtClearing.Location = new System.Drawing.Point(170, 290);
            this.pictureBoxActivationAtClearing.Name = "pictureBoxActivationAtClearing";
            this.pictureBoxActivationAtClearing.Size = new System.Drawing.Size(52, 36);
            this.pictureBoxActivationAtClearing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxActivationAtClearing.TabIndex = 12;
            this.pictureBoxActivationAtClearing.TabStop = false;
            this.pictureBoxActivationAtClearing.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // groupBoxAssignment
            // 
            this.groupBoxAssignment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAssignment.Controls.Add(this.radioButtonActivationAction);
            this.groupBoxAssignment.Controls.Add(this.pictureBoxActivationAction);
            this.groupBoxAssignment.Controls.Add(this.radioButtonDeactivationAction);
            this.groupBoxAssignment.Controls.Add(this.pictureBoxDeactivationAction);
            this.groupBoxAssignment.Controls.Add(this.radioButtonEventAction);
            this.groupBoxAssignment.Controls.Add(this.pictureBoxEventAction);
            this.groupBoxAssignment.Location = new System.Drawing.Point(6, 132);
            this.groupBoxAssignment.Name = "groupBoxAssignment";
            this.groupBoxAssignment.Size = new System.Drawing.Size(313, 149);
            this.groupBoxAssignment.TabIndex = 1;
            this.groupBoxAssignment.TabStop = false;
            this.groupBoxAssignment.Text = "~Assignment";
            // 
            // radioButtonActivationAction
            // 
            this.radioButtonActivationAction.AutoSize = true;
            this.radioButtonActivationAction.Location = new System.Drawing.Point(64, 29);
            this.radioButtonActivationAction.Name = "radioButtonActivationAction";
            this.radioButtonActivationAction.Size = new System.Drawing.Size(109, 17);
            this.radioButtonActivationAction.TabIndex = 7;
            this.radioButtonActivationAction.TabStop = true;
            this.radioButtonActivationAction.Text = "~ActivationAction";
            this.radioButtonActivationAction.UseVisualStyleBackColor = true;
            this.radioButtonActivationAction.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // pictureBoxActivationAction
            // 
            this.pictureBoxActivationAction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxActivationAction.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxActivationAction.Image")));
            this.pictureBoxActivationAction.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxActivationAction.Name = "pictureBoxActivationAction";
            this.pictureBoxActivationAction.Size = new System.Drawing.Size(52, 36);
            this.pictureBoxActivationAction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxActivationAction.TabIndex = 6;
            this.pictureBoxActivationAction.TabStop = false;
            this.pictureBoxActivationAction.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // radioButtonDeactivationAction
            // 
            this.radioButtonDeactivationAction.AutoSize = true;
            this.radioButtonDeactivationAction.Location = new System.Drawing.Point(64, 71);
            this.radioButtonDeactivationAction.Name = "radioButtonDeactivationAction";
            this.radioButtonDeactivationAction.Size = new System.Drawing.Size(122, 17);
            this.radioButtonDeactivationAction.TabIndex = 5;
            this.radioButtonDeactivationAction.TabStop = true;
            this.radioButtonDeactivationAction.Text = "~DeactivationAction";
            this.radioButtonDeactivationAction.UseVisualStyleBackColor = true;
            this.radioButtonDeactivationAction.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // pictureBoxDeactivationAction
            // 
            this.pictureBoxDeactivationAction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxDeactivationAction.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDeactivationAction.Image")));
            this.pictureBoxDeactivationAction.Location = new System.Drawing.Point(6, 61);
            this.pictureBoxDeactivationAction.Name = "pictureBoxDeactivationAction";
            this.pictureBoxDeactivationAction.Size = new System.Drawing.Size(52, 36);
            this.pictureBoxDeactivationAction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxDeactivationAction.TabIndex = 4;
            this.pictureBoxDeactivationAction.TabStop = false;
            this.pictureBoxDeactivationAction.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // radioButtonEventAction
            // 
            this.radioButtonEventAction.AutoSize = true;
            this.radioButtonEventAction.Location = new System.Drawing.Point(64, 113);
            this.radioButtonEventAction.Name = "radioButtonEventAction";
            this.radioButtonEventAction.Size = new System.Drawing.Size(90, 17);
            this.radioButtonEventAction.TabIndex = 3;
            this.radioButtonEventAction.TabStop = true;
            this.radioButtonEventAction.Text = "~EventAction";
            this.radioButtonEventAction.UseVisualStyleBackColor = true;
            this.radioButtonEventAction.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // pictureBoxEventAction
            // 
            this.pictureBoxEventAction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxEventAction.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxEventAction.Image")));
            this.pictureBoxEventAction.Location = new System.Drawing.Point(6, 103);
            this.pictureBoxEventAction.Name = "pictureBoxEventAction";
            this.pictureBoxEventAction.Size = new System.Drawing.Size(52, 36);
            this.pictureBoxEventAction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxEventAction.TabIndex = 2;
            this.pictureBoxEventAction.TabStop = false;
            this.pictureBoxEventAction.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // groupBoxAllocation
            // 
            this.groupBoxAllocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAllocation.Controls.Add(this.comboBoxActionType);
            this.groupBoxAllocation.Controls.Add(this.radioButtonConditionalAction);
            this.groupBoxAllocation.Controls.Add(this.radioButtonSimpleAction);
            this.groupBoxAllocation.Controls.Add(this.pictureBoxConditionalAction);
            this.groupBoxAllocation.Controls.Add(this.pictureBoxSimpleAction);
            this.groupBoxAllocation.Location = new System.Drawing.Point(6, 19);
            this.groupBoxAllocation.Name = "groupBoxAllocation";
            this.groupBoxAllocation.Size = new System.Drawing.Size(313, 107);
            this.groupBoxAllocation.TabIndex = 0;
            this.groupBoxAllocation.TabStop = false;
            this.groupBoxAllocation.Text = "~Allocation";
            // 
            // comboBoxActionType
            // 
            this.comboBoxActionType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxActionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxActionType.FormattingEnabled = true;
            this.comboBoxActionType.ItemHeight = 32;
            this.comboBoxActionType.Location = new System.Drawing.Point(2, 2);
            this.comboBoxActionType.Name = "comboBoxActionType";
            this.comboBoxActionType.Size = new System.Drawing.Size(98, 38);
            this.comboBoxActionType.TabIndex = 12;
            this.comboBoxActionType.Visible = false;
            this.comboBoxActionType.SelectedIndexChanged += new System.EventHandler(this.comboBoxActionType_SelectedIndexChanged);
            // 
            // radioButtonConditionalAction
            // 
            this.radioButtonConditionalAction.AutoSize = true;
            this.radioButtonConditionalAction.Location = new System.Drawing.Point(64, 71);
            this.radioButtonConditionalAction.Name = "radioButtonConditionalAction";
            this.radioButtonConditionalAction.Size = new System.Drawing.Size(114, 17);
            this.radioButtonConditionalAction.TabIndex = 9;
            this.radioButtonConditionalAction.Text = "~ConditionalAction";
            this.radioButtonConditionalAction.UseVisualStyleBackColor = true;
            this.radioButtonConditionalAction.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonSimpleAction
            // 
            this.radioButtonSimpleAction.AutoSize = true;
            this.radioButtonSimpleAction.Checked = true;
            this.radioButtonSimpleAction.Location = new System.Drawing.Point(64, 29);
            this.radioButtonSimpleAction.Name = "radioButtonSimpleAction";
            this.radioButtonSimpleAction.Size = new System.Drawing.Size(93, 17);
            this.radioButtonSimpleAction.TabIndex = 11;
            this.radioButtonSimpleAction.TabStop = true;
            this.radioButtonSimpleAction.Text = "~SimpleAction";
            this.radioButtonSimpleAction.UseVisualStyleBackColor = true;
            this.radioButtonSimpleAction.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // pictureBoxConditionalAction
            // 
            this.pictureBoxConditionalAction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxConditionalAction.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxConditionalAction.Image")));
            this.pictureBoxConditionalAction.Location = new System.Drawing.Point(6, 61);
            this.pictureBoxConditionalAction.Name = "pictureBoxConditionalAction";
            this.pictureBoxConditionalAction.Size = new System.Drawing.Size(52, 36);
            this.pictureBoxConditionalAction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxConditionalAction.TabIndex = 8;
            this.pictureBoxConditionalAction.TabStop = false;
            this.pictureBoxConditionalAction.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // pictureBoxSimpleAction
            // 
            this.pictureBoxSimpleAction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxSimpleAction.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSimpleAction.Image")));
            this.pictureBoxSimpleAction.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxSimpleAction.Name = "pictureBoxSimpleAction";
            this.pictureBoxSimpleAction.Size = new System.Drawing.Size(52, 36);
            this.pictureBoxSimpleAction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxSimpleAction.TabIndex = 10;
            this.pictureBoxSimpleAction.TabStop = false;
            this.pictureBoxSimpleAction.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // pictureBoxForcedControlOrder
            // 
            this.pictureBoxForcedControlOrder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxForcedControlOrder.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxForcedControlOrder.Image")));
            this.pictureBoxForcedControlOrder.Location = new System.Drawing.Point(12, 287);
            this.pictureBoxForcedControlOrder.Name = "pictureBoxForcedControlOrder";
            this.pictureBoxForcedControlOrder.Size = new System.Drawing.Size(52, 36);
            this.pictureBoxForcedControlOrder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxForcedControlOrder.TabIndex = 0;
            this.pictureBoxForcedControlOrder.TabStop = false;
            this.pictureBoxForcedControlOrder.Click += new System.EventHandler(this.pictureBox_Click);
            // 
            // radioButtonForcedControlOrder
            // 
            this.radioButtonForcedControlOrder.AutoSize = true;
            this.radioButtonForcedControlOrder.Location = new System.Drawing.Point(70, 297);
            this.radioButtonForcedControlOrder.Name = "radioButtonForcedControlOrder";
            this.radioButtonForcedControlOrder.Size = new System.Drawing.Size(124, 17);
            this.radioButtonForcedControlOrder.TabIndex = 1;
            this.radioButtonForcedControlOrder.TabStop = true;
            this.radioButtonForcedControlOrder.Text = "~ForcedControlOrder";
            this.radioButtonForcedControlOrder.UseVisualStyleBackColor = true;
            this.radioButtonForcedControlOrder.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // groupBoxAction
            // 
            this.groupBoxAction.Controls.Add(this.groupBoxOrder);
            this.groupBoxAction.Controls.Add(this.groupBoxDescriptionAction);
            this.groupBoxAction.Controls.Add(this.groupBoxActionAllocation);
            this.groupBoxAction.Controls.Add(this.groupBoxVariableOutput);
            this.groupBoxAction.Location = new System.Drawing.Point(334, 3);
            this.groupBoxAction.Name = "groupBoxAction";
            this.groupBoxAction.Size = new System.Drawing.Size(340, 246);
            this.groupBoxAction.TabIndex = 0;
            this.groupBoxAction.TabStop = false;
            this.groupBoxAction.Text = "~Action";
            // 
            // groupBoxOrder
            // 
            this.groupBoxOrder.Controls.Add(this.textBoxSteps);
            this.groupBoxOrder.Controls.Add(this.labelRightBrace);
            this.groupBoxOrder.Controls.Add(this.labelLeftBrace);
            this.groupBoxOrder.Controls.Add(this.labelG);
            this.groupBoxOrder.Controls.Add(this.comboBoxGrafcet);
            this.groupBoxOrder.Controls.Add(this.buttonBrowseSteps);
            this.groupBoxOrder.Controls.Add(this.buttonInit);
            this.groupBoxOrder.Controls.Add(this.buttonStar);
            this.groupBoxOrder.Location = new System.Drawing.Point(6, 19);
            this.groupBoxOrder.Name = "groupBoxOrder";
            this.groupBoxOrder.Size = new System.Drawing.Size(325, 88);
            this.groupBoxOrder.TabIndex = 11;
            this.groupBoxOrder.TabStop = false;
            this.groupBoxOrder.Text = "~Order";
            // 
            // textBoxSteps
            // 
            this.textBoxSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSteps.Location = new System.Drawing.Point(171, 54);
            this.textBoxSteps.Name = "textBoxSteps";
            this.textBoxSteps.Size = new System.Drawing.Size(127, 20);
            this.textBoxSteps.TabIndex = 8;
            this.textBoxSteps.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // labelRightBrace
            // 
            this.labelRightBrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRightBrace.AutoSize = true;
            this.labelRightBrace.Location = new System.Drawing.Point(304, 57);
            this.labelRightBrace.Name = "labelRightBrace";
            this.labelRightBrace.Size = new System.Drawing.Size(11, 13);
            this.labelRightBrace.TabIndex = 7;
            this.labelRightBrace.Text = "}";
            // 
            // labelLeftBrace
            // 
            this.labelLeftBrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLeftBrace.AutoSize = true;
            this.labelLeftBrace.Location = new System.Drawing.Point(154, 57);
            this.labelLeftBrace.Name = "labelLeftBrace";
            this.labelLeftBrace.Size = new System.Drawing.Size(11, 13);
            this.labelLeftBrace.TabIndex = 6;
            this.labelLeftBrace.Text = "{";
            // 
            // labelG
            // 
            this.labelG.AutoSize = true;
            this.labelG.Location = new System.Drawing.Point(6, 57);
            this.labelG.Name = "labelG";
            this.labelG.Size = new System.Drawing.Size(15, 13);
            this.labelG.TabIndex = 5;
            this.labelG.Text = "G";
            // 
            // comboBoxGrafcet
            // 
            this.comboBoxGrafcet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxGrafcet.FormattingEnabled = true;
            this.comboBoxGrafcet.Location = new System.Drawing.Point(27, 54);
            this.comboBoxGrafcet.Name = "comboBoxGrafcet";
            this.comboBoxGrafcet.Size = new System.Drawing.Size(121, 21);
            this.comboBoxGrafcet.TabIndex = 4;
            this.comboBoxGrafcet.DropDown += new System.EventHandler(this.comboBoxGrafcet_DropDown);
            this.comboBoxGrafcet.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBox_Format);
            this.comboBoxGrafcet.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // buttonBrowseSteps
            // 
            this.buttonBrowseSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseSteps.Location = new System.Drawing.Point(241, 18);
            this.buttonBrowseSteps.Name = "buttonBrowseSteps";
            this.buttonBrowseSteps.Size = new System.Drawing.Size(75, 24);
            this.buttonBrowseSteps.TabIndex = 3;
            this.buttonBrowseSteps.Text = "~BrowseSteps";
            this.buttonBrowseSteps.UseVisualStyleBackColor = true;
            this.buttonBrowseSteps.Click += new System.EventHandler(this.buttonBrowseSteps_Click);
            // 
            // buttonInit
            // 
            this.buttonInit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInit.DrawText = GrafcetUserControl.OwnerDrawButtonText.Init;
            this.buttonInit.Location = new System.Drawing.Point(200, 18);
            this.buttonInit.Name = "buttonInit";
            this.buttonInit.Size = new System.Drawing.Size(35, 24);
            this.buttonInit.TabIndex = 2;
            this.buttonInit.UseVisualStyleBackColor = true;
            this.buttonInit.Click += new System.EventHandler(this.buttonInit_Click);
            // 
            // buttonStar
            // 
            this.buttonStar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStar.DrawText = GrafcetUserControl.OwnerDrawButtonText.Star;
            this.buttonStar.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStar.Location = new System.Drawing.Point(168, 18);
            this.buttonStar.Name = "buttonStar";
            this.buttonStar.Size = new System.Drawing.Size(26, 24);
            this.buttonStar.TabIndex = 1;
            this.buttonStar.UseVisualStyleBackColor = true;
            this.buttonStar.Click += new System.EventHandler(this.buttonStar_Click);
            // 
            // groupBoxDescriptionAction
            // 
            this.groupBoxDescriptionAction.Controls.Add(this.checkBoxShowDescriptionAction);
            this.groupBoxDescriptionAction.Controls.Add(this.textBoxDescriptionAction);
            this.groupBoxDescriptionAction.Location = new System.Drawing.Point(6, 163);
            this.groupBoxDescriptionAction.Name = "groupBoxDescriptionAction";
            this.groupBoxDescriptionAction.Size = new System.Drawing.Size(325, 73);
            this.groupBoxDescriptionAction.TabIndex = 0;
            this.groupBoxDescriptionAction.TabStop = false;
            this.groupBoxDescriptionAction.Text = "~Description";
            // 
            // checkBoxShowDescriptionAction
            // 
            this.checkBoxShowDescriptionAction.AutoSize = true;
            this.checkBoxShowDescriptionAction.Location = new System.Drawing.Point(13, 45);
            this.checkBoxShowDescriptionAction.Name = "checkBoxShowDescriptionAction";
            this.checkBoxShowDescriptionAction.Size = new System.Drawing.Size(113, 17);
            this.checkBoxShowDescriptionAction.TabIndex = 1;
            this.checkBoxShowDescriptionAction.Text = "~ShowDescription";
            this.checkBoxShowDescriptionAction.UseVisualStyleBackColor = true;
            this.checkBoxShowDescriptionAction.CheckedChanged += new System.EventHandler(this.checkBoxShowDescription_CheckedChanged);
            // 
            // textBoxDescriptionAction
            // 
            this.textBoxDescriptionAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescriptionAction.Location = new System.Drawing.Point(13, 19);
            this.textBoxDescriptionAction.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.textBoxDescriptionAction.Name = "textBoxDescriptionAction";
            this.textBoxDescriptionAction.Size = new System.Drawing.Size(299, 20);
            this.textBoxDescriptionAction.TabIndex = 0;
            this.textBoxDescriptionAction.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // groupBoxActionAllocation
            // 
            this.groupBoxActionAllocation.Controls.Add(this.formulaAction);
            this.groupBoxActionAllocation.Location = new System.Drawing.Point(6, 73);
            this.groupBoxActionAllocation.Name = "groupBoxActionAllocation";
            this.groupBoxActionAllocation.Size = new System.Drawing.Size(325, 84);
            this.groupBoxActionAllocation.TabIndex = 10;
            this.groupBoxActionAllocation.TabStop = false;
            this.groupBoxActionAllocation.Text = "~Allocation";
            // 
            // formulaAction
            // 
            this.formulaAction.Formula = "";
            this.formulaAction.Location = new System.Drawing.Point(5, 19);
            this.formulaAction.Margin = new System.Windows.Forms.Padding(4);
            this.formulaAction.Name = "formulaAction";
            this.formulaAction.IsCondition = false;
            this.formulaAction.Size = new System.Drawing.Size(310, 59);
            this.formulaAction.TabIndex = 1;
            this.formulaAction.PreviewUpdateRequired += new System.EventHandler(this.formula_PreviewUpdateRequired);
            // 
            // groupBoxVariableOutput
            // 
            this.groupBoxVariableOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxVariableOutput.Controls.Add(this.comboBoxVariableOutput);
            this.groupBoxVariableOutput.Location = new System.Drawing.Point(6, 19);
            this.groupBoxVariableOutput.Name = "groupBoxVariableOutput";
            this.groupBoxVariableOutput.Size = new System.Drawing.Size(306, 48);
            this.groupBoxVariableOutput.TabIndex = 0;
            this.groupBoxVariableOutput.TabStop = false;
            this.groupBoxVariableOutput.Text = "~VariableOrOutput";
            // 
            // comboBoxVariableOutput
            // 
            this.comboBoxVariableOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxVariableOutput.FormattingEnabled = true;
            this.comboBoxVariableOutput.Location = new System.Drawing.Point(13, 17);
            this.comboBoxVariableOutput.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.comboBoxVariableOutput.Name = "comboBoxVariableOutput";
            this.comboBoxVariableOutput.Size = new System.Drawing.Size(287, 21);
            this.comboBoxVariableOutput.TabIndex = 0;
            this.comboBoxVariableOutput.DropDown += new System.EventHandler(this.comboBoxVariableOutput_DropDown);
            this.comboBoxVariableOutput.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBox_Format);
            this.comboBoxVariableOutput.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Controls.Add(this.pictureBoxPreview);
            this.groupBoxPreview.Location = new System.Drawing.Point(334, 255);
            this.groupBoxPreview.Name = "groupBoxPreview";
            this.groupBoxPreview.Size = new System.Drawing.Size(340, 237);
            this.groupBoxPreview.TabIndex = 2;
            this.groupBoxPreview.TabStop = false;
            this.groupBoxPreview.Text = "~Preview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxPreview.Location = new System.Drawing.Point(15, 26);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(310, 184);
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            // 
            // groupBoxDescriptionCondition
            // 
            this.groupBoxDescriptionCondition.Controls.Add(this.checkBoxShowDescriptionCondition);
            this.groupBoxDescriptionCondition.Controls.Add(this.textBoxDescriptionCondition);
            this.groupBoxDescriptionCondition.Location = new System.Drawing.Point(12, 74);
            this.groupBoxDescriptionCondition.Name = "groupBoxDescriptionCondition";
            this.groupBoxDescriptionCondition.Size = new System.Drawing.Size(307, 71);
            this.groupBoxDescriptionCondition.TabIndex = 9;
            this.groupBoxDescriptionCondition.TabStop = false;
            this.groupBoxDescriptionCondition.Text = "~Description";
            // 
            // checkBoxShowDescriptionCondition
            // 
            this.checkBoxShowDescriptionCondition.AutoSize = true;
            this.checkBoxShowDescriptionCondition.Location = new System.Drawing.Point(13, 45);
            this.checkBoxShowDescriptionCondition.Name = "checkBoxShowDescriptionCondition";
            this.checkBoxShowDescriptionCondition.Size = new System.Drawing.Size(113, 17);
            this.checkBoxShowDescriptionCondition.TabIndex = 1;
            this.checkBoxShowDescriptionCondition.Text = "~ShowDescription";
            this.checkBoxShowDescriptionCondition.UseVisualStyleBackColor = true;
            this.checkBoxShowDescriptionCondition.CheckedChanged += new System.EventHandler(this.checkBoxShowDescription_CheckedChanged);
            // 
            // textBoxDescriptionCondition
            // 
            this.textBoxDescriptionCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescriptionCondition.Location = new System.Drawing.Point(13, 19);
            this.textBoxDescriptionCondition.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.textBoxDescriptionCondition.Name = "textBoxDescriptionCondition";
            this.textBoxDescriptionCondition.Size = new System.Drawing.Size(281, 20);
            this.textBoxDescriptionCondition.TabIndex = 0;
            this.textBoxDescriptionCondition.TextChanged += new System.EventHandler(this.control_TextChanged);
            // 
            // groupBoxConditionOrEvent
            // 
            this.groupBoxConditionOrEvent.Controls.Add(this.groupBoxDescriptionCondition);
            this.groupBoxConditionOrEvent.Controls.Add(this.formulaCondition);
            this.groupBoxConditionOrEvent.Location = new System.Drawing.Point(3, 341);
            this.groupBoxConditionOrEvent.Name = "groupBoxConditionOrEvent";
            this.groupBoxConditionOrEvent.Size = new System.Drawing.Size(325, 151);
            this.groupBoxConditionOrEvent.TabIndex = 2;
            this.groupBoxConditionOrEvent.TabStop = false;
            this.groupBoxConditionOrEvent.Text = "~ConditionOrEvent";
            // 
            // formulaCondition
            // 
            this.formulaCondition.Formula = "";
            this.formulaCondition.Location = new System.Drawing.Point(6, 20);
            this.formulaCondition.Margin = new System.Windows.Forms.Padding(2);
            this.formulaCondition.Name = "formulaCondition";
            this.formulaCondition.IsCondition = true;
            this.formulaCondition.Size = new System.Drawing.Size(313, 58);
            this.formulaCondition.TabIndex = 10;
            this.formulaCondition.PreviewUpdateRequired += new System.EventHandler(this.formula_PreviewUpdateRequired);
            // 
            // GrafcetActionItemModify
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBoxConditionOrEvent);
            this.Controls.Add(this.groupBoxPreview);
            this.Controls.Add(this.groupBoxAction);
            this.Controls.Add(this.groupBoxType);
            this.Name = "GrafcetActionItemModify";
            this.Size = new System.Drawing.Size(677, 495);
            this.Load += new System.EventHandler(this.GrafcetActionItemModify_Load);
            this.Resize += new System.EventHandler(this.GrafcetActionItemModify_Resize);
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAtClearing)).EndInit();
            this.groupBoxAssignment.ResumeLayout(false);
            this.groupBoxAssignment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDeactivationAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEventAction)).EndInit();
            this.groupBoxAllocation.ResumeLayout(false);
            this.groupBoxAllocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditionalAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSimpleAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxForcedControlOrder)).EndInit();
            this.groupBoxAction.ResumeLayout(false);
            this.groupBoxOrder.ResumeLayout(false);
            this.groupBoxOrder.PerformLayout();
            this.groupBoxDescriptionAction.ResumeLayout(false);
            this.groupBoxDescriptionAction.PerformLayout();
            this.groupBoxActionAllocation.ResumeLayout(false);
            this.groupBoxVariableOutput.ResumeLayout(false);
            this.groupBoxPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.groupBoxDescriptionCondition.ResumeLayout(false);
            this.groupBoxDescriptionCondition.PerformLayout();
            this.groupBoxConditionOrEvent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxType;
        private System.Windows.Forms.GroupBox groupBoxAllocation;
        private System.Windows.Forms.GroupBox groupBoxAssignment;
        private System.Windows.Forms.PictureBox pictureBoxForcedControlOrder;
        private System.Windows.Forms.RadioButton radioButtonActivationAction;
        private System.Windows.Forms.PictureBox pictureBoxActivationAction;
        private System.Windows.Forms.RadioButton radioButtonDeactivationAction;
        private System.Windows.Forms.PictureBox pictureBoxDeactivationAction;
        private System.Windows.Forms.RadioButton radioButtonEventAction;
        private System.Windows.Forms.PictureBox pictureBoxEventAction;
        private System.Windows.Forms.RadioButton radioButtonForcedControlOrder;
        private System.Windows.Forms.RadioButton radioButtonConditionalAction;
        private System.Windows.Forms.RadioButton radioButtonSimpleAction;
        private System.Windows.Forms.PictureBox pictureBoxConditionalAction;
        private System.Windows.Forms.PictureBox pictureBoxSimpleAction;
        private System.Windows.Forms.GroupBox groupBoxAction;
        private System.Windows.Forms.GroupBox groupBoxVariableOutput;
        private System.Windows.Forms.ComboBox comboBoxVariableOutput;
        private System.Windows.Forms.GroupBox groupBoxPreview;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.GroupBox groupBoxDescriptionAction;
        private System.Windows.Forms.CheckBox checkBoxShowDescriptionAction;
        private System.Windows.Forms.TextBox textBoxDescriptionAction;
        private System.Windows.Forms.GroupBox groupBoxDescriptionCondition;
        private System.Windows.Forms.CheckBox checkBoxShowDescriptionCondition;
        private System.Windows.Forms.TextBox textBoxDescriptionCondition;
        private FormulaControl formulaAction;
        private System.Windows.Forms.GroupBox groupBoxConditionOrEvent;
        private System.Windows.Forms.GroupBox groupBoxActionAllocation;
        private System.Windows.Forms.GroupBox groupBoxOrder;
        private OwnerDrawButton buttonStar;
        private System.Windows.Forms.ComboBox comboBoxGrafcet;
        private System.Windows.Forms.Button buttonBrowseSteps;
        private OwnerDrawButton buttonInit;
        private System.Windows.Forms.TextBox textBoxSteps;
        private System.Windows.Forms.Label labelRightBrace;
        private System.Windows.Forms.Label labelLeftBrace;
        private System.Windows.Forms.Label labelG;
        private FormulaControl formulaCondition;
        private ImageComboBox comboBoxActionType;
        private System.Windows.Forms.RadioButton radioButtonActionAtClearing;
        private System.Windows.Forms.PictureBox pictureBoxActivationAtClearing;
    }
}
