/*
 * Edits one failure configuration in a modal form. Load copies its title, texts, repair mode,
 * status colors and expiration times into the controls, and buttonOK_Click checks the title and
 * writes the controls back into the same object. The project's folders and circuits appear in a
 * tree built by the recursive traverseTree, and selecting a node sets the public _curCirc and
 * _curNode from the ID stored in the node's Tag. Each row of the defective-objects grid carries a
 * failure parameter in its Tag: editing the combo column changes that parameter's error mode, the
 * button column opens a parameter dialog, and removing rows deletes the parameters from the
 * configuration. _AddSelectedErrors builds candidate rows from a circuit's components and their
 * lines, filtered by the designation checkbox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
    public partial class FailureConfigurationDlg : Form
    {
        /// <summary>
        /// Keeps references to the configuration, the project, the list of titles already taken and
        /// the knowledge base; it does not copy them, so buttonOK_Click writes straight into the
        /// caller's ErrConf. InitializeComponent must run before the translate calls, because they
        /// work on the controls and grid columns it creates.
        /// </summary>
        public FailureConfigurationDlg(FTKB kb, GalriVia.FTProject Project, GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration ErrConf, 
            List<string> fc_titles, MainFrame _main_wnd)
        {
            
            InitializeComponent();
            _Failureconfiguration = ErrConf;
            prj = Project;
            _fc_titles = fc_titles;
            _mainwnd = _main_wnd;
            GalriVia.SharedResources.TranslateControls(this);
            GalriVia.SharedResources.TransProg(_dgvAllObjects.Columns);
            GalriVia.SharedResources.TransProg(_dgvCompWithFailures.Columns);
            GalriVia.SharedResources.TranslateItems(comboBoxColorSchemeFalse);
            GalriVia.SharedResources.TranslateItems(comboBoxColorSchemeTrue);
            // The replaced help button is routed to buttonHelp_HelpButtonClicked, so both ways of
            // asking for help open the same topic.
            GalriVia.SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(buttonHelp_HelpButtonClicked));
         
            str_lib = kb;
        }

        private void buttonHelp_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling the event stops the default help handling, and the same help page as the
            // button is opened instead.
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            GalriVia.SharedResources.OpenHelp(this, "dlg-failure-configurations");
        }

        #region Declares

        private GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration _Failureconfiguration;
        private GalriVia.FTProject prj;
        private const int HOT_NODE_WIDTH = 3;
        private FTKB str_lib;
        /// <summary>
        /// Set by the designation checkbox and read by _AddSelectedErrors. When true, objects whose
        /// designator starts with "?" are listed too.
        /// </summary>
        private bool _showWithoutDesignation;
        /// <summary>
        /// Titles that the OK button rejects as duplicates; the check is skipped when this is null.
        /// </summary>
        private List<string> _fc_titles;
        private MainFrame _mainwnd;
        private  System.Windows.Forms.TreeNode _rootnode;
        /// <summary>
        /// Public selection state, set in treeView1_AfterSelect: _curCirc is the circuit whose ID
        /// matches the selected node, and _curNode is the matching tree node or the project root.
        /// </summary>
        public FTCircuit _curCirc;
        public FTTreeNode _curNode;
        #endregion

        #region Dialog

        /// <summary>
        /// load fills entire Dialog form with the parametsrs
        /// </summary>
        private void FailureConfigurationDlg_Load(object sender, EventArgs e)
        {
            textBoxTitle.Text = _Failureconfiguration.Title;
            textBoxDescription.Text = _Failureconfiguration.Description;
            textBoxComment.Text = _Failureconfiguration.Comment;
            checkBoxSuppressLineAnimations.Checked = _Failureconfiguration.suppress_line_animations;
            radioButton1.Checked = _Failureconfiguration.repair_mode == GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.RepairMode.None;
            radioButtonRepairModeReplaceEntireComponent.Checked = _Failureconfiguration.repair_mode == GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.RepairMode.ReplaceEntireComponent;
            radioButtonRepairModeDetermineSpecificFailure.Checked = _Failureconfiguration.repair_mode == GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.RepairMode.DetermineSpecificFailure;
            colorControlColorGreen.color = _Failureconfiguration.color_open;
            colorControlColorRed.color = _Failureconfiguration.color_short;
            // Each expiration time maps to a combo index by its sign: below zero gives 0, above
            // zero gives 1, and zero gives 2. buttonOK_Click maps back to -1, 5 or 0, so a stored
            // 12 loads as index 1 and is saved as 5 after OK.
            if (_Failureconfiguration.ShortExpirationTime < 0)
                comboBoxColorSchemeFalse.SelectedIndex = 0;
            else if (_Failureconfiguration.ShortExpirationTime > 0)
                comboBoxColorSchemeFalse.SelectedIndex = 1;
            else comboBoxColorSchemeFalse.SelectedIndex = 2;
            if (_Failureconfiguration.OpenExpirationTime < 0)
                comboBoxColorSchemeTrue.SelectedIndex = 0;
            else if (_Failureconfiguration.OpenExpirationTime > 0)
                comboBoxColorSchemeTrue.SelectedIndex = 1;
            else comboBoxColorSchemeTrue.SelectedIndex = 2;
            // _curNode starts at the project root. The tree has just been rebuilt and no node is
            // selected yet.
            _curNode = prj._root;
            updateProject(prj);
            updateTreeControl();
            // Both buttons start disabled unless a grid already has selected rows; after this,
            // _dataGridLib_SelectionChanged keeps them in step.
            buttonAdd.Enabled = _dgvAllObjects.SelectedRows != null && _dgvAllObjects.SelectedRows.Count > 0;
            buttonRemove.Enabled = _dgvCompWithFailures.SelectedRows != null && _dgvCompWithFailures.SelectedRows.Count > 0;

        }

        /// <summary>
        /// Builds the child TreeNodes for one project folder, circuits first and subfolders after,
        /// recursing into each subfolder. It returns null instead of an empty array when there is
        /// nothing to show, and callers use that null to decide whether to give a node children.
        /// </summary>
        private TreeNode[] traverseTree(FTTreeNode tree, string project_tool_tip)
        {
            int circCount = tree.Circuits == null ? 0 : tree.Circuits.Count;
            int nodeCount = tree.TreeNodes == null ? 0 : tree.TreeNodes.Count;

            if (circCount + nodeCount == 0)
                return null;
            List<System.Windows.Forms.TreeNode> childnodes = new List<System.Windows.Forms.TreeNode>(circCount + nodeCount);

            if (circCount > 0)
            {
                foreach (FTCircuit circ in tree.Circuits)
                {
                    System.Windows.Forms.TreeNode childCircNode = new System.Windows.Forms.TreeNode(circ._title);
                    // Image choice: 4 for macro pages, 2 for a circuit with _wrong_layer equal to
                    // 0 or when the list holds fewer than four images, otherwise 3. For example, a
                    // circuit with _wrong_layer 1 gets image 3 with the five designer images.
                    if (circ._isMacroPage)
                    {
                        childCircNode.ImageIndex = childCircNode.SelectedImageIndex = 4;
                    }
                    else if (circ._wrong_layer == 0 || imageList1.Images.Count < 4)
                        childCircNode.ImageIndex = childCircNode.SelectedImageIndex = 2;
                    else
                        childCircNode.ImageIndex = childCircNode.SelectedImageIndex = 3;

                    childCircNode.ToolTipText = circ.file_name;
                    // The circuit ID in Tag is what treeView1_AfterSelect uses to look up _curCirc
                    // and _curNode.
                    childCircNode.Tag = circ.ID;
                    childnodes.Add(childCircNode);
                }
            }

            if (nodeCount > 0)
            {
                foreach (FTTreeNode node in tree.TreeNodes)
                {
                    // Root entries are skipped so the project root does not appear again beneath
                    // itself.
                    if (node.isRoot)
                        continue;

                    string name = node.text;

                    string fullname = tree.text + "." + name;

                    // A subfolder with no circuits and no non-root subfolders gets null here and
                    // becomes a leaf node without the open-folder selected image.
                    System.Windows.Forms.TreeNode[] childNodes = traverseTree(node, project_tool_tip);

                    System.Windows.Forms.TreeNode childtreenode;

                    if (childNodes != null)
                    {
                        childtreenode = new System.Windows.Forms.TreeNode(name, childNodes);
                        childtreenode.SelectedImageIndex = 1;
                    }
                    else
                        childtreenode = new System.Windows.Forms.TreeNode(name);

                    childtreenode.ToolTipText = project_tool_tip;
                    childtreenode.Tag = node.ID;
                    childnodes.Add(childtreenode);
                }
            }

            if (childnodes.Count > 0)
                return childnodes.ToArray();
            return null;
        }

        /// <summary>
        /// Rebuilds the whole tree from the project. It shows the form when the root has anything
        /// to list and hides it otherwise, so calling it on a project without circuits or
        /// subfolders hides the dialog.
        /// </summary>
        public void updateProject(FTProject project)
        {
            treeView1.SuspendLayout();
            treeView1.Nodes.Clear();
            // _rootnode is cleared here and not assigned again in this method.
            _rootnode = null;

            System.Windows.Forms.TreeNode[] childNodes = traverseTree(project._root, project.file_name);

            if (childNodes != null)
            {
                // The root label falls back to the project file's name, without its directory,
                // when the root node's text is null or empty.
                System.Windows.Forms.TreeNode rootnode = new System.Windows.Forms.TreeNode(!string.IsNullOrEmpty(project._root.text) ? project._root.text 
                    : System.IO.Path.GetFileName(project.file_name), childNodes);
                    rootnode.SelectedImageIndex = 1;
                    rootnode.ToolTipText = project.file_name;
 

                    treeView1.Nodes.Add(rootnode);
                    treeView1.Nodes[0].ExpandAll();
                    if (_rootnode != null)
                    {
                        treeView1.SelectedNode = _rootnode;
                    }
                    this.Show();
               

            }
            else
            {
              this.Hide();
            }

            treeView1.ResumeLayout();
        }

        void prj_Changed(object sender, EventArgs e)
        {
            // Rebuilds the tree from the stored project, ignoring the sender.
            updateProject(prj);
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Circuit and folder nodes both carry a long ID. The visible root has no Tag and
                // takes the else branch, which resets the selection to no circuit and the project
                // root.
                if (treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is long)
                {
                    long id = (long)treeView1.SelectedNode.Tag;
                    // Both lookups use the same ID, so a circuit node sets _curCirc and a folder
                    // node sets _curNode, each through its own lookup.
                    _curCirc = prj.get_circuit_by_id(id);
                    _curNode = prj.FindTreeNode(id);
                }
                else
                {
                    _curCirc = null;
                    _curNode = prj._root;
                }
            }
            catch
            {
                // If a lookup throws, only _curCirc is cleared, and _curNode keeps its previous
                // value.
                _curCirc = null;
            }
            updateTreeControl();
        }

        private void updateTreeControl()
        {
        }

        #endregion

        /// <summary>
        /// For each key, appends a line of the form "translated key: translated key+Description" to
        /// text. Keys whose description text still contains a tilde are left out. Any exception
        /// returns an empty string, which drops text that was already built.
        /// </summary>
        private static string AppendDescriptions(string text, string[] keys)
        {
            try
            {
                foreach (string key in keys)
                {
                    string description = GalriVia.SharedResources.TransProg(key + "Description");
                    if (!description.Contains("~"))
                    {
                        text = text + GalriVia.SharedResources.TransProg(key) + ": " + description + Environment.NewLine;
                    }
                }
                return text;
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Adds one row per listable component and per listable line of the circuit's components to
        /// rows. error_objs holds the IDs to leave out and is only read, so a line reached through
        /// several connectors gets one row per connector. Each component has its own try, so an
        /// exception skips the rest of that component and its lines but not the other components.
        /// </summary>
        private void _AddSelectedErrors(List<DataGridViewRow> rows, FTCircuit circ, Dictionary<long, bool> error_objs)
        {

            foreach (FTComponent comp in circ.Components)
            {
                try
                { 
                    // A component qualifies only if it is not excluded, has a non-empty
                    // designation and has a parameter set with an integer-typed "error_mode"
                    // parameter.
                    if ((!error_objs.ContainsKey(comp.ID)) && (!String.IsNullOrEmpty(comp.designation)) && (comp.parameter_set != null))
                    {
                        FTKB.KBClass.FTParameter _error_mode1 = comp.parameter_set.FindParam("error_mode");

                        if ((_error_mode1 != null) && (_error_mode1 is FTKB.KBClass._c21c_Int)) 
                        {
                            FTKB.KBClass._c21c_Int _error_mode = (FTKB.KBClass._c21c_Int)_error_mode1;
                            string str_comp_designator = comp.designation;
                            if (str_comp_designator == null) str_comp_designator = "?";

                            // Unless the checkbox is set, designators beginning with "?" are
                            // hidden.
                            if (_showWithoutDesignation || !str_comp_designator.StartsWith("?"))
                            {
                                string title = comp.DKI != null ? comp.DKI.description : "";

                                if ((!String.IsNullOrEmpty(str_comp_designator)) || !String.IsNullOrEmpty(title))
                                {
                                    // A blank description is replaced by the translated generic
                                    // component title.
                                    if (string.IsNullOrWhiteSpace(title))
                                    {
                                        title = GalriVia.SharedResources.TransProg("~TitleComponent");
                                    }

                                    DataGridViewTextBoxCell cellText1 = new DataGridViewTextBoxCell();
                                    cellText1.Value = str_comp_designator;
                                    DataGridViewTextBoxCell cellText2 = new DataGridViewTextBoxCell();
                                    cellText2.Value = circ._pageTitle;
                                    DataGridViewTextBoxCell dataGridViewTextBoxCell3 = new DataGridViewTextBoxCell();
                                    dataGridViewTextBoxCell3.Value = GalriVia.SharedResources.TransProg(title, true);
                                    DataGridViewRow dgRow = new DataGridViewRow();
                                    dgRow.Cells.AddRange(cellText1, cellText2, dataGridViewTextBoxCell3);
                                    // The component itself goes into the row's Tag so that later
                                    // handlers can get at the object behind the row.
                                    dgRow.Tag = comp;
                                    rows.Add(dgRow);
                                }
                            }
                        }
                    } //include cables

                    foreach (FTConnector con1 in comp.GetAllConnectors()) 
                    {

                        // Lines are not checked for an "error_mode" parameter; they need only a
                        // non-empty designation and a parameter set.
                        if ( con1.line != null  && (!error_objs.ContainsKey(con1.line.ID)) && (!String.IsNullOrEmpty(con1.line.designation)) && con1.line.parameter_set != null)
                        {
                          string str_comp_designator = con1.line.designation;
                          if (str_comp_designator == null) str_comp_designator = "?";

                          if (_showWithoutDesignation || !str_comp_designator.StartsWith("?"))
                          {
                              string title = con1.line.DKI != null ? con1.line.DKI.description : "";

                              if ((!String.IsNullOrEmpty(str_comp_designator)) || !String.IsNullOrEmpty(title))
                              {
                                  if (string.IsNullOrWhiteSpace(title))
                                  {
                                      title = GalriVia.SharedResources.TransProg("~ObjectTypeLine");
                                  }
                                  DataGridViewTextBoxCell cellText1 = new DataGridViewTextBoxCell();
                                  cellText1.Value = con1.line.designation;
                                  DataGridViewTextBoxCell cellText2 = new DataGridViewTextBoxCell();
                                  cellText2.Value = circ._pageTitle;
                                  DataGridViewTextBoxCell dataGridViewTextBoxCell3 = new DataGridViewTextBoxCell();
                                  // Unlike the component rows, a line's description is put into
                                  // the cell without going through TransProg.
                                  dataGridViewTextBoxCell3.Value = title;
                                  DataGridViewRow dgRow = new DataGridViewRow();
                                  dgRow.Cells.AddRange(cellText1, cellText2, dataGridViewTextBoxCell3);
                                  dgRow.Tag = con1.line;
                                  rows.Add(dgRow);
                              }
                          }
                        }
                    }

                }
                catch { }
                    
            }
        }

        #region buttons

        private void buttonAdd_Click(object sender, EventArgs e)
        {
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // The matches are collected first and removed in a second loop, because Parameters
                // cannot be changed while it is being enumerated.
                List<GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter> paras = new List<GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter>();
                foreach (DataGridViewRow row in _dgvCompWithFailures.SelectedRows)
                {
                    foreach (GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter s in _Failureconfiguration.Parameters)
                    {
                        // Matching is by reference: a row is removed only if its Tag is the same
                        // Parameter object that is in the configuration.
                        if (row.Tag == s)
                        {
                            paras.Add(s);
                        }
                    }

                }

                foreach (GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter s in paras)
                {
                    _Failureconfiguration.Parameters.Remove(s);
                }
            }
            catch { }
            updateTreeControl();
        }

        private void _dataGridErrors_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }


        /// <summary>
        /// ButtonOK's DialogResult is OK, so the form closes after this handler unless it sets
        /// DialogResult to None. Both title checks do that to keep the dialog open and put the
        /// focus back on the title.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(textBoxTitle.Text))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;

                    MessageBox.Show(GalriVia.SharedResources.TransProg("~MessagePleaseEnterText").Replace("%TITLE%", 
                        GalriVia.SharedResources.TransProg("~ColumnHeaderTitle")), 
                        "FluidDraw Professional", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    textBoxTitle.Focus();
                    return;
                }

                // List.Contains compares strings exactly, so "Pump" and "pump" count as different
                // titles.
                if (_fc_titles != null && _fc_titles.Contains(textBoxTitle.Text))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;

                    MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageTitleAlreadyExists").Replace("%TEXT%", textBoxTitle.Text).
                        Replace("%TITLE%", GalriVia.SharedResources.TransProg("~ColumnHeaderTitle")), 
                        "FluidDraw Professional", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    textBoxTitle.Focus();
                    return;
                }

                _Failureconfiguration.Title = textBoxTitle.Text;
                _Failureconfiguration.Description = textBoxDescription.Text;
                _Failureconfiguration.Comment = textBoxComment.Text;
                _Failureconfiguration.suppress_line_animations = checkBoxSuppressLineAnimations.Checked;
                if (radioButtonRepairModeDetermineSpecificFailure.Checked)
                {
                    _Failureconfiguration.repair_mode = GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.RepairMode.DetermineSpecificFailure;
                }
                else if (radioButtonRepairModeReplaceEntireComponent.Checked)
                {
                    _Failureconfiguration.repair_mode = GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.RepairMode.ReplaceEntireComponent;
                }
                else
                {
                    _Failureconfiguration.repair_mode = GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.RepairMode.None;
                }
                _Failureconfiguration.color_open = colorControlColorGreen.color;
                _Failureconfiguration.color_short = colorControlColorRed.color;

                // Index 0 is saved as -1, index 1 as 5 and any other index as 0, the reverse of
                // the sign mapping in Load.
                if (comboBoxColorSchemeFalse.SelectedIndex == 0)
                    _Failureconfiguration.ShortExpirationTime = -1;
                else if (comboBoxColorSchemeFalse.SelectedIndex == 1)
                    _Failureconfiguration.ShortExpirationTime = 5;
                else _Failureconfiguration.ShortExpirationTime = 0;

                if (comboBoxColorSchemeTrue.SelectedIndex == 0)
                    _Failureconfiguration.OpenExpirationTime = -1;
                else if (comboBoxColorSchemeTrue.SelectedIndex == 1)
                    _Failureconfiguration.OpenExpirationTime = 5;
                else _Failureconfiguration.OpenExpirationTime = 0;
            }
            catch { }
        }

    #endregion
        /// <summary>
        /// Orders grid rows by the text of their first cell, the designator, using string.Compare,
        /// which is culture-sensitive. A null row sorts before any other row, and if a first cell's
        /// Value is null the exception is caught and the rows count as equal.
        /// </summary>
        public class CompWithFailureRowComp : IComparer<DataGridViewRow>
        {
             

            public int Compare(DataGridViewRow a, DataGridViewRow b)
            {
                try
                {
                    if (a == b) return 0;
                    if (a == null) return -1;
                    if (b == null) return 1;

                    return string.Compare(a.Cells[0].Value.ToString(), b.Cells[0].Value.ToString());
                }
                catch { }
                return 0;
            }
        }

        private void _dataGridErrors_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 3 is the error-model combo column. Its cell keeps an int array in Tag
                // that runs parallel to the combo's Items.
                if (e.ColumnIndex == 3 && e.RowIndex >= 0)
                {
                    DataGridViewRow row = _dgvCompWithFailures.Rows[e.RowIndex];
                    GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter param = (GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter)row.Tag;
                    int cnt = 0;
                    // Finds where the selected text sits in the combo items and stores the int at
                    // the same index. For example, with items {"A","B"}, Tag {7,9} and value "B",
                    // cnt reaches 1 and error_mode_value becomes 9.
                    foreach (string s in ((DataGridViewComboBoxCell)row.Cells[e.ColumnIndex]).Items)
                    {
                        if (row.Cells[e.ColumnIndex].Value.ToString() == s)
                        {
                            param.error_mode_value = ((int[])row.Cells[e.ColumnIndex].Tag)[cnt];
                            break;
                        }
                        ++cnt;

                    }
                }
            }
            catch { }
        }

        private void checkBoxShowNodesWithoutNameAndTitle_CheckedChanged(object sender, EventArgs e)
        {
            // Only the flag is stored here; _AddSelectedErrors reads it when it builds rows.
            _showWithoutDesignation = checkBoxShowNodesWithoutNameAndTitle.Checked;
            updateTreeControl();

        }

        /// <summary>
        /// Wired only to the all-objects grid, but it also updates the remove button from the
        /// defective grid's selection.
        /// </summary>
        private void _dataGridLib_SelectionChanged(object sender, EventArgs e)
        {
            buttonAdd.Enabled = _dgvAllObjects.SelectedRows != null && _dgvAllObjects.SelectedRows.Count > 0;
            buttonRemove.Enabled = _dgvCompWithFailures.SelectedRows != null && _dgvCompWithFailures.SelectedRows.Count > 0;
        }

        private void _dataGridErrors_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 4 is the parameter button column. The dialog opens modally only if the
                // row's Parameter has at least one knowledge-base parameter, and it works on that
                // Parameter object directly.
                if (e.ColumnIndex == 4 && e.RowIndex >= 0)//button_parameters_for_comp_clicked
                {
                    GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter param = (GalriVia.FTSimulation.FailureConfigurations.FailureConfiguration.Parameter)_dgvCompWithFailures.Rows[e.RowIndex].Tag;
                    if (param != null && param.kb_parameters != null && param.kb_parameters.Count > 0)
                    {
                        CompCtrls.FailureParameterDlg ParameterDialog = new CompCtrls.FailureParameterDlg(str_lib, param);
                        ParameterDialog.ShowDialog();
                    }
                }
            }
            catch { }
        }

        private void _dataGridErrors_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
    }
}
