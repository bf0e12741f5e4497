using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;


namespace FluidTools
{
	public partial class LibraryWindow :Form
	{
		/// <summary>
		/// Builds the window's controls; layout stays suspended until every control is configured.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(LibraryWindow));
			_f14a4_ = new System.Windows.Forms.Panel();
			tabControlLibraries = new TabControlX();
			contextMenuStripTabs = new System.Windows.Forms.ContextMenuStrip(components);
			MenuItemCloseFile = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemUnlockFile = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemRenameLibraryFile = new System.Windows.Forms.ToolStripMenuItem();
			_f14bf_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemSaveAsComponentLibrary = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemShowTranslations = new System.Windows.Forms.ToolStripMenuItem();
			imageList1 = new System.Windows.Forms.ImageList(components);
			_f11ef_ = new System.Windows.Forms.ToolTip(components);
			buttonClearSearch = new System.Windows.Forms.Button();
			_f14a6_ = new System.Windows.Forms.ContextMenuStrip(components);
			MenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemRenameFile = new System.Windows.Forms.ToolStripMenuItem();
			_f14b1_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemComponentDescription = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemOpenTargetPage = new System.Windows.Forms.ToolStripMenuItem();
			_f14ba_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemView = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemSymbolSizeLarge = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemSymbolSizeMedium = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemSymbolSizeSmall = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemShowSymbols = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemShowAllSymbols = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemShowDefaultDesignation = new System.Windows.Forms.ToolStripMenuItem();
			_f14ab_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemAssignReferenceID = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemAddExistingSymbolFiles = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemCopyToOtherLibrary = new System.Windows.Forms.ToolStripMenuItem();
			_f14c2_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
			_f14c5_ = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemCustomize = new System.Windows.Forms.ToolStripMenuItem();
			_f14c6_ = new System.Windows.Forms.ToolStripMenuItem();
			_f14af_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemCreateNewSubFolder = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemRemoveSubFolder = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemRenameSubFolder = new System.Windows.Forms.ToolStripMenuItem();
			_f14a7_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemExpandAllTreeViewNodes = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemCollapseAllTreeViewNodes = new System.Windows.Forms.ToolStripMenuItem();
			_f14bc_ = new System.Windows.Forms.ToolStripSeparator();
			MenuItemWindowAlwaysOnTop = new System.Windows.Forms.ToolStripMenuItem();
			_f3cd_ = new _c19_();
			textBoxSearch = new System.Windows.Forms.TextBox();
			checkBoxFuzzySearch = new System.Windows.Forms.CheckBox();
			panelSearch = new System.Windows.Forms.Panel();
			tableLayoutPanelSearchOptions = new System.Windows.Forms.TableLayoutPanel();
			checkBoxMatchWholeWord = new System.Windows.Forms.CheckBox();
			checkBoxCustomize = new System.Windows.Forms.CheckBox();
			_f14cc_ = new System.Windows.Forms.Label();
			panelTitle = new System.Windows.Forms.Panel();
			labelTitle = new System.Windows.Forms.Label();
			buttonUnpin = new System.Windows.Forms.Button();
			buttonClose = new System.Windows.Forms.Button();
			_f14a4_.SuspendLayout();
			contextMenuStripTabs.SuspendLayout();
			_f14a6_.SuspendLayout();
			panelSearch.SuspendLayout();
			tableLayoutPanelSearchOptions.SuspendLayout();
			panelTitle.SuspendLayout();
			this.SuspendLayout();
			//
			// _f14a4_
			//
			_f14a4_.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			_f14a4_.Controls.Add(tabControlLibraries);
			_f14a4_.Location = new Point(0, 23);
			_f14a4_.Margin = new Padding(3, 0, 3, 0);
			_f14a4_.Name = "_f14a4_";
			_f14a4_.Size = new Size(487, 40);
			_f14a4_.TabIndex = 1;
			//
			// tabControlLibraries
			//
			tabControlLibraries.CloseButtonImage = FluidTools.Properties.Resources.close;
			tabControlLibraries.ContextMenuStrip = contextMenuStripTabs;
			tabControlLibraries.Dock = System.Windows.Forms.DockStyle.Fill;
			tabControlLibraries.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			tabControlLibraries.ImageList = imageList1;
			tabControlLibraries.ItemSize = new Size(10, 22);
			tabControlLibraries.Location = new Point(0, 0);
			tabControlLibraries.Margin = new Padding(3, 3, 3, 0);
			tabControlLibraries.Name = "_f14a5_";
			tabControlLibraries.SelectedIndex = 0;
			tabControlLibraries.ShowToolTips = true;
			tabControlLibraries.Size = new Size(487, 40);
			tabControlLibraries.TabIndex = 0;
			tabControlLibraries.TabStop = false;
			tabControlLibraries.TabCloseClicked += tabControlLibraries_TabCloseClicked;
			tabControlLibraries.SelectedIndexChanged += tabControlLibraries_SelectedIndexChanged;
			tabControlLibraries.KeyPress += tabControlLibraries_KeyPress;
			tabControlLibraries.MouseDown += tabControlLibraries_MouseDown;
			//
			// contextMenuStripTabs
			//
			contextMenuStripTabs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {MenuItemCloseFile, MenuItemEdit, MenuItemUnlockFile, MenuItemSave, MenuItemRenameLibraryFile, _f14bf_, MenuItemSaveAsComponentLibrary, MenuItemShowTranslations});
			contextMenuStripTabs.Name = "_f14b5_";
			contextMenuStripTabs.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			contextMenuStripTabs.Size = new Size(221, 164);
			contextMenuStripTabs.Opening += contextMenuStripTabs_Opening;
			//
			// MenuItemCloseFile
			//
			MenuItemCloseFile.Image = FluidTools.Properties.Resources.close;
			MenuItemCloseFile.Name = "_f14b6_";
			MenuItemCloseFile.Size = new Size(220, 22);
			MenuItemCloseFile.Text = "~MenuItemCloseFile";
			MenuItemCloseFile.Click += _f1460_;
			//
			// MenuItemEdit
			//
			MenuItemEdit.Name = "MenuItemEdit";
			MenuItemEdit.Size = new Size(220, 22);
			MenuItemEdit.Text = "~MenuItemEdit";
			MenuItemEdit.Click += MenuItemEdit_Click;
			//
			// MenuItemUnlockFile
			//
			MenuItemUnlockFile.Name = "MenuItemUnlockFile";
			MenuItemUnlockFile.Size = new Size(220, 22);
			MenuItemUnlockFile.Text = "~MenuItemUnlockFile";
			MenuItemUnlockFile.Click += MenuItemUnlockFile_Click;
			//
			// MenuItemSave
			//
			MenuItemSave.Name = "_f14d1_";
			MenuItemSave.Size = new Size(220, 22);
			MenuItemSave.Text = "~ButtonSave";
			MenuItemSave.Click += MenuItemSave_Click;
			//
			// MenuItemRenameLibraryFile
			//
			MenuItemRenameLibraryFile.Name = "_f14b7_";
			MenuItemRenameLibraryFile.Size = new Size(220, 22);
			MenuItemRenameLibraryFile.Text = "~MenuItemRenameFile";
			MenuItemRenameLibraryFile.Click += MenuItemRenameLibraryFile_Click;
			//
			// _f14bf_
			//
			_f14bf_.Name = "_f14bf_";
			_f14bf_.Size = new Size(217, 6);
			_f14bf_.Visible = false;
			//
			// MenuItemSaveAsComponentLibrary
			//
			MenuItemSaveAsComponentLibrary.Name = "_f14c0_";
			MenuItemSaveAsComponentLibrary.Size = new Size(220, 22);
			MenuItemSaveAsComponentLibrary.Text = "Save As Component Library";
			MenuItemSaveAsComponentLibrary.Visible = false;
			MenuItemSaveAsComponentLibrary.Click += _f1472_;
			//
			// MenuItemShowTranslations
			//
			MenuItemShowTranslations.Name = "_f14c1_";
			MenuItemShowTranslations.Size = new Size(220, 22);
			MenuItemShowTranslations.Text = "Show Translations";
			MenuItemShowTranslations.Visible = false;
			MenuItemShowTranslations.Click += MenuItemShowTranslations_Click;
			//
			// imageList1
			//
			imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList1.ImageStream"));
			while (imageList1.Images.Count < 1) imageList1.Images.Add(new Bitmap(16, 16)); // blank placeholder: the first commit has no images
			imageList1.TransparentColor = System.Drawing.Color.Transparent;
			imageList1.Images.SetKeyName(0, "lock.gif");
			//
			// buttonClearSearch
			//
			buttonClearSearch.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			buttonClearSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			buttonClearSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			buttonClearSearch.Location = new System.Drawing.Point(459, 3);
			buttonClearSearch.Margin = new Padding(0, 3, 6, 3);
			buttonClearSearch.Name = "_f14cb_";
			buttonClearSearch.Size = new System.Drawing.Size(20, 20);
			buttonClearSearch.TabIndex = 1;
			buttonClearSearch.Text = "×";
			_f11ef_.SetToolTip(buttonClearSearch, "~ButtonDelete");
			buttonClearSearch.UseVisualStyleBackColor = true;
			buttonClearSearch.Click += buttonClearSearch_Click;
			//
			// _f14a6_
			//
			_f14a6_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {MenuItemCopy, MenuItemPaste, MenuItemDelete, MenuItemRenameFile, _f14b1_, MenuItemComponentDescription, MenuItemOpenTargetPage, _f14ba_, MenuItemView, MenuItemShowSymbols, MenuItemShowAllSymbols, MenuItemShowDefaultDesignation, _f14ab_, MenuItemAssignReferenceID, MenuItemAddExistingSymbolFiles, MenuItemCopyToOtherLibrary, _f14c2_, MenuItemImport, MenuItemExport, _f14c5_, MenuItemCustomize, _f14c6_, _f14af_, MenuItemCreateNewSubFolder, MenuItemRemoveSubFolder, MenuItemRenameSubFolder, _f14a7_, MenuItemExpandAllTreeViewNodes, MenuItemCollapseAllTreeViewNodes, _f14bc_, MenuItemWindowAlwaysOnTop});
			_f14a6_.Name = "_f14a6_";
			_f14a6_.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			_f14a6_.Size = new System.Drawing.Size(277, 574);
			_f14a6_.Closing += _f145f_;
			_f14a6_.Opening += _f1441_;
			//
			// MenuItemCopy
			//
			MenuItemCopy.Image = (System.Drawing.Image) (resources.GetObject("MenuItemCopy.Image"));
			MenuItemCopy.Name = "MenuItemCopy";
			MenuItemCopy.Size = new System.Drawing.Size(276, 22);
			MenuItemCopy.Text = "~MenuItemCopy";
			MenuItemCopy.Click += MenuItemCopy_Click;
			//
			// MenuItemPaste
			//
			MenuItemPaste.Image = (System.Drawing.Image) (resources.GetObject("MenuItemPaste.Image"));
			MenuItemPaste.Name = "MenuItemPaste";
			MenuItemPaste.Size = new System.Drawing.Size(276, 22);
			MenuItemPaste.Text = "~MenuItemPaste";
			MenuItemPaste.Click += MenuItemPaste_Click;
			//
			// MenuItemDelete
			//
			MenuItemDelete.Image = (System.Drawing.Image) FluidTools.Properties.Resources.delete;
			MenuItemDelete.Name = "MenuItemDelete";
			MenuItemDelete.Size = new System.Drawing.Size(276, 22);
			MenuItemDelete.Text = "~MenuItemDelete";
			MenuItemDelete.Click += MenuItemDelete_Click;
			//
			// MenuItemRenameFile
			//
			MenuItemRenameFile.Name = "_f14ac_";
			MenuItemRenameFile.Size = new System.Drawing.Size(276, 22);
			MenuItemRenameFile.Text = "~MenuItemRenameFile";
			MenuItemRenameFile.Click += MenuItemRenameFile_Click;
			//
			// _f14b1_
			//
			_f14b1_.Name = "_f14b1_";
			_f14b1_.Size = new System.Drawing.Size(273, 6);
			//
			// MenuItemComponentDescription
			//
			MenuItemComponentDescription.Name = "_f14bd_";
			MenuItemComponentDescription.Size = new System.Drawing.Size(276, 22);
			MenuItemComponentDescription.Text = "~MenuItemComponentDescription";
			MenuItemComponentDescription.Click += MenuItemComponentDescription_Click;
			//
			// MenuItemOpenTargetPage
			//
			MenuItemOpenTargetPage.Name = "_f14b9_";
			MenuItemOpenTargetPage.Size = new System.Drawing.Size(276, 22);
			MenuItemOpenTargetPage.Text = "~ButtonOpenTargetPage";
			MenuItemOpenTargetPage.Click += MenuItemOpenTargetPage_Click;
			//
			// _f14ba_
			//
			_f14ba_.Name = "_f14ba_";
			_f14ba_.Size = new System.Drawing.Size(273, 6);
			//
			// MenuItemView
			//
			MenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {MenuItemSymbolSizeLarge, MenuItemSymbolSizeMedium, MenuItemSymbolSizeSmall});
			MenuItemView.Name = "MenuItemView";
			MenuItemView.Size = new System.Drawing.Size(276, 22);
			MenuItemView.Text = "~MenuItemView";
			//
			// MenuItemSymbolSizeLarge
			//
			MenuItemSymbolSizeLarge.Name = "_f14b2_";
			MenuItemSymbolSizeLarge.Size = new System.Drawing.Size(242, 22);
			MenuItemSymbolSizeLarge.Text = "~MenuItemSymbolSizeLarge";
			MenuItemSymbolSizeLarge.Click += MenuItemSymbolSizeLarge_Click;
			//
			// MenuItemSymbolSizeMedium
			//
			MenuItemSymbolSizeMedium.Name = "_f14b3_";
			MenuItemSymbolSizeMedium.Size = new System.Drawing.Size(242, 22);
			MenuItemSymbolSizeMedium.Text = "~MenuItemSymbolSizeMedium";
			MenuItemSymbolSizeMedium.Click += MenuItemSymbolSizeMedium_Click;
			//
			// MenuItemSymbolSizeSmall
			//
			MenuItemSymbolSizeSmall.Name = "_f14b4_";
			MenuItemSymbolSizeSmall.Size = new System.Drawing.Size(242, 22);
			MenuItemSymbolSizeSmall.Text = "~MenuItemSymbolSizeSmall";
			MenuItemSymbolSizeSmall.Click += MenuItemSymbolSizeSmall_Click;
			//
			// MenuItemShowSymbols
			//
			MenuItemShowSymbols.Name = "_f14b8_";
			MenuItemShowSymbols.Size = new System.Drawing.Size(276, 22);
			MenuItemShowSymbols.Text = "~MenuItemShowSymbols";
			MenuItemShowSymbols.Click += MenuItemShowSymbols_Click;
			//
			// MenuItemShowAllSymbols
			//
			MenuItemShowAllSymbols.Name = "MenuItemShowAllSymbols";
			MenuItemShowAllSymbols.Size = new System.Drawing.Size(276, 22);
			MenuItemShowAllSymbols.Text = "~MenuItemShowAllSymbols";
			MenuItemShowAllSymbols.Click += _f1467_;
			//
			// MenuItemShowDefaultDesignation
			//
			MenuItemShowDefaultDesignation.Name = "_f14be_";
			MenuItemShowDefaultDesignation.Size = new System.Drawing.Size(276, 22);
			MenuItemShowDefaultDesignation.Text = "~OptionShowDefaultDesignation";
			MenuItemShowDefaultDesignation.Click += MenuItemShowDefaultDesignation_Click;
			//
			// _f14ab_
			//
			_f14ab_.Name = "_f14ab_";
			_f14ab_.Size = new System.Drawing.Size(273, 6);
			//
			// MenuItemAssignReferenceID
			//
			MenuItemAssignReferenceID.Name = "MenuItemAssignReferenceID";
			MenuItemAssignReferenceID.Size = new System.Drawing.Size(276, 22);
			MenuItemAssignReferenceID.Text = "~MenuItemAssignReferenceID";
			MenuItemAssignReferenceID.Click += MenuItemAssignReferenceID_Click;
			//
			// MenuItemAddExistingSymbolFiles
			//
			MenuItemAddExistingSymbolFiles.Name = "MenuItemAddExistingSymbolFiles";
			MenuItemAddExistingSymbolFiles.Size = new System.Drawing.Size(276, 22);
			MenuItemAddExistingSymbolFiles.Text = "~MenuItemAddExistingSymbolFiles";
			MenuItemAddExistingSymbolFiles.Click += MenuItemAddExistingSymbolFiles_Click;
			//
			// MenuItemCopyToOtherLibrary
			//
			MenuItemCopyToOtherLibrary.Name = "_f14aa_";
			MenuItemCopyToOtherLibrary.Size = new System.Drawing.Size(276, 22);
			MenuItemCopyToOtherLibrary.Text = "~MenuItemCopyToOtherLibrary";
			//
			// _f14c2_
			//
			_f14c2_.Name = "_f14c2_";
			_f14c2_.Size = new System.Drawing.Size(273, 6);
			//
			// MenuItemImport
			//
			MenuItemImport.Name = "_f14c3_";
			MenuItemImport.Size = new System.Drawing.Size(276, 22);
			MenuItemImport.Text = "~ButtonImport";
			MenuItemImport.Click += MenuItemImport_Click;
			//
			// MenuItemExport
			//
			MenuItemExport.Name = "_f14c4_";
			MenuItemExport.Size = new System.Drawing.Size(276, 22);
			MenuItemExport.Text = "~ButtonExport";
			MenuItemExport.Click += MenuItemExport_Click;
			//
			// _f14c5_
			//
			_f14c5_.Name = "_f14c5_";
			_f14c5_.Size = new System.Drawing.Size(276, 22);
			_f14c5_.Text = "~MenuItemShowAllSymbols";
			_f14c5_.Click += _f147c_;
			//
			// MenuItemCustomize
			//
			MenuItemCustomize.Name = "MenuItemCustomize";
			MenuItemCustomize.Size = new System.Drawing.Size(276, 22);
			MenuItemCustomize.Text = "~MenuItemCustomize";
			MenuItemCustomize.Click += _f1479_;
			//
			// _f14c6_
			//
			_f14c6_.Name = "_f14c6_";
			_f14c6_.Size = new System.Drawing.Size(276, 22);
			_f14c6_.Text = "~TabComponentParameters";
			_f14c6_.Click += _f147d_;
			//
			// _f14af_
			//
			_f14af_.Name = "_f14af_";
			_f14af_.Size = new System.Drawing.Size(273, 6);
			//
			// MenuItemCreateNewSubFolder
			//
			MenuItemCreateNewSubFolder.Name = "_f14ad_";
			MenuItemCreateNewSubFolder.Size = new System.Drawing.Size(276, 22);
			MenuItemCreateNewSubFolder.Text = "~MenuItemCreateNewSubFolder";
			MenuItemCreateNewSubFolder.Click += MenuItemCreateNewSubFolder_Click;
			//
			// MenuItemRemoveSubFolder
			//
			MenuItemRemoveSubFolder.Name = "_f14ae_";
			MenuItemRemoveSubFolder.Size = new System.Drawing.Size(276, 22);
			MenuItemRemoveSubFolder.Text = "~MenuItemRemoveSubFolder";
			MenuItemRemoveSubFolder.Click += MenuItemRemoveSubFolder_Click;
			//
			// MenuItemRenameSubFolder
			//
			MenuItemRenameSubFolder.Name = "_f14b0_";
			MenuItemRenameSubFolder.Size = new System.Drawing.Size(276, 22);
			MenuItemRenameSubFolder.Text = "~MenuItemRenameSubFolder";
			MenuItemRenameSubFolder.Click += MenuItemRenameSubFolder_Click;
			//
			// _f14a7_
			//
			_f14a7_.Name = "_f14a7_";
			_f14a7_.Size = new System.Drawing.Size(273, 6);
			//
			// MenuItemExpandAllTreeViewNodes
			//
			MenuItemExpandAllTreeViewNodes.Name = "_f14a8_";
			MenuItemExpandAllTreeViewNodes.Size = new System.Drawing.Size(276, 22);
			MenuItemExpandAllTreeViewNodes.Text = "~MenuItemExpandAllTreeViewNodes";
			MenuItemExpandAllTreeViewNodes.Click += MenuItemExpandAllTreeViewNodes_Click;
			//
			// MenuItemCollapseAllTreeViewNodes
			//
			MenuItemCollapseAllTreeViewNodes.Name = "_f14a9_";
			MenuItemCollapseAllTreeViewNodes.Size = new System.Drawing.Size(276, 22);
			MenuItemCollapseAllTreeViewNodes.Text = "~MenuItemCollapseAllTreeViewNodes";
			MenuItemCollapseAllTreeViewNodes.Click += MenuItemCollapseAllTreeViewNodes_Click;
			//
			// _f14bc_
			//
			_f14bc_.Name = "_f14bc_";
			_f14bc_.Size = new System.Drawing.Size(273, 6);
			//
			// MenuItemWindowAlwaysOnTop
			//
			MenuItemWindowAlwaysOnTop.Name = "_f14bb_";
			MenuItemWindowAlwaysOnTop.Size = new System.Drawing.Size(276, 22);
			MenuItemWindowAlwaysOnTop.Text = "~OptionWindowAlwaysOnTop";
			MenuItemWindowAlwaysOnTop.Click += MenuItemWindowAlwaysOnTop_Click;
			//
			// _f3cd_
			//
			_f3cd_.AllowDrop = true;
			_f3cd_.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			_f3cd_.AutoScroll = true;
			_f3cd_.AutoScrollMinSize = new Size(50, 50);
			_f3cd_.BackColor = System.Drawing.SystemColors.Window;
			_f3cd_.Location = new Point(0, 114);
			_f3cd_.Margin = new Padding(3, 0, 3, 3);
			_f3cd_.Name = "_f3cd_";
			_f3cd_.Size = new Size(487, 420);
			_f3cd_.TabIndex = 0;
			_f3cd_.DragDrop += _f1458_;
			_f3cd_.DragEnter += _f1454_;
			_f3cd_.DragOver += _f1459_;
			_f3cd_.Paint += _f141c_;
			_f3cd_.MouseClick += _f1421_;
			_f3cd_.MouseDoubleClick += _f1427_;
			_f3cd_.MouseDown += _f136d_;
			_f3cd_.MouseLeave += _f1434_;
			_f3cd_.MouseHover += _f1433_;
			_f3cd_.MouseMove += _f1372_;
			_f3cd_.MouseUp += _f1378_;
			_f3cd_.Resize += _f13fc_;
			//
			// textBoxSearch
			//
			textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			textBoxSearch.Location = new Point(6, 3);
			textBoxSearch.Margin = new Padding(0, 0, 0, 3);
			textBoxSearch.Name = "_f14c7_";
			textBoxSearch.Size = new Size(454, 20);
			textBoxSearch.TabIndex = 0;
			textBoxSearch.TextChanged += textBoxSearch_TextChanged;
			textBoxSearch.PreviewKeyDown += textBoxSearch_PreviewKeyDown;
			//
			// checkBoxFuzzySearch
			//
			checkBoxFuzzySearch.AutoSize = true;
			checkBoxFuzzySearch.Checked = true;
			checkBoxFuzzySearch.CheckState = System.Windows.Forms.CheckState.Checked;
			checkBoxFuzzySearch.Location = new Point(3, 3);
			checkBoxFuzzySearch.Margin = new Padding(3, 3, 0, 3);
			checkBoxFuzzySearch.Name = "_f14c8_";
			checkBoxFuzzySearch.Size = new Size(120, 17);
			checkBoxFuzzySearch.TabIndex = 2;
			checkBoxFuzzySearch.Text = "~LabelFuzzySearch";
			checkBoxFuzzySearch.UseVisualStyleBackColor = true;
			checkBoxFuzzySearch.CheckedChanged += checkBoxFuzzySearch_CheckedChanged;
			//
			// panelSearch
			//
			panelSearch.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			panelSearch.BackColor = System.Drawing.SystemColors.Control;
			panelSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelSearch.Controls.Add(tableLayoutPanelSearchOptions);
			panelSearch.Controls.Add(buttonClearSearch);
			panelSearch.Controls.Add(textBoxSearch);
			panelSearch.Location = new Point(0, 63);
			panelSearch.Margin = new Padding(0);
			panelSearch.Name = "_f14c9_";
			panelSearch.Size = new Size(487, 51);
			panelSearch.TabIndex = 5;
			//
			// tableLayoutPanelSearchOptions
			//
			tableLayoutPanelSearchOptions.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			tableLayoutPanelSearchOptions.ColumnCount = 4;
			tableLayoutPanelSearchOptions.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
			tableLayoutPanelSearchOptions.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
			tableLayoutPanelSearchOptions.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelSearchOptions.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanelSearchOptions.Controls.Add(checkBoxFuzzySearch, 0, 0);
			tableLayoutPanelSearchOptions.Controls.Add(checkBoxMatchWholeWord, 1, 0);
			tableLayoutPanelSearchOptions.Controls.Add(checkBoxCustomize, 2, 0);
			tableLayoutPanelSearchOptions.Controls.Add(_f14cc_, 3, 0);
			tableLayoutPanelSearchOptions.Location = new Point(0, 26);
			tableLayoutPanelSearchOptions.Margin = new Padding(0);
			tableLayoutPanelSearchOptions.Name = "_fcef_";
			tableLayoutPanelSearchOptions.RowCount = 1;
			tableLayoutPanelSearchOptions.RowStyles.Add(new RowStyle());
			tableLayoutPanelSearchOptions.Size = new Size(485, 21);
			tableLayoutPanelSearchOptions.TabIndex = 6;
			//
			// checkBoxMatchWholeWord
			//
			checkBoxMatchWholeWord.AutoSize = true;
			checkBoxMatchWholeWord.Location = new Point(188, 3);
			checkBoxMatchWholeWord.Margin = new Padding(3, 3, 0, 3);
			checkBoxMatchWholeWord.Name = "_f14d2_";
			checkBoxMatchWholeWord.Size = new Size(149, 17);
			checkBoxMatchWholeWord.TabIndex = 5;
			checkBoxMatchWholeWord.Text = "~OptionMatchWholeWord";
			checkBoxMatchWholeWord.UseVisualStyleBackColor = true;
			checkBoxMatchWholeWord.CheckedChanged += checkBoxMatchWholeWord_CheckedChanged;
			//
			// checkBoxCustomize
			//
			checkBoxCustomize.AutoSize = true;
			checkBoxCustomize.Location = new Point(340, 3);
			checkBoxCustomize.Margin = new Padding(3, 3, 0, 3);
			checkBoxCustomize.Name = "_f14ca_";
			checkBoxCustomize.Size = new Size(_f12e3_, 17);
			checkBoxCustomize.TabIndex = 3;
			checkBoxCustomize.Text = "~MenuItemCustomize";
			checkBoxCustomize.UseVisualStyleBackColor = true;
			checkBoxCustomize.CheckedChanged += checkBoxCustomize_CheckedChanged;
			//
			// _f14cc_
			//
			_f14cc_.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			_f14cc_.AutoSize = true;
			_f14cc_.Location = new Point(469, 5);
			_f14cc_.Margin = new Padding(0, 5, 3, 0);
			_f14cc_.Name = "_f14cc_";
			_f14cc_.Size = new Size(13, 13);
			_f14cc_.TabIndex = 4;
			_f14cc_.Text = "?";
			_f14cc_.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// panelTitle
			//
			panelTitle.BackColor = System.Drawing.SystemColors.InactiveCaption;
			panelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelTitle.Controls.Add(labelTitle);
			panelTitle.Controls.Add(buttonUnpin);
			panelTitle.Controls.Add(buttonClose);
			panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			panelTitle.Location = new Point(0, 0);
			panelTitle.Margin = new Padding(0);
			panelTitle.Name = "_f14cd_";
			panelTitle.Size = new Size(487, 23);
			panelTitle.TabIndex = 6;
			//
			// labelTitle
			//
			labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			labelTitle.Location = new Point(3, 3);
			labelTitle.Margin = new Padding(3, 0, 0, 0);
			labelTitle.Name = "_f14cf_";
			labelTitle.Size = new Size(439, 20);
			labelTitle.TabIndex = 2;
			labelTitle.Text = "~TitleComponentLibrary";
			labelTitle.MouseDown += labelTitle_MouseDown;
			labelTitle.MouseMove += labelTitle_MouseMove;
			labelTitle.MouseUp += labelTitle_MouseUp;
			//
			// buttonUnpin
			//
			buttonUnpin.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			buttonUnpin.Image = FluidTools.Properties.Resources.unpin;
			buttonUnpin.Location = new Point(442, 0);
			buttonUnpin.Margin = new Padding(0);
			buttonUnpin.Name = "_f14d0_";
			buttonUnpin.Size = new Size(23, 23);
			buttonUnpin.TabIndex = 1;
			buttonUnpin.UseVisualStyleBackColor = false;
			buttonUnpin.Click += buttonUnpin_Click;
			//
			// buttonClose
			//
			buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			buttonClose.Image = FluidTools.Properties.Resources.close;
			buttonClose.Location = new Point(463, 0);
			buttonClose.Margin = new Padding(0);
			buttonClose.Name = "_f14ce_";
			buttonClose.Size = new Size(23, 23);
			buttonClose.TabIndex = 0;
			buttonClose.UseVisualStyleBackColor = false;
			buttonClose.Click += buttonClose_Click;
			//
			// LibraryWindow
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoScroll = true;
			BackColor = System.Drawing.SystemColors.Window;
			ClientSize = new Size(487, 535);
			ContextMenuStrip = _f14a6_;
			Controls.Add(panelTitle);
			Controls.Add(panelSearch);
			Controls.Add(_f3cd_);
			Controls.Add(_f14a4_);
			DoubleBuffered = true;
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "_ca5_";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "~TitleComponentLibrary";
			Activated += _f1432_;
			FormClosing += _f143c_;
			Load += _f134e_;
			ResizeBegin += _f13f9_;
			ResizeEnd += _f13fb_;
			DockChanged += _f1499_;
			KeyDown += _f142e_;
			KeyPress += _f142f_;
			Resize += _f13fc_;
			_f14a4_.ResumeLayout(false);
			contextMenuStripTabs.ResumeLayout(false);
			_f14a6_.ResumeLayout(false);
			panelSearch.ResumeLayout(false);
			panelSearch.PerformLayout();
			tableLayoutPanelSearchOptions.ResumeLayout(false);
			tableLayoutPanelSearchOptions.PerformLayout();
			panelTitle.ResumeLayout(false);
			ResumeLayout(false);
		}
		private ToolStripMenuItem MenuItemAddExistingSymbolFiles;
		private ToolStripMenuItem MenuItemAssignReferenceID;
		private ToolStripMenuItem MenuItemCopy;
		private ToolStripMenuItem MenuItemCustomize;
		private ToolStripMenuItem MenuItemDelete;
		private ToolStripMenuItem MenuItemEdit;
		private ToolStripMenuItem MenuItemPaste;
		private ToolStripMenuItem MenuItemShowAllSymbols;
		private ToolStripMenuItem MenuItemUnlockFile;
		private ToolStripMenuItem MenuItemView;
		private ToolTip _f11ef_;
		private Panel _f14a4_;
		private TabControlX tabControlLibraries;
		private ContextMenuStrip _f14a6_;
		private ToolStripSeparator _f14a7_;
		private ToolStripMenuItem MenuItemExpandAllTreeViewNodes;
		private ToolStripMenuItem MenuItemCollapseAllTreeViewNodes;
		private ToolStripMenuItem MenuItemCopyToOtherLibrary;
		private ToolStripSeparator _f14ab_;
		private ToolStripMenuItem MenuItemRenameFile;
		private ToolStripMenuItem MenuItemCreateNewSubFolder;
		private ToolStripMenuItem MenuItemRemoveSubFolder;
		private ToolStripSeparator _f14af_;
		private ToolStripMenuItem MenuItemRenameSubFolder;
		private ToolStripSeparator _f14b1_;
		private ToolStripMenuItem MenuItemSymbolSizeLarge;
		private ToolStripMenuItem MenuItemSymbolSizeMedium;
		private ToolStripMenuItem MenuItemSymbolSizeSmall;
		private ContextMenuStrip contextMenuStripTabs;
		private ToolStripMenuItem MenuItemCloseFile;
		private ToolStripMenuItem MenuItemRenameLibraryFile;
		private ToolStripMenuItem MenuItemShowSymbols;
		private ToolStripMenuItem MenuItemOpenTargetPage;
		private ToolStripSeparator _f14ba_;
		private ToolStripMenuItem MenuItemWindowAlwaysOnTop;
		private ToolStripSeparator _f14bc_;
		private ToolStripMenuItem MenuItemComponentDescription;
		private ToolStripMenuItem MenuItemShowDefaultDesignation;
		private ToolStripSeparator _f14bf_;
		private ToolStripMenuItem MenuItemSaveAsComponentLibrary;
		private ToolStripMenuItem MenuItemShowTranslations;
		private ToolStripSeparator _f14c2_;
		private ToolStripMenuItem MenuItemImport;
		private ToolStripMenuItem MenuItemExport;
		private ToolStripMenuItem _f14c5_;
		private ToolStripMenuItem _f14c6_;
		private TextBox textBoxSearch;
		private CheckBox checkBoxFuzzySearch;
		private Panel panelSearch;
		private CheckBox checkBoxCustomize;
		private Button buttonClearSearch;
		private Label _f14cc_;
		private Panel panelTitle;
		private Button buttonClose;
		private Label labelTitle;
		private Button buttonUnpin;
		private ToolStripMenuItem MenuItemSave;
		private CheckBox checkBoxMatchWholeWord;
		private LibraryWindow._c19_ _f3cd_;
		private TableLayoutPanel tableLayoutPanelSearchOptions;
		private Container components;
		private ImageList imageList1;
	}
}
