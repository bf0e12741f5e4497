using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
namespace FluidTools
{
	public partial class LibraryWindow : Form
	{
		/// <summary>
		/// Reapplies the standard designations to every loaded library tree, then refreshes the
		/// panel and the owner. Any failure is swallowed, so a partial update can remain.
		/// </summary>
		public void _f146e_()
		{
			try
			{
				if (StandardSymbolTree != null)
					_f146f_(StandardSymbolTree);
				if (FullSymbolTree != null)
					_f146f_(FullSymbolTree);
				if (_f12eb_ != null)
					_f146f_(_f12eb_);
				LayoutLibrary();
				mainFrame._f1aeb_();
			}
			catch { }
		}

		private void _f146f_(GalriVia.FTProject prj)
		{
			try
			{
				if (prj != null && prj.circuit_tree != null)
				{
					foreach (GalriVia.FTCircuit circ in prj.circuit_tree)
						if (!string.IsNullOrEmpty(circ.file_name))
						{
							string file_name = System.IO.Path.GetFileNameWithoutExtension(circ.file_name);
							// If the symbol file name has no specification entry, any "_<digits>"
							// run is removed and the lookup is tried again. For example "valve_12"
							// becomes "valve".
							if (!GalriVia.SharedResources.SymbolSpecification.ContainsKey(file_name))
								file_name = System.Text.RegularExpressions.Regex.Replace(file_name, @"_\d+", "");
							if (GalriVia.SharedResources.SymbolSpecification.ContainsKey(file_name))
							{
								var specification = GalriVia.SharedResources.SymbolSpecification[file_name];
								foreach (GalriVia.FTComponent comp in circ.Components)
									if (!string.IsNullOrEmpty(specification.designation) && !string.IsNullOrEmpty(comp.designation) && !comp._f3556_)
									{
										comp.designation = specification.designation;
										// The secondary text follows the new designation only when
										// its own flag is set.
										if (comp._f34d7_._f39ce_)
											comp._f34d7_._f39c9_ = specification.designation;
									}
							}
						}
				}
			}
			catch { }
		}

		void MenuItemShowDefaultDesignation_Click(object sender, EventArgs e)
		{
			MenuItemShowDefaultDesignation.Checked = !MenuItemShowDefaultDesignation.Checked;
			ParentWnd._f1aa9_._f259d_ = MenuItemShowDefaultDesignation.Checked;
			LayoutLibrary();
			mainFrame._f1aeb_();
		}

		void MenuItemShowTranslations_Click(object sender, EventArgs e)
		{
			showTranslationIdents = !showTranslationIdents;
			MenuItemShowTranslations.Checked = showTranslationIdents;

			try
			{
				GalriVia.FTProject prj = GetSelectedLibrary();
				if (prj != null)
				{
					if (System.IO.Directory.Exists(prj.file_name))
					{
						// Favourites, and recents on FluidDrawV7, are read before the reload
						// replaces the circuit list, and then reapplied to the new list. Reading
						// them afterwards would lose them.
						List<string> favourites = GetOpenFolderPaths(prj);
						List<string> recents = null;
						if (GalriVia.SharedResources._f3369_(GalriVia.SharedResources._f3363_.FluidDrawV7))
							recents = GetHiddenPaths(prj);
						GalriVia.FTProject loaded = ReadFolderLibrary(prj.file_name, true, null, default(System.Threading.CancellationToken), null);
						prj.circuit_tree = loaded.circuit_tree;
						prj.circuit_tree._f431d_ = false;
						_f1436_(favourites, prj.circuit_tree);
						if (recents != null)
							_f1438_(recents, prj.circuit_tree);
						// The toggle has already flipped the flag, so this applies the program
						// language only when the new state is on.
						if (showTranslationIdents)
						{
							TranslateTexts(mainFrame._f1aa9_.language_program, prj, false);
						}
					}
					else if (System.IO.File.Exists(prj.file_name))
					{
						if (prj._f4389_)
						{
							// A single-file library is re-processed only when its flag is set. It
							// gets the program language when the toggle is on, or null when it is
							// off.
							TranslateTexts(showTranslationIdents ? mainFrame._f1aa9_.language_program : null, prj, false);
						}
					}
				}
			}
			catch { }
			LayoutLibrary();
		}

