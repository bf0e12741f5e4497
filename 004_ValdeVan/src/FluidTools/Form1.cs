/*
 * Manages this form's project tabs, its tree context menu and the folders inside each project.
 * Each tab's Tag holds an FTProject, and the selected tab sets activeProject. Most menu handlers
 * then combine activeProject with lastClickPoint, through FindHitNode or FindOwnerNode, to pick
 * the folder they act on. The context menu is rebuilt from this state just before it opens. Its
 * items lead to folder create, rename and remove, file imports by drag-and-drop or dialog, and
 * toggles for extra symbol trees and hidden folders. Edits set the project's _hasUnsavedChanges
 * flag, which the save methods read; many handlers swallow exceptions in empty catch blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using GalriVia;
using GalriVia.Controls;
using GalriVia.Options;

using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;

using System.Security.Cryptography;
namespace FluidTools
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
    {
        private void RefreshContextMenuItems(bool update = false)
        {

            // A call with no argument returns here without touching the menu.
            // TreeContextMenu_Opening passes true, so the menu is rebuilt just before it is shown.
            if (!update)
            {
                return;
            }

			// The top-most toggle is offered only when this form has no Parent control. Its check
			// mark mirrors the current TopMost value.
			if ( Parent == null )
			{
				MenuItemTopMost.Visible = true;
				MenuItemSeparatorTopMost.Visible = true;
				MenuItemTopMost.Checked = TopMost;
			}
			else
			{
				MenuItemTopMost.Visible= false;
				MenuItemSeparatorTopMost.Visible = false;
			}
			MenuItemSeparatorAnnex.Visible = false;
            MenuItemSeparatorAnnex2.Visible = false;
            MenuItemCustomize.Visible = false;
            MenuItemCustomizeForTitle.Visible = false;
            MenuItemSeparatorCustomize.Visible = false;
            MenuItemSeparatorExit.Visible = false;
            MenuItemExit.Visible = false;

			try
			{
				// Detaches the click handler from each old move-target item before the list is
				// cleared. A failed cast is swallowed by the empty catch, so the Clear below still
				// runs.
				foreach (object _tmpmenuitem in MenuItemMoveCircuit.DropDownItems)
				{
					((System.Windows.Forms.ToolStripMenuItem)_tmpmenuitem).Click -= new System.EventHandler(MenuItemMoveCircuitItem_Click);
				}
			}
			catch {}
			MenuItemMoveCircuit.DropDownItems.Clear();

			// Exactly one of the three create-mode items ends up checked, the one matching
			// createMode.
			MenuItemNew.Checked = ( createMode == CreateModeNew );
			MenuItemCopyAndEdit.Checked = ( createMode == CreateModeCopyAndEdit );
			MenuItemCopyMode.Checked = ( createMode == CreateModeCopy );

			try 
			{
				if (GetSelectionIsWritableAndNonEmpty())
				{
					foreach (System.Windows.Forms.TabPage _tab in MainTabControl.TabPages)
					{
						// Move targets are the other open projects that are not _locked. The
						// active project is excluded by reference, and each item's Tag carries the
						// target project for MenuItemMoveCircuitItem_Click.
						if ( _tab.Tag is GalriVia.FTProject && !((GalriVia.FTProject) _tab.Tag)._locked && _tab.Tag != (object) activeProject )
						{
							System.Windows.Forms.ToolStripMenuItem _menuitem = new System.Windows.Forms.ToolStripMenuItem();
							_menuitem.Text = Path.GetFileNameWithoutExtension(((GalriVia.FTProject) _tab.Tag)._treeContents.text);
							_menuitem.Tag = _tab.Tag;
							_menuitem.Click +=new System.EventHandler(MenuItemMoveCircuitItem_Click);
							MenuItemMoveCircuit.DropDownItems.Add(_menuitem);
						}
					}
					MenuItemCopy.Enabled = true;

					if ( activeProject != null && !activeProject._locked)
						MenuItemDelete.Enabled = true;
					else
						MenuItemDelete.Enabled = false;

                    // Replacing needs exactly one selected circuit in an unlocked active project
                    // whose replaced string is null or empty. For example, two selected circuits
                    // disable the item.
                    MenuItemReplaceWithNextCompatible.Enabled = this.SelectedCircuits.Count == 1 && activeProject != null && !activeProject._locked && String.IsNullOrEmpty(this.SelectedCircuits[0].replaced);
                    // This checks isLocked, a separate flag from _locked, together with a positive
                    // parentDesignID on the single selected circuit.
                    if ((SelectedCircuits.Count == 1) && (activeProject != null) && (activeProject.isLocked == true) && (this.SelectedCircuits[0].parentDesignID > 0))
                    {
                        MenuItemGotoORIG.Enabled = true;
                    }
                    else
                    {
                        MenuItemGotoORIG.Enabled = false;
                    }
					// Reference IDs can be assigned only while the active project is the same
					// object as StandardSymbolTree or zalleviaSymbolProject.
					MenuItemAssignReferenceID.Enabled = ( activeProject == StandardSymbolTree ||
					                                    activeProject == zalleviaSymbolProject );
				}
				else
				{
					MenuItemCopy.Enabled = false;
					MenuItemDelete.Enabled = false;
                    MenuItemReplaceWithNextCompatible.Enabled = false;
                    MenuItemGotoORIG.Enabled = false;
                    MenuItemAssignReferenceID.Enabled = false;
				}

				if ( activeProject != null && !activeProject._locked )
				{
					// A temporary XMLInOut built with a null argument is used only to ask whether
					// the clipboard holds circuit data.
					GalriVia.XMLInOut _tmpXMLInOut = new GalriVia.XMLInOut(null);
					MenuItemPaste.Enabled = _tmpXMLInOut.IsCircuitFileInClipboard();
					MenuItemAddExistingSymbolFiles.Enabled = true;
					GalriVia.FTTreeNode _tmpHitNode = FindHitNode(lastClickPoint, activeProject._treeContents);
					GalriVia.FTTreeNode _tmpSelectedNode = FindOwnerNode(lastClickPoint, activeProject._treeContents);
					MenuItemNewFolder.Enabled = _tmpSelectedNode != null && !activeProject.isLocked;
					// A folder under the cursor can be removed unless it is the project's root
					// node itself, compared by reference.
					MenuItemRemoveFolder.Enabled = _tmpHitNode != null && !((object) _tmpHitNode == (object) activeProject._treeContents);
					MenuItemRenameFolder.Enabled = _tmpHitNode != null && !activeProject.isLocked;
					SetAddNewSymbolsMenuVisibility(false);
				}
				else
				{
					MenuItemPaste.Enabled = false;
					MenuItemAddExistingSymbolFiles.Enabled = false;
					MenuItemNewFolder.Enabled = false;
					MenuItemRemoveFolder.Enabled = false;
					MenuItemRenameFolder.Enabled = false;
					try
					{
						// Reached only when there is no active project or it is _locked. The
						// new-symbol import items appear only if both Shift and Control are held:
						// with Control alone, the masked value is Control, which differs from
						// Shift|Control, so they stay hidden.
						SetAddNewSymbolsMenuVisibility((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control));
					}
					catch {}
				}

				// The drop-down was cleared above, so this counts only the targets added in this
				// pass.
				MenuItemMoveCircuit.Enabled = ( MenuItemMoveCircuit.DropDownItems.Count > 0 );
				// The same methods the click handlers call with false are called here with true,
				// and each one's result sets Enabled.
				MenuItemChangeToNewCircuit.Enabled = ChangeSelectedToNew(true);
				MenuItemChangeToCopyAndEditCircuit.Enabled = ChangeSelectedToCopyAndEdit(true);
				MenuItemChangeToCopyCircuit.Enabled = ChangeSelectedToCopy(true);

				MenuItemEdit.Enabled = EditSelected(true);
				MenuItemUnlockFile.Enabled = UnlockSelected(true);

				// In the program variant accepted by ProgramIs, the show-all item toggles the
				// extra symbol tab and the folder visibility submenu is rebuilt. Otherwise the
				// submenu is hidden.
				if ( GalriVia.SharedResources.ProgramIs( GalriVia.SharedResources.Program.FluidDrawV7 ) )
				{
					MenuItemShowAllSymbols.Text = GalriVia.SharedResources.TransProg( "~MenuItemShowZalleviaSymbols" );
					MenuItemShowAllSymbols.Checked = zalleviaSymbolTab != null && MainTabControl.TabPages.Contains(zalleviaSymbolTab);
					MenuItemShowOnlyFolder.Enabled = true;
					try
					{
						// Old folder items lose their handler before being cleared, so the list
						// rebuilt below has one subscription per item.
						if ( MenuItemShowOnlyFolder.DropDownItems.Count > 0 )
						{
							foreach (object _item in MenuItemShowOnlyFolder.DropDownItems)
							{
								System.Windows.Forms.ToolStripMenuItem _menuitem = _item as System.Windows.Forms.ToolStripMenuItem;
								if ( _menuitem != null)
								{
									_menuitem.Click -= new EventHandler(OnShowOrHideTreeFolder);
								}
							}
							MenuItemShowOnlyFolder.DropDownItems.Clear();
						}
					}
					catch{}
					if ( !activeProject.isLocked && activeProject._treeContents != null && activeProject._treeContents.TreeNodes != null )
					{
						// Both flags start true. A visible folder clears _showfoldersdisabled and
						// a hidden one clears _showfoldersenabled, so afterwards they tell whether
						// all folders are shown, all are hidden, or it is mixed.
						bool _showfoldersenabled = true;
						bool _showfoldersdisabled = true;
                        foreach (GalriVia.FTTreeNode node in activeProject._treeContents.TreeNodes)
						{
                            // Each top-level folder of the active project gets one item. Its Tag
                            // is the node and its check mark is the node's visible flag.
                            System.Windows.Forms.ToolStripMenuItem _menuitem = new System.Windows.Forms.ToolStripMenuItem(node.text);
                            _menuitem.Tag = node;
                            _menuitem.Click += new EventHandler(OnShowOrHideTreeFolder);
                            _menuitem.Checked = node.visible;
                            if (_menuitem.Checked) { _showfoldersdisabled = false; } else { _showfoldersenabled = false; }
                            MenuItemShowOnlyFolder.DropDownItems.Add(_menuitem);
						}
                        MenuItemShowOnlyFolder.DropDownItems.Add(new ToolStripSeparator());
						{
							System.Windows.Forms.ToolStripMenuItem _menuitem = new System.Windows.Forms.ToolStripMenuItem( "~MenuItemShowOrHideAllFolders" );
							// The item's Tag refers to itself, which is how OnShowOrHideTreeFolder
							// tells the show or hide all item apart from folder items.
							_menuitem.Tag = _menuitem;
							_menuitem.Click += new EventHandler(OnShowOrHideTreeFolder);
							// Visibilities true, false, true leave both flags false and give
							// Indeterminate. All true gives Checked. All false, or no folders at
							// all, give Unchecked and Checked respectively.
							_menuitem.Checked = _showfoldersenabled;
                           
                            if (!_showfoldersenabled && !_showfoldersdisabled)
                            {
                                _menuitem.CheckState = CheckState.Indeterminate;
                            }
							MenuItemShowOnlyFolder.DropDownItems.Add(_menuitem);					
						}
					}
					else
						MenuItemShowOnlyFolder.Enabled = false;
				}
				else
				{
					MenuItemShowOnlyFolder.Visible = false;
					// In this variant the check mark shows whether the full tree is merged into
					// the standard tree. The item is usable only on the standard tree, matching
					// the condition in MenuItemShowAllSymbols_Click.
					MenuItemShowAllSymbols.Checked = zalleviaSymbolTree != null;
					MenuItemShowAllSymbols.Enabled = (activeProject == StandardSymbolTree);
				}

				MenuItemShowParameters.Checked = ParentWnd.m_optionsWnd.showParameters;
				
			}
			catch {}

		}
		private void SetAddNewSymbolsMenuVisibility(bool enable)
		{
			// The three import items are always shown or hidden together.
			MenuItemAddNewSymbolsFromFile.Visible = enable;
			MenuItemAddNewSymbolsFromClipboard.Visible = enable;
			MenuItemAddNewSymbolsFromClipboardOld.Visible = enable;		
		}
		
		/// <summary>
		/// For tracking of which folder is active(activeProject).
		/// 
		/// </summary>
		private void MainTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Runs when the selected tab changes. Tabs whose Tag is not an FTProject leave
				// activeProject and SelectedCircuits as they were.
				System.Windows.Forms.TabPage _selTab = MainTabControl.SelectedTab;
				if ( _selTab != null )
				{
					GalriVia.FTProject prj = _selTab.Tag as GalriVia.FTProject;
					if ( prj != null )
					{
                        activeProject = prj;
                        // SelectedCircuits is rebuilt from the newly active tree, so later menu
                        // checks see that project's selection.
                        SelectedCircuits = GetSelectedCircuitsList(activeProject._treeContents);

                        if (scrollPositions.ContainsKey(prj))
                        {
                            // AutoScrollPosition reads back negative offsets but must be set with
                            // positive ones, so the stored point is negated. A stored (0,-120) is
                            // set as (0,120). The value read back, possibly clamped by the panel,
                            // is then stored again.
                            Point _loc = scrollPositions[prj];
                            this.treePanel.AutoScrollPosition = new Point(-_loc.X, -_loc.Y);
                            scrollPositions[activeProject] = this.treePanel.AutoScrollPosition;
                        }

                        // Invalidate followed by Update repaints the tree at once, before the
                        // menus are refreshed.
                        this.treePanel.Invalidate();
                        this.treePanel.Update();
                        ParentWnd.InvalidateComboBoxes();
                        // Called without true, this returns at once. The context menu is rebuilt
                        // when it next opens.
                        RefreshContextMenuItems();
                        RefreshMenuAndToolbar();
                    }
				}
			}
			catch {}
		}

        private void MenuItemNewFolder_Click(object sender, System.EventArgs e)
		{
			if (!activeProject._locked)
			{
				// The owner node at the last right-click becomes the parent. If none is found, the
				// project's root is used.
				GalriVia.FTTreeNode _treeNode = FindOwnerNode(lastClickPoint, activeProject._treeContents);
				if (_treeNode == null)
					_treeNode = activeProject._treeContents;
				if ( _treeNode != null )
				{
					InputForm _dlg = new InputForm(null);
					_dlg.Text = GalriVia.SharedResources.TransProg( "~TitleNewFolder" );
					DialogResult _res;	
					GalriVia.FTTreeNode _newTreeNode;
					string _text;
					// The dialog is shown again until the name is non-empty and not already used
					// under the parent; cancelling returns with no change. For example, entering
					// an existing folder name reopens the dialog.
					do
					{
						_res = _dlg.ShowDialog(this);
						if ( _res != DialogResult.OK ) return;
						if ( _res == DialogResult.OK ) 
						{
							// A fresh node is made on each pass, and only the one from the
							// accepted pass is kept. The parent is given to the constructor, which
							// lets the next lines use Parent.
							_newTreeNode = new GalriVia.FTTreeNode(_treeNode);
							_text = _dlg.m_text;
							if ( _text.Length > 0 && !_treeNode.Exists(_text, false, null) )
								break;
						}
					}
					while (true);

					_newTreeNode.text = _text;
					// A folder that has never had subfolders has a null TreeNodes list, so the
					// list is created on first use.
					if ( _treeNode.TreeNodes == null )
						_treeNode.TreeNodes = new System.Collections.Generic.List<GalriVia.FTTreeNode>(1);

					_treeNode.TreeNodes.Add(_newTreeNode);
					// Both the new node and its parent are marked as not sorted after the insert.
					_newTreeNode.isSorted = false;
					_newTreeNode.Parent.isSorted = false;
					
					this.treePanel.Invalidate();
					this.activeProject._hasUnsavedChanges = true;
				}
			}
		}

		private void MenuItemRemoveFolder_Click(object sender, System.EventArgs e)
		{
			if (!activeProject._locked)
			{
				GalriVia.FTTreeNode _subNode = FindHitNode(lastClickPoint, activeProject._treeContents);
				if ( _subNode != null )
				{
					// Confirmation is asked only when the folder has subfolders or circuits. An
					// empty folder is removed without a prompt.
					if ( (_subNode.TreeNodes != null && _subNode.TreeNodes.Count > 0) ||
						 (_subNode.Circuits != null && _subNode.Circuits.Count > 0))
					{
						if ( System.Windows.Forms.MessageBox.Show(
							GalriVia.SharedResources.TransProg( "~QuestionRemoveFolderAndContents" ),
							"FluidDraw Professional",
							System.Windows.Forms.MessageBoxButtons.YesNo,
							System.Windows.Forms.MessageBoxIcon.Warning) != DialogResult.Yes )
							return;
					}
					// A node without a Parent, such as the root, is not removed. The tree is still
					// invalidated.
					if ( _subNode.Parent != null )
					{
						_subNode.Parent.TreeNodes.Remove(_subNode);
						activeProject._hasUnsavedChanges = true;
					}
					this.treePanel.Invalidate();
				}
			}
		}

		private void RenameFolder(GalriVia.FTTreeNode node)
		{
			if ( node != null )
			{
				// The dialog starts with the current name.
				InputForm _dlg = new InputForm( node.text );
				_dlg.Text = GalriVia.SharedResources.TransProg( "~TitleFolder" );
				DialogResult _res;
				string _text;
				while (true)
				{
					_res = _dlg.ShowDialog(this);
					if ( _res != DialogResult.OK ) return;
					if ( _res == DialogResult.OK ) 
					{
						_text = _dlg.m_text;
						// Keeping the same name ends the loop without marking the project unsaved.
						// An empty name, or one already used under the same parent, shows the
						// dialog again.
						if ( _text == node.text ) break;
						if ( _text.Length <= 0 || ( node.Parent != null && node.Parent.Exists(_text, false, null) ) )
							continue;
						node.text = _text;
						activeProject._hasUnsavedChanges = true;
						// Renaming a root also renames its tab. The active project is marked
						// unsaved for any rename.
						if ( node.Parent == null )
						{
							// The first tab whose project has this node as its root takes the new
							// name.
							foreach (System.Windows.Forms.TabPage _tab in MainTabControl.TabPages)
							{
								if ( _tab.Tag != null && _tab.Tag is GalriVia.FTProject &&
									 ((GalriVia.FTProject) _tab.Tag)._treeContents == node )
								{
									_tab.Text = _text;
									activeProject._hasUnsavedChanges = true;
									break;
								}
							}
						}
						treePanel.Invalidate();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns true only when the write succeeded. It returns false when the project is null or
		/// _locked, has no unsaved changes, has no file name, or when anything throws.
		/// </summary>
		public bool SaveFTProject(GalriVia.FTProject prj, bool is_auto_save = false)
		{
			bool _ret = false;
			System.Windows.Forms.TabPage _tp = null;
			try
			{
				if ( prj != null && !prj._locked && prj._hasUnsavedChanges == true && prj.file_name != null )
				{
					// Temporarily halt the FileSystemWatcher of the project's tab.
					foreach (System.Windows.Forms.TabPage _tab in MainTabControl.TabPages)
					{
						if ( _tab != null )
						{
							GalriVia.FTProject _prj = _tab.Tag as GalriVia.FTProject;
							if ( _prj != null && (object) _prj == (object) prj )
							{
								_tp = _tab;
								break;
							}
						}
					}
					// Events from the tab's FileSystemWatcher are turned off during the write, so
					// this form's own save does not come back as a change notification. The
					// finally block turns them on again.
					if ( _tp != null && fwatchers.ContainsKey(_tp) )
					{
						fwatchers[_tp].EnableRaisingEvents = false;
					}

					// The XMLInOut is stamped with the creator name and the parent window's
					// version before writing.
					XMLInOut _xio = new XMLInOut(CircuitOpenType);
					_xio.creatorApp = "FluidDraw Professional";
					_xio.version = ParentWnd.versionMajorMinor;

					// Auto-save writes without a wait dialog or progress callback. A manual save
					// shows a WaitForm and passes its SetValue as the progress callback.
					if ( is_auto_save )
					{
						// suppressUpdatesBeforeSave is set before each write and is not reset by
						// this method.
						prj.suppressUpdatesBeforeSave = true; // NO smart updates when saving files
                        _ret = _xio.SaveFTProjectToXML(prj.file_name, prj, parentWnd.m_optionsWnd.saveCompressed, null);
						if ( _ret )
							prj._hasUnsavedChanges = false;
					}
					else
					{
						WaitForm _waitDlg = new WaitForm(GalriVia.SharedResources.TransProg( "~TitleWaitWhileSaving" ), null);
						_waitDlg.Show(this);
						try
						{
							prj.suppressUpdatesBeforeSave = true; // NO smart updates when saving files
                            _ret = _xio.SaveFTProjectToXML(prj.file_name, prj, parentWnd.m_optionsWnd.saveCompressed, _waitDlg.SetValue);
							// If saving throws or fails, the project stays marked unsaved, while
							// the wait dialog is still closed.
							if ( _ret )
								prj._hasUnsavedChanges = false;
						}
						catch {}
						// The inner catch means the dialog is always set to 100 and closed, even
						// when saving throws.
						_waitDlg.SetValue( 100 );
						_waitDlg.Close();
					}
				}
			}
			catch {}
			finally
			{
				// This runs after the outer catch too, so the watcher is re-enabled on every path
				// where a tab was found.
				if ( _tp != null && fwatchers.ContainsKey(_tp) )
				{
					fwatchers[_tp].EnableRaisingEvents = true;
				}
			}
			return _ret;
		}
		public GalriVia.FTProject HasUnsavedChanges()
		{
			// Returns first project with unsaved changes
			try
			{
				// Tabs are checked in order and the first match wins. Projects that are _locked,
				// isLocked or isStandard are skipped. Null is returned when none qualify or when
				// an exception occurs.
				foreach (System.Windows.Forms.TabPage _tab in MainTabControl.TabPages)
				{
					if ( _tab.Tag != null )
					{
						GalriVia.FTProject prj = _tab.Tag as GalriVia.FTProject;
						if ( prj != null && !prj._locked && !prj.isStandard && 
                            !prj.isLocked && prj._hasUnsavedChanges == true )
							return prj;
					}
				}
			}
			catch{}
			return null;
		}

		public void SaveAllProjects()
		{
			try
			{
				// Every tab project is passed on. SaveFTProject itself skips those that are
				// _locked or have no changes or file name, while standard and isLocked projects
				// are not filtered out here.
				foreach (System.Windows.Forms.TabPage _tab in MainTabControl.TabPages)
				{
					if ( _tab.Tag != null && _tab.Tag is GalriVia.FTProject )
					{
						GalriVia.FTProject prj = (GalriVia.FTProject) _tab.Tag;
						SaveFTProject(prj, false);
					}
				}
			}
			catch{}
		}
        public void GenerateLazyFolder(bool webservice_lib)
        {
            // Nothing happens unless SharedResources.UseWebserviceLib is set. The webservice_lib
            // argument only chooses between the two branches below.
            if (GalriVia.SharedResources.UseWebserviceLib)
            {
                GalriVia.FTProject lazy_collection = StandardSymbolTree;
                XMLInOut _xio = new XMLInOut(CircuitOpenType);
                _xio.creatorApp = "FluidDraw Professional";
                _xio.version = ParentWnd.versionMajorMinor;
                WaitForm _waitDlg = new WaitForm(GalriVia.SharedResources.TransProg("~TitleWaitWhileSaving"), null);
                _waitDlg.Show(this);
                try
                {
                    if (webservice_lib)
                    {
                        // For each record under the "ENUS" key, two symbol file names are looked
                        // up, with true and then false. Matching circuits that are not
                        // discontinued get tokens added to their description.
                        foreach (XMLInOut.DkiDbStruct _dbRecord in parentWnd.DKI_records["ENUS"])
                        {
                            string _tmpfile = parentWnd.GetStandardSymbolFileNameFromDKIType(_dbRecord.type, true);
                            if (!String.IsNullOrEmpty(_tmpfile))
                            {
                                FTCircuit _cct = FindCircuitInDB(_tmpfile, null);
                                if (_cct != null)
                                {
                                    if (!_dbRecord.discontinued)
                                    {
                                        // With type "abc" and part number "123", this appends
                                        // ";DABC;PD123". A description that does not already start
                                        // with ';' is replaced instead of extended.
                                        string _s = ";D" + _dbRecord.type.ToUpper() + ";PD" + _dbRecord.partNumber;
                                        if (!_cct.description.StartsWith(";"))
                                            _cct.description = _s;
                                        else
                                            _cct.description += _s;
                                    }
                                }
                            }
                            _tmpfile = parentWnd.GetStandardSymbolFileNameFromDKIType(_dbRecord.type, false);
                            if (!String.IsNullOrEmpty(_tmpfile))
                            {
                                FTCircuit _cct = FindCircuitInDB(_tmpfile, null);
                                if (_cct != null)
                                {
                                    if (!_dbRecord.discontinued)
                                    {
                                        string _s = ";F" + _dbRecord.type.ToUpper() + ";PF" + _dbRecord.partNumber;
                                        if (!_cct.description.StartsWith(";"))
                                            _cct.description = _s;
                                        else
                                            _cct.description += _s;
                                    }
                                }
                            }
                        }
                        // The annotated standard tree is written uncompressed, with the wait
                        // dialog's SetValue as progress.
                        lazy_collection.suppressUpdatesBeforeSave = true;
                        _xio.SaveFTProjectToXML(@"f:\temp\webservice.lib", lazy_collection, false, _waitDlg.SetValue);
                    }
                    else
                    {
                        // file_name is set only for the duration of SaveSymbolLibrary and is
                        // cleared afterwards.
                        lazy_collection.file_name = Path.Combine(GalriVia.SharedResources.baseResourcesFolderDefaultPath, "sym_and_zallevia_lib_folder.prj");
                        parentWnd.SaveSymbolLibrary(lazy_collection, true, true);
                        lazy_collection.file_name = null;
                    }
                }
                catch
                {
                }
                // Any exception above is swallowed, and the dialog is closed either way.
                _waitDlg.SetValue(100);
                _waitDlg.Close();
            }
        }
		
		private void MenuItemRenameFolder_Click(object sender, System.EventArgs e)
		{
			if ( !activeProject._locked )
			{
				// The folder under the last click point is renamed through RenameFolder. A null
				// hit does nothing.
				GalriVia.FTTreeNode _subNode = FindHitNode(lastClickPoint, activeProject._treeContents);
				if ( _subNode != null )
				{
					RenameFolder(_subNode);
				}
			}
		}

		private void Form1_DragEnter(object sender, DragEventArgs e)
		{
            if (activeProject != null && !activeProject._locked)
			{
				// Only file drops are accepted, and they show the Copy effect. Nothing is set when
				// there is no active project or it is _locked.
				if( e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) )
				{
					e.Effect = System.Windows.Forms.DragDropEffects.Copy;
				}
				else
				{
					e.Effect = System.Windows.Forms.DragDropEffects.None;
				}
			}
		}

		private void HandleOpenDraggedFiles(string[] files, GalriVia.FTTreeNode node)
		{
			try
			{
                if (activeProject != null && !activeProject._locked && files != null && files.Length > 0)
                {
                    // The current selection is cleared first, so afterwards only the circuits
                    // added by this drop are selected.
                    UnselectAllCircuits(activeProject._treeContents);

                    foreach (string file in files)
                    {
                        if (File.Exists(file))
                        {
                            // It's a file
                            // remove existing circuit with same name, if any
                            if (node.HasCircuitWithSameFileNameCaseInsensitive(file, false))
                            {
                                FTCircuit _cct = node.GetCircuit(file);
                                if (_cct != null)
                                {
                                    node.Circuits.Remove(_cct);
                                }
                            }

                            FTCircuit _droppedcircuit = node.AddCircuitFromFile(file, this.CircuitOpenType, null, null);
                            if (_droppedcircuit != null)
                            {
                                // Each circuit that loads is shown as selected and added to
                                // SelectedCircuits. A failed load returns null and is skipped.
                                _droppedcircuit.screen.state = FTComponent.ComponentGraphics.states.Selected;
                                this.SelectedCircuits.Add(_droppedcircuit);
                            }
                        }
                        else if (Directory.Exists(file))
                        {
                            WaitForm _waitDlg = new WaitForm(GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading"), null);
                            _waitDlg.Show(this);
                            _waitDlg.SetValue(0);
                            int file_cnt = 0;
                            // Files under the folder are counted against
                            // max_symbol_library_file_count_of_FD_and_WS. The import runs only if
                            // the count stays strictly below that limit; a count equal to the
                            // limit shows the abort message.
                            GetDirectoryFileCount(file, ref file_cnt, max_symbol_library_file_count_of_FD_and_WS);

                            if (file_cnt < max_symbol_library_file_count_of_FD_and_WS)
                            {
                                int file_cnt2 = 0;
                                XMLInOut _xio_new = new XMLInOut(CircuitOpenType);
                                // The directory is turned into a node subtree, with file_cnt
                                // passed along and the wait dialog's SetValue for progress.
                                GalriVia.FTTreeNode _newNode = _xio_new.GetDirectoryTreeNode(file, _waitDlg.SetValue, file_cnt, ref file_cnt2, null);
                                // It's a folder
                                if (_newNode != null)
                                {
                                    if (node.TreeNodes == null)
                                        node.TreeNodes = new System.Collections.Generic.List<GalriVia.FTTreeNode>(1);
                                    node.TreeNodes.Add(_newNode);
                                    // The subtree gets its Parent explicitly, and the target
                                    // folder is marked as not sorted.
                                    _newNode.Parent = node;
                                    node.isSorted = false;
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageTooManyFiles") + " " + GalriVia.SharedResources.TransProg("~MessageOperationAborted"),
                                                                    "FluidDraw Professional",
                                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                                    System.Windows.Forms.MessageBoxIcon.Warning);
                            }
                            _waitDlg.SetValue(100);
                            _waitDlg.Close();
                        }
                    }
                    this.treePanel.Invalidate();
                    ParentWnd.InvalidateComboBoxes();
                    // The project is marked unsaved after any non-empty drop, even if no file or
                    // folder was actually added.
                    activeProject._hasUnsavedChanges = true;
                }
			}
			catch {}
		}
		public GalriVia.FTProject FindParentProject(GalriVia.FTTreeNode node)
		{
			try
			{
				foreach (System.Windows.Forms.TabPage _tab in MainTabControl.TabPages)
				{
					if ( _tab.Tag != null && _tab.Tag is GalriVia.FTProject )
					{
						GalriVia.FTProject _prj = (GalriVia.FTProject) _tab.Tag;
						// Each tab's tree is searched for the node's ID, and the first project
						// containing it is returned. A null node throws and is caught, which
						// returns null.
						if ( _prj._treeContents != null && _prj._treeContents.FindNode( node.ID ) != null )
							return _prj;
					}
				}
			}
			catch {}
			return null;
		}
		public void HandleOpenDraggedFiles2(List<FTCircuit> circuit_list, GalriVia.FTTreeNode node)
		{
			try
			{
				// The target project comes from the node itself, not from activeProject, so
				// circuits can be added to a folder in a tab that is not selected.
				GalriVia.FTProject _activeProject = FindParentProject( node );
				if (  _activeProject != null && !_activeProject._locked && circuit_list != null && circuit_list.Count > 0 && node != null )
				{
                    if (node.AutoSaveNewest == true)
                    {
                        // For folders with AutoSaveNewest set, each incoming circuit is flagged
                        // hasMetaDataLostOnClone and is not selected below.
                        foreach (FTCircuit _droppedcircuit in circuit_list)
                        {
                            _droppedcircuit.hasMetaDataLostOnClone = true;
                        }
                    }
                    UnselectAllCircuits(_activeProject._treeContents);

                    // When the folder has no circuit list, the caller's list object itself becomes
                    // the folder's list. Later changes to either are therefore shared.
                    if (node.Circuits == null)
                        node.Circuits = circuit_list;
                    else
                        node.Circuits.AddRange( circuit_list );
                    try
                    {
                        if (!node.AutoSaveNewest)
                        {
                            foreach (FTCircuit cc in circuit_list)
                            {
                                cc.screen.state = FTComponent.ComponentGraphics.states.Selected;
                                this.SelectedCircuits.Add(cc);
                            }
                        }
                    }
                    catch {}
                    this.treePanel.Invalidate();
                    ParentWnd.InvalidateComboBoxes();
                    _activeProject._hasUnsavedChanges = true;
                }
			}
			catch {}
		}

		private void MainFormDragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (activeProject != null && !activeProject._locked && e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				{
					// Drop coordinates arrive in screen space and are converted to treePanel
					// client coordinates before the owner folder is looked up.
					Point _cp = this.treePanel.PointToClient(new Point( e.X, e.Y ));
					GalriVia.FTTreeNode _selectedNode = FindOwnerNode(_cp, activeProject._treeContents);
					if ( _selectedNode != null )
					{
						string[] files = (string[]) e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
						HandleOpenDraggedFiles(files, _selectedNode);
					}
				}
			}
			catch{}
		}

		private void FormTreeDragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (activeProject != null && !activeProject._locked)
				{
					Point _cp = this.treePanel.PointToClient(new Point( e.X, e.Y ));
					GalriVia.FTTreeNode _selectedNode = FindOwnerNode(_cp, activeProject._treeContents);
					if( e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) )
					{
					}
				}
			}
			catch{}
		}

		private void AddNewMenuItems_Click(object sender, System.EventArgs e)
        {
			try
			{
				if (activeProject != null && !activeProject._locked)
				{
					GalriVia.FTTreeNode _selectedNode = FindOwnerNode(lastClickPoint, activeProject._treeContents);
					if ( _selectedNode != null )
					{
                        // The dialog previews files through an XMLInOut built with the parent
                        // window's default open type. Multiple .circ or .ct files can be chosen.
                        GalriVia.PreviewOpenFileDialog _dlg = new GalriVia.PreviewOpenFileDialog(new XMLInOut(ParentWnd.DefaultCircuitOpenType).GetBitmapFromFile, false, "");
						_dlg.PreviewPosition = GalriVia.Controls.PreviewLocation.Bottom;
						_dlg.FileDialog.InitialDirectory = parentWnd.SelectDialogInitialDirectory(".CIRC");
						_dlg.FileDialog.AddExtension = true;
						_dlg.FileDialog.Filter = GalriVia.SharedResources.TransProg( "~FileTypeCircuitFiles" ) +
							" (*.circ;*.ct)|*.circ;*.ct|" + 
							GalriVia.SharedResources.TransProg( "~FileTypeAllFiles" ) +
							"|*.*";
						_dlg.FileDialog.Multiselect = true;
						DialogResult _res = _dlg.ShowDialog(this);
						// FileNames is read before Dispose. The first file is then remembered as
						// the starting point for the next dialog.
						string[] files = _dlg.FileDialog.FileNames;
						_dlg.Dispose();
						if ( _res == DialogResult.OK && files != null && files.Length > 0 )
						{
							parentWnd.SelectDialogInitialFile(files[0]);
							// Chosen files go through the same path as dropped files, into the
							// folder under the last click point.
							HandleOpenDraggedFiles(files, _selectedNode);
						}
					}
				}
			}
			catch{}
		}

		private void CreateNewItem_Click(object sender, System.EventArgs e)
		{
			// Each of these three items only passes its mode constant to
			// SelectCreateAlternativeMode.
			SelectCreateAlternativeMode(CreateModeNew);
		}

		private void CopyAndEditItem_Click(object sender, System.EventArgs e)
		{
			SelectCreateAlternativeMode(CreateModeCopyAndEdit);
		}

		private void CopyItem_Click(object sender, System.EventArgs e)
		{
			SelectCreateAlternativeMode(CreateModeCopy);
		}

		private void MenuItemShowParameters_DropDownItems_Closing(object sender, ToolStripDropDownClosingEventArgs e)
		{
			IsDocOptionsContextMenuOpen = false;
		}

		private void MenuItemChangeToNewCircuit_Click(object sender, System.EventArgs e)
		{
			// Called with false, so the change is actually performed. The RefreshContextMenuItems
			// call that follows, without true, returns at once.
			ChangeSelectedToNew( false );
			ParentWnd.InvalidateComboBoxes();
			RefreshContextMenuItems();
		}

		private void MenuItemChangeToCopyAndEditCircuit_Click(object sender, System.EventArgs e)
		{
			ChangeSelectedToCopyAndEdit( false );
			ParentWnd.InvalidateComboBoxes();
			RefreshContextMenuItems();
		}

		private TabPage FindHitTabPage(Point pt)
		{
			// Returns the tab page if the given point is hit in its tab
			TabPage _page = null;
			// GetTabRect works in the tab control's coordinates, the same space as
			// MouseEventArgs.Location. The first tab whose header contains the point is returned.
			for (int i = 0; i < MainTabControl.TabPages.Count; ++i)
			{
				if ( MainTabControl.GetTabRect(i).Contains(pt) )
				{
					_page = MainTabControl.TabPages[i];
					break;
				}
			}
			return _page;
		}

		private void MainTabControl_MouseDown(object sender, MouseEventArgs e)
		{
			// Any mouse button, including the right button, selects the tab under the cursor. This
			// changes activeProject through SelectedIndexChanged.
			TabPage _page = FindHitTabPage(e.Location);
			if ( _page != null )
			{
				MainTabControl.SelectedTab = _page;
			}
		}

		private void TreeContextMenu_Opening(object sender, CancelEventArgs e)
		{
			// The menu is rebuilt with update set to true, then its items are passed to
			// TranslateControls.
			RefreshContextMenuItems(true);
			GalriVia.SharedResources.TranslateControls(TreeContextMenu.Items);
		}

		public void ShowAllSymbols()
		{
			try
			{
				if ( GalriVia.SharedResources.ProgramIs( GalriVia.SharedResources.Program.FluidDrawV7 ) )
				{
					// The extra symbol tab is inserted at index 1, directly after the first tab.
					// It gets a zero scroll entry so that SelectedIndexChanged can restore a
					// position for it.
					if ( zalleviaSymbolTab != null && !MainTabControl.TabPages.Contains(zalleviaSymbolTab) )
					{
						MainTabControl.TabPages.Insert(1, zalleviaSymbolTab);
						GalriVia.FTProject prj = zalleviaSymbolTab.Tag as GalriVia.FTProject;
						if ( prj != null && !scrollPositions.ContainsKey(prj) )
							scrollPositions.Add(prj, new Point() );
					}
				}
				else
				{
					if (FullSymbolTree != null )
					{
						// Outside FluidDrawV7, all symbols are shown by merging the full tree's
						// folders into the standard tree. The full tree is kept as
						// zalleviaSymbolTree so the merge can be undone.
						zalleviaSymbolTree = FullSymbolTree;
						FullSymbolTree = null;
						// Unlike the menu handler, this only merges and never undoes a merge. Once
						// FullSymbolTree is null, later calls do nothing.
						StandardSymbolTree._treeContents.TreeNodes.AddRange(
							zalleviaSymbolTree._treeContents.TreeNodes);
					}
				}
			}
			catch {}
		}

		private void OnShowOrHideTreeFolder(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.ToolStripMenuItem _senderItem = sender as System.Windows.Forms.ToolStripMenuItem;
				if ( _senderItem != null )
				{
					GalriVia.FTTreeNode _node = _senderItem.Tag as GalriVia.FTTreeNode;
					if ( _node != null )
					{
						// A folder item flips its node's visibility. The check marks are rebuilt
						// from node.visible the next time the menu opens.
						_node.visible = !_node.visible ;
                    }
					else if ( (object) _senderItem.Tag == (object) _senderItem )
					{
						// The show or hide all folders item itself was clicked
						bool _show = _senderItem.CheckState != CheckState.Checked;
						foreach (object _item in MenuItemShowOnlyFolder.DropDownItems)
						{
							System.Windows.Forms.ToolStripMenuItem _menuItem = _item as System.Windows.Forms.ToolStripMenuItem;
							if ( _menuItem != null )
							{
								_node = _menuItem.Tag as GalriVia.FTTreeNode;
								if ( _node != null )
								{
									_node.visible = _show;
                                }
							}
						}
					}
				}
				this.treePanel.Invalidate();
				ParentWnd.InvalidateComboBoxes();
			}
			catch {}
		}


		private void MenuItemShowAllSymbols_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( GalriVia.SharedResources.ProgramIs( GalriVia.SharedResources.Program.FluidDrawV7 ) )
				{
					// In this variant the extra symbol tab is removed if present and otherwise
					// inserted at index 1, the same way as in ShowAllSymbols.
					if ( MainTabControl.TabPages.Contains(zalleviaSymbolTab) )
					{
						MainTabControl.TabPages.Remove(zalleviaSymbolTab);
					}
					else
					{
						MainTabControl.TabPages.Insert(1, zalleviaSymbolTab);
						GalriVia.FTProject prj = zalleviaSymbolTab.Tag as GalriVia.FTProject;
						if ( prj != null && !scrollPositions.ContainsKey(prj) )
							scrollPositions.Add(prj, new Point() );
					}
				}
				else if ( activeProject == StandardSymbolTree )
				{
					// Which of the two fields is non-null records the state: FullSymbolTree set
					// means unmerged, zalleviaSymbolTree set means merged. Each click swaps them
					// and adds or removes the full tree's top-level nodes in the standard tree.
					if (FullSymbolTree != null )
					{
						zalleviaSymbolTree = FullSymbolTree;
						FullSymbolTree = null;
						StandardSymbolTree._treeContents.TreeNodes.AddRange(
							zalleviaSymbolTree._treeContents.TreeNodes);
					}
					else if ( zalleviaSymbolTree != null )
					{
						FullSymbolTree = zalleviaSymbolTree;
						zalleviaSymbolTree = null;
						foreach (GalriVia.FTTreeNode rr in FullSymbolTree._treeContents.TreeNodes)
						{
							// The merged nodes are removed from the standard tree by reference,
							// which leaves the standard tree's own folders in place.
							StandardSymbolTree._treeContents.TreeNodes.Remove(rr);
						}
					}
				}
			}
			catch {}
			// These refreshes run outside the try block, so they happen even if the toggle threw.
			RefreshContextMenuItems();
			RefreshTreeView();
			RefreshMenuAndToolbar();
		}

		private void MenuItemTopMost_Click(object sender, System.EventArgs e)
		{
            // The new state is applied to the form and stored in the parent window's options as
            // symbolWindowTopMost.
            MenuItemTopMost.Checked = !MenuItemTopMost.Checked;
            TopMost = MenuItemTopMost.Checked;
            ParentWnd.m_optionsWnd.symbolWindowTopMost = MenuItemTopMost.Checked;
        }

        private void MenuItemHelp_Click(object sender, EventArgs e)
        {
        }

        private bool OpenHelp(bool showContents)
        {
            return false;
        }

        private void treePanel_CircuitActivated(object sender, CircuitTreePanel.CircuitEventArgs e)
        {
            // Activating a circuit in the tree panel has the same effect as the change-to-new menu
            // item.
            MenuItemChangeToNewCircuit_Click(sender, new EventArgs());
        }

        private void MenuItemCustomize_Click(object sender, EventArgs e)
        {
            try
            {
                if (GetSelectionIsWritableAndNonEmpty())
                {
                    CustomizeDesignationForm dlg = new CustomizeDesignationForm();
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (!String.IsNullOrEmpty(dlg.textBoxInput.Text) || dlg.reset)
                        {
                            foreach (GalriVia.FTCircuit cct in this.SelectedCircuits)
                            {
                                if (!String.IsNullOrEmpty(cct.file_name))
                                {
                                    // Symbols are looked up by file name without extension. If
                                    // that fails, every underscore-digits run is removed, so
                                    // "valve_2.circ" becomes "valve_2" and then "valve", and
                                    // "a_1_2" becomes "a".
                                    string _foo = Path.GetFileNameWithoutExtension(cct.file_name);
                                    if (!SharedResources.SymbolSpecification.ContainsKey(_foo))
                                        _foo = System.Text.RegularExpressions.Regex.Replace(_foo, @"_\d+", "");

                                    if (SharedResources.SymbolSpecification.ContainsKey(_foo))
                                    {
                                        GalriVia.SymbolSpecificationItem _sym_spec = SharedResources.SymbolSpecification[_foo];
                                        if (dlg.reset)
                                        {
                                            // Reset restores the default designation. It uses
                                            // m_designation when ReferenceDesignationEN81346_2 is
                                            // on and m_designation_old otherwise, and a non-empty
                                            // m_designation_ext wins when extended designations
                                            // are in use.
                                            _sym_spec.designation = GalriVia.Options.ProgramOptions.ReferenceDesignationEN81346_2.Value ? _sym_spec.m_designation : _sym_spec.m_designation_old;
                                            if (SharedResources.UseExtendedDesignations
                                                && (!String.IsNullOrEmpty(_sym_spec.m_designation_ext)))
                                            {
                                                _sym_spec.designation = _sym_spec.m_designation_ext;
                                            }
                                        }
                                        else
                                            _sym_spec.designation = dlg.textBoxInput.Text;
                                    }
                                }
                            }
                        }
                        // custom_designations is rebuilt from scratch after every OK, even when no
                        // input was given. Only symbols whose current designation differs from a
                        // non-empty default are stored, using the same default rule as the reset.
                        ParentWnd.m_optionsWnd.custom_designations.Clear();
                        {
                            bool designation_is_iso_or_old = !GalriVia.Options.ProgramOptions.ReferenceDesignationEN81346_2.Value;
                            foreach (GalriVia.SymbolSpecificationItem sym in SharedResources.SymbolSpecification.Values)
                            {
                                string _s1 = designation_is_iso_or_old ? sym.m_designation_old : sym.m_designation;
                                if (SharedResources.UseExtendedDesignations &&
                                    !String.IsNullOrEmpty(sym.m_designation_ext))
                                {
                                    _s1 = sym.m_designation_ext;
                                }
                                if ( (sym.designation != _s1) && !String.IsNullOrEmpty(_s1) )
                                    ParentWnd.m_optionsWnd.custom_designations[sym.name] = sym.designation;
                            }
                            // The combo boxes are refreshed after the change. If the dialog asked
                            // for it through m_opendoptions, the options window is opened
                            // afterwards.
                            InvalidateComboBoxes();

                            if (dlg.m_opendoptions == true)
                                ParentWnd.MenuItemOptions_Click();
                        }
                    }
                }
            }
            catch {}
        }
	}
}
