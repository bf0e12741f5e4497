using System;
using System.Collections.Generic;

namespace FluidTools
{
    public partial class ObjectPropertiesDialog : System.Windows.Forms.Form
    {

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Die erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ObjectPropertiesDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            GalriVia.HatchingParameters hatchingSettings1 = new GalriVia.HatchingParameters();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.dataGridViewParameters = new System.Windows.Forms.DataGridView();
            this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Range = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Display = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnControllerLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.tabControlProperties = new System.Windows.Forms.TabControl();
            this.tabPageDesignationDetails = new System.Windows.Forms.TabPage();
            this.groupBoxParentSymbol = new System.Windows.Forms.GroupBox();
            this.buttonFindParent = new System.Windows.Forms.Button();
            this.comboBoxParentDesignation = new System.Windows.Forms.ComboBox();
            this.buttonBrowseParent = new System.Windows.Forms.Button();
            this.comboBoxSymbolType = new System.Windows.Forms.ComboBox();
            this.checkBoxTreatAsContactActuator = new System.Windows.Forms.CheckBox();
            this.checkBoxDoNotUseForLineDesignation = new System.Windows.Forms.CheckBox();
            this.buttonFindTarget = new System.Windows.Forms.Button();
            this.designationControl = new DsgnCtrl.DetailedDesignationControl();
            this.tabPageParameters = new System.Windows.Forms.TabPage();
            this.checkBoxDisplayParameterVariable = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayParameterDesignation = new System.Windows.Forms.CheckBox();
            this.tabPageConnectionLabels = new System.Windows.Forms.TabPage();
            this._f16be_ = new System.Windows.Forms.Panel();
            this._f16bc_ = new LabelCtrl._c2a6_();
            this._f16ba_ = new LabelCtrl._c2a6_();
            this._f16bd_ = new LabelCtrl._c2a6_();
            this._f16bb_ = new LabelCtrl._c2a6_();
            this._f16b8_ = new LabelCtrl._c2a6_();
            this._f16b9_ = new LabelCtrl._c2a6_();
            this.tabPageText = new System.Windows.Forms.TabPage();
            this.groupBoxCustomTranslations = new System.Windows.Forms.GroupBox();
            this.checkBoxInheritFromCircuit = new System.Windows.Forms.CheckBox();
            this.comboBoxTranslationDatabase = new System.Windows.Forms.ComboBox();
            this.ButtonShowTranslationTable = new System.Windows.Forms.Button();
            this.buttonAppendSymbol = new System.Windows.Forms.Button();
            this.buttonSourceRefComp = new System.Windows.Forms.Button();
            this.buttonInsertMultiply = new System.Windows.Forms.Button();
            this.buttonInsertBullet = new System.Windows.Forms.Button();
            this.buttonInsertThreeQuarters = new System.Windows.Forms.Button();
            this.buttonInsertHalf = new System.Windows.Forms.Button();
            this.buttonInsertQuarter = new System.Windows.Forms.Button();
            this.buttonInsertPlusMinus = new System.Windows.Forms.Button();
            this.buttonInsertDiameter = new System.Windows.Forms.Button();
            this.ButtonLaunchCharacterMap = new System.Windows.Forms.Button();
            this.checkBoxAttributeLink = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxFrameStyle = new System.Windows.Forms.ComboBox();
            this.checkBoxFixedTextWidth = new System.Windows.Forms.CheckBox();
            this.checkBoxFrameText = new System.Windows.Forms.CheckBox();
            this.buttonColor = new System.Windows.Forms.Button();
            this.buttonBackgroundColor = new System.Windows.Forms.Button();
            this.buttonFont = new System.Windows.Forms.Button();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.richTextBoxText = new System.Windows.Forms.RichTextBox();
            this._f14a6_ = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this._f264_ = new System.Windows.Forms.GroupBox();
            this._f26c_ = new System.Windows.Forms.GroupBox();
            this.radioTop = new System.Windows.Forms.RadioButton();
            this.radioBottom = new System.Windows.Forms.RadioButton();
            this.radioVerticalCenter = new System.Windows.Forms.RadioButton();
            this._f2bc_ = new System.Windows.Forms.GroupBox();
            this.radioHorizontalCenter = new System.Windows.Forms.RadioButton();
            this.radioRight = new System.Windows.Forms.RadioButton();
            this.radioLeft = new System.Windows.Forms.RadioButton();
            this.tabPageCatalogue = new System.Windows.Forms.TabPage();
            this.toolStripDKI = new DpiAwareToolStrip.DpiScaledToolStrip();
            this.toolStripButtonDKICut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDKICopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDKIPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDKIDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDKIEdit = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewCatalogue = new System.Windows.Forms.DataGridView();
            this.DKIAttribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DKIValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DKIDisplay = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabPageUserAttributes = new System.Windows.Forms.TabPage();
            this.toolStripUser = new DpiAwareToolStrip.DpiScaledToolStrip();
            this.toolStripButtonUserCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUserCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUserPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUserDelete = new System.Windows.Forms.ToolStripButton();
            this._f16d1_ = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTextBuffer = new System.Windows.Forms.ToolStripButton();
            this._f16d6_ = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowTranslationTable = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewUserAttributes = new System.Windows.Forms.DataGridView();
            this.UserAttribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayUserItem = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.UserComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageDrawing = new System.Windows.Forms.TabPage();
            this.groupBoxFillMode = new System.Windows.Forms.GroupBox();
            this.radioButtonSector = new System.Windows.Forms.RadioButton();
            this.radioButtonPie = new System.Windows.Forms.RadioButton();
            this.checkBoxHatching = new System.Windows.Forms.CheckBox();
            this.groupBoxHatching = new System.Windows.Forms.GroupBox();
            this.checkBoxScaleAndRotateHatching = new System.Windows.Forms.CheckBox();
            this.hatchingControl = new FTHatchingControl.HatchingControl();
            this.checkBoxLineColor = new System.Windows.Forms.CheckBox();
            this.labelColor = new System.Windows.Forms.Label();
            this.groupBoxRotation = new System.Windows.Forms.GroupBox();
            this.textBoxRotation = new System.Windows.Forms.TextBox();
            this.labelRotationDegrees = new System.Windows.Forms.Label();
            this.groupBoxPosition = new System.Windows.Forms.GroupBox();
            this.comboBoxTopUnit = new System.Windows.Forms.ComboBox();
            this.comboBoxLeftUnit = new System.Windows.Forms.ComboBox();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.textBoxLeft = new System.Windows.Forms.TextBox();
            this.textBoxTop = new System.Windows.Forms.TextBox();
            this.groupBoxImageLocation = new System.Windows.Forms.GroupBox();
            this.radioButtonForeground = new System.Windows.Forms.RadioButton();
            this.radioButtonBackground = new System.Windows.Forms.RadioButton();
            this.groupBoxScale = new System.Windows.Forms.GroupBox();
            this.labelScaleY = new System.Windows.Forms.Label();
            this.labelScaleX = new System.Windows.Forms.Label();
            this.textBoxScaleX = new System.Windows.Forms.TextBox();
            this.textBoxScaleY = new System.Windows.Forms.TextBox();
            this.groupBoxSize = new System.Windows.Forms.GroupBox();
            this.comboBoxHeightUnit = new System.Windows.Forms.ComboBox();
            this.comboBoxWidthUnit = new System.Windows.Forms.ComboBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.labelLineEndCap = new System.Windows.Forms.Label();
            this.labelLineStartCap = new System.Windows.Forms.Label();
            this.labelLineWidth = new System.Windows.Forms.Label();
            this.labelLineStyle = new System.Windows.Forms.Label();
            this.checkBoxFillColor = new System.Windows.Forms.CheckBox();
            this.groupBoxArc = new System.Windows.Forms.GroupBox();
            this._f89f_ = new System.Windows.Forms.Label();
            this._f277_ = new System.Windows.Forms.Label();
            this.textBoxArcEnd = new System.Windows.Forms.TextBox();
            this.textBoxArcStart = new System.Windows.Forms.TextBox();
            this.labelArcEndingAngle = new System.Windows.Forms.Label();
            this.labelArcStartingAngle = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.endCapControl = new LineCtrls._c2a7_();
            this.startCapControl = new LineCtrls._c2a7_();
            this.lineWidthControl = new LineCtrls._c2a9_();
            this.lineStyleControl = new LineCtrls.LineStyleControl();
            this.groupBoxLineColor = new System.Windows.Forms.GroupBox();
            this.colorControl = new LineCtrls.ColorControl();
            this.groupBoxFillColor = new System.Windows.Forms.GroupBox();
            this.colorControlFill = new LineCtrls.ColorControl();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.groupBoxImage = new System.Windows.Forms.GroupBox();
            this.buttonBrowseImage = new System.Windows.Forms.Button();
            this.labelFile = new System.Windows.Forms.Label();
            this.checkBoxExternalLink = new System.Windows.Forms.CheckBox();
            this.textBoxImageLink = new System.Windows.Forms.TextBox();
            this.tabPageEventHandlers = new System.Windows.Forms.TabPage();
            this.comboBoxMouseOverAction = new System.Windows.Forms.ComboBox();
            this.comboBoxRightDoubleClickAction = new System.Windows.Forms.ComboBox();
            this.comboBoxRightClickAction = new System.Windows.Forms.ComboBox();
            this.comboBoxLeftDoubleClickAction = new System.Windows.Forms.ComboBox();
            this.comboBoxLeftClickAction = new System.Windows.Forms.ComboBox();
            this._f2c5_ = new System.Windows.Forms.Label();
            this.buttonBrowseMouseOverTarget = new System.Windows.Forms.Button();
            this.textBoxMouseOverTarget = new System.Windows.Forms.TextBox();
            this.buttonBrowseRightDoubleClickTarget = new System.Windows.Forms.Button();
            this.textBoxRightDoubleClickTarget = new System.Windows.Forms.TextBox();
            this.buttonBrowseRightClickTarget = new System.Windows.Forms.Button();
            this.textBoxRightClickTarget = new System.Windows.Forms.TextBox();
            this.buttonBrowseLeftDoubleClickTarget = new System.Windows.Forms.Button();
            this.textBoxLeftDoubleClickTarget = new System.Windows.Forms.TextBox();
            this.buttonBrowseLeftClickTarget = new System.Windows.Forms.Button();
            this.textBoxLeftClickTarget = new System.Windows.Forms.TextBox();
            this.labelMouseOver = new System.Windows.Forms.Label();
            this._f2cf_ = new System.Windows.Forms.Label();
            this.labelRightMouseClick = new System.Windows.Forms.Label();
            this._f2ca_ = new System.Windows.Forms.Label();
            this._f2c8_ = new System.Windows.Forms.Label();
            this.labelProductCatalogue = new System.Windows.Forms.Label();
            this.labelCustomTranslations = new System.Windows.Forms.Label();
            this.tabPageConfigureValve = new System.Windows.Forms.TabPage();
            this.groupBoxRightActuation = new System.Windows.Forms.GroupBox();
            this.checkBoxRightPilotAirExhaust = new System.Windows.Forms.CheckBox();
            this.checkBoxRightDuctedPilotAirExhaust = new System.Windows.Forms.CheckBox();
            this.labelRightElectrically = new System.Windows.Forms.Label();
            this.checkBoxRightPneumaticSpring = new System.Windows.Forms.CheckBox();
            this.checkBoxRightExternalSupply = new System.Windows.Forms.CheckBox();
            this.comboBoxRightMechanical = new SymCtrl.SymbolComboBox();
            this.labelRightPneumatically = new System.Windows.Forms.Label();
            this.comboBoxRightPneumaticOrElectric = new SymCtrl.SymbolComboBox();
            this.labelRightMechanically = new System.Windows.Forms.Label();
            this.checkBoxRightPiloted = new System.Windows.Forms.CheckBox();
            this.comboBoxRightManual = new SymCtrl.SymbolComboBox();
            this.labelRightManually = new System.Windows.Forms.Label();
            this.checkBoxRightSpringReturned = new System.Windows.Forms.CheckBox();
            this.groupBoxLeftActuation = new System.Windows.Forms.GroupBox();
            this.checkBoxLeftPilotAirExhaust = new System.Windows.Forms.CheckBox();
            this.checkBoxLeftDuctedPilotAirExhaust = new System.Windows.Forms.CheckBox();
            this.labelLeftElectrically = new System.Windows.Forms.Label();
            this.labelLeftPneumatically = new System.Windows.Forms.Label();
            this.labelLeftMechanically = new System.Windows.Forms.Label();
            this.labelLeftManually = new System.Windows.Forms.Label();
            this.checkBoxLeftExternalSupply = new System.Windows.Forms.CheckBox();
            this.checkBoxLeftPneumaticSpring = new System.Windows.Forms.CheckBox();
            this.checkBoxLeftPiloted = new System.Windows.Forms.CheckBox();
            this.checkBoxLeftSpringReturned = new System.Windows.Forms.CheckBox();
            this.comboBoxLeftMechanical = new SymCtrl.SymbolComboBox();
            this.comboBoxLeftPneumaticOrElectric = new SymCtrl.SymbolComboBox();
            this.comboBoxLeftManual = new SymCtrl.SymbolComboBox();
            this._f26f_ = new System.Windows.Forms.GroupBox();
            this._f7e8_ = new System.Windows.Forms.GroupBox();
            this.radioButtonRight = new System.Windows.Forms.RadioButton();
            this.radioButtonLeft = new System.Windows.Forms.RadioButton();
            this.checkBoxDominantSignal = new System.Windows.Forms.CheckBox();
            this.comboBoxBody4 = new SymCtrl.SymbolComboBox();
            this.comboBoxBody3 = new SymCtrl.SymbolComboBox();
            this.comboBoxBody2 = new SymCtrl.SymbolComboBox();
            this.comboBoxBody1 = new SymCtrl.SymbolComboBox();
            this.groupBoxInitialPosition = new System.Windows.Forms.GroupBox();
            this.radioButtonInitialBody4 = new System.Windows.Forms.RadioButton();
            this.radioButtonInitialBody3 = new System.Windows.Forms.RadioButton();
            this.radioButtonInitialBody2 = new System.Windows.Forms.RadioButton();
            this.radioButtonInitialBody1 = new System.Windows.Forms.RadioButton();
            this.tabPageConfigureCylinder = new System.Windows.Forms.TabPage();
            this.groupBoxCylinderType = new System.Windows.Forms.GroupBox();
            this._f369_ = new System.Windows.Forms.RadioButton();
            this.radioButtonDoubleActingCylinder = new System.Windows.Forms.RadioButton();
            this._f36b_ = new System.Windows.Forms.RadioButton();
            this.comboBoxCylinderBody = new SymCtrl.SymbolComboBox();
            this.groupBoxReturnSpring = new System.Windows.Forms.GroupBox();
            this.checkBoxRight = new System.Windows.Forms.CheckBox();
            this.checkBoxLeft = new System.Windows.Forms.CheckBox();
            this.groupBoxPistonRod = new System.Windows.Forms.GroupBox();
            this.comboBoxPistonRod = new SymCtrl.SymbolComboBox();
            this.groupBoxPiston = new System.Windows.Forms.GroupBox();
            this.checkBoxSelfAdjustingCushioning = new System.Windows.Forms.CheckBox();
            this.checkBoxAdjustableCushioning = new System.Windows.Forms.CheckBox();
            this.checkBoxCylinderCushioning = new System.Windows.Forms.CheckBox();
            this.comboBoxPiston = new SymCtrl.SymbolComboBox();
            this.groupBoxPistonPosition = new System.Windows.Forms.GroupBox();
            this.labelPosition100 = new System.Windows.Forms.Label();
            this.labelPosition75 = new System.Windows.Forms.Label();
            this.labelPosition50 = new System.Windows.Forms.Label();
            this.labelPosition25 = new System.Windows.Forms.Label();
            this.labelPosition0 = new System.Windows.Forms.Label();
            this.trackBarPistonPosition = new System.Windows.Forms.TrackBar();
            this.tabPageTerminals = new System.Windows.Forms.TabPage();
            this.ButtonReverseCableDirection = new System.Windows.Forms.Button();
            this.ButtonReverseAllCableDirections = new System.Windows.Forms.Button();
            this._f2b3_ = new System.Windows.Forms.Label();
            this.numericUpDownTerminalCount = new System.Windows.Forms.NumericUpDown();
            this._f3a5_ = new System.Windows.Forms.Label();
            this.dataGridViewTerminals = new System.Windows.Forms.DataGridView();
            this._f16de_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16df_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16e0_ = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._f16e1_ = new System.Windows.Forms.DataGridViewButtonColumn();
            this.toolStrip3 = new DpiAwareToolStrip.DpiScaledToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTerminalDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonTerminalRowsUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTerminalRowsDown = new System.Windows.Forms.ToolStripButton();
            this.tabPageElectricCable = new System.Windows.Forms.TabPage();
            this.dataGridViewCables = new System.Windows.Forms.DataGridView();
            this._f16cd_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16ce_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16cf_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Page = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16d0_ = new System.Windows.Forms.DataGridViewButtonColumn();
            this.numericUpDownWireCount = new System.Windows.Forms.NumericUpDown();
            this._f274_ = new System.Windows.Forms.Label();
            this.labelNumberOfWires = new System.Windows.Forms.Label();
            this.tabPageRepresentation = new System.Windows.Forms.TabPage();
            this._f11f8_ = new CompCtrls._c59_();
            this.tabPageErrorModel = new System.Windows.Forms.TabPage();
            this.checkBoxErrorDisplayVariable = new System.Windows.Forms.CheckBox();
            this.checkBoxErrorDisplayUnit = new System.Windows.Forms.CheckBox();
            this.checkBoxErrorDisplayDesignation = new System.Windows.Forms.CheckBox();
            this.dataGridViewErrorModel = new System.Windows.Forms.DataGridView();
            this._fd6a_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._fd6b_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._fd69_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._fd6c_ = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._f16e8_ = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._f16e9_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._f166a_ = new System.Windows.Forms.TextBox();
            this.textBoxPartNumber = new System.Windows.Forms.TextBox();
            this.buttonFind = new System.Windows.Forms.Button();
            this.systemFontDialog = new System.Windows.Forms.FontDialog();
            this.colorDialogText = new System.Windows.Forms.ColorDialog();
            this.colorDialogBackground = new System.Windows.Forms.ColorDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxLayer = new System.Windows.Forms.ComboBox();
            this.textBoxFullDesignation = new System.Windows.Forms.TextBox();
            this._f1676_ = new System.Windows.Forms.CheckBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this._f2cc_ = new System.Windows.Forms.Label();
            this.checkBoxDisplayInPartsLists = new System.Windows.Forms.CheckBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this._f273_ = new System.Windows.Forms.Label();
            this._f9e1_ = new System.Windows.Forms.TextBox();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this._f16c9_ = new System.Windows.Forms.CheckBox();
            this._fa18_ = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._f98b_ = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._f98c_ = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._fa19_ = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._f16b7_ = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.PreviewBox = new System.Windows.Forms.PictureBox();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.checkBoxShowAllSettings = new System.Windows.Forms.CheckBox();
            this.checkBoxBackgroundColor = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).BeginInit();
            this.tabControlProperties.SuspendLayout();
            this.tabPageDesignationDetails.SuspendLayout();
            this.groupBoxParentSymbol.SuspendLayout();
            this.tabPageParameters.SuspendLayout();
            this.tabPageConnectionLabels.SuspendLayout();
            this._f16be_.SuspendLayout();
            this.tabPageText.SuspendLayout();
            this.groupBoxCustomTranslations.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this._f14a6_.SuspendLayout();
            this._f264_.SuspendLayout();
            this._f26c_.SuspendLayout();
            this._f2bc_.SuspendLayout();
            this.tabPageCatalogue.SuspendLayout();
            this.toolStripDKI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCatalogue)).BeginInit();
            this.tabPageUserAttributes.SuspendLayout();
            this.toolStripUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUserAttributes)).BeginInit();
            this.tabPageDrawing.SuspendLayout();
            this.groupBoxFillMode.SuspendLayout();
            this.groupBoxHatching.SuspendLayout();
            this.groupBoxRotation.SuspendLayout();
            this.groupBoxPosition.SuspendLayout();
            this.groupBoxImageLocation.SuspendLayout();
            this.groupBoxScale.SuspendLayout();
            this.groupBoxSize.SuspendLayout();
            this.groupBoxArc.SuspendLayout();
            this.groupBoxLineColor.SuspendLayout();
            this.groupBoxFillColor.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.groupBoxImage.SuspendLayout();
            this.tabPageEventHandlers.SuspendLayout();
            this.tabPageConfigureValve.SuspendLayout();
            this.groupBoxRightActuation.SuspendLayout();
            this.groupBoxLeftActuation.SuspendLayout();
            this._f26f_.SuspendLayout();
            this._f7e8_.SuspendLayout();
            this.groupBoxInitialPosition.SuspendLayout();
            this.tabPageConfigureCylinder.SuspendLayout();
            this.groupBoxCylinderType.SuspendLayout();
            this.groupBoxReturnSpring.SuspendLayout();
            this.groupBoxPistonRod.SuspendLayout();
            this.groupBoxPiston.SuspendLayout();
            this.groupBoxPistonPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPistonPosition)).BeginInit();
            this.tabPageTerminals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTerminalCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTerminals)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.tabPageElectricCable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWireCount)).BeginInit();
            this.tabPageRepresentation.SuspendLayout();
            this.tabPageErrorModel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrorModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(331, 525);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 13;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(250, 525);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 12;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this._f92_);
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
            this.dataGridViewParameters.Size = new System.Drawing.Size(557, 283);
            this.dataGridViewParameters.TabIndex = 8;
            this.dataGridViewParameters.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._f1646_);
            this.dataGridViewParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._f1645_);
            this.dataGridViewParameters.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._f1642_);
            this.dataGridViewParameters.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this._f1644_);
            // 
            // Parameter
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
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
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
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
            this.ColumnControllerLabel.HeaderText = "~ColumnControllerLabel";
            this.ColumnControllerLabel.Name = "ColumnControllerLabel";
            this.ColumnControllerLabel.Width = 144;
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(412, 525);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 14;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // tabControlProperties
            // 
            this.tabControlProperties.Controls.Add(this.tabPageDesignationDetails);
            this.tabControlProperties.Controls.Add(this.tabPageParameters);
            this.tabControlProperties.Controls.Add(this.tabPageConnectionLabels);
            this.tabControlProperties.Controls.Add(this.tabPageText);
            this.tabControlProperties.Controls.Add(this.tabPageCatalogue);
            this.tabControlProperties.Controls.Add(this.tabPageUserAttributes);
            this.tabControlProperties.Controls.Add(this.tabPageDrawing);
            this.tabControlProperties.Controls.Add(this.tabPageImage);
            this.tabControlProperties.Controls.Add(this.tabPageEventHandlers);
            this.tabControlProperties.Controls.Add(this.tabPageConfigureValve);
            this.tabControlProperties.Controls.Add(this.tabPageConfigureCylinder);
            this.tabControlProperties.Controls.Add(this.tabPageTerminals);
            this.tabControlProperties.Controls.Add(this.tabPageElectricCable);
            this.tabControlProperties.Controls.Add(this.tabPageRepresentation);
            this.tabControlProperties.Controls.Add(this.tabPageErrorModel);
            this.tabControlProperties.Location = new System.Drawing.Point(12, 169);
            this.tabControlProperties.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlProperties.Name = "_f1664_";
            this.tabControlProperties.SelectedIndex = 0;
            this.tabControlProperties.Size = new System.Drawing.Size(571, 341);
            this.tabControlProperties.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControlProperties.TabIndex = 0;
            this.tabControlProperties.SelectedIndexChanged += new System.EventHandler(this.tabControlProperties_SelectedIndexChanged);
            // 
            // tabPageDesignationDetails
            // 
            this.tabPageDesignationDetails.Controls.Add(this.groupBoxParentSymbol);
            this.tabPageDesignationDetails.Controls.Add(this.comboBoxSymbolType);
            this.tabPageDesignationDetails.Controls.Add(this.checkBoxTreatAsContactActuator);
            this.tabPageDesignationDetails.Controls.Add(this.checkBoxDoNotUseForLineDesignation);
            this.tabPageDesignationDetails.Controls.Add(this.buttonFindTarget);
            this.tabPageDesignationDetails.Controls.Add(this.designationControl);
            this.tabPageDesignationDetails.Location = new System.Drawing.Point(4, 22);
            this.tabPageDesignationDetails.Name = "_f1697_";
            this.tabPageDesignationDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDesignationDetails.Size = new System.Drawing.Size(563, 315);
            this.tabPageDesignationDetails.TabIndex = 8;
            this.tabPageDesignationDetails.Text = "~TabIdentificationDetails";
            this.tabPageDesignationDetails.UseVisualStyleBackColor = true;
            // 
            // groupBoxParentSymbol
            // 
            this.groupBoxParentSymbol.Controls.Add(this.buttonFindParent);
            this.groupBoxParentSymbol.Controls.Add(this.comboBoxParentDesignation);
            this.groupBoxParentSymbol.Controls.Add(this.buttonBrowseParent);
            this.groupBoxParentSymbol.Location = new System.Drawing.Point(223, 10);
            this.groupBoxParentSymbol.Name = "_f16d3_";
            this.groupBoxParentSymbol.Size = new System.Drawing.Size(330, 78);
            this.groupBoxParentSymbol.TabIndex = 31;
            this.groupBoxParentSymbol.TabStop = false;
            this.groupBoxParentSymbol.Text = "~ParentSymbol";
            // 
            // buttonFindParent
            // 
            this.buttonFindParent.Enabled = false;
            this.buttonFindParent.Location = new System.Drawing.Point(185, 46);
            this.buttonFindParent.Name = "_f16d4_";
            this.buttonFindParent.Size = new System.Drawing.Size(139, 23);
            this.buttonFindParent.TabIndex = 26;
            this.buttonFindParent.Text = "~ButtonFindTarget";
            this.buttonFindParent.UseVisualStyleBackColor = true;
            this.buttonFindParent.Click += new System.EventHandler(this.buttonFindParent_Click);
            // 
            // comboBoxParentDesignation
            // 
            this.comboBoxParentDesignation.FormattingEnabled = true;
            this.comboBoxParentDesignation.Location = new System.Drawing.Point(10, 19);
            this.comboBoxParentDesignation.Name = "_f16c8_";
            this.comboBoxParentDesignation.Size = new System.Drawing.Size(314, 21);
            this.comboBoxParentDesignation.TabIndex = 25;
            this.comboBoxParentDesignation.SelectedIndexChanged += new System.EventHandler(this.comboBoxParentDesignation_Changed);
            this.comboBoxParentDesignation.TextChanged += new System.EventHandler(this.comboBoxParentDesignation_Changed);
            // 
            // buttonBrowseParent
            // 
            this.buttonBrowseParent.Location = new System.Drawing.Point(58, 46);
            this.buttonBrowseParent.Name = "_f16c7_";
            this.buttonBrowseParent.Size = new System.Drawing.Size(121, 23);
            this.buttonBrowseParent.TabIndex = 21;
            this.buttonBrowseParent.Text = "~ButtonBrowse";
            this.buttonBrowseParent.UseVisualStyleBackColor = true;
            this.buttonBrowseParent.Click += new System.EventHandler(this.buttonBrowseObjects_Click);
            // 
            // comboBoxSymbolType
            // 
            this.comboBoxSymbolType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSymbolType.FormattingEnabled = true;
            this.comboBoxSymbolType.Items.AddRange(new object[] {
            "~PrimarySymbol",
            "~SecondarySymbol",
            "~SubSymbol"});
            this.comboBoxSymbolType.Location = new System.Drawing.Point(6, 61);
            this.comboBoxSymbolType.Name = "_f16d2_";
            this.comboBoxSymbolType.Size = new System.Drawing.Size(196, 21);
            this.comboBoxSymbolType.TabIndex = 29;
            this.comboBoxSymbolType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSymbolType_SelectedIndexChanged);
            // 
            // checkBoxTreatAsContactActuator
            // 
            this.checkBoxTreatAsContactActuator.AutoSize = true;
            this.checkBoxTreatAsContactActuator.Location = new System.Drawing.Point(6, 39);
            this.checkBoxTreatAsContactActuator.Name = "_f16c5_";
            this.checkBoxTreatAsContactActuator.Size = new System.Drawing.Size(178, 17);
            this.checkBoxTreatAsContactActuator.TabIndex = 6;
            this.checkBoxTreatAsContactActuator.Text = "~OptionTreatAsContactActuator";
            this.checkBoxTreatAsContactActuator.UseVisualStyleBackColor = true;
            // 
            // checkBoxDoNotUseForLineDesignation
            // 
            this.checkBoxDoNotUseForLineDesignation.AutoSize = true;
            this.checkBoxDoNotUseForLineDesignation.Location = new System.Drawing.Point(6, 88);
            this.checkBoxDoNotUseForLineDesignation.Name = "_f16c6_";
            this.checkBoxDoNotUseForLineDesignation.Size = new System.Drawing.Size(178, 17);
            this.checkBoxDoNotUseForLineDesignation.TabIndex = 6;
            this.checkBoxDoNotUseForLineDesignation.Text = "~OptionDoNotUseForLineDesignation";
            this.checkBoxDoNotUseForLineDesignation.UseVisualStyleBackColor = true;
            this.checkBoxDoNotUseForLineDesignation.CheckedChanged += new System.EventHandler(this.checkBoxDoNotUseForLineDesignation_CheckedChanged);
            // 
            // buttonFindTarget
            // 
            this.buttonFindTarget.Location = new System.Drawing.Point(6, 10);
            this.buttonFindTarget.Name = "_f16bf_";
            this.buttonFindTarget.Size = new System.Drawing.Size(156, 23);
            this.buttonFindTarget.TabIndex = 5;
            this.buttonFindTarget.Text = "~ButtonFindTarget";
            this.buttonFindTarget.UseVisualStyleBackColor = true;
            this.buttonFindTarget.Click += new System.EventHandler(this.buttonSourceConnector_Click);
            // 
            // designationControl
            // 
            this.designationControl.DesignatingSystem = GalriVia.FTComponent.DesignatingSystem.None;
            this.designationControl.Indeterminate = false;
            this.designationControl.Location = new System.Drawing.Point(6, 106);
            this.designationControl.Name = "_f12d4_";
            this.designationControl.Size = new System.Drawing.Size(551, 214);
            this.designationControl.TabIndex = 0;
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
            this.tabPageParameters.Size = new System.Drawing.Size(563, 315);
            this.tabPageParameters.TabIndex = 0;
            this.tabPageParameters.Text = "~TabComponentParameters";
            // 
            // checkBoxDisplayParameterVariable
            // 
            this.checkBoxDisplayParameterVariable.AutoSize = true;
            this.checkBoxDisplayParameterVariable.Location = new System.Drawing.Point(192, 6);
            this.checkBoxDisplayParameterVariable.Name = "_f16dc_";
            this.checkBoxDisplayParameterVariable.Size = new System.Drawing.Size(184, 17);
            this.checkBoxDisplayParameterVariable.TabIndex = 11;
            this.checkBoxDisplayParameterVariable.Text = "~OptionDisplayParameterVariable";
            this.checkBoxDisplayParameterVariable.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayUnit
            // 
            this.checkBoxDisplayUnit.AutoSize = true;
            this.checkBoxDisplayUnit.Location = new System.Drawing.Point(382, 6);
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
            // tabPageConnectionLabels
            // 
            this.tabPageConnectionLabels.Controls.Add(this._f16be_);
            this.tabPageConnectionLabels.Location = new System.Drawing.Point(4, 22);
            this.tabPageConnectionLabels.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageConnectionLabels.Name = "_f16b6_";
            this.tabPageConnectionLabels.Size = new System.Drawing.Size(563, 315);
            this.tabPageConnectionLabels.TabIndex = 12;
            this.tabPageConnectionLabels.Text = "~TabConnectionLabels";
            this.tabPageConnectionLabels.UseVisualStyleBackColor = true;
            // 
            // _f16be_
            // 
            this._f16be_.AutoScroll = true;
            this._f16be_.Controls.Add(this._f16bc_);
            this._f16be_.Controls.Add(this._f16ba_);
            this._f16be_.Controls.Add(this._f16bd_);
            this._f16be_.Controls.Add(this._f16bb_);
            this._f16be_.Controls.Add(this._f16b8_);
            this._f16be_.Controls.Add(this._f16b9_);
            this._f16be_.Dock = System.Windows.Forms.DockStyle.Fill;
            this._f16be_.Location = new System.Drawing.Point(0, 0);
            this._f16be_.Name = "_f16be_";
            this._f16be_.Padding = new System.Windows.Forms.Padding(3);
            this._f16be_.Size = new System.Drawing.Size(563, 315);
            this._f16be_.TabIndex = 6;
            // 
            // _f16bc_
            // 
            this._f16bc_.Location = new System.Drawing.Point(3, 192);
            this._f16bc_.Margin = new System.Windows.Forms.Padding(0);
            this._f16bc_.Name = "_f16bc_";
            this._f16bc_.Size = new System.Drawing.Size(272, 92);
            this._f16bc_.TabIndex = 4;
            // 
            // _f16ba_
            // 
            this._f16ba_.Location = new System.Drawing.Point(288, 192);
            this._f16ba_.Margin = new System.Windows.Forms.Padding(0);
            this._f16ba_.Name = "_f16ba_";
            this._f16ba_.Size = new System.Drawing.Size(272, 92);
            this._f16ba_.TabIndex = 5;
            // 
            // _f16bd_
            // 
            this._f16bd_.Location = new System.Drawing.Point(3, 100);
            this._f16bd_.Margin = new System.Windows.Forms.Padding(0);
            this._f16bd_.Name = "_f16bd_";
            this._f16bd_.Size = new System.Drawing.Size(272, 92);
            this._f16bd_.TabIndex = 2;
            // 
            // _f16bb_
            // 
            this._f16bb_.Location = new System.Drawing.Point(288, 100);
            this._f16bb_.Margin = new System.Windows.Forms.Padding(0);
            this._f16bb_.Name = "_f16bb_";
            this._f16bb_.Size = new System.Drawing.Size(272, 92);
            this._f16bb_.TabIndex = 3;
            // 
            // _f16b8_
            // 
            this._f16b8_.Location = new System.Drawing.Point(3, 8);
            this._f16b8_.Margin = new System.Windows.Forms.Padding(0);
            this._f16b8_.Name = "_f16b8_";
            this._f16b8_.Size = new System.Drawing.Size(272, 92);
            this._f16b8_.TabIndex = 0;
            // 
            // _f16b9_
            // 
            this._f16b9_.Location = new System.Drawing.Point(288, 8);
            this._f16b9_.Margin = new System.Windows.Forms.Padding(0);
            this._f16b9_.Name = "_f16b9_";
            this._f16b9_.Size = new System.Drawing.Size(272, 92);
            this._f16b9_.TabIndex = 1;
            // 
            // tabPageText
            // 
            this.tabPageText.Controls.Add(this.groupBoxCustomTranslations);
            this.tabPageText.Controls.Add(this.ButtonShowTranslationTable);
            this.tabPageText.Controls.Add(this.buttonAppendSymbol);
            this.tabPageText.Controls.Add(this.buttonSourceRefComp);
            this.tabPageText.Controls.Add(this.buttonInsertMultiply);
            this.tabPageText.Controls.Add(this.buttonInsertBullet);
            this.tabPageText.Controls.Add(this.buttonInsertThreeQuarters);
            this.tabPageText.Controls.Add(this.buttonInsertHalf);
            this.tabPageText.Controls.Add(this.buttonInsertQuarter);
            this.tabPageText.Controls.Add(this.buttonInsertPlusMinus);
            this.tabPageText.Controls.Add(this.buttonInsertDiameter);
            this.tabPageText.Controls.Add(this.ButtonLaunchCharacterMap);
            this.tabPageText.Controls.Add(this.checkBoxAttributeLink);
            this.tabPageText.Controls.Add(this.groupBox1);
            this.tabPageText.Controls.Add(this.buttonBrowse);
            this.tabPageText.Controls.Add(this.richTextBoxText);
            this.tabPageText.Controls.Add(this._f264_);
            this.tabPageText.Location = new System.Drawing.Point(4, 22);
            this.tabPageText.Name = "_f166d_";
            this.tabPageText.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageText.Size = new System.Drawing.Size(563, 315);
            this.tabPageText.TabIndex = 3;
            this.tabPageText.Text = "~TabEditText";
            this.tabPageText.UseVisualStyleBackColor = true;
            this.tabPageText.Enter += new System.EventHandler(this.tabPageText_Enter);
            this.tabPageText.Leave += new System.EventHandler(this.tabPageText_Leave);
            // 
            // groupBoxCustomTranslations
            // 
            this.groupBoxCustomTranslations.Controls.Add(this.checkBoxInheritFromCircuit);
            this.groupBoxCustomTranslations.Controls.Add(this.comboBoxTranslationDatabase);
            this.groupBoxCustomTranslations.Location = new System.Drawing.Point(6, 238);
            this.groupBoxCustomTranslations.Name = "_f16d7_";
            this.groupBoxCustomTranslations.Size = new System.Drawing.Size(340, 42);
            this.groupBoxCustomTranslations.TabIndex = 16;
            this.groupBoxCustomTranslations.TabStop = false;
            this.groupBoxCustomTranslations.Text = "~LabelCustomTranslations";
            // 
            // checkBoxInheritFromCircuit
            // 
            this.checkBoxInheritFromCircuit.AutoSize = true;
            this.checkBoxInheritFromCircuit.Location = new System.Drawing.Point(6, 17);
            this.checkBoxInheritFromCircuit.Name = "_f16d8_";
            this.checkBoxInheritFromCircuit.Size = new System.Drawing.Size(145, 17);
            this.checkBoxInheritFromCircuit.TabIndex = 5;
            this.checkBoxInheritFromCircuit.Text = "~OptionInheritFromCircuit";
            this.checkBoxInheritFromCircuit.UseVisualStyleBackColor = true;
            this.checkBoxInheritFromCircuit.CheckedChanged += new System.EventHandler(this.checkBoxInheritFromCircuit_CheckedChanged);
            // 
            // comboBoxTranslationDatabase
            // 
            this.comboBoxTranslationDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTranslationDatabase.FormattingEnabled = true;
            this.comboBoxTranslationDatabase.Location = new System.Drawing.Point(157, 13);
            this.comboBoxTranslationDatabase.Name = "_f16d9_";
            this.comboBoxTranslationDatabase.Size = new System.Drawing.Size(177, 21);
            this.comboBoxTranslationDatabase.TabIndex = 4;
            this.comboBoxTranslationDatabase.SelectedIndexChanged += new System.EventHandler(this.comboBoxTranslationDatabase_SelectedIndexChanged);
            // 
            // ButtonShowTranslationTable
            // 
            this.ButtonShowTranslationTable.Location = new System.Drawing.Point(352, 286);
            this.ButtonShowTranslationTable.Name = "_f16c4_";
            this.ButtonShowTranslationTable.Size = new System.Drawing.Size(137, 23);
            this.ButtonShowTranslationTable.TabIndex = 15;
            this.ButtonShowTranslationTable.Text = "~ButtonShowTranslationTable";
            this.ButtonShowTranslationTable.UseVisualStyleBackColor = true;
            this.ButtonShowTranslationTable.Click += new System.EventHandler(this.ButtonShowTranslationTable_Click);
            // 
            // buttonAppendSymbol
            // 
            this.buttonAppendSymbol.Location = new System.Drawing.Point(6, 35);
            this.buttonAppendSymbol.Name = "_f16c3_";
            this.buttonAppendSymbol.Size = new System.Drawing.Size(168, 23);
            this.buttonAppendSymbol.TabIndex = 14;
            this.buttonAppendSymbol.Text = "~ButtonPredefinedVariable";
            this.buttonAppendSymbol.UseVisualStyleBackColor = true;
            this.buttonAppendSymbol.Click += new System.EventHandler(this.buttonAppendSymbol_Click);
            // 
            // buttonSourceRefComp
            // 
            this.buttonSourceRefComp.Location = new System.Drawing.Point(180, 35);
            this.buttonSourceRefComp.Name = "_f16c0_";
            this.buttonSourceRefComp.Size = new System.Drawing.Size(166, 23);
            this.buttonSourceRefComp.TabIndex = 13;
            this.buttonSourceRefComp.Text = "~ButtonFindTarget";
            this.buttonSourceRefComp.UseVisualStyleBackColor = true;
            this.buttonSourceRefComp.Click += new System.EventHandler(this.buttonSourceRefComp_Click);
            // 
            // buttonInsertMultiply
            // 
            this.buttonInsertMultiply.Location = new System.Drawing.Point(180, 286);
            this.buttonInsertMultiply.Name = "_f1690_";
            this.buttonInsertMultiply.Size = new System.Drawing.Size(23, 23);
            this.buttonInsertMultiply.TabIndex = 10;
            this.buttonInsertMultiply.Text = "×";
            this.buttonInsertMultiply.UseVisualStyleBackColor = true;
            this.buttonInsertMultiply.Click += new System.EventHandler(this.buttonInsertMultiply_Click);
            // 
            // buttonInsertBullet
            // 
            this.buttonInsertBullet.Location = new System.Drawing.Point(151, 286);
            this.buttonInsertBullet.Name = "_f1691_";
            this.buttonInsertBullet.Size = new System.Drawing.Size(23, 23);
            this.buttonInsertBullet.TabIndex = 9;
            this.buttonInsertBullet.Text = "•";
            this.buttonInsertBullet.UseVisualStyleBackColor = true;
            this.buttonInsertBullet.Click += new System.EventHandler(this.buttonInsertBullet_Click);
            // 
            // buttonInsertThreeQuarters
            // 
            this.buttonInsertThreeQuarters.Location = new System.Drawing.Point(122, 286);
            this.buttonInsertThreeQuarters.Name = "_f168c_";
            this.buttonInsertThreeQuarters.Size = new System.Drawing.Size(23, 23);
            this.buttonInsertThreeQuarters.TabIndex = 8;
            this.buttonInsertThreeQuarters.Text = "¾";
            this.buttonInsertThreeQuarters.UseVisualStyleBackColor = true;
            this.buttonInsertThreeQuarters.Click += new System.EventHandler(this.buttonInsertThreeQuarters_Click);
            // 
            // buttonInsertHalf
            // 
            this.buttonInsertHalf.Location = new System.Drawing.Point(93, 286);
            this.buttonInsertHalf.Name = "_f168d_";
            this.buttonInsertHalf.Size = new System.Drawing.Size(23, 23);
            this.buttonInsertHalf.TabIndex = 7;
            this.buttonInsertHalf.Text = "½";
            this.buttonInsertHalf.UseVisualStyleBackColor = true;
            this.buttonInsertHalf.Click += new System.EventHandler(this.buttonInsertHalf_Click);
            // 
            // buttonInsertQuarter
            // 
            this.buttonInsertQuarter.Location = new System.Drawing.Point(64, 286);
            this.buttonInsertQuarter.Name = "_f168e_";
            this.buttonInsertQuarter.Size = new System.Drawing.Size(23, 23);
            this.buttonInsertQuarter.TabIndex = 6;
            this.buttonInsertQuarter.Text = "¼";
            this.buttonInsertQuarter.UseVisualStyleBackColor = true;
            this.buttonInsertQuarter.Click += new System.EventHandler(this.buttonInsertQuarter_Click);
            // 
            // buttonInsertPlusMinus
            // 
            this.buttonInsertPlusMinus.Location = new System.Drawing.Point(35, 286);
            this.buttonInsertPlusMinus.Name = "_f168f_";
            this.buttonInsertPlusMinus.Size = new System.Drawing.Size(23, 23);
            this.buttonInsertPlusMinus.TabIndex = 5;
            this.buttonInsertPlusMinus.Text = "±";
            this.buttonInsertPlusMinus.UseVisualStyleBackColor = true;
            this.buttonInsertPlusMinus.Click += new System.EventHandler(this.buttonInsertPlusMinus_Click);
            // 
            // buttonInsertDiameter
            // 
            this.buttonInsertDiameter.Location = new System.Drawing.Point(6, 286);
            this.buttonInsertDiameter.Name = "_f168a_";
            this.buttonInsertDiameter.Size = new System.Drawing.Size(23, 23);
            this.buttonInsertDiameter.TabIndex = 4;
            this.buttonInsertDiameter.Text = "Ø";
            this.buttonInsertDiameter.UseVisualStyleBackColor = true;
            this.buttonInsertDiameter.Click += new System.EventHandler(this.buttonInsertDiameter_Click);
            // 
            // ButtonLaunchCharacterMap
            // 
            this.ButtonLaunchCharacterMap.Location = new System.Drawing.Point(209, 286);
            this.ButtonLaunchCharacterMap.Name = "_f168b_";
            this.ButtonLaunchCharacterMap.Size = new System.Drawing.Size(137, 23);
            this.ButtonLaunchCharacterMap.TabIndex = 11;
            this.ButtonLaunchCharacterMap.Text = "~ButtonLaunchCharacterMap";
            this.ButtonLaunchCharacterMap.UseVisualStyleBackColor = true;
            this.ButtonLaunchCharacterMap.Click += new System.EventHandler(this.ButtonLaunchCharacterMap_Click);
            // 
            // checkBoxAttributeLink
            // 
            this.checkBoxAttributeLink.AutoSize = true;
            this.checkBoxAttributeLink.Location = new System.Drawing.Point(6, 10);
            this.checkBoxAttributeLink.Name = "_f1673_";
            this.checkBoxAttributeLink.Size = new System.Drawing.Size(100, 17);
            this.checkBoxAttributeLink.TabIndex = 3;
            this.checkBoxAttributeLink.Text = "~IsAttributeLink";
            this.checkBoxAttributeLink.UseVisualStyleBackColor = true;
            this.checkBoxAttributeLink.CheckedChanged += new System.EventHandler(this.checkBoxAttributeLink_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxBackgroundColor);
            this.groupBox1.Controls.Add(this.comboBoxFrameStyle);
            this.groupBox1.Controls.Add(this.checkBoxFixedTextWidth);
            this.groupBox1.Controls.Add(this.checkBoxFrameText);
            this.groupBox1.Controls.Add(this.buttonColor);
            this.groupBox1.Controls.Add(this.buttonBackgroundColor);
            this.groupBox1.Controls.Add(this.buttonFont);
            this.groupBox1.Location = new System.Drawing.Point(352, 132);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(205, 148);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TextAttributes";
            // 
            // comboBoxFrameStyle
            // 
            this.comboBoxFrameStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrameStyle.FormattingEnabled = true;
            this.comboBoxFrameStyle.Location = new System.Drawing.Point(30, 95);
            this.comboBoxFrameStyle.Name = "_f16ed_";
            this.comboBoxFrameStyle.Size = new System.Drawing.Size(168, 21);
            this.comboBoxFrameStyle.TabIndex = 3;
            this.comboBoxFrameStyle.SelectedValueChanged += new System.EventHandler(this.comboBoxFrameStyle_SelectedValueChanged);
            // 
            // checkBoxFixedTextWidth
            // 
            this.checkBoxFixedTextWidth.AutoSize = true;
            this.checkBoxFixedTextWidth.Location = new System.Drawing.Point(6, 124);
            this.checkBoxFixedTextWidth.Name = "_f16c1_";
            this.checkBoxFixedTextWidth.Size = new System.Drawing.Size(138, 17);
            this.checkBoxFixedTextWidth.TabIndex = 4;
            this.checkBoxFixedTextWidth.Text = "~OptionFixedTextWidth";
            this.checkBoxFixedTextWidth.UseVisualStyleBackColor = true;
            // 
            // checkBoxFrameText
            // 
            this.checkBoxFrameText.AutoSize = true;
            this.checkBoxFrameText.Location = new System.Drawing.Point(6, 75);
            this.checkBoxFrameText.Name = "_f12bc_";
            this.checkBoxFrameText.Size = new System.Drawing.Size(114, 17);
            this.checkBoxFrameText.TabIndex = 2;
            this.checkBoxFrameText.Text = "~OptionFrameText";
            this.checkBoxFrameText.UseVisualStyleBackColor = true;
            this.checkBoxFrameText.CheckedChanged += new System.EventHandler(this.checkBoxFrameText_CheckedChanged);
            // 
            // buttonColor
            // 
            this.buttonColor.Location = new System.Drawing.Point(111, 19);
            this.buttonColor.Name = "_f267_";
            this.buttonColor.Size = new System.Drawing.Size(88, 23);
            this.buttonColor.TabIndex = 1;
            this.buttonColor.Text = "~ButtonColor";
            this.buttonColor.UseVisualStyleBackColor = true;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // buttonBackgroundColor
            // 
            this.buttonBackgroundColor.Location = new System.Drawing.Point(164, 48);
            this.buttonBackgroundColor.Name = "_f1672_";
            this.buttonBackgroundColor.Size = new System.Drawing.Size(35, 23);
            this.buttonBackgroundColor.TabIndex = 1;
            this.buttonBackgroundColor.Text = "...";
            this.buttonBackgroundColor.UseVisualStyleBackColor = true;
            this.buttonBackgroundColor.Click += new System.EventHandler(this.buttonBackgroundColor_Click);
            // 
            // buttonFont
            // 
            this.buttonFont.Location = new System.Drawing.Point(6, 19);
            this.buttonFont.Name = "_f12b9_";
            this.buttonFont.Size = new System.Drawing.Size(99, 23);
            this.buttonFont.TabIndex = 0;
            this.buttonFont.Text = "~ButtonFont";
            this.buttonFont.UseVisualStyleBackColor = true;
            this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(180, 6);
            this.buttonBrowse.Name = "_f323_";
            this.buttonBrowse.Size = new System.Drawing.Size(166, 23);
            this.buttonBrowse.TabIndex = 12;
            this.buttonBrowse.Text = "~ButtonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonAppendAttribute_Click);
            // 
            // richTextBoxText
            // 
            this.richTextBoxText.ContextMenuStrip = this._f14a6_;
            this.richTextBoxText.Location = new System.Drawing.Point(6, 64);
            this.richTextBoxText.Name = "_f1670_";
            this.richTextBoxText.Size = new System.Drawing.Size(340, 168);
            this.richTextBoxText.TabIndex = 0;
            this.richTextBoxText.Text = "";
            this.richTextBoxText.WordWrap = false;
            this.richTextBoxText.TextChanged += new System.EventHandler(this.richTextBoxText_TextChanged);
            this.richTextBoxText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBoxText_KeyDown);
            // 
            // _f14a6_
            // 
            this._f14a6_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemUndo,
            this.MenuItemRedo,
            this.toolStripSeparator2,
            this.MenuItemCut,
            this.MenuItemCopy,
            this.MenuItemPaste,
            this.MenuItemDelete,
            this.toolStripSeparator1,
            this.MenuItemSelectAll});
            this._f14a6_.Name = "_f14a6_";
            this._f14a6_.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._f14a6_.Size = new System.Drawing.Size(183, 170);
            this._f14a6_.Opening += new System.ComponentModel.CancelEventHandler(this._f1441_);
            // 
            // MenuItemUndo
            // 
            this.MenuItemUndo.Name = "MenuItemUndo";
            this.MenuItemUndo.Size = new System.Drawing.Size(182, 22);
            this.MenuItemUndo.Text = "~MenuItemUndo";
            this.MenuItemUndo.Click += new System.EventHandler(this.MenuItemUndo_Click);
            // 
            // MenuItemRedo
            // 
            this.MenuItemRedo.Name = "MenuItemRedo";
            this.MenuItemRedo.Size = new System.Drawing.Size(182, 22);
            this.MenuItemRedo.Text = "~MenuItemRedo";
            this.MenuItemRedo.Click += new System.EventHandler(this.MenuItemRedo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
            // 
            // MenuItemCut
            // 
            this.MenuItemCut.Name = "MenuItemCut";
            this.MenuItemCut.Size = new System.Drawing.Size(182, 22);
            this.MenuItemCut.Text = "~MenuItemCut";
            this.MenuItemCut.Click += new System.EventHandler(this.MenuItemCut_Click);
            // 
            // MenuItemCopy
            // 
            this.MenuItemCopy.Name = "MenuItemCopy";
            this.MenuItemCopy.Size = new System.Drawing.Size(182, 22);
            this.MenuItemCopy.Text = "~MenuItemCopy";
            this.MenuItemCopy.Click += new System.EventHandler(this.MenuItemCopy_Click);
            // 
            // MenuItemPaste
            // 
            this.MenuItemPaste.Name = "MenuItemPaste";
            this.MenuItemPaste.Size = new System.Drawing.Size(182, 22);
            this.MenuItemPaste.Text = "~MenuItemPaste";
            this.MenuItemPaste.Click += new System.EventHandler(this.MenuItemPaste_Click);
            // 
            // MenuItemDelete
            // 
            this.MenuItemDelete.Name = "MenuItemDelete";
            this.MenuItemDelete.Size = new System.Drawing.Size(182, 22);
            this.MenuItemDelete.Text = "~MenuItemDelete";
            this.MenuItemDelete.Click += new System.EventHandler(this.MenuItemDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(179, 6);
            // 
            // MenuItemSelectAll
            // 
            this.MenuItemSelectAll.Name = "MenuItemSelectAll";
            this.MenuItemSelectAll.Size = new System.Drawing.Size(182, 22);
            this.MenuItemSelectAll.Text = "~MenuItemSelectAll";
            this.MenuItemSelectAll.Click += new System.EventHandler(this.MenuItemSelectAll_Click);
            // 
            // _f264_
            // 
            this._f264_.Controls.Add(this._f26c_);
            this._f264_.Controls.Add(this._f2bc_);
            this._f264_.Location = new System.Drawing.Point(352, 6);
            this._f264_.Name = "_f264_";
            this._f264_.Size = new System.Drawing.Size(205, 121);
            this._f264_.TabIndex = 1;
            this._f264_.TabStop = false;
            this._f264_.Text = "~TextAlignment";
            // 
            // _f26c_
            // 
            this._f26c_.Controls.Add(this.radioTop);
            this._f26c_.Controls.Add(this.radioBottom);
            this._f26c_.Controls.Add(this.radioVerticalCenter);
            this._f26c_.Location = new System.Drawing.Point(105, 18);
            this._f26c_.Name = "_f26c_";
            this._f26c_.Size = new System.Drawing.Size(92, 95);
            this._f26c_.TabIndex = 1;
            this._f26c_.TabStop = false;
            this._f26c_.Text = "~VerticalAlignment";
            // 
            // radioTop
            // 
            this.radioTop.AutoSize = true;
            this.radioTop.Location = new System.Drawing.Point(6, 19);
            this.radioTop.Name = "_f26d_";
            this.radioTop.Size = new System.Drawing.Size(97, 17);
            this.radioTop.TabIndex = 0;
            this.radioTop.TabStop = true;
            this.radioTop.Text = "~TopAlignment";
            this.radioTop.UseVisualStyleBackColor = true;
            this.radioTop.CheckedChanged += new System.EventHandler(this.radioAlignment_CheckedChanged);
            // 
            // radioBottom
            // 
            this.radioBottom.AutoSize = true;
            this.radioBottom.Location = new System.Drawing.Point(6, 71);
            this.radioBottom.Name = "_f26e_";
            this.radioBottom.Size = new System.Drawing.Size(111, 17);
            this.radioBottom.TabIndex = 2;
            this.radioBottom.TabStop = true;
            this.radioBottom.Text = "~BottomAlignment";
            this.radioBottom.UseVisualStyleBackColor = true;
            this.radioBottom.CheckedChanged += new System.EventHandler(this.radioAlignment_CheckedChanged);
            // 
            // radioVerticalCenter
            // 
            this.radioVerticalCenter.AutoSize = true;
            this.radioVerticalCenter.Location = new System.Drawing.Point(6, 45);
            this.radioVerticalCenter.Name = "_f166e_";
            this.radioVerticalCenter.Size = new System.Drawing.Size(144, 17);
            this.radioVerticalCenter.TabIndex = 1;
            this.radioVerticalCenter.TabStop = true;
            this.radioVerticalCenter.Text = "~CenterAlignmentVertical";
            this.radioVerticalCenter.UseVisualStyleBackColor = true;
            this.radioVerticalCenter.CheckedChanged += new System.EventHandler(this.radioAlignment_CheckedChanged);
            // 
            // _f2bc_
            // 
            this._f2bc_.Controls.Add(this.radioHorizontalCenter);
            this._f2bc_.Controls.Add(this.radioRight);
            this._f2bc_.Controls.Add(this.radioLeft);
            this._f2bc_.Location = new System.Drawing.Point(6, 18);
            this._f2bc_.Name = "_f2bc_";
            this._f2bc_.Size = new System.Drawing.Size(92, 95);
            this._f2bc_.TabIndex = 0;
            this._f2bc_.TabStop = false;
            this._f2bc_.Text = "~HorizontalAlignment";
            // 
            // radioHorizontalCenter
            // 
            this.radioHorizontalCenter.AutoSize = true;
            this.radioHorizontalCenter.Location = new System.Drawing.Point(6, 45);
            this.radioHorizontalCenter.Name = "_f166f_";
            this.radioHorizontalCenter.Size = new System.Drawing.Size(156, 17);
            this.radioHorizontalCenter.TabIndex = 1;
            this.radioHorizontalCenter.TabStop = true;
            this.radioHorizontalCenter.Text = "~CenterAlignmentHorizontal";
            this.radioHorizontalCenter.UseVisualStyleBackColor = true;
            this.radioHorizontalCenter.CheckedChanged += new System.EventHandler(this.radioAlignment_CheckedChanged);
            // 
            // radioRight
            // 
            this.radioRight.AutoSize = true;
            this.radioRight.Location = new System.Drawing.Point(6, 71);
            this.radioRight.Name = "_f270_";
            this.radioRight.Size = new System.Drawing.Size(103, 17);
            this.radioRight.TabIndex = 2;
            this.radioRight.TabStop = true;
            this.radioRight.Text = "~RightAlignment";
            this.radioRight.UseVisualStyleBackColor = true;
            this.radioRight.CheckedChanged += new System.EventHandler(this.radioAlignment_CheckedChanged);
            // 
            // radioLeft
            // 
            this.radioLeft.AutoSize = true;
            this.radioLeft.Location = new System.Drawing.Point(6, 19);
            this.radioLeft.Name = "_f271_";
            this.radioLeft.Size = new System.Drawing.Size(96, 17);
            this.radioLeft.TabIndex = 0;
            this.radioLeft.TabStop = true;
            this.radioLeft.Text = "~LeftAlignment";
            this.radioLeft.UseVisualStyleBackColor = true;
            this.radioLeft.CheckedChanged += new System.EventHandler(this.radioAlignment_CheckedChanged);
            // 
            // tabPageCatalogue
            // 
            this.tabPageCatalogue.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageCatalogue.Controls.Add(this.toolStripDKI);
            this.tabPageCatalogue.Controls.Add(this.dataGridViewCatalogue);
            this.tabPageCatalogue.Location = new System.Drawing.Point(4, 22);
            this.tabPageCatalogue.Name = "_f1666_";
            this.tabPageCatalogue.Size = new System.Drawing.Size(563, 315);
            this.tabPageCatalogue.TabIndex = 1;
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
            this.toolStripButtonDKIDelete,
            this.toolStripSeparator9,
            this.toolStripButtonDKIEdit});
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
            this.toolStripButtonDKICut.Click += new System.EventHandler(this._f1617_);
            // 
            // toolStripButtonDKICopy
            // 
            this.toolStripButtonDKICopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDKICopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDKICopy.Image")));
            this.toolStripButtonDKICopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDKICopy.Name = "toolStripButtonDKICopy";
            this.toolStripButtonDKICopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDKICopy.Text = "~MenuItemCopy";
            this.toolStripButtonDKICopy.Click += new System.EventHandler(this._f1616_);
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
            this.toolStripButtonDKIDelete.Click += new System.EventHandler(this._f1618_);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDKIEdit
            // 
            this.toolStripButtonDKIEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDKIEdit.Image = global::FluidTools.Properties.Resources.MenuItemEdit_Image;
            this.toolStripButtonDKIEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDKIEdit.Name = "_f16ee_";
            this.toolStripButtonDKIEdit.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDKIEdit.Text = "~MenuItemEdit";
            this.toolStripButtonDKIEdit.Click += new System.EventHandler(this.toolStripButtonDKIEdit_Click);
            // 
            // dataGridViewCatalogue
            // 
            this.dataGridViewCatalogue.AllowUserToAddRows = false;
            this.dataGridViewCatalogue.AllowUserToResizeRows = false;
            this.dataGridViewCatalogue.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewCatalogue.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewCatalogue.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewCatalogue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewCatalogue.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCatalogue.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DKIAttribute,
            this.DKIValue,
            this.DKIDisplay});
            this.dataGridViewCatalogue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewCatalogue.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewCatalogue.Location = new System.Drawing.Point(0, 28);
            this.dataGridViewCatalogue.Name = "_f1667_";
            this.dataGridViewCatalogue.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCatalogue.Size = new System.Drawing.Size(563, 287);
            this.dataGridViewCatalogue.TabIndex = 9;
            this.dataGridViewCatalogue.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._f161b_);
            this.dataGridViewCatalogue.SelectionChanged += new System.EventHandler(this._f161a_);
            this.dataGridViewCatalogue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._f165e_);
            // 
            // DKIAttribute
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DKIAttribute.DefaultCellStyle = dataGridViewCellStyle3;
            this.DKIAttribute.HeaderText = "~ColumnHeaderAttribute";
            this.DKIAttribute.Name = "_f1692_";
            this.DKIAttribute.ReadOnly = true;
            // 
            // DKIValue
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DKIValue.DefaultCellStyle = dataGridViewCellStyle4;
            this.DKIValue.HeaderText = "~ColumnHeaderValue";
            this.DKIValue.Name = "_f1693_";
            this.DKIValue.ReadOnly = true;
            // 
            // DKIDisplay
            // 
            this.DKIDisplay.HeaderText = "~DoDisplay";
            this.DKIDisplay.Name = "_f1694_";
            // 
            // tabPageUserAttributes
            // 
            this.tabPageUserAttributes.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageUserAttributes.Controls.Add(this.toolStripUser);
            this.tabPageUserAttributes.Controls.Add(this.dataGridViewUserAttributes);
            this.tabPageUserAttributes.Location = new System.Drawing.Point(4, 22);
            this.tabPageUserAttributes.Name = "_f1668_";
            this.tabPageUserAttributes.Size = new System.Drawing.Size(563, 315);
            this.tabPageUserAttributes.TabIndex = 2;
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
            this._f16d1_,
            this.toolStripButtonTextBuffer,
            this._f16d6_,
            this.toolStripButtonShowTranslationTable});
            this.toolStripUser.Location = new System.Drawing.Point(0, 0);
            this.toolStripUser.Name = "_f1696_";
            this.toolStripUser.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripUser.Size = new System.Drawing.Size(563, 25);
            this.toolStripUser.TabIndex = 11;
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
            this.toolStripButtonUserCut.Click += new System.EventHandler(this._f1611_);
            // 
            // toolStripButtonUserCopy
            // 
            this.toolStripButtonUserCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserCopy.Image")));
            this.toolStripButtonUserCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserCopy.Name = "toolStripButtonUserCopy";
            this.toolStripButtonUserCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserCopy.Text = "~MenuItemCopy";
            this.toolStripButtonUserCopy.Click += new System.EventHandler(this._f1610_);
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
            this.toolStripButtonUserDelete.Click += new System.EventHandler(this._f1612_);
            // 
            // _f16d1_
            // 
            this._f16d1_.Name = "_f16d1_";
            this._f16d1_.Size = new System.Drawing.Size(6, 25);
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
            // _f16d6_
            // 
            this._f16d6_.Name = "_f16d6_";
            this._f16d6_.Size = new System.Drawing.Size(6, 25);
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
            this.dataGridViewUserAttributes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewUserAttributes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewUserAttributes.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewUserAttributes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewUserAttributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUserAttributes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UserAttribute,
            this.UserValue,
            this.DisplayUserItem,
            this.UserComment});
            this.dataGridViewUserAttributes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewUserAttributes.Location = new System.Drawing.Point(0, 28);
            this.dataGridViewUserAttributes.Name = "_f1669_";
            this.dataGridViewUserAttributes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewUserAttributes.Size = new System.Drawing.Size(563, 287);
            this.dataGridViewUserAttributes.TabIndex = 10;
            this.dataGridViewUserAttributes.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewTable_CellBeginEdit);
            this.dataGridViewUserAttributes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._f15ea_);
            this.dataGridViewUserAttributes.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTable_CellEndEdit);
            this.dataGridViewUserAttributes.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._f1614_);
            this.dataGridViewUserAttributes.SelectionChanged += new System.EventHandler(this._f1613_);
            this.dataGridViewUserAttributes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._f165f_);
            this.dataGridViewUserAttributes.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this._f1660_);
            // 
            // UserAttribute
            // 
            this.UserAttribute.HeaderText = "~ColumnHeaderAttribute";
            this.UserAttribute.Name = "UserAttribute";
            // 
            // UserValue
            // 
            this.UserValue.HeaderText = "~ColumnHeaderValue";
            this.UserValue.Name = "UserValue";
            // 
            // DisplayUserItem
            // 
            this.DisplayUserItem.HeaderText = "~DoDisplay";
            this.DisplayUserItem.Name = "DisplayUserItem";
            this.DisplayUserItem.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DisplayUserItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // UserComment
            // 
            this.UserComment.HeaderText = "~ColumnHeaderComment";
            this.UserComment.Name = "UserComment";
            // 
            // tabPageDrawing
            // 
            this.tabPageDrawing.Controls.Add(this.groupBoxFillMode);
            this.tabPageDrawing.Controls.Add(this.checkBoxHatching);
            this.tabPageDrawing.Controls.Add(this.groupBoxHatching);
            this.tabPageDrawing.Controls.Add(this.checkBoxLineColor);
            this.tabPageDrawing.Controls.Add(this.labelColor);
            this.tabPageDrawing.Controls.Add(this.groupBoxRotation);
            this.tabPageDrawing.Controls.Add(this.groupBoxPosition);
            this.tabPageDrawing.Controls.Add(this.groupBoxImageLocation);
            this.tabPageDrawing.Controls.Add(this.groupBoxScale);
            this.tabPageDrawing.Controls.Add(this.groupBoxSize);
            this.tabPageDrawing.Controls.Add(this.labelLineEndCap);
            this.tabPageDrawing.Controls.Add(this.labelLineStartCap);
            this.tabPageDrawing.Controls.Add(this.labelLineWidth);
            this.tabPageDrawing.Controls.Add(this.labelLineStyle);
            this.tabPageDrawing.Controls.Add(this.checkBoxFillColor);
            this.tabPageDrawing.Controls.Add(this.groupBoxArc);
            this.tabPageDrawing.Controls.Add(this.buttonReset);
            this.tabPageDrawing.Controls.Add(this.endCapControl);
            this.tabPageDrawing.Controls.Add(this.startCapControl);
            this.tabPageDrawing.Controls.Add(this.lineWidthControl);
            this.tabPageDrawing.Controls.Add(this.lineStyleControl);
            this.tabPageDrawing.Controls.Add(this.groupBoxLineColor);
            this.tabPageDrawing.Controls.Add(this.groupBoxFillColor);
            this.tabPageDrawing.Location = new System.Drawing.Point(4, 22);
            this.tabPageDrawing.Name = "_f1674_";
            this.tabPageDrawing.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDrawing.Size = new System.Drawing.Size(563, 315);
            this.tabPageDrawing.TabIndex = 4;
            this.tabPageDrawing.Text = "~TabDrawingProperties";
            this.tabPageDrawing.UseVisualStyleBackColor = true;
            // 
            // groupBoxFillMode
            // 
            this.groupBoxFillMode.Controls.Add(this.radioButtonSector);
            this.groupBoxFillMode.Controls.Add(this.radioButtonPie);
            this.groupBoxFillMode.Location = new System.Drawing.Point(444, 158);
            this.groupBoxFillMode.Name = "_f12d0_";
            this.groupBoxFillMode.Size = new System.Drawing.Size(113, 50);
            this.groupBoxFillMode.TabIndex = 11;
            this.groupBoxFillMode.TabStop = false;
            this.groupBoxFillMode.Text = "~TitleFillMode";
            // 
            // radioButtonSector
            // 
            this.radioButtonSector.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonSector.Image = global::FluidTools.Properties.Resources.filled_arc_sector;
            this.radioButtonSector.Location = new System.Drawing.Point(59, 19);
            this.radioButtonSector.Name = "_f12d1_";
            this.radioButtonSector.Size = new System.Drawing.Size(48, 25);
            this.radioButtonSector.TabIndex = 1;
            this.radioButtonSector.UseVisualStyleBackColor = true;
            this.radioButtonSector.CheckedChanged += new System.EventHandler(this.radioButtonFillMode_CheckedChanged);
            // 
            // radioButtonPie
            // 
            this.radioButtonPie.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonPie.Image = global::FluidTools.Properties.Resources.filled_arc_pie;
            this.radioButtonPie.Location = new System.Drawing.Point(6, 19);
            this.radioButtonPie.Name = "_f12d2_";
            this.radioButtonPie.Size = new System.Drawing.Size(48, 25);
            this.radioButtonPie.TabIndex = 0;
            this.radioButtonPie.UseVisualStyleBackColor = true;
            this.radioButtonPie.CheckedChanged += new System.EventHandler(this.radioButtonFillMode_CheckedChanged);
            // 
            // checkBoxHatching
            // 
            this.checkBoxHatching.AutoSize = true;
            this.checkBoxHatching.Location = new System.Drawing.Point(306, 134);
            this.checkBoxHatching.Name = "_f12cb_";
            this.checkBoxHatching.Size = new System.Drawing.Size(96, 17);
            this.checkBoxHatching.TabIndex = 10;
            this.checkBoxHatching.Text = "~TitleHatching";
            this.checkBoxHatching.UseVisualStyleBackColor = true;
            this.checkBoxHatching.CheckedChanged += new System.EventHandler(this.checkBoxHatching_CheckedChanged);
            // 
            // groupBoxHatching
            // 
            this.groupBoxHatching.Controls.Add(this.checkBoxScaleAndRotateHatching);
            this.groupBoxHatching.Controls.Add(this.hatchingControl);
            this.groupBoxHatching.Location = new System.Drawing.Point(298, 135);
            this.groupBoxHatching.Name = "_f12ce_";
            this.groupBoxHatching.Size = new System.Drawing.Size(140, 73);
            this.groupBoxHatching.TabIndex = 9;
            this.groupBoxHatching.TabStop = false;
            // 
            // checkBoxScaleAndRotateHatching
            // 
            this.checkBoxScaleAndRotateHatching.AutoSize = true;
            this.checkBoxScaleAndRotateHatching.Location = new System.Drawing.Point(6, 22);
            this.checkBoxScaleAndRotateHatching.Name = "_f16ea_";
            this.checkBoxScaleAndRotateHatching.Size = new System.Drawing.Size(185, 17);
            this.checkBoxScaleAndRotateHatching.TabIndex = 1;
            this.checkBoxScaleAndRotateHatching.Text = "~OptionScaleAndRotateHatching";
            this.checkBoxScaleAndRotateHatching.UseVisualStyleBackColor = true;
            this.checkBoxScaleAndRotateHatching.CheckedChanged += new System.EventHandler(this.checkBoxScaleAndRotateHatching_CheckedChanged);
            // 
            // hatchingControl
            // 
            this.hatchingControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            hatchingSettings1.Angle = 45D;
            hatchingSettings1._f3ed3_ = -45D;
            hatchingSettings1._f3ed7_ = false;
            hatchingSettings1.LineColor = System.Drawing.Color.Black;
            hatchingSettings1.LineColor2 = System.Drawing.Color.Black;
            hatchingSettings1.LineStyle = GalriVia.LineStyle.STY_STDLINE;
            hatchingSettings1._f3ed0_ = GalriVia.LineStyle.STY_STDLINE;
            hatchingSettings1._f3ed1_ = 0.6;
            hatchingSettings1._f3ed2_ = 0.6;
            hatchingSettings1.Spacing = 5D;
            hatchingSettings1._f3ed4_ = 5D;
            hatchingSettings1._f3ed5_ = "mm";
            hatchingSettings1._f3ed6_ = "mm";
            this.hatchingControl.HatchingSettings = hatchingSettings1;
            this.hatchingControl.Location = new System.Drawing.Point(6, 45);
            this.hatchingControl.Name = "_f12cf_";
            this.hatchingControl.Size = new System.Drawing.Size(128, 21);
            this.hatchingControl.TabIndex = 0;
            // 
            // checkBoxLineColor
            // 
            this.checkBoxLineColor.AutoSize = true;
            this.checkBoxLineColor.Location = new System.Drawing.Point(14, 158);
            this.checkBoxLineColor.Name = "_f3a9_";
            this.checkBoxLineColor.Size = new System.Drawing.Size(111, 17);
            this.checkBoxLineColor.TabIndex = 6;
            this.checkBoxLineColor.Text = "~DoOverrideColor";
            this.checkBoxLineColor.UseVisualStyleBackColor = true;
            this.checkBoxLineColor.CheckedChanged += new System.EventHandler(this.checkBoxLineColor_CheckedChanged);
            // 
            // labelColor
            // 
            this.labelColor.AutoSize = true;
            this.labelColor.Location = new System.Drawing.Point(234, 135);
            this.labelColor.Name = "_f23c_";
            this.labelColor.Size = new System.Drawing.Size(64, 13);
            this.labelColor.TabIndex = 19;
            this.labelColor.Text = "~LabelColor";
            this.labelColor.Visible = false;
            // 
            // groupBoxRotation
            // 
            this.groupBoxRotation.Controls.Add(this.textBoxRotation);
            this.groupBoxRotation.Controls.Add(this.labelRotationDegrees);
            this.groupBoxRotation.Location = new System.Drawing.Point(234, 80);
            this.groupBoxRotation.Name = "_f16a9_";
            this.groupBoxRotation.Size = new System.Drawing.Size(241, 42);
            this.groupBoxRotation.TabIndex = 4;
            this.groupBoxRotation.TabStop = false;
            this.groupBoxRotation.Text = "~LabelRotation";
            // 
            // textBoxRotation
            // 
            this.textBoxRotation.Location = new System.Drawing.Point(28, 15);
            this.textBoxRotation.Name = "_f279_";
            this.textBoxRotation.Size = new System.Drawing.Size(77, 20);
            this.textBoxRotation.TabIndex = 0;
            this.textBoxRotation.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // labelRotationDegrees
            // 
            this.labelRotationDegrees.AutoSize = true;
            this.labelRotationDegrees.Location = new System.Drawing.Point(111, 18);
            this.labelRotationDegrees.Name = "_f16aa_";
            this.labelRotationDegrees.Size = new System.Drawing.Size(90, 13);
            this.labelRotationDegrees.TabIndex = 1;
            this.labelRotationDegrees.Text = "~AngularDegrees";
            // 
            // groupBoxPosition
            // 
            this.groupBoxPosition.Controls.Add(this.comboBoxTopUnit);
            this.groupBoxPosition.Controls.Add(this.comboBoxLeftUnit);
            this.groupBoxPosition.Controls.Add(this.labelTop);
            this.groupBoxPosition.Controls.Add(this.labelLeft);
            this.groupBoxPosition.Controls.Add(this.textBoxLeft);
            this.groupBoxPosition.Controls.Add(this.textBoxTop);
            this.groupBoxPosition.Location = new System.Drawing.Point(6, 6);
            this.groupBoxPosition.Name = "_f16a3_";
            this.groupBoxPosition.Size = new System.Drawing.Size(222, 68);
            this.groupBoxPosition.TabIndex = 0;
            this.groupBoxPosition.TabStop = false;
            this.groupBoxPosition.Text = "~LabelPosition";
            // 
            // comboBoxTopUnit
            // 
            this.comboBoxTopUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTopUnit.FormattingEnabled = true;
            this.comboBoxTopUnit.Location = new System.Drawing.Point(172, 41);
            this.comboBoxTopUnit.Name = "_f16af_";
            this.comboBoxTopUnit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTopUnit.TabIndex = 5;
            // 
            // comboBoxLeftUnit
            // 
            this.comboBoxLeftUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeftUnit.FormattingEnabled = true;
            this.comboBoxLeftUnit.Location = new System.Drawing.Point(172, 15);
            this.comboBoxLeftUnit.Name = "_f16b0_";
            this.comboBoxLeftUnit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxLeftUnit.TabIndex = 2;
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(6, 44);
            this.labelTop.Name = "_f16a4_";
            this.labelTop.Size = new System.Drawing.Size(59, 13);
            this.labelTop.TabIndex = 3;
            this.labelTop.Text = "~LabelTop";
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Location = new System.Drawing.Point(6, 18);
            this.labelLeft.Name = "_f16a5_";
            this.labelLeft.Size = new System.Drawing.Size(58, 13);
            this.labelLeft.TabIndex = 0;
            this.labelLeft.Text = "~LabelLeft";
            // 
            // textBoxLeft
            // 
            this.textBoxLeft.Location = new System.Drawing.Point(99, 15);
            this.textBoxLeft.Name = "_f16a6_";
            this.textBoxLeft.Size = new System.Drawing.Size(67, 20);
            this.textBoxLeft.TabIndex = 1;
            this.textBoxLeft.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // textBoxTop
            // 
            this.textBoxTop.Location = new System.Drawing.Point(99, 41);
            this.textBoxTop.Name = "_f16a7_";
            this.textBoxTop.Size = new System.Drawing.Size(67, 20);
            this.textBoxTop.TabIndex = 4;
            this.textBoxTop.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // groupBoxImageLocation
            // 
            this.groupBoxImageLocation.Controls.Add(this.radioButtonForeground);
            this.groupBoxImageLocation.Controls.Add(this.radioButtonBackground);
            this.groupBoxImageLocation.Location = new System.Drawing.Point(6, 272);
            this.groupBoxImageLocation.Name = "_f12b2_";
            this.groupBoxImageLocation.Size = new System.Drawing.Size(427, 38);
            this.groupBoxImageLocation.TabIndex = 20;
            this.groupBoxImageLocation.TabStop = false;
            // 
            // radioButtonForeground
            // 
            this.radioButtonForeground.AutoSize = true;
            this.radioButtonForeground.Location = new System.Drawing.Point(218, 14);
            this.radioButtonForeground.Name = "_f12b3_";
            this.radioButtonForeground.Size = new System.Drawing.Size(187, 17);
            this.radioButtonForeground.TabIndex = 1;
            this.radioButtonForeground.TabStop = true;
            this.radioButtonForeground.Text = "~OptionImageLocationForeground";
            this.radioButtonForeground.UseVisualStyleBackColor = true;
            // 
            // radioButtonBackground
            // 
            this.radioButtonBackground.AutoSize = true;
            this.radioButtonBackground.Location = new System.Drawing.Point(9, 14);
            this.radioButtonBackground.Name = "_f12b4_";
            this.radioButtonBackground.Size = new System.Drawing.Size(191, 17);
            this.radioButtonBackground.TabIndex = 0;
            this.radioButtonBackground.TabStop = true;
            this.radioButtonBackground.Text = "~OptionImageLocationBackground";
            this.radioButtonBackground.UseVisualStyleBackColor = true;
            // 
            // groupBoxScale
            // 
            this.groupBoxScale.Controls.Add(this.labelScaleY);
            this.groupBoxScale.Controls.Add(this.labelScaleX);
            this.groupBoxScale.Controls.Add(this.textBoxScaleX);
            this.groupBoxScale.Controls.Add(this.textBoxScaleY);
            this.groupBoxScale.Location = new System.Drawing.Point(234, 6);
            this.groupBoxScale.Name = "_f12b7_";
            this.groupBoxScale.Size = new System.Drawing.Size(111, 68);
            this.groupBoxScale.TabIndex = 1;
            this.groupBoxScale.TabStop = false;
            this.groupBoxScale.Text = "~LabelScale";
            // 
            // labelScaleY
            // 
            this.labelScaleY.AutoSize = true;
            this.labelScaleY.Location = new System.Drawing.Point(6, 44);
            this.labelScaleY.Name = "_f16ab_";
            this.labelScaleY.Size = new System.Drawing.Size(12, 13);
            this.labelScaleY.TabIndex = 2;
            this.labelScaleY.Text = "y";
            // 
            // labelScaleX
            // 
            this.labelScaleX.AutoSize = true;
            this.labelScaleX.Location = new System.Drawing.Point(6, 18);
            this.labelScaleX.Name = "_f16ac_";
            this.labelScaleX.Size = new System.Drawing.Size(12, 13);
            this.labelScaleX.TabIndex = 0;
            this.labelScaleX.Text = "x";
            // 
            // textBoxScaleX
            // 
            this.textBoxScaleX.Location = new System.Drawing.Point(28, 15);
            this.textBoxScaleX.Name = "_f275_";
            this.textBoxScaleX.Size = new System.Drawing.Size(77, 20);
            this.textBoxScaleX.TabIndex = 1;
            this.textBoxScaleX.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // textBoxScaleY
            // 
            this.textBoxScaleY.Location = new System.Drawing.Point(28, 41);
            this.textBoxScaleY.Name = "_f276_";
            this.textBoxScaleY.Size = new System.Drawing.Size(77, 20);
            this.textBoxScaleY.TabIndex = 3;
            this.textBoxScaleY.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // groupBoxSize
            // 
            this.groupBoxSize.Controls.Add(this.comboBoxHeightUnit);
            this.groupBoxSize.Controls.Add(this.comboBoxWidthUnit);
            this.groupBoxSize.Controls.Add(this.labelHeight);
            this.groupBoxSize.Controls.Add(this.labelWidth);
            this.groupBoxSize.Controls.Add(this.textBoxWidth);
            this.groupBoxSize.Controls.Add(this.textBoxHeight);
            this.groupBoxSize.Location = new System.Drawing.Point(6, 80);
            this.groupBoxSize.Name = "_f1699_";
            this.groupBoxSize.Size = new System.Drawing.Size(222, 68);
            this.groupBoxSize.TabIndex = 3;
            this.groupBoxSize.TabStop = false;
            this.groupBoxSize.Text = "~LabelSize";
            // 
            // comboBoxHeightUnit
            // 
            this.comboBoxHeightUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHeightUnit.FormattingEnabled = true;
            this.comboBoxHeightUnit.Location = new System.Drawing.Point(172, 40);
            this.comboBoxHeightUnit.Name = "_f16b1_";
            this.comboBoxHeightUnit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxHeightUnit.TabIndex = 5;
            this.comboBoxHeightUnit.SelectedIndexChanged += new System.EventHandler(this._f39c_);
            // 
            // comboBoxWidthUnit
            // 
            this.comboBoxWidthUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWidthUnit.FormattingEnabled = true;
            this.comboBoxWidthUnit.Location = new System.Drawing.Point(172, 15);
            this.comboBoxWidthUnit.Name = "_f16b2_";
            this.comboBoxWidthUnit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxWidthUnit.TabIndex = 2;
            this.comboBoxWidthUnit.SelectedIndexChanged += new System.EventHandler(this._f39c_);
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new System.Drawing.Point(6, 44);
            this.labelHeight.Name = "_f169a_";
            this.labelHeight.Size = new System.Drawing.Size(71, 13);
            this.labelHeight.TabIndex = 3;
            this.labelHeight.Text = "~LabelHeight";
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(6, 18);
            this.labelWidth.Name = "_f169b_";
            this.labelWidth.Size = new System.Drawing.Size(68, 13);
            this.labelWidth.TabIndex = 0;
            this.labelWidth.Text = "~LabelWidth";
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.Location = new System.Drawing.Point(99, 15);
            this.textBoxWidth.Name = "_f169c_";
            this.textBoxWidth.Size = new System.Drawing.Size(67, 20);
            this.textBoxWidth.TabIndex = 1;
            this.textBoxWidth.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Location = new System.Drawing.Point(99, 41);
            this.textBoxHeight.Name = "_f169d_";
            this.textBoxHeight.Size = new System.Drawing.Size(67, 20);
            this.textBoxHeight.TabIndex = 4;
            this.textBoxHeight.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // labelLineEndCap
            // 
            this.labelLineEndCap.AutoSize = true;
            this.labelLineEndCap.Location = new System.Drawing.Point(313, 252);
            this.labelLineEndCap.Name = "_f12b0_";
            this.labelLineEndCap.Size = new System.Drawing.Size(98, 13);
            this.labelLineEndCap.TabIndex = 18;
            this.labelLineEndCap.Text = "~LabelLineEndCap";
            // 
            // labelLineStartCap
            // 
            this.labelLineStartCap.AutoSize = true;
            this.labelLineStartCap.Location = new System.Drawing.Point(313, 225);
            this.labelLineStartCap.Name = "_f12b1_";
            this.labelLineStartCap.Size = new System.Drawing.Size(101, 13);
            this.labelLineStartCap.TabIndex = 14;
            this.labelLineStartCap.Text = "~LabelLineStartCap";
            // 
            // labelLineWidth
            // 
            this.labelLineWidth.AutoSize = true;
            this.labelLineWidth.Location = new System.Drawing.Point(33, 252);
            this.labelLineWidth.Name = "_f16a8_";
            this.labelLineWidth.Size = new System.Drawing.Size(88, 13);
            this.labelLineWidth.TabIndex = 16;
            this.labelLineWidth.Text = "~LabelLineWidth";
            // 
            // labelLineStyle
            // 
            this.labelLineStyle.AutoSize = true;
            this.labelLineStyle.Location = new System.Drawing.Point(33, 225);
            this.labelLineStyle.Name = "_f12b6_";
            this.labelLineStyle.Size = new System.Drawing.Size(83, 13);
            this.labelLineStyle.TabIndex = 12;
            this.labelLineStyle.Text = "~LabelLineStyle";
            // 
            // checkBoxFillColor
            // 
            this.checkBoxFillColor.AutoSize = true;
            this.checkBoxFillColor.Location = new System.Drawing.Point(160, 158);
            this.checkBoxFillColor.Name = "_f12b5_";
            this.checkBoxFillColor.Size = new System.Drawing.Size(113, 17);
            this.checkBoxFillColor.TabIndex = 8;
            this.checkBoxFillColor.Text = "~FillAreaWithColor";
            this.checkBoxFillColor.UseVisualStyleBackColor = true;
            this.checkBoxFillColor.CheckedChanged += new System.EventHandler(this.LineColorChanged);
            // 
            // groupBoxArc
            // 
            this.groupBoxArc.Controls.Add(this._f89f_);
            this.groupBoxArc.Controls.Add(this._f277_);
            this.groupBoxArc.Controls.Add(this.textBoxArcEnd);
            this.groupBoxArc.Controls.Add(this.textBoxArcStart);
            this.groupBoxArc.Controls.Add(this.labelArcEndingAngle);
            this.groupBoxArc.Controls.Add(this.labelArcStartingAngle);
            this.groupBoxArc.Location = new System.Drawing.Point(351, 6);
            this.groupBoxArc.Name = "_f12ae_";
            this.groupBoxArc.Size = new System.Drawing.Size(206, 68);
            this.groupBoxArc.TabIndex = 2;
            this.groupBoxArc.TabStop = false;
            this.groupBoxArc.Text = "~MathArc";
            // 
            // _f89f_
            // 
            this._f89f_.AutoSize = true;
            this._f89f_.Location = new System.Drawing.Point(159, 44);
            this._f89f_.Name = "_f89f_";
            this._f89f_.Size = new System.Drawing.Size(90, 13);
            this._f89f_.TabIndex = 5;
            this._f89f_.Text = "~AngularDegrees";
            // 
            // _f277_
            // 
            this._f277_.AutoSize = true;
            this._f277_.Location = new System.Drawing.Point(159, 18);
            this._f277_.Name = "_f277_";
            this._f277_.Size = new System.Drawing.Size(90, 13);
            this._f277_.TabIndex = 4;
            this._f277_.Text = "~AngularDegrees";
            // 
            // textBoxArcEnd
            // 
            this.textBoxArcEnd.Location = new System.Drawing.Point(98, 41);
            this.textBoxArcEnd.Name = "_f12ab_";
            this.textBoxArcEnd.Size = new System.Drawing.Size(55, 20);
            this.textBoxArcEnd.TabIndex = 3;
            this.textBoxArcEnd.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // textBoxArcStart
            // 
            this.textBoxArcStart.Location = new System.Drawing.Point(98, 15);
            this.textBoxArcStart.Name = "_f12ad_";
            this.textBoxArcStart.Size = new System.Drawing.Size(55, 20);
            this.textBoxArcStart.TabIndex = 1;
            this.textBoxArcStart.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // labelArcEndingAngle
            // 
            this.labelArcEndingAngle.AutoSize = true;
            this.labelArcEndingAngle.Location = new System.Drawing.Point(6, 44);
            this.labelArcEndingAngle.Name = "_f16ad_";
            this.labelArcEndingAngle.Size = new System.Drawing.Size(90, 13);
            this.labelArcEndingAngle.TabIndex = 2;
            this.labelArcEndingAngle.Text = "~ArcEndingAngle";
            // 
            // labelArcStartingAngle
            // 
            this.labelArcStartingAngle.AutoSize = true;
            this.labelArcStartingAngle.Location = new System.Drawing.Point(6, 18);
            this.labelArcStartingAngle.Name = "_f16ae_";
            this.labelArcStartingAngle.Size = new System.Drawing.Size(93, 13);
            this.labelArcStartingAngle.TabIndex = 0;
            this.labelArcStartingAngle.Text = "~ArcStartingAngle";
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(439, 284);
            this.buttonReset.Name = "_f26a_";
            this.buttonReset.Size = new System.Drawing.Size(118, 23);
            this.buttonReset.TabIndex = 21;
            this.buttonReset.Text = "~ButtonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // endCapControl
            // 
            this.endCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
            this.endCapControl.Location = new System.Drawing.Point(423, 249);
            this.endCapControl.Name = "_f12af_";
            this.endCapControl.Size = new System.Drawing.Size(128, 21);
            this.endCapControl.TabIndex = 19;
            // 
            // startCapControl
            // 
            this.startCapControl.cap = GalriVia.LineEndCap.CAP_NONE;
            this.startCapControl.Location = new System.Drawing.Point(423, 222);
            this.startCapControl.Name = "_f12ac_";
            this.startCapControl.Size = new System.Drawing.Size(128, 21);
            this.startCapControl.TabIndex = 15;
            // 
            // lineWidthControl
            // 
            this.lineWidthControl.Location = new System.Drawing.Point(157, 249);
            this.lineWidthControl.Name = "_f3a8_";
            this.lineWidthControl.Size = new System.Drawing.Size(128, 21);
            this.lineWidthControl.TabIndex = 17;
            this.lineWidthControl.thickness = 0D;
            // 
            // lineStyleControl
            // 
            this.lineStyleControl.Location = new System.Drawing.Point(157, 222);
            this.lineStyleControl.Name = "_f3a7_";
            this.lineStyleControl.Size = new System.Drawing.Size(128, 21);
            this.lineStyleControl.style = GalriVia.LineStyle.STY_STDLINE;
            this.lineStyleControl.TabIndex = 13;
            // 
            // groupBoxLineColor
            // 
            this.groupBoxLineColor.Controls.Add(this.colorControl);
            this.groupBoxLineColor.Location = new System.Drawing.Point(6, 158);
            this.groupBoxLineColor.Name = "_f12cc_";
            this.groupBoxLineColor.Size = new System.Drawing.Size(140, 50);
            this.groupBoxLineColor.TabIndex = 5;
            this.groupBoxLineColor.TabStop = false;
            // 
            // colorControl
            // 
            this.colorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorControl.color = System.Drawing.Color.Black;
            this.colorControl.Location = new System.Drawing.Point(6, 22);
            this.colorControl.Name = "_f3a6_";
            this.colorControl.Size = new System.Drawing.Size(128, 21);
            this.colorControl.TabIndex = 6;
            // 
            // groupBoxFillColor
            // 
            this.groupBoxFillColor.Controls.Add(this.colorControlFill);
            this.groupBoxFillColor.Location = new System.Drawing.Point(152, 158);
            this.groupBoxFillColor.Name = "_f16e2_";
            this.groupBoxFillColor.Size = new System.Drawing.Size(140, 50);
            this.groupBoxFillColor.TabIndex = 7;
            this.groupBoxFillColor.TabStop = false;
            // 
            // colorControlFill
            // 
            this.colorControlFill.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorControlFill.color = System.Drawing.Color.Black;
            this.colorControlFill.Location = new System.Drawing.Point(6, 22);
            this.colorControlFill.Name = "_f12ca_";
            this.colorControlFill.Size = new System.Drawing.Size(128, 21);
            this.colorControlFill.TabIndex = 8;
            // 
            // tabPageImage
            // 
            this.tabPageImage.Controls.Add(this.groupBoxImage);
            this.tabPageImage.Location = new System.Drawing.Point(4, 22);
            this.tabPageImage.Name = "_f1698_";
            this.tabPageImage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImage.Size = new System.Drawing.Size(563, 315);
            this.tabPageImage.TabIndex = 9;
            this.tabPageImage.Text = "~ImagePicture";
            this.tabPageImage.UseVisualStyleBackColor = true;
            // 
            // groupBoxImage
            // 
            this.groupBoxImage.Controls.Add(this.buttonBrowseImage);
            this.groupBoxImage.Controls.Add(this.labelFile);
            this.groupBoxImage.Controls.Add(this.checkBoxExternalLink);
            this.groupBoxImage.Controls.Add(this.textBoxImageLink);
            this.groupBoxImage.Location = new System.Drawing.Point(6, 6);
            this.groupBoxImage.Name = "_f169e_";
            this.groupBoxImage.Size = new System.Drawing.Size(551, 77);
            this.groupBoxImage.TabIndex = 0;
            this.groupBoxImage.TabStop = false;
            this.groupBoxImage.Text = "~ImagePicture";
            // 
            // buttonBrowseImage
            // 
            this.buttonBrowseImage.Location = new System.Drawing.Point(453, 45);
            this.buttonBrowseImage.Name = "_f169f_";
            this.buttonBrowseImage.Size = new System.Drawing.Size(92, 23);
            this.buttonBrowseImage.TabIndex = 3;
            this.buttonBrowseImage.Text = "~ButtonBrowse";
            this.buttonBrowseImage.UseVisualStyleBackColor = true;
            this.buttonBrowseImage.Click += new System.EventHandler(this.buttonBrowseImage_Click);
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(6, 22);
            this.labelFile.Name = "_f16a0_";
            this.labelFile.Size = new System.Drawing.Size(56, 13);
            this.labelFile.TabIndex = 0;
            this.labelFile.Text = "~LabelFile";
            // 
            // checkBoxExternalLink
            // 
            this.checkBoxExternalLink.AutoSize = true;
            this.checkBoxExternalLink.Location = new System.Drawing.Point(9, 49);
            this.checkBoxExternalLink.Name = "_f16a1_";
            this.checkBoxExternalLink.Size = new System.Drawing.Size(99, 17);
            this.checkBoxExternalLink.TabIndex = 2;
            this.checkBoxExternalLink.Text = "~IsExternalLink";
            this.checkBoxExternalLink.UseVisualStyleBackColor = true;
            this.checkBoxExternalLink.CheckedChanged += new System.EventHandler(this.checkBoxExternalLink_CheckedChanged);
            // 
            // textBoxImageLink
            // 
            this.textBoxImageLink.Location = new System.Drawing.Point(66, 19);
            this.textBoxImageLink.Name = "_f16a2_";
            this.textBoxImageLink.Size = new System.Drawing.Size(479, 20);
            this.textBoxImageLink.TabIndex = 1;
            this.textBoxImageLink.TextChanged += new System.EventHandler(this.textBoxImageLink_TextChanged);
            // 
            // tabPageEventHandlers
            // 
            this.tabPageEventHandlers.Controls.Add(this.comboBoxMouseOverAction);
            this.tabPageEventHandlers.Controls.Add(this.comboBoxRightDoubleClickAction);
            this.tabPageEventHandlers.Controls.Add(this.comboBoxRightClickAction);
            this.tabPageEventHandlers.Controls.Add(this.comboBoxLeftDoubleClickAction);
            this.tabPageEventHandlers.Controls.Add(this.comboBoxLeftClickAction);
            this.tabPageEventHandlers.Controls.Add(this._f2c5_);
            this.tabPageEventHandlers.Controls.Add(this.buttonBrowseMouseOverTarget);
            this.tabPageEventHandlers.Controls.Add(this.textBoxMouseOverTarget);
            this.tabPageEventHandlers.Controls.Add(this.buttonBrowseRightDoubleClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.textBoxRightDoubleClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.buttonBrowseRightClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.textBoxRightClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.buttonBrowseLeftDoubleClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.textBoxLeftDoubleClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.buttonBrowseLeftClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.textBoxLeftClickTarget);
            this.tabPageEventHandlers.Controls.Add(this.labelMouseOver);
            this.tabPageEventHandlers.Controls.Add(this._f2cf_);
            this.tabPageEventHandlers.Controls.Add(this.labelRightMouseClick);
            this.tabPageEventHandlers.Controls.Add(this._f2ca_);
            this.tabPageEventHandlers.Controls.Add(this._f2c8_);
            this.tabPageEventHandlers.Controls.Add(this.labelProductCatalogue);
            this.tabPageEventHandlers.Controls.Add(this.labelCustomTranslations);
            this.tabPageEventHandlers.Location = new System.Drawing.Point(4, 22);
            this.tabPageEventHandlers.Name = "_f1677_";
            this.tabPageEventHandlers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEventHandlers.Size = new System.Drawing.Size(563, 315);
            this.tabPageEventHandlers.TabIndex = 5;
            this.tabPageEventHandlers.Text = "~TabEventHandlers";
            this.tabPageEventHandlers.UseVisualStyleBackColor = true;
            // 
            // comboBoxMouseOverAction
            // 
            this.comboBoxMouseOverAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMouseOverAction.FormattingEnabled = true;
            this.comboBoxMouseOverAction.Location = new System.Drawing.Point(143, 198);
            this.comboBoxMouseOverAction.Name = "_f1682_";
            this.comboBoxMouseOverAction.Size = new System.Drawing.Size(140, 21);
            this.comboBoxMouseOverAction.TabIndex = 20;
            // 
            // comboBoxRightDoubleClickAction
            // 
            this.comboBoxRightDoubleClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRightDoubleClickAction.FormattingEnabled = true;
            this.comboBoxRightDoubleClickAction.Location = new System.Drawing.Point(143, 161);
            this.comboBoxRightDoubleClickAction.Name = "_f1683_";
            this.comboBoxRightDoubleClickAction.Size = new System.Drawing.Size(140, 21);
            this.comboBoxRightDoubleClickAction.TabIndex = 16;
            // 
            // comboBoxRightClickAction
            // 
            this.comboBoxRightClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRightClickAction.FormattingEnabled = true;
            this.comboBoxRightClickAction.Location = new System.Drawing.Point(143, 124);
            this.comboBoxRightClickAction.Name = "_f1684_";
            this.comboBoxRightClickAction.Size = new System.Drawing.Size(140, 21);
            this.comboBoxRightClickAction.TabIndex = 12;
            // 
            // comboBoxLeftDoubleClickAction
            // 
            this.comboBoxLeftDoubleClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeftDoubleClickAction.FormattingEnabled = true;
            this.comboBoxLeftDoubleClickAction.Location = new System.Drawing.Point(143, 87);
            this.comboBoxLeftDoubleClickAction.Name = "_f1685_";
            this.comboBoxLeftDoubleClickAction.Size = new System.Drawing.Size(140, 21);
            this.comboBoxLeftDoubleClickAction.TabIndex = 8;
            // 
            // comboBoxLeftClickAction
            // 
            this.comboBoxLeftClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLeftClickAction.FormattingEnabled = true;
            this.comboBoxLeftClickAction.Location = new System.Drawing.Point(143, 50);
            this.comboBoxLeftClickAction.Name = "_f1686_";
            this.comboBoxLeftClickAction.Size = new System.Drawing.Size(140, 21);
            this.comboBoxLeftClickAction.TabIndex = 4;
            // 
            // _f2c5_
            // 
            this._f2c5_.AutoSize = true;
            this._f2c5_.Location = new System.Drawing.Point(143, 13);
            this._f2c5_.Name = "_f2c5_";
            this._f2c5_.Size = new System.Drawing.Size(37, 13);
            this._f2c5_.TabIndex = 1;
            this._f2c5_.Text = "Action";
            // 
            // buttonBrowseMouseOverTarget
            // 
            this.buttonBrowseMouseOverTarget.Location = new System.Drawing.Point(495, 196);
            this.buttonBrowseMouseOverTarget.Name = "_f167a_";
            this.buttonBrowseMouseOverTarget.Size = new System.Drawing.Size(60, 23);
            this.buttonBrowseMouseOverTarget.TabIndex = 22;
            this.buttonBrowseMouseOverTarget.Text = "Browse...";
            this.buttonBrowseMouseOverTarget.UseVisualStyleBackColor = true;
            this.buttonBrowseMouseOverTarget.Click += new System.EventHandler(this.buttonBrowseMouseOverTarget_Click);
            // 
            // textBoxMouseOverTarget
            // 
            this.textBoxMouseOverTarget.Location = new System.Drawing.Point(294, 198);
            this.textBoxMouseOverTarget.Name = "_f167b_";
            this.textBoxMouseOverTarget.Size = new System.Drawing.Size(195, 20);
            this.textBoxMouseOverTarget.TabIndex = 21;
            // 
            // buttonBrowseRightDoubleClickTarget
            // 
            this.buttonBrowseRightDoubleClickTarget.Location = new System.Drawing.Point(495, 159);
            this.buttonBrowseRightDoubleClickTarget.Name = "_f167c_";
            this.buttonBrowseRightDoubleClickTarget.Size = new System.Drawing.Size(60, 23);
            this.buttonBrowseRightDoubleClickTarget.TabIndex = 18;
            this.buttonBrowseRightDoubleClickTarget.Text = "Browse...";
            this.buttonBrowseRightDoubleClickTarget.UseVisualStyleBackColor = true;
            this.buttonBrowseRightDoubleClickTarget.Click += new System.EventHandler(this.buttonBrowseRightDoubleClickTarget_Click);
            // 
            // textBoxRightDoubleClickTarget
            // 
            this.textBoxRightDoubleClickTarget.Location = new System.Drawing.Point(294, 161);
            this.textBoxRightDoubleClickTarget.Name = "_f167d_";
            this.textBoxRightDoubleClickTarget.Size = new System.Drawing.Size(195, 20);
            this.textBoxRightDoubleClickTarget.TabIndex = 17;
            // 
            // buttonBrowseRightClickTarget
            // 
            this.buttonBrowseRightClickTarget.Location = new System.Drawing.Point(495, 122);
            this.buttonBrowseRightClickTarget.Name = "_f167e_";
            this.buttonBrowseRightClickTarget.Size = new System.Drawing.Size(60, 23);
            this.buttonBrowseRightClickTarget.TabIndex = 14;
            this.buttonBrowseRightClickTarget.Text = "Browse...";
            this.buttonBrowseRightClickTarget.UseVisualStyleBackColor = true;
            this.buttonBrowseRightClickTarget.Click += new System.EventHandler(this.buttonBrowseRightClickTarget_Click);
            // 
            // textBoxRightClickTarget
            // 
            this.textBoxRightClickTarget.Location = new System.Drawing.Point(294, 124);
            this.textBoxRightClickTarget.Name = "_f167f_";
            this.textBoxRightClickTarget.Size = new System.Drawing.Size(195, 20);
            this.textBoxRightClickTarget.TabIndex = 13;
            // 
            // buttonBrowseLeftDoubleClickTarget
            // 
            this.buttonBrowseLeftDoubleClickTarget.Location = new System.Drawing.Point(495, 85);
            this.buttonBrowseLeftDoubleClickTarget.Name = "_f1680_";
            this.buttonBrowseLeftDoubleClickTarget.Size = new System.Drawing.Size(60, 23);
            this.buttonBrowseLeftDoubleClickTarget.TabIndex = 10;
            this.buttonBrowseLeftDoubleClickTarget.Text = "Browse...";
            this.buttonBrowseLeftDoubleClickTarget.UseVisualStyleBackColor = true;
            this.buttonBrowseLeftDoubleClickTarget.Click += new System.EventHandler(this.buttonBrowseLeftDoubleClickTarget_Click);
            // 
            // textBoxLeftDoubleClickTarget
            // 
            this.textBoxLeftDoubleClickTarget.Location = new System.Drawing.Point(294, 87);
            this.textBoxLeftDoubleClickTarget.Name = "_f1681_";
            this.textBoxLeftDoubleClickTarget.Size = new System.Drawing.Size(195, 20);
            this.textBoxLeftDoubleClickTarget.TabIndex = 9;
            // 
            // buttonBrowseLeftClickTarget
            // 
            this.buttonBrowseLeftClickTarget.Location = new System.Drawing.Point(495, 48);
            this.buttonBrowseLeftClickTarget.Name = "_f1678_";
            this.buttonBrowseLeftClickTarget.Size = new System.Drawing.Size(60, 23);
            this.buttonBrowseLeftClickTarget.TabIndex = 6;
            this.buttonBrowseLeftClickTarget.Text = "Browse...";
            this.buttonBrowseLeftClickTarget.UseVisualStyleBackColor = true;
            this.buttonBrowseLeftClickTarget.Click += new System.EventHandler(this.buttonBrowseLeftClickTarget_Click);
            // 
            // textBoxLeftClickTarget
            // 
            this.textBoxLeftClickTarget.Location = new System.Drawing.Point(294, 50);
            this.textBoxLeftClickTarget.Name = "_f1679_";
            this.textBoxLeftClickTarget.Size = new System.Drawing.Size(195, 20);
            this.textBoxLeftClickTarget.TabIndex = 5;
            // 
            // labelMouseOver
            // 
            this.labelMouseOver.AutoSize = true;
            this.labelMouseOver.Location = new System.Drawing.Point(3, 201);
            this.labelMouseOver.Name = "_f4c3_";
            this.labelMouseOver.Size = new System.Drawing.Size(65, 13);
            this.labelMouseOver.TabIndex = 19;
            this.labelMouseOver.Text = "Mouse Over";
            // 
            // _f2cf_
            // 
            this._f2cf_.AutoSize = true;
            this._f2cf_.Location = new System.Drawing.Point(3, 164);
            this._f2cf_.Name = "_f2cf_";
            this._f2cf_.Size = new System.Drawing.Size(130, 13);
            this._f2cf_.TabIndex = 15;
            this._f2cf_.Text = "Right Mouse Double Click";
            // 
            // labelRightMouseClick
            // 
            this.labelRightMouseClick.AutoSize = true;
            this.labelRightMouseClick.Location = new System.Drawing.Point(3, 127);
            this.labelRightMouseClick.Name = "_f4c1_";
            this.labelRightMouseClick.Size = new System.Drawing.Size(93, 13);
            this.labelRightMouseClick.TabIndex = 11;
            this.labelRightMouseClick.Text = "Right Mouse Click";
            // 
            // _f2ca_
            // 
            this._f2ca_.AutoSize = true;
            this._f2ca_.Location = new System.Drawing.Point(3, 90);
            this._f2ca_.Name = "_f2ca_";
            this._f2ca_.Size = new System.Drawing.Size(123, 13);
            this._f2ca_.TabIndex = 7;
            this._f2ca_.Text = "Left Mouse Double Click";
            // 
            // _f2c8_
            // 
            this._f2c8_.AutoSize = true;
            this._f2c8_.Location = new System.Drawing.Point(3, 53);
            this._f2c8_.Name = "_f2c8_";
            this._f2c8_.Size = new System.Drawing.Size(86, 13);
            this._f2c8_.TabIndex = 3;
            this._f2c8_.Text = "Left Mouse Click";
            // 
            // labelProductCatalogue
            // 
            this.labelProductCatalogue.AutoSize = true;
            this.labelProductCatalogue.Location = new System.Drawing.Point(294, 12);
            this.labelProductCatalogue.Name = "_f266_";
            this.labelProductCatalogue.Size = new System.Drawing.Size(91, 13);
            this.labelProductCatalogue.TabIndex = 2;
            this.labelProductCatalogue.Text = "Object Reference";
            // 
            // labelCustomTranslations
            // 
            this.labelCustomTranslations.AutoSize = true;
            this.labelCustomTranslations.Location = new System.Drawing.Point(4, 13);
            this.labelCustomTranslations.Name = "_f278_";
            this.labelCustomTranslations.Size = new System.Drawing.Size(35, 13);
            this.labelCustomTranslations.TabIndex = 0;
            this.labelCustomTranslations.Text = "Event";
            // 
            // tabPageConfigureValve
            // 
            this.tabPageConfigureValve.Controls.Add(this.groupBoxRightActuation);
            this.tabPageConfigureValve.Controls.Add(this.groupBoxLeftActuation);
            this.tabPageConfigureValve.Controls.Add(this._f26f_);
            this.tabPageConfigureValve.Location = new System.Drawing.Point(4, 22);
            this.tabPageConfigureValve.Name = "_f1687_";
            this.tabPageConfigureValve.Size = new System.Drawing.Size(563, 315);
            this.tabPageConfigureValve.TabIndex = 6;
            this.tabPageConfigureValve.Text = "~TabConfigureValve";
            this.tabPageConfigureValve.UseVisualStyleBackColor = true;
            // 
            // groupBoxRightActuation
            // 
            this.groupBoxRightActuation.Controls.Add(this.checkBoxRightPilotAirExhaust);
            this.groupBoxRightActuation.Controls.Add(this.checkBoxRightDuctedPilotAirExhaust);
            this.groupBoxRightActuation.Controls.Add(this.labelRightElectrically);
            this.groupBoxRightActuation.Controls.Add(this.checkBoxRightPneumaticSpring);
            this.groupBoxRightActuation.Controls.Add(this.checkBoxRightExternalSupply);
            this.groupBoxRightActuation.Controls.Add(this.comboBoxRightMechanical);
            this.groupBoxRightActuation.Controls.Add(this.labelRightPneumatically);
            this.groupBoxRightActuation.Controls.Add(this.comboBoxRightPneumaticOrElectric);
            this.groupBoxRightActuation.Controls.Add(this.labelRightMechanically);
            this.groupBoxRightActuation.Controls.Add(this.checkBoxRightPiloted);
            this.groupBoxRightActuation.Controls.Add(this.comboBoxRightManual);
            this.groupBoxRightActuation.Controls.Add(this.labelRightManually);
            this.groupBoxRightActuation.Controls.Add(this.checkBoxRightSpringReturned);
            this.groupBoxRightActuation.Location = new System.Drawing.Point(404, 6);
            this.groupBoxRightActuation.Name = "_f31d_";
            this.groupBoxRightActuation.Size = new System.Drawing.Size(157, 307);
            this.groupBoxRightActuation.TabIndex = 2;
            this.groupBoxRightActuation.TabStop = false;
            this.groupBoxRightActuation.Text = "~LabelRightActuation";
            // 
            // checkBoxRightPilotAirExhaust
            // 
            this.checkBoxRightPilotAirExhaust.AutoSize = true;
            this.checkBoxRightPilotAirExhaust.Location = new System.Drawing.Point(6, 285);
            this.checkBoxRightPilotAirExhaust.Name = "_f92a_";
            this.checkBoxRightPilotAirExhaust.Size = new System.Drawing.Size(134, 17);
            this.checkBoxRightPilotAirExhaust.TabIndex = 12;
            this.checkBoxRightPilotAirExhaust.Text = "~OptionPilotAirExhaust";
            this.checkBoxRightPilotAirExhaust.UseVisualStyleBackColor = true;
            this.checkBoxRightPilotAirExhaust.CheckedChanged += new System.EventHandler(this.checkBoxRightPilotAirExhaust_CheckedChanged);
            this.checkBoxRightPilotAirExhaust.EnabledChanged += new System.EventHandler(this.checkBoxRightPilotAirExhaust_EnabledChanged);
            // 
            // checkBoxRightDuctedPilotAirExhaust
            // 
            this.checkBoxRightDuctedPilotAirExhaust.AutoSize = true;
            this.checkBoxRightDuctedPilotAirExhaust.Location = new System.Drawing.Point(6, 262);
            this.checkBoxRightDuctedPilotAirExhaust.Name = "_f92b_";
            this.checkBoxRightDuctedPilotAirExhaust.Size = new System.Drawing.Size(169, 17);
            this.checkBoxRightDuctedPilotAirExhaust.TabIndex = 12;
            this.checkBoxRightDuctedPilotAirExhaust.Text = "~OptionDuctedPilotAirExhaust";
            this.checkBoxRightDuctedPilotAirExhaust.UseVisualStyleBackColor = true;
            this.checkBoxRightDuctedPilotAirExhaust.CheckedChanged += new System.EventHandler(this.checkBoxRightDuctedPilotAirExhaust_CheckedChanged);
            this.checkBoxRightDuctedPilotAirExhaust.EnabledChanged += new System.EventHandler(this.checkBoxRightDuctedPilotAirExhaust_EnabledChanged);
            // 
            // labelRightElectrically
            // 
            this.labelRightElectrically.AutoSize = true;
            this.labelRightElectrically.Location = new System.Drawing.Point(62, 135);
            this.labelRightElectrically.Name = "_f4ae_";
            this.labelRightElectrically.Size = new System.Drawing.Size(90, 13);
            this.labelRightElectrically.TabIndex = 6;
            this.labelRightElectrically.Text = "~LabelElectrically";
            // 
            // checkBoxRightPneumaticSpring
            // 
            this.checkBoxRightPneumaticSpring.AutoSize = true;
            this.checkBoxRightPneumaticSpring.Location = new System.Drawing.Point(6, 216);
            this.checkBoxRightPneumaticSpring.Name = "_f92c_";
            this.checkBoxRightPneumaticSpring.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxRightPneumaticSpring.Size = new System.Drawing.Size(144, 17);
            this.checkBoxRightPneumaticSpring.TabIndex = 9;
            this.checkBoxRightPneumaticSpring.Text = "~OptionPneumaticSpring";
            this.checkBoxRightPneumaticSpring.UseVisualStyleBackColor = true;
            this.checkBoxRightPneumaticSpring.CheckedChanged += new System.EventHandler(this.checkBoxRightPneumaticSpring_CheckedChanged);
            // 
            // checkBoxRightExternalSupply
            // 
            this.checkBoxRightExternalSupply.AutoSize = true;
            this.checkBoxRightExternalSupply.Location = new System.Drawing.Point(6, 239);
            this.checkBoxRightExternalSupply.Name = "_f92d_";
            this.checkBoxRightExternalSupply.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxRightExternalSupply.Size = new System.Drawing.Size(134, 17);
            this.checkBoxRightExternalSupply.TabIndex = 10;
            this.checkBoxRightExternalSupply.Text = "~OptionExternalSupply";
            this.checkBoxRightExternalSupply.UseVisualStyleBackColor = true;
            this.checkBoxRightExternalSupply.CheckedChanged += new System.EventHandler(this._f912_);
            this.checkBoxRightExternalSupply.EnabledChanged += new System.EventHandler(this.checkBoxRightExternalSupply_EnabledChanged);
            // 
            // comboBoxRightMechanical
            // 
            this.comboBoxRightMechanical.Location = new System.Drawing.Point(6, 71);
            this.comboBoxRightMechanical.Name = "_f92e_";
            this.comboBoxRightMechanical.SymDraw = null;
            this.comboBoxRightMechanical.Size = new System.Drawing.Size(50, 38);
            this.comboBoxRightMechanical.TabIndex = 2;
            // 
            // labelRightPneumatically
            // 
            this.labelRightPneumatically.AutoSize = true;
            this.labelRightPneumatically.Location = new System.Drawing.Point(62, 118);
            this.labelRightPneumatically.Name = "_f92f_";
            this.labelRightPneumatically.Size = new System.Drawing.Size(105, 13);
            this.labelRightPneumatically.TabIndex = 5;
            this.labelRightPneumatically.Text = "~LabelPneumatically";
            // 
            // comboBoxRightPneumaticOrElectric
            // 
            this.comboBoxRightPneumaticOrElectric.Location = new System.Drawing.Point(6, 115);
            this.comboBoxRightPneumaticOrElectric.Name = "_f930_";
            this.comboBoxRightPneumaticOrElectric.SymDraw = null;
            this.comboBoxRightPneumaticOrElectric.Size = new System.Drawing.Size(50, 38);
            this.comboBoxRightPneumaticOrElectric.TabIndex = 4;
            // 
            // labelRightMechanically
            // 
            this.labelRightMechanically.AutoSize = true;
            this.labelRightMechanically.Location = new System.Drawing.Point(62, 84);
            this.labelRightMechanically.Name = "_f4b3_";
            this.labelRightMechanically.Size = new System.Drawing.Size(102, 13);
            this.labelRightMechanically.TabIndex = 3;
            this.labelRightMechanically.Text = "~LabelMechanically";
            // 
            // checkBoxRightPiloted
            // 
            this.checkBoxRightPiloted.AutoSize = true;
            this.checkBoxRightPiloted.Location = new System.Drawing.Point(6, 193);
            this.checkBoxRightPiloted.Name = "_f931_";
            this.checkBoxRightPiloted.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxRightPiloted.Size = new System.Drawing.Size(96, 17);
            this.checkBoxRightPiloted.TabIndex = 8;
            this.checkBoxRightPiloted.Text = "~OptionPiloted";
            this.checkBoxRightPiloted.UseVisualStyleBackColor = true;
            this.checkBoxRightPiloted.CheckedChanged += new System.EventHandler(this.checkBoxRightPiloted_CheckedChanged);
            // 
            // comboBoxRightManual
            // 
            this.comboBoxRightManual.Location = new System.Drawing.Point(6, 27);
            this.comboBoxRightManual.Name = "_f932_";
            this.comboBoxRightManual.SymDraw = null;
            this.comboBoxRightManual.Size = new System.Drawing.Size(50, 38);
            this.comboBoxRightManual.TabIndex = 0;
            // 
            // labelRightManually
            // 
            this.labelRightManually.AutoSize = true;
            this.labelRightManually.Location = new System.Drawing.Point(62, 40);
            this.labelRightManually.Name = "_f933_";
            this.labelRightManually.Size = new System.Drawing.Size(82, 13);
            this.labelRightManually.TabIndex = 1;
            this.labelRightManually.Text = "~LabelManually";
            // 
            // checkBoxRightSpringReturned
            // 
            this.checkBoxRightSpringReturned.AutoSize = true;
            this.checkBoxRightSpringReturned.Location = new System.Drawing.Point(6, 170);
            this.checkBoxRightSpringReturned.Name = "_f934_";
            this.checkBoxRightSpringReturned.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBoxRightSpringReturned.Size = new System.Drawing.Size(138, 17);
            this.checkBoxRightSpringReturned.TabIndex = 7;
            this.checkBoxRightSpringReturned.Text = "~OptionSpringReturned";
            this.checkBoxRightSpringReturned.UseVisualStyleBackColor = true;
            this.checkBoxRightSpringReturned.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // groupBoxLeftActuation
            // 
            this.groupBoxLeftActuation.Controls.Add(this.checkBoxLeftPilotAirExhaust);
            this.groupBoxLeftActuation.Controls.Add(this.checkBoxLeftDuctedPilotAirExhaust);
            this.groupBoxLeftActuation.Controls.Add(this.labelLeftElectrically);
            this.groupBoxLeftActuation.Controls.Add(this.labelLeftPneumatically);
            this.groupBoxLeftActuation.Controls.Add(this.labelLeftMechanically);
            this.groupBoxLeftActuation.Controls.Add(this.labelLeftManually);
            this.groupBoxLeftActuation.Controls.Add(this.checkBoxLeftExternalSupply);
            this.groupBoxLeftActuation.Controls.Add(this.checkBoxLeftPneumaticSpring);
            this.groupBoxLeftActuation.Controls.Add(this.checkBoxLeftPiloted);
            this.groupBoxLeftActuation.Controls.Add(this.checkBoxLeftSpringReturned);
            this.groupBoxLeftActuation.Controls.Add(this.comboBoxLeftMechanical);
            this.groupBoxLeftActuation.Controls.Add(this.comboBoxLeftPneumaticOrElectric);
            this.groupBoxLeftActuation.Controls.Add(this.comboBoxLeftManual);
            this.groupBoxLeftActuation.Location = new System.Drawing.Point(0, 6);
            this.groupBoxLeftActuation.Name = "_f319_";
            this.groupBoxLeftActuation.Size = new System.Drawing.Size(157, 307);
            this.groupBoxLeftActuation.TabIndex = 0;
            this.groupBoxLeftActuation.TabStop = false;
            this.groupBoxLeftActuation.Text = "~LabelLeftActuation";
            // 
            // checkBoxLeftPilotAirExhaust
            // 
            this.checkBoxLeftPilotAirExhaust.AutoSize = true;
            this.checkBoxLeftPilotAirExhaust.Location = new System.Drawing.Point(6, 285);
            this.checkBoxLeftPilotAirExhaust.Name = "_f935_";
            this.checkBoxLeftPilotAirExhaust.Size = new System.Drawing.Size(134, 17);
            this.checkBoxLeftPilotAirExhaust.TabIndex = 11;
            this.checkBoxLeftPilotAirExhaust.Text = "~OptionPilotAirExhaust";
            this.checkBoxLeftPilotAirExhaust.UseVisualStyleBackColor = true;
            this.checkBoxLeftPilotAirExhaust.CheckedChanged += new System.EventHandler(this.checkBoxLeftPilotAirExhaust_CheckedChanged);
            this.checkBoxLeftPilotAirExhaust.EnabledChanged += new System.EventHandler(this.checkBoxLeftPilotAirExhaust_EnabledChanged);
            // 
            // checkBoxLeftDuctedPilotAirExhaust
            // 
            this.checkBoxLeftDuctedPilotAirExhaust.AutoSize = true;
            this.checkBoxLeftDuctedPilotAirExhaust.Location = new System.Drawing.Point(6, 262);
            this.checkBoxLeftDuctedPilotAirExhaust.Name = "_f936_";
            this.checkBoxLeftDuctedPilotAirExhaust.Size = new System.Drawing.Size(169, 17);
            this.checkBoxLeftDuctedPilotAirExhaust.TabIndex = 11;
            this.checkBoxLeftDuctedPilotAirExhaust.Text = "~OptionDuctedPilotAirExhaust";
            this.checkBoxLeftDuctedPilotAirExhaust.UseVisualStyleBackColor = true;
            this.checkBoxLeftDuctedPilotAirExhaust.CheckedChanged += new System.EventHandler(this.checkBoxLeftDuctedPilotAirExhaust_CheckedChanged);
            this.checkBoxLeftDuctedPilotAirExhaust.EnabledChanged += new System.EventHandler(this.checkBoxLeftDuctedPilotAirExhaust_EnabledChanged);
            // 
            // labelLeftElectrically
            // 
            this.labelLeftElectrically.AutoSize = true;
            this.labelLeftElectrically.Location = new System.Drawing.Point(62, 135);
            this.labelLeftElectrically.Name = "_f8ac_";
            this.labelLeftElectrically.Size = new System.Drawing.Size(90, 13);
            this.labelLeftElectrically.TabIndex = 6;
            this.labelLeftElectrically.Text = "~LabelElectrically";
            // 
            // labelLeftPneumatically
            // 
            this.labelLeftPneumatically.AutoSize = true;
            this.labelLeftPneumatically.Location = new System.Drawing.Point(62, 118);
            this.labelLeftPneumatically.Name = "_f937_";
            this.labelLeftPneumatically.Size = new System.Drawing.Size(105, 13);
            this.labelLeftPneumatically.TabIndex = 5;
            this.labelLeftPneumatically.Text = "~LabelPneumatically";
            // 
            // labelLeftMechanically
            // 
            this.labelLeftMechanically.AutoSize = true;
            this.labelLeftMechanically.Location = new System.Drawing.Point(62, 84);
            this.labelLeftMechanically.Name = "_f4a9_";
            this.labelLeftMechanically.Size = new System.Drawing.Size(102, 13);
            this.labelLeftMechanically.TabIndex = 3;
            this.labelLeftMechanically.Text = "~LabelMechanically";
            // 
            // labelLeftManually
            // 
            this.labelLeftManually.AutoSize = true;
            this.labelLeftManually.Location = new System.Drawing.Point(62, 40);
            this.labelLeftManually.Name = "_f4a4_";
            this.labelLeftManually.Size = new System.Drawing.Size(82, 13);
            this.labelLeftManually.TabIndex = 1;
            this.labelLeftManually.Text = "~LabelManually";
            // 
            // checkBoxLeftExternalSupply
            // 
            this.checkBoxLeftExternalSupply.AutoSize = true;
            this.checkBoxLeftExternalSupply.Location = new System.Drawing.Point(6, 239);
            this.checkBoxLeftExternalSupply.Name = "_f938_";
            this.checkBoxLeftExternalSupply.Size = new System.Drawing.Size(134, 17);
            this.checkBoxLeftExternalSupply.TabIndex = 10;
            this.checkBoxLeftExternalSupply.Text = "~OptionExternalSupply";
            this.checkBoxLeftExternalSupply.UseVisualStyleBackColor = true;
            this.checkBoxLeftExternalSupply.CheckedChanged += new System.EventHandler(this._f912_);
            this.checkBoxLeftExternalSupply.EnabledChanged += new System.EventHandler(this.checkBoxLeftExternalSupply_EnabledChanged);
            // 
            // checkBoxLeftPneumaticSpring
            // 
            this.checkBoxLeftPneumaticSpring.AutoSize = true;
            this.checkBoxLeftPneumaticSpring.Location = new System.Drawing.Point(6, 216);
            this.checkBoxLeftPneumaticSpring.Name = "_f939_";
            this.checkBoxLeftPneumaticSpring.Size = new System.Drawing.Size(144, 17);
            this.checkBoxLeftPneumaticSpring.TabIndex = 9;
            this.checkBoxLeftPneumaticSpring.Text = "~OptionPneumaticSpring";
            this.checkBoxLeftPneumaticSpring.UseVisualStyleBackColor = true;
            this.checkBoxLeftPneumaticSpring.CheckedChanged += new System.EventHandler(this.checkBoxLeftPneumaticSpring_CheckedChanged);
            // 
            // checkBoxLeftPiloted
            // 
            this.checkBoxLeftPiloted.AutoSize = true;
            this.checkBoxLeftPiloted.Location = new System.Drawing.Point(6, 193);
            this.checkBoxLeftPiloted.Name = "_f93a_";
            this.checkBoxLeftPiloted.Size = new System.Drawing.Size(96, 17);
            this.checkBoxLeftPiloted.TabIndex = 8;
            this.checkBoxLeftPiloted.Text = "~OptionPiloted";
            this.checkBoxLeftPiloted.UseVisualStyleBackColor = true;
            this.checkBoxLeftPiloted.CheckedChanged += new System.EventHandler(this.checkBoxLeftPiloted_CheckedChanged);
            // 
            // checkBoxLeftSpringReturned
            // 
            this.checkBoxLeftSpringReturned.AutoSize = true;
            this.checkBoxLeftSpringReturned.Location = new System.Drawing.Point(6, 170);
            this.checkBoxLeftSpringReturned.Name = "_f93b_";
            this.checkBoxLeftSpringReturned.Size = new System.Drawing.Size(138, 17);
            this.checkBoxLeftSpringReturned.TabIndex = 7;
            this.checkBoxLeftSpringReturned.Text = "~OptionSpringReturned";
            this.checkBoxLeftSpringReturned.UseVisualStyleBackColor = true;
            this.checkBoxLeftSpringReturned.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // comboBoxLeftMechanical
            // 
            this.comboBoxLeftMechanical.Location = new System.Drawing.Point(6, 71);
            this.comboBoxLeftMechanical.Name = "_f93c_";
            this.comboBoxLeftMechanical.SymDraw = null;
            this.comboBoxLeftMechanical.Size = new System.Drawing.Size(50, 38);
            this.comboBoxLeftMechanical.TabIndex = 2;
            // 
            // comboBoxLeftPneumaticOrElectric
            // 
            this.comboBoxLeftPneumaticOrElectric.Location = new System.Drawing.Point(6, 115);
            this.comboBoxLeftPneumaticOrElectric.Name = "_f93d_";
            this.comboBoxLeftPneumaticOrElectric.SymDraw = null;
            this.comboBoxLeftPneumaticOrElectric.Size = new System.Drawing.Size(50, 38);
            this.comboBoxLeftPneumaticOrElectric.TabIndex = 4;
            // 
            // comboBoxLeftManual
            // 
            this.comboBoxLeftManual.Location = new System.Drawing.Point(6, 27);
            this.comboBoxLeftManual.Name = "_f93e_";
            this.comboBoxLeftManual.SymDraw = null;
            this.comboBoxLeftManual.Size = new System.Drawing.Size(50, 38);
            this.comboBoxLeftManual.TabIndex = 0;
            // 
            // _f26f_
            // 
            this._f26f_.Controls.Add(this._f7e8_);
            this._f26f_.Controls.Add(this.comboBoxBody4);
            this._f26f_.Controls.Add(this.comboBoxBody3);
            this._f26f_.Controls.Add(this.comboBoxBody2);
            this._f26f_.Controls.Add(this.comboBoxBody1);
            this._f26f_.Controls.Add(this.groupBoxInitialPosition);
            this._f26f_.Location = new System.Drawing.Point(162, 35);
            this._f26f_.Name = "_f26f_";
            this._f26f_.Size = new System.Drawing.Size(237, 191);
            this._f26f_.TabIndex = 1;
            this._f26f_.TabStop = false;
            this._f26f_.Text = "~LabelValveBody";
            // 
            // _f7e8_
            // 
            this._f7e8_.Controls.Add(this.radioButtonRight);
            this._f7e8_.Controls.Add(this.radioButtonLeft);
            this._f7e8_.Controls.Add(this.checkBoxDominantSignal);
            this._f7e8_.Location = new System.Drawing.Point(6, 116);
            this._f7e8_.Name = "_f7e8_";
            this._f7e8_.Size = new System.Drawing.Size(225, 69);
            this._f7e8_.TabIndex = 5;
            this._f7e8_.TabStop = false;
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.AutoSize = true;
            this.radioButtonRight.Location = new System.Drawing.Point(121, 39);
            this.radioButtonRight.Name = "_f93f_";
            this.radioButtonRight.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioButtonRight.Size = new System.Drawing.Size(88, 17);
            this.radioButtonRight.TabIndex = 2;
            this.radioButtonRight.TabStop = true;
            this.radioButtonRight.Text = "~OptionRight";
            this.radioButtonRight.UseVisualStyleBackColor = true;
            this.radioButtonRight.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.AutoSize = true;
            this.radioButtonLeft.Location = new System.Drawing.Point(6, 39);
            this.radioButtonLeft.Name = "_f940_";
            this.radioButtonLeft.Size = new System.Drawing.Size(81, 17);
            this.radioButtonLeft.TabIndex = 1;
            this.radioButtonLeft.TabStop = true;
            this.radioButtonLeft.Text = "~OptionLeft";
            this.radioButtonLeft.UseVisualStyleBackColor = true;
            this.radioButtonLeft.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // checkBoxDominantSignal
            // 
            this.checkBoxDominantSignal.AutoSize = true;
            this.checkBoxDominantSignal.Location = new System.Drawing.Point(36, 14);
            this.checkBoxDominantSignal.Name = "_f941_";
            this.checkBoxDominantSignal.Size = new System.Drawing.Size(138, 17);
            this.checkBoxDominantSignal.TabIndex = 0;
            this.checkBoxDominantSignal.Text = "~OptionDominantSignal";
            this.checkBoxDominantSignal.UseVisualStyleBackColor = true;
            this.checkBoxDominantSignal.CheckedChanged += new System.EventHandler(this.checkBoxDominantSignal_CheckedChanged);
            this.checkBoxDominantSignal.EnabledChanged += new System.EventHandler(this.checkBoxDominantSignal_EnabledChanged);
            // 
            // comboBoxBody4
            // 
            this.comboBoxBody4.Location = new System.Drawing.Point(179, 19);
            this.comboBoxBody4.Name = "_f942_";
            this.comboBoxBody4.SymDraw = null;
            this.comboBoxBody4.Size = new System.Drawing.Size(52, 38);
            this.comboBoxBody4.TabIndex = 3;
            // 
            // comboBoxBody3
            // 
            this.comboBoxBody3.Location = new System.Drawing.Point(124, 19);
            this.comboBoxBody3.Name = "_f943_";
            this.comboBoxBody3.SymDraw = null;
            this.comboBoxBody3.Size = new System.Drawing.Size(52, 38);
            this.comboBoxBody3.TabIndex = 2;
            // 
            // comboBoxBody2
            // 
            this.comboBoxBody2.Location = new System.Drawing.Point(65, 19);
            this.comboBoxBody2.Name = "_f944_";
            this.comboBoxBody2.SymDraw = null;
            this.comboBoxBody2.Size = new System.Drawing.Size(52, 38);
            this.comboBoxBody2.TabIndex = 1;
            // 
            // comboBoxBody1
            // 
            this.comboBoxBody1.Location = new System.Drawing.Point(6, 19);
            this.comboBoxBody1.Name = "_f945_";
            this.comboBoxBody1.SymDraw = null;
            this.comboBoxBody1.Size = new System.Drawing.Size(52, 38);
            this.comboBoxBody1.TabIndex = 0;
            // 
            // groupBoxInitialPosition
            // 
            this.groupBoxInitialPosition.Controls.Add(this.radioButtonInitialBody4);
            this.groupBoxInitialPosition.Controls.Add(this.radioButtonInitialBody3);
            this.groupBoxInitialPosition.Controls.Add(this.radioButtonInitialBody2);
            this.groupBoxInitialPosition.Controls.Add(this.radioButtonInitialBody1);
            this.groupBoxInitialPosition.Location = new System.Drawing.Point(6, 65);
            this.groupBoxInitialPosition.Name = "_f7e5_";
            this.groupBoxInitialPosition.Size = new System.Drawing.Size(225, 47);
            this.groupBoxInitialPosition.TabIndex = 4;
            this.groupBoxInitialPosition.TabStop = false;
            this.groupBoxInitialPosition.Text = "~LabelInitialPosition";
            // 
            // radioButtonInitialBody4
            // 
            this.radioButtonInitialBody4.AutoSize = true;
            this.radioButtonInitialBody4.Location = new System.Drawing.Point(198, 21);
            this.radioButtonInitialBody4.Name = "_f946_";
            this.radioButtonInitialBody4.Size = new System.Drawing.Size(14, 13);
            this.radioButtonInitialBody4.TabIndex = 3;
            this.radioButtonInitialBody4.TabStop = true;
            this.radioButtonInitialBody4.UseVisualStyleBackColor = true;
            this.radioButtonInitialBody4.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // radioButtonInitialBody3
            // 
            this.radioButtonInitialBody3.AutoSize = true;
            this.radioButtonInitialBody3.Location = new System.Drawing.Point(143, 21);
            this.radioButtonInitialBody3.Name = "_f947_";
            this.radioButtonInitialBody3.Size = new System.Drawing.Size(14, 13);
            this.radioButtonInitialBody3.TabIndex = 2;
            this.radioButtonInitialBody3.TabStop = true;
            this.radioButtonInitialBody3.UseVisualStyleBackColor = true;
            this.radioButtonInitialBody3.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // radioButtonInitialBody2
            // 
            this.radioButtonInitialBody2.AutoSize = true;
            this.radioButtonInitialBody2.Location = new System.Drawing.Point(84, 21);
            this.radioButtonInitialBody2.Name = "_f948_";
            this.radioButtonInitialBody2.Size = new System.Drawing.Size(14, 13);
            this.radioButtonInitialBody2.TabIndex = 1;
            this.radioButtonInitialBody2.TabStop = true;
            this.radioButtonInitialBody2.UseVisualStyleBackColor = true;
            this.radioButtonInitialBody2.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // radioButtonInitialBody1
            // 
            this.radioButtonInitialBody1.AutoSize = true;
            this.radioButtonInitialBody1.Location = new System.Drawing.Point(25, 21);
            this.radioButtonInitialBody1.Name = "_f949_";
            this.radioButtonInitialBody1.Size = new System.Drawing.Size(14, 13);
            this.radioButtonInitialBody1.TabIndex = 0;
            this.radioButtonInitialBody1.TabStop = true;
            this.radioButtonInitialBody1.UseVisualStyleBackColor = true;
            this.radioButtonInitialBody1.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // tabPageConfigureCylinder
            // 
            this.tabPageConfigureCylinder.Controls.Add(this.groupBoxCylinderType);
            this.tabPageConfigureCylinder.Controls.Add(this.groupBoxPistonRod);
            this.tabPageConfigureCylinder.Controls.Add(this.groupBoxPiston);
            this.tabPageConfigureCylinder.Location = new System.Drawing.Point(4, 22);
            this.tabPageConfigureCylinder.Name = "_f1688_";
            this.tabPageConfigureCylinder.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageConfigureCylinder.Size = new System.Drawing.Size(563, 315);
            this.tabPageConfigureCylinder.TabIndex = 7;
            this.tabPageConfigureCylinder.Text = "~TabConfigureCylinder";
            this.tabPageConfigureCylinder.UseVisualStyleBackColor = true;
            // 
            // groupBoxCylinderType
            // 
            this.groupBoxCylinderType.Controls.Add(this._f369_);
            this.groupBoxCylinderType.Controls.Add(this.radioButtonDoubleActingCylinder);
            this.groupBoxCylinderType.Controls.Add(this._f36b_);
            this.groupBoxCylinderType.Controls.Add(this.comboBoxCylinderBody);
            this.groupBoxCylinderType.Controls.Add(this.groupBoxReturnSpring);
            this.groupBoxCylinderType.Location = new System.Drawing.Point(6, 6);
            this.groupBoxCylinderType.Name = "_f368_";
            this.groupBoxCylinderType.Size = new System.Drawing.Size(551, 91);
            this.groupBoxCylinderType.TabIndex = 0;
            this.groupBoxCylinderType.TabStop = false;
            this.groupBoxCylinderType.Text = "~LabelCylinderType";
            // 
            // _f369_
            // 
            this._f369_.AutoSize = true;
            this._f369_.Image = global::FluidTools.Properties.Resources.cylsae;
            this._f369_.Location = new System.Drawing.Point(153, 42);
            this._f369_.Name = "_f369_";
            this._f369_.Size = new System.Drawing.Size(179, 17);
            this._f369_.TabIndex = 2;
            this._f369_.TabStop = true;
            this._f369_.Text = "~OptionSingleActingCylinder";
            this._f369_.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._f369_.UseVisualStyleBackColor = true;
            this._f369_.CheckedChanged += new System.EventHandler(this._f365_);
            // 
            // radioButtonDoubleActingCylinder
            // 
            this.radioButtonDoubleActingCylinder.AutoSize = true;
            this.radioButtonDoubleActingCylinder.Image = global::FluidTools.Properties.Resources.cylda;
            this.radioButtonDoubleActingCylinder.Location = new System.Drawing.Point(153, 65);
            this.radioButtonDoubleActingCylinder.Name = "_f36a_";
            this.radioButtonDoubleActingCylinder.Size = new System.Drawing.Size(184, 17);
            this.radioButtonDoubleActingCylinder.TabIndex = 3;
            this.radioButtonDoubleActingCylinder.TabStop = true;
            this.radioButtonDoubleActingCylinder.Text = "~OptionDoubleActingCylinder";
            this.radioButtonDoubleActingCylinder.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.radioButtonDoubleActingCylinder.UseVisualStyleBackColor = true;
            this.radioButtonDoubleActingCylinder.CheckedChanged += new System.EventHandler(this._f365_);
            // 
            // _f36b_
            // 
            this._f36b_.AutoSize = true;
            this._f36b_.Image = global::FluidTools.Properties.Resources.cylsar;
            this._f36b_.Location = new System.Drawing.Point(153, 19);
            this._f36b_.Name = "_f36b_";
            this._f36b_.Size = new System.Drawing.Size(179, 17);
            this._f36b_.TabIndex = 1;
            this._f36b_.TabStop = true;
            this._f36b_.Text = "~OptionSingleActingCylinder";
            this._f36b_.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._f36b_.UseVisualStyleBackColor = true;
            this._f36b_.CheckedChanged += new System.EventHandler(this._f365_);
            // 
            // comboBoxCylinderBody
            // 
            this.comboBoxCylinderBody.Location = new System.Drawing.Point(6, 28);
            this.comboBoxCylinderBody.Name = "_f36c_";
            this.comboBoxCylinderBody.SymDraw = null;
            this.comboBoxCylinderBody.Size = new System.Drawing.Size(141, 46);
            this.comboBoxCylinderBody.TabIndex = 0;
            // 
            // groupBoxReturnSpring
            // 
            this.groupBoxReturnSpring.Controls.Add(this.checkBoxRight);
            this.groupBoxReturnSpring.Controls.Add(this.checkBoxLeft);
            this.groupBoxReturnSpring.Location = new System.Drawing.Point(324, 19);
            this.groupBoxReturnSpring.Name = "_f36d_";
            this.groupBoxReturnSpring.Size = new System.Drawing.Size(221, 46);
            this.groupBoxReturnSpring.TabIndex = 4;
            this.groupBoxReturnSpring.TabStop = false;
            this.groupBoxReturnSpring.Text = "~LabelReturnSpring";
            // 
            // checkBoxRight
            // 
            this.checkBoxRight.AutoSize = true;
            this.checkBoxRight.Location = new System.Drawing.Point(107, 19);
            this.checkBoxRight.Name = "_f36e_";
            this.checkBoxRight.Size = new System.Drawing.Size(89, 17);
            this.checkBoxRight.TabIndex = 1;
            this.checkBoxRight.Text = "~OptionRight";
            this.checkBoxRight.UseVisualStyleBackColor = true;
            this.checkBoxRight.CheckedChanged += new System.EventHandler(this._f365_);
            // 
            // checkBoxLeft
            // 
            this.checkBoxLeft.AutoSize = true;
            this.checkBoxLeft.Location = new System.Drawing.Point(16, 19);
            this.checkBoxLeft.Name = "_f36f_";
            this.checkBoxLeft.Size = new System.Drawing.Size(82, 17);
            this.checkBoxLeft.TabIndex = 0;
            this.checkBoxLeft.Text = "~OptionLeft";
            this.checkBoxLeft.UseVisualStyleBackColor = true;
            this.checkBoxLeft.CheckedChanged += new System.EventHandler(this._f365_);
            // 
            // groupBoxPistonRod
            // 
            this.groupBoxPistonRod.Controls.Add(this.comboBoxPistonRod);
            this.groupBoxPistonRod.Location = new System.Drawing.Point(330, 103);
            this.groupBoxPistonRod.Name = "_f370_";
            this.groupBoxPistonRod.Size = new System.Drawing.Size(227, 74);
            this.groupBoxPistonRod.TabIndex = 2;
            this.groupBoxPistonRod.TabStop = false;
            this.groupBoxPistonRod.Text = "~LabelCylinderPistonRod";
            // 
            // comboBoxPistonRod
            // 
            this.comboBoxPistonRod.Location = new System.Drawing.Point(6, 19);
            this.comboBoxPistonRod.Name = "_f371_";
            this.comboBoxPistonRod.SymDraw = null;
            this.comboBoxPistonRod.Size = new System.Drawing.Size(215, 46);
            this.comboBoxPistonRod.TabIndex = 0;
            // 
            // groupBoxPiston
            // 
            this.groupBoxPiston.Controls.Add(this.checkBoxSelfAdjustingCushioning);
            this.groupBoxPiston.Controls.Add(this.checkBoxAdjustableCushioning);
            this.groupBoxPiston.Controls.Add(this.checkBoxCylinderCushioning);
            this.groupBoxPiston.Controls.Add(this.comboBoxPiston);
            this.groupBoxPiston.Controls.Add(this.groupBoxPistonPosition);
            this.groupBoxPiston.Location = new System.Drawing.Point(6, 103);
            this.groupBoxPiston.Name = "_f372_";
            this.groupBoxPiston.Size = new System.Drawing.Size(318, 192);
            this.groupBoxPiston.TabIndex = 1;
            this.groupBoxPiston.TabStop = false;
            this.groupBoxPiston.Text = "~LabelCylinderPiston";
            // 
            // checkBoxSelfAdjustingCushioning
            // 
            this.checkBoxSelfAdjustingCushioning.AutoSize = true;
            this.checkBoxSelfAdjustingCushioning.Location = new System.Drawing.Point(90, 65);
            this.checkBoxSelfAdjustingCushioning.Name = "_f373_";
            this.checkBoxSelfAdjustingCushioning.Size = new System.Drawing.Size(177, 17);
            this.checkBoxSelfAdjustingCushioning.TabIndex = 4;
            this.checkBoxSelfAdjustingCushioning.Text = "~OptionSelfAdjustingCushioning";
            this.checkBoxSelfAdjustingCushioning.UseVisualStyleBackColor = true;
            this.checkBoxSelfAdjustingCushioning.CheckedChanged += new System.EventHandler(this._f365_);
            // 
            // checkBoxAdjustableCushioning
            // 
            this.checkBoxAdjustableCushioning.AutoSize = true;
            this.checkBoxAdjustableCushioning.Location = new System.Drawing.Point(90, 42);
            this.checkBoxAdjustableCushioning.Name = "_f374_";
            this.checkBoxAdjustableCushioning.Size = new System.Drawing.Size(165, 17);
            this.checkBoxAdjustableCushioning.TabIndex = 2;
            this.checkBoxAdjustableCushioning.Text = "~OptionAdjustableCushioning";
            this.checkBoxAdjustableCushioning.UseVisualStyleBackColor = true;
            this.checkBoxAdjustableCushioning.CheckedChanged += new System.EventHandler(this._f365_);
            // 
            // checkBoxCylinderCushioning
            // 
            this.checkBoxCylinderCushioning.AutoSize = true;
            this.checkBoxCylinderCushioning.Location = new System.Drawing.Point(76, 19);
            this.checkBoxCylinderCushioning.Name = "_f375_";
            this.checkBoxCylinderCushioning.Size = new System.Drawing.Size(153, 17);
            this.checkBoxCylinderCushioning.TabIndex = 1;
            this.checkBoxCylinderCushioning.Text = "~OptionCylinderCushioning";
            this.checkBoxCylinderCushioning.UseVisualStyleBackColor = true;
            this.checkBoxCylinderCushioning.CheckedChanged += new System.EventHandler(this.checkBoxCylinderCushioning_CheckedChanged);
            // 
            // comboBoxPiston
            // 
            this.comboBoxPiston.Location = new System.Drawing.Point(6, 19);
            this.comboBoxPiston.Name = "_f376_";
            this.comboBoxPiston.SymDraw = null;
            this.comboBoxPiston.Size = new System.Drawing.Size(64, 46);
            this.comboBoxPiston.TabIndex = 0;
            // 
            // groupBoxPistonPosition
            // 
            this.groupBoxPistonPosition.Controls.Add(this.labelPosition100);
            this.groupBoxPistonPosition.Controls.Add(this.labelPosition75);
            this.groupBoxPistonPosition.Controls.Add(this.labelPosition50);
            this.groupBoxPistonPosition.Controls.Add(this.labelPosition25);
            this.groupBoxPistonPosition.Controls.Add(this.labelPosition0);
            this.groupBoxPistonPosition.Controls.Add(this.trackBarPistonPosition);
            this.groupBoxPistonPosition.Location = new System.Drawing.Point(6, 90);
            this.groupBoxPistonPosition.Name = "_f377_";
            this.groupBoxPistonPosition.Size = new System.Drawing.Size(306, 90);
            this.groupBoxPistonPosition.TabIndex = 3;
            this.groupBoxPistonPosition.TabStop = false;
            this.groupBoxPistonPosition.Text = "~LabelCylinderPistonPosition";
            // 
            // labelPosition100
            // 
            this.labelPosition100.AutoSize = true;
            this.labelPosition100.Location = new System.Drawing.Point(266, 67);
            this.labelPosition100.Name = "_f378_";
            this.labelPosition100.Size = new System.Drawing.Size(36, 13);
            this.labelPosition100.TabIndex = 5;
            this.labelPosition100.Text = "100 %";
            // 
            // labelPosition75
            // 
            this.labelPosition75.AutoSize = true;
            this.labelPosition75.Location = new System.Drawing.Point(203, 67);
            this.labelPosition75.Name = "_f379_";
            this.labelPosition75.Size = new System.Drawing.Size(30, 13);
            this.labelPosition75.TabIndex = 4;
            this.labelPosition75.Text = "75 %";
            // 
            // labelPosition50
            // 
            this.labelPosition50.AutoSize = true;
            this.labelPosition50.Location = new System.Drawing.Point(136, 67);
            this.labelPosition50.Name = "_f37a_";
            this.labelPosition50.Size = new System.Drawing.Size(30, 13);
            this.labelPosition50.TabIndex = 3;
            this.labelPosition50.Text = "50 %";
            // 
            // labelPosition25
            // 
            this.labelPosition25.AutoSize = true;
            this.labelPosition25.Location = new System.Drawing.Point(71, 67);
            this.labelPosition25.Name = "_f37b_";
            this.labelPosition25.Size = new System.Drawing.Size(30, 13);
            this.labelPosition25.TabIndex = 2;
            this.labelPosition25.Text = "25 %";
            // 
            // labelPosition0
            // 
            this.labelPosition0.AutoSize = true;
            this.labelPosition0.Location = new System.Drawing.Point(8, 67);
            this.labelPosition0.Name = "_f37c_";
            this.labelPosition0.Size = new System.Drawing.Size(24, 13);
            this.labelPosition0.TabIndex = 1;
            this.labelPosition0.Text = "0 %";
            // 
            // trackBarPistonPosition
            // 
            this.trackBarPistonPosition.LargeChange = 1;
            this.trackBarPistonPosition.Location = new System.Drawing.Point(6, 19);
            this.trackBarPistonPosition.Maximum = 4;
            this.trackBarPistonPosition.Name = "_f37d_";
            this.trackBarPistonPosition.Size = new System.Drawing.Size(294, 45);
            this.trackBarPistonPosition.TabIndex = 0;
            this.trackBarPistonPosition.ValueChanged += new System.EventHandler(this._f365_);
            // 
            // tabPageTerminals
            // 
            this.tabPageTerminals.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageTerminals.Controls.Add(this.ButtonReverseCableDirection);
            this.tabPageTerminals.Controls.Add(this.ButtonReverseAllCableDirections);
            this.tabPageTerminals.Controls.Add(this._f2b3_);
            this.tabPageTerminals.Controls.Add(this.numericUpDownTerminalCount);
            this.tabPageTerminals.Controls.Add(this._f3a5_);
            this.tabPageTerminals.Controls.Add(this.dataGridViewTerminals);
            this.tabPageTerminals.Controls.Add(this.toolStrip3);
            this.tabPageTerminals.Location = new System.Drawing.Point(4, 22);
            this.tabPageTerminals.Name = "_f16b3_";
            this.tabPageTerminals.Size = new System.Drawing.Size(563, 315);
            this.tabPageTerminals.TabIndex = 10;
            this.tabPageTerminals.Text = "~TabTerminals";
            // 
            // ButtonReverseCableDirection
            // 
            this.ButtonReverseCableDirection.Location = new System.Drawing.Point(3, 28);
            this.ButtonReverseCableDirection.Name = "_f16eb_";
            this.ButtonReverseCableDirection.Size = new System.Drawing.Size(170, 23);
            this.ButtonReverseCableDirection.TabIndex = 17;
            this.ButtonReverseCableDirection.Text = "~ButtonReverseCableDirection";
            this.ButtonReverseCableDirection.UseVisualStyleBackColor = true;
            this.ButtonReverseCableDirection.Click += new System.EventHandler(this.buttonReverseSelectedTerminalDirections_Click);
            // 
            // ButtonReverseAllCableDirections
            // 
            this.ButtonReverseAllCableDirections.Location = new System.Drawing.Point(179, 28);
            this.ButtonReverseAllCableDirections.Name = "_f16ec_";
            this.ButtonReverseAllCableDirections.Size = new System.Drawing.Size(170, 23);
            this.ButtonReverseAllCableDirections.TabIndex = 18;
            this.ButtonReverseAllCableDirections.Text = "~ButtonReverseAllCableDirections";
            this.ButtonReverseAllCableDirections.UseVisualStyleBackColor = true;
            this.ButtonReverseAllCableDirections.Click += new System.EventHandler(this.buttonReverseTerminalDirection_Click);
            // 
            // _f2b3_
            // 
            this._f2b3_.AutoSize = true;
            this._f2b3_.BackColor = System.Drawing.SystemColors.Control;
            this._f2b3_.Location = new System.Drawing.Point(511, 4);
            this._f2b3_.Name = "_f2b3_";
            this._f2b3_.Size = new System.Drawing.Size(49, 13);
            this._f2b3_.TabIndex = 16;
            this._f2b3_.Text = "(1..1000)";
            // 
            // numericUpDownTerminalCount
            // 
            this.numericUpDownTerminalCount.Location = new System.Drawing.Point(417, 2);
            this.numericUpDownTerminalCount.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownTerminalCount.Name = "_f16b5_";
            this.numericUpDownTerminalCount.Size = new System.Drawing.Size(88, 20);
            this.numericUpDownTerminalCount.TabIndex = 15;
            this.numericUpDownTerminalCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownTerminalCount.ValueChanged += new System.EventHandler(this.numericUpDownTerminalCount_ValueChanged);
            // 
            // _f3a5_
            // 
            this._f3a5_.BackColor = System.Drawing.SystemColors.Control;
            this._f3a5_.Location = new System.Drawing.Point(182, 4);
            this._f3a5_.Name = "_f3a5_";
            this._f3a5_.Size = new System.Drawing.Size(229, 13);
            this._f3a5_.TabIndex = 14;
            this._f3a5_.Text = "~LabelNumberOfTerminals";
            this._f3a5_.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dataGridViewTerminals
            // 
            this.dataGridViewTerminals.AllowUserToResizeRows = false;
            this.dataGridViewTerminals.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTerminals.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewTerminals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTerminals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._f16de_,
            this._f16df_,
            this._f16e0_,
            this.Column2,
            this.Column1,
            this._f16e1_});
            // Set after the columns: Mono's grid sizes the cells of the new-row line while the columns are still being added.
            this.dataGridViewTerminals.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewTerminals.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewTerminals.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewTerminals.Location = new System.Drawing.Point(0, 57);
            this.dataGridViewTerminals.Name = "_f16b4_";
            this.dataGridViewTerminals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTerminals.Size = new System.Drawing.Size(563, 258);
            this.dataGridViewTerminals.TabIndex = 13;
            this.dataGridViewTerminals.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTerminals_CellClick);
            this.dataGridViewTerminals.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewCables_DataError);
            this.dataGridViewTerminals.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewTerminals_SortCompare);
            this.dataGridViewTerminals.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridViewTerminals_UserAddedRow);
            this.dataGridViewTerminals.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridViewTerminals_UserDeletedRow);
            this.dataGridViewTerminals.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewTerminals_UserDeletingRow);
            // 
            // _f16de_
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.ControlLight;
            this._f16de_.DefaultCellStyle = dataGridViewCellStyle5;
            this._f16de_.HeaderText = "~ColumnHeaderPosition";
            this._f16de_.Name = "_f16de_";
            this._f16de_.ReadOnly = true;
            this._f16de_.Width = 146;
            // 
            // _f16df_
            // 
            this._f16df_.HeaderText = "~LabelDescription";
            this._f16df_.Name = "_f16df_";
            this._f16df_.Width = 118;
            // 
            // _f16e0_
            // 
            this._f16e0_.HeaderText = "~LabelLevel";
            this._f16e0_.Name = "_f16e0_";
            this._f16e0_.Width = 72;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "~ColumnHeaderExternalTarget";
            this.Column2.Name = "Column2";
            this.Column2.Width = 159;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "~ColumnHeaderInternalTarget";
            this.Column1.Name = "Column1";
            this.Column1.Width = 156;
            // 
            // _f16e1_
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            this._f16e1_.DefaultCellStyle = dataGridViewCellStyle6;
            this._f16e1_.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._f16e1_.HeaderText = "~ColumnHeaderFindTarget";
            this._f16e1_.Name = "_f16e1_";
            this._f16e1_.ReadOnly = true;
            this._f16e1_.Text = "~ButtonFindTarget";
            this._f16e1_.Width = 141;
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripSeparator5,
            this.toolStripButtonTerminalDelete,
            this.toolStripSeparator6,
            this.toolStripButtonTerminalRowsUp,
            this.toolStripButtonTerminalRowsDown});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip3.Size = new System.Drawing.Size(563, 25);
            this.toolStrip3.TabIndex = 12;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Enabled = false;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "~MenuItemCut";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Enabled = false;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "~MenuItemCopy";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Enabled = false;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "~MenuItemPaste";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonTerminalDelete
            // 
            this.toolStripButtonTerminalDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTerminalDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTerminalDelete.Image")));
            this.toolStripButtonTerminalDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTerminalDelete.Name = "toolStripButtonTerminalDelete";
            this.toolStripButtonTerminalDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTerminalDelete.Text = "~MenuItemDelete";
            this.toolStripButtonTerminalDelete.Click += new System.EventHandler(this.toolStripButtonTerminalDelete_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonTerminalRowsUp
            // 
            this.toolStripButtonTerminalRowsUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTerminalRowsUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTerminalRowsUp.Image")));
            this.toolStripButtonTerminalRowsUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTerminalRowsUp.Name = "toolStripButtonTerminalRowsUp";
            this.toolStripButtonTerminalRowsUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTerminalRowsUp.Text = "~ButtonUp";
            this.toolStripButtonTerminalRowsUp.Click += new System.EventHandler(this.toolStripButtonTerminalUp_Click);
            // 
            // toolStripButtonTerminalRowsDown
            // 
            this.toolStripButtonTerminalRowsDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonTerminalRowsDown.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTerminalRowsDown.Image")));
            this.toolStripButtonTerminalRowsDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTerminalRowsDown.Name = "toolStripButtonTerminalRowsDown";
            this.toolStripButtonTerminalRowsDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonTerminalRowsDown.Text = "~ButtonDown";
            this.toolStripButtonTerminalRowsDown.Click += new System.EventHandler(this.toolStripButtonTerminalDown_Click);
            // 
            // tabPageElectricCable
            // 
            this.tabPageElectricCable.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageElectricCable.Controls.Add(this.dataGridViewCables);
            this.tabPageElectricCable.Controls.Add(this.numericUpDownWireCount);
            this.tabPageElectricCable.Controls.Add(this._f274_);
            this.tabPageElectricCable.Controls.Add(this.labelNumberOfWires);
            this.tabPageElectricCable.Location = new System.Drawing.Point(4, 22);
            this.tabPageElectricCable.Name = "_f16ca_";
            this.tabPageElectricCable.Size = new System.Drawing.Size(563, 315);
            this.tabPageElectricCable.TabIndex = 15;
            this.tabPageElectricCable.Text = "~TabElectricCable";
            // 
            // dataGridViewCables
            // 
            this.dataGridViewCables.AllowUserToAddRows = false;
            this.dataGridViewCables.AllowUserToDeleteRows = false;
            this.dataGridViewCables.AllowUserToResizeRows = false;
            this.dataGridViewCables.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewCables.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewCables.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewCables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._f16cd_,
            this._f16ce_,
            this._f16cf_,
            this.Page,
            this._f16d0_});
            this.dataGridViewCables.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewCables.Location = new System.Drawing.Point(0, 29);
            this.dataGridViewCables.Name = "_f16cb_";
            this.dataGridViewCables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCables.Size = new System.Drawing.Size(563, 286);
            this.dataGridViewCables.TabIndex = 25;
            this.dataGridViewCables.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCables_CellClick);
            // 
            // _f16cd_
            // 
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.ControlLight;
            this._f16cd_.DefaultCellStyle = dataGridViewCellStyle7;
            this._f16cd_.HeaderText = "~ColumnHeaderPosition";
            this._f16cd_.Name = "_f16cd_";
            this._f16cd_.ReadOnly = true;
            this._f16cd_.Width = 146;
            // 
            // _f16ce_
            // 
            this._f16ce_.HeaderText = "~ObjectID";
            this._f16ce_.Name = "_f16ce_";
            this._f16ce_.Width = 81;
            // 
            // _f16cf_
            // 
            this._f16cf_.HeaderText = "~LabelNumberOfWires";
            this._f16cf_.Name = "_f16cf_";
            this._f16cf_.Width = 140;
            // 
            // Page
            // 
            this.Page.HeaderText = "~MenuItemCircuitPage";
            this.Page.Name = "Page";
            this.Page.Width = 140;
            // 
            // _f16d0_
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            this._f16d0_.DefaultCellStyle = dataGridViewCellStyle8;
            this._f16d0_.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._f16d0_.HeaderText = "~ColumnHeaderFindTarget";
            this._f16d0_.Name = "_f16d0_";
            this._f16d0_.ReadOnly = true;
            this._f16d0_.Text = "~ButtonFindTarget";
            this._f16d0_.Width = 141;
            // 
            // numericUpDownWireCount
            // 
            this.numericUpDownWireCount.Location = new System.Drawing.Point(163, 3);
            this.numericUpDownWireCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownWireCount.Name = "_f16cc_";
            this.numericUpDownWireCount.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownWireCount.TabIndex = 24;
            this.numericUpDownWireCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // _f274_
            // 
            this._f274_.AutoSize = true;
            this._f274_.BackColor = System.Drawing.SystemColors.Control;
            this._f274_.Location = new System.Drawing.Point(236, 5);
            this._f274_.Name = "_f274_";
            this._f274_.Size = new System.Drawing.Size(43, 13);
            this._f274_.TabIndex = 23;
            this._f274_.Text = "(1..100)";
            // 
            // labelNumberOfWires
            // 
            this.labelNumberOfWires.BackColor = System.Drawing.SystemColors.Control;
            this.labelNumberOfWires.Location = new System.Drawing.Point(7, 5);
            this.labelNumberOfWires.Name = "_f89d_";
            this.labelNumberOfWires.Size = new System.Drawing.Size(150, 13);
            this.labelNumberOfWires.TabIndex = 22;
            this.labelNumberOfWires.Text = "~LabelNumberOfWires";
            this.labelNumberOfWires.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPageRepresentation
            // 
            this.tabPageRepresentation.Controls.Add(this._f11f8_);
            this.tabPageRepresentation.Location = new System.Drawing.Point(4, 22);
            this.tabPageRepresentation.Name = "_f16c2_";
            this.tabPageRepresentation.Size = new System.Drawing.Size(563, 315);
            this.tabPageRepresentation.TabIndex = 14;
            this.tabPageRepresentation.Text = "~LabelRepresentation";
            this.tabPageRepresentation.UseVisualStyleBackColor = true;
            // 
            // _f11f8_
            // 
            this._f11f8_.Location = new System.Drawing.Point(3, 8);
            this._f11f8_.Margin = new System.Windows.Forms.Padding(0);
            this._f11f8_.MinimumSize = new System.Drawing.Size(471, 282);
            this._f11f8_.Name = "_f11f8_";
            this._f11f8_.Size = new System.Drawing.Size(560, 282);
            this._f11f8_.TabIndex = 9;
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
            this.tabPageErrorModel.Size = new System.Drawing.Size(563, 315);
            this.tabPageErrorModel.TabIndex = 16;
            this.tabPageErrorModel.Text = "~ErrorModel";
            // 
            // checkBoxErrorDisplayVariable
            // 
            this.checkBoxErrorDisplayVariable.AutoSize = true;
            this.checkBoxErrorDisplayVariable.Location = new System.Drawing.Point(192, 6);
            this.checkBoxErrorDisplayVariable.Name = "_f16e4_";
            this.checkBoxErrorDisplayVariable.Size = new System.Drawing.Size(184, 17);
            this.checkBoxErrorDisplayVariable.TabIndex = 15;
            this.checkBoxErrorDisplayVariable.Text = "~OptionDisplayParameterVariable";
            this.checkBoxErrorDisplayVariable.UseVisualStyleBackColor = true;
            // 
            // checkBoxErrorDisplayUnit
            // 
            this.checkBoxErrorDisplayUnit.AutoSize = true;
            this.checkBoxErrorDisplayUnit.Location = new System.Drawing.Point(382, 6);
            this.checkBoxErrorDisplayUnit.Name = "_f16e5_";
            this.checkBoxErrorDisplayUnit.Size = new System.Drawing.Size(117, 17);
            this.checkBoxErrorDisplayUnit.TabIndex = 14;
            this.checkBoxErrorDisplayUnit.Text = "~OptionDisplayUnit";
            this.checkBoxErrorDisplayUnit.UseVisualStyleBackColor = true;
            // 
            // checkBoxErrorDisplayDesignation
            // 
            this.checkBoxErrorDisplayDesignation.AutoSize = true;
            this.checkBoxErrorDisplayDesignation.Location = new System.Drawing.Point(6, 6);
            this.checkBoxErrorDisplayDesignation.Name = "_f16e6_";
            this.checkBoxErrorDisplayDesignation.Size = new System.Drawing.Size(202, 17);
            this.checkBoxErrorDisplayDesignation.TabIndex = 13;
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
            this._fd6a_,
            this._fd6b_,
            this._fd69_,
            this._fd6c_,
            this._f16e8_,
            this._f16e9_});
            this.dataGridViewErrorModel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewErrorModel.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewErrorModel.Location = new System.Drawing.Point(3, 29);
            this.dataGridViewErrorModel.MultiSelect = false;
            this.dataGridViewErrorModel.Name = "_f16e7_";
            this.dataGridViewErrorModel.Size = new System.Drawing.Size(557, 283);
            this.dataGridViewErrorModel.TabIndex = 12;
            // 
            // _fd6a_
            // 
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._fd6a_.DefaultCellStyle = dataGridViewCellStyle9;
            this._fd6a_.HeaderText = "~ColumnHeaderParameter";
            this._fd6a_.Name = "_fd6a_";
            this._fd6a_.ReadOnly = true;
            this._fd6a_.Width = 157;
            // 
            // _fd6b_
            // 
            this._fd6b_.HeaderText = "~ColumnHeaderValue";
            this._fd6b_.Name = "_fd6b_";
            this._fd6b_.Width = 136;
            // 
            // _fd69_
            // 
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._fd69_.DefaultCellStyle = dataGridViewCellStyle10;
            this._fd69_.HeaderText = "~ColumnHeaderRange";
            this._fd69_.Name = "_fd69_";
            this._fd69_.ReadOnly = true;
            this._fd69_.Width = 141;
            // 
            // _fd6c_
            // 
            this._fd6c_.HeaderText = "~ColumnHeaderUnit";
            this._fd6c_.Name = "_fd6c_";
            this._fd6c_.Width = 109;
            // 
            // _f16e8_
            // 
            this._f16e8_.HeaderText = "~DoDisplay";
            this._f16e8_.Name = "_f16e8_";
            this._f16e8_.Width = 68;
            // 
            // _f16e9_
            // 
            this._f16e9_.HeaderText = "~ColumnControllerLabel";
            this._f16e9_.Name = "_f16e9_";
            this._f16e9_.Width = 144;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(247, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "~DKISymbolName";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(247, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "~DKIPartNumber";
            // 
            // _f166a_
            // 
            this._f166a_.Location = new System.Drawing.Point(332, 12);
            this._f166a_.Name = "_f166a_";
            this._f166a_.ReadOnly = true;
            this._f166a_.Size = new System.Drawing.Size(137, 20);
            this._f166a_.TabIndex = 1;
            // 
            // textBoxPartNumber
            // 
            this.textBoxPartNumber.Location = new System.Drawing.Point(332, 64);
            this.textBoxPartNumber.Name = "_f166b_";
            this.textBoxPartNumber.Size = new System.Drawing.Size(137, 20);
            this.textBoxPartNumber.TabIndex = 6;
            this.textBoxPartNumber.TextChanged += new System.EventHandler(this.textBoxPartNumber_TextChanged);
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new System.Drawing.Point(475, 63);
            this.buttonFind.Name = "_f166c_";
            this.buttonFind.Size = new System.Drawing.Size(106, 23);
            this.buttonFind.TabIndex = 7;
            this.buttonFind.Text = "~ButtonFind";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // systemFontDialog
            // 
            this.systemFontDialog.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(247, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "~LabelLayer";
            // 
            // comboBoxLayer
            // 
            this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayer.FormattingEnabled = true;
            this.comboBoxLayer.Location = new System.Drawing.Point(332, 90);
            this.comboBoxLayer.Name = "_f316_";
            this.comboBoxLayer.Size = new System.Drawing.Size(249, 21);
            this.comboBoxLayer.TabIndex = 9;
            // 
            // textBoxFullDesignation
            // 
            this.textBoxFullDesignation.Location = new System.Drawing.Point(12, 143);
            this.textBoxFullDesignation.Name = "_f1675_";
            this.textBoxFullDesignation.ReadOnly = true;
            this.textBoxFullDesignation.Size = new System.Drawing.Size(222, 20);
            this.textBoxFullDesignation.TabIndex = 11;
            this.textBoxFullDesignation.Enter += new System.EventHandler(this._f161c_);
            // 
            // _f1676_
            // 
            this._f1676_.AutoSize = true;
            this._f1676_.Location = new System.Drawing.Point(475, 145);
            this._f1676_.Name = "_f1676_";
            this._f1676_.Size = new System.Drawing.Size(81, 17);
            this._f1676_.TabIndex = 14;
            this._f1676_.Text = "~DoDisplay";
            this._f1676_.UseVisualStyleBackColor = true;
            this._f1676_.CheckedChanged += new System.EventHandler(this._f15e6_);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(332, 38);
            this.textBoxDescription.Name = "_f413_";
            this.textBoxDescription.Size = new System.Drawing.Size(137, 20);
            this.textBoxDescription.TabIndex = 3;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // _f2cc_
            // 
            this._f2cc_.AutoSize = true;
            this._f2cc_.Location = new System.Drawing.Point(247, 41);
            this._f2cc_.Name = "_f2cc_";
            this._f2cc_.Size = new System.Drawing.Size(93, 13);
            this._f2cc_.TabIndex = 2;
            this._f2cc_.Text = "~LabelDescription";
            // 
            // checkBoxDisplayInPartsLists
            // 
            this.checkBoxDisplayInPartsLists.AutoSize = true;
            this.checkBoxDisplayInPartsLists.Location = new System.Drawing.Point(331, 117);
            this.checkBoxDisplayInPartsLists.Name = "_f12ba_";
            this.checkBoxDisplayInPartsLists.Size = new System.Drawing.Size(166, 17);
            this.checkBoxDisplayInPartsLists.TabIndex = 10;
            this.checkBoxDisplayInPartsLists.Text = "~OptionDoDisplayInPartsLists";
            this.checkBoxDisplayInPartsLists.UseVisualStyleBackColor = true;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(508, 525);
            this.buttonHelp.Name = "_f5c_";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 27;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // _f273_
            // 
            this._f273_.AutoSize = true;
            this._f273_.Location = new System.Drawing.Point(247, 146);
            this._f273_.Name = "_f273_";
            this._f273_.Size = new System.Drawing.Size(56, 13);
            this._f273_.TabIndex = 12;
            this._f273_.Text = "~ObjectID";
            // 
            // _f9e1_
            // 
            this._f9e1_.Location = new System.Drawing.Point(331, 142);
            this._f9e1_.Name = "_f9e1_";
            this._f9e1_.Size = new System.Drawing.Size(138, 20);
            this._f9e1_.TabIndex = 13;
            this._f9e1_.TextChanged += new System.EventHandler(this.buttonSourceName_Click);
            this._f9e1_.Enter += new System.EventHandler(this._f161c_);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // _f16c9_
            // 
            this._f16c9_.AutoSize = true;
            this._f16c9_.Location = new System.Drawing.Point(475, 40);
            this._f16c9_.Name = "_f16c9_";
            this._f16c9_.Size = new System.Drawing.Size(81, 17);
            this._f16c9_.TabIndex = 4;
            this._f16c9_.Text = "~DoDisplay";
            this._f16c9_.UseVisualStyleBackColor = true;
            this._f16c9_.CheckedChanged += new System.EventHandler(this._f1638_);
            // 
            // _fa18_
            // 
            this._fa18_.HeaderText = "Unit";
            this._fa18_.Name = "_fa18_";
            this._fa18_.Width = 32;
            // 
            // _f98b_
            // 
            this._f98b_.HeaderText = "Display";
            this._f98b_.Name = "_f98b_";
            this._f98b_.Width = 47;
            // 
            // _f98c_
            // 
            this._f98c_.HeaderText = "Display";
            this._f98c_.Name = "_f98c_";
            this._f98c_.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._f98c_.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this._f98c_.Width = 66;
            // 
            // _fa19_
            // 
            this._fa19_.HeaderText = "~ColumnHeaderExternalTarget";
            this._fa19_.Name = "_fa19_";
            this._fa19_.Width = 159;
            // 
            // _f16b7_
            // 
            this._f16b7_.HeaderText = "~ColumnHeaderInternalTarget";
            this._f16b7_.Name = "_f16b7_";
            this._f16b7_.Width = 156;
            // 
            // PreviewBox
            // 
            this.PreviewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PreviewBox.Location = new System.Drawing.Point(12, 12);
            this.PreviewBox.Name = "PreviewBox";
            this.PreviewBox.Size = new System.Drawing.Size(222, 125);
            this.PreviewBox.TabIndex = 16;
            this.PreviewBox.TabStop = false;
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton4.Text = "~MenuItemCut";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Enabled = false;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton5.Text = "~MenuItemCopy";
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Enabled = false;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton6.Text = "~MenuItemPaste";
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton7.Image")));
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton7.Text = "~MenuItemDelete";
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton8.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton8.Image")));
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton8.Text = "toolStripButton5";
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton9.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton9.Image")));
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton9.Text = "toolStripButton6";
            // 
            // checkBoxShowAllSettings
            // 
            this.checkBoxShowAllSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowAllSettings.AutoSize = true;
            this.checkBoxShowAllSettings.Location = new System.Drawing.Point(94, 513);
            this.checkBoxShowAllSettings.Name = "_f16dd_";
            this.checkBoxShowAllSettings.Size = new System.Drawing.Size(140, 17);
            this.checkBoxShowAllSettings.TabIndex = 28;
            this.checkBoxShowAllSettings.Text = "~OptionShowAllSettings";
            this.checkBoxShowAllSettings.UseVisualStyleBackColor = true;
            this.checkBoxShowAllSettings.CheckedChanged += new System.EventHandler(this.checkBoxShowAllSettings_CheckedChanged);
            // 
            // checkBoxBackgroundColor
            // 
            this.checkBoxBackgroundColor.AutoSize = true;
            this.checkBoxBackgroundColor.Location = new System.Drawing.Point(6, 52);
            this.checkBoxBackgroundColor.Name = "_f16ef_";
            this.checkBoxBackgroundColor.Size = new System.Drawing.Size(108, 17);
            this.checkBoxBackgroundColor.TabIndex = 5;
            this.checkBoxBackgroundColor.Text = "~LabelBackgroundColor";
            this.checkBoxBackgroundColor.UseVisualStyleBackColor = true;
            this.checkBoxBackgroundColor.CheckedChanged += new System.EventHandler(this.checkBoxBackgroundColor_CheckedChanged);
            // 
            // ObjectPropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(595, 560);
            this.Controls.Add(this._f16c9_);
            this.Controls.Add(this._f9e1_);
            this.Controls.Add(this._f273_);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.checkBoxShowAllSettings);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this._f2cc_);
            this.Controls.Add(this.comboBoxLayer);
            this.Controls.Add(this.checkBoxDisplayInPartsLists);
            this.Controls.Add(this.textBoxFullDesignation);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.PreviewBox);
            this.Controls.Add(this.textBoxPartNumber);
            this.Controls.Add(this._f166a_);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._f1676_);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControlProperties);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "_caa_";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleObjectProperties";
            this.Activated += new System.EventHandler(this.CompProps_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CompProps_FormClosed);
            this.Load += new System.EventHandler(this.CompProps_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).EndInit();
            this.tabControlProperties.ResumeLayout(false);
            this.tabPageDesignationDetails.ResumeLayout(false);
            this.tabPageDesignationDetails.PerformLayout();
            this.groupBoxParentSymbol.ResumeLayout(false);
            this.tabPageParameters.ResumeLayout(false);
            this.tabPageParameters.PerformLayout();
            this.tabPageConnectionLabels.ResumeLayout(false);
            this._f16be_.ResumeLayout(false);
            this.tabPageText.ResumeLayout(false);
            this.tabPageText.PerformLayout();
            this.groupBoxCustomTranslations.ResumeLayout(false);
            this.groupBoxCustomTranslations.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this._f14a6_.ResumeLayout(false);
            this._f264_.ResumeLayout(false);
            this._f26c_.ResumeLayout(false);
            this._f26c_.PerformLayout();
            this._f2bc_.ResumeLayout(false);
            this._f2bc_.PerformLayout();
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
            this.groupBoxFillMode.ResumeLayout(false);
            this.groupBoxHatching.ResumeLayout(false);
            this.groupBoxHatching.PerformLayout();
            this.groupBoxRotation.ResumeLayout(false);
            this.groupBoxRotation.PerformLayout();
            this.groupBoxPosition.ResumeLayout(false);
            this.groupBoxPosition.PerformLayout();
            this.groupBoxImageLocation.ResumeLayout(false);
            this.groupBoxImageLocation.PerformLayout();
            this.groupBoxScale.ResumeLayout(false);
            this.groupBoxScale.PerformLayout();
            this.groupBoxSize.ResumeLayout(false);
            this.groupBoxSize.PerformLayout();
            this.groupBoxArc.ResumeLayout(false);
            this.groupBoxArc.PerformLayout();
            this.groupBoxLineColor.ResumeLayout(false);
            this.groupBoxFillColor.ResumeLayout(false);
            this.tabPageImage.ResumeLayout(false);
            this.groupBoxImage.ResumeLayout(false);
            this.groupBoxImage.PerformLayout();
            this.tabPageEventHandlers.ResumeLayout(false);
            this.tabPageEventHandlers.PerformLayout();
            this.tabPageConfigureValve.ResumeLayout(false);
            this.groupBoxRightActuation.ResumeLayout(false);
            this.groupBoxRightActuation.PerformLayout();
            this.groupBoxLeftActuation.ResumeLayout(false);
            this.groupBoxLeftActuation.PerformLayout();
            this._f26f_.ResumeLayout(false);
            this._f7e8_.ResumeLayout(false);
            this._f7e8_.PerformLayout();
            this.groupBoxInitialPosition.ResumeLayout(false);
            this.groupBoxInitialPosition.PerformLayout();
            this.tabPageConfigureCylinder.ResumeLayout(false);
            this.groupBoxCylinderType.ResumeLayout(false);
            this.groupBoxCylinderType.PerformLayout();
            this.groupBoxReturnSpring.ResumeLayout(false);
            this.groupBoxReturnSpring.PerformLayout();
            this.groupBoxPistonRod.ResumeLayout(false);
            this.groupBoxPiston.ResumeLayout(false);
            this.groupBoxPiston.PerformLayout();
            this.groupBoxPistonPosition.ResumeLayout(false);
            this.groupBoxPistonPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPistonPosition)).EndInit();
            this.tabPageTerminals.ResumeLayout(false);
            this.tabPageTerminals.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTerminalCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTerminals)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabPageElectricCable.ResumeLayout(false);
            this.tabPageElectricCable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWireCount)).EndInit();
            this.tabPageRepresentation.ResumeLayout(false);
            this.tabPageErrorModel.ResumeLayout(false);
            this.tabPageErrorModel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrorModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
