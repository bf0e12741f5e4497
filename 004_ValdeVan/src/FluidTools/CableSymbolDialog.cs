/*
 * Shows and edits the properties of one cable symbol in a circuit: its drawing layer, whether it
 * belongs to a named cable or is free wiring, its wire rows, and which cable attributes it
 * displays as text. The dialog never holds the symbol itself; each handler looks it up again by
 * componentId and closes the form when the lookup fails. SetupDialog fills all controls from the
 * model while the updating flag is set, and ButtonApply_Click writes them all back, recording undo
 * steps for the main circuit and for any other project circuit it touches. Most actions (reverse,
 * find, new cable, cable properties) apply pending edits first and then rebuild the dialog through
 * SetupDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// Registered in mainFrame.minorForms from construction until FormClosed. The Activated event
    /// is where the controls are refreshed, so each time the form regains focus it reloads from the
    /// model, unless a reload is already running.
    /// </summary>
    public class CableSymbolDialog : Form
    {
        /// <summary>
        /// Id of the edited symbol, resolved with circ.FindComponent each time it is needed; the
        /// dialog closes itself whenever that lookup returns null.
        /// </summary>
        long componentId;
        /// <summary>
        /// Read-only access to componentId for code outside the dialog.
        /// </summary>
        public long _f23e_
        {
            get
            {
                return componentId;
            }
        }
        /// <summary>
        /// Circuit and line that keep blinking after a row click. OnTimerTick reads them, and they
        /// are cleared when the countdown runs out.
        /// </summary>
        FTCircuit highlightCircuit;
        long highlightLineId;
        Timer highlightTimer = new Timer();
        /// <summary>
        /// Ticks left in the highlight countdown; a row click resets it to 10.
        /// </summary>
        int highlightCount = 10;
        bool error;
        bool modified;
        /// <summary>
        /// updating is true while SetupDialog runs, so handlers raised by filling controls neither
        /// apply nor reload. applySucceeded is what ButtonOK_Click checks before closing.
        /// </summary>
        bool updating, applySucceeded = true;
        /// <summary>
        /// Tab requested by the opener; Load acts only on the attribute-display value.
        /// </summary>
        ObjectPropertiesDialog.DialogTab initialTab;

        GalriVia.FTProject prj;
        GalriVia.FTCircuit circ;
        MainFrame mainFrame;
        IContainer components;
        /// <summary>
        /// Shared en-US number format created with user overrides off, so its separators do not
        /// follow the machine's regional settings.
        /// </summary>
        public static NumberFormatInfo _f138_ = new CultureInfo("en-US", false).NumberFormat;

        /// <summary>
        /// Tab pages taken out of tabControl1. They are kept so they can be added back and so they
        /// are disposed at close even when they are not in the control tree.
        /// </summary>
        List<TabPage> removedTabPages = new List<TabPage>();

        public Button buttonHelp;
        public Button ButtonApply;
        public Button ButtonCancel;
        public Button ButtonOK;
        ToolStrip toolStrip4;
        ToolStripButton toolStripButton10;
        ToolStripButton toolStripButton11;
        ToolStripButton toolStripButton12;
        ToolStripSeparator toolStripSeparator9;
        ToolStripButton toolStripButton13;
        ToolStripSeparator toolStripSeparator10;
        ToolStripButton toolStripButtonWiresRowsUp;
        ToolStripButton toolStripButtonWiresRowsDown;
        ToolStripSeparator toolStripSeparator11;
        Button buttonReverseAll;
        RadioButton radioButtonCable;
        public DataGridView dataGridView;
        RadioButton radioButtonWiring;
        Button buttonCableProperties;
        CheckBox checkBoxDisplayObjectID;
        Button buttonNewCable;
        ComboBox comboBoxCable;
        ComboBox comboBoxLayer;
        Label label3;
        TextBox textBoxWiring;
        DataGridViewTextBoxColumn ColumnCircuit;
        DataGridViewTextBoxColumn ColumnPosition;
        DataGridViewTextBoxColumn ColumnObjectID;
        DataGridViewComboBoxColumn ColumnCableFrom;
        DataGridViewComboBoxColumn ColumnCableTo;
        GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn ColumnDisplay;
        DataGridViewButtonColumn ColumnFindTarget;
        Button buttonRenumber;
        NumericUpDown numericUpDownRenumber;
        CheckedListBox checkedListBoxAttributes;
        TabControl tabControl1;
        TabPage tabPage1;
        TabPage tabPage2;
        Button buttonReverseSelected;
        Button buttonReverseConnection;
        
        /// <summary>
        /// Only stores references and wires up the highlight timer; no model data is read until
        /// Load and Activated. The form adds itself to mainFrame.minorForms here and removes itself
        /// in CompProps_FormClosed.
        /// </summary>
        public CableSymbolDialog(GalriVia.FTProject project, GalriVia.FTCircuit ref_circ,
            long id, MainFrame parent_wnd, ObjectPropertiesDialog.DialogTab selected_tab)
        {
            InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(buttonHelp_CancelEvent));
            prj = project;
            circ = ref_circ;
            mainFrame = parent_wnd;
            mainFrame.minorForms.Add(this);
            componentId = id;
            initialTab = selected_tab;
            highlightTimer.Tick += new EventHandler(OnTimerTick);
            // 100 ms ticks. With a countdown starting at 10, the timer stops on the eleventh
            // counted tick, so a clicked line is re-highlighted for about 1.1 seconds.
            highlightTimer.Interval = 100;
        }

        /// <summary>
        /// One entry of a From or To combo: the connector id paired with the text shown. The grid
        /// cell holds plain strings, and the list of these choices sits in the cell's Tag so
        /// ButtonApply_Click can map the chosen text back to an id. Id -1 marks the blank entry.
        /// </summary>
        public class ConnectorChoice
        {
            public long id;
            public string designation;
            public ConnectorChoice(long Id, string Designation)
            {
                id = Id;
                designation = Designation;
            }
            /// <summary>
            /// ButtonApply_Click matches the cell text against this value, so when two connectors
            /// share a title, the first one in the list wins.
            /// </summary>
            public override string ToString()
            {
                return designation;
            }
        }
        
        /// <summary>
        /// Commits combo and checkbox edits as soon as they are made. The values read by
        /// ButtonApply_Click and by the Display column handling then already hold the new choice,
        /// without the user leaving the cell.
        /// </summary>
        void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView.IsCurrentCellDirty)
            {
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Removing a page that is not shown does nothing. Each removed page is recorded once, so
        /// CompProps_FormClosed can dispose it.
        /// </summary>
        void RemoveTabPage(TabPage page)
        {
            if (tabControl1.TabPages.Contains(page))
            {
                tabControl1.TabPages.Remove(page);
                if (!removedTabPages.Contains(page))
                {
                    removedTabPages.Add(page);
                }
            }
        }

        /// <summary>
        /// Runs once before the first Activated and only adjusts visibility; the data itself is
        /// loaded by SetupDialog from CompProps_Activated. Any exception is swallowed, so the form
        /// still opens.
        /// </summary>
        void CompProps_Load(object sender, EventArgs e)
        {
            // The tool strip holding the row-move buttons is hidden when the form loads.
            toolStrip4.Visible = false;
            try
            {
                // The Contains check restricts the selection to a page that is actually in the
                // control at this point.
                if (initialTab == ObjectPropertiesDialog.DialogTab._e62_)
                {
                    if (tabControl1.TabPages.Contains(tabPage2))
                    {
                        tabControl1.SelectedTab = tabPage2;
                    }
                }

                FTComponent comp = circ.FindComponent(componentId);
                if (comp == null)
                {
                    Close();
                    return;
                }
                // When there is no cable data, or MainWire is set, wiring mode is turned off and
                // its controls and the wires tab are hidden. The reverse-connection button takes
                // the place of the cable combo.
                if (comp.Cable == null || comp.Cable.MainWire != null)
                {
                    if (comp.Cable != null && comp.Cable.Visible)
                    {
                        comp.Cable.Visible = false;
                        comp.Cable.DefaultText = "";
                    }
                    radioButtonWiring.Visible = false;
                    textBoxWiring.Visible = false;
                	buttonReverseConnection.Left = comboBoxCable.Left;
                    if (tabControl1.TabPages.Contains(tabPage1))
                    {
                        RemoveTabPage(tabPage1);
                    }
                }
                else
                {
                    // The reverse-connection button applies only to symbols with MainWire.
                    buttonReverseConnection.Visible = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cleanup runs in this order: unregister from the main frame, drop orphan texts in the
        /// circuit, then dispose the pages that were removed.
        /// </summary>
        void CompProps_FormClosed(object sender, FormClosedEventArgs e)
        {
            mainFrame.minorForms.Remove(this);
            circ.RemoveOrphanTexts();
            // Pages that are back in the control are disposed together with the form, so they are
            // taken out of the list first to avoid disposing them twice.
            foreach (TabPage t in tabControl1.TabPages)
            {
                if (removedTabPages.Contains(t))
                {
                    removedTabPages.Remove(t);
                }
            }
            foreach (TabPage t in removedTabPages)
            {
                t.Dispose();
            }
        }

        /// <summary>
        /// Edits already written by Apply, by the reverse buttons or by a row click stay in the
        /// model; Cancel only returns focus to the main frame and closes.
        /// </summary>
        void buttonCancel_Click(object sender, EventArgs e)
        {
            mainFrame.Activate();
            Close();
        }

        /// <summary>
        /// OK is Apply followed by close. The form stays open if applySucceeded is false after the
        /// apply.
        /// </summary>
        void ButtonOK_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            if (applySucceeded)
            {
                mainFrame.Activate();
                Close();
            }
        }

        /// <summary>
        /// The help topic follows the visible tab: the attribute tab has its own topic, and every
        /// other tab shares the general one.
        /// </summary>
        void buttonHelp_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPage2)
            {
                SharedResources.OpenHelp(this, "dialog-cable-symbol-props2");
                return;
            }
            GalriVia.SharedResources.OpenHelp(this, "dialog-cable-symbol-props");
        }

        /// <summary>
        /// Handler passed to SharedResources.ReplaceHelpButton. It cancels the event and routes it
        /// to the normal help click, so both paths open the same topic.
        /// </summary>
        void buttonHelp_CancelEvent(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Fills the layer combo with layers 1 to 255, so item index i stands for layer i + 1. Null
        /// layer entries in the circuit are created along the way, which means this call changes
        /// circ.DrawingLayers.
        /// </summary>
        void PopulateLayerList()
        {
            FTComponent comp = circ.FindComponent(componentId);
            if (comp == null)
            {
                Close();
                return;
            }
            comboBoxLayer.SuspendLayout();
            comboBoxLayer.Items.Clear();
            int i;
            string desc;
            for (i = 1; i < 256; i++)
            {
                if (circ.DrawingLayers.Layers[i] == null)
                {
                    circ.DrawingLayers.Layers[i] = new FTCircuit.DrawingLayer();
                }
                desc = circ.DrawingLayers.Layers[i].description != null ? circ.DrawingLayers.Layers[i].description : "";
                comboBoxLayer.Items.Add(i.ToString() + " " + desc);
            }
            // A layer outside 0..255 is shown as layer 1. Layer 0 passes the check and gives
            // SelectedIndex -1, an empty selection; ButtonApply_Click then computes -1 + 1 and
            // writes layer 0 back. Example: layer 7 selects index 6.
            int li = comp.GraphProps.layer;
            if (li < 0 || li > 255)
            {
                li = 1;
            }
            comboBoxLayer.SelectedIndex = li - 1;
            comboBoxLayer.ResumeLayout();
        }

        /// <summary>
        /// Fills the cable combo with the designations returned by
        /// GetUniqueTerminalStripDesignations and selects the symbol's current cable name.
        /// </summary>
        void PopulateCableList()
        {
            FTComponent comp = circ.FindComponent(componentId);
            FTProject prj = mainFrame._f1456_(circ);
            if (comp == null)
            {
                Close();
                return;
            }
            comboBoxCable.SuspendLayout();
            comboBoxCable.Items.Clear();

            string val = "";
            if (comp.Cable != null && comp.Cable.DefaultText != null)
            {
                val = comp.Cable.DefaultText;
            }
            List<string> cableNames = new List<string>();
            // A non-negative result is used as the list position to select. The name search below
            // only matters when the result is negative, because only then is val written to the
            // combo Text.
            int index = FTCircuit.GetUniqueTerminalStripDesignations(prj, circ, val, cableNames);

            try
            {
                // For a symbol with MainWire set, when it is in wiring mode or has no name, the
                // shown name comes from the cable symbol found on a line of the connected
                // component. If several match, the last one found wins.
                if (comp.Cable != null && comp.Cable.MainWire != null && comp.Cable.MainWire._f19be_ > 0)
                {
                    if (comp.Cable.Visible || string.IsNullOrEmpty(val))
                    {
                        FTCircuit new_circ = circ;
                        long id = comp.Cable.MainWire.StartId;
                        // The start connector is looked up in this circuit first and then across
                        // the project. new_circ then names the circuit that holds it, and the
                        // cable lookup below uses that circuit.
                        FTConnector conn1 = circ._ff5e_(id);
                        if (conn1 == null && prj != null)
                        {
                            conn1 = prj._ff5e_(id, out new_circ);
                        }
                        if (conn1 != null)
                        {
                            foreach (FTConnector conn2 in conn1.component.GetAllConnectors())
                            {
                                if (conn2.connection != null)
                                {
                                    // A connector may carry the line itself or reach it only
                                    // through its connection; whichever is non-null supplies the
                                    // wire id passed to FindCablesByWire.
                                    FTLine line = conn2.line != null ? conn2.line : conn2.connection.line;
                                    FTComponent[] comps = new_circ.FindCablesByWire(line.ID);
                                    if (comps != null && comps.Length > 0)
                                    {
                                        val = comps[0].Cable.DefaultText;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            foreach (string s in cableNames)
            {
                comboBoxCable.Items.Add(s);
            }
            if (index >= 0)
            {
                comboBoxCable.SelectedIndex = index;
            }
            else
            {
                comboBoxCable.Text = val;
            }
            comboBoxCable.ResumeLayout();
        }

        /// <summary>
        /// Appends one grid row per wire entry of CD, reading lines from circ and connectors from
        /// circ or prj. The Tags of selected rows are added to selectedIds before clearing, so a
        /// rebuild keeps the selection. With clear false, the rows of another cable are added after
        /// the existing ones.
        /// </summary>
        void PopulateWires(FTComponent.CableInfo CD, FTCircuit circ, FTProject prj, List<long> selectedIds, bool clear)
        {
            if (CD == null)
            {
                return;
            }
            radioButtonCable.Checked = !CD.Visible;
            radioButtonWiring.Checked = CD.Visible;
            dataGridView.SuspendLayout();
            if (dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow r in dataGridView.SelectedRows)
                {
                    if (r.Tag is long)
                    {
                        selectedIds.Add((long)r.Tag);
                    }
                }
            }
            if (clear)
            {
                dataGridView.Rows.Clear();
            }

            if (CD == null || CD.wires == null) return;
            bool recalc_cable_paths = false;
            FTCircuit._f3225_(circ.Components, circ, prj, null, ref recalc_cable_paths, null);

            // Grey style for cells that cannot be edited, the same colour as the read-only
            // Position and Circuit columns.
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

            int index = 0;
            // Each row is built inside its own try, so an exception stops only that row. index is
            // incremented first, so a row that fails still uses up its position number.
            foreach (FTComponent.CableInfo.CableWireEntry loop in CD.wires)
            {
                try
                {
                    index++;
                    DataGridViewTextBoxCell cell0 = new DataGridViewTextBoxCell();
                    cell0.Value = index.ToString();
                    cell0.Tag = index;
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    FTCircuit cb = circ;
                    // The wire's line is searched only in circ, the circuit passed in. When it is
                    // not found, the row still appears, but its cells are locked below.
                    FTLine line = circ._ff5a_(loop._f19be_);
                    if (line != null && line.designation != null)
                    {
                        cell.Value = line.designation;
                        cell.Tag = line.ID;
                    }
                    DataGridViewComboBoxCell cell2 = new DataGridViewComboBoxCell();
                    List<ConnectorChoice> cell2Items = new List<ConnectorChoice>();
                    // The ids in _f34fb_ of _f34ff_ become the From choices (the To column repeats
                    // this with _f34fe_), and the candidate equal to _f110e_ is shown as the
                    // selected value.
                    if (line != null && line.Wire != null && line.Wire._f34ff_._f34fb_ != null)
                    {
                        // With two or more candidates, a blank entry with id -1 is put first so
                        // the user can clear the choice. With a single candidate there is nothing
                        // to pick, and the cell is made read-only below.
                        if (line.Wire._f34ff_._f34fb_.Length > 1)
                        {
                            string title = " ";
                            cell2.Items.Add(title);
                            cell2Items.Add(new ConnectorChoice (-1, title));
                        }
                        foreach (long target_id in line.Wire._f34ff_._f34fb_)
                        {
                            FTConnector conn = cb._ff5e_(target_id);
                            if (conn == null && prj != null)
                            {
                                conn = prj._ff5e_(target_id);
                            }
                            if (conn != null)
                            {
                                // The title is "component : connector", or just the component when
                                // the connector has no designation. Example: component X1 with
                                // connector 3 gives "X1 : 3".
                                string title = conn.designation == null ? conn.component.designation : conn.component.designation + " : " + conn.designation;
                                cell2.Items.Add(title);
                                cell2Items.Add(new ConnectorChoice(conn.ID, title));
                                // If no candidate matches _f110e_, or the matching connector
                                // cannot be found, the cell stays empty.
                                if (target_id == line.Wire._f34ff_._f110e_)
                                {
                                    cell2.Value = title;
                                }
                            }
                        }
                        // The Tag is set only when the wire had a candidate list. A null Tag marks
                        // the cell read-only below and makes ButtonApply_Click skip it.
                        cell2.Tag = cell2Items;
                    }
                    DataGridViewComboBoxCell cell3 = new DataGridViewComboBoxCell();
                    List<ConnectorChoice> cell3Items = new List<ConnectorChoice>();
                    if (line != null && line.Wire != null && line.Wire._f34fe_._f34fb_ != null)
                    {
                        if (line.Wire._f34fe_._f34fb_.Length > 1)
                        {
                            string title = " ";
                            cell3.Items.Add(title);
                            cell3Items.Add(new ConnectorChoice(-1, title));
                        }
                        foreach (long target_id in line.Wire._f34fe_._f34fb_)
                        {
                            FTConnector conn = cb._ff5e_(target_id);
                            if (conn == null && prj != null)
                            {
                                conn = prj._ff5e_(target_id);
                            }
                            if (conn != null)
                            {
                                string title = conn.designation == null ? conn.component.designation : conn.component.designation + " : " + conn.designation;
                                cell3.Items.Add(title);
                                cell3Items.Add(new ConnectorChoice(conn.ID, title));
                                if (target_id == line.Wire._f34fe_._f110e_)
                                {
                                    cell3.Value = title;
                                }
                            }
                        }
                        cell3.Tag = cell3Items;
                    }
                    // The Display checkbox mirrors the visibility of the line's _f34ef_ text, and
                    // is unchecked when that text is absent.
                    DataGridViewDisableCheckBoxCell cb_cell = new DataGridViewDisableCheckBoxCell();
                    if (line != null)
                    {
                        cb_cell.Tag = line.ID;
                        cb_cell.Value = line._f34ef_ != null && line._f34ef_.GraphProps.visible;
                        cb_cell.Enabled = true;
                    }
                    else
                    {
                        cb_cell.Value = false;
                        cb_cell.Enabled = false;
                    }
                    DataGridViewRow r = new DataGridViewRow();
                    DataGridViewButtonCell cb_cell3 = new DataGridViewButtonCell();
                    // The Find button and the checkbox carry the line id. The row Tag carries the
                    // wire entry's id and stays null when the line was not found, which makes
                    // CellClick, the reverse handlers and Apply skip the row.
                    if (line != null) cb_cell3.Value = GalriVia.SharedResources.TransProg("~ButtonFind");
                    if (line != null) cb_cell3.Tag = line.ID;
                    if (line != null) r.Tag = loop._f19be_;
                    r.Cells.Add(cell0);
                    r.Cells.Add(cell);
                    r.Cells.Add(cell2);
                    r.Cells.Add(cell3);
                    r.Cells.Add(cb_cell);
                    r.Cells.Add(cb_cell3);
                    DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                    // The last column shows circ._f2ed1_, which is the same for all rows of one
                    // call; rows appended from another cable show their own circuit's value.
                    cell4.Value = circ._f2ed1_;
                    r.Cells.Add(cell4);
                    dataGridView.Rows.Add(r);
                    // A row whose id was in selectedIds before the rebuild is selected again, so
                    // the selection follows the wire rather than its position.
                    r.Selected = selectedIds.Contains(loop._f19be_);
                    // Cells without data are locked and greyed: the designation when there is no
                    // line, the combos with no list or fewer than two entries, and Display and
                    // Find when no line was found.
                    if (cell.Tag == null)
                    {
                        cell.ReadOnly = true;
                        cell.Style = style;
                    }
                    if (cell2.Tag == null || cell2.Items.Count < 2)
                    {
                        cell2.ReadOnly = true;
                        cell2.Style = style;
                    }
                    if (cell3.Tag == null || cell3.Items.Count < 2)
                    {
                        cell3.ReadOnly = true;
                        cell3.Style = style;
                    }
                    if (cb_cell.Tag == null)
                    {
                        cb_cell.ReadOnly = true;
                        cb_cell.Style = style;
                    }
                    if (cb_cell3.Tag == null)
                    {
                        cb_cell3.ReadOnly = true;
                        cb_cell3.FlatStyle = FlatStyle.Flat;
                        cb_cell3.Style = style;
                    }
                }
                catch
                {
                }
            }
            dataGridView.ResumeLayout();
        }

        /// <summary>
        /// The checkbox list is built from the cable's attributes. CableBundleDesignation and names starting with
        /// NameValueSeparator are left out. An item is checked when this symbol already shows that attribute's
        /// text.
        /// </summary>
        void SetupUserAttributes(FTComponent.ComponentAttribute[] cable_attribs, List<FTComponent.ComponentAttribute> this_attribs)
        {
            FTComponent comp = circ.FindComponent(componentId);
            if (comp == null)
            {
                Close();
                return;
            }
            // circ._f2f44_(false) here is paired with circ._f2f46_() at the end. The
            // Close-and-return path above exits before this pair begins.
            circ._f2f44_(false);
            FTProject prj = mainFrame._f1456_(circ);

            DataGridViewCellStyle cell_style = new DataGridViewCellStyle();
            cell_style.BackColor = Color.FromKnownColor(KnownColor.ControlLight);

            circ._f2efc_(prj);
            SharedResources.GetTranslationTable(circ, prj);
            // A null attribute array leaves the list empty.
            int start = cable_attribs != null ? cable_attribs.Length : 0;
            checkedListBoxAttributes.Items.Clear();

            for (int i = 0; i < start; i++)
            {
                try
                {
                    FTComponent.ComponentAttribute attrib = cable_attribs[i];
                    // The bundle designation is skipped because its display is driven by the
                    // object ID checkbox instead. Names starting with the separator are not
                    // offered either.
                    if (attrib.name == FTConst.CableBundleDesignation ||
                        attrib.name.StartsWith(FTConst.NameValueSeparator))
                    {
                        continue;
                    }
                    // The check mark comes from this symbol's own text for the attribute, found
                    // with comp._f351a_, even though the list itself is built from the cable's
                    // attributes.
                    FTComponent cad_attr_text = comp._f351a_(attrib.name);
                    checkedListBoxAttributes.Items.Add(new AttributeListItem(attrib),
                        cad_attr_text != null && cad_attr_text.GraphProps.visible);
                }
                catch
                {
                }
            }
            circ._f2f46_();
        }

        /// <summary>
        /// List entry for one attribute. _f2e_ keeps the attribute name that ButtonApply_Click
        /// uses, and text is what the sorted list shows.
        /// </summary>
        public class AttributeListItem
        {
            public string _f2e_;
            public long _fd3e_;
            public string text;

            /// <summary>
            /// The label is _f396d_ when it is set, otherwise the raw name, with the current value
            /// appended when there is one. Example: label Length with value 5 m shows "Length (" +
            /// the translated label + " = 5 m)".
            /// </summary>
            public AttributeListItem(FTComponent.ComponentAttribute attrib)
            {
                _f2e_ = attrib.name;
                string name = attrib._f396d_;
                if (string.IsNullOrEmpty(name))
                {
                    name = attrib.name;
                }
                text = name;
                if (!string.IsNullOrEmpty(attrib.value))
                {
                    text += " (" + GalriVia.SharedResources.TransProg("~LabelCurrentAttributeValue") + " = " + attrib.value + ")";
                }

            }

            public override string ToString()
            {
                return text;
            }
        }

        /// <summary>
        /// Reloads every control from the model. The updating flag is set for the whole run and
        /// cleared in finally, also on the early Close, so handlers raised by the filling, such as
        /// radio and combo changes, do not call Apply.
        /// </summary>
        public void SetupDialog()
        {
            try
            {
                updating = true;
                FTComponent comp = circ.FindComponent(componentId);
                if (comp == null)
                {
                    Close();
                    return;
                }
                circ._f2f44_(false);
                FTProject prj = mainFrame._f1456_(circ);
                FTCircuit.UpdateTextLinks(circ, prj, mainFrame._f132f_);
                this.SuspendLayout();
                PopulateLayerList();
                PopulateCableList();
                // The wiring text box always receives DefaultText, even in cable mode where it is
                // disabled.
                this.textBoxWiring.Text = comp.Cable != null ? comp.Cable.DefaultText : "";
                // This is read after PopulateCableList, whose SelectedIndex change ticks the
                // checkbox through comboBoxCable_SelectedIndexChanged; assigning on_symbol here
                // overrides that. The box ends up checked only when the bundle designation text
                // exists, is visible and is still in circ.
                FTComponent comp_attr_view = comp._f351a_(FTConst.CableBundleDesignation);
                bool on_symbol = comp_attr_view != null
                    && comp_attr_view.GraphProps.visible
                    && circ.FindComponent(comp_attr_view.ID) != null;
                this.checkBoxDisplayObjectID.Checked = on_symbol;
                if (comp.Cable != null)
                {
                    List<long> selectedIds = new List<long>();
                    // This symbol's rows are built first with clear true, so they always start the
                    // grid. Rows of the other symbols in the same harness follow.
                    this.PopulateWires(comp.Cable, circ, prj, selectedIds, true);
                    FTCircuit cb = circ;
                    FTComponent comp2 = mainFrame.FindHarness(comp.Cable.DefaultText, ref cb);
                    if (comp2 != null && comp2._e16b_ != null)
                    {
                        foreach (FTComponent.HarnessInfo.HarnessCable cable_list in comp2._e16b_.cables)
                        {
                            // Only ids of 1 or more are followed, and this symbol itself is
                            // skipped so its wires do not appear twice.
                            if (cable_list._fd4a_ >= 1)
                            {
                                try
                                {
                                    FTCircuit cb2 = circ;
                                    FTComponent other_cable = circ.FindComponent(cable_list._fd4a_);
                                    if (other_cable == comp)
                                    {
                                        continue;
                                    }
                                    // Symbols not in circ are looked up across the project, and
                                    // their rows are filled from their own circuit cb2.
                                    if (other_cable == null && prj != null)
                                    {
                                        other_cable = prj.FindComponent(cable_list._fd4a_, out cb2);
                                    }
                                    if (other_cable != null && other_cable.Cable != null && other_cable.Cable.wires != null)
                                    {
                                        this.PopulateWires(other_cable.Cable, cb2, prj, selectedIds, false);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }

                // UpdateControls runs last, after PopulateWires has set the radio buttons, because
                // it reads radioButtonCable.Checked to decide which controls to enable.
                UpdateControls();
                this.ResumeLayout(false);
                this.PerformLayout();
                circ._f2f46_();
            }
            finally
            {
                updating = false;
            }
        }

        /// <summary>
        /// Moves every selected row up by one, as a block. Example: rows A, B, C with B and C
        /// selected: B swaps with A, giving B, A, C, then C swaps with A, giving B, C, A. Nothing
        /// happens when the first row is selected, which also keeps the index - 1 access in range.
        /// </summary>
        void toolStripButtonCableRowsMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView.Rows.Count > 1 && !dataGridView.Rows[0].Selected)
                {
                    DataGridViewRow[] rows = new DataGridViewRow[dataGridView.Rows.Count];
                    List<DataGridViewRow> selectedRows = new List<DataGridViewRow>(
                        dataGridView.SelectedRows.Count);
                    int index = 0;
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        if (dataGridView.SelectedRows.Contains(row))
                        {
                            rows[index] = rows[index - 1];
                            rows[index - 1] = row;
                            selectedRows.Add(row);
                        }
                        else
                        {
                            rows[index] = row;
                        }
                        if (++index >= rows.Length)
                        {
                            break;
                        }
                    }
                    dataGridView.SuspendLayout();
                    // The grid is cleared and refilled with the reordered row objects. Clearing
                    // drops the selection, so it is restored from selectedRows.
                    dataGridView.Rows.Clear();
                    try
                    {
                        dataGridView.Rows.AddRange(rows);
                        // The first row is deselected before restoring, so only the moved rows end
                        // up selected.
                        dataGridView.Rows[0].Selected = false;
                        foreach (DataGridViewRow row in selectedRows)
                        {
                            row.Selected = true;
                        }
                    }
                    catch
                    {
                    }
                    // Position numbers are rewritten in the new order. The model changes only on
                    // Apply, which stores the wires in grid order.
                    RenumberPositions();
                    dataGridView.ResumeLayout();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of the move-up handler, walking from the end. Example: rows A, B, C with B
        /// selected: C keeps the last slot, then B swaps with it, giving A, C, B. Nothing happens
        /// when the last row is selected.
        /// </summary>
        void toolStripButtonCableRowsMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                int count = dataGridView.Rows.Count;
                if (count > 1 && !dataGridView.Rows[count - 1].Selected)
                {
                    DataGridViewRow[] rows = new DataGridViewRow[count];
                    List<DataGridViewRow> selectedRows = new List<DataGridViewRow>(
                        dataGridView.SelectedRows.Count);
                    for (int index = count - 1; index >= 0; index--)
                    {
                        DataGridViewRow row = dataGridView.Rows[index];
                        if (dataGridView.SelectedRows.Contains(row))
                        {
                            rows[index] = rows[index + 1];
                            rows[index + 1] = row;
                            selectedRows.Add(row);
                        }
                        else
                        {
                            rows[index] = row;
                        }
                    }
                    dataGridView.SuspendLayout();
                    dataGridView.Rows.Clear();
                    try
                    {
                        dataGridView.Rows.AddRange(rows);
                        dataGridView.Rows[0].Selected = false;
                        foreach (DataGridViewRow row in selectedRows)
                        {
                            row.Selected = true;
                        }
                    }
                    catch
                    {
                    }
                    RenumberPositions();
                    dataGridView.ResumeLayout();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes 1, 2, 3 and so on into the Position column in display order. With a single row
        /// nothing is rewritten, so that row keeps its existing number.
        /// </summary>
        void RenumberPositions()
        {
            if (dataGridView.Rows.Count > 1)
            {
                int position = 1;
                foreach (DataGridViewRow r in dataGridView.Rows)
                {
                    if (r.IsNewRow)
                    {
                        continue;
                    }
                    r.Cells[0].Value = (position++).ToString();
                }
            }
        }

        /// <summary>
        /// Handling the event with an empty body stops the grid from showing its default error
        /// dialog, for example when a combo value is not among its items.
        /// </summary>
        void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Re-applies the animated highlight to the remembered line on each tick. Ticks are skipped
        /// while the circuit reports Changed or _f2f45_, and the countdown advances only on the
        /// other ticks. On the tick that stops the timer, the line was already looked up, so it is
        /// highlighted once more.
        /// </summary>
        public void OnTimerTick(object state, EventArgs myEventArgs)
        {
            try
            {
                if (highlightCircuit != null && !highlightCircuit.Changed && !highlightCircuit._f2f45_)
                {
                    FTLine line = highlightCircuit._ff5a_(highlightLineId);
                    if (highlightCount-- <= 0)
                    {
                        highlightTimer.Stop();
                        highlightCircuit = null;
                        highlightLineId = 0;
                    }
                    if (line != null)
                    {
                        line.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A click on any cell of a row with a known line highlights that line in its circuit and
        /// starts the blink timer. Clicks on headers, where an index is -1, are ignored.
        /// </summary>
        void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int rid = e.RowIndex;
                int cid = e.ColumnIndex;
                if (rid < 0 || cid < 0) return;
                DataGridViewRow r = dataGridView.Rows[rid];
                if (r.Tag != null && !r.IsNewRow)
                {
                    long line_id = (long)r.Tag;
                    FTCircuit cb = circ;
                    FTLine line = circ._ff5a_(line_id);
                    // Lines of other cable symbols may be in another circuit of the project. cb
                    // then names that circuit, and the reset, show and highlight steps all act on
                    // it.
                    if (line == null && prj != null)
                    {
                        line = prj._ff5a_(line_id, out cb);
                    }
                    if (line != null)
                    {
                        // The graphics of every component, and of every line attached to a
                        // connector, go through _f3532_ before the clicked line is given the
                        // highlight state.
                        cb._f2f44_(false);
                        foreach (FTComponent comp in cb.Components)
                        {
                            comp.GraphProps._f3532_();
                            foreach (FTConnector conn in comp.GetAllConnectors())
                            {
                                if (conn.line != null)
                                {
                                    conn.line.GraphProps._f3532_();
                                }
                            }
                        }
                        mainFrame.InvalidateAllViews(cb, false);
                        // The Find button applies pending edits before ShowCircuit is called with the
                        // line's circuit.
                        if (dataGridView.Rows[rid].Cells[cid] is DataGridViewButtonCell)
                        {
                            ButtonApply_Click(sender, e);
                            mainFrame.ShowCircuit(cb);
                        }
                        try
                        {
                            // The Display cell's ReadOnly is set from its Enabled flag on every
                            // click, so a disabled checkbox cannot be toggled.
                            if (this.dataGridView.Columns[e.ColumnIndex].Name == "ColumnDisplay")
                            {
                                DataGridViewDisableCheckBoxCell cb_cell = (DataGridViewDisableCheckBoxCell)this.dataGridView.Rows[e.RowIndex].Cells["ColumnDisplay"];
                                cb_cell.ReadOnly = !cb_cell.Enabled;
                            }
                        }
                        catch
                        {
                        }
                        // highlightCount is reset so each click restarts the countdown from 10,
                        // even while a previous highlight is still running.
                        line.GraphProps._f352f_(FTLine.LineGraphics.SpecialState.AnimatedHighlighted);
                        highlightCircuit = cb;
                        highlightLineId = line.ID;
                        highlightCount = 10;
                        highlightTimer.Start();
                        cb.SetChangedFlag();
                        cb._f2f46_();
                    }
                }
            }
            catch
            {
            }
        }

        void dataGridView1_RowEnter(object sender, DataGridViewRowEventArgs e)
        {
        }

        void dataGridView1_RowLeave(object sender, DataGridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// The Position and object ID columns sort by their text after GalriVia.FTConvert._f418a_,
        /// with null values compared as empty strings. Other columns use the grid's default
        /// comparison.
        /// </summary>
        void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Index == 0 || e.Column.Index == 1)
            {
                try
                {
                    string cab_name1 = e.CellValue1 == null ? "" : e.CellValue1.ToString();
                    string cab_name2 = e.CellValue2 == null ? "" : e.CellValue2.ToString();
                    cab_name1 = GalriVia.FTConvert._f418a_(cab_name1);
                    cab_name2 = GalriVia.FTConvert._f418a_(cab_name2);

                    e.SortResult = string.Compare(cab_name1, cab_name2);
                    e.Handled = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reverses the direction of every line in the grid, including rows that belong to other
        /// symbols of the same harness.
        /// </summary>
        void buttonReverseAll_Click(object sender, EventArgs e)
        {
            try
            {
                FTComponent comp = circ.FindComponent(componentId);
                if (comp == null)
                {
                    Close();
                    return;
                }
                if (comp.Cable != null && comp.Cable.wires != null)
                {
                    // Pending grid edits are applied first, because SetupDialog at the end
                    // rebuilds the grid from the model and would discard them.
                    ButtonApply_Click(sender, e);
                    List<FTCircuit> changedCircuits = new List<FTCircuit>();
                    List<FTCircuit> undoCircuits = new List<FTCircuit>();
                    Dictionary<FTCircuit, string> undoTexts =
                        new Dictionary<FTCircuit, string>();
                    // The undo steps follow this order: the main circuit is prepared here; other
                    // circuits go through SaveChangedAndUndo as their lines are reached; then
                    // _f3009_ runs for circ with -1 and for each other circuit with circ._f3011_;
                    // and _f2f46_ closes each one.
                    circ._f2f44_(false);
                    circ.SetChangedFlag();
                    circ._f2fb2_();
                    // A line id is looked up in circ first and then in the project, so the line
                    // may be in another circuit. That circuit is registered before its line is
                    // reversed.
                    foreach (DataGridViewRow r in dataGridView.Rows)
                    {
                        if (r.Tag != null && !r.IsNewRow)
                        {
                            long line_id = (long)r.Tag;
                            FTCircuit cb = circ;
                            FTLine line = circ._ff5a_(line_id);
                            if (line == null && prj != null)
                            {
                                line = prj._ff5a_(line_id, out cb);
                            }
                            if (line != null)
                            {
                                SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts,
                                    cb, "~ActionEditComponentProperties");
                                line.Wire.Reverse();
                            }
                        }
                    }
                    circ._f3009_("~ActionEditComponentProperties", true,
                        false, -1, false, false);
                    circ._f2f46_();
                    try
                    {
                        foreach (FTCircuit cb in undoCircuits)
                        {
                            if (undoTexts.ContainsKey(cb))
                            {
                                cb._f3009_(undoTexts[cb], true, false,
                                    circ._f3011_, false, false);
                            }
                        }
                        foreach (FTCircuit cb in changedCircuits)
                        {
                            cb._f2f46_();
                        }
                    }
                    catch
                    {
                    }
                    // The project is marked changed through circ after the undo steps, and the
                    // dialog then reloads.
                    if (prj != null)
                    {
                        prj.SetChangedFlag(circ);
                    }
                    SetupDialog();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reverses only the lines of the selected rows, wrapping each reversal in _f2f44_ and
        /// _f2f46_ on the line's own circuit. Unlike Reverse All, it does not go through
        /// SaveChangedAndUndo.
        /// </summary>
        void toolStripButtonReverseWires_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selection, nothing is applied or reloaded.
                if (dataGridView.SelectedRows.Count > 0)
                {
                    FTComponent comp = circ.FindComponent(componentId);
                    if (comp == null)
                    {
                        Close();
                        return;
                    }
                    if (comp.Cable != null && comp.Cable.wires != null)
                    {
                        ButtonApply_Click(sender, e);
                        foreach (DataGridViewRow r in dataGridView.SelectedRows)
                        {
                            if (r.Tag != null && !r.IsNewRow)
                            {
                                long line_id = (long)r.Tag;
                                FTCircuit cb = circ;
                                FTLine line = circ._ff5a_(line_id);
                                if (line == null && prj != null)
                                {
                                    line = prj._ff5a_(line_id, out cb);
                                }
                                if (line != null)
                                {
                                    cb._f2f44_(false);
                                    line.Wire.Reverse();
                                    cb._f2f46_();
                                }
                            }
                        }
                        SetupDialog();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs each time the form gets focus. It re-translates the column headers and tool strip
        /// items, reloads the controls unless a reload is already running, then selects the symbol
        /// in the circuit and redraws all views of it.
        /// </summary>
        void CompProps_Activated(object sender, EventArgs e)
        {
            try
            {
                FTComponent comp = circ.FindComponent(componentId);
                if (comp == null)
                {
                    Close();
                    return;
                }
                GalriVia.SharedResources.TransProg(this.dataGridView.Columns);
                GalriVia.SharedResources.TranslateControls(this.toolStrip4.Items);
                if (!updating)
                {
                    SetupDialog();
                }
                circ._ff61_();
                comp.SelectObject();
                mainFrame.InvalidateAllViews(circ, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Registers a circuit other than circ, once per circuit per operation, in the lists the
        /// caller later uses for undo and the closing calls. The first call for a circuit runs
        /// _f2f44_(false) and SetChangedFlag. A non-null undoText also adds the circuit to
        /// undoCircuits, keeps the first text given and runs _f2fb2_. Example: two lines in one
        /// other circuit give a single entry in each list.
        /// </summary>
        void SaveChangedAndUndo(List<FTCircuit> changedCircuits, List<FTCircuit> undoCircuits, Dictionary<FTCircuit, string> undoTexts, FTCircuit line_circ, string undoText)
        {
            // Each caller prepares circ directly, so circ is never added here.
            if (line_circ != circ)
            {
                if (!changedCircuits.Contains(line_circ))
                {
                    line_circ._f2f44_(false);
                    line_circ.SetChangedFlag();
                    changedCircuits.Add(line_circ);
                }
                // A circuit first registered with null text can still join the undo list on a
                // later call that passes text.
                if (undoText != null && !undoCircuits.Contains(line_circ))
                {
                    undoCircuits.Add(line_circ);
                    if (!undoTexts.ContainsKey(line_circ))
                    {
                        undoTexts[line_circ] = undoText;
                    }
                    line_circ._f2fb2_();
                }
            }
        }

        /// <summary>
        /// Opens the properties dialog of the cable named in the combo. Edits are applied first so
        /// that dialog sees them. Afterwards automatic data is updated and the controls, including
        /// the attribute list, are rebuilt.
        /// </summary>
        void toolStripButtonViewEditor_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            FTComponent comp = circ.FindComponent(componentId);
            if (comp == null)
            {
                Close();
                return;
            }
            circ._f2f44_(false);
            try
            {
                FTCircuit cb2 = circ;
                // FindHarness searches by the combo text, and the circuit holding the cable comes
                // back in cb2.
                FTComponent cable_comp = mainFrame.FindHarness(comboBoxCable.Text, ref cb2);
                if (cable_comp != null && cb2 != null)
                {
                    mainFrame.OpenCompPropsDlg(cb2, cable_comp, this);
                    mainFrame.UpdateAutomaticData(prj, null);
                    UpdateControls();
                }
            }
            catch
            {
            }
            circ._f2f46_();
        }

        /// <summary>
        /// Applies pending edits, then has the main frame create a new cable object. When one is
        /// created and no reload is running, the dialog reloads and the combo is set to the new
        /// designation.
        /// </summary>
        void toolStripButtonNewCable_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);
            FTComponent comp = circ.FindComponent(componentId);
            if (comp == null)
            {
                Close();
                return;
            }
            circ._f2f44_(false);
            FTComponent cable = mainFrame._f20a3_(this, prj,
                circ, FTObject.ObjectType._e16b_);
            if (!updating && cable != null)
            {
                mainFrame.UpdateAutomaticData(prj, null);
                SetupDialog();
                comboBoxCable.Text = cable.designation;
            }
            circ._f2f46_();
        }

        /// <summary>
        /// Choosing a cable turns on the object ID display and rebuilds the attribute list for that
        /// cable; nothing is written to the model until Apply.
        /// </summary>
        void comboBoxCable_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkBoxDisplayObjectID.Checked = true;
            UpdateControls();
        }

        /// <summary>
        /// Fires when the Cable radio is checked or unchecked, so switching mode in either
        /// direction is applied at once. During SetupDialog the updating flag suppresses it.
        /// </summary>
        void radioButtonCable_CheckedChanged(object sender, EventArgs e)
        {
            if (!updating)
            {
                ButtonApply_Click(sender, e);
            }
        }

        /// <summary>
        /// Sets the enabled states for the chosen mode and, in cable mode, rebuilds the attribute
        /// list and suggests the next wire number. The attribute tab is shown only while the stored
        /// symbol has Cable.Visible false.
        /// </summary>
        void UpdateControls()
        {
            FTComponent comp = circ.FindComponent(componentId);
            if (comp == null)
            {
                Close();
                return;
            }
            if (radioButtonCable.Checked)
            {
                comboBoxCable.Enabled = true;
                // Properties needs a cable name to look up.
                buttonCableProperties.Enabled = !string.IsNullOrEmpty(comboBoxCable.Text);
                buttonNewCable.Enabled = true;
                textBoxWiring.Enabled = false;
                try
                {
                    string cableText = comboBoxCable.Text;
                    FTProject prj = mainFrame._f1456_(circ);
                    FTCircuit cb = circ;
                    // The cable is searched through the main frame first and then through the
                    // project.
                    FTComponent cable_comp = mainFrame.FindHarness(comboBoxCable.Text, ref cb);
                    if (cable_comp == null && prj != null)
                    {
                        cable_comp = prj.FindHarness(comboBoxCable.Text, out cb);
                    }
                    if (cable_comp != null && cb != null)
                    {
                        SetupUserAttributes(cable_comp.AllAttributes, comp.UserAttributes);
                        // The suggested renumber start is one past the highest whole-number wire
                        // name on the other symbols of this cable. Example: names 3, 12 and A give
                        // 13. With no numeric names it is 1. Names that do not parse as int are
                        // ignored.
                        int max = 0;
                        foreach (FTComponent.HarnessInfo.HarnessCable cable_list in cable_comp._e16b_.cables)
                        {
                            if (cable_list._fd4a_ != (long)componentId)
                            {
                                FTCircuit cb2 = circ;
                                FTComponent other_cable = circ.FindComponent(cable_list._fd4a_);
                                if (other_cable == null && prj != null)
                                {
                                    other_cable = prj.FindComponent(cable_list._fd4a_, out cb2);
                                }
                                if (other_cable != null && other_cable.Cable != null && cb2 != null)
                                {
                                    foreach (FTComponent.CableInfo.CableWireEntry loop2 in other_cable.Cable.wires)
                                    {
                                        int index;
                                        if (int.TryParse(loop2.Name, out index) &&
                                            index > max)
                                        {
                                            max = index;
                                        }
                                    }
                                }
                            }
                        }
                        // If max + 1 is above the control's maximum of 999999999, setting Value
                        // throws and the catch sets 1.
                        numericUpDownRenumber.Value = max + 1;
                    }
                }
                catch
                {
                    numericUpDownRenumber.Value = 1;
                }
            }
            else
            {
                // Wiring mode always resets the suggestion to 1.
                numericUpDownRenumber.Value = 1;
                comboBoxCable.Enabled = false;
                buttonCableProperties.Enabled = false;
                buttonNewCable.Enabled = false;
                textBoxWiring.Enabled = true;
            }
            // This uses the stored Cable.Visible rather than the radio button, so the tab changes
            // only after Apply has written the mode.
            if (comp.Cable != null && comp.Cable.Visible)
            {
                if (tabControl1.TabPages.Contains(tabPage2))
                {
                    RemoveTabPage(tabPage2);
                }
            }
            else if (!tabControl1.TabPages.Contains(tabPage2))
            {
                tabControl1.TabPages.Add(tabPage2);
            }
        }

        /// <summary>
        /// Overwrites the designation column of every row with consecutive numbers starting at the
        /// spinner value. Example: value 13 with three rows gives 13, 14, 15. The names reach the
        /// lines only on Apply, where a changed text renames the line.
        /// </summary>
        void buttonRenumber_Click(object sender, EventArgs e)
        {
            int new_index = (int)numericUpDownRenumber.Value;
            foreach (DataGridViewRow r in dataGridView.Rows)
            {
                if (r.IsNewRow) continue;
                DataGridViewTextBoxCell c = (DataGridViewTextBoxCell)r.Cells[1];
                c.Value = (new_index++).ToString();
            }
        }

        /// <summary>
        /// Writes the whole dialog back to the model in one pass: wire entries and line edits from
        /// the grid, cable membership and mode, the layer, the bundle designation text, attribute
        /// texts for every symbol of the cable, and a final update per touched circuit, followed by
        /// undo steps and a reload. Most stages have their own try, so a failure in one does not
        /// stop the stages after it.
        /// </summary>
        void ButtonApply_Click(object sender, EventArgs e)
        {
            applySucceeded = true;
            FTComponent comp = circ.FindComponent(componentId);
            if (comp == null)
            {
                Close();
                return;
            }
            // The main circuit is prepared and marked changed before any edit. Other circuits are
            // registered through SaveChangedAndUndo when one of their objects is first touched.
            circ._f2f44_(false);
            circ.SetChangedFlag();
            circ._f2fb2_();
            comp.changed = true;
            comp.change_count = GalriVia.SharedResources.NewConnectId;
            // A symbol without cable data gets an empty CableInfo, so the code below can always
            // use comp.Cable.
            if (comp.Cable == null)
            {
                comp.Cable = new FTComponent.CableInfo();
            }
            FTProject prj = mainFrame._f1456_(circ);
            List<FTCircuit> changedCircuits = new List<FTCircuit>();
            List<FTCircuit> undoCircuits = new List<FTCircuit>();
            Dictionary<FTCircuit, string> undoTexts =
                new Dictionary<FTCircuit, string>();
            bool wires_changed = false;
            // The wire list is replaced, not merged. Each non-new grid row, in display order,
            // becomes one entry, so row moves and rows appended from other symbols all end up in
            // this symbol's list. A row without a Tag still adds an empty entry.
            comp.Cable.wires = new List<FTComponent.CableInfo.CableWireEntry>(dataGridView.Rows.Count);
            foreach (DataGridViewRow r in dataGridView.Rows)
            {
                try
                {
                    if (r.IsNewRow) continue;
                    DataGridViewTextBoxCell cable_name = (DataGridViewTextBoxCell)r.Cells[1];
                    FTComponent.CableInfo.CableWireEntry loop = new FTComponent.CableInfo.CableWireEntry();
                    comp.Cable.wires.Add(loop);
                    if (r.Tag != null)
                    {
                        loop._f19be_ = (long)r.Tag;
                        FTCircuit cb = circ;
                        FTLine line = circ._ff5a_(loop._f19be_);
                        if (line == null && prj != null)
                        {
                            line = prj._ff5a_(loop._f19be_, out cb);
                        }
                        if (line != null)
                        {
                            // A designation cell that differs from the line's designation renames
                            // the line. When _f34d7_ has _f39ce_ set, the name goes to
                            // _f34d7_._f39c9_; otherwise it goes to the line itself. _f2fcb_ is
                            // cleared either way, and wires_changed records the rename.
                            if (cable_name.Value != null && cable_name.Value.ToString() != line.designation)
                            {
                                wires_changed = true;
                                SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts,
                                    cb, "~ActionEditComponentProperties");
                                line._f2fcb_ = false;
                                if (line._f34d7_ != null && line._f34d7_._f39ce_)
                                {
                                    line._f34d7_._f39c9_ = cable_name.Value.ToString();
                                }
                                else
                                {
                                    line.designation = cable_name.Value.ToString();
                                }
                            }
                            // From column: the shown text is matched to a ConnectorChoice in the
                            // Tag, and only a choice whose id differs from the stored one is
                            // written. The circuit is registered with null text, so it is marked
                            // changed but enters the undo list only when another step supplies
                            // text.
                            DataGridViewComboBoxCell cell_in = (DataGridViewComboBoxCell)r.Cells[2];
                            if (cell_in.Value != null && cell_in.Tag != null)
                            {
                                foreach (ConnectorChoice item in (List<ConnectorChoice>)cell_in.Tag)
                                {
                                    if (item.ToString() == cell_in.Value.ToString() &&
                                        line.Wire._f34ff_._f110e_ != item.id)
                                    {
                                        SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts,
                                            cb, null);
                                        // A positive id sets the target id, its text and a
                                        // reference string; the blank entry with id -1 clears all
                                        // three.
                                        if (item.id > 0)
                                        {
                                            line.Wire._f34ff_._f110e_ = item.id;
                                            line.Wire._f34ff_.target = item.designation;
                                            FTConnector conn = cb._ff5e_(item.id);
                                            // A connector that is not in the line's own circuit
                                            // gets its reference built by BuildCrossPageReference. The break skips
                                            // the local "O" form below.
                                            if (conn == null && prj != null)
                                            {
                                                FTCircuit cb2;
                                                conn = prj._ff5e_(item.id, out cb2);
                                                line.Wire._f34ff_._f34fa_ =
                                                    FTCircuit.BuildCrossPageReference(prj, conn, cb2);
                                                break;
                                            }
                                            if (conn == null) break;
                                            // Local form of the reference for a connector in the
                                            // line's own circuit. Example: component id 42 gives
                                            // "O42." followed by the connector's _f2e1f_ value.
                                            line.Wire._f34ff_._f34fa_ = "O" +
                                                conn.component.ID.ToString() + "." + conn._f2e1f_;
                                        }
                                        else
                                        {
                                            line.Wire._f34ff_._f110e_ = 0;
                                            line.Wire._f34ff_.target = null;
                                            line.Wire._f34ff_._f34fa_ = null;
                                        }
                                        break;
                                    }
                                }
                            }
                            // To column, handled the same way as From but on _f34fe_.
                            DataGridViewComboBoxCell cell_in2 = (DataGridViewComboBoxCell)r.Cells[3];
                            if (cell_in2.Value != null && cell_in2.Tag != null)
                            {
                                foreach (ConnectorChoice item2 in (List<ConnectorChoice>)
                                     cell_in2.Tag)
                                {
                                    if (item2.ToString() == cell_in2.Value.ToString() &&
                                        line.Wire._f34fe_._f110e_ != item2.id)
                                    {
                                        SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts, cb, null);
                                        if (item2.id > 0)
                                        {
                                            line.Wire._f34fe_._f110e_ = item2.id;
                                            line.Wire._f34fe_.target = item2.designation;
                                            FTConnector conn = cb._ff5e_(item2.id);
                                            if (conn == null && prj != null)
                                            {
                                                FTCircuit cb2;
                                                conn = prj._ff5e_(item2.id, out cb2);
                                                line.Wire._f34fe_._f34fa_ =
                                                    FTCircuit.BuildCrossPageReference(prj, conn, cb2);
                                                break;
                                            }
                                            if (conn == null) break;
                                            line.Wire._f34fe_._f34fa_ = "O" +
                                                conn.component.ID.ToString() + "." + conn._f2e1f_;
                                        }
                                        else
                                        {
                                            line.Wire._f34fe_._f110e_ = 0;
                                            line.Wire._f34fe_.target = null;
                                            line.Wire._f34fe_._f34fa_ = null;
                                        }
                                        break;
                                    }
                                }
                            }
                            // The Display checkbox sets the visibility of the line's _f34ef_ text;
                            // a line without that text is left unchanged. A null cell value throws
                            // on the cast, and the catch skips the rest of that row.
                            DataGridViewDisableCheckBoxCell disp_cell =
                                (DataGridViewDisableCheckBoxCell)r.Cells[4];
                            if ((bool)disp_cell.Value)
                            {
                                if (line._f34ef_ != null)
                                {
                                    line._f34ef_.GraphProps.visible = true;
                                }
                            }
                            else if (line._f34ef_ != null)
                            {
                                line._f34ef_.GraphProps.visible = false;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            try
            {
                // If the symbol is stored as wiring but the Cable option is now checked, Count
                // is set to 2 before the name and mode are compared below.
                if (radioButtonCable.Checked && comp.Cable.Visible)
                {
                    comp.Cable.Count = 2;
                }
            }
            catch
            {
            }
            try
            {
                // The name compared is the combo text in cable mode and the text box in wiring
                // mode. Harness links are rebuilt only when the name or the mode differs from what
                // is stored.
                string cableName = radioButtonCable.Checked ? comboBoxCable.Text : textBoxWiring.Text;
                if (comp.Cable.DefaultText != cableName ||
                    comp.Cable.Visible != radioButtonWiring.Checked)
                {
                    comp.Cable.IsBundled = true;
                    comp.Cable.Visible = radioButtonWiring.Checked;
                    comp.Cable.DefaultText = cableName;
                    comp.SetAttribute(FTConst.CableBundleDesignation,
                        comp.Cable.DefaultText, "");
                    bool restart = false;
                    string cableRef = null;
                    // The loop runs until the lookup finds no cable that still lists this symbol.
                    // Each pass removes at most one entry, so duplicates are cleared one per pass.
                    // cableRef keeps the Name of the last entry removed, and it is reused when
                    // the new entry is added below.
                    while (!restart)
                    {
                        restart = true;
                        FTCircuit cb = circ;
                        FTComponent cable_comp = circ.FindHarnessByCable(componentId);
                        if (cable_comp == null && prj != null)
                        {
                            cable_comp = prj.FindHarnessByCable(componentId, out cb);
                        }
                        if (cable_comp != null && cb != null)
                        {
                            restart = false;
                            // cb is locked while its harness list is changed. The foreach stops
                            // after one removal, because changing a List during its own foreach
                            // throws on the next step.
                            lock (cb)
                            {
                                foreach (FTComponent.HarnessInfo.HarnessCable loop in cable_comp._e16b_.cables)
                                {
                                    if (loop._fd4a_ == componentId)
                                    {
                                        cableRef = loop.Name;
                                        SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts,
                                            cb, "~ActionEditComponentProperties");
                                        cable_comp._e16b_.cables.Remove(loop);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // With the Cable option, the symbol is re-added to the chosen cable's list
                    // using the cableRef saved above. With Wiring, the symbol is unlinked through
                    // MirrorCableAttributes with null.
                    if (radioButtonCable.Checked)
                    {
                        FTCircuit cb = circ;
                        // The new entry reuses cableRef, which stays null when no earlier entry
                        // was removed.
                        FTComponent cable_comp = mainFrame.FindHarness(comboBoxCable.Text, ref cb);
                        if (cable_comp != null && cb != null)
                        {
                            lock (cb)
                            {
                                FTComponent.HarnessInfo.HarnessCable loop =
                                    new FTComponent.HarnessInfo.HarnessCable();
                                loop._fd4a_ = componentId;
                                loop.Name = cableRef;
                                cable_comp._e16b_.cables.Add(loop);
                                FTCircuit.MirrorCableAttributes(comp, cable_comp);
                            }
                        }
                    }
                    else
                    {
                        FTCircuit.MirrorCableAttributes(comp, null);
                    }
                }
            }
            catch
            {
            }
            // The layer comes from the combo, so index 4 gives layer 5. The symbol's texts that
            // were on the old layer move with it, and texts on other layers stay put. Example:
            // changing from layer 3 to 5 moves only the texts on layer 3.
            int li = comboBoxLayer.SelectedIndex + 1;
            int li_old = comp.GraphProps.layer;
            comp.GraphProps.layer = li;
            List<FTComponent> array = comp._f351d_(false);
            if (array != null && array.Count > 0)
            {
                foreach (FTComponent text in array)
                {
                    if (text.GraphProps.layer == li_old)
                    {
                        text.GraphProps.layer = li;
                    }
                }
            }
            // The CableBundleDesignation attribute is rewritten from Text on every Apply, and the visibility
            // of its text follows the checkbox.
            try
            {
                comp.SetAttribute(
                    FTConst.CableBundleDesignation, comp.Cable.Text, "");
                // An existing designation text counts only if it is still in circ; in that case
                // only its visibility is set.
                FTComponent comp_attr_view = comp._f351a_(FTConst.CableBundleDesignation);
                if (comp_attr_view != null && circ.FindComponent(comp_attr_view.ID) != null)
                {
                    circ.FindComponent(comp_attr_view.ID).GraphProps.visible = checkBoxDisplayObjectID.Checked;
                }
                else if (checkBoxDisplayObjectID.Checked)
                {
                    bool createText = true;
                    // The text is not created when an automatic attribute display already shows
                    // ObjectID at a non-zero position.
                    foreach (FTCircuit.AutoAttributeDisplay display in circ.FindCircuitAutoAttributeDisplay(prj))
                    {
                        if (display._f2e_ == FTConst.ObjectID && !display.IsUserAttribute)
                        {
                            if (display.show && display.pos != 0)
                            {
                                createText = false;
                            }
                        }
                    }
                    if (createText)
                    {
                        // UpdateCableDesignationLabel builds a new text for the symbol, which is
                        // then added to the circuit's components.
                        FTComponent text = circ.UpdateCableDesignationLabel(comp, null);
                        circ.Components.Add(text);
                    }
                }
            }
            catch
            {
            }
            // Collects this symbol and every other symbol listed in the same harness, together
            // with the circuit each one is in. The HashSets keep each symbol and circuit once, and
            // cableCircuits maps each symbol to its circuit for the steps below.
            HashSet<FTComponent> cables = new HashSet<FTComponent>() { comp };
            HashSet<FTCircuit> circuits = new HashSet<FTCircuit>() { circ };
            Dictionary<FTComponent, FTCircuit> cableCircuits = new Dictionary<FTComponent, FTCircuit>();
            cableCircuits[comp] = circ;
            FTCircuit cb3 = circ;
            // The harness is looked up by the DefaultText just written, so after a cable change
            // this yields the new cable's member list.
            FTComponent comp2 = mainFrame.FindHarness(comp.Cable.DefaultText, ref cb3);
            if (comp2 != null && comp2._e16b_ != null)
            {
                foreach (FTComponent.HarnessInfo.HarnessCable cable_list in comp2._e16b_.cables)
                {
                    if (cable_list._fd4a_ >= 1)
                    {
                        try
                        {
                            FTCircuit cb4 = circ;
                            FTComponent other_cable = circ.FindComponent(cable_list._fd4a_);
                            if (other_cable == null && prj != null)
                            {
                                other_cable = prj.FindComponent(cable_list._fd4a_, out cb4);
                            }
                            if (other_cable != null)
                            {
                                cables.Add(other_cable);
                                circuits.Add(cb4);
                                cableCircuits[other_cable] = cb4;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // For each attribute in the list, the check state is applied to every collected symbol
            // that has a value for it. An existing text in that symbol's circuit gets its
            // visibility set; otherwise a new text is created, but only when the item is checked.
            try
            {
                for (int i = 0; i < checkedListBoxAttributes.Items.Count; i++)
                {
                    string attrName = ((AttributeListItem)checkedListBoxAttributes.Items[i])._f2e_;
                    foreach (FTComponent comp1 in cables)
                    {
                        FTCircuit cb5 = cableCircuits[comp1];
                        string val = comp1.GetAttributeValue(attrName);
                        if (val != null)
                        {
                            bool value = checkedListBoxAttributes.GetItemChecked(i);
                            FTComponent text = comp1._f351a_(attrName);
                            SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts,
                                cb5, "~ActionEditComponentProperties");
                            // A text that is on the symbol but not found in its circuit counts as
                            // absent, so a checked item creates a new one.
                            if (text != null && cb5.FindComponent(text.ID) != null)
                            {
                                cb5.FindComponent(text.ID).GraphProps.visible = value;
                            }
                            else if (value)
                            {
                                FTComponent.ComponentGraphics.TextAlignHor hAlign = FTComponent.ComponentGraphics.TextAlignHor.Center;
                                FTComponent.ComponentGraphics.TextAlignVer vAlign = FTComponent.ComponentGraphics.TextAlignVer.Top;
                                text = new FTComponent(FTObject.ObjectType.Text, comp1._f397e_, false);
                                // The new text is a 10 by 10 box, centred horizontally and aligned
                                // to the top, in black, positioned by comp1._f353c_ with fixed
                                // arguments.
                                text.GraphProps.origin = comp1._f353c_(0.1, 1, 0, 10, 0, 1);
                                text.GraphProps.extent.Width = 10.0;
                                text.GraphProps.extent.Height = 10.0;
                                // The new text goes on the symbol's layer when _f2e4b_ is set, and
                                // otherwise on currentLayer.
                                text.GraphProps.layer = cb5.DrawingLayers._f2e4b_ ?
                                    comp1.GraphProps.layer : cb5.DrawingLayers.currentLayer;
                                // The content is the designation and the attribute name joined by
                                // a dot, for example W1.Length for symbol W1. LinkIds holds the
                                // single id from comp1._f351b_ for the attribute, and the text is
                                // then stored on the symbol through _f34ed_.
                                text.GraphProps.text_box = new FTComponent.ComponentGraphics.FTTextBox(
                                    new string[1] { comp1.designation + "." + attrName },
                                    FTComponent.ComponentGraphics.FTTextBox.TextFontCategory._e199_, 0,
                                    Color.Black, hAlign, vAlign,
                                    FTComponent.ComponentGraphics.FTTextBox.TextType._e191_);
                                text.GraphProps.text_box.LinkIds = new long[1]
                                {     
                                    comp1._f351b_(attrName)
                                };
                                cb5.Components.Add(text);
                                comp1._f34ed_(attrName, text);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            if (prj != null)
            {
                prj.SetChangedFlag(circ);
            }
            // After a rename, _f19be_ of every wire entry of the collected symbols is set to 0,
            // including this symbol's new list. This runs after the renames above, which used
            // those ids to find the lines.
            if (wires_changed)
            {
                try
                {
                    foreach (FTComponent comp1 in cables)
                    {
                        if (comp1 != comp && comp1.Cable != null && comp1.Cable.wires != null)
                        {
                            foreach (FTComponent.CableInfo.CableWireEntry loop in comp1.Cable.wires)
                            {
                                loop._f19be_ = 0;
                            }
                        }
                    }
                    for (int i = 0; i < comp.Cable.wires.Count; i++)
                    {
                        comp.Cable.wires[i]._f19be_ = 0;
                    }
                }
                catch
                {
                }
            }
            // When the object ID display is off, ObjectID is passed as hidden to _f2fd9_. When it
            // is on, null is passed.
            HashSet<string> hiddenAttributes;
            if (!checkBoxDisplayObjectID.Checked)
            {
                hiddenAttributes = new HashSet<string>();
                hiddenAttributes.Add(FTConst.ObjectID);
            }
            else
            {
                hiddenAttributes = null;
            }
            // Each touched circuit gets a single _f2fd9_ call with only the collected symbols that
            // are in it, and is then registered for undo. The bundle designation text of each of
            // those symbols, found anywhere in the project, follows the checkbox. With no project
            // the lookup throws, and the catch ends the symbol loop with the symbols gathered so
            // far.
            foreach (FTCircuit cb5 in circuits)
            {
                List<FTComponent> components = new List<FTComponent>();
                try
                {
                    foreach (FTComponent comp1 in cables)
                    {
                        if (cableCircuits[comp1] == cb5)
                        {
                            components.Add(comp1);
                            FTComponent comp_attr_view = comp1._f351a_(FTConst.CableBundleDesignation);
                            FTCircuit attr_circ;
                            if (comp_attr_view != null && prj.FindComponent(comp_attr_view.ID, out attr_circ) != null)
                            {
                                attr_circ.FindComponent(comp_attr_view.ID).GraphProps.visible = checkBoxDisplayObjectID.Checked;
                            }
                        }
                    }
                }
                catch
                {
                }
                cb5._f2fd9_(new FTCircuit.ComponentList<FTComponent>(components.ToArray()),
                    prj, true, true, false, false, hiddenAttributes, false);
                SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts,
                    cb5, "~ActionEditComponentProperties");
            }
            // Undo is written for circ first with -1, then for each other circuit with
            // circ._f3011_, the same order as the reverse handlers. Each other circuit then gets
            // its _f2f46_ call.
            circ._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
            circ.ClearHighlighting();
            circ._f2f46_();
            try
            {
                foreach (FTCircuit cb5 in undoCircuits)
                {
                    if (undoTexts.ContainsKey(cb5))
                    {
                        cb5._f3009_(undoTexts[cb5], true, false, circ._f3011_, false, false);
                    }
                }
                foreach (FTCircuit cb5 in changedCircuits)
                {
                    cb5._f2f46_();
                }
            }
            catch
            {
            }
            // The closing reload is skipped when Apply is reached while updating is set.
            circ._f2e58_();
            if (!updating)
            {
                SetupDialog();
            }
        }

        /// <summary>
        /// This reverses the single line given by MainWire._f19be_, with the same undo order as
        /// Reverse All.
        /// </summary>
        void buttonReverseConnection_Click(object sender, EventArgs e)
        {
            try
            {
                FTComponent comp = circ.FindComponent(componentId);
                if (comp == null)
                {
                    Close();
                    return;
                }
                if (comp.Cable != null && comp.Cable.MainWire != null)
                {
                    ButtonApply_Click(sender, e);
                    List<FTCircuit> changedCircuits = new List<FTCircuit>();
                    List<FTCircuit> undoCircuits = new List<FTCircuit>();
                    Dictionary<FTCircuit, string> undoTexts =
                        new Dictionary<FTCircuit, string>();
                    circ._f2f44_(false);
                    circ.SetChangedFlag();
                    circ._f2fb2_();
                    // Only the one line id stored in MainWire is reversed, looked up in circ first
                    // and then in the project.
                    long line_id = comp.Cable.MainWire._f19be_;
                    FTCircuit cb = circ;
                    FTLine line = circ._ff5a_(line_id);
                    if (line == null && prj != null)
                    {
                        line = prj._ff5a_(line_id, out cb);
                    }
                    if (line != null)
                    {
                        SaveChangedAndUndo(changedCircuits, undoCircuits, undoTexts,
                            cb, "~ActionEditComponentProperties");
                        line.Wire.Reverse();
                    }
                    circ._f3009_("~ActionEditComponentProperties", true, false, -1, false, false);
                    circ._f2f46_();
                    try
                    {
                        foreach (FTCircuit cb2 in undoCircuits)
                        {
                            if (undoTexts.ContainsKey(cb2))
                            {
                                cb2._f3009_(undoTexts[cb2], true, false, circ._f3011_, false, false);
                            }
                        }
                        foreach (FTCircuit cb2 in changedCircuits)
                        {
                            cb2._f2f46_();
                        }
                    }
                    catch
                    {
                    }
                    if (prj != null)
                    {
                        prj.SetChangedFlag(circ);
                    }
                    SetupDialog();
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Disposes the designer components container. Tab pages removed earlier are disposed
        /// separately in CompProps_FormClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid column order set here (Position, ObjectID, From, To, Display,
        /// Find, Circuit) is the cell order that PopulateWires builds and that ButtonApply_Click
        /// and buttonRenumber_Click read by index, so reordering the columns means changing those
        /// methods too.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(CableSymbolDialog));
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonWiresRowsUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWiresRowsDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonReverseAll = new System.Windows.Forms.Button();
            this.radioButtonCable = new System.Windows.Forms.RadioButton();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.ColumnPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCircuit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnObjectID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCableFrom = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnCableTo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnDisplay = new GalriVia.DataGridViewDisableCheckBoxCell.DataGridViewDisableCheckBoxColumn();
            this.ColumnFindTarget = new System.Windows.Forms.DataGridViewButtonColumn();
            this.radioButtonWiring = new System.Windows.Forms.RadioButton();
            this.buttonCableProperties = new System.Windows.Forms.Button();
            this.checkBoxDisplayObjectID = new System.Windows.Forms.CheckBox();
            this.buttonNewCable = new System.Windows.Forms.Button();
            this.comboBoxCable = new System.Windows.Forms.ComboBox();
            this.comboBoxLayer = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxWiring = new System.Windows.Forms.TextBox();
            this.buttonRenumber = new System.Windows.Forms.Button();
            this.numericUpDownRenumber = new System.Windows.Forms.NumericUpDown();
            this.checkedListBoxAttributes = new System.Windows.Forms.CheckedListBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonReverseSelected = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttonReverseConnection = new System.Windows.Forms.Button();
            this.toolStrip4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRenumber)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnPosition,
            this.ColumnObjectID,
            this.ColumnCableFrom,
            this.ColumnCableTo,
            this.ColumnDisplay,
            this.ColumnFindTarget,
            this.ColumnCircuit});
            this.dataGridView.Location = new System.Drawing.Point(0, 35);
            this.dataGridView.Name = "_fd63_";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(602, 251);
            this.dataGridView.TabIndex = 11;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridView1_CellClick);
            this.dataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(dataGridView_CurrentCellDirtyStateChanged);
            this.dataGridView.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
            this.dataGridView.SortCompare += new DataGridViewSortCompareEventHandler(dataGridView1_SortCompare);
            // 
            // ColumnPosition
            // 
            DataGridViewCellStyle cs = new DataGridViewCellStyle();
            cs.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.ColumnPosition.DefaultCellStyle = cs;
            this.ColumnPosition.HeaderText = "~ColumnHeaderPosition";
            this.ColumnPosition.Name = "ColumnPosition";
            this.ColumnPosition.ReadOnly = true;
            this.ColumnPosition.Width = 146;
            // 
            // ColumnCircuit
            // 
            this.ColumnCircuit.DefaultCellStyle = cs;
            this.ColumnCircuit.HeaderText = "~MenuItemCircuitPage";
            this.ColumnCircuit.Name = "ColumnCircuit";
            this.ColumnCircuit.ReadOnly = true;
            this.ColumnCircuit.Width = 146;
            // 
            // ColumnObjectID
            // 
            this.ColumnObjectID.HeaderText = "~ObjectID";
            this.ColumnObjectID.Name = "ColumnObjectID";
            this.ColumnObjectID.Width = 81;
            // 
            // ColumnCableFrom
            // 
            this.ColumnCableFrom.HeaderText = "~ColumnHeaderCableFrom";
            this.ColumnCableFrom.MinimumWidth = 70;
            this.ColumnCableFrom.Name = "ColumnCableFrom";
            this.ColumnCableFrom.Width = 140;
            // 
            // ColumnCableTo
            // 
            this.ColumnCableTo.HeaderText = "~ColumnHeaderCableTo";
            this.ColumnCableTo.MinimumWidth = 70;
            this.ColumnCableTo.Name = "ColumnCableTo";
            this.ColumnCableTo.Width = 130;
            // 
            // ColumnDisplay
            // 
            this.ColumnDisplay.HeaderText = "~DoDisplay";
            this.ColumnDisplay.Name = "ColumnDisplay";
            this.ColumnDisplay.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnDisplay.Width = 68;
            // 
            // ColumnFindTarget
            // 
            DataGridViewCellStyle button_cell_style = new DataGridViewCellStyle();
            button_cell_style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            button_cell_style.BackColor = Color.FromKnownColor(KnownColor.Control);
            this.ColumnFindTarget.DefaultCellStyle = button_cell_style;
            this.ColumnFindTarget.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColumnFindTarget.HeaderText = "~ColumnHeaderFindTarget";
            this.ColumnFindTarget.Name = "ColumnFindTarget";
            this.ColumnFindTarget.ReadOnly = true;
            this.ColumnFindTarget.Text = "~ButtonFindTarget";
            this.ColumnFindTarget.Width = 141;
            // 
            // buttonReverseAll
            // 
            this.buttonReverseAll.Location = new System.Drawing.Point(179, 6);
            this.buttonReverseAll.Name = "buttonReverseAll";
            this.buttonReverseAll.Size = new System.Drawing.Size(170, 23);
            this.buttonReverseAll.TabIndex = 1;
            this.buttonReverseAll.Text = "~ButtonReverseAllCableDirections";
            this.buttonReverseAll.UseVisualStyleBackColor = true;
            this.buttonReverseAll.Click += new System.EventHandler(buttonReverseAll_Click);
            // 
            // radioButtonCable
            // 
            this.radioButtonCable.AutoSize = true;
            this.radioButtonCable.Location = new System.Drawing.Point(12, 48);
            this.radioButtonCable.Name = "radioButtonCable";
            this.radioButtonCable.Size = new System.Drawing.Size(152, 17);
            this.radioButtonCable.TabIndex = 2;
            this.radioButtonCable.TabStop = true;
            this.radioButtonCable.Text = "~OptionConnectionIsCable";
            this.radioButtonCable.UseVisualStyleBackColor = true;
            this.radioButtonCable.CheckedChanged += new EventHandler(radioButtonCable_CheckedChanged);
            // 
            // radioButtonWiring
            // 
            this.radioButtonWiring.AutoSize = true;
            this.radioButtonWiring.Location = new System.Drawing.Point(12, 75);
            this.radioButtonWiring.Name = "radioButtonWiring";
            this.radioButtonWiring.Size = new System.Drawing.Size(155, 17);
            this.radioButtonWiring.TabIndex = 6;
            this.radioButtonWiring.TabStop = true;
            this.radioButtonWiring.Text = "~OptionConnectionIsWiring";
            this.radioButtonWiring.UseVisualStyleBackColor = true;
            // 
            // buttonCableProperties
            // 
            this.buttonCableProperties.Location = new System.Drawing.Point(304, 45);
            this.buttonCableProperties.Name = "buttonCableProperties";
            this.buttonCableProperties.Size = new System.Drawing.Size(113, 23);
            this.buttonCableProperties.TabIndex = 4;
            this.buttonCableProperties.Text = "~ButtonProperties";
            this.buttonCableProperties.UseVisualStyleBackColor = true;
            this.buttonCableProperties.Click += new System.EventHandler(toolStripButtonViewEditor_Click);
            // 
            // checkBoxDisplayObjectID
            // 
            this.checkBoxDisplayObjectID.AutoSize = true;
            this.checkBoxDisplayObjectID.Location = new System.Drawing.Point(178, 103);
            this.checkBoxDisplayObjectID.Name = "checkBoxDisplayObjectID";
            this.checkBoxDisplayObjectID.Size = new System.Drawing.Size(140, 17);
            this.checkBoxDisplayObjectID.TabIndex = 8;
            this.checkBoxDisplayObjectID.Text = "~OptionDisplayObjectID";
            this.checkBoxDisplayObjectID.UseVisualStyleBackColor = true;
            // 
            // buttonNewCable
            // 
            this.buttonNewCable.Location = new System.Drawing.Point(423, 45);
            this.buttonNewCable.Name = "buttonNewCable";
            this.buttonNewCable.Size = new System.Drawing.Size(113, 23);
            this.buttonNewCable.TabIndex = 5;
            this.buttonNewCable.Text = "~ButtonCreateNewCable";
            this.buttonNewCable.UseVisualStyleBackColor = true;
            this.buttonNewCable.Click += new System.EventHandler(toolStripButtonNewCable_Click);
            // 
            // comboBoxCable
            // 
            this.comboBoxCable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCable.FormattingEnabled = true;
            this.comboBoxCable.Location = new System.Drawing.Point(178, 47);
            this.comboBoxCable.Name = "comboBoxCable";
            this.comboBoxCable.Size = new System.Drawing.Size(120, 21);
            this.comboBoxCable.TabIndex = 3;
            this.comboBoxCable.SelectedIndexChanged += new System.EventHandler(comboBoxCable_SelectedIndexChanged);
            // 
            // comboBoxLayer
            // 
            this.comboBoxLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayer.FormattingEnabled = true;
            this.comboBoxLayer.Location = new System.Drawing.Point(100, 12);
            this.comboBoxLayer.Name = "comboBoxLayer";
            this.comboBoxLayer.Size = new System.Drawing.Size(249, 21);
            this.comboBoxLayer.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "~LabelLayer";
            // 
            // textBoxWiring
            // 
            this.textBoxWiring.Location = new System.Drawing.Point(178, 74);
            this.textBoxWiring.Name = "textBoxWiring";
            this.textBoxWiring.Size = new System.Drawing.Size(120, 20);
            this.textBoxWiring.TabIndex = 7;
            // 
            // buttonRenumber
            // 
            this.buttonRenumber.Location = new System.Drawing.Point(355, 6);
            this.buttonRenumber.Name = "buttonRenumber";
            this.buttonRenumber.Size = new System.Drawing.Size(170, 23);
            this.buttonRenumber.TabIndex = 2;
            this.buttonRenumber.Text = "~ButtonRenumberWiresFrom";
            this.buttonRenumber.UseVisualStyleBackColor = true;
            this.buttonRenumber.Click += new System.EventHandler(buttonRenumber_Click);
            // 
            // numericUpDownRenumber
            // 
            this.numericUpDownRenumber.Location = new System.Drawing.Point(531, 9);
            this.numericUpDownRenumber.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.numericUpDownRenumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRenumber.Name = "numericUpDownRenumber";
            this.numericUpDownRenumber.Size = new System.Drawing.Size(67, 20);
            this.numericUpDownRenumber.TabIndex = 3;
            this.numericUpDownRenumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkedListBoxAttributes
            // 
            this.checkedListBoxAttributes.CheckOnClick = true;
            this.checkedListBoxAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxAttributes.FormattingEnabled = true;
            this.checkedListBoxAttributes.IntegralHeight = false;
            this.checkedListBoxAttributes.Location = new System.Drawing.Point(0, 0);
            this.checkedListBoxAttributes.Name = "checkedListBoxAttributes";
            this.checkedListBoxAttributes.Size = new System.Drawing.Size(602, 289);
            this.checkedListBoxAttributes.Sorted = true;
            this.checkedListBoxAttributes.TabIndex = 18;
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(451, 481);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 14;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(ButtonApply_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(289, 481);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(370, 481);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 13;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(547, 481);
            this.buttonHelp.Name = "_f5c_";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 15;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(buttonHelp_Click);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton10,
            this.toolStripButton11,
            this.toolStripButton12,
            this.toolStripSeparator9,
            this.toolStripButton13,
            this.toolStripSeparator10,
            this.toolStripButtonWiresRowsUp,
            this.toolStripButtonWiresRowsDown,
            this.toolStripSeparator11});
            this.toolStrip4.Location = new System.Drawing.Point(346, 103);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip4.Size = new System.Drawing.Size(159, 25);
            this.toolStrip4.TabIndex = 9;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton10.Enabled = false;
            this.toolStripButton10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton10.Image")));
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton10.Text = "~MenuItemCut";
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Enabled = false;
            this.toolStripButton11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton11.Image")));
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton11.Text = "~MenuItemCopy";
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton12.Enabled = false;
            this.toolStripButton12.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton12.Image")));
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton12.Text = "~MenuItemPaste";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton13.Enabled = false;
            this.toolStripButton13.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton13.Image")));
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton13.Text = "~MenuItemDelete";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonWiresRowsUp
            // 
            this.toolStripButtonWiresRowsUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWiresRowsUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWiresRowsUp.Image")));
            this.toolStripButtonWiresRowsUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWiresRowsUp.Name = "toolStripButtonWiresRowsUp";
            this.toolStripButtonWiresRowsUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonWiresRowsUp.Text = "~ButtonUp";
            this.toolStripButtonWiresRowsUp.Click += new System.EventHandler(this.toolStripButtonCableRowsMoveUp_Click);
            // 
            // toolStripButtonWiresRowsDown
            // 
            this.toolStripButtonWiresRowsDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWiresRowsDown.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWiresRowsDown.Image")));
            this.toolStripButtonWiresRowsDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWiresRowsDown.Name = "toolStripButtonWiresRowsDown";
            this.toolStripButtonWiresRowsDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonWiresRowsDown.Text = "~ButtonDown";
            this.toolStripButtonWiresRowsDown.Click += new System.EventHandler(this.toolStripButtonCableRowsMoveDown_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 121);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(610, 315);
            this.tabControl1.TabIndex = 19;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.buttonReverseSelected);
            this.tabPage1.Controls.Add(this.dataGridView);
            this.tabPage1.Controls.Add(this.numericUpDownRenumber);
            this.tabPage1.Controls.Add(this.buttonReverseAll);
            this.tabPage1.Controls.Add(this.buttonRenumber);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(602, 289);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "~ElectricWires";
            // 
            // buttonReverseSelected
            // 
            this.buttonReverseSelected.Location = new System.Drawing.Point(3, 6);
            this.buttonReverseSelected.Name = "buttonReverseSelected";
            this.buttonReverseSelected.Size = new System.Drawing.Size(170, 23);
            this.buttonReverseSelected.TabIndex = 0;
            this.buttonReverseSelected.Text = "~ButtonReverseCableDirection";
            this.buttonReverseSelected.UseVisualStyleBackColor = true;
            this.buttonReverseSelected.Click += new System.EventHandler(toolStripButtonReverseWires_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.checkedListBoxAttributes);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(602, 289);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "~TabDisplayAttributes";
            // 
            // buttonReverseConnection
            // 
            this.buttonReverseConnection.Location = new System.Drawing.Point(366, 74);
            this.buttonReverseConnection.Name = "buttonReverseConnection";
            this.buttonReverseConnection.Size = new System.Drawing.Size(170, 23);
            this.buttonReverseConnection.TabIndex = 20;
            this.buttonReverseConnection.Text = "~ButtonReverseCableDirection";
            this.buttonReverseConnection.UseVisualStyleBackColor = true;
            this.buttonReverseConnection.Click += new System.EventHandler(buttonReverseConnection_Click);
            // 
            // CableSymbolDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(634, 516);
            this.Controls.Add(this.buttonReverseConnection);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.checkBoxDisplayObjectID);
            this.Controls.Add(this.textBoxWiring);
            this.Controls.Add(this.buttonNewCable);
            this.Controls.Add(this.buttonCableProperties);
            this.Controls.Add(this.comboBoxLayer);
            this.Controls.Add(this.comboBoxCable);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.radioButtonWiring);
            this.Controls.Add(this.toolStrip4);
            this.Controls.Add(this.radioButtonCable);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "_c92_";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~ElectricCableSymbol";
            this.Activated += new System.EventHandler(CompProps_Activated);
            this.FormClosed += new FormClosedEventHandler(CompProps_FormClosed);
            this.Load += new System.EventHandler(CompProps_Load);
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRenumber)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
