using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValdeVan.FluidTools.FlexList.Adapter;
using LineCtrls;

namespace FluidTools
{
    public partial class TablePropertiesDialog : Form
    {
        /// <summary>
        /// ID of the component this dialog edits.
        /// </summary>
        public long _f23e_
        {
            get
            {
                return component_id;
            }
        }

        #region Variables

        /// <summary>
        /// Only the ID is kept. Every handler looks the component up again and closes the dialog
        /// when it no longer exists.
        /// </summary>
        private long component_id;

        private MainFrame main_window;
        private GalriVia.FTCircuit circ;
        private GalriVia.FTProject prj;

        // Path to the template to use for this component.
        private string template;

        // Property page controls
        private List<System.Windows.Forms.TabPage> removed_pages = new List<System.Windows.Forms.TabPage>();

        /// <summary>
        /// Suppress refreshing the dialog contents when the dialog is activated.
        /// </summary>
        private bool lock_setup;

        // Font name
        public string font_name = GalriVia.SharedResources.default_font;
        public double _f241_ = 10;
        public System.Drawing.FontStyle _f242_ = FontStyle.Regular;
        public System.Drawing.Color _f243_ = Color.Black;

        public double _f2638_ = 1.0;	// Row cell line spacing scaling factor
        public double _f2639_ = 1.0;	// Column cell spacing scaling factor
        public System.Drawing.Color _f263a_ = System.Drawing.Color.Black;
        public System.Drawing.Color header_bg_color = System.Drawing.Color.LightGray;

        /// <summary>
        /// _f245_ true means right alignment and _f246_ true means bottom alignment, matching what
        /// Apply stores from the radio buttons.
        /// </summary>
        public bool _f245_;
        public bool _f246_;

        public double _f247_ = 1.0;
        public double _f248_ = 1.0;
        public double rotation;

        /// <summary>
        /// IDs of the circuits ticked at the last Apply in selected-files mode.
        /// </summary>
        public List<long> checkedCircuitIds;

        private string lang;
        private bool error;

        public bool _f263c_ = true;
        private ObjectPropertiesDialog.DialogTab selected_tab;


        #endregion


        /// <summary>
        /// Removed pages are kept so Form_FormClosed can dispose them. Once out of the tab control
        /// they are no longer children of the form, and its disposal does not reach them.
        /// </summary>
        private void HideTabPage(TabPage page)
        {
            if (tabControl1.TabPages.Contains(page))
            {
                tabControl1.TabPages.Remove(page);
                if (!removed_pages.Contains(page))
                {
                    removed_pages.Add(page);
                }
            }
        }

        public TablePropertiesDialog(MainFrame parent_wnd, GalriVia.FTCircuit ref_circ, long id, ObjectPropertiesDialog.DialogTab selected_tab = ObjectPropertiesDialog.DialogTab._e5a_)
        {
            InitializeComponent();

            // Form_Load shows this button only when the component has both a table header and
            // table rows.
            buttonExportTableDialog.Visible = false;

            GalriVia.FTComponent comp = ref_circ.FindComponent(id);
            main_window = parent_wnd;
            circ = ref_circ;
            // prj may be null; later code checks it before use.
            prj = main_window._f1456_(circ);

            // Registered with the main window; Form_FormClosed removes it again.
            main_window.minorForms.Add(this);

            component_id = id;
            this.selected_tab = selected_tab;

            // The first matching branch wins, so a cable map is tested before a cable list, and a
            // connection list is told apart as tube or wiring list by two flags. If the component
            // is not found, comp is null, the exception is swallowed here, and Form_Load closes
            // the dialog.
            try
            {
                if (comp.GraphProps.text_box.CableMap != null)
                {
                    Text = "~MenuItemDrawElectricCableMap";
                    label_TerminalStrip.Text = "~TabElectricCable";
                }
                else if (comp.GraphProps.text_box.CableList != null)
                {
                    Text = "~MenuItemDrawElectricCableList";
                }
                else if (comp.GraphProps.text_box.ConnectionList != null &&
                    comp.GraphProps.text_box._f3695_ == true)
                {
                    Text = "~MenuItemDrawPneumaticTubeList";

                    checkBox_Compact.Visible = true;
                    // Setting Checked to true raises checkBoxCompact_CheckedChanged, which sets
                    // template from the check state and draws the preview. A null stored template
                    // leaves the box unticked and template null.
                    checkBox_Compact.Checked = (comp.GraphProps.text_box.ConnectionList.template != null);
                }
                else if (comp.GraphProps.text_box.ConnectionList != null && comp.GraphProps.text_box._f3696_ == true)
                {
                    Text = "~MenuItemDrawElectricWiringList";
                }
                else if (comp.GraphProps.text_box.TerminalAssignmentDiagram != null)
                {
                    checkBox_Compact.Visible = true;
                    checkBox_Compact.Checked = (comp.GraphProps.text_box.TerminalAssignmentDiagram.template != null);
                }
            }
            catch { }

            // Translate controls in the tree
            GalriVia.SharedResources.TranslateControls(this);
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, Form_HelpButtonClicked);
        }

