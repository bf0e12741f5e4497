namespace ValdeVan.FluidTools.FlexList.Controls
{
    partial class ColumnSelectionControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.checkBoxShowVariable = new System.Windows.Forms.CheckBox();
            this.checkBoxHideUsedColumns = new System.Windows.Forms.CheckBox();
            this.buttonRemoveSelectedColumns = new System.Windows.Forms.Button();
            this.buttonRemoveAllColumns = new System.Windows.Forms.Button();
            this.buttonAddAllColumns = new System.Windows.Forms.Button();
            this.buttonAddSelectedColumns = new System.Windows.Forms.Button();
            this.buttonDeleteColumns = new System.Windows.Forms.Button();
            this.buttonCombineColumns = new System.Windows.Forms.Button();
            this.buttonAddColumn = new System.Windows.Forms.Button();
            this.buttonMoveColumnsDown = new System.Windows.Forms.Button();
            this.buttonMoveColumnsUp = new System.Windows.Forms.Button();
            this.buttonSorting = new System.Windows.Forms.Button();
            this.checkBoxGroup = new System.Windows.Forms.CheckBox();
            this.grid = new SourceGrid.Grid();
            this.listViewProperties = new FlexListPropertiesListView();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "~LabelAvailableColumns";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "~LabelSelectedColumns";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.checkBoxShowVariable);
            this.splitContainer.Panel1.Controls.Add(this.checkBoxHideUsedColumns);
            this.splitContainer.Panel1.Controls.Add(this.buttonRemoveSelectedColumns);
            this.splitContainer.Panel1.Controls.Add(this.buttonRemoveAllColumns);
            this.splitContainer.Panel1.Controls.Add(this.buttonAddAllColumns);
            this.splitContainer.Panel1.Controls.Add(this.buttonAddSelectedColumns);
            this.splitContainer.Panel1.Controls.Add(this.listViewProperties);
            this.splitContainer.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.buttonDeleteColumns);
            this.splitContainer.Panel2.Controls.Add(this.buttonCombineColumns);
            this.splitContainer.Panel2.Controls.Add(this.buttonAddColumn);
            this.splitContainer.Panel2.Controls.Add(this.buttonMoveColumnsDown);
            this.splitContainer.Panel2.Controls.Add(this.buttonMoveColumnsUp);
            this.splitContainer.Panel2.Controls.Add(this.buttonSorting);
            this.splitContainer.Panel2.Controls.Add(this.checkBoxGroup);
            this.splitContainer.Panel2.Controls.Add(this.grid);
            this.splitContainer.Panel2.Controls.Add(this.label2);
            this.splitContainer.Size = new System.Drawing.Size(700, 300);
            this.splitContainer.SplitterDistance = 230;
            this.splitContainer.SplitterWidth = 8;
            this.splitContainer.TabIndex = 3;
            // 
            // checkBoxShowVariable
            // 
            this.checkBoxShowVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowVariable.AutoSize = true;
            this.checkBoxShowVariable.Location = new System.Drawing.Point(3, 280);
            this.checkBoxShowVariable.Name = "checkBoxShowVariable";
            this.checkBoxShowVariable.Size = new System.Drawing.Size(184, 17);
            this.checkBoxShowVariable.TabIndex = 7;
            this.checkBoxShowVariable.Text = "~OptionDisplayParameterVariable";
            this.checkBoxShowVariable.UseVisualStyleBackColor = true;
            this.checkBoxShowVariable.CheckedChanged += new System.EventHandler(this.checkBoxShowVariable_CheckedChanged);
            // 
            // checkBoxHideUsedColumns
            // 
            this.checkBoxHideUsedColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxHideUsedColumns.AutoSize = true;
            this.checkBoxHideUsedColumns.Checked = true;
            this.checkBoxHideUsedColumns.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxHideUsedColumns.Location = new System.Drawing.Point(3, 257);
            this.checkBoxHideUsedColumns.Name = "checkBoxHideUsedColumns";
            this.checkBoxHideUsedColumns.Size = new System.Drawing.Size(151, 17);
            this.checkBoxHideUsedColumns.TabIndex = 6;
            this.checkBoxHideUsedColumns.Text = "~OptionHideUsedColumns";
            this.checkBoxHideUsedColumns.UseVisualStyleBackColor = true;
            this.checkBoxHideUsedColumns.CheckedChanged += new System.EventHandler(this.checkBoxHideUsedColumns_CheckedChanged);
            // 
            // buttonRemoveSelectedColumns
            // 
            this.buttonRemoveSelectedColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveSelectedColumns.Enabled = false;
            this.buttonRemoveSelectedColumns.Location = new System.Drawing.Point(189, 166);
            this.buttonRemoveSelectedColumns.Name = "buttonRemoveSelectedColumns";
            this.buttonRemoveSelectedColumns.Size = new System.Drawing.Size(38, 23);
            this.buttonRemoveSelectedColumns.TabIndex = 5;
            this.buttonRemoveSelectedColumns.Text = "<";
            this.buttonRemoveSelectedColumns.UseVisualStyleBackColor = true;
            this.buttonRemoveSelectedColumns.Click += new System.EventHandler(this.buttonRemoveSelectedColumns_Click);
            // 
            // buttonRemoveAllColumns
            // 
            this.buttonRemoveAllColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveAllColumns.Location = new System.Drawing.Point(189, 195);
            this.buttonRemoveAllColumns.Name = "buttonRemoveAllColumns";
            this.buttonRemoveAllColumns.Size = new System.Drawing.Size(38, 23);
            this.buttonRemoveAllColumns.TabIndex = 4;
            this.buttonRemoveAllColumns.Text = "<<";
            this.buttonRemoveAllColumns.UseVisualStyleBackColor = true;
            this.buttonRemoveAllColumns.Click += new System.EventHandler(this.buttonRemoveAllColumns_Click);
            // 
            // buttonAddAllColumns
            // 
            this.buttonAddAllColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddAllColumns.Location = new System.Drawing.Point(189, 113);
            this.buttonAddAllColumns.Name = "buttonAddAllColumns";
            this.buttonAddAllColumns.Size = new System.Drawing.Size(38, 23);
            this.buttonAddAllColumns.TabIndex = 3;
            this.buttonAddAllColumns.Text = ">>";
            this.buttonAddAllColumns.UseVisualStyleBackColor = true;
            this.buttonAddAllColumns.Click += new System.EventHandler(this.buttonAddAllColumns_Click);
            // 
            // buttonAddSelectedColumns
            // 
            this.buttonAddSelectedColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddSelectedColumns.Enabled = false;
            this.buttonAddSelectedColumns.Location = new System.Drawing.Point(189, 84);
            this.buttonAddSelectedColumns.Name = "buttonAddSelectedColumns";
            this.buttonAddSelectedColumns.Size = new System.Drawing.Size(38, 23);
            this.buttonAddSelectedColumns.TabIndex = 2;
            this.buttonAddSelectedColumns.Text = ">";
            this.buttonAddSelectedColumns.UseVisualStyleBackColor = true;
            this.buttonAddSelectedColumns.Click += new System.EventHandler(this.buttonAddSelectedColumns_Click);
            // 
            // buttonDeleteColumns
            // 
            this.buttonDeleteColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDeleteColumns.Enabled = false;
            this.buttonDeleteColumns.Location = new System.Drawing.Point(320, 257);
            this.buttonDeleteColumns.Name = "buttonDeleteColumns";
            this.buttonDeleteColumns.Size = new System.Drawing.Size(85, 23);
            this.buttonDeleteColumns.TabIndex = 8;
            this.buttonDeleteColumns.Text = "~ButtonDelete";
            this.buttonDeleteColumns.UseVisualStyleBackColor = true;
            this.buttonDeleteColumns.Click += new System.EventHandler(this.buttonDeleteColumns_Click);
            // 
            // buttonCombineColumns
            // 
            this.buttonCombineColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCombineColumns.Enabled = false;
            this.buttonCombineColumns.Location = new System.Drawing.Point(6, 257);
            this.buttonCombineColumns.Name = "buttonCombineColumns";
            this.buttonCombineColumns.Size = new System.Drawing.Size(149, 23);
            this.buttonCombineColumns.TabIndex = 9;
            this.buttonCombineColumns.Text = "~CombineColumns";
            this.buttonCombineColumns.UseVisualStyleBackColor = true;
            this.buttonCombineColumns.Click += new System.EventHandler(this.buttonCombineColumns_Click);
            // 
            // buttonAddColumn
            // 
            this.buttonAddColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddColumn.Location = new System.Drawing.Point(229, 257);
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.Size = new System.Drawing.Size(85, 23);
            this.buttonAddColumn.TabIndex = 7;
            this.buttonAddColumn.Text = "~ButtonAdd";
            this.buttonAddColumn.UseVisualStyleBackColor = true;
            this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
            // 
            // buttonMoveColumnsDown
            // 
            this.buttonMoveColumnsDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveColumnsDown.Enabled = false;
            this.buttonMoveColumnsDown.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 2);
            this.buttonMoveColumnsDown.Location = new System.Drawing.Point(411, 162);
            this.buttonMoveColumnsDown.Name = "buttonMoveColumnsDown";
            this.buttonMoveColumnsDown.Size = new System.Drawing.Size(38, 38);
            this.buttonMoveColumnsDown.TabIndex = 8;
            this.buttonMoveColumnsDown.Text = "ê";
            this.buttonMoveColumnsDown.UseVisualStyleBackColor = true;
            this.buttonMoveColumnsDown.Click += new System.EventHandler(this.buttonMoveColumnsDown_Click);
            // 
            // buttonMoveColumnsUp
            // 
            this.buttonMoveColumnsUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveColumnsUp.Enabled = false;
            this.buttonMoveColumnsUp.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 2);
            this.buttonMoveColumnsUp.Location = new System.Drawing.Point(411, 98);
            this.buttonMoveColumnsUp.Name = "buttonMoveColumnsUp";
            this.buttonMoveColumnsUp.Size = new System.Drawing.Size(38, 38);
            this.buttonMoveColumnsUp.TabIndex = 7;
            this.buttonMoveColumnsUp.Text = "é";
            this.buttonMoveColumnsUp.UseVisualStyleBackColor = true;
            this.buttonMoveColumnsUp.Click += new System.EventHandler(this.buttonMoveColumnsUp_Click);
            // 
            // buttonSorting
            // 
            this.buttonSorting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSorting.Location = new System.Drawing.Point(187, 3);
            this.buttonSorting.Name = "buttonSorting";
            this.buttonSorting.Size = new System.Drawing.Size(113, 23);
            this.buttonSorting.TabIndex = 5;
            this.buttonSorting.Text = "~ButtonSort";
            this.buttonSorting.UseVisualStyleBackColor = true;
            this.buttonSorting.Click += new System.EventHandler(this.buttonSorting_Click);
            // 
            // checkBoxGroup
            // 
            this.checkBoxGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxGroup.AutoSize = true;
            this.checkBoxGroup.Location = new System.Drawing.Point(312, 7);
            this.checkBoxGroup.Name = "checkBoxGroup";
            this.checkBoxGroup.Size = new System.Drawing.Size(93, 17);
            this.checkBoxGroup.TabIndex = 6;
            this.checkBoxGroup.Text = "~OptionGroup";
            this.checkBoxGroup.UseVisualStyleBackColor = true;
            this.checkBoxGroup.CheckedChanged += new System.EventHandler(this.checkBoxGroup_CheckedChanged);
            // 
            // grid
            // 
            this.grid.AllowDrop = true;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(3, 32);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grid.Size = new System.Drawing.Size(402, 219);
            this.grid.TabIndex = 2;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            this.grid.DragDrop += new System.Windows.Forms.DragEventHandler(this.grid_DragDrop);
            this.grid.DragEnter += new System.Windows.Forms.DragEventHandler(this.grid_DragEnter);
            this.grid.DragOver += new System.Windows.Forms.DragEventHandler(this.grid_DragOver);
            this.grid.DragLeave += new System.EventHandler(this.grid_DragLeave);
            // 
            // listViewProperties
            // 
            this.listViewProperties.ShowPropertyTypes = false;
            this.listViewProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewProperties.FullRowSelect = true;
            this.listViewProperties.GridLines = true;
            this.listViewProperties.HideSelection = false;
            this.listViewProperties.Location = new System.Drawing.Point(3, 32);
            this.listViewProperties.Name = "listViewProperties";
            this.listViewProperties.MinColumnWidth = 40;
            this.listViewProperties.ShowVariables = false;
            this.listViewProperties.Size = new System.Drawing.Size(174, 219);
            this.listViewProperties.TabIndex = 1;
            this.listViewProperties.UseCompatibleStateImageBehavior = false;
            this.listViewProperties.View = System.Windows.Forms.View.Details;
            this.listViewProperties.SelectedIndexChanged += new System.EventHandler(this.listViewProperties_SelectedIndexChanged);
            this.listViewProperties.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewProperties_MouseDoubleClick);
            // 
            // ColumnSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "ColumnSelectionControl";
            this.Size = new System.Drawing.Size(700, 300);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.SplitContainer splitContainer;
        private SourceGrid.Grid grid;
        private FlexListPropertiesListView listViewProperties;
        private System.Windows.Forms.CheckBox checkBoxGroup;
        private System.Windows.Forms.Button buttonSorting;
        private System.Windows.Forms.Button buttonRemoveSelectedColumns;
        private System.Windows.Forms.Button buttonRemoveAllColumns;
        private System.Windows.Forms.Button buttonAddAllColumns;
        private System.Windows.Forms.Button buttonAddSelectedColumns;
        private System.Windows.Forms.Button buttonMoveColumnsDown;
        private System.Windows.Forms.Button buttonMoveColumnsUp;
        private System.Windows.Forms.CheckBox checkBoxHideUsedColumns;
        private System.Windows.Forms.CheckBox checkBoxShowVariable;
        private System.Windows.Forms.Button buttonCombineColumns;
        private System.Windows.Forms.Button buttonDeleteColumns;
        private System.Windows.Forms.Button buttonAddColumn;
    }
}
