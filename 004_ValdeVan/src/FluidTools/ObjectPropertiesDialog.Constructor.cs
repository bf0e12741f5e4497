namespace FluidTools
{
    using CompCtrls;
    using DsgnCtrl;
    using DevExpress.XtraGrid.Columns;
    using FS5PropertyControlManual;
    using FTFontDialog;
    using FTHatchingControl;
    using GalriVia;
    using GrafcetDialogs;
    using LabelCtrl;
    using LineCtrls;
    using Softing.OPCToolbox;
    using Softing.OPCToolbox.Client;
    using SymCtrl;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows.Forms;
    using DpiAwareToolStrip;

    public partial class ObjectPropertiesDialog : Form
    {
        private bool error;
        private bool _f14d5_;
        private long _f23d_ = 0L;
        private long _f14d6_ = 0L;
        private bool _fd32_;
        private long _f14d7_ = 0L;
        private bool _f240_ = true;
        private Timer _f249_ = new Timer();
        private global::FTFontDialog.FontDialog fontDialog = new global::FTFontDialog.FontDialog();
        private const bool _f14d9_ = true;
        public bool _f3c0_ = true;
        private bool _f38d_ = true;
        private double _f357_ = -1.0;
        private double _f358_ = -1.0;
        private double _f359_ = -1.0;
        private FTKB.KBClass _f13ad_;
        private FTCircuit circ;
        private FTCircuit _f14da_;
        private FTProject prj;
        private MainFrame _f23f_;
        private LibraryWindow libraryWindow;
        private double _f14dc_;
        private double old_top_cy;
        private bool _f14f6_ = true;
        private double _f14dd_;
        private double _f5c0a_;
        private FTKB _f132f_;
        private GalriVia.XMLInOut xml;
        private Dictionary<string, FTKB.KBClass.FTParameter.ControllerBinding> controller_props = new Dictionary<string, FTKB.KBClass.FTParameter.ControllerBinding>();
        private int _f909_;
        private bool _f14de_;
        private int _f14df_;
        private AdoDb.LanguageDef[] _f11f2_;
        private List<TabPage> _f14f7_ = new List<TabPage>();
        private _c2b_ _f14e0_;
        private _c43_ _f14e1_;
        private _c55_ _f14e2_;
        private _c1b_ _f14e3_;
        private _c24_ _f14e4_;
        private _c22_ _f14e5_;
        private _c52_ _f14e6_;
        private _c2d_ _f14e7_;
        private CylinderForceProfileControl _f14e8_;
        private ExternalLoadCtrl _f14e9_;
        private _c5b_ _f14ea_;
        private _c35_ _f14eb_;
        private _c54_ _f14ec_;
        private _c57_ _f14ed_;
        private SymbolVariantControl _f14ee_;
        private FTKB.KBClass.FTParameterReal _f5bf7_;
        private FTKB.KBClass.FTParameterReal _f5bf8_;
        private _c3b_ _f14f0_;
        private TabPage TabPageDistanceRule;
        private TabPage TabPageForceProfile;
        private TabPage TabPageExternalLoad;
        private TabPage TabPageSymbolVariants;
        private TabPage _f14f1_;
        private ParameterTable _f14f2_;
        private ParameterTable _f4dd_;
        private int _f14f3_;
        private int _f14f4_;
        private int _f14f5_;
        private bool _f14f8_;
        private ManageDataBase.ManageProductDataBase _f14f9_;
        private List<FTCircuit> changedCircuits = new List<FTCircuit>();
        private List<FTCircuit> _f663_ = new List<FTCircuit>();
        private Hashtable undoActions = new Hashtable();
        private HashSet<string> _f14fe_ = new HashSet<string>();
        private Form _f14fa_;
        private LinkLabel linklabel_delim;
        private DialogTab tab = DialogTab._e5b_;
        private List<TabPage> _f258_ = new List<TabPage>();
        /// <summary>
        /// The G15 format keeps up to 15 significant digits, so 0.1 + 0.2 is shown as 0.3 and not
        /// with trailing rounding noise.
        /// </summary>
        private const string _f1525_ = "{0:G15}";
        private string _f10cf_;
        private string _f153f_;

        /// <summary>
        /// Looks up the configured display name for a layer reference. The exact key is tried
        /// first. If it is not found, every 'R' in the reference becomes 'L' and the lookup is
        /// tried again, so "R1" falls back to "L1". The method returns null when neither key
        /// matches or when the lookup throws, so callers must handle null.
        /// </summary>
        private string _f363_(string layerRef)
        {
            try
            {
                if (FTConst.confLayerMapping.ContainsKey(layerRef))
                {
                    return(FTConst.confLayerMapping[layerRef]);
                }

                // Replace changes every 'R' in the string, not only a leading one, so a reference
                // with several R's is rewritten at each position.
                layerRef = layerRef.Replace('R', 'L');
                if (FTConst.confLayerMapping.ContainsKey(layerRef))
                {
                    return(FTConst.confLayerMapping[layerRef]);
                }
            }
            catch
            {
            }

            return(null);
        }

        private int _f161e_ = 10;
        private FTCircuit _f161d_;
        private Dictionary<string, long> AttribLinkIDs = new Dictionary<string, long>();
        private Dictionary<string, string> cur_values = new Dictionary<string, string>();
        private Dictionary<string, string> cur_units = new Dictionary<string, string>();
        private Dictionary<string, string> cur_range = new Dictionary<string, string>();
        private Dictionary<string, bool> cur_show = new Dictionary<string, bool>();
        private long _f161f_;
        private int _fd45_;
        private ComboBox combo;
        public Button ButtonCancel;
        public Button ButtonOK;
        public DataGridView dataGridViewParameters;
        public Button ButtonApply;
        private TabControl tabControlProperties;
        private TabPage tabPageParameters;
        private TabPage tabPageCatalogue;
        public DataGridView dataGridViewCatalogue;
        private TabPage tabPageUserAttributes;
        public DataGridView dataGridViewUserAttributes;
        private Label label1;
        private Label label2;
        private TextBox _f166a_;
        private TextBox textBoxPartNumber;
        private PictureBox PreviewBox;
        private Button buttonFind;
        private TabPage tabPageText;
        private Button buttonFont;
        private GroupBox _f264_;
        private GroupBox _f26c_;
        private RadioButton radioTop;
        private RadioButton radioBottom;
        private RadioButton radioVerticalCenter;
        private GroupBox _f2bc_;
        private RadioButton radioHorizontalCenter;
        private RadioButton radioRight;
        private RadioButton radioLeft;
        private RichTextBox richTextBoxText;
        public System.Windows.Forms.FontDialog systemFontDialog;
        private ColorDialog colorDialogText;
        private ColorDialog colorDialogBackground;
        private Button buttonColor;
        private Button buttonBackgroundColor;
        private Button buttonBrowse;
        private GroupBox groupBox1;
        private CheckBox checkBoxAttributeLink;
        private Label label3;
        private ComboBox comboBoxLayer;
        private TabPage tabPageDrawing;
        private TextBox textBoxFullDesignation;
        private CheckBox _f1676_;
        private DataGridViewComboBoxColumn _fa18_;
        private DataGridViewCheckBoxColumn _f98b_;
        private DataGridViewCheckBoxColumn _f98c_;
        private TabPage tabPageEventHandlers;
        private Button buttonBrowseLeftClickTarget;
        private TextBox textBoxLeftClickTarget;
        private Label labelMouseOver;
        private Label _f2cf_;
        private Label labelRightMouseClick;
        private Label _f2ca_;
        private Label _f2c8_;
        private Label labelProductCatalogue;
        private Label labelCustomTranslations;
        private Button buttonBrowseMouseOverTarget;
        private TextBox textBoxMouseOverTarget;
        private Button buttonBrowseRightDoubleClickTarget;
        private TextBox textBoxRightDoubleClickTarget;
        private Button buttonBrowseRightClickTarget;
        private TextBox textBoxRightClickTarget;
        private Button buttonBrowseLeftDoubleClickTarget;
        private TextBox textBoxLeftDoubleClickTarget;
        private ComboBox comboBoxMouseOverAction;
        private ComboBox comboBoxRightDoubleClickAction;
        private ComboBox comboBoxRightClickAction;
        private ComboBox comboBoxLeftDoubleClickAction;
        private ComboBox comboBoxLeftClickAction;
        private Label _f2c5_;
        private TextBox textBoxDescription;
        private Label _f2cc_;
        private CheckBox checkBoxDisplayInPartsLists;
        private TabPage tabPageConfigureValve;
        private GroupBox _f26f_;
        private SymbolComboBox comboBoxBody1;
        private SymbolComboBox comboBoxBody2;
        private SymbolComboBox comboBoxLeftManual;
        private SymbolComboBox comboBoxRightManual;
        private GroupBox groupBoxRightActuation;
        private GroupBox groupBoxLeftActuation;
        private SymbolComboBox comboBoxRightPneumaticOrElectric;
        private SymbolComboBox comboBoxLeftPneumaticOrElectric;
        private SymbolComboBox comboBoxBody4;
        private SymbolComboBox comboBoxBody3;
        private CheckBox checkBoxRightSpringReturned;
        private CheckBox checkBoxLeftSpringReturned;
        private SymbolComboBox comboBoxRightMechanical;
        private SymbolComboBox comboBoxLeftMechanical;
        private CheckBox checkBoxRightPiloted;
        private CheckBox checkBoxLeftPiloted;
        private GroupBox groupBoxInitialPosition;
        private RadioButton radioButtonInitialBody4;
        private RadioButton radioButtonInitialBody3;
        private RadioButton radioButtonInitialBody2;
        private RadioButton radioButtonInitialBody1;
        private GroupBox _f7e8_;
        private CheckBox checkBoxRightPneumaticSpring;
        private CheckBox checkBoxLeftPneumaticSpring;
        private CheckBox checkBoxRightExternalSupply;
        private CheckBox checkBoxLeftExternalSupply;
        private RadioButton radioButtonRight;
        private RadioButton radioButtonLeft;
        private CheckBox checkBoxDominantSignal;
        private Label labelRightElectrically;
        private Label labelRightPneumatically;
        private Label labelRightMechanically;
        private Label labelRightManually;
        private Label labelLeftElectrically;
        private Label labelLeftPneumatically;
        private Label labelLeftMechanically;
        private Label labelLeftManually;
        private TabPage tabPageConfigureCylinder;
        private GroupBox groupBoxPistonRod;
        private GroupBox groupBoxPistonPosition;
        private GroupBox groupBoxPiston;
        private SymbolComboBox comboBoxPiston;
        private SymbolComboBox comboBoxPistonRod;
        private GroupBox groupBoxReturnSpring;
        private CheckBox checkBoxRight;
        private CheckBox checkBoxLeft;
        private GroupBox groupBoxCylinderType;
        private SymbolComboBox comboBoxCylinderBody;
        private RadioButton radioButtonDoubleActingCylinder;
        private RadioButton _f36b_;
        private CheckBox checkBoxAdjustableCushioning;
        private CheckBox checkBoxCylinderCushioning;
        private TrackBar trackBarPistonPosition;
        private Label labelPosition100;
        private Label labelPosition75;
        private Label labelPosition50;
        private Label labelPosition25;
        private Label labelPosition0;
        private CheckBox checkBoxFrameText;
        public Button buttonHelp;
        private ContextMenuStrip _f14a6_;
        private ToolStripMenuItem MenuItemCopy;
        private ToolStripMenuItem MenuItemCut;
        private ToolStripMenuItem MenuItemPaste;
        private ToolStripMenuItem MenuItemDelete;
        private ToolStripMenuItem MenuItemSelectAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuItemUndo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuItemRedo;
        private Button buttonInsertDiameter;
        private Button ButtonLaunchCharacterMap;
        private Button buttonInsertThreeQuarters;
        private Button buttonInsertHalf;
        private Button buttonInsertQuarter;
        private Button buttonInsertPlusMinus;
        private Button buttonInsertMultiply;
        private Button buttonInsertBullet;
        private DataGridViewTextBoxColumn DKIAttribute;
        private DataGridViewTextBoxColumn DKIValue;
        private DataGridViewCheckBoxColumn DKIDisplay;
        private DpiScaledToolStrip toolStripDKI;
        private ToolStripButton toolStripButtonDKICut;
        private ToolStripButton toolStripButtonDKICopy;
        private ToolStripButton toolStripButtonDKIPaste;
        private DpiScaledToolStrip toolStripUser;
        private ToolStripButton toolStripButtonUserCut;
        private ToolStripButton toolStripButtonUserCopy;
        private ToolStripButton toolStripButtonUserPaste;
        private ToolStripButton toolStripButtonDKIDelete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButtonUserDelete;
        private TabPage tabPageDesignationDetails;
        private DetailedDesignationControl designationControl;
        private TabPage tabPageImage;
        private GroupBox groupBoxSize;
        private Label labelHeight;
        private Label labelWidth;
        private TextBox textBoxWidth;
        private TextBox textBoxHeight;
        private GroupBox groupBoxImage;
        private Button buttonBrowseImage;
        private Label labelFile;
        private CheckBox checkBoxExternalLink;
        private TextBox textBoxImageLink;
        private GroupBox groupBoxImageLocation;
        private RadioButton radioButtonForeground;
        private RadioButton radioButtonBackground;
        private GroupBox groupBoxPosition;
        private Label labelTop;
        private Label labelLeft;
        private TextBox textBoxLeft;
        private TextBox textBoxTop;
        private Label labelLineEndCap;
        private Label labelLineStartCap;
        private Label labelLineWidth;
        private Label labelLineStyle;
        private CheckBox checkBoxFillColor;
        private Button buttonReset;
        private CheckBox checkBoxLineColor;
        private _c2a7_ endCapControl;
        private _c2a7_ startCapControl;
        private _c2a9_ lineWidthControl;
        private LineStyleControl lineStyleControl;
        private ColorControl colorControl;
        private GroupBox groupBoxRotation;
        private TextBox textBoxRotation;
        private Label labelRotationDegrees;
        private GroupBox groupBoxScale;
        private Label labelScaleY;
        private Label labelScaleX;
        private TextBox textBoxScaleX;
        private TextBox textBoxScaleY;
        private GroupBox groupBoxArc;
        private TextBox textBoxArcEnd;
        private TextBox textBoxArcStart;
        private Label labelArcEndingAngle;
        private Label labelArcStartingAngle;
        private ComboBox comboBoxTopUnit;
        private ComboBox comboBoxLeftUnit;
        private ComboBox comboBoxHeightUnit;
        private ComboBox comboBoxWidthUnit;
        private TabPage tabPageTerminals;
        private DpiScaledToolStrip toolStrip3;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonTerminalDelete;
        public DataGridView dataGridViewTerminals;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButtonTerminalRowsUp;
        private ToolStripButton toolStripButtonTerminalRowsDown;
        private Label _f2b3_;
        private NumericUpDown numericUpDownTerminalCount;
        private Label _f3a5_;
        private TabPage tabPageConnectionLabels;
        private DataGridViewComboBoxColumn _fa19_;
        private DataGridViewComboBoxColumn _f16b7_;
        private _c2a6_ _f16b8_;
        private _c2a6_ _f16b9_;
        private _c2a6_ _f16ba_;
        private _c2a6_ _f16bb_;
        private _c2a6_ _f16bc_;
        private _c2a6_ _f16bd_;
        private Panel _f16be_;
        private Label _f273_;
        private Button buttonFindTarget;
        private Button buttonSourceRefComp;
        private TextBox _f9e1_;
        private CheckBox checkBoxFixedTextWidth;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButton7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton toolStripButton8;
        private ToolStripButton toolStripButton9;
        private ColorControl colorControlFill;
        private Label labelColor;
        private TabPage tabPageRepresentation;
        private _c59_ _f11f8_;
        private Button buttonAppendSymbol;
        private Button ButtonShowTranslationTable;
        private CheckBox checkBoxTreatAsContactActuator;
        private CheckBox checkBoxDoNotUseForLineDesignation;
        private Button buttonBrowseParent;
        private ComboBox comboBoxParentDesignation;
        private CheckBox _f16c9_;
        private TabPage tabPageElectricCable;
        public DataGridView dataGridViewCables;
        private NumericUpDown numericUpDownWireCount;
        private Label _f274_;
        private Label labelNumberOfWires;
        private DataGridViewTextBoxColumn _f16cd_;
        private DataGridViewTextBoxColumn _f16ce_;
        private DataGridViewTextBoxColumn _f16cf_;
        private DataGridViewButtonColumn _f16d0_;
        private DataGridViewTextBoxColumn Page;
        private DataGridViewTextBoxColumn UserAttribute;
        private DataGridViewTextBoxColumn UserValue;
        private DataGridViewCheckBoxColumn DisplayUserItem;
        private DataGridViewTextBoxColumn UserComment;
        private ToolStripButton toolStripButtonShowTranslationTable;
        private ToolStripSeparator _f16d1_;
        private ComboBox comboBoxSymbolType;
        private GroupBox groupBoxParentSymbol;
        private Button buttonFindParent;
        private ToolStripButton toolStripButtonTextBuffer;
        private ToolStripSeparator _f16d6_;
        private GroupBox groupBoxCustomTranslations;
        private CheckBox checkBoxInheritFromCircuit;
        private ComboBox comboBoxTranslationDatabase;
        private CheckBox checkBoxDisplayUnit;
        private CheckBox checkBoxDisplayParameterDesignation;
        private RadioButton _f369_;
        private CheckBox checkBoxSelfAdjustingCushioning;
        private DataGridViewTextBoxColumn Parameter;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn Range;
        private DataGridViewComboBoxColumn Unit;
        private DataGridViewCheckBoxColumn Display;
        private DataGridViewTextBoxColumn ColumnControllerLabel;
        private CheckBox checkBoxDisplayParameterVariable;
        private CheckBox checkBoxShowAllSettings;
        private DataGridViewTextBoxColumn _f16de_;
        private DataGridViewTextBoxColumn _f16df_;
        private DataGridViewComboBoxColumn _f16e0_;
        private DataGridViewComboBoxColumn Column2;
        private DataGridViewComboBoxColumn Column1;
        private DataGridViewButtonColumn _f16e1_;
        private GroupBox groupBoxLineColor;
        private GroupBox groupBoxFillColor;
        private CheckBox checkBoxHatching;
        private GroupBox groupBoxHatching;
        private HatchingControl hatchingControl;
        private GroupBox groupBoxFillMode;
        private RadioButton radioButtonSector;
        private RadioButton radioButtonPie;
        private Label _f89f_;
        private Label _f277_;
        private TabPage tabPageErrorModel;
        private CheckBox checkBoxErrorDisplayVariable;
        private CheckBox checkBoxErrorDisplayUnit;
        private CheckBox checkBoxErrorDisplayDesignation;
        public DataGridView dataGridViewErrorModel;
        private DataGridViewTextBoxColumn _fd6a_;
        private DataGridViewTextBoxColumn _fd6b_;
        private DataGridViewTextBoxColumn _fd69_;
        private DataGridViewComboBoxColumn _fd6c_;
        private DataGridViewCheckBoxColumn _f16e8_;
        private DataGridViewTextBoxColumn _f16e9_;
        private CheckBox checkBoxScaleAndRotateHatching;
        private CheckBox checkBoxLeftDuctedPilotAirExhaust;
        private CheckBox checkBoxRightDuctedPilotAirExhaust;
        private CheckBox checkBoxLeftPilotAirExhaust;
        private CheckBox checkBoxRightPilotAirExhaust;
        private Button ButtonReverseCableDirection;
        private Button ButtonReverseAllCableDirections;
        private ComboBox comboBoxFrameStyle;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton toolStripButtonDKIEdit;
        private CheckBox checkBoxBackgroundColor;

        public long _f23e_
        {
            get
            {
                return(_f23d_);
            }
        }

        private long _f14d8_
        {
            get
            {
                return(_f14d7_);
            }

            // The setter keeps buttonFindParent enabled only while the stored id is positive. Zero or a
            // negative value disables it, so assign through the property rather than the field.
            set
            {
                _f14d7_ = value;
                buttonFindParent.Enabled = _f14d7_ > 0L;
            }
        }

        public ObjectPropertiesDialog(FTCircuit ref_circ, long id, FTKB.KBClass cls, FTKB kb, MainFrame parent_wnd, LibraryWindow parent_lib_wnd, AdoDb.LanguageDef[] dlangs, DialogTab activated_tab, ManageDataBase.ManageProductDataBase Dlg, FTCircuit _f1181_ = null, long is_id = 0L, Form caller_dlg = null)
        {
            // The designer controls must exist before anything below touches them, so
            // InitializeComponent runs outside the try.
            InitializeComponent();

            try
            {
                GalriVia.SharedResources.DebugLog("InitializeComponent start");
                GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, _f1661_);

                lineWidthControl._f4d04_ = GalriVia.SharedResources.thickness_list();

                _f23f_ = parent_wnd;
                circ = ref_circ;
                _f14da_ = _f1181_;
                prj = _f23f_._f1456_(circ);
                libraryWindow = parent_lib_wnd;
                // The dialog registers itself with the main frame's collection, so the frame can
                // reach every open properties dialog.
                _f23f_.minorForms.Add(this);
                _f14fa_ = caller_dlg;
                _f23d_ = id;
                _f14d6_ = is_id;
                _f13ad_ = cls;
                _f132f_ = kb;
                _f11f2_ = dlangs;
                xml = new GalriVia.XMLInOut(_f132f_);
                // The handler is attached here, but the 100 ms timer only fires once something
                // calls Start on it.
                _f249_.Tick += this.OnTimerTick;
                _f249_.Interval = 100;

                // FindComponent may return null for an unknown id. Code that uses main_component
                // checks it for null first.
                FTComponent main_component = circ.FindComponent(_f23d_);

                _f14f9_ = Dlg;

                // The shape entries are added in a fixed order, so each shape's position in the
                // combo is its selected index. Inserting or reordering entries shifts those
                // indices.
                comboBoxFrameStyle.Items.Clear();
                comboBoxFrameStyle.Items.Add(GalriVia.SharedResources.TransProg("~MenuItemDrawRectangle"));
                comboBoxFrameStyle.Items.Add(GalriVia.SharedResources.TransProg("~RoundedRectangle"));
                comboBoxFrameStyle.Items.Add(GalriVia.SharedResources.TransProg("~StadiumShape"));
                comboBoxFrameStyle.Items.Add(GalriVia.SharedResources.TransProg("~MenuItemDrawEllipse"));

                // For this object type and for terminal strips, the dialog switches to a reduced
                // mode. The display column of the attribute grid is dropped in SetupDKIAttributes,
                // and these two checkboxes are hidden.
                if (main_component != null && (main_component.ClassType == FTObject.ObjectType._e16b_ || main_component.ClassType == FTObject.ObjectType.TerminalStrip))
                {
                    _f14de_ = true;

                    _f16c9_.Visible = false;
                    _f1676_.Visible = false;
                }

                // If anything above throws, this assignment is skipped and tab keeps its default
                // value.
                tab = activated_tab;
            }
            catch
            {
            }

            // This runs even when setup in the try block failed, so the flag is always cleared
            // once the constructor returns.
            _f240_ = false;
            GalriVia.SharedResources.DebugLog("InitializeComponent end");
        }

        // DKI
        private void SetupDKIAttributes(FTComponent.DkiInfo DKI, bool restore_boxes)
        {
            // Rebuilds the attribute grid from DKI, one row per attribute. When restore_boxes is
            // true, the display checkboxes the user has already set are carried over by attribute
            // name, and the computed defaults are ignored for those names.
            GalriVia.SharedResources.DebugLog("SetupDKIAttributes start");

            try
            {
                // In reduced mode the third column is removed once, and later calls skip this
                // because the count is no longer above 2. Rows then carry only name and value
                // cells.
                if (_f14de_ && dataGridViewCatalogue.ColumnCount > 2)
                {
                    dataGridViewCatalogue.Columns.RemoveAt(2);
                }

                // The saved checkbox states are read before the rows are cleared, because clearing
                // the rows discards them.
                var display_checkbox_values = new Dictionary<string, bool>();
                try
                {
                    if (restore_boxes && dataGridViewCatalogue.Rows.Count > 0)
                    {
                        foreach (DataGridViewRow item in dataGridViewCatalogue.Rows)
                        {
                            // When two rows share a name, only the first row's state is kept. A
                            // null checkbox value makes the bool cast throw, and the catch below
                            // then abandons the restore of any rows not yet read.
                            if (item.Cells[2] is DataGridViewCheckBoxCell && item.Cells[0].Value != null && !display_checkbox_values.ContainsKey(item.Cells[0].Value.ToString()))
                            {
                                display_checkbox_values.Add(item.Cells[0].Value.ToString(), (bool)item.Cells[2].Value);
                            }
                        }
                    }
                }
                catch
                {
                }
                // The rows are cleared only after the old states have been saved. Every call
                // rebuilds the grid from scratch, so rows never accumulate.
                dataGridViewCatalogue.Rows.Clear();

                // Each attribute has its own try, so a failure on one attribute leaves that row
                // out and the loop moves on to the next.
                foreach (FTComponent.ComponentAttribute c_attr in DKI)
                {
                    try
                    {
                        int iiHeight = 1;

                        // Display existing attributes
                        DataGridViewTextBoxCell cbName = new DataGridViewTextBoxCell();
                        cbName.Value = c_attr.name.ToString();
                        cbName.ToolTipText = c_attr.name;

                        DataGridViewTextBoxCell cbValue = new DataGridViewTextBoxCell();
                        // A null value shows as an empty cell, and the length test below then
                        // works on an empty string.
                        String str2 = c_attr.value != null ? c_attr.value : "";
                        cbValue.Value = str2;

                        cbValue.ToolTipText = str2;

                        // Row height grows with each 100 characters of value. A length of exactly
                        // 100 keeps the factor at 1, 250 characters gives 250/100+1 = 3, and the
                        // height is tripled.
                        if (str2.Length > 100)
                        {
                            iiHeight = Math.Max(iiHeight, str2.Length / 100 + 1);
                        }

                        DataGridViewCheckBoxCell cbDisplay = new DataGridViewCheckBoxCell();

                        // A restored state is used only when a row with the same name was saved.
                        // Otherwise the default below applies.
                        if (restore_boxes && cbName.Value != null && display_checkbox_values.ContainsKey(cbName.Value.ToString()))
                        {
                            cbDisplay.Value = display_checkbox_values[cbName.Value.ToString()];
                        }
                        else
                        {
                            // By default the box is ticked only when the attribute has a linked
                            // graphic object that is visible and that object still exists in the
                            // circuit. A link whose object has been removed shows unticked.
                            cbDisplay.Value = c_attr._f3970_ != null && (c_attr._f3970_.GraphProps.visible && circ.FindComponent(c_attr._f3970_.ID) != null);
                        }

                        DataGridViewRow nRow = new DataGridViewRow();
                        // The attribute object is stored on the row, so code that reads the grid
                        // back can get to it without matching names.
                        nRow.Tag = c_attr;
                        // Wrapping is needed so that long values spread over the taller row
                        // instead of being cut off.
                        nRow.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        if (iiHeight > 1)
                        {
                            nRow.Height *= iiHeight;
                        }

                        nRow.Cells.Add(cbName);
                        nRow.Cells.Add(cbValue);

                        // In reduced mode the grid has only two columns, so the display cell is
                        // left out to match.
                        if (!_f14de_)
                        {
                            nRow.Cells.Add(cbDisplay);
                        }

                        dataGridViewCatalogue.Rows.Add(nRow);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            GalriVia.SharedResources.DebugLog("SetupDKIAttributes end");
        }
    }
}