        private void Form_Load(object sender, EventArgs e)
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }

            string table_header = component.GetAttributeValue("~TableHeader");
            string table_rows = component.GetAttributeValue("~TableRows");
            if (!string.IsNullOrEmpty(table_header) && !string.IsNullOrEmpty(table_rows))
            {
                buttonExportTableDialog.Visible = true;
            }

            control_ColumnHeaderBg._f2bd1_ = LockView;
            epcControl_Color._f2bd1_ = LockView;

            // The appearance tab is never shown.
            HideTabPage(tabPage_Appearance);

            if (component.GraphProps.text_box.CableList != null)
            {
                label_TerminalStrip.Visible = false;
                comboBox_TerminalStrip.Visible = false;
                button_Properties.Visible = false;
            }
            else if (component.GraphProps.text_box.ConnectionList != null)
            {
                label_TerminalStrip.Visible = false;
                comboBox_TerminalStrip.Visible = false;
                button_Properties.Visible = false;
            }
            else
            {
                // The included-files tab applies only to cable lists and connection lists.
                HideTabPage(tabPage_CableList);
            }

            try
            {
                // The requested tab is honoured only for _e64_, and only while the table tab is
                // present.
                if (selected_tab == ObjectPropertiesDialog.DialogTab._e64_)
                {
                    if (tabControl1.TabPages.Contains(tabPage_Table))
                    {
                        tabControl1.SelectedTab = tabPage_Table;
                    }
                }
            }
            catch { }
        }

        private void PopulateTerminalStrips()
        {
            GalriVia.FTComponent mycomp = circ.FindComponent(component_id);
            if (mycomp == null)
            {
                Close();
                return;
            }
            comboBox_TerminalStrip.SuspendLayout();
            comboBox_TerminalStrip.Items.Clear();
            // Starts empty so a null stored name counts as none.
            string circuit = "";
            if (mycomp.GraphProps.text_box.TerminalAssignmentDiagram.text != null)
            {
                circuit = mycomp.GraphProps.text_box.TerminalAssignmentDiagram.text;
            }
            List<string> list = new List<string>();
            // Fills the list and returns the index of the stored name in it, or a negative number
            // when the name is not there.
            int selected = GalriVia.FTCircuit.GetTerminalStripDesignations(
                prj, circ, circuit, -1, list);
            foreach (string s in list)
            {
                comboBox_TerminalStrip.Items.Add(s);
            }
            // Fallback order: the stored name's index, then the stored text itself, then the first
            // entry when nothing is stored.
            if (selected >= 0)
            {
                comboBox_TerminalStrip.SelectedIndex = selected;
            }
            else if (!string.IsNullOrEmpty(circuit))
            {
                comboBox_TerminalStrip.Text = circuit;
            }
            else if (comboBox_TerminalStrip.Items.Count > 0)
            {
                comboBox_TerminalStrip.SelectedIndex = 0;
            }
            // Properties is usable only while a name is shown.
            button_Properties.Enabled = !string.IsNullOrEmpty(comboBox_TerminalStrip.Text);
            comboBox_TerminalStrip.ResumeLayout();
        }

        private void PopulateCables()
        {
            GalriVia.FTComponent mycomp = circ.FindComponent(component_id);
            if (mycomp == null)
            {
                Close();
                return;
            }
            comboBox_TerminalStrip.SuspendLayout();
            comboBox_TerminalStrip.Items.Clear();
            string circuit = "";
            if (mycomp.GraphProps.text_box.CableMap.text != null)
            {
                circuit = mycomp.GraphProps.text_box.CableMap.text;
            }
            List<string> list = new List<string>();
            int selected = GalriVia.FTCircuit.GetUniqueTerminalStripDesignations(
                prj, circ, circuit, list);
            foreach (string s in list)
            {
                comboBox_TerminalStrip.Items.Add(s);
            }
            if (selected >= 0)
            {
                comboBox_TerminalStrip.SelectedIndex = selected;
            }
            else if (!string.IsNullOrEmpty(circuit))
            {
                comboBox_TerminalStrip.Text = circuit;
            }
            else if (comboBox_TerminalStrip.Items.Count > 0)
            {
                comboBox_TerminalStrip.SelectedIndex = 0;
            }
            button_Properties.Enabled = !string.IsNullOrEmpty(comboBox_TerminalStrip.Text);
            comboBox_TerminalStrip.ResumeLayout();
        }

        private void PopulateLayerList(GalriVia.FTComponent c)
        {
            combo_Layer.SuspendLayout();
            combo_Layer.Items.Clear();
            // Any missing entry from 1 to 255 in the circuit's layer table is created here, so
            // filling the list also changes the circuit. Layer 0 is never offered.
            for (int i = 1; i < 256; ++i)
            {
                if (circ.DrawingLayers.Layers[i] == null)
                {
                    circ.DrawingLayers.Layers[i] = new GalriVia.FTCircuit.DrawingLayer();
                }

                string desc;
                if (circ.DrawingLayers.Layers[i].description != null)
                {
                    desc = circ.DrawingLayers.Layers[i].description;
                }
                else
                {
                    desc = "";
                }

                    combo_Layer.Items.Add(i.ToString() + " " + desc);
            }
            int layer = c.GraphProps.layer;
            if (layer < 0 || layer > 255)
            {
                layer = 1;
            }
            // The list holds layers 1 to 255 in order, so the index is the layer minus one; layer
            // 3 selects index 2. Stored values below 0 or above 255 fall back to layer 1.
            combo_Layer.SelectedIndex = layer - 1;
            combo_Layer.ResumeLayout();
        }

        private void PopulateIncludedFiles(GalriVia.FTCircuit.CableListSettings CD, GalriVia.FTProject prj)
        {
            if (CD != null)
            {
                cklbIncludeFiles.SuspendLayout();
                cklbIncludeFiles.Items.Clear();
                // Each radio button matches one mode: radioButtonIncludeAllFiles (all project files) with _ec3_,
                // radioButtonIncludeSelectedFiles (selected files) with _ec4_, and radioButtonIncludeThisCircuit (this circuit's components
                // only) with _ec2_. Apply maps them back the same way.
                radioButtonIncludeAllFiles.Checked = (CD.scope._f2e6c_ == GalriVia.FTCircuit.ListScope._f2e6b_._ec3_);
                radioButtonIncludeSelectedFiles.Checked = (CD.scope._f2e6c_ == GalriVia.FTCircuit.ListScope._f2e6b_._ec4_);
                radioButtonIncludeThisCircuit.Checked = (CD.scope._f2e6c_ == GalriVia.FTCircuit.ListScope._f2e6b_._ec2_);
                if (prj != null &&
                    prj.circuit_tree != null)
                {
                    foreach (GalriVia.FTCircuit circ in prj.circuit_tree)
                    {
                        if (!circ._f2daf_)
                        {
                            // In all-files mode every entry is ticked; otherwise each entry is
                            // ticked by what the stored selection reports for it. Circuits with
                            // _f2daf_ set are left out.
                            cklbIncludeFiles.Items.Add(circ, (radioButtonIncludeAllFiles.Checked ||
                                CD.scope._f2e71_(circ, prj)));
                        }
                    }
                }
                else
                {
                    // Without a project or its circuit list, the mode is forced to this circuit
                    // only and the other two options are disabled.
                    radioButtonIncludeThisCircuit.Checked = true;
                    radioButtonIncludeAllFiles.Enabled = radioButtonIncludeSelectedFiles.Enabled = false;
                }
                // The file list can be edited only in selected-files mode.
                cklbIncludeFiles.Enabled = radioButtonIncludeSelectedFiles.Checked;

                cklbIncludeFiles.ResumeLayout();
            }
        }

        private void PopulateIncludedFiles(GalriVia.FTCircuit.ConnectionListSettings TD, GalriVia.FTProject prj)
        {
            if (TD != null)
            {
                cklbIncludeFiles.SuspendLayout();
                cklbIncludeFiles.Items.Clear();
                radioButtonIncludeAllFiles.Checked = (TD.scope._f2e6c_ == GalriVia.FTCircuit.ListScope._f2e6b_._ec3_);
                radioButtonIncludeSelectedFiles.Checked = (TD.scope._f2e6c_ == GalriVia.FTCircuit.ListScope._f2e6b_._ec4_);
                radioButtonIncludeThisCircuit.Checked = (TD.scope._f2e6c_ == GalriVia.FTCircuit.ListScope._f2e6b_._ec2_);
                if (prj != null &&
                    prj.circuit_tree != null)
                {
                    foreach (GalriVia.FTCircuit circ in prj.circuit_tree)
                    {
                        if (!circ._f2daf_)
                        {
                            cklbIncludeFiles.Items.Add(circ, (radioButtonIncludeAllFiles.Checked ||
                                TD.scope._f2e71_(circ, prj)));
                        }
                    }
                }
                else
                {
                    radioButtonIncludeThisCircuit.Checked = true;
                    radioButtonIncludeAllFiles.Enabled = radioButtonIncludeSelectedFiles.Enabled = false;
                }
                cklbIncludeFiles.Enabled = radioButtonIncludeSelectedFiles.Checked;

                cklbIncludeFiles.ResumeLayout();
            }
        }

        /// <summary>
        /// Fixed en-US number format with user overrides off. Scale and rotation are always written
        /// and read with a dot as the decimal separator, whatever the Windows regional settings
        /// are.
        /// </summary>
        public static NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;

        public void SetupDialog()
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }
            // Paired with circ._f2f46_() at the end of this method; the same pair brackets Apply
            // and the Properties button.
            circ._f2f44_(false);
            GalriVia.FTCircuit.UpdateTextLinks(circ, prj, main_window._f132f_);

            SuspendLayout();
            PopulateLayerList(component);

            if (component.GraphProps.text_box.TerminalAssignmentDiagram != null)
            {
                PopulateTerminalStrips();
                font_name = component.GraphProps.text_box.TerminalAssignmentDiagram.font_name;
                _f241_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f241_;
                _f242_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f242_;
                _f243_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f243_;
                _f2638_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f2638_;
                _f2639_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f2639_;
                _f263a_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f263a_;
                header_bg_color = component.GraphProps.text_box.TerminalAssignmentDiagram.header_bg_color;
                _f245_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f245_;
                _f246_ = component.GraphProps.text_box.TerminalAssignmentDiagram._f246_;
                // Moves the lines-per-page check box to the x of the header-repeat check box and
                // shifts the number box by the same amount, which keeps their gap. With the
                // designer positions 290, 461 and 17 the shift is 273, giving 17 and 188.
                // SetupDialog runs on every activation, and from the second run on the shift is 0,
                // so the controls do not drift.
                int diff = checkBox_LinesPerPage.Left - checkBox_TableHeaderRepeat.Left;
                checkBox_LinesPerPage.Left = checkBox_TableHeaderRepeat.Left;
                numericUpDown_LinesPerPage.Left -= diff;
                // Assigning Value raises ValueChanged only when it differs from the current value,
                // and that handler ties the check box to Value > 0. The check below covers a
                // positive value that did not change. A value outside 0 to 10000 is outside the
                // control's range and throws.
                numericUpDown_LinesPerPage.Value = component.GraphProps.text_box.TerminalAssignmentDiagram._f1227_;
                if (component.GraphProps.text_box.TerminalAssignmentDiagram._f1227_ > 0)
                {
                    checkBox_LinesPerPage.Checked = true;
                }
                numericUpDown_LinesPerPage.Enabled = checkBox_LinesPerPage.Checked;
            }
            else if (component.GraphProps.text_box.CableMap != null)
            {
                PopulateCables();
                font_name = component.GraphProps.text_box.CableMap.font_name;
                _f241_ = component.GraphProps.text_box.CableMap._f241_;
                _f242_ = component.GraphProps.text_box.CableMap._f242_;
                _f243_ = component.GraphProps.text_box.CableMap._f243_;
                _f2638_ = component.GraphProps.text_box.CableMap._f2638_;
                _f2639_ = component.GraphProps.text_box.CableMap._f2639_;
                _f263a_ = component.GraphProps.text_box.CableMap._f263a_;
                header_bg_color = component.GraphProps.text_box.CableMap.header_bg_color;
                _f245_ = component.GraphProps.text_box.CableMap._f245_;
                _f246_ = component.GraphProps.text_box.CableMap._f246_;
                int diff = checkBox_LinesPerPage.Left - checkBox_TableHeaderRepeat.Left;
                checkBox_LinesPerPage.Left = checkBox_TableHeaderRepeat.Left;
                numericUpDown_LinesPerPage.Left -= diff;
                numericUpDown_LinesPerPage.Value = component.GraphProps.text_box.CableMap._f1227_;
                if (component.GraphProps.text_box.CableMap._f1227_ > 0)
                {
                    checkBox_LinesPerPage.Checked = true;
                }
                numericUpDown_LinesPerPage.Enabled = checkBox_LinesPerPage.Checked;
            }
            else if (component.GraphProps.text_box.CableList != null)
            {
                PopulateIncludedFiles(component.GraphProps.text_box.CableList, prj);
                font_name = component.GraphProps.text_box.CableList.font_name;
                _f241_ = component.GraphProps.text_box.CableList._f241_;
                _f242_ = component.GraphProps.text_box.CableList._f242_;
                _f243_ = component.GraphProps.text_box.CableList._f243_;
                _f2638_ = component.GraphProps.text_box.CableList._f2638_;
                _f2639_ = component.GraphProps.text_box.CableList._f2639_;
                _f263a_ = component.GraphProps.text_box.CableList._f263a_;
                header_bg_color = component.GraphProps.text_box.CableList.header_bg_color;
                _f245_ = component.GraphProps.text_box.CableList._f245_;
                _f246_ = component.GraphProps.text_box.CableList._f246_;
                int diff = checkBox_LinesPerPage.Left - checkBox_TableHeaderRepeat.Left;
                checkBox_LinesPerPage.Left = checkBox_TableHeaderRepeat.Left;
                numericUpDown_LinesPerPage.Left -= diff;
                numericUpDown_LinesPerPage.Value = component.GraphProps.text_box.CableList._f1227_;
                if (component.GraphProps.text_box.CableList._f1227_ > 0)
                {
                    checkBox_LinesPerPage.Checked = true;
                }
                numericUpDown_LinesPerPage.Enabled = checkBox_LinesPerPage.Checked;
            }
            else if (component.GraphProps.text_box.ConnectionList != null)
            {
                PopulateIncludedFiles(component.GraphProps.text_box.ConnectionList, prj);
                font_name = component.GraphProps.text_box.ConnectionList.font_name;
                _f241_ = component.GraphProps.text_box.ConnectionList._f241_;
                _f242_ = component.GraphProps.text_box.ConnectionList._f242_;
                _f243_ = component.GraphProps.text_box.ConnectionList._f243_;
                _f2638_ = component.GraphProps.text_box.ConnectionList._f2638_;
                _f2639_ = component.GraphProps.text_box.ConnectionList._f2639_;
                _f263a_ = component.GraphProps.text_box.ConnectionList._f263a_;
                header_bg_color = component.GraphProps.text_box.ConnectionList.header_bg_color;
                _f245_ = component.GraphProps.text_box.ConnectionList._f245_;
                _f246_ = component.GraphProps.text_box.ConnectionList._f246_;
                int diff = checkBox_LinesPerPage.Left - checkBox_TableHeaderRepeat.Left;
                checkBox_LinesPerPage.Left = checkBox_TableHeaderRepeat.Left;
                numericUpDown_LinesPerPage.Left -= diff;
                numericUpDown_LinesPerPage.Value = component.GraphProps.text_box.ConnectionList._f1227_;
                if (component.GraphProps.text_box.ConnectionList._f1227_ > 0)
                {
                    checkBox_LinesPerPage.Checked = true;
                }
                numericUpDown_LinesPerPage.Enabled = checkBox_LinesPerPage.Checked;
            }

            // The designer hides both controls; they are shown for all four table kinds.
            checkBox_LinesPerPage.Visible = numericUpDown_LinesPerPage.Visible =
                (component.GraphProps.text_box.CableList != null ||
                    component.GraphProps.text_box.ConnectionList != null ||
                    component.GraphProps.text_box.TerminalAssignmentDiagram != null ||
                    component.GraphProps.text_box.CableMap != null);

            fontDialog1.Font = GalriVia.SharedResources.GetFont(null, font_name, _f241_, _f242_);
            colorDialog1.Color = _f243_;

            // Factors are shown as whole percentages and the cast truncates, so 1.0 shows "100"
            // and 1.257 shows "125".
            textBox_TableLineSpacing.Text = String.Format("{0:D}", (int)(_f2638_ * 100));
            textBox_CellSpacing.Text = String.Format("{0:D}", (int)(_f2639_ * 100));

            // Transparent stands for no gridlines; any other colour ticks the lattice box and
            // loads the colour into its control.
            if (_f263a_ != System.Drawing.Color.Transparent)
            {
                checkBox_Lattice.Checked = true;
                epcControl_Color.color = _f263a_;
            }
            epcControl_Color.Enabled = checkBox_Lattice.Checked;
            epcControl_Color.ColorCallBack = SetGridLineColor;

            control_ColumnHeaderBg.color = header_bg_color;
            control_ColumnHeaderBg.ColorCallBack = SetColumnHeaderColor;

            _f247_ = component.GraphProps._f247_;
            _f248_ = component.GraphProps._f248_;
            rotation = component.GraphProps.rotation;

            // These two controls are always hidden in this dialog.
            groupBox_PageHeader.Visible = false;
            checkBox_TableHeaderRepeat.Visible = false;

            // Each pair of radio buttons is set from one flag, so exactly one button of each pair
            // is checked.
            radioButton_HLeft.Checked = !_f245_;
            radioButton_HRight.Checked = _f245_;
            radioButton_VTop.Checked = !_f246_;
            radioButton_VBot.Checked = _f246_;

            // Written with the same format the Apply path parses with, so 0.5 shows as "0.5" on
            // every system.
            textBox_Scale_X.Text = String.Format(_f138_, "{0:G}", _f247_);
            textBox_Scale_Y.Text = String.Format(_f138_, "{0:G}", _f248_);
            textBox_Rotation.Text = String.Format(_f138_, "{0:G}", rotation);

            ResumeLayout(false);
            PerformLayout();
            circ._f2f46_();
            DrawPreview(component);
        }

        private void DrawPreview(GalriVia.FTComponent comp)
        {
            using (PreviewBox.CreateGraphics())
            {
                try
                {
                    // The previous preview bitmap is disposed before a new one sized to the
                    // picture box is made, so repeated redraws do not pile up GDI bitmaps.
                    Bitmap bitmap = (Bitmap)PreviewBox.Image;
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    bitmap = new Bitmap(PreviewBox.ClientRectangle.Width, PreviewBox.ClientRectangle.Height);
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(Color.FromKnownColor(KnownColor.Window));
                        GalriVia.FTCircuit c2 = new GalriVia.FTCircuit(main_window._f132f_);
                        // The preview draws a clone placed in a new, separate circuit, so pending
                        // values never touch the real component before Apply.
                        GalriVia.FTComponent component = comp.Clone(true, true, true);
                        if (component.GraphProps.text_box.TerminalAssignmentDiagram != null)
                        {
                            var p4 = component.GraphProps.text_box.TerminalAssignmentDiagram;
                            p4.font_name = font_name;
                            p4._f241_ = _f241_;
                            p4._f242_ = _f242_;
                            p4._f243_ = _f243_;
                            p4._f2638_ = _f2638_;
                            p4._f2639_ = _f2639_;
                            // Gridlines are Transparent when the lattice box is unticked, the same
                            // value Apply stores, so the preview matches the applied result.
                            p4._f263a_ = checkBox_Lattice.Checked ? _f263a_ : Color.Transparent;
                            p4.header_bg_color = header_bg_color;
                            p4._f263c_ = _f263c_;
                            p4.template = template;
                        }
                        else if (component.GraphProps.text_box.CableMap != null)
                        {
                            var p5 = component.GraphProps.text_box.CableMap;
                            p5.font_name = font_name;
                            p5._f241_ = _f241_;
                            p5._f242_ = _f242_;
                            p5._f243_ = _f243_;
                            p5._f2638_ = _f2638_;
                            p5._f2639_ = _f2639_;
                            p5._f263a_ = checkBox_Lattice.Checked ? _f263a_ : Color.Transparent;
                            p5.header_bg_color = header_bg_color;
                            p5._f263c_ = _f263c_;
                        }
                        else if (component.GraphProps.text_box.CableList != null)
                        {
                            var p = component.GraphProps.text_box.CableList;
                            p.font_name = font_name;
                            p._f241_ = _f241_;
                            p._f242_ = _f242_;
                            p._f243_ = _f243_;
                            p._f2638_ = _f2638_;
                            p._f2639_ = _f2639_;
                            p._f263a_ = checkBox_Lattice.Checked ? _f263a_ : Color.Transparent;
                            p.header_bg_color = header_bg_color;
                            p._f263c_ = _f263c_;
                        }
                        else if (component.GraphProps.text_box.ConnectionList != null)
                        {
                            var p3 = component.GraphProps.text_box.ConnectionList;
                            p3.font_name = font_name;
                            p3._f241_ = _f241_;
                            p3._f242_ = _f242_;
                            p3._f243_ = _f243_;
                            p3._f2638_ = _f2638_;
                            p3._f2639_ = _f2639_;
                            p3._f263a_ = checkBox_Lattice.Checked ? _f263a_ : Color.Transparent;
                            p3.header_bg_color = header_bg_color;
                            p3._f263c_ = _f263c_;
                            p3.template = template;
                        }
                        // Origin, rotation and scale are reset so the table is drawn from the
                        // bitmap's corner at full size, whatever its placement in the drawing.
                        component.GraphProps.origin = new GalriVia.PointD(0, 0);
                        component.GraphProps.rotation = 0;
                        component.GraphProps._f247_ = component.GraphProps._f248_ = 1.0;
                        c2.Components.Add(component);
                        {
                            bool hack;
                            // The drawing call below uses the list returned here, not the one the
                            // clone was just added to.
                            c2.Components = GalriVia.FTCircuit.RunGenerationSteps(
                                c2.Components, circ, prj, null,
                                out hack,
                                null, null, null, main_window._f1aa9_._f2355_, null,
                                new FlexListAdapterFactory());
                            c2.DrawPage(graphics, -1L, new GalriVia.SizeD(0, 0),
                                1.0, false, true, (BackgroundWorker)null);
                        }
                    }
                    PreviewBox.Image = bitmap;
                }
                catch { }
            }
        }

        /// <summary>
        /// Each activation reloads every control from the stored component unless lock_setup is
        /// set. Changes made in another window show up here, and edits in this dialog that were not
        /// yet applied are replaced by the stored values.
        /// </summary>
        private void Form_Activated(object sender, EventArgs e)
        {
            try
            {
                GalriVia.FTComponent component = circ.FindComponent(component_id);
                if (component == null)
                {
                    Close();
                    return;
                }

                GalriVia.SharedResources.TranslateControls(this);

                if (!lock_setup)
                {
                    SetupDialog();
                }
                circ._ff61_();
                component.SelectObject();
                main_window.InvalidateAllViews(circ, true);
            }
            catch { }
        }

        /// <summary>
        /// Handle clicking 'OK'.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Applies, then hands focus back to the main window before closing.
            ButtonApply_Click(sender, e);
            main_window.Activate();
            Close();
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent mycomp = circ.FindComponent(component_id);
            if (mycomp == null)
            {
                Close();
                return;
            }

            circ._f2f44_(false);
            circ.SetChangedFlag();
            circ._f2fb2_(true);
            mycomp.changed = true;

            // Inverse of PopulateLayerList: index 2 is stored as layer 3.
            int nl = combo_Layer.SelectedIndex + 1;
            mycomp.GraphProps.layer = nl;

            if (mycomp.GraphProps.text_box.TerminalAssignmentDiagram != null)
            {
                var p4 = mycomp.GraphProps.text_box.TerminalAssignmentDiagram;

                // Stores the template chosen with the compact box, or null for the full layout.
                p4.template = this.template;

                // The target is looked up again only when the name changed; an unchanged name
                // keeps the stored ID. -1 is stored when no component and circuit are found for
                // the name.
                if (p4.text != comboBox_TerminalStrip.Text)
                {
                    p4.text = comboBox_TerminalStrip.Text;
                    var termasgcirc = circ;
                    var termasgcomp = main_window.FindTerminalStrip(p4.text, ref termasgcirc);
                    if (termasgcomp != null && termasgcirc != null)
                    {
                        p4.componentID = termasgcomp.ID;
                    }
                    else
                    {
                        p4.componentID = -1;
                    }
                }

                p4.font_name = font_name;
                p4._f242_ = _f242_;
                p4._f241_ = _f241_;
                p4._f243_ = _f243_;
                try
                {
                    // The box holds a percentage, so 150 becomes 1.5. A magnitude of 10 or more
                    // (1000 %) is ignored and the previous factor is kept. The parse uses the
                    // current culture, unlike the scale fields below. A parse failure on line
                    // spacing also skips the cell spacing.
                    double d = double.Parse(textBox_TableLineSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p4._f2638_ = d;
                    }
                    d = double.Parse(textBox_CellSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p4._f2639_ = d;
                    }
                }
                catch { }

                if (checkBox_Lattice.Checked)
                {
                    p4._f263a_ = epcControl_Color.color;
                }
                else
                {
                    p4._f263a_ = System.Drawing.Color.Transparent;
                }
                p4.header_bg_color = control_ColumnHeaderBg.color;
                p4._f263c_ = checkBox_TableHeaderRepeat.Checked;
                try
                {
                    p4._f245_ = radioButton_HRight.Checked;
                    p4._f246_ = radioButton_VBot.Checked;
                }
                catch { }

                try
                {
                    // 0 is stored when the box is unticked; SetupDialog ticks the box only for a
                    // positive value.
                    if (checkBox_LinesPerPage.Checked)
                    {
                        p4._f1227_ = (int)numericUpDown_LinesPerPage.Value;
                    }
                    else
                    {
                        p4._f1227_ = 0;
                    }
                }
                catch { }
            }
            else if (mycomp.GraphProps.text_box.CableMap != null)
            {
                var p6 = mycomp.GraphProps.text_box.CableMap;

                // Same rule as for the terminal assignment diagram, using the cable lookup.
                if (p6.text != comboBox_TerminalStrip.Text)
                {
                    p6.text = comboBox_TerminalStrip.Text;
                    var termasgcirc = circ;
                    var termasgcomp = main_window.FindHarness(p6.text, ref termasgcirc);
                    if (termasgcomp != null && termasgcirc != null)
                    {
                        p6.componentID = termasgcomp.ID;
                    }
                    else
                    {
                        p6.componentID = -1;
                    }
                }
                p6.font_name = font_name;
                p6._f242_ = _f242_;
                p6._f241_ = _f241_;
                p6._f243_ = _f243_;
                try
                {
                    double d = double.Parse(textBox_TableLineSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p6._f2638_ = d;
                    }
                    d = double.Parse(textBox_CellSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p6._f2639_ = d;
                    }
                }
                catch { }

                if (checkBox_Lattice.Checked)
                {
                    p6._f263a_ = epcControl_Color.color;
                }
                else
                {
                    p6._f263a_ = System.Drawing.Color.Transparent;
                }
                p6.header_bg_color = control_ColumnHeaderBg.color;
                p6._f263c_ = checkBox_TableHeaderRepeat.Checked;
                try
                {
                    p6._f245_ = radioButton_HRight.Checked;
                    p6._f246_ = radioButton_VBot.Checked;
                }
                catch { }

                try
                {
                    if (checkBox_LinesPerPage.Checked)
                    {
                        p6._f1227_ = (int)numericUpDown_LinesPerPage.Value;
                    }
                    else
                    {
                        p6._f1227_ = 0;
                    }
                }
                catch { }
            }
            else if (mycomp.GraphProps.text_box.CableList != null)
            {
                var p = mycomp.GraphProps.text_box.CableList;
                p.scope._f2e6f_();

                if (radioButtonIncludeAllFiles.Checked)
                {
                    p.scope._f2e6c_ = GalriVia.FTCircuit.ListScope._f2e6b_._ec3_;
                }
                else if (radioButtonIncludeThisCircuit.Checked)
                {
                    p.scope._f2e6c_ = GalriVia.FTCircuit.ListScope._f2e6b_._ec2_;
                }
                else
                {
                    p.scope._f2e6c_ = GalriVia.FTCircuit.ListScope._f2e6b_._ec4_;
                }
                // The ID list is rebuilt from the ticked entries only in selected-files mode. In
                // the other modes the field is stored as it stands, which is null unless an
                // earlier Apply in this dialog filled it.
                if (radioButtonIncludeSelectedFiles.Checked)
                {
                    checkedCircuitIds = new List<long>(cklbIncludeFiles.CheckedItems.Count);
                    foreach (GalriVia.FTCircuit cp in cklbIncludeFiles.CheckedItems)
                    {
                        checkedCircuitIds.Add(cp.ID);
                    }
                }
                p.scope._f2e6d_ = checkedCircuitIds;

                p.font_name = font_name;
                p._f242_ = _f242_;
                p._f241_ = _f241_;
                p._f243_ = _f243_;
                try
                {
                    double d = double.Parse(textBox_TableLineSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p._f2638_ = d;
                    }
                    d = double.Parse(textBox_CellSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p._f2639_ = d;
                    }
                }
                catch { }

                if (checkBox_Lattice.Checked)
                {
                    p._f263a_ = epcControl_Color.color;
                }
                else
                {
                    p._f263a_ = System.Drawing.Color.Transparent;
                }
                p.header_bg_color = control_ColumnHeaderBg.color;
                p._f263c_ = checkBox_TableHeaderRepeat.Checked;
                try
                {
                    p._f245_ = radioButton_HRight.Checked;
                    p._f246_ = radioButton_VBot.Checked;
                }
                catch { }

                try
                {
                    if (checkBox_LinesPerPage.Checked)
                    {
                        p._f1227_ = (int)numericUpDown_LinesPerPage.Value;
                    }
                    else
                    {
                        p._f1227_ = 0;
                    }
                }
                catch { }
            }
            else if (mycomp.GraphProps.text_box.ConnectionList != null)
            {
                var p = mycomp.GraphProps.text_box.ConnectionList;

                // For a wiring list the compact box stays hidden, so template stays null and null
                // is stored here.
                p.template = this.template;

                p.scope._f2e6f_();

                if (radioButtonIncludeAllFiles.Checked)
                {
                    p.scope._f2e6c_ = GalriVia.FTCircuit.ListScope._f2e6b_._ec3_;
                }
                else if (radioButtonIncludeThisCircuit.Checked)
                {
                    p.scope._f2e6c_ = GalriVia.FTCircuit.ListScope._f2e6b_._ec2_;
                }
                else
                {
                    p.scope._f2e6c_ = GalriVia.FTCircuit.ListScope._f2e6b_._ec4_;
                }
                if (radioButtonIncludeSelectedFiles.Checked)
                {
                    checkedCircuitIds = new List<long>(cklbIncludeFiles.CheckedItems.Count);
                    foreach (GalriVia.FTCircuit cp in cklbIncludeFiles.CheckedItems)
                    {
                        checkedCircuitIds.Add(cp.ID);
                    }
                }
                p.scope._f2e6d_ = checkedCircuitIds;

                p.font_name = font_name;
                p._f242_ = _f242_;
                p._f241_ = _f241_;
                p._f243_ = _f243_;
                try
                {
                    double d = double.Parse(textBox_TableLineSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p._f2638_ = d;
                    }
                    d = double.Parse(textBox_CellSpacing.Text) / 100.0;
                    if (Math.Abs(d) < 10.0)
                    {
                        p._f2639_ = d;
                    }
                }
                catch { }

                if (checkBox_Lattice.Checked)
                {
                    p._f263a_ = epcControl_Color.color;
                }
                else
                {
                    p._f263a_ = System.Drawing.Color.Transparent;
                }
                p.header_bg_color = control_ColumnHeaderBg.color;
                p._f263c_ = checkBox_TableHeaderRepeat.Checked;
                try
                {
                    p._f245_ = radioButton_HRight.Checked;
                    p._f246_ = radioButton_VBot.Checked;
                }
                catch { }

                try
                {
                    if (checkBox_LinesPerPage.Checked)
                    {
                        p._f1227_ = (int)numericUpDown_LinesPerPage.Value;
                    }
                    else
                    {
                        p._f1227_ = 0;
                    }
                }
                catch { }
            }

            try
            {
                // Commas become dots and parsing uses the fixed en-US format, so "1,5" and "1.5"
                // both give 1.5, while "1,000" gives 1. A failure on one field leaves that field
                // and the ones after it unchanged.
                mycomp.GraphProps._f247_ = double.Parse(textBox_Scale_X.Text.Replace(',', '.'), _f138_);
                mycomp.GraphProps._f248_ = double.Parse(textBox_Scale_Y.Text.Replace(',', '.'), _f138_);
                mycomp.GraphProps.rotation = double.Parse(textBox_Rotation.Text.Replace(',', '.'), _f138_);
            }
            catch { }

            if (prj != null)
            {
                prj.SetChangedFlag(circ);
            }
            circ._f3009_("~ActionEditComponentProperties", true, false, -1L, false, false);
            circ.ClearHighlighting();
            circ._f2f46_();
            circ._f2e58_();
            // Reloads the dialog from the component, so rejected spacing or scale input is
            // replaced by the values actually kept.
            SetupDialog();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            main_window.Activate();
            Close();
        }

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Counterpart of the Add in the constructor.
            main_window.minorForms.Remove(this);
            circ.RemoveOrphanTexts();

            // Remove any unused tab pages
            foreach (System.Windows.Forms.TabPage page in tabControl1.TabPages)
            {
                // A page that was put back into the tab control is disposed with the form, so it
                // is dropped from the list to avoid disposing it twice.
                if (removed_pages.Contains(page))
                {
                    removed_pages.Remove(page);
                }
            }
            foreach (System.Windows.Forms.TabPage page in removed_pages)
            {
                page.Dispose();
            }
        }

        private void buttonFonts_Click(object sender, EventArgs e)
        {
            // Closing the modal font dialog activates this form again. Form_Activated would then
            // call SetupDialog and reload the stored font over the one just picked. The lock
            // blocks that reload until the end of this handler.
            lock_setup = true;
            try
            {
                GalriVia.FTComponent component = circ.FindComponent(component_id);
                if (component == null)
                {
                    Close();
                    return;
                }
                if (fontDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    font_name = fontDialog1.Font.Name;
                    _f241_ = fontDialog1.Font.Size;
                    _f242_ = fontDialog1.Font.Style;
                    DrawPreview(component);
                }
            }
            catch { }
            lock_setup = false;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            lock_setup = true;
            try
            {
                GalriVia.FTComponent component = circ.FindComponent(component_id);
                if (component == null)
                {
                    Close();
                    return;
                }
                if (colorDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    _f243_ = colorDialog1.Color;
                    DrawPreview(component);
                }
            }
            catch { }
            lock_setup = false;
        }

        /// <summary>
        /// Given to both colour controls in Form_Load so they can hold the same lock while their
        /// own pickers are open.
        /// </summary>
        public void LockView(bool do_lock)
        {
            lock_setup = do_lock;
        }

        /// <summary>
        /// Callback from the gridline colour control; keeps the field in step and redraws the
        /// preview.
        /// </summary>
        public void SetGridLineColor(System.Drawing.Color color)
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }
            _f263a_ = color;
            DrawPreview(component);
        }

        /// <summary>
        /// Callback from the column-header colour control; keeps the field in step and redraws the
        /// preview.
        /// </summary>
        public void SetColumnHeaderColor(System.Drawing.Color color)
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }
            header_bg_color = color;
            DrawPreview(component);
        }

        private void checkBoxLattice_CheckedChanged(object sender, EventArgs e)
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }
            epcControl_Color.Enabled = checkBox_Lattice.Checked;
            DrawPreview(component);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            textBox_Scale_X.Text = "1";
            textBox_Scale_Y.Text = "1";
            textBox_Rotation.Text = "0";
            radioButton_HLeft.Checked = true;
            radioButton_VTop.Checked = true;
        }

        /// <summary>
        /// Applies first so the chosen name is stored before the target's own dialog opens. A cable
        /// map looks the name up with FindHarness, the other kinds with FindTerminalStrip. The lookup may replace
        /// termasgcirc with the circuit that holds the target.
        /// </summary>
        private void buttonProperties_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            GalriVia.FTComponent mycomp = circ.FindComponent(component_id);
            if (mycomp == null)
            {
                Close();
                return;
            }
            circ._f2f44_(false);
            try
            {
                GalriVia.FTCircuit termasgcirc = circ;
                GalriVia.FTComponent termasgcomp = null;
                if (mycomp.GraphProps.text_box.CableMap != null)
                {
                    termasgcomp = main_window.FindHarness(comboBox_TerminalStrip.Text, ref termasgcirc);
                }
                else
                {
                    termasgcomp = main_window.FindTerminalStrip(comboBox_TerminalStrip.Text, ref termasgcirc);
                }
                if (termasgcomp != null && termasgcirc != null)
                {
                    main_window.OpenCompPropsDlg(termasgcirc, termasgcomp, this);
                }
            }
            catch { }
            this.circ._f2f46_();
        }

        private void textBoxTableLineSpacing_TextChanged(object sender, EventArgs e)
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }
            try
            {
                // Live check of the rule Apply uses. The text turns red when it does not parse or
                // reaches 1000 %, and only a valid value updates the factor. The preview is
                // redrawn either way, using the last valid factor.
                double ds = double.Parse(textBox_TableLineSpacing.Text) / 100.0;
                if (Math.Abs(ds) < 10)
                {
                    _f2638_ = ds;
                    textBox_TableLineSpacing.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                }
                else
                {
                    textBox_TableLineSpacing.ForeColor = System.Drawing.Color.Red;
                }
            }
            catch
            {
                textBox_TableLineSpacing.ForeColor = System.Drawing.Color.Red;
            }
            DrawPreview(component);
        }

        private void textBoxCellSpacing_TextChanged(object sender, EventArgs e)
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }
            try
            {
                // Same rule as for the line spacing box.
                double ds = double.Parse(textBox_CellSpacing.Text) / 100.0;
                if (Math.Abs(ds) < 10)
                {
                    _f2639_ = ds;
                    textBox_CellSpacing.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                }
                else
                {
                    textBox_CellSpacing.ForeColor = System.Drawing.Color.Red;
                }
            }
            catch
            {
                textBox_CellSpacing.ForeColor = System.Drawing.Color.Red;
            }
            DrawPreview(component);
        }

        private void comboBoxTerminalStrip_SelectedIndexChanged(object sender, EventArgs e)
        {
            button_Properties.Enabled = !string.IsNullOrEmpty(comboBox_TerminalStrip.Text);
        }

        /// <summary>
        /// Wired to all three radio buttons, so it runs for the button being cleared and for the
        /// one being set. Outside selected-files mode the ticks follow the mode: all set for all
        /// project files, all cleared for this circuit only. A later switch to selected files
        /// starts from that state.
        /// </summary>
        private void radioButtonInclude_CheckedChanged(object sender, EventArgs e)
        {
            cklbIncludeFiles.Enabled = radioButtonIncludeSelectedFiles.Checked;
            if (!radioButtonIncludeSelectedFiles.Checked)
            {
                bool bCheckState = radioButtonIncludeAllFiles.Checked;
                for (int i = 0; i < cklbIncludeFiles.Items.Count; ++i)
                {
                    cklbIncludeFiles.SetItemChecked(i, bCheckState);
                }
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            GalriVia.FTComponent mycomp = circ.FindComponent(component_id);
            if (mycomp == null)
            {
                Close();
                return;
            }

            // The included-files tab has its own help topic, whatever the table kind.
            if (tabControl1.SelectedTab == tabPage_CableList)
            {
                GalriVia.SharedResources.OpenHelp(this, "dialog-cable-list2");
            }
            else
            {
                if (mycomp.GraphProps.text_box.TerminalAssignmentDiagram != null)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dialog-terminal-assignment-diagram");
                }
                else if (mycomp.GraphProps.text_box.CableMap != null)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dialog-cable-map");
                }
                else if (mycomp.GraphProps.text_box.CableList != null)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dialog-cable-list");
                }
                else if (mycomp.GraphProps.text_box.ConnectionList != null &&
                    mycomp.GraphProps.text_box._f3695_ == true)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dialog-tube-list");
                }
                else if (mycomp.GraphProps.text_box.ConnectionList != null && mycomp.GraphProps.text_box._f3696_ == true)
                {
                    GalriVia.SharedResources.OpenHelp(this, "dialog-wiring-list");
                }
            }
        }

        // Override the help-button behavior.
        private void Form_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops Windows Forms from entering its context-help mode; the Help
            // button's handler runs instead.
            e.Cancel = true;
            // Invoke the Help button programmatically
            buttonHelp_Click(sender, new EventArgs());
        }

        private void checkBoxLinesPerPage_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDown_LinesPerPage.Enabled = checkBox_LinesPerPage.Checked;
        }

        /// <summary>
        /// A value of 0 unticks the box; any positive value ticks it.
        /// </summary>
        private void numericUpDownLinesPerPage_ValueChanged(object sender, EventArgs e)
        {
            checkBox_LinesPerPage.Checked = (numericUpDown_LinesPerPage.Value > 0);
        }

        /// <summary>
        /// Two dialogs must both be confirmed: the file name, then the export options. The header
        /// is written only when _f235c_ is set, and always before the rows. Write errors are
        /// swallowed.
        /// </summary>
        private void ExportTable(GalriVia.FTCircuit ref_circ)
        {
            GalriVia.FTComponent component = circ.FindComponent(component_id);
            if (component == null)
            {
                Close();
                return;
            }

            if (ref_circ != null)
            {
                // Prompt for a file name
                GalriVia.UIFileDialog fd = new GalriVia.UIFileDialog(new GalriVia.XMLInOut(main_window._f132f_)._f3c82_, true, "");
                // Suggests the circuit's file name with a .txt extension.
                fd.SaveFile.FileName = Path.GetFileNameWithoutExtension(ref_circ.file_name) + ".txt";
                fd.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
                fd.SaveFile.AddExtension = true;
                fd.SaveFile.Filter = GalriVia.SharedResources.TransProg("~FileTypeTextFiles") +
                    " (*.txt;*.csv)|*.txt;*.csv|" +
                    GalriVia.SharedResources.TransProg("~FileTypeAllFiles") +
                    "|*.*";
                System.Windows.Forms.DialogResult ddr = fd.ShowDialog(this.Parent);
                string file = fd.SaveFile.FileName;
                fd.Dispose();
                this.BringToFront();

                if (ddr == System.Windows.Forms.DialogResult.OK &&
                    new CsvExportOptionsDialog(main_window._f1aa9_).ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        List<string> lines = new List<string>();
                        string table_header = component.GetAttributeValue("~TableHeader");
                        string table_rows = component.GetAttributeValue("~TableRows");
                        if (main_window._f1aa9_._f235c_)
                        {
                            AddTableLines(lines, table_header);
                        }
                        AddTableLines(lines, table_rows);
                        File.WriteAllLines(file, lines.ToArray());
                    }
                    catch { }
                }
                this.BringToFront();
            }
        }

        /// <summary>
        /// Splits the table into lines on \n, dropping empty ones, and each line into cells on tab.
        /// Every cell, the last included, is followed by the separator. With ';' and quoting on,
        /// the line "A\tB" becomes "\"A\";\"B\";".
        /// </summary>
        private void AddTableLines(List<string> lines, string table)
        {
            if (table != null)
            {
                foreach (string line in table.Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string text = "";
                    foreach (string cell in line.Split('\t'))
                    {
                        // "\r\n" is replaced before the single characters so a CR LF pair becomes
                        // one space, not two. A line ending in \r, as in CR LF text, keeps that \r
                        // as a trailing space in its last cell.
                        string cell2 = cell.Replace("\r\n", " ");
                        cell2 = cell2.Replace("\n\r", " ");
                        cell2 = cell2.Replace("\n", " ");
                        cell2 = cell2.Replace("\r", " ");
                        if (main_window._f1aa9_._f235d_)
                        {
                            text += "\"" + cell2 + "\"" + main_window._f1aa9_._f235e_.ToString();
                        }
                        else
                        {
                            text += cell2 + main_window._f1aa9_._f235e_.ToString();
                        }
                    }
                    lines.Add(text);
                }
            }
        }

        private void buttonExportTable_Click(object sender, EventArgs e)
        {
            ExportTable(circ);
        }

        /// <summary>
        /// The compact layout is a fixed template file per kind, and unticked means null. Both
        /// connection list kinds use the tube-list template.
        /// </summary>
        private void checkBoxCompact_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                GalriVia.FTComponent mycomp = circ.FindComponent(component_id);
                if (mycomp == null)
                {
                    Close();
                    return;
                }
                if (mycomp.GraphProps.text_box.TerminalAssignmentDiagram != null)
                {
                    if (checkBox_Compact.Checked)
                    {
                        template = @"terminal-assignment-diagram-simple.xml";
                    }
                    else
                    {
                        template = null;
                    }
                    DrawPreview(mycomp);
                }
                if (mycomp.GraphProps.text_box.ConnectionList != null)
                {
                    if (checkBox_Compact.Checked)
                    {
                        template = @"tube-list-simple.xml";
                    }
                    else
                    {
                        template = null;
                    }
                    DrawPreview(mycomp);
                }
            }
            catch { }
        }
    }
}
