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
    }

    /// <summary>
    /// The help books tree (HTMLBooks) under the name the drawing view keeps it by
    /// (field type of the drawing window).
    /// </summary>
    public class _c29b_ : HTMLBooks
    {
        /// <summary>The search box has the keyboard (keys go to the tree, not the drawing).</summary>
        public bool _f10c6_ => IsSearchFocused;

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
