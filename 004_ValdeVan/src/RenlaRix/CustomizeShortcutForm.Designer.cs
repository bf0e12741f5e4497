using System.ComponentModel;
using System.Windows.Forms;

namespace RenlaRix
{
    /// <summary>
    /// Form for customization of the shortcuts of the ribbon.
    /// </summary>
    public partial class CustomizeShortcutForm
    {
        /// <summary>
        /// Designer attribute to declare intializing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The text box to read the shortcut to assign.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxReadShortcut;
        /// <summary>
        /// The button to assign the shortcut.
        /// </summary>
        private System.Windows.Forms.Button buttonAssignShortcut;
        /// <summary>
        /// The button to accept changes.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// The button to deny changes.
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// The table layout panel used to structure the controls.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The label identifying the text box, that contains the actually set shortcut.
        /// </summary>
        private System.Windows.Forms.Label labelCurrentShortcut;
        /// <summary>
        /// The label identifying the text box, that will be the new shortcut key.
        /// </summary>
        private System.Windows.Forms.Label labelNewShortcut;
        /// <summary>
        /// The label identifying the text box, that contains the actually set shortcut.
        /// </summary>
        private System.Windows.Forms.Label labelCurrentShortcutText;
        /// <summary>
        /// The label identifying the function for the shortcuts.
        /// </summary>
        private System.Windows.Forms.Label labelCommand;
        /// <summary>
        /// The label identifying the selected command.
        /// </summary>
        private System.Windows.Forms.Label labelCommandText;
        /// <summary>
        /// The label for alerting the user that a shortcut is already in use.
        /// </summary>
        private System.Windows.Forms.Label labelShortcutAlreadyAssigned;
        /// <summary>
        /// The button for removing a shortcut.
        /// </summary>
        private System.Windows.Forms.Button buttonRemoveShortcut;
        /// <summary>
        /// The list of the ribbon commands.
        /// </summary>
        private ListViewEx listViewCommands;
        /// <summary>
        /// The debug text box.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDebug;
        /// <summary>
        /// The button to delete all shortcuts.
        /// </summary>
        private Button buttonDeleteAllShortcuts;
        /// <summary>
        /// The button to reset the shortcuts to default.
        /// </summary>
        private Button buttonResetToDefault;
        /// <summary>
        /// The button to create test files.
        /// </summary>
        private System.Windows.Forms.Button buttonCreateTestFiles;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed, otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Member for the table layout panel to structure the buttons.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.textBoxReadShortcut = new System.Windows.Forms.TextBox();
			this.buttonAssignShortcut = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.textBoxDebug = new System.Windows.Forms.TextBox();
			this.labelCommand = new System.Windows.Forms.Label();
			this.labelCommandText = new System.Windows.Forms.Label();
			this.labelCurrentShortcutText = new System.Windows.Forms.Label();
			this.labelNewShortcut = new System.Windows.Forms.Label();
			this.labelShortcutAlreadyAssigned = new System.Windows.Forms.Label();
			this.buttonRemoveShortcut = new System.Windows.Forms.Button();
			this.labelCurrentShortcut = new System.Windows.Forms.Label();
			this.listViewCommands = new RenlaRix.ListViewEx();
			this.buttonDeleteAllShortcuts = new System.Windows.Forms.Button();
			this.buttonResetToDefault = new System.Windows.Forms.Button();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCreateTestFiles = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxReadShortcut
			// 
			this.textBoxReadShortcut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxReadShortcut.Location = new System.Drawing.Point(179, 266);
			this.textBoxReadShortcut.Name = "textBoxReadShortcut";
			this.textBoxReadShortcut.Size = new System.Drawing.Size(170, 20);
			this.textBoxReadShortcut.TabIndex = 2;
			this.textBoxReadShortcut.TextChanged += new System.EventHandler(this.TextBoxReadShortcut_TextChanged);
			this.textBoxReadShortcut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxReadShortcut_KeyDown);
			// 
			// buttonAssignShortcut
			// 
			this.buttonAssignShortcut.AutoSize = true;
			this.buttonAssignShortcut.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonAssignShortcut.Enabled = false;
			this.buttonAssignShortcut.Location = new System.Drawing.Point(355, 265);
			this.buttonAssignShortcut.Name = "buttonAssignShortcut";
			this.buttonAssignShortcut.Size = new System.Drawing.Size(208, 23);
			this.buttonAssignShortcut.TabIndex = 3;
			this.buttonAssignShortcut.Text = "~RibbonCustomizeButtonAssignShortcut";
			this.buttonAssignShortcut.UseVisualStyleBackColor = true;
			this.buttonAssignShortcut.Click += new System.EventHandler(this.ButtonAssignShortcut_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.AutoSize = true;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(3, 3);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(70, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "~ButtonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.AutoSize = true;
			this.buttonCancel.Location = new System.Drawing.Point(79, 3);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(88, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "~ButtonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.textBoxDebug, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.labelCommand, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelCommandText, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelCurrentShortcutText, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelNewShortcut, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.textBoxReadShortcut, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.buttonAssignShortcut, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.labelShortcutAlreadyAssigned, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.buttonRemoveShortcut, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.labelCurrentShortcut, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.listViewCommands, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonDeleteAllShortcuts, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.buttonResetToDefault, 3, 3);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(760, 514);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// textBoxDebug
			// 
			this.textBoxDebug.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.textBoxDebug, 4);
			this.textBoxDebug.Location = new System.Drawing.Point(3, 307);
			this.textBoxDebug.Multiline = true;
			this.textBoxDebug.Name = "textBoxDebug";
			this.textBoxDebug.Size = new System.Drawing.Size(754, 204);
			this.textBoxDebug.TabIndex = 3;
			// 
			// labelCommand
			// 
			this.labelCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCommand.AutoEllipsis = true;
			this.labelCommand.Location = new System.Drawing.Point(179, 217);
			this.labelCommand.Margin = new System.Windows.Forms.Padding(3);
			this.labelCommand.Name = "labelCommand";
			this.labelCommand.Size = new System.Drawing.Size(170, 13);
			this.labelCommand.TabIndex = 3;
			this.labelCommand.Text = "COMMANDNAME";
			// 
			// labelCommandText
			// 
			this.labelCommandText.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelCommandText.AutoSize = true;
			this.labelCommandText.Location = new System.Drawing.Point(3, 217);
			this.labelCommandText.Name = "labelCommandText";
			this.labelCommandText.Size = new System.Drawing.Size(143, 13);
			this.labelCommandText.TabIndex = 9;
			this.labelCommandText.Text = "~RibbonCustomizeCommand";
			// 
			// labelCurrentShortcutText
			// 
			this.labelCurrentShortcutText.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelCurrentShortcutText.AutoSize = true;
			this.labelCurrentShortcutText.Location = new System.Drawing.Point(3, 241);
			this.labelCurrentShortcutText.Name = "labelCurrentShortcutText";
			this.labelCurrentShortcutText.Size = new System.Drawing.Size(170, 13);
			this.labelCurrentShortcutText.TabIndex = 8;
			this.labelCurrentShortcutText.Text = "~RibbonCustomizeCurrentShortcut";
			// 
			// labelNewShortcut
			// 
			this.labelNewShortcut.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelNewShortcut.AutoSize = true;
			this.labelNewShortcut.Location = new System.Drawing.Point(3, 270);
			this.labelNewShortcut.Name = "labelNewShortcut";
			this.labelNewShortcut.Size = new System.Drawing.Size(158, 13);
			this.labelNewShortcut.TabIndex = 10;
			this.labelNewShortcut.Text = "~RibbonCustomizeNewShortcut";
			// 
			// labelShortcutAlreadyAssigned
			// 
			this.labelShortcutAlreadyAssigned.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.labelShortcutAlreadyAssigned.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.labelShortcutAlreadyAssigned, 2);
			this.labelShortcutAlreadyAssigned.ForeColor = System.Drawing.Color.Red;
			this.labelShortcutAlreadyAssigned.Location = new System.Drawing.Point(179, 291);
			this.labelShortcutAlreadyAssigned.Name = "labelShortcutAlreadyAssigned";
			this.labelShortcutAlreadyAssigned.Size = new System.Drawing.Size(131, 13);
			this.labelShortcutAlreadyAssigned.TabIndex = 11;
			this.labelShortcutAlreadyAssigned.Text = "Warning Already Assigned";
			this.labelShortcutAlreadyAssigned.Visible = false;
			// 
			// buttonRemoveShortcut
			// 
			this.buttonRemoveShortcut.AutoSize = true;
			this.buttonRemoveShortcut.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.buttonRemoveShortcut.Enabled = false;
			this.buttonRemoveShortcut.Location = new System.Drawing.Point(355, 236);
			this.buttonRemoveShortcut.Name = "buttonRemoveShortcut";
			this.buttonRemoveShortcut.Size = new System.Drawing.Size(95, 23);
			this.buttonRemoveShortcut.TabIndex = 12;
			this.buttonRemoveShortcut.Text = "~ButtonRemove";
			this.buttonRemoveShortcut.UseVisualStyleBackColor = true;
			this.buttonRemoveShortcut.Click += new System.EventHandler(this.ButtonRemoveShortcut_Click);
			// 
			// labelCurrentShortcut
			// 
			this.labelCurrentShortcut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCurrentShortcut.AutoEllipsis = true;
			this.labelCurrentShortcut.Location = new System.Drawing.Point(179, 240);
			this.labelCurrentShortcut.Margin = new System.Windows.Forms.Padding(3);
			this.labelCurrentShortcut.Name = "labelCurrentShortcut";
			this.labelCurrentShortcut.Size = new System.Drawing.Size(170, 15);
			this.labelCurrentShortcut.TabIndex = 1;
			this.labelCurrentShortcut.Text = "SHORTCUT";
			// 
			// listViewCommands
			// 
			this.listViewCommands.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this.listViewCommands, 4);
			this.listViewCommands.FullRowSelect = true;
			this.listViewCommands.HideSelection = false;
			this.listViewCommands.Location = new System.Drawing.Point(3, 3);
			this.listViewCommands.MultiSelect = false;
			this.listViewCommands.Name = "listViewCommands";
			this.listViewCommands.Size = new System.Drawing.Size(754, 208);
			this.listViewCommands.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewCommands.TabIndex = 13;
			this.listViewCommands.UseCompatibleStateImageBehavior = false;
			this.listViewCommands.View = System.Windows.Forms.View.Details;
			this.listViewCommands.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCommands_ColumnClick);
			this.listViewCommands.SelectedIndexChanged += new System.EventHandler(this.ListViewCommands_SelectedIndexChanged);
			// 
			// buttonDeleteAllShortcuts
			// 
			this.buttonDeleteAllShortcuts.Location = new System.Drawing.Point(676, 236);
			this.buttonDeleteAllShortcuts.Name = "buttonDeleteAllShortcuts";
			this.buttonDeleteAllShortcuts.Size = new System.Drawing.Size(81, 23);
			this.buttonDeleteAllShortcuts.TabIndex = 14;
			this.buttonDeleteAllShortcuts.Text = "~RibbonCustomizeRemoveAllShortcuts";
			this.buttonDeleteAllShortcuts.UseVisualStyleBackColor = true;
			this.buttonDeleteAllShortcuts.Click += new System.EventHandler(this.ButtonDeleteAllShortcuts_Click);
			// 
			// buttonResetToDefault
			// 
			this.buttonResetToDefault.Location = new System.Drawing.Point(676, 265);
			this.buttonResetToDefault.Name = "buttonResetToDefault";
			this.buttonResetToDefault.Size = new System.Drawing.Size(81, 23);
			this.buttonResetToDefault.TabIndex = 15;
			this.buttonResetToDefault.Text = "~ButtonReset";
			this.buttonResetToDefault.UseVisualStyleBackColor = true;
			this.buttonResetToDefault.Click += new System.EventHandler(this.ButtonResetToDefault_Click);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.buttonHelp, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.buttonOK, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.buttonCancel, 1, 0);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(519, 529);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(253, 29);
			this.tableLayoutPanel2.TabIndex = 3;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonHelp.AutoSize = true;
			this.buttonHelp.Location = new System.Drawing.Point(173, 3);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(77, 23);
			this.buttonHelp.TabIndex = 5;
			this.buttonHelp.Text = "~ButtonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
			// 
			// buttonCreateTestFiles
			// 
			this.buttonCreateTestFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCreateTestFiles.Location = new System.Drawing.Point(12, 532);
			this.buttonCreateTestFiles.Name = "buttonCreateTestFiles";
			this.buttonCreateTestFiles.Size = new System.Drawing.Size(100, 23);
			this.buttonCreateTestFiles.TabIndex = 4;
			this.buttonCreateTestFiles.Text = "Create Test Files";
			this.buttonCreateTestFiles.UseVisualStyleBackColor = true;
			this.buttonCreateTestFiles.Click += new System.EventHandler(this.ButtonCreateTestFiles_Click);
			// 
			// CustomizeShortcutForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 562);
			this.Controls.Add(this.buttonCreateTestFiles);
			this.Controls.Add(this.tableLayoutPanel2);
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "CustomizeShortcutForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "~RibbonCustomizeEditShortcuts";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomizeShortcutForm_FormClosing);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }


		public class ListViewItemComparer : System.Collections.IComparer
		{
			// Specifies the current column
			private int col;

			// Specifies if sorting is ascending
			private bool bAsc;

			// Constructor
			public ListViewItemComparer()
			{
				col = 0;
			}
			public ListViewItemComparer(int column, bool b)
			{
				col = column;

				// Make the sorting ascending
				bAsc = b;
			}

			// Sorting function
			public int Compare(object x, object y)
			{
				try
				{
					if (this.bAsc)
						return string.Compare(((ListViewItem)x).SubItems[col].Text,
						   ((ListViewItem)y).SubItems[col].Text, true);
					else
						return string.Compare(((ListViewItem)y).SubItems[col].Text,
						   ((ListViewItem)x).SubItems[col].Text, true);

				}
				catch { }
				return 0;
			}
		}
        private Button buttonHelp;
    }
}
