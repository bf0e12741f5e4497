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
			_f14a5_ = new TabControlX();
			_f14b5_ = new System.Windows.Forms.ContextMenuStrip(components);
			MenuItemCloseFile = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemUnlockFile = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
			_f14b7_ = new System.Windows.Forms.ToolStripMenuItem();
			_f14bf_ = new System.Windows.Forms.ToolStripSeparator();
			_f14c0_ = new System.Windows.Forms.ToolStripMenuItem();
			_f14c1_ = new System.Windows.Forms.ToolStripMenuItem();
			imageList1 = new System.Windows.Forms.ImageList(components);
			_f11ef_ = new System.Windows.Forms.ToolTip(components);
			_f14cb_ = new System.Windows.Forms.Button();
			_f14a6_ = new System.Windows.Forms.ContextMenuStrip(components);
			MenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			MenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			_f14ac_ = new System.Windows.Forms.ToolStripMenuItem();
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
			_f14c7_ = new System.Windows.Forms.TextBox();
			checkBoxFuzzySearch = new System.Windows.Forms.CheckBox();
			_f14c9_ = new System.Windows.Forms.Panel();
			_fcef_ = new System.Windows.Forms.TableLayoutPanel();
			checkBoxMatchWholeWord = new System.Windows.Forms.CheckBox();
			_f14ca_ = new System.Windows.Forms.CheckBox();
			_f14cc_ = new System.Windows.Forms.Label();
			_f14cd_ = new System.Windows.Forms.Panel();
			_f14cf_ = new System.Windows.Forms.Label();
			_f14d0_ = new System.Windows.Forms.Button();
			_f14ce_ = new System.Windows.Forms.Button();
			_f14a4_.SuspendLayout();
			_f14b5_.SuspendLayout();
			_f14a6_.SuspendLayout();
			_f14c9_.SuspendLayout();
			_fcef_.SuspendLayout();
			_f14cd_.SuspendLayout();
			this.SuspendLayout();
			//
			// _f14a4_
			//
			_f14a4_.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			_f14a4_.Controls.Add(_f14a5_);
			_f14a4_.Location = new Point(0, 23);
			_f14a4_.Margin = new Padding(3, 0, 3, 0);
			_f14a4_.Name = "_f14a4_";
			_f14a4_.Size = new Size(487, 40);
			_f14a4_.TabIndex = 1;
			//
			// _f14a5_
			//
			_f14a5_.CloseButtonImage = FluidTools.Properties.Resources.close;
			_f14a5_.ContextMenuStrip = _f14b5_;
			_f14a5_.Dock = System.Windows.Forms.DockStyle.Fill;
			_f14a5_.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			_f14a5_.ImageList = imageList1;
			_f14a5_.ItemSize = new Size(10, 22);
			_f14a5_.Location = new Point(0, 0);
			_f14a5_.Margin = new Padding(3, 3, 3, 0);
			_f14a5_.Name = "_f14a5_";
			_f14a5_.SelectedIndex = 0;
			_f14a5_.ShowToolTips = true;
			_f14a5_.Size = new Size(487, 40);
			_f14a5_.TabIndex = 0;
			_f14a5_.TabStop = false;
			_f14a5_.TabCloseClicked += _f146a_;
			_f14a5_.SelectedIndexChanged += _f1447_;
			_f14a5_.KeyPress += _f1431_;
			_f14a5_.MouseDown += _f1463_;
			//
			// _f14b5_
			//
			_f14b5_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {MenuItemCloseFile, MenuItemEdit, MenuItemUnlockFile, MenuItemSave, _f14b7_, _f14bf_, _f14c0_, _f14c1_});
			_f14b5_.Name = "_f14b5_";
			_f14b5_.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			_f14b5_.Size = new Size(221, 164);
			_f14b5_.Opening += _f1464_;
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
			// _f14b7_
			//
			_f14b7_.Name = "_f14b7_";
			_f14b7_.Size = new Size(220, 22);
			_f14b7_.Text = "~MenuItemRenameFile";
			_f14b7_.Click += _f1461_;
			//
			// _f14bf_
			//
			_f14bf_.Name = "_f14bf_";
			_f14bf_.Size = new Size(217, 6);
			_f14bf_.Visible = false;
			//
			// _f14c0_
			//
			_f14c0_.Name = "_f14c0_";
			_f14c0_.Size = new Size(220, 22);
			_f14c0_.Text = "Save As Component Library";
			_f14c0_.Visible = false;
			_f14c0_.Click += _f1472_;
			//
			// _f14c1_
			//
			_f14c1_.Name = "_f14c1_";
			_f14c1_.Size = new Size(220, 22);
			_f14c1_.Text = "Show Translations";
			_f14c1_.Visible = false;
			_f14c1_.Click += _f1471_;
			//
			// imageList1
			//
			imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList1.ImageStream"));
			while (imageList1.Images.Count < 1) imageList1.Images.Add(new Bitmap(16, 16)); // blank placeholder: the first commit has no images
			imageList1.TransparentColor = System.Drawing.Color.Transparent;
			imageList1.Images.SetKeyName(0, "lock.gif");
			//
			// _f14cb_
			//
			_f14cb_.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			_f14cb_.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			_f14cb_.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			_f14cb_.Location = new System.Drawing.Point(459, 3);
			_f14cb_.Margin = new Padding(0, 3, 6, 3);
			_f14cb_.Name = "_f14cb_";
			_f14cb_.Size = new System.Drawing.Size(20, 20);
			_f14cb_.TabIndex = 1;
			_f14cb_.Text = "×";
			_f11ef_.SetToolTip(_f14cb_, "~ButtonDelete");
			_f14cb_.UseVisualStyleBackColor = true;
			_f14cb_.Click += _f148f_;
			//
			// _f14a6_
			//
			_f14a6_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {MenuItemCopy, MenuItemPaste, MenuItemDelete, _f14ac_, _f14b1_, MenuItemComponentDescription, MenuItemOpenTargetPage, _f14ba_, MenuItemView, MenuItemShowSymbols, MenuItemShowAllSymbols, MenuItemShowDefaultDesignation, _f14ab_, MenuItemAssignReferenceID, MenuItemAddExistingSymbolFiles, MenuItemCopyToOtherLibrary, _f14c2_, MenuItemImport, MenuItemExport, _f14c5_, MenuItemCustomize, _f14c6_, _f14af_, MenuItemCreateNewSubFolder, MenuItemRemoveSubFolder, MenuItemRenameSubFolder, _f14a7_, MenuItemExpandAllTreeViewNodes, MenuItemCollapseAllTreeViewNodes, _f14bc_, MenuItemWindowAlwaysOnTop});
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
			MenuItemPaste.Click += _f143e_;
			//
			// MenuItemDelete
			//
			MenuItemDelete.Image = (System.Drawing.Image) FluidTools.Properties.Resources.delete;
			MenuItemDelete.Name = "MenuItemDelete";
			MenuItemDelete.Size = new System.Drawing.Size(276, 22);
			MenuItemDelete.Text = "~MenuItemDelete";
			MenuItemDelete.Click += MenuItemDelete_Click;
			//
			// _f14ac_
			//
			_f14ac_.Name = "_f14ac_";
			_f14ac_.Size = new System.Drawing.Size(276, 22);
			_f14ac_.Text = "~MenuItemRenameFile";
			_f14ac_.Click += _f142c_;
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
			// _f14c7_
			//
			_f14c7_.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			_f14c7_.Location = new Point(6, 3);
			_f14c7_.Margin = new Padding(0, 0, 0, 3);
			_f14c7_.Name = "_f14c7_";
			_f14c7_.Size = new Size(454, 20);
			_f14c7_.TabIndex = 0;
			_f14c7_.TextChanged += _f148c_;
			_f14c7_.PreviewKeyDown += _f1491_;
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
			// _f14c9_
			//
			_f14c9_.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			_f14c9_.BackColor = System.Drawing.SystemColors.Control;
			_f14c9_.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			_f14c9_.Controls.Add(_fcef_);
			_f14c9_.Controls.Add(_f14cb_);
			_f14c9_.Controls.Add(_f14c7_);
			_f14c9_.Location = new Point(0, 63);
			_f14c9_.Margin = new Padding(0);
			_f14c9_.Name = "_f14c9_";
			_f14c9_.Size = new Size(487, 51);
			_f14c9_.TabIndex = 5;
			//
			// _fcef_
			//
			_fcef_.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			_fcef_.ColumnCount = 4;
			_fcef_.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
			_fcef_.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
			_fcef_.ColumnStyles.Add(new ColumnStyle());
			_fcef_.ColumnStyles.Add(new ColumnStyle());
			_fcef_.Controls.Add(checkBoxFuzzySearch, 0, 0);
			_fcef_.Controls.Add(checkBoxMatchWholeWord, 1, 0);
			_fcef_.Controls.Add(_f14ca_, 2, 0);
			_fcef_.Controls.Add(_f14cc_, 3, 0);
			_fcef_.Location = new Point(0, 26);
			_fcef_.Margin = new Padding(0);
			_fcef_.Name = "_fcef_";
			_fcef_.RowCount = 1;
			_fcef_.RowStyles.Add(new RowStyle());
			_fcef_.Size = new Size(485, 21);
			_fcef_.TabIndex = 6;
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
			// _f14ca_
			//
			_f14ca_.AutoSize = true;
			_f14ca_.Location = new Point(340, 3);
			_f14ca_.Margin = new Padding(3, 3, 0, 3);
			_f14ca_.Name = "_f14ca_";
			_f14ca_.Size = new Size(_f12e3_, 17);
			_f14ca_.TabIndex = 3;
			_f14ca_.Text = "~MenuItemCustomize";
			_f14ca_.UseVisualStyleBackColor = true;
			_f14ca_.CheckedChanged += _f148e_;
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
			// _f14cd_
			//
			_f14cd_.BackColor = System.Drawing.SystemColors.InactiveCaption;
			_f14cd_.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			_f14cd_.Controls.Add(_f14cf_);
			_f14cd_.Controls.Add(_f14d0_);
			_f14cd_.Controls.Add(_f14ce_);
			_f14cd_.Dock = System.Windows.Forms.DockStyle.Top;
			_f14cd_.Location = new Point(0, 0);
			_f14cd_.Margin = new Padding(0);
			_f14cd_.Name = "_f14cd_";
			_f14cd_.Size = new Size(487, 23);
			_f14cd_.TabIndex = 6;
			//
			// _f14cf_
			//
			_f14cf_.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			_f14cf_.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			_f14cf_.Location = new Point(3, 3);
			_f14cf_.Margin = new Padding(3, 0, 0, 0);
			_f14cf_.Name = "_f14cf_";
			_f14cf_.Size = new Size(439, 20);
			_f14cf_.TabIndex = 2;
			_f14cf_.Text = "~TitleComponentLibrary";
			_f14cf_.MouseDown += _f1496_;
			_f14cf_.MouseMove += _f1497_;
			_f14cf_.MouseUp += _f1498_;
			//
			// _f14d0_
			//
			_f14d0_.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			_f14d0_.Image = FluidTools.Properties.Resources.unpin;
			_f14d0_.Location = new Point(442, 0);
			_f14d0_.Margin = new Padding(0);
			_f14d0_.Name = "_f14d0_";
			_f14d0_.Size = new Size(23, 23);
			_f14d0_.TabIndex = 1;
			_f14d0_.UseVisualStyleBackColor = false;
			_f14d0_.Click += _f1492_;
			//
			// _f14ce_
			//
			_f14ce_.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			_f14ce_.Image = FluidTools.Properties.Resources.close;
			_f14ce_.Location = new Point(463, 0);
			_f14ce_.Margin = new Padding(0);
			_f14ce_.Name = "_f14ce_";
			_f14ce_.Size = new Size(23, 23);
			_f14ce_.TabIndex = 0;
			_f14ce_.UseVisualStyleBackColor = false;
			_f14ce_.Click += _f1493_;
			//
			// LibraryWindow
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoScroll = true;
			BackColor = System.Drawing.SystemColors.Window;
			ClientSize = new Size(487, 535);
			ContextMenuStrip = _f14a6_;
			Controls.Add(_f14cd_);
			Controls.Add(_f14c9_);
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
			_f14b5_.ResumeLayout(false);
			_f14a6_.ResumeLayout(false);
			_f14c9_.ResumeLayout(false);
			_f14c9_.PerformLayout();
			_fcef_.ResumeLayout(false);
			_fcef_.PerformLayout();
			_f14cd_.ResumeLayout(false);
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
		private TabControlX _f14a5_;
		private ContextMenuStrip _f14a6_;
		private ToolStripSeparator _f14a7_;
		private ToolStripMenuItem MenuItemExpandAllTreeViewNodes;
		private ToolStripMenuItem MenuItemCollapseAllTreeViewNodes;
		private ToolStripMenuItem MenuItemCopyToOtherLibrary;
		private ToolStripSeparator _f14ab_;
		private ToolStripMenuItem _f14ac_;
		private ToolStripMenuItem MenuItemCreateNewSubFolder;
		private ToolStripMenuItem MenuItemRemoveSubFolder;
		private ToolStripSeparator _f14af_;
		private ToolStripMenuItem MenuItemRenameSubFolder;
		private ToolStripSeparator _f14b1_;
		private ToolStripMenuItem MenuItemSymbolSizeLarge;
		private ToolStripMenuItem MenuItemSymbolSizeMedium;
		private ToolStripMenuItem MenuItemSymbolSizeSmall;
		private ContextMenuStrip _f14b5_;
		private ToolStripMenuItem MenuItemCloseFile;
		private ToolStripMenuItem _f14b7_;
		private ToolStripMenuItem MenuItemShowSymbols;
		private ToolStripMenuItem MenuItemOpenTargetPage;
		private ToolStripSeparator _f14ba_;
		private ToolStripMenuItem MenuItemWindowAlwaysOnTop;
		private ToolStripSeparator _f14bc_;
		private ToolStripMenuItem MenuItemComponentDescription;
		private ToolStripMenuItem MenuItemShowDefaultDesignation;
		private ToolStripSeparator _f14bf_;
		private ToolStripMenuItem _f14c0_;
		private ToolStripMenuItem _f14c1_;
		private ToolStripSeparator _f14c2_;
		private ToolStripMenuItem MenuItemImport;
		private ToolStripMenuItem MenuItemExport;
		private ToolStripMenuItem _f14c5_;
		private ToolStripMenuItem _f14c6_;
		private TextBox _f14c7_;
		private CheckBox checkBoxFuzzySearch;
		private Panel _f14c9_;
		private CheckBox _f14ca_;
		private Button _f14cb_;
		private Label _f14cc_;
		private Panel _f14cd_;
		private Button _f14ce_;
		private Label _f14cf_;
		private Button _f14d0_;
		private ToolStripMenuItem MenuItemSave;
		private CheckBox checkBoxMatchWholeWord;
		private LibraryWindow._c19_ _f3cd_;
		private TableLayoutPanel _fcef_;
		private Container components;
		private ImageList imageList1;
	}
}
