namespace ValdeVan.FluidTools.FlexList.Controls
{
    partial class ObjectSelectionControl
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.groupBoxFilter = new System.Windows.Forms.GroupBox();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.filterCriteriaControl = new ValdeVan.FluidTools.FlexList.Controls.FilterCriteriaControl();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonAddObject = new System.Windows.Forms.Button();
            this.buttonRemoveObject = new System.Windows.Forms.Button();
            this.comboBoxListMode = new System.Windows.Forms.ComboBox();
            this.labelListMode = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.checkBoxHidePageSelection = new System.Windows.Forms.CheckBox();
            this.checkBoxSimplifiedQuickFilter = new System.Windows.Forms.CheckBox();
            this.labelFilterInfo = new System.Windows.Forms.Label();
            this.treeViewSelectedObjects = new ValdeVan.Common.Controls.TreeViewEx();
            this.checkBoxAllowIncompleteSubSelection = new System.Windows.Forms.CheckBox();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.groupBoxFilter.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFilter.AutoSize = true;
            this.groupBoxFilter.Controls.Add(this.panelFilter);
            this.groupBoxFilter.Location = new System.Drawing.Point(6, 132);
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.Size = new System.Drawing.Size(921, 165);
            this.groupBoxFilter.TabIndex = 2;
            this.groupBoxFilter.TabStop = false;
            this.groupBoxFilter.Text = "~FilterCriteria";
            this.groupBoxFilter.Visible = false;
            // 
            // panelFilter
            // 
            this.panelFilter.Controls.Add(this.filterCriteriaControl);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFilter.Location = new System.Drawing.Point(3, 16);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(915, 146);
            this.panelFilter.TabIndex = 1;
            // 
            // filterCriteriaControl
            // 
            this.filterCriteriaControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterCriteriaControl.ListDefinition = null;
            this.filterCriteriaControl.Location = new System.Drawing.Point(0, 0);
            this.filterCriteriaControl.Name = "filterCriteriaControl";
            this.filterCriteriaControl.ObjectSelection = null;
            this.filterCriteriaControl.RootObject = null;
            this.filterCriteriaControl.Size = new System.Drawing.Size(915, 146);
            this.filterCriteriaControl.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "~SelectedObjects";
            // 
            // buttonAddObject
            // 
            this.buttonAddObject.Location = new System.Drawing.Point(432, 30);
            this.buttonAddObject.Name = "buttonAddObject";
            this.buttonAddObject.Size = new System.Drawing.Size(99, 23);
            this.buttonAddObject.TabIndex = 4;
            this.buttonAddObject.Text = "~ButtonAdd";
            this.buttonAddObject.UseVisualStyleBackColor = true;
            this.buttonAddObject.Click += new System.EventHandler(this.buttonAddObject_Click);
            // 
            // buttonRemoveObject
            // 
            this.buttonRemoveObject.Enabled = false;
            this.buttonRemoveObject.Location = new System.Drawing.Point(432, 59);
            this.buttonRemoveObject.Name = "buttonRemoveObject";
            this.buttonRemoveObject.Size = new System.Drawing.Size(99, 23);
            this.buttonRemoveObject.TabIndex = 5;
            this.buttonRemoveObject.Text = "~ButtonRemove";
            this.buttonRemoveObject.UseVisualStyleBackColor = true;
            this.buttonRemoveObject.Click += new System.EventHandler(this.buttonRemoveObject_Click);
            // 
            // comboBoxListMode
            // 
            this.comboBoxListMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxListMode.FormattingEnabled = true;
            this.comboBoxListMode.Location = new System.Drawing.Point(285, 7);
            this.comboBoxListMode.Name = "comboBoxListMode";
            this.comboBoxListMode.Size = new System.Drawing.Size(141, 21);
            this.comboBoxListMode.TabIndex = 6;
            this.comboBoxListMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxListMode_SelectedIndexChanged);
            // 
            // labelListMode
            // 
            this.labelListMode.Location = new System.Drawing.Point(146, 13);
            this.labelListMode.Name = "labelListMode";
            this.labelListMode.Size = new System.Drawing.Size(129, 13);
            this.labelListMode.TabIndex = 7;
            this.labelListMode.Text = "~ListMode";
            this.labelListMode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.groupBoxOptions);
            this.panelMain.Controls.Add(this.labelFilterInfo);
            this.panelMain.Controls.Add(this.label2);
            this.panelMain.Controls.Add(this.labelListMode);
            this.panelMain.Controls.Add(this.comboBoxListMode);
            this.panelMain.Controls.Add(this.treeViewSelectedObjects);
            this.panelMain.Controls.Add(this.groupBoxFilter);
            this.panelMain.Controls.Add(this.buttonRemoveObject);
            this.panelMain.Controls.Add(this.buttonAddObject);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(930, 300);
            this.panelMain.TabIndex = 8;
            // 
            // checkBoxHidePageSelection
            // 
            this.checkBoxHidePageSelection.AutoSize = true;
            this.checkBoxHidePageSelection.Location = new System.Drawing.Point(6, 42);
            this.checkBoxHidePageSelection.Name = "checkBoxHidePageSelection";
            this.checkBoxHidePageSelection.Size = new System.Drawing.Size(155, 17);
            this.checkBoxHidePageSelection.TabIndex = 10;
            this.checkBoxHidePageSelection.Text = "~OptionHidePageSelection";
            this.checkBoxHidePageSelection.UseVisualStyleBackColor = true;
            this.checkBoxHidePageSelection.CheckedChanged += new System.EventHandler(this.checkBoxHidePageSelection_CheckedChanged);
            // 
            // checkBoxSimplifiedQuickFilter
            // 
            this.checkBoxSimplifiedQuickFilter.AutoSize = true;
            this.checkBoxSimplifiedQuickFilter.Location = new System.Drawing.Point(6, 19);
            this.checkBoxSimplifiedQuickFilter.Name = "checkBoxSimplifiedQuickFilter";
            this.checkBoxSimplifiedQuickFilter.Size = new System.Drawing.Size(158, 17);
            this.checkBoxSimplifiedQuickFilter.TabIndex = 9;
            this.checkBoxSimplifiedQuickFilter.Text = "~OptionSimplifiedQuickFilter";
            this.checkBoxSimplifiedQuickFilter.UseVisualStyleBackColor = true;
            this.checkBoxSimplifiedQuickFilter.CheckedChanged += new System.EventHandler(this.checkBoxSimplifiedQuickFilter_CheckedChanged);
            // 
            // labelFilterInfo
            // 
            this.labelFilterInfo.Location = new System.Drawing.Point(12, 132);
            this.labelFilterInfo.Name = "labelFilterInfo";
            this.labelFilterInfo.Size = new System.Drawing.Size(402, 32);
            this.labelFilterInfo.TabIndex = 8;
            this.labelFilterInfo.Text = "~MessageSelectNodeToSetFilterCriteria";
            // 
            // treeViewSelectedObjects
            // 
            this.treeViewSelectedObjects.HideSelection = false;
            this.treeViewSelectedObjects.Location = new System.Drawing.Point(6, 30);
            this.treeViewSelectedObjects.Name = "treeViewSelectedObjects";
            this.treeViewSelectedObjects.Size = new System.Drawing.Size(420, 96);
            this.treeViewSelectedObjects.TabIndex = 1;
            this.treeViewSelectedObjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSelectedObjects_AfterSelect);
            this.treeViewSelectedObjects.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewSelectedObjects_MouseUp);
            // 
            // checkBoxAllowIncompleteSubSelection
            // 
            this.checkBoxAllowIncompleteSubSelection.AutoSize = true;
            this.checkBoxAllowIncompleteSubSelection.Location = new System.Drawing.Point(6, 65);
            this.checkBoxAllowIncompleteSubSelection.Name = "checkBoxAllowIncompleteSubSelection";
            this.checkBoxAllowIncompleteSubSelection.Size = new System.Drawing.Size(204, 17);
            this.checkBoxAllowIncompleteSubSelection.TabIndex = 11;
            this.checkBoxAllowIncompleteSubSelection.Text = "~OptionAllowIncompleteSubSelection";
            this.checkBoxAllowIncompleteSubSelection.UseVisualStyleBackColor = true;
            this.checkBoxAllowIncompleteSubSelection.CheckedChanged += new System.EventHandler(this.checkBoxAllowIncompleteSubSelection_CheckedChanged);
            // 
            // groupBoxOptions
            // 
            this.groupBoxOptions.Controls.Add(this.checkBoxSimplifiedQuickFilter);
            this.groupBoxOptions.Controls.Add(this.checkBoxAllowIncompleteSubSelection);
            this.groupBoxOptions.Controls.Add(this.checkBoxHidePageSelection);
            this.groupBoxOptions.Location = new System.Drawing.Point(537, 13);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(390, 113);
            this.groupBoxOptions.TabIndex = 12;
            this.groupBoxOptions.TabStop = false;
            this.groupBoxOptions.Text = "~TitleOptions";
            // 
            // ObjectSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.MinimumSize = new System.Drawing.Size(550, 300);
            this.Name = "ObjectSelectionControl";
            this.Size = new System.Drawing.Size(930, 300);
            this.groupBoxFilter.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        private ValdeVan.Common.Controls.TreeViewEx treeViewSelectedObjects;
        private System.Windows.Forms.GroupBox groupBoxFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonAddObject;
        private System.Windows.Forms.Button buttonRemoveObject;
        private System.Windows.Forms.ComboBox comboBoxListMode;
        private System.Windows.Forms.Label labelListMode;
        private System.Windows.Forms.Panel panelMain;
        private ValdeVan.FluidTools.FlexList.Controls.FilterCriteriaControl filterCriteriaControl;
        private System.Windows.Forms.Label labelFilterInfo;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.CheckBox checkBoxSimplifiedQuickFilter;
        private System.Windows.Forms.CheckBox checkBoxHidePageSelection;
        private System.Windows.Forms.GroupBox groupBoxOptions;
        private System.Windows.Forms.CheckBox checkBoxAllowIncompleteSubSelection;
    }
}
