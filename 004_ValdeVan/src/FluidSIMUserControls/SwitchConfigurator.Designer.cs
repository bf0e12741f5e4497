namespace FluidSIMUserControls
{
    partial class SwitchConfigurator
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
            this.lblInitialSwitchPos = new System.Windows.Forms.Label();
            this.comboBoxInitialSwitchPos = new System.Windows.Forms.ComboBox();
            this.lblSwitchPosCount = new System.Windows.Forms.Label();
            this.panelOut1 = new System.Windows.Forms.Panel();
            this.panelOut2 = new System.Windows.Forms.Panel();
            this.panelOut3 = new System.Windows.Forms.Panel();
            this.flowPanelOut1 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkPF1_0 = new System.Windows.Forms.CheckBox();
            this.checkPF1_1 = new System.Windows.Forms.CheckBox();
            this.checkPF1_2 = new System.Windows.Forms.CheckBox();
            this.checkPF1_3 = new System.Windows.Forms.CheckBox();
            this.checkPF1_4 = new System.Windows.Forms.CheckBox();
            this.checkPF1_5 = new System.Windows.Forms.CheckBox();
            this.flowPanelOut2 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkPF2_0 = new System.Windows.Forms.CheckBox();
            this.checkPF2_1 = new System.Windows.Forms.CheckBox();
            this.checkPF2_2 = new System.Windows.Forms.CheckBox();
            this.checkPF2_3 = new System.Windows.Forms.CheckBox();
            this.checkPF2_4 = new System.Windows.Forms.CheckBox();
            this.checkPF2_5 = new System.Windows.Forms.CheckBox();
            this.flowPanelOut3 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkPF3_0 = new System.Windows.Forms.CheckBox();
            this.checkPF3_1 = new System.Windows.Forms.CheckBox();
            this.checkPF3_2 = new System.Windows.Forms.CheckBox();
            this.checkPF3_3 = new System.Windows.Forms.CheckBox();
            this.checkPF3_4 = new System.Windows.Forms.CheckBox();
            this.checkPF3_5 = new System.Windows.Forms.CheckBox();
            this.checkSecondInput = new System.Windows.Forms.CheckBox();
            this.checkThirdInput = new System.Windows.Forms.CheckBox();
            this.panelWithLever = new System.Windows.Forms.Panel();
            this.panelLevelPos = new System.Windows.Forms.Panel();
            this.labelActuation = new System.Windows.Forms.Label();
            this.lblShowSwitchPos = new System.Windows.Forms.Label();
            this.labelShowDetent = new System.Windows.Forms.Label();
            this.checkShowDetent = new System.Windows.Forms.CheckBox();
            this.checkShowSwitchPos = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblInput2 = new System.Windows.Forms.Label();
            this.lblInput3 = new System.Windows.Forms.Label();
            this.comboBoxActuation = new SwitchActionComboBox();
            this.checkPositionStartsWith0 = new System.Windows.Forms.CheckBox();
            this.lblSwitchPositionNumberingStartWithZero = new System.Windows.Forms.Label();
            this.comboBoxSwitchPosCount = new System.Windows.Forms.ComboBox();
            this.flowPanelOut1.SuspendLayout();
            this.flowPanelOut2.SuspendLayout();
            this.flowPanelOut3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInitialSwitchPos
            // 
            this.lblInitialSwitchPos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblInitialSwitchPos.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblInitialSwitchPos, 2);
            this.lblInitialSwitchPos.Location = new System.Drawing.Point(3, 27);
            this.lblInitialSwitchPos.MaximumSize = new System.Drawing.Size(140, 0);
            this.lblInitialSwitchPos.Name = "lblInitialSwitchPos";
            this.lblInitialSwitchPos.Size = new System.Drawing.Size(140, 26);
            this.lblInitialSwitchPos.TabIndex = 9;
            this.lblInitialSwitchPos.Text = "~SwitchConfiguratorInitialPos";
            // 
            // comboBoxInitialSwitchPos
            // 
            this.comboBoxInitialSwitchPos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.comboBoxInitialSwitchPos, 2);
            this.comboBoxInitialSwitchPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInitialSwitchPos.FormattingEnabled = true;
            this.comboBoxInitialSwitchPos.Location = new System.Drawing.Point(189, 30);
            this.comboBoxInitialSwitchPos.Name = "comboBoxInitialSwitchPos";
            this.comboBoxInitialSwitchPos.Size = new System.Drawing.Size(160, 21);
            this.comboBoxInitialSwitchPos.TabIndex = 11;
            this.comboBoxInitialSwitchPos.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSwitchPos_SelectedItemChanged);
            // 
            // lblSwitchPosCount
            // 
            this.lblSwitchPosCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSwitchPosCount.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblSwitchPosCount, 2);
            this.lblSwitchPosCount.Location = new System.Drawing.Point(3, 0);
            this.lblSwitchPosCount.MaximumSize = new System.Drawing.Size(140, 0);
            this.lblSwitchPosCount.Name = "lblSwitchPosCount";
            this.lblSwitchPosCount.Size = new System.Drawing.Size(135, 26);
            this.lblSwitchPosCount.TabIndex = 10;
            this.lblSwitchPosCount.Text = "~SwitchConfiguratorSwitchPosCount";
            // 
            // panelOut1
            // 
            this.panelOut1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelOut1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOut1.Location = new System.Drawing.Point(3, 254);
            this.panelOut1.Name = "panelOut1";
            this.panelOut1.Size = new System.Drawing.Size(160, 60);
            this.panelOut1.TabIndex = 13;
            this.panelOut1.Tag = "0";
            this.panelOut1.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelOut_Paint);
            // 
            // panelOut2
            // 
            this.panelOut2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelOut2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.panelOut2, 2);
            this.panelOut2.Enabled = false;
            this.panelOut2.Location = new System.Drawing.Point(189, 254);
            this.panelOut2.Name = "panelOut2";
            this.panelOut2.Size = new System.Drawing.Size(160, 60);
            this.panelOut2.TabIndex = 14;
            this.panelOut2.Tag = "1";
            this.panelOut2.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelOut_Paint);
            // 
            // panelOut3
            // 
            this.panelOut3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelOut3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.panelOut3, 2);
            this.panelOut3.Enabled = false;
            this.panelOut3.Location = new System.Drawing.Point(375, 254);
            this.panelOut3.Name = "panelOut3";
            this.panelOut3.Size = new System.Drawing.Size(160, 60);
            this.panelOut3.TabIndex = 14;
            this.panelOut3.Tag = "2";
            this.panelOut3.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelOut_Paint);
            // 
            // flowPanelOut1
            // 
            this.flowPanelOut1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.flowPanelOut1.Controls.Add(this.checkPF1_0);
            this.flowPanelOut1.Controls.Add(this.checkPF1_1);
            this.flowPanelOut1.Controls.Add(this.checkPF1_2);
            this.flowPanelOut1.Controls.Add(this.checkPF1_3);
            this.flowPanelOut1.Controls.Add(this.checkPF1_4);
            this.flowPanelOut1.Controls.Add(this.checkPF1_5);
            this.flowPanelOut1.Location = new System.Drawing.Point(18, 320);
            this.flowPanelOut1.Name = "flowPanelOut1";
            this.flowPanelOut1.Size = new System.Drawing.Size(129, 23);
            this.flowPanelOut1.TabIndex = 17;
            this.flowPanelOut1.Tag = "0";
            // 
            // checkPF1_0
            // 
            this.checkPF1_0.AutoSize = true;
            this.checkPF1_0.Location = new System.Drawing.Point(3, 3);
            this.checkPF1_0.Name = "checkPF1_0";
            this.checkPF1_0.Size = new System.Drawing.Size(15, 14);
            this.checkPF1_0.TabIndex = 19;
            this.checkPF1_0.Tag = "0";
            this.checkPF1_0.UseVisualStyleBackColor = true;
            this.checkPF1_0.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF1_1
            // 
            this.checkPF1_1.AutoSize = true;
            this.checkPF1_1.Location = new System.Drawing.Point(24, 3);
            this.checkPF1_1.Name = "checkPF1_1";
            this.checkPF1_1.Size = new System.Drawing.Size(15, 14);
            this.checkPF1_1.TabIndex = 20;
            this.checkPF1_1.Tag = "1";
            this.checkPF1_1.UseVisualStyleBackColor = true;
            this.checkPF1_1.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF1_2
            // 
            this.checkPF1_2.AutoSize = true;
            this.checkPF1_2.Location = new System.Drawing.Point(45, 3);
            this.checkPF1_2.Name = "checkPF1_2";
            this.checkPF1_2.Size = new System.Drawing.Size(15, 14);
            this.checkPF1_2.TabIndex = 21;
            this.checkPF1_2.Tag = "2";
            this.checkPF1_2.UseVisualStyleBackColor = true;
            this.checkPF1_2.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF1_3
            // 
            this.checkPF1_3.AutoSize = true;
            this.checkPF1_3.Location = new System.Drawing.Point(66, 3);
            this.checkPF1_3.Name = "checkPF1_3";
            this.checkPF1_3.Size = new System.Drawing.Size(15, 14);
            this.checkPF1_3.TabIndex = 22;
            this.checkPF1_3.Tag = "3";
            this.checkPF1_3.UseVisualStyleBackColor = true;
            this.checkPF1_3.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF1_4
            // 
            this.checkPF1_4.AutoSize = true;
            this.checkPF1_4.Location = new System.Drawing.Point(87, 3);
            this.checkPF1_4.Name = "checkPF1_4";
            this.checkPF1_4.Size = new System.Drawing.Size(15, 14);
            this.checkPF1_4.TabIndex = 23;
            this.checkPF1_4.Tag = "4";
            this.checkPF1_4.UseVisualStyleBackColor = true;
            this.checkPF1_4.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF1_5
            // 
            this.checkPF1_5.AutoSize = true;
            this.checkPF1_5.Location = new System.Drawing.Point(108, 3);
            this.checkPF1_5.Name = "checkPF1_5";
            this.checkPF1_5.Size = new System.Drawing.Size(15, 14);
            this.checkPF1_5.TabIndex = 24;
            this.checkPF1_5.Tag = "5";
            this.checkPF1_5.UseVisualStyleBackColor = true;
            this.checkPF1_5.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // flowPanelOut2
            // 
            this.flowPanelOut2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tableLayoutPanel1.SetColumnSpan(this.flowPanelOut2, 2);
            this.flowPanelOut2.Controls.Add(this.checkPF2_0);
            this.flowPanelOut2.Controls.Add(this.checkPF2_1);
            this.flowPanelOut2.Controls.Add(this.checkPF2_2);
            this.flowPanelOut2.Controls.Add(this.checkPF2_3);
            this.flowPanelOut2.Controls.Add(this.checkPF2_4);
            this.flowPanelOut2.Controls.Add(this.checkPF2_5);
            this.flowPanelOut2.Location = new System.Drawing.Point(204, 320);
            this.flowPanelOut2.Name = "flowPanelOut2";
            this.flowPanelOut2.Size = new System.Drawing.Size(129, 23);
            this.flowPanelOut2.TabIndex = 18;
            this.flowPanelOut2.Tag = "1";
            // 
            // checkPF2_0
            // 
            this.checkPF2_0.AutoSize = true;
            this.checkPF2_0.Location = new System.Drawing.Point(3, 3);
            this.checkPF2_0.Name = "checkPF2_0";
            this.checkPF2_0.Size = new System.Drawing.Size(15, 14);
            this.checkPF2_0.TabIndex = 25;
            this.checkPF2_0.Tag = "0";
            this.checkPF2_0.UseVisualStyleBackColor = true;
            this.checkPF2_0.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF2_1
            // 
            this.checkPF2_1.AutoSize = true;
            this.checkPF2_1.Location = new System.Drawing.Point(24, 3);
            this.checkPF2_1.Name = "checkPF2_1";
            this.checkPF2_1.Size = new System.Drawing.Size(15, 14);
            this.checkPF2_1.TabIndex = 26;
            this.checkPF2_1.Tag = "1";
            this.checkPF2_1.UseVisualStyleBackColor = true;
            this.checkPF2_1.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF2_2
            // 
            this.checkPF2_2.AutoSize = true;
            this.checkPF2_2.Location = new System.Drawing.Point(45, 3);
            this.checkPF2_2.Name = "checkPF2_2";
            this.checkPF2_2.Size = new System.Drawing.Size(15, 14);
            this.checkPF2_2.TabIndex = 27;
            this.checkPF2_2.Tag = "2";
            this.checkPF2_2.UseVisualStyleBackColor = true;
            this.checkPF2_2.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF2_3
            // 
            this.checkPF2_3.AutoSize = true;
            this.checkPF2_3.Location = new System.Drawing.Point(66, 3);
            this.checkPF2_3.Name = "checkPF2_3";
            this.checkPF2_3.Size = new System.Drawing.Size(15, 14);
            this.checkPF2_3.TabIndex = 28;
            this.checkPF2_3.Tag = "3";
            this.checkPF2_3.UseVisualStyleBackColor = true;
            this.checkPF2_3.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF2_4
            // 
            this.checkPF2_4.AutoSize = true;
            this.checkPF2_4.Location = new System.Drawing.Point(87, 3);
            this.checkPF2_4.Name = "checkPF2_4";
            this.checkPF2_4.Size = new System.Drawing.Size(15, 14);
            this.checkPF2_4.TabIndex = 29;
            this.checkPF2_4.Tag = "4";
            this.checkPF2_4.UseVisualStyleBackColor = true;
            this.checkPF2_4.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF2_5
            // 
            this.checkPF2_5.AutoSize = true;
            this.checkPF2_5.Location = new System.Drawing.Point(108, 3);
            this.checkPF2_5.Name = "checkPF2_5";
            this.checkPF2_5.Size = new System.Drawing.Size(15, 14);
            this.checkPF2_5.TabIndex = 30;
            this.checkPF2_5.Tag = "5";
            this.checkPF2_5.UseVisualStyleBackColor = true;
            this.checkPF2_5.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // flowPanelOut3
            // 
            this.flowPanelOut3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tableLayoutPanel1.SetColumnSpan(this.flowPanelOut3, 2);
            this.flowPanelOut3.Controls.Add(this.checkPF3_0);
            this.flowPanelOut3.Controls.Add(this.checkPF3_1);
            this.flowPanelOut3.Controls.Add(this.checkPF3_2);
            this.flowPanelOut3.Controls.Add(this.checkPF3_3);
            this.flowPanelOut3.Controls.Add(this.checkPF3_4);
            this.flowPanelOut3.Controls.Add(this.checkPF3_5);
            this.flowPanelOut3.Location = new System.Drawing.Point(390, 320);
            this.flowPanelOut3.Name = "flowPanelOut3";
            this.flowPanelOut3.Size = new System.Drawing.Size(129, 23);
            this.flowPanelOut3.TabIndex = 18;
            this.flowPanelOut3.Tag = "2";
            // 
            // checkPF3_0
            // 
            this.checkPF3_0.AutoSize = true;
            this.checkPF3_0.Location = new System.Drawing.Point(3, 3);
            this.checkPF3_0.Name = "checkPF3_0";
            this.checkPF3_0.Size = new System.Drawing.Size(15, 14);
            this.checkPF3_0.TabIndex = 31;
            this.checkPF3_0.Tag = "0";
            this.checkPF3_0.UseVisualStyleBackColor = true;
            this.checkPF3_0.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF3_1
            // 
            this.checkPF3_1.AutoSize = true;
            this.checkPF3_1.Location = new System.Drawing.Point(24, 3);
            this.checkPF3_1.Name = "checkPF3_1";
            this.checkPF3_1.Size = new System.Drawing.Size(15, 14);
            this.checkPF3_1.TabIndex = 32;
            this.checkPF3_1.Tag = "1";
            this.checkPF3_1.UseVisualStyleBackColor = true;
            this.checkPF3_1.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF3_2
            // 
            this.checkPF3_2.AutoSize = true;
            this.checkPF3_2.Location = new System.Drawing.Point(45, 3);
            this.checkPF3_2.Name = "checkPF3_2";
            this.checkPF3_2.Size = new System.Drawing.Size(15, 14);
            this.checkPF3_2.TabIndex = 33;
            this.checkPF3_2.Tag = "2";
            this.checkPF3_2.UseVisualStyleBackColor = true;
            this.checkPF3_2.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF3_3
            // 
            this.checkPF3_3.AutoSize = true;
            this.checkPF3_3.Location = new System.Drawing.Point(66, 3);
            this.checkPF3_3.Name = "checkPF3_3";
            this.checkPF3_3.Size = new System.Drawing.Size(15, 14);
            this.checkPF3_3.TabIndex = 34;
            this.checkPF3_3.Tag = "3";
            this.checkPF3_3.UseVisualStyleBackColor = true;
            this.checkPF3_3.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF3_4
            // 
            this.checkPF3_4.AutoSize = true;
            this.checkPF3_4.Location = new System.Drawing.Point(87, 3);
            this.checkPF3_4.Name = "checkPF3_4";
            this.checkPF3_4.Size = new System.Drawing.Size(15, 14);
            this.checkPF3_4.TabIndex = 35;
            this.checkPF3_4.Tag = "4";
            this.checkPF3_4.UseVisualStyleBackColor = true;
            this.checkPF3_4.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkPF3_5
            // 
            this.checkPF3_5.AutoSize = true;
            this.checkPF3_5.Location = new System.Drawing.Point(108, 3);
            this.checkPF3_5.Name = "checkPF3_5";
            this.checkPF3_5.Size = new System.Drawing.Size(15, 14);
            this.checkPF3_5.TabIndex = 36;
            this.checkPF3_5.Tag = "5";
            this.checkPF3_5.UseVisualStyleBackColor = true;
            this.checkPF3_5.CheckedChanged += new System.EventHandler(this.VirtualPFCheckChanged);
            // 
            // checkSecondInput
            // 
            this.checkSecondInput.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkSecondInput.AutoSize = true;
            this.checkSecondInput.Location = new System.Drawing.Point(189, 231);
            this.checkSecondInput.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.checkSecondInput.Name = "checkSecondInput";
            this.checkSecondInput.Size = new System.Drawing.Size(15, 14);
            this.checkSecondInput.TabIndex = 19;
            this.checkSecondInput.UseVisualStyleBackColor = true;
            this.checkSecondInput.CheckedChanged += new System.EventHandler(this.InputStateCheckChanged);
            // 
            // checkThirdInput
            // 
            this.checkThirdInput.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkThirdInput.AutoSize = true;
            this.checkThirdInput.Location = new System.Drawing.Point(375, 231);
            this.checkThirdInput.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.checkThirdInput.Name = "checkThirdInput";
            this.checkThirdInput.Size = new System.Drawing.Size(15, 14);
            this.checkThirdInput.TabIndex = 20;
            this.checkThirdInput.UseVisualStyleBackColor = true;
            this.checkThirdInput.CheckedChanged += new System.EventHandler(this.CheckThirdInput_CheckChanged);
            // 
            // panelWithLever
            // 
            this.panelWithLever.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelWithLever.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.panelWithLever, 2);
            this.panelWithLever.Location = new System.Drawing.Point(375, 103);
            this.panelWithLever.Name = "panelWithLever";
            this.panelWithLever.Size = new System.Drawing.Size(160, 60);
            this.panelWithLever.TabIndex = 16;
            this.panelWithLever.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelWithNotches_Paint);
            // 
            // panelLevelPos
            // 
            this.panelLevelPos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLevelPos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.panelLevelPos, 2);
            this.panelLevelPos.Location = new System.Drawing.Point(189, 103);
            this.panelLevelPos.Name = "panelLevelPos";
            this.panelLevelPos.Size = new System.Drawing.Size(160, 60);
            this.panelLevelPos.TabIndex = 15;
            this.panelLevelPos.Paint += new System.Windows.Forms.PaintEventHandler(this.panelLevelPos_Paint);
            // 
            // labelActuation
            // 
            this.labelActuation.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelActuation.AutoSize = true;
            this.labelActuation.Location = new System.Drawing.Point(3, 74);
            this.labelActuation.MaximumSize = new System.Drawing.Size(140, 0);
            this.labelActuation.Name = "labelActuation";
            this.labelActuation.Size = new System.Drawing.Size(135, 26);
            this.labelActuation.TabIndex = 22;
            this.labelActuation.Text = "~SwitchConfiguratorSwitchActuation";
            // 
            // lblShowSwitchPos
            // 
            this.lblShowSwitchPos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblShowSwitchPos.AutoSize = true;
            this.lblShowSwitchPos.Location = new System.Drawing.Point(204, 74);
            this.lblShowSwitchPos.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblShowSwitchPos.MaximumSize = new System.Drawing.Size(114, 0);
            this.lblShowSwitchPos.Name = "lblShowSwitchPos";
            this.lblShowSwitchPos.Size = new System.Drawing.Size(110, 26);
            this.lblShowSwitchPos.TabIndex = 23;
            this.lblShowSwitchPos.Text = "~SwitchConfiguratorShowSwitchPos";
            this.lblShowSwitchPos.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StartPosLabel_MouseUp);
            this.lblShowSwitchPos.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.StartPosLabel_DoubleClick);
            // 
            // labelShowDetent
            // 
            this.labelShowDetent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelShowDetent.AutoSize = true;
            this.labelShowDetent.Enabled = false;
            this.labelShowDetent.Location = new System.Drawing.Point(393, 74);
            this.labelShowDetent.MaximumSize = new System.Drawing.Size(140, 0);
            this.labelShowDetent.Name = "labelShowDetent";
            this.labelShowDetent.Size = new System.Drawing.Size(138, 26);
            this.labelShowDetent.TabIndex = 24;
            this.labelShowDetent.Text = "~SwitchConfiguratorShowDetent";
            this.labelShowDetent.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StartAdvanceLabel_MouseUp);
            this.labelShowDetent.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.StartNotchLabel_DoubleClick);
            // 
            // checkShowDetent
            // 
            this.checkShowDetent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkShowDetent.AutoSize = true;
            this.checkShowDetent.Location = new System.Drawing.Point(375, 80);
            this.checkShowDetent.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.checkShowDetent.Name = "checkShowDetent";
            this.checkShowDetent.Size = new System.Drawing.Size(15, 14);
            this.checkShowDetent.TabIndex = 26;
            this.checkShowDetent.UseVisualStyleBackColor = true;
            this.checkShowDetent.CheckedChanged += new System.EventHandler(this.AdvanceCheckChanged);
            // 
            // checkShowSwitchPos
            // 
            this.checkShowSwitchPos.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkShowSwitchPos.AutoSize = true;
            this.checkShowSwitchPos.Location = new System.Drawing.Point(189, 80);
            this.checkShowSwitchPos.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.checkShowSwitchPos.Name = "checkShowSwitchPos";
            this.checkShowSwitchPos.Size = new System.Drawing.Size(15, 14);
            this.checkShowSwitchPos.TabIndex = 25;
            this.checkShowSwitchPos.UseVisualStyleBackColor = true;
            this.checkShowSwitchPos.CheckedChanged += new System.EventHandler(this.CheckShowSwitchPos_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblInitialSwitchPos, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSwitchPosCount, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelShowDetent, 6, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkShowDetent, 5, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkShowSwitchPos, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblShowSwitchPos, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelActuation, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panelLevelPos, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.panelWithLever, 5, 4);
            this.tableLayoutPanel1.Controls.Add(this.panelOut1, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.panelOut2, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.panelOut3, 5, 8);
            this.tableLayoutPanel1.Controls.Add(this.checkSecondInput, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblInput2, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.checkThirdInput, 5, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblInput3, 6, 7);
            this.tableLayoutPanel1.Controls.Add(this.flowPanelOut1, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.flowPanelOut2, 2, 9);
            this.tableLayoutPanel1.Controls.Add(this.flowPanelOut3, 5, 9);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxActuation, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.checkPositionStartsWith0, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblSwitchPositionNumberingStartWithZero, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxSwitchPosCount, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxInitialSwitchPos, 2, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(538, 346);
            this.tableLayoutPanel1.TabIndex = 27;
            // 
            // lblInput2
            // 
            this.lblInput2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblInput2.AutoSize = true;
            this.lblInput2.Location = new System.Drawing.Point(204, 225);
            this.lblInput2.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblInput2.MaximumSize = new System.Drawing.Size(140, 0);
            this.lblInput2.Name = "lblInput2";
            this.lblInput2.Size = new System.Drawing.Size(135, 26);
            this.lblInput2.TabIndex = 28;
            this.lblInput2.Text = "~SwitchConfiguratorUseSecondInput";
            this.lblInput2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StartInput2Label_MouseClick);
            this.lblInput2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.StartInput2Label_DoubleClick);
            // 
            // lblInput3
            // 
            this.lblInput3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblInput3.AutoSize = true;
            this.lblInput3.Enabled = false;
            this.lblInput3.Location = new System.Drawing.Point(393, 225);
            this.lblInput3.MaximumSize = new System.Drawing.Size(140, 0);
            this.lblInput3.Name = "lblInput3";
            this.lblInput3.Size = new System.Drawing.Size(140, 26);
            this.lblInput3.TabIndex = 28;
            this.lblInput3.Text = "~SwitchConfiguratorUseThirdInput";
            this.lblInput3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StartInput3Label_MouseClick);
            this.lblInput3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.StartInput3Label_DoubleClick);
            // 
            // comboBoxActuation
            // 
            this.comboBoxActuation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxActuation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxActuation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxActuation.DropDownWidth = 220;
            this.comboBoxActuation.FormattingEnabled = true;
            this.comboBoxActuation.ImageScalingSize = 50D;
            this.comboBoxActuation.IgnorePPP = true;
            this.comboBoxActuation.ItemHeight = 52;
            this.comboBoxActuation.Location = new System.Drawing.Point(3, 103);
            this.comboBoxActuation.Name = "comboBoxActuation";
            this.comboBoxActuation.Size = new System.Drawing.Size(160, 58);
            this.comboBoxActuation.TabIndex = 29;
            this.comboBoxActuation.SelectedIndexChanged += new System.EventHandler(this.ComboBoxActuation_SelectedIndexChanged);
            // 
            // checkPositionStartsWith0
            // 
            this.checkPositionStartsWith0.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkPositionStartsWith0.AutoSize = true;
            this.checkPositionStartsWith0.Enabled = false;
            this.checkPositionStartsWith0.Location = new System.Drawing.Point(189, 178);
            this.checkPositionStartsWith0.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.checkPositionStartsWith0.Name = "checkPositionStartsWith0";
            this.checkPositionStartsWith0.Size = new System.Drawing.Size(15, 14);
            this.checkPositionStartsWith0.TabIndex = 30;
            this.checkPositionStartsWith0.UseVisualStyleBackColor = true;
            this.checkPositionStartsWith0.CheckedChanged += new System.EventHandler(this.CheckPositionStartsWith0_CheckedChanged);
            // 
            // lblSwitchPositionNumberingStartWithZero
            // 
            this.lblSwitchPositionNumberingStartWithZero.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSwitchPositionNumberingStartWithZero.AutoSize = true;
            this.lblSwitchPositionNumberingStartWithZero.Enabled = false;
            this.lblSwitchPositionNumberingStartWithZero.Location = new System.Drawing.Point(204, 166);
            this.lblSwitchPositionNumberingStartWithZero.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblSwitchPositionNumberingStartWithZero.MaximumSize = new System.Drawing.Size(114, 0);
            this.lblSwitchPositionNumberingStartWithZero.Name = "lblSwitchPositionNumberingStartWithZero";
            this.lblSwitchPositionNumberingStartWithZero.Size = new System.Drawing.Size(111, 39);
            this.lblSwitchPositionNumberingStartWithZero.TabIndex = 31;
            this.lblSwitchPositionNumberingStartWithZero.Text = "~SwitchConfiguratorSwitchPosNumberingStartWithZero";
            this.lblSwitchPositionNumberingStartWithZero.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblSwitchPositionNumberingStartWithZero_DoubleClick);
            this.lblSwitchPositionNumberingStartWithZero.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lblSwitchPositionNumberingStartWithZero_MouseUp);
            // 
            // comboBoxSwitchPosCount
            // 
            this.comboBoxSwitchPosCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.comboBoxSwitchPosCount, 2);
            this.comboBoxSwitchPosCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSwitchPosCount.FormattingEnabled = true;
            this.comboBoxSwitchPosCount.Location = new System.Drawing.Point(189, 3);
            this.comboBoxSwitchPosCount.Name = "comboBoxSwitchPosCount";
            this.comboBoxSwitchPosCount.Size = new System.Drawing.Size(160, 21);
            this.comboBoxSwitchPosCount.TabIndex = 12;
            this.comboBoxSwitchPosCount.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSwitchPosCount_SelectedIndexChanged);
            // 
            // SwitchConfigurator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SwitchConfigurator";
            this.Size = new System.Drawing.Size(544, 349);
            this.Load += new System.EventHandler(this.SwitchConfigurator_Load);
            this.flowPanelOut1.ResumeLayout(false);
            this.flowPanelOut1.PerformLayout();
            this.flowPanelOut2.ResumeLayout(false);
            this.flowPanelOut2.PerformLayout();
            this.flowPanelOut3.ResumeLayout(false);
            this.flowPanelOut3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInitialSwitchPos;
        private System.Windows.Forms.ComboBox comboBoxInitialSwitchPos;
        private System.Windows.Forms.Label lblSwitchPosCount;
        private System.Windows.Forms.Panel panelOut1;
        private System.Windows.Forms.Panel panelOut2;
        private System.Windows.Forms.Panel panelOut3;
        private System.Windows.Forms.FlowLayoutPanel flowPanelOut1;
        private System.Windows.Forms.CheckBox checkPF1_0;
        private System.Windows.Forms.CheckBox checkPF1_1;
        private System.Windows.Forms.CheckBox checkPF1_2;
        private System.Windows.Forms.CheckBox checkPF1_3;
        private System.Windows.Forms.CheckBox checkPF1_4;
        private System.Windows.Forms.CheckBox checkPF1_5;
        private System.Windows.Forms.FlowLayoutPanel flowPanelOut2;
        private System.Windows.Forms.CheckBox checkPF2_0;
        private System.Windows.Forms.CheckBox checkPF2_1;
        private System.Windows.Forms.CheckBox checkPF2_2;
        private System.Windows.Forms.CheckBox checkPF2_3;
        private System.Windows.Forms.CheckBox checkPF2_4;
        private System.Windows.Forms.CheckBox checkPF2_5;
        private System.Windows.Forms.FlowLayoutPanel flowPanelOut3;
        private System.Windows.Forms.CheckBox checkPF3_0;
        private System.Windows.Forms.CheckBox checkPF3_1;
        private System.Windows.Forms.CheckBox checkPF3_2;
        private System.Windows.Forms.CheckBox checkPF3_3;
        private System.Windows.Forms.CheckBox checkPF3_4;
        private System.Windows.Forms.CheckBox checkPF3_5;
        private System.Windows.Forms.CheckBox checkSecondInput;
        private System.Windows.Forms.CheckBox checkThirdInput;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblInput3;
        private System.Windows.Forms.Label lblInput2;
        private System.Windows.Forms.Label labelShowDetent;
        private System.Windows.Forms.CheckBox checkShowDetent;
        private System.Windows.Forms.CheckBox checkShowSwitchPos;
        private System.Windows.Forms.Label lblShowSwitchPos;
        private System.Windows.Forms.Label labelActuation;
        private System.Windows.Forms.Panel panelLevelPos;
        private System.Windows.Forms.Panel panelWithLever;
        private System.Windows.Forms.ComboBox comboBoxSwitchPosCount;
        private SwitchActionComboBox comboBoxActuation;
        private System.Windows.Forms.CheckBox checkPositionStartsWith0;
        private System.Windows.Forms.Label lblSwitchPositionNumberingStartWithZero;
    }
}
