using System.Collections.Generic;
using System.Data;

namespace ManageDataBase
{
    /// <summary>
    /// The add-attribute dialog under the name the database manager opens it by; the chosen name,
    /// type and link type come back in _f89_, _f8a_ and _f8b_.
    /// </summary>
    public class AddAttributeDialogEx : AddAttributeDialog
    {
        public AddAttributeDialogEx(List<string> existing_attributes, bool show_predefined, GalriVia.AdoDb.LanguageDef[] dki_lngs, string app_name)
            : base(existing_attributes, show_predefined, dki_lngs, app_name)
        {
        }

        public string _f89_ => attributeName;
        public System.Type _f8a_ => attributeType;
        public string _f8b_ => representation;
    }

    /// <summary>
    /// The attribute properties form under the name the database manager opens it by.
    /// </summary>
    public class AttributePropertiesFormEx : AttributePropertiesForm
    {
        public AttributePropertiesFormEx(DataTable Table, bool is_trans_table)
            : base(Table, is_trans_table)
        {
        }
    }

    /// <summary>
    /// The symbol search dialog under the name the database manager and the main window open it by.
    /// </summary>
    public class SymbolSearchDialog : FindCtrlSymbol
    {
        public SymbolSearchDialog(List<GalriVia.FTTreeNode> tree_list, bool _fuzzy_search, bool _search_window_minimized, bool _search_window_maximized,
            System.Drawing.Point _search_window_position, System.Drawing.Size _search_window_size, string selected_symbol, string library_name,
            string search_text, GalriVia.SharedResources.LanguageTable translations, bool description_as_sym_name)
            : base(tree_list, _fuzzy_search, _search_window_minimized, _search_window_maximized, _search_window_position, _search_window_size,
                selected_symbol, library_name, search_text, translations, description_as_sym_name)
        {
        }
    }
}
