/*
 * Shows a searchable list of ids in a modal dialog and returns the picked value in str. Each
 * constructor turns its source into rows of string arrays and hands them to listSearch with column
 * headers, then hooks the list's three events. A row chosen or confirmed in the list copies its
 * secondValue into str, and confirming also sets OK and closes. Window placement and the list's
 * saved state live in static fields, so each later instance reuses what the last OK close left
 * behind. The edit button opens the database dialog and, if that returns OK, reloads the rows by
 * table name and sets updated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;
using ManageDataBase;

namespace FTSearchListCtrl
{
    public class DropDatabaseListSearch : Form
    {
        #region static
        /// <summary>
        /// Static, shared by every instance; written only when a dialog closes with OK and read
        /// back on Load.
        /// </summary>
        public static Point pos;
        public static Size size = Size.Empty;
        /// <summary>
        /// Saved list state from getResultsAsString, which each new instance passes to
        /// SetOpenOdConns; null until the first OK close.
        /// </summary>
        private static string settings;
        #endregion
        #region others
        /// <summary>
        /// The value chosen by the user; stays null unless the list reports a non-null secondValue.
        /// </summary>
        public string str;
        private ManageProductDataBase dlgProductDataBase;
        /// <summary>
        /// Set once the database dialog has returned OK and the rows were reloaded, so the caller
        /// can tell that the data changed.
        /// </summary>
        public bool updated = false;
        private SharedResources.LanguageTable taskCollection;
        private string lang;
        private string taskcollectionname;
        #endregion

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Button _buttonHelp;
        private System.Windows.Forms.Button _buttonCancle;
        private System.Windows.Forms.Button _buttonSelect;
        private _c2eb_ listSearch;
        private System.Windows.Forms.Button _editTranslationTableBtn;


        public DropDatabaseListSearch(SharedResources.LanguageTable taskCollections, string language, ManageProductDataBase Dlg)
            : base()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            // The cancel handler given here opens help and cancels its event instead.
            SharedResources.ReplaceHelpButton(this, _buttonHelp, __cancel_clicked);
            taskCollection = taskCollections;
            taskcollectionname = taskCollections.name;
            lang = language;
            dlgProductDataBase = Dlg;

            // Two headers, the value label and the language name, matching the two strings per row
            // built by setupListSearch.
            String[] langs_col1 = {SharedResources.TransProg(FTConst._value),
                     SharedResources.TransProg(lang)};
            listSearch.segments_names = langs_col1;
            setupListSearch(taskCollections);

            listSearch.priority_col_name = SharedResources.TransProg("~LabelSearchItem");
            listSearch.SetOpenOdConns(settings);
            listSearch.SearchFinished += _item_selected_changed;
            listSearch.UserSelectedItem += _item_selected_pressed;
            listSearch.ButtonOKPressed += _item_ok_pressed;
            // Reloading after an edit needs the table name, so without one the edit button is
            // hidden.
            if (taskCollections.name == null)
            {
                _editTranslationTableBtn.Visible = false;
            }
        }

        /// <summary>
        /// Copies each id and its name from ids_names into one two-string row; the array is sized
        /// by Count, so the index ends exactly at its end. Example: keys "a" and "b" give the rows
        /// {a, name of a} and {b, name of b}.
        /// </summary>
        private void setupListSearch(SharedResources.LanguageTable taskCollections)
        {
            string[][] ids = new string[taskCollections.ids_names.Count][];
            int i = 0;
            foreach (string id in taskCollections.ids_names.Keys)
            {
                ids[i++] = new string[] { id, taskCollections.ids_names[id] };
            }
            listSearch.SetCollection(ids, new int[] { 0, 1 });
        }
         public DropDatabaseListSearch(SharedResources.TranslationIdList _db,  ManageProductDataBase Dlg, string _r_xml = null)
            : base()
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);
            taskcollectionname = _db.name;
            // The header comes from _r_xml when it is given, otherwise from the shared value
            // label.
            string _value = _r_xml == null ? SharedResources.TransProg(FTConst._value) : SharedResources.TransProg(_r_xml);
            dlgProductDataBase = Dlg;

            listSearch.segments_names = new string[] { _value };

            setupListSearch(_db);

            listSearch.priority_col_name = SharedResources.TransProg("~LabelSearchItem");
            listSearch.SetOpenOdConns(settings);
            listSearch.SearchFinished += _item_selected_changed;
            listSearch.UserSelectedItem += _item_selected_pressed;
            listSearch.ButtonOKPressed += _item_ok_pressed;
            if (_db.name == null)
            {
                _editTranslationTableBtn.Visible = false;
            }
           
        }
        /// <summary>
        /// Builds one-string rows, one per id, in list order.
        /// </summary>
        private void setupListSearch(SharedResources.TranslationIdList _db)
        {
            string[][] ids = new string[_db.ids.Count][];
            int i =0;
            foreach (string id in _db.ids)
            {
                 ids[i++] = new string[] {id};
            }
            listSearch.SetCollection(ids, new int[] { 1 });
        }
        private void _item_selected_pressed(object sender, _c2ee_ e)
        {
            if (e.secondValue != null)
            {
                str = e.secondValue;
            }
        }
        /// <summary>
        /// Closes in every case, but sets DialogResult to OK only when a value came with the event.
        /// </summary>
        private void _item_ok_pressed(object sender, _c2ee_ e)
        {
            if (e.secondValue != null)
            {
                str = e.secondValue;
                DialogResult = DialogResult.OK;
            }
            this.Close();
        }
        private void _item_selected_changed(object sender, EventArgs e)
        {
            // Select stays disabled while the search has no hits, and also while the result is
            // null.
            _buttonSelect.Enabled = listSearch.SearchResult != null && listSearch.SearchResult.Length > 0;
        }
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            try
            {
                int[] selection = listSearch.SearchResult;
            }

            catch
            {
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-translation-table-search");
        }

        /// <summary>
        /// Cancels the event it receives and shows the same help topic as the Help button.
        /// </summary>
        private void __cancel_clicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void __when_shown(object sender, EventArgs e)
        {
            // Restores the saved bounds only when they look usable: larger than 50 by 50, with
            // both position coordinates above -10. The Size.Empty start value fails this test, so
            // the first dialog keeps its centred default.
            if (size.Width > 50 && size.Height > 50 && pos.X > -10 && pos.Y > -10)
            {
                this.Location = pos;
                this.Size = size;
            }
            if (SharedResources.dpi_scale > 1.05)
            {
                // On scaled displays the list is stretched to the client width and made to end
                // above the edit button.
                listSearch.Width = this.ClientRectangle.Width - listSearch.Margin.Right;
                listSearch.Height = _editTranslationTableBtn.Top - listSearch.Top - listSearch.Margin.Bottom - listSearch.Margin.Top;
            }
        }

        private void __close(object sender, FormClosingEventArgs e)
        {
            // Only an OK close stores the list state and the bounds; any other close keeps the
            // last stored ones.
            if (DialogResult == DialogResult.OK)
            {
                settings = listSearch.getResultsAsString().ToString();
                pos = this.Location;
                size = this.Size;
            }
        }

        private void EditTranslationTable_Click(object sender, EventArgs e)
        {
            try
            {
                if (dlgProductDataBase != null)
                {
                    // The rows are rebuilt only when the edit dialog returns OK.
                    if (dlgProductDataBase.ShowDialog() == DialogResult.OK)
                    {
                        // Built from a LanguageTable, the dialog reloads it by name and language,
                        // and a null result falls through to the id-list load below. Built from an
                        // id list, taskCollection is null, so only the id-list load runs.
                        if (taskCollection != null)
                        {
                            taskCollection = SharedResources.load_main_symbol_collections(taskcollectionname, lang, null);
                            if (taskCollection != null)
                                setupListSearch(taskCollection);
                        }
                        if (taskCollection == null)
                        {
                            GalriVia.SharedResources.TranslationIdList _db = SharedResources.load_main_symbol_attributes(taskcollectionname, null);
                            if (_db != null)
                                setupListSearch(_db);
                        }
                        updated = true;
                    }
                }
            }
            catch
            {
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {

        }
        private void DropDatabaseListSearch_Resize(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this._buttonHelp = new System.Windows.Forms.Button();
            this._buttonCancle = new System.Windows.Forms.Button();
            this._buttonSelect = new System.Windows.Forms.Button();
            this.listSearch = new FTSearchListCtrl._c2eb_();
            this._editTranslationTableBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _buttonHelp
            // 
            this._buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonHelp.Location = new System.Drawing.Point(276, 346);
            this._buttonHelp.Name = "_buttonHelp";
            this._buttonHelp.Size = new System.Drawing.Size(75, 23);
            this._buttonHelp.TabIndex = 3;
            this._buttonHelp.Text = "~ButtonHelp";
            this._buttonHelp.UseVisualStyleBackColor = true;
            this._buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // _buttonCancle
            // 
            this._buttonCancle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancle.Location = new System.Drawing.Point(195, 346);
            this._buttonCancle.Name = "_buttonCancle";
            this._buttonCancle.Size = new System.Drawing.Size(75, 23);
            this._buttonCancle.TabIndex = 2;
            this._buttonCancle.Text = "~ButtonCancel";
            this._buttonCancle.UseVisualStyleBackColor = true;
            this._buttonCancle.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // _buttonSelect
            // 
            this._buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._buttonSelect.Location = new System.Drawing.Point(104, 346);
            this._buttonSelect.Name = "_buttonSelect";
            this._buttonSelect.Size = new System.Drawing.Size(85, 23);
            this._buttonSelect.TabIndex = 1;
            this._buttonSelect.Text = "~ButtonSelect";
            this._buttonSelect.UseVisualStyleBackColor = true;
            this._buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // listSearch
            // 
            this.listSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listSearch.BackColor = System.Drawing.Color.Transparent;
            this.listSearch.ForegroundedHighlightColor = System.Drawing.SystemColors.Control;
            this.listSearch.segments_names = null;
            this.listSearch.Error = null;
            this.listSearch.Location = new System.Drawing.Point(0, 0);
            this.listSearch.Margin = new System.Windows.Forms.Padding(0);
            this.listSearch.MinimumSize = new System.Drawing.Size(10, 10);
            this.listSearch.Name = "listSearch";
            this.listSearch.patternMatchMode = false;
            this.listSearch.HighlightMatches = true;
            this.listSearch.priority_col_name = "Type in your search:";
            this.listSearch.RememberSearchResultFilters = false;
            this.listSearch.setKeyboardFollowsText = true;
            this.listSearch.show_priority_text = true;
            this.listSearch.Size = new System.Drawing.Size(363, 314);
            this.listSearch.TabIndex = 0;
            // 
            // _editTranslationTableBtn
            // 
            this._editTranslationTableBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._editTranslationTableBtn.Location = new System.Drawing.Point(12, 317);
            this._editTranslationTableBtn.Name = "_editTranslationTableBtn";
            this._editTranslationTableBtn.Size = new System.Drawing.Size(258, 23);
            this._editTranslationTableBtn.TabIndex = 4;
            this._editTranslationTableBtn.Text = "~ButtonEditTranslationTable";
            this._editTranslationTableBtn.UseVisualStyleBackColor = true;
            this._editTranslationTableBtn.Click += new System.EventHandler(this.EditTranslationTable_Click);
            // 
            // DropDatabaseListSearch
            // 
            this.AcceptButton = this._buttonSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancle;
            this.ClientSize = new System.Drawing.Size(363, 381);
            this.Controls.Add(this._editTranslationTableBtn);
            this.Controls.Add(this.listSearch);
            this.Controls.Add(this._buttonHelp);
            this.Controls.Add(this._buttonCancle);
            this.Controls.Add(this._buttonSelect);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "DropDatabaseListSearch";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "~LabelTranslationTable";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.__close);
            this.Load += new System.EventHandler(this.__when_shown);
            this.Resize += new System.EventHandler(this.DropDatabaseListSearch_Resize);
            this.ResumeLayout(false);

        }
    }
}
