/*
 * Shows, in an editable grid, every component of one object class found in a single circuit or
 * across a project's circuit tree, and writes the user's edits back to the model.
 * CollectComponents reads the model into a component-to-circuit table, and RefreshGrid turns that
 * table into sorted rows. The cell-change handler only checks and reformats grid text on cloned
 * components, so the model changes only when ButtonApply_Click compares each row with a fresh
 * collection. Apply renames, redescribes, moves, or removes components, and for terminal strips it
 * also rewrites references to renamed strips. item_circ is rebuilt by RefreshGrid and read by
 * every later handler, so the grid must be filled before those handlers run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// Dialog used for terminal strips, for the _e16b_ class and for other classes, chosen by
    /// _f240a_. CollectComponents uses project mode whenever prj has a circuit_tree, even if circ
    /// is also set. The caption and the read-only state of the circuit combo look at circ first.
    /// </summary>
    public class ManageTerminalStrips : Form
    {
        /// <summary>
        /// Owning main window. The form adds itself to mainFrame.minorForms in the constructor and
        /// removes itself in ManageTerminalStrips_FormClosed.
        /// </summary>
        private MainFrame mainFrame = null;
        /// <summary>
        /// Project whose circuit_tree is scanned in project mode; it is also passed to the
        /// designation parsing and formatting calls.
        /// </summary>
        protected FTProject prj = null;
        /// <summary>
        /// Circuit used when prj or its circuit_tree is null. The RefreshGrid loop declares a local
        /// variable with the same name, so inside that loop the field is always written as
        /// this.circ.
        /// </summary>
        protected FTCircuit circ = null;

        /// <summary>
        /// Designer container, disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components = null;
        public DataGridView dataGridViewTerminals;
        public Button buttonHelp;
        public Button ButtonCancel;
        public Button ButtonOK;
        public Button ButtonApply;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButtonUserCut;
        private ToolStripButton toolStripButtonUserCopy;
        private ToolStripButton toolStripButtonUserPaste;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButtonUserDelete;
        private Panel panelGrid;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonNewTermStrip;
        private DataGridViewComboBoxColumn ColumnCircuit;
        private DataGridViewTextBoxColumn ColumnObjectID;
        private DataGridViewTextBoxColumn ColumnDescription;
        private DataGridViewTextBoxColumn ColumnSelection;
        private DataGridViewComboBoxColumn Column2;
        private DataGridViewButtonColumn ColumnProperties;

        /// <summary>
        /// Object class managed by this dialog, set once in the constructor. CollectComponents
        /// compares it with each component's ClassType. It also selects the captions, the help
        /// topic and the action text passed to _f3009_.
        /// </summary>
        public GalriVia.FTObject.ObjectType _f240a_ { get; }

        /// <summary>
        /// Circuit ID in single-circuit mode, else the ID of prj.circuit_tree, else 0.
        /// </summary>
        public long _f23e_ { get { return circ != null ? circ.ID : (prj != null && prj.circuit_tree != null ? prj.circuit_tree.ID : 0); } }

        /// <summary>
        /// While true, RefreshGrid returns at once. The cell-change handler sets it around its
        /// modal dialogs, because reactivating the form raises Activated, which would rebuild every
        /// row while the handler is still working on a cell.
        /// </summary>
        private bool suppressRefresh = false;

        // For "Manage Cables" function: 
        public bool HideApply { set { this.ButtonApply.Visible = false; } }
        /// <summary>
        /// Maps each circuit-combo item text to its circuit. GetCircuitItemName keeps the keys
        /// unique, and RefreshGrid clears it before each rebuild. The cell-change handler, Apply
        /// and the properties button all turn the combo text back into a circuit through this map.
        /// </summary>
        private Dictionary<string, FTCircuit> item_circ = new Dictionary<string, FTCircuit>();

        /// <summary>
        /// Sets the untranslated caption keys for the current object class, has SharedResources
        /// translate them, and then adds the circuit name to the title. The title is reset to a key
        /// on every call, so calling it on each activation does not pile up repeated names.
        /// </summary>
        private void TranslateControls()
        {
            try
            {
                // Stays empty when neither a circuit nor a project tree is known, which leaves the
                // title ending in ": ".
                string name = "";
                if (circ != null)
                    name = circ._f2ed1_;
                else if (prj != null && prj.circuit_tree != null)
                    name = prj.circuit_tree.text;
                // Three modes: the _e16b_ class, terminal strips, and any other class, which is
                // treated as virtual objects.
                if (_f240a_ == FTObject.ObjectType._e16b_)
                {
                    this.Text = "~MenuItemManageCables";
                    toolStripButtonNewTermStrip.Text = "~ButtonCreateNewCable";
                    ColumnSelection.HeaderText = ("~MenuItemSelectionCables");
                }
                else if (_f240a_ == FTObject.ObjectType.TerminalStrip)
                {
                    this.Text = "~MenuItemManageTerminalStrips";
                    toolStripButtonNewTermStrip.Text = "~ButtonCreateNewTerminalStrip";
                    ColumnSelection.HeaderText = ("~MenuItemSelectionTerminals");
                }
                else
                {
                    this.Text = "~MenuItemManageVirtualObjects";
                    toolStripButtonNewTermStrip.Text = "~ButtonCreateNewVirtualObject";
                    ColumnSelection.HeaderText = ("~MenuItemSelectionSecondarySymbols");
                }
                SharedResources.TranslateControls(this);
                // Trailing dots of the translated caption are dropped before the name is added, so
                // a caption such as "X..." becomes "X: name".
                this.Text = this.Text.TrimEnd(".".ToCharArray()) + ": " + name;
                SharedResources.TranslateControls(toolStrip2.Items);
                SharedResources.TransProg(dataGridViewTerminals.Columns);
            }
            catch
            {
            }
        } // private void TranslateControls() 


        public ManageTerminalStrips(GalriVia.FTCircuit ref_circ, GalriVia.FTProject project, MainFrame parent_wnd, GalriVia.FTObject.ObjectType o_type)
        {
            try
            {
                InitializeComponent();
                TranslateControls();
                // Routes the window's built-in help request to HelpButtonClicked, which cancels
                // the default behaviour and opens the topic chosen in buttonHelp_Click.
                SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(this.HelpButtonClicked));
                mainFrame = parent_wnd;
                prj = project;
                circ = ref_circ;
                _f240a_ = o_type;

                // Registration is undone in ManageTerminalStrips_FormClosed.
                mainFrame.minorForms.Add(this);
            }
            catch
            {
            }
        } // public ManageTerminalStrips(GalriVia.FTCircuit ref_circ, GalriVia.FTProject project, MainFrame parent_wnd, GalriVia.FTObject.ObjectType o_type)

        /// <summary>
        /// Returns a Hashtable mapping each matching component to the circuit that holds it. The
        /// out list holds each scanned circuit once. Both callers later call _f2f46_ on every
        /// circuit in that list. If an exception occurs, whatever was gathered so far is returned,
        /// and the list may be incomplete.
        /// </summary>
        private Hashtable CollectComponents(out List<FTCircuit> circuits)
        {
            circuits = new List<FTCircuit>();
            Hashtable t_circ = new Hashtable();

            try
            {
                // Project mode takes priority. Circuits flagged _f2daf_ are skipped. When the
                // class is Component, only circuits with _f2db1_ set are used.
                if (prj != null && prj.circuit_tree != null)
                {
                    // First pass: calls _f2f44_(false) on every qualifying circuit before any
                    // circuit's Components is read in the second pass.
                    foreach (FTCircuit c in prj.circuit_tree)
                        if (!c._f2daf_)
                            if (_f240a_ != FTObject.ObjectType.Component || c._f2db1_)
                            {
                                c._f2f44_(false);
                                if (!circuits.Contains(c))
                                    circuits.Add(c);
                            }

                    // Second pass uses the same filter as the first, so every circuit read here is
                    // also in the out list. Each circuit is locked while its Components are
                    // enumerated.
                    foreach (FTCircuit c in prj.circuit_tree)
                        if (!c._f2daf_)
                            if (_f240a_ != FTObject.ObjectType.Component || c._f2db1_)
                                lock (c)
                                {
                                    // If one component object appears in several circuits, it
                                    // stays paired with the first circuit found.
                                    foreach (FTComponent cp in c.Components)
                                        if (cp.ClassType == _f240a_)
                                            if (!t_circ.ContainsKey(cp))
                                                t_circ.Add(cp, c);
                                }
                }
                else if (circ != null)
                {
                    // Single-circuit mode: only circ is prepared and scanned.
                    circ._f2f44_(false);
                    circuits.Add(circ);

                    lock (circ)
                        foreach (FTComponent cp in circ.Components)
                            if (cp.ClassType == _f240a_)
                                if (!t_circ.ContainsKey(cp))
                                    t_circ.Add(cp, circ);
                }
            }
            catch
            {
            }
            // Never null. It is empty when nothing matched, when neither prj's tree nor circ is
            // available, or when the first collected item threw.
            return t_circ;
        } // private Hashtable CollectComponents(out List<FTCircuit> circuits) 

        /// <summary>
        /// Gives a circuit a combo label that is unique within item_circ. Circuits with _f2db1_ use
        /// their translated description, and the rest use _f2ed1_. If the label already belongs to
        /// another circuit, spaces are added until it is free. For example, two circuits both named
        /// "A" become "A" and "A ". Calling it again for the same circuit returns the same label.
        /// Returns null if an exception occurs.
        /// </summary>
        private string GetCircuitItemName(FTCircuit circ)
        {
            try
            {
                string circ_name = circ._f2db1_ ? SharedResources.TransProg(circ.description) : circ._f2ed1_;
                while (item_circ.ContainsKey(circ_name))
                    if (item_circ[circ_name] == circ)
                        break;
                    else
                        circ_name += " ";
                item_circ[circ_name] = circ;
                return circ_name;
            }
            catch
            {
            }
            return null;
        } // private string GetCircuitItemName(FTCircuit circ) 

        /// <summary>
        /// Rebuilds every row from the model, so unapplied grid edits are replaced. selectedId
        /// picks the row to select after sorting. A value below 1 means keep the currently selected
        /// row, found by the component ID in its first cell's Tag.
        /// </summary>
        private void RefreshGrid(long selectedId)
        {
            if (suppressRefresh) return;
            try
            {
                try
                {
                    if (selectedId < 1 && dataGridViewTerminals.SelectedRows.Count > 0)
                    {
                        DataGridViewRow sel_row = dataGridViewTerminals.SelectedRows[0];
                        if (sel_row.Cells[0].Tag is long)
                            selectedId = (long)sel_row.Cells[0].Tag;
                    }
                }
                catch
                {
                }

                List<FTCircuit> circuits;
                Hashtable t_circ = CollectComponents(out circuits);
                // With nothing collected, the grid is emptied, Delete is disabled, and the
                // circuits are still released with _f2f46_.
                if (t_circ == null || t_circ.Keys.Count < 1)
                {
                    toolStripButtonUserDelete.Enabled = false;
                    foreach (FTCircuit c in circuits)
                        c._f2f46_();
                    dataGridViewTerminals.Rows.Clear();
                }
                else
                {
                    dataGridViewTerminals.SuspendLayout();
                    dataGridViewTerminals.Rows.Clear();
                    {
                        // Rows are built off-grid and added in a single AddRange call.
                        List<DataGridViewRow> row_list = new List<DataGridViewRow>();
                        {
                            DataGridViewCellStyle style = new DataGridViewCellStyle();
                            style.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLight);

                            // Cleared before labelling starts, so labels from an earlier rebuild
                            // do not force new labels to gain extra spaces.
                            item_circ.Clear();
                            foreach (FTComponent comp in t_circ.Keys)
                            {
                                try
                                {
                                    // Owning circuit from CollectComponents. It becomes row.Tag
                                    // and the combo's initial value.
                                    FTCircuit circ = (FTCircuit)t_circ[comp];
                                    if (comp != null)
                                    {
                                        // Row layout matches the column order in
                                        // InitializeComponent: 0 designation, 1 description, 2
                                        // count, 3 containing circuit, 4 properties button. Cells
                                        // 0, 1, 2 and 4 carry the component ID in their Tag.
                                        DataGridViewCell cell1 = (new DataGridViewTextBoxCell());
                                        cell1.Value = comp.designation;
                                        cell1.Tag = comp.ID;

                                        DataGridViewCell cell2 = (new DataGridViewTextBoxCell());
                                        cell2.Value = comp.DKI.description;
                                        cell2.Tag = comp.ID;

                                        DataGridViewCell cell3 = (new DataGridViewTextBoxCell());
                                        // The count falls back through several sources in order:
                                        // cable count of _e16b_, number of terminals of the strip,
                                        // then the length of the _f2fdf_ result from the project
                                        // or the circuit. It stays "0" if every source is null.
                                        cell3.Value = "0";
                                        cell3.Tag = comp.ID;
                                        if (comp._e16b_ != null && comp._e16b_.cables != null)
                                            cell3.Value = comp._e16b_.cables.Count.ToString();
                                        else if (comp.TerminalStrip != null && comp.TerminalStrip.terminals != null)
                                            cell3.Value = comp.TerminalStrip.terminals.Length.ToString();
                                        else if (prj != null)
                                        {
                                            FTCircuit circ2;
                                            FTComponent[] cps = prj._f2fdf_(comp.ID, out circ2);
                                            if (cps != null)
                                                cell3.Value = cps.Length.ToString();
                                        }
                                        else
                                        {
                                            FTComponent[] cps = this.circ._f2fdf_(comp.ID);
                                            if (cps != null)
                                                cell3.Value = cps.Length.ToString();
                                        }

                                        // Offers every non-_f2daf_ circuit of the tree. The combo
                                        // Tag keeps a list whose first entry is always the row's
                                        // current circuit. The cell-change handler parses the old
                                        // designation against that entry, then moves the newly
                                        // chosen circuit to the front.
                                        DataGridViewComboBoxCell cell4 = (new DataGridViewComboBoxCell());
                                        List<FTCircuit> rowCircuits = new List<FTCircuit>();
                                        if (prj != null && prj.circuit_tree != null)
                                        {
                                            foreach (FTCircuit c in prj.circuit_tree)
                                            {
                                                if (!c._f2daf_)
                                                {
                                                    string circ_name;
                                                    cell4.Items.Add(circ_name = GetCircuitItemName(c));
                                                    if (c == circ)
                                                        cell4.Value = circ_name;
                                                    rowCircuits.Add(c);
                                                }
                                            }
                                            // Here circ is the local owning circuit, not the
                                            // field. The tooltip shows its file name.
                                            cell4.ToolTipText = circ.file_name;
                                            rowCircuits.Remove(circ);
                                            rowCircuits.Insert(0, circ);
                                        }
                                        else if (this.circ != null)
                                        {
                                            // Single-circuit mode: the combo offers only the
                                            // dialog's own circuit, already selected.
                                            cell4.Items.Add(cell4.Value = GetCircuitItemName(this.circ));
                                            cell4.ToolTipText = this.circ.file_name;
                                            rowCircuits.Add(this.circ);
                                        }
                                        cell4.Tag = rowCircuits;

                                        DataGridViewRow row = (new DataGridViewRow());
                                        DataGridViewCell cell5 = (new DataGridViewButtonCell());
                                        cell5.Value = SharedResources.TransProg("~ButtonProperties");
                                        cell5.Tag = comp.ID;

                                        // The circuit that held the component when the grid was
                                        // built. Handlers use it to find the component by ID even
                                        // after the combo has changed.
                                        row.Tag = circ;
                                        row.Cells.AddRange(new DataGridViewCell[] { cell1, cell2, cell3, cell4, cell5 });
                                        row_list.Add(row);

                                        // The circuit cannot be changed when the field circ is set
                                        // or the owning circuit has _f2db1_. The count column is
                                        // always read-only. Both get the ControlLight background.
                                        if (this.circ != null || circ._f2db1_)
                                        {
                                            cell4.ReadOnly = true;
                                            cell4.Style = style;
                                        }
                                        cell3.ReadOnly = true;
                                        cell3.Style = style;
                                    }
                                }
                                catch
                                {
                                }
                            } // foreach (FTComponent comp in t_circ.Keys)
                            // Releases the circuits prepared by CollectComponents only after all
                            // rows have read their data.
                            foreach (FTCircuit c in circuits)
                                c._f2f46_();
                            dataGridViewTerminals.Rows.AddRange(row_list.ToArray());
                            // Sorted by designation before reselecting, so selection is restored
                            // by component ID, not by row position.
                            dataGridViewTerminals.Sort(dataGridViewTerminals.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                            foreach (DataGridViewRow r in dataGridViewTerminals.Rows)
                                if (r.Cells[0].Tag is long && ((long)r.Cells[0].Tag) == selectedId)
                                    r.Selected = true;
                                else
                                    r.Selected = false;
                            dataGridViewTerminals.ResumeLayout();
                            // Delete is enabled only if the restored ID matched a row.
                            toolStripButtonUserDelete.Enabled = (dataGridViewTerminals.SelectedRows.Count > 0);
                        }
                    }
                }
            }
            catch
            {
            }
        } // private void RefreshGrid(long selectedId)

        /// <summary>
        /// Delete stays disabled until RefreshGrid or a selection change enables it.
        /// </summary>
        private void ManageTerminalStrips_Load(object sender, EventArgs e)
        {
            this.toolStripButtonUserDelete.Enabled = false;
        }

        /// <summary>
        /// Runs on every activation, including returning from the properties dialog or another
        /// window. Captions are rebuilt and rows reloaded from the model, keeping the selected row.
        /// </summary>
        private void ManageTerminalStrips_Activated(object sender, EventArgs e)
        {
            try
            {
                this.TranslateControls();
                RefreshGrid(0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks user edits in the grid without changing the model: work is done on clones, and
        /// only cell text is written back. The combo column and column 0 are handled separately.
        /// Writing to column 0 from either branch raises this handler again for that cell.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    DataGridViewCell cell = dataGridViewTerminals.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    if (cell is DataGridViewComboBoxCell && cell.Tag is List<FTCircuit>)
                    {
                        List<FTCircuit> rowCircuits = (List<FTCircuit>)cell.Tag;
                        // An item text missing from item_circ throws, and the outer catch ends the
                        // handler.
                        FTCircuit circ2 = item_circ[(string)cell.Value];
                        if (circ2 != null)
                        {
                            cell.ToolTipText = circ2.file_name;
                            if (dataGridViewTerminals.Rows[e.RowIndex].Cells[0].Tag is long)
                            {
                                long ID = (long)dataGridViewTerminals.Rows[e.RowIndex].Cells[0].Tag;
                                if (dataGridViewTerminals.Rows[e.RowIndex].Tag is FTCircuit)
                                {
                                    // The component is found in the circuit that held it when the
                                    // grid was built, because moves take effect only in Apply.
                                    FTCircuit circ1 = (FTCircuit)dataGridViewTerminals.Rows[e.RowIndex].Tag;
                                    FTComponent comp1 = circ1.FindComponent(ID);
                                    // Only designations with the _f39ce_ flag are adjusted. The
                                    // current text is parsed against the previously selected
                                    // circuit (rowCircuits[0]). When parsing succeeds, it is
                                    // written again in the new circuit's format and prefixes. When
                                    // parsing fails, the text is left alone.
                                    if (comp1 != null && comp1._f34d7_._f39ce_)
                                    {
                                        // Automaticaly rename the object if its designation is detailed and points to circ2: 
                                        FTComponent comp2 = comp1.Clone(true, true, true);
                                        comp2.designation = (string)dataGridViewTerminals.Rows[e.RowIndex].Cells[0].Value;
                                        try
                                        {
                                            comp2._f34d7_._f39ce_ = false;

                                            // Try to detect detailed designation: 
                                            FTCircuit circ0 = rowCircuits[0];
                                            FTComponent.DetailedDesignation dd = FTComponent.DetailedDesignation._f39db_(comp2.designation, prj, circ0, comp2._f34d7_, false);
                                            if (dd != null)
                                            {
                                                comp2._f34d7_ = dd;
                                                comp2._f34d7_._f39ce_ = true;
                                                DesignationFormat format = circ2.GetDesignationFormat(prj);
                                                string prefix_highlevel = circ2._f2eff_(prj);
                                                string prefix_function = circ2._f2f00_(prj);
                                                string prefix_freedom = circ2._f2f01_(prj);
                                                dataGridViewTerminals.Rows[e.RowIndex].Cells[0].Value = comp2._f34e5_(format, prefix_highlevel, prefix_function, prefix_freedom, circ2._f2e30_);
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Moves the chosen circuit to the front, so the next change
                                    // parses against this one.
                                    rowCircuits.Remove(circ2);
                                    rowCircuits.Insert(0, circ2);
                                }
                            }
                        }
                    }
                    else if (e.ColumnIndex == 0 && cell is DataGridViewTextBoxCell && cell.Tag is long)
                    {
                        // Designation edited. The new text is checked against the other rows and,
                        // for detailed designations, normalised. The model component keeps its old
                        // designation until Apply.
                        long ID = (long)dataGridViewTerminals.Rows[e.RowIndex].Cells[0].Tag;
                        if (dataGridViewTerminals.Rows[e.RowIndex].Tag is FTCircuit)
                        {
                            FTCircuit circ2 = (FTCircuit)dataGridViewTerminals.Rows[e.RowIndex].Tag;
                            FTComponent comp = circ2.FindComponent(ID);
                            if (comp != null)
                            {
                                string new_label = (string)cell.Value;

                                // Checking duplicated labels: 
                                for (int i = 0; i < dataGridViewTerminals.Rows.Count; i++)
                                {
                                    // Assumes every first cell is a text-box cell, which
                                    // RefreshGrid ensures.
                                    DataGridViewTextBoxCell c = (DataGridViewTextBoxCell)dataGridViewTerminals.Rows[i].Cells[0];
                                    if (cell != c && (string)c.Value == new_label)
                                    {
                                        // Refresh is suppressed while the prompt is open, so
                                        // closing it does not rebuild the row being checked.
                                        // Answering No puts back the model's designation, and only
                                        // the first duplicate found is asked about.
                                        suppressRefresh = true;
                                        if (MessageBox.Show(SharedResources.TransProg("~QuestionAcceptDuplicatedIdentificationLabel"), "FluidDraw Professional",
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                                        {
                                            new_label = comp.designation;
                                            cell.Value = new_label;
                                        }
                                        suppressRefresh = false;
                                        break;
                                    }
                                }

                                // Comparing with the model, not with the previous cell text, means
                                // that setting the text back to the model value does nothing
                                // further.
                                string old_label = comp.designation;
                                if (old_label != new_label)
                                {
                                    FTComponent comp2 = comp.Clone(true, true, true);
                                    comp2.designation = new_label;

                                    // Update detailed designation properties: 
                                    if (comp2._f34d7_._f39ce_ && new_label != null)
                                    {
                                        try
                                        {
                                            comp2._f34d7_._f39ce_ = false;

                                            // Try to detect detailed designation: 
                                            FTComponent.DetailedDesignation dd;
                                            dd = FTComponent.DetailedDesignation._f39db_(new_label, prj, circ2, comp2._f34d7_, false);
                                            if (dd != null)
                                            {
                                                comp2._f34d7_ = dd;
                                                comp2._f34d7_._f39ce_ = true;
                                            }
                                            if (!comp2._f34d7_._f39ce_) // User has rename to an ambiguous designation: ask for the strict version of the designation...
                                            {
                                                PartsListCtrl.DetailedDesignationForm dlg6 = new PartsListCtrl.DetailedDesignationForm(comp2, circ2, prj, mainFrame._f401_);
                                                suppressRefresh = true;
                                                if (dlg6.ShowDialog() != DialogResult.OK)
                                                {
                                                    comp2._f34d7_._f39ce_ = true; // Restore old detailed designation...
                                                    comp2.designation = old_label; // Restore old name...
                                                }
                                                suppressRefresh = false;
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        DesignationFormat format = circ2.GetDesignationFormat(prj);
                                        string prefix_highlevel = circ2._f2eff_(prj);
                                        string prefix_function = circ2._f2f00_(prj);
                                        string prefix_freedom = circ2._f2f01_(prj);
                                        cell.Value = comp2._f34e5_(format, prefix_highlevel, prefix_function, prefix_freedom, circ2._f2e30_);
                                    }

                                    else
                                        cell.Value = comp2.designation;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the edits, then gives focus back to the main window and closes. Any failure
        /// inside Apply is swallowed there, so the form closes either way.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            ButtonApply_Click(sender, e);

            mainFrame.Activate();
            Close();
        } // private void ButtonOK_Click(object sender, EventArgs e) 

        /// <summary>
        /// Writes the grid back to the model. Each row is compared with a freshly collected
        /// component, and components with no row are removed. For terminal strips, renames are
        /// carried into references. At the end, every collected circuit is marked changed and
        /// released, and the grid is rebuilt.
        /// </summary>
        private void ButtonApply_Click(object sender, EventArgs e)
        {
            try
            {
                List<FTCircuit> circuits;
                // Collected again from the model rather than taken from the grid, so t_circ first
                // holds every existing component. Rows then remove their own components from it.
                Hashtable t_circ = CollectComponents(out circuits);
                // Old designation → (circuit ID → new designation). For example, renaming "X1" to
                // "X2" in circuit 7 records new_names["X1"][7] = "X2".
                Dictionary<string, Dictionary<long, string>> new_names = new Dictionary<string, Dictionary<long, string>>();
                if (t_circ == null || t_circ.Keys.Count < 1)
                {
                    foreach (FTCircuit c in circuits)
                        c._f2f46_();
                    return;
                }

                try
                {
                    // Set of circuits modified so far. The first time a circuit joins it,
                    // _f2fb2_(true) is called on that circuit before anything in it changes.
                    Hashtable circ_ch = new Hashtable();
                    foreach (DataGridViewRow dgvr in dataGridViewTerminals.Rows)
                    {
                        DataGridViewCell c_1 = dgvr.Cells[0];
                        DataGridViewCell c_2 = dgvr.Cells[1];
                        // Index 3 is the containing-circuit combo.
                        DataGridViewCell c_3 = dgvr.Cells[3];

                        if (c_1 is DataGridViewTextBoxCell && c_1.Tag is long && dgvr.Tag is FTCircuit)
                        {
                            long comp_ID = (long)c_1.Tag;
                            FTCircuit circ1 = (FTCircuit)dgvr.Tag;
                            FTComponent comp = circ1.FindComponent(comp_ID);
                            if (comp != null)
                            {
                                bool label_changed = false;

                                // After the row loop, t_circ holds only components whose rows were
                                // deleted.
                                if (t_circ.Contains(comp))
                                    t_circ.Remove(comp);

                                string new_name;
                                if (comp.designation != (string)c_1.Value)
                                {
                                    new_name = (string)c_1.Value;

                                    // Record label modification: 
                                    Dictionary<long, string> new_names_1 = null;
                                    if (new_names.ContainsKey(comp.designation))
                                        new_names_1 = new_names[comp.designation];
                                    else
                                    {
                                        new_names_1 = new Dictionary<long, string>();
                                        new_names.Add(comp.designation, new_names_1);
                                    }
                                    new_names_1[circ1.ID] = new_name;

                                    if (!circ_ch.Contains(circ1))
                                    {
                                        circ_ch.Add(circ1, true);
                                        circ1._f2fb2_(true);
                                    }

                                    comp.designation = new_name;
                                    label_changed = true;
                                }

                                string new_desc;
                                if (comp.DKI.description != (string)c_2.Value)
                                {
                                    new_desc = (string)c_2.Value;
                                    if (!circ_ch.Contains(circ1))
                                    {
                                        circ_ch.Add(circ1, true);
                                        circ1._f2fb2_(true);
                                    }
                                    comp.DKI.description = new_desc;
                                    // The description is also stored as the DKIDescription
                                    // attribute.
                                    comp.SetAttribute(FTConst.DKIDescription, comp.DKI.description, comp._f3519_(FTConst.DKIDescription));
                                }

                                // The destination is found by the combo's text. A text missing
                                // from item_circ throws, and the rest of the changes are skipped.
                                FTCircuit dest_circ = item_circ[(string)c_3.Value];
                                if (dest_circ != null)
                                {
                                    // A move removes the component from its original circuit and
                                    // adds a clone to the destination. From here on, comp refers
                                    // to the clone.
                                    if (!dest_circ.Components.Contains(comp)) // Component is being moved to another circuit: 
                                    {
                                        if (circ1.Components.Contains(comp))
                                        {
                                            if (!circ_ch.Contains(circ1))
                                            {
                                                circ_ch.Add(circ1, true);
                                                circ1._f2fb2_(true);
                                            }
                                            circ1.Components.Remove(comp);
                                        }
                                        if (!circ_ch.Contains(dest_circ))
                                        {
                                            circ_ch.Add(dest_circ, true);
                                            dest_circ._f2fb2_(true);
                                        }

                                        FTComponent comp2 = comp.Clone(true, true, true);
                                        dest_circ.Components.Add(comp = comp2);
                                    }

                                    // Uses a non-short-circuit &. The designation is parsed again
                                    // against the destination only when the label changed. If
                                    // parsing fails, the _f39ce_ flag stays false.
                                    if (comp._f34d7_._f39ce_ & label_changed) // Try to update the detailed part of the designation: 
                                    {
                                        try
                                        {
                                            comp._f34d7_._f39ce_ = false;

                                            // Try to detect detailed designation: 
                                            FTComponent.DetailedDesignation dd = FTComponent.DetailedDesignation._f39db_(comp.designation, prj, dest_circ, comp._f34d7_, false);
                                            if (dd != null)
                                            {
                                                comp._f34d7_ = dd;
                                                comp._f34d7_._f39ce_ = true;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Components whose rows were deleted are removed from the circuit recorded for
                    // them.
                    foreach (FTComponent comp in t_circ.Keys)
                    {
                        FTCircuit circ1 = (FTCircuit)t_circ[comp];
                        if (circ1 != null)
                        {
                            if (!circ_ch.Contains(circ1))
                            {
                                circ_ch.Add(circ1, true);
                                circ1._f2fb2_(true);
                            }
                            circ1.Components.Remove(comp);
                        }
                    }

                    // For terminal strips, _e165_ components whose _f1080_ names a renamed strip
                    // get the new name from the same circuit. Otherwise, they get the first
                    // recorded new name, but only if their circuit no longer has a strip with the
                    // old name. Their IDs go into ts_id_list even when _f1080_ is left unchanged.
                    if (_f240a_ == FTObject.ObjectType.TerminalStrip)
                    {
                        Dictionary<long, bool> ts_id_list = new Dictionary<long, bool>();
                        foreach (FTCircuit circ1 in circuits)
                        {
                            foreach (FTComponent comp in circ1.Components)
                            {
                                if (comp.ClassType == FTObject.ObjectType._e165_ && comp._e165_ != null && comp._e165_._f1080_ != null)
                                {
                                    if (new_names.ContainsKey(comp._e165_._f1080_))
                                    {
                                        ts_id_list[comp.ID] = true;

                                        if (!circ_ch.Contains(circ1))
                                        {
                                            circ_ch.Add(circ1, true);
                                            circ1._f2fb2_(true);
                                        }

                                        Dictionary<long, string> new_names_1 = new_names[comp._e165_._f1080_];
                                        if (new_names_1.ContainsKey(circ1.ID))
                                            comp._e165_._f1080_ = new_names_1[circ1.ID];
                                        else if (circ1.FindTerminalStrip(comp._e165_._f1080_, null) == null)
                                            foreach (string nn in new_names_1.Values)
                                            {
                                                comp._e165_._f1080_ = nn;
                                                break;
                                            }
                                    }
                                }
                                else if (comp.ClassType == FTObject.ObjectType.Table && comp.GraphProps.text_box != null &&
                                         comp.GraphProps.text_box.IsTerminalAssignmentDiagram)
                                    if (new_names.ContainsKey(comp.GraphProps.text_box.TerminalAssignmentDiagram.text))
                                    {
                                        if (!circ_ch.Contains(circ1))
                                        {
                                            circ_ch.Add(circ1, true);
                                            circ1._f2fb2_(true);
                                        }

                                        // Terminal assignment tables get the same renaming, but
                                        // the fallback is applied without checking for a strip
                                        // that still has the old name.
                                        Dictionary<long, string> new_names_1 = new_names[comp.GraphProps.text_box.TerminalAssignmentDiagram.text];
                                        if (new_names_1.ContainsKey(circ1.ID))
                                            comp.GraphProps.text_box.TerminalAssignmentDiagram.text = new_names_1[circ1.ID];
                                        else
                                            foreach (string nn in new_names_1.Values)
                                            {
                                                comp.GraphProps.text_box.TerminalAssignmentDiagram.text = nn;
                                                break;
                                            }
                                    }
                            }
                        }

                        // Terminal entries whose _fd4a_ matches an ID in ts_id_list lose that link
                        // and get a local label.
                        foreach (FTCircuit circ1 in circuits)
                            foreach (FTComponent comp in circ1.Components)
                                if (comp.ClassType == FTObject.ObjectType.TerminalStrip && comp.TerminalStrip != null &&
                                    comp.TerminalStrip.terminals != null)
                                {
                                    int index2 = 0;
                                    foreach (FTComponent.TerminalStripInfo.TerminalEntry t in comp.TerminalStrip.terminals)
                                    {
                                        index2++;
                                        if (ts_id_list.ContainsKey(t._fd4a_))
                                        {
                                            if (!circ_ch.Contains(circ1))
                                            {
                                                circ_ch.Add(circ1, true);
                                                circ1._f2fb2_(true);
                                            }

                                            t._fd4a_ = 0; // Break the link:
                                            t.IsFree = true; // Replace link by local 
                                            t.Name = null;
                                            // The label is the entry's 1-based position, because
                                            // index2 is increased before use. For example, the
                                            // third entry gets "3".
                                            t.Label = index2.ToString();

                                            comp.changed = true;
                                        }
                                    }
                                }
                    }

                    // One _f3009_ call per modified circuit, with the action text chosen by object
                    // class.
                    foreach (FTCircuit c in circ_ch.Keys)
                        c._f3009_(_f240a_ == GalriVia.FTObject.ObjectType._e16b_ ? "~ActionEditCable" : (_f240a_ == GalriVia.FTObject.ObjectType.TerminalStrip ? "~ActionEditTerminalStrip" : "~ActionEditVirtualObject"), true, false, -1, false, false);
                }
                catch
                {
                }

                // Runs even if the inner block threw, so every collected circuit is still
                // released. Each one is marked changed whether or not it was modified.
                foreach (FTCircuit c in circuits)
                {
                    c.SetChangedFlag();
                    c._f2f46_();
                }

                if (prj != null)
                    prj.SetChangedFlag(null);

                // Rebuilds from the updated model and keeps the selected row.
                RefreshGrid(0);
            }
            catch
            {
            }
        } // private void ButtonApply_Click(object sender, EventArgs e) 


        /// <summary>
        /// The properties button first applies all pending edits, then opens the component's
        /// property dialog in the circuit chosen in the combo. If the component was moved, that is
        /// where Apply placed it.
        /// </summary>
        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int row_index = e.RowIndex;
                int col_index = e.ColumnIndex;
                if (row_index < 0 || col_index < 0) return;
                DataGridViewRow row = dataGridViewTerminals.Rows[row_index];

                if (row.Tag != null && !row.IsNewRow && row.Tag is FTCircuit)
                    if (row.Cells[col_index] is DataGridViewButtonCell)
                    {
                        DataGridViewCell cell1 = row.Cells[0];
                        if (cell1.Tag != null && cell1.Tag is long)
                        {
                            FTCircuit circ1 = (FTCircuit)row.Tag;
                            FTCircuit dest1;
                            // The combo's circuit replaces the row's original circuit when its
                            // text is found in item_circ.
                            if (row.Cells[3].Value is string && item_circ.TryGetValue((string)row.Cells[3].Value, out dest1) && dest1 != null)
                                circ1 = dest1;
                            long ID = (long)cell1.Tag;
                            string label = cell1.Value as string;

                            FTCircuit circ2 = null;
                            long ID2 = ID;
                            try // Store any unstored changes: 
                            {
                                this.ButtonApply_Click(sender, e);
                                this.RefreshGrid(0); //... to reflect locally detected changes of designations into 'this' dlg...
                                circ2 = circ1;
                                ID2 = ID;
                            }
                            catch
                            {
                            }

                            // A move to another circuit gives the object a new ID in Apply, so
                            // it is then found by its label there.
                            if (circ2 != null && ID2 > 0)
                                this.mainFrame.OpenCompPropsDlg(circ2, circ2.FindComponent(ID2) ?? circ2.FindComponent(label), this);
                        }
                    }
            }
            catch
            {
            }
        } // private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e) 

        /// <summary>
        /// Closes without applying. Because grid edits change only cells and clones, the model
        /// keeps its state as of the last Apply.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                mainFrame.Activate();
                Close();
            }
            catch
            {
            }
        } // private void ButtonCancel_Click(object sender, EventArgs e)

        /// <summary>
        /// Undoes the registration made in the constructor.
        /// </summary>
        private void ManageTerminalStrips_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.mainFrame.minorForms.Remove(this);
        }

        /// <summary>
        /// Removes rows from the grid only. The components are removed from their circuits at the
        /// next Apply. The selection is copied first, because removing a row changes SelectedRows
        /// while it is being enumerated.
        /// </summary>
        private void toolStripButtonUserDelete_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>(dataGridViewTerminals.SelectedRows.Count);
                foreach (DataGridViewRow row in dataGridViewTerminals.SelectedRows)
                    rows.Add(row);
                foreach (DataGridViewRow row in rows)
                    dataGridViewTerminals.Rows.Remove(row);
            }
            catch
            {
            }
        } // private void toolStripButtonUserDelete_Click(object sender, EventArgs e) 

        /// <summary>
        /// Delete is disabled only when the grid becomes empty. Otherwise, selection changes update
        /// it.
        /// </summary>
        private void dataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            try
            {
                if (dataGridViewTerminals.Rows.Count < 1)
                    toolStripButtonUserDelete.Enabled = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies pending edits first, because the RefreshGrid call that follows would otherwise
        /// drop them. The new component's ID is then used to select its row.
        /// </summary>
        private void toolStripButtonNewTermStrip_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonApply_Click(sender, e);

                FTCircuit circ2 = circ;
                if (prj != null && circ == null) circ2 = circ;
                FTComponent comp = mainFrame._f20a3_(this, prj, circ2, this._f240a_);
                RefreshGrid(comp.ID);
            }
            catch
            {
            }
        } // private void toolStripButtonNewTermStrip_Click(object sender, EventArgs e) 

        /// <summary>
        /// Help topic chosen by object class, matching the three modes of TranslateControls.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (this._f240a_ == GalriVia.FTObject.ObjectType._e16b_)
                    SharedResources.OpenHelp(this, "dialog-manage-cables");
                else if (this._f240a_ == GalriVia.FTObject.ObjectType.TerminalStrip)
                    SharedResources.OpenHelp(this, "dialog-manage-terminal-strips");
                else
                    SharedResources.OpenHelp(this, "dlg-manage-global-objs");
            }
            catch
            {
            }
        } // private void buttonHelp_Click(object sender, EventArgs e) 

        /// <summary>
        /// Cancelling stops the default help behaviour, and the request is handled by the Help
        /// button's code instead.
        /// </summary>
        private void HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Handling DataError, even with an empty body, stops DataGridView from showing its default
        /// error dialog, for example when a combo value is not among its items.
        /// </summary>
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Delete is enabled only while at least one row is selected.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            this.toolStripButtonUserDelete.Enabled = this.dataGridViewTerminals.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Disposes the designer container along with the form.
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
        /// Builds the controls and connects their events. The order of the grid's columns defines
        /// the cell indices 0 to 4 used by RefreshGrid, the cell-change handler, Apply and
        /// CellClick. Captions beginning with "~" are keys translated later by TranslateControls.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ManageTerminalStrips));
            this.dataGridViewTerminals = new DataGridView();
            this.ColumnObjectID = new DataGridViewTextBoxColumn();
            this.ColumnDescription = new DataGridViewTextBoxColumn();
            this.ColumnSelection = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewComboBoxColumn();
            this.ColumnProperties = new DataGridViewButtonColumn();
            this.buttonHelp = new Button();
            this.ButtonCancel = new Button();
            this.ButtonOK = new Button();
            this.ButtonApply = new Button();
            this.toolStrip2 = new ToolStrip();
            this.toolStripButtonNewTermStrip = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonUserCut = new ToolStripButton();
            this.toolStripButtonUserCopy = new ToolStripButton();
            this.toolStripButtonUserPaste = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripButtonUserDelete = new ToolStripButton();
            this.panelGrid = new Panel();
            this.ColumnCircuit = new DataGridViewComboBoxColumn();
            ((ISupportInitialize)(this.dataGridViewTerminals)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewTerminals
            // 
            this.dataGridViewTerminals.AllowUserToAddRows = false;
            this.dataGridViewTerminals.AllowUserToResizeRows = false;
            this.dataGridViewTerminals.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewTerminals.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewTerminals.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTerminals.BorderStyle = BorderStyle.None;
            this.dataGridViewTerminals.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTerminals.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnObjectID,
                this.ColumnDescription,
                this.ColumnSelection,
                this.Column2,
                this.ColumnProperties});
            this.dataGridViewTerminals.Dock = DockStyle.Fill;
            this.dataGridViewTerminals.Location = new System.Drawing.Point(0, 25);
            this.dataGridViewTerminals.Name = "_f16b4_";
            this.dataGridViewTerminals.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTerminals.Size = new System.Drawing.Size(618, 304);
            this.dataGridViewTerminals.TabIndex = 0;
            this.dataGridViewTerminals.CellClick += new DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridViewTerminals.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridViewTerminals.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridViewTerminals.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dataGridView_RowsRemoved);
            this.dataGridViewTerminals.SelectionChanged += new EventHandler(this.dataGridView_SelectionChanged);
            // 
            // ColumnObjectID
            // 
            this.ColumnObjectID.FillWeight = 50F;
            this.ColumnObjectID.HeaderText = "~ObjectID";
            this.ColumnObjectID.Name = "ColumnObjectID";
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.HeaderText = "~LabelDescription";
            this.ColumnDescription.Name = "ColumnDescription";
            // 
            // ColumnSelection
            // 
            this.ColumnSelection.FillWeight = 50F;
            this.ColumnSelection.HeaderText = "~MenuItemSelectionCables";
            this.ColumnSelection.Name = "ColumnSelection";
            // 
            // Column2
            // 
            this.Column2.FillWeight = 200F;
            this.Column2.HeaderText = "~ColumnHeaderContainingCircuit";
            this.Column2.Name = "Column2";
            // 
            // ColumnProperties
            // 
            this.ColumnProperties.HeaderText = "~ColumnHeaderFindTarget";
            this.ColumnProperties.Name = "ColumnProperties";
            this.ColumnProperties.Text = "~ButtonFindTarget";
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(532, 352);
            this.buttonHelp.Name = "_f5c_";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "~ButtonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(355, 352);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(274, 352);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.ButtonApply.DialogResult = DialogResult.Cancel;
            this.ButtonApply.Location = new System.Drawing.Point(436, 352);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(90, 23);
            this.ButtonApply.TabIndex = 3;
            this.ButtonApply.Text = "~ButtonApply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new EventHandler(this.ButtonApply_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonNewTermStrip,
                this.toolStripSeparator1,
                this.toolStripButtonUserCut,
                this.toolStripButtonUserCopy,
                this.toolStripButtonUserPaste,
                this.toolStripSeparator4,
                this.toolStripButtonUserDelete});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.RenderMode = ToolStripRenderMode.System;
            this.toolStrip2.Size = new System.Drawing.Size(618, 25);
            this.toolStrip2.TabIndex = 12;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButtonNewTermStrip
            // 
            this.toolStripButtonNewTermStrip.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStripButtonNewTermStrip.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonNewTermStrip.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewTermStrip.Image")));
            this.toolStripButtonNewTermStrip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewTermStrip.Name = "toolStripButtonNewTermStrip";
            this.toolStripButtonNewTermStrip.Size = new System.Drawing.Size(182, 22);
            this.toolStripButtonNewTermStrip.Text = "~ButtonCreateNewTerminalStrip";
            this.toolStripButtonNewTermStrip.Click += new EventHandler(this.toolStripButtonNewTermStrip_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUserCut
            // 
            this.toolStripButtonUserCut.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserCut.Enabled = false;
            this.toolStripButtonUserCut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserCut.Image")));
            this.toolStripButtonUserCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserCut.Name = "toolStripButtonUserCut";
            this.toolStripButtonUserCut.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserCut.Text = "~MenuItemCut";
            // 
            // toolStripButtonUserCopy
            // 
            this.toolStripButtonUserCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserCopy.Enabled = false;
            this.toolStripButtonUserCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserCopy.Image")));
            this.toolStripButtonUserCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserCopy.Name = "toolStripButtonUserCopy";
            this.toolStripButtonUserCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserCopy.Text = "~MenuItemCopy";
            // 
            // toolStripButtonUserPaste
            // 
            this.toolStripButtonUserPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserPaste.Enabled = false;
            this.toolStripButtonUserPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserPaste.Image")));
            this.toolStripButtonUserPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserPaste.Name = "toolStripButtonUserPaste";
            this.toolStripButtonUserPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserPaste.Text = "~MenuItemPaste";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUserDelete
            // 
            this.toolStripButtonUserDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUserDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUserDelete.Image")));
            this.toolStripButtonUserDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUserDelete.Name = "toolStripButtonUserDelete";
            this.toolStripButtonUserDelete.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUserDelete.Text = "~MenuItemDelete";
            this.toolStripButtonUserDelete.Click += new EventHandler(this.toolStripButtonUserDelete_Click);
            // 
            // panelGrid
            // 
            this.panelGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panelGrid.Controls.Add(this.dataGridViewTerminals);
            this.panelGrid.Controls.Add(this.toolStrip2);
            this.panelGrid.Location = new System.Drawing.Point(0, 0);
            this.panelGrid.Margin = new Padding(0, 0, 0, 3);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(618, 329);
            this.panelGrid.TabIndex = 13;
            // 
            // ColumnCircuit
            // 
            this.ColumnCircuit.HeaderText = "~ColumnHeaderContainingCircuit";
            this.ColumnCircuit.Name = "ColumnCircuit";
            this.ColumnCircuit.Width = 169;
            // 
            // ManageTerminalStrips
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(619, 387);
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "ManageTerminalStrips";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ManageTerminalStrips";
            this.Activated += new EventHandler(this.ManageTerminalStrips_Activated);
            this.FormClosed += new FormClosedEventHandler(this.ManageTerminalStrips_FormClosed);
            this.Load += new EventHandler(this.ManageTerminalStrips_Load);
            ((ISupportInitialize)(this.dataGridViewTerminals)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panelGrid.ResumeLayout(false);
            this.panelGrid.PerformLayout();
            this.ResumeLayout(false);
        }
    } // public class ManageTerminalStrips : Form 
} // namespace FluidTools 
