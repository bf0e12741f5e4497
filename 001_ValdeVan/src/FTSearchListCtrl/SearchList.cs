/*
 * A modal picker dialog that shows either translation-table entries (ID plus text in one language)
 * or a bare ID list in a search list control, and puts the picked item in str. Both constructors
 * translate the controls, fill the list, apply the search options saved at the last OK close, and
 * subscribe to the control's events. Static pos, size and settings are shared by every instance:
 * FormClosing writes them only on an OK close, and Load reapplies the saved bounds when they pass
 * a plausibility check. The edit button runs the database dialog and, on OK, reloads the list from
 * the stored file path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalriVia;

namespace FTSearchListCtrl
{
    public partial class SearchList : Form
    {
        /// <summary>
        /// Static, so window bounds carry over between instances; both start at zero, which the
        /// check in SearchList_Load rejects.
        /// </summary>
        public static Point pos;
        public static Size size;

        public string str;

        /// <summary>
        /// Search options as a string, null until the first OK close, passed to showSearchOptions
        /// by each new instance.
        /// </summary>
        static string settings;

        ManageDataBase.ManageProductDataBase Dlg;
        /// <summary>
        /// Set to true once the edit dialog returns OK, even when the reload finds no data.
        /// </summary>
        public bool modified = false;

        /// <summary>
        /// Stays null when the ID-list constructor is used; buttonEditTB_Click uses that to choose
        /// which kind of data to reload.
        /// </summary>
        SharedResources.LanguageTable tb_ado = null;
        string lang;
        string tbFilepath;

        public SearchList(SharedResources.LanguageTable tb_ado, string lang, ManageDataBase.ManageProductDataBase Dlg)
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);

            SharedResources.ReplaceHelpButton(this, buttonHelp, buttonHelp_Click);

            this.tb_ado = tb_ado;
            this.tbFilepath = tb_ado.Filename;
            this.lang = lang;
            this.Dlg = Dlg;

            string columnTitleID = SharedResources.TransProg(FTConst.IDColumnName);
            string columnTitleValue = SharedResources.TransProg(this.lang);
            searchListCtrl.ColTitles = new string[] { columnTitleID, columnTitleValue };

            FillSearchList(tb_ado);

            searchListCtrl.LabelTitle = SharedResources.TransProg("~LabelSearchItem");

            searchListCtrl.showSearchOptions(settings);

            searchListCtrl.SearchFinished += SearchListCtrl_SearchFinished;
            searchListCtrl.UserSelectedItem += SearchListCtrl_UserSelectedItem;
            searchListCtrl.ButtonOKPressed += SearchListCtrl_ButtonOKPressed;

            // Without a file path there is nothing to reload after editing, so the edit button is
            // hidden.
            if (tb_ado.Filename == null) buttonEditTB.Visible = false;
        }

        void FillSearchList(SharedResources.LanguageTable tb_ado)
        {
            // One row per entry in the order Keys enumerates, each as [id, text]; for example,
            // entries {"A":"Apple","B":"Bee"} give [["A","Apple"],["B","Bee"]].
            string[][] data = new string[tb_ado.Entries.Count][];
            int i = 0;

            foreach (string id in tb_ado.Entries.Keys)
            {
                data[i++] = new string[] { id, tb_ado.Entries[id] };
            }

            searchListCtrl.FillSearchList(data, new int[] { 0, 1 });
        }

        public SearchList(SharedResources.TranslationIdList idList, ManageDataBase.ManageProductDataBase Dlg, string columnTitle = null)
        {
            InitializeComponent();
            SharedResources.TranslateControls(this);

            this.tbFilepath = idList.Filename;

            // A given column title replaces the default ID title; either way it goes through
            // TransProg.
            string columnTitleID = columnTitle != null ? SharedResources.TransProg(columnTitle) : SharedResources.TransProg(FTConst.IDColumnName);
            this.Dlg = Dlg;
            searchListCtrl.ColTitles = new string[] { columnTitleID };

            FillSearchList(idList);

            searchListCtrl.LabelTitle = SharedResources.TransProg("~LabelSearchItem");

            searchListCtrl.showSearchOptions(settings);

            searchListCtrl.SearchFinished += SearchListCtrl_SearchFinished;
            searchListCtrl.UserSelectedItem += SearchListCtrl_UserSelectedItem;
            searchListCtrl.ButtonOKPressed += SearchListCtrl_ButtonOKPressed;

            if (idList.Filename == null) buttonEditTB.Visible = false;
        }

        void FillSearchList(SharedResources.TranslationIdList idList)
        {
            // Rows have a single column; for example, ids ["X","Y"] give [["X"],["Y"]].
            string[][] data = new string[idList.ids.Count][];
            int i = 0;

            foreach (string id in idList.ids)
            {
                data[i++] = new string[] { id };
            }

            searchListCtrl.FillSearchList(data, new int[] { 1 });
        }


        void SearchListCtrl_UserSelectedItem(object sender, UserSelectedItemEventArgs e)
        {
            // A null selection keeps the previous value of str.
            if (e.SelectedItem != null)
            {
                 str = e.SelectedItem;
            }
        }

        private void SearchListCtrl_ButtonOKPressed(object sender, UserSelectedItemEventArgs e)
        {
            // With no selection DialogResult is not set to OK, so the form still closes, but
            // FormClosing saves no settings or bounds.
            if (e.SelectedItem != null)
            {
                str = e.SelectedItem;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }

            this.Close();
        }

        private void SearchListCtrl_SearchFinished(object sender, EventArgs e)
        {
            // Select is enabled only when the search produced at least one index; a null or empty
            // result disables it.
            buttonSelect.Enabled = searchListCtrl.SearchResult != null && searchListCtrl.SearchResult.Length != 0;
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            try
            {
                int[] index = searchListCtrl.SearchResult;
                if (index != null && 0 < index.Length)
                {
                }
            }
            catch { };
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            SharedResources.OpenHelp(this, "dialog-translation-table-search");
        }
        /// <summary>
        /// Cancels the incoming event, then opens the same help page as the click handler.
        /// </summary>
        private void buttonHelp_Click(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            buttonHelp_Click(sender, new EventArgs());
        }

        private void SearchList_Load(object sender, EventArgs e)
        {
            // For example, a 0x0 size on the first open fails this test, so the form keeps its
            // CenterScreen placement.
            if (size.Width > 50 && size.Height > 50 && pos.X > -10 && pos.Y > -10)
            {
                this.Location = pos;
                this.Size = size;
            }

            // Above about 5% DPI scaling, the list is stretched to the client width and made to
            // end above the edit button, minus its margins.
            if (SharedResources.dpi_scale > 1.05)
            {
                searchListCtrl.Width = this.ClientRectangle.Width - searchListCtrl.Margin.Right;
                searchListCtrl.Height = buttonEditTB.Top - searchListCtrl.Top - searchListCtrl.Margin.Bottom - searchListCtrl.Margin.Top;
            }
        }

        private void SearchList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close stores options and bounds; a cancel keeps the values from the
            // previous OK close.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                settings = searchListCtrl.getSearchOptions().ToString();
                pos = this.Location;
                size = this.Size;
            }
        }

        private void buttonEditTB_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dlg != null && Dlg.ShowDialog() == DialogResult.OK)
                {
                    if (tb_ado != null)
                    {
                        // Reloads with the same path and language; a null result falls through to
                        // the ID-list reload below.
                        tb_ado = SharedResources.GetTranslationTable(tbFilepath, lang, null);
                        if (tb_ado != null)
                            FillSearchList(tb_ado);
                    }
                    // Also reached when the ID-list constructor left tb_ado null.
                    if (tb_ado == null)
                    {
                        SharedResources.TranslationIdList idList = SharedResources.GetTranslationIdList(tbFilepath, null);
                        if (idList != null)
                            FillSearchList(idList);
                    }
                    modified = true;
                }
            }
            catch
            {
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
        }

        private void SearchList_Resize(object sender, EventArgs e)
        {
        }
    }
}
