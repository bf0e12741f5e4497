/*
 * Shows a folder tree on the left and a CircuitBrowser (fileView) on the right for picking *.circ
 * files. Selecting a tree node passes the path or paths in the node's Tag, together with the
 * Recursive flag, to fileView.Setup. In the mode toggled by fileView._f12d9_, folder icons show
 * whether the files under each folder are visible, hidden or mixed. On OK those visibility flags
 * are copied into one of two dictionaries supplied by the caller. The static lastSelectedPath
 * carries the chosen folder from one dialog instance to the next: FormClosing writes it and
 * BuildFolderNodes matches it into nodeToSelect.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalriVia;

namespace FluidTools
{
	public class FileSelectDlg : Form
	{
		private string[] paths;
		private GalriVia.FTKB knowledgeBase;
		private System.Drawing.Rectangle position;
		private Int32 splitterDistance;
		/// <summary>
		/// Filled in the constructor with upper-cased entries, so BuildFolderNodes can compare them
		/// directly with the upper-cased folder names PNEU, HYD and ET; for example {"pneu","Et"}
		/// becomes {"PNEU","ET"}.
		/// </summary>
		private HashSet<string> domains = new HashSet<string>();

		/// <summary>
		/// Asked only when switching the customize mode on from a context menu; it receives the
		/// setting and a default value and returns whether the profile allows the setting.
		/// </summary>
		private ProfileAllowsFeatureDelegate profileAllowsFeature;
		/// <summary>
		/// Written by StoreVisibleFiles only while checkBoxOutdatedSamples is checked, and only for
		/// keys it already contains; VisibleFilesTP receives the values otherwise.
		/// </summary>
		private Dictionary<string, bool> VisibleFiles;
		private Dictionary<string, bool> VisibleFilesTP;
		/// <summary>
		/// Set by BuildFolderNodes to the node whose folder path equals lastSelectedPath, ignoring
		/// case; if several match, the last one built wins.
		/// </summary>
		private TreeNode nodeToSelect = null;
		/// <summary>
		/// Static, so the selection made in one dialog survives into the next instance; it is null
		/// when nothing was selected or when reading the selection failed.
		/// </summary>
		static private string lastSelectedPath = null;

		/// <summary>
		/// Forwards to fileView only; setting it does not move trackBarTileSize, while moving the
		/// track bar does update fileView.
		/// </summary>
		public Int32 TileSize
		{
			get
			{
				return fileView.TileSize;
			}
			set
			{
				fileView.TileSize = value;
			}
		}

		/// <summary>
		/// Assigned from fileView.SelectedFiles immediately before LoadFiles is raised, so handlers
		/// can read it inside the event.
		/// </summary>
		public string[] Files;

		public Boolean AllowDoubleClickOpen = true;

		public Boolean RestorePosition = false;

		/// <summary>
		/// Setting this raises CheckedChanged only when the value actually changes; that handler
		/// then rebuilds fileView for the selected node, or for the first node if none is selected.
		/// </summary>
		public Boolean Recursive
		{
			get
			{
				return checkBoxSubFolders.Checked;
			}
			set
			{
				checkBoxSubFolders.Checked = value;
			}
		}

		/// <summary>
		/// Reads the live splitter position, not the splitterDistance value handed to the
		/// constructor.
		/// </summary>
		public Int32 SplitterDistance
		{
			get
			{
				return splitContainer.SplitterDistance;
			}
		}

		public Boolean VisibilityChanged
		{
			get
			{
				return fileView.VisibilityModified;
			}
		}

		/// <summary>
		/// InitializeComponent must run first, because the TileSize and Recursive setters below
		/// reach into controls it creates. Translation happens before the text trimming, so the
		/// trim acts on the translated caption.
		/// </summary>
		public FileSelectDlg(
			GalriVia.FTKB kb,
			string[] d,
			string[] p,
			Int32 tileSize,
			Boolean recursive,
			System.Drawing.Rectangle pos,
			Int32 spl_dist,
			Dictionary<string, bool> vf,
			Dictionary<string, bool> vf_tp,
			ProfileAllowsFeatureDelegate ca
			)
		{
			InitializeComponent();
            GalriVia.SharedResources.TranslateControls(this);

            this.knowledgeBase = kb;
			foreach (string x in d)
			{
				domains.Add(x.ToUpper());
			}

            this.paths = p;
			this.TileSize = tileSize;
			this.Recursive = recursive;
			this.position = pos;
			this.splitterDistance = spl_dist;
			this.VisibleFiles = vf;
			this.VisibleFilesTP = vf_tp;
			this.profileAllowsFeature = ca;

			// Removes trailing dots, for example "Customize..." becomes "Customize".
			this.checkBoxCustomize.Text = this.checkBoxCustomize.Text.TrimEnd('.');

			// The two strings are compared after lower-casing both, so a difference in case alone
			// still leaves the box checked.
			this.checkBoxOutdatedSamples.Checked = (SharedResources._f340e_.ToLower() == SharedResources._f340c_.ToLower());
		}

		public delegate Boolean ProfileAllowsFeatureDelegate(GalriVia.XMLInOut.Profile.SettingType setting, Boolean defaultValue);

		public event EventHandler<System.EventArgs> LoadFiles;
		public event EventHandler<System.EventArgs> DlgClosing;

		/// <summary>
		/// Moves the track bar by exactly one SmallChange (16) in the direction of the wheel,
		/// whatever the size of Delta. Example: at Value 48, Delta +120 gives 64; Delta -120 gives
		/// 32, which is below Minimum 48, so the value is left unchanged. The new value reaches
		/// fileView through TrackBarTileSize_ValueChanged.
		/// </summary>
		public void HandleMouseWheel(MouseEventArgs e)
		{
			Int32 v = e.Delta;
			try
			{
				Int32 value = trackBarTileSize.Value + Math.Sign(v) * trackBarTileSize.SmallChange;
				if (value >= trackBarTileSize.Minimum && value <= trackBarTileSize.Maximum)
				{
					trackBarTileSize.Value = value;
				}
			}
			catch
			{
			}
			// Calls the Form base directly, so MouseWheel subscribers still fire and the override
			// below is not re-entered.
			base.OnMouseWheel(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			HandleMouseWheel(e);
		}

		/// <summary>
		/// Returns nodes for the subdirectories of path that qualify, and sets has_files to tell
		/// the caller whether path itself qualifies. A directory that does not exist returns an
		/// empty array with has_files false. The .circ search covers the whole subtree, so a folder
		/// qualifies even when all of its files sit deeper down.
		/// </summary>
		private TreeNode[] BuildFolderNodes(String path, out bool has_files)
		{
			has_files = false;

			List<TreeNode> list = new List<TreeNode>();
			try
			{
				if (Directory.Exists(path))
				{
					String[] files = Directory.GetFiles(path, "*.circ", System.IO.SearchOption.AllDirectories);

					// Visibility does not filter anything in fileView._f12d9_ mode or when
					// ShowHiddenFiles is on; a null VisibleFiles also skips the filtering.
					Boolean files_available = files.Length > 0 && (fileView._f12d9_ || fileView.ShowHiddenFiles);
					if (fileView.VisibleFiles == null)
					{
						files_available = true;
					}
					else if (!files_available && files.Length > 0)
					{
						// Names are lower-cased and stripped of their extension before the lookup;
						// one file flagged true is enough to keep the folder.
						foreach (String file in files)
						{
							String n = Path.GetFileNameWithoutExtension(file).ToLower();
							if (fileView.VisibleFiles.ContainsKey(n) && fileView.VisibleFiles[n])
							{
								files_available = true;
								break;
							}
						}

						// Check "Domains" Configuration
						if (!files_available)
						{
							return list.ToArray();
						}
						else if (files_available)
						{
							// A folder named PNEU, HYD or ET, in any case, is dropped together
							// with its whole subtree unless its name is in domains. Example: "hyd"
							// with domains {"PNEU"} returns empty and leaves has_files false.
							String p = Path.GetFileName(path).ToUpper();
							if (p == "PNEU" || p == "HYD" || p == "ET")
							{
								if (!domains.Contains(p))
								{
									return list.ToArray();
								}
							}
						}
					}

					has_files = true;
                    {
                        String[] arr_dirs = Directory.GetDirectories(path);
                        // Sorting with FTCompare.NaturalStringOrder fixes the order of sibling
                        // nodes, whatever order GetDirectories returns them in.
                        Array.Sort(arr_dirs, (a, b) => { return FTCompare.NaturalStringOrder.Compare(a, b); });

                        if (arr_dirs != null && arr_dirs.Length > 0)
                        {
                            foreach (String dir in arr_dirs)
                            {
                                bool f;
                                // A child node is created only when its own recursive call reports
                                // files, and the nodes returned by that call become its children.
                                TreeNode[] nodes = BuildFolderNodes(dir, out f);
                                if (f)
                                {
                                    has_files = true;
                                    TreeNode node = new TreeNode();
                                    list.Add(node);

                                    String p = Path.GetFileName(dir);

                                    String dk = p.ToUpper();
                                    // Translation is tried with the upper-cased key, then the key
                                    // as written, then TranslateTechnology. A result that still starts with
                                    // "~" counts as untranslated, and the raw folder name is kept.
                                    String dt = SharedResources.TransProg("~Folder" + dk);
                                    if (dt.StartsWith("~"))
                                    {
                                        dt = SharedResources.TransProg("~Folder" + p);
                                    }
                                    if (dt.StartsWith("~"))
                                    {
                                        dt = SharedResources.TranslateTechnology(p);
                                    }
                                    if (!dt.StartsWith("~")) p = dt;
                                    node.Text = p;
                                    node.ToolTipText = dir;
                                    // The full path in Tag is what AfterSelect, SetFolderVisible,
                                    // UpdateFolderImages and FormClosing read back; Text is for
                                    // display only.
                                    node.Tag = dir;
                                    if (lastSelectedPath != null && lastSelectedPath.ToLower() == dir.ToLower())
                                    {
                                        nodeToSelect = node;
                                    }
                                    node.Nodes.AddRange(nodes);
                                }
                            }
                        }
                    }
                }
			}
			catch (Exception e1)
			{
			}

			// Also reached after an exception. If GetFiles throws here, the result is an empty
			// array with has_files still false; an exception in a deeper call ends only that
			// subtree.
			return list.ToArray();
		}

		/// <summary>
		/// Runs only in fileView._f12d9_ mode. For each child whose Tag is an existing folder path,
		/// all .circ files below it are classified: state -1 means none seen, 0 all hidden, 1 all
		/// visible, and 2 mixed, where the scan stops at the first disagreement. Example: visible
		/// a, then hidden b gives 1 and then 2. The image indices match the key names in
		/// InitializeComponent: 3 and 6 are visible, 4 and 7 hidden, 5 and 8 mixed. A folder with
		/// no files (-1) also gets the mixed images.
		/// </summary>
		private void UpdateFolderImages(TreeNode tree)
		{
			try
			{
				if (fileView._f12d9_)
				{
					foreach (TreeNode tn in tree.Nodes)
					{
						String p = tn.Tag as String;
						if (p != null && Directory.Exists(p))
						{
							Int32 state = -1;
							String[] files = Directory.GetFiles(p, "*.circ", System.IO.SearchOption.AllDirectories);
							if (files.Length > 0)
							{
								foreach (String fname in files)
								{
									String n = Path.GetFileNameWithoutExtension(fname).ToLower();
									if (fileView.VisibleFiles.ContainsKey(n) && fileView.VisibleFiles[n])
									{
										if (state < 0)
										{
											state = 1;
										}
										else if (state == 1)
										{
										}
										else
										{
											state = 2;
											break;
										}
									}
									else
									{
										if (state < 0)
										{
											state = 0;
										}
										else if (state == 0)
										{
										}
										else
										{
											state = 2;
											break;
										}
									}
								}
							}

							if (state == 0)
							{
								tn.ImageIndex = 4;
								tn.SelectedImageIndex = 7;
							}
							else if (state == 1)
							{
								tn.ImageIndex = 3;
								tn.SelectedImageIndex = 6;
							}
							else
							{
								tn.ImageIndex = 5;
								tn.SelectedImageIndex = 8;
							}

							// Recursion covers only nodes with a string Tag, so nodes tagged with
							// String[] are skipped together with their subtrees.
							UpdateFolderImages(tn);
						}
					}
				}
			}
			catch
			{
			}
		}

		private void FileSelectDlg_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Errors while storing are swallowed so that Close always runs.
		/// </summary>
		private void ButtonOK_Click(object sender, EventArgs e)
		{
			try
			{
                StoreVisibleFiles();
			}
			catch
			{
			}
			Close();
		}

		private void ButtonOpen_Click(object sender, EventArgs e)
		{
			try
			{
				Files = fileView.SelectedFiles;

				if (LoadFiles != null)
				{
					LoadFiles(this, new EventArgs());
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Does nothing unless fileView reports changes. Keys absent from the target dictionary are
		/// ignored. Example: vf {"a":false,"b":true} with target {"a":true} gives target
		/// {"a":false}, and "b" is dropped.
		/// </summary>
		private void StoreVisibleFiles()
		{
			try
			{
				if (fileView.VisibilityModified)
				{
					Dictionary<string, bool> vf = fileView.VisibleFiles;
					if (vf != null)
					{
						foreach (String key in vf.Keys)
						{
							if (this.checkBoxOutdatedSamples.Checked)
							{
								if (VisibleFiles.ContainsKey(key))
									VisibleFiles[key] = vf[key];
							}
							else
							{
								if (VisibleFilesTP.ContainsKey(key))
									VisibleFilesTP[key] = vf[key];
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		private void FileView_ItemDoubleClick(object sender, EventArgs e)
		{
			// Double-click opens nothing in fileView._f12d9_ mode, matching UpdateControls, which
			// disables ButtonOpen in that mode.
			if (!AllowDoubleClickOpen || fileView._f12d9_)
			{
				return;
			}
			ButtonOpen_Click(ButtonOpen, e);
			Close();
		}

		private void FileView_ItemVisibleChanged(object sender, EventArgs e)
		{
			UpdateFolderImages(treeViewFolders.Nodes[0]);
		}

		private void FileView_ItemSelectionChanged(object sender, EventArgs e)
		{
			this.UpdateControls();
		}

		private void UpdateControls()
		{
			try
			{
				// Label shows "selected / total", for example "3 / 20", or just "20" when nothing
				// is selected.
				Int32 u = fileView.SelectedFiles.Length;
				this.ButtonOpen.Enabled = !fileView._f12d9_ && u > 0;
				if (u > 0)
				{
					this.labelCount.Text = u.ToString() + " / " + fileView.AllFiles.Length.ToString();
				}
				else
				{
					this.labelCount.Text = fileView.AllFiles.Length.ToString();
				}

				// This sync does not call ToggleCustomize, because
				// CheckBoxCustomize_CheckedChanged toggles only when the checkbox and fileView
				// disagree.
				this.checkBoxCustomize.Checked = fileView._f12d9_;
			}
			catch
			{
				ButtonOpen.Enabled = false;
				this.labelCount.Text = "";
			}
		}

		private void FileSelectDlg_Activated(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Also runs on Cancel and on closing from the title bar. A node tagged with String[]
		/// stores null. Watching stops before DlgClosing is raised.
		/// </summary>
		private void FileSelectDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				try
				{
					String p = null;
					if (treeViewFolders.SelectedNode != null)
					{
						p = treeViewFolders.SelectedNode.Tag as String;
					}
					lastSelectedPath = p;
				}
				catch
				{
					lastSelectedPath = null;
				}

				fileView.StopWatching();

				if (DlgClosing != null)
				{
					DlgClosing(this, new EventArgs());
				}
			}
			catch
			{
			}
		}

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void TrackBarTileSize_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				Int32 s = this.trackBarTileSize.Value;
				fileView.TileSize = s;
			}
			catch
			{
			}
		}

		/// <summary>
		/// A string Tag is wrapped into a one-element array; any other Tag type leaves fileView
		/// unchanged.
		/// </summary>
		private void TreeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (e.Node != null && e.Node.Tag != null)
				{
					if (e.Node.Tag is String)
					{
						fileView.Setup(knowledgeBase, new String[] { (String)e.Node.Tag }, Recursive);
					}
					if (e.Node.Tag is String[])
					{
						fileView.Setup(knowledgeBase, (String[])e.Node.Tag, Recursive);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Recursive is read only inside Setup, so toggling it has to re-run AfterSelect for it to
		/// take effect.
		/// </summary>
		private void CheckBoxSubFolders_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				TreeNode n = this.treeViewFolders.SelectedNode;
				if (n == null && this.treeViewFolders.Nodes.Count > 0)
				{
					n = this.treeViewFolders.Nodes[0];
				}
				if (n != null)
				{
					TreeViewFolders_AfterSelect(this.treeViewFolders, new TreeViewEventArgs(n));
				}
			}
			catch
			{
			}
		}

		private void SplitContainer_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		}

		private void MenuItemShowSelectedFiles_Click(object sender, EventArgs e)
		{
			fileView.ShowSelected();
		}

		private void MenuItemHideSelectedFiles_Click(object sender, EventArgs e)
		{
			fileView.HideSelected();
		}

		private void MenuItemInvertVisibility_Click(object sender, EventArgs e)
		{
			fileView.ToggleSelected();
		}

		private void ContextMenuFiles_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Both context menus stay closed whenever checkBoxCustomize is hidden.
				if (!checkBoxCustomize.Visible)
				{
					e.Cancel = true;
					return;
				}
				// Translated on every opening, so the Text is re-trimmed each time.
				GalriVia.SharedResources.TranslateControls(contextMenuFiles.Items);
				this.menuItemCustomizeFiles.Text = this.menuItemCustomizeFiles.Text.TrimEnd('.');

				Int32 u = fileView.SelectedFiles.Length;
				this.menuItemShowSelectedFiles.Enabled = this.menuItemInvertVisibility.Enabled = fileView._f12d9_ && u > 0;

				this.menuItemCustomizeFiles.Checked = fileView._f12d9_;
			}
			catch
			{
			}
		}

		private void MenuItemCustomize_Click(object sender, EventArgs e)
		{
			// Switching the mode on requires profile permission for PreviewSamples, with true as
			// the default; switching it off is never blocked.
			if (!fileView._f12d9_ && !profileAllowsFeature(GalriVia.XMLInOut.Profile.SettingType.PreviewSamples, true))
			{
				return;
			}

            ToggleCustomize();
		}

        private void CheckBoxCustomize_CheckedChanged(object sender, EventArgs e)
        {
			if (this.checkBoxCustomize.Checked != fileView._f12d9_)
			{
                ToggleCustomize();
            }
        }

        private void ToggleCustomize()
        {
        }

		/// <summary>
		/// Acts only in fileView._f12d9_ mode; the folder icons are then recomputed from the first
		/// root node.
		/// </summary>
		private void SetFolderVisible(Boolean visible)
		{
			try
			{
				if (!fileView._f12d9_)
				{
					return;
				}
				TreeNode n = this.treeViewFolders.SelectedNode;
				if (n != null)
				{
					String p = n.Tag as String;
					if (p != null)
					{
						fileView.SetFolderVisible(p, visible);
					}
					else
					{
						String[] a = n.Tag as String[];
						if (a != null)
						{
							foreach (String s in a)
							{
								fileView.SetFolderVisible(s, visible);
							}
						}
					}
				}

				UpdateFolderImages(treeViewFolders.Nodes[0]);
			}
			catch
			{
			}
		}

		private void MenuItemShowFolder_Click(object sender, EventArgs e)
		{
			SetFolderVisible(true);
		}

		private void MenuItemHideFolder_Click(object sender, EventArgs e)
		{
			SetFolderVisible(false);
		}

		private void ContextMenuFolders_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (!checkBoxCustomize.Visible)
				{
					e.Cancel = true;
					return;
				}
				GalriVia.SharedResources.TranslateControls(contextMenuFolders.Items);
				this.menuItemCustomizeFolders.Text = this.menuItemCustomizeFolders.Text.TrimEnd('.');
				this.menuItemShowFolder.Enabled = this.menuItemHideFolder.Enabled = fileView._f12d9_ && treeViewFolders.SelectedNode != null;

				this.menuItemCustomizeFolders.Checked = fileView._f12d9_;
			}
			catch
			{
			}
		}

		private void CheckBoxShowAllFiles_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void CheckBoxOutdatedSamples_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Owns both context menus and the image list; Dispose releases them through it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private CircuitBrowser fileView;
		public System.Windows.Forms.Button ButtonOpen;
		private System.Windows.Forms.TrackBar trackBarTileSize;
		private System.Windows.Forms.Label labelCount;
		private System.Windows.Forms.TreeView treeViewFolders;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.CheckBox checkBoxSubFolders;
		private System.Windows.Forms.CheckBox checkBoxOutdatedSamples;
		private System.Windows.Forms.ContextMenuStrip contextMenuFiles;
		private System.Windows.Forms.ToolStripMenuItem menuItemShowSelectedFiles;
		private System.Windows.Forms.ToolStripMenuItem menuItemInvertVisibility;
		private System.Windows.Forms.ToolStripMenuItem menuItemCustomizeFiles;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.Button ButtonCancel;
		public System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.ContextMenuStrip contextMenuFolders;
		private System.Windows.Forms.ToolStripMenuItem menuItemShowFolder;
		private System.Windows.Forms.ToolStripMenuItem menuItemHideFolder;
		private System.Windows.Forms.ToolStripMenuItem menuItemCustomizeFolders;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.CheckBox checkBoxCustomize;
		private System.Windows.Forms.CheckBox checkBoxShowAllFiles;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The texts starting with "~" are resource keys; the constructor passes the form to
		/// TranslateControls after this method returns. AcceptButton is ButtonOpen, so Enter opens
		/// files, and Escape maps to ButtonCancel. The track bar runs from 48 to 256 in steps of
		/// 16, which bounds HandleMouseWheel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new ValdeVan.Common.Controls.BlankImageComponentResourceManager(typeof(FileSelectDlg));
			this.ButtonOpen = new System.Windows.Forms.Button();
			this.trackBarTileSize = new System.Windows.Forms.TrackBar();
			this.labelCount = new System.Windows.Forms.Label();
			this.treeViewFolders = new System.Windows.Forms.TreeView();
			this.contextMenuFolders = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemCustomizeFolders = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemShowFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemHideFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.checkBoxOutdatedSamples = new System.Windows.Forms.CheckBox();
			this.checkBoxSubFolders = new System.Windows.Forms.CheckBox();
			this.fileView = new CircuitBrowser();
			this.contextMenuFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemCustomizeFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemShowSelectedFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemInvertVisibility = new System.Windows.Forms.ToolStripMenuItem();
			this.checkBoxShowAllFiles = new System.Windows.Forms.CheckBox();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.checkBoxCustomize = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.trackBarTileSize)).BeginInit();
			this.contextMenuFolders.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.contextMenuFiles.SuspendLayout();
			this.SuspendLayout();
			// 
			// ButtonOpen
			// 
			this.ButtonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOpen.Location = new System.Drawing.Point(607, 561);
			this.ButtonOpen.Name = "ButtonOpen";
			this.ButtonOpen.Size = new System.Drawing.Size(85, 23);
			this.ButtonOpen.TabIndex = 2;
			this.ButtonOpen.Text = "~MenuItemOpen";
			this.ButtonOpen.UseVisualStyleBackColor = true;
			this.ButtonOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
			// 
			// trackBarTileSize
			// 
			this.trackBarTileSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.trackBarTileSize.AutoSize = false;
			this.trackBarTileSize.LargeChange = 32;
			this.trackBarTileSize.Location = new System.Drawing.Point(3, 517);
			this.trackBarTileSize.Maximum = 256;
			this.trackBarTileSize.Minimum = 48;
			this.trackBarTileSize.Name = "trackBarTileSize";
			this.trackBarTileSize.Size = new System.Drawing.Size(276, 23);
			this.trackBarTileSize.SmallChange = 16;
			this.trackBarTileSize.TabIndex = 3;
			this.trackBarTileSize.TickFrequency = 10;
			this.trackBarTileSize.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarTileSize.Value = 48;
			this.trackBarTileSize.ValueChanged += new System.EventHandler(this.TrackBarTileSize_ValueChanged);
			// 
			// labelCount
			// 
			this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCount.Location = new System.Drawing.Point(285, 521);
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(95, 13);
			this.labelCount.TabIndex = 4;
			this.labelCount.Text = "0";
			this.labelCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// treeViewFolders
			// 
			this.treeViewFolders.ContextMenuStrip = this.contextMenuFolders;
			this.treeViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewFolders.HideSelection = false;
			this.treeViewFolders.ImageIndex = 0;
			this.treeViewFolders.ImageList = this.imageList1;
			this.treeViewFolders.Location = new System.Drawing.Point(0, 0);
			this.treeViewFolders.Name = "treeViewFolders";
			this.treeViewFolders.SelectedImageIndex = 1;
			this.treeViewFolders.ShowNodeToolTips = true;
			this.treeViewFolders.Size = new System.Drawing.Size(225, 543);
			this.treeViewFolders.TabIndex = 0;
			this.treeViewFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewFolders_AfterSelect);
			// 
			// contextMenuFolders
			// 
			this.contextMenuFolders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItemCustomizeFolders,
			this.toolStripSeparator3,
			this.menuItemShowFolder,
			this.menuItemHideFolder});
			this.contextMenuFolders.Name = "contextMenuFolders";
			this.contextMenuFolders.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuFolders.Size = new System.Drawing.Size(200, 76);
			this.contextMenuFolders.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuFolders_Opening);
			// 
			// menuItemCustomizeFolders
			// 
			this.menuItemCustomizeFolders.Name = "menuItemCustomizeFolders";
			this.menuItemCustomizeFolders.Size = new System.Drawing.Size(199, 22);
			this.menuItemCustomizeFolders.Text = "~MenuItemCustomize";
			this.menuItemCustomizeFolders.Click += new System.EventHandler(this.MenuItemCustomize_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(196, 6);
			// 
			// menuItemShowFolder
			// 
			this.menuItemShowFolder.Name = "menuItemShowFolder";
			this.menuItemShowFolder.Size = new System.Drawing.Size(199, 22);
			this.menuItemShowFolder.Text = "~MenuItemShowFolder";
			this.menuItemShowFolder.Click += new System.EventHandler(this.MenuItemShowFolder_Click);
			// 
			// menuItemHideFolder
			// 
			this.menuItemHideFolder.Name = "menuItemHideFolder";
			this.menuItemHideFolder.Size = new System.Drawing.Size(199, 22);
			this.menuItemHideFolder.Text = "~MenuItemHideFolder";
			this.menuItemHideFolder.Click += new System.EventHandler(this.MenuItemHideFolder_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			if (this.imageList1.Images.Count == 0) for (int i = 0; i < 9; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16)); // the pictures are not shipped: blank placeholders
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "TreeViewFolder1.bmp");
			this.imageList1.Images.SetKeyName(1, "TreeViewFolder2.bmp");
			this.imageList1.Images.SetKeyName(2, "TreeViewFrame.bmp");
			this.imageList1.Images.SetKeyName(3, "TreeViewFolder1visible.bmp");
			this.imageList1.Images.SetKeyName(4, "TreeViewFolder1hidden.bmp");
			this.imageList1.Images.SetKeyName(5, "TreeViewFolder1mixed.bmp");
			this.imageList1.Images.SetKeyName(6, "TreeViewFolder2visible.bmp");
			this.imageList1.Images.SetKeyName(7, "TreeViewFolder2hidden.bmp");
			this.imageList1.Images.SetKeyName(8, "TreeViewFolder2mixed.bmp");
			// 
			// splitContainer
			// 
			this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer.Location = new System.Drawing.Point(12, 12);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.treeViewFolders);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.checkBoxOutdatedSamples);
			this.splitContainer.Panel2.Controls.Add(this.checkBoxSubFolders);
			this.splitContainer.Panel2.Controls.Add(this.fileView);
			this.splitContainer.Panel2.Controls.Add(this.trackBarTileSize);
			this.splitContainer.Panel2.Controls.Add(this.labelCount);
			this.splitContainer.Panel2MinSize = 50;
			this.splitContainer.Size = new System.Drawing.Size(680, 543);
			this.splitContainer.SplitterDistance = 225;
			this.splitContainer.TabIndex = 18;
			this.splitContainer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SplitContainer_MouseDoubleClick);
			// 
			// checkBoxOutdatedSamples
			// 
			this.checkBoxOutdatedSamples.AutoSize = true;
			this.checkBoxOutdatedSamples.Location = new System.Drawing.Point(3, 26);
			this.checkBoxOutdatedSamples.Name = "checkBoxOutdatedSamples";
			this.checkBoxOutdatedSamples.Size = new System.Drawing.Size(185, 17);
			this.checkBoxOutdatedSamples.TabIndex = 1;
			this.checkBoxOutdatedSamples.Text = "~OptionOutdatedSampleCircuits";
			this.checkBoxOutdatedSamples.UseVisualStyleBackColor = true;
			this.checkBoxOutdatedSamples.CheckedChanged += new System.EventHandler(this.CheckBoxOutdatedSamples_CheckedChanged);
			// 
			// checkBoxSubFolders
			// 
			this.checkBoxSubFolders.AutoSize = true;
			this.checkBoxSubFolders.Location = new System.Drawing.Point(3, 3);
			this.checkBoxSubFolders.Name = "checkBoxSubFolders";
			this.checkBoxSubFolders.Size = new System.Drawing.Size(160, 17);
			this.checkBoxSubFolders.TabIndex = 0;
			this.checkBoxSubFolders.Text = "~OptionShowSubFolderFiles";
			this.checkBoxSubFolders.UseVisualStyleBackColor = true;
			this.checkBoxSubFolders.CheckedChanged += new System.EventHandler(this.CheckBoxSubFolders_CheckedChanged);
			// 
			// fileView
			// 
			this.fileView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.fileView.Technologies = null;
			this.fileView.ContextMenuStrip = this.contextMenuFiles;
			this.fileView._f12d9_ = false;
			this.fileView.Location = new System.Drawing.Point(0, 49);
			this.fileView.Name = "fileView";
			this.fileView.ShowHiddenFiles = false;
			this.fileView.Size = new System.Drawing.Size(451, 462);
			this.fileView.TabIndex = 2;
			this.fileView.TileSize = 128;
			this.fileView.VisibleFiles = null;
			this.fileView.ItemDoubleClick += new System.EventHandler<System.EventArgs>(this.FileView_ItemDoubleClick);
			this.fileView.ItemSelectionChanged += new System.EventHandler<System.EventArgs>(this.FileView_ItemSelectionChanged);
			this.fileView.ItemVisibleChanged += new System.EventHandler<System.EventArgs>(this.FileView_ItemVisibleChanged);
			// 
			// contextMenuFiles
			// 
			this.contextMenuFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItemCustomizeFiles,
			this.toolStripSeparator1,
			this.menuItemShowSelectedFiles,
			this.menuItemInvertVisibility});
			this.contextMenuFiles.Name = "contextMenuFiles";
			this.contextMenuFiles.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuFiles.Size = new System.Drawing.Size(292, 76);
			this.contextMenuFiles.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuFiles_Opening);
			// 
			// menuItemCustomizeFiles
			// 
			this.menuItemCustomizeFiles.Name = "menuItemCustomizeFiles";
			this.menuItemCustomizeFiles.Size = new System.Drawing.Size(291, 22);
			this.menuItemCustomizeFiles.Text = "~MenuItemCustomize";
			this.menuItemCustomizeFiles.Click += new System.EventHandler(this.MenuItemCustomize_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(288, 6);
			// 
			// menuItemShowSelectedFiles
			// 
			this.menuItemShowSelectedFiles.Name = "menuItemShowSelectedFiles";
			this.menuItemShowSelectedFiles.Size = new System.Drawing.Size(291, 22);
			this.menuItemShowSelectedFiles.Text = "~MenuItemShowSelectedFiles";
			this.menuItemShowSelectedFiles.Click += new System.EventHandler(this.MenuItemShowSelectedFiles_Click);
			// 
			// menuItemInvertVisibility
			// 
			this.menuItemInvertVisibility.Name = "menuItemInvertVisibility";
			this.menuItemInvertVisibility.Size = new System.Drawing.Size(291, 22);
			this.menuItemInvertVisibility.Text = "~MenuItemInvertVisibilityOfSelectedFiles";
			this.menuItemInvertVisibility.Click += new System.EventHandler(this.MenuItemInvertVisibility_Click);
			// 
			// checkBoxShowAllFiles
			// 
			this.checkBoxShowAllFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxShowAllFiles.AutoSize = true;
			this.checkBoxShowAllFiles.Location = new System.Drawing.Point(184, 567);
			this.checkBoxShowAllFiles.Name = "checkBoxShowAllFiles";
			this.checkBoxShowAllFiles.Size = new System.Drawing.Size(123, 17);
			this.checkBoxShowAllFiles.TabIndex = 4;
			this.checkBoxShowAllFiles.Text = "~OptionShowAllFiles";
			this.checkBoxShowAllFiles.UseVisualStyleBackColor = true;
			this.checkBoxShowAllFiles.CheckedChanged += new System.EventHandler(this.CheckBoxShowAllFiles_CheckedChanged);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(526, 561);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 1;
			this.ButtonCancel.Text = "~ButtonCancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(445, 561);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 0;
			this.ButtonOK.Text = "~ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// checkBoxCustomize
			// 
			this.checkBoxCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxCustomize.AutoSize = true;
			this.checkBoxCustomize.Location = new System.Drawing.Point(12, 567);
			this.checkBoxCustomize.Name = "checkBoxCustomize";
			this.checkBoxCustomize.Size = new System.Drawing.Size(112, 17);
			this.checkBoxCustomize.TabIndex = 3;
			this.checkBoxCustomize.Text = "~ButtonCustomize";
			this.checkBoxCustomize.UseVisualStyleBackColor = true;
			this.checkBoxCustomize.CheckedChanged += new System.EventHandler(this.CheckBoxCustomize_CheckedChanged);
			// 
			// FileSelectDlg
			// 
			this.AcceptButton = this.ButtonOpen;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(704, 596);
			this.Controls.Add(this.checkBoxShowAllFiles);
			this.Controls.Add(this.checkBoxCustomize);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOpen);
			this.Controls.Add(this.splitContainer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 300);
			this.Name = "FileSelectDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "~TitleSelectFile";
			this.Activated += new System.EventHandler(this.FileSelectDlg_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileSelectDlg_FormClosing);
			this.Load += new System.EventHandler(this.FileSelectDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.trackBarTileSize)).EndInit();
			this.contextMenuFolders.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.contextMenuFiles.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