		void _f1472_(object sender, EventArgs e)
		{
			try
			{
				GalriVia.FTProject prj = GetSelectedLibrary();
				if (prj != null)
				{
					// Saving needs a unit length of exactly 1.0. Any other value warns and stops
					// before anything is written.
					if (prj.circuit_tree.basic_unit != 1.0)
					{
						MessageBox.Show("Symbol library has no metric unit length.\nPlease change settings and reload library.", "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if (!string.IsNullOrEmpty(prj.file_name))
					{
						if (System.IO.Directory.Exists(prj.file_name))
						{
							// When the flag is on, the toggle handler is called first. That clears
							// the flag and reloads, so the saved library does not carry the
							// language state.
							if (showTranslationIdents)
								MenuItemShowTranslations_Click(sender, e);
							GalriVia.FTProject new_prj = ReadFolderLibrary(prj.file_name, true, null, default(System.Threading.CancellationToken), null);
							string path = prj.file_name;
							bool prj_changed = prj._f14_;
							// A folder library is re-read and saved next to the folder as "<folder
							// name>.lib". For example "C:\x\lib" is saved as "C:\x\lib.lib".
							new_prj.file_name = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path) + ".lib");
							new_prj._f14_ = false;
							new_prj._f2f49_ = true;
							if (System.IO.File.Exists(System.IO.Path.Combine(prj.file_name, GalriVia.XMLInOut.TagZalleviaLib)))
								new_prj._f4376_ = true;
							if (SaveLibrary(new_prj, false))
								MessageBox.Show("Library saved as" + Environment.NewLine + new_prj.file_name, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Information);
							// The changed flag and path are restored after saving.
							new_prj._f14_ = prj_changed;
							new_prj.file_name = path;
							return;
						}
						else
						{
							if (showTranslationIdents)
								MenuItemShowTranslations_Click(sender, e);
							if (mainFrame.SaveCircuits(prj, true, true))
							{
								MessageBox.Show("Library saved at" + Environment.NewLine + prj.file_name, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
					}
					else
					{
						// A library without a file name falls through to the bundled-library
						// export.
						_f1474_(sender, e);
						return;
					}
				}
			}
			catch { }
			// Reached after any exception or a failed save. Successful saves return earlier.
			MessageBox.Show("Failed saving library", "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		void _f1474_(object sender, EventArgs e)
		{
			try
			{
				var sym_path = System.IO.Path.Combine(GalriVia.SharedResources.inst_path, @"sym\sym.lib");
				var zallevia_path = System.IO.Path.Combine(GalriVia.SharedResources.inst_path, @"sym\zallevia.lib");


				var zalleviaLibData = GalriVia.XMLInOut.ReadFileBytes(zallevia_path, null);
				var symdLibData = GalriVia.XMLInOut.ReadFileBytes(sym_path, null);

				// Index 0 is the zallevia library and index 1 is sym. The export file names below
				// depend on this order.
				GalriVia.FTProject[] prj = new GalriVia.FTProject[] { ReadLibraryFromBytes(zallevia_path, zalleviaLibData, false, false, false, default(System.Threading.CancellationToken), null, 2), ReadLibraryFromBytes(sym_path, symdLibData, false, false, false, default(System.Threading.CancellationToken), null, 2) };
				bool sym_exportaded = false;
				bool symf_exportaded = false;
				if (prj != null)
				{
					string export_path = System.IO.Path.Combine(GalriVia.SharedResources.folder_circuits, "zallevia_lib_export");
					if (!System.IO.Directory.Exists(export_path))
						System.IO.Directory.CreateDirectory(export_path);
					else
					if (System.IO.Directory.GetFiles(export_path).Length > 0)
					{
						// A non-empty export folder is deleted only after explicit confirmation.
						// The default button is No.
						if (MessageBox.Show("Folder is not empty" + Environment.NewLine + export_path + Environment.NewLine + "Delete?", "FluidDraw Professional", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
							return;
						try
						{
							System.IO.Directory.Delete(export_path, true);
							// The pause gives the recursive delete time to finish before the
							// folder is recreated, so CreateDirectory does not hit a folder that
							// is still being removed.
							System.Threading.Thread.Sleep(1000);
							System.IO.Directory.CreateDirectory(export_path);
						}
						catch
						{
							MessageBox.Show("Failed deleting folder" + Environment.NewLine + export_path, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					// The projects are processed first with no specification and then with the
					// specification table.
					_f1338_(prj, null);
					_f1338_(prj, GalriVia.SharedResources.SymbolSpecification);
					for (int i = 0; i < prj.Length; i++)
					{
						GalriVia.FTProject project = prj[i];
						_f1340_(project, GalriVia.SharedResources.SymbolSpecification);

						GalriVia.XMLInOut xml_io = new GalriVia.XMLInOut(null);
						xml_io._f4885_ = true;
						if (i == 0)
						{
							// The assignment sets the project's file name to the export path
							// before it is written. The following save then uses that path.
							xml_io.WriteProjectFile(project.file_name = System.IO.Path.Combine(export_path, "FullSymbolTree.lib"), project, ParentWnd._f1aa9_._f2320_);
							sym_exportaded = ParentWnd.SaveCircuits(project, true, true);
						}
						else
						{
							xml_io.WriteProjectFile(project.file_name = System.IO.Path.Combine(export_path, "StandardSymbolTree.lib"), project, ParentWnd._f1aa9_._f2320_);
							project.circuit_tree.text = "sym";
							symf_exportaded = ParentWnd.SaveCircuits(project, true, true);
						}
					}
					// Success is reported only if both libraries saved. Non-short-circuit & still
					// gives the same result because both flags are already set.
					if (sym_exportaded & symf_exportaded)
					{
						MessageBox.Show("Library saved at" + Environment.NewLine + export_path, "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}
			}
			catch { }
			MessageBox.Show("Failed saving library", "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		void _f1479_(object sender, EventArgs e)
		{
		}

		void MenuItemImport_Click(object sender, EventArgs e)
		{
		}

		void MenuItemExport_Click(object sender, EventArgs e)
		{
		}

		void _f147c_(object sender, EventArgs e)
		{
		}

		void _f147d_(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns true only if every filter set contains at least one token of the upper-cased
		/// name. An empty filter list, or an exception, also yields true.
		/// </summary>
		static bool _f1481_(List<HashSet<string>> filters, string display_name)
		{
			try
			{
				foreach (HashSet<string> hashSet in filters)
				{
					bool ok = false;
					foreach (string has_token in display_name.ToUpper().Split(_f147f_))
						if (hashSet.Contains(has_token))
						{
							ok = true;
							break;
						}
					if (!ok)
						return false;
				}
			}
			catch { }
			return true;
		}

		/// <summary>
		/// Collects the name's tokens that equal the search token (whole word) or contain it. The
		/// search token must already be upper case.
		/// </summary>
		static void _f1482_(HashSet<string> filter, string search_text_token, string display_name, bool whole_word)
		{
			display_name = display_name.ToUpper();
			string[] tokens = display_name.Split(_f147f_);
			foreach (string token in tokens)
			{
				if (whole_word)
				{
					if (token == search_text_token)
						filter.Add(token);
				}
				else
				if (token.Contains(search_text_token))
					filter.Add(token);
			}
		}

		private string _f1483_(GalriVia.FTProject prj, GalriVia.FTCircuit circ)
		{
			return prj.circuit_tree._f4359_(circ).ToUpper();
		}

		void _f1484_()
		{
			try
			{
				GalriVia.FTProject prj = GetSelectedLibrary();
				if (prj == null)
					return;
				string search_text = textBoxSearch.Text.Trim().ToUpper();
				if (string.IsNullOrWhiteSpace(search_text))
					search_text = null;
				List<HashSet<string>> filters = new List<HashSet<string>>();
				if (!string.IsNullOrWhiteSpace(search_text))
				{
					// Fuzzy matching needs more than two characters. Search words shorter than
					// three characters are dropped, and duplicates are kept once.
					bool fuzzy = checkBoxFuzzySearch.Checked && search_text.Length > 2;
					bool whole_word = checkBoxMatchWholeWord.Checked;
					List<string> tokens = new List<string>();
					search_text = search_text.Trim().ToUpperInvariant();
					string[] splitted = search_text.Split(_f147f_, StringSplitOptions.RemoveEmptyEntries);
					if (fuzzy)
					{
						foreach (string token in splitted)
							if (token.Length > 2 && !tokens.Contains(token))
								tokens.Add(token);
					}
					else
						tokens.Add(search_text);
					string[][] matches = null;
					if (fuzzy)
					{
						if (search_text.Length < 3)
						{
							search_text = null;
						}
						else
						{
							string[] words = null;
							HashSet<string> word_set = new HashSet<string>();
							foreach (GalriVia.FTCircuit circ in prj.GetAllCircuits())
							{
								foreach (string word in circ.description.ToUpper().Split(_f147f_))
									word_set.Add(word);
								foreach (string word in _f1483_(prj, circ).Split(_f147f_))
									word_set.Add(word);
							}
							words = System.Linq.Enumerable.ToArray(word_set);
							// Builds the vocabulary from every circuit's description and display
							// name, then asks for up to 100 matches per token.
							matches = SymbolIndex._f174e_(words, tokens.ToArray(), 100);
						}
						int token_index = 0;
						foreach (string token in tokens)
						{
							HashSet<string> filter = new HashSet<string>();
							filters.Add(filter);
							if (token.Length > 0 && matches != null && matches[token_index] != null && matches[token_index].Length > 0)
								foreach (string match_token in matches[token_index])
								{
									// Each match entry carries a four-character prefix before the
									// word, which is removed here. In whole-word mode only matches
									// of the token's length are kept.
									string match_word = match_token.Substring(4);
									if (!whole_word || token.Length == match_word.Length)
										filter.Add(match_word);
								}
							token_index++;
						}
					}
					else
					{
						// Each search word gets its own filter set. A circuit must satisfy all of
						// the sets, so the words combine with AND.
						splitted = search_text.Split(_f147f_);
						foreach (string token in splitted)
						{
							HashSet<string> filter = new HashSet<string>();
							filters.Add(filter);
							foreach (GalriVia.FTCircuit circ in prj.GetAllCircuits())
							{
								_f1482_(filter, token, circ.description, whole_word);
								_f1482_(filter, token, _f1483_(prj, circ), whole_word);
							}
						}
					}
					foreach (GalriVia.FTCircuit circ in prj.GetAllCircuits())
					{
						bool visible = true;
						// A circuit is flagged false if the search is empty, or if its
						// description, file name or display name matches. Otherwise the flag stays
						// true.
						if (search_text == null)
							visible = false;
						else
						if (_f1481_(filters, circ.description))
							visible = false;
						else
						if (circ.file_name != null && circ.file_name.Contains(search_text))
							visible = false;
						else
						if (_f1481_(filters, _f1483_(prj, circ)))
							visible = false;
						circ.page_view.rendering = visible;
					}
				}
				else
				{
					foreach (GalriVia.FTCircuit circ in prj.GetAllCircuits())
						circ.page_view.rendering = false;
				}
				LayoutLibrary();
			}
			catch { }
		}
		void textBoxSearch_TextChanged(object sender, EventArgs e)
		{
			_f1484_();
		}

		void checkBoxFuzzySearch_CheckedChanged(object sender, EventArgs e)
		{
			_f1484_();
		}

		void checkBoxCustomize_CheckedChanged(object sender, EventArgs e)
		{
		}

		void buttonClearSearch_Click(object sender, EventArgs e)
		{
			_f1490_( true);
		}

		public void _f1490_(bool focus) 
		{
			textBoxSearch.Text = string.Empty;
			if (focus)
				textBoxSearch.Focus();
		}
		void textBoxSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Marking every key as an input key lets keys such as arrows and Tab reach the search
			// box instead of being used for navigation.
			e.IsInputKey = true;
		}

		void buttonUnpin_Click(object sender, EventArgs e)
		{
			try
			{
				// Undocks the panel into a floating tool window. It is offset to the right or left
				// depending on where the parent sits relative to _f12e3_.
				FormBorderStyle = FormBorderStyle.FixedToolWindow;
				Dock = DockStyle.None;
				if (Parent.Location.X < _f12e3_)
					Location = new Point(32, 32);
				else
					Location = new Point(-32, 32);
				mainFrame.DockToolForm(this);
			}
			catch { }
		}

		void buttonClose_Click(object sender, EventArgs e)
		{
			mainFrame.ToggleLibraryWindow();
		}

		void labelTitle_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				_f1495_ = e.Location;
				_f1494_ = true;
			}
		}

		void labelTitle_MouseMove(object sender, MouseEventArgs e)
		{
			if (_f1494_)
			{
				// Undocking starts only after the left-button drag moves more than 16 pixels (X
				// plus Y distance), scaled by DPI. For example, at 1.5 scale the threshold is 24
				// pixels.
				if (Math.Abs(_f1495_.X - e.Location.X) + Math.Abs(_f1495_.Y - e.Location.Y) > 16 * GalriVia.SharedResources.dpi_scale)
				{
					_f1494_ = false;
					buttonUnpin_Click(this, new EventArgs());
				}
			}
		}

		void labelTitle_MouseUp(object sender, MouseEventArgs e)
		{
			_f1494_ = false;
		}

		void _f1499_(object sender, EventArgs e)
		{
			// Layout is suspended so that these repositionings produce a single layout pass.
			SuspendLayout();
			// When floating, the header row is hidden and the rows stack from the top. The
			// optional row panelSearch takes space only when _f134d_ is set; otherwise the list
			// overlaps its position.
			if (Dock == DockStyle.None)
			{
				panelTitle.Visible = false;
				_f14a4_.Top = 0;
				panelSearch.Top = _f14a4_.Bottom;
				if (_f134d_)
				{
					_f3cd_.Top = panelSearch.Bottom;
					_f3cd_.Height = ClientRectangle.Height - _f14a4_.Height - panelSearch.Height;
				}
				else
				{
					_f3cd_.Top = panelSearch.Top;
					_f3cd_.Height = ClientRectangle.Height - _f14a4_.Height;
				}
			}
			else
			{
				_f14a4_.Top = panelTitle.Bottom;
				panelSearch.Top = _f14a4_.Bottom;
				if (_f134d_)
				{
					_f3cd_.Top = panelSearch.Bottom;
					_f3cd_.Height = ClientRectangle.Height - _f14a4_.Height - panelSearch.Height - panelTitle.Height;
				}
				else
				{
					_f3cd_.Top = panelSearch.Top;
					_f3cd_.Height = ClientRectangle.Height - _f14a4_.Height - panelTitle.Height;
				}
				panelTitle.Visible = true;
			}
			panelTitle.Width = ClientRectangle.Width;
			_f14a4_.Width = ClientRectangle.Width;
			panelSearch.Width = ClientRectangle.Width;
			_f3cd_.Width = ClientRectangle.Width;
			ResumeLayout();
			Update();
		}

		void MenuItemSave_Click(object sender, EventArgs e)
		{
			try
			{
				_f1365_(false);
			}
			catch { }
		}

		void MenuItemEdit_Click(object sender, EventArgs e)
		{
			_f1366_(false);
		}

		void MenuItemUnlockFile_Click(object sender, EventArgs e)
		{
			_f1367_(false);
		}

		void checkBoxMatchWholeWord_CheckedChanged(object sender, EventArgs e)
		{
			_f1484_();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		private bool _f1494_;
		private Point _f1495_;
	}
}
