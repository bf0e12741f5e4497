using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.CSharp;

using FluidTools;
using GalriVia;

namespace FluidTools
{
    /// <summary>
    /// Dialog over one failure configuration. Add, edit, delete, reorder and show/hide change
    /// failureConfig.Standards as soon as they happen, not when OK is pressed.
    /// </summary>
    public class ManageErrorConfigurationsDialog : Form
    {
        private FTProject prj;
        private GalriVia.ProjectSettings.FailureModels failureConfig;
        private FTKB kb;
        private MainFrame mainFrame;

        private bool updatingList = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listViewFailureModels;
        private System.Windows.Forms.ColumnHeader columnHeaderTitle;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonDelete;
        public System.Windows.Forms.Button ButtonHelp;
        public System.Windows.Forms.Button ButtonCancel;
        public System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.ColumnHeader columnHeaderComment;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBoxPassword;
        private System.Windows.Forms.CheckBox checkBoxPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.CheckBox checkBoxAllowFailureFree;
        private System.Windows.Forms.CheckBox checkBoxProhibitModification;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonWiresRowsUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton toolStripButtonWiresRowsDown;
        private System.Windows.Forms.GroupBox groupBoxDefaultConfiguration;
        private System.Windows.Forms.ComboBox comboBoxDefaultConfiguration;
        private System.Windows.Forms.ColumnHeader columnHeaderShow;

        public ManageErrorConfigurationsDialog(FTKB kb, FTProject Project, GalriVia.ProjectSettings.FailureModels fms, MainFrame _main_wnd)
        {
            InitializeComponent();

            prj = Project;
            this.kb = kb;
            failureConfig = fms;
            mainFrame = _main_wnd;

            SharedResources.TranslateControls(this);
            SharedResources.TransProg(listViewFailureModels.Columns);
            SharedResources.ReplaceHelpButton(this, ButtonHelp, Form_HelpButtonClicked);
            // Strips trailing dots from the menu caption, so "Manage..." becomes "Manage".
            Text = SharedResources.TransProg("~MenuItemManageFailureModels").TrimEnd(new char[] {'.'});
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Edit, delete and reordering stay disabled until a row is selected;
            // listViewFailureModels_SelectedIndexChanged turns them on.
            buttonDelete.Enabled = buttonEdit.Enabled = toolStrip4.Enabled = false;

            textBoxPassword.Text = failureConfig.Password;

            // A stored non-empty password ticks the box and unlocks the text field; null or empty
            // leaves both off.
            if (!string.IsNullOrEmpty(textBoxPassword.Text))
            {
                checkBoxPassword.Checked = true;
                textBoxPassword.Enabled = true;
            }
            else
            {
                checkBoxPassword.Checked = false;
                textBoxPassword.Enabled = false;
            }

            checkBoxProhibitModification.Checked = failureConfig.ReadOnly;
            checkBoxAllowFailureFree.Checked = failureConfig.Enabled;

            // The combo uses DropDownList style, so setting Text only selects an item that already
            // exists. The name is read first and applied after UpdateList so the list is in place
            // when it is matched.
            string txt = failureConfig.Info;
            UpdateList(0);
            comboBoxDefaultConfiguration.Text = txt;
        }

