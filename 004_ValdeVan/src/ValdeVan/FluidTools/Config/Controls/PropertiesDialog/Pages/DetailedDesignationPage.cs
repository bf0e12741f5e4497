/*
 * Builds and drives the identification-details page of a component properties dialog: it lays out
 * grid cells by ident string, fills them with its own combo box, checkbox and designation control,
 * and writes the edited values back to an FTComponent. Create returns null unless the component
 * has GraphProps and SharedResources._f3369_ accepts DetailedDesignation; the constructor then
 * builds the page XML and calls SetOptionValues to load the component. The host calls
 * OptionCellCreated as cells appear, which hands over controls and captures buttons, and routes
 * clicks and value changes into private handlers. SymbolType (0, 1 or 2) chooses whether the
 * component has no link, links to another through _f9de_, or links through _f34d7_._f14d8_;
 * RelatedObjectID holds that linked ID across handlers until ApplyValuesTo stores it. A lock flag,
 * the host's or a local one, stops combo box events from resetting the ID while modal dialogs
 * change it.
 */
using ValdeVan.FluidTools.Config.Base.OptionsPage.EventDataTypes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValdeVan.FluidTools.Config.Base.OptionsPage;
using ValdeVan.FluidTools.Config.Base.OptionsPageBuilder;
using ValdeVan.FluidTools.Config.Base.Options;
using GalriVia;
using DsgnCtrl;
using BrowseObjectsCtrl;
using BrineVio;
// a cell whose control the page hands in
using IOptionCellViewer = BrineVio.CustomCell;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog.Pages
{
    public class DetailedDesignationPage : OptionsPage
    {
        /// <summary>
        /// Orders designations for the parent combo box while ignoring operator-like characters at
        /// either end, so "+K1" and "K1" sort together; characters inside the string are kept, so
        /// "K-1" stays as it is.
        /// </summary>
        public class DesignationComparer : IComparer<string>
        {
            /// <summary>
            /// Passed to string.Trim, which strips any run of these characters from the start and
            /// end only.
            /// </summary>
            private static char[] TrimChars = "+-/:*%<>~()".ToCharArray();

            /// <summary>
            /// Compares the trimmed strings with the culture-sensitive string.Compare, e.g. "(A2)"
            /// and "-A1" become "A2" and "A1", giving a positive result; a null argument throws,
            /// which the caller's try around Sort absorbs.
            /// </summary>
            public int Compare(string x, string y)
            {
                return string.Compare(x.Trim(TrimChars), y.Trim(TrimChars));
            }

            public DesignationComparer()
            {
            }

        }

        // Fields
        private Base.OptionsPage.OptionsPageControlBase _optionsView;
        private FTComponent _component;
        private readonly FTCircuit _circuit;
        private readonly FTProject _project;
        private readonly ComponentPropertiesContext _context;
        protected ComponentAttributeGridViews _componentAttributeGridViews;
        private readonly Action<bool> _lockDialog;
        private readonly Func<bool> _isDialogLocked;
        private readonly EventHandler _buttonApplyClick;
        private readonly Action<string> _updateDialogTitleDesignation;
        private DetailedDesignationControl _detailedDesignationControl;
        private ComboBox _comboBoxParentObject;
        private Button _buttonBrowseObjects;
        private Button _buttonFindParentOrPrimarySymbol;
        private Button _buttonFindTarget;
        private Label _labelRelatedObjectType;
        private TextBox _textBoxComponentID;
        private TextBox _textBoxDesignation;
        private CheckBox _checkBoxDisplayInPartsLists;
        private readonly Action<FTCircuit, string> _saveChangedAndUndoCallback;
        private bool _hasParentObject;
        private bool _skipSetup;
        private long _relatedObjectID;
        /// <summary>
        /// Setting the ID also enables the find-parent-or-primary button only for positive IDs, so
        /// 0 or -1 greys it out; while the button has not yet been handed over by
        /// OptionCellCreated, only the field changes.
        /// </summary>
        private long RelatedObjectID
        {
            get
            {
                return _relatedObjectID;
            }
            set
            {
                _relatedObjectID = value;
                if (_buttonFindParentOrPrimarySymbol != null)
                {
                    _buttonFindParentOrPrimarySymbol.Enabled = _relatedObjectID > 0L;
                }
            }
        }
        /// <summary>
        /// Built once per page and reused across SetOptionValues calls; OptionCellCreated places it
        /// in the "Internal.IsSolenoidCoil" cell and ApplyValuesTo reads its Visible and Checked
        /// state.
        /// </summary>
        private CheckBox _checkBoxIsSolenoidCoil = new CheckBox() { Text = SharedResources.TransProg("~OptionTreatAsContactActuator") };

        /// <summary>
        /// Returns the combo box text, or an empty string when the combo box has not been created
        /// yet.
        /// </summary>
        public string ParentObject
        {
            get
            {
                var comboBox = _comboBoxParentObject;
                return ((comboBox != null) ? comboBox.Text : null) ?? "";
            }
        }

        /// <summary>
        /// Fallback lock state used by IsDialogLocked only when the host passed no isDialogLocked
        /// callback.
        /// </summary>
        private bool _isLocked = false;
        /// <summary>
        /// Remembers the inherit checkbox state so switching SymbolType to 0 or 1 can restore it
        /// after type 2 may have cleared it.
        /// </summary>
        private bool _lastInheritState = true;

        /// <summary>
        /// ValueRange and ValueNames must stay in step by index; entry 2 is removed and re-added at
        /// runtime by SetOptionValues and DesignatingSystemChanged depending on whether a
        /// designating system is in use.
        /// </summary>
        public IntegerOption SymbolType { get; set; } = new IntegerOption("SymbolType", 0)
        {
            ValueRange = new List<int> { 0, 1, 2 },
            ValueNames = new List<string> { "~PrimarySymbol", "~SecondarySymbol", "~SubSymbol" },
        };

        /// <summary>
        /// Returns exactly the same value as IsInheritChecked.
        /// </summary>
        public bool _f1205_ => IsInheritChecked;
        /// <summary>
        /// False until the designation control exists, which happens in the first SetOptionValues
        /// call.
        /// </summary>
        public bool IsInheritChecked => _detailedDesignationControl != null && _detailedDesignationControl.checkBoxSuppressIht.Checked;
        /// <summary>
        /// Its Value is shown in the title label over the parent combo box and is rewritten for
        /// SymbolType 1 and 2; Visible is cleared for SymbolType 0.
        /// </summary>
        public StringOption RelatedObjectType { get; set; } = new StringOption("RelatedObjectType", SharedResources.TransProg("~ParentSymbol"));

        /// <summary>
        /// Returns null when the component or its GraphProps is missing, when
        /// SharedResources._f3369_ rejects DetailedDesignation, or when construction throws, since
        /// the exception is swallowed; callers must handle a null page.
        /// </summary>
        public new static DetailedDesignationPage Create(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent component, FTCircuit circuit, FTProject project, ComponentPropertiesContext context, Action<bool> lockDialog, Func<bool> isDialogLocked, EventHandler buttonApplyClick, Action<FTCircuit, string> saveChangedAndUndo, Action<string> updateDialogTitleDesignation, TextBox textBoxComponentID, TextBox textBoxDesignation, CheckBox checkBoxDisplayInPartsLists, ComponentAttributeGridViews componentAttributeGridViews)
        {
            try
            {
                if (component == null || component.GraphProps == null)
                {
                    return null;
                }

                // The constructor both lays out and loads the page, so an exception from
                // SetOptionValues is already swallowed there and only layout errors reach this
                // catch.
                return SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation)
                    ? new DetailedDesignationPage(pageStyles, component, circuit, project, context, lockDialog, isDialogLocked, buttonApplyClick, saveChangedAndUndo, updateDialogTitleDesignation, textBoxComponentID, textBoxDesignation, checkBoxDisplayInPartsLists, componentAttributeGridViews)
                    : null;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Every injected collaborator is stored before CreatePageXml and SetOptionValues run,
        /// because SetOptionValues reads _context, the text boxes and the callbacks; _component
        /// itself is set inside SetOptionValues.
        /// </summary>
        protected DetailedDesignationPage(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent component, FTCircuit circuit, FTProject project, ComponentPropertiesContext context, Action<bool> lockDialog, Func<bool> isDialogLocked, EventHandler buttonApplyClick, Action<FTCircuit, string> saveChangedAndUndo, Action<string> updateDialogTitleDesignation, TextBox textBoxComponentID, TextBox textBoxDesignation, CheckBox checkBoxDisplayInPartsLists, ComponentAttributeGridViews componentAttributeGridViews) : base("designation")
        {
            _circuit = circuit;
            _project = project;
            _context = context;
            _lockDialog = lockDialog;
            _isDialogLocked = isDialogLocked;
            _buttonApplyClick = buttonApplyClick;
            _saveChangedAndUndoCallback = saveChangedAndUndo;
            _updateDialogTitleDesignation = updateDialogTitleDesignation;
            _textBoxComponentID = textBoxComponentID;
            _textBoxDesignation = textBoxDesignation;
            _checkBoxDisplayInPartsLists = checkBoxDisplayInPartsLists;
            _componentAttributeGridViews = componentAttributeGridViews;
            DisplayName = "~TabIdentificationDetails";
            _f5a33_ = "dialog-comp-props-tab-identification-details";
            CreatePageXml(pageStyles, component);
            SetOptionValues(component, circuit, project);
        }

        /// <summary>
        /// Lays out four rows on an 18-column grid; each cell ident here must match the strings
        /// tested in OptionCellCreated and OptionClicked, or the controls and buttons are never
        /// attached.
        /// </summary>
        private void CreatePageXml(List<Base.OptionsPageBuilder.Style> pageStyles, FTComponent c)
        {
            var pageColumnCount = 18;
            var page = new Page(Ident)
            {
                DisplayName = DisplayName,
                HelpLinkRef = _f5a33_,
                Columns = pageColumnCount
            };

            if (pageStyles != null)
            {
                foreach (var style in pageStyles)
                {
                    page.AddStyle(style);
                }
            }

            page.Body.Text = DisplayName;
            page.Body.Style.Ident = "header";

            var header = page.Body.AddRow();
            // With 18 columns the left block spans 18/2-2 = 7 columns, a 2-column spacer follows,
            // and the right block spans 18/2 = 9, filling 7+2+9 = 18.
            header._f5a71_("Internal.ButtonFindTarget", "~ButtonFindTarget").ColSpan = pageColumnCount / 2 - 2;
            header._f5a74_("Internal.Spacing").ColSpan = 2;
            var hl = header._f5a75_("RelatedObjectType.TitleLabel", "~ParentSymbol");
            hl.ColSpan = pageColumnCount / 2;
            hl.Style.Ident = "sub-header";

            // Second row: the solenoid checkbox on the left and the parent combo box on the right,
            // both as custom cells filled in OptionCellCreated.
            var contactActuatorRow = page.Body.AddRow();
            contactActuatorRow._f5a74_("Internal.IsSolenoidCoil").ColSpan = pageColumnCount / 2 - 2;
            contactActuatorRow._f5a74_("Internal.Spacing").ColSpan = 2;
            contactActuatorRow._f5a74_("RelatedObjectType.ComboBoxParentObject").ColSpan = pageColumnCount / 2;

            // Third row puts the SymbolType choice on the left and the browse and find buttons on
            // the right; the buttons keep their default span.
            var sublabel2 = page.Body.AddRow();
            sublabel2._f5a73_(SymbolType.Ident).ColSpan = pageColumnCount / 2 - 2;
            sublabel2._f5a74_("Internal.Spacing").ColSpan = 2;
            sublabel2._f5a71_("RelatedObjectType.ButtonBrowseObjects", "~ButtonBrowse");
            sublabel2._f5a71_("RelatedObjectType.ButtonFindParentOrPrimarySymbol", "~ButtonFindTarget");

            // The last row holds the whole DetailedDesignationControl in one custom cell.
            page.Body.AddRow()._f5a74_("DetailedDesignation");
            _f5a47_ = page.CreateXmlNode(false);
        }

        /// <summary>
        /// Loads the component into the page's controls; the controls are created only on the first
        /// call, so later calls reuse them and do not subscribe the combo box handlers twice.
        /// </summary>
        public void SetOptionValues(FTComponent c, FTCircuit circ, FTProject prj)
        {
            _component = c;
            try
            {
                if (_comboBoxParentObject == null)
                {
                    _comboBoxParentObject = new ComboBox();
                    // Both events run comboBoxParentObject_Changed, so typing and picking from the
                    // list each reset RelatedObjectID and re-resolve the parent by its text.
                    _comboBoxParentObject.SelectedIndexChanged += comboBoxParentObject_Changed;
                    _comboBoxParentObject.TextChanged += comboBoxParentObject_Changed;
                }

                if (_detailedDesignationControl == null)
                {
                    _detailedDesignationControl = new DetailedDesignationControl();
                    SharedResources.TranslateControls(_detailedDesignationControl);
                }

                try
                {
                    // The solenoid checkbox is shown only for components with no text_box and
                    // whose ClassType is none of the five listed types; any exception while
                    // testing hides it.
                    if (c.GraphProps.text_box == null &&
                        c.ClassType != FTObject.ObjectType._e165_ &&
                        c.ClassType != FTObject.ObjectType.TerminalStrip &&
                        c.ClassType != FTObject.ObjectType.LineEnd &&
                        c.ClassType != FTObject.ObjectType.Cable &&
                        c.ClassType != FTObject.ObjectType._e164_)
                    {
                        _checkBoxIsSolenoidCoil.Visible = true;
                        _checkBoxIsSolenoidCoil.Checked = c._f3a3c_ != null && c._f3a3c_._f3967_;
                    }
                    else
                    {
                        _checkBoxIsSolenoidCoil.Visible = false;
                    }
                }
                catch
                {
                    _checkBoxIsSolenoidCoil.Visible = false;
                }

                if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                {
                    // Setup runs on every load except when _skipSetup is set and _f9e1_ already
                    // holds text, so an empty field always gets filled again.
                    if (!_skipSetup || _detailedDesignationControl._f9e1_.Text == null || _detailedDesignationControl._f9e1_.Text.Length < 1)
                    {
                        // Stays -1 when the component has no virtual connector.
                        var parentid = -1L;
                        var pc = c.GetVirtualConnector();
                        if (pc != null)
                        {
                            parentid = pc.ID;
                        }

                        _detailedDesignationControl.Setup(
                            c._f34d7_, 
                            c.designation, 
                            parentid, 
                            circ, 
                            prj,
                            new UpdateFullComponentIDPreviewDelegate(_updateDialogTitleDesignation),
                            _textBoxDesignation,
                            _textBoxComponentID,
                            _context._f401_,
                            OpenDesignationOptions, 
                            DesignatingSystemChanged,
                            !(Control.ModifierKeys == Keys.Shift),
                            null);

                        // Captured after Setup so symbol type switches later restore the loaded
                        // inherit state.
                        _lastInheritState = _detailedDesignationControl.checkBoxSuppressIht.Checked;
                    }

                    // Candidates are components of this circuit that are not is_move_packed, have
                    // _f34d7_._f39ce_ set, have no _f14d8_ link of their own (ApplyValuesTo writes
                    // parent IDs there), are not _f3965_ or _f35fc_, and are not the edited
                    // component.
                    var list = new List<string>();
                    _comboBoxParentObject.Items.Clear();
                    foreach (var component in circ.Components)
                    {
                        if (!component.is_move_packed && component._f34d7_._f39ce_ && component._f34d7_._f14d8_ <= 0L && component.ID != c.ID && !component._f3965_ && !component._f35fc_)
                        {
                            var item = component.designation;
                            list.Add(item);
                        }
                    }

                    // When a comparison throws, Sort raises an exception that is ignored here, and
                    // the list is still added in whatever order it holds.
                    try
                    {
                        if (list.Count > 1)
                        {
                            list.Sort(new DesignationComparer());
                        }
                    }
                    catch
                    {
                        // ignored
                    }

                    _comboBoxParentObject.Items.AddRange(list.ToArray());
                    var symbolType = 0;
                    // A positive _f9de_ marks SymbolType 1; otherwise an active designating system
                    // with a positive _f14d8_ marks SymbolType 2; anything else stays 0.
                    if (c._f9de_ > 0L)
                    {
                        RelatedObjectID = c._f9de_;
                        FTCircuit home;
                        // Looks in the current circuit first and then across the project; when
                        // neither finds the ID, the name stored on the component is shown instead.
                        var comp = circ.FindComponent(RelatedObjectID) ?? prj?.FindComponent(RelatedObjectID, out home);
                        if (comp != null)
                        {
                            _comboBoxParentObject.Text = comp.designation;
                        }
                        else
                        {
                            _comboBoxParentObject.Text = c._f1d2c_;
                        }
                        symbolType = 1; // primary symbol
                    }
                    else if (c._f34d7_._f39ce_ && c._f34d7_._f14d8_ > 0L)
                    {
                        RelatedObjectID = c._f34d7_._f14d8_;
                        FTCircuit home;
                        var comp = circ.FindComponent(RelatedObjectID) ?? prj?.FindComponent(RelatedObjectID, out home);
                        if (comp != null)
                        {
                            _comboBoxParentObject.Text = comp.designation;
                        }
                        else
                        {
                            _comboBoxParentObject.Text = c._f34d7_._f1d2b_;
                        }
                        symbolType = 2; // parent symbol
                        // Records that a parent link existed at load time, which stops the type 2
                        // branch of comboBoxSymbolType_SelectedIndexChanged from clearing the
                        // inherit checkbox.
                        _hasParentObject = true;
                    }

                    SymbolType.Value = symbolType;
                    // Called directly with null arguments to bring the label, inherit checkbox and
                    // ID text box in line with the loaded type; it returns at once while the
                    // dialog is locked.
                    comboBoxSymbolType_SelectedIndexChanged(null, null);

                    // Mirrors DesignatingSystemChanged: type 2 is offered only while _f39ce_ is
                    // set, and a loaded value of 2 falls back to 0 when the option is removed.
                    if (c._f34d7_._f39ce_)
                    {
                        if (SymbolType.ValueRange.Count < 3)
                        {
                            SymbolType.ValueRange.Add(2);
                            SymbolType.ValueNames.Add(SharedResources.TransProg("~SubSymbol"));
                        }
                    }
                    else
                    {
                        if (SymbolType.Value == 2)
                        {
                            SymbolType.Value = 0;
                        }

                        if (SymbolType.ValueRange.Count > 2)
                        {
                            SymbolType.ValueRange.RemoveAt(2);
                            SymbolType.ValueNames.RemoveAt(2);
                        }
                    }

                    // UpdateParentOrReferenceObject returns true when the resolved RelatedObjectID
                    // differs from c._f9de_, e.g. 42 from a type 2 link against a _f9de_ of 0;
                    // only then is the parts-list checkbox reset from the component.
                    if (UpdateParentOrReferenceObject(c))
                    {
                        _checkBoxDisplayInPartsLists.Checked = c._f127b_;
                    }

                    // Cleared after every successful load, so the Setup skip above affects at most
                    // one call.
                    _skipSetup = false;
                }
                else
                {
                    // When the page is disabled it still puts the designation into the shared ID
                    // text box before hiding itself.
                    if (_textBoxComponentID != null)
                    {
                        _textBoxComponentID.Text = _component.designation;
                    }

                    Visible = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the page back into the component; returns without change when the component or
        /// its GraphProps is missing, and any exception stops the write midway without being
        /// reported.
        /// </summary>
        public void ApplyValuesTo(FTComponent c, FTCircuit circ, FTProject prj)
        {
            if (c == null || c.GraphProps == null) return;
            try
            {
                if (SharedResources._f3369_(SharedResources._f3363_.DetailedDesignation))
                {
                    // Type 2 keeps the parent ID and combo text in _f34d7_ and clears the type 1
                    // fields, so at most one link kind stays stored.
                    if (SymbolType.Value == 2)
                    {
                        c._f34d7_._f14d8_ = RelatedObjectID;
                        c._f34d7_._f1d2b_ = _comboBoxParentObject.Text;
                        c._f9de_ = 0L;
                        c._f1d2c_ = null;
                    }
                    else if (SymbolType.Value == 1)
                    {
                        c._f34d7_._f14d8_ = 0L;
                        c._f34d7_._f1d2b_ = null;
                        c._f34d7_._f9f9_ = null;
                        c._f34d7_._f39c6_ = null;
                        c._f9de_ = RelatedObjectID;
                        // home stays circ unless the project lookup runs, since only that overload
                        // writes the out parameter.
                        var home = circ;
                        var subSymbol = circ.FindComponent(RelatedObjectID) ?? prj?.FindComponent(RelatedObjectID, out home);
                        if (subSymbol != null)
                        {
                            var sname = subSymbol.designation;
                            // A symbol in another circuit is stored as that circuit's
                            // prj.circuit_tree._f4359_ result, a dot and its designation; one in
                            // the same circuit is stored by designation alone.
                            string prjcat = home != circ ? prj.circuit_tree._f4359_(home) + "." + sname : sname;
                            c._f1d2c_ = prjcat;

                            // The other component's display flag is changed only after the undo
                            // callback has been told about its circuit, so that edit can be saved
                            // and undone with this one.
                            if (subSymbol._f127b_ != c._f127b_)
                            {
                                _saveChangedAndUndoCallback?.Invoke(home, "~ActionEditComponentProperties");
                                subSymbol._f127b_ = c._f127b_;
                            }

                            // After its value has been handed to the linked symbol, this
                            // component's own display flag is cleared.
                            c._f127b_ = false; // don't dispaly
                        }
                        else
                        {
                            // When the ID resolves nowhere, the typed combo text is kept as the
                            // stored name.
                            c._f1d2c_ = _comboBoxParentObject.Text;
                        }
                    }
                    else
                    {
                        // Type 0 clears both link kinds.
                        c._f34d7_._f14d8_ = 0L;
                        c._f34d7_._f1d2b_ = null;
                        c._f34d7_._f9f9_ = null;
                        c._f34d7_._f39c6_ = null;
                        c._f9de_ = 0L;
                        c._f1d2c_ = null;
                    }

                    c._f34d7_._f1292_ = _detailedDesignationControl._fa04_.Text;
                    c._f34d7_._f1294_ = _detailedDesignationControl._fa02_.Text;
                    c._f34d7_._f39c9_ = _detailedDesignationControl._f9e1_.Text;
                    c._f34d7_._f1293_ = _detailedDesignationControl._fa03_.Text;

                    // With the default option ticked, prefix and postfix both get the same "\0"
                    // value rather than the text box contents.
                    if (_detailedDesignationControl.checkBoxDefaultPrefixPostfix.Checked)
                    {
                        c._f34d7_.PrefixText = c._f34d7_._f39ca_ = "\0";
                    }
                    else
                    {
                        c._f34d7_.PrefixText = _detailedDesignationControl.textBoxPrefix.Text;
                        c._f34d7_._f39ca_ = _detailedDesignationControl.textBoxPostfix.Text;
                    }

                    c._f34d7_._f39cb_ = _detailedDesignationControl.checkBoxIIns.Checked;
                    c._f34d7_._f39cd_ = _detailedDesignationControl.checkBoxIPid.Checked;
                    c._f34d7_._f39cc_ = _detailedDesignationControl.checkBoxIPlc.Checked;
                    // This flag is what the parent-candidate filters and SetOptionValues test, so
                    // it follows whether any designating system is chosen.
                    c._f34d7_._f39ce_ = _detailedDesignationControl.DesignatingSystem != FTComponent.DesignatingSystem.None;
                    // Must be stored before the loop, which copies it to each connector label
                    // whose _f3a79_ is false; the electric label created below sets _f3a79_ and is
                    // therefore skipped.
                    c._f34d7_._f3257_ = _detailedDesignationControl.checkBoxSuppressIht.Checked;

                    foreach (var connector in c.GetAllConnectors())
                    {
                        if (connector._f3a98_ != null && !connector._f3a98_._f3a79_)
                        {
                            connector._f3a98_._f3257_ = c._f34d7_._f3257_;
                        }
                    }

                    c._f34d7_.designating_system = _detailedDesignationControl.DesignatingSystem;
                    // The full tag replaces the designation only while a designating system is
                    // active; with None the existing designation is kept.
                    if (c._f34d7_._f39ce_)
                    {
                        c.designation = _detailedDesignationControl.full_tag;
                    }
                }

                // Kept in its own try so a failure while adding or removing the connector leaves
                // the designation values above already written.
                try
                {
                    if (_checkBoxIsSolenoidCoil.Visible)
                    {
                        // Ticking adds an ElectricLabel connector only when no virtual connector
                        // exists yet, then hides whatever virtual connector is found.
                        if (_checkBoxIsSolenoidCoil.Checked && (c._f3a3c_ == null || !c._f3a3c_._f3967_))
                        {
                            if (c._f3a3c_ == null)
                            {
                                c._f3a3c_ = new FTComponent.SymbolData();
                            }

                            c._f3a3c_._f3963_ = true;
                            if (c.GetVirtualConnector() == null)
                            {
                                var electricLabel = new FTConnector(FTObject.SymbolType.ElectricLabel);
                                electricLabel._f2e1f_ = "E";
                                electricLabel.GraphProps._f3a8a_ = new PointD(0.0, 0.0);
                                electricLabel._f3a98_ = new FTConnector.ConnectorLabelInfo();
                                electricLabel._f3a98_._f3a79_ = true;
                                electricLabel._f3a98_.description = "~ElectricContact";
                                // A layer named "default" is created first when the component has
                                // none, because the connector is added to Layers[0].
                                if (c.GraphProps.Layers.Length < 1)
                                {
                                    c.GraphProps._f3646_("default");
                                }

                                var layer = c.GraphProps.Layers[0];
                                c.AddConnector(layer, electricLabel);
                            }

                            var electric = c.GetVirtualConnector();
                            if (electric != null)
                            {
                                electric.GraphProps.visible = false;
                            }
                        }
                        else
                        {
                            // Unticking when _f3a3c_._f3967_ is set removes the virtual connector
                            // and records its ID in the circuit's RemovedIDs.
                            if (!_checkBoxIsSolenoidCoil.Checked && c._f3a3c_ != null && c._f3a3c_._f3967_)
                            {
                                c._f3a3c_._f3963_ = false;
                                var electric2 = c.GetVirtualConnector();
                                if (electric2 != null)
                                {
                                    c.RemoveConnector(electric2);
                                    circ.Components.RemovedIDs.Add(electric2.ID);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // ignored
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs once per cell as the host builds the view; the view it carries is kept so
        /// DesignatingSystemChanged can refresh the SymbolType cell later.
        /// </summary>
        public override void OptionCellCreated(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionCellCreated(sender, eventArgs);

            _optionsView = eventArgs.OptionsDialogControl;

            if (sender is IOptionCellViewer optionCellViewer)
            {
                if (eventArgs.Ident == "RelatedObjectType.ComboBoxParentObject")
                {
                    // The page's own controls go into custom cells; FixedHeight -1 is set for the
                    // combo box and designation control cells.
                    optionCellViewer.CellControl = _comboBoxParentObject;
                    optionCellViewer.FixedHeight = -1;
                }

                if (eventArgs.Ident == "DetailedDesignation")
                {
                    optionCellViewer.CellControl = _detailedDesignationControl;
                    optionCellViewer.FixedHeight = -1;
                }

                if (eventArgs.Ident == "Internal.IsSolenoidCoil")
                {
                    optionCellViewer.CellControl = _checkBoxIsSolenoidCoil;
                }

                // Every custom cell is marked as holding an external control, including ones none
                // of the checks above matched.
                optionCellViewer.IsControlExternal = true;
            }

            if (sender is TextCell textCell && eventArgs.Ident == "RelatedObjectType.TitleLabel")
            {
                // Kept so comboBoxSymbolType_SelectedIndexChanged can retitle the label when the
                // symbol type changes.
                _labelRelatedObjectType = textCell.CellControl;
                _labelRelatedObjectType.AutoSize = true;
                if (_labelRelatedObjectType != null)
                {
                    _labelRelatedObjectType.Text = RelatedObjectType.Value;
                }

            }

            if (sender is ButtonCell buttonCellViewer)
            {
                if (eventArgs.Ident == "RelatedObjectType.ButtonFindParentOrPrimarySymbol")
                {
                    // The reference lets the RelatedObjectID setter enable or disable this button
                    // from then on.
                    _buttonFindParentOrPrimarySymbol = buttonCellViewer.CellControl;
                }

                if (eventArgs.Ident == "RelatedObjectType.ButtonBrowseObjects")
                {
                    _buttonBrowseObjects = buttonCellViewer.CellControl;
                }

                if (eventArgs.Ident == "Internal.ButtonFindTarget")
                {
                    _buttonFindTarget = buttonCellViewer.CellControl;

                    // The find-target button shows only when the component has a virtual
                    // connector, and is enabled only when FindTargetCon finds exactly one target;
                    // an exception hides it.
                    try
                    {
                        var src_con = _component.GetVirtualConnector();
                        if (src_con != null)
                        {
                            _buttonFindTarget.Visible = true;
                            FTCircuit hcirc = null;
                            _buttonFindTarget.Enabled = FindTargetCon(src_con, ref hcirc) != null;
                        }
                        else
                        {
                            _buttonFindTarget.Visible = false;
                        }
                    }
                    catch
                    {
                        _buttonFindTarget.Visible = false;
                    }
                }
            }

        }

        /// <summary>
        /// A SymbolType change reruns the type handler and then refreshes the whole options view so
        /// RelatedObjectType's visibility and text reach the grid.
        /// </summary>
        public override void AfterOptionValueChanged(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.AfterOptionValueChanged(sender, eventArgs);

            if (eventArgs.Ident == SymbolType.Ident)
            {
                comboBoxSymbolType_SelectedIndexChanged(sender, eventArgs);
                eventArgs.OptionsDialogControl.UpdateOptionsView();
            }
        }

        /// <summary>
        /// Routes button clicks by cell ident to the private click handlers.
        /// </summary>
        public override void OptionClicked(object sender, OptionsDataGridCellEventArgs eventArgs)
        {
            base.OptionClicked(sender, eventArgs);

            if (eventArgs.Ident == "RelatedObjectType.ButtonBrowseObjects")
            {
                buttonBrowseObjects_Click(sender, eventArgs);
            }

            if (eventArgs.Ident == "RelatedObjectType.ButtonFindParentOrPrimarySymbol")
            {
                buttonFindParentOrPrimarySymbol_Click(sender, eventArgs);
            }

            if (eventArgs.Ident == "Internal.ButtonFindTarget")
            {
                buttonFindTarget_Click(sender, eventArgs);
            }
        }

        /// <summary>
        /// Ignored while the dialog is locked.
        /// </summary>
        private void comboBoxSymbolType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsDialogLocked()) return;
            try
            {
                // Types 0 and 1 restore the remembered inherit state; type 2 saves it first and
                // clears it when no parent link existed at load.
                if (SymbolType.Value == 0) // no parent symbol
                {
                    RelatedObjectType.Visible = false;
                    _detailedDesignationControl._f9e7_ = null;
                    _detailedDesignationControl.checkBoxSuppressIht.Checked = _lastInheritState;
                }
                else if (SymbolType.Value == 1) // primary symbol
                {
                    RelatedObjectType.Value = SharedResources.TransProg("~PrimarySymbol");
                    RelatedObjectType.Visible = true;
                    _detailedDesignationControl._f9e7_ = "~OptionInheritFromPrimarySymbol";
                    _detailedDesignationControl.checkBoxSuppressIht.Checked = _lastInheritState;
                }
                else if (SymbolType.Value == 2) // parent symbol
                {
                    RelatedObjectType.Value = SharedResources.TransProg("~ParentObject");
                    RelatedObjectType.Visible = true;
                    _detailedDesignationControl._f9e7_ = "~OptionInheritFromParentObject";
                    _lastInheritState = _detailedDesignationControl.checkBoxSuppressIht.Checked;
                    if (!_hasParentObject)
                    {
                        _detailedDesignationControl.checkBoxSuppressIht.Checked = false;
                    }
                }

                if (_labelRelatedObjectType != null)
                {
                    _labelRelatedObjectType.Text = RelatedObjectType.Value;
                }

                // For type 1 the ID text box is disabled because UpdateParentOrReferenceObject
                // fills it from the primary symbol; other types enable both it and the parts-list
                // checkbox.
                if (SymbolType.Value == 1) // primary symbol
                {
                    _textBoxComponentID.Enabled = false; // ID - gets value form primary symbol
                }
                else
                {
                    _checkBoxDisplayInPartsLists.Enabled = true;
                    _textBoxComponentID.Enabled = true;
                }

                // Catalog data is copied only for type 1 and only when the resolved ID differs
                // from the stored _f9de_.
                if (UpdateParentOrReferenceObject(_component) && SymbolType.Value == 1)
                {
                    CopyMainCompAttribs(_component);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the object browser to pick the related object; the dialog stays locked until the
        /// browser closes, so setting the combo text does not run comboBoxParentObject_Changed and
        /// reset RelatedObjectID.
        /// </summary>
        private void buttonBrowseObjects_Click(object sender, EventArgs e)
        {
            var changed = false;
            LockDialog(true);
            FTProject project;
            if (_project != null)
            {
                project = _project;
            }
            else
            {
                // Without a project the browser is given a new empty FTProject.
                project = new FTProject("");
            }

            var list = new List<long>();
            var text = "";
            var defaultID = -1L;
            // Prefills the browser when the combo text matches an eligible designation somewhere
            // in the project, qualifying it with the circuit's _f4359_ result and passing that
            // component's ID as default.
            if (!string.IsNullOrEmpty(_comboBoxParentObject.Text))
            {
                text = _comboBoxParentObject.Text;
                if (_project != null)
                {
                    foreach (FTCircuit circ in _project.circuit_tree)
                    {
                        foreach (var comp in circ.Components)
                        {
                            if (!comp.is_move_packed && comp._f34d7_._f39ce_ && comp.ID != _component.ID && !comp._f3965_ && !comp._f35fc_ && text == comp.designation)
                            {
                                text = _project.circuit_tree._f4359_(circ) + "." + comp.designation;
                                defaultID = comp.ID;
                                // The break leaves only the inner loop; later circuits compare
                                // against the already qualified text.
                                break;
                            }
                        }
                    }
                }
            }

            // The exclusion list covers every circuit when _project._f2e71_(_circuit) is true,
            // otherwise only the current circuit; it always includes the edited component.
            if (_project != null && _project.circuit_tree != null && _project._f2e71_(_circuit))
            {
                foreach (FTCircuit c in _project.circuit_tree)
                {
                    foreach (var comp2 in c.Components)
                    {
                        if (comp2._f3965_ || comp2._f35fc_ || comp2._f35c2_)
                        {
                            list.Add(comp2.ID);
                        }
                    }
                }
            }
            else
            {
                foreach (var comp3 in _circuit.Components)
                {
                    if (comp3._f3965_ || comp3._f35fc_ || comp3._f35c2_)
                    {
                        list.Add(comp3.ID);
                    }
                }
            }

            list.Add(_component.ID);
            var browseAttribs = new BrowseAttribs(project, _circuit, GalriVia.Options.FTOptions.LanguageProductCatalogue.Value, true, false, false, false, false, text, defaultID, null, list.ToArray(), false);
            if (browseAttribs.ShowDialog() == DialogResult.OK)
            {
                if (browseAttribs._f2e_ != null)
                {
                    RelatedObjectID = browseAttribs._f2d_;
                    // Drops everything up to and including the first dot when the dot is not the
                    // first character, e.g. "P1.K3" becomes "K3".
                    var dotIndex = browseAttribs._f2e_.IndexOf('.');
                    if (dotIndex > 0)
                    {
                        browseAttribs._f2e_ = browseAttribs._f2e_.Remove(0, dotIndex + 1);
                    }

                    _comboBoxParentObject.Text = browseAttribs.SelectedValue;
                    try
                    {
                        FTCircuit circuit;
                        var sc = project.FindComponent(RelatedObjectID, out circuit);
                        // The picked object's designating system is adopted only when its
                        // designation differs from the stored _f1d2c_ name.
                        if (sc != null && _component._f1d2c_ != sc.designation)
                        {
                            _detailedDesignationControl.DesignatingSystem = sc._f34d7_.designating_system;
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }

                changed = UpdateParentOrReferenceObject(_component);
            }

            // Unlocking first lets CopyMainCompAttribs pass its lock check and write _f9de_ on the
            // component.
            LockDialog(false);
            if (changed && SymbolType.Value == 1)
            {
                CopyMainCompAttribs(_component);
            }
        }

        /// <summary>
        /// Applies the dialog first, then hands the related object, found in this circuit or across
        /// the project, to the host's _f2dc_ callback.
        /// </summary>
        private void buttonFindParentOrPrimarySymbol_Click(object sender, EventArgs e)
        {
            _buttonApplyClick?.Invoke(sender, e);
            try
            {
                if (RelatedObjectID > 0L)
                {
                    var home = _circuit;
                    var subSymbol = _circuit.FindComponent(RelatedObjectID);
                    if (subSymbol == null && _project != null && _project.circuit_tree != null)
                    {
                        subSymbol = _project.FindComponent(RelatedObjectID, out home);
                    }

                    if (subSymbol != null)
                    {
                        _context?._f2dc_?.Invoke(subSymbol, _circuit, _component);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the dialog first, then opens the properties of the component owning the single
        /// target connector, switching to that connector's circuit first when it lies elsewhere.
        /// </summary>
        private void buttonFindTarget_Click(object sender, EventArgs e)
        {
            _buttonApplyClick?.Invoke(sender, e);

            try
            {
                var src_con = _component.GetVirtualConnector();
                if (src_con != null)
                {
                    // Stays the current circuit unless FindTargetCon takes the project-wide path
                    // and reports another one.
                    var hcirc = _circuit;
                    var conn = FindTargetCon(src_con, ref hcirc);
                    if (conn != null && conn.component != null)
                    {
                        if (hcirc != _circuit)
                        {
                            _context?.ShowCircuit?.Invoke(hcirc);
                        }

                        _context?.OpenCompPropsDlg?.Invoke(hcirc, conn.component);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the resolved ID on every edit so UpdateParentOrReferenceObject resolves the
        /// parent from the combo text again.
        /// </summary>
        private void comboBoxParentObject_Changed(object sender, EventArgs e)
        {
            if (IsDialogLocked())
            {
                return;
            }

            RelatedObjectID = 0L;
            if (UpdateParentOrReferenceObject(_component) && SymbolType.Value == 1)
            {
                CopyMainCompAttribs(_component);
            }
        }

        /// <summary>
        /// Forwards to the host callback and keeps a local copy for when no host check is supplied.
        /// </summary>
        private void LockDialog(bool doLock)
        {
            _lockDialog?.Invoke(doLock);
            _isLocked = doLock;
        }

        /// <summary>
        /// The host's answer wins over the local flag whenever a callback was given.
        /// </summary>
        private bool IsDialogLocked()
        {
            if (_isDialogLocked != null)
            {
                return _isDialogLocked();
            }

            return _isLocked;
        }

        /// <summary>
        /// Resolves RelatedObjectID for types 1 and 2 and updates the dependent controls; returns
        /// true when the resolved ID differs from c._f9de_, and false on any exception.
        /// </summary>
        private bool UpdateParentOrReferenceObject(FTComponent c)
        {
            try
            {
                if (SymbolType.Value > 0)
                {
                    var home = _circuit;
                    FTComponent refcomp = null;
                    _detailedDesignationControl._f9e7_ = SymbolType.Value == 1 ? "~OptionInheritFromPrimarySymbol" : "~OptionInheritFromParentObject";
                    // With no ID, the combo text is matched against the same eligible set as the
                    // candidate list, first in this circuit and then across the project; the first
                    // match wins.
                    if (RelatedObjectID < 1L)
                    {
                        if (!string.IsNullOrEmpty(_comboBoxParentObject.Text))
                        {
                            var text = _comboBoxParentObject.Text;
                            foreach (var component2 in _circuit.Components)
                            {
                                if (!component2.is_move_packed && component2._f34d7_._f39ce_ && component2._f34d7_._f14d8_ <= 0L && component2.ID != c.ID && !component2._f3965_ && !component2._f35fc_ && text == component2.designation)
                                {
                                    RelatedObjectID = component2.ID;
                                    // The match's designating system is adopted only when the text
                                    // differs from both stored names, so reloading an unchanged
                                    // link keeps the component's own system.
                                    if (c._f1d2c_ != text && c._f34d7_._f1d2b_ != text)
                                    {
                                        _detailedDesignationControl.DesignatingSystem = component2._f34d7_.designating_system;
                                    }

                                    break;
                                }
                            }

                            if (RelatedObjectID < 1L && _project != null)
                            {
                                foreach (FTCircuit circ in _project.circuit_tree)
                                {
                                    foreach (var component3 in circ.Components)
                                    {
                                        if (!component3.is_move_packed && component3._f34d7_._f39ce_ && component3._f34d7_._f14d8_ <= 0L && component3.ID != c.ID && !component3._f3965_ && !component3._f35fc_ && text == component3.designation)
                                        {
                                            RelatedObjectID = component3.ID;
                                            if (c._f1d2c_ != text && c._f34d7_._f1d2b_ != text)
                                            {
                                                _detailedDesignationControl.DesignatingSystem = component3._f34d7_.designating_system;
                                            }

                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        refcomp = _circuit.FindComponent(RelatedObjectID);
                        if (refcomp == null && _project != null)
                        {
                            refcomp = _project.FindComponent(RelatedObjectID, out home);
                        }

                        if (refcomp != null)
                        {
                            // if related object is selected in browser > update text field
                            _comboBoxParentObject.Text = refcomp.designation;
                        }
                    }

                    if (SymbolType.Value == 2)
                    {
                        _detailedDesignationControl._f9e8_ = RelatedObjectID;
                    }

                    if (SymbolType.Value == 1)
                    {
                        // Takes the _f9de_ stored on the component, not the newly resolved ID.
                        _detailedDesignationControl._f9e9_ = c._f9de_;
                    }

                    if (SymbolType.Value == 1)
                    {
                        if (refcomp == null)
                        {
                            refcomp = _circuit.FindComponent(RelatedObjectID);
                        }

                        if (refcomp == null && _project != null)
                        {
                            refcomp = _project.FindComponent(RelatedObjectID, out home);
                        }

                        if (refcomp != null)
                        {
                            if (refcomp._f34d7_._f39ce_)
                            {
                                // The ID text box shows the primary symbol's _f39c9_ when it has a
                                // designating system, else its designation, and the parts-list
                                // checkbox follows it.
                                _textBoxComponentID.Text = refcomp._f34d7_._f39c9_;
                            }
                            else
                            {
                                _textBoxComponentID.Text = refcomp.designation;
                            }
                            _checkBoxDisplayInPartsLists.Checked = refcomp._f127b_;
                        }
                    }
                }
                else
                {
                    _detailedDesignationControl._f9e8_ = 0L;
                    _detailedDesignationControl._f9e9_ = 0L;
                }

                // E.g. a stored _f9de_ of 0 and a newly picked ID of 57 give true, which makes
                // callers copy catalog data for type 1.
                return c._f9de_ != RelatedObjectID;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Copies catalog data from the related object straight onto the component; when unlocked
        /// and the ID is new, it also stores the ID in _f9de_, clears _f1d2c_ and reloads the
        /// attribute grid.
        /// </summary>
        private void CopyMainCompAttribs(FTComponent c)
        {
            try
            {
                var hcirc = _circuit;
                var sym = _circuit.FindComponent(RelatedObjectID);
                if (sym == null && _project != null)
                {
                    sym = _project.FindComponent(RelatedObjectID, out hcirc);
                }

                if (sym != null)
                {
                    c.CopyCatalogDataFrom(sym, false);
                    _checkBoxDisplayInPartsLists.Checked = sym._f127b_;
                    if (!IsDialogLocked() && RelatedObjectID != c._f9de_)
                    {
                        c._f9de_ = RelatedObjectID;
                        c._f1d2c_ = null;
                        _componentAttributeGridViews?.ReloadAttributes();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the one connector the lookup finds for the source connector; zero or several
        /// results, or an exception, give null.
        /// </summary>
        private FTConnector FindTargetCon(FTConnector src_con, ref FTCircuit homeCircuit)
        {
            try
            {
                FTConnector[] estab = null;
                // The project-wide lookup also reports the target's circuit through homeCircuit;
                // the circuit-only lookup leaves it unchanged.
                if (_project != null && _project.circuit_tree != null && _project._f2e71_(_circuit))
                {
                    estab = _project._f2fe0_(src_con.ID, out homeCircuit);
                }
                else
                {
                    estab = _circuit._f2fe0_(src_con.ID);
                }

                if (estab != null && estab.Length == 1) return estab[0];
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Passed to the designation control's Setup; keeps the dialog locked while the designation
        /// format is edited at the circuit, at the inherited format page, or in the fallback
        /// options.
        /// </summary>
        public void OpenDesignationOptions(System.Windows.Forms.Form ParentDlg)
        {
            LockDialog(true);
            if (!_circuit.designation_format.inherit)
            {
                _context?.OpenCircuitProps?.Invoke(_circuit, 4, null, ParentDlg);
            }
            else
            {
                var hfolder = _circuit.GetInheritedFormatPage(_project);
                if (hfolder != null)
                {
                    _context?._f1dd6_?.Invoke(_project, hfolder, null, 4, ParentDlg);
                }
                else
                {
                    _context?._f1f0c_?.Invoke(ParentDlg, 17, GalriVia.Options.FTOptions.DesignationFormatStringUserDefined);
                }
            }

            LockDialog(false);
        }

        /// <summary>
        /// Passed to Setup as the change callback: choosing None removes SymbolType entry 2 and
        /// drops a value of 2 to 0, any other system restores the entry, then the SymbolType cell
        /// is refreshed.
        /// </summary>
        public void DesignatingSystemChanged(FTComponent.DesignatingSystem designatingSystem)
        {
            if (designatingSystem == FTComponent.DesignatingSystem.None)
            {
                if (SymbolType.Value == 2)
                {
                    SymbolType.Value = 0;
                }

                if (SymbolType.ValueRange.Count > 2)
                {
                    SymbolType.ValueRange.RemoveAt(2);
                    SymbolType.ValueNames.RemoveAt(2);
                }
            }
            else if (SymbolType.ValueRange.Count < 3)
            {
                SymbolType.ValueRange.Add(2);
                SymbolType.ValueNames.Add(SharedResources.TransProg("~SubSymbol"));
            }

            _optionsView?.UpdateOptionsView(SymbolType.Ident);
        }
    }
}
