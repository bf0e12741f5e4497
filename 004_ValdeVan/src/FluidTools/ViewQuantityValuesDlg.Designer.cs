namespace FluidTools
{
    partial class ViewQuantityValuesDlg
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
            this.groupBoxCylinder = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxAccelerationDisplay = new System.Windows.Forms.ComboBox();
            this.comboBoxAccelerationUnit = new System.Windows.Forms.ComboBox();
            this.labelA = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxForceDisplay = new System.Windows.Forms.ComboBox();
            this.comboBoxForceUnit = new System.Windows.Forms.ComboBox();
            this.labelF = new System.Windows.Forms.Label();
            this.labelForceKey = new System.Windows.Forms.Label();
            this.comboBoxVelocityDisplay = new System.Windows.Forms.ComboBox();
            this.comboBoxVelocityUnit = new System.Windows.Forms.ComboBox();
            this.labelV = new System.Windows.Forms.Label();
            this.groupBoxThrottleValve = new System.Windows.Forms.GroupBox();
            this.labelOpeningLevelUnit = new System.Windows.Forms.Label();
            this.labelOpeningLevelKey = new System.Windows.Forms.Label();
            this.comboBoxOpeningLevelDisplay = new System.Windows.Forms.ComboBox();
            this.labelO = new System.Windows.Forms.Label();
            this.groupBoxFluidicConnector = new System.Windows.Forms.GroupBox();
            this.comboBoxHydraulicFlowRateUnit = new System.Windows.Forms.ComboBox();
            this.labelHydraulicFlowRate = new System.Windows.Forms.Label();
            this.labelFlowRateKey = new System.Windows.Forms.Label();
            this.comboBoxFlowRateDisplay = new System.Windows.Forms.ComboBox();
            this.comboBoxPneumaticFlowRateUnit = new System.Windows.Forms.ComboBox();
            this.labelPneumaticFlowRate = new System.Windows.Forms.Label();
            this.labelPressureKey = new System.Windows.Forms.Label();
            this.comboBoxPressureDisplay = new System.Windows.Forms.ComboBox();
            this.comboBoxPressureUnit = new System.Windows.Forms.ComboBox();
            this.labelP = new System.Windows.Forms.Label();
            this.groupBoxElectricalConnector = new System.Windows.Forms.GroupBox();
            this.comboBoxCurrentUnit = new System.Windows.Forms.ComboBox();
            this.comboBoxVoltageUnit = new System.Windows.Forms.ComboBox();
            this.labelCurrentKey = new System.Windows.Forms.Label();
            this.comboBoxCurrentDisplay = new System.Windows.Forms.ComboBox();
            this.labelI = new System.Windows.Forms.Label();
            this.labelVoltageKey = new System.Windows.Forms.Label();
            this.comboBoxVoltageDisplay = new System.Windows.Forms.ComboBox();
            this.labelU = new System.Windows.Forms.Label();
            this.groupBoxDigitalConnector = new System.Windows.Forms.GroupBox();
            this.labelDigitalStateUnit = new System.Windows.Forms.Label();
            this.labelDigitalStateKey = new System.Windows.Forms.Label();
            this.comboBoxDigitalStateDisplay = new System.Windows.Forms.ComboBox();
            this.labelD = new System.Windows.Forms.Label();
            this.checkBoxDisplayUnits = new System.Windows.Forms.CheckBox();
            this.labelDisplayUnitsKey = new System.Windows.Forms.Label();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.labelQuantityValue = new System.Windows.Forms.Label();
            this.labelUnit = new System.Windows.Forms.Label();
            this.labelDoDisplay = new System.Windows.Forms.Label();
            this.labelShortcutKey = new System.Windows.Forms.Label();
            this.numericUpDownDecimals = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxCylinder.SuspendLayout();
            this.groupBoxThrottleValve.SuspendLayout();
            this.groupBoxFluidicConnector.SuspendLayout();
            this.groupBoxElectricalConnector.SuspendLayout();
            this.groupBoxDigitalConnector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxCylinder
            // 
            this.groupBoxCylinder.Controls.Add(this.label1);
            this.groupBoxCylinder.Controls.Add(this.comboBoxAccelerationDisplay);
            this.groupBoxCylinder.Controls.Add(this.comboBoxAccelerationUnit);
            this.groupBoxCylinder.Controls.Add(this.labelA);
            this.groupBoxCylinder.Controls.Add(this.label3);
            this.groupBoxCylinder.Controls.Add(this.comboBoxForceDisplay);
            this.groupBoxCylinder.Controls.Add(this.comboBoxForceUnit);
            this.groupBoxCylinder.Controls.Add(this.labelF);
            this.groupBoxCylinder.Controls.Add(this.labelForceKey);
            this.groupBoxCylinder.Controls.Add(this.comboBoxVelocityDisplay);
            this.groupBoxCylinder.Controls.Add(this.comboBoxVelocityUnit);
            this.groupBoxCylinder.Controls.Add(this.labelV);
            this.groupBoxCylinder.Location = new System.Drawing.Point(12, 32);
            this.groupBoxCylinder.Name = "groupBoxCylinder";
            this.groupBoxCylinder.Size = new System.Drawing.Size(534, 100);
            this.groupBoxCylinder.TabIndex = 7;
            this.groupBoxCylinder.TabStop = false;
            this.groupBoxCylinder.Text = "~TitleCylinder";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(485, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "A";
            // 
            // comboBoxAccelerationDisplay
            // 
            this.comboBoxAccelerationDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAccelerationDisplay.FormattingEnabled = true;
            this.comboBoxAccelerationDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxAccelerationDisplay.Location = new System.Drawing.Point(309, 73);
            this.comboBoxAccelerationDisplay.Name = "comboBoxAccelerationDisplay";
            this.comboBoxAccelerationDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxAccelerationDisplay.TabIndex = 10;
            // 
            // comboBoxAccelerationUnit
            // 
            this.comboBoxAccelerationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAccelerationUnit.FormattingEnabled = true;
            this.comboBoxAccelerationUnit.Location = new System.Drawing.Point(208, 73);
            this.comboBoxAccelerationUnit.Name = "comboBoxAccelerationUnit";
            this.comboBoxAccelerationUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxAccelerationUnit.TabIndex = 9;
            // 
            // labelA
            // 
            this.labelA.AutoSize = true;
            this.labelA.Location = new System.Drawing.Point(6, 76);
            this.labelA.Name = "labelA";
            this.labelA.Size = new System.Drawing.Size(112, 13);
            this.labelA.TabIndex = 8;
            this.labelA.Text = "~PhysicalAcceleration";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(485, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "V";
            // 
            // comboBoxForceDisplay
            // 
            this.comboBoxForceDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxForceDisplay.FormattingEnabled = true;
            this.comboBoxForceDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxForceDisplay.Location = new System.Drawing.Point(309, 19);
            this.comboBoxForceDisplay.Name = "comboBoxForceDisplay";
            this.comboBoxForceDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxForceDisplay.TabIndex = 2;
            // 
            // comboBoxForceUnit
            // 
            this.comboBoxForceUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxForceUnit.FormattingEnabled = true;
            this.comboBoxForceUnit.Location = new System.Drawing.Point(208, 19);
            this.comboBoxForceUnit.Name = "comboBoxForceUnit";
            this.comboBoxForceUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxForceUnit.TabIndex = 1;
            // 
            // labelF
            // 
            this.labelF.AutoSize = true;
            this.labelF.Location = new System.Drawing.Point(6, 22);
            this.labelF.Name = "labelF";
            this.labelF.Size = new System.Drawing.Size(80, 13);
            this.labelF.TabIndex = 0;
            this.labelF.Text = "~PhysicalForce";
            // 
            // labelForceKey
            // 
            this.labelForceKey.AutoSize = true;
            this.labelForceKey.Location = new System.Drawing.Point(486, 22);
            this.labelForceKey.Name = "labelForceKey";
            this.labelForceKey.Size = new System.Drawing.Size(13, 13);
            this.labelForceKey.TabIndex = 3;
            this.labelForceKey.Text = "F";
            // 
            // comboBoxVelocityDisplay
            // 
            this.comboBoxVelocityDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVelocityDisplay.FormattingEnabled = true;
            this.comboBoxVelocityDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxVelocityDisplay.Location = new System.Drawing.Point(309, 46);
            this.comboBoxVelocityDisplay.Name = "comboBoxVelocityDisplay";
            this.comboBoxVelocityDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxVelocityDisplay.TabIndex = 6;
            // 
            // comboBoxVelocityUnit
            // 
            this.comboBoxVelocityUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVelocityUnit.FormattingEnabled = true;
            this.comboBoxVelocityUnit.Location = new System.Drawing.Point(208, 46);
            this.comboBoxVelocityUnit.Name = "comboBoxVelocityUnit";
            this.comboBoxVelocityUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxVelocityUnit.TabIndex = 5;
            // 
            // labelV
            // 
            this.labelV.AutoSize = true;
            this.labelV.Location = new System.Drawing.Point(6, 49);
            this.labelV.Name = "labelV";
            this.labelV.Size = new System.Drawing.Size(90, 13);
            this.labelV.TabIndex = 4;
            this.labelV.Text = "~PhysicalVelocity";
            // 
            // groupBoxThrottleValve
            // 
            this.groupBoxThrottleValve.Controls.Add(this.labelOpeningLevelUnit);
            this.groupBoxThrottleValve.Controls.Add(this.labelOpeningLevelKey);
            this.groupBoxThrottleValve.Controls.Add(this.comboBoxOpeningLevelDisplay);
            this.groupBoxThrottleValve.Controls.Add(this.labelO);
            this.groupBoxThrottleValve.Location = new System.Drawing.Point(12, 138);
            this.groupBoxThrottleValve.Name = "groupBoxThrottleValve";
            this.groupBoxThrottleValve.Size = new System.Drawing.Size(534, 46);
            this.groupBoxThrottleValve.TabIndex = 8;
            this.groupBoxThrottleValve.TabStop = false;
            this.groupBoxThrottleValve.Text = "~TitleThrottleValve";
            // 
            // labelOpeningLevelUnit
            // 
            this.labelOpeningLevelUnit.AutoSize = true;
            this.labelOpeningLevelUnit.Location = new System.Drawing.Point(208, 22);
            this.labelOpeningLevelUnit.Name = "labelOpeningLevelUnit";
            this.labelOpeningLevelUnit.Size = new System.Drawing.Size(21, 13);
            this.labelOpeningLevelUnit.TabIndex = 1;
            this.labelOpeningLevelUnit.Text = "[%]";
            // 
            // labelOpeningLevelKey
            // 
            this.labelOpeningLevelKey.AutoSize = true;
            this.labelOpeningLevelKey.Location = new System.Drawing.Point(485, 22);
            this.labelOpeningLevelKey.Name = "labelOpeningLevelKey";
            this.labelOpeningLevelKey.Size = new System.Drawing.Size(15, 13);
            this.labelOpeningLevelKey.TabIndex = 3;
            this.labelOpeningLevelKey.Text = "O";
            // 
            // comboBoxOpeningLevelDisplay
            // 
            this.comboBoxOpeningLevelDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOpeningLevelDisplay.FormattingEnabled = true;
            this.comboBoxOpeningLevelDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxOpeningLevelDisplay.Location = new System.Drawing.Point(309, 19);
            this.comboBoxOpeningLevelDisplay.Name = "comboBoxOpeningLevelDisplay";
            this.comboBoxOpeningLevelDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxOpeningLevelDisplay.TabIndex = 2;
            // 
            // labelO
            // 
            this.labelO.AutoSize = true;
            this.labelO.Location = new System.Drawing.Point(6, 22);
            this.labelO.Name = "labelO";
            this.labelO.Size = new System.Drawing.Size(119, 13);
            this.labelO.TabIndex = 0;
            this.labelO.Text = "~PhysicalOpeningLevel";
            // 
            // groupBoxFluidicConnector
            // 
            this.groupBoxFluidicConnector.Controls.Add(this.comboBoxHydraulicFlowRateUnit);
            this.groupBoxFluidicConnector.Controls.Add(this.labelHydraulicFlowRate);
            this.groupBoxFluidicConnector.Controls.Add(this.labelFlowRateKey);
            this.groupBoxFluidicConnector.Controls.Add(this.comboBoxFlowRateDisplay);
            this.groupBoxFluidicConnector.Controls.Add(this.comboBoxPneumaticFlowRateUnit);
            this.groupBoxFluidicConnector.Controls.Add(this.labelPneumaticFlowRate);
            this.groupBoxFluidicConnector.Controls.Add(this.labelPressureKey);
            this.groupBoxFluidicConnector.Controls.Add(this.comboBoxPressureDisplay);
            this.groupBoxFluidicConnector.Controls.Add(this.comboBoxPressureUnit);
            this.groupBoxFluidicConnector.Controls.Add(this.labelP);
            this.groupBoxFluidicConnector.Location = new System.Drawing.Point(12, 190);
            this.groupBoxFluidicConnector.Name = "groupBoxFluidicConnector";
            this.groupBoxFluidicConnector.Size = new System.Drawing.Size(534, 100);
            this.groupBoxFluidicConnector.TabIndex = 9;
            this.groupBoxFluidicConnector.TabStop = false;
            this.groupBoxFluidicConnector.Text = "~TitleFluidicConnector";
            // 
            // comboBoxHydraulicFlowRateUnit
            // 
            this.comboBoxHydraulicFlowRateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHydraulicFlowRateUnit.FormattingEnabled = true;
            this.comboBoxHydraulicFlowRateUnit.Location = new System.Drawing.Point(208, 73);
            this.comboBoxHydraulicFlowRateUnit.Name = "comboBoxHydraulicFlowRateUnit";
            this.comboBoxHydraulicFlowRateUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxHydraulicFlowRateUnit.TabIndex = 9;
            // 
            // labelHydraulicFlowRate
            // 
            this.labelHydraulicFlowRate.AutoSize = true;
            this.labelHydraulicFlowRate.Location = new System.Drawing.Point(6, 76);
            this.labelHydraulicFlowRate.Name = "labelHydraulicFlowRate";
            this.labelHydraulicFlowRate.Size = new System.Drawing.Size(103, 13);
            this.labelHydraulicFlowRate.TabIndex = 8;
            this.labelHydraulicFlowRate.Text = "~HydraulicFlowRate";
            // 
            // labelFlowRateKey
            // 
            this.labelFlowRateKey.AutoSize = true;
            this.labelFlowRateKey.Location = new System.Drawing.Point(485, 62);
            this.labelFlowRateKey.Name = "labelFlowRateKey";
            this.labelFlowRateKey.Size = new System.Drawing.Size(15, 13);
            this.labelFlowRateKey.TabIndex = 7;
            this.labelFlowRateKey.Text = "Q";
            // 
            // comboBoxFlowRateDisplay
            // 
            this.comboBoxFlowRateDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFlowRateDisplay.FormattingEnabled = true;
            this.comboBoxFlowRateDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxFlowRateDisplay.Location = new System.Drawing.Point(309, 59);
            this.comboBoxFlowRateDisplay.Name = "comboBoxFlowRateDisplay";
            this.comboBoxFlowRateDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxFlowRateDisplay.TabIndex = 6;
            // 
            // comboBoxPneumaticFlowRateUnit
            // 
            this.comboBoxPneumaticFlowRateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPneumaticFlowRateUnit.FormattingEnabled = true;
            this.comboBoxPneumaticFlowRateUnit.Location = new System.Drawing.Point(208, 46);
            this.comboBoxPneumaticFlowRateUnit.Name = "comboBoxPneumaticFlowRateUnit";
            this.comboBoxPneumaticFlowRateUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxPneumaticFlowRateUnit.TabIndex = 5;
            // 
            // labelPneumaticFlowRate
            // 
            this.labelPneumaticFlowRate.AutoSize = true;
            this.labelPneumaticFlowRate.Location = new System.Drawing.Point(6, 49);
            this.labelPneumaticFlowRate.Name = "labelPneumaticFlowRate";
            this.labelPneumaticFlowRate.Size = new System.Drawing.Size(109, 13);
            this.labelPneumaticFlowRate.TabIndex = 4;
            this.labelPneumaticFlowRate.Text = "~PneumaticFlowRate";
            // 
            // labelPressureKey
            // 
            this.labelPressureKey.AutoSize = true;
            this.labelPressureKey.Location = new System.Drawing.Point(485, 22);
            this.labelPressureKey.Name = "labelPressureKey";
            this.labelPressureKey.Size = new System.Drawing.Size(14, 13);
            this.labelPressureKey.TabIndex = 3;
            this.labelPressureKey.Text = "P";
            // 
            // comboBoxPressureDisplay
            // 
            this.comboBoxPressureDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPressureDisplay.FormattingEnabled = true;
            this.comboBoxPressureDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxPressureDisplay.Location = new System.Drawing.Point(309, 19);
            this.comboBoxPressureDisplay.Name = "comboBoxPressureDisplay";
            this.comboBoxPressureDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxPressureDisplay.TabIndex = 2;
            // 
            // comboBoxPressureUnit
            // 
            this.comboBoxPressureUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPressureUnit.FormattingEnabled = true;
            this.comboBoxPressureUnit.Location = new System.Drawing.Point(208, 19);
            this.comboBoxPressureUnit.Name = "comboBoxPressureUnit";
            this.comboBoxPressureUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxPressureUnit.TabIndex = 1;
            // 
            // labelP
            // 
            this.labelP.AutoSize = true;
            this.labelP.Location = new System.Drawing.Point(6, 22);
            this.labelP.Name = "labelP";
            this.labelP.Size = new System.Drawing.Size(94, 13);
            this.labelP.TabIndex = 0;
            this.labelP.Text = "~PhysicalPressure";
            // 
            // groupBoxElectricalConnector
            // 
            this.groupBoxElectricalConnector.Controls.Add(this.comboBoxCurrentUnit);
            this.groupBoxElectricalConnector.Controls.Add(this.comboBoxVoltageUnit);
            this.groupBoxElectricalConnector.Controls.Add(this.labelCurrentKey);
            this.groupBoxElectricalConnector.Controls.Add(this.comboBoxCurrentDisplay);
            this.groupBoxElectricalConnector.Controls.Add(this.labelI);
            this.groupBoxElectricalConnector.Controls.Add(this.labelVoltageKey);
            this.groupBoxElectricalConnector.Controls.Add(this.comboBoxVoltageDisplay);
            this.groupBoxElectricalConnector.Controls.Add(this.labelU);
            this.groupBoxElectricalConnector.Location = new System.Drawing.Point(12, 296);
            this.groupBoxElectricalConnector.Name = "groupBoxElectricalConnector";
            this.groupBoxElectricalConnector.Size = new System.Drawing.Size(534, 73);
            this.groupBoxElectricalConnector.TabIndex = 10;
            this.groupBoxElectricalConnector.TabStop = false;
            this.groupBoxElectricalConnector.Text = "~TitleElectricalConnector";
            this.groupBoxElectricalConnector.Enter += new System.EventHandler(this.groupBoxElectricalConnector_Enter);
            // 
            // comboBoxCurrentUnit
            // 
            this.comboBoxCurrentUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrentUnit.FormattingEnabled = true;
            this.comboBoxCurrentUnit.Location = new System.Drawing.Point(208, 46);
            this.comboBoxCurrentUnit.Name = "comboBoxCurrentUnit";
            this.comboBoxCurrentUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxCurrentUnit.TabIndex = 5;
            // 
            // comboBoxVoltageUnit
            // 
            this.comboBoxVoltageUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVoltageUnit.FormattingEnabled = true;
            this.comboBoxVoltageUnit.Location = new System.Drawing.Point(208, 19);
            this.comboBoxVoltageUnit.Name = "comboBoxVoltageUnit";
            this.comboBoxVoltageUnit.Size = new System.Drawing.Size(95, 21);
            this.comboBoxVoltageUnit.TabIndex = 1;
            // 
            // labelCurrentKey
            // 
            this.labelCurrentKey.AutoSize = true;
            this.labelCurrentKey.Location = new System.Drawing.Point(487, 49);
            this.labelCurrentKey.Name = "labelCurrentKey";
            this.labelCurrentKey.Size = new System.Drawing.Size(10, 13);
            this.labelCurrentKey.TabIndex = 7;
            this.labelCurrentKey.Text = "I";
            // 
            // comboBoxCurrentDisplay
            // 
            this.comboBoxCurrentDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrentDisplay.FormattingEnabled = true;
            this.comboBoxCurrentDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxCurrentDisplay.Location = new System.Drawing.Point(309, 46);
            this.comboBoxCurrentDisplay.Name = "comboBoxCurrentDisplay";
            this.comboBoxCurrentDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxCurrentDisplay.TabIndex = 6;
            // 
            // labelI
            // 
            this.labelI.AutoSize = true;
            this.labelI.Location = new System.Drawing.Point(6, 49);
            this.labelI.Name = "labelI";
            this.labelI.Size = new System.Drawing.Size(83, 13);
            this.labelI.TabIndex = 4;
            this.labelI.Text = "~ElectricCurrent";
            // 
            // labelVoltageKey
            // 
            this.labelVoltageKey.AutoSize = true;
            this.labelVoltageKey.Location = new System.Drawing.Point(485, 22);
            this.labelVoltageKey.Name = "labelVoltageKey";
            this.labelVoltageKey.Size = new System.Drawing.Size(15, 13);
            this.labelVoltageKey.TabIndex = 3;
            this.labelVoltageKey.Text = "U";
            // 
            // comboBoxVoltageDisplay
            // 
            this.comboBoxVoltageDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVoltageDisplay.FormattingEnabled = true;
            this.comboBoxVoltageDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxVoltageDisplay.Location = new System.Drawing.Point(309, 19);
            this.comboBoxVoltageDisplay.Name = "comboBoxVoltageDisplay";
            this.comboBoxVoltageDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxVoltageDisplay.TabIndex = 2;
            // 
            // labelU
            // 
            this.labelU.AutoSize = true;
            this.labelU.Location = new System.Drawing.Point(6, 22);
            this.labelU.Name = "labelU";
            this.labelU.Size = new System.Drawing.Size(85, 13);
            this.labelU.TabIndex = 0;
            this.labelU.Text = "~ElectricVoltage";
            // 
            // groupBoxDigitalConnector
            // 
            this.groupBoxDigitalConnector.Controls.Add(this.labelDigitalStateUnit);
            this.groupBoxDigitalConnector.Controls.Add(this.labelDigitalStateKey);
            this.groupBoxDigitalConnector.Controls.Add(this.comboBoxDigitalStateDisplay);
            this.groupBoxDigitalConnector.Controls.Add(this.labelD);
            this.groupBoxDigitalConnector.Location = new System.Drawing.Point(12, 375);
            this.groupBoxDigitalConnector.Name = "groupBoxDigitalConnector";
            this.groupBoxDigitalConnector.Size = new System.Drawing.Size(534, 46);
            this.groupBoxDigitalConnector.TabIndex = 11;
            this.groupBoxDigitalConnector.TabStop = false;
            this.groupBoxDigitalConnector.Text = "~TitleDigitalConnector";
            // 
            // labelDigitalStateUnit
            // 
            this.labelDigitalStateUnit.AutoSize = true;
            this.labelDigitalStateUnit.Location = new System.Drawing.Point(208, 22);
            this.labelDigitalStateUnit.Name = "labelDigitalStateUnit";
            this.labelDigitalStateUnit.Size = new System.Drawing.Size(40, 13);
            this.labelDigitalStateUnit.TabIndex = 1;
            this.labelDigitalStateUnit.Text = "[Lo/Hi]";
            // 
            // labelDigitalStateKey
            // 
            this.labelDigitalStateKey.AutoSize = true;
            this.labelDigitalStateKey.Location = new System.Drawing.Point(485, 22);
            this.labelDigitalStateKey.Name = "labelDigitalStateKey";
            this.labelDigitalStateKey.Size = new System.Drawing.Size(15, 13);
            this.labelDigitalStateKey.TabIndex = 3;
            this.labelDigitalStateKey.Text = "D";
            // 
            // comboBoxDigitalStateDisplay
            // 
            this.comboBoxDigitalStateDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDigitalStateDisplay.FormattingEnabled = true;
            this.comboBoxDigitalStateDisplay.Items.AddRange(new object[] {
            "~MenuItemDisplayConnectorDescriptionsNone",
            "~MenuItemDisplayConnectorDescriptionsIndividual",
            "~MenuItemDisplayConnectorDescriptionsAll"});
            this.comboBoxDigitalStateDisplay.Location = new System.Drawing.Point(309, 19);
            this.comboBoxDigitalStateDisplay.Name = "comboBoxDigitalStateDisplay";
            this.comboBoxDigitalStateDisplay.Size = new System.Drawing.Size(149, 21);
            this.comboBoxDigitalStateDisplay.TabIndex = 2;
            // 
            // labelD
            // 
            this.labelD.AutoSize = true;
            this.labelD.Location = new System.Drawing.Point(6, 22);
            this.labelD.Name = "labelD";
            this.labelD.Size = new System.Drawing.Size(68, 13);
            this.labelD.TabIndex = 0;
            this.labelD.Text = "~DigitalState";
            // 
            // checkBoxDisplayUnits
            // 
            this.checkBoxDisplayUnits.AutoSize = true;
            this.checkBoxDisplayUnits.Location = new System.Drawing.Point(220, 437);
            this.checkBoxDisplayUnits.Name = "checkBoxDisplayUnits";
            this.checkBoxDisplayUnits.Size = new System.Drawing.Size(186, 17);
            this.checkBoxDisplayUnits.TabIndex = 12;
            this.checkBoxDisplayUnits.Text = "~OptionDisplayMeasurementUnits";
            this.checkBoxDisplayUnits.UseVisualStyleBackColor = true;
            // 
            // labelDisplayUnitsKey
            // 
            this.labelDisplayUnitsKey.AutoSize = true;
            this.labelDisplayUnitsKey.Location = new System.Drawing.Point(497, 438);
            this.labelDisplayUnitsKey.Name = "labelDisplayUnitsKey";
            this.labelDisplayUnitsKey.Size = new System.Drawing.Size(14, 13);
            this.labelDisplayUnitsKey.TabIndex = 13;
            this.labelDisplayUnitsKey.Text = "E";
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonHelp.Location = new System.Drawing.Point(471, 480);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.ButtonHelp.TabIndex = 2;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(390, 480);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(309, 480);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelQuantityValue
            // 
            this.labelQuantityValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelQuantityValue.Location = new System.Drawing.Point(15, 13);
            this.labelQuantityValue.Name = "labelQuantityValue";
            this.labelQuantityValue.Size = new System.Drawing.Size(131, 13);
            this.labelQuantityValue.TabIndex = 3;
            this.labelQuantityValue.Text = "~LabelQuantityValue";
            // 
            // labelUnit
            // 
            this.labelUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnit.Location = new System.Drawing.Point(211, 13);
            this.labelUnit.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(106, 13);
            this.labelUnit.TabIndex = 4;
            this.labelUnit.Text = "~LabelPhysicalUnit";
            this.labelUnit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelDoDisplay
            // 
            this.labelDoDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDoDisplay.Location = new System.Drawing.Point(323, 13);
            this.labelDoDisplay.Name = "labelDoDisplay";
            this.labelDoDisplay.Size = new System.Drawing.Size(141, 13);
            this.labelDoDisplay.TabIndex = 5;
            this.labelDoDisplay.Text = "~DoDisplay";
            this.labelDoDisplay.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelShortcutKey
            // 
            this.labelShortcutKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelShortcutKey.Location = new System.Drawing.Point(469, 13);
            this.labelShortcutKey.Name = "labelShortcutKey";
            this.labelShortcutKey.Size = new System.Drawing.Size(75, 13);
            this.labelShortcutKey.TabIndex = 6;
            this.labelShortcutKey.Text = "~LabelShortcutKey";
            this.labelShortcutKey.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // numericUpDownDecimals
            // 
            this.numericUpDownDecimals.Location = new System.Drawing.Point(126, 436);
            this.numericUpDownDecimals.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownDecimals.Name = "numericUpDownDecimals";
            this.numericUpDownDecimals.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownDecimals.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 438);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "~LabelNumberOfDecimals";
            // 
            // ViewQuantityValuesDlg
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(558, 515);
            this.Controls.Add(this.numericUpDownDecimals);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelShortcutKey);
            this.Controls.Add(this.labelDoDisplay);
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.labelQuantityValue);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.labelDisplayUnitsKey);
            this.Controls.Add(this.checkBoxDisplayUnits);
            this.Controls.Add(this.groupBoxDigitalConnector);
            this.Controls.Add(this.groupBoxElectricalConnector);
            this.Controls.Add(this.groupBoxFluidicConnector);
            this.Controls.Add(this.groupBoxThrottleValve);
            this.Controls.Add(this.groupBoxCylinder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewQuantityValuesDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ViewQuantityValuesDlg";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ViewQuantityValuesDlg_HelpButtonClicked);
            this.Load += new System.EventHandler(this.ViewQuantityValuesDlg_Load);
            this.groupBoxCylinder.ResumeLayout(false);
            this.groupBoxCylinder.PerformLayout();
            this.groupBoxThrottleValve.ResumeLayout(false);
            this.groupBoxThrottleValve.PerformLayout();
            this.groupBoxFluidicConnector.ResumeLayout(false);
            this.groupBoxFluidicConnector.PerformLayout();
            this.groupBoxElectricalConnector.ResumeLayout(false);
            this.groupBoxElectricalConnector.PerformLayout();
            this.groupBoxDigitalConnector.ResumeLayout(false);
            this.groupBoxDigitalConnector.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxCylinder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxForceDisplay;
        private System.Windows.Forms.ComboBox comboBoxForceUnit;
        private System.Windows.Forms.Label labelF;
        private System.Windows.Forms.Label labelForceKey;
        private System.Windows.Forms.ComboBox comboBoxVelocityDisplay;
        private System.Windows.Forms.ComboBox comboBoxVelocityUnit;
        private System.Windows.Forms.Label labelV;
        private System.Windows.Forms.GroupBox groupBoxThrottleValve;
        private System.Windows.Forms.Label labelOpeningLevelKey;
        private System.Windows.Forms.ComboBox comboBoxOpeningLevelDisplay;
        private System.Windows.Forms.Label labelO;
        private System.Windows.Forms.GroupBox groupBoxFluidicConnector;
        private System.Windows.Forms.Label labelFlowRateKey;
        private System.Windows.Forms.ComboBox comboBoxFlowRateDisplay;
        private System.Windows.Forms.ComboBox comboBoxPneumaticFlowRateUnit;
        private System.Windows.Forms.Label labelPneumaticFlowRate;
        private System.Windows.Forms.Label labelPressureKey;
        private System.Windows.Forms.ComboBox comboBoxPressureDisplay;
        private System.Windows.Forms.ComboBox comboBoxPressureUnit;
        private System.Windows.Forms.Label labelP;
        private System.Windows.Forms.GroupBox groupBoxElectricalConnector;
        private System.Windows.Forms.Label labelCurrentKey;
        private System.Windows.Forms.ComboBox comboBoxCurrentDisplay;
        private System.Windows.Forms.Label labelI;
        private System.Windows.Forms.Label labelVoltageKey;
        private System.Windows.Forms.ComboBox comboBoxVoltageDisplay;
        private System.Windows.Forms.Label labelU;
        private System.Windows.Forms.GroupBox groupBoxDigitalConnector;
        private System.Windows.Forms.Label labelDigitalStateKey;
        private System.Windows.Forms.ComboBox comboBoxDigitalStateDisplay;
        private System.Windows.Forms.Label labelD;
        private System.Windows.Forms.CheckBox checkBoxDisplayUnits;
        private System.Windows.Forms.Label labelDisplayUnitsKey;
        public System.Windows.Forms.Button ButtonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Label labelOpeningLevelUnit;
        private System.Windows.Forms.Label labelDigitalStateUnit;
        private System.Windows.Forms.Label labelQuantityValue;
        private System.Windows.Forms.Label labelUnit;
        private System.Windows.Forms.Label labelDoDisplay;
        private System.Windows.Forms.Label labelShortcutKey;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxAccelerationDisplay;
        private System.Windows.Forms.ComboBox comboBoxAccelerationUnit;
        private System.Windows.Forms.Label labelA;
        private System.Windows.Forms.ComboBox comboBoxVoltageUnit;
        private System.Windows.Forms.ComboBox comboBoxCurrentUnit;
        private System.Windows.Forms.ComboBox comboBoxHydraulicFlowRateUnit;
        private System.Windows.Forms.Label labelHydraulicFlowRate;
        private System.Windows.Forms.NumericUpDown numericUpDownDecimals;
        private System.Windows.Forms.Label label2;
    }
}
