/*
 * Maintains the symbol library side panel, where each tab carries a symbol project loaded from a
 * folder or a library file. UpdateSpecs merges symbol specifications and applies packaged symbol
 * updates; the load paths read folders into project trees with a progress dialog; AddProject turns
 * a loaded project into a tab with a file watcher. Tabs keep the project in Tag and the source
 * path in ToolTipText, and the watcher handlers match changed paths against that text. The Load
 * handler builds the standard tab first and wires the background worker and timer that later code
 * relies on.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using System.Drawing.Printing;
using DevExpress.Utils;

namespace FluidTools
{
	public partial class SymbolLibraryForm : Form
	{
		static void UpdateSpecs(string upd_path, 
			GalriVia.FTProject[] circ_prjs,
            Dictionary<string, GalriVia.SymbolSpec> specs,
            Dictionary<string, Dictionary<string, string>> global_languages)
        {
            // The sym5.xml pass runs before the packaged updates, so any spec it defines can still
            // be replaced by a later .fdupd file; its failure is swallowed and does not stop the
            // second pass.
            try
            {
                if (File.Exists(Path.Combine(upd_path, "sym5.xml")))
                {
                    GalriVia.XMLInOut in_out = new GalriVia.XMLInOut(null);
                    Dictionary<string, string> document_IDs = new Dictionary<string, string>();
                    Dictionary<string, GalriVia.SymbolSpec> update_specs = in_out.XMLReadSymUpdates(Path.Combine(upd_path, "sym5.xml"), document_IDs, global_languages);
                    if (specs != null)
                    {
                        foreach (GalriVia.SymbolSpec spec in update_specs.Values)
                        {
                            // Remove then Add makes the update win over an existing spec of the
                            // same name instead of throwing on a duplicate key.
                            if (specs.ContainsKey(spec.name))
                            {
                                specs.Remove(spec.name);
                            }
                            specs.Add(spec.name, spec);
                        }
                    }
                }
            }
            catch
            {
            }

			try
			{
				if (!Directory.Exists(upd_path))
				{
					return;
				}
				string[] files = Directory.GetFiles(upd_path, "*.fdupd");
				if (files == null || files.Length == 0)
				{
					return;
				}
                // Sorting case-insensitively gives a stable apply order, so an update package
                // later in name order overrides an earlier one for the same symbol.
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
				GalriVia.XMLInOut inout = new GalriVia.XMLInOut(null);
				// The extraction folder is keyed by the first project's node ID, or a fixed name
				// when no projects are given, and is deleted once every package has been handled.
				string tmp_path = Path.Combine(Path.GetTempPath(), circ_prjs == null ? "fdupd" : circ_prjs[0].node.ID.ToString());
				Dictionary<string, GalriVia.FTTreeNode>[] circnode_paths = null;
				Dictionary<string, List<GalriVia.FTTreeNode>>[] circnode_names = null;
				// Path and name lookups are built once per project up front and reused for every
				// ADD and REPLACE key, with a null entry for any project that has no node.
				if (circ_prjs != null)
				{
					circnode_paths = new Dictionary<string,GalriVia.FTTreeNode>[circ_prjs.Length];
					circnode_names = new Dictionary<string,List<GalriVia.FTTreeNode>>[circ_prjs.Length];
					for (int i = 0; i < circ_prjs.Length; i++)
					{
						circnode_paths[i] = circ_prjs[i] != null && circ_prjs[i].node != null ?
							GetNodePaths(circ_prjs[i].node, null, null) : null;
						circnode_names[i] = circ_prjs[i] != null && circ_prjs[i].node != null ?
							GetNodeSymbolNames(circ_prjs[i].node, null) : null;
					}
				}
				foreach (string filename in files)
				{
					bool mark_main_update = false;
					try
					{
						// The first six characters of the file name are parsed as an integer;
						// prefixes below 202005 are skipped, and a name that does not parse leaves
						// mark_main_update false and the package is still applied.
						int date = Int32.Parse(Path.GetFileNameWithoutExtension(filename).Substring(0, 6));
						if (date < 201508)
						{
							continue;
						}
						if (date < 202005)
						{
							continue;
						}
						if (date < 201902)
						{
							mark_main_update = true;
						}
					}
					catch
					{}
					try
					{
						// Each package is unzipped into the temp folder; a null result means
						// nothing was extracted and the package is skipped.
						string di = inout.ExtractPlainZipFile(filename, tmp_path);
						if (di != null)
						{
							string[] xml_files = Directory.GetFiles(di, "*.xml");
							if (xml_files != null && xml_files.Length > 0)
							{
                                Array.Sort(xml_files, StringComparer.OrdinalIgnoreCase);
                                foreach (string xml_file in xml_files)
								{
									GalriVia.XMLInOut inout2 = new GalriVia.XMLInOut(null);
									Dictionary<string, string> document_IDs = new Dictionary<string, string>();
									Dictionary<string, GalriVia.SymbolSpec> update_specs = inout2.XMLReadSymUpdates(xml_file, document_IDs, global_languages);
									if (specs != null)
									{
										foreach (GalriVia.SymbolSpec spec in update_specs.Values)
										{
											// Without mark_main_update an incoming spec replaces
											// the existing one; with it, an existing spec is kept
											// and the incoming one dropped.
											if (!mark_main_update && specs.ContainsKey(spec.name))
											{
												specs.Remove(spec.name);
											}
											if (mark_main_update && specs.ContainsKey(spec.name))
											{
												continue;
											}
											specs.Add(spec.name, spec);
										}
										// When a spec dictionary is supplied only specs are merged
										// and the circuit edits below are skipped for this XML
										// file; tree edits run only when specs is null.
										continue;
									}
									if (circ_prjs != null)
									{
										// Three passes over the same keys enforce the order
										// REMOVE, then REPLACE, then ADD, so a symbol removed and
										// re-added in one package ends up present.
										for (int i = 0; i < 3; i++)
										{
											foreach (string key in document_IDs.Keys)
											{
												// Each key has its own try block, so a failing key
												// skips only that change and the remaining keys
												// still run.
												try
												{
													if (i == 0 && !key.StartsWith("REMOVE:"))
													{
														continue;
													}
													if (i == 1 && !key.StartsWith("REPLACE:"))
													{
														continue;
													}
													if (i == 2 && !key.StartsWith("ADD:"))
													{
														continue;
													}
													if (key.StartsWith("REMOVE:"))
													{
														for (int j = 0; j < circ_prjs.Length; j++)
														{
															// An empty value removes the symbol by name anywhere
															// in the tree; otherwise the value is a relative
															// folder joined to the project root text, so only
															// that location is searched.
															if (String.IsNullOrEmpty(document_IDs[key]))
															{
																RemoveNodeSymbol(key.Substring("REMOVE:".Length), circ_prjs[j].node, null);
															}
															else
															{
																RemoveNodeSymbol(key.Substring("REMOVE:".Length), circ_prjs[j].node, Path.Combine(circ_prjs[j].node.text, document_IDs[key]));
															}
														}
													}
													else if (key.StartsWith("ADD:") || key.StartsWith("REPLACE:"))
													{
														string[] parts = key.Split(':');
														// Keys must have exactly one colon, for example
														// "ADD:Valve" gives circ_name "Valve" and loads
														// Valve.circ from the extracted folder; a key with
														// extra colons is ignored.
														if (parts.Length == 2)
														{
															string circ_name = parts[1];
															string circ_path = Path.ChangeExtension(Path.Combine(di, circ_name), ".circ");
															GalriVia.FTCircuit circ = inout.LoadCircuitFile(circ_path, null);
															if (circ != null && circ.file_name != null)
															{
																circ.file_name = Path.GetFileName(circ.file_name);
																circ.SimpleRecalcCoords(1, false);
																GalriVia.FTComponent comp = null;
																// Looks for the single top-level component that has
																// no group parent and no search data; if a second
																// one is found comp is reset to null, so sym_name is
																// set only when exactly one exists.
																foreach (GalriVia.FTComponent circ_comp in circ.Components)
																{
																	if (circ_comp.GroupParent == null && circ_comp.ObjType == GalriVia.FTObject.ObjectType.Component && circ_comp.search_data == null)
																	{
																		if (comp != null)
																		{
																			comp = null;
																			break;
																		}
																		comp = circ_comp;
																	}
																}
																if (comp != null)
																{
																	comp.DKI.sym_name = circ_name;
																}
																// circ_added is passed into each insert or replace
																// call and set once any project accepted the
																// circuit, so later projects are told it was already
																// placed.
																bool circ_added = false;
																for (int i2 = 0; i2 < circ_prjs.Length; i2++)
																{
																	if (key.StartsWith("ADD:"))
																	{
																		if (InsertNodeSymbol(circ, Path.Combine(circ_prjs[i2].node.text, document_IDs[key]), circnode_paths[i2], circ_added))
																		{
																			circ_added = true;
																		}
																	}
																	else if (ReplaceNodeSymbol(circ_name, circ, circnode_names[i2], circ_added))
																	{
																		circ_added = true;
																	}
																}
															}
														}
													}
												}
												catch
												{}
											}
										}
									}
								}
							}
							// The extracted folder of each package is deleted right after its XML
							// files are processed, before the next package is unzipped.
							Directory.Delete(di, true);
						}
					}
					catch
					{}
				}

				if (Directory.Exists(tmp_path))
				{
					Directory.Delete(tmp_path, true);
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Re-applies the current specifications to both symbol trees, then swaps the default
		/// language IDs to match the show_kb_ids setting.
		/// </summary>
		public void UpdateStandardTreeSpecs()
		{
			if (_f12eb_ != null)
			{
				GalriVia.PritaToCode.ApplyTreeSpecs(_f12eb_, GalriVia.SharedResources.SymbolSpecification, GalriVia.SharedResources.show_kb_ids);
			}
			if (StandardSymbolTree != null)
			{
				GalriVia.PritaToCode.ApplyTreeSpecs(StandardSymbolTree, GalriVia.SharedResources.SymbolSpecification, GalriVia.SharedResources.show_kb_ids);
			}
			// The two branches mirror each other: with show_kb_ids set, "10_EN" and "20_EF" are
			// the IDs passed as the first list and a present one adds "11_EN" or "21_EF" to the
			// defaults; otherwise the roles are reversed.
			if (GalriVia.SharedResources.show_kb_ids)
			{
				List<string> d_langs = new List<string>();
				if (Has20ENLanguage("10_EN", StandardSymbolTree.node))
				{
					d_langs.Add("11_EN");
				}
				if (Has20ENLanguage("20_EF", StandardSymbolTree.node))
				{
					d_langs.Add("21_EF");
				}
				UpdateDefaultLanguages(new List<string>(new string[] { "10_EN", "20_EF" }), d_langs, StandardSymbolTree.node);
			}
			else
			{
				List<string> d_langs = new List<string>();
				if (Has20ENLanguage("11_EN", StandardSymbolTree.node))
				{
					d_langs.Add("10_EN");
				}
				if (Has20ENLanguage("21_EF", StandardSymbolTree.node))
				{
					d_langs.Add("20_EF");
				}
				UpdateDefaultLanguages(new List<string>(new string[] { "11_EN", "21_EF" }), d_langs, StandardSymbolTree.node);
			}
		}
		/// <summary>
		/// Applies the given specs to one project using the global show_kb_ids setting.
		/// </summary>
		static void UpdateSpecIDs(GalriVia.FTProject prj, Dictionary<string, GalriVia.SymbolSpec> specs)
        {
			GalriVia.PritaToCode.ApplyTreeSpecs(prj, specs, GalriVia.SharedResources.show_kb_ids);
        }

		/// <summary>
		/// Builds a tree node for a folder recursively; only a missing folder returns null, and
		/// subfolders that fail that check are left out.
		/// </summary>
		GalriVia.FTTreeNode ReadFolderProject(string path)
		{
			if (!Directory.Exists(path))
			{
				return null;
			}
			GalriVia.XMLInOut inout = new GalriVia.XMLInOut(this.ParentWnd.UndoManager);
			GalriVia.FTTreeNode prj = new GalriVia.FTTreeNode(null);
			prj.text = path;
			// The "*.c*" pattern picks up every extension starting with c; .CT files are built
			// directly from the file, all others go through the XML loader.
			string[] filenames = Directory.GetFiles(path, "*.c*");
			prj.Circuits = new List<GalriVia.FTCircuit>(filenames.Length);
			foreach (string file_name in filenames)
			{
				GalriVia.FTCircuit circ;
				if (Path.GetExtension(file_name).ToUpperInvariant() == ".CT")
				{
					circ = new GalriVia.FTCircuit(file_name, this.ParentWnd.UndoManager);
				}
				else
				{
					circ = inout.LoadCircuitFile(file_name, null);
				}
				if (circ != null)
				{
					// dirinfo.ct is not added as a circuit; a non-empty description in it becomes
					// the folder's display text instead of the path.
					if (String.Compare(Path.GetFileName(file_name), "dirinfo.ct", true) != 0)
					{
						prj.Add(circ);
					}
					else
					{
						if (circ.description != null && circ.description.Length > 0)
						{
							prj.text = circ.description;
						}
					}
				}
			}
			string[] dirs = Directory.GetDirectories(path);
			prj.TreeNodes = new List<GalriVia.FTTreeNode>(dirs.Length);
			foreach (string dir in dirs)
			{
				GalriVia.FTTreeNode tn = ReadFolderProject(dir);
				if (tn != null)
				{
					prj.TreeNodes.Add(tn);
					// Parent is set after the child is added so each subfolder links back to its
					// folder node.
					tn.Parent = prj;
				}
			}
			return prj;
		}

		/// <summary>
		/// Adds file counts depth-first and stops as soon as count exceeds max_files; for example
		/// with max_files 100, a first folder with 60 files and a subfolder with 50 ends at 110 and
		/// no further folders are read.
		/// </summary>
		void GetRecursiveFileCount(string path, ref int count, int max_files)
		{
			try
			{
				string[] files = Directory.GetFiles(path);
				count += files.Length;
				if (count > max_files)
				{
					return;
				}
			}
			catch
			{}

			try
			{
				string[] dirs = Directory.GetDirectories(path);
				foreach (string dir in dirs)
				{
					GetRecursiveFileCount(dir, ref count, max_files);
					if (count > max_files)
					{
						return;
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// The worker starts before the dialog is shown. If it already finished, the completed
		/// handler has set DialogResult and the dialog is not shown. The result arrives through
		/// loadedProject.
		/// </summary>
		GalriVia.FTProject LoadProjectEx(string filename)
		{
			try
			{
				// loadedProject is cleared and progressDialog is created before the worker starts,
				// because the completed handler writes into both.
				this.loadedProject = null;
				this.progressDialog = new GalriVia.ProgressBarDialog(GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading"), Program.SetProgressBar);
                this.projectLoader.RunWorkerAsync(filename);
				// A DialogResult other than None means the worker already finished and closed the
				// dialog, so ShowDialog is skipped.
				DialogResult dlg_result = this.progressDialog.DialogResult;
				if (dlg_result == DialogResult.None)
				{
					dlg_result = this.progressDialog.ShowDialog(this);
				}
				this.progressDialog = null;
				// Any result except OK, including a cancel, returns null even if a project was
				// loaded.
				if (dlg_result != DialogResult.OK)
				{
					return null;
				}
			}
			catch
			{
				this.loadedProject = null;
			}
			return this.loadedProject;
		}

	    GalriVia.FTProject LoadProject(string filename)
		{
            try
            {
                GalriVia.FTProject tree = null;
                // The work runs inside the delegate and hands back an already completed task; the
                // loaded tree is passed out through the captured local.
                Func<ValdeVan.Common.Controls.CancellableProgressDialog, System.Threading.CancellationToken, Task> do_work = (ValdeVan.Common.Controls.CancellableProgressDialog dlg, System.Threading.CancellationToken token) =>
                    {
                        try
                        {
                            GalriVia.XMLInOut.ExtractDiagFileContents(filename, null);
                            // Progress from the reader is capped at 100 before it reaches the
                            // dialog's percentage.
                            tree = ReadFolder(filename, true, null, token, n => dlg.Percentage = Math.Min(100, n));
                        }
                        catch
                        {
                        }
                        return Task.CompletedTask;
                    };
				using (var progressDlg = new ValdeVan.Common.Controls.CancellableProgressDialog("FluidDraw Professional", 
                    GalriVia.SharedResources.TransProg("~ButtonCancel"), do_work))
                {
                    progressDlg.Message = filename;
                    progressDlg.FormTitle = GalriVia.SharedResources.TransProg("~TitleWaitWhileLoading");
                    // The captured tree is returned only when the dialog closes with OK; an
                    // exception in the work leaves tree null.
                    if (progressDlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return null;
                    }
                    return tree;
                }
            }
            catch
            {
            }
            return null;
		}

		private void bgworker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			try
			{
				string path = (string)e.Argument;
				// No cancellation token is used on this path; cancellation reaches the reader
				// through the worker instead.
				e.Result = ReadFolder(path, true, worker, default(System.Threading.CancellationToken), null);
			}
			catch
			{
				e.Result = null;
			}
		}

		private void bgworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// On cancel the dialog is closed with Cancel and loadedProject keeps the null set
			// before the worker started.
			if (e.Cancelled)
			{
				if (this.progressDialog != null)
				{
					this.progressDialog.DialogResult = DialogResult.Cancel;
					this.progressDialog.Close();
				}
				return;
			}
			// The result is stored before the dialog closes, so LoadProjectEx reads it as soon as
			// ShowDialog returns.
			this.loadedProject = (GalriVia.FTProject)e.Result;
			if (this.progressDialog != null)
			{
				this.progressDialog.DialogResult = DialogResult.OK;
				this.progressDialog.Close();
			}
		}

        /// <summary>
        /// Returns null when the folder tree holds too many files, after warning the user;
        /// otherwise wraps the read tree in a new project marked as a new document.
        /// </summary>
        GalriVia.FTProject ReadFolder(string path, bool gen_uuid, BackgroundWorker worker, System.Threading.CancellationToken token, GalriVia.ProgressBarDialog.SetProgressBarValueDelegate set_progress_val = null)
        {
            GalriVia.FTProject tree = null;
            // gen_uuid is cleared unless a progress dialog is open and no callback was passed.
            if (progressDialog == null || set_progress_val != null)
            {
                gen_uuid = false;
            }
            int num_files = 0;
            // Counting stops early at the _f12e2_ limit, so reaching it aborts the load without
            // reading any file.
            GetRecursiveFileCount(path, ref num_files, _f12e2_);
            if (num_files >= _f12e2_)
            {
                MessageBox.Show(GalriVia.SharedResources.TransProg("~MessageTooManyFiles")
                    + " " + GalriVia.SharedResources.TransProg("~MessageOperationAborted"),
                    "FluidDraw Professional",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                int iterCounter = 0;
                GalriVia.XMLInOut inout = new GalriVia.XMLInOut(this.knowledgeBase);
                inout.cancellationToken = token;
                GalriVia.FTTreeNode prj_node = null;
                // A given callback takes precedence; otherwise the form's SetProgressBar is used
                // when a progress dialog is open, and no progress is reported at all when neither
                // exists.
                if (progressDialog != null || set_progress_val != null)
                {
                    prj_node = inout.ReadFilesFromDirectory(path, set_progress_val ?? new GalriVia.ProgressBarDialog.SetProgressBarValueDelegate(SetProgressBar), num_files, ref iterCounter, worker);
                }
                else
                {
                    prj_node = inout.ReadFilesFromDirectory(path, null, num_files, ref iterCounter, worker);
                }
                tree = new GalriVia.FTProject(prj_node);
                tree.file_name = path;
                tree._is_new_document = true;
                // IDs are assigned over the whole tree after reading.
                SetUuids(tree.node);
            }
            // The bar is forced to 100 even after an abort so the dialog does not stay
            // part-filled.
            if (this.progressDialog != null)
            {
                SetProgressBar(100);
            }

            return tree;
        }

       	System.Windows.Forms.DialogResult ShowMessageBox
            (
            String text, 
            String caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton
            )
        {
            // Invoke runs the box on the form's UI thread and blocks the caller until it is
            // closed, so background code can ask the user and get the answer back.
            return (System.Windows.Forms.DialogResult)Invoke(new Func<System.Windows.Forms.DialogResult>(() =>
            {
                return System.Windows.Forms.MessageBox.Show(this, text, caption, buttons, icon, defaultButton);
            }));
        }

        private void fileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Locking the form serialises watcher events, which arrive on pool threads, so two
            // changes never update the same project at once.
            lock (this)
            {
                bool updates = false;
                string dirname1 = Path.GetDirectoryName(e.FullPath);
                try
                {
                    // Changes to .lck files are ignored.
                    if (Path.GetExtension(e.Name).ToLower() != ".lck")
                    {
                        foreach (TabPage tab in tabControlLibraries.TabPages)
                        {
                            if (tab.Tag != null)
                            {
                                GalriVia.FTProject prj = tab.Tag as GalriVia.FTProject;
                                if (prj != null)
                                {
                                    // A tab matches when its path text is contained in the changed
                                    // file's folder, compared case-insensitively, which covers
                                    // files in subfolders of a watched library folder.
                                    if (dirname1.ToLowerInvariant().Contains(tab.ToolTipText.ToLowerInvariant()))
                                    {
                                        if (prj != null)
                                        {
                                            // A running circuit scan is cancelled and the project
                                            // flagged for reload, because the scan may hold an
                                            // outdated view of the files.
                                            if (this.bgworkerOnlyCircs.IsBusy)
                                            {
                                                this.bgworkerOnlyCircs.CancelAsync();
                                                prj.ForceReload = true;
                                            }
                                            if (prj.ChangedFile(e, this.knowledgeBase))
                                            {
                                                updates = true;
                                            }
                                        }
                                    }
                                    else if (prj.file_name != null && prj.file_name.ToLowerInvariant() == e.FullPath.ToLowerInvariant() && File.Exists(prj.file_name))
                                    {
                                        prj.ForceReload = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // The panel is redrawn only when some project reported a tree change.
                if (updates)
                {
                    _f3cd_.Invalidate();
                    this.ParentWnd.needs_full_reload = false;
                }
            }
        }
        /// <summary>
        /// Matches tabs by the old path's folder and passes both old and new paths to the project;
        /// unlike the change handler it does not filter .lck files or clear needs_full_reload.
        /// </summary>
        private void fileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            lock (this)
            {
                bool updates = false;
                string dirname1 = Path.GetDirectoryName(e.OldFullPath);
                try
                {
                    foreach (TabPage tab in tabControlLibraries.TabPages)
                    {
                        if (tab.Tag != null && tab.Tag is GalriVia.FTProject && dirname1.ToLowerInvariant().Contains(tab.ToolTipText.ToLowerInvariant()))
                        {
                            GalriVia.FTProject prj = (GalriVia.FTProject)tab.Tag;
                            if (prj != null)
                            {
                                if (this.bgworkerOnlyCircs.IsBusy)
                                {
                                    this.bgworkerOnlyCircs.CancelAsync();
                                    prj.ForceReload = true;
                                }
                                if (prj.ChangedFile(e.OldFullPath, e.FullPath, this.knowledgeBase))
                                {
                                    updates = true;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                if (updates)
                {
                    _f3cd_.Invalidate();
                }
            }
        }

		/// <summary>
		/// Writes each circuit of the tree as XML beside a mirrored folder, for example
		/// lib\sym\valve.ct becomes lib\xml_sym\valve.xml, creating the target folder when missing.
		/// </summary>
		private void DownloadUpdateUUIDs(GalriVia.FTTreeNode tree)
		{
			foreach (GalriVia.FTCircuit circ in tree)
			{
				GalriVia.XMLInOut inout = new GalriVia.XMLInOut(null);
				string file_name = circ.file_name.Replace("\\sym\\", "\\xml_sym\\");
				file_name = file_name.Replace(".ct", ".xml");
				string tmp_dir = Path.GetDirectoryName(file_name);
				if (!Directory.Exists(tmp_dir))
				{
					Directory.CreateDirectory(tmp_dir);
				}
				inout.WriteXMLFile(file_name, circ, null, false, false);
			}
		}

		/// <summary>
		/// Assigns the cursor only when it differs, avoiding redundant cursor changes.
		/// </summary>
		void SetCursor(System.Windows.Forms.Cursor cur)
		{
			if (this.Cursor != cur)
			{
				this.Cursor = cur;
			}
		}

		/// <summary>
		/// The getter always reports true whatever was set; the setter moves _f3cd_ so it starts
		/// just below the search panel when it is shown, or at the panel's old top when hidden.
		/// </summary>
		public bool FilterVisible
		{
			get
			{
				return true;
			}
			set
			{
				try
				{
					if (value)
					{
						panelSearch.Visible = true;
						_f3cd_.Top = panelSearch.Bottom;
					}
					else
					{
						// The search text is cleared before hiding so no filter stays active while
						// the box is out of view.
						textBoxSearch.Text = String.Empty;
						panelSearch.Visible = false;
						_f3cd_.Top = panelSearch.Top;
					}
				}
				catch
				{
				}
			}
		}

		private void SymbolLibraryForm_Load(object sender, EventArgs e)
		{
			this.FilterVisible = true;
            checkBoxCustomize.Visible = false;

			this.toolTipWnd = new ToolTipWnd(this, GalriVia.SharedResources.IsSrvVersion(GalriVia.SharedResources.Edition.FluidDrawV7));
			TabPage standard_page = new TabPage();
			this.tabControlLibraries.InitTabPage(standard_page, GalriVia.SharedResources.TransProg("~TabStandardSymbols"), false);
			// The standard tree becomes both the current library and the tab's project; its
			// tooltip holds the library path that the watcher handlers compare against.
			standard_page.Tag = (this.currentLibrary = this.StandardSymbolTree);
			standard_page.ToolTipText = Path.Combine(GalriVia.SharedResources.inst_path, "sym\\sym.lib");
			if (this.currentLibrary != null && this.currentLibrary.force_read_only)
			{
				// Image index 0 marks a read-only tab here and in every other place tabs are
				// created.
				standard_page.ImageIndex = 0;
			}
			// Pages from the designer are discarded so the standard tab is always the first page.
			this.tabControlLibraries.TabPages.Clear();
			this.tabControlLibraries.TabPages.Add(standard_page);
			if (this.StandardSymbolTree != null)
			{
				this._fe61_.Add(this.StandardSymbolTree, new System.Drawing.Point(0, 0));
				this._f3cd_.AutoScrollMinSize = new Size(this._f3cd_.AutoScrollMinSize.Width, 1000);
			
				try
				{
					List<string> list_circs = this.mainFrame.QueryLookupCircuits(null);
					// Lookup results mark which standard symbols are in use; a failed lookup just
					// leaves the icons unmarked.
					SetAddedIcon(list_circs, this.StandardSymbolTree.node);
				}
				catch
				{}
				try
				{
					if (GalriVia.SharedResources.IsSrvVersion(GalriVia.SharedResources.Edition.FluidDrawV7))
					{
						List<string> list_circs = this.mainFrame.QueryLookupDesignStandards(null);
						SetRemovedIcon(list_circs, this.StandardSymbolTree.node);
					}
				}
				catch
				{
				}
			}
			if (GalriVia.SharedResources.IsSrvVersion(GalriVia.SharedResources.Edition.FluidDrawV7))
			{
				try
				{
					if (this.FullSymbolTree != null)
					{
						GalriVia.FTTreeNode tn = this.FullSymbolTree.node;
						tn.text = "Zallevia";
						// The full tree is added as a tab only to run the tab setup and icon
						// marking. Its tab is kept in zalleviaTab and taken out of the tab control
						// below.
						GalriVia.FTProject prj = AddProject(tn, "Zallevia", false, true);
						prj.force_read_only = true;
						prj.special_read_only = true;
						// Finds the tab just created for the full tree, expands its top folders
						// and applies the same icon marking as the standard tree.
						foreach (TabPage tab in tabControlLibraries.TabPages)
						{
							if (tab.Tag != null)
							{
								GalriVia.FTProject p = tab.Tag as GalriVia.FTProject;
								if (p != null)
								{
									if (p == prj)
									{
										// will remove
										this.zalleviaTab = tab;
										tab.ImageIndex = 0;
										foreach (GalriVia.FTTreeNode tx in prj.node.TreeNodes)
										{
											tx.expanded = true;
											tx.update_dir_menu(true);
										}
										try
										{
											List<string> list_circs = this.mainFrame.QueryLookupCircuits(null);
											SetAddedIcon(list_circs, prj.node);
										}
										catch
										{}

										try
										{
											List<string> list_circs = this.mainFrame.QueryLookupDesignStandards(null);
											SetRemovedIcon(list_circs, prj.node);
										}
										catch
										{}
										break;
									}
								}
							}
						}

						// After the tab is removed the full tree is reachable only through
						// zalleviaTab, and FullSymbolTree is cleared.
						tabControlLibraries.TabPages.Remove(this.zalleviaTab);
						FullSymbolTree = null;
					}
				}
				catch
				{}
			}
			try
			{
				// The cursors are read from resources embedded next to this form type; a failure
				// leaves them unset and skips the image setup below.
				_fe2f_ = new System.Windows.Forms.Cursor(GetType(), "Cursors.CursorStop.cur");
				_fe30_ = new System.Windows.Forms.Cursor(GetType(), "Cursors.CursorMove.cur");
				_fe33_ = new System.Windows.Forms.Cursor(GetType(), "Cursors.CursorMoveAdd.cur");
				if (GalriVia.SharedResources.IsSrvVersion(GalriVia.SharedResources.Edition.FluidDrawV7))
				{
					// For this edition every tab image is replaced by a grayscale copy, and the
					// tab control is pointed at the new list.
					ImageList newimgs = new ImageList();
					foreach (System.Drawing.Image img in this.imageList1.Images)
					{
						Bitmap newimg = GalriVia.ImageUtils.MakeGrayscale((Bitmap)img);
						newimgs.Images.Add(newimg);
					}
					this.imageList1 = newimgs;
					this.tabControlLibraries.ImageList = this.imageList1;
				}
				// Button images are scaled only above 1.05; for example at scale 1.5 a 16-pixel
				// image becomes 24 by 24.
				if (GalriVia.SharedResources.dpi_scale > 1.05)
				{
					int size = (int)(buttonUnpin.Image.Width * GalriVia.SharedResources.dpi_scale);
					buttonUnpin.Image = new Bitmap(buttonUnpin.Image, size, size);
					size = (int)(buttonClose.Image.Width * GalriVia.SharedResources.dpi_scale);
					buttonClose.Image = new Bitmap(buttonClose.Image, size, size);
				}
			}
			catch
			{}
			this.tabControlLibraries.SelectedTab = standard_page;

			this.MenuItemShowTranslations.Checked = this.showTranslationIdents;
			// Runs before bgworkerOnlyCircs is created below.
			UpdateOnlyLibCircs(false);

			// Cancellation support is needed because the watcher handlers cancel this worker when
			// library files change.
			this.bgworkerOnlyCircs = new System.ComponentModel.BackgroundWorker();
			this.bgworkerOnlyCircs.WorkerSupportsCancellation = true;
			this.bgworkerOnlyCircs.DoWork += new DoWorkEventHandler(bgworkerOnlyCircs_DoWork);
			this.bgworkerOnlyCircs.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgworkerOnlyCircs_RunWorkerCompleted);

			// The timer ticks once per second for the rest of the form's life.
			this._f12f9_.Tick += new EventHandler(timerResizeHost_Tick);
			this._f12f9_.Interval = 1000;
			this._f12f9_.Start();

			// Called directly so the selection handler runs once for the initial tab, as selecting
			// it earlier raises no event.
			this.tabControl_SelectedIndexChanged(this, new EventArgs());

			m_Stopwatch.Start();
		}

		/// <summary>
		/// Gets modified/created projects
		/// </summary>
		/// <returns></returns>
        public GalriVia.FTProject[] GetProjects()
        {
            // Returns the project of every tab that carries one, including the standard tab,
            // whether or not it changed; returns null on failure.
            try
            {
                ArrayList prjs = new ArrayList(this.tabControlLibraries.TabPages.Count);
                foreach (TabPage tab in this.tabControlLibraries.TabPages)
                {
                    if (tab != null && tab.Tag is GalriVia.FTProject)
                    {
                        prjs.Add(tab.Tag);
                    }
                }
                return (GalriVia.FTProject[])prjs.ToArray(typeof(GalriVia.FTProject));
            }
            catch
            {
            }
            return null;
        }
		/// <summary>
		/// Wraps an existing tree node in a new project and tab; the tab title is translated from
		/// the node text, and the new tab is selected only when asked.
		/// </summary>
		public GalriVia.FTProject AddProject(GalriVia.FTTreeNode sym_node, string tooltip_text, bool standard_tree, bool activate_new_tab = true)
        {
            try
            {
                GalriVia.FTProject prj3 = new GalriVia.FTProject(sym_node);
                prj3.standard_tree = standard_tree;
                TabPage tab = new TabPage();
                this.tabControlLibraries.InitTabPage(tab, GalriVia.SharedResources.TransProg(sym_node.text), true);
                tab.Tag = prj3;
                tab.ToolTipText = tooltip_text;
                this.tabControlLibraries.TabPages.Add(tab);
                this._fe61_.Add(prj3, new System.Drawing.Point(0, 0));
                if (activate_new_tab)
                {
                    this.tabControlLibraries.SelectedTab = tab;
                    // The scroll height is reset to 1000 only when the tab is selected.
                    this._f3cd_.AutoScrollMinSize = new Size(this._f3cd_.AutoScrollMinSize.Width, 1000);
                }
                prj3.node.expanded = false;
                prj3.node.update_dir_menu(false);
                try
                {
                    if (standard_tree)
                    {
                        // For a standard tree, the first open project whose node is the parent of
                        // sym_node is flagged as having its tree taken into the library.
                        foreach (GalriVia.FTProject p in mainFrame.Projects)
                        {
                            if (sym_node.Parent == p.node)
                            {
                                p.tree_removed_from_library = true;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
                return prj3;
            }
            catch
            {
            }
			return null;
        }
		/// <summary>
		/// Loads a folder or a library file as a new tab, replacing any tab already open for the
		/// same path; returns null on failure or when the user declines the read-only warning.
		/// </summary>
		public GalriVia.FTProject AddProject(string file_name)
		{
			try
			{
				FileSystemWatcher fileSystemWatcher = null;
				GalriVia.FTProject prj = null;
				if (Directory.Exists(file_name))
				{
					prj = LoadProject(file_name);
					if (prj != null)
					{
						// create new FileSystemWatcher
						fileSystemWatcher = new FileSystemWatcher(file_name);
						if (fileSystemWatcher != null)
						{
							fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
							fileSystemWatcher.IncludeSubdirectories = true;
							fileSystemWatcher.Changed += new FileSystemEventHandler(fileSystemWatcher_Changed);
							fileSystemWatcher.Created += new FileSystemEventHandler(fileSystemWatcher_Changed);
							fileSystemWatcher.Deleted += new FileSystemEventHandler(fileSystemWatcher_Changed);
							fileSystemWatcher.Renamed += new RenamedEventHandler(fileSystemWatcher_Renamed);
							fileSystemWatcher.EnableRaisingEvents = true;
						}
					}
				}
				else
				{
					if (GalriVia.Options.General.OpenCommonLibraryWarning.Value && !this.mainFrame.EnsureReadOnly(file_name, false))
					{
						return null;
					}
					// A single-file library is watched only for writes to that one file, which the
					// change handler turns into a reload flag.
					fileSystemWatcher = new FileSystemWatcher(Path.GetDirectoryName(file_name), Path.GetFileName(file_name));
					if (fileSystemWatcher != null)
					{
						fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
						fileSystemWatcher.Changed += new FileSystemEventHandler(fileSystemWatcher_Changed);
						fileSystemWatcher.EnableRaisingEvents = true;
					}
					prj = LoadProject(file_name, true);
					if (prj != null)
					{
						if (prj.is_symbol_project)
						{
							UpdateSpecIDs(prj, GalriVia.SharedResources.SymbolSpecification);
						}
						if (GalriVia.Options.General.OpenCommonLibraryWarning.Value && !this.mainFrame.EnsureWritable(file_name, false))
						{
							prj.force_read_only = true;
						}
					}
				}
				if (prj != null)
				{
					// deleted existing project
					foreach (TabPage tab2 in tabControlLibraries.TabPages)
					{
						if (tab2 != null && tab2.Tag is GalriVia.FTProject && ((GalriVia.FTProject)tab2.Tag).file_name != null
							&& ((GalriVia.FTProject)tab2.Tag).file_name.ToUpperInvariant() == file_name.ToUpperInvariant())
						{
							this.tabControlLibraries.TabPages.Remove(tab2);
							if (this._fe61_.ContainsKey((GalriVia.FTProject)tab2.Tag))
							{
								this._fe61_.Remove((GalriVia.FTProject)tab2.Tag);
							}
						}
					}

					try
					{
						// Read-only state is decided here: folders always, files when missing or
						// carrying the ReadOnly attribute, otherwise by opening them for write
						// without writing.
						if (Directory.Exists(prj.file_name))
						{
							// folders are read-only only for viewing
							prj.force_read_only = true;
							prj.special_read_only = true;
						}
						else
						{
							if (!File.Exists(prj.file_name) || (File.GetAttributes(prj.file_name) & System.IO.FileAttributes.ReadOnly)
								== System.IO.FileAttributes.ReadOnly)
							{
								prj.force_read_only = true;
							}
							else
							{
								FileStream fs = System.IO.File.OpenWrite(prj.file_name);
								if (!fs.CanWrite)
								{
									prj.force_read_only = true;
								}
								fs.Close();
							}
						}
					}
					catch
					{
						prj.force_read_only = true;
					}
					this.UpdateIDs(this.mainFrame.DocumentBrowser_Control.language_program, prj, false);
					// add it to the list here
					TabPage tab = new TabPage();
					if (fileSystemWatcher != null)
					{
						// The watcher is stored per tab in fwatchers, keyed by the tab.
						this.fwatchers[tab] = fileSystemWatcher;
					}
					this.tabControlLibraries.InitTabPage(tab, prj.node.text, true);

					tab.Tag = prj;
					tab.ToolTipText = file_name;
					if (prj.force_read_only)
					{
						tab.ImageIndex = 0;
					}
					this.tabControlLibraries.TabPages.Add(tab);
					this._fe61_.Add(prj, new System.Drawing.Point(0, 0));
					this.tabControlLibraries.SelectedTab = tab;
					this._f3cd_.AutoScrollMinSize = new Size(this._f3cd_.AutoScrollMinSize.Width, 1000);
					{
						// Circuits and design standards are looked up for this file only, and
						// their icons marked on the new tree.
						List<string> list_circs = this.mainFrame.QueryLookupCircuits(file_name);
						prj.node.expanded = false;
						SetAddedIcon(list_circs, prj.node);
						if (GalriVia.SharedResources.IsSrvVersion(GalriVia.SharedResources.Edition.FluidDrawV7))
						{
							List<string> list_removed = this.mainFrame.QueryLookupDesignStandards(file_name);
							prj.node.visible = true;
							SetRemovedIcon(list_removed, prj.node);
						}
					}
				}
				this.UpdateOnlyLibCircs(false);
				// After a library is added the main frame no longer needs a full reload.
				this.mainFrame.needs_full_reload = false;
				return prj;
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// Created in the Load handler with the edition check result.
		/// </summary>
		public ToolTipWnd toolTipWnd;
		/// <summary>
		/// Holds the full-tree tab after it is taken out of the tab control in the Load handler.
		/// </summary>
		public TabPage zalleviaTab;
		/// <summary>
		/// Set by the worker's completed handler and read by LoadProjectEx after its dialog closes;
		/// null when loading failed or was cancelled.
		/// </summary>
		public GalriVia.FTProject loadedProject;
		/// <summary>
		/// Non-null only while LoadProjectEx is waiting; ReadFolder and the completed handler check
		/// it before reporting progress or closing.
		/// </summary>
		public GalriVia.ProgressBarDialog progressDialog;
		/// <summary>
		/// Created and wired in the Load handler; the watcher handlers cancel it when files change
		/// under a library.
		/// </summary>
		public BackgroundWorker bgworkerOnlyCircs;
		/// <summary>
		/// Loaded from embedded cursor resources in the Load handler, as are the next two fields.
		/// </summary>
		private Cursor _fe2f_;
		private Cursor _fe30_;
		private Cursor _fe33_;
		/// <summary>
		/// Replaced by a grayscale copy in the Load handler for one edition, so other code must
		/// read it after Load has run.
		/// </summary>
		public ImageList imageList1;
	}
}
