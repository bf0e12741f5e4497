using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace HTMLBooksCtrl
{
    public partial class HTMLBooks : UserControl
    {
        /// <summary>
        /// Names of ribbon elements in the menu configuration. TranslateMenu and RibbonEvent give
        /// them browser meanings: Undo and Redo walk the history, SimulationBack and
        /// SimulationStart step through the tree, SimulationReset returns to the start page of the
        /// book, and the zoom items call the host's zoom delegate.
        /// </summary>
        private const string barButtonItemUndo = "barButtonItemUndo";
        private const string barButtonItemRedo = "barButtonItemRedo";
        private const string barButtonItemSimulationReset = "barButtonItemSimulationReset";
        private const string barButtonItemSimulationBack = "barButtonItemSimulationBack";
        private const string barButtonItemSimulationStart = "barButtonItemSimulationStart";
        private const string barButtonItemZoom100 = "barButtonItemZoom100";
        private const string barButtonItemZoomIn = "barButtonItemZoomIn";
        private const string barButtonItemZoomOut = "barButtonItemZoomOut";
        private const string ribbonCheckShowDidacticsExplanations = "ribbonCheckShowDidacticsExplanations";

        public static object WriteLock = new object();
        /// <summary>
        /// Maps each data-id found in a page's title attributes to that page's file path.
        /// find_nodes fills it while the tree is built, and GoToHelp, SelectBooks and init_toolbar
        /// use it to resolve help ids; a later page with the same id overwrites an earlier one.
        /// </summary>
        private Dictionary<string, string> _FileList = new Dictionary<string, string>();

        /// <summary>
        /// Search text of the last ApplyFilter call without its leading '!';
        /// selected_help_breadcrumbs shows it on the result page, and each filter resets it to
        /// empty.
        /// </summary>
        private string _Hilite = "";
        /// <summary>
        /// Words that process_html marks in every page loaded afterwards; ApplyFilter fills it with
        /// the matched index words, and editing the search text clears it.
        /// </summary>
        private HashSet<string> _Hilite_Dict = new HashSet<string>();
        /// <summary>
        /// When not null, a book only enters the tree if the first data-id of its top page is in
        /// this set (checked in find_nodes).
        /// </summary>
        private HashSet<string> _BookIds;

        /// <summary>
        /// Address of the page currently shown, as reported by DoClick or set when a page is loaded
        /// there; for a search result page it starts with FileSearch.
        /// </summary>
        private string Url = string.Empty;
        private bool _bShowBooks = true;
        /// <summary>
        /// Help id or file name passed to Setup; init_toolbar replaces it with the file name it
        /// resolves to.
        /// </summary>
        private string _HelpFile = string.Empty;
        /// <summary>
        /// File name prefix of the current book up to and including the first underscore, for
        /// example "p3_"; HTMLPath builds the start page of the book from it.
        /// </summary>
        private string _BookTitle;
        private GalriVia.PackedBinary _HTMLBinary;
        /// <summary>
        /// Maps a page's file name without extension to its breadcrumb title, with parent titles
        /// joined by " &gt; ". find_nodes fills it, and ApplyFilter uses it for the link texts of
        /// the search result page.
        /// </summary>
        private Dictionary<string, string> NavigationPath = new Dictionary<string, string>();
        private string _HTMLPath;
        /// <summary>
        /// Contents of the include*.inc files of the packed binary in numeric order, so the
        /// placeholder %INCn% in a page is replaced by entry n.
        /// </summary>
        private byte[][] _includes;
        private RenlaRix.RibbonAndStatusBar m_ribbon;

        private const string FileSearch = "file:///search_";
        private const string FileSearch2 = "file:///search%20";

        /// <summary>
        /// Host callback for the zoom ribbon buttons: RibbonEvent passes 0 to reset, 1 to zoom in
        /// and -1 to zoom out.
        /// </summary>
        public delegate double SetZoomDirectionDelegate(int zoom_direction);
        private SetZoomDirectionDelegate m_SetZoomDirection;

        public delegate void UpdateMenuDelegate();
        private UpdateMenuDelegate m_update_menu;

        public delegate bool CanSwitchWebPageDelegate(string url);
        /// <summary>
        /// Host veto consulted before the tree selection or the history moves to another page. The
        /// default accepts every address, and Setup only replaces it when given a non-null
        /// delegate.
        /// </summary>
        private CanSwitchWebPageDelegate m_CanSwitchWebPage = CanSwitchWebPage;

        private static bool CanSwitchWebPage(string url)
        {
            return true;
        }

        /// <summary>
        /// Receives the processed HTML text together with the address the viewer should report for
        /// it.
        /// </summary>
        public delegate void LoadHTMLDelegate(string html, string url);
        private LoadHTMLDelegate LoadHTML;

        public delegate void LoadUrlDelegate(string url);
        private LoadUrlDelegate LoadUrl;

        public bool ShowDidacticsExplanations { get; set; } = true;

        /// <summary>
        /// While true, BeforeSelect cancels every tree selection, and the start-page and history
        /// methods leave the tree alone. DoClick resets it when the user follows a search address
        /// or an in-page anchor.
        /// </summary>
        public bool InTreeState { get; set; }

        public bool inTree
        {
            get
            {
                return InTreeState;
            }
            set
            {
                InTreeState = value;
            }
        }

        public HTMLBooks()
        {
            InitializeComponent();
            // Search stays disabled until the background index finishes with at least one word
            // (see backgroundWorker1_RunWorkerCompleted).
            searchButton.Enabled = false;
        }

        /// <summary>
        /// Reads SelectedNode through Invoke, so GetNextNode and HTMLTreeView_AfterSelect get the
        /// value on the control's thread even when they run on another thread.
        /// </summary>
        private TreeNode _selected_tree_node
        {
            get
            {
                return (TreeNode)HTMLTreeView.Invoke((Func<TreeNode>)delegate { return HTMLTreeView.SelectedNode; });
            }
        }

        private string HTMLPath
        {
            get
            {
                // Start page of the current book: for _HTMLPath "C:\help" and _BookTitle "p3_"
                // this yields "C:\help\p3_1.html".
                return Path.Combine(_HTMLPath, _BookTitle) + "1.html";
            }
        }

        public string selected_url
        {
            get
            {
                return Url;
            }
        }

        /// <summary>
        /// Reads the head of the current page from the packed binary and returns its &lt;title&gt;
        /// text. Without a packed binary, or on any failure, the result is null.
        /// </summary>
        public string selected_page_title
        {
            get
            {
                try
                {
                    if (_HTMLBinary != null)
                    {
                        // GetReader returns the page bytes here, so this call uses the byte[]
                        // overload of GetHTMLInfo.
                        HTMLInfo info = GetHTMLInfo(_HTMLBinary.GetReader(Url));
                        if (info != null) 
                        { 
                            return info.title; 
                        }
                    }
                }
                catch { }
                return null;
            }
        }

        /// <summary>
        /// Returns the first data-id of the current page. A page whose title has no data-ids still
        /// yields one entry, because splitting an empty string gives [""], so the result is then an
        /// empty string rather than null.
        /// </summary>
        public string selected_page_linkedid
        {
            get
            {
                try
                {
                    if (_HTMLBinary != null)
                    {
                        HTMLInfo info = GetHTMLInfo(_HTMLBinary.GetReader(Url));
                        if (info != null && info.linked != null)
                        {
                            return info.linked[0];
                        }
                    }
                }
                catch { }
                return null;
            }
        }

        /// <summary>
        /// Free width to the right of the widest visible node. For a client width of 237 and a
        /// widest top node ending at 150, FindMaxVisibleNodeWidth gives 154 and the result is 83;
        /// the result turns negative when the nodes are wider than the view.
        /// </summary>
        public int GetTreeViewLeft()
        {
            int max_width = FindMaxVisibleNodeWidth(HTMLTreeView.Nodes);
            return HTMLTreeView.ClientRectangle.Width - max_width;
        }

        /// <summary>
        /// On the search result page this returns "&lt;translated label&gt;: &lt;search text&gt;".
        /// Otherwise it joins at most three levels with " : " (the root, the parent and the
        /// selected node). For a chain A &gt; B &gt; C &gt; D with D selected the text is "A : C :
        /// D"; when the parent is the root it is "A : B"; a selected root gives just "A".
        /// </summary>
        public string selected_help_breadcrumbs
        {
            get
            {
                if (Url.StartsWith(FileSearch) && !string.IsNullOrEmpty(_Hilite))
                {
                    return string.Format("{0}: {1}", GalriVia.SharedResources.TransProg("~SearchResult"), _Hilite);
                }
                else if (this.HTMLTreeView.SelectedNode != null)
                {
                    TreeNode selected = this.HTMLTreeView.SelectedNode;
                    TreeNode root = selected;
                    while (root.Parent != null)
                    {
                        root = root.Parent;
                    }
                    TreeNode parent = selected.Parent;
                    string text = selected.Text;

                    if (parent != null)
                    {
                        text = parent.Text + " : " + text;
                    }
                    if (selected != root && parent != root)
                    {
                        text = root.Text + " : " + text;
                    }
                    return text;
                }
                return null;
            }
        }

        public bool IsSearchFocused
        {
            get
            {
                return SearchTextBox.Focused;
            }
        }

        /// <summary>
        /// Same test as IsSearchFocused: one text box serves as both search and filter field.
        /// </summary>
        public bool IsFilterFocused
        {
            get
            {
                return SearchTextBox.Focused;
            }
        }

        private string GetAbsoluteUrl(string link) {
            if (_HTMLBinary != null)
            {
                string url = System.IO.Path.Combine("C:\\dummy", System.IO.Path.GetFileName(link));
                if (link.StartsWith("file:///"))
                {
                    url = "file:///" + url;
                }
                return url;
            }
            return link;
        }

        /// <summary>
        /// With an id, this opens the page recorded for it in _FileList and uses the id itself as
        /// the anchor, so id "12" opens that file at "#12"; an unknown id returns false. Without an
        /// id it opens the start page of the current book. Any exception makes it return false.
        /// </summary>
        public bool GoToHelp(string help_index = null)
        {
            try
            {
                if (!string.IsNullOrEmpty(help_index))
                {
                    if (_FileList.ContainsKey(help_index))
                    {
                        NavigateTo(_FileList[help_index], help_index);
                        return true;
                    }
                }
                else
                {
                    NavigateTo(HTMLPath, add_history: true);
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Switches the current book to the given prefix and opens its start page; for "p2_" that
        /// is p2_1.html in the help folder.
        /// </summary>
        public bool CloseHelp(string book)
        {
            try
            {
                _BookTitle = book;
                NavigateTo(HTMLPath, add_history: true);
                return true;
            }
            catch { } 
            return false;
        }

        /// <summary>
        /// Compares two addresses ignoring case and the fragment, so "a.html#x" and "A.HTML" are
        /// equal. A '#' at position 0 is kept, and an empty or null address equals nothing, not
        /// even another empty one.
        /// </summary>
        internal static bool url_equal(string url1, string url2)
        {
            string process_url(string url)
            {
                url = url.ToUpper();
                int i = url.LastIndexOf("#");
                if (i > 0) {
                    url = url.Substring(0, i);
                }
                return url;
            }
            if (string.IsNullOrEmpty(url1) || string.IsNullOrEmpty(url2)) {
                return false;
            }
            return process_url(url1) == process_url(url2);
        }

        /// <summary>
        /// Visited addresses, oldest first. Entries are page paths, possibly with an anchor, or for
        /// search results the search address, a tab and the full result HTML, so NavigateTo can
        /// show the result again without searching.
        /// </summary>
        private List<string> history = new List<string>();
        /// <summary>
        /// Index of the current history entry, -1 while the history is empty; entries after it form
        /// the forward list.
        /// </summary>
        private int history_offset = -1;

        /// <summary>
        /// Handles a navigation reported by the viewer. It returns true for addresses it leaves to
        /// the caller (http, mailto, PDF, other files, or when an exception occurs) and false when
        /// it handled the address itself or wants it ignored. An address equal to Url apart from
        /// the fragment only counts as an anchor jump.
        /// </summary>
        public bool DoClick(string new_URL)
        {
            try
            {
                if (!url_equal(Url, new_URL)) 
                {                    
                    if (new_URL.Contains("devtools:"))
                    {
                        // next URL is DevTools, do nothing, it is safe to stay on current controls of page.
                        return false;
                    }
                    else if (new_URL.StartsWith(FileSearch))
                    {
                        //update URL
                        this.Url = new_URL;
                        inTree = false;
                        return false;
                    }
                    else if (new_URL.StartsWith(FileSearch2))
                    {
                        ApplyFilter(System.Web.HttpUtility.UrlDecode(new_URL.Substring(FileSearch2.Length)));
                        inTree = false;
                        return false;
                    }
                    else if (new_URL.ToLower().StartsWith("http") || new_URL.ToLower().StartsWith("mailto"))
                    {
                        // next URL is HTTP, do nothing, it is safe to stay on current controls of page.
                        return true;
                    }
                    else if (new_URL.ToLower().EndsWith(".pdf"))
                    {
                        // next URL is PDF, do nothing, it is safe to stay on current controls of page.
                        return true;
                    }
                    else
                    {
                        string book_path = Path.GetFullPath(new_URL.Replace("file:///", ""));
                        int i = book_path.IndexOf('#');
                        if (i > 0) {
                            book_path = book_path.Substring(0, i);
                        }

                        if (_HTMLBinary != null)
                        {
                            try
                            {
                                // A new history entry is added only when the part from the last
                                // backslash differs from the current entry's, so the same file
                                // reached through another folder adds nothing. When an entry has
                                // no backslash, Substring(-1) throws, and the catch skips
                                // recording while the page still loads.
                                if (history_offset < 0 || book_path.Substring(book_path.LastIndexOf('\\')) != history[history_offset].Substring(history[history_offset].LastIndexOf('\\')))
                                {
                                    // remove "forward" entries when navigate to new page.
                                    if (history.Count > history_offset) {
                                        // With three entries and offset 0 (after going back
                                        // twice), entries 1 and 2 are dropped and the new one
                                        // becomes index 1. With an empty history (offset -1) the
                                        // removed range is empty.
                                        history.RemoveRange(history_offset + 1, history.Count - history_offset - 1);
                                    }
                                    history.Add(book_path);
                                    history_offset++;
                                }
                            }
                            catch { }                            

                            // The packed binary is searched by bare file name with .html as
                            // extension; a missing page leaves Url and the viewer unchanged.
                            string[] lines = _HTMLBinary.GetFile(Path.ChangeExtension(Path.GetFileName(book_path), "html"));
                            if (lines != null)
                            {
                                Url = new_URL;
                                // Url keeps the address as clicked, while the viewer gets it
                                // rebased onto C:\dummy by GetAbsoluteUrl.
                                LoadHTML(process_html(lines, _Hilite_Dict, _includes, ShowDidacticsExplanations), GetAbsoluteUrl(Url));
                            }
                        }
                        else if (new_URL.StartsWith("file:///C:/dummy/"))
                        {
                            Url = new_URL;
                            Url = Url.Replace("\\", "/");
                            LoadUrl(Url);
                        }
                        else
                        {
                            // next URL is file, do nothing, it is safe to stay on current controls of page.
                            return true;
                        }

                        // select the correct node in the tree
                        TreeNode node = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, book_path);
                        // When no tree node matches, the page is loaded directly. If the path was
                        // recorded above, NavigateTo's own history check matches it and adds no
                        // second entry.
                        if (node == null) {
                            NavigateTo(book_path);
                        }
                        if (node != null) {
                            // Selecting the node raises BeforeSelect and AfterSelect, and
                            // AfterSelect loads the node's page through NavigateTo.
                            HTMLTreeView.Invoke((MethodInvoker)delegate
                            {
                                HTMLTreeView.SelectedNode = node;
                            });
                        }
                    }
                }
                else
                {
                    // you clicked on a link to annother part (<a href="#...")
                    inTree = false;
                }
                // Passing true when the address has a fragment makes updateMenu select the tree
                // node of the current page again.
                updateMenu(Url.Contains("#"));
                return false;
            }
            catch { }
            return true;
        }

        public string ProcessLink(string file_name) {
            if (!file_name.StartsWith("file:///")) {
                file_name = "file:///" + file_name;
            }
            return file_name.Replace("\\", "/");
        }

        /// <summary>
        /// Joins the page lines and rewrites them in stages whose order matters. Elements that must
        /// not be highlighted are swapped for markers, video sources are redirected, search words
        /// are wrapped in links, the markers are put back, include placeholders are expanded, and
        /// the explanation style is injected. Returns null if anything outside the inner try blocks
        /// throws.
        /// </summary>
        private static string process_html(string[] lines, HashSet<string> hilite_words, byte[][] includes, bool show_didactics_explanations)
        {
            try
            {
                string result = string.Join("\n", lines);
                Dictionary<string, string> entries_dict = new Dictionary<string, string>();
                if (hilite_words != null && hilite_words.Count > 0)
                {
                    // Protection step, needed only when there are words to highlight. For each
                    // pair, the first occurrence of the element up to and including its closing
                    // text is cut out and replaced by a marker "\tTAG<n>\t" remembered in
                    // entries_dict; "x<head>..</head>y" gets its head replaced by "\tTAG0\t". The
                    // tabs on both sides keep the word regex below from matching beside the marker
                    // and keep "\tTAG1\t" from matching inside "\tTAG10\t".
                    int tag_sequence_number = 0;
                    string tag_prefix = "\tTAG";
                    foreach (string preprocess_html_text in new string[] { "<head:</head>", "<script:</script>", "<title:</title>", @"<button:/<button>", "<svg:</svg>", "<img:/>", "<input:/>", "<path:/>", "<line:/>", "<rect:/>", "<polyline:/>", "<g:</g>" })
                    {
                        while (true)
                        {
                            // Each entry gives the opening text and the closing text separated by
                            // ':'; "<img:/>" covers an img element up to the first "/>" after it.
                            string[] text = preprocess_html_text.Split(':');
                            string opening_tag = text[0];
                            string closing_tag = text[1];

                            int opening_tag_index = result.IndexOf(opening_tag);
                            // The closing text is searched only from the opening position onward
                            // and then shifted back to an index in the whole string.
                            int closing_tag_index = opening_tag_index < 0 ? -1 : result.Substring(opening_tag_index).IndexOf(closing_tag);
                            if (closing_tag_index > 0)
                            {
                                closing_tag_index += opening_tag_index;
                            }
                            // A pair stops at the first occurrence that fails: no opening text
                            // after position 0, no closing text after it, or a span that already
                            // contains a marker, as when a <g> group encloses a path replaced
                            // earlier. The replaced occurrence is gone, so the next IndexOf finds
                            // the following one.
                            if (!(opening_tag_index > 0 && closing_tag_index > opening_tag_index && !result.Substring(opening_tag_index, closing_tag_index - opening_tag_index).Contains(tag_prefix)))
                            {
                                break;
                            }

                            string tag = result.Substring(opening_tag_index, closing_tag_index - opening_tag_index + closing_tag.Length);
                            result = result.Remove(opening_tag_index, closing_tag_index - opening_tag_index + closing_tag.Length);
                            string tag_marker = string.Format("{0}{1}\t", tag_prefix, tag_sequence_number);
                            result = result.Insert(opening_tag_index, tag_marker);

                            entries_dict[tag_marker] = tag;
                            tag_sequence_number++;
                        }
                    }
                }

                //replace the videofiles with the correct path
                if (result.Contains("video"))
                {
                    // Video sources written as "video/x.webm" are pointed at the video folder of the
                    // html folder, with backslashes turned into forward slashes for the URL.
                    result = System.Text.RegularExpressions.Regex.Replace(result, "src=\"video/(?<path>.*?\\.webm)\"", "src=\"" + Path.Combine(GalriVia.SharedResources.HtmlDirectory, "video").Replace("\\", "/") + @"/${path}""");

                    // Only the first element with class educational-video is checked. When its
                    // source file does not exist on disk, the first <video>…</video> block is
                    // replaced by a translated notice; without a match the group value is empty
                    // and nothing changes.
                    try
                    {
                        System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(result, "\"educational-video\"\\s+src=\"(?<path>.*?)\"");
                        if (match.Groups != null && match.Groups["path"].Value != null)
                        {
                            string path = match.Groups["path"].Value;
                            if (!string.IsNullOrEmpty(path) && !File.Exists(path))
                            {
                                int begin = result.IndexOf("<video");
                                int end = result.IndexOf("</video>");
                                if (begin > 0 && end > begin)
                                {
                                    result = result.Substring(0, begin) + "<p class=\"educational-video\">" + GalriVia.SharedResources.TransProg("~MessageVideosAreNotInstalled") + "</p>" + result.Substring(end + "</video>".Length);
                                }
                            }
                        }
                    }
                    catch { }
                }

                if (hilite_words != null && hilite_words.Count > 0)
                {
                    try
                    {
                        string _Hilite1 = result;
                        List<string> wordlist = new List<string>();
                        string upperresult = _Hilite1.ToUpper();
                        // Only words that occur somewhere in the page, ignoring case, take part.
                        // They are ordered longest first, so a longer word such as "VALVES" is
                        // handled before a shorter word it contains, such as "VALVE".
                        foreach (string word in hilite_words.ToList())
                        {
                            if (upperresult.Contains(word.ToUpper()))
                            {
                                wordlist.Add(word);
                            }
                        }
                        wordlist.Sort((a, b) => b.Length - a.Length); // Sort descending
                        foreach (string word in wordlist)
                        {
                            // Guard step: each occurrence inside a tag, between '<' and '>' with
                            // no '%' between them, is wrapped in percent signs, so <a
                            // title="Valve"> becomes <a title="%Valve%">. The match regex below
                            // refuses a word next to '%', so attribute text is never turned into a
                            // link.
                            _Hilite1 = System.Text.RegularExpressions.Regex.Replace(_Hilite1, "(?<m1><[^%>]*?)(?<m2>" + word + ")(?<m3>[^%<]*?>)", "${m1}%${m2}%${m3}",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        }

                        //Search for keyword matches
                        Dictionary<string, string> verbatim_dict = new Dictionary<string, string>();
                        Dictionary<string, string> replacement_dict = new Dictionary<string, string>();
                        int n = 0;
                        foreach (string word in wordlist)
                        {
                            //4a. Make sure set up candidates are marked with a TAG preventing further matches in the same part
                            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(_Hilite1, "(?<m1>[^%\t])(?<match>" + word + ")(?<m3>[^%\t])", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                            {
                                // Each match keeps one character of context on both sides, and
                                // that context text is the key. Once all matches of this word are
                                // collected, its markers " \tMATCH<n>\t " go into the page, so a
                                // shorter word later in the list cannot match there: the tab
                                // beside a marker is excluded as context. Equal context strings
                                // share one key and keep the last number.
                                if (m.Success)
                                {
                                    string sMatch = m.Groups["m1"].ToString() + m.Groups["match"].ToString() + m.Groups["m3"].ToString();
                                    verbatim_dict[sMatch] = " \tMATCH" + n.ToString() + "\t ";
                                    replacement_dict[sMatch] = m.Groups["m1"]?.ToString() + "<mark class=\"searchmatch\"><a href=\"file:///search !" + word + "\">" + m.Groups["match"]?.ToString() + "</a></mark>" + m.Groups["m3"]?.ToString();
                                    n++;
                                }
                            }
                            // All markers collected so far are applied again for each word; keys
                            // already replaced are no longer in the page, so only the new ones
                            // change it.
                            foreach (string key in verbatim_dict.Keys)
                            {
                                _Hilite1 = _Hilite1.Replace(key, verbatim_dict[key]);
                            }
                        }

                        //4b. Remove other preventing %-signs
                        foreach (string word in wordlist)
                        {
                            // Removes the percent guards that the loop above put inside tags, so tag
                            // contents return to their original text.
                            _Hilite1 = System.Text.RegularExpressions.Regex.Replace(_Hilite1, "%(?<match>" + word + ")%", "${match}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        }

                        //5. Mark the TAGs
                        //5a. Sort dictionary to avoid "premature" replacements in strings
                        List<string> keylist = new List<string>(verbatim_dict.Keys);
                        keylist.Sort((a, b) => b.Length - a.Length); // Sort descending
                        //5b. Do the replacements
                        foreach (string key in keylist)
                        {
                            // Markers are swapped for their links; the tab and space after the
                            // number keep " \tMATCH1\t " from matching inside " \tMATCH10\t ".
                            _Hilite1 = _Hilite1.Replace(verbatim_dict[key], replacement_dict[key]);
                        }

                        // A failure anywhere in this block keeps the unhighlighted text, because
                        // result is replaced only at this point.
                        result = _Hilite1;
                    }
                    catch { }
                }

                // Puts the protected elements back. This has to come before the </head>
                // replacement below, because the head was swapped for a marker while highlighting
                // ran.
                if (entries_dict.Count > 0)
                {
                    foreach (string key in entries_dict.Keys)
                    {
                        result = result.Replace(key, entries_dict[key]);
                    }
                }

                // replace all included "binary" files placeholders (%INCxxx%) by the real content.
                try
                {
                    // "%INC3%" is replaced by the decoded text of _includes[3], all occurrences at
                    // once, and the search starts over, so includes that contain further
                    // placeholders get expanded too. A placeholder at position 0 ends the loop. A
                    // missing closing '%' or a non-numeric index throws, and the text expanded so
                    // far is kept.
                    string INC = "%INC";
                    while (true)
                    {
                        int i1 = result.IndexOf(INC);
                        if (i1 <= 0)
                            break;
                        int i2 = i1 + INC.Length;
                        int i3 = result.Substring(i2).IndexOf("%");
                        int i = int.Parse(result.Substring(i2, i3));
                        string content = GalriVia.PackedBinary.GetString(includes[i]);
                        result = result.Replace(INC + i.ToString() + "%", content);
                    }
                }
                catch { }

                // hide simulator explanations if not allowed
                if (!show_didactics_explanations) 
                {
                    // Hides the elements of both explanation classes; visibility hidden keeps the
                    // space they take in the layout.
                    result = result.Replace("</head>", "<style>.didaentry-description,.didaentry-comment { visibility: hidden; }</style></head>");
                }

                return result;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Returns to the start page of the current book, unless the host vetoes it or inTree is
        /// set. When the start page has a tree node, that node is selected and AfterSelect loads
        /// it; otherwise the file is loaded directly.
        /// </summary>
        public void NavigatePathBack()
        {
            TreeNode newnode;
            if (m_CanSwitchWebPage == null || m_CanSwitchWebPage(HTMLPath))
            {
                if (!this.inTree)
                {
                    newnode = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, HTMLPath);
                    if (newnode != null)
                    {
                        if (HTMLTreeView.InvokeRequired)
                        {
                            HTMLTreeView.Invoke((MethodInvoker)delegate
                            {
                                HTMLTreeView.SelectedNode = newnode;
                            });
                            return;
                        }
                        HTMLTreeView.SelectedNode = newnode;
                        return;
                    }
                    NavigateTo(HTMLPath);
                }
            }
        }

        public void NavigateTo(string file, bool add_history)
        {
            // Passes no separate anchor; an anchor inside file is still split off by the main
            // overload.
            NavigateTo(file, null, add_history);
        }

        /// <summary>
        /// set up a new HTML file for displaying in the HTML viewer of this HTMLCtrl control. 
        /// NOTE: inEvent is reset to false, so you can do normal navigation afterwards.
        /// </summary>
        public void NavigateTo(string file, string anchor = null, bool add_history = true)
        {
            // While inEvent is true, tlb_ItemCheck ignores check changes, so the book check below
            // only sets the mark, without inserting nodes or restarting the index.
            inEvent = true;
            try
            {
                // A history entry of a search page holds the address, a tab and the stored result
                // HTML, which is shown again through process_html with the current highlight
                // words. Any other address with this prefix loads nothing.
                if (file.StartsWith(FileSearch))
                {
                    string[] parts = file.Split('\t');
                    if (parts.Length == 2 && parts[1].StartsWith("<!DOCTYPE html>"))
                    {
                        LoadHTML(process_html(new string[] { parts[1] }, _Hilite_Dict, _includes, ShowDidacticsExplanations), parts[0]);
                    }
                    updateMenu(false);
                    return;
                }

                // With an explicit anchor the address gets "#anchor" appended. Otherwise an anchor
                // inside file is split off, so "p1_2.html#x" loads p1_2.html and reports it with
                // "#x".
                string nav_url = file;
                if (!string.IsNullOrEmpty(anchor)) {
                    nav_url += "#" + anchor;
                }
                else
                {
                    int i = file.IndexOf('#');
                    if (i > 0) {
                        anchor = file.Substring(i + 1);
                        file = file.Substring(0, i);
                    }
                }

                if (add_history)
                {
                    // The file without anchor is compared with the current entry, which may have
                    // been stored with one.
                    if (history_offset < 0 || file != history[history_offset])
                    {
                        // remove "forward" entries when navigate to new page.
                        if (history.Count > history_offset) {
                            history.RemoveRange(history_offset + 1, history.Count - history_offset - 1);
                        }
                        history.Add(nav_url);
                        history_offset++;
                    }
                }

                string[] lines = null;
                if (_HTMLBinary != null)
                {
                    // The packed binary is searched by file name only, while from disk the full
                    // path is read; a missing file leaves lines null, so nothing is loaded.
                    lines = _HTMLBinary.GetFile(Path.GetFileName(file));
                }
                else if (File.Exists(file))
                {
                    lines = File.ReadAllLines(file);
                }

                try
                {
                    // Checks the book of the loaded page in the list. Item prefixes run up to and
                    // including the first underscore, so "p1_" matches "p1_4" but not "p12_4". A
                    // tag without an underscore gives an empty prefix, which every name starts
                    // with.
                    string sec = Path.GetFileNameWithoutExtension(file);
                    int index = 0;
                    foreach (var item in tlb.Items)
                    {
                        string book_prefix = Path.GetFileNameWithoutExtension((string)((TLB)item)._node.Tag);
                        book_prefix = book_prefix.Substring(0, book_prefix.IndexOf('_') + 1);
                        if (sec.StartsWith(book_prefix))
                        {
                            // SetItemChecked goes through Invoke onto the list's thread.
                            tlb.Invoke((MethodInvoker)delegate
                            {
                                tlb.SetItemChecked(index, true);
                            });
                            break;
                        }
                        index++;
                    }
                }
                catch { }

                if (lines != null)
                {
                    LoadHTML(process_html(lines, _Hilite_Dict, _includes, ShowDidacticsExplanations), GetAbsoluteUrl(nav_url));
                }

                updateMenu(false);
            }
            catch { }
            finally
            {
                // inEvent is cleared even when loading throws, so later check changes in the book
                // list are handled again.
                inEvent = false;
            }
        }

        /// <summary>
        /// With only_check_enable it only reports whether an earlier entry exists; updateMenu uses
        /// this to enable the back button. Otherwise it asks the host, and when inTree is false it
        /// moves the offset back one and shows that entry: through its tree node if one matches,
        /// else by NavigateTo without recording history. It returns true whenever an earlier entry
        /// exists, even when the host or inTree blocks the move.
        /// </summary>
        public bool NavigateHistoryBackward(bool only_check_enable = false)
        {
            TreeNode node;
            if (history_offset > 0)
            {
                if (!only_check_enable)
                {
                    if (m_CanSwitchWebPage(history[history_offset - 1]))
                    {
                        try
                        {
                            if (!this.inTree)
                            {
                                node = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, history[--history_offset]);
                                if (node != null)
                                {
                                    if (HTMLTreeView.InvokeRequired)
                                    {
                                        HTMLTreeView.Invoke((MethodInvoker)delegate
                                        {
                                            HTMLTreeView.SelectedNode = node;
                                        });
                                    }
                                    else
                                    {
                                        HTMLTreeView.SelectedNode = node;
                                    }
                                }
                                else
                                {
                                    NavigateTo(history[history_offset], false);
                                }
                            }
                        }
                        catch { }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of NavigateHistoryBackward for the entry after history_offset; the offset only
        /// advances when the move is carried out.
        /// </summary>
        public bool NavigateHistoryForward(bool only_check_enable = false)
        {
            TreeNode node;
            if (history_offset < history.Count - 1)
            {
                if (!only_check_enable)
                {
                    if (m_CanSwitchWebPage(history[history_offset + 1]))
                    {
                        try
                        {
                            if (!this.inTree)
                            {
                                node = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, history[++history_offset]);
                                if (node != null)
                                {
                                    if (HTMLTreeView.InvokeRequired)
                                    {
                                        HTMLTreeView.Invoke((MethodInvoker)delegate
                                        {
                                            HTMLTreeView.SelectedNode = node;
                                        });
                                    }
                                    else
                                    {
                                        HTMLTreeView.SelectedNode = node;
                                    }
                                }
                                else
                                {
                                    NavigateTo(history[history_offset], false);
                                }
                            }
                        }
                        catch { }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Next node in depth-first order: the first child if there is one, else the next sibling,
        /// else the next sibling of the nearest ancestor that has one. Returns null at the last
        /// node of the tree or when nothing is selected.
        /// </summary>
        private TreeNode GetNextNode()
        {
            try
            {
                TreeNode node = _selected_tree_node;
                if (node != null)
                {
                    if (node.Nodes != null && node.Nodes.Count > 0)
                    {
                        return node.FirstNode;
                    }
                    if (node.NextNode != null)
                    {
                        return node.NextNode;
                    }
                    if (node.Parent != null)
                    {
                        node = node.Parent;
                        while (node.NextNode == null && node.Parent != null)
                        {
                            node = node.Parent;
                        }
                        if (node.NextNode != null)
                        {
                            return node.NextNode;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Selecting the node loads its page through AfterSelect; with only_check_enable the method
        /// only reports whether a next node exists.
        /// </summary>
        public bool SelectNextTreeViewTreeNode(bool only_check_enable = false)
        {
            TreeNode node;
            try
            {
                node = GetNextNode();
                if (node != null)
                {
                    if (!only_check_enable)
                    {
                        if (HTMLTreeView.InvokeRequired)
                        {
                            HTMLTreeView.Invoke((MethodInvoker)delegate
                            {
                                HTMLTreeView.SelectedNode = node;
                            });
                        }
                        else
                        {
                            HTMLTreeView.SelectedNode = node;
                        }
                    }
                    return true;
                }
            }
            catch{}
            return false;
        }

        /// <summary>
        /// Reverse of GetNextNode: the deepest last descendant of the previous sibling when that
        /// sibling has children, else the previous sibling itself, else the parent. Returns null at
        /// the first root node.
        /// </summary>
        private TreeNode GetPrevNode()
        {
            try
            {
                TreeNode node = (TreeNode)HTMLTreeView.Invoke((Func<TreeNode>)delegate { return HTMLTreeView.SelectedNode; });
                if (node != null)
                {
                    if (node.PrevNode != null && node.PrevNode.Nodes != null && node.PrevNode.Nodes.Count > 0)
                    {
                        node = node.PrevNode.LastNode;
                        while (node.Nodes != null && node.Nodes.Count > 0)
                        {
                            node = node.LastNode;
                        }
                        return node;
                    }
                    if (node.PrevNode != null)
                    {
                        return node.PrevNode;
                    }
                    if (node.Parent != null)
                    {
                        return node.Parent;
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Works like SelectNextTreeViewTreeNode, but sets SelectedNode directly instead of through
        /// Invoke.
        /// </summary>
        public bool SelectPrevTreeViewTreeNode(bool only_check_enable = false)
        {
            TreeNode node;
            try
            {
                node = GetPrevNode();
                if (node != null)
                {
                    if (!only_check_enable)
                    {
                        HTMLTreeView.SelectedNode = node;
                    }
                    return true;
                }
            }
            catch{}
            return false;
        }

        /// <summary>
        /// Largest Bounds.Right over the nodes and, recursively, their children, capped at 600 and
        /// then increased by 4. Each recursion level adds its own 4: a root ending at 150 with a
        /// child ending at 200 gets 204 from the child call and returns 208 in all. Any exception
        /// yields 100.
        /// </summary>
        public static int FindMaxVisibleNodeWidth(TreeNodeCollection nodes)
        {
            try
            {
                int max_width = 0;
                if (nodes != null)
                {
                    foreach (TreeNode node in nodes)
                    {
                        Rectangle rect = node.Bounds;
                        if (rect.Right > max_width)
                        {
                            rect = node.Bounds;
                            max_width = rect.Right;
                        }
                    }

                    foreach (TreeNode node in nodes) 
                    {
                        if (node.Nodes != null)
                        {
                            int child = FindMaxVisibleNodeWidth(node.Nodes);
                            if (child > max_width)
                            {
                                max_width = child;
                            }
                        }
                    }
                }

                if (max_width > 600)
                {
                    max_width = 600;
                }
                return max_width + 4;
            }
            catch{}
            return 100;
        }

        /// <summary>
        /// Above a display scale of 1.02 the tree icons are scaled: with a factor of 1.5 the 16×16
        /// icons become 24×24, and ImageSize takes the size of the last scaled image. Then the book
        /// list is sized, or its row hidden when books are not shown, and the search index build
        /// starts.
        /// </summary>
        private void HTMLBooks_Load(object sender, EventArgs e)
        {
            if (GalriVia.SharedResources.dpi_scale > 1.02)
            {
                int width = 16;
                int height = 16;
                ImageList scaled_images = new ImageList();
                foreach (Bitmap image in HTMLTreeView.ImageList.Images)
                {
                    GalriVia.SizeD size = new GalriVia.SizeD(image.Width * GalriVia.SharedResources.dpi_scale, image.Height * GalriVia.SharedResources.dpi_scale);
                    Bitmap scaled = new Bitmap(image, size.ToSize());
                    scaled_images.Images.Add(scaled);
                    width = scaled.Width;
                    height = scaled.Height;
                }
                scaled_images.ImageSize = new Size(width, height);
                HTMLTreeView.ImageList = scaled_images;
            }
            if (!_bShowBooks)
            {
                tlb.Visible = false;
                // The list is invisible, so its AutoSize row shrinks and the tree row, sized at
                // 100 percent, takes the space.
                tableLayoutPanel1.RowStyles[tableLayoutPanel1.GetRow(tlb)].SizeType = SizeType.AutoSize;
            }
            else
            {
                // PreferredHeight covers all items; the top margin is added because the list sits
                // in its cell with a 3-pixel top margin.
                tlb.Height = tlb.PreferredHeight + tlb.Margin.Top;
            }
            this.SuspendLayout();
            try
            {
                // A running build is cancelled rather than started twice; RunWorkerCompleted
                // restarts it after the cancellation.
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch { }
            this.ResumeLayout();
        }

        /// <summary>
        /// Checks the list items of the given books. Each entry may be a help id, resolved to its
        /// page's file name through _FileList, or a name; it matches the first list item whose
        /// prefix up to the first underscore starts the name. Checking raises tlb_ItemCheck, which
        /// inserts and selects the book's top node, so the previous selection is restored
        /// afterwards.
        /// </summary>
        public void SelectBooks(List<string> books)
        {
            try
            {
                TreeNode selected = HTMLTreeView.SelectedNode;
                foreach (string book in books)
                {
                    string name = book;
                    if (_FileList.ContainsKey(book))
                    {
                        name = Path.GetFileNameWithoutExtension(_FileList[book]);
                        if (string.IsNullOrEmpty(name))
                        {
                            name = book;
                        }
                    }
                    int index = 0;
                    foreach (object item in tlb.Items)
                    {
                        string book_prefix = Path.GetFileNameWithoutExtension((string)((TLB)item)._node.Tag);
                        book_prefix = book_prefix.Substring(0, book_prefix.IndexOf('_') + 1);
                        if (name.StartsWith(book_prefix))
                        {
                            tlb.Invoke((MethodInvoker)delegate
                            {
                                tlb.SetItemChecked(index, true);
                            });
                            break;
                        }
                        index++;
                    }
                }
                if (selected != null)
                {
                    HTMLTreeView.SelectedNode = selected;
                }
            }
            catch { }
        }

        /// <summary>
        /// Index keys are upper case, so the search text is trimmed and upper-cased before
        /// filtering.
        /// </summary>
        private void searchButton_Click(object sender, EventArgs e)
        {
            try
            {
                string sFilter = SearchTextBox.Text.Trim().ToUpperInvariant();
                ApplyFilter(sFilter);
            }
            catch{}
        }

        /// <summary>
        /// Appends one paragraph of the result page. Bold and Italic become &lt;strong&gt; and
        /// &lt;i&gt;, while other styles such as Underline add nothing. With link "search !VALVE"
        /// and Bold the line is &lt;p&gt;&lt;a class="see" href="search
        /// !VALVE"&gt;&lt;strong&gt;VALVE&lt;/strong&gt;&lt;/a&gt;&lt;/p&gt;.
        /// </summary>
        private void FilterResult(List<string> list, string text, string link, FontStyle style)
        {
            try
            {
                if ((style & FontStyle.Bold) == FontStyle.Bold)
                {
                    text = "<strong>" + text + "</strong>";
                }
                if ((style & FontStyle.Italic) == FontStyle.Italic)
                {
                    text = "<i>" + text + "</i>";
                }

                string html;
                if (string.IsNullOrEmpty(link))
                {
                    html = "<p>" + text + "</p>\n";
                }
                else
                {
                    html = "<p><a class=\"see\" href=\"" + link + "\">" + text + "</a></p>\n";
                }

                list.Add(html);
            }
            catch { }
        }

        /// <summary>
        /// Builds a search result page from the word index and shows it. A leading '!' takes the
        /// words exactly as given; otherwise the words and all index keys go to
        /// GalriVia.SimpleSpellChecker.CheckEX and its returned lines are used. The page is
        /// search.html with %RESULT% replaced; it is recorded in history and loaded, and the
        /// matched words become the highlight set for pages opened later. An empty filter only
        /// clears the highlighting.
        /// </summary>
        private void ApplyFilter(string filter)
        {
            try
            {
                _Hilite_Dict.Clear();
                this._Hilite = "";
                if (!string.IsNullOrEmpty(filter))
                {
                    bool computed = true;
                    if (filter.StartsWith("!"))
                    {
                        computed = false;
                    }
                    this._Hilite = filter.TrimStart(new char[] { '!' });

                    if (wbt_occurrences == null)
                    {
                        // When the background build has not produced an index yet, it is built
                        // here, with the calling thread waiting for the work items.
                        wbt_occurrences = GetSpellIndex(null);
                    }

                    GalriVia.SimpleSpellChecker ssc = new GalriVia.SimpleSpellChecker();
                    string[][] json = null;

                    string[] dictionaryKeys = wbt_occurrences.Keys.ToArray();
                    if (dictionaryKeys != null)
                    {
                        List<string> givenWords = new List<string>();
                        // Words are split on spaces and common punctuation and kept once each, in
                        // typing order: "VALVE, PUMP VALVE" gives VALVE and PUMP.
                        foreach (string given in filter.Split(new char[] { '!', ' ', ';', ',', '\t', '-', '.', '*' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (given.Length > 0 && !givenWords.Contains(given))
                            {
                                givenWords.Add(given);
                            }
                        }

                        if (computed)
                        {
                            json = ssc.CheckEX(dictionaryKeys, givenWords.ToArray(), 100);
                        }
                        else
                        {
                            json = new string[givenWords.Count][];
                            int i = 0;
                            foreach (string given in givenWords)
                            {
                                // Exact mode builds one line per word in the form "100 <word>", so
                                // Substring(4) below returns the word unchanged.
                                json[i++] = new string[] { "100 " + given };
                            }
                        }

                        if (json != null && json.Length > 0)
                        {
                            string html = "";
                            // The result template is search.html in the help folder on disk, else
                            // the same path in the packed binary.
                            string html_file = Path.Combine(_HTMLPath, "search.html");
                            if (File.Exists(html_file))
                            {
                                html = File.ReadAllText(html_file);
                            }
                            else
                            {
                                byte[] bin_html = _HTMLBinary.GetReader(html_file);
                                if (bin_html != null)
                                {
                                    html = System.Text.Encoding.UTF8.GetString(bin_html);
                                }
                            }

                            List<string> list = new List<string>();
                            bool found = false;
                            for (int i = 0; i < json.Length; i++)
                            {
                                foreach (string line in json[i])
                                {
                                    // Each line holds four characters before the word; the word
                                    // joins the highlight set, where duplicates are ignored.
                                    string word = line.Substring(4);

                                    _Hilite_Dict.Add(word);

                                    List<string> links = wbt_occurrences.ContainsKey(word) ? wbt_occurrences[word] : null;
                                    FilterResult(list, word, "search !" + word, FontStyle.Bold | FontStyle.Underline);
                                    found = true;

                                    // No pages gives a no-match note; more than 90 pages, or the
                                    // single entry "-", gives a too-many-matches note instead of a
                                    // list.
                                    if (links == null || links.Count < 1)
                                    {
                                        FilterResult(list, GalriVia.SharedResources.TransProg("~MessageNoSearchMatches"), null, FontStyle.Italic);
                                    }
                                    else if (links.Count > 90 || (links.Count == 1 && links[0] == "-"))
                                    {
                                        FilterResult(list, GalriVia.SharedResources.TransProg("~MessageTooManySearchMatches"), null, FontStyle.Italic);
                                    }
                                    else
                                    {
                                        foreach (string filename in links)
                                        {
                                            string sec = Path.GetFileNameWithoutExtension(filename);
                                        
                                            // The link text is the breadcrumb title from
                                            // NavigationPath when the section is known, else the
                                            // file path.
                                            string name = NavigationPath.ContainsKey(sec) ? NavigationPath[sec] : filename;
                                            FilterResult(list, name, GetAbsoluteUrl(filename), FontStyle.Underline);                                            
                                        }
                                    }
                                }
                            }
                            if (!found)
                            {
                                FilterResult(list, GalriVia.SharedResources.TransProg("~MessageNoSearchMatches"), null, FontStyle.Italic);
                            }

                            // write the result and navigate to the result page
                            html = html.Replace("%RESULT%", string.Join("\n", list));

                            string search_anchor = FileSearch + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(filter)) + ".html";
                            {
                                if (history.Count > history_offset)
                                {
                                    history.RemoveRange(history_offset + 1, history.Count - history_offset - 1);
                                }
                                // History keeps the result HTML after a tab, so Back and Forward
                                // show it again through NavigateTo without searching.
                                history.Add(search_anchor + "\t" + html);
                                history_offset++;

                                updateMenu(false);
                                LoadHTML(html, search_anchor);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Keys of the books now in the tree: the first three characters of each top node's file
        /// name, for example "p1_" for p1_.html and "p12" for p12_.html. FindHelpFiles appends
        /// "*.html" to the key.
        /// </summary>
        private string[] get_wbt_books()
        {
            List<string> result = new List<string>();
            try
            {
                foreach (TreeNode _node in this.HTMLTreeView.Nodes)
                {
                    string key = (string)_node.Tag;
                    result.Add(Path.GetFileNameWithoutExtension(key).Substring(0, 3));
                }
            }
            catch { }
            return result.ToArray();
        }

        /// <summary>
        /// Builds the word index of all books in the tree with one thread-pool work item per book,
        /// then merges the per-book dictionaries into one that maps an upper-case word to the files
        /// containing it. The calling thread waits for the event of every work item. Returns null
        /// when the wait fails or the worker asks for cancellation, which the DoWork handler turns
        /// into a restart.
        /// </summary>
        private Dictionary<string, List<string>> GetSpellIndex(System.ComponentModel.BackgroundWorker worker)
        {
            Dictionary<string, List<string>> wbt = new Dictionary<string, List<string>>();
            try
            {
                string[] books = get_wbt_books(); // is thread unsafe!
                if (books != null && books.Length > 0)
                {
                    THREAD_ARGS[] thread_args = new THREAD_ARGS[books.Length];

                    // populate parameters for each thead
                    for (int count = 0; count < books.Length; count++)
                    {
                        THREAD_ARGS thread_arg = new THREAD_ARGS();
                        thread_args[count] = thread_arg;
                        thread_arg.Path = _HTMLPath;
                        thread_arg.Binary = _HTMLBinary;
                        thread_arg.Book = books[count];
                        thread_arg.Worker = worker;
                        thread_arg.SpellIndexResult = null;
                    }

                    // Execute a new task for each thread
                    AutoResetEvent[] are = new AutoResetEvent[thread_args.Length];
                    int counter = 0;
                    foreach (THREAD_ARGS thread_arg in thread_args)
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(thread_worker), thread_arg);
                        are[counter++] = thread_arg.Are;
                    }
                    try
                    {
                        // Every work item sets its event on each of its exit paths, otherwise this
                        // wait would not return.
                        WaitHandle.WaitAll(are);
                    }
                    catch{ return null; }

                    if (worker != null)
                    {
                        if (worker.CancellationPending)
                        {
                            return null;
                        }
                    }

                    // Consolidate results from each task
                    wbt = thread_args[0].SpellIndexResult;
                    // A word found in several books gets its file lists appended in book order;
                    // the first book's dictionary is reused as the result.
                    for (int i = 1; i < thread_args.Length; i++)
                    {
                        Dictionary<string, List<string>> list1 = thread_args[i].SpellIndexResult;
                        if (list1 != null)
                        {
                            foreach (string key in list1.Keys)
                            {
                                if (wbt.ContainsKey(key))
                                {
                                    wbt[key].AddRange(list1[key]);
                                }
                                else
                                {
                                    wbt.Add(key, list1[key]);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return wbt;
        }

        /// <summary>
        /// Input and output of one book's work item; thread_worker sets Are when it finishes, fails
        /// or stops for cancellation.
        /// </summary>
        private class THREAD_ARGS
        {
            public GalriVia.PackedBinary Binary;
            public string Path;
            public string Book;
            public System.ComponentModel.BackgroundWorker Worker;
            public Dictionary<string, List<string>> SpellIndexResult;
            public AutoResetEvent Are = new AutoResetEvent(false);
        }

        /// <summary>
        /// Indexes one book. For each file it takes the lines from the one containing "&lt;body" to
        /// the one containing "&lt;/body", replaces tags with spaces and splits on the delimiter
        /// characters. Words of 3 to 63 characters are upper-cased and recorded once per file, so
        /// "&lt;p&gt;Valve (2/2)&lt;/p&gt;" yields VALVE only, "2" being too short.
        /// </summary>
        private static void thread_worker(object TreadArgs)
        {
            THREAD_ARGS thread_arg = (THREAD_ARGS)TreadArgs;
            try
            {
                Dictionary<string, List<string>> wbt = new Dictionary<string, List<string>>();
                char[] delimiterChars = " \t,.-()[]{}<>!\"'#*?%/~=+;|".ToCharArray(); // HTML tag

                string[] files = FindHelpFiles(thread_arg.Path, thread_arg.Binary, thread_arg.Book);
                // With a packed binary all files of the book come in one call, indexed by
                // position; otherwise each file is read from disk inside the loop.
                string[][] data = thread_arg.Binary != null ? thread_arg.Binary.GetFile(files) : null;
                System.Text.StringBuilder
                    sb = new System.Text.StringBuilder();
                for (int i = 0; i < files.Length; i++)
                {
                    string file = files[i];
                    string[] lines = data != null ? data[i] : File.ReadAllLines(file);
                    // Checked once per file, so a cancellation takes effect after the current
                    // file, and the partial result is not stored.
                    if (thread_arg.Worker != null && thread_arg.Worker.CancellationPending)
                    {
                        thread_arg.Are.Set();
                        return;
                    }
                    if (lines != null && lines.Length > 0)
                    {
                        sb.Clear();
                        bool inbody = false;
                        foreach (string line in lines)
                        {
                            if (line.Contains("<body"))
                            {
                                inbody = true;
                            }
                            if (inbody)
                            {
                                // Lines are joined with spaces so that words at line ends stay
                                // apart.
                                sb.Append(line.Replace(Environment.NewLine, " ")).Append(' ');
                                if (line.Contains("</body"))
                                {
                                    break;
                                }
                            }
                        }
                        string content = sb.ToString();

                        HashSet<string> _words = new HashSet<string>();
                        // Tags become spaces before splitting, so text on both sides of a tag does
                        // not join into one word.
                        foreach (string str in System.Text.RegularExpressions.Regex.Replace(content, "<.*?>", " ").Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (str.Length > 2 && str.Length < 64)
                            {
                                _words.Add(str.ToUpper());
                            }
                        }

                        foreach (string key in _words)
                        {
                            if (wbt.ContainsKey(key))
                            {
                                wbt[key].Add(file);
                            }
                            else
                            {
                                wbt.Add(key, new List<string>() { file });
                            }
                        }
                    }
                }

                thread_arg.SpellIndexResult = wbt;
            }
            catch
            {
                // A failed book stores null, and GetSpellIndex skips null results of all books
                // after the first.
                thread_arg.SpellIndexResult = null;
            }
            thread_arg.Are.Set(); // feed the thread_arg.Are waitcounter in the ThreadPool
        }

        /// <summary>
        /// Runs on the worker thread; a null index marks the run as cancelled, so
        /// RunWorkerCompleted starts it again.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            wbt_occurrences = GetSpellIndex(backgroundWorker1);
            if (wbt_occurrences == null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A cancelled run, whether from CancelAsync after a book change or from a null index,
        /// starts again so the index matches the current books. A finished run enables search only
        /// when the index holds at least one word.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
            else
            {
                 searchButton.Enabled = wbt_occurrences != null && wbt_occurrences.Count > 0;
            }
        }

        /// <summary>
        /// Enter starts the search; marking the key handled keeps the text box from processing it
        /// further.
        /// </summary>
        private void searchtextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                searchButton_Click(searchButton, new System.EventArgs());
            }
        }

        /// <summary>
        /// Editing the search text drops the highlight words, so pages opened afterwards stay
        /// unmarked until the next search.
        /// </summary>
        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            this._Hilite_Dict.Clear();
        }

        #region DevExpress Ribbon Control event handler
        /// <summary>
        /// Reads the ribbon configuration from a gzip-compressed manifest resource. At most
        /// 2,000,000 decompressed bytes are read, and the first three are dropped before decoding
        /// as UTF-8. Returns null when the resource is missing or reading fails.
        /// </summary>
        private static string get_xml_menu()
        {
            string result = null;
            try
            {
                using (Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("HTMLBooksCtrl.ribbon_config.FluidSIM.MenuConfigBrowser.xml.db"))
                {
                    if (stream != null)
                    {
                        using (System.IO.Compression.GZipStream zs = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress))
                        {
                            if (zs != null)
                            {
                                using (BinaryReader br = new BinaryReader(zs))
                                {
                                    if (br != null)
                                    {
                                        byte[] data = br.ReadBytes(2000000);
                                        result = System.Text.Encoding.UTF8.GetString(data, 3, data.Length - 3);
                                        // remove the "show didactics explanation" button, because it is not used in the Help.
                                        result = result.Replace("<ribbon-button-link parent-name=\"" + ribbonCheckShowDidacticsExplanations + "\" />", "");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Does nothing until InitMenu has built the ribbon.
        /// </summary>
        public void TranslateMenu()
        {
            try
            {
                if (m_ribbon == null || m_ribbon.Ribbon == null)
                    return;

                // note: only the first level of menu items are necessary to be translated
                Dictionary<string, string> dictionary_translate_ribbon = new Dictionary<string, string>()
                {
                    { barButtonItemSimulationReset, GalriVia.SharedResources.TransProg("~BrowserStartPage") },
                    { barButtonItemUndo, GalriVia.SharedResources.TransProg("~BrowserNavigateBackward") },
                    { barButtonItemRedo, GalriVia.SharedResources.TransProg("~BrowserNavigateForward") },
                    { barButtonItemSimulationBack, GalriVia.SharedResources.TransProg("~ButtonPrevious") },
                    { barButtonItemSimulationStart, GalriVia.SharedResources.TransProg("~ButtonNext") },

                    { barButtonItemZoom100, GalriVia.SharedResources.TransProg("~MenuItemViewNoZoom") },
                    { barButtonItemZoomIn, GalriVia.SharedResources.TransProg("~MenuItemViewZoomIn") },
                    { barButtonItemZoomOut, GalriVia.SharedResources.TransProg("~MenuItemViewZoomOut") },

                    { ribbonCheckShowDidacticsExplanations, GalriVia.SharedResources.TransProg("~MenuItemViewShowExplanations") }
                };
                m_ribbon.Translate(dictionary_translate_ribbon);
            }
            catch { }
        }

        /// <summary>
        /// Builds the ribbon from the embedded configuration, docks it at the top of the given
        /// panel and routes its clicks to RibbonEvent. Without a readable configuration m_ribbon
        /// stays null, and TranslateMenu and updateMenu leave the ribbon alone.
        /// </summary>
        public void InitMenu(Panel DrawPanel)
        {
            RenlaRix.RibbonConverter.ReadRibbonControl(HTMLBooks.get_xml_menu(), out m_ribbon);
            if (m_ribbon != null)
            {
                int pos = -1;
                m_ribbon.AddRibbonToControls(DrawPanel.Controls, pos);

                m_ribbon.Ribbon.Dock = DockStyle.Top;

                m_ribbon.RibbonEvent += new EventHandler<RenlaRix.RibbonEventArgs>(RibbonEvent);

                TranslateMenu();
            }
        }

        /// <summary>
        /// A name ending in "QAT" belongs to the quick-access copy of a button and is handled like
        /// the original: "barButtonItemUndoQAT" acts as barButtonItemUndo. The zoom items call the
        /// host delegate with 0, 1 or -1, and without that delegate the exception is swallowed.
        /// </summary>
        private void RibbonEvent(object sender, RenlaRix.RibbonEventArgs e)
        {
            try
            {
                string s = e.ItemName;
                if (s.EndsWith("QAT")) { s = s.Substring(0, s.Length - 3); }

                if (s == HTMLBooks.barButtonItemSimulationReset)
                {
                    NavigatePathBack();
                }
                if (s == HTMLBooks.barButtonItemUndo)
                {
                    NavigateHistoryBackward();
                }
                if (s == HTMLBooks.barButtonItemRedo)
                {
                    NavigateHistoryForward();
                }
                if (s == HTMLBooks.barButtonItemSimulationBack)
                {
                    SelectPrevTreeViewTreeNode();
                }
                if (s == HTMLBooks.barButtonItemSimulationStart)
                {
                    SelectNextTreeViewTreeNode();
                }
                if (s == HTMLBooks.barButtonItemZoom100)
                {
                    m_SetZoomDirection(0);
                }
                if (s == HTMLBooks.barButtonItemZoomIn)
                {
                    m_SetZoomDirection(1);
                }
                if (s == HTMLBooks.barButtonItemZoomOut)
                {
                    m_SetZoomDirection(-1);
                }
                if (s == HTMLBooks.ribbonCheckShowDidacticsExplanations)
                {
                    // toggle didactics explanations
                    ShowDidacticsExplanations = !ShowDidacticsExplanations;
                    // This is the only way to refresh the explanation state. 
                    NavigateTo(Url, null, true);
                }
            }
            catch{}
        }
        #endregion

        #region Ribbon event handler

        /// <summary>
        /// Calls the host's menu callback, then enables the four navigation buttons by running the
        /// navigation methods in check-only mode. With update_tree_view set and inTree false, it
        /// selects the tree node of Url, which raises AfterSelect.
        /// </summary>
        public void updateMenu(bool update_tree_view = false)
        {
            try
            {
                if (m_update_menu != null)
                {
                    m_update_menu();
                }

                if (m_ribbon != null) //HTML Help standalone
                {
                    // The ribbon object itself serves as the lock for these updates.
                    lock (m_ribbon)
                    {
                        m_ribbon.GetRibbonElement(barButtonItemUndo).Enabled = NavigateHistoryBackward(true);
                        m_ribbon.GetRibbonElement(barButtonItemRedo).Enabled = NavigateHistoryForward(true);
                        m_ribbon.GetRibbonElement(barButtonItemSimulationBack).Enabled = SelectPrevTreeViewTreeNode(true);
                        m_ribbon.GetRibbonElement(barButtonItemSimulationStart).Enabled = SelectNextTreeViewTreeNode(true);
                    }
                    m_ribbon.Ribbon.Refresh();
                }

                if (!inTree && update_tree_view) // select an other node in the tree (expand the treeview)
                {
                    // explicit select the current node  (expand the treeview)
                    if (HTMLTreeView.InvokeRequired)
                    {
                        HTMLTreeView.Invoke((MethodInvoker)delegate
                        {
                            HTMLTreeView.SelectedNode = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, Url);
                        });
                    }
                    else
                    {
                        HTMLTreeView.SelectedNode = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, Url);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Collapsing a branch selects the node of the current page again through updateMenu(true).
        /// </summary>
        private void treeViewHelp_AfterCollapse(object sender, EventArgs e)
        {
            updateMenu(true);
        }

        private void toolStripMenuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectAllBooks(true);
        }

        private void toolStripMenuItemInvertSelection_Click(object sender, EventArgs e)
        {
            SelectAllBooks(false);
        }

        /// <summary>
        /// With select_all true every book is checked; with false each check mark is inverted. The
        /// tree is rebuilt from the checked items in list order, with inEvent set so that
        /// tlb_ItemCheck does not insert nodes one at a time, and the index is rebuilt afterwards.
        /// </summary>
        private void SelectAllBooks(bool select_all)
        {
            inEvent = true;
            tlb.SuspendLayout();
            HTMLTreeView.BeginUpdate();
            try
            {
                HTMLTreeView.Nodes.Clear();
                tlb.SelectedIndex = -1;
                for (int i = 0; i < tlb.Items.Count; i++)
                {
                    tlb.SetItemChecked(i, select_all || !tlb.GetItemChecked(i));
                    if (tlb.GetItemChecked(i))
                    {
                        TLB item = (TLB)tlb.Items[i];
                        HTMLTreeView.Nodes.Add(item._node);
                    }
                }
            }
            catch { }
            HTMLTreeView.EndUpdate();
            tlb.ResumeLayout();
            inEvent = false;

            try
            {
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// Set by NavigateTo and SelectAllBooks while they change check marks themselves;
        /// tlb_ItemCheck returns at once while it is true.
        /// </summary>
        private bool inEvent = false;

        /// <summary>
        /// The menu texts are stored as "~" keys and are translated each time the menu opens.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GalriVia.SharedResources.TranslateControls(contextMenuStrip1.Items);
        }

        #endregion

        /// <summary>
        /// Reads only the first 1024 bytes, removes line breaks and looks for a &lt;title&gt;
        /// element. From its attributes it takes the contains-animation="true" and
        /// contains-video="true" flags and splits data-ids on spaces, tabs, commas and semicolons:
        /// &lt;title data-ids="12 34"&gt;Valves&lt;/title&gt; gives title "Valves" and linked
        /// ["12", "34"]. A title outside the first 1024 bytes is not found, and the title stays
        /// empty.
        /// </summary>
        private static HTMLInfo GetHTMLInfo(BinaryReader br)
        {
            HTMLInfo info = new HTMLInfo();
            try
            {
                byte[] head = br.ReadBytes(1024);
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(System.Text.Encoding.UTF8.GetString(head).Replace("\n", "").Replace("\r", ""), "<title(?<flags>.*?)>\\s*(?<title>.*?)\\s*<\\/title>");
                if (match.Groups["title"] != null)
                {
                    info.title = match.Groups["title"].ToString();
                }
                if (match.Groups["flags"] != null)
                {
                    string flags = match.Groups["flags"].ToString();
                    if (flags.Contains("contains-animation=\"true\""))
                    {
                        info.contains_animation = true;
                    }
                    if (flags.Contains("contains-video=\"true\""))
                    {
                        info.contains_video = true;
                    }
                    match = System.Text.RegularExpressions.Regex.Match(flags, "data-ids=\"(?<ids>.*?)\"");
                    if (match.Groups["ids"] != null)
                    {
                        info.linked = match.Groups["ids"].ToString().Split(" \t,;".ToCharArray());
                    }
                }
            }
            catch { }
            return info;
        }

        /// <summary>
        /// Null data gives an empty HTMLInfo instead of an exception.
        /// </summary>
        public static HTMLInfo GetHTMLInfo(byte[] bin_data)
        {
            try
            {
                if (bin_data != null)
                {
                    using (MemoryStream ms = new MemoryStream(bin_data))
                    {
                        return GetHTMLInfo(ms);
                    }
                }
            }
            catch { }
            return new HTMLInfo();
        }

        /// <summary>
        /// When the file cannot be opened, the file name itself becomes the title.
        /// </summary>
        public static HTMLInfo GetHTMLInfo(string filename)
        {
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    return GetHTMLInfo(fs);
                }
            }
            catch { }
            return new HTMLInfo(filename);
        }

        /// <summary>
        /// Fields read from a page head; title starts empty and linked starts as an empty array.
        /// </summary>
        public class HTMLInfo
        {
            public bool contains_animation;
            public bool contains_video;
            public string title = string.Empty;
            public string[] linked = new string[0];
            public HTMLInfo(string t)
            {
                title = t;
            }
            public HTMLInfo() {}
        }

        /// <summary>
        /// The BinaryReader closes the stream when it is disposed, so the stream cannot be read
        /// afterwards; failures return an empty HTMLInfo.
        /// </summary>
        public static HTMLInfo GetHTMLInfo(Stream fs)
        {
            HTMLInfo info = new HTMLInfo();
            try
            {
                try
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        info = GetHTMLInfo(br); // HTML-File
                    }
                }
                catch { }
                return info;
            }
            catch { }
            return info;
        }

        /// <summary>
        /// Lists the files matching search followed by "*.html" in the packed binary or the folder
        /// and sorts them with GalriVia.FTCompare.NaturalComparer. find_nodes depends on this order
        /// placing a page before the pages whose names extend it. Returns null when listing fails.
        /// </summary>
        public static string[] FindHelpFiles(string path, GalriVia.PackedBinary _Object, string search)
        {
            try
            {
                string[] result = _Object != null ? _Object.GetFiles(path, search + "*.html") : Directory.GetFiles(path, search + "*.html");
                System.Array.Sort(result, delegate(string a, string b)
                {
                    return GalriVia.FTCompare.NaturalComparer.Compare(a, b);
                });
                return result;
            }
            catch{}
            return null;
        }

        /// <summary>
        /// iterate the files list array recursively.
        /// each level of underscore forms a recursive level.
        /// </summary>
        private static TreeNode find_nodes(int root, HashSet<string> book_ids, string[] files, byte[][] data, ref int index, GalriVia.PackedBinary Object, Dictionary<string, string> _FileList, Dictionary<string, string> wbt_index)
        {
            // At level 1 the first file becomes the node, and every following file in the list
            // becomes its descendant, since all "p1_…" names split into at least two parts. Deeper
            // calls stop at a file with no more underscore parts than their own level: p1_.html,
            // p1_1.html, p1_1_1.html, p1_2.html give p1_ holding p1_1 (which holds p1_1_1) and
            // p1_2.
            TreeNode node = new TreeNode();
            try
            {
                HTMLInfo info;
                if (Object != null)
                {
                    info = GetHTMLInfo(data[index]);
                }
                else
                {
                    info = GetHTMLInfo(files[index]);
                }
                // At book level, a top page whose first data-id is not in book_ids excludes the
                // book, and AddToTreeView stops at the null.
                if (book_ids != null && root == 1 && book_ids.Contains(info.linked[0]) == false)
                {
                    return null;
                }

                if (string.IsNullOrEmpty(info.title) == false)
                {
                    node.Text = info.title.Trim();
                }
                else
                {
                    node.Text = Path.GetFileNameWithoutExtension(files[index]);
                }

                string sec = Path.GetFileNameWithoutExtension(files[index]);
                // The parent section is the name without its last "_part", so "p1_2_3" gets
                // "<title of p1_2> > <own title>" when p1_2 has been seen before.
                wbt_index[sec] = node.Text;
                {
                    int indexByte = sec.LastIndexOf("_");
                    if (indexByte > 0)
                    {
                        string parent = sec.Substring(0, indexByte);
                        if (wbt_index.ContainsKey(parent))
                        {
                            wbt_index[sec] = wbt_index[parent] + " > " + wbt_index[sec];
                        }
                    }
                }

                if (info.linked != null && info.linked.Length > 0)
                {
                    foreach (string str in info.linked)
                    {
                        _FileList[str] = files[index];
                    }
                }

                // The node's Tag is the file path, which UpdateSelectedNodeHelp and AfterSelect
                // use; index moves on to the next file here.
                node.Tag = files[index++];

                // bild up the tree structure
                List<TreeNode> list = new List<TreeNode>();
                while (index < files.Length)
                {
                    string[] tokens = Path.GetFileNameWithoutExtension(files[index]).Split(new char[] { '_' });
                    if (tokens.Length <= root)
                        break;
                    // resursive call to build the tree from the root
                    list.Add(find_nodes(tokens.Length, book_ids, files, data, ref index, Object, _FileList, wbt_index));
                }
                // Nodes with children get icons 0 and 1, leaves with animation or video get 4 and
                // 5, and other leaves get 2 and 3; the second of each pair is shown while the node
                // is selected.
                if (list.Count > 0)
                {
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 1;
                    node.Nodes.AddRange(list.ToArray());
                }
                else
                {
                    if (info != null && (info.contains_animation || info.contains_video))
                    {
                        node.ImageIndex = 4;
                        node.SelectedImageIndex = 5;
                    }
                    else
                    {
                        node.ImageIndex = 2;
                        node.SelectedImageIndex = 3;
                    }
                }
            }
            catch { }
            return node;
        }

        /// <summary>
        /// Maps every data-id of all files starting with "p" to its file without building a tree; a
        /// later file overwrites an earlier one. Returns null on failure.
        /// </summary>
        public static Dictionary<string, string> GetHelpMapping(string path, GalriVia.PackedBinary Object, HashSet<string> book_ids)
        {
            try
            {
                Dictionary<string, string> helpMapping = new Dictionary<string, string>();

                string[] files = FindHelpFiles(path, Object, "p");
                if (Object != null)
                {
                    byte[][] data = Object.GetMultipleHTMLFiles(files);
                    for (int i = 0; i < files.Length; i++)
                    {
                        HTMLInfo info = GetHTMLInfo(data[i]);
                        if (info != null && info.linked != null && info.linked.Length > 0)
                        {
                            foreach (string str in info.linked)
                            {
                                helpMapping[str] = files[i];
                            }
                        }
                    }
                }
                else
                {
                    foreach (string file in files)
                    {
                        HTMLInfo info;
                        if (Object != null)
                        {
                            info = GetHTMLInfo(Object.GetReader(file));
                        }
                        else
                        {
                            info = GetHTMLInfo(file);
                        }
                        if (info != null && info.linked != null && info.linked.Length > 0)
                        {
                            foreach (string str in info.linked)
                            {
                                helpMapping[str] = file;
                            }
                        }
                    }
                }
                return helpMapping;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Builds one top node per book number from 1 to 15 out of the files "p&lt;n&gt;_*.html";
        /// the underscore keeps book 1 from also taking the files of books 10 to 15. Each top node
        /// is expanded, and when tv is given the finished list replaces all its nodes. The same
        /// pass fills _FileList and wbt_index.
        /// </summary>
        public static bool AddToTreeView(System.Windows.Forms.TreeView tv, string path, GalriVia.PackedBinary Object, HashSet<string> book_ids, Dictionary<string, string> _FileList, Dictionary<string, string> wbt_index)
        {
            try
            {
                List<TreeNode> list = new List<TreeNode>();
                for (int i = 1; i < 16; i++) 
                {
                    string[] files = FindHelpFiles(path, Object, "p" + i.ToString() + "_");
                    byte[][] data = Object != null ? Object.GetMultipleHTMLFiles(files) : null;
                    if (files != null)
                    {
                        int index = 0;
                        while (index < files.Length)
                        {
                            TreeNode root = find_nodes(1, book_ids, files, data, ref index, Object, _FileList, wbt_index);
                            if (root == null)
                            {
                                break;
                            }
                            list.Add(root);
                            root.Expand();
                        }
                    }
                }
                if (tv != null)
                {
                    tv.SuspendLayout();
                    tv.Nodes.Clear();
                    tv.Nodes.AddRange(list.ToArray());
                    tv.ResumeLayout();
                }
                return true;
            }
            catch { }
            return false;
        }

        public static TreeNode UpdateSelectedNodeHelp(TreeNodeCollection nodes, string path)
        {
            try
            {
                if (path.Contains(FileSearch))
                    return null;
                string filename = Path.GetFileNameWithoutExtension(path);
                if (nodes != null)
                {
                    foreach (TreeNode node in nodes)
                    {
                        if (node.Tag is string)
                        {
                            string path_node = (string)node.Tag;
                            if (string.Compare(path_node, path, true) == 0)
                            {
                                return node;
                            }
                            else if (string.Compare(Path.GetFileNameWithoutExtension(path_node), filename, true) == 0)
                            {
                                return node;
                            }
                        }
                    }
                    foreach (TreeNode node in nodes)
                    {
                        if (node.Nodes != null)
                        {
                            TreeNode s = UpdateSelectedNodeHelp(node.Nodes, path);
                            if (s != null)
                            {
                                return s;
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Runs before the check mark changes. A newly checked book's top node is inserted before
        /// the first top node with a higher number from get_index and then selected, which loads
        /// its page; an unchecked book's node is removed. The index is then rebuilt, except when
        /// the node was already in the tree.
        /// </summary>
        private void tlb_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (inEvent)
                return;

            try
            {
                searchButton.Enabled = false; // will be activated in acive work done
                // e.NewValue is the new desired state of the check mark.
                if (e.NewValue == CheckState.Checked)
                {
                    // find the correct position for assembling the nodes
                    int pos = 0;
                    TLB item = (TLB)tlb.Items[e.Index];
                    string file2 = (string)item._node.Tag;
                    foreach (TreeNode node in HTMLTreeView.Nodes)
                    {
                        if (node == item._node)
                            return;
                        string file1 = node.Tag as string;
                        if (file1 != null && get_index(file2) < get_index(file1))
                        {
                            break;
                        }
                        pos++;
                    }

                    // insert the nodes into the correct posotion
                    HTMLTreeView.Nodes.Insert(pos, item._node);

                    HTMLTreeView.SelectedNode = item._node;
                }
                else
                {
                    // remove the nodes
                    TLB item = (TLB)tlb.Items[e.Index];
                    HTMLTreeView.Nodes.Remove(item._node);
                }

                // update the search index
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    backgroundWorker1.RunWorkerAsync();
                }
            }
            catch{}
        }

        /// <summary>
        /// Sums the numbers of the "p&lt;n&gt;_" parts of the path. In a name like
        /// C:\help\p12_3.html only "p12_" matches, so the result is 12, which orders the books by
        /// number.
        /// </summary>
        private static int get_index(string file)
        {
            int result = 0;
            try
            {
                int factor = 1;
                foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(file, "p(?<n>[\\d]+)_"))
                {
                    if (match.Success)
                    {
                        int number = int.Parse(match.Groups["n"].ToString());
                        result += factor = number;
                        factor *= 1000;
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Cancels every selection while inTree is set, and any selection of a page the host
        /// refuses to switch to.
        /// </summary>
        private void HTMLTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (inTree)
                {
                    e.Cancel = true;
                    return;
                }
                if (e.Node.Tag is string && !m_CanSwitchWebPage((string)e.Node.Tag))
                {
                    e.Cancel = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Loads the node's page and records it in history, but only when the node is still the
        /// selected one as read through Invoke.
        /// </summary>
        private void HTMLTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Tag is string && e.Node == _selected_tree_node)
                {
                    NavigateTo((string)e.Node.Tag, null, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Upper-case word mapped to the files containing it; the background worker writes it, and
        /// so does ApplyFilter when it is still missing.
        /// </summary>
        Dictionary<string, List<string>> wbt_occurrences;

        /// <summary>
        /// Builds the tree with all books, resolves the requested help file to a page, derives the
        /// current book from it, and fills the book list with only the current book checked. It
        /// then removes the nodes of unchecked books and selects the page's node, which loads it
        /// through AfterSelect.
        /// </summary>
        private void init_toolbar()
        {
            try
            {
                string url = Url;
                this.HTMLTreeView.Tag = url;
                this.HTMLTreeView.ImageList = this.imageList1;

                HTMLBooks.AddToTreeView(this.HTMLTreeView, this._HTMLPath, this._HTMLBinary, _BookIds, this._FileList, NavigationPath);

                string book;
                try
                {
                    book = _HelpFile;

                    {
                        string fn = null;
                        try
                        {
                            //for wood compatibility
                            if (GalriVia.SharedResources.isProductReleased(GalriVia.SharedResources.ReleasedProducts.FluidDrawV7) && (!this._FileList.TryGetValue(this._HelpFile, out fn) && _FileList.TryGetValue(this._HelpFile + "7", out fn)))
                            {
                                // When the released-product check passes and only the id with "7"
                                // appended is known, that id is used instead.
                                _HelpFile = _HelpFile + "7"; // new file name format
                            }
                            // An id still missing from _FileList is looked up in
                            // GalriVia.SharedResources._f1719_.
                            if (!this._FileList.TryGetValue(this._HelpFile, out fn) && GalriVia.SharedResources._f1719_ != null)
                            {
                                GalriVia.SharedResources._f1719_.TryGetValue(this._HelpFile, out fn);
                            }
                        }
                        catch { }
                        // A resolved file replaces _HelpFile with its name without extension.
                        if (fn != null)
                        {
                            book = Path.GetFileNameWithoutExtension(fn);
                            if (!string.IsNullOrEmpty(book))
                            {
                                this._HelpFile = book;
                            }
                        }
                    }

                    // The book prefix runs up to and including the first underscore, so "p3_2_1"
                    // gives "p3_". A name without an underscore gives an empty prefix, and the
                    // prefix of the first NavigationPath key is used instead.
                    this._BookTitle = book.Substring(0, book.IndexOf("_") + 1);
                    if (string.IsNullOrEmpty(this._BookTitle))
                    {
                        this._BookTitle = NavigationPath.Keys.ToArray()[0];
                        this._BookTitle = this._BookTitle.Substring(0, this._BookTitle.IndexOf("_") + 1);
                    }
                }
                catch { }
                int index = 0;
                foreach (TreeNode node in this.HTMLTreeView.Nodes)
                {
                    // Only books starting with the current prefix start checked; the list items
                    // keep their node references, so unchecked books can be put back into the tree
                    // later.
                    bool isChecked = Path.GetFileNameWithoutExtension((string)node.Tag).StartsWith(this._BookTitle);
                    tlb.Items.Add(new TLB(node, node.Text, index++), isChecked);
                }

                index = 0;
                foreach (TLB item in tlb.Items)
                {
                    if (!this.tlb.GetItemChecked(index++))
                    {
                        HTMLTreeView.Nodes.Remove(item._node);
                    }
                }

                // find the current help file command item and select it.
                TreeNode node2 = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, Path.GetFileNameWithoutExtension(this._HelpFile));
                // Falls back to the start page of the book when the help file has no node.
                if (node2 == null) {
                    node2 = UpdateSelectedNodeHelp(HTMLTreeView.Nodes, Path.GetFileNameWithoutExtension(this.HTMLPath));
                }

                if (node2 != null)
                {
                    this.HTMLTreeView.SelectedNode = node2;
                }
                searchButton.Text = GalriVia.SharedResources.TransProg("~ButtonSearch");
            }
            catch{}
        }

        /// <summary>
        /// Stores the content source, callbacks and options, loads the include files of a packed
        /// binary, and builds the tree and the book list through init_toolbar. A null
        /// _CanSwitchWebPage keeps the accept-all default.
        /// </summary>
        public void Setup(GalriVia.PackedBinary _HTMLBinary, string _HTMLPath, HashSet<string> _BookIds, string _FileOrHelpID, bool showBooks, CanSwitchWebPageDelegate _CanSwitchWebPage, LoadHTMLDelegate loadHTML, LoadUrlDelegate loadUrl, UpdateMenuDelegate updateMenu, SetZoomDirectionDelegate setZoomDirection, bool show_ex)
        {
            this._HTMLBinary = _HTMLBinary;
            this._HTMLPath = _HTMLPath;
            this._BookIds = _BookIds;
            this._HelpFile = _FileOrHelpID;
            this._bShowBooks = showBooks;
            if (_CanSwitchWebPage != null)
            {
                m_CanSwitchWebPage = _CanSwitchWebPage;
            }
            this.LoadHTML = loadHTML;
            this.LoadUrl = loadUrl;
            this.m_update_menu = updateMenu;
            this.m_SetZoomDirection = setZoomDirection;
            this.ShowDidacticsExplanations = show_ex;

            if (this._HTMLBinary != null)
            {
                string[] _inc_files = this._HTMLBinary.GetFiles(this._HTMLBinary.RootPath, "include*.inc");
                // Sorting by number puts include2 before include10, so positions in _includes
                // follow the numbers in the file names.
                Array.Sort(_inc_files, new IncludeComparer());
                //preload standard includes
                _includes = this._HTMLBinary.GetMultipleHTMLFiles(_inc_files);
            }

            init_toolbar();
        }

        /// <summary>
        /// Compares by the number between the last "include" and the following dot:
        /// "…\include10.inc" gives 10 and sorts after "…\include2.inc". A name without a number
        /// makes int.Parse throw.
        /// </summary>
        private class IncludeComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                int i = x.LastIndexOf("include");
                x = x.Substring(i + "include".Length);
                int j = x.IndexOf(".");
                x = x.Substring(0, j);

                int u = y.LastIndexOf("include");
                y = y.Substring(u + "include".Length);
                int v = y.IndexOf(".");
                y = y.Substring(0, v);

                return int.Parse(x) - int.Parse(y);
            }
        }

        /// <summary>
        /// List entry for one book: it holds the book's top tree node even while that node is out
        /// of the tree, and shows the book title in the list through ToString.
        /// </summary>
        private class TLB
        {
            public TreeNode _node;
            public int index;
            private string text;

            public TLB(TreeNode node, string title, int i)
            {
                _node = node;
                text = title;
                index = i;
            }

            public override string ToString()
            {
                return text;
            }
        }
    }
}