        private void UpdateList(int selectIndex = -1)
        {
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            try
            {
                // Holds every existing title, for _cc5_ to see alongside the new entry.
                List<string> titles = new List<string>(failureConfig.Standards.Count);
                foreach (GalriVia.ProjectSettings.FailureModels.FailureStandard fmi in failureConfig.Standards)
                {
                    titles.Add(fmi.Title);
                }

                // The entry starts with an empty title. It joins the list only if _cc5_ returns
                // OK; otherwise it is dropped.
                GalriVia.ProjectSettings.FailureModels.FailureStandard fm = new GalriVia.ProjectSettings.FailureModels.FailureStandard("");

                FailureConfigurationDlg item_form = new FailureConfigurationDlg(kb, prj, fm, titles, mainFrame);

                if (item_form.ShowDialog() == DialogResult.OK)
                {
                    failureConfig.Standards.Add(fm);
                    // The new entry is appended, so its index is Count - 1.
                    UpdateList(failureConfig.Standards.Count - 1);
                }
            }
            catch
            {
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // MultiSelect is off, so at most one row is ever selected.
                if (listViewFailureModels.SelectedItems != null && listViewFailureModels.SelectedItems.Count == 1)
                {
                    GalriVia.ProjectSettings.FailureModels.FailureStandard fm = (GalriVia.ProjectSettings.FailureModels.FailureStandard)listViewFailureModels.SelectedItems[0].Tag;

                    List<string> titles = new List<string>(failureConfig.Standards.Count);
                    // Leaves out only the entry being edited, so the list holds the other entries'
                    // titles.
                    foreach (GalriVia.ProjectSettings.FailureModels.FailureStandard other in failureConfig.Standards)
                    {
                        if (other != fm)
                        {
                            titles.Add(other.Title);
                        }
                    }

                    // The row index is used as the position in Standards. This relies on the rows
                    // being in the same order as that list.
                    int index = listViewFailureModels.SelectedIndices[0];

                    // _cc5_ works on a clone, so Cancel leaves the stored entry untouched. On OK
                    // the clone takes the original's place at the same index.
                    GalriVia.ProjectSettings.FailureModels.FailureStandard new_fm = fm.Clone();

                    FailureConfigurationDlg item_form = new FailureConfigurationDlg(kb, prj, new_fm, titles, mainFrame);

                    if (item_form.ShowDialog() == DialogResult.OK)
                    {
                        failureConfig.Standards.Remove(fm);
                        failureConfig.Standards.Insert(index, new_fm);
                        UpdateList(index);
                    }
                }
            }
            catch
            {
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (listViewFailureModels.SelectedItems != null && listViewFailureModels.SelectedItems.Count == 1)
                {
                    GalriVia.ProjectSettings.FailureModels.FailureStandard fm = (GalriVia.ProjectSettings.FailureModels.FailureStandard)listViewFailureModels.SelectedItems[0].Tag;

                    failureConfig.Standards.Remove(fm);
                    UpdateList();
                }
            }
            catch
            {
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dlg-failure-configurations");
        }

        void Form_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the default context-help mode of the title-bar help button; the
            // help page opens instead.
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonWiresRowsUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (listViewFailureModels.SelectedItems != null && listViewFailureModels.SelectedItems.Count == 1)
                {
                    GalriVia.ProjectSettings.FailureModels.FailureStandard fm = (GalriVia.ProjectSettings.FailureModels.FailureStandard)listViewFailureModels.SelectedItems[0].Tag;
                    int index = listViewFailureModels.SelectedIndices[0];
                    // The top entry cannot move up. Removing it and inserting at index - 1 swaps
                    // it with the one above.
                    if (index > 0)
                    {
                        failureConfig.Standards.Remove(fm);
                        failureConfig.Standards.Insert(index - 1, fm);
                        UpdateList(index);
                    }
                }
            }
            catch
            {
            }
        }

        private void toolStripButtonWiresRowsDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (listViewFailureModels.SelectedItems != null && listViewFailureModels.SelectedItems.Count == 1)
                {
                    GalriVia.ProjectSettings.FailureModels.FailureStandard fm = (GalriVia.ProjectSettings.FailureModels.FailureStandard)listViewFailureModels.SelectedItems[0].Tag;
                    int index = listViewFailureModels.SelectedIndices[0];
                    // The last entry cannot move down. For [A,B,C], moving A (0): removal gives
                    // [B,C], and inserting at 1 gives [B,A,C].
                    if (index < listViewFailureModels.Items.Count - 1)
                    {
                        failureConfig.Standards.Remove(fm);
                        failureConfig.Standards.Insert(index + 1, fm);
                        UpdateList(index);
                    }
                }
            }
            catch
            {
            }
        }

        private void listViewFailureModels_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // ItemChecked also fires for check changes made in code. While updatingList is
                // set, those are not written to Visible and do not re-enter UpdateList.
                if (!updatingList)
                {
                    ((GalriVia.ProjectSettings.FailureModels.FailureStandard)e.Item.Tag).Visible = e.Item.Checked;
                    UpdateList();
                }
            }
            catch
            {
            }
        }

        private void checkBoxPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking only disables the box; the typed text is kept.
            textBoxPassword.Enabled = checkBoxPassword.Checked;
        }

        private void checkBoxAllowFailureFree_CheckedChanged(object sender, EventArgs e)
        {
            UpdateList();
        }

        private void listViewFailureModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonDelete.Enabled = buttonEdit.Enabled = listViewFailureModels.SelectedItems != null && listViewFailureModels.SelectedItems.Count > 0;
            // Reordering needs at least two rows and a selection.
            toolStrip4.Enabled = listViewFailureModels.Items.Count > 1 && listViewFailureModels.SelectedIndices != null && listViewFailureModels.SelectedIndices.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageErrorConfigurationsDialog));
            this.listViewFailureModels = new System.Windows.Forms.ListView();
            this.columnHeaderShow = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTitle = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderComment = new System.Windows.Forms.ColumnHeader();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxDefaultConfiguration = new System.Windows.Forms.GroupBox();
            this.comboBoxDefaultConfiguration = new System.Windows.Forms.ComboBox();
            this.groupBoxPassword = new System.Windows.Forms.GroupBox();
            this.checkBoxPassword = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.checkBoxAllowFailureFree = new System.Windows.Forms.CheckBox();
            this.checkBoxProhibitModification = new System.Windows.Forms.CheckBox();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonWiresRowsUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonWiresRowsDown = new System.Windows.Forms.ToolStripButton();
            this.groupBox1.SuspendLayout();
            this.groupBoxDefaultConfiguration.SuspendLayout();
            this.groupBoxPassword.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewFailureModels
            // 
            this.listViewFailureModels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewFailureModels.CheckBoxes = true;
            this.listViewFailureModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderShow,
            this.columnHeaderTitle,
            this.columnHeaderDescription,
            this.columnHeaderComment});
            this.listViewFailureModels.FullRowSelect = true;
            this.listViewFailureModels.HideSelection = false;
            this.listViewFailureModels.Location = new System.Drawing.Point(12, 26);
            this.listViewFailureModels.MultiSelect = false;
            this.listViewFailureModels.Name = "listViewFailureModels";
            this.listViewFailureModels.ShowGroups = false;
            this.listViewFailureModels.ShowItemToolTips = true;
            this.listViewFailureModels.Size = new System.Drawing.Size(552, 247);
            this.listViewFailureModels.TabIndex = 0;
            this.listViewFailureModels.UseCompatibleStateImageBehavior = false;
            this.listViewFailureModels.View = System.Windows.Forms.View.Details;
            this.listViewFailureModels.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewFailureModels_ItemChecked);
            this.listViewFailureModels.SelectedIndexChanged += new System.EventHandler(this.listViewFailureModels_SelectedIndexChanged);
            // 
            // columnHeaderShow
            // 
            this.columnHeaderShow.Text = "~ColumnHeaderShowItem";
            this.columnHeaderShow.Width = 80;
            // 
            // columnHeaderTitle
            // 
            this.columnHeaderTitle.Text = "~ColumnHeaderTitle";
            this.columnHeaderTitle.Width = 147;
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "~LabelDescription";
            this.columnHeaderDescription.Width = 157;
            // 
            // columnHeaderComment
            // 
            this.columnHeaderComment.Text = "~ColumnHeaderComment";
            this.columnHeaderComment.Width = 160;
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNew.Location = new System.Drawing.Point(585, 26);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(110, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "~ButtonNew";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit.Location = new System.Drawing.Point(585, 55);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(110, 23);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "~ButtonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Location = new System.Drawing.Point(585, 84);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(110, 23);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "~ButtonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonHelp.Location = new System.Drawing.Point(620, 487);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.ButtonHelp.TabIndex = 6;
            this.ButtonHelp.Text = "~ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(539, 487);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 5;
            this.ButtonCancel.Text = "~ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(458, 487);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 4;
            this.ButtonOK.Text = "~ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.groupBoxDefaultConfiguration);
            this.groupBox1.Controls.Add(this.groupBoxPassword);
            this.groupBox1.Controls.Add(this.checkBoxAllowFailureFree);
            this.groupBox1.Controls.Add(this.checkBoxProhibitModification);
            this.groupBox1.Location = new System.Drawing.Point(12, 279);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(552, 202);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "~LabelProperties";
            // 
            // groupBoxDefaultConfiguration
            // 
            this.groupBoxDefaultConfiguration.Controls.Add(this.comboBoxDefaultConfiguration);
            this.groupBoxDefaultConfiguration.Location = new System.Drawing.Point(6, 69);
            this.groupBoxDefaultConfiguration.Name = "groupBoxDefaultConfiguration";
            this.groupBoxDefaultConfiguration.Size = new System.Drawing.Size(342, 49);
            this.groupBoxDefaultConfiguration.TabIndex = 4;
            this.groupBoxDefaultConfiguration.TabStop = false;
            this.groupBoxDefaultConfiguration.Text = "~DefaultFailureConfiguration";
            // 
            // comboBoxDefaultConfiguration
            // 
            this.comboBoxDefaultConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDefaultConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultConfiguration.FormattingEnabled = true;
            this.comboBoxDefaultConfiguration.Location = new System.Drawing.Point(6, 19);
            this.comboBoxDefaultConfiguration.Name = "comboBoxDefaultConfiguration";
            this.comboBoxDefaultConfiguration.Size = new System.Drawing.Size(330, 21);
            this.comboBoxDefaultConfiguration.TabIndex = 3;
            // 
            // groupBoxPassword
            // 
            this.groupBoxPassword.Controls.Add(this.checkBoxPassword);
            this.groupBoxPassword.Controls.Add(this.textBoxPassword);
            this.groupBoxPassword.Location = new System.Drawing.Point(6, 132);
            this.groupBoxPassword.Name = "groupBoxPassword";
            this.groupBoxPassword.Size = new System.Drawing.Size(342, 51);
            this.groupBoxPassword.TabIndex = 2;
            this.groupBoxPassword.TabStop = false;
            // 
            // checkBoxPassword
            // 
            this.checkBoxPassword.AutoSize = true;
            this.checkBoxPassword.Location = new System.Drawing.Point(6, -1);
            this.checkBoxPassword.Name = "checkBoxPassword";
            this.checkBoxPassword.Size = new System.Drawing.Size(105, 17);
            this.checkBoxPassword.TabIndex = 3;
            this.checkBoxPassword.Text = "~LabelPassword";
            this.checkBoxPassword.UseVisualStyleBackColor = true;
            this.checkBoxPassword.CheckedChanged += new System.EventHandler(this.checkBoxPassword_CheckedChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(6, 21);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(330, 20);
            this.textBoxPassword.TabIndex = 0;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // checkBoxAllowFailureFree
            // 
            this.checkBoxAllowFailureFree.AutoSize = true;
            this.checkBoxAllowFailureFree.Location = new System.Drawing.Point(12, 42);
            this.checkBoxAllowFailureFree.Name = "checkBoxAllowFailureFree";
            this.checkBoxAllowFailureFree.Size = new System.Drawing.Size(189, 17);
            this.checkBoxAllowFailureFree.TabIndex = 1;
            this.checkBoxAllowFailureFree.Text = "~OptionAllowFailureFreeSimulation";
            this.checkBoxAllowFailureFree.UseVisualStyleBackColor = true;
            this.checkBoxAllowFailureFree.CheckedChanged += new System.EventHandler(this.checkBoxAllowFailureFree_CheckedChanged);
            // 
            // checkBoxProhibitModification
            // 
            this.checkBoxProhibitModification.AutoSize = true;
            this.checkBoxProhibitModification.Location = new System.Drawing.Point(12, 19);
            this.checkBoxProhibitModification.Name = "checkBoxProhibitModification";
            this.checkBoxProhibitModification.Size = new System.Drawing.Size(185, 17);
            this.checkBoxProhibitModification.TabIndex = 0;
            this.checkBoxProhibitModification.Text = "~OptionProhibitCircuitModification";
            this.checkBoxProhibitModification.UseVisualStyleBackColor = true;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.toolStripButtonWiresRowsUp,
            this.toolStripSeparator10,
            this.toolStripButtonWiresRowsDown});
            this.toolStrip4.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip4.Location = new System.Drawing.Point(593, 123);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip4.Size = new System.Drawing.Size(24, 60);
            this.toolStrip4.TabIndex = 17;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(22, 6);
            // 
            // toolStripButtonWiresRowsUp
            // 
            this.toolStripButtonWiresRowsUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWiresRowsUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWiresRowsUp.Image")));
            this.toolStripButtonWiresRowsUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWiresRowsUp.Name = "toolStripButtonWiresRowsUp";
            this.toolStripButtonWiresRowsUp.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonWiresRowsUp.Text = "~ButtonUp";
            this.toolStripButtonWiresRowsUp.Click += new System.EventHandler(this.toolStripButtonWiresRowsUp_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(22, 6);
            // 
            // toolStripButtonWiresRowsDown
            // 
            this.toolStripButtonWiresRowsDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWiresRowsDown.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonWiresRowsDown.Image")));
            this.toolStripButtonWiresRowsDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonWiresRowsDown.Name = "toolStripButtonWiresRowsDown";
            this.toolStripButtonWiresRowsDown.Size = new System.Drawing.Size(22, 20);
            this.toolStripButtonWiresRowsDown.Text = "~ButtonDown";
            this.toolStripButtonWiresRowsDown.Click += new System.EventHandler(this.toolStripButtonWiresRowsDown_Click);
            // 
            // ManageErrorConfigurationsDialog
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(707, 522);
            this.Controls.Add(this.toolStrip4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.listViewFailureModels);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "_cfb_";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~TitleManageErrorConfigurations";
            this.Load += new System.EventHandler(this.Form_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxDefaultConfiguration.ResumeLayout(false);
            this.groupBoxPassword.ResumeLayout(false);
            this.groupBoxPassword.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
