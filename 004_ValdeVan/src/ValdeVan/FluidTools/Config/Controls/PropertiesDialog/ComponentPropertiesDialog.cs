/*
 * Edits one circuit component, found by its ID, through a clone, so edits reach the circuit only
 * when applied. SetupDialog looks the original up, clones it, fills the quick-access controls, and
 * either builds the option pages once or refreshes them; the pages get delegates back into the
 * form for the preview, locking, applying and undo registration. Apply finds the original again,
 * asks about duplicate designations and attribute names, copies the general fields, then lets each
 * present page write its values in a fixed order. It then finishes this circuit and any circuits
 * the pages registered. isUpdatingControls stops handlers from writing back during programmatic
 * fills, and isLocked stops activation from rebuilding the clone.
 */
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Controls.Generic;
using ValdeVan.FluidTools.Config.Controls.OptionsDialog;
using ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages;
using ValdeVan.FluidTools.Config.Framework;
using GalriVia;
using GalriVia.Helpers;
using GalriVia.Options;
using GalriVia.SwitchFrame;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OptionsPage = ValdeVan.FluidTools.Config.Base.OptionsPage;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog {

    /// <summary>
    /// Dialog that lets the user edit the properties of a component in a circuit
    /// </summary>
    public class ComponentPropertiesDialog : Form {

        #region Public properties

        /// <summary>
        /// Basic configuration that restricts the number of shown pages.
        /// </summary>
        private OptionDisplayFlags BasicConfiguration { get; set; }

        /// <summary>
        /// The controller for the component properties dialog.
        /// </summary>
        public ComponentPropertiesController Controller { get => ( ComponentPropertiesController ) optionsManagementControl.Controller; set => optionsManagementControl.Controller = value; }

        /// <summary>
        /// Idents of the option pages that are hidden
        /// </summary>
        public string[] HiddenPageIdents { get; set; }

        /// <summary>
        /// Configuration of Actions
        /// </summary>
        public ComponentPropertiesContext DialogContext { get; protected set; }

        /// <summary>
        /// ID of the edited component
        /// </summary>
        public long ComponentId { get => componentId; }

        /// <summary>
        /// Sets a custom Function that should be called when the user clicks the customize button
        /// Setting this to null will hide the custom button.
        /// </summary>
        public System.Func<GalriVia.FTKB, string, bool> CustomizeCallback {
            get { return customizeFunction; }
            set {
                customizeFunction = value;
                // A non-null callback both enables and shows buttonCustomize, and null disables
                // and hides it, so buttonCustomize_Click can only be reached while a callback is
                // set.
                if ( value != null ) {
                    buttonCustomize.Enabled = true;
                    buttonCustomize.Visible = true;
                } else {
                    buttonCustomize.Enabled = false;
                    buttonCustomize.Visible = false;
                }
            }
        }

        /// <summary>
        /// Display options of the parameter pages
        /// </summary>
        public ParameterDisplayFlags ParameterDisplay { get; set; } =
            ParameterDisplayFlags.ValueRangeToolTipMinMax |
            ParameterDisplayFlags.ShowDisplayParameterColumn |
            ParameterDisplayFlags._f3d47_ |
            ParameterDisplayFlags._f3d48_ |
            ParameterDisplayFlags._f3d49_;

        #endregion
        #region Private data

        /// <summary>
        /// Margin from the options dialog bottom to the bottom of the parent dialog
        /// without the OK/Cancel buttons.
        /// </summary>
        private readonly int _additionalBodyMargin = 20;

        /// <summary>
        /// Backing field of CustomizeCallback; buttonCustomize_Click invokes it, and a true result
        /// rebuilds the view and resizes the dialog.
        /// </summary>
        private System.Func<GalriVia.FTKB, string, bool> customizeFunction = null;
        /// <summary>
        /// True while controls are being filled from editedComponent. Every quick-access handler
        /// returns early while it is set, so programmatic changes to the text boxes, check boxes
        /// and layer combo are not written back into the clone.
        /// </summary>
        private bool isUpdatingControls = false;
        /// <summary>
        /// Height of the options management control right after InitializeComponent.
        /// AdjustDialogSize uses it as the cap for a single page and as the height to restore when
        /// several pages are visible.
        /// </summary>
        private readonly int initialOptionsDialogControlHeight;

        /// <summary>
        /// Working clone made by SetupDialog. The pages and quick-access handlers edit only this
        /// copy, and ButtonApply_Click copies its values onto the component it finds in the circuit
        /// by componentId.
        /// </summary>
        private GalriVia.FTComponent editedComponent = null;
        private GalriVia.FTCircuit circuit = null;
        private GalriVia.FTProject project = null;
        private ComponentAttributeGridViews attributeGridViews = null;
        private string quickAccessContext = null;
        /// <summary>
        /// Only the ID is stored. The live component is looked up again whenever it is needed, so a
        /// component deleted from the circuit shows up as null.
        /// </summary>
        private long componentId = 0;
        /// <summary>
        /// When terminalCircuit is non-null, CreateFTreeLink_or_SimulationElement looks up
        /// terminalComponentId in it. With the initial null value, the link is created in the
        /// edited circuit instead.
        /// </summary>
        private long terminalComponentId = 0;
        private GalriVia.FTCircuit terminalCircuit = null;
        /// <summary>
        /// Set to true at the start of ButtonApply_Click and back to false when the user chooses to
        /// correct a duplicate. ButtonOK_Click closes the dialog only if it is still true
        /// afterwards.
        /// </summary>
        private bool applySucceeded = false;
        /// <summary>
        /// Toggled only through SetLock. While it is true, the Activated handler neither reruns
        /// SetupDialog nor moves the focus.
        /// </summary>
        private bool isLocked = false;
        /// <summary>
        /// Set at the end of OnLoad, so the first SetupDialog call after it, from the Activated
        /// handler, returns at once instead of replacing the clone OnLoad has just built.
        /// </summary>
        private bool skipNextSetup = false;
        /// <summary>
        /// Makes CreatePages run only once. Later SetupDialog calls hand the new clone to the
        /// existing pages through UpdateDialogPages.
        /// </summary>
        private bool pagesCreated = false;
        /// <summary>
        /// Name of the project's StaticPosNo attribute and this component's value for it.
        /// ReadProjectAttribute fills both on each setup.
        /// </summary>
        private string projectAttributeName = null;
        private string projectAttributeValue = null;
        /// <summary>
        /// Other circuits registered by SaveChangedAndUndo. Each gets _f2f44_(false) when first
        /// added and _f2f46_ at the end of a successful apply, after which the list is cleared.
        /// </summary>
        private List<GalriVia.FTCircuit> lockedCircuits = new List<GalriVia.FTCircuit>();
        /// <summary>
        /// Circuits that get an _f3009_ call at the end of apply. undoActionNames holds each one's
        /// action name, keyed by the circuit object, and both collections are cleared after every
        /// apply that reaches that point.
        /// </summary>
        private List<GalriVia.FTCircuit> undoCircuits = new List<GalriVia.FTCircuit>();
        private Hashtable undoActionNames = new System.Collections.Hashtable();

        /// <summary>
        /// When true, the next Activated event runs its body and sets this back to false. Later
        /// activations do nothing until a caller sets it to true again.
        /// </summary>
        public bool _f3c0_ { get; set; } = true;

        /// <summary>
        /// Each page field is assigned by its page's Create method in CreatePages. Every use in
        /// this class goes through a null test or ?., so a null page is skipped when refreshing,
        /// applying and choosing the initial page.
        /// </summary>
        private ComponentParametersPage ComponentParameters = null;
        private SimulatedOutputValuesPage SimulatedOutputValues = null;
        private SpecializedComponentParametersPage SpecializedComponentParametersPage = null;
        private CylinderConfigurationPage CylinderConfiguration = null;
        private CylinderForceProfilePage CylinderForceProfile = null;
        private CylinderExternalLoadPage CylinderExternalLoad = null;
        private ValveConfigurationPage ValveConfiguration = null;
        private DetailedDesignationPage DetailedDesignation = null;
        private TextPage TextPage = null;
        private CatalogAttributesPage CatalogAttributes = null;
        private UserAttributesPage UserAttributes = null;
        private GeomPropertiesPage GeomProperties = null;
        private PicturePage Picture = null;
        private CylinderActuatingLabelsPage CylinderActuatingLabels = null;
        private ConnectorLabelsPage ConnectorLabels = null;
        private CablePropsPage CableProps = null;
        private TerminalStripPropsPage TerminalStripProps = null;
        private SwitchConfiguratorPage SwitchConfigurator = null;
        private TriConStylePage TriConStylePage = null;
        private VoltageProfilePage VoltageProfile = null;
        private OpcVariablesPage OpcVariablesPage = null;

        /// <summary>
        /// State of the cable highlight animation. HighlightComponent creates the timer once and
        /// sets the circuit, component ID and a countdown of 10; HighlightComponent_TimerMethod
        /// counts down and stops the timer.
        /// </summary>
        private int highlightCountdown = 10;
        private System.Windows.Forms.Timer highlightTimer = null;
        private GalriVia.FTCircuit highlightCircuit = null;
        private long highlightComponentId = 0;

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelObjectId;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.TextBox textBoxDesignation;
        private System.Windows.Forms.CheckBox checkBoxShowDescription;
        private System.Windows.Forms.CheckBox checkBoxShowDesignation;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private OptionsManagementControl optionsManagementControl;
        private System.Windows.Forms.Label labelPartNumber;
        private System.Windows.Forms.TextBox textBoxPartNumber;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.CheckBox checkBoxShowInPartsList;
        private System.Windows.Forms.Label labelLayer;
        private System.Windows.Forms.ComboBox comboBoxDrawingLayer;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.CheckBox checkBoxShowAllSettings;
        private System.Windows.Forms.Button buttonCustomize;
        private System.Windows.Forms.TextBox textBoxAliasName;

        #endregion

        #region Construction and Destruction
        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="componentId"></param>
        /// <param name="circuit"></param>
        /// <param name="project"></param>
        /// <param name="context"></param>
        public ComponentPropertiesDialog( long componentId, FTCircuit circuit, FTProject project, ComponentPropertiesContext context ) {
            // standard initialization stuff
            InitializeComponent();
            // The customize button's position is read before ReplaceHelpButton runs and written
            // back after it, so the button keeps its designer position whatever that call changes
            // in the layout.
            Point help_button_location = this.buttonCustomize.Location;

            // add a help context button, make sure it has F1 help support
            GalriVia.SharedResources.ReplaceHelpButton( this, this.buttonHelp, this.ButtonHelp_Click );
            buttonCustomize.Location = help_button_location;

            // enable double buffering
            this.DoubleBuffered = true;
            // Optimized double buffering, with all painting done in WM_PAINT, limits flicker while
            // pages are rebuilt and the preview image is replaced.
            this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );

            // Captured before any page is built and before AdjustDialogSize changes the form size.
            this.initialOptionsDialogControlHeight = optionsManagementControl.Height;

            // The whole form goes through TranslateControls first; the object ID label is then
            // overwritten with a single TransProg lookup, replacing its combined designer text.
            GalriVia.SharedResources.TranslateControls( this );
            labelObjectId.Text = GalriVia.SharedResources.TransProg( "~ObjectID", true );
            // Only identifiers and references are stored here. The component itself is not read
            // until SetupDialog runs from OnLoad.
            this.componentId = componentId;
            this.circuit = circuit;
            this.project = project;
            DialogContext = context;
            // This selection happens before OnLoad wires the combo's handler in
            // SetupEventHandling, so it does not change any component.
            comboBoxDrawingLayer.SelectedIndex = 0;

            // A fresh controller is assigned to the options control; the Controller property casts
            // it back to ComponentPropertiesController when read.
            optionsManagementControl.Controller = new ComponentPropertiesController();
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Data modification

        /// <summary>
        /// Builds every option page once for the current clone. All pages share four named styles.
        /// Each Create call receives the clone, the circuit, project or context as needed, and
        /// delegates into this form (UpdatePreview, SetLock, IsLocked, ButtonApply_Click,
        /// SaveChangedAndUndo, HighlightComponent and others), so a page can refresh the preview,
        /// hold the lock, trigger an apply or register another circuit.
        /// </summary>
        private void CreatePages() {
            Style style_default = new Style( "default" );
            style_default.Margin.All = 2;
            Style style_head_bold_filled = new Style( "header" );
            style_head_bold_filled.Margin.All = 5;
            style_head_bold_filled.Padding.All = 3;
            style_head_bold_filled.FontStyle = FontStyle.Bold;
            style_head_bold_filled.BackColor = Color.FromArgb( 216, 224, 239 );
            Style style_row_head_filled = new Style( "page-row-header" );
            style_row_head_filled.Padding.All = 2;
            style_row_head_filled.BackColor = Color.FromArgb( 216, 224, 239 );
            Style style_head_filledGrey = new Style( "sub-header" );
            style_head_filledGrey.Margin.All = 2;
            style_head_filledGrey.Padding.All = 3;
            style_head_filledGrey.BackColor = Color.FromArgb( 224, 224, 224 );
            List<Style> styles = new List<Style> { style_default, style_head_bold_filled, style_head_filledGrey, style_row_head_filled };

            // attributeGridViews must exist before the detailed designation, catalog, user
            // attribute and cable pages are created, because they receive this same instance, and
            // the quick-access handlers write to it as well.
            this.attributeGridViews = new ComponentAttributeGridViews( this.editedComponent, this.circuit, this.project );
            this.CylinderConfiguration = CylinderConfigurationPage.Create( styles, this.editedComponent, UpdatePreview );
            // This page gets UpdateCylinderTrackBar, so a parameter change can move the cylinder
            // configuration page's track bar. That delegate goes through the CylinderConfiguration
            // field, which is filled just before.
            this.ComponentParameters = ComponentParametersPage.Create( styles, this.ParameterDisplay, this.DialogContext._f132f_, this.editedComponent, this.circuit, this.project, this.optionsManagementControl.Options, UpdateCylinderTrackBar, UpdatePreview, SetLock );
            this.SimulatedOutputValues = SimulatedOutputValuesPage.Create( styles, this.ParameterDisplay, this.DialogContext._f132f_, this.editedComponent, this.optionsManagementControl.Options );
            this.SpecializedComponentParametersPage = SpecializedComponentParametersPage.Create( styles, this.editedComponent, this.circuit, this.project, this.DialogContext, UpdatePreview, ButtonApply_Click, Close, SetLock );
            this.CylinderForceProfile = CylinderForceProfilePage.Create( styles, this.editedComponent );
            this.CylinderExternalLoad = CylinderExternalLoadPage.Create( styles, this.editedComponent );
            this.ValveConfiguration = ValveConfigurationPage.Create( styles, this.editedComponent, UpdatePreview, UpdateConnectorLabels );
            // The detailed designation page receives the quick-access designation box, the alias
            // box and the parts-list checkbox themselves, along with the shared grid views.
            this.DetailedDesignation = DetailedDesignationPage.Create( styles, this.editedComponent, this.circuit, this.project, this.DialogContext, SetLock, IsLocked, ButtonApply_Click, SaveChangedAndUndo, UpdateTitleWithDesignation, this.textBoxDesignation, this.textBoxAliasName, this.checkBoxShowInPartsList, this.attributeGridViews );
            this.TextPage = TextPage.Create( styles, this.editedComponent, this.circuit, this.project, this.DialogContext, UpdatePreview, SetLock );
            this.CatalogAttributes = CatalogAttributesPage.Create( styles, this.editedComponent, this.circuit, this.project, this.DialogContext, this.attributeGridViews, SetLock, IsLocked );
            this.UserAttributes = UserAttributesPage.Create( styles, this.editedComponent, this.circuit, this.project, this.DialogContext, this.attributeGridViews, UpdateQuickAccessControls, SetLock, IsLocked );
            // The grid unit and the circuit's basic unit are passed as values at creation;
            // UpdateDialogPages passes the grid unit again on each refresh.
            this.GeomProperties = GeomPropertiesPage.Create( styles, this.editedComponent, this.circuit, UpdatePreview, FTOptions.GridUnit.Value, this.circuit.basic_unit, SetLock );
            // The property copied from the dialog context may itself be null, because of the ?. on
            // DialogContext.
            if ( this.GeomProperties != null ) {
                this.GeomProperties._f1c9f_ = this.DialogContext?._f1c9f_;
            }
            this.Picture = PicturePage.Create( styles, this.editedComponent, this.DialogContext, UpdatePreview, SetLock );
            this.CylinderActuatingLabels = CylinderActuatingLabelsPage.Create( styles, this.componentId, this.editedComponent, this.circuit, this.project, this.optionsManagementControl.Options );
            this.ConnectorLabels = ConnectorLabelsPage.Create( styles, this.componentId, this.editedComponent, this.circuit, this.project, this.DialogContext, UpdatePreview, SetLock, ButtonApply_Click );
            this.CableProps = CablePropsPage.Create( styles, this.editedComponent, this.circuit, this.project, this.DialogContext, HighlightComponent, this.attributeGridViews );
            this.TerminalStripProps = TerminalStripPropsPage.Create( styles, this.editedComponent, this.circuit, this.project, this.DialogContext, HighlightComponent, SaveChangedAndUndo, ButtonApply_Click );
            this.SwitchConfigurator = SwitchConfiguratorPage.Create( styles, this.editedComponent, this.circuit, UpdatePreview );
            this.TriConStylePage = TriConStylePage.Create( styles, this.componentId, this.editedComponent, this.circuit, UpdatePreview );
            this.VoltageProfile = VoltageProfilePage.Create( styles, this.editedComponent );
            this.OpcVariablesPage = OpcVariablesPage.Create( styles, this.componentId, this.editedComponent, this.circuit, this.DialogContext._f132f_, ButtonApply_Click, SetLock );
            // The pages are handed to the options control in the order of this list.
            OptionsPage.OptionsPageCollection pages = new OptionsPage.OptionsPageCollection() {
                this.ComponentParameters,
                this.SpecializedComponentParametersPage,
                this.SimulatedOutputValues,
                this.CylinderConfiguration,
                this.CylinderForceProfile,
                this.CylinderExternalLoad,
                this.ValveConfiguration,
                this.DetailedDesignation,
                this.TextPage,
                this.TriConStylePage,
                this.CatalogAttributes,
                this.UserAttributes,
                this.GeomProperties,
                this.Picture,
                this.CylinderActuatingLabels,
                this.ConnectorLabels,
                this.CableProps,
                this.TerminalStripProps,
                this.SwitchConfigurator,
                this.VoltageProfile,
                this.OpcVariablesPage
            };
            // Assigning Pages hands the collection to the options control; UpdateView then
            // rebuilds and refreshes it.
            this.optionsManagementControl.Pages = pages;
        }

        /// <summary>
        /// initialize or re-initialize the data in all property control pages
        /// </summary>
        private void UpdateDialogPages() {
            // Used on every SetupDialog call after the first. Each existing page gets the new
            // clone, because CreatePages gave it the clone that existed at that time. The grid
            // views are reloaded first so attribute-based pages see the new values. An exception
            // from any call ends the sequence and is caught here, and the pages after it keep
            // their earlier data.
            try {
                // update grid view
                this.attributeGridViews?.LoadAttributes( this.editedComponent );
                // update individual pages
                this.ComponentParameters?.Update( this.editedComponent, this.ParameterDisplay );
                this.SpecializedComponentParametersPage?.SetupControl( this.editedComponent, this.circuit, this.project );
                this.SimulatedOutputValues?.Update( this.editedComponent, this.ParameterDisplay );
                this.DetailedDesignation?.SetOptionValues( this.editedComponent, this.circuit, this.project );
                this.CylinderConfiguration?.SetupCylinder( this.editedComponent );
                this.ValveConfiguration?.SetupWayValve( this.editedComponent );
                this.ConnectorLabels?.SetupLabelControls( this.editedComponent );
                this.CylinderActuatingLabels?.SetupControl( this.editedComponent );
                this.CylinderExternalLoad?.SetupControl( this.editedComponent );
                this.CylinderForceProfile?.SetupControl( this.editedComponent );
                this.CableProps?.SetupCableBundle( this.editedComponent );
                this.TerminalStripProps?.SetupTerminalStrip( this.editedComponent );
                this.SwitchConfigurator?.SetupSwitchConfigurator( this.editedComponent );
                this.TriConStylePage?.SetupTriConControl( this.componentId, this.editedComponent, this.circuit );
                this.GeomProperties?.SetOptionValues( this.editedComponent, FTOptions.GridUnit.Value );
                this.Picture?.SetOptionValues( this.editedComponent );
                this.TextPage?.SetOptionValues( this.editedComponent, this.circuit, this.project );
                this.VoltageProfile?.SetupControl( this.editedComponent );
                this.OpcVariablesPage?.SetupOpcVariablesControl( this.componentId, this.editedComponent, this.circuit );

            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// initialize dialog to the state of the given component
        /// </summary>
        private void SetupDialog() {
            // make sure this initialization routine is not called recursively
            if ( this.skipNextSetup ) {
                // The flag is consumed here, so exactly one call is skipped.
                this.skipNextSetup = false;
                return;
            }
            // The component is looked up fresh by ID. If it has been deleted from the circuit, the
            // dialog closes without building anything.
            FTComponent pp = FindOriginalComponent();
            if ( pp == null ) {
                this.Close();
                return;
            }
            // Every control change below runs with isUpdatingControls set, so the handlers do not
            // write back. The flag is cleared after the try even when an exception was caught.
            this.isUpdatingControls = true;
            try {
                // clone, in case the user cancels
                this.editedComponent = pp.Clone( true, false, true );
                // When the original's _f3993_ is set, RefreshLayerList is called on the original,
                // not on the clone made just before.
                if ( pp._f3993_ ) {
                    pp.RefreshLayerList();
                }

                // set data on dialog controls
                this.ReadProjectAttribute();
                this.UpdateTitle();
                this.PopulateLayerList();
                this.UpdateQuickAccessControls();
                // quickAccessContext must be set before the part number and description handlers
                // can run, since both pass it to the grid views.
                this.UpdateQuickAccessContext();

                // make sure all parameters have an additional property that can be displayed on the symbol
                AddVisibilityFlagToParameterAttributes( this.editedComponent );

                // Setup pages (first time only)
                if ( !this.pagesCreated ) {
                    this.CreatePages();
                    this.pagesCreated = true;
                } else {
                    this.UpdateDialogPages();
                }

                // update the control gui
                this.UpdateView();

            } catch ( Exception ) {
            }
            this.isUpdatingControls = false;
        }

        /// <summary>
        /// Update the view: controls and preview image
        /// </summary>
        private void UpdateView() {
            // Order: rebuild all page controls, apply the hidden-page and designation-page
            // visibility, set the search button from the catalog page's visibility, refresh all
            // option values, and finally redraw the preview.
            this.PrepareViewUpdate();
            this.optionsManagementControl.RebuildAll();
            this.UpdatePageVisibility();
            this.UpdateVisibilityOfQuickAccessControls();
            this.optionsManagementControl.UpdateAll( true );
            this.UpdatePreview();
        }

        /// <summary>
        /// show a tab page with some properties on open, optionally
        /// </summary>
        private void SelectInitialPage() {
            // Picks the first page that exists, in a fixed priority: component parameters,
            // specialized parameters, cylinder, valve, cable, terminal strip, switch configurator,
            // tri-con style. Only when none of these exists do the attribute and text pages
            // decide, based on DKI._f3a02_ and whether the component has a text box.
            if ( ComponentParameters != null ) {
                SelectPage( ComponentParameters.Ident );
            } else if ( this.SpecializedComponentParametersPage != null ) {
                SelectPage( this.SpecializedComponentParametersPage.Ident );
            } else if ( CylinderConfiguration != null ) {
                SelectPage( CylinderConfiguration.Ident );
            } else if ( ValveConfiguration != null ) {
                SelectPage( ValveConfiguration.Ident );
            } else if ( this.CableProps != null ) {
                SelectPage( this.CableProps.Ident );
            } else if ( this.TerminalStripProps != null ) {
                SelectPage( this.TerminalStripProps.Ident );
            } else if ( this.SwitchConfigurator != null ) {
                SelectPage( this.SwitchConfigurator.Ident );
            } else if ( this.TriConStylePage != null ) {
                SelectPage( this.TriConStylePage.Ident );
            } else if ( this.editedComponent.DKI._f3a02_ < 1 && this.editedComponent.GraphProps.text_box == null ) {
                SelectPage( this.UserAttributes?.Ident );
            } else if ( this.editedComponent.DKI._f3a02_ > 0 && this.editedComponent.GraphProps.text_box != null ) {
                SelectPage( this.CatalogAttributes?.Ident );
            } else if ( this.editedComponent.GraphProps.text_box != null ) {
                SelectPage( this.TextPage?.Ident );
            }
        }

        /// <summary>
        /// Setup event handling
        /// </summary>
        private void SetupEventHandling() {
            // These handlers are wired in OnLoad only after SetupDialog has filled the controls,
            // so the initial filling raises none of them; later refills are guarded by
            // isUpdatingControls instead.
            checkBoxShowAllSettings.CheckedChanged += checkBoxShowAllSettings_CheckedChanged;
            comboBoxDrawingLayer.SelectedIndexChanged += comboBoxDrawingLayer_SelectedIndexChanged;
            textBoxDescription.TextChanged += textBoxDescription_TextChanged;
            textBoxPartNumber.TextChanged += textBoxPartNumber_TextChanged;
            textBoxDesignation.TextChanged += textBoxDesignation_TextChanged;
            textBoxDesignation.Enter += textBoxDesignation_Enter;
            textBoxAliasName.TextChanged += textBoxAliasName_TextChanged;
            // The alias box shares the designation box's Enter handler, so focusing either one
            // jumps to the detailed designation page when it is visible.
            textBoxAliasName.Enter += textBoxDesignation_Enter;
            checkBoxShowInPartsList.CheckedChanged += checkBoxShowInPartsList_CheckedChanged;
            checkBoxShowDescription.CheckedChanged += checkBoxShowDescription_CheckedChanged;
            checkBoxShowDesignation.CheckedChanged += checkBoxShowDesignation_CheckedChanged;
            // Can only set this separately after the visibility checkbox set so that the values of the visibility checkbox is correctly update in the update loop.
            optionsManagementControl.PageChanged += OptionsManagementControl_PageChanged;
            // Pressing a cell sets the lock and releasing it clears it, so an Activated event in
            // between does not rebuild the dialog from a new clone.
            optionsManagementControl.CellClickStart += OptionsManagementControl_CellClickStart;
            optionsManagementControl.CellClickEnd += OptionsManagementControl_CellClickEnd;
        }

        /// <summary>
        /// reads the value of the project specific attribute of the component
        /// </summary>
        private void ReadProjectAttribute() {
            // Needs both a project and a clone. The value is read only when the project names a
            // StaticPosNo attribute.
            if ( project != null && editedComponent != null ) {
                this.projectAttributeName = this.project.StaticPosNo?.AttributeName;
                if ( !string.IsNullOrEmpty( this.projectAttributeName ) ) {
                    this.projectAttributeValue = this.editedComponent.GetAttributeValue( this.projectAttributeName );
                }
            }
        }

        /// <summary>
        /// set window title
        /// </summary>
        private void UpdateTitle() {
            if ( this.editedComponent != null ) {
                // Example: designation "1V1" and description "Valve" give "1V1  [Valve] - "
                // followed by the translated title. With no description, the designation and two
                // spaces come directly before the title.
                string s = this.editedComponent.designation + "  ";
                if ( !string.IsNullOrEmpty( this.editedComponent.DKI.description ) ) {
                    s += "[" + this.editedComponent.DKI.description + "] - ";
                }
                this.Text = s + GalriVia.SharedResources.TransProg( "~TitleObjectProperties" );
            } else {
                this.Text = GalriVia.SharedResources.TransProg( "~TitleObjectProperties" );
            }
        }
        /// <summary>
        /// Populates the drawing layer number combo box
        /// </summary>
        private void PopulateLayerList() {
            // Combo entry i - 1 stands for layer i, and layer 0 is never listed. This matches
            // UpdateQuickAccessControls selecting layer - 1 and the combo handler storing
            // SelectedIndex + 1.
            try {
                if ( circuit == null )
                    return;
                comboBoxDrawingLayer.BeginUpdate();
                comboBoxDrawingLayer.Items.Clear();
                // Without a layer table, 256 is assumed, giving 255 entries numbered 1 to 255 with
                // no descriptions. A table of length n lists layers 1 to n - 1.
                int num_layers = 256;
                if ( circuit.DrawingLayers != null && circuit.DrawingLayers.Layers != null ) {
                    num_layers = circuit.DrawingLayers.Layers.Length;
                }
                for ( int i = 1; i < num_layers; i++ ) {
                    string s = "";
                    // The length test also covers the 256 default when there is no table. Layer 3
                    // with description D shows as "3 D", and without a description as "3 ".
                    if ( circuit.DrawingLayers != null && circuit.DrawingLayers.Layers != null && i < circuit.DrawingLayers.Layers.Length ) {
                        if ( circuit.DrawingLayers.Layers[ i ] != null && !string.IsNullOrEmpty( circuit.DrawingLayers.Layers[ i ].description ) ) {
                            s = circuit.DrawingLayers.Layers[ i ].description;
                        }
                    }
                    comboBoxDrawingLayer.Items.Add( i.ToString() + " " + s );
                }
            } catch ( Exception ) {
            }
            // Placed after the catch, so BeginUpdate is matched even if filling throws. With a
            // null circuit, the method returns before either call and the designer items remain.
            comboBoxDrawingLayer.EndUpdate();
        }

        /// <summary>
        /// Handle the controls that can be used to quickly change the most commonly used properties of a component.
        /// </summary>
        private void UpdateQuickAccessContext() {
            if ( circuit != null ) {
                // The context comes from the circuit's _f2efc_ for this project, or from a shared
                // value when there is no circuit.
                this.quickAccessContext = this.circuit._f2efc_( this.project );
            } else {
                this.quickAccessContext = GalriVia.SharedResources._f3420_;
            }
        }
        /// <summary>
        /// select a specific tab page
        /// </summary>
        /// <param name="ident">ident of the page</param>
        public bool SelectPage( String ident ) {
            return optionsManagementControl.SelectPage( ident );
        }
        /// <summary>
        /// Standard method to update the component preview displayed in the dialog.
        /// </summary>
        public void UpdatePreview() {
            // Before the first setup there is no clone to draw.
            if ( this.editedComponent == null ) {
                return;
            }
            try {
                // When the tri-con style page exists, its legend image is drawn centred on a white
                // bitmap the size of the preview's client area. Example: a 216 x 123 client area
                // and a 100 x 50 legend place the legend at (58, 36). A null legend leaves the
                // previous preview in place.
                if ( this.TriConStylePage != null ) {
                    Bitmap temp = this.TriConStylePage.GetLegendImage();
                    if ( temp != null ) {
                        Bitmap resultImage = new Bitmap( pictureBoxPreview.ClientSize.Width, pictureBoxPreview.ClientSize.Height );
                        using ( Graphics g = Graphics.FromImage( resultImage ) ) {
                            g.Clear( Color.White );
                            g.DrawImage( temp, ( ( resultImage.Width - temp.Width ) / 2 ), ( ( resultImage.Height - temp.Height ) / 2 ) );
                            pictureBoxPreview.Image = resultImage;
                        }
                    }
                } else {
                    // For other components, _f2e58_ is called on the clone first, then the clone
                    // renders a bitmap the size of the preview's client area.
                    editedComponent._f2e58_();
                    Bitmap bitmap = editedComponent.GetBitmap( pictureBoxPreview.CreateGraphics(), pictureBoxPreview.ClientSize.Width, pictureBoxPreview.ClientSize.Height, 0, project );
                    pictureBoxPreview.Image = bitmap;
                }
            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// Writes the start stroke into the animated layers of cylinder and muscle symbols. For
        /// each layer with a matching animation key, the value is xStart / xMax times that
        /// animation's Multiplier; it is written only when FTCompare._f3bf1_ returns false for the
        /// old and new values. Example: xStart 50 and xMax 200 give a quarter of the Multiplier.
        /// Nothing changes when xMax is 0 or less, xStart exceeds xMax, or either parameter cannot
        /// be read.
        /// </summary>
        private void AnimatePistonPosition( FTComponent c ) {
            try {
                if ( c.is_pneumatic_cylinder_or_3_4_position_cylinder || c.is_hydraulic_cylinder_or_loading_unit || c.is_hydraulic_dual_function_cylinder || c.is_fluidic_muscle ) {
                    double xStart = 0;
                    double xMax = 0;
                    if ( c._f34d1_._f395e_( "xStart", out xStart ) && c._f34d1_._f395e_( "xMax", out xMax ) ) {
                        // For pistons and cylinder rods
                        if ( c.is_pneumatic_cylinder_or_3_4_position_cylinder || c.is_hydraulic_cylinder_or_loading_unit || c.is_hydraulic_dual_function_cylinder ) {
                            if ( xMax > 0 && xStart <= xMax ) {
                                foreach ( FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers ) {
                                    if ( layer.Animations != null ) {
                                        if ( !string.IsNullOrEmpty( layer.Animations._f36c3_._f36c2_ ) && layer.Animations._f36c3_._f36c2_ == "PIC_x" ) {
                                            double picX4 = ( xStart / xMax ) * layer.Animations._f36c3_.Multiplier;
                                            if ( !FTCompare._f3bf1_( layer._fde8_, picX4 ) ) {
                                                layer._fde8_ = picX4;
                                            }
                                        } else if ( !string.IsNullOrEmpty( layer.Animations._f36c3_._f36c2_ ) && layer.Animations._f36c3_._f36c2_ == "PIC_x1" ) {
                                            // The PIC_x1 layer starts from its current value and
                                            // is overwritten in only two cases. A 3/4-position
                                            // cylinder, with xStart1 no larger than xStart and at
                                            // most half of xMax, uses 2 * xStart1 / xMax; for
                                            // example, xStart1 40 and xMax 200 give 0.4 of the
                                            // Multiplier. A hydraulic dual-function cylinder, with
                                            // xStart1 up to xStart and xMax, uses xStart1 / xMax.
                                            double xStart1 = 0;
                                            if ( c._f34d1_._f395e_( "xStart1", out xStart1 ) ) {
                                                double picX4_1 = layer._fde8_;
                                                if ( c.is_3_4_position_cylinder && xStart1 <= xStart && xStart1 <= ( xMax / 2 ) ) {
                                                    picX4_1 = ( ( ( xStart1 * 2 ) / xMax ) * layer.Animations._f36c3_.Multiplier );
                                                }
                                                if ( c.is_hydraulic_dual_function_cylinder && xStart1 <= xStart && xStart1 <= xMax ) {
                                                    picX4_1 = ( xStart1 / xMax ) * layer.Animations._f36c3_.Multiplier;
                                                }
                                                if ( !FTCompare._f3bf1_( layer._fde8_, picX4_1 ) ) {
                                                    layer._fde8_ = picX4_1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Cylinder with animation
                        if ( c.is_fluidic_muscle && xMax > 0 && xStart <= xMax ) {
                            // Fluidic muscles use the PIC_CYL_x layer key with the same xStart /
                            // xMax ratio.
                            foreach ( FTComponent.ComponentGraphics.LayerInfo layer in c.GraphProps.Layers ) {
                                if ( layer.Animations != null ) {
                                    if ( !string.IsNullOrEmpty( layer.Animations._f36c3_._f36c2_ ) && layer.Animations._f36c3_._f36c2_ == "PIC_CYL_x" ) {
                                        double picX5 = ( xStart / xMax ) * layer.Animations._f36c3_.Multiplier;
                                        if ( !FTCompare._f3bf1_( layer._fde8_, picX5 ) ) {
                                            layer._fde8_ = picX5;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch {
                ;
            }
        }
        #endregion

        #region user interface
        /// <summary>
        /// enabling and disabling controls
        /// </summary>
        public void UpdateQuickAccessControls() {
            // Copies the clone's values into the top controls. The previous isUpdatingControls
            // value is saved and restored rather than cleared, because SetupDialog calls this
            // while already holding the flag and must keep it set for the rest of its work.
            if ( this.editedComponent == null )
                return;

            bool was_changing = this.isUpdatingControls;
            if ( !was_changing ) {
                this.isUpdatingControls = true;
            }
            try {
                // relay the properties from this component
                comboBoxDrawingLayer.SelectedIndex = this.editedComponent.GraphProps.layer - 1;
                // The part number is taken from the DKI field first, then the component's
                // DKIPartNumber attribute, then the same attribute on the DKI. If all are empty,
                // the box keeps its current text.
                if ( !string.IsNullOrEmpty( this.editedComponent.DKI.part_nr ) ) {
                    textBoxPartNumber.Text = this.editedComponent.DKI.part_nr;
                } else if ( !string.IsNullOrEmpty( this.editedComponent.GetAttributeValue( FTConst.DKIPartNumber ) ) ) {
                    textBoxPartNumber.Text = this.editedComponent.GetAttributeValue( FTConst.DKIPartNumber );
                } else if ( !string.IsNullOrEmpty( this.editedComponent.DKI.GetAttributeValue( FTConst.DKIPartNumber ) ) ) {
                    textBoxPartNumber.Text = this.editedComponent.DKI.GetAttributeValue( FTConst.DKIPartNumber );
                }
                // The alias box, read-only and hidden in the designer, mirrors the designation
                // whenever the designation is non-null.
                if ( this.editedComponent.designation != null ) {
                    textBoxAliasName.Text = this.editedComponent.designation;
                }
                // With the detailed designation feature active, the designation box is left alone
                // here; the detailed designation page received this box in CreatePages.
                if ( !SharedResources._f3369_( SharedResources._f3363_.DetailedDesignation ) ) {
                    textBoxDesignation.Text = this.editedComponent.designation;
                }
                // Unlike the part number, the description field wins when it is merely non-null,
                // so an empty description clears the box instead of falling back to the
                // attributes.
                if ( this.editedComponent.DKI.description != null ) {
                    textBoxDescription.Text = this.editedComponent.DKI.description;
                } else if ( !string.IsNullOrEmpty( this.editedComponent.GetAttributeValue( FTConst.DKIDescription ) ) ) {
                    textBoxDescription.Text = this.editedComponent.GetAttributeValue( FTConst.DKIDescription );
                } else if ( !string.IsNullOrEmpty( this.editedComponent.DKI.GetAttributeValue( FTConst.DKIDescription ) ) ) {
                    textBoxDescription.Text = this.editedComponent.DKI.GetAttributeValue( FTConst.DKIDescription );
                }
                // With a user attributes page, the grid views decide the description checkbox;
                // otherwise it follows the visibility of the object _f351a_ returns for
                // DKIDescription.
                if ( UserAttributes != null ) {
                    checkBoxShowDescription.Checked = this.attributeGridViews.GetUserCommentDisplayChecked();
                } else {
                    FTComponent c = this.editedComponent._f351a_( FTConst.DKIDescription );
                    if ( c != null && c.GraphProps.visible ) {
                        checkBoxShowDescription.Checked = true;
                    } else {
                        checkBoxShowDescription.Checked = false;
                    }
                }
                checkBoxShowInPartsList.Checked = this.editedComponent._f127b_;
                // The designation counts as shown when the linked object _f34ef_ is visible and
                // still in the circuit. Failing that, it counts when the component has no attached
                // object and its own text box is linked text with exactly one link name, equal to
                // the designation plus DotObjectID.
                FTComponent ftco = this.editedComponent._f34ef_;
                bool showDesignation = ftco != null && ftco.GraphProps.visible &&
                    this.circuit?.FindComponent( ftco.ID ) != null;
                if ( !showDesignation && this.editedComponent.attached_object == null &&
                        this.editedComponent.GraphProps.text_box != null &&
                        this.editedComponent.GraphProps.text_box.IsLinkedText &&
                        this.editedComponent.GraphProps.text_box.LinkNames != null &&
                        this.editedComponent.GraphProps.text_box.LinkNames.Length == 1 &&
                        this.editedComponent.GraphProps.text_box.LinkNames[ 0 ].Equals( this.editedComponent.designation + FTConst.DotObjectID ) ) {
                    showDesignation = true;
                }
                checkBoxShowDesignation.Checked = showDesignation;
                // for now, always show designation for connectors
                if ( this.editedComponent.ClassType == FTObject.ObjectType._e16b_ ||
                    this.editedComponent.ClassType == FTObject.ObjectType.TerminalStrip ) {
                    checkBoxShowDescription.Visible = false;
                    checkBoxShowDesignation.Visible = false;
                }

            } catch ( Exception ) {
            }
            this.isUpdatingControls = was_changing;
        }

        /// <summary>
        /// Startup order: set up the clone and pages, pick the initial page, size the dialog to the
        /// visible pages, and only then wire the control handlers, so none of the filling writes
        /// back. skipNextSetup is set last, so the setup is not repeated by the first Activated
        /// event.
        /// </summary>
        protected override void OnLoad( EventArgs e ) {
            base.OnLoad( e );
            this.ActiveControl = this.optionsManagementControl; // remove the tiny box around labelDescription

            this.SetupDialog();
            this.SelectInitialPage();
            this.AdjustDialogSize();

            this.SetupEventHandling();

            this.UpdatePreview();
            // With the CloseTextboxOnEnter option set, the OK button becomes the form's
            // AcceptButton, so Enter runs the OK path.
            if ( FTOptions.CloseTextboxOnEnter.Value ) {
                this.AcceptButton = this.buttonOK;
            }
            this.skipNextSetup = true;
        }

        /// <summary>
        /// Escape without modifiers goes through ButtonCancel_Click and is reported as handled, so
        /// a non-modal dialog closes as well. All other keys keep the default handling.
        /// </summary>
        protected override bool ProcessDialogKey( Keys keyData ) {
            if ( Control.ModifierKeys == Keys.None ) {
                if ( keyData == Keys.Escape ) {
                    ButtonCancel_Click( null, null );
                    return true;
                }
            }
            return base.ProcessDialogKey( keyData );
        }

        #region button handling
        /// <summary>
        /// applySucceeded is reset first, so only an apply that the user did not stop at a
        /// duplicate prompt counts. A modal dialog closes by setting DialogResult; a non-modal one
        /// needs the explicit Close.
        /// </summary>
        private void ButtonOK_Click( object sender, EventArgs e ) {
            this.applySucceeded = false;
            this.ButtonApply_Click( sender, e );
            if ( this.applySucceeded ) {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                if ( !Modal ) {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Edits that were not applied exist only in the clone, so nothing is written back here.
        /// </summary>
        private void ButtonCancel_Click( object sender, EventArgs e ) {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            if ( !Modal ) {
                this.Close();
            }
        }

        /// <summary>
        /// save the changed properties to the component
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonApply_Click( object sender, EventArgs e ) {
            // Copies the clone onto the live component: call _f2f44_(false) on the circuit, find
            // the component by ID, mark circuit and component changed, ask about duplicates, call
            // _f2fb2_, copy the general fields and let each page write. Then call _f3009_ on this
            // circuit and on each registered circuit, call _f2f46_ on this and each locked
            // circuit, and reload the grids and view. Every early return below calls _f2f46_ on
            // the circuit first.
            try {
                GalriVia.FTCircuit circ = this.circuit;
                GalriVia.FTProject prj = this.project;
                this.applySucceeded = true;
                circ._f2f44_( false );
                FTComponent c = circ.FindComponent( this.componentId );
                if ( c == null ) {
                    circ._f2f46_();
                    this.Close();
                    return;
                }
                // change_count gets a fresh value from SharedResources.NewConnectId on every
                // apply.
                circ.SetChangedFlag();
                c.changed = true;
                c.change_count = SharedResources.NewConnectId;
                // The designation from before this apply is kept for the link, rename and text
                // page steps below, which compare it with the new one.
                string oldDesignation = c.designation;

                // If the user answers No to either duplicate prompt, apply stops after _f2f46_ and
                // clears applySucceeded, so OK keeps the dialog open.
                if ( this.UserWantsToCorrectDuplicateIdentification( c ) ) {
                    circ._f2f46_();
                    this.applySucceeded = false;
                    return;
                }
                if ( this.UserWantsToCorrectDuplicateUserAttributes() ) {
                    circ._f2f46_();
                    this.applySucceeded = false;
                    return;
                }

                // create defined state
                circ._f2fb2_( c.designation != this.editedComponent.designation || c.ClassType == FTObject.ObjectType._e16a_ || c.ClassType == FTObject.ObjectType._e167_ || c.ClassType == FTObject.ObjectType._e169_ || c.ClassType == FTObject.ObjectType._e168_ );

                // commit all general changes
                c.GraphProps.layer = this.editedComponent.GraphProps.layer;
                c._f127b_ = this.editedComponent._f127b_;
                c.DKI.part_nr = this.editedComponent.DKI.part_nr;
                c.designation = this.editedComponent.designation;
                // Connectors whose _f3a98_ has _f3a79_ set take over the component's new
                // designation.
                foreach ( GalriVia.FTConnector ftco in c.GetAllConnectors() ) {
                    if ( ftco._f3a98_ != null && ftco._f3a98_._f3a79_ ) {
                        ftco.designation = c.designation;
                    }
                }
                c.DKI.description = this.editedComponent.DKI.description;

                bool needWorkFilesUpdateDueToTypeChange = false;
                // Both calls compare oldDesignation with the designation just copied from the
                // clone.
                CreateFTreeLink_or_SimulationElement( c, circ, prj, oldDesignation );
                this.RenameLinksInAllComponentsThatReferToEditedComponent( c, circ, prj, oldDesignation );
                this.DetailedDesignation?.ApplyValuesTo( c, circ, prj );
                // Replaces c._f34d1_ with a copy of the clone's before the parameter pages below
                // apply their values to c.
                this.SynchronizeTextLocationWithComponentPosition( c );

                this.ComponentParameters?.ApplyValuesTo( c );
                this.SimulatedOutputValues?.ApplyValuesTo( c );
                this.SpecializedComponentParametersPage?.ApplyValuesTo( c );
                // The flag is passed by reference through the geometry, cylinder and valve steps;
                // if any of them sets it, StretchConnectionLines runs once after all pages have
                // applied.
                this.GeomProperties?.ApplyValuesTo( c, circ, ref needWorkFilesUpdateDueToTypeChange );
                // apply only if used
                this.ApplyCylinderConfig( c, circ, ref needWorkFilesUpdateDueToTypeChange );
                this.ApplyValveConfig( c, circ, prj, ref needWorkFilesUpdateDueToTypeChange );
                this.CylinderForceProfile?.ApplyValuesTo( c );
                this.CylinderExternalLoad?.ApplyValuesTo( c );
                this.TextPage?.ApplyValuesTo( c, circ, prj, oldDesignation );
                this.Picture?.ApplyValuesTo( c, circ );
                // Only the cylinder actuating labels page can request a rebuild; a null page
                // counts as false.
                bool rebuildDialog = this.CylinderActuatingLabels?.ApplyValuesTo( c, circ, this.attributeGridViews, this.DialogContext ) ?? false;
                this.ConnectorLabels?.ApplyValuesTo( c, this.DetailedDesignation != null && this.DetailedDesignation._f1205_ );
                // Components of type _e170_ skip the catalog data copy and both attribute pages.
                if ( c.ClassType != GalriVia.FTObject.ObjectType._e170_ ) {
                    // catalog page affects user attributes, so set it first
                    c.CopyCatalogDataFrom( this.editedComponent, false );
                    this.CatalogAttributes?.ApplyValuesTo( c, circ, prj );
                    this.UserAttributes?.ApplyValuesTo( c, circ, prj );
                }
                this.CableProps?.ApplyValuesTo( c, circ, prj );
                this.TerminalStripProps?.ApplyValuesTo( c, circ, prj );
                this.SwitchConfigurator?.ApplyValuesTo( c, circ );
                this.TriConStylePage?.ApplyValuesTo( c );
                this.VoltageProfile?.ApplyValuesTo( c );
                this.OpcVariablesPage?.ApplyValuesTo( c );
                // Runs after every page has applied, so it reads the parameters c now holds.
                this.AnimatePistonPosition( c );

                if ( needWorkFilesUpdateDueToTypeChange ) {
                    circ?.StretchConnectionLines( null, this.DialogContext?._f1c9f_, c );
                }

                if ( prj != null && prj.circuit_tree != null ) {
                    prj.SetChangedFlag( circ );
                }

                // This circuit's _f3009_ gets the edit action name. Then each circuit in
                // undoCircuits gets its own stored name together with circ._f3005_, and both
                // collections are cleared so the next apply starts empty.
                circ._f3009_( "~ActionEditComponentProperties", true, false, -1, false, false );
                circ.ClearHighlighting();
                circ._f2f46_();
                foreach ( GalriVia.FTCircuit term_circ in this.undoCircuits ) {
                    term_circ._f3009_( ( string ) this.undoActionNames[ term_circ ], true, false, circ._f3005_, false, false );
                }
                this.undoCircuits.Clear();
                this.undoActionNames.Clear();
                // Locked circuits get _f2f46_ only here, after this circuit's own _f2f46_ call.
                foreach ( GalriVia.FTCircuit term_circ in this.lockedCircuits ) {
                    term_circ._f2f46_();
                }
                this.lockedCircuits.Clear();
                circ._f2e58_();
                // A rebuild reruns SetupDialog only for a non-modal dialog; a modal one just
                // reloads the grids and the view.
                if ( rebuildDialog && !this.Modal ) {
                    this.SetupDialog();
                }
                this.attributeGridViews?.LoadAttributes( c );
                this.UpdateView();
            } catch ( Exception ) {
            }
        }
        #endregion

        /// <summary>
        /// handle dialog getting the focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComponentPropertiesDialog_Activated( object sender, EventArgs e ) {
            // Runs once per time _f3c0_ is set to true. It checks that the component still exists
            // and rebuilds from a new clone unless locked; the first time after OnLoad,
            // skipNextSetup makes that rebuild return at once. It then calls the circuit's _ff61_,
            // selects the original if it is visible, and asks the context to invalidate all views.
            if ( !this._f3c0_ )
                return;

            this._f3c0_ = false;
            SuspendLayout();
            try {
                lock ( this ) {
                    FTComponent original = this.FindOriginalComponent();
                    // If the component has been deleted, close the properties dialog
                    if ( original == null ) {
                        Close();
                        return;
                    }

                    if ( !this.isLocked ) {
                        this.SetupDialog();
                    }
                    this.circuit?._ff61_();
                    if ( original.GraphProps.visible ) {
                        original.SelectObject();
                    }
                    this.DialogContext?.InvalidateAllViews?.Invoke( this.circuit, true );

                }
            } catch ( Exception ) {
            } finally {
                // ResumeLayout sits in finally, so layout resumes even when the Close path or an
                // exception leaves the block early.
                ResumeLayout();
            }

            if ( !isLocked ) {
                // An empty text page gets FocusTextControl called, presumably so typing can start there.
                // Otherwise focus goes to Cancel, so a stray Enter or Space does not apply
                // changes.
                if ( this.TextPage != null && this.optionsManagementControl.ShownPage == this.TextPage &&
                        string.IsNullOrEmpty( this.TextPage.Lines?.GetValue() ) ) {
                    this.TextPage.FocusTextControl();
                } else {
                    this.buttonCancel.Focus();
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Handle the form being closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComponentPropertiesDialog_FormClosed( Object sender, FormClosedEventArgs e ) {
            // On close, in order: notify the context's CompanionDialogClosed, call
            // RemoveOrphanTexts on the circuit, dispose the connector labels page, unhook, stop
            // and dispose the highlight timer, and clear the options page. An exception ends the
            // sequence at that point and is caught.
            try {
                this.DialogContext?.CompanionDialogClosed?.Invoke( this );

                this.circuit?.RemoveOrphanTexts( );

                this.ConnectorLabels?.Dispose();

                //If Timer started, stop and dispose
                if ( highlightTimer != null ) {
                    highlightTimer.Stop();
                    highlightTimer.Tick -= HighlightComponent_TimerMethod;
                    highlightTimer.Dispose();
                    highlightTimer = null;
                }
                this.optionsManagementControl.ClearOptionsPage();

            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// Handle user clicks on the Help button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonHelp_Click( object sender, EventArgs e ) {
            // Help needs the component to still exist; a missing component closes the dialog, and
            // a page without a help reference does nothing.
            if ( this.FindOriginalComponent() == null ) {
                Close();
                return;
            }
            string helpLinkRef = this.optionsManagementControl.GetHelpLinkRefForCurrentPage();
            if ( string.IsNullOrEmpty( helpLinkRef ) ) {
                return;
            }
            GalriVia.SharedResources.OpenHelp( this, helpLinkRef );
        }

        /// <summary>
        /// Press the customize button. Only visible when a custom function has been set using CustomizeCallback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCustomize_Click( System.Object sender, System.EventArgs e ) {
            // The lock is held while the callback runs, so activation does not set up a new clone
            // under it. The callback gets the context's _f132f_ and a null file name, and a true
            // result rebuilds the view and resizes the dialog.
            this.SetLock( true );
            try {
                if ( CustomizeCallback != null ) {
                    string custom_file_name = null;
                    if ( CustomizeCallback( this.DialogContext?._f132f_, custom_file_name ) ) {
                        UpdateView();
                        this.AdjustDialogSize();
                    }
                }
            } catch ( Exception ) {
            }
            this.SetLock( false );
        }

        /// <summary>
        /// Event when user directly clicks on page
        /// </summary>
        /// <param name="pageIdent"></param>
        private void OptionsManagementControl_PageChanged( string pageIdent ) {
        }

        /// <summary>
        /// Event when cell pointer goes down
        /// </summary>
        /// <param name="cellIdent"></param>
        private void OptionsManagementControl_CellClickStart( string cellIdent ) {
            SetLock( true );
        }

        /// <summary>
        /// Event when cell pointer goes up
        /// </summary>
        /// <param name="cellIdent"></param>
        private void OptionsManagementControl_CellClickEnd( string cellIdent ) {
            SetLock( false );
        }

        /// <summary>
        /// Only "Quick access to alias name" textbox contains this handling when changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAliasName_TextChanged( object sender, EventArgs e ) {
            // Writes the alias text straight into the clone's designation. The box is read-only,
            // so only programmatic changes made outside isUpdatingControls reach this line.
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            this.editedComponent.designation = textBoxAliasName.Text;
        }

        /// <summary>
        /// Only "Quick access to detailed designation" textbox contains this handling when changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxDesignation_TextChanged( object sender, EventArgs e ) {
            // Does not store the designation; it only ticks the display checkbox when a real
            // designation replaces a missing one. Example: the original designation is "?" or
            // empty, its _f35fc_ is false, and the user types "1V1", so the checkbox is checked,
            // which raises checkBoxShowDesignation_CheckedChanged. Empty text, or text containing
            // "?", changes nothing.
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            try {
                FTComponent original = this.FindOriginalComponent();
                if ( original == null ) {
                    Close();
                    return;
                }
                string designationText = textBoxDesignation.Text;
                if ( ( designationText.Length > 0 ) && !designationText.Contains( "?" ) ) {
                    if ( ( original.designation == null ) || ( original.designation.Length < 1 ) || original.designation.Contains( "?" ) ) {
                        if ( !original._f35fc_ ) {
                            checkBoxShowDesignation.Checked = true; // Sync checkbox and textbox
                        }
                    }
                }
            } catch ( Exception ) { }
        }

        /// <summary>
        /// event when focus for a designation textbox is gained
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxDesignation_Enter( System.Object sender, System.EventArgs e ) {
            // if we are on the wrong tab page, jump to the right one
            if ( this.DetailedDesignation != null && this.DetailedDesignation.Visible ) {
                // DetailedDesignation belongs to an Options tree, that may be displayed by this form, so we ned to call SelectPage()
                SelectPage( this.DetailedDesignation.Ident );
            }
        }


        /// <summary>
        /// Between "Quick access" datarows for part number only.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxPartNumber_TextChanged( object sender, EventArgs e ) {
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            try {
                // The part number goes into both the clone's DKI and the grid views, with
                // quickAccessContext, so the grid and the box agree before apply.
                this.editedComponent.DKI.part_nr = this.textBoxPartNumber.Text;
                this.attributeGridViews.SetPartNumber( this.editedComponent.DKI.part_nr, this.quickAccessContext );

            }
            catch ( Exception ) { }
        }

        private void textBoxDescription_TextChanged( object sender, EventArgs e ) {
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            try {
                // Updates the clone and the grid views with the current checkbox state;
                // checkBoxShowDescription_CheckedChanged makes the same grid call when only the
                // checkbox changes.
                this.editedComponent.DKI.description = this.textBoxDescription.Text;
                this.attributeGridViews.UpdateDescription( this.editedComponent.DKI.description, this.checkBoxShowDescription.Checked, this.quickAccessContext );

            }
            catch ( Exception ) { }
        }

        private void checkBoxShowDesignation_CheckedChanged( object sender, EventArgs e ) {
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            try {
                FTComponent original = this.FindOriginalComponent();
                if ( original == null ) {
                    Close();
                    return;
                }
                // Handled only for a component without an attached object whose text box is linked
                // text with one link name, and only when the text page holds exactly one line.
                if ( this.editedComponent.attached_object == null &&
                        this.editedComponent.GraphProps.text_box != null &&
                        this.editedComponent.GraphProps.text_box.IsLinkedText &&
                        this.editedComponent.GraphProps.text_box.LinkNames != null &&
                        this.editedComponent.GraphProps.text_box.LinkNames.Length == 1 ) {
                    if ( this.TextPage == null || this.TextPage.Lines == null ||
                            this.TextPage.Lines.Value == null ||
                            this.TextPage.Lines.Value.Length != 1 ) {
                        return;
                    }
                    // Checking turns a first line of designation + ".~DKIType" or designation +
                    // ".~DKIPartNumber" into designation + DotObjectID, with the frame taken from
                    // IsDesignationFramed. Unchecking turns designation + DotObjectID back into
                    // ".~DKIType" with no frame. Example: designation "1V1" and line
                    // "1V1.~DKIType" become "1V1" + DotObjectID when checked.
                    if ( checkBoxShowDesignation.Checked ) {
                        bool framed = IsDesignationFramed();

                        if ( this.TextPage.Lines.Value[ 0 ].Equals( this.editedComponent.designation + ".~DKIType" ) ) {
                            this.TextPage.Lines.Value[ 0 ] = this.TextPage.Lines.Value[ 0 ].Replace( ".~DKIType", FTConst.DotObjectID );
                            if ( framed ) {
                                this.TextPage.TextFrameStyle.Value = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                            } else {
                                this.TextPage.TextFrameStyle.Value = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                            }
                        }
                        if ( this.TextPage.Lines.Value[ 0 ].Equals( this.editedComponent.designation + ".~DKIPartNumber" ) ) {
                            this.TextPage.Lines.Value[ 0 ] = this.TextPage.Lines.Value[ 0 ].Replace( ".~DKIPartNumber", FTConst.DotObjectID );
                            if ( framed ) {
                                this.TextPage.TextFrameStyle.Value = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.Rect;
                            } else {
                                this.TextPage.TextFrameStyle.Value = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                            }
                        }

                    } else {
                        if ( this.TextPage.Lines.Value[ 0 ].Equals( this.editedComponent.designation + FTConst.DotObjectID ) ) {
                            this.TextPage.Lines.Value[ 0 ] = this.TextPage.Lines.Value[ 0 ].Replace( FTConst.DotObjectID, ".~DKIType" );
                            this.TextPage.TextFrameStyle.Value = FTComponent.ComponentGraphics.FTTextBox.TextFrameStyle.None;
                        }
                    }
                    // Both option views are refreshed because the line and frame values were
                    // changed on the page's option objects, not through their controls.
                    this.optionsManagementControl.UpdateOptionsView( this.TextPage.Lines.Ident );
                    this.optionsManagementControl.UpdateOptionsView( this.TextPage.TextFrameStyle.Ident );
                }
            }
            catch ( Exception ) { }
        }

        /// <summary>
        /// whether the designation text is shown with a frame around it
        /// </summary>
        /// <returns></returns>
        private bool IsDesignationFramed() {
            // With the detailed designation feature, the frame rule comes from the circuit's
            // designation format for this project; otherwise it comes from the fluidic and
            // electric frame options.
            bool framed = false;
            if ( SharedResources._f3369_( SharedResources._f3363_.DetailedDesignation ) ) {
                GalriVia.DesignationFormat desg_fmt = this.circuit.GetDesignationFormat( this.project );
                framed = this.editedComponent._f3586_( desg_fmt );
            } else {
                framed = this.editedComponent._f3586_( FTOptions.FrameFluidicDesignationText.Value, FTOptions.FrameElectricDesignationText.Value );
            }
            return framed;
        }

        private void checkBoxShowDescription_CheckedChanged( object sender, EventArgs e ) {
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            try {
                this.attributeGridViews.UpdateDescription( this.editedComponent.DKI.description, this.checkBoxShowDescription.Checked, this.quickAccessContext );
            }
            catch ( Exception ) { }
        }

        private void checkBoxShowInPartsList_CheckedChanged( object sender, EventArgs e ) {
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            try {
                this.editedComponent._f127b_ = checkBoxShowInPartsList.Checked;
            }
            catch ( Exception ) { }
        }

        private void comboBoxDrawingLayer_SelectedIndexChanged( Object sender, EventArgs e ) {
            if ( this.editedComponent == null )
                return;
            if ( this.isUpdatingControls )
                return;
            try {
                // SelectedIndex + 1 converts the entry back to a layer number, the inverse of the
                // mapping in UpdateQuickAccessControls.
                this.editedComponent.GraphProps.layer = this.comboBoxDrawingLayer.SelectedIndex + 1;
            }
            catch ( Exception ) { }
        }
        /// <summary>
        /// find the current component in the circuit with the given ID that we got in the constructor
        /// </summary>
        /// <returns>Returns null if the component has been deleted</returns>
        private GalriVia.FTComponent FindOriginalComponent() {
            // Null when there is no circuit or the circuit no longer contains the ID; every caller
            // in this class then closes the dialog.
            return this.circuit?.FindComponent( this.componentId );
        }

        /// <summary>
        /// check for DesignationMissingOrDuplicated
        /// </summary>
        /// <returns></returns>
        private bool UserWantsToCorrectDuplicateIdentification( FTComponent c ) {
            // Returns true only when the user answers No. It returns false without any check when
            // there is no detailed designation page. Otherwise, when c._f3965_ is false and either
            // SymbolType is 0 or ParentObject is empty, it scans the project's _f43a8_ list, or
            // the circuit's components when there is no project, for another component with the
            // clone's designation.
            try {
                if ( this.DetailedDesignation == null ) {
                    return false;
                }
                // only check the designation if this is a new component
                if ( !c._f3965_ ) {
                    if ( this.DetailedDesignation.SymbolType.Value == 0 ||
                         this.DetailedDesignation.ParentObject.Length < 1 ) {
                        List<GalriVia.FTComponent> components = this.project != null ? this.project._f43a8_() : this.circuit.Components;
                        foreach ( FTComponent ftc in components ) {
                            // Skipped: components flagged _f3965_, _f35fc_ or move-packed, cables,
                            // cylinder and position-sensor-target pairs in either direction,
                            // components whose _f34d7_ has _f39ce_ set and points to c, and c
                            // itself.
                            if ( ftc._f3965_ || ftc._f35fc_ || ftc.is_move_packed )
                                continue;
                            if ( ftc.ClassType == FTObject.ObjectType.Cable )
                                continue;
                            if ( ( ftc.is_pneumatic_cylinder || ftc.is_hydraulic_cylinder ) && c.is_position_sensor_target )
                                continue;
                            if ( ( c.is_pneumatic_cylinder || c.is_hydraulic_cylinder ) && ftc.is_position_sensor_target )
                                continue;
                            if ( ftc._f34d7_._f39ce_ && ftc._f34d7_._f14d8_ == c.ID )
                                continue;
                            if ( ftc == c ) {
                                continue;
                            }
                            if ( ftc.designation == this.editedComponent.designation ) {
                                // The lock stops an activation around the message box from setting
                                // up a new clone. Yes accepts the duplicate and ends the scan, so
                                // at most one prompt appears.
                                this.SetLock( true );
                                DialogResult answer = System.Windows.Forms.MessageBox.Show( GalriVia.SharedResources.TransProg( "~QuestionAcceptDuplicatedIdentificationLabel" ), this.DialogContext.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
                                this.SetLock( false );
                                if ( answer == DialogResult.Yes ) {
                                    break;
                                } else {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception ) { }
            return false;
        }

        /// <summary>
        /// check for duplicate user attributes
        /// </summary>
        /// <returns></returns>
        private bool UserWantsToCorrectDuplicateUserAttributes() {
            // Returns true only when the user answers No. Names in the first column of the user
            // attributes grid are compared exactly, and empty names are ignored. Example: rows
            // "A", "B", "A" prompt on the third row, after switching to the user attributes page;
            // Yes ends the scan, so later duplicates are not asked about.
            try {
                List<string> attributeNames = new System.Collections.Generic.List<string>();
                foreach ( DataGridViewRow row in this.attributeGridViews.dataGridViewUserAttributes.Rows ) {
                    string s = ( string ) row.Cells[ 0 ].Value;
                    if ( s != null && s.Length > 0 ) {
                        if ( attributeNames.Contains( s ) ) {
                            SetLock( true );
                            this.SelectPage( this.UserAttributes.Ident );
                            string t = this.DialogContext.AppName;
                            DialogResult answer = System.Windows.Forms.MessageBox.Show( GalriVia.SharedResources.TransProg( "~QuestionAcceptDuplicatedAttributeName" ), t, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation );
                            SetLock( false );
                            if ( answer == DialogResult.Yes ) {
                                break;
                            } else {
                                return true;
                            }
                        } else {
                            attributeNames.Add( s );
                        }
                    }
                }
            }
            catch ( Exception ) { }
            return false;
        }

        /// <summary>
        /// shows or hides the linked designation object, or creates a new one if needed
        /// </summary>
        /// <param name="c"></param>
        /// <param name="circ"></param>
        /// <param name="prj"></param>
        /// <param name="oldDesignation"></param>
        private void CreateFTreeLink_or_SimulationElement( FTComponent c, GalriVia.FTCircuit circ, GalriVia.FTProject prj, string oldDesignation ) {
            // If the linked object _f34ef_ still exists in the circuit, its visibility follows the
            // checkbox. Otherwise, with the box checked, _f34f1_ is called when the component has
            // no text box or the text page's single line differs from oldDesignation +
            // DotObjectID. With _f2db1_ set and a terminal circuit present, it targets the
            // component found there, and does nothing if that is missing; otherwise it targets
            // this circuit.
            try {
                GalriVia.FTComponent linkComponent = c._f34ef_;
                if ( linkComponent != null && circ.FindComponent( linkComponent.ID ) != null ) {
                    circ.FindComponent( linkComponent.ID ).GraphProps.visible = ( checkBoxShowDesignation.Checked );
                } else {
                    // Add new ftree link
                    if ( checkBoxShowDesignation.Checked ) {
                        bool framed = IsDesignationFramed();
                        if ( c.GraphProps.text_box == null || ( this.TextPage?.Lines?.Value != null && this.TextPage.Lines.Value.Length == 1 && !this.TextPage.Lines.Value[ 0 ].Equals( oldDesignation + FTConst.DotObjectID ) ) ) {
                            if ( circ._f2db1_ ) {
                                if ( ( this.terminalCircuit != null ) ) {
                                    this.terminalCircuit._f2f44_( false );
                                    GalriVia.FTComponent t1 = this.terminalCircuit.FindComponent( this.terminalComponentId );
                                    if ( t1 != null ) {
                                        c._f34f1_( t1, this.terminalCircuit, framed, prj );
                                    }
                                    this.terminalCircuit._f2f46_();
                                    this.terminalCircuit.SetChangedFlag();
                                } else {
                                    c._f34f1_( null, circ, framed, prj );
                                }
                            } else {
                                c._f34f1_( null, circ, framed, prj );
                            }
                        }
                    }
                }
            }
            catch ( Exception ) { }
        }

        /// <summary>
        /// copy changes to the position of text like labels and an identification to the component itself if neeeded
        /// </summary>
        /// <param name="c"></param>
        private void SynchronizeTextLocationWithComponentPosition( FTComponent c ) {
            // The live component gets a Clone() of the edited copy's _f34d1_, not the instance the
            // dialog keeps editing.
            c._f34d1_ = this.editedComponent._f34d1_.Clone();
        }

        /// <summary>
        /// renames the references to the old designation in all components of the circuit and project
        /// </summary>
        /// <param name="c"></param>
        /// <param name="circ"></param>
        /// <param name="prj"></param>
        /// <param name="oldDesignation"></param>
        private void RenameLinksInAllComponentsThatReferToEditedComponent( FTComponent c, GalriVia.FTCircuit circ, GalriVia.FTProject prj, string oldDesignation ) {
            // Runs only when the designation changed. Example: circuit description "Main", old
            // "1V1", new "1V2": _f2f50_ gets ("1V1", "1V2") and ("Main.1V1", "Main.1V2") for the
            // circuit's components. With a project, the circuit tree's _f2f50_ also gets the pair
            // prefixed by the path _f4359_ returns, if there is one. Without the detailed
            // designation feature, c._f34d7_._f39ce_ is cleared first.
            try {
                string s = circ.description;
                if ( oldDesignation != c.designation ) {
                    if ( !SharedResources._f3369_( SharedResources._f3363_.DetailedDesignation ) ) {
                        c._f34d7_._f39ce_ = false;
                    }
                    GalriVia.FTCircuit._f2f50_( circ.Components, oldDesignation, c.designation );
                    GalriVia.FTCircuit._f2f50_( circ.Components, s + "." + oldDesignation, s + "." + c.designation );
                    if ( prj != null ) {
                        string circuitPath = prj.circuit_tree._f4359_( circ );
                        if ( circuitPath != null ) {
                            prj.circuit_tree._f2f50_( circuitPath + "." + oldDesignation, circuitPath + "." + c.designation );
                        }
                    }
                }
            }
            catch ( Exception ) { }
        }

        /// <summary>
        /// apply the settings of the cylinder configuration page
        /// </summary>
        /// <param name="c"></param>
        /// <param name="circ"></param>
        /// <param name="needWorkFilesUpdate"></param>
        private void ApplyCylinderConfig( FTComponent c, GalriVia.FTCircuit circ, ref bool needWorkFilesUpdate ) {
            if ( this.CylinderConfiguration == null )
                return;
            try {
                // Whichever of geometry, cylinder or valve apply runs first calls ResetAllCompPositions and sets
                // the flag. The later ones then skip the call, and ButtonApply_Click updates the
                // work files once at the end.
                if ( !needWorkFilesUpdate ) {
                    circ.ResetAllCompPositions();
                    needWorkFilesUpdate = true;
                }
                this.CylinderConfiguration?.ApplyValuesTo( c, circ );

                // Symbol data is created if missing and tagged "cylinder". For a grouped
                // component, RefreshLayerList is called on what _f399d_ returns.
                if ( c._f3a3c_ == null ) {
                    c._f3a3c_ = new FTComponent.SymbolData();
                }
                c._f3a3c_._f52a_ = "cylinder";
                if ( c.GroupParent != null ) {
                    c._f399d_().RefreshLayerList();
                }
            }
            catch ( Exception ) { }
        }

        /// <summary>
        /// apply the settings of the valve configuration page
        /// </summary>
        /// <param name="c"></param>
        /// <param name="circ"></param>
        /// <param name="prj"></param>
        /// <param name="needWorkFilesUpdate"></param>
        private void ApplyValveConfig( GalriVia.FTComponent c, GalriVia.FTCircuit circ, GalriVia.FTProject prj, ref bool needWorkFilesUpdate ) {
            if ( this.ValveConfiguration == null )
                return;
            try {
                if ( !needWorkFilesUpdate ) {
                    circ.ResetAllCompPositions();
                    needWorkFilesUpdate = true;
                }
                // posNoActuated is reset to 0, and the marked connector IDs are read before the
                // page changes c, so _f38fc_ gets the IDs as they were before the apply.
                c._f34d1_.SetParameterValue( "posNoActuated", 0 );
                HashSet<long> switch_ids = c.GetMarkedConnectorIds();
                this.ValveConfiguration?.ApplyValuesTo( c, circ, prj, this.DialogContext._f132f_ );
                c.DKI.sym_name = "CONFDV";  // Rebuild symbol on apply
                if ( c._f3a3c_ == null ) {
                    c._f3a3c_ = new GalriVia.FTComponent.SymbolData();
                }
                c._f3a3c_._f52a_ = "directional-valve";
                // Any components _f38fc_ returns are appended to the circuit's component list.
                GalriVia.FTComponent[] fc = c._f38fc_( true, circ.basic_unit, circ._f132f_, switch_ids ); // update switches
                if ( fc != null ) {
                    circ.Components.AddRange( fc );
                }
                if ( c.GroupParent != null ) {
                    c._f399d_().RefreshLayerList();
                }
            }
            catch ( Exception ) { }
        }

        /// <summary>
        /// Make some options sheets visible or not
        /// </summary>
        private void UpdatePageVisibility() {
            // Hidden idents are applied on every view update, after RebuildAll. The detailed
            // designation page is shown only when that feature is active.
            if ( this.HiddenPageIdents != null && this.HiddenPageIdents.Length > 0 ) {
                foreach ( string ident in this.HiddenPageIdents ) {
                    this.optionsManagementControl.Pages.SetVisibilityFor( ident, false );
                }
            }

            if ( this.DetailedDesignation != null ) {
                this.DetailedDesignation.Visible = SharedResources._f3369_( SharedResources._f3363_.DetailedDesignation );
            }
        }

        /// <summary>
        /// Add the "~DoDisplay" flag to parameter display-properties
        /// </summary>
        /// <param name="component">Component in which parameter display-properties are modified</param>
        private static void AddVisibilityFlagToParameterAttributes( FTComponent component ) {
            // Appends "~DoDisplay" to the comment of each parameter-display attribute whose
            // _f3970_ object is visible. SetupDialog calls it once per setup, on the clone it has
            // just made.
            try {
                foreach ( var parameterDefinition in GetHiddenParameterDisplayAttributes( component ) ) {
                    if ( parameterDefinition?._f3970_?.GraphProps != null &&
                            parameterDefinition._f3970_.GraphProps.visible ) {
                        parameterDefinition.comment += "~DoDisplay";
                    }
                }
            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// Return the user attributes whose name starts with the parameter display prefix.
        /// </summary>
        /// <returns>List of parameter attribute definition</returns>
        private static IEnumerable<FTComponent.ComponentAttribute> GetHiddenParameterDisplayAttributes( FTComponent c ) {
            // Yields lazily each non-null attribute whose name is not blank and starts with
            // FTConst.NameValueSeparator. A null component or attribute list yields nothing.
            if ( c != null && c.UserAttributes != null ) {
                foreach ( var userAtt in c.UserAttributes ) {
                    if ( userAtt != null && !string.IsNullOrWhiteSpace( userAtt.name ) && userAtt.name.StartsWith( FTConst.NameValueSeparator ) ) {
                        yield return userAtt;
                    }
                }
            }
        }

        /// <summary>
        /// if asked to, this will show all available settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxShowAllSettings_CheckedChanged( System.Object sender, System.EventArgs e ) {
            // The designer creates this checkbox hidden and disabled. When it does fire, the
            // display flag is chosen, then the view and dialog size are recomputed.
            if ( checkBoxShowAllSettings.Checked ) {
                this.BasicConfiguration = OptionDisplayFlags.ShowAllSettings;
            } else {
                this.BasicConfiguration = OptionDisplayFlags.None;
            }
            UpdateView();
            this.AdjustDialogSize();
        }

        private void PrepareViewUpdate() {

        }

        private void UpdateVisibilityOfQuickAccessControls() {
            try {
                // The search button is shown only while a catalog attributes page exists and is
                // visible.
                buttonSearch.Visible = ( this.CatalogAttributes != null && this.CatalogAttributes.Visible );
            }
            catch ( Exception ) { }
        }

        /// <summary>
        /// Shifts the twelve quick-access controls sideways by the preview's width when its
        /// visibility flips: left when hiding, right when showing. Example: with the designer width
        /// 220, hiding moves labelDescription from x 243 to 23. Passing the current state does
        /// nothing.
        /// </summary>
        private void ChangePreviewVisibility( bool showPreview ) {
            try {
                if ( pictureBoxPreview.Visible != showPreview ) {
                    int width = pictureBoxPreview.Width;
                    if ( showPreview == false ) {
                        width *= -1;
                    }
                    labelDescription.Location = new Point( labelDescription.Location.X + width, labelDescription.Location.Y );
                    textBoxDescription.Location = new Point( textBoxDescription.Location.X + width, textBoxDescription.Location.Y );
                    checkBoxShowDescription.Location = new Point( checkBoxShowDescription.Location.X + width, checkBoxShowDescription.Location.Y );
                    labelObjectId.Location = new Point( labelObjectId.Location.X + width, labelObjectId.Location.Y );
                    textBoxDesignation.Location = new Point( textBoxDesignation.Location.X + width, textBoxDesignation.Location.Y );
                    checkBoxShowDesignation.Location = new Point( checkBoxShowDesignation.Location.X + width, checkBoxShowDesignation.Location.Y );
                    labelPartNumber.Location = new Point( labelPartNumber.Location.X + width, labelPartNumber.Location.Y );
                    textBoxPartNumber.Location = new Point( textBoxPartNumber.Location.X + width, textBoxPartNumber.Location.Y );
                    buttonSearch.Location = new Point( buttonSearch.Location.X + width, buttonSearch.Location.Y );
                    checkBoxShowInPartsList.Location = new Point( checkBoxShowInPartsList.Location.X + width, checkBoxShowInPartsList.Location.Y );
                    labelLayer.Location = new Point( labelLayer.Location.X + width, labelLayer.Location.Y );
                    comboBoxDrawingLayer.Location = new Point( comboBoxDrawingLayer.Location.X + width, comboBoxDrawingLayer.Location.Y );
                    pictureBoxPreview.Visible = showPreview;
                }
            }
            catch ( Exception ) { }
        }

        /// <summary>
        /// Hide the options treeview if only 1 option page is available
        /// </summary>
        private void AdjustDialogSize() {
            // Shows the page tree only when more than one page is visible, and toggling it changes
            // the width by SplitterDistance; with the designer's 175, hiding it narrows the form
            // by 175. For height, no visible page removes the whole control height. One page gets
            // its required height plus the 20 px margin, capped at the initial height: 250 + 20
            // against 401 gives 270, a change of -131. Several pages restore the initial height if
            // the control is shorter.
            bool hide_treeview_before_update = this.optionsManagementControl.PageSelectionHidden;
            int optionsPageCount = this.optionsManagementControl.Pages != null ? this.optionsManagementControl.Pages.NumberOfVisibleTabs : 0;
            if ( optionsPageCount > 1 ) {
                this.optionsManagementControl.PageSelectionHidden = false;
            } else {
                this.optionsManagementControl.PageSelectionHidden = true;
            }

            // Calculate the window size after hiding or showing the treeview.
            int widthChange = 0;
            int heightChange = 0;

            if ( hide_treeview_before_update != this.optionsManagementControl.PageSelectionHidden ) {
                widthChange = this.optionsManagementControl.SplitterDistance;
                if ( this.optionsManagementControl.PageSelectionHidden ) {
                    widthChange *= -1;
                }
            }

            if ( optionsPageCount == 0 ) {
                // when no page is available don't show the options dialog part.
                heightChange -= this.optionsManagementControl.Height;
            } else if ( optionsPageCount == 1 ) {
                // Change height to view better all options.
                heightChange = Math.Min( ( this.optionsManagementControl.CalculateRequiredHeight() + this._additionalBodyMargin ), this.initialOptionsDialogControlHeight ) - this.optionsManagementControl.Height;
            } else if ( this.optionsManagementControl.Height < this.initialOptionsDialogControlHeight ) {
                // Reset to original height if the new height is smaller.
                heightChange = heightChange + ( this.initialOptionsDialogControlHeight - this.optionsManagementControl.Height );
            }

            if ( widthChange != 0 || heightChange != 0 ) {
                this.Size = new Size( this.Width + widthChange, this.Height + heightChange );
                if ( this.optionsManagementControl.Height != 0 && this.optionsManagementControl.Height != initialOptionsDialogControlHeight ) {
                    // Trick for changing the global component properties dialog frame size of the new main page.
                    this.Size = new Size( this.Width, this.Height + 5 );
                }
            }

            // Add margin if the height is the original height for the options dialog.
            if ( this.optionsManagementControl.Height != this.initialOptionsDialogControlHeight ) {
                // The 20 px scroll margin is used only when the control is back at exactly its
                // initial height.
                this.optionsManagementControl.PageAutoScrollMargin = new Size( 0, 0 );
            } else {
                this.optionsManagementControl.PageAutoScrollMargin = new System.Drawing.Size( 0, this._additionalBodyMargin );
            }
        }

        /// <summary>
        /// Lock or unlock the updating process for a few specific methods so that
        /// no update is running when locked. The default is unlocked.
        /// </summary>
        /// <param name="do_lock"></param>
        private void SetLock( bool do_lock ) {
            // Pages receive SetLock and IsLocked as delegates, so they and this form share one
            // flag.
            isLocked = do_lock;
        }

        /// <summary>
        /// whether locks are active or not
        /// </summary>
        /// <returns></returns>
        private bool IsLocked() {
            return isLocked;
        }

        /// <summary>
        /// This method animatedly highlights the cable with the given ID
        /// </summary>
        private void HighlightComponent( long objectId, FTObject.ObjectType objectType, bool bringPageToFront ) {
            // Only cables are highlighted. The ID is looked up in this circuit first and then in
            // the whole project, which also yields the circuit holding it. Every component there
            // has _f3532_ called on its graphics before the target gets the animated highlight
            // state. bringPageToFront first applies the dialog and asks the context to show that
            // circuit.
            try {
                if ( highlightTimer == null ) {
                    highlightTimer = new Timer();
                    highlightTimer.Interval = 100;
                    highlightTimer.Tick += HighlightComponent_TimerMethod;
                }

                GalriVia.FTCircuit ftcTemp = this.circuit;
                FTComponent ftCompTemp = this.circuit.FindComponent( objectId );
                if ( ftCompTemp == null && this.project != null ) {
                    ftCompTemp = this.project.FindComponent( objectId, out ftcTemp );
                }
                if ( ftCompTemp != null && ftCompTemp.ClassType == FTObject.ObjectType.Cable ) {
                    ftcTemp._f2f44_( false );
                    //Set Highlight mode of all components to Normal, so that only one component is highlighted at a time
                    foreach ( GalriVia.FTComponent ftc in ftcTemp.Components ) {
                        ftc.GraphProps._f3532_();
                    }
                    this.DialogContext?.InvalidateAllViews?.Invoke( ftcTemp, false );

                    if ( bringPageToFront ) {
                        ButtonApply_Click( null, null );
                        this.DialogContext?.ShowCircuit?.Invoke( ftcTemp );
                    }

                    if ( ftCompTemp.GraphProps.visible ) {
                        ftCompTemp.GraphProps._f352f_( FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted );
                        this.highlightCircuit = ftcTemp;
                        this.highlightComponentId = ftCompTemp.ID;
                        // Each call restarts the countdown at 10. With the 100 ms interval, the
                        // timer stops on the eleventh counted tick, about 1.1 s later.
                        this.highlightCountdown = 10;
                        this.highlightTimer.Start();
                    }

                    // This _f2f46_ matches the _f2f44_(false) made on the same circuit before any
                    // component was touched.
                    ftcTemp.SetChangedFlag();
                    ftcTemp._f2f46_();
                }
            } catch ( Exception ) {
                ;
            }
        }

        /// <summary>
        /// Method that's used by a timer object to update the looks of the component in the working instance which the user sees.
        /// </summary>
        private void HighlightComponent_TimerMethod( System.Object state, System.EventArgs myEventArgs ) {
            try {
                // A tick does nothing while the circuit reports Changed or _f2f45_, so the
                // countdown pauses then. Otherwise the target gets the highlight state again on
                // each tick, including the last one, after which the stored circuit and ID are
                // cleared.
                if ( this.highlightCircuit != null && !this.highlightCircuit.Changed && !this.highlightCircuit._f2f45_ ) {
                    FTComponent ftCompTemp = this.highlightCircuit.FindComponent( this.highlightComponentId );
                    if ( this.highlightCountdown-- <= 0 ) {
                        this.highlightTimer.Stop();
                        this.highlightCircuit = null;
                        this.highlightComponentId = 0;
                    }
                    if ( ftCompTemp != null ) {
                        ftCompTemp.GraphProps._f352f_( FTComponent.ComponentGraphics.SpecialState.AnimatedHighlighted );
                    }
                }
            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// Lets pages register another circuit they change; the dialog's own circuit is ignored. A
        /// circuit is added once to lockedCircuits, with _f2f44_(false) and SetChangedFlag. It is
        /// also added once to undoCircuits, with its first action name (blank becomes
        /// "~ActionEditComponentProperties") and a _f2fb2_ call. ButtonApply_Click later finishes
        /// both lists.
        /// </summary>
        private void SaveChangedAndUndo( GalriVia.FTCircuit term_circ, string actionName ) {
            try {
                if ( term_circ != this.circuit ) {
                    if ( !this.lockedCircuits.Contains( term_circ ) ) {
                        term_circ._f2f44_( false );
                        term_circ.SetChangedFlag();
                        this.lockedCircuits.Add( term_circ );
                    }
                    if ( string.IsNullOrWhiteSpace( actionName ) ) {
                        actionName = "~ActionEditComponentProperties";
                    }
                    if ( actionName != null && !this.undoCircuits.Contains( term_circ ) ) {
                        this.undoCircuits.Add( term_circ );
                        if ( !this.undoActionNames.ContainsKey( term_circ ) ) {
                            this.undoActionNames[ term_circ ] = actionName;
                        }
                        term_circ._f2fb2_();
                    }
                }
            } catch ( Exception ) {
            }
        }

        /// <summary>
        /// Update the window title due to a change of the detailed designation.
        /// </summary>
        /// <param name="fullDesignation">Concatenated designation to be shown</param>
        private void UpdateTitleWithDesignation( string fullDesignation ) {
            // Also append designation to the window title.
            string fTitleString = fullDesignation;
            // Example: full designation "1V1" and description "Valve" give "1V1 [Valve]  "
            // followed by the translated title; without a description the result is "1V1 " and the
            // title.
            if ( !string.IsNullOrEmpty( this.textBoxDescription.Text ) ) {
                fTitleString += " [" + this.textBoxDescription.Text + "] ";
            }
            this.Text = fTitleString + " " + GalriVia.SharedResources.TransProg( "~TitleObjectProperties" );
        }

        /// <summary>
        /// notify the cylinder config page that the page has changed
        /// </summary>
        private void UpdateCylinderTrackBar() {
            this.CylinderConfiguration?.UpdateTrackBarPosition();
        }

        /// <summary>
        /// re-initialize the connector labels page and update the page visibility
        /// </summary>
        private void UpdateConnectorLabels() {
            if ( this.ConnectorLabels == null ) {
                return;
            }
            // Re-reads the labels for the clone and rebuilds all pages; the full UpdateAll runs
            // only when the labels page's visibility flipped.
            bool old_visible = this.ConnectorLabels.Visible;
            this.ConnectorLabels.SetupLabelControls( this.editedComponent );
            optionsManagementControl.RebuildAll();
            UpdatePageVisibility();
            if ( this.ConnectorLabels.Visible != old_visible ) {
                optionsManagementControl.UpdateAll( true );
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. Texts starting with ~ have the same form as the keys passed to
        /// TransProg elsewhere in this class. The eleven layer items are replaced by
        /// PopulateLayerList when a circuit exists. The customize button, alias box and show-all
        /// checkbox all start hidden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager( typeof( ComponentPropertiesDialog ) );
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelObjectId = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxDesignation = new System.Windows.Forms.TextBox();
            this.checkBoxShowDescription = new System.Windows.Forms.CheckBox();
            this.checkBoxShowDesignation = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.labelPartNumber = new System.Windows.Forms.Label();
            this.textBoxPartNumber = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.checkBoxShowInPartsList = new System.Windows.Forms.CheckBox();
            this.labelLayer = new System.Windows.Forms.Label();
            this.comboBoxDrawingLayer = new System.Windows.Forms.ComboBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.checkBoxShowAllSettings = new System.Windows.Forms.CheckBox();
            this.buttonCustomize = new System.Windows.Forms.Button();
            this.optionsManagementControl = new ValdeVan.FluidTools.Config.Controls.OptionsDialog.OptionsManagementControl();
            this.textBoxAliasName = new System.Windows.Forms.TextBox();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBoxPreview ) ).BeginInit();
            this.SuspendLayout();
            //
            // labelDescription
            //
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point( 243, 43 );
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size( 93, 13 );
            this.labelDescription.TabIndex = 3;
            this.labelDescription.Text = "~LabelDescription";
            //
            // labelObjectId
            //
            this.labelObjectId.AutoSize = true;
            this.labelObjectId.Location = new System.Drawing.Point( 243, 15 );
            this.labelObjectId.Name = "labelObjectId";
            this.labelObjectId.Size = new System.Drawing.Size( 176, 13 );
            this.labelObjectId.TabIndex = 0;
            this.labelObjectId.Text = "~ObjectID / ~LabelReferenceLabel";
            //
            // textBoxDescription
            //
            this.textBoxDescription.Location = new System.Drawing.Point( 398, 40 );
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size( 132, 20 );
            this.textBoxDescription.TabIndex = 4;
            //
            // textBoxDesignation
            //
            this.textBoxDesignation.Location = new System.Drawing.Point( 398, 12 );
            this.textBoxDesignation.Name = "textBoxDesignation";
            this.textBoxDesignation.Size = new System.Drawing.Size( 132, 20 );
            this.textBoxDesignation.TabIndex = 1;
            //
            // checkBoxShowDescription
            //
            this.checkBoxShowDescription.AutoSize = true;
            this.checkBoxShowDescription.Location = new System.Drawing.Point( 538, 42 );
            this.checkBoxShowDescription.Name = "checkBoxShowDescription";
            this.checkBoxShowDescription.Size = new System.Drawing.Size( 81, 17 );
            this.checkBoxShowDescription.TabIndex = 5;
            this.checkBoxShowDescription.Text = "~DoDisplay";
            this.checkBoxShowDescription.UseVisualStyleBackColor = true;
            //
            // checkBoxShowDesignation
            //
            this.checkBoxShowDesignation.AutoSize = true;
            this.checkBoxShowDesignation.Location = new System.Drawing.Point( 538, 14 );
            this.checkBoxShowDesignation.Name = "checkBoxShowDesignation";
            this.checkBoxShowDesignation.Size = new System.Drawing.Size( 81, 17 );
            this.checkBoxShowDesignation.TabIndex = 2;
            this.checkBoxShowDesignation.Text = "~DoDisplay";
            this.checkBoxShowDesignation.UseVisualStyleBackColor = true;
            //
            // buttonOK
            //
            this.buttonOK.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonOK.Location = new System.Drawing.Point( 519, 551 );
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size( 75, 23 );
            this.buttonOK.TabIndex = 15;
            this.buttonOK.Text = "~ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler( this.ButtonOK_Click );
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point( 600, 551 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 75, 23 );
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "~ButtonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler( this.ButtonCancel_Click );
            //
            // buttonHelp
            //
            this.buttonHelp.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonHelp.Location = new System.Drawing.Point( 772, 551 );
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size( 75, 23 );
            this.buttonHelp.TabIndex = 18;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler( this.ButtonHelp_Click );
            //
            // pictureBoxPreview
            //
            this.pictureBoxPreview.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxPreview.Location = new System.Drawing.Point( 12, 12 );
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size( 220, 127 );
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            //
            // labelPartNumber
            //
            this.labelPartNumber.AutoSize = true;
            this.labelPartNumber.Location = new System.Drawing.Point( 243, 71 );
            this.labelPartNumber.Name = "labelPartNumber";
            this.labelPartNumber.Size = new System.Drawing.Size( 88, 13 );
            this.labelPartNumber.TabIndex = 6;
            this.labelPartNumber.Text = "~DKIPartNumber";
            //
            // textBoxPartNumber
            //
            this.textBoxPartNumber.Location = new System.Drawing.Point( 398, 68 );
            this.textBoxPartNumber.Name = "textBoxPartNumber";
            this.textBoxPartNumber.Size = new System.Drawing.Size( 132, 20 );
            this.textBoxPartNumber.TabIndex = 7;
            //
            // buttonSearch
            //
            this.buttonSearch.Location = new System.Drawing.Point( 538, 66 );
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size( 81, 23 );
            this.buttonSearch.TabIndex = 8;
            this.buttonSearch.Text = "~ButtonSearch";
            this.buttonSearch.UseVisualStyleBackColor = true;
            //
            // checkBoxShowInPartsList
            //
            this.checkBoxShowInPartsList.AutoSize = true;
            this.checkBoxShowInPartsList.Location = new System.Drawing.Point( 398, 93 );
            this.checkBoxShowInPartsList.Name = "checkBoxShowInPartsList";
            this.checkBoxShowInPartsList.Size = new System.Drawing.Size( 166, 17 );
            this.checkBoxShowInPartsList.TabIndex = 9;
            this.checkBoxShowInPartsList.Text = "~OptionDoDisplayInPartsLists";
            this.checkBoxShowInPartsList.UseVisualStyleBackColor = true;
            //
            // labelLayer
            //
            this.labelLayer.AutoSize = true;
            this.labelLayer.Location = new System.Drawing.Point( 243, 119 );
            this.labelLayer.Name = "labelLayer";
            this.labelLayer.Size = new System.Drawing.Size( 66, 13 );
            this.labelLayer.TabIndex = 10;
            this.labelLayer.Text = "~LabelLayer";
            //
            // comboBoxDrawingLayer
            //
            this.comboBoxDrawingLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDrawingLayer.FormattingEnabled = true;
            this.comboBoxDrawingLayer.Items.AddRange( new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11"} );
            this.comboBoxDrawingLayer.Location = new System.Drawing.Point( 398, 116 );
            this.comboBoxDrawingLayer.Name = "comboBoxDrawingLayer";
            this.comboBoxDrawingLayer.Size = new System.Drawing.Size( 221, 21 );
            this.comboBoxDrawingLayer.TabIndex = 11;
            //
            // buttonApply
            //
            this.buttonApply.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonApply.Location = new System.Drawing.Point( 681, 551 );
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size( 85, 23 );
            this.buttonApply.TabIndex = 17;
            this.buttonApply.Text = "~ButtonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler( this.ButtonApply_Click );
            //
            // checkBoxShowAllSettings
            //
            this.checkBoxShowAllSettings.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.checkBoxShowAllSettings.AutoSize = true;
            this.checkBoxShowAllSettings.Enabled = false;
            this.checkBoxShowAllSettings.Location = new System.Drawing.Point( 143, 555 );
            this.checkBoxShowAllSettings.Name = "checkBoxShowAllSettings";
            this.checkBoxShowAllSettings.Size = new System.Drawing.Size( 140, 17 );
            this.checkBoxShowAllSettings.TabIndex = 14;
            this.checkBoxShowAllSettings.Text = "~OptionShowAllSettings";
            this.checkBoxShowAllSettings.UseVisualStyleBackColor = true;
            this.checkBoxShowAllSettings.Visible = false;
            //
            // buttonCustomize
            //
            this.buttonCustomize.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.buttonCustomize.Enabled = false;
            this.buttonCustomize.Location = new System.Drawing.Point( 12, 551 );
            this.buttonCustomize.Name = "buttonCustomize";
            this.buttonCustomize.Size = new System.Drawing.Size( 125, 23 );
            this.buttonCustomize.TabIndex = 13;
            this.buttonCustomize.Text = "~ButtonCustomize";
            this.buttonCustomize.UseVisualStyleBackColor = true;
            this.buttonCustomize.Visible = false;
            this.buttonCustomize.Click += new System.EventHandler( this.buttonCustomize_Click );
            //
            // optionsManagementControl
            //
            this.optionsManagementControl.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.optionsManagementControl.HeadingFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
            this.optionsManagementControl.SubHeadingFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
            this.optionsManagementControl.PageSelectionFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
            this.optionsManagementControl.Location = new System.Drawing.Point( 12, 145 );
            this.optionsManagementControl.Name = "optionsManagementControl";
            this.optionsManagementControl.PageAutoScrollMargin = new System.Drawing.Size( 0, 0 );
            this.optionsManagementControl.Size = new System.Drawing.Size( 835, 401 );
            this.optionsManagementControl.SplitterDistance = 175;
            this.optionsManagementControl.TabIndex = 12;
            //
            // textBoxAliasName
            //
            this.textBoxAliasName.Location = new System.Drawing.Point( 625, 12 );
            this.textBoxAliasName.Name = "textBoxAliasName";
            this.textBoxAliasName.ReadOnly = true;
            this.textBoxAliasName.Size = new System.Drawing.Size( 132, 20 );
            this.textBoxAliasName.TabIndex = 19;
            this.textBoxAliasName.Visible = false;
            //
            // ComponentPropertiesDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size( 859, 586 );
            this.Controls.Add( this.textBoxAliasName );
            this.Controls.Add( this.buttonCustomize );
            this.Controls.Add( this.checkBoxShowAllSettings );
            this.Controls.Add( this.buttonApply );
            this.Controls.Add( this.comboBoxDrawingLayer );
            this.Controls.Add( this.labelLayer );
            this.Controls.Add( this.checkBoxShowInPartsList );
            this.Controls.Add( this.buttonSearch );
            this.Controls.Add( this.textBoxPartNumber );
            this.Controls.Add( this.labelPartNumber );
            this.Controls.Add( this.optionsManagementControl );
            this.Controls.Add( this.buttonHelp );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.buttonOK );
            this.Controls.Add( this.checkBoxShowDesignation );
            this.Controls.Add( this.checkBoxShowDescription );
            this.Controls.Add( this.textBoxDesignation );
            this.Controls.Add( this.textBoxDescription );
            this.Controls.Add( this.labelObjectId );
            this.Controls.Add( this.labelDescription );
            this.Controls.Add( this.pictureBoxPreview );
            this.Icon = ( ( System.Drawing.Icon ) ( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 660, 215 );
            this.Name = "ComponentPropertiesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PropertiesDialog";
            this.Activated += new System.EventHandler( this.ComponentPropertiesDialog_Activated );
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.ComponentPropertiesDialog_FormClosed );
            ( ( System.ComponentModel.ISupportInitialize ) ( this.pictureBoxPreview ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion
    }
}
