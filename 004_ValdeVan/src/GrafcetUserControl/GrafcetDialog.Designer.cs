namespace GrafcetUserControl
{
    partial class GrafcetDialog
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
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(GrafcetDialog));
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.radioButtonActivationAtClearing = new System.Windows.Forms.RadioButton();
            this.pictureBoxActivationAtClearing = new System.Windows.Forms.PictureBox();
            this.groupBoxEvent = new System.Windows.Forms.GroupBox();
            this.radioButtonActivationAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxActivationAction = new System.Windows.Forms.PictureBox();
            this.radioButtonDeactivationAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxDeactivationAction = new System.Windows.Forms.PictureBox();
            this.radioButtonEventAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxEventAction = new System.Windows.Forms.PictureBox();
            this.groupBoxAction = new System.Windows.Forms.GroupBox();
            this.comboBoxTypes = new GrafcetUserControl.GrafcetImageComboBox();
            this.radioButtonConditionalAction = new System.Windows.Forms.RadioButton();
            this.radioButtonSimpleAction = new System.Windows.Forms.RadioButton();
            this.pictureBoxConditionalAction = new System.Windows.Forms.PictureBox();
            this.pictureBoxSimpleAction = new System.Windows.Forms.PictureBox();
            this.pictureBoxForcedControlOrder = new System.Windows.Forms.PictureBox();
            this.radioButtonForcedControlOrder = new System.Windows.Forms.RadioButton();
            this.groupBoxActionGrafcet = new System.Windows.Forms.GroupBox();
            this.groupBoxGrafcetMovement = new System.Windows.Forms.GroupBox();
            this.textBoxSteps = new System.Windows.Forms.TextBox();
            this.labelSpaceOpenR = new System.Windows.Forms.Label();
            this.labelSpaceCloseR = new System.Windows.Forms.Label();
            this.labelOpenCurly = new System.Windows.Forms.Label();
            this.comboBoxGrafcet = new System.Windows.Forms.ComboBox();
            this.buttonBrowseSteps = new System.Windows.Forms.Button();
            this.buttonInit = new GrafcetUserControl.OwnerDrawButton();
            this.buttonStar = new GrafcetUserControl.OwnerDrawButton();
            this.groupBoxActionDescription = new System.Windows.Forms.GroupBox();
            this.checkBoxActionShowDescription = new System.Windows.Forms.CheckBox();
            this.textBoxActionDescription = new System.Windows.Forms.TextBox();
            this.groupBoxActionAssignment = new System.Windows.Forms.GroupBox();
            this.formulaControlAction = new GrafcetUserControl.FormulaControl();
            this.groupBoxActionVarOrOutput = new System.Windows.Forms.GroupBox();
            this.comboBoxVarOrOutput = new System.Windows.Forms.ComboBox();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.groupBoxCondition = new System.Windows.Forms.GroupBox();
            this.checkBoxConditionShowDescription = new System.Windows.Forms.CheckBox();
            this.textBoxConditionDescription = new System.Windows.Forms.TextBox();
            this.groupBoxCondOrEvent = new System.Windows.Forms.GroupBox();
            this.formulaControlCondition = new GrafcetUserControl.FormulaControl();
            this.groupBoxType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAtClearing)).BeginInit();
            this.groupBoxEvent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDeactivationAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEventAction)).BeginInit();
            this.groupBoxAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditionalAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSimpleAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxForcedControlOrder)).BeginInit();
            this.groupBoxActionGrafcet.SuspendLayout();
            this.groupBoxGrafcetMovement.SuspendLayout();
            this.groupBoxActionDescription.SuspendLayout();
            this.groupBoxActionAssignment.SuspendLayout();
            this.groupBoxActionVarOrOutput.SuspendLayout();
            this.groupBoxPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.groupBoxCondition.SuspendLayout();
            this.groupBoxCondOrEvent.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.radioButtonActivationAtClearing);
            this.groupBoxType.Controls.Add(this.pictureBoxActivationAtClearing);
            this.groupBoxType.Controls.Add(this.groupBoxEvent);
            this.groupBoxType.Controls.Add(this.groupBoxAction);
            this.groupBoxType.Controls.Add(this.pictureBoxForcedControlOrder);
            this.groupBoxType.Controls.Add(this.radioButtonForcedControlOrder);
            this.groupBoxType.Location = new System.Drawing.Point(3, 3);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new System.Drawing.Size(325, 332);
            this.groupBoxType.TabIndex = 1;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "~Type";
            // 
            // radioButtonActivationAtClearing
            // 
            this.radioButtonActivationAtClearing.AutoSize = true;
            this.radioButtonActivationAtClearing.Checked = true;
            this.radioButtonActivationAtClearing.Location = new System.Drawing.Point(228, 297);
            this.radioButtonActivationAtClearing.Name = "radioButtonActivationAtClearing";
            this.radioButtonActivationAtClearing.Size = new System.Drawing.Size(110, 17);
            this.radioButtonActivationAtClearing.TabIndex = 13;
            this.radioButtonActivationAtClearing.TabStop = true;
            this.radioButtonActivationAtClearing.Text = "~ActionAtClearing";
            this.radioButtonActivationAtClearing.UseVisualStyleBackColor = true;
            this.radioButtonActivationAtClearing.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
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
            this.pictureBoxActivationAtClearing.Click += new System.EventHandler(this.pictureBoxClick);
            // 
            // groupBoxEvent
            // 
            this.groupBoxEvent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEvent.Controls.Add(this.radioButtonActivationAction);
            this.groupBoxEvent.Controls.Add(this.pictureBoxActivationAction);
            this.groupBoxEvent.Controls.Add(this.radioButtonDeactivationAction);
            this.groupBoxEvent.Controls.Add(this.pictureBoxDeactivationAction);
            this.groupBoxEvent.Controls.Add(this.radioButtonEventAction);
            this.groupBoxEvent.Controls.Add(this.pictureBoxEventAction);
            this.groupBoxEvent.Location = new System.Drawing.Point(6, 132);
            this.groupBoxEvent.Name = "groupBoxEvent";
            this.groupBoxEvent.Size = new System.Drawing.Size(313, 149);
            this.groupBoxEvent.TabIndex = 1;
            this.groupBoxEvent.TabStop = false;
            this.groupBoxEvent.Text = "~Assignment";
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
            this.pictureBoxActivationAction.Click += new System.EventHandler(this.pictureBoxClick);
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
            this.pictureBoxDeactivationAction.Click += new System.EventHandler(this.pictureBoxClick);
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
            this.pictureBoxEventAction.Click += new System.EventHandler(this.pictureBoxClick);
            // 
            // groupBoxAction
            // 
            this.groupBoxAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAction.Controls.Add(this.comboBoxTypes);
            this.groupBoxAction.Controls.Add(this.radioButtonConditionalAction);
            this.groupBoxAction.Controls.Add(this.radioButtonSimpleAction);
            this.groupBoxAction.Controls.Add(this.pictureBoxConditionalAction);
            this.groupBoxAction.Controls.Add(this.pictureBoxSimpleAction);
            this.groupBoxAction.Location = new System.Drawing.Point(6, 19);
            this.groupBoxAction.Name = "groupBoxAction";
            this.groupBoxAction.Size = new System.Drawing.Size(313, 107);
            this.groupBoxAction.TabIndex = 0;
            this.groupBoxAction.TabStop = false;
            this.groupBoxAction.Text = "~Allocation";
            // 
            // comboBoxTypes
            // 
            this.comboBoxTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTypes.FormattingEnabled = true;
            this.comboBoxTypes.ItemHeight = 32;
            this.comboBoxTypes.Location = new System.Drawing.Point(2, 2);
            this.comboBoxTypes.Name = "comboBoxTypes";
            this.comboBoxTypes.Size = new System.Drawing.Size(98, 38);
            this.comboBoxTypes.TabIndex = 12;
            this.comboBoxTypes.Visible = false;
            this.comboBoxTypes.SelectedIndexChanged += new System.EventHandler(this.comboSelectClick);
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
            this.pictureBoxConditionalAction.Click += new System.EventHandler(this.pictureBoxClick);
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
            this.pictureBoxSimpleAction.Click += new System.EventHandler(this.pictureBoxClick);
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
            this.pictureBoxForcedControlOrder.Click += new System.EventHandler(this.pictureBoxClick);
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
            // groupBoxActionGrafcet
            // 
            this.groupBoxActionGrafcet.Controls.Add(this.groupBoxGrafcetMovement);
            this.groupBoxActionGrafcet.Controls.Add(this.groupBoxActionDescription);
            this.groupBoxActionGrafcet.Controls.Add(this.groupBoxActionAssignment);
            this.groupBoxActionGrafcet.Controls.Add(this.groupBoxActionVarOrOutput);
            this.groupBoxActionGrafcet.Location = new System.Drawing.Point(334, 3);
            this.groupBoxActionGrafcet.Name = "groupBoxActionGrafcet";
            this.groupBoxActionGrafcet.Size = new System.Drawing.Size(340, 246);
            this.groupBoxActionGrafcet.TabIndex = 0;
            this.groupBoxActionGrafcet.TabStop = false;
            this.groupBoxActionGrafcet.Text = "~Action";
            // 
            // groupBoxGrafcetMovement
            // 
            this.groupBoxGrafcetMovement.Controls.Add(this.textBoxSteps);
            this.groupBoxGrafcetMovement.Controls.Add(this.labelSpaceOpenR);
            this.groupBoxGrafcetMovement.Controls.Add(this.labelSpaceCloseR);
            this.groupBoxGrafcetMovement.Controls.Add(this.labelOpenCurly);
            this.groupBoxGrafcetMovement.Controls.Add(this.comboBoxGrafcet);
            this.groupBoxGrafcetMovement.Controls.Add(this.buttonBrowseSteps);
            this.groupBoxGrafcetMovement.Controls.Add(this.buttonInit);
            this.groupBoxGrafcetMovement.Controls.Add(this.buttonStar);
            this.groupBoxGrafcetMovement.Location = new System.Drawing.Point(6, 19);
            this.groupBoxGrafcetMovement.Name = "groupBoxGrafcetMovement";
            this.groupBoxGrafcetMovement.Size = new System.Drawing.Size(325, 88);
            this.groupBoxGrafcetMovement.TabIndex = 11;
            this.groupBoxGrafcetMovement.TabStop = false;
            this.groupBoxGrafcetMovement.Text = "~Order";
            // 
            // textBoxSteps
            // 
            this.textBoxSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSteps.Location = new System.Drawing.Point(171, 54);
            this.textBoxSteps.Name = "textBoxSteps";
            this.textBoxSteps.Size = new System.Drawing.Size(127, 20);
            this.textBoxSteps.TabIndex = 8;
            this.textBoxSteps.TextChanged += new System.EventHandler(this.EditBoxTextChanged);
            // 
            // labelSpaceOpenR
            // 
            this.labelSpaceOpenR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSpaceOpenR.AutoSize = true;
            this.labelSpaceOpenR.Location = new System.Drawing.Point(304, 57);
            this.labelSpaceOpenR.Name = "labelSpaceOpenR";
            this.labelSpaceOpenR.Size = new System.Drawing.Size(11, 13);
            this.labelSpaceOpenR.TabIndex = 7;
            this.labelSpaceOpenR.Text = "}";
            // 
            // labelSpaceCloseR
            // 
            this.labelSpaceCloseR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSpaceCloseR.AutoSize = true;
            this.labelSpaceCloseR.Location = new System.Drawing.Point(154, 57);
            this.labelSpaceCloseR.Name = "labelSpaceCloseR";
            this.labelSpaceCloseR.Size = new System.Drawing.Size(11, 13);
            this.labelSpaceCloseR.TabIndex = 6;
            this.labelSpaceCloseR.Text = "{";
            // 
            // labelOpenCurly
            // 
            this.labelOpenCurly.AutoSize = true;
            this.labelOpenCurly.Location = new System.Drawing.Point(6, 57);
            this.labelOpenCurly.Name = "labelOpenCurly";
            this.labelOpenCurly.Size = new System.Drawing.Size(15, 13);
            this.labelOpenCurly.TabIndex = 5;
            this.labelOpenCurly.Text = "G";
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
            this.comboBoxGrafcet.DropDown += new System.EventHandler(this.comboBox_DropDown);
            this.comboBoxGrafcet.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBoxsuppress_TranslateString);
            this.comboBoxGrafcet.TextChanged += new System.EventHandler(this.EditBoxTextChanged);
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
            this.buttonBrowseSteps.Click += new System.EventHandler(this.buttonBrowse_Click);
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
            this.buttonInit.Click += new System.EventHandler(this.buttonInitClick);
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
            this.buttonStar.Click += new System.EventHandler(this.buttonStarClick);
            // 
            // groupBoxActionDescription
            // 
            this.groupBoxActionDescription.Controls.Add(this.checkBoxActionShowDescription);
            this.groupBoxActionDescription.Controls.Add(this.textBoxActionDescription);
            this.groupBoxActionDescription.Location = new System.Drawing.Point(6, 163);
            this.groupBoxActionDescription.Name = "groupBoxActionDescription";
            this.groupBoxActionDescription.Size = new System.Drawing.Size(325, 73);
            this.groupBoxActionDescription.TabIndex = 0;
            this.groupBoxActionDescription.TabStop = false;
            this.groupBoxActionDescription.Text = "~Description";
            // 
            // checkBoxActionShowDescription
            // 
            this.checkBoxActionShowDescription.AutoSize = true;
            this.checkBoxActionShowDescription.Location = new System.Drawing.Point(13, 45);
            this.checkBoxActionShowDescription.Name = "checkBoxActionShowDescription";
            this.checkBoxActionShowDescription.Size = new System.Drawing.Size(113, 17);
            this.checkBoxActionShowDescription.TabIndex = 1;
            this.checkBoxActionShowDescription.Text = "~ShowDescription";
            this.checkBoxActionShowDescription.UseVisualStyleBackColor = true;
            this.checkBoxActionShowDescription.CheckedChanged += new System.EventHandler(this.controlShowDescriptionCheckChanged);
            // 
            // textBoxActionDescription
            // 
            this.textBoxActionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxActionDescription.Location = new System.Drawing.Point(13, 19);
            this.textBoxActionDescription.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.textBoxActionDescription.Name = "textBoxActionDescription";
            this.textBoxActionDescription.Size = new System.Drawing.Size(299, 20);
            this.textBoxActionDescription.TabIndex = 0;
            this.textBoxActionDescription.TextChanged += new System.EventHandler(this.EditBoxTextChanged);
            // 
            // groupBoxActionAssignment
            // 
            this.groupBoxActionAssignment.Controls.Add(this.formulaControlAction);
            this.groupBoxActionAssignment.Location = new System.Drawing.Point(6, 73);
            this.groupBoxActionAssignment.Name = "groupBoxActionAssignment";
            this.groupBoxActionAssignment.Size = new System.Drawing.Size(325, 84);
            this.groupBoxActionAssignment.TabIndex = 10;
            this.groupBoxActionAssignment.TabStop = false;
            this.groupBoxActionAssignment.Text = "~Allocation";
            // 
            // formulaControlAction
            // 
            this.formulaControlAction.Formula = "";
            this.formulaControlAction.Location = new System.Drawing.Point(5, 19);
            this.formulaControlAction.Margin = new System.Windows.Forms.Padding(4);
            this.formulaControlAction.Name = "formulaControlAction";
            this.formulaControlAction.ShowBrowseSteps = false;
            this.formulaControlAction.Size = new System.Drawing.Size(310, 59);
            this.formulaControlAction.TabIndex = 1;
            this.formulaControlAction.PreviewUpdateRequired += new System.EventHandler(this.controlEditorChanged);
            // 
            // groupBoxActionVarOrOutput
            // 
            this.groupBoxActionVarOrOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxActionVarOrOutput.Controls.Add(this.comboBoxVarOrOutput);
            this.groupBoxActionVarOrOutput.Location = new System.Drawing.Point(6, 19);
            this.groupBoxActionVarOrOutput.Name = "groupBoxActionVarOrOutput";
            this.groupBoxActionVarOrOutput.Size = new System.Drawing.Size(306, 48);
            this.groupBoxActionVarOrOutput.TabIndex = 0;
            this.groupBoxActionVarOrOutput.TabStop = false;
            this.groupBoxActionVarOrOutput.Text = "~VariableOrOutput";
            // 
            // comboBoxVarOrOutput
            // 
            this.comboBoxVarOrOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxVarOrOutput.FormattingEnabled = true;
            this.comboBoxVarOrOutput.Location = new System.Drawing.Point(13, 17);
            this.comboBoxVarOrOutput.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.comboBoxVarOrOutput.Name = "comboBoxVarOrOutput";
            this.comboBoxVarOrOutput.Size = new System.Drawing.Size(287, 21);
            this.comboBoxVarOrOutput.TabIndex = 0;
            this.comboBoxVarOrOutput.DropDown += new System.EventHandler(this.comboBoxVariables_DropDown);
            this.comboBoxVarOrOutput.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBoxsuppress_TranslateString);
            this.comboBoxVarOrOutput.TextChanged += new System.EventHandler(this.EditBoxTextChanged);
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
            // groupBoxCondition
            // 
            this.groupBoxCondition.Controls.Add(this.checkBoxConditionShowDescription);
            this.groupBoxCondition.Controls.Add(this.textBoxConditionDescription);
            this.groupBoxCondition.Location = new System.Drawing.Point(12, 74);
            this.groupBoxCondition.Name = "groupBoxCondition";
            this.groupBoxCondition.Size = new System.Drawing.Size(307, 71);
            this.groupBoxCondition.TabIndex = 9;
            this.groupBoxCondition.TabStop = false;
            this.groupBoxCondition.Text = "~Description";
            // 
            // checkBoxConditionShowDescription
            // 
            this.checkBoxConditionShowDescription.AutoSize = true;
            this.checkBoxConditionShowDescription.Location = new System.Drawing.Point(13, 45);
            this.checkBoxConditionShowDescription.Name = "checkBoxConditionShowDescription";
            this.checkBoxConditionShowDescription.Size = new System.Drawing.Size(113, 17);
            this.checkBoxConditionShowDescription.TabIndex = 1;
            this.checkBoxConditionShowDescription.Text = "~ShowDescription";
            this.checkBoxConditionShowDescription.UseVisualStyleBackColor = true;
            this.checkBoxConditionShowDescription.CheckedChanged += new System.EventHandler(this.controlShowDescriptionCheckChanged);
            // 
            // textBoxConditionDescription
            // 
            this.textBoxConditionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxConditionDescription.Location = new System.Drawing.Point(13, 19);
            this.textBoxConditionDescription.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.textBoxConditionDescription.Name = "textBoxConditionDescription";
            this.textBoxConditionDescription.Size = new System.Drawing.Size(281, 20);
            this.textBoxConditionDescription.TabIndex = 0;
            this.textBoxConditionDescription.TextChanged += new System.EventHandler(this.EditBoxTextChanged);
            // 
            // groupBoxCondOrEvent
            // 
            this.groupBoxCondOrEvent.Controls.Add(this.groupBoxCondition);
            this.groupBoxCondOrEvent.Controls.Add(this.formulaControlCondition);
            this.groupBoxCondOrEvent.Location = new System.Drawing.Point(3, 341);
            this.groupBoxCondOrEvent.Name = "groupBoxCondOrEvent";
            this.groupBoxCondOrEvent.Size = new System.Drawing.Size(325, 151);
            this.groupBoxCondOrEvent.TabIndex = 2;
            this.groupBoxCondOrEvent.TabStop = false;
            this.groupBoxCondOrEvent.Text = "~ConditionOrEvent";
            // 
            // formulaControlCondition
            // 
            this.formulaControlCondition.Formula = "";
            this.formulaControlCondition.Location = new System.Drawing.Point(6, 20);
            this.formulaControlCondition.Margin = new System.Windows.Forms.Padding(2);
            this.formulaControlCondition.Name = "formulaControlCondition";
            this.formulaControlCondition.ShowBrowseSteps = true;
            this.formulaControlCondition.Size = new System.Drawing.Size(313, 58);
            this.formulaControlCondition.TabIndex = 10;
            this.formulaControlCondition.PreviewUpdateRequired += new System.EventHandler(this.controlEditorChanged);
            // 
            // GrafcetDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBoxCondOrEvent);
            this.Controls.Add(this.groupBoxPreview);
            this.Controls.Add(this.groupBoxActionGrafcet);
            this.Controls.Add(this.groupBoxType);
            this.Name = "GrafcetDialog";
            this.Size = new System.Drawing.Size(677, 495);
            this.Load += new System.EventHandler(this.GrafcetDialog_Load);
            this.Resize += new System.EventHandler(this.GrafcetDialog_Resize);
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAtClearing)).EndInit();
            this.groupBoxEvent.ResumeLayout(false);
            this.groupBoxEvent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActivationAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDeactivationAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEventAction)).EndInit();
            this.groupBoxAction.ResumeLayout(false);
            this.groupBoxAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConditionalAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSimpleAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxForcedControlOrder)).EndInit();
            this.groupBoxActionGrafcet.ResumeLayout(false);
            this.groupBoxGrafcetMovement.ResumeLayout(false);
            this.groupBoxGrafcetMovement.PerformLayout();
            this.groupBoxActionDescription.ResumeLayout(false);
            this.groupBoxActionDescription.PerformLayout();
            this.groupBoxActionAssignment.ResumeLayout(false);
            this.groupBoxActionVarOrOutput.ResumeLayout(false);
            this.groupBoxPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.groupBoxCondition.ResumeLayout(false);
            this.groupBoxCondition.PerformLayout();
            this.groupBoxCondOrEvent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxType;
        private System.Windows.Forms.GroupBox groupBoxActionGrafcet;
        private System.Windows.Forms.GroupBox groupBoxEvent;
        private System.Windows.Forms.PictureBox pictureBoxForcedControlOrder;
        private System.Windows.Forms.RadioButton radioButtonForcedControlOrder;
        private System.Windows.Forms.PictureBox pictureBoxActivationAction;
        private System.Windows.Forms.RadioButton radioButtonActivationAction;
        private System.Windows.Forms.PictureBox pictureBoxDeactivationAction;
        private System.Windows.Forms.RadioButton radioButtonDeactivationAction;
        private System.Windows.Forms.PictureBox pictureBoxEventAction;
        private System.Windows.Forms.RadioButton radioButtonEventAction;
        private System.Windows.Forms.RadioButton radioButtonConditionalAction;
        private System.Windows.Forms.RadioButton radioButtonSimpleAction;
        private System.Windows.Forms.PictureBox pictureBoxConditionalAction;
        private System.Windows.Forms.PictureBox pictureBoxSimpleAction;
        private System.Windows.Forms.GroupBox groupBoxAction;
        private System.Windows.Forms.GroupBox groupBoxGrafcetMovement;
        private System.Windows.Forms.ComboBox comboBoxGrafcet;
        private System.Windows.Forms.GroupBox groupBoxPreview;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.GroupBox groupBoxActionDescription;
        private System.Windows.Forms.CheckBox checkBoxActionShowDescription;
        private System.Windows.Forms.TextBox textBoxActionDescription;
        private System.Windows.Forms.GroupBox groupBoxCondition;
        private System.Windows.Forms.CheckBox checkBoxConditionShowDescription;
        private System.Windows.Forms.TextBox textBoxConditionDescription;
        private FormulaControl formulaControlCondition;
        private System.Windows.Forms.GroupBox groupBoxActionAssignment;
        private FormulaControl formulaControlAction;
        private System.Windows.Forms.GroupBox groupBoxActionVarOrOutput;
        private System.Windows.Forms.ComboBox comboBoxVarOrOutput;
        private System.Windows.Forms.TextBox textBoxSteps;
        private System.Windows.Forms.Label labelSpaceOpenR;
        private System.Windows.Forms.Label labelSpaceCloseR;
        private System.Windows.Forms.Label labelOpenCurly;
        private System.Windows.Forms.Button buttonBrowseSteps;
        private OwnerDrawButton buttonInit;
        private OwnerDrawButton buttonStar;
        private System.Windows.Forms.GroupBox groupBoxCondOrEvent;
        private GrafcetImageComboBox comboBoxTypes;
        private System.Windows.Forms.RadioButton radioButtonActivationAtClearing;
        private System.Windows.Forms.PictureBox pictureBoxActivationAtClearing;
    }
}
