/*
 * Provides a WinForms user control that filters a table of string rows as the user types, and
 * keeps the grid's sort, selection and column layout across searches. SetData builds lowercase
 * prefix indexes of the words and stores the rows. Each text change cancels any running search,
 * and _Search hands the text, index and rows to a BackgroundWorker. On the worker thread, Search
 * collects matching row indices and _CreateRows builds detached grid rows; on completion the grid
 * is rebuilt and the saved _DgvUserSettings are applied again. Layout snapshots round-trip through
 * a ';'-separated string, and exceptions go into Error instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace FTSearchListCtrl
{
    #region * FTSearchListCtrl *

    public partial class FTSearchListCtrl : UserControl
    {
        #region * private constants */

        private const int CfFuzzySearch = 3;
        private const int CfStartingWithWord = 4;
        /// <summary>
        /// CfSearch and CfContainsWord are the first and last index levels that SetData builds.
        /// Level i keys words by their first i+1 characters, so levels 0 to 2 give prefix tables of
        /// 1, 2 and 3 characters.
        /// </summary>
        private const int CfSearch = 0;
        private const int CfContainsWord = 2;

        #endregion

        #region * private variables */

        /// <summary>
        /// Holds the last exception caught anywhere in the control, including on the worker thread.
        /// _Search sets it back to null before each new search.
        /// </summary>
        private Exception _error;

        /// <summary>
        /// Sorted, duplicate-free indices into _rows from the last completed search. It is null
        /// from the start of a search until that search completes, and when the lookup found no
        /// index level.
        /// </summary>
        private int[] _searchResult;

        /// <summary>
        /// _columnDescr keeps the header texts so they can be put back each time the columns are
        /// recreated. _doNotTriggerEvent is true while the grid is rebuilt, so the selection and
        /// width handlers don't record that passing state as user settings.
        /// </summary>
        private string[] _columnDescr;
        private bool _doNotTriggerEvent;

        /// <summary>
        /// Per-column flags read by _CreateIndexes. A column is indexed when the array is null,
        /// when its length differs from the row's column count, or when its entry is 1 or more.
        /// Example: {1, 0, 1} for three columns leaves column 1 out of the index.
        /// </summary>
        private int[] _searchActiveInCols = null;


        /// <summary>
        /// The rows as accepted by SetData; _CheckIfDataIsUsebale requires every row to have the
        /// same number of columns. Grid cells refer back to these rows by index through their Tag.
        /// </summary>
        private string[][] _rows;
        /// <summary>
        /// Three-level index. The key is the level i, and its value is a Hashtable from the first
        /// i+1 lowercased characters of a word to a Hashtable from the whole lowercased word to a
        /// List&lt;int&gt; of the rows holding it. Example: at level 1, row 4 with the word
        /// "Berlin" is stored under "be", then "berlin", giving [4].
        /// </summary>
        private Hashtable _hashPartLength = null;

        /// <summary>
        /// Maps column-0 text to the first grid row built for it in the latest search;
        /// SetUserSettings uses it to select the previous row again. It is filled on the worker
        /// thread and read on the UI thread after the search has completed.
        /// </summary>
        private Hashtable _foundIndexedRows;

        /// <summary>
        /// Latest snapshot of sort, selection and column layout. GetUserSettings replaces it on
        /// selection, width and header events, and it is applied again after every completed
        /// search. While it is null, that step applies defaults.
        /// </summary>
        private _DgvUserSettings _dgvUserSettings = null;

        #endregion

        #region * constructor */

        public FTSearchListCtrl()
        {
            InitializeComponent();
            UpdateControls();
        }

        #endregion

        #region * events * */

        /// <summary>
        /// ButtonOKPressed is raised on a double-click on a data cell and by _OnButtonOKClicked.
        /// SearchStarted is raised just before the worker starts, and SearchFinished after every
        /// worker completion, cancelled runs included; both come on the UI thread.
        /// </summary>
        public event EventHandler<CResultEventArgs> ButtonOKPressed;
        public event EventHandler<EventArgs> ButtonClosePressed;
        public event EventHandler<EventArgs> SearchFinished;
        public event EventHandler<EventArgs> SearchStarted;
        public event EventHandler<CResultEventArgs> UserSelectedItem;

        #endregion

        #region * private methods */

        /// <summary>
        /// Starts one background search for the current text box content. RunWorkerAsync throws on
        /// a busy worker, so callers check IsBusy first; SetData does not, and such an exception
        /// lands in Error. Rows that fail validation end the search with an error and no
        /// SearchStarted event.
        /// </summary>
        private void _Search()
        {
            try
            {
                string input = tbxInput.Text.Trim();
                // The counter label is reset here and then refilled by _OnDgvRowStateChanged as
                // rows are added to the grid.
                lblNumberOfFiles.Text = "0";
                _searchResult = null;
                Error = null;

                // check _rows; all rows (arrays) must have same size x
                if (!_CheckIfDataIsUsebale())
                {
                    Error = new Exception("Error in list of words!");
                    return;
                }

                // This object carries the text, the index and the rows to the worker thread. It
                // comes back as e.Result with SearchResult and LoadRows filled in.
                CSearchArgs arg = new CSearchArgs();
                arg.SearchForText = input;
                arg.HashedPartLengths = _hashPartLength;
                arg.Rows = _rows;

                _FireSearchStart(this, EventArgs.Empty);

                backgroundWorkerIndex.RunWorkerAsync(arg);
            }
            catch (Exception es)
            {
                Error = es;
            }
        }

        /// <summary>
        /// Creates an int array containing indexes from 0 to x.
        /// </summary>
        /// <param name="allData"></param>
        /// <returns></returns>
        private int[] _CreateIndices(string[][] allData)
        {
            // Returns 0..n-1 for n rows, which lists every row; Search uses it for an empty query.
            // Example: three rows give {0, 1, 2}. It returns null when there are no rows or the
            // first row is null.
            int[] indices = null;
            try
            {
                if (allData != null && allData.Length > 0 && allData[0] != null)
                {
                    List<int> tmp = new List<int>(allData.Length);
                    for (int idx = 0; idx < allData.Length; idx++)
                    {
                        tmp.Add(idx);
                    }
                    indices = tmp.ToArray();
                }
            }
            catch (Exception es)
            {
                Error = es;
            }
            return indices;
        }

        /// <summary>
        /// Accepts the rows only when every row is non-null, has at least one column and has as
        /// many columns as the first row. Example: {{"a","b"},{"c"}} fails on the second row. An
        /// empty outer array passes, and an exception goes into Error and counts as unusable.
        /// </summary>
        private bool _CheckIfDataIsUsebale()
        {
            try
            {
                if (_rows == null)
                {
                    return false;
                }
                else
                {
                    int xMax = 0;
                    foreach (string[] line in _rows)
                    {
                        if (line == null || line.Length < 1)
                        {
                            return false;
                        }
                        // xMax comes from the first row and is at least 1 afterwards, so this
                        // branch runs only once.
                        if (xMax < 1)
                        {
                            xMax = line.Length;
                        }
                        if (line.Length != xMax)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            catch (Exception es)
            {
                Error = es;
                return false;
            }
        }

        /// <summary>
        /// OK pressed
        /// </summary>
        private void _OnButtonOKClicked(object sender, EventArgs e)
        {
            // _GetValues returns null if reading the selection fails, and the event is then raised
            // with null.
            CResultEventArgs data = _GetValues();
            _FireOkPressed(sender, data);
        }

        private void _FireOkPressed(object sender, CResultEventArgs e)
        {
            if (ButtonOKPressed != null)
            {
                ButtonOKPressed(sender, e);
            }
        }

        /// <summary>
        /// close button pressed
        /// </summary>
        private void _OnButtonCloseClicked(object sender, EventArgs e)
        {
            _FireClosePressed(sender, e);
        }

        private void _FireClosePressed(object sender, EventArgs e)
        {
            if (ButtonClosePressed != null)
            {
                ButtonClosePressed(sender, e);
            }
        }

        private void _FireSearchFinished(object sender, EventArgs e)
        {
            if (SearchFinished != null)
            {
                SearchFinished(sender, e);
            }
        }

        private void _FireSearchStart(object sender, EventArgs e)
        {
            if (SearchStarted != null)
            {
               SearchStarted(sender, e);
            }
        }

        private void _FireUserSelectedItem(object sender, CResultEventArgs e)
        {
            UpdateControls();
            if (UserSelectedItem != null)
            {
                UserSelectedItem(sender, e);
            }
        }


        /// <summary>
        /// Search text has been changed
        /// </summary>
        private void _OnTextInput(object sender, EventArgs e)
        {
            // CancelAsync only sets a flag, so the worker is normally still busy right after it
            // and no search starts here. The running search then ends as cancelled, and
            // _OnSearchDone calls _Search, which reads the text box again. Fast typing therefore
            // collapses into one search for the latest text.
            if (backgroundWorkerIndex.IsBusy)
            {
                backgroundWorkerIndex.CancelAsync();
            }
            if (!backgroundWorkerIndex.IsBusy)
            {
                _Search();
            }
        }

        /// <summary>
        /// search in the background and create the rows of the result
        /// </summary>
        private void _OnSearchStart(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. It reads the prefix index and builds DataGridViewRow
            // objects without adding them to the grid; they are added later on the UI thread in
            // _OnSearchDone.
            try
            {
                CSearchArgs arg = null;
                int[] searchResult = null;
                if (e.Argument is CSearchArgs)
                {
                    arg = (CSearchArgs)e.Argument;

                    // ### search and get results ###
                    searchResult = Search(arg.SearchForText, arg.HashedPartLengths, arg.SearchActiveInCols);

                    // Kept so that _OnSearchDone can expose it through the SearchResult property.
                    arg.SearchResult = searchResult;

                    // _CreateRows returns null when searchResult is null, for example after Search
                    // stopped on a cancellation.
                    arg.LoadRows = _CreateRows(arg.Rows, searchResult);
                }

                // Checked after the work is done, so a cancel that arrives during Search or
                // _CreateRows gives a cancelled completion and its partial rows are dropped.
                if (backgroundWorkerIndex.CancellationPending)
                {
                    e.Cancel = true;
                    e.Result = null;
                }
                else
                {
                    e.Result = arg;
                }
            }
            catch (Exception es)
            {
                Error = es;
            }
        }

        /// <summary>
        /// Searching done now refresh FTSearchList
        /// </summary>
        private void _OnSearchDone(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Only a run that was not cancelled and has a result updates the grid. Any other
                // completion, a cancel caused by typing or a run whose result is null, starts a
                // fresh search with the text box's current content.
                if (e.Cancelled == false && e.Result != null)
                {
                    if (e.Result is CSearchArgs)
                    {
                        CSearchArgs tmpArg = (CSearchArgs)e.Result;
                        // The grid is rebuilt from this run's own rows and prebuilt grid rows, not
                        // from the fields, which may have changed since.
                        _LoadDataInDivGridview(tmpArg.Rows, tmpArg.LoadRows);
                        _searchResult = tmpArg.SearchResult;
                        // Saved sort order, column layout and selection are applied again after every
                        // completed search, because _LoadDataInDivGridview rebuilds all columns.
                        SetUserSettings(_dgvUserSettings);
                    }
                }
                else
                {
                    _Search();
                }
                // Raised after the restart call, so the SearchFinished of a cancelled run follows
                // the SearchStarted of the run that replaces it.
                _FireSearchFinished(this, EventArgs.Empty);
            }
            catch (Exception es)
            {
                Error = es;
            }
        }

        /// <summary>
        /// DGV resultset updated; update NumberOfFiles
        /// </summary>
        private void _OnDgvRowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // The count is only tracked while the label is visible. NumberOfFiles parses this
            // text, so with the label hidden it keeps the "0" set by _Search.
            if (lblNumberOfFiles.Visible == true)
            {
                lblNumberOfFiles.Text = dgvResult.RowCount.ToString();
            }
        }

        #endregion

        #region * Search algorithm * */

        /// <summary>
        /// Get a sorted int[] of indices to all rows matching the searchText 
        /// </summary>
        /// <param name="searchForText"></param>
        /// <param name="hashPartLength"></param>
        /// <returns></returns>
        private int[] Search(string searchForText, Hashtable hashPartLength, int fromRow)
        {
            try
            {
                // Trailing asterisks are removed. searchFor keeps a leading '*' to mark a contains
                // search, while searchForText loses it as well and is used for the table lookup.
                // Example: "*Ber*" gives searchFor "*ber" and searchForText "ber".
                searchForText = searchForText.ToLower().TrimEnd('*');
                
                string searchFor = searchForText;

                searchForText = searchForText.Trim('*');
                

                // An empty query, including one made only of asterisks, lists every row.
                if (string.IsNullOrEmpty(searchForText))
                {
                    return _CreateIndices(_rows);
                }

                int searchTextLen = searchForText.Length;
                if (searchTextLen < 1)
                {
                    return null;
                }


                // The lookup level is the query length minus one, clamped to the levels that were
                // built. With levels 0 to 2: "b" uses level 0 with key "b", and "be" uses level 1
                // with key "be". "berlin" gives 5, which is clamped to level 2 with key "ber", and
                // the full query is then compared against every word under that key.
                int hashtablesCount = _GetNumberOfCharsToUseForIndexing(hashPartLength);


                // wenn gewünschtes Element nicht vorhander, dann das nächst höhere verwenden
                int searchHashTableIndex = Math.Min(Math.Max(_GetMinNumberOfCharsForIndexing(hashPartLength), searchTextLen - 1), hashtablesCount);

                // A level that isn't in the table leaves hashTable null, and the method returns
                // null, for example before SetData has built any index.
                Hashtable hashTable = (Hashtable)hashPartLength[searchHashTableIndex];

                if (hashTable != null)
                {
                    List<int> indices = new List<int>();

                    List<Hashtable> subHash = new List<Hashtable>();
                    // A leading '*' can match anywhere in a word, so the prefix key gives no help
                    // and every bucket of the level is scanned. Otherwise only the one bucket for
                    // the query's first level+1 characters is read; if that bucket is missing, it
                    // adds null and there are no matches.
                    if (searchFor.StartsWith("*"))
                    {
                        foreach (Hashtable foundTable in hashTable.Values)
                        {
                            subHash.Add(foundTable);
                        }
                    }
                    else
                    {
                        Hashtable foundTable = (Hashtable)(hashTable[searchForText.Substring(0, searchHashTableIndex + 1)]);
                        subHash.Add(foundTable);
                    }

                    foreach (Hashtable hashByLetter in subHash)
                    {
                        if (hashByLetter != null)
                        {
                            List<int> indicesByLetter = new List<int>(hashByLetter.Count);
                            // Each bucket maps whole words to their row lists. _IsMatching makes
                            // the final prefix or contains test, because the bucket key fixes at
                            // most three characters.
                            foreach (string key in hashByLetter.Keys)
                            {
                                List<int> idx = (List<int>)hashByLetter[key];

                                // sFor keeps the leading '*' of a contains search so that
                                // _IsMatching takes its Contains branch.
                                string sFor = searchFor.StartsWith("*") ? searchFor : searchForText;
                                if (_IsMatching(sFor, key))
                                {
                                    indicesByLetter.AddRange(idx);
                                }
                                // Cancellation is checked per word, so a new keystroke stops a
                                // long scan early. The null result makes _CreateRows return null
                                // as well.
                                if (backgroundWorkerIndex.CancellationPending)
                                {
                                    return null;
                                }
                            }
                            indices.AddRange(indicesByLetter.ToArray());
                        }
                    }

                    // sort        
                    indices.Sort();

                    // a row matched by several words or columns is listed once
                    List<int> unique = new List<int>(indices.Count);
                    // The list is sorted, so equal indices sit next to each other and comparing
                    // with the last kept index drops them. Example: {2, 5, 2, 7, 5} sorts to {2,
                    // 2, 5, 5, 7} and becomes {2, 5, 7}.
                    foreach (int index in indices)
                    {
                        if (unique.Count == 0 || unique[unique.Count - 1] != index)
                        {
                            unique.Add(index);
                        }
                    }

                    return unique.ToArray();
                }
            }
            catch (Exception ex)
            {
                Error = ex;
            }

            return null;
        }

        /// <summary>
        /// Both strings are lowercase here, because Search lowers the query and _CreateIndexes
        /// lowers the keys. A leading '*' selects Contains, otherwise StartsWith is used. Example:
        /// "*lin" and "ber" both match "berlin", but "lin" does not. An exception leaves the result
        /// false.
        /// </summary>
        private bool _IsMatching(string strUserInput, string strCompare)
        {
            bool isMatch = false;
            try
            {
                strUserInput = strUserInput.TrimEnd('*');
                if (strUserInput.StartsWith("*"))
                {
                    strUserInput = strUserInput.TrimStart('*');
                    isMatch = strCompare.Contains(strUserInput);
                }
                else
                {
                    isMatch = strCompare.StartsWith(strUserInput);
                }
            }
            catch (Exception ex)
            {
                Error = ex;
            }
            return isMatch;
        }

        /// <summary>
        /// Returns the largest level key of the index, or 0 for a null or empty table; Search uses
        /// it as the upper clamp for the lookup level.
        /// </summary>
        private static int _GetNumberOfCharsToUseForIndexing(Hashtable hash)
        {
            int n = 0;
            try
            {
                if (hash != null)
                {
                    foreach (int key in hash.Keys)
                    {
                        if (key > n)
                        {
                            n = key;
                        }
                    }
                }
            }
            catch { }
            return n;
        }

        /// <summary>
        /// Returns the smallest level key, or -1 when there is none; Search uses it as the lower
        /// clamp for the lookup level.
        /// </summary>
        private static int _GetMinNumberOfCharsForIndexing(Hashtable hash)
        {
            int n = -1;
            try
            {
                if (hash != null)
                {
                    foreach (int key in hash.Keys)
                    {
                        if (key < n || n == -1)
                        {
                            n = key;
                        }
                    }
                }
            }
            catch { }
            return n;
        }

        /// <summary>
        /// create indexes for the first x chars allows faster searching via StartWith()
        /// </summary>
        /// <param name="_rows"></param>
        /// <param name="fromCharIndex"></param>
        /// <param name="toCharIndex"></param>
        /// <returns></returns>
        private bool _CreateIndexes(string[][] _rows, int fromCharIndex, int toCharIndex)
        {
            // Rebuilds _hashPartLength for the levels fromCharIndex..toCharIndex, with one full
            // pass over all rows per level, so with levels 0 to 2 every indexed word is stored
            // three times. The parameter _rows hides the field, so the array indexed is the one
            // passed in, not the one currently shown.
            if (_hashPartLength == null)
            {
                _hashPartLength = new Hashtable();
            }
            _hashPartLength.Clear();
            try
            {
                // Reversed bounds are reported through Error, and the method returns false.
                if (!(fromCharIndex <= toCharIndex))
                {
                    throw new Exception("Error in parameters for start and end position for creating indexes.");
                }

                // create hashtables for 1-fromCharIndex, 1-fromCharIndex+1, ..., 1-toCharIndex
                Hashtable hash = null;
                for (int i = fromCharIndex; i <= toCharIndex; i++)
                {
                    // add hash for fromCharIndex to toCharIndex
                    hash = new Hashtable();

                    for (int row = 0; row < _rows.Length; row++)
                    {
                        // index all words (all columns) in all rows
                        string[] words = _rows[row];
                        for (int col = 0; col < words.Length; col++)
                        {
                            // The flag array is used only when its length equals this row's column
                            // count; otherwise every column of the row is indexed.
                            if (_searchActiveInCols == null || _searchActiveInCols.Length != words.Length || _searchActiveInCols[col] >= 1)
                            {
                                // Add to index: exactly one row and the word (one per column in row), i.e. iterate all columns and index a word from each column
                                int len = Math.Min(i + 1, words[col].Length);
                                // A word shorter than i+1 characters is keyed by the whole word.
                                // Example: at level 2, "Berlin" goes under "ber" and "Ab" goes
                                // under "ab".
                                string indexKeyFrom1toI = words[col].Substring(0, len).ToLower();
                                Hashtable subHash = null;
                                if (hash.ContainsKey(indexKeyFrom1toI))
                                {
                                    subHash = (Hashtable)hash[indexKeyFrom1toI];
                                }
                                else
                                {
                                    subHash = new Hashtable();
                                    hash.Add(indexKeyFrom1toI, subHash);
                                }

                                // Inside a bucket the key is the whole lowercased word, so equal
                                // words in different rows or columns share one row list. A row is
                                // added once for each of its columns that holds the word, which is
                                // why Search removes duplicates.
                                string key = words[col].ToLower();
                                if (!subHash.ContainsKey(key))
                                {
                                    List<int> l = new List<int>();
                                    l.Add(row); // index of the row containing the word
                                    subHash.Add(key, l);
                                }
                                else
                                {
                                    ((List<int>)subHash[key]).Add(row); // add row to the list of the word
                                }
                            }
                        }
                    }
                    if (!_hashPartLength.ContainsKey(i))
                    {
                        _hashPartLength.Add(i, hash); // the higher the key, the more exact the first i chars have to be
                    }
                }
            }
            catch (Exception es)
            {
                // A null word, or any other failure, becomes Error and false, and SetData then
                // keeps its previous rows.
                Error = new Exception("Error while indexing words!\n" + es.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// create the DataGridView row for a given index
        /// </summary>
        /// <param name="_rows"></param>
        /// <param name="indexes"></param>
        /// <returns></returns>
        private DataGridViewRow[] _CreateRows(string[][] _rows, int[] indexes)
        {
            // Runs on the worker thread and builds detached grid rows, one per index, each with
            // one text cell per column of the first data row. Every cell's Tag holds the source
            // row index, which _GetValues reads back.
            List<DataGridViewRow> loadRows = null;
            DataGridViewRow templateRow = null;

            try
            {
                if (_rows == null || _rows.Length < 1 || _rows[0] == null || _rows[0].Length < 1 || indexes == null)
                {
                    return null;
                }

                templateRow = new DataGridViewRow();

                if (_foundIndexedRows == null)
                {
                    _foundIndexedRows = new Hashtable(_rows.Length);
                }
                // The lookup is cleared for each search, so it refers only to the rows about to be
                // shown.
                _foundIndexedRows.Clear();

                for (int col = 0; col < _rows[0].Length; col++)
                {
                    templateRow.Cells.Add(new DataGridViewTextBoxCell());
                }

                loadRows = new List<DataGridViewRow>(_rows.Length);
                foreach (int indexOfRow in indexes)
                {
                    // Cloning the template gives a new row with the same cell layout, and the
                    // values are then set on the clone.
                    DataGridViewRow dgvRow = (DataGridViewRow)templateRow.Clone();
                    loadRows.Add(dgvRow);
                    for (int col = 0; col < _rows[0].Length; col++)
                    {
                        dgvRow.Cells[col].Value = _rows[indexOfRow][col];
                        dgvRow.Cells[col].Tag = indexOfRow;
                    }

                    // Only the first row with a given column-0 text is kept, so among duplicates
                    // SetUserSettings selects the earliest match in index order.
                    if (!_foundIndexedRows.ContainsKey(_rows[indexOfRow][0]))
                    {
                        _foundIndexedRows.Add(_rows[indexOfRow][0], dgvRow);
                    }

                    // On cancellation the rows built so far are returned, and _OnSearchStart then
                    // sees the pending cancel and drops them.
                    if (backgroundWorkerIndex != null && backgroundWorkerIndex.CancellationPending)
                    {
                        return loadRows.ToArray();
                    }
                }
            }
            catch (Exception es)
            {
                Error = es;
            }
            return loadRows.ToArray();
        }

        /// <summary>
        /// fill DataGridView with rows
        /// </summary>
        /// <param name="_rows"></param>
        /// <param name="rows"></param>
        private void _LoadDataInDivGridview(string[][] _rows, DataGridViewRow[] rows)
        {
            // Runs on the UI thread after a search. It empties the grid, creates one column per
            // field of the first data row, named and titled by its index, puts back the saved
            // headers and adds the prebuilt rows. Because the columns are new each time, sort,
            // order and widths are lost here and are set again by SetUserSettings afterwards.
            try
            {
                dgvResult.RowCount = 0;

                dgvResult.Columns.Clear();
                // The flag is set after the clears and reset in finally, also after the early
                // return, so only the column creation, row load and ClearSelection run with the
                // selection and width handlers muted.
                _doNotTriggerEvent = true;

                if (_rows == null || _rows.Length < 1 || _rows[0] == null || _rows[0].Length < 1)
                {
                    return;
                }

                //Generate the columns in the desired order
                for (int i = 0; i < _rows[0].Length; i++)
                {
                    dgvResult.Columns.Add(i.ToString(), i.ToString());
                }

                // The setter renames the new columns' headers by position.
                ColumnDescriptions = _columnDescr;

                dgvResult.Rows.AddRange(rows);
                // Nothing is selected after loading; SetUserSettings chooses the row to select
                // next.
                dgvResult.ClearSelection();
            }
            catch (Exception es)
            {
                Error = es;
            }
            finally
            {
                _doNotTriggerEvent = false;
            }
        }

        /// <summary>
        /// Builds its result from the selected cells, not the rows. Each distinct Tag, which is a
        /// source row index, is listed once, in the order the grid lists the selected cells, and
        /// one column-0 text is added for each selected cell in column 0. A cell without an int Tag
        /// throws, which leaves the result null and sets Error.
        /// </summary>
        public CResultEventArgs _GetValues()
        {
            CResultEventArgs args = null;
            try
            {
                if (dgvResult.SelectedRows != null && dgvResult.SelectedCells != null)
                {
                    List<int> selIndeces = new List<int>(dgvResult.SelectedRows.Count);
                    List<string> col0ValForSelected = new List<string>(dgvResult.SelectedRows.Count);

                    foreach (DataGridViewCell cell in dgvResult.SelectedCells)
                    {
                        if (!selIndeces.Contains((int)cell.Tag))
                        {
                            selIndeces.Add((int)cell.Tag);
                        }
                        if (cell.Value != null && cell.ColumnIndex == 0)
                        {
                            col0ValForSelected.Add(cell.Value.ToString());
                        }
                    }
                    args = new CResultEventArgs(selIndeces.ToArray(), col0ValForSelected.ToArray());
                }
            }
            catch (Exception es)
            {
                Error = es;
            }
            return args;
        }
        #endregion 
        #region * DataGridViewEvents * */

        /// <summary>
        /// DGV selection changed
        /// </summary>
        private void _OnDgvSelectedItemChanged(object sender, EventArgs e)
        {
            // Ignored while the grid is being rebuilt.
            if (_doNotTriggerEvent)
            {
                return;
            }

            try
            {
                // Move current cell to first selected cell
                if (dgvResult.SelectedRows != null && dgvResult.SelectedRows.Count > 0)
                {
                    // Column 0 of the first selected row becomes the current cell, so the grid's
                    // current position stays on the selection.
                    dgvResult.CurrentCell = dgvResult.Rows[dgvResult.SelectedRows[0].Index].Cells[0];
                }

                // The snapshot records the newly selected text, so the next search can select this
                // row again.
                _dgvUserSettings = GetUserSettings();

                CResultEventArgs args = _GetValues();
                this._FireUserSelectedItem(this, args);
            }
            catch (Exception es)
            {
                Error = es;
            }
        }

        /// <summary>
        /// DGV double clicked
        /// </summary>
        private void _OnDgvDoubleClicked(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on headers report -1 as the row or column index and are ignored.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            try
            {
                CResultEventArgs args = _GetValues();
                // The selection is reported before OK, so listeners receive both events for one
                // double-click.
                this._FireUserSelectedItem(this, args);
                this._FireOkPressed(sender, args);
            }
            catch (Exception es)
            {
                Error = es;
            }
        }

        private void FTSearchListCtrl_Load(object sender, EventArgs e)
        {
            _ShowHintLabel();
        }

        private void UpdateControls()
        {
        }

        private void _ShowHintLabel()
        {
        }

        /// <summary>
        /// collect all information about sorting, order of columns etc.
        /// i.e. get and store any user settings
        /// </summary>
        /// <returns></returns>
        public _DgvUserSettings GetUserSettings()
        {
            // Takes a snapshot of the sort column (-1 when unsorted), the sort order, the first
            // visible row, the selected text and the column layout. With no selection it keeps the
            // previous snapshot's text, so a search that shows no rows does not lose the row to
            // select later.
            _DgvUserSettings de = null;
            try
            {
                int sortCol = -1;
                string selectedCol0ValString = "";

                if (dgvResult.SortedColumn != null)
                {
                    sortCol = dgvResult.SortedColumn.Index;
                }
                if (dgvResult.SelectedRows != null && dgvResult.SelectedRows.Count > 0 && dgvResult.SelectedCells[0].Value != null)
                {
                    selectedCol0ValString = dgvResult.SelectedCells[0].Value.ToString();
                }
                else if (_dgvUserSettings != null)
                {
                    selectedCol0ValString = _dgvUserSettings.SelectedText;
                }

                de = new _DgvUserSettings(sortCol, dgvResult.SortOrder, dgvResult.FirstDisplayedScrollingRowIndex, selectedCol0ValString);

                // old
                if (_dgvUserSettings != null)
                {
                    // Layouts stored for other column counts are carried over, so data sets of
                    // different widths each keep their own layout.
                    foreach (int tableWidth in _dgvUserSettings.ColInfo.Keys)
                    {
                        de.ColInfo.Add(tableWidth, _dgvUserSettings.ColInfo[tableWidth]);
                    }
                }

                // add current, make one dominant, but that doesnt matter much. Same size of arrays is dominant

                List<int> settings = new List<int>(dgvResult.Columns.Count * 3);
                {
                    // Widths are stored as percentages of the summed column widths, in triples of
                    // column index, display index and percent. Example: widths of 100, 200 and 100
                    // give 25, 50 and 25.
                    int tableWidth = 0;
                    foreach (DataGridViewColumn Col in dgvResult.Columns)
                    {
                        tableWidth += Col.Width;
                    }
                    foreach (DataGridViewColumn Col in dgvResult.Columns)
                    {
                        settings.AddRange(new int[] { Col.Index, Col.DisplayIndex, (int)Math.Round(Col.Width * 100.0 / (tableWidth)) });
                    }

                    // With no columns, nothing is stored for the current count.
                    if (settings != null && settings.Count > 0)
                    {
                        de.ColInfo[dgvResult.Columns.Count] = settings.ToArray();
                    }
                }
            }
            catch (Exception es)
            {
                Error = es;
            }
            return de;
        }

        /// <summary>
        /// apply user settings to DataGridView
        /// </summary>
        /// <param name="dgvUserSettings"></param>
        public void SetUserSettings(_DgvUserSettings dgvUserSettings)
        {
            // Applies a snapshot in this order: sort, the row to select, scrolling, then column
            // order and widths from ColInfo for the current column count. A null snapshot, or a
            // failure while applying it, falls back to defaults, which are applied by calling this
            // method again.
            bool reinit = false;
            try
            {
                DataGridViewRow dgvRow = null;
                string selCol0 = null;

                // The snapshot becomes current before anything is applied. The selection and width
                // changes below run the grid handlers, which can replace _dgvUserSettings with a
                // fresh snapshot.
                _dgvUserSettings = dgvUserSettings;

                if (dgvUserSettings != null)
                {
                    selCol0 = dgvUserSettings.SelectedText;
                    // Sorting is skipped when the stored column doesn't exist in the current grid.
                    if (dgvUserSettings.SortedColumn > -1 && dgvResult.Columns.Count > dgvUserSettings.SortedColumn)
                    {
                        // Every sort order other than Descending, including SortOrder.None, sorts
                        // ascending here.
                        ListSortDirection sortOrder = ListSortDirection.Ascending;
                        if (dgvUserSettings.SortOrder == SortOrder.Descending)
                        {
                            sortOrder = ListSortDirection.Descending;
                        }
                        dgvResult.Sort(dgvResult.Columns[dgvUserSettings.SortedColumn], sortOrder);
                    }

                    if ((dgvResult.RowCount) > 0)
                    {
                        // set Searched Row 
                        if (!string.IsNullOrEmpty(dgvUserSettings.SelectedText))
                        {
                            // The row is looked up by its column-0 text in the latest search, so
                            // it is found even if its position has changed.
                            if (_foundIndexedRows != null)
                            {
                                if (_foundIndexedRows.ContainsKey(dgvUserSettings.SelectedText))
                                {
                                    dgvRow = (DataGridViewRow)_foundIndexedRows[dgvUserSettings.SelectedText];
                                }
                            }
                        }

                        // If the text isn't among the results, the first row is selected instead,
                        // and selCol0 still holds the text that was sought.
                        if (dgvRow == null)
                        {
                            dgvRow = dgvResult.Rows[0];
                        }
                        else
                        {
                            // if we reset position of grid, do not show any code in Search Text Box
                            selCol0 = "";
                        }
                        // Other rows that are still selected are cleared below, so that even with
                        // MultiSelect only the chosen row stays selected.
                        dgvRow.Selected = true;
                        dgvResult.CurrentCell = dgvRow.Cells[0];
                        if (dgvResult.SelectedRows != null && dgvResult.SelectedRows.Count > 0)
                        {
                            foreach (DataGridViewRow tmpRow in dgvResult.SelectedRows)
                            {
                                if (tmpRow != dgvRow)
                                {
                                    tmpRow.Selected = false;
                                }
                            }
                        }
                    }

                    try
                    {
                        if (dgvRow != null)
                        {
                            // Errors from scrolling are ignored so that the column layout is still
                            // applied.
                            dgvResult.FirstDisplayedScrollingRowIndex = dgvRow.Index;
                        }
                    }
                    catch { }
                    // last used order of cols and col width for current search result
                    {
                        // Only the layout saved for exactly this number of columns is applied.
                        int noCols = dgvResult.Columns.Count;
                        if (dgvUserSettings.ColInfo != null && dgvUserSettings.ColInfo.ContainsKey(noCols) && dgvUserSettings.ColInfo[noCols].Length > 0)
                        {
                            // len is always a multiple of 3 ( 1 * #cols)
                            int tableWidth = 0;
                            // The stored percentages are scaled to the current total width.
                            // Example: 25 percent of 400 pixels gives 100.
                            foreach (DataGridViewColumn Col in dgvResult.Columns)
                            {
                                tableWidth += Col.Width;
                            }
                            for (int i = 0; i < dgvUserSettings.ColInfo[noCols].Length; i += 3)
                            {
                                // A triple is used only when it is complete and both its column
                                // index and its display index are within the current column count.
                                if (i + 3 - 1 < dgvUserSettings.ColInfo[noCols].Length &&
                                    dgvResult.Columns.Count > dgvUserSettings.ColInfo[noCols][i] &&
                                    dgvResult.Columns.Count > dgvUserSettings.ColInfo[noCols][i + 1] &&
                                    dgvUserSettings.ColInfo[noCols][i] > -1 && dgvResult.Columns.Count > dgvUserSettings.ColInfo[noCols][i]
                                    ) // Count > most times not greater
                                {
                                    try
                                    {
                                        // The display index is clamped to 0..Count-1, and the
                                        // percent below to 5..1000.
                                        int disp = Math.Max(0, Math.Min(dgvResult.Columns.Count - 1, dgvUserSettings.ColInfo[noCols][i + 1]));
                                        dgvResult.Columns[dgvUserSettings.ColInfo[noCols][i]].DisplayIndex = disp;
                                    }
                                    catch
                                    {
                                        reinit = true;
                                    }

                                    // percentages
                                    try
                                    {
                                        int width = Math.Max(5, Math.Min(1000, dgvUserSettings.ColInfo[noCols][i + 2]));
                                        dgvResult.Columns[dgvUserSettings.ColInfo[noCols][i]].Width = (int)Math.Round((width * tableWidth) / 100.0);
                                    }
                                    catch
                                    {
                                        reinit = true;
                                    }
                                }
                            }
                        }
                        // Writes the sought text back onto the snapshot that is current now, which
                        // may be one that the selection handler made for the fallback first row,
                        // so that a later search still looks for the original row. When the row
                        // was found, selCol0 is empty and the snapshot keeps its own text.
                        if (!string.IsNullOrEmpty(selCol0))
                        {
                            _dgvUserSettings.SelectedText = selCol0;
                        }
                    }
                }
                else
                {
                    // A null snapshot means defaults, which happens on the first completed search.
                    reinit = true;
                }
            }
            catch (Exception es)
            {
                Error = es;
                reinit = true;
            }
            if (reinit)
            {
                // Assign reasonable defaults
                try
                {
                    // Defaults: sort by column 0 ascending, every column in its own position, and
                    // a width of 100 / column count percent. Example: three columns get 33 each,
                    // because integer division drops the remainder. The snapshot passed on is not
                    // null, so that call does not take this null path again.
                    _DgvUserSettings de = new _DgvUserSettings(0, SortOrder.Ascending, 0, "");
                    // fertig setzen width
                    int startSize = 50;
                    if (dgvResult.Columns.Count > 0)
                    {
                        startSize = 100 / dgvResult.Columns.Count;
                    }
                    List<int> settings = new List<int>();
                    for (int i = 0; i < dgvResult.Columns.Count; i++)
                    {
                        settings.AddRange(new int[] { i, i, startSize });
                    }
                    de.ColInfo[dgvResult.Columns.Count] = settings.ToArray();
                    SetUserSettings(de);
                }
                catch (Exception es)
                {
                    Error = es;
                }
            }
        }

        /// <summary>
        /// get setting form string 
        /// </summary>
        public void SetUserSettings(string settings)
        {
            // Parses the text written by _DgvUserSettings.ToString: sort column, sort order, first
            // row and selected text, then blocks of a column count n followed by 3n numbers, with
            // every field ended by ';'. Null or empty text changes nothing, and an unreadable
            // leading field keeps its default (-1, Ascending, 0).
            if (string.IsNullOrEmpty(settings))
            {
                return;
            }
            try
            {
                string[] config = settings.Split(new string[] { ";" }, StringSplitOptions.None);

                int SortedColumn = -1;
                // The sort order is stored as the int value of the enum.
                int SortOrder = (int)System.Windows.Forms.SortOrder.Ascending;
                int FirstDisplayedRowIndex = 0;
                string SelectedText = "";
                Dictionary<int, int[]> ColInfo = new Dictionary<int, int[]>();

                if (config != null)
                {
                    if (config.Length > 0)
                    {
                        try
                        {
                            SortedColumn = int.Parse(config[0]);
                        }
                        catch { }
                    }
                    if (config.Length > 1)
                    {
                        try
                        {
                            SortOrder = int.Parse(config[1]);
                        }
                        catch { }
                    }
                    if (config.Length > 2)
                    {
                        try
                        {
                            FirstDisplayedRowIndex = int.Parse(config[2]);
                        }
                        catch { }
                    }
                    // The selected text is written as it is and may hold ';' itself: it takes the
                    // fewest fields after which the rest reads as whole column layouts.
                    int textFields = 1;
                    // Example: "1;0;5;a;b;3;0;0;33;1;1;33;2;2;34;" splits into 16 fields. With n =
                    // 1, "b" does not parse as a count; with n = 2, count 3, nine numbers and the
                    // final empty field are read, so the text is "a;b". With no layout,
                    // "1;0;5;abc;" passes at n = 1 on the empty field alone.
                    for (int n = 1; 3 + n < config.Length; n++)
                    {
                        if (_IsColInfo(config, 3 + n))
                        {
                            textFields = n;
                            break;
                        }
                    }
                    // If no split fits, textFields stays 1 and only the fourth field becomes the
                    // text.
                    if (config.Length > 3)
                    {
                        try
                        {
                            SelectedText = string.Join(";", config, 3, textFields);
                        }
                        catch { }
                    }

                    // The remaining fields are layout blocks, including the trailing empty field
                    // left by the final ';'.
                    if (config.Length - 3 - textFields > 0) // we always have pairs
                    {
                        try
                        {
                            // split here; parse col info
                            string[] tmpCI = new string[config.Length - 3 - textFields];
                            Array.Copy(config, 3 + textFields, tmpCI, 0, config.Length - 3 - textFields);

                            int i = 0; // start index
                            while (i < tmpCI.Length)
                            {
                                // Each block is a count n followed by 3n numbers, stored under key
                                // n. When the loop reaches the trailing empty field, int.Parse
                                // throws and the empty catch ends parsing, with every complete
                                // block already stored.
                                int NoCols = int.Parse(tmpCI[i++]);
                                ColInfo[NoCols] = new int[NoCols * 3];

                                for (int j = 0; j < NoCols * 3; j++)
                                {
                                    ColInfo[NoCols][j] = int.Parse(tmpCI[i++]);
                                }
                            }
                        }
                        catch { }
                    }

                    // The parsed snapshot is applied at once, including sort and row selection.
                    _DgvUserSettings de = new _DgvUserSettings(SortedColumn, (System.Windows.Forms.SortOrder)SortOrder, FirstDisplayedRowIndex, SelectedText);
                    de.ColInfo = ColInfo;
                    SetUserSettings(de);
                }
            }
            catch (Exception es)
            {
                Error = es;
            }
        }

        /// <summary>
        /// True when config holds from start on whole column layouts (a count n, then 3n numbers)
        /// and ends with the empty field after the closing ';'.
        /// </summary>
        private static bool _IsColInfo(string[] config, int start)
        {
            // Walks the blocks starting at start. Each count must be a non-negative int no larger
            // than the remaining fields can hold, and each of the next 3n fields must parse.
            // Example: with 16 fields and a count at 5, i becomes 6, and (16-1-6)/3 = 3 allows n
            // up to 3.
            int i = start, n, value;
            while (i < config.Length - 1)
            {
                if (!int.TryParse(config[i++], out n) || n < 0 || n > (config.Length - 1 - i) / 3)
                    return false;
                for (int end = i + 3 * n; i < end; i++)
                {
                    if (!int.TryParse(config[i], out value))
                        return false;
                }
            }
            // The last field must be empty, as the final ';' written by ToString makes it;
            // otherwise this split is rejected.
            return config[config.Length - 1] == "";
        }

        /// <summary>
        /// gets data to be displayed in FTSearchList
        /// </summary>      
        public void SetData(string[][] _data, int[] searchActiveInCols)
        {
            // The flags are stored before indexing, because _CreateIndexes reads the field.
            _searchActiveInCols = searchActiveInCols;
            try
            {
                // The grid is emptied at once, and the new content appears only when the search
                // started below completes.
                dgvResult.Rows.Clear();
                dgvResult.Columns.Clear();

                bool ok = false;

                if (_data != null)
                {
                    // Builds index levels 0 to 2, keyed by the first 1, 2 and 3 characters of each
                    // word.
                    ok = _CreateIndexes(_data, CfSearch, CfContainsWord); // assumption: max search word is 3 chars
                }
                // The rows are switched only after indexing succeeded. The search uses the text
                // already in the box, so an empty box shows every row.
                if (ok)
                {
                    _rows = _data;
                    _Search();
                }

            }
            catch (Exception es)
            {
                Error = es;
            }
        }

        private void wbsList_Load(object sender, EventArgs e)
        {
            // Load, SizeChanged and Resize all lay out the controls the same way.
            _Resize();
        }

        private void wbsList_SizeChanged(object sender, EventArgs e)
        {
            _Resize();
        }

        private void wbsList_Resize(object sender, EventArgs e)
        {
            _Resize();
        }

        /// <summary>
        /// fit grid and search box to the control and keep the number of files right aligned
        /// </summary>
        private void _Resize()
        {
            // The grid fills the width and everything below its top. The label keeps its width at
            // the right edge, and the text box takes the rest. Example with 3-pixel margins and a
            // client width of 300: label Left = 300 - 100 - 3 = 197, and text box width = 300 -
            // 100 - 3 - 3 - 4 = 190.
            dgvResult.Width = this.ClientRectangle.Width - dgvResult.Margin.Left - dgvResult.Margin.Right;
            dgvResult.Height = this.ClientRectangle.Height - dgvResult.Top - dgvResult.Margin.Top - dgvResult.Margin.Bottom;
            tbxInput.Width = this.ClientRectangle.Width - lblNumberOfFiles.Width - tbxInput.Margin.Right - lblNumberOfFiles.Margin.Left - 4;
            lblNumberOfFiles.Left = this.ClientRectangle.Width - lblNumberOfFiles.Width - lblNumberOfFiles.Margin.Right;
        }

        /// <summary>
        /// store all current user selection
        /// </summary>
        private void _OnColWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Width changes during a grid rebuild are not user edits and are not recorded.
            if (_doNotTriggerEvent)
            {
                return;
            }

            _dgvUserSettings = GetUserSettings();
        }

        private void dgvResult_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Not muted during rebuilds, since header clicks come only from the user.
            _dgvUserSettings = GetUserSettings();
        }

        #endregion

        #region * Properties * */

        /// <summary>
        /// Gives derived controls direct access to the grid.
        /// </summary>
        protected DataGridView Grid => dgvResult;

        public int[] SearchResult
        {
            // Null from the start of a search until it completes; a search that matched nothing
            // gives an empty array.
            get { return _searchResult; }
        }

        /// <summary>
        /// Exceptions are not thrown to callers; they are stored here, from both the UI thread and
        /// the worker thread, and must be read from this property.
        /// </summary>
        public Exception Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
            }
        }

        /// <summary>
        /// get DGV result size
        /// </summary>   
        public int NumberOfFiles
        {
            // Read from the label text, so it follows the grid's row count only while the label is
            // visible. Otherwise it stays 0 from the last search start. A parse error goes into
            // Error and gives 0.
            get
            {
                int rc = 0;
                if (!string.IsNullOrEmpty(lblNumberOfFiles.Text))
                {
                    try
                    {
                        rc = int.Parse(lblNumberOfFiles.Text);
                    }
                    catch (Exception es)
                    {
                        Error = es;
                    }
                }
                return rc;
            }
        }

        /// <summary>
        /// get/set FTSearchList headers
        /// </summary>
        public string[] ColumnDescriptions
        {
            get
            {
                return _columnDescr;
            }
            set
            {
                // Headers are set by position for existing columns, and the whole array is kept
                // and applied again each time _LoadDataInDivGridview creates the columns. Example:
                // three names for a two-column grid rename two headers.
                string[] columnDescr = value;
                try
                {
                    if (columnDescr != null)
                    {
                        for (int i = 0; i < columnDescr.Length; i++)
                        {
                            if (dgvResult.Columns.Count > i)
                            {
                                dgvResult.Columns[i].HeaderText = columnDescr[i];
                            }
                        }
                    }
                    _columnDescr = columnDescr;
                }
                catch (Exception es)
                {
                    Error = es;
                }
            }
        }

        /// <summary>
        /// With MultiSelect on, _GetValues can report several rows, while SetUserSettings still
        /// selects only one.
        /// </summary>
        public bool MultiSelect
        {
            get
            {
                return dgvResult.MultiSelect;
            }
            set
            {
                dgvResult.MultiSelect = value;
            }
        }

        public System.Drawing.Color FTSearchListBackgroundColor
        {
            get
            {
                return dgvResult.BackgroundColor;
            }
            set
            {
                dgvResult.BackgroundColor = value;
            }
        }

        public bool RowHeadersVisible
        {
            get
            {
                return dgvResult.RowHeadersVisible;
            }
            set
            {
                dgvResult.RowHeadersVisible = value;
            }
        }

        public bool ColumnHeadersVisible
        {
            get
            {
                return dgvResult.ColumnHeadersVisible;
            }
            set
            {
                dgvResult.ColumnHeadersVisible = value;
            }
        }

        /// <summary>
        /// Hiding the label also stops its count updates, and NumberOfFiles depends on those
        /// updates.
        /// </summary>
        public bool LblNumberOfFilesVisible
        {
            get
            {
                return lblNumberOfFiles.Visible;
            }
            set
            {
                lblNumberOfFiles.Visible = value;
            }
        }

        public bool LblNumberOfFilesHintVisible
        {
            get
            {
                return lblNumberOfFilesHint.Visible;
            }
            set
            {
                lblNumberOfFilesHint.Visible = value;
            }
        }

        public string LblNumberOfFilesHintText
        {
            get
            {
                return lblNumberOfFilesHint.Text;
            }
            set
            {
                lblNumberOfFilesHint.Text = value;
            }
        }
        #endregion
    }

    #endregion


    /// <summary>
    /// Holds one grid layout snapshot. ToString gives the ';'-separated text that
    /// SetUserSettings(string) parses back.
    /// </summary>
    public class _DgvUserSettings
    {
        public int SortedColumn;
        public System.Windows.Forms.SortOrder SortOrder;
        public int FirstDisplayedRowIndex;

        public int ScrollOffsetX;
        public int ScrollOffsetY;

        /// <summary>
        /// Column-0 text of the selected row, used to find that row again after the next search.
        /// </summary>
        public string SelectedText = "";

        /// <summary>
        /// Each value holds one triple per column: column index, display index and width in percent
        /// of the total. Example: key 3 with {0,0,25, 1,2,50, 2,1,25}.
        /// </summary>
        public Dictionary<int, int[]> ColInfo = new Dictionary<int, int[]>(); // Dict<no of cols, array size is n * no of cols>


        public _DgvUserSettings(int indexOfSorterColumn, System.Windows.Forms.SortOrder dgvSortOrder, int displayedRow, string displayedText)
        {
            SortedColumn = indexOfSorterColumn;
            SortOrder = dgvSortOrder;
            FirstDisplayedRowIndex = displayedRow;
            SelectedText = displayedText;
        }

        public override string ToString()
        {
            string rc = "";
            try
            {

                // Writes the sort column, the sort order as an int, the first row and the selected
                // text, each followed by ';', then for each layout its column count and numbers,
                // each followed by ';'. Example: "2;1;0;abc;2;0;0;50;1;1;50;". The text is written
                // as it is, so SetUserSettings(string) works out any ';' inside it when reading.
                rc = rc + SortedColumn.ToString() + ";" + ((int)SortOrder).ToString() + ";" + FirstDisplayedRowIndex.ToString() + ";" + SelectedText + ";"; // start
                if (ColInfo != null)
                {
                    foreach (int noOfColsKey in ColInfo.Keys) // NoCols is key
                    {
                        rc = rc + noOfColsKey.ToString() + ";";
                        foreach (int Col in ColInfo[noOfColsKey])
                        {
                            rc = rc + Col.ToString() + ";";
                        }
                    }
                }
            }
            catch { }
            return rc;
        }
    }
}
