using GalriVia;

namespace FTSearchListCtrl
{
    /// <summary>
    /// The translation table search dialog under the name the parts list opens it by; changed
    /// tells that the table was edited.
    /// </summary>
    public class TransTableDlg : SearchList
    {
        public TransTableDlg(SharedResources.LanguageTable tb_ado, string lang, ManageDataBase.ManageProductDataBase Dlg)
            : base(tb_ado, lang, Dlg)
        {
        }

        public TransTableDlg(SharedResources.TranslationIdList idList, ManageDataBase.ManageProductDataBase Dlg, string columnTitle)
            : base(idList, Dlg, columnTitle)
        {
        }

        public bool changed => modified;
    }

    /// <summary>
    /// The same search dialog under the name the drawing program's dialogs open it by.
    /// </summary>
    public class SearchListDialog : SearchList
    {
        public SearchListDialog(SharedResources.LanguageTable tb_ado, string lang, ManageDataBase.ManageProductDataBase Dlg)
            : base(tb_ado, lang, Dlg)
        {
        }

        public SearchListDialog(SharedResources.TranslationIdList idList, ManageDataBase.ManageProductDataBase Dlg, string columnTitle = null)
            : base(idList, Dlg, columnTitle)
        {
        }

        public bool _f52d2_ => modified;
    }
}
