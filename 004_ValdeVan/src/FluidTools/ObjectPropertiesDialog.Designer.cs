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
            this._f1664_ = new System.Windows.Forms.TabControl();
            this._f1697_ = new System.Windows.Forms.TabPage();
            this._f16d3_ = new System.Windows.Forms.GroupBox();
            this._f16d4_ = new System.Windows.Forms.Button();
            this._f16c8_ = new System.Windows.Forms.ComboBox();
            this._f16c7_ = new System.Windows.Forms.Button();
            this._f16d2_ = new System.Windows.Forms.ComboBox();
            this.checkBoxTreatAsContactActuator = new System.Windows.Forms.CheckBox();
            this.checkBoxDoNotUseForLineDesignation = new System.Windows.Forms.CheckBox();
            this._f16bf_ = new System.Windows.Forms.Button();
            this._f12d4_ = new DsgnCtrl.DetailedDesignationControl();
            this._f1665_ = new System.Windows.Forms.TabPage();
            this._f16dc_ = new System.Windows.Forms.CheckBox();
            this._f16da_ = new System.Windows.Forms.CheckBox();
            this._f16db_ = new System.Windows.Forms.CheckBox();
            this.tabPageConnectionLabels = new System.Windows.Forms.TabPage();
            this._f16be_ = new System.Windows.Forms.Panel();
            this._f16bc_ = new LabelCtrl._c2a6_();
            this._f16ba_ = new LabelCtrl._c2a6_();
            this._f16bd_ = new LabelCtrl._c2a6_();
            this._f16bb_ = new LabelCtrl._c2a6_();
            this._f16b8_ = new LabelCtrl._c2a6_();
            this._f16b9_ = new LabelCtrl._c2a6_();
            this._f166d_ = new System.Windows.Forms.TabPage();
            this._f16d7_ = new System.Windows.Forms.GroupBox();
            this.checkBoxInheritFromCircuit = new System.Windows.Forms.CheckBox();
            this._f16d9_ = new System.Windows.Forms.ComboBox();
            this.ButtonShowTranslationTable = new System.Windows.Forms.Button();
            this._f16c3_ = new System.Windows.Forms.Button();
            this._f16c0_ = new System.Windows.Forms.Button();
            this._f1690_ = new System.Windows.Forms.Button();
            this._f1691_ = new System.Windows.Forms.Button();
            this._f168c_ = new System.Windows.Forms.Button();
            this._f168d_ = new System.Windows.Forms.Button();
            this._f168e_ = new System.Windows.Forms.Button();
            this._f168f_ = new System.Windows.Forms.Button();
            this._f168a_ = new System.Windows.Forms.Button();
            this.ButtonLaunchCharacterMap = new System.Windows.Forms.Button();
            this._f1673_ = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._f16ed_ = new System.Windows.Forms.ComboBox();
            this.checkBoxFixedTextWidth = new System.Windows.Forms.CheckBox();
            this._f12bc_ = new System.Windows.Forms.CheckBox();
            this._f267_ = new System.Windows.Forms.Button();
            this._f1672_ = new System.Windows.Forms.Button();
            this._f12b9_ = new System.Windows.Forms.Button();
            this._f323_ = new System.Windows.Forms.Button();
            this._f1670_ = new System.Windows.Forms.RichTextBox();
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
            this._f26d_ = new System.Windows.Forms.RadioButton();
            this._f26e_ = new System.Windows.Forms.RadioButton();
            this._f166e_ = new System.Windows.Forms.RadioButton();
            this._f2bc_ = new System.Windows.Forms.GroupBox();
            this._f166f_ = new System.Windows.Forms.RadioButton();
            this._f270_ = new System.Windows.Forms.RadioButton();
            this._f271_ = new System.Windows.Forms.RadioButton();
            this._f1666_ = new System.Windows.Forms.TabPage();
            this._f1695_ = new DpiAwareToolStrip.DpiScaledToolStrip();
            this.toolStripButtonDKICut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDKICopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDKIPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDKIDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this._f16ee_ = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewCatalogue = new System.Windows.Forms.DataGridView();
            this._f1692_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f1693_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f1694_ = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._f1668_ = new System.Windows.Forms.TabPage();
            this._f1696_ = new DpiAwareToolStrip.DpiScaledToolStrip();
            this.toolStripButtonUserCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUserCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUserPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUserDelete = new System.Windows.Forms.ToolStripButton();
            this._f16d1_ = new System.Windows.Forms.ToolStripSeparator();
            this._f16d5_ = new System.Windows.Forms.ToolStripButton();
            this._f16d6_ = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowTranslationTable = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewUserAttributes = new System.Windows.Forms.DataGridView();
            this.UserAttribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayUserItem = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.UserComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f1674_ = new System.Windows.Forms.TabPage();
            this._f12d0_ = new System.Windows.Forms.GroupBox();
            this._f12d1_ = new System.Windows.Forms.RadioButton();
            this._f12d2_ = new System.Windows.Forms.RadioButton();
            this._f12cb_ = new System.Windows.Forms.CheckBox();
            this._f12ce_ = new System.Windows.Forms.GroupBox();
            this.checkBoxScaleAndRotateHatching = new System.Windows.Forms.CheckBox();
            this._f12cf_ = new FTHatchingControl.HatchingControl();
            this._f3a9_ = new System.Windows.Forms.CheckBox();
            this.labelColor = new System.Windows.Forms.Label();
            this._f16a9_ = new System.Windows.Forms.GroupBox();
            this._f279_ = new System.Windows.Forms.TextBox();
            this._f16aa_ = new System.Windows.Forms.Label();
            this._f16a3_ = new System.Windows.Forms.GroupBox();
            this._f16af_ = new System.Windows.Forms.ComboBox();
            this._f16b0_ = new System.Windows.Forms.ComboBox();
            this._f16a4_ = new System.Windows.Forms.Label();
            this._f16a5_ = new System.Windows.Forms.Label();
            this._f16a6_ = new System.Windows.Forms.TextBox();
            this._f16a7_ = new System.Windows.Forms.TextBox();
            this._f12b2_ = new System.Windows.Forms.GroupBox();
            this._f12b3_ = new System.Windows.Forms.RadioButton();
            this._f12b4_ = new System.Windows.Forms.RadioButton();
            this._f12b7_ = new System.Windows.Forms.GroupBox();
            this._f16ab_ = new System.Windows.Forms.Label();
            this._f16ac_ = new System.Windows.Forms.Label();
            this._f275_ = new System.Windows.Forms.TextBox();
            this._f276_ = new System.Windows.Forms.TextBox();
            this._f1699_ = new System.Windows.Forms.GroupBox();
            this._f16b1_ = new System.Windows.Forms.ComboBox();
            this._f16b2_ = new System.Windows.Forms.ComboBox();
            this._f169a_ = new System.Windows.Forms.Label();
            this._f169b_ = new System.Windows.Forms.Label();
            this._f169c_ = new System.Windows.Forms.TextBox();
            this._f169d_ = new System.Windows.Forms.TextBox();
            this._f12b0_ = new System.Windows.Forms.Label();
            this._f12b1_ = new System.Windows.Forms.Label();
            this.labelLineWidth = new System.Windows.Forms.Label();
            this._f12b6_ = new System.Windows.Forms.Label();
            this._f12b5_ = new System.Windows.Forms.CheckBox();
            this._f12ae_ = new System.Windows.Forms.GroupBox();
            this._f89f_ = new System.Windows.Forms.Label();
            this._f277_ = new System.Windows.Forms.Label();
            this._f12ab_ = new System.Windows.Forms.TextBox();
            this._f12ad_ = new System.Windows.Forms.TextBox();
            this._f16ad_ = new System.Windows.Forms.Label();
            this._f16ae_ = new System.Windows.Forms.Label();
            this._f26a_ = new System.Windows.Forms.Button();
            this._f12af_ = new LineCtrls._c2a7_();
            this._f12ac_ = new LineCtrls._c2a7_();
            this._f3a8_ = new LineCtrls._c2a9_();
            this._f3a7_ = new LineCtrls.LineStyleControl();
            this._f12cc_ = new System.Windows.Forms.GroupBox();
            this._f3a6_ = new LineCtrls.ColorControl();
            this._f16e2_ = new System.Windows.Forms.GroupBox();
            this._f12ca_ = new LineCtrls.ColorControl();
            this._f1698_ = new System.Windows.Forms.TabPage();
            this._f169e_ = new System.Windows.Forms.GroupBox();
            this._f169f_ = new System.Windows.Forms.Button();
            this.labelFile = new System.Windows.Forms.Label();
            this._f16a1_ = new System.Windows.Forms.CheckBox();
            this._f16a2_ = new System.Windows.Forms.TextBox();
            this.tabPageEventHandlers = new System.Windows.Forms.TabPage();
            this._f1682_ = new System.Windows.Forms.ComboBox();
            this._f1683_ = new System.Windows.Forms.ComboBox();
            this._f1684_ = new System.Windows.Forms.ComboBox();
            this._f1685_ = new System.Windows.Forms.ComboBox();
            this._f1686_ = new System.Windows.Forms.ComboBox();
            this._f2c5_ = new System.Windows.Forms.Label();
            this._f167a_ = new System.Windows.Forms.Button();
            this._f167b_ = new System.Windows.Forms.TextBox();
            this._f167c_ = new System.Windows.Forms.Button();
            this._f167d_ = new System.Windows.Forms.TextBox();
            this._f167e_ = new System.Windows.Forms.Button();
            this._f167f_ = new System.Windows.Forms.TextBox();
            this._f1680_ = new System.Windows.Forms.Button();
            this._f1681_ = new System.Windows.Forms.TextBox();
            this._f1678_ = new System.Windows.Forms.Button();
            this._f1679_ = new System.Windows.Forms.TextBox();
            this._f4c3_ = new System.Windows.Forms.Label();
            this._f2cf_ = new System.Windows.Forms.Label();
            this._f4c1_ = new System.Windows.Forms.Label();
            this._f2ca_ = new System.Windows.Forms.Label();
            this._f2c8_ = new System.Windows.Forms.Label();
            this.labelProductCatalogue = new System.Windows.Forms.Label();
            this.labelCustomTranslations = new System.Windows.Forms.Label();
            this.tabPageConfigureValve = new System.Windows.Forms.TabPage();
            this.groupBoxLocation = new System.Windows.Forms.GroupBox();
            this._f92a_ = new System.Windows.Forms.CheckBox();
            this._f92b_ = new System.Windows.Forms.CheckBox();
            this._f4ae_ = new System.Windows.Forms.Label();
            this._f92c_ = new System.Windows.Forms.CheckBox();
            this._f92d_ = new System.Windows.Forms.CheckBox();
            this._f92e_ = new SymCtrl.SymbolComboBox();
            this._f92f_ = new System.Windows.Forms.Label();
            this._f930_ = new SymCtrl.SymbolComboBox();
            this._f4b3_ = new System.Windows.Forms.Label();
            this._f931_ = new System.Windows.Forms.CheckBox();
            this._f932_ = new SymCtrl.SymbolComboBox();
            this._f933_ = new System.Windows.Forms.Label();
            this._f934_ = new System.Windows.Forms.CheckBox();
            this.groupBoxCircuit = new System.Windows.Forms.GroupBox();
            this._f935_ = new System.Windows.Forms.CheckBox();
            this._f936_ = new System.Windows.Forms.CheckBox();
            this._f8ac_ = new System.Windows.Forms.Label();
            this._f937_ = new System.Windows.Forms.Label();
            this._f4a9_ = new System.Windows.Forms.Label();
            this._f4a4_ = new System.Windows.Forms.Label();
            this._f938_ = new System.Windows.Forms.CheckBox();
            this._f939_ = new System.Windows.Forms.CheckBox();
            this._f93a_ = new System.Windows.Forms.CheckBox();
            this._f93b_ = new System.Windows.Forms.CheckBox();
            this._f93c_ = new SymCtrl.SymbolComboBox();
            this._f93d_ = new SymCtrl.SymbolComboBox();
            this._f93e_ = new SymCtrl.SymbolComboBox();
            this._f26f_ = new System.Windows.Forms.GroupBox();
            this._f7e8_ = new System.Windows.Forms.GroupBox();
            this.radioButtonRight = new System.Windows.Forms.RadioButton();
            this.radioButtonLeft = new System.Windows.Forms.RadioButton();
            this.checkBoxDominantSignal = new System.Windows.Forms.CheckBox();
            this._f942_ = new SymCtrl.SymbolComboBox();
            this._f943_ = new SymCtrl.SymbolComboBox();
            this._f944_ = new SymCtrl.SymbolComboBox();
            this._f945_ = new SymCtrl.SymbolComboBox();
            this._f7e5_ = new System.Windows.Forms.GroupBox();
            this._f946_ = new System.Windows.Forms.RadioButton();
            this._f947_ = new System.Windows.Forms.RadioButton();
            this._f948_ = new System.Windows.Forms.RadioButton();
            this._f949_ = new System.Windows.Forms.RadioButton();
            this.tabPageConfigureCylinder = new System.Windows.Forms.TabPage();
            this._f368_ = new System.Windows.Forms.GroupBox();
            this._f369_ = new System.Windows.Forms.RadioButton();
            this.radioButtonDoubleActingCylinder = new System.Windows.Forms.RadioButton();
            this._f36b_ = new System.Windows.Forms.RadioButton();
            this._f36c_ = new SymCtrl.SymbolComboBox();
            this._f36d_ = new System.Windows.Forms.GroupBox();
            this.checkBoxRight = new System.Windows.Forms.CheckBox();
            this.checkBoxLeft = new System.Windows.Forms.CheckBox();
            this._f370_ = new System.Windows.Forms.GroupBox();
            this._f371_ = new SymCtrl.SymbolComboBox();
            this._f372_ = new System.Windows.Forms.GroupBox();
            this.checkBoxSelfAdjustingCushioning = new System.Windows.Forms.CheckBox();
            this.checkBoxAdjustableCushioning = new System.Windows.Forms.CheckBox();
            this.checkBoxCylinderCushioning = new System.Windows.Forms.CheckBox();
            this._f376_ = new SymCtrl.SymbolComboBox();
            this._f1689_ = new System.Windows.Forms.GroupBox();
            this._f378_ = new System.Windows.Forms.Label();
            this._f379_ = new System.Windows.Forms.Label();
            this._f37a_ = new System.Windows.Forms.Label();
            this._f37b_ = new System.Windows.Forms.Label();
            this._f37c_ = new System.Windows.Forms.Label();
            this._f37d_ = new System.Windows.Forms.TrackBar();
            this.tabPageTerminals = new System.Windows.Forms.TabPage();
            this.ButtonReverseCableDirection = new System.Windows.Forms.Button();
            this.ButtonReverseAllCableDirections = new System.Windows.Forms.Button();
            this._f2b3_ = new System.Windows.Forms.Label();
            this._f16b5_ = new System.Windows.Forms.NumericUpDown();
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
            this._f16cb_ = new System.Windows.Forms.DataGridView();
            this._f16cd_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16ce_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16cf_ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Page = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._f16d0_ = new System.Windows.Forms.DataGridViewButtonColumn();
            this._f16cc_ = new System.Windows.Forms.NumericUpDown();
            this._f274_ = new System.Windows.Forms.Label();
            this.labelNumberOfWires = new System.Windows.Forms.Label();
            this._f16c2_ = new System.Windows.Forms.TabPage();
            this._f11f8_ = new CompCtrls._c59_();
            this._f16e3_ = new System.Windows.Forms.TabPage();
            this._f16e4_ = new System.Windows.Forms.CheckBox();
            this._f16e5_ = new System.Windows.Forms.CheckBox();
            this._f16e6_ = new System.Windows.Forms.CheckBox();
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
            this._f166b_ = new System.Windows.Forms.TextBox();
            this._f166c_ = new System.Windows.Forms.Button();
            this.systemFontDialog = new System.Windows.Forms.FontDialog();
            this._f27b_ = new System.Windows.Forms.ColorDialog();
            this._f1671_ = new System.Windows.Forms.ColorDialog();
            this.label3 = new System.Windows.Forms.Label();
            this._f316_ = new System.Windows.Forms.ComboBox();
            this._f1675_ = new System.Windows.Forms.TextBox();
            this._f1676_ = new System.Windows.Forms.CheckBox();
            this._f413_ = new System.Windows.Forms.TextBox();
            this._f2cc_ = new System.Windows.Forms.Label();
            this._f12ba_ = new System.Windows.Forms.CheckBox();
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
            this._f16dd_ = new System.Windows.Forms.CheckBox();
            this._f16ef_ = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).BeginInit();
            this._f1664_.SuspendLayout();
            this._f1697_.SuspendLayout();
            this._f16d3_.SuspendLayout();
            this._f1665_.SuspendLayout();
            this.tabPageConnectionLabels.SuspendLayout();
            this._f16be_.SuspendLayout();
            this._f166d_.SuspendLayout();
            this._f16d7_.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this._f14a6_.SuspendLayout();
            this._f264_.SuspendLayout();
            this._f26c_.SuspendLayout();
            this._f2bc_.SuspendLayout();
            this._f1666_.SuspendLayout();
            this._f1695_.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCatalogue)).BeginInit();
            this._f1668_.SuspendLayout();
            this._f1696_.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUserAttributes)).BeginInit();
            this._f1674_.SuspendLayout();
            this._f12d0_.SuspendLayout();
            this._f12ce_.SuspendLayout();
            this._f16a9_.SuspendLayout();
            this._f16a3_.SuspendLayout();
            this._f12b2_.SuspendLayout();
            this._f12b7_.SuspendLayout();
            this._f1699_.SuspendLayout();
            this._f12ae_.SuspendLayout();
            this._f12cc_.SuspendLayout();
            this._f16e2_.SuspendLayout();
            this._f1698_.SuspendLayout();
            this._f169e_.SuspendLayout();
            this.tabPageEventHandlers.SuspendLayout();
            this.tabPageConfigureValve.SuspendLayout();
            this.groupBoxLocation.SuspendLayout();
            this.groupBoxCircuit.SuspendLayout();
            this._f26f_.SuspendLayout();
            this._f7e8_.SuspendLayout();
            this._f7e5_.SuspendLayout();
            this.tabPageConfigureCylinder.SuspendLayout();
            this._f368_.SuspendLayout();
            this._f36d_.SuspendLayout();
            this._f370_.SuspendLayout();
            this._f372_.SuspendLayout();
            this._f1689_.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._f37d_)).BeginInit();
            this.tabPageTerminals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._f16b5_)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTerminals)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.tabPageElectricCable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._f16cb_)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._f16cc_)).BeginInit();
            this._f16c2_.SuspendLayout();
            this._f16e3_.SuspendLayout();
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
            // _f1664_
            // 
            this._f1664_.Controls.Add(this._f1697_);
            this._f1664_.Controls.Add(this._f1665_);
            this._f1664_.Controls.Add(this.tabPageConnectionLabels);
            this._f1664_.Controls.Add(this._f166d_);
            this._f1664_.Controls.Add(this._f1666_);
            this._f1664_.Controls.Add(this._f1668_);
            this._f1664_.Controls.Add(this._f1674_);
            this._f1664_.Controls.Add(this._f1698_);
            this._f1664_.Controls.Add(this.tabPageEventHandlers);
            this._f1664_.Controls.Add(this.tabPageConfigureValve);
            this._f1664_.Controls.Add(this.tabPageConfigureCylinder);
            this._f1664_.Controls.Add(this.tabPageTerminals);
            this._f1664_.Controls.Add(this.tabPageElectricCable);
            this._f1664_.Controls.Add(this._f16c2_);
            this._f1664_.Controls.Add(this._f16e3_);
            this._f1664_.Location = new System.Drawing.Point(12, 169);
            this._f1664_.Margin = new System.Windows.Forms.Padding(0);
            this._f1664_.Name = "_f1664_";
            this._f1664_.SelectedIndex = 0;
            this._f1664_.Size = new System.Drawing.Size(571, 341);
            this._f1664_.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this._f1664_.TabIndex = 0;
            this._f1664_.SelectedIndexChanged += new System.EventHandler(this._f15e3_);
            // 
            // _f1697_
            // 
            this._f1697_.Controls.Add(this._f16d3_);
            this._f1697_.Controls.Add(this._f16d2_);
            this._f1697_.Controls.Add(this.checkBoxTreatAsContactActuator);
            this._f1697_.Controls.Add(this.checkBoxDoNotUseForLineDesignation);
            this._f1697_.Controls.Add(this._f16bf_);
            this._f1697_.Controls.Add(this._f12d4_);
            this._f1697_.Location = new System.Drawing.Point(4, 22);
            this._f1697_.Name = "_f1697_";
            this._f1697_.Padding = new System.Windows.Forms.Padding(3);
            this._f1697_.Size = new System.Drawing.Size(563, 315);
            this._f1697_.TabIndex = 8;
            this._f1697_.Text = "~TabIdentificationDetails";
            this._f1697_.UseVisualStyleBackColor = true;
            // 
            // _f16d3_
            // 
            this._f16d3_.Controls.Add(this._f16d4_);
            this._f16d3_.Controls.Add(this._f16c8_);
            this._f16d3_.Controls.Add(this._f16c7_);
            this._f16d3_.Location = new System.Drawing.Point(223, 10);
            this._f16d3_.Name = "_f16d3_";
            this._f16d3_.Size = new System.Drawing.Size(330, 78);
            this._f16d3_.TabIndex = 31;
            this._f16d3_.TabStop = false;
            this._f16d3_.Text = "~ParentSymbol";
            // 
            // _f16d4_
            // 
            this._f16d4_.Enabled = false;
            this._f16d4_.Location = new System.Drawing.Point(185, 46);
            this._f16d4_.Name = "_f16d4_";
            this._f16d4_.Size = new System.Drawing.Size(139, 23);
            this._f16d4_.TabIndex = 26;
            this._f16d4_.Text = "~ButtonFindTarget";
            this._f16d4_.UseVisualStyleBackColor = true;
            this._f16d4_.Click += new System.EventHandler(this._f1639_);
            // 
            // _f16c8_
            // 
            this._f16c8_.FormattingEnabled = true;
            this._f16c8_.Location = new System.Drawing.Point(10, 19);
            this._f16c8_.Name = "_f16c8_";
            this._f16c8_.Size = new System.Drawing.Size(314, 21);
            this._f16c8_.TabIndex = 25;
            this._f16c8_.SelectedIndexChanged += new System.EventHandler(this._f1637_);
            this._f16c8_.TextChanged += new System.EventHandler(this._f1637_);
            // 
            // _f16c7_
            // 
            this._f16c7_.Location = new System.Drawing.Point(58, 46);
            this._f16c7_.Name = "_f16c7_";
            this._f16c7_.Size = new System.Drawing.Size(121, 23);
            this._f16c7_.TabIndex = 21;
            this._f16c7_.Text = "~ButtonBrowse";
            this._f16c7_.UseVisualStyleBackColor = true;
            this._f16c7_.Click += new System.EventHandler(this.buttonBrowseObjects_Click);
            // 
            // _f16d2_
            // 
            this._f16d2_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f16d2_.FormattingEnabled = true;
            this._f16d2_.Items.AddRange(new object[] {
            "~PrimarySymbol",
            "~SecondarySymbol",
            "~SubSymbol"});
            this._f16d2_.Location = new System.Drawing.Point(6, 61);
            this._f16d2_.Name = "_f16d2_";
            this._f16d2_.Size = new System.Drawing.Size(196, 21);
            this._f16d2_.TabIndex = 29;
            this._f16d2_.SelectedIndexChanged += new System.EventHandler(this.comboBoxSymbolType_SelectedIndexChanged);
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
            // _f16bf_
            // 
            this._f16bf_.Location = new System.Drawing.Point(6, 10);
            this._f16bf_.Name = "_f16bf_";
            this._f16bf_.Size = new System.Drawing.Size(156, 23);
            this._f16bf_.TabIndex = 5;
            this._f16bf_.Text = "~ButtonFindTarget";
            this._f16bf_.UseVisualStyleBackColor = true;
            this._f16bf_.Click += new System.EventHandler(this.buttonSourceConnector_Click);
            // 
            // _f12d4_
            // 
            this._f12d4_.DesignatingSystem = GalriVia.FTComponent.DesignatingSystem.None;
            this._f12d4_.Indeterminate = false;
            this._f12d4_.Location = new System.Drawing.Point(6, 106);
            this._f12d4_.Name = "_f12d4_";
            this._f12d4_.Size = new System.Drawing.Size(551, 214);
            this._f12d4_.TabIndex = 0;
            // 
            // _f1665_
            // 
            this._f1665_.BackColor = System.Drawing.SystemColors.Control;
            this._f1665_.Controls.Add(this._f16dc_);
            this._f1665_.Controls.Add(this._f16da_);
            this._f1665_.Controls.Add(this._f16db_);
            this._f1665_.Controls.Add(this.dataGridViewParameters);
            this._f1665_.Location = new System.Drawing.Point(4, 22);
            this._f1665_.Name = "_f1665_";
            this._f1665_.Padding = new System.Windows.Forms.Padding(3);
            this._f1665_.Size = new System.Drawing.Size(563, 315);
            this._f1665_.TabIndex = 0;
            this._f1665_.Text = "~TabComponentParameters";
            // 
            // _f16dc_
            // 
            this._f16dc_.AutoSize = true;
            this._f16dc_.Location = new System.Drawing.Point(192, 6);
            this._f16dc_.Name = "_f16dc_";
            this._f16dc_.Size = new System.Drawing.Size(184, 17);
            this._f16dc_.TabIndex = 11;
            this._f16dc_.Text = "~OptionDisplayParameterVariable";
            this._f16dc_.UseVisualStyleBackColor = true;
            // 
            // _f16da_
            // 
            this._f16da_.AutoSize = true;
            this._f16da_.Location = new System.Drawing.Point(382, 6);
            this._f16da_.Name = "_f16da_";
            this._f16da_.Size = new System.Drawing.Size(117, 17);
            this._f16da_.TabIndex = 10;
            this._f16da_.Text = "~OptionDisplayUnit";
            this._f16da_.UseVisualStyleBackColor = true;
            // 
            // _f16db_
            // 
            this._f16db_.AutoSize = true;
            this._f16db_.Location = new System.Drawing.Point(6, 6);
            this._f16db_.Name = "_f16db_";
            this._f16db_.Size = new System.Drawing.Size(202, 17);
            this._f16db_.TabIndex = 9;
            this._f16db_.Text = "~OptionDisplayParameterDesignation";
            this._f16db_.UseVisualStyleBackColor = true;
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
            // _f166d_
            // 
            this._f166d_.Controls.Add(this._f16d7_);
            this._f166d_.Controls.Add(this.ButtonShowTranslationTable);
            this._f166d_.Controls.Add(this._f16c3_);
            this._f166d_.Controls.Add(this._f16c0_);
            this._f166d_.Controls.Add(this._f1690_);
            this._f166d_.Controls.Add(this._f1691_);
            this._f166d_.Controls.Add(this._f168c_);
            this._f166d_.Controls.Add(this._f168d_);
            this._f166d_.Controls.Add(this._f168e_);
            this._f166d_.Controls.Add(this._f168f_);
            this._f166d_.Controls.Add(this._f168a_);
            this._f166d_.Controls.Add(this.ButtonLaunchCharacterMap);
            this._f166d_.Controls.Add(this._f1673_);
            this._f166d_.Controls.Add(this.groupBox1);
            this._f166d_.Controls.Add(this._f323_);
            this._f166d_.Controls.Add(this._f1670_);
            this._f166d_.Controls.Add(this._f264_);
            this._f166d_.Location = new System.Drawing.Point(4, 22);
            this._f166d_.Name = "_f166d_";
            this._f166d_.Padding = new System.Windows.Forms.Padding(3);
            this._f166d_.Size = new System.Drawing.Size(563, 315);
            this._f166d_.TabIndex = 3;
            this._f166d_.Text = "~TabEditText";
            this._f166d_.UseVisualStyleBackColor = true;
            this._f166d_.Enter += new System.EventHandler(this._f15fc_);
            this._f166d_.Leave += new System.EventHandler(this._f15fd_);
            // 
            // _f16d7_
            // 
            this._f16d7_.Controls.Add(this.checkBoxInheritFromCircuit);
            this._f16d7_.Controls.Add(this._f16d9_);
            this._f16d7_.Location = new System.Drawing.Point(6, 238);
            this._f16d7_.Name = "_f16d7_";
            this._f16d7_.Size = new System.Drawing.Size(340, 42);
            this._f16d7_.TabIndex = 16;
            this._f16d7_.TabStop = false;
            this._f16d7_.Text = "~LabelCustomTranslations";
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
            // _f16d9_
            // 
            this._f16d9_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f16d9_.FormattingEnabled = true;
            this._f16d9_.Location = new System.Drawing.Point(157, 13);
            this._f16d9_.Name = "_f16d9_";
            this._f16d9_.Size = new System.Drawing.Size(177, 21);
            this._f16d9_.TabIndex = 4;
            this._f16d9_.SelectedIndexChanged += new System.EventHandler(this._f1640_);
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
            // _f16c3_
            // 
            this._f16c3_.Location = new System.Drawing.Point(6, 35);
            this._f16c3_.Name = "_f16c3_";
            this._f16c3_.Size = new System.Drawing.Size(168, 23);
            this._f16c3_.TabIndex = 14;
            this._f16c3_.Text = "~ButtonPredefinedVariable";
            this._f16c3_.UseVisualStyleBackColor = true;
            this._f16c3_.Click += new System.EventHandler(this.buttonAppendSymbol_Click);
            // 
            // _f16c0_
            // 
            this._f16c0_.Location = new System.Drawing.Point(180, 35);
            this._f16c0_.Name = "_f16c0_";
            this._f16c0_.Size = new System.Drawing.Size(166, 23);
            this._f16c0_.TabIndex = 13;
            this._f16c0_.Text = "~ButtonFindTarget";
            this._f16c0_.UseVisualStyleBackColor = true;
            this._f16c0_.Click += new System.EventHandler(this.buttonSourceRefComp_Click);
            // 
            // _f1690_
            // 
            this._f1690_.Location = new System.Drawing.Point(180, 286);
            this._f1690_.Name = "_f1690_";
            this._f1690_.Size = new System.Drawing.Size(23, 23);
            this._f1690_.TabIndex = 10;
            this._f1690_.Text = "×";
            this._f1690_.UseVisualStyleBackColor = true;
            this._f1690_.Click += new System.EventHandler(this._f160a_);
            // 
            // _f1691_
            // 
            this._f1691_.Location = new System.Drawing.Point(151, 286);
            this._f1691_.Name = "_f1691_";
            this._f1691_.Size = new System.Drawing.Size(23, 23);
            this._f1691_.TabIndex = 9;
            this._f1691_.Text = "•";
            this._f1691_.UseVisualStyleBackColor = true;
            this._f1691_.Click += new System.EventHandler(this._f1609_);
            // 
            // _f168c_
            // 
            this._f168c_.Location = new System.Drawing.Point(122, 286);
            this._f168c_.Name = "_f168c_";
            this._f168c_.Size = new System.Drawing.Size(23, 23);
            this._f168c_.TabIndex = 8;
            this._f168c_.Text = "¾";
            this._f168c_.UseVisualStyleBackColor = true;
            this._f168c_.Click += new System.EventHandler(this._f1608_);
            // 
            // _f168d_
            // 
            this._f168d_.Location = new System.Drawing.Point(93, 286);
            this._f168d_.Name = "_f168d_";
            this._f168d_.Size = new System.Drawing.Size(23, 23);
            this._f168d_.TabIndex = 7;
            this._f168d_.Text = "½";
            this._f168d_.UseVisualStyleBackColor = true;
            this._f168d_.Click += new System.EventHandler(this._f1607_);
            // 
            // _f168e_
            // 
            this._f168e_.Location = new System.Drawing.Point(64, 286);
            this._f168e_.Name = "_f168e_";
            this._f168e_.Size = new System.Drawing.Size(23, 23);
            this._f168e_.TabIndex = 6;
            this._f168e_.Text = "¼";
            this._f168e_.UseVisualStyleBackColor = true;
            this._f168e_.Click += new System.EventHandler(this._f1606_);
            // 
            // _f168f_
            // 
            this._f168f_.Location = new System.Drawing.Point(35, 286);
            this._f168f_.Name = "_f168f_";
            this._f168f_.Size = new System.Drawing.Size(23, 23);
            this._f168f_.TabIndex = 5;
            this._f168f_.Text = "±";
            this._f168f_.UseVisualStyleBackColor = true;
            this._f168f_.Click += new System.EventHandler(this._f1605_);
            // 
            // _f168a_
            // 
            this._f168a_.Location = new System.Drawing.Point(6, 286);
            this._f168a_.Name = "_f168a_";
            this._f168a_.Size = new System.Drawing.Size(23, 23);
            this._f168a_.TabIndex = 4;
            this._f168a_.Text = "Ø";
            this._f168a_.UseVisualStyleBackColor = true;
            this._f168a_.Click += new System.EventHandler(this._f1604_);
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
            // _f1673_
            // 
            this._f1673_.AutoSize = true;
            this._f1673_.Location = new System.Drawing.Point(6, 10);
            this._f1673_.Name = "_f1673_";
            this._f1673_.Size = new System.Drawing.Size(100, 17);
            this._f1673_.TabIndex = 3;
            this._f1673_.Text = "~IsAttributeLink";
            this._f1673_.UseVisualStyleBackColor = true;
            this._f1673_.CheckedChanged += new System.EventHandler(this._f15e0_);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._f16ef_);
            this.groupBox1.Controls.Add(this._f16ed_);
            this.groupBox1.Controls.Add(this.checkBoxFixedTextWidth);
            this.groupBox1.Controls.Add(this._f12bc_);
            this.groupBox1.Controls.Add(this._f267_);
            this.groupBox1.Controls.Add(this._f1672_);
            this.groupBox1.Controls.Add(this._f12b9_);
            this.groupBox1.Location = new System.Drawing.Point(352, 132);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(205, 148);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~TextAttributes";
            // 
            // _f16ed_
            // 
            this._f16ed_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f16ed_.FormattingEnabled = true;
            this._f16ed_.Location = new System.Drawing.Point(30, 95);
            this._f16ed_.Name = "_f16ed_";
            this._f16ed_.Size = new System.Drawing.Size(168, 21);
            this._f16ed_.TabIndex = 3;
            this._f16ed_.SelectedValueChanged += new System.EventHandler(this._f15df_);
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
            // _f12bc_
            // 
            this._f12bc_.AutoSize = true;
            this._f12bc_.Location = new System.Drawing.Point(6, 75);
            this._f12bc_.Name = "_f12bc_";
            this._f12bc_.Size = new System.Drawing.Size(114, 17);
            this._f12bc_.TabIndex = 2;
            this._f12bc_.Text = "~OptionFrameText";
            this._f12bc_.UseVisualStyleBackColor = true;
            this._f12bc_.CheckedChanged += new System.EventHandler(this.checkBoxFrameText_CheckedChanged);
            // 
            // _f267_
            // 
            this._f267_.Location = new System.Drawing.Point(111, 19);
            this._f267_.Name = "_f267_";
            this._f267_.Size = new System.Drawing.Size(88, 23);
            this._f267_.TabIndex = 1;
            this._f267_.Text = "~ButtonColor";
            this._f267_.UseVisualStyleBackColor = true;
            this._f267_.Click += new System.EventHandler(this._f255_);
            // 
            // _f1672_
            // 
            this._f1672_.Location = new System.Drawing.Point(164, 48);
            this._f1672_.Name = "_f1672_";
            this._f1672_.Size = new System.Drawing.Size(35, 23);
            this._f1672_.TabIndex = 1;
            this._f1672_.Text = "...";
            this._f1672_.UseVisualStyleBackColor = true;
            this._f1672_.Click += new System.EventHandler(this._f15d6_);
            // 
            // _f12b9_
            // 
            this._f12b9_.Location = new System.Drawing.Point(6, 19);
            this._f12b9_.Name = "_f12b9_";
            this._f12b9_.Size = new System.Drawing.Size(99, 23);
            this._f12b9_.TabIndex = 0;
            this._f12b9_.Text = "~ButtonFont";
            this._f12b9_.UseVisualStyleBackColor = true;
            this._f12b9_.Click += new System.EventHandler(this._f126e_);
            // 
            // _f323_
            // 
            this._f323_.Location = new System.Drawing.Point(180, 6);
            this._f323_.Name = "_f323_";
            this._f323_.Size = new System.Drawing.Size(166, 23);
            this._f323_.TabIndex = 12;
            this._f323_.Text = "~ButtonBrowse";
            this._f323_.UseVisualStyleBackColor = true;
            this._f323_.Click += new System.EventHandler(this.buttonAppendAttribute_Click);
            // 
            // _f1670_
            // 
            this._f1670_.ContextMenuStrip = this._f14a6_;
            this._f1670_.Location = new System.Drawing.Point(6, 64);
            this._f1670_.Name = "_f1670_";
            this._f1670_.Size = new System.Drawing.Size(340, 168);
            this._f1670_.TabIndex = 0;
            this._f1670_.Text = "";
            this._f1670_.WordWrap = false;
            this._f1670_.TextChanged += new System.EventHandler(this._f15de_);
            this._f1670_.KeyDown += new System.Windows.Forms.KeyEventHandler(this._f15dd_);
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
            this.MenuItemPaste.Click += new System.EventHandler(this._f143e_);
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
            this._f26c_.Controls.Add(this._f26d_);
            this._f26c_.Controls.Add(this._f26e_);
            this._f26c_.Controls.Add(this._f166e_);
            this._f26c_.Location = new System.Drawing.Point(105, 18);
            this._f26c_.Name = "_f26c_";
            this._f26c_.Size = new System.Drawing.Size(92, 95);
            this._f26c_.TabIndex = 1;
            this._f26c_.TabStop = false;
            this._f26c_.Text = "~VerticalAlignment";
            // 
            // _f26d_
            // 
            this._f26d_.AutoSize = true;
            this._f26d_.Location = new System.Drawing.Point(6, 19);
            this._f26d_.Name = "_f26d_";
            this._f26d_.Size = new System.Drawing.Size(97, 17);
            this._f26d_.TabIndex = 0;
            this._f26d_.TabStop = true;
            this._f26d_.Text = "~TopAlignment";
            this._f26d_.UseVisualStyleBackColor = true;
            this._f26d_.CheckedChanged += new System.EventHandler(this._f15dc_);
            // 
            // _f26e_
            // 
            this._f26e_.AutoSize = true;
            this._f26e_.Location = new System.Drawing.Point(6, 71);
            this._f26e_.Name = "_f26e_";
            this._f26e_.Size = new System.Drawing.Size(111, 17);
            this._f26e_.TabIndex = 2;
            this._f26e_.TabStop = true;
            this._f26e_.Text = "~BottomAlignment";
            this._f26e_.UseVisualStyleBackColor = true;
            this._f26e_.CheckedChanged += new System.EventHandler(this._f15dc_);
            // 
            // _f166e_
            // 
            this._f166e_.AutoSize = true;
            this._f166e_.Location = new System.Drawing.Point(6, 45);
            this._f166e_.Name = "_f166e_";
            this._f166e_.Size = new System.Drawing.Size(144, 17);
            this._f166e_.TabIndex = 1;
            this._f166e_.TabStop = true;
            this._f166e_.Text = "~CenterAlignmentVertical";
            this._f166e_.UseVisualStyleBackColor = true;
            this._f166e_.CheckedChanged += new System.EventHandler(this._f15dc_);
            // 
            // _f2bc_
            // 
            this._f2bc_.Controls.Add(this._f166f_);
            this._f2bc_.Controls.Add(this._f270_);
            this._f2bc_.Controls.Add(this._f271_);
            this._f2bc_.Location = new System.Drawing.Point(6, 18);
            this._f2bc_.Name = "_f2bc_";
            this._f2bc_.Size = new System.Drawing.Size(92, 95);
            this._f2bc_.TabIndex = 0;
            this._f2bc_.TabStop = false;
            this._f2bc_.Text = "~HorizontalAlignment";
            // 
            // _f166f_
            // 
            this._f166f_.AutoSize = true;
            this._f166f_.Location = new System.Drawing.Point(6, 45);
            this._f166f_.Name = "_f166f_";
            this._f166f_.Size = new System.Drawing.Size(156, 17);
            this._f166f_.TabIndex = 1;
            this._f166f_.TabStop = true;
            this._f166f_.Text = "~CenterAlignmentHorizontal";
            this._f166f_.UseVisualStyleBackColor = true;
            this._f166f_.CheckedChanged += new System.EventHandler(this._f15dc_);
            // 
            // _f270_
            // 
            this._f270_.AutoSize = true;
            this._f270_.Location = new System.Drawing.Point(6, 71);
            this._f270_.Name = "_f270_";
            this._f270_.Size = new System.Drawing.Size(103, 17);
            this._f270_.TabIndex = 2;
            this._f270_.TabStop = true;
            this._f270_.Text = "~RightAlignment";
            this._f270_.UseVisualStyleBackColor = true;
            this._f270_.CheckedChanged += new System.EventHandler(this._f15dc_);
            // 
            // _f271_
            // 
            this._f271_.AutoSize = true;
            this._f271_.Location = new System.Drawing.Point(6, 19);
            this._f271_.Name = "_f271_";
            this._f271_.Size = new System.Drawing.Size(96, 17);
            this._f271_.TabIndex = 0;
            this._f271_.TabStop = true;
            this._f271_.Text = "~LeftAlignment";
            this._f271_.UseVisualStyleBackColor = true;
            this._f271_.CheckedChanged += new System.EventHandler(this._f15dc_);
            // 
            // _f1666_
            // 
            this._f1666_.BackColor = System.Drawing.SystemColors.Control;
            this._f1666_.Controls.Add(this._f1695_);
            this._f1666_.Controls.Add(this.dataGridViewCatalogue);
            this._f1666_.Location = new System.Drawing.Point(4, 22);
            this._f1666_.Name = "_f1666_";
            this._f1666_.Size = new System.Drawing.Size(563, 315);
            this._f1666_.TabIndex = 1;
            this._f1666_.Text = "~TabCatalogueProperties";
            // 
            // _f1695_
            // 
            this._f1695_.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._f1695_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDKICut,
            this.toolStripButtonDKICopy,
            this.toolStripButtonDKIPaste,
            this.toolStripSeparator3,
            this.toolStripButtonDKIDelete,
            this.toolStripSeparator9,
            this._f16ee_});
            this._f1695_.Location = new System.Drawing.Point(0, 0);
            this._f1695_.Name = "_f1695_";
            this._f1695_.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._f1695_.Size = new System.Drawing.Size(563, 25);
            this._f1695_.TabIndex = 10;
            this._f1695_.Text = "toolStrip1";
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
            // _f16ee_
            // 
            this._f16ee_.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._f16ee_.Image = global::FluidTools.Properties.Resources.MenuItemEdit_Image;
            this._f16ee_.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._f16ee_.Name = "_f16ee_";
            this._f16ee_.Size = new System.Drawing.Size(23, 22);
            this._f16ee_.Text = "~MenuItemEdit";
            this._f16ee_.Click += new System.EventHandler(this._f1619_);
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
            this._f1692_,
            this._f1693_,
            this._f1694_});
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
            // _f1692_
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this._f1692_.DefaultCellStyle = dataGridViewCellStyle3;
            this._f1692_.HeaderText = "~ColumnHeaderAttribute";
            this._f1692_.Name = "_f1692_";
            this._f1692_.ReadOnly = true;
            // 
            // _f1693_
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this._f1693_.DefaultCellStyle = dataGridViewCellStyle4;
            this._f1693_.HeaderText = "~ColumnHeaderValue";
            this._f1693_.Name = "_f1693_";
            this._f1693_.ReadOnly = true;
            // 
            // _f1694_
            // 
            this._f1694_.HeaderText = "~DoDisplay";
            this._f1694_.Name = "_f1694_";
            // 
            // _f1668_
            // 
            this._f1668_.BackColor = System.Drawing.SystemColors.Control;
            this._f1668_.Controls.Add(this._f1696_);
            this._f1668_.Controls.Add(this.dataGridViewUserAttributes);
            this._f1668_.Location = new System.Drawing.Point(4, 22);
            this._f1668_.Name = "_f1668_";
            this._f1668_.Size = new System.Drawing.Size(563, 315);
            this._f1668_.TabIndex = 2;
            this._f1668_.Text = "~TabUserDefinedProperties";
            // 
            // _f1696_
            // 
            this._f1696_.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._f1696_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonUserCut,
            this.toolStripButtonUserCopy,
            this.toolStripButtonUserPaste,
            this.toolStripSeparator4,
            this.toolStripButtonUserDelete,
            this._f16d1_,
            this._f16d5_,
            this._f16d6_,
            this.toolStripButtonShowTranslationTable});
            this._f1696_.Location = new System.Drawing.Point(0, 0);
            this._f1696_.Name = "_f1696_";
            this._f1696_.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._f1696_.Size = new System.Drawing.Size(563, 25);
            this._f1696_.TabIndex = 11;
            this._f1696_.Text = "toolStrip2";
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
            // _f16d5_
            // 
            this._f16d5_.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._f16d5_.Enabled = false;
            this._f16d5_.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonTextBuffer.Image")));
            this._f16d5_.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._f16d5_.Name = "toolStripDropDownButtonTextBuffer";
            this._f16d5_.Size = new System.Drawing.Size(136, 22);
            this._f16d5_.Text = "~MenuItemTextBuffer";
            this._f16d5_.Click += new System.EventHandler(this._f163a_);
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
            // _f1674_
            // 
            this._f1674_.Controls.Add(this._f12d0_);
            this._f1674_.Controls.Add(this._f12cb_);
            this._f1674_.Controls.Add(this._f12ce_);
            this._f1674_.Controls.Add(this._f3a9_);
            this._f1674_.Controls.Add(this.labelColor);
            this._f1674_.Controls.Add(this._f16a9_);
            this._f1674_.Controls.Add(this._f16a3_);
            this._f1674_.Controls.Add(this._f12b2_);
            this._f1674_.Controls.Add(this._f12b7_);
            this._f1674_.Controls.Add(this._f1699_);
            this._f1674_.Controls.Add(this._f12b0_);
            this._f1674_.Controls.Add(this._f12b1_);
            this._f1674_.Controls.Add(this.labelLineWidth);
            this._f1674_.Controls.Add(this._f12b6_);
            this._f1674_.Controls.Add(this._f12b5_);
            this._f1674_.Controls.Add(this._f12ae_);
            this._f1674_.Controls.Add(this._f26a_);
            this._f1674_.Controls.Add(this._f12af_);
            this._f1674_.Controls.Add(this._f12ac_);
            this._f1674_.Controls.Add(this._f3a8_);
            this._f1674_.Controls.Add(this._f3a7_);
            this._f1674_.Controls.Add(this._f12cc_);
            this._f1674_.Controls.Add(this._f16e2_);
            this._f1674_.Location = new System.Drawing.Point(4, 22);
            this._f1674_.Name = "_f1674_";
            this._f1674_.Padding = new System.Windows.Forms.Padding(3);
            this._f1674_.Size = new System.Drawing.Size(563, 315);
            this._f1674_.TabIndex = 4;
            this._f1674_.Text = "~TabDrawingProperties";
            this._f1674_.UseVisualStyleBackColor = true;
            // 
            // _f12d0_
            // 
            this._f12d0_.Controls.Add(this._f12d1_);
            this._f12d0_.Controls.Add(this._f12d2_);
            this._f12d0_.Location = new System.Drawing.Point(444, 158);
            this._f12d0_.Name = "_f12d0_";
            this._f12d0_.Size = new System.Drawing.Size(113, 50);
            this._f12d0_.TabIndex = 11;
            this._f12d0_.TabStop = false;
            this._f12d0_.Text = "~TitleFillMode";
            // 
            // _f12d1_
            // 
            this._f12d1_.Appearance = System.Windows.Forms.Appearance.Button;
            this._f12d1_.Image = global::FluidTools.Properties.Resources.filled_arc_sector;
            this._f12d1_.Location = new System.Drawing.Point(59, 19);
            this._f12d1_.Name = "_f12d1_";
            this._f12d1_.Size = new System.Drawing.Size(48, 25);
            this._f12d1_.TabIndex = 1;
            this._f12d1_.UseVisualStyleBackColor = true;
            this._f12d1_.CheckedChanged += new System.EventHandler(this._f1662_);
            // 
            // _f12d2_
            // 
            this._f12d2_.Appearance = System.Windows.Forms.Appearance.Button;
            this._f12d2_.Image = global::FluidTools.Properties.Resources.filled_arc_pie;
            this._f12d2_.Location = new System.Drawing.Point(6, 19);
            this._f12d2_.Name = "_f12d2_";
            this._f12d2_.Size = new System.Drawing.Size(48, 25);
            this._f12d2_.TabIndex = 0;
            this._f12d2_.UseVisualStyleBackColor = true;
            this._f12d2_.CheckedChanged += new System.EventHandler(this._f1662_);
            // 
            // _f12cb_
            // 
            this._f12cb_.AutoSize = true;
            this._f12cb_.Location = new System.Drawing.Point(306, 134);
            this._f12cb_.Name = "_f12cb_";
            this._f12cb_.Size = new System.Drawing.Size(96, 17);
            this._f12cb_.TabIndex = 10;
            this._f12cb_.Text = "~TitleHatching";
            this._f12cb_.UseVisualStyleBackColor = true;
            this._f12cb_.CheckedChanged += new System.EventHandler(this._f12a4_);
            // 
            // _f12ce_
            // 
            this._f12ce_.Controls.Add(this.checkBoxScaleAndRotateHatching);
            this._f12ce_.Controls.Add(this._f12cf_);
            this._f12ce_.Location = new System.Drawing.Point(298, 135);
            this._f12ce_.Name = "_f12ce_";
            this._f12ce_.Size = new System.Drawing.Size(140, 73);
            this._f12ce_.TabIndex = 9;
            this._f12ce_.TabStop = false;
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
            // _f12cf_
            // 
            this._f12cf_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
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
            this._f12cf_.HatchingSettings = hatchingSettings1;
            this._f12cf_.Location = new System.Drawing.Point(6, 45);
            this._f12cf_.Name = "_f12cf_";
            this._f12cf_.Size = new System.Drawing.Size(128, 21);
            this._f12cf_.TabIndex = 0;
            // 
            // _f3a9_
            // 
            this._f3a9_.AutoSize = true;
            this._f3a9_.Location = new System.Drawing.Point(14, 158);
            this._f3a9_.Name = "_f3a9_";
            this._f3a9_.Size = new System.Drawing.Size(111, 17);
            this._f3a9_.TabIndex = 6;
            this._f3a9_.Text = "~DoOverrideColor";
            this._f3a9_.UseVisualStyleBackColor = true;
            this._f3a9_.CheckedChanged += new System.EventHandler(this._f39e_);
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
            // _f16a9_
            // 
            this._f16a9_.Controls.Add(this._f279_);
            this._f16a9_.Controls.Add(this._f16aa_);
            this._f16a9_.Location = new System.Drawing.Point(234, 80);
            this._f16a9_.Name = "_f16a9_";
            this._f16a9_.Size = new System.Drawing.Size(241, 42);
            this._f16a9_.TabIndex = 4;
            this._f16a9_.TabStop = false;
            this._f16a9_.Text = "~LabelRotation";
            // 
            // _f279_
            // 
            this._f279_.Location = new System.Drawing.Point(28, 15);
            this._f279_.Name = "_f279_";
            this._f279_.Size = new System.Drawing.Size(77, 20);
            this._f279_.TabIndex = 0;
            this._f279_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f16aa_
            // 
            this._f16aa_.AutoSize = true;
            this._f16aa_.Location = new System.Drawing.Point(111, 18);
            this._f16aa_.Name = "_f16aa_";
            this._f16aa_.Size = new System.Drawing.Size(90, 13);
            this._f16aa_.TabIndex = 1;
            this._f16aa_.Text = "~AngularDegrees";
            // 
            // _f16a3_
            // 
            this._f16a3_.Controls.Add(this._f16af_);
            this._f16a3_.Controls.Add(this._f16b0_);
            this._f16a3_.Controls.Add(this._f16a4_);
            this._f16a3_.Controls.Add(this._f16a5_);
            this._f16a3_.Controls.Add(this._f16a6_);
            this._f16a3_.Controls.Add(this._f16a7_);
            this._f16a3_.Location = new System.Drawing.Point(6, 6);
            this._f16a3_.Name = "_f16a3_";
            this._f16a3_.Size = new System.Drawing.Size(222, 68);
            this._f16a3_.TabIndex = 0;
            this._f16a3_.TabStop = false;
            this._f16a3_.Text = "~LabelPosition";
            // 
            // _f16af_
            // 
            this._f16af_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f16af_.FormattingEnabled = true;
            this._f16af_.Location = new System.Drawing.Point(172, 41);
            this._f16af_.Name = "_f16af_";
            this._f16af_.Size = new System.Drawing.Size(44, 21);
            this._f16af_.TabIndex = 5;
            // 
            // _f16b0_
            // 
            this._f16b0_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f16b0_.FormattingEnabled = true;
            this._f16b0_.Location = new System.Drawing.Point(172, 15);
            this._f16b0_.Name = "_f16b0_";
            this._f16b0_.Size = new System.Drawing.Size(44, 21);
            this._f16b0_.TabIndex = 2;
            // 
            // _f16a4_
            // 
            this._f16a4_.AutoSize = true;
            this._f16a4_.Location = new System.Drawing.Point(6, 44);
            this._f16a4_.Name = "_f16a4_";
            this._f16a4_.Size = new System.Drawing.Size(59, 13);
            this._f16a4_.TabIndex = 3;
            this._f16a4_.Text = "~LabelTop";
            // 
            // _f16a5_
            // 
            this._f16a5_.AutoSize = true;
            this._f16a5_.Location = new System.Drawing.Point(6, 18);
            this._f16a5_.Name = "_f16a5_";
            this._f16a5_.Size = new System.Drawing.Size(58, 13);
            this._f16a5_.TabIndex = 0;
            this._f16a5_.Text = "~LabelLeft";
            // 
            // _f16a6_
            // 
            this._f16a6_.Location = new System.Drawing.Point(99, 15);
            this._f16a6_.Name = "_f16a6_";
            this._f16a6_.Size = new System.Drawing.Size(67, 20);
            this._f16a6_.TabIndex = 1;
            this._f16a6_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f16a7_
            // 
            this._f16a7_.Location = new System.Drawing.Point(99, 41);
            this._f16a7_.Name = "_f16a7_";
            this._f16a7_.Size = new System.Drawing.Size(67, 20);
            this._f16a7_.TabIndex = 4;
            this._f16a7_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f12b2_
            // 
            this._f12b2_.Controls.Add(this._f12b3_);
            this._f12b2_.Controls.Add(this._f12b4_);
            this._f12b2_.Location = new System.Drawing.Point(6, 272);
            this._f12b2_.Name = "_f12b2_";
            this._f12b2_.Size = new System.Drawing.Size(427, 38);
            this._f12b2_.TabIndex = 20;
            this._f12b2_.TabStop = false;
            // 
            // _f12b3_
            // 
            this._f12b3_.AutoSize = true;
            this._f12b3_.Location = new System.Drawing.Point(218, 14);
            this._f12b3_.Name = "_f12b3_";
            this._f12b3_.Size = new System.Drawing.Size(187, 17);
            this._f12b3_.TabIndex = 1;
            this._f12b3_.TabStop = true;
            this._f12b3_.Text = "~OptionImageLocationForeground";
            this._f12b3_.UseVisualStyleBackColor = true;
            // 
            // _f12b4_
            // 
            this._f12b4_.AutoSize = true;
            this._f12b4_.Location = new System.Drawing.Point(9, 14);
            this._f12b4_.Name = "_f12b4_";
            this._f12b4_.Size = new System.Drawing.Size(191, 17);
            this._f12b4_.TabIndex = 0;
            this._f12b4_.TabStop = true;
            this._f12b4_.Text = "~OptionImageLocationBackground";
            this._f12b4_.UseVisualStyleBackColor = true;
            // 
            // _f12b7_
            // 
            this._f12b7_.Controls.Add(this._f16ab_);
            this._f12b7_.Controls.Add(this._f16ac_);
            this._f12b7_.Controls.Add(this._f275_);
            this._f12b7_.Controls.Add(this._f276_);
            this._f12b7_.Location = new System.Drawing.Point(234, 6);
            this._f12b7_.Name = "_f12b7_";
            this._f12b7_.Size = new System.Drawing.Size(111, 68);
            this._f12b7_.TabIndex = 1;
            this._f12b7_.TabStop = false;
            this._f12b7_.Text = "~LabelScale";
            // 
            // _f16ab_
            // 
            this._f16ab_.AutoSize = true;
            this._f16ab_.Location = new System.Drawing.Point(6, 44);
            this._f16ab_.Name = "_f16ab_";
            this._f16ab_.Size = new System.Drawing.Size(12, 13);
            this._f16ab_.TabIndex = 2;
            this._f16ab_.Text = "y";
            // 
            // _f16ac_
            // 
            this._f16ac_.AutoSize = true;
            this._f16ac_.Location = new System.Drawing.Point(6, 18);
            this._f16ac_.Name = "_f16ac_";
            this._f16ac_.Size = new System.Drawing.Size(12, 13);
            this._f16ac_.TabIndex = 0;
            this._f16ac_.Text = "x";
            // 
            // _f275_
            // 
            this._f275_.Location = new System.Drawing.Point(28, 15);
            this._f275_.Name = "_f275_";
            this._f275_.Size = new System.Drawing.Size(77, 20);
            this._f275_.TabIndex = 1;
            this._f275_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f276_
            // 
            this._f276_.Location = new System.Drawing.Point(28, 41);
            this._f276_.Name = "_f276_";
            this._f276_.Size = new System.Drawing.Size(77, 20);
            this._f276_.TabIndex = 3;
            this._f276_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f1699_
            // 
            this._f1699_.Controls.Add(this._f16b1_);
            this._f1699_.Controls.Add(this._f16b2_);
            this._f1699_.Controls.Add(this._f169a_);
            this._f1699_.Controls.Add(this._f169b_);
            this._f1699_.Controls.Add(this._f169c_);
            this._f1699_.Controls.Add(this._f169d_);
            this._f1699_.Location = new System.Drawing.Point(6, 80);
            this._f1699_.Name = "_f1699_";
            this._f1699_.Size = new System.Drawing.Size(222, 68);
            this._f1699_.TabIndex = 3;
            this._f1699_.TabStop = false;
            this._f1699_.Text = "~LabelSize";
            // 
            // _f16b1_
            // 
            this._f16b1_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f16b1_.FormattingEnabled = true;
            this._f16b1_.Location = new System.Drawing.Point(172, 40);
            this._f16b1_.Name = "_f16b1_";
            this._f16b1_.Size = new System.Drawing.Size(44, 21);
            this._f16b1_.TabIndex = 5;
            this._f16b1_.SelectedIndexChanged += new System.EventHandler(this._f39c_);
            // 
            // _f16b2_
            // 
            this._f16b2_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f16b2_.FormattingEnabled = true;
            this._f16b2_.Location = new System.Drawing.Point(172, 15);
            this._f16b2_.Name = "_f16b2_";
            this._f16b2_.Size = new System.Drawing.Size(44, 21);
            this._f16b2_.TabIndex = 2;
            this._f16b2_.SelectedIndexChanged += new System.EventHandler(this._f39c_);
            // 
            // _f169a_
            // 
            this._f169a_.AutoSize = true;
            this._f169a_.Location = new System.Drawing.Point(6, 44);
            this._f169a_.Name = "_f169a_";
            this._f169a_.Size = new System.Drawing.Size(71, 13);
            this._f169a_.TabIndex = 3;
            this._f169a_.Text = "~LabelHeight";
            // 
            // _f169b_
            // 
            this._f169b_.AutoSize = true;
            this._f169b_.Location = new System.Drawing.Point(6, 18);
            this._f169b_.Name = "_f169b_";
            this._f169b_.Size = new System.Drawing.Size(68, 13);
            this._f169b_.TabIndex = 0;
            this._f169b_.Text = "~LabelWidth";
            // 
            // _f169c_
            // 
            this._f169c_.Location = new System.Drawing.Point(99, 15);
            this._f169c_.Name = "_f169c_";
            this._f169c_.Size = new System.Drawing.Size(67, 20);
            this._f169c_.TabIndex = 1;
            this._f169c_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f169d_
            // 
            this._f169d_.Location = new System.Drawing.Point(99, 41);
            this._f169d_.Name = "_f169d_";
            this._f169d_.Size = new System.Drawing.Size(67, 20);
            this._f169d_.TabIndex = 4;
            this._f169d_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f12b0_
            // 
            this._f12b0_.AutoSize = true;
            this._f12b0_.Location = new System.Drawing.Point(313, 252);
            this._f12b0_.Name = "_f12b0_";
            this._f12b0_.Size = new System.Drawing.Size(98, 13);
            this._f12b0_.TabIndex = 18;
            this._f12b0_.Text = "~LabelLineEndCap";
            // 
            // _f12b1_
            // 
            this._f12b1_.AutoSize = true;
            this._f12b1_.Location = new System.Drawing.Point(313, 225);
            this._f12b1_.Name = "_f12b1_";
            this._f12b1_.Size = new System.Drawing.Size(101, 13);
            this._f12b1_.TabIndex = 14;
            this._f12b1_.Text = "~LabelLineStartCap";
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
            // _f12b6_
            // 
            this._f12b6_.AutoSize = true;
            this._f12b6_.Location = new System.Drawing.Point(33, 225);
            this._f12b6_.Name = "_f12b6_";
            this._f12b6_.Size = new System.Drawing.Size(83, 13);
            this._f12b6_.TabIndex = 12;
            this._f12b6_.Text = "~LabelLineStyle";
            // 
            // _f12b5_
            // 
            this._f12b5_.AutoSize = true;
            this._f12b5_.Location = new System.Drawing.Point(160, 158);
            this._f12b5_.Name = "_f12b5_";
            this._f12b5_.Size = new System.Drawing.Size(113, 17);
            this._f12b5_.TabIndex = 8;
            this._f12b5_.Text = "~FillAreaWithColor";
            this._f12b5_.UseVisualStyleBackColor = true;
            this._f12b5_.CheckedChanged += new System.EventHandler(this.LineColorChanged);
            // 
            // _f12ae_
            // 
            this._f12ae_.Controls.Add(this._f89f_);
            this._f12ae_.Controls.Add(this._f277_);
            this._f12ae_.Controls.Add(this._f12ab_);
            this._f12ae_.Controls.Add(this._f12ad_);
            this._f12ae_.Controls.Add(this._f16ad_);
            this._f12ae_.Controls.Add(this._f16ae_);
            this._f12ae_.Location = new System.Drawing.Point(351, 6);
            this._f12ae_.Name = "_f12ae_";
            this._f12ae_.Size = new System.Drawing.Size(206, 68);
            this._f12ae_.TabIndex = 2;
            this._f12ae_.TabStop = false;
            this._f12ae_.Text = "~MathArc";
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
            // _f12ab_
            // 
            this._f12ab_.Location = new System.Drawing.Point(98, 41);
            this._f12ab_.Name = "_f12ab_";
            this._f12ab_.Size = new System.Drawing.Size(55, 20);
            this._f12ab_.TabIndex = 3;
            this._f12ab_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f12ad_
            // 
            this._f12ad_.Location = new System.Drawing.Point(98, 15);
            this._f12ad_.Name = "_f12ad_";
            this._f12ad_.Size = new System.Drawing.Size(55, 20);
            this._f12ad_.TabIndex = 1;
            this._f12ad_.TextChanged += new System.EventHandler(this._f39c_);
            // 
            // _f16ad_
            // 
            this._f16ad_.AutoSize = true;
            this._f16ad_.Location = new System.Drawing.Point(6, 44);
            this._f16ad_.Name = "_f16ad_";
            this._f16ad_.Size = new System.Drawing.Size(90, 13);
            this._f16ad_.TabIndex = 2;
            this._f16ad_.Text = "~ArcEndingAngle";
            // 
            // _f16ae_
            // 
            this._f16ae_.AutoSize = true;
            this._f16ae_.Location = new System.Drawing.Point(6, 18);
            this._f16ae_.Name = "_f16ae_";
            this._f16ae_.Size = new System.Drawing.Size(93, 13);
            this._f16ae_.TabIndex = 0;
            this._f16ae_.Text = "~ArcStartingAngle";
            // 
            // _f26a_
            // 
            this._f26a_.Location = new System.Drawing.Point(439, 284);
            this._f26a_.Name = "_f26a_";
            this._f26a_.Size = new System.Drawing.Size(118, 23);
            this._f26a_.TabIndex = 21;
            this._f26a_.Text = "~ButtonReset";
            this._f26a_.UseVisualStyleBackColor = true;
            this._f26a_.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // _f12af_
            // 
            this._f12af_.cap = GalriVia.LineEndCap.CAP_NONE;
            this._f12af_.Location = new System.Drawing.Point(423, 249);
            this._f12af_.Name = "_f12af_";
            this._f12af_.Size = new System.Drawing.Size(128, 21);
            this._f12af_.TabIndex = 19;
            // 
            // _f12ac_
            // 
            this._f12ac_.cap = GalriVia.LineEndCap.CAP_NONE;
            this._f12ac_.Location = new System.Drawing.Point(423, 222);
            this._f12ac_.Name = "_f12ac_";
            this._f12ac_.Size = new System.Drawing.Size(128, 21);
            this._f12ac_.TabIndex = 15;
            // 
            // _f3a8_
            // 
            this._f3a8_.Location = new System.Drawing.Point(157, 249);
            this._f3a8_.Name = "_f3a8_";
            this._f3a8_.Size = new System.Drawing.Size(128, 21);
            this._f3a8_.TabIndex = 17;
            this._f3a8_.thickness = 0D;
            // 
            // _f3a7_
            // 
            this._f3a7_.Location = new System.Drawing.Point(157, 222);
            this._f3a7_.Name = "_f3a7_";
            this._f3a7_.Size = new System.Drawing.Size(128, 21);
            this._f3a7_.style = GalriVia.LineStyle.STY_STDLINE;
            this._f3a7_.TabIndex = 13;
            // 
            // _f12cc_
            // 
            this._f12cc_.Controls.Add(this._f3a6_);
            this._f12cc_.Location = new System.Drawing.Point(6, 158);
            this._f12cc_.Name = "_f12cc_";
            this._f12cc_.Size = new System.Drawing.Size(140, 50);
            this._f12cc_.TabIndex = 5;
            this._f12cc_.TabStop = false;
            // 
            // _f3a6_
            // 
            this._f3a6_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._f3a6_.color = System.Drawing.Color.Black;
            this._f3a6_.Location = new System.Drawing.Point(6, 22);
            this._f3a6_.Name = "_f3a6_";
            this._f3a6_.Size = new System.Drawing.Size(128, 21);
            this._f3a6_.TabIndex = 6;
            // 
            // _f16e2_
            // 
            this._f16e2_.Controls.Add(this._f12ca_);
            this._f16e2_.Location = new System.Drawing.Point(152, 158);
            this._f16e2_.Name = "_f16e2_";
            this._f16e2_.Size = new System.Drawing.Size(140, 50);
            this._f16e2_.TabIndex = 7;
            this._f16e2_.TabStop = false;
            // 
            // _f12ca_
            // 
            this._f12ca_.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._f12ca_.color = System.Drawing.Color.Black;
            this._f12ca_.Location = new System.Drawing.Point(6, 22);
            this._f12ca_.Name = "_f12ca_";
            this._f12ca_.Size = new System.Drawing.Size(128, 21);
            this._f12ca_.TabIndex = 8;
            // 
            // _f1698_
            // 
            this._f1698_.Controls.Add(this._f169e_);
            this._f1698_.Location = new System.Drawing.Point(4, 22);
            this._f1698_.Name = "_f1698_";
            this._f1698_.Padding = new System.Windows.Forms.Padding(3);
            this._f1698_.Size = new System.Drawing.Size(563, 315);
            this._f1698_.TabIndex = 9;
            this._f1698_.Text = "~ImagePicture";
            this._f1698_.UseVisualStyleBackColor = true;
            // 
            // _f169e_
            // 
            this._f169e_.Controls.Add(this._f169f_);
            this._f169e_.Controls.Add(this.labelFile);
            this._f169e_.Controls.Add(this._f16a1_);
            this._f169e_.Controls.Add(this._f16a2_);
            this._f169e_.Location = new System.Drawing.Point(6, 6);
            this._f169e_.Name = "_f169e_";
            this._f169e_.Size = new System.Drawing.Size(551, 77);
            this._f169e_.TabIndex = 0;
            this._f169e_.TabStop = false;
            this._f169e_.Text = "~ImagePicture";
            // 
            // _f169f_
            // 
            this._f169f_.Location = new System.Drawing.Point(453, 45);
            this._f169f_.Name = "_f169f_";
            this._f169f_.Size = new System.Drawing.Size(92, 23);
            this._f169f_.TabIndex = 3;
            this._f169f_.Text = "~ButtonBrowse";
            this._f169f_.UseVisualStyleBackColor = true;
            this._f169f_.Click += new System.EventHandler(this._f15fa_);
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
            // _f16a1_
            // 
            this._f16a1_.AutoSize = true;
            this._f16a1_.Location = new System.Drawing.Point(9, 49);
            this._f16a1_.Name = "_f16a1_";
            this._f16a1_.Size = new System.Drawing.Size(99, 17);
            this._f16a1_.TabIndex = 2;
            this._f16a1_.Text = "~IsExternalLink";
            this._f16a1_.UseVisualStyleBackColor = true;
            this._f16a1_.CheckedChanged += new System.EventHandler(this._f15f9_);
            // 
            // _f16a2_
            // 
            this._f16a2_.Location = new System.Drawing.Point(66, 19);
            this._f16a2_.Name = "_f16a2_";
            this._f16a2_.Size = new System.Drawing.Size(479, 20);
            this._f16a2_.TabIndex = 1;
            this._f16a2_.TextChanged += new System.EventHandler(this._f15fb_);
            // 
            // tabPageEventHandlers
            // 
            this.tabPageEventHandlers.Controls.Add(this._f1682_);
            this.tabPageEventHandlers.Controls.Add(this._f1683_);
            this.tabPageEventHandlers.Controls.Add(this._f1684_);
            this.tabPageEventHandlers.Controls.Add(this._f1685_);
            this.tabPageEventHandlers.Controls.Add(this._f1686_);
            this.tabPageEventHandlers.Controls.Add(this._f2c5_);
            this.tabPageEventHandlers.Controls.Add(this._f167a_);
            this.tabPageEventHandlers.Controls.Add(this._f167b_);
            this.tabPageEventHandlers.Controls.Add(this._f167c_);
            this.tabPageEventHandlers.Controls.Add(this._f167d_);
            this.tabPageEventHandlers.Controls.Add(this._f167e_);
            this.tabPageEventHandlers.Controls.Add(this._f167f_);
            this.tabPageEventHandlers.Controls.Add(this._f1680_);
            this.tabPageEventHandlers.Controls.Add(this._f1681_);
            this.tabPageEventHandlers.Controls.Add(this._f1678_);
            this.tabPageEventHandlers.Controls.Add(this._f1679_);
            this.tabPageEventHandlers.Controls.Add(this._f4c3_);
            this.tabPageEventHandlers.Controls.Add(this._f2cf_);
            this.tabPageEventHandlers.Controls.Add(this._f4c1_);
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
            // _f1682_
            // 
            this._f1682_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f1682_.FormattingEnabled = true;
            this._f1682_.Location = new System.Drawing.Point(143, 198);
            this._f1682_.Name = "_f1682_";
            this._f1682_.Size = new System.Drawing.Size(140, 21);
            this._f1682_.TabIndex = 20;
            // 
            // _f1683_
            // 
            this._f1683_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f1683_.FormattingEnabled = true;
            this._f1683_.Location = new System.Drawing.Point(143, 161);
            this._f1683_.Name = "_f1683_";
            this._f1683_.Size = new System.Drawing.Size(140, 21);
            this._f1683_.TabIndex = 16;
            // 
            // _f1684_
            // 
            this._f1684_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f1684_.FormattingEnabled = true;
            this._f1684_.Location = new System.Drawing.Point(143, 124);
            this._f1684_.Name = "_f1684_";
            this._f1684_.Size = new System.Drawing.Size(140, 21);
            this._f1684_.TabIndex = 12;
            // 
            // _f1685_
            // 
            this._f1685_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f1685_.FormattingEnabled = true;
            this._f1685_.Location = new System.Drawing.Point(143, 87);
            this._f1685_.Name = "_f1685_";
            this._f1685_.Size = new System.Drawing.Size(140, 21);
            this._f1685_.TabIndex = 8;
            // 
            // _f1686_
            // 
            this._f1686_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f1686_.FormattingEnabled = true;
            this._f1686_.Location = new System.Drawing.Point(143, 50);
            this._f1686_.Name = "_f1686_";
            this._f1686_.Size = new System.Drawing.Size(140, 21);
            this._f1686_.TabIndex = 4;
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
            // _f167a_
            // 
            this._f167a_.Location = new System.Drawing.Point(495, 196);
            this._f167a_.Name = "_f167a_";
            this._f167a_.Size = new System.Drawing.Size(60, 23);
            this._f167a_.TabIndex = 22;
            this._f167a_.Text = "Browse...";
            this._f167a_.UseVisualStyleBackColor = true;
            this._f167a_.Click += new System.EventHandler(this._f15f8_);
            // 
            // _f167b_
            // 
            this._f167b_.Location = new System.Drawing.Point(294, 198);
            this._f167b_.Name = "_f167b_";
            this._f167b_.Size = new System.Drawing.Size(195, 20);
            this._f167b_.TabIndex = 21;
            // 
            // _f167c_
            // 
            this._f167c_.Location = new System.Drawing.Point(495, 159);
            this._f167c_.Name = "_f167c_";
            this._f167c_.Size = new System.Drawing.Size(60, 23);
            this._f167c_.TabIndex = 18;
            this._f167c_.Text = "Browse...";
            this._f167c_.UseVisualStyleBackColor = true;
            this._f167c_.Click += new System.EventHandler(this._f15f7_);
            // 
            // _f167d_
            // 
            this._f167d_.Location = new System.Drawing.Point(294, 161);
            this._f167d_.Name = "_f167d_";
            this._f167d_.Size = new System.Drawing.Size(195, 20);
            this._f167d_.TabIndex = 17;
            // 
            // _f167e_
            // 
            this._f167e_.Location = new System.Drawing.Point(495, 122);
            this._f167e_.Name = "_f167e_";
            this._f167e_.Size = new System.Drawing.Size(60, 23);
            this._f167e_.TabIndex = 14;
            this._f167e_.Text = "Browse...";
            this._f167e_.UseVisualStyleBackColor = true;
            this._f167e_.Click += new System.EventHandler(this._f15f6_);
            // 
            // _f167f_
            // 
            this._f167f_.Location = new System.Drawing.Point(294, 124);
            this._f167f_.Name = "_f167f_";
            this._f167f_.Size = new System.Drawing.Size(195, 20);
            this._f167f_.TabIndex = 13;
            // 
            // _f1680_
            // 
            this._f1680_.Location = new System.Drawing.Point(495, 85);
            this._f1680_.Name = "_f1680_";
            this._f1680_.Size = new System.Drawing.Size(60, 23);
            this._f1680_.TabIndex = 10;
            this._f1680_.Text = "Browse...";
            this._f1680_.UseVisualStyleBackColor = true;
            this._f1680_.Click += new System.EventHandler(this._f15f5_);
            // 
            // _f1681_
            // 
            this._f1681_.Location = new System.Drawing.Point(294, 87);
            this._f1681_.Name = "_f1681_";
            this._f1681_.Size = new System.Drawing.Size(195, 20);
            this._f1681_.TabIndex = 9;
            // 
            // _f1678_
            // 
            this._f1678_.Location = new System.Drawing.Point(495, 48);
            this._f1678_.Name = "_f1678_";
            this._f1678_.Size = new System.Drawing.Size(60, 23);
            this._f1678_.TabIndex = 6;
            this._f1678_.Text = "Browse...";
            this._f1678_.UseVisualStyleBackColor = true;
            this._f1678_.Click += new System.EventHandler(this._f15f4_);
            // 
            // _f1679_
            // 
            this._f1679_.Location = new System.Drawing.Point(294, 50);
            this._f1679_.Name = "_f1679_";
            this._f1679_.Size = new System.Drawing.Size(195, 20);
            this._f1679_.TabIndex = 5;
            // 
            // _f4c3_
            // 
            this._f4c3_.AutoSize = true;
            this._f4c3_.Location = new System.Drawing.Point(3, 201);
            this._f4c3_.Name = "_f4c3_";
            this._f4c3_.Size = new System.Drawing.Size(65, 13);
            this._f4c3_.TabIndex = 19;
            this._f4c3_.Text = "Mouse Over";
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
            // _f4c1_
            // 
            this._f4c1_.AutoSize = true;
            this._f4c1_.Location = new System.Drawing.Point(3, 127);
            this._f4c1_.Name = "_f4c1_";
            this._f4c1_.Size = new System.Drawing.Size(93, 13);
            this._f4c1_.TabIndex = 11;
            this._f4c1_.Text = "Right Mouse Click";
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
            this.tabPageConfigureValve.Controls.Add(this.groupBoxLocation);
            this.tabPageConfigureValve.Controls.Add(this.groupBoxCircuit);
            this.tabPageConfigureValve.Controls.Add(this._f26f_);
            this.tabPageConfigureValve.Location = new System.Drawing.Point(4, 22);
            this.tabPageConfigureValve.Name = "_f1687_";
            this.tabPageConfigureValve.Size = new System.Drawing.Size(563, 315);
            this.tabPageConfigureValve.TabIndex = 6;
            this.tabPageConfigureValve.Text = "~TabConfigureValve";
            this.tabPageConfigureValve.UseVisualStyleBackColor = true;
            // 
            // groupBoxLocation
            // 
            this.groupBoxLocation.Controls.Add(this._f92a_);
            this.groupBoxLocation.Controls.Add(this._f92b_);
            this.groupBoxLocation.Controls.Add(this._f4ae_);
            this.groupBoxLocation.Controls.Add(this._f92c_);
            this.groupBoxLocation.Controls.Add(this._f92d_);
            this.groupBoxLocation.Controls.Add(this._f92e_);
            this.groupBoxLocation.Controls.Add(this._f92f_);
            this.groupBoxLocation.Controls.Add(this._f930_);
            this.groupBoxLocation.Controls.Add(this._f4b3_);
            this.groupBoxLocation.Controls.Add(this._f931_);
            this.groupBoxLocation.Controls.Add(this._f932_);
            this.groupBoxLocation.Controls.Add(this._f933_);
            this.groupBoxLocation.Controls.Add(this._f934_);
            this.groupBoxLocation.Location = new System.Drawing.Point(404, 6);
            this.groupBoxLocation.Name = "_f31d_";
            this.groupBoxLocation.Size = new System.Drawing.Size(157, 307);
            this.groupBoxLocation.TabIndex = 2;
            this.groupBoxLocation.TabStop = false;
            this.groupBoxLocation.Text = "~LabelRightActuation";
            // 
            // _f92a_
            // 
            this._f92a_.AutoSize = true;
            this._f92a_.Location = new System.Drawing.Point(6, 285);
            this._f92a_.Name = "_f92a_";
            this._f92a_.Size = new System.Drawing.Size(134, 17);
            this._f92a_.TabIndex = 12;
            this._f92a_.Text = "~OptionPilotAirExhaust";
            this._f92a_.UseVisualStyleBackColor = true;
            this._f92a_.CheckedChanged += new System.EventHandler(this._f90d_);
            this._f92a_.EnabledChanged += new System.EventHandler(this._f90e_);
            // 
            // _f92b_
            // 
            this._f92b_.AutoSize = true;
            this._f92b_.Location = new System.Drawing.Point(6, 262);
            this._f92b_.Name = "_f92b_";
            this._f92b_.Size = new System.Drawing.Size(169, 17);
            this._f92b_.TabIndex = 12;
            this._f92b_.Text = "~OptionDuctedPilotAirExhaust";
            this._f92b_.UseVisualStyleBackColor = true;
            this._f92b_.CheckedChanged += new System.EventHandler(this._f90f_);
            this._f92b_.EnabledChanged += new System.EventHandler(this._f910_);
            // 
            // _f4ae_
            // 
            this._f4ae_.AutoSize = true;
            this._f4ae_.Location = new System.Drawing.Point(62, 135);
            this._f4ae_.Name = "_f4ae_";
            this._f4ae_.Size = new System.Drawing.Size(90, 13);
            this._f4ae_.TabIndex = 6;
            this._f4ae_.Text = "~LabelElectrically";
            // 
            // _f92c_
            // 
            this._f92c_.AutoSize = true;
            this._f92c_.Location = new System.Drawing.Point(6, 216);
            this._f92c_.Name = "_f92c_";
            this._f92c_.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._f92c_.Size = new System.Drawing.Size(144, 17);
            this._f92c_.TabIndex = 9;
            this._f92c_.Text = "~OptionPneumaticSpring";
            this._f92c_.UseVisualStyleBackColor = true;
            this._f92c_.CheckedChanged += new System.EventHandler(this._f911_);
            // 
            // _f92d_
            // 
            this._f92d_.AutoSize = true;
            this._f92d_.Location = new System.Drawing.Point(6, 239);
            this._f92d_.Name = "_f92d_";
            this._f92d_.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._f92d_.Size = new System.Drawing.Size(134, 17);
            this._f92d_.TabIndex = 10;
            this._f92d_.Text = "~OptionExternalSupply";
            this._f92d_.UseVisualStyleBackColor = true;
            this._f92d_.CheckedChanged += new System.EventHandler(this._f912_);
            this._f92d_.EnabledChanged += new System.EventHandler(this._f913_);
            // 
            // _f92e_
            // 
            this._f92e_.Location = new System.Drawing.Point(6, 71);
            this._f92e_.Name = "_f92e_";
            this._f92e_.SymDraw = null;
            this._f92e_.Size = new System.Drawing.Size(50, 38);
            this._f92e_.TabIndex = 2;
            // 
            // _f92f_
            // 
            this._f92f_.AutoSize = true;
            this._f92f_.Location = new System.Drawing.Point(62, 118);
            this._f92f_.Name = "_f92f_";
            this._f92f_.Size = new System.Drawing.Size(105, 13);
            this._f92f_.TabIndex = 5;
            this._f92f_.Text = "~LabelPneumatically";
            // 
            // _f930_
            // 
            this._f930_.Location = new System.Drawing.Point(6, 115);
            this._f930_.Name = "_f930_";
            this._f930_.SymDraw = null;
            this._f930_.Size = new System.Drawing.Size(50, 38);
            this._f930_.TabIndex = 4;
            // 
            // _f4b3_
            // 
            this._f4b3_.AutoSize = true;
            this._f4b3_.Location = new System.Drawing.Point(62, 84);
            this._f4b3_.Name = "_f4b3_";
            this._f4b3_.Size = new System.Drawing.Size(102, 13);
            this._f4b3_.TabIndex = 3;
            this._f4b3_.Text = "~LabelMechanically";
            // 
            // _f931_
            // 
            this._f931_.AutoSize = true;
            this._f931_.Location = new System.Drawing.Point(6, 193);
            this._f931_.Name = "_f931_";
            this._f931_.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._f931_.Size = new System.Drawing.Size(96, 17);
            this._f931_.TabIndex = 8;
            this._f931_.Text = "~OptionPiloted";
            this._f931_.UseVisualStyleBackColor = true;
            this._f931_.CheckedChanged += new System.EventHandler(this._f914_);
            // 
            // _f932_
            // 
            this._f932_.Location = new System.Drawing.Point(6, 27);
            this._f932_.Name = "_f932_";
            this._f932_.SymDraw = null;
            this._f932_.Size = new System.Drawing.Size(50, 38);
            this._f932_.TabIndex = 0;
            // 
            // _f933_
            // 
            this._f933_.AutoSize = true;
            this._f933_.Location = new System.Drawing.Point(62, 40);
            this._f933_.Name = "_f933_";
            this._f933_.Size = new System.Drawing.Size(82, 13);
            this._f933_.TabIndex = 1;
            this._f933_.Text = "~LabelManually";
            // 
            // _f934_
            // 
            this._f934_.AutoSize = true;
            this._f934_.Location = new System.Drawing.Point(6, 170);
            this._f934_.Name = "_f934_";
            this._f934_.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._f934_.Size = new System.Drawing.Size(138, 17);
            this._f934_.TabIndex = 7;
            this._f934_.Text = "~OptionSpringReturned";
            this._f934_.UseVisualStyleBackColor = true;
            this._f934_.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // groupBoxCircuit
            // 
            this.groupBoxCircuit.Controls.Add(this._f935_);
            this.groupBoxCircuit.Controls.Add(this._f936_);
            this.groupBoxCircuit.Controls.Add(this._f8ac_);
            this.groupBoxCircuit.Controls.Add(this._f937_);
            this.groupBoxCircuit.Controls.Add(this._f4a9_);
            this.groupBoxCircuit.Controls.Add(this._f4a4_);
            this.groupBoxCircuit.Controls.Add(this._f938_);
            this.groupBoxCircuit.Controls.Add(this._f939_);
            this.groupBoxCircuit.Controls.Add(this._f93a_);
            this.groupBoxCircuit.Controls.Add(this._f93b_);
            this.groupBoxCircuit.Controls.Add(this._f93c_);
            this.groupBoxCircuit.Controls.Add(this._f93d_);
            this.groupBoxCircuit.Controls.Add(this._f93e_);
            this.groupBoxCircuit.Location = new System.Drawing.Point(0, 6);
            this.groupBoxCircuit.Name = "_f319_";
            this.groupBoxCircuit.Size = new System.Drawing.Size(157, 307);
            this.groupBoxCircuit.TabIndex = 0;
            this.groupBoxCircuit.TabStop = false;
            this.groupBoxCircuit.Text = "~LabelLeftActuation";
            // 
            // _f935_
            // 
            this._f935_.AutoSize = true;
            this._f935_.Location = new System.Drawing.Point(6, 285);
            this._f935_.Name = "_f935_";
            this._f935_.Size = new System.Drawing.Size(134, 17);
            this._f935_.TabIndex = 11;
            this._f935_.Text = "~OptionPilotAirExhaust";
            this._f935_.UseVisualStyleBackColor = true;
            this._f935_.CheckedChanged += new System.EventHandler(this._f915_);
            this._f935_.EnabledChanged += new System.EventHandler(this._f916_);
            // 
            // _f936_
            // 
            this._f936_.AutoSize = true;
            this._f936_.Location = new System.Drawing.Point(6, 262);
            this._f936_.Name = "_f936_";
            this._f936_.Size = new System.Drawing.Size(169, 17);
            this._f936_.TabIndex = 11;
            this._f936_.Text = "~OptionDuctedPilotAirExhaust";
            this._f936_.UseVisualStyleBackColor = true;
            this._f936_.CheckedChanged += new System.EventHandler(this._f917_);
            this._f936_.EnabledChanged += new System.EventHandler(this._f918_);
            // 
            // _f8ac_
            // 
            this._f8ac_.AutoSize = true;
            this._f8ac_.Location = new System.Drawing.Point(62, 135);
            this._f8ac_.Name = "_f8ac_";
            this._f8ac_.Size = new System.Drawing.Size(90, 13);
            this._f8ac_.TabIndex = 6;
            this._f8ac_.Text = "~LabelElectrically";
            // 
            // _f937_
            // 
            this._f937_.AutoSize = true;
            this._f937_.Location = new System.Drawing.Point(62, 118);
            this._f937_.Name = "_f937_";
            this._f937_.Size = new System.Drawing.Size(105, 13);
            this._f937_.TabIndex = 5;
            this._f937_.Text = "~LabelPneumatically";
            // 
            // _f4a9_
            // 
            this._f4a9_.AutoSize = true;
            this._f4a9_.Location = new System.Drawing.Point(62, 84);
            this._f4a9_.Name = "_f4a9_";
            this._f4a9_.Size = new System.Drawing.Size(102, 13);
            this._f4a9_.TabIndex = 3;
            this._f4a9_.Text = "~LabelMechanically";
            // 
            // _f4a4_
            // 
            this._f4a4_.AutoSize = true;
            this._f4a4_.Location = new System.Drawing.Point(62, 40);
            this._f4a4_.Name = "_f4a4_";
            this._f4a4_.Size = new System.Drawing.Size(82, 13);
            this._f4a4_.TabIndex = 1;
            this._f4a4_.Text = "~LabelManually";
            // 
            // _f938_
            // 
            this._f938_.AutoSize = true;
            this._f938_.Location = new System.Drawing.Point(6, 239);
            this._f938_.Name = "_f938_";
            this._f938_.Size = new System.Drawing.Size(134, 17);
            this._f938_.TabIndex = 10;
            this._f938_.Text = "~OptionExternalSupply";
            this._f938_.UseVisualStyleBackColor = true;
            this._f938_.CheckedChanged += new System.EventHandler(this._f912_);
            this._f938_.EnabledChanged += new System.EventHandler(this._f919_);
            // 
            // _f939_
            // 
            this._f939_.AutoSize = true;
            this._f939_.Location = new System.Drawing.Point(6, 216);
            this._f939_.Name = "_f939_";
            this._f939_.Size = new System.Drawing.Size(144, 17);
            this._f939_.TabIndex = 9;
            this._f939_.Text = "~OptionPneumaticSpring";
            this._f939_.UseVisualStyleBackColor = true;
            this._f939_.CheckedChanged += new System.EventHandler(this._f91a_);
            // 
            // _f93a_
            // 
            this._f93a_.AutoSize = true;
            this._f93a_.Location = new System.Drawing.Point(6, 193);
            this._f93a_.Name = "_f93a_";
            this._f93a_.Size = new System.Drawing.Size(96, 17);
            this._f93a_.TabIndex = 8;
            this._f93a_.Text = "~OptionPiloted";
            this._f93a_.UseVisualStyleBackColor = true;
            this._f93a_.CheckedChanged += new System.EventHandler(this._f91b_);
            // 
            // _f93b_
            // 
            this._f93b_.AutoSize = true;
            this._f93b_.Location = new System.Drawing.Point(6, 170);
            this._f93b_.Name = "_f93b_";
            this._f93b_.Size = new System.Drawing.Size(138, 17);
            this._f93b_.TabIndex = 7;
            this._f93b_.Text = "~OptionSpringReturned";
            this._f93b_.UseVisualStyleBackColor = true;
            this._f93b_.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // _f93c_
            // 
            this._f93c_.Location = new System.Drawing.Point(6, 71);
            this._f93c_.Name = "_f93c_";
            this._f93c_.SymDraw = null;
            this._f93c_.Size = new System.Drawing.Size(50, 38);
            this._f93c_.TabIndex = 2;
            // 
            // _f93d_
            // 
            this._f93d_.Location = new System.Drawing.Point(6, 115);
            this._f93d_.Name = "_f93d_";
            this._f93d_.SymDraw = null;
            this._f93d_.Size = new System.Drawing.Size(50, 38);
            this._f93d_.TabIndex = 4;
            // 
            // _f93e_
            // 
            this._f93e_.Location = new System.Drawing.Point(6, 27);
            this._f93e_.Name = "_f93e_";
            this._f93e_.SymDraw = null;
            this._f93e_.Size = new System.Drawing.Size(50, 38);
            this._f93e_.TabIndex = 0;
            // 
            // _f26f_
            // 
            this._f26f_.Controls.Add(this._f7e8_);
            this._f26f_.Controls.Add(this._f942_);
            this._f26f_.Controls.Add(this._f943_);
            this._f26f_.Controls.Add(this._f944_);
            this._f26f_.Controls.Add(this._f945_);
            this._f26f_.Controls.Add(this._f7e5_);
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
            // _f942_
            // 
            this._f942_.Location = new System.Drawing.Point(179, 19);
            this._f942_.Name = "_f942_";
            this._f942_.SymDraw = null;
            this._f942_.Size = new System.Drawing.Size(52, 38);
            this._f942_.TabIndex = 3;
            // 
            // _f943_
            // 
            this._f943_.Location = new System.Drawing.Point(124, 19);
            this._f943_.Name = "_f943_";
            this._f943_.SymDraw = null;
            this._f943_.Size = new System.Drawing.Size(52, 38);
            this._f943_.TabIndex = 2;
            // 
            // _f944_
            // 
            this._f944_.Location = new System.Drawing.Point(65, 19);
            this._f944_.Name = "_f944_";
            this._f944_.SymDraw = null;
            this._f944_.Size = new System.Drawing.Size(52, 38);
            this._f944_.TabIndex = 1;
            // 
            // _f945_
            // 
            this._f945_.Location = new System.Drawing.Point(6, 19);
            this._f945_.Name = "_f945_";
            this._f945_.SymDraw = null;
            this._f945_.Size = new System.Drawing.Size(52, 38);
            this._f945_.TabIndex = 0;
            // 
            // _f7e5_
            // 
            this._f7e5_.Controls.Add(this._f946_);
            this._f7e5_.Controls.Add(this._f947_);
            this._f7e5_.Controls.Add(this._f948_);
            this._f7e5_.Controls.Add(this._f949_);
            this._f7e5_.Location = new System.Drawing.Point(6, 65);
            this._f7e5_.Name = "_f7e5_";
            this._f7e5_.Size = new System.Drawing.Size(225, 47);
            this._f7e5_.TabIndex = 4;
            this._f7e5_.TabStop = false;
            this._f7e5_.Text = "~LabelInitialPosition";
            // 
            // _f946_
            // 
            this._f946_.AutoSize = true;
            this._f946_.Location = new System.Drawing.Point(198, 21);
            this._f946_.Name = "_f946_";
            this._f946_.Size = new System.Drawing.Size(14, 13);
            this._f946_.TabIndex = 3;
            this._f946_.TabStop = true;
            this._f946_.UseVisualStyleBackColor = true;
            this._f946_.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // _f947_
            // 
            this._f947_.AutoSize = true;
            this._f947_.Location = new System.Drawing.Point(143, 21);
            this._f947_.Name = "_f947_";
            this._f947_.Size = new System.Drawing.Size(14, 13);
            this._f947_.TabIndex = 2;
            this._f947_.TabStop = true;
            this._f947_.UseVisualStyleBackColor = true;
            this._f947_.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // _f948_
            // 
            this._f948_.AutoSize = true;
            this._f948_.Location = new System.Drawing.Point(84, 21);
            this._f948_.Name = "_f948_";
            this._f948_.Size = new System.Drawing.Size(14, 13);
            this._f948_.TabIndex = 1;
            this._f948_.TabStop = true;
            this._f948_.UseVisualStyleBackColor = true;
            this._f948_.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // _f949_
            // 
            this._f949_.AutoSize = true;
            this._f949_.Location = new System.Drawing.Point(25, 21);
            this._f949_.Name = "_f949_";
            this._f949_.Size = new System.Drawing.Size(14, 13);
            this._f949_.TabIndex = 0;
            this._f949_.TabStop = true;
            this._f949_.UseVisualStyleBackColor = true;
            this._f949_.CheckedChanged += new System.EventHandler(this._f912_);
            // 
            // tabPageConfigureCylinder
            // 
            this.tabPageConfigureCylinder.Controls.Add(this._f368_);
            this.tabPageConfigureCylinder.Controls.Add(this._f370_);
            this.tabPageConfigureCylinder.Controls.Add(this._f372_);
            this.tabPageConfigureCylinder.Location = new System.Drawing.Point(4, 22);
            this.tabPageConfigureCylinder.Name = "_f1688_";
            this.tabPageConfigureCylinder.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageConfigureCylinder.Size = new System.Drawing.Size(563, 315);
            this.tabPageConfigureCylinder.TabIndex = 7;
            this.tabPageConfigureCylinder.Text = "~TabConfigureCylinder";
            this.tabPageConfigureCylinder.UseVisualStyleBackColor = true;
            // 
            // _f368_
            // 
            this._f368_.Controls.Add(this._f369_);
            this._f368_.Controls.Add(this.radioButtonDoubleActingCylinder);
            this._f368_.Controls.Add(this._f36b_);
            this._f368_.Controls.Add(this._f36c_);
            this._f368_.Controls.Add(this._f36d_);
            this._f368_.Location = new System.Drawing.Point(6, 6);
            this._f368_.Name = "_f368_";
            this._f368_.Size = new System.Drawing.Size(551, 91);
            this._f368_.TabIndex = 0;
            this._f368_.TabStop = false;
            this._f368_.Text = "~LabelCylinderType";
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
            // _f36c_
            // 
            this._f36c_.Location = new System.Drawing.Point(6, 28);
            this._f36c_.Name = "_f36c_";
            this._f36c_.SymDraw = null;
            this._f36c_.Size = new System.Drawing.Size(141, 46);
            this._f36c_.TabIndex = 0;
            // 
            // _f36d_
            // 
            this._f36d_.Controls.Add(this.checkBoxRight);
            this._f36d_.Controls.Add(this.checkBoxLeft);
            this._f36d_.Location = new System.Drawing.Point(324, 19);
            this._f36d_.Name = "_f36d_";
            this._f36d_.Size = new System.Drawing.Size(221, 46);
            this._f36d_.TabIndex = 4;
            this._f36d_.TabStop = false;
            this._f36d_.Text = "~LabelReturnSpring";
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
            // _f370_
            // 
            this._f370_.Controls.Add(this._f371_);
            this._f370_.Location = new System.Drawing.Point(330, 103);
            this._f370_.Name = "_f370_";
            this._f370_.Size = new System.Drawing.Size(227, 74);
            this._f370_.TabIndex = 2;
            this._f370_.TabStop = false;
            this._f370_.Text = "~LabelCylinderPistonRod";
            // 
            // _f371_
            // 
            this._f371_.Location = new System.Drawing.Point(6, 19);
            this._f371_.Name = "_f371_";
            this._f371_.SymDraw = null;
            this._f371_.Size = new System.Drawing.Size(215, 46);
            this._f371_.TabIndex = 0;
            // 
            // _f372_
            // 
            this._f372_.Controls.Add(this.checkBoxSelfAdjustingCushioning);
            this._f372_.Controls.Add(this.checkBoxAdjustableCushioning);
            this._f372_.Controls.Add(this.checkBoxCylinderCushioning);
            this._f372_.Controls.Add(this._f376_);
            this._f372_.Controls.Add(this._f1689_);
            this._f372_.Location = new System.Drawing.Point(6, 103);
            this._f372_.Name = "_f372_";
            this._f372_.Size = new System.Drawing.Size(318, 192);
            this._f372_.TabIndex = 1;
            this._f372_.TabStop = false;
            this._f372_.Text = "~LabelCylinderPiston";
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
            // _f376_
            // 
            this._f376_.Location = new System.Drawing.Point(6, 19);
            this._f376_.Name = "_f376_";
            this._f376_.SymDraw = null;
            this._f376_.Size = new System.Drawing.Size(64, 46);
            this._f376_.TabIndex = 0;
            // 
            // _f1689_
            // 
            this._f1689_.Controls.Add(this._f378_);
            this._f1689_.Controls.Add(this._f379_);
            this._f1689_.Controls.Add(this._f37a_);
            this._f1689_.Controls.Add(this._f37b_);
            this._f1689_.Controls.Add(this._f37c_);
            this._f1689_.Controls.Add(this._f37d_);
            this._f1689_.Location = new System.Drawing.Point(6, 90);
            this._f1689_.Name = "_f377_";
            this._f1689_.Size = new System.Drawing.Size(306, 90);
            this._f1689_.TabIndex = 3;
            this._f1689_.TabStop = false;
            this._f1689_.Text = "~LabelCylinderPistonPosition";
            // 
            // _f378_
            // 
            this._f378_.AutoSize = true;
            this._f378_.Location = new System.Drawing.Point(266, 67);
            this._f378_.Name = "_f378_";
            this._f378_.Size = new System.Drawing.Size(36, 13);
            this._f378_.TabIndex = 5;
            this._f378_.Text = "100 %";
            // 
            // _f379_
            // 
            this._f379_.AutoSize = true;
            this._f379_.Location = new System.Drawing.Point(203, 67);
            this._f379_.Name = "_f379_";
            this._f379_.Size = new System.Drawing.Size(30, 13);
            this._f379_.TabIndex = 4;
            this._f379_.Text = "75 %";
            // 
            // _f37a_
            // 
            this._f37a_.AutoSize = true;
            this._f37a_.Location = new System.Drawing.Point(136, 67);
            this._f37a_.Name = "_f37a_";
            this._f37a_.Size = new System.Drawing.Size(30, 13);
            this._f37a_.TabIndex = 3;
            this._f37a_.Text = "50 %";
            // 
            // _f37b_
            // 
            this._f37b_.AutoSize = true;
            this._f37b_.Location = new System.Drawing.Point(71, 67);
            this._f37b_.Name = "_f37b_";
            this._f37b_.Size = new System.Drawing.Size(30, 13);
            this._f37b_.TabIndex = 2;
            this._f37b_.Text = "25 %";
            // 
            // _f37c_
            // 
            this._f37c_.AutoSize = true;
            this._f37c_.Location = new System.Drawing.Point(8, 67);
            this._f37c_.Name = "_f37c_";
            this._f37c_.Size = new System.Drawing.Size(24, 13);
            this._f37c_.TabIndex = 1;
            this._f37c_.Text = "0 %";
            // 
            // _f37d_
            // 
            this._f37d_.LargeChange = 1;
            this._f37d_.Location = new System.Drawing.Point(6, 19);
            this._f37d_.Maximum = 4;
            this._f37d_.Name = "_f37d_";
            this._f37d_.Size = new System.Drawing.Size(294, 45);
            this._f37d_.TabIndex = 0;
            this._f37d_.ValueChanged += new System.EventHandler(this._f365_);
            // 
            // tabPageTerminals
            // 
            this.tabPageTerminals.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageTerminals.Controls.Add(this.ButtonReverseCableDirection);
            this.tabPageTerminals.Controls.Add(this.ButtonReverseAllCableDirections);
            this.tabPageTerminals.Controls.Add(this._f2b3_);
            this.tabPageTerminals.Controls.Add(this._f16b5_);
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
            // _f16b5_
            // 
            this._f16b5_.Location = new System.Drawing.Point(417, 2);
            this._f16b5_.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._f16b5_.Name = "_f16b5_";
            this._f16b5_.Size = new System.Drawing.Size(88, 20);
            this._f16b5_.TabIndex = 15;
            this._f16b5_.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this._f16b5_.ValueChanged += new System.EventHandler(this.numericUpDownTerminalCount_ValueChanged);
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
            this.tabPageElectricCable.Controls.Add(this._f16cb_);
            this.tabPageElectricCable.Controls.Add(this._f16cc_);
            this.tabPageElectricCable.Controls.Add(this._f274_);
            this.tabPageElectricCable.Controls.Add(this.labelNumberOfWires);
            this.tabPageElectricCable.Location = new System.Drawing.Point(4, 22);
            this.tabPageElectricCable.Name = "_f16ca_";
            this.tabPageElectricCable.Size = new System.Drawing.Size(563, 315);
            this.tabPageElectricCable.TabIndex = 15;
            this.tabPageElectricCable.Text = "~TabElectricCable";
            // 
            // _f16cb_
            // 
            this._f16cb_.AllowUserToAddRows = false;
            this._f16cb_.AllowUserToDeleteRows = false;
            this._f16cb_.AllowUserToResizeRows = false;
            this._f16cb_.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._f16cb_.BackgroundColor = System.Drawing.SystemColors.Control;
            this._f16cb_.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._f16cb_.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._f16cb_.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._f16cd_,
            this._f16ce_,
            this._f16cf_,
            this.Page,
            this._f16d0_});
            this._f16cb_.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._f16cb_.Location = new System.Drawing.Point(0, 29);
            this._f16cb_.Name = "_f16cb_";
            this._f16cb_.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._f16cb_.Size = new System.Drawing.Size(563, 286);
            this._f16cb_.TabIndex = 25;
            this._f16cb_.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCables_CellClick);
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
            // _f16cc_
            // 
            this._f16cc_.Location = new System.Drawing.Point(163, 3);
            this._f16cc_.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._f16cc_.Name = "_f16cc_";
            this._f16cc_.Size = new System.Drawing.Size(70, 20);
            this._f16cc_.TabIndex = 24;
            this._f16cc_.Value = new decimal(new int[] {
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
            // _f16c2_
            // 
            this._f16c2_.Controls.Add(this._f11f8_);
            this._f16c2_.Location = new System.Drawing.Point(4, 22);
            this._f16c2_.Name = "_f16c2_";
            this._f16c2_.Size = new System.Drawing.Size(563, 315);
            this._f16c2_.TabIndex = 14;
            this._f16c2_.Text = "~LabelRepresentation";
            this._f16c2_.UseVisualStyleBackColor = true;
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
            // _f16e3_
            // 
            this._f16e3_.BackColor = System.Drawing.SystemColors.Control;
            this._f16e3_.Controls.Add(this._f16e4_);
            this._f16e3_.Controls.Add(this._f16e5_);
            this._f16e3_.Controls.Add(this._f16e6_);
            this._f16e3_.Controls.Add(this.dataGridViewErrorModel);
            this._f16e3_.Location = new System.Drawing.Point(4, 22);
            this._f16e3_.Name = "_f16e3_";
            this._f16e3_.Padding = new System.Windows.Forms.Padding(3);
            this._f16e3_.Size = new System.Drawing.Size(563, 315);
            this._f16e3_.TabIndex = 16;
            this._f16e3_.Text = "~ErrorModel";
            // 
            // _f16e4_
            // 
            this._f16e4_.AutoSize = true;
            this._f16e4_.Location = new System.Drawing.Point(192, 6);
            this._f16e4_.Name = "_f16e4_";
            this._f16e4_.Size = new System.Drawing.Size(184, 17);
            this._f16e4_.TabIndex = 15;
            this._f16e4_.Text = "~OptionDisplayParameterVariable";
            this._f16e4_.UseVisualStyleBackColor = true;
            // 
            // _f16e5_
            // 
            this._f16e5_.AutoSize = true;
            this._f16e5_.Location = new System.Drawing.Point(382, 6);
            this._f16e5_.Name = "_f16e5_";
            this._f16e5_.Size = new System.Drawing.Size(117, 17);
            this._f16e5_.TabIndex = 14;
            this._f16e5_.Text = "~OptionDisplayUnit";
            this._f16e5_.UseVisualStyleBackColor = true;
            // 
            // _f16e6_
            // 
            this._f16e6_.AutoSize = true;
            this._f16e6_.Location = new System.Drawing.Point(6, 6);
            this._f16e6_.Name = "_f16e6_";
            this._f16e6_.Size = new System.Drawing.Size(202, 17);
            this._f16e6_.TabIndex = 13;
            this._f16e6_.Text = "~OptionDisplayParameterDesignation";
            this._f16e6_.UseVisualStyleBackColor = true;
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
            // _f166b_
            // 
            this._f166b_.Location = new System.Drawing.Point(332, 64);
            this._f166b_.Name = "_f166b_";
            this._f166b_.Size = new System.Drawing.Size(137, 20);
            this._f166b_.TabIndex = 6;
            this._f166b_.TextChanged += new System.EventHandler(this._f15e5_);
            // 
            // _f166c_
            // 
            this._f166c_.Location = new System.Drawing.Point(475, 63);
            this._f166c_.Name = "_f166c_";
            this._f166c_.Size = new System.Drawing.Size(106, 23);
            this._f166c_.TabIndex = 7;
            this._f166c_.Text = "~ButtonFind";
            this._f166c_.UseVisualStyleBackColor = true;
            this._f166c_.Click += new System.EventHandler(this._f15d4_);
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
            // _f316_
            // 
            this._f316_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._f316_.FormattingEnabled = true;
            this._f316_.Location = new System.Drawing.Point(332, 90);
            this._f316_.Name = "_f316_";
            this._f316_.Size = new System.Drawing.Size(249, 21);
            this._f316_.TabIndex = 9;
            // 
            // _f1675_
            // 
            this._f1675_.Location = new System.Drawing.Point(12, 143);
            this._f1675_.Name = "_f1675_";
            this._f1675_.ReadOnly = true;
            this._f1675_.Size = new System.Drawing.Size(222, 20);
            this._f1675_.TabIndex = 11;
            this._f1675_.Enter += new System.EventHandler(this._f161c_);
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
            // _f413_
            // 
            this._f413_.Location = new System.Drawing.Point(332, 38);
            this._f413_.Name = "_f413_";
            this._f413_.Size = new System.Drawing.Size(137, 20);
            this._f413_.TabIndex = 3;
            this._f413_.TextChanged += new System.EventHandler(this._f15e4_);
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
            // _f12ba_
            // 
            this._f12ba_.AutoSize = true;
            this._f12ba_.Location = new System.Drawing.Point(331, 117);
            this._f12ba_.Name = "_f12ba_";
            this._f12ba_.Size = new System.Drawing.Size(166, 17);
            this._f12ba_.TabIndex = 10;
            this._f12ba_.Text = "~OptionDoDisplayInPartsLists";
            this._f12ba_.UseVisualStyleBackColor = true;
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
            // _f16dd_
            // 
            this._f16dd_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._f16dd_.AutoSize = true;
            this._f16dd_.Location = new System.Drawing.Point(94, 513);
            this._f16dd_.Name = "_f16dd_";
            this._f16dd_.Size = new System.Drawing.Size(140, 17);
            this._f16dd_.TabIndex = 28;
            this._f16dd_.Text = "~OptionShowAllSettings";
            this._f16dd_.UseVisualStyleBackColor = true;
            this._f16dd_.CheckedChanged += new System.EventHandler(this._f165c_);
            // 
            // _f16ef_
            // 
            this._f16ef_.AutoSize = true;
            this._f16ef_.Location = new System.Drawing.Point(6, 52);
            this._f16ef_.Name = "_f16ef_";
            this._f16ef_.Size = new System.Drawing.Size(108, 17);
            this._f16ef_.TabIndex = 5;
            this._f16ef_.Text = "~LabelBackgroundColor";
            this._f16ef_.UseVisualStyleBackColor = true;
            this._f16ef_.CheckedChanged += new System.EventHandler(this._f15d7_);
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
            this.Controls.Add(this._f413_);
            this.Controls.Add(this._f16dd_);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this._f2cc_);
            this.Controls.Add(this._f316_);
            this.Controls.Add(this._f12ba_);
            this.Controls.Add(this._f1675_);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._f166c_);
            this.Controls.Add(this.PreviewBox);
            this.Controls.Add(this._f166b_);
            this.Controls.Add(this._f166a_);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._f1676_);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._f1664_);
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
            this._f1664_.ResumeLayout(false);
            this._f1697_.ResumeLayout(false);
            this._f1697_.PerformLayout();
            this._f16d3_.ResumeLayout(false);
            this._f1665_.ResumeLayout(false);
            this._f1665_.PerformLayout();
            this.tabPageConnectionLabels.ResumeLayout(false);
            this._f16be_.ResumeLayout(false);
            this._f166d_.ResumeLayout(false);
            this._f166d_.PerformLayout();
            this._f16d7_.ResumeLayout(false);
            this._f16d7_.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this._f14a6_.ResumeLayout(false);
            this._f264_.ResumeLayout(false);
            this._f26c_.ResumeLayout(false);
            this._f26c_.PerformLayout();
            this._f2bc_.ResumeLayout(false);
            this._f2bc_.PerformLayout();
            this._f1666_.ResumeLayout(false);
            this._f1666_.PerformLayout();
            this._f1695_.ResumeLayout(false);
            this._f1695_.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCatalogue)).EndInit();
            this._f1668_.ResumeLayout(false);
            this._f1668_.PerformLayout();
            this._f1696_.ResumeLayout(false);
            this._f1696_.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUserAttributes)).EndInit();
            this._f1674_.ResumeLayout(false);
            this._f1674_.PerformLayout();
            this._f12d0_.ResumeLayout(false);
            this._f12ce_.ResumeLayout(false);
            this._f12ce_.PerformLayout();
            this._f16a9_.ResumeLayout(false);
            this._f16a9_.PerformLayout();
            this._f16a3_.ResumeLayout(false);
            this._f16a3_.PerformLayout();
            this._f12b2_.ResumeLayout(false);
            this._f12b2_.PerformLayout();
            this._f12b7_.ResumeLayout(false);
            this._f12b7_.PerformLayout();
            this._f1699_.ResumeLayout(false);
            this._f1699_.PerformLayout();
            this._f12ae_.ResumeLayout(false);
            this._f12ae_.PerformLayout();
            this._f12cc_.ResumeLayout(false);
            this._f16e2_.ResumeLayout(false);
            this._f1698_.ResumeLayout(false);
            this._f169e_.ResumeLayout(false);
            this._f169e_.PerformLayout();
            this.tabPageEventHandlers.ResumeLayout(false);
            this.tabPageEventHandlers.PerformLayout();
            this.tabPageConfigureValve.ResumeLayout(false);
            this.groupBoxLocation.ResumeLayout(false);
            this.groupBoxLocation.PerformLayout();
            this.groupBoxCircuit.ResumeLayout(false);
            this.groupBoxCircuit.PerformLayout();
            this._f26f_.ResumeLayout(false);
            this._f7e8_.ResumeLayout(false);
            this._f7e8_.PerformLayout();
            this._f7e5_.ResumeLayout(false);
            this._f7e5_.PerformLayout();
            this.tabPageConfigureCylinder.ResumeLayout(false);
            this._f368_.ResumeLayout(false);
            this._f368_.PerformLayout();
            this._f36d_.ResumeLayout(false);
            this._f36d_.PerformLayout();
            this._f370_.ResumeLayout(false);
            this._f372_.ResumeLayout(false);
            this._f372_.PerformLayout();
            this._f1689_.ResumeLayout(false);
            this._f1689_.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._f37d_)).EndInit();
            this.tabPageTerminals.ResumeLayout(false);
            this.tabPageTerminals.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._f16b5_)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTerminals)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabPageElectricCable.ResumeLayout(false);
            this.tabPageElectricCable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._f16cb_)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._f16cc_)).EndInit();
            this._f16c2_.ResumeLayout(false);
            this._f16e3_.ResumeLayout(false);
            this._f16e3_.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewErrorModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreviewBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
