using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using DsgnCtrl;
using System.Globalization;
using ManageDataBase;
using System.Linq;
using Options = GalriVia.Options;

namespace FluidTools
{
    public partial class LinePropertiesDialog : Form
    {
        /// <summary>
        /// Fixed en-US number format, so parsed real values always use '.' as the decimal
        /// separator, whatever the user's culture.
        /// </summary>
        public static NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;
        public enum DialogTab { 
            _e5b_,
            _e5c_,
            _e66_
        }

        private bool error = false;

        private long lineId;

        public long _f23e_
        {
            get
            {
                return lineId;
            }
        }

        /// <summary>
        /// While true, setup and change handlers are kept from re-entering. It is set around modal
        /// dialogs and programmatic checkbox changes, and SetupDialog is not rerun after Apply
        /// while it is set.
        /// </summary>
        private bool locked = true;

        /// <summary>
        /// First-activation flag. LineProperties_Activated translates the controls and fills the
        /// dialog only once.
        /// </summary>
        public bool _f3c0_ = true;

        private FTKB.KBClass lineClass;

        private MainFrame mainFrame;

        private FTCircuit circ;

        private FTProject prj;

        private string manualDesignation = "";
        /// <summary>
        /// Set to false by ButtonApply_Click when the user rejects duplicate attribute names;
        /// ButtonOK_Click then keeps the dialog open.
        /// </summary>
        private bool applyAccepted = true;

        /// <summary>
        /// Graphic id of the line, captured in SetupDialog and passed to the attribute write-back
        /// calls on Apply.
        /// </summary>
        private int lineGraphId = -1;
        
        private List<TabPage> dynamicTabPages = new List<TabPage>();

        private FS5PropertyControlManual.ParameterTable parameterControl;

        private FS5PropertyControlManual.ParameterTable errorModelControl;

        private int parameterPageIndex;

        /// <summary>
        /// Attribute ids or names that are passed to the final update call on Apply. They are
        /// seeded in SetupDialog from every attribute that has a non-empty value.
        /// </summary>
        private HashSet<string> changedAttributeIds = new HashSet<string>();

        private ManageProductDataBase productDataBase;

        private DialogTab tab;

        private List<TabPage> hiddenTabPages = new List<TabPage>();

        private bool designationUpdateEnabled = true;

        private bool hasTranslationIds;
        /// <summary>
        /// Key of the project-wide shared attribute, and its value at setup time. Apply compares
        /// the value against this snapshot to detect a change.
        /// </summary>
        private string sharedAttributeKey;
        private string sharedAttributeValue;

        private ComboBox combo;

        /// <summary>
        /// Any failure in wiring up is swallowed, and the dialog still ends unlocked. The line is
        /// looked up by id on every use, so a deleted line closes the dialog later rather than
        /// failing here.
        /// </summary>
        public LinePropertiesDialog(FTCircuit ref_circ, long id, FTKB.KBClass cls, MainFrame parent_wnd, DialogTab activated_tab, ManageProductDataBase Dlg)
        {
            InitializeComponent();
            try
            {
                SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(HelpButton_Clicked));

                lineWidthControl._f4d04_ = SharedResources.thickness_list();

                mainFrame = parent_wnd;

                circ = ref_circ;
                prj = mainFrame._f1456_(circ);

                // Registered with the main frame's open-dialog list; LineProperties_FormClosed
                // removes it again.
                mainFrame.minorForms.Add((Form)this);
                lineId = id;
                lineClass = cls;
                tab = activated_tab;
                productDataBase = Dlg;
            }
            catch
            { }

            locked = false;
        }

        /// <summary>
        /// Removes a page from the tab control but remembers it, so LineProperties_FormClosed can
        /// dispose it; a removed page is no longer owned by the form. A page is recorded only once.
        /// </summary>
        private void HideTabPage(System.Windows.Forms.TabPage page)
        {
            if (this.tabControlProperties.TabPages.Contains(page))
            {
                tabControlProperties.TabPages.Remove(page);
                if (!hiddenTabPages.Contains(page))
                {
                    hiddenTabPages.Add(page);
                }
            }
        }

