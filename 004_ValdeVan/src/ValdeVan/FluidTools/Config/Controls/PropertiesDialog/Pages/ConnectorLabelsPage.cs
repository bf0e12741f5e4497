/*
 * Builds a properties-dialog page for editing the labels of up to six connectors of one component,
 * in three left and three right slots. It also shows a preview of circuits from open projects that
 * share a connector designator with the component. The static Create decides whether the page
 * applies at all. The constructor builds the grid layout, creates six LabelCtrl instances and
 * fills them from the component; OptionCellCreated later puts those controls into the grid cells
 * by option ident, and ApplyValuesTo writes the edited labels back to a component. Focus entering
 * a slot draws a temporary circle at its connector and leaving removes it, while one preview
 * circuit can be selected and inserted by double click or the copy button.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using GalriVia;
using FTLayer = GalriVia.FTComponent.ComponentGraphics.LayerInfo;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    /// <summary>
    /// Edit connector labels.
    /// </summary>
    public partial class ConnectorLabelsPage : OptionsPage, IDisposable
    {
        /// <summary>
        /// Create the page or NULL for not available.
        /// </summary>
        /// <param name="pageStyles"></param>
        /// <param name="origComponentId"></param>
        /// <param name="component"></param>
        /// <param name="circuit"></param>
        /// <param name="project"></param>
        /// <param name="context"></param>
        /// <param name="updatePreview"></param>
        /// <param name="lockDialog"></param>
        /// <param name="buttonApplyClick"></param>
        public static FluidTools.Config.Controls.PropertiesDialog.Pages.ConnectorLabelsPage Create(List<Config.Base.OptionsPageBuilder.Style> pageStyles, long origComponentId, FTComponent component, FTCircuit circuit, FTProject project, PropertiesDialogContext context, Action updatePreview, Action<bool> lockDialog, EventHandler buttonApplyClick)
        {
            // PPB-7694 - check for DirectionalValve in MO name

            try
            {
                // A null component yields no page. Any MoName starting with
                // Animations.ConveyorModule (so the 2 and 3 variants too) or containing
                // DirectionalValve qualifies by name alone. Other components need a qualifying
                // connector. Any exception during the check is swallowed and also yields null, so
                // callers must handle a null page.
                if (component != null)
                {

                    bool HasConnectors = false;
                    if (!String.IsNullOrEmpty(component?.ModelInfo?.MoName)) // AASRPD-6460
                    {
                        if (component.ModelInfo.MoName.StartsWith("Animations.ConveyorModule"))
                        {
                            HasConnectors = true;
                        }

                        if (component.ModelInfo.MoName.Contains("DirectionalValve")) // PPB-7694
                        {
                            HasConnectors = true;
                        }
                    }

                    // Other components get the page only if at least one connector has label info,
                    // is neither pneumatic nor hydraulic and is drawn visible.
                    if (!HasConnectors)
                    {
                        // The component's own connector list is scanned here, not the page's
                        // GetAllConnectors, so the conveyor name lookups play no part in this
                        // decision; the loop stops at the first match.
                        foreach (FTConnector c in component.GetAllConnectors()) // AASRPD-5616, binary components don't have any direct connectors
                        {
                            if (c._f3a98_ != null && c.Medium != FTObject.SymbolType.Pneumatic && c.Medium != FTObject.SymbolType.Hydraulic && c.GraphProps.visible) // PPB-8361, added connector type checking
                            {
                                HasConnectors = true;
                                break;
                            }
                        }
                    }

                    if (HasConnectors)
                    {
                        // The constructor is protected, so outside code gets a page through this
                        // factory, which passes its arguments on unchanged.
                        return new ConnectorLabelsPage(pageStyles, origComponentId, component, circuit, project, context, updatePreview, lockDialog, buttonApplyClick);
                    }
                }
            }
            catch (Exception e)
            {

            }
            return null;
        }

        #region controls

        // PPB-15202
        public Config.Base.Options.BoolOption SelectLabelL1 { get; set; } = new Config.Base.Options.BoolOption("SelectLabelL1", false);
        /// <summary>
        /// Each option's Ident names one grid cell. CreatePageXml places the cells by these idents,
        /// OptionCellCreated matches them to swap in the LabelCtrl or preview panel, and
        /// SetupLabelControls sets their Visible from the controls.
        /// </summary>
        public Config.Base.Options.BoolOption SelectLabelL2 { get; set; } = new Config.Base.Options.BoolOption("SelectLabelL2", false);
        public Config.Base.Options.BoolOption SelectLabelL3 { get; set; } = new Config.Base.Options.BoolOption("SelectLabelL3", false);
        public Config.Base.Options.BoolOption SelectLabelR1 { get; set; } = new Config.Base.Options.BoolOption("SelectLabelR1", false);
        public Config.Base.Options.BoolOption SelectLabelR2 { get; set; } = new Config.Base.Options.BoolOption("SelectLabelR2", false);
        public Config.Base.Options.BoolOption SelectLabelR3 { get; set; } = new Config.Base.Options.BoolOption("SelectLabelR3", false);
        /// <summary>
        /// CorrespondingComponents carries the preview panel cell and is also the prefix of the
        /// copy button's ident, so changing its ident changes both.
        /// </summary>
        public Config.Base.Options.BoolOption CorrespondingComponents { get; set; } = new Config.Base.Options.BoolOption("CorrespondingComponents", false);

        #endregion


        #region Properties

        /// <summary>
        /// Passed unchanged to every LabelCtrl as OriginalComponentId.
        /// </summary>
        private readonly long _originalComponentId;

        /// <summary>
        /// Not readonly: SetupLabelControls replaces it, and the preview circle and connector
        /// lookups use the current value.
        /// </summary>
        FTComponent _component;
        private readonly FTCircuit _circuit;
        private readonly FTProject _project;
        private readonly PropertiesDialogContext _context;
        private readonly Action _updatePreview;
        private readonly Action<bool> _lockDialog;
        private readonly EventHandler _buttonApplyClick;
        /// <summary>
        /// True while SetupLabelControls fills the controls, so preview-update callbacks raised
        /// during filling are dropped instead of refreshing the dialog preview.
        /// </summary>
        private bool freezeChanges = false;
        /// <summary>
        /// The six slot controls, L1 to L3 for the left column and R1 to R3 for the right. A slot
        /// is free while its ParentControlID is below 1; the event handlers pass that value to
        /// FindConnector as a connector ID.
        /// </summary>
        LabelCtrl LLabelCtrl1;
        LabelCtrl LLabelCtrl2;
        LabelCtrl LLabelCtrl3;
        LabelCtrl RLabelCtrl1;
        LabelCtrl RLabelCtrl2;
        LabelCtrl RLabelCtrl3;
        /// <summary>
        /// Created for the first CorrespondingComponents cell and left null when no designator or
        /// no matching names are found.
        /// </summary>
        private FlowLayoutPanel panel;
        /// <summary>
        /// Taken from the grid's button cell in OptionCellCreated; the click handler enables it
        /// only while a preview picture is highlighted.
        /// </summary>
        private Button btnCopySelectedComp;
        /// <summary>
        /// The circle last drawn by AddPreviewConnectorCircle, kept so RemovePreviewConnectorCircle
        /// can take the same primitive off the layer.
        /// </summary>
        private FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive previewCircle;
        #endregion


        #region Constructor

        /// <summary>
        /// The order matters. The layout XML is built from the option idents first, and the six
        /// controls must exist before SetupLabelControls writes to them. The grid later asks
        /// OptionCellCreated for those same controls.
        /// </summary>
        protected ConnectorLabelsPage(List<Config.Base.OptionsPageBuilder.Style> pageStyles, long origComponentId, FTComponent component, FTCircuit circuit, FTProject project, PropertiesDialogContext context, Action updatePreview, Action<bool> lockDialog, EventHandler buttonApplyClick) : base("connector-labels")
        {
            _originalComponentId = origComponentId;
            _circuit = circuit;
            _project = project;
            _context = context;
            _updatePreview = updatePreview;
            _lockDialog = lockDialog;
            _buttonApplyClick = buttonApplyClick;

            _component = component;
            this.DisplayName = "~TabConnectionLabels";
            this._helpchapter = "dlg-tab-connector-labels";
            
            CreatePageXml(pageStyles);

            InitLabelControls();
            SetupLabelControls(component);
        }


        /// <summary>
        /// Builds a two-column layout: row n holds left slot Ln and right slot Rn; the last row
        /// holds the CorrespondingComponents preview and its copy button.
        /// </summary>
        private void CreatePageXml(List<Config.Base.OptionsPageBuilder.Style> pageStyles)
        {
            // The page ident, display name and help chapter set in the constructor are copied onto
            // the page description before it is turned into XML.
            var page = new Page(this.Ident);
            page.DisplayName = this.DisplayName;
            page.HelpChapter = this._helpchapter;
            // Two columns give each row one left and one right slot, in the order the AddCustom
            // calls below add them.
            page.Columns = 2;

            // A null style list is allowed and simply adds no styles.
            if (pageStyles != null)
            {
                foreach (var s in pageStyles)
                {
                    page.AddStyle(s);
                }
            }

            page.Body.Text = DisplayName; 
            page.Body.Style.Ident = "header"; 


            Row row1 = page.Body.AddRow();
            row1.AddCustom(SelectLabelL1.Ident);
            row1.AddCustom(SelectLabelR1.Ident);


            Row row2 = page.Body.AddRow();
            row2.AddCustom(SelectLabelL2.Ident);
            row2.AddCustom(SelectLabelR2.Ident);

            Row row3 = page.Body.AddRow();
            row3.AddCustom(SelectLabelL3.Ident);
            row3.AddCustom(SelectLabelR3.Ident);

            // StudioDC-1044: the corresponding components' preview and the button that copies the
            // selected one to the clipboard.
            Row row4 = page.Body.AddRow();
            row4.AddCustom(CorrespondingComponents.Ident);
            // The button ident is the CorrespondingComponents ident plus a suffix.
            // OptionCellCreated and OptionClicked compare against this exact string, so all three
            // places must change together.
            row4.AddButton($"{CorrespondingComponents.Ident}.CopySelectedComponentToClipboard", "~ButtonCopyToClipboard");

            // The finished page description is kept in the inherited _optionsXmlRoot field.
            _optionsXmlRoot = page.CreateXmlNode(false);
        }

        private void InitLabelControls()
        {
            // AASRPD-6188, added for theme change
            try
            {
                // All six controls get the same setup: no connector yet (ParentControlID 0),
                // hidden, and the context's shared connection groups. Their callbacks are routed
                // through this page's wrapper methods. If an exception occurs partway, the
                // remaining fields stay null and SetupLabelControls stops at the first null
                // control inside its own try block.
                LLabelCtrl1 = new LabelCtrl()
                {
                    ParentControlID = 0,
                    prj = _project,
                    circ = _circuit,
                    OriginalComponentId = _originalComponentId,
                    Visible = false,
                    ConnectionGroups = _context.ConnectionGroups,
                    ActivateDelegate = SetAsActivePageHandler,
                    UpdatePreviewBoxCallback = UpdatePreview,
                    OpenCompPropsDelegate = OpenCompPropsDlg,
                    SetCircuitViewCallBack = SetCircuitViewCallBack,
                    ButtonApply_Click = ButtonApplyClick,
                };

                // Enter and Leave drive the preview circle for the connector this slot shows.
                LLabelCtrl1.Enter += new EventHandler(LabelCtrl_Enter);
                LLabelCtrl1.Leave += new EventHandler(LabelCtrl_Leave);

                // Translated right after creation, before the grid receives the control.
                SharedResources.TranslateControls(LLabelCtrl1);

                LLabelCtrl2 = new LabelCtrl()
                {
                    ParentControlID = 0,
                    prj = _project,
                    circ = _circuit,
                    OriginalComponentId = _originalComponentId,
                    Visible = false,
                    ConnectionGroups = _context.ConnectionGroups,
                    ActivateDelegate = SetAsActivePageHandler,
                    UpdatePreviewBoxCallback = UpdatePreview,
                    OpenCompPropsDelegate = OpenCompPropsDlg,
                    SetCircuitViewCallBack = SetCircuitViewCallBack,
                    ButtonApply_Click = ButtonApplyClick,
                };

                LLabelCtrl2.Enter += new EventHandler(LabelCtrl_Enter);
                LLabelCtrl2.Leave += new EventHandler(LabelCtrl_Leave);

                SharedResources.TranslateControls(LLabelCtrl2);


                LLabelCtrl3 = new LabelCtrl()
                {
                    ParentControlID = 0,
                    prj = _project,
                    circ = _circuit,
                    OriginalComponentId = _originalComponentId,
                    Visible = false,
                    ConnectionGroups = _context.ConnectionGroups,
                    ActivateDelegate = SetAsActivePageHandler,
                    UpdatePreviewBoxCallback = UpdatePreview,
                    OpenCompPropsDelegate = OpenCompPropsDlg,
                    SetCircuitViewCallBack = SetCircuitViewCallBack,
                    ButtonApply_Click = ButtonApplyClick,
                };

                LLabelCtrl3.Enter += new EventHandler(LabelCtrl_Enter);
                LLabelCtrl3.Leave += new EventHandler(LabelCtrl_Leave);

                SharedResources.TranslateControls(LLabelCtrl3);



                // The right-column controls are set up exactly like the left ones; which column a
                // connector lands in is decided only in SetupLabelControls.
                RLabelCtrl1 = new LabelCtrl() 
                {
                    ParentControlID = 0,
                    prj = _project,
                    circ = _circuit,
                    OriginalComponentId = _originalComponentId,
                    Visible = false,
                    ConnectionGroups = _context.ConnectionGroups,
                    ActivateDelegate = SetAsActivePageHandler,
                    UpdatePreviewBoxCallback = UpdatePreview,
                    OpenCompPropsDelegate = OpenCompPropsDlg,
                    SetCircuitViewCallBack = SetCircuitViewCallBack,
                    ButtonApply_Click = ButtonApplyClick,
                };

                RLabelCtrl1.Enter += new EventHandler(LabelCtrl_Enter);
                RLabelCtrl1.Leave += new EventHandler(LabelCtrl_Leave);

                SharedResources.TranslateControls(RLabelCtrl1);

                RLabelCtrl2 = new LabelCtrl() 
                {
                    ParentControlID = 0,
                    prj = _project,
                    circ = _circuit,
                    OriginalComponentId = _originalComponentId,
                    Visible = false,
                    ConnectionGroups = _context.ConnectionGroups,
                    ActivateDelegate = SetAsActivePageHandler,
                    UpdatePreviewBoxCallback = UpdatePreview,
                    OpenCompPropsDelegate = OpenCompPropsDlg,
                    SetCircuitViewCallBack = SetCircuitViewCallBack,
                    ButtonApply_Click = ButtonApplyClick,
                };

                RLabelCtrl2.Enter += new EventHandler(LabelCtrl_Enter);
                RLabelCtrl2.Leave += new EventHandler(LabelCtrl_Leave);

                SharedResources.TranslateControls(RLabelCtrl2);

                RLabelCtrl3 = new LabelCtrl() 
                {
                    ParentControlID = 0,
                    prj = _project,
                    circ = _circuit,
                    OriginalComponentId = _originalComponentId,
                    Visible = false,
                    ConnectionGroups = _context.ConnectionGroups,
                    ActivateDelegate = SetAsActivePageHandler,
                    UpdatePreviewBoxCallback = UpdatePreview,
                    OpenCompPropsDelegate = OpenCompPropsDlg,
                    SetCircuitViewCallBack = SetCircuitViewCallBack,
                    ButtonApply_Click = ButtonApplyClick,
                };

                RLabelCtrl3.Enter += new EventHandler(LabelCtrl_Enter);
                RLabelCtrl3.Leave += new EventHandler(LabelCtrl_Leave);

                SharedResources.TranslateControls(RLabelCtrl3);
            }
            catch (Exception ex)
            {
            }
        }

        // PPB-15202
        public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            // The base handling runs first. The checks below replace the cell control only for
            // idents this page owns.
            base.OptionCellCreated(sender, eventArgs);

            if (sender is BrineVio.CustomCell option)
            {
                // Each slot ident gets its LabelCtrl as the cell control with the caption hidden,
                // so the control itself forms the cell. The tests are separate ifs, but the idents
                // differ, so at most one matches a cell.
                if (option.Ident == SelectLabelL1.Ident)
                {
                    option.CellControl = LLabelCtrl1;
                    option.HideCaptionInGridView = true;
                }
                if (option.Ident == SelectLabelL2.Ident)
                {
                    option.CellControl = LLabelCtrl2;
                    option.HideCaptionInGridView = true;
                }
                if (option.Ident == SelectLabelL3.Ident)
                {
                    option.CellControl = LLabelCtrl3;
                    option.HideCaptionInGridView = true;
                }

                if (option.Ident == SelectLabelR1.Ident)
                {
                    option.CellControl = RLabelCtrl1;
                    option.HideCaptionInGridView = true;
                }
                if (option.Ident == SelectLabelR2.Ident)
                {
                    option.CellControl = RLabelCtrl2;
                    option.HideCaptionInGridView = true;
                }
                if (option.Ident == SelectLabelR3.Ident)
                {
                    option.CellControl = RLabelCtrl3;
                    option.HideCaptionInGridView = true;
                }

                // preview panel
                if (option.Ident == CorrespondingComponents.Ident)
                {
                    // The panel is built once, on first request. If building finds nothing, panel
                    // stays null and the cell is given a null control.
                    if (panel == null)
                    {
                        CreatePreviewForCorrespondingComponents();
                    }
                    option.CellControl = panel;
                    option.RowHeight = -1;
                    option.HideCaptionInGridView = true;
                }
            }

            // StudioDC-1044
            if (sender is BrineVio.ButtonCell button)
            {
                // The button cell's control is kept so the click handler can enable it. It starts
                // disabled because no preview picture is selected yet.
                if (button.Ident == $"{CorrespondingComponents.Ident}.CopySelectedComponentToClipboard")
                {
                    btnCopySelectedComp = button.CellControl;
                    btnCopySelectedComp.Enabled = false;// disable by default until user select something.
                }
            }
        }

        // StudioDC-1044
        public override void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            // After the base handling, only the copy button's ident is acted on here.
            base.OptionClicked(sender, eventArgs);

            // StudioDC-1044
            if (eventArgs.Ident == $"{CorrespondingComponents.Ident}.CopySelectedComponentToClipboard")
            {
                // Clicking the grid button runs the same code as the panel's copy action, so a
                // highlighted preview picture is inserted.
                InsertCorrespondingComponent_Click(sender, eventArgs);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Refills the six slots from component c and is public so it can be rerun for another
        /// component. The visibility and ID resets make a rerun possible; without them, slots taken
        /// for an earlier component would stay taken and visible.
        /// </summary>
        public void SetupLabelControls(FTComponent c)
        {
            // Blocks preview updates until the end. The reset after the catch block is reached
            // even when filling throws, because the catch swallows the exception.
            freezeChanges = true;

            try
            {
                _component = c;

                // make zero related controls off
                this.LLabelCtrl1.Visible = false;
                this.LLabelCtrl2.Visible = false;
                this.LLabelCtrl3.Visible = false;
                this.RLabelCtrl1.Visible = false;
                this.RLabelCtrl2.Visible = false;
                this.RLabelCtrl3.Visible = false;

                //clear id for each control
                LLabelCtrl1.ParentControlID = 0;
                LLabelCtrl2.ParentControlID = 0;
                LLabelCtrl3.ParentControlID = 0;
                RLabelCtrl1.ParentControlID = 0;
                RLabelCtrl2.ParentControlID = 0;
                RLabelCtrl3.ParentControlID = 0;

                // Fixed designations per slot, where null means the slot gets none. Components
                // other than the conveyor models keep all six null.
                string fixedSensorDesignationL1 = null, fixedSensorDesignationL2 = null, fixedSensorDesignationL3 = null,
                       fixedPosValveDesignationR1 = null, fixedSepValveDesignationR2 = null, fixedSubdivValveDesignationR3 = null;

                // overwrite with default designation for conveyor
                if (_component.ModelInfo.MoName == "Animations.ConveyorModule")
                {
                    fixedSensorDesignationL1 = SharedResources.TransProg("~Sensor") + " 1" ;
                    fixedSensorDesignationL2 = SharedResources.TransProg("~Sensor") + " 2";
                    fixedSensorDesignationL3 = SharedResources.TransProg("~Sensor") + " 3";
                    fixedPosValveDesignationR1 = SharedResources.TransProg("~BeltMotor");
                    fixedSepValveDesignationR2 = SharedResources.TransProg("~Separator");
                }

                // overwrite with default designation for conveyor extensions
                if (_component.ModelInfo.MoName == "Animations.ConveyorModule2" || _component.ModelInfo.MoName == "Animations.ConveyorModule3")
                {
                    fixedSensorDesignationL1 = SharedResources.TransProg("~Sensor") + " 1";
                    fixedSensorDesignationL2 = SharedResources.TransProg("~Sensor") + " 2";
                    fixedPosValveDesignationR1 = SharedResources.TransProg("~BeltMotor");
                }
                // The page's own GetAllConnectors is used, so conveyor models are filled from
                // their named connectors in a fixed order. Example for Animations.ConveyorModule
                // with all five connectors usable and each filled slot then taken: BG1, BG2 and
                // BG3 fill R1, R2 and R3. MRI and MB then fill L1 and L2, taking the sensor texts
                // 1 and 2.
                foreach (FTConnector connector in GetAllConnectors()) // AASRPD-5616, binary components don't have any direct connectors
                {
                    // Connectors whose _f3a98_ is null, or that are not drawn visible, are skipped
                    // and take no slot. Unlike Create, no medium check is made here.
                    if ((connector._f3a98_ != null) && connector.GraphProps.visible)
                    {
                        // A connector goes to the left column once the right column is full
                        // (RLabelCtrl3 taken; this model marks no connector as a sensor), and only
                        // while LLabelCtrl3 is still free; otherwise it goes right. A seventh
                        // visible connector, with both columns full, is silently not shown.
                        if ((this.RLabelCtrl3.ParentControlID > 0) && this.LLabelCtrl3.ParentControlID < 1)
                        {
                            // Within a column, the first free slot from 1 to 3 takes the connector
                            // together with that slot's fixed designation.
                            if (this.LLabelCtrl1.ParentControlID < 1)
                            {
                                LLabelCtrl1.AddConnector(connector, fixedSensorDesignationL1);
                            }
                            else if (this.LLabelCtrl2.ParentControlID < 1)
                            {
                                LLabelCtrl2.AddConnector(connector, fixedSensorDesignationL2);
                            }
                            else if (this.LLabelCtrl3.ParentControlID < 1)
                            {
                                LLabelCtrl3.AddConnector(connector, fixedSensorDesignationL3);
                            }
                        }
                        else
                        {
                            if (this.RLabelCtrl1.ParentControlID < 1)
                            {
                                RLabelCtrl1.AddConnector(connector, fixedPosValveDesignationR1);
                            }
                            else if (this.RLabelCtrl2.ParentControlID < 1)
                            {
                                RLabelCtrl2.AddConnector(connector, fixedSepValveDesignationR2);
                            }
                            else if (this.RLabelCtrl3.ParentControlID < 1)
                            {
                                RLabelCtrl3.AddConnector(connector, fixedSubdivValveDesignationR3);
                            }
                        }
                    }
                }

                // Every slot is given the component, including slots that received no connector.
                LLabelCtrl1.setComponentLabels(_component);
                LLabelCtrl2.setComponentLabels(_component);
                LLabelCtrl3.setComponentLabels(_component);
                RLabelCtrl1.setComponentLabels(_component);
                RLabelCtrl2.setComponentLabels(_component);
                RLabelCtrl3.setComponentLabels(_component);

                // Option visibility is read back from the controls after the calls above, so
                // whatever those calls leave in Visible decides which grid cells show.
                SelectLabelL1.Visible = LLabelCtrl1.Visible;
                SelectLabelL2.Visible = LLabelCtrl2.Visible;
                SelectLabelL3.Visible = LLabelCtrl3.Visible;
                SelectLabelR1.Visible = RLabelCtrl1.Visible;
                SelectLabelR2.Visible = RLabelCtrl2.Visible;
                SelectLabelR3.Visible = RLabelCtrl3.Visible;

                // The preview row shows when at least one slot shows.
                CorrespondingComponents.Visible = SelectLabelL1.Visible || SelectLabelL2.Visible || SelectLabelL3.Visible || SelectLabelR1.Visible || SelectLabelR2.Visible || SelectLabelR3.Visible;
            }
            catch (Exception ex)
            {

            }

            freezeChanges = false;
        }

        /// <summary>
        /// Apply the label data to the data record.
        /// </summary>
        /// <param name="c"></param>
        public void ApplyValuesTo(FTComponent c, bool suppressInherited)
        {
            // Only visible slots write to c, so hidden, unassigned slots never touch it. An
            // exception ends the writing at that slot and is swallowed, and later slots are not
            // applied.
            try
            {
                // Both global display settings are read once and passed to every slot, so all
                // slots get the same values.
                bool showName = GalriVia.Options.Settings.FrameFluidicDesignationText.Value;
                bool showSign = GalriVia.Options.Settings.FrameElectricDesignationText.Value;

                if (this.LLabelCtrl1.Visible)
                {
                    this.LLabelCtrl1.ApplyTo(c, suppressInherited, showName, showSign);
                }
                if (this.LLabelCtrl2.Visible)
                {
                    this.LLabelCtrl2.ApplyTo(c, suppressInherited, showName, showSign);
                }
                if (this.LLabelCtrl3.Visible)
                {
                    this.LLabelCtrl3.ApplyTo(c, suppressInherited, showName, showSign);
                }
                if (this.RLabelCtrl1.Visible)
                {
                    this.RLabelCtrl1.ApplyTo(c, suppressInherited, showName, showSign);
                }
                if (this.RLabelCtrl2.Visible)
                {
                    this.RLabelCtrl2.ApplyTo(c, suppressInherited, showName, showSign);
                }
                if (this.RLabelCtrl3.Visible)
                {
                    this.RLabelCtrl3.ApplyTo(c, suppressInherited, showName, showSign);
                }
            }
            catch (Exception e)
            {
            }
        }

        // update preview callback for new api
        private void UpdatePreview(FTComponent component)
        {
            // The component argument is ignored. The dialog-wide preview callback runs, except
            // while SetupLabelControls is filling the slots.
            if (freezeChanges ) // PPB-7653
                return;

            _updatePreview?.Invoke();
        }

        /// <summary>
        /// Forwards to the dialog context; a null context or null delegate makes this do nothing.
        /// </summary>
        private void OpenCompPropsDlg(FTCircuit circ, FTComponent component)
        {
            _context?.OpenCompPropsDlg?.Invoke(circ, component);
        }

        /// <summary>
        /// Forwards to the context the same way, doing nothing when the context or the delegate is
        /// null.
        /// </summary>
        private void SetCircuitViewCallBack(FTCircuit circ)
        {
            _context?.SetCircuitViewCallBack?.Invoke(circ);
        }

        /// <summary>
        /// Forwards the slot's apply request to the handler given to Create, if one was given.
        /// </summary>
        private void ButtonApplyClick(object sender, EventArgs e)
        {
            _buttonApplyClick?.Invoke(sender, e);
        }


        /// <summary>
        /// _lockDialog is invoked directly, so it must be non-null by the time a slot calls this
        /// handler.
        /// </summary>
        private void SetAsActivePageHandler(bool lockDialog)
        {
            _lockDialog.Invoke(lockDialog);
        }


        /// <summary>
        /// The sender's ParentControlID is used as the connector ID. FindConnector returns null
        /// when no connector has that ID, and then nothing is drawn.
        /// </summary>
        private void LabelCtrl_Enter(object sender, EventArgs e)
        {
            if (sender is LabelCtrl lc) AddPreviewConnectorCircle(lc.ParentControlID);
        }

        private void LabelCtrl_Leave(object sender, EventArgs e)
        {
            if (sender is LabelCtrl lc) RemovePreviewConnectorCircle(lc.ParentControlID);
        }

        /// <summary>
        /// Add preview connector circle for L component label boxes.
        /// </summary>
        private void AddPreviewConnectorCircle(long connectorId)
        {
            // The try block swallows any failure, so a focus change never raises an error from
            // drawing.
            try
            {
               FTConnector connector = FindConnector(connectorId);
                if (connector == null) return;

                // Add a temporary circle with default style to convey to the user that the label being focused belongs to this connector.

                double size = _component.GraphProps.extent.Width / 200d;
                double radius = Math.Max(_component.GraphProps.extent.Height / 200d, size) * 4;
                double x = connector.GraphProps.Position.X;
                double y = connector.GraphProps.Position.Y;

                // The circle goes on the first layer that equals the connector's layer under ==.
                // If none does, nothing is drawn and previewCircle keeps its previous value.
                for (int layerIndex = 0; layerIndex < _component.GraphProps.Layers.Length; layerIndex++)
                {
                    FTLayer layer = _component.GraphProps.Layers[layerIndex];
                    if (layer == connector.layer)
                    {
                        // previewCircle is replaced before drawing, so
                        // RemovePreviewConnectorCircle later finds the circle added here.
                        previewCircle = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                        previewCircle._f36e1_(new PointD(x, y), radius, radius / 2, Color.Black, Color.Red, LineStyle.STY_STDLINE, true);
                        _component.GraphProps.Layers[layerIndex]._f37e5_(new[] { previewCircle });
                        break;
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Remove preview connector circle for L component label boxes.
        /// </summary>
        /// <param name="connectorId"></param>
        private void RemovePreviewConnectorCircle(long connectorId)
        {
            try
            {
                FTConnector connector = FindConnector(connectorId);
                if (connector == null) return;

                // A previewCircle whose primitive kind is None is not removed.
                if (previewCircle._f36d0_ == FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive.PrimitiveType.None) return;

                // The layer is found the same way AddPreviewConnectorCircle found it, by comparing
                // with the connector's layer.
                for (int layerIndex = 0; layerIndex < _component.GraphProps.Layers.Length; layerIndex++)
                {
                    FTLayer layer = _component.GraphProps.Layers[layerIndex];
                    if (layer == connector.layer)
                    {
                        _component.GraphProps.Layers[layerIndex].RemovePrim(previewCircle);
                        // A new primitive replaces the removed one, so previewCircle no longer
                        // refers to a primitive on the layer.
                        previewCircle = new FTComponent.ComponentGraphics.LayerInfo.LayerPrimitive();
                        break;
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Get all connectors, incl. connectors from extension components.
        /// </summary>
        /// <returns></returns>
        private List<FTConnector> GetAllConnectors()
        {
            // Returns a new list on each call. Conveyor entries come from name lookups and are
            // added without null checks, so callers must allow null entries.
            var connectors = new List<FTConnector>();
            // Animations.ConveyorModule is matched exactly, and its connectors are fetched in the
            // order BG1, BG2, BG3, MRI, MB; this order decides which slot each one gets in
            // SetupLabelControls.
            if (_component?.ModelInfo?.MoName == "Animations.ConveyorModule")
            {
                var c1 = _component.GetConnector("BG1");
                var c2 = _component.GetConnector("BG2");
                var c3 = _component.GetConnector("BG3");
                var c4 = _component.GetConnector("MRI");
                var c5 = _component.GetConnector("MB");
                connectors.Add(c1);
                connectors.Add(c2);
                connectors.Add(c3);
                connectors.Add(c4);
                connectors.Add(c5);
            }
            else if (_component.ModelInfo.MoName == "Animations.ConveyorModule2" || _component.ModelInfo.MoName == "Animations.ConveyorModule3")
            {
                var c1 = _component.GetConnector("BG1");
                var c2 = _component.GetConnector("BG2");
                var c3 = _component.GetConnector("QAI");
                connectors.Add(c1);
                connectors.Add(c2);
                connectors.Add(c3);
            }
            else
            {
                // Every other model uses the component's own connectors, copied into the new list.
                foreach (FTConnector c in _component.GetAllConnectors())
                { // AASRPD-5616, binary components don't have any direct connectors
                    connectors.Add(c);
                }
            }
                

            return connectors;
        }

        /// <summary>
        /// Get specific connector.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private FTConnector FindConnector(long id)
        {
            // A linear search over a freshly built list; the first connector with a matching ID
            // wins.
            foreach (FTConnector connector in GetAllConnectors())
            {
                // Skips the null entries that the name lookups in GetAllConnectors can add.
                if (connector == null) continue;
                if (connector.ID == id) return connector;
            }
            return null;
        }

        #region StudioDC-1044

        /// <summary>
        /// Builds the panel at most once. It stays null, and no preview is shown, when no usable
        /// connector supplies a designator or the connection groups yield no names for it.
        /// </summary>
        private void CreatePreviewForCorrespondingComponents()
        {
            try
            {
                // avoid repeat 
                if (panel != null)
                    return;

                string lampDesignator = FindLampDesignator();
                if (lampDesignator == null)
                    return;

                // The connection groups turn the designator into an array of names. The fill step
                // matches these names against connector designators of components in open
                // projects.
                var correspondingComponentp7NamesList = _context?.ConnectionGroups?._f5551_(lampDesignator);
                if (correspondingComponentp7NamesList == null || correspondingComponentp7NamesList.Length == 0)
                    return;

                List<string> list_connectorNames = new List<string>(correspondingComponentp7NamesList);// list of componets with connectors that contains that function comp number
                // Fixed at 300 by 150 with scrolling; the fill step derives picture sizes from
                // this height.
                panel = new FlowLayoutPanel()
                {
                    AutoScroll = true,
                    Size = new Size(300, 150),
                    MinimumSize = new Size(200, 75)
                };
                // A click on the panel background reaches the same handler with the panel as
                // sender, which clears the selection.
                this.panel.MouseClick += InsertCorrespondingComponent_MouseClick;

                FillPreviewPanelWithCorrespondingComponents(panel, list_connectorNames);

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Scans the usable connectors and keeps the last non-null _f13f0_, so when several have
        /// one, the later connector in GetAllConnectors order wins. Returns null when none has one.
        /// </summary>
        private string FindLampDesignator()
        {
            string lampDesignator = null;
            foreach (FTConnector c in GetAllConnectors()) // AASRPD-5616, binary components don't have any direct connectors
            {
                if ((c._f3a98_ != null) && c.GraphProps.visible)
                {
                    if (c._f3a98_._f13f0_ != null)
                    {
                        lampDesignator = c._f3a98_._f13f0_ ;
                    }
                }
            }

            return lampDesignator;
        }

        // StudioDC-1044
        private void FillPreviewPanelWithCorrespondingComponents(Panel panel, List<string> list_connectorNames)
        {
            try
            {
                // Nothing is shown when the context offers no way to list open projects.
                if (_context.GetOpenProjects == null)
                    return;

                // StudioDC-1044 - fix repeat components
                List<string> added = new List<string>();
                // added holds the name keys already shown, so circuits that share a key get a
                // single picture.
                foreach (FTProject prj in _context.GetOpenProjects?.Invoke())
                {
                    foreach (FTCircuit circ in prj.GetFTCircuits())
                    {
                        foreach (FTComponent comp in circ.Components)
                        {
                            // Only objects of kind Component are checked.
                            if (comp.Kind == FTObject.ObjectType.Component) // AASRPD-4813
                            {
                                // StudioDC-1044 - check for comp extension
                                var add  = false;
                                // A component matches by any connector designator in the list (this
                                // model has no component extension with a designator of its own).
                                {
                                    // StudioDC-1044 - if component doesn't have comp extension, check connectors instead
                                    foreach (var con in comp.GetAllConnectors())
                                    {
                                        // A component matches when any connector's _f13f0_ is in
                                        // the names list. Null connectors and connectors with a
                                        // null _f3a98_ are skipped, and the loop keeps going after
                                        // a match.
                                        if (con !=null && con._f3a98_ != null && list_connectorNames.Contains(con._f3a98_._f13f0_)) // AASRPD-5616, binary components don't have any direct connectors
                                        {
                                            add = true;
                                        }
                                    }
                                }
                                
                                if (add)
                                {
                                    // The key is the circuit file name with every .circ removed,
                                    // then cut at the last underscore. Example: abc_1.circ becomes
                                    // abc_1 and then abc; a name without an underscore stays
                                    // whole.
                                    string compNameWithoutComment = circ.file_name;
                                    // remove file extension
                                    if (!string.IsNullOrEmpty(compNameWithoutComment) && compNameWithoutComment.EndsWith(".circ"))
                                    {
                                        compNameWithoutComment = compNameWithoutComment.Replace(".circ", "");
                                    }
                                    // remove comment
                                    if (!string.IsNullOrEmpty(compNameWithoutComment) && compNameWithoutComment.Contains("_"))
                                    {
                                        compNameWithoutComment = compNameWithoutComment.Substring(0, compNameWithoutComment.LastIndexOf("_"));
                                    }

                                    // The first circuit with a given key gets a picture, with its
                                    // full file name in Tag for insertion. The break leaves this
                                    // circuit's component loop, so each circuit adds at most one
                                    // picture. When the key is already taken, scanning continues
                                    // but adds nothing.
                                    if (!added.Contains(compNameWithoutComment))
                                    {
                                        added.Add(compNameWithoutComment);
                                        PictureBox pic = new PictureBox();
                                        pic.SizeMode = PictureBoxSizeMode.CenterImage;
                                        pic.Tag = circ.file_name;
                                        pic.MouseDoubleClick += InsertCorrespondingComponent_MouseDoubleClick;
                                        pic.MouseClick += InsertCorrespondingComponent_MouseClick;
                                        pic.BorderStyle = BorderStyle.FixedSingle;

                                        panel.Controls.Add(pic);
                                        pic.BackColor = Color.FromKnownColor(KnownColor.Window);
                                        // Pictures are a third of the panel height tall and half
                                        // as wide again, minus a DPI-scaled 4 pixels for the
                                        // border. Example at scale 1 with height 150: 46 high and
                                        // 71 wide, drawn from a 69 by 44 bitmap.
                                        pic.Height = panel.Height / 3 - (int)(4 * SharedResources.dpi_scale); // -4*..._scale is for borderstyle
                                        pic.Width = (int)(panel.Height * 1.5) / 3 - (int)(4 * SharedResources.dpi_scale);
                                        Bitmap b = circ.GetBitmap(null, pic.Width - (int)(2 * SharedResources.dpi_scale), pic.Height - (int)(2 * SharedResources.dpi_scale), 0.0, true);
                                        // White is made transparent so the picture's BackColor,
                                        // Window or Highlight, shows through as the selection
                                        // mark.
                                        b.MakeTransparent(System.Drawing.Color.White);
                                        pic.Image = b;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        // StudioDC-1044 - event handler for double click on component, to insert it
        private void InsertCorrespondingComponent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Both the project list and the insert delegate are required; without either, a
                // double click does nothing.
                if (_context.GetOpenProjects == null)
                    return;

                if (_context.InsertComponents == null)
                    return;

                if (sender != null)
                {
                    PictureBox pic = sender as PictureBox;
                    if (pic != null)
                    {
                        string fileName = pic.Tag as string;
                        if (fileName != null)
                        {
                            // The Tag file name is looked up in each open project's circuits, and
                            // the first match wins. That circuit's whole component collection is
                            // inserted together with its drawing layers and basic unit, and the
                            // method returns.
                            foreach (FTProject prj in _context.GetOpenProjects?.Invoke())
                            {
                                FTCircuit file = Array.Find(prj.GetFTCircuits(), x => x.file_name == fileName);
                                if (file != null)
                                {
                                    FTCircuit.ComponentList<FTComponent> newComponents = new FTCircuit.ComponentList<FTComponent>();
                                    newComponents = file.Components;
                                    _context.InsertComponents.Invoke(file, newComponents, file.DrawingLayers.Layers, file.basic_unit, false, false, 0);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        // StudioDC-1044 - preview panel is "radio button" like and highlights only one selected component
        // responsible for highlighting selected/deselected components on preview and switch between them
        private void InsertCorrespondingComponent_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Clears the highlight on every other picture, then highlights the sender and
                // enables the copy button if it is a picture with a string Tag. Any other sender,
                // such as the panel itself, disables the button. This leaves at most one picture
                // highlighted.
                if (panel == null)
                    return;
                
                foreach(Control ctrl in panel.Controls)
                {
                    PictureBox pic = ctrl as PictureBox;
                    // reset other
                    if(pic != null && pic != sender)
                    {
                        pic.BackColor = Color.FromKnownColor(KnownColor.Window);
                        continue;
                    }  
                }
                
                if (sender is PictureBox selectedPic && selectedPic.Tag is string) // if comp has part code, pic should be selected
                {
                    selectedPic.BackColor = SystemColors.Highlight;
                    btnCopySelectedComp.Enabled = true;
                }
                else
                {
                    btnCopySelectedComp.Enabled = false;
                }
            }
            catch (Exception ex)
            {

            }
        }

        // StudioDC-1044 - copy selected component to clipboard
        private void InsertCorrespondingComponent_Click(object sender, EventArgs e)
        {
            try
            {
                if (panel == null)
                    return;

                // Selection is read from BackColor: any picture not painted in the Window color
                // counts as selected. Each such picture is inserted through the double-click
                // handler with an empty mouse event.
                foreach (Control ctrl in panel.Controls)
                {
                    PictureBox pic = ctrl as PictureBox;
                    // StudioDC-1044 - get selected only
                    if (pic != null && !FTCompare.IsColorEqual(pic.BackColor, Color.FromKnownColor(KnownColor.Window)))
                    {
                        InsertCorrespondingComponent_MouseDoubleClick(pic, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        // StudioDC-1044 - dispose
        public void Dispose()
        {
            // Removes the handlers attached while building the panel and disposes the rendered
            // bitmaps. Setting Image to null makes a second call skip them, and nothing happens if
            // the panel was never built.
            if (this.panel != null)
            {
                this.panel.MouseClick -= InsertCorrespondingComponent_MouseClick;

                foreach (Control ctrl in panel.Controls)
                {
                    PictureBox pic = ctrl as PictureBox;
                    if (pic != null)
                    {
                        pic.MouseDoubleClick -= InsertCorrespondingComponent_MouseDoubleClick;
                        pic.MouseClick -= InsertCorrespondingComponent_MouseClick;
                        if (pic.Image != null)
                        {
                            pic.Image.Dispose();
                            pic.Image = null;
                        }
                    }
                }
            }
        }

        #endregion
        #endregion
    }
}
