using System.Windows.Forms;

namespace HTMLBooksCtrl
{
    public partial class HTMLBooks
    {
        /// <summary>The books tree, for the named subclasses.</summary>
        protected System.Windows.Forms.TreeView BooksTree => HTMLTreeView;

        /// <summary>Shows or hides the search row (text box and button).</summary>
        protected void SetSearchRowVisible(bool visible)
        {
            SearchTextBox.Visible = visible;
            searchButton.Visible = visible;
        }

        /// <summary>Whether the search row is shown.</summary>
        protected bool SearchRowVisible => SearchTextBox.Visible;

        // Names the help browser window uses.

        /// <summary>Set by the browser window before it routes a link through DoNavigate.</summary>
        public bool ignore_navigate { get; set; }

        /// <summary>The current book (prefix of its pages).</summary>
        public string current_book => _BookTitle;

        /// <summary>Puts the tree's menu (ribbon) on the browser's panel.</summary>
        public void SetBrowserPanel(Panel browserPanel) => InitMenu(browserPanel);

        /// <summary>
        /// Routes a link the browser is about to follow through the tree. True when the tree has
        /// handled it (the browser's own navigation is to be cancelled); DoClick reports the
        /// opposite (true: the browser must go there itself).
        /// </summary>
        public bool DoNavigate(string url) => !DoClick(url);

        /// <summary>
        /// The width change that makes the tree as wide as its widest visible node (positive:
        /// the tree can give that many pixels to the page).
        /// </summary>
        public int SetWidthToSelected() => GetTreeViewLeft();

        /// <summary>Opens the page of a help id (or the book's start page); false for unknown ids.</summary>
        public bool FindHelpIndex(string help_index = null) => GoToHelp(help_index);

        /// <summary>Searches the books for a text, as the search box does; the result page is shown.</summary>
        public bool Search(string search_text)
        {
            SearchTextBox.Text = search_text ?? string.Empty;
            ApplyFilter(SearchTextBox.Text.Trim().ToUpperInvariant());
            return true;
        }
    }

    /// <summary>
    /// The help books tree (HTMLBooks) under the name the drawing view keeps it by
    /// (field type of the drawing window).
    /// </summary>
    public class _c29b_ : HTMLBooks
    {
        /// <summary>The search box has the keyboard (keys go to the tree, not the drawing).</summary>
        public bool IsEditingText => IsSearchFocused;

        /// <summary>The filter box has the keyboard.</summary>
        public bool _f12dd_ => IsFilterFocused;

        /// <summary>Check boxes in front of the book nodes.</summary>
        public bool ShowCheckBoxes
        {
            get => BooksTree.CheckBoxes;
            set => BooksTree.CheckBoxes = value;
        }

        /// <summary>The search row (text box and button) above the tree.</summary>
        public bool ShowSearchBox
        {
            get => SearchRowVisible;
            set => SetSearchRowVisible(value);
        }

        /// <summary>Expand the book nodes when the tree is filled.</summary>
        public bool AutoExpand { get; set; }
    }

    /// <summary>
    /// The help books tree under the name the browser window and the drawing window create it by.
    /// </summary>
    public class BooksTreeView : _c29b_
    {
    }
}
