/*
 * Runs a dialog in which the user picks one circuit symbol from one or more library trees. Matches
 * are shown both as a flat sorted list and as a folder tree, with a preview image and the symbol's
 * name. On Load, CollectSymbols flattens each tree into SymbolEntry lists, AddWords builds the
 * known_words vocabulary, and the list and tree are filled. Each edit of the search box, or a
 * change of the fuzzy option, reruns ApplySearch, which narrows the entries and calls FillTreeView
 * so only matching branches remain. OK or a double click stores the chosen circuit and the window
 * settings in public fields, and descriptions replaced by translations are restored on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalriVia;

namespace ManageDataBase
{
    public partial class FindCtrlSymbol : Form
    {
        /// <summary>
        /// One selectable symbol: the circuit, the list text (description plus folder path), an
        /// uppercase sort key and the file-based name. Equals and GetHashCode are not overridden,
        /// so two entries are equal when all four fields are equal. That is what lets a list item
        /// serve as a key in tree_views and be reselected by value.
        /// </summary>
        private struct SymbolEntry
        {
            /// <summary>
            /// The list box draws each item through ToString, so each row shows display_text.
            /// </summary>
            public override string ToString()
            {
                return display_text;
            }
            public FTCircuit circ;
            public string      display_text;
            public string      sort_key;
            public string      sym_name;
        }

        /// <summary>
        /// Compares the uppercased descriptions with string.Compare, which is culture-sensitive, so
        /// names that differ only in case sort together.
        /// </summary>
        private class SymbolEntryComparer : IComparer<SymbolEntry>
        {
            public int Compare(SymbolEntry x, SymbolEntry y)
            {
                return string.Compare(x.sort_key, y.sort_key);
            }
        }

        /// <summary>
        /// AddWords cuts text into words on these characters, then splits each new word once more
        /// on sub_word_separators.
        /// </summary>
        static char[]  word_separators   = new char[] { ' ', ',', '.', ')', '(', ':' };
        static char[]  sub_word_separators   = new char[] { '-', '*' };

        /// <summary>
        /// trees, lists and tree_views share one index: entry i of lists holds the flattened
        /// symbols of library i, and entry i of tree_views maps those symbols to their nodes.
        /// </summary>
        private List<FTTreeNode>                                    trees;
        private List<List<SymbolEntry>>                             lists;
        private List<Dictionary<SymbolEntry, TreeNode>>             tree_views;
        /// <summary>
        /// Set by ButtonOK_Click; stays null when OK is pressed with nothing selected.
        /// </summary>
        public  FTCircuit                                           result;
        /// <summary>
        /// Distinct uppercase words longer than two characters, built in Load and passed to the
        /// fuzzy matcher; null until Load has run over at least one library.
        /// </summary>
        private string[]                                            known_words;
        /// <summary>
        /// The fuzzy flag and the window fields arrive through the constructor and are written back
        /// by ButtonOK_Click, so the caller can read them after the dialog closes.
        /// </summary>
        public  bool                                                fuzzy_search;
        public  bool                                                search_window_minimized;
        public  bool                                                search_window_maximized;
        public  Point                                               search_window_position;
        public  Size                                                search_window_size;
        private string                                              preselected_symbol;
        private string                                              preselected_library;
        private bool                                                show_description;
        private SharedResources.LanguageTable                              symbol_translations;
        /// <summary>
        /// Holds the original description of each circuit whose description was overwritten by a
        /// translation, so that FindCtrlSymbol_FormClosing can put it back.
        /// </summary>
        private Dictionary<FTCircuit, string>                       translated_descriptions = new Dictionary<FTCircuit, string>();
        private SimSearch                                              fuzzy_matcher = new SimSearch();

        /// <summary>
        /// Only stores state and creates one empty list and one empty node map per library; no
        /// symbols are collected until Load. The capacities 2000 and 20000 are only initial size
        /// hints.
        /// </summary>
        public FindCtrlSymbol(List<FTTreeNode> tree_list, bool _fuzzy_search, bool _search_window_minimized, bool _search_window_maximized, Point _search_window_position, Size _search_window_size, string selected_symbol, string library_name, string search_text, SharedResources.LanguageTable translations, bool description_as_sym_name)
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            SharedResources.ReplaceHelpButton(this, ButtonHelp, new CancelEventHandler(FindCtrlSymbol_HelpButtonClicked));
            trees = tree_list;
            lists = new List<List<SymbolEntry>>(tree_list.Count);
            tree_views = new List<Dictionary<SymbolEntry, TreeNode>>(tree_list.Count);
            for (int i = 0; i < tree_list.Count; i++)
            {
                lists.Add(new List<SymbolEntry>(2000));
                tree_views.Add(new Dictionary<SymbolEntry, TreeNode>(20000));
            }
            fuzzy_search = _fuzzy_search;
            search_window_minimized   = _search_window_minimized;
            search_window_maximized   = _search_window_maximized;
            search_window_position    = _search_window_position;
            search_window_size     = _search_window_size;
            preselected_symbol = selected_symbol;
            preselected_library = library_name;
            if (search_text != null)
            {
                TextBoxSearch.Text        = search_text;
            }
            symbol_translations      = translations;
            show_description = description_as_sym_name;
        }

        /// <summary>
        /// Walks one library tree depth first and adds an entry for each circuit whose page_view is
        /// not invalid, then recurses into child folders with a longer path. Example: a circuit
        /// "Coil" in folder "Relays" under folder "Power" gets the path ": Power, Relays" and the
        /// display text "Coil: Power, Relays". Circuits directly in the root get an empty path,
        /// because Load starts with "" and the root's own text is never added.
        /// </summary>
        private void CollectSymbols(FTTreeNode tree, List<SymbolEntry> list, string path_text)
        {
            if (tree.Circuits != null)
            {
                foreach (FTCircuit circ in tree.Circuits)
                {
                    if (!circ.page_view.invalid)
                    {
                        SymbolEntry thiss;
                        thiss.circ = circ;
                        try
                        {
                            // When a translation exists for the circuit's _f2ed4_ key, the
                            // description is overwritten on the circuit object itself, before
                            // display_text and sort_key are built. List text, sorting and tree
                            // labels therefore all use the translated text, and the original is
                            // kept for FormClosing. Any exception leaves the untranslated
                            // description.
                            if (symbol_translations != null && symbol_translations.id_texts != null && !string.IsNullOrEmpty(circ._f2ed4_) && symbol_translations.id_texts.ContainsKey(circ._f2ed4_))
                            {
                                translated_descriptions[circ] = circ.description;
                                circ.description              = symbol_translations.id_texts[circ._f2ed4_];
                            }
                        }
                        catch
                        {
                        }
                        thiss.display_text  = circ.description + path_text;
                        thiss.sort_key = circ.description.ToUpperInvariant();
                        try
                        {
                            // If GetFileNameWithoutExtension throws, the raw file_name is used as
                            // the name.
                            thiss.sym_name = System.IO.Path.GetFileNameWithoutExtension(circ.file_name);
                        }
                        catch
                        {
                            thiss.sym_name = circ.file_name;
                        }
                        list.Add(thiss);
                    }
                }
            }
            if (tree.TreeNodes != null)
            {
                foreach (FTTreeNode new_tree in tree.TreeNodes)
                {
                    // The first folder level starts the path with ": " and each deeper level
                    // appends ", " and its text.
                    if (path_text.Length < 1)
                    {
                        CollectSymbols(new_tree, list, ": " + new_tree.text);
                    }
                    else
                    {
                        CollectSymbols(new_tree, list, path_text + ", " + new_tree.text);
                    }
                }
            }
        }

        /// <summary>
        /// Renders the circuit selected in the list into PreviewBox at the box's client size and
        /// shows its name, or clears both when nothing is selected. show_description shows the
        /// description instead of the file-based name when the description is not empty. Exceptions
        /// are swallowed and the catch does not rethrow, so the Graphics object is disposed after
        /// the try in every case.
        /// </summary>
        private void UpdatePreview()
        {
            if (trees != null)
            {
                Graphics g = PreviewBox.CreateGraphics();
                try
                {
                    if (ListBoxSymbols.SelectedItem != null && ListBoxSymbols.SelectedItem is SymbolEntry)
                    {
                        SymbolEntry thiss  = (SymbolEntry)ListBoxSymbols.SelectedItem;
                        FTCircuit circ = thiss.circ;
                        if (show_description && !string.IsNullOrEmpty(circ.description)) {
                            TextBoxSymbolName.Text = circ.description;
                        } else {
                            TextBoxSymbolName.Text = thiss.sym_name;
                        }
                        if (circ != null)
                        {
                            System.Drawing.Bitmap b = circ.GetBitmap(g, PreviewBox.ClientSize.Width, PreviewBox.ClientSize.Height, 0.0, true);
                            PreviewBox.Image = b;
                        }
                        else
                        {
                            PreviewBox.Image = null;
                        }
                    }
                    else
                    {
                        PreviewBox.Image = null;
                        TextBoxSymbolName.Text        = "";
                    }
                }
                catch
                {
                }
                g.Dispose();
            }
        }

        /// <summary>
        /// Adds each word of text in uppercase when it is longer than two characters, and for each
        /// newly added word also its parts split on '-' and '*'. Example: "Relay-K1 (24V)" adds
        /// "RELAY-K1", "RELAY" and "24V"; "K1" is too short. A word's parts are split out only the
        /// first time the whole word is seen, which is when they were added.
        /// </summary>
        private static void AddWords(Dictionary<string, bool> words, string text)
        {
            string[] t_spl = text.Split(word_separators);
            foreach (string s in t_spl)
            {
                string s2 = s.ToUpperInvariant();
                if (s2.Length > 2 && !words.ContainsKey(s2))
                {
                    words.Add(s2, true);
                    string[] a = s2.Split(sub_word_separators);
                    foreach (string s3 in a)
                    {
                        if (s3.Length > 2 && !words.ContainsKey(s3))
                        {
                            words.Add(s3, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps run in order: collect entries per library, build known_words, fill and sort the
        /// list, apply the preselection, build the tree from all entries, mirror the selection into
        /// the tree, preview it, then restore the fuzzy flag and the window bounds.
        /// </summary>
        private void FindCtrlSymbol_Load(object sender, EventArgs e)
        {
            if (trees != null)
            {
                int i;
                for (i = 0 ; i < trees.Count ; i++)
                {
                    CollectSymbols(trees[i], lists[i], "");
                }
                Dictionary<string, bool> words = new Dictionary<string,bool>(lists.Count * 1000);
                for (int i2 = 0; i2 < trees.Count; i2++)
                {
                    foreach (SymbolEntry thiss in lists[i2])
                    {
                        AddWords(words, thiss.display_text);
                        AddWords(words, thiss.sym_name);
                    }
                    // Rebuilt after each library from the growing dictionary, so after the loop it
                    // holds the words of every library.
                    known_words    = new string[words.Keys.Count];
                    words.Keys.CopyTo(known_words, 0);
                }
                ListBoxSymbols.SuspendLayout();
                ListBoxSymbols.Items.Clear();
                int cnt = 0;
                // The list shows the libraries one after another, each sorted on its own.
                // ApplySearch instead sorts all matches together.
                for (int i2 = 0; i2 < trees.Count; i2++)
                {
                    List<SymbolEntry> cl = lists[i2];
                    cnt += cl.Count;
                    cl.Sort(new SymbolEntryComparer());
                    // The ArrayList wrapper turns the typed list into the object[] that AddRange
                    // takes.
                    ListBoxSymbols.Items.AddRange(new System.Collections.ArrayList(cl).ToArray());
                    if (cl.Count > 0)
                    {
                        // Matches lowercased file-based names and, when a library name was given,
                        // also requires the library's text to match ignoring case. A match in a
                        // later library replaces the default selection made for an earlier one,
                        // and any exception selects the first item.
                        if (preselected_symbol  != null)
                        {
                            try
                            {
                                preselected_symbol  = preselected_symbol.ToLower();
                                foreach (SymbolEntry thiss in cl)
                                {
                                    if (thiss.sym_name.ToLower() == preselected_symbol)
                                    {
                                        if (string.IsNullOrEmpty(preselected_library) || preselected_library.Equals(trees[i2].text, System.StringComparison.OrdinalIgnoreCase))
                                        {
                                            ListBoxSymbols.SelectedItem = thiss;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                ListBoxSymbols.SelectedIndex = 0;
                            }
                        }
                        // Once a library with entries has been added, this guarantees the list has
                        // a selection.
                        if (ListBoxSymbols.SelectedIndex < 0)
                        {
                            ListBoxSymbols.SelectedIndex = 0;
                        }
                    }
                }
                LabelCount.Text = cnt.ToString();
                ListBoxSymbols.ResumeLayout();
                // Every entry keyed by its circuit, so FillTreeView shows all symbols. Each
                // circuit must occur only once across all libraries, since Dictionary.Add throws
                // on a repeated key.
                Dictionary<FTCircuit, SymbolEntry> search_list = new Dictionary<FTCircuit, SymbolEntry>(20000);
                for (int i2 = 0; i2 < trees.Count; i2++)
                {
                    foreach (SymbolEntry thiss in lists[i2])
                    {
                        search_list.Add(thiss.circ, thiss);
                    }
                }
                FillTreeView(search_list);
                // The tree is synced here by hand, because ListBoxSymbols_SelectedIndexChanged
                // only mirrors into the tree while the list has focus.
                try
                {
                    if (preselected_symbol != null && ListBoxSymbols.SelectedItem != null)
                    {
                        foreach (Dictionary<SymbolEntry, TreeNode> tv in tree_views)
                        {
                            if (tv.ContainsKey((SymbolEntry)ListBoxSymbols.SelectedItem))
                            {
                                TreeViewSymbols.SelectedNode  = tv[(SymbolEntry)ListBoxSymbols.SelectedItem];
                            }
                        }
                    }
                }
                catch
                {
                }
                UpdatePreview();
            }
            CheckBoxFuzzySearch.Checked      = fuzzy_search;
            bool max = search_window_maximized;
            int x = Location.X;
            int y = Location.Y;
            int w = Size.Width;
            int h = Size.Height;
            // A coordinate or dimension at or below -65535 counts as not saved and keeps the
            // form's current value. Example: a saved position of (-65535, 200) keeps the current X
            // and moves Y to 200.
            if (search_window_position.X > -65535)
            {
                x = search_window_position.X;
            }
            if (search_window_position.Y > -65535)
            {
                y = search_window_position.Y;
            }
            if (search_window_size.Width > -65535)
            {
                w = search_window_size.Width;
            }
            if (search_window_size.Height > -65535)
            {
                h = search_window_size.Height;
            }
            Size = new Size(w, h);
            // Size is set before Location so the position handed to WindowPlacement.ForceToMainScreen is applied to a
            // window that already has its final size.
            Location = WindowPlacement.ForceToMainScreen(new Point(x, y));
            // Maximizing after Size and Location are set makes those the bounds the window returns
            // to when restored.
            if (max) {
                WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Runs on OK (the button carries DialogResult OK) and on double clicks. It copies the list
        /// selection into result and the current fuzzy and window state into the public fields.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (ListBoxSymbols.SelectedItem != null && ListBoxSymbols.SelectedItem is SymbolEntry)
            {
                SymbolEntry sym = (SymbolEntry)ListBoxSymbols.SelectedItem;
                result = sym.circ;
            }
            fuzzy_search = CheckBoxFuzzySearch.Checked;
            search_window_maximized  = WindowState == FormWindowState.Maximized;
            search_window_minimized  = WindowState == FormWindowState.Minimized;
            search_window_position   = Location;
            search_window_size    = Size;
        }

        /// <summary>
        /// Accepts like OK: it sets DialogResult, captures the result and settings through
        /// ButtonOK_Click, then closes the form.
        /// </summary>
        private void ListBoxSymbols_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ListBoxSymbols.SelectedItem != null)
            {
                ListBoxSymbols.SelectedItem = sender;
                DialogResult        = DialogResult.OK;
                ButtonOK_Click(sender, e);
                Close();
            }
        }

        /// <summary>
        /// Mirrors into the tree only while the list has focus. Selections made from code, such as
        /// those from TreeViewSymbols_AfterSelect, therefore do not bounce back, and the Focused
        /// checks on both sides keep the two handlers from triggering each other.
        /// </summary>
        private void ListBoxSymbols_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreview();
            try
            {
                if (ListBoxSymbols.SelectedItem != null && ListBoxSymbols.Focused)
                {
                    foreach (Dictionary<SymbolEntry, TreeNode> tv in tree_views)
                    {
                        if (tv.ContainsKey((SymbolEntry)ListBoxSymbols.SelectedItem))
                        {
                            TreeViewSymbols.SelectedNode  = tv[(SymbolEntry)ListBoxSymbols.SelectedItem];
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false for a null a or on any exception. ContainsText calls it with contains set
        /// to true.
        /// </summary>
        private bool MatchText(string a, string b, bool contains)
        {
            try
            {
                if (a == null)
                {
                    return false;
                }
                if (contains)
                {
                    return a.Contains(b);
                }
                else
                {
                    return a.StartsWith(b);
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// True when the uppercased str contains any one of the terms; ApplySearch uppercases the
        /// typed terms. A null str throws inside the try and yields false.
        /// </summary>
        private bool ContainsText(string[] search_list, string str)
        {
            try
            {
                string a = str.ToUpperInvariant();
                foreach (string s in search_list)
                {
                    if (MatchText(a, s, true))
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Recursively builds nodes for one folder, keeping only circuits found in search_list and
        /// only child folders with a match somewhere below. Each circuit node carries its
        /// SymbolEntry in Tag and is recorded in tree_view, so a list selection can be mapped back
        /// to its node. any_found reports whether anything was kept at this level or below. The
        /// local list named trees hides the field of the same name within this method.
        /// </summary>
        private List<TreeNode> BuildTreeNodes(FTTreeNode tree, Dictionary<SymbolEntry, TreeNode> tree_view, Dictionary<FTCircuit, SymbolEntry> search_list, ref bool any_found)
        {
            List<TreeNode> trees = new List<TreeNode>();
            if (tree.Circuits != null && tree.Circuits.Count > 0)
            {
                foreach (FTCircuit circ in tree.Circuits)
                {
                    if (search_list == null || search_list.ContainsKey(circ))
                    {
                        TreeNode new_node = new TreeNode(circ.description);
                        new_node.Tag = search_list[circ];
                        // Dictionary.Add throws if the same entry occurs twice within one library.
                        tree_view.Add(search_list[circ], new_node);
                        new_node.ToolTipText = search_list[circ].display_text;
                        trees.Add(new_node);
                        any_found = true;
                    }
                }
            }
            if (tree.TreeNodes != null && tree.TreeNodes.Count > 0)
            {
                foreach (FTTreeNode new_tree in tree.TreeNodes)
                {
                    bool circ_found = false;
                    // Each child folder gets its own flag, so it is added only when its own
                    // subtree matched, while any_found still passes the result up to the parent.
                    List<TreeNode> sub_trees = BuildTreeNodes(new_tree, tree_view, search_list, ref circ_found);
                    any_found               |= circ_found;
                    if (sub_trees.Count > 0)
                    {
                        if (circ_found)
                        {
                            TreeNode new_node = new TreeNode(new_tree.text, sub_trees.ToArray());
                            trees.Add(new_node);
                        }
                    }
                    else if (circ_found)
                    {
                        TreeNode new_node = new TreeNode(new_tree.text);
                        trees.Add(new_node);
                    }
                }
            }
            return trees;
        }

        /// <summary>
        /// Rebuilds the whole tree view. For each library it clears the node map, builds the
        /// filtered nodes and adds one top-level node with the library's text only if something
        /// matched, so libraries without matches vanish. The first top-level node is expanded.
        /// </summary>
        private void FillTreeView(Dictionary<FTCircuit, SymbolEntry> search_list)
        {
            if (trees != null)
            {
                TreeViewSymbols.SuspendLayout();
                TreeViewSymbols.Nodes.Clear();
                for (int i = 0; i < tree_views.Count; i++)
                {
                    Dictionary<SymbolEntry, TreeNode> tree_view = tree_views[i];
                    FTTreeNode  tree     = trees[i];
                    tree_view.Clear();
                    bool circ_found = false;
                    List<TreeNode>      new_nodes = BuildTreeNodes(tree, tree_view, search_list, ref circ_found);
                    if (new_nodes != null & circ_found)
                    {
                        TreeNode new_node = new TreeNode(tree.text, new_nodes.ToArray());
                        TreeViewSymbols.Nodes.Add(new_node);
                        TreeViewSymbols.Nodes[0].Expand();
                    }
                }
                TreeViewSymbols.ResumeLayout();
            }
        }

        /// <summary>
        /// Filters all entries by the search box, matching against display text and file-based
        /// name. Without fuzzy search, the whole trimmed, uppercased text must occur as one
        /// substring. With fuzzy search, the text is split into distinct words; each word narrows
        /// the previous result, and it also matches through the alternatives the fuzzy matcher
        /// returns. Empty text keeps every entry.
        /// </summary>
        private void ApplySearch()
        {
            if (trees != null)
            {
                Dictionary<FTCircuit, SymbolEntry> search_list = new Dictionary<FTCircuit, SymbolEntry>(20000);
                string    search      = TextBoxSearch.Text;
                if (search == null || search.Length < 1)
                {
                    search = null;
                }
                List<SymbolEntry> items = new List<SymbolEntry>();
                foreach (List<SymbolEntry> lst in lists)
                {
                    items.AddRange(lst);
                }
                if (search != null)
                {
                    // Example: "coil relay" with fuzzy search on gives the terms "COIL" and
                    // "RELAY", and an entry must contain both; with it off, the entry must contain
                    // "COIL RELAY".
                    bool fuzzy = CheckBoxFuzzySearch.Checked && search.Length > 2;
                    List<string> search_items = new List<string>();
                    search = search.Trim().ToUpperInvariant();
                    if (fuzzy)
                    {
                        string[] items2 = search.Split(new char[] { ' ', ';', ',', '\t', '-', '.', '*' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string s in items2)
                        {
                            if (s.Length > 0 && !search_items.Contains(s))
                            {
                                search_items.Add(s);
                            }
                        }
                    }
                    else
                    {
                        search_items.Add(search);
                    }
                    string[][] fuzz    = null;
                    if (known_words   != null && fuzzy)
                    {
                        // fuzz[i] holds the alternatives for search_items[i]. i advances for every
                        // word, so the two stay aligned.
                        fuzz         = fuzzy_matcher._f174e_(known_words, search_items.ToArray(), 100);
                    }
                    int i       = 0;
                    foreach (string search2 in search_items)
                    {
                        if (search2.Length > 0)
                        {
                            List<string> search_terms = new List<string>();
                            search_terms.Add(search2);
                            if (fuzz != null)
                            {
                                if (fuzz[i] != null)
                                {
                                    if (fuzz[i].Length > 0)
                                    {
                                        foreach (string s in fuzz[i])
                                        {
                                            // The first four characters of each alternative are
                                            // dropped, and an alternative equal to the word itself
                                            // is not added twice.
                                            string s2 = s.Substring(4);
                                            if (s2 != search2)
                                            {
                                                search_terms.Add(s2);
                                            }
                                        }
                                    }
                                }
                            }
                            List<SymbolEntry> new_items = new List<SymbolEntry>(2000);
                            foreach (SymbolEntry thiss in items)
                            {
                                string[] ss     = search_terms.ToArray();
                                if (ContainsText(ss, thiss.display_text) || ContainsText(ss, thiss.sym_name))
                                {
                                    new_items.Add(thiss);
                                }
                            }
                            // The survivors replace items, so each later word only searches what
                            // earlier words left.
                            items = new_items;
                        }
                        i++;
                    }
                }
                foreach (SymbolEntry thiss in items)
                {
                    search_list.Add(thiss.circ, thiss);
                }
                LabelCount.Text = items.Count.ToString();
                ListBoxSymbols.SuspendLayout();
                ListBoxSymbols.Items.Clear();
                items.Sort(new SymbolEntryComparer());
                ListBoxSymbols.Items.AddRange(new System.Collections.ArrayList(items).ToArray());
                // The first match is selected so the preview shows it; with no matches the list
                // stays empty and UpdatePreview clears the preview.
                if (items.Count > 0)
                {
                    ListBoxSymbols.SelectedIndex = 0;
                }
                ListBoxSymbols.ResumeLayout();
                FillTreeView(search_list);
                UpdatePreview();
            }
        }

        /// <summary>
        /// Every edit of the text reruns the full search.
        /// </summary>
        private void TextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            ApplySearch();
        }

        /// <summary>
        /// The fuzzy option only changes results when there is text, so an empty box triggers no
        /// refill.
        /// </summary>
        private void CheckBoxFuzzySearch_CheckedChanged(object sender, EventArgs e)
        {
            if (TextBoxSearch.Text != null && TextBoxSearch.Text.Length > 0)
            {
                ApplySearch();
            }
        }

        /// <summary>
        /// Pushes the node's entry into the list only for selections the user makes in the focused
        /// tree. Folder nodes have no Tag, and a null SelectedNode throws into the empty catch.
        /// </summary>
        private void TreeViewSymbols_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (TreeViewSymbols.SelectedNode.Tag != null && TreeViewSymbols.Focused)
                {
                    SymbolEntry thiss = (SymbolEntry)TreeViewSymbols.SelectedNode.Tag;
                    ListBoxSymbols.SelectedItem    = thiss;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Accepts only when a circuit node is selected, taking the list's selection, which
        /// AfterSelect has already set from that node.
        /// </summary>
        private void TreeViewSymbols_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (TreeViewSymbols.SelectedNode.Tag != null && TreeViewSymbols.Focused)
                {
                    ListBoxSymbols_MouseDoubleClick(sender, e);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores the original descriptions on the shared circuit objects, so translated text
        /// does not outlast the dialog; this runs however the form is closed, Cancel included.
        /// </summary>
        private void FindCtrlSymbol_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                foreach (FTCircuit circ in translated_descriptions.Keys)
                {
                    circ.description = translated_descriptions[circ];
                }
            }
            catch
            {
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-find-symbol");
        }

        /// <summary>
        /// Sets Cancel before opening the help topic so the event's default handling does not also
        /// run.
        /// </summary>
        private void FindCtrlSymbol_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Releases the fuzzy matcher, which is created together with this form instance.
        /// </summary>
        private void FindCtrlSymbol_FormClosed(object sender, FormClosedEventArgs e)
        {
            fuzzy_matcher.Dispose();
        }
    }
}