        /// <summary>
        /// Fills the layer combo with layers 1..255; combo index = layer - 1. Missing layer entries
        /// are created in the circuit as a side effect. A stored layer outside 0..255 shows as
        /// layer 1. For example, layer 3 selects index 2.
        /// </summary>
        private void PopulateLayerList(FTLine line)
        {
            comboBoxLayer.SuspendLayout();
            comboBoxLayer.Items.Clear();
            string descr;
            for (int i = 1; i < 256; i++)
            {
                if (circ.DrawingLayers.Layers[i] == null)
                {
                    circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
                }
                descr = circ.DrawingLayers.Layers[i].description != null ? circ.DrawingLayers.Layers[i].description : "";
                comboBoxLayer.Items.Add(i.ToString() + " " + descr);
            }
            int l = line.GraphProps.layer;
            // Layer 0 passes this check and would give index -1.
            if (l < 0 || l > 255)
            {
                l = 1;
            }
            comboBoxLayer.SelectedIndex = l - 1;
            comboBoxLayer.ResumeLayout();
        }
        /// <summary>
        /// Fills the catalogue grid with name, value and a "display" check. Each row's Tag holds
        /// its attribute, and Apply reads that Tag back. A failing attribute is skipped without
        /// aborting the rest.
        /// </summary>
        private void SetupDKIAttributes(FTComponent.DkiInfo DKI)
        {
            dataGridViewCatalogue.Rows.Clear();
            foreach (FTComponent.ComponentAttribute att in DKI)
            {
                try
                {
                    int RowMergeFactor = 1;
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = att.name.ToString();
                    cell.ToolTipText = att.name;
                    DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                    cell2.Value = att.value.ToString();
                    cell2.ToolTipText = att.value;

                    // Row height grows by one line per started 100 characters of value: a
                    // 250-character value gives 250 / 100 + 1 = 3 times the default height.
                    if (att.value.ToString().Length > 100)
                    {
                        RowMergeFactor = Math.Max(RowMergeFactor, att.value.ToString().Length / 100 + 1);
                    }

                    DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                    // Ticked only if the attribute has a graphic, that graphic is visible, and it
                    // still exists in the circuit.
                    cell3.Value = att._f3970_ != null &&
                        att._f3970_.GraphProps.visible &&
                        circ.FindComponent(att._f3970_.ID) != null;
                    DataGridViewRow row = new DataGridViewRow();
                    row.Tag = att;
                    row.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                    if (RowMergeFactor > 1)
                    {
                        row.Height *= RowMergeFactor;
                    }
                    row.Cells.Add(cell);
                    row.Cells.Add(cell2);
                    row.Cells.Add(cell3);
                    dataGridViewCatalogue.Rows.Add(row);
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Fills the user grid; catalogue-flagged attributes go to the catalogue grid instead. With
        /// setup_custom_db_attribs_only the user grid is not cleared and only catalogue-flagged
        /// attributes are added. Attributes flagged _f3972_ are never shown.
        /// </summary>
        private void SetupUserAttributes(List<FTComponent.ComponentAttribute> attribs, bool setup_custom_db_attribs_only)
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

            string BaseSignalName = circ._f2efc_(prj);
            SharedResources.LanguageTable Attribute_Translation = null;
            Attribute_Translation = SharedResources.GetTranslationTable(circ, prj);
            // The translation table is kept on the grid's Tag so translate_cell can look up
            // display texts later.
            dataGridViewUserAttributes.Tag = Attribute_Translation;
            int count = attribs != null ? attribs.Count : 0;
            if (!setup_custom_db_attribs_only)
            {
                dataGridViewUserAttributes.Rows.Clear();
            }
            for (int i = 0; i < count; i++)
            {
                try
                {
                    bool designation_is_macro = false;
                    int RowMergeFactor = 1;
                    var attrib = attribs[i] as FTComponent.ComponentAttribute;
                    if (setup_custom_db_attribs_only && !attrib._f3971_)
                    {
                        continue;
                    }
                    if (attrib._f3972_)
                    {
                        continue;
                    }

                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    string name = attrib.name;
                    if (setup_custom_db_attribs_only &&
                        name != null &&
                        name == FTConst.DKIDescription)
                    {
                        continue;
                    }
                    SharedResources._f3457_(name);
                    // evaluate macros
                    if (name.StartsWith("~") && !SharedResources._f343d_(name, BaseSignalName, false).StartsWith("~"))
                    {
                        name = SharedResources._f343d_(name, BaseSignalName, false);
                        cell.Style = style;
                        designation_is_macro = true;
                    }
                    // The cell Tag keeps the raw name and value while Value may show a
                    // translation. Apply, begin-edit and paste read the raw text back from the
                    // Tag.
                    cell.Tag = attrib.name;
                    if (Attribute_Translation != null &&
                        Attribute_Translation.id_texts.ContainsKey(name))
                    {
                        name = Attribute_Translation.id_texts[name];
                        cell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
                    }
                    cell.Value = name;

                    DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                    string value = attrib.value;
                    SharedResources._f3458_(attrib.name, value);
                    cell2.Tag = value;
                    if (Attribute_Translation != null &&
                        Attribute_Translation.id_texts.ContainsKey(value))
                    {
                        value = Attribute_Translation.id_texts[value];
                        cell2.Style.BackColor = Color.FromKnownColor(KnownColor.Info);
                    }
                    cell2.Value = value;
                    // Value and comment widen the row in 80- and 50-character steps, and the
                    // larger factor wins. For example, a 170-character value gives factor 3, and a
                    // 120-character comment gives factor 3 as well.
                    if (value.Length > 80)
                    {
                        RowMergeFactor = Math.Max(RowMergeFactor, attrib.value.ToString().Length / 80 + 1);
                    }

                    DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                    cell3.Value = attrib._f3970_ != null &&
                        attrib._f3970_.GraphProps.visible &&
                        circ.FindComponent(attrib._f3970_.ID) != null;

                    DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                    cell4.Value = attrib.comment;
                    SharedResources._f3459_(attrib.name, attrib.comment);
                    if (attrib.comment != null &&
                        attrib.comment.Length > 50)
                    {
                        RowMergeFactor = Math.Max(RowMergeFactor, attrib.comment.Length / 50 + 1);
                    }

                    DataGridViewRow row = new DataGridViewRow();
                    row.Tag = attrib;
                    row.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                    if (RowMergeFactor > 1)
                    {
                        row.Height *= RowMergeFactor;
                    }
                    row.Cells.Add(cell);
                    row.Cells.Add(cell2);
                    row.Cells.Add(cell3);
                    // Catalogue-flagged rows have three cells to match the three-column catalogue
                    // grid; only user rows get the comment cell.
                    if (attrib._f3971_)
                    {
                        dataGridViewCatalogue.Rows.Add(row);
                    }
                    else
                    {
                        row.Cells.Add(cell4);
                        dataGridViewUserAttributes.Rows.Add(row);

                        if (designation_is_macro)
                        {
                            cell.ReadOnly = true;
                        }
                    }
                }
                catch
                { }
            }
        }



        /// <summary>
        /// Opens the designation-format settings: circuit options when not inherited, otherwise the
        /// inheriting tree node, or global options when no such node exists. The dialog is locked
        /// meanwhile so activation does not rerun setup.
        /// </summary>
        public void OpenDesignationOptions(Form ParentDlg)
        {
            locked = true;
            if (!circ.designation_format.inherit)
            {
                mainFrame.OpenCircuitProps(circ, ProjectNodePropertiesDialog.DialogTab.TabDesignationFormat, null, ParentDlg);
            }
            else
            {
                FTTreeNode inherit_node = circ.GetInheritedFormatPage(prj);
                if (inherit_node != null)
                {
                    mainFrame._f1dd6_(mainFrame._f1456_(circ), inherit_node, null, ProjectNodePropertiesDialog.DialogTab.TabDesignationFormat, ParentDlg);
                }
                else
                {
                    mainFrame._f1f0c_(ParentDlg, ProgramOptionsDialog.OptionsTab._e80_, Options.FTOptions.DesignationFormatStringUserDefined);
                }
            }
            locked = false;
        }

        /// <summary>
        /// Callback from the designation control. Choosing any designating system turns automatic
        /// enumeration off, restores the manually typed designation and reopens the text box. Lock
        /// prevents checkBoxEnumerate_CheckedChanged from renumbering.
        /// </summary>
        public void DesignationSystemChanged(FTComponent.DesignatingSystem _f9dd_)
        {
            if (_f9dd_ != FTComponent.DesignatingSystem.None)
            {
                locked = true;
                checkBoxEnumerate.Checked = false;
                locked = false;
                textBoxDesignation.Text = manualDesignation;
                textBoxDesignation.Enabled = true;
            }
        }
        public void UpdateFullComponentIDPreview(string id)
        {
        }

        /// <summary>
        /// Loads every control from the current state of the line. It closes the dialog when the
        /// line no longer exists, and Apply calls it again to refresh.
        /// </summary>
        public void SetupDialog()
        {
            FTLine line = circ._ff5a_(lineId);
            if (line == null)
            {
                this.Close();
                return;
            }

            lineGraphId = line.GraphProps._f19bf_;
            FTConnector connector = line.connector;

            if (prj != null)
            {
                sharedAttributeKey = prj.StaticPosNo?.AttributeName;
                if (!string.IsNullOrEmpty(sharedAttributeKey))
                {
                    sharedAttributeValue = line.GetAttributeValue(sharedAttributeKey);
                }
            }
            // Paired with the matching call at the end of this method; early returns after this
            // point would leave the pair unbalanced.
            circ._f2f44_(false);

            this.SuspendLayout();
            checkBoxShowAllSettings.Visible = false;

            try
            {
                var Translation = SharedResources.GetTranslationIdList(circ, prj);
                if (Translation != null && Translation.ids.Count > 0)
                {
                    hasTranslationIds = true;
                }
            }
            catch
            { }

            // Makes sure the standard attributes exist, with empty values, so they always appear
            // as rows in the user grid. The set depends on the IsFluid flag.
            try
            {
                AddAttribute(line, FTConst.DKISupplier);
                AddAttribute(line, FTConst.DKIType);
                AddAttribute(line, FTConst.DKIDescription);
                AddAttribute(line, FTConst.DKIPartNumber);
                AddAttribute(line, FTConst._f3fd1_);
                if (line.IsFluid)
                {
                    AddAttribute(line, FTConst.DKITubeCrossSection);
                    AddAttribute(line, FTConst.DKITubeLength);
                }
                else
                {
                    AddAttribute(line, FTConst.DKICableCrossSection);
                    AddAttribute(line, FTConst.DKICableLength);
                    AddAttribute(line, FTConst.DKICableType);
                }
            }
            catch
            { }

            if (!SharedResources._f3369_(SharedResources._f3363_.ProductCatalog))
            {
                buttonFind.Visible = false;
            }

            // A line with parameters but no parameter list gets a copy of the class defaults,
            // which marks the circuit changed.
            if (line._f34d1_ != null && line._f34d1_.Parameter == null && lineClass != null)
            {
                line._f34d1_.Parameter = lineClass.CopyParamList();
                circ.SetChangedFlag();
            }

            // This key is always treated as changed, whatever its value.
            changedAttributeIds.Add(FTConst.ObjectID);
            foreach (FTComponent.ComponentAttribute attribute in line.AllAttributes)
            {
                if (!string.IsNullOrEmpty(attribute.value))
                {
                    changedAttributeIds.Add(!string.IsNullOrEmpty(attribute.id) ? attribute.id : attribute.name);
                }
            }

            checkBoxStraightLine.Checked = line.GraphProps._f3525_;

            PopulateLayerList(line);
            colorControl.color = line.GraphProps.color;
            lineStyleControl.style = line.GraphProps.style;
            lineWidthControl.thickness = line.GraphProps.thickness;
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
            {
                lineStartCapControl.cap = line.GraphProps._f3527_;
                lineEndCapControl.cap = line.GraphProps._f3528_;
            }

            // Part number source order: catalogue field, then line attribute, then catalogue
            // attribute. Description below follows the same order.
            if (!string.IsNullOrEmpty(line.DKI.part_nr))
            {
                textBoxPartNumber.Text = line.DKI.part_nr;
            }
            else if (!string.IsNullOrEmpty(line.GetAttributeValue(FTConst.DKIPartNumber)))
            {
                textBoxPartNumber.Text = line.GetAttributeValue(FTConst.DKIPartNumber);
            }
            else if (!string.IsNullOrEmpty(line.DKI.GetAttributeValue(FTConst.DKIPartNumber)))
            {
                textBoxPartNumber.Text = line.DKI.GetAttributeValue(FTConst.DKIPartNumber);
            }
            if (line.designation != null)
            {
                textBoxDesignation.Text = manualDesignation = line.designation;
            }

            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                // The detailed designation control is rebuilt unless keepDesignationSetup is set
                // and it already holds text; the flag is cleared after one use.
                if (!keepDesignationSetup ||
                    designationControl._f9e1_.Text == null ||
                    designationControl._f9e1_.Text.Length < 1)
                {
                    long RefID = -1;
                    designationControl.Setup(line._f34d7_,
                                  line.designation,
                                  RefID,
                                  circ,
                                  prj,
                                  new UpdateFullComponentIDPreviewDelegate(UpdateFullComponentIDPreview),
                                  textBoxFullDesignation,
                                  textBoxDesignation,
                                  mainFrame._f401_,
                                  new OpenDesgOptsCallBackDelegate(OpenDesignationOptions),
                                  new DesignationSystemChangedCallbackDelegate(DesignationSystemChanged),
                                  !(System.Windows.Forms.Control.ModifierKeys == Keys.Shift),
                                  line);
                    // Mirrors the designation control's option into a field at setup time.
                    designationUpdateEnabled = designationControl.checkBoxSuppressIht.Checked;
                }
                keepDesignationSetup = false;
            }
            else
            {
                // Without V7 the designation-details page and full-designation box are hidden.
                textBoxFullDesignation.Visible = false;
                textBoxDesignation.Text = line.designation;
                HideTabPage(tabPageDesignationDetails);
            }
            if (line.DKI.description != null)
            {
                textBoxDescription.Text = line.DKI.description;
            }
            else if (!string.IsNullOrEmpty(line.GetAttributeValue(FTConst.DKIDescription)))
            {
                textBoxDescription.Text = line.GetAttributeValue(FTConst.DKIDescription);
            }
            else if (!string.IsNullOrEmpty(line.DKI.GetAttributeValue(FTConst.DKIDescription)))
            {
                textBoxDescription.Text = line.DKI.GetAttributeValue(FTConst.DKIDescription);
            }

            checkBoxDisplayInPartsLists.Checked = line._f127b_;
            checkBoxDisplayInTubeLists.Checked = line.display_in_tube_or_wiring_lists;

            FTComponent graph = line._f34ef_;
            checkBoxDisplayDesignation.Checked = graph != null &&
                graph.GraphProps.visible &&
                circ.FindComponent(graph.ID) != null;

            checkBoxEnumerate.Checked = line._f2fcb_;

            // For these line kinds, direction reversal, enumeration and tube or wiring list
            // display do not apply.
            if (line.IsRotational || line.IsMechanical1d)
            {
                buttonReverseDirection.Visible = false;
                checkBoxEnumerate.Visible = false;

                checkBoxDisplayInTubeLists.Visible = false;
            }

            // Bridge options exist only for IsElectric lines; otherwise the whole group is hidden.
            if (line.IsElectric)
            {
                if (line._f353a_ != null)
                {
                    try
                    {
                        checkBoxBridge.Checked = true;
                        if (line._f353a_._f3539_)
                        {
                            // This bridge cannot be switched off from the dialog.
                            checkBoxBridge.Enabled = false;
                        }
                        panelBridge.Enabled = true;
                        // Stored levels are 1-based; the combo holds "1".."4", so level 2 selects
                        // index 1. A cable bridge stores level 0, which throws here and is
                        // swallowed by the catch.
                        comboBoxLevel.SelectedIndex = line._f353a_.level - 1;
                        radioButtonPlug.Checked = line._f353a_.type == FTLine.LineLevel._f3538_._e163_;
                        radioButtonCable.Checked = line._f353a_.type == FTLine.LineLevel._f3538_.Wire;
                        if (radioButtonPlug.Checked)
                        {
                            labelLevel.Enabled = true;
                            comboBoxLevel.Enabled = true;
                        }
                        else
                        {
                            labelLevel.Enabled = false;
                            comboBoxLevel.Enabled = false;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    checkBoxBridge.Checked = false;
                    panelBridge.Enabled = false;
                }
            }
            else
            {
                checkBoxBridge.Visible = false;
                panelBridge.Visible = false;
                groupBoxBridge.Visible = false;
            }


            SetupDKIAttributes(line.DKI);
            // When the grid already has more than its new-entry row, only catalogue-flagged
            // attributes are appended instead of rebuilding.
            SetupUserAttributes(line.UserAttributes, dataGridViewUserAttributes.RowCount > 1);

            FTComponent comp = line._f351a_(FTConst.DKIDescription);
            if (comp != null && comp.GraphProps.visible)
            {
                checkBoxDisplayDescription.Checked = true;
            }
            else
            {
                checkBoxDisplayDescription.Checked = false;
            }

            // Parameter and error-model pages are always hidden in this dialog. The error page is
            // also dropped from the dynamic-page list when it has no control.
            if (errorModelControl == null)
            {
                HideTabPage(tabPageErrorModel);
                dynamicTabPages.Remove(tabPageErrorModel);
            }

            HideTabPage(tabPageParameters);
            HideTabPage(tabPageErrorModel);

            this.ResumeLayout(false);
            this.PerformLayout();
            
            circ._f2f46_();
        }

        private void Parameters_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void Parameters_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }

        /// <summary>
        /// Detaches the combo-box handler from the last editing combo so it does not fire for later
        /// edits.
        /// </summary>
        private void Parameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (combo != null)
                {
                    combo.SelectedIndexChanged -= new EventHandler(Combo_SelectedIndexChanged);
                }
            }
            catch
            {
            }
            combo = null;
        }

