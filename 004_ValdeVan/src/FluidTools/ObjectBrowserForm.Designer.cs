namespace FluidTools
{
    partial class ObjectBrowserForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(ObjectBrowserForm));
            this.contextMenuObject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.expandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alwaysOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.textBoxFilter = new System.Windows.Forms.TextBox();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
            this.checkBoxWholeWord = new System.Windows.Forms.CheckBox();
            this.checkBoxRegEx = new System.Windows.Forms.CheckBox();
            this.checkBoxAttributeLinks = new System.Windows.Forms.CheckBox();
            this.checkBoxWires = new System.Windows.Forms.CheckBox();
            this.checkBoxTubes = new System.Windows.Forms.CheckBox();
            this.checkBoxSecondarySymbols = new System.Windows.Forms.CheckBox();
            this.checkBoxCables = new System.Windows.Forms.CheckBox();
            this.checkBoxLines = new System.Windows.Forms.CheckBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.checkBoxConnectors = new System.Windows.Forms.CheckBox();
            this.checkBoxCrossReferences = new System.Windows.Forms.CheckBox();
            this.checkBoxInterruptions = new System.Windows.Forms.CheckBox();
            this.checkBoxTerminals = new System.Windows.Forms.CheckBox();
            this.checkBoxTerminalStrips = new System.Windows.Forms.CheckBox();
            this.checkBoxSubComponents = new System.Windows.Forms.CheckBox();
            this.checkBoxMainComponents = new System.Windows.Forms.CheckBox();
            this.openCircuitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCircuitProps = new System.Windows.Forms.ToolStripMenuItem();
            this.alwaysOnTopSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.circuitAlwaysOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCircuit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeProjectWindowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonMoreFilter = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonUnpin = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.tabControlProjects = new FluidTools.TabControlX();
            this.contextMenuObject.SuspendLayout();
            this.contextMenuTab.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.contextMenuCircuit.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuObject
            // 
            this.contextMenuObject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.expandToolStripMenuItem,
            this.collapseToolStripMenuItem,
            this.alwaysOnTopToolStripMenuItem,
            this.toolStripSeparator5,
            this.propertiesToolStripMenuItem});
            this.contextMenuObject.Name = "contextMenuObject";
            this.contextMenuObject.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuObject.Size = new System.Drawing.Size(258, 198);
            this.contextMenuObject.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuObject_Opening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.openToolStripMenuItem.Text = "~ButtonOpenTargetPage";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OpenTargetPage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(254, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::FluidTools.Properties.Resources.MenuItemCut_Image;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.cutToolStripMenuItem.Text = "~MenuItemCut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.Cut_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::FluidTools.Properties.Resources.MenuItemCopy_Image;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.copyToolStripMenuItem.Text = "~MenuItemCopy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::FluidTools.Properties.Resources.delete;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.deleteToolStripMenuItem.Text = "~MenuItemDelete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.Delete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(254, 6);
            // 
            // expandToolStripMenuItem
            // 
            this.expandToolStripMenuItem.Name = "expandToolStripMenuItem";
            this.expandToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.expandToolStripMenuItem.Text = "~MenuItemExpandTreeViewNode";
            this.expandToolStripMenuItem.Click += new System.EventHandler(this.Expand_Click);
            // 
            // collapseToolStripMenuItem
            // 
            this.collapseToolStripMenuItem.Name = "collapseToolStripMenuItem";
            this.collapseToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.collapseToolStripMenuItem.Text = "~MenuItemCollapseTreeViewNode";
            this.collapseToolStripMenuItem.Click += new System.EventHandler(this.Collapse_Click);
            // 
            // alwaysOnTopToolStripMenuItem
            // 
            this.alwaysOnTopToolStripMenuItem.Name = "alwaysOnTopToolStripMenuItem";
            this.alwaysOnTopToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.alwaysOnTopToolStripMenuItem.Text = "~OptionWindowAlwaysOnTop";
            this.alwaysOnTopToolStripMenuItem.Click += new System.EventHandler(this.AlwaysOnTop_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(254, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
            this.propertiesToolStripMenuItem.Text = "~MenuItemProperties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.Properties_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            if (this.imageList1.Images.Count == 0) for (int i = 0; i < 11; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the pictures are not shipped: blank placeholders
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "TreeViewFolder1.bmp");
            this.imageList1.Images.SetKeyName(1, "TreeViewFolder2.bmp");
            this.imageList1.Images.SetKeyName(2, "TreeViewCircuit1.bmp");
            this.imageList1.Images.SetKeyName(3, "TreeViewPartsList3.bmp");
            this.imageList1.Images.SetKeyName(4, "lock.gif");
            this.imageList1.Images.SetKeyName(5, "warn.gif");
            this.imageList1.Images.SetKeyName(6, "TreeViewBox.bmp");
            this.imageList1.Images.SetKeyName(7, "flash.gif");
            this.imageList1.Images.SetKeyName(8, "TreeViewConnector.gif");
            this.imageList1.Images.SetKeyName(9, "TreeViewLine.gif");
            this.imageList1.Images.SetKeyName(10, "TreeViewTerminal.gif");
            // 
            // contextMenuTab
            // 
            this.contextMenuTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeTabToolStripMenuItem,
            this.tabPropertiesToolStripMenuItem});
            this.contextMenuTab.Name = "contextMenuTab";
            this.contextMenuTab.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuTab.Size = new System.Drawing.Size(191, 48);
            this.contextMenuTab.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuTab_Opening);
            // 
            // closeTabToolStripMenuItem
            // 
            this.closeTabToolStripMenuItem.Image = global::FluidTools.Properties.Resources.close;
            this.closeTabToolStripMenuItem.Name = "closeTabToolStripMenuItem";
            this.closeTabToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.closeTabToolStripMenuItem.Text = "~MenuItemClose";
            this.closeTabToolStripMenuItem.Click += new System.EventHandler(this.CloseProject_Click);
            // 
            // tabPropertiesToolStripMenuItem
            // 
            this.tabPropertiesToolStripMenuItem.Name = "tabPropertiesToolStripMenuItem";
            this.tabPropertiesToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.tabPropertiesToolStripMenuItem.Text = "~MenuItemProperties";
            this.tabPropertiesToolStripMenuItem.Click += new System.EventHandler(this.ProjectProperties_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            if (this.imageList2.Images.Count == 0) for (int i = 0; i < 2; i++) this.imageList2.Images.Add(new System.Drawing.Bitmap(16, 16)); // the pictures are not shipped: blank placeholders
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "play.gif");
            this.imageList2.Images.SetKeyName(1, "pause.gif");
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFilter.Location = new System.Drawing.Point(6, 19);
            this.textBoxFilter.MaxLength = 1024;
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.Size = new System.Drawing.Size(248, 20);
            this.textBoxFilter.TabIndex = 1;
            this.textBoxFilter.TextChanged += new System.EventHandler(this.textBoxFilter_TextChanged);
            this.textBoxFilter.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.textBoxFilter_PreviewKeyDown);
            // 
            // panelFilter
            // 
            this.panelFilter.Controls.Add(this.groupBox1);
            this.panelFilter.Controls.Add(this.checkBoxAttributeLinks);
            this.panelFilter.Controls.Add(this.checkBoxWires);
            this.panelFilter.Controls.Add(this.checkBoxTubes);
            this.panelFilter.Controls.Add(this.checkBoxSecondarySymbols);
            this.panelFilter.Controls.Add(this.checkBoxCables);
            this.panelFilter.Controls.Add(this.checkBoxLines);
            this.panelFilter.Controls.Add(this.buttonReset);
            this.panelFilter.Controls.Add(this.checkBoxConnectors);
            this.panelFilter.Controls.Add(this.checkBoxCrossReferences);
            this.panelFilter.Controls.Add(this.checkBoxInterruptions);
            this.panelFilter.Controls.Add(this.checkBoxTerminals);
            this.panelFilter.Controls.Add(this.checkBoxTerminalStrips);
            this.panelFilter.Controls.Add(this.checkBoxSubComponents);
            this.panelFilter.Controls.Add(this.checkBoxMainComponents);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFilter.Location = new System.Drawing.Point(0, 202);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(284, 458);
            this.panelFilter.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.textBoxFilter);
            this.groupBox1.Controls.Add(this.checkBoxMatchCase);
            this.groupBox1.Controls.Add(this.checkBoxWholeWord);
            this.groupBox1.Controls.Add(this.checkBoxRegEx);
            this.groupBox1.Location = new System.Drawing.Point(12, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 112);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = SearchFilterLabelKey;
            // 
            // checkBoxMatchCase
            // 
            this.checkBoxMatchCase.AutoSize = true;
            this.checkBoxMatchCase.Location = new System.Drawing.Point(10, 45);
            this.checkBoxMatchCase.Name = "checkBoxMatchCase";
            this.checkBoxMatchCase.Size = new System.Drawing.Size(118, 17);
            this.checkBoxMatchCase.TabIndex = 2;
            this.checkBoxMatchCase.Text = "~OptionMatchCase";
            this.checkBoxMatchCase.UseVisualStyleBackColor = true;
            this.checkBoxMatchCase.CheckedChanged += new System.EventHandler(this.checkBoxMatchCase_CheckedChanged);
            // 
            // checkBoxWholeWord
            // 
            this.checkBoxWholeWord.AutoSize = true;
            this.checkBoxWholeWord.Location = new System.Drawing.Point(10, 68);
            this.checkBoxWholeWord.Name = "checkBoxWholeWord";
            this.checkBoxWholeWord.Size = new System.Drawing.Size(151, 17);
            this.checkBoxWholeWord.TabIndex = 3;
            this.checkBoxWholeWord.Text = "~OptionMatchWholeWord";
            this.checkBoxWholeWord.UseVisualStyleBackColor = true;
            this.checkBoxWholeWord.CheckedChanged += new System.EventHandler(this.checkBoxWholeWord_CheckedChanged);
            // 
            // checkBoxRegEx
            // 
            this.checkBoxRegEx.AutoSize = true;
            this.checkBoxRegEx.Location = new System.Drawing.Point(10, 91);
            this.checkBoxRegEx.Name = "checkBoxRegEx";
            this.checkBoxRegEx.Size = new System.Drawing.Size(182, 17);
            this.checkBoxRegEx.TabIndex = 4;
            this.checkBoxRegEx.Text = "~OptionMatchRegularExpression";
            this.checkBoxRegEx.UseVisualStyleBackColor = true;
            this.checkBoxRegEx.CheckedChanged += new System.EventHandler(this.checkBoxRegEx_CheckedChanged);
            // 
            // checkBoxAttributeLinks
            // 
            this.checkBoxAttributeLinks.AutoSize = true;
            this.checkBoxAttributeLinks.Location = new System.Drawing.Point(12, 404);
            this.checkBoxAttributeLinks.Name = "checkBoxAttributeLinks";
            this.checkBoxAttributeLinks.Size = new System.Drawing.Size(188, 17);
            this.checkBoxAttributeLinks.TabIndex = 13;
            this.checkBoxAttributeLinks.Text = "~MenuItemSelectionAttributeLinks";
            this.checkBoxAttributeLinks.UseVisualStyleBackColor = true;
            this.checkBoxAttributeLinks.CheckedChanged += new System.EventHandler(this.checkBoxAttributeLinks_CheckedChanged);
            // 
            // checkBoxWires
            // 
            this.checkBoxWires.AutoSize = true;
            this.checkBoxWires.Location = new System.Drawing.Point(37, 287);
            this.checkBoxWires.Name = "checkBoxWires";
            this.checkBoxWires.Size = new System.Drawing.Size(95, 17);
            this.checkBoxWires.TabIndex = 12;
            this.checkBoxWires.Text = "~ElectricWires";
            this.checkBoxWires.UseVisualStyleBackColor = true;
            this.checkBoxWires.CheckedChanged += new System.EventHandler(this.checkBoxWires_CheckedChanged);
            // 
            // checkBoxTubes
            // 
            this.checkBoxTubes.AutoSize = true;
            this.checkBoxTubes.Location = new System.Drawing.Point(12, 381);
            this.checkBoxTubes.Name = "checkBoxTubes";
            this.checkBoxTubes.Size = new System.Drawing.Size(154, 17);
            this.checkBoxTubes.TabIndex = 11;
            this.checkBoxTubes.Text = "~MenuItemSelectionTubes";
            this.checkBoxTubes.UseVisualStyleBackColor = true;
            this.checkBoxTubes.CheckedChanged += new System.EventHandler(this.checkBoxTubes_CheckedChanged);
            // 
            // checkBoxSecondarySymbols
            // 
            this.checkBoxSecondarySymbols.AutoSize = true;
            this.checkBoxSecondarySymbols.Checked = true;
            this.checkBoxSecondarySymbols.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSecondarySymbols.Location = new System.Drawing.Point(37, 149);
            this.checkBoxSecondarySymbols.Name = "checkBoxSecondarySymbols";
            this.checkBoxSecondarySymbols.Size = new System.Drawing.Size(214, 17);
            this.checkBoxSecondarySymbols.TabIndex = 2;
            this.checkBoxSecondarySymbols.Text = "~MenuItemSelectionSecondarySymbols";
            this.checkBoxSecondarySymbols.UseVisualStyleBackColor = true;
            this.checkBoxSecondarySymbols.CheckedChanged += new System.EventHandler(this.checkBoxSecondarySymbols_CheckedChanged);
            // 
            // checkBoxCables
            // 
            this.checkBoxCables.AutoSize = true;
            this.checkBoxCables.Location = new System.Drawing.Point(12, 264);
            this.checkBoxCables.Name = "checkBoxCables";
            this.checkBoxCables.Size = new System.Drawing.Size(156, 17);
            this.checkBoxCables.TabIndex = 6;
            this.checkBoxCables.Text = "~MenuItemSelectionCables";
            this.checkBoxCables.UseVisualStyleBackColor = true;
            this.checkBoxCables.CheckedChanged += new System.EventHandler(this.checkBoxCables_CheckedChanged);
            // 
            // checkBoxLines
            // 
            this.checkBoxLines.AutoSize = true;
            this.checkBoxLines.Location = new System.Drawing.Point(12, 356);
            this.checkBoxLines.Name = "checkBoxLines";
            this.checkBoxLines.Size = new System.Drawing.Size(203, 17);
            this.checkBoxLines.TabIndex = 10;
            this.checkBoxLines.Text = "~MenuItemSelectionConnectionLines";
            this.checkBoxLines.UseVisualStyleBackColor = true;
            this.checkBoxLines.CheckedChanged += new System.EventHandler(this.checkBoxLines_CheckedChanged);
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.Location = new System.Drawing.Point(165, 426);
            this.buttonReset.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(107, 23);
            this.buttonReset.TabIndex = 14;
            this.buttonReset.Text = "~ButtonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // checkBoxConnectors
            // 
            this.checkBoxConnectors.AutoSize = true;
            this.checkBoxConnectors.Location = new System.Drawing.Point(37, 195);
            this.checkBoxConnectors.Name = "checkBoxConnectors";
            this.checkBoxConnectors.Size = new System.Drawing.Size(178, 17);
            this.checkBoxConnectors.TabIndex = 9;
            this.checkBoxConnectors.Text = "~MenuItemSelectionConnectors";
            this.checkBoxConnectors.UseVisualStyleBackColor = true;
            this.checkBoxConnectors.CheckedChanged += new System.EventHandler(this.checkBoxConnectors_CheckedChanged);
            // 
            // checkBoxCrossReferences
            // 
            this.checkBoxCrossReferences.AutoSize = true;
            this.checkBoxCrossReferences.Location = new System.Drawing.Point(12, 333);
            this.checkBoxCrossReferences.Name = "checkBoxCrossReferences";
            this.checkBoxCrossReferences.Size = new System.Drawing.Size(205, 17);
            this.checkBoxCrossReferences.TabIndex = 8;
            this.checkBoxCrossReferences.Text = "~MenuItemSelectionCrossReferences";
            this.checkBoxCrossReferences.UseVisualStyleBackColor = true;
            this.checkBoxCrossReferences.CheckedChanged += new System.EventHandler(this.checkBoxCrossReferences_CheckedChanged);
            // 
            // checkBoxInterruptions
            // 
            this.checkBoxInterruptions.AutoSize = true;
            this.checkBoxInterruptions.Location = new System.Drawing.Point(12, 310);
            this.checkBoxInterruptions.Name = "checkBoxInterruptions";
            this.checkBoxInterruptions.Size = new System.Drawing.Size(182, 17);
            this.checkBoxInterruptions.TabIndex = 7;
            this.checkBoxInterruptions.Text = "~MenuItemSelectionInterruptions";
            this.checkBoxInterruptions.UseVisualStyleBackColor = true;
            this.checkBoxInterruptions.CheckedChanged += new System.EventHandler(this.checkBoxInterruptions_CheckedChanged);
            // 
            // checkBoxTerminals
            // 
            this.checkBoxTerminals.AutoSize = true;
            this.checkBoxTerminals.Location = new System.Drawing.Point(37, 241);
            this.checkBoxTerminals.Name = "checkBoxTerminals";
            this.checkBoxTerminals.Size = new System.Drawing.Size(169, 17);
            this.checkBoxTerminals.TabIndex = 5;
            this.checkBoxTerminals.Text = "~MenuItemSelectionTerminals";
            this.checkBoxTerminals.UseVisualStyleBackColor = true;
            this.checkBoxTerminals.CheckedChanged += new System.EventHandler(this.checkBoxTerminals_CheckedChanged);
            // 
            // checkBoxTerminalStrips
            // 
            this.checkBoxTerminalStrips.AutoSize = true;
            this.checkBoxTerminalStrips.Checked = true;
            this.checkBoxTerminalStrips.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTerminalStrips.Location = new System.Drawing.Point(12, 218);
            this.checkBoxTerminalStrips.Name = "checkBoxTerminalStrips";
            this.checkBoxTerminalStrips.Size = new System.Drawing.Size(190, 17);
            this.checkBoxTerminalStrips.TabIndex = 4;
            this.checkBoxTerminalStrips.Text = "~MenuItemSelectionTerminalStrips";
            this.checkBoxTerminalStrips.UseVisualStyleBackColor = true;
            this.checkBoxTerminalStrips.CheckedChanged += new System.EventHandler(this.checkBoxTerminalStrips_CheckedChanged);
            // 
            // checkBoxSubComponents
            // 
            this.checkBoxSubComponents.AutoSize = true;
            this.checkBoxSubComponents.Checked = true;
            this.checkBoxSubComponents.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSubComponents.Location = new System.Drawing.Point(37, 172);
            this.checkBoxSubComponents.Name = "checkBoxSubComponents";
            this.checkBoxSubComponents.Size = new System.Drawing.Size(202, 17);
            this.checkBoxSubComponents.TabIndex = 3;
            this.checkBoxSubComponents.Text = "~MenuItemSelectionSubComponents";
            this.checkBoxSubComponents.UseVisualStyleBackColor = true;
            this.checkBoxSubComponents.CheckedChanged += new System.EventHandler(this.checkBoxSubComponents_CheckedChanged);
            // 
            // checkBoxMainComponents
            // 
            this.checkBoxMainComponents.AutoSize = true;
            this.checkBoxMainComponents.Checked = true;
            this.checkBoxMainComponents.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMainComponents.Location = new System.Drawing.Point(12, 126);
            this.checkBoxMainComponents.Name = "checkBoxMainComponents";
            this.checkBoxMainComponents.Size = new System.Drawing.Size(206, 17);
            this.checkBoxMainComponents.TabIndex = 1;
            this.checkBoxMainComponents.Text = "~MenuItemSelectionMainComponents";
            this.checkBoxMainComponents.UseVisualStyleBackColor = true;
            this.checkBoxMainComponents.CheckedChanged += new System.EventHandler(this.checkBoxMainComponents_CheckedChanged);
            // 
            // openCircuitToolStripMenuItem
            // 
            this.openCircuitToolStripMenuItem.Name = "openCircuitToolStripMenuItem";
            this.openCircuitToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.openCircuitToolStripMenuItem.Text = "~MenuItemOpenProjectFile";
            this.openCircuitToolStripMenuItem.Click += new System.EventHandler(this.OpenCircuit_Click);
            // 
            // MenuItemCircuitProps
            // 
            this.MenuItemCircuitProps.Name = "MenuItemCircuitProps";
            this.MenuItemCircuitProps.Size = new System.Drawing.Size(252, 22);
            this.MenuItemCircuitProps.Text = "~MenuItemCircuitProps";
            this.MenuItemCircuitProps.Click += new System.EventHandler(this.CircuitProps_Click);
            // 
            // alwaysOnTopSeparator
            // 
            this.alwaysOnTopSeparator.Name = "alwaysOnTopSeparator";
            this.alwaysOnTopSeparator.Size = new System.Drawing.Size(249, 6);
            // 
            // circuitAlwaysOnTopToolStripMenuItem
            // 
            this.circuitAlwaysOnTopToolStripMenuItem.Name = "circuitAlwaysOnTopToolStripMenuItem";
            this.circuitAlwaysOnTopToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.circuitAlwaysOnTopToolStripMenuItem.Text = "~OptionWindowAlwaysOnTop";
            this.circuitAlwaysOnTopToolStripMenuItem.Click += new System.EventHandler(this.AlwaysOnTop_Click);
            // 
            // contextMenuCircuit
            // 
            this.contextMenuCircuit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openCircuitToolStripMenuItem,
            this.closeProjectWindowsToolStripMenuItem,
            this.toolStripSeparator3,
            this.circuitAlwaysOnTopToolStripMenuItem,
            this.alwaysOnTopSeparator,
            this.MenuItemCircuitProps});
            this.contextMenuCircuit.Name = "contextMenuObject";
            this.contextMenuCircuit.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuCircuit.Size = new System.Drawing.Size(253, 104);
            this.contextMenuCircuit.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuCircuit_Opening);
            // 
            // closeProjectWindowsToolStripMenuItem
            // 
            this.closeProjectWindowsToolStripMenuItem.Name = "closeProjectWindowsToolStripMenuItem";
            this.closeProjectWindowsToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.closeProjectWindowsToolStripMenuItem.Text = "~MenuItemCloseProjectWindows";
            this.closeProjectWindowsToolStripMenuItem.Click += new System.EventHandler(this.CloseProjectWindows_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(249, 6);
            // 
            // buttonMoreFilter
            // 
            this.buttonMoreFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonMoreFilter.Location = new System.Drawing.Point(12, 173);
            this.buttonMoreFilter.Name = "buttonMoreFilter";
            this.buttonMoreFilter.Size = new System.Drawing.Size(150, 23);
            this.buttonMoreFilter.TabIndex = 2;
            this.buttonMoreFilter.Text = "~ButtonMoreFilterSettings";
            this.buttonMoreFilter.UseVisualStyleBackColor = true;
            this.buttonMoreFilter.Click += new System.EventHandler(this.buttonMoreFilter_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(226, 173);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(29, 23);
            this.buttonHelp.TabIndex = 1;
            this.buttonHelp.Text = "?";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitle.Controls.Add(this.labelTitle);
            this.panelTitle.Controls.Add(this.buttonUnpin);
            this.panelTitle.Controls.Add(this.buttonClose);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Margin = new System.Windows.Forms.Padding(0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(284, 23);
            this.panelTitle.TabIndex = 8;
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(3, 3);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(236, 20);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "~TitleObjectBrowser";
            this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.labelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.labelTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // buttonUnpin
            // 
            this.buttonUnpin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUnpin.Image = global::FluidTools.Properties.Resources.unpin;
            this.buttonUnpin.Location = new System.Drawing.Point(239, 0);
            this.buttonUnpin.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUnpin.Name = "buttonUnpin";
            this.buttonUnpin.Size = new System.Drawing.Size(23, 23);
            this.buttonUnpin.TabIndex = 1;
            this.buttonUnpin.UseVisualStyleBackColor = false;
            this.buttonUnpin.Click += new System.EventHandler(this.Unpin_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Image = global::FluidTools.Properties.Resources.close;
            this.buttonClose.Location = new System.Drawing.Point(260, 0);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(0);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(23, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.Close_Click);
            // 
            // tabControlProjects
            // 
            this.tabControlProjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlProjects.CloseButtonImage = global::FluidTools.Properties.Resources.close;
            this.tabControlProjects.ContextMenuStrip = this.contextMenuTab;
            this.tabControlProjects.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlProjects.ItemSize = new System.Drawing.Size(10, 22);
            this.tabControlProjects.Location = new System.Drawing.Point(0, 23);
            this.tabControlProjects.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlProjects.Name = "tabControlProjects";
            this.tabControlProjects.SelectedIndex = 0;
            this.tabControlProjects.ShowToolTips = true;
            this.tabControlProjects.Size = new System.Drawing.Size(284, 147);
            this.tabControlProjects.TabIndex = 0;
            this.tabControlProjects.TabStop = false;
            this.tabControlProjects.TabCloseClicked += new FluidTools.TabControlX.TabCloseClickedEventHandler(this.tabControlProjects_TabCloseClicked);
            this.tabControlProjects.SelectedIndexChanged += new System.EventHandler(this.tabControlProjects_SelectedIndexChanged);
            this.tabControlProjects.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControlProjects_KeyDown);
            this.tabControlProjects.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tabControlProjects_KeyPress);
            this.tabControlProjects.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tabControlProjects_PreviewKeyDown);
            // 
            // ObjectBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(50, 200);
            this.ClientSize = new System.Drawing.Size(284, 660);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.buttonMoreFilter);
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.tabControlProjects);
            this.Controls.Add(this.buttonHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "_c100_";
            this.Text = "~TitleObjectBrowser";
            this.Activated += new System.EventHandler(this.ObjectBrowser_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObjectBrowser_FormClosing);
            this.Load += new System.EventHandler(this.ObjectBrowser_Load);
            this.ResizeBegin += new System.EventHandler(this.ObjectBrowser_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.ObjectBrowser_ResizeEnd);
            this.DockChanged += new System.EventHandler(this.ObjectBrowser_DockChanged);
            this.VisibleChanged += new System.EventHandler(this.ObjectBrowser_VisibleChanged);
            this.Resize += new System.EventHandler(this.ObjectBrowser_Resize);
            this.contextMenuObject.ResumeLayout(false);
            this.contextMenuTab.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panelFilter.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.contextMenuCircuit.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private FluidTools.TabControlX tabControlProjects;
        private System.Windows.Forms.ContextMenuStrip contextMenuObject;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alwaysOnTopToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuTab;
        private System.Windows.Forms.ToolStripMenuItem closeTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tabPropertiesToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.TextBox textBoxFilter;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.CheckBox checkBoxConnectors;
        private System.Windows.Forms.CheckBox checkBoxCrossReferences;
        private System.Windows.Forms.CheckBox checkBoxInterruptions;
        private System.Windows.Forms.CheckBox checkBoxTerminals;
        private System.Windows.Forms.CheckBox checkBoxTerminalStrips;
        private System.Windows.Forms.CheckBox checkBoxSubComponents;
        private System.Windows.Forms.CheckBox checkBoxMainComponents;
        private System.Windows.Forms.CheckBox checkBoxLines;
        private System.Windows.Forms.CheckBox checkBoxMatchCase;
        private System.Windows.Forms.CheckBox checkBoxWholeWord;
        private System.Windows.Forms.CheckBox checkBoxRegEx;
        private System.Windows.Forms.ToolStripMenuItem openCircuitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCircuitProps;
        private System.Windows.Forms.ToolStripSeparator alwaysOnTopSeparator;
        private System.Windows.Forms.ToolStripMenuItem circuitAlwaysOnTopToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuCircuit;
        private System.Windows.Forms.ToolStripMenuItem closeProjectWindowsToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxCables;
        private System.Windows.Forms.CheckBox checkBoxSecondarySymbols;
        private System.Windows.Forms.CheckBox checkBoxTubes;
        private System.Windows.Forms.CheckBox checkBoxWires;
        private System.Windows.Forms.CheckBox checkBoxAttributeLinks;
        private System.Windows.Forms.ToolStripMenuItem expandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collapseToolStripMenuItem;
        private System.Windows.Forms.Button buttonMoreFilter;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Button buttonUnpin;
        private System.Windows.Forms.Button buttonClose;
    }
}
