/*
 * Commands of the main window that share its project, view and option state. CopyTreeNodeCircuits
 * copies circuits folder by folder into another project and recurses with one shared set of
 * reference maps. Lock files hold the XML text built by _f2157_; ReleaseFileLock deletes a lock
 * only when NormalizeLockText makes its content equal to the current process's own text.
 * CheckForUpdates asks through ShowUpdateMessageBox, which shows a browser page in a
 * WebMessageBox. _f20e5_ and ChooseCircuitGroup keep page groups in _f1a5f_._f20e4_ and pass them
 * on to _f20e6_. Two handlers export connector or component lists to text files, and most handlers
 * swallow every exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ValdeVan.FluidTools.Network;
using GalriVia;
using Options = GalriVia.Options;

namespace FluidTools
{
	public partial class MainFrame : Form
	{
		/// <summary>
		/// Copies each circuit of node into dest_node of dest_prj through _f20cf_, then, when
		/// recursive, rebuilds each subfolder under dest_node and recurses into it. Every recursive
		/// call gets the same four maps, so references and GUIDs resolved for one circuit stay
		/// valid for the circuits copied after it. Any exception ends the whole copy silently, so a
		/// copy can stop partway.
		/// </summary>
		public void CopyTreeNodeCircuits(FTTreeNode node, FTProject src_prj, FTProject dest_prj, FTTreeNode dest_node, bool recursive, Dictionary<string, long> global_refs = null, Dictionary<long, long> new_glob_syms_or_attribs = null, HashSet<FTComponent> glob_comps = null, Dictionary<string, string> guid_mapping = null)
		{
			try
			{
				bool flag = node.Circuits != null;
				if (flag)
				{
					// The top-level call passes null, and all four maps are then created together.
					// A caller that supplies global_refs must therefore supply the other three
					// maps as well.
					bool flag2 = global_refs == null;
					if (flag2)
					{
						global_refs = new Dictionary<string, long>();
						new_glob_syms_or_attribs = new Dictionary<long, long>();
						glob_comps = new HashSet<FTComponent>();
						guid_mapping = new Dictionary<string, string>();
					}
					foreach (FTCircuit ftcircuit in node.Circuits)
					{
						// A circuit is left out when either _f2db1_ or _f2daf_ is set.
						bool flag3 = !ftcircuit._f2db1_ && !ftcircuit._f2daf_;
						if (flag3)
						{
							FTCircuit ftcircuit2 = this._f20cf_(ftcircuit, src_prj, dest_prj, true, global_refs, new_glob_syms_or_attribs, glob_comps, guid_mapping);
							bool flag4 = ftcircuit2 != null;
							if (flag4)
							{
								// When _f1e63_ is set, the destination project names the file.
								// Otherwise _f1d05_ derives a name from "noname" in the folder of
								// the project file.
								bool flag5 = dest_prj._f1e63_;
								if (flag5)
								{
									ftcircuit2.file_name = dest_prj.GenerateFileName();
								}
								else
								{
									ftcircuit2.file_name = this._f1d05_("noname", Path.GetDirectoryName(dest_prj.file_name));
								}
								// Numbering, component processing and saving happen only for
								// circuits that AddCircuitToProject accepts; -1L is passed as its
								// second argument.
								bool flag6 = this.AddCircuitToProject(ftcircuit2, -1L, dest_prj, dest_node, false);
								if (flag6)
								{
									// The new number comes from dest_prj and depends on the target
									// folder and the number the copy carried over.
									ftcircuit2._f2e30_ = dest_prj.GetNextCircuitNumber(dest_node, ftcircuit2._f2e30_);
									// The components are moved into a separate list, and the
									// circuit's own list stays empty while _f2fc1_ processes that
									// list. AddRange then puts them back in their original order.
									FTCircuit.ComponentList<FTComponent> componentCopy = new FTCircuit.ComponentList<FTComponent>(ftcircuit2.Components);
									ftcircuit2.Components.Clear();
									ftcircuit2._f2fc1_(componentCopy, false, this._f1aa9_._f10a7_, this._f1aa9_._f22f8_, false, true, dest_prj, false, false);
									ftcircuit2.Components.AddRange(componentCopy);
									// Only a project without _f1e63_ gets one file per circuit. An
									// existing file goes through _f1d34_; otherwise an empty file
									// is created first and then _f1d38_ writes it. A failure here
									// is ignored for this circuit only, so the loop goes on with
									// the next one.
									bool flag7 = !dest_prj._f1e63_;
									if (flag7)
									{
										try
										{
											bool flag8 = File.Exists(ftcircuit2.file_name);
											if (flag8)
											{
												this._f1d34_(ftcircuit2);
											}
											else
											{
												File.Create(ftcircuit2.file_name).Close();
												this._f1d38_(ftcircuit2, false);
											}
										}
										catch
										{
										}
									}
								}
							}
						}
					}
				}
				// Subfolders are visited even when node has no circuits of its own.
				bool flag9 = recursive && node.TreeNodes != null;
				if (flag9)
				{
					foreach (FTTreeNode node2 in node.TreeNodes)
					{
						// Folders marked as objects-to-be-placed are not copied.
						bool flag10 = !node2.IsObjectsToBePlacedFolder;
						if (flag10)
						{
							// A folder with the same text is created under dest_node. If
							// CreateFolder returns null, that whole subtree is skipped.
							FTTreeNode ftttreeNode = this.CreateFolder(dest_prj, dest_node, node2.text);
							bool flag11 = ftttreeNode != null;
							if (flag11)
							{
								this.CopyTreeNodeCircuits(node2, src_prj, dest_prj, ftttreeNode, recursive, global_refs, new_glob_syms_or_attribs, glob_comps, guid_mapping);
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Text written into a lock file: XML naming the user, the machine, the process id and
		/// whether the process runs elevated. NormalizeLockText later matches on the process attribute in
		/// this exact 'process="n"' form. If building the XML fails, a plain sentence is returned
		/// instead, and it carries no process attribute.
		/// </summary>
		private string _f2157_
		{
			get
			{
				try
				{
					XmlDocument xmldocument = new XmlDocument();
					XmlElement xmlElement = xmldocument.CreateElement("FluidTools");
					xmlElement.SetAttribute("creator", "FluidDraw Professional");
					xmlElement.SetAttribute("version", this._f1a2e_);
					xmldocument.AppendChild(xmlElement);
					XmlElement xmlElement2 = xmldocument.CreateElement("lock-file");
					xmlElement2.SetAttribute("user", Environment.UserName);
					xmlElement2.SetAttribute("machine", Environment.MachineName);
					xmlElement2.SetAttribute("process", Process.GetCurrentProcess().Id.ToString());
					// IsElevated yields false when the role check throws, so this attribute is
					// "False" in that case too.
					xmlElement2.SetAttribute("admin", MainFrame.IsElevated().ToString());
					xmlElement.AppendChild(xmlElement2);
					return xmldocument.OuterXml;
				}
				catch
				{
				}
				return "This file is currently in use by user '" + Environment.UserName + "' on machine '" + Environment.MachineName + "'.";
			}
		}

		/// <summary>
		/// Reduces lock text to the attribute string inside its lock-file element, so the creator
		/// and version header no longer take part when two texts are compared. If the recorded
		/// process is still running, the attributes come back as they are. Otherwise the recorded
		/// id is swapped for the current process id. Example: a lock holding process="1234" with no
		/// process 1234 running, read by process 5678, becomes process="5678", so it then equals
		/// 5678's own normalized text when user, machine and admin also match. Any exception
		/// returns lock_text unchanged.
		/// </summary>
		internal string NormalizeLockText(string lock_text)
		{
			try
			{
				Match match = Regex.Match(lock_text, "<lock-file (?<v>.*?)/>");
				bool flag = match.Groups["v"] != null;
				if (flag)
				{
					string text = match.Groups["v"].ToString();
					// If the process attribute is missing or its value is not an integer, the
					// attribute string is returned without the liveness check.
					Match match2 = Regex.Match(text, "process=\"(?<p>.*?)\"");
					int num = 0;
					bool flag2 = match2.Groups["p"] != null && int.TryParse(match2.Groups["p"].ToString(), out num);
					if (flag2)
					{
						try
						{
							// Process.GetProcessById throws ArgumentException when no process has
							// that id. The catch turns that into the replacement below.
							bool flag3 = Process.GetProcessById(num) != null;
							if (flag3)
							{
								return text;
							}
						}
						catch
						{
						}
						// Only the exact form process="n" is rewritten, which is the form _f2157_
						// writes.
						text = text.Replace("process=\"" + num.ToString() + "\"", "process=\"" + Process.GetCurrentProcess().Id.ToString() + "\"");
					}
					return text;
				}
			}
			catch
			{
			}
			return lock_text;
		}

		private void MenuItemViewObjectBrowser_Click(object sender, EventArgs e)
		{
			this._f20d8_();
		}

		/// <summary>
		/// Toggles the object browser _f1a94_. When it is docked in a Panel, its Tag must hold the
		/// ToolStripButton that shows it, and that button must be enabled. A visible browser is
		/// closed by calling PanelShow with 0 and unchecking the button. A hidden browser is shown
		/// alone in its panel, and the panel's three toolbar buttons are checked so that only its
		/// own button is on. Outside a panel it simply follows the menu item. _f1aeb_ then
		/// refreshes the menu state.
		/// </summary>
		public void _f20d8_()
		{
			bool flag = this._f1a94_ != null;
			if (flag)
			{
				bool flag2 = this._f1a94_.Parent is Panel;
				if (flag2)
				{
					Panel panel = (Panel)this._f1a94_.Parent;
					ToolStripButton toolStripButton = (ToolStripButton)this._f1a94_.Tag;
					bool flag3 = panel != null && toolStripButton != null && toolStripButton.Enabled;
					if (flag3)
					{
						bool visible = this._f1a94_.Visible;
						if (visible)
						{
							this.PanelShow(0, panel);
							toolStripButton.Checked = false;
						}
						else
						{
							// Every control in the panel is cast to Form, so the panel is expected
							// to hold only forms. Hiding the other forms leaves the browser as the
							// only visible one.
							foreach (object obj in panel.Controls)
							{
								Form form = (Form)obj;
								bool flag4 = form != this._f1a94_;
								if (flag4)
								{
									form.Hide();
								}
							}
							this._f1a94_.Show();
							bool flag5 = panel == this._f3cd_;
							if (flag5)
							{
								// The left panel _f3cd_ is shown with _f1b6a_ and the right panel
								// _fd08_ with _f1b6b_. Each side has its own set of three buttons
								// to update.
								this.PanelShow(MainFrame._f1b6a_, panel);
								this._f2279_.Checked = toolStripButton == this._f2279_;
								this.LeftLibraryButton.Checked = toolStripButton == this.LeftLibraryButton;
								this.LeftCircuitButton.Checked = toolStripButton == this.LeftCircuitButton;
							}
							bool flag6 = panel == this._fd08_;
							if (flag6)
							{
								this.PanelShow(MainFrame._f1b6b_, panel);
								this.RightRlaButton.Checked = toolStripButton == this.RightRlaButton;
								this.RightLibraryButton.Checked = toolStripButton == this.RightLibraryButton;
								this.RightCircuitButton.Checked = toolStripButton == this.RightCircuitButton;
							}
						}
					}
				}
				else if (this.MenuItemViewObjectBrowser.Checked)
				{
					this._f1a94_.Hide();
				}
				else
				{
					this._f1a94_.Show();
				}
				this._f1aeb_();
			}
		}

		private void _f20d9_(object sender, EventArgs e)
		{
			this.CheckForUpdates();
		}

		/// <summary>
		/// Builds a WebMessageBoxParameter with a ChromiumWebControl while the working directory is
		/// bin_path. The finally block restores the previous directory even when construction
		/// throws, in which case the exception reaches the caller.
		/// </summary>
		private static WebMessageBoxParameter _f20db_()
		{
			WebMessageBoxParameter webMessageBoxParameter = null;
			string currentDirectory = Directory.GetCurrentDirectory();
			try
			{
				Directory.SetCurrentDirectory(SharedResources.bin_path);
				webMessageBoxParameter = new WebMessageBoxParameter
				{
					WebBrowserControl = new ChromiumWebControl()
				};
			}
			finally
			{
				Directory.SetCurrentDirectory(currentDirectory);
			}
			return webMessageBoxParameter;
		}

		public static DialogResult ShowUpdateMessageBox(string message, string button, string title, MessageBoxButtons buttons, bool short_version = false)
		{
			string currentDirectory = Directory.GetCurrentDirectory();
			DialogResult dialogResult;
			try
			{
				Directory.SetCurrentDirectory(SharedResources.bin_path);
				string text = MainFrame.ASUpdateHistoryURL;
				string text2 = short_version ? Application.ProductVersion.Substring(0, 4) : Application.ProductVersion;
				text = string.Concat(new string[]
				{
					text,
					"?lang=",
					SharedResources.language_program,
					"&prod=FluidDraw Professional&version=",
					text2
				});
				// The shared static parameter is created only when no earlier call left one
				// behind.
				bool flag = MainFrame._f20da_ == null;
				if (flag)
				{
					MainFrame._f20da_ = new WebMessageBoxParameter
					{
						WebBrowserControl = new ChromiumWebControl()
					};
				}
				bool flag2 = MainFrame._f20da_ != null;
				if (flag2)
				{
					MainFrame._f20da_.Uri = new Uri(text);
					MainFrame._f20da_.DialogTitle = title;
					MainFrame._f20da_.Icon = GalriVia.OS.Win32Interop._f460f_(buttons == MessageBoxButtons.OK ? SystemIcons.Information : SystemIcons.Exclamation);
					MainFrame._f20da_.TextAbove = message;
					MainFrame._f20da_.OkButtonText = "  " + button + "  ";
					MainFrame._f20da_.CancelButtonText = SharedResources.TransProg("~LabelClose");
					using (WebMessageBox webMessageBox = new WebMessageBox(MainFrame._f20da_))
					{
						webMessageBox.StartPosition = FormStartPosition.CenterScreen;
						DialogResult dialogResult2 = webMessageBox.ShowDialog();
						// It is cleared after each dialog, so the next call builds a new parameter
						// and a new browser control.
						MainFrame._f20da_ = null;
						bool flag3 = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel;
						if (flag3)
						{
							return (dialogResult2 == DialogResult.OK) ? DialogResult.Yes : DialogResult.No;
						}
						return dialogResult2;
					}
				}
			}
			catch
			{
			}
			finally
			{
				Directory.SetCurrentDirectory(currentDirectory);
			}
			dialogResult = DialogResult.Cancel;
			return dialogResult;
		}

		/// <summary>
		/// _f1a79_(false, false, ...) reports through its return value whether there is an update
		/// to offer. When its first out value is set, the question is skipped and the download path
		/// runs as if the user had said Yes. When no update is offered, the second out value
		/// chooses between the no-internet message and the no-update message. Only the no-update
		/// case also starts the symbol downloader, and errors from the downloader are ignored.
		/// </summary>
		public void CheckForUpdates()
		{
			try
			{
				bool flag;
				bool flag2;
				bool flag3 = this._f1a79_(false, false, out flag, out flag2);
				if (flag3)
				{
					bool flag4 = (flag ? DialogResult.Yes : MainFrame.ShowUpdateMessageBox(SharedResources.TransProg("~MessageNewUpdateAvailable"), SharedResources.TransProg("~ButtonDownloadNewUpdateNow"), "FluidDraw Professional " + Application.ProductVersion.ToString(), MessageBoxButtons.YesNo, false)) == DialogResult.Yes;
					if (flag4)
					{
						this._f1a79_(true, true, out flag2);
					}
				}
				else
				{
					bool flag5 = flag2;
					if (flag5)
					{
						this._fd00_(SharedResources.TransProg("~MessageNoInternetConnectionAvailable"), "FluidDraw Professional " + Application.ProductVersion.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						this._fd00_(SharedResources.TransProg("~MessageNoUpdateAvailable"), "FluidDraw Professional " + Application.ProductVersion.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						try
						{
							this.StartSymbolDownloader(false);
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
			}
		}

		private static void _f20dd_(bool only_if_not_registered)
		{
		}

		private void MenuItemOPCEnableServer_Click(object sender, EventArgs e)
		{
			try
			{
				// The option is flipped in place; a failure leaves it as it was. _f1aeb_ runs in
				// either case, so the menu always reflects the current value.
				Options.FTOptions.EnableOPCServer.Value = !Options.FTOptions.EnableOPCServer.Value;
			}
			catch
			{
			}
			this._f1aeb_();
		}

		private void _f20e2_(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Offers the page-group dialog, preset with the group stored under the current circuit's
		/// ID and with the ask-each-time flag. On OK, each selected page's ID is mapped to the same
		/// list instance, so any page of the group later finds the whole group. IDs that are left
		/// out of the new selection keep their old entries. With no pages selected, nothing else
		/// happens.
		/// </summary>
		private void ChooseCircuitGroup()
		{
			try
			{
				List<FTCircuit> ftcircuits = null;
				bool flag = this._f1aca_ != null && this._f1aca_._fdac_ != null && this._f1a5f_._f20e4_ != null;
				if (flag)
				{
					this._f1a5f_._f20e4_.TryGetValue(this._f1aca_._fdac_.ID, out ftcircuits);
				}
				SelectPageGroupDialog dialog = new SelectPageGroupDialog(this._f1a5f_, ftcircuits, this._f20e1_);
				bool flag2 = dialog.ShowDialog() == DialogResult.OK;
				if (flag2)
				{
					this._f20e1_ = dialog.AskEachTime;
					bool flag3 = this._f1a5f_._f20e4_ == null;
					if (flag3)
					{
						this._f1a5f_._f20e4_ = new Dictionary<long, List<FTCircuit>>();
					}
					foreach (FTCircuit ftcircuit in dialog.selectedPages)
					{
						this._f1a5f_._f20e4_[ftcircuit.ID] = dialog.selectedPages;
					}
					bool flag4 = dialog.selectedPages.Count > 0;
					if (flag4)
					{
						bool flag5 = this._f1aca_ != null && this._f1aca_._fdac_ != null && !dialog.selectedPages.Contains(this._f1aca_._fdac_);
						if (flag5)
						{
							// When the current circuit is not in the chosen group, the first
							// window of the first selected page is brought to the front. This
							// assumes FindWindowsByCircuit returns at least one window.
							this.FindWindowsByCircuit(dialog.selectedPages[0])[0].BringToFront();
						}
						this._f20e6_(dialog.selectedPages);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Saves the recovery file first, then decides which circuits to pass to _f20e6_. When
		/// _f437c_ is not set, a current circuit exists, groups are stored and _f20e1_ is set, the
		/// user is asked through ChooseCircuitGroup. Failing that, the stored group of the current
		/// circuit is used. With _f437c_ set, the current circuit is used alone. In every other
		/// case null is passed.
		/// </summary>
		private void _f20e5_(object sender, EventArgs e)
		{
			try
			{
				FTCircuit ftcircuit = (this._f1aca_ != null) ? this._f1aca_._fdac_ : null;
				this.SaveRecoveryFile();
				bool flag = this._f1a5f_ != null;
				if (flag)
				{
					bool flag2 = !this._f1a5f_._f437c_ && ftcircuit != null && this._f1a5f_._f20e4_ != null && this._f20e1_;
					if (flag2)
					{
						this.ChooseCircuitGroup();
					}
					else
					{
						bool flag3 = !this._f1a5f_._f437c_ && ftcircuit != null && this._f1a5f_._f20e4_ != null && this._f1a5f_._f20e4_.ContainsKey(ftcircuit.ID);
						if (flag3)
						{
							this._f20e6_(this._f1a5f_._f20e4_[ftcircuit.ID]);
						}
						else
						{
							bool flag4 = this._f1a5f_._f437c_ && ftcircuit != null;
							if (flag4)
							{
								this._f20e6_(new List<FTCircuit>
								{
									ftcircuit
								});
							}
							else
							{
								this._f20e6_(null);
							}
						}
					}
				}
				else
				{
					this._f20e6_(null);
				}
			}
			catch
			{
			}
		}

		private void _f20e6_(List<FTCircuit> prj_circs)
		{
		}

		/// <summary>
		/// Stops whichever of the two background workers is busy on circ. The stopRequested flag is
		/// set before CancelAsync so that the worker code can see the request. CancelAsync throws
		/// InvalidOperationException when the worker does not support cancellation, and an
		/// exception from the first worker means the second one is not checked.
		/// </summary>
		private void CancelCircuitWorkers(FTCircuit circ)
		{
			try
			{
				bool flag = this._f1b50_.view != null && this._f1b50_.view._fdac_ == circ && this._f21c2_.IsBusy;
				if (flag)
				{
					this._f1b50_.stopRequested = 1;
					this._f21c2_.CancelAsync();
				}
				bool flag2 = this._f1b51_.view != null && this._f1b51_.view._fdac_ == circ && this._f21c1_.IsBusy;
				if (flag2)
				{
					this._f1b51_.stopRequested = 1;
					this._f21c1_.CancelAsync();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Like CancelCircuitWorkers, but it stops each busy worker whatever circuit its view
		/// shows.
		/// </summary>
		private void _f20f6_()
		{
			try
			{
				bool isBusy = this._f21c2_.IsBusy;
				if (isBusy)
				{
					this._f1b50_.stopRequested = 1;
					this._f21c2_.CancelAsync();
				}
				bool isBusy2 = this._f21c1_.IsBusy;
				if (isBusy2)
				{
					this._f1b51_.stopRequested = 1;
					this._f21c1_.CancelAsync();
				}
			}
			catch
			{
			}
		}

		private void _f20fb_(object sender, EventArgs e)
		{
		}

		private void _f20fd_(object sender, EventArgs e)
		{
		}

		private void _f20fe_(object sender, EventArgs e)
		{
		}

		private void _f20ff_(object sender, EventArgs e)
		{
		}

		private void _f2100_(object sender, EventArgs e)
		{
		}

		private void _f2101_(object sender, EventArgs e)
		{
		}

		private void _f2102_(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Unchecking stores the current language in _f2103_ and switches to "XX". Checking again
		/// restores the value saved by the last uncheck. Either way, the main frame is translated
		/// again.
		/// </summary>
		private void MenuItemShowTranslations_Click(object sender, EventArgs e)
		{
			this.MenuItemShowTranslations.Checked = !this.MenuItemShowTranslations.Checked;
			bool flag = !this.MenuItemShowTranslations.Checked;
			if (flag)
			{
				MainFrame._f2103_ = SharedResources.language_program;
				SharedResources.language_program = "XX";
			}
			else
			{
				SharedResources.language_program = MainFrame._f2103_;
			}
			this.TranslateMainFrame();
		}

		public object _f2104_(FTCircuit circ)
		{
			return null;
		}

		/// <summary>
		/// Exports one "designation:connector" line for each visible, designated connector.
		/// Example: connector "P" on component "-1V1" gives "-1V1:P". If the current circuit is not
		/// part of the project's circuit tree, or there is no usable project, only that circuit is
		/// exported and the file is named after it. Otherwise every circuit in the tree is exported
		/// under the project's name. Lines keep circuit and component order. The save dialog opens
		/// only when at least one line exists.
		/// </summary>
		private void _f2118_(object sender, EventArgs e)
		{
			try
			{
				FTProject ftproject = (this._f1aca_ != null && this._f1aca_._fdac_ != null) ? this._f1456_(this._f1aca_._fdac_) : null;
				bool flag = ftproject == null;
				if (flag)
				{
					ftproject = this._f1a5f_;
				}
				string text = "";
				List<FTCircuit> list = new List<FTCircuit>();
				bool flag2 = this._f1aca_ != null && this._f1aca_._fdac_ != null && (ftproject == null || ftproject.circuit_tree == null || !ftproject._f2e71_(this._f1aca_._fdac_));
				if (flag2)
				{
					text = this._f1aca_._fdac_.file_name;
					list.Add(this._f1aca_._fdac_);
				}
				else
				{
					bool flag3 = ftproject != null && ftproject.circuit_tree != null;
					if (flag3)
					{
						text = ftproject.file_name;
						foreach (FTCircuit ftcircuit in ftproject.circuit_tree)
						{
							list.Add(ftcircuit);
						}
					}
				}
				bool flag4 = false;
				List<string> list2 = new List<string>();
				foreach (FTCircuit ftcircuit2 in list)
				{
					bool flag5 = ftcircuit2._f2daf_;
					if (flag5)
					{
						continue;
					}
					FTCircuit.DrawingLayer[] layers = ftcircuit2.DrawingLayers.Layers;
					foreach (FTComponent ftcomponent in ftcircuit2.Components)
					{
						// Components without _f127b_ are skipped, and so is any component with one
						// of the four packing or root flags.
						bool flag6 = !ftcomponent._f127b_ || ftcomponent.is_move_packed || ftcomponent.is_named_root_obj || ftcomponent._f35c2_ || ftcomponent._f35c4_;
						if (!flag6)
						{
							int layer = ftcomponent.GraphProps.layer;
							// When the circuit has a layer table, components on a layer outside 1
							// to 255 are skipped. Because flag4 is false, components on a layer
							// marked invisible are skipped as well.
							bool flag7 = layers != null && (layer <= 0 || layer > 255 || layer < 1 || (!flag4 && layers[layer] != null && !layers[layer].visible));
							if (!flag7)
							{
								// Cross-reference objects, _e16d_ and LineEnd components are
								// excluded. Invisible components are excluded too, except terminal
								// strips and _e16b_.
								bool flag8 = ftcomponent.is_cross_reference_object || ftcomponent.ClassType == FTObject.ObjectType._e16d_ || ftcomponent.ClassType == FTObject.ObjectType.LineEnd || (!ftcomponent.GraphProps.visible && ftcomponent.ClassType != FTObject.ObjectType.TerminalStrip && ftcomponent.ClassType != FTObject.ObjectType._e16b_);
								if (!flag8)
								{
									foreach (FTConnector ftconnector in ftcomponent.GetAllConnectors())
									{
										bool flag9 = ftconnector.GraphProps.visible && !string.IsNullOrEmpty(ftconnector.designation);
										if (flag9)
										{
											bool flag10;
											// With _f34d7_._f39ce_ set, the designation comes from
											// _f34e5_ for this circuit and project; otherwise the
											// component's own designation is used.
											string arg = ftcomponent._f34d7_._f39ce_ ? ftcomponent._f34e5_(false, ftcircuit2, ftcircuit2, ftproject, out flag10) : ftcomponent.designation;
											list2.Add(arg + ":" + ftconnector.designation);
										}
									}
								}
							}
						}
					}
				}
				bool flag11 = list2.Count > 0;
				if (flag11)
				{
					UIFileDialog saveDialog = new UIFileDialog(new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(this._f132f_)._f3c82_), true, "");
					saveDialog.SaveFile.FileName = Path.GetFileNameWithoutExtension(text) + ".txt";
					saveDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
					saveDialog.SaveFile.AddExtension = true;
					saveDialog.SaveFile.Filter = SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv)|*.txt;*.csv|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
					DialogResult dialogResult = saveDialog.ShowDialog(this);
					// The file name is read before the dialog is disposed, and the file is written
					// only when the user confirms.
					string filename = saveDialog.SaveFile.FileName;
					saveDialog.Dispose();
					bool flag12 = dialogResult == DialogResult.OK;
					if (flag12)
					{
						File.WriteAllLines(filename, list2.ToArray());
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds tab-separated records from the same circuit selection as the connector export.
		/// Each kept component gets a record, followed by a record for each of its visible,
		/// designated connectors and for each designated line on those connectors. Each record
		/// carries the sheet value _f2ed2_ and a kind. After the user confirms the save, the
		/// records are sorted, numbered from 1 and written as semicolon-separated text under a
		/// seven-column header.
		/// </summary>
		private void _f211b_(object sender, EventArgs e)
		{
			try
			{
				FTProject ftproject = (this._f1aca_ != null && this._f1aca_._fdac_ != null) ? this._f1456_(this._f1aca_._fdac_) : null;
				bool flag = ftproject == null;
				if (flag)
				{
					ftproject = this._f1a5f_;
				}
				string text = "";
				List<FTCircuit> list = new List<FTCircuit>();
				bool flag2 = this._f1aca_ != null && this._f1aca_._fdac_ != null && (ftproject == null || ftproject.circuit_tree == null || !ftproject._f2e71_(this._f1aca_._fdac_));
				if (flag2)
				{
					text = this._f1aca_._fdac_.file_name;
					list.Add(this._f1aca_._fdac_);
				}
				else
				{
					bool flag3 = ftproject != null && ftproject.circuit_tree != null;
					if (flag3)
					{
						text = ftproject.file_name;
						foreach (FTCircuit ftcircuit in ftproject.circuit_tree)
						{
							list.Add(ftcircuit);
						}
					}
				}
				bool flag4 = false;
				List<string> list2 = new List<string>();
				int num = 1;
				foreach (FTCircuit ftcircuit2 in list)
				{
					bool flag5 = ftcircuit2._f2daf_;
					if (flag5)
					{
						continue;
					}
					FTCircuit.DrawingLayer[] layers = ftcircuit2.DrawingLayers.Layers;
					bool flag6 = false;
					foreach (FTComponent ftcomponent in ftcircuit2.Components)
					{
						// Unlike the connector export, _f127b_ is not required here.
						bool flag7 = ftcomponent.is_move_packed || ftcomponent.is_named_root_obj || ftcomponent._f35c2_ || ftcomponent._f35c4_;
						if (!flag7)
						{
							int layer = ftcomponent.GraphProps.layer;
							bool flag8 = layers != null && (layer <= 0 || layer > 255 || layer < 1 || (!flag4 && layers[layer] != null && !layers[layer].visible));
							if (!flag8)
							{
								// Components with an attached_object are also left out in this
								// export.
								bool flag9 = ftcomponent.is_cross_reference_object || ftcomponent.ClassType == FTObject.ObjectType._e16d_ || ftcomponent.ClassType == FTObject.ObjectType.LineEnd || ftcomponent.attached_object != null || (!ftcomponent.GraphProps.visible && ftcomponent.ClassType != FTObject.ObjectType.TerminalStrip && ftcomponent.ClassType != FTObject.ObjectType._e16b_);
								if (!flag9)
								{
									// An _e166_ component stays only when _f3993_ is set. The next
									// step then drops _ec8_, _e16e_, Table and any component with
									// _f3997_.
									flag6 = (ftcomponent.ClassType != FTObject.ObjectType._e166_ || ftcomponent._f3993_);
									if (flag6)
									{
										flag6 = !(ftcomponent.ClassType == FTObject.ObjectType._ec8_ || ftcomponent.ClassType == FTObject.ObjectType._e16e_ || ftcomponent.ClassType == FTObject.ObjectType.Table || ftcomponent._f3997_);
										if (flag6)
										{
											bool flag10;
											string text2 = ftcomponent._f34d7_._f39ce_ ? ftcomponent._f34e5_(false, ftcircuit2, ftcircuit2, ftproject, out flag10) : ftcomponent.designation;
											string text3 = ftcomponent._f2f1_;
											bool flag11 = string.IsNullOrEmpty(text3);
											if (flag11)
											{
												// Without _f2f1_, the location column becomes "-",
												// since only the first tab field is used.
												text3 = "-\t-";
											}
											string[] array = text3.Split(new char[]
											{
												'\t'
											});
											// The kind defaults to "Haupt". It is "untergeordnet"
											// when _f39ce_ is set and _f14d8_ is positive, and
											// "Neben" overrides both when _f35fc_ is set.
											string text4 = "Haupt";
											bool flag12 = ftcomponent._f34d7_._f39ce_ && ftcomponent._f34d7_._f14d8_ > 0L;
											if (flag12)
											{
												text4 = "untergeordnet";
											}
											bool flag13 = ftcomponent._f35fc_;
											if (flag13)
											{
												text4 = "Neben";
											}
											string text5 = ftcomponent.DKI.description;
											bool flag14 = text5 == null;
											if (flag14)
											{
												text5 = "";
											}
											list2.Add(string.Concat(new string[]
											{
												text2,
												"\t",
												array[0],
												"\tSymbol\t",
												ftcircuit2._f2ed2_.ToString(),
												"\t",
												text4,
												"\t",
												text5
											}));
											foreach (FTConnector ftconnector in ftcomponent.GetAllConnectors())
											{
												bool flag15 = ftconnector.GraphProps.visible && !string.IsNullOrEmpty(ftconnector.designation);
												if (flag15)
												{
													// Any connection type not named below, including
													// pneumatic, keeps the "pneumatisch" label.
													string text6 = "pneumatisch";
													bool flag16 = ftconnector.ConnectionType == FTObject.SymbolType.Hydraulic;
													if (flag16)
													{
														text6 = "hydraulisch";
													}
													bool flag17 = ftconnector.ConnectionType == FTObject.SymbolType.Electric;
													if (flag17)
													{
														text6 = "elektrisch";
													}
													bool flag18 = ftconnector.ConnectionType == FTObject.SymbolType.ElectricSinglePole;
													if (flag18)
													{
														text6 = "elektrisch (Einpolig)";
													}
													bool flag19 = ftconnector.ConnectionType == FTObject.SymbolType.ElectricLabel;
													if (flag19)
													{
														text6 = "elektrisch (Marke)";
													}
													bool flag20 = ftconnector.ConnectionType == FTObject.SymbolType.Digital;
													if (flag20)
													{
														text6 = "digital";
													}
													list2.Add(text2 + ":" + ftconnector.designation + "\t\tAnschluss (" + text6 + ")\t" + ftcircuit2._f2ed2_.ToString() + "\t" + text4 + "\t");
													// There is no duplicate check, so a line reached
													// from several exported connectors gets a record
													// each time.
													bool flag21 = ftconnector.line != null && !string.IsNullOrEmpty(ftconnector.line.designation);
													if (flag21)
													{
														string text8 = ftconnector.line.DKI.description;
														bool flag22 = text8 == null;
														if (flag22)
														{
															text8 = "";
														}
														list2.Add(ftconnector.line.designation + "\t\tLeitung\t" + ftcircuit2._f2ed2_.ToString() + "\t\t" + text8);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				bool flag23 = list2.Count > 0;
				if (flag23)
				{
					UIFileDialog saveDialog = new UIFileDialog(new XMLInOut.GetBitmapFromFileDelegate(new XMLInOut(this._f132f_)._f3c82_), true, "");
					saveDialog.SaveFile.FileName = Path.GetFileNameWithoutExtension(text) + ".txt";
					saveDialog.PreviewControl = GalriVia.Controls.OptionControlPosition.Bottom;
					saveDialog.SaveFile.AddExtension = true;
					saveDialog.SaveFile.Filter = SharedResources.TransProg("~FileTypeTextFiles") + " (*.txt;*.csv)|*.txt;*.csv|" + SharedResources.TransProg("~FileTypeAllFiles") + "|*.*";
					DialogResult dialogResult = saveDialog.ShowDialog(this);
					string filename = saveDialog.SaveFile.FileName;
					saveDialog.Dispose();
					bool flag24 = dialogResult == DialogResult.OK;
					if (flag24)
					{
						// Every record has at least six tab fields, so field 3, the sheet, is
						// always compared first through FTCompare.CreateUniqueLabel. Ties fall
						// back to a culture-sensitive comparison of the whole record. Null
						// handling puts nulls first, and any exception counts as equal.
						list2.Sort(delegate(string x, string y)
						{
							try
							{
								bool flag25 = x == null && y == null;
								int result;
								if (flag25)
								{
									result = 0;
								}
								else
								{
									bool flag26 = x == null;
									if (flag26)
									{
										result = -1;
									}
									else
									{
										bool flag27 = y == null;
										if (flag27)
										{
											result = 1;
										}
										else
										{
											string[] array3 = x.Split("\t".ToCharArray());
											string[] array4 = y.Split("\t".ToCharArray());
											bool flag28 = array3.Length > 3 && array4.Length > 3;
											if (flag28)
											{
												int num4 = FTCompare.CreateUniqueLabel(array3[3]).CompareTo(FTCompare.CreateUniqueLabel(array4[3]));
												bool flag29 = num4 != 0;
												if (flag29)
												{
													return num4;
												}
											}
											result = x.CompareTo(y);
										}
									}
								}
								return result;
							}
							catch
							{
							}
							return 0;
						});
						List<string> list4 = new List<string>(list2.Count + 1);
						list4.Add("Index;BMK;Ort;Objekt;BlattNr;Symbolart;Beschreibung");
						foreach (string text9 in list2)
						{
							// Example: record "-1V1\t-\tSymbol\t3\tHaupt\tValve" written first
							// becomes "1;-1V1;-;Symbol;3;Haupt;Valve", matching the header's
							// Index;BMK;Ort;Objekt;BlattNr;Symbolart;Beschreibung.
							string item = num++.ToString() + ";" + text9.Replace("\t", ";");
							list4.Add(item);
						}
						File.WriteAllLines(filename, list4.ToArray());
					}
				}
			}
			catch
			{
			}
		}

		private void _f2123_(object sender, EventArgs e)
		{
		}

		private void _f2126_(object sender, EventArgs e)
		{
		}

		private void _f2127_(object sender, EventArgs e)
		{
		}

		private void _f2128_(object sender, EventArgs e)
		{
		}

		private void _f212b_(object sender, EventArgs e)
		{
		}

		private void _f212c_(object sender, EventArgs e)
		{
		}

		private void _f212d_(object sender, EventArgs e)
		{
		}

		private void _f212e_(object sender, EventArgs e)
		{
		}

		private void _f212f_(object sender, EventArgs e)
		{
		}

		private void _f2131_(object sender, EventArgs e)
		{
		}

		private void _f2132_(object sender, EventArgs e)
		{
			this._f1aa9_._f258b_ = !this._f1aa9_._f258b_;
		}

		private void _f2133_(object sender, EventArgs e)
		{
		}

		private void _f2134_(object sender, EventArgs e)
		{
		}

		private void _f2135_(object sender, EventArgs e)
		{
		}

		private void _f2137_(object sender, EventArgs e)
		{
		}

		private bool _f213c_(bool modal_customize_dialog)
		{
			return false;
		}

		private void _f213d_(object sender, EventArgs e)
		{
			this._f213c_(false);
		}

		private void _f214f_(object sender, EventArgs e)
		{
			bool flag = this._f1aca_ != null && this._f1aca_._fdac_ != null;
			if (flag)
			{
				this._f2150_(this._f1aca_._fdac_, false);
			}
		}

		public bool _f2150_(FTCircuit circ, bool flag)
		{
			return false;
		}

		/// <summary>
		/// Sets the label mode of the current circuit according to the sender: _f1a4d_ gives
		/// Individual, _f1a4f_ gives Description and _f1a4e_ gives _e9e_. Any other sender cycles:
		/// the enum's zero value goes to Description, Description goes to _e9e_, and every other
		/// value goes to Individual. The menu refresh and view invalidation run for every sender.
		/// </summary>
		public void _f2153_(object sender, EventArgs e)
		{
			try
			{
				bool flag = this._f1aca_ != null && this._f1aca_._fdac_ != null;
				if (flag)
				{
					FTCircuit circuit = this._f1aca_._fdac_;
					bool flag2 = sender == this._f1a4d_;
					if (flag2)
					{
						circuit._f2dbc_ = FTCircuit._f2dbb_.Individual;
					}
					else
					{
						bool flag3 = sender == this._f1a4f_;
						if (flag3)
						{
							circuit._f2dbc_ = FTCircuit._f2dbb_.Description;
						}
						else
						{
							bool flag4 = sender == this._f1a4e_;
							if (flag4)
							{
								circuit._f2dbc_ = FTCircuit._f2dbb_._e9e_;
							}
							else
							{
								bool flag5 = circuit._f2dbc_ == default(FTCircuit._f2dbb_);
								if (flag5)
								{
									circuit._f2dbc_ = FTCircuit._f2dbb_.Description;
								}
								else
								{
									bool flag6 = circuit._f2dbc_ == FTCircuit._f2dbb_.Description;
									if (flag6)
									{
										circuit._f2dbc_ = FTCircuit._f2dbb_._e9e_;
									}
									else
									{
										circuit._f2dbc_ = FTCircuit._f2dbb_.Individual;
									}
								}
							}
						}
					}
				}
				this._f1aeb_();
				this._f1aca_.InvalidateAllViews(false);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs only when the Grafcet feature is available and a circuit is current. The dialog
		/// starts on the circuit's mode. On OK, Description and Designation map to their modes and
		/// anything else to Individual. _f2f49_ is set and the views are redrawn only when the mode
		/// actually changed; Cancel changes nothing.
		/// </summary>
		private void _f2154_(object sender, EventArgs e)
		{
			try
			{
				bool flag = SharedResources._f3369_(SharedResources._f3363_.Grafcet) && this._f1aca_ != null && this._f1aca_._fdac_ != null;
				if (flag)
				{
					GrafcetLabelsDialog dialog = new GrafcetLabelsDialog();
					FTCircuit._f2dbb_ oldMode = this._f1aca_._fdac_._f2dbc_;
					dialog.radioButton1.Checked = (oldMode == FTCircuit._f2dbb_.Individual);
					dialog.radioButtonDescription.Checked = (oldMode == FTCircuit._f2dbb_.Description);
					dialog.radioButtonDesignation.Checked = (oldMode == FTCircuit._f2dbb_._e9e_);
					bool flag2 = dialog.ShowDialog() == DialogResult.OK;
					if (flag2)
					{
						bool flag3 = dialog.radioButtonDescription.Checked;
						if (flag3)
						{
							this._f1aca_._fdac_._f2dbc_ = FTCircuit._f2dbb_.Description;
						}
						else
						{
							bool flag4 = dialog.radioButtonDesignation.Checked;
							if (flag4)
							{
								this._f1aca_._fdac_._f2dbc_ = FTCircuit._f2dbb_._e9e_;
							}
							else
							{
								this._f1aca_._fdac_._f2dbc_ = FTCircuit._f2dbb_.Individual;
							}
						}
						bool flag5 = oldMode != this._f1aca_._fdac_._f2dbc_;
						if (flag5)
						{
							this._f1aca_._fdac_._f2f49_ = true;
							this._f1aca_.InvalidateAllViews(false);
						}
					}
				}
			}
			catch
			{
			}
		}

		private void _f2155_(object sender, EventArgs e)
		{
		}

		private void _f2156_(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Checks whether the current Windows identity is in the built-in Administrators role; any
		/// exception gives false.
		/// </summary>
		internal static bool IsElevated()
		{
			try
			{
				return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Removes this process's lock beside file, for example "pump.ftp" to "pump.lck", and
		/// returns false when the lock belongs to someone else. With _f25a5_ off, it returns true
		/// without touching the disk, and a missing lock file also gives true. A lock from an ended
		/// process by the same user, machine and elevation normalizes to the current id and is
		/// deleted. A lock from another running process keeps its id and does not match. Any
		/// exception gives false.
		/// </summary>
		public bool ReleaseFileLock(string file)
		{
			bool flag = !this._f1aa9_._f25a5_;
			bool result;
			if (flag)
			{
				result = true;
			}
			else
			{
				try
				{
					file = Path.ChangeExtension(file, ".lck");
					bool flag2 = !string.IsNullOrEmpty(file) && File.Exists(file);
					if (flag2)
					{
						string text = File.ReadAllText(file);
						// An empty lock file counts as foreign and returns false. Both sides are
						// normalized, so the XML header is ignored.
						bool flag3 = !string.IsNullOrEmpty(text) && this.NormalizeLockText(text) == this.NormalizeLockText(this._f2157_);
						if (flag3)
						{
							File.Delete(file);
							// AllLockFiles is keyed by the lower-cased lock path, so the removal
							// uses the same casing.
							bool flag4 = this.AllLockFiles.ContainsKey(file.ToLower());
							if (flag4)
							{
								this.AllLockFiles.Remove(file.ToLower());
							}
						}
						else
						{
							result = false;
							return result;
						}
					}
					result = true;
					return result;
				}
				catch
				{
				}
				result = false;
			}
			return result;
		}
	}
}