        private void Parameters_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

        }

        /// <summary>
        /// Adds an empty attribute only when neither the line nor its catalogue data already has
        /// the key, so existing values are never overwritten.
        /// </summary>
        static private void AddAttribute(FTLine line, string key)
        {
            try
            {
                if (line.GetAttributeValue(key) == null &&
                    line.DKI.GetAttribute(key) == null)
                { line.SetAttribute(key, "", ""); }
            }
            catch
            { }
        }

        /// <summary>
        /// Pages still in the tab control are disposed with the form. Only pages removed through
        /// HideTabPage are disposed here, after those still present are taken off the list.
        /// </summary>
        private void LineProperties_FormClosed(object sender, FormClosedEventArgs e)
        {
            mainFrame.minorForms.Remove((Form)this);
            foreach (TabPage page in tabControlProperties.TabPages)
            {
                if (hiddenTabPages.Contains(page))
                {
                    hiddenTabPages.Remove(page);
                }
            }

            foreach (TabPage page in hiddenTabPages)
            {
                page.Dispose();
            }

        }

        /// <summary>
        /// OK means Apply and close, unless Apply was refused because of duplicate names.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            if (applyAccepted)
            {
                mainFrame.Activate();
                Close();
            }
        }

        private FTComponent.ComponentAttribute FindAttribute(string name, FTComponent.ComponentAttribute[] list)
        {
            try
            {
                if (list != null && list.Length != 0)
                {
                    foreach (FTComponent.ComponentAttribute att in list)
                    {
                        if (att.name == name)
                        {
                            return att;
                        }
                    }
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Writes all dialog values back to the line. It is also called by OK, Find and Reverse
        /// Direction. If the line no longer exists it closes instead.
        /// </summary>
        private void ButtonApply_Click(object sender, EventArgs e)
        {
            applyAccepted = true;

            FTLine line = circ._ff5a_(lineId);
            if (line == null)
            {
                Close(); return;
            }

            circ._f2f44_(false);
            circ.SetChangedFlag();

            try
            {
                line.connector.component.changed = true;
            }
            catch
            { }

            // Checks attribute keys for duplicates, using the raw key from the Tag where present.
            // "Yes" accepts and stops checking; "No" aborts the whole Apply, with nothing written
            // yet.
            List<string> additional_ids = new List<string>();

            foreach (DataGridViewRow row in dataGridViewUserAttributes.Rows)
            {
                DataGridViewCell cell = row.Cells[0];
                string key = (string)cell.Value;
                if (cell.Tag != null)
                {
                    if (cell.Tag is string)
                    {
                        key = (string)cell.Tag;
                    }
                }
                if (key != null && key.Length > 0)
                {
                    if (additional_ids.Contains(key))
                    {
                        locked = true;
                        tabControlProperties.SelectedTab = tabPageUserAttributes;
                        DialogResult dr = MessageBox.Show(SharedResources.TransProg("~QuestionAcceptDuplicatedAttributeName"),
                            "FluidDraw Professional",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation);
                        locked = false;
                        if (dr == DialogResult.Yes)
                        {
                            break;
                        }
                        else
                        {
                            circ._f2f46_();
                            applyAccepted = false;
                            return;
                        }
                    }
                    else
                    {
                        additional_ids.Add(key);
                    }

                }
            }

            circ._f2fb2_();

            line._f2fcb_ = checkBoxEnumerate.Checked;
            line._f127b_ = checkBoxDisplayInPartsLists.Checked;
            line.display_in_tube_or_wiring_lists = checkBoxDisplayInTubeLists.Checked;

            line.DKI.part_nr = textBoxPartNumber.Text;

            line.designation = textBoxDesignation.Text;

            line.DKI.description = textBoxDescription.Text;
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
            {
                line._f34d7_._f1292_ = designationControl._fa04_.Text;
                line._f34d7_._f1294_ = designationControl._fa02_.Text;
                line._f34d7_._f39c9_ = designationControl._f9e1_.Text;

                line._f34d7_._f1293_ = designationControl._fa03_.Text;

                // When this option is checked, both fields get a single "\0" instead of the typed
                // texts.
                if (designationControl.checkBoxDefaultPrefixPostfix.Checked)
                {
                    line._f34d7_.PrefixText = line._f34d7_._f39ca_ = "\0";
                }
                else
                {
                    line._f34d7_.PrefixText = designationControl.textBoxPrefix.Text;
                    line._f34d7_._f39ca_ = designationControl.textBoxPostfix.Text;
                }

                line._f34d7_._f39cb_ = designationControl.checkBoxIIns.Checked;
                line._f34d7_._f39cd_ = designationControl.checkBoxIPid.Checked;
                line._f34d7_._f39cc_ = designationControl.checkBoxIPlc.Checked;
                line._f34d7_._f39ce_ = designationControl.DesignatingSystem != FTComponent.DesignatingSystem.None;
                line._f34d7_._f3257_ = designationControl.checkBoxSuppressIht.Checked;
                line._f34d7_.designating_system = designationControl.DesignatingSystem;
                // With a designating system active, the computed designation replaces the text box
                // value.
                if (line._f34d7_._f39ce_)
                {
                    line.designation = designationControl.full_tag;
                }
            }
            line.GraphProps._f3525_ = checkBoxStraightLine.Checked;
            line.GraphProps.color = colorControl.color;
            line.GraphProps.style = lineStyleControl.style;
            line.GraphProps.thickness = lineWidthControl.thickness;
            if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
            {
                line.GraphProps._f3527_ = lineStartCapControl.cap;
                line.GraphProps._f3528_ = lineEndCapControl.cap;
            }
            // Toggles the visibility of an existing designation graphic. When none exists and
            // display is requested, one is created from the circuit's designation format.
            try
            {
                FTComponent graph = line._f34ef_;
                if (graph != null &&
                    circ.FindComponent(graph.ID) != null)
                {
                    circ.FindComponent(graph.ID).GraphProps.visible = checkBoxDisplayDesignation.Checked;
                }
                else if (checkBoxDisplayDesignation.Checked)
                {
                    DesignationFormat info = circ.GetDesignationFormat(prj);
                    line._f34f1_(circ, line._f3586_(info), prj, true);
                }
            }
            catch
            { }
            // Catalogue rows whose attribute is no longer in the catalogue data are copied into
            // the user grid with four cells, so they are kept as user attributes. The old row
            // loses its Tag.
            foreach (DataGridViewRow row in dataGridViewCatalogue.Rows)
            {
                string attributeId = ((FTComponent.ComponentAttribute)row.Tag).id;
                if (line.DKI._f3a08_(attributeId) == null)
                {
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = row.Cells[0].Value;
                    cell.Tag = row.Cells[0].Tag;

                    DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                    cell2.Value = row.Cells[1].Value;
                    cell2.Tag = row.Cells[1].Tag;

                    DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                    cell3.Value = row.Cells[2].Value;
                    cell3.Tag = row.Cells[2].Tag;

                    DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                    cell4.Value = ((FTComponent.ComponentAttribute)row.Tag).comment;

                    DataGridViewRow row2 = new DataGridViewRow();
                    row2.Cells.Add(cell);
                    row2.Cells.Add(cell2);
                    row2.Cells.Add(cell3);
                    row2.Cells.Add(cell4);
                    row2.Tag = row.Tag;
                    row.Tag = null;

                    dataGridViewUserAttributes.Rows.Add(row2);
                }
            }
            circ.ApplyUserAttributes(line, dataGridViewUserAttributes, lineGraphId, prj);
            circ.ApplyAutoAttributes(line, dataGridViewCatalogue, lineGraphId, prj);

            // A non-empty part number is written as a catalogue attribute if the catalogue defines
            // one, otherwise as a line attribute. The description below follows the same rule.
            if (!string.IsNullOrEmpty(line.DKI.part_nr))
            {
                if (line.DKI._f3a08_(FTConst.DKIPartNumber) != null)
                {
                    string baseSignalName = circ._f2efc_(prj);
                    line.DKI.SetAttribute(FTConst.DKIPartNumber, SharedResources._f343d_(FTConst.DKIPartNumber, baseSignalName, false), line.DKI.part_nr, "");
                }
                else
                {
                    line.SetAttribute(FTConst.DKIPartNumber, line.DKI.part_nr, line._f3519_(FTConst.DKIPartNumber));
                }
            }
            if (!string.IsNullOrEmpty(line.DKI.description))
            {
                if (line.DKI._f3a08_(FTConst.DKIDescription) != null)
                {
                    string baseSignalName = circ._f2efc_(prj);
                    line.DKI.SetAttribute(FTConst.DKIDescription, SharedResources._f343d_(FTConst.DKIDescription, baseSignalName, false), line.DKI.description, "");
                }
                else
                {
                    line.SetAttribute(FTConst.DKIDescription, line.DKI.description, line._f3519_(FTConst.DKIDescription));
                }
            }
            // Combo index + 1 is the layer. Attached components move with the line only if they
            // were on the line's old layer.
            int newLayer = comboBoxLayer.SelectedIndex + 1;
            int oldLayer = line.GraphProps.layer;
            line.GraphProps.layer = newLayer;

            List<FTComponent> attachedComponents = line._f351d_();
            if (attachedComponents != null &&
                attachedComponents.Count > 0)
            {
                foreach (FTComponent comp_sel in attachedComponents)
                {
                    if (comp_sel.GraphProps.layer == oldLayer)
                    {
                        comp_sel.GraphProps.layer = newLayer;
                    }
                }
            }
            if (line.IsElectric)
            {
                // Checked always creates a fresh bridge object. A cable gets level 0, and a plug
                // gets combo index + 1, e.g. index 3 → level 4. Unchecked removes the bridge.
                if (checkBoxBridge.Checked)
                {
                    line._f353a_ = new FTLine.LineLevel();

                    if (radioButtonCable.Checked)
                    {
                        line._f353a_.level = 0;
                    }
                    else if (comboBoxLevel.SelectedIndex >= 0)
                    {
                        line._f353a_.level = comboBoxLevel.SelectedIndex + 1;
                    }
                }
                else
                {
                    line._f353a_ = null;
                }
            }

            if (prj != null &&
                prj.circuit_tree != null)
            {
                prj.SetChangedFlag(circ);
            }

            circ._f3009_("~ActionEditProperties", true, false, -1, false, false);

            circ.ClearHighlighting();

            if (prj != null &&
                prj.StaticPosNo != null &&
                prj.StaticPosNo.EvaluatePosNo)
            {
                bool write_multiple_files = false;
                if (!string.IsNullOrEmpty(sharedAttributeKey))
                {
                    string value = line.GetAttributeValue(sharedAttributeKey);
                    // The shared attribute changed since setup. On "Yes" the old value is put
                    // back, and the project tries to propagate the new value across files. If that
                    // fails the new value is restored on this line only.
                    if (!string.IsNullOrEmpty(sharedAttributeValue) &&
                        sharedAttributeValue != value)
                    { 
                        locked = true;        
                        DialogResult dr = MessageBox.Show(prj._f4399_,
                            "FluidDraw Professional",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Exclamation);
                        locked = false;
                        if (dr == DialogResult.Yes)
                        {
                            line.SetAttribute(sharedAttributeKey, sharedAttributeValue, line._f3519_(sharedAttributeKey));
                            if (prj.AssignUserPositionNumber(line, value, circ, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj)))
                            {
                                write_multiple_files = true;
                            }
                            else
                            {
                                line.SetAttribute(sharedAttributeKey, value, line._f3519_(sharedAttributeKey));
                            }
                        }
                    }
                }

                // Otherwise only this line is written back through the project.
                if (!write_multiple_files)
                {
                    prj.DeterminePositionNumbers(null, new List<FTLine>() { line }, new ValdeVan.FluidTools.FlexList.Adapter.FlexListAdapterFactory().CreateProjectAdapter(prj));
                }
            }

            circ._f2fd9_(new List<FTLine>() { line }, prj, true, false, false, changedAttributeIds, (List<FTCircuit.AutoAttributeDisplay>)null);

            circ._f2f46_();

            // Refreshes the dialog from the saved line, except while locked. The user grid is
            // cleared first so setup rebuilds it fully.
            if (!locked)
            {
                dataGridViewUserAttributes.Rows.Clear();
                SetupDialog();
            }
        }

        /// <summary>
        /// Copies values from a dynamic property control into the line's parameters. Values that do
        /// not parse or fall outside the allowed range for their unit change only the unit.
        /// Parameters marked Show that are not yet listed are added as user attribute rows.
        /// </summary>
        private void ApplyDynamicParameters(FTLine line, FS5PropertyControlManual.ParameterTable dyn_prop_tab, List<string> existingKeys, bool showDesignation, bool showUnit, bool showVariable)
        {
            foreach (FS5PropertyControlManual.TableParameter set in dyn_prop_tab)
            {
                FTKB.KBClass.FTParameter parameter = line._f34d1_._f1641_(set.Ident);
                if (parameter != null)
                {
                    if (parameter is FTKB.KBClass.FTParameterReal)
                    {
                        double realValue;
                        // A comma is accepted as the decimal separator: "1,5" → 1.5.
                        if (double.TryParse(set.Value.Replace(",", "."), NumberStyles.Float, _f138_, out realValue))
                        {
                            if (realValue >= parameter._f5a1c_(set.Unit) && realValue <= parameter._f5a1d_(set.Unit))
                            {
                                parameter.SetValue(realValue, set.Unit);
                            }
                            else
                            {
                                parameter.unit.SetUnit(set.Unit);
                            }
                        }
                        else
                        {
                            parameter.unit.SetUnit(set.Unit);
                        }
                    }
                    else if (parameter is FTKB.KBClass.FTParameterInt)
                    {
                        int intValue;
                        if (int.TryParse(set.Value, out intValue))
                        {
                            // Combo-box and drop-down values skip the range check, because they
                            // come from a fixed list.
                            if ((intValue >= parameter._f5a1c_(set.Unit) && intValue <= parameter._f5a1d_(set.Unit)) || set.LayoutStyle == FS5PropertyControlManual.LayoutStyle.ComboBox || set.LayoutStyle == FS5PropertyControlManual.LayoutStyle.DropDown)
                            {
                                parameter.SetValue(intValue, set.Unit);
                            }
                            else
                            {
                                parameter.unit.SetUnit(set.Unit);
                            }
                        }
                        else
                        {
                            parameter.unit.SetUnit(set.Unit);
                        }
                    }
                    else if (parameter is FTKB.KBClass.FTParameterBool)
                    {
                        int intValue;
                        // "1" means true and any other integer false; otherwise "True"/"False" are
                        // accepted. Unparsable text leaves the value unchanged.
                        if (int.TryParse(set.Value, out intValue))
                        {
                            parameter.SetValue(intValue == 1);
                        }
                        else
                        {
                            bool b;
                            if (bool.TryParse(set.Value, out b))
                            {
                                parameter.SetValue(b);
                            }
                        }
                    }
                    else if (parameter is FTKB.KBClass.FTParameterString)
                    {
                        parameter.SetValue(set.Value);
                    }

                    string key = FTConst.NameValueSeparator + parameter.name;
                    if (!existingKeys.Contains(key) && set.Show)
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        cell.Value = key;
                        DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                        cell2.Value = parameter._f3e15_();
                        DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                        cell3.Value = true;
                        DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                        // The comment collects flags for which parts of the parameter are
                        // displayed.
                        string comment = FTConst.ParamMarker;
                        if (showDesignation)
                        {
                            comment += FTConst.ParamName;
                        }
                        if (showUnit)
                        {
                            comment += FTConst.ParamVariable;
                        }
                        if (showVariable)
                        {
                            comment += FTConst.ParamUnit;
                        }
                        cell4.Value = comment;
                        DataGridViewRow row = new DataGridViewRow();
                        row.Cells.Add(cell);
                        row.Cells.Add(cell2);

                        // Display and comment cells are added only when the parameter grid has
                        // more than two columns.
                        if (dataGridViewParameters.ColumnCount > row.Cells.Count)
                        {
                            row.Cells.Add(cell3);
                            row.Cells.Add(cell4);
                        }
                        dataGridViewUserAttributes.Rows.Add(row);
                    }
                }
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            mainFrame.Activate();
            Close();
        }

        
        /// <summary>
        /// Runs its body once: it translates the controls, fills the dialog unless locked, selects
        /// the line in the drawing and refreshes the views.
        /// </summary>
        private void LineProperties_Activated(object sender, EventArgs e)
        {
            if (!_f3c0_)
            {
                return;
            }
            _f3c0_ = false;

            try
            {
                FTLine line = circ._ff5a_(lineId);
                if (line == null)
                {
                    Close(); return;
                }
                SharedResources.TranslateControls(this);
                SharedResources.TransProg(dataGridViewCatalogue.Columns);
                SharedResources.TransProg(dataGridViewUserAttributes.Columns);
                SharedResources.TranslateControls(toolStripDKI.Items);
                SharedResources.TranslateControls(toolStripUser.Items);

                // "..." is appended only once, because the translated text may already end with
                // it.
                if (!toolStripButtonTextBuffer.Text.EndsWith("..."))
                {
                    toolStripButtonTextBuffer.Text += "...";
                }

                if (!locked)
                {
                    SetupDialog();
                }

                circ._ff61_();
                line.SelectObject();

                CheckClipBoard();
                mainFrame.InvalidateAllViews(circ, true);
            }
            catch
            { }

        }

        /// <summary>
        /// Lets the colour control lock the dialog while its own picker is open.
        /// </summary>
        public void LockView(bool do_lock)
        {
            locked = do_lock;
        }

        /// <summary>
        /// The title names the line kind; the first matching flag wins.
        /// </summary>
        void LineProperties_Load(object sender, EventArgs e)
        {
            FTLine line = circ._ff5a_(lineId);
            if (line == null)
            {
                Close(); return;
            }
            if (line.IsPneumatic) { this.Text = SharedResources.TransProg("~PneumaticConnectionLine"); }
            else if (line.IsElectric) { this.Text = SharedResources.TransProg("~ElectricConnectionLine"); }
            else if (line.IsHydraulic) { this.Text = SharedResources.TransProg("~HydraulicConnectionLine"); }
            else if (line.IsDigital) { this.Text = SharedResources.TransProg("~DigitalConnectionLine"); }
            else if (line.IsGrafcet) { this.Text = SharedResources.TransProg("~GrafcetConnectionLine"); }

            colorControl._f2bd1_ = new LineCtrls.ActivateCallBackDelegate(LockView);

            if (line.IsElectric)
            {
                checkBoxDisplayInTubeLists.Text = SharedResources.TransProg("~OptionDoDisplayInWiringLists");
            }

            // A line without user attributes opens on the drawing page.
            if (line.UserAttributes == null ||
                line.UserAttributes.Count < 1)
            {
                tabControlProperties.SelectedTab = tabPageDrawing;
            }

            if (!SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
            {
                labelLineStartCap.Visible = lineStartCapControl.Visible = false;
                labelLineEndCap.Visible = lineEndCapControl.Visible = false;

                // Without V6 the cap controls are hidden and the straight-line option moves up
                // into their place.
                checkBoxStraightLine.Top = lineStartCapControl.Top;
            }
        }

        /// <summary>
        /// Updates the toolbar state; skipped while locked. Plain text can be pasted only if every
        /// non-empty line has at least two tab-separated fields after leading tabs are trimmed. For
        /// example, "Name\tValue" qualifies and "Name" alone does not.
        /// </summary>
        private void CheckClipBoard()
        {
            if (locked)
            {
                return;
            }

            bool data_in_clipboard = false;
            if (Clipboard.ContainsData("FluidToolsAttributeData"))
            {
                data_in_clipboard = true;
            }
            if (!data_in_clipboard && Clipboard.ContainsText())
            {
                string clip = Clipboard.GetText();
                if (clip.Length > 0)
                {
                    data_in_clipboard = true;

                    foreach (string line in clip.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (line.TrimStart('\t').Split('\t').Length < 2)
                        {
                            data_in_clipboard = false;
                            break;
                        }
                    }
                }
            }

            toolStripButtonUserPaste.Enabled = data_in_clipboard;

            // Copy, cut and delete need a selection that is more than just the grid's new-entry
            // row.
            toolStripButtonUserCopy.Enabled = toolStripButtonUserCut.Enabled = toolStripButtonUserDelete.Enabled =
                (dataGridViewUserAttributes.SelectedRows.Count > 0 && (dataGridViewUserAttributes.SelectedRows.Count > 1 || !dataGridViewUserAttributes.SelectedRows[0].IsNewRow));

            toolStripButtonDKICopy.Enabled = toolStripButtonDKICut.Enabled = toolStripButtonDKIDelete.Enabled =
                (dataGridViewCatalogue.SelectedRows.Count > 0 && (dataGridViewCatalogue.SelectedRows.Count > 0 || !dataGridViewCatalogue.SelectedRows[0].IsNewRow));
        }

        private void toolStripButtonUserCopy_Click(object sender, EventArgs e)
        {
            if ((object)tabControlProperties.SelectedTab == tabPageUserAttributes)
            {
                FTComponent.ComponentAttribute.CopyGridRows(dataGridViewUserAttributes, true, false);
            }
            CheckClipBoard();
        }

        private void toolStripButtonUserCut_Click(object sender, EventArgs e)
        {
            if ((object)tabControlProperties.SelectedTab == tabPageUserAttributes)
            {
                FTComponent.ComponentAttribute.CopyGridRows(dataGridViewUserAttributes, true, true);
            }
            CheckClipBoard();
        }

        private void toolStripButtonUserDelete_Click(object sender, EventArgs e)
        {
            if ((object)tabControlProperties.SelectedTab == tabPageUserAttributes)
            {
                FTComponent.ComponentAttribute.CopyGridRows(dataGridViewUserAttributes, false, true);
            }
            CheckClipBoard();
        }

        /// <summary>
        /// After pasting, macro names ("~…") are evaluated and made read-only. Each cell then shows
        /// its raw Tag text again, unless that text is a macro, and is re-translated.
        /// </summary>
        private void toolStripButtonUserPaste_Click(object sender, EventArgs e)
        {
            if ((object)tabControlProperties.SelectedTab == tabPageUserAttributes)
            {
                string BaseSignalName = circ._f2efc_(prj);

                DataGridViewCellStyle style = new DataGridViewCellStyle();
                style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

                FTComponent.ComponentAttribute.PasteGridRows(dataGridViewUserAttributes);

                try
                {
                    foreach (DataGridViewRow row in dataGridViewUserAttributes.Rows)
                    {
                        if (row.Cells[0].Value is string)
                        {
                            string designation = row.Cells[0].Value.ToString();

                            if (designation.StartsWith("~"))
                            {
                                row.Cells[0].Value = SharedResources._f343d_(designation, BaseSignalName, false);
                                row.Cells[0].ReadOnly = true;
                                row.Cells[0].Style = style;
                            }
                        }

                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            try
                            {
                                if (cell.Tag != null)
                                {
                                    string cell_tag = cell.Tag as string;
                                    if (cell_tag != null &&
                                        !string.IsNullOrEmpty(cell_tag) &&
                                        !cell_tag.StartsWith("~"))
                                    {
                                        cell.Value = (string)cell.Tag;
                                        translate_cell(cell);
                                        continue;
                                    }
                                }
                                if (!cell.ReadOnly)
                                {
                                    translate_cell(cell);
                                }
                            }
                            catch
                            {}
                        }

                    }
                }
                catch
                {
                }
            }

            CheckClipBoard();
        }

        private void UserAttributes_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridViewUserAttributes.SelectedRows != null && dataGridViewUserAttributes.SelectedRows.Count == 1 && dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
            {
                toolStripButtonTextBuffer.Enabled = SharedResources.text_buffer.Count > 0;

                var Translation = SharedResources.GetTranslationIdList(circ, prj);
                if (Translation != null && Translation.ids.Count > 0)
                { toolStripButtonShowTranslationTable.Enabled = hasTranslationIds; }
                else
                { toolStripButtonShowTranslationTable.Enabled = false; }
            }
            else
            {
                toolStripButtonTextBuffer.Enabled = false;
                toolStripButtonShowTranslationTable.Enabled = false;
            }
            CheckClipBoard();
        }

        /// <summary>
        /// Editing the part number or description attribute value updates the matching text box.
        /// </summary>
        private void UserAttributes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == 1 &&
                    dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Tag is string)
                {
                    string key = (string)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Tag;
                    if (key == FTConst.DKIPartNumber)
                    {
                        textBoxPartNumber.Text = (string)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[1].Value;
                    }
                    else if (key == FTConst.DKIDescription)
                    {
                        textBoxDescription.Text = (string)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[1].Value;
                    }
                }
            }
            catch
            { }
            CheckClipBoard();
        }

        private void toolStripButtonDKICopy_Click(object sender, EventArgs e)
        {
            if ((object)tabControlProperties.SelectedTab == tabPageCatalogue)
            {
                FTComponent.ComponentAttribute.CopyGridRows(dataGridViewCatalogue, true, false);
            }
            CheckClipBoard();
        }

        private void toolStripButtonDKICut_Click(object sender, EventArgs e)
        {
            if ((object)tabControlProperties.SelectedTab == tabPageCatalogue)
            {
                FTComponent.ComponentAttribute.CopyGridRows(dataGridViewCatalogue, true, true);
            }
            CheckClipBoard();
        }

        private void toolStripButtonDKIDelete_Click(object sender, EventArgs e)
        {
            if ((object)tabControlProperties.SelectedTab == tabPageCatalogue)
            {
                FTComponent.ComponentAttribute.CopyGridRows(dataGridViewCatalogue, false, true);
            }
            CheckClipBoard();
        }

        private void DKIAttributes_SelectionChanged(object sender, EventArgs e)
        {
            CheckClipBoard();
        }

        private void DKIAttributes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            CheckClipBoard();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                FTLine line = circ._ff5a_(lineId);
                if (line == null)
                {
                    Close(); return;
                }
                SharedResources.OpenHelp(this, "dialog-line-props");
            }
            catch
            { }
        }

        /// <summary>
        /// Redirects the title-bar help button to the dialog help and cancels the default help
        /// behaviour.
        /// </summary>
        private void HelpButton_Clicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Saves pending edits first, since the search changes the line. The dialog stays locked
        /// while the search dialog is open.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);

            locked = true;

            FTLine line = circ._ff5a_(lineId);
            if (line == null)
            {
                locked = false;
                Close(); return;
            }

            string baseSignalName = circ._f2efc_(prj);

            int filterCount = 0;
            string DKIDBFilter = null;
            DKIDBFilter = line.DKI._f1c96_;
            XMLInOut.CatalogueFile[] databases = mainFrame.GetCustomDataBases(DKIDBFilter, baseSignalName, out filterCount);
            if (databases != null)
            {
                // Without a catalogue filter the filter count is treated as 0.
                if (string.IsNullOrEmpty(DKIDBFilter))
                {
                    filterCount = 0;
                }
                string symbolName = "";
                string number = "";
                circ._f2f44_(false);

                List<XMLInOut.DkiDbStruct> res_list = null;

                // Extended part-number mapping uses a different search dialog. Its results are
                // unwrapped into the same list type.
                if (SharedResources._f3369_(SharedResources._f3363_.ExtendedPartNumberMapping))
                {
                    InsertFromDkiDlg mappingDialog = new InsertFromDkiDlg(null, databases, filterCount, symbolName = line.DKI.sym_name != null ? line.DKI.sym_name : "", 0, number = textBoxPartNumber.Text, line._f34d1_?.MoName, mainFrame.libraryWindow, baseSignalName, mainFrame, null, circ, false);
                    if (mappingDialog.ShowDialog() == DialogResult.OK)
                    {
                        res_list = new List<XMLInOut.DkiDbStruct>();
                        foreach (XMLInOut.PartWithSymbols result in mappingDialog.res_list)
                        {
                            res_list.Add(result.DkiDbStruct);
                        }

                    }
                }
                else 
                {
                    InsertFromDkiDialog searchDialog = new InsertFromDkiDialog(databases, filterCount, symbolName = line.DKI.sym_name != null ? line.DKI.sym_name : "", 0, number = textBoxPartNumber.Text, null, mainFrame.libraryWindow, baseSignalName, mainFrame, null, circ);
                    if (searchDialog.ShowDialog() == DialogResult.OK)
                    { 
                        res_list = searchDialog.res_list;
                    }  
                }
                if (res_list != null)
                {
                    // The line is looked up again after the modal search, because it may have been
                    // removed meanwhile.
                    line = circ._ff5a_(lineId);
                    if (line == null)
                    {
                        locked = false;
                        Close(); return;
                    }

                    // An empty result list reports "not found"; a cancelled search (null list)
                    // says nothing.
                    if (res_list.Count > 0)
                    {
                        line._f3517_();
                        foreach (XMLInOut.DkiDbStruct dkiStruct in (List<XMLInOut.DkiDbStruct>)res_list)
                        {
                            if (line.DKI.Attributes != null)
                            {
                                line.DKI.Attributes.Clear();
                            }
                            line.WriteCatalogAttributes(dkiStruct, baseSignalName, mainFrame._f1aa9_._f22fe_);
                        }

                        textBoxPartNumber.Text = line.DKI.part_nr;
                        if (!string.IsNullOrEmpty(line.DKI.description))
                        {
                            textBoxDescription.Text = line.DKI.description;
                        }

                        SetupDKIAttributes(line.DKI);
                        SetupUserAttributes(line.UserAttributes, false);

                        tabControlProperties.SelectedTab = tabPageCatalogue;
                    }
                    else
                    {
                        MessageBox.Show(SharedResources.TransProg("~MessageProductNotFound"), "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                circ._f2f46_();
            }
            locked = false;

            CheckClipBoard();
        }

        private void checkBoxBridge_CheckedChanged(object sender, EventArgs e)
        {
            FTLine line = circ._ff5a_(lineId);
            if (line == null)
            {
                Close(); return;
            }
            // Turning the bridge on ensures a level and a link type are selected, defaulting to
            // level 1 and plug.
            panelBridge.Enabled = checkBoxBridge.Checked;
            if (checkBoxBridge.Checked)
            {
                if (comboBoxLevel.SelectedIndex < 0)
                {
                    comboBoxLevel.SelectedIndex = 0;
                }
                if (!radioButtonPlug.Checked && !radioButtonCable.Checked)
                {
                    radioButtonPlug.Checked = true;
                }
            }
        }

        /// <summary>
        /// Only plug links have a level; choosing plug with no level selects level 1.
        /// </summary>
        private void radioButtonLink_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonPlug.Checked)
            {
                labelLevel.Enabled = true;
                comboBoxLevel.Enabled = true;
                if (comboBoxLevel.SelectedIndex < 0)
                {
                    comboBoxLevel.SelectedIndex = 0;
                    return;
                }
            }
            else
            {
                labelLevel.Enabled = false;
                comboBoxLevel.Enabled = false;
            }
        }

        /// <summary>
        /// Editing starts from the raw Tag text, not the translation. For these two keys an empty
        /// value is pre-filled with "Ø", which CellEndEdit removes again if left unchanged.
        /// </summary>
        private void UserAttributes_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                if (dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null && dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is string)
                {
                    dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (string)dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
                }

                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    int i = e.RowIndex;
                    if (e.ColumnIndex == 1 &&
                        dataGridViewUserAttributes.Rows[i].Cells[0].Tag != null &&
                        string.IsNullOrEmpty((string)dataGridViewUserAttributes.Rows[i].Cells[1].Value))
                    {
                        string key = (string)dataGridViewUserAttributes.Rows[i].Cells[0].Tag;
                        if (key == FTConst.DKICableCrossSection ||
                            key == FTConst.DKITubeCrossSection)
                        {
                            dataGridViewUserAttributes.Rows[i].Cells[1].Value = "Ø";
                        }
                    }
                }

                toolStripButtonShowTranslationTable.Enabled = hasTranslationIds;

                List<string> list = SharedResources.text_buffer;
                // Suggestions come from per-attribute lists keyed by lower-case name when that
                // option is on, otherwise from shared lists. The name column uses the general name
                // list.
                if (e.ColumnIndex == 1)
                {
                    list = null;
                    if (dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value != null)
                    {
                        if (Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                        {
                            SharedResources.TextBufferAttribValue.TryGetValue(dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value.ToString().ToLower(), out list);
                        }
                        else
                        {
                            list = SharedResources._f3452_;
                        }
                    }
                }
                else if (e.ColumnIndex == 3)
                {
                    list = null;
                    if (dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value != null)
                    {
                        if (Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                        {
                            SharedResources.TextBufferAttribComment.TryGetValue(dataGridViewUserAttributes.Rows[e.RowIndex].Cells[0].Value.ToString().ToLower(), out list);
                        }
                        else
                        {
                            list = SharedResources._f3453_;
                        }
                    }
                }
                toolStripButtonTextBuffer.Enabled = list != null && list.Count > 0;
                // Grid clipboard copy is off while editing and re-enabled in CellEndEdit.
                dataGridViewUserAttributes.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            }
            catch
            { }
        }

        /// <summary>
        /// Stores the cell's raw text in its Tag and shows the translation if the grid's table has
        /// one, using the Info background. A translated description or part number also updates its
        /// text box with the raw text.
        /// </summary>
        void translate_cell(DataGridViewCell cell)
        {
            try
            {
                DataGridViewRow row = cell.OwningRow;
                bool translated = false;
                if (cell.Tag == null)
                {
                    cell.Tag = cell.Value;
                }
                if (cell.Tag != null &&
                    cell.Tag is string)
                {
                    cell.Tag = cell.Value;
                    if (dataGridViewUserAttributes.Tag != null &&
                        dataGridViewUserAttributes.Tag is SharedResources.LanguageTable)
                    {
                        SharedResources.LanguageTable info = (SharedResources.LanguageTable)dataGridViewUserAttributes.Tag;
                        if (info != null)
                        {
                            string value = (string)cell.Value;
                            if (info.id_texts.ContainsKey(value))
                            {
                                translated = true;
                                cell.Value = info.id_texts[value];
                            }
                        }
                    }
                }

                if (translated)
                {
                    cell.Style.BackColor = Color.FromKnownColor(KnownColor.Info);

                    if (row.Cells[0].Tag is string)
                    {
                        string key = (string)row.Cells[0].Tag;
                        if (key == FTConst.DKIDescription)
                        {
                            textBoxDescription.Text = (string)cell.Tag;
                        }
                        if (key == FTConst.DKIPartNumber)
                        {
                            textBoxPartNumber.Text = (string)cell.Tag;
                        }
                    }
                }
                else
                {
                    cell.Style.BackColor = dataGridViewUserAttributes.DefaultCellStyle.BackColor;
                }
            }
            catch
            { }

        }

        private void UserAttributes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    translate_cell(dataGridViewUserAttributes.Rows[e.RowIndex].Cells[e.ColumnIndex]);
                }

                toolStripButtonShowTranslationTable.Enabled = false;
                toolStripButtonTextBuffer.Enabled = false;

                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    int i = e.RowIndex;
                    // A lone "Ø" left in these value cells is cleared, so the placeholder is never
                    // saved.
                    if (e.ColumnIndex == 1 &&
                        dataGridViewUserAttributes.Rows[i].Cells[0].Tag != null &&
                        (string)dataGridViewUserAttributes.Rows[i].Cells[1].Value == "Ø")
                    {
                        string key = (string)dataGridViewUserAttributes.Rows[i].Cells[0].Tag;
                        if (key == FTConst.DKICableCrossSection ||
                            key == FTConst.DKITubeCrossSection)
                        {
                            dataGridViewUserAttributes.Rows[i].Cells[1].Value = "";
                        }
                    }
                }

                dataGridViewUserAttributes.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
            }
            catch
            { }
        }

        /// <summary>
        /// If a description row exists, only its display cell is set, and the method stops there.
        /// Otherwise ticking the box adds a read-only description row taken from the text box.
        /// </summary>
        private void checkBoxDisplayDescription_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridViewUserAttributes.Rows)
            {
                try
                {
                    if (row.Cells[0].Value != null)
                    {
                        string key = row.Cells[0].Value.ToString();
                        if (row.Cells[0].Tag != null &&
                            row.Cells[0].Tag is string)
                        {
                            key = (string)row.Cells[0].Tag;
                            if (!string.IsNullOrEmpty(key) && key == FTConst.DKIDescription)
                            {
                                row.Cells[2].Value = checkBoxDisplayDescription.Checked;
                                return;
                            }
                        }
                    }
                }
                catch
                { }
            }

            if (checkBoxDisplayDescription.Checked)
            {
                try
                {
                    DataGridViewCellStyle style = new DataGridViewCellStyle();
                    style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
                    string BaseSignalName = circ._f2efc_(prj);

                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    int RowMergeFactor = 1;
                    string name = FTConst.DKIDescription;

                    // evaluate macros
                    name = SharedResources._f343d_(name, BaseSignalName, false);
                    cell.Style = style;
                    cell.Tag = FTConst.DKIDescription;

                    cell.Value = name;

                    DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                    string value = textBoxDescription.Text;
                    cell2.Tag = value;
                    cell2.Value = value;
                    if (value != null && value.Length > 80)
                    {
                        // Height grows per started 80 characters, e.g. 200 characters → factor 3.
                        RowMergeFactor = Math.Max(RowMergeFactor, value.Length / 80 + 1);
                    }

                    DataGridViewCheckBoxCell cell3 = new DataGridViewCheckBoxCell();
                    cell3.Value = true;

                    DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                    cell4.Value = "";

                    DataGridViewRow row = new DataGridViewRow();
                    row.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                    if (RowMergeFactor > 1)
                    {
                        row.Height *= RowMergeFactor;
                    }
                    row.Cells.Add(cell);
                    row.Cells.Add(cell2);
                    row.Cells.Add(cell3);
                    row.Cells.Add(cell4);

                    dataGridViewUserAttributes.Rows.Add(row);

                    cell.ReadOnly = true;
                }
                catch
                { }
            }
        }

        private void UserAttributes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int destiny = 1752;
            string number = string.Format(@"{0}-{1}-{2}", destiny, 2 ^ destiny, 156 ^ _c273_._f45ed_);
            try
            {
                string king = _c273_.GetTeldevelInfo(number, 3);
                destiny = 0x45 - king.Substring(1).ToCharArray()[0];
            }
            catch
            { }

            if (e.RowIndex >= 0 && e.ColumnIndex == 2)
            {
                DataGridViewCell cell = ((DataGridView)sender).Rows[e.RowIndex].Cells[0];
                DataGridViewCell cell2 = ((DataGridView)sender).Rows[e.RowIndex].Cells[destiny];
                FTComponent.ComponentAttribute attribute = (FTComponent.ComponentAttribute)((DataGridView)sender).Rows[e.RowIndex].Tag;

                try
                {
                    if (attribute != null &&
                        attribute.name == FTConst.DKIDescription)
                    {
                        checkBoxDisplayDescription.Checked = cell2.Value == null || !(bool)cell2.Value;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Called both by the toolbar button and by menu items. The button path opens a pick list
        /// that suits the current column and leaves out names already in the grid. The menu-item
        /// path inserts the item text and records it in the item's tag list.
        /// </summary>
        private void toolStripButtonTextBuffer_Click(object sender, EventArgs e)
        {
            locked = true;
            try
            {
                if (!(sender is ToolStripMenuItem))
                {
                    SharedResources.text_buffer.Sort(delegate(string a, string b)
                    {
                        return string.Compare(a, b, true);
                    });
                    HashSet<string> AttribList = new HashSet<string>();

                    SharedResources.TranslationIdList search_dlg_info = new SharedResources.TranslationIdList();

                    List<string> Translation_Attrib = SharedResources.text_buffer;
                    string LabelTranslation = "~LabelAttributeName";

                    if (dataGridViewUserAttributes.CurrentCell != null)
                    {
                        if (dataGridViewUserAttributes.CurrentCell.ColumnIndex == 0)
                        {
                            foreach (DataGridViewRow row in dataGridViewUserAttributes.Rows)
                            {
                                if (row.Cells[0].Value != null)
                                {
                                    AttribList.Add(row.Cells[0].Value.ToString());
                                }
                            }
                        }
                        else
                        {
                            if (dataGridViewUserAttributes.CurrentCell.ColumnIndex == 1)
                            {
                                LabelTranslation = "~LabelAttributeValue";
                                Translation_Attrib = null;
                                if (dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value != null)
                                {
                                    if (Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                                    {
                                        SharedResources.TextBufferAttribValue.TryGetValue(dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value.ToString().ToLower(), out Translation_Attrib);
                                    }
                                    else
                                    {
                                        Translation_Attrib = SharedResources._f3452_;
                                    }
                                }
                            }
                            else if (dataGridViewUserAttributes.CurrentCell.ColumnIndex == 3)
                            {
                                LabelTranslation = "~LabelComment";
                                Translation_Attrib = null;
                                if (dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value != null)
                                {
                                    if (Options.FTOptions.AttributeSpecificValuesTextBuffer.Value)
                                    {
                                        SharedResources.TextBufferAttribComment.TryGetValue(dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.CurrentCell.RowIndex].Cells[0].Value.ToString().ToLower(), out Translation_Attrib);
                                    }
                                    else
                                    {
                                        Translation_Attrib = SharedResources._f3453_;
                                    }
                                }
                            }
                        }
                    }
                    foreach (string str in Translation_Attrib)
                    {
                        if (!AttribList.Contains(str))
                            search_dlg_info.ids.Add(str);
                    }

                    FTSearchListCtrl.SearchListDialog dlg = new FTSearchListCtrl.SearchListDialog(search_dlg_info, (ManageProductDataBase)null, LabelTranslation);
                    dlg.Text = SharedResources.TransProg("~MenuItemTextBuffer");
                    if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.str))
                    {
                        if (dataGridViewUserAttributes.EditingControl != null)
                        {
                            try
                            {
                                dataGridViewUserAttributes.EditingControl.Text = dlg.str;
                            }
                            catch
                            {
                            }
                        }
                        else if (dataGridViewUserAttributes.SelectedRows != null && dataGridViewUserAttributes.SelectedRows.Count == 1 && dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                        {
                            try
                            {
                                // With no cell being edited and only the new-entry row selected,
                                // the choice becomes a new attribute row.
                                AddUserAttributeRow(dlg.str);
                            }
                            catch
                            {

                            }
                        }
                    }
                    return;
                }

                try
                {
                    if (dataGridViewUserAttributes.EditingControl != null)
                    {
                        try
                        {
                            ToolStripMenuItem item = (ToolStripMenuItem)sender;
                            dataGridViewUserAttributes.EditingControl.Text = item.Text;
                            SharedResources._f3456_((List<string>)item.Tag, item.Text);
                        }
                        catch
                        {
                        }
                    }
                    else if (dataGridViewUserAttributes.SelectedRows != null && dataGridViewUserAttributes.SelectedRows.Count == 1 && dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                    {
                        try
                        {
                            ToolStripMenuItem item = (ToolStripMenuItem)sender;
                            AddUserAttributeRow(item.Text);
                            SharedResources._f3456_((List<string>)item.Tag, item.Text);
                        }
                        catch
                        {

                        }
                    }
                }
                catch
                { }
            }
            catch
            {
            }
            finally
            {
                locked = false;
            }
        }

        private void AddUserAttributeRow(string name)
        {
            try
            {
                DataGridViewRow row = dataGridViewUserAttributes.Rows[dataGridViewUserAttributes.Rows.Add(1)];
                row.Cells[0].Value = name;
                dataGridViewUserAttributes.ClearSelection();
                row.Selected = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows the translation table when one exists, otherwise the list of translation ids. A
        /// chosen text goes into the cell being edited, or into a new row. Any change made in the
        /// list marks the main frame changed.
        /// </summary>
        private void toolStripButtonShowTranslationTable_Click(object sender, EventArgs e)
        {
            locked = true;

            string prefix = circ._f2efb_(prj);

            SharedResources.LanguageTable trans_list = SharedResources.GetTranslationTable(circ, prj);
            if (trans_list != null)
            {

                FTSearchListCtrl.SearchListDialog dlg = new FTSearchListCtrl.SearchListDialog(trans_list, prefix, productDataBase);
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                    !string.IsNullOrEmpty(dlg.str))
                {
                    if (dataGridViewUserAttributes.EditingControl != null)
                    {
                        try
                        {
                            dataGridViewUserAttributes.EditingControl.Text = dlg.str;
                        }
                        catch
                        {
                        }
                    }
                    else if (dataGridViewUserAttributes.SelectedRows != null && dataGridViewUserAttributes.SelectedRows.Count == 1 && dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                    {
                        AddUserAttributeRow(dlg.str);
                    }
                }
                if (dlg._f52d2_)
                {
                    mainFrame.SetChangedFlag();
                }
            }
            else
            {
                SharedResources.TranslationIdList id_list = SharedResources.GetTranslationIdList(circ, prj);
                if (id_list != null)
                {
                    FTSearchListCtrl.SearchListDialog dlg = new FTSearchListCtrl.SearchListDialog(id_list, productDataBase, (string)null);
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                        !string.IsNullOrEmpty(dlg.str))
                    {
                        if (dataGridViewUserAttributes.EditingControl != null)
                        {
                            try
                            {
                                dataGridViewUserAttributes.EditingControl.Text = dlg.str;
                            }
                            catch
                            {
                            }
                        }
                        else if (dataGridViewUserAttributes.SelectedRows != null && dataGridViewUserAttributes.SelectedRows.Count == 1 && dataGridViewUserAttributes.SelectedRows[0].IsNewRow)
                        {
                            AddUserAttributeRow(dlg.str);
                        }
                    }
                    if (dlg._f52d2_)
                    {
                        mainFrame.SetChangedFlag();
                    }
                }
            }
            locked = false;
        }

        private FTComponent[] GetConnectedComponents(long componentId, FTObject.SymbolType type, bool only_free)
        {
            return circ._f19c6_(type, only_free, componentId, prj);
        }

        /// <summary>
        /// Flips the direction of the line and swaps the start and end caps in the dialog. When the
        /// main frame option is on, it re-orients attached _f35c2_ components. With enumeration on
        /// it renumbers, then applies immediately.
        /// </summary>
        private void buttonReverseDirection_Click(object sender, EventArgs e)
        {
            try
            {
                circ._f2f44_(false);

                FTLine line = circ._ff5a_(lineId);
                if (line == null)
                {
                    Close(); return;
                }

                bool swap = false;

                if (line.IsFluid)
                {
                    swap = line.GraphProps._f351f_ = !line.GraphProps._f351f_;
                }
                else
                {
                    line.Wire.Reverse();
                    swap = line.Wire._f28fd_;
                }

                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV6))
                {
                    LineEndCap startCap = lineStartCapControl.cap;
                    lineStartCapControl.cap = lineEndCapControl.cap;
                    lineEndCapControl.cap = startCap;
                }

                if (mainFrame._f1aa9_._f2581_)
                {
                    try
                    {
                        FTConnector conn1 = line.connector;
                        FTConnector conn2 = line.connector.connection;

                        if (conn1.component._f35c2_ || conn2.component._f35c2_)
                        {
                            foreach (FTConnector connector in new FTConnector[] { conn1, conn2 })
                            {
                                FTComponent complist = connector.component;
                                if (complist._f35c2_)
                                {
                                    FTComponent[] connected = GetConnectedComponents(complist.ID, FTObject.SymbolType.NA, false);
                                    Dictionary<FTComponent, bool> visited = new Dictionary<FTComponent, bool>(connected.Length);
                                    // The start connector gets the inverse of the new direction
                                    // and the far connector gets the direction itself, so both
                                    // ends agree.
                                    bool status = connector != conn1 ? swap : !swap;

                                    if (complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL ||
                                        complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR ||
                                        complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTT ||
                                        complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                    {
                                        // The connector position code picks the orientation: 4/6
                                        // give left or right, and 8/2 give top or bottom, with the
                                        // choice reversed by the direction.
                                        if (connector.GetLineDirection() == 4)
                                        {
                                            if (status)
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTL;
                                            }
                                            else
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTR;
                                            }
                                        }
                                        if (connector.GetLineDirection() == 6)
                                        {
                                            if (status)
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTR;
                                            }
                                            else
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTL;
                                            }
                                        }
                                        if (connector.GetLineDirection() == 8)
                                        {
                                            if (status)
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTT;
                                            }
                                            else
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTB;
                                            }
                                        }
                                        if (connector.GetLineDirection() == 2)
                                        {
                                            if (status)
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTB;
                                            }
                                            else
                                            {
                                                complist.GraphProps._f22f3_ = FTComponent.ComponentGraphics.TriConStyle.INTT;
                                            }
                                        }
                                    }

                                    if (complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTL ||
                                        complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTR ||
                                        complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTT ||
                                        complist.GraphProps._f22f3_ == FTComponent.ComponentGraphics.TriConStyle.INTB)
                                    {
                                        Dictionary<FTCircuit, bool> changedCircuits = new Dictionary<FTCircuit, bool>();
                                        // Propagates the new orientation through connected
                                        // components; every circuit changed this way gets its
                                        // closing call.
                                        complist.SpreadTriConStyle(connected, visited, changedCircuits, circ, prj);

                                        foreach (FTCircuit changedCircuit in changedCircuits.Keys)
                                        {
                                            changedCircuit._f2f46_();
                                        }
                                    }
                                }

                            }
                        }
                    }
                    catch
                    { }
                }

                if (checkBoxEnumerate.Checked)
                {
                    bool changed = false;
                    FTCircuit.ResolveConnectionLineEnds(circ.Components, circ, prj, ref changed, null);
                    textBoxDesignation.Text = line.GetEndsText();
                }
                circ._f2f46_();
                ButtonApply_Click(sender, e);
            }
            catch
            { }
        }



        private void checkBoxShowAllSettings_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enumeration saves the typed designation and shows the generated one read-only. With V7
        /// it also saves the designating system and sets it to None. Unchecking restores both.
        /// </summary>
        private void checkBoxEnumerate_CheckedChanged(object sender, EventArgs e)
        {
            if (locked)
            {
                return;
            }

            FTLine line = circ._ff5a_(lineId);
            if (line == null)
            {
                Close(); return;
            }

            designationControl.toggle_only = checkBoxEnumerate.Checked;

            if (checkBoxEnumerate.Checked)
            {
                line._f34f1_(circ, false, prj, false);

                bool changed = false;

                FTCircuit.ResolveConnectionLineEnds(circ.Components, circ, prj, ref changed, null);
                manualDesignation = textBoxDesignation.Text;
                circ._f2f44_(false);
                textBoxDesignation.Text = line.GetEndsText();
                circ._f2f46_();
                textBoxDesignation.Enabled = false;

                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    last_dsg_system = designationControl.DesignatingSystem;
                    designationControl.DesignatingSystem = FTComponent.DesignatingSystem.None;
                }
            }
            else
            {
                textBoxDesignation.Text = manualDesignation;
                textBoxDesignation.Enabled = true;

                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    designationControl.DesignatingSystem = last_dsg_system;
                }
            }
        }

        private bool keepDesignationSetup = false;
        private FTComponent.DesignatingSystem last_dsg_system;

        /// <summary>
        /// The handler is removed before it is added, so reused editing boxes do not get it twice.
        /// </summary>
        private void UserAttributes_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    TextBox tb = e.Control as TextBox;
                    if (tb != null)
                    {
                        tb.MouseHover -= new EventHandler(EditingTextBox_MouseHover);
                        tb.MouseHover += new EventHandler(EditingTextBox_MouseHover);
                    }
                }
            }
            catch
            {}
        }

        /// <summary>
        /// When only the "Ø" placeholder is selected, the caret moves after it and the selection is
        /// cleared.
        /// </summary>
        private void EditingTextBox_MouseHover(object sender, EventArgs e)
        {
            try
            {
                if (SharedResources._f3369_(SharedResources._f3363_.FluidDrawV7))
                {
                    IDataGridViewEditingControl idgve_control = sender as IDataGridViewEditingControl;
                    if (idgve_control != null)
                    {
                        TextBox tb = sender as TextBox;
                        if (tb != null)
                        {
                            string key = idgve_control.EditingControlDataGridView.Rows[idgve_control.EditingControlRowIndex].Cells[0].Tag as string;
                            if (key != null)
                            {
                                if (key == FTConst.DKICableCrossSection ||
                                    key == FTConst.DKITubeCrossSection)
                                {
                                    if (tb.Text == "Ø" && tb.SelectionStart == 0 && tb.SelectionLength == 1)
                                    {
                                        tb.SelectionStart = 1;
                                        tb.SelectionLength = 0;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch
            {}
        }
    }
}
